/*
 * Models a sales invoice whose values are stored as named variables through the inherited getVar
 * and setVar calls, shown in a property editor grouped by the category constants, with
 * objStringConverter supplying drop-down lists from the static arrays. init refreshes the shared
 * list of .docx invoice templates, setDefault copies defaults from the component's object of this
 * type and assigns the next number, and recalc sums the detail rows whose Fattura equals Numero
 * into the totals. registra and incassa post ledger entries through csiVocePrimaNota.add, each
 * tagged with getLinkName, and calcPagamento reads back entries carrying that same reference to
 * work out the amount paid. getCommands builds the command table by title, and ExecuteAction maps
 * an action number back to a title and runs the matching step.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

namespace selbeZa
{
    public class csiFatturaVendita : csiObject
    {
        /// <summary>
        /// The leading letters A) to F) set the order of the categories when they are sorted by
        /// name.
        /// </summary>
        private const String catGenerale = "A) Generale";
        private const String catCliente = "B) Cliente";
        private const String catFattura = "C) Fattura";
        private const String catAliquote = "D) Aliquote";
        private const String catImporti = "E) Riepilogo importi";
        private const String catPagamenti = "F) Pagamenti";

        /// <summary>
        /// Shared by every instance and null until init first runs; init fills it, and setDefault,
        /// getDataEditTemplate and objStringConverter read it.
        /// </summary>
        private static String[] _ListofModelli = null;
        /// <summary>
        /// Index 0 is the value the Notifica getter falls back to and the value add assigns to a
        /// new invoice.
        /// </summary>
        private static String[] _ListofTipoNotifica = new String[] { "(non assegnato)", "email", "pec", "posta", "a mano" };
        /// <summary>
        /// Index 0 ("proforma") is the default state; recalc compares Stato with "proforma" and
        /// registra sets "in prima nota".
        /// </summary>
        private static String[] _ListofStato = new String[] { "proforma", "emessa", "in prima nota", "registrata" };

        /// <summary>
        /// Skips init, so the template list is not rescanned; add builds new invoices through this
        /// constructor with index 0.
        /// </summary>
        public csiFatturaVendita(csiComponent component)
            : base(component, 0)
        {
        }

        public csiFatturaVendita(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Passing false skips init and its directory scan.
        /// </summary>
        public csiFatturaVendita(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Must run after a data row exists, because copyFrom and the assignments below write
        /// variables.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));

            // Replaces only a missing or unassigned template. Before any init the list is null and
            // nothing changes; after an init that found no files, element 0 is itself "(non
            // assegnato)".
            if (Modello.Equals("") || Modello.Equals("(non assegnato)"))
                if (!Object.Equals(_ListofModelli, null))
                    Modello = _ListofModelli[0];
            // Set after copyFrom so the number copied from the template object is overwritten.
            Numero = component.getNextName(csiType(), "Numero", "");
        }

        public override void init()
        {
            component.updateAnagrafica("Nominativo", false);

            /* aggiorna la lista statica dei modelli di fattura */
            try
            {
                // Same folder that getDataEditTemplate uses. Any exception is swallowed, leaving
                // the list as it was, which may still be null.
                _ListofModelli = System.IO.Directory.GetFiles(
                    component.getModulePath() + "output\\" + getExt() + "\\modelli_fattura\\",
                    "*.docx");
            }
            catch { }

            // Guarantees at least one element, so setDefault's index 0 and the drop-down always
            // have an entry.
            if (Object.Equals(_ListofModelli, null) || (_ListofModelli.Length == 0))
            {
                _ListofModelli = new String[1];
                _ListofModelli[0] = "(non assegnato)";
            }
            else
                for (int i = 1; i <= _ListofModelli.Length; i++)
                    _ListofModelli[i - 1] = System.IO.Path.GetFileNameWithoutExtension(_ListofModelli[i - 1]);
        }

        public override String objectName()
        {
            return "FatturaVendita";
        }

        public override int csiType()
        {
            return csiComponent.FATTURAVENDITA_TYPE;
        }

        public override int getIcon(int mode)
        {
            return csiComponent.ICON_FATTURA;
        }

        public override bool isCalcObj()
        {
            return true;
        }

        /// <summary>
        /// Rebuilds the full template path from the stored name; with no template chosen it falls
        /// back to the base class.
        /// </summary>
        public override String getDataEditTemplate(int mode)
        {
            if (!Modello.Equals("(non assegnato)") && !Modello.Equals(""))
                return component.getModulePath() + "output\\" + getExt() + "\\modelli_fattura\\" + Modello + ".docx";
            return base.getDataEditTemplate(mode);
        }
        /// <summary>
        /// Yields the PDF path in the FATOUT folder, creating the folder if needed. Numero "12"
        /// gives "...FATOUT\12.pdf", or "12bozza.pdf" when Stato is "bozza". ExecuteAction's "Apri"
        /// checks for this same file.
        /// </summary>
        public override String getDataEditOutput()
        {
            String strNumero = Numero;
            if (Stato.Equals("bozza"))
                strNumero += "bozza";

            String folder = component.getActiveFileName(csiFile.FOLDER_DEPO) + @"FATOUT\";
            if (!System.IO.Directory.Exists(folder))
                System.IO.Directory.CreateDirectory(folder);
            return folder + strNumero + ".pdf";
        }
        public override void setPrintObjectOption(int mode, csiPrintDocument print)
        {
            // Restricts the printed detail rows to those whose Fattura matches Numero, with quotes
            // doubled by escapeFilter.
            print.addFilter(csiComponent.FATTURARIGHE_TYPE, "Fattura='" + escapeFilter(Numero) + "'");
        }

        /// <summary>
        /// Copies six fields on top of the base copy; Stato, Notifica and the percentages are not
        /// copied. The cast throws when csiObj is not a csiFatturaVendita.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            csiFatturaVendita fv = (csiFatturaVendita)csiObj;
            Data = fv.Data;
            Numero = fv.Numero;
            Cliente = fv.Cliente;
            Oggetto = fv.Oggetto;
            Modello = fv.Modello;
            Commessa = fv.Commessa;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        public override String getLinkName()
        {
            // For example "FatturaVendita.12". registra and incassa attach this reference to every
            // ledger entry, and calcPagamento filters on the same "FatturaVendita." prefix, so
            // objectName and that filter must stay in step.
            return objectName() + "." + Numero;
        }

        /// <summary>
        /// Deletes the detail rows tied to this invoice by number and returns how many were
        /// removed.
        /// </summary>
        public override int onRemoving()
        {
            int nRem = 0;
            nRem += component.removeObjects(csiComponent.FATTURARIGHE_TYPE, "Fattura", Numero);
            return nRem;
        }

        /// <summary>
        /// Returns the value to store in the edited field. Cancelling a selection returns "", which
        /// clears the field, and names other than Cliente and Commessa get their current value back
        /// unchanged.
        /// </summary>
        public override String find(Object sender, String varname, String value)
        {
            if (varname.Equals("Cliente"))
            {
                csiCliente cli = (csiCliente)csiActionCommand.SelectByListEditor(
                    component,
                    this,
                    "Seleziona da lista clienti",
                    csiComponent.CLIENTE_TYPE,
                    "",
                    true,
                    null,
                    false);
                if (cli != null)
                {
                    // Copies address and tax fields from the chosen client, since those properties
                    // have no setters and are filled only here.
                    updateAnagrafica(cli.getAnagrafica());
                    return cli.Codice;
                }
                return "";
            }
            if (varname.Equals("Commessa"))
            {
                csiCommessa comm = (csiCommessa)csiActionCommand.SelectByListEditor(
                    component,
                    this,
                    "Seleziona una commessa",
                    646,
                    "",
                    true);
                if (comm != null)
                {
                    // The commessa's Committente is matched against client codes; if none matches,
                    // Cliente and the address fields keep their old values, while Oggetto still
                    // takes the commessa's description.
                    csiCliente cli = (csiCliente)component.getObject(csiComponent.CLIENTE_TYPE, "Codice", comm.Committente);
                    if (cli != null)
                    {
                        Cliente = cli.Codice;
                        updateAnagrafica(cli.getAnagrafica());
                    }
                    Oggetto = comm.Descrizione;
                    return comm.Codice;
                }
                return "";
            }

            return value;
        }

        public override bool recalc(String name)
        {
            // Keeps the hidden Proforma variable in step with Stato, so it holds "Proforma" or "".
            if (Stato.Equals("proforma"))
                setVar("Proforma", "Proforma");
            else
                setVar("Proforma", "");

            // Detail rows are linked by number, so renaming Numero detaches its existing rows.
            csiObject[] rows = component.getObjects(csiComponent.FATTURARIGHE_TYPE, "Fattura", Numero, false);
            if (rows != null && rows.Length != 0)
            {
                double imponibile = 0;
                double totale = 0;
                double cassa = 0;
                double iva = 0;
                // Every detail row is cast to csiVoceFatturaVendita, and a row of another
                // class throws.
                foreach (csiVoceFatturaVendita voce in rows)
                {
                    imponibile += voce.Imponibile;
                    totale += voce.Importo;
                    iva += voce.IVA;
                    cassa += voce.Cassa;
                }
                // Example: rows with taxable 100 and 200 give Imponibile 300; with PercRitenuta 20
                // that gives ImpRitenuta 60, and a Totale of 366 then leaves Netto 306.
                setVar("Imponibile", imponibile);
                setVar("ImpCassa", cassa);
                setVar("ImpIVA", iva);
                setVar("Totale", totale);
                // Reads Imponibile and Totale back through their getters, so these lines must stay
                // after the setVar calls that store them.
                setVar("ImpRitenuta", Imponibile * PercRitenuta / 100.0);
                setVar("Netto", Totale - ImpRitenuta);

                setVar("descrizioniIVA", getDescrizioniIVA());
            }

            // The message appears only when getObjects returns null and recalc was called with
            // "@calc"; an empty array shows nothing and leaves the totals untouched.
            if (rows == null && name.Equals("@calc"))
                csiActionCommand.ShowMessage(component, this, "La fattura con ha nessuna voce. Inserire almeno una voce con il comando 'Dettagli'");

            return true;
        }

        /// <summary>
        /// For the "impresa" extension it hides a fixed set of names. Otherwise ImpCassa is hidden
        /// when PercCassa is 0, and ImpRitenuta and Netto are hidden when PercRitenuta is 0.
        /// </summary>
        public override String[] getHideProperties()
        {
            List<String> ret = new List<string>(base.getHideProperties());

            if (getExt().Equals("impresa"))
                ret.AddRange(new String[]
                    {
                        "Competenze", "Spese", "PercIVA", "PercCassa", "PercRitenuta"
                    });
            else
            {
                if (PercCassa == 0.0)
                    ret.Add("ImpCassa");

                if (PercRitenuta == 0.0)
                    ret.AddRange(new String[] { "ImpRitenuta", "Netto" });

            }
            return ret.ToArray();
        }

        /// <summary>
        /// createDataRow comes before setDefault because setDefault writes variables. The new
        /// invoice starts as "proforma" with notification "(non assegnato)" and is then handed to
        /// the component.
        /// </summary>
        public static csiFatturaVendita add(
            csiComponent component,
            DateTime data,
            String cliente,
            String oggetto,
            double competenze,
            double percIva)
        {

            csiFatturaVendita fattura = new csiFatturaVendita(component);
            fattura.createDataRow();
            fattura.setDefault();
            fattura.Data = data;
            fattura.Stato = _ListofStato[0];
            fattura.Notifica = _ListofTipoNotifica[0];
            fattura.Cliente = cliente;
            fattura.Oggetto = oggetto;
            component.addNewObject(fattura);
            return fattura;
        }

        /// <summary>
        /// Command numbers are 1 to 6 in insertion order, since each takes Count + 1. ExecuteAction
        /// maps the action number back through a fresh getCommands, so titles must match the
        /// strings compared there, and inserting a command shifts the numbers of those after it.
        /// </summary>
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.icon = 321;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Apri";
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.icon = csiComponent.ICON_PRIMANOTA;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "1N->registra";
            cmd.bDataTreeView = false;
            cmd.bDataListView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.icon = csiComponent.ICON_CASSA;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "1N->incassa";
            cmd.bDataTreeView = false;
            cmd.bDataListView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.icon = 1122;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "1N->registra & incassa";
            cmd.bDataTreeView = false;
            cmd.bDataListView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.icon = csiComponent.ICON_FATTURA;
            // Targets the detail-row type and sets no objID, unlike the commands above.
            cmd.ot_type = csiComponent.FATTURARIGHE_TYPE;
            cmd.title = "Dettagli";
            cmd.bDataTreeView = false;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = commands.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = csiComponent.FATTURARIGHE_TYPE;
            cmd.title = "Esporta";
            commands.Add(cmd.title, cmd);

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
        {
            // Resolves the action number to a command title; unmatched titles go to the base
            // class.
            String command = component.getCommandKey(getCommands(), action);
            if (command.Equals("Apri"))
            {
                // Opens the PDF that already exists at getDataEditOutput; it does not generate
                // one.
                String output = getDataEditOutput();
                if (System.IO.File.Exists(output))
                {
                    csiActionCommand cmd = new csiActionCommand(component, this);
                    cmd.cmd = 3;
                    cmd.ot_type = csiType();
                    cmd.objID = ID;
                    cmd.filename = output;
                    component.switchCommand(cmd);
                }
                else
                    csiActionCommand.ShowMessage(component, this,
                        "Impossibile trovare il documento fattura: " + output +
                        ". Probabilmente la fattura non è stata ancora generata. Utilizzare l'icona della stampante nella scheda fattura per generarla.");
                return true;
            }
            if (command.Equals("1N->registra"))
            {
                registra();
                return true;
            }
            if (command.Equals("1N->incassa"))
            {
                incassa(false, false);
                return true;
            }
            if (command.Equals("1N->registra & incassa"))
            {
                // Posts the invoice, then collects the full Netto dated today with no prompts;
                // incassa still runs when registra stops early with a message.
                registra();
                incassa(true, true);
                return true;
            }
            if (command.Equals("Dettagli"))
            {
                // The invoice is made current before the list editor opens on detail rows.
                component.setCurrentObject(this);
                csiActionCommand.ShowListEditor(
                    component,
                    this,
                    csiComponent.FATTURARIGHE_TYPE,
                    "Voci",
                    true);
            }
            else if (command.Equals("Esporta"))
            {
                csiActionCommand.exportFattura(component, this, Numero);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            // Supplies the list columns, semicolon-separated, only for command 1 in mode 0.
            if ((ac.cmd == 1) && (ac.mode == 0))
                ac.columns = "Data;Numero;Stato;Cliente;Conto;Totale;Netto;Pagato";
            return ac;
        }

        #region Proprietà oggetto
        [Description("Data")]
        [Category(catGenerale)]
        [Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public DateTime Data
        {
            get
            {
                return getVarDateTime("Data");
            }
            set
            {
                // Stored as a short date string in the current culture, so any time of day is
                // dropped.
                setVar("Data", value.ToShortDateString());
            }
        }

        [Description("Numero")]
        [Category(catGenerale)]
        public String Numero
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

        [Description("Modello di fattura")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Position(0, -1)]
        public String Modello
        {
            get
            {
                // "(non assegnato)" is the same text setDefault and getDataEditTemplate treat as
                // no template.
                return getCheckString("Modello", "(non assegnato)");
            }
            set
            {
                setVar("Modello", value);
            }
        }

        [Description("Stato")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public String Stato
        {
            get
            {
                // The drop-down offers _ListofStato through objStringConverter.
                return getCheckString("Stato", _ListofStato[0]);
            }
            set
            {
                setVar("Stato", value);
            }
        }

        [Description("Notifica")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        public String Notifica
        {
            get
            {
                return getCheckString("Notifica", _ListofTipoNotifica[0]);
            }
            set
            {
                setVar("Notifica", value);
            }
        }

        [DisplayName("Commessa")]
        [Description("Commessa")]
        [Category(catGenerale)]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public String Commessa
        {
            get
            {
                return getVarS("Commessa");
            }
            set
            {
                setVar("Commessa", value);
            }
        }
        #endregion

        #region Proprietà cliente
        [Description("Cliente")]
        [Category(catCliente)]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public String Cliente
        {
            get
            {
                return getVarS("Cliente");
            }
            set
            {
                setVar("Cliente", value);
            }
        }

        [DisplayName("Indirizzo")]
        [Description("Indirizzo")]
        [Category(catCliente)]
        [Position(0, -1)]
        public String IndirizzoCliente
        {
            // Read-only; filled only by updateAnagrafica when a client or commessa is picked in
            // find.
            get
            {
                return getVarS("IndirizzoCliente");
            }
        }
        [DisplayName("Comune")]
        [Description("Comune")]
        [Category(catCliente)]
        [Position(0, -1)]
        public String ComuneCliente
        {
            get
            {
                return getVarS("ComuneCliente");
            }
        }
        [DisplayName("Provincia")]
        [Description("Provincia")]
        [Category(catCliente)]
        [Position(0, -1)]
        public String ProvCliente
        {
            get
            {
                return getVarS("ProvCliente");
            }
        }
        [DisplayName("CAP")]
        [Description("CAP")]
        [Category(catCliente)]
        [Position(0, -1)]
        public String CAPCliente
        {
            get
            {
                return getVarS("CAPCliente");
            }
        }
        [DisplayName("P.IVA")]
        [Description("P.IVA")]
        [Category(catCliente)]
        [Position(0, -1)]
        public String PIVACliente
        {
            get
            {
                return getVarS("PIVACliente");
            }
        }
        [DisplayName("Codice fiscale")]
        [Description("Codice fiscale")]
        [Category(catCliente)]
        [Position(0, -1)]
        public String CFCliente
        {
            get
            {
                return getVarS("CFCliente");
            }
        }
        #endregion

        #region Proprietà fattura
        [Description("Oggetto")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public String Oggetto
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

        /// <summary>
        /// Hidden and read-only; recalc writes it from Stato.
        /// </summary>
        [Description("Indica se la fattura è proforma")]
        [Category(catGenerale)]
        [Browsable(false)]
        public String Proforma
        {
            get
            {
                return getVarS("Proforma");
            }
        }
        #endregion

        #region Proprietà aliquote
        /// <summary>
        /// Used here only to decide in getHideProperties whether ImpCassa is shown; the cassa
        /// amount comes from the detail rows.
        /// </summary>
        [DisplayName("% Cassa")]
        [Description("Cassa di previdenza [%]")]
        [Category(catAliquote)]
        [Position(0, -1)]
        public double PercCassa
        {
            get
            {
                return getVarD("PercCassa");
            }
            set
            {
                setVar("PercCassa", value);
            }
        }

        /// <summary>
        /// recalc applies it to Imponibile to obtain ImpRitenuta.
        /// </summary>
        [DisplayName("% Ritenuta")]
        [Description("Ritenuta d'acconto [%]")]
        [Category(catAliquote)]
        [Position(0, -1)]
        public double PercRitenuta
        {
            get
            {
                return getVarD("PercRitenuta");
            }
            set
            {
                setVar("PercRitenuta", value);
            }
        }
        #endregion

        #region Proprietà riepilogo importi
        [Description("Imponibile [euro]")]
        [DecimalAttribute(2), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category(catImporti)]
        public double Imponibile
        {
            get
            {
                return getVarD("Imponibile");
            }
        }
        [DisplayName("Cassa")]
        [Description("Importo cassa di previdenza [euro]")]
        [DecimalAttribute(2), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category(catImporti)]
        [Position(0, -1)]
        public double ImpCassa
        {
            get
            {
                return getVarD("ImpCassa");
            }
        }
        [DisplayName("I.V.A.")]
        [Description("Importo IVA [euro]")]
        [DecimalAttribute(2), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category(catImporti)]
        [Position(0, -1)]
        public double ImpIVA
        {
            get
            {
                return getVarD("ImpIVA");
            }
        }
        [Description("Totale fattura [euro]")]
        [DecimalAttribute(2), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category(catImporti)]
        public double Totale
        {
            get
            {
                return getVarD("Totale");
            }
        }
        [DisplayName("Ritenuta")]
        [Description("Importo ritenuta d'acconto [euro]")]
        [DecimalAttribute(2), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category(catImporti)]
        [Position(0, -1)]
        public double ImpRitenuta
        {
            get
            {
                return getVarD("ImpRitenuta");
            }
        }
        [Description("Netto da pagare [euro]")]
        [DecimalAttribute(2), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category(catImporti)]
        public double Netto
        {
            get
            {
                return getVarD("Netto");
            }
        }
        #endregion

        #region Proprietà pagamenti
        [Description("Pagato [euro]")]
        [DecimalAttribute(2), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category(catPagamenti)]
        public double Pagato
        {
            get
            {
                // Recomputed from the ledger on every read and stored through setVarD, whose
                // result is returned.
                return setVarD("Pagato", calcPagamento());
            }
        }

        [Description("Saldo [euro]")]
        [DecimalAttribute(2), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category(catPagamenti)]
        public double Saldo
        {
            get
            {
                // Absolute difference between paid and Netto: with Netto 306, a payment of 100
                // gives 206 and a payment of 400 gives 94.
                return setVarD("Saldo", Math.Abs(calcPagamento() - Netto));
            }
        }
        #endregion

        #region Proprietà protette
        [Category(catGenerale)]
        [Browsable(false)]
        public String descrizioniIVA
        {
            // Hidden; recalc fills it with one tax description per line.
            get
            {
                return getVarS("descrizioniIVA");
            }
        }
        #endregion

        #region Funzioni accessorie

        /// <summary>
        /// Exclusive standard values turn the field into a fixed drop-down. The list is chosen by
        /// property name, and any other name gets null.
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

            /// <summary>
            /// Restituisce la lista dei valori ammessi per la proprietà
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Intestatario"))
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                if (context.PropertyDescriptor.Name.Equals("Cliente"))
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                if (context.PropertyDescriptor.Name.Equals("Modello"))
                    return new TypeConverter.StandardValuesCollection(csiFatturaVendita._ListofModelli);
                if (context.PropertyDescriptor.Name.Equals("Stato"))
                    return new TypeConverter.StandardValuesCollection(csiFatturaVendita._ListofStato);
                if (context.PropertyDescriptor.Name.Equals("Notifica"))
                    return new TypeConverter.StandardValuesCollection(csiFatturaVendita._ListofTipoNotifica);
                return null;
            }
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted filter value, e.g. "O'Neil" becomes
        /// "O''Neil"; null becomes "".
        /// </summary>
        private static String escapeFilter(String value)
        {
            if (value == null)
                return "";
            return value.Replace("'", "''");
        }

        /// <summary>
        /// A null record leaves all six client fields as they were.
        /// </summary>
        private void updateAnagrafica(csiAnagrafica ana)
        {
            if (ana != null)
            {
                setVar("IndirizzoCliente", ana.Indirizzo);
                setVar("ComuneCliente", ana.Comune);
                setVar("ProvCliente", ana.Provincia);
                setVar("CAPCliente", ana.CAP);
                setVar("PIVACliente", ana.PIVA);
                setVar("CFCliente", ana.CF);
            }
        }

        private csiCommessa getCommessa()
        {
            // Same object type number that find uses when listing commesse.
            return (csiCommessa)component.getObject(646, "Codice", Commessa);
        }

        private csiCliente getCliente()
        {
            return (csiCliente)component.getObject(csiComponent.CLIENTE_TYPE, "Codice", Cliente);
        }
        private csiAnagrafica getAnagraficaCliente()
        {
            csiCliente cli = getCliente();
            if (cli != null)
                return (csiAnagrafica)component.getObject(csiComponent.ANAGRAFICA_TYPE, "Nominativo", cli.Nominativo);
            return null;
        }
        /// <summary>
        /// Looks up the account named "CLIENTI." plus the client code, which is the name incassa
        /// credits.
        /// </summary>
        private csiConto getContoCliente()
        {
            csiCliente cli = getCliente();
            if (cli != null)
                return csiConto.find(component, "CLIENTI." + cli.Codice);
            return null;
        }
        /// <summary>
        /// Sums ImportoAVERE over ledger entries credited to the client account that carry this
        /// invoice's reference, and returns element 1 of the result; with no client account or no
        /// data it returns 0.
        /// </summary>
        public double calcPagamento()
        {
            csiConto cliente = getContoCliente();
            if (cliente != null)
            {
                double[] value = component.getStatisticData(
                    csiComponent.OBJ_PRIMANOTA_TYPE,
                    "ImportoAVERE",
                    "AVERE='" + escapeFilter(cliente.Nome) + "' AND Riferimento='FatturaVendita." + escapeFilter(Numero) + "'");
                if (value != null)
                    return value[1];
                return 0.0;
            }
            return 0.0;
        }

        /// <summary>
        /// Lists each tax code's description once, in the order first met across the rows; rows
        /// with codes A, B, A give two lines.
        /// </summary>
        private String getDescrizioniIVA()
        {
            List<String> list = new List<String>();
            StringBuilder descrizioni = new StringBuilder();

            csiObject[] rows = component.getObjects(
                csiComponent.FATTURARIGHE_TYPE,
                "Fattura",
                Numero);
            if (rows != null)
                foreach (csiObject voce in rows)
                {
                    csiCodiceImposta cod = (csiCodiceImposta)component.getObject(
                        csiComponent.IVA_TYPE,
                        "Nome",
                        voce.getVarS("codIVA"));
                    if (cod != null && !ExtStrings.existsString(cod.Nome, list.ToArray()))
                    {
                        descrizioni.AppendLine(cod.Descrizione);
                        list.Add(cod.Nome);
                    }
                }

            String str = descrizioni.ToString();
            // AppendLine ends every line with a line break; only the final \r\n is trimmed so no
            // empty last line remains.
            if (str.EndsWith("\r\n"))
                str = str.Substring(0, str.Length - 2);
            return str;
        }

        public void registra()
        {
            String ivaConto = "IVA VENDITE";

            /* verifica che il cliente esista */
            csiCliente cliente = getCliente();
            if (cliente == null)
            {
                csiActionCommand.ShowMessage(component, this, "il cliente non è presente");
                return;
            }

            /* verifica che il conto cliente esista */
            csiConto contoCliente = csiConto.find(component, cliente.getLinkName());
            // The account is searched by the client's link name and, if missing, created as
            // "CLIENTI." plus getContoName with side "DARE".
            if (contoCliente == null)
                contoCliente = csiConto.add(component,
                    "CLIENTI." + csiConto.getContoName(cliente),
                    Cliente,
                    "DARE",
                    cliente.getLinkName());

            if (contoCliente == null)
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile creare il conto cliente");
                return;
            }

            /* competenze */
            csiCommessa comm = getCommessa();
            // Sales revenue is posted only when a commessa is found, to the account "VENDITE."
            // plus its code.
            if (comm != null)
            {
                String contoVendite = "VENDITE." + comm.Codice;
                csiVocePrimaNota.add(component, Data,
                    "Emissione fattura n°" + Numero, "",
                    contoVendite,
                    0, Imponibile, getLinkName());
            }
            if (ImpIVA > 0)
                csiVocePrimaNota.add(component, Data,
                    "IVA su fattura vendita n°" + Numero, "",
                    ivaConto,
                    0, ImpIVA, getLinkName());

            // The client entry carries Imponibile + ImpIVA in the slot where the other two entries
            // carry 0; 300 and 66 give 366. Cassa and ritenuta are not part of these amounts.
            csiVocePrimaNota.add(component, Data,
                "Emissione fattura n°" + Numero, contoCliente.Nome,
                "",
                Imponibile + ImpIVA, 0, getLinkName());

            // Set even when no commessa was found and only the VAT and client entries were posted.
            Stato = "in prima nota";
        }

        public void incassa(bool bImmediate, bool bTotal)
        {
            /* verifica esistenza cliente */
            csiCliente cliente = getCliente();
            if (cliente == null)
            {
                csiActionCommand.ShowMessage(component, this, "Cliente non presente nella lista");
                return;
            }

            // bImmediate uses today's date; otherwise the user is asked for one.
            DateTime data = DateTime.Today;
            if (!bImmediate)
            {
                /* richiede data operazione */
                data = csiActionCommand.getInputDate(component, this, "Data operazione");
            }

            // Formatted with at most two decimals, e.g. 306.5 gives "306.5" and 306 gives "306";
            // when bTotal is false this is only the suggested value.
            String importo = Netto.ToString("0.##");
            if (!bTotal)
                importo = csiActionCommand.getInputNumber(component, this, "Importo incassato", "", Netto.ToString("0.##"), 0);

            // An empty or "0" answer skips posting and the confirmation message.
            if (!importo.Equals("") && !importo.Equals("0"))
            {
                double dImporto = Convert.ToDouble(importo, System.Globalization.CultureInfo.InvariantCulture);
                /* se si vuole incassare visualizza lista conti di pagamento */
                csiContoCorrente c = (csiContoCorrente)csiActionCommand.SelectByListEditor(
                    component,
                    this,
                    "Seleziona un conto di pagamento",
                    294,
                    "",
                    true);
                if (c != null)
                {
                    // Debits the chosen account "CC." plus its name and credits "CLIENTI." plus
                    // the client code with the same amount; both carry getLinkName, which
                    // calcPagamento filters on.
                    csiVocePrimaNota.add(component, data,
                        "Incasso fattura n°" + Numero, "CC." + c.Nome,
                        "",
                        dImporto, 0, getLinkName());
                    csiVocePrimaNota.add(component, data,
                        "Incasso fattura n°" + Numero, "",
                        "CLIENTI." + cliente.Codice,
                        0, dImporto, getLinkName());
                }
                csiActionCommand.ShowMessage(component, this, "Incasso registrato");
            }
        }
        #endregion
    }
}
