/*
 * Acts as the water-supply network object. It keeps its editable settings in named variables
 * through setVar and getVar, builds the view modes and the command list from the running mode
 * (isSS or isEI), the model file extension and application flags, and handles commands by their
 * titles. It also reads key=value text files, draws pass/fail circles for structural checks in the
 * analysis plan view, and renders report documents. getCommands and ExecuteAction must agree,
 * because an action number is turned back into a title by searching a fresh getCommands() result.
 * Many display and manhole settings are static fields on csiPozzetto, csiEMTrasporto and
 * csiCondottaPressione, so they are shared by every drawn object rather than held per network.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace selbeZa
{
    /// <summary>
    /// Network object layered on csiReteTrasporto; nearly every member overrides a base hook, so
    /// the base class decides when each is called.
    /// </summary>
    public class csiAcquedotto : csiReteTrasporto
    {
        /// <summary>
        /// Property-grid bag for drawing toggles. getViewOptionObject fills it from the static
        /// flags and ExecuteAction(object) copies the toggles back, so the grid edits global state
        /// through this copy.
        /// </summary>
        public class ViewOption
        {
            public bool _VisualizzaVerticiInterni = false;
            /// <summary>
            /// Empty until chosen; its converter offers only the names in
            /// csiComponent._ListofBlocks.
            /// </summary>
            public string _BloccoVertice = "";
            /// <summary>
            /// Kept at 10 by getViewOptionObject, whose initializer sets only the eight boolean
            /// toggles.
            /// </summary>
            public double _ScalaBloccoVertice = 10;
            public bool _VisualizzaBocchiAncoraggio = true;
            public bool _VisualizzaPezziSpeciali = true;
            public bool _VisualizzaSfiati = true;
            public bool _VisualizzaScarichi = true;
            public bool _VisualizzaValvole = true;
            public bool _VisualizzaIdranti = true;
            public bool _VisualizzaVenturimetri = true;

            public ViewOption()
            {

            }

            /// <summary>
            /// Category strings carry letter prefixes because a PropertyGrid sorts categories
            /// alphabetically, so "B) Planimetria" comes before "C) Elementi interni condotta".
            /// </summary>
            [TypeConverter(typeof(edsBooleanConverter)),
            DisplayName("Visualizza vertici interni"),
            Description("Visualizza i vertici interni con il blocco di riferimento"),
            Category("B) Planimetria"),
            ]
            public bool VisualizzaVerticiInterni { get { return _VisualizzaVerticiInterni; } set { _VisualizzaVerticiInterni = value; } }

            /// <summary>
            /// Inside ViewOption the name objStringConverter resolves to the nested converter
            /// below, not to the network's converter of the same name further down.
            /// </summary>
            [DisplayName("Nome del blocco vertice"),
            Description("Nome del blocco per la visualizzazione del vertice interno"),
            Category("B) Planimetria"),
            TypeConverter(typeof(objStringConverter)),
            ]
            public string BloccoVertice { get { return _BloccoVertice; } set { _BloccoVertice = value; } }

            [DisplayName("Scala del blocco vertice"),
            Description("Scala del blocco per la visualizzazione del vertice interno"),
            Category("B) Planimetria"),
            ]
            public double ScalaBloccoVertice { get { return _ScalaBloccoVertice; } set { _ScalaBloccoVertice = value; } }

            /// <summary>
            /// Backs onto _VisualizzaBocchiAncoraggio; the grid and the copy methods use this
            /// property name, not the field name.
            /// </summary>
            [TypeConverter(typeof(edsBooleanConverter)),
            DisplayName("Visualizza blocchi"),
            Description("Visualizza i blocchi di ancoraggio"),
            Category("C) Elementi interni condotta")
            ]
            public bool VisualizzaBlocchiAncoraggio { get { return _VisualizzaBocchiAncoraggio; } set { _VisualizzaBocchiAncoraggio = value; } }

            [TypeConverter(typeof(edsBooleanConverter)),
            DisplayName("Visualizza pezzi speciali"),
            Description("Visualizza i pezzi speciali"),
            Category("C) Elementi interni condotta")
            ]
            public bool VisualizzaPezziSpeciali { get { return _VisualizzaPezziSpeciali; } set { _VisualizzaPezziSpeciali = value; } }

            [TypeConverter(typeof(edsBooleanConverter)),
            DisplayName("Visualizza sfiati"),
            Description("Visualizza gli sfiati"),
            Category("C) Elementi interni condotta")
            ]
            public bool VisualizzaSfiati { get { return _VisualizzaSfiati; } set { _VisualizzaSfiati = value; } }

            [TypeConverter(typeof(edsBooleanConverter)),
            DisplayName("Visualizza scarichi"),
            Description("Visualizza gli scarichi"),
            Category("C) Elementi interni condotta")
            ]
            public bool VisualizzaScarichi { get { return _VisualizzaScarichi; } set { _VisualizzaScarichi = value; } }

            [TypeConverter(typeof(edsBooleanConverter)),
            DisplayName("Visualizza valvole"),
            Description("Visualizza le valvole"),
            Category("C) Elementi interni condotta")
            ]
            public bool VisualizzaValvole { get { return _VisualizzaValvole; } set { _VisualizzaValvole = value; } }

            [TypeConverter(typeof(edsBooleanConverter)),
            DisplayName("Visualizza idranti"),
            Description("Visualizza gli idranti"),
            Category("C) Elementi interni condotta")
            ]
            public bool VisualizzaIdranti { get { return _VisualizzaIdranti; } set { _VisualizzaIdranti = value; } }

            [TypeConverter(typeof(edsBooleanConverter)),
            DisplayName("Visualizza venturimetri"),
            Description("Visualizza i venturimetri"),
            Category("C) Elementi interni condotta")
            ]
            public bool VisualizzaVenturimetri { get { return _VisualizzaVenturimetri; } set { _VisualizzaVenturimetri = value; } }

            /// <summary>
            /// Turns BloccoVertice into a drop-down. Returning true from both Supported and
            /// Exclusive means the grid offers only the listed values and no free text.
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
                    // Matches on the property name as a string, so renaming BloccoVertice would
                    // silently drop its list; every other property gets null, meaning no standard
                    // values.
                    if (context.PropertyDescriptor.Name.Equals("BloccoVertice"))
                    {
                        return new StandardValuesCollection(csiComponent._ListofBlocks);
                    }

                    return null;
                }
            }
        }
        /// <summary>
        /// Unlike the indexed constructor, this one does not call init, so the type list and the
        /// static manhole settings stay unset until init runs some other way.
        /// </summary>
        public csiAcquedotto(csiComponent component) : base(component)
        {
        }
        public csiAcquedotto(csiComponent component, int index) : base(component, index)
        { init(); }

        /// <summary>
        /// After the base setup, copies this network's automatic manhole height settings into
        /// static fields of csiPozzetto. Those fields are shared, so the network initialized last
        /// decides the behaviour for all manholes.
        /// </summary>
        public override void init()
        {
            base.init();
            // Points this object at the shared AcqNet type list, the same list the Tipo drop-down
            // shows.
            _ListofTipo = AcqNet._ListofTipo;
            csiPozzetto.bHautom = pozzHautom;
            csiPozzetto.DHAutom = pozzDH;
        }

        public override void setDefault()
        {
            // Ambito is set through its property after the base defaults, so it goes through
            // setVar like a user edit.
            base.setDefault();
            this.Ambito = "urbano";
        }

        public override string objectName()
        {
            return "Acquedotto";
        }

        public override int csiType()
        {
            // Fixed type code; it also serves as ot_type for the commands built here and as the
            // type counted in getWizardData.
            return 5020;
        }

        public override int getIcon(int mode)
        {
            return 176;
        }

        /// <summary>
        /// Snapshots the current static flags, so the grid always opens with the global state,
        /// whatever view is passed.
        /// </summary>
        public override object getViewOptionObject(IEdsView view)
        {
            return new ViewOption()
            {
                VisualizzaVerticiInterni = csiEMTrasporto.bVisualizzaVertici,
                VisualizzaBlocchiAncoraggio = csiCondottaPressione.bVisualizzaBlocchiAncoraggio,
                VisualizzaPezziSpeciali = csiCondottaPressione.bVisualizzaPezziSpeciali,
                VisualizzaSfiati = csiCondottaPressione.bVisualizzaSfiati,
                VisualizzaScarichi = csiCondottaPressione.bVisualizzaScarichi,
                VisualizzaValvole = csiCondottaPressione.bVisualizzaValvole,
                VisualizzaIdranti = csiCondottaPressione.bVisualizzaIdranti,
                VisualizzaVenturimetri = csiCondottaPressione.bVisualizzaVenturimetri
            };
        }

        #region PROPERTIES
        /// <summary>
        /// Uses the network-level objStringConverter, which for "Ambito" lists
        /// AcqNet._ListofAmbito.
        /// </summary>
        [Description("Ambito della rete"),
        Category("A) Generale"),
        TypeConverter(typeof(objStringConverter)),
        Json(true)
        ]
        public string Ambito
        {
            // Reads the "Ambito" variable, passing the first AcqNet._ListofAmbito entry as the
            // default argument.
            get { return getCheckString("Ambito", AcqNet._ListofAmbito[0]); }
            set { this.setVar("Ambito", value); }
        }

        /// <summary>
        /// Range [0;2] in metres. The setter stores only values that pass checkRange; for example,
        /// 2.5 leaves the old value in place and calls showRange instead.
        /// </summary>
        [RangeAttribute("[0;2]"),
        SdMAttribute(uSdM.m, uSdM.m),
        DisplayName("Affondamento delle condotte"),
        Description("Affondamento di default"),
        Category("M) Modellazione"),
        ]
        public double Zini
        {
            get { return this.getVarD("Zini"); }
            set
            {
                if (this.checkRange("Zini", value))
                {
                    this.setVar("Zini", value);
                }
                else
                {
                    this.showRange("Zini");
                }
            }
        }

        /// <summary>
        /// Step used by the move up/down commands, limited to [0;1] m. A rejected value keeps the
        /// previous step and reports the range.
        /// </summary>
        [RangeAttribute("[0;1]"),
        SdMAttribute(uSdM.m, uSdM.m),
        DisplayName("Passo di elevazione della condotta"),
        Description("Passo di elevazione con i comandi sposta giù/su"),
        Category("M) Modellazione"),
        ]
        public double deltaZ
        {
            get { return this.getVarD("deltaZ"); }
            set
            {
                if (this.checkRange("deltaZ", value))
                {
                    this.setVar("deltaZ", value);
                }
                else
                {
                    this.showRange("deltaZ");
                }
            }
        }

        [DisplayName("Assegnazione automatica altezza pozzetti"),
        Description("Attiva/Disattiva l'assegnazione automatica dell'altezza pozzetti"),
        Category("M) Modellazione"),
        TypeConverter( typeof(edsBooleanConverter))
        ]
        public bool pozzHautom
        {
            get { return this.getVarB("pozzHautom"); }
            set
            {
                this.setVar("pozzHautom", value);
                csiPozzetto.bHautom = value;
                csiPozzetto.DHAutom = pozzDH;
            }
        }

        [RangeAttribute("[0;2]"),
        SdMAttribute(uSdM.m, uSdM.m),
        DisplayName("Abbassamento pozzetti"),
        Description("Abbassamento rispetto al collettore più in basso assegnata ai pozzetti in modalità automatica"),
        Category("M) Modellazione"),
        ]
        public double pozzDH
        {
            // Only a value accepted by checkRange reaches the static csiPozzetto.DHAutom; a
            // rejected one changes neither the stored variable nor the shared field.
            get { return this.getVarD("pozzDH"); }
            set
            {
                if (this.checkRange("pozzDH", value))
                {
                    this.setVar("pozzDH", value);
                    csiPozzetto.DHAutom = value;
                }
                else
                {
                    this.showRange("pozzDH");
                }
            }
        }

        [DisplayName("Utilizza nodi"),
        Description("Utilizza i pozzetti come nodi"),
        Category("M) Modellazione"),
        TypeConverter(typeof(edsBooleanConverter))
        ]
        public bool usaNodi
        {
            get { return this.getVarB("usaNodi"); }
            set { this.setVar("usaNodi", value); }
        }
        #endregion

        /// <summary>
        /// Appends the manholes section (type 143) and then the pipes section (type 124), so the
        /// JSON lists them in that order. The builder returned by each call is kept in case a
        /// different one comes back.
        /// </summary>
        public override StringBuilder childrenToJson(StringBuilder strJson)
        {
            strJson = component.childrenToJson(strJson, "Pozzetti", 143, "", "");
            strJson = component.childrenToJson(strJson, "Condotte", 124, "", "");
            return strJson;
        }

        public override int getBIMManagerType()
        {
            return 296;
        }

        /// <summary>
        /// Lists view modes only for the plan draw mode; every other draw mode gets an empty list.
        /// "Modello" always comes first. In isSS mode the file extension picks the extra mode
        /// ("prfacq" for profiles, "acq" for hydraulics); in isEI mode application flags pick them.
        /// </summary>
        public override List<string> getViewMode(int drawmode)
        {
            List<string> vlist = new List<string>();

            if (drawmode == (int)csiDrawMode.DrawMode.Planimetria)
            {
                vlist.Add("Modello");
                if (csiTaskManager.isSS())
                {
                    if (getExt().Equals("prfacq"))
                        vlist.Add("Definizione profili");
                    if (getExt().Equals("acq"))
                        vlist.Add("Verifica idraulica");
                }
                else if (csiTaskManager.isEI())
                {
                    if (csiTaskManager.app.getFlag("ACQ.6"))
                        vlist.Add("Definizione profili");
                    if (csiTaskManager.app.getFlag("ACQ.2"))
                        vlist.Add("Verifica idraulica");
                    if (csiTaskManager.app.getFlag("ACQ.14"))
                        vlist.Add("Verifica statica");
                    // Adds one mode per object of type 156, titled "Nome-Descrizione". For
                    // example, Nome "V1" and Descrizione "Tratto A" give "V1-Tratto A", which
                    // isEnabledCommand matches to none of its named branches.
                    csiObject[] verifiche = this.component.getObjects(156);
                    if (verifiche != null && verifiche.Length > 0)
                    {
                        foreach (csiObject csiVer in verifiche)
                        {
                            vlist.Add(csiVer.getVarS("Nome") + "-" + csiVer.getVarS("Descrizione"));
                        }
                    }
                }
            }

            return vlist;
        }

        public override string[] getConfigurationElementsForModify()
        {
            // Element names offered when the configuration is modified: pipes, water manholes and
            // pipe vertices.
            string[] rstr = {
                "Condotta",
                "PozzettoAcquedotto",
                "VerticeCondotta"};
            return rstr;
        }

        /// <summary>
        /// Starts from the base list and adds names by component kind. The test compares the exact
        /// runtime type name, so a subclass of csiMultiComponent takes the first branch.
        /// PendCalcAutom is hidden in both branches.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hideProps = new List<string>();
            hideProps.AddRange(base.getHideProperties());
            if (!component.GetType().Name.Equals("csiMultiComponent"))
            {
                hideProps.AddRange(new string[] { "Aggregazione", "PendCalcAutom", "Elementi" });
            }
            else
            {
                hideProps.AddRange(new string[] { "Zini", "deltaZ", "PendCalcAutom" });
            }
            return hideProps.ToArray();
        }

        public override Grafo getGrafo()
        {
            // Requires the owning component to be a csiAcqNet; for any other type the as-cast
            // yields null before getGrafo is called.
            return (component as csiAcqNet).getGrafo();
        }

        /// <summary>
        /// Extends the base command table, keyed by title. Dictionary.Add throws if a title is
        /// already present, so a base command named like one of these cannot coexist with it.
        /// Numbers built from commands.Count + 1 depend on how many entries exist at that moment;
        /// for example, three base commands give Traslazione cmd 4.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (commands == null) commands = new Dictionary<string, csiActionCommand>();

            // bSend2obj routes this command back to this object's ExecuteAction, where the number
            // is matched back to the title "Traslazione rete".
            csiActionCommand acmd = new csiActionCommand(component, this)
            {
                cmd = commands.Count + 1,
                bSend2obj = true,
                ot_type = csiType(),
                objID = ID,
                title = "Traslazione rete",
                bCADView = true,
                icon = 1323,
                bDataTreeView = false

            };
            commands.Add(acmd.title, acmd);
            // Same condition under which getViewMode offers "Definizione profili" and
            // isEnabledCommand enables "Definisci Profilo".
            if ((csiTaskManager.isSS() && getExt().Equals("prfacq")) ||
                (csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.6")))
            {
                acmd = new csiActionCommand(component, this)
                {
                    cmd = (int)csiConMenu.ActionCmd.aDefinisciProfilo,
                    cmd_cad = (int)csiConMenu.ActionCmd_cad.aDefProfilo,
                    ot_type = csiType(),
                    objID = ID,
                    icon = 328,
                    action = commands.Count + 1,
                    title = "Definisci Profilo",
                    bCADView = true,
                    bDataTreeView = false
                };
                commands.Add(acmd.title, acmd);
             }
            // Matches the condition for the "Verifica idraulica" view mode. It opens object 1 of
            // the calculation type rather than sending the command back here.
            if ((csiTaskManager.isSS() && getExt().Equals("acq")) ||
                (csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.2")))
            {
                acmd = new csiActionCommand(component, this)
                {
                    cmd = (int)csiConMenu.ActionCmd.aOpenObject,
                    ot_type = (int)ObjectType.oAcqCalcolo,
                    objID = 1,
                    icon = 1055,
                    title = "Calcolo",
                    bDataEditView = true,
                    bCADView = true
                };
                commands.Add(acmd.title, acmd);
            }

            // Export needs all three conditions: isSS mode, an "acq" model and the "prfacq" domain
            // enabled.
            if ((csiTaskManager.isSS() && getExt().Equals("acq") && csiTaskManager.app.getDomainEnabled("prfacq")))
            {
                acmd = new csiActionCommand(component, this)
                {
                    cmd = commands.Count + 1,
                    bSend2obj = true,
                    ot_type = csiType(),
                    objID = ID,
                    title = "Esporta per profili",
                    bDataEditView = true,
                    icon = 248
                };
                commands.Add(acmd.title, acmd);
            }

            // The commands below exist only in isEI mode, each gated by its own application flag.
            if (csiTaskManager.isEI())
            {
                if (csiTaskManager.app.getFlag("ACQ.7"))
                {
                    acmd = new csiActionCommand(component, this)
                    {
                        cmd = (int)csiConMenu.ActionCmd.aOpenObject,
                        ot_type = (int)csiAcqCalcoloProgetto.csiTypeEnum,
                        objID = 1,
                        icon = 1192,
                        title = "Progetto",
                        bDataEditView = true,
                        bCADView = true
                    };
                    commands.Add(acmd.title, acmd);
                }

                if (csiTaskManager.app.getFlag("ACQ.8"))
                {
                    acmd = new csiActionCommand(component, this)
                    {
                        cmd = (int)csiConMenu.ActionCmd.aOpenObject,
                        ot_type = (int)csiComputoMetrico.csiTypeEnum,
                        icon = 270,
                        title = "Computo",
                        bDataEditView = true
                    };
                    commands.Add(acmd.title, acmd);
                }
                if (csiTaskManager.app.getFlag("ACQ.14"))
                {
                    // Adds objects of type 3124 with filter "ID>1", the same type and filter that
                    // draw reads to place the statics circles.
                    acmd = new csiActionCommand(component, this)
                    {
                        cmd = (int)csiConMenu.ActionCmd.aAddObject,
                        ot_type = 3124,
                        icon = 1119,
                        title = "Verifiche statiche",
                        filter = "ID>1",
                        bDataEditView = true,
                        bCADView = true,
                    };
                    commands.Add(acmd.title, acmd);
                }
            }

            return commands;
        }

        /// <summary>
        /// Reverses getViewOptionObject, writing the eight toggles back into the static flags so
        /// the next draw uses them. BloccoVertice and ScalaBloccoVertice are not copied anywhere.
        /// </summary>
        public override bool ExecuteAction(object csiViewOptionObject)
        {
            ViewOption viewopt = csiViewOptionObject as ViewOption;
            csiEMTrasporto.bVisualizzaVertici = viewopt.VisualizzaVerticiInterni;
            csiCondottaPressione.bVisualizzaBlocchiAncoraggio = viewopt.VisualizzaBlocchiAncoraggio;
            csiCondottaPressione.bVisualizzaPezziSpeciali = viewopt.VisualizzaPezziSpeciali;
            csiCondottaPressione.bVisualizzaSfiati = viewopt.VisualizzaSfiati;
            csiCondottaPressione.bVisualizzaScarichi = viewopt.VisualizzaScarichi;
            csiCondottaPressione.bVisualizzaValvole = viewopt.VisualizzaValvole;
            csiCondottaPressione.bVisualizzaIdranti = viewopt.VisualizzaIdranti;
            csiCondottaPressione.bVisualizzaVenturimetri = viewopt.VisualizzaVenturimetri;
            return true;
        }

        /// <summary>
        /// Chooses by view-mode name first, then by substrings of the command title. "Modello", an
        /// empty name and "Default" share one rule set. Names matching no branch, such as the
        /// "Nome-Descrizione" modes from getViewMode, reach the final return true and enable every
        /// command.
        /// </summary>
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            if (mode.viewmodeName.Equals("Modello") ||
               mode.viewmodeName.Equals("") ||
               mode.viewmodeName.Equals("Default"))
            {
                if (title.Contains("Proprietà")) return true;
                if (title.Contains("Check")) return true;
                if (title.Contains("schema")) return true;
                // Enabled only outside the profile draw mode and only when profile definition is
                // available, either through a "prfacq" model or through flag ACQ.6 in isEI mode.
                if (title.Equals("Profilo semplificato") &&
                    mode.drawmode != (int)csiDrawMode.DrawMode.Profilo &&
                    (getExt().Equals("prfacq") ||
                     (csiTaskManager.isEI() &&
                      csiTaskManager.app.getFlag("ACQ.6"))))
                    return true;
                return false;
            }
            else if (mode.viewmodeName.Equals("Definizione profili"))
            {
                if (title.Contains("Proprietà")) return true;
                if (title.Contains("Check")) return true;
                // Also needs at least one pipe in the component, since a profile is built along
                // pipes.
                if (title.Equals("Definisci Profilo") &&
                    component.getDataCount(
                      (int)csiInterfaceLib.DataType.dCondotta) > 0 &&
                      (getExt().Equals("prfacq") ||
                       (csiTaskManager.isEI() &&
                        csiTaskManager.app.getFlag("ACQ.6"))))

                    return true;
                return false;
            }
            else if (mode.viewmodeName.StartsWith("Verifica idraulica"))
            {
                if (title.Contains("Proprietà")) return true;
                if (title.Contains("Check")) return true;
                if (title.Contains("Vertici")) return true;
                // Contains, not Equals, so any title holding "Calcolo" is enabled here when
                // hydraulics is available.
                if (title.Contains("Calcolo") &&
                    ((csiTaskManager.isSS() && getExt().Equals("acq")) ||
                     (csiTaskManager.isEI() &&
                      csiTaskManager.app.getFlag("ACQ.2"))))
                    return true;
                return false;
            }
            else if (mode.viewmodeName.StartsWith("Verifica statica"))
            {
                if (title.Contains("Proprietà")) return true;
                if (title.Contains("Check")) return true;
                return false;
            }
            else if (mode.viewmodeName.Equals("Analisi"))
            {
                if (title.Contains("Proprietà")) return true;
                if (title.Contains("Check")) return true;
                if (title.Contains("Analisi")) return true;
                if (title.Contains("Esplora")) return true;
                return false;
            }
            else if (mode.viewmodeName.Equals("Progetto"))
            {
                if (title.Contains("Proprietà")) return true;
                if (title.Contains("Check")) return true;
                if (title.Contains("Progetto")) return true;
                if (title.Contains("Esplora")) return true;
                return false;
            }

            return true;
        }

        public override bool isEnabledViewMode(string title, csiDrawMode mode)
        {
            // Every view mode is enabled for this object.
            return true;
        }

        /// <summary>
        /// Turns the numeric action into a title by calling getCommandKey over a fresh
        /// getCommands(), so the numbers assigned there must be reproducible. Branches are tested
        /// in order and the first match wins; for example, a title containing both "Check" and
        /// "Calcolo" runs the check. Handled branches return true, while unmatched titles and the
        /// manhole branch carry on to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (Log.bActive)
            {
                Log.add("->csiAcquedotto.ExecuteAction(" + sender.ToString() + "|" + action.ToString() + "|" + param1.ToString() + "|" + param2.ToString() + "|" + param3 + ")");
                Log.add("key=" + key);
            }
            if (key.Contains("Check"))
            {
                // Forwards to the component under a fixed label instead of handling the check
                // here.
                component.ExecuteAction(this, (int)csiConMenu.ActionCmd.aCheck, 0, 0, "Check rete");
                return true;
            }
            else if (key.StartsWith("Calcolo"))
            {
                component.ExecuteAction(this, (int)csiConMenu.ActionCmd.aCalcolo, 0, 0, "Calcolo rete");
                return true;
            }
            else if (key.Contains("Traslazione"))
            {
                // Asks for DX and then DY; an empty answer to either stops without moving
                // anything. dz stays 0, so only a planar shift is possible. double.TryParse uses
                // the current culture, so "1.5" and "1,5" parse differently by locale, and a parse
                // failure skips the move but still returns true.
                string res = csiActionCommand.getInputNumber(component, this, @"DX[m]", "", "0", 0);
                if (!res.Equals(""))
                {
                    string res1 = csiActionCommand.getInputNumber(component, this, @"DY[m]", "", "0", 0);
                    if (!res1.Equals(""))
                    {
                        double dx = 0.0;
                        double dy = 0.0;
                        double dz = 0.0;
                        if (double.TryParse(res, out dx) && double.TryParse(res1, out dy))
                        {
                            this.component.traslateElements(dx, dy, dz);
                            csiActionCommand.ShowMessage(component, this, "Traslazione eseguita con successo");
                        }
                    }
                }
                return true;
            }
            else if (key.Equals("Definisci Profilo"))
            {
                // Mode 2 is the one this method passes, and param3 goes through unchanged; the
                // message appears only when a profile object is returned.
                csiProfilo prof = csiProfilo.add(component, 2/*per altezze*/, "", param3);
                if (prof != null)
                {
                    csiActionCommand.ShowMessage(component, this, "Profilo <" + prof.Nome + "> creato con successo");
                }
                return true;
            }
            else if (key.Equals("Esporta per profili"))
            {
                // Copies the current model file to the chosen name and then opens the copy. This
                // File.Copy has no overwrite flag, so an existing target raises IOException. The
                // ".default" companion file is copied only if it exists and may overwrite.
                string filename = csiActionCommand.SaveFileDialog(component, this, "Seleziona nome", "file profili *prfacq|*.prfacq");
                if (!filename.Equals(""))
                {
                    string curFilename = component.getActiveFileName((int)csiConMenu.FileType.ModelFileName);
                    System.IO.File.Copy(curFilename,
                        filename);
                    if (System.IO.File.Exists(curFilename + ".default"))
                    {
                        System.IO.File.Copy(curFilename + ".default", filename + ".default", true);
                    }
                    csiActionCommand.openComponent(component, this, filename);
                }

                return true;
            }
            else if (key.StartsWith("Utenze"))
            {
                // param3 must hold an object link. When it resolves, the user selection is
                // cleared, replaced by the objects associated with the linked object, and shown in
                // a list editor titled with the key.
                if (!param3.Equals(""))
                {
                    csiObject obj = csiObjectLink.getCsiObject(component, param3);
                    if (obj != null)
                    {
                        component.resetSelectedData((int)csiInterfaceLib.DataType.dUtenza);
                        component.selectedObjectsAssociate(obj.getAssociationName(), "Associa a", "Utenza.*");
                        csiActionCommand.ShowListEditorSelected(component, this, (int)csiInterfaceLib.DataType.dUtenza, @key);
                    }
                }
                return true;
            }
            else if(key.Equals("Pozzetto di presa"))
            {
                // Looks up the manhole whose ID equals param2. The direct cast requires that
                // object to be a csiPozzettoAcquedotto. It gets the next "P" name and the function
                // "presa", is redrawn, and then the base class still handles the action.
                csiPozzettoAcquedotto pozz = (csiPozzettoAcquedotto)component.getObject((int)csiInterfaceLib.DataType.dPozzetto, "ID", param2.ToString());
                if (pozz != null)
                {
                    pozz.Nome = component.getNextName(pozz.csiType(), "P");
                    pozz.setVar("Funzione", "presa");
                    pozz.redraw(sender);
                }
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Children are shown only in the model views ("Modello", empty or "Default"); all analysis
        /// and check views hide them.
        /// </summary>
        public override bool isEnabledChild(string child, csiDrawMode mode)
        {
            if (mode.viewmodeName.Equals("Modello") ||
               mode.viewmodeName.Equals("") ||
               mode.viewmodeName.Equals("Default"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Prepares the creation-wizard data. Nome is filled with the next free name only when more
        /// than one object of this type exists. The single subcomponent, if it is the only one and
        /// not null, adds its own fields.
        /// </summary>
        public override object getWizardData()
        {
            csiWizardDataAcqNet data = new csiWizardDataAcqNet(component);

            if (component.getDataCount(csiType()) > 1)
            {
                data.Nome = component.getNextName(csiType(), "");
            }
            if (component.subComponents.Count == 1 &&
                      component.subComponents[0] != null)
            {
                component.subComponents[0].initWizardData(data);
            }
            return data;
        }

        public override void setWizardData(object data)
        {
            // The cast requires the data object produced by getWizardData; the fields pass through
            // the property setters, so Ambito is stored via setVar.
            csiWizardDataAcqNet parms = (csiWizardDataAcqNet)data;
            Comune = parms.Comune;
            Nome = parms.Nome;
            Tipo = parms.Tipo;
            Ambito = parms.Ambito;

            // The roughness formula goes to calculation object 1 when it exists; any exception
            // from setVar is swallowed, so a rejected formula leaves the previous one.
            csiObject obj = component.getObject((int)csiInterfaceLib.DataType.dAcqCalcolo, 1);
            if (obj != null)
            {
                try
                {
                    obj.setVar("Formula", parms.FormulaScabrezza);
                }
                catch { }
            }
            if (parms.condotta != null)
            {
                component.setDefaultObject(parms.condotta);
            }

            // Mirrors getWizardData: only a component with exactly one subcomponent gets the
            // wizard data passed on.
            if (component.subComponents.Count == 1)
            {
                this.component.subComponents[0].applyWizardData(parms);
            }
        }

        /// <summary>
        /// Reads a key=value text file and returns false only when the file is missing. Empty lines
        /// and lines starting with '#' are skipped; testing for empty first keeps line[0] from
        /// failing on a blank line.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!System.IO.File.Exists(filename)) return false;

            System.IO.FileInfo finfo = new System.IO.FileInfo(filename);
            long sz = finfo.Length;

            System.IO.StreamReader fi = new System.IO.StreamReader(filename);
            string line = fi.ReadLine();
            int nv = 0;
            while (line != null)
            {
                if (line.Equals("") || line[0] == '#') // linea vuota o commento
                {
                    line = fi.ReadLine();
                    continue;
                }
                // Splitting with RemoveEmptyEntries means only lines with exactly two non-empty
                // parts are applied. "Nome=" yields one part and "a=b=c" yields three, so both are
                // ignored; keys and values are not trimmed, so "Nome = X" does not match "Nome".
                string[] ss = line.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (ss.Length == 2)
                {
                    string key = ss[0];
                    string val = ss[1];
                    if (key.Equals("Nome"))
                    {
                        setVar("Nome", val);
                    }
                    else if (key.Equals("Tipo"))
                        Tipo = val;
                    else if (key.Equals("Ambito"))
                        Ambito = val;
                    else if (key.StartsWith("Affondamento"))
                        Zini = Convert.ToDouble(val);
                    else if (key.StartsWith("Passo"))
                        deltaZ = Convert.ToDouble(val);
                    nv++;
                }
                line = fi.ReadLine();
            }
            fi.Close();
            return true;
        }

        /// <summary>
        /// Drop-down lists for the network's string properties, chosen by property name. Comune
        /// reads its values from the "Nome" column of the Comune data of the instance's component,
        /// so the instance must be a csiObject.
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
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                {
                    return new StandardValuesCollection(AcqNet._ListofTipo);
                }
                else if (context.PropertyDescriptor.Name.Equals("Ambito"))
                {
                    return new StandardValuesCollection(AcqNet._ListofAmbito);
                }
                else if (context.PropertyDescriptor.Name.Equals("Comune"))
                {
                    return new StandardValuesCollection(
                        ((csiObject)
                        context.Instance).component.getDataColumnsValues("Comune", "Nome"));
                }
                return null;
            }
        }

        /// <summary>
        /// A viewmode above 4 selects configuration object viewmode - 4; for example, viewmode 6
        /// uses configuration 2. A non-empty name is applied before drawing and restored
        /// afterwards, so the model is left as it was.
        /// </summary>
        public override void draw(csiDrawMode mode)
        {
            if (Log.bActive) Log.add("->Acquedotto.Draw()");

            string tmpConfigurationModel = "";
            if (mode.viewmode > 4)
            {
                csiObject obj = component.getObject((int)csiInterfaceLib.DataType.dConfigurazioneModello,
                    mode.viewmode - 4);
                tmpConfigurationModel = obj.getVarS("Nome");
            }
            if (!tmpConfigurationModel.Equals(""))
            {
                component.setConfigurationModel(tmpConfigurationModel);
            }

            // Clears the shared rif and territorio references of manholes and pipes before
            // drawing, so the base draw works from cleared references.
            csiPozzetto.rif = null;
            csiPozzetto.territorio = null;
            csiEMTrasporto.territorio = null;
            csiEMTrasporto.rif = null;

            // Only the internal-vertex toggle is applied here; the pipe element toggles take
            // effect through ExecuteAction(object).
            ViewOption viewopt = (ViewOption)mode.viewObjectOptions;
            if (viewopt != null)
            {
                csiEMTrasporto.bVisualizzaVertici = viewopt.VisualizzaVerticiInterni;
            }
            base.draw(mode);

            // Adds the statics overlay only in the plan draw mode with the analysis view.
            if (mode.drawmode == (int)csiDrawMode.DrawMode.Planimetria &&
                mode.viewmode == (int)ViewMode.Analisi)
            {
                // The layer name comes from the first object of type 3124. Drawing goes ahead only
                // if a name exists and the view reports that layer as on.
                string layName = "";
                csiObject acqCalc = component.getObject(3124);
                if (acqCalc != null)
                {
                    layName = acqCalc.getLayerName(mode);
                }
                if (!layName.Equals(""))
                {
                    mode.view.addLayer(layName, csiColor.foreground, 0, true);
                }
                if (!layName.Equals("") && mode.view.isOnLayer(layName))
                {
                    mode.view.changeLayer(layName);
                    csiObject[] verStaticas = component.getObjectsFS(
                        3124,
                        "ID>1", "");
                    if (verStaticas != null && verStaticas.Length > 0)
                    {
                        // The loop runs from 1 to Length and reads index i - 1. Each statics check
                        // links to a pipe, and the link position is a 1-based vertex number; for
                        // example, position 3 places the circle at pts[2]. The Length >= pos test
                        // keeps that index inside the array.
                        for (int i = 1; i <= verStaticas.Length; i++)
                        {
                            csiVerificaStaticaTubo ver = verStaticas[i - 1] as csiVerificaStaticaTubo;
                            if (!ver.Link.Equals(""))
                            {
                                csiObject obj = csiObjectLink.getCsiObject(component, ver.Link);
                                if (obj != null && obj.csiType() == (int)csiInterfaceLib.DataType.dCondotta)
                                {
                                    int pos = Convert.ToInt16(csiObjectLink.getPos(component, ver.Link));
                                    point3D[] pts = obj.loadCoords(mode.drawmode);
                                    if (pts != null && pts.Length >= pos)
                                    {
                                        IEdsCADView view = mode.view as IEdsCADView;
                                        view.setLink(ver.csiType(), ver.ID);
                                        view.setTooltip(string.Format("Verifica {0}: {1}", ver.Nome, ver.Verifica));
                                        // The pipe check passes only on the exact lowercase text
                                        // "soddisfatta": green if it matches, red otherwise, with
                                        // a radius-5 circle at the vertex.
                                        if (ver.Verifica == "soddisfatta")
                                        {
                                            view.setColor(csiColor.green);
                                        }
                                        else
                                        {
                                            view.setColor(csiColor.red);
                                        }
                                        view.addCircle(pts[pos - 1].x, pts[pos - 1].y, 5);
                                    }
                                }
                            }
                        }
                    }
                    // Second pass over type 3241 objects linked to anchor blocks. The vertex comes
                    // from the block's pipe and its own vertex number, and values of 0 or below
                    // are skipped.
                    verStaticas = component.getObjectsFS(3241,
                        "ID>1", "");
                    if (verStaticas != null && verStaticas.Length > 0)
                    {
                        for (int i = 1; i <= verStaticas.Length; i++)
                        {
                            csiVerificaBloccoAncoraggio ver = verStaticas[i - 1] as csiVerificaBloccoAncoraggio;
                            if (!ver.Link.Equals(""))
                            {
                                csiObject obj = csiObjectLink.getCsiObject(component, ver.Link);
                                if (obj != null &&
                                    obj.csiType() == (int)csiInterfaceLib.DataType.dBloccoAncoraggio)
                                {
                                    csiBloccoAncoraggio blocco = (csiBloccoAncoraggio)csiObjectLink.getCsiObject(component, ver.Link);
                                    if (blocco != null)
                                    {
                                        csiCondotta condotta = (csiCondotta)blocco.getCondotta();
                                        if (condotta != null)
                                        {

                                            int pos = blocco.getVerticeCondotta();
                                            if (pos > 0)
                                            {
                                                point3D[] pts = condotta.loadCoords(mode.drawmode);
                                                if (pts != null && pts.Length >= pos)
                                                {
                                                    IEdsCADView view = mode.view as IEdsCADView;
                                                    view.setLink(ver.csiType(), ver.ID);
                                                    // Green only when all three results equal
                                                    // "Soddisfatta" with a capital S; here the match is
                                                    // case-sensitive against a different spelling than
                                                    // the pipe check uses.
                                                    bool verok = ver.VerScorrimento == "Soddisfatta"
                                                        && ver.VerRibaltamento == "Soddisfatta"
                                                        && ver.VerPortante == "Soddisfatta";
                                                    if (verok)
                                                    {
                                                        view.setTooltip(string.Format("Verifiche {0}: soddisfatte", ver.Nome));
                                                    }
                                                    else
                                                    {
                                                        view.setTooltip(string.Format("Verifiche {0}: non soddisfatte", ver.Nome));
                                                    }
                                                    if (verok)
                                                    {
                                                        view.setColor(csiColor.green);
                                                    }
                                                    else
                                                    {
                                                        view.setColor(csiColor.red);
                                                    }
                                                    view.addCircle(pts[pos - 1].x, pts[pos - 1].y, 5);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Restores the configuration applied at the start, under the same non-empty condition,
            // so the model is restored only when it was switched.
            if (!tmpConfigurationModel.Equals(""))
            {
                component.restoreModel(tmpConfigurationModel);
            }
            if (Log.bActive) Log.add("<-Acquedotto.Draw()");
        }

        /// <summary>
        /// Builds the template path from the output path, the model extension without its first
        /// character, and the index. For example, an extension ".acq" and index 2 give
        /// "&lt;output&gt;acq\object.Template.2.docx".
        /// </summary>
        public override string getDocumentTemplate(int index)
        {
            string templatePath = component.getOutputPath();
            return templatePath + component.getModelExt().Substring(1) +
               @"\" + "object.Template." + index.ToString() + ".docx";

        }

        /// <summary>
        /// Indexes 1 and 2 both render the calculation report and 3 renders the verification; any
        /// other index does nothing. If the network is not calculated, the user is asked, and "no"
        /// returns "" before printing. The method always returns "" because the output goes through
        /// PrintProcess and its callback.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string filePath = component.getOutputPath();
            string template = filePath + component.getModelExt().Substring(1) +
               @"\" + "object.Template." + index.ToString() + ".docx";

            csiObject compAcqCalcProg = component.getObject(
                (int)csiInterfaceLib.DataType.dAcqCalcoloProgetto, 1);
            csiActionCommand acmd = new csiActionCommand(component, this);
            switch (index)
            {
                case 1:
                    if (!component.bCalculate &&
                        !csiActionCommand.ShowQueryYesNo(component, this,
                        "La rete non è calcolata. Continuare?")) return "";
                    acmd.PrintProcess(title, printRelazioneCalcolo, template, mode);
                    break;
                case 2:
                    if (!component.bCalculate &&
                        !csiActionCommand.ShowQueryYesNo(component, this,
                        "La rete non è calcolata. Continuare?")) return "";
                    acmd.PrintProcess(title, printRelazioneCalcolo, template, mode);
                    break;
                case 3:
                    if (!component.bCalculate &&
                        !csiActionCommand.ShowQueryYesNo(component, this,
                        "La rete non è calcolata. Continuare?")) return "";
                    acmd.PrintProcess(title, printVerifica, template, mode);
                    break;
            }
            return "";
        }

        /// <summary>
        /// Reports progress through the component's printProcess percentage and printProcessLabel.
        /// It prepares the parts for inclusion (formula document, shape lists), selects calculation
        /// objects 1, then renders the main template into a file named after the model.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            component.printProcess = 0;
            string filepath = component.getOutputPath() +
                component.getModelExt().Substring(1) + @"\";
            string formula = csiParser.resolve(component, "CalcoloReteAcquedotto.Formula");
            component.printProcess = 5;
            component.printProcessLabel = "Tipologie utilizzate...";

            component.printProcess = 10;
            component.printProcessLabel = "Aggiornamento vertici...";

            component.printProcess = 20;
            component.printProcessLabel = "Formule di resistenza...";
            // Finds the resolved formula in AcqNet._ListofFormulaEx. Only a position above 0
            // copies the numbered file over "formulaResistenza.docx"; for example, position 2
            // copies "formulaResistenza2.docx".
            int ver = ExtStrings.indexOf(formula, AcqNet._ListofFormulaEx);
            if (ver > 0)
            {
                System.IO.File.Copy(filepath + "formulaResistenza" + ver.ToString()
                + ".docx", filepath + "formulaResistenza.docx", true);
            }
            // Only the "Circolare cava" shape is handled. When its list template exists, the types
            // used by pipes are marked, the list is rendered with only "Utilizzata=true" types,
            // and the result is saved as "Circolare cava.docx" in the template folder.
            string[] listTipVal = { "Circolare cava" };
            foreach (string val in listTipVal)
            {
                string template2 = filepath + "list.Tipologia.Forma2D." + val + ".docx";
                if (System.IO.File.Exists(template2))
                {
                    component.UpdateUtilizzoTipologie(val, "Condotta");
                    csiPrintDocument pddtmp = new csiPrintDocument(component, "Tipologia", 1);
                    pddtmp.setFormatExt("docx");
                    pddtmp.addFilter((int)csiInterfaceLib.DataType.dTipologia, "Utilizzata=true");
                    pddtmp.open(template2);
                    pddtmp.expandTables(true);
                    pddtmp.convertText();
                    pddtmp.close();
                    System.IO.File.Copy(pddtmp.getOutput(), filepath + val +
                        ".docx", true);
                }
            }
            component.printProcess = 25;
            // Makes object 1 of both calculation types current before the report opens, so that is
            // the object the report renders from.
            component.setCurrentObject((int)csiInterfaceLib.DataType.dAcqCalcoloProgetto, 1);
            component.setCurrentObject((int)csiInterfaceLib.DataType.dAcqCalcolo, 1);

            csiPrintDocument pdd = new csiPrintDocument(component, this.objectName(), index);
            // The view format defaults to pdf; editor rendering switches to the edit format,
            // defaulting to docx.
            pdd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == (int)csiPrintDocument.renderForEditor)
            {
                pdd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }
            // The final name joins active file names 3 and 2 with ".Relazione di calcolo." and the
            // chosen extension.
            string fileOut = component.getActiveFileName(3) +
                component.getActiveFileName(2) + ".Relazione di calcolo." + pdd.formatExt;
            string retStr;

            // Opens the template with the "acq" output subfolder as the second argument. The same
            // sequence (includes, blocks, tables, text, close) runs in printVerifica and the
            // type-list rendering.
            if (pdd.open(template, component.getOutputPath() + "acq\\"))
            {
                component.printProcessLabel = "Inclusione file...";
                pdd.checkInclude();
                component.printProcess = 30;
                component.printProcessLabel = "Espansione blocchi...";
                pdd.expandBlocks();
                component.printProcess = 35;
                component.printProcessLabel = "Espansione tabelle...";
                pdd.expandTables(true);
                component.printProcess = 85;
                component.printProcessLabel = "Conversione testo...";
                pdd.convertText();
                component.printProcess = 95;
                component.printProcessLabel = "Chiusura...";

                pdd.close();
                component.printProcess = 100;
                // Moves the output to the final name, overwriting. If the copy or delete fails,
                // the temporary output path is returned instead, so the caller always gets some
                // usable file.
                try
                {
                    System.IO.File.Copy(pdd.getOutput(), fileOut, true);
                    System.IO.File.Delete(pdd.getOutput());
                    retStr = fileOut;
                }
                catch
                {
                    retStr = pdd.getOutput();
                }


            }
            else
            {
                // Open failure ends the progress at 100 with an error label and returns "".
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }
            return retStr;
        }

        /// <summary>
        /// Same rendering pipeline without progress reporting or renaming; it returns the
        /// renderer's output path, or "" when the template cannot be opened.
        /// </summary>
        public string printVerifica(string template, int mode)
        {
            csiPrintDocument pdd = new csiPrintDocument(component, this.objectName(), index);
            pdd.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == (int)csiPrintDocument.renderForEditor)
            {
                pdd.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }
            if (pdd.open(template))
            {
                pdd.checkInclude();
                pdd.expandBlocks();
                pdd.expandTables(true);
                pdd.convertText();
                pdd.close();
                return pdd.getOutput();
            }
            return "";
        }
    }
}
