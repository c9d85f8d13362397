/*
 * Holds one tax-code record, kept in the object's named variables through getVarS, getVarD and
 * setVar and identified by its Nome. getCheck rejects a duplicate Nome on insert, then an empty
 * Nome, then an empty Descrizione, and reports only the first failure found. The static add method
 * looks up an existing record of type 246 by Nome before creating one, so repeated calls with the
 * same name return the stored record rather than a second one.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixCodiceImposta : zenlelixObject
    {
        // categorie proprieta'
        private const string catGenerale	= "A) Generale";

        public zenlelixCodiceImposta(zenlelixComponent component) : base(component, 0) { }
        public zenlelixCodiceImposta(zenlelixComponent component, int index) : base(component, index) {  }
        public zenlelixCodiceImposta(zenlelixComponent component, int index, bool bInit) : base(component, index) { }

        public override string objectName() { return "CodiceImposta"; }
        public override string objectListName() { return "CodiciImposte"; }
        public override int zenlelixType() { return 246; }

        public override string getPropKeyName() { return "Nome"; }
        public override int getIcon(int mode) { return 1320; }
        /// <summary>
        /// The cast needs the source to be a zenlelixCodiceImposta, otherwise it throws
        /// InvalidCastException; only Nome and Descrizione are carried over.
        /// </summary>
        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            zenlelixCodiceImposta m = (zenlelixCodiceImposta)zenlelixObj;
            Nome = m.Nome;
            Descrizione = m.Descrizione;
        }
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // The duplicate test runs only in insert mode and comes before the empty-name test. So
            // inserting an empty Nome while another record already has an empty Nome reports "Nome
            // già esistente" rather than "Nome non assegnato".
            if (mode == checkMode.insert && component.getDataCount(zenlelixType(), "Nome", Nome) > 0) return zenlelixCheck.getFalse("Nome già esistente");
            else
            if (Nome.Equals("")) return zenlelixCheck.getFalse("Nome non assegnato");
            else
            if (Descrizione.Equals("")) return zenlelixCheck.getFalse("Descrizione non assegnata");
            return zenlelixCheck.getTrue();
        }
        /// <summary>
        /// Lists and combo boxes that call ToString show the description, not the key name.
        /// </summary>
        public override string ToString()
        {
            return Descrizione;
        }

        /// <summary>
        /// Find-or-create: when a record with this Nome already exists, it is returned as is, and
        /// the Descrizione passed in is not applied to it.
        /// </summary>
        static public zenlelixCodiceImposta add(zenlelixComponent component, string Nome, string Descrizione)
        {
            zenlelixCodiceImposta m = component.getObject(246, "Nome", Nome) as zenlelixCodiceImposta;
            if (Object.Equals(m, null))
            {
                m = new zenlelixCodiceImposta(component);
                // The data row is created before setDefault and the assignments, so the defaults
                // are written first and then overwritten by the given Nome and Descrizione.
                m.createDataRow();
                m.setDefault();
                m.Nome = Nome;
                m.Descrizione = Descrizione;
                component.addNewObject(m);
            }
            return m;
        }

        [Description("Nome")]
        [Category(zenlelixCodiceImposta.catGenerale)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        [Description("Descrizione")]
        [Category(zenlelixCodiceImposta.catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        /// <summary>
        /// Stored as a plain percentage number, so 22 stands for 22 %, not 0.22.
        /// </summary>
        [Description("Valore percentuale Es: 22")]
        [Category(zenlelixCodiceImposta.catGenerale)]
        public double Percentuale
        {
            get { return getVarD("Percentuale"); }
            set { setVar("Percentuale", value); }
        }
        [Description("Eventuale riferimento legge da riportare in fattura")]
        [Category(zenlelixCodiceImposta.catGenerale)]
        public string Riferimento
        {
            get { return getVarS("Riferimento"); }
            set { setVar("Riferimento", value); }
        }
    }

}
