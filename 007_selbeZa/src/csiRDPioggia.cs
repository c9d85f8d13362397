/*
 * Defines a map object whose values all live in named variables reached through base-class
 * accessors such as getVarS, getVarD and setVar. The component's simulation flag and the Formato,
 * TipoLegPio and GenerazionePioggia values drive two things: which properties getHideProperties
 * hides in the editor, and which choices the nested converter offers. The option arrays are static
 * and shared by every instance, and init rewrites _ListofFormato and _ListofSeriePioggia on each
 * call. Placement and drawing convert between view coordinates and stored X/Y, and the circle
 * shape is drawn only when the static bDraw flag is set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiRDPioggia : csiObject
    {
        /// <summary>
        /// Static option list shared by all instances and read by the converter; TipoSorgente falls
        /// back to element 0 when unset.
        /// </summary>
        public static string[] _ListofDataSourceType = new string[] { "Time series", "Legge di pioggia", "file" };
        public static string[] _ListofTipoFormaPioggia = new string[] { "uniforme", "triangolare", "chicago" };
        /// <summary>
        /// This is only the starting value: every init call replaces this static array for all
        /// instances, so the last object initialised decides the Formato choices everyone sees.
        /// </summary>
        public static string[] _ListofFormato = new string[] { "Legge di pioggia", "Intensità", "Volume", "Cumulato" };
        /// <summary>
        /// Static switch, false unless set elsewhere; while false, getShape2D returns a shape with
        /// a link and tooltip but no circle.
        /// </summary>
        public static bool bDraw = false;
        public static string[] _ListofGenerazionePioggia = new string[] { "automatica", "timeseries" };
        /// <summary>
        /// Single placeholder entry that init replaces in simulation mode; SeriePioggia falls back
        /// to element 0 when unset.
        /// </summary>
        public static string[] _ListofSeriePioggia = new string[] { "(non assegnato)" };

        /// <summary>
        /// Category names used by the property attributes below to group properties in the editor.
        /// </summary>
        private const string catGenerale = "A) Generale";
        private const string catParametri = "B) Parametri";
        private const string catParamIdrologici = "I) Parametri idrologici";
        private const string catITratto = "I.1) Legge monomia ad un tratto h=a*t^n";
        private const string catIITratto = "I.2) Legge monomia a due tratti t<=to e t>to";
        private const string cat3P = "I.3) Legge a tre parametri i=a/(b+t)^m";
        private const string catVAPI = "I.4) Regionalizzazione VAPI";
        private const string catOpzioni = "O) Opzioni";
        private const string catPro = "P) Legge di probabilità pluviometrica";
        private const string catSimul = "S) Simulazione";

        /// <summary>
        /// Skips init, so the static lists are not refreshed; add uses this before creating the
        /// data row and setting defaults.
        /// </summary>
        public csiRDPioggia(csiComponent component) : base(component)
        {
        }

        /// <summary>
        /// Runs init, which also rewrites the shared static lists.
        /// </summary>
        public csiRDPioggia(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// The bInit flag lets the caller skip init and its rewrite of the static lists.
        /// </summary>
        public csiRDPioggia(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        /// <summary>
        /// Base defaults first, then a generated Nome from getNextName, so a new object never
        /// starts with an empty name.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Nome = component.getNextName(csiType(), "Nome");
        }

        /// <summary>
        /// Precondition: component must be a csiRetiDeflusso, because cc from the as cast is used
        /// without a null check.
        /// </summary>
        public override void init()
        {
            base.init();
            csiRetiDeflusso cc = component as csiRetiDeflusso;
            // Simulation mode offers all four formats; otherwise only "Legge di pioggia" remains,
            // which also becomes Formato's fallback value.
            if (cc.IsSimulation())
            {
                _ListofFormato = new string[] { "Legge di pioggia", "Intensità", "Volume", "Cumulato" };
                // The current array is passed in and the result replaces the static list, which
                // SeriePioggia and the converter then read.
                _ListofSeriePioggia = component.fillStringList(_ListofSeriePioggia, 1015);
            }
            else
            {
                _ListofFormato = new string[] { "Legge di pioggia" };
            }
        }

        public override string objectName()
        {
            return "RDPioggia";
        }

        public override string objectListName()
        {
            return "Stazioni Pioggia";
        }

        public override int csiType()
        {
            return (int)csiComponent.csiType.RDPIOGGIA;
        }

        public override int getIcon(int mode)
        {
            return (int)iconID.PIOGGIA;
        }

        public override string getName()
        {
            return Nome;
        }

        public override string getPropKeyName()
        {
            return "Nome";
        }

        public override string getTooltip(csiDrawMode mode)
        {
            // Tooltip is objectGoodName() plus "." plus Nome.
            return objectGoodName() + "." + Nome;
        }

        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate check runs only on insert and comes before the empty check, so an
            // empty name already present reports "Nome già presente".
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
            {
                return csiCheck.getFalse("Nome già presente");
            }
            // An empty Nome fails in every mode.
            if (Nome.Equals(""))
            {
                return csiCheck.getFalse("Nome mancante");
            }
            return csiCheck.getTrue();
        }

        #region Find
        /// <summary>
        /// For "SerieTemporale", returns the selected series name, or "" when nothing is chosen, which
        /// clears the field. Any other variable keeps its incoming value.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("SerieTemporale"))
            {
                // A null result means nothing was chosen, and find then returns "".
                csiRDTimeSeries ts = (csiRDTimeSeries)csiActionCommand.SelectByListEditor(component, this, "Seleziona una time serie:", (int)GestioneRete.csiIDModello.RDTimeSeries, "", true);
                if (ts != null)
                {
                    return ts.Nome;
                }
                return "";
            }

            return value;
        }

        /// <summary>
        /// Starts from the base class's hidden names and adds more based on current state; a name
        /// can appear more than once in the result.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> nProps = new List<string>(base.getHideProperties());
            csiRetiDeflusso cc = component as csiRetiDeflusso;
            bool bSimul = cc.IsSimulation();

            // Example: Formato "Legge di pioggia", TipoLegPio "vapi", no simulation: hides
            // TipoSorgente, SerieTemporale, formap/tp/dp, the monomial and three-parameter fields,
            // Stazione and T..Kt5, leaving Compartimento, ParametriVAPI, ValoriVAPI, Puppini and
            // Fantoli visible.
            if (Formato == "Legge di pioggia")
            {
                nProps.AddRange(new string[] { "TipoSorgente", "SerieTemporale" });
                if (bSimul == false)
                {
                    nProps.AddRange(new string[] { "formap", "tp", "dp" });
                }

                // Each test hides the parameters of every law except the selected one; the
                // comparisons are exact, case-sensitive string matches against these literals.
                if (TipoLegPio.Equals("monomia ad un tratto") == false)
                {
                    nProps.Add("a");
                    nProps.Add("n");
                }
                if (TipoLegPio.Equals("monomia a due tratti") == false)
                {
                    nProps.Add("_a");
                    nProps.Add("_n");
                    nProps.Add("a1");
                    nProps.Add("n1");
                    nProps.Add("to");
                }
                if (TipoLegPio.Equals("a tre parametri") == false)
                {
                    nProps.Add("__a");
                    nProps.Add("b");
                    nProps.Add("m");
                }
                if (TipoLegPio.Equals("vapi") == false)
                {
                    nProps.Add("Compartimento");
                    nProps.Add("ParametriVAPI");
                    nProps.Add("ValoriVAPI");
                }
                // Within this format, the return periods and growth factors are always hidden.
                nProps.AddRange(new string[] { "Stazione", "T", "T1", "T2", "T3", "T4", "T5", "Kt1", "Kt2", "Kt3", "Kt4", "Kt5" });
            }
            else
            {
                // Any format other than "Legge di pioggia" hides every law parameter and the shape
                // fields.
                nProps.AddRange(new string[] { "TipoLegPio", "a", "n", "_a", "_n", "to", "a1", "n1", "Puppini", "Fantoli",
                    "T", "T1", "T2", "T3", "T4", "T5", "Kt1", "Kt2", "Kt3", "Kt4", "Kt5",
                    "__a", "b", "m", "Compartimento", "ParametriVAPI", "ValoriVAPI", "formap", "tp", "dp" });
            }
            // In simulation, "automatica" hides the series choice; any other GenerazionePioggia
            // value hides the shape fields instead.
            if (bSimul == true)
            {
                if (GenerazionePioggia == "automatica")
                {
                    nProps.AddRange(new string[] { "SeriePioggia" });
                }
                else
                {
                    nProps.AddRange(new string[] { "formap", "tp", "dp" });
                }
            }
            return nProps.ToArray();
        }
        #endregion

        #region Metodi
        /// <summary>
        /// Builds without init, creates the data row, applies defaults, then sets Nome; if the Nome
        /// setter rejects the name as a duplicate key, the name generated by setDefault stays.
        /// </summary>
        public static csiRDPioggia add(csiComponent component, string Nome)
        {
            csiRDPioggia pioggia = new csiRDPioggia(component);
            pioggia.createDataRow();
            pioggia.setDefault();
            pioggia.Nome = Nome;
            component.addNewObject(pioggia);
            return pioggia;
        }

        /// <summary>
        /// Reuses the component's object 0 of this type, re-creates its row and defaults, and wraps
        /// it in a NEW command for the view.
        /// </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            csiActionCommand cc = new csiActionCommand();
            cc.cmd = (int)eAction.NEW;
            cc.target = req.view;
            cc.csiObj = component.getObject(csiType(), 0);
            cc.csiObj.createDataRow();
            cc.csiObj.setDefault();
            cc.ot_type = csiType();
            cc.component = component;
            // A non-null result from switchCommand makes this return false; null gives true.
            if (component.switchCommand(req.view, cc) != null)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region csiDraw

        /// <summary>
        /// Stores the offset from the reference point divided by 100; e.g. X=1250 and rif.x=250
        /// store this.X=10.
        /// </summary>
        public bool setLocation(csiDrawMode mode, double X, double Y, double Z)
        {
            csiObject mdo = component.getDrawObject(mode.view);
            csiRifInfo rif = null;
            // TEMPORARY mode and a null reference leave X/Y unchanged, yet the method still
            // returns true.
            if (mode.drawmode != csiDrawMode.TEMPORARY)
            {
                rif = getRif(mdo);
                if (rif != null)
                {
                    this.X = (X - rif.x) / 100;
                    this.Y = (Y - rif.y) / 100;
                }
            }
            return true;
        }

        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            csiShape2D shape = new csiShape2D(this);
            shape.setLink(csiType(), ID);
            shape.setTooltip(getTooltip(mode));
            if (bDraw == true)
            {
                // Circle of radius 10 centred on the stored X/Y, in fuchsia, labelled with the
                // tooltip.
                shape.addCircle(X, Y, 10, PenStyle.solid, getTooltip(mode), csiColor.fucsia);
            }

            return shape;
        }

        /// <summary>
        /// Switches to this object's layer, draws references, draws the shape only on REDRAW, then
        /// restores the previous layer.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            csiObject mdo = component.getDrawObject(mode.view);

            IEdsDrawView view = mode.view;
            view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string oldLayer = view.changeLayer(getLayerName(mode));

            component.drawReferences(mode, getLink());
            if (mode.drawmode == csiDrawMode.REDRAW)
            {
                csiRifInfo rif = getRif(mdo);
                csiShape2D s = getShape2D(mode, rif);
                if (s != null)
                {
                    s.draw(mode.cadView());
                }
            }
            view.changeLayer(oldLayer);
        }
        #endregion

        #region Commands
        /// <summary>
        /// Extends the base command set, or an empty one if the base returns null, with an
        /// "Aggiorna" entry keyed by its title.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (cmds == null)
            {
                cmds = new Dictionary<string, csiActionCommand>();
            }
            csiActionCommand cc = new csiActionCommand(component, this);

            cc = new csiActionCommand(component, this);
            cc.cmd = (int)eAction.ECHO;
            cc.cmd_cad = (int)eCADClickAction.CADCLICK_2D;
            cc.ot_type = csiType();
            cc.objID = ID;
            cc.title = "Aggiorna";
            cc.icon = (int)iconID.OPZIONI;
            cc.bCADView = true;
            cc.bDataEditView = true;
            cc.drawmode = csiDrawMode.BITMAP;
            // Dictionary.Add throws ArgumentException if the base set already holds an "Aggiorna"
            // key.
            cmds.Add(cc.title, cc);

            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string nA = component.getCommandKey(getCommands(), action);
            // Every action is passed to the base implementation unchanged.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion
        #region Proprieta
        [Description("Nome")]
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set
            {
                // A name rejected by checkPrimaryKey is not stored; showPrimaryKey is called
                // instead.
                if (checkPrimaryKey("Nome", value))
                {
                    setVar("Nome", value);
                }
                else
                {
                    showPrimaryKey("Nome");
                }
            }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("X")]
        [Description("Coordinata X")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double X
        {
            // Holds the reduced value written by setLocation, i.e. view offset divided by 100.
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }

        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Y")]
        [Description("Coordinata Y")]
        [Category(catGenerale)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Descrizione")]
        [Category(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Tag")]
        [Category(catGenerale)]
        public string Tag
        {
            get { return getVarS("Tag"); }
            set { setVar("Tag", value); }
        }

        [DisplayName("Formato")]
        [Description("Formato dei dati di pioggia")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Formato
        {
            // Falls back to element 0 of the current static list, which init may have changed.
            get { return getCheckString("Formato", _ListofFormato[0]); }
            set { setVar("Formato", value); }
        }

        [DisplayName("Tipo di sorgente dati")]
        [Description("Tipo di sorgente dati")]
        [Category(catParametri)]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoSorgente
        {
            get { return getCheckString("TipoSorgente", _ListofDataSourceType[0]); }
            set { setVar("TipoSorgente", value); }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Serie temporale")]
        [Description("Punta ad una serie temporale memorizzata")]
        [Category(catParametri)]
        public string SerieTemporale
        {
            get { return getVarS("SerieTemporale"); }
            set { setVar("SerieTemporale", value); }
        }

        [DisplayName("Tipo legge")]
        [Description("Tipo di legge di pioggia")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string TipoLegPio
        {
            // The default comes from LegPio's list, while getHideProperties compares against fixed
            // literals such as "vapi".
            get { return getCheckString("TipoLegPio", LegPio._ListofTipoLeggePioggia[0]); }
            set { setVar("TipoLegPio", value); }
        }

        #region Legge monomia ad un tratto
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Range("[0;300]")]
        [Description("Parametro a")]
        [Category(catITratto)]
        public double a
        {
            get { return getVarD("a"); }
            // Uses setVarRange, as do the other monomial parameters and T..T5; __a, b and m below
            // use plain setVar.
            set { setVarRange("a", value); }
        }

        [Range("[0;1]")]
        [Description("Parametro n")]
        [Category(catITratto)]
        public double n
        {
            get { return getVarD("n"); }
            set { setVarRange("n", value); }
        }
        #endregion

        #region Legge bimonomia
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Range("[0;300]")]
        [DisplayName("a")]
        [Description("Parametro a t>to")]
        [Category(catIITratto)]
        public double _a
        {
            get { return getVarD("_a"); }
            set { setVarRange("_a", value); }
        }

        [Range("[0;1]")]
        [DisplayName("n")]
        [Description("Parametro n t>to")]
        [Category(catIITratto)]
        public double _n
        {
            get { return getVarD("_n"); }
            set { setVarRange("_n", value); }
        }

        [SdM(uSdM.min, uSdM.min)]
        [Range("[0;60]")]
        [DisplayName("To")]
        [Description("Parametro to")]
        [Category(catIITratto)]
        public double to
        {
            get { return getVarD("to"); }
            set { setVarRange("to", value); }
        }

        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Range("[0;300]")]
        [Description("Parametro a' t>to")]
        [Category(catIITratto)]
        public double a1
        {
            get { return getVarD("a1"); }
            set { setVarRange("a1", value); }
        }

        [Range("[0;1]")]
        [Description("Parametro n' t>to")]
        [Category(catIITratto)]
        public double n1
        {
            get { return getVarD("n1"); }
            set { setVarRange("n1", value); }
        }
        #endregion
        #region Legge opzioni
        /// <summary>
        /// Option flag; it stays visible only under "Legge di pioggia", since the other format
        /// hides it.
        /// </summary>
        [Description("Considera l'effetto della riduzione dell'area proposta da Puppini su a,n")]
        [Category(catOpzioni)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Puppini
        {
            get { return getVarB("Puppini"); }
            set { setVar("Puppini", value); }
        }

        [Description("Considera la variazione di n proposta da Fantoli no=4/3n")]
        [Category(catOpzioni)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Fantoli
        {
            get { return getVarB("Fantoli"); }
            set { setVar("Fantoli", value); }
        }
        #endregion
        #region Legge pluviometrica

        [Description("Periodo di ritorno di progetto")]
        [Category(catPro)]
        public int T
        {
            // Falls back to 20 when unset; T1..T5 fall back to 1, 20, 30, 50 and 100.
            get { return getCheckInt("T", 20); }
            set { setVarRange("T", value); }
        }

        [Description("1° Tempo di ritorno da calcolare")]
        [Category(catPro)]
        public int T1
        {
            get { return getCheckInt("T1", 1); }
            set { setVarRange("T1", value); }
        }

        [Description("2° Tempo di ritorno da calcolare")]
        [Category(catPro)]
        public int T2
        {
            get { return getCheckInt("T2", 20); }
            set { setVarRange("T2", value); }
        }

        [Description("3° Tempo di ritorno da calcolare")]
        [Category(catPro)]
        public int T3
        {
            get { return getCheckInt("T3", 30); }
            set { setVarRange("T3", value); }
        }

        [Description("4° Tempo di ritorno da calcolare")]
        [Category(catPro)]
        public int T4
        {
            get { return getCheckInt("T4", 50); }
            set { setVarRange("T4", value); }
        }

        [Description("5° Tempo di ritorno da calcolare")]
        [Category(catPro)]
        public int T5
        {
            get { return getCheckInt("T5", 100); }
            set { setVarRange("T5", value); }
        }

        [Description("Fattore di crescita n°1")]
        [Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Kt1
        {
            // No setter, so this class never writes Kt1..Kt5; they only read whatever is stored
            // under those names.
            get { return getVarD("Kt1"); }
        }

        [Description("Fattore di crescita n°2")]
        [Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Kt2
        {
            get { return getVarD("Kt2"); }
        }

        [Description("Fattore di crescita n°3")]
        [Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Kt3
        {
            get { return getVarD("Kt3"); }
        }

        [Description("Fattore di crescita n°4")]
        [Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Kt4
        {
            get { return getVarD("Kt4"); }
        }

        [Description("Fattore di crescita n°5")]
        [Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Kt5
        {
            get { return getVarD("Kt5"); }
        }
        #endregion
        #region Legge a tre parametri
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Range("[0;300]")]
        [DisplayName("a")]
        [Description("Parametro a")]
        [Category(cat3P)]
        public double __a
        {
            get { return getVarD("__a"); }
            // Stored with setVar, unlike a and _a, even though it carries the same Range
            // attribute.
            set { setVar("__a", value); }
        }

        [Description("Parametro b")]
        [Category(cat3P)]
        public double b
        {
            get { return getVarD("b"); }
            set { setVar("b", value); }
        }

        [Description("Parametro m")]
        [Category(cat3P)]
        public double m
        {
            get { return getVarD("m"); }
            set { setVar("m", value); }
        }
        #endregion
        #region VAPI
        [Description("Compartimento")]
        [Category(catVAPI)]
        [TypeConverter(typeof(objStringConverter))]
        public string Compartimento
        {
            get { return getCheckString("Compartimento", LegPio._ListofCompartimenti[0]); }
            set
            {
                // Keeps the previous value so ValoriVAPI is reset to LegPio defaults only when the
                // selection actually changes; choosing the same value again keeps edited values.
                string none = getVarS("Compartimento");
                setVar("Compartimento", value);
                if (value.Equals(none) == false)
                {
                    setVar("ValoriVAPI", LegPio.getVAPIDefaultValues(value));
                }
            }
        }

        [DisplayName("Parametri")]
        [Description("Parametri")]
        [Category(catVAPI)]
        public string ParametriVAPI
        {
            // Read-only: passes LegPio's parameter text for the current Compartimento to setVarS
            // and returns its result.
            get { return setVarS("ParametriVAPI", LegPio.getParametriVAPI(Compartimento)); }
        }

        [DisplayName("Valori")]
        [Description("Valori dei parametri separati da ';'. Cfr.help")]
        [Category(catVAPI)]
        public string ValoriVAPI
        {
            get { return getVarS("ValoriVAPI"); }
            set { setVar("ValoriVAPI", value); }
        }
        #endregion
        #region simulazione
        [DisplayName("Generazione pioggia")]
        [Description("Modalità di generazione dati pioggia")]
        [Category(catSimul)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string GenerazionePioggia
        {
            // Falls back to "automatica"; the Refresh attribute accompanies it because
            // getHideProperties depends on this value.
            get { return getCheckString("GenerazionePioggia", _ListofGenerazionePioggia[0]); }
            set { setVar("GenerazionePioggia", value); }
        }

        [DisplayName("Ietogramma pioggia")]
        [Description("Ietogramma pioggia")]
        [Category(catSimul)]
        [TypeConverter(typeof(objStringConverter))]
        public string SeriePioggia
        {
            // Returns "" when the static list is null; otherwise falls back to its first entry.
            get { return (_ListofSeriePioggia != null) ? getCheckString("SeriePioggia", _ListofSeriePioggia[0]) : ""; }
            set { setVar("SeriePioggia", value); }
        }


        [DisplayName("Forma della pioggia")]
        [Description("Forma della pioggia")]
        [Category(catSimul)]
        [TypeConverter(typeof(objStringConverter))]
        public string formap
        {
            // Falls back to "uniforme".
            get { return getCheckString("formap", _ListofTipoFormaPioggia[0]); }
            set { setVar("formap", value); }
        }

        [DisplayName("Durata della pioggia")]
        [Description("Durata della pioggia del formato hh:mm")]
        [Category(catSimul)]
        public string tp
        {
            // Stored as raw text; the hh:mm format is not checked here.
            get { return getVarS("tp"); }
            set { setVar("tp", value); }
        }

        [DisplayName("Passo della pioggia")]
        [Description("Passo della pioggia del formato hh:mm")]
        [Category(catSimul)]
        public string dp
        {
            // Stored as raw text, like tp, with no hh:mm check here.
            get { return getVarS("dp"); }
            set { setVar("dp", value); }
        }

        #endregion

        #endregion
        // ************************** INNER CLASSES

        #region converter
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Supported and exclusive together make the editor show a drop-down that accepts only
            /// listed values.
            /// </summary>
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Picks the list by property name, reading the static arrays at call time so
                // changes made by init show up; any other name gets null.
                if (context.PropertyDescriptor.Name.Equals("Formato"))
                {
                    return new StandardValuesCollection(csiRDPioggia._ListofFormato);
                }
                if (context.PropertyDescriptor.Name.Equals("TipoSorgente"))
                {
                    return new StandardValuesCollection(csiRDPioggia._ListofDataSourceType);
                }
                if (context.PropertyDescriptor.Name.Equals("TipoLegPio"))
                {
                    return new StandardValuesCollection(LegPio._ListofTipoLeggePioggia);
                }
                if (context.PropertyDescriptor.Name.Equals("formap"))
                {
                    return new StandardValuesCollection(csiRDPioggia._ListofTipoFormaPioggia);
                }
                if (context.PropertyDescriptor.Name.Equals("GenerazionePioggia"))
                {
                    return new StandardValuesCollection(_ListofGenerazionePioggia);
                }
                if (context.PropertyDescriptor.Name.Equals("SeriePioggia"))
                {
                    return new StandardValuesCollection(_ListofSeriePioggia);
                }
                return null;
            }
        }
        #endregion
    }
}
