/*
 * Models a pressurised pipe network of fixed-head nodes (NodiH), demand nodes (NodiQ) and pipes
 * (Tratti), and solves for demand-node heads and pipe flows using Hazen-Williams friction losses.
 * Callers first add nodes through addNodoH, addNodoQ or addNodoIdrante, which merge coincident
 * coordinates and number nodes from 1 in insertion order across both lists. They then add pipes
 * that refer to those numbers, attach pumps or valves, and call Calculate. Calculate builds the
 * incidence matrices, repeats NR_Nodi inside CalcolaStart until the flow changes settle, and
 * checks every pipe's head loss against its end heads in CalcolaPerditeCarico. For hydrant
 * networks it repeats that solve with pressure-dependent outflows until the nodal heads stabilise.
 * Results are read back through getNodoH, getTrattoQ and similar getters, and each step is written
 * to the log list when logging is on.
 */
using System;
using System.Collections.Generic;
using System.IO;


namespace selbeZa
{
    /// <summary>
    /// Holds the network lists, the incidence and solver matrices shared by CalcolaStart and
    /// NR_Nodi, and the log, warning and message buffers. NR_Nodi relies on np, nn, no and the
    /// matrices set by the last CalcolaStart, so the node and pipe lists must keep the same counts
    /// and order between those calls.
    /// </summary>
    public class ImpAnt
    {
        /// <summary>
        /// Only one code exists; setError(Err) passes its name on as the error message.
        /// </summary>
        private enum Err
        {
            QdImpossibile
        }

        /// <summary>
        /// One network node. tipo is 1 for nodes created by addNodoH (fixed head) and 2 for nodes
        /// created by addNodoQ (demand), and num is the 1-based number that pipes use to refer to
        /// the node.
        /// </summary>
        public class TNodo
        {
            //Struttura dati di un nodo
            public int num;
            public int tipo;
            public double x;
            public double y;
            public double z;
            public string linkName;
            /// <summary>
            /// In l/s. For demand nodes this is the outflow demand, which NR_Nodi divides by 1000.
            /// For fixed-head nodes CalcolaStart overwrites it with the net pipe inflow, which is
            /// negative when the node feeds the network.
            /// </summary>
            public double Q;
            /// <summary>
            /// Minimum pressure head required at a hydrant; read by calcReteIdrantiH and calcHmin.
            /// </summary>
            public double Pmin;
            /// <summary>
            /// An input for fixed-head nodes; for demand nodes NR_Nodi writes it on every
            /// iteration. The pressure head is H minus z, as AssegnaPortateIdranti computes it.
            /// </summary>
            public double H;
            /// <summary>
            /// Head from the previous hydrant iteration, compared with H by ConfrontaH.
            /// </summary>
            public double Hprec;
            /// <summary>
            /// Hydrant outflow in l/s set by AssegnaPortateIdranti; NR_Nodi and getNodoQ add it to
            /// Q.
            /// </summary>
            public double Qidr;
            /// <summary>
            /// K in Qidr = K·sqrt(H − z); it is only applied to nodes whose Q is greater than zero.
            /// </summary>
            public double coeffIdr = 0;
            public TNodo(int num, int tipo, double x, double y, double z, double H, double Q)
            {
                this.num = num;
                this.tipo = tipo;
                this.x = x;
                this.y = y;
                this.z = z;
                this.H = H;
                this.Q = Q;
            }
        };
        /// <summary>
        /// A pipe from node num1 to node num2. A positive Q means flow from num1 towards num2,
        /// which matches the −1/+1 signs that MakeIncidenza writes for the two ends.
        /// </summary>
        public class TTratto
        {
            //Struttura dati di un tratto
            public int num;
            public int num1;
            public int num2;
            /// <summary>
            /// Outer diameter: GetInvA11 subtracts 2·spess to get the bore, while getTrattoV uses D
            /// as it stands.
            /// </summary>
            public double D;
            /// <summary>
            /// Flow in the solver's internal unit, which is the l/s value divided by 1000;
            /// getTrattoQ multiplies it back by 1000.
            /// </summary>
            public double Q;
            public double L;
            public double spess;
            /// <summary>
            /// Hazen-Williams coefficient; GetInvA11 scales it by CoeffTubiUsati before use.
            /// </summary>
            public double C;
            /// <summary>
            /// Resistance recomputed by every GetInvA11 call from D, spess, L and C.
            /// CalcolaPerditeCarico reads the value left by the last call, so it only makes sense
            /// after a solve.
            /// </summary>
            public double R;

            /// <summary>
            /// Running total accumulated by addAllacciamentoTratto.
            /// </summary>
            public double Qa;
            /// <summary>
            /// Net head loss written by CalcolaPerditeCarico: the friction loss DYc for plain
            /// pipes, or DYc minus the pump gain for pumps.
            /// </summary>
            public double dY;

            public string NomeDispositivo;
            /// <summary>
            /// 0 for a plain pipe, 1 for a valve set by setValvola, 2 for a pump set by setPompa.
            /// </summary>
            public int tipoDispositivo;
            public double xDisp;
            public double DYdisp;//prevalenza del disp
            public double DYkdisp;//costante specifica del disp
            public double DYc;//perdita di carico
            public int flags;
            public string linkName;
            /// <summary>
            /// Starting flow copied into Q by setQini. It is non-zero because GetInvA11 divides by
            /// |Q|^0.85, so a zero start would make the first inverse infinite. AssegnaTrattiQini
            /// can overwrite it with the last solution so that a later solve starts from there.
            /// </summary>
            public double Qini = 0.000001;//portata iniziale
            public double valvK = 0;// coeff di perdita valvola
            public double valvD;
            public double valvDY;//perdita di carico dovuta alla valvola
            /// <summary>
            /// Points with x as a flow in l/s (GetDYPompa divides x by 1000) and y as a head. The
            /// number of points selects the curve model used in GetDYPompa.
            /// </summary>
            public point2D[] curvaPompa = null;//punti per determinare la curva di portanza della pompa
            public TTratto(int num, int num1, int num2, double L, double D, double spess, double C)
            {
                //Struttura dati di ogni tratto
                this.num = num;
                this.num1 = num1;
                this.num2 = num2;
                this.L = L;
                this.D = D;
                this.spess = spess;
                this.C = C;
            }
            /// <summary>
            /// Called by CalcolaStart on every pipe before the iterations begin, so each solve
            /// restarts from Qini instead of the last Q.
            /// </summary>
            public void setQini()
            {
                Q = Qini;
            }
        };



        /// <summary>
        /// Node numbers run across NodiH and NodiQ together, so a pipe end can refer to either
        /// list.
        /// </summary>
        public List<TNodo> NodiH;
        public List<TNodo> NodiQ;
        public List<TTratto> Tratti;

        /// <summary>
        /// np×nn incidence of pipes (rows) against demand nodes (columns): −1 at num1 and +1 at
        /// num2. Indices are 1-based.
        /// </summary>
        Matrix matA12;
        /// <summary>
        /// np×no incidence of pipes against fixed-head nodes, with the same sign rule as matA12.
        /// </summary>
        Matrix matA10;
        /// <summary>
        /// nn×nn system matrix that NR_Nodi assembles and then inverts into matInvA.
        /// </summary>
        Matrix matA;
        Matrix matInvA;
        /// <summary>
        /// Right-hand side of the nodal head system, one entry per demand node.
        /// </summary>
        Matrix matb;
        /// <summary>
        /// Per-pipe work vector in NR_Nodi, reused for two different quantities within one call.
        /// </summary>
        Matrix matx;
        Matrix matQd;

        /// <summary>
        /// np is the pipe count (rows of both incidence matrices), nn is the demand-node count and
        /// no is the fixed-head node count.
        /// </summary>
        int np;//número de linhas
        int nn;//número de colunas
        int no;//número dos NodosH



        public List<string> warnings;
        public List<string> log;
        public List<string> msg;

        /// <summary>
        /// Order matters: "90°L" is tested before "90°" because every "90°L" string also contains
        /// "90°". The "T" test runs before "Sara" and "Valvola", so any string with a capital T
        /// maps to 4. Unmatched strings give 0, which getLeqUNI10779 turns into a length of 0.
        /// </summary>
        public static int getIndexPS(string tipoPezzoSpeciale)
        {
            if (tipoPezzoSpeciale.Contains("45°")) return 1;
            else if (tipoPezzoSpeciale.Contains("90°L")) return 3;
            else if (tipoPezzoSpeciale.Contains("90°")) return 2;
            else if (tipoPezzoSpeciale.Contains("T")) return 4;
            else if (tipoPezzoSpeciale.Contains("Sara")) return 5;
            else if (tipoPezzoSpeciale.Contains("Valvola")) return 6;
            return 0;
        }


        public static string[] TipoAttività = new string[] { "Albergo" };

        /// <summary>
        /// Twelve diameters that serve as the shared x axis; each Leq table below must keep its
        /// value at the same position.
        /// </summary>
        public static double[] tabUNI10779_D = new double[12] { 25, 32, 40, 50, 65, 80, 100, 125, 150, 200, 250, 300 };
        public static double[] tabUNI10779_Leq45 = new double[12] { 0.3, 0.3, 0.6, 0.6, 0.9, 0.9, 1.2, 1.5, 2.1, 2.7, 3.3, 3.9 };
        public static double[] tabUNI10779_Leq90 = new double[12] { 0.6, 0.9, 1.2, 1.5, 1.8, 2.1, 3.0, 3.6, 4.2, 5.4, 6.6, 8.1 };
        public static double[] tabUNI10779_Leq90L = new double[12] { 0.6, 0.6, 0.6, 0.9, 1.2, 1.5, 1.8, 2.4, 2.7, 3.9, 4.8, 5.4 };
        public static double[] tabUNI10779_LeqT = new double[12] { 1.5, 1.8, 2.4, 3.0, 3.6, 4.5, 6.0, 7.5, 9.0, 10.5, 15.0, 18.0 };
        public static double[] tabUNI10779_LeqS = new double[12] { 0, 0, 0, 0.3, 0.3, 0.3, 0.6, 0.6, 0.9, 1.2, 1.5, 1.8 };
        public static double[] tabUNI10779_LeqVNR = new double[12] { 1.5, 2.1, 2.7, 3.3, 4.2, 4.8, 6.6, 8.3, 10.4, 13.5, 16.5, 19.5 };
        /// <summary>
        /// Picks the table for the index returned by getIndexPS and linearly interpolates the
        /// equivalent length at diameter D. An index outside 1..6 returns 0 without interpolating.
        /// </summary>
        public static double getLeqUNI10779(int index, double D)
        {
            ExtMath.Interpolazione F = null;
            if (index == 1)
                F = new ExtMath.Interpolazione(tabUNI10779_D, tabUNI10779_Leq45);
            else if (index == 2)
                F = new ExtMath.Interpolazione(tabUNI10779_D, tabUNI10779_Leq90);
            else if (index == 3)
                F = new ExtMath.Interpolazione(tabUNI10779_D, tabUNI10779_Leq90L);
            else if (index == 4)
                F = new ExtMath.Interpolazione(tabUNI10779_D, tabUNI10779_LeqT);
            else if (index == 5)
                F = new ExtMath.Interpolazione(tabUNI10779_D, tabUNI10779_LeqS);
            else if (index == 6)
                F = new ExtMath.Interpolazione(tabUNI10779_D, tabUNI10779_LeqVNR);
            if (F != null)
                return F.interpolaLIN(D);
            else return 0;
        }

        /// <summary>
        /// Stop threshold for CalcolaStart. It applies to the change, between iterations, of the
        /// largest per-pipe flow difference, in internal units, so 0.001 corresponds to 1 l/s.
        /// </summary>
        public double precisione = 0.001;
        int nPompe = 0;
        int nValvole = 0;
        /// <summary>
        /// Set by addNodoIdrante. The hydrant loop in Calculate runs only when both this and
        /// CalcIdranti are true.
        /// </summary>
        bool IsIdranti = false;
        public bool CalcIdranti = false;
        /// <summary>
        /// Multiplies C in GetInvA11. A value below 1 lowers C and so raises each pipe's
        /// resistance.
        /// </summary>
        public double CoeffTubiUsati = 1;
        public bool bLogActive = true;
        public ImpAnt()
        {
            init(false);
        }
        public ImpAnt(bool bLog)
        {
            init(bLog);
        }
        /// <summary>
        /// Both constructors go through here; calling it again discards all nodes, pipes and logs.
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
        /// Errors are reported by throwing NotImplementedException with the message, so every
        /// setError call ends the current calculation.
        /// </summary>
        void setError(string msg)
        {
            throw new NotImplementedException(msg);
        }
        void setError(ImpAnt.Err errCode)
        {
            setError(errCode.ToString());
        }
        void addWarning(string msg)
        {
            warnings.Add(msg);
        }
        void addLog(string msg)
        {
            if (bLogActive)
                log.Add(msg);
        }
        public bool[] logFlags = new bool[] { true };
        /// <summary>
        /// flag is 1-based into logFlags, so flag 1 reads the first entry.
        /// </summary>
        void addLog(string msg, int flag)
        {
            if (bLogActive)
                if (logFlags[flag - 1])
                    log.Add(msg);
        }
        /// <summary>
        /// Writes nothing when logging is off, so no file is created.
        /// </summary>
        public void saveLog(string filename)
        {
            if (bLogActive)
                File.WriteAllLines(filename, log.ToArray());
        }
        /// <summary>
        /// Searches NodiH before NodiQ and returns null when no node has that number.
        /// </summary>
        public TNodo findNodo(int num)//cerca il nodo con indice num
        {
            foreach (TNodo N in NodiH)
                if (N.num == num)
                    return N;
            foreach (TNodo N in NodiQ)
                if (N.num == num)
                    return N;
            return null;
        }
        public TNodo findNodo(string linkName)//cerca il nodo con nome linkName
        {
            foreach (TNodo N in NodiH)
                if (N.linkName == linkName)
                    return N;
            foreach (TNodo N in NodiQ)
                if (N.linkName == linkName)
                    return N;
            return null;
        }
        public TTratto findTratto(int num)
        {
            foreach (TTratto T in Tratti)
                if (T.num == num)
                    return T;
            return null;
        }
        /// <summary>
        /// Compares each coordinate within eps, but z within eps/10. Returns 0 when nothing
        /// matches, which works as "not found" because node numbers start at 1. With eps = 0 only
        /// an exact match merges nodes.
        /// </summary>
        public int findNodo(double x, double y, double z, double eps)
        {
            foreach (TNodo N in NodiH)
                if (Math.Abs(N.x - x) <= eps && Math.Abs(N.y - y) <= eps && Math.Abs(N.z - z) <= eps / 10)
                    return N.num;
            foreach (TNodo N in NodiQ)
                if (Math.Abs(N.x - x) <= eps && Math.Abs(N.y - y) <= eps && Math.Abs(N.z - z) <= eps / 10)
                    return N.num;
            return 0;
        }
        public void importJson(string jsonString)
        {

        }
        /// <summary>
        /// addNodoQ never returns 0, so the branch always runs. If the coordinates hit an existing
        /// node, even a fixed-head one, that node receives Pmin and K while its Q stays as it was;
        /// only a new node gets Qmin as its demand.
        /// </summary>
        public int addNodoIdrante(double x, double y, double z, double Qmin, double Pmin, double eps, double K, string linkName)
        {
            int id = addNodoQ(x, y, z, Qmin, eps, linkName);
            if (id > 0)
            {
                TNodo N = GetNodo(id);
                N.Pmin = Pmin;
                N.coeffIdr = K;
            }
            IsIdranti = true;
            return id;
        }
        public int addNodoQ(point3D pt, double Q, double eps, string linkName)
        {
            return addNodoQ(pt.x, pt.y, pt.z, Q, eps, linkName);
        }
        /// <summary>
        /// A new node is numbered from the combined count: after one head node and two demand
        /// nodes, the next is 4. An existing node at the same position is returned unchanged, and Q
        /// and linkName are not updated.
        /// </summary>
        public int addNodoQ(double x, double y, double z, double Q, double eps, string linkName)
        {
            int n = 0;
            int ex = findNodo(x, y, z, eps);
            if (ex != 0)//nodo già inserito
                n = ex;
            else
            {
                n = NodiH.Count + NodiQ.Count + 1;
                TNodo N = new TNodo(n, 2, x, y, z, 0, Q);
                N.linkName = linkName;
                NodiQ.Add(N);
            }

            return n;
        }
        /// <summary>
        /// Same merge and numbering rule as addNodoQ, but it creates a type-1 node with a fixed
        /// head H and zero demand.
        /// </summary>
        public int addNodoH(double x, double y, double z, double H, double eps, string linkName)
        {
            int n = 0;
            int ex = findNodo(x, y, z, eps);
            if (ex != 0)//nodo già inserito
                n = ex;
            else
            {
                n = NodiH.Count + NodiQ.Count + 1;
                TNodo N = new TNodo(n, 1, x, y, z, H, 0);
                N.linkName = linkName;
                NodiH.Add(N);
            }
            return n;
        }
        public double getNodoH(int num)
        {
            TNodo n = findNodo(num);
            if (!object.Equals(n, null))
                return n.H;
            return 0;
        }
        /// <summary>
        /// The drop is measured from the first NodiH head, which is the same for every node, so
        /// this picks the demand node with the lowest H. Ties keep the earlier node. Returns null
        /// when either list is empty or no node has Q &gt; 0.
        /// </summary>
        public TNodo getIdranteSfavorito()
        {
            if (NodiQ.Count == 0 || NodiH.Count == 0)
                return null;
            TNodo sfavorito = null;
            for (int i = 0; i < NodiQ.Count; i++)
                if (NodiQ[i].Q > 0)
                    if (sfavorito == null || (NodiH[0].H - NodiQ[i].H) > (NodiH[0].H - sfavorito.H))
                        sfavorito = NodiQ[i];
            return sfavorito;
        }
        /// <summary>
        /// Mirror of getIdranteSfavorito: picks the demand node with the highest H, considering
        /// only Q &gt; 0.
        /// </summary>
        public TNodo getIdranteFavorito()
        {
            if (NodiQ.Count == 0 || NodiH.Count == 0)
                return null;
            TNodo sfavorito = null;

            for (int i = 0; i < NodiQ.Count; i++)
                if (NodiQ[i].Q > 0)
                    if (sfavorito == null || (NodiH[0].H - NodiQ[i].H) < (NodiH[0].H - sfavorito.H))
                        sfavorito = NodiQ[i];
            return sfavorito;
        }
        /// <summary>
        /// Total outflow in l/s, meaning the demand plus the hydrant outflow from the last
        /// AssegnaPortateIdranti.
        /// </summary>
        public double getNodoQ(int num)
        {
            TNodo n = findNodo(num);
            if (!object.Equals(n, null))
            {
                return n.Q + n.Qidr;
            }
            return 0;
        }

        /// <summary>
        /// Returns 0 when either node is missing.
        /// </summary>
        public double getDistNodi(int num1, int num2)
        {
            TNodo n1 = findNodo(num1);
            TNodo n2 = findNodo(num2);
            if (n1 != null && n2 != null)
            {
                double Lt = geometry.getDist(new point3D(n1.x, n1.y, n1.z), new point3D(n2.x, n2.y, n2.z), false);
                return Lt;
            }
            return 0;
        }

        public double getTrattoQ(int num)
        {
            //portata in l/s
            TTratto T = findTratto(num);
            if (!object.Equals(T, null))
                return T.Q * 1000;
            return 0;
        }
        public double getTrattoDH(int num)
        {
            //perdite di carico nel tratto

            TTratto T = findTratto(num);
            if (!object.Equals(T, null))
                return T.dY;
            return 0;
        }

        /// <summary>
        /// Mean velocity |Q|/(πD²/4) using the outer D. Example: D = 0.1 and Q = 0.01 give an area
        /// of 0.007854 and a velocity of about 1.27.
        /// </summary>
        public double getTrattoV(int num)
        {
            //velocità nel tratto
            TTratto T = findTratto(num);
            if (!object.Equals(T, null))
                return Math.Abs(T.Q / (Math.PI * Math.Pow(T.D, 2) / 4));
            return 0;
        }
        /// <summary>
        /// Head at the pipe's num1 end, or 0 when the pipe or the node is missing.
        /// </summary>
        public double getTrattoHIni(int num)
        {
            TTratto T = findTratto(num);
            if (!object.Equals(T, null))
                return getNodoH(T.num1);
            return 0;
        }
        public double getTrattoHEnd(int num)
        {
            TTratto T = findTratto(num);
            if (!object.Equals(T, null))
                return getNodoH(T.num2);
            return 0;
        }
        public int addTratto(int num1, int num2, double L, double D, double spess, double C)
        {
            return addTratto(num1, num2, L, D, spess, C, "*");
        }

        /// <summary>
        /// The pipe number is the list count plus 1. The node numbers are not checked here;
        /// Calculate logs missing ends and rejects pipes whose two ends are the same.
        /// </summary>
        public int addTratto(int num1, int num2, double L, double D, double spess, double C, string linkName)
        {
            int no = Tratti.Count + 1;
            TTratto tratto = new TTratto(no, num1, num2, L, D, spess, C);
            tratto.linkName = linkName;
            Tratti.Add(tratto);
            return no;
        }
        /// <summary>
        /// Returns the new total, or 0 when the pipe does not exist.
        /// </summary>
        public double addAllacciamentoTratto(int num, double Q)
        {
            TTratto tratto = findTratto(num);
            if (!object.Equals(tratto, null))
                tratto.Qa = tratto.Qa + Q;
            else
                return 0;
            return tratto.Qa;
        }
        /// <summary>
        /// Marks the pipe as a pump; from then on NR_Nodi and CalcolaPerditeCarico evaluate the
        /// curve at the pipe's flow.
        /// </summary>
        public void setPompa(int num, double prog, point2D[] curva)
        {
            TTratto tratto = findTratto(num);
            if (!object.Equals(tratto, null))
            {
                tratto.tipoDispositivo = 2;
                tratto.xDisp = prog;
                tratto.curvaPompa = curva;
            }
        }
        /// <summary>
        /// Marks the pipe as a valve and overwrites its D, so the valve diameter then sets the
        /// Hazen-Williams resistance of the whole pipe.
        /// </summary>
        public void setValvola(int num, double prog, double D, double K, double DY)
        {
            TTratto tratto = findTratto(num);
            if (!object.Equals(tratto, null))
            {
                tratto.tipoDispositivo = 1;
                tratto.xDisp = prog;
                tratto.D = D;
                tratto.DYdisp = DY;
                tratto.DYkdisp = K;
            }
        }
        /// <summary>
        /// Sums the demand Q over all demand nodes; Qidr is not included.
        /// </summary>
        public double getSumQNodi()
        {
            double Q = 0;
            for (int i = 1; i <= NodiQ.Count; i++)
                Q += NodiQ[i - 1].Q;
            return Q;
        }
        public int getNumQNodi()
        {
            int Num = 0;
            for (int i = 1; i <= NodiQ.Count; i++)
                if (NodiQ[i - 1].Q > 0)
                    Num++;
            return Num;
        }
        /// <summary>
        /// Sums the signed pipe flows in internal units; Calculate logs this as the distributed
        /// flow.
        /// </summary>
        public double getSumQTratti()
        {
            double Q = 0;
            for (int i = 1; i <= Tratti.Count; i++)
                Q += Tratti[i - 1].Q;
            return Q;
        }
        public int getNumQTratti()
        {
            int Num = 0;
            for (int i = 1; i <= Tratti.Count; i++)
                if (Tratti[i - 1].Q > 0)
                    Num++;
            return Num;
        }
        /// <summary>
        /// Counts valves and pumps for the log; the solver does not use these counts.
        /// </summary>
        void check()
        {
            nPompe = 0;
            nValvole = 0;
            for (int i = 1; i <= Tratti.Count; i++)
            {
                if (Tratti[i - 1].tipoDispositivo == 1)
                    nValvole++;
                else if (Tratti[i - 1].tipoDispositivo == 2)
                    nPompe++;
            }
        }
        public int getNumIdranti()
        {
            int n = 0;
            for (int i = 1; i <= NodiQ.Count; i++)
                if (NodiQ[i - 1].Q > 0)
                    n++;
            return n;
        }
        public void AzzeraNodiHprec()
        {
            for (int i = 1; i <= NodiQ.Count; i++)
                NodiQ[i - 1].Hprec = 0;

        }
        public void AssegnaNodiHprec()
        {
            for (int i = 1; i <= NodiQ.Count; i++)
                NodiQ[i - 1].Hprec = NodiQ[i - 1].H;
        }

        public void AssegnaTrattiQini()
        {
            for (int i = 1; i <= Tratti.Count; i++)
                Tratti[i - 1].Qini = Tratti[i - 1].Q;
        }

        /// <summary>
        /// Zeroes every demand. Because getNumIdranti and AssegnaPortateIdranti only act on nodes
        /// with Q &gt; 0, this also removes all nodes from hydrant handling.
        /// </summary>
        public void AzzeraQIdranti()
        {
            for (int i = 1; i <= NodiQ.Count; i++)
                NodiQ[i - 1].Q = 0;
        }

        /// <summary>
        /// Outflow grows with the square root of the pressure head. Example: K = 2, H = 35 and z =
        /// 10 give PH = 25 and Qidr = 10 l/s. A pressure of zero or less throws, which ends the
        /// hydrant loop in Calculate.
        /// </summary>
        public void AssegnaPortateIdranti()
        {
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                if (NodiQ[i - 1].Q > 0)
                {
                    double PH = NodiQ[i - 1].H - NodiQ[i - 1].z;
                    if (PH > 0)
                    {
                        NodiQ[i - 1].Qidr = NodiQ[i - 1].coeffIdr * Math.Sqrt(PH);
                        addLog("Idrante:" + NodiQ[i - 1].num.ToString() + " P=" + PH.ToString("0.##") + " Q=" + NodiQ[i - 1].Qidr.ToString("0.##"));
                    }
                    else
                    {
                        addLog("Pressione negativa all'idrante:" + NodiQ[i - 1].num.ToString() + " P=" + PH.ToString("0.##"));
                        NodiQ[i - 1].Qidr = 0;
                        throw new Exception("Pressione negativa(" + PH.ToString("0.##") + ") all'idrante " + NodiQ[i - 1].linkName);
                    }
                }
            }
        }
        /// <summary>
        /// Percent change of each node's head since Hprec. It stops at the first node above epsMax,
        /// so the logged ErrMax only covers nodes checked up to that point. Example: Hprec = 40 and
        /// H = 40.03 give 0.075%, which passes a 0.1 limit.
        /// </summary>
        public bool ConfrontaH(double epsMax)//se supera false errore
        {
            double ErrMax = 0;
            double err;
            double delta;
            bool b = true;
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                delta = Math.Abs(NodiQ[i - 1].H - NodiQ[i - 1].Hprec);
                err = delta / Math.Abs(NodiQ[i - 1].Hprec) * 100;
                if (err > ErrMax)
                    ErrMax = err;
                if (err > epsMax)
                {
                    b = false;
                    break;
                }
            }
            addLog("ERRORE MAX%: " + ErrMax.ToString("0.##"));
            return b;
        }

        /// <summary>
        /// Solves a reversed copy of the network to estimate the head the source needs. The first
        /// head node becomes a demand node drawing the total demand, and each hydrant becomes a
        /// fixed-head node at Pmin + z. The solve runs on a separate ImpAnt whose log goes to
        /// filename.
        /// </summary>
        public double calcReteIdrantiH(string filename)
        {
            double ReturnH = 0;
            double Hmin = 0;
            int idInRete = 0;
            int kfav = 0;
            ImpAnt q1p3 = new ImpAnt(true);
            // Total demand from the hydrant nodes in l/s, drawn at the old source position.
            double Qr = getSumQNodi();//calcolo la portata richiesta in uscita
            if (NodiH.Count > 0)
            {
                idInRete = q1p3.addNodoQ(NodiH[0].x, NodiH[0].y, NodiH[0].z, Qr, 0.0, NodiH[0].linkName);
            }


            for (int i = 1; i <= NodiQ.Count; i++)
            {
                if (NodiQ[i - 1].Q > 0)//è un nodo da conteggiare
                {
                    // Required head, meaning the minimum pressure plus the elevation; the hydrant
                    // with the largest value becomes kfav.
                    double H = NodiQ[i - 1].Pmin + NodiQ[i - 1].z;
                    int idInIsotermo = q1p3.addNodoH(NodiQ[i - 1].x, NodiQ[i - 1].y, NodiQ[i - 1].z, H, 0.0, NodiQ[i - 1].linkName);
                    // Hmin starts at 0, so kfav stays 0 and the method returns 0 when every
                    // required head is zero or less.
                    if (H > Hmin)
                    {
                        Hmin = H;
                        kfav = idInIsotermo;
                    }
                }
                else
                    q1p3.addNodoQ(NodiQ[i - 1].x, NodiQ[i - 1].y, NodiQ[i - 1].z, 0, 0.0, NodiQ[i - 1].linkName);
            }
            // Pipes keep their original num1 and num2. These only match the copy's numbering,
            // which is the source as 1 and then NodiQ in list order, when the original first head
            // node was numbered 1 and the demand nodes followed in list order.
            for (int i = 1; i <= Tratti.Count; i++)
                q1p3.addTratto(Tratti[i - 1].num1, Tratti[i - 1].num2, Tratti[i - 1].L, Tratti[i - 1].D, Tratti[i - 1].spess, Tratti[i - 1].C);
            // Any exception from Calculate is caught here, so the log is still saved and the
            // result comes from whatever heads q1p3 holds.
            try
            {
                q1p3.Calculate();
            }
            catch (Exception)
            {

            }
            finally
            {
                q1p3.saveLog(filename);
            }

            if (idInRete > 0)
            {
                if (kfav > 0)
                {
                    // kfav has a fixed head, so dH is the head drop across the reversed network.
                    // Example: required head 30 and computed source head 25 give dH = 5 and a
                    // return value of 35.
                    double dH = q1p3.getNodoH(kfav) - q1p3.getNodoH(idInRete);
                    ReturnH = q1p3.getNodoH(kfav) + dH;
                }
            }

            return ReturnH;
        }
        /// <summary>
        /// Raises the first head node's H by the largest shortfall of pressure (H − z) below Pmin
        /// among hydrants. Example: H = 50, and a hydrant at pressure 20 with Pmin 25 gives a
        /// shortfall of 5, so the result is 55. With no shortfall it returns H unchanged, and with
        /// no head nodes it returns 0.
        /// </summary>
        public double calcHmin()
        {
            int k = 0;
            double h1 = 0;
            double max = 0;
            if (NodiH.Count > 0)
            {
                h1 = NodiH[0].H;
                for (int i = 1; i <= NodiQ.Count; i++)
                {
                    if (NodiQ[i - 1].Q > 0)//è un nodo da conteggiare
                    {
                        double h2 = NodiQ[i - 1].H - NodiQ[i - 1].z;
                        double dh = h2 - NodiQ[i - 1].Pmin;
                        if (dh < 0 && Math.Abs(dh) > max)
                        {
                            max = Math.Abs(dh);
                            k = i;
                        }
                    }
                }
                if (k > 0 && max > 0)
                    h1 += max;
            }
            return h1;
        }
        /// <summary>
        /// Runs the whole analysis: it logs the inputs, rejects pipes whose two ends are the same,
        /// solves the base network, and then, for hydrant networks, iterates outflows against
        /// heads.
        /// </summary>
        public void Calculate()
        {
            addLog("->Calculate()");
            check();
            // Hprec starts at 0 so that nothing remains from an earlier run before the first
            // AssegnaNodiHprec.
            if (IsIdranti && CalcIdranti)
                AzzeraNodiHprec();

            addLog("############################## DATI DI INPUT");
            addLog("Numero di nodiH: " + NodiH.Count.ToString());
            for (int i = 1; i <= NodiH.Count; i++)
            {
                string point = NodiH[i - 1].x.ToString("0.##") + "," + NodiH[i - 1].y.ToString("0.##") + "," + NodiH[i - 1].z.ToString("0.##");
                addLog("NodoH('" + NodiH[i - 1].linkName + "'): n" + NodiH[i - 1].num.ToString() + " H=" + NodiH[i - 1].H.ToString("0.##") + " ->(" + point + ")");
            }
            addLog("Numero di nodiQ: " + NodiQ.Count.ToString());
            for (int i = 1; i <= NodiQ.Count; i++)
            {
                string idrCoeff = "";
                string point = NodiQ[i - 1].x.ToString("0.##") + "," + NodiQ[i - 1].y.ToString("0.##") + "," + NodiQ[i - 1].z.ToString("0.##");
                addLog("NodoQ('" + NodiQ[i - 1].linkName + "'): n" + NodiQ[i - 1].num.ToString() + " Q=" + NodiQ[i - 1].Q.ToString() + " ->(" + point + ")" + idrCoeff);
            }
            addLog("Numero di tratti: " + Tratti.Count.ToString());
            for (int i = 1; i <= Tratti.Count; i++)
            {
                TNodo n1 = GetNodo(Tratti[i - 1].num1);
                TNodo n2 = GetNodo(Tratti[i - 1].num2);
                if (n1 != null && n2 != null)
                {
                    addLog("Tratto('" + Tratti[i - 1].linkName + "'): t" + Tratti[i - 1].num.ToString() + " n" + Tratti[i - 1].num1.ToString() + " (" + n1.linkName + ")  n" + Tratti[i - 1].num2.ToString() + " (" + n2.linkName + ")  C=" + Tratti[i - 1].C.ToString("0.######") + " L=" + Tratti[i - 1].L.ToString("0.##") + " D=" + Tratti[i - 1].D.ToString("0.####"));
                    // setError throws, so the first pipe with equal ends stops Calculate before
                    // any solve.
                    if (n1.num == n2.num)
                    {
                        addLog("ERRORE: la condotta è errata perchè i due estremi sono uguali!");
                        setError("la condotta '" + Tratti[i - 1].linkName + "' è errata perchè i due estremi sono uguali!");
                    }
                }
                else
                    addLog("Nodi non trovati nel tratto: ('" + Tratti[i - 1].linkName + "'): t" + Tratti[i - 1].num.ToString());

            }
            addLog("Numero di idranti: " + getNumIdranti().ToString());
            addLog("Numero di valvole: " + nValvole.ToString());
            addLog("Numero di pompe: " + nPompe.ToString());
            addLog("Formula: Hazen-William");
            double QconcT = getSumQNodi();
            int numQconcT = getNumQNodi();
            double QdistT = getSumQTratti();
            int numQdistT = getNumQTratti();
            addLog("Portata concentrate in " + numQconcT.ToString() + " nodi: " + QconcT.ToString("0.##"));
            addLog("Portata distribuite in " + numQdistT.ToString() + " tratti e riportate nei nodi: " + QdistT.ToString("0.##"));
            addLog("Portata erogata totale: " + (QconcT + QdistT).ToString("0.##"));
            addLog("###########################################");

            // The first solve uses the current Qidr values, which are zero on freshly added nodes.
            CalcolaStart();
            CalcolaPerditeCarico();

            addLog("#RISULTATI PORTATE NEI TRATTI");

            for (int i = 1; i <= Tratti.Count; i++)
            {
                addLog("Tratto " + i.ToString() + "(" + Tratti[i - 1].linkName + "): Q[l/s]=" + (Tratti[i - 1].Q * 1000).ToString("0.####"));
            }

            if (IsIdranti && CalcIdranti)
            {
                addLog("################### LA RETE PRESENTA IDRANTI");
                int k = 0;
                bool b = false;
                // Each pass stores the current heads, turns them into hydrant outflows, solves
                // again, and stops once no head moved by more than 0.1%.
                while (!b)
                {
                    addLog("IterazioneIdranti: " + (k + 1).ToString() + "/100");
                    AssegnaNodiHprec();
                    AssegnaPortateIdranti();
                    CalcolaStart();
                    CalcolaPerditeCarico();
                    b = ConfrontaH(0.1);
                    k++;
                    // setError throws, so the loop ends after at most 100 passes.
                    if (k >= 100)
                        setError("Errore nella verifica idranti");
                }
            }
            addLog("<-Calculate()");
        }
        /// <summary>
        /// Allocates the matrices for the current counts, builds and checks the incidence, restarts
        /// each pipe from Qini, and calls NR_Nodi repeatedly. Afterwards it derives the fixed-head
        /// nodes' net flows and calls the device check.
        /// </summary>
        public void CalcolaStart()
        {
            addLog("->CalcolaStart()");
            int i, j;
            int maxIter = 200;
            double diff;
            double portCon_p1;
            double err_max = 0;
            double err_max_prec = 0;
            // Both start tiny instead of zero; the stop test below also requires i > 2, so the
            // early differences cannot end the loop.
            err_max = err_max_prec = 1e-100;
            TNodo nodo;
            TTratto tratto;

            np = Tratti.Count;
            nn = NodiQ.Count;
            no = NodiH.Count;

            addLog("Precisione: " + precisione.ToString());
            addLog("Crea matrici");
            Matrix vett_prec = new Matrix(np, 1, 0.1);

            matA12 = new Matrix(np, nn);
            matA10 = new Matrix(np, no);
            matb = new Matrix(nn, 1);
            matx = new Matrix(np, 1);
            matA = new Matrix(nn, nn);
            matInvA = new Matrix(nn, nn);
            matQd = new Matrix(nn, 1);
            // MakeIncidenza always returns true, so this branch is not taken with the shown code.
            if (!MakeIncidenza())
                throw new NotImplementedException();
            // Throws when any demand node has no pipe; other findings are only logged.
            checkIncidenza();
            addLog("Inizializza le portate iniziali");
            for (i = 1; i <= np; i++)
            {
                Tratti[i - 1].setQini();
                addLog("Tratto " + i.ToString() + ": Q=" + Tratti[i - 1].Q.ToString("0.####"));



            }
            //Loop principale
            for (i = 1; i <= maxIter; i++)
            {
                addLog("--------------- Iterazione: " + i.ToString() + "/" + maxIter.ToString());
                NR_Nodi();
                err_max_prec = err_max;
                err_max = 0;
                for (j = 1; j <= np; j++)
                {
                    portCon_p1 = Tratti[j - 1].Q;
                    double portCon_p0 = vett_prec.get(j, 1);
                    diff = Math.Abs(portCon_p1 - portCon_p0);
                    if (diff > err_max)
                        err_max = diff;
                }
                addLog("Scarto: " + err_max.ToString("0.########"));
                addLog("Scarto%: " + (Math.Abs(err_max - err_max_prec)).ToString("0.########"));
                // Stops when the largest flow change is itself stable. Example: largest changes of
                // 0.0042 and then 0.0039 differ by 0.0003 < 0.001, so the loop exits, but not
                // before the third iteration. After 200 iterations the last values are kept
                // without an error.
                if (Math.Abs(err_max - err_max_prec) < precisione && i > 2)
                {
                    addLog("=====> Scarto OK uscita all'iterazione: " + i.ToString());
                    break;
                }
                addLog("Aggiorna portate");
                for (j = 1; j <= np; j++)
                    vett_prec.set(j, 1, Tratti[j - 1].Q);
            }
            addLog("Calcola le portate nei nodi a Q.P. nota");
            // Net inflow in l/s, summed over the pipes that touch each fixed-head node, with the
            // sign taken from matA10.
            for (i = 1; i <= no; i++)
            {
                nodo = NodiH[i - 1];
                nodo.Q = 0;
                for (j = 1; j <= np; j++)
                {
                    tratto = Tratti[j - 1];
                    //	entrante
                    if (matA10.get(j, i) == 1)
                        nodo.Q = nodo.Q + tratto.Q * 1000;
                        //	uscente
                    else if (matA10.get(j, i) == -1)
                        nodo.Q = nodo.Q - tratto.Q * 1000;
                }
            }
            addLog("Controllo congruenza dispositivi");
            ControlloCongruenzaDispositivi();
            addLog("<-CalcolaStart()");
        }
        public void ControlloCongruenzaDispositivi()
        {

        }
        /// <summary>
        /// True when the demand-node column k of matA12 has exactly one non-zero entry, meaning
        /// exactly one pipe.
        /// </summary>
        public bool isNodoTerminale(int k)
        {
            int ne = 0;
            int nu = 0;
            for (int i = 1; i <= matA12.getR(); i++)
            {
                if (matA12.get(i, k) == -1)
                    nu++;
                else if (matA12.get(i, k) == 1)
                    ne++;
            }
            return (ne + nu) == 1;
        }
        /// <summary>
        /// Checks the incidence matrix and returns a histogram of how many demand nodes have 0, 1,
        /// 2, 3, 4 and 5 or more pipes. Only isolated nodes throw; other findings go to the log or
        /// to msg.
        /// </summary>
        public int[] checkIncidenza()
        {
            int[] ret = new int[6] { 0, 0, 0, 0, 0, 0 };
            List<int> er = new List<int>();
            //inizio controllo righe
            for (int i = 1; i <= matA12.getR(); i++)
            {
                int ne = 0;
                int nu = 0;
                bool bTerminaleInBocca = false;
                bool bTerminaleIsolato = false;
                for (int j = 1; j <= matA12.getC(); j++)
                {
                    if (matA12.get(i, j) == -1)
                    {
                        bTerminaleIsolato = isNodoTerminale(j);
                        nu++;
                    }
                    else if (matA12.get(i, j) == 1)
                    {
                        bTerminaleInBocca = isNodoTerminale(j);
                        ne++;
                    }
                }
                // A pipe that touches a fixed-head node has only one non-zero entry in matA12, so
                // it is logged here, but nothing is thrown.
                if (ne != 1 || nu != 1)
                {
                    addLog("Nella riga: " + i.ToString() + " della matrice di incidenza non c'è un solo nodo entrante e uscente");
                    er.Add(i);
                }
                else if (bTerminaleIsolato && bTerminaleInBocca)
                {
                    msg.Add("Tratto: " + Tratti[i - 1].linkName + " isolato");
                    addLog("Nella riga: " + i.ToString() + " della matrice di incidenza il tratto e collegato a due nodi terminali->isolato");
                }
            }
            //fine controllo righe
            //inizio controllo colonne
            for (int i = 1; i <= matA12.getC(); i++)
            {
                int ne = 0;
                int nu = 0;
                for (int j = 1; j <= matA12.getR(); j++)
                {
                    if (matA12.get(j, i) == -1)
                        nu++;
                    else if (matA12.get(j, i) == 1)
                        ne++;
                }

                // Only demand-node columns are counted; fixed-head nodes are not checked here.
                if ((ne + nu) == 0)
                {
                    ret[0]++;
                    addLog("Matrice di incidenza non corretta nel nodo: " + i.ToString() + " ->nodo isolato");
                }
                else if ((ne + nu) == 1)
                    ret[1]++;
                else if ((ne + nu) == 2)
                    ret[2]++;
                else if ((ne + nu) == 3)
                    ret[3]++;
                else if ((ne + nu) == 4)
                    ret[4]++;
                else if ((ne + nu) >= 5)
                    ret[5]++;
            }
            addLog("#### ANALISI CONFLUENZE");
            addLog("Nodi isolati: " + ret[0].ToString());
            addLog("Nodi terminali: " + ret[1].ToString());
            addLog("Nodi con due condotte: " + ret[2].ToString());
            addLog("Nodi con tre condotte: " + ret[3].ToString());
            addLog("Nodi con quattro condotte: " + ret[4].ToString());
            addLog("Nodi con cinque o più condotte: " + ret[5].ToString());
            if (ret[0] > 0)
                throw new Exception(ret[0].ToString() + " nodi isolati");
            //fine controllo colonne
            return ret;
        }
        /// <summary>
        /// Fills matA12 and matA10 from the pipes' ends, allocating them first when called before
        /// CalcolaStart, and logs both matrices.
        /// </summary>
        public bool MakeIncidenza()
        {
            if (object.Equals(matA10, null))
            {
                np = Tratti.Count;
                nn = NodiQ.Count;
                no = NodiH.Count;
                matA12 = new Matrix(np, nn);
                matA10 = new Matrix(np, no);
            }
            matA10.clear();
            matA12.clear();
            //matrice di incidenza con NodiQ
            //per ogni nodo
            for (int i = 1; i <= nn; i++)
            {
                TNodo nodo = NodiQ[i - 1];
                //analizzo un nello alla volta
                for (int j = 1; j <= np; j++)
                {
                    TTratto tratto = Tratti[j - 1];
                    // The else-if means a pipe whose two ends are the same gets only the −1;
                    // Calculate rejects such pipes earlier.
                    if (tratto.num1 == nodo.num)
                        matA12.set(j, i, -1);
                    else if (tratto.num2 == nodo.num)
                        matA12.set(j, i, 1);
                }
            }
            addLog("########## MATRICE A12 [" + np.ToString() + "x" + nn.ToString() + "]");
            for (int i = 1; i <= np; i++)
            {

                string s = "";
                for (int j = 1; j <= nn; j++)
                    s = s + matA12.get(i, j).ToString("0") + " ";
                addLog(i.ToString("000") + ": " + s);
            }
            addLog("##########");
            //matrice di incidenza con Nodi di prevalenza
            //per ogni nodo
            for (int i = 1; i <= no; i++)
            {
                TNodo nodo = NodiH[i - 1];
                //analizzo un ramo alla volta
                for (int j = 1; j <= np; j++)
                {
                    TTratto tratto = Tratti[j - 1];
                    if (tratto.num1 == nodo.num)
                        matA10.set(j, i, -1);
                    else if (tratto.num2 == nodo.num)
                        matA10.set(j, i, 1);
                }
            }
            addLog("########## MATRICE A10 [" + np.ToString() + "x" + no.ToString() + "]");
            for (int i = 1; i <= np; i++)
            {

                string s = "";
                for (int j = 1; j <= no; j++)
                    s = s + matA10.get(i, j).ToString("0") + " ";
                addLog(i.ToString("000") + ": " + s);
            }
            addLog("##########");
            return true;
        }
        /// <summary>
        /// Returns the pump's head as a negative loss at flow |Q|, so a larger result means a
        /// larger gain. One point uses a parabola, three points a power law, and any other count
        /// uses piecewise-linear interpolation; flows beyond the curve give 0.
        /// </summary>
        public double GetDYPompa(double Q, point2D[] curvaPompa)
        {
            int i;
            double DY = 0;
            double portata;
            double A = 0;
            double X = 0;
            double bar0 = 0;
            double portataMax = 0;
            DY = 0;
            if (curvaPompa.Length == 1)
            {
                // Zero-flow head is 4/3 of the single point's head, and the parabola passes
                // through that point. Example: (10 l/s, 30) gives x = 40, C2 = 10/0.0001 = 100000
                // and portataMax = 0.02; at Q = 0.01 the result is DY = −30.
                double x = curvaPompa[0].y * 1.3333333333333335; //punto a portata zero
                double C2 = (x - curvaPompa[0].y) / Math.Pow(curvaPompa[0].x / 1000, 2);
                portataMax = Math.Sqrt(x / C2);//vel 2900 rpm
                portata = Math.Abs(Q);
                if (portata > portataMax)
                    DY = 0;
                else
                    DY = -(x - C2 * Math.Pow(portata, 2));
            }
            else if (curvaPompa.Length == 3)
            {
                //Q exp
                if (Math.Abs(curvaPompa[0].y - curvaPompa[2].y) != 0)
                    X = Math.Log((curvaPompa[0].y - curvaPompa[1].y) / (curvaPompa[0].y - curvaPompa[2].y)) / Math.Log(curvaPompa[1].x / 1000 / (curvaPompa[2].x / 1000));
                else
                    setError("Errore interno: curva pompa");
                // Fits head = y0 − A·Q^X through the three points, with point 0 taken as the
                // zero-flow head. Example: y0 = 40, (10, 30) and (20, 0) give X = ln(0.25)/ln(0.5)
                // = 2 and A = 10/0.0001 = 100000.
                if (Math.Pow(curvaPompa[1].x / 1000, X) != 0)
                    A = (curvaPompa[0].y - curvaPompa[1].y) / Math.Pow(curvaPompa[1].x / 1000, X);
                else
                    setError("Errore interno: curva pompa");

                // bar0 = (y0/A)^(1/X) is the flow at which the fitted head reaches zero; with the
                // example above it is sqrt(40/100000) = 0.02.
                if (X != 0)
                    bar0 = Math.Exp((Math.Log(curvaPompa[0].y) - Math.Log(A)) / X);
                else
                    setError("Errore interno: curva pompa");
                //espressione analitica curva pompa
                portata = Math.Abs(Q);
                if (portata > bar0)
                    DY = 0;
                else
                    DY = -(curvaPompa[0].y - A * Math.Pow(portata, X));
            }
            else
            {
                // Linear interpolation between neighbouring points. When |Q| lands exactly on a
                // shared point, the later segment's value is kept, and outside the range DY stays
                // 0.
                portata = Math.Abs(Q);
                for (i = 1; i < curvaPompa.Length; i++)
                {
                    if (portata >= curvaPompa[i - 1].x / 1000 && portata <= curvaPompa[i].x / 1000)
                        DY = -(curvaPompa[i - 1].y + ((portata - curvaPompa[i - 1].x / 1000) * (curvaPompa[i].y - curvaPompa[i - 1].y)) / ((curvaPompa[i].x / 1000) - curvaPompa[i - 1].x / 1000));
                }
            }
            return DY;
        }

        /// <summary>
        /// Searches NodiQ before NodiH, the reverse of findNodo; the order has no effect while
        /// numbers come only from the add methods, which keep them unique.
        /// </summary>
        public TNodo GetNodo(int num)
        {
            for (int i = 1; i <= NodiQ.Count; i++)
                if (NodiQ[i - 1].num == num)
                    return NodiQ[i - 1];
            for (int i = 1; i <= NodiH.Count; i++)
                if (NodiH[i - 1].num == num)
                    return NodiH[i - 1];
            return null;
        }
        /// <summary>
        /// Recomputes each pipe's losses from the solved flow and the R left by the last GetInvA11.
        /// It throws when a pipe's loss exceeds the head difference between its ends by more than
        /// 5%.
        /// </summary>
        public void CalcolaPerditeCarico()
        {
            addLog("#CONTROLLO PERDITE DI CARICO");
            for (int i = 1; i <= Tratti.Count; i++)
            {
                TTratto T = Tratti[i - 1];
                T.DYc = 0;
                T.dY = 0;
                TNodo N1 = GetNodo(T.num1);
                TNodo N2 = GetNodo(T.num2);
                // Friction loss R·|Q|^1.85, left at 0 for a zero flow.
                if (T.R != 0 && T.Q != 0)
                    T.DYc = T.R * Math.Pow(Math.Abs(T.Q), 1.85);
                if (T.tipoDispositivo == 0)
                {
                    T.dY = T.DYc;
                }
                else if (T.tipoDispositivo == 2)//0 condotta semplice,1 valvola, 2 pompa
                {
                    T.DYdisp = -GetDYPompa(T.Q, T.curvaPompa);
                    T.dY = T.DYc - T.DYdisp;
                }
                addLog("Tratto: " + N1.num.ToString() + "-" + N2.num.ToString() + "(" + T.linkName + ") H1=" + N1.H.ToString("0.##") + " H2=" + N2.H.ToString("0.##") + " DH=" + T.dY.ToString("0.##") + " Q=" + (T.Q * 1000).ToString("0.##") + " L=" + T.L.ToString("0.##"));
                double dp = Math.Abs(T.dY);
                double H12 = Math.Abs(N1.H - N2.H);
                double QMAXerr = 0;
                // The check is skipped when the end heads differ by 0.01 or less. Example: a head
                // difference of 10 and a loss of 10.6 give 6%, which throws; a loss below the head
                // difference never throws.
                if (H12 > 0.01)
                    QMAXerr = (dp - H12) / H12 * 100;
                if (QMAXerr > 5)
                {
                    addLog("ERR%=" + QMAXerr.ToString("0.##") + " >ERRMAX%=" + (5).ToString("0.##") + " nel tratto:" + N1.num.ToString() + "-" + N2.num.ToString());
                    throw new Exception("Errore di congruenza rete nel tratto: " + T.linkName);
                }
            }
        }
        /// <summary>
        /// One update of demand-node heads and pipe flows. For each pipe, the fixed point of the
        /// flow update satisfies R·|Q|^0.85·Q = H(num1) − H(num2) minus the device term. Heads come
        /// from a linear system built from the current flows, and flows are then corrected from
        /// those heads. Every coefficient comes from GetInvA11 at the pipe's current Q.
        /// </summary>
        public bool NR_Nodi()
        {
            addLog("->NR_Nodi()");
            double sig;
            double qp;
            double xx;
            double prog;
            double portataTratto = 0;
            double valv = 0;

            addLog("prepara matrice X");
            // x_i = (A10·H0 + device term)/(R|Q|^0.85) + Q_i, where the device term is valvDY for
            // valves or the negative pump head.
            for (int i = 1; i <= np; i++)
            {
                sig = 0;
                for (int j = 1; j <= no; j++)
                {
                    sig = sig + GetA10(i, j) * NodiH[j - 1].H;
                }
                sig = sig * GetInvA11(i);
                valv = 0;
                if (Tratti[i - 1].tipoDispositivo == 1)
                {
                    valv = Tratti[i - 1].valvDY * GetInvA11(i);
                }
                if (Tratti[i - 1].tipoDispositivo == 2)
                {
                    valv = valv + GetDYPompa(Tratti[i - 1].Q, Tratti[i - 1].curvaPompa) * GetInvA11(i);
                }
                sig = sig + valv;
                sig = sig + Tratti[i - 1].Q;
                matx.set(i, 1, sig);
            }
            addLog("prepara matrice b");
            // Projects x onto each demand node through A12 and 1/1.85; the next loop adds the
            // demand and subtracts the current net inflow.
            for (int j = 1; j <= nn; j++)
            {
                sig = 0;
                for (int i = 1; i <= np; i++)
                    sig = sig + matx.get(i, 1) * (GetA12(i, j) * GetInvN(i));
                matb.set(j, 1, sig);
            }
            for (int j = 1; j <= nn; j++)
            {
                sig = 0;
                for (int i = 1; i <= np; i++)
                    sig = sig + GetA12(i, j) * Tratti[i - 1].Q;
                qp = matb.get(j, 1);
                // Demand and hydrant outflow, converted from l/s to internal units so they balance
                // the pipe flows.
                prog = (NodiQ[j - 1].Q + NodiQ[j - 1].Qidr) / 1000;
                matb.set(j, 1, qp + prog - sig);
            }
            for (int j = 1; j <= nn; j++)
            {
                xx = -matb.get(j, 1);
                matb.set(j, 1, xx);
            }
            addLog("prepara matrice A");
            // A[j][j2] sums, over pipes touching both nodes, A12·A12/(1.85·R|Q|^0.85), so the
            // diagonal collects every pipe at a node and the off-diagonal links neighbours.
            for (int j = 1; j <= nn; j++)
            {
                bool allzero = true;
                for (int j2 = 1; j2 <= nn; j2++)
                {
                    sig = 0;
                    for (int i = 1; i <= np; i++)
                    {
                        try
                        {
                            double a12 = GetA12(i, j2);
                            if (a12 != 0)
                            {
                                qp = GetInvA11(i) * GetInvN(i);
                                sig = sig + qp * GetA12(i, j) * a12;
                            }
                        }
                        catch
                        {
                            throw new Exception("Err_Internal: prepare matrix A");
                        }
                    }
                    if (sig != 0)
                        allzero = false;
                    matA.set(j, j2, sig);

                }
                // An all-zero row means a demand node with no pipe; A could not be inverted, so
                // this throws first.
                if (allzero)
                    throw new Exception("Err_Internal: all zero in matrix A node: " + j.ToString());
            }
            addLog("inverti matrice A");
            try
            {
                // Inversion failures are logged with the current matA and rethrown as an internal
                // error.
                matInvA.Inv(matA);
            }
            catch (Exception exc)
            {
                addLog("########## MATRICE A [" + np.ToString() + "x" + nn.ToString() + "]");
                for (int i = 1; i <= np; i++)
                {
                    string s = "";
                    for (int j = 1; j <= nn; j++)
                        s = s + matA.get(i, j).ToString("F2") + " ";
                    addLog(i.ToString("000") + ": " + s);
                }
                throw new Exception("Err_Internal: " + exc.Message);
            }
            addLog("calcola matrice H=InvA/b");
            // Demand-node heads are InvA·b; a NaN anywhere in InvA stops the solve.
            for (int i = 1; i <= nn; i++)
            {
                sig = 0;
                for (int j = 1; j <= nn; j++)
                {
                    double matInvA_i_j = matInvA.get(i, j);
                    if (double.IsNaN(matInvA_i_j))
                        throw new Exception("Err_Internal: rete incongruente NaN");
                    sig = sig + matInvA_i_j * matb.get(j, 1);
                }
                NodiQ[i - 1].H = sig;
            }
            addLog("calcola matrice X");
            // matx is reused: it now holds each pipe's head imbalance A10·H0 + device term +
            // A12·H, using the new heads.
            for (int i = 1; i <= np; i++)
            {
                sig = 0;
                for (int j = 1; j <= no; j++)
                    sig = sig + GetA10(i, j) * NodiH[j - 1].H;
                if (Tratti[i - 1].tipoDispositivo == 1)
                    sig = sig + Tratti[i - 1].valvDY;
                if (Tratti[i - 1].tipoDispositivo == 2)
                    sig = sig + GetDYPompa(Tratti[i - 1].Q, Tratti[i - 1].curvaPompa);
                matx.set(i, 1, sig);
            }
            for (int i = 1; i <= np; i++)
            {
                sig = 0;
                for (int j = 1; j <= nn; j++)
                    sig = sig + GetA12(i, j) * NodiQ[j - 1].H;
                matx.set(i, 1, matx.get(i, 1) + sig);
            }
            for (int i = 1; i <= np; i++)
            {
                sig = GetInvN(i) * GetInvA11(i);
                matx.set(i, 1, sig * matx.get(i, 1));
            }
            addLog("calcola matrice Q");
            // New Q = (1 − 1/1.85)·Q − imbalance/(1.85·R|Q|^0.85), a relaxed correction toward the
            // flow that balances the pipe's heads.
            for (int i = 1; i <= np; i++)
            {
                sig = 1 - GetInvN(i);
                portataTratto = Tratti[i - 1].Q;
                Tratti[i - 1].Q = sig * portataTratto;
                portataTratto = Tratti[i - 1].Q;
                Tratti[i - 1].Q = portataTratto - matx.get(i, 1);
            }
            addLog("<-NR_Nodi()");
            return true;
        }
        /// <summary>
        /// Returns 1/(R·|Q|^0.85) for pipe i and stores the Hazen-Williams resistance R on the pipe
        /// as a side effect. A zero Q gives an infinite result.
        /// </summary>
        public double GetInvA11(int i)
        {
            double ret;
            double Q;
            ret = 0;
            TTratto T = Tratti[i - 1];
            Q = T.Q;
            try
            {
                // R = 10.67·(C·CoeffTubiUsati)^−1.85·(D − 2·spess)^−4.87·L, using the bore instead
                // of the outer diameter.
                T.R = 10.67 * Math.Pow(T.C * CoeffTubiUsati, -1.85) * Math.Pow(T.D - 2 * T.spess, -4.87) * T.L;
            }
            catch
            {
                throw new Exception("Err_Internal");
            }
            // The exponent is 1.85 − 1, so R·|Q|^0.85·Q equals the Hazen-Williams loss R·|Q|^1.85
            // carrying the sign of Q.
            ret = Math.Pow(Math.Abs(Q), 0.8500000000000001);//Hazen Williams

            ret = 1 / (T.R * ret);
            return ret;
        }



        public int GetA12(int i, int j)
        {
            return (int)matA12.get(i, j);
        }
        public int GetA10(int i, int j)
        {
            return (int)matA10.get(i, j);
        }
        /// <summary>
        /// Equals 1/1.85, the reciprocal of the Hazen-Williams flow exponent used in
        /// CalcolaPerditeCarico.
        /// </summary>
        public double GetInvN(int i)
        {
            return 0.5405405405405405;//Hazen William
        }
        /// <summary>
        /// Checks only demand-node columns, so a pipe's link to a fixed-head node reads as false.
        /// </summary>
        public bool isCondottaLinkToNodo(int tratto, int nodo)
        {
            int val = (int)matA12.get(tratto, nodo);
            return (val != 0);
        }
    }
}
