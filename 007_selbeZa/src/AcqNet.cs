using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using ExtMath;
using selbeZa;
using csiloc;

namespace selbeZa {
    /// <summary>
    /// Dynamic Hardy Cross
    /// Library for water distribution network
    /// </summary>
    public class AcqNet {
        #region Strutture e flags della classe
        public const string _Ambiti = "condominiale;lottizzazione;comparto;urbano;intercomunale;rurale;portuale";
        public const string Formule = "Darcy-Weisbach-Colebrook;Gauckler-Strickler";
        public const string FormuleEx = "Darcy-Weisbach-Colebrook;Gauckler-Strickler;Hazen-Williams";
        public static string[] _ListofTipo = { "adduzione", "distribuzione", "premente" };
        public static string[] _ListofAmbito = { "condominiale", "lottizzazione", "comparto", "urbano", "intercomunale", "rurale", "portuale" };
        /// <summary>
        /// Tipo di formula di calcolo
        /// </summary>
        public static string[] _ListofFormula = { "Darcy-Weisbach-Colebrook", "Gauckler-Strickler" };
        /// <summary>
        /// Tipo di formula di calcolo estesa
        /// </summary>
        public static string[] _ListofFormulaEx = { "Darcy-Weisbach-Colebrook", "Gauckler-Strickler", "Hazen-Williams", "Darcy classica", "Darcy classica a tubi usati"};
        /// <summary>
        /// Nodo di calcolo
        /// </summary>
        public class TNodo {
            #region Dati
            public int num;
            public int tipo; // 1:H fisso; 2: Q fisso
            public double x, y, z;   // coordinate del nodo
            public double Q;     // portata pedonale concentrata
            public double H;     // Hpiezometrico
            public double Hprec; // Hprec sequenza di calcolo
            public double Qd;     // portata pedonale distribuita

            public int accessorio;  // tipo di nodo speciale
            public double Qidr;  // eventuale portata drenata dall'idrante
            public double coeffIdr; // Coefficiente di efflusso idrante [m.c.a.^0.5 s^0.5 /l]
            public string linkName;
            #endregion
            #region Constructor
            public TNodo(int num, int tipo, double x, double y, double z, double H, double Q) {
                this.num = num;
                this.tipo = tipo;

                this.x = x;
                this.y = y;
                this.z = z;

                this.H = H;
                this.Q = Q;
            }
            #endregion
            #region Methods
            public string asJson() {
                StringBuilder sb = new StringBuilder();
                sb.Append("{");
                sb.AppendFormat("\"num\":\"{0}\",", num);
                sb.AppendFormat("\"x\":{0},", x);
                sb.AppendFormat("\"y\":{0},", y);
                sb.AppendFormat("\"z\":{0},", z);
                // Fixed-head nodes export their head and all other nodes their concentrated flow.
                if (tipo== 1) {
                    sb.AppendFormat("\"H\":{0},", H);
                }
                else {
                    sb.AppendFormat("\"Q\":{0},", Q);
                }
                sb.AppendFormat("\"link\":\"{0}\"", linkName);
                sb.Append("}");

                return sb.ToString();
            }
            #endregion
        }
        /// <summary>
        /// Tratto di calcolo
        /// </summary>
        public class TTratto {
            #region Dati
            public int num;
            public int num1, num2;  // nodi a cui appartiene
            public double D;        // diametro [m.]
            public double Q;        // portata attuale [m^3/s]

            public double L;        // lunghezza del tratto [m.]
            public double spess;    // spessore della tubazione [m.]
            public double eps;      // scabrezza della tubazione (D-W-C. mm, G-S m^1/3/s)
            public double R;        // Resistenza lineare del tronco
            public double N;        // Esponente delle perdite distribuite
            public double Qd;        // portata distribuita
            public double Kp;        // quota della portata distribuita restituita al nodo iniziale
            public double Qa;        // portata allacciata restituita al nodo iniziale
            public double dY;        // perdita di carico del tratto [m.c.a.]
            public double Kv;        // Coefficiente di perdita di carico concentrata

            public string NomeDispositivo; // Serve per la memorizzazione
            public int tipoDispositivo; // 0: tratto semplice 1: Valvola  2:Pompa
            public double xDisp; // Progressiva del dispositivo nel tratto
            public double DYdisp; // salto di pressione del dispositivo nel punto        
            public double DYkdisp; // salto di pressione della resistenza concentrata generata dal dispositivo nel punto
            public double DYc; // salto di pressione della resistenza continua
            private string tubaz;   // Categoria di tubazioni inserita per la simulazione
            private double dotaz;
            private int abitanti;   // Abitanti teorici che il tronco deve servire
            public int flags;       // per controlli interni
            private bool bCalcoloQd; // False: Qd assegnata direttamente;  True: Qd calcola in base abitanti 
            public double coeff_a;
            public double coeff_b;
            public double coeff_c;
            // Dati per computo metrico
            private int bSaracM; // 1: report computo metrico  2: ask user
            private double dimSaracMTratto;
            private double rotSaracMTratto;
            private string blockSaracMTratto;
            private double dimSaracMTrattoPr;
            private double rotSaracMTrattoPr;
            private string blockSaracMTrattoPr;
            // Dati per computo virtuale
            private int bSaracV; // 1: report computo virtuale  2: ask user
            private double dimSaracVTratto;
            private double rotSaracVTratto;
            private string blockSaracVTratto;
            private double dimSaracVTrattoPr;
            private double rotSaracVTrattoPr;
            private string blockSaracVTrattoPr;
            private string supercat;// categoria all'interno di tubazioni selezionata dall'utente
            private string cat;     // categoria all'interno di tubazioni selezionata dall'utente
            private string subcat;  // tipologia di tubazioni selezionata dall'utente
            private double epsEpa;  // sacabrezza Epanet
            // Dispositivi
            public double valvK;
            public double valvD;
            public double valvDY; // valvole
            public point2D[] curvaPompa; // curva delle pompe
            public string linkName;
            /// <summary>
            /// A nonzero start value keeps |Q| above zero on the first pass, where it sets the
            /// Reynolds number and |Q|^(N-1).
            /// </summary>
            public double Qini = 0.0001;
            #endregion
            #region Costruttore
            public TTratto(int num, int num1, int num2, double L, double D, double spess, double eps, double Qd) {
                this.num = num;
                this.num1 = num1;
                this.num2 = num2;
                this.L = L;
                this.D = D;
                this.spess = spess;
                this.eps = eps;
                this.Qd = Qd;
            }
            #endregion
            #region Methods
            public void setQini() {
                Q = Qini;
            }
            public string asJson() {
                StringBuilder sb = new StringBuilder();
                sb.Append("{");
                sb.AppendFormat("\"num\":\"{0}\",", num);
                sb.AppendFormat("\"num1\":\"{0}\",", num1);
                sb.AppendFormat("\"num2\":\"{0}\",", num2);
                sb.AppendFormat("\"L\":{0},", L);
                sb.AppendFormat("\"D\":{0},", D);
                sb.AppendFormat("\"spess\":{0},", spess);
                sb.AppendFormat("\"eps\":{0},", eps);
                sb.AppendFormat("\"Qd\":{0},", Qd);
                sb.AppendFormat("\"link\":\"{0}\"", linkName);
                sb.Append("}");

                return sb.ToString();
            }

            #endregion
        }
        #endregion
        #region Dati
        /// <summary>
        /// Precissione di calcolo
        /// </summary>
        public double precisione = 0.001;

        /// <summary>
        /// Flag per generare report
        /// </summary>
        public bool bLogActive = true;
        public bool[] logFlags = { true/*generico*/ }; // per attivare il log solo per un settore (es: true sul settore generico)

        /// <summary>
        /// Formula di calcolo
        /// Darcy-Weisbach-Colebrook;Gauckler-Strickler;Hazen-Williams
        /// </summary>
        public int Formula;

        /// <summary>
        /// Dati di calcolo
        /// </summary>
        public List<TNodo> NodiH;
        public List<TNodo> NodiQ;
        public List<TTratto> Tratti;

        /// <summary>
        /// Dati di calcolo
        /// </summary>
        private Matrix matA12, matA10, matA, matInvA, matb, matx, matQd;
        private int np, nn, no;
        #endregion
        #region Stato
        private bool IsCalc;
        private int nPompe, nValvole;
        #endregion
        #region Local Variables
        private bool IsIdranti = false;
        public bool CalcIdranti = false;

        public List<string> warnings; // errori & avvisi
        public List<string> log; // zona di log
        public List<string> msg; // zona di log
        #endregion
        #region Costruttori Init
        public AcqNet() {
            init(false);
        }
        public AcqNet(bool bLog) {
            init(bLog);
        }

        public void init(bool bLog) {
            // Inizializza variabili e istanzia oggetti
            NodiH = new List<TNodo>();
            NodiQ = new List<TNodo>();
            Tratti = new List<TTratto>();

            warnings = new List<string>();
            log = new List<string>();
            msg = new List<string>();

            this.bLogActive = bLog;
        }
        #endregion
        #region GestioneErrori
        private enum Err {
            QdImpossibile,
        }

        private void setError(string msg) {
            throw new Exception(msg);
        }

        private void setError(Err errCode) {
            setError(errCode.ToString());
        }

        private void addWarning(string msg) {
            warnings.Add(msg);
        }

        private void addLog(string msg) {
            if (bLogActive) {
                log.Add(msg);
            }
        }
        private void addLog(string msg, int flag) {
            // flag is 1-based: flag 1 reads logFlags[0].
            if (bLogActive && logFlags[flag-1]) {
                log.Add(msg);
            }
        }
        public void saveLog(string filename) {
            if (bLogActive) {
                System.IO.File.WriteAllLines(filename, log.ToArray());
            }
        }
        /// <summary>
        /// Salva i dati di calcolo su file
        /// </summary>
        /// <param name="filename">nome del filee da salvare</param>
        public void asJson(string filename) {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("{");
            // Formula is written as its index, not its name.
            sb.AppendFormat("\"Formula\":\"{0}\",\n", Formula);
            sb.AppendFormat("\"Units\":\"l/s\",\n");
            sb.Append("\"JunctionH\":[\n");
            foreach (TNodo n in NodiH) {
                sb.AppendLine(n.asJson());
            }
            sb.AppendLine("]");
            sb.Append("\"JunctionQ\":[\n");
            foreach (TNodo n in NodiQ) {
                sb.AppendLine(n.asJson()+",");
            }
            sb.AppendLine("]");
            sb.Append("\"Conduit\":[\n");
            foreach (TTratto t in Tratti) {
                sb.AppendLine(t.asJson() + ",");
            }
            sb.AppendLine("]");
            sb.AppendLine("}");
            try {
                System.IO.File.WriteAllText(filename, sb.ToString());
            }
            catch { }
        }

        public TNodo findNodoByLinkName(string linkName) {
            foreach (TNodo n in NodiH) {
                if (n.linkName == linkName) {
                    return n;
                }
            }
            foreach (TNodo n in NodiQ) {
                if (n.linkName == linkName) {
                    return n;
                }
            }
            return null;
        }
        /// <summary>
        /// Trova il nodo con indice a partire dal valore livello numerico indicato
        /// </summary>
        /// <param name="num">nodo con il valore inidicato 'num' </param>
        /// <returns></returns>
        public TNodo findNodo(int num) {
            foreach (TNodo n in NodiH) {
                if (n.num == num) {
                    return n;
                }
            }
            foreach (TNodo n in NodiQ) {
                if (n.num == num) {
                    return n;
                }
            }
            return null;
        }

        public TTratto findTratto(int num) {
            foreach (TTratto t in Tratti) {
                if (t.num == num) {
                    return t;
                }
            }
            return null;
        }

        public TTratto findTrattoByLinkName(string linkName) {
            foreach (TTratto t in Tratti) {
                if (t.linkName == linkName) {
                    return t;
                }
            }
            return null;
        }
        /// <summary>
        /// Trova il numero di nodo con coordte tra le quali è incluso il punto indicato
        /// </summary>
        /// <param name="x">coordinata del punto</param>
        /// <param name="y">coordinata del punto</param>
        /// <param name="z">coordinata del punto</param>
        /// <param name="eps">range valido come coordinata [m.]</param>
        /// <returns>0 se non trovato numero di nodo</returns>
        public int findNodo(double x, double y, double z, double eps) {
            foreach (TNodo n in NodiH) {
                // The height tolerance is a tenth of the plan tolerance. Example: eps 0.5 matches
                // within 0.5 m in x and y and within 0.05 m in z.
                if (Math.Abs(n.x - x) <= eps && Math.Abs(n.y - y) <= eps && Math.Abs(n.z - z) <= eps / 10) {
                    return (n.num);
                }
            }
            foreach (TNodo n in NodiQ) {
                if (Math.Abs(n.x - x) <= eps && Math.Abs(n.y - y) <= eps && Math.Abs(n.z - z) <= eps / 10) {
                    return (n.num);
                }
            }
            // Node numbers start at 1, so 0 never names a real node.
            return (0);
        }
        /// <summary>
        /// Torna il valore di H calcolato al nodo
        /// </summary>
        /// <param name="num">Numero del nodo</param>
        /// <returns></returns>
        public double getNodoH(int num) {
            TNodo n = findNodo(num);
            if (!object.Equals(n, null)) {
                return (n.H);
            }
            return (0);
        }
        /// <summary>
        /// Torna il valore di Q al nodo
        /// </summary>
        /// <param name="num">Numero del nodo</param>
        /// <returns></returns>
        public double getNodoQ(int num) {
            TNodo n = findNodo(num);
            if (!object.Equals(n, null)) {
                // Ordinary nodes report Q and hydrants report Q plus the drawn Qidr. Any other
                // accessorio value reports 0.
                if(n.accessorio == 0)
                    return (n.Q);
                if (n.accessorio == 1)
                    return (n.Q + n.Qidr);
                return 0;
            }
            return (0);
        }
        /// <summary>
        /// Torna il valore di Q calcolato nel tratto (in l/s)
        /// </summary>
        /// <param name="num">Numero del tratto</param>
        /// <returns></returns>
        public double getTrattoQ(int num) {
            TTratto t = findTratto(num);
            if (!object.Equals(t, null)) {
                // Pipe flows are held in m³/s and reported in l/s.
                return (t.Q * 1000);
            }
            return (0);
        }
        /// <summary>
        /// Torna il valore di DY calcolato nel tratto
        /// </summary>
        /// <param name="num">Numero del tratto</param>
        /// <returns></returns>
        public double getTrattoDH(int num) {
            TTratto t = findTratto(num);
            if (!object.Equals(t, null)) {
                return (t.dY);
            }
            return (0);
        }
        /// <summary>
        /// Torna il valore della velocità  calcolata nel tratto
        /// </summary>
        /// <param name="num">Numero del tratto</param>
        /// <returns>Velocità del tratto</returns>
        public double getTrattoV(int num) {
            TTratto t = findTratto(num);
            if (!object.Equals(t, null)) {
                // Velocity uses the bore D − 2·spess. Example: Q 0.01, D 0.11, spess 0.005 gives
                // 0.01/0.007854 ≈ 1.27 m/s.
                return (Math.Abs((t.Q / (Math.PI * Math.Pow((t.D - 2 * t.spess), 2) / 4))));
            }
            return (0);
        }
        /// <summary>
        /// Torna il valore di H calcolato al nodo iniziale
        /// </summary>
        /// <param name="num">Numero del tratto</param>
        /// <returns>H in m.c.a.</returns>
        public double getTrattoHIni(int num) {
            TTratto t = findTratto(num);
            if (!object.Equals(t, null)) {
                return (getNodoH(t.num1));
            }
            return (0);
        }
        /// <summary>
        /// Torna il valore di H calcolato al nodo finale
        /// </summary>
        /// <param name="num">Numero del tratto</param>
        /// <returns>H in m.c.a.</returns>
        public double getTrattoHEnd(int num) {
            TTratto t = findTratto(num);
            if (!object.Equals(t, null)) {
                return (getNodoH(t.num2));
            }
            return (0);
        }
        /// <summary>
        /// Somma le portate uscenti nei nodi calcolati
        /// </summary>
        /// <returns>Somma delle portate dei nodi</returns>
        public double getSumQNodi() {
            double sum = 0;
            for (int i = 1; i <= NodiQ.Count; i++) {
                sum = sum + NodiQ[i - 1].Q;

            }
            return (sum);
        }
        /// <summary>
        /// Torna il numro di nodi nei quali è stata assegnata una portata
        /// </summary>
        /// <returns>numero di nodi con Q>0</returns>
        public int getNumQNodi() {
            int n = 0;
            for (int i = 1; i <= NodiQ.Count; i++) {
                if (NodiQ[i - 1].Q > 0) {
                    n++;
                }

            }
            return (n);
        }
        /// <summary>
        /// Somma le portate distribuite e allacciate nei tratti
        /// </summary>
        /// <returns>Somma delle portate dei tratti</returns>
        public double getSumQTratti() {
            double sum = 0;
            for (int i = 1; i <= Tratti.Count; i++) {
                sum = sum + Tratti[i - 1].Qd + Tratti[i - 1].Qa;

            }
            return (sum);
        }
        /// <summary>
        /// Torna il numro di tratti nei quali è stata assegnata una portata
        /// </summary>
        /// <returns>numero di tratti con Q>0</returns>
        public int getNumQTratti() {
            int n = 0;
            for (int i = 1; i <= Tratti.Count; i++) {
                if (Tratti[i - 1].Qd > 0 || Tratti[i - 1].Qa > 0) {
                    n++;
                }

            }
            return (n);
        }

        public int getNumIdranti() {
            int n = 0;
            for (int i = 1; i <= NodiQ.Count; i++) {
                if (NodiQ[i - 1].accessorio == 1) {
                    n++;
                }

            }
            return (n);
        }

        public static double getDefaultScabrezza(string Formula) {
            if (Formula.Equals(_ListofFormulaEx[0])) {
                return 2; // mm Darcy-Weisbach-Colebrook   eps ~ 1,5*10^-3 (tubazioni acciaio nuove)
            }
            if (Formula.Equals(_ListofFormulaEx[1])) {
                return 70; // m^1/3/s Gauckler-Strickler
            }
            if (Formula.Equals(_ListofFormulaEx[2])) {
                return 0.001;
            }
            if (Formula.Equals(_ListofFormulaEx[3])) {
                return 0.001;
            }
            // Formula names that are not listed, including the last entry of _ListofFormulaEx, get
            // the Gauckler-Strickler default.
            return 70;
        }


        public static sezIdr.TipoFormulaPR getTipoFormula(string formula) {
            if (formula.Equals(_ListofFormulaEx[0])) {
                return sezIdr.TipoFormulaPR.CW;
            }
            if (formula.Equals(_ListofFormulaEx[1])) {
                return sezIdr.TipoFormulaPR.GS;
            }
            if (formula.Equals(_ListofFormulaEx[2])) {
                return sezIdr.TipoFormulaPR.HW;
            }
            if (formula.Equals(_ListofFormulaEx[3])) {
                return sezIdr.TipoFormulaPR.MON;
            }

            // Formula names that are not listed fall back to Gauckler-Strickler.
            return sezIdr.TipoFormulaPR.GS;
        }


        #endregion
        #region Costruzione Rete Idraulica

        /// <summary>
        /// Aggiunge un nodo idrante
        /// </summary>
        /// <param name="x">coordinata del punto</param>
        /// <param name="y">coordinata del punto</param>
        /// <param name="z">coordinata del punto</param>
        /// <param name="eps">range valido come coordinata [m.]</param>
        /// <returns>Numero del nodo</returns>
        public int addNodoIdrante(double x, double y, double z, double Q, double eps, double K, string linkName) {
            int res = addNodoQ(x, y, z, Q, eps, linkName);
            if (res > 0) {
                // If the point matched an existing node, that node becomes the hydrant and keeps
                // its previous Q.
                TNodo n = GetNodo(res);
                // Setta il coefficiente dell'idrante
                n.accessorio = 1; // idrante
                n.coeffIdr = K; // coefficiente di efflusso dell'idrante
            }
            // Set for every call, whether the node was new or existing.
            IsIdranti = true;
            return res;
        }
        /// <summary>
        /// Aggiunge un nodo a portata assegnata
        /// </summary>
        /// <param name="pt">punto di inizio</param>
        /// <param name="Q">Portata assegnata</param>
        /// <param name="eps">eps per controllo posizione</param>
        /// <returns>numero del nodo</returns>
        public int addNodoQ(point3D pt, double Q, double eps, string linkName) {
            return (addNodoQ(pt.x, pt.y, pt.z, Q, eps, linkName));
        }
        /// <summary>
        /// Aggiunge un nodo a portata assegnata
        /// </summary>
        /// <param name="x">coordinata del punto</param>
        /// <param name="y">coordinata del punto</param>
        /// <param name="z">coordinata del punto</param>
        /// <param name="Q">Portata assegnata</param>
        /// <param name="eps">range valido come coordinata [m.]</param>
        /// <returns>Numero del nodo</returns>
        public int addNodoQ(double x, double y, double z, double Q, double eps, string linkName) {
            int num = 0;
            int n = findNodo(x, y, z, eps);
            // A point matching any existing node, fixed-head or not, returns that node unchanged.
            // The new Q and linkName are dropped.
            if (n != 0) {
                num = n;    // Nodo già inserito
            }
            else {
                // Numbers run over both lists together, so they stay unique and consecutive as
                // long as nodes are only added.
                num = NodiH.Count + NodiQ.Count + 1;
                TNodo nod = new TNodo(num, 2, x, y, z, 0, Q); // 2. nodo P assegnata
                nod.linkName = linkName;
                NodiQ.Add(nod);
            }

            return (num);
        }
        /// <summary>
        /// Aggiunge un nodo a carico assegnato
        /// </summary>
        /// <param name="x">coordinata del punto</param>
        /// <param name="y">coordinata del punto</param>
        /// <param name="z">coordinata del punto</param>
        /// <param name="H">H da assegnare al nodo</param>
        /// <param name="eps">range valido come coordinata [m.]</param>
        /// <returns>Numero del nodo</returns>
        public int addNodoH(double x, double y, double z, double H, double eps, string linkName) {
            int num = 0;
            int n = findNodo(x, y, z, eps);
            if (n != 0) {
                num = n;    // Nodo già inserito
            }
            else {
                num = NodiH.Count + NodiQ.Count + 1;
                TNodo nod = new TNodo(num, 1, x, y, z, H, 0); // 1: nodo H assegnato
                nod.linkName = linkName;
                NodiH.Add(nod);
            }

            return (num);
        }

        /// <summary>
        /// Aggiunge il tratto di calcolo
        /// </summary>
        /// <param name="num1">Num Nodo iniziale</param>
        /// <param name="num2">Num Nodo finale</param>
        /// <param name="L">Lunghezza</param>
        /// <param name="D">Diametro</param>
        /// <param name="spess">Spessore</param>
        /// <param name="eps">Scabrezza (può essere modificata dalla formula di moto)</param>
        /// <param name="Qd">Portata distribuita nel tratto</param>
        /// <returns>Numero del tratto aggiunto</returns>
        public int addTratto(int num1, int num2, double L, double D, double spess, double eps, double Qd) {
            return (addTratto(num1, num2, L, D, spess, eps, Qd, "*"));
        }
        public int addTratto(int num1, int num2, double L, double D, double spess, double eps, double Qd, string linkName) {
            // Pipe numbers are list position + 1, which findTratto and the incidence rows both
            // rely on.
            int num = Tratti.Count + 1;
            TTratto t = new TTratto(num, num1, num2, L, D, spess, eps, Qd);
            t.linkName = linkName;
            Tratti.Add(t);

            return (num);
        }

        /// <summary>
        /// Assegna la portata distribuita agli allacciamenti lungo il tratto
        /// </summary>
        /// <param name="linkName">nome dell'arco</param>
        /// <param name="Q">portata distribuita lungo l'arco</param>
        /// <returns></returns>
        public double addAllacciamentoTratto(string linkName, double Q) {
            TTratto tratto = findTrattoByLinkName(linkName);
            if (tratto != null) {
                // Repeated calls for the same link add up. An unknown link returns 0 and changes
                // nothing.
                tratto.Qa += Q;
                return tratto.Qa;
            }
            return 0;
        }
        /// <summary>
        /// Assegna un impianto di sollevamento su un tratto
        /// </summary>
        /// <param name="num">numero del tratto</param>
        /// <param name="prog">Posizione del dispositivo dal nodo iniziale</param>
        /// <param name="curva">curva caratteristica della pompa</param>
        public void setPompa(int num, double prog, point2D[] curva) {
            TTratto t = findTratto(num);
            if (t != null) {
                t.tipoDispositivo = 2; // pompa
                t.xDisp = prog;
                // The curve is kept by reference. Its x values are read as l/s and its y values as
                // m.
                t.curvaPompa = curva;
            }
        }
        /// <summary>
        /// Torna il valore di H calcolato sulla pompa
        /// </summary>
        /// <param name="num">numero del tratto della pompa</param>
        /// <returns>array x='portata', y='dH'</returns>
        public double[] getPompaResult(int num) {
            // Returns [flow in l/s, pump lift in m]. Both stay 0 for a missing pipe or one without
            // a pump.
            double[] results = new double[2];
            TTratto t = findTratto(num);
            if (t != null && t.tipoDispositivo == 2) {
                results[0] = t.Q * 1000;
                results[1] = t.DYdisp;
            }
            return (results);
        }
        /// <summary>
        /// Torna il valore di H calcolato sulla valvola
        /// </summary>
        /// <param name="num">numero del tratto della valvola</param>
        /// <returns>DY calcolato</returns>
        public double getValvolaResult(int num) {
            TTratto t = findTratto(num);
            if (t != null && t.tipoDispositivo == 1) { //valvola
                return (t.dY);
            }
            return (0);
        }

        /// <summary>
        /// Assegna una valvola a farfalla su un tratto
        /// </summary>
        /// <param name="num">numero del tratto</param>
        /// <param name="prog">Posizione del dispositivo dal nodo iniziale</param>
        /// <param name="D">Diametro della valvola</param>
        /// <param name="K">Coefficiente di dipendita della valvola</param>
        /// <param name="DY">salto di pressione assegnato alla valvola</param>
        public void setValvola(int num, double prog, double D, double K, double DY) {
            TTratto t = findTratto(num);
            if (!object.Equals(t, null)) {
                t.tipoDispositivo = 1; // valvola
                t.xDisp = prog;
                // The valve diameter is given in mm and stored in m for the loss formulas.
                t.valvD = D / 1000;
                t.valvK = K;
                t.valvDY = DY;
                // Setting DYdisp lets the valve branch of CalcolaPerditeCarico run even when K or
                // the diameter is zero.
                t.DYdisp = DY; // salto di pressione assegnato alla valvola
            }
        }

        /// <summary>
        /// torna la stringa di messaggio di errore se la scabrezza non è inclusa nel
        /// range valido
        /// </summary>
        /// <param name="formula">Formula applicata</param>
        /// <param name="K">valore della scabrezza tratto</param>
        /// <returns></returns>
        public static string checkScabrezza(string formula, double K) {
            string strRange = null;
            if (formula.Equals(_ListofFormulaEx[1])) {
                strRange = "[10;200]";
            }
            else if (formula.Equals(_ListofFormulaEx[0])) {
                strRange = "[0;5]";
            }
            // Only Gauckler-Strickler and Darcy-Weisbach-Colebrook have a range. Other formulas
            // always pass.
            if (!Object.Equals(strRange, null) && !strRange.Equals("") && !csiRange.inRange(strRange, K)) {
                return "Range non valido: " + K.ToString() + " non è incluso in: " + strRange;
            }
            return ("");
        }
        #endregion
        #region Construzione matrice Incidenze

        /// <summary>
        /// Counts valves (tipoDispositivo 1) and pumps (2). Plain pipes (0) are not counted.
        /// </summary>
        private void check() {
            nPompe = 0;
            nValvole = 0;
            for (int i = 1; i <= Tratti.Count; i++) {
                if (Tratti[i - 1].tipoDispositivo == 1) {
                    nValvole++;
                }
                else if (Tratti[i - 1].tipoDispositivo == 2) {
                    nPompe++;
                }
            }
        }

        /// <summary>
        /// Checks the A12 structure. It returns counts of free nodes by the number of pipes they
        /// touch: 0, 1, 2, 3, 4, and 5 or more.
        /// </summary>
        public int[] checkIncidenza() {
            int[] gruppi = new int[6];
            List<int> scartare = new List<int>();
            //Scarta i tratti isolati incidenza (i due nodi sono esterni)
            for (int i = 1; i <= matA12.getR(); i++) {
                int n1 = 0, n2 = 0;
                bool isNodoUscenteTerminale = false;
                bool isNodoEntranteTerminale = false;
                for (int j = 1; j <= matA12.getC(); j++) {
                    if (matA12.get(i, j) == -1) {
                        // il nodo è entrante
                        isNodoUscenteTerminale = isNodoTerminale(j);
                        n2++;
                    }
                    else if (matA12.get(i, j) == 1) {
                        isNodoEntranteTerminale = isNodoTerminale(j);
                        n1++;
                    }
                }
                // Only A12 is scanned, so a pipe with one end at a fixed-head node also lands
                // here. It is logged and the check goes on.
                if (n1 != 1 || n2 != 1) {
                    addLog("Nella riga: " + i.ToString() + " della matrice di incidenza non c'è un solo nodo entrante e uscente");
                    scartare.Add(i);
                }
                else if (isNodoEntranteTerminale & isNodoUscenteTerminale) {
                    // i due nodi dell'arco sono terminali
                    msg.Add("Tratto: " + Tratti[i-1].linkName + " isolato");
                    addLog("Nella riga: " + i.ToString() + " della matrice di incidenza il tratto e collegato a due nodi terminali->isolato");
                }
            }
            // Controlla gruppi di nodi
            for (int i = 1; i <= matA12.getC(); i++) {
                int n1 = 0, n2 = 0;
                for (int j = 1; j <= matA12.getR(); j++) {
                    if (matA12.get(j, i) == -1) {
                        // il nodo è entrante
                        n2++;
                    }
                    else if (matA12.get(j, i) == 1) {
                        n1++;
                    }
                }
                if (n1 + n2 == 0) {
                    gruppi[0]++; // un nodo isolato
                    addLog("Matrice di incidenza non corretta nel nodo: " + i.ToString() + " ->nodo isolato");
                }
                else if (n1 + n2 == 1) {
                    gruppi[1]++; // nodo terminale
                }
                else if (n1 + n2 == 2) {
                    gruppi[2]++;
                }
                else if (n1 + n2 == 3) {
                    gruppi[3]++;
                }
                else if (n1 + n2 == 4) {
                    gruppi[4]++;
                }
                else if (n1 + n2 >= 5) {
                    gruppi[5]++;
                }
                // Portata nulla nei nodi terminali
                if (n1 + n2 == 1 & NodiQ[i - 1].Q == 0) {
                    // A free node on a single pipe must draw a concentrated flow, otherwise the
                    // run stops. Column i is the i-th entry of NodiQ.
                    throw new Exception("Nodo terminale: n" + NodiQ[i - 1].num.ToString() + "(" + NodiQ[i - 1].linkName + ") senza portata!");
                }
            }
            addLog("#### ANALISI CONFLUENZE");
            addLog("Nodi isolati: " + gruppi[0].ToString());
            addLog("Nodi terminali: " + gruppi[1].ToString());
            addLog("Nodi con due condotte: " + gruppi[2].ToString());
            addLog("Nodi con tre condotte: " + gruppi[3].ToString());
            addLog("Nodi con quattro condotte: " + gruppi[4].ToString());
            addLog("Nodi con cinque o più condotte: " + gruppi[5].ToString());
            // Isolated nodes are logged first and then stop the run, since they give an all-zero
            // row in A.
            if (gruppi[0] > 0)
                throw new Exception(gruppi[0].ToString() + " nodi isolati");

            return gruppi;
        }

        public List<string> checkNodiDuplicati() {
            List<string> er = new List<string>();
            foreach (AcqNet.TNodo n in NodiQ) {
                foreach (AcqNet.TNodo m in NodiQ) {
                    // Compares linkName across the free nodes only. Each duplicated name is
                    // reported once.
                    if (m.num != n.num) {
                        if (m.linkName.Equals(n.linkName)) {
                            string s = "Il nodo: " + n.linkName + " è duplicato";
                            if (!er.Contains(s)) {
                                er.Add(s);
                            }
                        }
                    }
                }
            }
            return er;
        }
        #endregion
        #region Assegnazione portate
        /// <summary>
        /// Assegnazione la portata distribuita in funzione degli abitanti ai nodi
        /// </summary>
        void AssegnaPortateDistribuiteAiNodi() {

            // Azzera le portate distribuite ai nodi
            for (int i = 1; i <= NodiQ.Count; i++) {
                // Cleared first so that repeated runs do not pile up distributed flows.
                NodiQ[i - 1].Qd = 0;
            }

            // Assegna le Qd ai nodi dei tratti
            for (int i = 1; i <= Tratti.Count; i++) {
                TTratto t = Tratti[i - 1];
                // Pipes with neither distributed nor connected flow above zero move nothing.
                if (t.Qd > 0 || t.Qa > 0) {
                    // Both end numbers must exist as nodes, since GetNodo returns null for an
                    // unknown number.
                    TNodo n1 = GetNodo(t.num1);
                    TNodo n2 = GetNodo(t.num2);
                    // Both ends at fixed head: the run stops, because the flow would have no free
                    // node to be drawn from.
                    if (n1.tipo == 1 & n2.tipo == 1) {
                        setError(Err.QdImpossibile.ToString());
                    }
                    else if (n1.tipo == 2 & n2.tipo == 1) {
                        n1.Qd += t.Qd;
                        n1.Qd += t.Qa; // allacciamenti
                    }
                    else if (n1.tipo == 1 & n2.tipo == 2) {
                        n2.Qd += t.Qd;
                        n2.Qd += t.Qa;
                    }
                    else if (n1.tipo == 2 & n2.tipo == 2) {
                        n1.Qd += t.Qd / 2;
                        n1.Qd += t.Qa / 2;
                        n2.Qd += t.Qd / 2;
                        n2.Qd += t.Qa / 2;
                    }
                }
            }
        }
        #endregion
        #region Calcolo Perdite di Carico
        /// <summary>
        /// Azzera i valori della precedente H
        /// </summary>
        public void AzzeraNodiHprec() {
            for (int i = 1; i <= NodiQ.Count; i++) {
                NodiQ[i - 1].Hprec = 0;
            }
        }
        /// <summary>
        /// Assegna i valori precedenti di H e Q
        /// </summary>
        public void AssegnaNodiHprec() {
            for (int i = 1; i <= NodiQ.Count; i++) {
                NodiQ[i - 1].Hprec = NodiQ[i - 1].H;
            }
        }
        /// <summary>
        /// Copying the solved flows lets the next setQini start from this solution instead of the
        /// default.
        /// </summary>
        public void AssegnaTrattiQini() {
            for (int i = 1; i <= Tratti.Count; i++) {
                Tratti[i - 1].Qini = Tratti[i - 1].Q;
            }
        }
        public void AzzeraQIdranti() {
            for (int i = 1; i <= NodiQ.Count; i++) {
                if (NodiQ[i - 1].accessorio == 1) { //Se è un idrante
                    // Clears the hydrant's concentrated Q. Qidr is left as it is.
                    NodiQ[i - 1].Q = 0;
                }
            }
        }
        /// <summary>
        /// Assegna il valore di Q agli idranti a seguito di valore precedente di H
        /// </summary>
        public void AssegnaPortateIdranti() {
            for (int i = 1; i <= NodiQ.Count; i++) {
                if (NodiQ[i - 1].accessorio == 1) { //Se è un idrante
                                                    // Calcola il valore dell'idrante
                    double deltaH = NodiQ[i - 1].H - NodiQ[i - 1].z;
                    if (deltaH > 0) {
                        // Outflow grows with the square root of pressure above ground level.
                        // Example: coeffIdr 2 at H − z = 25 gives Qidr 10, read as l/s by NR_Nodi.
                        NodiQ[i - 1].Qidr = NodiQ[i - 1].coeffIdr * Math.Sqrt(deltaH);
                        addLog("Idrante:" + NodiQ[i - 1].num.ToString() + " P=" + deltaH.ToString("0.##") + " Q=" + NodiQ[i - 1].Qidr.ToString("0.##"));
                    }
                    else {
                        addLog("Pressione negativa all'idrante:" + NodiQ[i - 1].num.ToString() + " P=" + deltaH.ToString("0.##"));
                        // At zero or negative pressure the hydrant draws nothing.
                        NodiQ[i - 1].Qidr = 0; // perdita di pressione negativa
                    }
                }
            }
        }
        /// <summary>
        /// Crea la matrice di incidenza (struttura della rete)
        /// </summary>
        /// <returns></returns>
        public bool MakeIncidenza() {
            // Matrices are allocated only on the first call, with the counts of that moment.
            // CalcolaStart reallocates them before calling, so the sizes track later additions.
            if (Object.Equals(matA10, null)) {
                np = Tratti.Count;
                nn = NodiQ.Count;
                no = NodiH.Count;

                // Crea le matrici
                matA12 = new Matrix(np, nn);
                matA10 = new Matrix(np, no);
            }
            matA10.clear();
            matA12.clear();

            for (int j = 1; j <= nn; j++) {
                TNodo n = NodiQ[j - 1];
                for (int i = 1; i <= np; i++) {
                    TTratto t = Tratti[i - 1];
                    if (t.num1 == n.num) {
                        // A pipe leaving a node gets −1 in that node's column and a pipe entering
                        // it gets +1. A pipe whose two ends are the same node gets only −1.
                        matA12.set(i, j, -1);
                    }
                    else if (t.num2 == n.num) {
                        matA12.set(i, j, 1);
                    }
                }
            }
            addLog("########## MATRICE A12 [" + np.ToString() + "x" + nn.ToString() + "]");
            for (int i = 1; i <= np; i++) {
                string str = "";
                for (int j = 1; j <= nn; j++) {
                    str = str + matA12.get(i, j).ToString("0") + " ";
                }
                addLog(i.ToString("000") + ": " + str);
            }
            addLog("##########");
            for (int j = 1; j <= no; j++) {
                TNodo n = NodiH[j - 1];
                for (int i = 1; i <= np; i++) {
                    TTratto t = Tratti[i - 1];
                    if (t.num1 == n.num) {
                        // Same convention for the fixed-head nodes. A pipe between two free nodes
                        // has no entry in A10.
                        matA10.set(i, j, -1);
                    }
                    else if (t.num2 == n.num) {
                        matA10.set(i, j, 1);
                    }
                }
            }
            addLog("########## MATRICE A10 [" + np.ToString() + "x" + no.ToString() + "]");
            for (int i = 1; i <= np; i++) {
                string str = "";
                for (int j = 1; j <= no; j++) {
                    str = str + matA10.get(i, j).ToString("0") + " ";
                }
                addLog(i.ToString("000") + ": " + str);
            }
            addLog("##########");
            return true;
        }
        /// <summary>
        /// Assegna il valore di N nei tratti in base alla formula selezionata
        /// </summary>
        public void AssegnaN() {
            for (int i = 1; i <= Tratti.Count; i++) {
                if (Formula == 0) {
                    Tratti[i - 1].N = 2;
                }
                else if (Formula == 1) {
                    Tratti[i - 1].N = 2;
                }
                else if (Formula == 2) {
                    // For Hazen-Williams the exponent comes from coeff_a, and Formula 2 reads eps
                    // and coeff_b for R. The caller must set all three.
                    Tratti[i - 1].N = Tratti[i - 1].coeff_a;
                }
            }
        }
        public bool ConfrontaH(double epsMax) {
            bool res = true;
            for (int j = 1; j <= NodiQ.Count; j++) {
                // Relative change in percent against the previous head. The check stops at the
                // first node that exceeds epsMax.
                double perc = Math.Abs(NodiQ[j - 1].H - NodiQ[j - 1].Hprec) / Math.Abs(NodiQ[j - 1].Hprec) * 100.0;
                if (perc > epsMax) {
                    res = false;
                    break;
                }
            }
            return res;
        }
        /// <summary>
        /// Calcola la portata nei tratti e le perdite di carico lungo le condotte con i dati di rete assegnati
        /// </summary>
        public void Calculate() {
            addLog("->Calculate()");
            IsCalc = false;

            // Counts valves and pumps before they are logged below.
            check();

            // Hprec is reset only when hydrants exist and hydrant calculation is on.
            if (IsIdranti && CalcIdranti) { // azzera le precedenza H dai nodi se ci sono idranti reti ad anello
                AzzeraNodiHprec();
            }

            // Report sui dati di Input
            addLog("############################## DATI DI INPUT");
            addLog("Numero di nodiH: " + NodiH.Count.ToString());
            for (int i = 1; i <= NodiH.Count; i++) {
                string c = NodiH[i - 1].x.ToString("0.##") + "," + NodiH[i - 1].y.ToString("0.##") + "," + NodiH[i - 1].z.ToString("0.##");
                addLog("NodoH('"+NodiH[i-1].linkName+"'): n" + NodiH[i - 1].num.ToString() + " " + NodiH[i - 1].H.ToString() + " ->(" + c + ")");
            }
            double sumQNodi = 0; // conta la portata complessiva
            addLog("Numero di nodiQ: " + NodiQ.Count.ToString());
            for (int i = 1; i <= NodiQ.Count; i++) {
                string s = "";
                string c = NodiQ[i - 1].x.ToString("0.##") + "," + NodiQ[i - 1].y.ToString("0.##") + "," + NodiQ[i - 1].z.ToString("0.##");
                if (NodiQ[i - 1].accessorio == 1) {
                    s = " [idrante]";
                }
                sumQNodi += NodiQ[i - 1].Q;
                addLog("NodoQ('" + NodiQ[i - 1].linkName + "'): n" + NodiQ[i-1].num.ToString() + " " + NodiQ[i - 1].Q.ToString() + " ->(" + c + ")" + s);
            }
            addLog("Portata erogata ai nodi: " + ExtConvert.ToString(sumQNodi, 4));
            addLog("Numero di tratti: " + Tratti.Count.ToString());
            for (int i = 1; i <= Tratti.Count; i++) {
                addLog("Tratto('" + Tratti[i - 1].linkName + "'): t" + Tratti[i - 1].num.ToString() + " n" + Tratti[i - 1].num1.ToString() + " n" + Tratti[i - 1].num2.ToString() + " eps=" + Tratti[i - 1].eps.ToString("0.######") + " a=" + Tratti[i - 1].coeff_a.ToString("0.##") + " b=" + Tratti[i - 1].coeff_b.ToString("0.##") + " L=" + Tratti[i - 1].L.ToString("0.##"));
            }
            addLog("Numero di idranti: " + getNumIdranti().ToString());
            addLog("Numero di valvole: " + nValvole.ToString());
            addLog("Numero di pompe: " + nPompe.ToString());
            // Formula must index _ListofFormulaEx, otherwise this line throws before any solving.
            addLog("Formula: " + _ListofFormulaEx[Formula]);
            double sumQ = getSumQNodi();
            int nNodiConQ = getNumQNodi();
            double sumQt = getSumQTratti();
            int nTrattiConQ = getNumQTratti();
            addLog("Portata concentrate in " + nNodiConQ.ToString() + " nodi: " + sumQ.ToString("0.##"));
            addLog("Portata distribuite in " + nTrattiConQ.ToString() + " tratti e riportate nei nodi: " + sumQt.ToString("0.##"));
            addLog("Portata erogata totale: " + (sumQ + sumQt).ToString("0.##"));
            addLog("###########################################");
            // N must be set before solving: GetInvN divides by it, and Formula values other than
            // 0, 1 or 2 leave it unchanged.
            AssegnaN();
            // NR_Nodi reads NodiQ Qd, so distributed flows must be moved to the nodes before the
            // solve. Qidr is used as it stands and is not recomputed here.
            AssegnaPortateDistribuiteAiNodi();
            CalcolaStart(); // stima portate nei tratti
            // Relies on the R values left by the last GetInvA11 calls inside the solve.
            CalcolaPerditeCarico(); // calcola le portate e le perdite di pressioni
            addLog("#RISULTATI PORTATE NEI TRATTI");
            for (int i = 1; i <= Tratti.Count; i++) {
                addLog("Tratto " + i.ToString() + ": Q[l/s]=" + Tratti[i - 1].Q.ToString("0.####"));
            }
            // Set only when every step succeeded. After an exception getGrafo exports the input
            // data only.
            IsCalc = true;
            addLog("<-Calculate()");
        }
        /// <summary>
        /// Calcola le portate iniziali lungo i tratti
        /// </summary>
        public void CalcolaStart() {
            // Starts every pipe at Qini and repeats NR_Nodi until the largest per-pipe flow change
            // stops changing by more than precisione, for at most nMax passes. Afterwards it fills
            // Q for the fixed-head nodes.
            addLog("->CalcolaStart()");
            int i, cont;
            // Reaching this cap ends the loop without an error. The flows are those of the last
            // pass.
            int nMax = 200; // ripetizioni massime
            double valp, res, resPrec;
            // A tiny nonzero start, so the first difference res − resPrec is about res itself.
            res = resPrec = 1e-100; // Valore random per iniziare

            // Dati nodo e tratto singolo
            // Verifica se il nodo ha portata nulla allora il tratto rimane bloccato
            TNodo n;
            TTratto t = null;
            np = Tratti.Count;
            nn = NodiQ.Count;
            no = NodiH.Count;
            addLog("Numero massimo di iterazioni: " + nMax.ToString());
            addLog("Precisione: " + precisione.ToString());
            addLog("Crea matrici");
            // crea matrici
            Matrix mQp = new Matrix(np, 1, 0.1); // portate solo di tentativo
            // Matrices are reallocated on every run so their sizes match the current node and pipe
            // counts. MakeIncidenza then sees a non-null matA10 and only clears them.
            matA12 = new Matrix(np, nn);
            matA10 = new Matrix(np, no);
            matb = new Matrix(nn, 1);
            matx = new Matrix(np, 1);
            matA = new Matrix(nn, nn);
            matInvA = new Matrix(nn, nn);
            matQd = new Matrix(nn, 1);
            if (!MakeIncidenza()) {
                throw new Exception("Err_Internal");
            }
            // Check incidenza
            checkIncidenza();
            addLog("Inizializza le portate iniziali Q=A");
            // Inizializza le portate iniziali Q=A
            for (i = 1; i <= np; i++) {
                Tratti[i - 1].setQini();
                addLog("Tratto " + i.ToString() + "=" + Tratti[i - 1].Q.ToString("0.######"));
            }
            // Ciclo NR (Nodi)
            for (cont = 1; cont <= nMax; cont++) {
                addLog("--------------- Iterazione: " + cont.ToString());
                this.NR_Nodi();
                resPrec = res;
                res = 0.0;

                // Calcola la differenza tra le portate in entrata e quelle in uscita
                for (i = 1; i <= np; i++) {
                    double Qn = Tratti[i - 1].Q;
                    valp = mQp.get(i, 1);
                    if (Math.Abs(Qn - valp) > res) {
                        res = Math.Abs(Qn - valp);
                    }
                }
                addLog("Scarto: " + res.ToString("0.########"));
                addLog("Scarto%: " + Math.Abs(res - resPrec).ToString("0.########"));
                // The test is on how much the largest change itself moved between passes, not on
                // the change being small.
                if (Math.Abs(res - resPrec) < precisione) {
                    // At least three passes always run before an early exit.
                    if (cont > 2) {
                        addLog("=====> Scarto OK uscita all'iterazione: " + cont.ToString()); ;
                        break;
                    }
                }
                // Salva il vecchio valore per il controllo della differenza tra le velocità
                addLog("Aggiorna portate");
                for (i = 1; i <= np; i++) {
                    mQp.set(i, 1, Tratti[i - 1].Q);
                }
            }
            addLog("Calcola le portate nei nodi a Q.P. nota");
            // Calcola le portate nei nodi a Q.P. nota
            for (i = 1; i <= no; i++) { // nodi
                n = NodiH[i - 1];
                n.Q = 0;
                for (int j = 1; j <= np; j++) { // tratti
                    t = Tratti[j - 1];
                    // A10 holds +1 where the pipe ends at the node (num2) and −1 where it starts
                    // (num1). The net flow is stored in l/s.
                    if (matA10.get(j, i) == 1) { // + esce
                        n.Q = n.Q + t.Q * 1000; // Lt
                    }
                    else if (matA10.get(j, i) == -1) { // - entra
                        n.Q = n.Q - t.Q * 1000; // Lt
                    }
                }
            }
            // Controlla che resistenze concentrate non siano incongruenti
            addLog("Controllo congruenza dispositivi");
            ControlloCongruenzaDispositivi();
            addLog("<-CalcolaStart()");
        }

        public void ControlloCongruenzaDispositivi() {
        }
        /// <summary>
        /// Controlla che il nodo sia terminale
        /// </summary>
        /// <param name="k">indice del nodo</param>
        /// <returns></returns>
        public bool isNodoTerminale(int k) {
            // Calcola il numero di tubazioni nel nodo (entrante più uscente)
            int n1 = 0;
            // k is a column of A12, that is a position in NodiQ, not a node number.
            int n2 = 0;
            for (int j = 1; j <= matA12.getR(); j++) { // per ogni tratto
                if (matA12.get(j, k) == -1) {
                    // il nodo è uscente
                    n2++;
                }
                else if (matA12.get(j, k) == 1) {
                    n1++;
                }
            }
            if (n1 + n2 == 1) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Calcola il delta di carico dovuto alla pompa
        /// </summary>
        /// <param name="Q">Portata</param>
        /// <param name="curvaPompa">Curva caratteristica della pompa </param>
        /// <returns>delta carico correttivo</returns>
        public double GetDYPompa(double Q, point2D[] curvaPompa) {
            int i;
            double DY = 0;
            double portata, delta, deltahOff, portataMax;
            DY = 0;
            // setError always throws, so a null curve never reaches the Length checks below.
            if (curvaPompa == null) {
                setError("Errore interno: curva pompa");
            }
            // A single duty point (x in l/s, y in m) becomes a curve with shut-off head 4/3·y,
            // falling with Q². Example: (10, 30) gives shut-off 40 m, delta = 10/0.01² = 100000,
            // and a zero-head flow of sqrt(40/100000) = 0.02 m³/s, always twice the duty flow. At
            // 0.01 m³/s the result is −30.
            if (curvaPompa.Length == 1) { // solo punto di lavoro
                deltahOff = curvaPompa[0].y * 4.0 / 3.0;
                delta = (deltahOff - curvaPompa[0].y) / (Math.Pow(curvaPompa[0].x / 1000.0, 2)); // curva con due rami lineari
                portataMax = Math.Sqrt(deltahOff / delta); // portata con prev = 0
                portata = Math.Abs(Q);
                if (portata > portataMax) {
                    // portata solo in mandata
                    DY = 0;
                }
                else {
                    // The result is negative: a pump gain is carried as a negative head loss.
                    // Callers negate it where a positive lift is wanted.
                    DY = -(deltahOff - delta * Math.Pow(portata, 2)); // DY viene usato sempre come + nei conti
                }
                return (DY);
            }

            // Three points are fitted by Regression.Power3. The code reads P[0] + P[1]·Q^P[2] as
            // the head and P[3] as the flow above which the pump gives nothing.
            if (curvaPompa.Length == 3) {
                portata = Math.Abs(Q);
                try {
                    double[] P = ExtMath.Regression.Power3(curvaPompa[0], curvaPompa[1], curvaPompa[2]);
                    if (P != null && portata > P[3]) {
                        // portata solo in mandata
                        DY = 0;
                    }
                    else {
                        DY = -(P[0] + P[1] * Math.Pow(portata, P[2]));
                    }
                }
                catch {
                    // Any failure of the fit, including a null result indexed in the else branch,
                    // yields a zero head from the pump.
                    return 0;
                }
                return (DY);
            }
            // Interpola tra i dati della pompa
            portata = Math.Abs(Q);
            // With any other point count the curve is interpolated linearly between points whose x
            // must increase. Example: (0, 50), (10, 40), (20, 25) at 0.015 m³/s gives 40 − 7.5 =
            // 32.5, returned as −32.5.
            if (portata <= curvaPompa[curvaPompa.Length - 1].x / 1000) { // portata interna dni dati di funzionamento portata in l/s dH in m.
                for (i = 1; i < curvaPompa.Length; i++) {
                    if (portata >= curvaPompa[i - 1].x / 1000 && portata <= curvaPompa[i].x / 1000) {
                        DY = -(curvaPompa[i - 1].y + (portata - curvaPompa[i - 1].x / 1000) *
                        (curvaPompa[i].y - curvaPompa[i - 1].y) / ((curvaPompa[i].x / 1000 - curvaPompa[i - 1].x / 1000)));
                        return DY;
                    }
                }
            }
            else {
                // Flows beyond the last curve point abort the whole calculation.
                setError("Errore interno: pompa insufficiente per la portata [l/s]: " + (portata * 1000).ToString("0.##"));
            }
            // A flow below the first point's x matches no segment and returns 0.
            return (DY);
        }
        /// <summary>
        /// Torna il nodo con il numero indicato
        /// </summary>
        /// <param name="num">numero del nodo</param>
        /// <returns></returns>
        public TNodo GetNodo(int num) {
            // Free nodes are searched first, then fixed-head nodes. Returns null when the number
            // is absent.
            for (int i = 1; i <= NodiQ.Count; i++) {
                if (NodiQ[i - 1].num == num) {
                    return (NodiQ[i - 1]);
                }
            }
            for (int i = 1; i <= NodiH.Count; i++) {
                if (NodiH[i - 1].num == num) {
                    return (NodiH[i - 1]);
                }
            }
            return (null);
        }

        /// <summary>
        /// Recomputes each pipe's loss from R, N and the device, then compares it with the solved
        /// head difference of its end nodes. A mismatch over 0.1 m stops with an exception.
        /// </summary>
        public void CalcolaPerditeCarico() {
            // Calcola le resistenze concentrate e riporta i correttivi nella matrice
            addLog("#CONTROLLO PERDITE DI CARICO");
            for (int j = 1; j <= Tratti.Count; j++) { // tratti
                TTratto t = Tratti[j - 1];
                t.DYc = 0;
                t.dY = 0;
                TNodo n1 = GetNodo(t.num1);
                TNodo n2 = GetNodo(t.num2);
                // With zero R or zero flow the continuous loss stays 0 rather than evaluating a
                // power of zero.
                if (t.R != 0 && t.Q != 0) {
                    t.DYc = t.R * Math.Pow(Math.Abs(t.Q), t.N);
                }

                if (t.tipoDispositivo == 0) { //********************** Condotta standard
                    t.dY = t.DYc;
                }
                else if (t.tipoDispositivo == 1 && (t.valvD > 0 && t.valvK != 0 || t.DYdisp > 0)) { //********************** Valvola
                    // Example: K = 2, Q = 0.01 m³/s, valvD = 0.1 m gives
                    // 2·1e-4/(2·9.81·(0.007854)²) ≈ 0.165 m.
                    t.DYkdisp = t.valvK * Math.Pow(Math.Abs(t.Q), 2) / (9.81 * 2 * Math.Pow(Math.PI, 2) / 16 * Math.Pow(t.valvD, 4));
                    t.dY = t.DYc + t.DYkdisp + t.DYdisp; // Assumo che il dispositivo vada messo prima del nodo finale del tratto (n2)
                }
                else if (t.tipoDispositivo == 2) { //********************** Pompa
                    // GetDYPompa returns the lift as a negative value, so DYdisp holds it as
                    // positive and it is subtracted from the friction loss.
                    t.DYdisp = -GetDYPompa(t.Q, t.curvaPompa);
                    t.dY = t.DYc - t.DYdisp;
                }
                // Only an excess of |dY| over the head difference is checked. A smaller loss
                // passes.
                if (Math.Abs(t.dY) - Math.Abs(n1.H - n2.H) > 0.1) {
                    addLog("CONTROLLO Perdita di carico: tratto: ('" + Tratti[j - 1].linkName + "'): t" + t.num.ToString() + " n" + Tratti[j - 1].num1.ToString() + " n" + Tratti[j - 1].num2.ToString() + " " + t.dY.ToString("0.##") + " invece di" + Math.Abs(n1.H - n2.H).ToString());
                    throw new Exception("Errore di congruenza rete nel tratto: " + t.linkName);
                }
                addLog("Tratto: ('" + Tratti[j - 1].linkName + "'): t" + t.num.ToString() + " n" + Tratti[j - 1].num1.ToString() + " n" + Tratti[j - 1].num2.ToString() + " H1=" + n1.H.ToString("0.##") + " H2=" + n2.H.ToString("0.##") + " DH=" +  t.dY.ToString("0.##") + " Q=" + (t.Q * 1000).ToString("0.##") + " L=" + t.L.ToString("0.##"));
            }
        }
        /// <summary>
        /// Calcola l'ultima portata per il giro di calcolo
        /// </summary>
        public bool NR_Nodi() {
            // One pass of the node-head/pipe-flow solve. Free-node heads come from A·H = b. A sums
            // A12(k,i)·A12(k,j)/(N·A11) over the pipes, and b comes from the current flows, the
            // fixed heads, the device heads and the demands. The pipe flows are then updated from
            // those heads. Rows of A12 follow Tratti and columns follow NodiQ, so neither list may
            // be reordered between MakeIncidenza and this call.
            addLog("->NR_Nodi()");
            double Qres, Qd, Hn;
            Qd = 0; // portata della valvola
            // Calcola le portate Q*A11 matx
            addLog("prepara matrice X");
            // x = A11⁻¹·(A10·H0 + device heads) + Q for each pipe. The valve head and the pump
            // head (negative for a lift) enter exactly like a fixed head difference.
            for (int i = 1; i <= np; i++) { // per ogni tratto
                Qres = 0;
                // Componente nodi a P assegnata
                for (int j = 1; j <= no; j++) { // nodi a P assegnata
                    Qres = Qres + GetA10(i, j) * NodiH[j - 1].H;
                }
                Qres = Qres * GetInvA11(i);
                Qd = 0;
                if (Tratti[i - 1].tipoDispositivo == 1) { // valvola
                    Qd = Tratti[i - 1].valvDY * GetInvA11(i);
                }
                if (Tratti[i - 1].tipoDispositivo == 2) { // pompa
                    Qd = Qd + GetDYPompa(Tratti[i - 1].Q, Tratti[i - 1].curvaPompa) * GetInvA11(i);
                }
                Qres = Qres + Qd;
                Qres = Qres + Tratti[i - 1].Q;
                matx.set(i, 1, Qres);
            }
            // Matrice b
            addLog("prepara matrice b");
            // b starts as Σ A12(j,i)·x_j/N_j for each free node.
            for (int i = 1; i <= nn; i++) {
                Qres = 0;
                for (int j = 1; j <= np; j++) {
                    Qres = Qres + matx.get(j, 1) * (GetA12(j, i) * GetInvN(j));
                }
                matb.set(i, 1, Qres);
            }
            // The flow imbalance at the node (demand minus Σ A12·Q) is added to b.
            for (int i = 1; i <= nn; i++) { // Controlla le portate totali Qd
                Qres = 0;
                for (int j = 1; j <= np; j++) {
                    Qres = Qres + GetA12(j, i) * Tratti[j - 1].Q;
                }
                Hn = matb.get(i, 1);
                // Node demands are in l/s and pipe flows in m³/s, hence the division. The
                // concentrated, distributed and hydrant flows are all drawn from the node.
                double Qx = (NodiQ[i - 1].Q + NodiQ[i - 1].Qd + NodiQ[i - 1].Qidr) / 1000;
                matb.set(i, 1, Hn + Qx - Qres);
            }
            // b is negated as a whole, so the system solved below is A·H = −b.
            for (int i = 1; i <= nn; i++) { // Matrice b negativa
                Qres = -matb.get(i, 1);
                matb.set(i, 1, Qres);
            }
            // Critaterio di convergenza: Hv
            addLog("prepara matrice A");
            // A = Σ_k A12(k,i)·A12(k,j)·A11⁻¹(k)/N(k). Only pipes touching column j contribute.
            for (int i = 1; i <= nn; i++) {
                bool zeroLine = true;
                for (int j = 1; j <= nn; j++) {
                    Qres = 0;
                    for (int k = 1; k <= np; k++) {
                        try {
                            double Ak = GetA12(k, j);
                            if (Ak != 0) {
                                double val2 = (GetInvA11(k) * GetInvN(k));
                                Qres = Qres + val2 * GetA12(k, i) * Ak;  // ^|(n-1)
                            }
                        }
                        catch {
                            throw new Exception("Err_Internal: prepare matrix A");
                        }
                    }
                    if (Qres != 0) {
                        zeroLine = false;
                    }
                    matA.set(i, j, Qres);
                }
                // A free node touched by no pipe leaves an all-zero row and a singular A, so the
                // solve stops here instead.
                if (zeroLine) {
                    throw new Exception("Err_Internal: all zero in matrix A");
                }
            }
            addLog("inverti matrice A");
            try {
                // Matrix.Inv failures are reported as Err_Internal, and a NaN in the inverse is
                // caught just below.
                matInvA.Inv(matA); // Facendo l'inversa della matrice
            }
            catch {
                throw new Exception("Err_Internal: inverse matrix A");
            }
            addLog("calcola matrice H=InvA/b");
            for (int i = 1; i <= nn; i++) {
                Qres = 0;
                for (int j = 1; j <= nn; j++) {
                    double InvA = matInvA.get(i, j);
                    if(double.IsNaN(InvA)) {
                        throw new Exception("Err_Internal: rete incongruente NaN");
                    }
                    Qres = Qres + InvA * matb.get(j, 1);
                }
                // The solved heads overwrite NodiQ H directly. Hprec is left for the caller's own
                // convergence check.
                NodiQ[i-1].H = Qres;
            }

            // Calcola con i nuovi dati le portate
            addLog("calcola matrice X");
            // Recomputed from the heads just solved. The valve and pump terms use the flow from
            // before this pass, since Q is only updated at the end.
            for (int i = 1; i <= np; i++) { // per ogni tratto
                Qres = 0;
                // Componente nodi a P assegnata
                for (int j = 1; j <= no; j++) { // nodi a P assegnata
                    Qres = Qres + GetA10(i, j) * NodiH[j - 1].H;
                }

                if (Tratti[i - 1].tipoDispositivo == 1) {
                    Qres = Qres + Tratti[i - 1].valvDY;
                }
                if (Tratti[i - 1].tipoDispositivo == 2) {
                    Qres = Qres + GetDYPompa(Tratti[i - 1].Q, Tratti[i - 1].curvaPompa); // La pompa non dipende da N
                }
                matx.set(i, 1, Qres);
            }

            // Calcolo del NR
            for (int i = 1; i <= np; i++) {
                Qres = 0;
                for (int j = 1; j <= nn; j++) {
                    Qres = Qres + GetA12(i, j) * NodiQ[j - 1].H;
                }
                // Adds A12·H for the free nodes to the fixed-head and device terms of each pipe.
                matx.set(i, 1, matx.get(i, 1) + Qres);
            }
            // Scales each row by A11⁻¹/N of the same pipe, evaluated again at the old flow.
            for (int i = 1; i <= np; i++) { // Moltiplica per 1/N*InvA11
                Qres = GetInvN(i) * GetInvA11(i);
                matx.set(i, 1, Qres * matx.get(i, 1));
            }

            // Restituisce la matrice delle portate aggiornata
            addLog("calcola matrice Q");
            for (int i = 1; i <= np; i++) {
                Qres = 1 - GetInvN(i);
                Qd = Tratti[i - 1].Q;
                // New Q = (1 − 1/N)·Q_old − scaled head term. With N = 2 and Q_old = 0.02, a term
                // of 0.004 gives 0.006.
                Tratti[i - 1].Q = Qres * Qd;
                Qd = Tratti[i - 1].Q;
                Tratti[i - 1].Q = Qd - matx.get(i, 1);
            }
            addLog("<-NR_Nodi()");
            return true;
        }
        /// <summary>
        /// Torna 1/DerivataPerditaCarico
        /// </summary>
        /// <param name="i">Numero del tratto</param>
        /// <returns>validita calcolo</returns>
        public double GetInvA11(int i) {
            // Returns 1/(R·|Q|^(N-1) + valve term + local-loss term), using the pipe's current Q.
            // It also writes t.R, and CalcolaPerditeCarico later reads that value, so R always
            // reflects the last flow passed through here. Example: R = 16525, Q = 0.01 m³/s, N = 2
            // gives 165.25 and a return value of about 0.00605.
            double Q, A, res, resd;
            double DH = 0;
            resd = 0;
            TTratto t = Tratti[i - 1];
            Q = t.Q;
            try {
                if (this.Formula == 0) {
                    // Darcy-Weisbach-Colebrook modificata
                    double lambda, Re;
                    // The bore is D minus twice spess throughout this method. A zero bore is
                    // rejected here before it is used as a divisor.
                    if ((3.1667253948185113e-06 * (t.D - 2 * t.spess)) != 0) {
                        Re = 4 * Math.Abs(Q) / (3.1667253948185113e-06 * (t.D - 2 * t.spess));
                    }
                    else {
                        throw new Exception("Err_Internal");
                    }
                    // Below this Reynolds number the laminar form 64/Re is used, for example Re
                    // 1000 gives 0.064. Above it the explicit turbulent form reads eps in mm
                    // against a bore in m.
                    if (Re < 2300) {
                        lambda = 64 / Re;
                    }
                    else {
                        // eps in mm
                        lambda = 0.25 * Math.Pow(Math.Log10(3.71 * (t.D - 2 * t.spess) / t.eps), -2) * Math.Pow(1 + 4 / (Re * t.eps / (t.D - 2 * t.spess)), 2);
                    }
                    if (lambda <= 0) {
                        throw new Exception("Err_Lambda");
                    }
                    // Worked example: lambda 0.02, bore 0.1 m, L 100 m gives R ≈
                    // 0.16/(π²·9.81·1e-5)·100 ≈ 16525, so a flow of 0.01 m³/s loses about 1.65 m.
                    t.R = 8.0 * lambda / (Math.Pow(Math.PI, 2) * 9.81 * Math.Pow(t.D - 2 * t.spess, 5)) * t.L; // formula3a 49
                }
                else if (this.Formula == 1) {
                    // Gauckler-Strickler
                    t.R = 10.294 / Math.Pow(t.eps, 2) * t.L / Math.Pow(t.D - 2 * t.spess, 5.33);
                }
                else if (this.Formula == 2) {
                    // Hazen-Williams
                    t.R = t.eps * Math.Pow(t.D - 2 * t.spess, t.coeff_b) * t.L;
                }
            }
            catch {
                // Any exception in the block, including Err_Lambda, reaches the caller only as
                // Err_Internal.
                throw new Exception("Err_Internal");

            }
            // Nuovo Gradiente
            A = Math.Pow(Math.Abs(Q), t.N - 1);
            // The valve and intrinsic local-loss terms both divide by 2·9.81·(π·d²/4)², written as
            // 9.81·2·π²/16·d⁴.
            if (t.tipoDispositivo == 1 && t.valvD > 0 && t.valvK != 0) {// Valvole
                DH = t.valvK * Math.Abs(Q) / (9.81 * 2 * Math.Pow(Math.PI, 2) / 16 * Math.Pow(t.valvD, 4));
            }
            if (t.tipoDispositivo == 0 && t.Kv > 0) { // Resistenze concentrate intrinseche
                resd = t.Kv * Math.Abs(Q) / (9.81 * 2 * Math.Pow(Math.PI, 2) / 16 * Math.Pow(t.D, 4));
            }
            // The pipe's R must be nonzero or a valve/local term must be present, otherwise the
            // sum is zero and the result is infinite.
            A = 1 / (t.R * A + DH + resd);
            return (A);
        }
    

        public int GetA12(int i, int j) {
            // The entries are only −1, 0 or 1, so the int cast loses nothing.
            return ((int)(matA12.get(i, j)));
        }
        public int GetA10(int i, int j) {
            return ((int)(matA10.get(i, j)));
        }

        public double GetInvN(int i) {
            // N must be nonzero: with N = 0 this returns infinity.
            return (1 / Tratti[i - 1].N);
        }

        public bool isCondottaLinkToNodo(int tratto, int nodo) {
            return (int)(matA12.get(tratto, nodo)) != 0;
        }
        #endregion
        #region Integrazione GIS
        public Grafo getGrafo() {
            Grafo g = new Grafo();
            if (!IsCalc) {
                g.nodoData = "Q;H";
                g.arcoData = "D";
            }
            else {
                g.nodoData = "Q;H";
                g.arcoData = "D;Q;dY";
            }
            foreach (TNodo n in NodiH) {
                Grafo.Nodo nod1 = g.addNodo(n.num, n.linkName);
                nod1.point = new point3D(n.x, n.y, n.z);
            }
            foreach (TNodo n in NodiQ) {
                Grafo.Nodo nod1 = g.addNodo(n.num, n.linkName);
                nod1.point = new point3D(n.x, n.y, n.z);
                // Only free nodes carry Q;H data. Fixed-head nodes get position and name only.
                nod1.data = string.Format("{0};{1}", n.Q, n.H);
            }

            foreach (TTratto t in Tratti) {
                Grafo.Arco arco1;
                if (!IsCalc) {
                    arco1 = g.addArco(t.num1, t.num2, 0, t.linkName);
                    arco1.data = string.Format("{0}", t.D*1000);
                }
                else {
                    arco1 = g.addArco(t.num1, t.num2, 0, t.linkName);
                    // D is exported in mm, Q in m³/s and dY in m.
                    arco1.data = string.Format("{0};{1};{2}", t.D * 1000, t.Q, t.dY);
                }
            }
            return (g);
        }
        #endregion
    }
}
