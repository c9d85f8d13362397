/*
 * Defines a drainage-network object that holds the network-wide settings, a rectangle of 2D
 * outline points and the commands that design or simulate the whole network. Each network
 * calculation goes through run, which picks one of two paths from the Simulazione flag. runClassic
 * copies rain, nodes, links and outlets into an FgnNet solver and writes the results back onto
 * each link. runSWMM writes an INP model, runs the external swmm5 program and reads its output or
 * report file. The outline is kept in the coords field and written through saveCoords. Most edits
 * reload it with loadCoords, so the field and the stored copy stay in step.
 */
using System;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa {
	/// <summary>
	/// The network is single (isSingle is true), is drawn as the container of nodes, links and
	/// profiles, and stores every option through getVar/setVar. The properties below therefore show
	/// values that are already saved rather than private state.
	/// </summary>
	public class zenlelixRDRete : zenlelixDistributionSystem, IZenlelixViewObject {
		/// <summary>
		/// Outline points, relative to the reference given by getRif. Drawing mode 0 is loaded and
		/// saved at index 0. init and getBounds replace a missing outline with a default square,
		/// but getDim and the X/Y setters expect this field to be filled already.
		/// </summary>
		public point3D[] coords = null;

		public static String[] _ListofTipoFormulaCalcolo = null;
		public static String[] _ListofTipoFormulaScabrezza = null;

		/// <summary>
		/// The first entry is the default that TipoRete returns when no valid value is stored; the
		/// same first-entry rule holds for _ListofUdmQ and UdmQ.
		/// </summary>
		public static String[] _ListofTipoRete = new String[] { "fognatura", "rete di scarico", "rete di canali" };
		public static String[] _ListofTipoAggregazione = new String[] { "verifica progettuale", "sottoreti", "simulazione", "evoluzione" };
		public static String[] _ListofConfig = null;
		public static String[] _ListofUdmQ = new String[] { "l/sec", "mc/sec" };
		/// <summary>
		/// getCommands adds the "Disegna 3D" command only when this is set and the View3D.Disable
		/// config value is false.
		/// </summary>
		public static bool bDisegna3D = false;
		public static bool bCalc = true;

		/// <summary>
		/// Of these three names, only filenameInp is read here, as the file handed to the "Lancia
		/// SWMM" command.
		/// </summary>
		public static String filenameRpt = "";
		public static String filenameOut = "";
		public static String filenameInp = "";

		/// <summary>
		/// The letter prefixes on these category names set the order of the groups in the property
		/// grid, which sorts categories alphabetically.
		/// </summary>
		public const string catGenerale = "A) Generale";
		public const string catDate = "D) Date e tempi di simulazione";
		public const string catModello = "M) Modellazione";
		public const string catOpzioniProgetto = "O.1) Opzioni progetto";
		public const string catOpzioniSimulazione = "O.2) Opzioni simulazione";
		public const string catRiepilogo = "R) Riepilogo";

		/// <summary>
		/// This constructor skips init, so coords stays null until a member loads it on demand.
		/// </summary>
		public zenlelixRDRete(zenlelixComponent component) : base(component) {
		}
		public zenlelixRDRete(zenlelixComponent component, int index) : base(component, index) {
			init();
		}
		/// <summary>
		/// Lets callers build the object without init when bInit is false, for example before its
		/// data row holds the stored values.
		/// </summary>
		public zenlelixRDRete(zenlelixComponent component, int index, bool bInit) : base(component, index) { 
			if (bInit) {
				init();
			}
		}
		/// <summary>
		/// Gives an unnamed network the component's next free name for this type. It loads the
		/// outline and falls back to the default square when fewer than four points are stored. It
		/// also resets OffsetTratti to "Elevazione" on every init, whatever was stored before.
		/// </summary>
		public override void init() {
			if (Nome.Equals("")) Nome = component.getNextName(zenlelixType(), "");
			coords = loadCoords(0);
			if ((coords == null) || (coords.Length < 4)) setBounds();
			OffsetTratti = "Elevazione";
		}
		public override void setDefault() {
			base.setDefault();
		}
		/// <summary>
		/// Writes a 1000 by 1000 square with its first corner at the origin, so X and Y read 0
		/// afterwards and getBounds gives {0, 0, 1000, 1000}.
		/// </summary>
		public void setBounds() {
			coords = new point3D[4];
			coords[0] = new point3D(0, 0);
			coords[1] = new point3D(1000, 0);
			coords[2] = new point3D(1000, 1000);
			coords[3] = new point3D(0, 1000);
			saveCoords(0, coords);
		}
		public override bool isSingle() {
			return true;
		}
		/// <summary>
		/// The position and geometry fields are always hidden. Outside simulation the SWMM timing
		/// and routing options are hidden as well; in simulation the classic-design fields
		/// MetodoCalcolo and Precisione are hidden instead.
		/// </summary>
		public override string[] getHideProperties() {
			List<String> list = new List<string>();
			list.AddRange(new string[] { "X", "Y", "Z", "PuntoBase", "Elementi", "LargSezione", "NPuntiSezione","OffsetTratti" });
			if (!IsSimulation()) {
				list.AddRange(new string[] { "OraInizioSimulazione",
				"OraFineSimulazione", "Passo" });
			list.AddRange(new string[] { 
				"OffsetTratti","ModelloRouting","ModelloInfiltrazione","Allagamenti"
			}); }
			else {
				list.AddRange(new string[] { "MetodoCalcolo","Precisione" });
			}
			return list.ToArray();
		}
		#region Progettazione
		/// <summary>
		/// Chooses the drawing file in three ways: with no shared CAD path it builds a name ending
		/// in "." plus objectGoodName() and ".dwg"; a path that already has a directory is used as
		/// it is; a bare file name is joined to the active file parts with a backslash.
		/// </summary>
		public override string getViewName(zenlelixDrawMode mode) {
			String path = component.getSharedCad(this, mode);
			if (path.Equals(""))
				return component.getActiveFileName(3) + component.getActiveFileName(2) + "." + objectGoodName() + ".dwg";
			if (!Path.GetDirectoryName(path).Equals(""))
				return path;
			return component.getActiveFileName(3) + component.getActiveFileName(2) + "\\" + path;
		}
		public override bool showWizard() {
			return true;
		}
		#endregion
		public override string objectName() {
			return "RDRete";
		}
		public override int zenlelixType() {
			return 5076;
		}
		public override int getIcon(int mode) {
			return 177;
		}
		public override String getName() {
			return Nome;
		}
		public override bool includiInTavola() {
			return true;
		}
		public override string getPropKeyName() {
			return "Nome";
		}
		/// <summary>
		/// Takes the axis-aligned box of the outline for the given draw mode, using mode 0 when
		/// mode is null. For the default square the result is {0, 0, 1000, 1000}. An empty coords
		/// array leaves the sentinels in place and returns {1e9, 1e9, -1e9, -1e9}.
		/// </summary>
		public override double[] getBounds(zenlelixDrawMode mode) {
			int drawmode = 0;
			if (mode != null)
				drawmode = mode.drawmode;
			coords = loadCoords(drawmode);
			// If nothing is stored, the default square is saved and then read back for the
			// requested draw mode.
			if (coords == null) { setBounds(); coords = loadCoords(drawmode); }
			if (coords == null) return null;
			double minx = 1e9;
			double miny = 1e9;
			double maxx = -1e9;
			double maxy = -1e9;
			foreach (point3D p in coords) {
				if (p.x<minx) minx = p.x;
				if (p.x>maxx) maxx = p.x;
				if (p.y<miny) miny = p.y;
				if (p.y>maxy) maxy = p.y;
			}
			return new double[] { minx, miny, maxx, maxy };
		}
		public override List<string> getViewMode(int drawmode) {
			return null;
		}
		/// <summary>
		/// When the view object is of this network's parent type, a fixed reference is returned
		/// instead of the base calculation.
		/// </summary>
		public override zenlelixRifInfo getRif(zenlelixObject objView) {
			if (objView.zenlelixType() == zenlelixParent())
				return new zenlelixRifInfo(0, 0, 0, 1,0);
			return base.getRif(objView);
		}
		public override double getZ(double x, double y, uSdM u, bool bFast) {
			return 0;
		}
		/// <summary>
		/// Commands are keyed by title, which ExecuteAction matches by text. Several cmd numbers
		/// come from comandi.Count + 1, so each number depends on which earlier commands were added
		/// (the 3D command and the Simulazione branch). The menu and ExecuteAction resolve numbers
		/// by rebuilding this dictionary, so both calls must see the same flags.
		/// </summary>
		public override Dictionary<String, zenlelixActionCommand> getCommands() {
			Dictionary<String, zenlelixActionCommand> comandi = new Dictionary<string, zenlelixActionCommand>();
			zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
			cmd.cmd = 6;
			cmd.ot_type = zenlelixType(); cmd.objID = ID;
			cmd.title = "Proprietà"; cmd.icon = 14;
			cmd.bCADView = true; cmd.bDataListView = true;
			comandi.Add(cmd.title, cmd);
			cmd = new zenlelixActionCommand(component, this);
			cmd.cmd = 5;
			cmd.ot_type = zenlelixType(); cmd.objID = ID;
			cmd.icon = 1058;
			cmd.bDataEditView = true;
			cmd.title = "Disegna";
			comandi.Add(cmd.title, cmd);
			if (bDisegna3D && !zenlelixConfig.getValue("View3D.Disable", false)) {
				cmd = new zenlelixActionCommand(component, this);
				cmd.cmd = 5;
				cmd.ot_type = zenlelixType(); cmd.objID = ID;
				cmd.drawmode = 1;
				cmd.title = "Disegna 3D"; cmd.icon = 413;
				comandi.Add(cmd.title, cmd);
			}
			cmd = new zenlelixActionCommand(component, this);
			cmd.bSend2obj = true;
			// The number follows the commands already added: it is 3 with the 3D command absent
			// and 4 with it present.
			cmd.cmd = comandi.Count + 1;
			cmd.bCADView = true; cmd.bDataEditView = true; cmd.bDataListView = true;
			cmd.ot_type = zenlelixType(); cmd.objID = ID;
			cmd.title = "Check modello";
			cmd.icon = 1135;
			cmd.bRefreshView = false;
			cmd.bDataTreeView = true;
			comandi.Add(cmd.title, cmd);
			cmd = new zenlelixActionCommand(component, this);
			cmd.bSend2obj = true;
			cmd.cmd = comandi.Count + 1;
			cmd.bRefreshView = false;
			cmd.bCADView = true;
			cmd.icon = 328;
			cmd.ot_type = zenlelixType(); cmd.objID = ID;
			cmd.title = "Disegna profilo";
			cmd.bMultipleAction = false;
			cmd.bGISView = true;
			cmd.bDataTreeView = false;
			comandi.Add(cmd.title, cmd);
			// In simulation mode the SWMM import, export and launch commands are offered.
			// Otherwise only the rain-law editor is offered, pointing at the type 1003 object with
			// objID 0.
			if (Simulazione) {
				cmd = new zenlelixActionCommand(component, this);
				cmd.cmd = comandi.Count + 1;
				cmd.bSend2obj = true;
				// Import is registered with objID 1 instead of this network's ID.
				cmd.ot_type = zenlelixType(); cmd.objID = 1;
				cmd.icon = 1193;
				cmd.title = "Importa file INP";
				cmd.menu_group = "SWMM";
				cmd.bDataEditView = true;
				cmd.bListAction = true; cmd.bNoObjAction = true;
				cmd.bCADView = true;
				cmd.bDataTreeView = true;
				comandi.Add(cmd.title, cmd);
				cmd = new zenlelixActionCommand(component, this);
				cmd.cmd = comandi.Count + 1;
				cmd.bSend2obj = true;
				cmd.menu_group = "SWMM";
				cmd.ot_type = zenlelixType(); cmd.objID = ID;
				cmd.title = "Esporta file INP";
				cmd.bListAction = true; cmd.bNoObjAction = true;
				cmd.icon = 2; cmd.bDataEditView = true;
				cmd.bCADView = true;
				cmd.bDataTreeView = true;
				comandi.Add(cmd.title, cmd);
				cmd = new zenlelixActionCommand(component, this);
				// Both launch commands use cmd 165, one with filenameInp and one with the INP path
				// derived from the active file.
				cmd.cmd = 165;
				cmd.filename = filenameInp; cmd.menu_group = "SWMM";
				cmd.title = "Lancia SWMM";
				cmd.icon = 347; cmd.bDataEditView = true;
				cmd.bListAction = true; cmd.bNoObjAction = true;
				cmd.bCADView = true;
				comandi.Add(cmd.title, cmd);
				cmd = new zenlelixActionCommand(component, this);
				cmd.cmd = 165;
				cmd.filename = Path.ChangeExtension(component.getActiveFileName(0), "inp"); cmd.menu_group = "SWMM";
				cmd.title = "Apri file con SWMM";
				cmd.icon = 347; cmd.bDataEditView = true;
				cmd.bListAction = true; cmd.bNoObjAction = true;
				cmd.bCADView = true;
				comandi.Add(cmd.title, cmd);
			}
			else {
				cmd = new zenlelixActionCommand(component, this);
				cmd.cmd = 6;
				cmd.ot_type = 1003; cmd.objID = 0;
				cmd.title = "Legge pioggia"; cmd.icon = 1180;
				cmd.bCADView = true; cmd.bDataListView = true; cmd.bDataEditView = true;
				comandi.Add(cmd.title, cmd);
			}

			cmd = new zenlelixActionCommand(component, this);
			cmd.cmd = comandi.Count + 1;
			cmd.bSend2obj = true;
			cmd.ot_type = zenlelixType(); cmd.objID = ID;
			cmd.icon = 1055;
			cmd.title = "Calcola";
			cmd.bDataEditView = true;
			cmd.bCADView = true;
			comandi.Add(cmd.title, cmd);
			if (Simulazione) {
				cmd = new zenlelixActionCommand(component, this);
				cmd.cmd = 69;
				cmd.ot_type = zenlelixType(); cmd.objID = ID;
				cmd.title = "Player"; cmd.icon = 304;
				cmd.bDataEditView = true;
				cmd.bCADView = true;
				comandi.Add(cmd.title, cmd);
			}
			return comandi;
		}
		/// <summary>
		/// Turns the numeric action back into a command title by rebuilding getCommands. It then
		/// dispatches on the title text, using StartsWith for "Check" and Contains for the export
		/// entry. Actions that do not match are passed to the base class.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
			String sk = component.getCommandKey(getCommands(), action);
			if (sk.StartsWith("Check")) { check(); return true; }
			if (sk.Equals("Importa file INP")) {
				// An empty string from the dialog means nothing was chosen, and then nothing is
				// imported.
				String fileinp = zenlelixActionCommand.OpenFileDialog(component, this, "Select a INP file", "INP files|*.INP", "");
				if (!fileinp.Equals("")) {
					try {
						((zenlelixRetiDeflusso)component).importINP(fileinp);
					}
					catch (Exception ex) {
						zenlelixActionCommand.ShowMessage(component, this, "Impossibile importare il file: " + ex.Message);
						return true;
					}
					zenlelixActionCommand.ShowMessage(component, this, "File esportato con successo");
				}
				return true;
			}
			if (sk.Equals("Calcola")) {
				zenlelixActionCommand cc = new zenlelixActionCommand(component, sender);
				// The calculation runs inside CalculateProcess with run as the delegate, so the
				// caller does not wait on the network solver here.
				cc.CalculateProcess("Calcolo", new executeProcess2DelegateI(run), 0);
				return true;
			}
			if (sk.Contains("Esporta file INP")) {
				if (!exportINP()) zenlelixActionCommand.ShowMessage(component, this, "File non esportato");
				else zenlelixActionCommand.ShowMessage(component, this, "File esportato con successo");
				return true;
			}
			// Asks for a start and an end node, gets the node sequence between them from the
			// component and opens a profile drawing of it. Cancelling either prompt with an empty
			// answer stops with no change.
			if (sk.Equals("Disegna profilo")) {
				string nomeIniziale = "";
				nomeIniziale = zenlelixActionCommand.getInputString(component, this, "Nodo iniziale", nomeIniziale, 250);
				if (!nomeIniziale.Equals("")) {
					string nomeFinale = "";
					nomeFinale = zenlelixActionCommand.getInputString(component, this, "Nodo finale", nomeFinale, 250);
					if (!nomeFinale.Equals("")) {
						String seq = ((zenlelixRetiDeflusso)component).getProfilo(nomeIniziale, nomeFinale);
						if (seq != null && !seq.Equals("")) {
							// The leading underscore marks this as the network's own working
							// profile. draw skips such names when it draws the "Definizione
							// profili" view.
							string name = "_profilo"+ Nome;
							zenlelixProfilo profilo = (zenlelixProfilo)component.getObject(5026, "Nome", name);
							if (profilo != null)
								if (profilo.Elementi==null || profilo.Elementi[0]==null || profilo.Elementi[0].objID!=ID) {
									component.removeObject(5026, profilo.ID);
									profilo = null;
								}
							if (profilo == null) {
								profilo = new zenlelixProfilo(component);
								profilo.createDataRow();
								profilo.setDefault();
								profilo.Nome = name;
								profilo.Tipo = 10;
								profilo.setElements(seq);
								profilo.Descrizione = "Profilo "+profilo.Nome;
								component.addNewObject(profilo);
							}
							zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
							cmd.cmd = 5;
							cmd.ot_type = profilo.zenlelixType(); cmd.objID = profilo.ID;
							// Switches to draw mode 2 for the profile, so the user sees the result
							// right away.
							cmd.drawmode = 2;
							component.switchCommand(cmd);
						}
					}
				}
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		/// <summary>
		/// Any child whose name contains "pioggia" in any case is enabled only in simulation mode;
		/// all other children are always enabled.
		/// </summary>
		public override bool isEnabledChild(string child, zenlelixDrawMode mode) {
			return !child.ToLower().Contains("pioggia") || IsSimulation();
		}
		/// <summary>
		/// viewmode is 1-based: with three labels, viewmode 2 gives the second label, and 0 or any
		/// value above 3 falls back to the first. getViewMode returns null in this class, so the
		/// label here is empty unless a subclass overrides getViewMode.
		/// </summary>
		public virtual string getViewModeLabel(zenlelixDrawMode mode) {
			List<string> list = getViewMode(mode.drawmode);
			if (list == null || list.Count == 0) return "";
			if (mode.viewmode > 0 && mode.viewmode <= list.Count)
				return list[mode.viewmode - 1];
			return list[0];
		}
		public virtual double getLunghezza() {
			return 0;
		}
		public virtual List<zenlelixObjectMsgLink> check() {
			return null;
		}
		public virtual Grafo getGrafo() {
			return null;
		}
		/// <summary>
		/// Moves the whole outline, because the X and Y setters shift every point by the same
		/// delta.
		/// </summary>
		public void moveLocation(IEdsCADView cadview, double dx, double dy) {
			X += dx;
			Y += dy;
		}
		/// <summary>
		/// Takes absolute vertex coordinates and stores them relative to the current reference
		/// point. Y, and Z when it is given, must have at least X.Length entries; a null Z gives
		/// every point z = 0.
		/// </summary>
		public void setLocation(IEdsCADView cadview, double[] X, double[] Y, double[] Z) {
			zenlelixRifInfo rif = getRif();
			coords = new point3D[X.Length];
			for (int i = 1; i <= X.Length; i++) {
				if (Z != null)
					coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, Z[i - 1] - rif.z);
				else coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y, 0);
			}
			saveCoords(0, coords);
		}
		/// <summary>
		/// index is 1-based, so index 1 moves coords[0]. After the move the outline is normalised
		/// by Polygon.trasform2Standard and saved.
		/// </summary>
		public void moveVertex(int index, double dx, double dy) {
			coords = loadCoords(0);
			if (coords == null) return;
			coords[index - 1].x += dx;
			coords[index - 1].y += dy;
			coords = Polygon.trasform2Standard(coords);
			saveCoords(0, coords);
		}
		public void removeVertex(int index) {
			coords = loadCoords(0);
			if (coords == null) return;
			coords = Polygon.removeVertex(coords, index);
			coords = Polygon.trasform2Standard(coords);
			saveCoords(0, coords);
		}
		/// <summary>
		/// The new vertex arrives in absolute coordinates and is made relative to the reference
		/// before Polygon.insertVertex places it.
		/// </summary>
		public void insertVertex(int index, double x, double y) {
			coords = loadCoords(0);
			if (coords == null) return;
			zenlelixRifInfo rif = getRif();
			coords = Polygon.insertVertex(coords, index, x - rif.x, y - rif.y);
			coords = Polygon.trasform2Standard(coords);
			saveCoords(0, coords);
		}
		/// <summary>
		/// Scale factor from solver flows to the chosen unit: with "l/sec" a flow of 0.25 becomes
		/// 250; with "mc/sec" it stays 0.25.
		/// </summary>
		public double getkQ() {
			return UdmQ == "l/sec" ? 1000 : 1;
		}
		public bool IsSimulation() {
			return Simulazione;
		}
		/// <summary>
		/// Returns the width, depth and height of the outline's box; for the default square this is
		/// {1000, 1000, 0}.
		/// </summary>
		public double[] getDim() {
			double minx = 1e9;
			double miny = 1e9;
			double minz = 1e9;
			double maxx = -1e9;
			double maxy = -1e9;
			double maxz = -1e9;
			foreach (point3D p in coords) {
				if (p.x < minx) minx = p.x;
				if (p.x > maxx) maxx = p.x;
				if (p.y < miny) miny = p.y;
				if (p.y > maxy) maxy = p.y;
				if (p.z < minz) minz = p.z;
				if (p.z > maxz) maxz = p.z;
			}
			return new double[] { maxx - minx, maxy - miny, maxz - minz };
		}
		public double getZo(double x, double y) {
			return getZo();
		}
		public double getZo() {
			return 0;
		}
		public double getH(double x, double y) {
			return 0;
		}
		/// <summary>
		/// Reads the first object of type 184 from the component and casts it to
		/// zenlelixSimulazione.
		/// </summary>
		public zenlelixSimulazione getSimulation() {
			return (zenlelixSimulazione)component.getObject(184, 1);
		}
		public void onChangeDates() {
		}
		#region Propertys
		[Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor)), TypeConverter(typeof(edsMultilineStringConverter))]
		[DisplayName("Titolo")]
		[Description("Titolo")]
		[Category(catGenerale)]
		public string Title {
			// The Editor and TypeConverter attributes make this a multi-line text field in the
			// property grid.
			get { return getVarS("Title"); }
			set { setVar("Title", value); }
		}

		[DisplayName("Tipo di rete")]
		[Description("Tipo di rete")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public String TipoRete {
			// getCheckString falls back to the given default, here the first network type, when no
			// valid value is stored.
			get { return getCheckString("TipoRete", _ListofTipoRete[0]); }
			set { setVar("TipoRete", value); }
		}
		[DisplayName("Unità di misura portate")]
		[Description("Unità di misura delle portate")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public String UdmQ {
			get { return getCheckString("UdmQ", _ListofUdmQ[0]); }
			set { setVar("UdmQ", value); }
		}
		/// <summary>
		/// Switching this changes the offered commands, the hidden properties, the children enabled
		/// by isEnabledChild and the path run takes. The Refresh attribute redraws the property
		/// grid after a change.
		/// </summary>
		[DisplayName("Simulazione")]
		[Description("Attiva i comandi relativi alla simulazione della rete")]
		[Category(catGenerale)]
		[TypeConverter(typeof(edsBooleanConverter))]
		[Refresh(true, false, false)]
		public bool Simulazione {
			get { return getVarB("Simulazione"); }
			set { setVar("Simulazione", value); }
		}

		[DisplayName("Metodo di calcolo")]
		[Description("Assegna il metodo di calcolo")]
		[Category(catOpzioniProgetto)]
		[TypeConverter(typeof(objStringConverter))]
		public String MetodoCalcolo {
			// Choices come from the FgnNet list. runClassic compares the value with "Invaso" and
			// "Corrivazione".
			get { return getCheckString("MetodoCalcolo", FgnNet._ListofMetodiEstesi[0]); }
			set { setVar("MetodoCalcolo", value); }
		}

		/// <summary>
		/// The Range attribute limits values to 0.0001 up to, but not including, 1, and setVarRange
		/// applies it on write.
		/// </summary>
		[Range("[0.0001;1[")]
		[Description("Precisione di calcolo")]
		[Category(catOpzioniProgetto)]
		public double Precisione {
			get { 
				// When the stored value is 0, 1e-3 is written back. This call still returns the 0
				// it read before that write.
				double d=getVarD("Precisione");
				if (d == 0) setVar("Precisione", 1e-3);
				return d;
			}
			set { setVarRange("Precisione", value); }
		}

		[DisplayName("Formula di resistenza")]
		[Description("Assegna la formula di resistenza")]
		[Category(catOpzioniProgetto)]
		[TypeConverter(typeof(objStringConverter))]
		public String FormulaResistenza {
			// getTipoFormula and runClassic read this by substring or prefix, so the exact wording
			// of the FgnNet list entries matters.
			get { return getCheckString("FormulaResistenza", FgnNet._ListofFormula[0]); }
			set { setVar("FormulaResistenza", value); }
		}

		[Browsable(false)]
		public String Access {
			get { return getVarS("Access"); }
			set { setVar("Access", value); }
		}
		[Description("Coordinata relativa X del punto base")]
		[Category("B) Posizione")]
		[Extended(true)]
		public double X {
			// Returns the relative x of the first outline point, or 0 when no outline is stored or
			// it is empty.
			get { if (coords == null) coords = loadCoords(0); if (coords==null) return 0; if (coords.Length==0) return 0; return coords[0].x; }
			// Sets X by shifting every point by the difference from the first point: from X = 0 to
			// 50, each x gains 50. The whole outline is then saved.
			set { if (coords == null) coords = loadCoords(0); if (coords.Length == 0) return; double dx = value - coords[0].x; foreach (point3D p in coords) p.x += dx; saveCoords(0, coords); }
		}
		[Description("Coordinata relativa Y del punto base")]
		[Category("B) Posizione")]
		[Extended(true)]
		public double Y {
			get { if (coords == null) coords = loadCoords(0); if (coords == null) return 0; if (coords.Length == 0) return 0; return coords[0].y; }
			set { if (coords == null) coords = loadCoords(0); if (coords.Length == 0) return; double dy = value - coords[0].y; foreach (point3D p in coords) p.y += dy; saveCoords(0, coords); }
		}
		[Description("Coordinata relativa Z del punto base")]
		[Category("B) Posizione")]
		[Extended(true)]
		public double Z {
			// Z has no setter, so the base height can change only through setLocation or the
			// stored data.
			get { if (coords == null) coords = loadCoords(0); if (coords == null) return 0; if (coords.Length == 0) return 0; return coords[0].z; }
		}
		[Description("Coordinate assolute del punto base")]
		[Category("B) Posizione")]
		[Position(0, -1, 0)]
		[Extended(true)]
		public String PuntoBase {
			get {
				// The absolute position is the reference point from getRif plus the relative X, Y
				// and Z, printed with two decimals.
				zenlelixRifInfo rif = getRif(X, Y); double x = rif.x + X; double y = rif.y + Y; double z = rif.z + Z;
				return "(" + x.ToString("0.00") + "," + y.ToString("0.00") + "," + z.ToString("0.00") + ")";
			}
		}

		[DisplayName("Lunghezze automatiche")]
		[Description("Lunghezze di calcolo automaticamente impostate dalla planimetria")]
		[Category(catModello)]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool LungCalcAutom {
			get { return getVarB("LungCalcAutom"); }
			// The flag is also copied to a static field shared by every zenlelixEMTrasporto, so the
			// last network that sets it wins.
			set { setVar("LungCalcAutom", value);zenlelixEMTrasporto.bLengthAutom = value; }
		}
		[DisplayName("Pendenze automatiche")]
		[Description("Pendenze di calcolo automaticamente impostate dalla altimetria")]
		[Category(catModello)]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool PendCalcAutom {
			get { return getVarB("PendCalcAutom"); }
			// Like LungCalcAutom, this also writes a static flag of zenlelixEMTrasporto shared by
			// every instance.
			set { setVar("PendCalcAutom", value); zenlelixEMTrasporto.bPendAutom = value; }
		}
		[DisplayName("Nodi")]
		[Description("Nodi")]
		[Category(catRiepilogo)]
		public int Nodi {
			// Each read counts the type 1001 objects again and stores the count with setVarI, so
			// the summary refreshes whenever the grid reads it.
			get { return setVarI("Nodi", component.getDataCount(1001)); }
		}
		[DisplayName("Vasche")]
		[Description("Vasche")]
		[Category(catRiepilogo)]
		public int Vasche {
			// Counts only type 1001 objects whose Tipo is "vasca"; Pompe below counts type 1002
			// objects whose Tipo is "pompa".
			get { return setVarI("Vasche", component.getDataCount(1001,"Tipo","vasca")); }
		}
		[DisplayName("Tratti")]
		[Description("Tratti")]
		[Category(catRiepilogo)]
		public int Tratti {
			get { return setVarI("Tratti", component.getDataCount(1002)); }
		}
		[DisplayName("Pompe")]
		[Description("Tratti pompa")]
		[Category(catRiepilogo)]
		public int Pompe {
			get { return setVarI("Pompe",component.getDataCount(1002,"Tipo","pompa")); }
		}

		[DisplayName("Offset tratti")]
		[Description("Offset dei tratti")]
		[Category(catOpzioniSimulazione)]
		[TypeConverter(typeof(objStringConverter))]
		public String OffsetTratti {
			// Defaults to the first entry of SWMM's link-offset list. init then overwrites the
			// value with "Elevazione".
			get { return getCheckString("OffsetTratti", SWMM._ListofLinkOffsetRD[0]); }
			set { setVar("OffsetTratti", value); }
		}
		[DisplayName("Modello di routing")]
		[Description("Modello di routing")]
		[Category(catOpzioniSimulazione)]
		[TypeConverter(typeof(objStringConverter))]
		public String ModelloRouting {
			get { return getCheckString("ModelloRouting", SWMM._ListofRoutingRD[0]); }
			set { setVar("ModelloRouting", value); }
		}
		[DisplayName("Modello di infiltrazione")]
		[Description("Modello di infiltrazione")]
		[Category(catOpzioniSimulazione)]
		[TypeConverter(typeof(objStringConverter))]
		public String ModelloInfiltrazione {
			get { return getCheckString("ModelloInfiltrazione", SWMM._ListofInfiltrationRD[0]); }
			set { setVar("ModelloInfiltrazione", value); }
		}
		[DisplayName("Permessi allagamenti")]
		[Description("Vero se sono consentiti gli allagamenti")]
		[Category(catOpzioniSimulazione)]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool Allagamenti {
			get { return getVarB("Allagamenti"); }
			set { setVar("Allagamenti", value); }
		}
		[DisplayName("Ora di inizio simulazione")]
		[Description("Ora di inizio simulazione nel formato HH:MM:SS")]
		[Category(catDate)]
		public string OraInizioSimulazione {
			get { return getVarS("OraInizioSimulazione"); }
			set { setVar("OraInizioSimulazione", value); }
		}
		[DisplayName("Ora di fine simulazione")]
		[Description("Orario della fine simulazione nel formato HH:MM:SS")]
		[Category(catDate)]
		public string OraFineSimulazione {
			get { return getVarS("OraFineSimulazione"); }
			set { setVar("OraFineSimulazione", value); }
		}

		[DisplayName("Passo")]
		[Description("Passo nel formato HH:MM:SS")]
		[Category(catDate)]
		public string Passo {
			get { return getVarS("Passo"); }
			set { setVar("Passo", value); }
		}
		#endregion
		#region draw
		/// <summary>
		/// Draws the references unless drawmode is 10. When children are shown it draws every
		/// registered child type on its own layer, then the label objects (type 260) tied to this
		/// draw and view mode, then the named profiles in "Definizione profili". It always ends
		/// back on layer "0".
		/// </summary>
		public override void draw(zenlelixDrawMode mode) {
			int cType = component.getDrawObject(mode.view).zenlelixType();
			int mType = zenlelixType();
			if (mode.drawmode!=10) component.drawReferences(mode, getLink());
			if (mode.bShowChildreen) {
				// The child mode copies view, draw mode, view mode and quality from the caller.
				// Each child type's access entry then sets its own child and container flags.
				zenlelixDrawMode newMode = new zenlelixDrawMode(mode.view, mode.drawmode, true, true, mode.viewmode, mode.viewmodeName, mode.viewObjectOptions, mode.qualitymode, mode.bOnlyModified);
				newMode.tags = mode.tags;
				newMode.EsportaLayer = mode.EsportaLayer;
				List<zenlelixObjectAccess> acc = component.getAccessObject(zenlelixType());
				if (acc != null)
					for (int i = 1; i <= acc.Count; i++) {
						zenlelixObjectAccess oa = acc[i - 1];
						oa.bDrawShow = true;
						if (!oa.bDrawShow && mode.drawmode == 0) continue;
						if (!oa.bDraw3DShow && mode.drawmode == 1) continue;
						// The first object of the type, at index 0, only supplies the layer name
						// and the label check; objects 1 to getDataCount are the ones drawn.
						zenlelixObject o = component.getObject(oa.ot_type, 0);
						if (o == null) continue;
						String cmpLayer = o.getLayerName(mode);
						if (mode.view.isOnLayer(cmpLayer)) {
							for (int j = 1; j <= component.getDataCount(oa.ot_type); j++) {
								zenlelixObject o2 = component.getObject(oa.ot_type, j);
								mode.view.changeLayer(cmpLayer);
								newMode.bShowChildreen = oa.bShowChildreen;
								newMode.bShowContainer = oa.bShowContainer;
								o2.draw(newMode);
							}
						}
						if (o.HasEtichette()) {
							String gdrawmode = mode.drawmode.ToString();
							if (!mode.viewmode.Equals(""))
								gdrawmode += "." + mode.viewmodeName;
							// Label objects are picked by element type and by a LinkView key of
							// the form "drawmode.viewmodeName", so labels are drawn only in the
							// view they were made for.
							zenlelixObject[] objs = component.getObjects(260, "TipoElemento", o.objectName(), "LinkView", gdrawmode, false);
							if (objs != null)
								foreach (zenlelixObject o2 in objs)
									o2.draw(mode);
						}
					}
				if (getViewModeLabel(mode).Equals("Definizione profili")) {
					for (int m = 1; m <= component.getDataCount(5026); m++) {
						zenlelixProfilo p = (zenlelixProfilo)component.getObject(5026, m);
						if (p.Elementi == null || p.Elementi.Length < 1) continue;
						if (p.Nome.StartsWith("_")) continue;
						mode.view.changeLayer(p.getLayerName(mode));
						// Profiles are drawn with draw mode 3. Profiles without elements, and the
						// working profiles named with a leading underscore, are skipped.
						zenlelixDrawMode mode2 = new zenlelixDrawMode(mode.view, 3, true, true, mode.viewmode, mode.viewmodeName);
						p.draw(mode2);
					}
				}
			}
			if (mode.viewmodeName.Equals("Simulazione")) {
				// In the "Simulazione" view the current simulation time is written as text at the
				// origin, with height 10.
				zenlelixSimulazione s = component.getSimulObject();
				if(s!=null)
					mode.cadView().addText(0, 0, s.DataCorrente.ToString(),10);
			}
			mode.view.changeLayer("0");

		}
		#endregion
		#region Execute
		/// <summary>
		/// Checks the resistance-formula name by substring in a fixed order and returns the first
		/// match. A name that matches none falls back to Gauckler-Strickler (GS).
		/// </summary>
		public sezIdr.TipoFormulaPL getTipoFormula() {
			if (FormulaResistenza.Contains("Gauckler")) return sezIdr.TipoFormulaPL.GS;
			if (FormulaResistenza.Contains("Kutter")) return sezIdr.TipoFormulaPL.CK;
			if (FormulaResistenza.Contains("Manning")) return sezIdr.TipoFormulaPL.MS;
			if (FormulaResistenza.Contains("Bazin")) return sezIdr.TipoFormulaPL.CB;
			return sezIdr.TipoFormulaPL.GS;
		}
		public void checkSimulationObject() {
		}
		/// <param name="mode">Se è 0 è un calcolo normale
		/// se è 1 è un calcolo con avanzamento di esecuzione</param>
		public List<zenlelixObjectMsgLink> run(int mode) {
			component.executeProcess = 0;
			component.clearMessages();
			string fName = component.getActiveFileName(0);
			component.executeProcess = 100;
			if (Simulazione) runSWMM(mode);
			else runClassic(mode);
			return component.messages;
		}
		/// <summary>
		/// Builds an FgnNet from the stored model: calculation method, first rain-law object, every
		/// node, then each link with a section made for its shape, then the outlets. It runs the
		/// solver only when no error messages were added, and writes Q, V and h back onto the
		/// links.
		/// </summary>
		public void runClassic(int mode) {
			FgnNet net = new FgnNet(true);
			net.setPrecisione(Precisione);
			if (MetodoCalcolo.Equals("Invaso")) {
				net.setMetodoInvaso();
				component.addMessage("Metodo dell'invaso");
			}
			else if (MetodoCalcolo.Equals("Corrivazione")) {
				net.setMetodoCorrivazione();
				component.addMessage("Metodo della corrivazione");
			}
			zenlelixRDPioggia pioggia = (zenlelixRDPioggia)component.getObject(1003, 1);
			if (pioggia != null) {
				// The rain law comes from the type 1003 object at index 1, through its a and n
				// parameters. When that object is missing no rain law is set.
				net.setLeggePioggiaMonomia1(pioggia.a, pioggia.n);
				component.addMessage("Legge di pioggia manomia: a=" + pioggia.a.ToString() + " n=" + pioggia.n.ToString());
			}
			zenlelixObject[] nodi = component.getObjects(1001);
			if (nodi != null) {
				foreach (zenlelixObject o in nodi) {
					zenlelixRDNodo nodo = o as zenlelixRDNodo;
					// Nodes enter the solver with their plan X and Y and a height of 0.
					net.AddNodo(nodo.Nome, nodo.X, nodo.Y, 0);
				}
				component.addMessage("Numero di nodi: " + nodi.Length.ToString());
			}
			zenlelixObject[] tratti = component.getObjects(1002);
			if (tratti != null) {
				foreach (zenlelixObject o in tratti) {
					zenlelixRDTratto tratto = o as zenlelixRDTratto;
					zenlelixRDNodo nodo1 = (zenlelixRDNodo)tratto.getNode1();
					zenlelixRDNodo nodo2 = (zenlelixRDNodo)tratto.getNode2();
					// A link whose start or end node cannot be found is reported as an error and
					// skipped. Any such error later stops the calculation before Calculate.
					if (nodo1 == null || nodo2 == null) {
						component.addError("Origine e recapito non corretti nel tratto: " + tratto.Nome);
						continue;
					}
					double[] scab = tratto.getScabParams();
					double[] def = tratto.getDefParams();
					string nomeSez = "Sez_" + tratto.Nome;
					// The solver formula is "MS" unless the name starts with "Gauc", and then it
					// is "GS". Either way the roughness coefficient is scab[1].
					string formula = "MS";
					double coeff = scab[1];
					if (FormulaResistenza.StartsWith("Gauc")) {
						formula = "GS";
						coeff = scab[1];
					}
					double[] par = tratto.getSezIdrParameters();
					// A null parameter array skips the link. Missing entries stay 0, so a
					// one-value circle uses only par[0].
					if (par == null) continue;
					double dim1 = 0;
					double dim2 = 0;
					double dim3 = 0;
					if (par.Length != 0) dim1 = par[0];
					if (par.Length > 1) dim2 = par[1];
					if (par.Length > 2) dim3 = par[2];
					switch (tratto.Forma) {
						case "Circolare":
							net.AddSezioneCirc(nomeSez, dim1, formula, coeff);
							break;
						case "Ovoidale":
							net.AddSezioneOvoid(nomeSez, dim1, formula, coeff);
							break;
						case "Svizzera":
							net.AddSezioneSwiss(nomeSez, dim1, formula, coeff);
							break;
						case "Rettangolare":
							// For rectangular, box and trapezoidal sections the second parameter
							// is passed before the first, matching the argument order of these
							// FgnNet methods.
							net.AddSezioneRett(nomeSez, dim2, dim1, 0, formula, coeff);
							break;
						case "Scatolare":
							net.AddSezioneScat(nomeSez, 0, dim2, dim1, 0, 0, formula, coeff, coeff);
							break;
						case "Trapezia":
							net.AddSezioneTrap(nomeSez, dim2, dim1, dim3, formula, coeff);
							break;
					}
					// The slope is given in percent and divided by 100 (0.5 becomes 0.005). The
					// first of the link's def parameters is divided by 10000 before it reaches the
					// solver.
					net.AddTratto(tratto.Nome, tratto.Origine, tratto.Recapito, nomeSez, tratto.getPendenza() / 100, tratto.Lunghezza,
						def[0] / 10000, def[1], def[2], def[3], 1, tratto.getQe());
				}
				component.addMessage("Numero di tratti: " + tratti.Length.ToString());
			}
			// Each outlet node is paired with the first link whose Recapito is that node. Nodes
			// with no such link are left out, but the count message still includes them.
			zenlelixObject[] scaricatori = component.getObjects(1001, "Tipo", "scaricatore");
			if (scaricatori != null) {
				foreach (zenlelixObject o in scaricatori) {
					zenlelixRDNodo nodo = o as zenlelixRDNodo;
					zenlelixRDTratto tratto = (zenlelixRDTratto)component.getObject(1002, "Recapito", nodo.Nome);
					if (tratto != null)
						net.AddScaricatoreTratto(nodo.Nome, tratto.Nome, nodo.QScar, nodo.Q);
				}
				component.addMessage("Numero di scaricatori: " + scaricatori.Length.ToString());
			}
			if (component.getCountMessages(zenlelixObjectMsgLink.Tipo.error) > 0) {
				component.addMessage("Impossibile calcolare. Ci sono errori");
				return;
			}
			try {
				component.addMessage("#ELABORAZIONE DELLA RETE");
				// The solver log is written to the temp path both after success and after a
				// failure, so the log always reflects the latest attempt.
				net.Calculate();
				net.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
			}
			catch (Exception ex) {
				int errType = 0;
				int errID = 0;
				// When the solver names a failing object, the error is linked to the type 1002
				// object of that name so that the message can select it. The known error codes are
				// turned into specific messages.
				if (!net.err.objName.Equals("")) {
					zenlelixObject t = component.getObject(1002, "Nome", net.err.objName);
					if (t != null) {
						errType = t.zenlelixType();
						errID = t.ID;
					}
				}
				if (net.err.errno == FgnNet.Err.NonConverge)
					component.addError("Non converge nel tratto: <" + net.err.objName + "> " + net.err.msg, errType, errID);
				else if (net.err.errno == FgnNet.Err.SezInsuffQPioggia)
					component.addError("Sezione insufficiente nel tratto: <" + net.err.objName + "> " + net.err.msg, errType, errID);
				else if (net.err.errno == FgnNet.Err.SezInsuffQmax)
					component.addError("Sezione insufficiente nel tratto: <" + net.err.objName + "> " + net.err.msg, errType, errID);
				else if (net.err.errno == FgnNet.Err.BiforcateStructure)
					component.addError("Rete biforcata: <" + net.err.objName + "> " + net.err.msg, errType, errID);
				else component.addError("Errore di calcolo: " + ex.Message);
				net.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
			}
			double[] area = component.getStatisticData2(1004, "Area");
			if (area != null)
				component.addMessage("Area complessiva: " + area[1].ToString("0.##") + " mq pari a: " + (area[1] / 10000).ToString("0.##") + " ha");
			string trattoQmax = "";
			double qmax = 0;
			// Results are matched to the links by position: the i-th solver link writes onto the
			// i-th element of tratti.
			for (int i = 1; i <= net.Tratti.Count; i++) {
				zenlelixRDTratto tratto = tratti[i - 1] as zenlelixRDTratto;
				tratto.setVar("resQ", net.Tratti[i - 1].Q[0] * getkQ());
				tratto.setVar("resV", net.Tratti[i - 1].V[0]);
				tratto.setVar("resh", net.Tratti[i - 1].h[0]);
				if (net.Tratti[i - 1].Q[0] > qmax) {
					trattoQmax = tratto.Nome;
					qmax = net.Tratti[i - 1].Q[0];
				}
			}
			if (!trattoQmax.Equals("")) {
				// qmax is kept in solver units. A peak below 1 is shown in l/sec, so 0.35 prints
				// as 350; a larger one is shown in mc/sec.
				if (qmax < 1)
					component.addMessage("Qmax: " + (qmax * 1000).ToString("0.##") + " l/sec nel tratto:" + trattoQmax);
				else component.addMessage("Qmax: " + qmax.ToString("0.##") + " mc/sec nel tratto:" + trattoQmax);
			}
		}
		/// <summary>
		/// Writes an INP file next to the active file and runs swmm5.exe from the application's
		/// SWMM folder with the INP, RPT and OUT paths. It then loads results from the OUT file, or
		/// errors from the RPT file when no OUT exists. With mode 1 each step also adds a progress
		/// comment and label.
		/// </summary>
		public void runSWMM(int mode) {
			component.executeProcess = 0;
			component.executeProcessLabel = "Esecuzione in corso...";
			component.clearMessages();
			string fName = component.getActiveFileName(0);
			String swmmExe = component.edsPath + "\\SWMM\\swmm5.exe";
			String swmmInp = Path.ChangeExtension(fName,"inp");
			String swmmRpt = Path.ChangeExtension(fName, "rpt");
			String swmmOut = Path.ChangeExtension(fName, "out");
			if(mode==1) component.addCommentMessage("Eliminazione di eventuali dati precedenti");
			// Old report and output files are deleted first, so an OUT file that exists after the
			// run can only come from this run.
			File.Delete(swmmRpt);
			File.Delete(swmmOut);
			if (mode == 1) component.addCommentMessage("Creazione del file .INP");
			if (mode == 1) component.executeProcessLabel="Creazione del file .INP...";
			component.executeProcess = 10;
			SWMM mdSWMM=((zenlelixRetiDeflusso)component).makeModelSWMM();
			File.WriteAllLines(swmmInp, mdSWMM.getAsInpFile());
			if (mode == 1) component.addCommentMessage("Esecuzione di  SWMM");


			System.Diagnostics.Process process = new System.Diagnostics.Process();
			process.StartInfo.FileName = swmmExe;
			// The paths are quoted so that folders with spaces reach swmm5 as three separate
			// arguments.
			process.StartInfo.Arguments = "\"" + swmmInp + "\" \"" + swmmRpt + "\" \"" + swmmOut + "\"";
			process.StartInfo.UseShellExecute = false;
			process.StartInfo.RedirectStandardOutput = true;
			component.executeProcess = 30;
			if (mode == 1) component.executeProcessLabel = "Esecuzione del processo SWMM...";
			process.Start();
			// Standard output is read to the end before WaitForExit, because waiting first can
			// block forever once the redirected pipe buffer is full.
			string output = process.StandardOutput.ReadToEnd();
			if (mode == 1) component.addCommentMessage(output);
			process.WaitForExit();
			component.executeProcess = 80;
			if (mode == 1) component.executeProcessLabel = "Processo eseguito...";
			// No OUT file means SWMM did not finish. Errors in the report are listed: linked ones
			// go to their object, and unlinked ones use the body text when it is present and the
			// raw message otherwise. Level 1 is labelled ERROR and any other level WARNING.
			if (!File.Exists(swmmOut)) {
				if (mode == 1) component.addCommentMessage("Errore nel recupero dei risultati");
				if (File.Exists(swmmRpt)) {
					mdSWMM.loadErrors(swmmRpt);
					if (mdSWMM.errors.Count > 0) {
						component.addMessage("Ci sono errori. Impossibile eseguire il calcolo");
						foreach (SWMM.MsgError err in mdSWMM.errors) {
							if (!err.link.Equals(""))
								component.addError(new zenlelixObjectMsgLink(err.bodymessage, err.link));
							else if (!err.bodymessage.Equals(""))
								if (err.level == 1)
									component.addError(String.Format("ERROR [{0}]: {1}", err.code, err.bodymessage));
								else component.addError(String.Format("WARNING [{0}]: {1}", err.code, err.bodymessage));
							else
								if (err.level == 1)
								component.addError(String.Format("ERROR [{0}]: {1}", err.code, err.message));
								else component.addError(String.Format("WARNING [{0}]: {1}", err.code, err.message));
						}
					}
					component.addMessage(new zenlelixObjectMsgLink(component, "Visualizza il report", swmmRpt));
				}
			}
			else
				try {
					// A nonzero status from loadOutput is reported and the method returns at once,
					// so the progress value stays at 80.
					int retStat = mdSWMM.loadOutput(File.Open(swmmOut, FileMode.Open));
					if (retStat != 0) {
						if (mode == 1)
							component.addError("Errore di SWMM: " + retStat);
						else component.addError("Errore interno: " + retStat);
						return;
					}
					if (mode == 1) component.addCommentMessage("Esecuzione SWMM avvenuta con successo");
					component.executeProcess = 85;
					if (mode == 1) {
						component.executeProcessLabel = "Recupero risultati da SWMM...";
						component.addCommentMessage("Recupero risultati da swmm");
					}

					((zenlelixRetiDeflusso)component).retrieveResultsSWMM2(mdSWMM);
				}
				catch (Exception exc) {
					component.addError("Errore: " + exc.Message);
				}
			component.executeProcess = 100;
			component.executeProcessLabel = "Calcolo completato";
		}
		/// <returns>ok se il file è esportato correttamente</returns>
		public bool exportINP() {
			String fName = component.getActiveFileName(0);
			String swmmInp = Path.ChangeExtension(fName, "inp");
			if (File.Exists(swmmInp))
				if (!zenlelixActionCommand.ShowQueryYesNo(component, this, "Il file già esiste. Lo sovrascrivo?")) return false;
			String swmmRpt = Path.ChangeExtension(fName, "rpt");
			String swmmOut = Path.ChangeExtension(fName, "out");
			File.Delete(swmmRpt);
			File.Delete(swmmOut);
			SWMM mdSWMM = ((zenlelixRetiDeflusso)component).makeModelSWMM();
			File.WriteAllLines(swmmInp, mdSWMM.getAsInpFile());
			return true;
		}
		#endregion
		/// <summary>
		/// Gives the string options a fixed drop-down list: values are exclusive, so free text is
		/// not accepted. The list is chosen by property name, and names not listed get null.
		/// </summary>
		private class objStringConverter : StringConverter {
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
				return true;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
				return true;
			}
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
				if (context.PropertyDescriptor.Name.Equals("TipoRete"))
					return new StandardValuesCollection(_ListofTipoRete);
				if (context.PropertyDescriptor.Name.Equals("MetodoCalcolo"))
					return new StandardValuesCollection(FgnNet._ListofMetodiEstesi);
				if (context.PropertyDescriptor.Name.Equals("FormulaResistenza"))
					return new StandardValuesCollection(FgnNet._ListofFormula);
				if (context.PropertyDescriptor.Name.Equals("OffsetTratti"))
					return new StandardValuesCollection(SWMM._ListofLinkOffsetRD);
				if (context.PropertyDescriptor.Name.Equals("ModelloRouting"))
					return new StandardValuesCollection(SWMM._ListofRoutingRD);
				if (context.PropertyDescriptor.Name.Equals("ModelloInfiltrazione"))
					return new StandardValuesCollection(SWMM._ListofInfiltrationRD);
				if (context.PropertyDescriptor.Name.Equals("UdmQ"))
					return new StandardValuesCollection(_ListofUdmQ);
				return null;
			}
		}
	}
}
