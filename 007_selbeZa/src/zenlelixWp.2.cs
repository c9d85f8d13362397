/*
 * Models a scheduled work item with a start date, an end date, an inclusive duration in days and a
 * cost, all stored through getVar and setVar. draw renders each item as a bar whose width grows
 * with Durata. Items form a hierarchy only through Codice prefixes: numChildren and
 * updateFromChildren scan every object of the same type, and updateRaggruppamenti writes the
 * totals onto grouping items. ExecuteAction dispatches the commands built by getCommands by title,
 * and handles action 99 to keep Durata and DataFine consistent. Static helpers import and export
 * semicolon-separated text, compute date limits, filter by date range and resolve "KO+n" dates
 * against the static KO date.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;

using melnoMex;

namespace selbeZa
{
    public class zenlelixWp : zenlelixCodeTaxonomyItem
    {
        /// <summary>
        /// Only this constructor skips init; the indexed ones call it, or call it when bInit is
        /// true.
        /// </summary>
        public zenlelixWp(zenlelixComponent component) : base(component, 0) { }
        public zenlelixWp(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixWp(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();

            // Copies dates and cost from the component's template object of this type, then
            // replaces Codice with the next free name. add later overwrites Codice again with the
            // caller's code.
            copyFrom(component.getObject(zenlelixType()));
            Codice = component.getNextName(zenlelixType(), "Codice", "");
        }

        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "Wp";
        }
        public override string objectListName()
        {
            return "Wbs";
        }
        public override int getIcon(int mode)
        {
            return 390;
        }

        public override int zenlelixType()
        {
            return 357;
        }

        public override void copyFrom(zenlelixObject zenlelixObj)
        {
            base.copyFrom(zenlelixObj);
            zenlelixWp wp = (zenlelixWp)zenlelixObj;
            DataInizio = wp.DataInizio;
            DataFine = wp.DataFine;
            Costo = wp.Costo;
            // Durata counts both end days: start 1 March and end 5 March give 4 + 1 = 5.
            setVar("Durata", DataFine.Subtract(DataInizio).Days + 1);
        }

        public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }
        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            string xtool = "";
            // Builds, for example, "Lavorazione 1.2", then the title with its duration such as
            // "Scavi(5gg)", then the start and end dates in short format on separate lines. The
            // cost line is appended only when Costo is not zero.
            if (Raggruppamento)
                xtool += "Raggruppamento "+Codice;
            else
                xtool += "Lavorazione "+Codice;
            xtool += "\r\n"+Titolo + "(" + Durata.ToString() + "gg)" + "\r\nda " + DataInizio.ToShortDateString() + "\r\na " + DataFine.ToShortDateString();
            if (Costo != 0)
                xtool += "\r\n" + Costo.ToString() + "€";
            return xtool;
        }

        public override double calc(object sender, string varname, double value)
        {
            // fDurata and fCosto are static hooks shared by every instance. Durata is computed
            // from the current Costo and Costo from the current Durata. When the matching hook is
            // null, or for any other variable, the value passed in is returned unchanged.
            if (varname.Equals("Durata") && fDurata != null)
            {
                return fDurata(Costo);
            }
            else if (varname.Equals("Costo") && fCosto != null)
            {
                return fCosto(Durata);
            }
            else
                return value;
        }

        public override string getGeometryType(string viewtype)
        {
            return "areale";
        }
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // Commands are keyed by title, and ExecuteAction matches on these titles, so any title
            // changed here needs the same change there. The first two commands get fixed cmd
            // values; the others take Count + 1 at the moment they are built.
            Dictionary<string, zenlelixActionCommand> listOfCmds = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand aCmd = null;
            //Scheda di modifica
            aCmd = new zenlelixActionCommand(component, this);
            aCmd.cmd = 6;
            aCmd.ot_type = zenlelixType();
            aCmd.objID = ID;
            aCmd.title = "Proprietà";
            aCmd.icon = 14;
            aCmd.bCADView = true;
            aCmd.bDataListView = true;
            listOfCmds.Add(aCmd.title, aCmd);

            //Aggiorna il cantiere
            aCmd = new zenlelixActionCommand(component, this);
            aCmd.cmd = 17;
            aCmd.cmd_cad = 6;
            aCmd.ot_type = zenlelixType();
            aCmd.objID = ID;
            aCmd.title = "Aggiorna";
            aCmd.icon = 1087;
            aCmd.bCADView = true;
            aCmd.bDataEditView = true;
            listOfCmds.Add(aCmd.title, aCmd);

            //Aggiorna il raggruppamento
            aCmd = new zenlelixActionCommand(component, this);
            // Two entries exist at this point, so this command gets cmd 3; the commands that
            // follow get 4 through 11 in order.
            aCmd.cmd = listOfCmds.Count + 1;
            aCmd.bSend2obj = true;
            aCmd.ot_type = zenlelixType();
            aCmd.objID = ID;
            aCmd.title = "Aggiorna Raggruppamento";
            aCmd.icon = 1173;
            aCmd.bDataEditView = true;
            aCmd.bDataListView = true;
            aCmd.bListAction = true;
            aCmd.bNoObjAction=true;
            listOfCmds.Add(aCmd.title, aCmd);
            //Attiva/Disattiva visualizzazione raggruppamento
            aCmd = new zenlelixActionCommand(component, this);
            aCmd.cmd = listOfCmds.Count + 1;
            aCmd.bSend2obj = true;
            aCmd.ot_type = zenlelixType();
            aCmd.objID = ID;
            aCmd.title = "Attiva/Disattiva Raggruppamento";
            aCmd.icon = 1197;
            aCmd.bDataListView = true;
            aCmd.bListAction = true;
            aCmd.bNoObjAction = true;
            listOfCmds.Add(aCmd.title, aCmd);

            // Trascinamento wbs
            aCmd = new zenlelixActionCommand(component, this);
            // When executed, this command prompts for an amount and shifts every item of this
            // type, not only this one.
            aCmd.cmd = listOfCmds.Count + 1;
            aCmd.bSend2obj = true;
            aCmd.title = "Trasla date";
            aCmd.bDataListView = true;
            aCmd.icon = 85;
            listOfCmds.Add(aCmd.title, aCmd);
            // The six shift commands share the same settings and differ only in title and icon.
            // bRefreshView is false, and ExecuteAction redraws the item itself when the sender is
            // a CAD view.
            aCmd = new zenlelixActionCommand(component, this);
            aCmd.bSend2obj = true;
            aCmd.cmd = listOfCmds.Count + 1;
            aCmd.bCADView = true;
            aCmd.bDataEditView = true;
            aCmd.icon = 1167;
            aCmd.ot_type = zenlelixType();
            aCmd.objID = ID;
            aCmd.title = "+1g";
            aCmd.bRefreshView = false;
            listOfCmds.Add(aCmd.title, aCmd);
            aCmd = new zenlelixActionCommand(component, this);
            aCmd.bSend2obj = true;
            aCmd.cmd = listOfCmds.Count + 1;
            aCmd.bCADView = true;
            aCmd.bDataEditView = true;
            aCmd.icon = 1168;
            aCmd.ot_type = zenlelixType();
            aCmd.objID = ID;
            aCmd.title = "-1g";
            aCmd.bRefreshView = false;
            listOfCmds.Add(aCmd.title, aCmd);
            aCmd = new zenlelixActionCommand(component, this);
            aCmd.bSend2obj = true;
            aCmd.cmd = listOfCmds.Count + 1;
            aCmd.bCADView = true;
            aCmd.bDataEditView = true;
            aCmd.icon = 1169;
            aCmd.ot_type = zenlelixType();
            aCmd.objID = ID;
            aCmd.title = "+1s";
            aCmd.bRefreshView = false;
            listOfCmds.Add(aCmd.title, aCmd);
            aCmd = new zenlelixActionCommand(component, this);
            aCmd.bSend2obj = true;
            aCmd.cmd = listOfCmds.Count + 1;
            aCmd.bCADView = true;
            aCmd.bDataEditView = true;
            aCmd.icon = 1170;
            aCmd.ot_type = zenlelixType();
            aCmd.objID = ID;
            aCmd.title = "-1s";
            aCmd.bRefreshView = false;
            listOfCmds.Add(aCmd.title, aCmd);
            aCmd = new zenlelixActionCommand(component, this);
            aCmd.bSend2obj = true;
            aCmd.cmd = listOfCmds.Count + 1;
            aCmd.bCADView = true;
            aCmd.bDataEditView = true;
            aCmd.icon = 1171;
            aCmd.ot_type = zenlelixType();
            aCmd.objID = ID;
            aCmd.title = "+1m";
            aCmd.bRefreshView = false;
            listOfCmds.Add(aCmd.title, aCmd);
            aCmd = new zenlelixActionCommand(component, this);
            aCmd.bSend2obj = true;
            aCmd.cmd = listOfCmds.Count + 1;
            aCmd.bCADView = true;
            aCmd.bDataEditView = true;
            aCmd.icon = 1172;
            aCmd.ot_type = zenlelixType();
            aCmd.objID = ID;
            aCmd.title = "-1m";
            aCmd.bRefreshView = false;
            listOfCmds.Add(aCmd.title, aCmd);
            return listOfCmds;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Action 99 is handled before any title lookup and returns true without calling the
            // base. param3 names the edited field. A new Durata moves DataFine: start 1 March with
            // Durata 5 gives 5 March. A new start or end date recomputes Durata with the same
            // inclusive count.
            if (action == 99)
            {
                if (param3.Equals("Durata"))
                {
                    setVar("DataFine", DataInizio.AddDays(Durata - 1));
                }
                else if (param3.Equals("DataInizio") || param3.Equals("DataFine"))
                {
                    setVar("Durata", DataFine.Subtract(DataInizio).Days + 1);
                }
                return true;
            }
            // The title is looked up in a freshly built command dictionary, so the comparisons
            // below depend on the exact titles used in getCommands.
            string title = component.getCommandKey(getCommands(), action);
            if (title.Equals("Aggiorna Raggruppamento"))
            {
                updateRaggruppamenti(component, zenlelixType());
            }
            else if (title.Equals("Attiva/Disattiva Raggruppamento"))
            {
                // The sender must be a list view here, or the cast throws. Each call toggles the
                // filter that shows only grouping items.
                IEdsListView view = (IEdsListView)sender;
                string tmpfilter = "Raggruppamento='True'";
                if (view.checkFilter(tmpfilter))
                    view.removeFilter(tmpfilter);
                else
                    view.addFilter(tmpfilter);
            }
            // traslazione wbs
            else if (title.Equals("Trasla date"))
            {
                char tipotraslazione = 'g';
                int valoretraslazione = 10;
                // The reply is a signed number followed by a unit letter: g for days, m for
                // months, a for years. The default "+10g" shifts by ten days.
                string txttraslazione = zenlelixActionCommand.getInputString(component, this, "Trasla di:", "+10g");
                if (!txttraslazione.Equals(""))
                {
                    // Any other final letter ends the action with true and changes nothing, and an
                    // empty reply also changes nothing.
                    switch (txttraslazione[txttraslazione.Length - 1])
                    {
                        case 'g':
                            tipotraslazione = 'g'; 
                            break;
                        case 'm':
                            tipotraslazione = 'm'; 
                            break;
                        case 'a':
                            tipotraslazione = 'a'; 
                            break;
                        default:
                            return true;
                    }
                    // Everything before the unit letter is parsed, so "+10g" gives 10 and "-2m"
                    // gives -2. Text that is not a number, or a number outside the Int16 range,
                    // makes Convert.ToInt16 throw, and nothing here catches it. A value of 0 skips
                    // the loop.
                    valoretraslazione = Convert.ToInt16(txttraslazione.Substring(0, txttraslazione.Length - 1));
                    if (valoretraslazione != 0)
                    {
                        zenlelixObject[] list = component.getObjects(zenlelixType());
                        if (list != null)
                        {
                            foreach (zenlelixObject obj in list)
                            {
                                // Every item of this type is processed, and only DataInizio is
                                // assigned in this loop.
                                zenlelixWp tmpWp = (zenlelixWp)obj;
                                if (tipotraslazione == 'g')
                                    tmpWp.DataInizio = tmpWp.DataInizio.AddDays(valoretraslazione);
                                else if (tipotraslazione == 'm')
                                    tmpWp.DataInizio = tmpWp.DataInizio.AddMonths(valoretraslazione);
                                else if (tipotraslazione == 'a')
                                    tmpWp.DataInizio = tmpWp.DataInizio.AddYears(valoretraslazione);
                            }
                        }
                    }
                }
            }
            else
            {
                // Titles are matched with Contains. Both dates move by the same amount, so day and
                // week shifts keep the span. AddMonths clamps to the last day of the month, so 31
                // January plus one month becomes 28 or 29 February.
                if (title.Contains("+1g"))
                {
                    DataInizio = DataInizio.AddDays(1);
                    DataFine = DataFine.AddDays(1);
                    // The sender's ToString is compared with the CAD view's type name, so the
                    // redraw happens only for that view. Each shift returns true without reaching
                    // the base handler.
                    if (sender.ToString().Equals("melnoMex.edsCADView"))
                        redraw(((IEdsCADView)sender).getZenlelixDrawMode());
                    return true;
                }
                if (title.Contains("-1g"))
                {
                    DataInizio = DataInizio.AddDays(-1);
                    DataFine = DataFine.AddDays(-1);
                    if (sender.ToString().Equals("melnoMex.edsCADView"))
                        redraw(((IEdsCADView)sender).getZenlelixDrawMode());
                    return true;
                }
                if (title.Contains("+1s"))
                {
                    DataInizio = DataInizio.AddDays(7);
                    DataFine = DataFine.AddDays(7);
                    if (sender.ToString().Equals("melnoMex.edsCADView"))
                        redraw(((IEdsCADView)sender).getZenlelixDrawMode());
                    return true;
                }
                if (title.Contains("-1s"))
                {
                    DataInizio = DataInizio.AddDays(-7);
                    DataFine = DataFine.AddDays(-7);
                    if (sender.ToString().Equals("melnoMex.edsCADView"))
                        redraw(((IEdsCADView)sender).getZenlelixDrawMode());
                    return true;
                }
                if (title.Contains("+1m"))
                {
                    DataInizio = DataInizio.AddMonths(1);
                    DataFine = DataFine.AddMonths(1);
                    if (sender.ToString().Equals("melnoMex.edsCADView"))
                        redraw(((IEdsCADView)sender).getZenlelixDrawMode());
                    return true;
                }
                if (title.Contains("-1m"))
                {
                    DataInizio = DataInizio.AddMonths(-1);
                    DataFine = DataFine.AddMonths(-1);
                    if (sender.ToString().Equals("melnoMex.edsCADView"))
                        redraw(((IEdsCADView)sender).getZenlelixDrawMode());
                    return true;
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Base date for "KO+n" start dates in imported files. The field initializer sets it to the
        /// current date when the type is first initialised; code elsewhere can assign a different
        /// value.
        /// </summary>
        public static DateTime KO = DateTime.Today;
        public static bool bKO = false;
        public static zenlelixWp add(zenlelixComponent component,int ot_type,string codice,
            string titolo, DateTime DataIni, DateTime DataEnd, double costo)
        {
            // The instance comes from component.getObject with index 0 and is cast to zenlelixWp.
            // createDataRow runs before setDefault and the setters, and every value set after
            // setDefault overrides what it copied from the template.
            zenlelixWp zenlelixObj = (zenlelixWp)component.getObject(ot_type, 0);
            zenlelixObj.createDataRow();
            zenlelixObj.setDefault();
			zenlelixObj.Codice = codice;
            zenlelixObj.Titolo = titolo;
            zenlelixObj.DataInizio = DataIni;
            zenlelixObj.DataFine = DataEnd;
            // Pos takes the object's ID; getWpRange passes "Pos" to getObjectsFS.
            zenlelixObj.Pos = zenlelixObj.ID;
            zenlelixObj.Costo = costo;
            TimeSpan ts = DataEnd - DataIni;
            // Uses the same inclusive count as copyFrom, so equal start and end dates give a
            // duration of 1.
            zenlelixObj.Durata = ts.Days + 1;
            component.addNewObject(zenlelixObj);
            return zenlelixObj;
        }
        public static DateTime getAbsDateTimeIni(string txtdata)
        {
            // "KO+12" gives KO plus 12 days, and text without the "KO+" prefix returns KO itself.
            // The part after the prefix must parse as an Int16, or Convert throws.
            DateTime tmpdata = zenlelixWp.KO;
            if (txtdata.StartsWith("KO+"))
            {
                tmpdata = tmpdata.AddDays(Convert.ToInt16(txtdata.Substring(3)));
            }
            return tmpdata;
        }
        public static DateTime getAbsDateTimeEnd(DateTime data,string txtdata)
        {
            // "5gg" adds 5 days to data, so a start of 1 March gives an end of 6 March and,
            // through add, a Durata of 6. Text not ending in "gg" returns data unchanged.
            if (txtdata.EndsWith("gg"))
            {
                data = data.AddDays(Convert.ToInt16(txtdata.Substring(0, txtdata.Length-2)));
            }
            return data;
        }
        public static DateTime[] getLimits(zenlelixComponent component, int ot_type)
        {
            // Both limits start at today, so the returned range always contains today, even when
            // every item lies in the past or the future. With no items the range is today to
            // today.
            DateTime[] limits = new DateTime[2];
            limits[0] = DateTime.Today;
            limits[1] = DateTime.Today;
            zenlelixObject[] wpList = component.getObjects(ot_type);
            if (wpList != null)
            {
                foreach (zenlelixObject obj in wpList)
                {
                    zenlelixWp tmpobj = (zenlelixWp)obj;
                    if (tmpobj.DataInizio < limits[0]) limits[0] = tmpobj.DataInizio;
                    if (tmpobj.DataFine > limits[1]) limits[1] = tmpobj.DataFine;
                }
            }
            return limits;
        }
        public static int getNumGiorni(zenlelixComponent component, int ot_type)
        {
            DateTime[] limits = zenlelixWp.getLimits(component, ot_type);
            // Span between the limits in days; limits of 1 and 31 March give 30. The result is
            // converted to Int16, so a span outside its range throws.
            return Convert.ToInt16(limits[1].Subtract(limits[0]).TotalDays);
        }

        public static zenlelixObject[] getWpRange(zenlelixComponent component, int ot_type, string filter, DateTime from, DateTime to, bool bIntersecate)
        {
            List<zenlelixObject> list = new List<zenlelixObject>();
            // Applies the caller's filter through getObjectsFS, then keeps each item that
            // isInternal accepts for the given range.
            zenlelixObject[] wpList = component.getObjectsFS(ot_type, filter, "Pos");
            // A null list yields an empty array, never null.
            if (wpList == null) return list.ToArray();
            foreach (zenlelixObject obj in wpList)
            {
                if (((zenlelixWp)obj).isInternal(from, to, bIntersecate)) list.Add(obj);
            }
            return list.ToArray();
        }
        public static double getCostoTotaleGiorno(zenlelixComponent component, int ot_type, DateTime day)
        {
            // Adds the cost of each item that ended strictly before day. An item ending on 5 March
            // with cost 100 is counted for 6 March but not for 5 March.
            double costodag = 0;
            zenlelixObject[] wpList = component.getObjects(ot_type);
            if (!Object.Equals(wpList,null))
            {
                foreach (zenlelixObject obj in wpList)
                {
                    zenlelixWp tmpobj = (zenlelixWp)obj;
                    if (day > tmpobj.DataFine)
                        costodag += tmpobj.Costo;
                }
            }
            return costodag;
        }

        public static void updateRaggruppamenti(zenlelixComponent component, int ot_type)
        {
            zenlelixObject[] raggrList = component.getObjects(ot_type,"Raggruppamento","True");
            if (raggrList != null)
            {
                foreach (zenlelixObject obj in raggrList)
                {
                    zenlelixWp tmpobj = (zenlelixWp)obj;
                    // Grouping items with no children keep their stored values.
                    int nc = tmpobj.numChildren();
                    if (nc > 0)
                    {
                        // These starting values are overwritten, because updateFromChildren resets
                        // all four before summing; the results are then written with setVar.
                        double cst = tmpobj.Costo;
                        DateTime ini = DateTime.Parse("01/01/2099");
                        DateTime end = DateTime.Parse("01/01/2000");
                        int dur = tmpobj.Durata;
                        tmpobj.updateFromChildren(ref cst, ref dur, ref ini, ref end);
                        tmpobj.setVar("Costo", cst);
                        tmpobj.setVar("DataInizio", ini);
                        tmpobj.setVar("DataFine", end);
                        tmpobj.setVar("Durata", dur);
                    }
                }
            }
        }

        public void updateFromChildren(ref double costo, ref int durata, ref DateTime ini, ref DateTime end)
        {
            // Resets all outputs. ini starts far in the future and end far in the past, so the
            // first child's dates replace them. Durata becomes the sum of child durations, not the
            // span: children of 3 and 4 days give 7 even if they overlap.
            costo = 0;
            durata = 0;
            ini = DateTime.Parse("01/01/2099");
            end = DateTime.Parse("01/01/2000");
            string cod = Codice;
            // For "1.2" the prefix is "1.", so "1.1", "1.3" and "1.2.1" count as children. For a
            // code without a dot, such as "3", the whole code is the prefix, so "3.1" matches. The
            // item itself is excluded by comparing the exact code.
            int pos = Codice.IndexOf(".");
            if (pos > 0)
                cod = Codice.Substring(0, pos + 1);
            zenlelixObject[] childlist = component.getObjects(zenlelixType());
            if (childlist != null)
            {
                foreach (zenlelixObject obj in childlist)
                    {
                        zenlelixWp tmpObj = (zenlelixWp)obj;
                        if (!tmpObj.Codice.Equals(Codice) && tmpObj.Codice.StartsWith(cod))
                        {
                            // A nested grouping item contributes its own recursive totals instead
                            // of its stored values.
                            if (tmpObj.Raggruppamento)
                            {
                                double rt_cost=0;
                                int rt_dur=0;
                                DateTime rt_ini=DateTime.Parse("01/01/2099");
                                DateTime rt_end=DateTime.Parse("01/01/2000");
                                tmpObj.updateFromChildren(ref rt_cost, ref rt_dur, ref rt_ini, ref rt_end);
                                costo += rt_cost;
                                durata += rt_dur;
                                if (rt_ini < ini) ini = rt_ini;
                                if (rt_end > end) end = rt_end;
                            }
                            else
                            {
                                costo += tmpObj.Costo;
                                durata += tmpObj.Durata;
                                if (tmpObj.DataInizio < ini) ini = tmpObj.DataInizio;
                                if (tmpObj.DataFine > end) end = tmpObj.DataFine;
                            }
                        }
                    }
            }
        }

        public int numChildren()
        {
            // Uses the same prefix rule as updateFromChildren. A grouping child adds the count of
            // its own children instead of 1, so a grouping child with no children adds nothing.
            int n_child = 0;
            string cod = Codice;
            int pos = Codice.IndexOf(".");
            if (pos > 0)
                cod = Codice.Substring(0, pos+1);
            zenlelixObject[] childlist = component.getObjects(zenlelixType());
            if (childlist != null)
            {
                foreach (zenlelixObject obj in childlist)
                    {
                        zenlelixWp tmpObj = (zenlelixWp)obj;
                        if (!tmpObj.Codice.Equals(Codice) && tmpObj.Codice.StartsWith(cod))
                        {
                            if (tmpObj.Raggruppamento)
                                n_child += tmpObj.numChildren();
                            else
                                n_child++;
                        }
                    }
            }
            return n_child;
        }

        public override bool canLoadExternalData(int mode) { return true; }
        /// <summary>
        /// ritorna il file del wbs
        /// </summary>
        public override string getFilterImportData(int mode) { return "WBS(*.txt;*.csv)|*.txt;*.csv"; }
        public override bool canSaveExternalData(int mode) { return true; }
        /// <summary>
        /// ritorna il file del wbs
        /// </summary>
        public override string getFilterExportData(int mode) { return "WBS|*.txt"; }
        public override bool loadExternalData(string filename)
        {
            // Each line holds code;title;start;end;cost. The start is either "KO+n" or a date that
            // DateTime.Parse accepts, and the end is either "ngg" or a date. Lines beginning with
            // # or // are skipped.
            System.IO.StreamReader file = new System.IO.StreamReader(filename);
            string line = file.ReadLine();
            // clearData is called once, with this type and the Link/_linkProcess pair, before any
            // record is handled. Every imported item then receives that same Link value.
            component.clearData(zenlelixType(), "Link", zenlelixActivity._linkProcess);
            while (line != null)
            {
                // The empty check comes before Trim, so an empty line stops the whole import. A
                // line of only spaces becomes empty after trimming, has one column and is skipped.
                if (line.Equals("")) break;
                line = line.Trim();
                if (line.StartsWith("#") || line.StartsWith("//"))
                {
                    line = file.ReadLine();
                    continue;
                }
                string[] col = line.Split(';');
                // Lines without exactly five semicolon-separated columns are ignored.
                if (col.Length == 5)
                {
                    string Codice = "";
                    string Titolo = "";
                    double costo = 0;
                    DateTime DataIni = DateTime.Today;
                    DateTime DataEnd = DateTime.Today;
                    DataEnd = DataEnd.AddDays(1);
                    try
                    {
                        Codice = col[0];
                        Codice = Codice.Trim();
                        Titolo = col[1];
                        if (col[2].StartsWith("KO+"))
                            DataIni = getAbsDateTimeIni(col[2]);
                        else
                            DataIni = DateTime.Parse(col[2]);
                        if (col[3].EndsWith("gg"))
                            DataEnd = getAbsDateTimeEnd(DataIni,col[3]);
                        else
                            DataEnd = DateTime.Parse(col[3]);
                        costo = Convert.ToDouble(col[4]);
                    }
                    catch
                    {
                        // A row whose dates or cost fail to parse is skipped, and the import goes
                        // on with the next line.
                        line = file.ReadLine();
                        continue;
                    }
                    zenlelixWp newWp = zenlelixWp.add(component, zenlelixType(), Codice, Titolo, DataIni, DataEnd, costo);
                    if (newWp != null)
                    {
                        newWp.Link = zenlelixActivity._linkProcess;
                        // Items whose code has a getLevel of at most 1 are marked as grouping
                        // items.
                        newWp.Raggruppamento = (getLevel(Codice) <= 1);
                        newWp.onAfterInsert("listloading");
                    }
                }
                line = file.ReadLine();
            }
            file.Close();
            return true;
        }

        /// <summary>
        /// esporta il wbs
        /// </summary>
        /// <param name="filename"></param>
        public override bool saveExternalData(string filename, string filter)
        {
            char delimiter = ';';
            System.IO.StreamWriter file = new System.IO.StreamWriter(filename);
            // The header begins with #, so loadExternalData skips it as a comment when the file is
            // read back.
            file.WriteLine("#WBS");
            zenlelixObject[] objList = component.getObjects(zenlelixType());
            if (!Object.Equals(objList,null))
            {
                int i = 1;
                while (i <= objList.Length)
                {
                    zenlelixWp tmpWp = (zenlelixWp)objList[i - 1];
                    file.WriteLine(tmpWp.Codice + delimiter + tmpWp.Titolo + delimiter + tmpWp.DataInizio.ToShortDateString() + delimiter + tmpWp.DataFine.ToShortDateString() + delimiter + tmpWp.Costo.ToString());
                    i++;
                }
            }
            file.Close();
            return true;
        }



        public bool isInternal(DateTime from, DateTime to, bool bIntersecate)
        {
            // Items lying entirely on or before from, or entirely on or after to, are outside, so
            // touching an endpoint is not overlap. With from on day 10 and to on day 20, an item
            // from day 8 to day 10 is rejected.
            if (DataInizio <= from && DataFine <= from) return false;
            if (DataInizio >= to && DataFine >= to) return false;
            // With bIntersecate any remaining overlap is enough, so an item from day 5 to day 12
            // is accepted. Otherwise only items fully inside the range are accepted, such as day
            // 12 to day 18.
            if (bIntersecate) return true;
            return (DataInizio >= from && DataFine <= to);
        }
        /// <summary>
        /// Static conversion hooks read by calc, null by default.
        /// </summary>
        public static funcD2D fCosto = null;
        public static funcD2D fDurata = null;

        [DisplayName("Data di inizio")]
        [Description("Data di inizio attività")]
        [Category("A) Generale")]
        [Editor(typeof(zenlelixDateTimeEditor), typeof(UITypeEditor))]
        public DateTime DataInizio 
        {
            get { return getVarDateTime("DataInizio"); }
            set { setVar("DataInizio", value); }
        }
        [DisplayName("Data di fine")]
        [Description("Data di fine attività")]
        [Category("A) Generale")]
        [Editor(typeof(zenlelixDateTimeEditor), typeof(UITypeEditor))]
        public DateTime DataFine 
		{
            get { return getVarDateTime("DataFine"); }
            set { setVar("DataFine", value); }
        }
        [SdMAttribute(uSdM.gg,uSdM.gg)]
        [Description("Durata dell'attività")]
        [Category("A) Generale")]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        public int Durata 
		{
            // Stored separately from the dates. copyFrom, add and action 99 recompute it, but the
            // DataInizio and DataFine setters do not.
            get { return getVarI("Durata"); }
            set { setVar("Durata", value); }
        }
        [Description("Costo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        public double Costo 
		{
            get { return getVarD("Costo"); }
            set { setVar("Costo", value); }
        }
        public override void draw(zenlelixDrawMode mode)
        {
            IEdsCADView cad = mode.cadView();
            zenlelixObject refObj = component.getDrawObject(cad);
            zenlelixRifInfo ifo = refObj.getChildRif(this);
            // Without a "Wp" style the fill defaults to "X" and the fill colour to byLayer.
            zenlelixStile stile = component.getStile("Wp");
            string riempim = "X";
            zenlelixColor color = cad.getColor();
            zenlelixColor colorriempimento = zenlelixColor.byLayer;
            if (stile != null)
            {
                riempim = stile.RiempimentoPianta;
                colorriempimento = stile.ColoreRiempimentoPianta;
            }
            // The bar is Durata times ifo.sc wide and ifo.sc2 high, placed at ifo.x and ifo.y;
            // Durata 5 with sc 10 gives a width of 50. The CAD view's previous colour is restored
            // afterwards.
            double ypos = ifo.sc2;
            double width = Durata * ifo.sc;
            cad.setTooltip(getTooltip(mode));
            cad.setLink(getLink());
            cad.setColor(colorriempimento);
            cad.addRectangle(colorriempimento, riempim, ifo.x, ifo.y, width, ypos, 0);
            cad.setColor(color);
        }
    }
}
