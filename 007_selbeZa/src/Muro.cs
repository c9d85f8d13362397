/*
 * Retaining-wall model: the constructor creates empty lists of soil layers, loads, bars and piles
 * plus default soils, and Calculate drives a run by reading material strengths in init(), calling
 * CalcolaGeometria unless bFreeGeometry is set, then processing every CombinazioneMuro in list
 * order and rebuilding the envelope from them. Geometry lives in the shared Vertici array, which
 * creaVerticiMuroAMensola or creaVerticiMuroAGravità fill and calcBaricentriEPesi reads for area,
 * weight and centroid. The vertex builders, CalcolaD and BisezioneVertice pass line coefficients
 * through the coeff_* fields, so the order of those calls matters. CalcolaSollecitazioni turns top
 * loads and thrust into stem forces at a depth, and AddLog collects messages in memory.
 */
using System;
using System.Collections.Generic;
using DocumentFormat.OpenXml.VariantTypes;
using System.Runtime.Remoting.Messaging;
using System.Runtime.CompilerServices;
using zenlelixParameter;
using tabellaDB;

namespace selbeZa
{
    public partial class Muro
    {
        //Strato
        public List<StratoTerreno> Strati;
        public StratoTerreno StratoFond;
        //Carico
        public List<Carico> Carichi;
        public List<Ferro> Ferri;
        public List<Palo> Pali;
        public int NormaSisma = 1;

        List<MensolaRes> ParamentoResZ;
        List<MensolaRes> FondazioneMonteResX;
        List<MensolaRes> FondazioneValleResX;
        List<MensolaRes> MarciapiedeResX;
        List<Striscia> Strisce;

        /// <summary>
        /// Thrust components kept per wall; of these, only SpintaG is read in the code here, by
        /// CalcolaSollecitazioni, which takes its horizontal part and its lever arm y.
        /// </summary>
        Spinta SpintaT = new Spinta();
        Spinta SpintaC = new Spinta();
        Spinta SpintaQ = new Spinta();
        Spinta SpintaW = new Spinta();
        Spinta SpintaP = new Spinta();
        Spinta SpintaA = new Spinta();
        Spinta SpintaDelta = new Spinta();
        Spinta SpintaDeltas = new Spinta();
        Spinta SpintaS = new Spinta();
        Spinta SpintaG = new Spinta();
        Spinta SpintaN = new Spinta();


        /// <summary>
        /// Combinations run by Calculate in list order; each one's results are saved back into the
        /// same object before the next is processed.
        /// </summary>
        List<CombinazioneMuro> CombinazioniMuro;
        /// <summary>
        /// Rows are vertices as (x, y) in metres. Each edge loop reads row i+1, so the row after
        /// the last vertex must repeat the origin to close the polygon; this leaves room for at
        /// most nine distinct vertices.
        /// </summary>
        public double[,] Vertici = new double[10, 2];
        public double[,] Marciapiede = new double[10, 2];
        public double[,] VerticiMensola = new double[10, 2];
        /// <summary>
        /// Combination being processed inside the Calculate loop, shared with the methods it calls
        /// for that step.
        /// </summary>
        private CombinazioneMuro combMuro;
        /// <summary>
        /// Envelope of all combinations; Calculate resets it and then feeds it every combination
        /// after the per-combination loop ends.
        /// </summary>
        private CombinazioneMuro Inviluppo;
        private StratoTerreno strato;

        double FCopr;
        double FLancor;
        double FDrip;
        double FPassorip;
        double FDleg;
        int FNleg;
        int AmbFess;
        int ArmFess;
        double Wlim;
        double FLun = 10;
        bool IsCalc;
        double FAmensV;
        double FAmensM;
        public double FStot;
        public double Spiw;
        double[] PaloN = new double[100];
        double[] PaloT = new double[100];
        double[] y = new double[100];
        double[] N = new double[100];
        double[] T = new double[100];
        double[] xc = new double[36];
        double[] yc = new double[36];
        double[] eta = new double[36];
        double[] xcerchio = new double[101];
        double[] ycerchio = new double[101];
        double[] xcurva = new double[26];
        double[] ycurva = new double[26];
        public double FSpve;
        public double FSpor;
        double FH;
        double FOrt;
        double FOrq;
        double FOrc;
        double FPiph;
        double FSpavert;
        double FVet;
        double FVeq;
        double FVec;
        double FPipv;
        double FLant;
        double FLanq;
        double FLanc;
        double FLwc;
        double FLans;
        double FLan1;
        double FLaner;
        double FLanerT;
        double FLap;
        double FLsism;
        double FSspitOR;
        double SpaOld;
        double FDelta;
        double FSpaoriz;
        double FSpaOld;
        double FSspitVER;
        double FDeltas;
        double FSFW;
        double FSwc;
        double FLda;
        double FPosSper;
        double FHsper;
        double FAlfa;
        double FPressFond;

        /// <summary>
        /// These four factors start at 1 and are not changed by the code shown here.
        /// </summary>
        double gammaA_Gm = 1;
        double gammaA_Ppt = 1;
        double gammaA_Ppq = 1;
        double gw = 1;
        /// <summary>
        /// Partial safety factors for concrete and steel; init() divides the characteristic
        /// strengths fck and fyk by them to get fcd and fyd.
        /// </summary>
        double FRcSLU_c = 1.5;
        double FRcSLU_f = 1.15;
        public double PercSpip;
        public double Fo;
        public double Mo;
        public double Fvert;
        double FM;
        double FN;
        double FT;
        double FHsez;
        double FAfsup;
        double FAfinf;
        double Fxc;
        double Fsigmac;
        double Fsigmaf;
        double FM1fess;
        double FWk;
        double Ftau;
        double FCr;
        double FCs;
        double Fsigmapietr;
        double FSigmaMaxCls;
        double FSigmaMedCls;
        double FtauCls;
        double FAparCentr;
        double FAparEst;
        double FAparInt;
        double Feccent;
        double AfStPar;
        double SigmaStPar;
        double AfStFond;
        double SigmaStFond;
        double AfStMarc;
        double SigmaStMarc;
        double FVcu;
        double FVsu;
        int VerificaTaglio;
        int Verifica;
        double FAfStPar;
        public double FSnv;
        public double FTaglio;
        public double FPpt;
        public double FTxb;
        public double FTyb;
        public double FPpq;
        double Fcoeff;
        public double Fktt;
        public double Fkrr;
        public double Fkqq;
        double FCrp;
        double FFad;
        double FOmee;
        double FLar2;
        double FHpc;
        double FSovr;
        double FSpip;
        double FTheta;
        double FU;
        double FEcc;
        double FQQ1;
        double FQQ2;
        double FAsseN;
        int FFlagSottofond;
        public double Fqlimite;
        double Fsigmax;

        public double LPali;
        public int nFilePali;
        public double DiamPali;
        public double iPaliX;
        public double iPaliY;
        public int alignPali;
        public double deltaXPali;
        double coeffy;
        double coeffm;
        double coeffn;
        int ifilapalo;
        int MetodoStab = 0;
        int indexCMin = 0;
        public double hmx = 0;
        public double hmy = 0;
        public double hvx = 0;
        public double hvy = 0;
        double SumNum;
        double SumDen;
        double Kstab = 10;
        double deltaXmPali;
        double x2estr;
        double y2estr;
        public double Qfalda;

        public double R;
        double FForizz;
        double FFverticale;
        double FMomento;

        bool bArmTaglioPar;
        bool bArmTaglioFond;
        bool bArmTaglioMarc;

        double StaffePar;
        double StaffeFond;
        double StaffeMarc;
        double passoStaffePar;
        double passoStaffeFond;
        double passoStaffeMarc;
        int NferristPar;
        int NferristFond;
        int NferristMarc;

        double Rd;
        double Ed;
        double coeff_a;
        double coeff_b;
        double coeff_c;
        /// <summary>
        /// Coefficient triples of two lines shared between the vertex builders and CalcolaD; they
        /// must be set before BisezioneVertice is called, because CalcolaD reads them on every
        /// evaluation.
        /// </summary>
        double coeff_a1;
        double coeff_b1;
        double coeff_c1;
        double coeff_a2;
        double coeff_b2;
        double coeff_c2;

        public int VerificheMetodo;

        public int Zona;
        public int Suolo;
        public double Hpar;
        public double Base;
        public int Tipo;
        public bool bFreeGeometry;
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

        /// <summary>
        /// Backfill slope angle in degrees; when non-zero and FlagFeps is true, Calculate derives
        /// the first layer's ystar from it over the heel length Lm.
        /// </summary>
        public double eps_terreno; // [°]
        public bool bGradone;
        public double HGradone;
        public double SGradone;

        public double hw;
        double Fs;
        double HPiede;
        double HParamInt;
        double Lfond;
        double Lbase;
        int vp1, vp2;

        double Hmuro;
        double Hparz;
        double Hsper;
        double Bsper;
        double Hmax;

        double Qsisma; // [daN/ml]
        double FOrw;
        double FLanw;
        double Fhw_True;
        double FPress;
        public double ka;
        public double ksisma;
        public double FMrib;
        public double FMstab;
        double qlimite;
        public double Spa;
        public double Lstat;
        double Spaoriz;
        double Spavert;
        public double FSspit;
        double Lsism;
        double SspitOR;
        double SspitVER;

        public double Spit;
        public double Ort;
        public double Vet;
        public double Lant;
        public double Spiq;
        public double Orq;
        public double Veq;
        public double Laqq;
        public double Lanq;
        double SpiqUnif;
        double SpiqLin;
        double SpiqConc;
        double VeqUnif;
        double VeqLin;
        double VeqConc;
        double OrqUnif;
        double OrqLin;
        double OrqConc;
        double LaqqUnif;
        double LaqqLin;
        double LaqqConc;
        double PressAcqua;
        double SIner;
        double Laner;
        double SInerT;
        double LanerT;
        double Spip;
        double Piph;
        double Pipv;
        double Lap;
        double InerVPm;
        double InerVPt;
        double InerziaVM;
        double InerziaVTer;
        double FSIner;
        double FSInerT;

        double Spic;
        double Orc;
        double Vec;
        double Lanc;

        double Swc;
        double Lwc;

        double Deltas;
        double Lans;
        double SFW;

        public double[] CoeffGammaComb;
        public double Kh;
        public double Kv;
        private double hw_True;
        //Inerzia per spingersi parametro pietrame
        double AltezzaC;
        double SpNeg;
        double SpNegOr;
        double SpNegV;
        double LNeg;
        public bool FlagFeps;
        public bool FlagHwCoes;
        public bool FlagCoes;
        public bool FlagFalda;
        double Delta;
        double Lan1;
        int condizioneSL;
        public double Ag;
        public double FattR;
        public double FattS;
        public double CoeffTopogr;

        //Verifiche strutturali
        double FNu;
        double FMu;
        double FTu;
        double FKpf;
        double FKt;
        double FKtens;
        double FKfess;

        //MARCIAPIEDE
        private double MarcHest;
        private double MarcHint;
        private double MarcL;
        private double MarcQ;
        private double MarcFo;
        private double MarcFv;
        private double MarcM;

        double Gmarc;
        double Xmarc;
        double Ymarc;
        double Gmarc1;
        double Gmarc2;
        double Gmarc3;
        double xmg1;
        double ymg1;
        double xmg2;
        double ymg2;
        double xmg3;
        double ymg3;


        //Calcolo Baricentri
        double FXXb;
        double FYYb;

        //Log
        public bool bLogActive = true;
        /// <summary>
        /// Per-category switches for AddLog(msg, flag), indexed from 1; with this one-element array
        /// only flag 1 is in range.
        /// </summary>
        public bool[] logFlags = { true };
        public List<string> warnings;
        public List<string> log;

        double PressInerzia;

        public ParametersList Cls;
        public ParametersList Acciaio;
        public ParametersList Pietrame;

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

        //AREE/////////////////////////////////////////////
        /// <summary>
        /// [m^2] Area della sezione di calcolo del muro 
        /// </summary>
        private double La;
        /// <summary>
        /// [m^2] Area delle mensole del muro
        /// </summary>
        private double Am;
        /// <summary>
        /// [N/m] Peso per unità di area del muro
        /// </summary>
        public double Gm;
        /// <summary>
        /// Unit weight used for all self-weights; init() sets it from the concrete "ps" value
        /// divided by 10 (the default 25 gives 2.5).
        /// </summary>
        private double Ga;

        private double Xb;
        private double Yb;

        /// <summary>
        /// N° di vertici che descrivono il poligono formato dalla sezione del muro 
        /// </summary>
        public int nVertici;

        private double Psm;
        /////////////////////////////////////////////

        #region Call centrale
        public Muro(bool bLog)
        {
            // Builds the lists and default soils before anything else, so Calculate can run on a
            // fresh object.
            init(bLog);
        }
        public void init(bool bLog)
        {
            Strati = new List<StratoTerreno>();
            Carichi = new List<Carico>();
            Ferri = new List<Ferro>();
            Pali = new List<Palo>();
            // Default uphill and foundation soils are installed here, so Strati is filled before
            // any user data is set.
            setTerrenoMonte(1.8, 30, 0, 0, 0);
            setTerrenoFondazione(1.8, 30, 0);
            /////
            CombinazioniMuro = new List<CombinazioneMuro>();
            Inviluppo = new CombinazioneMuro();
            Inviluppo.Nome = "Inviluppo";
            ///////
            ParamentoResZ = new List<MensolaRes>();
            FondazioneMonteResX = new List<MensolaRes>();
            FondazioneValleResX = new List<MensolaRes>();
            MarciapiedeResX = new List<MensolaRes>();
            Strisce = new List<Striscia>();
            warnings = new List<string>();
            log = new List<string>();
            ///
            /////
            Cls = new ParametersList("");
            Acciaio = new ParametersList("");
            bLogActive = bLog;
        }
        private void SetError(Err errCode)
        {
            // Turns the error code's name into the message of the thrown exception.
            SetError(errCode.ToString());
        }
        private void SetError(String msg)
        {
            // Every error is fatal: it throws instead of being stored, so callers see it as an
            // exception from Calculate or the geometry methods.
            throw new Exception(msg);
        }
        private void AddWarning(String msg)
        {
            warnings.Add(msg);
        }
        private void AddLog(String msg)
        {
            if (bLogActive) log.Add(msg);
        }
        private void AddLog(String msg, int flag)
        {
            // Logs only if logging is on and the 1-based flag's switch in logFlags is true; a flag
            // outside the array throws.
            if (bLogActive && logFlags[flag - 1] == true) log.Add(msg);
        }
        public void SaveLog(string filename)
        {
            // Writes nothing when logging is off, even if earlier messages are in the list.
            if (bLogActive) System.IO.File.WriteAllLines(filename, log.ToArray());
        }
        public string[] getLog()
        {
            // Returns a copy of the messages, so changing the array does not change the log.
            return log.ToArray();
        }
        public void SalvaDatiStrutturali(CombinazioneMuro c)
        {
            // Copies the stem, uphill-footing and valley-footing cantilever results into the
            // combination; the walkway results are copied only when bMarc is set.
            SalvaStrutturaAMensola(c, c.ParamentoResZ, ParamentoResZ);
            SalvaStrutturaAMensola(c, c.FondazioneMonteResX, FondazioneMonteResX);
            SalvaStrutturaAMensola(c, c.FondazioneValleResX, FondazioneValleResX);
            if (bMarc) SalvaMarciapiedeRes(c);
        }
        public void Calculate()
        {
            AddLog("->Calculate()");
            // With a sloping backfill, the first layer's ystar becomes the rise over the heel: Lm
            // = 2 and eps_terreno = 10° give 2·tan 10° ≈ 0.35. This reads Strati[0], so at least
            // one layer must exist.
            if (eps_terreno != 0 && FlagFeps == true)
            {
                strato = Strati[0];
                strato.ystar = Lm * Math.Tan(eps_terreno * Math.PI / 180);
            }
            // Material constants are read again on every run, so changes to Cls or Acciaio between
            // runs take effect.
            init();
            if (!bFreeGeometry) CalcolaGeometria();
            if (Tipo == 0) CalcolaGeometriaFerri();
            AddLog("##### CALCOLA LE SINGOLE COMBINAZIONI");
            for (int i = 1; i <= CombinazioniMuro.Count; i++)
            {
                // The loop runs from 1 but indexes i − 1, so it covers every combination from the
                // first to the last.
                combMuro = CombinazioniMuro[i - 1];
                // Each combination goes through the same order: load its data, compute, save
                // general results, then save structural or global-stability results only if its
                // check type asks for them.
                ImpostaDatiCombinazione();
                EseguiCalcolo();
                SalvaDatiCombinazioni(combMuro);
                if (combMuro.IsVerificaStrutturale()) SalvaDatiStrutturali(combMuro);
                if (combMuro.verifica == TipoVerifica.stabilità_globale) SalvaStabilitaGlobale(combMuro);
            }

            AddLog("##### CALCOLA INVILUPPO");
            // The envelope is cleared first so results from a previous Calculate do not carry
            // over.
            Inviluppo.Reset();
            foreach (CombinazioneMuro c in CombinazioniMuro) Inviluppo.CheckInviluppo(c);
            AddLog("<-Calculate()");
        }

        public point2D[] Analysis(string var_in, double value_ini, double value_end, double step, string cmb_out, string var_out)
        {
            List<point2D> pts = new List<point2D>();
            // Start, end and step are rounded to two decimals, so the step must round to a
            // positive value or x never grows; for example 0 to 1 with step 0.25 gives x = 0,
            // 0.25, 0.5, 0.75, 1.
            for (double x = Math.Round(value_ini, 2); x <= Math.Round(value_end, 2); x += Math.Round(step, 2))
            {
                // Only the input name "H" changes the wall (stem height, keeping top width and
                // both face slopes); any other name reruns the same geometry at every x.
                if (var_in == "H") setGeometriaParamento(x, this.Lsommita, this.Inclv, this.Inclm);
                this.Calculate();
                ParametersList pl = getParametersCombinazione(cmb_out);
                // Each point pairs x with the named output read from the named combination after
                // that run.
                pts.Add(new point2D(x, pl.get(var_out, 0)));
            }
            return pts.ToArray();
        }
        #endregion
        #region Init
        ///<summary>
        ///Inizializza variabili per effettuare i calcoli
        ///</summary>
        public void init()
        {
            AddLog("->init()");
            // Warnings are cleared on every run, so they only describe the latest calculation.
            warnings.Clear();
            // MATERIALI
            AddLog("Assegna materiale cls");
            matRck = this.Cls.Nome;
            // Ga and Gcls share the value: the "ps" parameter (default 25) divided by 10.
            Ga = Gcls = this.Cls.get("ps", 25) / 10;
            sigmacamm = this.Cls.get("sigma_amm_c", 85);
            sezStructCA.fck = this.Cls.get("fck", 24.9);
            // Design concrete strength: the default fck 24.9 gives fcd = 24.9 / 1.5 = 16.6.
            sezStructCA.fcd = sezStructCA.fck / FRcSLU_c;
            AddLog("Assegna materiale acciaio");
            matFeB = this.Acciaio.Nome;
            sigmafamm = this.Acciaio.get("sigma_amm_f", 2200);
            sezStructCA.fyk = this.Acciaio.get("fyk", 380);
            // Design steel strength: the default fyk 380 gives fyd = 380 / 1.15 ≈ 330.4.
            sezStructCA.fyd = sezStructCA.fyk / FRcSLU_f;
            AddLog("Imposta parametri per il modulo verifiche");
            sezStructCA.Cls = Cls;
            sezStructCA.Acciaio = Acciaio;
            // Both covers come from FCopr, which must be set before Calculate so the section
            // checks use it.
            sezStructCA.copriferro = FCopr;
            sezStructCA.copriferro2 = FCopr;
            AddLog("<-init()");
        }
        #endregion

        void CalcolaSollecitazioni(double z)//Calcola Momento,Taglio e Sforzo Normale
        {
            // z is the depth below the stem top; the section is taken at that depth, with its
            // width growing with both face slopes.
            AddLog("CalcolaSollecitazioni(z=" + z.ToString("0.##") + ")");
            //VERIFICO LA SEZIONE DI SOMMITA' PIETRA
            double AreaParSom = Lsommita * z;
            double Gp;
            double xGp;
            Gp = AreaParSom * Ga;
            // Lever arms are measured from the valley edge of the section: the rectangle sits
            // after the valley triangle of width z·tan(Inclv), and each triangle's centroid is one
            // third of its width from its vertical side.
            xGp = Lsommita / 2 + z * Math.Tan(Inclv * Math.PI / 180);
            double Gt;
            double xGt;
            Gt = z * Math.Tan(Inclv * Math.PI / 180) * z / 2 * Ga;
            xGt = z * Math.Tan(Inclv * Math.PI / 180) * 2 / 3;
            double Gj;
            double xGj;
            Gj = z * Math.Tan(Inclm * Math.PI / 180) * z / 2 * Ga;
            xGj = z * Math.Tan(Inclv * Math.PI / 180) + Lsommita + z * Math.Tan(Inclm * Math.PI / 180) / 3;
            double Ptot, Mtot;
            Ptot = Gp + Gt + Gj;
            Mtot = Gp * xGp + Gt * xGt + Gj * xGj;
            // Moment of the horizontal thrust component about the section; subtracting it from
            // Mtot shifts the resultant, so XGtot is where the combined vertical and thrust effect
            // acts.
            double Mspinta = SpintaG._H() * Math.Cos(Inclm * Math.PI / 180) * SpintaG.y;
            double XGtot;
            // With no weight above (z = 0 or zero top width and slopes), the resultant position is
            // set to 0 to avoid dividing by zero.
            if (Ptot > 0)
                XGtot = (Mtot - Mspinta) / Ptot;
            else
                XGtot = 0;

            // Eccentricity of the resultant from the section's mid-width. Example: top width 0.5,
            // z = 2, vertical faces, Ga = 2.5 and no thrust give Ptot = 2.5, Mtot = 0.625, XGtot =
            // 0.25, so xGs = 0 and FM reduces to −Mo − 2·Fo.
            double xGs = (Lsommita + z * Math.Tan(Inclv * Math.PI / 180) + z * Math.Tan(Inclm * Math.PI / 180)) / 2 - XGtot;
            // Sign convention: top moment Mo, top horizontal force Fo times the depth, and the
            // weight's eccentric moment all enter negative.
            FM = -Mo - Fo * z - Ptot * xGs;
            FT = -Fo - SpintaG._H() * Math.Cos(Inclm * Math.PI / 180);
            // Axial force adds the top vertical load, the stem weight above the section and
            // InerVPm.
            FN = Fvert + Ptot + InerVPm;

            AddLog("FM="+FM.ToString("0.####")+" FT=" + FT.ToString("0.####") + " FN=" + FN.ToString("0.####"));
        }
        double CalcolaD(double x)
        {
            // Distance between the points where the line with coefficients (1, 0, −x), which is
            // zero at every point of abscissa x, meets the two lines held in coeff_a1..c1 and
            // coeff_a2..c2.
            double X1 = 0, Y1 = 0, X2 = 0, Y2 = 0, D;
            //'Rette parallele
            coeff_a = 1;
            coeff_b = 0;
            coeff_c = -x;
            //'Interseco le rette
            IntersecaRette(coeff_a, coeff_b, coeff_c, coeff_a1, coeff_b1, coeff_c1, ref X1, ref Y1);
            IntersecaRette(coeff_a, coeff_b, coeff_c, coeff_a2, coeff_b2, coeff_c2, ref X2, ref Y2);
            //'Calcolo la distanza
            D = Math.Sqrt(Math.Pow(X1 - X2, 2) + Math.Pow(Y1 - Y2, 2));
            return D;
        }
        /// <summary>
        /// Bisection for the x where CalcolaD(x) equals the heel depth Hintm. It needs the two
        /// bounds to give values of opposite sign, otherwise it returns 0; for example f(0) = −0.3
        /// and f(2) = +0.5 go ahead, while two positive values return 0.
        /// </summary>
        double BisezioneVertice(double x1, double x2)
        {
            // numero max di iterazioni
            int i;
            int imax = 200;
            double fx1;
            double xLow;
            double xHigh;
            double DD;
            double EE;
            double ZZ;
            double Delt = 0.001;
            fx1 = CalcolaD(x1) - Hintm;
            DD = CalcolaD(x2) - Hintm;
            if (fx1 * DD < 0)
            {
                xLow = x1;
                xHigh = x2;
                EE = (xLow + xHigh) / 2;
                // Each pass keeps the half whose ends still differ in sign; it stops on an exact
                // root, after 201 passes, or when the midpoint moves by less than 0.001 % of
                // itself.
                for (i = 0; i <= imax; i++)
                {
                    double fb = CalcolaD(xLow) - Hintm;
                    DD = CalcolaD(EE) - Hintm;
                    double fp = fb * DD;
                    if (fp == 0)
                        break;
                    else if (fp < 0)
                        xHigh = EE;
                    else if (fp > 0)
                        xLow = EE;
                    ZZ = (xLow + xHigh) / 2;
                    // A midpoint of exactly 0 also stops the loop, since the relative change would
                    // divide by zero.
                    if ((ZZ == 0) || ((Math.Abs((ZZ - EE) / ZZ) * 100) < Delt)) break;
                    EE = ZZ;
                }
                return (xLow + xHigh) / 2;
            }
            else
                return 0;
        }
        public void creaVerticiMuroAMensola()
        {
            // Cantilever wall: eight vertices from the valley toe round to the heel, closed by row
            // 8 repeating the origin. The foundation base is tilted by Alfa, so its y falls by
            // x·tan(Alfa).
            nVertici = 8;
            Vertici[0, 0] = 0;
            Vertici[0, 1] = 0;
            Vertici[1, 0] = Vertici[0, 0];
            Vertici[1, 1] = Hestv;
            Vertici[2, 0] = Lv;
            Vertici[2, 1] = Hintv - Lv * Math.Tan(Alfa * Math.PI / 180);
            Vertici[3, 0] = Lv + Hpar * Math.Tan(Inclv * Math.PI / 180);
            Vertici[3, 1] = Hpar + Vertici[2, 1];
            Vertici[4, 0] = Vertici[3, 0] + Lsommita;
            Vertici[4, 1] = Vertici[3, 1];



            if (Inclm != 0)
            {
                double X1 = 0, Y1 = 0, X2 = 0, Y2 = 0;

                //' Determino Vertici 5 e 6
                //'Intersezione tra vertici 3,4 e 4,5
                coeff_a1 = 1;
                coeff_b1 = Math.Tan(Inclm * Math.PI / 180);
                coeff_c1 = -(Vertici[4, 0] + Vertici[4, 1] * Math.Tan(Inclm * Math.PI / 180));
                coeff_a2 = Math.Tan(Alfa * Math.PI / 180);
                coeff_b2 = 1;
                coeff_c2 = 0;
                //'Rette parallele
                coeff_a = 1;
                coeff_b = 0;
                coeff_c = -Vertici[4, 0];
                //'Interseco le rette
                IntersecaRette(coeff_a, coeff_b, coeff_c, coeff_a2, coeff_b2, coeff_c2, ref X1, ref Y1);
                IntersecaRette(coeff_a1, coeff_b1, coeff_c1, coeff_a2, coeff_b2, coeff_c2, ref X2, ref Y2);
                Vertici[5, 0] = BisezioneVertice(X1, X2);
                // The stem's inner height is the horizontal shift of vertex 5 from vertex 4
                // divided by tan(Inclm).
                HParamInt = (Vertici[5, 0] - Vertici[4, 0]) / Math.Tan(Inclm * Math.PI / 180);
            }
            else
            {
                Vertici[5, 0] = Vertici[4, 0];
                // With a vertical uphill face, vertex 5 sits under vertex 4 and the inner height
                // is the top height plus the base tilt there minus the heel depth: y4 = 3.5, Alfa
                // = 0, Hintm = 0.5 give 3.0, so vertex 5 is at y = 0.5.
                HParamInt = Vertici[4, 1] + Vertici[5, 0] * Math.Tan(Alfa * Math.PI / 180) - Hintm;
            }
            Vertici[5, 1] = Vertici[4, 1] - HParamInt;
            // Total footing length: toe length, stem width at its base (top width plus both face
            // offsets) and heel length Lm; vertices 6 and 7 take their heights from it through the
            // base tilt.
            Lfond = Lv + Hpar * Math.Tan(Inclv * Math.PI / 180) + Lsommita + HParamInt * Math.Tan(Inclm * Math.PI / 180) + Lm;
            Vertici[6, 0] = Vertici[5, 0] + Lm;
            Vertici[6, 1] = Vertici[0, 1] + Hestm - Lfond * Math.Tan(Alfa * Math.PI / 180);
            Vertici[7, 0] = Vertici[6, 0];
            Vertici[7, 1] = Vertici[0, 1] - Lfond * Math.Tan(Alfa * Math.PI / 180);
            Vertici[8, 0] = 0;
            Vertici[8, 1] = 0;
            vp1 = 4;
            vp2 = 7;
        }
        public void creaVerticiMensole()
        {
            // Each cantilever is a four-vertex polygon closed by a fifth row equal to its first;
            // the trapezoid sum then gives its area. Example for the toe: Lv = 1, Hestv = 0.4,
            // Hintv = 0.6, Alfa = 0 give 0.5.
            int np = 4;
            //VERTICI PER IL CALCOLO DELLA MENSOLA VELA
            VerticiMensola[0, 0] = 0;
            VerticiMensola[0, 1] = 0;
            VerticiMensola[1, 0] = VerticiMensola[0, 0];
            VerticiMensola[1, 1] = Hestv;
            VerticiMensola[2, 0] = Lv;
            VerticiMensola[2, 1] = Hintv - Hintv * Math.Tan(Alfa * Math.PI / 180);
            VerticiMensola[3, 0] = VerticiMensola[2, 0];
            VerticiMensola[3, 1] = VerticiMensola[2, 1] - Hintv;
            VerticiMensola[4, 0] = 0;
            VerticiMensola[4, 1] = 0;
            FAmensV = 0;
            for (int i = 0; i < np; i++) FAmensV = FAmensV + (VerticiMensola[i, 1] + VerticiMensola[i + 1, 1]) * (VerticiMensola[i + 1, 0] - VerticiMensola[i, 0]) / 2;
            //VERTICI PER IL CALCOLO DELLA MENSOLA MONTE
            np = 4;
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
            FAmensM = 0;
            for (int i = 0; i < np; i++) FAmensM = FAmensM + (VerticiMensola[i, 1] + VerticiMensola[i + 1, 1]) * (VerticiMensola[i + 1, 0] - VerticiMensola[i, 0]) / 2;
        }
        public void creaVerticiMuroAGravità()
        {
            // Gravity wall without a step: same layout as the cantilever wall, but the inner toe
            // point is at Hintv with no base-tilt term.
            if (!bGradone)
            {
                nVertici = 8;
                Vertici[0, 0] = 0;
                Vertici[0, 1] = 0;
                Vertici[1, 0] = Vertici[0, 0];
                Vertici[1, 1] = Hestv;
                Vertici[2, 0] = Lv;
                Vertici[2, 1] = Hintv;
                Vertici[3, 0] = Lv + Hpar * Math.Tan(Inclv * Math.PI / 180);
                Vertici[3, 1] = Hpar + Vertici[2, 1];
                Vertici[4, 0] = Vertici[3, 0] + Lsommita;
                Vertici[4, 1] = Vertici[3, 1];



                if (Inclm != 0)
                {
                    double X1 = 0, Y1 = 0, X2 = 0, Y2 = 0;

                    //' Determino Vertici 5 e 6
                    //'Intersezione tra vertici 3,4 e 4,5
                    coeff_a1 = 1;
                    coeff_b1 = Math.Tan(Inclm * Math.PI / 180);
                    coeff_c1 = -(Vertici[4, 0] + Vertici[4, 1] * Math.Tan(Inclm * Math.PI / 180));
                    // The base-line triple (0, 1, 0) is zero on y = 0, so vertex 5 is bracketed on
                    // the horizontal line through the origin.
                    coeff_a2 = 0;
                    coeff_b2 = 1;
                    coeff_c2 = 0;
                    //'Rette parallele
                    coeff_a = 1;
                    coeff_b = 0;
                    coeff_c = -Vertici[4, 0];
                    //'Interseco le rette
                    IntersecaRette(coeff_a, coeff_b, coeff_c, coeff_a2, coeff_b2, coeff_c2, ref X1, ref Y1);
                    IntersecaRette(coeff_a1, coeff_b1, coeff_c1, coeff_a2, coeff_b2, coeff_c2, ref X2, ref Y2);
                    Vertici[5, 0] = BisezioneVertice(X1, X2);
                    HParamInt = (Vertici[5, 0] - Vertici[4, 0]) / Math.Tan(Inclm * Math.PI / 180);
                }
                else
                {
                    Vertici[5, 0] = Vertici[4, 0];
                    HParamInt = Vertici[4, 1] + Vertici[5, 0] * Math.Tan(Alfa * Math.PI / 180) - Hintm;
                }
                Vertici[5, 1] = Vertici[4, 1] - HParamInt;
                Lfond = Lv + Hpar * Math.Tan(Inclv * Math.PI / 180) + Lsommita + HParamInt * Math.Tan(Inclm * Math.PI / 180) + Lm;
                Vertici[6, 0] = Vertici[5, 0] + Lm;
                Vertici[6, 1] = Vertici[0, 1] + Hestm - Lfond * Math.Tan(Alfa * Math.PI / 180);
                Vertici[7, 0] = Vertici[6, 0];
                Vertici[7, 1] = Vertici[0, 1] - Lfond * Math.Tan(Alfa * Math.PI / 180);
                Vertici[8, 0] = 0;
                Vertici[8, 1] = 0;
                vp1 = 4;
                vp2 = 7;
            }
            else
            {
                // With a step, the uphill face is taken vertical: vertex 5 sits under vertex 4 at
                // height Hintm, and vertex 6 lies SGradone further uphill at that height, with
                // HGradone lowering the next point.
                nVertici = 10;
                Vertici[0, 0] = 0;
                Vertici[0, 1] = 0;
                Vertici[1, 0] = Vertici[0, 0];
                Vertici[1, 1] = Hestv;
                Vertici[2, 0] = Lv;
                Vertici[2, 1] = Hintv;
                Vertici[3, 0] = Lv + Hpar * Math.Tan(Inclv * Math.PI / 180);
                Vertici[3, 1] = Hpar + Vertici[2, 1];
                Vertici[4, 0] = Vertici[3, 0] + Lsommita;
                Vertici[4, 1] = Vertici[3, 1];
                Vertici[5, 0] = Vertici[4, 0];
                HParamInt = Vertici[4, 1] - Hintm;
                Vertici[5, 1] = Vertici[4, 1] - HParamInt;
                Lfond = Lv + Hpar * Math.Tan(Inclv * Math.PI / 180) + Lsommita + HParamInt * Math.Tan(Inclm * Math.PI / 180) + Lm;

                Vertici[6, 0] = Vertici[5, 0] + SGradone;
                Vertici[6, 1] = Vertici[5, 1];
                Vertici[7, 0] = Vertici[7, 0];
                Vertici[7, 1] = Vertici[7, 1] - HGradone;

                Vertici[8, 0] = Vertici[5, 0] + Lm;
                Vertici[8, 1] = Vertici[0, 1] + Hestm;

                Vertici[9, 0] = Vertici[6, 0];
                Vertici[9, 1] = Vertici[0, 1];
                Vertici[10, 0] = 0;
                Vertici[10, 1] = 0;
                vp1 = 4;
                vp2 = 9;
            }
        }
        public void creaVerticiMarciapiede()
        {
            // Walkway outline hanging from the stem's upper valley corner: it runs MarcL towards
            // the valley at the top, drops MarcHest at its outer end, and its inner bottom point
            // lies MarcHint down on the valley face, shifted by that face's slope.
            Marciapiede[3, 0] = Vertici[3, 0];
            Marciapiede[3, 1] = Vertici[3, 1];
            Marciapiede[2, 0] = Vertici[3, 0] - MarcL;
            Marciapiede[2, 1] = Vertici[3, 1];
            Marciapiede[1, 0] = Marciapiede[2, 0];
            Marciapiede[1, 1] = Marciapiede[2, 1] - MarcHest;
            Marciapiede[0, 0] = Marciapiede[3, 0] - MarcHint * Math.Tan(Inclv * 3.14159 / 180);
            Marciapiede[0, 1] = Marciapiede[3, 1] - MarcHint;
        }
        public void calcParametriMarciapiede()
        {
            //peso marciapide
            //peso parte rettangolare
            Gmarc1 = (Marciapiede[0, 0] - Marciapiede[2, 0]) * MarcHest * 1 * Ga;
            xmg1 = (Marciapiede[0, 0] - Marciapiede[2, 0]) / 2;
            ymg1 = Marciapiede[2, 1] - MarcHest / 2;
            //peso della piccola parte
            Gmarc2 = (Marciapiede[0, 0] - Marciapiede[1, 0]) * Math.Abs(Marciapiede[0, 1] - Marciapiede[1, 1]) / 2 * 1 * Ga;
            xmg2 = (Marciapiede[0, 0] - Marciapiede[1, 0]) * 2 / 3;
            ymg2 = Marciapiede[0, 1] + (Marciapiede[1, 1] - Marciapiede[0, 1]) * 2 / 3;
            //peso della piccola parte
            Gmarc3 = (Vertici[3, 0] - Marciapiede[0, 0]) * MarcHint / 2 * 1 * Ga;
            xmg3 = (Vertici[3, 0] - Marciapiede[0, 0]) * 2 / 3;
            ymg3 = Vertici[3, 1] - (Vertici[3, 1] - Marciapiede[0, 1]) * 1 / 3;
            //peso totale marciapiede e baricentro marciapiede
            Gmarc = Gmarc1 + Gmarc2 + Gmarc3;
            Xmarc = (Gmarc1 * xmg1 + Gmarc2 * xmg1 + Gmarc3 * xmg1) / Gmarc;
            Ymarc = (Gmarc1 * ymg1 + Gmarc2 * ymg1 + Gmarc3 * ymg1) / Gmarc;
        }
        public void calcBaricentriEPesi()
        {
            //Calcola Area e Baricentro dei pesi
            double Am, Xb, Yb;
            double A = 0;
            Xb = 0;
            Yb = 0;

            // Trapezoid sums over the polygon edges give the signed area and its first moments;
            // the row after the last vertex must close the outline. Example: unit square
            // (0,0),(0,1),(1,1),(1,0) gives A = 1 and centroid (0.5, 0.5).
            for (int i = 0; i < nVertici; i++)
            {
                A = A + (Vertici[i, 1] + Vertici[i + 1, 1]) * (Vertici[i + 1, 0] - Vertici[i, 0]) / 2;
                Xb = Xb + (Vertici[i, 0] * Vertici[i, 0] + Vertici[i, 0] * Vertici[i + 1, 0] + Vertici[i + 1, 0] * Vertici[i + 1, 0]) * (Vertici[i, 1] - Vertici[i + 1, 1]) / 6;
                Yb = Yb + (Vertici[i, 1] * Vertici[i, 1] + Vertici[i, 1] * Vertici[i + 1, 1] + Vertici[i + 1, 1] * Vertici[i + 1, 1]) * (Vertici[i + 1, 0] - Vertici[i, 0]) / 6;
            }
            // Locals shadow the fields Am, Xb and Yb during the sums; the results are copied to
            // the fields only at the end, along with the weight Gm = Ga·Am.
            Am = A;
            Xb = Xb / A;
            Yb = Yb / A;
            this.Am = Am;
            this.Gm = Ga * Am;
            this.Xb = Xb;
            this.Yb = Yb;
        }
    }
}
