using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    // Oggetto zenlelixCodiceImposta
    public class zenlelixCodiceImposta : zenlelixObject
    {
        #region "Costanti"
        const string catGenerale = "A) Generale";       
        #endregion

        #region "Costruttori"
        public zenlelixCodiceImposta(zenlelixComponent component) : base(component, 0) { }

        public zenlelixCodiceImposta(zenlelixComponent component, int index) : base(component, index) { }

        public zenlelixCodiceImposta(zenlelixComponent component, int index, bool bInit) : base(component, index) { }
        #endregion

        #region "Proprietà"
        [Description("Nome")]
        [Category(catGenerale)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [Description("Descrizione")]
        [Category(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        /// <summary>
        /// A whole percentage, so 22 means 22 %, not 0.22.
        /// </summary>
        [Description("Valore percentuale Es: 22")]
        [Category(catGenerale)]
        public double Percentuale
        {
            get { return getVarD("Percentuale"); }
            set { setVar("Percentuale", value); }
        }

        [Description("Eventuale riferimento legge da riportare in fattura")]
        [Category(catGenerale)]
        public string Riferimento
        {
            get { return getVarS("Riferimento"); }
            set { setVar("Riferimento", value); }
        }
        #endregion

        public override string objectName()
        {
            return "CodiceImposta";
        }

        public override string objectListName()
        {
            return "CodiciImposte";
        }

        public override int zenlelixType()
        {
            return 246;
        }

        public override string getPropKeyName()
        {
            // Nome is the key property; getCheck enforces its uniqueness on insert.
            return "Nome";
        }

        public override int getIcon(int mode)
        {
            return 1320;
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            // The source must be a zenlelixCodiceImposta, or the cast throws.
            zenlelixCodiceImposta copyObj = (zenlelixCodiceImposta)zenlelixObj;
            Nome = copyObj.Nome;
            Descrizione = copyObj.Descrizione;
        }

        public override zenlelixCheck getCheck(checkMode mode)
        {
            // Checks run in order and the first failure is returned. The duplicate-name check
            // applies only in insert mode, so editing an existing code does not match itself.
            if ((mode == checkMode.insert) && (component.getDataCount(zenlelixType(), "Nome", Nome) > 0))
            {
                return zenlelixCheck.getFalse("Nome già esistente");
            }
            if ((string.Compare(Nome, "") == 0))
            {
                return zenlelixCheck.getFalse("Nome non assegnato");
            }
            if ((string.Compare(Descrizione, "") == 0))
            {
                return zenlelixCheck.getFalse("Descrizione non assegnata");
            }
            return zenlelixCheck.getTrue();
        }

        #region "Metodi sovrascritti"
        public override string ToString()
        {
            // Lists and combo boxes show the description, not the key.
            return Descrizione;
        }

        public static zenlelixCodiceImposta add(zenlelixComponent component, string Nome, string Descrizione)
        {
            
            // Returns the existing object when the lookup finds one. Its Descrizione is then left
            // as it is, not replaced by the argument.
            zenlelixCodiceImposta obj = (zenlelixCodiceImposta)component.getObject(128, "Nome", Nome);
            if (object.Equals(obj, null))
            {
                obj = new zenlelixCodiceImposta(component);
                obj.createDataRow();
                obj.setDefault();
                obj.Nome = Nome;
                obj.Descrizione = Descrizione;
                component.addNewObject(obj);
            }
            return obj;
        }
        #endregion
    }
}
