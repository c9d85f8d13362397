/*
 * Holds per-object-type default settings: a typename, a type code, a default category, type and
 * radix name, a set of boolean switches and a default access list, filled through one of four
 * constructors.
 */
using System.Collections.Generic;

namespace selbeZa
{
    /*Classe di configurazione per oggetti*/
    public class zenlelixConfigObject
    {
        public string typename = "";
        public int ot_type;
        public string defaultCategoriaTipologia;
        public string defaultTipologia;
        public string defaultRadixName;
        public bool bStile;
        public bool bStileUpdate;
        public bool bEtichetta;
        public bool bTema;
        public bool bComputo;
        public bool bVoceConfig;
        public bool bExplore;
        public bool bParametroConfig;
        public bool bCheckSingle;
        /// <summary>
        /// Every instance starts with an empty list, so callers can add entries without a null
        /// check.
        /// </summary>
        public List<zenlelixObjectAccess> accesslist = new List<zenlelixObjectAccess>(); //default accesslist

        public zenlelixConfigObject() { }

        public zenlelixConfigObject(string defaultTipologia)
        {
            this.defaultTipologia = defaultTipologia;
            // Only this one-argument form places the type under the category Varie. Strings a
            // constructor does not set stay null, while typename starts empty.
            this.defaultCategoriaTipologia = "Varie";
        }

        public zenlelixConfigObject(string defaultCategoriaTipologia, string defaultTipologia)
        {
            this.defaultCategoriaTipologia = defaultCategoriaTipologia;
            this.defaultTipologia = defaultTipologia;
        }

        public zenlelixConfigObject(string defaultCategoriaTipologia, string defaultTipologia, string defaultRadixName)
        {
            this.defaultCategoriaTipologia = defaultCategoriaTipologia;
            this.defaultTipologia = defaultTipologia;
            this.defaultRadixName = defaultRadixName;
        }
    }
}
