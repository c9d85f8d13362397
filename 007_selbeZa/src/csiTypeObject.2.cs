/*
 * Holds default classification values for a kind of object: category, typology and radix name.
 * Each constructor sets only the fields it takes, except the one-argument form, which also sets
 * the category to "Varie". Fields left unset stay null.
 */
namespace selbeZa
{
    public class csiTypeObject
    {
        public string defaultCategoriaTipologia;
        public string defaultTipologia;
        public string defaultRadixName;
        public csiTypeObject()
        {
        }
        public csiTypeObject(string defaultTipologia)
        {
            this.defaultTipologia = defaultTipologia;
            this.defaultCategoriaTipologia = "Varie";
        }
        public csiTypeObject(string defaultCategoriaTipologia, string defaultTipologia)
        {
            this.defaultCategoriaTipologia = defaultCategoriaTipologia;
            this.defaultTipologia = defaultTipologia;
        }
        public csiTypeObject(string defaultCategoriaTipologia, string defaultTipologia, string defaultRadixName)
        {
            this.defaultCategoriaTipologia = defaultCategoriaTipologia;
            this.defaultTipologia = defaultTipologia;
            this.defaultRadixName = defaultRadixName;
        }
    }
}
