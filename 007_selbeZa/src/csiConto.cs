/*
 * Represents one account, identified by its Nome. csiContabilita.updateContabilità writes its DARE
 * and AVERE totals through the IBill members, and Saldo is derived from them according to Tipo.
 * add is the get-or-create entry point used by csiContabilita.checkConti and by the actions here,
 * so add never creates a second account with the same Nome. ExecuteAction either creates a
 * sub-account named after an entity picked from a list or, for "Aggiorna", finds the
 * csiContabilita object and reruns its account creation and totals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    //---------------------------------------------------------------------
    //------------------------------OggettoConto---------------------------
    public class csiConto : csiObject, IBill
    {
        const string catGenerale = "A) Generale";

        public csiConto(csiComponent component) : base(component, 0) { }
        public csiConto(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// Only this overload calls init, and only when bInit is true.
        /// </summary>
        public csiConto(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        // Caratteristiche qualificanti del tipo oggetto
        public override string objectName() { return "Conto"; }
        public override string objectListName() { return "Conti"; }
        public override int csiType() { return 128; }

        /// <summary>
        /// Nome is the key property, also used by getCheck, find and add to tell accounts apart.
        /// </summary>
        public override string getPropKeyName() { return "Nome";}

        public override int getIcon(int mode) { return 1228; }

        /// <summary>
        /// Copies Nome, Descrizione and the DARE/AVERE totals. Tipo, Link and Riferimento are not
        /// copied.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            csiConto obj = (csiConto)csiObj;
            Nome = obj.Nome;
            Descrizione = obj.Descrizione;
            setVar("DARE", obj.DARE);
            setVar("AVERE", obj.AVERE);
        }


        // controlli sull'integrità dell'oggetto
        // si possono fare dei controlli in anticipo bMode!=data
        public override csiCheck getCheck(checkMode mode)
        {
            // On insert, a Nome already present among type-128 records is rejected first. An empty
            // Nome and then an empty Descrizione are rejected in every mode.
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0) return csiCheck.getFalse("Nome già esistente");
            else if (Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");
            else if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
            else return csiCheck.getTrue();
        }
        public override string ToString() { return Descrizione; }
        /// <summary>
        /// Linear scan of all type-128 objects by exact, case-sensitive Nome; returns null when
        /// nothing matches or no objects exist.
        /// </summary>
        public static csiConto find(csiComponent component, string nome)
        {
            csiObject[] objs = component.getObjects(128);
            if (objs != null)
                foreach (csiObject obj in objs)
                    if (obj.getVarS("Nome").Equals(nome)) return (csiConto)obj;
            return null;
        }

        public override bool canLoadExternalData(int mode) { return true; }
        public override bool canSaveExternalData(int mode) { return true; }

        /// <summary>
        /// IBill members read by csiContabilita. The name is the prefix matched against prima-nota
        /// DARE/AVERE columns, and the two variable names receive the totals.
        /// </summary>
        public string getBillName() { return Nome; }
        public string getVarDARE() { return "DARE"; }
        public string getVarAVERE() { return "AVERE"; }


        /// <summary>
        /// Returns the existing account with this Nome unchanged, ignoring the other arguments.
        /// Otherwise it creates a row, applies defaults, sets the fields and registers the new
        /// object with the component.
        /// </summary>
        public static csiConto add(csiComponent component, string Nome, string Descrizione, string Tipo,string linkName)
        {
            csiConto obj = (csiConto)component.getObject(128, "Nome", Nome);
            if (Object.Equals(obj, null))
            {
                obj = new csiConto(component);
                obj.createDataRow();
                obj.setDefault();
                obj.Nome = Nome;
                obj.Descrizione = Descrizione;
                obj.Tipo = Tipo;
                obj.Link = linkName;
                component.addNewObject(obj);
            }
            return obj;
        }

        // lista dei comandi associati all'oggetto
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand a;

            // Single "Aggiorna" command, flagged as a list action usable with no object selected.
            a = new csiActionCommand(component, this);
            a.bSend2obj = true;
            a.cmd = 1;
            a.bDataListView = true;
            a.bListAction = true;
            a.bNoObjAction = true;
            a.ot_type = this.csiType();
            a.objID = this.ID;
            a.title = "Aggiorna";
            a.icon = 1087;
            cmds.Add(a.title, a);

            return cmds;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // Keys are tested with Contains in this order, so a key holding both "CLIENTE" and
            // "FORNITORE" takes the client branch.
            if (key.Contains("CLIENTE"))
            {
                csiCliente objSector = (csiCliente)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 641, "", true);
                // Customer sub-accounts are named "CLIENTI.<Codice>", with Codice also used as
                // description and type "DARE/AVERE". Nothing happens if the selection returns
                // null.
                if (objSector != null) add(objSector.component, "CLIENTI." + getContoName(objSector), objSector.Codice, "DARE/AVERE", objSector.getLinkName());
                return true;
            }
            else if (key.Contains("FORNITORE"))
            {
                csiFornitore objSector = (csiFornitore)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 398, "", true);
                if (objSector != null) add(objSector.component, "FORNITORI." + getContoName(objSector), objSector.Codice, "AVERE/DARE", objSector.getLinkName());
                return true;
            }
            else if (key.Contains("CONSULENZA"))
            {
                csiConsulenza objSector = (csiConsulenza)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 343, "", true);
                // Consulting, maintenance and construction picks all become "VENDITE.<Codice>"
                // accounts of type AVERE, so equal codes across these three share one account.
                if (objSector != null) add(objSector.component, "VENDITE." + objSector.Codice, objSector.Descrizione, "AVERE", objSector.getLinkName());
                return true;
            }
            else if (key.Contains("MANUTENZIONE"))
            {
                csiManutenzione objSector = (csiManutenzione)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 3117, "", true);
                if (objSector != null) add(objSector.component, "VENDITE." + objSector.Codice, objSector.Descrizione, "AVERE", objSector.getLinkName());
                return true;
            }
            else if (key.Contains("COSTRUZIONE"))
            {
                csiCostruzione objSector = (csiCostruzione)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 389, "", true);
                if (objSector != null) add(objSector.component, "VENDITE." + objSector.Codice, objSector.Descrizione, "AVERE", objSector.getLinkName());
                return true;
            }
            else if (key.Equals("Aggiorna"))
            {
                // Looks up the csiContabilita object (type 160) at index 1. Missing accounts are
                // created before totals are recomputed, so new accounts also receive their sums.
                csiContabilita conta = (csiContabilita)component.getObject(160, 1);
                if (conta != null)
                {
                    conta.checkConti();
                    conta.updateContabilità();
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Account suffix taken from the object's "Codice" variable.
        /// </summary>
        public static string getContoName(csiObject obj)
        {
            return obj.getVarS("Codice");
        }


        [Description("Nome")]
        [Category(catGenerale)]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }
        [Description("Descrizione")]
        [Category(catGenerale)]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        /// <summary>
        /// Allowed Tipo values; objStringConverter offers exactly these in the property grid.
        /// </summary>
        public static string[] _ListofTipo = new string[] { "DARE", "AVERE","DARE/AVERE","AVERE/DARE" };
        /// <summary>
        /// Reading Tipo passes "DARE", the first list entry, as the default to getCheckString.
        /// </summary>
        [Description("Tipo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo { get { return getCheckString("Tipo", _ListofTipo[0]); } set { setVar("Tipo", value); } }

        /// <summary>
        /// Read-only here; the value is written through setVar by updateContabilità and copyFrom.
        /// </summary>
        [Description("DARE")]
        [Category(catGenerale)]
        public double DARE { get { return getVarD("DARE"); } }
        [Description("AVERE")]
        [Category(catGenerale)]
        public double AVERE { get { return getVarD("AVERE"); } }
        /// <summary>
        /// Debit-side types ("DARE", "DARE/AVERE") give DARE − AVERE, and all other types give
        /// AVERE − DARE. For example, DARE 100 and AVERE 40 give 60 for "DARE" and −60 for "AVERE".
        /// The result is also stored through setVarD.
        /// </summary>
        [Description("Saldo")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Saldo { get { if (Tipo.Equals("DARE")||Tipo.Equals("DARE/AVERE")) return setVarD("Saldo", DARE - AVERE); else return setVarD("Saldo", AVERE - DARE); } }
        [Description("Eventuale riferimento ad un conto ufficiale")]
        [Category(catGenerale)]
        public string Riferimento { get { return getVarS("Riferimento"); } set { setVar("Riferimento", value); } }


        /// <summary>
        /// Makes the property grid show a closed drop-down list: values are limited to the standard
        /// set, and no free text is accepted.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Supplies _ListofTipo only for the property named "Tipo"; any other property gets
                // null.
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(csiConto._ListofTipo);
                return null;
            }
        }



    }
}
