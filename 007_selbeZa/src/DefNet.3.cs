/*
 * Models a network of named nodes (Picchetto) joined by reaches (Tratto), each with a hydraulic
 * section (sezIdr), plus pumping lifts (Sollevamento), and computes each reach's design flow,
 * depth, velocity and fill ratio. Calculate builds a reach-by-reach upstream matrix and rejects
 * any node that starts more than one reach. It then visits reaches in increasing count of upstream
 * reaches, so getMonte can sum results already stored on upstream reaches before calcolaTratto
 * applies the method chosen by metodo. When any reach has a spillway, the network is computed a
 * second time with upstream contributions reduced by the spilled fractions, and then each lift's
 * heads and losses are evaluated. Much state is shared through instance fields (the running sums,
 * the current lift soll and the current reach), so the helpers rely on the call order Calculate
 * uses.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Definizione e calcolo della rete
    /// </summary>
    public class DefNet
    {
        /// <summary>
        /// Elenco metodi per il calcolo della rete
        /// </summary>
        public const string Metodi= "Invaso;Corrivazione;Invaso-K;Invaso-Iannelli";
        /// <summary>
        /// Elenco formule per il calcolo della rete
        /// </summary>
        public const string Formule = "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter";
        private enum TipoStatus {Calc,Vmin,Vmax,Grmin,Grmax,Scar,Imms };

        /// <summary>
        /// When set, calcolaTratto resolves a reach whose section name is "?" through
        /// FindFirstSezione and GerGetSezione. On insufficient capacity it asks NextSezione for
        /// another section instead of aborting at once.
        /// </summary>
        private Boolean FFlagGerarchia;
        /// <summary>
        /// Definizione del tipo enum mc
        /// </summary>
        private enum mc
        {
            /// <summary>
            /// Each member's position is the integer stored in metodo: Invaso 0, Corrivazione 1,
            /// Iannelli 2, Razionale 3. This is the same order as _ListofMetodo and as the branches
            /// tested in calcolaTratto.
            /// </summary>
            Invaso,
            Corrivazione,
            Iannelli,
            Razionale
        }
        private Boolean FFlagDebug;
        /// <summary>
        /// When set, Calculate calls isMonte(p, Recapito) for each candidate reach and stops
        /// scanning the current rank at the first reach for which it returns 0.
        /// </summary>
        private Boolean FFlagRecapito;
        private Boolean FFlagControllo;
        private Boolean FFlagLReali;
        /// <summary>
        /// Indica la formula da utilizzare per il tempo di corrivazione
        /// </summary>
        public int formulaQ = 0;
        private Boolean FShowResult;
        private bool FlagCalcolaConScaricatori;
        private bool FFlagPuppini = false;
        private bool FFlagFantoli = false;
        /// <summary>
        /// Indica il metodo da utilizzare
        /// </summary>
        public int metodo = 0;
        /// <summary>
        /// False while Calculate or CalculateQ runs the reach passes. While it is false,
        /// getDatiTratto zeroes all result arrays; once it is true, getDatiTratto rebuilds them
        /// from the stored flows.
        /// </summary>
        public bool bIsCalc = false;
        private int status;
        private double Qmax = 0.0;
        private int nCiclo = 0;
        /// <summary>
        /// Relative tolerance for the Invaso and Corrivazione fixed-point loops: iteration stops
        /// when the change between two successive estimates, divided by the new one, falls below
        /// it, so 0.01 means 1 percent.
        /// </summary>
        private double FPrecisione=0.01;
        private const int MAXITE = 200;
        private string Recapito = "";
        /// <summary>
        /// Positions in this list are the row and column numbers of Incidenza, so the list must not
        /// change between makeMatrix and the end of a calculation; the public getters address it
        /// with 1-based positions.
        /// </summary>
        public List<Tratto> Tratti;
        public List<Picchetto> Picchetti;
        /// <summary>
        /// Contiene i dati sui sollevamenti
        /// </summary>
        public List<Sollevamento> Sollevamenti;
        public List<sezIdr> Sezioni;
        /// <summary>
        /// Square matrix over reaches, flattened row by row (element i,j at i*Count+j). After
        /// makeMatrix, entry (d,u) is 1 when reach u lies upstream of reach d or u equals d, and 0
        /// otherwise.
        /// </summary>
        private byte[] Incidenza;
        /// <summary>
        /// Scratch buffer holding one downstream path of reach indexes while makeMatrix walks from
        /// a head reach.
        /// </summary>
        private int[] Percorsi;
        /// <summary>
        /// Number of reaches with tipoScar greater than 0, recounted by Calculate. Their indexes
        /// fill the first NScaricatori slots of trattiScar, which has room for 100.
        /// </summary>
        private int NScaricatori;
        private Tratto tratto;
        private double FQmax;
        private Sollevamento soll;
        private Sollevamento sollSel;
        private Picchetto pic;
        private int[] trattiScar = new int[100];
        /// <summary>
        /// Fraction of the incoming flow Q[1] removed by each spillway reach, kept parallel to
        /// trattiScar and recomputed by getMonte.
        /// </summary>
        private double[] trattiScarPerc = new double[100];
        /// <summary>
        /// Contiene i dati della pompa
        /// </summary>
        private double[] QPompa = new double[50];
        private double[] HPompa = new double[50];
        private bool bRicalcolaPerSoll;
        /// <summary>
        /// Running totals over the reaches upstream of the reach being computed. getMonte resets
        /// and refills them (area, area-weighted storage, runoff coefficient and slope, lengths, Qn
        /// sums), and calcolaTratto and getDatiTratto read them. FAvgPhi ends as the area-weighted
        /// mean runoff coefficient.
        /// </summary>
        private double FAvgPhi;
        private double FSumWo;
        private double FSumAc;
        private double FSumWpAc;
        private double FSumPhiAc;
        /// <summary>
        /// Largest tc among the directly upstream reaches, or the reach's own tr if that is larger.
        /// It is set by GetTrOrTcMax in the Corrivazione branch and added to the reach's own travel
        /// time there.
        /// </summary>
        private double FTcMonte;
        private double FU;
        private double FSumQp;
        private double FSumL;
        private double FSumQpI;
        private double FSumQn;
        private double FSumQnp;
        private double FSumKpQn;
        /// <summary>
        /// Factor set by setMetodoIannelli and used only in the Iannelli storage volume formula.
        /// </summary>
        private double FCotecchia;
        private double FVmin;
        private double FVmax;
        private double FGrmin;
        private double FGrmax;
        /// <summary>
        /// Capacity of the current section at the reach slope, from sezIdr.getQuMax; the computed
        /// Q[0] is compared against it in the capacity checks.
        /// </summary>
        private double FQSezMax;
        private string FMetodo;
        private string FTratto;
        private double FSumJAc;
        private double FSumJL;
        private double FSumJ;
        private string FSezName;
        private string FRecapito;
        private string FPic;
        private string FPic1;
        private string FPic2;
        private int curTratto;
        /// <summary>
        /// Working copies of the current reach's input data, filled by getDatiTratto from the
        /// Tratto at its 1-based position.
        /// </summary>
        private double L;
        private double Pend;
        private double Ac;
        private double Phi;
        private double Wp;
        private double Tr;
        private double Kp;
        private double Qn;
        private double B;
        private double H;
        private double PendFondo;
        private double Scarpa;
        private double Scarpa2;
        private double Fondello;
        private double Banc;
        private double HSav;
        private double D;
        private double S1;
        private double S2;
        private double Qi;
        private double hi;
        private double Vi;
        private double Gri;
        private double Perc;
        /// <summary>
        /// Gates every addLog call. init overwrites it with its argument, so the parameterless
        /// constructor leaves logging off despite this initializer.
        /// </summary>
        public bool bLogActive = true;
        private int tipoScar;
        /// <summary>
        /// Set together with Qscaricata and FTratto when getMonte finds a spillway removing a
        /// negative flow, or more than its incoming Q[1], just before aborting.
        /// </summary>
        private double Qpioggia;
        private double Qscaricata;
        private sezIdr sezidr;
        private sezIdr sezSel;
        /// <summary>
        /// Count of semicolon-separated numbers in the curve string, not of points: 2 means one Q,H
        /// point and 6 means three. getDYPompa uses this count to pick its curve model.
        /// </summary>
        private int NPuntiPompa;
        private int IndexCurvaPompa;
        /// <summary>
        /// Indexed by metodo when Calculate logs its settings, so its order must stay aligned with
        /// mc.
        /// </summary>
        public static String[] _ListofMetodo = { "Invaso", "Corrivazione", "Invaso-Iannelli","Razionale" };
        /// <summary>
        /// Elenco metodi per il calcolo rete semplificato
        /// </summary>
        public static String[] _ListofMetodoSS = { "Razionale" };
        /// <summary>
        /// Elenco dei formule per q
        /// </summary>
        public static String[] _ListofFormulaQ = { "Giandotti", "Ventura", "Pasini", "Kirpich" };
        /// <summary>
        /// Elenco dei tipi di sviluppo
        /// </summary>
        public static String[] _ListofTipo = { "rete di drenaggio", "rete di bonifica", "rete di bonifica meccanica" };
        /// <summary>
        /// Elenco formule idrauliche
        /// </summary>
        public static String[] _ListofFormula = { "Gauckler-Strickler", "Manning-Strickler", "Chezy-Bazin","Chezy-Kutter" };
        /// <summary>
        /// AddScaricatoreTratto stores, as the reach's tipoScar, the position that
        /// ExtStrings.indexOf returns for the chosen label.
        /// </summary>
        public static String[] _ListofQScar = { "Q nota", "%Q in arrivo" };

        /// <summary>
        /// Errori del calcolo rete
        /// </summary>
        public enum Err
        {
            /// <summary>
            /// Codes are kept in errInfo.errno. setError(string) sets errno back to None, so call
            /// sites that pass a code's name as text record it only in msg.
            /// </summary>
            None = 0,
            Internal = 1,
            FileOpen = 2,
            FileCreate = 3,
            OutOfMemory = 4,
            Demo = 5,
            InternalSezIdr = 100,
            GerInsuff = 101,
            SezInsuffQPioggia =102,
            SezInsuffQmax = 103,
            UnknownSezione = 104,
            BiforcateStructure = 105,
            CircularStructure = 106,
            NonConverge=107,
            DataRecap=108,
            PendZero=109,
            Qmax = 110,
            Vmax = 111,
            Vmin = 112,
            Grmax = 113,
            Grmin = 114,
            IannelliWpZero=115,
            UnknownMethod=116,
            PioggiaA=117,
            PioggiaN=118,
            Cotecchia=119,
            FlagPuppini=120,
            FlagFantoli=121,
            FlagGerarchia=122,
            Velocita=123,
            GradoRiempimento=124,
            xPic=125,      // errore sul campo <x> nella tabella picchetti
            /// <summary>
            /// Members without an explicit value take the previous value plus one, so Err_yPic is
            /// 126 and Err_zPic is 127.
            /// </summary>
            Err_yPic,
            Err_zPic,
            UnknownPic = 128,
            LenTratto = 129, // errore sul campo <L> nella tabella tratti
            PendTratto = 130,
            AreaColanteTratto = 131,
            PhiTratto = 132,
            PiccoliInvasiTratto = 133,
            TempoRuscellTratto = 134,
            CoeffPuntaTratto = 135,
            QnTratto = 136,
            Err_AngoloDirezioneTratto = 137,
            MaxSezioni = 138,
            AltezzaCaratt=139,
            Formula=140,
            ScabrezzaGS=141,
            ScabrezzaCB_CK=142,
            ScabrezzaMS=143,
            Base=144,
            PendFondo=145,
            Scarpa=146,
            TipoFondello=147,
            RaggioFondello=148,
            PicDuplicate= 149,
            TrattoDuplicate=150,
            SezDuplicate=151,
            DeletePicLinked = 152,
            /// <summary>
            /// Same rule: MaxPicchettiSmall is 153 and each following member adds one.
            /// </summary>
            MaxPicchettiSmall,
            MaxPicchettiMedium,
            MaxPicchettiLarge,
            UserBreak,
            DuplicateSezGer,
            GerSezNotFound,
            GerSezNotFound2,
            DeleteSezioneLinked,
            DeleteScaricatoreLinked,
            EntryIannelli,
            EntryCotecchia,
            EntryFlagGerarchia,
            EntryFlagControllo,
            EntryFlagLunghezze,
            LimitsParameter,
            Scaricatori,
            LimitsFree,
            intensita,
            SollDuplicate,
            DeletePicLinkedSoll,
            SollsuPicDuplicate,
            SollsuPicCapofogna,
            FileNoVersioneSupportata,
            NoSollConScar,
            NoScarConSoll,
            DuplicateNomeSupCategoria,
            NoDeleteSupCategoria,
            DuplicateNomeCategoria,
            NoDeleteCategoria,
            DuplicateNomeSubCategoria,
            NoDeleteSubCategoria,
            DuplicateNomeProfilo,
            NoTrattiFiltroGruppi,
            DeleteProfiloLinked,
            DuplicateNomeTipoPozzetto,
            NoDeleteTipoPozzetto,
            UnknownPozzetto,
        };

        /// <summary>
        /// Holds the last error written by setError; init replaces it with a fresh errInfo.
        /// </summary>
        public errInfo err;
        public List<string> log;
        /// <summary>
        /// addLog(msg, flag) reads element flag-1, so with this single entry only flag 1 is
        /// accepted.
        /// </summary>
        public bool [] logFlags = {true};

        /// <summary>
        /// Intermediate points of reach polylines, each linked to a reach by its name in
        /// Vertice.link.
        /// </summary>
        public List<Vertice> vertici;

        /// <summary>
        /// Classe dei dati liberi di un picchetto
        /// </summary>
        public class Picchetto
        {
            public string Nome;
            public double x;
            public double y;
            public double z;
            public double zfp;
            public double hp;

            public Picchetto(string Nome,double x,double y,double z)
            {
                this.Nome = Nome;
                this.x = x;
                this.y = y;
                this.z = z;
            }
        }
        /// <summary>
        /// Classe dei dati liberi di un tratto
        /// </summary>
        public class Tratto
        {
            public string Nome;
            public string Pic1;
            public string Pic2;
            public double Pend;
            public string Sezione;
            public double L;
            /// <summary>
            /// Sum of Q[0] over every upstream reach, written by calcolaTrattoQ; getQTratto and
            /// report add it to the reach's own Q[0].
            /// </summary>
            public double Qmonte;
            public double Ac;
            public double Phi;
            public double Wp;
            /// <summary>
            /// Own time of the reach, compared by GetTrOrTcMax with the tc of the reaches directly
            /// upstream.
            /// </summary>
            public double tr;
            public double Kp;
            public double Qn;
            public double tc;
            public double Kinvaso;
            /// <summary>
            /// Zero means no spillway. Values 1, 2 and 3 select how QuantitaScar becomes a spilled
            /// flow in getMonte, getQsoll and getQtotscarTratto.
            /// </summary>
            public int tipoScar=0;
            public double QuantitaScar;
            /// <summary>
            /// Flow arriving at a spillway reach that ends at a lift; set by Calculate after the
            /// first pass and read by getQsoll.
            /// </summary>
            public double Qtotscar=0;
            public string Scaricatore = "";
            public double SumQn;
            public double SumQnp;
            public double hScavo;
            /// <summary>
            /// FindPeloLiberoMonteSoll treats the value 10000 as unset and then uses hScavo
            /// instead.
            /// </summary>
            public double hScavo2;
            public int flagLegPio;
            /// <summary>
            /// Critical duration r times 60, written by calcolaTratto. It stays 0 for Corrivazione
            /// and Razionale, which expose tc instead.
            /// </summary>
            public double Triemp;
            public double intensita;
            public double a;
            public double n;
            /// <summary>
            /// Upstream totals copied from the accumulators after the reach is computed; they
            /// exclude the reach itself, and the getters add its own Ac, Phi and Wo.
            /// </summary>
            public double SumWo;
            public double SumAc;
            public double AvgPhi;
            public double Wo;
            public double u;
            public double sigma;

            /// <summary>
            /// Index 0 is the computed design flow, and getMonte reads index 1 of upstream reaches
            /// as their flow. getDatiTratto sets index 0 equal to index 1, fills index 2 with the
            /// Qn·Kp sum and index 3 with the Qn sum.
            /// </summary>
            public double[] Q = new double[4];
            /// <summary>
            /// Depth, velocity and fill ratio for the flow with the same index: depth from
            /// sezIdr.gethu, velocity as flow over wetted area, fill ratio as depth over
            /// sezIdr.getHTot.
            /// </summary>
            public double[] h = new double[4];
            public double[] V = new double[4];
            public double[] Gr = new double[4];

            public double zini = 0.0;
            public double zend = 0.0;

            /// <summary>
            /// The given flow goes into Q[0] only; AddTratto passes 0 and AddTrattoQ passes its
            /// argument.
            /// </summary>
            public Tratto(string Nome,string Pic1,string Pic2,double L,double Q)
            {
                this.Nome = Nome;
                this.Pic1 = Pic1;
                this.Pic2 = Pic2;
                this.L = L;
                this.Q[0] = Q;
                this.u = 0;
            }
        }

        /// <summary>
        /// Classe per la definizione dei vertici dei tratti
        /// </summary>
        public class Vertice
        {
            public string link;
            public point3D pt;

            public Vertice(string link,point3D pt)
            {
                this.link = link;
                this.pt = pt;
            }
        }
        /// <summary>
        /// Classe per la definizione dei dati del sollevamento
        /// </summary>
        public class Sollevamento
        {
            public string Nome;
            public string Pic;
            /// <summary>
            /// Semicolon-separated numbers alternating flow and head, parsed by getDatiPompa.
            /// </summary>
            public string Curva;
            public double L;
            public double D;
            public double eps;
            public double k;
            public int bVisCondotta;
            /// <summary>
            /// Heads computed by Calculate: Hmonte is node level minus the result of
            /// FindPeloLiberoMonteSoll, Hvalle adds pump head and subtracts losses, and Hvalle2
            /// comes from getHvalle2.
            /// </summary>
            public double Hmonte;
            public double Hvalle;
            public double Hpompa;
            /// <summary>
            /// Distributed and concentrated losses from calcolaPerdite; DY holds their sum.
            /// </summary>
            public double DYd;
            public double DYc;
            public double DY;
            public double Hvalle2;
            public double Zvalle;
            /// <summary>
            /// 1 when Hvalle is at least Hvalle2, else 0.
            /// </summary>
            public int Verif;
            /// <summary>
            /// Flow through the lift, stored by calcolaPerdite from getQsoll.
            /// </summary>
            public double Qsoll;
            public double zfpCond;
            public double pendCond;

            private Sollevamento(string Nome,string Pic,double L,double D,double eps,double k)
            {
                this.Nome = Nome;
                this.Pic = Pic;
                this.L = L;
                this.D = D;
                this.eps = eps;
                this.k = k;
            }
        }

        Boolean NextSezione(int i)
        {
            return false;
        }
        /// <summary>
        /// Trova la prima sezione lungo il percorso
        /// </summary>
        int FindFirstSezione(int c)
        {
            return 0;
        }

        /// <summary>
        /// Takes the largest tc among reaches whose end node Pic2 is reach c's start node Pic1 (one
        /// step upstream) and returns tr instead if that is larger. With upstream tc 12 and 15 and
        /// tr 10 it returns 15; with no upstream reaches it returns tr.
        /// </summary>
        double GetTrOrTcMax(int c)
        {
            double Res = 0;
            for (int i = 0; i < Tratti.Count; i++)
            {
                if (Tratti[i].Pic2.Equals(Tratti[c].Pic1))
                {
                    if (Tratti[i].tc > Res)
                        Res = Tratti[i].tc;
                }
            }
            if (Res > Tratti[c].tr)
                return Res;
            else
                return Tratti[c].tr;

        }
        
        bool GerGetSezione(int index, ref string SezName)
        {
            return false;
        }

        //----------------------- CALCOLO -------------------------

        /// <summary>
        /// Calcola il parametro epsilon in funzione di x=y/y0 sezione CB
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        double CalcolaEps(double x)
        {
            // Evaluates 1 + (x-1)·ln((x-1)/x). The logarithm needs (x-1)/x > 0, and a non-positive
            // value goes to setError. For x = 2: 1 + 1·ln(0.5) ≈ 0.307.
            double expr = (x - 1) / x;
            if (expr <= 0)
                setError(Err.Internal);
            else
                return 1 + (x - 1) * Math.Log(expr);
            return 0;
        }

        /// <summary>
        /// Solves CalcolaEps(x) = n for x between x1 and x2 by bisection, returning 0 without
        /// iterating when n - CalcolaEps has the same sign at both ends. With the interval
        /// 1.001..10 used by calcolaTratto the ends give about 0.993 and 0.052, so only n in that
        /// range has a bracketed root.
        /// </summary>
        double BisezioneEps(double n,double x1,double x2)
        {
            int iTer;
            int MAX_ITE=200;
            double x,Expr1,Expr2,Expr3,Expr4,Expr5,Eps;
            double Prc = 0.001;
            Expr1 = n - CalcolaEps(x1);
            Expr2 = n - CalcolaEps(x2);
            if ( Expr1 * Expr2 < 0 )
            {
		        double extr1 = x1;
		        double extr2 = x2;
		        // Each pass keeps the half whose ends give opposite signs. It stops when the new
		        // midpoint moves by less than Prc percent (Expr5 is multiplied by 100), when the
		        // sign product is exactly zero, or after MAX_ITE+1 passes; the midpoint of the
		        // final interval is returned.
		        double bis = ( extr1 + extr2 ) / 2;
		        for (iTer=0;iTer<=MAX_ITE;iTer++ )
                {
			        Expr1 = n - CalcolaEps(extr1);
			        Expr2 = n - CalcolaEps(bis);
			        Expr3 = Expr1 * Expr2;
			        if ( Expr3 == 0 )
				        break;
			        if ( Expr3 < 0 )
				        extr2 = bis;
			        if ( Expr3 > 0 )
				        extr1 = bis;
			        Expr4 = (extr1+extr2)/2;
			        if ( Expr4 == 0 )
				        break;
			        Expr5 = Math.Abs((Expr4 - bis)/Expr4)*100;
			        if ( Expr5 < Prc )
				        break;
			        bis = Expr4;
		        }
		        return (extr1+extr2)/2;
	        }
            else
                return 0;
        }

        /// <summary>
        /// Shorthand for the general getCp with reference 1000, base value 5 and exponent 1/6.
        /// </summary>
        public static double getCp(double ab)
        {
            return getCp(1000,5,0.16666666666666666,ab);
        }

        /// <summary>
        /// Shorthand for the general getCm with reference 1000, base value 0.2 and exponent 1/6.
        /// </summary>
        public static double getCm(double ab)
        {
            return getCm(1000, 0.2, 0.16666666666666666, ab);
        }

        /// <summary>
        /// Constant Cpo below abo, then Cpo divided by (ab/abo)^exp. With the defaults, ab = 64000
        /// gives ratio 64, 64^(1/6) = 2 and Cp = 5/2 = 2.5.
        /// </summary>
        public static double getCp(double abo,double Cpo,double exp, double ab)
        {
            if (ab < abo)
                return Cpo;
            else
                return Cpo/Math.Pow(ab/abo, exp);
        }

        /// <summary>
        /// Mirror of getCp that grows instead: Cmo below abo, Cmo·(ab/abo)^exp above. With the
        /// defaults, ab = 64000 gives 0.2·2 = 0.4.
        /// </summary>
        public static double getCm(double abo, double Cmo, double exp, double ab)
        {
            if (ab < abo)
                return Cmo;
            else
                return Cmo*Math.Pow(ab / abo, exp);
        }

        /// <summary>
        /// Restituisce il valore di default del parametro di scabrezza
        /// </summary>
        /// <param name="Formula"></param>
        /// <returns></returns>
        public static Double getDefaultScabrezza(string Formula)
        {
            // GAUCKLER-STRICKLER
            if (Formula.Equals(_ListofFormula[0]))
                return 70.0;
            else if (Formula.Equals(_ListofFormula[1]))
                return 1.0 / 70.0;
            else if (Formula.Equals(_ListofFormula[2]))
                return 0.01;
            else if (Formula.Equals(_ListofFormula[3]))
                return 0.01;
            else
                return 0.0;
        }

        /// <summary>
        /// Matches by exact, case-sensitive equality against _ListofFormula; an unknown name falls
        /// back to GS.
        /// </summary>
        public static sezIdr.TipoFormulaPL getTipoFormula(string formula)
        {
            if (formula.Equals(_ListofFormula[0]))
                return sezIdr.TipoFormulaPL.GS;
            else if (formula .Equals(_ListofFormula[1]))
                return sezIdr.TipoFormulaPL.MS;
            else if (formula.Equals(_ListofFormula[2]))
                return sezIdr.TipoFormulaPL.CB;
            else if (formula.Equals(_ListofFormula[3]))
                return sezIdr.TipoFormulaPL.CK;
            else
                return sezIdr.TipoFormulaPL.GS;
        }

        /// <summary>
        /// Controlla che il parametro di scabrezza sia nel campo ammesso
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="K"></param>
        /// <returns></returns>
        public static string checkScabrezza(string formula, double K)
        {
            // range stays null for a formula not in _ListofFormula, and the method then returns
            // the empty string, the same as for a valid value. Inclusion itself is decided by
            // zenlelixRange.inRange on the interval text.
            string range=null;

            // GAUCKLER-STRICKLER
            if (formula.Equals(_ListofFormula[0]))
                range = "[10;200]";
            else if (formula.Equals(_ListofFormula[1]))
                range = "[0.005;0.1]";
            else if (formula.Equals(_ListofFormula[2]))
                range = "[0.01;3]";
            else if (formula.Equals(_ListofFormula[3]))
                range = "[0.01;3]";

            if (!Equals(range, null))
                if (!range.Equals(""))
                    if (!zenlelixRange.inRange(range, K))
                        return "Range non valido: " + K + " non è incluso in: " + range;
            return "";
        }

        /// <summary>
        /// Restituisce la sezione idraulica corrispondente al nome
        /// </summary>
        /// <param name="SezName"></param>
        /// <returns></returns>
        public sezIdr getSezione(string SezName)
        {
            // Linear search by exact name, returning the first hit or null. Only AddSezioneCirc
            // checks for an existing name, so a later section added with a duplicate name by the
            // other Add methods is never returned.
            foreach (sezIdr s in Sezioni)
                if (s.Name.Equals(SezName))
                    return s;
            return null;
        }
        /// <summary>
        /// Costruttore della classe DefNet
        /// </summary>
        public DefNet()
        {
            // Logging is off for this constructor, because init(false) clears bLogActive.
            init(false);
        }
        /// <summary>
        /// Costruttore 
        /// </summary>
        /// <param name="bLog"></param>
        public DefNet(bool bLog)
        {
            init(bLog);
        }

        /// <summary>
        /// Inizializza gli archivi e le variabili di servizio
        /// </summary>
        /// <param name="bLog"></param>
        public void init(bool bLog)
        {
            // Replaces every collection and the error record, so calling it on a used instance
            // discards the whole network; it does not reset the method, the flags or the
            // precision.
            Picchetti = new List<Picchetto>();
            Tratti = new List<Tratto>();
            Sollevamenti = new List<Sollevamento>();
            Sezioni = new List<sezIdr>();
            log = new List<string>();
            bLogActive=bLog;
            err = new errInfo();
            vertici = new List<Vertice>();
        }

        /// <summary>
        /// Informazioni sull'errore del calcolo
        /// </summary>
        public class errInfo
        {
            public Err errno=Err.None;
            public string msg="";
            public string objName = "";
        }
        /// <summary>
        /// Mette in errore il calcolo della rete
        /// </summary>
        /// <param name="errno"></param>
        private void setError(Err errno)
        {
            err.errno = errno;
            setError(errno);
        }

        /// <summary>
        /// Mette in errore il calcolo della rete
        /// </summary>
        /// <param name="msg"></param>
        public void setError(string msg)
        {
            // Never returns: it logs with an "ERRORE: " prefix and throws NotImplementedException
            // carrying the message. In callers, the lines after a setError call therefore run only
            // when its condition was false.
            err.errno = Err.None;
            err.msg = msg;
            addLog("ERRORE: " + msg);
            throw (new NotImplementedException(msg));
        }

        /// <summary>
        /// Mette in errore il calcolo della rete
        /// </summary>
        /// <param name="errno"></param>
        /// <param name="objName"></param>
        /// <param name="msg"></param>
        public void setError(Err errno, string objName,string msg)
        {
            // Same as the string overload, but it keeps the error code and the name of the
            // offending object in err before throwing.
            err.errno = errno;
            err.objName = objName;
            err.msg = msg;
            addLog("ERRORE: " + msg);
            throw (new NotImplementedException(msg));
        }

        /// <summary>
        /// Aggiunge una stringa al log
        /// </summary>
        /// <param name="msg"></param>
        void addLog(string msg)
        {
            // Messages are dropped entirely when logging is off.
            if (bLogActive)
                log.Add(msg);
        }

        void addLog(string msg,int flag)
        {
            if (bLogActive && logFlags[flag-1])
                log.Add(msg);
        }

        /// <summary>
        /// Salva il log su file
        /// </summary>
        /// <param name="filename"></param>
        public void saveLog(string filename)
        {
            // Writes nothing when logging is off; otherwise File.WriteAllLines creates or
            // overwrites the file with one message per line.
            if (bLogActive)
                File.WriteAllLines(filename, log.ToArray());
        }

        /// <summary>
        /// Imposta il flag di Puppini
        /// </summary>
        /// <param name="flag"></param>
        public void setPuppini(bool flag)
        {
            // Read by calcolaTratto, which passes the total contributing area to LegPio.setPuppini
            // when set and 0 otherwise.
            FFlagPuppini = flag;
        }
        
        /// <summary>
        /// Imposta il flag di Fantoli
        /// </summary>
        /// <param name="flag"></param>
        public void setFantoli(bool flag)
        {
            // Forwarded to LegPio.setFantoli at the start of every calcolaTratto call.
            FFlagFantoli = flag;
        }

        /// <summary>
        /// Inizializza la matrice dei tratti
        /// </summary>
        private void initMatrix()
        {
            // Sizes the matrix and the path buffer to the current reach count, so it must run
            // after all reaches are added and before makeMatrix.
            int i;
            int TotTratti = Tratti.Count;
            Incidenza = new byte[TotTratti * TotTratti];
            Percorsi = new int[TotTratti];
            for (i = 0; i < TotTratti; i++)
                Percorsi[i] = 0;
            for (i = 0; i < TotTratti * TotTratti; i++)
                Incidenza[i] = 0;
        }

        /// <summary>
        /// Crea la matrice dei tratti
        /// </summary>
        private void makeMatrix()
        {
	        // Builds the upstream matrix, starting from the identity. From each head reach (one
	        // whose start node no reach ends at) it follows end nodes downstream and, for every
	        // pair on that path, marks the earlier reach as upstream of the later one. For a chain
	        // A→B→C the path is A,B,C and entries (B,A), (C,A) and (C,B) become 1.
	        addLog("->makeMatrix()");
            int i, j, k, n, c;
            string NodoInter;
            int Max = Tratti.Count;
            for (i = 0; i < Max; i++)
            {
                for (j = 0; j < Max; j++)
                    if (i == j)
                        setMatrix(i, j, 1);
                    else
                        setMatrix(i, j, 0);
            }
            for (i = 0; i < Max; i++)
            {
                if (isTerminale(i, 1))
                {
                    for (k = 0; k < Max; k++)
                        setMatrix(i, k, 0);
                    setMatrix(i, i, 1);
                    NodoInter = Tratti[i].Pic2;
                    n = 0;
                    c = 0;
                    Percorsi[n] = i;
                    while (c != -1)
                    {
                        // Follows the first reach starting at the current end node. check()
                        // rejects nodes that start more than one reach, so the path cannot branch.
                        c = findTratto(NodoInter, 1);
                        if (c == -1)
                            break;
                        n++;
                        if (n > Max)
                            setError(Err.Internal.ToString());
                        Percorsi[n] = c;
                        NodoInter = Tratti[c].Pic2;
                    }
                    if (n != -1)
                        for (k = 0; k <= n; k++)
                            for (c = (k + 1); c <= n; c++)
                            {

                                // Row is the downstream reach and column the upstream one; the 0
                                // written the other way keeps downstream reaches out of an
                                // upstream reach's row.
                                setMatrix(Percorsi[k], Percorsi[c], 0);
                                setMatrix(Percorsi[c], Percorsi[k], 1);
                            }
                }
            }
	        addLog("<-makeMatrix()");
        }

        /// <summary>
        /// Controlla il tipo di struttura della rete
        /// </summary>
        private void check()
        {
            // Aborts when any node is the start node of more than one reach, so each node has at
            // most one downstream reach and every downstream walk is a single path.
            for (int i = 1; i <= Tratti.Count; i++)
            {
                if (NVolteTrattoMonte(Tratti[i - 1].Pic1) > 1)
                    setError(Err.BiforcateStructure.ToString());
            }
        }

        /// <summary>
        /// Imposta la precisione nell'intervallo di calcolo
        /// </summary>
        /// <param name="prec"></param>
        public void setPrecisione(double prec)
        {
            FPrecisione = prec;
        }

        /// <summary>
        /// Controlla se uno o piu' tratti sono a monte rispetto ad un altro
        /// </summary>
        /// <param name="c"></param>
        /// <param name="NomePicchetto"></param>
        /// <returns></returns>
        private int isMonte(int c, string NomePicchetto)
        {
	        // Finds the reach starting at the node, or failing that one ending there, and returns
	        // 1 when that reach is c with the node as c's start, or when the matrix marks it as
	        // upstream of c (c itself included). An unknown node gives 0. A node that only ends
	        // reach c is found by the second lookup, and the diagonal makes the result 1.
	        int i;
            i = findTratto(NomePicchetto, 1);
            if (i == -1)
                i = findTratto(NomePicchetto, 2);
            if (i == -1)
                return 0;
            else if ((c == i) && (Tratti[c].Pic1 == NomePicchetto))
                return 1;
            else if (getMatrix(c, i) > 0)
                return 1;
            else
                return 0;
        }
        /// <summary>
        /// Verifica la struttura della rete
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private int NVolteTrattoMonte(string s)
        {
            // Number of reaches whose start node is s, used by check().
            int Max, i, Num;
            Tratto Tratto;    // Dati del Tratto
            Num = 0;
            Max = Tratti.Count;
            for (i = 1; i <= Max; i++)
            {
                Tratto = Tratti[i - 1];
                if (Tratto.Pic1 == s)
                    Num++;
            }
            return Num;
        }

        /// <summary>
        /// Indica se un tratto e' terminale
        /// </summary>
        /// <param name="t"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        private Boolean isTerminale(int t, int pos)
        {
            // pos 1 asks whether no reach ends at this reach's start node (a head reach); any
            // other pos asks whether no reach starts at its end node (an outlet).
            int findI;
            if (pos == 1)
                findI = findTratto(Tratti[t].Pic1, 2);
            else
                findI = findTratto(Tratti[t].Pic2, 1);
            if (findI == -1)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Ritorna la posizione di un tratto
        /// </summary>
        /// <param name="s"></param>
        /// <param name="pic"></param>
        /// <returns></returns>
        private int findTratto(string s, int pic)
        {
            // Returns the first reach whose start node (pic 1) or end node (pic 2) equals s, or
            // -1; any other pic value always gives -1.
            for (int i=0;i<Tratti.Count;i++)
            {
                Tratto t=Tratti[i];
                if ((pic == 1) && (t.Pic1 == s))
                    return i;
                if ((pic == 2) && (t.Pic2 == s))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Trova la posizione nella tabella dei tratti
        /// </summary>
        /// <param name="NomeTratto"></param>
        /// <returns></returns>
        private int findTratto(string NomeTratto)
        {
            // Returns a 0-based index, or -1 when no reach has that name.
            for (int i = 1; i <= Tratti.Count; i++)
                if (Tratti[i - 1].Nome.Equals(NomeTratto))
                    return i - 1;
            return -1;
        }

        /// <summary>
        /// Ritorna il elemento indicato in matrice
        /// </summary>
        /// <param name="i"></param>
        /// <param name="j"></param>
        /// <returns></returns>
        int getMatrix(int i, int j)
        {
            // Row-major lookup; i and j are 0-based reach indexes and must be below Tratti.Count.
            return Incidenza[i * Tratti.Count + j];
        }

        /// <summary>
        /// Imposta il valore di un elemento della matrice
        /// </summary>
        /// <param name="i"></param>
        /// <param name="j"></param>
        /// <param name="v"></param>
        private void setMatrix(int i, int j, int v)
        {
            // Stores into a byte, so only small values such as the 0 and 1 written by makeMatrix
            // survive unchanged.
            Incidenza[i * Tratti.Count + j] = (byte)v;

        }

        /// <summary>
        /// Conta quanti sono i tratti a monte di un tratto
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        int getNTrattiMonte(int c)
        {
            // Counts the nonzero entries in row c, diagonal included, so a head reach scores 1 and
            // every reach scores more than any of its upstream reaches. Calculate processes
            // reaches in increasing score so that upstream results exist first; in the chain A→B→C
            // the scores are 1, 2 and 3.
            int Num = 0;
            for (int i = 0; i < Tratti.Count; i++)
                if (getMatrix(c, i) > 0)
                    Num++;
            return Num;
        }


        /// <summary>
        /// Razionale method for reach t. It adds the upstream totals to the reach's own area,
        /// length, drop and slope, gets a concentration time from the formula chosen by formulaQ,
        /// reads the intensity for that duration and computes Q[0] as runoff-weighted area times
        /// intensity. For example, FSumPhiAc 0, Ac 2, Phi 0.5 and intensity 0.036 give
        /// (2·10000·0.5)·0.036/3600 = 0.1.
        /// </summary>
        private void calcolaMetodoRazionale(Tratto t, sezIdr sezidr)
        {
	        addLog("->METODO RAZIONALE");
	        // Area and length are divided by 100 and 1000 (the log labels them km² and km). H adds
	        // the reach's drop Pend·L to the upstream sum, and J divides the sum of slopes by the
	        // scaled total length.
	        double A = (FSumAc + t.Ac)/100;
	        double L = (FSumL+t.L)/1000;
	        double H = FSumJL+t.Pend*t.L;
	        double J = ((FSumJ+t.Pend)/L);
	        double T0=0;
	        // The Kirpich call receives L for both of its length arguments through I, and Pasini
	        // receives T0 = 0.
	        double I=L;
            // The formula is chosen by substring of the _ListofFormulaQ entry selected by
            // formulaQ; a name matching none of the four aborts through setError.
            if (_ListofFormulaQ[formulaQ].Contains("Giandotti"))
	        {
		        addLog("A=" + A + " kmq");
		        addLog("L=" + L + " km");
		        addLog("H=" + H + " m");
                t.tc = libf_QPioggia.calcTc_Giandotti(A, L, H);
		        addLog("tc=" + t.tc + " min");
	        }
	        else
            if (_ListofFormulaQ[formulaQ].Contains("Ventura"))
                    t.tc = libf_QPioggia.calcTc_Ventura(A, J);
	        else
            if (_ListofFormulaQ[formulaQ].Contains("Pasini"))
                    t.tc = libf_QPioggia.calcTc_Pasini(T0, A, L, J);
	        else
            if (_ListofFormulaQ[formulaQ].Contains("Kirpich"))
                    t.tc = libf_QPioggia.calcTc_Kirpich(J, L, I);
	        else
		        setError("formulaQ del Metodo Razionale non disponibile");

            t.intensita=LegPio.getI(t.tc);
	        addLog("i=" + t.intensita + " mm/h");

            t.Q[0]=(FSumPhiAc*10000 + t.Ac*10000*t.Phi)*t.intensita/3600;

	        addLog("Q=" + t.Q[0] + " mc/sec");

            // Unit flow per area: with Q 0.1 and total area 2 it is 0.1/(2/1000) = 50.
            t.u=t.Q[0]/((FSumAc+t.Ac)/1000);
	        try
	        {
                t.h[0] = sezidr.gethu(t.Q[0],Pend);
	        }
	        catch
	        {
		        // Any exception from the section's depth solver becomes an InternalSezIdr abort.
		        setError(Err.InternalSezIdr.ToString());
	        }

	        addLog("<-METODO RAZIONALE");
        }

        double FIntensita;
        /// <summary>
        /// Calcola la portata per il tratto i
        /// </summary>
        /// <param name="i"></param>
        private void calcolaTratto(int i)
        {
            // Computes reach i's design flow Q[0] and its depth, velocity and fill ratio;
            // Calculate calls it in increasing upstream-count order, so getMonte finds the
            // upstream reaches already computed. After resetting outputs and gathering upstream
            // totals it configures LegPio, loads the section and runs the branch chosen by metodo.
            // It then checks capacity and stores the final hydraulics and the totals used by the
            // getters.
            addLog("->calcolaTratto(" + i + ")");
	        int k,iter;
            int MAXITE=200;
            double Htot,QQt,Wc, s, sp, w_eps;
            double w;
            double doc=0.0;
            // r starts at 0, so the Iannelli branch first reads LegPio coefficients at duration 0,
            // and Triemp stays 0 for the methods that never set r.
            double x1=0.0,Expr,c,d,m,n,o,p,q,r=0.0,s1,t1;
            curTratto=i;
            status=0;
            // This local shadows the tratto field, so the working fields of getDatiTratto are
            // untouched here.
            Tratto tratto = Tratti[i];	// Dati del Tratto
            FTratto = tratto.Nome;
            tratto.intensita = 0;
            tratto.SumAc = 0;
            tratto.AvgPhi = 0;
	        tratto.u=0;
            tratto.sigma = 0;
            // Reset so that a reach with no contributing area ends with Q[0] = 0 and no values
            // carry over from an earlier pass.
            tratto.Q[0] = tratto.h[0] = tratto.V[0] = tratto.Gr[0] = 0.0;
            // Slope must be positive: zero or negative aborts with PendZero before any hydraulic
            // call.
            if (tratto.Pend <= 0)
                setError(Err.PendZero.ToString());
            FSezName = tratto.Sezione;
            // Short aliases used in the formulas below: m area, n slope, o length, p runoff
            // coefficient, q the reach's Wp.
            m = tratto.Ac;
            n = tratto.Pend;
            o = tratto.L;
            p = tratto.Phi;
            q = tratto.Wp;
            addLog("Tratto:" + tratto.Nome
                + " J:" + tratto.Pend.ToString("0.####")
                + " Ac:" + tratto.Ac
                + " L:" + tratto.L.ToString("0.##")
                + " Phi:" + tratto.Phi.ToString("0.####")
                + " Wp:" + tratto.Wp.ToString("0.##")
            );
            getMonte(i);
            addLog("SumAc:" + FSumAc.ToString("0.####")
                + " AvgPhi:" + FAvgPhi.ToString("0.####")
                + " SumL:" + (FSumL).ToString("0.##")
                );
            if (FFlagPuppini)
                LegPio.setPuppini(FSumAc + m);
            else
                LegPio.setPuppini(0);

            LegPio.setFantoli(FFlagFantoli);

            // Rain coefficients at duration 0, stored on the reach before the method may move to
            // another segment of the rain law.
            tratto.a = LegPio.getCoeffA(0);
            tratto.n = LegPio.getCoeffN(0);

            if (FFlagGerarchia)
            {
                // "?" marks a reach with no assigned section; in hierarchy mode the section is
                // taken from the one found by FindFirstSezione.
                if (FSezName == "?")
                {
                    k = FindFirstSezione(i);
                    if (k == -1)
                        setError(Err.UnknownSezione.ToString());
                    GerGetSezione(k, ref tratto.Sezione);
                    FSezName = tratto.Sezione;
                }
            }
            // Repeats only when a hierarchy branch picks another section and uses continue; every
            // other path leaves through the break at the end or by setError.
            while (true)
            {
                Wc=0;
                sezidr = getSezione(FSezName);
                if (Equals(sezidr, null))
                    setError(Err.UnknownSezione.ToString());
                try
                {
                    // Reads total height, capacity at the reach slope and the section's starting
                    // depth; any exception from the section becomes an InternalSezIdr abort.
                    Htot = sezidr.getHTot();
                    FQSezMax = sezidr.getQuMax(tratto.Pend);
                    tratto.h[0] = sezidr.geth();
                    addLog("Sez: " + sezidr.Name
                        + " Htot:" + (Htot).ToString("0.##")
                        + " Qmax:" + FQSezMax.ToString("0.####")
                        + " hu:" + (tratto.h[0]).ToString("0.##")
                    );
                }
                catch
                {
                    setError(Err.InternalSezIdr.ToString());
                }

                iter=0;
                // Rain law coefficients for the current duration. They start at duration 0 and are
                // replaced when the computed critical duration falls in a different segment of the
                // law.
                s1=LegPio.getCoeffA(0);
                t1=LegPio.getCoeffN(0);
                // With no area here or upstream no method runs, and Q[0] stays at the 0 set above.
                if (FSumAc != 0 || m != 0)
                {
                    if ( metodo == 0 )
                    {
                        // The outer loop repeats the whole Invaso computation whenever the
                        // critical duration moves to another rain law segment.
                        while (true)
                        {
                            addLog("->METODO INVASO");
                            c=sezidr.getC();
                            // d groups the terms that stay fixed in the inner loop: the section
                            // coefficient, the exponent t1 and the area-weighted runoff
                            // coefficient times s1, raised to 1/t1. The coefficient weights the
                            // upstream mean by FSumAc and the own Phi by m.
                            d=c*t1*Math.Pow(((FAvgPhi*FSumAc+p*m)/(FSumAc+m) * s1),(1/t1));
                            tratto.sigma=sezidr.getSigma(tratto.h[0]);
                            // Initial storage is wetted area at the starting depth times length; a
                            // zero volume is replaced by 1 so the relative-change test never
                            // divides by zero.
                            tratto.Wo=tratto.sigma*o;
                            if (tratto.Wo == 0)
                                tratto.Wo = 1;

                            // Wc starts at 0, so the first test gives |0 - Wo|/Wo = 1 and at least
                            // one pass runs whenever FPrecisione is at most 1. Each pass
                            // recomputes flow from the specific storage and storage from the new
                            // depth until the two agree.
                            while ( Math.Abs(Wc-tratto.Wo)/tratto.Wo>=FPrecisione )
                            {
                                iter++;
                                if ( iter > MAXITE )
                                    setError(Err.NonConverge, tratto.Nome, "Precisione max: " + (Math.Abs(Wc-tratto.Wo)/tratto.Wo).ToString("0.######"));
                                Wc=tratto.Wo;
                                // Specific storage is upstream and own channel volumes plus the
                                // Wp·area terms, over total area times 10000. Flow then follows u
                                // = d / s^(1/t1 - 1); with t1 = 0.5 the exponent is 1, so u = d/s.
                                s = (FSumWo + tratto.Wo + FSumWpAc + q*m)/((FSumAc+m)*10000);
                                sp = Math.Pow(s, 1/t1 - 1);
                                tratto.u = d/sp;
                                // Q is u times total area divided by 1000; the Corrivazione and
                                // Razionale branches invert this relation when they derive u.
                                tratto.Q[0] = tratto.u * (FSumAc + m) / 1000;
                                addLog("c: " + c.ToString("0.##")
                                    + " u=" + d.ToString("0.##") + "/" + sp.ToString("0.####") + ":" + tratto.u.ToString("0.##")
                                    + " Q:" + tratto.Q[1].ToString("0.##")
                                );
                                try
                                {
                                    tratto.h[0] = sezidr.gethu(tratto.Q[0], n);
                                    tratto.sigma = sezidr.getSigma(tratto.h[0]);
                                }
                                catch
                                {
                                    setError(Err.InternalSezIdr.ToString());
                                }

                                tratto.Wo = tratto.sigma * o;

                                addLog("Abs(Wc-Wo)/Wo>=prec (" + (Math.Abs(Wc - tratto.Wo) / tratto.Wo).ToString("0.######") + ">=" + FPrecisione + ")");
                            }

                            // Finds x with CalcolaEps(x) = t1 and from it the critical duration r
                            // = QQt^(1/(t1-1)). The intensity is read at r; if LegPio's
                            // coefficients at r differ from those just used, the loop restarts
                            // with them.
                            w_eps = BisezioneEps(t1, 1.001, 10);
                            QQt = w_eps*tratto.Q[0]*3600/(s1*(FAvgPhi*FSumAc+p*m)*10000);
                            r = Math.Pow(QQt,1/(t1-1));
                            tratto.intensita= LegPio.getI(r);
                            if ( LegPio.getCoeffA(r) != s1 || LegPio.getCoeffN(r) != t1 )
                            {
                                addLog("Cambiato tratto della legge di pioggia t:" + r.ToString("0.##"));
                                s1=LegPio.getCoeffA(r);
                                t1=LegPio.getCoeffN(r);
                                continue;
                            }
                            break;
                        }
                        // Capacity is enforced here only without spillways or in the second,
                        // spillway pass; the first pass with spillways skips this check.
                        if ( NScaricatori==0 || (NScaricatori>0 && FlagCalcolaConScaricatori) )
                        {
                            if ( tratto.Q[0]>FQSezMax )
                                if ( !FFlagGerarchia )
                                    setError(Err.SezInsuffQPioggia, tratto.Nome,FQSezMax.ToString("0.####") + "<" + tratto.Q[0].ToString("0.####"));
                                else
                                {
                                    if ( NextSezione(i)==true )
                                        continue;
                                    else
                                        setError(Err.GerInsuff.ToString());
                                }
                        }
                        addLog("<-METODO INVASO");
                    }
                    else if ( metodo == 2 )
                    {
                        // Iannelli uses the same outer loop on rain law segments as Invaso but no
                        // inner storage iteration. Its storage Wo comes directly from Wp,
                        // FCotecchia and the total area raised to 0.227.
                        while (true)
                        {
                            addLog("->METODO IANNELLI");
                            c = sezidr.GetC();
                            d = c * t1 * Math.Pow(((FAvgPhi*FSumAc+p*m)/(FSumAc+m) * s1), (1 / t1));
                            tratto.Wo = q*(FSumAc+m)*FCotecchia*Math.Pow(FSumAc+m,0.227);
                            s = (tratto.Wo+q*(FSumAc+m))/(FSumAc+m)/10000;
                            // The exponent uses the coefficient at r, which is 0 on the first
                            // pass, so it equals t1 until r is updated.
                            sp = Math.Pow(s,1/LegPio.getCoeffN(r)-1);
                            tratto.u = d / sp;
                            tratto.Q[0] = tratto.u*(FSumAc+m)/1000;
                            addLog("c: " + c.ToString("0.##")
                                + " u=" + d.ToString("0.##") + "/" + sp.ToString("0.####") + ":" + tratto.u.ToString("0.##")
                                + " Q:" + tratto.Q[0].ToString("0.##")
                            );

                            w_eps = BisezioneEps(LegPio.getCoeffN(r), 1.001, 10);
                            QQt = w_eps*tratto.Q[0]*3600/(s1*(FAvgPhi*FSumAc+p*m)*10000);
                            r=Math.Pow(QQt,1/(t1-1));
                            tratto.intensita= LegPio.getI(r);
                            // Leaves once the coefficients at the new duration equal those just
                            // used.
                            if ( LegPio.getCoeffA(r) == s1 && LegPio.getCoeffN(r) == t1 )
                                break;
                            addLog("Cambiato tratto della legge di pioggia t:" + r.ToString("0.##"));
                            s1=LegPio.getCoeffA(r);
                            t1=LegPio.getCoeffN(r);
                        }
                        try
                        {
                            tratto.h[0] = sezidr.gethu(tratto.Q[0], n);
                        }
                        catch
                        {
                            setError(Err.InternalSezIdr.ToString());
                        }
                        addLog("<-METODO IANNELLI");
                    }
                    else if ( metodo == 1 )	// 1=corrivazione
                    {
                        addLog("->METODO CORRIVAZIONE");
                        // Upstream time is the largest tc one step upstream, or the reach's own tr
                        // if larger.
                        FTcMonte=GetTrOrTcMax(i);
                        try
                        {
                            tratto.sigma = sezidr.getSigma(tratto.h[0]);
                        }
                        catch
                        {
                            setError(Err.InternalSezIdr.ToString());
                        }

                        // The first travel time, in minutes, is length over the velocity at
                        // section capacity; for example L 300 and velocity 1.5 give 300/1.5/60 ≈
                        // 3.33.
                        w=o/(FQSezMax/tratto.sigma)/60;
                        // doc starts at 0, so the first test yields 1 and the loop runs at least
                        // once. Each pass reads the intensity at upstream time plus travel time
                        // (in hours), recomputes flow and depth, then recomputes travel time at
                        // the new velocity.
                        while ( Math.Abs(doc-w)/w>=FPrecisione )
                        {
                            iter++;
                            if ( iter > MAXITE )
                                setError(Err.NonConverge.ToString());
                            doc=w;
                            x1=(FTcMonte+doc)/60;
                            Expr=LegPio.getI(x1);
                            tratto.intensita = Expr;
                            // A non-positive intensity aborts with the intensita code.
                            if ( tratto.intensita <= 0 )
                                setError(Err.intensita.ToString());

                            // Runoff-weighted area (upstream sum plus own), times 10000, times
                            // intensity over 3600.
                            tratto.Q[0]=(FSumPhiAc*10000+m*10000*p)*tratto.intensita/3600;

                            try
                            {
                                tratto.h[0] = sezidr.gethu(tratto.Q[0], n);
                                tratto.sigma = sezidr.getSigma(tratto.h[0]);
                            }
                            catch
                            {
                                setError(Err.InternalSezIdr.ToString());
                            }

                            w = o / (tratto.Q[0] / tratto.sigma) / 60;
                        }
                        if ( NScaricatori==0 || (NScaricatori>0 && FlagCalcolaConScaricatori) )
                        {
                            // The log line comes before the capacity check, so the log shows the
                            // exceeding value.
                            if ( tratto.Q[0]>FQSezMax )
                            {
                                addLog("Qp>Qmax: " + tratto.Q[0].ToString("0.####")
                                    + ">" + FQSezMax.ToString("0.####")
                                    );
                                if ( !FFlagGerarchia )
                                    if ( !FFlagGerarchia )
                                        setError(Err.SezInsuffQPioggia, tratto.Nome,FQSezMax.ToString("0.####") + "<" + tratto.Q[0].ToString("0.####"));
                                    else
                                    {
                                        if ( NextSezione(i)==true )
                                            continue;
                                        else
                                            setError(Err.GerInsuff.ToString());
                                    }
                            }
                        }
                        // Storage and unit flow are derived after convergence; u inverts Q =
                        // u·area/1000.
                        tratto.Wo=tratto.sigma*o;
                        tratto.u=tratto.Q[0]/((FSumAc+m)/1000);

                        addLog("tu[l/s/ha]="+(tratto.u).ToString("0.####"));
                        addLog("tc[min]=TcMonte+tp=" + FTcMonte.ToString("0.####") + "+" + doc.ToString("0.####") + "=" + (FTcMonte + doc).ToString("0.####"));
                        addLog("tc[ore]=tc/60=" + (x1).ToString("0.####"));
                        addLog("i(" + (x1).ToString("0.####") + ")="+(tratto.intensita).ToString("0.####"));
                        addLog("Wo: " + tratto.Wo.ToString("0.####"));
                        addLog("Qp: " + (tratto.Q[0]).ToString("0.####"));
                        addLog("<-METODO CORRIVAZIONE");
                    }
                    else if ( metodo == 3 )	// 3=razionale
                        calcolaMetodoRazionale(tratto,sezidr);
                }

                // General capacity check for metodo other than 2 and 3 when there are no
                // spillways, and for every method in the second pass with spillways.
                if ( (metodo!=3 && metodo!=2 && NScaricatori==0) || (NScaricatori>0 && FlagCalcolaConScaricatori) )
                {
                    if ( tratto.Q[0]>FQSezMax )
                    {
                        if ( !FFlagGerarchia )
                            setError(Err.SezInsuffQPioggia.ToString());
                        if ( FFlagGerarchia )
                        {
                            if ( NextSezione(i)==true )
                                continue;
                            else
                                setError(Err.GerInsuff.ToString());
                        }
                    }
                }

                // Final hydraulics on the section finally chosen, at the reach slope.
                tratto.h[0] = sezidr.gethu(tratto.Q[0], n);
                tratto.sigma = sezidr.getSigma(tratto.h[0]);
                tratto.Wo=tratto.sigma*o;
                tratto.V[0] = tratto.Q[0] / tratto.sigma;

                // A second check, raising SezInsuffQmax, for metodo other than 2 and 4 without
                // spillways and for every method in the spillway pass.
                if ( (metodo!=4 && metodo!=2 && NScaricatori==0) || (NScaricatori>0 && FlagCalcolaConScaricatori) )
                {
                    if ( tratto.Q[0]>FQSezMax )
                    {
                        if ( !FFlagGerarchia )
                            setError(Err.SezInsuffQmax, tratto.Nome, FQSezMax.ToString("0.####") + "<" + tratto.Q[0].ToString("0.####"));
                        if ( FFlagGerarchia )
                            if ( NextSezione(i)==true )
                                continue;
                            else
                                setError(Err.GerInsuff.ToString());
                    }
                }
                break;
            }

            // Keeps the section actually used, which the hierarchy may have changed.
            tratto.Sezione = sezidr.Name;
            // x1 is the Corrivazione duration in hours, stored here as minutes.
            if ( metodo == 1 )
                tratto.tc = x1 * 60;

            status|=0;

            // Largest design flow seen over the reaches of the calculation; Calculate resets it to
            // 0.
            if ( tratto.Q[0]>FQmax )
                FQmax=tratto.Q[0];

            tratto.Triemp = r * 60;
            // These totals exclude this reach, matching the getters that add its own values.
            tratto.SumWo = FSumWo;
            tratto.SumAc = FSumAc;
            tratto.AvgPhi = FAvgPhi;

            FIntensita=tratto.intensita;

            // Recomputed with tratto.Pend only when there is flow; the fill ratio is depth over
            // total section height.
            if ( tratto.Q[0]!=0 )
            {
                tratto.h[0] = sezidr.gethu(tratto.Q[0], tratto.Pend);
                tratto.V[0] = tratto.Q[0] / sezidr.getSigma(tratto.h[0]);
                tratto.Gr[0] = tratto.h[0] / sezidr.getHTot();
            }
            addLog("<-calcolaTratto(" + i + ")");
        }

        /// <summary>
        /// Searches the lifts for one on node Pic. Every examined entry is written to the soll
        /// field, so afterwards soll holds the match or, with no match, the last lift in the list.
        /// sollSel is set only on a match.
        /// </summary>
        bool isSollevamento(string Pic)
        {
            for (int i = 1; i <= Sollevamenti.Count; i++)
            {
                soll = Sollevamenti[i - 1];
                if (soll.Pic == Pic)
                {
                    sollSel = soll;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Restituisce l'oggetto picchetto corrispondente al nome
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        Picchetto getPicchetto(string s)
        {
            // Exact name match, returning the first hit or null.
            foreach (Picchetto p in Picchetti)
                if (p.Nome.Equals(s))
                    return p;
            return null;
        }

        /// <summary>
        /// Gathers totals over all reaches upstream of reach c (matrix row c without the diagonal)
        /// into the F* fields, skipping reaches whose section name is unknown. Each reach
        /// contributes its length, its Q[1], and a channel volume from the depth at Q[1] times
        /// length. In the first pass the sums are plain; in the spillway pass each upstream reach
        /// is weighted by the share of its flow that survives the spillways between it and c.
        /// </summary>
        void getMonte(int c)
        {
            int i, j;
            sezIdr s;
            double QQt, Wp, Q;
            double Qi = 0.0;
            Tratto t, tc;
            tc = Tratti[c];
            FSumWo = FSumAc = FSumWpAc = FSumPhiAc = FAvgPhi = FSumQpI = FSumQn = FSumQnp = FSumQp = FSumL = Perc = 0;
            FSumJAc = FSumJL = FSumJ = 0;
            for (i = 0; i < Tratti.Count; i++)
            {
                t = Tratti[i];
                if (getMatrix(c, i) == 0 || c == i)
                    continue;
                s = getSezione(t.Sezione);
                if (Equals(s, null))
                    continue;
                FSumL += t.L;
                FSumQp += t.Q[1];
                if (t.Q[1] > 0)
                {
                    // QQt holds a depth here, passed to getSigma to get the wetted area.
                    QQt = s.gethu(t.Q[1], t.Pend);
                    Wp = s.getSigma(QQt);
                    Q = Wp * t.L;
                }
                else
                    Q = 0;
                if (NScaricatori == 0 || (NScaricatori > 0 && !FlagCalcolaConScaricatori))
                {
                    FSumWo += Q;
                    FSumAc += t.Ac;
                    FSumWpAc += t.Wp * t.Ac;
                    FSumPhiAc += t.Phi * t.Ac;
                    FAvgPhi += t.Phi * t.Ac;
                    FSumQn += t.Qn;
                    FSumQnp += t.Qn * t.Kp;
                    FSumJAc += t.Pend * t.Ac;
                    FSumJ += t.Pend;
                    FSumJL += t.Pend * t.L;
                }
                else
                    if (NScaricatori > 0 && FlagCalcolaConScaricatori)
                    {
                        Perc = 0;
                        double p = 1;
                        for (j = 0; j < NScaricatori; j++)
                        {
                            // Skips spillways for which c lies upstream or which are c itself,
                            // since their removal happens at or below c.
                            if (getMatrix(trattiScar[j], c) != 0)
                                continue;
                            Tratto t2 = Tratti[trattiScar[j]];
                            // Spilled flow Qi: type 1 is a fixed QuantitaScar, type 2 is
                            // QuantitaScar percent of Q[1], type 3 is Q[1] minus
                            // SumQn·QuantitaScar. For example, type 2 with 40 and Q[1] = 0.5 gives
                            // 0.2, a fraction of 0.4.
                            if (t2.tipoScar == 1)
                                Qi = t2.QuantitaScar;
                            else
                                if (t2.tipoScar == 2)
                                    Qi = t2.QuantitaScar / 100 * t2.Q[1];
                                else
                                    if (t2.tipoScar == 3)
                                        Qi = t2.Q[1] - t2.SumQn * t2.QuantitaScar;
                            trattiScarPerc[j] = Qi / t2.Q[1];
                            // A negative spill, or one larger than the incoming Q[1], aborts the
                            // calculation.
                            if (Qi < 0 || Qi > t2.Q[1])
                            {
                                FTratto = t2.Nome;
                                Qpioggia = t2.Q[1];
                                Qscaricata = Qi;
                                string kkk = "Scarico eccessivo nel tratto <" + t2.Nome + "> Qscar(" + Qi.ToString("0.###") + ")>Qp(" + Qpioggia.ToString("0.###") + ")";
                                addLog(kkk);
                                setError(kkk);
                            }
                            // p is multiplied by (1 - fraction) for every such spillway lying at
                            // or below reach i, so one spillway removing 40 percent makes an
                            // upstream area of 3 count as 1.8.
                            if (getMatrix(trattiScar[j], i) != 0)
                                if (t2.Nome != tc.Nome)
                                    p = p * (1 - trattiScarPerc[j]);
                        }
                        FSumWo += p * Q;
                        FSumAc += p * t.Ac;
                        FSumWpAc += t.Wp * p * t.Ac;
                        FSumPhiAc += t.Phi * p * t.Ac;
                        FSumJAc += t.Pend * p * t.Ac;
                        FSumJL += t.Pend * p * t.L;
                        // The slope sum and the Qn sums are added without the weight p.
                        FSumJ += t.Pend;
                        FAvgPhi += t.Phi * p * t.Ac;
                        FSumQn += t.Qn;
                        FSumQnp += t.Qn * t.Kp;
                    }
            }
            // Turns the Phi·area sum into an area-weighted mean: areas 2 and 3 with Phi 0.6 and
            // 0.4 give (1.2 + 1.2)/5 = 0.48. With no upstream area it stays 0.
            if (FSumAc != 0)
                FAvgPhi = FAvgPhi / FSumAc;
        }

        private void getDatiTratto(int i)
        {
	        // i is 1-based; a value out of range aborts through setError.
	        if ( i<1 || i>Tratti.Count )
		        setError(Err.Internal.ToString());
	        curTratto=i;
	        // Writes the shared tratto field and the working fields, which code such as getQsoll
	        // reads right after this call.
	        tratto=Tratti[i-1];	// Dati del Tratto
	        FTratto=tratto.Nome;
	        FPic1=tratto.Pic1;
	        FPic2=tratto.Pic2;
	        FSezName=tratto.Sezione;
	        L=tratto.L;
	        Pend=tratto.Pend;
	        Ac=tratto.Ac;
	        Phi=tratto.Phi;
	        Wp=tratto.Wp;
	        Tr=tratto.tr;
	        Kp=tratto.Kp;
	        Qn=tratto.Qn;
	        tipoScar=tratto.tipoScar;
	        // Before a calculation completes, the four result sets are zeroed. Afterwards they are
	        // rebuilt: Q[0] copies Q[1], Q[2] and Q[3] add this reach's Qn·Kp and Qn to the
	        // upstream sums, and depth, velocity and fill ratio follow for each; FSumQn 10 and Qn
	        // 2 give Q[3] = 12.
	        if ( !bIsCalc ) {
		        tratto.Q[3]=tratto.Q[2]=tratto.Q[1]=tratto.Q[0]=0.0;
		        tratto.h[3]=tratto.h[2]=tratto.h[1]=tratto.h[0]=0.0;
		        tratto.V[3]=tratto.V[2]=tratto.V[1]=tratto.V[0]=0.0;
		        tratto.Gr[3]=tratto.Gr[2]=tratto.Gr[1]=tratto.Gr[0]=0.0;
		        FAvgPhi=FSumWo=FTcMonte=FU=FSumAc=0;
	        }
            else
            {
                getMonte(i-1);
                sezidr = getSezione(tratto.Sezione);
                tratto.Q[0] = tratto.Q[1];
                tratto.Q[2] = FSumQnp + tratto.Qn * tratto.Kp;
                tratto.Q[3] = FSumQn + tratto.Qn;
                tratto.h[0] = sezidr.gethu(tratto.Q[0], tratto.Pend);
                tratto.h[1] = sezidr.gethu(tratto.Q[1], tratto.Pend);
                tratto.h[2] = sezidr.gethu(tratto.Q[2], tratto.Pend);
                tratto.h[3] = sezidr.gethu(tratto.Q[3], tratto.Pend);
                tratto.V[0] = tratto.Q[0] / sezidr.getSigma(tratto.h[0]);
                tratto.V[1] = tratto.Q[1] / sezidr.getSigma(tratto.h[1]);
                tratto.V[2] = tratto.Q[2] / sezidr.getSigma(tratto.h[2]);
                tratto.V[3] = tratto.Q[3] / sezidr.getSigma(tratto.h[3]);

                tratto.Gr[0] = tratto.h[0]/sezidr.getHTot();
                tratto.Gr[1] = tratto.h[1]/sezidr.getHTot();
                tratto.Gr[2] = tratto.h[2]/sezidr.getHTot();
                tratto.Gr[3] = tratto.h[3]/sezidr.getHTot();
		        // FSumAc now includes this reach. FU is Q[1]·1000 over it (0.3·1000/6 = 50), and 0
		        // when the area is below 1e-11, which avoids dividing by zero.
		        FSumAc += tratto.Ac;
		        if ( Math.Abs(FSumAc)>0.00000000001 )
			        FU=tratto.Q[1]*1000/FSumAc;
		        else
			        FU=0;
		        FTcMonte=tratto.tc; // Tc del tratto precedente
		        FSumWo+=sezidr.getSigma(tratto.h[1])*tratto.L;
		        // Mean runoff coefficient including this reach; 0 for reaches with no area at all.
		        if ( Math.Abs(FSumAc)>Math.Pow(10,-11) )
			        FAvgPhi=(FSumPhiAc+tratto.Ac*tratto.Phi)/FSumAc;
		        else			// tratti con Ac = 0
			        FAvgPhi=0;
	        }
        }

        /// <summary>
        /// Flow reaching the current lift soll, summed over reaches ending at its node. Plain
        /// reaches contribute Q[0] as rebuilt by getDatiTratto; spillway reaches contribute
        /// Qtotscar minus the spilled part, so type 2 with Qtotscar 0.5 and 40 gives 0.3. Returns 0
        /// when soll is null.
        /// </summary>
        private double getQsoll()
        {
	        double Res=0, Q=0;

	        if ( !Equals(soll, null) )
	        {
		        for ( int i=1; i<=Tratti.Count; i++ )
                {
			        Tratto t=Tratti[i-1];
			        if ( t.Pic2==soll.Pic )
			        {
				        // Called for its side effects: it refreshes the tratto field and the
				        // tipoScar working field read just below.
				        getDatiTratto(i);
				        if (tipoScar>0) {
					        if ( tipoScar == 1 ) // Scaricatore.SCAR_Q
						        Q=t.Qtotscar-t.QuantitaScar;
					        else if ( tipoScar == 2 ) // Scaricatore.SCAR_Qin_PERC
						        Q=t.Qtotscar-t.Qtotscar*t.QuantitaScar/100;
					        else if ( tipoScar == 3 ) // Scaricatore.SCAR_Qn_PERC
						        Q = t.Qtotscar - t.Qn / 1000 * t.QuantitaScar;
					        Res = Res + Q;
				        }
				        else
					        Res=Res+tratto.Q[0];
			        }
		        }
		        return Res;
	        }
	        else
		        return 0;
        }

        /// <summary>
        /// Costruttore della sezione circolare
        /// </summary>
        /// <param name="Nome"></param>
        /// <param name="D"></param>
        /// <param name="formula"></param>
        /// <param name="S"></param>
        /// <returns></returns>
        public sezIdr AddSezioneCirc(string Nome, double D, string formula, double S)
        {
            // An existing name returns that section unchanged and ignores the new parameters; this
            // is the only Add method that checks names.
            sezIdr res = getSezione(Nome);
            if (Equals(getSezione(Nome), null))
            {
                res=new sezCirc(Nome, D, sezIdr.getFormulaPL(formula),S);
		        Sezioni.Add(res);
                addLog("addSezCirc: " + Nome
                    + " D:" + D.ToString("0.##")
                    + " Formula:" + formula
                    + " K:" + S.ToString("0.##")
                );
	        }
            return res;
        }

        /// <summary>
        /// Costruttore della sezione scatolare
        /// </summary>
        /// <param name="Nome"></param>
        /// <param name="B"></param>
        /// <param name="H"></param>
        /// <param name="formula"></param>
        /// <param name="S"></param>
        public void AddSezioneScat(string Nome, double B, double H, string formula, double S)
        {
            // The same roughness S is passed for both roughness arguments, as the K:(S,S) log line
            // shows; no name check is made.
            Sezioni.Add(new sezScat(Nome,0,B,H,0,0,sezIdr.getFormulaPL(formula),S,S));
            addLog("addSezScat: " + Nome
                + " B:" + B.ToString("0.##")
                + " H:" + H.ToString("0.##")
                + " Formula:" + formula
                + " K:(" + S.ToString("0.##")
                + "," + S.ToString("0.##")
            );
        }

        /// <summary>
        /// Costruttore della sezione rettangolare
        /// </summary>
        /// <param name="Nome"></param>
        /// <param name="B"></param>
        /// <param name="H"></param>
        /// <param name="formula"></param>
        /// <param name="S"></param>
        public void AddSezioneRett(string Nome, double B, double H, string formula, double S)
        {
            Sezioni.Add(new sezRett(Nome,B,H,0,sezIdr.getFormulaPL(formula),S));
            addLog("addSezRett: " + Nome
                + " B:" + B.ToString("0.##")
                + " H:" + H.ToString("0.##")
                + " Formula:" + formula
                + " K: " + S.ToString("0.##")
            );
        }

        /// <summary>
        /// Costruttore della sezione trapezia
        /// </summary>
        /// <param name="Nome"></param>
        /// <param name="B"></param>
        /// <param name="H"></param>
        /// <param name="Scarpa"></param>
        /// <param name="formula"></param>
        /// <param name="S"></param>
        public void AddSezioneTrap(string Nome, double B, double H, double Scarpa, string formula, double S)
        {
            Sezioni.Add(new sezTrap(Nome, B, H, Scarpa, sezIdr.getFormulaPL(formula), S));
            addLog("addSezTrap: " + Nome
                + " B:" + B.ToString("0.##")
                + " H:" + H.ToString("0.##")
                + " Scarpa:" + Scarpa.ToString("0.##")
                + " Formula:" + formula
                + " K: " + S.ToString("0.##")
            );
        }

        /// <summary>
        /// Costruttore della sezione poligonale
        /// </summary>
        /// <param name="Nome"></param>
        /// <param name="punti"></param>
        /// <param name="formula"></param>
        /// <param name="S"></param>
        public void AddSezioneGenerica(string Nome, point3D [] punti, string formula,double S)
        {
            // Coordinates are set before the section is added to the list.
            sezGen s = new sezGen(Nome, sezIdr.getFormulaPL(formula), S);
            s.setCoords(punti, 1.0);
            Sezioni.Add(s);
            addLog("addSezGen: " + Nome + " Formula:" + formula+ " K: " + S.ToString("0.##"));
        }

        public void Save(string filename)
        {
        }

        //------------------------------------------------------------------------------------------------------------

        /// <summary>
        /// Ritorna il numero di tratti della rete
        /// </summary>
        /// <returns></returns>
        public int getTrattiCount()
        {
            return Tratti.Count;
        }

        /// <summary>
        /// These accessors take 1-based positions and read values left by the last calculation.
        /// </summary>
        public double getQnTratto(int index)
        {
            return Tratti[index-1].Qn;
        }
        public double gethnTratto(int index)
        {
            // Depth at Q[3], the upstream plus own Qn sum filled by getDatiTratto; the
            // neighbouring h[2], V[2] and V[3] accessors follow the same index pairing.
            return Tratti[index - 1].h[3];
        }
        public double gethnpTratto(int index)
        {
            return Tratti[index - 1].h[2];
        }
        public double getVnTratto(int index)
        {
            return Tratti[index - 1].V[3];
        }
        public double getVnpTratto(int index)
        {
            return Tratti[index - 1].V[2];
        }
        public double getSumQnTratto(int index)
        {
            return Tratti[index - 1].SumQn;
        }
        public double getSumQnpTratto(int index)
        {
            return Tratti[index - 1].SumQnp;
        }
        public double getQpTratto(int index)
        {
            return Tratti[index-1].Q[1];
        }
        public double getQtotTratto(int index)
        {
            return Tratti[index-1].Q[0];
        }
        public double getKinvasoTratto(int index)
        {
            return Tratti[index-1].Kinvaso;
        }

        public double getVminTratto(int index)
        {
            return 0;
        }
        /// <summary>
        /// Ritorna l'intensita' di pioggia
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public double getIntensitàTratto(int index)
        {
            // Scaled by 1000, the inverse of the division applied to the rain coefficient a when
            // the law is set.
            return Tratti[index - 1].intensita*1000;
        }

        public double getUTratto(int index)
        {
            return Tratti[index - 1].u;
        }
        public double getTcTratto(int index)
        {
            return Tratti[index - 1].tc;
        }

        /// <summary>
        /// Corrivazione and Razionale store their duration in tc, while Invaso and Iannelli store
        /// it in Triemp.
        /// </summary>
        public double getDurataCriticaTratto(int index)
        {
            if (metodo == (int)mc.Corrivazione || metodo==(int)mc.Razionale)
                return Tratti[index - 1].tc;
            else
                return Tratti[index - 1].Triemp;
        }

        public double getSumAcTratto(int index)
        {
            // Adds the reach's own area to the upstream total stored by calcolaTratto.
            return Tratti[index-1].SumAc+Tratti[index - 1].Ac;
        }
        public string getScaricatoreTratto(int index)
        {
            return Tratti[index - 1].Scaricatore;
        }
        /// <summary>
        /// Spilled flow by type: a fixed value, a percent of Q[1], or QuantitaScar times Qn. Type 2
        /// with 40 and Q[1] 0.5 gives 0.2; a reach without a spillway gives 0.
        /// </summary>
        public double getQtotscarTratto(int index)
        {
            Tratto tratto = Tratti[index-1];

            if (tratto.tipoScar == 1)
                return tratto.QuantitaScar;
            else if (tratto.tipoScar == 2)
                return tratto.QuantitaScar*tratto.Q[1] / 100.0;
            else if (tratto.tipoScar == 3)
                return tratto.QuantitaScar*tratto.Qn;
            else
                return 0;
        }
        public double getAvgPhiTratto(int index)
        {
            Tratto tratto = Tratti[index - 1];
            // Area-weighted mean including the reach: upstream area 5 at 0.48 plus own area 1 at
            // 0.9 give (2.4 + 0.9)/6 = 0.55.
            return (tratto.AvgPhi*tratto.SumAc+tratto.Phi*tratto.Ac)/(tratto.SumAc+tratto.Ac);
        }

        public double getWoTratto(int index)
        {
            Tratto tratto = Tratti[index-1];
            // Upstream storage stored by calcolaTratto plus the reach's own final storage.
            return tratto.SumWo+tratto.Wo;
        }
        //------------------------ METODI PUBLIC CLASSE DefNet --------------------------------//

        void calcolaPerdite(ref double DYd, ref double DYc)
        {
            // Head losses for the current lift soll at the flow from getQsoll, which is also
            // stored in soll.Qsoll. DYd is λ·L/D·V²/(2g) written as 8λL·Q²/(π²·9.81·D⁵), and DYc
            // is k·V²/(2g) written with Q and D. When soll is null, DYd is left as passed and DYc
            // is 0.
            double Rey = 0.0, lambda, temp_expr;
            DYc = 0.0;
		
            if ( !Equals(soll,null) )
            {
                // Roughness is divided by 1000 before it enters the ratios with D.
                double eps = soll.eps/1000;
                // CALCOLO CADENTE DISTRIBUITA
                double Q = getQsoll();
                soll.Qsoll = Q;

                // Rey is 4·|Q| over the constant times D, so D = 0 aborts.
                if ( 3.1667253948185113e-06*soll.D != 0 )
                    Rey = 4 * Math.Abs(Q)/(3.1667253948185113e-06*soll.D);
                else
                    setError(Err.Internal.ToString());

                // Below 2300 the laminar value 64/Rey is used; otherwise a closed-form expression
                // in D/eps and Rey is used. A non-positive result aborts.
                if (Rey < 2300)
                    lambda = 64.0 / Rey;
                else
                {
                    temp_expr = 0.25 * Math.Pow(Math.Log10(3.71 * soll.D / eps), -2);

                    lambda = temp_expr * Math.Pow(1.0 + 4.0 / (Rey * eps / soll.D), 2);
                }
                if (lambda <= 0)
                    setError("Lambda nella formula di Colebrook-White fuori limiti");

                temp_expr = (8 * lambda / (Math.Pow(Math.PI, 2) * 9.81 * Math.Pow(soll.D, 5)) *
                    soll.L);

                // DYd is written only when both the flow and the factor are nonzero, so the 0 set
                // by Calculate stays otherwise.
                if (temp_expr != 0 && (Q != 0))
                    DYd = temp_expr * Math.Pow(Math.Abs(Q), 2);

	            //CADENTI CONCENTRATE
	            //calcolo da fare con LEGGE DI TORRICELLI
                DYc = soll.k*Math.Pow(Math.Abs(Q), 2) / (19.62 * Math.Pow(Math.PI, 2) / 16 * Math.Pow(soll.D, 4));

            }
        }

        /// <summary>
        /// Over reaches ending at the lift node, computes hScavo2 (or hScavo when hScavo2 is 10000)
        /// plus the drop L·Pend, minus h[0], minus the fall from start to end node, and keeps the
        /// largest. For example 2 + 100·0.005 - 0.3 - 0.2 = 2.0. Never below 0, and 0 for a null
        /// soll; Calculate subtracts the result from the node's z.
        /// </summary>
        double FindPeloLiberoMonteSoll()
        {
            double Res = 0;
            double hr;
            Tratto t;
            Picchetto p1, p2;
            if ( !Equals(soll,null) )
            {
                for(int i=1;i<=Tratti.Count;i++)
		        {
			        t=Tratti[i-1];
			        if ( t.Pic2==soll.Pic )
			        {
				        // getDatiTratto refreshes h[0] on the reach before it is read.
				        getDatiTratto(i);
				        p1=getPicchetto(t.Pic1);
				        p2=getPicchetto(t.Pic2);
                        if ( t.hScavo2 != 10000 ) // se è impostata Hscavo2 allora calcolo il pelo libero in quel punto, sennò è uguale ad Hscavo
                            hr = t.hScavo2 + t.L * t.Pend - t.h[0] - (p1.z - p2.z);
                        else
                            hr = t.hScavo + t.L * t.Pend - t.h[0] - (p1.z - p2.z);
                        if (hr > Res)
						    Res=hr;
			        }
                }
	        }
	        return Res;
        }
        /// <summary>
        /// For the reach starting at the lift node it returns Zvalle minus (hScavo - h[0]); with no
        /// such reach it returns Zvalle, and 0 when soll is null. check() allows at most one reach
        /// starting at the node.
        /// </summary>
        double getHvalle2(string PicSoll)
        {
	        double Res=0;
            double dz;
            bool Flag = false;
	        if ( !Equals(soll,null) )
	        {
		        for(int i=1;i<=Tratti.Count;i++)
		        {
			        Tratto t=Tratti[i-1];
			        if ( t.Pic1==soll.Pic )
			        {
                        Flag = true;
				        getDatiTratto(i);
				        dz = t.hScavo - t.h[0];
				        Res=soll.Zvalle - dz;
			        }
		        }

                if (!Flag)
		            Res = soll.Zvalle;
	        }
	        return Res;
        }

        /// <summary>
        /// Legge i dati da assegnare al vettore della pompa
        /// </summary>
        /// <param name="indexSoll"></param>
        void getDatiPompa(int indexSoll)
        {
            Sollevamento soll2 = Sollevamenti[indexSoll - 1];
	        if ( !Equals(soll2,null) )
	        {
                string[] data = soll2.Curva.Split(';');
		        NPuntiPompa = data.Length;
		        int j=0;
		        // Odd i writes a pair from tokens i-1 and i; even i only increments j, so i-j-1 is
		        // the pair index.
		        for (int i = 1; i <= NPuntiPompa; i++)
                {
			        if ( i % 2 == 0 )
                    {
				        j++;
				        continue;
			        }
			        else
			        {
				        QPompa[i - j - 1] = Convert.ToDouble(data[i - 1]);
                        HPompa[i - j - 1] = Convert.ToDouble(data[i]);
			        }
		        }
	        }
        }

        /// <summary>
        /// Calcola la perdita attraverso la pompa
        /// </summary>
        /// <param name="indexSoll"></param>
        /// <returns></returns>
        double getDYPompa(int indexSoll)
        {
            // Returns the pump head as a negative number (Calculate negates it) at the flow from
            // getQsoll, or 0 beyond the curve's zero-head flow. Two tokens (one point) give a
            // parabola, six tokens (three points) a power law; any other count interpolates
            // linearly between points.
            double DY=0;
            double A = 0.0, Q2 = 0.0, Q;
            double b = 0.0;
            double Q21;
            DY=0;

            getDatiPompa(indexSoll);

            double B1;
            Sollevamento so = Sollevamenti[indexSoll - 1];
            if ( !Equals(so,null) )
            {
                // CALCOLO CADENTE POMPA
                Q=getQsoll();
                if ( NPuntiPompa == 2 )
                {
                    // CURVA DELLA POMPA A 2 PARAMETRI
                    B1= HPompa[0] * 1.3333333333333335;
                    // Parabola H = B1 - A·Q² through the point. H0 30 and Q0 0.1 give B1 40, A =
                    // 10/0.01 = 1000 and zero-head flow √(40/1000) = 0.2; Q 0.05 then gives DY =
                    // -(40 - 2.5) = -37.5.
                    A = (B1 - HPompa[0]) / Math.Pow(QPompa[0], 2.0);
                    Q21 = Math.Sqrt(B1 / A);
                    if ( Q > Q21 )
                        DY=0;
                    else
                        DY=-(B1 -A* Math.Pow(Q, 2.0));
                }
                else if ( NPuntiPompa == 6 )
                {
                    // CURVA DELLA POMPA A 6 PARAMETRI
                    if ( Math.Abs(HPompa[0] - HPompa[2]) != 0 )
                        b = Math.Log((HPompa[0] - HPompa[1]) / (HPompa[0] - HPompa[2])) / Math.Log(QPompa[1] / QPompa[2]);
                    else
                        setError("Errore interno");
                    // Power law H = H0 - A·Q^b, with b taken from the second and third points.
                    // (0,50), (0.1,40), (0.2,10) give b = ln(10/40)/ln(0.5) = 2, A = 10/0.01 =
                    // 1000 and zero-head flow (50/1000)^(1/2) ≈ 0.224; Q 0.1 gives DY = -40.
                    if ( Math.Pow(QPompa[1], b) != 0 ) 
                        A = (HPompa[0] - HPompa[1]) / Math.Pow(QPompa[1], b);
                    else
                        setError("Errore interno");
                    if ( b != 0 )
                        Q2 = Math.Exp((Math.Log(HPompa[0]) - Math.Log(A)) / b);
                    else
                        setError("Errore interno");
                    if ( Q > Q2 )
                        DY=0;
                    else
                        DY=-(HPompa[0] - A * Math.Pow(Q, b));
                }
                else
                {
                    // Linear interpolation on the segment containing Q; a flow outside every
                    // segment leaves DY at 0.
                    for ( int i=1; i<=NPuntiPompa;i++)
                    {
                        if ( Q>= QPompa[i-1] && Q <= QPompa[i] )
                            DY=-(HPompa[i-1]+(Q-QPompa[i-1])*(HPompa[i]-HPompa[i-1])/(QPompa[i]-QPompa[i-1]));
                    }
                }
            }
            return DY;
        }

        /// <summary>
        /// Calcola tutta la rete delle tubazioni
        /// </summary>
        public void Calculate()
        {
            // Full calculation: logs the settings, lists the spillway reaches, builds and checks
            // the matrix, then computes reaches in increasing upstream count. With spillways it
            // computes again with FlagCalcolaConScaricatori set, so getMonte scales upstream
            // contributions; finally it evaluates each lift from the stored results.
            addLog("->Calculate()");
            addLog("***** IMPOSTAZIONI");
            addLog("Metodo: " + _ListofMetodo[metodo]);
            addLog("Precisione: " + FPrecisione);
            if (LegPio.tLP == LegPio.tLegPio.monomia1)
                addLog("Legge di pioggia monomia 1 tratto a,n: " + LegPio.a.ToString("0.####") + "," + LegPio.n.ToString("0.####"));
            else if (LegPio.tLP == LegPio.tLegPio.monomia2)
                addLog("Legge di pioggia monomia 2 tratti a,n,a1,n1: " + LegPio.a.ToString("0.####") + "," + LegPio.n.ToString("0.####") + "," + LegPio.a1.ToString("0.####") + "," + LegPio.n1.ToString("0.####"));
            else if (LegPio.tLP == LegPio.tLegPio.treParams)
                addLog("Legge di pioggia a 3 parametri a,b,m: " + LegPio.a.ToString("0.####") + "," + LegPio.b.ToString("0.####") + "," + LegPio.m.ToString("0.####"));
            else if (LegPio.tLP == LegPio.tLegPio.vapi)
                addLog("Legge di pioggia modello VAPI Compartimento: " + LegPio.tV.ToString());

            addLog("Puppini: " + FFlagPuppini);
            addLog("Fantoli: " + FFlagFantoli);
            addLog("*****************");


            bIsCalc = false;

            // Recounted here, overriding any value from setScaricatori; at most 100 spillway
            // reaches fit in trattiScar.
            NScaricatori = 0;
            for (int i = 1; i <= Tratti.Count; i++)
            {
                tratto = Tratti[i - 1];
                if (tratto.tipoScar > 0)
                {
                    NScaricatori++;
                    trattiScar[NScaricatori - 1] = i - 1;
                }
            }
            initMatrix();
            makeMatrix();
            check();
            FQmax = 0.0;
            nCiclo = 0;

            if (NScaricatori > 0)
                addLog("Presenza di " + NScaricatori + "scaricatori: 1°GIRO di calcolo senza scaricatori");

            FlagCalcolaConScaricatori = false;
            // Round i computes every reach with exactly i entries in its matrix row, so all of its
            // upstream reaches, having smaller counts, were computed in earlier rounds.
            for (int i = 1; i <= Tratti.Count; i++)
            {
                for (int p = 0; p < Tratti.Count; p++)
                    if (getNTrattiMonte(p) == i)
                    {
                        // The break ends the scan of the current rank at the first reach failing
                        // isMonte; reaches later in the list with the same rank are not computed
                        // in that round.
                        if (FFlagRecapito)
                        {
                            if (isMonte(p, Recapito) == 0)
                                break;
                        }
                        nCiclo++;
                        calcolaTratto(p);
                    }
            }

            bIsCalc = true;

            // Controlla se ci sono tratti con scaricatore e sollevamento
            if (bIsCalc && NScaricatori > 0)
            {
                addLog("Controllo se ci sono tratti con scaricatore e sollevamento");
                for (int i = 1; i <= Tratti.Count; i++)
                {
                    // With bIsCalc true, getDatiTratto copies Q[1] into Q[0] before that value is
                    // stored as Qtotscar.
                    getDatiTratto(i);
                    if (isSollevamento(tratto.Pic2))
                    {
                        if (tratto.tipoScar > 0)
                            tratto.Qtotscar = tratto.Q[0];
                    }
                }
            }

            // Se utilizzi scaricatori serve ricalcolare la rete come se non ci fosse stata la sottrazione
            if (NScaricatori > 0)
            {
                addLog("2° GIRO di calcolo con la presenza dei scaricatori");
                // Second pass in the same order, with upstream contributions reduced by the
                // spilled fractions; it overwrites the first-pass results.
                FlagCalcolaConScaricatori = true;
                for (int i = 1; i <= Tratti.Count; i++)
                {
                    for (int p = 0; p < Tratti.Count; p++)
                        if (getNTrattiMonte(p) == i)
                        {
                            if (FFlagRecapito)
                            {
                                if (isMonte(p, Recapito) == 0)
                                    break;
                            }
                            nCiclo++;
                            calcolaTratto(p);
                        }
                }
            }
     
            double DYd=0, DYc=0, DY=0;
            for (int i = 1; i <= Sollevamenti.Count; i++)
            {
                // The soll field must be set before the helpers below, all of which read it; the
                // lift's node must exist, since its z is read.
                soll = Sollevamenti[i-1];
                pic = getPicchetto(soll.Pic);
                DY=FindPeloLiberoMonteSoll();
                soll.Hmonte=pic.z-DY;
                DYc = 0;
                DYd = 0;
                DY = 0;

                // CALCOLO Hvalle(1)
                DY = -getDYPompa(i);
                // getDYPompa returned the head negated, so DY holds the pump head as a positive
                // value. Both it and calcolaPerdite call getQsoll, which refreshes reach data
                // through getDatiTratto.
                calcolaPerdite(ref DYd, ref DYc);
                soll.DY = DYd + DYc;
                soll.DYd = DYd;
                soll.DYc = DYc;
                soll.Hpompa = DY;
                // Downstream head is upstream head plus pump head minus both losses; for example
                // 95 + 12 - 1.5 - 0.5 = 105, which passes the check when Hvalle2 is at most 105.
                soll.Hvalle = soll.Hmonte + DY - DYd - DYc;

                //  Calcolo Hvalle2 in caso di singolo sollevamento su punto
                soll.Hvalle2 = getHvalle2(soll.Pic);
                if (soll.Hvalle >=  soll.Hvalle2)
                    soll.Verif = 1;
                else
                    soll.Verif = 0;

                bRicalcolaPerSoll = false;
            }
            addLog("<-Calculate()");
        }

        /// <summary>
        /// Calcola la portata lungo la rete
        /// </summary>
        /// <param name="i"></param>
        private void calcolaTrattoQ(int i)
        {
            // Sets Qmonte to the sum of Q[0] over every reach upstream of i, not only the adjacent
            // ones. In the chain A→B→C with Q[0] 1, 2 and 3, C.Qmonte is 3 and getQTratto("C") is
            // 6.
            Tratto t = Tratti[i];	// Dati del Tratto
            t.Qmonte=0;

            for (int j = 0; j < Tratti.Count; j++)
                if (getMatrix(i,j)>0 && i!=j)
                {
                    Tratto tc = Tratti[j];
			        t.Qmonte+=tc.Q[0];
                }
        }
        /// <summary>
        /// Calcola la portata in tutta al rete
        /// </summary>
        public void CalculateQ()
        {
            // Flow-only calculation: rebuilds and checks the matrix, then fills Qmonte for each
            // reach in increasing upstream count without running any hydraulic method.
            addLog("->CalculateQ()");

	        bIsCalc = false;

            // Matrice dei tratti
	        initMatrix();
	        makeMatrix();
	        check();
	        Qmax=0.0;
	        nCiclo=0;
            for (int i = 1; i <= Tratti.Count; i++)
                for (int j = 0; j < Tratti.Count; j++)
                    if (getNTrattiMonte(j)==i)
                    {
				        nCiclo++;
				        calcolaTrattoQ(j);
                    }
            bIsCalc = true;
            addLog("<-CalculateQ()");
        }

        /// <summary>
        /// First reach with that exact name, or null.
        /// </summary>
        public Tratto getTratto(string Nome)
        {
            foreach (Tratto t in Tratti)
                if (t.Nome.Equals(Nome))
                    return t;
            return null;
        }


        /// <summary>
        /// Ritorna la portata del tratto
        /// </summary>
        /// <param name="Nome"></param>
        /// <returns></returns>
        public double getQTratto(string Nome)
        {
            // An unknown name gives 0.
            Tratto t=getTratto(Nome);
            if ( !Equals(t,null) )
                return (t.Q[0])+t.Qmonte;
	        else
                return 0;
        }

        /// <summary>
        /// Ritorna la portata dopo la sottrazione dello scaricatore
        /// </summary>
        /// <param name="Nome"></param>
        /// <returns></returns>
        public double getQkTratto(string Nome)
        {
            // Square root of the total flow, times k = 1: a total of 6 gives about 2.449. An
            // unknown reach gives 0.
            double k = 1;
            Tratto tr = getTratto(Nome);
            if ( !Equals(tr,null) )
                return k * Math.Sqrt(tr.Q[0] + tr.Qmonte);
	        else
                return 0;
        }

        /// <summary>
        /// Controlla se il picchetto indicato è a monte del tratto
        /// </summary>
        /// <param name="NomePicchetto"></param>
        /// <param name="NomeTratto"></param>
        /// <returns></returns>
        public bool isMonte(string NomePicchetto,string NomeTratto)
        {
            // Wraps the index-based isMonte: an unknown reach gives false; otherwise the result is
            // true when the node's reach is that reach's start or lies upstream of it.
            int i;
            i=findTratto(NomeTratto);
            if (i == -1)
                return false;
            int j = isMonte(i, NomePicchetto);
            return (j == 1);
        }

        /// <summary>
        /// Crea un file di RECAP
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="mode"></param>
        public void report(string filename, int mode)
        {
	        // Writes one semicolon-separated line per reach: name, start and end node, own Q[0],
	        // Qmonte and their sum, with two decimals in the current culture's format.
	        // StreamWriter replaces any existing file.
	        StreamWriter fout=new StreamWriter(filename);

            foreach (Tratto t in Tratti)
            {
                fout.WriteLine(t.Nome + ";" + t.Pic1 + ";"
                    + t.Pic2 + ";"
                    + t.Q[0].ToString("0.00") + ";"
                    + t.Qmonte.ToString("0.00") + ";"
                    + (t.Q[0] + t.Qmonte).ToString("0.00"));
            }
	        fout.Close();
        }

        //-------------

        /// <summary>
        /// Imposta il metodo di calcolo in IANNELLI
        /// </summary>
        /// <param name="cotecchia"></param>
        public void setMetodoIannelli(double cotecchia)
        {
            // Sets metodo to 2 and the factor used by the Iannelli storage formula.
            FMetodo = "IANNELLI";
            metodo = (int)mc.Iannelli;
            FCotecchia = cotecchia;
        }
        /// <summary>
        /// Imposta il metodo di calcolo in INVASO
        /// </summary>
        public void setMetodoInvaso()
        {
            FMetodo = "Invaso";
            metodo = (int)mc.Invaso;
        }
        /// <summary>
        /// Imposta il metodo di calcolo in CORRIVAZIONE
        /// </summary>
        public void setMetodoCorrivazione()
        {
            FMetodo = "Corrivazione";
            metodo = (int)mc.Corrivazione;
        }

        /// <summary>
        /// Imposta il metodo di calcolo in RAZIONALE
        /// </summary>
        public void setMetodoRazionale()
        {
            FMetodo = "Razionale";
            metodo = (int)mc.Razionale;
        }


        /// <summary>
        /// Imposta i parametri della legge di pioggia
        /// </summary>
        /// <param name="a"></param>
        /// <param name="n"></param>
        public void setLeggePioggiaMonomia1(double a,double n)
        {
            // a is divided by 1000 before LegPio receives it; getIntensitàTratto multiplies
            // intensities back by 1000.
            LegPio.setLeggePioggia(LegPio.tLegPio.monomia1, a / 1000, n);
        }

        /// <summary>
        /// Imposta i parametri della legge di pioggia
        /// </summary>
        /// <param name="a"></param>
        /// <param name="n"></param>
        /// <param name="To"></param>
        /// <param name="a1"></param>
        /// <param name="n1"></param>
        public void setLeggePioggiaMonomia2(double a, double n, double To,double a1, double n1)
        {
            // a and a1 are divided by 1000, and To/60 goes through Convert.ToInt16, which rounds
            // to nearest with ties to even: 90 gives 2, 150 gives 2, 210 gives 4.
            LegPio.setLeggePioggia(LegPio.tLegPio.monomia2, a / 1000, n, (int)Convert.ToInt16(To / 60.0), a1 / 1000, n1);
        }

        /// <summary>
        /// Imposta i parametri della legge di pioggia
        /// </summary>
        /// <param name="compartimento"></param>
        /// <param name="parameters"></param>
        public void setLeggePioggiaVAPI(string compartimento, string parameters)
        {
            // The compartment name is mapped to its type by LegPio.getTipoVAPI; parameters are
            // passed on as text.
            LegPio.setLeggePioggia(LegPio.tLegPio.vapi, LegPio.getTipoVAPI(compartimento), parameters);
        }

        /// <summary>
        /// Imposta i parametri della legge di pioggia
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="m"></param>
        public void setLeggePioggia3Parametri(double a, double b, double m)
        {
            // a is divided by 1000 as in the other rain law setters; b and m are passed unchanged.
            LegPio.setLeggePioggia(LegPio.tLegPio.treParams, a / 1000, b, m);
        }

        /// <summary>
        /// Imposta il numero di tratti su cui si prevede la sottrazione di portata
        /// </summary>
        /// <param name="N"></param>
        public void setScaricatori(int N)
        {
            // Calculate recounts NScaricatori and clears FlagCalcolaConScaricatori when it starts,
            // so these values last only until the next Calculate.
            NScaricatori = N;
            FlagCalcolaConScaricatori = N > 0;
        }

        /// <summary>
        /// Trova il picchetto indicato
        /// </summary>
        /// <param name="Nome"></param>
        /// <returns></returns>
        public bool findPicchetto(string Nome)
        {
            // Exact name match.
            foreach (Picchetto pchs in Picchetti)
                if (pchs.Nome.Equals(Nome))
                    return true;
            return false;
        }

        /// <summary>
        /// Matches on x and y within 0.01 and ignores z; the first match wins, and null is returned
        /// if none.
        /// </summary>
        public string findPicchetto(double x, double y,double z)
        {
            foreach (Picchetto pchs in Picchetti)
            {
                if (Math.Abs(pchs.x - x) <= 0.01 && Math.Abs(pchs.y - y) <= 0.01)
                    return pchs.Nome;
            }

            return null;
        }

        public Picchetto findPicchetto2(double x, double y, double z)
        {
            foreach (Picchetto pchs in Picchetti)
            {
                if (Math.Abs(pchs.x - x) <= 0.01 && Math.Abs(pchs.y - y) <= 0.01)
                    return pchs;
            }

            return null;
        }

        public Picchetto AddNodo(string Nome, double x, double y, double z)
        {
            // If a node lies within 0.01 in x and y, that node is returned and Nome is ignored;
            // names are not checked for duplicates. Adding "B" at (10.005, 5.002) next to a node
            // at (10, 5) returns that node.
            Picchetto p = findPicchetto2(x, y, z);
            if (Equals(p, null))
            {
                p = new Picchetto(Nome, x, y, z);
                Picchetti.Add(p);
            }
            return p;
        }

        /// <summary>
        /// Aggiunge un tratto di rete
        /// </summary>
        public Tratto AddTratto(string Nome, string Pic1, string Pic2, string Sez, double Pend, double L,double Ac, double Phi, double Wp, double Tr)
        {
            // Starts with Q[0] = 0, while Kp, Qn and tipoScar stay 0; node names are not checked
            // against Picchetti.
            Tratto t = new Tratto(Nome, Pic1, Pic2, L, 0);
            t.Sezione = Sez;
            t.Pend = Pend;
            t.Ac = Ac;
            t.Phi = Phi;
            t.Wp = Wp;
            t.tr = Tr;
            Tratti.Add(t);
            addLog("addTratto: " + Nome
                + "(" + Pic1 + "-" + Pic2
                + ") L:" + L.ToString("0.##")
                + " Sez:" + Sez
                + " J:" + Pend.ToString("0.##")
                + " Ac:" + Ac.ToString("0.##")
                + " Phi:" + Phi.ToString("0.##")
                );
            return t;
        }

        /// <summary>
        /// Aggiunge un tratto di rete
        /// </summary>
        public Tratto AddTrattoQ(string Nome, string Pic1, string Pic2, string Sez, double Pend, double L, double Q)
        {
            // Q goes into Q[0], which CalculateQ adds into the Qmonte of downstream reaches.
            Tratto t = new Tratto(Nome, Pic1, Pic2, L, Q);
            t.Sezione = Sez;
            t.Pend = Pend;
            Tratti.Add(t);
            addLog("addTratto: " + Nome
                + "(" + Pic1 + "-" + Pic2
                + ") L:" + L.ToString("0.##")
                + " Sez:" + Sez
                + " J:" + Pend.ToString("0.##")
                + " Q:" + Q.ToString("0.##")
            );
            return t;
        }

        public Tratto AddTrattoQ(string Nome, string Pic1, string Pic2, double Q)
        {
            // Section is empty and slope is 0, so such reaches suit CalculateQ; calcolaTratto
            // would abort with PendZero on them.
            return AddTrattoQ(Nome, Pic1, Pic2, "", 0, 0, Q);
        }

        /// <summary>
        /// Aggiunge un vertice al tratto
        /// </summary>
        /// <param name="NomeTratto"></param>
        /// <param name="pt"></param>
        public void AddVerticeTratto(string NomeTratto, point3D pt)
        {
            vertici.Add(new Vertice(NomeTratto, pt));
        }
        public point3D[] getVerticiTratto(int i)
        {
            // i is a 1-based position; the vertices linked to that reach's name are returned in
            // insertion order.
            List<point3D> coord = new List<point3D>(); 
            foreach (Vertice v in vertici)
                if (v.link.Equals(Tratti[i - 1].Nome))
                    coord.Add(v.pt);
            return coord.ToArray();
        }
        /// <summary>
        /// Aggiunge i dati in ingresso dello scaricatore
        /// </summary>
        /// <param name="NomeScaricatore"></param>
        /// <param name="nomeTratto"></param>
        /// <param name="QScar"></param>
        /// <param name="value"></param>
        public void AddScaricatoreTratto(string NomeScaricatore,string nomeTratto, string QScar,double value)
        {
	        // An unknown reach name is ignored without error.
	        int i=findTratto(nomeTratto);
	        if ( i!=-1 )
	        {
		        Tratti[i].Scaricatore=NomeScaricatore;
		        Tratti[i].tipoScar = ExtStrings.indexOf(QScar, _ListofQScar);
                Tratti[i].QuantitaScar = value;
	        }
        }
    }
}
