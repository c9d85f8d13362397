/*
 * Holds the defaults for one object type: category, tipologia and radix name, its typename and
 * ot_type code, boolean capability switches and an access list. The constructors differ only in
 * which default strings they fill: the one-argument form sets the category to "Varie", and any
 * string not passed stays null.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace selbeZa
{
    public class csiConfigObject
    {
        public string defaultCategoriaTipologia;
        public string defaultTipologia;
        public string defaultRadixName;
        public string typename = "";
        public int ot_type = 0;
        /// <summary>
        /// Every switch starts false, so a type supports nothing until a caller turns these on.
        /// </summary>
        public bool bStile = false, bStileUpdate = false, bEtichetta = false, bTema = false, bComputo = false, bVoceConfig = false, bExplore = false,bParametroConfig=false;
        public List<csiObjectAccess> accesslist = new List<csiObjectAccess>();
        public bool bCheckSingle = false;
        public csiConfigObject()
        {
        }

        public csiConfigObject(string defaultTipologia)
        {
            this.defaultTipologia = defaultTipologia;
            this.defaultCategoriaTipologia = "Varie";
        }

        public csiConfigObject(string defaultCategoriaTipologia, string defaultTipologia)
        {
            this.defaultCategoriaTipologia = defaultCategoriaTipologia;
            this.defaultTipologia = defaultTipologia;
        }

        public csiConfigObject(string defaultCategoriaTipologia, string defaultTipologia, string defaultRadixName)
        {
            this.defaultCategoriaTipologia = defaultCategoriaTipologia;
            this.defaultTipologia = defaultTipologia;
            this.defaultRadixName = defaultRadixName;
        }
    }

}
