/*
 * Provides the pile-foundation object ("Palificata") for a CAD and data-editing host: it exposes
 * editable properties to a property grid, registers its commands, draws plan and section views,
 * and produces calculation reports. The host's component supplies every related object (terrain,
 * project, soil surveys, piles, rebar), looked up by type code and name or link. Commands built in
 * getCommands are later resolved by key in ExecuteAction, so both must agree on the titles.
 * Drawing runs through draw, which loads coordinates for the draw mode and dispatches on the
 * chosen view. Analysis and load and rebar display are delegated to the project object returned by
 * getProgetto.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Collections.Generic;
using System.ComponentModel;
using static selbeZa.csiCodiciOggetto;

namespace selbeZa
{
	public class csiPalificata : csiFondazione
	{
		// modi di disegno: pianta e sezione (getViewMode risponde alla sezione)
		private const int cdrawPlan = 0;
		private const int cdrawSection = 2;
		private const string catGenerale = "A) Generale";
		private const string catTerreno = "B) Caratteristiche terreno";
		private const string catGeometria = "C.1) Geometria";
		private const string catGeometriaBicchiere = "C.2) Geometria bicchiere";
		private const string catGeometriaPali = "C.3) Geometria pali";
		private const string catRisultati = "R) Risultati";
		private const string catVerifiche = "V) Verifiche";

		/// <summary>
		/// Option lists shared by every instance; the first entry of each list is the default
		/// returned by the matching property getter when no valid value is stored.
		/// </summary>
		public static string[] _ListofTipoPali = { "Trivellati", "Infissi" };
		public static string[] _ListofTipoVincolo = { "Cerniera", "Incastro" };
		/// <summary>
		/// Stays null until init fills it from the component, so the standard values for Terreno
		/// depend on init having run at least once.
		/// </summary>
		public static string[] _ListofTerreni = null;

		private Palificata palificata;
		/// <summary>
		/// Reassigned by getGlobalCoords on each call.
		/// </summary>
		private csiProgettoPalificata progetto;

		private csiTerritorio territorio;

		public bool bCalculate = false;

		/// <summary>
		/// Turns the matching string properties into closed drop-down lists: values are exclusive,
		/// so the grid accepts only entries from the list chosen by property name; any other
		/// property name gets null.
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
				if (context.PropertyDescriptor.Name.Equals("TipoPali"))
				{
					return new StandardValuesCollection(_ListofTipoPali);
				}
				if (context.PropertyDescriptor.Name.Equals("TipoVincolo"))
				{
					return new StandardValuesCollection(_ListofTipoVincolo);
				}
				if (context.PropertyDescriptor.Name.Equals("Terreno"))
				{
					return new StandardValuesCollection(_ListofTerreni);
				}
				return null;
			}
		}

		/// <summary>
		/// Per-view display settings handed to the CAD view; draw overwrites Vista and the view*
		/// flags according to the view mode before picking what to draw.
		/// </summary>
		public class ViewOption
		{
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
					if (context.PropertyDescriptor.Name.Equals("Combinazione"))
					{
						return new StandardValuesCollection(_ListofCombinazioni);
					}
					return null;
				}
			}

			public static string[] _ListofViste = { "Sezione", "Armature", "Ver.Locale", "Ver.Strutturale", "Ver.Globale" };
			/// <summary>
			/// Static, so every ViewOption shares one combination list, rebuilt from the component
			/// each time a ViewOption is constructed.
			/// </summary>
			public static string[] _ListofCombinazioni = null;

			private csiComponent component;
			private csiPalificata palificata;

			public bool viewFondazione = true;
			public bool viewTerreno = true;
			public bool viewCarichi = true;
			public bool viewMisure = true;

			[Description("Vista della sezione")]
			[Category("W) Visualizzazione")]
			[TypeConverter(typeof(objStringConverter))]
			public string Vista { get; set; }

			[Description("Visualizza diagramma pressioni")]
			[Category("W) Visualizzazione")]
			[TypeConverter(typeof(edsBooleanConverter))]
			public bool DiagrammaPressioni { get; set; }

			[Description("Visualizza diagramma momenti")]
			[Category("W) Visualizzazione")]
			[TypeConverter(typeof(edsBooleanConverter))]
			public bool DiagrammaMomenti { get; set; }

			[Description("Visualizza diagramma tagli")]
			[Category("W) Visualizzazione")]
			[TypeConverter(typeof(edsBooleanConverter))]
			public bool DiagrammaTagli { get; set; }

			[Description("Visualizza inviluppo")]
			[Category("W) Visualizzazione")]
			[TypeConverter(typeof(edsBooleanConverter))]
			public bool Inviluppo { get; set; }

			[Description("Combinazione")]
			[Category("D) Calcolo")]
			[TypeConverter(typeof(objStringConverter))]
			public string Combinazione { get; set; }

			[Description("Visualizza il riempimento del muro")]
			[Category("W) Visualizzazione")]
			public bool viewRiempimento { get; set; }

			public ViewOption(csiComponent component, csiPalificata palificata)
			{
				this.component = component;
				this.palificata = palificata;

				this.Vista = "Sezione";
				this.Inviluppo = true;
				this.DiagrammaPressioni = true;
				this.DiagrammaMomenti = true;
				this.DiagrammaTagli = true;

				// Refreshes the shared list here so the Combinazione drop-down reflects the
				// combinations present when the view options are created.
				_ListofCombinazioni = component.fillStringList(_ListofCombinazioni, occsiCombinazioneCarico, "Nome", false);
			}
		}

		/// <summary>
		/// This overload skips init, so territorio and coords stay unset until init is called.
		/// </summary>
		public csiPalificata(csiComponent component) : base(component)
		{
		}

		public csiPalificata(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiPalificata(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
			{
				init();
			}
		}

		public override void init()
		{
			// The terrain object with index 1 is kept for getZo; init must run before getZo is
			// used.
			territorio = (csiTerritorio)component.getObject(occsiTerritorio, 1);

			coords = loadCoords(0);
			// Fewer than two stored points is treated like none: a default segment from (0,0) to
			// (1000,0) is created and saved for draw mode 0.
			if ((coords == null) || (coords.Length < 2))
			{
				coords = new point3D[2];
				coords[0] = new point3D(0, 0);
				coords[1] = new point3D(1000, 0);
				saveCoords(0, coords);
			}

			// Refreshes the shared soil-name list used by the Terreno drop-down.
			_ListofTerreni = component.fillStringList(_ListofTerreni, 208, "Nome", "Categoria", "Terreni", true);
		}

		public override void setDefault()
		{
			base.setDefault();

			// Unlike init, this overwrites any stored coordinates with the default two-point
			// segment.
			coords = new point3D[2];
			coords[0] = new point3D(0, 0, 0);
			coords[1] = new point3D(1000, 0, 0);
			saveCoords(0, coords);
		}

		public override bool isSingle()
		{
			return true;
		}

		public override string[] getHideProperties()
		{
			// Copies the base list so the extra placement and style fields are hidden in addition
			// to those the base already hides.
			List<string> hideProperties = new List<string>(base.getHideProperties());

			hideProperties.AddRange(new string[] { "Piano", "X", "Y", "Z", "X2", "Y2", "rotZ", "Tipologia", "Stile" });

			return hideProperties.ToArray();
		}

		/**
		 *Riconduce il nome dell'oggetto al tipo
		 */
		public override string objectName()
		{
			return "Palificata";
		}

		public override int csiType()
		{
			return occsiPalificata;
		}

		/// <summary>
		/// Only the section draw mode offers sub-views; the five names are returned in list order,
		/// while plan and any other mode return null.
		/// </summary>
		public override List<string> getViewMode(int drawmode)
		{
			if (drawmode != cdrawSection)
			{
				return null;
			}

			return new List<string>(ViewOption._ListofViste);
		}

		public override object getViewOptionObject(IEdsView view)
		{
			// View options exist only for CAD views; a new ViewOption is built on every call.
			if (view.getTypeView() == (int)OViewType.vtCAD)
			{
				return new ViewOption(component, this);
			}

			return null;
		}

        public override point3D getGlobalCoords(csiDrawMode mode, csiObject csiObj, point3D pt)
        {
			// Returns a copy of pt with no transformation, so local and global coordinates
			// coincide for this object.
			point3D globalcoords = new point3D(pt.x, pt.y, pt.z);
			progetto = getProgetto();
			
			return globalcoords;
        }

        public override bool newGraphObject(csiObject.csiNewObjectRequest req)
		{
			base.newGraphObject(req);
			csiActionCommand command = new csiActionCommand();
			command.cmd = (int)PalificataActions.NEW;
			command.target = req.view;
			// Works on the object at index 0 of this type rather than on this instance; it gets a
			// fresh data row and defaults, and its Nome is set to its own ID.
			command.csiObj = component.getObject(csiType(), 0);
			command.csiObj.createDataRow();
			command.csiObj.setDefault();
			command.csiObj.setVar("Nome", command.csiObj.getVarI("ID"));
			command.ot_type = csiType();
			command.component = component;
			// A non-null result from switchCommand makes the method report false; a null result
			// reports true.
			if (component.switchCommand(req.view, command) != null)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// x and y are ignored: the level is the same everywhere.
		/// </summary>
		public double getZo(double x, double y)
		{
			return getZo();
		}

		public double getZo()
		{
			// Reads the terrain elevation at the local origin in centimetres; territorio is null
			// unless init has run.
			return territorio.getZ(0, 0, uSdM.cm, false);
		}

		public double getH(double x, double y)
		{
			return 0;
		}

		/// <summary>
		/// Returns the 1-based position of ferro among the rebar sharing this object's link and
		/// ferro's Posizione, or 0 when none match. Example: matches with IDs 7, 9, 12 and ferro.ID
		/// 9 return 2.
		/// </summary>
		public int getNumFerro(csiFerroCA ferro)
		{
			csiObject[] ferri = component.getObjects(occsiFerroCA, "Link", getLink(), "Posizione", ferro.Posizione, false);
			if (ferri != null)
			{
				for (int i = 1; i <= ferri.Length; i++)
				{
					if (((csiFerroCA)ferri[i - 1]).ID == ferro.ID)
					{
						return i;
					}
				}
			}
			return 0;
		}

		public csiProgettoPalificata getProgetto()
		{			
			return (csiProgettoPalificata)component.getObject(occsiProgettoPalificata, 1);
		}

		/**
		 * definisce i comandi associati all'oggetto
		 */
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Dictionary.Add throws on a duplicate key, so the base commands must not already use
			// any of the titles added here.
			Dictionary<string, csiActionCommand> commands = base.getCommands();
			csiActionCommand command;
            
			command = new csiActionCommand(component, this);
			command.cmd = (int)PalificataActions.DRAW;
			command.ot_type = csiType();
			command.objID = ID;
			command.drawmode = cdrawPlan;
			command.icon = (int)ddsBmp.VIEWS_PLAN;
			command.bDataEditView = true;
			command.title = "Pianta";
			commands.Add(command.title, command);

			command = new csiActionCommand(component, this);
			command.cmd = (int)PalificataActions.DRAW;
			command.ot_type = csiType();
			command.objID = ID;
			command.drawmode = cdrawSection;
			command.icon = (int)ddsBmp.VIEWS_SECTION;
			command.bDataEditView = true;
			command.title = "Sezione";
			commands.Add(command.title, command);

			command = new csiActionCommand(component, this);
			command.bSend2obj = true;
			// Commands handled by this object get an id equal to the dictionary size plus one at
			// the time they are added. Example: with no base commands, Carichi gets 3, Armature 5
			// and Calcola 6, so the ids shift if commands are added or reordered.
			command.cmd = commands.Count + 1;
			command.ot_type = csiType();
			command.objID = ID;
			command.icon = (int)ddsBmp.CARICHICA;
			command.title = "Carichi";
			command.bDataEditView = true;
			command.bCADView = true;
			command.bRO = true;
			command.bDataTreeView = false;
			commands.Add(command.title, command);

			command = new csiActionCommand(component, this);
			// Targets the project object with index 1 instead of this object, matching what
			// getProgetto returns.
			command.cmd = (int)PalificataActions.DRAWPROGETTO;
			command.ot_type = occsiProgettoPalificata;
			command.objID = 1;
			command.icon = (int)ddsBmp.PALIFICATA;
			command.title = "Progetto";
			command.bDataEditView = true;
			command.bCADView = true;
			commands.Add(command.title, command);

			command = new csiActionCommand(component, this);
			command.bSend2obj = true;
			command.cmd = commands.Count + 1;
			command.ot_type = csiType();
			command.objID = ID;
			command.icon = (int)ddsBmp.ARMATURACA;
			command.title = "Armature";
			command.bDataEditView = true;
			command.bCADView = true;
			command.bRO = true;
			command.bDataTreeView = false;
			commands.Add(command.title, command);

			command = new csiActionCommand(component, this);
			command.bSend2obj = true;
			command.cmd = commands.Count + 1;
			command.ot_type = csiType();
			command.objID = ID;
			command.icon = (int)ddsBmp.MURO_EDIT;
			command.title = "Calcola";
			command.bCADView = true;
			command.bDataTreeView = false;
			commands.Add(command.title, command);
		
			return commands;

		}
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
			// The dictionary is rebuilt on every call so the action id can be mapped back to a
			// title; ExecuteAction dispatches on that title.
			string actKey = component.getCommandKey(getCommands(), action);
			// A text change goes to recalc, which here does nothing and returns false.
			if (action == (int)OCommandAction.caTEXTCHANGED)
			{
				recalc(param3);
			}
			else if (actKey.Equals("Carichi"))
			{
				getProgetto().VisualizzaCarichi();
			}
			else if (actKey.Equals("Armature"))
			{
				getProgetto().VisualizzaArmature();
			}
			else if (actKey.Equals("Calcola"))
			{
				// Calculation errors are shown to the user as a message rather than propagated.
				try
                {
					getProgetto().calculate();
				}
				catch (Exception e)
				{
					csiActionCommand.ShowMessage(component, this, e.Message);
				}
			}
			// Every path returns false.
			return false;
        }

        /**
		 *Geometria Generale
		 */

        [DisplayName("Tipo")]
		[Description("Tipo")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string TipoPali
		{
			// getCheckString is given the first list entry as default, so an unset field reads as
			// "Trivellati".
			get { return getCheckString("TipoPali", _ListofTipoPali[0]); }
			set { setVar("TipoPali", value); }
		}

		[DisplayName("Vincolo")]
		[Description("Tipo di vincolo")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string TipoVincolo
		{
			get { return getCheckString("TipoVincolo", _ListofTipoVincolo[0]); }
			set { setVar("TipoVincolo", value); }
		}

		/*
		 *Geometria Pali
		 */

		[DisplayName("Diametro")]
		[Description("Diametro dei pali")]
		[Category(catGeometria)]
		[SdM(uSdM.m, uSdM.ft)]
		public double DiamPali
		{
			get { return getVarD("DiamPali"); }
			set { setVar("DiamPali", value); }
		}

		[DisplayName("Lunghezza pali")]
		[Description("Lunghezza dei pali")]
		[Category(catGeometria)]
		[SdM(uSdM.m, uSdM.ft)]
		[Range("[1;100]")]
		public double LungPali
		{
			get { return getVarD("LungPali"); }
			// Unlike DiamPali, the setter goes through setVarRange, and the property declares the
			// range [1;100].
			set { setVarRange("LungPali", value); }
		}

		/*
		 *Terreno
		 */
		[DisplayName("Terreno di fondazione")]
		[Description("Terreno di fondazione")]
		[Category(catTerreno)]
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		public string Terreno
		{
			get { return getVarS("Terreno"); }
			set
			{
				setVar("Terreno", value);
			}
		}

		[Description("Caratteristiche della falda")]
		[Category(catTerreno)]
		public string Falda
		{
			get
			{
				string falda2 = "Assente";
				// The soil survey is looked up by the name stored in Terreno; with no match, or a
				// survey without a water table, the text stays "Assente".
				csiSondaggio sondaggio = (csiSondaggio)component.getObject(occsiSondaggio, "Nome", Terreno);
				if ((!Equals(sondaggio, null)) && (sondaggio.Falda))
				{
					// Example: a survey with Zw 3.5 gives "Falda a profondità 3.5 metri", with the
					// number formatted by the current culture.
					falda2 = "Falda a profondità " + sondaggio.Zw + " metri";
				}
				// The computed text is stored through setVarS before being returned, so reading
				// the property also updates the stored value.
				return setVarS("Falda", falda2);
			}
		}

		public override bool recalc(string name)
		{
			return false;
		}

		public bool checkCalcolo(ViewOption options)
		{
			return true;
		}

		public override string find(object sender, string varname, string value)
		{
			// The base lookup takes priority: if it returned something different from value, that
			// result is used unchanged.
			string var = base.find(sender, varname, value);
			if (!var.Equals(value)) return var;

			if (varname.Equals("Terreno"))
			{
				// Opens a list picker over soil surveys; cancelling or selecting nothing clears
				// the field by returning an empty string.
				csiSondaggio sondaggio = csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", occsiSondaggio, "", true) as csiSondaggio;
				if (!Equals(sondaggio, null)) return sondaggio.Nome;

				return "";
			}

			if (varname.Equals("tipoQ"))
			{
				csiCondizioneCarico condizione = csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", occsiCondizioneCarico, "", true) as csiCondizioneCarico;
				if (!Equals(condizione, null)) return condizione.Nome;

				return "";
			}

			return value;
		}

		public override string printDocument(int index, string title, int mode)
		{
			csiActionCommand command = new csiActionCommand(component, this);
            string outpath = component.getOutputPath();
            // The template is taken from a folder named after the model extension without its
            // leading character. Example: extension ".pal" gives outpath +
            // "pal\object.Template.1.docx".
            string template = outpath + component.getModelExt().Substring(1) + "\\" + "object.Template." + index + ".docx";

			// Only indexes 1 and 2 print anything; the method returns an empty string in every
			// case.
			switch (index) 
			{
				case 1:   
					command.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneCalcolo), template, mode);
					break;
				case 2:
					// Tipology usage is refreshed before the materials report so the report sees
					// current data.
					component.UpdateUtilizzoTipologie();
					command.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneMateriali), template, mode);
					break;
			}
					

			return ("");
        }

		public string printRelazioneCalcolo(string template, int mode)
        {
			string output;

			csiPrintDocument dict = new csiPrintDocument(component, objectName(), 1);
			// View mode uses the configured view format (pdf by default); any other mode uses the
			// edit format (docx by default).
			if (mode == (int)OPrintMode.VIEW)
			{
				dict.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			}
			else
			{
				dict.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
			}

			//Il nome del file aggiunge Macro.Elem
			output = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + dict.formatExt;

			// The temporary document is created in the "muro" subfolder of the output path; the
			// numbers passed to setProcess are progress percentages reported along the way.
			if (dict.open(template, component.getOutputPath() + "muro\\")            )
            {
				dict.setProcess(30);
				dict.testConditionalBlocks();
				dict.setProcess(50);
				dict.expandBlocks();
				dict.setProcess(60);
				dict.expandTables(true);
				dict.setProcess(80);
				dict.convertText();
				dict.trim();
				dict.setProcess(100);
				dict.close();

				try
				{
					// The finished file is copied over any existing file with the final name and
					// the temporary file is then deleted; if either step throws, the temporary
					// path is returned instead.
					System.IO.File.Copy(dict.getOutput(), output, true);
					System.IO.File.Delete(dict.getOutput());

					return (output);
				}
				catch
				{
					return (dict.getOutput());
				}
			}
			else
            {
				// On a failed open the progress is set to 100 with an error label so the progress
				// display can close, and an empty path is returned.
				component.printProcessLabel = "Impossibile creare il documento";
				component.printProcess = 100;
				return ("");
			}
		}

		public string printRelazioneMateriali(string template, int mode)
		{
			csiPrintDocument dict = new csiPrintDocument(component, "ImpiantoScaricoAcqueMeteoriche", 1);
			if (mode == (int)OPrintMode.VIEW)
			{
				dict.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			}
			else
			{
				dict.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
			}

			// The result of open is not checked here, so the processing steps and getOutput run
			// whichever way open ends.
			dict.open(template);
			dict.setProcess(30);
			dict.testConditionalBlocks();
			dict.setProcess(50);
			dict.expandBlocks();
			dict.setProcess(60);
			dict.expandTables(true);
			dict.setProcess(80);
			dict.convertText();
			dict.trim();
			dict.setProcess(100);
			dict.close();

			return dict.getOutput();
		}

		public override void draw(csiDrawMode mode)
		{
			// Coordinates are stored per draw mode; if none exist for the requested mode nothing
			// is drawn, not even the layer.
			coords = loadCoords(mode.drawmode);

			if (coords == null) return;

			component.getDrawObject(mode.view);

			mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
			// The previous layer is remembered and restored at the end so later drawing lands on
			// the caller's layer.
			string oldview = mode.view.changeLayer(getLayerName(mode));

			if (mode.drawmode == cdrawPlan)
			{
				drawPlanimetria(mode);
			}
			else if (mode.drawmode == cdrawSection)
			{
				// Section content is drawn only when children are shown; viewObjectOptions must
				// then hold a ViewOption, or the cast throws.
				if (mode.bShowChildreen == true)
				{
					ViewOption options = (ViewOption)mode.viewObjectOptions;

					// The view mode chosen in the view overrides the Vista picked in the option
					// grid; an unmatched mode leaves Vista as it was.
					if (mode.viewmode == (int)PalificataViewMode.Sezione)
					{
						options.Vista = "Sezione";
						options.viewFondazione = true;
						options.viewTerreno = true;
						options.viewCarichi = true;
						options.viewRiempimento = true;
						options.viewMisure = true;
					}
					else if (mode.viewmode == (int)PalificataViewMode.Armature)
					{
						options.Vista = "Armature";
					}
					else if (mode.viewmode == (int)PalificataViewMode.VerificaLocale)
					{
						options.Vista = "Ver.Locale";
					}
					else if (mode.viewmode == (int)PalificataViewMode.VerificaStrutturale)
					{
						options.Vista = "Ver.Strutturale";
					}
					else if (mode.viewmode == (int)PalificataViewMode.VerificaGlobale)
					{
						options.Vista = "Ver.Globale";
					}

					// Exactly one branch matches, since Vista holds a single name from the five
					// listed in ViewOption.
					if (options.Vista.Equals("Sezione"))
					{
						drawSezione(mode, options);
					}
					if (options.Vista.Equals("Armature"))
					{
						drawArmature(mode, options);
					}
					if (options.Vista.Equals("Ver.Locale"))
					{
						drawVLocale(mode, options);
					}
					if (options.Vista.Equals("Ver.Strutturale"))
					{
						drawVStrutturale(mode, options);
					}
					if (options.Vista.Equals("Ver.Globale"))
					{
						drawVGlobale(mode, options);
					}
				}
			}

			mode.view.changeLayer(oldview);
		}

		/***************************************************************************
		 * Planimetria
		 ***************************************************************************/
		public void drawPlanimetria(csiDrawMode mode)
		{
			double ratio = 0.1;
			IEdsCADView cadView = mode.cadView();
			csiColor col = csiColor.foreground;
			cadView.setTooltip(getTooltip(mode));
			// Moves the drawing origin to the first stored point so the rectangle and pile drawing
			// below use local coordinates; it is reset to the origin at the end.
			cadView.setGlobal(coords[0].x, coords[0].y, 1, 0);
			cadView.setLink(getLink());
			cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
			// The "PIANTA" label is centred on the length and placed at 1.5 times the width.
			// Example: Lunghezza 1000 and Larghezza 400 put it at (500, 600).
			cadView.addText(Lunghezza / 2, Larghezza * 1.5, "PIANTA", ratio);
			cadView.addRectangle(csiColor.grey, "SOLIDO", 0, 0, Lunghezza, Larghezza, 0);

			// All pile objects of the component are drawn with no link filter, while piers below
			// are limited to those linked to this object.
			csiObject[] pali = component.getObjects(occsiPalo);
			if (pali != null)
			{
				foreach (csiObject palo in pali)
				{
					palo.draw(mode);
				}
			}

			csiObject[] pile = component.getObjects(occsiPila, "Link", getLink());
			if (pile != null)
			{
				foreach (csiObject pila in pile)
				{
					pila.draw(mode);
				}
			}

			cadView.setGlobal(0, 0, 1, 0);
		}

		/***************************************************************************
		 * Sezione
		 ***************************************************************************/
		public void drawSezione(csiDrawMode mode, ViewOption options)
		{
			IEdsCADView cadView = mode.cadView();
			csiColor col = csiColor.foreground;
			cadView.setTooltip(getTooltip(mode));
			cadView.setGlobal(coords[0].x, coords[0].y, 1, 0);
			cadView.setLink(getLink());			
			cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);

			// With viewCarichi off, the section draws nothing beyond setting up and resetting the
			// view.
			if (options.viewCarichi)
			{
				drawSezioneCarichi(mode, options);
			}

			cadView.setGlobal(0, 0, 1, 0);
		}

		public void drawSezionePalificata(csiDrawMode mode, ViewOption options)
		{
		}

		public void drawSezioneCarichi(csiDrawMode mode, ViewOption options)
		{
		}

		/// <summary>
		/// Draws the line from (x1,y1) to (x2,y2) plus step slanted ticks underneath it; each tick
		/// starts on the line at segment i-1 and ends one segment further along, spess lower.
		/// Example: (0,0) to (100,0), step 4, spess 5 give ticks from (0,0) to (25,-5), from (25,0)
		/// to (50,-5), and so on. With step 0 only the line is drawn.
		/// </summary>
		public void drawStrato(IEdsCADView cadView, double x1, double y1, double x2, double y2, int step, double spess)
		{
			double dx = (x2 - x1) / step;
			double m = (y2 - y1) / (x2 - x1);
			cadView.addLine(x1, y1, x2, y2);
			for (int i = 1; i <= step; i++)
			{
				cadView.addLine(x1 + (i - 1) * dx, y1 + (i - 1) * dx * m, x1 + i * dx, y1 + (i - 1) * dx * m - spess);
			}
		}

		/***************************************************************************
		 * Verifica Locale
		 ***************************************************************************/
		public void drawVLocale(csiDrawMode mode, ViewOption options)
		{
		}

		/***************************************************************************
		 * Verifica Strutturale
		 ***************************************************************************/
		public void drawVStrutturale(csiDrawMode mode, ViewOption options)
		{
		}

		/***************************************************************************
		 * Verifica Globale
		 ***************************************************************************/
		public void drawVGlobale(csiDrawMode mode, ViewOption options)
		{
		}

		/***************************************************************************
		 * Armature
		 ***************************************************************************/
		public void drawArmature(csiDrawMode mode, ViewOption options)
		{
		}
	}
}
