/*
 * Stores a cost centre record in a zenlelixComponent, keyed by Nome and displayed by Descrizione.
 * Field values are read and written through getVarS and setVar on the object's data row. getCheck
 * validates the record before insert or verify. The static add returns the record already stored
 * under a name, or creates, defaults and registers a new one. Through IBill it supplies Nome as
 * the bill name and DARE and AVERE as the variable names.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixCentroCosto : zenlelixObject, IBill
    {
        const string catGenerale = "A) Generale";

        public zenlelixCentroCosto(zenlelixComponent component) : base(component, 0)
        {
        }
        public zenlelixCentroCosto(zenlelixComponent component, int index) : base(component, index)
        {
        }
        public zenlelixCentroCosto(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override string objectName() { return "CentroCosto"; }
        public override string objectListName() { return "CentriCosto"; }
        public override int zenlelixType() { return zenlelixViewCode.CentroCosto; }
        /// <summary>
        /// Nome is the key property, and both getCheck and add look records up by it.
        /// </summary>
        public override string getPropKeyName()
        {
            return "Nome";
        }
        public override int getIcon(int mode)
        {
            return zenlelixViewIcon.CentroCostoIcon;
        }

        #region Copy, check, data

        /// <summary>
        /// Copies only Nome and Descrizione; the cast throws InvalidCastException when the source
        /// is another object type.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixCentroCosto obj = (zenlelixCentroCosto)zenlelixObj;

            Nome = obj.Nome;
            Descrizione = obj.Descrizione;
        }
        /// <summary>
        /// Tests run in order and the first failure is returned, so on insert a duplicate Nome is
        /// reported before the empty-field tests run.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Nome", Nome) > 0)
                return zenlelixCheck.getFalse("Codice già esistente");
            if (Nome.Equals(""))
                return zenlelixCheck.getFalse("Codice non assegnato");
            if (Descrizione.Equals(""))
                return zenlelixCheck.getFalse("Descrizione non assegnata");
            return zenlelixCheck.getTrue();
        }
        public override string ToString()
        {
            return Descrizione;
        }
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        #endregion

        #region IBill
        public string getBillName() { return Nome; }
        public string getVarDARE() { return "DARE"; }
        public string getVarAVERE() { return "AVERE"; }
        #endregion

        /// <summary>
        /// The lookup by Nome comes first; an existing record is returned unchanged, and the
        /// Descrizione argument is then ignored.
        /// </summary>
        public static zenlelixCentroCosto add(zenlelixComponent component, string Nome, string Descrizione)
        {
            zenlelixCentroCosto ep = (zenlelixCentroCosto)component.getObject(zenlelixViewCode.CentroCosto, "Nome", Nome);
            if (ep == null)
            {
                ep = new zenlelixCentroCosto(component);
                // The data row must exist before setDefault and the setters, because every
                // property reads and writes through it.
                ep.createDataRow();
                ep.setDefault();
                ep.Nome = Nome;
                ep.Descrizione = Descrizione;
                component.addNewObject(ep);
            }
            return ep;
        }

        #region Properties

        [Description("Nome"), Category(catGenerale)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [Description("Descrizione"), Category(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        #endregion
    }
}
