using System;
using System.Collections.Generic;
using System.Security;
using zenlelixParameter;

namespace selbeZa
{
    public class Paratia
    {
        #region proprietà

        /// <summary>
        /// strutture di supporto
        /// </summary>
        public static string[] _ListofAnalisi = new string[] { "statica", "sismica+", "sismica-" };

        /// <summary>
        /// addCombinazione turns a name into a Muro.TipoVerifica by taking its position from
        /// ExtStrings.indexOf minus one and casting it, so the order of these entries has to follow
        /// that enum; _ListofAnalisi is used the same way for Muro.TipoAnalisi.
        /// </summary>
        public static string[] _ListofVerifica = new string[] { "ribaltamento", "stabilità globale", "sifonamento", "SLU strutturale", "fessurazione QPERM", "fessurazione FREQ" , "tensioni QPERM", "tensioni RARA" };
        public static string[] _ListofVerificaRid = new string[] { "ribaltamento", "stabilità globale", "sifonamento" };

        /// <summary>
        /// proprietà che definiscono una paratia
        /// </summary>
        public double Ft, Fa, Fs, FEpsm, FHwm, FQm, FEpsv, FHwv, FQv;

        /// <summary>
        /// Rewritten by CalcolaSpinte on every evaluation, as FDH + t (or FDH + Ft + t in phase 2
        /// of FTipo 2), so during a bisection it follows the trial t; the layer loops stop at the
        /// first layer whose y reaches it, and it is the base from which the lever arms are
        /// measured.
        /// </summary>
        public double FH;
        /// <summary>
        /// The totals FSpa and FSpp, their components FSpor, FSpve, FSporp, FSpvep and the
        /// moment-weighted arms FLda and FLdp are zeroed and rebuilt by every CalcolaSpinte call,
        /// so they always describe the last trial t that was evaluated.
        /// </summary>
        private double Ftstar, Fhc, Fpc, FHtir, FBetatir, FR, Fgw, FFo, FYFo, FFv, FYFv, FM, FYM, FSpa, FLda, FSpor, FSpve, FSpp, FLdp, FSporp, FSpvep;
        /// <summary>
        /// Per-source totals: names ending in m come from StratiMonte and those ending in v from
        /// StratiValle; the t group is written by CalcolaSpintaTerreno and the q group by
        /// CalcolaCarichi.
        /// </summary>
        private double FSpitm, FOrtm, FVetm, FLantm, FSpitv, FOrtv, FVetv, FLantv, FSpiqm, FOrqm, FVeqm, FLaqqm, FLanqm, FSpiqv, FOrqv, FVeqv, FLaqqv, FLanqv;
        /// <summary>
        /// The w group is written by CalcolaSpintaIdrostatica and the c group by CalcolaCoesione,
        /// with the same m and v split; CalcolaSpinte adds them into the totals.
        /// </summary>
        private double FSpiwm, FOrwm, FLanwm, FSpiwv, FOrwv, FLanwv, FSpicm, FOrcm, FVecm, FLancm, FSpicv, FOrcv, FVecv, FLancv;
        private double FSspitm, FLansm, FDeltasm, FDelta, FSFW, FLan1, FSspit;
        /// <summary>
        /// Set by CalcolaZv or CalcolaZeR and zeroed in ResetCalcolo; FZ feeds the tie checks, and
        /// FZv enters both the axial force in GetSollecitazioni and the load on node 1 in
        /// DefinisciStruttura.
        /// </summary>
        private double FZv, FZo, FZ;
        private string Titolo;

        /// <summary>
        /// parametri globali di calcolo
        /// </summary>
        public int NormaSisma;

        /// <summary>
        /// Layers are scanned in list order and most loops stop at the first layer whose y is at or
        /// below FH, so the entries are expected in increasing y. CalcolaCombinazione reads index 0
        /// and the last index, so each list needs at least one layer.
        /// </summary>
        public List<StratoTerreno> StratiMonte;
        public List<StratoTerreno> StratiValle;
        /// <summary>
        /// Read by key with 0d passed as the default: gamma, sigma_amm_c, tau_c0, tau_c1, fctd and
        /// fcd on matCls; sigma_amm_f and fyd on matFeB.
        /// </summary>
        public ParametersList matCls, matFeB;
        /// <summary>
        /// struct2D is reset and rebuilt for each combination by DefinisciStruttura and solved with
        /// the Classico method; GetSollecitazioni reads member moments and shears back from it.
        /// </summary>
        private Struct2D struct2D, tprimo;
        private StratoTerreno strato, stratomSel, stratovSel;
        private Tirante tir, tirSel;

        /// <summary>
        /// pali
        /// </summary>
        public int FTipo, FSezione;

        /// <summary>
        /// FLunghezza is split into FNumPali elements in CalcolaCombinazione and divided by the tie
        /// spacing in VerificheTiranti; for y less than FDH, GetPressioneValle returns zero, and
        /// Calcola_t01 adds t below it.
        /// </summary>
        public double FLunghezza, FDH, Fspessore, FDiaPali, FIntPali, FCordoloB, FCordoloH, FPeso, FCs;

        /// <summary>
        /// risultati calcolo
        /// </summary>
        private double FMom, FTaglio, FN;

        private double FModuloE;
        private int FCoeffN;
        private double sigmacamm, tauco, tauc1, sigmafamm;
        private int n;
        private string rbk;
        private string FeB;
        /// <summary>
        /// Bar and stirrup layout chosen by PredimensionamentoArmature and read by GetVerifiche;
        /// diameters are divided by 10 before the area is taken, so FDiam1 = 16 gives 1.6²/4·π =
        /// 2.01 per bar.
        /// </summary>
        private int FDiam1, FNFerri1, FDiamStaffe1;
        private double FpassoStaffe1;
        private double FNferrist1;
        private int FDiam2, FNFerri2, FDiamStaffe2;
        private double FpassoStaffe2;
        private double FNferrist2;
        /// <summary>
        /// GetVerifiche switches to the second bar set for z above Fzetasez2 when it is not 0;
        /// PredimensionamentoArmature sets it and the whole second set to 0, so after
        /// predimensioning only the first set is used.
        /// </summary>
        private double Fzetasez2;
        private int FFiCordS, FNumFerriCordSx, FNumFerriCordSy, FFiStaffeCordS;
        private double FpassoStaffeCordS;
        private double FAf, Fxc, Fsigmaf, Fsigmac, Ftau, FAfstaffe, Fsigmastaffe;
        private ResZi resZ;
        /// <summary>
        /// Pressures at the current station written by GetPressioni: FPressM and FPressV are the
        /// values above a layer boundary, FPressM2 and FPressV2 the values below it, both clipped
        /// at zero.
        /// </summary>
        private double FPressM, FPressV, FPressM2, FPressV2, Fkm, Fkv;
        private int FNumPali, Fdrawmode;
        private double ksforzi, kspost, hCar;

        /// <summary>
        /// tiranti
        /// </summary>
        private int FNumtir;

        private double FAftir, FNtir, Fsigmaftir, FCopr;

        /// <summary>
        /// falda
        /// </summary>
        private double PressAcquaM, PressAcquaV;

        /// <summary>
        /// carichi e condizioni
        /// </summary>
        private double AltezzaCM, SpNegM, LNegM, LNegParzM, Cs;

        /// <summary>
        /// FlagFalda 1 turns on the water branches in every thrust and pressure method; FlagSisma
        /// is 1 only during the seismic pre-pass in CalcolaCombinazione and gates the seismic
        /// methods inside CalcolaSpinte.
        /// </summary>
        private int FlagFalda, FlagSisma;
        private double Fgammacls, FSigmacAmm, FSigmafAmm, FTauco, FTauc1;
        /// <summary>
        /// FSisma keeps the FDeltasm found by the pre-pass and is added as a fixed term to FSpa and
        /// FSpor on each later CalcolaSpinte call; FLSisma is the arm it is given there.
        /// </summary>
        private double FSisma, FLSisma;

        // scelte fase di costruzione 
        private int FTipoTirante, Fase, FStratoTir, FNodoTir;

        // booleani di stato
        private bool IsCalc;

        // booleani verifiche 
        private bool bSpessoreFerri;
        private string FRck, FFeB;
        private double sigmacmax, sigmafmax, Afmin, Nmax, Mmax, zmax, NmaxC, MmaxC, zmaxC, Afstaffemin, TaglioMax;
        private double zmaxT, zmaxS, fattScalaArm;
        private double sp;
        private double LDx, LSx, Y, Y1, B, H, z, dx, dy, Afmax;
        private bool bSezInsuff;
        private bool IsCalcolo;

        private double MmaxPressFl, NmaxPressFl;

        /// <summary>
        /// verifica stabilita con metodo numerico
        /// </summary>
        private int MetodoStab;

        /// <summary>
        /// Centre coordinates and safety factors of the 36 trial circles built by StabilitaGlobale;
        /// init allocates 101 slots for each, and only the first 36 hold centres.
        /// </summary>
        private double[] xc, yc, eta;
        private double[] xcerchio, ycerchio, xcurva, ycurva;
        private int indexCMin;
        private double hmx, hmy, hvx, hvy, SumNum, SumDen, Kstab, x2estr, y2estr, R;
        private double[] yte, Area, AreaF;

        /// <summary>
        /// verifica sezioni in calcestruzzo armato
        /// </summary>
        private int VerificheMetodo;

        /// <summary>
        /// Lowest section coefficient accepted by the SLU branches: GetVerifiche sets VerificaFless
        /// 0 when FK is below it, and the SLU predimensioning adds steel until the coefficient
        /// exceeds it.
        /// </summary>
        private double Klim;
        private int Zona, Suolo;
        private double Ag, FattR, FattS, CoeffTopogr, FMu, FNu, FK, FVcu, FVsu;
        private int VerificaFless, VerificaTaglio;
        /// <summary>
        /// With NormaSisma 1, Kh above 0 triggers the seismic pre-pass; Kv is recomputed as CoeffKv
        /// * Kh in CalcolaSpintaSismaOrd2003 every time that method runs.
        /// </summary>
        private double Kh, Kv;
        private int FlagKh;
        private double CoeffKv;
        /// <summary>
        /// calculate sets this to 0; in the VerificheMetodo 1 branches 0 selects the ultimate
        /// checks and any positive value selects the stress checks.
        /// </summary>
        private int condizioneSL;

        /// <summary>
        /// proprietà aggiuntive
        /// </summary>
        private List<double> Nodi = new List<double>();

        /// <summary>
        /// One segment per pair of consecutive Nodi, carrying the StratiMonte and StratiValle
        /// pressures at both ends; DefinisciStruttura turns each into one beam member with a
        /// linearly varying load.
        /// </summary>
        private List<Tratto> Tratti = new List<Tratto>();
        private List<Tirante> Tiranti = new List<Tirante>();
        /// <summary>
        /// One ResZi per station, appended by SollecitazionieVerifiche and cleared by ResetCalcolo
        /// at the start of each combination.
        /// </summary>
        private List<ResZi> ResZ = new List<ResZi>();
        /// <summary>
        /// SpStatDH and LstatDH are captured by CalcolaSpinte only when t is 0; with NormaSisma 1
        /// LstatDH becomes the base of the seismic arm FLSisma.
        /// </summary>
        private double FAfc, SpStatDH, LstatDH;

        /// <summary>
        /// superficie di scivolamento circolare
        /// </summary>
        private List<Striscia> Strisce = new List<Striscia>();

        private Striscia striscia;

        private bool bDisegnoCerchioCritico;

        // combinazioni di carico
        private List<Combinazione> Combinazioni;

        /// <summary>
        /// comb is the combination being processed, kept as a field so that its verifica type is
        /// visible to the methods CalcolaCombinazione calls.
        /// </summary>
        private Combinazione comb, Inviluppo;

        /// <summary>
        /// messaggi / avvisi
        /// </summary>
        public List<string> warnings;

        public List<string> log, msg;

        #endregion proprietà

        #region codice

        /// <summary>
        /// addLog(msg, flag) reads logFlags[flag - 1]; logFlags holds one entry, so only flag 1 is
        /// in range.
        /// </summary>
        public bool bLogActive = true;
        public bool[] logFlags = { true };

        #region costruttori

        /// <summary>
        /// costruttore di default
        /// </summary>
        public Paratia()
        {
            // The parameterless constructor keeps logging off.
            init(false);
        }

        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="bLog">filelog attivo?</param>
        public Paratia(bool bLog)
        {
            init(bLog);
        }

        #endregion costruttori

        #region procedure di calcolo

        /// <summary>
        /// Replaces every list with a new empty one and creates a new Struct2D, so calling it again
        /// discards layers, combinations and log lines; it does not touch the scalar inputs.
        /// </summary>
        public void init(bool bLog)
        {
            warnings = new List<string>();
            log = new List<string>();
            msg = new List<string>();
            bLogActive = bLog;
            struct2D = new Struct2D(true);
            matCls = new ParametersList("Cls");
            matFeB = new ParametersList("FeB");
            StratiMonte = new List<StratoTerreno>();
            StratiValle = new List<StratoTerreno>();
            Combinazioni = new List<Combinazione>();
            // 101 slots per circle array, matching the 101 points that ResetCerchio clears.
            xc = new double[101];
            yc = new double[101];
            eta = new double[101];
            xcerchio = new double[101];
            ycerchio = new double[101];
            xcurva = new double[101];
            ycurva = new double[101];
        }

        /// <summary>
        /// Copies the material values into fields at the start of calculate, so changes to matCls
        /// or matFeB after that call are seen only by the next calculate.
        /// </summary>
        public void initMateriali()
        {
            addLog("InitMateriali()");
            Fgammacls = Convert.ToDouble(matCls.get("gamma", 0d)) / 1000; // kN/mc
            sigmacamm = Convert.ToDouble(matCls.get("sigma_amm_c", 0d));
            tauco = Convert.ToDouble(matCls.get("tau_c0", 0d));
            tauc1 = Convert.ToDouble(matCls.get("tau_c1", 0d));
            sigmafamm = Convert.ToDouble(matFeB.get("sigma_amm_f", 0d));
        }

        /// <summary>
        /// cancella tutte le combinazioni caricate
        /// </summary>
        public void clearCombinazioni()
        {
            Combinazioni.Clear();
        }

        /// <summary>
        /// ritorna il numero di combinazioni caricate
        /// </summary>
        /// <returns></returns>
        public int getCombinazioneCount()
        {
            return Combinazioni.Count;
        }

        /// <summary>
        /// aggiunge una nuova combinazione
        /// </summary>
        /// <param name="Nome">nome della combinazione</param>
        /// <param name="verifica">tipo di verifica</param>
        /// <param name="analisi">tipo di analisi</param>
        /// <param name="condizioni">parametri della combinazione</param>
        /// <param name="opzioniSismiche">parametri per l'analisi sismica</param>
        public void addCombinazione(string Nome, string verifica, string analisi, ParametersList condizioni, ParametersList opzioniSismiche)
        {
            Combinazione c = new Combinazione();
            c.Nome = Nome;
            c.condizioni = condizioni;
            c.opzioniSismiche = opzioniSismiche;
            // Nothing checks that the name is in the list; the cast accepts any integer that
            // indexOf minus one produces.
            c.verifica = (Muro.TipoVerifica)(ExtStrings.indexOf(verifica, _ListofVerifica) - 1);
            c.analisi = (Muro.TipoAnalisi)(ExtStrings.indexOf(analisi, _ListofAnalisi) - 1);
            Combinazioni.Add(c);
        }

        /// <summary>
        /// Flattens the results stored on one Combinazione into a new ParametersList under fixed
        /// key names. The name "Inviluppo" selects the Inviluppo field; any other name selects the
        /// first combination with an equal Nome. Returns null when no combination matches or the
        /// selected one is null.
        /// </summary>
        public ParametersList getParametersCombinazione(string Nome)
        {
            Combinazione c = null;
            ParametersList p;

            if (Nome.Equals("Inviluppo")) c = Inviluppo;
            else for (int i = 1; i <= Combinazioni.Count; i++) if (Combinazioni[i - 1].Nome.Equals(Nome)) { c = Combinazioni[i - 1]; break; }

            if (c == null) return null;

            p = new ParametersList(Nome);

            p.set("Xb", c.Xb);
            p.set("Yb", c.Yb);
            p.set("Txb", c.Txb);
            p.set("Tyb", c.Tyb);

            p.set("ka", c.ka);
            p.set("Spa", c.SpintaA.R);
            p.set("Spaoriz", c.SpintaA.H);
            p.set("Spve", c.SpintaA.V);
            p.set("Lstat", c.SpintaA.y);
            p.set("Spiw", c.SpintaW.R);
            p.set("Orw", c.SpintaW.H);
            p.set("Lanw", c.SpintaW.y);
            p.set("ksisma", c.ksisma);
            p.set("Delta", c.Delta);
            p.set("Lan1", c.Lan1);
            p.set("SpintaSismica", c.SpintaS.R);
            p.set("Lsism", c.SpintaS.y);
            p.set("Spip", c.Spip);
            p.set("Piph", c.Piph);
            p.set("Pipv", c.Pipv);
            p.set("Lap", c.Lap);
            p.set("Snv", c.Snv);
            p.set("Taglio", c.Taglio);
            p.set("Theta", c.Theta);
            p.set("Ecc", c.Ecc);
            p.set("QQ1", c.QQ1);
            p.set("QQ2", c.QQ2);
            p.set("krr", c.krr);
            p.set("ktt", c.ktt);
            p.set("kqq", c.kqq);
            p.set("kStab", c.Kstab);
            p.set("Gm", c.Gm);
            p.set("Ppt", c.Ppt);
            p.set("Ppq", c.Ppq);
            p.set("InerziaGmV", c.InerziaVM);
            p.set("InerziaPptV", c.InerziaVTer);
            p.set("InerziaGmH", c.InerziaHM);
            p.set("InerziaPptH", c.InerziaHTer);

            p.set("SpintaTm_H", c.SpintaTm._H());
            p.set("SpintaTv_H", c.SpintaTv._H());
            p.set("SpintaQm_H", c.SpintaQm._H());
            p.set("SpintaQv_H", c.SpintaQv._H());
            p.set("SpintaC_H", c.SpintaC._H());
            p.set("SpintaA_H", c.SpintaA._H());
            p.set("SpintaP_H", c.SpintaP._H());
            p.set("SpintaW_H", c.SpintaW._H());
            p.set("SpintaS_H", c.SpintaS._H());
            p.set("SpintaG_H", c.SpintaG._H());

            p.set("SpintaTm_V", c.SpintaTm._V());
            p.set("SpintaTv_V", c.SpintaTv._V());
            p.set("SpintaQm_V", c.SpintaQm._V());
            p.set("SpintaQv_V", c.SpintaQv._V());
            p.set("SpintaC_V", c.SpintaC._V());
            p.set("SpintaA_V", c.SpintaA._V());
            p.set("SpintaP_V", c.SpintaP._V());
            p.set("SpintaS_V", c.SpintaS._V());
            p.set("SpintaG_V", c.SpintaG._V());

            p.set("AltezzaC", c.AltezzaC);
            p.set("SpintaN_V", c.SpintaN._V());
            p.set("SpintaN_H", c.SpintaN._H());

            p.set("Rd", c.Rd);
            p.set("Ed", c.Ed);
            // For stabilità_globale combinations Rd and Ed are written and then overwritten with
            // 0, so callers always see 0 for that type.
            if (c.verifica == Muro.TipoVerifica.stabilità_globale)
            {
                p.set("Rd", 0d);
                p.set("Ed", 0d);
            }

            return p;
        }

        /// <summary>
        /// The message is the enum member name, for example "Internal" for Err.Internal.
        /// </summary>
        private void SetError(Err errCode)
        {
            SetError(errCode.ToString());
        }

        /// <summary>
        /// Throws an Exception carrying the text, so nothing after a call runs unless a caller
        /// catches it; AddError does the same.
        /// </summary>
        private void SetError(string msg)
        {
            throw (new Exception(msg));
        }

        private void AddError(string msg)
        {
            throw (new Exception(msg));
        }

        private void addLog(string msg)
        {
            if (bLogActive) log.Add(msg);
        }

        private void addLog(string msg, int flag)
        {
            if (bLogActive && logFlags[flag - 1]) log.Add(msg);
        }

        public void saveLog(string filename)
        {
            // Writes nothing while logging is off, whatever the list holds.
            if (bLogActive) System.IO.File.WriteAllLines(filename, log.ToArray());
        }

        /// <summary>
        /// calcola lo scenario di combinazioni definito
        /// </summary>
        public void calculate()
        {
            // initMateriali fills Fgammacls, which GetSollecitazioni uses for the axial force, and
            // condizioneSL is forced to 0 so VerificheMetodo 1 runs the ultimate checks.
            initMateriali();
            condizioneSL = 0;

            for (int i = 1; i <= Combinazioni.Count; i++)
            {
                // Combinations run strictly one after another, because each one leaves its state
                // in the shared fields and in the layer objects.
                comb = Combinazioni[i - 1];
                addLog(string.Format("Combinazione {0}: {1}", i, comb.Nome));
                CalcolaCombinazione(comb);
                SalvaDatiCombinazione(comb);
            }
        }

        /// <summary>
        /// calcola la combinazione di carico
        /// </summary>
        /// <param name="comb">combinazione di carico da valutare</param>
        private void CalcolaCombinazione(Combinazione comb)
        {
            addLog("CalcolaCombinazione(" + comb.Nome + ")");

            // IsCalcolo stays false until the end of this method, so an exception thrown along the
            // way leaves it false.
            IsCalcolo = false;

            LstatDH = SpStatDH = 0;
            ResetCalcolo();
            FlagSisma = 0;
            // FSisma is cleared before the seismic pre-pass, so the pre-pass thrust excludes the
            // increment from a previous combination.
            FLSisma = FSisma = 0;

            double spessore;
            // Width used to check FCordoloB: Fspessore for a continuous section, FDiaPali
            // otherwise; a smaller FCordoloB throws Err_CordoloS.
            if (FSezione == 0) spessore = Fspessore;
            else spessore = FDiaPali;

            if (FCordoloB < spessore) throw (new Exception("Err_CordoloS"));

            // verifica che esistano stratigrafia di monte e di valle

            if (FEpsm != 0)
            {
                // Only the first layer on each side is compared: FEpsm greater than its fi would
                // make sin(fi - epsi) negative and the square root in CalcolaCoeffCoulomb invalid.
                strato = StratiMonte[0];
                if (FEpsm > strato.fi) throw new Exception("Err_CoeffCoulomb");
            }

            if (FEpsv != 0)
            {
                strato = StratiValle[0];
                if (FEpsv > strato.fi) throw new Exception("Err_CoeffCoulomb");
            }

            // calcolo numero pali
            if (FSezione == 1)
            {
                // Counts how many elements of width FDiaPali at centre spacing FIntPali fit in
                // FLunghezza: the loop stops at the first count whose span i·D + (i-1)·(I-D)
                // exceeds the length and steps back one. Example: length 10, D 0.6, I 1.0 gives a
                // span of i - 0.4, first exceeding 10 at i = 11, so FNumPali = 10; with no break
                // the loop ends at floor(10/0.6)+1 = 17 and gives 16.
                int i;
                for (i = 1; i <= FLunghezza / FDiaPali; i++) if (i * FDiaPali + (i - 1) * (FIntPali - FDiaPali) > FLunghezza) break;
                i--;
                FNumPali = i;
            }

            // forza l'ultimo strato di terreno a prolungarsi fino al piano campagna

            strato = StratiMonte[StratiMonte.Count - 1];
            // The last layer on each side is stretched to thickness 100 so that depths reached
            // while t grows still fall inside a layer; the original thicknesses are kept in sm and
            // sv and restored after the beam is solved.
            double sm = strato.s;
            strato.s = 100;
            strato = StratiValle[StratiValle.Count - 1];
            double sv = strato.s;
            strato.s = 100;

            // Every FTipo other than 0 uses the first tie: its z must be less than FDH or
            // Err_BadTirante is thrown, and its depth and angle are copied to FHtir and FBetatir
            // for the pressure and tie-force methods.
            if (FTipo != 0)
            {
                tir = Tiranti[0];
                if (tir.z >= FDH) throw new Exception("Err_BadTirante");
                FHtir = tir.z;
                FBetatir = tir.beta;
            }

            // si deve fare un doppio giro di spinte per tener conto degli effetti del sisma

            if ((NormaSisma == 0 && Fs > 0) || (NormaSisma == 1 && Kh > 0))
            {
                // Seismic pre-pass: CalcolaSpinte(0) with FlagSisma 1 computes the seismic
                // increment FDeltasm; it is stored in FSisma and the flag is cleared, so the
                // bisection that follows adds FSisma as a fixed term and does not recompute the
                // seismic methods.
                FlagSisma = 1;
                CalcolaSpinte(0);
                FSisma = FDeltasm;
                FlagSisma = 0;
            }

            // usa funzione CalcolaSpinte e Bisezione per trovare valore di t
            if (FTipo == 0 || FTipo == 1) Calcola_t01();
            else if (FTipo == 2)
            {
                // With FTipo 2 the branch follows the current value of Fase; phase 1 uses
                // Calcola_t2 and any other value uses the bisection.
                if (Fase == 1) Calcola_t2();
                else Calcola_t01();
            }

            // Tie force: FTipo 1 takes the net horizontal thrust as it stands (CalcolaZv); FTipo 2
            // uses moment balance about the base and the tie (CalcolaZeR), which also sets FR.
            // FStratoTir is set first because CalcolaNodi reads it.
            if (FTipo == 1)
            {
                CercaStratoTirante();
                CalcolaZv();
            }
            else if (FTipo == 2)
            {
                Fase = 1;
                CercaStratoTirante();
                CalcolaZeR();
            }

            // Beam build in dependency order: node depths, segments between them, segment end
            // pressures, then members and loads, which Struct2D solves with the Classico method.
            CalcolaNodi();
            CalcolaTratti();
            CalcolaPressioniTratti();

            struct2D.Reset();
            DefinisciStruttura();
            addLog(" Struttura.Calcola()");
            struct2D.Calcola(Struct2D.tMetodoCalcolo.Classico);

            // Phase 2 of FTipo 2 repeats the search and the beam build with Fase 2, where
            // CalcolaSpinte sets FH to FDH + Ft + t and the depth loops only count the part below
            // FDH + Ft.
            if (FTipo == 2 && Fase == 1)
            {
                Fase = 2;
                if (FTipo == 0 || FTipo == 1) Calcola_t01();
                else if (FTipo == 2)
                {
                    if (Fase == 1) Calcola_t2();
                    else Calcola_t01();
                }

                CalcolaNodi();
                CalcolaTratti();
                CalcolaPressioniTratti();

                DefinisciStruttura();

                tprimo.Calcola(Struct2D.tMetodoCalcolo.Classico);
            }

            // Ft increased by Fa percent. Example: Ft 2.0 and Fa 20 give 2.0 + 0.2·2.0 = 2.4.
            Ftstar = Ft + (Fa * 0.01 * Ft);

            if (FTipo > 0) VerificheTiranti();

            // ripristino l'altezza dello strato incrementata
            strato = StratiMonte[StratiMonte.Count - 1];
            // Restores the stretched layer: if its top plus its original thickness stops short of
            // FH it is extended to reach FH, otherwise the original thickness returns. Example: y
            // 5, original s 3, FH 10 gives 8 < 10, so s becomes 5.
            if (strato.y + sm < FH) strato.s = FH - strato.y;
            else strato.s = sm;
            strato = StratiValle[StratiValle.Count - 1];
            if (strato.y + sv < FH) strato.s = FH - strato.y;
            else strato.s = sv;

            IsCalc = true;

            // calcolo la sollecitazione
            if (comb.verifica == Muro.TipoVerifica.SLU_str) SollecitazionieVerifiche();
            // The global stability search runs only for stabilità_globale and the section checks
            // only for SLU_str; after that, the thrust fields are copied into new Muro.Spinta
            // objects on comb, so getParametersCombinazione can read them after the next
            // combination has overwritten the shared fields.
            if (comb.verifica == Muro.TipoVerifica.stabilità_globale) StabilitaGlobale();

            // storicizzo i valori
            comb.SpintaA = new Muro.Spinta(FSpa, FSpor, FSpve, FLda);
            comb.SpintaP = new Muro.Spinta(FSpp, FSporp, FSpvep, FLdp);
            comb.SpintaTm = new Muro.Spinta(FSpitm, FOrtm, FVetm, FLantm);
            comb.SpintaTv = new Muro.Spinta(FSpitv, FOrtv, FVetv, FLantv);
            comb.SpintaQm = new Muro.Spinta(FSpiqm, FOrqm, FVeqm, FLaqqm);
            comb.SpintaQv = new Muro.Spinta(FSpiqv, FOrqv, FVeqv, FLaqqv);

            IsCalcolo = true;
        }

        /// <summary>
        /// salva i Dati della combinazione
        /// </summary>
        public void SalvaDatiCombinazione(Combinazione comb)
        {
        }

        /// <summary>
        /// Clears per-layer results before each combination, because some of them are accumulated
        /// rather than assigned (SpiqSisma is added to). The StratiValle loop leaves ks, ksw and
        /// the seismic values alone; the seismic methods shown only work on StratiMonte.
        /// </summary>
        private void ResetCalcolo()
        {
            ResZ.Clear();

            FZo = FZv = FZ = 0;
            for (int i = 1; i <= StratiMonte.Count; i++)
            {
                strato = StratiMonte[i - 1];
                strato.ps = strato.pt = strato.k = 0;
                strato.pq = strato.pc = strato.pw = 0;
                strato.Spit = strato.Oric = strato.Spiq = strato.Spic = strato.Sw = 0;
                strato.yneg = strato.spneg = strato.lneg = 0;
                strato.ks = strato.ksw = 0;
                strato.SpitSisma = strato.SpiqSisma = strato.SpicSisma = 0;
            }

            for (int i = 1; i <= StratiValle.Count; i++)
            {
                strato = StratiValle[i - 1];
                strato.ps = strato.pt = strato.k = 0;
                strato.pq = strato.pc = strato.pw = 0;
                strato.Spit = strato.Oric = strato.Spiq = strato.Spic = strato.Sw = 0;
                strato.yneg = strato.spneg = strato.lneg = 0;
            }
        }

        /// <summary>
        /// predimensionamento delle armature
        /// </summary>
        private void PredimensionamentoArmature()
        {
            // Re-runs every combination, scans the height in steps of 0.1 to find the governing
            // moment and axial force, then raises a trial steel area by 0.1 from a minimum until
            // the section passes, and picks bars and stirrups from that area. For FSezione 0 the
            // section is 100 wide and Fspessore·100 deep, with equal steel on both faces. The
            // results go to FDiam1, FNFerri1, FDiamStaffe1, FNferrist1 and FpassoStaffe1.
            sezStructCA s = null;
            double sig, Af1 = 0.79;
            double siga, sigc, nf;
            double FperArm;
            double staffa;
            int nrho, diam = 0, rho = 0, nBraccio;
            int diamStaffa;
            double delta = FCopr;
            double rhopot;
            bSezInsuff = false;

            zmaxT = TaglioMax = 0;
            sigmacmax = sigmafmax = zmax = Mmax = Nmax = zmaxC = MmaxC = NmaxC = 0;

            // ripetizione di ogni combinazione di carico
            for (int i = 1; i <= Combinazioni.Count; i++)
            {
                comb = Combinazioni[i - 1];
                CalcolaCombinazione(comb);
            }

            // predimensionamento armature
            if (FSezione == 0)
            {
                s = new sezRettCA("?", 100, Fspessore * 100);
                s.setAfCompressa(0.79);
                s.setAfTesa(0.79);
            }

            // coeff_n is static on sezStructCA, so this value applies to every section object
            // created afterwards as well.
            sezStructCA.coeff_n = FCoeffN;
            if (VerificheMetodo == 0)//stato limite di esercizio (tensioni)
            {
                for (double z = 0; z <= FH; z += 0.1)
                {
                    // Forces from GetSollecitazioni are rescaled, moment by 100000 and axial force
                    // by 1000, and the moment is taken as an absolute value before reaching the
                    // section methods.
                    GetSollecitazioni(z); FMom = FMom * 100000; FMom = Math.Abs(FMom); FN = FN * 1000;
                    nf = s.GetPFlsRXc(FMom, FN);
                    sigc = s.GetPFlsRSigmaC(FMom, FN, nf, 0);
                    // The station with the largest concrete stress and the station with the
                    // largest steel stress are tracked separately and can lie at different depths.
                    if (Math.Abs(sigc) > sigmacmax) { sigmacmax = Math.Abs(sigc); MmaxC = FMom; NmaxC = FN; zmaxC = z; }

                    if (FSezione == 0) siga = s.GetPFlsRSigmaF(FMom, FN, nf, Fspessore * 100 - FCopr);
                    else siga = s.GetPFlsRSigmaF(FMom, FN, nf, FDiaPali * 100 - FCopr);
                    if (Math.Abs(siga) > sigmafmax)
                    {
                        sigmafmax = Math.Abs(siga);
                        Mmax = FMom; Nmax = FN; zmax = z;
                    }

                    if (Math.Abs(FTaglio) > TaglioMax)
                    {
                        TaglioMax = Math.Abs(FTaglio);
                        zmaxT = FH - z;
                        // Minimum stirrup area from the peak shear, with a lever of 0.85 times the
                        // effective depth (depth·100 - FCopr); the divisor holds 3 for the
                        // continuous section and 2 for circular elements.
                        if (FSezione == 0) Afstaffemin = TaglioMax * 1000 * 100 / (3 * FSigmafAmm * 0.85 * (Fspessore * 100 - FCopr)); //Af minima staffe
                        else Afstaffemin = TaglioMax * 1000 * 100 / (2 * FSigmafAmm * 0.85 * (FDiaPali * 100 - FCopr)); //Af minima staffe
                    }
                }
                // The search starts at the larger of 8.04 and 0.15% of the gross area. Example:
                // Fspessore 0.8 gives 80·100·0.0015 = 12, so the search starts at 12.
                rho = 100; diam = 0; rhopot = 8.04;
                if (FSezione == 0)
                {
                    if (Fspessore * 100 * 100 * 0.0015 > rhopot) rhopot = (Fspessore * 100) * 100 * 0.0015;
                    Afmax = 120.64;// = 2*15*32     2 ferri ogni 15 cm φ32
                }
                else
                {
                    if (Math.Pow(FDiaPali / 2 * 100, 2) * Math.PI * 0.0015 > rhopot) rhopot = Math.Pow(FDiaPali / 2 * 100, 2) * Math.PI * 0.0015;
                    // For circular elements the upper bound is the count of 32 bars that fit
                    // around the reduced circumference, one bar per 6.4 of perimeter. Example:
                    // FDiaPali 1.0 and FCopr 5 give cir = π·90 = 282.7; 2·i·3.2 first exceeds it
                    // at i = 45, so Afmax = 44·8.04 = 353.9.
                    double cir = 2 * Math.PI * (FDiaPali * 100 - 2 * delta) / 2;
                    // in questo caso Afmax corrisponde all'area della max densità di ferri sulla circonferenza
                    for (int i = 1; i <= 100; i++) if (2 * i * 3.2 > cir) { Afmax = (i - 1) * 3.2 * 3.2 / 4 * Math.PI; break; }
                }
                Af1 = rhopot;

                // Steel grows by 0.1 until the steel stress at the governing moment and axial
                // force is within FSigmafAmm; if that never happens, Af1 ends just above Afmax and
                // the check after the branches reports an insufficient section.
                for (; Af1 <= Afmax; Af1 = Af1 + .1)
                {
                    if (FSezione == 0)
                    {
                        s.setAfCompressa(Af1);
                        s.setAfTesa(Af1);
                    }
                    nf = s.GetPFlsRXc(Mmax, Nmax);
                    if (FSezione == 0) siga = s.GetPFlsRSigmaF(Mmax, Nmax, nf, Fspessore * 100 - FCopr);
                    else siga = s.GetPFlsRSigmaF(Mmax, Nmax, nf, FDiaPali * 100 - FCopr);

                    if (Math.Abs(siga) <= FSigmafAmm)
                    {
                        break;
                    }
                }
                Afmin = Af1;
                zmaxS = FH - zmax;

                // The concrete search continues from the area the steel search reached, so Afmin
                // ends as the larger of the two requirements and zmaxS refers to whichever depth
                // governed.
                for (; Af1 <= Afmax; Af1 = Af1 + .1)
                {
                    if (FSezione == 0)
                    {
                        s.setAfCompressa(Af1);
                        s.setAfTesa(Af1);
                    }
                    nf = s.GetPFlsRXc(MmaxC, NmaxC);
                    sigc = s.GetPFlsRSigmaC(MmaxC, NmaxC, nf, 0);

                    if (Math.Abs(sigc) <= FSigmacAmm)
                    {
                        break;
                    }
                }

                if (Af1 > Afmin)
                {
                    Afmin = Af1;
                    zmaxS = FH - zmaxC;
                }
            }
            else if (VerificheMetodo == 1)//metodo SLU
            {
                // Kmin starts high so the first loaded station sets it; the station with the
                // lowest coefficient becomes the design point, and stations where both moment and
                // axial force are under 0.0001 are skipped.
                double Kmin = 100000;
                for (double z = 0; z <= FH; z += 0.1)
                {
                    GetSollecitazioni(z); FMom = FMom * 100000; FMom = Math.Abs(FMom); FN = FN * 1000;

                    if (Math.Abs(FMom) > 0.0001 && Math.Abs(FN) > 0.0001)
                    {
                        s.SLU(FN, 0, FMom);
                        if (s.Ks[s.ver_coeffmin] < Kmin)
                        {
                            Kmin = s.Ks[s.ver_coeffmin];
                            Mmax = FMom; Nmax = FN; zmax = z;
                        }
                    }
                    else if (Math.Abs(FMom) > 0.0001 && Math.Abs(FN) < 0.0001)
                    {
                        s.SLU(0, 0, FMom);
                        if (s.Ks[0] < Kmin)
                        {
                            Kmin = s.Ks[0];
                            Mmax = FMom; Nmax = FN; zmax = z;
                        }
                    }
                    else if (Math.Abs(FMom) < 0.0001 && Math.Abs(FN) > 0.0001)
                    {
                        s.SLU(FN, 0, 0);
                        if (s.Ks[0] < Kmin)
                        {
                            Kmin = s.Ks[0];
                            Mmax = FMom; Nmax = FN; zmax = z;
                        }
                    }

                    if (Math.Abs(FTaglio) > TaglioMax)
                    {
                        TaglioMax = Math.Abs(FTaglio);
                        zmaxT = FH - z;
                        double area, Vrd0;
                        // fctd and fcd are re-read from matCls each time a new peak shear is
                        // found; the inline unit comment refers to these values.
                        double fctd = Convert.ToDouble(matCls.get("fctd", 0d));// N/mm^2
                        double fcd = Convert.ToDouble(matCls.get("fcd", 0d));
                        double beta = 1;
                        double b, d, dc;
                        if (FSezione == 0) { b = 100; d = (int)(Fspessore * 100 - FCopr); }
                        else { b = FDiaPali * 100; d = (int)(FDiaPali * 100 - FCopr); }

                        // Shear above 0.3·fcd·b·d throws; here d is truncated to an integer before
                        // use.
                        area = 0.3 * fcd * b * d;
                        if (TaglioMax * 1000 > area) SetError("Tmax>0.30*fcd*b*d");

                        // The concrete term is 0.6·fctd·b·d, and the stirrups carry the excess
                        // over it, but never less than half of the shear. Example: shear 200000
                        // after scaling and Vrd0 150000 give dc = max(50000, 100000) = 100000.
                        Vrd0 = 0.6 * fctd * b * d * beta;
                        if ((TaglioMax * 1000 - Vrd0) > (TaglioMax * 1000 / 2)) dc = (TaglioMax * 1000 - Vrd0); else dc = TaglioMax * 1000 / 2;

                        double fyd = Convert.ToDouble(matFeB.get("fyd", 0d));
                        Afstaffemin = dc * 100 / (2 * fyd * 0.9 * d); //Af minima staffe
                    }
                }
                rho = 100; diam = 0; rhopot = 8.04;
                if (FSezione == 0)
                {
                    if (Fspessore * 100 * 100 * 0.0015 > rhopot) rhopot = (Fspessore * 100) * 100 * 0.0015;
                    Afmax = 120.64;// = 2*15*32     2 ferri ogni 15 cm φ32
                }
                else
                {
                    if (Math.Pow(FDiaPali / 2 * 100, 2) * Math.PI * 0.0015 > rhopot) rhopot = Math.Pow(FDiaPali / 2 * 100, 2) * Math.PI * 0.0015;
                    double cir = 2 * Math.PI * (FDiaPali * 100 - 2 * delta) / 2;
                    // in questo caso Afmax corrisponde all'area della max densità di ferri sulla circonferenza
                    for (int i = 1; i <= 100; i++) if (2 * i * 3.2 > cir) { Afmax = (i - 1) * 3.2 * 3.2 / 4 * Math.PI; break; }
                }
                Af1 = rhopot;

                // Same upward search as the stress branch, stopping once the section coefficient
                // exceeds Klim for the load case that governed the scan.
                for (; Af1 <= Afmax; Af1 = Af1 + .1)
                {
                    if (FSezione == 0)
                    {
                        s.setAfCompressa(Af1);
                        s.setAfTesa(Af1);
                    }
                    if (Math.Abs(Mmax) > 0.0001 && Math.Abs(Nmax) > 0.0001)
                    {
                        s.SLU(Nmax, 0, Mmax);
                        if (s.Ks[s.ver_coeffmin] > Klim)
                        {
                            break;
                        }
                    }
                    else if (Math.Abs(Mmax) > 0.0001 && Math.Abs(Nmax) < 0.0001)
                    {
                        s.SLU(0, 0, Mmax);
                        if (s.Ks[0] > Klim)
                        {
                            break;
                        }
                    }
                    else if (Math.Abs(Mmax) < 0.0001 && Math.Abs(Nmax) > 0.0001)
                    {
                        s.SLU(Nmax, 0, 0);
                        if (s.Ks[0] > Klim)
                        {
                            break;
                        }
                    }
                }
                Afmin = Af1;
                zmaxS = FH - zmax;
            }
            if (Afmin > Afmax) { SetError("Err_SezInsuff"); bSezInsuff = true; }
            else
            {
                // calcola diametri e numero ferri
                if (!GetNumFerri(Af1, ref rho, ref diam)) SetError("Err_SezInsuff");
                if (diam == 0 || rho == 0) SetError("Err_Internal");

                // GetNumFerri has set rho and diam; a zero in either means no layout, reported as
                // Err_Internal.
                nrho = rho;
                nBraccio = 0; diamStaffa = 0; staffa = 100;
                // Tries stirrup diameters 8 to 20 in steps of 2 and 3 to 20 legs, keeping the
                // layout whose area exceeds Afstaffemin by the least. Example: Afstaffemin 2.0 and
                // diameter 8 (0.503 per leg) give 4 legs = 2.01, an excess of 0.01.
                for (int i = 8; i <= 20; i = i + 2)
                {
                    for (int j = 3; j <= 20; j++)
                    {
                        FperArm = j * Math.Pow((double)i / 10, 2) / 4 * Math.PI;
                        sig = FperArm - Afstaffemin;
                        if (sig > 0 && sig < staffa)
                        {
                            staffa = sig; diamStaffa = i; nBraccio = j;
                        }
                    }
                }
                if (nBraccio == 0) throw (new Exception("Sezione insufficiente a Taglio"));

                // memorizza
                FDiam1 = diam;
                FNFerri1 = nrho;
                // staffe 1
                FDiamStaffe1 = diamStaffa;
                FNferrist1 = nBraccio;
                // Integer division: 100 / 3 legs gives a spacing of 33, not 33.3.
                FpassoStaffe1 = 100 / nBraccio;

                // memorizzati valori
                Fzetasez2 = 0;
                FDiam2 = 0;
                FNFerri2 = 0;
                FDiamStaffe2 = 0;
                FNferrist2 = 0;
                FpassoStaffe2 = 0;
            }
        }

        /// <summary>
        /// definisce la struttura strutturale del palo
        /// </summary>
        private void DefinisciStruttura()
        {
            // Builds the beam with z measured up from the bottom: node 1 at 0 with restraint v011,
            // then, walking Tratti from last to first, one node at FH - ys and one member per
            // segment, so member k joins nodes k and k+1. Each member gets a load that varies
            // linearly from P1 at its lower end to P2 at its upper end, the StratiMonte pressure
            // minus the StratiValle one. Example with FH 5 and segments [0,2], [2,5]: node 2 at 3,
            // node 3 at 5. The segment whose index is FNodoTir + 1 puts its node at FH - FHtir
            // with restraint v011. With no segments nothing is added.
            addLog(" DefinisciStruttura()");
            int numNodi = Tratti.Count;
            if (numNodi == 0) return;
            Tratto tratto;
            double P2, P1;

            // Phase 2 of FTipo 2 builds a separate model on tprimo that starts at -(FH - FDH - Ft)
            // and measures node positions from FDH + Ft.
            if (FTipo == 2 && Fase == 2)
            {
                double FHr = FH - (FDH + Ft);
                tprimo.AddSezione(((double)(1) * Math.Pow(Fspessore, 3) / 12), 0.6);
                tprimo.AddNodo(1, 0, -FHr, Struct2D.tVincolo.v011);

                for (int i = numNodi; i >= 1; i += -1)
                {
                    tratto = Tratti[i - 1];

                    if (i == 1)
                    {
                        tprimo.AddNodo(numNodi - i + 1, 0, 0, Struct2D.tVincolo.v011);
                        if (FFo != 0 || FFv != 0 || FM != 0) tprimo.AddCaricoNodo(numNodi - i + 1, FFv, FFo, FM, 1);
                    }
                    else
                        tprimo.AddNodo(numNodi - i + 1, 0, -FHr - (tratto.ys - (FDH + Ft)), Struct2D.tVincolo.v000);
                    tprimo.AddAsta(numNodi - i + 1, numNodi - i + 2, 1);

                    P1 = tratto.pim - tratto.piv;
                    P2 = tratto.psm - tratto.psv;
                    tprimo.AddCaricoAsta(numNodi - i + 1, P1, P2, 0, 0, 0, 1);
                }
                tprimo.AddCombinazioneCarico(1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
                ksforzi = 0.1;
                kspost = 10;
            }
            else
            {
                // Section properties of a strip of unit width: inertia Fspessore³/12 and area
                // Fspessore.
                struct2D.AddSezione(((double)(1) * Math.Pow(Fspessore, 3) / 12), 1 * Fspessore);
                struct2D.AddNodo(1, 0, 0, Struct2D.tVincolo.v011);

                for (int i = numNodi; i >= 1; i += -1)
                {
                    tratto = Tratti[i - 1];
                    if (i == 1)
                    {
                        // With FTipo 0 the top node gets restraint v001 and the applied loads FFv,
                        // FFo, FM; with a tie it gets v000 and no applied loads.
                        if (FTipo == 0)
                        {
                            struct2D.AddNodo(numNodi - i + 2, 0, FH - tratto.ys, Struct2D.tVincolo.v001);
                            if (FFo != 0 || FFv != 0 || FM != 0) struct2D.AddCaricoNodo(numNodi - i + 2, FFv, FFo, FM, 1);
                        }
                        else
                            struct2D.AddNodo(numNodi - i + 2, 0, FH - tratto.ys, Struct2D.tVincolo.v000);
                    }
                    else if (FTipo > 0 && i == FNodoTir + 1)
                        struct2D.AddNodo(numNodi - i + 2, 0, FH - FHtir, Struct2D.tVincolo.v011);
                    else
                        struct2D.AddNodo(numNodi - i + 2, 0, FH - tratto.ys, Struct2D.tVincolo.v000);
                    struct2D.AddAsta(numNodi - i + 1, numNodi - i + 2, 1);

                    P1 = tratto.pim - tratto.piv;
                    P2 = tratto.psm - tratto.psv;
                    struct2D.AddCaricoAsta(numNodi - i + 1, P1, P2, 0, 0, 0, 1);
                }

                // With a tie, its vertical component FZv is applied at node 1.
                if (FTipo > 0) struct2D.AddCaricoNodo(1, 0, FZv, 0, 1);

                struct2D.AddCombinazioneCarico(1, 1, 1, 1, 1, 1, 1, 1, 1, 1);
                ksforzi = 0.1;
                kspost = 10;
            }
        }

        /// <summary>
        /// calcola i nodi
        /// </summary>
        private void CalcolaNodi()
        {
            // Collects the depths where the load diagram changes: each layer top above FH, the end
            // of a negative-pressure zone (y + yneg), the tie depth in its layer, the water
            // levels, and finally FH. Values are appended in scan order, StratiMonte first and
            // then StratiValle, with no sorting. FNodoTir keeps its previous value when no node
            // equals FHtir exactly.
            addLog(" CalcolaNodi()");
            StratoTerreno s = null;
            Nodi.Clear();
            bool FlagSfiora;
            // Phase 2 of FTipo 2 starts at FDH + Ft and keeps only the layer tops that lie at or
            // below it.
            if (FTipo == 2 && Fase == 2)
            {
                Nodi.Add(FDH + Ft);
                for (int i = 1; i <= StratiMonte.Count; i++)
                {
                    s = StratiMonte[i - 1];

                    if (s.y >= FH) break;
                    if (s.y < FDH + Ft && s.y + s.s > FH) break;
                    if (s.y < FDH + Ft && s.y + s.s < FH) continue;
                    Nodi.Add(s.y);
                }
                for (int i = 1; i <= StratiValle.Count; i++)
                {
                    s = StratiValle[i - 1];

                    if (s.y >= FH) break;
                    if (s.y < FDH + Ft && s.y + s.s > FH) break;
                    if (s.y < FDH + Ft && s.y + s.s < FH) continue;
                    Nodi.Add(s.y);
                }
            }
            else
            {
                for (int i = 1; i <= StratiMonte.Count; i++)
                {
                    s = StratiMonte[i - 1];
                    if (s.y >= FH) break;
                    Nodi.Add(s.y);
                    if (s.yneg > 0) Nodi.Add(s.y + s.yneg);
                    if (i == FStratoTir) Nodi.Add(FHtir);
                    if (FlagFalda == 1 && FHwm < FH && (FHwm > s.y && FHwm <= s.y + s.s)) Nodi.Add(FHwm);
                }
                for (int i = 1; i <= StratiValle.Count; i++)
                {
                    s = StratiValle[i - 1];
                    if (s.y >= FH) break;
                    Nodi.Add(s.y);
                }
                // The StratiValle water level FHwv is measured from FDH, hence FHwv + FDH here and
                // in the pressure methods; the range test uses s, the last layer the loop above
                // visited.
                if (FlagFalda == 1 && FHwv + FDH < FH && (FHwv + FDH > s.y && FHwv + FDH <= s.y + s.s))
                {
                    Nodi.Add(FHwv + FDH);
                }
            }
            Nodi.Add(FH);

            // rimuove eventuali nodi con uguale quota
            do
            {
                // Only neighbouring equal values are merged, one per pass, repeating until a pass
                // removes nothing. Example: [0, 2, 2, 5] becomes [0, 2, 5].
                FlagSfiora = false;
                for (int i = 1; i < Nodi.Count; i++) if (Nodi[i - 1] == Nodi[i]) { Nodi.RemoveAt(i - 1); FlagSfiora = true; break; }
            } while (FlagSfiora);

            // determina la posizione del tirante
            for (int i = 1; i <= Nodi.Count; i++) if (Nodi[i - 1] == FHtir) { FNodoTir = i - 1; break; }

            addLog("  nodi creati: " + Nodi.Count.ToString());
            for (int i = 1; i <= Nodi.Count; i++) addLog(string.Format("   nodo {0}: z={1:0.##}", i, Nodi[i - 1]));
        }

        /// <summary>
        /// calcola i tratti
        /// </summary>
        private void CalcolaTratti()
        {
            addLog(" CalcolaTratti()");
            Tratti.Clear();

            // Segment i runs from Nodi[i] (ys) to Nodi[i + 1] (yi), so n nodes give n - 1
            // segments.
            for (int i = 0; i < Nodi.Count - 1; i++) Tratti.Add(new Tratto(Nodi[i], Nodi[i + 1]));

            // elimina eventuali tratti con s=0
            for (int i = 0; i < Tratti.Count - 1; i++)
            {
                Tratto tratto = Tratti[i];
                if (tratto.ys == tratto.yi)
                    Tratti.Remove(tratto);
            }
            addLog("  tratti creati: " + Tratti.Count.ToString());
        }

        /// <summary>
        /// metodo di calcolo comune alla paratia semplice e alla paratia con un ordine di tiranti:
        /// calcola il valore di Ft
        /// </summary>
        /// <returns>true oppure false nel caso in cui non si riesce a soddisfare le verifiche</returns>
        private bool Calcola_t01()
        {
            // Bisection on the residual from CalcolaSpinte over t in [0, 50], starting at 0.1 in
            // phase 2. Each pass halves the bracket and stops at an exact zero, at a relative
            // change below 0.00001 percent, or after 101 passes. Every evaluation rewrites FH, the
            // thrust fields and the layer pressures, so the state left behind belongs to the last
            // CalcolaSpinte(tetark) call.
            int maxIter = 100;
            double tetasup, crit1, crit2, prod, ca, tetark;
            double t = 0, tt = 50;

            if (FTipo == 2 && Fase == 2) t = 0.1;

            addLog(" Calcola_t01()");

            crit1 = CalcolaSpinte(t);
            crit2 = CalcolaSpinte(tt);

            // A root is sought only when the residual has opposite signs at the two ends. Example:
            // 30 at t = 0 and -20 at t = 50 give a negative product, so the search starts at
            // tetark = 25.
            if (crit1 * crit2 < 0)
            {
                tetark = (t + tt) / 2;

                for (int i = 0; i <= maxIter; i++)
                {
                    crit1 = CalcolaSpinte(t);
                    crit2 = CalcolaSpinte(tetark);
                    prod = crit1 * crit2;
                    if (prod == 0) break;
                    else if (prod < 0) tt = tetark;
                    else if (prod > 0) t = tetark;
                    ca = (t + tt) / 2;
                    if (ca == 0) break;
                    // Relative change of the midpoint in percent; ca reaching 0 stops the loop
                    // before this division.
                    tetasup = Math.Abs((ca - tetark) / ca) * 100;
                    if (tetasup < 0.00001) break;
                    tetark = ca;
                }
                addLog("  tr=" + tetark.ToString("0.####"));
                return true;
            }
            else
            {
                // non è stato possibile calcolare la quota Ft
                Ft = Ftstar = 0;
                // With no sign change, Ft is zeroed and FH set back to FDH before
                // Err_ImpossibileCalc is thrown.
                FH = FDH;
                IsCalc = false;
                SetError("Err_ImpossibileCalc");
                return false;
            }
        }

        private bool Calcola_t2()
        {
            addLog(" Calcola_t2()");
            double[] k = { 0, 0.05, 0.1, 0.14545, 0.2, 0.26363 };
            double[] sigma = { 0.2182, 0.3, 0.3546, 0.4, 0.4546, 0.5 };
            double ks, k1 = 0, sigmaN;
            double t;

            ks = 0;
            CalcolaCoeffCoulomb();
            for (int i = 1; i <= StratiMonte.Count; i++)
            {
                StratoTerreno s = StratiMonte[i - 1];
                if (s.y + s.s <= 1.5 * FDH) ks = ks + (s.k * s.s);
                else ks = ks + (s.k * (1.5 * FDH - s.y));
            }

            // Ft viene valutata in percentuale di FDH
            sigmaN = ks / (1.5 * FDH);
            for (int i = 0; i < 5; i++)
            {
                if (sigmaN >= sigma[i] && sigmaN <= sigma[i + 1])
                {
                    k1 = k[i] + (sigmaN - sigma[i]) * (k[i + 1] - k[i]) / (sigma[i + 1] - sigma[i]);
                    break;
                }
            }
            t = k1 * FDH;
            t = 0.43;
            Ft = t;

            // Called only while Fase is 1, so CalcolaSpinte sets FH = FDH + t and Ft = t again and
            // refreshes all thrusts for this value.
            CalcolaSpinte(t);
            return true;
        }

        /// <summary>
        /// calcola sollecitazioni e verifiche
        /// </summary>
        private void SollecitazionieVerifiche()
        {
            addLog(" SollecitazionieVerifiche()");
            // 101 stations from 0 to FH at FH/100; GetPressioni uses the station depth directly,
            // while GetVerifiche converts it to the beam coordinate FH - z.
            double ystep = FH / 100;
            for (int i = 0; i <= 100; i++)
            {
                GetPressioni(i * ystep);
                GetVerifiche(i * ystep);
                resZ = new ResZi(i * ystep, FPressM, FPressV, FMom, FTaglio, FN);
                ResZ.Add(resZ);
                addLog("  " + resZ.ToString());
                resZ.Af = FAf;
                resZ.Afc = FAfc;
                resZ.Afstaffe = FAfstaffe;
                // Which result fields are filled depends on the method: stresses for
                // VerificheMetodo 0, ultimate values for 1 with condizioneSL 0, and stresses again
                // for 1 with condizioneSL above 0.
                if (VerificheMetodo == 0)
                {
                    resZ.xc = Fxc;
                    resZ.sigmac = Fsigmac;
                    resZ.sigmaf = Fsigmaf;
                    resZ.tau = Ftau;
                    resZ.sigmastaffe = Fsigmastaffe;
                }
                else if (VerificheMetodo == 1 && condizioneSL == 0)
                {
                    resZ.Mu = FMu;
                    resZ.Nu = FNu;
                    resZ.K = FK;
                    resZ.VerificaFless = VerificaFless;
                    resZ.Vcu = FVcu;
                    resZ.Vsu = FVsu;
                    resZ.VerificaTaglio = VerificaTaglio;
                }
                else if (VerificheMetodo == 1 && condizioneSL > 0)
                {
                    resZ.xc = Fxc;
                    resZ.sigmac = Fsigmac;
                    resZ.sigmaf = Fsigmaf;
                }
            }
        }

        /// <summary>
        /// azzera le pressioni e i carichi
        /// </summary>
        private void AzzeraPressioni()
        {
            // Clears layer pressures before CalcolaSpinte refills them; pw is set only when water
            // applies, so without this step values from an earlier trial would remain.
            for (int i = 1; i <= StratiMonte.Count; i++)
            {
                strato = StratiMonte[i - 1];
                strato.ps = strato.pt = strato.pw = strato.pc = strato.pq = 0;
            }
            for (int i = 1; i <= StratiValle.Count; i++)
            {
                strato = StratiValle[i - 1];
                strato.ps = strato.pt = strato.pw = strato.pc = strato.pq = 0;
            }
        }

        /// <summary>
        /// For each segment the StratiMonte pressure at the top end takes the value below the
        /// boundary (p2) and at the bottom end the value above it (p), so both ends use the
        /// segment's own layer; negative values are clipped to 0.
        /// </summary>
        private void CalcolaPressioniTratti()
        {
            addLog(" CalcolaPressioniTratti()");
            double ps, pi, p2s, p2i;
            Tratto tratto;
            for (int i = 1; i <= Tratti.Count; i++)
            {
                tratto = Tratti[i - 1];

                GetPressioneMonte(tratto.ys, out ps, out p2s);
                if (ps < 0) ps = 0; if (p2s < 0) p2s = 0;
                tratto.psm = p2s;

                GetPressioneMonte(tratto.yi, out pi, out p2i);
                if (pi < 0) pi = 0; if (p2i < 0) p2i = 0;
                tratto.pim = pi;

                // The StratiValle side loads a segment only when its top is at or below FDH; a
                // segment starting above FDH gets 0 at both ends.
                if (tratto.ys >= FDH)
                {
                    GetPressioneValle(tratto.ys, out ps, out p2s);
                    tratto.psv = p2s;

                    GetPressioneValle(tratto.yi, out pi, out p2i);
                    tratto.piv = pi;
                }
                else tratto.piv = tratto.psv = 0;

                addLog(string.Format("  tratto {0}: ys({1,6:0.####})={3,6:0.####} yi({2,6:0.####})={4,6:0.####} ", i, tratto.ys, tratto.yi, ps, pi));
            }
        }

        /// <summary>
        /// calcola i carichi di monte e di valle
        /// </summary>
        /// <returns></returns>
        private int CalcolaCarichi()
        {
            // Uniform surcharge thrust per layer: FQm·ki·hi·k, where ki = sin 90° / sin(90° +
            // epsi) = 1/cos(epsi). Example: FQm 10, epsi 0, k 0.333, hi 3 give A = 10. Horizontal
            // and vertical parts use the wall friction angle delta, and the arm is the layer
            // mid-height above FH.
            addLog("   CalcolaCarichi()");
            StratoTerreno s;
            double beta = Math.PI / 2, psi, ki, A, hi, epsi, hii;

            if (FQm != 0)
            {
                FLaqqm = FVeqm = FOrqm = FSpiqm = 0;
                epsi = FEpsm * Math.PI / 180;
                hii = 0;
                for (int i = 0; i < StratiMonte.Count; i++)
                {
                    s = StratiMonte[i];
                    if (s.y >= FH) break;
                    if (s.y + s.s >= FH) hi = FH - s.y;
                    else hi = s.s;
                    hii = hii + hi;

                    psi = s.delta * Math.PI / 180;
                    ki = Math.Sin(beta) / Math.Sin(beta + epsi);
                    if (FTipo == 2 && Fase == 2)
                    {
                        // In phase 2 of FTipo 2 only the part below FDH + Ft counts; layers lying
                        // wholly above it are skipped.
                        if (s.y < FDH + Ft && s.y + hi > FDH + Ft) hi = s.y + hi - (FDH + Ft);
                        else if (s.y + s.s < FDH + Ft) continue;
                    }
                    A = FQm * ki * hi * s.k;
                    s.Spiq = A;
                    FSpiqm = FSpiqm + A;
                    FOrqm = FOrqm + ((A) * Math.Sin(beta - psi));
                    FVeqm = FVeqm + ((A) * Math.Cos(beta - psi));
                    // Arm of the layer mid-point above FH. Example: FH 8 and a layer from 0 to 3
                    // give hii = 3 and 8 - 3 + 1.5 = 6.5.
                    hi = FH - hii + hi / 2;
                    FLaqqm = FLaqqm + A * hi;
                    // pq is the constant surcharge pressure of the layer, later added to the
                    // interpolated soil pressure by GetPressioneMonte.
                    s.pq = FQm * ki * s.k;
                }
                if (FSpiqm != 0)
                    FLanqm = FLaqqm / FSpiqm;
            }
            if (FQv != 0)
            {
                FLaqqv = FVeqv = FOrqv = FSpiqv = 0;
                epsi = FEpsv * Math.PI / 180;
                hii = 0;
                for (int i = 0; i < StratiValle.Count; i++)
                {
                    s = StratiValle[i];
                    if (s.y >= FH) break;
                    if (s.y + s.s >= FH) hi = FH - s.y;
                    else hi = s.s;
                    hii = hii + hi;

                    psi = s.delta * Math.PI / 180;
                    ki = Math.Sin(beta) / Math.Sin(beta + epsi);
                    if (FTipo == 2 && Fase == 2)
                    {
                        if (s.y < FDH + Ft && s.y + hi > FDH + Ft) hi = s.y + hi - (FDH + Ft);
                        else if (s.y + s.s < FDH + Ft) continue;
                    }
                    A = FQv * ki * hi * s.k;
                    FSpiqv = FSpiqv + A;
                    FOrqv = FOrqv + ((A) * Math.Sin(beta - psi));
                    FVeqv = FVeqv + ((A) * Math.Cos(beta - psi));
                    // Same arm, with FDH also subtracted for the StratiValle layers.
                    hi = FH - FDH - hii + hi / 2;
                    FLaqqv = FLaqqv + A * hi;
                    s.pq = FQv * ki * s.k;
                }
                if (FSpiqv != 0)
                    FLanqv = FLaqqv / FSpiqv;
            }

            return 1;
        }

        /// <summary>
        /// calcola le spinte per il terreno lato monte e lato valle
        /// </summary>
        /// <returns></returns>
        private int CalcolaSpintaTerreno()
        {
            // Soil thrust layer by layer as a trapezoid: the load from the layers above is carried
            // as h, an equivalent height of the current soil. Each trapezoid's force, top pressure
            // ps, bottom pressure pt and centroid are added into the totals and their moment about
            // FH; below the water level gamma - 1 is used instead of gamma.
            addLog("   CalcolaSpintaTerreno()");
            double beta = Math.PI / 2, psi, h, l, MomTm, HsuHm, l1, l2, M;
            double den, e, delta;
            StratoTerreno stratoA, stratoPrec;
            double i = 0, HsuHm2, Mi;
            double M1;
            double HsuHv, Mvi;

            // l accumulates depth to the bottom of the current layer, so FH - l plus the centroid
            // offset is the height of each resultant above FH.
            l = 0;

            FVetm = FOrtm = 0; FSpitm = MomTm = 0;
            den = e = delta = 0; HsuHm = 0;

            for (int j = 0; j < StratiMonte.Count; j++)
            {
                stratoA = StratiMonte[j];
                if (j > 0) stratoPrec = StratiMonte[j - 1]; else stratoPrec = null;

                if (stratoA.y >= FH) break;
                if (stratoA.y + stratoA.s >= FH) den = FH - stratoA.y;
                else den = stratoA.s;
                psi = stratoA.delta * Math.PI / 180;

                //gradiente del triangolo delle pressioni da piano campagna fino allo strato corrente
                if (j != 0)
                {
                    // h turns the overburden of the layer above into a height of the current soil:
                    // previous gamma e times (previous h i plus previous thickness delta), over
                    // the current gamma. Example: 2 of gamma 1.8 above a layer of gamma 2.0 gives
                    // h = 1.8/2.0·2 = 1.8.
                    if (FlagFalda == 1)
                    {
                        if (FHwm > stratoPrec.y && FHwm < stratoPrec.y + delta)
                            h = (e - (double)(1)) / (stratoA.gamma - ((double)(1))) * (i + (stratoPrec.y + delta - FHwm));
                        else if (Math.Abs(FHwm - (stratoPrec.y + delta)) < 0.001)
                            h = e / (stratoA.gamma - 1) * (i + delta);
                        else
                            h = e / stratoA.gamma * (i + delta);
                    }
                    else h = e / stratoA.gamma * (i + delta);
                }
                else h = 0;

                // Layer crossed by the water level FHwm: the dry part above it and the part below
                // it, using gamma - 1, are handled as two trapezoids, each with its own force,
                // centroid and arm.
                if (FlagFalda == 1 && FHwm > stratoA.y && FHwm < stratoA.y + den)
                {
                    l = l + FHwm - stratoA.y;
                    // Mi is the triangular part 0.5·gamma·H²·k and Mvi the rectangular part
                    // gamma·k·h·H, so M = Mi + Mvi and the centroid height above the bottom of the
                    // part is (Mvi·H/2 + Mi·H/3)/M.
                    Mi = 0.5 * stratoA.gamma * Math.Pow(FHwm - stratoA.y, 2) * stratoA.k;
                    Mvi = 0.5 * stratoA.gamma * Math.Pow(FHwm - stratoA.y, 2) * stratoA.k * 2 * h / (FHwm - stratoA.y);
                    if ((FHwm - stratoA.y) > 0) M = 0.5 * stratoA.gamma * Math.Pow(FHwm - stratoA.y, 2) * stratoA.k * ((double)(1) + 2 * h / (FHwm - stratoA.y));
                    else M = 0;
                    // ps is the pressure at the layer top; PressAcquaM is the pressure at the
                    // water level, the end point GetPressioneMonte interpolates to for the part
                    // above it.
                    stratoA.ps = stratoA.gamma * stratoA.k * h;
                    PressAcquaM = stratoA.gamma * (FHwm - stratoA.y) * stratoA.k * ((double)(1) + h / (FHwm - stratoA.y));
                    if ((FHwm - stratoA.y) != 0 && j != 0) HsuHm = (Mvi * (FHwm - stratoA.y) / 2 + Mi * (FHwm - stratoA.y) / 3) / M;
                    else if ((FHwm - stratoA.y) > 0 && j == 0) HsuHm = (FHwm - stratoA.y) / 3;
                    else HsuHm = 0;
                    l1 = FH - l + HsuHm;
                    FSpitm = FSpitm + M;
                    MomTm = MomTm + M * l1;
                    HsuHm2 = M * Math.Sin(beta - psi);
                    HsuHv = M * Math.Cos(beta - psi);
                    FOrtm = FOrtm + HsuHm2;
                    FVetm = FVetm + HsuHv;
                    i = h;

                    // The overburden down to the water level is re-expressed as a height of soil
                    // with gamma - 1 for the part below.
                    h = stratoA.gamma / (stratoA.gamma - 1) * (FHwm - stratoA.y + i);
                    l = l + stratoA.y + den - FHwm;
                    Mi = 0.5 * (stratoA.gamma - 1) * Math.Pow(den - (FHwm - stratoA.y), 2) * (stratoA.k);
                    Mvi = 0.5 * (stratoA.gamma - 1) * Math.Pow(den - (FHwm - stratoA.y), 2) * (stratoA.k) * 2 * h / (den - (FHwm - stratoA.y));
                    if ((den - (FHwm - stratoA.y)) == 0) M1 = 0;
                    else M1 = 0.5 * (stratoA.gamma - 1) * Math.Pow(den - (FHwm - stratoA.y), 2) * (stratoA.k) * ((double)(1) + 2 * h / (den - (FHwm - stratoA.y)));
                    stratoA.Spit = M + M1;
                    if ((den - (FHwm - stratoA.y)) == 0) stratoA.pt = 0;
                    else stratoA.pt = (stratoA.gamma - 1) * (den - (FHwm - stratoA.y)) * (stratoA.k) * ((double)(1) + h / (den - (FHwm - stratoA.y)));
                    if ((den - (FHwm - stratoA.y)) > 0) HsuHm = (Mvi * (den - (FHwm - stratoA.y)) / 2 + Mi * (den - (FHwm - stratoA.y)) / 3) / M1;
                    else HsuHm = 0;
                    l2 = FH - l + HsuHm;
                    FSpitm = FSpitm + M1;
                    MomTm = MomTm + M1 * l2;
                    HsuHm2 = M1 * Math.Sin(beta - psi);
                    HsuHv = M1 * Math.Cos(beta - psi);
                    FOrtm = FOrtm + HsuHm2;
                    FVetm = FVetm + HsuHv;
                    i = h;
                }
                else if (FlagFalda == 1 && stratoA.y >= FHwm)
                {
                    // Layer lying wholly below FHwm: one trapezoid with gamma - 1.
                    l = l + den;
                    Mi = 0.5 * (stratoA.gamma - 1) * Math.Pow(den, 2) * (stratoA.k);
                    Mvi = 0.5 * (stratoA.gamma - 1) * Math.Pow(den, 2) * (stratoA.k) * ((double)(2)) * h / den;
                    if (((double)(den)) > 0) M1 = 0.5 * (stratoA.gamma - 1) * Math.Pow(den, 2) * (stratoA.k) * ((double)(1) + 2 * h / den);
                    else M1 = 0;
                    if (den > 0) stratoA.pt = (stratoA.gamma - 1) * den * (stratoA.k) * ((double)(1) + h / den);
                    else stratoA.pt = 0;
                    stratoA.ps = (stratoA.gamma - 1) * (stratoA.k) * h;
                    if (den > 0 && j != 0) HsuHm = (Mvi * den / 2 + Mi * den / 3) / M1;
                    else if (den > 0 && j == 0) HsuHm = den / 3;
                    else HsuHm = 0;
                    l2 = FH - l + HsuHm;
                    stratoA.Spit = M1;
                    FSpitm = FSpitm + M1;
                    MomTm = MomTm + M1 * l2;
                    HsuHm2 = M1 * Math.Sin(beta - psi);
                    HsuHv = M1 * Math.Cos(beta - psi);
                    FOrtm = FOrtm + HsuHm2;
                    FVetm = FVetm + HsuHv;
                    i = h;
                }
                else
                {
                    // Dry layer. Example: gamma 2.0, k 0.333, den 3, h 1.8 give M1 =
                    // 0.5·2·9·0.333·(1 + 3.6/3) = 6.6, ps = 2·0.333·1.8 = 1.2 and pt =
                    // 2·3·0.333·1.6 = 3.2, matching (1.2 + 3.2)/2·3.
                    l = l + den;
                    Mi = 0.5 * stratoA.gamma * Math.Pow(den, 2) * (stratoA.k);
                    Mvi = 0.5 * stratoA.gamma * Math.Pow(den, 2) * (stratoA.k) * ((double)(2)) * h / den;
                    if (den > 0) M1 = 0.5 * stratoA.gamma * Math.Pow(den, 2) * (stratoA.k) * ((double)(1) + 2 * h / den);
                    else M1 = 0;
                    if (den > 0) stratoA.pt = stratoA.gamma * den * (stratoA.k) * ((double)(1) + h / den);
                    else stratoA.pt = 0;
                    stratoA.ps = stratoA.gamma * (stratoA.k) * h;
                    stratoA.Spit = M1;
                    // The first layer has h = 0, a pure triangle, so its centroid is den/3 above
                    // its bottom.
                    if (den > 0 && j != 0) HsuHm = (Mvi * den / 2 + Mi * den / 3) / M1;
                    else if (den > 0 && j == 0) HsuHm = den / 3;
                    else HsuHm = 0;
                    l2 = FH - l + HsuHm;
                    FSpitm = FSpitm + M1;
                    MomTm = MomTm + M1 * l2;
                    HsuHm2 = M1 * Math.Sin(beta - psi);
                    HsuHv = M1 * Math.Cos(beta - psi);
                    FOrtm = FOrtm + HsuHm2;
                    FVetm = FVetm + HsuHv;
                    i = h;
                }

                // The current gamma, thickness and equivalent height are carried to the next
                // layer.
                i = h;
                delta = den;
                e = stratoA.gamma;
            }
            // Resultant arm = sum of force × height divided by the total force, 0 when there is no
            // positive thrust.
            if (FSpitm > 0) FLantm = MomTm / FSpitm; else FLantm = 0;

            // The StratiValle side repeats the scheme with the water level at FHwv + FDH, and
            // measures arms from the layer bottom stratoA.y + den instead of a running depth.
            l = FSpitv = FOrtv = FVetv = MomTm = 0;
            den = e = delta = HsuHm = i = 0;
            for (int j = 0; j < StratiValle.Count; j++)
            {
                stratoA = StratiValle[j];
                if (j > 0) stratoPrec = StratiValle[j - 1]; else stratoPrec = null;
                if (stratoA.y >= FH) break;
                if (stratoA.s >= FH - stratoA.y) den = FH - stratoA.y;
                else den = stratoA.s;
                psi = stratoA.delta * Math.PI / 180;

                //gradiente del triangolo delle pressioni da piano campagna fino allo strato corrente
                if (j != 0)
                {
                    if (FlagFalda == 1)
                    {
                        if (FHwv + FDH > stratoPrec.y && FHwv + FDH < stratoPrec.y + delta)
                            h = e / stratoA.gamma * (i + (stratoA.y + delta - (FHwv + FDH)));
                        else if (Math.Abs(FHwv + FDH - (stratoPrec.y + delta)) < 0.001)
                            h = e / (stratoA.gamma - ((double)(1))) * (i + delta);
                        else
                            h = e / stratoA.gamma * (i + delta);
                    }
                    else h = e / stratoA.gamma * (i + delta);
                }
                else h = 0;

                if (FlagFalda == 1 && FDH + FHwv > stratoA.y && FHwv < stratoA.y - FDH + den)
                {
                    Mi = 0.5 * stratoA.gamma * Math.Pow((FHwv + FDH) - stratoA.y, 2) * (stratoA.k);
                    Mvi = 0.5 * stratoA.gamma * Math.Pow((FHwv + FDH) - stratoA.y, 2) * (stratoA.k) * 2 * h / ((FHwv + FDH) - stratoA.y);
                    if ((FHwv + FDH) - stratoA.y > 0) M = 0.5 * stratoA.gamma * Math.Pow(FDH + FHwv - stratoA.y, 2) * stratoA.k * ((double)(1) + 2 * h / (FDH + FHwv - stratoA.y));
                    else M = 0;
                    stratoA.ps = stratoA.gamma * stratoA.k * h;
                    PressAcquaV = stratoA.gamma * (FHwv + FDH - stratoA.y) * stratoA.k * ((double)(1) + h / (FHwv + FDH - stratoA.y));
                    if ((FHwv + FDH - stratoA.y) != 0 && j != 0) HsuHm = (Mvi * (FHwv + FDH - stratoA.y) / 2 + Mi * (FHwv + FDH - stratoA.y) / 3) / M;
                    else if ((FHwv + FDH - stratoA.y) > 0 && j == 0) HsuHm = (FHwv + FDH - stratoA.y) / 3;
                    else HsuHm = 0;
                    l1 = FH - (FHwv + FDH) + HsuHm;
                    FSpitv = FSpitv + M;
                    MomTm = MomTm + M * l1;
                    HsuHm2 = M * Math.Sin(beta - psi);
                    HsuHv = M * Math.Cos(beta - psi);
                    FOrtv = FOrtv + HsuHm2;
                    FVetv = FVetv + HsuHv;
                    i = h;

                    // parte dello strato sotto falda
                    h = stratoA.gamma / (stratoA.gamma - 1) * (FHwv + FDH - stratoA.y + i);
                    Mi = 0.5 * (stratoA.gamma - 1) * Math.Pow((stratoA.y + den) - (FHwv + FDH), 2) * (stratoA.k);
                    Mvi = 0.5 * (stratoA.gamma - 1) * Math.Pow((stratoA.y + den) - (FHwv + FDH), 2) * (stratoA.k) * 2 * h / (stratoA.y + den - (FHwv + FDH));
                    if ((stratoA.y + den) - (FHwv + FDH) == 0) M1 = 0;
                    else M1 = 0.5 * (stratoA.gamma - 1) * Math.Pow((stratoA.y + den) - (FHwv + FDH), 2) * (stratoA.k) * ((double)(1) + 2 * h / ((stratoA.y + den) - (FHwv + FDH)));
                    stratoA.Spit = M + M1;
                    if ((stratoA.y + den) - (FHwv + FDH) == 0) stratoA.pt = 0;
                    else stratoA.pt = (stratoA.gamma - 1) * ((stratoA.y + den) - (FHwv + FDH)) * (stratoA.k) * ((double)(1) + h / ((stratoA.y + den) - (FHwv + FDH)));
                    if ((stratoA.y + den) - (FHwv + FDH) > 0) HsuHm = (Mvi * (stratoA.y + den - (FHwv + FDH)) / 2 + Mi * (stratoA.y + den - (FHwv + FDH)) / 3) / M1;
                    else HsuHm = 0;
                    // Arm of the part below the water: height of its centroid above FH.
                    l2 = FH - (stratoA.y + den) + HsuHm;
                    FSpitv = FSpitv + M1;
                    MomTm = MomTm + M1 * l2;
                    HsuHm2 = M1 * Math.Sin(beta - psi);
                    HsuHv = M1 * Math.Cos(beta - psi);
                    FOrtv = FOrtv + HsuHm2;
                    FVetv = FVetv + HsuHv;
                    i = h;
                }
                else if (FlagFalda == 1 && stratoA.y >= FHwv + FDH)
                {
                    Mi = 0.5 * (stratoA.gamma - 1) * Math.Pow(den, 2) * (stratoA.k);
                    Mvi = 0.5 * (stratoA.gamma - 1) * Math.Pow(den, 2) * (stratoA.k) * ((double)(2)) * h / den;
                    if (den > 0) M1 = 0.5 * (stratoA.gamma - 1) * Math.Pow(den, 2) * (stratoA.k) * ((double)(1) + 2 * h / den);
                    else M1 = 0;
                    if (den > 0) stratoA.pt = (stratoA.gamma - 1) * den * (stratoA.k) * ((double)(1) + h / den);
                    else stratoA.pt = 0;
                    stratoA.ps = (stratoA.gamma - 1) * (stratoA.k) * h;
                    if (den > 0 && j != 0) HsuHm = (Mvi * den / 2 + Mi * den / 3) / M1;
                    else if (den > 0 && j == 0) HsuHm = den / 3;
                    else HsuHm = 0;
                    l2 = FH - (stratoA.y + den) + HsuHm;
                    stratoA.Spit = M1;
                    FSpitv = FSpitv + M1;
                    MomTm = MomTm + M1 * l2;
                    HsuHm2 = M1 * Math.Sin(beta - psi);
                    HsuHv = M1 * Math.Cos(beta - psi);
                    FOrtv = FOrtv + HsuHm2;
                    FVetv = FVetv + HsuHv;
                    i = h;
                }
                else
                {
                    Mi = 0.5 * stratoA.gamma * Math.Pow(den, 2) * (stratoA.k);
                    Mvi = 0.5 * stratoA.gamma * Math.Pow(den, 2) * (stratoA.k) * ((double)(2)) * h / den;
                    if (den > 0) M1 = 0.5 * stratoA.gamma * Math.Pow(den, 2) * (stratoA.k) * ((double)(1) + 2 * h / den);
                    else M1 = 0;
                    if (den > 0) stratoA.pt = stratoA.gamma * den * (stratoA.k) * ((double)(1) + h / den);
                    else stratoA.pt = 0;
                    stratoA.ps = stratoA.gamma * (stratoA.k) * h;
                    stratoA.Spit = M1;
                    if (den > 0 && j != 0) HsuHm = (Mvi * den / 2 + Mi * den / 3) / M1;
                    else if (den > 0 && j == 0) HsuHm = den / 3;
                    else HsuHm = 0;
                    l2 = FH - (stratoA.y + den) + HsuHm;
                    FSpitv = FSpitv + M1;
                    MomTm = MomTm + M1 * l2;
                    HsuHm2 = M1 * Math.Sin(beta - psi);
                    HsuHv = M1 * Math.Cos(beta - psi);
                    FOrtv = FOrtv + HsuHm2;
                    FVetv = FVetv + HsuHv;
                    i = h;
                }
                i = h;
                delta = den;
                e = stratoA.gamma;
            }
            if (FSpitv > 0) FLantv = MomTm / FSpitv; else FLantv = 0;

            return 1;
        }

        /// <summary>
        /// Fills k for every layer with the Coulomb formula for a wall at 90°. StratiMonte:
        /// sin²(90+fi) /
        /// (sin(90-delta)·(1+√(sin(fi+delta)·sin(fi-epsi)/(sin(90-delta)·sin(90+epsi))))²).
        /// Example: fi 30, delta 0, epsi 0 give 0.75 / 1.5² = 0.333.
        /// </summary>
        private int CalcolaCoeffCoulomb()
        {
            addLog("   CalcolaCoeffCoulomb()");
            double angbeta = Math.PI / 2, fi, delta, epsi, ctpsi, psi, den;
            StratoTerreno s;
            for (int i = 0; i < StratiMonte.Count; i++)
            {
                s = StratiMonte[i];
                fi = s.fi * Math.PI / 180;
                delta = s.delta * Math.PI / 180;
                epsi = FEpsm * Math.PI / 180;

                ctpsi = Math.Pow(Math.Sin(angbeta + fi), 2);
                den = Math.Pow(Math.Sin(angbeta), 2) * Math.Sin(angbeta - delta);
                psi = (Math.Sin(fi + delta) * Math.Sin(fi - epsi) );
                psi = psi / (Math.Sin(angbeta - delta) * Math.Sin(angbeta + epsi) );
                psi = 1 + Math.Sqrt(psi);
                psi = Math.Pow(psi, 2);
                s.k = ctpsi / (den * psi);
            }
            // StratiValle uses the passive form with a minus before the root. Example: fi 30,
            // delta 0, epsi 0 give 0.75 / 0.5² = 3.0, which is then divided by FCs.
            for (int i = 0; i < StratiValle.Count; i++)
            {
                s = StratiValle[i];
                fi = s.fi * Math.PI / 180;
                delta = s.delta * Math.PI / 180;
                epsi = FEpsv * Math.PI / 180;
                ctpsi = Math.Pow(Math.Sin(angbeta - fi), 2);
                den = Math.Pow(Math.Sin(angbeta), 2) * Math.Sin(angbeta + delta);
                psi = Math.Sin(fi + delta) * Math.Sin(fi + epsi) / (Math.Sin(angbeta + delta) * Math.Sin(angbeta + epsi));
                psi = 1 - Math.Sqrt(psi);
                psi = Math.Pow(psi, 2);
                s.k = ctpsi / (den * psi)/FCs;
            }
            return 1;
        }

        /// <summary>
        /// calcola le spinte per il calcolo con la formula di coulomb
        /// </summary>
        /// <param name="t">valore di ricerca</param>
        /// <returns></returns>
        private double CalcolaSpinte(double t)
        {
            // Sets FH for the trial t, clears all thrusts and layer pressures, recomputes each
            // contribution, handles zones of negative StratiMonte pressure, and combines the
            // totals. It returns a moment residual whose sign change Calcola_t01 looks for.
            addLog("  CalcolaSpinte(t=" + t.ToString("0.####") + ")");
            StratoTerreno s;
            double Sm, Sib, Smacc;
            double Sm3 = 0, fattoresic = 0;

            // Outside phase 2 the trial value also becomes Ft.
            if (FTipo == 2 && Fase == 2) FH = FDH + Ft + t;
            else { FH = FDH + t; Ft = t; }

            // azzera le spinte
            FSpa = FSpitm = FSpiqm = FSpiwm = FSpicm = 0;
            FSpor = FOrtm = FOrqm = FOrwm = FOrcm = FDeltasm = 0;
            FSpve = FVetm = FVeqm = FVecm = 0;
            FSpp = FSpitv = FSpiqv = FSpiwv = FSpicv = 0;
            FSporp = FOrtv = FOrqv = FOrwv = FOrcv = 0;
            FSpvep = FVetv = FVeqv = FVecv = 0;
            FLda = FLdp = FLantm = FLantv = FLanqm = FLanqv = FLanwm = FLanwv = FLancm = FLancv = FLansm = 0;
            AltezzaCM = SpNegM = LNegM = LNegParzM = 0;

            // Order matters: each layer's k must exist before the soil, surcharge and cohesion
            // passes use it, and the soil pass writes the ps and pt that the negative-pressure
            // search below reads through GetPressioneMonte.
            AzzeraPressioni();
            CalcolaCoeffCoulomb();
            CalcolaSpintaTerreno();
            CalcolaCarichi();

            if (FlagFalda == 1)
            {
                // The water thrust is computed only when a water level lies above FH on at least
                // one side.
                if (FHwm < FH || FHwv + FDH < FH) CalcolaSpintaIdrostatica();
            }

            CalcolaCoesione();

            // The seismic methods run only with FlagSisma 1, that is only in the pre-pass; at
            // other times the increment is only the fixed FSisma.
            if (NormaSisma == 0) { if (Fs > 0 && FlagSisma == 1) CalcolaSpintaSisma(); }
            else if (NormaSisma == 1) { if (Kh > 0 && FlagSisma == 1) CalcolaSpintaSismaOrd2003(); }
            
            // For each StratiMonte layer down to FH, CalcolaDiagrammaNegM looks for a sign change
            // of the pressure: a positive result is the depth where it crosses, -1 means the whole
            // layer is negative. The negative force is gathered in SpNegM and later subtracted
            // from FSpa.
            for (int i = 1; i <= StratiMonte.Count; i++)
            {
                s = StratiMonte[i - 1];
                if (s.y > FDH + t) break;
                if (FDH + t < s.y + s.s) Sm = FDH + t - s.y;
                else Sm = s.s;

                s.spneg = 0; s.yneg = 0;

                // yneg comes back as an absolute depth and is turned into an offset from the layer
                // top before CalcolaSpNegM integrates over it.
                s.yneg = CalcolaDiagrammaNegM(t, s.y, s.y + Sm);
                if (s.yneg > 0)
                {
                    s.yneg = s.yneg - s.y;
                    CalcolaSpNegM(t, s.y, s.yneg, out s.spneg, out s.lneg);
                    SpNegM += s.spneg;
                    LNegParzM += (Math.Abs(s.spneg) * s.lneg);
                }
                else if (s.yneg < 0)
                {
                    GetPressioneMonte(s.y, out Sm3, out fattoresic);
                    Sib = fattoresic;
                    GetPressioneMonte(s.y + Sm, out Sm3, out fattoresic);
                    Smacc = Sm3;
                    // Layer with negative pressure throughout: the two end values are ordered by
                    // size and integrated as a trapezoid, and lneg is the height of its centroid
                    // above FDH + t.
                    Sm3 = -Math.Min(Math.Abs(Sib), Math.Abs(Smacc));
                    fattoresic = -Math.Max(Math.Abs(Sib), Math.Abs(Smacc));
                    s.spneg = (Sm3 + fattoresic) * Sm / 2;
                    s.lneg = FDH + t - (s.y + (Sm3 * Sm * Sm / 2 + (fattoresic - Sm3) * Sm / 2 * (Sm / 3)) / s.spneg);
                    SpNegM += s.spneg;
                    LNegParzM += (Math.Abs(s.spneg) * s.lneg);
                }
            }
            // Combined arm of all negative zones, each weighted by the magnitude of its force.
            if (SpNegM != 0) LNegM = LNegParzM / Math.Abs(SpNegM);
            else LNegM = 0;                

            // Active total: soil, surcharge, cohesion (negative) and water, minus the negative
            // zones, plus the applied horizontal force FFo and the seismic term.
            FSpa = FSpitm + FSpiqm + FSpicm + FSpiwm - SpNegM + FFo + FSisma;

            // mi calcolo le spinte a t=0 e i loro bracci (serve per lo sbancamento)
            if (t == 0)
            {
                // Runs only when t is exactly 0, as in the first bisection evaluation and the
                // pre-pass; the static values kept here then stay fixed for the later trial
                // values.
                SpStatDH = (FSpitm + FSpiqm + FSpicm - SpNegM * LNegM);
                LstatDH = (FSpitm * FLantm + FSpiqm * FLanqm + FSpicm * FLancm - SpNegM * LNegM) / SpStatDH;
            }

            // Seismic arm: with NormaSisma 0 two thirds of FDH plus t, with NormaSisma 1 the
            // static arm at t = 0 plus t.
            if (NormaSisma == 0 && Fs > 0) FLSisma = 2.0 / 3.0 * FDH + t;
            else if (NormaSisma == 1 && Kh > 0) FLSisma = LstatDH + t;
            else FLSisma = 0;

            // A total active thrust of 0 or less throws Err_SpaNull, which also keeps the division
            // below from running on zero.
            if (FSpa <= 0) SetError("Err_SpaNull");
            // Moment-weighted arm of the active total; FFo acts at the arm FH.
            FLda = (FSpitm * FLantm + FSpiqm * FLanqm + FSpicm * FLancm + FSpiwm * FLanwm - SpNegM * LNegM + FFo * FH + FSisma * FLSisma) / FSpa;

            FSpor = FOrtm + FOrqm + FOrwm + FOrcm + FSisma + FFo;
            FSpve = FVetm + FVeqm + FVecm + FFv;

            FSpp = FSpitv + FSpiqv + FSpiwv + FSpicv;
            if (FSpp != 0) FLdp = (FSpitv * FLantv + FSpiqv * FLanqv + FSpiwv * FLanwv + FSpicv * FLancv) / FSpp;

            FSporp = FOrtv + FOrqv + FOrwv + FOrcv;
            FSpvep = FVetv + FVeqv + FVecv;

            // Residual by FTipo: 0 is the moment about the base of the active and passive
            // horizontal thrusts plus FM; 1 is the moment about the tie depth, using arms FH -
            // FHtir - L; 2 adds the reaction FR times t.
            switch (FTipo)
            {
                case 0:
                    return FSpor * FLda + FM - FSporp * FLdp;

                case 1:
                    return FSpor * (FDH + t - FHtir - FLda) + FM - FSporp * (FDH + t - FHtir - FLdp);

                case 2:
                    return FSpor * FLda - FSporp * FLdp + FR * t;

                default:
                    return 0d;
            }
        }

        /// <summary>
        /// calcola le spinte generate dalla falda
        /// </summary>
        /// <returns></returns>
        private int CalcolaSpintaIdrostatica()
        {
            // Water thrust on each side, a triangle from the water level down to FH: 0.5·Fgw·H²
            // acting at H/3 above FH. Example: FH 8 and FHwm 5 give 4.5·Fgw with an arm of 1.
            addLog("   CalcolaSpintaIdrostatica()");
            double h;
            StratoTerreno s;

            for (int i = 0; i < StratiMonte.Count; i++)
            {
                s = StratiMonte[i];
                if (s.y >= FH) break;
                if (s.y + s.s >= FH) h = FH - s.y;
                else h = s.s;

                if (FHwm < s.y + h)
                {
                    // pw is the water pressure at the bottom of each layer, Fgw times its depth
                    // below FHwm; layers wholly above it keep the 0 set by AzzeraPressioni.
                    s.pw = Fgw * (s.y + h - FHwm);
                }
            }

            if (FHwm <= FH)
            {
                FSpiwm = 0.5 * Fgw * Math.Pow(FH - FHwm, 2);
                FLanwm = (FH - FHwm) / 3;
                FOrwm = FSpiwm;
            }

            for (int i = 0; i < StratiValle.Count; i++)
            {
                s = StratiValle[i];
                if (s.y >= FH) break;
                if (s.y + s.s >= FH) h = FH - s.y;
                else h = s.s;

                if (FHwv + FDH < s.y + h)
                {
                    s.pw = Fgw * (s.y + h - (FHwv + FDH));
                }
            }

            // The StratiValle level is FHwv below FDH, so the height of water is FH - FDH - FHwv.
            if (FHwv + FDH <= FH)
            {
                FSpiwv = 0.5 * Fgw * Math.Pow(FH - FDH - FHwv, 2);
                FLanwv = (FH - FDH - FHwv) / 3;
                FOrwv = FSpiwv;
            }

            return 1;
        }

        private void CalcolaZv()
        {
            // Splits the net horizontal thrust into tie components at angle FBetatir. Example: net
            // 100 and 15° give FZ = 100/cos15° = 103.5 and FZv = 103.5·sin15° = 26.8.
            double teta = FBetatir * Math.PI / 180;

            FZv = (FSpor - FSporp) / Math.Cos(teta) * Math.Sin(teta);
            FZo = FSpor - FSporp;
            FZ = (FSpor - FSporp) / Math.Cos(teta);
        }

        private void CalcolaZeR()
        {
            double teta = FBetatir * Math.PI / 180;

            // The horizontal tie force FZo comes from moments about the base divided by the
            // base-to-tie distance, and FR from moments about the tie, so FZo + FR equals the net
            // thrust. Example: FSpor 100, FLda 3, FSporp 60, FLdp 1, FH 10, FHtir 2 give FZo =
            // 240/8 = 30 and FR = (500 - 420)/8 = 10.
            FZo = ((FSpor * FLda - FSporp * FLdp) / (FH - FHtir));
            FZ = FZo / Math.Cos(teta);
            FZv = FZ * Math.Sin(teta);
            FR = (FSpor * (FH - FHtir - FLda) - FSporp * (FH - FHtir - FLdp)) / (FH - FHtir);
        }

        /// <summary>
        /// determina lo strato in cui si trova il tirante
        /// </summary>
        /// <returns></returns>
        private int CercaStratoTirante()
        {
            // Returns the 1-based index of the layer holding the tie, 1 for a single layer, or -1
            // when no pair of neighbouring layers matches.
            FStratoTir = -1;
            if (StratiMonte.Count == 1)
            {
                FStratoTir = 1;
                return FStratoTir;
            }

            for (int i = 1; i < StratiMonte.Count; i++)
            {
                StratoTerreno s = StratiMonte[i - 1];
                StratoTerreno s1 = StratiMonte[i];

                if (FHtir > s.y && FHtir <= s1.y + s.s)
                {
                    FStratoTir = i;
                    return FStratoTir;
                }
            }
            return FStratoTir;
        }

        /// <summary>
        /// verifiche dei tiranti
        /// </summary>
        private void VerificheTiranti()
        {
            // For each tie: the count along FLunghezza, the force per tie and the steel area by
            // FTipoTirante, then the stress N/Af. Example: FLunghezza 10, spacing 2.5 and FZ 100
            // give 4 ties and N = 100·10/4·1000 = 250000.
            addLog(" VerificaTiranti()");
            for (int i = 1; i <= Tiranti.Count; i++)
            {
                tir = Tiranti[i - 1];

                // The cast truncates: FLunghezza 10 with spacing 3 gives 3 ties.
                tir.ntir = (int)(FLunghezza / tir.i);
                tir.N = FZ * FLunghezza / tir.ntir * 1000;
                if (FTipoTirante == 0) tir.Af = tir.diaf * tir.nferri; //acciaio da C.A
                else if (FTipoTirante == 1) tir.Af = Math.PI * Math.Pow(tir.diaf / 10, 2) / 4 * tir.nferri;// =As armatura
                else
                {
                    // Tubular type: the outer diameter diaf/10 must be at least 6 less than
                    // diatir, and the steel area is the ring between the radii diaf/20 and diaf/20
                    // - nferri/10.
                    if (tir.diaf / 10 > tir.diatir - 6) SetError("Err_TiranteTub"); //schema tirante tubolare
                    double rs = (tir.diaf / 10) / 2;
                    double ri = (tir.diaf / 10) / 2 - (tir.nferri / 10);
                    tir.Af = Math.PI * (Math.Pow(rs, 2) - Math.Pow(ri, 2));
                }

                tir.sigmaf = tir.N / tir.Af;
            }
        }

        /// <summary>
        /// calcola i termini che restituiscono la coesione di monte e di valle
        /// </summary>
        /// <returns></returns>
        private int CalcolaCoesione()
        {
            // Cohesion term per layer, -2·c·√k per unit height on the StratiMonte side and +2·c·√k
            // on the StratiValle side, so it lowers the active and raises the passive thrust.
            // Example: c 10, k 0.333 give pc = -11.55, and over a height of 2 a force of -23.1.
            addLog("   CalcolaCoesione()");
            double beta = Math.PI / 2, SLYFo;
            double Fkac, hii, hi;

            Fkac = FEpsm * Math.PI / 180;
            FSpicm = 0; SLYFo = 0; hii = 0;
            int i;
            for (i = 0; i < StratiMonte.Count; i++)
            {
                StratoTerreno s = StratiMonte[i];
                if (s.y >= FH) break;
                if (s.y + s.s >= FH) hi = FH - s.y; else hi = s.s;
                hii = hii + hi;
                // Layers without cohesion are skipped after hii has grown, so the mid-height arms
                // of deeper layers stay right.
                if (s.c == 0) continue;

                double psi = s.delta * Math.PI / 180;
                double ki = Math.Sqrt(s.k);

                if (FTipo == 2 && Fase == 2)
                {
                    if (s.y < FDH + Ft && s.y + hi > FDH + Ft) hi = s.y + hi - (FDH + Ft);
                    else if (s.y + s.s < FDH + Ft) continue;
                }

                double Spie = -2 * s.c * hi * ki;
                s.Spic = Spie;

                // Arm of the layer mid-point above FH, as in CalcolaCarichi.
                double Om = FH - hii + hi / 2;
                FSpicm = FSpicm + Spie;
                SLYFo = SLYFo + Spie * Om;

                FOrcm = FOrcm + (Spie) * Math.Sin(beta - psi);
                s.Oric = (Spie) * Math.Sin(beta - psi);
                FVecm = FVecm + (Spie) * Math.Cos(beta - psi);
                s.pc = -2 * s.c * Math.Sqrt(s.k);
            }
            if (FSpicm != 0)
                FLancm = SLYFo / FSpicm;

            Fkac = FEpsv * Math.PI / 180;
            FSpicv = 0; SLYFo = 0; hii = 0;
            for (i = 0; i < StratiValle.Count; i++)
            {
                StratoTerreno s = StratiValle[i];
                if (s.y >= FH) break;
                if (s.y + s.s >= FH) hi = FH - s.y; else hi = s.s;
                hii = hii + hi;
                if (s.c == 0) continue;

                double psi = s.delta * Math.PI / 180;
                double ki = Math.Sqrt(s.k);

                if (FTipo == 2 && Fase == 2)
                {
                    if (s.y < FDH + Ft && s.y + hi > FDH + Ft) hi = s.y + hi - (FDH + Ft);
                    else if (s.y + s.s < FDH + Ft) continue;
                }

                double Spie = 2 * s.c * hi * ki;

                double Om = FH - FDH - hii + hi / 2;
                FSpicv = FSpicv + Spie;
                SLYFo = SLYFo + Spie * Om;

                FOrcv = FOrcv + (Spie) * Math.Sin(beta - psi);
                s.Oric = (Spie) * Math.Sin(beta - psi);
                FVecv = FVecv + (Spie) * Math.Cos(beta - psi);
                s.pc = 2 * s.c * Math.Sqrt(s.k);
            }
            if (FSpicv != 0)
                FLancv = SLYFo / FSpicv;

            return 1;
        }

        /// <summary>
        /// calcola la stabilità del pendio
        /// </summary>
        private void StabilitaGlobale()
        {
            // Places 36 trial circle centres on a 6 by 6 grid with spacing 0.77, starting at (0,
            // FH) and going in -x and +y, evaluates each one, picks the lowest eta and evaluates
            // that circle once more so the state left behind belongs to it. Example: i = 2, j = 3
            // give index 8 with centre (-0.77, FH + 1.54).
            addLog(" StabilitaGlobale()");

            double xp = 0;
            double abscisa = 0.0 + xp;
            double ordinata = FH;

            double pazza = 0.77;

            for (int i = 1; i <= 6; i++)
            {
                for (int j = 1; j <= 6; j++)
                {
                    xc[6 * (i - 1) + j - 1] = abscisa - (double)(i - 1) * pazza;
                    yc[6 * (i - 1) + j - 1] = ordinata + (double)(j - 1) * pazza;
                }
            }

            for (int i = 1; i <= 36; i++)
            {
                ResetCerchio();
                CalcolaCerchio(i - 1);
            }

            // max starts at 1000 and the test is strict, so on a tie the first circle in grid
            // order is kept.
            double max = 1000;
            for (int i = 1; i <= 36; i++)
                if (eta[i - 1] < max)
                {
                    max = eta[i - 1];
                    indexCMin = i - 1;
                }
            addLog("  etaMin=" + max.ToString("0.##"));

            ResetCerchio();
            CalcolaCerchio(indexCMin);
        }

        private void ResetCerchio()
        {
            // Clears the 101 circle points and the first 50 curve points before each circle.
            int No = 100;

            Strisce.Clear();

            for (int i = 1; i <= No + 1; i++)
            {
                xcerchio[i - 1] = 0;
                ycerchio[i - 1] = 0;
            }
            for (int i = 1; i <= 50; i++)
            {
                xcurva[i - 1] = 0;
                ycurva[i - 1] = 0;
            }
        }

        private void ResetCarStriscia()
        {
            for (int i = 1; i <= 6; i++)
            {
                yte[i - 1] = 0;
                Area[i - 1] = 0;
                AreaF[i - 1] = 0;
            }
        }

        private void CalcolaCerchio(int index)
        {
        }

        /// <summary>
        /// Older seismic scheme: kSisma = (Fs - 2)/100 and teta = atan(kSisma) are added to the
        /// slope angle, each layer's static thrust is rescaled from k to a seismic ka, and the
        /// increments are summed into FDelta. Example: Fs 9 gives kSisma 0.07 and teta about 4°.
        /// </summary>
        private int CalcolaSpintaSisma()
        {
            addLog("   CalcolaSpintaSisma()");
            double Spinta = 0;
            double LanW = 0;
            FDelta = 0;
            FDeltasm = 0;
            FLansm = 0;

            double kSisma = (Fs - 2) / 100;
            double teta = Math.Atan(kSisma);
            double epsi = FEpsm * Math.PI / 180;
            double epsiTeta = epsi + teta;

            for (int i = 0; i < StratiMonte.Count; i++)
            {
                strato = StratiMonte[i];
                double alfa = 0;
                double beta = Math.PI / 2 - teta;
                double fi = strato.fi * Math.PI / 180;
                if (epsiTeta > fi) SetError("Err_CoeffCoulombSisma");
                double delta = strato.delta * Math.PI / 180;

                double num = Math.Pow(Math.Sin(beta + fi), 2);
                double den = Math.Pow(Math.Sin(beta), 2) * Math.Sin(beta - delta);
                double rad = Math.Sqrt(Math.Sin(fi + delta) * Math.Sin(fi - epsiTeta) / Math.Sin(beta - delta) / Math.Sin(beta + epsiTeta));
                double ka = num / den / Math.Pow(1 + rad, 2);
                // With alfa 0 this reduces to cos²teta/cos teta = cos teta, about 0.9976 for 4°.
                double fattore = Math.Pow(Math.Cos(alfa + teta), 2) / Math.Pow(Math.Cos(alfa), 2) / Math.Cos(teta);

                // The layer's static soil, cohesion and surcharge thrust divided by k and
                // multiplied by ka gives its seismic thrust; the difference goes into FDelta.
                Spinta = (strato.Spit + strato.Spic + strato.Spiq) / strato.k * ka * fattore;
                FDelta += Spinta - (strato.Spit + strato.Spic + strato.Spiq);
            }

            // The seismic arm is two thirds of FH, and FSspit holds only the last layer's seismic
            // thrust.
            FLan1 = 2 * FH / 3;
            FSspit = Spinta;
            FDeltasm = FDelta + FSFW;

            if (FDeltasm != 0)
                FLansm = (FDelta * FLan1 + FSFW * LanW) / FDeltasm;
            else FLansm = 0;

            return 1;
        }

        /// <summary>
        /// Seismic surcharge thrust per layer with ks in place of k; it adds to SpiqSisma instead
        /// of assigning, so repeated calls build up until ResetCalcolo clears the value.
        /// </summary>
        private int CalcolaCarichiSismaOrd2003()
        {
            StratoTerreno s;
            double psi, epsi, ki, A;
            double beta = Math.PI / 2;
            double hi;

            if (FQm != 0)
            {
                epsi = FEpsm * Math.PI / 180;
                for (int i = 0; i < StratiMonte.Count; i++)
                {
                    s = StratiMonte[i];
                    if (s.y >= FH) break;
                    if (s.y + s.s >= FH) hi = FH - s.y;
                    else hi = s.s;

                    psi = s.delta * Math.PI / 180;
                    ki = Math.Sin(beta) / Math.Sin(beta + epsi);

                    if (FTipo == 2 && Fase == 2)
                    {
                        if (s.y < FDH + Ft && s.y + hi > FDH + Ft) hi = s.y + hi - (FDH + Ft);
                        else if (s.y + s.s < FDH + Ft) continue;
                    }

                    A = FQm * ki * hi * s.ks;

                    s.SpiqSisma = s.SpiqSisma + A;
                }
            }
            return 1;
        }

        /// <summary>
        /// Mirrors the dry and water branches of CalcolaSpintaTerreno with ks and ksw, keeping only
        /// the force per layer in SpitSisma and no arms or components.
        /// </summary>
        private int CalcolaSpintaTerrSismaOrd2003()
        {
            double h, M, M1, den;
            double i = 0, delta = 0, e = 0;
            StratoTerreno stratoA, stratoPrec = null;

            for (int j = 0; j < StratiMonte.Count; j++)
            {
                stratoA = StratiMonte[j];
                if (j > 0) stratoPrec = StratiMonte[j - 1];
                if (stratoA.y >= FH) break;
                if (stratoA.y + stratoA.s >= FH) den = FH - stratoA.y;
                else den = stratoA.s;

                //gradiente del triangolo delle pressioni da piano campagna fino allo strato corrente
                if (j != 0)
                {
                    if (FlagFalda == 1)
                    {
                        if (FHwm > stratoPrec.y && FHwm < stratoPrec.y + delta)
                            h = (e - 1) / (stratoA.gamma - 1) * (i + (stratoPrec.y + delta - FHwm));
                        else if (Math.Abs(FHwm - (stratoPrec.y + delta)) < 0.001)
                            h = e / (stratoA.gamma - 1) * (i + delta);
                        else
                            h = e / stratoA.gamma * (i + delta);
                    }
                    else h = e / stratoA.gamma * (i + delta);
                }
                else h = 0;

                if (FlagFalda == 1 && FHwm > stratoA.y && FHwm < stratoA.y + den)
                {
                    if (FHwm - stratoA.y > 0) M = 0.5 * stratoA.gamma * Math.Pow(FHwm - stratoA.y, 2) * stratoA.ks * (1 + 2 * h / (FHwm - stratoA.y));
                    else M = 0;
                    i = h;

                    h = stratoA.gamma / (stratoA.gamma - 1) * (FHwm - stratoA.y + i);
                    if (den - (FHwm - stratoA.y) == 0) M1 = 0;
                    else M1 = 0.5 * (stratoA.gamma - 1) * Math.Pow(den - (FHwm - stratoA.y), 2) * (stratoA.ksw + stratoA.ks * 2 * h / (den - (FHwm - stratoA.y)));
                    stratoA.SpitSisma = M + M1;
                    i = h;
                }
                else if (FlagFalda == 1 && stratoA.y >= FHwm)
                {
                    if (den > 0) M1 = 0.5 * (stratoA.gamma - 1) * Math.Pow(den, 2) * stratoA.ksw * (1 + 2 * h / den);
                    else M1 = 0;
                    stratoA.SpitSisma = M1;
                    i = h;
                }
                else
                {
                    if (den > 0) M1 = 0.5 * stratoA.gamma * Math.Pow(den, 2) * stratoA.ks * (1 + 2 * h / den);
                    else M1 = 0;
                    stratoA.SpitSisma = M1;
                    i = h;
                }

                i = h;
                delta = den;
                e = stratoA.gamma;
            }
            return 1;
        }

        /// <summary>
        /// Seismic cohesion term per layer, -2·c·√ks times the counted height, written to
        /// SpicSisma.
        /// </summary>
        private int CalcolaCoesioneSismaOrd2003()
        {
            StratoTerreno s;
            for (int i = 0; i < StratiMonte.Count; i++)
            {
                s = StratiMonte[i];
                if (s.y >= FH) break;

                double hi;
                if (s.y + s.s >= FH) hi = FH - s.y; else hi = s.s;
                if (s.c == 0) continue;

                double ki = Math.Sqrt(s.ks);

                if (FTipo == 2 && Fase == 2)
                {
                    if (s.y < FDH + Ft && s.y + hi > FDH + Ft) hi = s.y + hi - (FDH + Ft);
                    else if (s.y + s.s < FDH + Ft) continue;
                }

                double Spie = -2 * s.c * hi * ki;

                s.SpicSisma = Spie;
            }
            return 1;
        }

        /// <summary>
        /// Mononobe-Okabe thrust for NormaSisma 1: Kv = CoeffKv·Kh and teta = atan(Kh/(1+Kv)) tilt
        /// the Coulomb formula, and ks = ka·(1+Kv) is stored on each layer. Example: Kh 0.1 and
        /// CoeffKv 0.5 give Kv 0.05 and teta = atan(0.0952), about 5.4°.
        /// </summary>
        private int CalcolaSpintaSismaOrd2003()
        {
            addLog("   CalcolaSpintaSismaOrd2003()");
            double Spinta = 0;
            FDelta = 0;
            FDeltasm = 0;
            FLansm = 0;

            double beta = Math.PI / 2;
            Kv = CoeffKv * Kh;
            double teta = Math.Atan(Kh / (1 + Kv));

            double epsi = FEpsm * Math.PI / 180;
            double epsiTeta = epsi + teta;

            for (int i = 0; i < StratiMonte.Count; i++)
            {
                strato = StratiMonte[i];
                if (strato.y >= FH) break;

                double hi;
                if (strato.y + strato.s >= FH) hi = FH - strato.y;
                else hi = strato.s;

                double betaTeta = Math.PI / 2 - teta;
                double fi = strato.fi * Math.PI / 180;
                if (epsiTeta > fi) SetError("Err_CoeffCoulombSisma");
                double delta = strato.delta * Math.PI / 180;

                // coefficiente di Mononobe-Okabe
                double num = Math.Pow(Math.Sin(betaTeta + fi), 2);
                double den = Math.Cos(teta) * Math.Pow(Math.Sin(beta), 2) * Math.Sin(betaTeta - delta);
                double rad = Math.Sqrt(Math.Sin(fi + delta) * Math.Sin(fi - epsiTeta) / Math.Sin(betaTeta - delta) / Math.Sin(beta + epsi));
                double ka = num / den / Math.Pow(1 + rad, 2);
                strato.ks = ka * (1 + Kv);

                // Below the water the angle uses gamma/(gamma - 1) times the horizontal ratio,
                // giving a second coefficient ksw for the part under FHwm.
                if (FlagFalda > 0 && FHwm < strato.y + hi)
                {
                    double tetaW = Math.Atan(strato.gamma / (strato.gamma - 1) * Kh / (1 + Kv));
                    double betaW = beta - tetaW;
                    double epsiW = epsi + tetaW;
                    num = Math.Pow(Math.Sin(betaW + fi), 2);
                    den = Math.Cos(tetaW) * Math.Pow(Math.Sin(beta), 2) * Math.Sin(betaW - delta);
                    rad = Math.Sqrt(Math.Sin(fi + delta) * Math.Sin(fi - epsiW) / Math.Sin(betaW - delta) / Math.Sin(beta + epsi));
                    double kaw = num / den / Math.Pow(1 + rad, 2);
                    strato.ksw = kaw * (1 + Kv);
                }

                // The three helpers sweep every StratiMonte layer on each pass of this loop, using
                // whatever ks and ksw the layers hold at that moment.
                CalcolaSpintaTerrSismaOrd2003();
                CalcolaCarichiSismaOrd2003();
                CalcolaCoesioneSismaOrd2003();

                Spinta += strato.SpitSisma + strato.SpicSisma + strato.SpiqSisma;
                FDelta += Spinta - (strato.Spit + strato.Spic + strato.Spiq);
            }

            FSspit = Spinta;
            FDeltasm = FDelta;
            return 1;
        }

        /// <summary>
        /// Pressures on both sides at depth z, clipped at 0, for one station of
        /// SollecitazionieVerifiche.
        /// </summary>
        private void GetPressioni(double z)
        {
            double h, fattoresic;

            FPressM2 = FPressV2 = FPressM = FPressV = 0;

            GetPressioneMonte(z, out h, out fattoresic);
            if (h < 0) FPressM = 0;
            else FPressM = h;
            if (fattoresic < 0) FPressM2 = 0;
            else FPressM2 = fattoresic;

            GetPressioneValle(z, out h, out fattoresic);
            if (h < 0) FPressV = 0;
            else FPressV = h;
            if (fattoresic < 0) FPressV2 = 0;
            else FPressV2 = fattoresic;
        }

        /// <summary>
        /// Finds the StratiMonte layer containing y and interpolates linearly between its top
        /// pressure ps and bottom pressure pt, then adds cohesion and surcharge scaled by
        /// cos(delta), water below FHwm, and a seismic triangle. Example: a layer from 0 to 4 with
        /// ps 0, pt 24 gives 6 at y = 1 before those additions. At a layer top p is rebuilt from
        /// the layer above and p2 keeps the value from the layer below, so callers get both sides
        /// of the step.
        /// </summary>
        private void GetPressioneMonte(double y, out double p, out double p2)
        {
            double h, current, currentPrev, hh, pp, deltaPw;
            // The seismic triangle has base pSisma = 2·FSisma/FDH and spans FDH, so its area
            // equals FSisma. Example: FSisma 20 and FDH 4 give 10 at the end where it is largest
            // and 5 halfway.
            double pSisma = FSisma / FDH * 2;

            int i;

            StratoTerreno t, tPrev;

            t = tPrev = null;
            p = p2 = h = hh = pp = current = currentPrev = deltaPw = 0;
            // If y lies beyond every layer the loop ends with t on the last layer and i one past
            // the count.
            for (i = 1; i <= StratiMonte.Count; i++)
            {
                t = StratiMonte[i - 1];
                if (y >= t.y && y < t.y + t.s) break;
            }
            if (i > 1) tPrev = StratiMonte[i - 2];
            if (t.y + t.s >= FH) hh = FH - t.y;
            else hh = t.s;

            h = y - t.y;
            // Layer cut by the water level: above it the pressure runs from the previous layer's
            // pt to PressAcquaM, below it from PressAcquaM to this layer's pt plus a growing share
            // of pw.
            if (FlagFalda == 1 && FHwm < FH && (FHwm > t.y && FHwm < t.y + hh))
            {
                if (y >= t.y && y <= FHwm)
                {
                    currentPrev = PressAcquaM;
                    if (i == 1) current = 0;
                    else current = tPrev.pt;
                    if (FHwm - t.y == 0) pp = 0;
                    else pp = current + (currentPrev - current) / (FHwm - t.y) * h;
                    p = (pp + t.pc + t.pq) * Math.Cos(t.delta * Math.PI / 180);
                }
                else
                {
                    h = y - FHwm;
                    current = PressAcquaM;
                    currentPrev = t.pt;
                    if ((t.y + hh - FHwm) < 0.0001)
                    {
                        pp = currentPrev;
                        deltaPw = t.pw;
                    }
                    else
                    {
                        pp = current + (currentPrev - current) / (t.y + hh - FHwm) * h;
                        deltaPw = t.pw / (t.y + hh - FHwm) * h;
                    }
                    p = deltaPw + (pp + t.pc + t.pq) * Math.Cos(t.delta * Math.PI / 180);
                }
            }
            else
            {
                if (i == 1)
                {
                    current = 0;
                    currentPrev = t.pt;
                }
                else if (i > 1)
                {
                    current = t.ps;
                    currentPrev = t.pt;
                }
                if (hh != 0) pp = current + (currentPrev - current) / hh * h;
                else pp = 0;
                // Outside the cut layer the water part grows by 1 per unit depth below FHwm.
                if (FlagFalda == 1 && y > FHwm) deltaPw = (y - FHwm) * (1);
                else deltaPw = 0;
                p = deltaPw + (pp + t.pc + t.pq) * Math.Cos(t.delta * Math.PI / 180);
            }
            // With NormaSisma 0 the triangle is largest at y = 0 and zero at FDH; with NormaSisma
            // 1 it is zero at y = 0 and largest at FDH.
            if (NormaSisma == 0)
            {
                if (Fs > 0 && y <= FDH) p += pSisma / FDH * (FDH - y);
            }
            else if (NormaSisma == 1)
            {
                if (Kh > 0 && y <= FDH) p += pSisma / FDH * y;
            }
            
            // At a layer top the value from below is kept in p2 and p is rebuilt from the layer
            // above, so CalcolaPressioniTratti and CalcolaDiagrammaNegM can take the side they
            // need.
            if (Math.Abs(y - t.y) < 0.001)
            {
                p2 = p;
                if (i > 1) p = deltaPw + (tPrev.pt + tPrev.pc + tPrev.pq) * Math.Cos(tPrev.delta * Math.PI / 180);
            }
            else p2 = p;
        }

        /// <summary>
        /// StratiValle version of GetPressioneMonte, with the water level at FHwv + FDH and no
        /// seismic term.
        /// </summary>
        private void GetPressioneValle(double y, out double p, out double p2)
        {
            double h, current, currentPrev, hh, pp, deltaPw;

            int i;

            StratoTerreno t, tPrev;

            t = tPrev = null;
            p = p2 = h = hh = pp = current = currentPrev = 0;
            // Above FDH the StratiValle side gives 0 for both values.
            if (y < FDH) return;

            for (i = 1; i <= StratiValle.Count; i++)
            {
                t = StratiValle[i - 1];
                if (y >= t.y && y < t.y + t.s) break;
            }
            if (i > 1) tPrev = StratiValle[i - 2];
            if (t.y + t.s >= FH) hh = FH - t.y;
            else hh = t.s;

            h = y - t.y;
            if (FlagFalda == 1 && FHwv + FDH < FH && (FHwv + FDH > t.y && FHwv + FDH < t.y + hh))
            {
                if (y <= FHwv + FDH)
                {
                    currentPrev = PressAcquaV;
                    if (i == 1) current = 0;
                    else current = t.ps;
                    if (FHwv + FDH - t.y == 0) pp = 0;
                    else pp = current + (currentPrev - current) / (FHwv + FDH - t.y) * h;
                    p = (pp + t.pc + t.pq) * Math.Cos(t.delta * Math.PI / 180);
                }
                else
                {
                    h = y - (FHwv + FDH);
                    current = PressAcquaV;
                    currentPrev = t.pt;
                    if ((t.y + hh - (FHwv + FDH)) < 0.0001)
                    {
                        pp = currentPrev;
                        deltaPw = t.pw;
                    }
                    else
                    {
                        pp = current + (currentPrev - current) / (t.y + hh - (FHwv + FDH)) * h;
                        deltaPw = t.pw / (t.y + hh - (FHwv + FDH)) * h;
                    }
                    p = deltaPw + (pp + t.pc + t.pq) * Math.Cos(t.delta * Math.PI / 180);
                }
            }
            else
            {
                if (i == 1)
                {
                    current = 0;
                    currentPrev = t.pt;
                }
                else if (i > 1)
                {
                    current = t.ps;
                    currentPrev = t.pt;
                }
                if (hh != 0) pp = current + (currentPrev - current) / hh * h;
                else pp = 0;
                if (FlagFalda == 1 && y > FHwv + FDH) deltaPw = (y - (FHwv + FDH)) * (1);
                else deltaPw = 0;
                p = deltaPw + (pp + t.pc + t.pq) * Math.Cos(t.delta * Math.PI / 180);
            }

            if (Math.Abs(y - t.y) < 0.001)
            {
                p2 = p;
                if (i > 1) p = (tPrev.pt + tPrev.pc + tPrev.pq) * Math.Cos(tPrev.delta * Math.PI / 180);
            }
            else p2 = p;
        }

        /// <summary>
        /// Builds a section with the current bar layout, gets the forces at the station through
        /// GetSollecitazioni, and stores stresses or ultimate values and the shear check in fields
        /// that SollecitazionieVerifiche copies into ResZi.
        /// </summary>
        private void GetVerifiche(double z)
        {
            sezStructCA sez;
            double Af;

            // First bar set unless Fzetasez2 is set and z lies beyond it. Example: 5 bars of
            // diameter 16 give 5·2.01 = 10.05.
            if (Fzetasez2 == 0 || (Fzetasez2 != 0 && z <= Fzetasez2))
                Af = FNFerri1 * (Math.Pow((double)(FDiam1) / 10, 2) / 4 * Math.PI);
            else Af = FNFerri2 * (Math.Pow((double)(FDiam2) / 10, 2) / 4 * Math.PI);

            if (FSezione == 0)
            {
                sez = new sezRettCA("?", 100, Fspessore * 100);
                sez.setAfTesa(Af);
                sez.setAfCompressa(Af);
            }
            else
            {
                // For circular elements the section is built as sezRettCA with both sides
                // FDiaPali·100 and tension steel only; FAfc is 0 for them.
                sez = new sezRettCA("?", FDiaPali * 100, FDiaPali * 100);
                sez.setAfTesa(Af);
            }
            sezStructCA.coeff_n = FCoeffN;

            // Forces at the beam coordinate, which runs up from the bottom, so the station depth z
            // becomes FH - z.
            GetSollecitazioni(FH - z);

            // Same rescaling as in PredimensionamentoArmature, applied to the shear as well.
            double M = Math.Abs(FMom * 100000);
            double N = FN * 1000;
            double T = FTaglio * 1000;
            FAf = Af;
            if (FSezione == 0)
                FAfc = Af;
            else FAfc = 0;

            // staffe
            if (Fzetasez2 == 0 || (Fzetasez2 != 0 && z <= Fzetasez2))
            {
                // Stirrups per 100 of length, truncated: a spacing of 33 gives 3.
                FNferrist1 = (int)(100 / FpassoStaffe1);
                FAfstaffe = FNferrist1 * (Math.Pow((double)(FDiamStaffe1) / 10, 2) / 4 * Math.PI);
            }
            else
            {
                FNferrist2 = (int)(100 / FpassoStaffe2);
                FAfstaffe = FNferrist2 * (Math.Pow((double)(FDiamStaffe2) / 10, 2) / 4 * Math.PI);
            }

            double Xc;

            if (VerificheMetodo == 0)
            {
                Fsigmac = 0; Fsigmaf = 0;
                // With neither moment nor axial force the method returns with both stresses at 0,
                // skipping the shear values too.
                if (Math.Abs(M) < 0.00001 && Math.Abs(N) < 0.00001) return;
                else if (Math.Abs(M) < 0.00001 && Math.Abs(N) > 0.00001)
                {
                    Xc = 10000; Fxc = Xc;
                    Fsigmac = sez.GetNSigmaC(N);
                    Fsigmaf = sez.GetNSigmaF(N);
                }
                else if (Math.Abs(M) > 0.00001 && Math.Abs(N) < 0.00001)
                {
                    Xc = sez.GetFlsRXc(); Fxc = Xc;
                    Fsigmac = sez.GetFlsRSigmaC(M);
                    if (FSezione == 0)
                        Fsigmaf = sez.GetFlsRSigmaFt(M);
                    else Fsigmaf = sez.GetFlsRSigmaFc(M);
                }
                else
                {
                    Xc = sez.GetPFlsRXc(M, N); Fxc = Xc;
                    Fsigmac = sez.GetPFlsRSigmaC(M, N, Xc, 0);
                    if (Af > 0)
                    {
                        if (FSezione == 0)
                            Fsigmaf = sez.GetPFlsRSigmaF(M, N, Xc, Fspessore * 100 - FCopr);
                        else
                            Fsigmaf = sez.GetPFlsRSigmaF(M, N, Xc, FDiaPali * 100 - FCopr);
                    }
                    else Fsigmaf = 0;
                }

                // Shear stress over 0.85 times the effective depth times width 100 for walls; for
                // circular elements over a circle of diameter 0.85·(FDiaPali·100 - FCopr).
                if (FSezione == 0)
                    Ftau = T / (0.85 * 100 * (Fspessore * 100 - FCopr));
                else
                    Ftau = T / (Math.Pow(0.85 * (FDiaPali * 100 - FCopr) / 2, 2) * Math.PI);

                if (FSezione == 0)
                    Fsigmastaffe = T * 100 / (3 * FAfstaffe * 0.9 * (Fspessore * 100 - FCopr));
                else Fsigmastaffe = T * 100 / (2 * FAfstaffe * 0.9 * (FDiaPali * 100 - FCopr));
            }
            else if (VerificheMetodo == 1 && condizioneSL == 0)
            {
                // The SLU branch returns early when unloaded and throws if the bar area is zero.
                if (Math.Abs(M) < 0.00001 && Math.Abs(N) < 0.00001) return;
                else if (Af == 0) throw new Exception("Attenzione: Af=0");
                else if (Math.Abs(M) > 0.00001 && Math.Abs(N) < 0.00001)
                {
                    sez.SLU(0, 0, M);
                    FMu = sez.Mu[0];
                    FNu = sez.Nu[0];
                    FK = sez.Ks[0];
                }
                else if (Math.Abs(M) < 0.00001 && Math.Abs(N) > 0.00001)
                {
                    sez.SLU(N, 0, 0);
                    FMu = sez.Mu[0];
                    FNu = sez.Nu[0];
                    FK = sez.Ks[0];
                }
                else
                {
                    sez.SLU(N, 0, M);
                    FMu = sez.Mu[sez.ver_coeffmin];
                    FNu = sez.Nu[sez.ver_coeffmin];
                    FK = sez.Ks[sez.ver_coeffmin];
                }

                // Bending passes when the section coefficient reaches Klim.
                if (FK < Klim) VerificaFless = 0;
                else VerificaFless = 1;

                //check taglio
                double fctd = Convert.ToDouble(matCls.get("fctd", 0d));// N/mm^2
                double fcd = Convert.ToDouble(matCls.get("fcd", 0d));
                double b; double d;
                if (FSezione == 0) { b = 100; d = (Fspessore * 100 - FCopr); }
                else { b = FDiaPali * 100; d = (FDiaPali * 100 - FCopr); }
                double beta = 1;

                // Shear above 0.3·fcd·b·d throws, with T already rescaled.
                double area = 0.3 * fcd * b * d;
                if (T > area) SetError("Tmax>0.30*fcd*b*d");//T[N]

                FVcu = 0.6 * fctd * b * d * beta;

                double fyd = Convert.ToDouble(matFeB.get("fyd", 0d));

                // Stirrup resistance with a lever of 0.9·d.
                FVsu = FAfstaffe * fyd * 0.9 * d / 100;

                // Shear passes when |T| does not exceed concrete plus stirrup resistance. Example:
                // FVcu 80000, FVsu 50000 and T 120000 give VerificaTaglio 1.
                if (Math.Abs(T) > (FVcu + FVsu)) VerificaTaglio = 0;
                else VerificaTaglio = 1;
            }
            if (VerificheMetodo == 1 && condizioneSL > 0)
            {
                Fsigmac = 0; Fsigmaf = 0;
                if (Math.Abs(M) < 0.00001 && Math.Abs(N) < 0.00001) return;
                else if (Math.Abs(M) < 0.00001 && Math.Abs(N) > 0.00001)
                {
                    Xc = 10000; Fxc = Xc;
                    Fsigmac = sez.GetNSigmaC(N);
                    Fsigmaf = sez.GetNSigmaF(N);
                }
                else if (Math.Abs(M) > 0.00001 && Math.Abs(N) < 0.00001)
                {
                    Xc = sez.GetFlsRXc(); Fxc = Xc;
                    Fsigmac = sez.GetFlsRSigmaC(M);
                    if (FSezione == 0)
                        Fsigmaf = sez.GetFlsRSigmaFt(M);
                    else Fsigmaf = sez.GetFlsRSigmaFc(M);
                }
                else
                {
                    Xc = sez.GetPFlsRXc(M, N); Fxc = Xc;
                    Fsigmac = sez.GetPFlsRSigmaC(M, N, Xc, 0);
                    if (Af > 0)
                    {
                        if (FSezione == 0)
                            Fsigmaf = sez.GetPFlsRSigmaF(M, N, Xc, Fspessore * 100 - FCopr);
                        else
                            Fsigmaf = sez.GetPFlsRSigmaF(M, N, Xc, FDiaPali * 100 - FCopr);
                    }
                    else Fsigmaf = 0;
                }
            }
        }

        /// <summary>
        /// Axial force from self weight down to the station plus applied and tie loads; moment and
        /// shear from the beam member that contains z, multiplied by the element spacing when
        /// FSezione is 1.
        /// </summary>
        private void GetSollecitazioni(double z)
        {
            double Area;
            double interasse = 1;

            FN = FMom = FTaglio = 0;

            // Spacing = FLunghezza / FNumPali. Example: 10 over 10 elements gives 1, so the strip
            // results are used unchanged.
            if (FSezione == 1) interasse = FLunghezza / FNumPali;

            if (FSezione == 1) Area = Math.Pow(FDiaPali / 2, 2) * Math.PI;
            else Area = 1 * Fspessore;

            // FH - z is the depth of the station, so the self weight covers the part above it; FZv
            // is added once the station is at or below the tie depth.
            if (FH - z < FHtir) FN = Area * (FH - z) * Fgammacls + FFv;
            else FN = Area * (FH - z) * Fgammacls + FZv + FFv;

            // On a node shared by two members the later member in the loop wins.
            for (int i = 1; i <= struct2D.GetNumAste(); i++)
            {
                struct2D.GetGeometriaAsta(i);
                if (z >= struct2D.y1 && z <= struct2D.y2)
                {
                    FMom = struct2D.GetMomentoAsta(i, z - struct2D.y1) * interasse;
                    FTaglio = struct2D.GetTaglioAsta(i, z - struct2D.y1) * interasse;
                }
            }
        }

        /// <summary>
        /// Bisection for the depth between ys and yi where the StratiMonte pressure changes sign,
        /// with the same stopping rules as Calcola_t01. Returns that depth, -1 when the pressure is
        /// negative at both ends, and 0 otherwise.
        /// </summary>
        private double CalcolaDiagrammaNegM(double t, double ys, double yi)
        {
            int it = 100;
            double diff, ca;
            double p1 = 0, p2 = 0, fattoresic1 = 0, fattoresic2 = 0;
            double ppfi = ys, ppi = yi;

            GetPressioneMonte(ppfi, out p1, out fattoresic1);
            GetPressioneMonte(ppi, out p2, out fattoresic2);
            // Pairs the value below the boundary at ys with the value above it at yi, the two that
            // belong to this layer.
            if (fattoresic1 * p2 < 0)
            {
                ca = (ppfi + ppi) / 2;

                for (int i = 0; i <= it; i++)
                {
                    GetPressioneMonte(ppfi, out p1, out fattoresic1);
                    GetPressioneMonte(ca, out p2, out fattoresic2);

                    double prodotto = fattoresic1 * p2;
                    if (prodotto == 0) break;
                    else if (prodotto < 0) ppi = ca;
                    else if (prodotto > 0) ppfi = ca;
                    diff = (ppfi + ppi) / 2;
                    if (diff == 0) break;
                    double deltaS = (Math.Abs((diff - ca) / diff)) * 100;
                    if (deltaS < 0.00001) break;
                    ca = diff;
                }
                return (ppfi + ppi) / 2;
            }
            else
            {
                if (fattoresic1 < 0 && p2 < 0) return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Integrates the negative pressure over yneg with Simpson weights 4, 2, …, 1 on ten
        /// points, at spacing yneg/10 from ho + 0.9·yneg up to ho; spneg = sum·(yneg/10)/3. lneg is
        /// the height of its centroid above FDH + t.
        /// </summary>
        private void CalcolaSpNegM(double t, double ho, double yneg, out double spneg, out double lneg)
        {
            double fper;
            double p1 = 0, fattoresic1 = 0;
            double integ2 = 0, integ3 = 0, triang = 0;

            // The sample at ho + yneg is left out; that is the sign change found by
            // CalcolaDiagrammaNegM.
            for (int i = 1; i <= 10; i++)
            {
                GetPressioneMonte(ho + (1 - (double)(i) / 10) * yneg, out p1, out fattoresic1);

                if (i == 10) fper = 1;
                else if (i % 2 == 0) fper = (double)(2);
                else fper = (double)(4);

                if (i == 10)
                {
                    integ2 = integ2 + fper * fattoresic1;
                    integ3 = integ3 + (double)(i) / 10 * fattoresic1;
                    triang = triang + fattoresic1;
                }
                else
                {
                    integ2 = integ2 + fper * p1;
                    integ3 = integ3 + (double)(i) / 10 * p1;
                    triang = triang + p1;
                }
            }

            spneg = integ2 * yneg / 30;
            lneg = FDH + t - ho + yneg * (1 - integ3 / triang);
        }

        /// <summary>
        /// Picks the smallest diameter from 16 to 32 (step 2), and for it the fewest bars, whose
        /// area lies between Afmin and Afmin + 1; with no match it keeps the default of diameter 32
        /// with 15 bars or one bar per 6.4 of perimeter. Example: Afmin 10 gives diameter 16 with 5
        /// bars = 10.05. Returns whether the final area reaches Afmin.
        /// </summary>
        private bool GetNumFerri(double Afmin, ref int nfSel, ref int dSel)
        {
            dSel = 32;
            // The bar count limit is 50/(di/10) for walls and half the perimeter over the bar
            // diameter for circular elements.
            if (FSezione == 0)
                nfSel = 15;
            else nfSel = (int)((2 * Math.PI * FDiaPali * 100 / 2) / 6.4);//max 6.4 cm di passo per i ferri

            double di = 16;
            while (di <= 32)
            {
                double Np, nf;
                if (FSezione == 0)
                    Np = (int)(50 / ((double)(di) / 10));
                else
                    Np = (2 * Math.PI * FDiaPali * 100 / 2) / (2 * ((double)di / 10));
                nf = 1;
                while (nf <= Np)
                {
                    double Af = (double)(nf) * Math.Pow((double)(di) / 10, 2) / 4 * Math.PI;
                    if (Af >= Afmin && Af <= Afmin + 1 && di < dSel)
                    {
                        dSel = (int)(di);
                        nfSel = (int)(nf);
                    }
                    nf += 1;
                }
                di += 2;
            }
            double AfFinale = nfSel * (Math.Pow((double)(dSel) / 10, 2) / 4) * Math.PI;
            if (AfFinale < Afmin)
            {
                return false;
            }
            else return true;
        }

        /// <summary>
        /// Mutable layer record shared by every thrust and pressure method: y, s, gamma, c and fi
        /// and delta in degrees are inputs, the rest is written for each combination.
        /// CalcolaCombinazione temporarily sets s to 100 on the last layer of each list.
        /// </summary>
        public class StratoTerreno
        {
            public int pos;
            public double y, s, gamma, c, fi, delta;

            /// <summary>
            /// k from CalcolaCoeffCoulomb; ps is the pressure at the layer top and pt at its
            /// bottom, both from CalcolaSpintaTerreno; pw, pc, pq come from the water, cohesion and
            /// surcharge passes.
            /// </summary>
            public double k, pt, ps, pw, pc, pq;
            public double Spit, Oric, Spiq, Spic, Sw;

            // carichi a monte
            public double yneg, spneg, lneg;

            // coefficienti di Mononobe-Okabe
            public double ks, ksw;

            // spinte sisma
            public double SpitSisma, SpiqSisma, SpicSisma;


            public StratoTerreno()
            {
                // y is left at 0, and ks, ksw and the seismic thrusts at the field default 0.
                pos = 0; s = 0; gamma = 1.8; c = 0; fi = 30; delta = 0;

                pt = ps = pw = pc = pq = 0;
                Spit = Spiq = Spic = k = 0;
                lneg = spneg = yneg = 0;
            }

            public StratoTerreno(double s, double gamma, double c, double fi, double delta)
            {
                pos = 0; this.s = s; this.gamma = gamma; this.c = c; this.fi = fi; this.delta = delta;

                pt = ps = pw = pc = pq = 0;
                Spit = Spiq = Spic = k = 0;
                lneg = spneg = yneg = 0;
            }
        }

        private enum Err
        {
            None = 0,
            Internal = 1
        }

        /// <summary>
        /// Segment between depths ys and yi with StratiMonte (m) and StratiValle (v) pressures at
        /// the top (s) and bottom (i) ends, filled by CalcolaPressioniTratti.
        /// </summary>
        private class Tratto
        {
            public double ys, yi;
            public double psm, pim, psv, piv;

            public Tratto(double ys, double yi)
            {
                this.ys = ys;
                this.yi = yi;
            }
        }

        /// <summary>
        /// z must be less than FDH (checked in CalcolaCombinazione); i is the spacing along
        /// FLunghezza, and VerificheTiranti reads diaf and nferri differently for each
        /// FTipoTirante.
        /// </summary>
        private class Tirante
        {
            public double z, beta, i;
            public int pos;
            public double diatir, diaf, nferri, Bcord, Hcord;

            public int ntir;
            public double Af, N, sigmaf;
            public int stratotir, nodotir;
        }

        private class ResZi
        {
            public double z, pm, pv, M, T, N, Af;
            public double xc, sigmac, sigmaf, tau, sigmastaffe;

            public double Mu, Nu, K;
            public double Vcu, Vsu;
            public int VerificaTaglio, VerificaFless;
            public double Afstaffe;
            public double Afc;

            public ResZi(double z, double M, double V, double Mom, double T, double N)
            {
                this.z = z;
                this.M = M;
                this.N = N;
                this.T = T;
            }

            /// <summary>
            /// One log line per station with two decimals for z and four for the forces.
            /// </summary>
            public override string ToString()
            {
                return string.Format("z={0,8:0.##} M={1,8:0.####} T={2,8:0.####} N={3,8:0.####}", z, M, T, N);
            }
        }

        public class Striscia
        {
            public double x1, y1, x2, y2, x3, y3, x4, y4;
            public double A, W, Wo, Wp, alpha;
            public double c, phi, gamma;
            public double Num, Den;

            public Striscia(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
            {
                this.x1 = x1; this.y1 = y1;
                this.x2 = x2; this.y2 = y2;
                this.x3 = x3; this.y3 = y3;
                this.x4 = x4; this.y4 = y4;
            }

            /// <summary>
            /// Copies every field, so envelope lists hold slices independent of the source
            /// combination.
            /// </summary>
            public Striscia(Striscia s)
            {
                x1 = s.x1; y1 = s.y1;
                x2 = s.x2; y2 = s.y2;
                x3 = s.x3; y3 = s.y3;
                x4 = s.x4; y4 = s.y4;
                A = s.A;
                W = s.W; Wo = s.Wo; Wp = s.Wp;
                alpha = s.alpha;
                c = s.c; phi = s.phi; gamma = s.gamma;
                Num = s.Num; Den = s.Den;
            }
        }

        /// <summary>
        /// One load combination: its inputs (name, check type, parameter lists), the thrust results
        /// copied in by CalcolaCombinazione, and envelope helpers that keep the governing values
        /// across combinations.
        /// </summary>
        public class Combinazione
        {
            public string Nome;
            public Muro.TipoVerifica verifica;
            public Muro.TipoAnalisi analisi;
            public ParametersList condizioni, opzioniSismiche;

            public double c, fi, delta, cFond, FadFond, fiFond, deltaFond, Fo, Fv, FMo, Gm, Xb, Yb, Ppt, Txb, Tyb, Ppq;
            public double ka, Spa, Spaoriz, Spve, Lstat, Spiw, Orw, Lanw, ksisma, Delta, Lan1, SpintaSismica, Lsism;
            public double InerziaVM, InerziaVTer, InerziaHM, InerziaHTer;
            public double Spip, Piph, Pipv, Lap, Snv, Taglio;
            public double Theta, Ecc, QQ1, QQ2;
            public double krr, ktt, kqq;
            public double AltezzaC;
            public double[] xc = new double[36], yc = new double[36], eta = new double[36];
            public int indexCMin;
            public double SumNum, SumDen, Kstab;
            public double Param_Kpr_min, Param_Ktgl_min, FondM_Kpr_min, FondM_Ktgl_min, FondV_Ktgl_min, FondV_Kpr_min, CoeffKsisma;

            public Muro.Spinta SpintaTm = new Muro.Spinta();
            public Muro.Spinta SpintaTv = new Muro.Spinta();
            public Muro.Spinta SpintaW = new Muro.Spinta();
            public Muro.Spinta SpintaS = new Muro.Spinta();
            public Muro.Spinta SpintaQm = new Muro.Spinta();
            public Muro.Spinta SpintaQv = new Muro.Spinta();
            public Muro.Spinta SpintaC = new Muro.Spinta();
            public Muro.Spinta SpintaG = new Muro.Spinta();
            public Muro.Spinta SpintaA = new Muro.Spinta();
            public Muro.Spinta SpintaP = new Muro.Spinta();
            public Muro.Spinta SpintaN = new Muro.Spinta();

            public double[] PaloN, PaloT;

            public double Rd = 0, Ed = 0;

            public List<Muro.Carico> Carichi;
            public List<Striscia> Strisce;
            public Muro.Carico carico;
            public Striscia striscia;

            public Combinazione()
            {
                Carichi = new List<Muro.Carico>();
                Strisce = new List<Striscia>();
            }

            /// <summary>
            /// Copies only kqq, krr, ktt and Kstab; Carichi and Strisce are not created by this
            /// constructor.
            /// </summary>
            public Combinazione(Combinazione c)
            {
                kqq = c.kqq;
                krr = c.krr;
                ktt = c.ktt;
                Kstab = c.Kstab;
            }

            public void Reset()
            {
                kqq = 0;
                krr = 0;
                ktt = 0;
                Kstab = 0;
            }

            /// <summary>
            /// SLU_str, both cracking types and both stress types count as structural checks.
            /// </summary>
            public bool IsVerificaStrutturale()
            {
                if (verifica == Muro.TipoVerifica.fess_FREQ || verifica == Muro.TipoVerifica.fess_QPERM || verifica == Muro.TipoVerifica.tens_QPERM || verifica == Muro.TipoVerifica.tens_RARA || verifica == Muro.TipoVerifica.SLU_str) return true;
                else return false;
            }

            public bool IsVerificaFessurazione()
            {
                if (verifica == Muro.TipoVerifica.fess_FREQ || verifica == Muro.TipoVerifica.fess_QPERM) return true;
                else return false;
            }

            public bool IsVerificaTensionale()
            {
                if (verifica == Muro.TipoVerifica.tens_QPERM || verifica == Muro.TipoVerifica.tens_RARA) return true;
                else return false;
            }

            /// <summary>
            /// Keeps the smallest of each factor, treating 0 as not yet set. Example: starting from
            /// 0, values 1.3 then 1.1 leave 1.1.
            /// </summary>
            public void CheckInviluppo(Combinazione c)
            {
                if (kqq == 0 || c.kqq < kqq) kqq = c.kqq;
                if (krr == 0 || c.krr < krr) krr = c.krr;
                if (ktt == 0 || c.ktt < ktt) ktt = c.ktt;

                if (c.IsVerificaStrutturale())
                {
                }

                if (c.verifica == Muro.TipoVerifica.stabilità_globale)
                {
                    // The first stabilità_globale combination with slices seeds the list; later
                    // ones with the same slice count replace it when their minimum eta is lower.
                    if (Strisce.Count == 0 && c.Strisce.Count > 0)
                    {
                        foreach (Striscia s in c.Strisce) Strisce.Add(new Striscia(s));
                    }
                    else if (Strisce.Count == c.Strisce.Count && Strisce.Count > 0)
                    {

                        if (Kstab == 0 || c.eta[c.indexCMin] < Kstab)
                        {
                            Kstab = c.eta[c.indexCMin]; indexCMin = c.indexCMin;
                            for (int i = 1; i <= 36; i++) eta[i - 1] = c.eta[i - 1];
                            Strisce.Clear();
                            foreach (Striscia s in c.Strisce) Strisce.Add(new Striscia(s));
                        }
                    }
                }
            }

            /// <summary>
            /// The first call with results seeds res with copies labelled with that combination's
            /// name; the block after it then runs for the same call as well and leaves the copies
            /// unchanged. Later calls keep the largest p, |M| and N, and the lowest Kpf for SLU_str
            /// and Kfess for cracking, recording which combination gave each.
            /// </summary>
            public void CheckInviluppoRisultati(Combinazione c, List<Muro.MensolaRes> cres, List<Muro.MensolaRes> res)
            {
                if (res.Count == 0 && cres.Count > 0)
                {
                    foreach (Muro.MensolaRes r in cres)
                    {
                        Muro.MensolaRes nr = new Muro.MensolaRes(r);

                        nr.combSLUpf = c.Nome;
                        nr.combSLUt = c.Nome;
                        nr.combFess = c.Nome;
                        nr.combTens = c.Nome;

                        res.Add(nr);
                    }
                }
                if (res.Count == cres.Count && res.Count > 0)
                {
                    for (int i = 1; i <= res.Count; i++)
                    {
                        // Comparisons are position by position, so both lists must describe the
                        // same stations in the same order.
                        if (cres[i - 1].p > res[i - 1].p) res[i - 1].p = cres[i - 1].p;
                        if (Math.Abs(cres[i - 1].Mslu) > Math.Abs(res[i - 1].Mmax)) res[i - 1].Mmax = cres[i - 1].Mslu;
                        if (cres[i - 1].Nslu > res[i - 1].Nmax) res[i - 1].Nmax = cres[i - 1].Nslu;

                        if (c.verifica == Muro.TipoVerifica.SLU_str)
                        {
                            if (cres[i - 1].Kpf < res[i - 1].Kpf)
                            {
                                res[i - 1].Mslu = cres[i - 1].Mslu;
                                res[i - 1].Nslu = cres[i - 1].Nslu;
                                res[i - 1].Mu = cres[i - 1].Mu;
                                res[i - 1].Nu = cres[i - 1].Nu;
                                res[i - 1].Kpf = cres[i - 1].Kpf;
                                res[i - 1].xcu = cres[i - 1].xcu;
                                res[i - 1].combSLUpf = c.Nome;
                            }
                        }
                        if (c.IsVerificaTensionale())
                        {
                        }
                        if (c.IsVerificaFessurazione())
                        {
                            if (cres[i - 1].Kfess < res[i - 1].Kfess)
                            {
                                res[i - 1].M1fess = cres[i - 1].M1fess;
                                res[i - 1].Wk = cres[i - 1].Wk;
                                res[i - 1].wlim = cres[i - 1].wlim;
                                res[i - 1].Kfess = cres[i - 1].Kfess;
                                res[i - 1].combFess = c.Nome;
                            }
                        }
                    }
                }
            }
        }

        #endregion procedure di calcolo

        #endregion codice
    }
}
