/*
 * Models the main object of a sewer network. It exposes network-wide settings to a property grid:
 * scope, default collector depth, elevation step and automatic manhole height. It also adapts
 * views, menu commands and their enabling rules to the flags returned by csiTaskManager and to the
 * model extension. Wizard input arrives through getWizardData/setWizardData, which also push
 * shared values into the calculation parameter objects and the rain-law object. ExecuteAction maps
 * a command number back to a title built by getCommands, so titles must stay identical in both
 * places. Drawing and report printing read the same parameter objects, and pozzHautom/pozzDH are
 * mirrored into static fields of csiPozzetto that init and the setters keep in step.
 */
using System;
using System.IO;
using System.ComponentModel;

namespace selbeZa
{
	public class csiFognatura : csiReteTrasporto
	{
        /// <summary>
        /// Property-grid converter shared by string properties of this class and of csiViewOption;
        /// it picks the drop-down list by the name of the property being edited.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                
				return true;
            }
			/// <summary>
			/// Returning true makes the grid accept only values from the list, so free text cannot
			/// be typed for properties using this converter.
			/// </summary>
			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
                return true;
			}
            /// <summary>
            /// Tipo and Ambito read static lists of FgnNet, while Comune reads the Nome column of
            /// the Comune data through the edited object's component, so that list follows the
            /// model's data. Any other property name, BloccoVertice included, gets null.
            /// </summary>
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if(context.PropertyDescriptor.Name.Equals("Tipo"))
				{
					return new TypeConverter.StandardValuesCollection(FgnNet._ListofTipo);
				}
				else if(context.PropertyDescriptor.Name.Equals("Ambito"))
				{
					return new TypeConverter.StandardValuesCollection(FgnNet._ListofAmbito);
				}
				else if(context.PropertyDescriptor.Name.Equals("Comune"))
				{
					// context.Instance is cast to csiObject, so this branch needs the edited
					// object to be one; otherwise the cast throws InvalidCastException.
					return new TypeConverter.StandardValuesCollection(((csiObject)context.Instance).component.getDataColumnsValues("Comune","Nome"));
				}
                return null;
			}
		}

        // View Options
		public class csiViewOption
		{
			/// <summary>
			/// Settings object returned by getViewOptionObject. Only this flag is filled from
			/// shared state there; the block name and scale keep these defaults of empty and 10.0.
			/// </summary>
			public bool _VisualizzaVerticiInterni = false;
			public string _BloccoVertice = "";
            public double _ScalaBloccoVertice = 10.0;

			public csiViewOption()
			{
			}
			// ####################################################################################################
			// visualizza vertici interni
			// ####################################################################################################
            [TypeConverter(typeof(edsBooleanConverter))]
			[DisplayName("Visualizza vertici interni"), Description("Visualizza i vertici interni con il blocco di riferimento"), Category("B) Planimetria")]
			public bool VisualizzaVerticiInterni
			{
				get
				{
					return _VisualizzaVerticiInterni;
				}
				set
				{
					_VisualizzaVerticiInterni = value;
				}
			}
			// ####################################################################################################
			// blocco vertice
			// ####################################################################################################
			[DisplayName("Nome del blocco vertice"), Description("Nome del blocco per la visualizzazione del vertice interno"), Category("B) Planimetria")]
			[TypeConverter(typeof(objStringConverter))]
			public string BloccoVertice
			{
				get
				{
					return _BloccoVertice;
				}
				set
				{
					_BloccoVertice = value;
				}
			}
			// ####################################################################################################
			// scala del blocco vertice
			// ####################################################################################################
			[DisplayName("Scala del blocco vertice"), Description("Scala del blocco per la visualizzazione del vertice interno"), Category("B) Planimetria")]
			public double ScalaBloccoVertice
			{
				get
				{
					return _ScalaBloccoVertice;
				}
				set
				{
					_ScalaBloccoVertice = value;
				}
			}
		}


		// ####################################################################################################
		// Proprietà del tronco
		// ####################################################################################################
		[Description("Ambito della fognatura"), Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		[RefKey(1, "Condominiale;Urbano;Intercomunale")] 
		public string Ambito
		{
			// Reads the stored Ambito through getCheckString, passing the first entry of
			// FgnNet._ListofAmbito as the fallback value.
			get
			{
                return getCheckString("Ambito",FgnNet._ListofAmbito[0]);
			}
			// The setter itself does no list check and stores the value as given.
			set
			{
				setVar("Ambito", value);
			}
		}
		[DisplayName("Affondamento dei collettori"), Description("Affondamento di default del primo vertice del collettore"), Category("M) Modellazione")]
        [Range("[0;10]"), SdM(uSdM.m, uSdM.m)]
		public double Zini
		{
			get
			{
				return getVarD("Zini");
			}
			// A value that checkRange rejects, for example 12 against the declared [0;10], is not
			// stored. showRange is called instead and the previous Zini stays.
			set
			{
                if (this.checkRange("Zini", value))
                {
                    setVar("Zini", value);
                }
                else
                {
                    this.showRange("Zini");
                }
            }
		}
		[DisplayName("Passo di elevazione del collettore"), Description("Passo di elevazione con i comandi sposta giù/su"), Category("M) Modellazione")]
        [Range("[0;1]"), SdM(uSdM.m, uSdM.m)]
		public double deltaZ
		{
			get
			{
				return getVarD("deltaZ");
			}
			// Same pattern as Zini with the [0;1] range: 0.25 is stored, while 1.5 keeps the old
			// step and calls showRange.
			set
			{
                if (this.checkRange("deltaZ", value))
                {
                    setVar("deltaZ", value);
                }
                else
                {
                    this.showRange("deltaZ");
                }
            }
		}
		[DisplayName("Assegnazione automatica altezza pozzetti"), Description("Attiva/Disattiva l'assegnazione automatica dell'altezza pozzetti"), Category("M) Modellazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
		public bool pozzHautom
		{
			get
			{
				return getVarB("pozzHautom");
			}
			// Besides storing the flag, the setter copies it and the current pozzDH into the
			// static fields of csiPozzetto. Being static, those fields are shared by every
			// csiFognatura in the process, and the last writer wins.
			set
			{
                setVar("pozzHautom",value);
				csiPozzetto.bHautom = value;
				csiPozzetto.DHAutom = pozzDH;
			}
		}
        [DisplayName("Abbassamento pozzetti"), Description("Abbassamento rispetto al collettore più in basso assegnata ai pozzetti in modalità automatica"), Category("M) Modellazione")]
        [Range("[0;2]"), SdM(uSdM.m, uSdM.m)]
        public double pozzDH
		{
			get
			{
				return getVarD("pozzDH");
			}
			set
			{
                if (this.checkRange("pozzDH", value)) {
                    setVar("pozzDH", value);
                    // Only an accepted value reaches the static csiPozzetto.DHAutom; a rejected
                    // one leaves both the stored value and the static unchanged.
                    csiPozzetto.DHAutom = value;
                }else
                {
                    this.showRange("pozzDH");
                }
            }
        }
        [DisplayName("Utilizza sottoreti"), Description("Consente di gestire più reti"), Category("M) Modellazione")]
		[TypeConverter(typeof(edsBooleanConverter))]
        public bool sottoreti
        {
            get
            {
                return getVarB("sottoreti");
            }
            set
            {
                // When true, draw also draws the main objects of the components referenced by the
                // model's csiModel objects.
                setVar("sottoreti", value);
            }
        }
        [DisplayName("Utilizza nodi"), Description("Utilizza i pozzetti come nodi"), Category("M) Modellazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool usaNodi
        {
            get
            {
                return getVarB("usaNodi");
            }
            set
            {
                setVar("usaNodi", value);
            }
        }


        // #######################################################################
        //  CONSTRUCTORS
        // #######################################################################
        public csiFognatura(csiComponent component)
            : base(component)
		{
		}
		/// <summary>
		/// This constructor runs init after the base constructor; the one-argument constructor
		/// above does not call init.
		/// </summary>
		public csiFognatura(csiComponent component, int index)
            : base(component, index)
		{
			init();
		}
		/// <summary>
		/// The base initialises first. Then _ListofTipo is pointed at FgnNet's list, and the stored
		/// pozzHautom and pozzDH are copied into csiPozzetto's statics, overwriting whatever
		/// another network left there.
		/// </summary>
		public override void init()
		{
			base.init();
            _ListofTipo = FgnNet._ListofTipo;
			csiPozzetto.bHautom = pozzHautom;
            csiPozzetto.DHAutom = pozzDH;
		}
        public override void setDefault()
        {
            base.setDefault();
            // Assigned through the property, so the value goes through setVar like a user edit.
            Ambito = "urbano";
        }

        // #######################################################################
        // OBJECT's INFO 
        // #######################################################################
        public override string objectName()
		{
			return "Fognatura";
		}
		public override int csiType()
		{
			return 5000;
		}
		/// <summary>
		/// The same icon index is returned for every mode: 8 * 22 + 1 = 177.
		/// </summary>
		public override int getIcon(int mode)// 0 = 16, 1 = 32, 2 = 64
		{
			return 8 * 22 + 1; // 22 = 177 
		}

        // #######################################################################
        // ENVIRONMENT INFO 
        // #######################################################################
        public override object getViewOptionObject(IEdsView view)
		{
			// A new options object is built on each call, seeded from the static
			// csiEMTrasporto.bVisualizzaVertici.
			csiFognatura.csiViewOption option = new csiFognatura.csiViewOption();
			
			option.VisualizzaVerticiInterni = csiEMTrasporto.bVisualizzaVertici;
			
			return option;
		}
		public override System.Collections.Generic.List<string> getViewMode(int drawmode)
		{
			// Views are offered only for drawmode 0; any other drawmode returns an empty list.
			System.Collections.Generic.List<string> views = new System.Collections.Generic.List<string>();

			if(drawmode == 0)
			{
				views.Add("Modello"); // implicit
                // Under isSS the extra view depends on the model extension (prffgn or fgn). Under
                // isEI it depends on application flags, so up to three views can follow Modello.
                if (csiTaskManager.isSS())
                {
                    if(this.getExt().Equals("prffgn"))
                    {
                        views.Add("Definizione profili");// si puo' attivare/disattivare tramite configurazione
                    }
                    if (this.getExt().Equals("fgn"))
                    {
                        views.Add("Verifica idraulica"); // si puo' attivare/disattivare tramite configurazione
                    }
                }else if(csiTaskManager.isEI())
                {
					if(csiTaskManager.app.getFlag("FGN.6"))                
	                    views.Add("Definizione profili");// si puo' attivare/disattivare tramite configurazione                
					if(csiTaskManager.app.getFlag("FGN.2"))                
	                    views.Add("Verifica idraulica"); // si puo' attivare/disattivare tramite configurazione
					if(csiTaskManager.app.getFlag("FGN.14"))                
	                    views.Add("Verifica statica"); // si puo' attivare/disattivare tramite configurazione                    
                }                
            }
			return views;
		}
		public override int getBIMManagerType()
		{
			return 300;
		}
		/// <summary>
		/// Only Comune gets a lookup: a list editor for type 108 lets the user choose, and the
		/// object then current for that type supplies the name. If none is current the field
		/// becomes empty, and other variables keep the value passed in.
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
            if(varname.Equals("Comune"))
            {
				csiActionCommand actionCommand = new csiActionCommand(component, this);
                actionCommand.SelectByListEditor("Seleziona da lista comuni",108,"", true);
				csiComune comune = (csiComune)component.getObject(108, component.getCurrentObject(108));
				if(comune != null)
				{
					return comune.Nome;
				}
				else
				{
					return "";
				}
            }
            return value;
		}
		public override string[] getConfigurationElementsForModify()
		{
			return new string[3]{
                "CollettoreScarico",
                "CalcoloReteFognatura",
                "LeggePioggia"
            };
        }
		
		// ####################################################################################################
		// WIZARD dati base
		// ####################################################################################################
		public override object getWizardData()
		{
            // The wizard starts from a new csiWizardDataFgnNet. A default name is proposed only
            // when the model already holds more than one object of this type, and a single
            // non-null sub-component may add its own data.
            csiWizardDataFgnNet data = new csiWizardDataFgnNet(component);

            if(component.getDataCount(this.csiType()) > 1)
            {
                data.Nome = component.getNextName(this.csiType(), "");
            }

            if(component.subComponents.Count == 1 && object.Equals(component.subComponents[0], null)==false)
			{
				component.subComponents[0].initWizardData(data);
			}

            return data;
		}
		public override void setWizardData(object data)
		{
			// The cast requires the object built by getWizardData. Steps run in this order: basic
			// properties, per-host calculation parameters, default collector, rain law, territory
			// realignment, then the sub-component.
			csiWizardDataFgnNet wdata = (csiWizardDataFgnNet)data;

			Comune = wdata.Comune;
			Nome = wdata.Nome;
			Tipo = wdata.Tipo;
			Ambito = wdata.Ambito;

			// Under isEI with an fgn model, Dotazione and Kp go to three parameter objects, with
			// Cp also going to the last two, and the simulation flag goes to the model object.
			// Each target is skipped when absent. Under isSS only the first object receives
			// Dotazione and Kp.
			if(csiTaskManager.isEI() && getExt().Equals("fgn"))
			{
                csiObject lparam = component.getObject(3134,1); 
				if(!(lparam == null))
				{
					lparam.setVar("Dotazione",wdata.Dotazione);
					lparam.setVar("Kp",wdata.Kp);
				}
                csiObject cparam = component.getObject(3168,1); // FgnCalcoloNetCAD
				if(!(cparam == null))
				{
					cparam.setVar("Dotazione",wdata.Dotazione);
					cparam.setVar("Kp",wdata.Kp);
					cparam.setVar("Cp",wdata.Cp);
				}
                csiObject csiFgnScelte = component.getObject(3169,1); // FgnScelte
				if(!(csiFgnScelte == null))
				{
					csiFgnScelte.setVar("Dotazione",wdata.Dotazione);
					csiFgnScelte.setVar("Kp",wdata.Kp);
					csiFgnScelte.setVar("Cp",wdata.Cp);
				}
				csiObject model = component.getObject(184,1);// Model
				if(model != null)
				{
					model.setVar("AmbienteSimulazione", wdata.bAmbienteSimulazione);
				}
			}
			else if(csiTaskManager.isSS() && getExt().Equals("fgn"))
			{
                csiObject lparam = component.getObject(3134,1); 
				if(!(lparam == null))
				{
					lparam.setVar("Dotazione",wdata.Dotazione);
					lparam.setVar("Kp",wdata.Kp);
				}
			}
			
			// DEFAULT COLLETTORE 
			if(wdata.collettore != null)
			{
				// A default collector from the wizard, when one was given, becomes the component's
				// default object.
				component.setDefaultObject(wdata.collettore);
			}

            // The description is taken from LegPio._ListofTipoLeggePioggia at position legpio.
            // Only legpio 0, 1 and 2 copy coefficients, each into its own set of fields, so any
            // other choice sets the description alone.
            csiLeggePioggia lpParam = (csiLeggePioggia)component.getObject(3122, 1);
			if(!(lpParam == null))
			{
				lpParam.Descrizione = LegPio._ListofTipoLeggePioggia[wdata.legpio];
				if(wdata.legpio == 0)
				{
					lpParam.a = wdata.legpio1_a;
					lpParam.n = wdata.legpio1_n;
				}
				else if(wdata.legpio == 1)
				{
					lpParam._a = wdata.legpio2_a;
					lpParam._n = wdata.legpio2_n;
					lpParam.a1 = wdata.legpio2_a1;
					lpParam.n1 = wdata.legpio2_n1;
					lpParam.to = wdata.legpio2_to;
				}
				else if(wdata.legpio == 2)
				{
					lpParam.__a = wdata.legpio3_a;
					lpParam.b = wdata.legpio3_b;
					lpParam.m = wdata.legpio3_m;
				}
			}

            // RIALLINEAMENTO TERRITORIO /////////////////////////////////////////////////
            double tX = territorio.getX(0);
            double tY = territorio.getY(0);

            // When the territory's first vertex is off the origin, OnMoveTerritorio receives its
            // negated coordinates: a vertex at (1000, 2000) gives p = (-1000, -2000). A vertex
            // already at (0, 0) skips the move.
            if (tX != 0.0 || tY != 0.0)
            {
                point3D p = new point3D(-tX, -tY);

                component.OnMoveTerritorio(p);
            }
            ////////////////////////// 

            if (component.subComponents.Count == 1)
			{
				// The sub-component applies its share of the wizard data last, after this object's
				// values are in place.
				component.subComponents[0].applyWizardData(data);
			}

		}

		// ####################################################################################################
		// MENU BASED COMMANDS 
		// ####################################################################################################
		public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
		{
			// Starts from the base commands, or an empty dictionary if base returns null, and adds
			// entries keyed by title; ExecuteAction and isEnabledCommand match on these same
			// titles. The dictionary is rebuilt on every call.
			System.Collections.Generic.Dictionary<string, csiActionCommand> commands = base.getCommands();

			if(object.Equals(commands, null))
			{
				commands = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
			}

			if((csiTaskManager.isSS() && getExt().Equals("prffgn"))
				||
				(csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.6"))
				)
			{
				csiActionCommand actionDefProfilo = new csiActionCommand(component, this);
	
				actionDefProfilo.cmd        = 17;
				actionDefProfilo.cmd_cad    = 11;
				actionDefProfilo.ot_type    = csiType();
				actionDefProfilo.objID      = this.ID;
				actionDefProfilo.icon       = 8*41;
				// The action number follows the count at the time of adding: with two base
				// commands this one gets 3.
				actionDefProfilo.action     = commands.Count + 1;
				actionDefProfilo.title      = "Definisci Profilo";
				actionDefProfilo.text       = "Seleziona i collettori:";
				actionDefProfilo.bCADView   = true;

				// Dictionary.Add throws ArgumentException if a command with the same title is
				// already present.
				commands.Add(actionDefProfilo.title, actionDefProfilo);
			}

            if ((csiTaskManager.isSS() && this.getExt().Equals("fgn")) || 
				(csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.2")))
            { 
                csiActionCommand actionCalcolo = new csiActionCommand(component, this);

                actionCalcolo.cmd = 6; // dati generali
                actionCalcolo.ot_type = 3134;// FgnNetParam (index=1)
                actionCalcolo.objID = 1;
                actionCalcolo.icon = 8 * 131 + 7;
                actionCalcolo.title = "Calcolo";
                actionCalcolo.bDataEditView = true;
                actionCalcolo.bCADView = true;

                commands.Add(actionCalcolo.title, actionCalcolo);
            }

			// Exporting is offered only under isSS, for an fgn model, when the prffgn domain is
			// enabled. Here cmd, rather than action, takes the next number, and bSend2obj is set.
			if (csiTaskManager.isSS() && getExt().Equals("fgn") && csiTaskManager.app.getDomainEnabled("prffgn"))
			{
				csiActionCommand actionEsportaProfilo   = new csiActionCommand(component, this);

                actionEsportaProfilo.cmd            = commands.Count + 1;
                actionEsportaProfilo.bSend2obj      = true;
				actionEsportaProfilo.ot_type        = this.csiType();
				actionEsportaProfilo.objID          = this.ID;
				actionEsportaProfilo.title          = "Esporta profili";
				actionEsportaProfilo.bDataEditView  = true;
				actionEsportaProfilo.icon           = 6*41 + 2; 
				

                commands.Add(actionEsportaProfilo.title, actionEsportaProfilo);
			}

            // Under isEI each further command depends on its own application flag.
            if (csiTaskManager.isEI())
            {
				
				// PROGETTO ################################
				if(csiTaskManager.app.getFlag("FGN.7"))
				{
					csiActionCommand actionCalcoloNetCAD = new csiActionCommand(component, this);

					actionCalcoloNetCAD.cmd = 6; // dati generali
					actionCalcoloNetCAD.ot_type = 3169;// FgnScelte 
					actionCalcoloNetCAD.objID = 1;
					actionCalcoloNetCAD.icon = 8 * 149;
					actionCalcoloNetCAD.title = "Progetto";
					actionCalcoloNetCAD.bDataEditView = true;
					actionCalcoloNetCAD.bCADView = true;

                    commands.Add(actionCalcoloNetCAD.title, actionCalcoloNetCAD);
				}

				// COMPUTO ################################
				if(csiTaskManager.app.getFlag("FGN.8"))
				{
					csiActionCommand actionComputo = new csiActionCommand(component, this);

					actionComputo.cmd = 6; // dati generali
					actionComputo.ot_type = (41*6)+2;// ComputoNet
					actionComputo.objID = 1;
					actionComputo.icon = 8 * 33 + 6;
					actionComputo.title = "Computo";
					actionComputo.bDataEditView = true;
				
					commands.Add(actionComputo.title, actionComputo);
				}

				// VERIFICHE STATICHE ################################ 
				if(csiTaskManager.app.getFlag("FGN.14"))
				{
					csiActionCommand actionVerificheStatiche = new csiActionCommand(component,this);

                    actionVerificheStatiche.cmd = 1;
                    actionVerificheStatiche.ot_type = 3124;//FgnVerificaStaticaTubo
                    actionVerificheStatiche.icon = 8 * 139 + 7;
					actionVerificheStatiche.title = "Verifiche statiche";// FgnVerificaStaticaTubo
					// The filter keeps objects with ID above 1, the same condition draw applies
					// before circling sections.
					actionVerificheStatiche.filter = "ID>1";
					actionVerificheStatiche.bDataEditView = true;
					actionVerificheStatiche.bCADView = true;

					commands.Add(actionVerificheStatiche.title, actionVerificheStatiche);
				}
			}

            return commands;
		}
		/// <summary>
		/// Each listed view mode has its own allow-list matched on command titles, mostly by
		/// substring, so any title containing Proprietà or Check is enabled in all of them. View
		/// modes not listed fall through to the final return and enable every command.
		/// </summary>
		public override bool isEnabledCommand(string title,csiDrawMode mode)
		{
			if(mode.viewmodeName.Equals("Modello") ||
				mode.viewmodeName.Equals("") || 
				mode.viewmodeName.Equals("Default"))
			{
				if(title.Contains("Proprietà"))
				{
					return true;
				}
				else if(title.Contains("Check"))
				{
					return true;
				}
				else if(title.Contains("schema"))
				{
					return true;
				}
				else if(title.Equals("Profilo semplificato") && (this.getExt().Equals("prffgn") || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.6"))))
				{
					return true;
				}
				else
				{
					return false;
				}
			} 
			else if(mode.viewmodeName.Equals("Definizione profili"))
			{
				if(title.Contains("Proprietà"))
				{
					return true;
				}
				else if(title.Contains("Check"))
				{
					return true;
				}
				else if(title.Equals("Definisci Profilo") && component.getDataCount(115) > 0 && 
						(this.getExt().Equals("prffgn") || (csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.6"))))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if(mode.viewmodeName.StartsWith("Verifica idraulica"))
			{
				if(title.Contains("Proprietà"))
				{
					return true;
				}
				else if(title.Contains("Check"))
				{
					return true;
				}
                else if(title.Contains("Calcolo") && 
					(
					(csiTaskManager.isSS() && this.getExt().Equals("fgn")) ||
					(csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.2"))
					))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if(mode.viewmodeName.StartsWith("Verifica statica"))
			{
				if(title.Contains("Proprietà"))
				{
					return true;
				}
				else if(title.Contains("Check"))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if(mode.viewmodeName.Equals("Analisi"))
			{
				if(title.Contains("Proprietà"))
				{
					return true;
				}
				else if(title.Contains("Check"))
				{
					return true;
				}
				else if(title.Contains("Analisi"))
				{
					return true;
				}
				else if(title.Contains("Esplora"))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if(mode.viewmodeName.Equals("Progetto"))
			{
				if(title.Contains("Proprietà"))
				{
					return true;
				}
				else if(title.Contains("Check"))
				{
					return true;
				}
				else if(title.Contains("Progetto"))
				{
					return true;
				}
				else if(title.Contains("Esplora"))
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			return true;
		}
		/// <summary>
		/// Children are shown only in the model view (Modello, empty or Default); every other view
		/// mode hides them.
		/// </summary>
		public override bool isEnabledChild(string child, csiDrawMode mode)
		{
			if(!(
				mode.viewmodeName.Equals("Modello") ||
				mode.viewmodeName.Equals("") || 
				mode.viewmodeName.Equals("Default")))
			{
				return false;
			}
			
			return true;

        }
        public override bool isEnabledViewMode(string title, csiDrawMode mode)
        {
            return true;
        }

        public override bool ExecuteAction(object sender, int action,int param1, int param2, string param3)
		{
            // The action number is turned back into a title through a freshly built command
            // dictionary, so the branches below depend on titles staying equal to those set in
            // getCommands.
            string strTitle = component.getCommandKey(getCommands(), action);

            // Any title containing Check hands over to the component's action 2001 and ends here.
            if (strTitle.Contains("Check"))
            {
                this.component.ExecuteAction(this, 2001);
                return true;
            }
            else if(strTitle.Equals("Definisci Profilo"))
			{
				// param3 carries the collector selection, and empty means the command was
				// cancelled. An empty result from getCheckProfilo is reported as an invalid
				// profile and nothing is created.
				if(!param3.Equals(""))
				{
					string profilo = component.getCheckProfilo(param3);
					if(profilo.Equals(""))
					{
						csiActionCommand.ShowMessage(component, this, "Profilo non valido");
						return true;
					}

                    csiProfilo Prof = csiProfilo.add(component, 1, "", profilo);

					if(Prof != null)
					{
						// sender is used as the CAD view. After the new profile is redrawn in mode
						// 3, the theme is switched off and on again.
						IEdsCADView view = sender as IEdsCADView;
						Prof.redraw(view, 3);

                        view.activateTheme(false);
						view.activateTheme(true);

                        csiActionCommand.ShowMessage(component, this, "Profilo <" + Prof.Nome + "> creato con successo");
					}
				}
                else
                {
                    csiActionCommand.ShowMessage(component, this, "Profilo annullato");
                }
                return true;
            }		
			
			if(strTitle.Equals("Esporta profili"))
			{				
                // The active file at index 0 is copied to the chosen name, overwriting any
                // existing file, together with its .default companion when one exists; the copy is
                // then opened as a component.
                string fullfilename = csiActionCommand.SaveFileDialog(component,this,"Seleziona nome", "file profili *prffgn|*.prffgn");

				if(!fullfilename.Equals(""))
				{
					string tmpFgnprf = component.getActiveFileName(0);

					File.Copy(tmpFgnprf, fullfilename, true);
					if(File.Exists(tmpFgnprf + ".default"))
					{
						File.Copy(tmpFgnprf + ".default", fullfilename+".default", true);
					}
					
					csiActionCommand.openComponent(this.component,this, fullfilename);
				}
				return true;
			}
			if(strTitle.Equals("Utenze"))
			{
				// Only a non-empty link in param3 triggers the lookup. The linked object's
				// association type selects objects matching Utenza.* into the cleared selection of
				// type 496, which is then shown in a list editor.
				if(param3!=("")){
					csiObject obj = csiObjectLink.getCsiObject(component,param3); 

					if(!object.Equals(obj, null))
					{
						int iAssociationType = obj.getAssociationName();

                        component.resetSelectedData(496);
						component.selectedObjectsAssociate(iAssociationType, "Associa a", "Utenza.*");
	
						csiActionCommand.ShowListEditorSelected(component, this, 496, "Utenze collegate");
					}
				}
				return true;
			}	
			if(strTitle.Equals("Generazione pozzetti"))
			{
				// param3 must split on ';' into exactly two parts before the object of type 3175
				// with index 1 is opened in an editor. This branch does not return, so control
				// still reaches base.ExecuteAction.
				if(!object.Equals(param3, null))
				{
					string[] ss = param3.Split(';');
					if(ss.Length == 2)
					{
						csiGeneraPozzetti genera = (csiGeneraPozzetti)component.getObject(3175, 1);
						if(!object.Equals(genera, null))
						{
							csiActionCommand actionCommand = new csiActionCommand(component, this);
							actionCommand.EditObject(3175, 1, "", false);
						}
					}
				}
			}

			return base.ExecuteAction(sender, action,param1,param2,param3);
		}

		/// <summary>
		/// Reads key=value lines from a text file. Recognised keys are Nome, Tipo, Ambito and keys
		/// starting with Affondamento or Passo; the last two go through the range-checked setters.
		/// Returns false only when the file does not exist.
		/// </summary>
		public override bool loadExternalData(string filename)
		{
			if(!File.Exists(filename))
			{
				return false;
			}

			FileInfo fi = new FileInfo(filename);

			StreamReader sR = new StreamReader(filename);

			string str = sR.ReadLine();
			int cnt = 0;

			while(!object.Equals(str, null))
			{
				// The empty test comes first, so str[0] is read only on non-empty lines; lines
				// starting with # are skipped as comments.
				if(str.Equals("") || str[0] == '#')
				{
					str = sR.ReadLine();
				}
				else 
				{
					// Splitting on '=' with empty entries removed: Affondamento=1.5 gives two
					// parts and sets Zini to 1.5. Nome= gives one part and a=b=c gives three, and
					// both are ignored.
					string[] vss = str.Split(new Char[]{'='}, StringSplitOptions.RemoveEmptyEntries);

					if(vss.Length == 2)
					{
						string vs = vss[0];
						string var = vss[1];
						if(vs.Equals("Nome"))
						{
							setVar("Nome",var);
						}
						else if(vs.Equals("Tipo"))
						{
							Tipo = var;
						}
						else if(vs.Equals("Ambito"))
						{
							Ambito = var;
						}
						else if(vs.StartsWith("Affondamento"))
						{
							Zini = Convert.ToDouble(var);
						}
						else if(vs.StartsWith("Passo"))
						{
							deltaZ = Convert.ToDouble(var);
						}

						cnt++;
					}

					str = sR.ReadLine();
				}
			}

			sR.Close();

			return true;
		}

        // note: effettuare il check delle lunghezze e pendenze di calcolo dei collettori di scarico
        public void checkLunghezzePendenzeCalcolo()
        {
            // Copies each collector's measured length and slope into lunghezza_calc and
            // pendenza_calc, each only when its automatic flag is on. printRelazioneCalcolo calls
            // this before building the report.
            if (this.LungCalcAutom || this.PendCalcAutom)
            {
                foreach (csiObject o in component.getObjects(115)) //csiCollettoreScarico
                {
                    csiCollettoreScarico cv = o as csiCollettoreScarico;

                    if (this.LungCalcAutom)
                    {
                        cv.setVar("lunghezza_calc", cv.Lunghezza);
                    }
                    if (this.PendCalcAutom)
                    {
                        cv.setVar("pendenza_calc", cv.pendenza);
                    }
                }
            }
        }
		
		// ####################################################################################################
		// DRAW
		// ####################################################################################################
		public override void draw(csiDrawMode mode)
		{
			// The static references of csiPozzetto and csiEMTrasporto are cleared before base.draw
			// runs, so it starts without values left by an earlier draw.
			csiPozzetto.rif = null;
			csiPozzetto.territorio = null;
			csiEMTrasporto.territorio = null;
			csiEMTrasporto.rif = null;

            base.draw(mode);

			if(mode.drawmode == 0)
			{
				// In drawmode 0 and viewmode 4, a circle is drawn on the layer of type 3124 for
				// each such object with ID above 1 that links to a collector of type 115. The
				// circle is green when Verifica is soddisfatta and red otherwise.
				if(mode.viewmode == 4)	// progetto
				{
					// draw
					string layerN = component.getObject(3124).getLayerName(mode);

					mode.view.addLayer(layerN, csiColor.foreground, 0, true);

					if(mode.view.isOnLayer(layerN))
					{
						mode.view.changeLayer(layerN);

						// disegna i cerchietti intorno alle sezioni
						csiObject[] objs = component.getObjectsFS(3124, "ID>1", "");

						if(objs != null && objs.Length != 0)
						{
							for(int i = 1; i <= objs.Length; i++)
							{
								csiVerificaStaticaTubo vst = objs[i - 1] as csiVerificaStaticaTubo;

								if(vst.ID > 1)
								{
									if(!vst.Link.Equals(""))
									{
										csiObject clink = csiObjectLink.getCsiObject(component,vst.Link);
										if(clink != null)
										{
											if(clink.csiType() == 115)
											{
												// The link position is 1-based: pos 3 needs at least
												// three coordinates and places the circle, radius
												// 5.0, at p[2].
												int pos = Convert.ToInt16(csiObjectLink.getPos(component, vst.Link));

												point3D[] p = clink.loadCoords(mode.drawmode);

												if(p != null && p.Length >= pos)
												{
													IEdsCADView cv = (IEdsCADView)mode.view;

                                                    ((IEdsDrawView)cv).setLink(vst.csiType(),vst.ID);

                                                    cv.setTooltip(vst.getTooltip(mode));

													if(vst.Verifica == "soddisfatta")
													{
														cv.setColor(csiColor.green);
													}
													else
													{
														cv.setColor(csiColor.red);
													}

													cv.addCircle(p[pos - 1].x, p[pos - 1].y, 5.0);

													mode.view.changeLayer(layerN);
												}
											}
										}
									}
								}
							}
						}
						
						// Drawing returns to layer 0 once the circles are done.
						mode.view.changeLayer("0");
					}
				}
			}

			// se utilizzare le sottoreti --> draw dei sottoreti 
			if(sottoreti)
			{
				// Each csiModel's Riferimento is appended to the active file name at index 3 to
				// find an open component, whose main object draws with the same mode. Models whose
				// component or main object is not found are skipped.
				csiObject[] objs = component.getObjects(149);

				if(objs != null && objs.Length > 0)
				{
					string pathfilename = component.getActiveFileName(3);

					foreach(csiObject obj in objs)
					{
						csiModel model = obj as csiModel;
						if(model != null)
						{
							csiComponent subc = csiTaskManager.getDomainByFilename(pathfilename + model.Riferimento); 

							if(subc != null)
							{
								csiObject mobj = subc.getMainObject();
								
								if(mobj != null)
								{
									mobj.draw(mode);
								}
							}
						}
					}
				}
			}


		}


		// ####################################################################################################
		// PRINT
		// ####################################################################################################
		public override string getDocumentTemplate(int index)
		{
			// The path is output path + model extension without its first character +
			// \object.Template.<index>.docx; for example, extension .fgn and index 1 give
			// ...fgn\object.Template.1.docx. Tipo at positions 1, 2 and 3 of FgnNet._ListofTipo
			// passes suffix a, b or c to ExtPath.AppendTo, and other positions keep the plain
			// name.
			string rootpath = component.getOutputPath();

            string printTemplate = rootpath + component.getModelExt().Substring(1) + "\\" + "object.Template." + index.ToString() + ".docx";

            int itipo = ExtStrings.indexOf(Tipo, FgnNet._ListofTipo);

            if (itipo == 1)
            {
                printTemplate = ExtPath.AppendTo(printTemplate, "a");
            }
            else if (itipo == 2)
            {
                printTemplate = ExtPath.AppendTo(printTemplate, "b");
            }
            else if (itipo == 3)
            {
                printTemplate = ExtPath.AppendTo(printTemplate, "c");
            }

            return printTemplate;
        }
	
        /// <summary>
        /// Index 1 prints the calculation report, first asking for confirmation when the network is
        /// not calculated. Index 2 prints the rain-law report, and other indexes only show a
        /// message. The report methods are handed to PrintProcess as callbacks, and this method
        /// always returns an empty string.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
		{
			string rootpath = component.getOutputPath();

            string printTemplate = rootpath + component.getModelExt().Substring(1) + "\\" + "object.Template." + index.ToString() + ".docx";

            csiActionCommand actionCommand = new csiActionCommand(component, this);

            switch (index)
			{
				case 1:
                    if(!this.component.bCalculate && !csiActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?"))
                    {
                        return "";
                    }

                    actionCommand.PrintProcess("Stampa RELAZIONE DI CALCOLO", printRelazioneCalcolo, printTemplate,mode);
					break;
				case 2:
                    actionCommand.PrintProcess(title, printRelazioneLeggePioggia, printTemplate, mode);
					break;
				default:
					csiActionCommand.ShowMessage(component, this, "Impossibile creare il template: " + printTemplate);
					break;
			}
			return "";
		}

		// ####################################################################
		// RELAZIONE DI CALCOLO 
		public string printRelazioneCalcolo(string template,int mode)
		{
			// calcola
			if(csiTaskManager.isEI())
			{
                // Under isEI the calculation object is recalculated with @print, and calculation
                // lengths and slopes are refreshed, before any report part is built.
                csiObject csiFgnCAlcoloNetCAD = component.getObject(3168, 1); // FgnCalcoloNetCAD
				if(csiFgnCAlcoloNetCAD != null)
				{
					csiFgnCAlcoloNetCAD.recalc("@print");
				}
			}

			checkLunghezzePendenzeCalcolo();

			// printProcess and printProcessLabel report progress to the component as a value with
			// a label.
			component.printProcess = 0;
			component.printProcessLabel = "Check tipologie...";
			component.printProcess = 5;

			// PARAMETRI TRASPORTO  
			component.printProcessLabel = "Legge di pioggia...";
			
			string outputPath = component.getOutputPath() + component.getModelExt().Substring(1) + "\\";

            // PARAMETRI CALCOLO FOGNATURA 
            csiObject fgnparam = component.getObject(3134,1);
            // Both the calculation parameters and the rain law are required; without either, the
            // method returns an empty string and no document is made.
            if(fgnparam == null)
			{
				return "";
			}

			// PARAMETRI LEGGE DI PIOGGIA 
            csiLeggePioggia lpParam = (csiLeggePioggia)component.getObject(3122, 1);
			if(lpParam == null)
			{
				return "";
			}

            int ilpDescrizione = ExtStrings.indexOf(lpParam.Descrizione, LegPio._ListofTipoLeggePioggia);

			component.printProcess = 10;
			string lpTemplate = "";

			// Rain-law descriptions other than position 4 select LeggePioggia<i>.docx. For
			// position 4 the compartment index is reduced by one, so the compartment at position 3
			// gives LeggePioggia4_2.docx, while position 0 gives -1 and is rejected as unknown.
			if(ilpDescrizione != 4)
			{
				lpTemplate = outputPath + "LeggePioggia" + ilpDescrizione.ToString() + ".docx";
			}
			else
			{
				int iCompartimento = ExtStrings.indexOf(lpParam.Compartimento,LegPio._ListofCompartimenti) - 1;
				if(iCompartimento == -1)
				{
                    csiActionCommand.ShowMessage(component,this, "Compartimento sconosciuto: " + lpParam.Compartimento);
					return "";
				}

				lpTemplate = component.getOutputPath() + component.getModelExt().Substring(1) + "\\" + "LeggePioggia4_" + iCompartimento.ToString() + ".docx";
			}

			// A missing rain-law template stops the report with a message.
			if(!File.Exists(lpTemplate))
			{
                csiActionCommand.ShowMessage(component, this, "Impossibile trovare il template: " + lpTemplate);
				return "";
			}
			component.printProcess = 15;
			
			// GENERA TEMPLATE DI LEGGEPIOGGIA ############################################
            csiPrintDocument printPF_LegPio = new csiPrintDocument(component, "LeggePioggia", lpParam.index);

            // The rain-law section is rendered from its template and copied to LeggePioggia.docx
            // in the output folder, overwriting an earlier copy.
            printPF_LegPio.setFormatExt("docx");

			printPF_LegPio.open(lpTemplate);

			printPF_LegPio.expandTables(true);

			printPF_LegPio.convertText();

			printPF_LegPio.close();

			File.Copy(printPF_LegPio.getOutput(), outputPath + "LeggePioggia.docx", true);

			// METODO DI CALCOLO 
			component.printProcessLabel = "Metodo di calcolo...";

            string metodo = fgnparam.getVarS("Metodo");
            string formulaK = fgnparam.getVarS("FormulaK");

			// Metodo and FormulaK choose which fixed file becomes Metodo.docx. An Invaso-K with
			// another FormulaK, or an unlisted method, copies nothing and leaves any existing
			// Metodo.docx in place.
			if(metodo.Equals("Invaso"))
			{
                File.Copy(outputPath + "Metodo1.docx", outputPath + "Metodo.docx", true);
			}
			else if(metodo.Equals("Corrivazione"))
			{
                File.Copy(outputPath + "Metodo2.docx", outputPath + "Metodo.docx", true);
			}
			else if(metodo.Equals("Invaso-K"))
			{
				if(formulaK.Equals("Desbordes"))
				{
                    File.Copy(outputPath + "Metodo3a.docx", outputPath + "Metodo.docx", true);
				}
				else if(formulaK.Equals("Ciaponi e Papiri"))
				{
                    File.Copy(outputPath + "Metodo3b.docx", outputPath + "Metodo.docx", true);
				}
			}
			else if(metodo.Equals("Invaso-Iannelli"))
			{
                File.Copy(outputPath + "Metodo4.docx", outputPath + "Metodo.docx", true);
			}

			// FORMULA DI RESISTENZA 
			component.printProcessLabel = "Formula di resistenza...";

            // The resistance formula's position in FgnNet._ListofFormula selects
            // formulaResistenza<i>.docx, which is copied to formulaResistenza.docx.
            int iformula = ExtStrings.indexOf(fgnparam.getVarS("Formula"), FgnNet._ListofFormula);
			File.Copy(outputPath + "formulaResistenza" + iformula.ToString() + ".docx", outputPath + "formulaResistenza.docx", true);


			// TIPOLOGIE DI CALCOLO ##################################################
			
			# region TIPOLOGIE 	            

            component.ClearUtilizzoTipologie();
			// Usage marks are reset on the component, and on cmpTipologie when present, then set
			// again per shape below.
			if(component.cmpTipologie != null)
			{
				component.cmpTipologie.ClearUtilizzoTipologie();
			}

			string[] tipologie = new string[]{"Circolare cava","Ovoidale","Scatolare","Scatolare con fondello centrale","Scatolare con fondello laterale","Trapezia"};

			// For each listed cross-section shape with a template present, usage is updated from
			// the collectors and only tipologie marked Utilizzata=true are printed. The result is
			// copied to <shape>.docx, and shapes without a template are skipped.
			foreach(string strtipo in tipologie)
			{
				string strpath = outputPath + "list.Tipologia.Forma2D." + strtipo + ".docx";
				if(!File.Exists(strpath))
				{
					continue;
				}

				component.UpdateUtilizzoTipologie(strtipo, "CollettoreScarico");

                csiPrintDocument printPF_Tipologia = new csiPrintDocument(component, "Tipologia", 1);

                printPF_Tipologia.setFormatExt("docx");

                printPF_Tipologia.addFilter(208, "Utilizzata=true");

				printPF_Tipologia.open(strpath);

				printPF_Tipologia.expandTables(true);

				printPF_Tipologia.convertText();

				printPF_Tipologia.close();

                File.Copy(printPF_Tipologia.getOutput(), outputPath + strtipo + ".docx", true);
			}

			#endregion

			// GENERAZIONE TEMPLATE #################################################
			component.printProcess = 20;// 20%

			// Same a/b/c suffix rule as getDocumentTemplate, applied to the template passed in.
			int iTipo = ExtStrings.indexOf(this.Tipo, FgnNet._ListofTipo);

			if(iTipo == 1)
			{
				template = ExtPath.AppendTo(template, "a");
			}
			else if(iTipo == 2)
			{
				template = ExtPath.AppendTo(template, "b");
			}
			else if(iTipo == 3)
			{
				template = ExtPath.AppendTo(template, "c");
			}

            csiPrintDocument printPF = new csiPrintDocument(component, "Fognatura", index);
            // The output format comes from Document.ViewFormat (default pdf), or from
            // Document.EditFormat (default docx) when mode is 1.
            printPF.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));

            if(mode == 1)
            {
                printPF.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }

            // The final name joins active file names 3 and 2 with .Relazione di calcolo and the
            // chosen format extension.
            string outfullfilename = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + printPF.formatExt;
			
			// Steps run in a fixed order on the opened document: includes, conditional blocks,
			// block expansion, tables, text, then close. The fixed-name files copied above already
			// exist by the time checkInclude runs.
			if(printPF.open(template, component.getOutputPath() + "fgn\\") == true)
			{
				component.printProcessLabel = "Inclusione file...";

				printPF.checkInclude();

				component.printProcess = 10;

				component.printProcessLabel = "Conversione blocchi...";

				printPF.testConditionalBlocks(2);

				component.printProcess = 25;
				component.printProcessLabel = "Espansione blocchi...";

				printPF.expandBlocks();

				component.printProcess = 30;
				component.printProcessLabel = "Conversione tabelle...";

				printPF.expandTables(true);
				
				component.printProcess = 70;
				component.printProcessLabel = "Conversione testo...";

				printPF.convertText();

				component.printProcess = 90;
				component.printProcessLabel = "Chiusura...";

				printPF.close(true);

				component.printProcess = 100;

                // If copying to the final name or deleting the intermediate file fails, the
                // intermediate output path is returned instead.
                try
                {
                    File.Copy(printPF.getOutput(), outfullfilename, true);
                    File.Delete(printPF.getOutput());
                }
                catch
                {
                    return printPF.getOutput();
                }
                return outfullfilename;
			}
			else
			{
				component.printProcessLabel = "Impossibile creare il documento";
				component.printProcess = 100;
				return "";
			}
        }
		

		// ####################################################################
		// RELAZIONE LEGGE DI PIOGGIA
		public string printRelazioneLeggePioggia(string template,int mode)
		{
			// LEGGE DI PIOGGIA
			csiLeggePioggia lp = (csiLeggePioggia)component.getObject(3122,1);

			// The rain-law report needs the rain-law object and a station whose Nome matches its
			// Stazione. That station is made current for type 5012 before printing; otherwise a
			// message is shown and nothing is printed.
			if(object.Equals(lp, null))
			{
				return "";
			}
			
			// SET STAZIONE DI PIOGGIA 
            csiStazionePioggia stp = (csiStazionePioggia)component.getObject(5012, "Nome", lp.Stazione);
            if (!object.Equals(stp, null))
            {
                component.setCurrentObject(5012, stp.index);
            }
            else
            {
                csiActionCommand.ShowMessage(component, this, "La legge di pioggia non ha una stazione di pioggia assegnata");
                return "";
            }

            csiPrintDocument printPF = new csiPrintDocument(component, "LeggePioggia", 1);

			// mode 0 uses the view format; any other mode uses the edit format.
			if(mode==0)
                printPF.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			else
                printPF.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            string outfullfilename = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione legge di pioggia." + printPF.formatExt;
			
			// The result of open is not tested here, and progress is set through
			// printPF.setProcess; trim runs after text conversion and before close.
			printPF.open(template);

			printPF.setProcess(30);
			printPF.testConditionalBlocks();
			
			printPF.setProcess(50);
			printPF.expandBlocks();
			
			printPF.setProcess(60);
			printPF.expandTables(true);
			
			printPF.setProcess(80);
			printPF.convertText();
			printPF.trim();
			
			printPF.setProcess(100);
			printPF.close();

            // A failed copy or delete returns the intermediate output path instead of the final
            // name.
            try
            {
                File.Copy(printPF.getOutput(), outfullfilename, true);
                File.Delete(printPF.getOutput());
                return outfullfilename;
            }
            catch
            {
                return printPF.getOutput();
            }
        }
    }
}
