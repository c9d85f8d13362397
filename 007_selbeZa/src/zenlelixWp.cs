/*
 * Represents one work package of a WBS schedule: a coded activity with start and end dates, an
 * inclusive day count in Durata, and a cost, drawn as a bar whose length follows Durata. Edits
 * keep Durata and DataFine in step. The command list offers regrouping, a toggle for the grouping
 * filter, a shift of start dates across all entries, and per-object moves of a day, week or month.
 * Grouping rows take their cost, duration and date span from the entries whose codes share their
 * prefix up to the first dot, computed recursively. Static helpers create entries and find date
 * limits and ranges, and the text import and export use five semicolon-separated fields per row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa 
{
    public class csiWp : csiCodeTaxonomyItem
    {
        /// <summary>
        /// Base date for "KO+n" start dates in imported files; the field initializer sets it to
        /// today's date once, and every instance shares it.
        /// </summary>
        public static DateTime KO = System.DateTime.Today;
        public static bool bKO = false;
        /// <summary>
        /// Optional functions shared by all instances: calc uses fDurata to derive Durata from
        /// Costo and fCosto to derive Costo from Durata. While a function is null, calc returns the
        /// value it was given.
        /// </summary>
        public static funcD2D fCosto = null;
        public static funcD2D fDurata = null;

        public csiWp(csiComponent component)
            : base(component, 0)
        {
        }

        public csiWp(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public csiWp(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            // After the default object's fields are copied, Codice is replaced with the next name
            // getNextName supplies for this type, so a new entry does not keep the copied code.
            this.Codice = component.getNextName(csiType(), "Codice", "");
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
            return (int)edsIconType.ICT_WP;
        }
        public override int csiType()
        {
            return (int)csiEngine.OT.OT_WP;
        }
      
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);

            // The cast throws InvalidCastException for a source that is not a csiWp.
            csiWp wp= (csiWp)csiObj;

            DataInizio = wp.DataInizio;
            DataFine = wp.DataFine;
            Costo = wp.Costo;

            // Durata is recomputed from the copied dates rather than copied, counting both ends: 1
            // March to 3 March is 2 days apart, plus 1, giving 3.
            this.setVar("Durata", DataFine.Subtract(DataInizio).Days+1);
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Data di inizio attività"), DisplayName("Data di inizio")]
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        public DateTime DataInizio
        {
            get { return this.getVarDateTime("DataInizio"); }
            set { this.setVar("DataInizio", value); }
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Data di fine attività"), DisplayName("Data di fine")]
        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        public DateTime DataFine
        {
            get { return this.getVarDateTime("DataFine"); }
            set { this.setVar("DataFine", value); }
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Durata dell'attività")]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [SdMAttribute(uSdM.gg, uSdM.gg)]
        public int Durata
        {
            get { return this.getVarI("Durata"); }
            set { this.setVar("Durata", value); }
        }
        [CategoryAttribute("A) Generale"), DescriptionAttribute("Costo"),TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        public double Costo
        {
            get { return this.getVarD("Costo"); }
            set { this.setVar("Costo", value); }
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            string tooltip = "";
            // The tooltip starts with "Raggruppamento" or "Lavorazione" plus the code, then the
            // title with the day count and both dates on separate lines. The cost line is added
            // only when Costo is non-zero.
            if (Raggruppamento)
                tooltip += "Raggruppamento " + Codice;
            else
                tooltip += "Lavorazione " + Codice;
            tooltip += "\r\n" + Titolo+"("+Durata.ToString()+"gg)"+ "\r\nda " + DataInizio.ToShortDateString() + "\r\na " + DataFine.ToShortDateString();
            if (Costo != 0)
                tooltip += "\r\n" + Costo.ToString()+"€";
            return tooltip;
        }
        /// <summary>
        /// Each calculated field uses the other field's current value, and a field whose function
        /// is not set keeps the value passed in.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Durata") && fDurata != null)
                return fDurata(this.Costo);
            if (varname.Equals("Costo") && fCosto != null)
                return fCosto(this.Durata);
            return value;
        }
        public override void draw(csiDrawMode mode)
        {
            IEdsCADView cadview = mode.cadView();
            csiRifInfo rif = this.component.getDrawObject(cadview).getChildRif(this);
            csiStile stile = this.component.getStile("Wp");

            // Without a "Wp" style, the bar uses fill "X" and the layer colour.
            string _riempimento_default = "X";
            csiColor _colore_riempimento_default = csiColor.byLayer;
            if (stile != null)
            {
                _riempimento_default = stile.RiempimentoPianta;
                _colore_riempimento_default = stile.ColoreRiempimentoPianta;

            }
            // Bar geometry comes from the drawing reference: thickness is rif.sc2 and length is
            // Durata times rif.sc, so with sc 5 a 3-day item is 15 units long, placed at rif.x,
            // rif.y.
            double thickness = rif.sc2;
            double length = this.Durata * rif.sc;

            // The view colour is saved here and restored after the rectangle, so later drawing is
            // not affected.
            csiColor oldcolor = cadview.getColor(); // salva il colore vecchio
            cadview.setTooltip(this.getTooltip(mode));
            cadview.setLink(this.getLink());
            
            cadview.setColor(_colore_riempimento_default);
            cadview.addRectangle(_colore_riempimento_default, _riempimento_default, rif.x, rif.y, length, thickness, 0);

            cadview.setColor(oldcolor);
        }
        public override string getGeometryType(string viewtype)
        {
            return "areale";
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> retval = new Dictionary<string, csiActionCommand>();

            // Command numbers: the first two use the engine's property and edit actions, and every
            // later one takes the dictionary count plus one when it is built, giving 3 for
            // "Aggiorna Raggruppamento" through 11 for "-1m". Titles are dictionary keys, so they
            // must stay unique, and ExecuteAction matches on these same titles.
            csiActionCommand subCmd;
            subCmd = new csiActionCommand(component, this);
            subCmd.cmd = (int)csiEngine.ACT.ACT_SHOW_PROPERTY;
            subCmd.ot_type = csiType();
            subCmd.objID = ID;
            subCmd.title = "Proprietà";
            subCmd.icon = 14;
            subCmd.bCADView = true;
            subCmd.bDataListView = true;
            retval.Add(subCmd.title, subCmd);

            subCmd = new csiActionCommand(component, this);
            subCmd.cmd = (int)csiEngine.ACT.ACT_OBJ_EDIT;
            subCmd.cmd_cad = (int)csiEngine.ACT.ACT_SHOW_PROPERTY;
            subCmd.ot_type = csiType();
            subCmd.objID = ID;
            subCmd.title = "Aggiorna";
            subCmd.icon = (int)csiEngine.ICT.ICT_OBJ_EDIT;
            subCmd.bCADView = true;
            subCmd.bDataEditView = true;
            retval.Add(subCmd.title, subCmd);

            subCmd = new csiActionCommand(component, this);
            // Marked as a list action not tied to one object; it recomputes every grouping row.
            subCmd.cmd = retval.Count + 1;
            subCmd.bSend2obj = true;
            subCmd.ot_type = csiType();
            subCmd.objID = ID;
            subCmd.title = "Aggiorna Raggruppamento";
            subCmd.icon = (int)edsIconType.ICT_GROUP;
            subCmd.bDataEditView = true;
            subCmd.bDataListView = true;
            subCmd.bListAction = true;
            subCmd.bNoObjAction = true;
            retval.Add(subCmd.title, subCmd);
            
            subCmd = new csiActionCommand(component, this);
            subCmd.cmd = retval.Count + 1;
            subCmd.bSend2obj = true;
            subCmd.ot_type = csiType();
            subCmd.objID = ID;
            subCmd.title = "Attiva/Disattiva Raggruppamento";
            subCmd.icon = (int)edsIconType.ICT_SELECT;
            subCmd.bDataListView = true;
            subCmd.bListAction = true;
            subCmd.bNoObjAction = true;
            retval.Add(subCmd.title, subCmd);

            subCmd = new csiActionCommand(component, this);
            subCmd.cmd = retval.Count + 1;
            subCmd.bSend2obj = true;
            subCmd.title = "Trasla date";
            subCmd.bDataListView = true;
            subCmd.icon = (int)edsIconType.ICT_POINTTO;
            retval.Add(subCmd.title, subCmd);

            subCmd = new csiActionCommand(component, this);
            subCmd.bSend2obj = true;
            subCmd.cmd = retval.Count + 1;
            subCmd.bCADView = true;
            subCmd.bDataEditView = true;
            subCmd.icon = (int)edsIconType.ICT_DATETIME_PLUS_1D;
            subCmd.ot_type = csiType();
            subCmd.objID = ID;
            subCmd.title = "+1g";
            // The move commands turn off the automatic view refresh; ExecuteAction redraws only
            // when the sender is the CAD view.
            subCmd.bRefreshView = false;
            retval.Add(subCmd.title, subCmd);

            subCmd = new csiActionCommand(component, this);
            subCmd.bSend2obj = true;
            subCmd.cmd = retval.Count + 1;
            subCmd.bCADView = true;
            subCmd.bDataEditView = true;
            subCmd.icon = (int)edsIconType.ICT_DATETIME_MINUS_1D;
            subCmd.ot_type = csiType();
            subCmd.objID = ID;
            subCmd.title = "-1g";
            subCmd.bRefreshView = false;
            retval.Add(subCmd.title, subCmd);

            subCmd = new csiActionCommand(component, this);
            subCmd.bSend2obj = true;
            subCmd.cmd = retval.Count + 1;
            subCmd.bCADView = true;
            subCmd.bDataEditView = true;
            subCmd.icon = (int)edsIconType.ICT_DATETIME_PLUS_1W;
            subCmd.ot_type = csiType();
            subCmd.objID = ID;
            subCmd.title = "+1s";
            subCmd.bRefreshView = false;
            retval.Add(subCmd.title, subCmd);

            subCmd = new csiActionCommand(component, this);
            subCmd.bSend2obj = true;
            subCmd.cmd = retval.Count + 1;
            subCmd.bCADView = true;
            subCmd.bDataEditView = true;
            subCmd.icon = (int)edsIconType.ICT_DATETIME_MINUS_1W;
            subCmd.ot_type = csiType();
            subCmd.objID = ID;
            subCmd.title = "-1s";
            subCmd.bRefreshView = false;
            retval.Add(subCmd.title, subCmd);

            subCmd = new csiActionCommand(component, this);
            subCmd.bSend2obj = true;
            subCmd.cmd = retval.Count + 1;
            subCmd.bCADView = true;
            subCmd.bDataEditView = true;
            subCmd.icon = (int)edsIconType.ICT_DATETIME_PLUS_1M;
            subCmd.ot_type = csiType();
            subCmd.objID = ID;
            subCmd.title = "+1m";
            subCmd.bRefreshView = false;
            retval.Add(subCmd.title, subCmd);

            subCmd = new csiActionCommand(component, this);
            subCmd.bSend2obj = true;
            subCmd.cmd = retval.Count + 1;
            subCmd.bCADView = true;
            subCmd.bDataEditView = true;
            subCmd.icon = (int)edsIconType.ICT_DATETIME_MINUS_1M;
            subCmd.ot_type = csiType();
            subCmd.objID = ID;
            subCmd.title = "-1m";
            subCmd.bRefreshView = false;
            retval.Add(subCmd.title, subCmd);

            return retval;
        }
        
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // After a property edit, param3 names the edited field. Changing Durata moves DataFine
            // so the inclusive count holds (start 1 March with Durata 3 gives 3 March). Changing
            // either date recomputes Durata as the day difference plus one. The method returns
            // here, so no command lookup or base handling follows.
            if (action == (int)csiEngine.ACT.ACT_OBJ_AFTER_EDIT)
            {
                if (param3.Equals("Durata"))
                    setVar("DataFine", DataInizio.AddDays(Durata - 1));
                else if (param3.Equals("DataInizio") || param3.Equals("DataFine"))
                    setVar("Durata", DataFine.Subtract(DataInizio).Days+1);
                return true;
            }

            // The component turns the action number back into a command title, so each branch
            // below compares against a title from getCommands.
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Aggiorna Raggruppamento"))
            {
                updateRaggruppamenti(component, csiType());
            }
            else if (key.Equals("Attiva/Disattiva Raggruppamento"))
            {
                // The sender is cast to a list view, so this command expects to be invoked from
                // one. Each press adds the filter that shows only grouping rows if it is absent,
                // or removes it if present.
                IEdsListView lv = (IEdsListView)sender;
                string filter = "Raggruppamento='True'";
                if (lv.checkFilter(filter))
                    lv.removeFilter(filter);
                else
                    lv.addFilter(filter);
            }
            else if (key.Equals("Trasla date"))
            {               
                char trasla_param = 'g';
                int trasla_valore = 10;
                // Input is a signed count followed by a unit letter: g for days, m for months, a
                // for years, prefilled as "+10g". An empty answer does nothing, and an unknown
                // last letter returns without any change.
                string inputtexts = csiActionCommand.getInputString(component, this, "Trasla di:", "+10g");
                if (!inputtexts.Equals(""))
                {
                    switch (inputtexts[inputtexts.Length - 1])
                    {
                        case 'g': trasla_param = 'g'; break;
                        case 'm': trasla_param = 'm'; break;
                        case 'a': trasla_param = 'a'; break;
                        default: return true; //non trasla
                    }
                    // The text before the unit is parsed with Convert.ToInt16, so "+10g" gives 10
                    // and "-3m" gives -3; zero leaves all dates alone.
                    trasla_valore = Convert.ToInt16(inputtexts.Substring(0, inputtexts.Length - 1));
                    if (trasla_valore != 0)
                    {
                        // Every work package of this type is shifted, not just this one, and only
                        // DataInizio is assigned; DataFine and Durata are left as stored.
                        csiObject[] objs = this.component.getObjects(this.csiType());
                        if (objs != null)
                        {                           
                            foreach (csiWp wp in objs)
                            {
                                if (trasla_param == 'g')
                                {
                                    wp.DataInizio = wp.DataInizio.AddDays(trasla_valore);                                    
                                }
                                else if (trasla_param == 'm')
                                {
                                    wp.DataInizio = wp.DataInizio.AddMonths(trasla_valore);
                                }
                                else if (trasla_param == 'a')
                                {
                                    wp.DataInizio = wp.DataInizio.AddYears(trasla_valore);
                                }
                            }
                        }                                    
                    }
                }
                
            }
            else if (key.Contains("+1g")) // translazioni
            {
                // Both dates move by the same number of days, keeping their span, so Durata stays
                // valid; the week branches do the same with 7 days.
                this.DataInizio=this.DataInizio.AddDays(1);
                this.DataFine = this.DataFine.AddDays(1);
                // The redraw runs only when the sender's ToString equals that CAD view type name;
                // these commands set bRefreshView to false, so other senders get no redraw here.
                if (sender.ToString().Equals("melnoMex.edsCADView"))
                {
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }
            else if (key.Contains("-1g"))
            {
                this.DataInizio = this.DataInizio.AddDays(-1);
                this.DataFine = this.DataFine.AddDays(-1);
                if (sender.ToString().Equals("melnoMex.edsCADView"))
                {
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }
            else if (key.Contains("+1s"))
            {
                this.DataInizio = this.DataInizio.AddDays(7);
                this.DataFine = this.DataFine.AddDays(7);
                if (sender.ToString().Equals("melnoMex.edsCADView"))
                {
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }
            else if (key.Contains("-1s"))
            {
                this.DataInizio = this.DataInizio.AddDays(-7);
                this.DataFine = this.DataFine.AddDays(-7);
                if (sender.ToString().Equals("melnoMex.edsCADView"))
                {
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }
            else if (key.Contains("+1m"))
            {
                // AddMonths keeps the day of month where it exists and otherwise uses the month's
                // last day, e.g. 31 January plus one month gives 28 or 29 February.
                this.DataInizio = this.DataInizio.AddMonths(1);
                this.DataFine = this.DataFine.AddMonths(1);
                if (sender.ToString().Equals("melnoMex.edsCADView"))
                {
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }
            else if (key.Contains("-1m"))
            {
                this.DataInizio = this.DataInizio.AddMonths(-1);
                this.DataFine = this.DataFine.AddMonths(-1);
                if (sender.ToString().Equals("melnoMex.edsCADView"))
                {
                    this.redraw(((IEdsCADView)sender).getCsiDrawMode());
                }
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        
        public static csiWp add(csiComponent component, int ot_type, string codice, string titolo, DateTime DataIni, DateTime DataEnd, double costo)
        {
            // The new object comes from component.getObject for the given type and index 0 and is
            // cast to csiWp. It then gets a data row and defaults before the caller's values are
            // set, since setDefault would overwrite them.
            csiWp el = (csiWp)component.getObject(ot_type, 0);
            el.createDataRow();
            el.setDefault();
            el.Codice = codice;
            el.Titolo = titolo;
            el.DataInizio = DataIni;
            el.DataFine = DataEnd;            
            // Pos, the field name getWpRange passes to getObjectsFS, starts out equal to the new
            // ID.
            el.Pos = el.ID;
            el.Costo = costo;
            // Durata counts both end days: DataIni 1 March and DataEnd 11 March are 10 days apart,
            // so Durata is 11.
            TimeSpan time=DataEnd-DataIni;
            el.Durata = time.Days + 1;

            component.addNewObject(el);
            return el;                       
        }
        /// <summary>
        /// Only "KO+n" is understood: "KO+5" gives KO plus 5 days, and any other text returns KO
        /// itself. The number after "KO+" is read with Convert.ToInt16.
        /// </summary>
        public static DateTime getAbsDateTimeIni(string txtdata)
        {
            DateTime datareturn = KO;
            if (txtdata.StartsWith("KO+"))
            {
                datareturn = datareturn.AddDays(Convert.ToInt16(txtdata.Substring(3)));
            }
            return datareturn;
        }
        public static DateTime getAbsDateTimeEnd(DateTime data, string txtdata)
        {
            //txtdata intero seguito da gg
            if (txtdata.EndsWith("gg"))
            {
                // The number before "gg" is added as days, so start 1 March with "10gg" gives 11
                // March, and add then sets Durata to 11; text without the suffix returns the date
                // unchanged.
                data = data.AddDays(Convert.ToInt16(txtdata.Substring(0, txtdata.Length - 2)));
            }
            return data;
        }

        public static DateTime[] getLimits(csiComponent component, int ot_type)
        { 
            // Both limits start at today, so the result always includes today: with no objects it
            // is [today, today], and an item ending yesterday leaves the upper limit at today.
            DateTime[] limiti = new DateTime[2];
            limiti[0] = System.DateTime.Today;
            limiti[1] = System.DateTime.Today;

            csiObject[] objs = component.getObjects(ot_type);
            if (objs != null)
            {
                for (short i = 0; i < objs.Length; i++)
                {
                    csiWp wp = (csiWp)objs[i];
                    if (wp.DataInizio < limiti[0])
                        limiti[0] = wp.DataInizio;
                    if (wp.DataFine > limiti[1])
                        limiti[1] = wp.DataFine;
                }
            }
            return limiti;
        }
        public static int getNumGiorni(csiComponent component, int ot_type)
        {
            DateTime[] limiti = getLimits(component, ot_type);
            // Convert.ToInt16 rounds the span to a whole number and throws OverflowException for
            // spans beyond 32767 days.
            return Convert.ToInt16(limiti[1].Subtract(limiti[0]).TotalDays);
        }
        public static csiObject[] getWpRange(csiComponent component, int ot_type, string filter, DateTime from, DateTime to, bool bIntersecate)
        {
            List<csiObject> retval = new List<csiObject>();
            // getObjectsFS receives the caller's filter and "Pos", and results keep the order it
            // returns; a null result gives an empty array. Each item is kept when isInternal
            // accepts it for the range.
            csiObject[] objwp = component.getObjectsFS(ot_type, filter, "Pos");
            if (objwp == null)
                return retval.ToArray();
            for (int i=0; i<objwp.Length; i++)
            {
                csiWp wp = (csiWp)objwp[i];
                if (wp.isInternal(from, to, bIntersecate))
                {
                    retval.Add(objwp[i]);
                }
            }            
            return retval.ToArray();
        }
        public static double getCostoTotaleGiorno(csiComponent component, int ot_type, DateTime day)
        {
            double retval=0;
            csiObject[] objwp = component.getObjects(ot_type);
            if (objwp != null)
            {
                for (int i = 0; i < objwp.Length; i++)
                {
                    csiWp wp = (csiWp)objwp[i];
                    // Adds the cost of every work package whose DataFine is strictly before day,
                    // so one ending on day itself is not counted. With costs 100 ending 1 March
                    // and 50 ending 5 March, day 3 March gives 100.
                    if (day > wp.DataFine)
                    {
                        retval += wp.Costo;
                    }
                }
            }
            return retval;
        }
        public static void updateRaggruppamenti(csiComponent component, int ot_type)
        {
            // Only objects whose Raggruppamento variable equals "True" are visited, and of those
            // only ones where numChildren finds at least one descendant are rewritten.
            csiObject[] grps = component.getObjects(ot_type, "Raggruppamento", "True");
            if (grps != null)            
            {
                for (int i = 0; i < grps.Length; i++)
                {
                    csiWp wp = (csiWp)grps[i];
                    if (wp.numChildren()>0)
                    {
                        double costo = wp.Costo;
                        // updateFromChildren resets all four references itself, so these start
                        // values are overwritten. Written as 01/01, the dates parse to 1 January
                        // under both day-first and month-first cultures.
                        DateTime ini = DateTime.Parse("01/01/2099");
                        DateTime end = DateTime.Parse("01/01/2000");
                        int durata = wp.Durata;
                        wp.updateFromChildren(ref costo, ref durata, ref ini, ref end);
                        // salva
                        wp.setVar("Costo", costo);
                        // The results are written through setVar; Durata becomes the sum of the
                        // children's durations, not the span from ini to end.
                        wp.setVar("DataInizio", ini);
                        wp.setVar("DataFine", end);
                        wp.setVar("Durata", durata);
                    }                    
                }
            }
        }
        /// <summary>
        /// Resets the four totals, then walks every object of this type. The child prefix is the
        /// code up to and including the first dot, or the whole code when there is no dot or the
        /// dot comes first. For example, "1.2" gives "1.", so any other code starting "1.", such as
        /// "1.1" or "1.3.4", counts.
        /// </summary>
        public void updateFromChildren(ref double costo, ref int durata, ref DateTime ini, ref DateTime end)
        {
            costo = 0;
            durata = 0;
            // Any start before 2099 and any end after 2000 replaces these values; if no code
            // matches, they come back unchanged.
            ini = DateTime.Parse("01/01/2099");
            end = DateTime.Parse("01/01/2000");
            string codice = this.Codice;
            int pnt = this.Codice.IndexOf(".");
            if (pnt > 0)
            {
                codice = this.Codice.Substring(0, pnt+1);
            }
            csiObject[] objs = component.getObjects(this.csiType());
            if (objs != null)
            {
                for (int i = 0; i < objs.Length; i++)
                {
                    csiWp wp = (csiWp)objs[i];
                    // The object's own code is excluded by equality. A matching grouping row
                    // contributes its own recursive totals, and any other row adds its Costo and
                    // Durata directly. Costs and durations are summed, while ini and end keep the
                    // earliest start and latest end.
                    if (!wp.Codice.Equals(this.Codice) && wp.Codice.StartsWith(codice))
                    {
                        if (wp.Raggruppamento)
                        {
                            double costo_fig = 0;
                            int durata_fig = 0;
                            DateTime ini_fig = DateTime.Parse("01/01/2099");
                            DateTime end_fig = DateTime.Parse("01/01/2000");
                            wp.updateFromChildren(ref costo_fig, ref durata_fig, ref ini_fig, ref end_fig);
                            costo += costo_fig;
                            durata += durata_fig;
                            if (ini_fig < ini)
                                ini = ini_fig;
                            if (end_fig > end)
                                end = end_fig;
                        }
                        else
                        {
                            costo += wp.Costo;
                            durata += wp.Durata;
                            if (wp.DataInizio < ini)
                                ini = wp.DataInizio;
                            if (wp.DataFine > end)
                                end = wp.DataFine;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Counts descendants with the same prefix rule as updateFromChildren. A matching grouping
        /// row adds its own recursive count instead of counting as one, so a group whose only
        /// matches are other groups without leaves returns 0.
        /// </summary>
        public int numChildren()
        {
            int figli = 0;
            string codice = this.Codice;
            int pnt = this.Codice.IndexOf(".");
            if (pnt > 0)
            {
                codice = this.Codice.Substring(0, pnt + 1);
            }
            csiObject[] objs = component.getObjects(this.csiType());
            if (objs != null)
            {
                for (int i = 0; i < objs.Length; i++)
                {
                    csiWp wp = (csiWp)objs[i];
                    if (!wp.Codice.Equals(this.Codice) && wp.Codice.StartsWith(codice))
                    {
                        if (wp.Raggruppamento)
                        {
                            figli += wp.numChildren();
                        }
                        else
                        {
                            figli++;
                        }
                    }
                }
            }
            return figli;
        }
        //permette il caricamento di dati esterni in formato testo
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        //fornisce i filtri o tipi di oggetto da caricare
        public override string getFilterImportData(int mode)
        {
            // The import dialog accepts .txt and .csv files, and loadExternalData reads both as
            // semicolon-separated text.
            return "WBS(*.txt;*.csv)|*.txt;*.csv";
        }
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getFilterExportData(int mode)
        {
            return "WBS|*.txt";
        }
        //tabella delle WP in formato txt delimitato da ; che ha 5 campi specificati
        public override bool loadExternalData(string filename)
        {
            // The first line is read before clearData, which receives this type, the Link field
            // and csiActivity._linkProcess, the same Link value each imported row gets below.
            System.IO.StreamReader file = new System.IO.StreamReader(filename);
            string line = file.ReadLine();

            component.clearData(this.csiType(), "Link", csiActivity._linkProcess);

            while (line != null)
            {
                // Reading stops at the first truly empty line, tested before Trim. A line of only
                // spaces becomes empty after Trim and is then skipped, because it splits into one
                // field.
                if (line.Equals(""))
                    break;

                line = line.Trim();

                // Lines starting with "#" or "//" after trimming are comments; the "#WBS" header
                // written by saveExternalData is skipped this way.
                if (line.StartsWith("#") || line.StartsWith("//"))
                {
                    line = file.ReadLine();
                    continue;
                }

                string[] fields = line.Split(';');                

                // Rows with any field count other than five are skipped without error.
                if (fields.Length == 5)
                {
                    string codice = "";
                    string titolo = "";
                    double costo = 0.0;
                    DateTime datain = System.DateTime.Today;
                    DateTime dataend = System.DateTime.Today;
                    //Creazione nuova lavorazione
                    //Codice
                    //Titolo
                    //Data inizio (supporta anche data assoluta KO+x KickOff + x giorni
                    //Data fine   (supporta anche durata Xgg dopo DataInizio
                    //Costo
                    //Tutto quello che segue 5 è ignorato (estesa, primo scopo)                    

                    dataend = dataend.AddDays(1);

                    // Any exception in this block, such as an unparsable date or cost, skips only
                    // this row. Plain dates and the cost are parsed with the current culture,
                    // matching the format saveExternalData writes.
                    try
                    {
                        codice = fields[0];
                        codice = codice.Trim();

                        titolo = fields[1];
                        
                        if (fields[2].StartsWith("KO+"))
                        {
                            datain = getAbsDateTimeIni(fields[2]);
                        }
                        else
                        {
                            datain = DateTime.Parse(fields[2]);
                        }

                        if (fields[3].EndsWith("gg"))
                        {
                            dataend = getAbsDateTimeEnd(datain, fields[3]);
                        }
                        else
                        {
                            dataend = DateTime.Parse(fields[3]);
                        }

                        costo = Convert.ToDouble(fields[4]);
                    }
                    catch
                    {
                        line = file.ReadLine();
                        continue;
                    }

                    //aggiunge attività                   
                    csiWp newattivita = add(component, this.csiType(), codice, titolo, datain, dataend, costo);
                    // Rows are created through add, so Durata is the inclusive day count of the
                    // parsed dates.
                    if (newattivita != null)
                    {
                        newattivita.Link = csiActivity._linkProcess; // csiActivity._linkProcess deve essere registrato in Component come chiave esterna (e non figlia)
                        // Raggruppamento is set for codes whose getLevel is 1 or less, so grouping
                        // rows follow from the code itself rather than from a file column.
                        newattivita.Raggruppamento = (this.getLevel(codice) <= 1);
                        newattivita.onAfterInsert("listloading");
                    }
                } // if (fields.Length == 5)

                line = file.ReadLine();                
            }
            file.Close();
            return true;
        }
        public override bool saveExternalData(string filename, string filter)
        {
            char separator = ';';
            System.IO.StreamWriter sw = new System.IO.StreamWriter(filename);
            // Writes a "#WBS" header, which loadExternalData treats as a comment, then one line
            // per object: code, title, short start and end dates, and cost, separated by ';'.
            // Durata and Raggruppamento are not written, because a reload recomputes them from the
            // dates and the code.
            sw.WriteLine("#WBS");            
            
            csiObject[] objs = component.getObjects(this.csiType());
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiWp wp = (csiWp)objs[i - 1];
                    // Dates use ToShortDateString and the cost ToString, both in the current
                    // culture, so the file reloads as written only under a culture that parses
                    // them back the same way.
                    sw.WriteLine(wp.Codice + separator.ToString() + wp.Titolo + separator.ToString() + wp.DataInizio.ToShortDateString() + separator.ToString() + wp.DataFine.ToShortDateString() + separator.ToString() + wp.Costo.ToString());
                }
            }
            sw.Close();
            return true;
        }
        /// <summary>
        /// Returns false when the item lies wholly on or before from, or wholly on or after to.
        /// Otherwise any overlap is enough when bIntersecate is true, and without it the item must
        /// fit within from and to. With from 1 March and to 10 March, an item from 28 February to 5
        /// March passes only with bIntersecate, and one ending exactly on 1 March is rejected
        /// either way.
        /// </summary>
        public bool isInternal(DateTime from, DateTime to, bool bIntersecate)
        {
            // out of range forzato -> return false
            if (this.DataInizio <= from && this.DataFine <= from)
            {
                return false;
            }
            if (this.DataInizio >= to && this.DataFine >= to)
            {
                return false;
            }
            // out of range intersecato -> return true
            if (bIntersecate)
            {
                return true;
            }

            return (this.DataInizio >= from && this.DataFine <= to); // tutto internamente
        }
    }
}
