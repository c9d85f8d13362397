/*
 * Holds the parameters of a rainfall probability law and lets the user pick its type (one-segment
 * monomial, two-segment monomial, three-parameter or VAPI), showing only the fields of the chosen
 * type. Property values live in the base object's variable store under the property's own name,
 * and the static lists filled in init feed the drop-downs built by the nested converter. The
 * "Calcola" command added by getCommands comes back through ExecuteAction to calcola, which builds
 * a station from rainfall data objects, stores the growth factors Kt1..Kt5 and copies a and n from
 * the probability object matching the design return period. The class can also load key=value
 * settings from a text file and print a report from a docx template.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using ExtLibrary;

namespace selbeZa
{
    #region csiLeggePioggia
    /// <summary>
    /// Declares itself single (isSingle), uses icon 1180 and reports its type as
    /// CSIDB.leggePioggia, the same type that printRelazioneLeggePioggia looks up by index 1.
    /// </summary>
    public class csiLeggePioggia : csiObject
    {
        /// <summary>
        /// Category labels passed to the Category attributes below; their letter and number
        /// prefixes decide the order of the property groups.
        /// </summary>
        private const string catPro = "P) Legge di probabilità pluviometrica";
        private const string catParamIdrologici = "I) Parametri idrologici";
        private const string catITratto = "I.1) Legge monomia ad un tratto h=a*t^n";
        private const string catIITratto = "I.2) Legge monomia a due tratti t<=to e t>to";
        private const string cat3P = "I.3) Legge a tre parametri i=a/(b+t)^m";
        private const string catVAPI = "I.4) Regionalizzazione VAPI";
        private const string catOpzioni = "O) Opzioni";
        private const string catSimul = "S) Simulazione";

        /// <summary>
        /// Unlike the other two constructors, this one never calls init, so the static station list
        /// may still be null afterwards.
        /// </summary>
        public csiLeggePioggia(csiComponent component) : base(component, 0) { }
        public csiLeggePioggia(csiComponent component, int index) : base(component, index) { this.init(); }
        public csiLeggePioggia(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) this.init(); }

        /// <summary>
        /// Shared by every instance; stays null until init runs, and the Stazione getter reads
        /// element 0 of it.
        /// </summary>
        public static string[] _ListofStazioni = null;
        /// <summary>
        /// Starts as the basic list; init may replace it with the extended one for all instances,
        /// which also changes the Descrizione default and the drop-down choices.
        /// </summary>
        public static string[] _ListofTipoLeggePioggia = LegPio._ListofTipoLeggePioggia;
        /// <summary>
        /// The first entry, "uniforme", is the default that the formap getter returns.
        /// </summary>
        public static string[] _ListofTipoFormaPioggia = { "uniforme", "triangolare", "chicago" };

        /// <summary>
        /// Refreshes the station names from the "Nome" field of the station objects, then picks the
        /// law list and, in simulation mode, repairs the duration fields.
        /// </summary>
        public override void init()
        {
            base.init();

            // The current list is passed in, so fillStringList receives the previous contents
            // along with the station type and the field to read.
            _ListofStazioni = component.fillStringList(_ListofStazioni, (int)CSIDB.stazionePioggia, "Nome", true);
            // The extended law list is used either under isEI or when the extension is "legpio".
            if (csiTaskManager.isEI() || getExt().Equals("legpio"))
                _ListofTipoLeggePioggia = LegPio._ListofTipoLeggePioggiaPlus;
            // tp and dp must be in hh:mm form; a blank value or one with a decimal point such as
            // "1.5" is replaced by "2:00" for duration and "0:05" for step.
            if (csiTaskManager.isEI() && getApp().getFlag("Simulazione"))
            {
                if (tp.Equals("") || tp.Contains("."))
                    tp = "2:00";
                if (dp.Equals("") || dp.Contains("."))
                    dp = "0:05";
            }
        }
        /// <summary>
        /// Defaults for the one-segment law h=a*t^n: a=62 and n=0.5; other parameters keep the base
        /// defaults.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            a = 62.0;
            n = 0.5;
        }
        #region csiObject virtual function
        public override string objectName() { return "LeggePioggia"; }
        public override int csiType() { return (int)CSIDB.leggePioggia; }
        public override bool isSingle() { return true; }
        public override int getIcon(int mode) { return 1180; }
        /// <summary>
        /// Builds the names of properties to hide from the grid; all groups start hidden except the
        /// one whose label equals Descrizione, and later steps may add names back or remove them.
        /// </summary>
        public override string[] getHideProperties()
        {
            // The model extension, unlike getExt(), is checked with Contains, so any extension
            // containing "legpio" shows the station fields.
            string modelExt = component.getModelExt();
            List<string> hp = new List<string>();
            // Simulation fields and the rotation fields are hidden by default; only the defnet
            // simulation case below takes the simulation fields back out.
            hp.AddRange(new[] { "formap", "tp", "dp" });
            hp.Add("rotX");
            hp.Add("rotY");
            hp.Add("ribalta");
            // With Descrizione "vapi", for example, the a, n, two-segment and three-parameter
            // fields are hidden while Compartimento, ParametriVAPI and ValoriVAPI stay visible.
            if (!Descrizione.Equals("monomia ad un tratto"))
            {
                hp.Add("a");
                hp.Add("n");
            }
            if (!Descrizione.Equals("monomia a due tratti"))
            {
                hp.Add("_a");
                hp.Add("_n");
                hp.Add("a1");
                hp.Add("n1");
                hp.Add("to");
            }
            if (!Descrizione.Equals("a tre parametri"))
            {
                hp.Add("__a");
                hp.Add("b");
                hp.Add("m");
            }
            if (!Descrizione.Equals("vapi"))
            {
                hp.Add("Compartimento");
                hp.Add("ParametriVAPI");
                hp.Add("ValoriVAPI");
            }
            // Station, return periods and growth factors are shown only when a station-based
            // calculation is possible in a legpio model.
            if (!modelExt.Contains("legpio"))
            {
                hp.AddRange(new[] { "Stazione", "T", "T1", "T2", "T3", "T4", "T5", "Kt1", "Kt2", "Kt3", "Kt4", "Kt5" });
            }
            // The cast to csiRetiDeflusso is reached only when the extension is "defnet", since &&
            // stops evaluation otherwise.
            if (getExt() == "defnet" && (component as csiRetiDeflusso).IsSimulation())
            {
                hp.Remove("formap");
                hp.Remove("tp");
                hp.Remove("dp");
            }
            // Puppini and Fantoli stay visible only when existsString finds the extension in
            // "fgn;def;legpio".
            if (!getExt().existsString("fgn;def;legpio"))
            {
                hp.AddRange(new[] { "Puppini", "Fantoli" });
            }
            return hp.ToArray();
        }

        /// <summary>
        /// Extends the base command set with "Calcola" only for legpio, or for fgn when the "legge
        /// di pioggia" flag is on; otherwise the base commands, or an empty dictionary, come back
        /// unchanged.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> actionCommands = base.getCommands();
            if (Equals(actionCommands, null)) actionCommands = new Dictionary<string, csiActionCommand>();

            // The same condition must hold when ExecuteAction rebuilds the dictionary, or the
            // command key will not be found there.
            if (getExt().Equals("legpio") || (getExt().Equals("fgn") && getApp().getFlag("legge di pioggia")))
            {
                csiActionCommand command = new csiActionCommand(component, this);
                command.bSend2obj = true; // voglio che mi venga rimandato l'azione
                // Numbering after the existing entries keeps the number unique; e.g. with three
                // base commands this one gets 4.
                command.cmd = actionCommands.Count + 1;
                command.bDataEditView = true;
                command.icon = 1055;
                command.ot_type = csiType();
                command.objID = ID;
                command.title = "Calcola";
                command.bRefreshView = true;
                actionCommands.Add(command.title, command);
            }
            return actionCommands;
        }
        /// <summary>
        /// Esegue un controllo di consistenza dei valori del parametri. 
        /// Normalmente la funzione viene chiamata dall'interfaccia per evidenziare la presenza di dati errati.
        /// </summary>
        /// <param name="mode">Diversa modalità di controllo</param>
        /// <returns>Ritorna un csiCheck che indica se ci sono errori da segnalare</returns>
        public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }
        /// <summary>
        /// Ritorna i nomi dei parametri che possono essere modificati tramite la finestra modify
        /// </summary>
        /// <returns></returns>
        public override string[] getConfigurationParametersForModify() { return new[] { "Descrizione", "a", "n" }; }

        /// <summary>
        /// Rebuilds the command dictionary and maps the action number back to its key; returns true
        /// only when it ran calcola.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Matching by title rather than by number keeps this working whatever number
            // getCommands assigned.
            if (component.getCommandKey(getCommands(), action).Equals("Calcola"))
            {
                calcola();
                return true;
            }
            return false;
        }
        // End csiObject virtual function
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename))
                return false;
            FileInfo fInfo = new FileInfo(filename); _ = fInfo.Length;
            StreamReader sr = new StreamReader(filename);
            string line = sr.ReadLine();
            int cnt = 0;
            while (!Equals(line, null))
            {
                // The empty check must come first so that line[0] is never read on an empty
                // string.
                if (line.Equals("") || line[0] == '#')
                    line = sr.ReadLine();
                else
                {
                    // Empty pieces are dropped, so "a=62" gives two parts, while "a=" gives one
                    // and "a=1=2" gives three, and both are skipped.
                    string[] cmd = line.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (cmd.Length == 2)
                    {
                        string fieldName = cmd[0];
                        string val = cmd[1];
                        if (fieldName.Equals("Descrizione")) Descrizione = val;
                        else if (fieldName.Equals("a")) a = Convert.ToDouble(val);
                        else if (fieldName.Equals("n")) n = Convert.ToDouble(val);
                        else if (fieldName.Equals("_a")) _a = Convert.ToDouble(val);
                        else if (fieldName.Equals("_n")) _n = Convert.ToDouble(val);
                        else if (fieldName.Equals("to")) to = Convert.ToDouble(val);
                        else if (fieldName.Equals("a1")) a1 = Convert.ToDouble(val);
                        else if (fieldName.Equals("n1")) n1 = Convert.ToDouble(val);
                        else if (fieldName.Equals("Puppini")) Puppini = Convert.ToBoolean(val);
                        else if (fieldName.Equals("Fantoli")) Fantoli = Convert.ToBoolean(val);
                        else if (fieldName.Equals("__a")) __a = Convert.ToDouble(val);
                        else if (fieldName.Equals("b")) b = Convert.ToDouble(val);
                        else if (fieldName.Equals("m")) m = Convert.ToDouble(val);
                        else if (fieldName.Equals("Compartimento")) Compartimento = val;
                        else if (fieldName.Equals("ValoriVAPI")) ValoriVAPI = val;
                        // Counts every two-part line, including names that match none of the
                        // fields above.
                        cnt++;
                    }
                    // Advancing only after processing keeps the loop ending when ReadLine returns
                    // null at end of file.
                    line = sr.ReadLine();
                }
            }
            sr.Close();
            return true;
        }

        /// <summary>
        /// Writes this object's a and n into the static fields of LegPio, which are shared, so the
        /// last caller's values are the ones in effect.
        /// </summary>
        public void setLegPio()
        {
            LegPio.a = a;
            LegPio.n = n;
        }
        /// <summary>
        /// Calls setLegPio first so that LegPio.getI uses this object's one-segment parameters for
        /// duration t.
        /// </summary>
        public double getIp(double t)
        {
            setLegPio(); return LegPio.getI(t);
        }
        /// <summary>
        /// Any change to Descrizione invalidates the calculation; a change to a or n does so only
        /// when the law is the first type in the current list.
        /// </summary>
        public override bool invalidateCalc(string name)
        {
            if (name.existsString("Descrizione")) return true;
            // existsString is checked against the list "a;n", so here only the one-segment
            // parameters count.
            if (Descrizione.Equals(_ListofTipoLeggePioggia[0]) &&
                name.existsString("a;n")) return true;
            return false;
        }
        /// <summary>
        /// Clears component.bCalculate when the named change invalidates results; always returns
        /// true.
        /// </summary>
        public override bool recalc(string name)
        {
            if (component.bCalculate && invalidateCalc(name)) component.bCalculate = false;
            return true;
        }
        /// <summary>
        /// Does nothing, and shows no message, when the station exists but has no rainfall data
        /// objects; a missing station shows a message instead.
        /// </summary>
        public void calcola()
        {
            // Aggiorna la curva
            csiObject staz = component.getObject(CSIDB.stazionePioggia, "Nome", this.Stazione);
            // The station is found by matching its "Nome" field to Stazione, and its data objects
            // by their "Stazione" field.
            if (staz != null)
            {
                csiObject[] dati = component.getObjects(CSIDB.datoPioggia, "Stazione", this.Stazione);
                // Each data object contributes one year: h1, h3, h6, h12 and h24 plus the 15, 30,
                // 45 and 60 minute values, all passed to addAnno in that order.
                if (dati != null && dati.Length > 0)
                {
                    LegPio.Stazione stazione = new LegPio.Stazione(this.Stazione, staz.getVarD("quota"));
                    foreach (csiObject dat in dati)
                        stazione.addAnno(dat.getVarI("anno"), dat.getVarD("h1"), dat.getVarD("h3"), dat.getVarD("h6"), dat.getVarD("h12"), dat.getVarD("h24"),
                            dat.getVarD("h15m"), dat.getVarD("h30m"), dat.getVarD("h45m"), dat.getVarD("h60m"));
                    // This local array shadows the tp property; it holds the five return periods
                    // in the order T1..T5 that fill Kt[0]..Kt[4].
                    double[] tp = { T1, T2, T3, T4, T5 };
                    try
                    {
                        // If the main calculation throws, the user is told and the method returns
                        // before any Kt or a, n value is written.
                        stazione.Calculate(tp);
                    }
                    catch (Exception) { csiActionCommand.ShowMessage(component, this, "Impossibile elaborare la legge"); return; }
                    // Failures of the sub-hourly calculation are ignored, so the Kt values still
                    // come from the main calculation.
                    try { stazione.Calculate_min(tp); } catch (Exception) { }
                    // Kt1..Kt5 have no setters, so they can only be written through setVar here.
                    setVar("Kt1", stazione.Kt[0]);
                    setVar("Kt2", stazione.Kt[1]);
                    setVar("Kt3", stazione.Kt[2]);
                    setVar("Kt4", stazione.Kt[3]);
                    setVar("Kt5", stazione.Kt[4]);
                    csiProbabilitaPioggia _ppLP;
                    // The probability object is found by comparing its "T" field with the design
                    // period as text, e.g. T=20 matches "20".
                    if ((_ppLP = component.getObject(CSIDB.probabilitaPioggia, "T", (T).ToString()) as csiProbabilitaPioggia) != null)
                    {
                        // a and n are stored rounded to two decimals, e.g. 0.4567 becomes 0.46;
                        // Math.Round(double, int) rounds midpoints to even.
                        setVar("a", Math.Round(_ppLP.a, 2));
                        setVar("n", Math.Round(_ppLP.n, 2));
                    }
                }
            }
            else
                csiActionCommand.ShowMessage(component, this, "Stazione di pioggia non assegnata");
        }

        #region Chart
        /// <summary>
        /// Names the two chart axes, duration t and depth h.
        /// </summary>
        public override string[] getChartList() { return new[] { "t", "h" }; }
        /// <summary>
        /// Returns only a title; no data points are added here.
        /// </summary>
        public override csiChartData getChartData(csiChartMode mode)
        {
            return new csiChartData() { Title = "Curva di probabilità pluviometrica" };
        }
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Stores the chosen law type, whose text is compared with the labels in getHideProperties;
        /// it defaults to the first entry of the current law list.
        /// </summary>
        [Description("Legge di pioggia"), Category(catParamIdrologici)]
        [TypeConverter(typeof(objStringConverter)), Refresh(true)]
        public string Descrizione
        {
            get { return getCheckString("Descrizione", _ListofTipoLeggePioggia[0]); }
            set { setVar("Descrizione", value); }
        }

        // I.1 curva a 1 tratto
        [SdM(uSdM.mm_h, uSdM.mm_h), Range("[0;300]")]
        [Description("Parametro a"), Category(catITratto)]
        public double a { get { return getVarD("a"); } set { setVarRange("a", value); } }

        /// <summary>
        /// Exponent of h=a*t^n, kept in [0;1] by its Range attribute.
        /// </summary>
        [Range("[0;1]")]
        [Description("Parametro n"), Category(catITratto)]
        public double n { get { return getVarD("n"); } set { setVarRange("n", value); } }

        // I.2 curva a 2 tratti
        [SdM(uSdM.mm_h, uSdM.mm_h), Range("[0;300]")]
        [DisplayName("a"), Description("Parametro a t>to"), Category(catIITratto)]
        public double _a { get { return getVarD("_a"); } set { setVarRange("_a", value); } }

        /// <summary>
        /// Exponent paired with _a; same [0;1] range as n.
        /// </summary>
        [Range("[0;1]")]
        [DisplayName("n"), Description("Parametro n t>to"), Category(catIITratto)]
        public double _n { get { return getVarD("_n"); } set { setVarRange("_n", value); } }

        /// <summary>
        /// Break duration between the two segments, in minutes within [0;60].
        /// </summary>
        [SdM(uSdM.min, uSdM.min), Range("[0;60]")]
        [DisplayName("To"), Description("Parametro to"), Category(catIITratto)]
        public double to { get { return getVarD("to"); } set { setVarRange("to", value); } }

        /// <summary>
        /// Second pair of coefficients for the two-segment law, stored independently of _a and _n.
        /// </summary>
        [SdM(uSdM.mm_h, uSdM.mm_h), Range("[0;300]")]
        [Description("Parametro a' t>to"), Category(catIITratto)]
        public double a1 { get { return getVarD("a1"); } set { setVarRange("a1", value); } }

        [Range("[0;1]")]
        [Description("Parametro n' t>to"), Category(catIITratto)]
        public double n1 { get { return getVarD("n1"); } set { setVarRange("n1", value); } }

        // II
        [Description("Considera l'effetto della riduzione dell'area proposta da Puppini su a,n"), Category(catOpzioni), TypeConverter(typeof(edsBooleanConverter))]
        public bool Puppini { get { return getVarB("Puppini"); } set { setVar("Puppini", value); } }

        /// <summary>
        /// Stored only as a flag here; its description scales n by 4/3, e.g. n=0.3 becomes 0.4.
        /// </summary>
        [Description("Considera la variazione di n proposta da Fantoli no=4/3n"), Category(catOpzioni), TypeConverter(typeof(edsBooleanConverter))]
        public bool Fantoli { get { return getVarB("Fantoli"); } set { setVar("Fantoli", value); } }

        /// <summary>
        /// Defaults to the first station name, and calcola uses it as the lookup key for the
        /// station and its data.
        /// </summary>
        [Description("Stazione di calcolo"), Category(catPro)]
        [TypeConverter(typeof(objStringConverter))]
        public string Stazione { get { return getCheckString("Stazione", _ListofStazioni[0]); } set { setVar("Stazione", value); } }

        /// <summary>
        /// Design return period, default 20, used by calcola to pick the probability object that
        /// supplies a and n.
        /// </summary>
        [Description("Periodo di ritorno di progetto"), Category(catPro)]
        public int T { get { return getCheckInt("T", 20); } set { setVarRange("T", value); } }

        /// <summary>
        /// T1..T5 default to 1, 20, 30, 50 and 100 and are passed in this order to the station
        /// calculation.
        /// </summary>
        [Description("1° Tempo di ritorno da calcolare"), Category(catPro)]
        public int T1 { get { return getCheckInt("T1", 1); } set { setVarRange("T1", value); } }

        [Description("2° Tempo di ritorno da calcolare"), Category(catPro)]
        public int T2 { get { return getCheckInt("T2", 20); } set { setVarRange("T2", value); } }

        [Description("3° Tempo di ritorno da calcolare"), Category(catPro)]
        public int T3 { get { return getCheckInt("T3", 30); } set { setVarRange("T3", value); } }

        [Description("4° Tempo di ritorno da calcolare"), Category(catPro)]
        public int T4 { get { return getCheckInt("T4", 50); } set { setVarRange("T4", value); } }

        [Description("5° Tempo di ritorno da calcolare"), Category(catPro)]
        public int T5 { get { return getCheckInt("T5", 100); } set { setVarRange("T5", value); } }

        /// <summary>
        /// Read-only in the grid and shown with four decimals; written only by calcola.
        /// </summary>
        [Description("Fattore di crescita n°1"), Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
        public double Kt1 { get { return getVarD("Kt1"); } }

        [Description("Fattore di crescita n°2"), Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
        public double Kt2 { get { return getVarD("Kt2"); } }

        [Description("Fattore di crescita n°3"), Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
        public double Kt3 { get { return getVarD("Kt3"); } }

        [Description("Fattore di crescita n°4"), Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
        public double Kt4 { get { return getVarD("Kt4"); } }

        [Description("Fattore di crescita n°5"), Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
        public double Kt5 { get { return getVarD("Kt5"); } }

        /// <summary>
        /// Parameters of i=a/(b+t)^m, set with setVar rather than setVarRange; e.g. a=600, b=10,
        /// m=1 and t=20 give 600/30=20.
        /// </summary>
        [SdM(uSdM.mm_h, uSdM.mm_h), Range("[0;300]")]
        [DisplayName("a"), Description("Parametro a"), Category(cat3P)]
        public double __a { get { return getVarD("__a"); } set { setVar("__a", value); } }

        [Description("Parametro b"), Category(cat3P)]
        public double b { get { return getVarD("b"); } set { setVar("b", value); } }

        [Description("Parametro m"), Category(cat3P)]
        public double m { get { return getVarD("m"); } set { setVar("m", value); } }

        /// <summary>
        /// Defaults to the first compartment in LegPio's list; its value also picks the parameter
        /// names and default values.
        /// </summary>
        [Description("Compartimento"), Category(catVAPI)]
        [TypeConverter(typeof(objStringConverter))]
        public string Compartimento {
            get { return getCheckString("Compartimento", LegPio._ListofCompartimenti[0]); }
            set
            {
                // The earlier value is read before overwriting so that a change can be detected.
                string prev = getVarS("Compartimento");
                setVar("Compartimento", value);
                // Only a real change resets ValoriVAPI to the compartment's defaults; setting the
                // same value again keeps values the user typed.
                if (!value.Equals(prev)) setVar("ValoriVAPI", LegPio.getVAPIDefaultValues(value));
            }
        }
        /// <summary>
        /// Computed on every read from the current compartment, then stored through setVarS, which
        /// also supplies the returned text.
        /// </summary>
        [DisplayName("Parametri"), Description("Parametri"), Category(catVAPI)]
        public string ParametriVAPI { get { return setVarS("ParametriVAPI", LegPio.getParametriVAPI(Compartimento)); } }
        /// <summary>
        /// Free text of semicolon-separated values, set either directly or by a change of
        /// Compartimento.
        /// </summary>
        [DisplayName("Valori"), Description("Valori dei parametri separati da ';'. Cfr.help"), Category(catVAPI)]
        public string ValoriVAPI { get { return getVarS("ValoriVAPI"); } set { setVar("ValoriVAPI", value); } }

        /// <summary>
        /// Rainfall shape for simulation, one of the three entries of _ListofTipoFormaPioggia.
        /// </summary>
        [DisplayName("Forma della pioggia"), Description("Forma della pioggia"), Category(catSimul)]
        [TypeConverter(typeof(objStringConverter))]
        public string formap { get { return getCheckString("formap", _ListofTipoFormaPioggia[0]); } set { setVar("formap", value); } }
        /// <summary>
        /// tp and dp are text in hh:mm form; init resets them when blank or containing a decimal
        /// point.
        /// </summary>
        [DisplayName("Durata della pioggia"), Description("Durata della pioggia del formato hh:mm"), Category(catSimul)]
        public string tp { get { return getVarS("tp"); } set { setVar("tp", value); } }
        [DisplayName("Passo della pioggia"), Description("Passo della pioggia del formato hh:mm"), Category(catSimul)]
        public string dp { get { return getVarS("dp"); } set { setVar("dp", value); } }
        #endregion

        #region print
        /// <summary>
        /// Only index 1 has a print routine; any other index shows an error naming the template
        /// path, and the method always returns an empty string.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            // Drops the first character of the model extension, so ".fgn" gives
            // "fgn\object.Template.1.docx" under the output path.
            string model = component.getOutputPath() + component.getModelExt().Substring(1) + "\\object.Template." + index + ".docx";
            // Stampa la relazione
            csiActionCommand actionCommand = new csiActionCommand(component, this);
            // PrintProcess receives printRelazioneLeggePioggia as a callback along with the
            // template path and mode.
            if (index == 1) actionCommand.PrintProcess(title, printRelazioneLeggePioggia, model, mode);
            else csiActionCommand.ShowMessage(component, this, "Impossibile creare il template: " + model);
            return "";
        }
        /// <summary>
        /// Fills the template for the law object at index 1, not necessarily this instance, and
        /// returns the path of the produced file or an empty string on failure.
        /// </summary>
        public string printRelazioneLeggePioggia(string template, int mode)
        {
            // Without a law object, or without its station, no document is produced.
            csiLeggePioggia o = component.getObject(CSIDB.leggePioggia, 1) as csiLeggePioggia;
            if (Equals(o, null)) return "";
            csiStazionePioggia staz = component.getObject(CSIDB.stazionePioggia, "Nome", o.Stazione) as csiStazionePioggia;
            // The station becomes the current station object before the template is processed.
            if (!Equals(staz, null)) component.setCurrentObject(CSIDB.stazionePioggia, staz.index);
            else
            {
                csiActionCommand.ShowMessage(component, this, "La legge di pioggia non ha una stazione di pioggia assegnata");
                return "";
            }
            csiPrintDocument print = new csiPrintDocument(component, "LeggePioggia", 1);
            // Mode 0 uses the view format (default pdf); any other mode uses the edit format
            // (default docx).
            if (mode == 0) print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            // The report name joins two parts of the active file name with ".Relazione legge di
            // pioggia." and the chosen extension.
            string output = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione legge di pioggia." + print.formatExt;

            // Conditional blocks are resolved before blocks and tables are expanded and text
            // converted; setProcess reports progress from 30 to 100 between the steps.
            print.open(template);
            print.setProcess(30);
            print.testConditionalBlocks();
            print.setProcess(50);
            print.expandBlocks();
            print.setProcess(60);
            print.expandTables(true);
            print.setProcess(80);
            print.convertText();
            print.trim();
            print.setProcess(100);
            print.close();
            // Restituisce il file temporaneo se c'è un errore nei permessi per creare il report definitico
            try { File.Copy(print.getOutput(), output, true); File.Delete(print.getOutput()); return output; } catch (Exception) { return print.getOutput(); }
        }
        #endregion

        #region objStringConverter
        /// <summary>
        /// Exclusive standard values turn these string properties into drop-downs limited to the
        /// listed entries.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            /// <summary>
            /// Because the list is exclusive, typed text outside it is not offered as a choice.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Descrizione"))
                    return new StandardValuesCollection(csiLeggePioggia._ListofTipoLeggePioggia);
                if (context.PropertyDescriptor.Name.Equals("Stazione"))
                    return new StandardValuesCollection(csiLeggePioggia._ListofStazioni);
                if (context.PropertyDescriptor.Name.Equals("Compartimento"))
                    return new StandardValuesCollection(LegPio._ListofCompartimenti);
                if (context.PropertyDescriptor.Name.Equals("formap"))
                    return new StandardValuesCollection(csiLeggePioggia._ListofTipoFormaPioggia);
                // Properties other than the four named above get no list.
                return null;
            }
        }
        #endregion
    }
    #endregion
}
