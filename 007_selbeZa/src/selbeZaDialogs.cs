/*
 * Holds the simulation settings object and the property-grid helpers that show and edit object
 * values. csiSimulazione stores its start and end dates, times and step as object variables. It
 * combines each date with its "hh:mm[:ss]" time to get the simulated interval, and replays
 * simulation records step by step to build a flow chart. The TypeConverter subclasses turn values
 * into display text and back: Italian yes/no words, check marks, colours, dates, currency, and
 * numbers whose unit and decimal count come from the object being edited. csiDataButton,
 * csiSwapData and edsTextEditor are small data carriers plus a modal editor that hands text
 * editing to csiActionCommand.
 */
using System.ComponentModel;
using System.Globalization;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Imaging;

namespace selbeZa
{
    /// <summary>
    /// Simulation settings object of type 177. isSingle is true and its check always passes. Its
    /// variables hold the interval and the step used by simulate and getChartData.
    /// </summary>
    public class csiSimulazione : csiObject
    {
        /// <summary>
        /// Passes index 0 to the base and skips init, unlike the index constructor.
        /// </summary>
        public csiSimulazione(csiComponent component) : base(component, 0) { }
        public csiSimulazione(csiComponent component, int index) : base(component, index)
        {
            this.init();
        }
        public csiSimulazione(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                this.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }
        public override string objectName()
        {
            return "Simulazione";
        }
        public override int csiType()
        {
            return 177;
        }

        public override int getIcon(int mode)
        {
            return 264;
        }

        public override bool isSingle()
        {
            return true;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        //statico
        public static csiSimulazione add(csiComponent component, string OraInizio, string OraFine, string Passo)
        {
            // Takes the object of type 177 at index 0, gives it a fresh data row and its defaults,
            // and then adds it to the component.
            csiSimulazione objs = (csiSimulazione)component.getObject(177, 0);
            objs.createDataRow();
            objs.setDefault();
            // Both dates start at today's midnight; the interval is then set only by the OraInizio
            // and OraFine strings.
            objs.DataInizio = new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,0,0,0);
            objs.OraInizio = OraInizio;
            objs.DataFine = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            objs.OraFine = OraFine;
            objs.Passo = Passo;
            component.addNewObject(objs);
            return objs;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
            // The "Regole" entry opens rule editing (type 179) and is always present.
            csiActionCommand cmd = new csiActionCommand(this.component,this);
            cmd.cmd = (int)csiAction.csiACT_EDIT_SIMULATION;
            cmd.ot_type = 179;
            cmd.title = "Regole";
            cmd.icon = 264;
            cmd.bDataEditView = true;
            // The dictionary is keyed by title, so each title may appear only once or Add throws.
            cmds.Add(cmd.title, cmd);

            // The recordings and player entries appear only when the "Simulazione" flag check
            // passes.
            if (csiActionCommand.CheckFlag(component, this, "Simulazione", false))
            {
                cmd = new csiActionCommand(this.component, this);
                cmd.cmd = (int)csiAction.csiACT_EDIT_SIMULATION;
                cmd.ot_type = 178;
                cmd.title = "Registrazioni";
                cmd.icon = 264;
                cmd.bDataEditView = true;
                cmds.Add(cmd.title, cmd);
            }
            if (csiActionCommand.CheckFlag(component, this, "Simulazione", false))
            {
                cmd = new csiActionCommand(this.component, this);
                cmd.cmd = (int)csiAction.csiACT_EDIT_VIEW;
                cmd.ot_type = this.csiType();
                cmd.objID = this.ID;
                cmd.title = "Player";
                cmd.icon = 304;
                cmd.bDataEditView = true;
                cmds.Add(cmd.title, cmd);
            }
            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The key found for the action is not used here.
            component.getCommandKey(getCommands(), action);
            // Running a rule stores the current duration in hours in the "Durata" variable and
            // marks the action as handled. Every other action goes to the base class.
            if (action == (int)csiAction.csiACT_SIM_EXECUTE_RULE)
            {
                this.setVar("Durata", this.getDurata());
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public virtual string getCmdSimulationName()
        {
            return "Simula";
        }
        /// <summary>
        /// Keeps only the date part, e.g. 14:25:10 on some day becomes 00:00:00 on that day.
        /// </summary>
        public DateTime getDataSimul(DateTime data)
        {
            return new DateTime(data.Year, data.Month, data.Day, 0, 0, 0);
        }
        /// <summary>
        /// Formats the time of day with two digits per field, e.g. 7:05:03 becomes "07:05:03".
        /// </summary>
        public string getOraSimul(DateTime data)
        {
            return data.Hour.ToString("00") + ":" + data.Minute.ToString("00") + ":" + data.Second.ToString("00");
        }
        /// <summary>
        /// Adds the "hh:mm[:ss]" start time to the start date: "06:30" gives DataInizio plus 6 h 30
        /// min. Text such as "6" throws at parts[1] before anything is added, and the catch returns
        /// the bare DataInizio.
        /// </summary>
        public DateTime getDataInizioSimul()
        {
            DateTime dt = DataInizio;
            if (!OraInizio.Equals(""))
            {
                try
                {
                    string[] parts = OraInizio.Split(new char[] { ':' });
                    int hh = Convert.ToInt16(parts[0]);
                    int mm = Convert.ToInt16(parts[1]);
                    int ss = 0;
                    if (parts.Length > 2)
                        ss = Convert.ToInt16(parts[2]);
                    dt = dt.AddHours(hh);
                    dt = dt.AddMinutes(mm);
                    dt = dt.AddSeconds(ss);
                }
                catch
                {
                }
            }
            return dt;
        }
        public DateTime getDataFineSimul()
        {
            // Parses OraFine the same way as the start time. An empty or malformed time is caught
            // and leaves DataFine at midnight.
            DateTime dt = DataFine;
            if (!DataFine.Equals(""))
            {
                try
                {
                    string[] parts = OraFine.Split(new char[] { ':' });
                    int hh = Convert.ToInt16(parts[0]);
                    int mm = Convert.ToInt16(parts[1]);
                    int ss = 0;
                    if (parts.Length > 2)
                        ss = Convert.ToInt16(parts[2]);
                    dt = dt.AddHours(hh);
                    dt = dt.AddMinutes(mm);
                    dt = dt.AddSeconds(ss);
                }
                catch
                {
                }
            }
            return dt;
        }

        /// <summary>
        /// Computes hours between start and end from hours and minutes only; seconds are ignored.
        /// Times of "" or "0" leave the date at midnight. Example: start 06:00, end 18:30 on the
        /// same date gives 12.5. An end before the start gives a negative value.
        /// </summary>
        public double getDurata()
        {
            DateTime start = DataInizio;
            if (!OraInizio.Equals("") && !OraInizio.Equals("0"))
            {
                start = start.AddHours(ExtDateTime.getHours(OraInizio));
                start = start.AddMinutes(ExtDateTime.getMinutes(OraInizio));
            }
            DateTime stop = DataFine;
            if (!OraFine.Equals("") && !OraFine.Equals("0"))
            {
                stop = stop.AddHours(ExtDateTime.getHours(OraFine));
                stop = stop.AddMinutes(ExtDateTime.getMinutes(OraFine));
            }
            return (stop - start).TotalHours;
        }
        public virtual void simulate()
        {
            // Runs the component's simulation over the full interval, seconds included.
            component.rec_simulate(getDataInizioSimul(), getDataFineSimul(),true);
        }
        /// <summary>
        /// Returns null here; the method is virtual so a subclass can supply its own list.
        /// </summary>
        public virtual int[] getSimulationObjects()
        {
            return null;
        }

        /// <summary>
        /// Empty hook called by every date and time setter.
        /// </summary>
        public virtual void onChangeDate()
        {

        }

        public override string[] getChartList()
        {
            return new string[] { "CollettoreScarico.Q" };
        }

        public override csiChartData getChartData(csiChartMode mode)
        {
            // Charts the "Qo" variable of the object of type 115 at index 1, and returns no chart
            // when that object does not exist.
            csiObject collettore = component.getObject(115, 1);
            if (collettore == null) return null;
            string varName = "Qo";
            csiChartData chart = new csiChartData();
            csiSeriesDataChart series = null;
            chart.Title = "Q";
            series = new csiSeriesDataChart("Q(t)", "t(sec)", "Q[mc/s]", csiChartType.Line);
            string link = "";
            new csiRefreshMode(false, true, false);
            csiObject target = null;
            double t = 0.0;
            // The step text is turned into seconds. t counts elapsed seconds from the start, so
            // the x axis is relative to getDataInizioSimul.
            double passo = ExtDateTime.getTotalSeconds(Passo);
            DateTime dt = getDataInizioSimul();
            while (dt <= getDataFineSimul())
            {
                // Each window [dt, dt + step] is replayed record by record. A point is added per
                // record, so a step with no records adds no point and a step with several records
                // adds several points at the same t.
                foreach (csiObject rec in component.getSimulRec(dt, dt.AddSeconds(passo), "[[", "", ""))
                {
                    // The target is looked up by name only when the link text changes, so
                    // consecutive records for the same object reuse the resolved target.
                    if (!rec.getVarS("link").Equals(link))
                    {
                        link = rec.getVarS("link");
                        target = csiObjectLink.getCsiObjectByName(component, link);
                    }
                    // A link that does not resolve skips the assignment, but the collector's
                    // current value is still plotted.
                    if (!object.Equals(target, null))
                    {
                        string var = rec.getVarS("var");
                        string value = rec.getVarS("value");
                        target.setVar(var, value);
                    }
                    series.addPoint(t, Math.Round(collettore.getVarD(varName), 2));
                }
                dt = dt.AddSeconds(passo);
                t += passo;
            }
            chart.addSeries(series);
            return chart;
        }

        [Description("Titolo")]
        [CategoryAttribute("A) Generale")]
        [Position(1, 1, 1)]
        public string Titolo
        {
            // The simulation settings are stored as object variables, so every property reads and
            // writes through getVar and setVar.
            get { return getVarS("Titolo"); }
            set { this.setVar("Titolo", value); }
        }

        [DisplayName("Data di inizio")]
        [CategoryAttribute("A) Generale")]
        [EditorAttribute(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        public DateTime DataInizio
        {
            get { return getVarDateTime("DataInizio"); }
            // Every date or time change calls onChangeDate after storing the value.
            set { this.setVar("DataInizio", value); this.onChangeDate(); }
        }
        [DisplayName("Ora di inizio")]
        [CategoryAttribute("A) Generale")]
        public string OraInizio
        {
            get { return getVarS("OraInizio"); }
            set { this.setVar("OraInizio", value); this.onChangeDate(); }
        }
        [DisplayName("Data di fine")]
        [CategoryAttribute("A) Generale")]
        [EditorAttribute(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        public DateTime DataFine
        {
            get { return getVarDateTime("DataFine"); }
            set { this.setVar("DataFine", value); this.onChangeDate(); }
        }
        [DisplayName("Ora di fine")]
        [CategoryAttribute("A) Generale")]
        public string OraFine
        {
            get { return getVarS("OraFine"); }
            set { this.setVar("OraFine", value); this.onChangeDate(); }
        }
        [Browsable(false)]
        public DateTime DataCorrente
        {
            get { return getVarDateTime("DataCorrente"); }
            // Current simulation date, stored but hidden from the property grid.
            set { this.setVar("DataCorrente", value); }
        }
        [CategoryAttribute("A) Generale")]
        [Description("Passo di simulazione nel formato hh oppure hh:mm oppure hh:mm:ss")]
        public string Passo
        { 
            // Stored under the lower-case name "passo".
            get { return getVarS("passo"); } 
            set { this.setVar("passo", value); } 
        }

        [SdMAttribute(uSdM.ore, uSdM.ore)]
        [CategoryAttribute("A) Generale")]
        [DisplayName("Durata")]
        [Description("Durata della simulazione")]
        public string durata
        {
            // Read-only: each read recomputes the duration, stores it as "durata" in
            // hours-and-minutes text, and returns that text.
            get { return this.setVarS("durata", ExtDateTime.getHHMM(getDurata())); }
        }
        [CategoryAttribute("A) Generale")]
        [DisplayName("Ambiente di simulazione")]
        [Description("Attiva/Disattiva le funzioni di simulazione in tutti gli elementi")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool AmbienteSimulazione
        {
            get { return this.getVarB("AmbienteSimulazione"); }
            set 
            { 
                this.setVar("AmbienteSimulazione", value);
                // Besides storing the flag, it pushes the on or off state to the component through
                // csiActionCommand.setSimulation.
                csiActionCommand.setSimulation(this.component, this, value, false,true);
            }
        }
    }
    /// <summary>
    /// Shows multi-line text in the grid with a leading space on each continuation line, and
    /// removes that space when reading back, so "a\r\nb" displays as "a\r\n b" and returns to
    /// "a\r\nb".
    /// </summary>
    public class edsMultilineStringConverter : StringConverter
    {

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string ret = ((string)value).Replace("\r\n ", "\r\n");
            return ret;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            string ret = ((string)value).Replace("\r\n", "\r\n ");
            return ret;
        }
    }
    /// <summary>
    /// Shows booleans as "Si" or "No". Reading back is exact and case-sensitive, so any text other
    /// than "Si" becomes false.
    /// </summary>
    public class edsBooleanConverter : BooleanConverter
    {

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return ((string)value) == "Si";
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (!((bool)value)) return "No";
            return "Si";
        }
        /// <summary>
        /// Works from the stored text: "true" in any case gives "Si", and everything else gives
        /// "No".
        /// </summary>
        public static string ConvertTo(string Name, string strValue)
        {
            if (strValue.ToLower().Equals("true")) return "Si";
            return "No";
        }
    }
     /// <summary>
     /// Same scheme as edsBooleanConverter, with "x" for true and "o" for false; only an exact "x"
     /// reads back as true.
     /// </summary>
     public class CheckConverter : BooleanConverter
    {

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            return ((string)value) == "x";
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (!((bool)value)) return "o";
            return "x";
        }
        public static string ConvertTo(string Name, string strValue)
        {
            if (strValue.ToLower().Equals("true")) return "x";
            return "o";
        }
    }
    public class edsColorConverter : TypeConverter
    {
        /// <summary>
        /// Text is turned into a csiColor; any other source type is left to the base TypeConverter.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value.GetType() == typeof(string))
                return new csiColor((string)value);

            else return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value is csiColor)
                return ((csiColor)value).ToString();

            return base.ConvertTo(context, culture, value, destType);
        }
    }
    /// <summary>
    /// Shows at most two decimals with no forced zero digits: 3.14159 gives "3.14" and 0 gives an
    /// empty string.
    /// </summary>
    public class Double2DecConverter : DoubleConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            return ((double)value).ToString("#.##");
        }
    }
    public class edsDateTimeConverter : DateTimeConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            
            // Parses with the current culture and throws on text it cannot read.
            return DateTime.Parse((string)value);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            // Uses the general short date and time pattern, so seconds are not shown.
            return ((DateTime)value).ToString("g");
        }
    }
    public class edsLibraryValutaConverter : DoubleConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            // Formats as currency with two decimals in Italian culture, e.g. 1234.5 gives
            // "1.234,50 €".
            return ((double)value).ToString("C2", CultureInfo.GetCultureInfo("it"));
        }
        public static new string ConvertTo(string Name, string strValue)
        {
            double val = 0.0;
            // Unparsable text leaves val at 0, giving a zero amount rather than an error.
            double.TryParse(strValue, out val);
            return ((double)val).ToString("C2", CultureInfo.GetCultureInfo("it"));
        }
    }
    public class edsLibraryDoubleConverter : DoubleConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            // The grid instance must be a csiObject. The value is converted from the property's
            // stored unit to the component's display unit before it is formatted.
            csiObject obj = (csiObject)context.Instance;
            uSdM sdmView = obj.getSdM(context.PropertyDescriptor.Name, 0);
            uSdM format = obj.component.getPropertyFormat(obj, context.PropertyDescriptor.Name);
            if (sdmView != format)
            {
                value = SdM.Convert(sdmView, format, (double)value);
            }
            // A decimal count of 100 switches to exponential notation. Otherwise dec optional
            // digits follow "0.", so dec 3 formats 2.5 as "2.5" and 2.12345 as "2.123".
            int dec = obj.getDec(context.PropertyDescriptor.Name);
            if (dec == 100)
                return ((double)value).ToString("E");
            string fd = "0.";
            for (int i = 1; i <= dec; i++)
                fd = fd + "#";
            return ((double)value).ToString(fd);
        }
        /// <summary>
        /// Picks decimals by property name; unknown names get two. Lat and Lng keep six decimals,
        /// and "Millesimi" uses "#.###", so 0 shows as an empty string.
        /// </summary>
        public static new string ConvertTo(string Name, string strValue)
        {
            double val = 0.0;
            double.TryParse(strValue, out val);
            if (Name == "Superficie")
                return ((double)val).ToString("0.##");
            if (Name == "Volume")
                return ((double)val).ToString("0.##");
            if (Name == "Millesimi")
                return ((double)val).ToString("#.###");
            if (Name == "Costo")
                return ((double)val).ToString("0.##");
            if (Name == "Lat" || Name == "Lng")
                return ((double)val).ToString("0.######");
            return ((double)val).ToString("0.##");
        }

        /// <summary>
        /// Formats with up to dec optional decimals after a mandatory integer digit. Unlike the
        /// other overloads, 100 has no special meaning here.
        /// </summary>
        public static string ConvertTo(string Name, string strValue,int dec)
        {
            double val = 0.0;
            double.TryParse(strValue, out val);
            string fd = "";
            for (int i = 1; i <= dec; i++)
                fd = fd + "#";

            return ((double)val).ToString("0." + fd);
        }

        /// <summary>
        /// Same unit conversion and decimal rule as the grid ConvertTo, but reads the value
        /// straight from the object's variable.
        /// </summary>
        public static string ConvertTo(csiObject csiObj, string varname)
        {
            double val = csiObj.getVarD(varname);
            uSdM from = csiObj.getSdM(varname,0);
            uSdM to = csiObj.component.getPropertyFormat(csiObj, varname);
            if (from != to)
            {
                val = SdM.Convert(from, to, val);
            }
            int dec = csiObj.getDec(varname);
            if (dec == 100)
                return val.ToString("E");
            string fd = "0.";
            for (int i = 1; i <= dec; i++)
                fd = fd + "#";

            return val.ToString(fd);
        }
    }
    /// <summary>
    /// Same as edsLibraryDoubleConverter, except that fixed-point output uses Italian culture
    /// (comma decimal separator). The exponential branch still uses the current culture.
    /// </summary>
    public class edsLibraryDoubleCultureConverter : DoubleConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            csiObject obj = (csiObject)context.Instance;
            uSdM sdmView = obj.getSdM(context.PropertyDescriptor.Name, 0);
            uSdM format = obj.component.getPropertyFormat(obj, context.PropertyDescriptor.Name);
            if (sdmView != format)
            {
                value = SdM.Convert(sdmView, format, (double)value);
            }
            int dec = obj.getDec(context.PropertyDescriptor.Name);
            if (dec == 100)
                return ((double)value).ToString("E");
            string fd = "0.";
            for (int i = 1; i <= dec; i++)
                fd = fd + "#";
            return ((double)value).ToString(fd, CultureInfo.GetCultureInfo("it"));
        }
        /// <summary>
        /// Only the fallback branch uses Italian culture; the named properties are formatted with
        /// the current culture.
        /// </summary>
        public static new string ConvertTo(string Name, string strValue)
        {
            double val = 0.0;
            double.TryParse(strValue, out val);
            if (Name == "Superficie")
                return ((double)val).ToString("0.##");
            if (Name == "Volume")
                return ((double)val).ToString("0.##");
            if (Name == "Millesimi")
                return ((double)val).ToString("#.###");
            if (Name == "Costo")
                return ((double)val).ToString("0.##");
            return ((double)val).ToString("0.##", CultureInfo.GetCultureInfo("it"));
        }

        /// <summary>
        /// Up to dec optional decimals, written with the Italian decimal comma.
        /// </summary>
        public static string ConvertTo(string Name, string strValue, int dec)
        {
            double val = 0.0;
            double.TryParse(strValue, out val);
            string fd = "";
            for (int i = 1; i <= dec; i++)
                fd = fd + "#";

            return ((double)val).ToString("0." + fd, CultureInfo.GetCultureInfo("it"));
        }

        /// <summary>
        /// Reads, converts and formats the variable like the grid ConvertTo, with fixed-point
        /// output in Italian culture.
        /// </summary>
        public static string ConvertTo(csiObject csiObj, string varname)
        {
            double val = csiObj.getVarD(varname);
            uSdM from = csiObj.getSdM(varname, 0);
            uSdM to = csiObj.component.getPropertyFormat(csiObj, varname);
            if (from != to)
            {
                val = SdM.Convert(from, to, val);
            }
            int dec = csiObj.getDec(varname);
            if (dec == 100)
                return val.ToString("E");
            string fd = "0.";
            for (int i = 1; i <= dec; i++)
                fd = fd + "#";

            return val.ToString(fd, CultureInfo.GetCultureInfo("it"));
        }
    }
    /// <summary>
    /// Holds a title and a set of selected objects; it has no behaviour.
    /// </summary>
    public class csiSwapData
    {
        public string title;
        public object[] selections;

        public csiSwapData()
        {
        }
    }
    /// <summary>
    /// Struttura contenente le proprietà del pulsante di un form dati
    /// </summary>
    public class csiDataButton
    {
        public string caption;
        public int action;
        public int image;

        /// <summary>
        /// Pairs a caption with an action code and an image index.
        /// </summary>
        public csiDataButton(string caption, int action, int image)
        {
            this.caption = caption;
            this.action = action;
            this.image = image;
        }
        /// <summary>
        /// Caption-only button with action 0 and image 0.
        /// </summary>
        public csiDataButton(string caption)
        {
            this.caption = caption;
            this.action = 0;
            this.image = 0;
        }
    }

    /// <summary>
    /// UITypeEditor per la proprietà testo
    /// </summary>
    public class edsTextEditor : UITypeEditor
    {
        
        /// <summary>
        /// Modal style makes the grid show a button that opens a separate dialog.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Hands the current text to csiActionCommand.TextEditor together with the owning object
        /// and the property's display name. The edited text replaces the value only when the grid
        /// instance is set.
        /// </summary>
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            csiObject obj = (csiObject)context.Instance;
            if (obj != null)
            {
                string propName = context.PropertyDescriptor.DisplayName;
                value = csiActionCommand.TextEditor(obj.component, obj, propName, value.ToString());
            }

            return value;
        }
    }
}
