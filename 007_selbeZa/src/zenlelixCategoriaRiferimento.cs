/*
 * Describes a reference category record of data type 268 holding only a Descrizione. That value is
 * its key, its display text and what is checked for emptiness and, on insert, for duplicates. New
 * instances are built by add, which creates the data row, applies defaults copied from the
 * component's prototype object for type 268, sets the description and registers the object with
 * the component.
 */
using System;

namespace selbeZa
{
    public class csiCategoriaRiferimento : csiObject
    {

        //* proprietà
        #region proprietà
        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("A) Generale")]
        public string Descrizione
        {
            set
            {
                setVar("Descrizione", value);
            }
            get
            {
                return getVarS("Descrizione");
            }
        }
        #endregion

        //* costruttore
        #region costruttore
        public csiCategoriaRiferimento(csiComponent component) : base(component, 0) { }
        public csiCategoriaRiferimento(csiComponent component, int index) : base(component,index) { }
        #endregion

        //* funzioni di impostazione
        #region funzioni di impostazione
        public override string objectName()
        {
            return "CategoriaRiferimento";
        }
        public override string objectListName()
        {
            return "Categorie Riferimento";
        }
        public override int csiType()
        {
            return 268;
        }
        public override string getPropKeyName()
        {
            return "Descrizione";
        }
        public override int getIcon(int mode)
        {
            return 1037;
        }
        #endregion

        //* defaults
        #region defaults
        public override void setDefault()
        {
            // Base defaults are applied first, so the prototype's values copied afterwards take
            // precedence.
            base.setDefault();
            copyFrom(component.getObject(csiType())); // prendi le proprietà dal prototipo
        }
        public override void copyFrom(csiObject csiObj)
        {
            // The cast throws if a different object type is passed; callers must pass another
            // csiCategoriaRiferimento, such as the prototype.
            csiCategoriaRiferimento csi = (csiCategoriaRiferimento)csiObj;
            Descrizione = csi.Descrizione;
        }
        #endregion

        //* controlli
        #region controlli
        public override csiCheck getCheck(checkMode mode)
        {
            // Insert mode looks for an existing row of type 268 with the same Descrizione before
            // the emptiness test; other modes only reject an empty description.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0)
                return csiCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals(""))
            {
                return csiCheck.getFalse("Descrizione non assegnata");
            }
            return csiCheck.getTrue();
        }
        #endregion

        //* string
        #region string
        public override string ToString()
        {
            return Descrizione;
        }
        #endregion        

        #region functions
        /// <summary>
        /// The data row is created before setDefault and the description assignment, both of which
        /// store values through setVar. addNewObject runs last, so the component receives a filled
        /// object. getCheck is not called here, so an existing description is not rejected.
        /// </summary>
        public static csiCategoriaRiferimento add(csiComponent component, string Descrizione)
        {
            csiCategoriaRiferimento csi = new csiCategoriaRiferimento(component);
            csi.createDataRow();
            csi.setDefault();
            csi.Descrizione = Descrizione;
            component.addNewObject(csi);
            return csi;
        }        
        #endregion
    }
}
