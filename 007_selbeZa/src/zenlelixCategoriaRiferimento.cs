using System;

namespace selbeZa
{
    /// <summary>
    /// A reference category record: a single Descrizione field that must be non-empty and, on
    /// insert, unique within type 268.
    /// </summary>
    public class zenlelixCategoriaRiferimento : zenlelixObject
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
        public zenlelixCategoriaRiferimento(zenlelixComponent component) : base(component, 0) { }
        public zenlelixCategoriaRiferimento(zenlelixComponent component, int index) : base(component,index) { }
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
        public override int zenlelixType()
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
            base.setDefault();
            // Fills the fields from the prototype object the component holds for this type, so a
            // new record starts from the stored defaults and not from empty values.
            copyFrom(component.getObject(zenlelixType())); // prendi le proprietà dal prototipo
        }
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            // The cast throws if a different object type is passed; callers must pass another
            // zenlelixCategoriaRiferimento, such as the prototype.
            zenlelixCategoriaRiferimento zenlelix = (zenlelixCategoriaRiferimento)zenlelixObj;
            Descrizione = zenlelix.Descrizione;
        }
        #endregion

        //* controlli
        #region controlli
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // The uniqueness check runs only on insert, so editing a record keeps its own
            // description without counting itself as a duplicate.
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Descrizione", Descrizione) > 0)
                return zenlelixCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals(""))
            {
                return zenlelixCheck.getFalse("Descrizione non assegnata");
            }
            return zenlelixCheck.getTrue();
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
        public static zenlelixCategoriaRiferimento add(zenlelixComponent component, string Descrizione)
        {
            zenlelixCategoriaRiferimento zenlelix = new zenlelixCategoriaRiferimento(component);
            // The data row must exist before setDefault and the setters, because they all write
            // into it.
            zenlelix.createDataRow();
            zenlelix.setDefault();
            // Set after setDefault so the prototype's description does not overwrite the value
            // passed in.
            zenlelix.Descrizione = Descrizione;
            component.addNewObject(zenlelix);
            return zenlelix;
        }        
        #endregion
    }
}
