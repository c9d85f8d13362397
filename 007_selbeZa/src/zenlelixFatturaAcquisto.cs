/*
 * Holds a purchase invoice whose fields are read and written by name through getVar/setVar and
 * shown in a property grid, grouped by category. init loads the invoice template names into the
 * static _ListofModelli that every instance shares. getCommands builds the actions offered on the
 * object, and ExecuteAction matches the chosen action back to one by its title. registra and paga
 * post prima nota entries that carry getLinkName as their reference. calcPagamento later sums
 * those payment entries by the same reference, and Pagato and Saldo use that sum. All supplier
 * lookups go through the Fornitore code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Data.Common;
using System.IO;

namespace selbeZa
{
    public class csiFatturaAcquisto : csiObject
    {
        // costruttore
        public csiFatturaAcquisto(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// The letter prefixes keep the property grid, which sorts categories alphabetically,
        /// showing the groups in the order A to F.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catFornitore = "B) Fornitore";
        private const string catFattura = "C) Fattura";
        private const string catAliquote = "D) Aliquote";
        private const string catImporti = "E) Importi";
        private const string catPagamenti = "F) Pagamenti";

        /// liste per l'editing
        static private string[] _ListofStato = new string[] {
        "acquisita",
        "in prima nota",
        "registrata"};


        /// <summary>
        /// Runs init on every construction, so each new instance rescans the template folder.
        /// </summary>
        public csiFatturaAcquisto (csiComponent component, int index) : base (component, index)
        {
            init();
        }

        /// <summary>
        /// With bInit false, init is skipped, along with its directory scan and the
        /// updateAnagrafica call.
        /// </summary>
        public csiFatturaAcquisto (csiComponent component, int index, bool bInit) : base (component, index)
        {
        if (bInit)
            init();
        }

        public override void setDefault()
        {
        base.setDefault();
        }

        public override void init()
        {
        component.updateAnagrafica("Nominativo", false);

        // richiede elenco di modelli word per apertura, stampa tabelle etc.
        try {
            // GetFiles throws if the folder is missing, and the catch only writes a debug line. In
            // that case _ListofModelli keeps whatever value it already had, which may be null.
            _ListofModelli = System.IO.Directory.GetFiles(component.getModulePath() + "output\\modelli_fattura\\", "*.docx");
        }
        catch {
            System.Diagnostics.Debug.WriteLine ("csiFatturaAcquisto: error getting list of files, invoice layout template");
        }

        // The fallback guarantees the list has at least one entry, the placeholder "(non
        // assegnato)", whether the scan found nothing or never set the list.
        if (object.Equals(_ListofModelli, null) || _ListofModelli.Length == 0)
        {
            // default
            _ListofModelli = new String[1];
            _ListofModelli[0] = "(non assegnato)";
        }
        else
        {
            // The 1-based counter indexes ii-1 and replaces each full path in place with its bare
            // file name. For example, a path ending in "standard.docx" becomes "standard".
            for (int ii = 1; ii <= _ListofModelli.Length; ii++)
                _ListofModelli[ii-1] = System.IO.Path.GetFileNameWithoutExtension(_ListofModelli[ii-1]);
        }
        }

        public override string objectName()
        {
            return "FatturaAcquisto";
        }

        public override int csiType()
        {
            // The same type code is copied into ot_type on every action command built by
            // getCommands and ExecuteAction.
            return 305;
        }

        public override int getIcon(int mode)
        {
            return 264;
        }

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override string getLinkName()
        {
            // If Numero is "12", the link name is "FatturaAcquisto.12". The prima nota entries
            // store this as their reference, and calcPagamento rebuilds the same text in its
            // filter.
            return objectName() + "." + Numero;
        }

        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // The direct cast throws InvalidCastException when csiObj is not a csiFatturaAcquisto.
            // By then base.copyFrom has already run.
            csiFatturaAcquisto fattura = (csiFatturaAcquisto)csiObj;
            Data = fattura.Data;
            Numero = fattura.Numero;
            Fornitore = fattura.Fornitore;
            Oggetto = fattura.Oggetto;
            Stato = fattura.Stato;
            Imponibile = fattura.Imponibile;
            ImpIVA = fattura.ImpIVA;
            ImpRitenuta = fattura.ImpRitenuta;
            CentroCosto = fattura.CentroCosto;
        }
        

#region CAMPI

[Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor)), DescriptionAttribute("Data")]
    [Category(catGenerale)]
    public DateTime Data
    {
                    get { return getVarDateTime("Data"); }
                    // The date is stored as text with ToShortDateString, so only the date part is
                    // kept and its format follows the current culture.
                    set { setVar("Data", value.ToShortDateString()); }
    }

            [DescriptionAttribute("Numero")]
            [Category(catGenerale)]
            public string Numero
            {
                            get { return getVarS("Numero"); }
                            set { setVar("Numero", value); }
            }

            [DisplayName("Numero registrazione"), DescriptionAttribute("Numero di registrazione")]
            [Category(catGenerale)]
            public string Registrazione
            {
                            get { return getVarS("Registrazione"); }
                            set { setVar("Registrazione", value); }
            }

            [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor)), DescriptionAttribute("Fornitore"), Category(catFornitore)]
            public string Fornitore
            {
                            get { return getVarS("Fornitore"); }
                            set { setVar("Fornitore", value); }
            }

            [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
            [TypeConverter(typeof(edsMultilineStringConverter))]
            [DescriptionAttribute("Oggetto"), Category(catGenerale)]
            public string Oggetto
            {
                            get { return getVarS("Oggetto"); }
                            set { setVar("Oggetto", value); }
            }

            [DescriptionAttribute("Stato")]
            [Category(catGenerale)]
            [TypeConverter(typeof(objStringConverter))] public string Stato
            {
                            // Passes the first state, "acquisita", as the fallback argument of
                            // getCheckString.
                            get { return getCheckString("Stato", _ListofStato[0]); }
                            set { setVar("Stato", value); }
            }

            [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
            [DisplayName("Centro di costo"), DescriptionAttribute("Centro di costo al quale associare la spesa")]
            [Category(catGenerale)]
            public string CentroCosto
            {
                            get { return getVarS("CentroCosto"); }
                            set { setVar("CentroCosto", value); }
            }


            /// <summary>
            /// Amounts are doubles, so sums such as Totale or Saldo can carry binary rounding.
            /// </summary>
            [DescriptionAttribute("Imponibile [euro]")]
            [Category(catImporti)]
            public double Imponibile
            {
                            get { return getVarD("Imponibile"); }
                            set { setVar("Imponibile", value); }
            }

            [DisplayName("IVA"), DescriptionAttribute("Importo IVA [euro]")]
            [Category(catImporti), Position(0, -1)]
            public double ImpIVA
            {
                            get { return getVarD("ImpIVA"); }
                            set { setVar("ImpIVA", value); }
            }

            [DisplayName("Ritenuta"), DescriptionAttribute("Ritenuta a detrarre [euro]")]
            [Category(catImporti)]
            public double ImpRitenuta
            {
                            get { return getVarD("ImpRitenuta"); }
                            set { setVar("ImpRitenuta", value); }
            }

            [DescriptionAttribute("Totale fattura [euro]")]
            [Category(catImporti)]
            [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
            public double Totale
            {
                            // Totale is stored like any other field. calc below works out its
                            // value when asked for "Totale".
                            get { return getVarD("Totale"); }
                            set { setVar("Totale", value); }
            }

            // pagamenti
            [DescriptionAttribute("Pagato [euro]")]
            [Category(catPagamenti)]
            public double Pagato
            {
            // Has no setter. Each read runs calcPagamento, and so a statistics query, stores the
            // result through setVarD and returns what setVarD returns.
            get { return setVarD("Pagato", calcPagamento()); }
            }

            [DescriptionAttribute("Saldo [euro]")]
            [Category(catPagamenti)]
            public double Saldo
            {
            get
            {
                // The distance between the amount paid and Totale, without sign. With Totale 1020,
                // a payment of 300 gives 720, and a payment of 1100 gives 80.
                return setVarD("Saldo", Math.Abs(calcPagamento() - Totale));
            }
        }
    #endregion


    /// <summary>
    /// Static, so every instance shares it, and each call to init overwrites it.
    /// </summary>
    public static string[] _ListofModelli = null;


    /// <summary>
    /// Marking the standard values as supported and exclusive makes the property grid offer a fixed
    /// drop-down instead of free text.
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
            // Fornitore
            if (context.PropertyDescriptor.Name.Equals("Fornitore"))
            {
                // The lists come from static fields on other classes. They are read when the
                // drop-down opens, so they reflect whatever those fields hold at that moment.
                return new StandardValuesCollection(csiComponent._ListofAnagrafica);
            }

           
            if (context.PropertyDescriptor.Name.Equals("ContoIN"))
            {
                return new StandardValuesCollection(csiContabilita._ListofConti);
            }
            
            if (context.PropertyDescriptor.Name.Equals("ContoOUT"))
            {
                return new StandardValuesCollection(csiContabilita._ListofConti);
            }

            if (context.PropertyDescriptor.Name.Equals("Stato"))
            {
                return new StandardValuesCollection(_ListofStato);
            }

            // A property name that matches none of the branches gets null, meaning no list.
            return null;
        }
    }


    ////////////////////////////////////////////
    // FUNZIONI

    /// <summary>
    /// Determina il nome di output
    /// </summary>
    /// <returns></returns>
    public override string getDataEditOutput()
    {
      // The folder is built from getActiveFileName(3) followed by "DOCIN\" and is created on first
      // use if it does not exist.
      string folderPath = component.getActiveFileName(3) + @"DOCIN\";
      if (!Directory.Exists (folderPath)) Directory.CreateDirectory (folderPath);

      // The PDF name is taken from Registrazione, so an empty registration number gives a file
      // called just ".pdf".
      return folderPath + "" + Registrazione + ".pdf";
    }

    public override double calc(object sender, string varname, double value)
    {
        // Only "Totale" is recomputed. Imponibile 1000 plus IVA 220 minus ritenuta 200 gives 1020.
        // Any other varname returns the incoming value unchanged.
        if (varname.Equals("Totale"))  value = Imponibile + ImpIVA - ImpRitenuta;
        
        return value;
    }

    public override string find(object sender, string varname, string value)
    {
        // fornitore
        if (varname.Equals("Fornitore"))
        {
            // A cancelled selection returns null, and the empty string that follows clears the
            // field. The supplier's Codice is stored, and getFornitore later searches for it on
            // the "Codice" field.
            csiFornitore fornitore = (csiFornitore)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista fornitori", 398, "", true);
            if (fornitore != null)
            {
                return fornitore.Codice.ToString();
            }
            return ("");
        }

        // centro di costo
        if (varname.Equals("CentroCosto"))
                {
            // Stores the cost centre's Nome. registra uses it to build the "ACQUISTI." account
            // name.
            csiCentroCosto e = (csiCentroCosto)csiActionCommand.SelectByListEditor(component, this, "Seleziona un centro di costo", 129, "", true);
            if (e != null)
            {
                return e.Nome.ToString();
            }
            return ("");
        }
        
        
        // Fields with no lookup keep the value they were given.
        return value;
    }


    #region azioni
    public override Dictionary<string, csiActionCommand> getCommands()
    {
        // Keyed by title, so the titles here must match exactly the strings ExecuteAction compares
        // against. A duplicate title would make Add throw.
        Dictionary<string, csiActionCommand> list = new Dictionary<string, csiActionCommand>();

        // open
        csiActionCommand ac = new csiActionCommand(component, this);
        // "Apri" has the fixed cmd 1. checkActionCommand matches on that number.
        ac.cmd = 1;
        ac.bSend2obj = true;
        ac.icon = 321;
        ac.ot_type = this.csiType();
        ac.objID = this.ID;
        ac.title = "Apri";
        ac.bDataListView = true;
        ac.bDataEditView = true;
        list.Add(ac.title, ac);


        // registra
        ac = new csiActionCommand(component, this);
        // Numbering from list.Count + 1 gives the following entries cmd 2, 3 and 4, in insertion
        // order.
        ac.cmd = list.Count + 1;
        ac.bSend2obj = true;
        ac.icon = 478;
        ac.ot_type = this.csiType();
        ac.objID = this.ID;
        ac.title = "1N->registra";
        ac.bDataTreeView = false;
        ac.bDataListView = true;
        list.Add(ac.title, ac);

        // paga immediatamente
        ac = new csiActionCommand(component, this);
        ac.cmd = list.Count + 1;
        ac.bSend2obj = true;
        ac.icon = 259;
        ac.ot_type = this.csiType();
        ac.objID = this.ID;
        ac.title = "1N->paga";
        ac.bDataTreeView = false;
        ac.bDataListView = true;
        list.Add(ac.title, ac);


        // registra e paga immediatamente
        ac = new csiActionCommand(component, this);
        ac.cmd = list.Count + 1;
        ac.bSend2obj = true;
        ac.icon = 1122;
        ac.ot_type = this.csiType();
        ac.objID = this.ID;
        ac.title = "1N->registra & paga";
        ac.bDataTreeView = false;
        ac.bDataListView = true;
        list.Add(ac.title, ac);


        return list;
    }

    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
        // Rebuilds the command dictionary and asks the component to map the numeric action back to
        // a title.
        string key = component.getCommandKey (getCommands(), action);

        // apri
        if (key.Equals("Apri"))
        {
          csiActionCommand ac1 = new csiActionCommand(component, this);
          // Sends a new command with cmd 3 that carries the path from getDataEditOutput.
          ac1.cmd = 3;
          ac1.ot_type = this.csiType();
          ac1.objID = this.ID;
          ac1.filename = this.getDataEditOutput();
          component.switchCommand(ac1);
          return true;
        }


        // registra
        if (key.Equals("1N->registra"))
        {
            registra();
            return true;
        }

        // paga
        if (key.Equals("1N->paga"))
        {
            // Both flags are false, so paga asks for the date and the amount.
            paga(false, false);
            return true;
        }

        // registra e paga immediatamente l'intero importo
        if (key.Equals("1N->registra & paga"))
        {
            // registra runs first. paga(true, true) then uses today's date and the full Totale,
            // and asks only for the current account. If the supplier is missing, each method shows
            // its own message and posts nothing.
            registra();
            paga(true, true);
            return true;
        }

        // Titles not handled here go to the base class.
        return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    /// <summary>
    /// checkActionCommand()
    /// determina le colonne da mostrare nelle varie liste 
    /// </summary>
    /// <param name="ac"></param>
    /// <returns></returns>
    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
        
        // Only a cmd 1 command in mode 0 gets the column list. The columns are semicolon-separated
        // field names, and every other command comes back unchanged.
        if ((ac.cmd == 1) && (ac.mode == 0))
        {
            ac.columns = "Data;Numero;Fornitore;Stato;Conto;Totale;Pagato";
        }

        return ac;
    }
    #endregion

    /// <summary>
    /// getFornitore()
    /// Ritorna il fornitore associato alla fattura
    /// </summary>
    csiFornitore getFornitore()
    {
        // Finds the supplier whose "Codice" equals the stored Fornitore text. The result is cast
        // as returned.
        return (csiFornitore)component.getObject(398, "Codice", Fornitore);
    }

    /// <summary>
    /// getAnagraficaFornitore()
    /// Ritorna l'anagrafica associata al fornitore
    /// </summary>
    /// <returns></returns>
    csiAnagrafica getAnagraficaFornitore ()
    {
        csiFornitore fornitore = getFornitore();
        if (!object.Equals (fornitore, null))
        {
            // A second lookup, from the supplier's Nominativo to its anagrafica record. It returns
            // null when the invoice has no supplier.
            return (csiAnagrafica) component.getObject (100, "Nominativo", fornitore.Nominativo);
        }

        return null;
    }


    /// <summary>
    /// getContoFornitore()
    /// Ritorna il conto del fornitore
    /// </summary>
    /// <returns></returns>
    csiConto getContoFornitore()
    {
        csiFornitore fornitore = getFornitore();
        if (!object.Equals(fornitore, null))
        {
            // The supplier account is looked up by name as "FORNITORI." plus the supplier code.
            return (csiConto)csiConto.find(component, "FORNITORI." + fornitore.Codice);
        }

        return null;
    }

    /// <summary>
    /// raddoppia gli apici per l'uso in un filtro
    /// </summary>
    static string quoteFilter(string value)
    {
        // Doubles single quotes so a value such as "a'b" becomes "a''b" and cannot end the quoted
        // literal in the filter. Null becomes an empty string.
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// calcPagamento()
    /// Ritorna il pagamento effettuato al fornitore a parziale pagamento
    /// della fattura
    /// </summary>
    /// <returns></returns>
    public double calcPagamento ()
    {
        // Without a supplier account the result is 0.
        csiConto fornitore = getContoFornitore();
        if (!object.Equals (fornitore, null))
        {
            // calcola il totale dato dalla sommatoria dei versamenti registrati
            double[] val = component.getStatisticData(314, "ImportoDARE", "DARE='" + quoteFilter(fornitore.Nome) + "' AND Riferimento='FatturaAcquisto." + quoteFilter(this.Numero) + "'");
            if (object.Equals(val, null) == false)
            {
                // Returns element 1 of the statistics array, or 0 when the query gives null.
                return val[1];
            }
            else
                return 0;
        }
        else
            return 0;
    }

    /// <summary>
    /// registra
    /// registra una fattura di acquisto nel sistema contabile, aprendo il relativo sottoconto
    /// </summary>
    void registra ()
    {
        csiFornitore fornitore = getFornitore();
        if (object.Equals(fornitore, null))
        {
            csiActionCommand.ShowMessage(component, this, "il fornitore non è presente");
            return;
        }

        string ivaAcquisti = "IVA ACQUISTI";

        // <<link per il conto>>
        csiConto conto = csiConto.find(component, fornitore.getLinkName());
        // First looks for an account linked to the supplier's link name. If none exists, it
        // creates one named "FORNITORI." plus getContoName, with the supplier code as description,
        // the "AVERE" side and the same link.
        if (object.Equals(conto, null))
        {
            conto = csiConto.add(component, "FORNITORI." + csiConto.getContoName(fornitore), this.Fornitore, "AVERE", fornitore.getLinkName());
        }

        // Checked again because csiConto.add may also return null.
        if (object.Equals (conto, null))
        {
            csiActionCommand.ShowMessage(component, this, "Impossibile creare il conto fornitore");
            return;
        }

        // Posts the taxable amount to "ACQUISTI." plus CentroCosto, and the IVA to "IVA ACQUISTI"
        // only when it is positive. It then puts their sum on the supplier account on the other
        // side. With 1000 and 220, the debits are 1000 and 220 and the credit is 1220. Stato then
        // becomes "in prima nota".
        csiVocePrimaNota.add(component, this.Data, "Ricezione fattura n°" + Numero, "ACQUISTI." + this.CentroCosto, "", this.Imponibile, 0, this.getLinkName());
        if (this.ImpIVA > 0)
            csiVocePrimaNota.add(component, this.Data, "IVA su fattura acquisto n°" + Numero, ivaAcquisti, "", this.ImpIVA, 0, this.getLinkName());
        
        csiVocePrimaNota.add(component, this.Data, "Ricezione fattura n°" + Numero, "", conto.Nome, 0, this.Imponibile + this.ImpIVA, this.getLinkName());

        // stato
        this.Stato = _ListofStato[1];
    }

    /// <summary>
    /// paga
    /// Aggiunge un pagamento alla fattura
    /// </summary>
    public void paga (bool bImmediate, bool bTotal)
    {
        csiFornitore fornitore = getFornitore();
        if (object.Equals(fornitore, null))
        {
            csiActionCommand.ShowMessage(component, this, "Fornitore non è presente");
            return;
        }

        // Here the account is found by Nome "FORNITORI." plus the supplier code, not through the
        // link name that registra uses.
        csiConto conto = (csiConto)component.getObject(128, "Nome", "FORNITORI." + fornitore.Codice);
        if (object.Equals(conto, null))
        {
            csiActionCommand.ShowMessage(component, this, "Conto fornitore non presente. Impossibile effettuare il pagamento");
            return;
        }

        // chiede la data dell'operazione
        DateTime dateOp = DateTime.Today;
        // Only a non-immediate payment asks for the date. Otherwise today is used.
        if (bImmediate == false)
            dateOp = csiActionCommand.getInputDate (component, this, "Data operazione");
        
        // chiede il valore
        string value = this.Totale.ToString("0.##");
        // A partial payment prompts for the amount, suggesting Totale formatted with at most two
        // decimals, for example 1020.5 shown as "1020.5".
        if (bTotal == false)
            value = csiActionCommand.getInputNumber(component, this, "Importo pagato", "", this.Totale.ToString("0.##"), 0);
        
        // se la stringa è valida chiede il conto per il pagamento
        if (value.Equals("") == false && value.Equals("0") == false)
        {
            // The text is parsed with the invariant culture, so the decimal separator must be a
            // dot.
            double nValue = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
            csiContoCorrente contoCorrente = (csiContoCorrente)csiActionCommand.SelectByListEditor(component, this, "Seleziona un conto corrente per il pagamento", 294, "", true);
            // Cancelling the current account choice posts nothing, but the confirmation message is
            // still shown.
            if (object.Equals(contoCorrente, null) == false)
            {
                // Two entries of the same amount: the bank account "CC." plus its name, and the
                // supplier account on the opposite side. Both carry the invoice's link name, so
                // calcPagamento counts the second one.
                csiVocePrimaNota.add(component, dateOp, "Pagamento fattura n°" + Numero, "", "CC." + contoCorrente.Nome, 0, nValue, this.getLinkName());
                csiVocePrimaNota.add (component, dateOp, "Pagamento fattura n°" + Numero, conto.Nome, "", nValue, 0, this.getLinkName());
            }

            //povide feedback
            csiActionCommand.ShowMessage(component, this, "Pagamento registrato");
        }
    }

    }

}
