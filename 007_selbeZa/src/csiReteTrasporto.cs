/*
 * Two distribution-system objects that live in a component. A transport network is bound to its
 * component's territory, keeps its outline as a cached point array loaded and saved per draw mode,
 * and exposes property-grid values stored through getVar/setVar. Its command list is keyed by
 * title, and ExecuteAction maps an action number back to a title through component.getCommandKey,
 * then dispatches on that text. Static lists and flags are shared by every instance, and init
 * refreshes them. The integrated system adds an "Aggiorna" command that counts the loaded models
 * by type and stores the totals as read-only summary values.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Linq;

namespace selbeZa
{
	/// <summary>
	/// A network whose position, elevation and references come mostly from its territory; its own
	/// geometry is the point list in coords, whose first point serves as the base point.
	/// </summary>
	public class csiReteTrasporto : csiDistributionSystem, ICsiViewObject, IConfigurableContainer
	{
		/// <summary>
		/// Set by init from component.getTerritorio(). Forwarding methods such as getZ,
		/// getBasePoint and getViewName read it directly, so they depend on init having found a
		/// territory.
		/// </summary>
		public csiTerritorio territorio;
		/// <summary>
		/// Cache of the mode-0 points, reloaded by most editing methods before use; getBounds
		/// overwrites it with the points of whatever draw mode it is asked about.
		/// </summary>
		public point3D[] coords;

		/// <summary>
		/// Static, so one list serves every instance; the nested converter offers it as the choices
		/// for Tipo.
		/// </summary>
		public static string[] _ListofTipo = null;

		public const string catModello = "M) Modellazione";

		/// <summary>
		/// Builds the object without calling init, so territorio and coords stay unset until
		/// something loads them.
		/// </summary>
		public csiReteTrasporto(csiComponent component)
			: base(component)
		{
		}

		public csiReteTrasporto(csiComponent component, int index)
			: base(component, index)
		{
			this.init();
		}
		/// <summary>
		/// Evita la inizializzazione
		/// </summary>
		/// <param name="component"></param>
		/// <param name="index"></param>
		public csiReteTrasporto(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			// Passing false skips name generation, territory lookup and the refilling of the
			// shared static lists.
			if (bInit) this.init();
		}

		public override void init()
		{
			// An empty name is replaced by the component's next free name for type 5031.
			if (this.Nome.Equals(""))
				this.Nome = component.getNextName(csiType(), "");
			territorio = (csiTerritorio)component.getTerritorio();
			// Without a territory the stored Territorio text is left unchanged.
			if (territorio != null)
				this.Territorio = territorio.Descrizione;
			coords = loadCoords(0);

			// Both shared lists are rebuilt from the component's "Nome" values for data types 100
			// and 156, so every instance sees the latest content.
			_ListofAnagrafica = component.fillStringList(_ListofAnagrafica, 100, "Nome", false);
			_ListofConfig = component.fillStringList(_ListofConfig, 156, "Nome", true);
			// Overwrites a static list of another class with this object's element names; in this
			// class that is only the placeholder from getConfigurationElementsForModify.
			csiVoceConfigurazione._ListofTipoElemento = getConfigurationElementsForModify();

			// The persisted flags are copied into static fields of csiEMTrasporto, so the network
			// initialised last decides their value.
			csiEMTrasporto.bLengthAutom = LungCalcAutom;
			csiEMTrasporto.bPendAutom = PendCalcAutom;
			// Zero is treated as unset: new sections default to 2 points and a width of 20.
			if (this.NPuntiSezione == 0) NPuntiSezione = 2;
			if (this.LargSezione == 0) LargSezione = 20;
		}


		public override void setDefault()
		{
			// Base defaults first, then the construction year is set to 1980.
			base.setDefault();

			this.Anno = 1980;
		}

		public override bool isSingle()
		{
			return true;
		}

		public override string[] getHideProperties()
		{
			List<string> hideprops = new List<string>(new string[] { "X", "Y", "Z", "PuntoBase", "Elementi", "LargSezione", "NPuntiSezione" });
			// Aggregazione is shown only when the component's runtime type name is exactly
			// "csiMultiComponent"; derived component types hide it too.
			if (!component.GetType().Name.Equals("csiMultiComponent"))
			{
				hideprops.Add("Aggregazione");
			}

			return hideprops.ToArray();
		}

		public override string getViewName(csiDrawMode mode)
		{
			return territorio.getViewName(mode);
		}

		public override bool showWizard()
		{
			return true;
		}

		public override string objectName()
		{
			return "Rete";
		}

		public override int csiType()
		{
			return 5031;
		}

		public override int getIcon(int mode)
		{
			return 177;
		}

		public override string getName()
		{
			return this.Nome;
		}

		public override point3D getBasePoint()
		{
			return territorio.getBasePoint();
		}

		public override bool includiInTavola()
		{
			return true;
		}

		public override string getPropKeyName()
		{
			return "Nome";
		}

		/// <summary>
		/// Returns {xmin, ymin, xmax, ymax} of the points for mode.drawmode, or null when none are
		/// stored. For example, (0,0), (10,5), (-2,3) gives {-2, 0, 10, 5}; an empty array returns
		/// the starting values {1E9, 1E9, -1E9, -1E9}.
		/// </summary>
		public override double[] getBounds(csiDrawMode mode)
		{
			coords = loadCoords(mode.drawmode);
			if (coords == null) return null;
			double xmin = 1E9;
			double ymin = 1E9;
			double xmax = -1E9;
			double ymax = -1E9;
			foreach (point3D p in coords)
			{
				if (p.x < xmin) xmin = p.x;
				if (p.x > xmax) xmax = p.x;
				if (p.y < ymin) ymin = p.y;
				if (p.y > ymax) ymax = p.y;
			}
			return new double[] { xmin, ymin, xmax, ymax };
		}

		#region ViewMode

		/// <summary>
		/// A null list makes getViewModeLabel return an empty label, so the profile drawing branch
		/// in draw stays off unless a subclass supplies view modes.
		/// </summary>
		public override List<string> getViewMode(int drawmode)
		{
			return null;
		}

		#endregion

		public override csiRifInfo getRif()
		{
			throw new Exception("csiReteTrasporto.getRif()");
		}
		/// <summary>
		/// Point references are delegated to the territory's child reference.
		/// </summary>
		public override csiRifInfo getRif(double x, double y)
		{
			return territorio.getChildRif(x, y);
		}

		public override csiRifInfo getChildRif()
		{
			return territorio.getChildRif();
		}

		/// <summary>
		/// When the viewing object has the parent's type, a fixed reference is returned instead of
		/// the base computation.
		/// </summary>
		public override csiRifInfo getRif(csiObject objView)
		{
			if (objView.csiType() == csiParent())
			{
				return new csiRifInfo(0, 0, 0, 1, 0);
			}
			else return base.getRif(objView);
		}

		public override double getZ(double x, double y, uSdM u, bool bFast)
		{
			return territorio.getZ(x, y, u, bFast);
		}

		/// <summary>
		/// Titles are dictionary keys and are what ExecuteAction matches on, so each title must be
		/// unique; Dictionary.Add throws on a duplicate.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
			csiActionCommand atmp = new csiActionCommand(component, this);
			atmp.cmd = 112;
			atmp.ot_type = csiType();
			atmp.objID = ID;
			atmp.title = "Wizard";
			atmp.icon = 446;
			commands.Add(atmp.title, atmp);

			atmp = new csiActionCommand(component, this);
			atmp.cmd = 6;	// Modifica
			atmp.ot_type = csiType();
			atmp.objID = ID;
			atmp.title = "Proprietà";
			atmp.icon = 14;
			atmp.bCADView = true;
			atmp.bDataListView = true;
			commands.Add(atmp.title, atmp);

			atmp = new csiActionCommand(component, this);
			atmp.cmd = 5;	// Disegna
			atmp.ot_type = csiType();
			atmp.objID = ID;
			atmp.icon = 1058;
			atmp.bDataEditView = true;
			atmp.title = "Disegna";
			commands.Add(atmp.title, atmp);

			// The map command appears only when GIS is enabled for the model's extension and the
			// component can be georeferenced.
			if (csiTaskManager.app.getFlagGIS(component.getModelExt()) && csiGeoreferenziazione.canGeoreference(component))
			{
				atmp = new csiActionCommand(component, this);
				atmp.cmd = 150;	// Mappa
				atmp.ot_type = csiType();
				atmp.objID = ID;
				atmp.icon = 457;
				atmp.bDataEditView = true;
				atmp.title = "Mappa";
				commands.Add(atmp.title, atmp);
			}
			// The 3D view needs the static bDisegna3D switch on and the "View3D.Disable" setting
			// off; drawmode 1 selects 3D.
			if (bDisegna3D && !csiConfig.getValue("View3D.Disable", false))
			{
				atmp = new csiActionCommand(component, this);
				atmp.cmd = 5;	// Disegna
				atmp.ot_type = csiType();
				atmp.objID = ID;
				atmp.drawmode = 1;
				atmp.title = "Disegna 3D";
				atmp.icon = 413;
				commands.Add(atmp.title, atmp);
			}
			atmp = new csiActionCommand(component, this);
			atmp.bSend2obj = true;
			// Commands handled by the object itself are numbered by position when added. With no
			// map or 3D entry, three commands precede this one, so it gets cmd 4.
			atmp.cmd = commands.Count + 1;
			atmp.bCADView = true;
			atmp.bDataEditView = true;
			atmp.bDataListView = true;
			atmp.ot_type = csiType();
			atmp.objID = ID;
			atmp.title = "Check modello";
			atmp.icon = 1135;
			atmp.bRefreshView = false;
			atmp.bDataTreeView = true;
			commands.Add(atmp.title, atmp);

			// These extra entries exist only in test mode, when isEI() holds and the model
			// extension is "acq".
			if (csiTaskManager.test && csiTaskManager.isEI() && this.getExt().Equals("acq"))
			{
				atmp = new csiActionCommand(component, this);
				atmp.cmd = commands.Count + 1;
				atmp.bSend2obj = true;
				atmp.title = "Crea schema di calcolo";
				atmp.icon = 1058;
				atmp.bDataTreeView = false;
				commands.Add(atmp.title, atmp);
				atmp = new csiActionCommand(component, this);
				atmp.bSend2obj = true;
				atmp.cmd = commands.Count + 1;
				atmp.ot_type = csiType();
				atmp.objID = ID;
				atmp.title = "Merge";
				atmp.bDataTreeView = false;
				commands.Add(atmp.title, atmp);
			}
			return commands;
		}


		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(this.getCommands(), action);

			// Keys are tested in order with prefix and substring matches; the messages returned by
			// check are not used here.
			if (key.StartsWith("Check"))
			{
				check();
				return true;
			}
			if (key.Contains("tipologie"))
			{
				component.copyTipologieCondivise();
				return true;
			}
			if (key.Contains("schema"))
			{
				// The graph object of type 350 at index 1 is filled with this network's graph and
				// then opened in a CAD view; nothing happens if that object is absent.
				csiGrafo grafo = (csiGrafo)component.getObject(350, 1);
				if (grafo != null)
				{
					grafo.setGrafo(this.getGrafo());
					csiActionCommand.ShowCAD(component, this, grafo.csiType(), grafo.ID, 0);
				}

				return true;
			}
			if (key.Contains("Merge"))
			{
				// A null result from the dialog skips the merge. Otherwise the chosen .acq file
				// becomes a second component, which is merged into this one.
				string fileRete = csiActionCommand.OpenFileDialog(component, this, "Selezionare un acquedotto", "File acquedotto (*.acq)|*.acq", "");
				if (fileRete != null)
				{
					csiComponent component2 = csiActionCommand.createComponent(component, this, fileRete);
					if (component2 != null)
					{
						component.Merge(component2, null);
					}
				}
				return true;
			}
			// Keys not matched above, such as those with fixed command codes, go to the base
			// class.
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		/// <summary>
		/// mode.viewmode is 1-based into the list, and out-of-range values fall back to the first
		/// entry. For the list {"A","B"}, viewmode 2 gives "B", while 0 or 3 give "A".
		/// </summary>
		public virtual string getViewModeLabel(csiDrawMode mode)
		{
			List<string> Viewmode = getViewMode(mode.drawmode);
			if (Viewmode == null || Viewmode.Count == 0)
			{
				return "";
			}
			else
			{
				if (mode.viewmode > 0 && mode.viewmode <= Viewmode.Count) return Viewmode[mode.viewmode - 1];
				else return Viewmode[0];
			}
		}
		/// <summary>
		/// The methods from here to the end of the region are virtual defaults for subclasses: zero
		/// length, no messages, no graph, BIM manager type 299, and a single placeholder
		/// configuration element.
		/// </summary>
		public virtual double getLunghezza()
		{
			return 0;
		}

		#region Check Model methods

		public virtual List<csiObjectMsgLink> check()
		{
			return null;
		}

		public virtual Grafo getGrafo()
		{
			return null;
		}

		public virtual int getBIMManagerType()
		{
			return 299;
		}

		public virtual string[] getConfigurationElementsForModify()
		{
			return new string[] { "(non assegnato)" };
		}

		#endregion

		#region Area methods

		/// <summary>
		/// Moves the whole outline through the X and Y setters, which translate every point and
		/// save.
		/// </summary>
		public void moveLocation(IEdsCADView cadview, double dx, double dy)
		{
			this.X += dx;
			this.Y += dy;
		}

		/// <summary>
		/// Builds a new outline from parallel arrays, which must be as long as X; a null Z gives
		/// every point zero elevation. The result is saved as the mode-0 points.
		/// </summary>
		public void setLocation(IEdsCADView cadview, double[] X, double[] Y, double[] Z)
		{
			csiRifInfo r = getRif();
			coords = new point3D[X.Length];
			for (int j = 1; j <= X.Length; j++)
			{
				if (Z != null)
				{
					coords[j - 1] = new point3D(X[j - 1] - r.x, Y[j - 1] - r.y, Z[j - 1] - r.z);
				}
				else
					coords[j - 1] = new point3D(X[j - 1] - r.x, Y[j - 1] - r.y, 0);
			}
			saveCoords(0, coords);
		}

		/// <summary>
		/// index is 1-based. The points are reloaded from storage first, so the edit applies to the
		/// saved outline, and they are normalised with Polygon.trasform2Standard before saving.
		/// </summary>
		public void moveVertex(int index, double dx, double dy)
		{
			coords = loadCoords(0);
			if (coords == null) return;
			coords[index - 1].x += dx;
			coords[index - 1].y += dy;
			coords = Polygon.trasform2Standard(coords);
			saveCoords(0, coords);
		}
		/// <summary>
		/// Same reload, normalise and save sequence as moveVertex, removing the vertex at index.
		/// </summary>
		public void removeVertex(int index)
		{
			coords = loadCoords(0);
			if (coords == null) return;
			coords = Polygon.removeVertex(coords, index);
			coords = Polygon.trasform2Standard(coords);
			saveCoords(0, coords);
		}

		/// <summary>
		/// The new point is converted from absolute coordinates into the outline's frame by
		/// subtracting the reference offset, then inserted and normalised.
		/// </summary>
		public void insertVertex(int index, double x, double y)
		{
			coords = loadCoords(0);
			if (coords == null) return;
			csiRifInfo r = this.getRif();
			coords = Polygon.insertVertex(coords, index, x - r.x, y - r.y);
			coords = Polygon.trasform2Standard(coords);
			saveCoords(0, coords);
		}

		/// <summary>
		/// Restituisce l'estensione in x e y del sistema
		/// </summary>
		/// <returns></returns>
		public double[] getDim()
		{
			// Works on the cached coords without reloading. Returns the span on each axis, so
			// (0,0,1) and (4,3,5) give {4, 3, 4}.
			double xmin = 1E9, ymin = 1E9, zmin = 1E9;
			double xmax = -1E9, ymax = -1E9, zmax = -1E9;
			foreach (point3D p in coords)
			{
				if (p.x < xmin) xmin = p.x;
				if (p.x > xmax) xmax = p.x;
				if (p.y < ymin) ymin = p.y;
				if (p.y > ymax) ymax = p.y;
				if (p.z < zmin) zmin = p.z;
				if (p.z > zmax) zmax = p.z;
			}
			return new double[] { xmax - xmin, ymax - ymin, zmax - zmin };
		}

		/// <summary>
		/// Quota di riferimento per il sistema
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public double getZo(double x, double y)
		{
			// The position is ignored; the reference elevation is the same everywhere.
			return getZo();
		}

		/// <summary>
		/// Quota di riferimento per il sistema
		/// </summary>
		/// <returns></returns>
		public double getZo()
		{
			// Territory elevation at the origin, in metres, with the non-fast lookup.
			return territorio.getZ(0, 0, uSdM.m, false);
		}

		/// <summary>
		/// altezza rispetto al territorio
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		public double getH(double x, double y)
		{
			// Height above the territory is always reported as zero.
			return 0;
		}
		#endregion

		#region Properties

		[Browsable(false)]
		public string Access { get { return this.getVarS("Access"); } set { this.setVar("Access", value); } }


		/// <summary>
		/// Exclusive standard values make the grid show a fixed drop-down, chosen by property name.
		/// Properties not named below get null.
		/// </summary>
		class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}

			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Tipo"))
				{
					return new TypeConverter.StandardValuesCollection(_ListofTipo);
				}
				else
					if (context.PropertyDescriptor.Name.Equals("Configurazione"))
					{
						return new TypeConverter.StandardValuesCollection(_ListofConfig);
					}
					else
						if (context.PropertyDescriptor.Name.Equals("Aggregazione"))
						{
							return new TypeConverter.StandardValuesCollection(_ListofTipoAggregazione);
						}
				return null;
			}
		}
		/// <summary>
		/// The first entry is the default returned by the Aggregazione getter.
		/// </summary>
		public static string[] _ListofTipoAggregazione = new string[] { "verifica progettuale", "sottoreti", "simulazione", "evoluzione" };
		public static string[] _ListofConfig = null;
		public static string[] _ListofAnagrafica = null;
		/// <summary>
		/// Static switch that gates the "Disegna 3D" command for every instance.
		/// </summary>
		public static bool bDisegna3D = false;
		public static bool bCalc = true;

		/// <summary>
		/// A stored "0" is normalised to an empty string, and the normalised value is written back
		/// on read.
		/// </summary>
		[Browsable(false)]
		[Description("Territorio"), Category("A) Generale")]
		public string Territorio { get { if (this.getVarS("Territorio").Equals("0")) this.setVar("Territorio", ""); return this.getVarS("Territorio"); } set { this.setVar("Territorio", value); } }


		/// <summary>
		/// The fallback value is the first entry of the shared _ListofTipo.
		/// </summary>
		[Description("Tipologia")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Tipo { get { return this.getCheckString("Tipo", _ListofTipo[0]); } set { this.setVar("Tipo", value); } }


		[Description("Tipo di aggregazione del sistema")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Aggregazione { get { return this.getCheckString("Aggregazione", _ListofTipoAggregazione[0]); } set { this.setVar("Aggregazione", value); } }

		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Json(true)]
		[Description("Comune"), Category("A) Generale")]
		public string Comune { get { return this.getVarS("Comune"); } set { this.setVar("Comune", value); } }


		[Description("Provincia"), Category("A) Generale")]
		[Json(true)]
		public string Prov { get { return this.getVarS("Prov"); } set { this.setVar("Prov", value); } }

		[Description("Anno di costruzione"), Category("A) Generale")]
		[Json(true)]
		public int Anno { get { return this.getVarI("Anno"); } set { this.setVar("Anno", value); } }


		[Description("Direzione del NORD (°)"), Category("A) Generale")]
		[Json(true)]
		public double Nord { get { return this.getVarD("Nord"); } set { this.setVar("Nord", value); } }


		#region Posizione

		/// <summary>
		/// The getter lazily loads the mode-0 points and returns 0 when there are none. The setter
		/// shifts every point by the same dx, so the shape is kept. For example, (2,0) and (5,1)
		/// with X set to 10 give dx 8, producing (10,0) and (13,1).
		/// </summary>
		[Description("Coordinata relativa X del punto base"), Category("B) Posizione")]
		[Extended(true)]
		public double X
		{
			get
			{
				if (coords == null) coords = loadCoords(0);
				if (coords == null) return 0;
				if (coords.Length == 0) return 0;
				return coords[0].x;
			}
			set
			{
				if (coords == null) coords = loadCoords(0);
				if (coords == null || coords.Length == 0) return;
				double dx = value - coords[0].x;
				foreach (point3D p in coords)
				{
					// point3D must be a reference type for this to compile, so changing p changes
					// the array element.
					p.x += dx;
				}
				saveCoords(0, coords);
			}
		}

		[Description("Coordinata relativa Y del punto base"), Category("B) Posizione")]
		[Extended(true)]
		public double Y
		{
			get
			{
				if (coords == null) coords = loadCoords(0);
				if (coords == null) return 0;
				if (coords.Length == 0) return 0;
				return coords[0].y;
			}
			set
			{
				if (coords == null) coords = loadCoords(0);
				if (coords == null || coords.Length == 0) return;
				double dy = value - coords[0].y;
				foreach (point3D p in coords)
				{
					p.y += dy;
				}
				saveCoords(0, coords);
			}
		}

		/// <summary>
		/// Read-only: elevation comes from the first stored point.
		/// </summary>
		[Description("Coordinata relativa Z del punto base"), Category("B) Posizione")]
		[Extended(true)]
		public double Z
		{
			get
			{
				if (coords == null) coords = loadCoords(0);
				if (coords == null) return 0;
				if (coords.Length == 0) return 0;
				return coords[0].z;
			}
		}


		/// <summary>
		/// Read from the territory's Lunghezza but written to the territory's "EstensioneX"
		/// variable, so the value belongs to the territory, not to this object.
		/// </summary>
		[SdM(uSdM.m, uSdM.ft), DisplayName("Estensione lungo X")]
		[Description("Estensione massima lungo X"), Category("B) Posizione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Extended(true)]
		[Json(true)]
		public double EstensioneX
		{
			get
			{
				return territorio.Lunghezza;
			}
			set
			{
				territorio.setVar("EstensioneX", value);
			}
		}

		/// <summary>
		/// Same arrangement as EstensioneX, using Larghezza and "EstensioneY".
		/// </summary>
		[SdM(uSdM.m, uSdM.ft), DisplayName("Estensione lungo Y")]
		[Description("Estensione massima lungo Y"), Category("B) Posizione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Extended(true)]
		[Json(true)]
		public double EstensioneY
		{
			get
			{
				return territorio.Larghezza;
			}
			set
			{
				territorio.setVar("EstensioneY", value);
			}
		}

		/// <summary>
		/// Absolute position is the reference at (X, Y) plus the relative point. With reference
		/// (100,200,0) and point (5,6,0) this gives "(105.00,206.00,0.00)"; the decimal separator
		/// follows the current culture.
		/// </summary>
		[Description("Coordinate assolute del punto base"), Category("B) Posizione")]
		[Position(0, -1, 0)]
		[Extended(true)]
		public string PuntoBase
		{
			get
			{
				csiRifInfo r = getRif(X, Y);
				double dX = r.x + X;
				double dY = r.y + Y;
				double dZ = r.z + Z;
				return "(" + dX.ToString("0.00") + "," + dY.ToString("0.00") + "," + dZ.ToString("0.00") + ")";
			}
		}

		#endregion



		#region Modellazione

		/// <summary>
		/// The setter also updates the static csiEMTrasporto flag, so the change takes effect
		/// without running init again.
		/// </summary>
		[DisplayName("Lunghezze automatiche")]
		[Description("Lunghezze di calcolo automaticamente impostate dalla planimetria"), Category("M) Modellazione")]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool LungCalcAutom { get { return this.getVarB("LungCalcAutom"); } set { this.setVar("LungCalcAutom", value); csiEMTrasporto.bLengthAutom = value; } }

		[DisplayName("Pendenze automatiche")]
		[Description("Pendenze di calcolo automaticamente impostate dalla altimetria"), Category("M) Modellazione")]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool PendCalcAutom { get { return this.getVarB("PendCalcAutom"); } set { this.setVar("PendCalcAutom", value); csiEMTrasporto.bPendAutom = value; } }

		/// <summary>
		/// Used as the default for new sections; init replaces a stored zero with 20.
		/// </summary>
		[SdM(uSdM.m, uSdM.m), DisplayName("Larghezza sezione default")]
		[Description("Larghezza di default per le nuove sezioni"), Category("M) Modellazione")]
		public double LargSezione { get { return this.getVarD("LargSezione"); } set { setVar("LargSezione", value); } }

		[DisplayName("Punti sezione default")]
		[Description("Numero di punti di default per le nuove sezioni"), Category("M) Modellazione")]
		public int NPuntiSezione { get { return this.getVarI("NPuntiSezione"); } set { setVar("NPuntiSezione", value); } }

		#endregion

		#endregion

		/// <summary>
		/// Draws the references except in drawmode 10, then the container territory, then the child
		/// object types, then any profiles, and finally resets the layer.
		/// </summary>
		public override void draw(csiDrawMode mode)
		{
			csiObject CADobj = component.getDrawObject(mode.view);
			int CADot_type = CADobj.csiType();
			int typeobj = csiType();

			if (mode.drawmode != 10)
			{
				// Disegna riferimenti
				component.drawReferences(mode, getLink());
			}
			if (mode.bShowContainer)
			{
				csiObject parentobj = this.territorio;
				// The territory is skipped when it is itself the object being drawn in the CAD
				// view, and it is not drawn in drawmode 1.
				if (parentobj != null && parentobj != CADobj)
				{
					csiDrawMode modenew = new csiDrawMode(mode.view, mode.drawmode, false, true, mode.viewmode, mode.viewmodeName, mode.viewObjectOptions, mode.qualitymode, mode.bOnlyModified);
					if (mode.drawmode != 1) parentobj.draw(modenew);
				}
			}
			if (mode.bShowChildreen)
			{
				// Disegna gli oggetti contenuti
				csiDrawMode modenew = new csiDrawMode(mode.view, mode.drawmode, true, true, mode.viewmode, mode.viewmodeName, mode.viewObjectOptions, mode.qualitymode, mode.bOnlyModified);

				modenew.tags = mode.tags;
				modenew.EsportaLayer = mode.EsportaLayer;

				// For each access entry of this type, its objects are drawn only when the
				// representative object's layer is present in the view. Labels of type 260 whose
				// element name and view link match are drawn afterwards.
				List<csiObjectAccess> accessobjs = component.getAccessObject(csiType());
				if (accessobjs != null)
				{
					for (int oa = 1; oa <= accessobjs.Count; oa++)
					{
						csiObjectAccess objAccess = accessobjs[oa - 1];
						objAccess.bDrawShow = true;
						if (objAccess.bDrawShow || mode.drawmode != 0)
						{
							if (objAccess.bDraw3DShow || mode.drawmode != 1)
							{
								csiObject drawingObject = component.getObject(objAccess.ot_type, 0);
								if (drawingObject != null)
								{
									string layername = drawingObject.getLayerName(mode);
									if (mode.view.isOnLayer(layername))
									{
										mode.view.changeLayer(layername);

										modenew.bShowChildreen = objAccess.bShowChildreen;
										modenew.bShowContainer = objAccess.bShowContainer;
										component.drawObjects(objAccess.ot_type, mode);
									}
									if (drawingObject.HasEtichette())
									{
										// The link name combines the draw mode and the view mode
										// name; drawmode 2 with view mode name P gives "2.P".
										string modename = mode.drawmode.ToString();
										if (!mode.viewmode.Equals(""))
											modename += "." + mode.viewmodeName;
										csiObject[] etichette = component.getObjects(260, "TipoElemento", drawingObject.objectName(), "LinkView", modename, false);
										if (etichette != null)
										{
											foreach (csiObject oetichetta in etichette)
											{
												oetichetta.draw(mode);
											}
										}
									}
								}
							}
						}
					}
				}

				// Disegna profili
				if (getViewModeLabel(mode).Equals("Definizione profili"))
				{
					// Profiles of type 5026 are drawn in mode 3, skipping those with no elements
					// or whose name starts with an underscore.
					for (int j = 1; j <= component.getDataCount(5026); j++)
					{
						csiProfilo p = (csiProfilo)component.getObject(5026, j);
						if (p.Elementi != null && p.Elementi.Length >= 1 && !p.Nome.StartsWith("_"))
						{
							mode.view.changeLayer(p.getLayerName(mode));
							csiDrawMode modec = new csiDrawMode(mode.view, 3, true, true, mode.viewmode, mode.viewmodeName);
							p.draw(modec);
						}
					}
				}
			}

			// Restores layer "0" so that later drawing does not inherit the last layer chosen
			// here.
			mode.view.changeLayer("0");
		}

		/// <summary>
		/// For Comune, a list editor over type 108 opens and the chosen entry's name is returned,
		/// or "" when none is current; other variables return value unchanged.
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Comune"))
			{
				csiActionCommand a = new csiActionCommand(component, this);
				a.SelectByListEditor("Seleziona da lista comuni", 108, "", true);
				csiComune cc = (csiComune)component.getObject(108, component.getCurrentObject(108));
				if (cc != null)
				{
					return cc.Nome;
				}
				else return "";
			}
			return value;
		}
	}

	/// <summary>
	/// Sistema integrato
	/// </summary>
	public class csiSistemaIntegrato : csiDistributionSystem, ICsiViewObject
	{
		#region Constructors
		public csiSistemaIntegrato(csiComponent component)
			: base(component)
		{
		}

		public csiSistemaIntegrato(csiComponent component, int index)
			: base(component, index)
		{
			this.init();
		}
		/// <summary>
		/// Evita la inizializzazione
		/// </summary>
		/// <param name="component"></param>
		/// <param name="index"></param>
		public csiSistemaIntegrato(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit) this.init();
		}
		#endregion

		#region Static methods e variables

		/// <summary>
		/// tipo di rete: fognatura, acquedotto, bonifica, ibrido
		/// </summary>
		public static string[] _ListofTipo = new string[] { "Fognatura", "Acquedotto", "Bonifica", "Ibrido" };

		/// <summary>
		/// Offers choices only for Tipo; any other property gets null.
		/// </summary>
		class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Tipo"))
				{
					return new TypeConverter.StandardValuesCollection(_ListofTipo);
				}
				return null;
			}
		}

		#endregion

		public override void init()
		{
			base.init();
		}

		public override void setDefault()
		{
			base.setDefault();
		}


		public override string objectName()
		{
			return "SistemaIntegrato";
		}

		public override int csiType()
		{
			return 5073;
		}

		public override int getIcon(int mode)
		{
			return 1251;
		}

		public override bool isSingle()
		{
			return true;
		}

		/// <summary>
		/// Fognatura hides NumModelli and NumAcquedotti, and Acquedotto hides NumModelli and
		/// NumFognature; Bonifica and Ibrido show all three counts.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> hideprops = new List<string>();
			hideprops.Add("Elementi");
			if (Tipo.Equals(_ListofTipo[0]))
			{
				hideprops.AddRange(new string[] { "NumModelli", "NumAcquedotti" });
			}
			else if (Tipo.Equals(_ListofTipo[1]))
			{
				hideprops.AddRange(new string[] { "NumModelli", "NumFognature" });
			}
			return hideprops.ToArray();
		}

		#region CheckModel methods
		/// <summary>
		/// Clears the component's messages and returns that now-cleared list.
		/// </summary>
		public virtual List<csiObjectMsgLink> check()
		{
			this.component.clearMessages();
			return component.messages;
		}

		#endregion

		/// <summary>
		/// A change to "Rete" also requests a recalculation, in addition to whatever the base
		/// accepts.
		/// </summary>
		public override bool recalc(string name)
		{
			if (base.recalc(name)) return true;
			if (name.Equals("Rete")) return true;
			return false;
		}

		/// <summary>
		/// "Aggiorna" is appended after the base commands and numbered one past their count.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = base.getCommands();
			if (commands == null) commands = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
			csiActionCommand atmp = new csiActionCommand(component, this);
			atmp.cmd = commands.Count + 1;
			atmp.bSend2obj = true;
			atmp.ot_type = csiType();
			atmp.title = "Aggiorna";
			atmp.icon = 1087;
			atmp.bDataEditView = true;
			commands.Add(atmp.title, atmp);

			return commands;
		}


		/// <summary>
		/// The base gets the first chance. After "Aggiorna" updates the counts and refreshes the
		/// edit views, the method still returns false.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			if (base.ExecuteAction(sender, action, param1, param2, param3))
				return true;
			string key = component.getCommandKey(this.getCommands(), action);

			if (key.Equals("Aggiorna"))
			{
				update();
				component.UpdateDataEditViews(this);
			}

			return false;
		}

		/// <summary>
		/// Counts objects of type 149 by their Tipo variable; conta includes every object. Tipi
		/// FgnNet, AcqNet, FgnNet and one other give 4 models, 2 sewer networks and 1 water
		/// network.
		/// </summary>
		public void update()
		{
			// Conta i modelli caricati
			int conta = 0;
			int nFgn = 0;
			int nAcq = 0;
			csiObject[] ors = component.getObjects(149);
			if (ors != null)
			{
				for (int j = 1; j <= ors.Length; j++)
				{
					if (ors[j - 1].getVarS("Tipo").Equals("FgnNet"))
						nFgn++;
					else if (ors[j - 1].getVarS("Tipo").Equals("AcqNet"))
						nAcq++;
					conta++;
				}
			}
			// Stored as variables that the read-only summary properties return, so those
			// properties change only when update runs.
			this.setVar("NumModelli", conta);
			this.setVar("NumFognature", nFgn);
			this.setVar("NumAcquedotti", nAcq);
		}


		public override void draw(csiDrawMode mode)
		{
			base.draw(mode);
		}

		#region Properties

		public const string catGenerale = "A) Generale";

		/// <summary>
		/// Changing Tipo changes which summary counts getHideProperties hides.
		/// </summary>
		[Description("Tipologia della rete"), Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string Tipo { get { return this.getCheckString("Tipo", _ListofTipo[0]); } set { this.setVar("Tipo", value); } }

		#region Numero di modelli

		public const string catRiepilogo = "R) Riepilogo";


		/// <summary>
		/// No setter: only update writes this value.
		/// </summary>
		[DisplayName("Numero di modelli")]
		[Description("Numero di modelli"), Category(catRiepilogo)]
		public int NumModelli { get { return getVarI("NumModelli"); } }


		[DisplayName("Reti fognarie")]
		[Description("Numero di reti fognarie"), Category(catRiepilogo)]
		public int NumFognature { get { return getVarI("NumFognature"); } }


		[DisplayName("Reti idriche")]
		[Description("Numero di reti idriche"), Category(catRiepilogo)]
		public int NumAcquedotti { get { return getVarI("NumAcquedotti"); } }
		#endregion

		#endregion
	}
}
