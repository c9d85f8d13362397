/*
 * Defines data objects for a building-works application: an intervention record, a works record
 * that generates and summarises its work items ("lavorazioni"), and daily site logs for workers
 * and equipment. Each class keeps its values in the base object's named variables through
 * getVar/setVar, and the properties only convert types and look up related records by code or
 * name. csiLavoroEdile turns a static table of work names and costs into dated work items linked
 * to "PROGETTO", and can roll those items back up into its own amount, start date and duration.
 * The two log classes report each new entry to csiCantiere as a one-line Rapporto. They also offer
 * getCosti, which groups cost by day offset and can make the totals cumulative.
 */
namespace selbeZa
{
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Linq;

	/// <summary>
	/// Intervention record with no commands of its own; the people in its roles are stored by name
	/// and resolved against the anagrafica archive.
	/// </summary>
	public class csiIntervento : csiObject
	{
		const string catGenerale  = "A) Generale";

		/// <summary>
		/// This constructor does not call init, while the two-argument one always does and the
		/// three-argument one does so only when bInit is true; the other classes here follow the
		/// same pattern.
		/// </summary>
		public csiIntervento (csiComponent component) : base (component, 0)
		{
		}

        public csiIntervento (csiComponent component, int index) : base (component, index)
        {
            init ();
        }

        public csiIntervento (csiComponent component, int index, bool bInit) : base (component, index)
        {
            if (bInit)
                init ();
		}

		public override void setDefault ()
		{
			base.setDefault ();
		}

        public override void init ()
        {
            base.init ();
        }

		public    override string objectName ()
		{
			return "Intervento";
		}

		public override int csiType()
		{
			return (int)csiObjectType.otEdificio;
		}

		public override int getIcon (int mode)
		{
			return 1195;
		}
		public override bool isSingle()
		{
			return true;
		}
		/// <summary>
		/// Returns a new empty dictionary on every call, so this object adds no actions.
		/// </summary>
		public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
		{
			System.Collections.Generic.Dictionary<string, csiActionCommand> cmds = new System.Collections.Generic.Dictionary<string, csiActionCommand> ();
			return cmds;
		}
		/// <summary>
		/// Five role names (Committente, ResponsabileLavori, Progettista, DirettoreLavori, Impresa)
		/// are resolved by Nominativo; any other variable goes to the base lookup.
		/// </summary>
		public override object getObjectByName(string varname, string name)
		{
			if (varname.Equals("Committente") || varname.Equals("ResponsabileLavori") || varname.Equals("Progettista") || varname.Equals("DirettoreLavori") || varname.Equals("Impresa"))
				return csiAnagrafica.getAnagraficaByNominativo(component, name);
			return base.getObjectByName(varname, name);
		}

		[Description ("Titolo")]
		[Category (catGenerale)]
		public string Titolo
		{
			get { return getVarS ("Titolo"); }
			set { setVar ("Titolo", value); }
		}

		[Editor(typeof (edsTextEditor), typeof (UITypeEditor))]
		[TypeConverter(typeof (edsMultilineStringConverter))]
		[Description ("Descrizione")]
		[Category (catGenerale)]
		public string Descrizione
		{
			get { return getVarS ("Descrizione"); }
			set { setVar ("Descrizione", value); }
		}

		[Editor(typeof (edsFindObjectEditor),typeof (UITypeEditor))]
		[Description ("Committente")]
		[Category (catGenerale)]
		public csiAnagrafica Committente
		{
			// The stored value is read back as a string and used as the Nominativo key, so the
			// getter returns whatever record currently has that name, or whatever getObject gives
			// when none does.
			get { return (csiAnagrafica) component.getObject(100, "Nominativo", getVarS("Committente")); }
			set { setVar ("Committente", value); }
		}

		[Editor(typeof (edsFindObjectEditor),typeof (UITypeEditor))]
		[Description ("Progettista")]
		[Category (catGenerale)]
		public csiAnagrafica Progettista
		{
			get { return (csiAnagrafica) component.getObject(100, "Nominativo", getVarS("Progettista")); }
			set { setVar ("Progettista", value); }
		}

		/// <summary>
		/// For the five role names this opens a picker over the anagrafica base and archive and
		/// returns the chosen Nominativo. Cancelling returns "" and clears the field, while other
		/// variables keep the value they were given.
		/// </summary>
		public override string find (object sender, string varname, string value)
		{
			if (varname.Equals("Committente") || varname.Equals("Progettista") || varname.Equals("ResponsabileLavori") || varname.Equals("DirettoreLavori") || varname.Equals("Impresa"))
			{
				csiAnagrafica obj = (csiAnagrafica) csiActionCommand.SelectByListEditor (component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", (int)csiObjectType.otAnagrafica, "", true, component.getCmpArchivio("anagrafica"), false);
				return (obj != null) ? obj.Nominativo : "";
			}
			return value;
		}
	}
	/// <summary>
	/// Works record that owns the "PROGETTO" work items. It can generate them from a cost table,
	/// sum them back into Importo, DataInizio and Durata, and open them in a Cronoprogramma.
	/// </summary>
	public class csiLavoroEdile : csiObject
	{
		/// <summary>
		/// Static, so a single table is shared by every instance; it is created on the first
		/// "Genera" action and the rows typed into it stay for later runs.
		/// </summary>
		public static System.Data.DataTable _data = null;
		const string catGenerale  = "A) Generale";

		public csiLavoroEdile (csiComponent component) : base (component, 0)
		{
		}

        public csiLavoroEdile (csiComponent component, int index) : base (component, index)
        {
            init ();
        }

        public csiLavoroEdile (csiComponent component, int index, bool bInit) : base (component, index)
        {
            if (bInit)
                init ();
		}

		public override void setDefault ()
		{
			base.setDefault ();
		}

		public override void init ()
		{
			base.init ();
		}

		public override string objectName ()
		{
			return "LavoroEdile";
		}

		public override int csiType()
		{
			return (int)csiObjectType.otCantiere;
		}

		public override int getIcon (int mode)
		{
			return 1195;
		}
		public override bool isSingle ()
		{
			return true;
		}
		/// <summary>
		/// Same role-name resolution as in csiIntervento; the two classes have to be kept in step
		/// by hand.
		/// </summary>
		public override object getObjectByName(string varname, string name)
		{
			if (varname.Equals("Committente") || varname.Equals("ResponsabileLavori") || varname.Equals("Progettista") || varname.Equals("DirettoreLavori") || varname.Equals("Impresa"))
				return csiAnagrafica.getAnagraficaByNominativo(component, name);
			return base.getObjectByName(varname, name);
		}
		public override string find (object sender, string varname, string value)
		{
			if (varname.Equals("Committente") || varname.Equals("Progettista") || varname.Equals("ResponsabileLavori") || varname.Equals("DirettoreLavori") || varname.Equals("Impresa"))
			{
				csiAnagrafica obj = (csiAnagrafica) csiActionCommand.SelectByListEditor (component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", (int)csiObjectType.otAnagrafica, "", true, component.getCmpArchivio("anagrafica"), false);
				return (obj != null) ? obj.Nominativo : "";
			}
			return value;
		}
		/// <summary>
		/// Limits printed work items to those linked to "PROGETTO", the same link that update and
		/// generaLavorazioni use.
		/// </summary>
		public override void setPrintObjectOption (int mode, csiPrintDocument print)
		{
			print.addFilter ((int)csiObjectType.otLavorazione, "Link='PROGETTO'");
		}

		/// <summary>
		/// Dictionary keys are the titles, and ExecuteAction dispatches on those titles with
		/// StartsWith/Equals, so renaming a title changes which branch runs.
		/// </summary>
		public override System.Collections.Generic.Dictionary<string, csiActionCommand> getCommands()
		{
			System.Collections.Generic.Dictionary<string, csiActionCommand> cmds = new System.Collections.Generic.Dictionary<string, csiActionCommand> ();

			csiActionCommand action = null;
			action = new csiActionCommand (component, this);
			// Sequential numbers come from cmds.Count + 1 at the moment of adding. Aggiorna gets 1
			// and Cronoprogramma 2; Calcolo uomini-giorno takes actEditData instead, and Genera
			// lavorazioni then gets 3 + 1 = 4.
			action.cmd = cmds.Count + 1;
			action.bSend2obj = true;
			action.title = "Aggiorna";
			action.icon = 1087;
			action.bDataEditView = true;
			cmds.Add (action.title, action);


			action = new csiActionCommand (component, this);
			action.cmd = cmds.Count + 1;
			action.bSend2obj = true;
			action.ot_type = (int)csiObjectType.otCronoprogramma;
			action.objID = 1;
			action.icon = 1318;
			action.title = "Cronoprogramma";
			action.bDataEditView = true;
			cmds.Add (action.title, action);

			action = new csiActionCommand (component, this);
			// Uses the standard edit-data code for the object of type otCalcUominiGiorno with ID
			// 1, the same object that funcDurata reads.
			action.cmd = (int)csiActionCode.actEditData;
			action.ot_type = (int)csiObjectType.otCalcUominiGiorno;
			action.objID = 1;
			action.title = "Calcolo uomini-giorno";
			action.icon = 452;
			action.bDataEditView = true;
			cmds.Add (action.title, action);

			action = new csiActionCommand (component, this);
			action.cmd = cmds.Count + 1;
			action.bDataEditView = true;
			action.bSend2obj = true;
			action.ot_type = csiType();
			action.objID = ID;
			action.icon = 345;
			action.title = "Genera lavorazioni";
			cmds.Add(action.title, action);

			return cmds;
		}
		/// <summary>
		/// Handles Genera and Cronoprogramma here and returns true. Aggiorna runs update and then
		/// still falls through to the base implementation, as does any unmatched key.
		/// </summary>
		public override bool ExecuteAction (object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey (getCommands (), action);
			if (key.StartsWith ("Genera"))
			{
				// Creates the shared table only once, then shows it for editing before asking
				// whether to generate, so the user fills the rows first.
				if (_data == null)
					_data = createData ();
				csiActionCommand.ShowDataSheet(component, this, "Lavorazioni", _data, null);
				if (csiActionCommand.ShowQueryYesNo(component, this, "Vuoi generare le lavorazioni in automatico"))
				{
					generaLavorazioni();
				}
				return true;
			}
			if (key.StartsWith ("Aggiorna"))
			{
				update ();
			}
			else if (key.Equals ("Cronoprogramma"))
			{
                // The static ot_type is set before fetching the Cronoprogramma, which makes it
                // chart work items (otLavorazione).
                csiCronoprogramma.ot_type = (int)csiObjectType.otLavorazione;
                csiCronoprogramma obj = (csiCronoprogramma)component.getObject ((int)csiObjectType.otCronoprogramma, 1);
				// Sets the title and the "PROGETTO" link, calls the four init steps in this order,
				// and then switches the view to edit that same object. If no Cronoprogramma with
				// ID 1 exists, nothing is shown but true is still returned.
				if (obj != null)
				{
					obj.Titolo = "LAVORAZIONI DI PROGETTO";
					obj.Link = "PROGETTO";
					obj.initDate ();
					obj.initL ();
					obj.initH ();
					obj.inith ();
					csiActionCommand action_cmd = new csiActionCommand (component, this);
					action_cmd.cmd = (int)csiActionCode.actEditData;
					action_cmd.ot_type = (int)csiObjectType.otCronoprogramma;
					action_cmd.objID = 1;
					action_cmd.title = "Cronoprogramma";
					component.switchCommand (action_cmd);
				}
				return true;
			}
			return base.ExecuteAction (sender, action, param1, param2, param3);
		}
		/// <summary>
		/// Rolls up the "PROGETTO" work items into the earliest start, the latest end and the
		/// summed cost. With no such items, nothing changes and refresh is not called.
		/// </summary>
		public void update ()
		{
			csiObject[] laws = component.getObjects ((int)csiObjectType.otLavorazione, "Link", "PROGETTO");
			if (laws != null && laws.Length > 0)
			{
				// Seeds start and end from the first item so the min/max loop has real values to
				// compare against, rather than a default DateTime.
				csiLavorazione law = (csiLavorazione) laws [0];
				System.DateTime start = law.DataInizio;
				System.DateTime end = law.DataFine;
				double importo = 0;
				foreach (csiObject ob in laws)
				{
					law = (csiLavorazione) ob;
					if (law.DataInizio < start)
						start = law.DataInizio;
					if (law.DataFine > end)
						end = law.DataFine;
					importo += law.Costo;
				}
				Importo = importo;
				DataInizio = start;
				// Counts calendar days, weekends included. Items running from day 0 to day 10 give
				// Durata 10, while the day count of an item from generaLavorazioni covers working
				// days only.
				Durata = (end - start).Days;
				refresh ();
			}
		}

		/// <summary>
		/// Column 0 holds the work name and column 1 the cost as text. Both columns are untyped, so
		/// generaLavorazioni converts the cost itself.
		/// </summary>
		public static System.Data.DataTable createData()
		{
			System.Data.DataTable data = new System.Data.DataTable();
			data.TableName = "Genera";
			data.Columns.Clear();
			data.Columns.Add(new System.Data.DataColumn("Lavorazione"));
			data.Columns.Add(new System.Data.DataColumn("Costo"));
			return data;
		}
		/// <summary>
		/// Converts a cost into a number of working days. Without a csiCalcUominiGiorno object
		/// it uses cost/500, so 5000 gives 10 days.
		/// </summary>
		double funcDurata (double costo)
		{
			csiCalcUominiGiorno calc = (csiCalcUominiGiorno) component.getObject((int)csiObjectType.otCalcUominiGiorno, 1);
			if (calc == null)
				return costo / 500;
			return calc.calcDurata (costo);
		}
		/// <summary>
		/// Expects _data to exist already, as ExecuteAction ensures before calling it. It replaces
		/// every "PROGETTO" item with one item per table row, placed back to back from DataInizio.
		/// </summary>
		public void generaLavorazioni()
		{
			// Installs this instance's funcDurata as the shared static duration function, so later
			// calls through csiWp.fDurata use this component's calculator.
			csiWp.fDurata = new funcD2D (funcDurata);
			System.DateTime start = DataInizio;
			// Existing "PROGETTO" items are removed first, so running the generation twice does
			// not duplicate them.
			component.clearData ((int)csiObjectType.otLavorazione, "LINK", "PROGETTO");
			System.DateTime end;
			// Codes are the 1-based row numbers as text, "1", "2", ..., in table order.
			for (int i = 1; i <= _data.Rows.Count; i++)
			{
				System.Data.DataRow r = _data.Rows [i - 1];
				string Lav = (string)r[0];
				double Costo = System.Convert.ToDouble ((string) r[1]);
				// Rounds the duration to whole working days. For example, 1500 with no calculator
				// gives 3.
				int n = (int) System.Math.Round (csiWp.fDurata(Costo));
				// The start day counts as day 1 whatever weekday it is, and only later
				// Monday–Friday days raise k. From a Monday with n = 3: Tuesday k = 2, Wednesday k
				// = 3, so the item ends Wednesday. When n is 0 or 1 the item starts and ends on
				// the same day.
				end = start;
				int k = 1;
				while (k < n)
				{
					end = end.AddDays (1);
					if (end.DayOfWeek != System.DayOfWeek.Saturday && end.DayOfWeek != System.DayOfWeek.Sunday)
						k++;
				}
				csiLavorazione.add (component, i.ToString(), Lav, "Lavori di " + Lav, start, end, Costo);
				// The next item starts the calendar day after this one ends, which can be a
				// Saturday or Sunday.
				start = end.AddDays (1);
			}
		}

		[Description ("Titolo")]
		[Category (catGenerale)]
		public string Titolo
		{
			get { return getVarS ("Titolo"); }
			set { setVar ("Titolo", value); }
		}

		[Editor(typeof (edsTextEditor), typeof (UITypeEditor))]
		[TypeConverter(typeof (edsMultilineStringConverter))]
		[Description ("Descrizione")]
		[Category (catGenerale)]
		public string Descrizione
		{
			get { return getVarS ("Descrizione"); }
			set { setVar ("Descrizione", value); }
		}

		[Editor(typeof (csiDateTimeEditor),typeof (System.Drawing.Design.UITypeEditor))]
		[DisplayName ("Data di inizio")]
		[Description ("Data di inizio")]
		[Category (catGenerale)]
		public System.DateTime DataInizio
		{
			get { return getVarDateTime ("DataInizio"); }
			set { setVar ("DataInizio", value); }
		}

		[Editor(typeof (edsFindObjectEditor),typeof (UITypeEditor))]
		[Description ("Committente")]
		[Category (catGenerale)]
		public csiAnagrafica Committente
		{
			get { return (csiAnagrafica) component.getObject((int)csiObjectType.otAnagrafica, "Nominativo", getVarS("Committente")); }
			set { setVar ("Committente", value); }
		}

		[Editor(typeof (edsFindObjectEditor),typeof (UITypeEditor))]
		[DisplayName ("Responsabile dei lavori")]
		[Description ("Responsabile dei lavori")]
		[Category (catGenerale)]
		public csiAnagrafica ResponsabileLavori
		{
			get { return (csiAnagrafica) component.getObject((int)csiObjectType.otAnagrafica,  "Nominativo", getVarS("ResponsabileLavori")); }
			set { setVar ("ResponsabileLavori", value); }
		}

		/// <summary>
		/// Filled by update from the sum of the items' Costo, but it can also be edited directly.
		/// </summary>
		[Description ("Importo lavori")]
		[Category (catGenerale)]
		public double Importo
		{
			get { return getVarD("Importo"); }
			set { setVar ("Importo", value); }
		}
		/// <summary>
		/// Calendar-day span written by update.
		/// </summary>
		[DisplayName ("Durata dei lavori")]
		[Description ("Durata dei lavori in giorni")]
		[Category (catGenerale)]
		public int Durata
		{
			get { return getVarI("Durata"); }
			set { setVar ("Durata", value); }
		}

		[DisplayName ("Uomini-giorno")]
		[Description ("Uomini giorno")]
		[Category (catGenerale)]
		public int UG
		{
			get { return getVarI ("UG"); }
			set { setVar ("UG", value); }
		}
	}	
	/// <summary>
	/// One worker's hours on one day, with unit costs copied from the worker record. Each insertion
	/// outside loading is reported to csiCantiere.
	/// </summary>
	public class csiRegistrazioneAddettoCantiere : csiObject
	{
		const string catGenerale  = "A) Generale";

		public csiRegistrazioneAddettoCantiere (csiComponent component) : base (component, 0)
		{
		}

        public csiRegistrazioneAddettoCantiere (csiComponent component, int index) : base (component, index)
        {
            init ();
        }

        public csiRegistrazioneAddettoCantiere (csiComponent component, int index, bool bInit) : base (component, index)
        {
            if (bInit)
                init ();
		}

		public override void setDefault ()
		{
			base.setDefault ();
			// New entries default to 8 ordinary hours; add overwrites this right after calling
			// setDefault.
			hOrd = 8;
		}

		public override void init ()
		{
			base.init ();
		}

		public override string objectName ()
		{
			return "RegistrazioneAddettoCantiere";
		}

		public override int csiType()
		{
			return (int)csiObjectType.otRegistrazioneAddettoCantiere;
		}

		public override int getIcon (int mode)
		{
			return 478;
		}

		/// <summary>
		/// Only insertion is blocked when no worker code is set; other modes always pass.
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			if (mode == csiObject.checkMode.insert && Addetto.Equals(""))
				return csiCheck.getFalse("Addetto non assegnato");
			return csiCheck.getTrue();
		}

		/// <summary>
		/// Picking a worker also copies its ordinary and overtime unit costs. Cancelling keeps the
		/// previous value here, unlike the equipment log.
		/// </summary>
		public override string find (object sender, string varname, string value)
		{
			if (varname.Equals("Addetto"))
			{
				csiAddetto obj = (csiAddetto) csiActionCommand.SelectByListEditor (component, this, "Seleziona da lista", (int)csiObjectType.otAddetto, "", true);
				if (obj != null)
				{
					cOrd = obj.CostoOrd;
					cStr = obj.CostoStr;
					return obj.Codice;
				}
				return value;
			}
			else if (varname.Equals("Lavorazione"))
			{
				// Offers "PROGETTO" items when at least one exists, otherwise site ("CANTIERE")
				// items.
				string flt = "Link='CANTIERE'";
				if (component.getDataCount ((int)csiObjectType.otLavorazione, "Link", "PROGETTO") > 0)
					flt = "Link='PROGETTO'";
				csiActivity obj = (csiActivity) csiActionCommand.SelectByListEditor (component, this, "Seleziona da lista", (int)csiObjectType.otLavorazione, flt, true);
				if (obj != null)
					return obj.Codice;
				return value;
			}
			return value;
		}
		/// <summary>
		/// createDataRow must come before setDefault and the setters so there is a row to write
		/// into. The object becomes part of the component only at addNewObject.
		/// </summary>
		public static csiRegistrazioneAddettoCantiere add (csiComponent component, System.DateTime data, string Codice, double hOrd, double cOrd, double hStr, double cStr, double hAss)
		{
			csiRegistrazioneAddettoCantiere obj = new csiRegistrazioneAddettoCantiere (component, 0);
			obj.createDataRow ();
			obj.setDefault ();
			obj.Data = data;
			obj.Addetto = Codice;
			obj.hOrd = hOrd;
			obj.cOrd = cOrd;
			obj.hStr = hStr;
			obj.cStr = cStr;
			obj.hAss = hAss;
			component.addNewObject (obj);
			return obj;
		}
		/// <summary>
		/// Skipped while loading so stored entries are not reported again. Any other insert sends a
		/// Rapporto with this one worker, their ordinary hours and the work item.
		/// </summary>
		public override void onAfterInsert(string mode)
		{
			if (!mode.Equals("loading"))
			{
				// An empty work item is replaced by the placeholder before reporting, so the
				// report always names one.
				if (Lavorazione.Equals(""))
					Lavorazione = "(non assegnato)";
				Cantiere.Rapporto rapporto = new Cantiere.Rapporto ();
				rapporto.Data = Data;
				rapporto.addetti.Add(new Cantiere.Addetto(Addetto, hOrd, Lavorazione));
				csiCantiere.setWbsResourceFromRapporto (component, rapporto);
			}
		}
		public csiAddetto getAddetto (string Nome)
		{
			return (csiAddetto)component.getObject((int)csiObjectType.otAddetto, "Codice", Nome);
		}
		/// <summary>
		/// Expects exactly three values: date, worker code and ordinary hours; any other count
		/// returns false with nothing changed.
		/// </summary>
		public override bool setData (string[] parameters)
		{
			if (parameters.Length == 3)
			{
				// Data is assigned before the worker lookup, so it stays changed even when the
				// code is unknown and false is returned.
				Data = System.Convert.ToDateTime(parameters[0]);
				csiAddetto obj = getAddetto (parameters [1]);
				if (obj != null)
				{
					cOrd = obj.CostoOrd;
					cStr = obj.CostoStr;
					Addetto = obj.Codice;
				}
				else
					return false;
				// The hours text must be a whole number within Int16 range, such as "8". Text like
				// "7.5" makes Convert.ToInt16 throw.
				hOrd = System.Convert.ToInt16(parameters [2]);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Ordinary plus overtime cost, leaving absence hours out. For example, 8 h at 20 plus 2 h
		/// at 30 gives 220.
		/// </summary>
		public double getCosto ()
		{
			return hOrd * cOrd + hStr * cStr;
		}
		/// <summary>
		/// Returns null when there are no entries. Otherwise it gives one (day offset from start,
		/// cost) pair per distinct day, in the order each day first appears in the entries, not
		/// sorted.
		/// </summary>
		public static System.ValueTuple<int, double>[] getCosti (csiComponent component, bool bProgressivo, System.DateTime start)
		{
			csiObject[] objs = component.getObjects ((int)csiObjectType.otRegistrazioneAddettoCantiere);
			if (objs == null || objs.Length == 0)
				return null;
			System.ValueTuple<int, double>[] results = new System.ValueTuple<int, double>[objs.Length];
			double totale = 0;
			for (int i = 1; i <= objs.Length; i++)
			{
				csiRegistrazioneAddettoCantiere ob = (csiRegistrazioneAddettoCantiere)objs [i - 1];
				// TimeSpan.Days truncates, and entries dated before start give negative offsets.
				results [i - 1].Item1 = (ob.Data - start).Days;
				totale = ob.getCosto ();
				results [i - 1].Item2 = totale;
			}
			// GroupBy keeps the first occurrence of each day in source order, and its cost is
			// overwritten by the summing loop below.
			System.ValueTuple<int, double>[] results1 = results.GroupBy(x => x.Item1).Select(g => g.First()).ToArray();
			for (int i = 1; i <= results1.Length; i++)
			{
				// sommatoria
				double costo = 0;
				for (int j = 1; j <= results.Length; j++)
				{
					if (results [j - 1].Item1 == results1 [i - 1].Item1)
						costo += results [j - 1].Item2;
				}
				results1 [i - 1].Item2 = costo;
			}
			// The loop runs from the last element down, so each element still holds its own daily
			// value when later ones add it in. Daily 10, 20, 30 become 10, 30, 60.
			if (bProgressivo)
			{
				// progressivo
				for (int i = results1.Length; i > 1; i--)
				{
					for (int j = 1; j < i; j++)
						results1 [i - 1].Item2 += results1 [j - 1].Item2;
				}
			}
			return results1;
		}

		[Editor(typeof (csiDateTimeEditor),typeof (System.Drawing.Design.UITypeEditor))]
		[Description ("Data")]
		[Category (catGenerale)]
		public System.DateTime Data
		{
			get { return getVarDateTime ("Data"); }
			set { setVar ("Data", value); }
		}

		[Editor(typeof (edsFindObjectEditor),typeof (UITypeEditor))]
		[Description ("Addetto")]
		[Category (catGenerale)]
		public string Addetto
		{
			get { return getVarS ("Addetto"); }
			set { setVar ("Addetto", value); }
		}

		[DisplayName ("Ore ordinarie")]
		[Description ("Numero di ore ordinarie")]
		[Category (catGenerale)]
		public double hOrd
		{
			get { return getVarD ("hOrd"); }
			set { setVar ("hOrd", value); }
		}
		[DisplayName ("costo unitario ore ordinarie")]
		[Description ("Costo unitario")]
		[Category (catGenerale)]
		public double cOrd
		{
			get { return getVarD ("cOrd"); }
			set { setVar ("cOrd", value); }
		}

		[DisplayName ("Ore di assenza")]
		[Description ("Numero di ore di assenza")]
		[Category (catGenerale)]
		public double hAss
		{
			get { return getVarD ("hAss"); }
			set { setVar ("hAss", value); }
		}

		[DisplayName ("Ore straordinarie")]
		[Description ("Numero di ore di straordinario")]
		[Category (catGenerale)]
		public double hStr
		{
			get { return getVarD ("hStr"); }
			set { setVar ("hStr", value); }
		}
		[DisplayName ("costo unitario ore straordinarie")]
		[Description ("Costo unitario")]
		[Category (catGenerale)]
		public double cStr
		{
			get { return getVarD ("cStr"); }
			set { setVar ("cStr", value); }
		}



		/// <summary>
		/// Computed on every read and stored through setVarD, and the getter returns what setVarD
		/// gives back.
		/// </summary>
		[DisplayName ("costo totale ore ordinarie")]
		[Description ("Costo unitario")]
		[Category (catGenerale)]
		public double costoOrd
		{
			get
			{
				double res = hOrd * cOrd;
				return setVarD ("costoOrd", res);
			}
		}
		[DisplayName ("costo totale ore straordinarie")]
		[Description ("Costo unitario")]
		[Category (catGenerale)]
		public double costoStr
		{
			get
			{
				double res = hStr * cStr;
				return setVarD ("costoStr", res);
			}
		}

		[Editor(typeof (edsFindObjectEditor),typeof (UITypeEditor))]
		[Description ("Lavorazione")]
		[Category (catGenerale)]
		public string Lavorazione
		{
			get { return getVarS ("Lavorazione"); }
			set { setVar ("Lavorazione", value); }
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			if (base.ExecuteAction (sender, action, param1, param2, param3))
				return true;
			return false;
		}
	}
	/// <summary>
	/// One equipment usage on one day, with quantity and unit cost, reported to csiCantiere on
	/// insertion just like the worker log.
	/// </summary>
	public class csiRegistrazioneAttrezzaturaCantiere : csiObject
	{
		const string catGenerale  = "A) Generale";

		public csiRegistrazioneAttrezzaturaCantiere (csiComponent component) : base (component, 0)
		{
		}

        public csiRegistrazioneAttrezzaturaCantiere (csiComponent component, int index) : base (component, index)
        {
            init ();
        }

        public csiRegistrazioneAttrezzaturaCantiere (csiComponent component, int index, bool bInit) : base (component, index)
        {
            if (bInit)
                init ();
		}

		public override void setDefault ()
		{
			base.setDefault ();
		}

		public override void init ()
		{
			base.init ();
		}

		public override string objectName ()
		{
			return "RegistrazioneAttrezzaturaCantiere";
		}

		public override int csiType()
		{
			return (int)csiObjectType.otRegistrazioneAttrezzaturaCantiere;
		}

		public override int getIcon (int mode)
		{
			return 478;
		}

		/// <summary>
		/// Only insertion is blocked when no equipment code is set.
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			if (mode == csiObject.checkMode.insert && Attrezzatura.Equals(""))
				return csiCheck.getFalse("Attrezzatura non assegnata");
			return csiCheck.getTrue();
		}
		/// <summary>
		/// For equipment, work items and suppliers, cancelling the picker returns "" and clears the
		/// field. Unknown variables keep their value.
		/// </summary>
		public override string find (object sender, string varname, string value)
		{
			if (varname.Equals("Attrezzatura"))
			{
				csiAttrezzatura obj = (csiAttrezzatura) csiActionCommand.SelectByListEditor (component, this, "Seleziona da lista", (int)csiObjectType.otAttrezzatura, "", true);
				return (obj != null) ? obj.Codice : "";
			}
			else if (varname.Equals("Lavorazione"))
			{
				// Same choice of filter as the worker log: "PROGETTO" items when any exist,
				// otherwise "CANTIERE".
				string flt = "Link='CANTIERE'";
				int n = component.getDataCount ((int)csiObjectType.otLavorazione, "Link", "PROGETTO");
				if (n > 0)
					flt = "Link='PROGETTO'";
				csiLavorazione obj = (csiLavorazione) csiActionCommand.SelectByListEditor (component, this, "Seleziona da lista", (int)csiObjectType.otLavorazione, flt, true);
				return (obj != null) ? obj.Codice : "";
			}
			else if (varname.Equals("Fornitore"))
			{
				csiFornitore obj = (csiFornitore) csiActionCommand.SelectByListEditor (component, this, "Seleziona da lista", (int)csiObjectType.otFornitore, "", true);
				if (obj != null)
				{
					return obj.Codice;
				}
				return "";
			}
			return value;
		}
		/// <summary>
		/// The Costo calculator button proposes the current equipment's cost and keeps the given
		/// value when no equipment is found.
		/// </summary>
		public override double calc(object sender, string varname, double value)
		{
			if (varname.Equals("Costo"))
			{
				csiAttrezzatura attr = getAttrezzatura(Attrezzatura);
				if (attr != null)
					return attr.Costo;
				return value;
			}
			return value;
		}
		/// <summary>
		/// Expects exactly three values: date, equipment code and quantity. Data is set before the
		/// lookup, and an unknown code returns false.
		/// </summary>
		public override bool setData (string[] parameters)
		{
			if (parameters.Length == 3)
			{
				Data = System.Convert.ToDateTime(parameters[0]);
				csiAttrezzatura obj = getAttrezzatura (parameters [1]);
				if (obj != null)
				{
					Costo = obj.Costo;
					Attrezzatura = obj.Codice;
				}
				else
					return false;
				// Quantity is parsed through the component's own converter rather than Convert.
				Qta = component.convertToDouble (parameters [2]);
				return true;
			}
			return false;
		}
		/// <summary>
		/// "" and "0" are treated as no equipment and return null without a lookup.
		/// </summary>
		public csiAttrezzatura getAttrezzatura (string Nome)
		{
			if (Nome.Equals("") || Nome.Equals("0"))
				return null;
			return (csiAttrezzatura)component.getObject((int)csiObjectType.otAttrezzatura, "Codice", Nome);
		}

		/// <summary>
		/// Maps the equipment's Classificazione to a type in the "Attrezzature" group, or null when
		/// there is no equipment.
		/// </summary>
		public csiTipo getTipo()
		{
			csiAttrezzatura obj = getAttrezzatura(Attrezzatura);
			if (obj == null)
				return null;
			return component.getTipo("Attrezzature", obj.Classificazione);
		}
		/// <summary>
		/// Same day grouping and optional running total as the worker version, but each entry's
		/// cost is CostoTot, which is Costo × Qta.
		/// </summary>
		public static System.ValueTuple<int, double>[] getCosti (csiComponent component, bool bProgressivo, System.DateTime start)
		{
			csiObject[] objs = component.getObjects ((int)csiObjectType.otRegistrazioneAttrezzaturaCantiere);
			if (objs == null || objs.Length == 0)
				return null;
			System.ValueTuple<int, double>[] results = new System.ValueTuple<int, double>[objs.Length];
			double totale = 0;
			for (int i = 1; i <= objs.Length; i++)
			{
				csiRegistrazioneAttrezzaturaCantiere ob = (csiRegistrazioneAttrezzaturaCantiere)objs [i - 1];
				results [i - 1].Item1 = (ob.Data - start).Days;
				totale = ob.CostoTot;
				results [i - 1].Item2 = totale;
			}
			System.ValueTuple<int, double>[] results1 = results.GroupBy(x => x.Item1).Select(g => g.First()).ToArray();
			for (int i = 1; i <= results1.Length; i++)
			{
				// sommatoria
				double costo = 0;
				for (int j = 1; j <= results.Length; j++)
				{
					if (results [j - 1].Item1 == results1 [i - 1].Item1)
						costo += results [j - 1].Item2;
				}
				results1 [i - 1].Item2 = costo;
			}
			if (bProgressivo)
			{
				// progressivo
				for (int i = results1.Length; i > 1; i--)
				{
					for (int j = 1; j < i; j++)
						results1 [i - 1].Item2 += results1 [j - 1].Item2;
				}
			}
			return results1;
		}
		/// <summary>
		/// Sends a Rapporto with this equipment, its quantity and the work item, using the
		/// placeholder when the work item is empty.
		/// </summary>
		public override void onAfterInsert(string mode)
		{
			if (!mode.Equals("loading"))
			{
				if (Lavorazione.Equals(""))
					Lavorazione = "(non assegnato)";
				Cantiere.Rapporto rapporto = new Cantiere.Rapporto ();
				rapporto.Data = Data;
				rapporto.attrezzature.Add(new Cantiere.Attrezzatura(Attrezzatura, Qta, Lavorazione));
				csiCantiere.setWbsResourceFromRapporto (component, rapporto);
			}
		}

		/// <summary>
		/// Same order as the worker add: createDataRow, then setDefault, then the fields, then
		/// addNewObject. Setting Attrezzatura can change Costo, but the Costo assignment after it
		/// wins.
		/// </summary>
		public static csiRegistrazioneAttrezzaturaCantiere add (csiComponent component, System.DateTime data, string Codice, double qta, double costo)
		{
			csiRegistrazioneAttrezzaturaCantiere obj = new csiRegistrazioneAttrezzaturaCantiere (component, 0);
			obj.createDataRow ();
			obj.setDefault ();
			obj.Data = data;
			obj.Attrezzatura = Codice;
			obj.Qta = qta;
			obj.Costo = costo;
			component.addNewObject (obj);
			return obj;
		}

		[Editor(typeof (csiDateTimeEditor),typeof (System.Drawing.Design.UITypeEditor))]
		[Description ("Data")]
		[Category (catGenerale)]
		public System.DateTime Data
		{
			get { return getVarDateTime ("Data"); }
			set { setVar ("Data", value); }
		}

		[Editor(typeof (edsFindObjectEditor),typeof (UITypeEditor))]
		[Description ("Attrezzatura")]
		[Category (catGenerale)]
		public string Attrezzatura
		{
			get { return getVarS ("Attrezzatura"); }
			set
			{
				// The old code is read before writing so the cost lookup runs only when the code
				// really changes.
				string prev = getVarS("Attrezzatura");
				setVar ("Attrezzatura", value);
				// When the typology lookup returns a record, its cost replaces Costo; otherwise
				// Costo stays as it was.
				if (!value.Equals(prev))
				{
					csiTipologia tipologia = getTipologia();
					if (tipologia != null)
						Costo = tipologia.Costo;
				}
			}
		}
		[Description ("Unità di misura")]
		[Category (catGenerale)]
		public string Udm
		{
			// Derived from the current equipment and stored on each read, and empty when there is
			// no equipment.
			get
			{
				csiAttrezzatura obj = getAttrezzatura (Attrezzatura);
				if (obj != null)
					return setVarS ("Udm", obj.Udm);
				return setVarS ("Udm", "");
			}
		}

		[Description ("Quantità utilizzata")]
		[Category (catGenerale)]
		public double Qta
		{
			get { return getVarD ("Qta"); }
			set { setVar ("Qta", value); }
		}
		[Editor(typeof (edsCalcObjectEditor), typeof (UITypeEditor))]
		[Description ("Costo applicato per la quantità utilizzata")]
		[Category (catGenerale)]
		public double Costo
		{
			get { return getVarD ("Costo"); }
			set { setVar ("Costo", value); }
		}

		[DisplayName ("Costo totale")]
		[Description ("Costo totale")]
		[Category (catGenerale)]
		public double CostoTot
		{
			// Stored and returned on each read. For example, Costo 45 with Qta 3 gives 135.
			get { return setVarD ("CostoTot", Costo * Qta); }
		}

		[Editor(typeof (edsFindObjectEditor),typeof (UITypeEditor))]
		[Description ("Lavorazione")]
		[Category (catGenerale)]
		public string Lavorazione
		{
			get { return getVarS ("Lavorazione"); }
			set { setVar ("Lavorazione", value); }
		}

		[Editor(typeof (edsFindObjectEditor),typeof (UITypeEditor))]
		[Description ("Fornitore")]
		[Category (catGenerale)]
		public string Fornitore
		{
			get { return getVarS ("Fornitore"); }
			set { setVar ("Fornitore", value); }
		}
	}
}
