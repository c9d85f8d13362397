/*
 * Runs the design checks of a footing, one load combination at a time. calculate() first reads the
 * concrete density and checks that a cup (bicchiere) is no smaller than the column. For each
 * combination it reads the safety coefficients and computes the geometry, self-weight, soil weight
 * and total vertical load. It then runs either the shallow-footing chain (bearing capacity,
 * stability, reinforcement) or the pile chain, selected by TipoPlinto. The methods pass results to
 * each other through private fields such as Qtot, T, B and Hrott, so they must run in the order
 * calculate() uses. Every error is thrown as an Exception, which stops the whole run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using static selbeZa.csiParameter;

namespace selbeZa
{
	public partial class Plinto
	{
		/// <summary>
		/// Concrete block sizes. When dadoR is not zero, it is the height of a frustum rising from
		/// the block top (area An) to the column base (area Apil), and its volume is added to the
		/// self-weight.
		/// </summary>
		public double dadoLx;
		public double dadoLy;
		public double dadoH;
		public double dadoR;

		public double bicLx;
		public double bicLy;
		public double bicH;
		public double bicSpessInf;
		public double bicSpessSup;

		public double pilLx;
		public double pilLy;
		public double pilPosX;
		public double pilPosY;
		public double pilH;
		public double pilInflX;
		public double pilInflY;

		/// <summary>
		/// magSporg is how far the lean concrete projects on each side of the block, so the
		/// footprint is Lx = dadoLx + 2*magSporg. magH is the lean concrete thickness.
		/// </summary>
		public double magSporg;
		public double magH;
		/// <summary>
		/// Zposa is the depth of the base, compared with dadoH + magH to find the soil lying above
		/// the block. bFalda and ZFalda give the water table used by VerificaCaricoLimite.
		/// </summary>
		private double Zposa;
		private bool bFalda;
		private double ZFalda;

		/// <summary>
		/// Actions of the current combination: N enters Qtot directly, and Tx and Ty combine into
		/// the resultant shear T.
		/// </summary>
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

		/// <summary>
		/// MediaStrati picks the averaging branch in CalcolaMediaStrati, and TipoFormula picks the
		/// bearing-capacity branch in CalcolaFattori and the failure-depth formula.
		/// </summary>
		private int Griglia;
		private double PassoGriglia;
		private bool FillCheck;
		private int TipoFormula;
		private bool FlagBicchiere;
		private int MediaStrati;

		private double DiamPali;
		private double LPali;
		private int TipoPali;
		private int VincTesta;
		private int SchemaPali;
		private double IntPali;
		private double RicoprPali;

		private int tipoArm;

		public List<StratoTerreno> Strati;
		public List<Palo> Pali;
		public List<FerroBase> Ferri;
		public List<MensolaRes> MensoleRes;
		public List<FerroBicchiere> FerriBicchiere;

		public ParametersList matCls;
		public ParametersList matFeB;


		public List<string> warnings;
		public List<string> log;

		public List<string> msg;

		/// <summary>
		/// addLog(msg, flag) indexes logFlags with flag - 1, so with the single default element
		/// only flag 1 is accepted.
		/// </summary>
		public bool bLogActive = true;
		public bool[] logFlags = new bool[] { true };

		/// <summary>
		/// Set to false at the start of calculate() and to true only after every combination has
		/// finished, so a thrown error leaves it false.
		/// </summary>
		private bool IsCalc;

		private List<Combinazione> Combinazioni;
		/// <summary>
		/// comb is the combination being processed. It is assigned in the calculate() loop and read
		/// by ImpostaDatiCombinazione and SalvaRisultatiCombinazione.
		/// </summary>
		private Combinazione comb;
		private Combinazione Inviluppo;

		private StratoTerreno strato;
		private StratoTerreno stratoSel;

		private StratoTerreno stratoLast;

		private StratoTerreno stratop;

		private Palo palo;
		private Palo paloSel;

		private FerroBase ferro;
		private FerroBase ferroSel;

		private FerroBicchiere ferrobic;
		private FerroBicchiere ferrobicSel;

		private MensolaRes mensRes;
		private MensolaResXY mensResXY;
		private MensolaResXY mensResXY2;

		/// <summary>
		/// Line objects used to intersect the frustum edges with the horizontal at Zposa in
		/// CalcolaGeometriaECarichi.
		/// </summary>
		private retta r;
		private retta r1;
		private retta rperp1;
		private retta rperp2;
		private retta rperp3;
		private retta rperp4;
		private retta rpar;
		private retta rpar1;
		private retta ro;
		private retta rv;

		//  dati plinto
		private int TipoPlinto;

		//  output stabilità
		private double Fr;
		/// <summary>
		/// Kt and Km first hold the coefficients read from the combination, and VerificheStabilita
		/// overwrites them with the computed sliding and overturning ratios.
		/// </summary>
		private double T;
		private double Kt;
		private double Mrib;
		private double Mstab;
		private double Km;
		private double Kq;

		//  dati plinto a mensola
		private int TipoMensola;
		/// <summary>
		/// Lx and Ly are the lean-concrete footprint, including the projection on both sides, and
		/// feed Al, InerziaX and InerziaY.
		/// </summary>
		private double Lx;
		private double Ly;
		private double An;
		private double Al;
		private double Apil;
		private double Wtot;
		private double InerziaX;
		private double InerziaY;
		private double Pp;
		private double Pmagr;
		private double Pmagronelibero;
		private double PterrSopraMagrone;
		private double Pterr;
		private double Qtot;
		private double Xqtot;
		private double Yqtot;
		private double Ecc;
		private double C;
		private double dx;
		private double Eccx;
		private double Cx;
		private double qdX;
		private double qsX;
		private double asseX;
		private double Eccy;
		private double Cy;
		private double qdY;
		private double qsY;
		private double asseY;
		private double qcentr;
		private double qmin;
		private double qmax;
		private double qmedia;

		//  output carico limite
		private double LunghM;
		private double AreaM;
		private double xg;
		private double yg;
		private double Press;
		private double sigma;
		private double Npunz;
		private double Nc;
		private double Nq;
		private double Ng;
		private double FATG;
		private double FATC;
		private double FATQ;
		private double Qlim;
		private double Qamm;

		//  carico lim presso flessione
		private bool VerifLim;
		/// <summary>
		/// B is the shorter side of the footprint, and Hrott is the failure depth that decides how
		/// many soil layers are averaged.
		/// </summary>
		private double B;
		private double Hrott;

		//  output tirante
		private double To;
		private double Tmax;
		private double DT;
		private double Dz;
		private double Tmagr;
		private double Mmagr;
		private double PressMagr;

		//  dati plinto su pali
		private double xpil;
		private double ypil;
		private double xpils;
		private double xpild;
		private double ypils;
		private double ypild;
		/// <summary>
		/// The four column corners, filled in CalcolaGeometriaECarichi.
		/// </summary>
		private double[] pilx;
		private double[] pily;

		//  dimensionamento magrone
		private double Base;
		private double H;

		//  coordinate punti applicazione punta
		private double XzposaD;
		private double YzposaD;
		private double XzposaS;
		private double YzposaS;
		private double XXzposaD;
		private double YYzposaD;
		private double XXzposaS;
		private double YYzposaS;

		//  rette per ribaltamento
		private double xr;
		private double yr;
		private double ex;
		private double ey;
		private double coeffy;
		private double coeffm;
		private double coeffnn;

		//  plinto su pali
		private double FIx;
		private double FIy;
		private double FIxx;
		private double FIyy;
		private double FIxy;
		private double Pmax;
		private int IndicePaloNMax;
		private double Tirante;
		private double AfTir;
		private double sigmaf;
		private string CombMaxTir;
		private int IndicePaloTirMax;
		private double Puntone;
		private double Ac;
		private double sigmac;
		private int NFerriBielle;
		private string MoltFerri;
		private double NPunzP;
		private double NPunzPl;
		private double tauPunzP;
		private double tauPunzPl;


		//  ferri a bordi liberi
		private double xs;
		private double xrib;
		private double intf;
		private int nfx;
		private int nfy;
		private int nsagx;
		private int nsagy;
		private int nfilx;
		private int nfily;
		private double Anc;

		//  dimensionamento armatura flessione bicchiere
		private double bicAfsSup;
		private double bicAfsInf;
		private double bicAfSup;
		private double bicAfInf;
		private int bicStaffeSup;
		private int bicStaffeInf;
		private double bicSigmaStSup;
		private double bicSigmaStInf;

		//  flessione equivalente pilastri a filo bicchiere
		private double bicxo;
		private double[] bicxzero;
		private double[] bicpi;
		private double[] bicps;
		private int[] flagbicxo;
		private double bicSsup;
		private double bicSinf;
		private int bicFerriFlesX;
		private int bicFerriFlesY;
		private double bicSigmaFFles;
		private double bicSigmaCFles;
		private double bicAfFles;
		private double bicMx;
		private double bicMy;

		//  verifica flessione bordi del bicchiere
		private sezRettCA sezRc;

		//  stati limite
		private int VerificheMetodo;
		private double Klim;
		private int condizioneSL;

		//  fessurazione
		private double wk;
		private double wlim;
		private int AmbFess;
		private int ArmFess;
		private int FlagFessurazione;

		/// <summary>
		/// Builds the object with logging turned off.
		/// </summary>
		public Plinto()
		{
			init(false);
		}

		public Plinto(bool bLog)
		{
			init(bLog);
		}
		/// <summary>
		/// Replaces every list, material set and corner array with a new empty one, so calling it
		/// again discards all earlier input and results.
		/// </summary>
		public void init(bool bLog)
		{
			warnings = new List<string>();
			log = new List<string>();
			msg = new List<string>();

			bLogActive = bLog;

			matCls = new ParametersList("Cls");
			matFeB = new ParametersList("FeB");

			//  strati del terreno
			Strati = new List<StratoTerreno>();

			//  pali
			Pali = new List<Palo>();

			//  ferri
			Ferri = new List<FerroBase>();

			//  mensole resistenti
			MensoleRes = new List<MensolaRes>();

			//  ferri a bicchiere
			FerriBicchiere = new List<FerroBicchiere>();

			//  combinazioni di carico
			Combinazioni = new List<Combinazione>();

			//  posizione pilastri collegati a plinto
			pilx = new double[4];
			pily = new double[4];
		}

		/// <summary>
		/// Carica i parametri di default dei materiali dai Ruoli di Struttura
		/// </summary>
		public void initMateriali()
		{
			addLog(" initMateriali()");

			// Concrete unit weight, taken from the "ps" key with 0 passed as the fallback. If it
			// falls back to 0, Pp, Pmagr and Pmagronelibero all come out zero.
			pliGammacls = Convert.ToDouble(matCls.get("ps", 0d));
		}

		/// <summary>
		/// Rimuove tutte le combinazioni
		/// </summary>
		public void clearCombinazioni()
		{
			Combinazioni.Clear();
		}
		/// <summary>
		/// Numero di combinazioni
		/// </summary>
		public int getCombinazioneCount()
		{
			return Combinazioni.Count;
		}

		/// <summary>
		/// Aggiunge una combinazione
		/// </summary>
		public void addCombinazione(string Nome, string verifica, string analisi, ParametersList condizioni, ParametersList opzioniSismiche)
		{
			Combinazione newComb = new Combinazione();

			newComb.Nome = Nome;
			newComb.condizioni = condizioni;
			newComb.opzioniSismiche = opzioniSismiche;
			// The position found by indexOf is shifted down by one before the cast, so the name in
			// the second position maps to enum value 1.
			newComb.verifica = (TipoVerifica)(ExtStrings.indexOf(verifica, _ListofVerifica) - 1);
			newComb.analisi = (Muro.TipoAnalisi)(ExtStrings.indexOf(analisi, Muro._ListofAnalisi) - 1);

			Combinazioni.Add(newComb);
		}

		/// <summary>
		/// Ritorna i parametri di una combinazione specificata per nome; attenzione Inviluppo non è richiedibile!
		/// </summary>
		public ParametersList getParametersCombinazione(string Nome)
		{
			Combinazione c = null;

			// The envelope is returned by name instead of being searched for. If Inviluppo is null
			// the method returns null.
			if (Nome.Equals("Inviluppo"))
			{
				c = Inviluppo;
			}
			else
			{
				// Linear search where the first combination with a matching name wins when names
				// repeat. No match leaves c null, and the method returns null.
				for (int i = 1; i <= Combinazioni.Count; i++)
				{
					if (Combinazioni[i - 1].Nome.Equals(Nome))
					{
						c = Combinazioni[i - 1];
						break;
					}
				}
			}

			if (c == null)
			{
				return null;
			}

			// Copies scalar results into a new list under short keys. Thrust objects are split
			// into their components: R for the resultant, H and V for the parts, y for the lever
			// arm.
			var cc = new ParametersList(Nome);

			cc.set("Xb", c.Xb);
			cc.set("Yb", c.Yb);
			cc.set("Txb", c.Txb);
			cc.set("Tyb", c.Tyb);
			cc.set("ka", c.ka);
			cc.set("Spa", c.SpintaA.R);
			cc.set("Spaoriz", c.SpintaA.H);
			cc.set("Spve", c.SpintaA.V);
			cc.set("Lstat", c.SpintaA.y);
			cc.set("Spiw", c.SpintaW.R);
			cc.set("Orw", c.SpintaW.H);
			cc.set("Lanw", c.SpintaW.y);
			cc.set("ksisma", c.ksisma);
			cc.set("Delta", c.Delta);
			cc.set("Lan1", c.Lan1);
			cc.set("SpintaSismica", c.SpintaS.R);
			cc.set("Lsism", c.SpintaS.y);
			cc.set("Spip", c.Spip);
			cc.set("Piph", c.Piph);
			cc.set("Pipv", c.Pipv);
			cc.set("Lap", c.Lap);
			cc.set("Snv", c.Snv);
			cc.set("Taglio", c.Taglio);
			cc.set("Theta", c.Theta);
			cc.set("Ecc", c.Ecc);
			cc.set("QQ1", c.QQ1);
			cc.set("QQ2", c.QQ2);
			cc.set("krr", c.krr);
			cc.set("ktt", c.ktt);
			cc.set("kqq", c.kqq);
			cc.set("kStab", c.Kstab);
			cc.set("Gm", c.Gm);
			cc.set("Ppt", c.Ppt);
			cc.set("Ppq", c.Ppq);
			cc.set("InerziaGmV", c.InerziaVM);
			cc.set("InerziaPptV", c.InerziaVTer);
			cc.set("InerziaGmH", c.InerziaHM);
			cc.set("InerziaPptH", c.InerziaHTer);
			cc.set("Rd", c.Rd);
			cc.set("Ed", c.Ed);
			return cc;
		}

		#region messaggi d'errore e log display

		/// <summary>
		/// Both SetError overloads and AddError throw, so no code after a call inside the same
		/// method runs.
		/// </summary>
		private void SetError(Err errCode)
		{
			SetError(errCode.ToString());
		}

		private void SetError(string msg)
		{
			throw new Exception(msg);
		}

		private void AddError(string msg)
		{
			throw new Exception(msg);
		}

		private void addLog(string msg)
		{
			if (bLogActive)
			{
				log.Add(msg);
			}
		}

		/// <summary>
		/// The &amp;&amp; short-circuits, so logFlags is not indexed while logging is off.
		/// </summary>
		private void addLog(string msg, int flag)
		{
			if (bLogActive && logFlags[flag - 1])
			{
				log.Add(msg);
			}
		}
		/// <summary>
		/// Writes the log only when logging is active. File.WriteAllLines replaces any existing
		/// file.
		/// </summary>
		public void saveLog(string filename)
		{
			if (bLogActive)
			{
				File.WriteAllLines(filename, log.ToArray());
			}

		}
		#endregion
		#region Imposta dati combinazione

		/// <summary>
		/// Imposta alcuni dati intermedi di input in base alla combinazione di carico corrente
		/// </summary>
		private void ImpostaDatiCombinazione()
		{
			addLog(" ImpostaDatiCombinazione()");

			//  assegno i coeff. necessari alle verifiche SLU
			VerificheMetodo = 1;
			// condizioneSL is 0 for ultimate limit state (SLU) combinations and 1 for any other
			// kind.
			condizioneSL = (comb.verifica == TipoVerifica.SLU) ? 0 : 1;

			//  leggo gli altri coefficienti
			Kt = comb.condizioni.get("TauBlk", 1.0);
			Km = comb.condizioni.get("RibBlk", 1.0);
			Kq = comb.condizioni.get("QlimBlk", 1.0);
			addLog(string.Format("  coefficienti: Kt={0:0.##} Km={1:0.##} Kq={2:0.##}", Kt, Km, Kq));
		}

		/// <summary>
		/// Assegna alla combinazione alcuni dati di calcolo intermedi
		/// </summary>
		private void SalvaRisultatiCombinazione()
		{
			addLog(" SalvaDatiCombinazione()");

			//  carichi generati dal plinto
			comb.Gm = Pp;
			comb.Ppt = Pterr;

			//  coefficienti di sicurezza
			comb.ktt = Kt;
			comb.krr = Km;
			comb.Kstab = 0;
		}

		#endregion

		#region funzioni di calcolo
		public void calculate()
		{
			//  carico dati materiali dei ruoli di struttura
			initMateriali();

			// IsCalc is cleared before anything can throw, so a failed run never leaves it true.
			condizioneSL = 0;
			IsCalc = false;

			if (FlagBicchiere)
			{
				// The cup must be at least as large as the column in both directions, otherwise
				// the run stops before any combination is processed.
				if (bicLx < pilLx || bicLy < pilLy)
				{
					SetError("Attenzione bicchiere più piccolo del pilastro");
				}
			}
			
			// Bars and bar counters are reset once for the whole run, not once per combination.
			Ferri.Clear();
			nfx= nfy= nfilx= nfily= 0;

			//  calcolo l'area del cilindro
			Anc = Lanc * Diam / 1000;

			//  ciclo sulle combinazioni
			foreach (var c in Combinazioni)
			{
				comb = c;
				addLog(" COMBINAZIONE #" + comb.Nome);

				//  imposta alcuni dati intermedi
				ImpostaDatiCombinazione();

				//  calcola geometria e carichi totali
				CalcolaGeometriaECarichi();

				// TipoPlinto 0 runs the shallow-footing chain and 1 runs the pile chain. Any other
				// value skips both chains but still runs the cup checks and saves the results.
				if (TipoPlinto == 0)
				{
					//  PLINTO SUPERFICIALE

					//  calcola carico limite
					CalcolaPressioniLim();

					//  verifico il carico limite
					VerificaCaricoLimite();

					//  verifiche stabilità
					VerificheStabilita();

					//  armatura mensole
					CalcolaMensole();

					//  armatura flessione
					DimensionaArmaturaFlessione(0);
					DimensionaArmaturaFlessione(1);
					AssegnaAfFlessione();

					//  verifica resistenza a taglio
					CalcolaTaglio();

					//  assegna i ferri
					AssegnaFerri();

					//  verifiche SLU
					VerificheResistenza();
				}
				else if (TipoPlinto == 1)
				{
					//  PLINTO SU PALI

					//  calcolo sforzo sui pali
					if (Pali.Count > 1)
					{
						CalcolaSforziNPali();
					}
					else
					{
						CalcolaSforziSingoloPalo();
					}

					//  armatura bielle
					CalcolaArmaturaConBielle();

					//  verifica punzonamento
					VerificaPunzonamento();

					//  assegna i ferri
					AssegnaFerri();

				}

				if (FlagBicchiere)
				{
					// Cup bars are cleared on every combination, so only the last combination's
					// cup bars remain after the run.
					FerriBicchiere.Clear();

					//  verifica pilastro nel bicchiere
					VerificaBicchiere();

					//  assegna ferri bicchiere
					AssegnaFerriBicchiere();

				}

				//  salva i dati nella combinazione
				SalvaRisultatiCombinazione();
			}
			IsCalc = true;
		}


		private void CalcolaGeometriaECarichi()
		{
			var dz = 0.0;
			var pmat = 0.0;
			var pp = 0.0;
			var xx = 0.0;
			var yy = 0.0;
			var xx1 = 0.0;
			var yy1 = 0.0;
			var xxx1 = 0.0;
			var yyy1 = 0.0;
			var vTronco = 0.0;
			var vCuneo = 0.0;

			addLog(" CalcolaGeometriaECarichi()");

			//  calcola alcune grandezze geometriche
			Apil = pilLx * pilLy;
			// Example: dadoLx = 2.0 and magSporg = 0.1 give Lx = 2.2, so InerziaX = Lx*Ly^3/12 is
			// taken on the lean-concrete footprint.
			Lx = dadoLx + 2 * magSporg;
			Ly = dadoLy + 2 * magSporg;
			An = dadoLx * dadoLy;
			Al = Lx * Ly;
			InerziaX = Lx * Math.Pow(Ly, 3) / 12;
			InerziaY = Ly * Math.Pow(Lx, 3) / 12;

			//  coordinate del pilastro e vertici
			xpil = dadoLx / 2 + pilPosX;
			ypil = dadoLy / 2 + pilPosY;
			xpils = xpil - pilLx / 2;
			xpild = xpil + pilLx / 2;
			ypils = ypil - pilLy / 2;
			ypild = ypil + pilLy / 2;
			pilx[0] = xpils;
			pily[0] = ypils;
			pilx[1] = xpild;
			pily[1] = ypils;
			pilx[2] = xpils;
			pily[2] = ypild;
			pilx[3] = xpild;
			pily[3] = ypild;


			//  peso del magrone
			Wtot = Lx * Ly * magH;
			if (dadoR == 0)
			{
				vTronco = 0;
			}
			else
			{
				// Frustum volume h/3*(A1 + A2 + sqrt(A1*A2)), with the column area Apil and the
				// block area An as the two bases.
				vTronco = Apil + An + Math.Sqrt(Apil * An);
				vTronco = vTronco * dadoR / 3;
			}

			//  peso del blocco di calcestruzzo
			xx = dadoLx * dadoLy * dadoH;
			Wtot = xx + vTronco + Wtot;
			Pmagr = Lx * Ly * magH;
			Pmagr = Pmagr * pliGammacls;
			Pp = Wtot * pliGammacls;
			// Weight of the projecting lean concrete strips: two strips of length Ly and two of
			// length dadoLx, all magSporg wide.
			Pmagronelibero = (Ly * magSporg * magH * 2 + dadoLx * magSporg * magH * 2) * pliGammacls;

			//  peso del terreno
			strato = Strati[0];
			pmat = strato.gamma;


			if (dadoR == 0)
			{
				//  plinto cubico
				if (Zposa > dadoH + magH)
				{
					pp = dadoLx * dadoLy - pilLx * pilLy;
					dz = pp * (Zposa - dadoH - magH);
				}
				else
				{
					dz = 0;
				}
			}
			else
			{
				//  bicchiere e cuneo di terreno
				if ((Zposa > dadoH + magH) && (Zposa <= dadoH + dadoR + magH))
				{
					//  la punta della piramide di terreno è spezzata qui

					//  spigolo sinistro
					r.set(0, dadoH, xpils, dadoH + dadoR, true);
					rpar.set(0, Zposa, dadoLx, Zposa, true);
					rpar.interseca(r, ref xxx1, ref yyy1);
					XzposaS = xxx1;
					YzposaS = yyy1;

					//  spigolo destro
					r.set(xpild, dadoH + dadoR, dadoLy, dadoH, true);
					rpar.interseca(r, ref xx, ref yy);
					XzposaD = xx;
					YzposaD = yy;

					//  spigolo sinistro
					r.set(0, dadoH, ypils, dadoH + dadoR, true);
					rpar.set(0, Zposa, dadoLy, Zposa, true);
					rpar.interseca(r, ref xx1, ref yy1);
					XXzposaS = xx1;
					YYzposaS = yy1;

					//  spigolo destro
					r.set(ypild, dadoH + dadoR, dadoLx, dadoH, true);
					rpar.interseca(r, ref xxx1, ref yyy1);
					XXzposaD = xxx1;
					YYzposaD = yyy1;

					//  area tronco di base
					pp = (XzposaD - XzposaS) * (XXzposaD - XXzposaS);
					vCuneo = 0.3333333333333333 * (pp + An + Math.Sqrt(pp * An));
					vCuneo = vCuneo * (Zposa - dadoH - magH);
					dz = (Zposa - (dadoH + magH)) * (dadoLx * dadoLy) - vCuneo;
				}
				else if (Zposa > dadoH + dadoR + magH)
				{
					//  la punta della piramide di terreno e interna al plinto
					dz = (Zposa - (dadoH + magH)) * (dadoLx * dadoLy) - vTronco;
				}
				else
				{
					//  sono sopra il bicchiere => peso nullo
					dz = 0;
				}
			}
			Pterr = dz * pmat;

			if (Zposa > magH)
			{
				// Soil above the lean concrete outside the block footprint, over the height Zposa
				// - magH.
				PterrSopraMagrone = (Al - An) * (Zposa - magH) * pmat;
			}
			else
			{
				PterrSopraMagrone = 0;
			}

			// carico totale 
			Qtot = N + Pp + Pterr + PterrSopraMagrone;
			addLog("  Qtot=" + Qtot.ToString("0.##"));
			// A total load of zero or less stops the run, which also rules out the division by
			// Qtot in the next lines.
			if (Qtot <= 0)
			{
				SetError("Carichi nulli!");
				return;
			}

			//  stabilità al ribaltamento
			Xqtot = (N * (dadoLx / 2 + pilPosX) + (Pp + Pterr + PterrSopraMagrone) * dadoLx / 2) / Qtot;
			Yqtot = (N * (dadoLy / 2 + pilPosY) + (Pp + Pterr + PterrSopraMagrone) * dadoLy / 2) / Qtot;

			//  taglio totale
			T = Math.Sqrt(Math.Pow(Tx, 2) + Math.Pow(Ty, 2));
			addLog("  T=" + T.ToString("0.##"));
		}

		/// <summary>
		/// Averages the layer properties down to Hrott and returns them through the ref parameters.
		/// It overwrites the shared strato field as it goes.
		/// </summary>
		private void CalcolaMediaStrati(ref double gammaeq, ref double fieq, ref double ceq)
		{
			double SommaSpessori;
			double qgamma;
			double qpfi;
			double qc;
			double sp;
			double SpessoreCumulato;

			//  calcola il numero di strati necessari per raggiungere la profondità di rottura
			var i = 1;
			var n = 0;
			SommaSpessori = 0;
			for (i = 1; i <= Strati.Count; i++)
			{
				strato = Strati[i - 1];
				if (i == Strati.Count)
				{
					sp = 100;
				}
				else
				{
					sp = strato.s;
				}
				SommaSpessori = SommaSpessori + sp;
				if (SommaSpessori >= Hrott)
				{
					n = i;
					break;
				}
			}

			//  calcola media pesata
			qgamma = 0;
			SpessoreCumulato = 0;
			qpfi = qgamma;
			qc = qgamma;
			gammaeq = qgamma;
			fieq = qgamma;
			ceq = qgamma;
			switch (MediaStrati)
			{
				// Plain arithmetic mean over the n layers, ignoring their thicknesses.
				case 0:
					//  media semplice degli strati interessati
					for (i = 1; i <= n; i++)
					{
						strato = Strati[i - 1];

						gammaeq = gammaeq + strato.gamma;
						fieq = fieq + strato.fi;
						ceq = ceq + strato.c;
					}

					gammaeq = gammaeq / n;
					fieq = fieq / n;
					ceq = ceq / n;
					break;
				// The last counted layer contributes only the part above Hrott, so the weights add
				// up to Hrott. Example: 1.0 of gamma 18 over gamma 20 with Hrott = 1.5 gives (18*1
				// + 20*0.5)/1.5 = 18.67.
				case 1:  //  media pesata sugli spessori fino alla profondità di rottura
					for (i = 1; i <= n; i++)
					{
						strato = Strati[i - 1];
						if (i == n)
						{
							sp = Hrott - SpessoreCumulato;
						}
						else
						{
							sp = strato.s;
						}
						gammaeq = gammaeq + strato.gamma * sp;
						fieq = fieq + strato.fi * sp;
						ceq = ceq + strato.c * sp;
						SpessoreCumulato = SpessoreCumulato + strato.s;
					}

					gammaeq = gammaeq / Hrott;
					fieq = fieq / Hrott;
					ceq = ceq / Hrott;
					break;
				// Same weighting as case 1, except that each friction angle is also multiplied by
				// the tangent of that angle.
				case 2: //  media pesata con attrito
					for (i = 1; i <= n; i++)
					{
						strato = Strati[i - 1];
						if (i == n)
						{
							sp = Hrott - SpessoreCumulato;
						}
						else
						{
							sp = strato.s;
						}
						gammaeq = gammaeq + strato.gamma * sp;
						fieq = fieq + strato.fi * sp * Math.Tan(strato.fi * Math.PI / 180);
						ceq = ceq + strato.c * sp;
						SpessoreCumulato = SpessoreCumulato + strato.s;
					}

					gammaeq = gammaeq / Hrott;
					fieq = fieq / Hrott;
					ceq = ceq / Hrott;
					break;
			}
		}

		/// <summary>
		/// Fills Nc, Nq and Ng and the combined factors FATG, FATC and FATQ used by the Qlim
		/// formula. The Eccx and Eccy fields must already be set when it runs.
		/// </summary>
		private void CalcolaFattori(double fieq, double ceq)
		{
			var cff = 0.0;
			var x1 = 0.0;
			var x2 = 0.0;
			var a1 = 0.0;
			var ic = 0.0;
			Nq = Nc = Ng = 0;
			var qalfa = 0.0;
			var ialfa = 0.0;
			var bc = 0.0;
			var bq = 0.0;
			var cq = 0.0;
			var dq = 0.0;
			var d1 = 0.0;
			var e12 = 0.0;
			var e2 = 0.0;
			var f11 = 0.0;
			FATG = FATC = FATQ = 0;

			var rad = fieq * Math.PI / 180;
			double a, b, c, d, e, f;

			//  lato del plinto da considerare
			if (Lx - Ly > 0.001)
			{
				e = Ly;
				f = Lx;
				x1 = Eccy;
				x2 = Eccx;
			}
			else
			{
				e = Lx;
				f = Ly;
				x1 = Eccx;
				x2 = Eccy;
			}

			//  Angolo di obliquità totale
			if (Qtot != 0)
			{
				// Inclination of the resultant in radians. The case 0 branches below replace it
				// with a reduction factor.
				qalfa = Math.Atan2(T, Qtot);
			}
			else
			{
				SetError("Divisione per zero");
			}

			// The cohesive branch is taken only when the friction angle is exactly zero and the
			// cohesion is not.
			if ((ceq != 0) && (fieq == 0))
			{
				//  terreno coesivo (argille/bentoniti
				switch (TipoFormula)
				{
					case 0:
						//  Terzaghi modificata
						Nc = 5.14;
						Nq = 1;
						Ng = 0;
						b = Math.Pow(Math.Tan((Math.PI / 4) + rad / 2), 2);
						ic = 0.2 * e / f;
						dq = 1 + e / f * Math.Tan(rad);
						d1 = 1 - 0.4 * e / f;
						// Depth ratio: 0 at the surface, e/Zposa up to 1, and the arctangent of
						// that ratio beyond 1.
						if (Zposa == 0)
						{
							cq = 0;
						}
						else if (e / Zposa <= 1)
						{
							cq = e / Zposa;
						}
						else
						{
							cq = Math.Atan(e / Zposa);
						}
						e12 = 0.4 * cq;
						e2 = 1 + 2 * Math.Tan(rad) * Math.Pow(-Math.Sin(rad), 2) * cq;
						f11 = 1;
						strato = Strati[0];
						a1 = (e - 2 * x1) * (f - 2 * x2);
						a = 1;
						b = 0;
						if (a1 * strato.ca == 0)
						{
							SetError("Attrito e adesione entrambi nulli.");
						}
						else
						{
							// The inclination factor uses the effective area (e - 2*x1)*(f - 2*x2)
							// times the adhesion of the first layer, and a zero product is
							// rejected just above.
							qalfa = 0.5 - 0.5 * (1 - Math.Sqrt(1 - T / (a1 * strato.ca)));
						}

						FATG = Ng * d1 * f11 * b;
						FATC = Nc * ic * e12 * qalfa;
						FATQ = Nq * dq * e2 * a;
						break;
					// Fixed coefficients that do not depend on geometry or depth.
					case 1:
						//  Brinch Hansen (1970)
						Nc = 5.7;
						Nq = 1;
						Ng = 0;
						ic = 1.3;
						dq = 1;
						d1 = 0.8;
						bc = 1;
						f11 = bc;
						e2 = bc;
						e12 = bc;
						FATG = Ng * d1 * f11;
						FATC = Nc * ic * e12;
						FATQ = Nq * dq * e2;
						break;
					case 2:
						//  Shams e Stucklik (1998)
						b = Math.Pow(Math.Tan((Math.PI / 4) + rad / 2), 2);
						Nc = 5.14;
						Nq = 1;
						Ng = 0;
						ic = 1 + (0.2 * b * e / f);
						dq = d1 = 1;
						e12 = 1 + (0.2 * Math.Sqrt(b) * Zposa / e);
						e2 = f11 = 1;
						// Inclination as a fraction of 90 degrees, using 3.1415 for pi, squared
						// into ialfa. Below 0.001 rad the factors without inclination are used.
						x1 = 1 - Math.Abs(qalfa) * 180 / 3.1415 / 90;
						ialfa = Math.Pow(x1, 2);
						b = 0;
						if (Math.Abs(qalfa) < 0.001)
						{
							FATG = Ng * d1 * f11;
							FATC = Nc * ic * e12;
							FATQ = Nq * dq * e2;
						}
						else
						{
							FATG = Ng * b * f11;
							FATC = Nc * ialfa * e12;
							FATQ = Nq * ialfa * e2;
						}

						break;
				}
			}
			else if ((ceq == 0) && (fieq == 0))
			{
				SetError("Attenzione: coesione ed attrito entrambi nulli!");
			}
			else
			{
				//  terreno non coesivo (limi-sabbia-ghiaia)
				switch (TipoFormula)
				{
					case 0:
						//  terreno non coesivo
						b = Math.Pow(Math.Tan((Math.PI / 4) + rad / 2), 2);
						Nq = Math.Exp(Math.PI * Math.Tan(rad)) * b;
						Nc = (Nq - 1) * (1 / Math.Tan(rad));
						Ng = 1.5 * (Nq - 1) * Math.Tan(rad);
						ic = 1 + (Nq / Nc * e / f);
						dq = 1 + e / f * Math.Tan(rad);
						d1 = 1 - 0.4 * e / f;
						if (Zposa == 0)
						{
							a1 = 0;
						}
						else if (e / Zposa <= 1)
						{
							a1 = e / Zposa;
						}
						else
						{
							a1 = Math.Atan2(e, Zposa);
						}
						e12 = 1 + 0.4 * a1;
						e2 = 1 + 2 * Math.Tan(rad) * Math.Pow(-Math.Sin(rad), 2) * a1;
						f11 = 1;
						strato = Strati[0];
						bc = (e - 2 * x1) * (f - 2 * x2);
						if (Qtot + (bc * strato.ca * (1 / Math.Tan(rad))) == 0)
						{
							SetError("Azione verticale e adesione entrambe nulle");
						}
						else
						{
							// Both inclination factors are fifth powers of the horizontal load
							// over the vertical load augmented by effective area*ca*cot(phi): cff
							// uses 0.5 and qalfa uses 0.7. cq derives the cohesion factor from
							// cff.
							cff = Math.Pow(1 - (0.5 * T / (Qtot + (bc * strato.ca * (1 / Math.Tan(rad))))), 5);
						}

						if (Nq - 1 == 0)
						{
							SetError("Errore interno");
						}
						else
						{
							cq = cff - (1 - cff) / (Nq - 1);
						}

						if (Qtot + (bc * strato.ca * (1 / Math.Tan(rad))) == 0)
						{
							SetError("Azione verticale e adesione entrambe nulle");
						}
						else
						{
							qalfa = Math.Pow(1 - (0.7 * T / (Qtot + (bc * strato.ca * (1 / Math.Tan(rad))))), 5);
						}

						FATG = Ng * d1 * f11 * qalfa;
						FATC = Nc * ic * e12 * cq;
						FATQ = Nq * dq * e2 * cff;
						break;
					case 1: //  Terzaghi
						// Nq = e^(2*(3pi/4 - phi/2)*tan(phi)) / (2*cos^2(45 + phi/2)). Nc and Ng
						// then follow from Nq.
						c = Math.Exp(2 * ((Math.PI * 0.75) - (rad / 2)) * Math.Tan(rad));
						d = 2 * Math.Pow(Math.Cos((Math.PI / 4) + rad / 2), 2);

						//  fattori N
						Nq = c / d;
						Nc = (Nq - 1) * (1 / Math.Tan(rad));
						Ng = 2 * (Nq + 1) * Math.Tan(rad);

						//  fattori m
						ic = 1.3;
						dq = 1;
						d1 = 0.8;
						bq = 1;
						f11 = bq;
						e2 = bq;
						e12 = bq;
						FATG = Ng * d1 * f11;
						FATC = Nc * ic * e12;
						FATQ = Nq * dq * e2;
						break;
					case 2:
						//  Shams e Stucklik (1998)
						b = Math.Pow(Math.Tan((Math.PI / 4) + rad / 2), 2);
						Nq = Math.Exp(Math.PI * Math.Tan(rad)) * b;
						Nc = (Nq - 1) * (1 / Math.Tan(rad));
						Ng = (Nq - 1) * Math.Tan(rad * 1.4);
						ic = 1 + (0.2 * b * e / f);
						dq = d1 = 1 + (0.1 * b * e / f);
						e12 = 1 + (0.2 * Math.Sqrt(b) * Zposa / e);
						e2 = f11 = 1 + (0.1 * Math.Sqrt(b) * Zposa / e);
						x1 = 1 - Math.Abs(qalfa) * 180 / 3.1415 / 90;
						// The second inclination term measures the inclination against fieq, in
						// degrees, instead of against 90 degrees.
						x2 = 1 - Math.Abs(qalfa) * 180 / 3.1415 / fieq;
						ialfa = Math.Pow(x1, 2);
						b = Math.Pow(x2, 2);
						if (Math.Abs(qalfa) < 0.001)
						{
							FATG = Ng * d1 * f11;
							FATC = Nc * ic * e12;
							FATQ = Nq * dq * e2;
						}
						else
						{
							FATG = Ng * b * f11;
							FATC = Nc * ialfa * e12;
							FATQ = Nq * ialfa * e2;
						}

						break;
				}
			}
		}
		private void VerificaCaricoLimite()
		{
			double d;
			double gammaeq = 0, fieq = 0, ceq = 0;
			d = 0;

			addLog(" VerificaCaricoLimite()");

			//  calcola il carico limite
			if (Lx - Ly > 0.001)
			{
				B = Ly;
			}
			else
			{
				B = Lx;
			}

			//  profondità di rottura
			strato = Strati[0];
			// Example: B = 2 and phi = 30. Formula 1 gives Hrott = 1*tan(30) = 0.577, while the
			// other formulas give 1*tan(60) = 1.732.
			if (TipoFormula == 1)
			{
				Hrott = (B / 2) * Math.Tan(strato.fi * Math.PI / 180);
			}
			else
			{
				Hrott = (B / 2) * Math.Tan((45 + strato.fi / 2) * Math.PI / 180);
			}

			//  parametri geotecnici equivalenti
			if (Strati.Count == 1)
			{
				strato = Strati[0];
				fieq = strato.fi;
				ceq = strato.c;
				gammaeq = strato.gamma;
				if (bFalda)
				{
					// With the water table at or below the base, d blends gammaeq with gammaeq - 1
					// according to dz. Example: Hrott = 2, dz = 1 and gamma = 18 give 3/4*18 +
					// 17/4*1 = 17.75. When ZFalda is not less than Hrott, d is gammaeq.
					if (ZFalda >= Zposa)
					{
						if (ZFalda < Hrott)
						{
							var dz = ZFalda - Zposa;
							d = ((2 * Hrott - dz) * dz) / Math.Pow(Hrott, 2) * gammaeq + ((gammaeq - 1) / Math.Pow(Hrott, 2)) * Math.Pow(Hrott - dz, 2);
						}
						else
						{
							d = gammaeq;
						}
					}
				}
			}
			else
			{
				CalcolaMediaStrati(ref gammaeq, ref fieq, ref ceq);
			}

			//  calcola i fattori di forma e Nq,Nc,Ng
			CalcolaFattori(fieq, ceq);

			//  calcola il carico limite
			if (bFalda)
			{
				// Water above the base: the overburden takes gammaeq down to ZFalda and gammaeq -
				// 1 below it, while the base term keeps gammaeq.
				if (ZFalda < Zposa)
				{
					Qlim = 0.5 * B * gammaeq * FATG + ceq * FATC + (ZFalda * gammaeq + (Zposa - ZFalda) * (gammaeq - 1)) * FATQ;
				}
				else
				{
					Qlim = 0.5 * B * d * FATG + ceq * FATC + Zposa * gammaeq * FATQ;
				}
			}
			else
			{
				Qlim = 0.5 * B * gammaeq * FATG + ceq * FATC + Zposa * gammaeq * FATQ;
			}
			// Example: Qlim = 30 and Kq = 3 give Qamm = 10, and the check passes when qmax <= 10.
			Qamm = Qlim / Kq;

			//  verifica
			if (qmax <= Qamm)
			{
				VerifLim = true;
			}
			else
			{
				VerifLim = false;
			}
			addLog(string.Format("  fattori di carico: FATG={0:0.##} FATC={1:0.##} FATQ={2:0.##}", FATG, FATC, FATQ));
			addLog(string.Format("  Qlim={0:0.##} Qamm={1:0.##} qmax={2:0.##} ==> {3}", Qlim, Qamm, qmax, VerifLim));
		}
		private void VerificheStabilita()
		{
			double a, b, c;
			double d;
			double g;
			double f;

			addLog(" VerificheStabilita()");

			//  STABILITA AL SCORRIMENTO

			//  calcolo resistenza
			strato = Strati[0];
			// Sliding resistance: base friction tan(delta) on Qtot plus adhesion ca on the
			// lean-concrete area Al, both from the first layer.
			Fr = Qtot * Math.Tan(strato.delta * Math.PI / 180) + Al * strato.ca;

			//  coeff di sicurezza
			if (T != 0)
			{
				Kt = Fr / T;
			}
			else
			{
				Kt = 10000;
			}

			addLog(string.Format("  Fr={0:0.##} T={1:0.##} Kt=(Fr/T)={2:0.##}", Fr, T, Kt));

			//  STABILITA AL RIBALTAMENTO

			//  ribaltamento in y
			d = Tx * (dadoH + dadoR) + My;
			b = (Qtot - Pmagr - PterrSopraMagrone) * xpil;
			if (d != 0)
			{
				g = b / d;
			}
			else
			{
				g = 10000;
			}

			//  ribaltamento in x
			a = Ty * (dadoH + dadoR) + Mx;
			c = (Qtot - Pmagr) * ypil;
			if (a != 0)
			{
				f = c / a;
			}
			else
			{
				f = 10000;
			}

			//  seleziona minimo
			if (f <= g)
			{
				Km = f;
				Mrib = a;
				Mstab = c;
			}
			else
			{
				Km = g;
				Mrib = d;
				Mstab = b;
			}
			addLog(string.Format("  Mribx={0:0.##} Mstabx={1:0.##} Mriby={2:0.##} Mstaby={3:0.##} Km={4}", a, c, d, b, Km));


			//  VERIFICHE DI PUNZONAMENTO

			//  calcolo l'area laterale della parte emergente del plinto
			a = (2 * pilLx + 2 * pilLy) * dadoH;
			Npunz = pliTauc1 * (a * 10000) / 1000;
			addLog(string.Format("  Apunz={0:0.##} mq Npunz={1:0.##} ton", a, Npunz));
		}
		#endregion
	}
}
