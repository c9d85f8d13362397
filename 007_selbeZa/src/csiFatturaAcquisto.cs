/*
 * Models a purchase invoice whose fields are stored through getVar/setVar under their property
 * names and shown in a categorized property grid. The list commands "Apri", "1N->registra",
 * "1N->paga" and "1N->registra & paga" are built in getCommands and dispatched by title in
 * ExecuteAction. registra posts the invoice to prima nota entries and paga posts a payment, and
 * both tag every entry with getLinkName(). calcPagamento, and through it Pagato and Saldo, reads
 * those entries back by the same reference, so the "FatturaAcquisto." + Numero format ties the
 * posting and reading sides together. The static _ListofModelli is refilled by each init call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Google.Maps;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace selbeZa
{
    public class csiFatturaAcquisto : csiObject
    {
        /// <summary>
        /// Category labels carry letter prefixes because the property grid sorts categories
        /// alphabetically, so "A)" to "F)" fixes their display order.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catFornitore = "B) Fornitore";
        private const string catFattura = "C) Fattura";
        private const string catAliquote = "D) Aliquote";
        private const string catImporti = "E) Importi";
        private const string catPagamenti = "F) Pagamenti";

        /// <summary>
        /// Passes index 0 and, unlike the other constructors, never calls init, so the template
        /// list and the "Nominativo" refresh are skipped.
        /// </summary>
        public csiFatturaAcquisto(csiComponent component) : base(component, 0)
        {
        }
        public csiFatturaAcquisto(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Lets the caller choose whether init runs, for example when the object is built only to
        /// be filled by copyFrom.
        /// </summary>
        public csiFatturaAcquisto(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Refreshes the supplier names list, then rebuilds the shared template list from the .docx
        /// files in the module's output\modelli_fattura folder.
        /// </summary>
        public override void init()
        {
            component.updateAnagrafica("Nominativo", false);
            // Any exception from GetFiles, such as a missing folder, is swallowed, and the
            // placeholder branch below handles a null or empty result.
            try
            {
                _ListofModelli = Directory.GetFiles(component.getModulePath() + "output\\modelli_fattura\\", "*.docx");
            }
            catch
            {

            }
            // With no files found, or a failed lookup while the list is still null, the list
            // becomes the single entry "(non assegnato)" so pickers never get an empty array.
            if (object.Equals(_ListofModelli, null) || (_ListofModelli.Length == 0))
            {
                _ListofModelli = new string[1];
                _ListofModelli[0] = "(non assegnato)";
            }
            else
            {
                // Replaces each full path in place with its bare name, so a path ending in
                // "Standard.docx" becomes "Standard".
                for (int i = 1; i <= _ListofModelli.Length; i++) _ListofModelli[i - 1] = Path.GetFileNameWithoutExtension(_ListofModelli[i - 1]);
            }
        }
        public override string objectName()
        {
            return "FatturaAcquisto";
        }
        public override int csiType()
        {
            return 305;
        }
        public override int getIcon(int mode)
        {
            return 264;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }
        /// <summary>
        /// This exact string is the Riferimento written on every entry by registra and paga and
        /// matched by calcPagamento, so changing it breaks the payment totals.
        /// </summary>
        public override string getLinkName()
        {
            return objectName() + "." + Numero;
        }
        /// <summary>
        /// The cast throws if csiObj is not a csiFatturaAcquisto; the fields are copied after
        /// base.copyFrom so they override whatever the base copy set.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiFatturaAcquisto obj = (csiFatturaAcquisto)csiObj;
            Data = obj.Data;
            Numero = obj.Numero;
            Fornitore = obj.Fornitore;
            Oggetto = obj.Oggetto;
            Stato = obj.Stato;
            Imponibile = obj.Imponibile;
            ImpIVA = obj.ImpIVA;
            ImpRitenuta = obj.ImpRitenuta;
            CentroCosto = obj.CentroCosto;
        }
        /// <summary>
        /// Builds the path of the invoice PDF, named after Registrazione, in the DOCIN folder of
        /// the active file, and creates that folder first if needed.
        /// </summary>
        public override string getDataEditOutput()
        {
            string folder = component.getActiveFileName(3) + "DOCIN\\";
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            return (folder + Registrazione + ".pdf");
        }
        /// <summary>
        /// Supplies the derived Totale as taxable amount plus VAT minus withholding, so 1000 + 220
        /// - 200 gives 1020; other variables keep the value passed in.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Totale")) return (Imponibile + ImpIVA - ImpRitenuta);
            return value;
        }
        /// <summary>
        /// Opens a selection list for the two lookup fields and returns the chosen supplier's
        /// Codice or cost centre's Nome, or "" on cancel, and leaves other fields unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Fornitore"))
            {
                // Type 398 is the same type getFornitore searches by Codice, so the stored code is
                // what later lookups resolve.
                csiFornitore fornitore = (csiFornitore)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista fornitori", 398, "", true, null, false);
                if (fornitore != null) return fornitore.Codice;
                return "";
            }
            else if (varname.Equals("CentroCosto"))
            {
                csiCentroCosto centroCosto = (csiCentroCosto)csiActionCommand.SelectByListEditor(component, this, "Seleziona un centro di costo", 129, "", bCanAdd: true);
                if (centroCosto != null) return centroCosto.Nome;
                return "";
            }
            return value;
        }

        /// <summary>
        /// Command numbers come from cmds.Count + 1, giving 1 to 4 in insertion order, and the
        /// dictionary is keyed by title. ExecuteAction compares those titles literally, so a title
        /// must change in both places.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.bSend2obj = true;
            cmd.icon = 321;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Apri";
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = cmds.Count + 1;
            cmd.bSend2obj = true;
            cmd.icon = 478;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "1N->registra";
            cmd.bDataTreeView = false;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = cmds.Count + 1;
            cmd.bSend2obj = true;
            cmd.icon = 259;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "1N->paga";
            cmd.bDataTreeView = false;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = cmds.Count + 1;
            cmd.bSend2obj = true;
            cmd.icon = 1122;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "1N->registra & paga";
            cmd.bDataTreeView = false;
            cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            return cmds;
        }
        /// <summary>
        /// Maps the numeric action back to its title through getCommandKey and runs the matching
        /// step; unknown titles go to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
        {
            String key = component.getCommandKey(getCommands(), action);

            if (key.Equals("Apri"))
            {
                // Sends command 3 for this object with the PDF path, and getDataEditOutput creates
                // the DOCIN folder as a side effect.
                csiActionCommand cmd = new csiActionCommand(component, this);                
                cmd.cmd = 3;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.filename = getDataEditOutput();
                component.switchCommand(cmd);
                return true;
            }
            else if (key.Equals("1N->registra"))
            {
                registra();
                return true;
            }
            else if (key.Equals("1N->paga"))
            {
                paga(false, false);
                return true;
            }
            else if (key.Equals("1N->registra & paga"))
            {
                // Posts the invoice first and then pays it at once with today's date and the full
                // Totale, so the only prompt left is the bank account choice.
                registra();
                paga(true,true);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// For the list command in mode 0, sets the visible columns, including the computed Totale
        /// and Pagato.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0) ac.columns = "Data;Numero;Fornitore;Stato;Conto;Totale;Pagato";
            }
            return ac;
        }
        /// <summary>
        /// Status values in workflow order; the first is the default in Stato and registra moves an
        /// invoice to the second.
        /// </summary>
        private static string[] _ListofStato = { "acquisita", "in prima nota", "registrata" };
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor)),
        Description("Data"),
        Category("A) Generale")]
        public DateTime Data
        {
            get
            {
                return getVarDateTime("Data");
            }
            // Stored as short date text, so any time of day is dropped.
            set
            {
                setVar("Data", value.ToShortDateString());
            }
        }
        [Description("Numero"),
        Category("A) Generale")]
        public string Numero
        {
            get
            {
                return getVarS("Numero");
            }
            set
            {
                setVar("Numero", value);
            }
        }
        [DisplayName("Numero registrazione"),
        Description("Numero di registrazione"),
        Category("A) Generale")]
        public string Registrazione
        {
            get
            {
                return getVarS("Registrazione");
            }
            set
            {
                setVar("Registrazione", value);
            }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),
        Description("Fornitore"),
        Category(catFornitore)]
        public string Fornitore
        {
            get
            {
                return getVarS("Fornitore");
            }
            set
            {
                setVar("Fornitore", value);
            }
        }
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(edsMultilineStringConverter)),
        Description("Oggetto"),
        Category("A) Generale")]
        public string Oggetto
        {
            get
            {
                return getVarS("Oggetto");
            }
            set
            {
                setVar("Oggetto", value);
            }
        }
        [Description("Stato"),
        Category("A) Generale"),
        TypeConverter(typeof(objStringConverter))]
        public string Stato
        {
            // Falls back to "acquisita" when no status is stored.
            get
            {
                return getCheckString("Stato",_ListofStato[0]);
            }
            set
            {
                setVar("Stato", value);
            }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)),
        DisplayName("Centro di costo"),
        Description("Centro di costo al quale associare la spesa"),
        Category("A) Generale")]
        public string CentroCosto
        {
            get
            {
                return getVarS("CentroCosto");
            }
            set
            {
                setVar("CentroCosto", value);
            }
        }

        [Description("Imponibile [euro]"),
        Category(catImporti)]
        public double Imponibile
        {
            get
            {
                return getVarD("Imponibile");
            }
            set
            {
                setVar("Imponibile", value);
            }
        }
        [DisplayName("IVA"),
        Description("Importo IVA [euro]"),
        Category(catImporti),
        Position(0, -1)]
        public double ImpIVA
        {
            get
            {
                return getVarD("ImpIVA");
            }
            set
            {
                setVar("ImpIVA", value);
            }
        }
        [DisplayName("Ritenuta"),
        Description("Ritenuta a detrarre [euro]"),
        Category(catImporti)]
        public double ImpRitenuta
        {
            get
            {
                return getVarD("ImpRitenuta");
            }
            set
            {
                setVar("ImpRitenuta", value);
            }
        }
        [Description("Totale fattura [euro]"),
        Category(catImporti)]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        public double Totale
        {
            get
            {
                return getVarD("Totale");
            }
            set
            {
                setVar("Totale", value);
            }
        }
        /// <summary>
        /// Read-only: each read recomputes the paid amount from the ledger, stores it with setVarD
        /// and returns that call's result.
        /// </summary>
        [Description("Pagato [euro]"),
        Category(catPagamenti)]
        public double Pagato
        {
            get
            {
                return setVarD("Pagato", calcPagamento());
            }
        }
        /// <summary>
        /// Read-only absolute gap between paid amount and Totale, so Totale 1020 gives 520 after
        /// paying 500 and 80 after paying 1100.
        /// </summary>
        [Description("Saldo [euro]"),
        Category(catPagamenti)]
        public double Saldo
        {
            get
            {
                return setVarD("Saldo", Math.Abs(calcPagamento() - Totale));
            }
        }
        /// <summary>
        /// Resolves the supplier object of type 398 whose Codice equals the Fornitore field.
        /// </summary>
        private csiFornitore getFornitore()
        {
            return (csiFornitore)component.getObject(398, "Codice", Fornitore);
        }
        /// <summary>
        /// Goes from the supplier to its registry record of type 100 via Nominativo, or returns
        /// null when no supplier is found.
        /// </summary>
        private csiAnagrafica getAnagraficaFornitore()
        {
            csiFornitore fornitore = getFornitore();
            if (fornitore != null) return (csiAnagrafica)component.getObject(100, "Nominativo", fornitore.Nominativo);
            return null;
        }
        /// <summary>
        /// Looks up the supplier account by the name "FORNITORI." + Codice, the same name paga
        /// searches for.
        /// </summary>
        private csiConto getContoFornitore()
        {
            csiFornitore fornitore = getFornitore();
            if (fornitore != null)
            {
                csiConto csiconto = csiConto.find(component, "FORNITORI." + fornitore.Codice);
                return csiconto;
            }
            return null;
        }
        /// <summary>
        /// Doubles single quotes so names can sit inside the SQL literals of calcPagamento, so
        /// "L'Aquila" becomes "L''Aquila"; null becomes "".
        /// </summary>
        private static string sqlQuote(string s)
        {
            return (s == null) ? "" : s.Replace("'", "''");
        }
        /// <summary>
        /// Asks for statistics on ImportoDARE over type 314 entries whose DARE is the supplier
        /// account and whose Riferimento is this invoice's link name, which matches the
        /// supplier-side entry paga posts. It returns the value at index 1 of the result, and 0
        /// when the account or the data is missing.
        /// </summary>
        public double calcPagamento()
        {
            csiConto csiconto = getContoFornitore();
            if (csiconto != null)
            {
                double[] d = component.getStatisticData(314, "ImportoDARE", "DARE='"+sqlQuote(csiconto.Nome)+"' AND Riferimento='FatturaAcquisto." + sqlQuote(Numero)+"'");
                if (!object.Equals(d, null)) return d[1];
                return 0.0;
            }
            return 0.0;
        }
        /// <summary>
        /// Needs a resolvable supplier, then finds its account by link name or creates "FORNITORI."
        /// + getContoName with AVERE nature. It stops with a message if either step fails.
        /// </summary>
        private void registra()
        {
            csiFornitore fornitore = getFornitore();
            if (object.Equals(fornitore, null))
            {
                csiActionCommand.ShowMessage(component, this, "il fornitore non è presente");
                return;
            }
            string conto_IVA = "IVA ACQUISTI";
            csiConto conto = csiConto.find(component, fornitore.getLinkName());
            if (object.Equals(conto, null)) conto = csiConto.add(component, "FORNITORI." + csiConto.getContoName(fornitore), this.Fornitore, "AVERE", fornitore.getLinkName());
            if (object.Equals(conto, null))
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile creare il conto fornitore");
                return;
            }
            // First entry: Imponibile on the first amount slot against "ACQUISTI." + CentroCosto.
            csiVocePrimaNota.add(component, Data, "Ricezione fattura n°" + this.Numero, "ACQUISTI." + CentroCosto, "", Imponibile, 0, this.getLinkName());
            // VAT gets its own entry on "IVA ACQUISTI" only when positive.
            if (ImpIVA > 0) csiVocePrimaNota.add(component, Data, "IVA su fattura acquisto n°" + this.Numero, conto_IVA, "", ImpIVA, 0, this.getLinkName());
            // Balancing entry: Imponibile + ImpIVA on the second amount slot of the supplier
            // account, so 1000 plus 220 VAT credits 1220.
            csiVocePrimaNota.add(component, Data, "Ricezione fattura n°" + this.Numero, "", conto.Nome, 0, Imponibile + ImpIVA, this.getLinkName());
            // Only the status changes here; nothing stops registra from being run again on the
            // same invoice.
            Stato = "in prima nota";
        }
        /// <summary>
        /// bImmediate uses today's date instead of asking, and bTotal pays the full Totale instead
        /// of asking for an amount.
        /// </summary>
        public void paga(bool bImmediate, bool bTotal)
        {
            csiFornitore fornitore = getFornitore();
            if (object.Equals(fornitore, null))
            {
                csiActionCommand.ShowMessage(component, this, "Fornitore non è presente");
                return;
            }
            // Unlike registra, never creates the account; it requires an existing type 128 object
            // named "FORNITORI." + Codice.
            csiConto conto = (csiConto)component.getObject(128, "Nome", "FORNITORI." + fornitore.Codice);
            if (object.Equals(conto, null))
            {
                csiActionCommand.ShowMessage(component, this, "Conto fornitore non presente. Impossibile effettuare il pagamento");
                return;
            }
            DateTime dt = DateTime.Today;
            if (!bImmediate) dt = csiActionCommand.getInputDate(component, this, "Data operazione");
            string importo = Totale.ToString("0.##", CultureInfo.InvariantCulture);
            if (!bTotal) importo = csiActionCommand.getInputNumber(component, this, "Importo pagato", "", Totale.ToString("0.##"), 0);
            // An empty or "0" answer cancels without posting and without a message.
            if ((importo.Equals("")) || importo.Equals("0")) return;
            double d_importo = Convert.ToDouble(importo, CultureInfo.InvariantCulture);
            csiContoCorrente cc = (csiContoCorrente)csiActionCommand.SelectByListEditor(component, this, "Seleziona un conto corrente per il pagamento", 294, "", bCanAdd: true);
            if (cc != null)
            {
                // Posts the amount out of the chosen current account "CC." + Nome and into the
                // supplier account on the first amount slot, the side calcPagamento sums.
                csiVocePrimaNota.add(component, dt, "Pagamento fattura n°" + this.Numero, "", "CC." + cc.Nome, 0, d_importo, this.getLinkName());
                csiVocePrimaNota.add(component, dt, "Pagamento fattura n°" + this.Numero, conto.Nome, "", d_importo, 0, this.getLinkName());
            }
            csiActionCommand.ShowMessage(component, this, "Pagamento registrato");
        }
        /// <summary>
        /// Template names shared by all instances and rebuilt by each init call.
        /// </summary>
        public static String[] _ListofModelli = null;
        /// <summary>
        /// Gives an exclusive drop-down of fixed values chosen by property name; in this class only
        /// Stato carries this converter.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Fornitore")) return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                if (context.PropertyDescriptor.Name.Equals("ContoIN")) return new StandardValuesCollection(csiContabilita._ListofConti);
                if (context.PropertyDescriptor.Name.Equals("ContoOUT")) return new StandardValuesCollection(csiContabilita._ListofConti);
                if (context.PropertyDescriptor.Name.Equals("Stato")) return new StandardValuesCollection(_ListofStato);
                // Returns null for property names it does not know.
                return null;
            }
        }
    }
}
