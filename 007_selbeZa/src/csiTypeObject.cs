/*
 * Holds the default category, type and name radix for new objects of a type. The single-argument
 * constructor sets the category to "Varie", the parameterless one leaves all three null, and only
 * the three-argument one sets defaultRadixName.
 */
namespace selbeZa
{
    public class csiTypeObject
    {
        public csiTypeObject()
        {
        }
        public csiTypeObject(string defaultTipologia)
        {
            this.defaultTipologia = defaultTipologia;
            this.defaultCategoriaTipologia = "Varie";
        }

        public csiTypeObject(string defaultCategoriaTipologia,string defaultTipologia)
        {
            this.defaultCategoriaTipologia = defaultCategoriaTipologia;
            this.defaultTipologia = defaultTipologia;
        }
        public csiTypeObject(string defaultCategoriaTipologia, string defaultTipologia,string defaultRadixName)
        {
            this.defaultCategoriaTipologia = defaultCategoriaTipologia;
            this.defaultTipologia = defaultTipologia;
            this.defaultRadixName = defaultRadixName;
        }

        public string defaultCategoriaTipologia;
        public string defaultTipologia;
        public string defaultRadixName;
    }
}
