/*
 * Computes a pile group under a rigid cap: it splits point loads among the piles, estimates base
 * and shaft capacity from layered soil, models each laterally loaded pile as a finite-difference
 * beam on springs, and sizes and checks its circular reinforced section. Calculate cuts the layers
 * at the pile tip and splits the loads once. Then, for each combination, it runs the capacity
 * steps and, when the verification type allows, the per-pile structural pass, saves the results
 * and restores the layers. Methods exchange data through private fields, so cursors such as strato
 * and palo must be set before the routines that read them. Errors surface as exceptions from
 * SetError.
 */
using System;
using System.Collections.Generic;
using System.IO;
using static selbeZa.csiParameter;

namespace selbeZa
{
    /// <summary>
    /// Holds the group geometry, soil, loads and material settings as public fields, plus many
    /// private fields that carry intermediate results from one calculation step to the next;
    /// Calculate resets pile results and result lists at its start.
    /// </summary>
    public class Palificata
    {
        /// <summary>
        /// Plan dimensions of the cap; checkPali accepts pile x in 0..LungFond and y in
        /// 0..LargFond, with the edges included.
        /// </summary>
        public double LungFond;
        public double LargFond;
        public double SpessFond;
        /// <summary>
        /// Soil layers in top-to-bottom order; each s is a thickness, and prepareStrati derives y
        /// as the cumulative depth of the layer bottom, later cut at the pile length.
        /// </summary>
        public List<StratoTerreno> Strati;
        /// <summary>
        /// Pile positions; per-pile forces and section results are written back into these same
        /// objects during Calculate.
        /// </summary>
        public List<Palo> Pali;
        /// <summary>
        /// Point loads on the cap, each with a position, three forces and two moments; all of them
        /// are summed together before any combination runs.
        /// </summary>
        public List<CaricoPali> Carichi;
        /// <summary>
        /// Selects branch 0 to 3 in CalcolaNqNc; any other value leaves Nq and Nc as they were
        /// after the previous call.
        /// </summary>
        public int TipoFormula;
        /// <summary>
        /// In CalcolaNqNc the layer angle becomes fi minus 3 degrees for 0 and (fi + 40) / 2 for 1,
        /// so fi 32 gives 29 or 36 degrees.
        /// </summary>
        public int TipoPali;                     //0 - battuto, 1 - trivellato
        /// <summary>
        /// Head restraint for the lateral analysis; value 1 replaces the applied-moment row with a
        /// zero-slope condition.
        /// </summary>
        public int FVincTesta;
        /// <summary>
        /// Tip restraint for the lateral analysis; 0 and 1 select two different pairs of boundary
        /// rows, and other values leave the last two matrix rows empty.
        /// </summary>
        public int FVincPunta;
        /// <summary>
        /// Multiplied by 100 wherever a section is built or a depth d is formed, so 0.6 becomes a
        /// 60 cm section for sezCircCA.
        /// </summary>
        public double DiamPali;
        /// <summary>
        /// Pile length; it bounds the layer truncation, the number of finite-difference segments
        /// and every depth scan.
        /// </summary>
        public double LPali;
        private double tauco;
        private double tauc1;
        /// <summary>
        /// One result entry per pile from the last structural pass; it is cleared in Calculate and
        /// again at the start of CalcolaSollecitazioniEVerifica, so only the last structural
        /// combination's diagrams remain.
        /// </summary>
        public List<PaloRes> PaliRes;
        private double hCarPianta;
        private double hCarSezione;
        private double hCarSezioneL;
        private double hCarSezioneT;
        private double PassoGriglia;
        private double scala;
        private int Griglia;            // 0 - no, 1 - si
        private string status;
        /// <summary>
        /// Bar diameter in millimetres; it is divided by 10 wherever an area in square centimetres
        /// is formed, so 16 gives 1.6 cm and 2.011 cm² per bar.
        /// </summary>
        private double diam1 = 16; // ferri
        /// <summary>
        /// Stirrup diameter in millimetres, used by VerificaSezione for the stirrup area: 8 gives
        /// 0.503 cm² per leg.
        /// </summary>
        private double diamStaffe1 = 8; // staffe
        /// <summary>
        /// Cover in the same centimetre units, subtracted from the section size to get the depth d.
        /// </summary>
        private double copr = 3.0;
        /// <summary>
        /// Starting values only: initMateriali replaces gammacls, sigmacAmm and sigmafAmm from the
        /// material lists before any calculation uses them.
        /// </summary>
        private double gammacls = 25; // [kN/mc]
        private double sigmacAmm = 65; // [Mpa]
        private double sigmafAmm = 2200; // [Mpa]
        /// <summary>
        /// Shared cursor fields: a caller points strato or palo at a list element and the called
        /// method reads it, so the order of assignment and call matters.
        /// </summary>
        private StratoTerreno strato, stratoSel, stratoLast, stratop;
        private Palo palo, paloSel;
        private CaricoPali carico, caricoSel;
        private PaloRes paloRes;
        private PaloResZ paloResZ;

        // PROPRIETA'
        private double Kh0, Kh1;
        /// <summary>
        /// Capacity results shared between steps: Pb and Pl from VerificaCaricoLimite, Eff from
        /// CalcolaEfficienza, and Wp, Qlim and cspalificata from VerificaPortanzaTotale.
        /// </summary>
        private double Qtot, Pmax, Pb, Pl, Wp, Sn, Ptot, Pamm, Eff, Qlim, fsb, fsl, fn, cs, cspalificata;
        /// <summary>
        /// Geometry of the load split: the pile centroid (xg, yg), the vertical-load resultant (xr,
        /// yr) with eccentricities ex and ey, and the horizontal-load line (xt, yt) with offsets
        /// Etx, Ety and Et from (xc, yc).
        /// </summary>
        private double xg, yg, xc, yc, ex, ey, xr, yr, xt, yt, Etx, Ety, Et;
        private bool bNcCostante;
        private bool bRiduzCoesione;
        private int iAttritoNegativo;
        private bool bStratoConsistente;
        private int iFiEff;
        private int iVerifica;
        private int iEfficienza;
        private bool bCCTerrenoCircostante;
        private bool bAnalisi;
        /// <summary>
        /// When bFalda is true, ZFalda is the water-table depth; soil below it enters the capacity
        /// sums with gamma minus 1.
        /// </summary>
        private bool bFalda;
        private double ZFalda;
        private int bPortanza;      //0=punta+laterale, 1=punta, 2=laterale
        /// <summary>
        /// Chooses the spring law in AnalisiLineare: true uses Kh0 plus Kh1 per unit depth, false
        /// uses each layer's kw.
        /// </summary>
        private bool bWinkler;
        /// <summary>
        /// Group section properties from CalcolaSforziNPali: FIx and FIy are sums of squared
        /// offsets from the centroid, FIxy is the product sum, and FIxx and FIyy add each pile's
        /// own circle inertia and area.
        /// </summary>
        private double FIx, FIy, FIxy, FIxx, FIyy;
        private int codeWarning;
        private string MsgWarning;
        /// <summary>
        /// Finite-difference data: Cf is the coefficient matrix, Tn the right-hand side, Y the
        /// nodal displacements, z and dk the node depths and springs, and Tagli and Momenti the
        /// shear and moment recovered at each real node.
        /// </summary>
        private Matrix Cf, Tn, Y, z, dk, dkin, Momenti, Tagli;
        private int FN, Fmetodo;
        /// <summary>
        /// FEc times FIn gives the bending stiffness EI used in every stencil; Fdz and dz are both
        /// set to 0.1 before each structural pass, and FMo and FTo hold the head moment and shear
        /// of the current pile.
        /// </summary>
        private double FEc, FIn, Fzw, FMo, FTo, FNo, Fdz, dz;
        private int Nsez;
        private double Ftaglio, Fmomento, Fspostamento, FSforzoN, passo;
        /// <summary>
        /// Governing values found by DimensionaArmatura while scanning depths; zmaxT is the depth
        /// of peak shear and zmaxS the governing depth measured from the tip.
        /// </summary>
        private double Mmax, Nmax, TaglioMax, zmax, zmaxT;
        private double NmaxC, MmaxC, zmaxC;
        private double Afstaffemin, Afmax, Afmin, zmaxS;
        private bool bSezInsuff;
        private double sigmacmax, sigmafmax;
        private int coeffN;             //0=1, 1=2, 2=3 
        private string rck, feB;
        private double passoStaffe1; // passo staffe
        private int nferri1;
        private double zetasez2, diam2, diamStaffe2;
        private int nferri2;
        private double passoStaffe2;
        private double xcc, sigmac, sigmaf, tau, sigmastaffe;
        /// <summary>
        /// Bearing factors written by CalcolaNqNc and read by VerificaCaricoLimite for the base
        /// capacity.
        /// </summary>
        private double Nc, Nq;
        private bool bPressioneGeo;
        /// <summary>
        /// When bPressioneGeo is true, Zc is a cut-off depth: the base sum stops in the layer
        /// containing Zc, and with bZcPortanzaL the shaft integration also changes from Zc down.
        /// </summary>
        private double Zc;
        private bool bZcPortanzaL;
        /// <summary>
        /// 1-based index of the layer containing the pile tip, set by prepareStrati and read by
        /// restoreStrati and the base capacity.
        /// </summary>
        private int IndexStratoLast;
        /// <summary>
        /// Original thickness of that layer, saved before truncation so that restoreStrati can put
        /// it back.
        /// </summary>
        private double Stmp;
        private double bSelected;
        private double LambdaVx, LambdaVy, LambdaOx, LambdaOy;
        private double RisO, RisMx, RisMy;
        /// <summary>
        /// IndexPaloMaxC receives the 1-based index of the governing pile in the structural pass.
        /// </summary>
        private int IndexPaloMaxF, IndexPaloMaxC;
        private double Mmassimo, Nmassimo;
        private bool IsCalc;
        private double DemoMin, DemoMax;
        /// <summary>
        /// Line through collinear piles, set by IsPaliUnicaDirezione: coeffy 0 means the vertical
        /// line x = coeffn, and coeffy -1 means y = coeffm * x + coeffn.
        /// </summary>
        private double coeffy, coeffm, coeffn;
        /// <summary>
        /// 0 selects allowable-stress sizing and checks, 1 the limit-state branches;
        /// CalculateCombinazione sets it to 1 before each structural pass.
        /// </summary>
        private int VerificheMetodo;
        /// <summary>
        /// Threshold compared with the results of sez.SLU in limit-state sizing and in the flexural
        /// check.
        /// </summary>
        private double Klim;
        /// <summary>
        /// 0 selects ultimate checks and values above 0 select service checks in the limit-state
        /// branches of VerificaSezione and CalcolaSollecitazioniEVerifica.
        /// </summary>
        private int condizioneSL;
        /// <summary>
        /// Material parameter lists queried by key: ps, sigma_amm_c, tau_c0, tau_c1, fcd and fctd
        /// from matCls, and sigma_amm_f and fyd from matFeB.
        /// </summary>
        public ParametersList matCls, matFeB;
        private List<Combinazione> Combinazioni;    /// elenco delle combinazioni di carico
        private Combinazione comb;                           /// combinazione di carico attiva
        /// <summary>
        /// Returned by getParametersCombinazione for the name Inviluppo instead of a list entry.
        /// </summary>
        private Combinazione Inviluppo; 
        /// <summary>
        /// log is filled by addLog only while bLogActive is true.
        /// </summary>
        public List<string> warnings, log, msg;
        public bool bLogActive = true;
        /// <summary>
        /// Indexed by flag minus 1 in addLog(msg, flag), so flag 1 reads the first entry; a flag of
        /// 0 or above the array length throws.
        /// </summary>
        public bool[] logFlags = new bool[] {
            true    // calc
        };

        /// <summary>
        /// The parameterless constructor starts with logging turned off.
        /// </summary>
        public Palificata()
        {
            init(false);
        }
        public Palificata(bool bLog)
        {
            init( bLog);
        }
        /// <summary>
        /// Replaces every list with a new empty one, so calling it on a populated instance drops
        /// soil, piles, loads, results and combinations.
        /// </summary>
        public void init( bool bLog)
        {
            warnings = new List<string>();
            log = new List<string>();
            msg = new List<string>();
            bLogActive = bLog;
            matCls = new ParametersList("Cls");
            matFeB = new ParametersList("FeB");
            Strati = new List<StratoTerreno>();
            Pali = new List<Palo>();
            Carichi = new List<CaricoPali>();
            PaliRes = new List<PaloRes>();
            Combinazioni = new List<Combinazione>();
        }

        /// <summary>
        /// Reads the material values used by the capacity and stress checks; Calculate calls it on
        /// each run, so edits to matCls or matFeB take effect.
        /// </summary>
        public void initMateriali()
        {
            addLog("initMateriali()");
            // ps is divided by 10 before it is logged as t/mc, so a stored 25 gives 2.5; this
            // value also weights the pile self weight in Wp and the axial force along the depth.
            gammacls = Convert.ToDouble(matCls.get("ps", 2.5) / 10.0);
            sigmacAmm = Convert.ToDouble(matCls.get("sigma_amm_c", 85.0));
            tauco = Convert.ToDouble(matCls.get("tau_c0", 0.0));
            tauc1 = Convert.ToDouble(matCls.get("tau_c1", 0.0));
            sigmafAmm = Convert.ToDouble(matFeB.get("sigma_amm_f", 2200.0));
            addLog(" -gammacls[t/mc]=" + gammacls.ToString("0.##"));
            addLog(" -sigmacAmm=" + sigmacAmm.ToString("0.##"));
            addLog(" -sigmafAmm=" + sigmafAmm.ToString("0.##"));
        }

        public void clearCombinazioni()
        {
            Combinazioni.Clear();
        }

        public int getCombinazioneCount()
        {
            return Combinazioni.Count;
        }

        /// <summary>
        /// Builds a combination from text; the verification and analysis names are looked up in
        /// Muro's lists, and the position found, minus one, is cast to the enum.
        /// </summary>
        public void addCombinazione(string Nome, string verifica, string analisi, ParametersList condizioni, ParametersList opzioniSismiche)
        {
            Combinazione nuova = new Combinazione();
            nuova.Nome = Nome;
            nuova.condizioni = condizioni;
            nuova.opzioniSismiche = opzioniSismiche;
            nuova.verifica = (Muro.TipoVerifica)(ExtStrings.indexOf(verifica, Muro._ListofVerifica) - 1);
            nuova.analisi = (Muro.TipoAnalisi)(ExtStrings.indexOf(analisi, Muro._ListofAnalisi) - 1);
            Combinazioni.Add(nuova);
        }

        /// <summary>
        /// Exports one combination's saved results as a parameter list, or returns null when no
        /// combination has that name.
        /// </summary>
        public ParametersList getParametersCombinazione(string Nome)
        {
            Combinazione combSel = null;
            ParametersList par;
            if (Nome.Equals("Inviluppo"))
            {
                combSel = Inviluppo;
            }
            else
            {
                // Linear search; with duplicate names the first match wins.
                for (int i = 1; i <= Combinazioni.Count; i++)
                {
                    if (Combinazioni[i - 1].Nome.Equals(Nome))
                    {
                        combSel = Combinazioni[i - 1];
                        break;
                    }
                }
            }
            if (combSel == null)
            {
                return null;
            }
            par = new ParametersList(Nome);
            par.set("Rh", combSel.Rh);
            par.set("Rv", combSel.Rv);
            par.set("AreaPalo", combSel.AreaPalo);
            par.set("IPalo", combSel.IPalo);
            par.set("Ixx", combSel.Ixx);
            par.set("Iyy", combSel.Iyy);
            par.set("Xg", combSel.Xg);
            par.set("Yg", combSel.Yg);
            // Per-pile arrays are merged into single values with ExtStrings.mergeFromDoubles; they
            // are only filled after SalvaDatiCombinazione has run for this combination.
            par.set("PaloN", ExtStrings.mergeFromDoubles(combSel.PaloN));
            par.set("PaloTx", ExtStrings.mergeFromDoubles(combSel.PaloTx));
            par.set("PaloTy", ExtStrings.mergeFromDoubles(combSel.PaloTy));
            par.set("Rd", combSel.Rd);
            par.set("Ed", combSel.Ed);
            // Global-stability combinations report Rd and Ed as zero whatever values are stored.
            if (combSel.verifica == Muro.TipoVerifica.stabilità_globale)
            {
                par.set("Rd", 0.0);
                par.set("Ed", 0.0);
            }
            return par;
        }

        /// <summary>
        /// SetError(Err) throws with the enum member name as its message.
        /// </summary>
        private enum Err
        {
            None = 0,
            Internal = 1,
        }

        /// <summary>
        /// One soil layer: s is the thickness and y the depth of its bottom, derived in
        /// prepareStrati; fi and delta are in degrees and are converted to radians where they are
        /// used.
        /// </summary>
        public class StratoTerreno
        {
            public double y;
            public double s;
            public double gamma;
            public double fi;
            public double delta;
            public double c;
            public double ca;
            /// <summary>
            /// kw is multiplied by 1000 to give the node spring in AnalisiLineare; k multiplies the
            /// vertical stress in the shaft friction sums and enters the Vesic Nq factor as (2k +
            /// 1) / 3.
            /// </summary>
            public double kw;
            public double k;
            public double ko, kk, pp, dk;

            public StratoTerreno()
            {
            }

            public StratoTerreno(double _s, double _gamma, double _fi, double _delta, double _c, double _ca, double _kw, double _k)
            {
                this.s = _s;
                this.gamma = _gamma;
                this.fi = _fi;
                this.delta = _delta;
                this.c = _c;
                this.ca = _ca;
                this.kw = _kw;
                this.k = _k;
            }

        }

        /// <summary>
        /// One pile: x and y are plan coordinates on the cap; the other fields receive head forces,
        /// governing actions, stresses, reinforcement and check results, and PaliClear zeroes most
        /// of them before each run.
        /// </summary>
        public class Palo
        {
            public double x;
            public double y;
            public double N;
            public double Tx;
            public double Ty;
            public double T;
            public double M;
            public double Nmax;
            public double Mmax;
            public double zmax;
            public double Tmax;
            public double zmaxT;
            public double sigmacmax;
            public double sigmafmax;
            public double sigmas;
            public double tau;
            public double Af;
            public double nferri;
            public double passoSt;
            public double Afs;
            public double Ytesta;
            public double Yx;
            public double Yy;
            public double Mmassimo;
            public double Nmassimo;
            public double Nu;
            public double Mu;
            public double K;
            public double Vcu;
            public double Vsu;
            /// <summary>
            /// VerificaFless and VerificaTaglio are set in the ultimate limit-state branch of
            /// VerificaSezione.
            /// </summary>
            public int VerificaFless;
            public int VerificaTaglio;

            public Palo()
            {
            }

            public Palo(double _x, double _y)
            {
                this.x = _x;
                this.y = _y;
            }
        }

        /// <summary>
        /// A point load on the cap at (x, y), with forces Fx, Fy and Fz and moments Mx and My.
        /// </summary>
        public class CaricoPali
        {
            public double x;
            public double y;
            public double Fx;
            public double Fy;
            public double Fz;
            public double Mx;
            public double My;

            public CaricoPali()
            {
            }

            public CaricoPali(double _x, double _y, double _Fx, double _Fy, double _Fz, double _Mx, double _My)
            {
                this.x = _x;
                this.y = _y;
                this.Fx = _Fx;
                this.Fy = _Fy;
                this.Fz = _Fz;
                this.Mx = _Mx;
                this.My = _My;
            }

        }
        /// <summary>
        /// One sample of a pile diagram at depth z: moment M, shear T, axial force N and
        /// displacement y; CalcolaDiagrammi always stores p as 0.
        /// </summary>
        public class PaloResZ
        {
            public double z;
            public double M;
            public double T;
            public double N;
            public double p;
            public double y;

            public PaloResZ()
            {
            }

            public PaloResZ(double _z, double _M, double _T, double _N, double _p, double _y)
            {
                this.z = _z;
                this.M = _M;
                this.T = _T;
                this.N = _N;
                this.p = _p;
                this.y = _y;
            }

        }
        /// <summary>
        /// All diagram samples of one pile, in order of increasing depth.
        /// </summary>
        public class PaloRes
        {
            public List<PaloResZ> ResZ;

            public PaloRes()
            {
                ResZ = new List<PaloResZ>();
            }
        }
        /// <summary>combinazione di carico</summary>
        public class Combinazione
        {
            public String Nome;                           /// nome combinazione
            public Muro.TipoVerifica verifica;            /// tipo di verifica
            public Muro.TipoAnalisi analisi;              /// metodo di analisi utilizzato
            public ParametersList condizioni;
            public ParametersList opzioniSismiche;

            // valori di calcolo di terreno e fondazione
            public double c, fi, delta;
            public double cFond, FadFond, fiFond, deltaFond;

            /// <summary>
            /// Results copied in by SalvaDatiCombinazione; the arrays hold one value per pile in
            /// Pali order.
            /// </summary>
            public double Xg, Yg, AreaPalo, IPalo, Ixx, Iyy, Rv, Rh, Eff, Qlim;
            public double[] PaloN, PaloTx, PaloTy, PaloM;
            // elenco dei carichi applicati alla mensola
            public List<Muro.Carico> Carichi;
            /// elenco delle strisce di terreno (solo se verifica di stabilità)
            public List<Muro.Striscia> Strisce;

            /// definizione temporanea di un carico
            public Muro.Carico carico;
            public Muro.Striscia striscia;

            // sicurezze, solo se metodo di analisi = stabilità di pendii (EquilibrioGlobale)
            public double Rd;
            public double Ed;

            /// costruttore predefinito
            public Combinazione()
            {
                Carichi = new List<Muro.Carico>();
                Strisce = new List<Muro.Striscia>();
            }

            public Combinazione(Combinazione c)
            {
            }

            public void Reset() {}

            /// <summary>
            /// Accepts both crack types, both stress types and SLU_str, so it is true whenever
            /// IsVerificaFessurazione or IsVerificaTensionale is.
            /// </summary>
            public bool IsVerificaStrutturale()
            {
                if (verifica == Muro.TipoVerifica.fess_FREQ || verifica == Muro.TipoVerifica.fess_QPERM || verifica == Muro.TipoVerifica.tens_QPERM ||
                    verifica == Muro.TipoVerifica.tens_RARA || verifica == Muro.TipoVerifica.SLU_str)
                {
                    return true;
                }
                return false;
            }
            public bool IsVerificaFessurazione()
            {
                if (verifica == Muro.TipoVerifica.fess_FREQ || verifica == Muro.TipoVerifica.fess_QPERM)
                {
                    return true;
                }
                return false;
            }
            public bool IsVerificaTensionale()
            {
                if (verifica == Muro.TipoVerifica.tens_QPERM || verifica == Muro.TipoVerifica.tens_RARA)
                {
                    return true;
                }
                return false;
            }

            /// aggiorna l'inviluppo se necessario
            public void CheckInviluppo(Combinazione c)
            {
                c.IsVerificaStrutturale();

                // Only global-stability combinations contribute: their strips are deep-copied into
                // this envelope when it has none yet, so the first combination with strips fixes
                // them.
                if (c.verifica == Muro.TipoVerifica.stabilità_globale)
                {
                    if (this.Strisce.Count == 0 && c.Strisce.Count > 0)
                    {
                        //copia degli elementi se la lista è vuota
                        foreach (Muro.Striscia s in c.Strisce)
                        {
                            this.Strisce.Add(new Muro.Striscia(s));
                        }
                    }
                }
            }
            public void CheckInviluppoRisultati(Combinazione c, List<Muro.MensolaRes> cres,
                                                  List<Muro.MensolaRes> res)
            {
            }// CheckInviluppoRisultati
        }
        /// <summary>
        /// SetError, and AddError below, always throw System.Exception, so every reported error
        /// ends the current Calculate; statements after a SetError call in the same block are not
        /// reached.
        /// </summary>
        private void SetError(Err errCode)
        {
            SetError(errCode.ToString());
        }
        private void SetError(String msg)
        {
            throw new System.Exception(msg);
        }
        private void AddError(String msg)
        {
            throw new System.Exception(msg);
        }
        //add log
        private void addLog(string msg)
        {
            if (bLogActive)
            {
               log.Add(msg);
            }
        }
        //add log with flags
        private void addLog(string msg, int flag)
        {
            // Logs only when logging is on and the flag's entry is enabled.
            if (bLogActive && logFlags[flag-1])
            {
               log.Add(msg);
            }
        }
        /// <summary>
        /// Writes the log lines to the file, replacing any existing content; nothing is written
        /// when logging is off.
        /// </summary>
        public void saveLog(string filename)
        {
            if (bLogActive)
            {
                System.IO.File.WriteAllLines(filename, log.ToArray());
            }
        }

        /// <summary>
        /// Throws at the first pile whose position lies outside the cap rectangle; piles on the
        /// edges count as inside.
        /// </summary>
        public void checkPali()
        {
            for (int i = 1; i <= Pali.Count; i++)
            {
                palo = Pali[i - 1];
                if (palo.x < 0.0 || palo.x > LungFond)
                {
                    SetError("Pali esterni alla fondazione");
                }
                if (palo.y < 0.0 || palo.y > LargFond)
                {
                    SetError("Pali esterni alla fondazione");
                }
            }
        }
        /// <summary>
        /// Derives layer bottoms and cuts the profile at the pile tip, so capacity sums stop at
        /// LPali; restoreStrati must run afterwards to undo the change.
        /// </summary>
        public void prepareStrati()
        {
            // Cumulative bottoms: thicknesses 2, 3 and 5 give y = 2, 5 and 10.
            double y = 0.0;
            //costruisco y
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                strato.y = y + strato.s;
                y = strato.y;
            }
            // Finds the first layer whose bottom lies more than 0.001 below LPali; with the
            // profile above and LPali 6, that is layer 3.
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                if ((strato.y - LPali) > 0.001)
                {
                    IndexStratoLast = i;
                    break;
                }
            }
            // When no layer bottom lies below the tip, the last layer is used.
            if (IndexStratoLast == 0)
            {
                IndexStratoLast = Strati.Count;
            }

            //sistemo gli strati
            double y1 = 0.0;
            for (int i = 1; i <= Strati.Count; i++)
            {
                if (i >= IndexStratoLast)
                {
                    strato = Strati[i - 1];
                    if (Strati.Count > 1 && i > 1)
                    {
                        stratop = Strati[Strati.Count - 2];
                        y1 = stratop.y;
                    }

                    if (i == IndexStratoLast) { Stmp = strato.s; }


                    // The tip layer is shortened so that its bottom sits at LPali, unless its top
                    // already coincides with LPali; in the example, with layer 3 last, y becomes
                    // 6, s becomes 6 - 5 = 1, and Stmp keeps 5.
                    if (i == IndexStratoLast && Math.Abs(strato.y - strato.s - LPali) > 0.001)
                    {
                        strato.y = LPali;
                        strato.s = LPali - y1;
                    }
                    else if (i > IndexStratoLast)
                    {
                        strato.y = stratop.y + strato.s;
                    }
                }
            }//i
        }
        /// <summary>
        /// Restores the saved thickness of the tip layer and rebuilds every bottom depth, giving 2,
        /// 5 and 10 again in the example; this also discards any bottoms moved by
        /// AChiAppartieneIlNodo.
        /// </summary>
        private void restoreStrati()
        {
            strato = Strati[IndexStratoLast - 1];
            strato.s = Stmp;

            //costruisco y
            double y = 0.0;
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                strato.y = y + strato.s;
                y = strato.y;
            }
        }

        /// <summary>
        /// Runs the whole analysis; it returns without results, with IsCalc left false, when loads,
        /// piles or layers are missing.
        /// </summary>
        public void Calculate()
        {
            addLog("Calculate()");
            IsCalc = false;
            status = "Calcolo in corso...";
            //preventivi
            if (Carichi.Count == 0 || Pali.Count == 0 || Strati.Count == 0)
            {
                return;
            }

            // Per-pile values and diagrams from a previous run are cleared before new forces are
            // built, which CalcolaSforziSingoloPalo depends on because it adds to palo.N, Tx, Ty
            // and M.
            PaliClear();
            PaliRes.Clear();
            initMateriali();


            //attivo condizioni dei materiali per possibile F.A.
            condizioneSL = 0;


            // Pile positions are checked and layers truncated before any step reads y.
            checkPali();
            prepareStrati();


            status = "Calcolo sforzi";
            // Loads are split among the piles once, before the combination loop, so every
            // combination starts from the same pile forces.
            if (Pali.Count > 1)
            {
                CalcolaSforziNPali();
            }
            else
            {
                CalcolaSforziSingoloPalo();
            }

            // Each combination is computed and then the shared-field results are copied into it;
            // an exception here skips restoreStrati and leaves the layers truncated.
            foreach(Combinazione s in Combinazioni)
            {
                CalculateCombinazione(s);
                SalvaDatiCombinazione(s);
            }
            restoreStrati();
            IsCalc = true;
            status = "Pronto";
        }

        /// <summary>
        /// Runs the capacity and structural steps for one combination; apart from its name in the
        /// log, only its verification type, through the IsVerifica methods, affects what is
        /// computed.
        /// </summary>
        public void CalculateCombinazione(Combinazione comb)
        {
            addLog("  CalculateCombinazione(" + comb.Nome + ")");
            status = "Calcolo carico limite";
            // Base and shaft capacity must come before VerificaPortanzaTotale, which combines Pb,
            // Pl and Eff.
            VerificaCaricoLimite();
            // With iEfficienza other than 0, Eff keeps whatever value it already holds.
            if (iEfficienza == 0)
            {
                CalcolaEfficienza();
            }
            status = "Calcolo portanza";
            VerificaPortanzaTotale();
            status = "Calcolo sollecitazioni";
            // The structural pass runs only for verification types accepted by the IsVerifica
            // methods; for other types the pile section fields keep what earlier combinations
            // wrote.
            if (comb.IsVerificaStrutturale() || comb.IsVerificaFessurazione() || comb.IsVerificaTensionale())
            {
                VerificheMetodo = 1;
                condizioneSL = (comb.IsVerificaStrutturale()) ? 0 : 1;
                CalcolaSollecitazioniEVerifica();
            }
        } // CalculateCombinazione

        /// <summary>
        /// Copies shared results into the combination; the arrays are newly allocated each time, so
        /// combinations never share them.
        /// </summary>
        public void SalvaDatiCombinazione(Combinazione comb)
        {
            comb.Xg = xg;
            comb.Yg = yg;
            // AreaPalo is always stored as zero, and IPalo takes FIn, the single-pile inertia from
            // the last AnalisiLineare.
            comb.AreaPalo = 0.0;//area
            comb.IPalo = FIn;//fittizio!
            comb.Ixx = FIxx;
            comb.Iyy = FIyy;
            comb.Rv = Qtot;
            comb.Rh = RisO;
            comb.Qlim = Qlim;
            comb.Eff = Eff;
            if (Pali.Count > 0)
            {
                comb.PaloN = new double[Pali.Count];
                comb.PaloTx = new double[Pali.Count];
                comb.PaloTy = new double[Pali.Count];
                comb.PaloM = new double[Pali.Count];
                for (int i = 1; i <= Pali.Count; i++)
                {
                    comb.PaloN[i - 1] = Pali[i - 1].N;
                    comb.PaloTx[i - 1] = Pali[i - 1].Tx;
                    comb.PaloTy[i - 1] = Pali[i - 1].Ty;
                    comb.PaloM[i - 1] = Pali[i - 1].M;
                }
            }
        }

        /// <summary>
        /// Zeroes the per-pile forces and section results so that each run accumulates from zero.
        /// </summary>
        private void PaliClear()
        {
            for (int i = 1; i <= Pali.Count; i++)
            {
                palo = Pali[i - 1];
                palo.N = palo.Tx = palo.Ty = palo.T = 0.0;
                palo.M = 0.0;
                palo.Nmax = palo.Mmax = palo.zmax = 0.0;
                palo.Tmax = palo.zmaxT = 0.0;
                palo.sigmacmax = palo.sigmafmax = palo.sigmas = palo.tau = 0.0;
                palo.Af = palo.nferri = palo.passoSt = palo.Afs = 0.0;
                palo.Ytesta = palo.Yx = palo.Yy = 0;
                palo.Mmassimo = palo.Nmassimo = 0.0;
            }
        }

        /// <summary>
        /// Splits the vertical force and moments among the piles as a rigid cap about the pile
        /// centroid, and the horizontal forces with a torsion share about the same point; the
        /// results go to palo.N, Tx, Ty and T, and to Qtot, RisO and FTo.
        /// </summary>
        private void CalcolaSforziNPali()
        {
            int i;
            double x, y;
            double sumFz = 0.0;
            double sumFx = 0.0;
            double sumFy = 0.0;
            RisMx = RisMy = 0.0;
            for (i = 1; i <= Carichi.Count; i++)
            {
                carico = Carichi[i - 1];
                sumFz = sumFz + carico.Fz;
                sumFx = sumFx + carico.Fx;
                sumFy = sumFy + carico.Fy;
            }
            // Qtot is the net vertical force and RisO the magnitude of the horizontal resultant.
            Qtot = sumFz;
            RisO = Math.Sqrt(Math.Pow(sumFx, 2.0) + Math.Pow(sumFy, 2.0));
            double sumxn = 0.0;
            double sumyn = 0.0;
            for (i = 1; i <= Pali.Count; i++)
            {
                palo = Pali[i - 1];
                sumxn = sumxn + palo.x;
                sumyn = sumyn + palo.y;
            }
            // The centroid gives every pile equal weight; for piles at (0,0), (2,0), (0,2) and
            // (2,2) it is (1, 1).
            xg = sumxn / Pali.Count;
            yg = sumyn / Pali.Count;
            double sumxMy = 0.0;
            double sumyMx = 0.0;
            for (i = 1; i <= Carichi.Count; i++)
            {
                carico = Carichi[i - 1];
                // sumxMy and sumyMx are the first moments of Fz about the axes plus the applied
                // moments, so dividing them by sumFz gives the resultant position.
                sumxMy = sumxMy + carico.Mx + carico.Fz * carico.y;
                sumyMx = sumyMx + carico.My + carico.Fz * carico.x;
                RisMx = RisMx + carico.Mx;
                RisMy = RisMy + carico.My;
            }
            double sumx_xgy_yg = 0.0;
            double sumy_ygx_xg = 0.0;
            double sumX_o = 0.0;
            double sumY_o = 0.0;
            double sx = 0.0;
            // With vertical load, the couples about the centroid are Fz times the eccentricity;
            // with zero vertical load, the raw moment sums are used as the couples.
            if (sumFz != 0.0)
            {
                // Example: one load Fz 400 at (1.5, 1) gives xr 1.5, ex 0.5 and sumX_o 200, with
                // ey and sumY_o 0.
                yr = sumxMy / sumFz;
                xr = sumyMx / sumFz;
                ex = xr - xg;
                ey = yr - yg;
                sumX_o = ex * sumFz;
                sumY_o = ey * sumFz;
            }
            else
            {
                yr = 0; xr = 0; ex = 0; ey = 0;
                sumX_o = sumyMx;
                sumY_o = sumxMy;
            }
            for (i = 1; i <= Pali.Count; i++)
            {
                palo = Pali[i - 1];
                x = palo.x - xg;
                y = palo.y - yg;
                sumy_ygx_xg = sumy_ygx_xg + Math.Pow(y, 2.0);
                sumx_xgy_yg = sumx_xgy_yg + Math.Pow(x, 2.0);
                sx = sx + x * y;
            }
            FIx = sumy_ygx_xg;
            FIy = sumx_xgy_yg;
            FIxy = sx;
            // Each pile adds its own circle inertia, pi D^4 / 64, plus its area pi D^2 / 4 times
            // the squared offset.
            FIxx = Pali.Count * (Math.PI * Math.Pow(DiamPali, 4.0) / 64) + Math.PI * Math.Pow(DiamPali, 2.0) / 4 * sumy_ygx_xg;
            FIyy = Pali.Count * (Math.PI * Math.Pow(DiamPali, 4.0) / 64) + Math.PI * Math.Pow(DiamPali, 2.0) / 4 * sumx_xgy_yg;
            // Without vertical load or couples, the axial forces stay as PaliClear left them.
            if (sumFz != 0.0 || sumX_o != 0.0 || sumY_o != 0.0)
            {
                // w is the equal share of the vertical force, 100 per pile for Fz 400 on four
                // piles.
                double w = sumFz / Pali.Count;
                // Collinear piles offer no second axis to resist moment, so the load must lie on
                // their line or the code throws Equilibrio impossibile.
                if (IsPaliUnicaDirezione())
                {
                    double ssy = 0.0;
                    double ssx = 0.0;
                    if (coeffy == 0.0)
                    {
                        // Vertical pile line: the resultant must lie on x = coeffn within 0.001;
                        // for piles at x 1 and y 0, 2 and 4 with 300 at (1, 3), ssy is 8 and N
                        // becomes 25, 100 and 175.
                        if (sumFz != 0.0 && Math.Abs(xr - coeffn) < 0.001)
                        {
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                y = palo.y - yg;
                                ssy = ssy + Math.Pow(y, 2.0);
                            }
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                y = palo.y - yg;
                                if (ssy != 0.0)
                                {
                                    palo.N = w + sumFz * (yr - yg) * y / ssy;
                                }
                                else
                                {
                                    SetError("Divisione per zero");
                                }
                            }
                        }
                        else if (sumFz == 0.0 && sumY_o != 0.0)
                        {
                            // Zero vertical load: only the couple about the centroid is shared, in
                            // proportion to each offset.
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                y = palo.y - yg;
                                ssy = ssy + Math.Pow(y, 2.0);
                            }
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                y = palo.y - yg;
                                if (ssy != 0.0)
                                {
                                    palo.N = sumY_o * y / ssy;
                                }
                                else
                                {
                                    SetError("Divisione per zero");
                                }
                            }
                        }
                        else
                        {
                            SetError("Equilibrio impossibile");
                        }
                    }
                    else if (coeffm == 0.0)
                    {
                        // Horizontal pile line y = coeffn: the same rule as above, with the roles
                        // of x and y swapped.
                        if (sumFz != 0.0 && Math.Abs(yr - coeffn) < 0.001)
                        {
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                x = palo.x - xg;
                                ssx = ssx + Math.Pow(x, 2.0);
                            }
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                x = palo.x - xg;
                                if (ssx != 0)
                                {
                                    palo.N = w + sumFz * (xr - xg) * x / ssx;
                                }
                                else
                                {
                                    SetError("Divisione per zero");
                                }
                            }
                        }
                        else if (sumFz == 0.0 && sumX_o != 0.0)
                        {
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                x = palo.x - xg;
                                ssx = ssx + Math.Pow(x, 2.0);
                            }
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                x = palo.x - xg;
                                if (ssx != 0)
                                {
                                    palo.N = sumX_o * x / ssx;
                                }
                                else
                                {
                                    SetError("Divisione per zero");
                                }
                            }
                        }
                        else
                        {
                            SetError("Equilibrio impossibile");
                        }
                    }
                    else
                    {
                        // Sloped line: the resultant must lie on y = coeffm x + coeffn; the share
                        // uses each pile's distance from the centroid, with the difference between
                        // the resultant's and the centroid's distances from the origin as lever
                        // arm.
                        double coeffint = coeffm * xr + coeffn;
                        double sumss = 0.0;
                        double lungint;
                        if (sumFz != 0.0 && Math.Abs(coeffint - yr) < 0.001)
                        {
                            double dpg = Math.Sqrt(Math.Pow(yg, 2.0) + Math.Pow(xg, 2.0));
                            double drg = Math.Sqrt(Math.Pow(yr, 2.0) + Math.Pow(xr, 2.0));
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                x = palo.x - xg;
                                y = palo.y - yg;
                                lungint = Math.Sqrt(Math.Pow(y, 2.0) + Math.Pow(x, 2.0));
                                sumss = sumss + Math.Pow(lungint, 2.0);
                            }
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                x = palo.x - xg;
                                y = palo.y - yg;
                                lungint = Math.Sqrt(Math.Pow(y, 2.0) + Math.Pow(x, 2.0));
                                if (sumss != 0.0)
                                {
                                    palo.N = w + sumFz * (drg - dpg) * lungint / sumss;
                                }
                                else
                                {
                                    SetError("Divisione per zero");
                                }
                            }
                        }
                        else
                        {
                            SetError("Equilibrio impossibile");
                        }
                    }
                }
                else
                {
                    // General layout: delta is the determinant of the offset second moments, and
                    // it is zero when the piles are collinear or coincide.
                    double delta = sumx_xgy_yg * sumy_ygx_xg - sx * sx;
                    Pmax = 0.0;
                    if (delta == 0.0)
                    {
                        SetError("Divisione per zero");
                    }
                    for (i = 1; i <= Pali.Count; i++)
                    {
                        palo = Pali[i - 1];
                        x = palo.x - xg;
                        y = palo.y - yg;
                        // Linear axial distribution that solves both bending directions together.
                        // For the four-pile square and the example load, the x offsets are ±1, the
                        // sums of squares are 4, sx is 0 and delta is 16, so piles at x 2 get 100
                        // + 200·4/16 = 150 and piles at x 0 get 50.
                        palo.N = w + sumY_o * (sumx_xgy_yg * y - sx * x) / delta + sumX_o * (sumy_ygx_xg * x - sx * y) / delta;
                        if (palo.N > Pmax)
                        {
                            Pmax = palo.N;
                        }
                    }
                    // FNo records the largest pile axial force only on this branch.
                    FNo = Pmax;
                }
            }
            double sum_x_o = 0.0;
            double sum_y_o = 0.0;
            // First moments of the horizontal forces locate their line of action; Etx and Ety are
            // its offsets from the centroid.
            for (i = 1; i <= Carichi.Count; i++)
            {
                carico = Carichi[i - 1];
                sum_x_o = sum_x_o + carico.Fx * carico.y;
                sum_y_o = sum_y_o + carico.Fy * carico.x;
            }
            xc = xg;
            yc = yg;
            if (sumFy != 0.0)
            {
                xt = sum_y_o / sumFy;
                Etx = xt - xc;
            }
            else
            {
                xt = 0;
                Etx = 0;
            }
            if (sumFx != 0.0)
            {
                yt = sum_x_o / sumFx;
                Ety = yt - yc;
            }
            else
            {
                yt = 0;
                Ety = 0;
            }
            // Et is the total offset; a direction with no horizontal load gets a zero offset.
            Et = Math.Sqrt(Math.Pow(Etx, 2.0) + Math.Pow(Ety, 2.0));
            double sum2 = 0.0;
            for (i = 1; i <= Pali.Count; i++)
            {
                palo = Pali[i - 1];
                x = palo.x - xc;
                y = palo.y - yc;
                // sum2 is the polar moment of the pile positions about the centroid, 8 for the
                // four-pile square.
                sum2 = sum2 + Math.Pow(x, 2.0) + Math.Pow(y, 2.0);
            }
            FTo = 0.0;
            double w_n = sumFx / Pali.Count;
            double w_t = sumFy / Pali.Count;
            for (i = 1; i <= Pali.Count; i++)
            {
                palo = Pali[i - 1];
                x = palo.x - xc;
                y = palo.y - yc;
                // Each pile gets the equal horizontal share plus a torsional term proportional to
                // its offset; a load Fx 40 through the centroid gives Tx 10 on each of four piles.
                palo.Tx = w_n + sumFx * Ety * y / sum2 - sumFy * Etx * y / sum2;
                palo.Ty = w_t + sumFy * Etx * x / sum2 - sumFx * Ety * x / sum2;
                palo.T = Math.Sqrt(Math.Pow(palo.Tx, 2.0) + Math.Pow(palo.Ty, 2.0));
                // FTo keeps the largest resultant pile shear.
                if (palo.T > FTo)
                {
                    FTo = palo.T;
                }
            }
            palo.M = 0.0;
        }

        /// <summary>
        /// Single pile: every load goes to it. N, Tx and Ty are sums, and M adds Fz times the plan
        /// distance from the load to the pile, so Fz 100 placed 0.3 away adds 30.
        /// </summary>
        private void CalcolaSforziSingoloPalo()
        {
            palo = Pali[0];
            for (int i = 1; i <= Carichi.Count; i++)
            {
                carico = Carichi[i - 1];
                double xi = Math.Abs(carico.x - palo.x);
                double yi = Math.Abs(carico.y - palo.y);
                double di = Math.Sqrt(Math.Pow(xi, 2.0) + Math.Pow(yi, 2.0));
                palo.N = palo.N + carico.Fz;
                palo.Tx = palo.Tx + carico.Fx;
                palo.Ty = palo.Ty + carico.Fy;
                palo.M = palo.M + carico.Fz * di;
            }
            palo.T = Math.Sqrt(Math.Pow(palo.Tx, 2.0) + Math.Pow(palo.Ty, 2.0));
            // The centroid is the pile itself, and later steps read it through xg and yg.
            Qtot = palo.N;
            xg = palo.x;
            yg = palo.y;
        }

        /// <summary>
        /// Computes load resultants and lever arms: vertical-load arms divide by Qtot, horizontal
        /// ones by the force sums, and each arm is 0 when its divisor is 0.
        /// </summary>
        private void CalcolaRisultanti()
        {
            double sumxFz = 0.0;
            double sumyFz = 0.0;
            double sumxFy = 0.0;
            double sumyFx = 0.0;
            double sumFx = 0.0;
            double sumFy = 0.0;
            double sumMx = 0.0;
            double sumMy = 0.0;
            for (int i = 1; i <= Carichi.Count; i++)
            {
                carico = Carichi[i - 1];
                sumxFz = sumxFz + carico.Fz * carico.y;
                sumyFz = sumyFz + carico.Fz * carico.x;
                sumyFx = sumyFx + carico.Fx * carico.y;
                sumxFy = sumxFy + carico.Fy * carico.x;
                sumFx = sumFx + carico.Fx;
                sumFy = sumFy + carico.Fy;
                sumMx = sumMx + carico.Mx;
                sumMy = sumMy + carico.My;
            }
            if (Qtot != 0)
            {
                LambdaVx = sumxFz / Qtot;
            }
            else
            {
                LambdaVx = 0.0;
            }
            if (Qtot != 0)
            {
                LambdaVy = sumyFz / Qtot;
            }
            else
            {
                LambdaVy = 0.0;
            }
            RisO = Math.Sqrt(Math.Pow(sumFx, 2.0) + Math.Pow(sumFy, 2.0));
            if (sumFx != 0)
            {
                LambdaOx = sumyFx / sumFx;
            }
            else
            {
                LambdaOx = 0.0;
            }
            if (sumFy != 0)
            {
                LambdaOy = sumxFy / sumFy;
            }
            else
            {
                LambdaOy = 0.0;
            }
            RisMx = sumMx;
            RisMy = sumMy;
        }

        /// <summary>
        /// Computes the bearing factors Nq and Nc for the layer in the strato field, which the
        /// caller first points at the tip layer.
        /// </summary>
        private void CalcolaNqNc()
        {
            addLog("    CalcolaNqNc()");
            double fid = 0.0;
            // Purely cohesive layer: Nq is 1 and Nc is a fixed value per formula, 9 for case 0.
            if (strato.c != 0 && strato.fi == 0)
            {
                switch (TipoFormula)
                {
                    case 0: //Terzaghi
                        Nq = 1;
                        Nc = 9;
                        break;
                    case 1: //De Beer
                        Nq = 1;
                        Nc = 5.1;
                        break;
                    case 2: //Berezantev
                        Nq = 1;
                        Nc = 6.7;
                        break;
                    case 3: //Vesic
                        Nq = 1;
                        Nc = 6.7;
                        break;
                }
            }
            else if (strato.c == 0 && strato.fi == 0)
            {
                // A layer with neither cohesion nor friction is rejected by an exception.
                SetError("Attenzione: coesione ed attrito entrambi nulli!");
            }
            else
            {
                // Reduced angle fid in radians; a TipoPali other than 0 or 1 leaves it at 0.
                if (TipoPali == 0)
                {
                    fid = (strato.fi - 3.0) * Math.PI / 180;
                }
                else if (TipoPali == 1)
                {
                    fid = (strato.fi + 40.0) / 2 * Math.PI / 180;
                }
                switch (TipoFormula)
                {
                    case 0: //Terzaghi
                        {
                            // tanp is tan^2(45° + fid/2) and b the classic Nq: fid 30° gives tanp
                            // 3 and b about 18.4.
                            double tanp = Math.Pow(Math.Tan(Math.PI / 4 + fid / 2), 2.0);
                            double b = Math.Exp(Math.PI * Math.Tan(fid)) * tanp;
                            // Depth factor from atan(L/D) in radians: with L/D 20 this is about
                            // 1.52, so di ≈ 1 + 2·0.577·0.25·1.52 ≈ 1.44 and Nq ≈ 26.5.
                            double di =1.0 + 2.0 * Math.Tan(fid) * Math.Pow(1.0 - Math.Sin(fid), 2.0) * Math.Atan(LPali / DiamPali);
                            Nq = b * di;
                            // The Nc base (b - 1) / tan fid is about 30.1 for 30°; multiplied by 1
                            // + 0.4·1.52 ≈ 1.61, it gives about 48.5.
                            double ei = (b - 1) * 1 / Math.Tan(fid);
                            double fi;
                            if (strato.fi == 0)
                            {
                                fi = 0.4 * Math.Atan(LPali / DiamPali);
                            }
                            else
                            {
                                fi = 1.0 + 0.4 * Math.Atan(LPali / DiamPali);
                            }
                            Nc = ei * fi;
                        }
                        break;
                    case 1: //De Beer
                        {
                            // De Beer case: b and d form Nq directly, and Nc follows from the same
                            // (Nq - 1) / tan fid relation.
                            double b = Math.Exp(2.0 * ((3.0 * Math.PI / 4) - (fid / 2)) * Math.Tan(fid));
                            double d = 2.0 * Math.Pow(Math.Cos(Math.PI / 4 + fid / 2), 2.0);
                            Nq = b / d;
                            Nc = (Nq - 1) * 1 / Math.Tan(fid);
                            break;
                        }
                    case 2: //Berezantev
                        {
                            // Berezantev case: the depth terms scale with the square root of tanp
                            // instead of the friction terms used in case 0.
                            double tanp = Math.Pow(Math.Tan(Math.PI / 4 + fid / 2), 2.0);
                            double b = Math.Exp(Math.PI * Math.Tan(fid)) * tanp;
                            double di;
                            if (strato.fi == 0)
                            {
                                di = 1.0;
                            }
                            else
                            {
                                di = 1.0 + 0.1 * Math.Sqrt(tanp) * Math.Atan(LPali / DiamPali);
                            }
                            Nq = b * di;
                            double ei = (b - 1) * 1 / Math.Tan(fid);
                            double fi = 1.0 + 0.2 * Math.Sqrt(tanp) * Math.Atan(LPali / DiamPali);
                            Nc = ei * fi;
                            break;
                        }
                    case 3: //Vesic
                        {
                            double tanp = Math.Pow(Math.Tan(Math.PI / 4 + fid / 2), 2.0);
                            double b = Math.Exp(Math.PI * Math.Tan(fid)) * tanp;
                            double di = 1.0 + 2.0 * Math.Tan(fid) * Math.Pow(1.0 - Math.Sin(fid), 2.0) * Math.Atan(LPali / DiamPali);
                            // The Vesic case differs from case 0 only by the factor (2k + 1) / 3
                            // on Nq; k 0.5 gives 2/3.
                            double eip = (2 * strato.k + 1) / 3;
                            Nq = eip * b * di;
                            double ei = (b - 1) * 1 / Math.Tan(fid);
                            double fi;
                            if (strato.fi == 0)
                            {
                                fi = 0.4 * Math.Atan(LPali / DiamPali);
                            }
                            else
                            {
                                fi = 1.0 + 0.4 * Math.Atan(LPali / DiamPali);
                            }
                            Nc = ei * fi;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Computes the base capacity Pb and the shaft capacity Pl of one pile from the truncated
        /// layers; bPortanza chooses which parts are computed, and a skipped part stays 0.
        /// </summary>
        private void VerificaCaricoLimite()
        {
            addLog("   VerificaCaricoLimite()");
            double sumspes, fl, qKk, q, qa, gw, spesT, ss, st, sl, sumF, sumPb, sumPbq, gd,
            qaFalda, Kk, ql, qaFunzF, qasF, spesSTq, pesoWinq, sumq1, demod;
            int IndexStratoFalda = 0;
            // With bPressioneGeo, finds the layer containing Zc; the base sum stops there.
            if (bPressioneGeo)
            {
                for (int i = 1; i <= Strati.Count; i++)
                {
                    strato = Strati[i - 1];
                    if (Zc > strato.y - strato.s && Zc <= strato.y)
                    {
                        IndexStratoFalda = i;
                        break;
                    }
                }
            }
            sumPb = 0.0; sumF = 0.0; sumPbq = 0.0; gd = 0.0; Pb = 0.0;
            sumspes = 0.0;
            // Base part: the factors come from the tip layer, and the overburden at the tip is
            // summed as gamma times thickness times Nq for each layer.
            if (bPortanza == 0 || bPortanza == 1)
            {
                strato = Strati[IndexStratoLast - 1];
                CalcolaNqNc();
                for (int i = 1; i <= Strati.Count; i++)
                {
                    strato = Strati[i - 1];
                    stratoLast = Strati[IndexStratoLast - 1];
                    if (bPressioneGeo && i > IndexStratoFalda) { break; }
                    // A layer cut by the water table adds the part above it at full unit weight
                    // and the part below it at gamma minus 1; when Zc lies inside the layer, the
                    // sum ends at Zc.
                    if (bFalda && ZFalda > (strato.y - strato.s) && ZFalda < strato.y)
                    {
                        spesT = ZFalda - (strato.y - strato.s);
                        if (bPressioneGeo && Zc > strato.y - strato.s && Zc <= strato.y && Zc <= ZFalda)
                        {
                            st = Zc - (strato.y - strato.s);
                            sumF = strato.gamma * st * Nq;
                            sumPb = sumPb + sumF;
                            break;
                        }
                        else
                        {
                            sumF = strato.gamma * spesT * Nq;
                        }
                        ss = strato.s - spesT;
                        if (bPressioneGeo && Zc > strato.y - strato.s && Zc <= strato.y && Zc > ZFalda)
                        {
                            sl = Zc - (strato.y - strato.s) - spesT;
                            sumPbq = (strato.gamma - 1) * sl * Nq;
                            sumPb = sumPb + sumF + sumPbq;
                            break;
                        }
                        else
                        {
                            sumPbq = (strato.gamma - 1) * ss * Nq;
                            sumPb = sumPb + sumF + sumPbq;
                        }
                    }
                    else if (bFalda && strato.y - strato.s >= ZFalda)
                    {
                        // Layer fully below the water table: submerged unit weight over its
                        // thickness, or down to Zc.
                        if (bPressioneGeo && Zc > strato.y - strato.s && Zc <= strato.y)
                        {
                            ss = Zc - (strato.y - strato.s);
                            sumPb = sumPb + (strato.gamma - 1) * ss * Nq;
                            break;
                        }
                        else
                        {
                            ss = strato.s;
                            sumPb = sumPb + (strato.gamma - 1) * ss * Nq;
                        }
                    }
                    else
                    {
                        if (bPressioneGeo && i == IndexStratoFalda)
                        {
                            ss = Zc - (strato.y - strato.s);
                        }
                        else
                        {
                            ss = strato.s;
                        }
                        sumPb = sumPb + strato.gamma * ss * Nq;
                    }
                    // Stops once the summed thickness reaches the pile length, so layers below the
                    // truncated tip are skipped.
                    sumspes = sumspes + strato.s;
                    if (sumspes >= LPali)
                    {
                        break;
                    }
                }
                // Cohesion term from the tip layer, then base area times stress: for D 0.6 and one
                // layer of gamma 1.8 over 10 with Nq 26.5 and no cohesion, sumPb is 477 and Pb is
                // about 135.
                gd = Nc * stratoLast.c;
                Pb = Math.PI * (DiamPali * DiamPali) / 4 * (sumPb + gd);
                addLog("    -Portanza base Pb=" + Pb.ToString("0.####"));
            }
            Pl = 0.0;
            sumspes = 0.0;
            qasF = 0.0;
            q = 0.0;
            qa = 0.0;
            gw = 0.0;
            pesoWinq = 0.0;
            sumq1 = 0.0;
            demod = 0.0;
            // Shaft part: each layer adds k·tan(delta) times the integral of the vertical stress
            // over its thickness, plus ca times thickness for adhesion; q, qa and gw carry the
            // layer above forward.
            if (bPortanza == 0 || bPortanza == 2)
            {
                for (int i = 1; i <= Strati.Count; i++)
                {
                    strato = Strati[i - 1];
                    fl = strato.delta * Math.PI / 180.0;
                    if (i > 1)
                    {
                        stratop = Strati[i - 2];
                    }
                    // qKk expresses the stress at the layer top as an equivalent height of the
                    // current layer's soil: below a layer 4 thick with gamma 1.8, a layer with
                    // gamma 2.0 gets 1.8/2.0·4 = 3.6.
                    if (i != 1)
                    {
                        if (bFalda)
                        {
                            if (ZFalda > stratop.y - stratop.s && ZFalda <= stratop.y)
                            {
                                qKk = (gw - 1) / (strato.gamma - 1) * (q + (stratop.y - ZFalda));
                            }
                            else if (Math.Abs(ZFalda - (strato.y - strato.s)) < 0.001)
                            {
                                qKk = gw / (strato.gamma - 1) * (q + qa);
                            }
                            else if (ZFalda < strato.y - strato.s)
                            {
                                qKk = (gw - 1) / (strato.gamma - 1) * (q + qa);
                            }
                            else
                            {
                                qKk = gw / strato.gamma * (q + qa);
                            }
                        }
                        else
                        {
                            qKk = gw / strato.gamma * (q + qa);
                        }
                    }
                    else
                    {
                        // The first layer starts from zero stress.
                        qKk = 0;
                    }
                    // Below the Zc layer the stress no longer grows: each layer adds friction
                    // under the constant value pesoWinq reached at Zc.
                    if (bPressioneGeo && bZcPortanzaL && i > IndexStratoFalda)
                    {
                        sumq1 = sumq1 + pesoWinq * strato.k * strato.s * Math.Tan(fl);
                        demod = demod + (strato.ca * strato.s);
                    }
                    else
                    {
                        // Water table inside this layer: the dry part and the submerged part are
                        // integrated separately, with the stress carried across as an equivalent
                        // submerged height.
                        if (bFalda && ZFalda > strato.y - strato.s && ZFalda < strato.y)
                        {
                            qaFalda = ZFalda - (strato.y - strato.s);
                            if (bPressioneGeo && bZcPortanzaL && Zc > strato.y - strato.s && Zc <= strato.y && Zc <= ZFalda)
                            {
                                Kk = Zc - (strato.y - strato.s);
                                pesoWinq = strato.gamma * (Kk + qKk);
                                if (Kk > 0)
                                {
                                    sumq1 = sumq1 + (0.5 * strato.gamma * Math.Pow(Kk, 2.0) * strato.k * (1 + 2 * qKk / Kk) + pesoWinq * strato.k * (strato.y - Zc)) * Math.Tan(fl);
                                }
                                else
                                {
                                    sumq1 = 0;
                                }
                                demod = demod + (strato.ca * strato.s);
                                continue;
                            }
                            else
                            {
                                if (qaFalda > 0)
                                {
                                    qaFunzF = 0.5 * strato.gamma * Math.Pow(qaFalda, 2.0) * strato.k * (1 + 2 * qKk / qaFalda);
                                }
                                else
                                {
                                    qaFunzF = 0;
                                }
                                q = qKk;
                                // Converts the height at the water table into an equivalent
                                // submerged height by scaling with gamma / (gamma - 1).
                                qKk = strato.gamma / (strato.gamma - 1) * (qaFalda + q);
                            }
                            if (bPressioneGeo && bZcPortanzaL && Zc > strato.y - strato.s && Zc <= strato.y && Zc > ZFalda)
                            {
                                ql = Zc - ZFalda;
                                pesoWinq = (strato.gamma - 1) * (ql + qKk);
                                if (ql > 0)
                                {
                                    sumq1 = sumq1 + (0.5 * (strato.gamma - 1) * Math.Pow(ql, 2.0) * strato.k * (1 + 2 * qKk / ql) + pesoWinq * strato.k * (strato.y - Zc)) * Math.Tan(fl);
                                }
                                else
                                {
                                    sumq1 = 0;
                                }
                            }
                            else
                            {
                                ss = strato.s - qaFalda;
                                if (ss == 0)
                                {
                                    qasF = 0;
                                }
                                else
                                {
                                    qasF = 0.5 * (strato.gamma - 1) * Math.Pow(ss, 2.0) * strato.k * (1 + 2 * qKk / ss);
                                }
                                q = qKk;
                            }
                            sumq1 = sumq1 + (qaFunzF + qasF) * Math.Tan(fl);
                        }
                        else if (bFalda && strato.y - strato.s >= ZFalda)
                        {
                            if (bPressioneGeo && bZcPortanzaL && Zc > strato.y - strato.s && Zc <= strato.y && Zc > ZFalda)
                            {
                                spesSTq = Zc - (strato.y - strato.s);
                                ss = strato.s - spesSTq;
                                pesoWinq = (strato.gamma - 1) * (spesSTq + qKk);
                                if (spesSTq > 0)
                                {
                                    sumq1 = sumq1 + (0.5 * (strato.gamma - 1) * Math.Pow(spesSTq, 2.0) * strato.k * (1 + 2 * qKk / spesSTq) + pesoWinq * strato.k * ss) * Math.Tan(fl);
                                }
                                else
                                {
                                    sumq1 = 0;
                                }
                            }
                            else
                            {
                                if (strato.s > 0)
                                {
                                    sumq1 = sumq1 + 0.5 * (strato.gamma - 1) * Math.Pow(strato.s, 2.0) * strato.k * (1 + 2 * qKk / strato.s) * Math.Tan(fl);
                                }
                                else
                                {
                                    sumq1 = 0;
                                }
                                q = qKk;
                            }
                        }
                        else if (bPressioneGeo && bZcPortanzaL && i == IndexStratoFalda)
                        {
                            spesSTq = Zc - (strato.y - strato.s);
                            ss = strato.s - spesSTq;
                            pesoWinq = strato.gamma * (spesSTq + qKk);
                            if (spesSTq > 0)
                            {
                                sumq1 = sumq1 + (0.5 * strato.gamma * Math.Pow(spesSTq, 2.0) * strato.k * (1 + 2 * qKk / spesSTq) + pesoWinq * strato.k * ss) * Math.Tan(fl);
                            }
                            else
                            {
                                sumq1 = 0;
                            }
                        }
                        else
                        {
                            if (strato.s > 0)
                            {
                                // Dry layer: 0.5·gamma·s^2·k·(1 + 2 qKk / s) equals k times the
                                // integral of gamma(qKk + z); for the example with s 6, gamma 2.0
                                // and qKk 3.6, this is 79.2 times k·tan(delta).
                                sumq1 = sumq1 + 0.5 * strato.gamma * Math.Pow(strato.s, 2.0) * strato.k * (1 + 2 * qKk / strato.s) * Math.Tan(fl);
                            }
                            else
                            {
                                sumq1 = 0;
                            }
                            q = qKk;
                        }
                        // qa and gw record this layer's thickness and unit weight for the next
                        // layer's qKk.
                        demod = demod + (strato.ca * strato.s);
                        sumspes = sumspes + strato.s;
                        qa = strato.s;
                        gw = strato.gamma;
                        // Stops once the summed thickness reaches the pile length.
                        if (sumspes >= LPali)
                        {
                            break;
                        }
                    }
                }
            }
            // Shaft capacity over the perimeter pi D; for D 0.6 the factor is about 1.885.
            Pl = Math.PI * DiamPali * (sumq1 + demod);
            addLog("    -Portanza laterale Pl=" + Pl.ToString("0.####"));
        }
        /// <summary>
        /// Group efficiency from the number of piles, falling from 1 for one pile to 0.75 above
        /// six, with fixed table values in between.
        /// </summary>
        private void CalcolaEfficienza()
        {
            addLog("   CalcolaEfficienza()");
            if (Pali.Count == 1)
            {
                Eff = 1;
            }
            else if (Pali.Count > 6)
            {
                Eff = 0.75;
            }
            else
            {
                switch (Pali.Count)
                {
                    case 2:
                        Eff = 0.91;
                        break;
                    case 3:
                        Eff = 0.87;
                        break;
                    case 4:
                        Eff = 0.82;
                        break;
                    case 5:
                        Eff = 0.80;
                        break;
                    case 6:
                        Eff = 0.77;
                        break;
                }
            }
            addLog("    -Eff=" + Eff.ToString("0.##"));
        }
        /// <summary>
        /// Combines Pb, Pl and Eff into single-pile and group capacity and the group safety ratio.
        /// </summary>
        private void VerificaPortanzaTotale()
        {
            addLog("   VerificaPortanzaTotale()");
            Sn = 0.0;
            // Pile self weight: D 0.6, L 10 and gammacls 2.5 give 0.2827·10·2.5 ≈ 7.07.
            Wp = Math.PI * DiamPali * DiamPali / 4 * LPali * gammacls;
            Ptot = Pb + Pl - (Wp + Sn);
            Pamm = (Pb + Pl) / cs - (Wp + Sn);
            // Group limit load: Eff 0.82 with 4 piles and Pb + Pl - Wp = 150 gives 492.
            Qlim = Eff * Pali.Count * (Pb + Pl - Wp);
            // Ratio to the total vertical load, 492 / 400 = 1.23 in the example; loads of 0.01 or
            // less, including uplift, give the fixed value 10000.
            if (Qtot > 0.01)
            {
                cspalificata = Qlim / Qtot;
            }
            else
            {
                cspalificata = 10000;
            }
            addLog("    -Gamma cls[t/mc]=" + gammacls.ToString("0.##"));
            addLog("    -Peso proprio palo Wp[t]=" + Wp.ToString("0.####"));
            addLog("    -Portanza totale palo Pb+Pl-(Wp+Sn)[t]=" + Ptot.ToString("0.####"));
            addLog("    -Portanza ammissibile palo (Pb+Pl)/cs-(Wp+Sn)[t]=" + Pamm.ToString("0.####"));
            addLog("    -Carico totale sulla palificata Qtot[t]=" + Qtot.ToString("0.####"));
            addLog("    -Qlim (Eff * NumPali * (Pb + Pl - Wp))[t]=" + Qlim.ToString("0.####"));
            addLog("    -Coefficiente di sicurezza palificata cspalificata Qlim/Qtot=" + cspalificata.ToString("0.##"));
        }

        /// <summary>
        /// Solves one pile as a beam on springs by finite differences, with two ghost nodes above
        /// the head and two below the tip; it reads FMo, FTo, FVincTesta, FVincPunta and the
        /// layers, and fills Y, Tagli and Momenti.
        /// </summary>
        private void AnalisiLineare()
        {
            // Number of segments: L 10 and Fdz 0.1 give 100 segments, real nodes 3 to 103 and 105
            // unknowns.
            FN = (int)Math.Round(LPali / Fdz);
            FIn = Math.PI * Math.Pow(DiamPali, 4.0) / 64.0;
            double eiFIn = FIn * FEc;
            z = new Matrix(FN + 3, 1);
            dk = new Matrix(FN + 3, 1);
            dkin = new Matrix(FN + 3, 1);
            for (int i = 3; i <= FN + 3; i++)
            {
                // Node i sits at depth (i - 3)·Fdz, so node 3 is the head.
                double zi = ((double)i - 3) * Fdz;
                z.set(i, 1, zi);
                // The layer lookup can move a layer bottom (see AChiAppartieneIlNodo); a result of
                // 0 throws.
                int index_nodo = AChiAppartieneIlNodo(zi);
                if (index_nodo == 0)
                {
                    SetError("Errore interno");
                }
                strato = Strati[index_nodo - 1];
                double y_inf_prec;
                if (index_nodo > 1)
                {
                    y_inf_prec = Strati[index_nodo - 2].y;
                }
                else
                {
                    y_inf_prec = 0.0;
                }
                double kw0 = 0;
                if (bWinkler)
                {
                    // Spring growing linearly from the layer top: Kh0 plus Kh1 times the depth
                    // below the previous layer's bottom, both scaled by 1000.
                    kw0 = Kh0 * 1000 + Kh1 * 1000 * (zi - y_inf_prec);
                }
                else
                {
                    kw0 = strato.kw * 1000;
                }
                dk.set(i, 1, kw0);
                dkin.set(i, 1, dk.get(i, 1));
                // After the spring has been computed at depth 0, the head node's stored depth is
                // set to half a step.
                if (i == 3)
                {
                    z.set(i, 1, Fdz / 2.0);
                }
            }
            Log.add("Assegnazione matrici");
            Cf = new Matrix(FN + 5, FN + 5);
            Tn = new Matrix(FN + 5, 1);
            Y = new Matrix(FN + 5, 1);
            Tagli = new Matrix(FN + 5, 1);
            Momenti = new Matrix(FN + 5, 1);
            Log.add("Impostazione valori matrici");
            Cf.clear();
            Tn.clear();
            // Row 1 sets the second difference at the head to FMo·dz²/EI, imposing the head
            // moment.
            Cf.set(1, 2, 1);
            Cf.set(1, 3, -2);
            Cf.set(1, 4, 1);
            Tn.set(1, 1, FMo * Fdz * Fdz / eiFIn);
            // Row 2 sets the central third difference to 2·FTo·dz³/EI, imposing the head shear.
            Cf.set(2, 1, -1);
            Cf.set(2, 2, 2);
            Cf.set(2, 4, -2);
            Cf.set(2, 5, 1);
            Tn.set(2, 1, FTo * 2.0 * Fdz * Fdz * Fdz / eiFIn);
            // Value 1 replaces row 1 with equal displacements of the nodes on either side of the
            // head, that is zero slope, and imposes no moment.
            if (FVincTesta == 1) // semplice appoggio
            {
                Cf.set(1, 2, 1);
                Cf.set(1, 3, 0);
                Cf.set(1, 4, -1);
                Tn.set(1, 1, 0.0);
            }
            // Value 0 sets the second and third differences at the last real node to zero; value 1
            // fixes that node's displacement at zero and makes its neighbours on both sides equal.
            if (FVincPunta == 0) // incastro
            {
                Cf.set(FN + 4, FN + 2, 1);
                Cf.set(FN + 4, FN + 3, -2);
                Cf.set(FN + 4, FN + 4, 1);
                Tn.set(FN + 4, 1, 0.0);
                Cf.set(FN + 5, FN + 1, -1);
                Cf.set(FN + 5, FN + 2, 2);
                Cf.set(FN + 5, FN + 4, -2);
                Cf.set(FN + 5, FN + 5, 1);
                Tn.set(FN + 5, 1, 0.0);
            }
            else if (FVincPunta == 1) // semplice appoggio
            {
                Cf.set(FN + 4, FN + 3, 1);
                Tn.set(FN + 4, 1, 0.0);
                Cf.set(FN + 5, FN + 2, 1);
                Cf.set(FN + 5, FN + 4, -1);
                Tn.set(FN + 5, 1, 0.0);
            }
            // Interior rows: the 1, -4, 6, -4, 1 fourth-difference stencil, plus dz^4/EI times
            // spring times D on the diagonal, so the spring force per unit length is k·D·y.
            for (int i = 3; i <= FN + 3; i++)
            {
                Cf.set(i, i - 2, 1);
                Cf.set(i, i + 2, 1);
                Cf.set(i, i - 1, -4);
                Cf.set(i, i + 1, -4);
                Cf.set(i, i, 6 + Fdz * Fdz * Fdz * Fdz / eiFIn * dk.get(i, 1) * DiamPali);
            }
            // Y is filled by Y.gauss from Cf and Tn, and is then read for the recovered actions.
            Y.gauss(Cf, Tn);
            for (int i = 3; i <= FN + 3; i++)
            {
                // Shear comes from the third difference and moment from the second, stored at i -
                // 2 so that entry 1 belongs to the head; GetSollecitazioni relies on this offset.
                double tag = eiFIn * (-Y.get(i - 2, 1) + 2.0 * Y.get(i - 1, 1) - 2.0 * Y.get(i + 1, 1) + Y.get(i + 2, 1)) / (2.0 * Fdz * Fdz * Fdz);
                Tagli.set(i - 2, 1, tag);
                double mom = eiFIn * (Y.get(i - 1, 1) - 2.0 * Y.get(i, 1) + Y.get(i + 1, 1)) / (Fdz * Fdz);
                Momenti.set(i - 2, 1, mom);
            }
        }

        /// <summary>
        /// At depth 0, copies the head displacement, scaled by 100, into palo.Ytesta and splits it
        /// along the direction of the head shear.
        /// </summary>
        private void GetSpostamenti(double z)
        {
            double angolo_spost = 0.0;
            int index1 = 3 + (int)(z / dz);
            int index2 = 3 + (int)(z / dz) + 1;
            if (bAnalisi)
            {
                if (z == 0.0)
                {
                    double xYx = Y.get(index1, 1);
                    palo.Ytesta = xYx * 100;
                    // Equal Tx and Ty give 45° and components of 0.707·Ytesta each; Tx 0 sends all
                    // of it to Yy.
                    if (palo.Tx != 0.0)
                    {
                        angolo_spost = Math.Atan(palo.Ty / palo.Tx);
                    }
                    else
                    {
                        angolo_spost = Math.PI / 2;
                    }
                    palo.Yx = palo.Ytesta * Math.Cos(angolo_spost);
                    palo.Yy = palo.Ytesta * Math.Sin(angolo_spost);
                }
                else
                {
                    double sp_z = (Y.get(index1, 1) + Y.get(index2, 1)) / 2;
                }
            }
        }

        /// <summary>
        /// Finds the smallest count of diam1 bars whose area reaches Afmin, up to Afu = half the
        /// circumference over two bar diameters; D 0.6 gives Afu ≈ 58.9, and Afmin 20 gives 10 bars
        /// of 2.011 cm².
        /// </summary>
        private bool GetNumFerri(double Afmin, ref int nfSel)
        {
            double n;
            double Afu = 2 * Math.PI * DiamPali * 100 / 2 / (2 * diam1 / 10);
            for (n = 1; n <= Afu; n = n + 1)
            {
                if (n * Math.Pow(diam1 / 10, 2.0) / 4 * Math.PI >= Afmin)
                {
                    nfSel = (int)(n);
                    return true;
                }
            }
            // If even Afu bars fall short, nfSel is Afu truncated and false is returned.
            nfSel = (int)(Afu);
            return false;
        }

        /// <summary>
        /// Scans the pile in steps of 0.1 to find the governing depth, then searches for the
        /// smallest bar area that passes; it also derives the minimum stirrup area and sets
        /// palo.nferri and palo.passoSt.
        /// </summary>
        private void DimensionaArmatura()
        {
            addLog("     DimensionaArmatura()");
            double i;
            sezCircCA sez;
            double Af;
            double Rc, Rf1, Rf2, RApiu, RMedi;
            double f = 0.79;
            int k;
            int nferri1sol = 0;
            int nferristaffe1sol;
            RMedi = 0;
            Rc = 0;
            RApiu = 0;
            bSezInsuff = false;
            TaglioMax = zmaxT = 0.0;
            sigmacmax = sigmafmax = 0.0;
            Nmax = Mmax = zmax = 0.0;
            NmaxC = MmaxC = zmaxC = 0.0;
            Mmassimo = Nmassimo = 0.0;
            double RsmsApiu = 100000;
            sez = new sezCircCA("?", DiamPali * 100);
            double ro, ro1, ro2;
            int diamFerro, nstaffe;
            double areaMin;
            // The scan starts with a fixed bar area f = 0.79 spread over the section; the sizing
            // loops below reassign sez.Afu.
            sez.setAfDiffusa(f);
            Af = f;
            // Allowable-stress scan: keeps the depth with the highest concrete stress in MmaxC,
            // NmaxC and zmaxC, and the depth with the highest steel stress in Mmax, Nmax and zmax.
            if (VerificheMetodo == 0)
            {
                for (i = 0; i <= LPali; i += 0.1)
                {
                    var tup = GetSollecitazioni(i);
                    FSforzoN = tup.Item1;
                    Ftaglio = tup.Item2;
                    Fmomento = tup.Item3;
                    Fspostamento = tup.Item4;
                    if (Math.Abs(Fmomento) > Mmassimo)
                    {
                        Mmassimo = Math.Abs(Fmomento);
                    }
                    if (Math.Abs(FSforzoN) > Nmassimo)
                    {
                        Nmassimo = FSforzoN;
                    }
                    // The moment is scaled by 100000 and the axial force by 1000 for the section
                    // calls; palo.Mmax stores the moment divided by 100.
                    Fmomento = Fmomento * 100000;
                    Fmomento = Math.Abs(Fmomento);
                    FSforzoN = FSforzoN * 1000;
                    // The four branches pick section formulas for bending with axial force, pure
                    // bending, pure axial force, or nothing.
                    if (Math.Abs(Fmomento) > 0.0001 && Math.Abs(FSforzoN) > 0.0001)
                    {
                        Rc = sez.GetPFlsRXc(Fmomento, FSforzoN);
                        RApiu = sez.GetPFlsRSigmaC(Fmomento, FSforzoN, Rc, 0);
                        if (Math.Abs(RApiu) > sigmacmax)
                        {
                            sigmacmax = Math.Abs(RApiu);
                            MmaxC = Fmomento;
                            NmaxC = FSforzoN;
                            zmaxC = i;
                            palo.Mmax = MmaxC / 100;
                            palo.Nmax = NmaxC;
                            palo.zmax = zmaxC;
                        }
                        Rf1 = Math.Abs(sez.GetPFlsRSigmaF(Fmomento, FSforzoN, Rc, DiamPali * 100 - copr));
                        Rf2 = Math.Abs(sez.GetPFlsRSigmaF(Fmomento, FSforzoN, Rc, copr));
                        if (Rf2 > Rf1)
                        {
                            RMedi = Rf2;
                        }
                        else
                        {
                            RMedi = Rf1;
                        }
                        if (RMedi > sigmafmax)
                        {
                            sigmafmax = RMedi;
                            Mmax = Fmomento;
                            Nmax = FSforzoN;
                            zmax = i;
                            palo.Mmax = Mmax / 100;
                            palo.Nmax = Nmax;
                            palo.zmax = zmax;
                        }
                    }
                    else if (Math.Abs(Fmomento) > 0.0001 && Math.Abs(FSforzoN) < 0.0001)
                    {
                        Rc = sez.GetFlsRXc();
                        RApiu = sez.GetFlsRSigmaC(Fmomento);
                        if (Math.Abs(RApiu) > sigmacmax)
                        {
                            sigmacmax = Math.Abs(RApiu);
                            MmaxC = Fmomento;
                            NmaxC = 0.0;
                            zmaxC = i;
                            palo.Mmax = MmaxC / 100;
                            palo.Nmax = NmaxC;
                            palo.zmax = zmaxC;
                        }
                        Rf1 = Math.Abs(sez.GetFlsRSigmaFt(Fmomento));
                        Rf2 = Math.Abs(sez.GetFlsRSigmaFc(Fmomento));
                        if (Rf2 > Rf1)
                        {
                            RMedi = Rf2;
                        }
                        else
                        {
                            RMedi = Rf1;
                        }
                        if (RMedi > sigmafmax)
                        {
                            sigmafmax = RMedi;
                            Mmax = Fmomento;
                            Nmax = 0.0;
                            zmax = i;
                            palo.Mmax = Mmax / 100;
                            palo.Nmax = Nmax;
                            palo.zmax = zmax;
                        }
                    }
                    else if (Math.Abs(Fmomento) < 0.0001 && Math.Abs(FSforzoN) > 0.0001)
                    {
                        Rc = 10000;
                        RApiu = sez.GetNSigmaC(FSforzoN);
                        RMedi = sez.GetNSigmaF(FSforzoN);
                        if (Math.Abs(RApiu) > sigmacmax)
                        {
                            sigmacmax = Math.Abs(RApiu);
                            MmaxC = Fmomento;
                            NmaxC = FSforzoN;
                            zmaxC = i;
                            palo.Mmax = MmaxC / 100;
                            palo.Nmax = NmaxC;
                            palo.zmax = zmaxC;
                        }
                        if (Math.Abs(RMedi) > sigmafmax)
                        {
                            sigmafmax = Math.Abs(RMedi);
                            Mmax = Fmomento;
                            Nmax = FSforzoN;
                            zmax = i;
                            palo.Mmax = Mmax / 100;
                            palo.Nmax = Nmax;
                            palo.zmax = zmax;
                        }
                    }
                    else if (Math.Abs(Fmomento) == 0.0 && Math.Abs(FSforzoN) == 0.0)
                    {
                        continue;
                    }

                    // Peak shear sets the minimum stirrup area from the allowable steel stress,
                    // two legs and an internal lever arm of 0.85 d.
                    if (Math.Abs(Ftaglio) > TaglioMax)
                    {
                        TaglioMax = Math.Abs(Ftaglio);
                        palo.Tmax = TaglioMax * 1000;
                        palo.zmaxT = i;
                        Afstaffemin = TaglioMax * 1000 * 100 / (2 * sigmafAmm * 0.85 * (DiamPali * 100 - copr));
                    }
                }
            }
            else if (VerificheMetodo == 1)
            {
                // Limit-state scan: keeps the depth with the smallest non-zero result from
                // sez.SLU, taking the smaller of Ks[0] and Ks[2] when both actions are present.
                for (i = 0; i <= LPali; i += 0.1)
                {
                    var tup = GetSollecitazioni(i);
                    FSforzoN = tup.Item1;
                    Ftaglio = tup.Item2;
                    Fmomento = tup.Item3;
                    Fspostamento = tup.Item4;

                    if (Math.Abs(Fmomento) > Mmassimo)
                    {
                        Mmassimo = Math.Abs(Fmomento);
                    }
                    if (Math.Abs(FSforzoN) > Nmassimo)
                    {
                        Nmassimo = FSforzoN;
                    }
                    Fmomento = Fmomento * 100000;
                    Fmomento = Math.Abs(Fmomento);
                    FSforzoN = FSforzoN * 1000;
                    if (Math.Abs(Fmomento) > 0.0001 && Math.Abs(FSforzoN) > 0.0001)
                    {
                        sez.SLU(FSforzoN, 0, Fmomento);
                        ro1 = sez.Ks[0];
                        ro2 = sez.Ks[2];
                        if (ro1 < ro2)
                        {
                            ro = ro1;
                        }
                        else
                        {
                            ro = ro2;
                        }
                        if (ro != 0 && ro < RsmsApiu)
                        {
                            RsmsApiu = ro;
                            Mmax = Fmomento;
                            Nmax = FSforzoN;
                            zmax = i;
                            palo.Mmax = Mmax / 100;
                            palo.Nmax = Nmax;
                            palo.zmax = zmax;
                        }
                    }
                    else if (Math.Abs(Fmomento) > 0.0001 && Math.Abs(FSforzoN) < 0.0001)
                    {   //sforzo 0
                        sez.SLU(0, 0, Fmomento);
                        Rc = sez.xcl[0];
                        ro = sez.Ks[0];
                        if (ro != 0 && ro < RsmsApiu)
                        {
                            RsmsApiu = ro;
                            Mmax = Fmomento;
                            Nmax = 0.0;
                            zmax = i;
                            palo.Mmax = Mmax / 100;
                            palo.Nmax = Nmax;
                            palo.zmax = zmax;
                        }
                    }
                    else if (Math.Abs(Fmomento) < 0.0001 && Math.Abs(FSforzoN) > 0.0001)
                    {   //momento 0
                        sez.SLU(FSforzoN, 0, 0);
                        Rc = 10000;
                        ro = sez.Ks[0];
                        if (ro != 0 && ro < RsmsApiu)
                        {
                            RsmsApiu = ro;
                            Mmax = Fmomento;
                            Nmax = FSforzoN;
                            zmax = i;
                            palo.Mmax = Mmax / 100;
                            palo.Nmax = Nmax;
                            palo.zmax = zmax;
                        }
                    }
                    else if (Math.Abs(Fmomento) == 0.0 && Math.Abs(FSforzoN) == 0.0)
                    {
                        continue;
                    }
                    if (Math.Abs(Ftaglio) > TaglioMax)
                    {
                        TaglioMax = Math.Abs(Ftaglio);
                        palo.Tmax = TaglioMax * 1000;
                        palo.zmaxT = i;
                        double fcd, b, d, fctd, Vcu, VSd, Airrig, altrosforzo;
                        double fcd1 = matCls.get("fcd", 0.0);
                        double fctd1 = matCls.get("fctd", 0.0);
                        double fyd = matFeB.get("fyd", 0.0);
                        fcd = fcd1;
                        b = DiamPali * 100;
                        d = (int)(DiamPali * 100 - copr);
                        fctd = fctd1;
                        Airrig = 1;
                        // Shear above 0.3 fcd b d throws.
                        altrosforzo = 0.3 * fcd * b * d;
                        if (palo.Tmax > altrosforzo)
                        {
                            SetError("Tmax>0.30*fcd*b*d");
                        }
                        Vcu = 0.6 * fctd * b * d * Airrig;
                        // The stirrups take the larger of Tmax - Vcu and Tmax / 2: Tmax 5000 with
                        // Vcu 3000 gives 2500.
                        if (palo.Tmax - Vcu > palo.Tmax / 2)
                        {
                            VSd = palo.Tmax - Vcu;
                        }
                        else
                        {
                            VSd = palo.Tmax / 2;
                        }
                        // Minimum stirrup area over two legs with a lever arm of 0.9 d.
                        Afstaffemin = VSd * 100 / (2 * fyd * 0.9 * d);
                    }
                }

            }
            palo.Mmassimo = Mmassimo;
            palo.Nmassimo = Nmassimo;
            // With diam1 16 this equals 12.06 cm².
            double minimoNumFerri = 18.84955592153876 * Math.Pow(diam1 / 10, 2.0) / 4; // almeno 6 ferri diam1 mm
            if (Math.Pow(DiamPali / 2 * 100, 2.0) * Math.PI * 0.01 > minimoNumFerri)
            {
                minimoNumFerri = Math.Pow(DiamPali / 2 * 100, 2.0) * Math.PI * 0.0015;
            }
            // Half the circumference through the bar centres, 164.6 cm for D 0.6; each bar needs
            // its diameter plus 2 cm, so 45 bars fit and Afmax is 45·2.011 ≈ 90.5 cm².
            double maxPerimetro = 2 * Math.PI * (DiamPali * 100 - 2 * copr - 2 * (diam1 / 10) / 2) / 2;
            for (int dd=1;dd<=100;dd++)
            {
                if (dd * (diam1 / 10 + 2) > maxPerimetro)
                {
                    Afmax = (dd - 1) * Math.Pow(diam1 / 10, 2.0) / 4 * Math.PI;
                    break;
                }
            }

            addLog("      -area dei ferri minima Afmins(max tra 6 ferri e 1% area sezione)=" + minimoNumFerri.ToString("0.##"));
            addLog("      -area dei ferri massima Afmax(numero max di ferri possibile)=" + Afmax.ToString("0.##"));
            // Allowable stress: the area grows by 0.1 from the minimum until the steel stress at
            // the governing depth is within sigmafAmm, then keeps growing from there until the
            // concrete is within sigmacAmm.
            if (VerificheMetodo == 0)
            {
                addLog("      -Tensioni ammissibili");
                for (Af = minimoNumFerri; Af <= Afmax; Af = Af + 0.1)
                {
                    sez.Afu = Af;
                    if (Math.Abs(Mmax) > 0.0001 && Math.Abs(Nmax) > 0.0001)
                    {
                        Rc = sez.GetPFlsRXc(Mmax, Nmax);
                        Rf1 = Math.Abs(sez.GetPFlsRSigmaF(Mmax, Nmax, Rc, DiamPali * 100 - copr));
                        Rf2 = Math.Abs(sez.GetPFlsRSigmaF(Mmax, Nmax, Rc, copr));
                        if (Rf2 > Rf1)
                        {
                            RMedi = Rf2;
                        }
                        else
                        {
                            RMedi = Rf1;
                        }
                    }
                    else if (Math.Abs(Mmax) > 0.0001 && Math.Abs(Nmax) < 0.0001)
                    {
                        Rc = sez.GetFlsRXc();
                        Rf1 = Math.Abs(sez.GetFlsRSigmaFt(Mmax));
                        Rf2 = Math.Abs(sez.GetFlsRSigmaFc(Mmax));
                        if (Rf2 > Rf1)
                        {
                            RMedi = Rf2;
                        }
                        else
                        {
                            RMedi = Rf1;
                        }
                    }
                    else if (Math.Abs(Mmax) < 0.0001 && Math.Abs(Nmax) > 0.0001)
                    {
                        Rc = 10000;
                        RMedi = sez.GetNSigmaF(Nmax);
                    }
                    else if (Math.Abs(Fmomento) == 0.0 && Math.Abs(FSforzoN) == 0.0)
                    {
                        break;
                    }
                    palo.sigmafmax = RMedi;
                    if (Math.Abs(RMedi) <= sigmafAmm)
                    {
                        break;
                    }
                }
                Afmin = Af;
                zmaxS = LPali - zmax;
                // Reaching Afmax within 0.001 counts as an insufficient section and throws.
                if (Afmax - Afmin < 0.001)
                {
                    bSezInsuff = true;
                    SetError("Sezione insufficiente: sigmaf>sigmaamm");
                    addLog("      -sezione insufficiente: sigmaf>sigmaamm");
                }
                else
                {
                    addLog("      -Afmin=" + Afmin.ToString("0.##"));
                }
                for (Af = Afmin; Af <= Afmax; Af = Af + 0.1)
                {
                    sez.Afu = Af;
                    if (Math.Abs(MmaxC) > 0.0001 && Math.Abs(NmaxC) > 0.0001)
                    {
                        Rc = sez.GetPFlsRXc(MmaxC, NmaxC);
                        RApiu = sez.GetPFlsRSigmaC(MmaxC, NmaxC, Rc, 0.0);
                    }
                    else if (Math.Abs(MmaxC) > 0.0001 && Math.Abs(NmaxC) < 0.0001)
                    {
                        Rc = sez.GetFlsRXc();
                        RApiu = sez.GetFlsRSigmaC(MmaxC);
                    }
                    else if (Math.Abs(MmaxC) < 0.0001 && Math.Abs(NmaxC) > 0.0001)
                    {
                        Rc = 10000;
                        RApiu = sez.GetNSigmaC(NmaxC);
                    }
                    palo.sigmacmax = RApiu;
                    if (Math.Abs(RApiu) <= sigmacAmm)
                    {
                        break;
                    }
                }
                // When the concrete search needed more steel, the concrete-governed depth and
                // actions replace the steel-governed ones.
                if (Af > Afmin)
                {
                    Afmin = Af;
                    zmaxS = LPali - zmaxC;
                    palo.Mmax = MmaxC / 100;
                    palo.Nmax = NmaxC;
                    palo.zmax = zmaxC;
                }
                if (Afmin > Afmax)
                {
                    bSezInsuff = true;
                    SetError("Sezione insufficiente: sigmacls>sigmaamm");
                    addLog("      -sezione insufficiente: sigmacls>sigmaamm");
                }
                else
                {
                    addLog("      -Afmin=" + Afmin.ToString("0.##"));
                }
            }
            else if (VerificheMetodo == 1)
            {
                addLog("      -Stati limite");
                // Limit state: the area grows by 0.1 until the sez.SLU result at the governing
                // depth exceeds Klim.
                for (Af = minimoNumFerri; Af <= Afmax; Af = Af + 0.1)
                {
                    sez.Afu = Af;
                    if (Math.Abs(Mmax) > 0.0001 && Math.Abs(Nmax) > 0.0001)
                    {
                        sez.SLU(Nmax, 0, Mmax);
                        ro1 = sez.Ks[0];
                        ro2 = sez.Ks[2];
                        if (ro1 < ro2)
                        {
                            ro = ro1;
                        }
                        else
                        {
                            ro = ro2;
                        }
                        if (ro > Klim)
                        {
                            break;
                        }
                    }
                    else if (Math.Abs(Mmax) > 0.0001 && Math.Abs(Nmax) < 0.0001)
                    {
                        sez.SLU(0, 0, Mmax);
                        if (sez.Ks[0] > Klim)
                        {
                            break;
                        }
                    }
                    else if (Math.Abs(Mmax) < 0.0001 && Math.Abs(Nmax) > 0.0001)
                    {
                        sez.SLU(Nmax, 0, Mmax);
                        if (sez.Ks[0] > Klim)
                        {
                            break;
                        }
                    }
                    else if (Math.Abs(Fmomento) == 0.0 && Math.Abs(FSforzoN) == 0.0)
                    {
                        break;
                    }
                }
                Afmin = Af;
                zmaxS = LPali - zmax;
                if (Afmax - Afmin < 0.001)
                {
                    bSezInsuff = true;
                    SetError("Sezione insufficiente");
                    addLog("      -sezione insufficiente");
                }
                else
                {
                    addLog("      -Afmin=" + Afmin.ToString("0.##"));
                }
                if (Afmin > Afmax)
                {
                    bSezInsuff = true;
                    SetError("Sezione insufficiente");
                    addLog("      -sezione insufficiente");
                }
                else
                {
                    addLog("      -Afmin=" + Afmin.ToString("0.##"));
                }
            }

            // Converts the final area to a bar count; a shortfall or a zero count throws, and
            // fewer than 6 bars are raised to 6.
            if (GetNumFerri(Af, ref nferri1sol) == false)
            {
                SetError(string.Format("Sezione insufficiente: num. di ferri minimo(d%i) = %i>%g", diam1, nferri1sol, Af));
                addLog(string.Format("      -sezione insufficiente: num. di ferri minimo(d%i) = %i>%g", diam1, nferri1sol, Af));
            }
            if (nferri1sol == 0)
            {
                SetError("Errore interno");
                addLog("      -errore numero di ferri minimo=0");
            }
            else
            {
                addLog("      -numero di ferri minimo=" + nferri1sol.ToString());
            }
            if (nferri1sol < 6)
            {
                nferri1sol = 6;
            }
            nferristaffe1sol = nferri1sol;
            areaMin = 100;
            diamFerro = (int)diam1;
            int resto2 = 20;
            nstaffe = -1;
            // Stirrup count per 100: the smallest k from 3 to 20 whose area of diam1 bars exceeds
            // Afstaffemin, so 7 cm² gives k 4 with 8.04 cm²; an excess of 100 or more is not
            // accepted.
            for (k = 3; k <= resto2; k++)
            {
                ro = k * Math.Pow(diamFerro / 10.0, 2.0) / 4 * Math.PI - Afstaffemin;
                if (ro > 0 && ro < areaMin)
                {
                    areaMin = ro;
                    nstaffe = k;
                }
            }
            if (nstaffe == -1)
            {
                SetError("Diametro delle staffe insufficiente");
            }
            palo.nferri = nferristaffe1sol;
            if (nstaffe > 0)
            {
                // Integer division: 4 stirrups give a spacing of 25, and 3 give 33.
                palo.passoSt = 100 / nstaffe;
            }
            else
            {
                SetError("Diametro delle staffe insufficiente");
            }
        }

        /// <summary>
        /// For each pile, in order: lateral analysis when the head shear or moment exceeds 0.01,
        /// sizing, section check, governing-pile tracking and diagram sampling; each step reads
        /// fields the previous one wrote.
        /// </summary>
        private void CalcolaSollecitazioniEVerifica()
        {
            addLog("   CalcolaSollecitazioniEVerifica()");
            double sigmaC_max = 0;
            double Kmin = 100000;
            PaliRes.Clear();
            // Step 0.1 for both the finite differences and the sampling; L 10 gives 100 sections.
            Fdz = 0.1;
            dz = 0.1;
            Nsez = (int)Math.Round(LPali / dz);
            for (int i = 1; i <= Pali.Count; i++)
            {
                addLog("    Palo: " + i.ToString());
                palo = Pali[i - 1];
                FMo = palo.M;
                // FTo becomes this pile's resultant head shear, replacing the group maximum set
                // while the loads were split.
                FTo = Math.Sqrt(Math.Pow(palo.Tx, 2.0) + Math.Pow(palo.Ty, 2.0));
                if (Math.Abs(FTo) > 0.01 || Math.Abs(FMo) > 0.01)
                {
                    bAnalisi = true;
                    AnalisiLineare();
                    GetSpostamenti(0.0);
                }
                DimensionaArmatura();
                VerificaSezione();
                // A bar area above 4% of the gross section in cm² raises a warning code; D 0.6
                // gives a limit of 113 cm².
                if (palo.Af > 0.04 * (Math.PI * Math.Pow(DiamPali * 100, 2.0) / 4))
                {
                    codeWarning = 1; // "Percentuale armatura > 4%"				
                }
                // Governing pile: the highest concrete stress for allowable or service checks, the
                // smallest K for the ultimate check.
                if (VerificheMetodo == 0 || VerificheMetodo == 1 && condizioneSL > 0)
                {
                    if (palo.sigmacmax > sigmaC_max)
                    {
                        sigmaC_max = palo.sigmacmax;
                        IndexPaloMaxC = i;
                    }
                }
                else if (VerificheMetodo == 1 && condizioneSL == 0)
                {
                    if (palo.K < Kmin)
                    {
                        Kmin = palo.K;
                        IndexPaloMaxC = i;
                    }
                }
                CalcolaDiagrammi();
            }
        }

        /// <summary>
        /// Returns axial force, shear, moment and displacement at depth z for the current pile; the
        /// axial force adds self weight to palo.N, so N 100, D 0.6, z 5 and gammacls 2.5 give about
        /// 103.5.
        /// </summary>
        private (double, double, double, double) GetSollecitazioni(double z)
        {
            (double, double, double, double) tup;
            FSforzoN = Ftaglio = Fmomento = Fspostamento = 0;
            FSforzoN = (palo.N + Math.PI * Math.Pow(DiamPali, 2.0) / 4 * z * gammacls);
            int index1, index2;

            // Depths on the grid map to entry 1 + z/Fdz, matching the i - 2 offset used when
            // filling Tagli and Momenti; off-grid depths interpolate between two entries.
            if (Math.Abs(z) > 1e-5)
            {
                int p = (int)Math.Round(z / Fdz);
                if (Math.Abs(z / Fdz - p) < 1e-5)
                {
                    index1 = index2 = 1 + (int)Math.Round(z / Fdz);
                }
                else
                {
                    index1 = 1 + (int)(z / Fdz);
                    index2 = index1 + 1;
                }
            }
            else
            {
                index1 = 1;
                index2 = 1;
            }
            // Without a lateral analysis, shear, moment and displacement stay 0.
            if (bAnalisi)
            {
                if (index1 == 1 && index2 == 1)
                {
                    Ftaglio = Tagli.get(index1, 1);
                    Fmomento = Momenti.get(index1, 1);
                    Fspostamento = Y.get(index1, 1);
                }
                else if (index1 == index2)
                {
                    Ftaglio = Tagli.get(index1, 1);
                    Fmomento = Momenti.get(index1, 1);
                    Fspostamento = Y.get(index1, 1);
                }
                else
                {
                    double zi = index1 * dz;
                    double zj = index2 * dz;
                    double taglioi = Tagli.get(index1, 1);
                    double taglioj = Tagli.get(index2, 1);
                    double momentoi = Momenti.get(index1, 1);
                    double momentoj = Momenti.get(index2, 1);
                    double spostamentoi = Y.get(index1, 1);
                    double spostamentoj = Y.get(index2, 1);
                    Ftaglio = taglioi + (taglioj - taglioi) / (zj - zi) * (z - zi);
                    Fmomento = momentoi + (momentoj - momentoi) / (zj - zi) * (z - zi);
                    Fspostamento = spostamentoi + (spostamentoj - spostamentoi) / (zj - zi) * (z - zi);
                }
            }
            tup = new ValueTuple<double, double, double, double>(FSforzoN, Ftaglio, Fmomento, Fspostamento);
            return tup;
        }
        /// <summary>
        /// Returns the 1-based layer containing depth zi, the last layer for depths at or beyond
        /// LPali, and 0 if none matches.
        /// </summary>
        private int AChiAppartieneIlNodo(double zi)
        {
            double start = 0.0;
            double pas = 1e-5;
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = Strati[i - 1];
                if (i == 1 && zi < strato.y)
                {
                    return i;
                }
                else if (zi >= start && zi < strato.y)
                {
                    // A node exactly at a layer top moves the previous layer's bottom up by 0.05,
                    // so later nodes and springs see the changed profile until restoreStrati
                    // rebuilds it.
                    if (Math.Abs(zi - start) < pas && i > 1)
                    {
                        Strati[i - 2].y = start - 0.05;
                    }
                    return i;
                }
                else if (zi >= LPali)
                {
                    return Strati.Count;
                }
                start = strato.y;
            }
            return 0;
        }

        private void AnalisiNonLineare()
        {
            //non viene sviluppata una analisi non lineare con metodi alle differenze finite
            //è una funzione di risposta al bisogno dell'elenco dei modelli
        }
        /// <summary>
        /// Checks the current pile with the bars and stirrups chosen by DimensionaArmatura at its
        /// governing actions palo.Nmax and palo.Mmax, and stores either the stresses or K, Mu and
        /// Nu with the two check flags.
        /// </summary>
        private void VerificaSezione()
        {
            addLog("     VerificaSezione()");
            sezCircCA sez;
            double ro1, ro2;
            // Stirrups per 100: a spacing of 25 gives 4, and 4 legs of 8 mm give 2.01 cm²; 10 bars
            // of 16 mm give 20.1 cm².
            int var = (int)(100.0 / palo.passoSt);
            double arearefe = palo.nferri * (Math.Pow(diam1 / 10, 2.0) * Math.PI / 4);
            double arearefeStaffe = var * (Math.Pow(diamStaffe1 / 10, 2.0) * Math.PI / 4);
            palo.Afs = arearefeStaffe;
            sez= new sezCircCA("?", DiamPali*100);
            sez.nfu = (int)palo.nferri;
            if (VerificheMetodo == 0)
            {
                addLog("      -tensioni ammissibili");
                if (Math.Abs(palo.Nmax) > 0.0001 && Math.Abs(palo.Mmax) > 0.0001)
                {
                    xcc = sez.GetPFlsRXc(palo.Mmax * 100, palo.Nmax);
                    palo.sigmacmax = sez.GetPFlsRSigmaC(palo.Mmax * 100, palo.Nmax, xcc, 0);
                    palo.sigmafmax = sez.GetPFlsRSigmaF(palo.Mmax*100, palo.Nmax, xcc, DiamPali*100-copr);
                    addLog( string.Format("      -pressoflessione: xc={0:0.##} sigmacmax={1:0.##} sigmafmax={2:0.##}", xcc, palo.sigmacmax, palo.sigmafmax)); 
                }
                else if (Math.Abs(palo.Nmax) < 0.0001 && Math.Abs(palo.Mmax) > 0.0001)
                {   //sforzo normale nullo
                    xcc = sez.GetFlsRXc();
                    palo.sigmacmax = sez.GetFlsRSigmaC(palo.Mmax*100);
                    palo.sigmafmax = sez.GetFlsRSigmaFt(palo.Mmax*100);
                    addLog(string.Format("      -flessione semplice: sigmacmax={0:0.##} sigmafmax={1:0.##}", palo.sigmacmax, palo.sigmafmax));
                }
                else if (Math.Abs(palo.Nmax) > 0.0001 && Math.Abs(palo.Mmax) < 0.0001)
                {   //momento nullo
                    xc = 10000;
                    palo.sigmacmax = sez.GetNSigmaC(palo.Nmax);
                    palo.sigmafmax = sez.GetNSigmaF(palo.Nmax);
                    addLog(string.Format("      -sforzo normale centrato: sigmacmax={0:0.##} sigmafmax={1:0.##}", palo.sigmacmax, palo.sigmafmax));
                }
                else
                {   //entrambi 0
                    xc = 10000;
                    palo.sigmacmax = 0;
                    palo.sigmafmax = 0;
                    addLog( "     -?");
                }
                // Shear stress over a circle of diameter 0.85 d, and stirrup stress with a lever
                // arm of 0.9 d and two legs.
                palo.tau = palo.Tmax / (Math.Pow(0.85 * (DiamPali * 100 - copr) / 2, 2.0) * Math.PI);
                palo.sigmas = palo.Tmax * 100 / (2.0 * arearefeStaffe * 0.9 * (DiamPali * 100 - copr));
            }
            else if (VerificheMetodo == 1 && condizioneSL == 0)
            {
                addLog("      -stato limite ultimo");
                // Ultimate state: the smaller of Ks[0] and Ks[2] becomes K, with Mu and Nu taken
                // from the same index.
                sez.SLU(palo.Nmax, 0, palo.Mmax * 100);
                if (Math.Abs(palo.Nmax) > 0.0001 && Math.Abs(palo.Mmax) > 0.0001)
                {	//pressoflessione
                    ro1 = sez.Ks[0];
                    ro2 = sez.Ks[2];
                    if (ro1 < ro2)
                    {
                        palo.K = ro1;
                        palo.Mu = sez.Mu[0];
                        palo.Nu = sez.Nu[0];
                    }
                    else
                    {
                        palo.K = ro2;
                        palo.Mu = sez.Mu[2];
                        palo.Nu = sez.Nu[2];
                    }
                    addLog(string.Format("      -pressoflessione: K={0:0.##} Mu={1:0.##} Nu={2:0.##}", palo.K, palo.Mu, palo.Nu)); 
                }
                else if (Math.Abs(palo.Nmax) < 0.0001 && Math.Abs(palo.Mmax) > 0.0001)
                {	//flessione semplice
                    palo.Mu = sez.Mu[0];
                    palo.Nu = sez.Nu[0];
                    palo.K = sez.Ks[0];
                    addLog(string.Format("      -flessione semplice: K={0:0.##} Mu={1:0.##} Nu={2:0.##}", palo.K, palo.Mu, palo.Nu));
                }
                else if (Math.Abs(palo.Nmax) > 0.0001 && Math.Abs(palo.Mmax) < 0.0001)
                {	//sforzo normale centrato
                    palo.Mu = sez.Mu[0];
                    palo.Nu = sez.Nu[0];
                    palo.K = sez.Ks[0];
                    addLog(string.Format("      -sforzo normale centrato: K={0:0.##} Mu={1:0.##} Nu={2:0.##}", palo.K, palo.Mu, palo.Nu));
                }
                else
                {	//tutto nullo
                    palo.Mu = 0;
                    palo.Nu = 0;
                    palo.K = Klim;
                    addLog("      -?");
                }
                // K below Klim gives VerificaFless 0, otherwise 1; the all-zero case sets K to
                // Klim and so gives 1.
                if (palo.K < Klim)
                {
                    palo.VerificaFless = 0;// "Verificato";
                }
                else
                {
                    palo.VerificaFless = 1; //"Non verificato";
                }
                // verifiche a taglio
                double fcd1 = matCls.get("fcd", 0.0);
                double fctd1 = matCls.get("fctd", 0.0);
                double fcd = fcd1;
                double b = DiamPali * 100;
                double d = DiamPali * 100 - copr;
                double fctd = fctd1;
                double Airrig = 1;
                double VSd = palo.Tmax;
                double altrosforzo = 0.3 * fcd * b * d;
                if (VSd > altrosforzo)
                {
                    SetError("Tmax>0.30*fcd*b*d");
                }
                // VerificaTaglio is 0 when the shear exceeds Vcu + Vsu and 1 otherwise; Vsu uses
                // the stirrup area, fyd and 0.9 d.
                palo.Vcu = 0.6 * fctd * b * d * Airrig;
                double fyd = matFeB.get("fyd", 0.0);
                palo.Vsu = palo.Afs * fyd * 0.9 * d / 100;
                if (Math.Abs(VSd) > palo.Vcu + palo.Vsu)
                {
                    palo.VerificaTaglio = 0;
                }
                else
                {
                    palo.VerificaTaglio = 1;
                }
            }
            else if ( VerificheMetodo == 1 && condizioneSL > 0)
            {
                addLog("     -stato limite di esercizio");
                // The service state uses the same stress formulas as the allowable-stress branch,
                // without the shear terms.
                if (Math.Abs(palo.Nmax) > 0.0001 && Math.Abs(palo.Mmax) > 0.0001)
                {
                    xcc = sez.GetPFlsRXc(palo.Mmax*100, palo.Nmax);
                    palo.sigmacmax = sez.GetPFlsRSigmaC(palo.Mmax * 100, palo.Nmax, xcc, 0);
                    palo.sigmafmax = sez.GetPFlsRSigmaF(palo.Mmax * 100, palo.Nmax, xcc, DiamPali * 100 - copr);
                }
                else if (Math.Abs(palo.Nmax) < 0.0001 && Math.Abs(palo.Mmax) > 0.0001)
                {   //sforzo normale nullo
                    xcc = sez.GetFlsRXc();
                    palo.sigmacmax = sez.GetFlsRSigmaC(palo.Mmax * 100);
                    palo.sigmafmax = sez.GetFlsRSigmaFt(palo.Mmax * 100);
                }
                else if ( Math.Abs(palo.Nmax) > 0.0001 && Math.Abs(palo.Mmax) < 0.0001)
                {   //momento nullo
                    xc = 10000;
                    palo.sigmacmax = sez.GetNSigmaC(palo.Nmax);
                    palo.sigmafmax = sez.GetNSigmaF(palo.Nmax);
                }
                else
                {   //entrambi 0
                    xc = 10000;
                    palo.sigmacmax = 0;
                    palo.sigmafmax = 0;
                }
            }
            // Bar and stirrup areas are written last, so they reflect the counts used in the
            // check.
            palo.Af = arearefe;
            palo.Afs = arearefeStaffe;
            addLog(string.Format("      -Area armature: ferri={0:0.##} staffe={1:0.##}", palo.Af, palo.Afs));
        }

        /// <summary>
        /// Samples the current pile at every dz from head to tip, Nsez + 1 points, and appends them
        /// as one PaloRes, so PaliRes follows Pali order.
        /// </summary>
        private void CalcolaDiagrammi()
        {
            addLog("     CalcolaDiagrammi()");
            int i;
            paloRes = new PaloRes();
            for (i = 0; i <= Nsez; i++)
            {
                double zi = i * dz;
                var tup = GetSollecitazioni(zi);
                FSforzoN = tup.Item1;
                Ftaglio = tup.Item2;
                Fmomento = tup.Item3;
                Fspostamento = tup.Item4;
                paloResZ = new PaloResZ(zi, Fmomento, Ftaglio, FSforzoN, 0, Fspostamento);
                paloRes.ResZ.Add(paloResZ);
            }
            PaliRes.Add(paloRes);
            addLog(string.Format("      -numero di punti: {0}", Nsez));
        }
        /// <summary>
        /// Tests whether all piles lie on one line within 0.001 and, if so, stores that line in
        /// coeffy, coeffm and coeffn; it needs at least two piles and moves the palo cursor.
        /// </summary>
        private bool IsPaliUnicaDirezione()
        {
            int i;
            double xi, yi, xi2, yi2, my2, qy2;
            double tol = 0.001;
            palo = Pali[0]; xi = palo.x; yi = palo.y;
            palo = Pali[1]; xi2 = palo.x; yi2 = palo.y;
            double qx2 = xi2;
            // When the first two piles share the same x, the line is vertical, x = coeffn.
            if (Math.Abs(xi2 - xi) < tol)
            {
                if (Pali.Count > 2)
                {
                    qx2 = palo.x;
                    for (i = 3; i <= Pali.Count; i++)
                    {
                        palo = Pali[i - 1];
                        if (Math.Abs(qx2 - palo.x) > tol)
                        {
                            return false;
                        }
                    }
                }
                coeffy = 0;
                coeffm = -1;
                coeffn = qx2;
                return true;
            }
            else
            {
                // Otherwise, slope and intercept come from the first two piles: (0,0), (2,1) and
                // (4,2) give 0.5 and 0, and the third pile lies on the line.
                my2 = (yi2 - yi) / (xi2 - xi);
                qy2 = yi - my2 * xi;
                if (Pali.Count > 2)
                {
                    for (i = 3; i <= Pali.Count; i++)
                    {
                        palo = Pali[i - 1];
                        if (Math.Abs(my2 * palo.x + qy2 - palo.y) > tol)
                        {
                            return false;
                        }
                    }
                }
                coeffy = -1;
                coeffm = my2;
                coeffn = qy2;
                return true;
            }

        }
    }
}   // selbeZa
