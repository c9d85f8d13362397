namespace selbeZa {
	using System;
	using System.IO;
	using System.Collections.Generic;
	using System.Net.Http;
	using Newtonsoft.Json;

	using zenlelixParameter;
	using static System.Math;
	using static selbeZa.ExtStrings;

	public partial class Plinto {
		// Dati Geometrici
		// Dado
		public double dadoLx;
		public double dadoLy;
		public double dadoH;
		public double dadoR;

		// Bicchiere
		public double bicLx;
		public double bicLy;
		public double bicH;
		public double bicSpessInf;
		public double bicSpessSup;

		// Pilastro
		public double pilLx;
		public double pilLy;
		public double pilPosX;
		public double pilPosY;
		public double pilH;
		public double pilInflX;
		public double pilInflY;

		// Magrone
		public double magSporg;
		public double magH;

		// Dati Generali
		private double Zposa;

		private bool bFalda;
		private double ZFalda;

		private double N;
		private double Mx;
		private double Tx;
		private double My;
		private double Ty;

		private double coeffN;

		private string pliRck;
		private string pliFeB;
		private double pliGammacls;
		private double pliSigmacAmm;
		private double pliSigmafAmm;
		private double pliTauc0;
		private double pliTauc1;

		private string bicRck;
		private string bicFeB;
		private double bicGammacls;
		private double bicSigmacAmm;
		private double bicSigmafAmm;
		private double bicTauc0;
		private double bicTauc1;
		private double bicDiam;
		private double bicDiamS;

		private string paliRck;
		private string paliFeB;
		private double paliGammacls;
		private double paliSigmacAmm;
		private double paliSigmafAmm;
		private double paliTauc0;
		private double paliTauc1;
		private double Diam;

		private int NFminSup;
		private int NFminInf;
		private int FerriSup;
		private double DiamRip;
		private double PercRip;
		private double IntRip;
		private bool bRipSup;
		private double Copr;
		private double Lanc;
		private bool bSezInsuff;
		private double hCar;
		private double hCarPianta;
		private double hCarSezione;
		private int Griglia;
		private double PassoGriglia;
		private bool FillCheck;
		private int TipoFormula;
		private bool FlagBicchiere;
		private int MediaStrati;

		// Platea su pali
		private double DiamPali;
		private double LPali;
		private int TipoPali;
		private int VincTesta;
		private int SchemaPali;
		private double IntPali;
		private double RicoprPali;
		private int tipoArm;

		private bool IsCalc;

		public List<StratoTerreno> Strati;
		public List<Palo> Pali;
		public List<FerroBase> Ferri;
		public List<MensolaRes> MensoleRes;
		public List<FerroBicchiere> FerriBicchiere;

		public ParametersList matCls; // materiale
		public ParametersList matFeB;

		List<Combinazione> Combinazioni;
		Combinazione comb;
		Combinazione Inviluppo; // combinazione inviluppo delle sollecitazioni
		StratoTerreno strato;
		StratoTerreno stratoSel;
		StratoTerreno stratoLast;
		StratoTerreno stratop;
		Palo palo;
		Palo paloSel;
		FerroBase ferro;
		FerroBase ferroSel;
		FerroBicchiere ferrobic;
		FerroBicchiere ferrobicSel;

		MensolaRes mensRes;
		MensolaResXY mensResXY;
		MensolaResXY mensResXY2;
		retta r, r1, rperp1, rperp2, rperp3, rperp4, rpar, rpar1, ro, rv;

		int TipoPlinto;

		double Fr;                // forza raddrizzante
		double T;                 // Azione Tagliante
		double Kt;                // coefficiente di sicurezza allo scorrimento
		double Mrib;              // Momento ribaltante
		double Mstab;             // Momento stabilizzante
		double Km;                // coefficiente di sicurezza al ribaltamento
		double Kq;                // coefficiente di sicurezza al carico limite

		int TipoMensola;

		double Lx, Ly;                      // Lx, Ly sbordi
		double An, Al;
		double Apil;
		double Wtot;
		double InerziaX, InerziaY;
		double Pp;                // peso proprio della struttura
		double Pmagr;             // peso proprio del magrone
		double Pmagronelibero;    // peso proprio del magrone non in regione delimitata dallo scavo
		double PterrSopraMagrone; // peso del terreno disposto sul magrone
		double Pterr;             // peso proprio del terreno
		double Qtot;              // carico verticale portato totale
		double Xqtot, Yqtot;      // posizione del carico risultante in base y0=0
		double Ecc;
		double C;
		double dx;
		double Eccx;                // eccentricita del carico rispetto al centro dell'area di contatto
		double Cx;                  // tensione dovuta al carico
		double qdX, qsX;
		double asseX;
		double Eccy;                // eccentricita del carico rispetto al centro dell'area di contatto
		double Cy;                  // tensione dovuta al carico
		double qdY, qsY;
		double asseY;
		double qcentr, qmin, qmax, qmedia;
		double LunghM;              // lunghezza asse neutro della pressione
		double AreaM;               // area di contatto complessiva con il terreno
		double xg, yg;              // centro dell'area di contatto
		double Press;               // Pressione sull'area di contatto
		double sigma; // tensione dovuta al carico

		// Carico Limite
		double Npunz;   // condizioni di carico limite
		double Nc;     // fattori di capacita portante
		double Nq;     // fattori di capacita portante
		double Ng;     // fattori di capacita portante
		double FATG, FATC, FATQ; // fattori
		double Qlim;	// carico limite
		double Qamm;    // carico limite ammissibile
		bool VerifLim; // verifica di Q

		double B;       // parametri
		double Hrott;

		double To; // forza di attrito
		double Tmax;
		double DT;
		double Dz;
		double Tmagr;
		double Mmagr;
		double PressMagr;

		// Verifiche a Ribaltamento e Scorrimento
		double xpil, ypil;
		double xpils, xpild;
		double ypils, ypild;
		double[] pilx, pily;
		double Base, H;
		double XzposaD, YzposaD;
		double XzposaS, YzposaS;
		double XXzposaD, YYzposaD;
		double XXzposaS, YYzposaS;
		double xr, yr;          // coordinate del punto di richiesta dello scorrimento
		double ex, ey;          // eccentricita rispetto al centro del magrone per stab. globale
		double coeffy, coeffm, coeffnn; // coefficienti di sicurezza a ribaltamento per stab. globale
		double FIx, FIy, FIxx, FIyy, FIxy;
		double Pmax;            // punto di pressione massima
		int IndicePaloNMax;     // palo con il numero di pali maggiore
		double Tirante;         // tirante di trazione in fondazione
		double AfTir;           // armatura necessaria al tirante di trazione
		double sigmaf;
		string CombMaxTir;      // nome della combinazione critica per il tirante della fondazione
		int IndicePaloTirMax;   // palo con il massimo di Npalo e massima combinazione
		double Puntone;
		double Ac;              // sezione di cls necessaria alla diagonale compressa
		double sigmac;
		int NFerriBielle;         // numero di ferri del tirante
		string MoltFerri;         // stringa per memorizzare il calcolo della disposizine ferri di punzonamento
		double NPunzP, NPunzPl; // forza punzonante massima su un palo e forza punzonante massima su un palo limite 
		double tauPunzP, tauPunzPl; // tensione di punzonamento max su un palo e tensione di punzonamento massima su un palo limite

		// Parametri di Verifica Sezione bicchiere
		double xs, xrib;
		double intf;
		int nfx, nfy;          // numero di ferri 
		int nsagx, nsagy;          // numero di ferri 
		int nfilx, nfily;          // numero di ferri 
		double Anc;               // lunghezza di ancoraggio in m

		// Parametri di Verifica Sezione bicchiere
		double bicAfsSup;
		double bicAfsInf;
		double bicAfSup;     // area di armatura metallica superiore
		double bicAfInf;     // area di armatura metallica inferiore
		int bicStaffeSup;   // numero di staffe per sezione in direzione?
		int bicStaffeInf;   // numero di staffe per sezione in direzione?
		double bicSigmaStSup; // differenza di sforzo verticale tra i profili di taglio sup e inf
		double bicSigmaStInf; // differenza di sforzo verticale tra i profili di taglio sup e inf
		double bicxo;
		double[] bicxzero, bicpi, bicps;
		int[] flagbicxo;
		double bicSsup, bicSinf;
		int bicFerriFlesX;    // numero di ferri ai flessi  lungo l'intera base in X
		int bicFerriFlesY;    // numero di ferri ai flessi lungo l'intera base in Y
		double bicSigmaFFles; // sforzo in acciaio dei ferri predimensionati ai flessi
		double bicSigmaCFles; // sforzo in calcestruzzo dei ferri predimensionati ai flessi
		double bicAfFles; // area di metallo dei ferri predimensionati ai flessi
		double bicMx, bicMy;
		sezRettCA sezRc;

		int VerificheMetodo;

		double Klim;

		int condizioneSL;
		double wk;
		double wlim;
		int AmbFess;
		int ArmFess;
		int FlagFessurazione;

		public List<string> warnings;
		public List<string> log;
		public List<string> msg;
		public bool bLogActive = true;
		public bool[] logFlags = { true };

		public Plinto() { init(false); }        // disattiva il log
		public Plinto(bool bLog) { init(bLog); }   // passare true per forzare il log

		// Inizializza la struttura dei dati
		public void init(bool bLog) {
			warnings = new List<string>(); // lista degli avvisi
			log = new List<string>();      // lista del log da scrivere su file
			msg = new List<string>();      // lista dei messaggi di warning ed errore
			bLogActive = bLog;
			matCls = new ParametersList("Cls"); // materiale
			matFeB = new ParametersList("FeB"); // materiale
			Strati = new List<StratoTerreno>();
			Pali = new List<Palo>();
			Ferri = new List<FerroBase>();
			MensoleRes = new List<MensolaRes>();
			FerriBicchiere = new List<FerroBicchiere>();
			Combinazioni = new List<Combinazione>();
			pilx = new double[4];  // coordinate x del perimetro del pilastro per le differenze finite per i ferri
			pily = new double[4];  // coordinate y del perimetro del pilastro per le differenze finite per i ferri
		}

		// Inizializza i materiali
		public void initMateriali() {
			addLog(" initMateriali()");
			pliGammacls = Convert.ToDouble(matCls.get("ps", 0.0));
		}

		// svuota la lista delle combinazioni
		public void clearCombinazioni() {
			Combinazioni.Clear();
		}

		// restituisce il numero di combinazioni
		public int getCombinazioneCount() {
			return Combinazioni.Count;
		}

		// aggiunge una combinazione alla lista
		public void addCombinazione(string Nome, string verifica, string analisi, ParametersList condizioni, ParametersList opzioniSismiche) {
			Combinazione cc = new Combinazione();
			cc.Nome = Nome;
			cc.condizioni = condizioni;
			cc.opzioniSismiche = opzioniSismiche;
			// The list index is shifted down by one so that the first entry of the list maps to
			// enum value 0.
			cc.verifica = (TipoVerifica)(ExtStrings.indexOf(verifica, _ListofVerifica) - 1);
			cc.analisi = (Muro.TipoAnalisi)(ExtStrings.indexOf(analisi, Muro._ListofAnalisi) - 1);
			Combinazioni.Add(cc);
		}

		// restituisce una lista di parametri della combinazione
		public ParametersList getParametersCombinazione(string Nome) {
			Combinazione cc = null;
			// "Inviluppo" is a reserved name that returns the envelope combination rather than
			// searching the list.
			if (Nome.Equals("Inviluppo")) cc = Inviluppo;
			else {
				// The 1-based loop mirrors the other loops in this class; the first combination
				// whose name matches wins.
				for (int i = 1; i <= Combinazioni.Count; i++) {
					if (Combinazioni[i - 1].Nome.Equals(Nome)) {
						cc = Combinazioni[i - 1];
						break;
					}
				}
			}

			// Returns null when no combination has this name. It also returns null for "Inviluppo"
			// while the envelope has not been set.
			if (cc == null) return null;

			ParametersList PM = new ParametersList(Nome);
			PM.set("Xb", cc.Xb);
			PM.set("Yb", cc.Yb);
			PM.set("Txb", cc.Txb);
			PM.set("Tyb", cc.Tyb);
			PM.set("ka", cc.ka);
			PM.set("Spa", cc.SpintaA.R);
			PM.set("Spaoriz", cc.SpintaA.H);
			PM.set("Spve", cc.SpintaA.V);
			PM.set("Lstat", cc.SpintaA.y);
			PM.set("Spiw", cc.SpintaW.R);
			PM.set("Orw", cc.SpintaW.H);
			PM.set("Lanw", cc.SpintaW.y);
			PM.set("ksisma", cc.ksisma);
			PM.set("Delta", cc.Delta);
			PM.set("Lan1", cc.Lan1);
			PM.set("SpintaSismica", cc.SpintaS.R);
			PM.set("Lsism", cc.SpintaS.y);
			PM.set("Spip", cc.Spip);
			PM.set("Piph", cc.Piph);
			PM.set("Pipv", cc.Pipv);
			PM.set("Lap", cc.Lap);
			PM.set("Snv", cc.Snv);
			PM.set("Taglio", cc.Taglio);
			PM.set("Theta", cc.Theta);
			PM.set("Ecc", cc.Ecc);
			PM.set("QQ1", cc.QQ1);
			PM.set("QQ2", cc.QQ2);
			PM.set("krr", cc.krr);
			PM.set("ktt", cc.ktt);
			PM.set("kqq", cc.kqq);
			PM.set("kStab", cc.Kstab);
			PM.set("Gm", cc.Gm);
			PM.set("Ppt", cc.Ppt);
			PM.set("Ppq", cc.Ppq);
			PM.set("InerziaGmV", cc.InerziaVM);
			PM.set("InerziaPptV", cc.InerziaVTer);
			PM.set("InerziaGmH", cc.InerziaHM);
			PM.set("InerziaPptH", cc.InerziaHTer);
			PM.set("Rd", cc.Rd);
			PM.set("Ed", cc.Ed);
			return PM;
		}
		// FUNZIONI PRINCIPALI

		// restituisce messaggi di errore specifici
		private void SetError(Err errCode) {
			SetError(errCode.ToString());
		}

		// genera un errore
		private void SetError(string msg) {
			throw (new System.Exception(msg));
		}

		// Aggiunge un messaggio di avviso all'utente
		private void AddError(string msg) {
			throw (new System.Exception(msg));
		}

		// aggiunge un testo al log
		private void addLog(string msg) {
			if (bLogActive) log.Add(msg);
		}

		private void addLog(string msg, int flag) {
			// The flag is 1-based, so flag 1 reads logFlags[0]. With the default one-entry array
			// only flag 1 is valid.
			if (bLogActive && logFlags[flag - 1]) log.Add(msg);
		}

		// salva il log su file
		public void saveLog(string filename) {
			if (bLogActive) File.WriteAllLines(filename, log.ToArray());
		}

		// Imposta i valori dei coefficienti di sicurezza e altri parametri relativamente alla combinazione
		private void ImpostaDatiCombinazione() {
			addLog(" ImpostaDatiCombinazione()");
			VerificheMetodo = 1;

			// condizioneSL is 0 for ultimate limit state combinations and 1 for every other kind
			// of check.
			condizioneSL = (comb.verifica == TipoVerifica.SLU) ? 0 : 1;

			// Each safety coefficient defaults to 1.0 when the combination does not define it,
			// which leaves the limit values unreduced.
			Kt = comb.condizioni.get("TauBlk", 1.0);
			Km = comb.condizioni.get("RibBlk", 1.0);
			Kq = comb.condizioni.get("QlimBlk", 1.0);
			addLog($"  coefficienti: Kt={Kt:0.##} Km={Km:0.##} Kq={Kq:0.##}");
		}

		// salava i risultati dell'analisi della platea
		private void SalvaRisultatiCombinazione() {
			addLog(" SalvaDatiCombinazione()");
			comb.Gm = Pp;
			comb.Ppt = Pterr;
			comb.ktt = Kt;
			comb.krr = Km;
			// The global stability coefficient is always stored as zero here.
			comb.Kstab = 0;
		}

		// calcola la platea
		public void calculate() {

			// Must run first because every weight computed later is multiplied by pliGammacls.
			initMateriali();
			condizioneSL = 0;
			IsCalc = false;

			if (FlagBicchiere) {
				if (bicLx < pilLx || bicLy < pilLy) SetError("Attenzione bicchiere più piccolo del pilastro");
			}

			// Ferri is cleared once, before the loop, so bars assigned in every combination
			// accumulate in it.
			Ferri.Clear();
			nfx = nfy = nfilx = nfily = 0;
			// Lanc is a multiple of the bar diameter in mm, so the result is in metres. Example:
			// Lanc=40 and Diam=16 give 0.64 m.
			Anc = Lanc * Diam / 1000;    //mm->m

			for (int iii = 1; iii <= Combinazioni.Count; iii++) { //Numero di combinazioni
				comb = Combinazioni[iii - 1];
				addLog(" COMBINAZIONE #" + comb.Nome);

				// Carica i dati della combinazione corrente e imposta coefficienti di sicurezza
				ImpostaDatiCombinazione();
				// Every check below reads Qtot, T, the plan sizes and the column position set
				// here. This call must therefore stay ahead of them.
				CalcolaGeometriaECarichi();

				if (TipoPlinto == 0) { // fondazione diretta
									   // Carico Limite
					CalcolaPressioniLim();

					// carico limite
					VerificaCaricoLimite();

					// Verifiche di Stabilità (ribaltamento e scorrimento)
					VerificheStabilita();

					// Calcolo delle mensole
					CalcolaMensole();

					// Dimensionamento delle armature a flessione
					DimensionaArmaturaFlessione(0);
					DimensionaArmaturaFlessione(1);

					// Assegna le aree del ferro a flessione
					AssegnaAfFlessione();

					// Calcolo del taglio
					CalcolaTaglio();

					// Assegna Ferri
					AssegnaFerri();

					// Verifiche a resistenza
					VerificheResistenza();
				}

				else if (TipoPlinto == 1) { // fondazione su pali
					// More than one pile is solved as a group. A single pile takes the whole load
					// directly.
					if (Pali.Count > 1) CalcolaSforziNPali();
					else CalcolaSforziSingoloPalo();

					// armatura necessaria alla trazione e dimensionamento delle bielle compresse
					CalcolaArmaturaConBielle();

					// verifica il punzonamento dei pali
					VerificaPunzonamento();

					AssegnaFerri();
				}

				// Dimensionamento del bicchiere su cui poggia il pilastro (vado a sezione rettangolare)
				if (FlagBicchiere) {

					// The socket bars are rebuilt for each combination, so after the loop only the
					// last combination's socket bars remain.
					FerriBicchiere.Clear();

					// Calcolo del momento all'incastro equivalente e verifica a pressoflessione della sezione
					VerificaBicchiere();

					AssegnaFerriBicchiere();

				}

				// salva i risultati della verifica
				SalvaRisultatiCombinazione();
			} // per ogni combinazione

			// Set only when every combination completes. Any SetError throws before this line and
			// leaves it false.
			IsCalc = true;

		}


		// esegue i calcoli preliminari
		private void CalcolaGeometriaECarichi() {
			addLog(" CalcolaGeometriaECarichi()");
			
			double Vbic = 0;   // Volume della parte rastremata del dado
			double Vmagr = 0;  // Volume del magrone
			double Vter = 0;   // Volume del dado
			double Vterter = 0;// Volume del terreno sopra il dado
			double xDmax = 0, xSmax = 0;
			double yDmax = 0, ySmax = 0;
			double xXDmax = 0, xXSmax = 0;
			double yYDmax = 0, yYSmax = 0;

			Apil = pilLx * pilLy;  // area a terra del pilastro

			// The plan size includes the lean-concrete overhang on both sides. Example: dadoLx=2.0
			// and magSporg=0.1 give Lx=2.2.
			Lx = dadoLx + 2 * magSporg;
			Ly = dadoLy + 2 * magSporg;

			An = dadoLx * dadoLy;  // area a terra al netto del magrone
			Al = Lx * Ly;          // area a terra dell'intera platea data dal dado e dal magrone

			// Second moments of the full contact rectangle: InerziaX is about the axis parallel to
			// x, InerziaY about the axis parallel to y.
			InerziaX = Lx * Pow(Ly, 3) / 12;
			InerziaY = Ly * Pow(Lx, 3) / 12;

			// pilPosX/pilPosY are offsets from the centre of the block; xpil/ypil are measured
			// from its corner at x=0, y=0.
			xpil = dadoLx / 2 + pilPosX;
			ypil = dadoLy / 2 + pilPosY;

			xpils = xpil - pilLx / 2;
			xpild = xpil + pilLx / 2;
			ypils = ypil - pilLy / 2;
			ypild = ypil + pilLy / 2;

			// Corner order is bottom-left, bottom-right, top-left, top-right, with y growing
			// upward.
			pilx[0] = xpils; pily[0] = ypils;
			pilx[1] = xpild; pily[1] = ypils;
			pilx[2] = xpils; pily[2] = ypild;
			pilx[3] = xpild; pily[3] = ypild;

			// Calcolo del peso del magrone
			Vmagr = Lx * Ly * magH;

			// Calcolo del peso del dado (tronco di piramide per la parte rastremata)
			if (dadoR == 0) Vbic = 0;
			else Vbic = (Apil + An + Sqrt(Apil * An)) * dadoR / 3;

			Vter = dadoLx * dadoLy * dadoH;
			Wtot = Vter + Vbic + Vmagr;
			Pmagr = Vmagr * pliGammacls;
			Pp = Wtot * pliGammacls;  // peso totale del plinto

			// peso proprio del magrone non inglobato nel plinto
			Pmagronelibero = (Ly * magSporg * magH * 2 + dadoLx * magSporg * magH * 2) * pliGammacls;

			// Calcolo del peso del terreno sulle mensole del plinto
			strato = Strati[0];
			double gammaterra = strato.gamma;

			if (dadoR == 0) {
				if (Zposa > dadoH + magH) {
					// Soil sits between the top of the block and the founding level, minus the
					// area taken by the column.
					Vterter = (dadoLx*dadoLy - pilLx*pilLy)*(Zposa - dadoH - magH);
				}
				else Vterter = 0;
			}
			else {
				// Founding level falls within the sloped part: the block's section at that level
				// is found by cutting the sloped faces with the horizontal line at Zposa.
				if (Zposa > dadoH + magH && Zposa <= dadoH + dadoR + magH) {
					r.set(0, dadoH, xpils, dadoH + dadoR, true);
					rpar.set(0, Zposa, dadoLx, Zposa, true);
					rpar.interseca(r, ref xDmax, ref yDmax);
					XzposaS = xDmax; YzposaS = yDmax;

					r.set(xpild, dadoH + dadoR, dadoLy, dadoH, true);
					rpar.interseca(r, ref xSmax, ref ySmax);
					XzposaD = xSmax; YzposaD = ySmax;

					r.set(0, dadoH, ypils, dadoH + dadoR, true);
					rpar.set(0, Zposa, dadoLy, Zposa, true);
					rpar.interseca(r, ref xXDmax, ref yYDmax);
					XXzposaS = xXDmax; YYzposaS = yYDmax;

					r.set(ypild, dadoH + dadoR, dadoLx, dadoH, true);
					rpar.interseca(r, ref xXSmax, ref yYSmax);
					XXzposaD = xXSmax; YYzposaD = yYSmax;

					// Area della sezione del dado alla quota di posa
					double Ap = (xSmax - xDmax) * (xXSmax - xXDmax);
					double volTroncPyra = (Ap + An + Sqrt(Ap * An)) * (Zposa - dadoH - magH) / 3;
					Vterter = (Zposa - (dadoH + magH)) * (dadoLx * dadoLy) - volTroncPyra;
				}
				else if (Zposa > dadoH + dadoR + magH) {
					Vterter = (Zposa - (dadoH + magH)) * (dadoLx * dadoLy) - Vbic;
				}
				else Vterter = 0;
			}

			Pterr = Vterter * gammaterra;

			// Soil above the lean-concrete overhang, taken from the top of the lean concrete up to
			// the founding level.
			if (Zposa > magH) PterrSopraMagrone = (Al - An) * (Zposa - magH) * gammaterra;
			else PterrSopraMagrone = 0;

			Qtot = N + Pp + Pterr + PterrSopraMagrone;
			addLog("  Qtot=" + Qtot.ToString("0.##"));
			// A zero or negative total vertical load throws, which also guards the divisions by
			// Qtot below.
			if (Qtot <= 0) SetError("Carichi nulli!");
			else {
				// Weighted centroid in which N acts at the column and all self-weights act at the
				// block centre. Example: dadoLx=2, pilPosX=0.2, N=100 and weights 50 give
				// Xqtot=(100·1.2+50·1)/150≈1.13.
				Xqtot = (N * (dadoLx / 2 + pilPosX) + (Pp + Pterr + PterrSopraMagrone) * dadoLx / 2) / Qtot;
				Yqtot = (N * (dadoLy / 2 + pilPosY) + (Pp + Pterr + PterrSopraMagrone) * dadoLy / 2) / Qtot;

				// T is the resultant of the two horizontal components.
				T = Sqrt(Pow(Tx, 2) + Pow(Ty, 2));

				addLog("  T=" + T.ToString("0.##"));
			}
		}

		// Calcola i parametri medi dei terreni fino alla profondità Hrott
		// MediaStrati=0: medie semplici, MediaStrati=1: medie pesate sugli spessori,
		// MediaStrati=2: medie pesate con l'angolo di attrito pesato anche con la sua tangente
		private void CalcolaMediaStrati(ref double gammaeq, ref double fieq, ref double ceq) {
			int i, j = 0;
			double sum = 0; // profondità
			double sumStrati = 0; // spessore degli strati già considerati
			double gam = 0, fi = 0, c = 0, sp = 0;

			for (i = 1; i <= Strati.Count; i++) {  // si ferma non appena supera Hrott
				strato = Strati[i - 1];
				// The last layer is given a thickness of 100 so that the search always stops on
				// it.
				if (i == Strati.Count) sp = 100; // termina sicuramente al ciclo successivo
				else sp = strato.s;
				sum += sp;
				// j is the index of the layer that contains the depth Hrott.
				if (sum >= Hrott) {
					j = i;
					break;
				}
			}

			//Parametri fi, c e gamma condizionati dall'imposizione dei parametri medi
			switch (MediaStrati) {
				case 0:
					for (i = 1; i <= j; i++) {
						strato = Strati[i - 1];
						gam += strato.gamma;
						fi += strato.fi;
						c += strato.c;
					}
					gammaeq = gam / j;
					fieq = fi / j;
					ceq = c / j;
					break;
				case 1:
					for (i = 1; i <= j; i++) {
						strato = Strati[i - 1];
						// The last layer counts only up to Hrott. Example: layers 1.0 and 2.0
						// thick with Hrott=1.5 are weighted 1.0 and 0.5.
						if (i == j) sp = Hrott - sumStrati; // considera lo spessore rimasto invece di quello dello strato
						else sp = strato.s;
						gam += strato.gamma * sp; // parametri medi pesati in base allo spessore
						fi += strato.fi * sp;
						c += strato.c * sp;
						sumStrati += strato.s;
					}
					gammaeq = gam / Hrott;
					fieq = fi / Hrott;
					ceq = c / Hrott;
					break;
				case 2:
					for (i = 1; i <= j; i++) {
						strato = Strati[i - 1];
						if (i == j) sp = Hrott - sumStrati; // considera lo spessore rimasto invece di quello dello strato
						else sp = strato.s;
						gam += strato.gamma * sp;
						// In this mode each friction angle is further weighted by its own tangent,
						// so stiffer layers count more.
						fi += strato.fi * sp * Tan(strato.fi * PI / 180);
						c += strato.c * sp;
						sumStrati += strato.s;
					}
					gammaeq = gam / Hrott;
					fieq = fi / Hrott;
					ceq = c / Hrott;
					break;
			}
		}

		// calcola i fattori di capacità portante
		private void CalcolaFattori(double fieq, double ceq) {
			double fi, b, c, d;
			double w1, w2;                  // variabili di appoggio
			double B1, B2;                  // B1 lato minore e B2 lato maggiore
			double ecc1, ecc2;              // eccentricità nelle direzioni dei lati
			double omega = 0;               // angolo di inclinazione del carico
			double sc = 0, sq = 0, sg = 0;  // fattori di forma
			double dc = 0, dq = 0, dg = 0;  // fattori di profondità
			double ic = 0, iq = 0, ig = 0;  // fattori d'inclinazione del carico

			Ng = Nc = Nq = 0;
			FATQ = FATC = FATG = 0;

			fi = fieq * PI / 180; // angolo di attrito

			// B1 is the short side. The 0.001 tolerance treats near-square footings as having Lx
			// as the short side.
			if (Lx - Ly > 0.001) {
				B1 = Ly; B2 = Lx;
				ecc1 = Eccy; ecc2 = Eccx;
			}
			else {
				B1 = Lx; B2 = Ly;
				ecc1 = Eccx; ecc2 = Eccy;
			}

			// omega is the load inclination from the vertical, in radians.
			if (Qtot != 0) omega = Atan2(T, Qtot);
			else SetError("Divisione per zero");

			// La coesione è NON nulla e l'angolo di attrito è nullo
			if (ceq != 0 && fieq == 0) {
				switch (TipoFormula) {
					case 0:
						Nc = 5.14; Nq = 1;  Ng = 0;
						b = Pow(Tan(PI / 4 + fi / 2), 2);
						sc = 0.2 * B1 / B2;
						sq = 1 + B1 / B2 * Tan(fi);
						sg = 1 - 0.4 * B1 / B2;
						double kt;
						// A founding depth of zero gives no depth contribution.
						if (Zposa == 0) kt = 0;
						else {
							if (B1 / Zposa <= 1) kt = B1 / Zposa;
							else kt = Atan(B1 / Zposa);
						}
						dc = 0.4 * kt;
						dq = 1 + 2 * Tan(fi) * Pow(-Sin(fi), 2) * kt;
						dg = 1;
						strato = Strati[0];   // condizioni al contorno
						// Effective area is reduced by twice the eccentricity along each side.
						double area = (B1 - 2 * ecc1) * (B2 - 2 * ecc2);  // area efficace
						iq = 1;
						ig = 0;
						if (area * strato.ca == 0) SetError("Attrito e adesione entrambi nulli.");
						else ic = 0.5 - 0.5 * (1 - Sqrt(1 - T / (area * strato.ca)));
						FATG = Ng * sg * dg * ig;
						FATC = Nc * sc * dc * ic;
						FATQ = Nq * sq * dq * iq;
						break;
					case 1:
						Nc = 5.7;
						Nq = 1;
						Ng = 0;
						sc = 1.3; // fattori di forma
						sq = 1;
						sg = 0.8;
						double uiUA = 1;   // carichi inclinati e terreno orizzontale
						dg = uiUA;
						dq = uiUA;
						dc = uiUA;
						FATG = Ng * sg * dg;
						FATC = Nc * sc * dc;
						FATQ = Nq * sq * dq;
						break;
					case 2:
						b = Pow(Tan(PI / 4 + fi / 2), 2);
						Nc = 5.14;
						Nq = 1;  Ng = 0;
						sc = 1 + 0.2 * b * B1 / B2;   // fattori di forma
						sq = sg = 1;
						dc = 1 + 0.2 * Sqrt(b) * Zposa / B1;
						dq = dg = 1;
						// Inclination factor (1 - ω/90°)². Example: ω=9° gives 0.81.
						w1 = 1 - Abs(omega) * 180 / 3.1415 / 90;
						ic = iq = Pow(w1, 2);
						ig = 0;
						// For a practically vertical load the shape factors are used; otherwise
						// the inclination factors replace them.
						if (Abs(omega) < 0.001) {
							FATG = Ng * sg * dg;
							FATC = Nc * sc * dc;
							FATQ = Nq * sq * dq;
						}
						else {
							FATG = Ng * ig * dg;
							FATC = Nc * ic * dc;
							FATQ = Nq * iq * dq;
						}
						break;
				}
			}

			// Coesione è NULLA e angolo d'attrito è NULLO
			else if (ceq == 0 && fieq == 0) {
				SetError("Attenzione: coesione ed attrito entrambi nulli!");
			}

			// L'angolo di attrito è NON nullo
			else {
				switch (TipoFormula) {
					case 0:
						b = Pow(Tan(PI / 4 + fi / 2), 2);
						// Nq = e^(π·tanφ)·tan²(45°+φ/2) and Nc = (Nq-1)/tanφ. Example: φ=30° gives
						// Nq≈18.4 and Nc≈30.1.
						Nq = Exp(PI * Tan(fi)) * b;  Nc = (Nq - 1) * 1 / Tan(fi); Ng = 1.5 * (Nq - 1) * Tan(fi);
						sc = 1 + Nq / Nc * B1 / B2;  // fattori di forma
						sq = 1 + B1 / B2 * Tan(fi);
						sg = 1 - 0.4 * B1 / B2;
						double kt;
						if (Zposa == 0) kt = 0;
						else {
							if (B1 / Zposa <= 1) kt = B1 / Zposa;
							else kt = Atan2(B1, Zposa);
						}
						dc = 1 + 0.4 * kt;
						dq = 1 + 2 * Tan(fi) * Pow(-Sin(fi), 2) * kt;
						dg = 1;
						strato = Strati[0];   // condizioni al contorno
						double area = (B1 - 2 * ecc1) * (B2 - 2 * ecc2);  // area efficace
						if (Qtot + area * strato.ca * 1 / Tan(fi) == 0) SetError("Azione verticale e adesione entrambe nulle");
						else iq = Pow(1 - 0.5 * T / (Qtot + area * strato.ca * 1 / Tan(fi)), 5);
						if (Nq - 1 == 0) SetError("Errore interno");
						else ic = iq - (1 - iq) / (Nq - 1);
						if (Qtot + area * strato.ca * 1 / Tan(fi) == 0) SetError("Azione verticale e adesione entrambe nulle");
						else ig = Pow(1 - 0.7 * T / (Qtot + area * strato.ca * 1 / Tan(fi)), 5);
						FATG = Ng * sg * dg * ig;
						FATC = Nc * sc * dc * ic;
						FATQ = Nq * sq * dq * iq;
						break;
					case 1:
						c = Exp(2 * (3 * PI / 4 - fi / 2) * Tan(fi));
						d = 2 * Pow(Cos(PI / 4 + fi / 2), 2);
						Nq = c / d; Nc = (Nq - 1) * 1 / Tan(fi); Ng = 2 * (Nq + 1) * Tan(fi);
						sc = 1.3; // fattori di forma
						sq = 1;
						sg = 0.8;
						double uiUA = 1;   // carichi inclinati e terreno orizzontale
						dg = uiUA;
						dq = uiUA;
						dc = uiUA;
						FATG = Ng * sg * dg;
						FATC = Nc * sc * dc;
						FATQ = Nq * sq * dq;
						break;
					case 2:
						b = Pow(Tan(PI / 4 + fi / 2), 2);
						Nq = Exp(PI * Tan(fi)) * b; Nc = (Nq - 1) * 1 / Tan(fi); Ng = (Nq - 1) * Tan(fi * 1.4);
						sc = 1 + 0.2 * b * B1 / B2;  // fattori di forma
						sq = sg = 1 + 0.1 * b * B1 / B2;
						dc = 1 + 0.2 * Sqrt(b) * Zposa / B1;
						dq = dg = 1 + 0.1 * Sqrt(b) * Zposa / B1;
						w1 = 1 - Abs(omega) * 180 / 3.1415 / 90;
						// Unlike w1, the gamma term's inclination is measured against the friction
						// angle rather than 90°.
						w2 = 1 - Abs(omega) * 180 / 3.1415 / fieq;
						ic = iq = Pow(w1, 2);
						ig = Pow(w2, 2);
						if (Abs(omega) < 0.001) {
							FATG = Ng * sg * dg;
							FATC = Nc * sc * dc;
							FATQ = Nq * sq * dq;
						}
						else {
							FATG = Ng * ig * dg;
							FATC = Nc * ic * dc;
							FATQ = Nq * iq * dq;
						}
						break;
				}
			}
		}

		// Calcolo del carico limite unitario sul terreno
		private void VerificaCaricoLimite() {

			addLog(" VerificaCaricoLimite()");

			double gammaeq = 0;
			double fieq = 0;
			double ceq = 0;
			double GammaFalda = 0;

			if (Lx - Ly > 0.001) B = Ly;
			else B = Lx;

			// altezza della zona di rottura, usata poi in CalcolaMediaStrati()
			strato = Strati[0];
			// Depth of the failure zone below the base, computed from the top layer before the
			// layers are averaged over it.
			if (TipoFormula == 1) Hrott = B / 2 * Tan(strato.fi * PI / 180);
			else Hrott = B / 2 * Tan((45 + strato.fi / 2) * PI / 180);

			// With one layer its values are used directly. Only this case adjusts the unit weight
			// for groundwater inside the failure zone.
			if (Strati.Count == 1) { // unico strato di terreno
				strato = Strati[0];
				fieq = strato.fi;
				ceq = strato.c;
				gammaeq = strato.gamma;
				if (bFalda && ZFalda >= Zposa) {  // falda sopra la risultante
					if (ZFalda < Hrott) {  // falda all’interno nella zona di rottura
						double ii;
						ii = ZFalda - Zposa;
						// Blends the full and submerged unit weight over the failure depth.
						// Subtracting 1 removes the unit weight of water in t/m³.
						GammaFalda = (2 * Hrott - ii) * ii / Pow(Hrott, 2) * gammaeq + (gammaeq - 1) / Pow(Hrott, 2) * Pow(Hrott - ii, 2);
					}
					else GammaFalda = gammaeq;
				}
			}
			else CalcolaMediaStrati(ref gammaeq, ref fieq, ref ceq);  // calcola le proprietà fisiche medie dei layers di terreno

			CalcolaFattori(fieq, ceq);

			// Capacità portante
			// Qlim   =   B/2 γ Nγ + c Nc + q Nq
			if (bFalda) {
				// A water table above the base splits the overburden into a dry part and a
				// submerged part.
				if (ZFalda < Zposa) Qlim = 0.5 * B * gammaeq * FATG + ceq * FATC + (ZFalda * gammaeq + (Zposa - ZFalda) * (gammaeq - 1)) * FATQ;
				else Qlim = 0.5 * B * GammaFalda * FATG + ceq * FATC + Zposa * gammaeq * FATQ;
			}
			else Qlim = 0.5 * B * gammaeq * FATG + ceq * FATC + Zposa * gammaeq * FATQ;

			// The limit load is divided by the safety coefficient Kq.
			Qamm = Qlim / Kq;

			// qmax comes from the pressure step that calculate() runs just before this one.
			if (qmax <= Qamm) VerifLim = true;
			else VerifLim = false;
			addLog($"  fattori di carico: FATG={FATG:0.##} FATC={FATC:0.##} FATQ={FATQ:0.##}");
			addLog($"  Qlim={Qlim:0.##} Qamm={Qamm:0.##} qmax={qmax:0.##} ==> {VerifLim}");
		}

		// Calcola la forza raddrizzante, la forza di scorrimento ed i coefficienti di sicurezza allo scorrimento e ribaltamento
		private void VerificheStabilita() {
			addLog(" VerificheStabilita()");

			// stato di verifica allo scorrimento
			strato = Strati[0];
			// Sliding resistance is friction on the base from the vertical load plus adhesion over
			// the whole contact area.
			Fr = Qtot * Tan(strato.delta * PI / 180) + Al * strato.ca;

			// Stato di verifica a scorrimento
			if (T != 0) Kt = Fr / T;
			else Kt = 10000.0;

			addLog($"  Fr={Fr:0.##} T={T:0.##} Kt=(Fr/T)={Kt:0.##}");

			// Stato di Verifica a ribaltamento
			double Mstab1 = (Qtot - Pmagr - PterrSopraMagrone) * xpil;
			// The horizontal load acts at the top of the block, at height dadoH + dadoR, and is
			// added to the applied moment.
			double Mrib1 = (Tx * (dadoH + dadoR) + My);
			double Mstab2 = (Qtot - Pmagr) * ypil;
			double Mrib2 = (Ty * (dadoH + dadoR) + Mx);

			double CoeffR1 = (Mrib1 != 0.0) ? Mstab1 / Mrib1 : 10000.0;
			double CoeffR2 = (Mrib2 != 0.0) ? Mstab2 / Mrib2 : 10000.0;

			//Structure di verifica a ribalatmento minimo
			if (CoeffR2 <= CoeffR1) {
				Km = CoeffR2;
				Mrib = Mrib2;
				Mstab = Mstab2;
			}
			else {
				Km = CoeffR1;
				Mrib = Mrib1;
				Mstab = Mstab1;
			}
			addLog($"  Mribx={Mrib2:0.##} Mstabx={Mstab2:0.##} Mriby={Mrib1:0.##} Mstaby={Mstab1:0.##} Km={Km}");

			// Calcolo delle caratteristiche di verifica a punzonamento
			// area di punzonamento --> U*H
			double Apunz = (2 * pilLx + 2 * pilLy) * dadoH;

			// The shear area in m² times 10000 gives cm², times tauc1 gives kg, and dividing by
			// 1000 gives tonnes. Example: a 0.4×0.4 column with dadoH=0.5 gives Apunz=0.8, and
			// tauc1=14 gives 112 t.
			Npunz = pliTauc1 * (Apunz * 10000.0) / 1000.0;
			addLog($"  Apunz={Apunz:0.##} mq Npunz={Npunz:0.##} ton");
		}

	}
}
