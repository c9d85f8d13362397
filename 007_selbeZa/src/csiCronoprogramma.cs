/*
 * Holds the settings of a schedule chart (Gantt or cumulative) as named values read and written
 * through getVar/setVar, and draws that chart into a CAD view. The drawing has a header of month,
 * week, day and weekday bands, then one row per work package, then cost columns and monthly and
 * progressive cost rows. draw loads the work packages filtered by Link into the static wbs, then
 * split copies origin, dates and row height into static fields. getChildRif and getWpIndex read
 * those statics. The statics are shared by every instance, so a draw of one chart changes what the
 * others see. ExecuteAction maps command numbers back to the titles built in getCommands.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Xml.Serialization;
using selbeZa;
using edsLibrary;

namespace selbeZa
{
/// <summary>
/// Class csiCronoprogramma
/// </summary>
/// <remarks>
/// Terminologia:
///    area: porzione del diagramma
///    Lavorazioni/Costo materiali/Costo lavorazioni: Lunghezza area delle lavorazioni/costi(progetto)
///    Tempi: Lunghezza area dei tempi(durata)
/// </remarks>
public class csiCronoprogramma : csiObject {
	
	/// <summary>
	/// Copies of Xo and Yo made by split; the header, row and cost geometry in draw is measured
	/// from them.
	/// </summary>
	public static double XoSplit = 0, YoSplit = 0;
	/// <summary>
	/// Day count copied from Durata by split; getChildRif divides LAreaDiag by it, so it must be
	/// set by a draw before children ask for their position.
	/// </summary>
	public static int DurataSplit = 0;
	public static DateTime DataInizioSplit, DataFineSplit;
	/// <summary>
	/// Height of one work-package row. split sets it to HAreaDiag/10, or HAreaDiag divided by the
	/// row count when there are more than 10 rows; inith(bool) can also set it.
	/// </summary>
	public static double hRigaLav = 0.0;
	/// <summary>
	/// Estimated character width used by draw to size the code column and the character limits of
	/// the description and cost columns; inith(bool) sets it to 0.6 times hCarLav.
	/// </summary>
	public static double wCarLav = 1.0;
	/// <summary>
	/// Entry 0 makes draw let each work package draw itself; entry 1 makes draw plot the cumulative
	/// cost curve. Tipo falls back to entry 0.
	/// </summary>
	public static String[] _ListofTipo = new string[] { "Gantt", "Cumulato" };
	/// <summary>
	/// Type code passed to every work-package query and to the Lavorazioni command. It is static,
	/// so init on any instance with extension "chrono" switches it to 310 for all instances.
	/// </summary>
	public static int ot_type = 357;
	/// <summary>
	/// Work packages of the last draw, in the order getWpRange returned them; a package's row
	/// number is its position here.
	/// </summary>
	public static csiObject[] wbs = null;

	/// <summary>
	/// Property-grid converter that turns Tipo into a drop-down limited to _ListofTipo, because the
	/// values are marked exclusive.
	/// </summary>
	private class objStringConverter : StringConverter {
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {         return true;      }
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {         return true;      }
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
			// Only the Tipo property gets a list; any other property gets null and so no standard
			// values.
			if(context.PropertyDescriptor.Name.Equals("Tipo"))
				return new StandardValuesCollection(_ListofTipo);
			return null;
		}
	};
	/// <summary>
	/// The letter and number prefixes make the property grid, which sorts categories alphabetically
	/// by default, show the groups in this order.
	/// </summary>
	public const string catGenerale = "A) Generale";
	public const string catDiagramma = "B) Diagramma";
	public const string catDiagrammaL = "B.1) Diagramma - lunghezze";
	public const string catDiagrammaH = "B.2) Diagramma - altezze";
	public const string catDiagrammaC = "B.3) Diagramma - caratteri";
	public const string catDiagrammaO = "B.4) Diagramma - opzioni";
	public const string catRiepilogo = "C) Riepilogo";
	
	/// <summary>Titolo</summary>
	[Description("Titolo")]
	[Category(catGenerale)]
	public string Titolo { get { return getVarS("Titolo"); } set { setVar("Titolo", value); } }
	/// <summary>DataInizio</summary>
	[Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor)), DisplayName("Data iniziale")]
	[Description("Data iniziale del grafico")]
	[Category(catGenerale)]
	public DateTime DataInizio {
		// Parsed back from the short date string written by the setter, so the time of day is
		// always midnight.
		get { return getVarDateTime("DataInizio"); }
		set {
			// ToShortDateString drops the time, so the day difference below counts whole calendar
			// days.
			setVar("DataInizio", value.ToShortDateString());
			// Passes the new start date to the static csiWp.KO before Durata is recomputed.
			csiWp.KO = DataInizio;
			// Durata includes both ends: 1 Jan to 31 Jan gives 30 + 1 = 31 days. It uses the
			// stored DataFine, which may still be stale while defaults are being set.
			setVar("Durata", DataFine.Subtract(DataInizio).Days + 1);
		}
	}
	/// <summary>DataFine</summary>
	[Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor)), DisplayName("Data finale")]
	[Description("Data finale del grafico")]
	[Category(catGenerale)]
	public DateTime DataFine {
		get { return getVarDateTime("DataFine"); }
		set {
			// Same storage as DataInizio, so DataFine also loses its time of day.
			setVar("DataFine", value.ToShortDateString());
			// Recomputed with the stored start date; for example, start 10 Mar and end 10 Sep give
			// 184 + 1 = 185.
			setVar("Durata", DataFine.Subtract(DataInizio).Days + 1);
		}
	}
	/// <summary>Durata</summary>
	[Description("Durata del grafico in giorni")]
	[Category(catGenerale)]
	public int Durata { get { return getVarI("Durata"); } }
	/// <summary>Costo totale delle attività</summary>
	[Description("Costo totale delle attività")]
	[Category(catGenerale)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double Costo { get { return setVarD("Costo", getCostoTotalePeriodo(DataInizio, DataFine)); } }
	/// <summary>X origine</summary>
	[Description("Origine X del grafico")]
	[Category(catGenerale)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double Xo { get { return getVarD("Xo"); } set { setVarD("Xo", value); } }
	/// <summary>Y origine</summary>
	[Description("Origine Y del grafico")]
	[Category(catGenerale)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double Yo { get { return getVarD("Yo"); } set { setVarD("Yo", value); } }

	/// <summary>Tipo</summary>
	[Description("Tipo di diagramma")]
	[Category(catDiagramma)]
	[TypeConverter(typeof(objStringConverter))]
	public string Tipo { get { return getCheckString("Tipo", _ListofTipo[0]); } set { setVar("Tipo", value); } }
	
	/// <summary>LAreaLav</summary>
	[DisplayName("Lunghezza area lavorazioni")]
	[Description("L1: Lunghezza area delle lavorazioni")]
	[Category(catDiagrammaL)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double LAreaLav { get { return getVarD("LAreaLav"); } set { setVar("LAreaLav", value); } }
	/// <summary>LAreaDiag</summary>
	[DisplayName("Lunghezza area diagramma")]
	[Description("L2: Lunghezza area diagramma")]
	[Category(catDiagrammaL)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double LAreaDiag { get { return getVarD("LAreaDiag"); } set { setVar("LAreaDiag", value); } }
	/// <summary>LAreaTot</summary>
	[DisplayName("Lunghezza area totali")]
	[Description("L3: Lunghezza area totali")]
	[Category(catDiagrammaL)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double LAreaTot { get { return getVarD("LAreaTot"); } set { setVar("LAreaTot", value); } }

	/// <summary>HAreaTempi</summary>
	[DisplayName("Altezza area tempi")]
	[Description("H1: Altezza area dei tempi")]
	[Category(catDiagrammaH)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double HAreaTempi { get { return getVarD("HAreaTempi"); } set { setVar("HAreaTempi", value); } }
	/// <summary>HAreaDiag</summary>
	[DisplayName("Altezza area diagramma")]
	[Description("H2: Altezza area diagramma")]
	[Category(catDiagrammaH)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double HAreaDiag { get { return getVarD("HAreaDiag"); } set { setVar("HAreaDiag", value); } }
	/// <summary>HAreaProg</summary>
	[DisplayName("Altezza area progressivi")]
	[Description("H3: Altezza area progressivi")]
	[Category(catDiagrammaH)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double HAreaProg { get { return getVarD("HAreaProg"); } set { setVar("HAreaProg", value); } }
	
	/// <summary>hCarTitolo</summary>
	[DisplayName("Altezza carattere titolo")]
	[Description("h1: Altezza carattere titolo")]
	[Category(catDiagrammaC)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double hCarTitolo { get { return getVarD("hCarTitolo"); } set { setVar("hCarTitolo", value); } }
	/// <summary>hCarMM</summary>
	[DisplayName("Altezza carattere mesi")]
	[Description("h5: Altezza carattere mesi")]
	[Category(catDiagrammaC)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double hCarMM { get { return getVarD("hCarMM"); } set { setVar("hCarMM", value); } }
	/// <summary>hCarSS</summary>
	[DisplayName("Altezza carattere settimane")]
	[Description("h4: Altezza carattere settimane")]
	[Category(catDiagrammaC)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double hCarSS { get { return getVarD("hCarSS"); } set { setVar("hCarSS", value); } }
	/// <summary>hCarGG</summary>
	[DisplayName("Altezza carattere giorni")]
	[Description("h2: Altezza carattere giorni")]
	[Category(catDiagrammaC)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double hCarGG { get { return getVarD("hCarGG"); } set { setVar("hCarGG", value); } }
	/// <summary>hCarGGs</summary>
	[DisplayName("Altezza carattere giorni della settimana")]
	[Description("h3: Altezza carattere giorni della settimana")]
	[Category(catDiagrammaC)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double hCarGGs { get { return getVarD("hCarGGs"); } set { setVar("hCarGGs", value); } }
	/// <summary>hCarProg</summary>
	[DisplayName("Altezza carattere progressivi")]
	[Description("h6: Altezza carattere progressivi")]
	[Category(catDiagrammaC)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double hCarProg { get { return getVarD("hCarProg"); } set { setVar("hCarProg", value); } }
	/// <summary>hCarLav</summary>
	[DisplayName("Altezza carattere lavorazioni")]
	[Description("h7: Altezza carattere lavorazioni")]
	[Category(catDiagrammaC)]
	[TypeConverter(typeof(edsLibraryDoubleConverter))]
	public double hCarLav { get { return getVarD("hCarLav"); } set { setVar("hCarLav", value); } }

	/// <summary>DateInTitoli</summary>
	[DisplayName("Includi date")]
	[Description("Includi date nella descrizione delle lavorazioni")]
	[Category(catDiagrammaO)]
	[TypeConverter(typeof(edsBooleanConverter))]
	public bool DateInTitoli {
		get {	return getVarB("DateInTitoli"); }
		set {	setVar("DateInTitoli", value); }
	}

	/// <summary>
	/// Uses index 0 and skips init, so ot_type is not switched by the extension check.
	/// </summary>
	public csiCronoprogramma(csiComponent component) : base(component, 0){      }
	public csiCronoprogramma(csiComponent component, int index) : base(component, index) { init(); }
	/// <summary>
	/// bInit false leaves init, and so the ot_type switch, to the caller.
	/// </summary>
	public csiCronoprogramma(csiComponent component, int index, bool bInit) : base(component, index) { if( bInit ) init(); }

	/// <summary>
	/// Sets defaults in order: title with the current year, start today, end six months later.
	/// </summary>
	public override void setDefault() {
		base.setDefault();

		Titolo = "Cronoprogramma " + System.DateTime.Now.Year;
		
		DataInizio = System.DateTime.Now;
		DataFine = DataInizio.AddMonths(6);

		// With a start on 10 Mar, the end is 10 Sep and Durata becomes 185.
		setVar("Durata", (DataFine - DataInizio).Days + 1);
	}
	public override void init() {
		base.init();
		// Changes the shared static ot_type, so every later query on any instance uses 310.
		if (getExt().Equals("chrono")) ot_type = 310;
	}

	public override string objectName() {
		return "Cronoprogramma";
	}
	public override int csiType() { return 359; }
	public override int getIcon(int mode) {
		return 1318;
	}
	public override bool isSingle() {
		return true;
	}

	#region CSI actions
	/// <summary>Restituisce info per aree figli</summary>
	/// <remarks>Dipende dal diagramma</remarks>
 	public override csiRifInfo getChildRif(csiObject elem) {
		// Gives a child work package its drawing frame. With no rows loaded from a previous draw,
		// it returns a fixed frame.
		if (wbs == null || wbs.Length == 0)
			return new csiRifInfo(0, 0, 0, 1, 0);
		// The frame origin is the chart origin; one day of horizontal extent is LAreaDiag /
		// DurataSplit, and the row height comes from hRigaLav.
		csiRifInfo rif = new csiRifInfo(Xo, Yo, 0, LAreaDiag / DurataSplit, hRigaLav, 0);
		// elem must be a csiWp, or the cast throws. Whole days are counted from the split start
		// date.
		TimeSpan t = ((csiWp)elem).DataInizio - DataInizioSplit;
		// If rif.sc is 2 and the package starts 5 days after DataInizioSplit, x moves 10 units
		// right.
		rif.x = rif.x + t.Days * rif.sc;
		// getWpIndex is 1-based, so the first row sits one hRigaLav below Yo; a package not in wbs
		// gets 0 and stays on the Yo line. This matches y1 = hRigaLav * i in draw.
		rif.y = rif.y - getWpIndex(elem) * hRigaLav;
		return(rif);
	}
	/// <summary>
	/// Commands are keyed by title, and Dictionary.Add throws on a duplicate title. ExecuteAction
	/// turns an action number back into a title with getCommandKey, so these titles must match the
	/// strings it compares.
	/// </summary>
	public override Dictionary<string,csiActionCommand> getCommands() {
		Dictionary<string,csiActionCommand> col = new Dictionary<string,csiActionCommand>();
		csiActionCommand cmd = null;
		
		cmd = new csiActionCommand(component, this);
		cmd.cmd = 6;
		cmd.ot_type = csiType();
		cmd.objID = ID;
		cmd.title = "Proprietà";
		cmd.icon = 14;
		cmd.bCADView = true;
		col.Add(cmd.title,cmd);
		
		cmd = new csiActionCommand(component, this);
		// Reset is added second, so its number is 2; Imposta date gets 3 and Lavorazioni gets 4.
		cmd.cmd = col.Count + 1;
		cmd.bSend2obj = true;
		cmd.title = "Reset";
		cmd.bDataEditView = true;
		cmd.bCADView = true;
		cmd.bDataTreeView = false;
		cmd.icon = 1079;
		col.Add(cmd.title,cmd);

		cmd = new csiActionCommand(component, this);
		cmd.cmd = col.Count + 1;
		cmd.bSend2obj = true;
		cmd.title = "Imposta date";
		cmd.bDataEditView = true;
		cmd.bCADView = true;
		cmd.bDataTreeView = false;
		cmd.icon = 85;
		col.Add(cmd.title,cmd);

		cmd = new csiActionCommand(component, this);
		cmd.cmd = col.Count + 1;
		cmd.bSend2obj = true;
		cmd.ot_type = ot_type;
		cmd.order = "Pos";
		cmd.title = "Lavorazioni";
		cmd.bDataEditView = true;
		cmd.bCADView = true;
		cmd.bDataTreeView = false;
		cmd.icon = 1197;
		col.Add(cmd.title, cmd);

        cmd = new csiActionCommand(component, this);
        // Disegna uses the fixed number 5, while Proprietà uses 6.
        cmd.cmd = 5;
        cmd.title = "Disegna";
        cmd.ot_type = 359;
        cmd.objID = 1;
        cmd.bDataEditView = true;
        cmd.icon = 1058;
        col.Add(cmd.title, cmd);

        cmd = new csiActionCommand(component, this);
        cmd.cmd = 17;
        cmd.cmd_cad = 22;
        // Action 1 is the case ExecuteAction handles first, where param3 carries four coordinates.
        cmd.action = 1;
        cmd.title = "Posiziona grafico";
        cmd.ot_type = 359;
        cmd.objID = 1;
        cmd.bCADView = true;
        cmd.icon = 1088;
        col.Add(cmd.title, cmd);
		
		cmd = new csiActionCommand(component, this);
		cmd.cmd = 1;
		cmd.title = "Stili";
		cmd.ot_type = 258;
		cmd.bDataEditView = true;
		cmd.icon = 35;
		col.Add(cmd.title,cmd);

		return col;
   }
	
	/// <summary>
	/// Action 1 always returns true, even for malformed input, so the base class never sees that
	/// action.
	/// </summary>
	public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
		if (action == 1) {
			// Expects four numbers x1,y1,x2,y2. Xo takes the left x and Yo takes the top y,
			// because the diagram extends downward from Yo. For "10,5,210,25", Xo is 10, Yo is 25,
			// LAreaDiag is 200 and HAreaDiag is 20.
			double[] pts = ExtStrings.splitToDoubles(param3);
			if (pts != null && pts.Length == 4) {
				double l = pts[2] - pts[0];
				double h = pts[3] - pts[1];
				Xo = pts[0];
				Yo = pts[3];
				LAreaDiag = l;
				HAreaDiag = h;
				((IEdsCADView)sender).regen();
			}
			return true;
		}

		// For any other action, the title is looked up and handled; there is no return after
		// Lavorazioni, so it also falls through to the base class.
		string title = component.getCommandKey(getCommands(),action);
		if (title.Equals("Reset")) {
			// Reset restores the fixed default lengths, heights and text heights, then refreshes
			// the open data views.
			initL();
			initH();
			inith();
			component.UpdateDataEditViews(this);
			return true;
		} else if (title.Equals("Imposta date")) {
			initDate();
			component.UpdateDataEditViews(this);
			return true;
		} else if (title.Equals("Lavorazioni")) {
			csiActionCommand cmd = new csiActionCommand(component, this);
			cmd.cmd = 1;
			cmd.ot_type = ot_type;
			// The filter is built only when Link is set. Single quotes are doubled to stay inside
			// the literal: a'b becomes 'a''b'.
			if (!Link.Equals("")) cmd.filter = "Link='" + Link.Replace("'", "''") +"'";
			cmd.order = "Pos";
			cmd.title = "Lavorazioni";
			component.switchCommand(cmd);
		}
		return base.ExecuteAction(sender,action,param1,param2,param3);
	}
	#endregion
	
	/// <summary>
	/// Overall width and height of the chart; with the initL and initH defaults this gives 260 by
	/// 32.
	/// </summary>
	public double[] getBounds() {
		return new double[] {0,0,LAreaLav + LAreaDiag + LAreaTot, HAreaTempi + HAreaDiag + HAreaProg};
	}
	/// <summary>
	/// Sets the chart dates to the earliest start and the latest end among the work packages with
	/// the same Link. If there are none, the dates stay unchanged. DataInizio is assigned first, so
	/// Durata ends up computed from both new values.
	/// </summary>
	public void initDate() {
		csiObject[] objs = component.getObjects(ot_type, "Link", Link);
		if (objs != null && objs.Length > 0) {
			csiWp wp = (csiWp)objs[0];
			DateTime di = wp.DataInizio;
			DateTime df = wp.DataFine;
			foreach (csiObject obj in objs) {
				wp = (csiWp)obj;
				if (wp.DataInizio < di) di = wp.DataInizio;
				if (wp.DataFine > df) df = wp.DataFine;
			}
			DataInizio = di;
			DataFine = df;
		}
	}
	/// <summary>
	/// Default lengths: 30 for the work column, 200 for the diagram and 30 for the totals column.
	/// </summary>
	public void initL() {
		double lareaTempi = 200.0;
		double lareaCosti = 30.0;
		double lareaLavorazioni = 30.0;
		LAreaLav = lareaLavorazioni;
		LAreaDiag = lareaTempi;
		LAreaTot = lareaCosti;
	}
	public void initH() {
		double hareaTempi = 6.0;
		double hareaDiagramma = 20.0;
		double hareaProgressivi = 6.0;
		HAreaTempi = hareaTempi;
		HAreaDiag = hareaDiagramma;
		HAreaProg = hareaProgressivi;
	}
	public void inith() {
		hCarTitolo = 2;
		hCarMM = 1;
		hCarSS = 1;
		hCarGG = 0.3;
		hCarGGs = 0.5;
		hCarProg = 1;
		hCarLav = 1.0;
	}
	/// <summary>
	/// Derives text heights from the area sizes. Each height is recomputed only when it is zero or
	/// bForce is true. It returns early when Durata or hCarLav is zero, which avoids dividing by
	/// Durata.
	/// </summary>
	public void inith(bool bForce) {
		double l;
		if (Durata == 0 || hCarLav == 0)
			return;
		if (hCarTitolo == 0 || bForce) hCarTitolo = Math.Round(HAreaTempi / 2, 1);
		// Day labels are capped so that 0.8 times the height fits half a day column. For example,
		// with LAreaDiag 200, Durata 185 and HAreaTempi 6, l is 0.54 and the first value is 0.75;
		// since 0.6 > 0.54, hCarGG becomes 0.675.
		if (hCarGG == 0 || bForce) { l = LAreaDiag / Durata / 2;
			hCarGG = HAreaTempi / 4 / 2;
			if (hCarGG * 0.8 > l) hCarGG = l / 0.8;
		}
		if (hCarGGs == 0 || bForce) { l = LAreaDiag / Durata / 1;
			hCarGGs = HAreaTempi / 4 / 2;
			if (hCarGGs * 0.8 > l) hCarGGs = l / 0.8;
		}
		// Week labels get a 7-day column and room for 5 characters.
		if (hCarSS == 0 || bForce) { l = LAreaDiag / (Durata / 7.0) / 5;
			hCarSS = HAreaTempi / 4 * 80.0 / 100;
			if (hCarSS * 0.8 > l) hCarSS = l / 0.8;
		}
		// Month labels get a 31-day span and room for 13 characters.
		if (hCarMM == 0 || bForce) { l = LAreaDiag / (Durata / 31.0) / 13;
			hCarMM = HAreaTempi / 4 * 80.0 / 100;
			if (hCarMM * 0.8 > l) hCarMM = l / 0.8;
		}
		if (hCarProg == 0 || bForce) hCarProg = Math.Round(HAreaProg / 2 * 60.0 / 100, 2);
		if (hCarLav == 0 || bForce) {
			// Rows are sized for the loaded work packages, with at least 10 rows. For example, 25
			// packages and HAreaDiag 20 give 0.8, and hCarLav becomes 0.48.
			if (hRigaLav == 0 || bForce) {
				if (wbs != null) {
					int n = wbs.Length;
					if (n < 10) n = 10; 
					hRigaLav = HAreaDiag / (n);
				} else 
					hRigaLav = HAreaDiag / 10;
			}
			hCarLav = Math.Round(hRigaLav * 60 / 100, 2);
		}
		// Runs whenever the early return is not taken, so the character width follows the current
		// hCarLav.
		wCarLav = hCarLav * 0.6;
	}
	/// <summary>
	/// Returns 1, so draw's split loop runs once.
	/// </summary>
	private int getNSplit() {
		int f = 1;
		return(f);
	}
	/// <summary>
	/// Fills the shared Split statics and reloads wbs for the date range. The row height uses 10
	/// rows unless more than 10 packages are loaded; for example, 25 rows with HAreaDiag 20 give
	/// 0.8.
	/// </summary>
	private void split(int i) {
		XoSplit = Xo;
		YoSplit = Yo;
		hRigaLav = HAreaDiag / 10;
		if (Link == "")
			wbs = csiWp.getWpRange(component, ot_type, "", DataInizio, DataFine, false);
		else
			wbs = csiWp.getWpRange(component, ot_type, "Link='" + Link.Replace("'", "''") +"'", DataInizio, DataFine, false);
		if (wbs != null && wbs.Length > 10)
			hRigaLav = HAreaDiag / wbs.Length;
		DurataSplit = Durata;
		DataInizioSplit = DataInizio;
		DataFineSplit = DataFine;
	}
	/// <summary>
	/// Sums the Costo of work packages with this Link that overlap the period. Packages with
	/// Raggruppamento set are skipped. Every element must be a csiWp, or the foreach cast throws.
	/// </summary>
	public double getCostoTotalePeriodo(DateTime fromDate, DateTime toDate) {
		double costoPer = 0;
		csiObject[] objs = component.getObjects(ot_type, "Link", Link);
		if (objs != null) {
			foreach (csiWp wp in objs) {
				if( wp.Raggruppamento ) continue;
				System.TimeSpan t1;
				DateTime n1 = wp.DataInizio;
				DateTime n2 = wp.DataFine;
				// Excludes packages that end on or before fromDate, or start on or after toDate.
				if (n1 <= fromDate && n2 <= fromDate) continue;
				if (n1 >= toDate && n2 >= toDate) continue;
				// Clips the package dates to the period before the span t1 is measured.
				if (n1 < fromDate) n1 = fromDate;
				if (n2 > toDate) n2 = toDate;
				t1 = n2 - n1;
				if (n1 >= fromDate && n2 <= toDate)
					costoPer += wp.Costo;
				else if (wp.Durata > 0) {
					costoPer = costoPer + (double)t1.Days / wp.Durata * wp.Costo;
				}
				else
					costoPer += wp.Costo;
			}
		}
		return costoPer;
	}
	/// <summary>
	/// Queries every package of ot_type, regardless of Link. Packages that start on or after toDate
	/// are excluded, and the end is clipped to toDate.
	/// </summary>
	public double getCostoProgressivo(DateTime toDate) {
		double costoPro = 0;
		csiObject[] objs = component.getObjects(ot_type);
		if (objs != null) {
			foreach (csiWp wp in objs) {
				if( wp.Raggruppamento ) continue;
				System.TimeSpan t1;
				DateTime n1 = wp.DataInizio;
				DateTime n2 = wp.DataFine;
				if (n1 >= toDate && n2 >= toDate) continue;
				if (n2 > toDate) n2 = toDate;
				t1 = n2 - n1;
				// The full Costo is added when Durata is zero or at least the days from the start
				// to the clipped end.
				if (wp.Durata == 0 || wp.Durata >= t1.Days)
					costoPro += wp.Costo;
				else
					costoPro = costoPro + (double)t1.Days / wp.Durata * wp.Costo;
			}
		}
		return costoPro;
	}
	
	/// <summary>
	/// Returns the Italian weekday initial. Tuesday and Wednesday both give "M". The final return
	/// is reached only for a value outside the DayOfWeek enum.
	/// </summary>
	public string getDayOfWeek(DateTime t) {
		if (t.DayOfWeek == System.DayOfWeek.Monday) return("L");
		if (t.DayOfWeek == System.DayOfWeek.Tuesday) return("M");
		if (t.DayOfWeek == System.DayOfWeek.Wednesday) return("M");
		if (t.DayOfWeek == System.DayOfWeek.Thursday) return("G");
		if (t.DayOfWeek == System.DayOfWeek.Friday) return("V");
		if (t.DayOfWeek == System.DayOfWeek.Saturday) return("S");
		if (t.DayOfWeek == System.DayOfWeek.Sunday) return("D");
		return "Ops";
	}
	
	/// <summary>
	/// Returns the 1-based position of obj in wbs by ID, or 0 if absent. wbs must not be null, or
	/// this throws.
	/// </summary>
	public int getWpIndex(csiObject obj) {
		for(int i = 1; i <= wbs.Length; ++ i) {
			if (obj.ID == wbs[i - 1].ID) return(i);
		}
		return(0);
	}
	
	public override void draw(csiDrawMode mode) {
		IEdsCADView v = mode.cadView();
		
		// Drawing goes on the object's own layer; the previous layer is restored at the end.
		String l = getLayerName(mode);
		mode.view.addLayer(l, csiColor.foreground, 0, true);
		String oldLayer = mode.view.changeLayer(l);

		// Loads wbs here only to test for packages; split loads it again inside the loop.
		if (Link == "") 
	        wbs = csiWp.getWpRange(component, ot_type, "", DataInizio, DataFine, false);
		else
	        wbs = csiWp.getWpRange(component, ot_type, "Link='" + Link.Replace("'", "''") +"'", DataInizio, DataFine, false);

		// Only a null result stops the draw; an empty array continues with no rows.
		if (wbs == null) {
			csiActionCommand.ShowMessage(component, this, "Non sono presenti attività!");
			return;
		}
		
		int nsp = getNSplit();
		v.setPenStyle(PenStyle.solid);
		for(int spl = 1; spl <= nsp; ++ spl) {
			split(spl);

			// Reading Costo recomputes the total over DataInizio..DataFine and stores it; it is
			// the denominator of every percentage below.
			double costoTotale = Costo;
			double lc = 0;
			
			int durata = DurataSplit;

			// durata / 7 is already integer division, so only whole weeks and whole 30-day months
			// count; for example, 185 days give 26 weeks and 6 months.
			int settimane = (int)System.Math.Truncate((double)(durata / 7));
			int mesi = (int)System.Math.Truncate((double)(durata / 30));
			// Width of one day column; for example, 200 / 185 gives about 1.081.
			double wDiag = LAreaDiag / durata, lMM, lSS;
			lSS = wDiag * 7;
			lMM = wDiag * 30;
			// The code column holds 6 characters. With wCarLav 0.6, lw1 is 3.6; with LAreaLav 30,
			// the description limit n1Max is 44; with LAreaTot 30, each totals half holds n2Max =
			// 25 characters.
			int n1 = 6;
			double lw1 = wCarLav * n1;
			int n1Max = (int)((LAreaLav - lw1) / wCarLav);
			int n2Max = (int)(LAreaTot / 2 / wCarLav);

			// Y relative
			double yMM1, yMM2;
			// HAreaTempi is split into four equal bands above YoSplit. Band 0 gets weekday
			// initials, band 1 gets day numbers, band 2 gets week start dates and band 3 gets
			// month names, matching the loops below.
			yMM1 = YoSplit + 0 * HAreaTempi / 4;
			yMM2 = YoSplit + 1 * HAreaTempi / 4;
			double ySS1, ySS2;
			ySS1 = YoSplit + 1 * HAreaTempi / 4;
			ySS2 = YoSplit + 2 * HAreaTempi / 4;
			double yGG1, yGG2;
			yGG1 = YoSplit + 2 * HAreaTempi / 4;
			yGG2 = YoSplit + 3 * HAreaTempi / 4;
			double yGGs1, yGGs2;
			yGGs1 = YoSplit + 3 * HAreaTempi / 4;
			yGGs2 = YoSplit + 4 * HAreaTempi / 4;
			
			double hProg2 = HAreaProg / 2;
			// The monthly cost row sits in the upper half of the progressive area and the running
			// total in the lower half; each is lifted by a tenth of the text height.
			double yCostoP = YoSplit - HAreaDiag - hProg2 + hCarProg / 10;
			double yCostoPr = YoSplit - HAreaDiag - hProg2 * 2 + hCarProg / 10;

			// Titolo
			((IEdsDrawView)v).setLink(0, 0);
			v.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
			// The title is centred over the diagram at twice HAreaTempi above the origin.
			v.addText(XoSplit + LAreaDiag / 2, YoSplit + 2 * HAreaTempi, Titolo, hCarTitolo);
			
			// Header lavorazioni 
			v.addRectangle(csiColor.byLayer, "VUOTO", XoSplit, YoSplit, LAreaDiag, -HAreaDiag, 0);
			v.addRectangle(csiColor.byLayer, "VUOTO", XoSplit - LAreaLav, YoSplit, lw1, -HAreaDiag, 0);
			v.addRectangle(csiColor.byLayer, "VUOTO", XoSplit - LAreaLav + lw1, YoSplit, LAreaLav - lw1, -HAreaDiag, 0);
			// Yo equals YoSplit here, because split copied it.
			v.addText(XoSplit - LAreaLav + lw1 / 2, Yo + HAreaTempi / 2, "COD.", hCarLav);
			v.addRectangle(csiColor.byLayer, "VUOTO", XoSplit - LAreaLav, YoSplit, lw1, HAreaTempi, 0);
			v.addText(XoSplit - LAreaLav / 2, Yo + HAreaTempi / 2, "Descrizione", hCarLav);
			v.addRectangle(csiColor.byLayer, "VUOTO", XoSplit - LAreaLav + lw1, YoSplit, LAreaLav - lw1, HAreaTempi, 0);
			// Area data
			v.addRectangle(csiColor.byLayer, "VUOTO", XoSplit, YoSplit, LAreaDiag, HAreaTempi, 0);

			// Header costo
			v.addRectangle(csiColor.byLayer, "VUOTO", XoSplit + LAreaDiag, YoSplit, LAreaTot, -HAreaDiag, 0);
			// The vertical divider splits the totals column into a cost half and a percentage
			// half, from the header top to the bottom of the progressive area.
			v.addLine(XoSplit + LAreaDiag + LAreaTot / 2, YoSplit + HAreaTempi, XoSplit + LAreaDiag + LAreaTot / 2, YoSplit - HAreaDiag - HAreaProg);
			v.addRectangle(csiColor.byLayer, "VUOTO", XoSplit + LAreaDiag, YoSplit, LAreaTot, HAreaTempi, 0);
			v.addRectangle(csiColor.byLayer, "VUOTO", XoSplit + LAreaDiag, YoSplit - HAreaDiag, LAreaTot, -HAreaProg, 0);
			v.addText(XoSplit + LAreaDiag + LAreaTot / 4, YoSplit + HAreaTempi / 2, "Costo", hCarLav);
			v.addText(XoSplit + LAreaDiag + LAreaTot * 3 / 4, YoSplit + HAreaTempi / 2, "%", hCarLav);
			v.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
			// The chart total is printed in the cost column of the progressive area.
			v.addText(XoSplit + LAreaDiag + LAreaTot / 4, YoSplit - HAreaDiag - HAreaProg * 2 / 3, costoTotale.ToString("0"), hCarLav);
			v.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);

			v.addRectangle(csiColor.byLayer, "VUOTO", XoSplit, YoSplit - HAreaDiag, LAreaDiag, -HAreaProg, 0);
			v.addRectangle(csiColor.byLayer, "VUOTO", XoSplit - LAreaLav, YoSplit - HAreaDiag, LAreaLav, -HAreaProg, 0);
			v.addLine(XoSplit - LAreaLav, YoSplit - HAreaDiag - HAreaProg / 2,
			          XoSplit, YoSplit - HAreaDiag - HAreaProg / 2);
			v.addText(XoSplit - LAreaLav, YoSplit - HAreaDiag - HAreaProg / 2, "Costo/% mensile", hCarLav);
			v.addText(XoSplit - LAreaLav, YoSplit - HAreaDiag - HAreaProg, "Costo/% progressivi", hCarLav);
			
			// Data
			v.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
			
			// Linea divisione giorni settimane
			v.addLine(XoSplit, ySS1, XoSplit + LAreaDiag, ySS1);
			// Date giorni
			for(int i = 1; i <= durata; ++ i) {
				DateTime time = DataInizioSplit.AddDays(i - 1);
				string s = time.Day.ToString();
				lc = hCarGG / 2;
				v.addText(XoSplit + ((i - 1) * wDiag + i * wDiag) / 2, (ySS1 + ySS2) / 2 - lc, s, hCarGG);
				// Date in giorni della settimana
				string s1 = getDayOfWeek(time);
				lc = hCarGGs / 2;
				v.setTooltip(s);
				v.addText(XoSplit + ((i - 1) * wDiag + i * wDiag) / 2, (yMM1 + yMM2) / 2 - lc, s1, hCarGGs);
				// Linea divisione giorni
				v.addLine(XoSplit + (i - 1) * wDiag, yMM1, XoSplit + (i - 1) * wDiag, ySS2);
			}
			
			// Linea divisione settimane mesi
			v.addLine(XoSplit, yGG1, XoSplit + LAreaDiag, yGG1);
			// Date settimane
			for(int i = 1; i <= settimane; ++ i) {
				// Each whole week is labelled with its start date as day/month; after the last
				// week, a closing line is drawn at its right edge.
				DateTime t1 = DataInizio.AddDays((i - 1) * 7);
				string s = i.ToString();
				s = t1.Day.ToString() + "/" + t1.Month.ToString();
				lc = hCarSS / 2;
				v.setTooltip(s);
				v.addText(XoSplit + ((i - 1) * lSS + i * lSS) / 2, (yGG1 + yGG2) / 2 - lc, s, hCarSS);
				v.addLine(XoSplit + (i - 1) * lSS, yGG2, XoSplit + (i - 1) * lSS, yGG1);
				if (i == settimane) {
					v.addLine(XoSplit + i * lSS, yGG2, XoSplit + i * lSS, yGG1);
				}
			}
			
			// Linea divisione lavori settimane
			v.addLine(Xo, yGGs1, XoSplit + LAreaDiag, yGGs1);
			// Date mesi
			int gDone = 0;
			double x2 = 0;
			for(int i = 1; i <= mesi; ++ i) {
				DateTime t1 = DataInizio.AddMonths(i - 1);
				int gMM = System.DateTime.DaysInMonth(t1.Year, t1.Month);
				lMM = wDiag * gMM;
				x2 = x2 + lMM;
				string s = i.ToString();
				// The "Y" format gives the culture's year-month pattern.
				s = t1.ToString("Y");
				lc = hCarMM / 2;
				v.setTooltip(s);
				v.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
				v.addText(XoSplit + x2 - lMM / 2, (yGGs2 + yGGs1) / 2 - lc, s, hCarMM);
				v.addLine(XoSplit + x2, yGGs2, XoSplit + x2, yGGs1);
				gDone += gMM;
			}
			int xm = durata - gDone;
			// A trailing partial month gets a label only when more than 10 days remain, centred
			// over those days.
			if (xm > 10) {
				DateTime t1 = DataInizio.AddMonths(mesi);
				string s = mesi.ToString();
				s = t1.ToString("Y");
				v.addText(XoSplit + (gDone + xm / 2.0) * wDiag, (yGGs2 + yGGs1) / 2 - lc, s, hCarMM);
			}
			v.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);

			// Row i sits at YoSplit - i * hRigaLav, the same offset getChildRif gives through
			// getWpIndex.
			if (wbs != null)
			for(int i = 1; i <= wbs.Length; ++ i) {
				csiObject wp = wbs[i - 1];
				csiWp wpp = (csiWp)wp;
				double cost = wp.getVarD("Costo");
				double prc = cost / costoTotale * 100;
				double y1 = hRigaLav * i;
				string cod = wp.getVarS("Codice");
				string des = wp.getVarS("Titolo");
				string sCost = cost.ToString("0");
				string sPerc = prc.ToString("0.00") + "%";
				DateTime di = wp.getVarDateTime("DataInizio");
				DateTime df = wp.getVarDateTime("DataFine");
				int level = wpp.getLevel(cod);
				
				if (DateInTitoli)
					des = des + "(" + di.ToShortDateString() + "-" + df.ToShortDateString() + ")";
				((IEdsDrawView)v).setLink(0, 0);
				// A code longer than 6 characters is cut to 5 plus a dot.
				if (cod.Length <= n1)
					v.addText(XoSplit - LAreaLav, YoSplit - y1, cod, hCarLav);
				else 
					v.addText(XoSplit - LAreaLav, YoSplit - y1, cod.Substring(0, n1 - 1) + ".", hCarLav);
				// The tooltip takes the description before the level indentation is added; each
				// level then prepends one space, before the n1Max cut.
				v.setTooltip(des);
				for(int k = 1; k <= level; ++ k)
					des = " " + des;
				if (des.Length <= n1Max)
					v.addText(XoSplit - LAreaLav + lw1, YoSplit - y1, des, hCarLav);
				else
					v.addText(XoSplit - LAreaLav + lw1, YoSplit - y1, des.Substring(0, n1Max - 1) + "...", hCarLav);
				if (wpp.Raggruppamento)
					v.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
				else
					v.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
				// Cost and percentage texts longer than n2Max are cut to n2Max - 1 characters and
				// marked with "#". Rows with Raggruppamento set are centred instead of
				// left-aligned.
				if (sCost.Length <= n2Max)
					v.addText(XoSplit + LAreaDiag + LAreaTot * 1 / 4, YoSplit - y1, sCost, hCarLav);
				else
					v.addText(XoSplit + LAreaDiag + LAreaTot * 1 / 4, YoSplit - y1, sCost.Substring(0, n2Max - 1) + "#", hCarLav);
				if (sPerc.Length <= n2Max)
					v.addText(XoSplit + LAreaDiag + LAreaTot * 3 / 4, YoSplit - y1, sPerc, hCarLav);
				else
					v.addText(XoSplit + LAreaDiag + LAreaTot * 3 / 4, YoSplit - y1, sPerc.Substring(0, n2Max - 1) + "#", hCarLav);
				v.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
				// In Gantt mode, each work package draws itself with the same draw mode, after its
				// row text.
				if (Tipo.Equals(_ListofTipo[0])) wp.draw(mode);
			}
			v.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
			// Midline separating the monthly cost row from the running-total row.
			v.addLine(XoSplit, YoSplit - HAreaDiag - HAreaProg / 2, XoSplit + LAreaDiag, YoSplit - HAreaDiag - HAreaProg / 2);
			// Date progressivi mesi
			double costiMese = 0;
			double percCostiMese = 0;
			gDone = 0;
			x2 = 0;
			// For each whole month from the start, the cost is taken with getCostoTotalePeriodo
			// and added to the running total. If the estimated text width, length × height × 0.8,
			// exceeds the month width, the height shrinks. For example, 12 characters in an 8-unit
			// month give a height of 0.83.
			for(int i = 1; i <= mesi; ++ i) {
				string s;
				DateTime t1 = DataInizioSplit.AddMonths(i - 1);
				int gMM = System.DateTime.DaysInMonth(t1.Year, t1.Month);
				lMM = wDiag * gMM;
				x2 = x2 + lMM;
				v.addLine(XoSplit + x2, YoSplit - HAreaDiag, XoSplit + x2, YoSplit - HAreaDiag - HAreaProg);
				double costoPeriodo1 = getCostoTotalePeriodo(DataInizio.AddMonths(i - 1), DataInizio.AddMonths(i));
				double percentualePeriodo1 = costoPeriodo1 / costoTotale * 100;
				costiMese += costoPeriodo1;
				percCostiMese = costiMese / costoTotale * 100;
				double xCostoP = (XoSplit + (x2 - lMM) + XoSplit + x2) / 2;
				lc = hCarProg;
				s = costoPeriodo1.ToString("0") + "(" + percentualePeriodo1.ToString("0.##") + "%)";
				if (s.Length * lc * 0.8 > lMM) lc = lMM / s.Length / 0.8;
				v.addText(xCostoP - s.Length / 2 * lc * 0.8, yCostoP, s, lc);
				s = costiMese.ToString("0") + "(" + percCostiMese.ToString("0.##") + "%)";
				lc = hCarProg;
				if (s.Length * lc * 0.8 > lMM) lc = lMM / s.Length / 0.8;
				v.addText(xCostoP - s.Length / 2 * lc * 0.8, yCostoPr, s, lc);
				gDone += gMM;
			}
			xm = durata - gDone;
			// Days left after the whole months get their own final cell; unlike the header label,
			// any remainder above 0 is drawn here.
			if (xm > 0) {
				DateTime t1 = DataInizio.AddMonths(mesi);
				DateTime t2 = t1.AddDays(xm);
				lMM = wDiag * xm;
				x2 = x2 + lMM;
				v.addLine(XoSplit + x2, YoSplit - HAreaDiag, XoSplit + x2, YoSplit - HAreaDiag - HAreaProg);
				double costoPeriodo1 = getCostoTotalePeriodo(t1, t2);
				double percentualePeriodo1 = costoPeriodo1 / costoTotale * 100;
				costiMese += costoPeriodo1;
				percCostiMese = costiMese / costoTotale * 100;
				double xCostoP = (XoSplit + (x2 - lMM) + XoSplit + x2) / 2;
				string s;
				lc = hCarProg;
				s = costoPeriodo1.ToString("0") + "(" + percentualePeriodo1.ToString("0.##") + "%)";
				if (s.Length * lc * 0.8 > lMM) lc = lMM / s.Length / 0.8;
				v.addText(xCostoP - s.Length / 2 * lc * 0.8, yCostoP, costoPeriodo1.ToString("0") + "(" + percentualePeriodo1.ToString("0.##") + "%)", lc);
				lc = hCarProg;
				s = costiMese.ToString("0") + "(" + percCostiMese.ToString("0.##") + "%)";
				if (s.Length * lc * 0.8 > lMM) lc = lMM / s.Length / 0.8;
				v.addText(xCostoP - s.Length / 2 * lc * 0.8, yCostoPr, costiMese.ToString("0") + "(" + percCostiMese.ToString("0.##") + "%)", lc);
			}

			// Diagramma progressivi
			if (Tipo.Equals(_ListofTipo[1])) {
				for(int i = 1; i < durata; ++ i) {
					double costoInizio = getCostoProgressivo(DataInizio.AddDays(i));
					double costoFine = getCostoProgressivo(DataInizio.AddDays(i + 1));
					double percentualeInizio = costoInizio / costoTotale;
					double percentualeFine = costoFine / costoTotale;
					double xIniziale = XoSplit + (i - 1) * wDiag;
					double xFinale = XoSplit + i * wDiag;
					double lCentro = (xIniziale + xFinale) / 2;
					double perShow = (percentualeInizio + percentualeFine) / 2 * 100;
					double costShow = (costoInizio + costoFine) / 2;
					v.setTooltip(costShow.ToString("0") + "(" + perShow.ToString("0.00") + "%)");
					v.addLine(xIniziale, Yo - HAreaDiag + percentualeInizio * HAreaDiag,
					          xFinale, Yo - HAreaDiag + percentualeFine * HAreaDiag);
					v.addRectangle(csiColor.byLayer, "X", lCentro, YoSplit - HAreaDiag, wDiag, perShow / 100 * HAreaDiag, 0);
				}
			}
			v.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
			// Prints the last running percentage from the monthly rows in the % column of the
			// progressive area.
			v.addText(XoSplit + LAreaDiag + LAreaTot * 3 / 4, Yo - HAreaDiag - HAreaProg * 2 / 3, percCostiMese.ToString("0.00") + "%", hCarLav);
		}
		// Puts back the layer that was active before the draw.
		mode.view.changeLayer(oldLayer);
	}
}
}
