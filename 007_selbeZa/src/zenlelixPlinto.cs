/*
 * Models a rectangular concrete footing with a centred pillar as a framework element whose
 * property values are stored by name through getVar and setVar, with grid attributes supplying
 * categories, units and drop-down lists. init links the element to the territory object (type 113,
 * index 1) and makes sure two base points are stored. Loads, reinforcement display and calculation
 * are handed to the project object (type 3327, index 1), which ExecuteAction finds by matching the
 * titles built in getCommands. draw chooses the plan or the section drawing, and in section mode a
 * view number picks a Vista on the shared ViewOption that routes to one drawing method.
 * printDocument builds a template path per report index and passes one of two report builders to
 * PrintProcess.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Office.CustomUI;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Linq;

namespace selbeZa
{
	/// <summary>Gestisce un plinto di fondazione in calcestruzzo</summary>
	public class zenlelixPlinto : zenlelixElement
	{
		/// <summary>
		/// The letter prefixes make the categories sort as A, B, C.1, C.2, C.3, R, V in a grid that
		/// orders categories alphabetically.
		/// </summary>
		private const string catGenerale = "A) Generale";
		private const string catTerreno = "B) Caratteristiche terreno";
		private const string catGeometria = "C.1) Geometria";
		private const string catGeometriaBicchiere = "C.2) Geometria bicchiere";
		private const string catGeometriaPali = "C.3) Geometria pali";
		private const string catRisultati = "R) Risultati";
		private const string catVerifiche = "V) Verifiche";
		Muro muro = null;


		/// <summary>
		/// Filled by getGlobalCoords; ExecuteAction declares its own local with this name and calls
		/// getProgetto instead of reading this field.
		/// </summary>
		zenlelixProgettoPlinto progetto = null;
		/// <summary>
		/// Constructors that skip init (the component-only one, or bInit set to false) leave this
		/// reference null.
		/// </summary>
		zenlelixTerritorio territorio = null;

		public bool bCalculate = false;

		// CREATORE				OOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO
		public zenlelixPlinto(zenlelixComponent component)
			: base(component) { }
		/// <summary>
		/// This overload always runs init; the next one runs it only when bInit is true.
		/// </summary>
		public zenlelixPlinto(zenlelixComponent component, Int32 index) : base(component, index) { init(); }
		public zenlelixPlinto(zenlelixComponent component, Int32 index, bool bInit) : base(component, index) { if (bInit) init(); }
		/// <summary> Inizializzazioni dell'oggetto </summary>
		public override void init()
		{
			// The parent territory is taken from object type 113, index 1, the same type returned
			// by zenlelixParent; getZo and getRif rely on this reference being set here.
			territorio = (zenlelixTerritorio)component.getObject(113, 1);
			// Coordinates come from slot 0; fewer than two stored points are replaced by a default
			// segment.
			coords = loadCoords(0);
			if ((coords == null) || (coords.Length < 2))
			{
				// The default runs from (0,0) to (1000,0) and is saved at once, so the next
				// loadCoords(0) finds two points and skips this branch.
				coords = new point3D[2];
				coords[0] = new point3D(0, 0);
				coords[1] = new point3D(1000, 0);
				saveCoords(0, coords);
			}
			// Inizializzo la lista dei terreni
			_ListofTerreni = component.fillStringList(_ListofTerreni, 208, "Nome", "Categoria", "Terreni", true);
		}

		/// <summary> Valori di default dell'oggetto </summary>
		public override void setDefault()
		{
			// The base defaults run first, then the coordinates are overwritten with the same
			// default segment as in init, here with an explicit z of 0.
			base.setDefault();
			coords = new point3D[2];
			coords[0] = new point3D(0, 0, 0);
			coords[1] = new point3D(1000, 0, 0);
			saveCoords(0, coords);
		}

		/// <summary> Oggetto unico </summary>
		public override bool isSingle() { return true; }

		/// <summary> Nasconde le proprietà </summary>
		public override string[] getHideProperties()
		{
			// Starts from the base list and adds the placement fields, which are always hidden for
			// this object.
			List<string> result = new List<string>(base.getHideProperties());
			result.AddRange(new string[] { "Piano", "X", "Y", "Z", "X2", "Y2", "rotZ", "Tipologia", "Stile"});
			// Pali and Bicchiere carry Refresh(true), so toggling either reloads the grid and
			// reruns this check. For example, with Pali false the five pile fields disappear.
			if (!Pali) result.AddRange(new string[] { "NumPali", "DiamPali", "IntPali", "LungPali", "RicPali"});
			if (!Bicchiere) result.AddRange(new string[] { "LungBic", "LargBic", "SpessInfBic", "SpessSupBic", "AltBic" });
			return result.ToArray();
		}
		/// <summary> Nome dell'oggetto </summary>
		public override string objectName() { return "Plinto"; }
		/// <summary> Identificativo dell'oggetto </summary>
		public override Int32 zenlelixType() { return 652; }
		/// <summary> Icona dell'object </summary>
		public override Int32 getIcon(Int32 mode)  { return (Int32)zenlelixIcons.IconList.Plinto; }

		/// <summary> Nome dell'oggetto </summary>
		public override string getName() { return Nome; }
		/// <summary> Punto iniziale</summary>
		public override point3D getBasePoint() { return new point3D(); }

		/// <summary>
		/// Type 113 is the same object type that init reads for territorio, so parent and territory
		/// agree.
		/// </summary>
		public override int zenlelixParent() { return 113; }
		/// <summary>
		/// Both reference lookups go through territorio and depend on init having set it.
		/// </summary>
		public override zenlelixRifInfo getRif() { return territorio.getChildRif(); }
		public override zenlelixRifInfo getRif(double x, double y) { return territorio.getChildRif(x, y); }
		public override object getDefaultClass(string tipo) { return "Muri esterni"; }
		public override string getTooltip(zenlelixDrawMode drawmode)  { return "Muro " + Nome; }
		/// <summary> Controlla se l'inserimento è possibile</summary>
		public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
		{
			// Insertion is refused as soon as any object of this type exists, which matches
			// isSingle returning true.
			if (component.getDataCount(zenlelixType()) > 0)
				return zenlelixCheck.getFalse("Impossibile inserire più di un muro in questa versione");
			else
				return zenlelixCheck.getTrue();
		}

		/// <summary>
		/// Only the 2D section view offers named modes; any other draw mode gets null.
		/// </summary>
		public override List<string> getViewMode(Int32 drawmode)
		{
			// The order matters: draw maps viewmode 1 to 5 onto these names in this same order.
			if (drawmode != (int)viewMode.vmSection2D) return null;
			List<string> vmode = new List<string>();
			vmode.Add("Sezione");
			vmode.Add("Armature");
			vmode.Add("Ver.Locale");
			vmode.Add("Ver.Strutturale");
			vmode.Add("Ver.Globale");
			return vmode;
		}
		public override object getViewOptionObject(IEdsView view)
		{
			// A ViewOption is built only for the 2D plan view type; every other view type gets
			// null.
			if (view.getTypeView() == zenlelixViews.VIEW_PIANTA2D) return new ViewOption(component, this);
			return null;
		}

		public override point3D getGlobalCoords(zenlelixDrawMode mode, zenlelixObject zenlelixObj, point3D pt)
		{
			// The point is returned unchanged as a fresh point3D, so callers can modify it without
			// touching pt.
			point3D result = new point3D(pt.x, pt.y, pt.z);

			// A side effect of converting a point is that the cached project reference is
			// refreshed.
			progetto = getProgetto();

			return result;
		}
		/// <summary>Inserimento di un nuovo oggetto grafico</summary>
		public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
		{
			// After the base handling, an Add command is built for a new object of this type and
			// sent to the view.
			base.newGraphObject(req);
			zenlelixActionCommand action = new zenlelixActionCommand();

			action.cmd = (Int32)zenlelixCommandsList.Add;
			action.target = req.view;
			action.zenlelixObj = component.getObject(zenlelixType());
			// The row is created, then defaults are applied, then Nome is set from the ID value
			// the row now holds.
			action.zenlelixObj.createDataRow();
			action.zenlelixObj.setDefault();
			action.zenlelixObj.setVar("Nome", action.zenlelixObj.getVarI("ID"));
			action.ot_type = zenlelixType();
			action.component = component;
			object result = component.switchCommand(req.view, action);
			// Any non-null result from switchCommand is treated as a failed insertion and reported
			// as false.
			if (!object.Equals(result, null)) return false;

			return true;
		}
		/// <summary>
		/// The position is ignored; the elevation is always read from the territory at (0,0) in
		/// centimetres.
		/// </summary>
		public double getZo(double x, double y) { return getZo(); }
		public double getZo() { return territorio.getZ(0,0,uSdM.cm); }
		/// <summary>
		/// Always 0, whatever the position.
		/// </summary>
		public double getH(double x, double y) { return 0;  }


		public Int32 getNumFerro(zenlelixFerroCA ferro)
		{
			// Collects type-119 objects that share this element's link and the bar's Posizione,
			// then returns the bar's 1-based place among them by ID. For example, if the matching
			// bars have IDs 7, 9 and 12 and ferro.ID is 9, the result is 2. The result is 0 when
			// nothing matches or the lookup returns null.
			zenlelixObject[] cond = component.getObjects(119, "Link", getLink(), "Posizione", ferro.Posizione);
			if (!object.Equals(cond, null))
			{
				for (Int32 i = 1; i <= cond.Length; i++)
				{
					zenlelixFerroCA f = (zenlelixFerroCA)cond[i - 1];
					if (f.ID == ferro.ID) return i;
				}
			}
			return 0;
		}

		/// <summary>
		/// This is the same type and index that the Progetto command in getCommands references.
		/// </summary>
		public zenlelixProgettoPlinto getProgetto() { return (zenlelixProgettoPlinto)component.getObject(3327, 1); }

		public override Dictionary<string, zenlelixActionCommand> getCommands()
		{
			// Commands are keyed by title, and ExecuteAction maps an action number back to that
			// title. Dictionary.Add throws on a duplicate key, so these titles must differ from
			// any titles the base class already returned.
			Dictionary<string, zenlelixActionCommand> result = base.getCommands(); zenlelixActionCommand cmd;

			cmd = new zenlelixActionCommand(component, this);
			cmd.cmd = (int)zenlelixCommandsList.ObjectView;
			cmd.ot_type = zenlelixType();
			cmd.objID = ID;
			cmd.drawmode = (int)viewMode.vmPlan;
			cmd.icon = (int)zenlelixIcons.IconList.TypePianta;
			cmd.bDataEditView = true;
			cmd.title = "Pianta";
			result.Add(cmd.title, cmd);

			cmd = new zenlelixActionCommand(component, this);
			cmd.cmd = (int)zenlelixCommandsList.ObjectView;
			cmd.ot_type = zenlelixType();
			cmd.objID = ID;
			cmd.drawmode = (int)viewMode.vmSection2D;
			cmd.icon = (int)zenlelixIcons.IconList.TypeSezione;
			cmd.bDataEditView = true;
			cmd.title = "Sezione";
			result.Add(cmd.title, cmd);

			cmd = new zenlelixActionCommand(component, this);
			cmd.bSend2obj = true;
			// Commands sent to the object get a number equal to the entry count plus one. If the
			// base returns no entries, Carichi gets 3, Armature 5 and Calcola 6, because Progetto
			// is added in between. Adding a command earlier in the list shifts these numbers.
			cmd.cmd = result.Count + 1;
			cmd.ot_type = zenlelixType();
			cmd.objID = ID;
			cmd.icon = (int)zenlelixIcons.IconList.Profili;
			cmd.title = "Carichi";
			cmd.bDataEditView = true;
			cmd.bCADView = true;
			cmd.bRO = true;
			cmd.bDataTreeView = false;
			result.Add(cmd.title, cmd);

			// This entry opens the project object (type 3327, index 1) by reference rather than
			// sending a command to this element.
			cmd = new zenlelixActionCommand(component, this);
			cmd.cmd = (int)zenlelixCommandsList.ObjectReference;
			cmd.ot_type = 3327;
			cmd.objID = 1;
			cmd.icon = (int)zenlelixIcons.IconList.PRJ;
			cmd.title = "Progetto";
			cmd.bDataEditView = true;
			cmd.bCADView = true;
			result.Add(cmd.title, cmd);

			cmd = new zenlelixActionCommand(component, this);
			cmd.bSend2obj = true;
			cmd.cmd = result.Count + 1;
			cmd.ot_type = zenlelixType();
			cmd.objID = ID;
			cmd.icon = (int)zenlelixIcons.IconList.ArmaturePilastri;
			cmd.title = "Armature";
			cmd.bDataEditView = true;
			cmd.bCADView = true;
			cmd.bRO = true;
			cmd.bDataTreeView = false;
			result.Add(cmd.title, cmd);

			cmd = new zenlelixActionCommand(component, this);
			cmd.bSend2obj = true;
			cmd.cmd = result.Count + 1;
			cmd.ot_type = zenlelixType();
			cmd.objID = ID;
			cmd.icon = (int)zenlelixIcons.IconList.ElabRun;
			cmd.title = "Calcola";
			cmd.bCADView = true;
			cmd.bDataTreeView = false;
			result.Add(cmd.title, cmd);

			return result;
		}
		public override bool ExecuteAction(object sender, Int32 action, Int32 param1, Int32 param2, string param3)
		{
			// Recalc is matched by its action number before any title check; every other action is
			// matched by the title found in getCommands.
			string cmdKey = component.getCommandKey(getCommands(), action);
			if (action == (Int32)zenlelixCommandsList.Recalc)
			{
				recalc(param3);
			}
			else if (cmdKey.Equals("Carichi"))
			{
				// Carichi skips the call when no project object is found.
				zenlelixProgettoPlinto progetto = getProgetto();
				if (!object.Equals(progetto, null)) progetto.VisualizzaCarichi(); 
			}
			else if (cmdKey.Equals("Armature"))
			{
				getProgetto().VisualizzaArmature();
			}
			else if (cmdKey.Equals("Calcola"))
			{
				// Any exception raised by the calculation is shown to the user as its message and
				// does not propagate.
				try
				{
					getProgetto().calculate();
				}
				catch (Exception e)
				{
					zenlelixActionCommand.ShowMessage(component, this, e.Message);
				}
			}

			// The result is false on every path, including the ones that handled the action.
			return false;
		}

		/// <summary>
		/// Refresh(true) makes the grid reread getHideProperties, which shows or hides the
		/// bicchiere geometry fields.
		/// </summary>
		[DisplayName("Bicchiere")]
		[Description("Plinto con bicchiere")]
		[Category(catGenerale)]
		[TypeConverter(typeof(edsBooleanConverter))]
		[Refresh(true)]
		public bool Bicchiere
		{
			get { return getVarB("Bicchiere"); }
			set { setVar("Bicchiere", value); }
		}

		[DisplayName("Pali")]
		[Description("Plinto su pali")]
		[Category(catGenerale)]
		[TypeConverter(typeof(edsBooleanConverter))]
		[Refresh(true)]
		public bool Pali
		{
			get { return getVarB("Pali"); }
			set { setVar("Pali", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza base del plinto")]
		[Category(catGeometria)]
		public double Lunghezza
		{
			get { return getVarD("Lunghezza"); }
			set { setVar("Lunghezza", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Larghezza")]
		[Description("Larghezza base del plinto")]
		[Category(catGeometria)]
		public double Larghezza
		{
			get { return getVarD("Larghezza"); }
			set { setVar("Larghezza", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Spessore")]
		[Description("Spessore plinto")]
		[Category(catGeometria)]
		public double Spessore
		{
			get { return getVarD("Spessore"); }
			set { setVar("Spessore", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Risega")]
		[Description("Risega plinto")]
		[Category(catGeometria)]
		public double Risega
		{
			get { return getVarD("Risega"); }
			set { setVar("Risega", value); }
		}

		/// <summary>
		/// LungPil and LargPil size the pillar rectangle centred on the footing in plan, and the
		/// raised step drawn in the section.
		/// </summary>
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Lunghezza pilastro")]
		[Description("Lunghezza del pilastro")]
		[Category(catGeometria)]
		public double LungPil
		{
			get { return getVarD("LungPil"); }
			set { setVar("LungPil", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Larghezza pilastro")]
		[Description("Larghezza del pilastro")]
		[Category(catGeometria)]
		public double LargPil
		{
			get { return getVarD("LargPil"); }
			set { setVar("LargPil", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Dx pilastro")]
		[Description("Dx pilastro")]
		[Category(catGeometria)]
		public double DxPil
		{
			get { return getVarD("DxPil"); }
			set { setVar("DxPil", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Dy pilastro")]
		[Description("Dy pilastro")]
		[Category(catGeometria)]
		public double DyPil
		{
			get { return getVarD("DyPil"); }
			set { setVar("DyPil", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Sporgenza magrone")]
		[Description("Sporgenza magrone")]
		[Category(catGeometria)]
		public double Lmagrone
		{
			get { return getVarD("Lmagrone"); }
			set { setVar("Lmagrone", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Altezza magrone")]
		[Description("Altezza magrone")]
		[Category(catGeometria)]
		public double Hmagrone
		{
			get { return getVarD("Hmagrone"); }
			set { setVar("Hmagrone", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza base del bicchiere")]
		[Category(catGeometriaBicchiere)]
		public double LungBic
		{
			get { return getVarD("LungBic"); }
			set { setVar("LungBic", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Larghezza")]
		[Description("Larghezza di base del bicchiere")]
		[Category(catGeometriaBicchiere)]
		public double LargBic
		{
			get { return getVarD("LargBic"); }
			set { setVar("LargBic", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Spessore inferiore")]
		[Description("Spessore inferiore del bicchiere")]
		[Category(catGeometriaBicchiere)]
		public double SpessInfBic
		{
			get { return getVarD("SpessInfBic"); }
			set { setVar("SpessInfBic", value); }
		}
		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Spessore superiore")]
		[Description("Spessore superiore del bicchiere")]
		[Category(catGeometriaBicchiere)]
		public double SpessSupBic
		{
			get { return getVarD("SpessSupBic"); }
			set { setVar("SpessSupBic", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Altezza")]
		[Description("Altezza del bicchiere")]
		[Category(catGeometriaBicchiere)]
		public double AltBic
		{
			get { return getVarD("AltBic"); }
			set { setVar("AltBic", value); }
		}

		/// <summary>
		/// The first entry, "1", is the fallback that NumPali passes to getCheckString.
		/// </summary>
		public static string[] _ListofNumPali = new string[] { "1", "2", "4", "5", "6", "8", "9" };
		/// <summary>
		/// This list is filled by init and read by the converter below; it stays null until an init
		/// has run.
		/// </summary>
		public static string[] _ListofTerreni = null;
		/// <summary>
		/// Exclusive standard values give a closed drop-down list. The list is chosen by property
		/// name, and any other name gets null.
		/// </summary>
		class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("NumPali")) return new TypeConverter.StandardValuesCollection(_ListofNumPali);
				else if (context.PropertyDescriptor.Name.Equals("TerrenoMonte")) return new TypeConverter.StandardValuesCollection(_ListofTerreni);
				else if (context.PropertyDescriptor.Name.Equals("TerrenoValle")) return new TypeConverter.StandardValuesCollection(_ListofTerreni);
				else return null;
			}
		}


		[TypeConverter(typeof(objStringConverter))]
		[DisplayName("Posizione")]
		[Description("Posizione dei pali")]
		[Category(catGeometriaPali)]
		public string NumPali
		{
			// The getter passes "1", the first list entry, as the fallback value to
			// getCheckString.
			get { return getCheckString("NumPali", _ListofNumPali[0]); }
			set { setVar("NumPali", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[DisplayName("Diametro")]
		[Description("Diametro dei pali")]
		[Category(catGeometriaPali)]
		public double DiamPali
		{
			get { return getVarD("DiamPali"); }
			set { setVar("DiamPali", value); }
		}

		/// <summary>
		/// Unlike the other properties, these three setters go through setVarRange, and each
		/// declares a range of [0.1;1].
		/// </summary>
		[SdM(uSdM.m, uSdM.ft), Range("[0.1;1]")]
		[DisplayName("Lunghezza")]
		[Description("Lunghezza")]
		[Category(catGeometriaPali)]
		public double LungPali
		{
			get { return getVarD("LungPali"); }
			set { setVarRange("LungPali", value); }
		}

		[SdM(uSdM.m, uSdM.ft), Range("[0.1;1]")]
		[DisplayName("Interasse")]
		[Description("Interasse pali")]
		[Category(catGeometriaPali)]
		public double IntPali
		{
			get { return getVarD("IntPali"); }
			set { setVarRange("IntPali", value); }
		}

		[SdM(uSdM.m, uSdM.ft), Range("[0.1;1]")]
		[DisplayName("Ricoprimento")]
		[Description("Ricoprimento pali")]
		[Category(catGeometriaPali)]
		public double RicPali
		{
			get { return getVarD("RicPali"); }
			set { setVarRange("RicPali", value); }
		}

		[SdM(uSdM.m, uSdM.m)]
		[DisplayName("Quota posa")]
		[Description("Quota di posa")]
		[Category(catTerreno)]
		public double QuotaPosa
		{
			get { return getVarD("QuotaPosa"); }
			set { setVar("QuotaPosa", value); }
		}


		/// <summary>
		/// find handles the name "Terreno" by letting the user pick a type-175 object and storing
		/// its Nome. Falda then looks that object up again by the same name.
		/// </summary>
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Terreno di fondazione")]
		[Description("Terreno di fondazione")]
		[Category(catTerreno)]
		public string Terreno
		{
			get { return getVarS("Terreno"); }
			set { setVar("Terreno", value); }
		}
		[Description("Caratteristiche della falda")]
		[Category(catTerreno)]
		public string Falda { get {
				// The value is computed on every read and also written back through setVarS. With
				// no matching type-175 object, or one whose Falda flag is false, the result is
				// "Assente". A matching object with Zw 2.5 gives "Falda a profondità 2.5 metri".
				string result = "Assente";
				zenlelixSondaggio sondaggio = (zenlelixSondaggio)component.getObject(175, "Nome", Terreno);
				if (!object.Equals(sondaggio, null)) if (sondaggio.Falda) result = "Falda a profondità " + sondaggio.Zw.ToString() + " metri"; 
				return setVarS("Falda", result); } }
		/// <summary>
		/// ExecuteAction sends Recalc here, and the method returns false without doing any work.
		/// </summary>
		public override bool recalc(string name) { 
			return false; }

		/// <summary>
		/// Always returns true, whatever options are passed.
		/// </summary>
		public bool checkCalcolo(ViewOption options)
		{
			
			return true;
		}

		public override string find(object sender, string varname, string value)
		{
			// The base class gets the first chance. A value it changed is returned as it is, and
			// only an unchanged value falls through to the lookups below.
			string new_value = base.find(sender, varname, value);
			if (!new_value.Equals(value)) return new_value; // codice gestito dalla classe madre

			if (varname.Equals("Terreno"))
			{
				// Cancelling the selection returns an empty string, so the stored name is cleared
				// rather than kept.
				zenlelixSondaggio sondaggio = (zenlelixSondaggio)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 175, "", true);
				if (!object.Equals(sondaggio, null)) return sondaggio.Nome; else return "";
			}
			else if (varname.Equals("tipoQ"))
			{
				zenlelixCondizioneCarico cc = (zenlelixCondizioneCarico)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 117, "", true);
				if (!object.Equals(cc, null)) return cc.Nome; else return "";
			}

			// Any other variable name leaves the value unchanged.
			return value;
		}
		// Stampa la relazione di calcolo
		public override string printDocument(Int32 index, string title, Int32 mode)
		{
			// Creazione comando da eseguire ---------------------------------------
			zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
			// Percorso lavoro
			string outDir = component.getOutputPath();
			// Percorso file dati
			string templateFile = outDir + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
			// The template path is the output folder, the model extension without its first
			// character, then "\object.Template.<index>.docx". For an extension ".ext" and index 1
			// this gives "ext\object.Template.1.docx" under the output folder. Indices other than
			// 1 and 2 print nothing, and the method always returns an empty string.
			switch (index)
			{
				case 1: cmd.PrintProcess(title, printRelazioneCalcolo, templateFile, mode); break;
				// Index 2 refreshes the component's usage data before the materials report is
				// produced.
				case 2: component.UpdateUtilizzoTipologie(); cmd.PrintProcess(title, printRelazioneMateriali, templateFile, mode); break;
			}
			return "";
		}
		public string printRelazioneCalcolo(string template, Int32 mode)
		{
			// Selezione mode uses the view format from configuration (pdf by default); any other
			// mode uses the edit format (docx by default).
			zenlelixPrintDocument document = new zenlelixPrintDocument(component, objectName(), 1);

			if (mode == (int)zenlelixCommandsList.Selezione) document.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
			else document.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));

			// File temporaneo di output che deve essere salvato con il nome del progetto
			string output = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + document.formatExt;

			// The template is opened with a working folder "muro\" under the output path, and the
			// report is built only if the open succeeds.
			if (document.open(template, component.getOutputPath() + "muro\\"))
			{
				// The progress values 30, 50, 60, 80 and 100 report the steps in this fixed order,
				// from conditional blocks to closing the document.
				document.setProcess(30); document.testConditionalBlocks();
				document.setProcess(50); document.expandBlocks();
				document.setProcess(60); document.expandTables(true);
				document.setProcess(80); document.convertText(); document.trim();
				document.setProcess(100); document.close();

				// The temporary output is copied over the named file and then deleted. If either
				// step throws, the temporary path is returned instead.
				try { System.IO.File.Copy(document.getOutput(), output, true); System.IO.File.Delete(document.getOutput());	return output; }
				catch { return document.getOutput(); }
			}
			// A failed open marks the print process as finished with a message and returns an
			// empty string.
			component.printProcessLabel = "Impossibile creare il documento";
			component.printProcess = 100;
			return "";
		}

		public string printRelazioneMateriali(string template, Int32 mode)
		{
			zenlelixPrintDocument document = new zenlelixPrintDocument(component, "ImpiantoScaricoAcqueMeteoriche", 1);

			if (mode == (int)zenlelixCommandsList.Selezione) document.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
			else document.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));

			// Unlike the calculation report, the result of open is not checked here, and the
			// output path is always returned.
			document.open(template);
			document.setProcess(30); document.testConditionalBlocks();
			document.setProcess(50); document.expandBlocks();
			document.setProcess(60); document.expandTables(true);
			document.setProcess(80); document.convertText(); document.trim();
			document.setProcess(100); document.close(); return document.getOutput();
		}

		/// <summary>Draw</summary>
		public override void draw(zenlelixDrawMode mode)
		{
			// The coordinates for the current draw mode replace the field. Plan and section
			// drawing read coords[0] as their origin, and a null result stops drawing before any
			// layer change.
			coords = loadCoords(mode.drawmode);
			if (coords == null) return;

			zenlelixObject drawObj = component.getDrawObject(mode.view);

			// Se uso i layer, mettendo un onoff come proprietà dell'oggetto posso pilotare la loro visibilità
			mode.view.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);
			// The previous layer is kept so it can be restored once drawing ends.
			string curLayer = mode.view.changeLayer(getLayerName(mode));

			if (mode.drawmode == (int)viewMode.vmPlan)
			{
				drawPlanimetria(mode);
			}
			
			else if (mode.drawmode == (int)viewMode.vmSection2D)
			{
				// Section content is drawn only when children are shown.
				if (mode.bShowChildreen)
				{
					ViewOption options = (ViewOption)mode.viewObjectOptions;
					// Mode 1 resets every display flag to true and selects Sezione. Modes 2 to 5
					// set only Vista, and any other number keeps the Vista already chosen.
					if (mode.viewmode == 1)
					{
						options.Vista = "Sezione";
						options.viewFondazione = true; options.viewTerreno = true;
						options.viewCarichi = true; options.viewRiempimento = true;
						options.viewMisure = true;
					}
					else if (mode.viewmode == 2) options.Vista = "Armature";
					else if (mode.viewmode == 3) options.Vista = "Ver.Locale";
					else if (mode.viewmode == 4) options.Vista = "Ver.Strutturale";
					else if (mode.viewmode == 5) options.Vista = "Ver.Globale";

					// Vista holds one value, so at most one of these drawing calls runs.
					if (options.Vista.Equals("Sezione"))			this.drawSezione(mode, options);
					if (options.Vista.Equals("Armature"))			this.drawArmature(mode, options);
					if (options.Vista.Equals("Ver.Locale"))			this.drawVLocale(mode, options);
					if (options.Vista.Equals("Ver.Strutturale"))	this.drawVStrutturale(mode, options);
					if (options.Vista.Equals("Ver.Globale"))		this.drawVGlobale(mode, options);
				}
				
			}
			// Restores the layer that was active before drawing.
			mode.view.changeLayer(curLayer);
		}
		/// <summary>
		/// Holds the section display choices for one view. The constructor sets Vista to Sezione
		/// and the diagram flags to true, and viewRiempimento stays false until draw mode 1 sets
		/// it.
		/// </summary>
		public class ViewOption 
		{
			zenlelixComponent component = null; zenlelixPlinto plinto = null;
			public static string[] _ListofViste = new string[] { "Sezione", "Armature", "Ver.Locale", "Ver.Strutturale", "Ver.Globale"};
			/// <summary>
			/// The combination list is static and refilled from type-501 objects each time a
			/// ViewOption is built, so all instances share the latest list.
			/// </summary>
			public static string[] _ListofCombinazioni = null;
			public bool viewFondazione = true;
			public bool viewTerreno = true;
			public bool viewCarichi = true;
			public bool viewMisure = true;



			public ViewOption(zenlelixComponent component, zenlelixPlinto plinto) {
				this.component = component; this.plinto = plinto;
				Vista = "Sezione";
				Inviluppo = true;
				DiagrammaPressioni = true;
				DiagrammaMomenti = true;
				DiagrammaTagli = true;
				_ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 501, "Nome", false);
			}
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

			/// <summary>
			/// This nested converter replaces the outer one for properties of ViewOption and offers
			/// a list only for Combinazione.
			/// </summary>
			class objStringConverter : StringConverter
			{
				public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
				public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
				public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
				{
					if (context.PropertyDescriptor.Name.Equals("Combinazione")) return new TypeConverter.StandardValuesCollection(_ListofCombinazioni);
					else return null;
				}
			}
		}
		/// <summary>Disegna la planimetria</summary>
		public void drawPlanimetria(zenlelixDrawMode mode)
		{
			// Draws the footing outline and the centred pillar with their dimension lines,
			// relative to the first stored point.
			double textSize = 0.100;

			IEdsCADView cv = mode.cadView();
			zenlelixColor color = zenlelixColor.foreground;

			cv.setTooltip(getTooltip(mode));
			// The local origin is moved to the first stored point. It is reset to (0,0) at the end
			// so that later drawing is not shifted.
			cv.setGlobal(coords[0].x, coords[0].y, 1, 0);
			cv.setLink(getLink());

			// The title sits at mid-length, one and a half widths up, above the footing.
			cv.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline); cv.addText(Lunghezza / 2, Larghezza * 1.5, "PIANTA", textSize);

			cv.addRectangle(zenlelixColor.grey, "SOLIDO", 0, 0, Lunghezza, Larghezza, 0);
			// The pillar is centred. For example, Lunghezza 2 and LungPil 0.4 give x from 0.8 to
			// 1.2.
			cv.addRectangle(zenlelixColor.black, "//", Lunghezza / 2 - LungPil / 2, Larghezza / 2 - LargPil / 2, LungPil, LargPil, 0);

			cv.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);

			cv.setMisure(1, 2);
			cv.misureH(0, -1.2, Lunghezza, new double[] { Lunghezza });
			// The second dimension line splits the length into margin, pillar and margin; with the
			// same numbers this gives 0.8, 0.4 and 0.8.
			cv.misureH(0, -1.5, Lunghezza, new double[] { Lunghezza / 2 - LungPil / 2, LungPil, Lunghezza / 2 - LungPil / 2 });
			cv.misureV(-1, 0, Larghezza, new double[] { Larghezza });
			cv.misureV(-1.3, 0, Larghezza, new double[] { Larghezza / 2 - LargPil / 2, LargPil, Larghezza / 2 - LargPil / 2 });
			

			cv.setGlobal(0, 0, 1, 0);
		}

		#region Disegni sezione ------------------------------------------------------------------------------------------
		/// <summary>Disegna la sezione nella vista 2D</summary>
		public void drawSezione(zenlelixDrawMode mode, ViewOption options)
		{
			IEdsCADView cv = mode.cadView(); 
			double textSize = 0.100;
			zenlelixColor color = zenlelixColor.foreground;

			cv.setTooltip(getTooltip(mode));
			cv.setGlobal(coords[0].x, coords[0].y, 1, 0);
			cv.setLink(getLink());
			cv.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline); cv.addText(Lunghezza / 2, Larghezza *1.5, "SEZIONE X-X", textSize);

			// The closed outline runs along the base, up to Spessore, then forms a 0.1 step the
			// width of the pillar. With Lunghezza 2, LungPil 0.4 and Spessore 0.5, the step spans
			// x 0.8 to 1.2 and y 0.5 to 0.6.
			cv.polylineStart(zenlelixColor.red, "//", 8);
			cv.polylineAdd(0, 0);
			cv.polylineAdd(Lunghezza, 0);
			cv.polylineAdd(Lunghezza, Spessore);
			cv.polylineAdd(Lunghezza - (Lunghezza/2 - LungPil/2), Spessore);
			cv.polylineAdd(Lunghezza - (Lunghezza/2 - LungPil/2), Spessore + 0.1);
			cv.polylineAdd(Lunghezza / 2 - LungPil / 2, Spessore + 0.1);
			cv.polylineAdd(Lunghezza / 2 - LungPil / 2, Spessore);
			cv.polylineAdd(0, Spessore);
			cv.polylineEnd(true);

			// Loads are drawn only when viewCarichi is set, and drawSezioneCarichi has an empty
			// body.
			if (options.viewCarichi) drawSezioneCarichi(mode, options);

			cv.setGlobal(0, 0, 1, 0);
		}

		public void drawSezioneParatia(zenlelixDrawMode mode, ViewOption options)
		{
			

			
		}
		public void drawSezioneCarichi(zenlelixDrawMode mode, ViewOption options)
		{
			







		}

		/// <summary>
		/// Draws the line from (x1,y1) to (x2,y2), then step ticks that each start on the line and
		/// end one step to the right and spess lower. With (0,0) to (4,0), step 4 and spess 0.2,
		/// the first tick runs from (0,0) to (1,-0.2). Equal x1 and x2 make the slope infinite or
		/// NaN, and a step of 0 draws only the line.
		/// </summary>
		public void drawStrato(IEdsCADView cadView, double x1, double y1, double x2, double y2, Int32 step, double spess)
		{
			double dx = (x2 - x1) / step; double m = (y2 - y1) / (x2 - x1);
			cadView.addLine(x1, y1, x2, y2);
			for (int i = 1; i <= step; i++)
				cadView.addLine(x1 + (i - 1) * dx, y1 + (i - 1) * dx * m, x1 + i * dx, y1 + (i - 1) * dx * m - spess);
		}
		#endregion --------------------------------------------------------------------------------------------------------
		#region Disegni verifiche ----------------------------------------------------------------------------------------
		/// <summary>Disegna verifiche locali</summary>
		public void drawVLocale(zenlelixDrawMode mode, ViewOption options)
		{
		}
		/// <summary>Disegna verifiche strutturali (non ancora gestite)</summary>
		public void drawVStrutturale(zenlelixDrawMode mode, ViewOption options)
		{
		}
		/// <summary>Disegna verifiche globali (non ancora gestite)</summary>
		public void drawVGlobale(zenlelixDrawMode mode, ViewOption options)
		{
		}
		#endregion --------------------------------------------------------------------------------------------------------

		/// <summary>
		/// The body is empty, so the Armature view draws nothing beyond the layer switch.
		/// </summary>
		public void drawArmature(zenlelixDrawMode mode, ViewOption options)
		{
		}


	}
}
