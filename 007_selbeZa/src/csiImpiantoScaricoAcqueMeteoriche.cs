using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.ComponentModel;
using System.IO;

namespace selbeZa {
	/// <summary>Class <c>csiImpiantoScaricoAcqueMeteoriche</c> Oggetto per la gestione di impianti di scarico acque meteoriche</summary>
	public class csiImpiantoScaricoAcqueMeteoriche: csiImpianto {

		private const string catSuperfici = "B) Superfici servite";
		private const string catCalcolo = "C) Calcolo";
		private const string catInvarianza = "I) Invarianza idraulica";
		private const string catPrimaPioggia = "P) Prima pioggia";

		/// <summary>
		/// Unlike the other two constructors, this one passes index 0 and does not call init(), so
		/// the defaults set there are not applied.
		/// </summary>
		public csiImpiantoScaricoAcqueMeteoriche(csiComponent component) : base(component, 0) { }

		/// <summary>
		/// Builds the object at the given index and applies the defaults from init().
		/// </summary>
		public csiImpiantoScaricoAcqueMeteoriche(csiComponent component, int index) : base(component, index) {
			init();
		}

		/// <summary>
		/// The bInit flag is not read; init() runs in every case.
		/// </summary>
		public csiImpiantoScaricoAcqueMeteoriche(csiComponent component, int index, bool bInit) : base(component, index) {
			init();
		}

		/// <summary>
		/// Sets defaults and copies this plant's settings into the static fields shared by every
		/// downpipe and collector; base.init() runs first so that stored variables are loaded
		/// before they are tested for zero.
		/// </summary>
		public override void init() {
			base.init();

			// A stored inlet height of 0 is taken as unset and becomes 100 (mm, per the Wimbocco
			// unit), which is then copied to csiPluviale.W for every downpipe.
			if (Wimbocco == 0) Wimbocco = 100;
			csiPluviale.W = Wimbocco;
			// Hard defaults for the fill ratios; the two TryParse calls below replace them with
			// the stored GradoRiemp* strings.
			csiPluviale.coeffRiemp = 0.33;
			csiCollettoreScarico.coeffRiemp = 0.7;
			csiEMTrasporto.bLengthAutom = false;
			csiEMTrasporto.bPendAutom = false;

			// Double.TryParse writes 0 into the out field when the string does not parse, so the
			// static fill ratio follows the stored value in either case.
			Double.TryParse(this.GradoRiempPluviali, out csiPluviale.coeffRiemp);
			Double.TryParse(this.GradoRiempCollettori, out csiCollettoreScarico.coeffRiemp);
			// A rain duration of 0 becomes 0.25 hours; tp is used below in hours (× 3600 to get
			// seconds).
			if (tp == 0) tp = 0.25;
		}

		public override string objectName() {
			return "ImpiantoScaricoAcqueMeteoriche";
		}

		public override string objectListName() {
			return "ImpiantiMeteorici";
		}

		public override int csiType() {
			return (int)oT.impiantoscaricoacquemeteoriche;
		}

		public override int getIcon(int mode) {
			return (int)icons.icoPluv;
		}

		public override object getWizardData() {
			return new csiWizardDataImpianto(component);
		}

		/// <summary>
		/// Applies the new-plant wizard: sets the drawing mode, clears existing geometry, creates
		/// the floors and, in schema mode only, places downpipes and manholes.
		/// </summary>
		public override void setWizardData(object data) {
			csiWizardDataImpianto dataWizard = (csiWizardDataImpianto)data;

			if (dataWizard.mode == csiWizardDataImpianto.modalita.schema)
				setVar("Modalita", "Schema");
			else
				setVar("Modalita", "Modello");

			// Inserisce i dati del tipo di disegno richiesto
			csiPiano piano = null;

			// Cancellazione degli oggetti
			component.clearData((int)oT.picchetto);
			// Existing picchetti, downpipes, screeds, roof pitches and manholes are removed before
			// anything is recreated, so running the wizard twice does not duplicate them.
			component.clearData((int)oT.pluviale);
			component.clearData((int)oT.massettopendenza);
			component.clearData((int)oT.faldatetto);
			component.clearData((int)oT.pozzettofogna);

			// Creazione dei piani
			for (int i = 1; i <= dataWizard.NumPiani; i++) {
				// Floor names run PianoTerra, Piano1, Piano2…: with NumPiani = 3 the loop yields
				// PianoTerra (i=1), Piano1 (i=2) and Piano2 (i=3).
				string nome = "Piano" + (i - 1).ToString();
				if (i == 1) nome = "PianoTerra";
				piano = csiPiano.add(component, nome);
				piano.bInterno = true;
				// Only the ground floor is flagged as external; every created floor is internal.
				if (i == 1) piano.bEsterno = true;
			}

			// Aggiunta del piano copertura
			if (dataWizard.NumPiani > 0) {
				// A roof floor is added on top only when at least one floor was requested; with
				// NumPiani = 0 no floors are created at all.
				piano = csiPiano.add(component, "PianoCopertura");
				piano.bCopertura = true;
			}

			// Creazione opzionale di pluviali e pozzetti di scarico
			if (Modalita.Equals("Schema")) {
				// Adds NumPluviali downpipes with an empty name, then the manholes; in Modello
				// mode neither is added.
				for (int i = 1; i <= dataWizard.NumPluviali; i++) {
					csiPluviale.addToSchema(component, "");
				}
				csiPozzettoFogna.addsToSchema(component);
			}
		}

		/// <summary>
		/// Adds to the base list the names of properties to hide while their feature is off.
		/// </summary>
		public override string[] getHideProperties() {
			List<string> toHideList = new List<string>(base.getHideProperties());
			// With Invarianza off, every hydraulic-invariance field (limit flow, outlet, surfaces,
			// totals, Qmax) is hidden.
			if (!Invarianza) toHideList.AddRange(new string[] { "Qrecapito", "Recapito", "SupTer", "SupTot", "QTot", "Qmax" });
			if (!this.PrimaPioggia) toHideList.AddRange(new string[] { "Vpp" });
			return toHideList.ToArray();
		}

		/// <summary>
		/// Extends the base command set with the rain-law command; in Modello mode the schema
		/// drawing command is removed.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands() {
			Dictionary<string, csiActionCommand> cmds = base.getCommands();
			// The base may return null, in which case a new dictionary is started so the rain-law
			// command can still be added.
			if (Object.Equals(cmds, null)) {
				cmds = new Dictionary<string, csiActionCommand>();
			}

			// Aggiunta definizione di legge di pioggia
			csiActionCommand cmd = new csiActionCommand(this.component, this);
			// Command code 6 together with the leggepioggia type; the command is shown in the
			// data-edit and CAD views but not in the data tree.
			cmd.cmd = 6;
			cmd.ot_type = (int)oT.leggepioggia;
			cmd.title = "Legge pioggia";
			cmd.icon = (int)icons.icoRain;
			cmd.bDataEditView = true;
			cmd.bCADView = true;
			cmd.bDataTreeView = false;
			// The dictionary is keyed by title; Dictionary.Add throws ArgumentException if the
			// base set already contains "Legge pioggia".
			cmds.Add(cmd.title, cmd);

			// Remove returns false and changes nothing when the base set has no "Disegna schema"
			// entry.
			if (Modalita == "Modello")
				cmds.Remove("Disegna schema");

			return cmds;
		}

		/// <summary>
		/// Handles the edit-value event by recomputing the fields that depend on the edited
		/// property; every other action goes to the base class.
		/// </summary>
		public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3) {
			string name = component.getCommandKey(getCommands(), action);

			switch ((csiActionCommand.cmdEvents)action) {
				case csiActionCommand.cmdEvents.EB_EditValue:
					// For EB_EditValue, param3 carries the name of the edited property, which
					// recalc() compares against the names it depends on.
					recalc(param3);
					return true;
				default:
					return base.ExecuteAction(sender, action, param1, param2, param3);
			}
		}

		/// <summary>
		/// Recomputes derived values after a property edit and returns true for any name, whether
		/// or not something was recomputed.
		/// </summary>
		public override bool recalc(string name) {
			bool bOk = false;

			if (name.Equals("Invarianza") || name.Equals("Qrecapito") || name.Equals("SupTer")) {
				// Qmax in l/s = Qrecapito (l/s per hectare) × SupTer (m²) / 10000 m² per hectare;
				// e.g. 20 l/s/ha on 5000 m² gives 20 × 5000 / 10000 = 10 l/s.
				setVar("Qmax", this.Qrecapito * this.SupTer / 10000);
				bOk = true;
			}

			// Any change to the limit inputs marks the last verification as unavailable, since the
			// stored result no longer matches the inputs.
			if (bOk) {
				setVar("verifica", "Non disponibile");
			}

			return true;
		}

		public double getSuperficieServita() {
			return 0;
		}

		/// <summary>
		/// Converts an area into a flow: hp in mm/h gives litres per m² per hour, and dividing by
		/// 3600 gives l/s; e.g. hp = 180 on 100 m² gives 180 / 3600 × 100 = 5 l/s.
		/// </summary>
		public double calcQ(double sup) {
			return this.hp / 3600 * sup;
		}

		/// <summary>
		/// Same formula as calcQ applied to getSuperficieServita(), which returns 0 here, so the
		/// result is 0.
		/// </summary>
		public double calcQo() {
			return this.hp / 3600 * getSuperficieServita();
		}

		/// <summary>
		/// Resets the flow Qo and the V value on every collector to 0; calculate() calls it when
		/// the network solve throws, so no stale results remain.
		/// </summary>
		private void initRisultati() {
			csiObject[] collettori = component.getObjects((int)oT.collettorescarico);
			if (!Object.Equals(collettori, null)) {
				for (int i = 1; i <= collettori.Length; i++) {
					collettori[i - 1].setVar("Qo", 0);
					collettori[i - 1].setVar("V", 0);
				}
			}
		}

		/// <summary>
		/// A destination is written as "Type.Name", e.g. "PozzettoFogna.P1"; it is valid only if
		/// the type word is one of the six listed and an object of that type with Nome equal to the
		/// name exists.
		/// </summary>
		public bool checkRecapito(string recapito) {
			if (recapito.Equals("(non assegnato)")) return false;

			// Names containing a dot split into more than two parts and are rejected, as is a
			// string with no dot.
			string[] par = recapito.Split('.');
			if (par.Length != 2) return false;

			int ot = 0;

			if (par[0].Equals("Pluviale")) ot = (int)oT.pluviale;
			else if (par[0].Equals("Canale")) ot = (int)oT.canalepluviale;
			else if (par[0].Equals("PozzettoFogna")) ot = (int)oT.pozzettofogna;
			else if (par[0].Equals("Massetto")) ot = (int)oT.massettopendenza;
			else if (par[0].Equals("Scarico")) ot = (int)oT.scaricopluviale;
			else if (par[0].Equals("VascaAccumulo")) ot = (int)oT.vascaaccumulo;

			// An unknown type word leaves ot at 0 and fails before any lookup; an existing type
			// with no object of that name fails on the count check.
			if (ot == 0) return false;
			if (component.getDataCount(ot, "Nome", par[1]) == 0) return false;

			return true;
		}

		/// <summary>
		/// Maps the type word of a "Type.Name" destination to its object-type code, or 0; unlike
		/// checkRecapito it does not check that the named object exists.
		/// </summary>
		public int getTypeRecapito(string recapito) {
			if (recapito.Equals("(non assegnato)")) return 0;

			string[] par = recapito.Split('.');
			if (par.Length != 2) return 0;

			int ot = 0;

			if (par[0].Equals("Pluviale")) ot = (int)oT.pluviale;
			else if (par[0].Equals("Canale")) ot = (int)oT.canalepluviale;
			else if (par[0].Equals("PozzettoFogna")) ot = (int)oT.pozzettofogna;
			else if (par[0].Equals("Massetto")) ot = (int)oT.massettopendenza;
			else if (par[0].Equals("Scarico")) ot = (int)oT.scaricopluviale;
			else if (par[0].Equals("VascaAccumulo")) ot = (int)oT.vascaaccumulo;

			if (ot == 0) return 0;

			return ot;
		}

		/// <summary>
		/// Given a properties name, calculates its value
		/// </summary>
		/// <param name="varname">Property name to calculate</param>
		public override double calc(Object sender, string varname, double value) {
			// Only "hp" is computed: the rain intensity comes from the first rain-law object for
			// duration tp, rounded to whole units; any other name returns the value passed in.
			if (varname.Equals("hp")) {
				csiLeggePioggia lp = (csiLeggePioggia)component.getObject((int)oT.leggepioggia, 1);
				// With no rain-law object or with tp ≤ 0 the current value is kept rather than
				// overwritten.
				if ((lp != null) && this.tp > 0) {
					return Math.Round(lp.getIp(this.tp), 0);
				} else {
					return value;
				}

			} else {
				return value;
			}
		}

		/// <summary>
		/// Runs a geometry check on every element of seven element types, collects a warning for
		/// each failed check and a count line per type, and returns the component's message list.
		/// </summary>
		public override List<csiObjectMsgLink> check(int mode) {
			int[] objs = new int[] { (int)oT.massettopendenza, (int)oT.faldatetto, (int)oT.canalepluviale, (int)oT.pluviale, (int)oT.areaesterna, (int)oT.pozzettofogna, (int)oT.collettorescarico };

			component.clearMessages();
			component.addMessage("## CHECK IMPIANTO");

			for (int i = 1; i <= objs.Length; i++) {
				int count = component.getDataCount(objs[i - 1]);
				for (int j = 1; j <= count; j++) {
					csiObject obj = component.getObject(objs[i - 1], j);
					// The CheckGeometry action must run before getCheck reads the verify result,
					// since that result is read right after the action.
					obj.ExecuteAction(this, (int)csiActionCommand.cmdEvents.CheckGeometry, 0, 0, "");
					csiCheck check = obj.getCheck(csiObject.checkMode.verify);
					if (!Object.Equals(check, null)) if (!check.bResult) component.addWarning(obj.objectName() + "." + obj.getName() + ": " + check.status, obj.csiType(), obj.ID);
				}
				// The count line is written only for types that have at least one element; the
				// list name comes from the first object of that type.
				if (count > 0) component.addMessage(component.getObject(objs[i - 1]).objectListName() + " n." + count.ToString());
				// Progress is the share of types done: with 7 types, after the first it is 1 / 7 ×
				// 100 ≈ 14, and after the last 100.
				component.executeProcess = Convert.ToInt16(Convert.ToDouble(i) / objs.Length * 100);
			}

			// The closing line is itself added as a warning in both outcomes, after the counts
			// have been read.
			if ((this.component.getCountMessages(csiObjectMsgLink.Tipo.warning) > 0) || (this.component.getCountMessages(csiObjectMsgLink.Tipo.error) > 0)) {
				component.addWarning("Prima di effettuare il calcolo modificare gli elementi di progetto");
			} else {
				component.addWarning("Controllo elementi di progetto superato");
			}

			return component.messages;
		}

		/// <summary>
		/// Full verification: validates inputs, builds and solves the flow network, writes results
		/// back and sets Calcolato true only on the path that reaches the end.
		/// </summary>
		public override List<csiObjectMsgLink> calculate(int mode) {
			// Cleared at the start, so an early return on errors or a failed solve leaves the
			// plant marked as not calculated, which printRelazioneCalcolo checks.
			Calcolato = false;

			int[] catobjs = new int[] {
				(int)oT.massettopendenza,
				(int)oT.faldatetto,
				(int)oT.canalepluviale,
				(int)oT.scaricopluviale,
				(int)oT.pluviale,
				(int)oT.areaesterna,
				(int)oT.pozzettofogna,
				(int)oT.collettorescarico
			};
			// Types that get a hydraulic verification after the solve; each object is cast to
			// csiProduct there.
			int[] collobjs = new int[] { (int)oT.canalepluviale, (int)oT.pluviale, (int)oT.collettorescarico };

			ImpScar imp = new ImpScar();
			string prefpoz = this.component.getObject((int)oT.pozzettofogna).objectName();
			string prefplv = this.component.getObject((int)oT.pluviale).objectName();
			string prefcan = this.component.getObject((int)oT.canalepluviale).objectName();
			string nr;
			double sup, portata, sup2;
			double supridTot = 0;
			double portataTot = 0;

			// Clearing messages here matters because the later error-count tests decide whether to
			// stop, and old errors would block the run.
			component.clearMessages();
			component.executeProcess = 0;
			component.executeProcessLabel = "Creazione modello di calcolo";

			component.addMessage("## VERIFICA IMPIANTO");

			// Controllo parametri di calcolo
			component.addMessage("## Verifica opzioni di calcolo");

			component.addMessage("Altezza di pioggia: " + this.hp.ToString());
			component.addMessage("Coefficiente di scorrimento: " + this.C.ToString());
			component.addMessage("Coefficiente di rischio: " + this.Cr.ToString());
			component.addMessage("Grado di riempimento delle pluviali: " + this.GradoRiempPluviali);
			component.addMessage("Grado di riempimento dei collettori: " + this.GradoRiempCollettori);


			// Checks on the calculation inputs only add errors; the error gate further down stops
			// the run before the network is solved.
			if (this.C == 0) component.addError("ERR: Coeff. di scorrimento fuori limiti: " + this.C.ToString());
			// Same 1–3 range that the Cr setter enforces, checked again here on the stored value.
			if ((Cr < 1) || (Cr > 3)) component.addError("ERR: Coeff. di rischio fuori limiti" + this.Cr.ToString());
			if (this.hp == 0) {
				component.addError("ERR: Valore dell'intensità di pioggia non valido");
			}

			// Controllo massetti di pendenza
			component.addMessage("## Verifica elementi dell'impianto");

			// Controllo superfici massetti
			double s01 = 0;
			double p01 = 0;
			int i = 0;
			supridTot = 0;
			portataTot = 0;
			// Each screed with a valid destination becomes a stretch carrying calcQ of its reduced
			// area (geometric area × C × Cr) into the destination's "_m" node; screeds with an
			// invalid destination or zero area only add errors.
			for (int a = 1; a <= component.getDataCount((int)oT.massettopendenza); a++) {
				csiMassettoPendenza obj = (csiMassettoPendenza)component.getObject((int)oT.massettopendenza, a);
				nr = obj.getLinkName();
				if (!checkRecapito(obj.Recapito))
					component.addError("Il recapito del massetto." + obj.Nome + " '" + obj.Recapito + "' non esiste", obj.csiType(), obj.ID);
				else {
					// Reduced area, e.g. 100 m² with C = 0.9 and Cr = 1 gives 90 m², and with hp =
					// 180 a flow of 180 / 3600 × 90 = 4.5 l/s.
					sup = obj.getSuperficie() * this.C * this.Cr;
					if (sup == 0) {
						component.addError("La superficie del massetto." + obj.Nome + " è nulla", obj.csiType(), obj.ID);
					} else {
						portata = calcQ(sup);
						if (sup == 0) {
							component.addError("La portata del massetto." + obj.Nome + " è nulla", obj.csiType(), obj.ID);
						} else {
							// Arguments are the element's link name, its own node name (link name
							// + "_m"), the destination node (destination + "_m"), then flow and
							// reduced area.
							imp.AddTrattoQ(nr, nr + "_m", obj.Recapito + "_m", portata, sup);

							i++;
							s01 += sup;
							p01 += portata;
							supridTot += sup;
							portataTot += portata;
						}
					}
				}
			}
			if (i > 0) component.addMessage("Inseriti n." + i.ToString() + " massetti con S=" + s01.ToString("#.##") + " e Q=" + p01.ToString("#.##"));

			// Controllo superfici falde coperture
			double s02 = 0;
			double p02 = 0;
			double portata2 = 0;
			double sup02 = 0;
			double sup3 = 0;
			double portataa = 0;
			double perc = 100;
			double perc2 = 0;
			int count1 = component.getDataCount((int)oT.faldatetto);
			i = 0;
			supridTot = 0;
			portataTot = 0;
			// A roof pitch may split its water between Recapito and Recapito2; the share
			// PercRecapito2 goes to the second one only when Recapito2 is set and valid, otherwise
			// all of it goes to the first.
			for (int a = 1; a <= count1; a++) {
				csiFaldaTetto obj = (csiFaldaTetto)component.getObject((int)oT.faldatetto, a);
				nr = obj.getLinkName();
				perc = 100;
				perc2 = 0;
				if (!checkRecapito(obj.Recapito))
					component.addError("Il recapito della falda." + obj.Nome + " '" + obj.Recapito + "' non esiste", obj.csiType(), obj.ID);
				else {
					// With PercRecapito2 = 30 the split is perc = 70 and perc2 = 30.
					if (!obj.Recapito2.Equals("") && checkRecapito(obj.Recapito2)) {
						perc2 = obj.PercRecapito2;
						perc = 100 - obj.PercRecapito2;
					}

					sup02 = obj.getSuperficie();
					portata2 = calcQ(sup02);
					if (portata2 > 0) {
						sup = 0;
						sup2 = 0;
						sup3 = 0;
						portata = 0;
						portataa = 0;
						// Here sup carries the flow share and sup3 the area share, passed in the
						// flow-then-area order used for screeds; e.g. 200 m², hp = 180, C = 0.9,
						// Cr = 1, perc = 70 gives calcQ = 10, flow 0.7 × 10 × 0.9 = 6.3 and area
						// 140.
						sup = perc / 100 * portata2 * this.C * this.Cr;
						sup3 = perc / 100 * sup02;
						imp.AddTrattoQ(nr, nr + "_m", obj.Recapito + "_m", sup, sup3);
						i++;
						// The second stretch uses the suffix "_m2" for the pitch's own node, so
						// both shares leave the same pitch under distinct node names; with the
						// numbers above it carries 2.7 over 60 m².
						if (perc2 > 0) {
							sup2 = perc2 / 100 * portata2 * this.C * this.Cr;
							portataa = perc2 / 100 * sup02;

							imp.AddTrattoQ(nr, nr + "_m2", obj.Recapito2 + "_m", sup2, portataa);
						}
						// Totals add both shares; pitches with zero flow are skipped without an
						// error.
						s02 += sup3 + portataa;
						p02 += sup + sup2;
						supridTot += sup3 + portataa;
						portataTot += sup + sup2;
					}
				}

			}
			if (i > 0) component.addMessage("Inseriti n." + i.ToString() + " falde con S=" + s02.ToString("#.##") + " e Q=" + p02.ToString("#.##"));

			// Controllo canali pluviali
			i = 0;
			// Gutters add no flow of their own; they only link their node to the destination so
			// that upstream water passes through.
			for (int a = 1; a <= component.getDataCount((int)oT.canalepluviale); a++) {
				csiCanalePluviale obj = (csiCanalePluviale)component.getObject((int)oT.canalepluviale, a);
				nr = obj.getLinkName();
				if (!checkRecapito(obj.Recapito))
					component.addError("Il recapito del canale." + obj.Nome + " '" + obj.Recapito + "' non esiste", obj.csiType(), obj.ID);
				else {
					// In Modello mode the calculation length is taken from the drawn geometry.
					if (this.Modalita == "Modello") obj.lunghezza_calc = obj.getLunghezza(0);

					string r = obj.Recapito + "_m";
					// A manhole is referenced by its plain name, not with "_m", so the gutter
					// joins the manhole node directly.
					if (getTypeRecapito(obj.Recapito) == (int)oT.pozzettofogna) r = obj.Recapito;
					imp.AddTrattoQ(nr, nr + "_m", r, 0, 0);
					i++;
				}
			}
			if (i > 0) component.addMessage("Inseriti n." + i.ToString() + " canali");

			// Controllo scaricshi pluviali
			i = 0;
			for (int a = 1; a <= component.getDataCount((int)oT.scaricopluviale); a++) {
				csiScaricoPluviale obj = (csiScaricoPluviale)component.getObject((int)oT.scaricopluviale, a);
				nr = obj.getLinkName();
				if (!checkRecapito(obj.Recapito))
					component.addError("Il recapito dello scarico." + obj.Nome + " '" + obj.Recapito + "' non esiste", obj.csiType(), obj.ID);
				else {
					// Drains join a gutter through the gutter's "_m" node and any other
					// destination by its plain name.
					string r = obj.Recapito;
					if (getTypeRecapito(obj.Recapito) == (int)oT.canalepluviale) r += "_m";
					imp.AddTrattoQ(nr, nr + "_m", r, 0, 0);
					i++;
				}
			}
			if (i > 0) component.addMessage("Inseriti n." + i.ToString() + " canali");

			// Controllo pluviali
			i = 0;
			double sa;
			for (int a = 1; a <= component.getDataCount((int)oT.pluviale); a++) {
				csiPluviale obj = (csiPluviale)component.getObject((int)oT.pluviale, a);
				nr = obj.getLinkName();
				// Unlike the other loops, a downpipe with an invalid destination gets an error but
				// is still added to the network.
				if (!checkRecapito(obj.Recapito)) {
					component.addError("Il recapito della pluviale." + obj.Nome + " '" + obj.Recapito + "' non esiste", obj.csiType(), obj.ID);
				}

				string r = obj.Recapito;
				if (getTypeRecapito(obj.Recapito) == (int)oT.canalepluviale) r += "_m";
				sa = obj.SupAccessoria;
				// Each downpipe adds the flow of its extra area SupAccessoria, reduced by C and
				// Cr, e.g. 10 m² with C = 0.9, Cr = 1 and hp = 180 gives 0.45 l/s.
				imp.AddTrattoQ(nr, nr + "_m", r, calcQ(sa * C * Cr), sa);
				i++;
			}
			if (i > 0) component.addMessage("Inserite n." + i.ToString() + " pluviali");

			// Controllo collettori
			i = 0;
			// Collectors join two existing nodes by name: Origine and Recapito are passed without
			// suffixes.
			for (int a = 1; a <= component.getDataCount((int)oT.collettorescarico); a++) {
				csiCollettoreScarico obj = (csiCollettoreScarico)component.getObject((int)oT.collettorescarico, a);
				nr = obj.getLinkName();
				if (Modalita == "Modello") obj.lunghezza_calc = obj.getLunghezza(0);
				// An invalid origin only adds an error; the collector is left out of the network
				// only when its destination is invalid.
				if (!checkRecapito(obj.Origine))
					component.addError("L'origine del collettore." + obj.Nome + " '" + obj.Origine + "' non esiste", obj.csiType(), obj.ID);
				if (!checkRecapito(obj.Recapito))
					component.addError("Il recapito del collettore." + obj.Nome + " '" + obj.Recapito + "' non esiste", obj.csiType(), obj.ID);
				else {
					imp.AddTrattoQ(nr, obj.Origine, obj.Recapito, 0, 0);
					i++;
				}
			}
			if (i > 0) component.addMessage("Inseriti n." + i.ToString() + " collettori");

			// Controllo aree esterne
			i = 0;
			supridTot = 0;
			portataTot = 0;
			// Outdoor areas use the same formula as screeds plus their own runoff factor Phi, and
			// join the destination's plain node; an invalid destination is only a warning, so the
			// area is skipped but does not block the run.
			for (int a = 1; a <= component.getDataCount((int)oT.areaesterna); a++) {
				csiAreaEsterna obj = (csiAreaEsterna)component.getObject((int)oT.areaesterna, a);
				nr = obj.getLinkName();
				if (!checkRecapito(obj.Recapito))
					component.addWarning("Il recapito dell'area " + obj.Nome + " '" + obj.Recapito + "' non esiste", obj.csiType(), obj.ID);
				else {
					// E.g. 500 m², C = 0.9, Cr = 1, Phi = 0.5 gives 225 m² and, with hp = 180,
					// 11.25 l/s.
					sup = obj.getSuperficie() * this.C * this.Cr * obj.Phi;
					if (sup == 0) {
						component.addError("La superficie dell'area " + obj.Nome + " è nulla", obj.csiType(), obj.ID);
					} else {
						portata = calcQ(sup);
						if (sup == 0) {
							component.addError("La portata dell'area " + obj.Nome + " è nulla", obj.csiType(), obj.ID);
						} else {
							imp.AddTrattoQ(nr, nr + "_m", obj.Recapito, portata, sup);

							i++;
							supridTot = supridTot + sup; portataTot = portataTot + portata;
						}
					}
				}
			}
			if (i > 0) component.addMessage("Inserite n." + i.ToString() + " aree esterne con Sup.ridotta=" + supridTot.ToString("0.##") + "mq e Q=" + portataTot.ToString("0.##") + " l/s");

			//Controllo validità oggetti
			for (int a = 1; a <= catobjs.Length; a++) {
				int count = component.getDataCount(catobjs[a - 1]);
				for (int j = 1; j <= count; j++) {
					csiObject obj = component.getObject(catobjs[a - 1], j);
					obj.ExecuteAction(this, (int)csiActionCommand.cmdEvents.CheckGeometry, 0, 0, "");
					csiCheck check = obj.getCheck(csiObject.checkMode.verify);
					if (!object.Equals(check, null)) if (!check.bResult) component.addWarning(obj.objectName() + "." + obj.getName() + ": " + check.status, obj.csiType(), obj.ID);
				}
			}

			// Any error recorded so far stops the run before the network is built; progress is set
			// to 100 and the failure text is stored in verifica.
			if (component.getCountMessages(csiObjectMsgLink.Tipo.error) > 0) {
				component.executeProcess = 100;
				verifica = "Impossibile effettuare il calcolo";
				component.addMessage(verifica);
				return component.messages;
			}

			// Esegue il calcolo della rete
			component.executeProcess = 30;
			component.executeProcessLabel = "Calcolo rete";
			component.addMessage("## Verifica dell'impianto");
			// The network input is written to a temp file before solving and the output after,
			// named from the active file name with _netIn.dat and _netOut.dat.
			imp.report(this.component.getTempPath() + this.component.getActiveFileName(2) + "_netIn.dat", 0);
			try {
				// A throw from the solve resets the collector results, adds the message as an
				// error and returns without setting Calcolato.
				imp.Calculate();
			} catch (Exception e) {
				initRisultati();
				component.addError("Impossibile calcolare: " + e.Message);
				return component.messages;
			}

			imp.report(this.component.getTempPath() + this.component.getActiveFileName(2) + "_netOut.dat", 0);

			// Calcolo idraulico delle portate in arrivo agli elementi con trasporto
			component.executeProcess = 60;
			component.executeProcessLabel = "Calcolo portate";
			for (i = 1; i <= component.getDataCount((int)oT.pluviale); i++) {
				csiPluviale obj = (csiPluviale)component.getObject((int)oT.pluviale, i);
				nr = obj.getLinkName();
				// Flows are read back by link name, the same key used when each stretch was added;
				// a zero flow is reported as an error.
				obj.Qo = imp.getQTratto(nr);
				if (obj.Qo == 0)
					component.addError("ERR: Pluviale '" + nr + "' con portata nulla");
				else
					component.addMessage("Pluviale '" + nr + "' ->portata " + obj.Qo.ToString("0.##"));
			}
			for (i = 1; i <= component.getDataCount((int)oT.canalepluviale); i++) {
				csiCanalePluviale obj = (csiCanalePluviale)component.getObject((int)oT.canalepluviale, i);
				nr = obj.getLinkName();
				obj.Qo = imp.getQTratto(nr);
				if (obj.Qo == 0)
					component.addError("ERR: Canale '" + nr + "' sul piano '" + obj.Piano + "' con portata nulla");
				else
					component.addMessage("Canale '" + nr + "' sul piano '" + obj.Piano + "' ->portata " + obj.Qo.ToString("0.##"));
			}
			for (i = 1; i <= component.getDataCount((int)oT.collettorescarico); i++) {
				csiCollettoreScarico obj = (csiCollettoreScarico)component.getObject((int)oT.collettorescarico, i);
				nr = obj.getLinkName();
				// Collector flow is stored as the network value divided by 1000; the message
				// multiplies back by 1000 and prints l/s.
				obj.Qo = imp.getQTratto(nr) / 1000;
				if (obj.Qo == 0) {
					component.addError("ERR: Collettore '" + nr + "' con portata nulla");
				} else {
					component.addMessage("Collettore '" + nr + "' ->portata " + (obj.Qo * 1000).ToString("0.####") + "l/s");
				}
			}
			// For each manhole, Qe is rebuilt from zero as the sum of Qo over every downpipe and
			// collector whose Recapito equals the manhole's link name.
			for (i = 1; i <= component.getDataCount((int)oT.pozzettofogna); i++) {
				csiPozzettoFogna obj = (csiPozzettoFogna)component.getObject((int)oT.pozzettofogna, i);

				obj.Qe = 0;
				for (int j = 1; j <= component.getDataCount((int)oT.pluviale); j++) {
					csiPluviale pv = (csiPluviale)component.getObject((int)oT.pluviale, j);
					if (pv.Recapito.Equals(obj.getLinkName())) obj.Qe += pv.Qo;
				}
				for (int j = 1; j <= component.getDataCount((int)oT.collettorescarico); j++) {
					csiCollettoreScarico cs = (csiCollettoreScarico)component.getObject((int)oT.collettorescarico, j);
					if (cs.Recapito.Equals(obj.getLinkName())) obj.Qe += cs.Qo;
				}
				// Qinc is the flow from outdoor areas that discharge into this manhole, recomputed
				// with the same hp/3600 × area × C × Cr × Phi formula used when building the
				// network.
				obj.Qinc = 0;
				for (int j = 1; j <= component.getDataCount((int)oT.areaesterna); j++) {
					csiAreaEsterna ae = (csiAreaEsterna)component.getObject((int)oT.areaesterna, j);
					if (ae.Recapito.Equals(obj.getLinkName()))
						obj.Qinc += ae.getSuperficie() * this.hp / 3600 * this.C * this.Cr * ae.Phi;
				}

			}
			for (i = 1; i <= component.getDataCount((int)oT.vascaaccumulo); i++) {
				csiVascaAccumulo vasca = (csiVascaAccumulo)component.getObject((int)oT.vascaaccumulo, i);
				// The tank inlet is the collector whose Recapito is the tank's link name, and its
				// outlet the collector whose Origine is that name; a missing inlet is an error and
				// a missing outlet only a warning.
				csiCollettoreScarico cs = (csiCollettoreScarico)component.getObject((int)oT.collettorescarico, "Recapito", vasca.getLinkName());
				if (cs != null) {
					double Q = imp.getQTratto(cs.getLinkName());
					vasca.setVar("Qe", Q);
					// Useful volume in m³ = (inflow − outflow) in l/s × tp hours × 3600 / 1000;
					// e.g. Qe = 30, Qu = 10, tp = 0.25 gives 20 × 900 / 1000 = 18 m³.
					vasca.setVar("Vu", (vasca.Qe - vasca.Qu) * this.tp * 3600 / 1000);
					if (this.PrimaPioggia) {
						// Volume of 15 minutes of the inflow: Q = 30 l/s gives 30 × 900 / 1000 =
						// 27 m³; when PrimaPioggia is on, the block after the outlet summary
						// replaces this value.
						double Vpp = Q * 15 * 60 / 1000;
						setVar("Vpp", Vpp);
					} else {
						setVar("Vpp", 0);
					}
				} else {
					component.addError("La vasca '" + vasca.Nome + "' non ha un ingresso valido");
				}

				cs = (csiCollettoreScarico)component.getObject((int)oT.collettorescarico, "Origine", vasca.getLinkName());
				if (cs != null) {
					// With invariance on, the tank computes its outflow Qu and the outlet
					// collector's flow is set to it.
					if (this.Invarianza) {
						vasca.calc(this, "Qu", vasca.Qu);
						cs.Qo = vasca.Qu;
					}
				}else {
					component.addWarning("La vasca '" + vasca.Nome + "' non ha una uscita valida");
				}
			}

			// Verifica idraulica degli elementi
			component.executeProcess = 80;
			component.executeProcessLabel = "Verifica idraulica elementi";
			component.addMessage("## Verifica idraulica degli elementi");
			csiCollettoreScarico.coeffRiemp = Convert.ToDouble(this.GradoRiempCollettori);
			// Each gutter, downpipe and collector runs its CheckVerification action before its
			// result is read; failures become warnings prefixed "ERR:".
			for (int c = 1; c <= collobjs.Length; c++) {
				for (i = 1; i <= component.getDataCount(collobjs[c - 1]); i++) {
					csiProduct objp = (csiProduct)component.getObject(collobjs[c - 1], i);
					objp.ExecuteAction(this, (int)csiActionCommand.cmdEvents.CheckVerification, 0, 0, "");
					csiVerifica verifica = objp.getVerifica();
					if (!Object.Equals(verifica, null)) {
						if (!verifica.bResult)
							component.addWarning("ERR: " + objp.objectName() + "." + objp.Nome + ": " + verifica.status, objp.csiType(), objp.ID);
					}
				}
			}

			component.addMessage("## Riepilogo scarichi");
			// Crea riepilogo scarichi finali sui picchetti
			setVar("SupTot", 0);
			setVar("QTot", 0);
			// Totals are reset to 0 first, so they stay 0 when no final outlet is found or it has
			// no summary; in the summary, index 0 is the served area and index 1 the flow.
			var recapito = imp.findRecapito();
			if (!recapito.Equals("")) {
				var riepilogo = imp.getRiepilogoPicchetto(recapito);
				if (riepilogo != null) {
					// The outlet is looked up by key name and cast to a manhole, whose inflow and
					// served area are overwritten with the summary values.
					var reco = (csiPozzettoFogna)csiObjectLink.getCsiObjectByKeyName(component, recapito);
					if (reco != null) {
						reco.Qe = riepilogo[1];
						reco.setVar("SupServita", riepilogo[0]);
					}
					this.setVar("Recapito", recapito);
					this.setVar("SupTot", riepilogo[0]);
					this.setVar("QTot", riepilogo[1]); 
					this.component.addMessage("Portata scaricata nel recapito <" + recapito + ">: " + this.QTot.ToString("0.##") + " l/s");
				}
			}

			// With invariance on, a final flow above Qmax is an error, which turns the
			// verification result into an error count below.
			if (this.Invarianza) if (this.QTot > this.Qmax) this.component.addError("Portata di scarico in l/s superiore a quella limite: " + this.QTot.ToString("0.##") + ">" + this.Qmax.ToString("0.##"));
			if (this.PrimaPioggia) {
				// The first-flush volume is the excess over Qmax held for tp hours: QTot = 25,
				// Qmax = 10, tp = 0.25 gives 15 / 1000 × 900 = 13.5 m³; it stays 0 when the flow
				// does not exceed Qmax.
				this.setVar("Vpp", 0);
				if (this.QTot > this.Qmax) {
					var volpp = (this.QTot - Qmax) / 1000 * (this.tp * 3600);
					this.setVar("Vpp", volpp);
					this.component.addMessage("Volume minimo della vasca di pioggia: " + volpp.ToString("0.##")+" mc");
				}
			}

			component.executeProcess = 100;
			component.executeProcessLabel = "";

			// A network without collectors still completes but gets a warning.
			if (component.getDataCount((int)oT.collettorescarico) == 0)
				component.addWarning("Non sono presenti collettori nella rete di smaltimento");

			// The result text goes from warnings to errors by priority: an error count replaces
			// the warning text, and "Verifica OK" is written whenever there are no errors, even if
			// warnings exist.
			if (component.getCountMessages(csiObjectMsgLink.Tipo.warning) > 0)
				verifica = component.getCountMessages(csiObjectMsgLink.Tipo.warning).ToString() + " avvertenze riscontrate";

			if (component.getCountMessages(csiObjectMsgLink.Tipo.error) > 0) {
				if (component.getCountMessages(csiObjectMsgLink.Tipo.error) > 1)
					verifica = component.getCountMessages(csiObjectMsgLink.Tipo.error).ToString() + " errori riscontrati";
				else
					verifica = component.getCountMessages(csiObjectMsgLink.Tipo.error).ToString() + " errore riscontrato";
			} else {
				verifica = "Verifica OK";
				this.component.addMessage("Verifica eseguita con successo");
			}

			// Reached only when the solve succeeded; errors found after it still leave Calcolato
			// true.
			Calcolato = true;
			return component.messages;
		}

		/// <summary>
		/// Esegue una stampa associata all'oggetto
		/// </summary>
		/// <param name="index">Indice della stampa da eseguire</param>
		/// <param name="title">Titolo del documento</param>
		public override string printDocument(int index, string title, int mode) {
			// Picks the template and the print routine by index (1 calculation report, 2 materials
			// report, 3 declaration of conformity); other indexes do nothing, and the method
			// returns "" in every case.
			csiActionCommand cmdprint = new csiActionCommand(this.component, this);
			var basedir = this.component.getOutputPath();
			// The template path is the output path, the model extension without its first
			// character, then "\object.Template.<index>.docx".
			var template = basedir + this.component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
			switch (index) {
				case 1:			// Relazione di calcolo
					cmdprint.PrintProcess(title, printRelazioneCalcolo, template, mode);
					break;
				case 2:			// Relazione dei materiali
					// Material usage is refreshed before the materials report so the document
					// lists current quantities.
					component.UpdateUtilizzoTipologie();
					cmdprint.PrintProcess(title, printRelazioneMateriali, template, mode);
					break;
				case 3:			// Dichiarazione di conformità
					cmdprint.PrintProcess(title, printDichiarazioneConformità, template, mode);
					break;
				default:
					break;
			}
			return "";
		}

		/// <summary>
		/// Stampa la relazione di calcolo
		/// </summary>
		/// <param name="template">Modello del documento</param>
		/// <param name="mode">{2} modalità: view/edit</param>
		public string printRelazioneCalcolo(string template, int mode) {
			// Reads the first plant object of the component, not necessarily this one, and asks
			// the user before printing when it has not been calculated; answering no returns "".
			var imp = (csiImpiantoScaricoAcqueMeteoriche)this.component.getObject((int)oT.impiantoscaricoacquemeteoriche,1);
			if (!imp.Calcolato)	if (!csiActionCommand.ShowQueryYesNo(this.component, this, "Impianto non calcolato. Proseguire?"))	return "";

			// Aggiornamento piano delle prove
			this.component.UpdateUtilizzoTipologie();
			if (this.component.cmpTipologie != null)
				this.component.cmpTipologie.UpdateUtilizzoTipologie();

			var print = new csiPrintDocument(this.component, imp.objectName(), 1);

			if (mode == (int)csiPrintDocument.printMode.view)
				print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			else
				print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

			// The output sits next to the active model file, e.g. a model named Casa gives
			// "Casa.Relazione di calcolo.pdf" in view mode, with the extension read from
			// configuration (default pdf, or docx for editing).
			var modelPath = this.component.getActiveFileName((int)csiComponent.nameParamType.path) + this.component.getActiveFileName((int)csiComponent.nameParamType.name);
			string output = modelPath + ".Relazione di calcolo."+ print.formatExt;

			// Template processing order: conditional blocks, block expansion, tables, text
			// conversion, trim, close; setProcess reports progress between steps.
			print.open(template);
			print.setProcess(30);
			print.testConditionalBlocks();
			print.setProcess(50);
			print.expandBlocks();
			print.setProcess(60);
			print.expandTables(true);
			print.setProcess(80);
			print.convertText();
			print.trim();
			print.setProcess(100);
			print.close();

			// The generated file is copied over any existing output and the temp file deleted; if
			// copy or delete throws, the temp file's path is returned instead.
			try {
				File.Copy(print.getOutput(), output, true);
				File.Delete(print.getOutput());
				return output;
			} catch {
				return print.getOutput();
			}
		}

		/// <summary>
		/// Stampa la relazione dei materiali
		/// </summary>
		/// <param name="template">Modello del documento</param>
		/// <param name="mode">{2} modalità: view/edit</param>
		public string printRelazioneMateriali(string template, int mode) {
			// Same pipeline as the calculation report with a fixed object name and its own output
			// suffix, without the calculated-state check.
			var print = new csiPrintDocument(this.component, "ImpiantoScaricoAcqueMeteoriche", 1);
			if (mode == (int)csiPrintDocument.printMode.view)
				print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			else
				print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

			var modelPath = this.component.getActiveFileName((int)csiComponent.nameParamType.path) + this.component.getActiveFileName((int)csiComponent.nameParamType.name);
			string output = modelPath + ".Relazione dei materiali." + print.formatExt;

			print.open(template);
			print.setProcess(30);
			print.testConditionalBlocks();
			print.setProcess(50);
			print.expandBlocks();
			print.setProcess(60);
			print.expandTables(true);
			print.setProcess(80);
			print.convertText();
			print.trim();
			print.setProcess(100);
			print.close();

			try {
				File.Copy(print.getOutput(), output, true);
				File.Delete(print.getOutput());
				return output;
			} catch {
				return print.getOutput();
			}
		}

		/// <summary>
		/// Stampa la dichiarazione di conformità
		/// </summary>
		/// <param name="template">Modello del documento</param>
		/// <param name="mode">{2} modalità: view/edit</param>
		public string printDichiarazioneConformità(string template, int mode) {
			var print = new csiPrintDocument(this.component, "DichiarazioneConformità", 1);
			if (mode == (int)csiPrintDocument.printMode.view)
				print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			else
				print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

			var modelPath = this.component.getActiveFileName((int)csiComponent.nameParamType.path) + this.component.getActiveFileName((int)csiComponent.nameParamType.name);
			string output = modelPath + ".Dichiarazione di conformità." + print.formatExt;

			// Unlike the two reports, this pipeline skips expandBlocks.
			print.open(template);
			print.setProcess(30);
			print.testConditionalBlocks();
			print.setProcess(50);
			print.expandTables(true);
			print.setProcess(80);
			print.convertText();
			print.trim();
			print.setProcess(100);
			print.close();

			try {
				File.Copy(print.getOutput(), output, true);
				File.Delete(print.getOutput());
				return output;
			} catch {
				return print.getOutput();
			}
		}

		#region Proprietà
		[Description("Normativa")]
		[Category("A) Generale")]
		public string Normativa {
			get {
				return setVarS("Normativa", "UNI EN 12056-2");
			}
		}

		[Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
		[DisplayName("Intensità di pioggia"), Description("Intensità di pioggia di progetto mm/h/mq\r\nUtilizzare il pulsante per calcolo automatico da legge di pioggia")]
		[Category("A) Generale"), Position(0, 1)]
		public double hp {
			get {
				// Rain intensity in mm/h; it is entered directly or filled by calc("hp") from the
				// rain law, and every flow in calculate() scales with it.
				return this.getVarD("hp");
			}
			set {
				setVar("hp", value);
			}
		}

		[SdMAttribute(uSdM.ore, uSdM.ore)]
		[DisplayName("Durata della pioggia"), Description("Durata della pioggia di progetto")]
		[Category("A) Generale"), Position(0, 1)]
		public double tp {
			get {
				// Duration in hours; it feeds the rain-law lookup, the tank useful volume and the
				// first-flush volume.
				return this.getVarD("tp");
			}
			set {
				setVar("tp", value);
			}
		}

		/// <summary>
		/// Choices offered for GradoRiempPluviali by objStringConverter.
		/// </summary>
		public static string[] _ListofRiempPluviali = new string[] { "0.2", "0.33" };
		[DisplayName("Riempimento pluviali"), Description("Grado di riempimento pluviali")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string GradoRiempPluviali {
			get {
				return this.getVarS("GradoRiempPluviali");
			}

			set {
				setVar("GradoRiempPluviali", value);
				csiPluviale.coeffRiemp = Convert.ToDouble(value);
			}
		}

		public static string[] _ListofRiempCollettori = new string[] { "0.50", "0.70" };
		[DisplayName("Riempimento collettori"), Description("Grado di riempimento collettori")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string GradoRiempCollettori {
			get {
				return this.getVarS("GradoRiempCollettori");
			}

			set {
				setVar("GradoRiempCollettori", value);
				// Same for collectors; calculate() also reapplies this value before the hydraulic
				// checks.
				csiCollettoreScarico.coeffRiemp = Convert.ToDouble(value);
			}
		}

		[DisplayName("Coeff. scorrimento"), Description("Coeff. di scorrimento")]
		[Category("A) Generale")]
		public double C {
			get {
				return this.getVarD("C");
			}
			set {
				setVar("C", value);
			}
		}

		[DisplayName("Coeff. rischio"), Description("Coeff. di rischio (1-3)")]
		[Category("A) Generale")]
		public double Cr {
			get {
				return this.getVarD("Cr");
			}
			set {
				// Values outside 1–3 are dropped without error and the previous value stays.
				if ((value >= 1) && (value <= 3)) setVar("Cr", value);
			}
		}

		public static string strDurata = "0.25";
		[SdMAttribute(uSdM.mm, uSdM.mm)]
		[DisplayName("Altezza acqua nelle pluviali"), Description("Altezza d'acqua per la verifica d'imbocco delle pluviali")]
		[Category("A) Generale")]
		public double Wimbocco {
			get {
				return this.getVarD("Wimbocco");
			}
			set {
				setVar("Wimbocco", value);
				// The inlet height is copied to the static csiPluviale.W shared by all downpipes.
				csiPluviale.W = value;
			}
		}

		[DisplayName("Effetto del vento"), Description("Effetto vento sulla pioggia")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool EffettoVento {
			get {
				return this.getVarB("EffettoVento");
			}
			set {
				setVar("EffettoVento", value);
			}
		}

		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[DisplayName("Superficie territoriale"), Description("Superficie territoriale")]
		[Category("I) Invarianza idraulica")]
		[Position(0, 1)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double SupTer {
			get {
				return this.getVarD("SupTer");
			}
			set {
				setVar("SupTer", value);
			}
		}

		[DisplayName("Massetti"), Description("Superficie massetti")]
		[Category("B) Superfici servite")]
		[Position(0, 1)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double SupMassetti {
			get {
				double sup = 0;
				// Sums the geometric areas of all screeds, stores the sum through setVarD and
				// returns its result; C, Cr and destination validity are not applied here.
				for (int i = 1; i <= component.getDataCount((int)oT.massettopendenza); i++) {
					csiMassettoPendenza masset = (csiMassettoPendenza)component.getObject((int)oT.massettopendenza, i);
					sup += masset.getSuperficie();
				}
				return setVarD("SupMassetti", sup);
			}
		}

		[DisplayName("Falde"), Description("Superfici falde")]
		[Category("B) Superfici servite")]
		[Position(0, 1)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double SupFalde {
			get {
				double sup = 0;
				for (int i = 1; i <= component.getDataCount((int)oT.faldatetto); i++) {
					csiFaldaTetto falda = (csiFaldaTetto)component.getObject((int)oT.faldatetto, i);
					sup += falda.getSuperficie();
				}
				return setVarD("SupFalde", sup);
			}
		}

		[DisplayName("Aree esterne"), Description("Superficie aree")]
		[Category("B) Superfici servite")]
		[Position(0, 1)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double SupAree {
			get {
				double sup = 0;
				for (int i = 1; i <= component.getDataCount((int)oT.areaesterna); i++) {
					csiAreaEsterna area = (csiAreaEsterna)component.getObject((int)oT.areaesterna, i);
					sup += area.getSuperficie();
				}
				return setVarD("SupAree", sup);
			}
		}

		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Lunghezza canali"), Description("Lunghezza totale dei canali pluviali")]
		[Category("E) Elementi")]
		[Position(0, 1)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double LungCanali {
			get {
				double lun = 0;
				for (int i = 1; i <= component.getDataCount((int)oT.canalepluviale); i++) {
					csiCanalePluviale canale = (csiCanalePluviale)component.getObject((int)oT.canalepluviale, i);
					// Gutter lengths come from getLunghezza(0), while LungCollettori below sums
					// each collector's Lunghezza property.
					lun += canale.getLunghezza(0);
				}
				return setVarD("LungCanali", lun);
			}
		}

		[SdMAttribute(uSdM.m, uSdM.m)]
		[DisplayName("Lunghezza collettori"), Description("Lunghezza totale dei collettori di scarico")]
		[Category("E) Elementi")]
		[Position(0, 1)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double LungCollettori {
			get {
				double lun = 0;
				for (int i = 1; i <= component.getDataCount((int)oT.collettorescarico); i++) {
					csiCollettoreScarico canale = (csiCollettoreScarico)component.getObject((int)oT.collettorescarico, i);
					lun += canale.Lunghezza;
				}
				return setVarD("LungCollettori", lun);
			}
		}	

		[Description("Pluviali")]
		[Category("E) Elementi")]
		[Position(0, 1)]
		public int Pluviali {
			get {
				// Counts downpipes and stores the count before returning it; Scarichi and Pozzetti
				// follow the same pattern.
				int pl = component.getDataCount((int)oT.pluviale);
				return setVarI("Pluviali", pl);
			}
		}

		[Description("Scarichi")]
		[Category("E) Elementi")]
		[Position(0, 1)]
		public int Scarichi {
			get {
				int pl = component.getDataCount((int)oT.scaricopluviale);
				return setVarI("Scarichi", pl);
			}
		}

		[Description("Pozzetti di scarico")]
		[Category("E) Elementi")]
		[Position(0, 1)]
		public int Pozzetti {
			get {
				int pl = component.getDataCount((int)oT.pozzettofogna);
				return setVarI("Pozzetti", pl);
			}
		}

		[DisplayName("Invarianza idraulica"), Description("L'impianto prevede la verifica dell'invarianza idraulica")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool Invarianza {
			get {
				return getVarB("Invarianza");
			}
			set {
				setVar("Invarianza", value);
			}
		}

		[SdMAttribute(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
		[DisplayName("Qamm recapito"), Description("Portata massima specifica ammissibile nel recapito finale")]
		[Category("I) Invarianza idraulica")]
		public double Qrecapito {
			get {
				// Unit is l/s per hectare; recalc() multiplies it by SupTer / 10000 to obtain
				// Qmax.
				return getVarD("Qrecapito");
			}
			set {
				setVar("Qrecapito", value);
			}
		}

		[Description("Recapito finale")]
		[Category("I) Invarianza idraulica")]
		public string Recapito {
			get {
				// Read-only here; calculate() writes it from the network's final outlet.
				return getVarS("Recapito");
			}
		}

		[SdMAttribute(uSdM.mq, uSdM.mq)]
		[DisplayName("Superficie servite"), Description("Superficie totale scolante nel recapito finale")]
		[Category("I) Invarianza idraulica")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double SupTot {
			get {
				return getVarD("SupTot");
			}
		}

		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[DisplayName("Portata totale"), Description("Portata massima nel recapito finale")]
		[Category("I) Invarianza idraulica")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double QTot {
			get {
				return getVarD("QTot");
			}
		}

		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[DisplayName("Portata massima"), Description("Portata massima ammissibile nel recapito finale")]
		[Category("I) Invarianza idraulica")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qmax {
			get {
				return getVarD("Qmax");
			}
		}

		[DisplayName("Vasca di prima pioggia"), Description("L'impianto prevede una vasca con funzioni di prima pioggia")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool PrimaPioggia {
			get {
				return getVarB("PrimaPioggia");
			}
			set {
				setVar("PrimaPioggia", value);
			}
		}

		[SdMAttribute(uSdM.mc, uSdM.mc)]
		[DisplayName("Volume di prima pioggia"), Description("Volume necessario per la funzione di prima pioggia")]
		[Category("P) Prima pioggia")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Vpp {
			get {
				return getVarD("Vpp");
			}
		}
		#endregion
		#region Proprietà di calcolo

		[Description("Verifica elementi")]
		[Category("C) Calcolo")]
		[Position(0, 1)]
		public string verifica {
			get {
				var risultato = getVarS("verifica");
				// An empty or "0" stored result is shown as "non disponibile".
				if (risultato.Equals("0") || risultato.Equals("")) return "non disponibile";
				return risultato;
			}
			set {
				setVar("verifica", value);
			}
		}
		
		[Browsable(false)]
		public int IsCanali {
			get {
				// Reduces the gutter count to a 0/1 flag and stores it, e.g. 4 gutters give 1 and
				// none give 0.
				int isCanali = component.getDataCount((int)oT.canalepluviale);
				if (isCanali > 0) isCanali = 1;
				setVar("IsCanali", isCanali);
				return isCanali;
			}
		}
		#endregion

		/// <summary>
		/// Makes the fill-ratio properties drop-down only: values outside the list are rejected by
		/// the property grid.
		/// </summary>
		public class objStringConverter : StringConverter {
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
				return true;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
				return true;
			}
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
				// The list is chosen by the property's name; for any other property no list is
				// returned.
				if (context.PropertyDescriptor.Name.Equals("GradoRiempPluviali"))
					return new StandardValuesCollection(csiImpiantoScaricoAcqueMeteoriche._ListofRiempPluviali);
				if (context.PropertyDescriptor.Name.Equals("GradoRiempCollettori"))
					return new StandardValuesCollection(csiImpiantoScaricoAcqueMeteoriche._ListofRiempCollettori);
				return null;
			}
		}
	}
}
