/*
 * Models a network of segments (Tratti) that run between named nodes (Picchetti), and for each
 * segment sums the flow Q of every segment upstream of it. Nodes, segments, sections and vertices
 * are registered through the Add methods. Calculate then builds an n-by-n upstream matrix by
 * walking downstream from every headwater segment. It rejects networks where two segments leave
 * the same node, and it stores each upstream sum in Qmonte. Later queries such as findRecapito,
 * getRiepilogoPicchetto and isMonte read that matrix or those sums, so Calculate must run after
 * the last segment is added. Errors are logged and then raised as exceptions through setError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace selbeZa
{
    //Studio scarichi in pressione
    public class ImpScar
    {
        public int formulaQ;
        bool FFlagPuppini;
        bool FFlagFantoli;
        bool FFlagGerarchia;
        bool FFlagDebug;
        bool FFlagRecapito;
        bool FFlagControllo;
        bool FFlagLReali;
        bool FShowResult;
        bool FlagCalcolaConScaricatori;
        int status;
        /// <summary>
        /// Iteration cap for BisezioneEps. Its loop runs from 0 to MAXITE inclusive, so it makes up
        /// to 201 passes.
        /// </summary>
        private const int MAXITE = 200;
        public int metodo;
        public bool bIsCalc;
        double Qmax;
        int nCiclo;
        /// <summary>
        /// Segments in insertion order. Every int index used by the matrix and calculation methods
        /// is a 0-based position in this list, while the public get...Tratto(int) accessors take
        /// 1-based positions.
        /// </summary>
        public List<Tratto> Tratti;
        public List<Picchetto> Picchetti;
        public List<Sollevamento> Sollevamenti;
        public List<sezIdr> Sezioni;
        string Recapito = "";
        /// <summary>
        /// Row-major n*n matrix built by makeMatrix. Entry [c*n+i] is 1 when segment i lies
        /// upstream of segment c or i equals c, and 0 otherwise.
        /// </summary>
        byte[] Incidenza;
        /// <summary>
        /// Scratch buffer that holds the indices of one downstream walk during makeMatrix,
        /// headwater first.
        /// </summary>
        int[] Percorsi;
        int NScaricatori;
        Tratto tratto;
        double FQmax;
        /// <summary>
        /// Set as a side effect by isSollevamento: soll ends at the last entry examined and sollSel
        /// at the match.
        /// </summary>
        Sollevamento soll;
        Sollevamento sollSel;
        Picchetto pic;
        bool bRicalcolaPerSoll;
        /// <summary>
        /// Shared accumulators cleared by getMonte. It fills only FSumL, FSumQp and FSumAc, and
        /// getRiepilogoPicchetto reads them right after each call.
        /// </summary>
        double FAvgPhi;
        double FSumWo;
        double FSumAc;
        double FSumWpAc;
        double FSumPhiAc;
        double FTcMonte;
        double FU;
        double FSumQp;
        double FSumL;
        double FSumQpI;
        double FSumQn;
        double FSumQnp;
        double FSumKpQn;
        double FCotecchia;
        double FVmin;
        double FVmax;
        double FGrmin;
        double FGrmax;
        double FQSezMax;
        double FSumJAc;
        double FSumJL;
        string FMetodo;
        string FTratto;
        string FSezName;
        string FRecapito;
        string FPic;
        string FPic1;
        string FPic2;
        int[] trattiScar = new int[100];
        double[] trattiScarPerc = new double[100];
        int curTratto;
        double L;
        double Pend;
        double Ac;
        double Phi;
        double Wp;
        double Tr;
        double Kp;
        double Qn;
        double B;
        double H;
        double PendFondo;
        double Scarpa;
        double Scarpa2;
        double Fondello;
        double Banc;
        double HSav;
        double D;
        double S1;
        double S2;
        double Qi;
        double hi;
        double Vi;
        double Gri;
        double Perc;
        int tipoScar;
        double Qpioggia;
        double Qscaricata;
        sezIdr sezidr;
        sezIdr sezSel;

        /// <summary>
        /// Pump curve filled by getDatiPompa. QPompa[k] pairs with HPompa[k], with room for 50
        /// pairs.
        /// </summary>
        double[] QPompa = new double[50];
        double[] HPompa = new double[50];
        /// <summary>
        /// Holds the token count of the last parsed curve, which is twice the number of Q/H pairs.
        /// </summary>
        int NPuntiPompa;
        int IndexCurvaPompa;
        double FPrecisione = 0.01;
        double FIntensita;
        /// <summary>
        /// Messages collected by addLog only while bLogActive is true; saveLog writes them one per
        /// line.
        /// </summary>
        public List<string> log;
        /// <summary>
        /// init replaces this value with its argument, so the parameterless constructor leaves
        /// logging off.
        /// </summary>
        public bool bLogActive = true;
        /// <summary>
        /// addLog(msg, flag) indexes this array with flag - 1. With one element, only flag 1
        /// addresses an entry.
        /// </summary>
        public bool[] logFlags = { true };
        /// <summary>
        /// Error codes. From InternalSezIdr onward the values start at 100 and count up by one.
        /// </summary>
        public enum Err { None, Internal, FileOpen, FileCreate, OutOfMemory, Demo, InternalSezIdr = 100, GerInsuff, SezInsuffQPioggia, SezInsuffQmax, UnknownSezione, BiforcateStructure, CircularStructure, NonConverge, DataRecap, PendZero, Qmax, Vmax, Vmin, Grmax, Grmin, IannelliWpZero, UnknownMethod, PioggiaA, PioggiaN, Cotecchia, FlagPuppini, FlagFantoli, FlagGerarchia, Velocita, GradoRiempimento, xPic, Err_yPic, Err_zPic, UnknownPic, LenTratto, PendTratto, AreaColanteTratto, PhiTratto, PiccoliInvasiTratto, TempoRuscellTratto, CoeffPuntaTratto, QnTratto, Err_AngoloDirezioneTratto, MaxSezioni, AltezzaCaratt, Formula, ScabrezzaGS, ScabrezzaCB_CK, ScabrezzaMS, Base, PendFondo, Scarpa, TipoFondello, RaggioFondello, PicDuplicate, TrattoDuplicate, SezDuplicate, DeletePicLinked, MaxPicchettiSmall, MaxPicchettiMedium, MaxPicchettiLarge, UserBreak, DuplicateSezGer, GerSezNotFound, GerSezNotFound2, DeleteSezioneLinked, DeleteScaricatoreLinked, EntryIannelli, EntryCotecchia, EntryFlagGerarchia, EntryFlagControllo, EntryFlagLunghezze, LimitsParameter, Scaricatori, LimitsFree, intensita, SollDuplicate, DeletePicLinkedSoll, SollsuPicDuplicate, SollsuPicCapofogna, FileNoVersioneSupportata, NoSollConScar, NoScarConSoll, DuplicateNomeSupCategoria, NoDeleteSupCategoria, DuplicateNomeCategoria, NoDeleteCategoria, DuplicateNomeSubCategoria, NoDeleteSubCategoria, DuplicateNomeProfilo, NoTrattiFiltroGruppi, DeleteProfiloLinked, DuplicateNomeTipoPozzetto, NoDeleteTipoPozzetto, UnknownPozzetto };
        /// <summary>
        /// Details of the last error, written by the setError overloads before they throw.
        /// </summary>
        public errInfo err;
        public List<Vertice> vertici;
        enum TipoStatus { Calc, Vmin, Vmax, Grmin, Grmax, Scar, Imms };
        /// <summary>
        /// Error record holding a code, a message and the name of the object involved; these
        /// default to None and empty strings.
        /// </summary>
        public class errInfo
        {
            public Err errno;
            public string msg = "";
            public string objName = "";
        }
        //Picchetto
        public class Picchetto
        {
            /// <summary>
            /// Nome del picchetto
            /// </summary>
            public string Nome;
            /// <summary>
            /// Plan coordinates. findPicchetto and AddNodo match nodes on x and y only, within
            /// 0.01.
            /// </summary>
            public double x;
            public double y;
            public double z;
            public double zfp;
            public double hp;

            public Picchetto(string Nome, double x, double y, double z)
            {
                this.Nome = Nome;
                this.x = x;
                this.y = y;
                this.z = z;
            }
        }
        /// <summary>
        /// Segment from node Pic1 to node Pic2. Q is its own flow, and Qmonte, set by Calculate, is
        /// the sum of Q over all segments upstream of it. The network methods link segments only by
        /// comparing these node names.
        /// </summary>
        public class Tratto
        {
            public string Nome;
            public string Pic1;
            public string Pic2;
            public double Pend;
            public string Sezione;
            public double L;
            public double Qmonte;
            public string Scaricatore = "";
            /// <summary>
            /// Selects how getQtotscarTratto reads QuantitaScar: 1 as the amount itself, 2 as a
            /// percentage of Q, 3 as a multiple of Qn.
            /// </summary>
            public int tipoScar;
            public double Qtotscar;
            public double Ac;
            public double Phi;
            public double Wp;
            public double tr;
            public double Kp;
            public double Qn;
            public double tc;
            public double Kinvaso;
            public double QuantitaScar;
            public double SumQn;
            public double SumQnp;
            public double hScavo;
            public double hScavo2;
            public int flagLegPio;
            public double Triemp;
            public double intensita;
            public double a;
            public double n;
            public double SumWo;
            public double SumAc;
            public double AvgPhi;
            public double Wo;
            public double u;
            public double sigma;
            public double Q;
            public double zini;
            public double zend;

            /// <summary>
            /// Sets u to 0 explicitly; every other numeric field keeps its default 0 until
            /// assigned.
            /// </summary>
            public Tratto(string Nome, string Pic1, string Pic2, double L, double Q, double Ac)
            {
                this.Nome = Nome;
                this.Pic1 = Pic1;
                this.Pic2 = Pic2;
                this.L = L;
                this.Q = Q;
                this.u = 0.0;
                this.Ac = Ac;
            }
        }

        /// <summary>
        /// Point attached to a segment by name. getVerticiTratto gathers these points in insertion
        /// order.
        /// </summary>
        public class Vertice
        {
            public string link;
            public point3D pt;

            public Vertice(string link, point3D pt)
            {
                this.link = link;
                this.pt = pt;
            }
        }
        //Sollevamenti
        public class Sollevamento
        {
            public string Nome;
            public string Pic;
            public string Curva;
            public double L;
            public double D;
            public double eps;
            public double k;
            public int bVisCondotta;
            public double Hmonte;
            public double Hvalle;
            public double Hpompa;
            public double DYd;
            public double DYc;
            public double DY;
            public double Hvalle2;
            public double Zvalle;
            public int Verif;
            public double Qsoll;
            public double zfpCond;
            public double pendCond;
            private Sollevamento(string Nome, string Pic, double L, double D, double eps, double k)
            {
                this.Nome = Nome;
                this.Pic = Pic;
                this.L = L;
                this.D = D;
                this.eps = eps;
                this.k = k;
            }
        }

        private bool NextSezione(int i)
        {
            return false;
        }

        private int FindFirstSezione(int c)
        {
            return 0;
        }

        /// <summary>
        /// Returns the larger of the segment's own tr and the greatest tc among segments ending at
        /// its Pic1. With no such segment, the start value 0 competes with tr. Example: incoming tc
        /// values 12 and 15 with tr 10 give 15.
        /// </summary>
        private double GetTrOrTcMax(int c)
        {
            double qut = 0;
            for (int i = 0; i < Tratti.Count; i++)
            {
                if (Tratti[i].Pic2.Equals(Tratti[c].Pic1))
                {
                    if (Tratti[i].tc > qut) qut = Tratti[i].tc;
                }
            }
            
            if (qut>Tratti[c].tr)
                return qut;
            else
                return Tratti[c].tr;
        }

        private bool GerGetSezione(int index, ref string SezName)
        {
            return false;
        }

        /// <summary>
        /// Evaluates 1 + (x-1)·ln((x-1)/x). A ratio of zero or below, as for 0 &lt; x &lt;= 1, goes
        /// to setError, which throws. Example: x = 2 gives 1 + ln(0.5) ≈ 0.307.
        /// </summary>
        private double CalcolaEps(double x)
        {
            if (((x - 1) / x) <= 0) setError(Err.Internal);

            return 1 + (x - 1) * Math.Log((x - 1) / x);
        }

        /// <summary>
        /// Solves CalcolaEps(x) = n by bisection on [x1, x2]. If the residual n - CalcolaEps has
        /// the same sign at both ends, or is zero at either end, the product is not negative and it
        /// returns 0 without iterating. Otherwise it returns the midpoint of the final bracket.
        /// </summary>
        private double BisezioneEps(double n, double x1, double x2)
        {
            int i;
            int MaxIte = MAXITE;
            double EpsX1, ep = 0.001, EpsX2;

            EpsX1 = n - CalcolaEps(x1);
            EpsX2 = n - CalcolaEps(x2);

            if ((EpsX1 * EpsX2) < 0)
            {
                var a = x1;
                var b = x2;
                var m = (a + b) / 2;
                for (i = 0; i <= MaxIte; i++)
                {
                    var ea = n - CalcolaEps(a);
                    EpsX2 = n - CalcolaEps(m);

                    // This product is negative when the root lies between a and m, and positive
                    // when it lies between m and b.
                    var ec = ea * EpsX2; //la f calcolata negli estremi

                    if (ec == 0) break;

                    if (ec < 0)
                        b = m; //mi sposto a sinistra
                    else if (ec > 0)
                        a = m; //mi sposto a destra

                    // The loop stops when the midpoint moves by less than 0.001 percent of its
                    // value, that is a relative change below 1e-5. It also stops when the midpoint
                    // lands exactly on 0, which the short-circuit keeps out of the division.
                    var e2 = (a + b) / 2; //nuovo punto medio
                    //Ho raggiunto la prec voluta?
                    if (e2 == 0 || Math.Abs((e2 - m) / e2) * 100 < ep)
                        break;
                    m = e2;
                }
                return (a + b) / 2;
            } //od if
            return 0;
        }
        /// <summary>
        /// Uses reference 1000, base 5 and exponent 1/6. Below 1000 the result is 5; above it the
        /// result falls with the sixth root. Example: ab = 64000 gives 5 / 64^(1/6) = 2.5.
        /// </summary>
        public static double getCp(double ab)
        {
            return getCp(1000, 5, 1 / 6.0, ab);
        }
        /// <summary>
        /// Same reference and exponent with base 0.2, but this value grows: ab = 64000 gives 0.2 *
        /// 2 = 0.4.
        /// </summary>
        public static double getCm(double ab)
        {
            return getCm(1000, 0.2, 1 / 6.0, ab);
        }
        /// <summary>
        /// Returns Cpo for ab &lt; abo, and otherwise Cpo divided by (ab/abo)^exp. The two branches
        /// meet at ab = abo, where the power equals 1.
        /// </summary>
        public static double getCp(double abo, double Cpo, double exp, double ab)
        {
            if (ab < abo)
                return Cpo;
            return Cpo / Math.Pow(ab / abo, exp);
        }
        /// <summary>
        /// Mirror of the getCp power law: the result is multiplied by (ab/abo)^exp instead of
        /// divided by it.
        /// </summary>
        public static double getCm(double abo, double Cmo, double exp, double ab)
        {
            if (ab < abo)
                return Cmo;

            return Cmo * Math.Pow(ab / abo, exp);
        }
        //********* Costruttore *********
        public ImpScar()
        {
            init(false);
        }
        public ImpScar(bool bLog)
        {
            init(bLog);
        }
        /// <summary>
        /// Replaces every collection and errInfo with new empty ones, so calling init on a used
        /// instance discards all nodes, segments, sections, lifts, vertices and log lines. The
        /// matrix and bIsCalc are left as they were.
        /// </summary>
        public void init(bool bLog)
        {
            Picchetti = new List<Picchetto>();
            Tratti = new List<Tratto>();
            Sollevamenti = new List<Sollevamento>();
            Sezioni = new List<sezIdr>();
            log = new List<string>();
            bLogActive = bLog;
            err = new errInfo();
            vertici = new List<Vertice>();
        }
        /// <summary>
        /// Passes the enum name on as the message. The string overload then sets err.errno to
        /// Err.None before logging and throwing.
        /// </summary>
        void setError(Err errno)
        {
            err.errno = errno;
            setError(errno.ToString());
        }
        /// <summary>
        /// Logs the message with an ERRORE prefix and always throws a NotImplementedException
        /// carrying it, so no caller of setError continues past the call.
        /// </summary>
        public void setError(string msg)
        {
            err.errno = Err.None;
            err.msg = msg;
            addLog("ERRORE: " + msg);
            throw new NotImplementedException(msg);
        }
        /// <summary>
        /// Like the string overload, but it also records the given code and object name.
        /// </summary>
        public void setError(Err errno, string objName, string msg)
        {
            err.errno = errno;
            err.objName = objName;
            err.msg = msg;
            addLog("ERRORE: " + msg);
            throw new NotImplementedException(msg);
        }
        void addLog(string msg)
        {
            if (bLogActive)
                log.Add(msg);
        }
        /// <summary>
        /// The flag is 1-based. logFlags is read only while logging is on, because the &amp;&amp;
        /// short-circuits.
        /// </summary>
        void addLog(string msg, int flag)
        {
            if (bLogActive && logFlags[flag - 1])
                log.Add(msg);
        }
        /// <summary>
        /// Writes nothing, not even an empty file, while logging is off.
        /// </summary>
        public void saveLog(string filename)
        {
            if (bLogActive)
                File.WriteAllLines(filename, log.ToArray());
        }
        public void setPuppini(bool flag)
        {
            FFlagPuppini = flag;
        }
        public void setFantoli(bool flag)
        {
            FFlagFantoli = flag;
        }

        //******** Gestione Matrice di Incidenza ********
        void initMatrix()
        {
            int i;
            int n = Tratti.Count;
            // Sized from the current segment count. getMatrix and setMatrix index with
            // Tratti.Count at call time, so segments must not be added between this allocation and
            // the matrix reads.
            Incidenza = new byte[n * n];
            Percorsi = new int[n];
            for (i = 0; i < n; i++)
                Percorsi[i] = 0;

            for (i = 0; i < n * n; i++)
                Incidenza[i] = 0;
        }
        /// <summary>
        /// Builds the upstream relation. From each headwater segment (one that no segment ends
        /// into), it follows the segment starting at each successive Pic2 and marks every earlier
        /// segment on the path as upstream of every later one. Example: chain A(P1-P2), B(P2-P3),
        /// C(P3-P4) gives path A,B,C, with row B holding {A,B} and row C holding {A,B,C}.
        /// </summary>
        void makeMatrix()
        {
            addLog("->makeMatrix()");
            int i, j, c, k, l;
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
                // Rows are cleared only for headwater segments. Rows further down keep marks from
                // earlier walks, so when two branches join, the shared segment's row collects
                // both.
                if (isTerminale(i, 1))
                {
                    for (j = 0; j < n; j++)
                        setMatrix(i, j, 0);
                    setMatrix(i, i, 1);
                    var p = Tratti[i].Pic2;
                    k = 0;
                    c = 0;
                    Percorsi[k] = i;
                    while (c != -1)
                    {
                        c = findTratto(p, 1); //cerca valle per pic+
                        if (c == -1)
                            break;
                        k++;
                        // A walk with more steps than there are segments goes to setError, which
                        // throws.
                        if (k > n)
                            setError(Err.Internal.ToString());
                        Percorsi[k] = c;
                        p = Tratti[c].Pic2; //Nuovo pic+
                    }
                    if (k != -1)
                    {
                        // For every ordered pair on the path, the downstream row gets a 1 in the
                        // upstream column and the reverse entry is set to 0.
                        for (j = 0; j <= k; j++)
                        {
                            for (l = j + 1; l <= k; l++)
                            {
                                setMatrix(Percorsi[j], Percorsi[l], 0);
                                setMatrix(Percorsi[l], Percorsi[j], 1);
                            }
                        }
                    }
                }
            }
            addLog("<-makeMatrix()");
        }
        /// <summary>
        /// Raises BiforcateStructure when any node is the Pic1 of more than one segment. The walk
        /// in makeMatrix follows only the first segment that starts at a node.
        /// </summary>
        void check()
        {
            int i;
            int n = Tratti.Count;

            for (i = 1; i <= n; i++)
            {
                if (NVolteTrattoMonte(Tratti[i - 1].Pic1) > 1)
                {
                    setError(Err.BiforcateStructure.ToString());
                }
            }
        }
        public void setPrecisione(double prec)
        {
            FPrecisione = prec;
        }
        /// <summary>
        /// Returns 1 when the node starts segment c or is resolved to a segment whose row-c entry
        /// is set, meaning c itself or one of its upstream segments. The node resolves to the first
        /// segment starting there, or failing that the first ending there. Example with chain
        /// A,B,C: P2 resolves to B, so P2 is upstream of C but not of A. A node on no segment gives
        /// 0.
        /// </summary>
        int isMonte(int c, string NomePicchetto)
        {
            int i = findTratto(NomePicchetto, 1);
            if (i == -1)
                i = findTratto(NomePicchetto, 2);

            if (i == -1) return 0;
            
            if (c == i && Tratti[c].Pic1 == NomePicchetto)
                return 1;

            if (getMatrix(c, i) > 0)
                return 1;
            return 0;
        }
        /// <summary>
        /// Counts segments whose Pic1 equals s; check uses a count above 1 to detect a split.
        /// </summary>
        int NVolteTrattoMonte(string s)
        {
            int n = Tratti.Count;
            int k = 0;

            for (int i = 1; i <= n; i++)
            {
                if (Tratti[i - 1].Pic1 == s)
                    k++;
            }
            return k;
        }
        /// <summary>
        /// pos 1 asks whether no segment ends at this segment's Pic1, which marks a headwater. Any
        /// other pos asks whether no segment starts at its Pic2, which marks an outlet.
        /// </summary>
        bool isTerminale(int t, int pos)
        {
            int i;
            if (pos == 1)
                i = findTratto(Tratti[t].Pic1, 2);
            else
                i = findTratto(Tratti[t].Pic2, 1);
            if (i == -1) return true;
            return false;
        }
        /// <summary>
        /// Returns the first index in list order whose Pic1 (pic 1) or Pic2 (pic 2) equals s, or
        /// -1. Any other pic value always yields -1.
        /// </summary>
        int findTratto(string s, int pic)
        {
            int n = Tratti.Count;

            for (int i = 0; i < n; i++)
            {
                var t = Tratti[i];
                if (pic == 1 && t.Pic1 == s) return i;
                else if (pic == 2 && t.Pic2 == s) return i;
            }
            return -1;
        }
        /// <summary>
        /// Returns the 0-based index of the first segment with this name, or -1. AddTrattoQ does
        /// not keep names unique.
        /// </summary>
        int findTratto(string NomeTratto)
        {
            for (int i = 1; i <= Tratti.Count; i++)
            {
                if (Tratti[i - 1].Nome.Equals(NomeTratto))
                    return i - 1;
            }
            return -1;
        }
        int getMatrix(int i, int j)
        {
            return Incidenza[i * Tratti.Count + j];
        }
        void setMatrix(int i, int j, int v)
        {
            // The cast keeps only the low byte of v; callers pass 0 or 1.
            Incidenza[i * Tratti.Count + j] = (byte)v;
        }
        /// <summary>
        /// Counts the set entries in row c, including the diagonal. A headwater gives 1, and the
        /// last segment of chain A,B,C gives 3.
        /// </summary>
        int getNTrattiMonte(int c)
        {
            int i, k = 0;

            for (i = 0; i < Tratti.Count; i++)
            {
                if (getMatrix(c, i) > 0)
                    k++;
            }
            return k;
        }
        //Sollevamenti
        bool isSollevamento(string Pic)
        {
            // Returns on the first lift placed at this node, so for repeated nodes the earliest
            // lift in the list wins.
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
        Picchetto getPicchetto(string s)
        {
            foreach (var p in Picchetti)
            {
                if (p.Nome.Equals(s)) return p;
            }
            return null;
        }
        /// <summary>
        /// Returns Pic2 of the segment with the largest total Q + Qmonte. Because the comparison is
        /// &gt;=, a tie goes to the later segment: totals 4, 10, 10 return the third segment's
        /// Pic2. Before Calculate fills Qmonte, the choice rests on Q alone. An empty list gives an
        /// empty string.
        /// </summary>
        public string findRecapito()
        {
            if (Tratti.Count > 0)
            {
                double qmax = Tratti[0].Q + Tratti[0].Qmonte;
                string P2 = Tratti[0].Pic2;

                for (int i = 2; i <= Tratti.Count; i++)
                {
                    if (Tratti[i - 1].Q + Tratti[i - 1].Qmonte >= qmax)
                    {
                        qmax = Tratti[i - 1].Q + Tratti[i - 1].Qmonte;
                        P2 = Tratti[i - 1].Pic2;
                    }
                }
                return P2;
            }
            return "";
        }
        /// <summary>
        /// For every segment ending at Pic, adds the upstream area and flow from getMonte, which
        /// leaves out that segment's own values. Example with chain A,B,C and Pic P4: only C ends
        /// there, so the result is [Ac(A)+Ac(B), Q(A)+Q(B)]. The matrix from Calculate must exist.
        /// </summary>
        public double[] getRiepilogoPicchetto(string Pic)
        {
            double sumac = 0, sumq = 0;

            for (int i = 1; i <= Tratti.Count; i++)
            {
                if (Tratti[i - 1].Pic2.Equals(Pic))
                {
                    getMonte(i - 1);
                    sumac = sumac + FSumAc;
                    sumq = sumq + FSumQp;
                }
            }
            return new double[] { sumac, sumq };
        }
        /// <summary>
        /// Clears the shared accumulators, then sums L, Q and Ac of every segment marked upstream
        /// of c, excluding c itself. The totals stay in FSumL, FSumQp and FSumAc for the caller to
        /// read.
        /// </summary>
        void getMonte(int c)
        {
            int i;
            Tratto t = Tratti[c];

            Perc = FSumQn = FSumQnp = FSumL = FSumQp = 0;
            FSumWo = FSumAc = FSumWpAc = FSumPhiAc = FSumQpI = FAvgPhi = FSumJAc = FSumJL = 0;
            for (i = 0; i < Tratti.Count; i++)
            {
                Tratto r = Tratti[i];
                if (getMatrix(c, i) != 0 && c != i)
                {
                    FSumL = FSumL + r.L;
                    FSumQp = FSumQp + r.Q;
                    FSumAc = FSumAc + r.Ac;
                }
            }

        }
        public sezIdr getSezione(string SezName)
        {
            foreach (var s in Sezioni)
            {
                if (s.Name.Equals(SezName))
                    return s;
            }
            return null;
        }
        void getDatiPompa(int indexSoll)
        {
            Sollevamento soll = Sollevamenti[indexSoll - 1];
            if (!object.Equals(soll, null))
            {
                string[] tk = soll.Curva.Split(';');
                NPuntiPompa = tk.Length;
                int jj = 0;
                for (int j = 1; j <= NPuntiPompa; j++)
                {
                    if (j % 2 == 0) jj++;
                    else
                    {
                        QPompa[j - jj - 1] = Convert.ToDouble(tk[j - 1]);
                        HPompa[j - jj - 1] = Convert.ToDouble(tk[j]);
                    }
                }
            }
        }
        /// <summary>
        /// Sets Qmonte to the sum of the own flow Q of every upstream segment read from the matrix,
        /// so the result does not depend on other segments' Qmonte. Example: chain A,B,C with Q 2,
        /// 3, 5 gives Qmonte 0, 2 and 5.
        /// </summary>
        void calcolaTratto(int i)
        {
            var tratto = Tratti[i];
            tratto.Qmonte = 0;

            for (int j = 0; j < Tratti.Count; j++)
            {
                if (getMatrix(i, j) > 0 && i != j)
                {
                    var ts = Tratti[j];
                    tratto.Qmonte += ts.Q;
                }
            }
        }


        /// <summary>
        /// Rebuilds and validates the matrix, then computes each segment in order of its upstream
        /// count, from 1 to n. The diagonal keeps every count in that range, so each segment is
        /// handled exactly once and nCiclo ends equal to the segment count. bIsCalc stays false if
        /// any step threw.
        /// </summary>
        public void Calculate()
        {
            addLog("->CalculateQ()");
            bIsCalc = false;
            initMatrix();
            makeMatrix();
            check();

            Qmax = 0.0;
            nCiclo = 0;
            for (int i = 1; i <= Tratti.Count; i++)
            {
                for (int j = 0; j < Tratti.Count; j++)
                {
                    if (getNTrattiMonte(j) == i)
                    {
                        nCiclo++;
                        calcolaTratto(j);
                    }
                }
            }
            bIsCalc = true;
            addLog("<-CalculateQ()");
        }

        public Tratto getTratto(string Nome)
        {
            foreach (var t in Tratti)
            {
                if (t.Nome.Equals(Nome)) return t;
            }
            return null;
        }

        /// <summary>
        /// Returns the total flow through the named segment, own plus upstream, or 0 for an unknown
        /// name.
        /// </summary>
        public double getQTratto(string Nome)
        {
            var tratto = getTratto(Nome);
            if (!object.Equals(tratto, null))
            {
                return tratto.Q + tratto.Qmonte;
            }
            return 0;
        }

        /// <summary>
        /// Returns the square root of that total scaled by K = 1; a total of 16 gives 4.
        /// </summary>
        public double getQkTratto(string Nome)
        {
            double K = 1;
            var tratto = getTratto(Nome);
            if (!object.Equals(tratto, null))
            {
                return K * Math.Sqrt(tratto.Q + tratto.Qmonte);
            }
            return 0;
        }

        /// <summary>
        /// Resolves the segment by name and returns false when it is unknown.
        /// </summary>
        public bool isMonte(string NomePicchetto, string NomeTratto)
        {
            var i = findTratto(NomeTratto);
            if (i == -1) return false;
            return isMonte(i, NomePicchetto) == 1;
        }

        /// <summary>
        /// Writes one semicolon-separated line per segment: name, both nodes, Q, Qmonte and their
        /// sum, each with two decimals in the current culture's number format.
        /// </summary>
        public void report(string filename, int mode)
        {
            StreamWriter outFile = new StreamWriter(filename);
            foreach (var t in Tratti)
            {
                outFile.WriteLine(t.Nome + ";" + t.Pic1 + ";" + t.Pic2 + ";" + t.Q.ToString("0.00") + ";" +
                    t.Qmonte.ToString("0.00") + ";"
                    + (t.Q + t.Qmonte).ToString("0.00"));
            }
            outFile.Close();
        }
        public bool findPicchetto(string Nome)
        {
            foreach (var p in Picchetti)
            {
                if (p.Nome.Equals(Nome))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Matches the first node within 0.01 of both x and y; z is not compared. Returns its name,
        /// or null when there is no match.
        /// </summary>
        public string findPicchetto(double x, double y, double z)
        {
            foreach (var p in Picchetti)
            {
                if (Math.Abs(p.x - x) <= 0.01)
                {
                    if (Math.Abs(p.y - y) <= 0.01)
                    {
                        return p.Nome;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Same matching as findPicchetto, but returns the node itself.
        /// </summary>
        public Picchetto findPicchetto2(double x, double y, double z)
        {
            foreach (var p in Picchetti)
            {
                if (Math.Abs(p.x - x) <= 0.01)
                {
                    if (Math.Abs(p.y - y) <= 0.01)
                    {
                        return p;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reuses any node already within 0.01 in x and y, keeping that node's own name and z, and
        /// adds a new node only otherwise. Example: with a node at (10, 20), AddNodo("N2", 10.005,
        /// 20, 3) returns that node, not N2.
        /// </summary>
        public Picchetto AddNodo(string Nome, double x, double y, double z)
        {
            var p = findPicchetto2(x, y, z);
            if (object.Equals(p, null))
            {
                p = new Picchetto(Nome, x, y, z);
                Picchetti.Add(p);
            }
            return p;
        }

        /// <summary>
        /// Appends the segment without checking for repeated names or unregistered nodes. The links
        /// take effect at the next Calculate.
        /// </summary>
        public Tratto AddTrattoQ(string Nome, string Pic1, string Pic2, string Sez, double Pend, double L, double Q, double Ac)
        {
            var t = new Tratto(Nome, Pic1, Pic2, L, Q, Ac);
            t.Sezione = Sez;
            t.Pend = Pend;
            Tratti.Add(t);
            addLog("addTratto: " + Nome + "(" + Pic1 + "-" + Pic2 + ") L:" + L.ToString("0.##") +
                " Sez:" + Sez +
                " J:" + Pend.ToString("0.##") +
                " Q:" + Q.ToString("0.##"));
            return t;
        }
        /// <summary>
        /// Leaves the section empty and both slope and length at 0.
        /// </summary>
        public Tratto AddTrattoQ(string Nome, string Pic1, string Pic2,  double Q, double Ac)
        {
           return AddTrattoQ(Nome, Pic1, Pic2, "", 0, 0, Q, Ac);
        }
        public void AddVerticeTratto(string NomeTratto, point3D pt)
        {
            vertici.Add(new Vertice(NomeTratto, pt));
        }
        /// <summary>
        /// i is 1-based; the points come back in the order they were added.
        /// </summary>
        public point3D[] getVerticiTratto(int i)
        {
            List<point3D> pts = new List<point3D>();
            foreach (var v in vertici)
            {
                if(v.link.Equals(Tratti[i-1].Nome))
                    pts.Add(v.pt);
            }
            return pts.ToArray();
        }
        /// <summary>
        /// Returns an existing section of the same name unchanged, ignoring the new D, formula and
        /// S. Only a new name creates and logs a circular section.
        /// </summary>
        public sezIdr AddSezioneCirc(string Nome, double D, string formula, double S)
        {
            var s = getSezione(Nome);
            if (object.Equals(getSezione(Nome), null))
            {
                s = new sezCirc(Nome, D, sezIdr.getFormulaPL(formula), S);
                Sezioni.Add(s);
                addLog("addSezCirc: " + Nome + " D:" + D.ToString("0.##") + 
                    " Formula:" + formula + " K:" + S.ToString("0.##"));
            }
            return s;
        }
        /// <summary>
        /// Unlike AddSezioneCirc, this adds a section even when the name already exists, and
        /// getSezione then finds the earlier one first. S is passed twice, as the log line shows.
        /// </summary>
        public void AddSezioneScat(string Nome, double B, double H, string formula, double S)
        {
            Sezioni.Add(new sezScat(Nome, 0, B, H, 0, 0, sezIdr.getFormulaPL(formula), S, S));
            addLog("addSezScat: " + Nome + " B:" + B.ToString("0.##") + " H:" + H.ToString("0.##") + " Formula:" + formula + " K:(" + S.ToString("0.##") + "," + S.ToString("0.##"));
        }
        public void AddSezioneRett(string Nome, double B, double H, string formula, double S)
        {
            Sezioni.Add(new sezRett(Nome, B, H, 0, sezIdr.getFormulaPL(formula), S));
            addLog("addSezRett: " + Nome + " B:" + B.ToString("0.##") + " H:" + H.ToString("0.##") + " Formula:" + formula + " K: " + S.ToString("0.##"));
        }
        public void AddSezioneTrap(string Nome, double B, double H, double Scarpa, string formula, double S)
        {
            Sezioni.Add(new sezTrap(Nome, B, H, Scarpa, sezIdr.getFormulaPL(formula), S));
            addLog("addSezTrap: " + Nome + " B:" + B.ToString("0.##") + " H:" + H.ToString("0.##") +
                " Scarpa:" + Scarpa.ToString("0.##") + " Formula:" + formula + " K: " + S.ToString("0.##"));
        }

        public void Save(string filename)
        {
            
        }

        public int getTrattiCount()
        {
            return Tratti.Count;
        }

        /// <summary>
        /// These accessors take 1-based positions in Tratti.
        /// </summary>
        public double getQnTratto(int index)
        {
            return Tratti[index - 1].Qn;
        }
        public double getUTratto(int index)
        {
            return Tratti[index - 1].u;
        }
        public double getTcTratto(int index)
        {
            return Tratti[index - 1].tc;
        }
        public double getSumAcTratto(int index)
        {
            // Returns the upstream area plus the segment's own area.
            return Tratti[index - 1].SumAc + Tratti[index - 1].Ac;
        }

        public string getScaricatoreTratto(int index)
        {
            return Tratti[index - 1].Scaricatore;
        }

        /// <summary>
        /// Example: QuantitaScar 20 with Q 50 and tipoScar 2 gives 10. Any other tipoScar gives 0.
        /// </summary>
        public double getQtotscarTratto(int index)
        {
            var t = Tratti[index - 1];
            if (t.tipoScar == 1)
                return t.QuantitaScar;
            if (t.tipoScar == 2)
                return t.QuantitaScar * t.Q / 100.0;
            if (t.tipoScar == 3)
                return t.QuantitaScar * t.Qn;
            return 0;
        }
        /// <summary>
        /// Area-weighted mean of the upstream AvgPhi and the segment's own Phi. Example: AvgPhi 0.6
        /// over SumAc 3 and Phi 0.9 over Ac 1 give 2.7 / 4 = 0.675. When both areas are zero, the
        /// double division yields NaN.
        /// </summary>
        public double getAvgPhiTratto(int index)
        {
            var t = Tratti[index - 1];
            return (t.AvgPhi * t.SumAc + t.Phi * t.Ac) / (t.SumAc + t.Ac);
        }

        public double getWoTratto(int index)
        {
            var t = Tratti[index - 1];
            return t.SumWo + t.Wo;
        }
    }
}
