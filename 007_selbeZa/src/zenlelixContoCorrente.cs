/*
 * Stores a current-account record in a zenlelixComponent, keyed by Nome and displayed by
 * Descrizione, with an optional Riferimento field. Values are kept in the object's data row
 * through getVarS and setVar. getCheck validates the record before insert or verify. The static
 * add returns the record already stored under a name, or creates and registers a new one. The
 * record defines no commands of its own, so every action falls through to the base class. Through
 * IBill it supplies Nome as the bill name and DARE and AVERE as the variable names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{

    public class zenlelixContoCorrente : zenlelixObject, IBill
    {
        const string catGenerale = "A) Generale";

        public zenlelixContoCorrente(zenlelixComponent component) : base(component, 0)
        {
        }
        public zenlelixContoCorrente(zenlelixComponent component, int index) : base(component, index)
        {
        }
        public zenlelixContoCorrente(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
        }

        public override string objectName() { return "ContoCorrente"; }
        public override string objectListName() => "ContiCorrenti";
        public override int zenlelixType() => zenlelixViewCode.ContoCorrente; 
        #region ZenleLixPrj
        public override string getPropKeyName()
        {
            return "Nome";
        }
        public override int getIcon(int mode)
        {
            return zenlelixViewIcon.VarVarIcon;
        }
        #endregion

        #region Copy, check, data

        /// <summary>
        /// Riferimento is copied here too, although add never sets it; the cast throws
        /// InvalidCastException for any other object type.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixContoCorrente obj = (zenlelixContoCorrente)zenlelixObj;

            Nome = obj.Nome;
            Descrizione = obj.Descrizione;
            Riferimento = obj.Riferimento;
        }
        /// <summary>
        /// The duplicate test runs only in insert mode and comes before the empty-field tests; the
        /// first failing test is the one reported.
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
        /// An existing record with the same Nome is returned as it is, with its Descrizione and
        /// Riferimento left unchanged.
        /// </summary>
        public static zenlelixContoCorrente add(zenlelixComponent component, string Nome, string Descrizione)
        {
            zenlelixContoCorrente ep = (zenlelixContoCorrente)component.getObject(zenlelixViewCode.ContoCorrente, "Nome", Nome);
            if (ep == null)
            {
                ep = new zenlelixContoCorrente(component);
                // createDataRow must come before setDefault and the setters, which all act on that
                // row.
                ep.createDataRow();
                ep.setDefault();
                ep.Nome = Nome;
                ep.Descrizione = Descrizione;
                component.addNewObject(ep);
            }
            return ep;
        }

        #region ActionCommand

        /// <summary>
        /// The dictionary is empty, so getCommandKey in ExecuteAction has no key to match.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            return new Dictionary<string, zenlelixActionCommand>();
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The switch has no cases, so every action reaches the base implementation.
            switch (component.getCommandKey(getCommands(), action))
            {
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion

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
        [Description("Eventuale riferimento ad un conto ufficiale"), Category(catGenerale)]
        public string Riferimento
        {
            get { return getVarS("Riferimento"); }
            set { setVar("Riferimento", value); }
        }
        #endregion
    }
}
