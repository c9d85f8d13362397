/*
 * Keeps the settings of a schedule chart in the base object's variable store and draws the chart
 * into a CAD view, either as a Gantt with one bar per work item or as a cumulative cost curve.
 * Work items are fetched by the static type code ot_type, filtered by this chart's Link when it is
 * set. draw loads them into the static wbs array, then split copies origin, row height, duration
 * and dates into static fields. draw then lays out the header grid, the item rows, the monthly and
 * progressive cost totals and, in cumulative mode, the curve. getChildRif reads those same statics
 * to place a child item, so it gives meaningful positions only after split has run. Costs come
 * from getCostoTotalePeriodo and getCostoProgressivo, which sum item costs over a date window.
 */
using System;
using System.Drawing.Design;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	/// <summary>
	/// isSingle returns true, and every layout value except the static split fields is read and
	/// written through getVar/setVar, so it persists with the object.
	/// </summary>
	public class csiCronoprogramma : csiObject
	{
		/// <summary>
		/// The static split fields are shared by every instance; split overwrites them on each draw
		/// and getChildRif reads them.
		/// </summary>
		public static double XoSplit = 0.0, YoSplit = 0.0;
		/// <summary>
		/// Day count that getChildRif divides LAreaDiag by to get the width of one day; it stays 0
		/// until split runs.
		/// </summary>
		public static int DurataSplit = 0;
		/// <summary>
		/// Row height per work item, set by split (HAreaDiag/10, or HAreaDiag divided by the item
		/// count when there are more than 10) and by inith(bool).
		/// </summary>
		public static double hRigaLav = 0.0;
		/// <summary>
		/// Estimated width of one item character, refreshed as 0.6 × hCarLav by inith(bool); draw
		/// divides column widths by it to know how many characters fit.
		/// </summary>
		public static double wCarLav = 1;
		/// <summary>
		/// Order matters: draw lets each item draw itself when Tipo equals entry 0, draws the
		/// cumulative curve when it equals entry 1, and entry 0 is the default passed for Tipo.
		/// </summary>
		static public string[] _ListofTipo = { "Gantt", "Cumulato" };
		/// <summary>
		/// Type code used for every work item query and for the Lavorazioni command; it is static,
		/// so init switching it to 310 affects all instances afterwards.
		/// </summary>
		public static int ot_type = 357;

		/// <summary>
		/// Items loaded by draw and split, read by getChildRif, getWpIndex and inith(bool); null
		/// until the first draw.
		/// </summary>
		public static csiObject[] wbs = null;
		/// <summary>
		/// getChildRif measures item start offsets from DataInizioSplit.
		/// </summary>
		public static DateTime DataInizioSplit, DataFineSplit;
		//********************************************************
		//Category
		//********************************************************
		public const string catGenerale = "A) Generale";
		/// <summary>
		/// Category names group the properties in the property grid; with catGenerale above, their
		/// letter and number prefixes fix the order in which the grid sorts them.
		/// </summary>
		public const string catDiagramma = "B) Diagramma";
		public const string catDiagrammaL = "B.1) Diagramma - lunghezze";
		public const string catDiagrammaH = "B.2) Diagramma - altezze";
		public const string catDiagrammaC = "B.3) Diagramma - caratteri";
		public const string catDiagrammaO = "B.4) Diagramma - opzioni";
		public const string catRiepilogo = "C) Riepilogo";
		//********************************************************
		//Costruttore
		//********************************************************
		public csiCronoprogramma(csiComponent component)
			: base(component, 0)
		{
		}
		/// <summary>
		/// This overload always runs init; the one below lets the caller skip it.
		/// </summary>
		public csiCronoprogramma(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}
		public csiCronoprogramma(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit) init();
		}
		//********************************************************
		//Implementazione dei metodi virtuali 
		//********************************************************
		public override void setDefault()
		{
			// The new chart spans six months from today and takes a title with the current year.
			base.setDefault();
			this.Titolo = "Cronoprogramma " + DateTime.Now.Year.ToString();
			this.DataInizio = DateTime.Now;
			this.DataFine = this.DataInizio.AddMonths(6);
			// Durata is an inclusive day count: an end date 10 days after the start gives 11. It
			// is recomputed here once both dates are set.
			setVar("Durata", (DataFine - DataInizio).Days + 1);
		}
		public override void init()
		{
			base.init();
			// A component whose extension is "chrono" switches the shared item type code for all
			// later queries.
			if (getExt().Equals("chrono"))
				ot_type = 310;
		}
		public override string objectName() { return "Cronoprogramma"; }
		/// <summary>
		/// getCommands also passes this value as ot_type for the Disegna and Posiziona grafico
		/// commands.
		/// </summary>
		public override int csiType() { return 359; }
		public override int getIcon(int mode) { return 1318; }
		public override bool isSingle() { return true; }
		/// <summary>
		/// Builds the placement reference for a child work item: the chart origin, one day's width
		/// and the row height. The x and y are then shifted to the item's start day and its row.
		/// </summary>
		public override csiRifInfo getChildRif(csiObject elem)
		{
			// Without loaded items there is no row index or scale to use, so a fixed default
			// reference is returned.
			if (Equals(wbs, null) || wbs.Length == 0)
				return new csiRifInfo(0.0, 0, 0.0, 1, 0); // default
			csiRifInfo child = new csiRifInfo(Xo, Yo, 0.0, LAreaDiag / DurataSplit, hRigaLav, 0.0);
			// elem must be a csiWp, otherwise this cast throws.
			DateTime tVar = ((csiWp)elem).DataInizio;
			TimeSpan ts = tVar - DataInizioSplit;
			// x moves right by the whole days between the item start and DataInizioSplit,
			// multiplied by the reference scale child.sc.
			child.x += ts.Days * child.sc;
			// Rows go downward from the origin by their 1-based position in wbs; an item not found
			// in wbs gets index 0 and stays on the origin line.
			child.y -= getWpIndex(elem) * hRigaLav;
			return child;
		}
		/// <summary>
		/// The dictionary is keyed by title and rebuilt on every call; ExecuteAction maps an action
		/// number back to a title through this list, so titles must stay unique and match the
		/// strings tested there.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commandList = new Dictionary<string, csiActionCommand>();
			csiActionCommand cmd = null;
			cmd = new csiActionCommand(component, this);
			cmd.cmd = 6; //features
			cmd.ot_type = this.csiType();
			cmd.objID = this.ID;
			cmd.title = "Proprietà";
			cmd.icon = 14;
			cmd.bCADView = true;
			commandList.Add(cmd.title, cmd);
			cmd = new csiActionCommand(component, this);
			// Numbering by Count + 1 ties this command to its insertion position: Reset gets 2,
			// Imposta date 3 and Lavorazioni 4, so reordering the adds renumbers them.
			cmd.cmd = commandList.Count + 1; //inherited Reset action
			cmd.bSend2obj = true;
			cmd.title = "Reset";
			cmd.bDataEditView = true;
			cmd.bCADView = true;
			cmd.bDataTreeView = false;
			cmd.icon = 1079;
			commandList.Add(cmd.title, cmd);
			cmd = new csiActionCommand(component, this);
			cmd.cmd = commandList.Count + 1; //inherited Reload date action
			cmd.bSend2obj = true;
			cmd.title = "Imposta date";
			cmd.bDataEditView = true;
			cmd.bCADView = true;
			cmd.bDataTreeView = false;
			cmd.icon = 85;
			commandList.Add(cmd.title, cmd);
			cmd = new csiActionCommand(component, this);
			cmd.cmd = commandList.Count + 1; //wbs action
			cmd.bSend2obj = true;
			cmd.ot_type = ot_type;
			// Items are listed sorted by their Pos field.
			cmd.order = "Pos";
			cmd.title = "Lavorazioni";
			cmd.bDataEditView = true;
			cmd.bCADView = true;
			cmd.bDataTreeView = false;
			cmd.icon = 1197;
			commandList.Add(cmd.title, cmd);
			cmd = new csiActionCommand(component, this);
			cmd.cmd = 5; //inherited draw
			cmd.title = "Disegna";
			cmd.ot_type = 359;
			cmd.objID = 1;
			cmd.bDataEditView = true;
			cmd.icon = 1058;
			commandList.Add(cmd.title, cmd);
			cmd = new csiActionCommand(component, this);
			cmd.cmd = 17;
			cmd.cmd_cad = 22; //Posiziona grafico
			cmd.action = 1;
			cmd.title = "Posiziona grafico";
			cmd.ot_type = 359;
			cmd.objID = 1;
			cmd.bCADView = true;
			cmd.icon = 1088;
			commandList.Add(cmd.title, cmd);
			cmd = new csiActionCommand(component, this);
			cmd.cmd = 1;
			cmd.title = "Stili";
			cmd.ot_type = 258;
			cmd.bDataEditView = true;
			cmd.icon = 35;
			commandList.Add(cmd.title, cmd);
			return commandList;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// Action 1 carries the drawn frame as four numbers in param3. With (10, 30, 210, 50)
			// the origin becomes Xo 10, Yo 50 (the top, since the diagram grows downward from Yo),
			// LAreaDiag 200 and HAreaDiag 20.
			if (action == 1)
			{ // posiziona grafico
				double[] coords = param3.splitToDoubles();
				// Any count other than four leaves the layout unchanged, yet the action still
				// reports as handled.
				if (coords != null && coords.Length == 4)
				{
					double w = coords[2] - coords[0];
					double h = coords[3] - coords[1];
					Xo = coords[0];
					Yo = coords[3];
					LAreaDiag = w;
					HAreaDiag = h;
					((IEdsCADView)sender).regen();
				}
				return true;
			}
			// Every other action is resolved to a command title through a freshly built command
			// list.
			string title = component.getCommandKey(getCommands(), action);
			if (title.Equals("Reset"))
			{
				// Reset restores every length, height and character size to the fixed defaults
				// below.
				initL();
				initH();
				inith();
				component.UpdateDataEditViews(this);
				return true;
			}
			if (title.Equals("Imposta date"))
			{
				initDate();
				component.UpdateDataEditViews(this);
				return true;
			}
			if (title.Equals("Lavorazioni"))
			{
				csiActionCommand pCmd1 = new csiActionCommand(component, this);
				pCmd1.cmd = 1;
				pCmd1.ot_type = ot_type;
				// Single quotes in Link are doubled so the value can sit inside the quoted filter
				// literal.
				if (!Link.Equals("")) pCmd1.filter = "Link='" + Link.Replace("'", "''") + "'";
				pCmd1.order = "Pos";
				pCmd1.title = "Lavorazioni";
				component.switchCommand(pCmd1);
			}
			// Only Lavorazioni reaches the base handler after its own work; Reset and Imposta date
			// return before it.
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		//***************************************************
		//Metodi specifici disponibili all'esterno
		//***************************************************
		public double[] getBounds()
		{
			// The bounds start at 0,0 rather than at Xo/Yo and add up the three column widths and
			// the three band heights.
			double[] bounds = new double[4];
			bounds[0] = 0;
			bounds[1] = 0;
			bounds[2] = LAreaLav + LAreaDiag + LAreaTot;
			bounds[3] = HAreaTempi + HAreaDiag + HAreaProg;
			return bounds;
		}
		/// <summary>
		/// Sets the chart span to the earliest start and latest end of the items linked to this
		/// chart; with no items the dates are left as they are.
		/// </summary>
		public void initDate()
		{
			csiObject[] elems = component.getObjects(ot_type, "Link", this.Link);
			if (elems != null && elems.Length > 0)
			{
				csiWp wp = (csiWp)elems[0];
				DateTime tini = wp.DataInizio;
				DateTime tfin = wp.DataFine;
				foreach (csiObject elem in elems)
				{
					wp = (csiWp)elem;
					if (wp.DataInizio < tini)
						tini = wp.DataInizio;
					if (wp.DataFine > tfin)
						tfin = wp.DataFine;
				}
				// The start setter recomputes Durata against the old end date; the end setter that
				// follows recomputes it with both new dates.
				this.DataInizio = tini;
				this.DataFine = tfin;
			}
		}
		public void initL()
		{
			LAreaLav = 30;
			LAreaDiag = 200;
			LAreaTot = 30;
		}
		public void initH()
		{
			HAreaTempi = 6;
			HAreaDiag = 20;
			HAreaProg = 6;
		}
		public void inith()
		{
			hCarTitolo = 2;
			hCarMM = 1;
			hCarSS = 1;
			hCarGG = 0.3;
			hCarGGs = 0.5;
			hCarProg = 1;
			hCarLav = 1;
		}
		/// <summary>
		/// Derives character heights that fit the grid cells. Without bForce only fields that are
		/// still 0 are filled; with it, all are recomputed. The non-short-circuit | here works as a
		/// plain or.
		/// </summary>
		public void inith(bool bForce)
		{
			// Durata of 0 would divide by zero below. Because of this guard, the hCarLav branch
			// further down only runs when bForce is set.
			if (Durata == 0 || hCarLav == 0) return;  // init fatto?
			if (hCarTitolo == 0 | bForce) 
				hCarTitolo = Math.Round(HAreaTempi / 2, 1);
			double w;
			if (hCarGG == 0 | bForce)
			{
				// Example: LAreaDiag 200 and Durata 100 give 2 per day, so w = 1. HAreaTempi 6
				// gives 0.75, and since 0.75 × 0.8 = 0.6 is not above 1, it stays. A character is
				// taken as 0.8 of its height wide, and the cap keeps that width within w.
				w = (LAreaDiag / Durata) / 2; // larghezza giorno / 2
				hCarGG = HAreaTempi / 4 / 2; // altezza disponibile / 2
				if (hCarGG * 0.8 > w) hCarGG = w / 0.8;
			}
			if (hCarGGs == 0 | bForce)
			{
				w = (LAreaDiag / Durata) / 1; // larghezza giorno
				hCarGGs = HAreaTempi / 4 / 2; // altezza disponibile / 2
				if (hCarGGs * 0.8 > w) hCarGGs = w / 0.8;
			}
			if (hCarSS == 0 | bForce)
			{
				// Week labels may use a fifth of a week's width: 200 / (100 / 7) / 5 = 2.8, so a
				// height of 6 / 4 × 0.8 = 1.2 is kept.
				w = (LAreaDiag / (Durata / 7d)) / 5; // larghezza settimana / 5
				hCarSS = HAreaTempi / 4 * 0.8; // altezza disponibile * 0.8
				if (hCarSS * 0.8 > w) hCarSS = w / 0.8;
			}
			if (hCarMM == 0 | bForce)
			{
				// Months are taken as 31 days here, and a label may use a thirteenth of a month's
				// width: 200 / (100 / 31) / 13 ≈ 4.77.
				w = (LAreaDiag / (Durata / 31d)) / 13; // larghezza mese / 13
				hCarMM = HAreaTempi / 4 * 0.8; // altezza disponibile * 0.8
				if (hCarMM * 0.8 > w) hCarMM = w / 0.8;
			}
			if (hCarProg == 0 | bForce)
			{
				hCarProg = Math.Round(HAreaProg / 2 * 0.6, 2);
			}
			if (hCarLav == 0 | bForce)
			{
				if (hRigaLav == 0 | bForce)
				{
					if (wbs != null)
					{
						int n1 = wbs.Length;
						if (n1 < 10) n1 = 10;
						// At least 10 row slots share HAreaDiag, so few items do not produce tall
						// rows.
						hRigaLav = (double)HAreaDiag / n1;
					}
					else hRigaLav = HAreaDiag / 10;
				}
				hCarLav = Math.Round(hRigaLav * 0.6, 2);
				double n2 = LAreaTot / (hCarLav * 0.6); // larghezza colonna
			}
			// wCarLav is refreshed on every call that passes the guard, even when no height
			// changed.
			wCarLav = hCarLav * 0.6;
		}
		/// <summary>
		/// draw loops from 1 to this value, so the chart is drawn in a single pass.
		/// </summary>
		private int getNSplit()
		{
			return 1;  //no split
		}
		/// <summary>
		/// Prepares the shared statics for one pass of draw: origin, items in the date range, row
		/// height, duration and dates.
		/// </summary>
		private void split(int i)
		{
			XoSplit = Xo;
			YoSplit = Yo;
			hRigaLav = HAreaDiag / 10;
			if (Link == "") wbs = csiWp.getWpRange(component, ot_type, "", DataInizio, DataFine, false);
			wbs = csiWp.getWpRange(component, ot_type, "Link='" + Link.Replace("'", "''") + "'", DataInizio, DataFine, false);
			// Up to 10 items keep HAreaDiag / 10 (2 for a height of 20); 25 items shrink each row
			// to 0.8.
			if (wbs != null && wbs.Length > 10) hRigaLav = HAreaDiag / wbs.Length;
			// These copies are what getChildRif reads when items are placed.
			DurataSplit = Durata;
			DataInizioSplit = DataInizio;
			DataFineSplit = DataFine;
		}
		/// <summary>
		/// Sums the cost of the items linked to this chart that overlap the window from fromDate to
		/// toDate; items flagged Raggruppamento are not counted.
		/// </summary>
		public double getCostoTotalePeriodo(DateTime fromDate, DateTime toDate)
		{
			double costo = 0;
			csiObject[] elems = component.getObjects(ot_type, "Link", this.Link);
			if (!Equals(elems, null))
			{
				foreach (csiObject elem in elems)
				{
					csiWp wp = (csiWp)elem;
					if (wp.Raggruppamento)
						continue;
					// Items lying wholly at or before fromDate, or wholly at or after toDate,
					// contribute nothing.
					if (wp.DataInizio <= fromDate && wp.DataFine <= fromDate)
						continue;
					if (wp.DataInizio >= toDate && wp.DataFine >= toDate)
						continue;
					// The item's dates are clipped to the window before the branch below.
					DateTime ti = wp.DataInizio;
					DateTime tf = wp.DataFine;
					if (ti < fromDate) ti = fromDate;
					if (tf > toDate) tf = toDate;
					TimeSpan ts = tf - ti;
					if (ti >= fromDate && tf <= toDate)
						costo += wp.Costo;
					else
					{
						if (wp.Durata > 0)
							costo += ts.Days / (double)wp.Durata * wp.Costo;
						else
							costo += wp.Costo;
					}
				}
			}
			return costo;
		}
		/// <summary>
		/// Unlike the period total, this looks at every item of the type, whatever its Link, and
		/// clips only the end date to toDate.
		/// </summary>
		public double getCostoProgressivo(DateTime toDate)
		{
			double costo = 0;
			csiObject[] elems = component.getObjects(ot_type);
			if (!Equals(elems, null))
			{
				foreach (csiObject elem in elems)
				{
					csiWp wp = (csiWp)elem;
					if (wp.Raggruppamento)
						continue;
					if (wp.DataInizio >= toDate && wp.DataFine >= toDate)
						continue;
					DateTime ti = wp.DataInizio;
					DateTime tf = wp.DataFine;
					if (tf > toDate) tf = toDate;
					TimeSpan ts = tf - ti;
					// An item adds its full cost when its Durata is 0 or at least the clipped day
					// span; for example, Durata 10 clipped to 4 days adds all of it.
					if (wp.Durata == 0 || wp.Durata >= ts.Days)
						costo += wp.Costo;
					else
						costo += ts.Days / (double)wp.Durata * wp.Costo;
				}
			}
			return costo;
		}
		/// <summary>
		/// Returns the one-letter label drawn under each day number; Tuesday and Wednesday both
		/// give "M".
		/// </summary>
		public string getDayOfWeek(DateTime t)
		{
			if (t.DayOfWeek == DayOfWeek.Monday) return "L";
			if (t.DayOfWeek == DayOfWeek.Tuesday) return "M";
			if (t.DayOfWeek == DayOfWeek.Wednesday) return "M";
			if (t.DayOfWeek == DayOfWeek.Thursday) return "G";
			if (t.DayOfWeek == DayOfWeek.Friday) return "V";
			if (t.DayOfWeek == DayOfWeek.Saturday) return "S";
			if (t.DayOfWeek == DayOfWeek.Sunday) return "D";
			return "Ops";
		}
		/// <summary>
		/// Returns the item's 1-based position in wbs by ID, or 0 when it is not there; wbs must be
		/// loaded first.
		/// </summary>
		public int getWpIndex(csiObject obj)
		{
			for (int i = 1; i <= wbs.Length; i++)
				if (obj.ID == wbs[i - 1].ID) return i;
			return 0;
		}
		//***************************************************
		//Proprieta
		//***************************************************
		#region Proprieta
		[DescriptionAttribute("Titolo")]
		[CategoryAttribute(catGenerale)]
		public string Titolo
		{ get { return getVarS("Titolo"); } set { setVar("Titolo", value); } }
		[EditorAttribute(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
		[DisplayName("Data iniziale")]
		[DescriptionAttribute("Data iniziale del grafico")]
		[CategoryAttribute(catGenerale)]
		public DateTime DataInizio
		{ get { return getVarDateTime("DataInizio"); }
			set
			{
				// The value is stored as short date text in the current culture, so any time of
				// day is dropped.
				setVar("DataInizio", value.ToShortDateString());
				// The stored start is also copied into the static csiWp.KO on every set.
				csiWp.KO = this.DataInizio;
				setVar("Durata", (this.DataFine.Subtract(this.DataInizio)).Days + 1);
			}
		}
		[EditorAttribute(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
		[DisplayName("Data finale")]
		[DescriptionAttribute("Data finale del grafico")]
		[CategoryAttribute(catGenerale)]
		public DateTime DataFine
		{ get { return getVarDateTime("DataFine"); }
			set
			{
				setVar("DataFine", value.ToShortDateString());
				setVar("Durata", (this.DataFine.Subtract(this.DataInizio)).Days + 1);
			}
		}
		/// <summary>
		/// Read-only here; only the two date setters and setDefault write it.
		/// </summary>
		[DescriptionAttribute("Durata del grafico in giorni")]
		[CategoryAttribute(catGenerale)]
		public int Durata
		{ get { return getVarI("Durata"); }}
		/// <summary>
		/// Each read recomputes the total over the chart span, stores it through setVarD and
		/// returns what that call returns.
		/// </summary>
		[DescriptionAttribute("Costo totale delle attività")]
		[CategoryAttribute(catGenerale)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Costo
		{ get { return setVarD("Costo", getCostoTotalePeriodo(DataInizio, DataFine)); } }
		/// <summary>
		/// Xo is the left edge of the timeline area; the item columns extend to its left by
		/// LAreaLav.
		/// </summary>
		[DescriptionAttribute("Origine X del grafico")]
		[CategoryAttribute(catGenerale)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Xo
		{ get { return getVarD("Xo"); } set { setVarD("Xo", value); } }
		/// <summary>
		/// Yo is the top edge of the diagram; the header band is drawn above it and the item rows
		/// below it.
		/// </summary>
		[DescriptionAttribute("Origine Y del grafico")]
		[CategoryAttribute(catGenerale)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Yo
		{ get { return getVarD("Yo"); } set { setVarD("Yo", value); } }
		[DescriptionAttribute("Tipo di diagramma")]
		[CategoryAttribute(catDiagramma)]
		[TypeConverter(typeof(objStringConverter))]
		public string Tipo
		{ get { return getCheckString("Tipo", _ListofTipo[0]); } set { setVar("Tipo", value); } }
		//----------------------------
		[DisplayName("Lunghezza area lavorazioni")]
		[DescriptionAttribute("L1: Lunghezza area delle lavorazioni")]
		[CategoryAttribute(catDiagrammaL)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double LAreaLav
		{ get { return getVarD("LAreaLav"); } set { setVar("LAreaLav", value); } }
		/// <summary>
		/// draw divides this width by the day count to get the width of one day.
		/// </summary>
		[DisplayName("Lunghezza area diagramma")]
		[DescriptionAttribute("L2: Lunghezza area diagramma")]
		[CategoryAttribute(catDiagrammaL)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double LAreaDiag
		{ get { return getVarD("LAreaDiag"); } set { setVar("LAreaDiag", value); } }
		/// <summary>
		/// draw splits this column in half, cost on the left and percentage on the right.
		/// </summary>
		[DisplayName("Lunghezza area totali")]
		[DescriptionAttribute("L3: Lunghezza area totali")]
		[CategoryAttribute(catDiagrammaL)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double LAreaTot
		{ get { return getVarD("LAreaTot"); } set { setVar("LAreaTot", value); } }
		//----------------------------
		[DisplayName("Altezza area tempi")]
		[DescriptionAttribute("H1: Altezza area dei tempi")]
		[CategoryAttribute(catDiagrammaH)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double HAreaTempi
		{ get { return getVarD("HAreaTempi"); } set { setVar("HAreaTempi", value); } }
		/// <summary>
		/// The item rows share this height below Yo.
		/// </summary>
		[DisplayName("Altezza area diagramma")]
		[DescriptionAttribute("H2: Altezza area diagramma")]
		[CategoryAttribute(catDiagrammaH)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double HAreaDiag
		{ get { return getVarD("HAreaDiag"); } set { setVar("HAreaDiag", value); } }
		/// <summary>
		/// Band below the diagram with two lines: monthly cost and progressive cost.
		/// </summary>
		[DisplayName("Altezza area progressivi")]
		[DescriptionAttribute("H3: Altezza area progressivi")]
		[CategoryAttribute(catDiagrammaH)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double HAreaProg
		{ get { return getVarD("HAreaProg"); } set { setVar("HAreaProg", value); } }
		//----------------------------
		[DisplayName("Altezza carattere titolo")]
		[DescriptionAttribute("h1: Altezza carattere titolo")]
		[CategoryAttribute(catDiagrammaC)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double hCarTitolo
		{ get { return getVarD("hCarTitolo"); } set { setVar("hCarTitolo", value); } }
		[DisplayName("Altezza carattere mesi")]
		[DescriptionAttribute("h5: Altezza carattere mesi")]
		[CategoryAttribute(catDiagrammaC)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double hCarMM
		{ get { return getVarD("hCarMM"); } set { setVar("hCarMM", value); } }
		[DisplayName("Altezza carattere settimane")]
		[DescriptionAttribute("h4: Altezza carattere settimane")]
		[CategoryAttribute(catDiagrammaC)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double hCarSS
		{ get { return getVarD("hCarSS"); } set { setVar("hCarSS", value); } }
		[DisplayName("Altezza carattere giorni")]
		[DescriptionAttribute("h2: Altezza carattere giorni")]
		[CategoryAttribute(catDiagrammaC)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double hCarGG
		{ get { return getVarD("hCarGG"); } set { setVar("hCarGG", value); } }
		[DisplayName("Altezza carattere giorni della settimana")]
		[DescriptionAttribute("h3: Altezza carattere giorni della settimana")]
		[CategoryAttribute(catDiagrammaC)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double hCarGGs
		{ get { return getVarD("hCarGGs"); } set { setVar("hCarGGs", value); } }
		[DisplayName("Altezza carattere progressivi")]
		[DescriptionAttribute("h6: Altezza carattere progressivi")]
		[CategoryAttribute(catDiagrammaC)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double hCarProg
		{ get { return getVarD("hCarProg"); } set { setVar("hCarProg", value); } }
		[DisplayName("Altezza carattere lavorazioni")]
		[DescriptionAttribute("h7: Altezza carattere lavorazioni")]
		[CategoryAttribute(catDiagrammaC)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double hCarLav
		{ get { return getVarD("hCarLav"); } set { setVar("hCarLav", value); } }
		/// <summary>
		/// When set, draw appends each item's start and end dates to its title before truncating it
		/// to the column.
		/// </summary>
		[TypeConverter(typeof(edsBooleanConverter))]
		[DisplayName("Includi date")]
		[DescriptionAttribute("Includi date nella descrizione delle lavorazioni")]
		[CategoryAttribute(catDiagrammaO)]
		public bool DateInTitoli
		{ get { return getVarB("DateInTitoli"); } set { setVar("DateInTitoli", value); } }
		//----------------------
		#endregion
		private class objStringConverter : StringConverter
		{
			/// <summary>
			/// Exclusive standard values make the Tipo property a drop-down limited to _ListofTipo;
			/// other properties get null.
			/// </summary>
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Tipo"))
					return new TypeConverter.StandardValuesCollection(_ListofTipo);
				return null;
			}
		}
		/// <summary>
		/// Draws the chart on its own layer: frames, the four-strip time header, one row per item,
		/// the cost totals and, in cumulative mode, the progress curve.
		/// </summary>
		public override void draw(csiDrawMode mode)
		{
			//*********************************************************
			// Create new layer
			//*********************************************************
			IEdsCADView cad = mode.cadView();
			string layerName = getLayerName(mode);
			mode.view.addLayer(layerName, csiColor.foreground, 0, true);
			// The previous layer is kept so that it can be restored at the end of the method.
			string oldLayer = mode.view.changeLayer(layerName);
			//*********************************************************
			// get Wps
			//*********************************************************
			if (Link == "") wbs = csiWp.getWpRange(component, ot_type, "", DataInizio, DataFine, false);
			else wbs = csiWp.getWpRange(component, ot_type, "Link='" + Link.Replace("'", "''") + "'", DataInizio, DataFine, false);
			// With no items in range, a message is shown and nothing more is drawn.
			if (wbs == null)
			{
				csiActionCommand.ShowMessage(component, this, "Non sono presenti attività!");
				return;
			}
			//*********************************************************
			// draw WBS
			//*********************************************************
			cad.setPenStyle(PenStyle.solid);
			// Each pass runs split first, so the statics it sets are current for the drawing and
			// item placement below.
			for (int i = 1; i <= getNSplit(); i++)
			{ //split
			split(i);
			// init
			double Costo2 = Costo;
			// Costo is read once per pass; every percentage below divides by this total.
			double y = 0;
			double x;
			int idx1, idx2;
			// This local shadows the Durata property with the split duration.
			int Durata = DurataSplit; // giorni
			// Counts are truncated: 100 days give 14 weeks and 3 months, and the days left over
			// are handled after the month loops.
			int nw = (int)System.Math.Truncate(Durata / 7d); // settimane
			int nm = (int)System.Math.Truncate(Durata / 30d); // mesi
			double w1 = LAreaDiag / Durata; // larghezza giorno
			double w2 = w1 * 7; // larghezza settimana						
			// This nominal 30-day width is replaced per month by the real month length.
			double w3 = w1 * 30; // larghezza mese
			// With wCarLav 0.6 and LAreaLav 30: the code column w2Lav is 3.6 wide, m2Lav = (30 −
			// 3.6) / 0.6 = 44 description characters, and LAreaTot 30 gives n3 = 15 / 0.6 = 25
			// characters per totals half.
			int n2 = 6; // carattere per scrivere lo spazio [1]
			double w2Lav = wCarLav * n2;
			int m2Lav = (int)((LAreaLav - w2Lav) / wCarLav); // caratteri per scrivere [2]
			int n3 = (int)(LAreaTot / 2 / wCarLav); // caratteri per scrivere
			// The header above YoSplit is split into four equal strips, from the bottom:
			// day-of-week letters (y3), day numbers (y2), week starts (y1) and month names (yH).
			double y3i = YoSplit + 0.00 * HAreaTempi / 4, y3m = YoSplit + 1.00 * HAreaTempi / 4;
			double y2i = YoSplit + 1.00 * HAreaTempi / 4, y2m = YoSplit + 2.00 * HAreaTempi / 4;
			double y1i = YoSplit + 2.00 * HAreaTempi / 4, y1m = YoSplit + 3.00 * HAreaTempi / 4;
			double yHi = YoSplit + 3.00 * HAreaTempi / 4, yHm = YoSplit + 4.00 * HAreaTempi / 4;
			double ycProg = HAreaProg / 2;
			// Cost texts sit half a band and a full band below the diagram, lifted by a tenth of
			// their character height.
			double ytCosto = (YoSplit - HAreaDiag) - ycProg + hCarProg / 10;
			double ytPerc = (YoSplit - HAreaDiag) - 2 * ycProg + hCarProg / 10;
			// puntata
			cad.setLink(0, 0);
			cad.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
			// The title is centred above the timeline at twice the header height, clear of the
			// four header strips.
			cad.addText(XoSplit + LAreaDiag / 2, YoSplit + 2 * HAreaTempi, Titolo, hCarTitolo);
			// Outline rectangles: a negative height extends down into the diagram or total bands,
			// a positive height up into the header.
			cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit, YoSplit, LAreaDiag, -HAreaDiag, 0.0);
			cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit - LAreaLav, YoSplit, w2Lav, -HAreaDiag, 0.0);//[1]
			cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit - LAreaLav + w2Lav, YoSplit, LAreaLav - w2Lav, -HAreaDiag, 0.0);// [2]
			cad.addText(XoSplit - LAreaLav + w2Lav / 2, Yo + HAreaTempi / 2, "COD.", hCarLav);
			cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit - LAreaLav, YoSplit, w2Lav, HAreaTempi, 0.0);//[1]
			cad.addText(XoSplit - LAreaLav / 2, Yo + HAreaTempi / 2, "Descrizione", hCarLav);
			cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit - LAreaLav + w2Lav, YoSplit, LAreaLav - w2Lav, HAreaTempi, 0.0);// [2]
			cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit, YoSplit, LAreaDiag, HAreaTempi, 0.0);
			cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit + LAreaDiag, YoSplit, LAreaTot, -HAreaDiag, 0.0);
			// One vertical line halves the totals column through the header, diagram and
			// progressive bands.
			cad.addLine(XoSplit + LAreaDiag + LAreaTot / 2, YoSplit + HAreaTempi,
				XoSplit + LAreaDiag + LAreaTot / 2, YoSplit - HAreaDiag - HAreaProg);
			cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit + LAreaDiag, YoSplit, LAreaTot, HAreaTempi, 0.0);
			cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit + LAreaDiag, YoSplit - HAreaDiag, LAreaTot, -HAreaProg, 0.0);
			cad.addText(XoSplit + LAreaDiag + LAreaTot / 4, YoSplit + HAreaTempi / 2, "Costo", hCarLav);
			cad.addText(XoSplit + LAreaDiag + 3 * LAreaTot / 4, YoSplit + HAreaTempi / 2, "%", hCarLav);
			cad.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
			// The grand total goes in the cost half of the bottom band.
			cad.addText(XoSplit + LAreaDiag + LAreaTot / 4, YoSplit - HAreaDiag - 2 * HAreaProg / 3, Costo2.ToString("0"), hCarLav);
			cad.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
			cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit, YoSplit - HAreaDiag, LAreaDiag, -HAreaProg, 0.0);
			cad.addRectangle(csiColor.byLayer, "VUOTO", XoSplit - LAreaLav, YoSplit - HAreaDiag, LAreaLav, -HAreaProg, 0.0);
			cad.addLine(XoSplit - LAreaLav, YoSplit - HAreaDiag - HAreaProg / 2, XoSplit, YoSplit - HAreaDiag - HAreaProg / 2);
			cad.addText(XoSplit - LAreaLav, YoSplit - HAreaDiag - HAreaProg / 2, "Costo/% mensile", hCarLav);
			cad.addText(XoSplit - LAreaLav, YoSplit - HAreaDiag - HAreaProg, "Costo/% progressivi", hCarLav);
			cad.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
			cad.addLine(XoSplit, y2i, XoSplit + LAreaDiag, y2i);
			// Each day's texts are centred at (t − 0.5) × w1 and lowered by half their height;
			// each day boundary line spans the two lower header strips.
			for (int t = 1; t <= Durata; t++)
			{
				DateTime iData = DataInizioSplit.AddDays(t - 1);
				string g = iData.Day.ToString();
				y = hCarGG / 2;
				cad.addText(XoSplit + ((t - 1) * w1 + t * w1) / 2, (y2i + y2m) / 2 - y, g, hCarGG);
				string g1 = getDayOfWeek(iData);
				y = hCarGGs / 2;
				cad.setTooltip(g);
				cad.addText(XoSplit + ((t - 1) * w1 + t * w1) / 2, (y3i + y3m) / 2 - y, g1, hCarGGs);
				cad.addLine(XoSplit + (t - 1) * w1, y3i, XoSplit + (t - 1) * w1, y1i);
			}
			cad.addLine(XoSplit, y1i, XoSplit + LAreaDiag, y1i);
			// Week cells start from DataInizio and show the start day/month; the last week also
			// gets its closing line, and days past nw × 7 get no week cell.
			for (int t = 1; t <= nw; t++)
			{
				DateTime tini = DataInizio.AddDays((t - 1) * 7);
				DateTime tfin = DataInizio.AddDays(t * 7);
				string g = t.ToString();
				g = tini.Day.ToString() + "/" + tini.Month.ToString();
				y = hCarSS / 2;
				cad.setTooltip(g);
				cad.addText(XoSplit + ((t - 1) * w2 + t * w2) / 2, (y1i + y1m) / 2 - y, g, hCarSS);
				cad.addLine(XoSplit + (t - 1) * w2, y1m, XoSplit + (t - 1) * w2, y1i);
				if (t == nw) cad.addLine(XoSplit + (t) * w2, y1m, XoSplit + (t) * w2, y1i);
			}
			cad.addLine(Xo, yHi, XoSplit + LAreaDiag, yHi);
			idx1 = 0;
			double w2s = 0;
			// Month widths follow real month lengths from the start month; w2s accumulates the
			// right edge, so a 31-day month with w1 = 2 is 62 wide and its label is centred at 31.
			for (int j = 1; j <= nm; j++)
			{
				DateTime tinim = DataInizio.AddMonths(j - 1);
				DateTime tfinm = DataInizio.AddMonths(j);
				int dm = DateTime.DaysInMonth(tinim.Year, tinim.Month);
				w3 = w1 * dm;
				w2s += w3;
				string g1 = j.ToString();
				g1 = tinim.ToString("Y");
				y = hCarMM / 2;
				cad.setTooltip(g1);
				cad.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
				cad.addText(XoSplit + w2s - w3 / 2, (yHi + yHm) / 2 - y, g1, hCarMM);
				cad.addLine(XoSplit + w2s, yHm, XoSplit + w2s, yHi);
				idx1 += dm;
			}
			// Days left after the whole months get a month label only when there are more than 10
			// of them: 100 days after 31 + 28 + 31 leave 10, so no label.
			idx2 = Durata - idx1;
			if (idx2 > 10)
			{
				DateTime tinim = DataInizio.AddMonths(nm);
				string g1 = nm.ToString();
				g1 = tinim.ToString("Y");
				cad.addText(XoSplit + (idx1 + idx2 / 2.0) * w1, (yHi + yHm) / 2 - y, g1, hCarMM);
			}
			//--------------------
			// lavorazioni
			//--------------------
			cad.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
			// Item j has its text baseline hRigaLav × j below YoSplit, at the bottom of its row.
			if (wbs != null)
				for (int j = 1; j <= wbs.Length; j++)
				{
					csiObject obj = wbs[j - 1];
					csiWp wp = (csiWp)obj;
					double dCosto = obj.getVarD("Costo");
					double dPerc = (dCosto / Costo2) * 100;
					double yr = hRigaLav * j;
					string cid = obj.getVarS("Codice");
					string titolo = obj.getVarS("Titolo");
					string sCosto = dCosto.ToString("0");
					string sPerc = dPerc.ToString("0.00") + "%";
					DateTime tinij = obj.getVarDateTime("DataInizio");
					DateTime tfinj = obj.getVarDateTime("DataFine");
					// The level derived from the code indents the title by one space per level.
					int livello = wp.getLevel(cid);
					if (DateInTitoli)
						titolo = titolo + "(" + tinij.ToShortDateString() + "-" + tfinj.ToShortDateString() + ")";
					cad.setLink(0, 0);
					if (cid.Length <= n2) cad.addText(XoSplit - LAreaLav, YoSplit - yr, cid, hCarLav);
					else cad.addText(XoSplit - LAreaLav, YoSplit - yr, cid.Substring(0, n2 - 1) + ".", hCarLav);
					// The tooltip is set before indenting, so it shows the title without the
					// leading spaces.
					cad.setTooltip(titolo);
					for (int k = 1; k <= livello; k++) titolo = " " + titolo; // Offset
					// A title too long for the column keeps m2Lav − 1 characters followed by
					// "...".
					if (titolo.Length <= m2Lav) cad.addText(XoSplit - LAreaLav + w2Lav, YoSplit - yr, titolo, hCarLav);
					else cad.addText(XoSplit - LAreaLav + w2Lav, YoSplit - yr, titolo.Substring(0, m2Lav - 1) + "...", hCarLav);
					// Items flagged Raggruppamento get their cost and percentage centred; the
					// others are left-justified.
					if (wp.Raggruppamento) cad.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
					else cad.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
					// Cost or percentage text longer than n3 is cut to n3 − 1 characters and
					// marked with "#".
					if (sCosto.Length <= n3) cad.addText(XoSplit + LAreaDiag + LAreaTot * 1 / 4, YoSplit - yr, sCosto, hCarLav);
					else cad.addText(XoSplit + LAreaDiag + LAreaTot * 1 / 4, YoSplit - yr, sCosto.Substring(0, n3 - 1) + "#", hCarLav);
					if (sPerc.Length <= n3) cad.addText(XoSplit + LAreaDiag + LAreaTot * 3 / 4, YoSplit - yr, sPerc, hCarLav);
					else cad.addText(XoSplit + LAreaDiag + LAreaTot * 3 / 4, YoSplit - yr, sPerc.Substring(0, n3 - 1) + "#", hCarLav);
					cad.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
					// Only the Gantt type lets each item draw itself; getChildRif places items
					// using the statics set by split.
					if (Tipo.Equals(_ListofTipo[0]))
						obj.draw(mode);
				}
			cad.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
			// This line separates the monthly row of the progressive band from the progressive row
			// below it.
			cad.addLine(XoSplit, YoSplit - HAreaDiag - HAreaProg / 2,
				XoSplit + LAreaDiag, YoSplit - HAreaDiag - HAreaProg / 2);
			double w2Costo = 0, w2SCosto = 0;
			//mesi
			idx1 = 0;
			w2s = 0;
			// Per month: a divider line, the month's cost and share, and the running total and
			// share, each centred in the month cell.
			for (int j = 1; j <= nm; j++)
			{
				string cCosto;
				DateTime tinim = DataInizioSplit.AddMonths(j - 1);
				DateTime tfinm = DataInizioSplit.AddMonths(j);
				int dm = DateTime.DaysInMonth(tinim.Year, tinim.Month);
				w3 = w1 * dm;
				w2s += w3;
				cad.addLine(XoSplit + w2s, YoSplit - HAreaDiag, XoSplit + w2s, YoSplit - HAreaDiag - HAreaProg);
				double xCosto = getCostoTotalePeriodo(DataInizio.AddMonths(j - 1), DataInizio.AddMonths(j));
				double xPerc = (xCosto / Costo2) * 100;
				w2Costo += xCosto;
				w2SCosto = (w2Costo / Costo2) * 100;
				double mx = (XoSplit + (w2s - w3) + (XoSplit + w2s)) / 2;
				cCosto = xCosto.ToString("0") + "(" + xPerc.ToString("0.##") + "%)";
				y = hCarProg;
				// Text width is estimated as length × height × 0.8; if wider than the month cell,
				// the height shrinks to fit: 11 characters in a cell 6 wide give 6 / 11 / 0.8 ≈
				// 0.68.
				x = cCosto.Length * y * 0.80;
				if (x > w3) y = w3 / cCosto.Length / 0.8;
				cad.addText(mx - cCosto.Length / 2 * y * 0.8, ytCosto, cCosto, y);
				cCosto = w2Costo.ToString("0") + "(" + w2SCosto.ToString("0.##") + "%)";
				y = hCarProg;
				x = cCosto.Length * y * 0.80;
				if (x > w3) y = w3 / cCosto.Length / 0.8;
				cad.addText(mx - cCosto.Length / 2 * y * 0.8, ytPerc, cCosto, y);
				idx1 += dm;
			}
			// The leftover partial month gets the same monthly and running totals over its
			// remaining days.
			idx2 = Durata - idx1;
			if (idx2 > 0)
			{
				string cCosto;
				DateTime tinim = DataInizio.AddMonths(nm);
				DateTime tfinm = tinim.AddDays(idx2);
				w3 = w1 * idx2;
				w2s += w3;
				cad.addLine(XoSplit + w2s, YoSplit - HAreaDiag, XoSplit + w2s, YoSplit - HAreaDiag - HAreaProg);
				double xCosto = getCostoTotalePeriodo(tinim, tfinm);
				double xPerc = (xCosto / Costo2) * 100;
				w2Costo += xCosto;
				w2SCosto = (w2Costo / Costo2) * 100;
				double mx = (XoSplit + (w2s - w3) + (XoSplit + w2s)) / 2;
				cCosto = xCosto.ToString("0") + "(" + xPerc.ToString("0.##") + "%)";
				y = hCarProg;
				x = cCosto.Length * y * 0.80;
				if (x > w3) y = w3 / cCosto.Length / 0.8;
				cad.addText(mx - cCosto.Length / 2 * y * 0.8, ytCosto, xCosto.ToString("0") + "(" + xPerc.ToString("0.##") + "%)", y);
				y = hCarProg;
				cCosto = w2Costo.ToString("0") + "(" + w2SCosto.ToString("0.##") + "%)";
				x = cCosto.Length * y * 0.80;
				if (x > w3) y = w3 / cCosto.Length / 0.8;
				cad.addText(mx - cCosto.Length / 2 * y * 0.8, ytPerc, w2Costo.ToString("0") + "(" + w2SCosto.ToString("0.##") + "%)", y);
			}
			// Cumulative mode: for each day, the progressive cost share after j and j + 1 days
			// sets a curve segment's height within HAreaDiag (a share of 0.5 sits halfway up) plus
			// a bar centred on the day.
			if (Tipo.Equals(_ListofTipo[1]))
			{
				for (int j = 1; j < Durata; j++)
				{
					double cp1 = getCostoProgressivo(DataInizio.AddDays(j));
					double cp2 = getCostoProgressivo(DataInizio.AddDays(j + 1));
					double cp1p = cp1 / Costo2, cp2p = cp2 / Costo2;
					double px1 = XoSplit + (j - 1) * w1, px2 = XoSplit + j * w1;
					double pmx = (px1 + px2) / 2;
					double pmy = ((cp1p + cp2p) / 2) * 100;
					double pmv = (cp1 + cp2) / 2;
					cad.setTooltip(pmv.ToString("0") + "(" + pmy.ToString("0.00") + "%)");
					cad.addLine(px1, Yo - HAreaDiag + cp1p * HAreaDiag, px2, Yo - HAreaDiag + cp2p * HAreaDiag);
					cad.addRectangle(csiColor.byLayer, "X", pmx, YoSplit - HAreaDiag, w1, pmy / 100 * HAreaDiag, 0.0);
				}
			}
			cad.setTextJustify(HTextJustifyStyle.left, VTextJustifyStyle.baseline);
			// The final running percentage is printed in the percentage half of the bottom band.
			cad.addText(XoSplit + LAreaDiag + LAreaTot * 3 / 4, Yo - HAreaDiag - 2 * HAreaProg / 3,
				w2SCosto.ToString("0.00") + "%", hCarLav);
			}
			// Restores the layer that was active before drawing.
			mode.view.changeLayer(oldLayer);
		}
	}
}
