/*
 * Holds the input data, the intermediate results and the calculation driver of a retaining wall
 * (Muro), split over partial files. The constructor's init(bool) creates empty collections and
 * default soil layers. Calculate then runs init() to read the Cls and Acciaio parameters, builds
 * the geometry unless bFreeGeometry is set, and processes each combination in CombinazioniMuro in
 * turn through the shared combMuro field, saving its results and finally merging every combination
 * into Inviluppo. The geometry helpers fill the closed polygon Vertici, finding the foot of a
 * sloped back face by intersecting lines and bisecting, and calcBaricentriEPesi integrates that
 * polygon into area, centroid and weight. Most methods talk through fields rather than arguments,
 * so their call order matters.
 */
using System;
using System.IO;
using System.Collections.Generic;
using static selbeZa.csiParameter;

namespace selbeZa
{
    public partial class Muro
    {

        #region Private

        /// <summary>
        /// Soil layers; Calculate reads Strati[0], so the list must hold at least one layer when
        /// eps_terreno is non-zero and FlagFeps is set.
        /// </summary>
        public List<StratoTerreno> Strati;
        public StratoTerreno StratoFond;
        public List<Carico> Carichi;
        public List<Ferro> Ferri;
        public List<Palo> Pali;
        /// <summary>
        /// Per-member result lists, handed to SalvaStrutturaAMensola together with the matching
        /// list of the combination being saved.
        /// </summary>
        private List<MensolaRes> ParamentoResZ;
        private List<MensolaRes> FondazioneMonteResX;
        private List<MensolaRes> FondazioneValleResX;
        private List<MensolaRes> MarciapiedeResX;
        private List<Striscia> Strisce;
        /// <summary>
        /// Processed in list order by Calculate; the envelope is built only after every entry has
        /// been calculated.
        /// </summary>
        private List<CombinazioneMuro> CombinazioniMuro;
        /// <summary>
        /// Current combination; ImpostaDatiCombinazione and EseguiCalcolo take no arguments and
        /// work on whatever this field holds.
        /// </summary>
        private CombinazioneMuro combMuro;
        /// <summary>
        /// Envelope combination, reset at the end of each Calculate and then fed every combination
        /// through CheckInviluppo.
        /// </summary>
        private CombinazioneMuro Inviluppo;
        /// <summary>
        /// Thrust objects created once per wall; SpintaG's horizontal component and lever y feed
        /// the stem forces in CalcolaSollecitazioni.
        /// </summary>
        private Spinta SpintaT = new Spinta();
        private Spinta SpintaC = new Spinta();
        private Spinta SpintaQ = new Spinta();
        private Spinta SpintaW = new Spinta();
        private Spinta SpintaP = new Spinta();
        private Spinta SpintaA = new Spinta();
        private Spinta SpintaDelta = new Spinta();
        private Spinta SpintaDeltas = new Spinta();
        private Spinta SpintaS = new Spinta();
        private Spinta SpintaG = new Spinta();
        private Spinta SpintaN = new Spinta();

        /// <summary>
        /// Working reference to a soil layer; Calculate points it at Strati[0] before setting
        /// ystar.
        /// </summary>
        private StratoTerreno strato;
        private double FCopr;
        private double FLancor;
        private double FDrip;
        private double FPassorip;
        private double FDleg;
        private int FNleg;
        private bool IsCalc;
        private int AmbFess = 0;
        private int ArmFess = 0;
        private double Wlim = 0;
        public double FStot = 0;
        public double Spiw = 0;
        public double FSpve = 0;
        public double FSpor = 0;
        public double PercSpip = 0;
        private double FLun = 10;
        private double FAmensV;
        private double FAmensM;
        private double FH;
        private double FOrt;
        private double FOrq;
        private double FOrc;
        private double FPiph;
        private double FSpavert;
        private double FVet;
        private double FVeq;
        private double FVec;
        private double FPipv;
        private double FLant;
        private double FLanq;
        private double FLanc;
        private double FLwc;
        private double FLans;
        private double FLan1;
        private double FLaner;
        private double FLanerT;
        private double FLap;
        private double FLsism;
        private double FSspitOR;
        private double SpaOld;
        private double FDelta;
        private double FSpaoriz;
        private double FSpaOld;
        private double FSspitVER;
        private double FDeltas;
        private double FSFW;
        private double FSwc;
        private double FLda;
        private double FPosSper;
        private double FHsper;
        private double FAlfa;
        private double FPressFond;
        /// <summary>
        /// Fo, Mo and Fvert enter CalcolaSollecitazioni as a horizontal force (lever z), a constant
        /// moment and an axial force at the stem top.
        /// </summary>
        public double Fo;
        public double Mo;
        public double Fvert;
        /// <summary>
        /// Outputs of CalcolaSollecitazioni, overwritten on every call.
        /// </summary>
        private double FM;
        private double FN;
        private double FT;
        private double FHsez;
        private double FAfsup;
        private double FAfinf;
        public double FSnv;
        private double Fxc;
        private double Fsigmac;
        private double Fsigmaf;
        private double FM1fess;
        private double FWk;
        private double Ftau;
        private double FCr;
        private double FCs;
        private double Fsigmapietr;
        private double FSigmaMaxCls;
        private double FSigmaMedCls;
        private double FtauCls;
        private double FAparCentr;
        private double FAparEst;
        private double FAparInt;
        private double Feccent;
        private double AfStPar;
        private double SigmaStPar;
        private double AfStFond;
        private double SigmaStFond;
        private double AfStMarc;
        private double SigmaStMarc;
        private double FAfStPar;
        public double[] CoeffGammaComb;
        private double FVcu;
        private double FVsu;
        private int VerificaTaglio;
        private int Verifica;
        public double FTaglio;
        public double FPpt;
        public double FTxb;
        public double FTyb;
        public double FPpq;
        private double Fcoeff;
        public double Fktt;
        public double Fkrr;
        public double Fkqq;
        private double FCrp;
        private double FFad;
        private double FOmee;
        private double FLar2;
        private double FHpc;
        private double FSovr;
        private double FSpip;
        private double FTheta;
        private double FU;
        private double FEcc;
        private double FQQ1;
        private double FQQ2;
        private double FAsseN;
        private int FFlagSottofond;
        public double Fqlimite;
        private double Fsigmax;
        public double LPali;
        public int nFilePali;
        public double DiamPali;
        public double iPaliX;
        public double iPaliY;
        public int alignPali;
        public double deltaXPali;
        private double coeffy;
        private double coeffm;
        private double coeffn;
        private int ifilapalo;
        private int MetodoStab;
        private int indexCMin;
        public double hmx;
        public double hmy;
        public double hvx;
        public double hvy;
        private double SumNum;
        private double SumDen;
        private double Kstab;
        private double deltaXmPali;
        private double x2estr;
        private double y2estr;
        public double Qfalda;
        public double R;
        private bool bArmTaglioPar;
        private bool bArmTaglioFond;
        private bool bArmTaglioMarc;
        private double StaffePar;
        private double StaffeFond;
        private double StaffeMarc;
        private double passoStaffePar;
        private double passoStaffeFond;
        private double passoStaffeMarc;
        private int NferristPar;
        private int NferristFond;
        private int NferristMarc;
        public int VerificheMetodo;
        /// <summary>
        /// Fixed-capacity buffers; their lengths cap how many entries any loop over them can hold.
        /// </summary>
        private double[] PaloN = new double[100];
        private double[] PaloT = new double[100];
        private double[] y = new double[100];
        private double[] N = new double[100];
        private double[] T = new double[100];
        private double[] xc = new double[36];
        private double[] yc = new double[36];
        private double[] eta = new double[36];
        private double[] xcerchio = new double[101];
        private double[] ycerchio = new double[101];
        private double[] xcurva = new double[26];
        private double[] ycurva = new double[26];
        private double FForizz = 0;
        private double FFverticale = 0;
        private double FMomento = 0;
        private double Rd = 0;
        private double Ed = 0;
        /// <summary>
        /// Partial factors that start at 1.0, so they leave a value unchanged unless reassigned.
        /// </summary>
        private double gammaA_Gm = 1.0;
        private double gammaA_Ppt = 1.0;
        private double gammaA_Ppq = 1.0;
        /// <summary>
        /// Three line coefficient triples, used as a*x + b*y + c = 0: the vertex builders set sets
        /// 1 (back face) and 2 (base), and CalcolaD overwrites the unnumbered set on every call.
        /// </summary>
        private double coeff_a = 0;
        private double coeff_b = 0;
        private double coeff_c = 0;
        private double coeff_a1 = 0;
        private double coeff_b1 = 0;
        private double coeff_c1 = 0;
        private double coeff_a2 = 0;
        private double coeff_b2 = 0;
        private double coeff_c2 = 0;
        public int NormaSisma = 1;
        private int condizioneSL = 0;
        private double gw = 1;
        /// <summary>
        /// Divisors used by init(): with fck = 24.9, fcd = 24.9 / 1.5 = 16.6; with fyk = 380, fyd =
        /// 380 / 1.15 ≈ 330.4.
        /// </summary>
        private double FRcSLU_c = 1.5;
        private double FRcSLU_f = 1.15;
        /// <summary>
        /// Eleven rows fit the longest polygon, the stepped gravity wall (indices 0 to 10, last row
        /// repeating row 0).
        /// </summary>
        public double[,] Vertici = new double[11, 2];
        /// <summary>
        /// Only rows 0 to 3 are filled, by creaVerticiMarciapiede.
        /// </summary>
        public double[,] Marciapiede = new double[10, 2];
        /// <summary>
        /// Scratch polygon of creaVerticiMensole; it is overwritten within that method and only the
        /// areas it yields are kept.
        /// </summary>
        public double[,] VerticiMensola = new double[10, 2];

        #region Valori di CALCOLO: AMBIENTE

        public int Zona = 0;
        public int Suolo = 0;
        public double Hpar = 0;
        public double Base = 0;

        #endregion
        #region Valori di CALCOLO: MURO

        public int Tipo = 0;  //0 = A mensola, 1 = A gravità
        public bool bFreeGeometry = false;
        public int Materiale;
        public bool bPali;
        public bool bMarc;
        public int PosSper;
        public double Lm;
        public double Hestm;
        public double Hintm;
        public double Lv;
        public double Hestv;
        public double Hintv;
        public double Lsommita;
        public double Inclm;
        public double Inclv;
        public double Alfa;
        public double eps_terreno;
        public bool bGradone;
        public double HGradone;
        public double SGradone;
        public double hw;

        private double Fs;

        private double HPiede;
        /// <summary>
        /// Height of the back face of the stem, set by the vertex builders and then reused in the
        /// base length Lfond.
        /// </summary>
        private double HParamInt;
        /// <summary>
        /// Base length measured from vertex 0 to the heel, computed by the vertex builders.
        /// </summary>
        private double Lfond;
        private double Lbase;
        /// <summary>
        /// Vertex indices stored by the builders: 4 and 7 for the plain walls, 4 and 9 for the
        /// stepped gravity wall.
        /// </summary>
        private int vp1;
        private int vp2;
        private double Hmuro;
        private double Hparz;
        private double Hsper;
        private double Bsper;
        private double Hmax;
        private double Qsisma;
        private double FOrw;
        private double FLanw;
        private double Fhw_True;
        private double FPress;

        #endregion
        #region Valori CALCOLO STABILITA
        public double ka; //esistenza spinta attiva
        public double ksisma; //1 se considera il sisma, 0 altrimenti

        public double FMrib;
        public double FMstab;
        private double qlimite;
        public double Spa;
        public double Lstat;
        private double Spaoriz;
        private double Spavert;
        public double FSspit;
        private double Lsism;
        private double SspitOR;
        private double SspitVER;
        public double Spit;
        public double Ort;
        public double Vet;
        public double Lant;
        public double Spiq;
        public double Orq;
        public double Veq;

        public double Laqq;
        public double Lanq;

        private double SpiqUnif;
        private double SpiqLin;
        private double SpiqConc;
        private double VeqUnif;
        private double VeqLin;
        private double VeqConc;
        private double OrqUnif;
        private double OrqLin;
        private double OrqConc;
        private double LaqqUnif;
        private double LaqqLin;
        private double LaqqConc;

        private double PressAcqua;
        private double SIner;
        private double Laner;
        private double SInerT;
        private double LanerT;
        private double Spip;
        private double Piph;
        private double Pipv;
        private double Lap;
        /// <summary>
        /// Added to the axial force FN in CalcolaSollecitazioni.
        /// </summary>
        private double InerVPm;
        private double InerVPt;
        private double InerziaVM;
        private double InerziaVTer;
        private double FSIner;
        private double FSInerT;

        private double Spic;
        private double Orc;
        private double Vec;
        private double Lanc;
        private double Swc;
        private double Lwc;
        private double Deltas;
        private double Lans;
        private double SFW;
        public double Kh;
        public double Kv;
        private double hw_True;

        private double AltezzaC;
        private double SpNeg;
        private double SpNegOr;
        private double SpNegV;
        private double LNeg;

        public bool FlagFeps;
        public bool FlagHwCoes;
        public bool FlagCoes;
        public bool FlagFalda;

        #endregion
        #region Valori Caratteristiche Terreno

        private double Delta = 0; //Riferimento
        private double Lan1 = 0; //Riferimento
        public double Ag;
        public double FattR;
        public double FattS;
        public double CoeffTopogr;
        private double FNu ;
        private double FMu ;
        private double FTu ;
        private double FKpf ;
        private double FKt ;
        private double FKtens ;
        private double FKfess ;

        #endregion
        #region Valori di CALCOLO: MARCIAPIEDE

        /// <summary>
        /// Sidewalk sizes start at zero, which makes every weight in calcParametriMarciapiede zero
        /// until they are set.
        /// </summary>
        private double MarcHest = 0;
        private double MarcHint = 0;
        private double MarcL = 0;
        private double MarcQ = 0;
        private double MarcFo = 0;
        private double MarcFv = 0;
        private double MarcM = 0;
        /// <summary>
        /// Sidewalk weight and centroid, with the three part weights and part centroids it is built
        /// from.
        /// </summary>
        private double Gmarc;
        private double Xmarc;
        private double Ymarc;
        private double Gmarc1;
        private double Gmarc2;
        private double Gmarc3;
        private double xmg1;
        private double ymg1;
        private double xmg2;
        private double ymg2;
        private double xmg3;
        private double ymg3;

        #endregion
        #region Valori di CALCOLO: VERIFICA STRUTTURALE

        /// <summary>
        /// Material parameter sets; init(bool) replaces Cls and Acciaio with empty-named sets and
        /// leaves Pietrame unassigned.
        /// </summary>
        public ParametersList Cls,
                                Acciaio,
                                Pietrame;
        public string matRck;
        public double Gcls;
        public double sigmacamm;
        public double tauc0;
        public double tauc1;
        public string matFeB;
        public double sigmafamm;
        public double Ef;
        public string matPietr;
        public double Gpietr;
        public double Fipietr;
        public double Rcpietr;
        public double Rtpietr;
        public double beta;

        #endregion
        #region Proprietà Geometriche
        private double La = 0; //Riferimento
        private double Am = 0; //Riferimento
        /// <summary>
        /// Gm is the wall weight Ga * Am from calcBaricentriEPesi; Xb and Yb hold the polygon
        /// centroid after it runs.
        /// </summary>
        public double Gm;
        /// <summary>
        /// Unit weight, set to Cls "ps" divided by 10 in init().
        /// </summary>
        private double Ga = 0;
        private double Xb;
        private double Yb;
        private double FXXb;
        private double FYYb;
        #endregion

        #region Uscite
        private double PressInerzia;

        #endregion

        /// <summary>
        /// Number of polygon edges; row nVertici of Vertici must repeat row 0 for the area and
        /// centroid sums to close.
        /// </summary>
        public int nVertici;
        private double Psm;

        /// <summary>
        /// Warnings are cleared by init() on each Calculate; log entries are kept only while
        /// bLogActive is true.
        /// </summary>
        public List<string> warnings;
        public List<string> log;
        public bool bLogActive = true;
        /// <summary>
        /// AddLog(msg, flag) reads logFlags[flag - 1], so flags are 1-based and the default array
        /// covers flag 1 only.
        /// </summary>
        public bool[] logFlags = new bool[]{true};

		#endregion Private

		#region Public

		/// <summary>
		/// Delegates to init(bool), which is public and can be called again to drop all lists and
		/// combinations.
		/// </summary>
		public Muro(bool bLog)
		{
			init(bLog);
		}
		/// <summary>
		/// Builds empty lists and default soil data; any earlier layers, loads, rebars, piles and
		/// combinations are discarded.
		/// </summary>
		public void init(bool bLog)
		{
            Strati = new List<StratoTerreno>();
			Carichi = new List<Carico>();
			Ferri = new List<Ferro>();
			Pali = new List<Palo>();

            // Default upstream and foundation soil, set through the same setters a caller would
            // use.
            setTerrenoMonte(1.8, 30, 0, 0, 0);
            setTerrenoFondazione(1.8, 30, 0);

			CombinazioniMuro = new List<CombinazioneMuro>();

			Inviluppo = new CombinazioneMuro();
			Inviluppo.Nome = "Inviluppo";

            // Result lists start empty here and are otherwise only read when combinations are
            // saved.
            ParamentoResZ = new List<MensolaRes>();
            FondazioneMonteResX = new List<MensolaRes>();
            FondazioneValleResX = new List<MensolaRes>();
            MarciapiedeResX = new List<MensolaRes>();
			Strisce = new List<Striscia>();
            warnings = new List<string>();
            log = new List<string>();
            bLogActive = bLog;

			// Empty-named parameter sets: init() then falls back to the default of each get call
			// (for example ps 25 and fyk 380) until real values are loaded.
			Cls = new ParametersList("");
			Acciaio = new ParametersList("");
		}
		#region Errori e Warning
		/// <summary>
		/// Uses the enum member name as the message.
		/// </summary>
		private void SetError(Err errCode)
		{
			SetError(errCode.ToString());
		}
		/// <summary>
		/// Always throws, so a caller never continues past SetError.
		/// </summary>
		private void SetError(string msg)
		{

			throw new Exception(msg);
		}
		/// <summary>
		/// Non-fatal notes; they survive only until the next init().
		/// </summary>
		private void AddWarning(string msg)
		{

			warnings.Add(msg);
		}
		/// <summary>
		/// Silently drops the message when logging is off.
		/// </summary>
		private void AddLog(string msg)
		{
			if (bLogActive) log.Add(msg);
		}
		private void AddLog(string msg, int flag)
		{
			if (bLogActive && logFlags[flag-1]) log.Add(msg);
		}
		/// <summary>
		/// Writes nothing when logging is off; otherwise File.WriteAllLines creates or overwrites
		/// the file.
		/// </summary>
		public void SaveLog(string filename)
		{
			if (bLogActive) System.IO.File.WriteAllLines(filename, log.ToArray());
		}
		/// <summary>
		/// Returns a fresh array copy, so later log entries do not show up in it.
		/// </summary>
		public string[] getLog()
		{
			return log.ToArray();
		}
		#endregion
		#region METODI PUBBLICI

		/// <summary>
		/// Copies the stem and both foundation results into the combination; sidewalk results only
		/// when the wall has one (bMarc).
		/// </summary>
		public void SalvaDatiStrutturali(CombinazioneMuro c)
		{
			SalvaStrutturaAMensola(c, c.ParamentoResZ, ParamentoResZ);
            SalvaStrutturaAMensola(c, c.FondazioneMonteResX, FondazioneMonteResX);
            SalvaStrutturaAMensola(c, c.FondazioneValleResX, FondazioneValleResX);
            if (bMarc)
                SalvaMarciapiedeRes(c);
		}

		/// <summary>
		/// Runs the whole analysis: material setup, geometry, every combination in order, then the
		/// envelope.
		/// </summary>
		public void Calculate()
		{
            AddLog("->Calculate()");

            // With a sloping terrain flag, the first layer gets ystar = Lm * tan(eps); for Lm = 2
            // and eps = 20° that is 2 * 0.364 ≈ 0.73.
            if (eps_terreno != 0 && (FlagFeps == true))
            {
                strato = Strati[0];
                strato.ystar = Lm * Math.Tan(eps_terreno * Math.PI / 180.0);
            }

            // Re-reads materials and clears warnings before every run, so warnings describe only
            // the latest Calculate.
            init();
            // With free geometry the caller's polygon is kept as is.
            if (!bFreeGeometry)
                CalcolaGeometria();

            // Rebar geometry is only built for Tipo 0.
            if (Tipo == 0) 
                CalcolaGeometriaFerri();

            AddLog("##### CALCOLA LE SINGOLE COMBINAZIONI");

            // Each pass sets combMuro first, because the next calls read it instead of taking it
            // as an argument.
            for (int i = 1; i <= CombinazioniMuro.Count; i++)
            {
                combMuro = CombinazioniMuro[i - 1];
                ImpostaDatiCombinazione();
                EseguiCalcolo();

                // Saving must follow EseguiCalcolo, since it stores what that call left in the
                // fields.
                SalvaDatiCombinazioni(combMuro);

                // Structural results are stored only for combinations that ask for a structural
                // check, global stability only for the stabilità_globale type.
                if (combMuro.IsVerificaStrutturale())
                    SalvaDatiStrutturali(combMuro);
                if (combMuro.verifica == TipoVerifica.stabilità_globale)
                    SalvaStabilitaGlobale(combMuro);
            }

            AddLog("##### CALCOLA INVILUPPO");
            // Reset first so results of an earlier Calculate do not leak into the envelope.
            Inviluppo.Reset();

            foreach (CombinazioneMuro c in CombinazioniMuro)
                Inviluppo.CheckInviluppo(c);

            AddLog("<-Calculate()");
        }

        /// <summary>
        /// Sweeps one input over a range, recalculating the wall at each value and returning
        /// (input, output) points taken from combination cmb_out.
        /// </summary>
        public point2D[] Analysis(string var_in, double value_ini, double value_end, double step, string cmb_out, string var_out)
        {
            List<point2D> res = new List<point2D>();

            // Bounds and step are rounded to two decimals, so the step must stay positive after
            // rounding for the loop to advance; for 3 to 4 with step 0.5 the points are 3, 3.5 and
            // 4.
            for (double val_in = Math.Round(value_ini, 2); val_in <= Math.Round(value_end, 2); val_in += Math.Round(step, 2))
            {
                // Only "H" changes the model, through setGeometriaParamento with the current top
                // width and face slopes; any other var_in repeats the same calculation.
                if (var_in == "H")
                    setGeometriaParamento(val_in, Lsommita, Inclv, Inclm);

                Calculate();
                ParametersList resCalcCombinazione = getParametersCombinazione(cmb_out);
                // 0 is the fallback passed to get for the requested result.
                double valore = resCalcCombinazione.get(var_out, 0);
                res.Add(new point2D(val_in, valore));
            }
            return res.ToArray();
        }


        #endregion
        /// <summary>
        /// Copies material values into the shared sezStructCA settings; it runs at the start of
        /// every Calculate, so edits to Cls or Acciaio take effect on the next run.
        /// </summary>
        public void init()
		{
            AddLog("->init()");
            // RESET DELLA LISTA DI WARNING
            warnings.Clear();

            // MATERIALI CALCESTRUZZO
            AddLog("Assegna materiale cls");
            matRck = Cls.Nome;

            // Default ps 25 gives Ga = Gcls = 2.5.
            Ga = Gcls = Cls.get("ps", 25) / 10;
			sigmacamm = Cls.get("sigma_amm_c", 85);
            sezStructCA.fck = Cls.get("fck",24.9);
            // Design strength is the characteristic value over the concrete factor FRcSLU_c.
            sezStructCA.fcd = sezStructCA.fck / FRcSLU_c;

			// MATERIALI ACCIAIO
			AddLog("Assegna materiale acciaio");
            matFeB = Acciaio.Nome;
            sigmafamm = Acciaio.get("sigma_amm_f", 2200);
            sezStructCA.fyk = Acciaio.get("fyk", 380);
            // Design yield is fyk over FRcSLU_f.
            sezStructCA.fyd = sezStructCA.fyk / FRcSLU_f;

            AddLog("Imposta parametri per il modulo verifiche");
            sezStructCA.Cls = Cls;
            sezStructCA.Acciaio = Acciaio;
            // Both cover values take the same FCopr.
            sezStructCA.copriferro = FCopr;
            sezStructCA.copriferro2 = FCopr;
            AddLog("<-init()");
		}
		/// <summary>
		/// Computes the stem's bending moment, shear and axial force at depth z below the top,
		/// splitting the stem slice into a rectangle and two face triangles and leaving the results
		/// in FM, FT and FN.
		/// </summary>
		private void CalcolaSollecitazioni(double z)
		{
            AddLog("CalcolaSollecitazioni(z="+z.ToString("0.##")+")");


            double FA; //temp
			double FB;
			double FC;
			double FD;
			double FE;
			double FF;
			double FL1;
			double FL2;
			double FL3;
			double FT2;
			double FM2;
			double FLst;
			double FBraccio;
			double verificaG;

			// Rectangle of top width Lsommita and height z; FB is its centroid measured from the
			// front face at depth z.
			FA = Lsommita * z;
			// Lever arm of the rectangle: half the top width plus the front-face offset z *
			// tan(Inclv).
			FB = Lsommita / 2 + z * Math.Tan(Inclv * Math.PI / 180);
			FC = z * Math.Tan(Inclv * Math.PI / 180) * z / 2;
			FD = 2.0 / 3.0 * z * Math.Tan(Inclv * Math.PI / 180);
			// FC and FE are the triangles added by the front (Inclv) and back (Inclm) slopes; FD
			// and FF are their centroid arms from the same front edge.
			FE = z * Math.Tan(Inclm * Math.PI / 180) * z / 2;
			FF = z * Math.Tan(Inclv * Math.PI / 180) + Lsommita + 1.0 / 3.0 * z * Math.Tan(Inclm * Math.PI / 180);

			// Areas times unit weight give the weight of each piece per unit wall length.
			FL1 = FA * Ga;
			FL2 = FC * Ga;
			FL3 = FE * Ga;
			FT2 = FL1 + FL2 + FL3;
			FM2 = FL1 * FB + FL2 * FD + FL3 * FF;
			// Moment of SpintaG's horizontal component, projected by cos(Inclm), about its lever
			// y; it shifts the resultant position below.
			verificaG = SpintaG._H() * Math.Cos(Inclm * Math.PI / 180) * SpintaG.y;

			// At z = 0 the weight is zero, so the position is set to 0 instead of dividing by
			// zero.
			if (FT2 > 0)
				FLst = (FM2 - verificaG) / FT2;
			else
				FLst = 0;

			// Eccentricity of the resultant from the section midpoint: half the section width
			// minus FLst. Example with Lsommita 0.3, z 2, no slopes, Ga 2.5 and no SpintaG: FT2
			// 1.5, FM2 0.225, FLst 0.15, FBraccio 0, so self weight adds no moment.
			FBraccio = (Lsommita + z * Math.Tan(Inclv * Math.PI / 180) + z * Math.Tan(Inclm * Math.PI / 180)) / 2 - FLst;

			// Top moment, horizontal top force times depth and eccentric self weight all enter
			// with a negative sign; FT and FN follow the same convention.
			FM = -Mo - Fo * z - FT2 * FBraccio;
			FT = -Fo - SpintaG._H() * Math.Cos(Inclm * Math.PI / 180);
			FN = Fvert + FT2 + InerVPm;
            AddLog("FM="+FM.ToString("0.####")+" FT="+FT.ToString("0.####")+" FN="+FN.ToString("0.####"));
		}

		/// <summary>
		/// Returns the distance between the back-face line (set 1) and the base line (set 2)
		/// measured along the vertical x = value; sets 1 and 2 must already be set by a vertex
		/// builder.
		/// </summary>
		private double CalcolaD(double x)
		{
			double FLux = 0, FLuy = 0;
			double FLdx = 0, FLdy = 0;
			double FD1f = 0;


			// The triple (1, 0, -x) is the vertical line through x; it overwrites the unnumbered
			// coefficients on every call.
			coeff_a = 1.0;
			coeff_b = 0.0;
			coeff_c = -x;

			IntersecaRette(coeff_a, coeff_b, coeff_c, coeff_a1, coeff_b1, coeff_c1, ref FLux, ref FLuy);
			IntersecaRette(coeff_a, coeff_b, coeff_c, coeff_a2, coeff_b2, coeff_c2, ref FLdx, ref FLdy);

			FD1f = Math.Sqrt(Math.Pow((FLux - FLdx), 2.0) + Math.Pow((FLuy - FLdy), 2.0));
			return FD1f;
		}


		/// <summary>
		/// Bisects [x1, x2] for the x where CalcolaD(x) equals Hintm, i.e. where the back face
		/// stands Hintm above the base line.
		/// </summary>
		private double BisezioneVertice(double x1, double x2)
		{
			int i,
				FIterMax = 200;
			double FTetamt, FTetamt0, FPasso, FLungC, FDiff;
			// Tolerance in percent, as FDiff is scaled by 100.
			double FEps = 0.001;
			FLungC = CalcolaD(x1) - Hintm;
			double FLungV = CalcolaD(x2) - Hintm;

			// Without a sign change between the ends (including an end that is exactly on target)
			// no root is bracketed and 0 is returned.
			if (FLungC * FLungV < 0)
			{
				double FAmp = x1;
				double FExt = x2;

				FPasso = (FAmp + FExt) / 2.0;

				// Runs at most 201 passes (i from 0 to 200).
				for (i = 0; i <= FIterMax; i++)
				{
					FLungC = CalcolaD(FAmp) - Hintm;
					FLungV = CalcolaD(FPasso) - Hintm;

					// A negative product means the root lies between FAmp and the midpoint, so the
					// upper end moves in; otherwise the lower end moves up.
					FTetamt = FLungC * FLungV;

					// Landing exactly on the target stops the search.
					if (FTetamt == 0)
					{
						break;
					}

					if (FTetamt < 0)
						FExt = FPasso;
					else if (FTetamt > 0)
						FAmp = FPasso;
					// Next midpoint; a zero midpoint would make the relative change below divide
					// by zero, so it stops instead.
					FTetamt0 = (FAmp + FExt) / 2.0;
					if (FTetamt0 == 0)
					{
						break;
					}

					// Relative change between consecutive midpoints in percent; e.g. midpoints 2.0
					// and 2.00001 differ by 0.0005 %, below 0.001, so the search stops.
					FDiff = Math.Abs((FTetamt0 - FPasso) / FTetamt0) * 100;

					if (FDiff < FEps)
					{
						break;
					}

					else
						FPasso = FTetamt0;
				}

				// The result is the midpoint of the final bracket.
				return (FAmp + FExt) / 2.0;
			}

			else
				return 0;
		}

		/// <summary>
		/// Fills Vertici with the cantilever wall outline, traversed from the toe base up the front
		/// face, across the top, down the back face and along the heel, closing at vertex 0.
		/// </summary>
		public void creaVerticiMuroAMensola()
		{
			// Eight edges; row 8 repeats vertex 0.
			nVertici = 8;
			// PUNTO 0 = Piede punta mensola
			Vertici[0, 0] = 0;
			Vertici[0, 1] = 0;
			// PUNTO 1 = altezza paramento esterno
			Vertici[1, 0] = Vertici[0, 0];
			Vertici[1, 1] = Hestv;
			// PUNTO 2 = Piede paramento interno
			Vertici[2, 0] = Lv;
			// The toe top drops by Lv * tan(Alfa) so it follows the sloped base.
			Vertici[2, 1] = (Hintv - Lv * Math.Tan(Alfa * Math.PI / 180));
			// PUNTO 3 = sommità paramento interno
			Vertici[3, 0] = Lv + Hpar * Math.Tan(Inclv * Math.PI / 180);
			Vertici[3, 1] = Hpar + Vertici[2, 1];
			// PUNTO 4 = sommità paramento esterno
			Vertici[4, 0] = Vertici[3, 0] + Lsommita;
			Vertici[4, 1] = Vertici[3, 1];

			// A sloped back face needs the bisection to find where its foot sits Hintm above the
			// base.
			if (Inclm != 0)
			{
				//La funzione della retta del paramento esterno è:
				double FL1x = 0, FL1y = 0, FL2x = 0, FL2y = 0;

				// Set 1: back-face line through vertex 4 with slope tan(Inclm); substituting
				// vertex 4 into it gives zero.
				coeff_a1 = 1;
				coeff_b1 = Math.Tan(Inclm * Math.PI / 180);
				coeff_c1 = -(Vertici[4, 0] + Vertici[4, 1] * Math.Tan(Inclm * Math.PI / 180));
				// Set 2: the base line y = -x * tan(Alfa), matching the base heights of vertices 6
				// and 7.
				coeff_a2 = Math.Tan(Alfa * Math.PI / 180);
				coeff_b2 = 1;
				coeff_c2 = 0;
				coeff_a = 1;
				coeff_b = 0;
				coeff_c = -Vertici[4, 0];
				// FL1x is the base point straight under vertex 4, FL2x the point where the
				// back-face line meets the base; they bracket the bisection.
				IntersecaRette(coeff_a, coeff_b, coeff_c, coeff_a2, coeff_b2, coeff_c2, ref FL1x, ref FL1y); //Retta esterna
				IntersecaRette(coeff_a1, coeff_b1, coeff_c1, coeff_a2, coeff_b2, coeff_c2, ref FL2x, ref FL2y);//Retta interna

				//PUNTO 5 = piede paramento esterno
				Vertici[5, 0] = this.BisezioneVertice(FL1x, FL2x);
				// Back-face height recovered from the horizontal run and the slope.
				HParamInt = (Vertici[5, 0] - Vertici[4, 0]) / Math.Tan(Inclm * Math.PI / 180);
			}
			else
			{
				// Vertical back face: it goes down to Hintm above the base at x4; e.g. y4 = 5, x4
				// = 1, Alfa = 0, Hintm = 0.5 gives HParamInt 4.5 and vertex 5 at height 0.5.
				Vertici[5, 0] = Vertici[4, 0];
				HParamInt = Vertici[4, 1] + Vertici[5, 0] * Math.Tan(Alfa * Math.PI / 180) - Hintm;
			}

			//PUNTO 5 = piede paramento esterno
			Vertici[5, 1] = Vertici[4, 1] - HParamInt;

			// Base length to the heel end: top-back x plus back-face run plus heel length Lm,
			// which equals vertex 5's x plus Lm.
			Lfond = (Lv + Hpar * Math.Tan(Inclv * Math.PI / 180) + Lsommita + HParamInt * Math.Tan(Inclm * Math.PI / 180)) + Lm;
			// PUNTO 6 = spigolo mensola fondazione lato monte       
			Vertici[6, 0] = Vertici[5, 0] + Lm;
			// Heel top sits Hestm above the sloped base at that x.
			Vertici[6, 1] = Vertici[0, 1] + Hestm - Lfond * Math.Tan(Alfa * Math.PI / 180);
			// PUNTO 7 = spigolo mensola fondazione lato valle       
			Vertici[7, 0] = Vertici[6, 0];
			Vertici[7, 1] = Vertici[0, 1] - Lfond * Math.Tan(Alfa * Math.PI / 180);
			//ripeto punto 0
			Vertici[8, 0] = 0;
			Vertici[8, 1] = 0;

			vp1 = 4;
			vp2 = 7;
		}

		/// <summary>
		/// Computes the toe area FAmensV and the heel area FAmensM from two temporary outlines; it
		/// reads Vertici rows 5 to 7, so it must follow a vertex builder.
		/// </summary>
		public void creaVerticiMensole()
		{
			int i;
			// Four edges per outline, each closed by repeating its first point in row 4.
			int n = 4;

			VerticiMensola[0, 0] = 0;
			VerticiMensola[0, 1] = 0;
			VerticiMensola[1, 0] = VerticiMensola[0, 0];
			VerticiMensola[1, 1] = Hestv;
			VerticiMensola[2, 0] = Lv;
			// Toe top height at x = Lv, lowered by Hintv * tan(Alfa).
			VerticiMensola[2, 1] = Hintv - Hintv * Math.Tan(Alfa * Math.PI / 180);
			VerticiMensola[3, 0] = VerticiMensola[2, 0];
			VerticiMensola[3, 1] = VerticiMensola[2, 1]-Hintv;
			VerticiMensola[4, 0] = 0;
			VerticiMensola[4, 1] = 0;

			// Trapezoid (shoelace) sum; for the toe it reduces to Lv * (Hestv + Hintv) / 2, e.g.
			// Lv 1, Hestv 0.4, Hintv 0.6 gives 0.5.
			FAmensV = 0;
			for (i = 0; i < n; i++)
				FAmensV += ((VerticiMensola[i, 1] + VerticiMensola[i + 1, 1]) * (VerticiMensola[i + 1, 0] - VerticiMensola[i, 0])) / 2.0;

			n = 4;
			// Heel outline: from Hintm below vertex 5 up to vertex 5, across to the heel top and
			// down to the heel base.
			VerticiMensola[0, 0] = Vertici[5, 0];
			VerticiMensola[0, 1] = Vertici[5, 1] - Hintm;
			VerticiMensola[1, 0] = Vertici[5, 0];
			VerticiMensola[1, 1] = Vertici[5, 1];
			VerticiMensola[2, 0] = Vertici[6, 0];
			VerticiMensola[2, 1] = Vertici[6, 1];
			VerticiMensola[3, 0] = Vertici[7, 0];
			VerticiMensola[3, 1] = Vertici[7, 1];
			VerticiMensola[4, 0] = Vertici[5, 0];
			VerticiMensola[4, 1] = Vertici[5, 1] - Hintm;

			// Same traversal direction as the toe, so this area also comes out positive.
			FAmensM = 0;

			for (i = 0; i < n; i++)
			{
				FAmensM += ((VerticiMensola[i, 1] + VerticiMensola[i + 1, 1]) * (VerticiMensola[i + 1, 0] - VerticiMensola[i, 0])) / 2.0;
			}
		}

		/// <summary>
		/// Fills Vertici for a gravity wall: the plain outline matches the cantilever one, while
		/// bGradone switches to a ten-edge outline with a step of width SGradone and height
		/// HGradone behind the stem.
		/// </summary>
		public void creaVerticiMuroAGravità()
		{
			// Without the step the base line used for the back-face intersection is horizontal
			// (set 2 is y = 0).
			if (!bGradone)
			{
				nVertici = 8;
				// PUNTO 0 = Piede punta mensola
				Vertici[0, 0] = 0;
				Vertici[0, 1] = 0;
				// PUNTO 1 = altezza paramento esterno
				Vertici[1, 0] = Vertici[0, 0];
				Vertici[1, 1] = Hestv;
				// PUNTO 2 = Piede paramento interno
				Vertici[2, 0] = Lv;
				// Unlike the cantilever outline, vertex 2 is not lowered by the base slope.
				Vertici[2, 1] = Hintv;
				// PUNTO 3 = sommità paramento interno
				Vertici[3, 0] = Lv + Hpar * Math.Tan(Inclv * Math.PI / 180);
				Vertici[3, 1] = Hpar + Vertici[2, 1];
				// PUNTO 4 = sommità paramento esterno
				Vertici[4, 0] = Vertici[3, 0] + Lsommita;
				Vertici[4, 1] = Vertici[3, 1];

				if (Inclm != 0)
				{
					//La funzione della retta del paramento esterno è:
					double FL1x = 0, FL1y = 0, FL2x = 0, FL2y = 0;

					// Set 1 again passes through vertex 4 with slope tan(Inclm).
					coeff_a1 = 1;
					coeff_b1 = Math.Tan(Inclm * Math.PI / 180);
					coeff_c1 = -(Vertici[4, 0] + Vertici[4, 1] * Math.Tan(Inclm * Math.PI / 180));
					coeff_a2 = 0;
					coeff_b2 = 1;
					coeff_c2 = 0;
					coeff_a = 1;
					coeff_b = 0;
					coeff_c = -Vertici[4, 0];
					IntersecaRette(coeff_a, coeff_b, coeff_c, coeff_a2, coeff_b2, coeff_c2, ref FL1x, ref FL1y); // retta esterna
					IntersecaRette(coeff_a1, coeff_b1, coeff_c1, coeff_a2, coeff_b2, coeff_c2, ref FL2x, ref FL2y);// retta interna

					//PUNTO 5 = piede paramento esterno
					Vertici[5, 0] = this.BisezioneVertice(FL1x, FL2x);
					// Back-face height from the bisected foot, as for the cantilever wall.
					HParamInt = (Vertici[5, 0] - Vertici[4, 0]) / Math.Tan(Inclm * Math.PI / 180);
				}
				else
				{
					Vertici[5, 0] = Vertici[4, 0];
					// Vertical back face ending Hintm above the sloped base at x4.
					HParamInt = Vertici[4, 1] + Vertici[5, 0] * Math.Tan(Alfa * Math.PI / 180) - Hintm;
				}

				//PUNTO 5 = piede paramento esterno
				Vertici[5, 1] = Vertici[4, 1] - HParamInt;
				// Base length to the heel end, as for the cantilever wall.
				Lfond = (Lv + Hpar * Math.Tan(Inclv * Math.PI / 180) + Lsommita + HParamInt * Math.Tan(Inclm * Math.PI / 180)) + Lm;
				// PUNTO 6 = spigolo mensola fondazione lato monte       
				Vertici[6, 0] = Vertici[5, 0] + Lm;
				Vertici[6, 1] = Vertici[0, 1] + Hestm - Lfond * Math.Tan(Alfa * Math.PI / 180);
				// PUNTO 7 = spigolo mensola fondazione lato valle       
				Vertici[7, 0] = Vertici[6, 0];
				Vertici[7, 1] = Vertici[0, 1] - Lfond * Math.Tan(Alfa * Math.PI / 180);
				//ripeto punto 0
				Vertici[8, 0] = 0;
				Vertici[8, 1] = 0;

				// Same vertex indices as the cantilever outline.
				vp1 = 4;
				vp2 = 7;
			}
			else //GRADONE
			{

				// Ten edges; row 10 repeats vertex 0.
				nVertici = 10;
				// PUNTO 0 = Piede punta mensola
				Vertici[0, 0] = 0;
				Vertici[0, 1] = 0;
				// PUNTO 1 = altezza paramento esterno
				Vertici[1, 0] = Vertici[0, 0];
				Vertici[1, 1] = Hestv;
				// PUNTO 2 = Piede paramento interno
				Vertici[2, 0] = Lv;
				Vertici[2, 1] = Hintv;
				// PUNTO 3 = sommità paramento interno
				Vertici[3, 0] = Lv + Hpar * Math.Tan(Inclv * Math.PI / 180);
				Vertici[3, 1] = Hpar + Vertici[2, 1];
				// PUNTO 4 = sommità paramento esterno
				Vertici[4, 0] = Vertici[3, 0] + Lsommita;
				Vertici[4, 1] = Vertici[3, 1];

				Vertici[5, 0] = Vertici[4, 0];
				// In the stepped outline the back face is taken as vertical at x4 and ends at
				// height Hintm.
				HParamInt = Vertici[4, 1] - Hintm;
				//PUNTO 5 = piede paramento esterno
				Vertici[5, 1] = Vertici[4, 1] - HParamInt;
				Lfond = (Lv + Hpar * Math.Tan(Inclv * Math.PI / 180) + Lsommita + HParamInt * Math.Tan(Inclm * Math.PI / 180)) + Lm;
				// punto a quota del fondazione
				Vertici[6, 0] = Vertici[5, 0] + SGradone;
				// Vertex 6 is SGradone past vertex 5 at the same height; vertex 7 drops HGradone
				// below it.
				Vertici[6, 1] = Vertici[5, 1];
				// punto a fine gradone
				Vertici[7, 0] = Vertici[6, 0];
				Vertici[7, 1] = Vertici[6, 1] - HGradone;
				// PUNTO 6 = spigolo mensola fondazione lato monte
				Vertici[8, 0] = Vertici[5, 0] + Lm;
				// Vertex 8 is Lm past vertex 5 at height Hestm; vertex 9 returns to the step's x
				// at base level.
				Vertici[8, 1] = Vertici[0, 1] + Hestm;
				// PUNTO 7 = spigolo mensola fondazione lato valle
				Vertici[9, 0] = Vertici[6, 0];
				Vertici[9, 1] = Vertici[0, 1];
				//ripeto punto 0
				Vertici[10, 0] = 0;
				Vertici[10, 1] = 0;

				// Vertex index 9 here, 7 in the plain outline.
				vp1 = 4;
				vp2 = 9;
			}
		}

		/// <summary>
		/// Builds the four sidewalk corners from stem vertex 3: MarcL outward at the same height,
		/// MarcHest deep at the outer end and MarcHint deep at the stem; Vertici must be filled
		/// first.
		/// </summary>
		public void creaVerticiMarciapiede()
		{
			Marciapiede[3, 0] = Vertici[3, 0];
			Marciapiede[3, 1] = Vertici[3, 1];
			Marciapiede[2, 0] = Vertici[3, 0] - MarcL;
			Marciapiede[2, 1] = Vertici[3, 1];
			Marciapiede[1, 0] = Marciapiede[2, 0];
			Marciapiede[1, 1] = Marciapiede[2, 1] - MarcHest;
			// The inner bottom corner follows the front slope Inclv over the depth MarcHint.
			Marciapiede[0, 0] = Marciapiede[3, 0] - MarcHint * Math.Tan(Inclv * 3.14159 / 180);
			Marciapiede[0, 1] = Marciapiede[3, 1] - MarcHint;
		}

		/// <summary>
		/// Splits the sidewalk into a rectangle and two triangles, weighs each with Ga and combines
		/// their centroids into Gmarc, Xmarc and Ymarc; creaVerticiMarciapiede must run first.
		/// </summary>
		public void calcParametriMarciapiede()
		{
			#region Parametri Marciapiede

			// Peso

			Gmarc1 = (Marciapiede[0, 0] - Marciapiede[2, 0]) * MarcHest * 1.0 * Ga;
			// The x centroids are offsets taken from widths rather than absolute abscissae.
			xmg1 = (Marciapiede[0, 0] - Marciapiede[2, 0]) / 2.0;
			ymg1 = Marciapiede[2, 1] - MarcHest / 2.0;

			// Triangle between the lower outer corner and the inner bottom corner.
			Gmarc2 = (Marciapiede[0, 0] - Marciapiede[1, 0]) * System.Math.Abs(Marciapiede[0, 1] - Marciapiede[1, 1]) / 2.0 * 1.0 * Ga;
			xmg2 = (Marciapiede[0, 0] - Marciapiede[1, 0]) * 2.0 / 3.0;
			ymg2 = Marciapiede[0, 1] + (Marciapiede[1, 1] - Marciapiede[0, 1]) * 2.0 / 3.0;

			// Triangle against the stem, of height MarcHint.
			Gmarc3 = (Vertici[3, 0] - Marciapiede[0, 0]) * MarcHint / 2.0 * 1.0 * Ga;
			xmg3 = (Vertici[3, 0] - Marciapiede[0, 0]) * 2.0 / 3.0;
			ymg3 = Vertici[3, 1] - (Vertici[3, 1] - Marciapiede[0, 1]) * 1.0 / 3.0;

			// If all sizes are zero, Gmarc is zero and the two divisions below yield NaN.
			Gmarc = Gmarc1 + Gmarc2 + Gmarc3;
			Xmarc = (Gmarc1 * xmg1 + Gmarc2 * xmg2 + Gmarc3 * xmg3) / Gmarc;
			Ymarc = (Gmarc1 * ymg1 + Gmarc2 * ymg2 + Gmarc3 * ymg3) / Gmarc;

			#endregion
		}

		/// <summary>
		/// Integrates the closed polygon in Vertici for area Am, centroid Xb, Yb and weight Gm.
		/// </summary>
		public void calcBaricentriEPesi()
		{
			double FAreatot = 0.0;
			Xb = 0.0;
			Yb = 0.0;

			// Walks nVertici edges and reads row i + 1, so the closing row must be present.
			for (int i = 0; i < nVertici; i++)
			{
				// Trapezoid sum for the area; for the unit square (0,0), (0,1), (1,1), (1,0) only
				// the top edge adds 1.
				FAreatot += ((Vertici[i, 1] + Vertici[i + 1, 1]) * (Vertici[i + 1, 0] - Vertici[i, 0])) / 2.0;
				// Edge-wise first moments; for the same square Xb and Yb each sum to 0.5, giving
				// the centroid (0.5, 0.5) after dividing by the area.
				Xb += ((Math.Pow(Vertici[i, 0], 2) + Vertici[i, 0] * Vertici[i + 1, 0] + Math.Pow(Vertici[i + 1, 0], 2))
					* (Vertici[i, 1] - Vertici[i + 1, 1])) / 6.0;
				Yb += (Math.Pow(Vertici[i, 1], 2) + Vertici[i, 1] * Vertici[i + 1, 1] + Math.Pow(Vertici[i + 1, 1], 2))
				   * (Vertici[i + 1, 0] - Vertici[i, 0]) / 6.0;
			}

			Am = FAreatot;

			// A zero area gives NaN or infinity here.
			Xb = Xb / FAreatot;
			Yb = Yb / FAreatot;
			// Weight per unit length as unit weight times area.
			Gm = Ga * Am;
		}

		#endregion

	}
}
