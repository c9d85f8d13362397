/*
 * Models a construction site record. It keeps site data and summary totals in named variables,
 * builds the commands offered for the site and answers them, and imports daily report files. Each
 * report goes first through makeRegistrazioniFromRapporto, which books worker, material,
 * equipment, revenue, stock-movement and piecework entries. It then goes through
 * setWbsResourceFromRapporto, which uses getLav to find or create the work item linked to
 * "CANTIERE" and attaches cost lines to it. The static getCosti and getDiffRicaviCosti merge
 * per-key cost and revenue series for getChartData, and recalc fills the read-only summary from
 * component statistics. getExt() drives behaviour: "impresa" enables recalc, while "cantiere"
 * shows the summary and adds extra commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
	public class csiCantiere : csiObject, IEdsResourceContainer, IEdsLocation
	{
		/// <summary>
		/// The letter prefixes make the property grid, which sorts categories by name, show them in
		/// A, B, C, R order.
		/// </summary>
		private const string catGenerale = "A) Generale";
		private const string catUbicazione = "B) Ubicazione";
		private const string catRuoli = "C) Ruoli";
		private const string catRiepilogo = "R) Riepilogo";
		#region costruttory
		/// <summary>
		/// Unlike the other constructors, this one uses index 0 and never calls init, so the
		/// association types are not registered through it.
		/// </summary>
		public csiCantiere(csiComponent component) : base(component, 0) {
		}
		public csiCantiere(csiComponent component, int index) : base(component, index) {
			init();
		}
		/// <summary>
		/// Runs init only when bInit is true; the two-argument index overload always runs it.
		/// </summary>
		public csiCantiere(csiComponent component, int index, bool bInit) : base(component, index) {
			if (bInit) {
				init();
			}
		}
		#endregion
		public override void setDefault() {
			base.setDefault();
			// New records get the next free Codice from the component, built from the "CANT" base,
			// so getCheck's blank-code test passes on insert.
			this.Codice = component.getNextName(csiType(), "Codice", "CANT");
		}
		public override void init() {
			base.init();
			// Registers the three association types that setWbsResourceFromRapporto later uses to
			// link workers, materials and equipment to their cost lines.
			component.addTipoAssociazione("AddettoInLavorazione", "Addetto partecipa alla lavorazione", "Addetto", "ActivityCost");
			component.addTipoAssociazione("MaterialeInLavorazione", "Materiale partecipa alla lavorazione", "Materiale", "ActivityCost");
			component.addTipoAssociazione("AttrezzaturaInLavorazione", "Attrezzatura partecipa alla lavorazione", "Attrezzatura", "ActivityCost");
		}
		public override string objectName() {
			return "Cantiere";
		}
		public override string objectListName() {
			return "Cantieri";
		}
		/// <summary>
		/// This fixed type number is also used as ot_type by several commands built in getCommands.
		/// </summary>
		public override int csiType() {
			return 3108;
		}
		/// <summary>
		/// The same icon is returned whatever the mode.
		/// </summary>
		public override int getIcon(int mode) {
			return 387;
		}

		public override bool isSingle() {
			return true;
		}

		/// <summary>
		/// Only insertion requires a non-empty Codice; every other mode passes unconditionally.
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode) {
			if ((mode == csiObject.checkMode.insert) && (Codice.Equals(""))) {
				return csiCheck.getFalse("Codice non assegnato");
			}
			return csiCheck.getTrue();
		}
		/// <summary>
		/// Both role fields hold a person's name, so a name lookup resolves to the registry record
		/// with that Nominativo; other fields fall back to the base class.
		/// </summary>
		public override object getObjectByName(string varname, string name) {
			if (varname.Equals("DirettoreCantiere") || varname.Equals("CapoCantiere")) {
				return csiAnagrafica.getAnagraficaByNominativo(component, name);
			}
			return base.getObjectByName(varname, name);
		}
		/// <summary>
		/// For the two role fields this opens a selection list and returns the chosen Nominativo,
		/// or "" if nothing is chosen. Any other field returns the typed value unchanged.
		/// </summary>
		public override string find(object sender, string varname, string value) {
			if (varname.Equals("DirettoreCantiere") || varname.Equals("CapoCantiere")) {
				if (this.getExt() != "pos") {
					csiAnagrafica a = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", 100, "", true, component.getCmpArchivio("anagrafica"), false);
					if (a != null) {
						return a.Nominativo;
					}
				} else {
					// Under the "pos" extension the choice comes from the workers list rather than
					// the registry.
					csiAddetto a = (csiAddetto)csiActionCommand.SelectByListEditor(this.component, this, "Seleziona da lista", 363, "", true);
					if (a != null) {
						return a.Nominativo;
					}
				}
				return "";
			} else {
				return value;
			}
		}
		/// <summary>
		/// Fills the summary variables only for the "impresa" extension; other extensions leave
		/// them untouched, and the method still returns true.
		/// </summary>
		public override bool recalc(string name) {
			if (getExt().Equals("impresa")) {

				// The result is read as a count in d[0] and a total in d[1]; a null result leaves
				// the previously stored values in place.
				double[] d = component.getStatisticData2(310, "Costo", "Link", "CANTIERE");
				if (d != null) {
					this.setVarI("Lavorazioni", (int)d[0]);
					this.setVarD("Costi", d[1]);
				}
				// Counts each worker name once, so a worker who appears in several registrations
				// adds only 1 to Addetti.
				List<string> lista = component.fillStringList(null, 365, "Addetto", false).ToList().Distinct().ToList();
				if (lista!=null) {
					this.setVarI("Addetti", lista.Count);
				}

				// Revenue and its payments use the same statistic, split by the Tipo field; only
				// the total in d[1] is kept.
				d = component.getStatisticData2(643, "Importo", "Tipo", "fatturazione");
				if (d != null) {
					this.setVarD("Ricavi", d[1]);
				}

				d = component.getStatisticData2(643, "Importo", "Tipo", "pagamento");
				if (d != null) {
					this.setVarD("PagamentoRicavi", d[1]);
				}

				d = component.getStatisticData2(397, "Importo");
				if (d != null) {
					this.setVarD("PagamentoCosti", d[1]);
				}
				// This runs last so it uses the Ricavi and Costi just stored: Ricavi 12000 and
				// Costi 9500 give 2500. If either query returned null, the earlier stored value is
				// used instead.
				this.setVarD("DiffRicaviCosti", this.Ricavi - this.Costi);
			}
			return true;
		}
		public override void setPrintObjectOption(int mode, csiPrintDocument print) {
			// Restricts the printed work items to those linked to "CANTIERE".
			print.addFilter(310, "Link='CANTIERE'");
		}
		public override string[] getHideProperties() {
			List<string> a = new List<string>(base.getHideProperties());
			// Outside the "cantiere" extension, the code and every summary figure are hidden.
			if (!getExt().Equals("cantiere")) {
				a.AddRange(new string[] { "Codice", "Lavorazioni", "Addetti", "Costi", "PagamentoCosti", "Ricavi", "PagamentoRicavi", "DiffRicaviCosti" });
			}
			return a.ToArray();
		}
		/// <summary>
		/// Commands are keyed by title, so Dictionary.Add throws if a title is already present.
		/// Several commands use a.Count + 1 as cmd, so their number depends on how many commands
		/// came before, including those from the base class. ExecuteAction maps actions back to
		/// titles through getCommandKey instead of relying on fixed numbers.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands() {
			Dictionary<string, csiActionCommand> a = base.getCommands();
			if (Object.Equals(a, null)) {
				a = new System.Collections.Generic.Dictionary<string, csiActionCommand>();
			}
			csiActionCommand c = new csiActionCommand(this.component, this);
			c.cmd = 6;
			c.ot_type = csiType();
			c.objID = ID;
			c.title = "Proprietà";
			c.icon = 14;
			c.bCADView = true;
			c.bDataListView = true;
			c.bGISView = true;
			a.Add(c.title, c);
			// Targets object 1 of type 359, the same plan that ExecuteAction fetches and prepares
			// under this title.
			c = new csiActionCommand(this.component, this);
			c.cmd = a.Count + 1;
			c.bSend2obj = true;
			c.ot_type = 359;
			c.objID = 1;
			c.icon = 1318;
			c.title = "Cronoprogramma";
			c.bDataEditView = true;
			c.bDataTreeView = false;
			a.Add(c.title, c);
			// Report loading, charts, the comparison and the P.O.S. entry are offered only for the
			// "cantiere" extension.
			if (this.getExt().Equals("cantiere")) {
				c = new csiActionCommand(this.component, this);
				c.bSend2obj = true;
				c.cmd = a.Count + 1;
				c.icon = 347;
				c.ot_type = csiType();
				c.title = "Carica rapporti";
				c.bDataEditView = true;
				a.Add(c.title, c);
				c = new csiActionCommand(this.component, this);
				c.cmd = 12;
				c.ot_type = csiType();
				c.objID = ID;
				c.title = "Grafici";
				c.icon = 250;
				c.bDataEditView = true;
				c.bDataTreeView = false;
				a.Add(c.title, c);
				c = new csiActionCommand(this.component, this);
				c.cmd = a.Count + 1;
				c.bSend2obj = true;
				c.icon = 267;
				c.title = "Raffronto";
				c.bDataEditView = true;
				c.bDataTreeView = false;
				a.Add(c.title, c);
				c = new csiActionCommand(this.component, this);
				c.cmd = 6;
				c.ot_type = 5044;
				c.objID = 0;
				c.title = "P.O.S.";
				c.icon = 264;
				c.bDataEditView = true;
				a.Add(c.title, c);
			}
			// Reset is offered under every extension.
			c = new csiActionCommand(this.component, this);
			c.cmd = a.Count + 1;
			c.bSend2obj = true;
			c.icon = 267;
			c.title = "Reset";
			c.bDataTreeView = false;
			a.Add(c.title, c);
			return a;
		}
		/// <summary>
		/// Turns the action number into a command title and dispatches on the title; titles not
		/// handled here go to the base class.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
			string key = component.getCommandKey(getCommands(), action);
			if (key.StartsWith("Carica rapporti")) {
				// A null or empty result means nothing is loaded. Otherwise LoadRapporti runs
				// through CalculateProcess, and it splits the name on ';' to load each path.
				string filename = csiActionCommand.OpenFileDialog(component, this, "Seleziona il file del rapporto", "File rapporto|*.rap", component.getActiveFileName(3), true);
				if ((filename != null) && (!filename.Equals(""))) {
					csiActionCommand a = new csiActionCommand(this.component, sender);
					a.CalculateProcess("Caricamento rapporti", new executeProcess2DelegateS(LoadRapporti), filename);

				}
				return true;
			}
			if (key.Equals("Cronoprogramma")) {
				// ot_type is static and shared by every csiCronoprogramma, so it must be set
				// before the plan is fetched and prepared.
				csiCronoprogramma.ot_type = 310;
				csiCronoprogramma plan = (csiCronoprogramma)component.getObject(359, 1);
				if (plan != null) {
					// Title and link are set before the init calls, so those calls already see the
					// plan bound to "CANTIERE".
					plan.Titolo = "LAVORAZIONI ESEGUITE";
					plan.Link = "CANTIERE";
					plan.initDate();
					plan.initL();
					plan.initH();
					plan.inith();
					csiActionCommand a = new csiActionCommand(component, this);
					a.cmd = 6;
					a.ot_type = 359;
					a.objID = 1;
					a.title = "Cronoprogramma";
					component.switchCommand(a);

				}
				return true;
			}
			if (key.Equals("Raffronto")) {
				// Rebuilds the comparison between the "PROGETTO" and "CANTIERE" work items before
				// switching to the view that lists it.
				csiRaffrontoLavorazione.makeRaffronto(component, "PROGETTO", "CANTIERE");
				csiActionCommand a = new csiActionCommand(component, this);
				a.cmd = 1;
				a.ot_type = 644;
				a.title = "Raffronto Progetto-Esecuzione";
				a.bDataTreeView = false;
				component.switchCommand(a);
				return true;
			}
			if (key.Equals("Reset")) {
				// Nothing is cleared unless the user confirms.
				if (csiActionCommand.ShowQueryYesNo(component, this, "Azzerare tutti i dati del cantiere?")) {
					Reset();
				}
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		/// <summary>
		/// Returns the earliest DataInizio and the latest DataFine across site work items. Both
		/// entries start at DateTime.Now, so the range always includes the present moment, and with
		/// no work items both are now.
		/// </summary>
		public static DateTime[] getDates(csiComponent component) {
			DateTime[] date = new DateTime[] { DateTime.Now, DateTime.Now };
			csiObject[] o = component.getObjects(310, "Link", "CANTIERE");
			if ((o != null) && (o.Length > 0)) {
				for (int i = 1; i <= o.Length; i++) {
					csiLavorazione lav = (csiLavorazione)o[i - 1];
					if (lav.DataInizio < date[0]) {
						date[0] = lav.DataInizio;
					}
					if (lav.DataFine > date[1]) {
						date[1] = lav.DataFine;
					}
				}
			}
			return date;
		}
		public void Reset() {
			// Only work items linked to "CANTIERE" are removed, so project-linked ones survive;
			// every other listed data type is cleared entirely.
			component.clearData(310, "Link", "CANTIERE");
			component.clearData(365);
			component.clearData(366);
			component.clearData(367);
			component.clearData(397);
			component.clearData(399);
			component.clearData(643);
			component.clearData(126);
		}
		/// <summary>
		/// Loads one or more report files separated by ';'. Each file has its own try/catch, so a
		/// failing file adds an error message and the rest still load. Messages are cleared first
		/// and the accumulated component.messages list is returned. The list ends with the number
		/// of work items added, taken from the change in the "CANTIERE" count: 12 before and 15
		/// after gives "Aggiunte 3 lavorazioni".
		/// </summary>
		public List<csiObjectMsgLink> LoadRapporti(string filename) {
			this.component.clearMessages();
			int nlav_before = component.getDataCount(310, "Link", "CANTIERE");
			string[] files = filename.Split(new char[] {';' }, StringSplitOptions.RemoveEmptyEntries);
			if ((filename != null) && (files.Length != 0)) {
				foreach(string file in files) {
					try {
						this.component.addMessage("Caricamento rapporto: " + System.IO.Path.GetFileName(file));
						Cantiere.Rapporto[] rapps = Cantiere.LoadRapporti(file);
						if ((rapps != null) && (rapps.Length != 0)) {
							foreach (var item in rapps) {
								// The order matters. Registrations are booked before
								// setWbsResourceFromRapporto, whose getLav may rewrite each line's
								// Lavorazione to the project title, so the registrations keep the
								// name as written in the report.
								makeRegistrazioniFromRapporto(this.component, item);
								setWbsResourceFromRapporto(this.component, item);
							}
						} else {
							this.component.addMessage("Impossibile caricare il rapporto: " + System.IO.Path.GetFileName(file));
						}
					} catch {
						this.component.addMessage("Errore nel caricamento del rapporto: " + System.IO.Path.GetFileName(file));
					}
				}
			}
			int nlav_after = component.getDataCount(310, "Link", "CANTIERE");
			if (nlav_after > nlav_before) {
				component.addMessage("Aggiunte "+(nlav_after-nlav_before).ToString()+ " lavorazioni");
			}
			return component.messages;
		}
		/// <summary>
		/// Merges worker, material and equipment costs into one list with one summed entry per key,
		/// sorted by key. Any of the three sources may be null, and all three null gives null. The
		/// sources are always fetched non-progressive, so any running total is applied once, to the
		/// merged sums.
		/// </summary>
		public static (int Lav, double Val)[] getCosti(csiComponent component, bool bProgressivo, DateTime start) {
			//ritorna un vettore doppio con tanti elementi quanti giorni hanno generato costi
			//nella seconda colonna è riportato il costo giornaliero
			(int Lav, double Val)[] cManodopera = csiRegistrazioneAddettoCantiere.getCosti(component, false, start);
			(int Lav, double Val)[] cMateriale = csiRegistrazioneMaterialeCantiere.getCosti(component, false, start);
			(int Lav, double Val)[] cAttrezzatura = csiRegistrazioneAttrezzaturaCantiere.getCosti(component, false, start);
			(int Lav, double Val)[] all = null;
			if ((cManodopera != null) && (cMateriale != null) && (cAttrezzatura != null)) {
				all = (cManodopera.Concat(cMateriale)).ToArray().Concat(cAttrezzatura).ToArray();
			} else if ((cManodopera != null) && (cMateriale != null)) {
				all = (cManodopera.Concat(cMateriale)).ToArray();
			} else if ((cManodopera != null) && (cAttrezzatura != null)) {
				all = (cManodopera.Concat(cAttrezzatura)).ToArray();
			} else if ((cMateriale != null) && (cAttrezzatura != null)) {
				all = (cMateriale.Concat(cAttrezzatura)).ToArray();
			} else if (cManodopera != null) {
				all = cManodopera;
			} else if (cMateriale != null) {
				all = cMateriale;
			} else if (cAttrezzatura != null) {
				all = cAttrezzatura;
			}
			if (all == null) {
				return null;
			}
			(int id, double val)[] res = all.Distinct(new MyCompare()).ToArray();
			for (int i = 1; i <= res.Length; i++) {
				double t = 0;
				for (int j = 1; j <= all.Length; j++) {
					if (all[j - 1].Lav == res[i - 1].id) {
						t += all[j - 1].Val;
					}
				}
				res[i - 1].Item2 = t;
			}
			// Tuples sort by key and then by value; keys are unique here, so the result is ordered
			// by key.
			Array.Sort(res);
			if (bProgressivo) {
				// Walking down from the last element means each res[j-1] added still holds its
				// original value. Each entry becomes itself plus all earlier ones, so 10, 20, 30
				// becomes 10, 30, 60.
				for (int i = res.Length; i > 1; i--) {
					for (int j = 1; j < i; j++) {
						res[i - 1].Item2 += res[j - 1].Item2;
					}
				}
			}
			return res;
		}
		/// <summary>
		/// Builds revenue minus cost per key. Costs are negated, merged with revenues and summed
		/// per key as in getCosti, so revenue (5,100) and cost (5,30) give (5,70); a key with only
		/// costs comes out negative. Costs are fetched non-progressive, so the optional running
		/// total applies once, to the net values.
		/// </summary>
		public static (int Lav, double Val)[] getDiffRicaviCosti(csiComponent component, bool bProgressivo, DateTime start) {
			(int Lav, double Val)[] r = csiRegistrazioneRicavoLavoro.getRicavi(component, true, false, start);
			(int Lav, double Val)[] c = getCosti(component, false, start);
			if (c != null) {
				for (int i = 1; i <= c.Length; i++) {
					c[i - 1].Val *= -1;
				}
			}
			(int Lav, double Val)[] all = null;
			if ((r != null) && (c != null)) {
				all = (r.Concat(c)).ToArray();
			} else if (r != null) {
				all = r;
			} else if (c != null) {
				all = c;
			}
			if (all == null) {
				return null;
			}
			(int id, double val)[] res = all.Distinct(new MyCompare()).ToArray();
			for (int i = 1; i <= res.Length; i++) {
				double t = 0;
				for (int j = 1; j <= all.Length; j++) {
					if (all[j - 1].Lav == res[i - 1].id) {
						t += all[j - 1].Val;
					}
				}
				res[i - 1].Item2 = t;
			}
			Array.Sort(res);
			if (bProgressivo) {
				for (int i = res.Length; i > 1; i--) {
					for (int j = 1; j < i; j++) {
						res[i - 1].Item2 += res[j - 1].Item2;
					}
				}
			}
			return res;
		}
		/// <summary>
		/// Equality looks only at the key, Item1. GetHashCode returns the same value for every
		/// tuple, so each pair is compared with Equals and equal keys are always matched.
		/// </summary>
		private class MyCompare : IEqualityComparer<(int id, double val)> {
			public bool Equals(ValueTuple<int, double> x, ValueTuple<int, double> y) {
				if (x.Item1 == y.Item1) {
					return true;
				}
				return false;
			}
			public int GetHashCode(ValueTuple<int, double> codeh) {
				return 0;
			}
		}
		/// <summary>
		/// For the location interface the site reports fixed description text, no coordinates
		/// (null) and its own link.
		/// </summary>
		public string getDescriptionLocation() {
			return "DoveSono?";
		}
		public double[] getLatLonLocation() {
			return null;
		}
		public string getLinkLocation() {
			return this.getLink();
		}
		/// <summary>
		/// Both quantity lookups report 0 for any resource.
		/// </summary>
		public double getQuantity(string link) {
			return 0;
		}
		public double getQuantity(csiTipologia resource) {
			return 0;
		}
		/// <summary>
		/// Books one registration per report line. Workers, materials and equipment are looked up
		/// by a Codice equal to the line's Nome and skipped if missing; their unit costs come from
		/// that master record. Revenues, material movements (keyed "Materiale.&lt;Nome&gt;") and
		/// piecework entries are added without any lookup.
		/// </summary>
		public void makeRegistrazioniFromRapporto(csiComponent component, Cantiere.Rapporto rapp) {
			foreach (var a in rapp.addetti) {
				csiAddetto addetto = (csiAddetto)component.getObject(363, "Codice", a.Nome);
				if (addetto != null) {
					csiRegistrazioneAddettoCantiere credito = csiRegistrazioneAddettoCantiere.add(component, rapp.Data, a.Nome, a.hOrd, addetto.CostoOrd, 0, addetto.CostoStr, 0);
					credito.Lavorazione = a.Lavorazione;
				}
			}
			foreach (var a in rapp.materiali) {
				csiMateriale materiale = (csiMateriale)component.getObject(227, "Codice", a.Nome);
				if (materiale != null) {
					csiRegistrazioneMaterialeCantiere credito = csiRegistrazioneMaterialeCantiere.add(component, rapp.Data, a.Nome, a.Qta, materiale.Costo);
					credito.Lavorazione = a.Lavorazione;
				}
			}
			foreach (var a in rapp.attrezzature) {
				csiAttrezzatura attrezzatura = (csiAttrezzatura)component.getObject(318, "Codice", a.Nome);
				if (attrezzatura != null) {
					csiRegistrazioneAttrezzaturaCantiere credito = csiRegistrazioneAttrezzaturaCantiere.add(component, rapp.Data, a.Nome, a.Qta, attrezzatura.Costo);
					credito.Lavorazione = a.Lavorazione;
				}
			}
			foreach (var a in rapp.ricavi) {
				csiRegistrazioneRicavoLavoro credito = csiRegistrazioneRicavoLavoro.add(component, rapp.Data, a.importo);
			}
			foreach (var a in rapp.movimentazioni_materiale) {
				csiMovimentazioneRisorsa credito = csiMovimentazioneRisorsa.add(component, rapp.Data, $"Materiale.{a.Nome}", a.Qta, "");
			}
			foreach (var a in rapp.cottimi) {
				csiRegistrazioneLavoroCantiere credito = csiRegistrazioneLavoroCantiere.add(component, rapp.Data, a.Descrizione, a.Costo);
				credito.Lavorazione = a.Lavorazione;
			}
		}

		/// <summary>
		/// Resolves a report's work item name, first among "PROGETTO" items by Titolo, then by
		/// Codice. If a project item is found, Lavorazione is rewritten to its Titolo and the site
		/// item is the "CANTIERE" one with the same Codice. Otherwise the site item is sought by
		/// Titolo, then by Codice. _lavCANT stays null when no site item exists yet.
		/// </summary>
		public static void getLav(csiComponent component,out csiLavorazione _lavPRO,out csiLavorazione _lavCANT,ref string Lavorazione) {
			//normalmente la lavorazione dovrebbe esistere nel progetto con lo stesso titolo, e se esiste in CANTIERE o la recupero o la creo se non esiste
			_lavPRO = (csiLavorazione)component.getObject(310, "Titolo", Lavorazione,"Link","PROGETTO");
			if (_lavPRO == null) {
				_lavPRO = (csiLavorazione)component.getObject(310, "Codice", Lavorazione, "Link", "PROGETTO");
			}
			_lavCANT = null;
			if (_lavPRO != null) {
				Lavorazione = _lavPRO.Titolo;
				_lavCANT = (csiLavorazione)component.getObject(310, "Codice", _lavPRO.Codice,"Link","CANTIERE");
			} else {
				_lavCANT = (csiLavorazione)component.getObject(310, "Titolo", Lavorazione,"Link","CANTIERE");
				if (_lavCANT == null) {
					_lavCANT = (csiLavorazione)component.getObject(310, "Codice", Lavorazione,"Link","CANTIERE");
				}
			}
		}
		/// <summary>
		/// For each report line whose resource exists, finds or creates the site work item and adds
		/// a cost line to it. Items created here get Link "CANTIERE", so later lines naming the
		/// same work reuse them through getLav. New items from workers and materials span five days
		/// from the report date; those from equipment and piecework span one day.
		/// </summary>
		public static void setWbsResourceFromRapporto(csiComponent component, Cantiere.Rapporto rapp) {
			//********
			//********	Addetti
			//********
			csiLavorazione lavPRO, lavCANT;
			foreach (var addA in rapp.addetti) {
				getLav(component, out lavPRO, out lavCANT, ref addA.Lavorazione);
				csiAddetto addetto = (csiAddetto)component.getObject(363, "Codice", addA.Nome);
				if (addetto != null) {
					csiActivityCost a;
					if (lavCANT == null) {
						// A new site item reuses the project code when there is one, so it pairs
						// with its project counterpart by Codice; otherwise it takes the next free
						// code.
						string cod = "";
						if (lavPRO != null) {
							cod = lavPRO.Codice;
						} else {
							cod = component.getNextName(310, "Codice", "");
						}
						lavCANT = (csiLavorazione)csiWp.add(component, 310, cod, addA.Lavorazione, rapp.Data, rapp.Data + TimeSpan.FromDays(5), 0);
						if (lavCANT != null) {
							lavCANT.Descrizione = lavCANT.Titolo;
							lavCANT.Link = "CANTIERE";
						}
					} else {
						// An existing item is stretched to include the report date: an item
						// running from day 3 to day 8 and a report on day 10 ends on day 10. The
						// else-if moves at most one end per line.
						if (rapp.Data < lavCANT.DataInizio) {
							lavCANT.DataInizio = rapp.Data;
						} else if (rapp.Data > lavCANT.DataFine) {
							lavCANT.DataFine = rapp.Data;
						}
					}
					// updateCosto follows each new cost line, and the worker is linked to it with
					// the association type registered in init.
					a = csiActivityCost.add(component, lavCANT.getLink(), addA.Nome, 0, addA.hOrd, 1, addetto.CostoOrd, 0, 0);
					lavCANT.updateCosto();
					component.addAssociazione(addetto.getLinkName(), "AddettoInLavorazione", a.getLinkName());
				}
			}
			//********
			//********	Materiale
			//********
			foreach (var addA in rapp.materiali) {
				getLav(component, out lavPRO, out lavCANT, ref addA.Lavorazione);
				csiMateriale materiale = (csiMateriale)component.getObject(227, "Codice", addA.Nome);
				if (materiale != null) {
					csiActivityCost a;
					if (lavCANT == null) {
						string cod = "";
						if (lavPRO != null) {
							cod = lavPRO.Codice;
						} else {
							cod = component.getNextName(310, "Codice", "");
						}
						lavCANT = (csiLavorazione)csiWp.add(component, 310, cod, addA.Lavorazione, rapp.Data, rapp.Data + TimeSpan.FromDays(5), 0);
						if (lavCANT != null) {
							lavCANT.Descrizione = lavCANT.Titolo;
							lavCANT.Link = "CANTIERE";
						}
					} else {
						if (rapp.Data < lavCANT.DataInizio) {
							lavCANT.DataInizio = rapp.Data;
						} else if (rapp.Data > lavCANT.DataFine) {
							lavCANT.DataFine = rapp.Data;
						}
					}
					// Material cost lines carry a quantity and a unit cost in the slots where
					// worker lines carry hours.
					a = csiActivityCost.add(component, lavCANT.getLink(), addA.Nome, 0, 0, 0, 0.0, addA.Qta, materiale.Costo);
					lavCANT.updateCosto();
					component.addAssociazione(materiale.getLinkName(), "MaterialeInLavorazione", a.getLinkName());
				}
			}
			//********
			//********	Attrezzature
			//********
			foreach (var addA in rapp.attrezzature) {
				getLav(component, out lavPRO, out lavCANT, ref addA.Lavorazione);
				csiAttrezzatura attrezzatura = (csiAttrezzatura)component.getObject(318, "Codice", addA.Nome);
				if (attrezzatura != null) {
					csiActivityCost a;
					if (lavCANT == null) {
						string cod = "";
						if (lavPRO != null) {
							cod = lavPRO.Codice;
						} else {
							cod = component.getNextName(310, "Codice", "");
						}
						lavCANT = (csiLavorazione)csiWp.add(component, 310, cod, addA.Lavorazione, rapp.Data, rapp.Data + TimeSpan.FromDays(1), 0);
						if (lavCANT != null) {
							lavCANT.Descrizione = lavCANT.Titolo;
							lavCANT.Link = "CANTIERE";
						}
					} else {
						if (rapp.Data < lavCANT.DataInizio) {
							lavCANT.DataInizio = rapp.Data;
						} else if (rapp.Data > lavCANT.DataFine) {
							lavCANT.DataFine = rapp.Data;
						}
					}
					a = csiActivityCost.add(component, lavCANT.getLink(), addA.Nome, 0, 0, 0, 0.0, addA.Qta, attrezzatura.Costo);
					lavCANT.updateCosto();
					component.addAssociazione(attrezzatura.getLinkName(), "AttrezzaturaInLavorazione", a.getLinkName());
				}
			}
			//********
			//********	Cottimi
			//********
			foreach (var addA in rapp.cottimi) {
				getLav(component, out lavPRO, out lavCANT, ref addA.Lavorazione);
				// Piecework lines need a supplier whose Codice matches Fornitore. Their cost line
				// is named "Fornitore-Descrizione", carries the lump-sum Costo and gets no
				// association.
				csiFornitore cottimista = (csiFornitore)component.getObject(398, "Codice", addA.Fornitore);
				if (cottimista != null) {
					if (lavCANT == null) {
						string cod = "";
						if (lavPRO != null) {
							cod = lavPRO.Codice;
						} else {
							cod = component.getNextName(310, "Codice", "");
						}
						lavCANT = (csiLavorazione)csiWp.add(component, 310, cod, addA.Lavorazione, rapp.Data, rapp.Data + TimeSpan.FromDays(1), 0);
						if (lavCANT != null) {
							lavCANT.Descrizione = lavCANT.Titolo;
							lavCANT.Link = "CANTIERE";
						}
					} else {
						if (rapp.Data < lavCANT.DataInizio) {
							lavCANT.DataInizio = rapp.Data;
						} else if (rapp.Data > lavCANT.DataFine) {
							lavCANT.DataFine = rapp.Data;
						}
					}

					csiActivityCost a = csiActivityCost.add(component, lavCANT.getLink(), addA.Fornitore+"-"+addA.Descrizione, addA.Costo, 0, 0, 0.0, 0, 0);
					lavCANT.updateCosto();
				}
			}
		}

		/// <summary>
		/// Chart titles; getChartData handles modes 1 to 4 and returns null for any other mode.
		/// </summary>
		public override string[] getChartList() {
			return new string[] { "Costi", "Costi progressivi", "Costi/Ricavi", "Costi/Ricavi progressivi" };
		}
		public override csiChartData getChartData(csiChartMode mode) {
			//Costiprogressivi
			if ((mode.mode == 1) || (mode.mode == 2)) {
				csiChartData chartData = new csiChartData();
				chartData.Title = "Costi manodopera/materiali/attrezzature";
				bool bProgressive = false;
				if (mode.mode == 2) {
					bProgressive = true;

				}
				(int id, double val)[] rCost = csiRegistrazioneAddettoCantiere.getCosti(component, bProgressive, DataInizio);
				if (rCost != null) {
					csiSeriesDataChart s = new csiSeriesDataChart("1", "giorni", "Costo manodopera/materiale/attrezzatura", csiChartType.Column);
					for (int i = 1; i <= rCost.Length; i++) {
						s.addPoint(rCost[i - 1].Item1, rCost[i - 1].Item2);
					}
					chartData.addSeries(s);
				}
				(int id, double val)[] rMateriale = csiRegistrazioneMaterialeCantiere.getCosti(component, bProgressive, DataInizio);
				if (rMateriale != null) {
					csiSeriesDataChart s = new csiSeriesDataChart("2", "giorni", "Costo manodopera/materiale/attrezzatura", csiChartType.Column);
					for (int i = 1; i <= rMateriale.Length; i++) {
						s.addPoint(rMateriale[i - 1].Item1, rMateriale[i - 1].Item2);
					}
					chartData.addSeries(s);
				}
				(int id, double val)[] rAttrezzatura = csiRegistrazioneAttrezzaturaCantiere.getCosti(component, bProgressive, DataInizio);
				if (rAttrezzatura != null) {
					csiSeriesDataChart s = new csiSeriesDataChart("3", "giorni", "Costo manodopera/materiale/attrezzatura", csiChartType.Column);
					for (int i = 1; i <= rAttrezzatura.Length; i++) {
						s.addPoint(rAttrezzatura[i - 1].Item1, rAttrezzatura[i - 1].Item2);
					}
					chartData.addSeries(s);
				}
				return chartData;
				//CostiRicavi
			} else if ((mode.mode == 3) || (mode.mode == 4)) {
				csiChartData chartData = new csiChartData();
				chartData.Title = "Costi/Ricavi/Delta";
				bool bProgressive = false;
				if (mode.mode == 4) {
					bProgressive = true;
				}
				(int id, double val)[] rCosti = getCosti(component, bProgressive, DataInizio);
				if (rCosti != null) {
					csiSeriesDataChart s = new csiSeriesDataChart("1", "giorni", "Costo/Ricavo/Delta", csiChartType.Column);
					for (int i = 1; i <= rCosti.Length; i++) {
						s.addPoint(rCosti[i - 1].Item1, rCosti[i - 1].Item2);
					}
					chartData.addSeries(s);
				}
				(int id, double val)[] rRicavi = csiRegistrazioneRicavoLavoro.getRicavi(component, true, bProgressive, DataInizio);
				if (rRicavi != null) {
					csiSeriesDataChart s = new csiSeriesDataChart("2", "giorni", "Costo/Ricavo/Delta", csiChartType.Column);
					for (int i = 1; i <= rRicavi.Length; i++) {
						s.addPoint(rRicavi[i - 1].Item1, rRicavi[i - 1].Item2);
					}
					chartData.addSeries(s);
				}
				(int id, double val)[] rDiffCR = getDiffRicaviCosti(component, bProgressive, DataInizio);
				if (rDiffCR != null) {
					csiSeriesDataChart s = null;
					s = new csiSeriesDataChart("3", "giorni", "Costo/Ricavo/Delta", csiChartType.Column);
					for (int i = 1; i <= rDiffCR.Length; i++) {
						s.addPoint(rDiffCR[i - 1].Item1, rDiffCR[i - 1].Item2);
					}
					chartData.addSeries(s);
				}
				return chartData;
			}
			return null;
		}

		#region properties
		[Description("Codice")]
		[Category(csiCantiere.catGenerale)]
		public string Codice {
			// Every property is stored as a named variable on the record through getVar/setVar.
			get { return getVarS("Codice"); }
			set { setVar("Codice", value); }
		}
		[Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Data di inizio")]
		[Description("Data di inizio")]
		[Category(csiCantiere.catGenerale)]
		public DateTime DataInizio {
			get { return getVarDateTime("DataInizio"); }
			set { setVar("DataInizio", value); }
		}
		[Description("Indirizzo")]
		[Category(catUbicazione)]
		public string Indirizzo {
			get { return getVarS("Indirizzo"); }
			set { setVar("Indirizzo", value); }
		}
		[Description("Comune")]
		[Category(catUbicazione)]
		public string Comune {
			get { return getVarS("Comune"); }
			set { setVar("Comune", value); }
		}
		[Description("Provincia")]
		[Category(catUbicazione)]
		public string Provincia {
			get { return getVarS("Provincia"); }
			set { setVar("Provincia", value); }
		}
		[Description("CAP")]
		[Category(catUbicazione)]
		public string CAP {
			get { return getVarS("CAP"); }
			set { setVar("CAP", value); }
		}
		[Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Direttore di cantiere")]
		[Description("Direttore di cantiere")]
		[Category(catRuoli)]
		public csiAnagrafica DirettoreCantiere {
			// The role is read back by name: each get looks up the registry record whose
			// Nominativo matches the stored variable.
			get { return (csiAnagrafica)component.getObject(100, "Nominativo", getVarS("DirettoreCantiere")); }
			set { setVar("DirettoreCantiere", value); }
		}
		[Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Capo cantiere")]
		[Description("Capo cantiere")]
		[Category(catRuoli)]
		public csiAnagrafica CapoCantiere {
			get { return (csiAnagrafica)component.getObject(100, "Nominativo", getVarS("CapoCantiere")); }
			set { setVar("CapoCantiere", value); }
		}
		//RIEPILOGO
		[Description("Numero di lavorazioni")]
		[Category(catRiepilogo)]
		public int Lavorazioni {
			// These summary values are read-only here; recalc writes them with setVarI and
			// setVarD.
			get { return getVarI("Lavorazioni"); }
		}
		[Description("Numero di addetti complessivi")]
		[Category(catRiepilogo)]
		public int Addetti {
			get { return getVarI("Addetti"); }
		}
		[Description("Costi delle lavorazioni")]
		[Category(catRiepilogo)]
		public double Costi {
			get { return getVarD("Costi"); }
		}
		[DisplayName("Pagamento costi")]
		[Description("Pagamenti dei costi")]
		[Category(catRiepilogo)]
		public double PagamentoCosti {
			get { return getVarD("PagamentoCosti"); }
		}
		[Description("Ricavi")]
		[Category(catRiepilogo)]
		public double Ricavi {
			get { return getVarD("Ricavi"); }
		}
		[DisplayName("Pagamento ricavi")]
		[Description("Pagamenti dei ricavi")]
		[Category(catRiepilogo)]
		public double PagamentoRicavi {
			get { return getVarD("PagamentoRicavi"); }
		}
		[DisplayName("Differenza Ricavi-Costi")]
		[Description("Differenza Ricavi-Costi")]
		[Category(catRiepilogo)]
		public double DiffRicaviCosti {
			get { return getVarD("DiffRicaviCosti"); }
		}
		#endregion
	}
}
