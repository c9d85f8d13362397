/*
 * Summarises a component's accounting data. It creates any missing accounts, adds the debit and
 * credit amounts of type-314 entries onto each account, and builds per-period summary rows for
 * printed reports. The static arrays _ListofConti, _ListofTipoConti and _ListofDocumenti are
 * shared by every instance, and updateConti reads whatever types _ListofTipoConti holds at the
 * moment it is called. printDocument refreshes these lists and the totals in a fixed order, then
 * hands one of the print* methods to PrintProcess. ExecuteAction sends the list-view "Aggiorna"
 * command and several numeric actions to these same steps.
 */
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    //---------------------------------------------------------------------
    //-------------------------OggettoContabilità-------------------------
    public class csiContabilita : csiObject
    {
        /// <summary>
        /// Property-grid category shared by all the summary counters at the end of the class.
        /// </summary>
        const string catRiepilogo = "A) Riepilogo"; // categoria di ordinamento

        public csiContabilita(csiComponent component) : base(component, 0) { }
        public csiContabilita(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// Unlike the matching csiConto constructor, this overload does not act on bInit.
        /// </summary>
        public csiContabilita(csiComponent component, int index, bool bInit) : base(component, index) { }

        // Caratteristiche qualificanti del tipo oggetto
        public override string objectName() { return "Contabilita"; }
        public override int csiType() { return 160; }

        public override int getIcon(int mode) { return 1037; }
        public override bool isSingle() { return true; }


        // lista dei comandi associati all'oggetto
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Commands are keyed by their title, so every title must be unique, because
            // Dictionary.Add throws on a repeated key. Only "Aggiorna" is flagged bSend2obj. Each
            // of the others uses cmd 1, and its ot_type names the type whose edit view opens; for
            // example "Prima nota" opens type 314.
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand a;

            a = new csiActionCommand(component, this);
            a.bSend2obj = true;
            // The dictionary is still empty at this point, so cmds.Count + 1 gives 1.
            a.cmd = cmds.Count + 1;
            a.bDataListView = true;
            a.ot_type = this.csiType();
            a.objID = this.ID;
            a.title = "Aggiorna";
            a.icon = 1087;
            cmds.Add(a.title, a);

            a = new csiActionCommand(component, this);
            a.cmd = 1;
            a.icon = 1228;
            a.ot_type = 128;
            a.title = "Conti";
            a.bDataEditView = true;
            cmds.Add(a.title, a);

            a = new csiActionCommand(component, this);
            a.cmd = 1;
            a.icon = 1320;
            a.ot_type = 246;
            a.title = "Codici imposta";
            a.bDataEditView = true;
            cmds.Add(a.title, a);

            a = new csiActionCommand(component, this);
            a.cmd = 1;
            a.icon = 259;
            a.ot_type = 294;
            a.title = "Conti corrente";
            a.bDataEditView = true;
            cmds.Add(a.title, a);

            a = new csiActionCommand(component, this);
            a.cmd = 1;
            a.icon = 1319;
            a.ot_type = 129;
            a.title = "Centri di costo";
            a.bDataEditView = true;
            cmds.Add(a.title, a);

            a = new csiActionCommand(component, this);
            a.cmd = 1;
            a.icon = 118;
            a.ot_type = 314;
            a.title = "Prima nota";
            a.bDataEditView = true;
            cmds.Add(a.title, a);

            return cmds;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is mapped back to a command title from a freshly built command
            // set.
            string key = component.getCommandKey(getCommands(), action);
            // "Aggiorna" is handled here, before the switch, and returns true without reaching
            // base.ExecuteAction.
            if (key.Equals("Aggiorna")) { updateConti(); return true; }
            csiActionCommand cmd = new csiActionCommand(component, sender);
            switch (action)
            {
                case 11:
                    cmd.ShowListEditor("Imposte", 246, false);
                    break;
                case 12:
                    cmd.ShowListEditor("Riferimenti", 109, false);
                    break;
                case 13:
                    // _ListofConti is rebuilt before the accounts editor opens, so the editor sees
                    // current account names.
                    updateConti();
                    cmd.ShowListEditor("Conti", 128, false);
                    break;
                case 14:
                    // Names are refreshed first, then updateContabilità rewrites the DARE/AVERE
                    // totals on every type-128 object.
                    updateConti();
                    updateContabilità();
                    break;
                case 1001:
                    // param3 carries the file name and param1 the mode.
                    ExportExcel(param3,param1);
                    break;
                default:
                    // Unrecognised actions return false and are not passed to the base class.
                    return false;

            }
            // For each handled numeric case, the result of the base class decides the return
            // value.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Creates, only where missing, the fixed base accounts and one sub-account per related
        /// object. Sub-account names use the pattern "&lt;BASE&gt;.&lt;name or code&gt;", for
        /// example "CC.&lt;Nome&gt;" for each type-294 object. csiConto.add repeats the lookup by
        /// Nome, so calling this again does not create duplicates.
        /// </summary>
        public void checkConti()
        {
            csiConto a = (csiConto)component.getObject(128, "Nome", "VENDITE");
            if (a == null) csiConto.add(component, "VENDITE", "merci c/vendita", "AVERE","");
            a = (csiConto)component.getObject(128, "Nome", "ACQUISTI");
            if (a == null) csiConto.add(component, "ACQUISTI", "merci c/acquisti", "DARE","");
            a = (csiConto)component.getObject(128, "Nome", "CLIENTI");
            if (a == null) csiConto.add(component, "CLIENTI", "crediti c/clienti", "AVERE/DARE","");
            a = (csiConto)component.getObject(128, "Nome", "FORNITORI");
            if (a == null) csiConto.add(component, "FORNITORI", "debiti c/fornitori", "DARE/AVERE","");
            a = (csiConto)component.getObject(128, "Nome", "IVA ACQUISTI");
            if (a == null) csiConto.add(component, "IVA ACQUISTI", "IVA c/acquisti", "DARE","");
            a = (csiConto)component.getObject(128, "Nome", "IVA VENDITE");
            if (a == null) csiConto.add(component, "IVA VENDITE", "IVA c/vendite", "AVERE","");
            a = (csiConto)component.getObject(128, "Nome", "CC");
            if (a == null) csiConto.add(component, "CC", "conti corrente", "DARE/AVERE","");

            // Each object of type 294 gets a "CC." sub-account, described by that object's
            // Descrizione.
            csiObject[] objs = component.getObjects(294);
            if (objs != null)
                foreach (csiObject conto in objs)
                {
                    string nome = conto.getVarS("Nome");
                    a = (csiConto)component.getObject(128, "Nome", "CC." + nome);
                    if (a == null) csiConto.add(component, "CC." + nome, conto.getVarS("Descrizione"), "DARE/AVERE","");
                }

             objs = component.getObjects(646);
            if (objs != null)
                foreach (csiObject rif in objs)
                {
                    string nome = rif.getVarS("Codice");
                    // The existence test here matches on "Codice", while csiConto.add checks
                    // "Nome" before inserting.
                    a = (csiConto)component.getObject(128, "Codice", "VENDITE." + nome);
                    if (a == null) csiConto.add(component, "VENDITE." + nome, rif.getVarS("Descrizione"), "AVERE","");
                }

            objs = component.getObjects(129);
            if (objs != null)
                foreach (csiObject conto in objs)
                {
                    string nome = conto.getVarS("Nome");
                    a = (csiConto)component.getObject(128, "Codice", "ACQUISTI." + nome);
                    if (a == null) csiConto.add(component, "ACQUISTI." + nome, conto.getVarS("Descrizione"), "DARE","");
                }

            // Objects of type 641 are treated as csiCliente, and their Codice and Nominativo
            // become the name and description.
            objs = component.getObjects(641);
            if (objs != null)
                foreach (csiObject obj in objs)
                {
                    csiCliente conto = obj as csiCliente;
                    a = (csiConto)component.getObject(128, "Codice", "CLIENTI." + conto.Codice);
                    if (a == null) csiConto.add(component, "CLIENTI." + conto.Codice, conto.Nominativo, "DARE","");
                }

            // Objects of type 398 are handled the same way as csiFornitore, with the AVERE type.
            objs = component.getObjects(398);
            if (objs != null)
                foreach (csiObject obj in objs)
                {
                    csiFornitore conto = obj as csiFornitore;
                    a = (csiConto)component.getObject(128, "Codice", "FORNITORI." + conto.Codice);
                    if (a == null) csiConto.add(component, "FORNITORI." + conto.Codice, conto.Nominativo, "AVERE","");
                }
        }

        /// <summary>
        /// Account names gathered by updateConti, shared by all instances.
        /// </summary>
        public static string[] _ListofConti;
        /// <summary>
        /// Types whose objects updateConti reads. When this is null, updateConti produces an empty
        /// array.
        /// </summary>
        public static int[] _ListofTipoConti;

        public void updateConti()
        {
            // Objects are read in order across the listed types, so names appear grouped by type,
            // in the order the types are listed.
            List<string> l = new List<string>();

            if (_ListofTipoConti != null)
                foreach (int tipo in _ListofTipoConti)
                {
                    csiObject[] objs = component.getObjects(tipo);
                    if (objs != null)
                        for (int i = 1; i <= objs.Length; i++)
                        {
                            // Every object of a listed type must implement IBill, otherwise this
                            // cast throws.
                            IBill conto = (IBill)objs[i - 1];
                            l.Add(conto.getBillName());
                        }
                }
            _ListofConti = l.ToArray();
        }

        public static string[] _ListofDocumenti;        
        /// <summary>
        /// Fills _ListofDocumenti with a "(non assegnato)" entry first, then purchase invoices,
        /// then sales invoices. For example, with 2 type-305 and 3 type-306 records, the array has
        /// 6 slots: index 0 is the placeholder, 1–2 hold "FatturaAcquisto.&lt;Numero&gt;" and 3–5
        /// hold "FatturaVendita.&lt;Numero&gt;".
        /// </summary>
        public void updateDocumenti()
        {
            int count1 = component.getDataCount(305);
            int count2 = component.getDataCount(306);
            // The extra slot holds the unassigned placeholder at index 0.
            _ListofDocumenti = new string[count1 + count2 + 1]; //EMPTY

            _ListofDocumenti[0] = "(non assegnato)";
            csiObject[] objs = component.getObjects(305);
            if (!Object.Equals(objs, null))
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiFatturaAcquisto doc = (csiFatturaAcquisto)objs[i - 1];
                    _ListofDocumenti[i] = "FatturaAcquisto." + doc.Numero;
                }
            objs = component.getObjects(306);
            if (!Object.Equals(objs, null))
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiFatturaVendita doc = (csiFatturaVendita)objs[i - 1];
                    // Sales invoices are placed after the count1 purchase slots, so both loops can
                    // start their index at 1.
                    _ListofDocumenti[count1 + i] = "FatturaVendita." + doc.Numero;
                }
        }

        /// <summary>
        /// For each account, sets its DARE (and AVERE) variable to the value at index 1 of the
        /// type-314 statistics for entries naming the account exactly. It then adds the same value
        /// for entries whose name starts with the account name but differs from it. For example,
        /// "CLIENTI" also collects entries booked to "CLIENTI.C01".
        /// </summary>
        public void updateContabilità()
        {
            double[] data = null;

            // Overwrites the shared type list, so any later updateConti call reads only type 128,
            // even after printDocument has set it to { 128, 646 }.
            _ListofTipoConti = new int[] { 128 };
            if (_ListofTipoConti != null)
                foreach (int tipo in _ListofTipoConti)
                {
                    csiObject[] objs = component.getObjects(tipo);
                    if (objs != null)
                    {
                        double dare = 0;
                        double avere = 0;
                        foreach (csiObject obj in objs)
                        {
                            IBill conto = (IBill)obj;
                            // An IBill returning an empty variable name has no DARE side, and
                            // nothing is computed or written for it.
                            if (!conto.getVarDARE().Equals(""))
                            {
                                data = component.getStatisticData2(314, "ImportoDARE", "DARE", conto.getBillName());
                                dare = data[1];
                                // Single quotes in the account name are doubled, so the name stays
                                // inside the quoted literal of the filter expression.
                                data = component.getStatisticData2(314, "ImportoDARE", "DARE LIKE '" + conto.getBillName().Replace("'", "''") + "%' AND DARE<>'" + conto.getBillName().Replace("'", "''") + "'");
                                dare += data[1];
                                obj.setVar(conto.getVarDARE(), dare);
                            }
                            if (!conto.getVarAVERE().Equals(""))
                            {
                                data = component.getStatisticData2(314, "ImportoAVERE", "AVERE", conto.getBillName());
                                avere = data[1];
                                // Same two-step sum as for DARE, applied to the AVERE column.
                                data = component.getStatisticData2(314, "ImportoAVERE", "AVERE LIKE '" + conto.getBillName().Replace("'", "''") + "%' AND AVERE<>'" + conto.getBillName().Replace("'", "''") + "'");
                                avere += data[1];
                                obj.setVar(conto.getVarAVERE(), avere);
                            }
                            if (obj.csiType() == 128)
                            {
                                csiConto cobj = (csiConto)obj;
                                double same = cobj.Saldo;
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// Replaces all type-130 rows with one row per period of the current calendar year. DARE
        /// comes from field var of the source chosen by tipo, and AVERE comes from var2 of the
        /// source chosen by tipo2 (1 = 314, 2 = 306, 3 = 305). With frequenza 3, rows are made for
        /// months 1, 4, 7 and 10, and each row covers only its own month, from the first to the
        /// last day.
        /// </summary>
        public void calcRiepilogo(int tipo, string var, int tipo2, string var2, int frequenza)
        {
            string filter = "";
            double[] dataC = null;
            double[] dataV = null;
            // Removes the previous summary rows, so repeated calls do not pile up.
            component.clearData(130);
            //solo mesi al momento
            for (int mese = 1; mese <= 12; mese += frequenza)
            {
                DateTime periodoI = new DateTime(DateTime.Today.Year, mese, 1);
                // DaysInMonth gives the last day of the month, including 29 for February in leap
                // years.
                DateTime periodoF = new DateTime(DateTime.Today.Year, mese, DateTime.DaysInMonth(DateTime.Today.Year, mese));
                // Dates are written as #yyyy-MM-dd#, and both ends of the range are inclusive.
                filter = "Data>=#" + periodoI.ToString("yyyy-MM-dd") + "# AND Data<=#" + periodoF.ToString("yyyy-MM-dd") + "#";

                if (tipo == 1)      //prima nota
                    dataC = component.getStatisticData(314, var, filter);
                else if (tipo == 2) //fattura vendita
                    dataC = component.getStatisticData(306, var, filter);
                else if (tipo == 3) //fattura acquisto
                    dataC = component.getStatisticData(305, var, filter);
                // A tipo2 of 0, as printAndamentoFatturato passes, matches no branch. dataV then
                // stays null and AVERE keeps its setDefault value.
                if (tipo2 == 1)      //prima nota
                    dataV = component.getStatisticData(314, var2, filter);
                else if (tipo2 == 2) //fattura vendita
                    dataV = component.getStatisticData(306, var2, filter);
                else if (tipo2 == 3) //fattura acquisto
                    dataV = component.getStatisticData(305, var2, filter);

                csiVoceRiepilogo voce = new csiVoceRiepilogo(component);
                voce.createDataRow();
                voce.setDefault();
                voce.Periodo = periodoI.ToString("MMMM");
                if (!Object.Equals(dataC,null)) voce.DARE = dataC[1];
                if (!Object.Equals(dataV, null)) voce.AVERE = dataV[1];
                // SALDO is DARE minus AVERE; for example, DARE 500 and AVERE 120 give 380.
                voce.SALDO = voce.DARE - voce.AVERE;
                component.addNewObject(voce);
            }
            
        }
        public void ExportExcel(string filename, int mode)
        {
        }

        public override string printDocument(int index, string title, int mode)
        {
            // The first character of the model extension is dropped before it joins the path.
            // Index 2, for example, resolves to "<output><ext>\object.Template.2.docx".
            string filename = component.getOutputPath() + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";

            csiActionCommand cmd = new csiActionCommand(component, this);

            // The totals must be current before printing. Account names are read from types 128
            // and 646, then documents are listed, then totals are recomputed; the recompute leaves
            // _ListofTipoConti as { 128 }.
            _ListofTipoConti = new int[] { 128, 646 };
            updateConti();
            updateDocumenti();
            updateContabilità();
            switch (index)
            {
                case 1:
                    // The liquidation report always receives mode 1, so its summary is monthly.
                    cmd.PrintProcess(title, printLiquidazioneIVA, filename,1);
                    break;
                case 2:
                    cmd.PrintProcess(title, printAndamentoFatturato, filename, mode);
                    break;
                case 3:
                    cmd.PrintProcess(title, printStatoPagamenti, filename, mode);
                    break;
                case 4:
                    cmd.PrintProcess(title, printAnalisiCosti, filename, mode);
                    break;
                default:
                    break;
            }
            // The method returns an empty string whatever the index; the output is produced inside
            // PrintProcess.
            return "";
        }

        /// <summary>
        /// mode is passed as the calcRiepilogo period step. It compares ImpIVA from sales invoices
        /// (DARE) with ImpIVA from purchase invoices (AVERE), then fills the template from the
        /// "Riepilogo" data.
        /// </summary>
        public string printLiquidazioneIVA(string template,int mode)
        {
            calcRiepilogo(2, "ImpIVA", 3, "ImpIVA", mode); 

            csiPrintDocument doc = new csiPrintDocument(component, "Riepilogo", 1);
            doc.open(template);
            doc.expandTables(true);
            doc.convertText();
            doc.close();
            return doc.getOutput();
        }

        public string printAndamentoFatturato(string template, int mode)
        {
            // Only sales Imponibile is collected, month by month; the AVERE side is left at its
            // default.
            calcRiepilogo(2, "Imponibile", 0, "", 1);

            csiPrintDocument doc = new csiPrintDocument(component, "Riepilogo", 1);
            doc.open(template);
            doc.expandTables(true);
            doc.convertText();
            doc.close();
            return doc.getOutput();
        }

        public string printAnalisiCosti(string template, int mode)
        {
            // Unlike the two summary reports, this uses the "Conto" data as printDocument left it,
            // with no summary recalculation.
            csiPrintDocument doc = new csiPrintDocument(component, "Conto", 1);
            doc.open(template);
            doc.expandTables(true);
            doc.convertText();
            doc.close();
            return doc.getOutput();
        }

        public string printStatoPagamenti(string template, int mode)
        {
            // Same "Conto" data source and steps as printAnalisiCosti.
            csiPrintDocument doc = new csiPrintDocument(component, "Conto", 1); 
            doc.open(template);
            doc.expandTables(true);
            doc.convertText();
            doc.close();
            return doc.getOutput();
        }


        /// <summary>
        /// Every summary getter re-queries the component on each read and returns the value it
        /// passes to setVarI or setVarD.
        /// </summary>
        [DisplayName("Fatture vendita")]
        [Description("Numero di fatture di vendita")]
        [Category(catRiepilogo)]
        public int FattureVendita { get { return setVarI("FattureVendita", component.getDataCount(306)); } }
        /// <summary>
        /// When the statistics call returns null, the getter returns 0 without calling setVarD.
        /// </summary>
        [DisplayName("Fatturato")]
        [Description("Fatturato")]
        [Category(catRiepilogo)]
        public double Fatturato { get { double[] data = component.getStatisticData2(306, "Imponibile"); if (data != null) return setVarD("Fatturato", data[1]); else return 0; } }

        [DisplayName("Fatture acquisto")]
        [Description("Numero di fatture di acqusto")]
        [Category(catRiepilogo)]
        public int FattureAcquisto { get { return setVarI("FattureAcquisto", component.getDataCount(305)); } }
        [DisplayName("Costi")]
        [Description("Costi")]
        [Category(catRiepilogo)]
        public double Costi { get { double[] data = component.getStatisticData2(305, "Imponibile"); if (data != null) return setVarD("Costi", data[1]); else return 0; } }

        [DisplayName("Conti")]
        [Description("Numero di conti")]
        [Category(catRiepilogo)]
        public int Conti { get { return setVarI("Conti", component.getDataCount(128)); } }
        [DisplayName("Conti correnti")]
        [Description("Numero di conti corrente")]
        [Category(catRiepilogo)]
        public int ContiCorrenti { get { return setVarI("ContiCorrenti", component.getDataCount(294)); } }
        [DisplayName("Voci in prima nota")]
        [Description("Numero di voci in prima nota")]
        [Category(catRiepilogo)]
        public int PrimaNota { get { return setVarI("PrimaNota", component.getDataCount(314)); } }

    }
}
