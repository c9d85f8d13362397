using System;
using System.Collections.Generic;
using Microsoft.Win32;
using static selbeZa.csiParameter;
using DocumentFormat.OpenXml.Bibliography;

namespace selbeZa
{
    public partial class Muro
    {
        /// <summary>
        /// Error codes for the wall calculation, None meaning no error.
        /// </summary>
        private enum Err
        {
            None,
            Internal,
            FileOpen,
            FileCreate,
            OutOfMemory,
            Demo,
            Hterr,
            MaxFalda,
            Sigmacamm,
            MaxCarichiUniformi,
            MaxCarichiLineari,
            MaxCarichiConcentrati,
            LimitsFreeCA,
            LimitsFreeGra,
            Eps,
            Eps_Sisma
        }

        /// <summary>
        /// One soil layer behind the wall. The characteristic strength values are private and read
        /// through getters: the plain getters return them unchanged, with angles in radians, and
        /// the ones ending in R divide by the partial coefficients.
        /// </summary>
        public class StratoTerreno
        {
            public double y;            // coordinata verticale dell'origine dello strato nel sistema di riferimento dove l'origine è alla base della mensola di fondazione valle
            public double s;            // profondità dello spessore
            private double gamma;       // peso specifico
            private double c;           // coesione caratteristica
            private double fi;          // angolo di attrito interno caratteristico
            private double delta;       // angolo di attrito all'interfaccia caratteristico
            public double ka;           // coeff. di spinta attiva
            public double pt;           // rapporto Spinta/peso_prisma per carico suolo superficie
            public double pq;           // rapporto Spinta/peso_prisma per sovraccarico
            public double pqunif;       // rapporto Spinta/peso_prisma per carico uniforme
            public double pqlin;        // rapporto Spinta/peso_prisma per carico lineare
            public double pqconc;       // rapporto Spinta/peso_prisma per carico concentrato
            public double pc;           // rapporto Spinta/peso_prisma per coesione
            public double pw;           // rapporto Spinta/peso_prisma per falda
            public double Spit;         // componente orizzontale della spinta nelle verifiche statiche per carico suolo
            public double Spiq;         // componente orizzontale della spinta nelle verifiche statiche per il sovraccarico
            public double SpiqUnif;     // componente orizzontale della spinta nelle verifiche statiche per il sovraccarico uniforme
            public double SpiqLin;      // componente orizzontale della spinta nelle verifiche statiche per il sovraccarico lineare
            public double SpiqConc;     // componente orizzontale della spinta nelle verifiche statiche per il sovraccarico concentrato
            public double Spic;         // componente orizzontale della spinta nelle verifiche statiche per la coesione
            public double Sw;           // spinta dell'acqua1
            public double z;            // altezza da considerare per le spinte di competenza
            public double ptpar;        // rapporto Spinta/peso_prisma per carico suolo superficie per la verifica della mensola paramento
            public double ks;           // componente orizzontale dell'azione sismica riferita al terreno
            public double ksw;          // componente orizzontale dell'azione sismica riferita al peso dell'acqua
            public double SpitSisma;    // componente orizzontale dell'azione sismica per carico sul terreno
            public double SpiqUnifSisma;// componente orizzontale dell'azione sismica per carico uniforme
            public double SpicSisma;    // componente orizzontale dell'azione sismica per carico verticale sul terreno
            public double ystar;        // ordinata della linea di scorrimento orizzontale

            /// <summary>
            /// With the default factors of 1.0 every reduced getter returns the same value as the
            /// characteristic one until setCoeffParziali is called.
            /// </summary>
            public double coeff_tanPhi = 1.0;	    // coeff. di sicurezza rispetto all'angolo di attrito del terreno
            public double coeff_c = 1.0;	        // coeff. di sicurezza rispetto alla coesione efficace del terreno
            public double coeff_cu = 1.0;	        // coeff. di sicurezza rispetto alla coesione non drenata del terreno
            public double coeff_gamma = 1.0;	    // coeff. di sicurezza rispetto al peso di volume del terreno

            public StratoTerreno() { }

            public StratoTerreno(double s, double gamma, double c, double fi, double delta)
            {
                this.s = s;
                this.gamma = gamma;
                this.c = c;
                this.fi = fi;
                this.delta = delta;
            }

            public void setCoeffParziali(double coeff_tanPhi, double coeff_c, double coeff_cu, double coeff_gamma)
            {
                this.coeff_tanPhi = coeff_tanPhi;
                this.coeff_c = coeff_c;
                this.coeff_cu = coeff_cu;
                this.coeff_gamma = coeff_gamma;
            }


            /// <summary>
            /// The angle is stored in degrees and returned in radians, e.g. 30 gives 0.5236.
            /// </summary>
            public double _fi()
            {
                return fi * Math.PI / 180;
            }
            /// <summary>
            /// The partial factor divides the tangent, not the angle. Example: fi = 30 and
            /// coeff_tanPhi = 1.25 give tan 0.5774 / 1.25 = 0.4619, so about 24.8 degrees, returned
            /// in radians.
            /// </summary>
            public double _fiR()
            {
                return Math.Atan(Math.Tan(fi * Math.PI / 180) / coeff_tanPhi);
            }
            public double _delta()
            {
                return delta * Math.PI / 180;
            }
            /// <summary>
            /// Reduced the same way as _fiR, using the same coeff_tanPhi factor.
            /// </summary>
            public double _deltaR()
            {
                return Math.Atan(Math.Tan(delta * Math.PI / 180) / coeff_tanPhi);
            }
            public double _c()
            {
                return c;
            }
            /// <summary>
            /// Only coeff_c reduces the cohesion here. The division is in double, so a zero factor
            /// gives infinity, not an exception.
            /// </summary>
            public double _cR()
            {
                return c / coeff_c;
            }
            public double _gamma()
            {
                return gamma;
            }
            public double _gammaR()
            {
                return gamma / coeff_gamma;
            }
            /// <summary>
            /// A non-negative z wins over the layer thickness. Because z starts at 0, a fresh layer
            /// returns 0, and s + ystar is used only once z has been set negative.
            /// </summary>
            public double _s()
            {
                if (z >= 0)
                    return z;
                else
                    return s + ystar;
            }
        }

        public enum TipoAzione
        {
            permanente,
            permanente_str,
            variabile
        }

        private enum tc
        {
            uniforme,
            lineare,
            nastriforme,
            concentrato
        }
        public enum TipoFormaCarico
        {
            uniforme,
            lineare,
            forza_verticale,
            forza_orizzontale,
            coppia
        }
        /// <summary>
        /// A load acting on the wall. The constructor leaves R and dist at 0.
        /// </summary>
        public class Carico
        {
            public TipoAzione azione;        // permanente, variabile
            public TipoFormaCarico forma;    // uniforme, lineare, nastriforme, concentrato
            public string condizione;
            public double q;
            public double d;            // distanza dal paramento di monte
            public double est;          // estensione nastriforme
            public double R;
            public double dist;

            public Carico() { }

            public Carico(TipoAzione azione, TipoFormaCarico forma, string condizione, double q, double d, double est)
            {
                this.azione = azione;
                this.forma = forma;
                this.condizione = condizione;
                this.q = q;
                this.d = d;
                this.est = est;
            }
        }

        public enum PosFerro
        {
            paramentoMonte,
            paramentoValle,
            FondazioneSup,
            FondazioneInf,
            MarciapiedeSup,
            MarciapiedeInf
        }

        /// <summary>
        /// A group of reinforcement bars described as a polyline of nv vertices. Coordinates are
        /// kept in the caller's unit and scaled by 100 only in getCoords.
        /// </summary>
        public class Ferro
        {
            public int num;              // numero di ferri
            public double d;                // diametro delle barre
            public int nv;                  // numero di vertici
            public double[] x;              // coordinate dei vertici
            public double[] y;              // coordinate dei vertici
            public int nv1;                 // parzializzazione
            public int nv2;
            public double dx;               // offset x
            public double dy;               // offset y
            public PosFerro pos;
            public string link;
            public double L;

            public Ferro() { }

            public Ferro(string link, PosFerro pos, int num, double d, double L)
            {
                this.link = link;
                this.pos = pos;
                this.num = num;
                this.d = d;
                this.L = L;
            }

            public void AddVertice(double x, double y)
            {

            }

            /// <summary>
            /// nv must be at least 3, because vertices 0 to 2 are always written and a smaller
            /// array throws IndexOutOfRangeException. This overload fills at most 4 vertices. If nv
            /// is larger, the remaining ones stay at (0, 0).
            /// </summary>
            public void setGeometria(int nv, int nv1, int nv2, double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
            {
                this.nv = nv;
                this.nv1 = nv1;
                this.nv2 = nv2;
                this.x = new double[nv];
                this.y = new double[nv];
                x[0] = x1;
                y[0] = y1;
                x[1] = x2;
                y[1] = y2;
                x[2] = x3;
                y[2] = y3;
                if (nv > 3)
                {
                    x[3] = x4;
                    y[3] = y4;
                }
            }
            /// <summary>
            /// Same rule for up to 6 vertices: nv below 3 throws, and entries beyond the sixth stay
            /// at (0, 0).
            /// </summary>
            public void setGeometria(int nv, int nv1, int nv2, double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, double x5, double y5, double x6, double y6)
            {
                this.nv = nv;
                this.nv1 = nv1;
                this.nv2 = nv2;
                this.x = new double[nv];
                this.y = new double[nv];
                x[0] = x1;
                y[0] = y1;
                x[1] = x2;
                y[1] = y2;
                x[2] = x3;
                y[2] = y3;
                if (nv > 3)
                {
                    x[3] = x4;
                    y[3] = y4;
                }
                if (nv > 4)
                {
                    x[4] = x5;
                    y[4] = y5;
                }
                if (nv > 5)
                {
                    x[5] = x6;
                    y[5] = y6;
                }
            }
            /// <summary>
            /// Same rule for up to 8 vertices: nv below 3 throws, and entries beyond the eighth
            /// stay at (0, 0).
            /// </summary>
            public void setGeometria(int nv, int nv1, int nv2, double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, double x5, double y5, double x6, double y6, double x7, double y7, double x8, double y8)
            {
                this.nv = nv;
                this.nv1 = nv1;
                this.nv2 = nv2;
                this.x = new double[nv];
                this.y = new double[nv];
                x[0] = x1;
                y[0] = y1;
                x[1] = x2;
                y[1] = y2;
                x[2] = x3;
                y[2] = y3;
                if (nv > 3)
                {
                    x[3] = x4;
                    y[3] = y4;
                }
                if (nv > 4)
                {
                    x[4] = x5;
                    y[4] = y5;
                }
                if (nv > 5)
                {
                    x[5] = x6;
                    y[5] = y6;
                }
                if (nv > 6)
                {
                    x[6] = x7;
                    y[6] = y7;
                }
                if (nv > 7)
                {
                    x[7] = x8;
                    y[7] = y8;
                }
            }

            public double GetL()
            {
                return 0;
            }

            public double GetLi(int i)
            {
                return 0;
            }

            /// <summary>
            /// Direction in degrees of the segment from vertex i-1 to vertex i, so i runs from 1 to
            /// nv-1. Atan is used, not Atan2, so reversing a segment gives the same angle:
            /// (0,0)-(1,1) and (1,1)-(0,0) both give 45. The result lies between -90 and 90.
            /// </summary>
            public double GetDirectionI(int i)
            {
                double dx, dy;
                double x1 = x[i - 1];
                double y1 = y[i - 1];
                double x2 = x[i];
                double y2 = y[i];

                dx = x2 - x1;
                dy = y2 - y1;
                // The tolerance stops dy/dx from dividing by a near-zero dx. Any nearly vertical
                // segment, upward or downward, is reported as 90.
                if (Math.Abs(dx) < 0.0001)
                    return 90;
                else
                    return Math.Atan(dy / dx) * 180 / Math.PI;
            }

            /// <summary>
            /// Returns new points with x and y scaled by 100, e.g. 0.35 becomes 35. setGeometria
            /// must have filled x and y first.
            /// </summary>
            public point3D[] getCoords()
            {
                point3D[] pt = new point3D[this.nv];

                for (int i = 1; i <= pt.Length; i++)
                {
                    pt[i - 1] = new point3D(x[i - 1] * 100, y[i - 1] * 100);
                }

                return pt;
            }
        }

        /// <summary>
        /// A pile with its plan position, its forces and its row index.
        /// </summary>
        public class Palo
        {
            public double x;
            public double y;
            public double N;
            public double Tx;
            public double Ty;
            public double T;
            public int filay;

            public Palo() { }

            public Palo(double x, double y)
            {
                this.x = x;
                this.y = y;
            }
        }

        /// <summary>
        /// Results for one section of a cantilever (stem, heel, toe or walkway). The same type is
        /// used for a single combination and for the envelope built by CheckInviluppoRisultati.
        /// </summary>
        public class MensolaRes
        {
            // PARAMENTO
            public double z;
            public double B;
            public double H;
            public double AfStPar;
            public double SigmaStPar;
            public double Afinf;
            public double Afsup;

            public double p;        // prossimità della sollecitazione corrente rispetto alla resistenza

            public double M;
            public double N;

            // forze di trazione nelle mensole
            public double Mslu;
            public double Nslu;
            public double T;        // taglio

            // sollecitazioni nella sezione più sollecitata della mensola
            public double Mu;
            public double Nu;

            // SLU strutturale (pressoflessione)
            public double xcu;      // profondità della zona compressa
            public double Kpf;

            // SLU strutturale (taglio)
            public double Tu;       // taglio ultimo
            public double Kt;       // prossimità taglio corrente rispetto a taglio ultimo

            // porzione compressa di cls e corrispondente ferro teso
            public double Mtens;
            public double Ntens;

            // verifica di fessurazione
            public double xc;        // profondità della zona compressa
            public double sigmac;    // sigma del cls nella combinazione considerata
            public double sigmaf;    // sigma acciaio nella combinazione considerata
            public double Ktens;     // rapporto tensione/tensione limite

            // verifica di fessurazione
            public double Wk;        // massima apertura delle fessure
            public double M1fess;    // maggiorazione di 120% del momento flettente della combinazione rara
            public double Kfess;     // rapporto Wk/Wklim

            // per reporting
            public double Mmax;      // momento flettente massimo dell'inviluppo
            public double Nmax;
            public string combSLUpf; // combinazione che ha generato il valore di Mmax (Pressoflessione)
            public string combSLUt;  // combinazione che ha generato il valore di Mmax (Taglio)
            public string combFess;  // combinazione che ha generato il valore Wk
            public string combTens;  // combinazione che ha generato il valore di sigmac e sigmaf

            public double wlim;      // apertura fessure limite

            public MensolaRes() { }

            /// <summary>
            /// Copies every numeric field but none of the four combination-name strings.
            /// CheckInviluppoRisultati sets those right after copying.
            /// </summary>
            public MensolaRes(MensolaRes r)
            {
                z = r.z;
                B = r.B;
                H = r.H;
                AfStPar = r.AfStPar;
                SigmaStPar = r.SigmaStPar;
                Afinf = r.Afinf;
                Afsup = r.Afsup;
                p = r.p;
                Mslu = r.Mslu;
                Nslu = r.Nslu;
                T = r.T;
                Mu = r.Mu;
                Nu = r.Nu;
                xcu = r.xcu;
                Kpf = r.Kpf;
                Tu = r.Tu;
                Kt = r.Kt;
                xc = r.xc;
                sigmac = r.sigmac;
                sigmaf = r.sigmaf;
                Ktens = r.Ktens;
                Mtens = r.Mtens;
                Ntens = r.Ntens;
                Wk = r.Wk;
                M1fess = r.M1fess;
                Kfess = r.Kfess;
                Mmax = r.Mmax;
                Nmax = r.Nmax;
                M = r.M;
                N = r.N;
                wlim = r.wlim;
            }
        }

        /// <summary>
        /// One slice of a slip circle, used in the global stability check. Num and Den are summed
        /// into the moment-equilibrium safety factor.
        /// </summary>
        public class Striscia
        {
            public double x1, y1, x2, y2, x3, y3, x4, y4;	// coordinate dei vertici della striscia (destra alta, sinistra alta, sinistra bassa, destra bassa)
            public double A;		// area della striscia
            public double W;		// peso della porzione compresa fra filtro e
            public double Wo;		// peso della porzione esterna al filtro
            public double Wp;		// peso proprio della parte in falda
            public double alpha;	// angolo di inclinazione della relativa base
            public double c;		// coesione
            public double phi;		// angolo di attrito
            public double gamma;	// peso di volume
            public double Num;		// numeratore equazione equilibrio momenti attorno a O
            public double Den;		// denominatore equazione equilibrio momenti attorno a O

            public Striscia() { }

            public Striscia(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
            {
                this.x1 = x1;
                this.y1 = y1;
                this.x2 = x2;
                this.y2 = y2;
                this.x3 = x3;
                this.y3 = y3;
                this.x4 = x4;
                this.y4 = y4;
            }

            /// <summary>
            /// Copies all fields, so the envelope keeps slices that are independent of the
            /// combination they came from.
            /// </summary>
            public Striscia(Striscia s)
            {
                this.x1 = s.x1;
                this.y1 = s.y1;
                this.x2 = s.x2;
                this.y2 = s.y2;
                this.x3 = s.x3;
                this.y3 = s.y3;
                this.x4 = s.x4;
                this.y4 = s.y4;
                this.A = s.A;
                this.W = s.W;
                this.Wo = s.Wo;
                this.Wp = s.Wp;
                this.alpha = s.alpha;
                this.c = s.c;
                this.phi = s.phi;
                this.gamma = s.gamma;
                this.Num = s.Num;
                this.Den = s.Den;
            }
        }

        public enum TipoVerifica
        {
            scorrimento,
            ribaltamento,
            portanza,
            stabilità_globale,
            SLU_str,
            fess_QPERM,
            fess_FREQ,
            tens_QPERM,
            tens_RARA
        }

        public enum TipoAnalisi
        {
            statica,
            sismica_positiva,
            sismica_negativa
        }

        /// <summary>
        /// Inputs and results of one load combination. The same type also serves as the envelope,
        /// where CheckInviluppo merges each combination in turn.
        /// </summary>
        public class CombinazioneMuro
        {
            // Combinazione scelta
            public string Nome;
            public TipoVerifica verifica;
            public TipoAnalisi analisi;

            /// <summary>
            /// Fixed grid of 36 trial centres. CheckInviluppo copies exactly 36 eta values and
            /// reads eta[indexCMin], so these arrays must keep 36 entries.
            /// </summary>
            public double[] xc = new double[36];        // coordinata x del centro di rotazione della striscia
            public double[] yc = new double[36];        // coordinata y del centro di rotazione della striscia
            public double[] eta = new double[36];       // coefficiente di sicurezza al variare di (xc, yc)

            public List<Carico> Carichi;
            public ParametersList condizioni;
            public ParametersList opzioniSismiche;

            public double c;     // coesione
            public double fi;    // angolo di attrito
            public double delta; // angolo di attrito all'interfaccia terreno-struttura
            public double cFond; // coesione fondazione
            public double FadFond;
            public double fiFond;// angolo di attrito fondazione
            public double deltaFond; // angolo di attrito all'interfaccia fondazione
            public double Fo;    // forze orizzontali
            public double Fv;    // forze verticali
            public double FMo;   // forza fittizia nel ribaltamento (si comporta come se fosse un sisma)
            public double Gm;    // peso del muro
            public double Xb;    // baricentro globale muro
            public double Yb;
            public double Ppt;   // pressione del terreno agente sul sistema fittizio mensole+terreno
            public double Txb;   // baricentro terreno coinvolto
            public double Tyb;
            public double Ppq;   // pressione sovraccarico agente sul sistema fittizio mensole+terreno
            public double ka;    // coefficiente di spinta
            public double Spa;   // spinta attiva
            public double Spaoriz; // componente orizzintale della spinta attiva totale
            public double Spve;  // spinta del sovraccarico
            public double Lstat;
            public double Spiw;  // spinta idrostatica
            public double Orw;   // braccio forza risultante spinta idrostatica
            public double Lanw; // distanza tra il punto di applicazione della spinta idrostatica e il punto di ribaltamento
            public double ksisma; // coefficiente sismico
            public double Delta; // forza d'inerzia terreno + sovraccarico + peso acqua
            public double Lan1;  // distanza del baricentro di DeltaH dal polo di ribaltamento
            public double SpintaSismica;    // componente orizzontale della spinta attiva per il calcolo della spinta statica equivalente
            public double Lsism; // distanza del punto di applicazione di SpintaSismica dal polo di ribaltamento
            public double InerziaVM;    // componente verticale forza d'inerzia paramento
            public double InerziaVTer;  // componente verticale forza d'inerzia terreno
            public double InerziaHM;    // componente orizzontale forza d'inerzia paramento
            public double InerziaHTer;  // componente orizzontale forza d'inerzia terreno

            public double Spip;   // spinta passiva prodotta dal rinterro a valle sulla fondazione
            public double Piph;   // componente orizzontale della spinta passiva
            public double Pipv;   // componente verticale della spinta passiva
            public double Lap;    // distanza tra il punto di applicazione della spinta passiva e il punto di ribaltamento

            public double Snv;    // forza trasmessa ai pali nelle verifiche di scorrimento
            public double Taglio; // taglio forza trasmessa ai pali nelle verifiche di scorrimento

            public double Theta;
            public double Ecc;   // eccentricità
            public double QQ1;   // non viene utilizzato nell'algoritmo di calcolo della portanza. E' l'azione di progetto
            public double QQ2;   // parametro intermedio prima del calcolo dell'azione verticale per la portanza
            public double krr;   // coeff. di sicurezza a ribaltamento
            public double ktt;   // coeff. di sicurezza a scorrimento
            public double kqq;   // coeff. di sicurezza a portanza
            public double AltezzaC; // altezza del cuneo di spinta
            public int indexCMin;   // indice del cerchio critico
            public double SumNum;   // Termini Num  dell'equazione di equilibrio dei momenti attorno al centro O per la
            public double SumDen;   // Termini Den  valutazione del coefficiente di sicurezza per l'analisi di stabilità globale
            public double Kstab;	// Coeff. di sicurezza per la verifica di stabilità globale

            public double[] PaloN;      // forza normale sui pali
            public double[] PaloT;      // taglio sui pali
            public double Param_Kpr_min;// coeff. di sicurezza ribaltamento minimo della mensola di paramento
            public double Param_Ktgl_min;// coeff. di sicurezza ribaltamento minimo della mensola di paramento
            public double FondM_Kpr_min;// coeff. di sicurezza ribaltamento minimo della mensola di fondazione monte
            public double FondM_Ktgl_min;// coeff. di sicurezza ribaltamento minimo della mensola di fondazione monte
            public double FondV_Kpr_min;// coeff. di sicurezza ribaltamento minimo della mensola di fondazione valle
            public double FondV_Ktgl_min;// coeff. di sicurezza ribaltamento minimo della mensola di fondazione valle
            public double CoeffKsisma;

            public Carico caricoMuro;              // generico carico agente sul muro
            public MensolaRes paramResZMuro;       // risultati per il generico carico agente sulla mensola di paramento
            public MensolaRes fondmResXMuro;       // risultati per il generico carico agente sulla mensola fondazione monte
            public MensolaRes fondvResXMuro;       // risultati per il generico carico agente sulla mensola fondazione valle
            public MensolaRes marcResMuro;         // risultati per il generico carico agente sulla mensola marciapiede
            public List<MensolaRes> ParamentoResZ;         // Risultati dell'analisi del paramento per i carichi presenti in tutte le combinazioni
            public List<MensolaRes> FondazioneMonteResX;   // Risultati dell'analisi della fondazione a monte per i carichi presenti in tutte le combinazioni
            public List<MensolaRes> FondazioneValleResX;   // Risultati dell'analisi della fondazione a valle per i carichi presenti in tutte le combinazioni
            public List<MensolaRes> MarciapiedeResX;       // Risultati dell'analisi del marciapiede per i carichi presenti in tutte le combinazioni

            public double Rd;               // de ferri tesi si considerano acciaio di area As e collocato in posizione d
            public double Ed;               // di quelli compressi si trascura A'S ed eventuali variazioni di sollecitazione
                                            // dovute al distacco di copriferro.
                                            // equazione a) di congruenza delle deformazioni [Ed = R*xc]
                                            // equazione b) di equilibrio alla traslazione
                                            // equazione c) di equilibrio alla rotazione di A

            public Spinta SpintaT = new Spinta();      // spinta del terreno distinta per container
            public Spinta SpintaW = new Spinta();      // spinta del peso dell'acqua
            public Spinta SpintaS = new Spinta();      // spinta a tergo dovuta all'incremento di pressione a riposo
            public Spinta SpintaQ = new Spinta();      // spinta sovraccarico distinta per container
            public Spinta SpintaC = new Spinta();      // spinta sovraccarico verticale utlilzzato nelle verifiche di scorrimento e ribaltamento
            public Spinta SpintaG = new Spinta();      // spinta statica equivalente
            public Spinta SpintaA = new Spinta();      // Azione sismica
            public Spinta SpintaP = new Spinta();      // spinta passiva rinterro a monte
            public Spinta SpintaN = new Spinta();      // non sfavorevole

            /// <summary>
            /// The lists are created here because CheckInviluppo reads their Count without a null
            /// check.
            /// </summary>
            public CombinazioneMuro()
            {
                Carichi = new List<Carico>();
                ParamentoResZ = new List<MensolaRes>();
                FondazioneMonteResX = new List<MensolaRes>();
                FondazioneValleResX = new List<MensolaRes>();
                MarciapiedeResX = new List<MensolaRes>();
                Strisce = new List<Striscia>();
            }

            /// <summary>
            /// Copies only the four safety factors. The field initialisers still create the
            /// 36-element arrays and the Spinta objects, but every List here is left null.
            /// </summary>
            public CombinazioneMuro(CombinazioneMuro c)
            {
                this.kqq = c.kqq;
                this.krr = c.krr;
                this.ktt = c.ktt;
                this.Kstab = c.Kstab;
            }

            /// <summary>
            /// Zero marks a factor as "not yet set" for CheckInviluppo, so this restarts the
            /// minimum search for these four values. The result lists and slices are kept.
            /// </summary>
            public void Reset()
            {
                this.kqq = 0;
                this.krr = 0;
                this.ktt = 0;
                this.Kstab = 0;
            }

            public List<Striscia> Strisce;  // liste di striscie del cerchio critico di stabilità
            public Striscia strisciaMuro = null;           // striscia corrente

            /// <summary>
            /// Ultimate-strength, crack-width and stress checks. These are the combination kinds
            /// whose section results CheckInviluppo merges.
            /// </summary>
            public bool IsVerificaStrutturale()
            {
                if (this.verifica == TipoVerifica.fess_FREQ || this.verifica == TipoVerifica.fess_QPERM || this.verifica == TipoVerifica.tens_QPERM || this.verifica == TipoVerifica.tens_RARA || this.verifica == TipoVerifica.SLU_str)
                    return true;
                else
                    return false;
            }
            public bool IsVerificaFessurazione()
            {
                if (this.verifica == TipoVerifica.fess_FREQ || this.verifica == TipoVerifica.fess_QPERM)
                    return true;
                else
                    return false;
            }
            public bool IsVerificaTensionale()
            {
                if (this.verifica == TipoVerifica.tens_QPERM || this.verifica == TipoVerifica.tens_RARA)
                    return true;
                else
                    return false;
            }

            /// <summary>
            /// Merges combination c into this envelope. The safety factors keep the lowest value,
            /// with 0 meaning "unset": an envelope at 0 that receives 1.8 and then 1.3 ends at 1.3.
            /// </summary>
            public void CheckInviluppo(CombinazioneMuro c)
            {
                // Kribaltamento minimo
                if (kqq == 0 || c.kqq < kqq)
                    kqq = c.kqq;

                if (krr == 0 || c.krr < krr)
                    krr = c.krr;

                if (ktt == 0 || c.ktt < ktt)
                    ktt = c.ktt;

                // Parametri mensole di paramento e fondazione
                if (c.IsVerificaStrutturale())
                {
                    CheckInviluppoRisultati(c, c.ParamentoResZ, ParamentoResZ);
                    CheckInviluppoRisultati(c, c.FondazioneMonteResX, FondazioneMonteResX);
                    CheckInviluppoRisultati(c, c.FondazioneValleResX, FondazioneValleResX);
                    CheckInviluppoRisultati(c, c.MarciapiedeResX, MarciapiedeResX);
                }

                // Coeff. sicurezza stabilità
                if (c.verifica == TipoVerifica.stabilità_globale)
                {
                    // The first stability combination only seeds the slice list with copies. Later
                    // combinations are compared only when they have the same number of slices.
                    if (Strisce.Count == 0 && c.Strisce.Count > 0)
                    {
                        foreach (Striscia s in c.Strisce)
                        {
                            Strisce.Add(new Striscia(s));
                        }
                    }
                    else if (Strisce.Count == c.Strisce.Count && Strisce.Count > 0)
                    {
                        // The governing case is the lowest eta at that combination's critical
                        // centre, so indexCMin must lie between 0 and 35.
                        if (Kstab == 0 || c.eta[c.indexCMin] < Kstab)
                        {
                            Kstab = c.eta[c.indexCMin];
                            indexCMin = c.indexCMin;
                            // All 36 eta values are taken from the governing combination, so the
                            // stored grid matches the stored Kstab and indexCMin.
                            for (int i = 1; i <= 36; i++)
                            {
                                eta[i - 1] = c.eta[i - 1];
                            }
                            // Replaced by deep copies so later changes to c's slices cannot alter
                            // the envelope.
                            Strisce.Clear();
                            foreach (Striscia s in c.Strisce)
                            {
                                Strisce.Add(new Striscia(s));
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Merges section results position by position. Each combination must give the same
            /// number of sections in the same order. If the counts differ, the merge is skipped
            /// without notice.
            /// </summary>
            public void CheckInviluppoRisultati(CombinazioneMuro c, List<MensolaRes> cres, List<MensolaRes> res)
            {
                // The first combination seeds the envelope and is named as governing for every
                // check.
                if (res.Count == 0 && cres.Count > 0)
                {
                    foreach (MensolaRes rs in cres)
                    {
                        MensolaRes r = new MensolaRes(rs);
                        r.combSLUpf = c.Nome;
                        r.combSLUt = c.Nome;
                        r.combFess = c.Nome;
                        r.combTens = c.Nome;
                        res.Add(r);
                    }
                }
                // Seeding falls through to here. Against identical values the strict comparisons
                // change nothing, except that Mmax and Nmax take this combination's Mslu and Nslu
                // when those exceed the copied values.
                if (res.Count == cres.Count && res.Count > 0)
                {
                    for (int i = 1; i <= res.Count; i++)
                    {
                        if (cres[i - 1].p > res[i - 1].p)
                            res[i - 1].p = cres[i - 1].p;

                        // Compared by magnitude but stored with its sign, so -120 replaces 80 and
                        // -120 is kept.
                        if (Math.Abs(cres[i - 1].Mslu) > Math.Abs(res[i - 1].Mmax))
                            res[i - 1].Mmax = cres[i - 1].Mslu;
                        // Compared with its sign, so the largest algebraic value wins: 50 beats
                        // -200.
                        if (cres[i - 1].Nslu > res[i - 1].Nmax)
                            res[i - 1].Nmax = cres[i - 1].Nslu;

                        if (c.verifica == TipoVerifica.SLU_str)
                        {
                            // The lowest Kpf governs. Moment, axial force, capacities and
                            // compressed depth are replaced together so the reported set comes
                            // from one combination. On a tie the earlier combination stays.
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

                            // Shear is governed by the largest acting T, not by Kt. Tu and Kt
                            // follow the governing T.
                            if (cres[i - 1].T > res[i - 1].T)
                            {
                                res[i - 1].T = cres[i - 1].T;
                                res[i - 1].Tu = cres[i - 1].Tu;
                                res[i - 1].Kt = cres[i - 1].Kt;
                                res[i - 1].combSLUt = c.Nome;
                            }
                        }
                        if (c.IsVerificaTensionale())
                        {
                            // Replaced only by a strictly lower Ktens. The stresses, forces and
                            // compressed depth move with it.
                            if (cres[i - 1].Ktens < res[i - 1].Ktens)
                            {
                                res[i - 1].Mtens = cres[i - 1].Mtens;
                                res[i - 1].Ntens = cres[i - 1].Ntens;
                                res[i - 1].sigmac = cres[i - 1].sigmac;
                                res[i - 1].sigmaf = cres[i - 1].sigmaf;
                                res[i - 1].Ktens = cres[i - 1].Ktens;
                                res[i - 1].xc = cres[i - 1].xc;
                                res[i - 1].combTens = c.Nome;
                            }
                        }
                        if (c.IsVerificaFessurazione())
                        {
                            // Replaced only by a strictly lower Kfess. The crack width, its limit
                            // and the moment move with it.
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
    }
}
