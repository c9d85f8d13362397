/*
 * Models a pressurised water network and solves it iteratively for the heads at demand nodes and
 * the flows in pipes. Head nodes (NodiH) have fixed heads, demand nodes (NodiQ) have given
 * demands, and pipes (Tratti) join any two of them by node number. Calculate drops demand nodes
 * that no pipe touches, logs the input, then runs CalcolaStart and CalcolaPerditeCarico.
 * CalcolaStart builds the incidence matrices matA12 and matA10 and repeats NR_Nodi, which rewrites
 * each pipe's Q and each demand node's H in place, until the largest flow change stops moving. The
 * pipe resistance and exponent come from TTratto.getR, and pumps and valves add head terms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;



namespace selbeZa
{
    /// <summary>
    /// Holds the network lists, the solver matrices and the log. Every list and matrix is changed
    /// in place by the calculation methods, so one instance solves one network at a time.
    /// </summary>
    public class TermNet
    {
        /// <summary>
        /// Calculate indexes _ListofFormulaEx with this value when logging, so it must be 0, 1 or 2
        /// or that log line throws.
        /// </summary>
        public int Formula = 0;
        /// <summary>
        /// Nodes with fixed head H. addNodoH creates them with tipo 1, and CalcolaStart fills their
        /// Q with the net pipe flow after solving.
        /// </summary>
        public List<TNodo> NodiH;
        /// <summary>
        /// Nodes with a given demand Q in l/s (NR_Nodi divides it by 1000). Their H is an unknown
        /// that NR_Nodi overwrites.
        /// </summary>
        public List<TNodo> NodiQ;
        /// <summary>
        /// Pipes. Each num is the list count + 1 when added, and matrix rows follow the list order.
        /// </summary>
        public List<TTratto> Tratti;
        /// <summary>
        /// Selection names that getDefaultScabrezza, getTipoFormula and checkScabrezza compare
        /// against by exact string equality.
        /// </summary>
        public static string[] _ListofFormula = { "Darcy-Weisbach-Colebrook", "Gauckler-Strickler" };
        /// <summary>
        /// The index-3 checks in the static methods are guarded by Length &gt; 3, so with three
        /// entries those branches are skipped rather than throwing.
        /// </summary>
        public static string[] _ListofFormulaEx = { "Darcy-Weisbach-Colebrook", "Gauckler-Strickler", "Hazen-Williams" };
        /// <summary>
        /// The same names as _ListofFormula and _ListofFormulaEx, joined with semicolons.
        /// </summary>
        public const string Formule = "Darcy-Weisbach-Colebrook;Gauckler-Strickler";
        public const string FormuleEx = "Darcy-Weisbach-Colebrook;Gauckler-Strickler;Hazen-Williams";

        /// <summary>
        /// Incidence of pipes (rows) on demand nodes (columns, in NodiQ order): -1 where the pipe
        /// starts at the node, +1 where it ends.
        /// </summary>
        private Matrix matA12;
        /// <summary>
        /// Incidence of pipes on head nodes (columns in NodiH order), using the same -1/+1
        /// convention as matA12.
        /// </summary>
        private Matrix matA10;
        /// <summary>
        /// The nn x nn system matrix that NR_Nodi assembles each step. NR_Nodi inverts it into
        /// matInvA to get the demand-node heads.
        /// </summary>
        private Matrix matA;
        private Matrix matInvA;
        /// <summary>
        /// Right-hand side for the head solve, one entry per demand node.
        /// </summary>
        private Matrix matb;
        /// <summary>
        /// Per-pipe scratch vector. NR_Nodi fills it twice per step, first for the right-hand side
        /// and then for the flow correction.
        /// </summary>
        private Matrix matx;
        private Matrix matQd;
        /// <summary>
        /// Pipe, demand-node and head-node counts. CalcolaStart sets them, and MakeIncidenza also
        /// sets them when it has to create the matrices.
        /// </summary>
        private int np, nn, no;
        /// <summary>
        /// Calculate clears this at entry and sets it only after a full solve. A model-only run or
        /// an exception leaves it false.
        /// </summary>
        private bool IsCalc;
        /// <summary>
        /// Convergence tolerance on how much the largest per-pipe flow change (m3/s) varies between
        /// two iterations.
        /// </summary>
        public double precisione = 0.001;
        /// <summary>
        /// Counts that check() refreshes from tipoDispositivo before each Calculate logs them.
        /// </summary>
        private int nPompe;
        private int nValvole;

        //se warning non è null, avverte l'utente delle anomalie ma esegue comunque i calcoli
        public List<string> warnings;
        /// <summary>
        /// Solver trace lines that addLog appends. They are kept only while bLogActive is true.
        /// </summary>
        public List<string> log;
        /// <summary>
        /// User-facing notes. checkIncidenza adds one for each pipe whose two ends are both
        /// single-pipe nodes.
        /// </summary>
        public List<string> msg;

        /// <summary>
        /// The initializer is overwritten by init, so the parameterless constructor leaves logging
        /// off.
        /// </summary>
        public bool bLogActive = true;

        /// <summary>
        /// Has one entry, so addLog(msg, flag) accepts only flag 1. Any other value throws
        /// IndexOutOfRangeException.
        /// </summary>
        public bool[] logFlags = {true};

        /// <summary>
        /// Starts with empty lists and logging disabled.
        /// </summary>
        public TermNet()
            : base()
        {
            init(false);
        }
        public TermNet(bool bLog)
            : base()
        {
            init(bLog);
        }
        /// <summary>
        /// Replaces all six lists with new empty ones, which discards any network already loaded.
        /// The solver matrices are left as they were.
        /// </summary>
        public void init(bool bLog)
        {
            NodiH = new List<TNodo>();
            NodiQ = new List<TNodo>();
            Tratti = new List<TTratto>();
            warnings = new List<string>();
            log = new List<string>();
            msg = new List<string>();
            bLogActive = bLog;
        }
        /// <summary>
        /// Reports the message by throwing NotImplementedException, so it never returns.
        /// </summary>
        void setError(string msg)
        {
            throw (new NotImplementedException(msg));
        }
        void addWarning(string msg)
        {
            warnings.Add(msg);
        }
        void addLog(string msg)
        {
            if (bLogActive)
            {
                log.Add(msg);
            }
        }
        /// <summary>
        /// Needs both the global switch and the matching logFlags entry (flag is 1-based).
        /// </summary>
        void addLog(string msg, int flag)
        {
            if (bLogActive && logFlags[flag - 1])
            {
                log.Add(msg);
            }
        }
        /// <summary>
        /// Writes one line per log entry and replaces any existing file. Nothing is written when
        /// logging is off.
        /// </summary>
        public void saveLog(string filename)
        {
            if (bLogActive)
            {
                File.WriteAllLines(filename, log.ToArray());
            }
        }
        /// <summary>
        /// A network node. Head and demand nodes share this type and one numbering sequence, and
        /// tipo tells them apart (1 for head, 2 for demand).
        /// </summary>
        public class TNodo
        {
            public int num;
            public int tipo;
            public int ot_type; //tipo di elemento come da express
            public double x;
            public double y;
            public double z;
            /// <summary>
            /// Demand in l/s for demand nodes. For head nodes, CalcolaStart writes the net incoming
            /// pipe flow in l/s.
            /// </summary>
            public double Q;
            public double H;
            /// <summary>
            /// A saved copy of H that AssegnaNodiHprec and AzzeraNodiHprec maintain for demand
            /// nodes.
            /// </summary>
            public double Hprec;
            public string linkName;
            public TNodo(int num, int tipo, double x, double y, double z, double H, double Q, int ot_type)
            {
                this.num = num;
                this.tipo = tipo;
                this.x = x;
                this.y = y;
                this.z = z;
                this.H = H;
                this.Q = Q;
                this.ot_type = ot_type;
            }
            /// <summary>
            /// With bEraseUnderscore the name is cut at its first underscore, e.g. "pd_3_7" gives
            /// "pd". A name without an underscore is returned whole.
            /// </summary>
            public string getLinkName(bool bEraseUnderscore)
            {
                if (!bEraseUnderscore)
                {
                    return this.linkName;
                }
                int indx = linkName.IndexOf('_');
                if (indx < 0)
                {
                    return this.linkName;
                }
                else
                {
                    // Length - (Length - indx) equals indx, so this keeps the characters before
                    // the first underscore.
                    return linkName.Substring(0, linkName.Length - (linkName.Length - indx));
                }
            }
        }
        /// <summary>
        /// A pipe from node num1 to node num2. A positive Q flows from num1 to num2, and a negative
        /// Q runs the other way.
        /// </summary>
        public class TTratto
        {
            /// <summary>
            /// Static, so it is shared by every pipe. Whichever of setFormulaCW and
            /// setFormulaMonomia ran last sets it for all of them.
            /// </summary>
            public static int formula;
            public int num;
            public int num1;
            public int num2;
            public csiColor color;
            public int ot_type; //tipo di elemento come da express
            public double D; //diametro [m]
            public double Q; //portata [m3/s]
            public double L; //lunghezza [m]
            public double T; //temperatura acqua
            public double V; //velocità acqua
            public double Re; //reynold
            public double lambda; //lambda
            public double potenza; //potenza calcolata
            public double spess; //spessore [m]
            public double eps; //ks
            /// <summary>
            /// getR resets these three at every call and then fills them, so they always describe
            /// the latest evaluation.
            /// </summary>
            public double Rl, Rloc, Rkv; //valori resistenze
            /// <summary>
            /// N is the exponent in head loss = R·|Q|^N. getR overwrites it on each call according
            /// to eps.
            /// </summary>
            public double N,Kp;  //Newton and Kp
            public string linkName;

            public double Kv;       //kv valvola
            public double csiLoc;   //perdite localizzate
            public double DYc;      //perdite concentrate
            public double dY;       //perdite regolari
            /// <summary>
            /// CalcolaStart copies this into Q before iterating. It must not be zero, because
            /// GetInvA11 divides by R·|Q|^(N-1), which is zero at Q = 0.
            /// </summary>
            public double Qini = 0.0000001;   //portata iniziale
            public int tipoDispositivo; //0: no dispositivo; 1: valvola; 2: pompa
            public double DYdisp;  //valore della perdita nel dispositivo
            public double xDisp;   //progressiva sul tratto di ubicazione dispositivo
            public double DYkdisp; //perdita ki*v^2/2g nel nodo fittizio nel punto di installazione del dispositivo

            public double coeff_a;         //Hazen-Williams
            public double coeff_b;         //Hazen-Williams
            public double coeff_c;         //Hazen-Williams
            //valvole di regolazione
            public double valvK; //coefficiente di perdita
            public double valvD; //diametro interno
            /// <summary>
            /// NR_Nodi adds this head to the pipe's known-head term when tipoDispositivo is 1.
            /// </summary>
            public double valvDY; //perdita di carico 
            /// <summary>
            /// Pump curve points with x as flow in l/s and y as head in m. GetDYPompa treats one
            /// point, three points and any other count differently.
            /// </summary>
            public point2D[] curvaPompa;

            public TTratto(int num, int num1, int num2, double L, double D, double spess, int ot_type)
            {
                this.num = num;
                this.num1 = num1;
                this.num2 = num2;
                this.L = L;
                this.D = D;
                this.spess = spess;
                this.ot_type = ot_type;
            }
            /// <summary>
            /// eps arrives in mm and is stored in m, e.g. 0.05 mm becomes 0.00005 m. getR then
            /// places that in its second band and replaces this N = 1.75 with 1.87.
            /// </summary>
            public void setFormulaCW(double eps)
            {
                formula = 0;
                this.eps = eps / 1000d;//mm->m
                this.N = 1.75;
            }
            /// <summary>
            /// The same a is stored as both N and coeff_a, and the same c as both eps and coeff_c.
            /// getR still recomputes N from eps and rejects c above 0.001.
            /// </summary>
            public void setFormulaMonomia(double a, double b, double c)
            {
                formula = 2;
                this.N = this.coeff_a = a;
                this.coeff_b = b;
                this.eps = this.coeff_c = c;
            }
            //DYdisp in m accordingly to pump curve
            //DYdisp = FullHeight-curvaPompa[0].y*Q^2 and <0
            public double GetDYPompa()
            {
                //assume curvaPompa as write: H[y,m], Q[x,l/s]
                int i;
                // The result is a negative head (a gain) while the pump is on its curve, and 0
                // outside it.
                double R = 0d;
                double Q;
                double qmin;
                double a1, a2;
                double aB;

                R = 0;
                // For a single point (q0, y0), the shutoff head aB is 4/3·y0 and a1 is chosen so
                // the parabola passes through the point. For (2 l/s, 30 m): aB = 40, a1 =
                // 10/0.002² = 2,500,000, and qmin = sqrt(40/2.5e6) = 0.004 m3/s. At Q = 0.002, R =
                // -(40 - 10) = -30.
                if (curvaPompa.Length == 1) //formula: H = DYdisp-Kp*Q^2
                {
                    aB = curvaPompa[0].y * (1 + 1d / 3);
                    a1 = (aB - curvaPompa[0].y) / Math.Pow(curvaPompa[0].x / 1000, 2);
                    qmin = Math.Sqrt(aB / a1);
                    Q = Math.Abs(this.Q);
                    // qmin is the flow where the curve's head falls to zero. Beyond it the pump
                    // adds nothing.
                    if (Q > qmin)
                    {
                        R = 0;
                    }
                    else
                    {
                        R = -(aB - a1 * Math.Pow(Q, 2));
                    }
                }
                else if (curvaPompa.Length == 3)  //formula: H=DYdisp-a1*Q^a2
                {
                    // Equal heads at points 0 and 2 would make the logarithm's argument infinite,
                    // so this case is refused.
                    if (Math.Abs(curvaPompa[0].y - curvaPompa[2].y) != 0)
                    {
                        a2 = Math.Log((curvaPompa[0].y - curvaPompa[1].y) / (curvaPompa[0].y - curvaPompa[2].y)) / Math.Log(curvaPompa[1].x / 1000 / (curvaPompa[2].x / 1000));
                    }
                    else
                    {
                       throw new NotImplementedException("Errore interno: curva pompa");
                    }
                    if (Math.Pow(curvaPompa[1].x / 1000, a2) != 0)
                    {
                        aB = (curvaPompa[0].y - curvaPompa[1].y) / (Math.Pow(curvaPompa[1].x / 1000, a2));
                    }
                    else
                    {
                        throw new NotImplementedException("Errore interno: curva pompa");
                    }
                    if (a2 != 0)
                    {
                        // Solves aB·q^a2 = y0 for the zero-head flow. In the example above, qmin =
                        // sqrt(50/2.5e6) ≈ 0.00447 m3/s, so Q = 0.003 gives R = -(50 - 22.5) =
                        // -27.5.
                        qmin = Math.Exp((Math.Log(curvaPompa[0].y) - Math.Log(aB)) / a2);
                    }
                    else
                    {
                        throw new NotImplementedException("Errore interno: curva pompa");
                    }

                    Q = Math.Abs(this.Q);
                    if (Q > qmin)
                    {
                        R = 0;
                    }
                    else
                    {
                        R = -(curvaPompa[0].y - aB * Math.Pow(Q, a2));
                    }
                }
                else  //defined ranges
                {
                    // Interpolates linearly within the segment that contains |Q|. For (0,40),
                    // (2,35), (5,20) and Q = 0.003, the second segment gives 35 - 5 = 30, so R =
                    // -30. A flow outside every segment, or an empty curve, leaves R at 0.
                    Q = Math.Abs(this.Q);
                    for (i = 1; i < curvaPompa.Length; i++)
                    {
                        if ((Q >= curvaPompa[i - 1].x / 1000) && (Q <= curvaPompa[i].x / 1000))
                        {
                            R = -(curvaPompa[i - 1].y + (Q - curvaPompa[i - 1].x / 1000) * (curvaPompa[i].y - curvaPompa[i - 1].y) / (curvaPompa[i].x / 1000 - curvaPompa[i - 1].x / 1000));
                        }
                    }
                }
                return R;
            }
            /// <summary>
            /// This is the inverse of the Kv term in getR, where R = (11497.478/Kv)². For example,
            /// R = 1 gives Kv = 11497.478.
            /// </summary>
            public double getKv(double R)
            {
                return (11497.478 / Math.Sqrt(R));
            }
            /// <summary>
            /// Computes Re = 4|Q|/(π·ν·D) with the inner diameter D minus twice the wall thickness,
            /// so the sign of the flow does not matter. A non-positive inner diameter throws.
            /// </summary>
            public double getRe(double Q)
            {
                double Re = 0;
                double D = this.D - 2 * this.spess; //assume D interno
                double vac = H2O.vc(this.T);  //viscosità cinematica
                if (D > 0)
                {
                    Re = 4 * Math.Abs(Q) / (Math.PI * vac * D);
                }
                else
                {
                    throw (new Exception("Err_Internal"));
                }
                return Re;
            }
            /// <summary>
            /// Returns a factor for getR's third roughness band. For inner diameters up to 40 mm it
            /// is 1.325 if eps ≤ 0.5 mm and 1.675 otherwise. Larger pipes use 1.8.
            /// </summary>
            public double getCr()
            {
                double D = this.D - 2 * this.spess; //assume D interno
                if (D * 1000 <= 40)
                {
                    if (eps <= 0.0005)
                    {
                        return 1.325;
                    }
                    else
                    {
                        return 1.675;
                    }
                }
                else
                {
                    return 1.8;
                }
            }
            //restituisce la resistenza del tratto
            public double getR(double Q) //OK
            {
                Rl = 0; Rloc = 0; Rkv = 0;
                double lambda = 0;
                double D = this.D - 2 * this.spess; //assume D interno
                double vac = 0;  //viscosità cinematica
                double ro = 0;  //densità acqua
                vac = H2O.vc(T);  //viscosità cinematica
                ro = H2O.ro(T); //densità acqua
                if (eps < 0.00002)
                {
                    lambda = 0.241 * Math.Pow(vac, 0.25) * ro / 1000;
                    Rl = 0.1 * lambda * Math.Pow(D, -4.75) * L;
                    N = 1.75;
                }
                else if (eps < 0.0002)
                {
                    lambda = 0.055 * Math.Pow(vac, 0.13) * ro / 1000;
                    Rl = 0.1 * lambda * Math.Pow(D, -5.01) * L;
                    N = 1.87;
                }
                else if (eps <= 0.001)
                {
                    lambda = getCr() * 0.055 * Math.Pow(vac, 0.13) * ro / 1000;
                    Rl = lambda * Math.Pow(D, -5.01) * L;
                    N = 1.87;
                }
                else
                {
                    throw (new Exception("Valore della scabrezza nella diramazione: <" + linkName + "> non supportato > 1 mm"));
                }
                //Calcola perdite localizzate
                if (csiLoc > 0)
                {
                    // 16·csi/(2g·π²·D⁴) equals csi/(2g·A²) with A = πD²/4, so Rloc·Q² reproduces
                    // csi·v²/2g.
                    Rloc = 16 * csiLoc / (9.81 * 2 * Math.PI * Math.PI * Math.Pow(D, 4));
                }
                //Calcola perdite localizzate capacitive
                if (Kv > 0)
                {
                    double R = 0;
                    // R is the squared ratio, e.g. Kv = 114.97 gives R = 100², which is 10,000.
                    R = Math.Pow(11497.478 / Kv, 2);  //permette di esprimere direttamente in termini di H[mca] per Q[l/s]
                    Rkv = R;
                }
                return Rl + Rloc + Rkv;
            }
            /// <summary>
            /// Behaves like TNodo.getLinkName(true). For example, a name built by addTrattoMontante
            /// such as "col_4_9" comes back as "col".
            /// </summary>
            public string getLinkName()
            {
                int indx = linkName.IndexOf('_');
                if (indx < 0)
                {
                    return this.linkName;
                }
                else
                {
                    return linkName.Substring(0, linkName.Length - (linkName.Length - indx));
                }
            }
            /// <summary>
            /// Keeps the sign of Q and uses the outer diameter D, not the inner one.
            /// </summary>
            public double calcV()
            {
                return Q / (Math.PI * D * D / 4);
            }
        }
        /// <summary>
        /// Returns null, so callers get no graph from it.
        /// </summary>
        public Grafo getGrafo()
        {
            return null;
        }
        /// <summary>
        /// Head nodes are searched before demand nodes, and the first matching number is returned.
        /// Null means no match.
        /// </summary>
        public TNodo findNodo(int num)
        {
            foreach (TNodo nodo in NodiH)
            {
                if (nodo.num == num)
                {
                    return nodo;
                }
            }
            foreach (TNodo nodo in NodiQ)
            {
                if (nodo.num == num)
                {
                    return nodo;
                }
            }
            return null;
        }
        public TTratto findTratto(int num)
        {
            foreach (TTratto T in Tratti)
            {
                if (T.num == num)
                {
                    return T;
                }
            }
            return null;
        }
        /// <summary>
        /// Compares with Equals on each pipe's linkName, so a pipe whose linkName is null throws
        /// here.
        /// </summary>
        public TTratto findTrattoByLinkName(string linkName)
        {
            foreach (TTratto T in Tratti)
            {
                if (T.linkName.Equals(linkName))
                {
                    return T;
                }
            }
            return null;
        }
        public TNodo findNodoQByLinkName(string linkName)
        {
            foreach (TNodo nodo in NodiQ)
            {
                if (nodo.linkName.Equals(linkName))
                {
                    return nodo;
                }
            }
            return null;
        }
        //prende il nodo associato a due o più condotte che hanno come inizio il linkName (es.pd) con quota maggiore
        public TNodo findNodoQByLinkNameMaxQuota(string linkName)
        {
            TNodo resultNode = null;
            foreach (TNodo nodo in NodiQ)
            {
                if (nodo.linkName.StartsWith(linkName))
                {
                    if (resultNode == null)
                    {
                        resultNode = nodo;
                    }
                    else
                    {
                        if (nodo.z > resultNode.z)
                        {
                            resultNode = nodo;
                        }
                    }
                }
            }
            return resultNode;
        }
        //addImpiantoIdricoQ nodiQ serve per collocare le utenze su un sotto-ramo da prelevare dalla condotta principale
        //nel quale vi è il nodo c_id
        public int addNodoQ(point3D pt, double Q, string linkName, int ot_type)
        {
            TNodo nodo = findNodoQByLinkName(linkName);
            if (nodo != null)
            {
                return nodo.num;   //nodo già inserito
            }
            int num = NodiH.Count + NodiQ.Count + 1;
            nodo = new TNodo(num, 2, pt.x, pt.y, pt.z, 0, Q, ot_type);
            nodo.linkName = linkName;
            NodiQ.Add(nodo);
            return num;
        }
        /// <summary>
        /// Adds a node with zero demand, which getNumQNodi does not count.
        /// </summary>
        public int addNodoQ(point3D pt, string linkName, int ot_type)
        {
            return addNodoQ(pt, 0, linkName, ot_type);
        }
        /// <summary>
        /// Unlike addNodoQ, this has no linkName check, so repeated calls always add new head
        /// nodes.
        /// </summary>
        public int addNodoH(point3D pt, double H, string linkName, int ot_type)
        {
            int num = NodiH.Count + NodiQ.Count + 1;
            TNodo nodo = new TNodo(num, 1, pt.x, pt.y, pt.z, H, 0, ot_type);
            nodo.linkName = linkName;
            NodiH.Add(nodo);
            return num;
        }
        /// <summary>
        /// An unknown number returns 0, which looks the same as a real zero head.
        /// </summary>
        public double getNodoH(int num)
        {
            TNodo nodo = findNodo(num);
            if (!Equals(nodo, null))
            {
                return nodo.H;
            }
            return 0;
        }
        public double getNodoQ(int num)
        {
            TNodo nodo = findNodo(num);
            if (!Equals(nodo, null))
            {
                return nodo.Q;
            }
            return 0;
        }
        /// <summary>
        /// Converts the stored m3/s to l/s, e.g. 0.0025 becomes 2.5.
        /// </summary>
        public double getTrattoQ(int num)
        {
            TTratto t = findTratto(num);
            if (!Equals(t, null))
            {
                return t.Q * 1000;
            }
            return 0;
        }
        /// <summary>
        /// dY is filled by CalcolaPerditeCarico. Before that it is 0.
        /// </summary>
        public double getTrattoDH(int num)
        {
            TTratto t = findTratto(num);
            if (!Equals(t, null))
            {
                return t.dY;
            }
            return 0;
        }
        /// <summary>
        /// Returns the absolute velocity, computed on the outer diameter.
        /// </summary>
        public double getTrattoV(int num)
        {
            TTratto t = findTratto(num);
            if (!Equals(t, null))
            {
                return Math.Abs(t.Q / (Math.PI * Math.Pow(t.D, 2) / 4));
            }
            return 0;
        }
        /// <summary>
        /// Returns the head at the pipe's start node, or 0 if the pipe or node is unknown.
        /// </summary>
        public double getTrattoHIni(int num)
        {
            TTratto t = findTratto(num);
            if (!Equals(t, null))
            {
                return getNodoH(t.num1);
            }
            return 0;
        }
        public double getTrattoHEnd(int num)
        {
            TTratto t = findTratto(num);
            if (!Equals(t, null))
            {
                return getNodoH(t.num2);
            }
            return 0;
        }
        /// <summary>
        /// A repeated linkName returns the existing pipe with its old length and diameter. The new
        /// arguments are ignored in that case.
        /// </summary>
        public TTratto addTratto(int num1, int num2, double L, double D, double spess, string linkName, int ot_type)
        {
            TTratto T = findTrattoByLinkName(linkName);
            if (T != null)
            {
                return T;  //il tratto esiste già    
            }
            T = new TTratto(Tratti.Count + 1, num1, num2, L, D, spess, ot_type);
            T.linkName = linkName;
            Tratti.Add(T);
            return T;
        }
        /// <summary>
        /// The name gets both end numbers appended, e.g. "col", 4, 9 gives "col_4_9". One base name
        /// can therefore produce a separate pipe for each node pair.
        /// </summary>
        public TTratto addTrattoMontante(int num1, int num2, double L, double D, double spess, string linkName, int ot_type)
        {
            linkName = linkName + "_" + num1.ToString() + "_" + num2.ToString();
            TTratto T = findTrattoByLinkName(linkName);
            if (T != null)
            {
                return T;  //il tratto esiste già    
            }
            T = new TTratto(Tratti.Count + 1, num1, num2, L, D, spess, ot_type);
            T.linkName = linkName;
            Tratti.Add(T);
            return T;
        }
        /// <summary>
        /// Marks the pipe as a pump (type 2) whose curve GetDYPompa will read. An unknown pipe
        /// number is silently ignored.
        /// </summary>
        public void setPompa(int num, double prog, point2D[] curva)
        {
            TTratto t = findTratto(num);
            if (!Equals(t, null))
            {
                t.tipoDispositivo = 2;
                t.xDisp = prog;
                t.curvaPompa = curva;
            }

        }
        /// <summary>
        /// Replaces the pipe's D with the valve diameter, so getR, getRe and the velocity getters
        /// afterwards all use it.
        /// </summary>
        public void setValvola(int num, double prog, double D, double K, double DY)
        {
            TTratto t = findTratto(num);
            if (!Equals(t, null))
            {
                t.tipoDispositivo = 1;
                t.xDisp = prog;
                t.D = D;
                t.DYdisp = DY; //perdita di progetto
                t.DYkdisp = K; //coefficiente di perdita localizzata
            }
        }
        /// <summary>
        /// An unrecognised name falls back to 70, the same value as Gauckler-Strickler.
        /// </summary>
        public static double getDefaultScabrezza(string Formula)
        {
            if (Formula.Equals(_ListofFormulaEx[0])) //Darcy-Weisbach-Colebrook
            {
                return (2.0);
            }
            if (Formula.Equals(_ListofFormulaEx[1])) //Gauckler-Strickler
            {
                return (70.0);
            }
            if (Formula.Equals(_ListofFormulaEx[2])) //Hazen-Williams
            {
                return (0.001);
            }
            if (_ListofFormulaEx.Length > 3 && Formula.Equals(_ListofFormulaEx[3])) //monomia
            {
                return (0.001);
            }
            return (70);
        }
        /// <summary>
        /// An unrecognised name falls back to GS.
        /// </summary>
        public static sezIdr.TipoFormulaPR getTipoFormula(string formula)
        {
            if (formula.Equals(_ListofFormulaEx[0])) //Darcy-Weisbach-Colebrook
            {
                return (sezIdr.TipoFormulaPR.CW);
            }
            else if (formula.Equals(_ListofFormulaEx[1])) //Gauckler-Strickler
            {
                return (sezIdr.TipoFormulaPR.GS);
            }
            else if (formula.Equals(_ListofFormulaEx[2])) //Hazen-Williams
            {
                return (sezIdr.TipoFormulaPR.HW);
            }
            else if (_ListofFormulaEx.Length > 3 && formula.Equals(_ListofFormulaEx[3])) //monomia
            {
                return (sezIdr.TipoFormulaPR.MON);
            }
            return (sezIdr.TipoFormulaPR.GS);
        }
        /// <summary>
        /// Only Gauckler-Strickler and Darcy-Weisbach-Colebrook have a range. An empty string means
        /// acceptable or not checked, and otherwise the message names the value and the range.
        /// </summary>
        public static string checkScabrezza(string formula, double K)
        {
            string range = null;
            if (formula.Equals(_ListofFormulaEx[1])) //Gauckler-Strickler
            {
                range = "[10;200]";
            }
            else if (formula.Equals(_ListofFormulaEx[0])) //Darcy-Weisbach-Colebrook
            {
                range = "[0;5]";
            }
            if (!Equals(range, null) && !range.Equals(""))
            {
                if (!csiRange.inRange(range, K))
                {
                    return ("Range non valido: " + K.ToString() + " non è incluso in: " + range);
                }
            }
            return ("");
        }
        /// <summary>
        /// Adds the signed Q of pipes that end at the node only. Outgoing pipes are not subtracted.
        /// </summary>
        public double getSumQeNodo(int num)
        {
            double Q = 0;
            for (int i = 1; i <= Tratti.Count; i++)
            {
                if (Tratti[i - 1].num2 == num)
                {
                    Q += Tratti[i - 1].Q;
                }
            }
            return Q;
        }
        /// <summary>
        /// Sums the demand-node Q values as stored (l/s).
        /// </summary>
        public double getSumQNodi()
        {
            double Q = 0;
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                Q += NodiQ[i - 1].Q;
            }
            return Q;
        }
        /// <summary>
        /// Counts only strictly positive demands.
        /// </summary>
        public int getNumQNodi()
        {
            int N = 0;
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                if (NodiQ[i - 1].Q > 0)
                {
                    N++;
                }
            }
            return N;
        }
        //condotte
        public double getSumQTratti()
        {
            double Q = 0;
            for (int i = 1; i <= Tratti.Count; i++)
            {
                Q += Tratti[i - 1].Q;
            }
            return Q;
        }
        /// <summary>
        /// Negative (reversed) flows are not counted.
        /// </summary>
        public int getNumQTratti()
        {
            int N = 0;
            for (int i = 1; i <= Tratti.Count; i++)
            {
                if (Tratti[i - 1].Q > 0)
                {
                    N++;
                }
            }
            return N;
        }
        /// <summary>
        /// Any tipoDispositivo other than 1 or 2 counts as neither.
        /// </summary>
        private void check()
        {
            nPompe = 0;
            nValvole = 0;
            for (int i = 1; i <= Tratti.Count; i++)
            {
                if (Tratti[i - 1].tipoDispositivo == 1)  //valvola
                {
                    nValvole++;
                }
                else if (Tratti[i - 1].tipoDispositivo == 2)  //pompa
                {
                    nPompe++;
                }
            }
        }
        /// <summary>
        /// Only demand nodes are reset. Head nodes keep their Hprec.
        /// </summary>
        public void AzzeraNodiHprec()
        {
            for (int i = 1; i <= this.NodiQ.Count; i++)
            {
                NodiQ[i - 1].Hprec = 0;
            }
        }
        public void AssegnaNodiHprec()
        {
            for (int i = 1; i <= this.NodiQ.Count; i++)
            {
                NodiQ[i - 1].Hprec = NodiQ[i - 1].H;
            }
        }
        /// <summary>
        /// CalcolaStart starts from Qini, so calling this after a solve makes the next solve start
        /// from the current flows.
        /// </summary>
        public void AssegnaTrattiQini()
        {
            for (int i = 1; i <= this.Tratti.Count; i++)
            {
                Tratti[i - 1].Qini = Tratti[i - 1].Q;
            }
        }
        /// <summary>
        /// Nodes are gathered first and removed afterwards, because removing from NodiQ while
        /// enumerating it would throw. Head nodes are never removed.
        /// </summary>
        public void EraseIsolatedNodes()
        {
            List<TNodo> LNisolatedNodes = new List<TNodo>();
            foreach (TNodo na in NodiQ)
            {
                bool isolatedNode = true;
                foreach (TTratto Tb in Tratti)
                {
                    if (Tb.num1 == na.num || Tb.num2 == na.num)
                    {
                        isolatedNode = false;
                        break;
                    }
                }
                if (isolatedNode)
                {
                    LNisolatedNodes.Add(na);
                }
            }
            foreach (TNodo Na in LNisolatedNodes)
            {
                NodiQ.Remove(Na);
            }

        }
        public void Calculate(bool bOnlyModel)
        {
            // This has to run before the matrices are built, because checkIncidenza throws on any
            // demand column with no pipe.
            EraseIsolatedNodes();
            addLog("->Calculate()");
            IsCalc = false;
            check();
            {
                addLog("############################## DATI DI INPUT");
                addLog("Numero di nodiH: " + this.NodiH.Count.ToString());
                for (int i = 1; i <= NodiH.Count; i++)
                {
                    string Ps = NodiH[i - 1].x.ToString("0.##") + "," + NodiH[i - 1].y.ToString("0.##") + "," + NodiH[i - 1].z.ToString("0.##");
                    addLog("NodoH('" + NodiH[i - 1].linkName + "'): n" + NodiH[i - 1].num.ToString() + " " + NodiH[i - 1].H.ToString() + " ->(" + Ps + ")");
                }
                addLog("Numero di nodiQ: " + this.NodiQ.Count.ToString());
                for (int i = 1; i <= NodiQ.Count; i++)
                {
                    string U = "";
                    {
                        string Ps = NodiQ[i - 1].x.ToString("0.##") + "," + NodiQ[i - 1].y.ToString("0.##") + "," + NodiQ[i - 1].z.ToString("0.##");
                        addLog("NodoQ('" + NodiQ[i - 1].linkName + "'): n" + NodiQ[i - 1].num.ToString() + " " + NodiQ[i - 1].Q.ToString("0.##") + " ->(" + Ps + ")" + U);
                    }
                }
                addLog("Numero di tratti: " + this.Tratti.Count.ToString());
                for (int i = 1; i <= Tratti.Count; i++)
                {
                    // A pipe whose end number matches no node makes GetNodo return null, and the
                    // log line below then throws.
                    TNodo nodoI = GetNodo(Tratti[i - 1].num1);
                    TNodo nodoF = GetNodo(Tratti[i - 1].num2);
                    addLog("Tratto('" + Tratti[i - 1].linkName + "'): t" + Tratti[i - 1].num.ToString() + " n" + Tratti[i - 1].num1.ToString() + "(" + nodoI.getLinkName(false) + ") n" + Tratti[i - 1].num2.ToString() + "(" + nodoF.getLinkName(false) + ") eps=" + Tratti[i - 1].eps.ToString("0.######") + " a=" + Tratti[i - 1].coeff_a.ToString("0.##") + " b=" + Tratti[i - 1].coeff_b.ToString("0.##") + " D=" + (Tratti[i - 1].D * 1E+3).ToString("0.##") + " L=" + Tratti[i - 1].L.ToString("0.##"));
                }
                addLog("Numero di valvole: " + this.nValvole.ToString());
                addLog("Numero di pompe: " + this.nPompe.ToString());
                addLog("Formula: " + _ListofFormulaEx[this.Formula]);
               
            }
            double sumQ = getSumQNodi();
            int nSumQ = getNumQNodi();
            double sumQT = getSumQTratti();
            addLog("Portata concentrate in " + nSumQ.ToString() + " nodi: " + sumQ.ToString("0.###"));
            addLog("Portata erogata totale: " + (sumQ + sumQT).ToString("0.###"));
            addLog("###########################################");
            // A model-only run stops after the input log. IsCalc stays false and flows and heads
            // are left untouched.
            if (bOnlyModel)
            {
                return;
            }
            // The loss check reads the flows and heads that CalcolaStart produced, so the two must
            // run in this order.
            CalcolaStart();
            CalcolaPerditeCarico();
            {

                addLog("#RISULTATI PORTATE NEI TRATTI");
                for (int i = 1; i <= Tratti.Count; i++)
                {
                    addLog("Tratto " + i.ToString() + ": Q[l/s]=" + Tratti[i - 1].Q.ToString("0.########"));
                }
            }
            IsCalc = true;
            addLog("<-Calculate()");
        }
        /// <summary>
        /// Runs up to 200 NR_Nodi steps and then computes the head nodes' balance. It needs at
        /// least one pipe and demand node, since the matrices are sized from the list counts.
        /// </summary>
        public void CalcolaStart()
        {
            addLog("->CalcolaStart()");
            int i, j;
            int Niter = 200;
            double Scarto, A, X, DScarto = 1E-100;
            TNodo NodoH;
            TTratto T;
            np = Tratti.Count;
            nn = NodiQ.Count;
            no = NodiH.Count;
            addLog("Numero massimo di iterazioni: " + Niter.ToString());
            addLog("Precisione: " + precisione.ToString());
            Scarto = DScarto = 1E-100;
            addLog("Crea matrici");
            // QV holds each pipe's flow from the previous step, for the convergence test.
            Matrix QV = new Matrix(np, 1, 0.1);
            // The matrices are recreated on every call, so nodes or pipes added since the last
            // solve are picked up.
            matA12 = new Matrix(np, nn);
            matA10 = new Matrix(np, no);
            matb = new Matrix(nn, 1);
            matx = new Matrix(np, 1);
            matA = new Matrix(nn, nn);
            matInvA = new Matrix(nn, nn);
            matQd = new Matrix(nn, 1);
            if (!MakeIncidenza())
            {
                throw (new Exception("Err_Internal"));
            }
            // Throws when a demand node has no pipe. Its histogram is only logged.
            checkIncidenza();
            addLog("Inizializza le portate iniziali Q=0.0000001");
            for (i = 1; i <= np; i++)
            {
                // Every solve restarts from Qini (1e-7 unless AssegnaTrattiQini copied earlier
                // flows in).
                Tratti[i - 1].Q = Tratti[i - 1].Qini; //solo in questo punto
                double Q = Tratti[i - 1].Q * 3600 * 1000;
                // getRe throws on a non-positive inner diameter, so bad pipes stop the solve here
                // before iterating.
                double Re = Tratti[i - 1].getRe(Tratti[i - 1].Q);
                addLog("tratto " + i.ToString() + ": Q=" + Q.ToString() + " l/h Re=" + Re.ToString());
            }
            for (i = 1; i <= Niter; i++)
            {
                addLog("--------------- Iterazione: " + i.ToString());
                // A failing step is only logged. The loop carries on with whatever flows and heads
                // that step had already written.
                try
                {
                    NR_Nodi();
                }
                catch (Exception E)
                {
                    addLog("Errore: " + E.Message);
                }
                // Scarto becomes the largest |Q - previous Q| over all pipes, and DScarto keeps
                // the previous step's value.
                DScarto = Scarto;
                Scarto = 0;
                for(j=1;j<=np;j++)
                {
                    X=Tratti[j-1].Q;
                    A=QV.get(j,1);
                    if(Math.Abs(X-A)>Scarto)
                    {
                        Scarto=Math.Abs(X-A);
                    }
                }
                addLog("Scarto: " + Scarto.ToString("0.########"));
                addLog("Scarto%: " + Math.Abs(Scarto - DScarto).ToString("0.########"));
                // The solve stops once the largest change itself stabilises, e.g. 0.0123 then
                // 0.0120 differ by 0.0003 < 0.001. At least three steps always run, and after 200
                // the loop ends without an error.
                if (Math.Abs(Scarto - DScarto) < precisione && i > 2)
                {
                    addLog("=====> Scarto OK uscita all'iterazione: " + i.ToString());
                    break;
                }
                addLog("Aggiorna portate");
                // Updated after the test, so on exit QV lags one step behind the current flows.
                for(j=1;j<=np;j++)
                {
                    QV.set(j,1,Tratti[j-1].Q);
                }
            }          
            addLog("Calcola le portate nei nodi a Q.P. nota");
            // A +1 in matA10 means the pipe ends at this head node, so its flow enters, converted
            // to l/s. A -1 subtracts the flow of pipes leaving it.
            for (i=1;i<=no;i++)
            {
                NodoH=NodiH[i-1];
                NodoH.Q=0;
                for(j=1;j<=np;j++)  //dove vanno a finire le portate dei tratti
                {
                    T=Tratti[j-1];
                    if (matA10.get(j, i) == 1)
                    {
                        NodoH.Q = NodoH.Q + T.Q * 1000;  //confluiscono nel nodo H
                    }
                    else if (matA10.get(j, i) == -1)
                    {
                        NodoH.Q = NodoH.Q - T.Q * 1000; //escono dal nodo H
                    }
                }
            }
            addLog("<-CalcolaStart()");
            return;
        }
        /// <summary>
        /// k is a column in NodiQ order. The result is true when exactly one pipe touches that
        /// node.
        /// </summary>
        public bool isNodoTerminale(int k)
        {
            int Nin = 0;      //nodi entranti
            int Nout = 0;     //nodi uscenti
            for (int i = 1; i <= matA12.getR(); i++)
            {
                if (matA12.get(i, k) == -1)
                {
                    Nout++;
                }
                else if (matA12.get(i, k) == 1)
                {
                    Nin++;
                }
            }
            return ((Nin + Nout) == 1);
        }
        /// <summary>
        /// Rows come first: a pipe needs exactly one -1 and one +1 among demand nodes. A pipe
        /// touching a head node therefore has one entry in matA12, so it is logged and skipped.
        /// Columns are then binned by pipe count into slots 0 (none) through 5 (five or more), and
        /// the method throws if slot 0 is not empty.
        /// </summary>
        public int[] checkIncidenza()
        {
            int[] numNodes = new int[6];
            List<int> idxWrongNodes = new List<int>();
            for (int i = 1; i <= matA12.getR(); i++)
            {
                int nin, nout, j;
                bool isT1, isT2;
                nin = 0;
                nout = 0;
                isT1 = isT2 = false;
                for (j = 1; j <= matA12.getC(); j++)
                {
                    if (matA12.get(i, j) == -1)  //nodi uscenti
                    {
                        isT1 = isNodoTerminale(j);
                        nout++;
                    }
                    else if (matA12.get(i, j) == 1)  //nodi entranti
                    {
                        isT2 = isNodoTerminale(j);
                        nin++;
                    }
                }
                if (nin != 1 || nout != 1)
                {
                    addLog("Nella riga: " + i.ToString() + " della matrice di incidenza non c'è un solo nodo entrante e uscente");
                    idxWrongNodes.Add(i);
                    continue;
                }
                // isT1 and isT2 keep the value from the last -1 and +1 found. Since the row passed
                // the one-each test, they describe its two ends.
                if (isT1 && isT2)
                {
                    msg.Add("Tratto: " + Tratti[i - 1].linkName + " isolato");
                    addLog("Nella riga: " + i.ToString() + " della matrice di incidenza il tratto e collegato a due nodi terminali->isolato");
                }
            }
            for (int i = 1; i <= matA12.getC(); i++)
            {
                int nin, nout;
                nin = nout = 0;
                for (int j = 1; j <= matA12.getR(); j++)
                {
                    if (matA12.get(j, i) == -1)  //nodi uscenti
                    {
                        nout++;
                    }
                    else if (matA12.get(j, i) == 1)  //nodi entranti
                    {
                        nin++;
                    }
                }
                if (nin + nout == 0)
                {
                    numNodes[0]++;
                    addLog("Matrice di incidenza non corretta nel nodo: " + i.ToString() + " ->nodo isolato");
                }
                else if ((nin + nout) == 1)  //nodo terminale
                {
                    numNodes[1]++;
                }
                else if ((nin + nout) == 2)  //due condotte
                {
                    numNodes[2]++;
                }
                else if ((nin + nout) == 3)  //tre condotte
                {
                    numNodes[3]++;
                }
                else if ((nin + nout) == 4)  //quattro condotte
                {
                    numNodes[4]++;
                }
                else if ((nin + nout) >= 5)  //cinque o più condotte
                {
                    numNodes[5]++;
                }
            }
            addLog("#### ANALISI CONFLUENZE");
            addLog("Nodi isolati: " + numNodes[0].ToString());
            addLog("Nodi terminali: " + numNodes[1].ToString());
            addLog("Nodi con due condotte: " + numNodes[2].ToString());
            addLog("Nodi con tre condotte: " + numNodes[3].ToString());
            addLog("Nodi con quattro condotte: " + numNodes[4].ToString());
            addLog("Nodi con cinque o più condotte: " + numNodes[5].ToString());
            if (numNodes[0] > 0)
            {
                throw (new Exception(numNodes[0].ToString() + " nodi isolati"));
            }
            return (numNodes);
        }
        /// <summary>
        /// Matrix columns are list positions, not node numbers. For example, pipe 3 from the second
        /// demand node to the first head node gets matA12(3,2) = -1 and matA10(3,1) = +1. The
        /// else-if means a pipe with num1 equal to num2 is recorded only as -1.
        /// </summary>
        public bool MakeIncidenza()
        {
            // CalcolaStart creates both matrices before calling this, so this branch matters only
            // when no solve has run yet.
            if (Equals(matA10, null))
            {
                np = Tratti.Count;
                nn = NodiQ.Count;
                no = NodiH.Count;
                matA12 = new Matrix(np, nn);
                matA10 = new Matrix(np, no);
            }
            matA10.clear();//azzera la matrice
            matA12.clear();
            //nodiQ
            for (int i = 1; i <= nn; i++)
            {
                TNodo nodo = NodiQ[i - 1];
                for (int j = 1; j <= np; j++)
                {
                    TTratto T = Tratti[j - 1];
                    if (T.num1 == nodo.num)
                    {
                        matA12.set(j, i, -1);
                    }
                    else if (T.num2 == nodo.num)
                    {
                        matA12.set(j, i, 1);
                    }
                }
            }
            addLog("########## MATRICE A12 [" + np.ToString() + "x" + nn.ToString() + "]");
            for (int i = 1; i <= np; i++)
            {
                string s = "";
                for (int j = 1; j <= nn; j++)
                {
                    s = s + matA12.get(i, j).ToString("0") + " ";
                }
                addLog(i.ToString("000") + ": " + s);
            }
            addLog("##########");
            //nodiH
            for (int i = 1; i <= no; i++)
            {
                TNodo nodo = NodiH[i - 1];
                for (int j = 1; j <= np; j++)
                {
                    TTratto T = Tratti[j - 1];
                    if (T.num1 == nodo.num)
                    {
                        matA10.set(j, i, -1);
                    }
                    else if (T.num2 == nodo.num)
                    {
                        matA10.set(j, i, 1);
                    }
                }
            }
            addLog("########## MATRICE A10 [" + np.ToString() + "x" + no.ToString() + "]");
            for (int i = 1; i <= np; i++)
            {
                string s = "";
                for (int j = 1; j <= no; j++)
                {
                    s = s + matA10.get(i, j).ToString("0") + " ";
                }
                addLog(i.ToString("000") + ": " + s);
            }
            addLog("##########");
            return true;
        }
        /// <summary>
        /// Searches demand nodes first, which is the reverse of findNodo's order.
        /// </summary>
        public TNodo GetNodo(int num)
        {
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                if (NodiQ[i - 1].num == num)
                {
                    return NodiQ[i - 1];
                }
            }
            for (int i = 1; i <= NodiH.Count; i++)
            {
                if (NodiH[i - 1].num == num)
                {
                    return NodiH[i - 1];
                }
            }
            return null;
        }
        /// <summary>
        /// Compares each pipe's computed loss R·|Q|^N with the head difference of its end nodes,
        /// and flags differences above 1%. Equal end heads make DHrif zero, and the double division
        /// then gives Infinity or NaN instead of throwing.
        /// </summary>
        public void CalcolaPerditeCarico()
        {
            //ok
            addLog("#CONTROLLO PERDITE DI CARICO Q[l/h]");
            for (int i = 1; i <= Tratti.Count; i++)
            {
                TTratto T = Tratti[i - 1];
                TNodo N1 = GetNodo(T.num1);
                TNodo N2 = GetNodo(T.num2);
                T.dY = T.getR(T.Q) * Math.Pow(Math.Abs(T.Q), T.N);
                // Converts m3/s to l/h (×3600×1000) for the log.
                double Q = (T.Q) * 3600 * 1000;
                double Kv = T.Kv;
                double Rkv = T.Rkv / 1E+6;
                double DHrif = N2.H - N1.H;
                double perc = (Math.Abs(T.dY) - Math.Abs(DHrif)) / Math.Abs(DHrif) * 100d;
                addLog("Tratto(" + T.linkName + "): "+N1.num.ToString()+"-"+ N2.num.ToString() + " H1=" + N1.H.ToString("0.####") + " H2=" + N2.H.ToString("0.####") + " DH=" + T.dY.ToString("0.####") + " Q=" + Q.ToString("0.##") + 
                    " L=" +T.L.ToString("0.####") + 
                    " Re=" + T.Re.ToString("0") + " lambda=" + T.lambda.ToString("0.0000")+ " Kv=" + Kv.ToString("0.##") + " Rkv*10^6=" + Rkv.ToString("0.##"));
                if (Math.Abs(perc) > 1)
                {
                    addLog("*** dY=" + T.dY.ToString("0.##") + " DH=" + DHrif.ToString("0.##") + " Diff=" + perc.ToString("0.##") + "% " + " Re=" + T.Re.ToString("0") + " lambda=" + T.lambda.ToString("0.0000") + " Kv=" + Kv.ToString("0.##") + " Rkv*10^6=" + Rkv.ToString("0.##"));
                }
            }
        }
        /// <summary>
        /// Performs one linearised step. Using the current flows, it builds and solves an nn x nn
        /// system for the demand-node heads, then derives new pipe flows from those heads. Every
        /// term per pipe uses A11 = R·|Q|^(N-1) and 1/N at the flows entering this step.
        /// </summary>
        public bool NR_Nodi()  //OK
        {
            addLog("->NR_Nodi()");
            int i,j,k,jj;
            double X,A,B,C=0;
            double y;
            addLog("prepara matrice X");
            for (i = 1; i <= np; i++)  //per tutti i tratti
            {
                X = 0;
                for (j = 1; j <= no; j++)  //nodi con H note
                {
                    // A10·H0 is (start head)·(-1) + (end head)·(+1) over head nodes, i.e. the
                    // known part of the pipe's head difference.
                    X += GetA10(i, j) * NodiH[j - 1].H;                  
                }
                X *= GetInvA11(i);  //<--Inverso di Ri*Qi^Ni-1
                y = 0;
                if (Tratti[i - 1].tipoDispositivo == 1)  //se vi è presenza di valvole
                {
                    // A valve contributes its valvDY, and a pump the (negative) head from
                    // GetDYPompa, both scaled by 1/A11.
                    y = Tratti[i - 1].valvDY*GetInvA11(i);
                }
                if (Tratti[i - 1].tipoDispositivo == 2)  //se vi è presenza di pompe
                {
                    y += Tratti[i - 1].GetDYPompa() * GetInvA11(i);
                }
                X += y;
                X += Tratti[i - 1].Q;
                matx.set(i,1, X);  //matrice x[i,1] riempita
            }
            addLog("prepara matrice b");
            for (j = 1; j <= nn; j++)  //nodi con portate note
            {
                X = 0;
                for (i = 1; i <= np; i++)  //per tutti i tratti
                {
                    // At this point matx holds (known heads + device)/A11 + Q for each pipe. b
                    // then accumulates those values weighted by incidence and 1/N.
                    X += matx.get(i,1) * (GetA12(i, j) * GetInvN(i)); //<--Inverso di Ni
                }
                matb.set(j, 1, X);
            }
            // Adds the demand (converted from l/s to m3/s) and subtracts the current flow balance
            // at the node. The sign is flipped in the next loop.
            for (j = 1; j <= nn; j++)  //nodi con portate note
            {
                X = 0;
                for (i = 1; i <= np; i++)  //per tutti i tratti
                {
                    X += GetA12(i, j) * Tratti[i - 1].Q;
                }
                A = matb.get(j, 1);
                B = (NodiQ[j - 1].Q) / 1000;  //litri in metri cubi
                matb.set(j, 1, (A + B) - X);
            }
            for (j = 1; j <= nn; j++)  //nodi con portate note
            {
                X = -matb.get(j, 1);
                matb.set(j, 1, X);
            }
            addLog("prepara matrice A");
            //ok
            for (jj = 1; jj <= nn; jj++)  //parto talla prima riga della matrice
            {
                // A demand node whose row stays all zero would make A singular, so it is refused
                // before inversion.
                bool isMatAzero = true;
                for (int ii2 = 1; ii2 <= nn; ii2++)  //parto talla prima colonna della matrice
                {
                    X = 0;
                    for (int i2 = 1; i2 <= np; i2++)
                    {
                        try
                        {
                            // Only pipes touching column ii2 contribute. A[jj,ii2] sums
                            // A12·A12/(N·A11) over those pipes, so A is symmetric.
                            int a12_i2_ii2 = GetA12(i2, ii2);//<---0   
                            if (a12_i2_ii2 != 0)
                            {
                                C = GetInvA11(i2) * GetInvN(i2);  //<--Inverso di Ni
                                X += C * GetA12(i2, jj) * a12_i2_ii2;
                            }
                        }
                        catch
                        {
                            throw (new Exception("Err_Internal: prepare matrix A"));
                        }
                    }
                    if (X != 0)
                    {
                        isMatAzero = false;
                    }
                    matA.set(jj, ii2, X);
                }
                //A[jj,kk], dove jj e kk sono l'indice della riga e colonna della matrice 
                if (isMatAzero)
                {
                    throw (new Exception("Err_Internal: all zero in matrix A"));
                }
            }
            addLog("inverti matrice A");
            try
            {
                // Failures from Inv are turned into one generic message, which CalcolaStart logs
                // without stopping.
                matInvA.Inv(matA);  //<--per calcolare le portate
            }
            catch
            {
                //ok
                throw (new Exception("Err_Internal: inverse matrix A"));
            }
            addLog("calcola matrice H=InvA/b");
            for (j = 1; j <= nn; j++)  //nodi con portate note
            {
                X = 0;
                for (k = 1; k <= nn; k++)  //nodi con portate note
                {
                    C = matInvA.get(j, k);
                    // NaN in the inverse means the system could not be solved. Throwing stops the
                    // heads from being overwritten with NaN.
                    if (Double.IsNaN(C))
                    {
                        //ok
                        throw (new Exception("Err_Internal: rete incongruente NaN"));
                    }
                    X += C * matb.get(k, 1);
                }
                // Each demand node's new head is row j of InvA·b.
                NodiQ[j - 1].H = X;  //calcolo destrutturato dalla matrice H (nodiQ[j,1]->H)

            }
            //Calcolo portate nei tratti
            {
                //matrice X
                addLog("calcola matrice X");
                // Rebuilds x with the new heads: the known-head part and the device head here,
                // then the A12·H part in the next loop.
                for (i = 1; i <= np; i++)  //per tutti i tratti
                {
                    X = 0;
                    for (j = 1; j <= no; j++)  //nodi con H note
                    {
                        X += GetA10(i, j) * NodiH[j - 1].H;  //prodotto scalare
                    }
                    if (Tratti[i - 1].tipoDispositivo == 1)  //valvola
                    {
                        X += Tratti[i - 1].valvDY;
                    }
                    if (Tratti[i - 1].tipoDispositivo == 2)  //pompa
                    {
                        X += Tratti[i - 1].GetDYPompa();
                    }
                    matx.set(i,1, X);  //matrice x[i,1] riempita
                }
                for (i = 1; i <= np; i++)  //per tutti i tratti
                {
                    X = 0;
                    for (j = 1; j <= nn; j++)  //nodi con portate
                    {
                        X += GetA12(i, j) * NodiQ[j - 1].H;
                    }
                    matx.set(i, 1, matx.get(i, 1) + X);
                }
                // Scaling every pipe before any flow changes keeps all 1/A11 values based on the
                // pre-update flows.
                for (i = 1; i <= np; i++)  //per tutti i tratti
                {
                    X = GetInvN(i) * GetInvA11(i);  //<--Inverso di Ri*Qi^Ni-1 e Ni
                    matx.set(i,1, X*matx.get(i,1));
                }
                addLog("calcola matrice Q");
                // New Q = (1 - 1/N)·Q - x. For example, with N = 1.75, R = 1000, Q = 0.01 and H2 -
                // H1 = -1: A11 = 1000·0.01^0.75 ≈ 31.62, so the new Q ≈ 0.4286·0.01 +
                // 0.5714·(1/31.62) ≈ 0.0224.
                for (i = 1; i <= np; i++)  //per tutti i tratti
                {
                    X = 1 - GetInvN(i);
                    A = Tratti[i - 1].Q;
                    Tratti[i - 1].Q = X * A;//<--1-(Inverso di Ni)*Qi
                    A = Tratti[i - 1].Q;
                    Tratti[i - 1].Q = A - matx.get(i, 1);  //<--|1-(Inverso di Ni)Qi| - Inverso di (Ri*Qi^(Ni-1))
                }
            }
            addLog("<-NR_Nodi()");
            return true;
        }
        //Ni^ni
        public double GetInvA11(int i)  //OK
        {
            double q = Tratti[i - 1].Q;
            double R = Tratti[i - 1].getR(q) * Math.Pow(Math.Abs(q), Tratti[i - 1].N - 1);
            return (1 / R);
        }
        /// <summary>
        /// Entries are only -1, 0 or +1, so the cast to int is exact.
        /// </summary>
        public int GetA12(int i, int j)  //OK
        {
            int A12=(int) matA12.get(i, j);
            return A12;
        }
        public int GetA10(int i, int j)  //OK
        {
            return ((int)matA10.get(i, j));
        }
        /// <summary>
        /// N is the one getR set during the latest GetInvA11 call for the same pipe.
        /// </summary>
        public double GetInvN(int i)
        {
            return (1 / Tratti[i - 1].N);
        }
        /// <summary>
        /// nodo is a column index in NodiQ order, not a node number.
        /// </summary>
        public bool isCondottaLinkToNodo(int tratto, int nodo)
        {
            return (matA12.get(tratto, nodo) != 0);
        }
    }
}
