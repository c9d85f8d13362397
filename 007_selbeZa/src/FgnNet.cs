/*
 * Computes design flows for a tree-shaped sewer network of reaches (Tratto) joined at stakes
 * (Picchetto), each reach carried by a named cross-section, with pumping stations and detention
 * tanks attached at stakes. Callers add stakes, reaches and sections, choose a method and a
 * rainfall law, and then call Calculate. Calculate builds an upstream incidence matrix, rejects
 * nodes with two outgoing reaches, and computes reaches in order of how many reaches drain into
 * them. For each reach, calcolaTratto has getMonte fill shared F-prefixed accumulators with
 * upstream sums, iterates the chosen method to a rain flow, and may swap the section along the
 * hierarchy. Errors are logged and thrown as Exception.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Holds one network together with all of its results. Most intermediate values live in
    /// instance fields that several methods read and write in turn, so two calculations must never
    /// run at the same time on one instance.
    /// </summary>
    public class FgnNet
    {
        /// <summary>
        /// Semicolon-separated forms of the method and formula names. The array _ListofMetodiEstesi
        /// below has a fifth entry, "Solo verifica", that the MetodiEstesi string lacks.
        /// </summary>
        public const String MetodiDiretti	= "Invaso-K;Invaso-Iannelli";
        public const String MetodiEstesi 	= "Invaso;Corrivazione;Invaso-K;Invaso-Iannelli";
        public const String Formule	    	= "Gauckler-Strickler;Manning-Strickler;Chezy-Bazin;Chezy-Kutter";
        public const String FormuleK	    = "Desbordes;Ciaponi e Papiri";
        /// <summary>
        /// estensioni dei modelli di fognatura: profili e verifica idraulica
        /// </summary>
        public const String ExtProfile = "prffgn";
        public const String ExtVerifica = "fgn";

        /// <summary>
        /// Selects the InvasoK formula for K. Values 0 and 1 pick the two branches in
        /// calcolaTratto; setMetodoInvasoK sets them from mode 1 and mode 2. Any other value makes
        /// calcolaTratto raise Err.Internal.
        /// </summary>
        public int formulaK;

        public static String[] _ListofMetodiDiretti = new	String[] {"Invaso-K","Invaso-Iannelli"};
        public static String[] _ListofMetodiEstesi = new String[] {"Invaso","Corrivazione","Invaso-K","Invaso-Iannelli","Solo verifica"};
        /// <summary>
        /// Overflow types. getMonte, getQsoll and getQtotscarTratto read tipoScar values 1 to 4 in
        /// this list's order: a fixed flow, a percentage of Q[1], QuantitaScar times a Qn sum, and
        /// Q[1] minus that product. A value of 0 means the reach has no overflow.
        /// </summary>
        public static String[] _ListofQScar       = new String[] {"Q nota","%Q in arrivo","kQn","Qp-kQn"};
        /// <summary>
        /// TipoFognatura indexes this array directly, as the log line in Calculate shows. Value 1
        /// ("bianca") adds no wastewater to Q[0], and value 2 ("nera") makes calcolaTratto skip the
        /// rain computation.
        /// </summary>
        public static String[]    _ListofTipo       = new String[] {"mista","bianca","nera"};
        public static String[]    _ListofAmbito     = new String[] {"condominiale","lottizzazione","comparto","urbano","intercomunale"};
        public static String[]    _ListofFormula    = new String[] {"Gauckler-Strickler","Manning-Strickler","Chezy-Bazin","Chezy-Kutter"};
        public static String[]    _ListofFormulaK   = new String[] {"Desbordes","Ciaponi e Papiri"};


        /// <summary>
        /// Last error recorded by the setError overloads just before they throw. errno stays None
        /// when the string-only overload is used, which is the case for every call that passes an
        /// Err name converted to text.
        /// </summary>
        public class errInfo
        {
            public Err errno;                 //errino restituito da setError
            public String msg = "";                //msg
            public String objName = "";            //nome dell'oggetto
	        public errInfo()
	        {
	        }
        }



        /// <summary>
        /// Members after InternalSezIdr take 101, 102 and so on in declaration order. Inserting or
        /// removing a member there renumbers every later code.
        /// </summary>
        public enum Err
        {				
            None,

            Internal,                  // 1 Errore interno

            FileOpen,                  // 2 Apertura file fallita
            FileCreate,                // 3 Apertura file fallita

            OutOfMemory,               // 4 Fuori memoria
            Demo,                      // 5 Limite demo

            //codici interni alla classe sezIdr
            InternalSezIdr=100,        // 100

            GerarchiaInsufficiente,    // 101
            SezInsuffQPioggia,         // 102
            SezInsuffQmax,             // 103
            SezioneSconosciuta,        // 104
            BiforcateStructure,        // 105
            CircularStructure,         // 106
            NonConverge,               // 107
            DataRecap,                 // 108
            PendZero,                  // 109
            Qmax,                      // 110
            Vmax,                      //111
            Vmin,                      //112
            Grmax,                     //113
            Grmin,                     //114
            IannelliWpZero,            //115
            UnknownMethod,             //116
            PioggiaA,                  //117
            PioggiaN,                  //118
            Cotecchia,                 //119
            FlagPuppini,               //120
            FlagFantoli,               //121
            FlagGerarchia,             //122
            Velocita,					//123
            GradoRiempimento,			//124


            xPic,                  // 125
            Err_yPic,                  //126
            Err_zPic,                  //127
            UnknownPic,                //128

            LenTratto,                 //129
            PendTratto,                //130
            AreaColanteTratto,         //131
            PhiTratto,                 //132
            PiccoliInvasiTratto,       //133
            TempoRuscellTratto,        //134
            CoeffPuntaTratto,          //135
            QnTratto,                  //136
            Err_AngoloDirezioneTratto,  //137


            MaxSezioni,                //138
            AltezzaCaratt,             //139
            Formula,                   //140
            ScabrezzaGS,               //141
            ScabrezzaCB_CK,            //142
            ScabrezzaMS,               //143
            Base,                      //144
            PendFondo,                 //145
            Scarpa,                    //146
            TipoFondello,              //147
            RaggioFondello,            //148


            PicDuplicate,              //149
            TrattoDuplicate,           //150
            SezDuplicate,              //151
            DeletePicLinked,           //152
            MaxPicchettiSmall,         //153
            MaxPicchettiMedium,        //154 
            MaxPicchettiLarge,         //155
            UserBreak,                 //156
            DuplicateSezGer,           //157
            GerSezNotFound,            //158
            GerSezNotFound2,           //159
            DeleteSezioneLinked,       //160
            DeleteScaricatoreLinked,   //161
            EntryIannelli,             //162
            EntryCotecchia,            //163
            EntryFlagGerarchia,        //164
            EntryFlagControllo,        //165
            EntryFlagLunghezze,        //166
            LimitsParameter,           //167
            Scaricatori,               //168
            LimitsFree,                //169
            intensita,                 //170


            SollDuplicate,             //171
            DeletePicLinkedSoll,       //172
            SollsuPicDuplicate,        //173
            SollsuPicCapofogna,        //174
			FileNoVersioneSupportata,  //175

            NoSollConScar,             //176
            NoScarConSoll,             //177

            DuplicateNomeSupCategoria, //178
            NoDeleteSupCategoria,      //179
            DuplicateNomeCategoria,    //180
            NoDeleteCategoria,         //181
            DuplicateNomeSubCategoria, //182
            NoDeleteSubCategoria,      //183
            DuplicateNomeProfilo,      //184
            NoTrattiFiltroGruppi,      //185
            DeleteProfiloLinked,       //186
            DuplicateNomeTipoPozzetto, //187
            NoDeleteTipoPozzetto,      //188
            UnknownPozzetto            //189
        };



        /// <summary>
        /// Network node. AddNodo identifies stakes by x and y within 0.01, while reaches and
        /// stations refer to them by Nome.
        /// </summary>
        public class Picchetto
        {
            public Picchetto(String Nome, double x, double y, double z)
            {
                this.Nome = Nome;
                this.x = x;
                this.y = y;
                this.z = z;
            }
            public String Nome;
            public double x;
            public double y;
            public double z;
            public double zfp;
            public double hp;
        }





        /// <summary>
        /// One reach running from Pic1 to Pic2, the direction makeMatrix follows downstream. It
        /// holds both the input data and every result of calcolaTratto. The four-element arrays
        /// share one index: 0 is the total flow, 1 the rain flow, 2 the sum of Qn times Kp, and 3
        /// the plain Qn sum.
        /// </summary>
        public class Tratto
        {
            /// <summary>
            /// The Q argument is stored in Q[0]. AddTratto passes Qn here, so Q[0] holds Qn until
            /// calcolaTratto overwrites it.
            /// </summary>
            public Tratto(String Nome, String Pic1, String Pic2, double L, double Q)
            {
                this.Nome = Nome;
                this.Pic1 = Pic1;
                this.Pic2 = Pic2;
                this.L = L;
                this.Q[0] = Q;
                this.u = 0;
            }

            public String Nome;										// nome del tratto
            public String Pic1;										// picchetto m/t
            public String Pic2;										// picchetto v/l
            public double Pend;										// pendenza  del tratto
            public String Sezione;									// nome della sezione
            public double L;										// lunghezza
            public double Qmonte;									// Qia in arrivo
            public String Scaricatore = "";							// nome dello scaricatore
            public int tipoScar;									//tipo dello scaricatore
            public double Qtotscar;									//calcolare Q in arrivo al tratto per la sezione
            public double Ac;										// Ai
            public double Phi;										// phi
            public double Wp;										// Wpi
            public double tr;										// tr
            public double Kp;										// Ci
            public double Qn;										// Qni
            public double tc;										// tempo di corrivazione
            public double Kinvaso;									// K
            public double[] Q = new double[4];						// Qt,Qr,Qrp,Qn
            public double[] h = new double[4];						// ht,hr,hrp,hn
            public double[] V = new double[4];						// Vt,Vr,Vrp,Vn
            public double[] Gr = new double[4];						// Grt,Grr,Grrp,Grn
            public double QuantitaScar;								//quantità per il tipo di scaricatore
            public double SumQn;									// somma delle Qn a monte del tratto
            public double SumQnp;									// somma delle Qn*Ci a monte del tratto
            public double hScavo;									// Quando è immissione, è reale
            public double hScavo2;									// hScavo2 presenza immissione reale
            public int flagLegPio;									// 0=tratto, 1=immissione
            public double Triemp;									// Durata della pioggia critica
            public double intensita;								// relativo a Triemp
            public double a;
            public double n;
            public double SumWo;
            public double SumAc;
            public double AvgPhi;									// AvgPhi
            public double Wo;										// Wo
            public double u;										// u
            public double sigma;									// sigma
            public double zini;
            public double zend;
            public bool bCalc;
            public bool bImmissione;
            public String linkName;									// nome del link mappa grafica
            public double QpI;										// apporto puntuale di portata
            public double SumQpI;									// somma delle QpI a monte del tratto
            public double Qsoll;                                    // portata di sollevamento
            public double Qvasca;                                   // portata di vasca con limitazione
            public double SumQsoll;                                 // somma Qsoll
            public double SumQvasca;                                // somma Qvasca
        }

        /// <summary>
        /// Polyline point used to draw a reach. link holds the reach name that getVerticiTratto
        /// matches.
        /// </summary>
        public class Vertice
        {
            public Vertice(String link, point3D pt)
            {
                this.link = link;
                this.pt = pt;
            }

            public String link;
            public point3D pt;
        }

        /// <summary>
        /// Pumping station at stake Pic. Curva stores the pump curve as alternating flow and head
        /// tokens separated by ';', and both getCurva and FgnNet.getDatiPompa read it. Calling
        /// getCurva while Curva is null throws.
        /// </summary>
        public class Sollevamento
        {
            public Sollevamento(String Nome, String Pic, double L, double D, double eps, double k)
            {
                this.Nome = Nome;
                this.Pic = Pic;
                this.L = L;
                this.D = D;
                this.eps = eps;
                this.k = k;
            }

            public String Nome;                                     // nome del sollevamento
            public String Pic;                                      // picchetto del sollevamento
            public String Curva;                                    // Stringa che codifica la curva della pompa
            public double L;                                        // lunghezza del sollevamento
            public double D;                                        // diametro del sollevamento
            public double eps;                                      // scabrezza del tubo in mm
            public double k;                                        // coefficiente di perdita localizzata
            public int bVisCondotta;                                // Draw tube
            public double Hmonte;                                   // quota del pelo libero a monte
            public double Hvalle;                                   // quota del pelo libero a valle
            public double Hpompa;                                   // Prevalenza della pompa
            public double DYd;                                      // Perdita distribuita
            public double DYc;                                      // Perdita concentrata
            public double DY;                                       // Perdita totale
            public double Hvalle2;                                  // Quota valle utile (sifone)
            public double Zvalle;                                   // Quota scarico
            public int Verif;                                       // Verifica passata
            public double Qsoll;                                    
            public double zfpCond;                                  // quota dello zfp  condotta
            public double pendCond;                                 // pendenza  condotta

            public point2D[] getCurva()
            {
                List<point2D> l = new List<point2D>();

                String[] curva = Curva.Split(';');
                int j = 0;
                for (int i = 1; i <= curva.Length; i++)
                {
                    if (i % 2 == 0)
                        j++;
                    else
                        l.Add(new point2D(Convert.ToDouble(curva[i - 1]), Convert.ToDouble(curva[i])));
                }
                return l.ToArray();
            }

            /// <summary>
            /// Returns the largest flow on the curve; getMonte stores it as the station's delivered
            /// flow. The result is 0 for an empty curve or when no flow on the curve exceeds zero.
            /// </summary>
            public double getQSoll()
            {
                double Qmax = 0;
                point2D[] curva = getCurva();
                if (curva != null)
                    foreach (point2D punto in curva)
                        if (punto.x > Qmax)
                            Qmax = punto.x;
                return Qmax;
            }
        }

        /// <summary>
        /// Detention tank at stake Pic. getMonte divides Qscarico by 1000 and passes it, as Qvasca,
        /// to the reach that leaves Pic.
        /// </summary>
        public class VascaLaminazione
        {
            public VascaLaminazione(String Nome, String Pic, double Volume, double Qscarico)
            {
                this.Nome = Nome;
                this.Pic = Pic;
                this.Volume = Volume;
                this.Qscarico = Qscarico;
            }
            public String Nome;                                     // nome della vasca di laminazione
            public String Pic;                                      // picchetto della vasca di laminazione
            public double Volume;                                   // volume utile vasca
            public double Qscarico;                                 // Portata scarico verso la fognatura
            public double getQScar()
            {
                return Qscarico;
            }
        }



        /// <summary>
        /// Options set through the setX methods. When FFlagRecapito is true, Calculate stops each
        /// level at the first reach that isMonte does not relate to Recapito.
        /// </summary>
        private bool FFlagPuppini = false;
        private bool FFlagFantoli = false;
        private bool bFlagGerarchia = false;
        private bool FFlagDebug = false;
        private bool FFlagRecapito = false;
        private bool FFlagControllo = false;
        private bool FFlagLReali = false;
        private bool FShowResult = false;
        /// <summary>
        /// True only during the overflow pass of Calculate. getMonte and calcolaTratto test it
        /// together with NScaricatori to decide whether overflow shares and capacity checks apply.
        /// </summary>
        private bool FlagCalcolaConScaricatori = false;
        private int status = 0;
        /// <summary>
        /// Iteration cap for the Invaso and Corrivazione loops in calcolaTratto. Going past it
        /// raises Err.NonConverge.
        /// </summary>
        private const int MAXITE = 200;

        private enum TipoStatus
        {
            Calc = 0,
            Vmin,
            Vmax,
            Grmin,
            Grmax,
            Scar,
            Imms
        };
        private enum mc
        {
            Invaso = 0,
            Corrivazione,
            Iannelli,
            IUHInvaso,
            InvasoK
        };

        /// <summary>
        /// Holds an mc value as an int: 0 Invaso, 1 Corrivazione, 2 Iannelli, 4 InvasoK.
        /// getDurataCriticaTratto and the tc conversion in calcolaTratto both test the literal 1 to
        /// mean Corrivazione.
        /// </summary>
        public int metodo = (int)mc.Invaso;
        public int TipoFognatura = 0;
        /// <summary>
        /// Set true once the first pass of Calculate ends. getDatiTratto recomputes results and
        /// sums only while this is true; otherwise it zeros them and returns.
        /// </summary>
        public bool bIsCalc = false;
        private int nCiclo;
        public List<Tratto> Tratti;
        public List<Picchetto> Picchetti;
        public List<Sollevamento> Sollevamenti;
        public List<VascaLaminazione> Vasche;
        public List<sezIdr> Sezioni;
        public List<String> Gerarchia;
        /// <summary>
        /// Row-major n-by-n byte matrix over Tratti indices. A nonzero entry at row c, column i
        /// means reach i drains into c, or i equals c. Percorsi is scratch space that holds one
        /// downstream path while makeMatrix runs.
        /// </summary>
        private byte[] Incidenza;
        private int[] Percorsi;
        /// <summary>
        /// Number of reaches with tipoScar above zero. Calculate recounts it and fills trattiScar
        /// with those reach indices.
        /// </summary>
        private int NScaricatori;

        /// <summary>
        /// Reach last loaded by getDatiTratto. getQsoll and Calculate read its fields right after
        /// calling getDatiTratto.
        /// </summary>
        private Tratto tratto = null;
        private double FQmax = 0;
        /// <summary>
        /// Station currently being checked by Calculate. getQsoll, calcolaPerdite,
        /// FindPeloLiberoMonteSoll and getHvalle2 all work on it, so it must be set before any of
        /// those calls.
        /// </summary>
        private Sollevamento soll = null;
        private Sollevamento sollSel = null;
        private VascaLaminazione vasca = null;
        private VascaLaminazione vascaSel = null;
        private Picchetto pic = null;

        String FMetodo;
        String Recapito = "";
        /// <summary>
        /// Relative tolerance for the fixed-point loops. With 0.01, a loop stops once the stored
        /// volume or the travel time changes by less than 1 percent between steps.
        /// </summary>
        double FPrecisione = 0.01;
        /// <summary>
        /// Upstream sums written by getMonte and extended by getDatiTratto, then read by
        /// calcolaTratto. Every getMonte call clears them first, so they always describe the last
        /// reach passed to it.
        /// </summary>
        double FAvgPhi = 0;
        double FSumWo = 0;
        double FSumAc = 0;
        double FSumWpAc = 0;
        double FSumPhiAc = 0;
        double FTcMonte = 0;
        double FU = 0;
        double FSumQp = 0;
        double FSumL = 0;
        double FSumQpI = 0;
        double FSumQn = 0;
        double FSumQnp = 0;
        double FSumQsoll = 0;
        double FSumQvasca = 0;
        double FCotecchia = 0;
        double FQSezMax = 0;
        double FVmin = 0;
        double FVmax = 0;
        double FGrmin = 0;
        double FGrmax = 0;
        double FSumJAc = 0;
        double FSumJL = 0;
        String FTratto = "";
        String FSezName = "";
        String FPic1 = "";
        String FPic2 = "";
        int curTratto = 0;
        /// <summary>
        /// Scalar copies of the reach loaded by getDatiTratto.
        /// </summary>
        double L=0;
        double Pend = 0;
        double Ac=0;
        double Phi = 0;
        double Wp = 0;
        double Tr = 0;
        double Kp = 0;
        double Qn = 0;
        double QpI = 0;
        double Qsoll = 0;
        double Qvasca = 0;
        double Perc = 0;
        /// <summary>
        /// Indices of overflow reaches in Tratti order, filled by Calculate. trattiScarPerc[j]
        /// holds the share of rain flow removed at trattiScar[j], as computed in getMonte. Both
        /// arrays hold at most 100 entries.
        /// </summary>
        int[] trattiScar = new int[100];
        double[] trattiScarPerc = new double[100];
        /// <summary>
        /// Pump curve points loaded by getDatiPompa, with point k stored at index k. NPuntiPompa
        /// stores the token count, which is twice the number of points.
        /// </summary>
        double[] QPompa = new double[50];
        double[] HPompa = new double[50];
        int tipoScar = 0;
        /// <summary>
        /// Rain flow and discharged flow of the reach that last failed the overflow check in
        /// getMonte.
        /// </summary>
        double Qpioggia = 0;
        double Qscaricata = 0;
        sezIdr sezidr;
        int NPuntiPompa = 0;

        double FIntensita = 0;

        public bool bLogActive = true;
        /// <summary>
        /// Switches for addLog(msg, flag), indexed by flag minus one.
        /// </summary>
        public bool[] logFlags = { true };
        public List<String> log = null;
        /// <summary>
        /// Looks at reaches that end at Pic1 of reach c and are marked as draining into c. Among
        /// their sections, it returns the one that sits latest in Sezioni. With no such reach, jMax
        /// stays 0 and Sezioni[0] is returned.
        /// </summary>
        private sezIdr FindFirstSezione(int c)
        {
            int jMax = 0;
            for (int j = 1; j <= Tratti.Count; j++)
            {
                if ((getMatrix(c, j - 1) > 0) && (Tratti[c].Pic1.Equals(Tratti[j - 1].Pic2)))
                {
                    sezIdr sez2 = getSezione(Tratti[j - 1].Sezione);
                    if (!Equals(sez2, null))
                    {
                        int k = Sezioni.IndexOf(sez2);
                        if (k > jMax)
                            jMax = k;
                    }
                }
            }

            return Sezioni[jMax];
        }
        /// <summary>
        /// Moves reach c to the name that follows its current section in Gerarchia, where k is
        /// ExtStrings.indexOf minus one. If that name is found in Sezioni, both the reach and
        /// FSezName switch to it and the method returns true. At the last hierarchy entry, or with
        /// an unknown name, it returns false and leaves the reach unchanged.
        /// </summary>
        private bool NextSezione(int c)
        {
            int k = ExtStrings.indexOf(Tratti[c].Sezione, Gerarchia.ToArray()) - 1;
            if (k < Gerarchia.Count - 1)
            {
                String name = Gerarchia[k + 1];
                sezIdr sez = getSezione(name);
                if (!Equals(sez, null))
                {
                    Tratti[c].Sezione = sez.Name;
                    FSezName = sez.Name;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns false when velocity V[0] or fill ratio Gr[0] falls outside a configured limit; a
        /// limit of zero is ignored. For example, with FVmin 0.5 and FVmax 0, V[0] of 0.3 returns
        /// false and 4 returns true. calcolaTratto raises capacity errors or changes section only
        /// when this returns true, and it refreshes V[0] and Gr[0] only at its own end.
        /// </summary>
        private bool checkLimitiSezione(Tratto t)
        {
            if (FVmin != 0)
                if (t.V[0] < FVmin)
                    return false;
            if (FVmax != 0)
                if (t.V[0] > FVmax)
                    return false;
            if (FGrmin != 0)
                if (t.Gr[0] < FGrmin)
                    return false;
            if (FGrmax != 0)
                if (t.Gr[0] > FGrmax)
                    return false;
            return true;
        }
        /// <summary>
        /// Returns 1 + (x-1)·ln((x-1)/x). The value falls from about 0.993 at x = 1.001 to about
        /// 0.052 at x = 10. x must exceed 1 for the logarithm's argument to be positive.
        /// </summary>
        private double CalcolaEps(double x)
        {
            if ((x - 1) / x <= 0)
                setError(Err.Internal);
            return	1 + (x - 1) * Math.Log((x - 1) / x);
        }
        /// <summary>
        /// Solves CalcolaEps(x) = n by bisection on [x1, x2]. When n - CalcolaEps changes sign
        /// between the two ends, the half that holds the sign change is kept until the midpoint
        /// moves by less than 0.001 percent or 200 halvings pass. With no sign change it returns 0.
        /// For n = 0.5 the ends give -0.493 and 0.448, so a root is searched for.
        /// </summary>
        private double BisezioneEps(double n, double x1, double x2)
        {
            int ite;
            int MAXITE = 200;
            double err = 0.001;
            double x, fl, fmedio;

            fl = n - CalcolaEps(x1);
            fmedio = n - CalcolaEps(x2);
            if (fl * fmedio < 0) 
            {
                double Rinf = x1;
                double Rsup = x2;
                double Rmedio = (Rinf + Rsup) / 2;

                for (ite = 0; ite <= MAXITE; ite++)
                {
                    // The sign of f(Rinf)·f(Rmedio) tells which half holds the root. An exact zero
                    // ends the search.
                    double tmp = n - CalcolaEps(Rinf);
                    fmedio = n - CalcolaEps(Rmedio);
                    x = tmp * fmedio;

                    if (x == 0)
                        break;
                    else if (x < 0)
                        Rsup = Rmedio; 
                    else if (x > 0)
                        Rinf = Rmedio;

                    double Rtmp = (Rinf + Rsup) / 2;
                    // The step is taken relative to the new midpoint and multiplied by 100, so err
                    // is in percent. A midpoint of zero also stops the loop before the division.
                    if ((Rtmp == 0) || ((Math.Abs((Rtmp - Rmedio) / Rtmp) * 100) < err))
                        break;
                    Rmedio = Rtmp;
                }
                return (Rinf + Rsup) / 2;
            }
            else
                return 0;
        }

        public static double getCp(double ab)
        {
            return getCp(1000, 5, 1.0 / 6, ab);
        }
        public static double getCm(double ab)
        {
            return getCm(1000, 0.2, 1.0 / 6, ab);
        }
        /// <summary>
        /// Returns the peak coefficient for ab. Below abo the base value Cpo is returned; above it,
        /// Cpo is divided by (ab/abo)^exp. With the defaults 1000, 5 and 1/6, ab 64000 gives
        /// 5/64^(1/6) = 5/2 = 2.5.
        /// </summary>
        public static double getCp(double abo, double Cpo, double exp, double ab)
        {
            if (ab < abo)
                return Cpo;
            else
                return Cpo / Math.Pow(ab / abo, exp);
        }
        /// <summary>
        /// Returns the minimum coefficient, which rises with ab above abo. With the defaults 1000,
        /// 0.2 and 1/6, ab 64000 gives 0.2·2 = 0.4; below 1000 it stays 0.2.
        /// </summary>
        public static double getCm(double abo, double Cmo, double exp, double ab)
        {
            if (ab < abo)
                return Cmo;
            else
                return Cmo * Math.Pow(ab / abo, exp);
        }

        /// <summary>
        /// Default roughness per formula name, matched against _ListofFormula: 70 for
        /// Gauckler-Strickler, its reciprocal 1/70 for Manning-Strickler, 0.01 for both Chezy
        /// formulas, and 0 for any other string. A null name throws on Equals.
        /// </summary>
        public static double getDefaultScabrezza(String Formula)
        {
            if (Formula.Equals(_ListofFormula[0]))
                return 70.0;
            else if (Formula.Equals(_ListofFormula[1]))
                return (1 / 70.0);
            else if (Formula.Equals(_ListofFormula[2]))
                return 0.01;
            else if (Formula.Equals(_ListofFormula[3]))
                return 0.01;
            return 0.0;
        }
        /// <summary>
        /// Unknown names fall back to GS instead of failing.
        /// </summary>
        public static sezIdr.TipoFormulaPL getTipoFormula(String formula)
        {
            if (formula.Equals(_ListofFormula[0]))
                return sezIdr.TipoFormulaPL.GS;
            else if (formula.Equals(_ListofFormula[1]))
                return sezIdr.TipoFormulaPL.MS;
            else if (formula.Equals(_ListofFormula[2]))
                return sezIdr.TipoFormulaPL.CB;
            else if (formula.Equals(_ListofFormula[3]))
                return sezIdr.TipoFormulaPL.CK;
            return sezIdr.TipoFormulaPL.GS;
        }
        /// <summary>
        /// Returns an Italian error message when K lies outside the range string for the formula,
        /// as checked by csiRange.inRange. It returns an empty string when K passes or the formula
        /// is unknown.
        /// </summary>
        public static String checkScabrezza(String formula, double K)
        {
            String range = null;
            if (formula.Equals(_ListofFormula[0]))
                range = "[10;200]";
            else if (formula.Equals(_ListofFormula[1]))
                range = "[0.005;0.1]";
            else if (formula.Equals(_ListofFormula[2]))
                range = "[0.01;3]";
            else if (formula.Equals(_ListofFormula[3]))
                range = "[0.01;3]";
            if (!Equals(range, null) && !range.Equals(""))
                if (selbeZa.csiRange.inRange(range, K) == false)
                    return "Range non valido: " + K.ToString() + " non è incluso in: " + range;
            return "";
        }

        /// <summary>
        /// Logging stays off unless the bool overload passes true.
        /// </summary>
        public FgnNet()
        {
            init(false);
        }
        public FgnNet(bool bLog)
        {
            init(bLog);
        }
        /// <summary>
        /// Replaces all lists, the log and the error record, so calling it on an instance in use
        /// drops the whole network. Gerarchia and bFlagGerarchia are not reset and keep their last
        /// values.
        /// </summary>
        public void init(bool bLog)
        {
            this.Picchetti = new List<Picchetto>();
            this.Tratti = new List<Tratto>();
            this.Sollevamenti = new List<Sollevamento>();
            this.Vasche = new List<VascaLaminazione>();
            this.Sezioni = new List<sezIdr>();
            log = new List<String>();
            bLogActive = bLog;
            err = new errInfo();
            vertici = new List<Vertice>();
        }


        public errInfo err;
        public List<Vertice> vertici;
        private void setError(Err errno)
        {
            err.errno = errno;
            this.setError(errno);
        }
        /// <summary>
        /// Records msg with errno None, logs it when logging is active, and throws a plain
        /// Exception. Every validation failure in this class ends the running calculation this way,
        /// and reaches already computed keep their results.
        /// </summary>
        public void setError(String msg)
        {
            this.err.errno = Err.None;
            this.err.msg = msg;
            addLog("ERRORE: " + msg);
            throw new Exception(msg);
        }
        /// <summary>
        /// Same as the overload above, but keeps the error code and the offending object's name in
        /// err, so the caller can read them after catching.
        /// </summary>
        public void setError(Err errno, String objName, String msg)
        {
            this.err.errno 		= errno;
            this.err.objName 	= objName;
            this.err.msg 		= msg;
            addLog("ERRORE: " + msg);
            throw new Exception(msg);
        }
        private void addLog(String msg)
        {
            if (bLogActive)
                log.Add(msg);
        }
        private void addLog(String msg, int flag)
        {
            if (bLogActive && logFlags[flag - 1])
                log.Add(msg);
        }
        /// <summary>
        /// Overwrites filename with one line per log entry. Nothing is written when logging is off.
        /// </summary>
        public void saveLog(String filename)
        {
            if (bLogActive)
                File.WriteAllLines(filename, log.ToArray());
        }
        /// <summary>
        /// Stores the position of desc in _ListofTipo as ExtStrings.indexOf minus one. Calculate
        /// then uses that value as an index into the same array.
        /// </summary>
        public void setTipo(String desc)
        {
            TipoFognatura = ExtStrings.indexOf(desc, _ListofTipo) - 1;
        }
        public void setPuppini(bool flag)
        {
            FFlagPuppini = flag;
        }
        public void setFantoli(bool flag)
        {
            FFlagFantoli = flag;
        }
        public void setPrecisione(double prec)
        {
            this.FPrecisione = prec;
        }
        public void setGerarchia(String[] _list)
        {
            bFlagGerarchia = true;
            Gerarchia = new List<String>(_list);
        }

        public void setLimitiV(double Vmin, double Vmax)
        {
            this.FVmin = Vmin;
            this.FVmax = Vmax;
        }
        public void setLimitiGr(double Grmin, double Grmax)
        {
            this.FGrmin = Grmin;
            this.FGrmax = Grmax;
        }
        /// <summary>
        /// cotecchia multiplies the stored volume used by the Iannelli branch of calcolaTratto.
        /// </summary>
        public void setMetodoIannelli(double cotecchia)
        {
            FMetodo = "IANNELLI";
            metodo = (int)mc.Iannelli;
            FCotecchia = cotecchia;
        }
        /// <summary>
        /// Mode 1 selects formulaK 0 and mode 2 selects formulaK 1. Any other mode keeps the
        /// current formulaK.
        /// </summary>
        public void setMetodoInvasoK(int mode)
        {
            FMetodo = "InvasoK";
            metodo = (int)mc.InvasoK;
            if (mode == 1)
                formulaK = 0;
            else if (mode == 2)
                formulaK = 1;
        }
        public void setMetodoInvaso()
        {
            FMetodo = "Invaso";
            metodo = (int)mc.Invaso;
        }
        public void setMetodoCorrivazione()
        {
            FMetodo = "Corrivazione";
            metodo = (int)mc.Corrivazione;
        }
        /// <summary>
        /// Rainfall parameters go to the static LegPio class, which every FgnNet instance shares. a
        /// is divided by 1000 before it is stored.
        /// </summary>
        public void setLeggePioggiaMonomia1(double a, double n)
        {
            LegPio.setLeggePioggia(LegPio.tLegPio.monomia1, a / 1000, n);
        }
        /// <summary>
        /// To is divided by 60 and rounded by Convert.ToInt16, which rounds halves to even, so To
        /// 90 gives 2 and To 150 also gives 2. a and a1 are divided by 1000.
        /// </summary>
        public void setLeggePioggiaMonomia2(double a, double n, double To, double a1, double n1)
        {
            LegPio.setLeggePioggia(LegPio.tLegPio.monomia2, a / 1000, n, (int)Convert.ToInt16(To / 60), a1 / 1000, n1);
        }
        public void setLeggePioggiaVAPI(String compartimento, String parameters)
        {
            LegPio.setLeggePioggia(LegPio.tLegPio.vapi, LegPio.getTipoVAPI(compartimento), parameters);
        }
        public void setLeggePioggia3Parametri(double a, double b, double m)
        {
            LegPio.setLeggePioggia(LegPio.tLegPio.treParams, a / 1000, b, m);
        }
        /// <summary>
        /// Calculate recounts overflows from tipoScar and resets FlagCalcolaConScaricatori. Values
        /// set here therefore only affect code that runs before the next Calculate.
        /// </summary>
        public void setScaricatori(int N)
        {
            NScaricatori = N;
            FlagCalcolaConScaricatori = (N > 0) ? true : false;
        }
        public void setCalcTratto(bool bStatus)
        {
            foreach (Tratto t in  Tratti)
                t.bCalc = bStatus;
        }

        //IMPOSTAZIONE DATI DI CALCOLO
        public Picchetto AddNodo(String Nome, double x, double y, double z)
        {
            // A stake within 0.01 of an existing one in both x and y is reused and returned with
            // its original name and z. The new name and z are dropped, so callers must use the
            // returned stake's Nome.
            Picchetto p = findPicchetto2(x, y, z);
            if (Equals(p, null))
            {
                p = new Picchetto(Nome, x, y, z);
                Picchetti.Add(p);
            }
            return p;
        }
        /// <summary>
        /// Stores the reach without checking that its stakes or section exist; they are resolved by
        /// name only during Calculate. Qn is stored in Qn and, through the constructor, also in
        /// Q[0].
        /// </summary>
        public Tratto AddTratto(
            String Nome,
            String Pic1,
            String Pic2,
            String Sez,
            double Pend,
            double L,
            double Ac,
            double Phi,
            double Wp,
            double Tr,
            double Kp,
            double Qn)
        {
            Tratto t = new Tratto(Nome,Pic1,Pic2,L,Qn);
            t.Sezione = Sez;
            t.Pend = Pend;
            t.Ac = Ac;
            t.Phi = Phi;
            t.Wp = Wp;
            t.tr = Tr;
            t.Kp = Kp;
            t.Qn = Qn;
            Tratti.Add(t);
            addLog("addTratto: " + Nome + "(" + Pic1 + "-" + Pic2 + ") L:" + L.ToString("0.##") + " Sez:" + Sez + " J:" + Pend.ToString("0.##") + " Ac:" + Ac.ToString("0.##") + " Phi:" + Phi.ToString("0.##"));
            return t;
        }
        /// <summary>
        /// Creates an inflow reach described by its area, runoff coefficient and own time tc. With
        /// bImmissione set, calcolaTratto skips the slope check and the section lookup for it.
        /// </summary>
        public Tratto AddTrattoImmissione(String Nome, String Pic1, String Pic2, double Ac, double Phi, double Tc)
        {
            Tratto t = new Tratto(Nome, Pic1, Pic2, 0, 0);
            t.Ac = Ac;
            t.Phi = Phi;
            t.tc = Tc;
            t.bImmissione = true;
            Tratti.Add(t);
            addLog("addTrattoImmissione: " + Nome + "(" + Pic1 + "-" + Pic2 + ") SumAc:" + Ac.ToString("0.##") + " AvgPhi:" + Phi.ToString("0.##") + " Tc:" + Tc.ToString("0.##"));
            return t;
        }
        /// <summary>
        /// Creates an inflow reach with its flow stored in Q[1]; L and Qn are zero.
        /// </summary>
        public Tratto AddTrattoImmissione(String Nome, String Pic1, String Pic2, double Q)
        {
            Tratto t = new Tratto(Nome, Pic1, Pic2, 0, 0);
            t.Q[1] = Q;
            t.bImmissione = true;
            Tratti.Add(t);
            addLog("addTrattoImmissione: " + Nome + "(" + Pic1 + "-" + Pic2 + ") Qp:" + Q.ToString("0.##"));
            return t;
        }
        /// <summary>
        /// The pump curve is not part of this call. Set Curva on the returned object before
        /// Calculate, because getMonte calls getQSoll, and through it getCurva, on a station found
        /// at a reach's Pic1.
        /// </summary>
        public Sollevamento AddSollevamento(String Nome, String Pic, double L, double D, double eps, double k)
        {
            Sollevamento s = new Sollevamento(Nome, Pic, L, D, eps, k);
            Sollevamenti.Add(s);
            return s;
        }
        public VascaLaminazione AddVascaLaminazione(String Nome, String Pic, double Volume, double Qscarico)
        {
            VascaLaminazione s = new VascaLaminazione(Nome, Pic, Volume, Qscarico);
            Vasche.Add(s);
            return s;
        }
        public void AddVerticeTratto(String NomeTratto, point3D pt)
        {
            vertici.Add(new Vertice(NomeTratto, pt));
        }
        /// <summary>
        /// Marks an existing reach as carrying an overflow; an unknown reach name is ignored. The
        /// type is the position of QScar in _ListofQScar, and value is the quantity that type's
        /// formula uses.
        /// </summary>
        public void AddScaricatoreTratto(String NomeScaricatore, String nomeTratto, String QScar, double value)
        {
            int i = findTratto(nomeTratto);
            if (i != -1)
            {
                Tratti[i].Scaricatore = NomeScaricatore;
                Tratti[i].tipoScar = ExtStrings.indexOf(QScar, _ListofQScar);
                Tratti[i].QuantitaScar = value;
            }
        }
        /// <summary>
        /// Each AddSezione call appends a section that getSezione later finds by Name. The first
        /// match wins, so a duplicate name hides every later section with that name.
        /// </summary>
        public void AddSezioneCirc(String Nome, double D, String formula, double S)
        {
            Sezioni.Add(new sezCirc(Nome, D, sezIdr.getFormulaPL(formula), S));
            addLog("addSezCirc: " + Nome + " D:" + D.ToString("0.##") + " Formula:" + formula + " K:" + S.ToString("0.##"));
        }
        public void AddSezioneOvoid(String Nome, double D, String formula, double S)
        {
            Sezioni.Add(new sezOvoid(Nome, D, sezIdr.getFormulaPL(formula), S));
            addLog("addSezOvoid: " + Nome + " D:" + D.ToString("0.##") + " Formula:" + formula + " K:" + S.ToString("0.##"));
        }
        public void AddSezioneSwiss(String Nome, double D, String formula, double S)
        {
            Sezioni.Add(new sezSwiss(Nome, D, sezIdr.getFormulaPL(formula), S));
            addLog("addSezSwiss: " + Nome + " D:" + D.ToString("0.##") + " Formula:" + formula + " K:" + S.ToString("0.##"));
        }
        public void AddSezioneRibas(String Nome, double D, String formula, double S)
        {
            Sezioni.Add(new sezRibas(Nome, D, sezIdr.getFormulaPL(formula), S));
            addLog("addSezRibas: " + Nome + " D:" + D.ToString("0.##") + " Formula:" + formula + " K:" + S.ToString("0.##"));
        }
        /// <summary>
        /// The log labels B and H in centimetres and PendFondo in percent. S2 is passed to sezScat
        /// as a second roughness value.
        /// </summary>
        public void AddSezioneScat(
            String Nome,
            int tiposcat,
            double B,
            double H,
            double PendFondo,
            double Fondello,
            String formula,
            double S,
            double S2)
        {
            Sezioni.Add(new sezScat(Nome, tiposcat, B, H, PendFondo, Fondello, sezIdr.getFormulaPL(formula), S, S2));
            addLog("addSezScat: " + Nome + " tipo:" + tiposcat.ToString() + " B[cm]:" + B.ToString("0.##") + " H[cm]:" + H.ToString("0.##") + " PendFondo[%]:" + PendFondo.ToString("0.##") + " Formula:" + formula + " K:(" + S.ToString("0.##") + "," + S2.ToString("0.##"));
        }
        public void AddSezioneRett(String Nome, double B, double H, double PendFondo, String formula, double S)
        {
            Sezioni.Add(new sezRett(Nome, B, H, PendFondo, sezIdr.getFormulaPL(formula), S));
            addLog("addSezRett: " + Nome + " B:" + B.ToString("0.##") + " H:" + H.ToString("0.##") + " PendFondo:" + PendFondo.ToString("0.##") + " Formula:" + formula + " K: " + S.ToString("0.##"));
        }
        public void AddSezioneTrap(String Nome, double B, double H, double Scarpa, String formula, double S)
        {
            Sezioni.Add(new sezTrap(Nome, B, H, Scarpa, sezIdr.getFormulaPL(formula), S));
            addLog("addSezTrap: " + Nome + " B:" + B.ToString("0.##") + " H:" + H.ToString("0.##") + " Scarpa:" + Scarpa.ToString("0.##") + " Formula:" + formula + " K: " + S.ToString("0.##"));
        }
        /// <summary>
        /// Sizes Incidenza to the square of the current reach count. It must run again after
        /// reaches are added, because getMatrix and setMatrix index rows using Tratti.Count.
        /// </summary>
        private void initMatrix()
        {
            int i;
            int n = Tratti.Count;

            Incidenza = new byte[n * n];
            Percorsi = new int[n];
            for (i = 0; i < n; i++)
                Percorsi[i] = 0;
            for (i = 0; i < (n * n); i++)
                Incidenza[i] = 0;
        }
        /// <summary>
        /// Starts from the identity matrix. For each head reach it walks downstream through the
        /// first reach leaving each Pic2, and for every pair of reaches on that path it marks the
        /// upstream reach in the downstream reach's row. For a path A→B→C, row B gets {A,B} and row
        /// C gets {A,B,C}, so a row's nonzero count is the number of reaches draining into it,
        /// itself included. Paths from different heads only add marks where they overlap.
        /// </summary>
        private void makeMatrix()
        {
            addLog("->makeMatrix()");

            int i, j, k, maxj,inc;
            int n = Tratti.Count;
            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    if (i == j)
                        setMatrix(i, j, 1);
                    else
                        setMatrix(i, j, 0);
                }
            }
            for (i = 0; i < n; i++)
            {
                if (isTerminale(i, 1))
                {
                    for (j = 0; j < n; j++)
                        setMatrix(i, j, 0);
                    setMatrix(i, i, 1);
                    String szPic = Tratti[i].Pic2;         
                    maxj = 0;
                    inc = 0;
                    Percorsi[maxj] = i;
                    while (inc != -1)
                    {
                        inc = findTratto(szPic, 1);
                        if (inc == -1)
                            break;
                        maxj++;
                        // A walk with more steps than there are reaches means the path has gone
                        // round a closed loop. That case is reported as an internal error.
                        if (maxj > n)
                            setError(Err.Internal.ToString());
                        Percorsi[maxj] = inc;
                        szPic = Tratti[inc].Pic2;
                    }
                    if (maxj != -1)
                    {
                        for (j = 0; j <= maxj; j++)
                        {
                            for (k = j + 1; k <= maxj; k++)
                            {
                                setMatrix(Percorsi[j], Percorsi[k], 0);
                                setMatrix(Percorsi[k], Percorsi[j], 1);
                            }
                        }
                    }
                }
            }
            addLog("<-makeMatrix()");
        }
        private int getMatrix(int i, int j)
        {
            return Incidenza[i * Tratti.Count + j];
        }
        private void setMatrix(int i, int j, int v)
        {
            Incidenza[i * Tratti.Count + j] = (byte)v;
        }
        /// <summary>
        /// Builds the matrix and runs the bifurcation check without calculating anything. Calculate
        /// repeats both steps on its own.
        /// </summary>
        public void makeNet()
        {
            initMatrix();
            makeMatrix();
            check();
        }

        /// <summary>
        /// Returns 1 when the first reach leaving NomePicchetto, or failing that the first reach
        /// entering it, is c or drains into c; otherwise it returns 0. A stake with no reaches
        /// gives 0.
        /// </summary>
        private int isMonte(int c, String NomePicchetto)
        {
            int i = findTratto(NomePicchetto, 1);
            if (i == -1)
                i = findTratto(NomePicchetto, 2);
            if (i == -1)
                return 0;
            if (c == i) {
                if (Tratti[c].Pic1.Equals(NomePicchetto))
                    return 1;
            }
            if (getMatrix(c, i) > 0)
                return 1;
            return 0;
        }
        /// <summary>
        /// Counts the reaches that leave stake s. check requires this to be at most one at every
        /// node, because each path step in makeMatrix follows only the first reach it finds.
        /// </summary>
        private int NVolteTrattoMonte(String s)
        {
            int ite = 0;
            for (int i = 1; i <= Tratti.Count; i++)
                if (Tratti[i - 1].Pic1 == s)
                    ite++;
            return ite;
        }
        public bool isCapofogna(int t)
        {
            return isTerminale(t, 1);
        }
        public bool isRecapito(int t)
        {
            return isTerminale(t, 2);
        }
        /// <summary>
        /// With pos 1, a reach is a head when no reach ends at its Pic1. With pos 2, it is an
        /// outlet when no reach starts at its Pic2.
        /// </summary>
        private bool isTerminale(int t, int pos)
        {
            int i = 0;
            if (pos == 1)
                i = findTratto(Tratti[t].Pic1, 2);
            else
                i = findTratto(Tratti[t].Pic2, 1);
            if (i == -1)
                return true;
            return false;
        }
        /// <summary>
        /// Collects upstream sums for reach c. For each other reach in row c whose section is
        /// known, it adds length and rain flow, a stored volume DJ equal to wet area at that
        /// reach's rain flow times its length, and area-weighted slope, runoff and small-reservoir
        /// terms. Reaches separated from c by a station or tank are left out, and the station's or
        /// tank's outflow is placed on c instead. In the overflow pass the area terms are scaled by
        /// the share of flow that survives the overflows on the way.
        /// </summary>
        private void getMonte(int c)
        {
            int i, j;
            String s = "";
            sezIdr sez_i;
            Tratto t_i, t_,thisT;
            double somma = 0;
            double DJ;
            double PoG;

            // All accumulators start from zero, so the sums always belong to c alone, even when
            // getDatiTratto calls this for a reach that was already computed.
            Perc = FSumQn = FSumQnp = FSumL = FSumQp = 0;
            FSumWo = FSumAc = FSumWpAc = FSumPhiAc = FSumQpI = FAvgPhi = FSumJAc = FSumJL = FSumQpI = FSumQsoll = FSumQvasca = 0;
            thisT = Tratti[c];
            for (i = 0; i < Tratti.Count; i++)
            {
                t_i = Tratti[i];
                if ((getMatrix(c, i) != 0) && (c != i))
                {
                    s = s + " " + t_i.Nome;
                    sez_i = getSezione(t_i.Sezione);
                    if (!Equals(sez_i, null))
                    {
                        // A station or tank on the path from reach i down to c cuts i off. Its
                        // flow reaches c only through the Qsoll or Qvasca set further below. The
                        // helpers also store the matched object in sollSel or vascaSel.
                        if ((Sollevamenti.Count > 0) && IsSollevamento(i, c))
                            continue;
                        if ((Vasche.Count > 0) && IsVascaLaminazione(i,c))
                            continue;

                        FSumL += t_i.L;
                        FSumQp += t_i.Q[1];
                        // DJ needs a computed rain flow. Reaches not yet calculated, or with Q[1]
                        // of zero, add no volume.
                        if (t_i.Q[1] > 0) 
                        {
                            double Hr, sigma;
                            Hr=sez_i.gethu(t_i.Q[1], t_i.Pend);
                            sigma = sez_i.getSigma(Hr);
                            DJ = sigma*t_i.L;
                        }
                        else
                            DJ = 0;
                        // First pass, or a network without overflows: every upstream term is added
                        // unscaled.
                        if (NScaricatori == 0 || (NScaricatori > 0 && !FlagCalcolaConScaricatori))
                        {
                            FSumWo		+= DJ;
                            FSumAc		+= t_i.Ac;
                            FSumWpAc	+= t_i.Wp * t_i.Ac;
                            FSumPhiAc	+= t_i.Phi * t_i.Ac;
                            FAvgPhi		+= t_i.Phi * t_i.Ac;
                            FSumQn		+= t_i.Qn;
                            FSumQnp		+= t_i.Qn * t_i.Kp;
                            FSumQpI		+= t_i.QpI;
                            FSumQsoll	+= t_i.Qsoll;
                            FSumQvasca	+= t_i.Qvasca;
                            FSumJAc		+= t_i.Pend * t_i.Ac;
                            FSumJL		+= t_i.Pend * t_i.L;
                        }
                        else if (NScaricatori > 0 && FlagCalcolaConScaricatori)
                        {//calcola con scaricatori
                            Perc = 0;
                            PoG = 1;
                            // For each overflow reach that c does not drain into, the discharged
                            // flow somma is derived from its tipoScar and QuantitaScar and turned
                            // into a share of its rain flow. The share is applied only when i
                            // drains into that overflow reach. For example, if i passes two
                            // overflows that remove 40% and 50%, PoG = 0.6·0.5 = 0.3, so 30% of
                            // i's area counts for c.
                            for (j = 0; j < NScaricatori; j++)
                            {
                                if (getMatrix(trattiScar[j], c) == 0)
                                {
                                    t_= Tratti[trattiScar[j]];
                                    if (t_.tipoScar == 1)
                                        somma = t_.QuantitaScar;
                                    else	if (t_.tipoScar == 2)
                                        somma = t_.QuantitaScar / 100 * t_.Q[1];
                                    else	if (t_.tipoScar == 3)
                                        somma = t_.SumQn * t_.QuantitaScar;
                                    else	if (t_.tipoScar == 4)
                                        somma = t_.Q[1] - t_.SumQn * t_.QuantitaScar;
                                    trattiScarPerc[j] = somma / t_.Q[1];
                                    // A discharged flow below zero, or above the overflow reach's
                                    // rain flow, stops the calculation. The offending values are
                                    // kept first in FTratto, Qpioggia and Qscaricata.
                                    if ((somma < 0) || (somma > t_.Q[1]))
                                    {
                                        FTratto = t_.Nome;
                                        Qpioggia = t_.Q[1];
                                        Qscaricata = somma;
                                        String msg = "Scarico eccessivo nel tratto <" + t_.Nome + "> Qscar(" + somma.ToString("0.###") + ")>Qp(" + Qpioggia.ToString("0.###") + ")";
                                        addLog(msg);
                                        setError(msg);
                                    }
                                    if ((getMatrix(trattiScar[j], i) != 0) && (t_.Nome != thisT.Nome))
                                        PoG = PoG * (1 - trattiScarPerc[j]);
                                }
                            }
                            FSumWo			+= PoG * DJ;
                            FSumAc			+= PoG * t_i.Ac;
                            FSumWpAc		+= t_i.Wp * PoG * t_i.Ac;
                            FSumPhiAc		+= t_i.Phi * PoG * t_i.Ac;
                            FSumJAc			+= t_i.Pend * PoG * t_i.Ac;
                            FSumJL			+= t_i.Pend * PoG * t_i.L;
                            FAvgPhi			+= t_i.Phi * PoG * t_i.Ac;
                            // Wastewater, point-flow, station and tank sums are not scaled by PoG,
                            // so overflows reduce only the rain-related terms.
                            FSumQn			+= t_i.Qn;
                            FSumQnp			+= t_i.Qn * t_i.Kp;
                            FSumQpI			+= t_i.QpI;
                            FSumQsoll		+= t_i.Qsoll;
                            FSumQvasca		+= t_i.Qvasca;
                        }
                    }
                }
            }
            // FAvgPhi held the sum of Phi·Ac and becomes the area-weighted mean here. With no
            // upstream area it stays 0.
            if (FSumAc != 0)
                FAvgPhi = FAvgPhi / FSumAc;
            // A station at c's upstream stake delivers the largest flow on its curve, divided by
            // 1000, into c's Qsoll. The tank block below does the same with Qscarico into Qvasca.
            if (Sollevamenti.Count > 0) 
            {
                Sollevamento sollevamento = getSollevamentoByPic(thisT.Pic1);
                if (sollevamento != null)
                {
                    sollevamento.Qsoll = sollevamento.getQSoll();
                    thisT.Qsoll = sollevamento.Qsoll / 1000;
                }
            }
            if (Vasche.Count > 0)
            {
                VascaLaminazione vasca = getVascaSollevamentoByPic(thisT.Pic1);
                if (vasca != null)
                {
                    vasca.Qscarico = vasca.getQScar();
                    thisT.Qvasca = vasca.Qscarico / 1000;
                }
            }
            addLog("Tratti a monte {" + s + "}");
        }
        /// <summary>
        /// Public form that takes names. An unknown reach name gives false.
        /// </summary>
        public bool isMonte(String NomePicchetto,String NomeTratto)
        {
            int tratto = findTratto(NomeTratto);
            if (tratto == -1)
                return false;
            return (isMonte(tratto, NomePicchetto)==1);
        }
        /// <summary>
        /// Counts the nonzero entries in row c, c itself included. Calculate computes reaches with
        /// count 1 first, then count 2, and so on. Every reach draining into c has a lower count,
        /// so it is ready before c.
        /// </summary>
        private int getNTrattiMonte(int c)
        {
            int numTratti;
            int k;

            numTratti = 0;
            for (k = 0; k < Tratti.Count; k++)
                if (getMatrix(c,k) > 0) numTratti++;
            return numTratti;
        }
        /// <summary>
        /// Upstream time for Corrivazione: the largest tc among reaches ending at c's Pic1, or c's
        /// own tr when that is larger. Only direct neighbours are read, because each of their tc
        /// values already includes their own upstream time.
        /// </summary>
        private double GetTrOrTcMax(int c)
        {
            double TcMax = 0;
            for (int i = 0; i < Tratti.Count; i++)
                if ((Tratti[i].Pic2.Equals(Tratti[c].Pic1)))
                    if (Tratti[i].tc > TcMax)
                        TcMax = Tratti[i].tc;
            if (TcMax > Tratti[c].tr)
                return TcMax;
            return Tratti[c].tr;
        }
        public List<String> getPercorso(String daTratto, String aTratto)
        {
            List<String> percorso = new List<String>();
            return percorso;
        }
        /// <summary>
        /// Returns the index of the first reach whose Pic1 (pic 1) or Pic2 (pic 2) equals Pic, or
        /// -1. Any other pic value always gives -1.
        /// </summary>
        public int findTratto(String Pic, int pic)
        {
            for(int i=0;i<Tratti.Count;i++)
            {
                Tratto t_i =Tratti[i];
                if (pic == 1)
                {
                    if (t_i.Pic1.Equals(Pic))
                        return i;
                }
                else if (pic == 2)
                    if (t_i.Pic2.Equals(Pic))
                        return i;
            }
            return -1;
        }
        /// <summary>
        /// Returns the index of the first reach with this name, or -1.
        /// </summary>
        private int findTratto(String NomeTratto)
        {
            for (int i = 1; i <= Tratti.Count; i++)
                if (Tratti[i - 1].Nome.Equals(NomeTratto))
                    return (i - 1);
            return -1;
        }
        public bool findSollevamentoByPic(String NomePic)
        {
            foreach (Sollevamento s in Sollevamenti)
                if (s.Pic.Equals(NomePic))
                    return true;
            return false;
        }
        public Sollevamento getSollevamentoByPic(String NomePic)
        {
            foreach (Sollevamento s in Sollevamenti)
                if (s.Pic.Equals(NomePic))
                    return s;
            return null;
        }
        public VascaLaminazione getVascaSollevamentoByPic(String NomePic)
        {
            foreach (VascaLaminazione s in Vasche)
                if (s.Pic.Equals(NomePic))
                    return s;
            return null;
        }
        /// <summary>
        /// Matches on the station's stake, not on its Nome, so getQSollevamento expects a stake
        /// name.
        /// </summary>
        public Sollevamento findSollevamento(String Nome)
        {
            foreach (Sollevamento s in Sollevamenti)
                if (s.Pic.Equals(Nome))
                    return s;
            return null;
        }
        /// <summary>
        /// Matches on Nome and returns the last Qsoll stored, set either by getMonte from the curve
        /// or by calcolaPerdite from getQsoll.
        /// </summary>
        public double getQSollevata(String Nome)
        {
            foreach (Sollevamento s in Sollevamenti)
                if (s.Nome.Equals(Nome))
                    return s.Qsoll;
            return 0;
        }
        public double getQVascaScaricata(String Nome)
        {
            foreach (VascaLaminazione s in Vasche)
                if (s.Nome.Equals(Nome))
                    return s.Qscarico;
            return 0;
        }
        /// <summary>
        /// Walks downstream from reach t1, following the reach that leaves each Pic2, until it
        /// reaches t2 by name or the path ends. It returns true as soon as a visited Pic2 hosts a
        /// station. For A→B→C with a station at C's Pic1, IsSollevamento(A, C) checks A.Pic2, then
        /// B.Pic2, finds the station and returns true.
        /// </summary>
        public bool IsSollevamento(int t1,int t2)
        {
            Tratto t_1 = Tratti[t1];
            Tratto t_2 = Tratti[t2];
            while (t_1.Nome!=t_2.Nome)
            {
                if (IsSollevamento(t_1.Pic2))
                    return true;
                int i = findTratto(t_1.Pic2, 1);
                if (i < 0)
                    break;
                t_1 = Tratti[i];
            }
            return false;
        }
        /// <summary>
        /// Same walk as IsSollevamento, testing each Pic2 for a detention tank instead.
        /// </summary>
        public bool IsVascaLaminazione(int t1, int t2)
        {
            Tratto t_1 = Tratti[t1];
            Tratto t_2 = Tratti[t2];
            while (t_1.Nome != t_2.Nome)
            {
                if (IsVascaLaminazione(t_1.Pic2))
                    return true;
                int i = findTratto(t_1.Pic2, 1);
                if (i < 0)
                    break;
                t_1 = Tratti[i];
            }
            return false;
        }
        public double getQSollevamento(String Nome)
        {
            Sollevamento s = findSollevamento(Nome);
            if (s != null)
                return s.Qsoll;
            return 0;
        }
        public bool findPicchetto(String Nome)
        {
            foreach (Picchetto p in Picchetti)
                if (p.Nome.Equals(Nome))
                    return true;
            return false;
        }
        /// <summary>
        /// z is ignored. The first stake within 0.01 of the point in both x and y wins.
        /// </summary>
        public String findPicchetto(double x, double y, double z)
        {
            foreach (Picchetto p in Picchetti)
                if (Math.Abs(p.x - x) <= 0.01 && Math.Abs(p.y - y) <= 0.01)
                    return p.Nome;
            return null;
        }
        public Picchetto findPicchetto2(double x, double y, double z)
        {
            foreach (Picchetto p in Picchetti)
                if (Math.Abs(p.x - x) <= 0.01 && Math.Abs(p.y - y) <= 0.01)
                    return p;
            return null;
        }
        /// <summary>
        /// Returns the flow reaching the current station soll by summing over reaches that end at
        /// its stake. A reach without an overflow adds Q[0]. An overflow reach adds Qtotscar minus
        /// the amount removed: a fixed amount, a percentage of Qtotscar, or Qn/1000 times
        /// QuantitaScar. Each reach is reloaded through getDatiTratto, which reruns getMonte and
        /// overwrites the shared sums.
        /// </summary>
        private double getQsoll()
        {
            double Q = 0, Qscar = 0;
            if (!Equals(soll, null))
            {
                for (int i = 1; i <= Tratti.Count; i++)
                {
                    Tratto c = Tratti[i - 1];
                    if (c.Pic2 == soll.Pic)
                    {
                        getDatiTratto(i);
                        if (tipoScar > 0)
                        {
                            if (tipoScar == 1)
                                Qscar = tratto.Qtotscar - tratto.QuantitaScar;
                            else
                                if (tipoScar == 2)
                                    Qscar = tratto.Qtotscar - tratto.Qtotscar * tratto.QuantitaScar / 100;
                                else
                                    if (tipoScar == 3)
                                        Qscar = tratto.Qtotscar - tratto.Qn / 1000 * tratto.QuantitaScar;
                            Q += Qscar;
                        }
                        else
                            Q += this.tratto.Q[0];
                    }
                }
                return Q;
            }
            else
                return 0;
        }
        /// <summary>
        /// Computes head losses in the station's delivery pipe for the flow from getQsoll, and
        /// stores that flow in soll.Qsoll. The Reynolds number uses a kinematic viscosity of
        /// 1.008e-6 and a roughness converted from millimetres. The distributed loss is
        /// 8·λ·L·Q²/(π²·g·D⁵), and the local loss is k·V²/2g with V = 4Q/(πD²), written as
        /// k·Q²/(19.62·π²/16·D⁴).
        /// </summary>
        private void calcolaPerdite(ref double DYd,ref double DYc)
        {
            double lambda, Re = 0;
            DYc = 0;

            if (!Equals(soll,null))
            {
                double eps = soll.eps / 1000, V;
                double Q = getQsoll();
                soll.Qsoll = Q;
                if ((Math.PI * 1.008e-6 * soll.D) != 0)
                    Re = 4 * Math.Abs(Q)/ (Math.PI * 1.008e-6 * soll.D);
                else
                    setError(Err.Internal.ToString());
                    
                // Below Re 2300 the laminar value 64/Re is used; otherwise an explicit formula in
                // D/eps and Re gives lambda.
                if (Re < 2300) 
                    lambda = 64 / Re;
                else 
                    lambda = 0.25 * Math.Pow(Math.Log10(3.71 * soll.D / eps),-2) *Math.Pow(1 + 4 / (Re * eps / soll.D), 2);
                if (lambda <=0)
                    setError("Lambda nella formula di Colebrook-White fuori limiti");
                V = 8 * lambda / (Math.Pow(Math.PI, 2) * 9.81 * Math.Pow(soll.D, 5)) * soll.L;
                // DYd is written only when both factors are nonzero; otherwise it keeps the
                // caller's value, which Calculate resets to 0.
                if ((V != 0) && (Q != 0))
                    DYd = V * Math.Pow(Math.Abs(Q), 2);
                DYc = soll.k * Math.Pow(Math.Abs(Q), 2 )/ (19.62 * Math.Pow(Math.PI, 2) / 16 * Math.Pow(soll.D, 4));
            }
        }

        /// <summary>
        /// Loops over reaches that end at the station's stake. For each, it computes hScavo2 (or
        /// hScavo when hScavo2 equals 10000), plus the drop L·Pend, minus the total-flow depth
        /// h[0], minus the stake height difference z1 - z2. It returns the largest value, never
        /// below 0. Calculate subtracts this from the stake's z to get Hmonte.
        /// </summary>
        private double FindPeloLiberoMonteSoll()
        {
            double HPicTotVal=0;
            double HPicVal;

            if (!Equals(soll, null))
            {
                for (int i = 1; i <= Tratti.Count; i++)
                {
                    Tratto c = Tratti[i - 1];
                    if (c.Pic2 == soll.Pic)
                    {
                        getDatiTratto(i);
                        Picchetto t1 = getPicchetto(c.Pic1);
                        Picchetto t2 = getPicchetto(c.Pic2);
                        if (c.hScavo2 != 10000)
                            HPicVal = c.hScavo2 + c.L*c.Pend - c.h[0] -(t1.z-t2.z);
                        else
                            HPicVal = c.hScavo + c.L*c.Pend - c.h[0] -(t1.z-t2.z);	     
                        if (HPicVal > HPicTotVal) 	     
                            HPicTotVal = HPicVal;
                    }
                }
            }
            return HPicTotVal;
        }
        /// <summary>
        /// Uses the reach that leaves the station's stake and returns Zvalle minus (hScavo - h[0]).
        /// If several reaches leave the stake the last one wins; with none, Zvalle itself is
        /// returned.
        /// </summary>
        private double getHvalle2(String PicSoll)
        {
            double Hvalle2=0;
            double Hscav;
            bool trovato = false;
            if (!Equals(soll, null))
            {
                for (int i = 1; i <= Tratti.Count; i++)
                {
                    Tratto c = Tratti[i - 1];
                    if (c.Pic1 == soll.Pic)
                    {
                        trovato = true;
                        getDatiTratto(i);
                        Hscav = c.hScavo - c.h[0];
                        Hvalle2 = soll.Zvalle - Hscav;
                    }
                }
                //se non trovo tratti
                if (!trovato)
                    Hvalle2 = soll.Zvalle;
            }
            return Hvalle2;
        }

        /// <summary>
        /// indexSoll is one-based. Tokens alternate flow and head, and the k-th pair goes to
        /// QPompa[k] and HPompa[k] through the index i - j - 1, where j counts the even positions
        /// passed, so i = 1, 3, 5 give 0, 1, 2. A station without Curva leaves the arrays and
        /// NPuntiPompa as the previous station set them.
        /// </summary>
        private void getDatiPompa(int indexSoll)
        {
            Sollevamento sll=Sollevamenti[indexSoll-1];
            if (sll!=null)
            {
                if (sll.Curva!=null)
                {
                    string[] curva = sll.Curva.Split(';');
                    NPuntiPompa = curva.Length;
                    int j = 0;
                    for (int i = 1; i <= NPuntiPompa; i++)
                    {
                        if (i % 2 == 0)
                            j++;
                        else
                        {
                            QPompa[i - j - 1] = Convert.ToDouble(curva[i - 1]);
                            HPompa[i - j - 1] = Convert.ToDouble(curva[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the pump head at the current station flow as a negative value; Calculate flips
        /// the sign. Two tokens (one point) give H = H0 - f1·Q², with shut-off head H0 = H/0.75.
        /// Six tokens (three points) fit H = H0 - a·Q^b, taking the first point's head as H0. Any
        /// other count interpolates linearly between neighbouring points.
        /// </summary>
        private double getDYPompa(int indexSoll)
        {
            double Qpompa, Q;
            double EsponenteFig1=0, b=0, f1=0;
            double a=0, l3=0;

            Qpompa = 0;
            getDatiPompa(indexSoll);
            if (!Equals(Sollevamenti[indexSoll - 1], null)) 
            {
                Q = getQsoll();
                // For the point (10, 30): H0 = 40, f1 = (40-30)/100 = 0.1, and l3 = √(40/0.1) =
                // 20. The head is 30 at Q = 10 and 0 for any Q above 20.
                if (NPuntiPompa == 2) 
                {
                    EsponenteFig1 = HPompa[0] / 0.75;
                    f1 = (EsponenteFig1 - HPompa[0]) / Math.Pow(QPompa[0], 2);
                    l3 = Math.Sqrt(EsponenteFig1 / f1);  
                    if (Q > l3)
                        Qpompa = 0;
                    else
                        Qpompa = -(EsponenteFig1 - f1 * Math.Pow(Q, 2));
                }
                else
                    if (NPuntiPompa == 6) 
                    {
                        // b and a come from the head drops HPompa[0]-HPompa[1] and
                        // HPompa[0]-HPompa[2] at the second and third flows; l3 is the flow where
                        // the fitted head reaches zero.
                        if (Math.Abs(HPompa[0] - HPompa[2]) != 0)
                            b = Math.Log((HPompa[0] - HPompa[1]) / (HPompa[0] - HPompa[2])) / Math.Log(QPompa[1] / QPompa[2]);
                        else setError ("Errore interno");
                        if (Math.Pow(QPompa[1], b) != 0)
                            a = (HPompa[0] - HPompa[1]) / (Math.Pow(QPompa[1], b));
                        else setError ("Errore interno");
                        if (b != 0)
                            l3 = Math.Exp((Math.Log(HPompa[0]) - Math.Log(a)) / b);
                        else setError ("Errore interno");
                        if (Q > l3)
                            Qpompa = 0;
                        else
                            Qpompa = -(HPompa[0] - a * Math.Pow(Q, b));
                    }
                    else
                    {
                        // Finds the pair of stored flows that brackets Q and interpolates head
                        // along that segment. A Q outside every segment leaves the result at 0.
                        for (int i = 1; i <= NPuntiPompa; i++) 
                            if ((Q >= QPompa[i - 1]) && (Q <= QPompa[i])) 
                                Qpompa = -(HPompa[i - 1] + (Q - QPompa[i - 1]) * (HPompa[i] - HPompa[i - 1]) / (QPompa[i] - QPompa[i - 1]));
                    }
            }
            return Qpompa;
        }
        /// <summary>
        /// Rejects any node left by more than one reach and raises BiforcateStructure with the name
        /// of the first such reach. Reaches that converge on a node are allowed.
        /// </summary>
        private void check()
        {
            for (int i = 1; i <= Tratti.Count; i++)
                if (NVolteTrattoMonte(Tratti[i - 1].Pic1) > 1)
                    setError(Err.BiforcateStructure, Tratti[i - 1].Nome, "Rete biforcata: da un nodo può uscire un solo tratto");
        }
        /// <summary>
        /// Runs the whole calculation. When overflows exist it makes two passes: the first ignores
        /// them to obtain each reach's rain flow, which getMonte needs in the second pass to turn
        /// overflow quantities into shares. Pumping stations are checked after both passes.
        /// </summary>
        public void Calculate()
        {
            addLog("->Calculate()");
            addLog("***** IMPOSTAZIONI");
            addLog("TipoFognatura: " + _ListofTipo[TipoFognatura]);
            addLog("Metodo: " + metodo);
            addLog("Precisione: " + FPrecisione);
            if (LegPio.tLP == LegPio.tLegPio.monomia1)
                addLog("Legge di pioggia monomia 1 tratto a,n: " + LegPio.a.ToString("0.####") + "," + LegPio.n.ToString("0.####"));
            else if(LegPio.tLP == LegPio.tLegPio.monomia2)
                addLog("Legge di pioggia monomia 2 tratti a,n,a1,n1: " + LegPio.a.ToString("0.####") + "," + LegPio.n.ToString("0.####") + "," + LegPio.a1.ToString("0.####") + "," + LegPio.n1.ToString("0.####"));
            else if(LegPio.tLP == LegPio.tLegPio.treParams)
                addLog("Legge di pioggia a 3 parametri a,b,m: " + LegPio.a.ToString("0.####") + "," + LegPio.b.ToString("0.####") + "," + LegPio.m.ToString("0.####"));
            else if(LegPio.tLP == LegPio.tLegPio.vapi)
                addLog("Legge di pioggia modello VAPI Compartimento: " + LegPio.tV.ToString());
            addLog("Puppini: " + FFlagPuppini);
            addLog("Fantoli: " + FFlagFantoli);
            addLog("Numero di picchetti totali: " + Picchetti.Count);
            addLog("Numero di tratti totali: " + Tratti.Count);
            foreach (Tratto t in Tratti)
            {
                addLog(String.Format("Tratto {0}: ({1})-({2}) {3}", t.Nome, t.Pic1, t.Pic2, t.linkName));
            }
            addLog("*****************");

            bIsCalc = false;

            // Overflow reaches are recounted here from tipoScar, replacing any value given to
            // setScaricatori.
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

            FQmax = 0;
            nCiclo = 0;
            if (NScaricatori > 0)
                addLog("Presenza di " + NScaricatori + "scaricatori: 1°GIRO di calcolo senza scaricatori");
            FlagCalcolaConScaricatori = false;
            // Level j computes the reaches with j entries in their matrix row, so upstream reaches
            // always come first. Levels run up to the reach count, which is the longest possible
            // row.
            for (int j = 1; j <= Tratti.Count; j++) 
            {
                for (int i = 0; i < Tratti.Count; i++) 
                {
                    if (getNTrattiMonte(i) == j)
                    {
                        // With FFlagRecapito set, the first reach at this level for which
                        // isMonte(i, Recapito) is 0 ends the level; Recapito is read as a stake
                        // name here.
                        if (FFlagRecapito && !(isMonte(i,this.Recapito)>0))
                            break;

                        nCiclo++;
                        calcolaTratto(i);
                    }
                }
            }
            bIsCalc = true;

            // Before the second pass, each reach is reloaded with its sums. Reaches that discharge
            // onto a pumping-station stake and carry an overflow get Qtotscar set to their total
            // flow.
            if (bIsCalc && (NScaricatori > 0))
            {
                addLog("Controllo se ci sono tratti con scaricatore e sollevamento");
                for (int j = 1; j <= Tratti.Count; j++) 
                {
                    getDatiTratto(j); //è necessario
                    // getQsoll later subtracts overflow quantities from this Qtotscar for such
                    // reaches.
                    if (IsSollevamento(tratto.Pic2) && (tratto.tipoScar > 0))
                        tratto.Qtotscar = tratto.Q[0];// (Impossibile scaricare + sollevamento)
                }
            }

            if (NScaricatori > 0)
            {
                addLog("2° GIRO di calcolo con la presenza dei scaricatori");
                FlagCalcolaConScaricatori = true;
                for (int j = 1; j <= Tratti.Count; j++) 
                {
                    for (int i = 0; i < Tratti.Count; i++) 
                    {
                        if (getNTrattiMonte(i) == j) 
                        {
                            if (FFlagRecapito && !(isMonte(i,this.Recapito)>0))
                                break;
                            nCiclo++;
                            calcolaTratto(i);
                        }
                    }
                }
            }

            // For each station, the suction level Hmonte, the pump head Hp and the pipe losses
            // give the delivery level Hvalle. The station passes (Verif 1) when Hvalle reaches at
            // least Hvalle2 from getHvalle2. For example, Hmonte 100, Hp 12, DYd 2 and DYc 0.5
            // give Hvalle 109.5.
            double HPicTot, Hp, DYd, DYc;
            Hp = 0;
            DYd = 0;
            DYc = 0;
            for (int i = 1; i <= Sollevamenti.Count; i++) 
            {
                soll = Sollevamenti[i - 1];
                // A station on a stake missing from Picchetti makes getPicchetto return null, and
                // reading pic.z then throws.
                pic = getPicchetto(soll.Pic);
                HPicTot = FindPeloLiberoMonteSoll();

                soll.Hmonte = pic.z - HPicTot;

                DYd = 0;
                DYc = 0;
                Hp = 0;
                Hp = -getDYPompa(i);
                calcolaPerdite(ref DYd, ref DYc);

                soll.DY = DYd + DYc;
                soll.DYd = DYd;
                soll.DYc = DYc;
                soll.Hpompa = Hp;
                soll.Hvalle = soll.Hmonte + Hp - DYd - DYc;

                soll.Hvalle2 = getHvalle2(soll.Pic);
                if (soll.Hvalle >= soll.Hvalle2)
                    soll.Verif = 1;
                else
                    soll.Verif = 0;
            }
            addLog("<-Calculate()");
        }
        /// <summary>
        /// Computes reach i from the shared upstream sums. The outer loop restarts when the section
        /// is swapped for the next one in the hierarchy. The inner loop computes rain flow Q[1] by
        /// the selected method and restarts when the critical duration falls in another segment of
        /// the rainfall law. Afterwards Q[0] adds station, tank and wastewater flows, capacity is
        /// checked again against Q[0], and depth, velocity and fill ratio are stored for each
        /// nonzero flow.
        /// </summary>
        private void calcolaTratto(int i)
        {
            addLog("->calcolaTratto(" + i + ")");
            int k = 0, j;
            double u1, u2, Ql, Vinv, u, Ws, Hs;
            double oldtc = 0, oldu = 0, d = 0;
            double OldWp;

            status = 0;

            curTratto = i;
            Tratto t_i = Tratti[i];
            FTratto = t_i.Nome;
            t_i.intensita = 0;
            t_i.SumAc = 0;
            t_i.AvgPhi = 0;
            t_i.u = 0;
            t_i.sigma = 0;

            // Only indices 1 to 3 are cleared. Q[0], h[0], V[0] and Gr[0] keep their previous
            // values until the end of this method.
            for (j = 1; j < 4; j++)
                t_i.Q[j] = t_i.h[j] = t_i.V[j] = t_i.Gr[j] = 0;

            // Every reach other than an inflow reach must slope downhill; zero or negative slope
            // stops the calculation with PendZero.
            if ((t_i.Pend <= 0) && !t_i.bImmissione)
                setError(Err.PendZero.ToString());

            FSezName = t_i.Sezione;
            // Local copies of this reach's own data. The sums from getMonte cover upstream reaches
            // only, so each formula adds the reach's own terms (Am, Lm, Phim, Wpm) separately.
            double Am = t_i.Ac;
            double Pendm = t_i.Pend;
            double Lm = t_i.L;
            double Phim = t_i.Phi;
            double Wpm = t_i.Wp;
            addLog("\nTRATTO:" + t_i.Nome + " J:" + t_i.Pend.ToString("0.####") + " Ac:" + t_i.Ac.ToString() + " L:" + t_i.L.ToString("0.##") + " Phi:" + t_i.Phi.ToString("0.####") + " Wp:" + t_i.Wp.ToString("0.##"));
            getMonte(i);
            addLog("Qsoll:"+t_i.Qsoll.ToString("0.####") + " Qvasca:"+t_i.Qvasca.ToString("0.####"));

            addLog("SumAc:" + FSumAc.ToString("0.####") + " AvgPhi:" + FAvgPhi.ToString("0.####") + " SumL:" + FSumL.ToString("0.####") + " SumQsoll:" + FSumQsoll.ToString("0.####") + " SumQvasca:" + FSumQvasca.ToString("0.####"));

            // With Puppini active, the rainfall law is set up for the whole drained area, upstream
            // area plus this reach's area.
            if (FFlagPuppini)
                LegPio.setPuppini(FSumAc + Am);
            else
                LegPio.setPuppini(0);
            LegPio.setFantoli(FFlagFantoli);

            // a and n at zero duration. The method loop may switch them if the critical duration
            // lands in another segment of the law.
            t_i.a = LegPio.getCoeffA(0);
            t_i.n = LegPio.getCoeffN(0);

            while (true)
            {
                OldWp = 0;
                bool bNextSez = false;
                if (!t_i.bImmissione)
                {
                    sezidr = getSezione(FSezName);
                    if (Equals(sezidr, null))
                        setError(Err.SezioneSconosciuta.ToString());
                    else
                        t_i.Sezione = FSezName;
                    // getHTot, getQuMax at this slope and geth give the section height, its full
                    // capacity and a starting depth. Any failure inside the section code is
                    // reported as InternalSezIdr.
                    try
                    {
                        Hs = sezidr.getHTot();
                        FQSezMax = sezidr.getQuMax(t_i.Pend);
                        t_i.h[1] = sezidr.geth();
                        addLog("Sez: " + sezidr.Name + " Htot:" + Hs.ToString("0.##") + " Qmax:" + FQSezMax.ToString("0.####") + " hu:" + t_i.h[1].ToString("0.##"));
                    }
                    catch
                    {
                        setError(Err.InternalSezIdr.ToString());
                    }
                }

                k = 0;
                // TipoFognatura 2 skips rain flow entirely, and Q[1] stays at the zero set above.
                if (this.TipoFognatura != 2)
                {
                    double LegPioA = LegPio.getCoeffA(0);
                    double LegPioN = LegPio.getCoeffN(0);
                    while (true)
                    {
                        // With no drained area upstream or on the reach there is no rain flow, so
                        // the method block is skipped.
                        if (FSumAc == 0 && Am == 0) break;

                        if (metodo == (int)mc.Invaso)
                        {
                            addLog("->CASO INVASO");
                            // Vinv gathers the parts of the flow that do not depend on stored
                            // volume: the section factor from getC, n, and the area-weighted
                            // runoff coefficient times a, raised to 1/n.
                            Ws = sezidr.getC();
                            Vinv = Ws * LegPioN * Math.Pow(((FAvgPhi * FSumAc + Phim * Am) / (FSumAc + Am) * LegPioA), 1 / LegPioN);
                            t_i.sigma = sezidr.getSigma(t_i.h[1]);
                            t_i.Wo = t_i.sigma * Lm;
                            //PROVVISORIO PER LA SEZ.TRAPEZIA, PROBLEMI CON Wo=0 E SIGMA
                            if (t_i.Wo == 0)
                                t_i.Wo = 1;
                            // Fixed point on the reach's stored volume Wo. The specific volume Ql
                            // is (upstream volume + own volume + small reservoirs) divided by
                            // area·10000. It gives u = Vinv/Ql^(1/n-1), then Q[1] = u·area/1000,
                            // then a new depth, wet area and Wo. OldWp starts at 0, so the first
                            // step always runs; the loop stops once Wo changes by less than
                            // FPrecisione relative to its new value.
                            while (Math.Abs(OldWp - t_i.Wo) / t_i.Wo >= FPrecisione)
                            {
                                k++;
                                if (k > MAXITE)
                                    setError(Err.NonConverge,t_i.Nome,"Precisione max: " + ((Math.Abs(OldWp - t_i.Wo) / t_i.Wo)).ToString("0.######"));
                                OldWp = t_i.Wo;

                                Ql = (FSumWo + t_i.Wo + FSumWpAc + Wpm * Am) / ((FSumAc + Am) * 10000);
                                addLog(String.Format("FSumAc={0} Wp={1:0.##} Ac={2} w={3:0.####}", FSumAc,Wpm,Am,Ql));

                                u1 = Math.Pow(Ql, 1 / LegPioN - 1);
                                t_i.u = Vinv / u1;
                                t_i.Q[1] = t_i.u * (FSumAc + Am) / 1000;

                                addLog("c: " + Ws.ToString("0.##") + " u=" + Vinv.ToString("0.##") + "/" + u1.ToString("0.####") + ":" + t_i.u.ToString("0.##") + " Q:" + t_i.Q[1].ToString("0.##"));
                                
                                try
                                {
                                    t_i.h[1] = sezidr.gethu(t_i.Q[1], Pendm);
                                    t_i.sigma = sezidr.getSigma(t_i.h[1]);
                                }
                                catch
                                {
                                    setError(Err.InternalSezIdr.ToString());
                                }
                                t_i.Wo = t_i.sigma * Lm;

                                addLog("Abs(Wc-Wo)/Wo>=prec (" + (Math.Abs(OldWp - t_i.Wo) / t_i.Wo).ToString("0.######") + ">=" + FPrecisione.ToString() + ")");
                            }
                            // Critical duration d is computed from the root of CalcolaEps = n, the
                            // flow and the rainfall parameters. If a or n at d differ from the
                            // ones just used, the method restarts with the new values.
                            d = Math.Pow(BisezioneEps(LegPioN, 1.001, 10) * t_i.Q[1] * 3600 / (LegPioA * (FAvgPhi * FSumAc + Phim * Am) * 10000), 1 / (LegPioN - 1));
                            t_i.intensita = LegPio.getI(d);
                            if (LegPio.getCoeffA(d) != LegPioA || LegPio.getCoeffN(d) != LegPioN)
                            {
                                addLog("Cambiato tratto della legge di pioggia t:" + d.ToString("0.##"));
                                LegPioA = LegPio.getCoeffA(d);
                                LegPioN = LegPio.getCoeffN(d);
                                continue;
                            }
                            // The rain-flow capacity check applies only without overflows or in
                            // the overflow pass. If Q[1] exceeds full capacity, it is an error
                            // without a hierarchy; with a hierarchy the reach moves to the next
                            // section and the outer loop restarts.
                            if (NScaricatori == 0 || (NScaricatori > 0 && FlagCalcolaConScaricatori))
                            {
                                if (t_i.Q[1] > FQSezMax)
                                {
                                    if(checkLimitiSezione(t_i))
                                    {
                                        if (!bFlagGerarchia)
                                            setError(Err.SezInsuffQPioggia, t_i.Nome,FQSezMax.ToString("0.####") + "<" + t_i.Q[1].ToString("0.####"));
                                        else
                                        {
                                            if (this.NextSezione(i))
                                            {
                                                bNextSez = true;
                                                break;
                                            }
                                            else
                                                setError(Err.GerarchiaInsufficiente.ToString() + ": " + t_i.Q[1].ToString("0.####") + ">" + FQSezMax.ToString("0.####") + " [" + t_i.Sezione + "]");
                                        }
                                    }
                                }
                            }
                            addLog("<-CASO INVASO");
                            break;
                        }
                        else if (metodo == (int)mc.Iannelli)
                        {
                            addLog("->CASO IANNELLI");

                            // No iteration here. Stored volume Wo is Wp·A·FCotecchia·A^0.227, with
                            // A the total drained area, and the specific volume adds Wp·A to it.
                            // The exponent uses getCoeffN(d), where d is the duration from the
                            // previous step, or 0 on entry.
                            Ws = sezidr.GetC();
                            Vinv = Ws * LegPioN * Math.Pow(((FAvgPhi * FSumAc + Phim * Am) / (FSumAc + Am) * LegPioA), 1 / LegPioN);
                            t_i.Wo = Wpm * (FSumAc + Am) * FCotecchia * Math.Pow((FSumAc + Am), 0.227);
                            u2 = (t_i.Wo + Wpm * (FSumAc + Am)) / (FSumAc + Am) / 10000;
                            u1 = Math.Pow(u2, 1 / LegPio.getCoeffN(d) - 1);
                            t_i.u = Vinv / u1;
                            t_i.Q[1] = t_i.u * (FSumAc + Am) / 1000;

                            addLog("c: " + Ws.ToString("0.##") + " u=" + Vinv.ToString("0.##") + "/" + u1.ToString("0.####") + ":" + t_i.u.ToString("0.##") + " Q:" + t_i.Q[1].ToString("0.##"));

                            d = Math.Pow(BisezioneEps(LegPio.getCoeffN(d), 1.001, 10) * t_i.Q[1] * 3600 / (LegPioA * (FAvgPhi * FSumAc + Phim * Am) * 10000), 1 / (LegPioN - 1));
                            t_i.intensita = LegPio.getI(d);
                            if (LegPio.getCoeffA(d) != LegPioA || LegPio.getCoeffN(d) != LegPioN)
                            {
                                addLog("Cambiato tratto della legge di pioggia t:" + d.ToString("0.##"));
                                LegPioA = LegPio.getCoeffA(d);
                                LegPioN = LegPio.getCoeffN(d);
                                continue;
                            }
                            try
                            {
                                t_i.h[1] = sezidr.gethu(t_i.Q[1], Pendm);
                            }
                            catch
                            {
                                setError(Err.InternalSezIdr.ToString());
                            }
                            addLog("<-CASO IANNELLI");
                            break;
                        }
                        else if (metodo == (int)mc.Corrivazione)
                        {
                            addLog("->CASO CORRIVAZIONE");
                            // Travel time u along the reach starts from the full-capacity velocity
                            // FQSezMax/sigma. Each step takes tc as (upstream time + u)/60, gets
                            // the intensity, sets Q[1] to the runoff-weighted area·10000 times
                            // intensity over 3600, then updates depth and u at velocity Q[1]/sigma
                            // until u settles. For example, Lm 120 at velocity 2 gives u = 1, and
                            // with FTcMonte 29, oldtc = 0.5.
                            FTcMonte = GetTrOrTcMax(i);
                            try
                            {
                                t_i.sigma = sezidr.getSigma(t_i.h[1]);
                            }
                            catch
                            {
                                setError(Err.InternalSezIdr.ToString());
                            }
                            u = Lm / (FQSezMax / t_i.sigma) / 60;
                            while (Math.Abs(oldu - u) / u >= FPrecisione)
                            {
                                k++;
                                if (k > MAXITE)
                                    setError(Err.NonConverge.ToString());
                                oldu = u;
                                oldtc = (FTcMonte + oldu) / 60;
                                t_i.intensita = LegPio.getI(oldtc);
                                // A zero or negative intensity stops the calculation.
                                if (t_i.intensita <= 0)
                                    setError(Err.intensita.ToString());
                                t_i.Q[1] = (FSumPhiAc * 10000 + Am * 10000 * Phim) * t_i.intensita / 3600;

                                try
                                {
                                    t_i.h[1] = sezidr.gethu(t_i.Q[1], Pendm);
                                    t_i.sigma = sezidr.getSigma(t_i.h[1]);
                                }
                                catch
                                {
                                    setError(Err.InternalSezIdr.ToString());
                                }
                                u = Lm / (t_i.Q[1] / t_i.sigma) / 60;
                            }

                            if (NScaricatori == 0 || (NScaricatori > 0 && FlagCalcolaConScaricatori))
                            {
                                if (t_i.Q[1] > FQSezMax)
                                {
                                    if(checkLimitiSezione(t_i))
                                    {
                                        addLog("Qp>Qmax: " + t_i.Q[1].ToString("0.####") + ">" + FQSezMax.ToString("0.####"));
                                        if (!bFlagGerarchia)
                                        {
                                            if (!bFlagGerarchia)
                                                setError(Err.SezInsuffQPioggia, t_i.Nome,FQSezMax.ToString("0.####") + "<" + t_i.Q[1].ToString("0.####"));
                                            else
                                            {
                                                if (this.NextSezione(i))
                                                {
                                                    bNextSez = true;
                                                    break;
                                                }
                                                else
                                                    setError(Err.GerarchiaInsufficiente.ToString());
                                            }
                                        }
                                    }
                                }
                            }
                                
                            t_i.Wo = t_i.sigma * Lm;
                            t_i.u = t_i.Q[1] / ((FSumAc + Am) / 1000);
                            addLog("tu[l/s/ha]=" + t_i.u.ToString("0.####"));
                            addLog("tc[min]=TcMonte+tp=" + FTcMonte.ToString("0.####") + "+" + oldu.ToString("0.####") + "=" + (FTcMonte + oldu).ToString("0.####"));
                            addLog("tc[ore]=tc/60=" + oldtc.ToString("0.####"));
                            addLog("i(" + oldtc.ToString("0.####") + ")=" + t_i.intensita.ToString("0.####"));
                            addLog("Wo: " + t_i.Wo.ToString("0.####"));
                            addLog("Qp: " + t_i.Q[1].ToString("0.####"));
                            addLog("<-CASO CORRIVAZIONE");
                            break;
                        }
                        else if (metodo == (int)mc.InvasoK)
                        {
                            addLog("->CASO INVASOK");

                            // K is computed from the drained area A, the mean runoff coefficient
                            // phi and the length-weighted mean slope J in percent. formulaK 0 uses
                            // 4.19·A^0.3·phi^-0.45·J^-0.38 - 0.21. formulaK 1 uses
                            // 0.5·A^0.351·h^0.358·phi^-0.163·J^-0.29, where h is total length over
                            // A, at least 150. For A 10, phi 0.5 and J 1, formulaK 0 gives about
                            // 11.21.
                            double Csup = 0.0;
                            double ppendintrat = 0.0;
                            double Kdesbordes = 0.0;
                            double hhhmedio = 0.0;
                            
                            double SumAcTratto = FSumAc + Am;
                            double AvgPhi = (FAvgPhi * FSumAc + Phim * Am) / (FSumAc + Am);

                            Csup = 1 - AvgPhi;
                            // Slopes are weighted by length. For example, 100 at 0.01 and 300 at
                            // 0.02 give 0.0175, which becomes 1.75 after the factor 100.
                            ppendintrat = (FSumJL + Pendm * Lm) / (FSumL + Lm) * 100;
                            if (formulaK == 0)
                            {
                                t_i.Kinvaso = 4.19 * Math.Pow(SumAcTratto, 0.3) * Math.Pow(AvgPhi, -0.45) * Math.Pow(ppendintrat, -0.38) - 0.21;
                                Kdesbordes = 4.19 * Math.Pow(SumAcTratto, 0.3) * Math.Pow(Csup, -0.45) * Math.Pow(ppendintrat, -0.38) - 0.21;
                            }
                            else if (formulaK == 1)
                            {
                                hhhmedio = (FSumL + Lm) / SumAcTratto;
                                if (hhhmedio < 150)
                                    hhhmedio = 150;
                                t_i.Kinvaso = 0.5 * Math.Pow(SumAcTratto, 0.351) * Math.Pow(hhhmedio, 0.358) * Math.Pow(AvgPhi, -0.163) * Math.Pow(ppendintrat, -0.29);
                                Kdesbordes = 0.5 * Math.Pow(SumAcTratto, 0.351) * Math.Pow(hhhmedio, 0.358) * Math.Pow(Csup, -0.163) * Math.Pow(ppendintrat, -0.29);
                            }
                            else
                                setError(Err.Internal.ToString());

                            // K is floored at 5. Then u = 6500000/3600^n·a·(60K)^(n-1) and Q[1] =
                            // u/1000·A·phi, with a and n at zero duration.
                            if (t_i.Kinvaso < 5)
                                t_i.Kinvaso = 5;
                            t_i.u = 6500000 / Math.Pow(3600, LegPio.getCoeffN(0)) * LegPio.getCoeffA(0) * Math.Pow(t_i.Kinvaso * 60, LegPio.getCoeffN(0) - 1);
                            double uinvaso2 = 6500000 / Math.Pow(3600, LegPio.getCoeffN(0)) * LegPio.getCoeffA(0) * Math.Pow(Kdesbordes * 60, LegPio.getCoeffN(0) - 1);
                            t_i.Q[1] = t_i.u / 1000 * SumAcTratto * AvgPhi;
                            double Qp2 = uinvaso2 / 1000 * SumAcTratto;
                            d = Math.Pow(BisezioneEps(LegPio.getCoeffN(d), 1.001, 10) * t_i.Q[1] * 3600 / (LegPioA * (FAvgPhi * FSumAc + Phim * Am) * 10000), 1 / (LegPioN - 1));
                            t_i.intensita = LegPio.getI(d);
                            if (LegPio.getCoeffA(d) != LegPioA || LegPio.getCoeffN(d) != LegPioN)
                            {
                                addLog("Cambiato tratto della legge di pioggia t:" + d.ToString("0.##"));
                                LegPioA = LegPio.getCoeffA(d);
                                LegPioN = LegPio.getCoeffN(d);
                                continue;
                            }

                            try
                            {
                                t_i.h[1] = sezidr.gethu(t_i.Q[1], Pendm);
                            }
                            catch
                            {
                                setError(Err.InternalSezIdr.ToString());
                            }
                            addLog("<-CASO INVASOK");
                            break;
                        }
                        break;
                    }
                    // A section change inside the method block restarts the outer loop with the
                    // new section.
                    if (bNextSez)
                        continue;
                    // Operator precedence groups this as (method neither InvasoK nor Iannelli, and
                    // no overflows) or (overflow pass).
                    if ((metodo != (int)mc.InvasoK) && (metodo != (int)mc.Iannelli) && (NScaricatori == 0) ||
                        ((NScaricatori > 0) && FlagCalcolaConScaricatori))
                        if (t_i.Q[1] > FQSezMax)
                        {
                            if(checkLimitiSezione(t_i))
                            {
                                if (!bFlagGerarchia) 
                                    setError(Err.SezInsuffQPioggia.ToString());
                                if (bFlagGerarchia)
                                {
                                    if (this.NextSezione(i))
                                        continue;
                                    else
                                        setError(Err.GerarchiaInsufficiente.ToString());
                                }
                            }
                        }

                    // Depth, wet area, stored volume and velocity are recomputed for the final
                    // rain flow in the chosen section.
                    t_i.h[1]=sezidr.gethu(t_i.Q[1], Pendm);
                    t_i.sigma = sezidr.getSigma(t_i.h[1]);
                    t_i.Wo = t_i.sigma * Lm;
                    t_i.V[1] = t_i.Q[1] / t_i.sigma;
                }

                // Type 1 adds no wastewater. The other types add the upstream Qn·Kp sum plus this
                // reach's own Qn·Kp, and record the wastewater flows in Q[2] and Q[3].
                if (TipoFognatura == 1)
                    t_i.Q[0] = t_i.Q[1] +
                        (t_i.SumQsoll + t_i.Qsoll) +
                        (t_i.SumQvasca + t_i.Qvasca);
                else
                {
                    t_i.Q[0] = t_i.Q[1] +
                        (t_i.SumQsoll + t_i.Qsoll) +
                        (t_i.SumQvasca + t_i.Qvasca) +
                        FSumQnp + t_i.Qn * t_i.Kp;
                    t_i.Q[2] = FSumQnp + t_i.Qn * t_i.Kp;
                    t_i.Q[3] = FSumQn + t_i.Qn;
                }


                // Same grouping as the rain-flow check, now applied to the total flow Q[0] against
                // full capacity.
                if ((metodo != (int)mc.InvasoK) && (metodo != (int)mc.Iannelli) && NScaricatori == 0 ||
                    NScaricatori > 0 && FlagCalcolaConScaricatori)
                    if (t_i.Q[0] > FQSezMax)
                    {
                        if (checkLimitiSezione(t_i))
                        {
                            if (!this.bFlagGerarchia)
                                this.setError((Err.SezInsuffQmax), t_i.Nome,FQSezMax.ToString("0.####") + "<" + t_i.Q[0].ToString("0.####"));
                            if (this.bFlagGerarchia)
                                if (this.NextSezione(i))
                                    continue;
                                else
                                    this.setError(Err.GerarchiaInsufficiente.ToString());
                        }
                    }
                break;
            }

            // tc takes oldtc, which only the Corrivazione branch sets (in hours), and metodo 1
            // turns it into minutes with the factor 60. Inflow reaches keep the tc they were
            // given.
            if (!t_i.bImmissione)
                t_i.tc = oldtc;
            t_i.Sezione = sezidr.Name;
            if (!t_i.bImmissione && (metodo == 1))
                t_i.tc *= 60;
            status |= (int)(TipoStatus.Calc);

            if (t_i.Q[0] > FQmax)
                    FQmax = t_i.Q[0];

            // These stored sums let getQtotscarTratto, getAvgPhiTratto and getWoTratto rebuild
            // totals later. SumAc, SumWo and AvgPhi hold upstream values only, without this reach.
            t_i.SumQn = FSumQn + t_i.Qn;
            t_i.SumQnp = FSumQnp + t_i.Qn * t_i.Kp;
            t_i.Triemp = d * 60;
            t_i.SumWo=FSumWo;
            t_i.SumAc = FSumAc;
            t_i.AvgPhi = FAvgPhi;
            FIntensita = t_i.intensita;
            // Computes depth, velocity and fill ratio (depth over section height) for each of the
            // four flows. A zero flow keeps the values already stored at that index.
            for (int z = 0; z < 4; z++)
            {
                if (t_i.Q[z] != 0)
                {
                    t_i.h[z] = sezidr.gethu(t_i.Q[z], t_i.Pend);
                    t_i.V[z] = t_i.Q[z] / sezidr.getSigma(t_i.h[z]);
                    t_i.Gr[z] = t_i.h[z] / sezidr.getHTot();
                }
            }
            addLog("<-calcolaTratto(" + i + ")");
        }
        /// <summary>
        /// Also remembers the matched station in sollSel.
        /// </summary>
        private bool IsSollevamento(String Pic)
        {
            for (int i = 1; i <= Sollevamenti.Count; i++) 
            {
                Sollevamento s = Sollevamenti[i - 1];
                if (s.Pic == Pic) 
                {
                    sollSel = s;
                    return true;
                }
            }
            return false;
        }
        private bool IsVascaLaminazione(String Pic)
        {
            for (int i = 1; i <= Vasche.Count; i++)
            {
                VascaLaminazione v = Vasche[i - 1];
                if (v.Pic == Pic)
                {
                    vascaSel = v;
                    return true;
                }
            }
            return false;
        }
        private Picchetto getPicchetto(String s)
        {
            foreach (Picchetto p in Picchetti)
                if (p.Nome.Equals(s))
                    return p;
            return null;
        }
        /// <summary>
        /// Returns the first section whose Name equals SezName, or null. calcolaTratto raises
        /// SezioneSconosciuta when the result is null.
        /// </summary>
        public sezIdr getSezione(String SezName)
        {
            foreach (sezIdr sez in Sezioni)
                if (sez.Name.Equals(SezName))
                    return sez;
            return null;
        }
        /// <summary>
        /// i is one-based, and an out-of-range value raises Internal. Copies the reach into scalar
        /// fields. Before the first pass ends, it zeros the reach's results and some sums, then
        /// returns. After that, it reruns getMonte, rebuilds the four flows, depths, velocities and
        /// fill ratios from the stored rain flow, and adds the reach's own area, point flow, volume
        /// and runoff to the sums.
        /// </summary>
        private void getDatiTratto(int i)
        {
            if ((i < 1) || (i > Tratti.Count))
                setError(Err.Internal.ToString());
            curTratto = i;
            tratto = Tratti[i - 1];
            FTratto = tratto.Nome;
            FPic1 = tratto.Pic1;
            FPic2 = tratto.Pic2;
            FSezName = tratto.Sezione;
            L = tratto.L;
            Pend = tratto.Pend;
            Ac = tratto.Ac;
            Phi = tratto.Phi;
            Wp = tratto.Wp;
            Tr = tratto.tr;
            Kp = tratto.Kp;
            Qn = tratto.Qn;
            QpI = tratto.QpI;
            Qsoll = tratto.Qsoll;
            Qvasca = tratto.Qvasca;
            tipoScar = tratto.tipoScar;
            if (!bIsCalc) 
            {
                tratto.Q[0] = tratto.Q[1] = tratto.Q[2] = tratto.Q[3] = 0;
                tratto.h[0] = tratto.h[1] = tratto.h[2] = tratto.h[3] = 0;
                tratto.V[0] = tratto.V[1] = tratto.V[2] = tratto.V[3] = 0;
                tratto.Gr[0] = tratto.Gr[1] = tratto.Gr[2] = tratto.Gr[3] = 0;
                FSumAc = FU = FTcMonte = FSumWo = FAvgPhi = FSumQpI = 0;
                FSumQsoll = 0;
                FSumQvasca = 0;
                return;
            }
            getMonte(i - 1);//sommatorie 
            sezidr = getSezione(tratto.Sezione);

            if (TipoFognatura == 1)
                tratto.Q[0] = tratto.Q[1] + tratto.SumQsoll + tratto.Qsoll + tratto.SumQvasca + tratto.Qvasca;
            else
                tratto.Q[0] = tratto.Q[1]
                            + tratto.SumQsoll + tratto.Qsoll + tratto.SumQvasca + tratto.Qvasca
                            + FSumQnp + tratto.Qn * tratto.Kp;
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
            tratto.Gr[0] = tratto.h[0] / sezidr.getHTot();
            tratto.Gr[1] = tratto.h[1] / sezidr.getHTot();
            tratto.Gr[2] = tratto.h[2] / sezidr.getHTot();
            tratto.Gr[3] = tratto.h[3] / sezidr.getHTot();
            FSumAc += tratto.Ac;
            FSumQpI += tratto.QpI;
            // FU is the specific flow Q[1]·1000/FSumAc. The tiny tolerance keeps a zero area from
            // being used as a divisor.
            if (Math.Abs(FSumAc) > 0.00000000001)
                FU = tratto.Q[1] * 1000 / FSumAc;
            else
                FU = 0;
            FTcMonte = tratto.tc;
            FSumWo += sezidr.getSigma(tratto.h[1]) * tratto.L;
            if (Math.Abs(FSumAc) > 0.00000000001)
                FAvgPhi = (FSumPhiAc + tratto.Ac * tratto.Phi) / FSumAc;
            else
                FAvgPhi = 0;
        }
        public Tratto getTratto(String Nome)
        {
            foreach (Tratto t in Tratti)
                if (t.Nome.Equals(Nome))
                    return t;
            return null;
        }
        public Tratto[] getTrattiEntranti(String NomePic)
        {
            List<Tratto> l = new List<Tratto>();
            foreach (Tratto t in Tratti)
                if (t.Pic2.Equals(NomePic))
                    l.Add(t);
            return l.ToArray();
        }
        public Tratto[] getTrattiUscenti(String NomePic)
        {
            List<Tratto> l = new List<Tratto>();
            foreach (Tratto t in Tratti)
                if (t.Pic1.Equals(NomePic))
                    l.Add(t);
            return l.ToArray();
        }
        /// <summary>
        /// Returns total flow plus Qmonte, the same sum that report writes.
        /// </summary>
        public double getQTratto(String Nome)
        {
            Tratto t = getTratto(Nome);
            if (t != null)
                return t.Q[0] + t.Qmonte;
            return 0;
        }
        public int getTrattiCount()
        {
            return Tratti.Count;
        }
        /// <summary>
        /// Every index-based getter below takes a one-based index and reads Tratti[index - 1].
        /// </summary>
        public double getQnTratto(int index)
        {
            return Tratti[index - 1].Qn;
        }
        public double gethnTratto(int index)
        {
            return Tratti[index - 1].h[3];
        }
        public double getGrnTratto(int index)
        {
            return Tratti[index - 1].Gr[3];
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
        /// <summary>
        /// Takes a one-based reach index and returns the vertices linked to that reach's name, in
        /// the order they were added.
        /// </summary>
        public point3D[] getVerticiTratto(int i)
        {
            List<point3D> l = new List<point3D>();
            foreach (Vertice v in vertici)
                if (v.link.Equals(Tratti[i-1].Nome))
                    l.Add(v.pt);
            return l.ToArray();
        }
        public double getSumQnTratto(int index)
        {
            return Tratti[index - 1].SumQn;
        }
        public String getSezTratto(int index)
        {
            return Tratti[index - 1].Sezione;
        }
        public String getNomeSezioneTratto(int index)
        {
            return Tratti[index - 1].Sezione;
        }
        public double getSumQnpTratto(int index)
        {
            return Tratti[index - 1].SumQnp;
        }
        public double getQpTratto(int index)
        {
            return Tratti[index - 1].Q[1];
        }
        public double getQtotTratto(int index)
        {
            return Tratti[index - 1].Q[0];
        }
        public double getKinvasoTratto(int index)
        {
            return Tratti[index - 1].Kinvaso;
        }
        public double getVminTratto(int index)
        {
            return 0;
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
        /// For Corrivazione (metodo 1) this returns tc in minutes; the other methods return Triemp,
        /// which is d·60.
        /// </summary>
        public double getDurataCriticaTratto(int index)
        {
            if (metodo == 1)
                return Tratti[index - 1].tc;
            else
                return Tratti[index - 1].Triemp;
        }
        /// <summary>
        /// Returns the stored intensity multiplied by 1000.
        /// </summary>
        public double getIntensitàTratto(int index)
        {
            return Tratti[index - 1].intensita * 1000;
        }
        /// <summary>
        /// SumAc holds only the upstream area, so the reach's own area is added.
        /// </summary>
        public double getSumAcTratto(int index)
        {
            return Tratti[index - 1].SumAc + Tratti[index - 1].Ac;
        }
        public double getZiniTratto(int index)
        {
            return Tratti[index - 1].zini;
        }
        public String getScaricatoreTratto(int index)
        {
            return Tratti[index - 1].Scaricatore;
        }
        /// <summary>
        /// Returns the flow removed by this reach's overflow, from its stored data. Type 3 uses
        /// this reach's own Qn, whereas getMonte uses SumQn. Types outside 1 to 4 give 0.
        /// </summary>
        public double getQtotscarTratto(int index)
        {
            Tratto t = Tratti[index - 1];
            if (t.tipoScar == 1)
                return t.QuantitaScar;
            else
                if (t.tipoScar == 2)
                    return t.QuantitaScar * t.Q[1] / 100;
                else
                    if (t.tipoScar == 3)
                        return t.QuantitaScar * t.Qn;
                    else
                        if (t.tipoScar == 4)
                            return t.Q[1] - t.QuantitaScar * t.Qn;
            return 0;
        }
        /// <summary>
        /// Area-weighted mean of the upstream and own runoff coefficients. With both areas zero the
        /// double division gives NaN.
        /// </summary>
        public double getAvgPhiTratto(int index)
        {
            Tratto t = Tratti[index - 1];
            return (t.AvgPhi * t.SumAc + t.Phi * t.Ac) / (t.SumAc + t.Ac);
        }
        /// <summary>
        /// Total stored volume: upstream SumWo plus this reach's Wo.
        /// </summary>
        public double getWoTratto(int index)
        {
            Tratto t = Tratti[index - 1];
            return (t.SumWo + t.Wo);
        }


        public void Save(String filename)
        {
        }
        /// <summary>
        /// Overwrites filename with one line per reach: name, both stakes, Q[0], Qmonte and their
        /// sum, separated by ';' and written with two decimals in the current culture's number
        /// format.
        /// </summary>
        public void report(String filename, int mode)
        {
            StreamWriter w = new StreamWriter(filename);
            foreach (Tratto t in Tratti)
            {
                w.WriteLine(t.Nome + ";" + t.Pic1 + ";" + t.Pic2 + ";" + t.Q[0].ToString("0.00") + ";" + t.Qmonte.ToString("0.00") + ";" + (t.Q[0]+t.Qmonte).ToString("0.00"));
            }
            w.Close();
        }
    }
}
