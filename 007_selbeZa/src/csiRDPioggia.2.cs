/*
 * Implements a csiObject of type 1003 whose values live in the component's data row and are read
 * and written through getVar/setVar-style accessors behind attributed properties. init picks which
 * Formato choices exist, depending on whether the owning csiRetiDeflusso is in simulation mode,
 * and refills the series list from the component's type-1015 objects. getHideProperties then
 * decides which properties are shown, from Formato, TipoLegPio, simulation mode and
 * GenerazionePioggia, while the nested objStringConverter feeds the dropdowns from the static
 * lists. Those lists are static, so an init on any instance changes the choices every instance
 * sees. draw switches layer, draws linked references and, in drawmode 0, renders the shape built
 * by getShape2D.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiRDPioggia : csiObject
    {
        /// <summary>
        /// Static choice lists shared by all instances and served to the dropdowns by
        /// objStringConverter. Getters such as TipoSorgente fall back to entry [0] when nothing
        /// valid is stored.
        /// </summary>
        public static string[] _ListofDataSourceType = new string[] { "Time series", "Legge di pioggia", "file" };
        /// <summary>
        /// Choices for formap; "uniforme" is its fallback default.
        /// </summary>
        public static string[] _ListofTipoFormaPioggia = new string[] { "uniforme", "triangolare", "chicago" };

        /// <summary>
        /// Reassigned by init, so its content reflects the mode of the component that last ran
        /// init. Entry [0] is "Legge di pioggia" in both branches, so the Formato default never
        /// changes.
        /// </summary>
        public static string[] _ListofFormato = new string[] { "Legge di pioggia", "Intensità", "Volume", "Cumulato" };
        /// <summary>
        /// Static switch for all instances: while false, getShape2D still returns a linked shape
        /// with a tooltip but adds no circle, so nothing visible is drawn.
        /// </summary>
        public static bool bDraw = false;


        //categorie proprietà
        private const string catGenerale = "A) Generale";
        /// <summary>
        /// Category names shown with the properties; getHideProperties decides which of these
        /// groups actually appear.
        /// </summary>
        private const string catParametri = "B) Parametri";
        private const string catParamIdrologici = "I) Parametri idrologici";
        /// <summary>
        /// The I.1 to I.4 groups each match one TipoLegPio value tested in getHideProperties, which
        /// shows only the group of the selected law.
        /// </summary>
        private const string catITratto = "I.1) Legge monomia ad un tratto h=a*t^n";
        private const string catIITratto = "I.2) Legge monomia a due tratti t<=to e t>to";
        private const string cat3P = "I.3) Legge a tre parametri i=a/(b+t)^m";
        private const string catVAPI = "I.4) Regionalizzazione VAPI";
        private const string catOpzioni = "O) Opzioni";
        private const string catPro = "P) Legge di probabilità pluviometrica";
        private const string catSimul = "S) Simulazione";
        #region Costruttori
        /// <summary>
        /// Does not call init, so the static lists are left as they are; add uses this constructor
        /// and then sets up the row itself.
        /// </summary>
        public csiRDPioggia(csiComponent component) : base(component)
        {
        }
        /// <summary>
        /// Always runs init after the base constructor, refreshing the shared lists.
        /// </summary>
        public csiRDPioggia(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Same as the previous constructor, but init runs only when bInit is true.
        /// </summary>
        public csiRDPioggia(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// impone agli attributi i valori di default
        /// </summary>
        public override void setDefault()
        {
            // Base defaults come first; then Nome gets a name generated by the component for type
            // 1003, so a new object does not start with an empty Nome, which getCheck rejects.
            base.setDefault();

            //imposta un nuovo nome compresso all'oggetto
            Nome = component.getNextName(csiType(), "Nome", "");
        }

        /// <summary>
        /// Inizializza codifiche
        /// </summary>
        public override void init()
        {
            base.init();
            // component must be a csiRetiDeflusso: the as-cast yields null for any other type and
            // the IsSimulation call then throws.
            if ((component as csiRetiDeflusso).IsSimulation())
            {
                // In simulation all four data formats are offered.
                _ListofFormato = new string[] { "Legge di pioggia", "Intensità", "Volume", "Cumulato" };
                // Rebuilds the series choices from the Nome values of the component's type-1015
                // objects, the same type find offers for selection.
                _ListofSeriePioggia = component.fillStringList(_ListofSeriePioggia, 1015, "Nome", true);
            }
            else
                _ListofFormato = new string[] { "Legge di pioggia" };

        }
        #endregion

        #region Set/Get

        /// <summary>
        /// Restituisce il nome dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override string objectName() { return "RDPioggia"; }

        /// <summary>
        /// Restituisce la lista degli oggetti
        /// </summary>
        /// <returns></returns>
        public override string objectListName() { return "Stazioni Pioggia"; }
        /// <summary>
        /// Restituisce il tipo dell'oggetto csiRDPioggia
        /// </summary>
        /// <returns></returns>
        public override int csiType() { return 1003; }

        /// <summary>
        /// Restituisce l'indice dell'icona dell'oggetto csiRDPioggia
        /// </summary>
        /// <returns></returns>
        public override int getIcon(int mode) { return 1180; }

        /// <summary>
        /// Restituisce il nome dell'oggetto csiRDPioggia (Nome)
        /// </summary>
        public override string getName()
        {
            // Nome is also the primary key, as getPropKeyName reports.
            return Nome;
        }

        /// <summary>
        /// Restituisce il nome della chiave primaria
        /// </summary>
        /// <returns></returns>
        public override string getPropKeyName()
        {
            // Must match the property guarded by checkPrimaryKey in the Nome setter.
            return "Nome";
        }
        #endregion

        /// <summary>
        /// Restituisce un tooltip sul mode
        /// </summary>
        public override string getTooltip(csiDrawMode mode)
        {
            //scrive la stringa des
            string tooltip = objectGoodName() + "." + Nome;
            // For Nome "P1" the result is objectGoodName() followed by ".P1"; getShape2D reuses
            // this text for both the shape and the circle.
            return tooltip;
        }
        public override csiCheck getCheck(checkMode mode)
        {
            // The duplicate check runs only in insert mode and counts existing type-1003 rows with
            // the same Nome. In any other mode only an empty Nome fails.
            if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Nome", Nome) > 0)
                return csiCheck.getFalse("Nome già presente");
            else if (Nome.Equals(""))
                return csiCheck.getFalse("Nome mancante");
            else
                return csiCheck.getTrue();
        }

        /// <summary>
        /// Called by the editor to look up a value by variable name.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            switch (varname)
            {
                case "TimeSerie":
                    // Opens a list editor over type-1015 objects and casts the choice to
                    // csiRDTimeSeries; the chosen Nome is returned, or "" when the selection is
                    // cancelled.
                    csiRDTimeSeries ts = (csiRDTimeSeries)csiActionCommand.SelectByListEditor(component, this, "Seleziona una time serie:", 1015, "", true);
                    if (ts != null)
                        return ts.Nome;
                    else
                        return "";
                default:
                    // Any other variable name returns the incoming value unchanged.
                    return value;
            }
        }
        #region Proprietà

        public override string[] getHideProperties()
        {
            // Starts from the base list so properties hidden by csiObject stay hidden.
            List<string> hide = new List<string>(base.getHideProperties());
            // Same as-cast precondition as in init: the component must be a csiRetiDeflusso.
            bool bSimul = (component as csiRetiDeflusso).IsSimulation();

            // With the law format, the data-source fields do not apply and only the parameters of
            // the selected law remain visible.
            if (Formato == "Legge di pioggia")
            {
                //verifico lo switch di TipoSorgente
                hide.AddRange(new string[] { "TipoSorgente", "SerieTemporale" });

                // Shape, duration and step are offered only in simulation.
                if (!bSimul)
                    hide.AddRange(new string[] { "formap", "tp", "dp" });

                //verifico lo switch sul tipo di legge per la visualizzazione dei dati
                //collegati
                if (!TipoLegPio.Equals("monomia ad un tratto"))
                {
                    hide.Add("a");
                    hide.Add("n");
                }
                if (!TipoLegPio.Equals("monomia a due tratti"))
                {
                    hide.Add("_a");
                    hide.Add("_n");
                    hide.Add("a1");
                    hide.Add("n1");
                    hide.Add("to");
                }
                if (!TipoLegPio.Equals("a tre parametri"))
                {
                    hide.Add("__a");
                    hide.Add("b");
                    hide.Add("m");
                }
                if (!TipoLegPio.Equals("vapi"))
                {
                    hide.Add("Compartimento");
                    hide.Add("ParametriVAPI");
                    hide.Add("ValoriVAPI");
                }
                // The probability fields T..T5 and Kt1..Kt5 are hidden here regardless of the
                // selected law.
                hide.AddRange(new string[] {"Stazione","T", "T1", "T2", "T3", "T4", "T5", "Kt1", "Kt2", "Kt3", "Kt4", "Kt5" });
            }
            else
            {
                // Any other format hides the law selector, every law group, the Puppini and
                // Fantoli options, the probability fields and the shape, duration and step fields,
                // leaving the source and series fields visible.
                hide.AddRange(new string[] {"TipoLegPio", "a", "n",
                                             "_a", "_n", "to", "a1", "n1", "Puppini", "Fantoli",
                                             "T", "T1", "T2","T3","T4","T5","Kt1", "Kt2", "Kt3", "Kt4", "Kt5",
                                             "__a", "b", "m",
                                             "Compartimento", "ParametriVAPI", "ValoriVAPI",
                                             "formap", "tp", "dp"});

            }

            // In simulation, "automatica" hides the stored series and keeps the generation fields,
            // while "timeseries" hides formap, tp and dp. The list can hold duplicates, for
            // example formap added by both branches.
            if (bSimul)
            {
                if (GenerazionePioggia == "automatica")
                    hide.AddRange(new string[] { "SeriePioggia" });
                else
                    hide.AddRange(new string[] { "formap", "tp", "dp" });
            }
            // Each name returned is a property that will not be shown.
            return hide.ToArray();
        }
        #endregion
        #region Funzioni di utilità

        /// <summary>
        /// Aggiunge una serie di pioggia con nome specificato
        /// </summary>
        /// <param name="component"></param>
        /// <param name="Nome"></param>
        /// <returns></returns>
        public static csiRDPioggia add(csiComponent component, string Nome)
        {
            // Uses the constructor without init. createDataRow runs before setDefault and before
            // the Nome assignment, which both write through setVar.
            csiRDPioggia pio = new csiRDPioggia(component);
            pio.createDataRow();
            pio.setDefault();
            // Overrides the generated name. The setter rejects a name that fails checkPrimaryKey,
            // and the generated name then stays.
            pio.Nome = Nome;
            // Registers the object with the component only after its row and name are set.
            component.addNewObject(pio);
            return pio;
        }
        #endregion

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
        {
            // Builds a command for the view from the component's type-1003 object at index 0,
            // reset with a fresh row and defaults.
            csiActionCommand action = new csiActionCommand();
            action.cmd = 8;
            action.target = req.view;
            action.csiObj = component.getObject(csiType(), 0);
            action.csiObj.createDataRow();
            action.csiObj.setDefault();
            action.ot_type = csiType();
            action.component = component;
            // A non-null result from switchCommand is reported as false, and null as true.
            if (component.switchCommand(req.view, action) != null)
                return false;

            return true;
        }

        #region Rappresentazione
        /// <summary>
        /// Converts CAD coordinates to network units when placing the object. Z is ignored and the
        /// result is always true.
        /// </summary>
        public bool setLocation(csiDrawMode mode, double X, double Y, double Z)
        {
            //Viene preso il livello di disegno corrente dalla "drawing area"
            csiObject l = component.getDrawObject(mode.view);
            csiRifInfo rif = null;
            // In drawmode 2 the coordinates are left unchanged.
            if (mode.drawmode != 2)
            {
                rif = getRif(l);
                // Without a reference from getRif, X and Y also stay unchanged.
                if (rif != null)
                {
                    //trasforma le coordinate di posizionamento da CAD a unità di rete
                    this.X = (X - rif.x) / 100;
                    // Offset from the reference origin, divided by 100; for example, CAD X 1500
                    // with rif.x 500 gives X = 10.
                    this.Y = (Y - rif.y) / 100;
                }
            }

            return true;
        }
        /// <summary>
        /// Il metodo è utilizzato da CADView per effettuare il disegno in vista "planimetria".
        /// Restituisce la forma csiShape2D dell'oggetto.
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="rif"></param>
        /// <returns></returns>
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            // Linking by type and ID lets the view map the shape back to this object.
            csiShape2D shape = new csiShape2D(this);
            shape.setLink(csiType(), ID);
            shape.setTooltip(getTooltip(mode));

            if (bDraw)
                shape.addCircle(X, Y, 10, PenStyle.solid, getTooltip(mode), csiColor.fucsia);

            return shape;
        }
        public override void draw(csiDrawMode mode)
        {
            //Viene preso il livello di disegno corrente dalla "drawing area"
            csiObject l = component.getDrawObject(mode.view);
            // The layer is added and made current before anything is drawn; the previous layer
            // name is kept so it can be restored.
            mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
            string curlevel = mode.view.changeLayer(getLayerName(mode));

            //chiama il disegno degli oggetti collegati a questo
            component.drawReferences(mode, getLink());

            // Only drawmode 0 renders the planimetric shape; other modes draw only the references.
            if (mode.drawmode == 0)
            {
                csiRifInfo rif = getRif(l);
                csiShape2D shape = getShape2D(mode, rif);

                if (shape != null)
                    shape.draw(mode.cadView());
            }
            //torno al livello di partenza
            mode.view.changeLayer(curlevel);
        }
        #endregion

        #region Comandi
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The base may return null, in which case a new dictionary is used.
            Dictionary<string, csiActionCommand> cmdlist = base.getCommands();
            if (Equals(cmdlist, null))
                cmdlist = new Dictionary<string, csiActionCommand>();

            csiActionCommand act = new csiActionCommand(component, this);
            act = new csiActionCommand(component, this);
            // Adds the "Aggiorna" command for both the CAD and data-edit views, keyed by its
            // title. Dictionary.Add throws if the base already holds that key.
            act.cmd = 17;
            act.cmd_cad = 6;
            act.ot_type = csiType();
            act.objID = ID;
            act.title = "Aggiorna";
            act.icon = 1087;
            act.bCADView = true;
            act.bDataEditView = true;
            act.drawmode = 1;
            cmdlist.Add(act.title, act);

            return cmdlist;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // All handling is delegated to base.ExecuteAction with the same arguments.
            return base.ExecuteAction(sender, action, param1, param2, param3);


        }
        #endregion
        #region Proprietà pubbliche
        [Description("Nome")]
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        [Json(true)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // A value that fails checkPrimaryKey is not stored, and showPrimaryKey is called
            // instead.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }
        [DisplayName("X"), Description("Coordinata X"),
        Category(catGenerale), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.m, uSdM.ft)]
        public double X
        {
            // Network-unit coordinate written by setLocation and used as the circle centre in
            // getShape2D.
            get { return getVarD("X"); }
            set { setVar("X", value); }
        }
        [DisplayName("Y"), Description("Coordinata Y"),
        Category(catGenerale), TypeConverter(typeof(edsLibraryDoubleConverter))]
        [SdM(uSdM.m, uSdM.ft)]
        public double Y
        {
            get { return getVarD("Y"); }
            set { setVar("Y", value); }
        }
        [Description("Descrizione")]
        [Category(catGenerale)]
        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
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
        /// <summary>
        /// Dropdown source for the string properties: exclusive standard values limit input to the
        /// listed entries, and names not handled below get null.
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
                // The static lists are read on each call, so lists rebuilt by init show up without
                // recreating the converter.
                if (context.PropertyDescriptor.Name.Equals("Formato"))
                    return new TypeConverter.StandardValuesCollection(_ListofFormato);
                else if (context.PropertyDescriptor.Name.Equals("TipoSorgente"))
                    return new TypeConverter.StandardValuesCollection(_ListofDataSourceType);
                else if (context.PropertyDescriptor.Name.Equals("TipoLegPio"))
                    return new TypeConverter.StandardValuesCollection(LegPio._ListofTipoLeggePioggia);
                else if (context.PropertyDescriptor.Name.Equals("formap"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoFormaPioggia);
                else if (context.PropertyDescriptor.Name.Equals("GenerazionePioggia"))
                    return new TypeConverter.StandardValuesCollection(_ListofGenerazionePioggia);
                else if (context.PropertyDescriptor.Name.Equals("SeriePioggia"))
                    return new TypeConverter.StandardValuesCollection(_ListofSeriePioggia);
                else
                    return null;
            }
        }


        [DisplayName("Formato"), Description("Formato dei dati di pioggia")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string Formato
        {
            // Falls back to _ListofFormato[0] when no stored value qualifies. Marked for refresh
            // because getHideProperties depends on it.
            get { return getCheckString("Formato", _ListofFormato[0]); }
            set { setVar("Formato", value); }
        }

        [DisplayName("Tipo di sorgente dati"), Description("Tipo di sorgente dati")]
        [Category(catParametri)]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoSorgente
        {
            // Defaults to "Time series", the first data-source type.
            get { return getCheckString("TipoSorgente", _ListofDataSourceType[0]); }
            set { setVar("TipoSorgente", value); }
        }


        [DisplayName("Serie temporale"), Description("Punta ad una serie temporale memorizzata")]
        [Category(catParametri)]
        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string SerieTemporale
        {
            get { return getVarS("SerieTemporale"); }
            set { setVar("SerieTemporale", value); }
        }

        [DisplayName("Tipo legge"), Description("Tipo di legge di pioggia")]
        [Category(catGenerale)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string TipoLegPio
        {
            // Default is the first entry of LegPio._ListofTipoLeggePioggia. A change alters which
            // law group getHideProperties shows.
            get { return getCheckString("TipoLegPio", LegPio._ListofTipoLeggePioggia[0]); }
            set { setVar("TipoLegPio", value); }
        }

        [Description("Parametro a"), Category(catITratto)]
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Range("[0;300]")]
        public double a
        {
            get { return getVarD("a"); }
            // Written through setVarRange, with the 0 to 300 range declared on the property.
            set { setVarRange("a", value); }
        }

        [Description("Parametro n"), Category(catITratto)]
        [Range("[0;1]")]
        public double n
        {
            get { return getVarD("n"); }
            // Written through setVarRange, with the 0 to 1 range declared on the property.
            set { setVarRange("n", value); }
        }

        [DisplayName("a"), Description("Parametro a t>to"), Category(catIITratto)]
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Range("[0;300]")]
        public double _a
        {
            get { return getVarD("_a"); }
            set { setVarRange("_a", value); }
        }

        [DisplayName("n"), Description("Parametro n t>to"), Category(catIITratto)]
        [Range("[0;1]")]
        public double _n
        {
            get { return getVarD("_n"); }
            set { setVarRange("_n", value); }
        }
        [DisplayName("To"), Description("Parametro to"), Category(catIITratto)]
        [SdM(uSdM.min, uSdM.min)]
        [Range("[0;60]")]
        public double to
        {
            // Threshold between the two segments of the two-segment law, in minutes and declared
            // as 0 to 60.
            get { return getVarD("to"); }
            set { setVarRange("to", value); }
        }
        [Description("Parametro a' t>to"), Category(catIITratto)]
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Range("[0;300]")]
        public double a1
        {
            get { return getVarD("a1"); }
            set { setVarRange("a1", value); }
        }
        [Description("Parametro n' t>to"), Category(catIITratto)]
        [Range("[0;1]")]
        public double n1
        {
            get { return getVarD("n1"); }
            set { setVarRange("n1", value); }
        }
        [Description("Considera l'effetto della riduzione dell'area proposta da Puppini su a,n")]
        [Category(catOpzioni)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Puppini
        {
            // Hidden by getHideProperties whenever Formato is not the law format.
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

        //catPro
        [Description("Periodo di ritorno di progetto"), Category(catPro)]
        public int T
        {
            // Defaults to 20 when no valid value is stored; T1 to T5 default to 1, 20, 30, 50 and
            // 100.
            get { return getCheckInt("T", 20); }
            set { setVarRange("T", value); }
        }
        [Description("1° Tempo di ritorno da calcolare"), Category(catPro)]
        public int T1
        {
            get { return getCheckInt("T1", 1); }
            set { setVarRange("T1", value); }
        }
        [Description("2° Tempo di ritorno da calcolare"), Category(catPro)]
        public int T2
        {
            get { return getCheckInt("T2", 20); }
            set { setVarRange("T2", value); }
        }
        [Description("3° Tempo di ritorno da calcolare"), Category(catPro)]
        public int T3
        {
            get { return getCheckInt("T3", 30); }
            set { setVarRange("T3", value); }
        }
        [Description("4° Tempo di ritorno da calcolare"), Category(catPro)]
        public int T4
        {
            get { return getCheckInt("T4", 50); }
            set { setVarRange("T4", value); }
        }
        [Description("5° Tempo di ritorno da calcolare"), Category(catPro)]
        public int T5
        {
            get { return getCheckInt("T5", 100); }
            set { setVarRange("T5", value); }
        }
        [Description("Fattore di crescita n°1"), Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Kt1
        {
            // Kt1 to Kt5 have no setter, so they change only through the data row.
            get { return getVarD("Kt1"); }
        }
        [Description("Fattore di crescita n°2"), Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Kt2
        {
            get { return getVarD("Kt2"); }
        }
        [Description("Fattore di crescita n°3"), Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Kt3
        {
            get { return getVarD("Kt3"); }
        }
        [Description("Fattore di crescita n°4"), Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Kt4
        {
            get { return getVarD("Kt4"); }
        }
        [Description("Fattore di crescita n°5"), Category(catPro)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Decimal(4)]
        public double Kt5
        {
            get { return getVarD("Kt5"); }
        }

        [DisplayName("a"), Description("Parametro a"), Category(cat3P)]
        [SdM(uSdM.mm_h, uSdM.mm_h)]
        [Range("[0;300]")]
        public double __a
        {
            get { return getVarD("__a"); }
            // __a, b and m are written with plain setVar, unlike the other law parameters.
            set { setVar("__a", value); }
        }

        [Description("Parametro b"), Category(cat3P)]
        public double b
        {
            get { return getVarD("b"); }
            set { setVar("b", value); }
        }

        [Description("Parametro m"), Category(cat3P)]
        public double m
        {
            get { return getVarD("m"); }
            set { setVar("m", value); }
        }

        [Description("Compartimento"), Category(catVAPI)]
        [TypeConverter(typeof(objStringConverter))]
        public string Compartimento
        {
            get { return getCheckString("Compartimento", LegPio._ListofCompartimenti[0]); }
            set
            {
                // The old value is read before writing so a change can be detected.
                string curr_value = getVarS("Compartimento");
                setVar("Compartimento", value);
                if (!value.Equals(curr_value))
                    setVar("ValoriVAPI", LegPio.getVAPIDefaultValues(value));
            }
        }
        [DisplayName("Parametri"), Description("Parametri"), Category(catVAPI)]
        public string ParametriVAPI
        {
            // Read-only: each read recomputes the text from the current Compartimento, stores it,
            // and returns what setVarS gives back.
            get { return setVarS("ParametriVAPI", LegPio.getParametriVAPI(Compartimento)); }
        }

        [DisplayName("Valori"), Description("Valori dei parametri separati da ';'. Cfr.help"), Category(catVAPI)]
        public string ValoriVAPI
        {
            // A ';'-separated string, as the description states; it is replaced with defaults when
            // Compartimento changes.
            get { return getVarS("ValoriVAPI"); }
            set { setVar("ValoriVAPI", value); }
        }

        [DisplayName("Generazione pioggia"), Description("Modalità di generazione dati pioggia")]
        [Category(catSimul)]
        [TypeConverter(typeof(objStringConverter))]
        [Refresh(true, false, false)]
        public string GenerazionePioggia
        {
            get
            {
                // Defaults to "automatica". Marked for refresh because it decides which simulation
                // fields getHideProperties hides.
                return getCheckString("GenerazionePioggia", _ListofGenerazionePioggia[0]);
            }
            set { setVar("GenerazionePioggia", value); }
        }

        public static string[] _ListofGenerazionePioggia = new string[] { "automatica", "timeseries" };

        /// <summary>
        /// Holds a single placeholder until init refills it from the type-1015 objects in
        /// simulation mode.
        /// </summary>
        public static string[] _ListofSeriePioggia = new string[] { "(non assegnato)" };

        [DisplayName("Ietogramma pioggia"), Description("Ietogramma pioggia")]
        [Category(catSimul)]
        [TypeConverter(typeof(objStringConverter))]
        public string SeriePioggia
        {
            get
            {
                // Guards against a null list by returning "" instead of indexing it.
                if (_ListofSeriePioggia != null)
                    return getCheckString("SeriePioggia", _ListofSeriePioggia[0]);
                else
                    return "";
            }
            set
            {
                setVar("SeriePioggia", value);
            }
        }

        [DisplayName("Forma della pioggia"), Description("Forma della pioggia")]
        [Category(catSimul)]
        [TypeConverter(typeof(objStringConverter))]
        public string formap
        {
            // Defaults to "uniforme" when no valid shape is stored.
            get { return getCheckString("formap", _ListofTipoFormaPioggia[0]); }
            set
            {
                setVar("formap", value);
            }
        }

        [DisplayName("Durata della pioggia"), Description("Durata della pioggia del formato hh:mm")]
        [Category(catSimul)]
        public string tp
        {
            // Stored as the raw "hh:mm" text, without parsing or validation here.
            get { return getVarS("tp"); }
            set
            {
                setVar("tp", value);
            }
        }

        [DisplayName("Passo della pioggia"), Description("Passo della pioggia del formato hh:mm")]
        [Category(catSimul)]
        public string dp
        {
            // Stored as the raw "hh:mm" text, like tp.
            get { return getVarS("dp"); }
            set
            {
                setVar("dp", value);
            }
        }

        #endregion
    }
}
