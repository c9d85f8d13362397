/*
 * Describes an event category record of data type 308. Its single value, Descrizione, is its key
 * property and its display text, and it is the subject of its checks: it must not be empty and,
 * when inserting, must not already be stored among rows of type 308.
 */
using System;
using System.Data.OleDb;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// An event category. Its descriptions make up the choice list for zenlelixEvento.Tipo, which
    /// reads table 308.
    /// </summary>
    public class zenlelixCategoriaEvento : zenlelixObject
    {
        public zenlelixCategoriaEvento(zenlelixComponent component) : base(component, 0) { }
        public zenlelixCategoriaEvento(zenlelixComponent component, int index) : base(component,index) { }
        public zenlelixCategoriaEvento(zenlelixComponent component, int index, bool bInit) : base(component, index) { }

        #region names
        public override string objectName()
        {
            return "CategoriaEvento";
        }
        public override string objectListName()
        {
            return "CategorieEventi";
        }
        public override int zenlelixType()
        {
            return 308;
        }
        public override string getPropKeyName()
        {
            return "Descrizione";
        }
        #endregion

        #region names
        public override int getIcon(int mode)
        {
            return 1037;
        }
        #endregion

        #region copy
        /// <summary>
        /// The cast throws InvalidCastException for any object that is not a
        /// zenlelixCategoriaEvento.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixCategoriaEvento zenlelix = (zenlelixCategoriaEvento)zenlelixObj;
            Descrizione = zenlelix.Descrizione;
        }
        #endregion

        #region controlli
        /// <summary>
        /// The duplicate test runs first and only in insert mode, so on insert an empty Descrizione
        /// already present in the table reports the duplicate message. In other modes only
        /// emptiness is checked.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Descrizione", Descrizione) > 0)
                return zenlelixCheck.getFalse("Descrizione già esistente");
            else if (Descrizione.Equals(""))
            {
                return zenlelixCheck.getFalse("Descrizione non assegnata");
            }
            return zenlelixCheck.getTrue();
        }
        #endregion

        #region string
        public override string ToString()
        {
            return Descrizione;
        }
        #endregion

        #region properties
        /// <summary>
        /// Stored under the variable name "Descrizione", the same name that getCheck passes to
        /// getDataCount and that getPropKeyName returns.
        /// </summary>
        [Description("Descrizione")]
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
    }
}
