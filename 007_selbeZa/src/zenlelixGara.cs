/*
 * Models one tender whose values live in named variables read and written through getVar and
 * setVar and edited in a property grid; Criterio chooses between a lowest-price award and a
 * most-advantageous-offer scoring. check() must run before any calculation because it loads the
 * participant, commissioner and element arrays that the calc and create methods read.
 * recalc("@calc") dispatches to calcPrezzoMinimo or calcOffertaEconomica, while ExecuteAction
 * builds score rows and rebuilds the static formula lists that GareStringConverter offers in the
 * grid. printDocument routes printing to two callbacks, one of which draws a pairwise comparison
 * table for each technical element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiGara : csiObject
	{
		#region datafields
		/// <summary>
		/// These lists are static, so every instance and the grid drop-downs share them; recalc and
		/// check compare Criterio with entries 0 and 1 by position, so reordering _ListofCriteri
		/// changes which calculation runs.
		/// </summary>
		public static string[] _ListofCriteri = { "Prezzo più basso", "Offerta economicamente più vantaggiosa" };
		public static string[] _ListofMetodi = { "Aggregativo-compensatore" };
		public static string[] _ListofCriterioCoefficienti = { "Confronto a coppie", "Discrezionale" };
		/// <summary>
		/// The 1-based position of FormulaPrezzo in this list is the tipo that
		/// calcPunteggioOffertaEconomica switches on (1 to 6). ExecuteAction replaces these generic
		/// texts with filled-in ones from getFormulePrezzo, which keeps the same six slots in the
		/// same order.
		/// </summary>
		public static string[] _ListofFormulePrezzo =
                { "Pb-k*Pb[Pmax-Pi]/[Pmax-Pmin]",
                  "Pb-k*Pb*[Pi-Pmin]/[Pmax-Pmin]",
                  "Pb-k*Pb*[Pi-Pmin]/[BA-Pmin]",
                  "Pb*Pmin/Pi",
                  "Pb*[1+(Pmax/BA)]/[1+Pi/BA]",
                  "[BA+Pmin]/[BA+Pi]" };
		/// <summary>
		/// Holds one entry, matching calcPunteggioOffertaTempo, which computes a score only for
		/// tipo 1.
		/// </summary>
		public static string[] _ListofFormuleTempo =
		        { "(BA-Ti)/(BA-Tmin)",
		        };

		/// <summary>
		/// Writes Durata in place of BA; with Durata 120 the single entry reads
		/// "(120-Ti)/(120-Tmin)".
		/// </summary>
		public string [] getFormuleTempo()
		{
			string[] formule = new string[1];

			formule[0] = "("+ Durata.ToString() + "-Ti)/(" + Durata.ToString() + "-Tmin)";

			return formule;
		}

		/// <summary>
		/// Returns the six price formulas with the current numbers written in, slot for slot with
		/// _ListofFormulePrezzo, so a position read from the old list selects the matching formula
		/// in the new one. Pe is the OffertaEconomica points, Pecoeff is k times those points and
		/// Pb is ImportoGara.
		/// </summary>
		public string[] getFormulePrezzo()
        {
            string[] formule = new string[6];

            string[] items = { ImportoGara.ToString(), OffertaEconomica.ToString(), (k * OffertaEconomica).ToString() };

            string Pb = items[0];
            string Pe = items[1];
            string Pecoeff = items[2];

			// With k at 0 the "Pe-Pecoeff*" prefix would read "30-0*..."; this branch writes the
			// shorter "30*[Pmax-Pi]/[Pmax-Pmin]". With OffertaEconomica 30 and k 0.5, slot 0 reads
			// "30-15*[Pmax-Pi]/[Pmax-Pmin]".
			if (k != 0)
			{
				formule[0] = Pe + "-" + Pecoeff + "*[Pmax-Pi]/[Pmax-Pmin]";
				formule[1] = Pe + "-" + Pecoeff + "*[Pi-Pmin]/[Pmax-Pmin]";
				formule[2] = Pe + "-" + Pecoeff + "*[Pi-Pmin]/[" + ImportoGara.ToString() + "-Pmin]";
			} 
			else
			{
				formule[0] = Pe + "*[Pmax-Pi]/[Pmax-Pmin]";
				formule[1] = Pe + "*[Pi-Pmin]/[Pmax-Pmin]";
				formule[2] = Pe + "*[Pi-Pmin]/[" + ImportoGara.ToString() + "-Pmin]";
			}

			// Slots 3 to 5 do not use k, so they are the same in both branches.
			formule[3] = Pe + "*Pmin/Pi";
			formule[4] = Pe + "*[1+(Pmax/" + Pb + ")]/[1+Pi/" + ImportoGara.ToString() + "]";
			formule[5] = "[" + Pb + "+Pmin]/[" + Pb + "+Pi]";

			return formule;
		}

		#endregion

		#region coppie
		/// <summary>
		/// Category names group the properties in the grid; getHideProperties decides which of the
		/// B and C groups are shown.
		/// </summary>
		const string catAppalto = "A) Appalto";
		const string catPrezzoMinimo = "B) Prezzo più basso";
		const string catOffertaEconomica = "C) Offerta economicamente più vantaggiosa";
		const string catRiepilogo = "R) Riepilogo";

		// temporary local objects
		csiObject[] commissari;
		/// <summary>
		/// These arrays are filled by check() (participants always, commissioners and elements only
		/// for the second criterion) and by the score methods, so they hold whatever the most
		/// recent call loaded rather than being read fresh each time.
		/// </summary>
		csiObject[] partecipanti;
		csiObject[] elementi;
		csiObject[] punteggi;
		csiObject[] punteggiCoppie;
		#endregion
		#region constructors
		/// <summary>
		/// This constructor passes index 0 and never calls init; the others pass the given index.
		/// init has an empty body here, so bInit changes nothing in this class.
		/// </summary>
		public csiGara(csiComponent component) : base(component, 0)
		{
		}
		public csiGara(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiGara(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit == true)
				init();
		}
		public override void setDefault()
		{
			base.setDefault();
		}
		public override void init()
		{
		}
		#endregion
		#region csiObject override

		public override string objectName()
		{
			return "Gara";
		}
		public override int csiType()
		{
			return 331;
		}
		public override int getIcon(int mode)
		{
			return 1112;
		}
		public override bool isSingle()
		{
			return true;
		}
		/// <summary>
		/// Returns 1 only for Ente and Aggiudicatario, the two properties that use
		/// edsFindObjectEditor and that find() fills from the registry.
		/// </summary>
		public override int getArchivioMode(string key)
		{
			if (key.Equals("Ente") || key.Equals("Aggiudicatario"))
				return 1;
			return 0;
		}
		/// <summary>
		/// Works by substring: "basso" occurs only in the first criterion and "vantaggiosa" only in
		/// the second, so each choice hides the result fields of the other. A Criterio matching
		/// neither would hide both groups.
		/// </summary>
		public override String[] getHideProperties()
		{
			List<string> ret = new List<string>();
			if (Criterio.Contains("basso") == false)
			{
				ret.Add("nOfferte");
				ret.Add("sommaRibassi");
				ret.Add("mediaRibassi");
				ret.Add("mediaScarti");
				ret.Add("sogliaAnomalia");
				ret.Add("ribassoAggiudicato");
				ret.Add("NumAnomali");
			}
			if (Criterio.Contains("vantaggiosa") == false)
			{
				ret.Add("Metodo");
				ret.Add("AssegnaCoefficienti");
				ret.Add("OffertaTecnica");
				ret.Add("OffertaTempo");
				ret.Add("FormulaTempo");
				ret.Add("OffertaEconomica");
				ret.Add("FormulaPrezzo");
				ret.Add("k");
				ret.Add("NumElementiOffertaTecnica");
			}
			return ret.ToArray();
		}
		public override bool isCalcObj()
		{
			return true;
		}
		/// <summary>
		/// For Ente and Aggiudicatario, opens a selection list of registry entries; on a pick it
		/// copies address, town, province and postal code into the companion variables and returns
		/// the name as the new value. A cancelled selection returns an empty string, and any other
		/// variable keeps the value passed in.
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Ente"))
			{
				csiAnagrafica an = (csiAnagrafica)csiActionCommand.SelectByListEditor(
												  component, this, "Seleziona da lista anagrafica", (int)csiObjectsType.tpAnagrafica, "", true);
				if (Equals(an, null) == false)
				{
					setVar("EnteIndirizzo", an.Indirizzo);
					setVar("EnteComune", an.Comune);
					setVar("EnteProvincia", an.Provincia);
					setVar("EnteCAP", an.CAP);
					return an.Nominativo;
				}
				else return "";
			}
			else if (varname.Equals("Aggiudicatario"))
			{
				csiAnagrafica an = (csiAnagrafica)csiActionCommand.SelectByListEditor(
												  component, this, "Seleziona da lista anagrafica", (int)csiObjectsType.tpAnagrafica, "", true);
				if (Equals(an, null) == false)
				{
					setVar("AggiudicatarioIndirizzo", an.Indirizzo);
					setVar("AggiudicatarioComune", an.Comune);
					setVar("AggiudicatarioProvincia", an.Provincia);
					setVar("AggiudicatarioCAP", an.CAP);
					return an.Nominativo;
				}
				else return "";
			}
			return value;
		}
		/// <summary>
		/// No commands are listed here; the tender's actions arrive through ExecuteAction instead.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> ret = new Dictionary<string, csiActionCommand>();
			return ret;
		}
		/// <summary>
		/// Returns true for the four action codes it knows and false for any other;
		/// actionNewOffertaEconomica does no work but still reports the action as handled. For
		/// actionChangeProperty, param3 carries the changed property's name.
		/// </summary>
		public override bool ExecuteAction(
				object sender,
				int action,
				int param1,
				int param2,
				string param3)
		{
			switch(action)
			{
				case (int)ActionExec.actionNewOffertaTecnica: // creazione matrice punteggi
					creaMatricePunteggi();
					return true;
				case (int)ActionExec.actionNewConfronto: // creazione elenco coppie
					creaCoppieDiConfronto();
					return true;
				case (int)ActionExec.actionNewOffertaEconomica:
					return true;
				case (int)ActionExec.actionChangeProperty:
					if (param3.Equals("Durata") || param3.Equals("OffertaTempo"))
					{
						// aggiorna elenco formule tempo
						int i = ExtStrings.indexOf(FormulaTempo, _ListofFormuleTempo);
						// The position of the chosen formula is read before the list is rebuilt,
						// because the stored text holds the old numbers and would not be found in
						// the new list. The position is 1-based, and 0 or less falls back to the
						// first formula. The list is static, so every csiGara and the property
						// drop-down share the rebuilt one.
						_ListofFormuleTempo = getFormuleTempo();

						if (i > 0)
							FormulaTempo = _ListofFormuleTempo[i - 1];
						else FormulaTempo = _ListofFormuleTempo[0];
					}
					else if (param3.Equals("OffertaEconomica") ||
						param3.Equals("k") ||
						param3.Equals("ImportoGara"))
                    {
                        // aggiorna elenco formule prezzo
                        int i = ExtStrings.indexOf(FormulaPrezzo, _ListofFormulePrezzo);
						// OffertaEconomica, k and ImportoGara are exactly the values
						// getFormulePrezzo writes into the texts, so a change to any of them
						// rebuilds the list, again reading the old position before replacing it.
						_ListofFormulePrezzo = getFormulePrezzo();

						if (i > 0)
							FormulaPrezzo = _ListofFormulePrezzo[i - 1];
						else FormulaPrezzo = _ListofFormulePrezzo[0];
                    }
					return true;
			}
			return false;
		}
		#endregion

		/// <summary>
		/// Crea le posizione dove inserire le coppie di confronto
		/// dell'offerta tecnica
		/// </summary>
		public void creaCoppieDiConfronto()
		{
			// A failed check leaves the existing pair rows in place; past it, all pair rows are
			// cleared before rebuilding, so reruns do not pile up.
			if (check()==false) return;

			// cancello tutti gli old data
			component.clearData((int)csiObjectsType.tpPunteggioACoppieOffertaTecnica);
			foreach(csiObject comm in commissari)
			{
				foreach(csiObject el in elementi)
				{
					// Each unordered pair is made once (j starts after i), giving n(n-1)/2 rows
					// per commissioner and element. With 2 commissioners, 3 elements and 4
					// participants that is 2*3*6 = 36 rows.
					for(int i=1;i<=partecipanti.Length;i++)
					{
						csiObject part1 = partecipanti[i-1];
						for(int j=(i+1);j<=partecipanti.Length;j++)
						{
							// evita il confronto fra gli stessi partecipanti
							if(i!=j)
							{
								csiObject part2 = partecipanti[j-1];
								csiPunteggioACoppieOffertaTecnica punti=new csiPunteggioACoppieOffertaTecnica(component);
								punti.createDataRow();
								punti.setDefault();
								punti.Commissario = comm.getVarS("Nominativo");
								punti.ElementoTecnico = el.getVarS("Descrizione");
								punti.PartecipanteA = part1.getVarS("Nominativo");
								punti.PartecipanteB = part2.getVarS("Nominativo");
								component.addNewObject(punti);
							}
						}
					}
				}
			}
			// The count comes back from the component for the whole row type, so it reports
			// everything of that type now stored, not a counter kept by the loops.
			int ncreated = component.getDataCount((int)csiObjectsType.tpPunteggioACoppieOffertaTecnica);
			csiActionCommand.ShowMessage(component,this,"Create "+ncreated+" coppie di confronto");
		}
		/// <summary>
		/// Crea la matrice dei punteggi per l'offerta tecnica
		/// </summary>
		public void creaMatricePunteggi()
		{
			// Builds one blank score row per commissioner, element and participant; 2
			// commissioners, 3 elements and 4 participants give 24 rows. Earlier rows of the type
			// are cleared first.
			if (check() == false) return;

			// cancello tutti gli old data
			component.clearData((int)csiObjectsType.tpPunteggioOffertaTecnica);
			foreach (csiObject comm in commissari)
			{
				foreach (csiObject el in elementi)
				{
					foreach (csiObject part in partecipanti)
					{
						csiPunteggioOffertaTecnica punti = new csiPunteggioOffertaTecnica(component);
						punti.createDataRow();
						punti.setDefault();
						punti.Commissario = comm.getVarS("Nominativo");
						punti.Partecipante = part.getVarS("Nominativo");
						punti.ElementoTecnico = el.getVarS("Descrizione");
						component.addNewObject(punti);
					}
				}
			}

			int ncreated = component.getDataCount((int)csiObjectsType.tpPunteggioOffertaTecnica);
			csiActionCommand.ShowMessage(component, this, "Create " + ncreated + " voci di punteggio");
		}
		public double calcTmin()
		{
			// determino il Tmin in gg
			if( Equals(partecipanti, null) || partecipanti.Length==0 )
				return 0;
			// The minimum starts from the first participant. The foreach casts every element, so
			// the array must hold only csiPartecipanteGara.
			double Tmin= partecipanti[0].getVarI("Durata");
			
			foreach(csiPartecipanteGara p in partecipanti)
				if(p.Durata<Tmin) Tmin=p.Durata;
			
			return Tmin;
		}

		/// <summary>
		/// Returns 0 for no participants; otherwise a plain minimum of OffertaEconomica over all of
		/// them, starting from the first.
		/// </summary>
		public double calcPmin()
		{
			// determino il Pmin
			if( Equals(partecipanti, null) || partecipanti.Length==0 )
				return 0;
			double Pmin= partecipanti[0].getVarD("OffertaEconomica");
			
			foreach(csiPartecipanteGara p in partecipanti)
				if(p.OffertaEconomica<Pmin) Pmin=p.OffertaEconomica;
			
			return Pmin;
		}
		/// <summary>
		/// Same scan as calcPmin with the comparison reversed.
		/// </summary>
		public double calcPmax()
		{
			// determino il Pmax
			if( Equals(partecipanti, null) || partecipanti.Length==0 )
				return 0;
			double Pmax= partecipanti[0].getVarD("OffertaEconomica");
			
			foreach(csiPartecipanteGara p in partecipanti)
				if(p.OffertaEconomica>Pmax) Pmax=p.OffertaEconomica;
			
			return Pmax;
		}
		/// <summary>
		/// Turns pairwise judgments into per-participant score rows, one block per commissioner and
		/// element. A positive Punteggio credits PartecipanteA with its value, a negative one
		/// credits PartecipanteB with its absolute value, zero credits nobody, and a value of
		/// exactly 1 passes both tests, so A and B each get 1.
		/// </summary>
		public void calcPunteggiACoppie()
		{
			punteggiCoppie = component.getObjects((int)csiObjectsType.tpPunteggioACoppieOffertaTecnica);

			// ripulisco i precedenti punteggi
			component.clearData((int)csiObjectsType.tpPunteggioOffertaTecnica);

			// per ciascun commissario
			foreach (csiObject comm in commissari)
			{
				foreach (csiObject el in elementi)
				{
					// determino il numero di coppie per l'elemento
					int count = 0;

					// First pass: finds count, the highest credit total any participant reaches
					// for this commissioner and element; it becomes the divisor below, so the top
					// participant ends with Punteggi equal to count. Example: pairs X-Y 3, X-Z -2,
					// Y-Z 1 give X 3, Y 1, Z 3, so count is 3.
					foreach (csiObject part in partecipanti)
					{
						int somma = 0;
						foreach (csiObject pars in punteggiCoppie)
						{
							if (pars.getVarS("Commissario").Equals(comm.getVarS("Nominativo")) &&
								pars.getVarS("ElementoTecnico").Equals(el.getVarS("Descrizione")))
							{
								// prima o seconda posizione
								int punto = pars.getVarI("Punteggio");
								if (pars.getVarS("PartecipanteA").Equals(part.getVarS("Nominativo")))
								{
									if (punto == 1 || punto > 0)
									{
										somma += Math.Abs(punto);
										// The continue skips the PartecipanteB test for this pair
										// row once A has been credited.
										continue;
									}
								}
								if (pars.getVarS("PartecipanteB").Equals(part.getVarS("Nominativo")))
								{
									if (punto == 1 || punto < 0)
									{
										somma += Math.Abs(punto);
									}
								}
							}
						}
						if (count < somma) count = somma;
					}
					// Second pass repeats the same credit rule, this time storing the total in
					// Punteggi on a new row for each participant.
					foreach (csiObject part in partecipanti)
					{
						csiPunteggioOffertaTecnica punti = new csiPunteggioOffertaTecnica(component);
						punti.createDataRow();
						punti.setDefault();
						punti.Commissario = comm.getVarS("Nominativo");
						punti.Partecipante = part.getVarS("Nominativo");
						punti.ElementoTecnico = el.getVarS("Descrizione");
						punti.Punteggi = 0;
						foreach (csiObject pars in punteggiCoppie)
						{
							if (pars.getVarS("Commissario").Equals(comm.getVarS("Nominativo")) &&
								pars.getVarS("ElementoTecnico").Equals(el.getVarS("Descrizione")))
							{
								// prima o seconda posizione
								int punto = pars.getVarI("Punteggio");
								if (pars.getVarS("PartecipanteA").Equals(part.getVarS("Nominativo")))
								{
									if (punto == 1 || punto > 0)
									{
										punti.Punteggi += Math.Abs(punto);
										continue;
									}
								}
								if (pars.getVarS("PartecipanteB").Equals(part.getVarS("Nominativo")))
								{
									if (punto == 1 || punto < 0)
									{
										punti.Punteggi += Math.Abs(punto);
									}
								}
							}
						}
						// When no pair credits anyone (no rows or all zero), count stays 0 and
						// every participant gets 0 instead of a division by zero.
						if (count != 0)
							punti.Punteggio = punti.Punteggi / count;
						else punti.Punteggio = 0;
						punti.Punteggio = punti.Punteggio;
						component.addNewObject(punti);
					}
				}
			}
			csiActionCommand.ShowMessage(component, this, "Calcolo effettuato con successo");
		}
		/// <summary>
		/// The discretionary method computes nothing; calcPunteggioOffertaTecnica then uses the
		/// score rows as the commissioners entered them.
		/// </summary>
		public void calcDiscrezionale()
		{
			csiActionCommand.ShowMessage(component, this, "Calcolo effettuato con successo");
		}
		/// <summary>
		/// Only tipo 1 assigns a score, using the local copy of Durata as the base. With Durata
		/// 120, Tmin 90 and Ti 100 the score is 20/30, about 0.667; the fastest participant gets 1.
		/// Any other tipo leaves PunteggioOffertaTempo as it was.
		/// </summary>
		public void calcPunteggioOffertaTempo(int tipo)
		{
			double Durata = this.Durata;
			double Tmin = calcTmin();

			foreach (csiPartecipanteGara p in partecipanti)
			{
				double Ti = p.Durata;

				// formula di calcolo del tempo come lavori
				if(tipo==1)
					p.PunteggioOffertaTempo = (Durata-Ti)/(Durata-Tmin);
			}
		}
		/// <summary>
		/// Pt is the OffertaEconomica points and Pb is ImportoGara; tipo is the 1-based formula
		/// position, and an unmatched tipo assigns nothing. Case 1 with Pt 30, k 0.5, Pmax 120000,
		/// Pmin 80000 and Pi 100000 gives 15*20000/40000 = 7.5; case 4 with the same prices gives
		/// 30*80000/100000 = 24.
		/// </summary>
		public void calcPunteggioOffertaEconomica(int tipo, double k)
		{
			// punteggio max taglio!
			double Pt = OffertaEconomica;
			double Pb=ImportoGara;
			double Pmin=calcPmin();
			double Pmax= calcPmax();
			foreach (csiPartecipanteGara p in partecipanti)
			{
				double Pi = p.OffertaEconomica;

				switch (tipo)
				{
					case 1:
						p.PunteggioOffertaEconomica = (Pt-k*Pt) * (Pmax - Pi) / (Pmax - Pmin);
						break;
					case 2:
						p.PunteggioOffertaEconomica = (Pt-k*Pt) * (Pi - Pmin) / (Pmax - Pmin);
						break;
					case 3:
						p.PunteggioOffertaEconomica = (Pt - k * Pt) * (Pi - Pmin) / (Pb - Pmin);
						break;
					case 4:
						p.PunteggioOffertaEconomica = Pt*Pmin/Pi;
						break;
					case 5:
						p.PunteggioOffertaEconomica = Pt*(1+Pmax/Pb)/(1+Pi/Pb);
						break;
					case 6:
						p.PunteggioOffertaEconomica = (Pb+Pmin)/(Pb+Pi);
						break;

				}
			}
		}
		/// <summary>
		/// punteggi is fetched before the chosen method runs. Position 1 in
		/// _ListofCriterioCoefficienti ("Confronto a coppie") selects the pairwise method; any
		/// other value falls through to calcDiscrezionale.
		/// </summary>
		public void calcPunteggioOffertaTecnica()
		{
			punteggi = component.getObjects((int)csiObjectsType.tpPunteggioOffertaTecnica);
			if(ExtStrings.indexOf( AssegnaCoefficienti, _ListofCriterioCoefficienti)==1)
				calcPunteggiACoppie();
			else calcDiscrezionale();

			// First phase: for each element, PunteggioMax becomes the highest
			// commissioner-averaged score among participants, the reference that scales the best
			// participant to 1 below.
			foreach (csiElementoOffertaTecnica el in elementi)
			{
				el.PunteggioMax = 0;
				foreach (csiPartecipanteGara p in partecipanti)
				{
					double punto = 0;
					foreach (csiPunteggioOffertaTecnica pun in punteggi)
					{
						if (pun.Partecipante.Equals(p.Nominativo) &&
							pun.ElementoTecnico.Equals(el.Descrizione))
						{
							punto += pun.Punteggio;
						}
					}
					punto /= commissari.Length;
					if (el.PunteggioMax < punto) el.PunteggioMax = punto;
				}
			}
			// Second phase: each participant's total is the sum over elements of (average score /
			// PunteggioMax) * Punti. With averages 0.75 and 0.375, PunteggioMax 0.75 and Punti 20,
			// the two participants get 20 and 10 for that element. Elements whose maximum is 0 are
			// skipped with a message.
			foreach (csiPartecipanteGara p in partecipanti)
			{
				double punteggio = 0;

				foreach (csiElementoOffertaTecnica el in elementi)
				{
					if (el.PunteggioMax == 0)
					{
						component.addMessage("Punteggio max per l'elemento = 0");
						continue;
					}
					double punto = 0;

					foreach (csiPunteggioOffertaTecnica pun in punteggi)
					{
						if (pun.Partecipante.Equals(p.Nominativo) &&
							pun.ElementoTecnico.Equals(el.Descrizione))
						{
							punto += pun.Punteggio;
						}
					}
					punto /= commissari.Length;
					punto /= el.PunteggioMax;

					punteggio += punto * el.Punti;
				}
				p.PunteggioOffertaTecnica = punteggio;
			}
			// Third phase: the per-element breakdown rows are rebuilt from scratch, one per
			// participant and element.
			component.clearData((int)csiObjectsType.tpPunteggioElementoOffertaTecnica);

			foreach (csiPartecipanteGara p in partecipanti)
			{
				double punteggio = 0;

				foreach (csiElementoOffertaTecnica el in elementi)
				{
					double punto = 0;

					foreach (csiPunteggioOffertaTecnica pun in punteggi)
					{
						if (pun.Partecipante.Equals(p.Nominativo) &&
							pun.ElementoTecnico.Equals(el.Descrizione))
						{
							punto += pun.Punteggio;
						}
					}
					punto /= commissari.Length;
					punto /= el.PunteggioMax;

					punteggio += punto * el.Punti;

					csiPunteggioElementoOffertaTecnica row = new csiPunteggioElementoOffertaTecnica(component, 0);
					row.createDataRow();
					row.setDefault();
					row.setVar("Partecipante", p.Nominativo);
					row.ElementoTecnico = el.Descrizione;
					row.Punteggio = Math.Round(punteggio,2);
					component.addNewObject(row);
					// Resetting after each row makes every row hold a single element's weighted
					// score, not a running total.
					punteggio = 0;
				}
			}

		}
		/// <summary>
		/// Lowest-price award. The exclusion count is 10% of the participants rounded up: 12
		/// participants give 1.2, so 2 entries are excluded at each end of the list; 10 give
		/// exactly 1.
		/// </summary>
		public void calcPrezzoMinimo()
		{
			double quinti = partecipanti.Length * 0.1;
			int quintiInt = (int)Math.Truncate(quinti);
			if (quinti - (int)quinti > 0)
				quintiInt++;

			// recupero le offerte ordinate per ribasso
			csiObject[] elenco = component.getObjectsFS(332, "", "Ribasso");

			// esclude il 10% del numero di partecipanti
			// dal valore offerta maggiore
			for (int i = 1; i <= quintiInt;i++)
			{
				// The list from getObjectsFS is ordered by Ribasso; the first quintiInt entries
				// and the last quintiInt entries are marked Escluso. If the two ends cover the
				// whole list, n stays 0, mean and threshold are 0 and no winner is set.
				elenco[i-1].setVar("Stato", "Escluso");
			}
			// esclude il 10% del numero di partecipanti
			// dal valore offerta minore
			for (int i = elenco.Length; i > (elenco.Length-quintiInt); i--)
			{
				elenco[i-1].setVar("Stato", "Escluso");
			}
			// somma i ribassi non esclusi
			int n = 0;
			double somma=0;
			double media =0;
			for( int i =1;i <= elenco.Length;i++)
			{
				if(elenco[i-1].getVarS("Stato").Equals("Escluso")==false)
				{
					somma += elenco[i-1].getVarD("Ribasso");
					n ++;
				}
			}
			setVar("nOfferte", n);
			setVar("sommaRibassi", somma);
			if (n > 0)
				media = somma / n;
			setVar("mediaRibassi", media);
			// calcolo la media degli scarti aritmetici
			int k=0;
			double scarto=0;
			for(int i=1;i<=elenco.Length;i++)
			{
				if (elenco[i - 1].getVarS("Stato").Equals("Escluso") == false)
				{
					double ribasso = elenco[i-1].getVarD("Ribasso");
					if (ribasso > media)
					{
						scarto += ribasso - media;
						k++;
					}
				}
			}
			if (k > 0)
				scarto /= k;
			setVar("mediaScarti", scarto);
			// calcolo la soglia di anomalia
			setVar("sogliaAnomalia", (media+scarto));
			// segno gli anomali
			for(int i=1;i<=elenco.Length;i++)
			{
				if (elenco[i - 1].getVarS("Stato").Equals("Escluso") == false)
				{
					// The threshold is read back from the variable stored just above; only
					// strictly greater ribassi become Anomalo, so in the example 20 stays
					// eligible.
					if (elenco[i - 1].getVarD("Ribasso") > this.sogliaAnomalia)
					{
						elenco[i - 1].setVar("Stato", "Anomalo");
					}
				}
			}
			// scorre l'elenco degli offerenti ordinati
			// partendo dalla più vantaggiosa
			for(int i=elenco.Length;i>=1;i--)
			{
				if (elenco[i-1].getVarS("Stato").Equals("Escluso") == false &&
					elenco[i-1].getVarS("Stato").Equals("Anomalo") == false)
				{
					elenco[i-1].setVar("Stato", "Aggiudicatario");
					setVar("Aggiudicatario", elenco[i-1].getVar("Nominativo"));
					csiAnagrafica ang =(csiAnagrafica)component.getObject((int)csiObjectsType.tpAnagrafica, "Nominativo", this.Aggiudicatario);
					if(ang!=null)
					{
						setVar("AggiudicatarioIndirizzo", ang.Indirizzo);
						setVar("AggiudicatarioComune", ang.Comune);
						setVar("AggiudicatarioProvincia", ang.Provincia);
						setVar("AggiudicatarioCAP", ang.CAP);
					}
					setVar("ribassoAggiudicato", elenco[i- 1].getVarD("Ribasso"));
					return;
				}
			}
		}
		/// <summary>
		/// Order matters only for the last step: the total is the plain sum of the three stored
		/// scores, so all three must be computed first. Formula positions come from the current
		/// lists, so a formula text not found there yields a tipo that computes nothing.
		/// </summary>
		public void calcOffertaEconomica()
		{
			// calcola in base alle formule indicate
			// per l'attribuzione dei punteggi del tempo
			// e dell'offerta economica
			calcPunteggioOffertaTempo(ExtStrings.indexOf(FormulaTempo, _ListofFormuleTempo));
			calcPunteggioOffertaEconomica(
						ExtStrings.indexOf(FormulaPrezzo, _ListofFormulePrezzo),
						k);
			
			// calcola le offerte tecniche attribuite dai
			// commissari per ciascun partecipante tramite
			// il metodo dei confronti a coppie o, in alternativa,
			// con metodo discrezionale
			calcPunteggioOffertaTecnica();

			// somma i punteggi parziali per stilare
			// la graduatoria ed indentificare il vincitore
			foreach (csiPartecipanteGara p in partecipanti)
			{
				p.PunteggioTotale = p.PunteggioOffertaTecnica + 
									p.PunteggioOffertaTempo + 
									p.PunteggioOffertaEconomica;
			}
		}

		/// <summary>
		/// A failed check still returns true; the reasons stay in the component's messages. A
		/// Criterio matching neither list entry runs no calculation.
		/// </summary>
		public override bool recalc(string name)
		{
			if (name.Equals("@calc"))
			{
				if (check() == false)
					return true;
				if (Criterio.Equals(_ListofCriteri[0]))
				{
					calcPrezzoMinimo();
				}
				else if (Criterio.Equals(_ListofCriteri[1]))
				{
					calcOffertaEconomica();
				}
			}
			else if (name.Equals("ImportoGara") || name.Equals("criterio"))
			{
				// Changing the base amount clears the winner, since a stored award no longer
				// matches the new amount.
				setVar("Aggiudicatario", "(non assegnato)");
			}
			return true;
		}
		/// <summary>
		/// Messages are cleared first, so the final count reflects only problems found in this
		/// call. Commissioners and elements are loaded and checked only for the second criterion.
		/// </summary>
		public bool check()
		{
			component.clearMessages();

			// recupero la lista completa dei partecipanti
			partecipanti = component.getObjects((int)csiObjectsType.tpPartecipanteGara);
			// controllo generale dell'esistenza dei partecipanti
			if(Equals(partecipanti,null) || partecipanti.Length==0)
				component.addMessage("Non ci sono partecipanti");

			if (Criterio.Equals(_ListofCriteri[1]))
			{
				// recupero la lista completa dei commissari
				commissari = component.getObjects((int)csiObjectsType.tpCommissarioGara);
				// controllo generale dell'esistenza dei commissari
				if (Equals(commissari, null) || commissari.Length==0)
					component.addMessage("Non ci sono commissari");

				// recupero la lista completa degli elementi dell'offerta
				elementi = component.getObjects((int)csiObjectsType.tpElementoOffertaTecnica);
				
				// controllo generale dell'esistenza degli elementi dell'offerta
				if (Equals(elementi, null) || elementi.Length == 0)
					component.addMessage("Non ci sono elementi di offerta");
				else
				{
					// controllo che i punti degli elementi dell'offerta tecnica
					// corrispondano ai punti dell'offerta tecnica
					int somma = 0;
					foreach (csiObject el in elementi)
					{
						somma += el.getVarI("Punti");
					}
					// Element points must add up to the technical maximum, e.g. elements of 20, 25
					// and 15 for OffertaTecnica 60.
					if (somma != OffertaTecnica)
					{
						component.addMessage("I punti degli elementi tecnici(" + somma.ToString() + 
								") non sono pari ai punti dell'offerta tecnica(" + 
								OffertaTecnica.ToString() + ")");
					}
				}
				// The three maxima must sum to exactly 100, e.g. tempo 10 + economica 30 + tecnica
				// 60.
				if ((OffertaTempo + OffertaEconomica + OffertaTecnica) != 100)
				{
					component.addMessage(
						"Le offerte tecnica,tempo ed economica devono raggiungere il valore del 100% (" +
						OffertaTempo.ToString() + "+" +
						OffertaEconomica.ToString() + "+" +
						OffertaTecnica.ToString() + ")");
				}

			}

			if (component.getCountMessages() > 0)
			{
				component.addMessage("Controllo GARA");
				return false;
			}
			return true;
		}
		#region attributi
		[Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Description("Ente")]
		[Category(catAppalto)]
		public string Ente
		{
			get{return getVarS("Ente");}
			set{setVar("Ente", value);}
		}
		[Description("Indirizzo")]
		[Category("B) Posizione")]
		[Browsable(false)]
		public string EnteIndirizzo
		{
			get { return getVarS("EnteIndirizzo"); }
		}
		[Description("Comune")]
		[Category("A) Generale")]
		[Browsable(false)]
		public string EnteComune
		{
			get { return getVarS("EnteComune"); }
		}
		[Description("Provincia")]
		[Category("B) Posizione")]
		[Browsable(false)]
		public string EnteProvincia
		{
			get { return getVarS("EnteProvincia"); }
		}
		[Description("CAP")]
		[Category("B) Posizione")]
		[Browsable(false)]
		public string EnteCAP
		{
			get { return getVarS("EnteCAP"); }
		}
		[Editor(typeof(edsTextEditor), typeof(UITypeEditor)),
		TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Oggetto")]
		[Category(catAppalto)]
		public string Oggetto
		{
			get{return getVarS("Oggetto");}
			set{setVar("Oggetto", value);}
		}
		[Description("C.I.G.")]
		[Category(catAppalto)]
		public string CIG
		{
			get{return getVarS("CIG");}
			set{setVar("CIG", value);}
		}
		[Description("C.U.P.")]
		[Category(catAppalto)]
		public string CUP
		{
			get{return getVarS("CUP");}
			set{setVar("CUP", value);}
		}
		[Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor)),
		DisplayName("Data"), Description("Data di scadenza"), Category(catAppalto)]
		public DateTime Data
		{
			get{return getVarDateTime("Data");}
			set{setVar("Data", value);}
		}
		[DisplayName("Criterio selezione offerta"), 
		Description("Criterio di selezione della migliore offerta"), 
		Category(catAppalto)]
		[TypeConverter(typeof(GareStringConverter))]
		[Refresh(true)]
		public string Criterio
		{
			// getCheckString receives the first criterion as its default; the same pattern gives
			// Metodo, AssegnaCoefficienti and both formulas the first entry of their lists.
			get{return getCheckString("Criterio", _ListofCriteri[0]);}
			set{setVar("Criterio", value);}
		}
		[DisplayName("Lavori a corpo"), Range("[1000;10000000]"), 
		Description("Importo lavori a corpo [euro]"), Category(catAppalto)]
		public double ImportoLavCorpo
		{
			get{return getVarD("ImportoLavCorpo");}
			set{setVarRange("ImportoLavCorpo", value);}
		}
		[DisplayName("Lavori a misura"), Range("[1000;10000000]"), 
		Description("Importo lavori a misura [euro]"), Category(catAppalto)]
		public double ImportoLavMisura
		{
			get{return getVarD("ImportoLavMisura");}
			set{setVarRange("ImportoLavMisura", value);}
		}
		[DisplayName("Lavori per la sicurezza"), Range("[1000;10000000]"), 
		Description("Importo lavori per la sicurezza [euro]"), Category(catAppalto)]
		public double ImportoLavSicurezza
		{
			get{return getVarD("ImportoLavSicurezza");}
			set{setVarRange("ImportoLavSicurezza", value);}
		}
		[DisplayName("Importo a base di gara"), Range("[1000;10000000]"), 
		Description("Importo a base di gara [euro]"), Category(catAppalto)]
		public double ImportoGara
		{
			get{return getVarD("ImportoGara");}
			set{setVarRange("ImportoGara", value);}
		}
		[Range("[10;1000]"),
		Description("Durata dell'appalto [giorni]"), Category(catAppalto)]
		public int Durata
		{
			get{return getVarI("Durata");}
			set{setVarRange("Durata", value);}
		}
		// ribasso offerte
		[DisplayName("Numero di offerte"), 
		Description("Numero di offerte selezionate"), Category(catPrezzoMinimo)]
		public int nOfferte{get{return getVarI("nOfferte");}}
		[DisplayName("Somma ribassi"), 
		Description("Somma dei ribassi relativi alle offerte non escluse"), 
		Category(catPrezzoMinimo)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double sommaRibassi {get { return getVarD("sommaRibassi");}}
		[DisplayName("Media ribassi"), 
		Description("Media aritmetica dei ribassi relativi alle offerte non escluse"), 
		Category(catPrezzoMinimo)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double mediaRibassi {get { return getVarD("mediaRibassi");}}
		[DisplayName("Media scarti"), 
		Description("Media aritmetica degli scarti relativi alle offerte non escluse"), 
		Category(catPrezzoMinimo)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double mediaScarti {get { return getVarD("mediaScarti");}}
		[DisplayName("Soglia anomalia"), 
		Description("Soglia di anomalia"), Category(catPrezzoMinimo)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double sogliaAnomalia {get { return getVarD("sogliaAnomalia");}}
		[DisplayName("Ribasso aggiudicato"), 
		Description("Ribasso offerto dalla ditta aggiudicataria"), Category(catPrezzoMinimo)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double ribassoAggiudicato {get { return getVarD("ribassoAggiudicato");}}

		// criteri valutazione OEP
		[Description("Metodo di calcolo dell'offerta tecnica"), 
		Category(catOffertaEconomica)]
		[TypeConverter(typeof(GareStringConverter))]
		public string Metodo
		{
			get{return getCheckString("Metodo", _ListofMetodi[0]);}
			set{setVar("Metodo", value);}
		}
		[Description("Criterio di assegnazione dei coefficienti"), Category(catOffertaEconomica)]
		[TypeConverter(typeof(GareStringConverter))]
		public string AssegnaCoefficienti
		{
			get { return getCheckString("AssegnaCoefficienti", _ListofCriterioCoefficienti[0]); }
			set { setVar("AssegnaCoefficienti", value); }
		}
		[Range("[0;100]"),
		Description("Punteggio max dell'offerta tecnica"), Category(catOffertaEconomica)]
		public int OffertaTecnica
		{
			get{return getVarI("OffertaTecnica");}
			set{setVarRange("OffertaTecnica", value);}
		}
		[Range("[0;100]"),
		Description("Punteggio max dell'offerta tempo"), Category(catOffertaEconomica)]
		public int OffertaTempo
		{
			get{return getVarI("OffertaTempo");}
			set{setVarRange("OffertaTempo", value);}
		}
		[Description("Formula per il punteggio del tempo"), 
		Category(catOffertaEconomica)]
		[TypeConverter(typeof(GareStringConverter))]
		public string FormulaTempo
		{
			get{return getCheckString("FormulaTempo", _ListofFormuleTempo[0]);}
			set{setVar("FormulaTempo", value);}
		}
		[Range("[0;100]"),
		Description("Punteggio max dell'offerta economica"), Category(catOffertaEconomica)]
		public int OffertaEconomica
		{
			get{return getVarI("OffertaEconomica");}
			set{setVarRange("OffertaEconomica", value);}
		}
		[Description("Formula per il punteggio del prezzo"), 
		Category(catOffertaEconomica)]
		[TypeConverter(typeof(GareStringConverter))]
		public string FormulaPrezzo
		{
			get{return getCheckString("FormulaPrezzo", _ListofFormulePrezzo[0]);}
			set{setVar("FormulaPrezzo", value);}
		}
		[Range("[0;1]"),
		Description("Coefficiente della formula del prezzo"), 
		Category(catOffertaEconomica)]
		public double k
		{
			get{return getVarD("k");}
			set{setVarRange("k", value);}
		}

		// riepilogativi
		[DisplayName("Partecipanti"),
		Description("Numero di partecipanti"), Category(catRiepilogo)]
		public int NumPartecipanti
		{
			// Reading this property also stores the current participant count in the
			// NumPartecipanti variable and returns what setVarI gives back; the two properties
			// below do the same for commissioners and elements.
			get{return setVarI("NumPartecipanti",component.getDataCount((int)csiObjectsType.tpPartecipanteGara));}
		}
		[DisplayName("Commissari"),
		Description("Numero di commissari"), Category(catRiepilogo)]
		public int NumCommissari
		{
			get{return setVarI("NumCommissari",component.getDataCount((int)csiObjectsType.tpCommissarioGara));}
		}
		[DisplayName("Elementi dell'offerta tecnica"),
		Description("Numero di elementi dell'offerta tecnica"), Category(catRiepilogo)]
		public int NumElementiOffertaTecnica
		{
			get{return setVarI("NumElementiOffertaTecnica",component.getDataCount((int)csiObjectsType.tpElementoOffertaTecnica));}
		}
		[Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[Description("Aggiudicatario"), Category(catRiepilogo)]
		public string Aggiudicatario
		{
			get { return getVarS("Aggiudicatario"); }
			set { setVar("Aggiudicatario", value); }
		}
		[Description("Indirizzo")]
		[Category(catRiepilogo)]
		[Browsable(false)]
		public string AggiudicatarioIndirizzo
		{
			get { return getVarS("AggiudicatarioIndirizzo"); }
		}
		[Description("Comune")]
		[Category(catRiepilogo)]
		[Browsable(false)]
		public string AggiudicatarioComune
		{
			get { return getVarS("AggiudicatarioComune"); }
		}
		[Description("Provincia")]
		[Category(catRiepilogo)]
		[Browsable(false)]
		public string AggiudicatarioProvincia
		{
			get { return getVarS("AggiudicatarioProvincia"); }
		}
		[Description("CAP")]
		[Category(catRiepilogo)]
		[Browsable(false)]
		public string AggiudicatarioCAP
		{
			get { return getVarS("AggiudicatarioCAP"); }
		}
		/// <summary>
		/// Counts participants whose Stato is "Escluso", the value calcPrezzoMinimo writes;
		/// NumAnomali below does the same for "Anomalo".
		/// </summary>
		[DisplayName("Esclusi"), 
		Description("Numero di offerte escluse"), 
		Category(catRiepilogo)]
		public int NumEsclusi
		{
			get{
				return setVarI("NumEsclusi", component.getDataCount(
					(int)csiObjectsType.tpPartecipanteGara, "Stato", "Escluso"));
			}
		}
		[DisplayName("Anomali"),
		Description("Numero di offerte anomale"), Category(catRiepilogo)]
		public int NumAnomali
		{
			get
			{
				return setVarI("NumAnomali", component.getDataCount(
					(int)csiObjectsType.tpPartecipanteGara, "Stato", "Anomalo"));
			}
		}
		#endregion
		/// <summary>
		/// Marks the values as standard and exclusive, so the grid offers a drop-down limited to
		/// the list chosen by property name; any other property gets null.
		/// </summary>
		public class GareStringConverter : System.ComponentModel.StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(
				ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name == "Metodo")
				{
					return new StandardValuesCollection(csiGara._ListofMetodi);
				}
				else if (context.PropertyDescriptor.Name == "Criterio")
				{
					return new StandardValuesCollection(csiGara._ListofCriteri);
				}
				else if (context.PropertyDescriptor.Name == "FormulaPrezzo")
				{
					return new StandardValuesCollection(csiGara._ListofFormulePrezzo);
				}
				else if (context.PropertyDescriptor.Name == "FormulaTempo")
				{
					return new StandardValuesCollection(csiGara._ListofFormuleTempo);
				}
				else if (context.PropertyDescriptor.Name == "AssegnaCoefficienti")
				{
					return new StandardValuesCollection(csiGara._ListofCriterioCoefficienti);
				}
				return null;
			}
		}
        /// <summary>
        /// The template path is the output path plus "gare\\object.Template.&lt;index&gt;.docx".
        /// Mode 2 only opens the template for editing and returns null; index 1 prints the award
        /// report, index 2 the pairwise matrix, and any other index prints nothing and returns an
        /// empty string.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
			string outpath = component.getOutputPath();
            string template = component.getOutputPath() + "gare\\object.Template." + index.ToString() + ".docx";
            csiActionCommand cmd = new csiActionCommand(component, this);

			// visualizzazione diretta del template
			if(mode == 2)
			{
				cmd.ShowDocumentEditor(template, false);
				return null;
			}
			switch (index)
			{
				case 1:
					cmd.PrintProcess(title, new csiPrintDocument.printDocDelegate(printVerbaleAggiudicazione), template, mode);
					break;
				case 2:
					cmd.PrintProcess(title, new csiPrintDocument.printDocDelegate(printMatriceTriangolare), template, mode);
					break;

			}
			return "";
		}

		/// <summary>
		/// Mode 1 overrides the view format (default pdf) with the edit format (default docx); both
		/// come from configuration. Tables are expanded before convertText, and getOutput is read
		/// only after close.
		/// </summary>
		public string printVerbaleAggiudicazione(string template, int mode)
		{
			// 0 visualizzo PDF (view)
			// 1 visualizzo DOCX (edit)
			csiPrintDocument doc = new csiPrintDocument(
				component, "Gara", 1);
			doc.setFormatExt(csiConfig.getValue("Document.ViewFormat","pdf"));
			if (mode == 1)
				doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

			doc.open(template);

			// estensione tabelle
			doc.expandTables(true);

			doc.convertText();

			doc.close();

			return doc.getOutput();
		}


		/// <summary>
		/// Builds the matrix only for the first commissioner (icomm is never advanced) and returns
		/// an empty string when participants, commissioners or elements are missing. Elements
		/// without pair rows for that commissioner are skipped.
		/// </summary>
		public string printMatriceTriangolare(string template, int mode)
		{
			// preparazione data di stampa
			csiGara gara = this;
			int ncampi= gara.NumPartecipanti;
			int ncomm= gara.NumCommissari;
			int nelem= gara.NumElementiOffertaTecnica;

			if (ncampi == 0 || ncomm==0 || nelem == 0) return "";
			int icomm = 1;
			int ielem=1;
			component.setCurrentObject((int)csiObjectsType.tpCommissarioGara, icomm);
			component.setCurrentObject((int)csiObjectsType.tpElementoOffertaTecnica, ielem);
			csiCommissarioGara curcomm = (csiCommissarioGara)component.getObject((int)csiObjectsType.tpCommissarioGara, icomm);

			csiObject[] partecipanti =
				component.getObjects((int)csiObjectsType.tpPartecipanteGara);
			csiElementoOffertaTecnica curelem = null;
			csiObject[] punteggicoppie = null;
			int[] somme = new int[partecipanti.Length];
			double[] coeff = new double[partecipanti.Length];

			// inizializzazione stampa
			csiPrintDocument doc = new csiPrintDocument(component, "Gara", 1);
			doc.setFormatExt(csiConfig.getValue("Document.ViewFormat","pdf"));
			if (mode == 1)
				doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

			doc.open(template);

			doc.convertText();

			for (int ne = 1; ne <= nelem; ne++)
			{
				curelem = (csiElementoOffertaTecnica)component.getObject(
					(int)csiObjectsType.tpElementoOffertaTecnica, ne);

				if (Equals(curelem, null)) continue;

				punteggicoppie = component.getObjects(337,
					"Commissario", curcomm.Nominativo,
					"ElementoTecnico", curelem.Descrizione,true);
				if (Equals(punteggicoppie, null) || punteggicoppie.Length == 0) continue;
				component.setCurrentObject((int)csiObjectsType.tpElementoOffertaTecnica, ne);

				for (int i = 1; i <= ncampi; i++)
				{
					somme[i-1]=0;
				}
				doc.appendText("ELEMENTO TECNICO: "+curelem.Descrizione);

				// The table has one row more than there are participants. Row 1 is the grey header
				// with "OFF" and then getAAA labels for columns 2 to n; row i carries participant
				// i-1's label in column i-1, so pairs land above that diagonal.
				if (doc.createNewTable(ncampi + 1, ncampi, 0.0, 30.0) > 0)
				{
					doc.setSingolBorderTable(1);
					for (int j = 1; j <= ncampi; j++)
					{
						for (int i = 1; i <= ncampi; i++)
						{
							doc.setCenterAlignmentTable(j, i);
						}
					}
					for (int i = 1; i <= ncampi; i++)
					{
						doc.setBkTable(1, i, System.Drawing.Color.Gray);
						if (i > 1)
						{
							doc.setTextTable(1, i, csiNumerator.getAAA(i));
						}
						else
						{
							doc.setTextTable(1, i, "OFF");
						}

					}
					for (int i = 2; i <= ncampi; i++)
					{
						doc.setTextTable(i, i - 1, csiNumerator.getAAA(i-1));
						for (int j = i; j <= ncampi; j++)
						{
							doc.setSingolBorderTable(i, j);
						}
					}
					// The loop variable k hides the k property inside this loop. Sums: a positive
					// score adds its value to A, a negative one adds its absolute value to B, and
					// zero adds 1 to each.
					for (int k = 1; k <= punteggicoppie.Length; k++)
					{
						csiPunteggioACoppieOffertaTecnica comm = (csiPunteggioACoppieOffertaTecnica)punteggicoppie[k - 1];
						// pos partecipante a
						int posi = csiComponent.indexOf(comm.PartecipanteA, partecipanti, "Nominativo");
						int posj = csiComponent.indexOf(comm.PartecipanteB, partecipanti, "Nominativo");

						if (comm.Punteggio > 0)
						{
							somme[posi - 1] += Convert.ToInt16(comm.Punteggio);
						}
						else if (comm.Punteggio < 0)
						{
							somme[posj - 1] += Convert.ToInt16(Math.Abs(comm.Punteggio));
						}
						else if (comm.Punteggio == 0)
						{
							somme[posi - 1]++;
							somme[posj - 1]++;
						}
						// indexOf is treated as 1-based with 0 for a missing name. The pair (posi,
						// posj) is written at row posi+1, column posj: the winner's label plus the
						// points, or both labels for a tie; participants 1 and 3 land in row 2,
						// column 3.
						if (posi != 0 && posj != 0)
						{
							if (comm.Punteggio > 0)
							{
								doc.setTextTable(posi + 1, posj, csiNumerator.getAAA(posi)+Math.Abs(comm.Punteggio).ToString());
							}
							else if (comm.Punteggio < 0)
							{
								doc.setTextTable(posi + 1, posj,  csiNumerator.getAAA(posj)+Math.Abs(comm.Punteggio).ToString());
							}
							else if (comm.Punteggio == 0)
							{
								doc.setTextTable(posi + 1, posj, csiNumerator.getAAA(posi) + "-" + csiNumerator.getAAA(posj));
							}
						}
					}
				}

				for (int i = 1; i <= ncampi; i++)
				{
					// The coefficient column is filled with the sums unchanged.
					coeff[i-1] =  somme[i-1];
				}

				// The second table lists each participant's label with its sum and coefficient,
				// one row per participant under a header row.
				if (doc.createNewTable(ncampi + 1, 3, 0.0, 60.0) > 0)
				{
					for (int j = 1; j <= ncampi + 1; j++)
					{
						doc.setSingolBorderTable(j);// riga
					}
					for (int j = 1; j <= ncampi + 1; j++)
					{
						for (int i = 1; i <= 2; i++)
						{
							doc.setCenterAlignmentTable(j, i);
						}
					}
					doc.setTextTable(1, 1, "Part.");
					doc.setTextTable(1, 2, "Somma");
					doc.setTextTable(1, 3, "Coeff.");

					for (int i = 2; i <= ncampi+1; i++)
					{
						doc.setTextTable(i, 1, csiNumerator.getAAA(i - 1));
						doc.setTextTable(i, 2, somme[i - 2].ToString());
						doc.setTextTable(i, 3, coeff[i - 2].ToString());
					}
				}

			}

			doc.close();

			return doc.getOutput();
		}
	}
}
