/*
 * Models a price-list category identified by its Descrizione text, which is stored through
 * getVarS/setVar on the base object. The identity overrides give the shared zenlelixObject
 * machinery its type code, display names and icon, and name Descrizione as the key that tells
 * instances apart. getCheck rejects an empty Descrizione and, on insert, one the component already
 * counts. The static add and check find an existing category by Descrizione, or create and
 * register a new one, so callers can use them to make sure a category exists.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace selbeZa
{
    /// <summary>
    /// Categoria di elenco prezzi.
    /// </summary>
    public class zenlelixCategoriaElencoPrezzi : zenlelixObject
    {
        #region zenlelixCategoriaElencoPrezzi implementation

        #region zenlelixCategoriaElencoPrezzi constructors
        public zenlelixCategoriaElencoPrezzi(zenlelixComponent component) : base(component, 0) {}

        public zenlelixCategoriaElencoPrezzi(zenlelixComponent component, int index) : base(component, index) {}
        
        public zenlelixCategoriaElencoPrezzi(zenlelixComponent component, int index, bool bInit) : base(component, index) {} 
        #endregion

        #region zenlelixCategoriaElencoPrezzi properties (objectName,objectListName,zenlelixType,getPropKeyName,getIcon,setDefaults)
        /// <summary>
        /// reinterpretazione del nome
        /// </summary>
        public override string objectName() { return "CategoriaElencoPrezzi"; }

        /// <summary>
        /// reinterpretazione del nome delle istanze
        /// </summary>
        public override string objectListName() { return "Categoria Elenco Prezzi"; }

        /// <summary>
        /// reinterpretazione del tipo
        /// </summary>
        public override int zenlelixType() { return (int)zenlelixObjectTypes.zenlelixCategoriaElencoPrezzi; }

        /// <summary>
        /// reinterpretazione del valore per differenziare le istanze
        /// </summary>
        /// <returns></returns>
        public override string getPropKeyName() { return "Descrizione"; }

        /// <summary>
        /// reinterpretazione del valore per l'accesso all'icona
        /// </summary>
        public override int getIcon(int mode) { return 1037; }
        #endregion

        #region zenlelixCategoriaElencoPrezzi general methods (check,copyFrom,toString)
        /// <summary>
        /// reinterpretazione del metodo per la copia degli oggetti
        /// </summary>
        /// <param name="zenlelixObj"></param>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            // The cast throws InvalidCastException when the source is another zenlelixObject
            // subtype, and Descrizione is the only field carried over.
            zenlelixCategoriaElencoPrezzi tmp = (zenlelixCategoriaElencoPrezzi)zenlelixObj;
            Descrizione = tmp.Descrizione;
        }

        /// <summary>
        /// reinterpretazione del metodo per il controllo della validità dell'istanza
        /// </summary>
        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            // The duplicate test runs only in insert mode, so an edited category is not counted
            // against itself. For example, inserting "Scavi" when getDataCount already finds one
            // row with that Descrizione fails with "Descrizione già esistente" before the empty
            // test is reached.
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Descrizione", Descrizione) > 0)
                return zenlelixCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals(""))
                return zenlelixCheck.getFalse("Descrizione non assegnata");
            else
                return zenlelixCheck.getTrue();
        }

        /// <summary>
        /// reinterpretazione del metodo per la stringa informativa
        /// </summary>
        public override string ToString()
        {
            // Returns the key text alone, the same property getPropKeyName names, so two
            // categories show the same text only if their keys match.
            return Descrizione;
        }
        #endregion

        #region staic methods
        public static zenlelixCategoriaElencoPrezzi add(zenlelixComponent component, string Descrizione)
        {
            // Get-or-create: the component is searched first by type code and by the Descrizione
            // field, so an existing category is returned unchanged and nothing new is added.
            zenlelixCategoriaElencoPrezzi el = (zenlelixCategoriaElencoPrezzi)component.getObject((int)zenlelixObjectTypes.zenlelixCategoriaElencoPrezzi, "Descrizione", Descrizione);
            if (Object.Equals(el, null))
            {
                el = new zenlelixCategoriaElencoPrezzi(component);
                // The row is created before setDefault, and Descrizione is assigned after it, so
                // the caller's text replaces whatever value setDefault leaves.
                el.createDataRow();
                el.setDefault();
                el.Descrizione = Descrizione;
                component.addNewObject(el);
            }
            return el;
        }

        /// <summary>
        /// Performs the same lookup and creation as add, for callers that only need the category to
        /// exist and do not keep the instance.
        /// </summary>
        public static void check(zenlelixComponent component, string Descrizione)
        {
            zenlelixCategoriaElencoPrezzi el = (zenlelixCategoriaElencoPrezzi)component.getObject((int)zenlelixObjectTypes.zenlelixCategoriaElencoPrezzi, "Descrizione", Descrizione);
            if (Object.Equals(el, null))
            {
                el = new zenlelixCategoriaElencoPrezzi(component);
                el.createDataRow();
                el.setDefault();
                el.Descrizione = Descrizione;
                component.addNewObject(el);
            }
        }
        #endregion

        #region zenlelixCategoriaElencoPrezzi specific properties

        /// <summary>
        /// Descrizione
        /// </summary>
        [Description("Descrizione")]
        public string Descrizione
        {
            // Reads the Descrizione field through the base getVarS and casts the result to string.
            get { return (string)getVarS("Descrizione"); }
            set
            {
                setVar("Descrizione", value);
            }
        }
        #endregion

        #endregion
    }
}
