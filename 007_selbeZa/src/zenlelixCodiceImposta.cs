/*
 * Defines a tax code record with a name, description, percentage and optional reference, each kept
 * as a named variable through the csiObject accessors. getPropKeyName makes Nome the key, and
 * getCheck validates an object before it is inserted or updated. The static add looks up an
 * existing entry by Nome before creating one, so repeated calls with the same name return the
 * object that was stored first.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    // Oggetto csiCodiceImposta
    public class csiCodiceImposta : csiObject
    {
        #region "Costanti"
        const string catGenerale = "A) Generale";       
        #endregion

        #region "Costruttori"
        public csiCodiceImposta(csiComponent component) : base(component, 0) { }

        public csiCodiceImposta(csiComponent component, int index) : base(component, index) { }

        public csiCodiceImposta(csiComponent component, int index, bool bInit) : base(component, index) { }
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

        public override int csiType()
        {
            // This number identifies the object type to the component, for example in the
            // getDataCount call inside getCheck.
            return 246;
        }

        public override string getPropKeyName()
        {
            return "Nome";
        }

        public override int getIcon(int mode)
        {
            return 1320;
        }

        public override void copyFrom(csiObject csiObj)
        {
            // The source must be a csiCodiceImposta, or the cast throws.
            csiCodiceImposta copyObj = (csiCodiceImposta)csiObj;
            Nome = copyObj.Nome;
            Descrizione = copyObj.Descrizione;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // Checks run in order and the first failure is returned. On insert, a Nome already
            // counted under this type fails: a second "IVA22" with a count of 1 gives "Nome già
            // esistente". Next an empty Nome fails, then an empty Descrizione.
            if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome) > 0))
            {
                return csiCheck.getFalse("Nome già esistente");
            }
            if ((string.Compare(Nome, "") == 0))
            {
                return csiCheck.getFalse("Nome non assegnato");
            }
            if ((string.Compare(Descrizione, "") == 0))
            {
                return csiCheck.getFalse("Descrizione non assegnata");
            }
            return csiCheck.getTrue();
        }

        #region "Metodi sovrascritti"
        public override string ToString()
        {
            // Lists and pickers that rely on ToString show Descrizione rather than Nome.
            return Descrizione;
        }

        public static csiCodiceImposta add(csiComponent component, string Nome, string Descrizione)
        {
            
            csiCodiceImposta obj = (csiCodiceImposta)component.getObject(128, "Nome", Nome);
            // An existing object is returned unchanged, so a different Descrizione passed with an
            // existing Nome is ignored.
            if (object.Equals(obj, null))
            {
                obj = new csiCodiceImposta(component);
                // createDataRow and setDefault run before the assignments, so Nome and Descrizione
                // overwrite the defaults. addNewObject then registers the filled object with the
                // component.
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
