/*
 * Defines the construction-site object, whose properties are views over the base object's named
 * variables (getVar/setVar) and appear in the property grid. recalc fills the read-only summary
 * values from component statistics. ExecuteAction carries out the commands that getCommands
 * builds. "Carica rapporti" reads report files through LoadRapporti. For each report,
 * makeRegistrazioniFromRapporto creates the cost and revenue registrations, then
 * setWbsResourceFromRapporto creates or extends the CANTIERE lavorazioni and attaches activity
 * costs to them. getCosti and getDiffRicaviCosti merge per-key cost and revenue arrays that
 * getChartData turns into chart series.
 */
using zenlelix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using selbeZa;

namespace selbeZa
{
    /// <summary>
    /// No property has a backing field; each one reads and writes a named variable through the base
    /// class, so the variable-name strings must match between getters, setters and recalc.
    /// </summary>
    public class zenlelixCantiere : zenlelixObject, IEdsResourceContainer, IEdsLocation
    {
        /// <summary>
        /// The letter prefixes fix the order of the categories in the property grid's alphabetical
        /// sort: A, B, C and then R.
        /// </summary>
        const string catGenerale = "A) Generale";
        const string catUbicazione = "B) Ubicazione";
        const string catRuoli = "C) Ruoli";
        const string catRiepilogo = "R) Riepilogo";
        /// <summary>
        /// This constructor uses index 0 and does not call init(), so the association types below
        /// are not registered through it.
        /// </summary>
        public zenlelixCantiere(zenlelixComponent component) : base(component, 0) { }

        /// <summary>
        /// Always runs init(), which registers the association types that
        /// setWbsResourceFromRapporto later uses by name.
        /// </summary>
        public zenlelixCantiere(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Lets the caller skip init(), for example when the association types are already
        /// registered on the component.
        /// </summary>
        public zenlelixCantiere(zenlelixComponent component, int index, bool bInit) : base(component, index) 
        {
            if (bInit) init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // The component produces the next free Codice for this object type, with "CANT" as the
            // prefix.
            Codice = component.getNextName(zenlelixType(), "Codice", "CANT");
        }
        public override void init()
        {
            base.init();
            // Registers three association kinds, each linking a resource type to ActivityCost;
            // addAssociazione in setWbsResourceFromRapporto refers to them by these exact names.
            component.addTipoAssociazione("AddettoInLavorazione", "Addetto partecipa alla lavorazione", "Addetto", "ActivityCost");
            component.addTipoAssociazione("MaterialeInLavorazione", "Materiale partecipa alla lavorazione", "Materiale", "ActivityCost");
            component.addTipoAssociazione("AttrezzaturaInLavorazione", "Attrezzatura partecipa alla lavorazione", "Attrezzatura", "ActivityCost");

        }


        [Category(catGenerale), Description("Codice")]
        public string Codice { get { return getVarS("Codice"); } set { setVar("Codice", value); } }

        [Editor(typeof(zenlelixDateTimeEditor), typeof(UITypeEditor))]
        [DisplayName("Data di inizio"), Description("Data di inizio"), Category(catGenerale)]
        public DateTime DataInizio { get { return getVarDateTime("DataInizio"); } set { setVar("DataInizio", value); } }

        [Category(catUbicazione), Description("Indirizzo")]
        public string Indirizzo { get { return getVarS("Indirizzo"); } set { setVar("Indirizzo", value); } }
        
        [Category(catUbicazione), Description("Comune")]
        public string Comune { get { return getVarS("Comune"); } set { setVar("Comune", value); } }

        [Category(catUbicazione), Description("Provincia")]
        public string Provincia { get { return getVarS("Provincia"); } set { setVar("Provincia", value); } }
        
        [Category(catUbicazione), Description("CAP")]
        public string CAP { get { return getVarS("CAP"); } set { setVar("CAP", value); } }

        /// <summary>
        /// Only the Nominativo string is stored; each get looks up the type 100 object whose
        /// Nominativo matches, so renaming that record breaks the link.
        /// </summary>
        [Category(catRuoli), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Direttore di cantiere"), Description("Direttore di cantiere")]
        public zenlelixAnagrafica DirettoreCantiere { get { return (zenlelixAnagrafica)component.getObject(100, "Nominativo", getVarS("DirettoreCantiere")); } set { setVar("DirettoreCantiere", value); } }

        [Category(catRuoli), Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [DisplayName("Capo cantiere"), Description("Capo cantiere")]
        public zenlelixAnagrafica CapoCantiere { get { return (zenlelixAnagrafica)component.getObject(100, "Nominativo", getVarS("CapoCantiere")); } set { setVar("CapoCantiere", value); } }

        /// <summary>
        /// The summary values below have no setter; only recalc writes their variables.
        /// </summary>
        [Category(catRiepilogo), Description("Numero di lavorazioni")]
        public int Lavorazioni { get { return getVarI("Lavorazioni"); } }
        [Category(catRiepilogo), Description("Numero di addetti complessivi")]
        public int Addetti { get { return getVarI("Addetti"); } }
        [Category(catRiepilogo), Description("Costi delle lavorazioni")]
        public double Costi { get { return getVarD("Costi"); } }
        [Category(catRiepilogo), DisplayName("Pagamento costi"), Description("Pagamenti dei costi")]
        public double PagamentoCosti { get { return getVarD("PagamentoCosti"); } }
        [Category(catRiepilogo), Description("Ricavi")]
        public double Ricavi { get { return getVarD("Ricavi"); } }
        [Category(catRiepilogo), DisplayName("Pagamento ricavi"), Description("Pagamenti dei ricavi")]
        public double PagamentoRicavi { get { return getVarD("PagamentoRicavi"); } }
        [Category(catRiepilogo), DisplayName("Differenza Ricavi-Costi"), Description("Differenza Ricavi-Costi")]
        public double DiffRicaviCosti { get { return getVarD("DiffRicaviCosti"); } }
        public override string objectName()
        {
            return "Cantiere";
        }
        public override string objectListName()
        {
            return "Cantieri";
        }
        public override int zenlelixType()
        {
            return 3108;
        }
        public override int getIcon(int mode)
        {
            return 387;
        }
        public override bool isSingle()
        {
            return true;
        }
        public override zenlelixCheck getCheck(checkMode mode)
        {
            // Only an insert with an empty Codice fails; updates and other modes always pass.
            if (mode == checkMode.insert && Codice.Equals("")) return zenlelixCheck.getFalse("Codice non assegnato");
            return zenlelixCheck.getTrue();
        }
        public override object getObjectByName(string varname, string name)
        {
            // The two role variables hold a Nominativo, so their name is resolved to the
            // anagrafica record and not through the base lookup.
            if (varname.Equals("DirettoreCantiere")|| varname.Equals("CapoCantiere")) return zenlelixAnagrafica.getAnagraficaByNominativo(component, name);
            else return base.getObjectByName(varname, name);
        }

        public override string find(object sender, string varname, string value)
        {
            // For the two role fields the value is picked from a list and not typed in; any other
            // variable gets its value back unchanged.
            if (varname.Equals("DirettoreCantiere") || varname.Equals("CapoCantiere"))
            {
                // The file extension picks the source: outside "pos" the list comes from the
                // anagrafica archive (type 100), inside "pos" from the component's type 363
                // objects.
                if (getExt() != "pos")
                {
                    zenlelixAnagrafica anag = (zenlelixAnagrafica)zenlelixActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", 100, "", true, component.getCmpArchivio("anagrafica"), false);
                    if (anag != null) return anag.Nominativo;
                }
                else
                {
                    zenlelixAddetto a = (zenlelixAddetto)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 363, "", true);
                    if (a != null)
                        return a.Nominativo;
                }

                // Closing the list without a choice returns an empty string, which becomes the new
                // field value.
                return "";
            }

            return value;
        }


        public override bool recalc(string name)
        {
            // Statistics are computed only when the extension is "impresa"; otherwise the stored
            // summary values stay as they are, and the method still returns true.
            if (getExt().Equals("impresa"))
            {
                // Only CANTIERE lavorazioni are counted. Element 0 is stored as Lavorazioni and
                // element 1 as Costi; if the call returns null, both keep their previous values.
                double[] da = component.getStatisticData2(310, "Costo", "Link", "CANTIERE");
                if (da != null)
                {
                    setVarI("Lavorazioni", (int)da[0]);
                    setVarD("Costi", da[1]);
                }
                // The Addetto values of every type 365 record are collected and duplicates
                // removed, so Addetti counts distinct names. For example, "A", "B", "A" gives 2.
                List<string> list = new List<string>(component.fillStringList(null, 365, "Addetto", false));
                List<string> list2 = list.Distinct().ToList();
                if (list2 != null) setVarI("Addetti", list2.Count);
                // Type 643 records are split by their Tipo: "fatturazione" gives Ricavi and
                // "pagamento" gives PagamentoRicavi, each from element 1.
                da = component.getStatisticData2(643, "Importo", "Tipo", "fatturazione");
                if (da != null) setVarD("Ricavi", da[1]);
                da = component.getStatisticData2(643, "Importo", "Tipo", "pagamento");
                if (da != null) setVarD("PagamentoRicavi", da[1]);
                da = component.getStatisticData2(397, "Importo");
                if (da != null) setVarD("PagamentoCosti", da[1]);
                // This must follow the setters above, because Ricavi and Costi read back the
                // variables just written. For example, Ricavi 1200 and Costi 900 store 300.
                setVarD("DiffRicaviCosti", Ricavi - Costi);
            }
            return true;
        }
        /// <summary>
        /// Printing is limited to type 310 records linked to CANTIERE, which are the same
        /// lavorazioni that the statistics and Reset use.
        /// </summary>
        public override void setPrintObjectOption(int mode, zenlelixPrintDocument print) { print.addFilter(310, "Link='CANTIERE'"); }
        public override string[] getHideProperties()
        {
            List<string> hl = new List<string>(base.getHideProperties());
            // Outside the "cantiere" extension, Codice and every summary value are hidden.
            if (!getExt().Equals("cantiere")) hl.AddRange(new string[] { "Codice", "Lavorazioni", "Addetti", "Costi", "PagamentoCosti", "Ricavi", "PagamentoRicavi", "DiffRicaviCosti" });
            return hl.ToArray();
        }


        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // Commands are keyed by title, so Dictionary.Add throws if the base already holds a
            // command with one of the titles added here.
            Dictionary<string, zenlelixActionCommand> m = base.getCommands();
            if (object.Equals(m, null)) m = new Dictionary<string, zenlelixActionCommand>();

            // cmd 6 with this object's type and ID opens its properties in the CAD, list and GIS
            // views.
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.title = "Proprietà";
            cmd.icon = 14;
            cmd.bCADView = cmd.bDataListView = cmd.bGISView = true;
            m.Add(cmd.title, cmd);


            cmd = new zenlelixActionCommand(component, this);
            // The command number is the dictionary size plus one at the moment of insertion.
            // ExecuteAction rebuilds this dictionary to resolve a number, so the order and the
            // conditions of the Add calls decide which number maps to which title.
            cmd.cmd = m.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = 359;
            cmd.objID = 1;
            cmd.icon = 1318;
            cmd.title = "Cronoprogramma";
            cmd.bDataEditView = true;
            cmd.bDataTreeView = false;
            m.Add(cmd.title, cmd);

            // These four commands exist only under the "cantiere" extension, which also shifts the
            // number that Reset receives.
            if (getExt().Equals("cantiere"))
            {
                cmd = new zenlelixActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = m.Count + 1;
                cmd.icon = 347;
                cmd.ot_type = zenlelixType();
                cmd.title = "Carica rapporti";
                cmd.bDataEditView = true;
                m.Add(cmd.title, cmd);

                cmd = new zenlelixActionCommand(component, this);
                // Grafici uses the fixed command 12 and no running number, and ExecuteAction
                // leaves it to the base class.
                cmd.cmd = 12;
                cmd.ot_type = zenlelixType();
                cmd.objID = ID;
                cmd.title = "Grafici";
                cmd.icon = 250;
                cmd.bDataEditView = true;
                cmd.bDataTreeView = false;
                m.Add(cmd.title, cmd);

                cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = m.Count + 1;
                cmd.bSend2obj = true;
                cmd.icon = 267;
                cmd.title = "Raffronto";
                cmd.bDataEditView = true;
                cmd.bDataTreeView = false;
                m.Add(cmd.title, cmd);

                // P.O.S. opens type 5044 with object ID 0 and is also handled by the base class.
                cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = 6;
                cmd.ot_type = 5044;
                cmd.objID = 0;
                cmd.title = "P.O.S.";
                cmd.icon = 264;
                cmd.bDataEditView = true;

                m.Add(cmd.title, cmd);
            }

            // Reset is added last, so its number is one more than the count of all the commands
            // before it.
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = m.Count + 1;
            cmd.bSend2obj = true;
            cmd.icon = 267;
            cmd.title = "Reset";
            cmd.bDataTreeView = false;
            m.Add(cmd.title, cmd);


            return m;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The action number is turned back into a title through a fresh getCommands(), so it
            // depends on the same numbering that getCommands uses.
            string key = component.getCommandKey(getCommands(), action);
            if (key.StartsWith("Carica rapporti"))
            {
                // The open dialog allows several files. Their names reach LoadRapporti as one
                // string, which that method splits on ';'.
                string filename = zenlelixActionCommand.OpenFileDialog(component, this, "Seleziona il file del rapporto", "File rapporto|*.rap", component.getActiveFileName(3), true);
                if (filename != null && !filename.Equals(""))
                {
                    zenlelixActionCommand a = new zenlelixActionCommand(component, sender);
                    // LoadRapporti runs as a calculation process, and its message list is the
                    // result of the process.
                    a.CalculateProcess("Caricamento rapporti", LoadRapporti, filename);
                }
                return true;
            }
            else if (key.Equals("Cronoprogramma"))
            {
                // The static ot_type is set before the chronogram object is fetched, so the
                // chronogram shows type 310 items.
                zenlelixCronoprogramma.ot_type = 310;
                zenlelixCronoprogramma cr = (zenlelixCronoprogramma)component.getObject(359, 1);
                if (cr != null)
                {
                    // The chronogram is retitled and bound to CANTIERE, and its date and layout
                    // values are reinitialised before the view switches to it.
                    cr.Titolo = "LAVORAZIONI ESEGUITE"; cr.Link = "CANTIERE"; cr.initDate(); cr.initL(); cr.initH(); cr.inith();
                    zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
                    cmd.cmd = 6;
                    cmd.ot_type = 359;
                    cmd.objID = 1;
                    cmd.title = "Cronoprogramma";
                    component.switchCommand(cmd);
                }
                return true;
            }
            else if (key.Equals("Raffronto"))
            {
                // Builds the PROGETTO against CANTIERE comparison first, then switches to the type
                // 644 list that shows it.
                zenlelixRaffrontoLavorazione.makeRaffronto(component, "PROGETTO", "CANTIERE");
                zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = 1;
                cmd.ot_type = 644;
                cmd.title = "Raffronto Progetto-Esecuzione";
                cmd.bDataTreeView = false;
                component.switchCommand(cmd);
                return true;
            }
            else if (key.Equals("Reset"))
            {
                // The data is cleared only after the user confirms; a refusal still returns true,
                // so the action counts as handled.
                if (zenlelixActionCommand.ShowQueryYesNo(component, this, "Azzerare tutti i dati del cantiere?"))
                    Reset();
                return true;
            }
            // Proprietà, Grafici, P.O.S. and any unmatched key fall through to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public static DateTime[] getDates(zenlelixComponent component)
        {
            // Both bounds start at the current time, so the range always includes now even when
            // there are no lavorazioni. For example, with lavorazioni from last month ending next
            // week, the result is last month to next week.
            DateTime[] dt = new DateTime[] { DateTime.Now, DateTime.Now };
            // Every object returned here is cast to zenlelixLavorazione, so each type 310 CANTIERE
            // record must be one.
            zenlelixObject[] o = component.getObjects(310, "Link", "CANTIERE");
            if (o != null && o.Length > 0)
            {

                foreach (zenlelixObject oo in o)
                {
                    zenlelixLavorazione l = (zenlelixLavorazione)oo;
                    if (l.DataInizio < dt[0]) dt[0] = l.DataInizio;
                    if (l.DataFine > dt[1]) dt[1] = l.DataFine;
                }
            }
            return dt;
        }
        public void Reset()
        {

            // Only CANTIERE lavorazioni are removed, and PROGETTO ones are kept; the other types
            // listed are cleared in full.
            component.clearData(310, "Link", "CANTIERE");
            component.clearData(365);
            component.clearData(366);
            component.clearData(367);
            component.clearData(397);
            component.clearData(399);
            component.clearData(643);
            component.clearData(126);

        }
        /// <summary>
        /// Treats two pairs as equal when their integer keys match, whatever their amounts, so
        /// Distinct keeps one pair per key, the first one met.
        /// </summary>
        private class MyCompare : IEqualityComparer<(int, double)>
        {
            public bool Equals(( int, double) x, ( int, double) y)
            {
                if (x.Item1 == y.Item1)
                { return true; }
                else
                { return false; }
            }

            /// <summary>
            /// A constant hash puts every pair in one bucket, which leaves the decision to Equals
            /// and keeps key equality consistent.
            /// </summary>
            public int GetHashCode((int,double) codeh)
            {
                return 0;
            }
        }
        public List<zenlelixObjectMsgLink> LoadRapporti(string filename)
        {
            // Messages are cleared first, so the returned list holds only this run's output.
            component.clearMessages();
            // The CANTIERE lavorazioni are counted before and after loading, and the difference is
            // reported as the number added.
            int cont0 = component.getDataCount(310, "Link", "CANTIERE");
            // Empty entries are dropped, so a trailing ';' or ";;" adds no file.
            string[] filenames = filename.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (filename != null && filenames.Length > 0)
            {
                foreach (string fn in filenames)
                {
                    try
                    {
                        component.addMessage("Caricamento rapporto: " + System.IO.Path.GetFileName(fn));
                        // Each file is loaded on its own. A null or empty result is reported as
                        // not loadable, and an exception is reported as an error without stopping
                        // the other files.
                        Cantiere.Rapporto[] r = Cantiere.LoadRapporti(fn);

                        if (r != null && r.Length > 0)
                        {
                            foreach (Cantiere.Rapporto rapp in r)
                            {
                                // Registrations must be made before setWbsResourceFromRapporto,
                                // because that call rewrites each entry's Lavorazione to the
                                // project title; swapping them would change the text the
                                // registrations keep.
                                makeRegistrazioniFromRapporto(component, rapp);
                                setWbsResourceFromRapporto(component, rapp);
                            }
                        }
                        else
                        {
                            component.addMessage("Impossibile caricare il rapporto: " + System.IO.Path.GetFileName(fn));
                        }
                    }
                    catch
                    {
                        // The exception is swallowed, so registrations and lavorazioni already
                        // made from this file stay in place.
                        component.addMessage("Errore nel caricamento del rapporto: " + System.IO.Path.GetFileName(fn));
                    }
                }
            }
            int cont1 = component.getDataCount(310, "Link", "CANTIERE");
            if (cont1 > cont0) component.addMessage("Aggiunte " + (cont1 - cont0).ToString() + " lavorazioni");
            // The component's message list is the result, and it is also what the calculation
            // process receives.
            return component.messages;

        }

        /// <summary>
        /// The three registration kinds are always fetched as non-progressive, so that a running
        /// total is applied only once, after merging. bProgressivo controls that final step.
        /// </summary>
        public static (int, double)[] getCosti(zenlelixComponent component, bool bProgressivo, DateTime start)
        {

            (int, double)[] ca = zenlelixRegistrazioneAddettoCantiere.getCosti(component, false, start);
            (int, double)[] cm = zenlelixRegistrazioneMaterialeCantiere.getCosti(component, false, start);
            (int, double)[] cc = zenlelixRegistrazioneAttrezzaturaCantiere.getCosti(component, false, start);
            (int, double)[] ces = null;

            // Whichever arrays are not null are concatenated in a fixed order; null is returned
            // only when all three are null.
            if (ca != null && cm != null && cc != null) ces = ca.Concat(cm).ToArray().Concat(cc).ToArray();
            else if (ca != null && cm != null) ces = ca.Concat(cm).ToArray();
            else if (ca != null && cc != null) ces = ca.Concat(cc).ToArray();
            else if (cm != null && cc != null) ces = cm.Concat(cc).ToArray();
            else if (ca != null) ces = ca;
            else if (cm != null) ces = cm;
            else if (cc != null) ces = cc;

            if (ces == null) return null;

            (int, double)[] ces0 = ces.Distinct(new MyCompare()).ToArray();
            // Each key that Distinct kept gets the sum of every pair with that key. For example,
            // ces [(1,10),(2,5),(1,3)] gives ces0 [(1,13),(2,5)].
            for (int i = 1; i <= ces0.Length; i++)
            {
                double tot=0;
                for (int j = 1; j <= ces.Length; j++) if (ces[j-1].Item1 == ces0[i-1].Item1) tot += ces[j-1].Item2;
                ces0[i-1].Item2 = tot;
            }
            // Value tuples sort by key first, so the points come out in ascending key order.
            Array.Sort(ces0);
            if (bProgressivo)
            {
                // Working from the last element down means each element adds sums of earlier
                // elements that are not yet accumulated, which gives running totals. For example,
                // [(1,13),(2,5),(3,2)] becomes [(1,13),(2,18),(3,20)].
                for (int i = ces0.Length; i > 1; i--)
                {
                    for (int j = 1; j < i; j++) ces0[i-1].Item2 += ces0[j - 1].Item2;
                }
            }
            return ces0;
        }

        /// <summary>
        /// Works like getCosti, but merges revenues with negated costs, so each key's total is
        /// revenue minus cost.
        /// </summary>
        public static (int, double)[] getDiffRicaviCosti(zenlelixComponent component, bool bProgressivo, DateTime start)
        {

            (int, double)[] cr = zenlelixRegistrazioneRicavoLavoro.getRicavi(component, true, false, start);
            (int, double)[] cc = getCosti(component, false, start);
            // The costs come from a new array built by getCosti, so negating it in place changes
            // nothing else. For example, (2,40) becomes (2,-40).
            if (cc != null) for (int i = 1; i <= cc.Length; i++) cc[i - 1].Item2 *= -1;
            (int, double)[] ces = null;
            // If either side is missing, the other side is used alone, so with no revenues the
            // result is just the negated costs.
            if (cr != null && cc != null) ces = cr.Concat(cc).ToArray();
            else if (cr != null) ces = cr;
            else if (cc != null) ces = cc;

            if (ces == null) return null;

            (int, double)[] ces0 = ces.Distinct(new MyCompare()).ToArray();
            // Summing by key gives the net value per key. For example, revenue (2,100) and cost
            // (2,-40) give (2,60).
            for (int i = 1; i <= ces0.Length; i++)
            {
                double tot = 0;
                for (int j = 1; j <= ces.Length; j++) if (ces[j-1].Item1 == ces0[i-1].Item1) tot += ces[j-1].Item2;
                ces0[i-1].Item2 = tot;
            }
            Array.Sort(ces0);
            if (bProgressivo)
            {
                // Same running total as in getCosti, applied to the net values.
                for (int i = ces0.Length; i > 1; i--)
                {
                    for (int j = 1; j < i; j++) ces0[i-1].Item2 += ces0[j-1].Item2;
                }
            }
            return ces0;

        }

        /// <summary>
        /// The location description is a fixed string, and no coordinates are given.
        /// </summary>
        public string getDescriptionLocation()
        {
            return "DoveSono?";
        }

        public double[] getLatLonLocation()
        {
            return null;
        }

        /// <summary>
        /// The location link is this object's own link.
        /// </summary>
        public string getLinkLocation()
        {
            return getLink();
        }

        /// <summary>
        /// Both quantity lookups return 0 for any input.
        /// </summary>
        public double getQuantity(string link)
        {
            return 0;
        }

        public double getQuantity(zenlelixTipologia resource)
        {
            return 0;
        }

        /// <summary>
        /// Turns a report into registrations. Workers, materials and equipment are registered only
        /// when their name matches a master record's Codice, and other entries are skipped without
        /// a message.
        /// </summary>
        public void makeRegistrazioniFromRapporto(zenlelixComponent component, Cantiere.Rapporto rapp)
        {
            foreach (Cantiere.Addetto a in rapp.addetti)
            {
                zenlelixAddetto o = (zenlelixAddetto)component.getObject(363, "Codice", a.Nome);
                if (o != null)
                {
                    // The worker's ordinary and extra rates come from the master record, and the
                    // report supplies only the date, name and hOrd.
                    zenlelixRegistrazioneAddettoCantiere ra = zenlelixRegistrazioneAddettoCantiere.add(component, rapp.Data, a.Nome, a.hOrd, o.CostoOrd, 0, o.CostoStr, 0);
                    ra.Lavorazione = a.Lavorazione;
                }
            }
            foreach (Cantiere.Materiale a in rapp.materiali)
            {
                zenlelixMateriale o = (zenlelixMateriale)component.getObject(227, "Codice", a.Nome);
                if (o != null)
                {
                    // Materials and equipment use the report quantity and the master Costo.
                    zenlelixRegistrazioneMaterialeCantiere rm = (zenlelixRegistrazioneMaterialeCantiere.add(component, rapp.Data, a.Nome, a.Qta, o.Costo));
                    rm.Lavorazione = a.Lavorazione;
                }
            }
            foreach (Cantiere.Attrezzatura a in rapp.attrezzature)
            {
                zenlelixAttrezzatura o = (zenlelixAttrezzatura)component.getObject(318, "Codice", a.Nome);
                if (o != null)
                {
                    zenlelixRegistrazioneAttrezzaturaCantiere ra = zenlelixRegistrazioneAttrezzaturaCantiere.add(component, rapp.Data, a.Nome, a.Qta, o.Costo);
                    ra.Lavorazione = a.Lavorazione;
                }

            }
            // Revenues and subcontract (cottimo) entries need no master record, so each one always
            // produces a registration.
            foreach (Cantiere.Ricavo a in rapp.ricavi)
            {
                zenlelixRegistrazioneRicavoLavoro rl = zenlelixRegistrazioneRicavoLavoro.add(component, rapp.Data, a.importo);
            }
            foreach (Cantiere.MovimentazioneMateriale m in rapp.movimentazioni_materiale)
            {
                // The resource name gets a "Materiale." prefix.
                zenlelixMovimentazioneRisorsa.add(component, rapp.Data, "Materiale." + m.Nome, m.Qta, "");
            }
            foreach (Cantiere.Cottimo cot in rapp.cottimi)
            {
                zenlelixRegistrazioneLavoroCantiere c=zenlelixRegistrazioneLavoroCantiere.add(component,rapp.Data,cot.Descrizione,cot.Costo);
                c.Lavorazione = cot.Lavorazione;
            }
        }

        /// <summary>
        /// Finds the project and site lavorazioni for a report's Lavorazione text, trying Titolo
        /// first and then Codice. When a project match exists, the text is replaced by the
        /// project's Titolo.
        /// </summary>
        public static void getLav(zenlelixComponent component, out zenlelixLavorazione _lavPRO, out zenlelixLavorazione _lavCANT, ref string Lavorazione)
        {
            _lavPRO = (zenlelixLavorazione)component.getObject(310, "Titolo", Lavorazione, "Link", "PROGETTO");
            if (_lavPRO == null) _lavPRO=(zenlelixLavorazione)component.getObject(310, "Codice", Lavorazione, "Link", "PROGETTO");
            _lavCANT = null;
            if (_lavPRO != null)
            {
                Lavorazione = _lavPRO.Titolo;
                // The site lavorazione is matched by the project's Codice, so project and site
                // share codes. For example, text "L01" matching a project with Codice L01 and
                // Titolo "Scavo" sets Lavorazione to "Scavo" and looks for CANTIERE Codice L01.
                _lavCANT = (zenlelixLavorazione)component.getObject(310, "Codice", _lavPRO.Codice, "Link", "CANTIERE");
            }
            else
            {
                // With no project match, the site lavorazione is looked up directly by Titolo and
                // then by Codice.
                _lavCANT = (zenlelixLavorazione)component.getObject(310, "Titolo", Lavorazione, "Link", "CANTIERE");
                if (_lavCANT==null) _lavCANT = (zenlelixLavorazione)component.getObject(310, "Codice", Lavorazione, "Link", "CANTIERE");
            }

            
        }

        /// <summary>
        /// For each report entry whose resource or supplier exists, this finds or creates the
        /// CANTIERE lavorazione, widens its dates to the report date, adds an ActivityCost and
        /// updates the lavorazione's cost.
        /// </summary>
        public static void setWbsResourceFromRapporto(zenlelixComponent component, Cantiere.Rapporto rapp)
        {
            zenlelixLavorazione lavPRO;
            zenlelixLavorazione lavCANT;
            foreach (Cantiere.Addetto a in rapp.addetti)
            {
                // getLav runs before the resource check, so Lavorazione is rewritten even for
                // entries that are then skipped.
                getLav(component, out lavPRO, out lavCANT, ref a.Lavorazione);
                
                zenlelixAddetto o = (zenlelixAddetto)component.getObject(363, "Codice", a.Nome);
                if (o != null)
                {
                    
                    if (lavCANT==null)
                    {
                        string code="";
                        // A new site lavorazione reuses the project Codice when there is one;
                        // otherwise it gets the next free code.
                        if (lavPRO != null) code = lavPRO.Codice; else code=component.getNextName(310,"Codice","");
                        // A new lavorazione for workers or materials spans the report date plus
                        // five days.
                        lavCANT = (zenlelixLavorazione)zenlelixWp.add(component, 310, code, a.Lavorazione, rapp.Data, rapp.Data + TimeSpan.FromDays(5), 0);
                        if (lavCANT!=null)
                        {
                            lavCANT.Descrizione = lavCANT.Titolo;
                            lavCANT.Link = "CANTIERE";
                        }
                    }
                    else
                    {
                        // Only one bound moves per entry: an earlier date moves the start, and a
                        // later date moves the end.
                        if (rapp.Data<lavCANT.DataInizio)
                            lavCANT.DataInizio = rapp.Data;
                        else if (rapp.Data>lavCANT.DataFine)
                            lavCANT.DataFine = rapp.Data;
                    }
                    // Workers pass a.hOrd and o.CostoOrd; updateCosto then recomputes the
                    // lavorazione's cost with the new entry included.
                    zenlelixActivityCost c=zenlelixActivityCost.add(component, lavCANT.getLink(), a.Nome, 0, a.hOrd, 1, o.CostoOrd, 0, 0);
                    lavCANT.updateCosto();
                    // The association name must match the one registered in init().
                    component.addAssociazione(o.getLinkName(), "AddettoInLavorazione", c.getLinkName());
                }
            }
            foreach (Cantiere.Materiale a in rapp.materiali)
            {
                getLav(component, out lavPRO, out lavCANT, ref a.Lavorazione);
                zenlelixMateriale o = (zenlelixMateriale)component.getObject(227, "Codice", a.Nome);
                if (o != null)
                {
                    if (lavCANT == null)
                    {
                        string code = "";
                        if (lavPRO != null) code = lavPRO.Codice; else code = component.getNextName(310, "Codice", "");
                        lavCANT = (zenlelixLavorazione)zenlelixWp.add(component, 310, code, a.Lavorazione, rapp.Data, rapp.Data + TimeSpan.FromDays(5), 0);
                        if (lavCANT != null)
                        {
                            lavCANT.Descrizione = lavCANT.Titolo;
                            lavCANT.Link = "CANTIERE";
                        }
                    }
                    else
                    {
                        if (rapp.Data < lavCANT.DataInizio)
                            lavCANT.DataInizio = rapp.Data;
                        else if (rapp.Data > lavCANT.DataFine)
                            lavCANT.DataFine = rapp.Data;
                    }
                    zenlelixActivityCost c = zenlelixActivityCost.add(component, lavCANT.getLink(), a.Nome, 0, 0, 0, 0, a.Qta, o.Costo);
                    lavCANT.updateCosto();
                    component.addAssociazione(o.getLinkName(), "MaterialeInLavorazione", c.getLinkName());
                }

            }

            // Equipment follows the same steps, but a new lavorazione spans only one day.
            foreach (Cantiere.Attrezzatura a in rapp.attrezzature)
            {
                getLav(component, out lavPRO, out lavCANT, ref a.Lavorazione);
                zenlelixAttrezzatura o = (zenlelixAttrezzatura)component.getObject(318, "Codice", a.Nome);
                if (o != null)
                {
                    if (lavCANT == null)
                    {
                        string code = "";
                        if (lavPRO != null) code = lavPRO.Codice; else code = component.getNextName(310, "Codice", "");
                        lavCANT = (zenlelixLavorazione)zenlelixWp.add(component, 310, code, a.Lavorazione, rapp.Data, rapp.Data + TimeSpan.FromDays(1), 0);
                        if (lavCANT != null)
                        {
                            lavCANT.Descrizione = lavCANT.Titolo;
                            lavCANT.Link = "CANTIERE";
                        }
                    }
                    else
                    {
                        if (rapp.Data < lavCANT.DataInizio)
                            lavCANT.DataInizio = rapp.Data;
                        else if (rapp.Data > lavCANT.DataFine)
                            lavCANT.DataFine = rapp.Data;
                    }
                    zenlelixActivityCost c = zenlelixActivityCost.add(component, lavCANT.getLink(), a.Nome, 0, 0, 0, 0, a.Qta, o.Costo);
                    lavCANT.updateCosto();
                    component.addAssociazione(o.getLinkName(), "AttrezzaturaInLavorazione", c.getLinkName());
                }

            }

            // Subcontract entries need their Fornitore to exist as a type 398 record, unlike
            // makeRegistrazioniFromRapporto, which registers them without that check.
            foreach (Cantiere.Cottimo c in rapp.cottimi)
            {
                getLav(component, out lavPRO, out lavCANT, ref c.Lavorazione);
                zenlelixFornitore o = (zenlelixFornitore)component.getObject(398, "Codice", c.Fornitore);
                if (o != null)
                {
                    if (lavCANT == null)
                    {
                        string code = "";
                        if (lavPRO != null) code = lavPRO.Codice; else code = component.getNextName(310, "Codice", "");
                        lavCANT = (zenlelixLavorazione)zenlelixWp.add(component, 310, code, c.Lavorazione, rapp.Data, rapp.Data + TimeSpan.FromDays(1), 0);
                        if (lavCANT != null)
                        {
                            lavCANT.Descrizione = lavCANT.Titolo;
                            lavCANT.Link = "CANTIERE";
                        }
                    }
                    else
                    {
                        if (rapp.Data < lavCANT.DataInizio)
                            lavCANT.DataInizio = rapp.Data;
                        else if (rapp.Data > lavCANT.DataFine)
                            lavCANT.DataFine = rapp.Data;
                    }
                    // The cost is named "Fornitore-Descrizione" and c.Costo is passed in the first
                    // amount slot. No association is made for subcontracts.
                    zenlelixActivityCost ac = zenlelixActivityCost.add(component, lavCANT.getLink(), c.Fornitore+"-"+c.Descrizione, c.Costo, 0, 0, 0, 0, 0);
                    lavCANT.updateCosto();
                }

            }
        }

        /// <summary>
        /// Four names; getChartData handles modes 1 to 4, and any other mode gets null.
        /// </summary>
        public override string[] getChartList()
        {
            return new string[] { "Costi", "Costi progressivi", "Costi/Ricavi", "Costi/Ricavi progressivi" };
        }
        public override zenlelixChartData getChartData(zenlelixChartMode mode)
        {
            // Modes 1 and 2 give one series per registration kind; mode 2 asks each one for
            // running totals.
            if (mode.mode == 1 || mode.mode == 2)
            {
                zenlelixChartData cd = new zenlelixChartData();
                cd.Title = "Costi manodopera/materiali/attrezzature";
                bool bProgressivo = false;
                if (mode.mode == 2) bProgressivo = true;
                (int, double)[] ta = zenlelixRegistrazioneAddettoCantiere.getCosti(component, bProgressivo, DataInizio);

                // Each series is added only when its source returns data, so the chart can have
                // from zero to three series.
                if (ta != null)
                {
                    zenlelixSeriesDataChart s = new zenlelixSeriesDataChart("1", "giorni", "Costo manodopera/materiale/attrezzatura", zenlelixChartType.Column);
                    for (int i = 1; i <= ta.Length; i++)s.addPoint(ta[i - 1].Item1, ta[i - 1].Item2);
                    cd.addSeries(s);
                }
                (int, double)[] tm = zenlelixRegistrazioneMaterialeCantiere.getCosti(component, bProgressivo, DataInizio);
                if (tm != null)
                {
                    zenlelixSeriesDataChart s = new zenlelixSeriesDataChart("2", "giorni", "Costo manodopera/materiale/attrezzatura", zenlelixChartType.Column);
                    for (int i = 1; i <= tm.Length; i++) s.addPoint(tm[i - 1].Item1, tm[i - 1].Item2);
                    cd.addSeries(s);
                }

                (int, double)[] tc = zenlelixRegistrazioneAttrezzaturaCantiere.getCosti(component, bProgressivo, DataInizio);
                if (tc != null)
                {
                    zenlelixSeriesDataChart s = new zenlelixSeriesDataChart("3", "giorni", "Costo manodopera/materiale/attrezzatura", zenlelixChartType.Column);
                    for (int i = 1; i <= tc.Length; i++) s.addPoint(tc[i - 1].Item1, tc[i - 1].Item2);
                    cd.addSeries(s);
                }

                return cd;
            }
            else if (mode.mode == 3 || mode.mode == 4)
            {
                // Modes 3 and 4 plot merged costs, revenues and their difference, with running
                // totals in mode 4.
                zenlelixChartData cd = new zenlelixChartData();
                cd.Title = "Costi/Ricavi/Delta";
                bool bProgressivo = false;
                if (mode.mode == 4) bProgressivo = true;
                (int, double)[] tces = getCosti(component, bProgressivo, DataInizio);
                if (tces != null)
                {
                    zenlelixSeriesDataChart s = new zenlelixSeriesDataChart("1", "giorni", "Costo/Ricavo/Delta", zenlelixChartType.Column);
                    for (int i = 1; i <= tces.Length; i++) s.addPoint(tces[i - 1].Item1, tces[i - 1].Item2);
                    cd.addSeries(s);
                }
                (int, double)[] tr = zenlelixRegistrazioneRicavoLavoro.getRicavi(component, true, bProgressivo, DataInizio);
                if (tr != null)
                {
                    zenlelixSeriesDataChart s = new zenlelixSeriesDataChart("2", "giorni", "Costo/Ricavo/Delta", zenlelixChartType.Column);
                    for (int i = 1; i <= tr.Length; i++) s.addPoint(tr[i - 1].Item1, tr[i - 1].Item2);
                    cd.addSeries(s);
                }
                (int, double)[] td = getDiffRicaviCosti(component, bProgressivo, DataInizio);
                
                // The difference series is built from the same start date as the other two series,
                // so their keys line up.
                if (td != null)
                {
                    zenlelixSeriesDataChart s = null;
                    s = new zenlelixSeriesDataChart("3", "giorni", "Costo/Ricavo/Delta", zenlelixChartType.Column);
                    for (int i = 1; i <= td.Length; i++)s.addPoint(td[i - 1].Item1, td[i - 1].Item2);
                    cd.addSeries(s);
                }
                
                return cd;
            }
            // Any mode outside 1 to 4 gives no chart data.
            return null;

        }
    }
}
