/*
 * Models a pressurised water network of fixed-head nodes (NodiH), unknown-head nodes with demands
 * (NodiQ) and directed links (Tratti), and solves it for link flows and node heads. Callers build
 * the network with addNodoH, addNodoQ and addTratto or addTrattoMontante, may attach pumps or
 * valves, and then call Calculate. Calculate removes unlinked NodiQ, logs the input and, unless
 * only the model is wanted, runs CalcolaStart and then CalcolaPerditeCarico. CalcolaStart builds
 * the link-node incidence matrices A12 and A10 and repeats NR_Nodi, which writes new heads into
 * NodiQ and new flows into Tratti, until the flow deviation stops changing or 200 iterations pass.
 * Each link's resistance and exponent come from TTratto.getR at its current flow, and pump links
 * add a head term from their curve. Demands are handled in l/s and link flows in m3/s.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
/// <summary>
/// Holds the network lists and the solver state; np, nn, no and the matrices are shared by
/// CalcolaStart, MakeIncidenza and NR_Nodi, and CalcolaStart sizes and creates them before NR_Nodi
/// uses them.
/// </summary>
public class TermNet {
    /// <summary>
    /// A network node; tipo is 1 for nodes from addNodoH and 2 for nodes from addNodoQ. For NodiQ,
    /// Q is the demand that NR_Nodi reads in l/s and H is overwritten with the solved head; for
    /// NodiH, H is the given head and CalcolaStart fills Q with the net link flow.
    /// </summary>
    public class TNodo
    {
        public int num;
        public int tipo;
        public int ot_type;
        public double x;
        public double y;
        public double z;
        public double Q;
        public double H;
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
            this.ot_type = ot_type;//0-JunctionType
        }
        /// <param name="bEraseUnderscore">1_18->1</param>
        public string getLinkName(bool bEraseUnderscore)
        {
            if (!bEraseUnderscore) return linkName;
            // With the flag set, returns the part before the first underscore, so "R_3_7" from
            // addTrattoMontante becomes "R"; a name without an underscore comes back whole. The
            // length Length-(Length-pos) equals pos.
            int pos = linkName.IndexOf('_');
            if (pos >= 0)
                return linkName.Substring(0, linkName.Length - (linkName.Length - pos));
            else
                return linkName;

        }
    }
    /// <summary>
    /// Nodes with a given head; their heads stay fixed and enter NR_Nodi through the A10 terms.
    /// </summary>
    public List<TNodo> NodiH;
    /// <summary>
    /// Nodes with unknown head; their demands enter vector b and NR_Nodi writes their heads.
    /// </summary>
    public List<TNodo> NodiQ;
    /// <summary>
    /// A directed link from node num1 to node num2; a positive Q runs from num1 to num2, matching
    /// the -1 and +1 that MakeIncidenza writes for the two ends. Q is in m3/s, as the note on getR
    /// states.
    /// </summary>
    public class TTratto
    {
        public int num;
        public int num1;
        public int num2;
        public csiColor color;
        public int ot_type; //0-PIPE;1-PUMP;2-VALVE;
        public double D;//diametro (DN+SDR) il diametro interno è D-2*spess  
        public double Q;//portata
        public double L;//lunghezza
        public double T;//temperatura
        public double V;//velocita
        public double Re;//reynold
        public double lambda;//perdita di carico
        public double potenza;//potenza se pompa
        public double spess;//spessore per il calcolo del diametro interno
        public double eps;//scabrezza
        public double Rl;//resistenza lineare  Rl=K*((T)*ro)/D^4.75 
        public double Rloc;//resistenza localizzata Rloc=(16*K)/(2*9.81*pi^2*(D-2*spess)^4
        public double Rkv;//resistenza equivalente in perdita di carico (m)
        /// <summary>
        /// getR overwrites N with 1.75 or 1.87 from the roughness band each time it runs, so values
        /// set by setFormulaCW or setFormulaMonomia don't survive a solve.
        /// </summary>
        public double N;// !!! N=1.75 per D>1000    n=1.87 per D<=1000 !!!
        public double Kp = 0;//inclinazione piano m/m per maggiorare la velocità
        public string linkName;
        public double Kv; //fattore di pressione = 11497,478/SQRT(m3/h); attrito alla partenza in termini di altezza idrostatica = ((100/kv)*Q)^2

        /// <summary>
        /// CalcolaStart copies Qini into Q before iterating, so AssegnaTrattiQini can seed the next
        /// solve with the last result.
        /// </summary>
        public double Qini = 0.0000001;//portata iniziale entrante nel nodo stazione (l/s) per evitare l'annullamento della matrice

        public double csiLoc;//perdita localizzata per changeover
        public double DYc;//salto di pressione dovuto al changeover

        public double dY;//salto di perdita

        //valvole
        public int tipoDispositivo = 0;// 1-valvola or 2-pump
        public double DYdisp;
        public double xDisp;
        public double DYkdisp;
        public double valvK = 0;
        public double valvD = 0;
        /// <summary>
        /// Head term that NR_Nodi adds for links with tipoDispositivo 1.
        /// </summary>
        public double valvDY = 0;

        public double coeff_a;//termine in V^2
        public double coeff_b;//termine in DP
        public double coeff_c;//termine in toglienza Yw

        /// <summary>
        /// Points read by GetDYPompa; x values are divided by 1000 before they are compared with
        /// |Q|, and the number of points (1, 3 or any other) picks the curve model.
        /// </summary>
        public point2D[] curvaPompa = null;//[0]-q[m3/h],[1]-b[m]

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
        /// Static, so a call to setFormulaCW or setFormulaMonomia on any link sets it for every
        /// link.
        /// </summary>
        public static int formula;

        public void setFormulaCW(double eps)
        {
            formula = 0;
            this.eps = eps / 1000;//scabrezza in mm !!!!!!!
            N = 1.75;
        }
        public void setFormulaMonomia(double a, double b, double c)
        {
            formula = 2;
            // Exponent a, coefficient b and roughness c are stored twice: in N and eps, which getR
            // reads, and in coeff_a to coeff_c, which Calculate logs.
            N = this.coeff_a = a;//esponente
            coeff_b = b;//coeff
            eps = this.coeff_c = c;//scabrezza!!! 
        }

        /// <summary>
        /// Returns the pump head for the current |Q| as a negative number, or 0 outside the curve;
        /// NR_Nodi adds it next to the A10 head terms, and the sign of Q is ignored.
        /// </summary>
        public double GetDYPompa()
        {
            int i;
            double res = 0;
            double H0 = 0;
            double b = 0;
            double Qmax = 0;
            double Decr = 0;

            res = 0;
            if (curvaPompa.Length == 1)//Q0 e H0 e Qmax
            {
                // With one point (x=10, y=30): H0 = 40, b = (40-30)/0.01^2 = 100000, the zero-head
                // flow lQ = sqrt(40/100000) = 0.02, and at q = 0.01 the result is -(40-10) = -30,
                // the nominal head.
                H0 = curvaPompa[0].y * 1.3333333333333335; //prende come H0  1.333*H nominale
                Decr = (H0 - curvaPompa[0].y) / Math.Pow((curvaPompa[0].x / 1000), 2);//calcola il decremento 
                b = Decr;
                double lQ = Math.Sqrt(H0 / b);
                double q = Math.Abs(Q);
                if (q > lQ) res = 0;
                else
                {
                    res = -(H0 - b * Math.Pow(q, 2));
                }
            }
            else if (curvaPompa.Length == 3)//Q0 e H0 e Decr. con 3 punti
            {
                // Fits head = y0 - H0*q^b through three points, point 0 giving the head at zero
                // flow: b is the exponent from the head drops at points 1 and 2, H0 the matching
                // coefficient. Equal heads at points 0 and 2 throw.
                if (Math.Abs(curvaPompa[0].y - curvaPompa[2].y) != 0)
                    b = (Math.Log((curvaPompa[0].y - curvaPompa[1].y) / (curvaPompa[0].y - curvaPompa[2].y))) / Math.Log((curvaPompa[1].x / 1000) / (curvaPompa[2].x / 1000));
                else
                    throw new System.NotImplementedException("Errore interno: curva pompa");
                if (Math.Pow((curvaPompa[1].x / 1000), b) != 0)
                    H0 = (curvaPompa[0].y - curvaPompa[1].y) / Math.Pow((curvaPompa[1].x / 1000), b);
                else
                    throw new System.NotImplementedException("Errore interno: curva pompa");
                // Qmax = (y0/H0)^(1/b) is the flow at which the fitted head reaches zero.
                if (b != 0)
                    Qmax = Math.Exp((Math.Log(curvaPompa[0].y) - Math.Log(H0)) / b);
                else
                    throw new System.NotImplementedException("Errore interno: curva pompa");
                // Beyond Qmax the pump adds nothing.
                double lQ = Math.Abs(Q);
                if (lQ > Qmax) res = 0;
                else
                {
                    //res=a* Q^b
                    res = -(curvaPompa[0].y - H0 * Math.Pow(lQ, b));
                }
            }
            else// DY da interpolazione lineare con piu di 3 valori di Q componenti la curva caratteristica della pompa ("Portata;Prevalenza";...)
            {
                // Linear interpolation between consecutive points; a flow below the first or above
                // the last x/1000 leaves the result at 0, and a flow exactly on an inner point
                // matches two segments, both giving that point's head. This branch also takes 2
                // points, and an empty array gives 0.
                double q = Math.Abs(Q);
                for (i = 1; i < curvaPompa.Length; i++)
                {
                    if (q >= (curvaPompa[i - 1].x / 1000) && q <= (curvaPompa[i].x / 1000))
                        res = -(curvaPompa[i - 1].y + (q - curvaPompa[i - 1].x / 1000) * (curvaPompa[i].y - curvaPompa[i - 1].y) / ((curvaPompa[i].x / 1000) - (curvaPompa[i - 1].x / 1000)));
                }
            }
            return res;
        }
        /// <summary>
        /// Calcola il KV
        /// 11497 è la costante di conversione tra perdita di carico DP e portata v
        /// </summary>
        public double getKv(double R)
        {
            // Inverse of Rkv = (11497.478/Kv)^2 in getR: passing R = 11497.478^2 returns 1.
            return 11497.478 / Math.Sqrt(R);
        }

        /// <summary>
        /// Reynolds form 4|Q|/(pi*mi*Di) on the inner diameter D-2*spess, with mi from H2O.vc at
        /// the link temperature T; a non-positive inner diameter throws.
        /// </summary>
        public double getRe(double Q)
        {
            double res = 0;
            double Di = D - 2 * spess;
            double mi = H2O.vc(T);
            if (Di > 0)
                res = 4 * Math.Abs(Q) / ((Math.PI * mi * Di));
            else
                throw new System.Exception("Err_Internal");
            return res;
        }
        /// <summary>
        /// produce the rugosity correction factor by Cambier-Morel
        /// </summary>
        public double getCr()
        {
            // Picks the factor from the inner diameter and eps: Di up to 40 gives 1.325 for eps up
            // to 0.0005 and 1.675 above it, and any larger Di gives 1.8.
            double Di = D - 2 * spess;
            double Cr = 1;
            if (Di <= 40)
            {
                if (eps <= 0.0005)
                    return 1.325;
                else
                    return 1.6749999999999998;
            }
            else
                return 1.8;
        }
        /// <param name="Q">[m3/s]</param>
        public double getR(double Q)
        {
            // Resets the three parts on each call, so a link whose csiLoc or Kv drops to zero
            // loses the old term. The sum is raised with |Q|^N in CalcolaPerditeCarico and with
            // |Q|^(N-1) in GetInvA11.
            Rl = 0;
            Rloc = 0;
            Rkv = 0;
            double Di = D - 2 * spess;
            double K = 0;
            double mi = H2O.vc(T);
            double ro = H2O.ro(T);
            // Bands on eps in metres: below 0.00002 uses exponent -4.75 and N = 1.75; below 0.0002
            // uses -5.01 and N = 1.87; up to 0.001 also multiplies by getCr and drops the 0.1
            // factor; anything larger throws, naming the link.
            if (eps < 0.00002)
            {
                K = 0.241 * Math.Pow(mi, 0.25) * ro /1000;//Kg/(s*m2)
                Rl = 0.1 * K * Math.Pow(Di, -4.75) * L;
                N = 1.75;
            }
            else if (eps < 0.0002)
            {
                K = 0.055 * Math.Pow(mi, 0.13) * ro / 1000;
                Rl = 0.1 * K * Math.Pow(Di, -5.01) * L;
                N = 1.87;
            }
            else if (eps <= 0.001)
            {
                K = getCr() * 0.055 * Math.Pow(mi, 0.13) * ro /1000;
                Rl = K * Math.Pow(Di, -5.01) * L;
                N = 1.87;
            }
            else
            {
                throw new System.Exception("Valore della scabrezza nella diramazione: <" + linkName + "> non supportato > 1 mm");
            }
            if (csiLoc > 0)
            {
                // Local loss csi/(2g*A^2) with A = pi*Di^2/4, since 1/A^2 = 16/(pi^2*Di^4).
                Rloc = (16 * csiLoc) / (2 * 9.81 * Math.Pow(Math.PI, 2) * Math.Pow(Di, 4));
                double d = (Rloc / Rl) * 100;
            }
            // Example: Kv = 100 gives Rkv = 114.97478^2, about 13219.
            if (Kv > 0)//l/s
            {
                //Kv=Q/sqrt(h) m3/h
                Rkv = Math.Pow(11497.478 / Kv, 2); //h=(11497.478/Kv)*Q al quadrato [m]
                double d = (Rkv / Rl) * 100;
            }
            // The parts are added before the exponent is applied, so the local and Kv terms also
            // follow |Q|^N.
            return Rl + Rloc + Rkv;
        }

        public string getLinkName()
        {
            // Same prefix rule as TNodo.getLinkName with the flag set; a null linkName throws
            // here.
            int pos = linkName.IndexOf('_');
            if (pos >= 0)
                return linkName.Substring(0, linkName.Length - (linkName.Length - pos));
            else
                return linkName;
        }

        public double calcV()
        {
            // Uses the outer diameter D, not D-2*spess, and keeps the sign of Q.
            return Q/(Math.PI*D*D/4);
        }
    }

    /// <summary>
    /// Links in insertion order; row i of A12 and A10 and index i-1 here refer to the same link.
    /// </summary>
    public List<TTratto> Tratti;

    public TermNet()
    {
        init(false);
    }
    public TermNet(bool bLog)
    {
        init(bLog);
    }

    public void init(bool bLog)
    {
        // Replaces every list, dropping earlier nodes, links and messages; bLogActive takes the
        // argument, overriding its true default.
        NodiH = new List<TNodo>();
        NodiQ = new List<TNodo>();
        Tratti = new List<TTratto>();
        warnings = new List<string>();
        log = new List<string>();
        msg = new List<string>();
        bLogActive = bLog;
    }

    private void setError(string msg)
    {
        // Reports by throwing, so nothing after the call runs.
        throw new System.NotImplementedException(msg);
    }

    private void addWarning(string msg)
    {
        warnings.Add(msg);
    }

    public List<string> warnings;
    private void addLog(string msg)
    {
        // Messages are kept only while logging is active.
        if (bLogActive)
            log.Add(msg);
    }
    public List<string> log;
    private void addLog(string msg, int flag)
    {
        // logFlags has a single element, so with logging active only flag 1 is in range and any
        // other flag throws.
        if (bLogActive && logFlags[flag - 1])
            log.Add(msg);
    }

    /// <summary>
    /// User's messages
    /// </summary>
    public List<string> msg;

    public void saveLog(string filename)
    {
        // With logging off no file is written and an existing file is left as it is.
        if (bLogActive)
            System.IO.File.WriteAllLines(filename, log.ToArray());
    }

    Matrix matA12;
    Matrix matA10;
    Matrix matA, matInvA, matb, matx, matQd;
    /// <summary>
    /// Link, NodiQ and NodiH counts from the last CalcolaStart, or from MakeIncidenza when it
    /// created the matrices; they size every matrix.
    /// </summary>
    int np;
    int nn;
    int no;
    //Matrice di incidenza dei nodi portate

    public const string Formule = "Darcy-Weisbach-Colebrook;Gauckler-Strickler";
    /// <summary>
    /// _ListofFormula holds the first two names; _ListofFormulaEx adds Hazen-Williams at index 2,
    /// and these indexes are what getDefaultScabrezza, getTipoFormula and Formula rely on.
    /// </summary>
    public static string[] _ListofFormula = Formule.Split(new char[] { ';' });

    public const string FormuleEx = Formule + ";Hazen-Williams";
    public static string[] _ListofFormulaEx = FormuleEx.Split(new char[] { ';' });


    /// <summary>
    /// Index into _ListofFormulaEx that Calculate prints, so it must lie between 0 and 2.
    /// </summary>
    public int Formula = 0;


    public Grafo getGrafo()
    {
        return null;
    }
    public TNodo findNodo(int num)
    {
        // Searches NodiH before NodiQ, while GetNodo searches NodiQ first; the two differ only if
        // a number sits in both lists.
        foreach (TNodo nodo in NodiH)
            if (nodo.num == num)
                return nodo;
        foreach (TNodo nodo in NodiQ)
            if (nodo.num == num)
                return nodo;
        return null;
    }
    public TTratto findTratto(int num)
    {
        foreach (TTratto tratto in Tratti)
            if (tratto.num == num)
                return tratto;
        return null;
    }
    /// <summary>
    /// Find a tratto by linkName
    /// </summary>
    public TTratto findTrattoByLinkName(string linkName)
    {
        foreach (TTratto tratto in Tratti)
            if (tratto.linkName.Equals(linkName))
                return tratto;
        return null;
    }
    public TNodo findNodoQByLinkName(string linkName)
    {
        foreach (TNodo nodo in NodiQ)
            if (nodo.linkName.Equals(linkName))
                return nodo;
        return null;
    }

    public TNodo findNodoQByLinkNameMaxQuota(string linkName)
    {
        TNodo node = null;
        // Matches names by prefix, so "N1" also matches "N10"; among matches the highest z wins
        // and the first one is kept on ties.
        foreach (TNodo nodo in NodiQ)
            if (nodo.linkName.StartsWith(linkName))
            {
                if (node == null || nodo.z > node.z)
                    node = nodo;
            }
        return node;
    }
    public int addNodoQ(point3D pt, double Q, string linkName, int ot_type)
    {
        // A name already in NodiQ returns the existing number and ignores the new point, Q and
        // type.
        TNodo nodo = findNodoQByLinkName(linkName);
        if (nodo!=null)
            return nodo.num;
        // New numbers are one past the total node count: with 2 NodiH and 3 NodiQ the new node
        // gets 6.
        int num = NodiH.Count + NodiQ.Count + 1;
        nodo = new TNodo(num, 2, pt.x, pt.y, pt.z, 0, Q, ot_type);
        nodo.linkName = linkName;
        NodiQ.Add(nodo);

        return num;
    }
    /// <param name="ot_type"> 0-JunctionType</param>
    public int addNodoQ(point3D pt, string linkName, int ot_type)
    {
        return addNodoQ(pt, 0, linkName, ot_type);
    }
    public int addNodoH(point3D pt, double H, string linkName, int ot_type)
    {
        // No lookup by name here, so repeated calls with the same name add separate nodes.
        int num = NodiH.Count + NodiQ.Count + 1;
        TNodo nodo = new TNodo(num, 1, pt.x, pt.y, pt.z, H, 0, ot_type);
        nodo.linkName = linkName;
        NodiH.Add(nodo);
        return num;

    }
    public double getNodoH(int num)
    {
        TNodo nodo = findNodo(num);
        // An unknown number gives 0, which can't be told apart from a real zero head.
        if (nodo != null)
            return nodo.H;
        return 0;
    }
    public double getNodoQ(int num)
    {
        TNodo nodo = findNodo(num);
        if (nodo != null)
            return nodo.Q;
        return 0;
    }
    public double getTrattoQ(int num)
    {
        TTratto tratto = findTratto(num);
        // Converts the stored m3/s to l/s.
        if (tratto != null)
            return tratto.Q * 1000;
        return 0;
    }
    public double getTrattoDH(int num)
    {
        TTratto tratto = findTratto(num);
        if (tratto != null)
            return tratto.dY;
        return 0;
    }
    public double getTrattoV(int num)
    {
        TTratto tratto = findTratto(num);
        // Speed from the outer diameter, as a magnitude.
        if (tratto != null)
            return Math.Abs(tratto.Q / (Math.PI * Math.Pow(tratto.D, 2) / 4));
        return 0;
    }
    public double getTrattoHIni(int num)
    {
        TTratto tratto = findTratto(num);
        // Head of the start node; getNodoH returns 0 when that node is unknown.
        if (tratto != null)
            return getNodoH(tratto.num1);
        return 0;
    }
    public double getTrattoHEnd(int num)
    {
        TTratto tratto = findTratto(num);
        if (tratto != null)
            return getNodoH(tratto.num2);
        return 0;
    }
    public TTratto addTratto(int num1, int num2, double L, double D, double spess, string linkName, int ot_type)
    {
        // A name already used returns the existing link unchanged, with its old nodes and sizes.
        TTratto tratto = findTrattoByLinkName(linkName);
        if (tratto!=null)
            return tratto;
        // Numbers are one plus the current count, so num matches the link's position in Tratti
        // while links are only added.
        int num = Tratti.Count+1;
        tratto = new TTratto(num, num1, num2, L, D, spess,ot_type);
        tratto.linkName = linkName;
        Tratti.Add(tratto);
        return tratto;
    }
    /// <param name="linkName">Nodo_N°</param>
    /// <param name="ot_type"> 0-JunctionType</param>
    public TTratto addTrattoMontante(int num1, int num2, double L, double D, double spess, string linkName, int ot_type)
    {
        // Appends both node numbers: name "R" with nodes 3 and 7 becomes "R_3_7", which
        // getLinkName trims back to "R".
        linkName += "_"+num1.ToString()+"_"+num2.ToString();
        return addTratto(num1, num2, L, D, spess, linkName, ot_type);
    }

    /// <summary>
    /// Sets a pump on the tratto
    /// </summary>
    public void setPompa(int num, double prog, point2D[] curva)
    {
        TTratto tratto = findTratto(num);
        if (tratto != null)
        {
            // Other link data stay as they are; GetDYPompa reads the curve during NR_Nodi. An
            // unknown number is ignored.
            tratto.tipoDispositivo = 2;
            tratto.xDisp = prog;
            tratto.curvaPompa = curva;
        }
    }
    /// <summary>
    /// Sets a valve on the tratto
    /// </summary>
    public void setValvola(int num, double prog, double D, double K, double DY)
    {
        TTratto tratto = findTratto(num);
        if (tratto != null)
        {
            // Also replaces the link diameter with the valve's D; DY and K go to DYdisp and
            // DYkdisp. An unknown number is ignored.
            tratto.tipoDispositivo = 1;
            tratto.xDisp = prog;
            tratto.D = D;
            tratto.DYdisp = DY;
            tratto.DYkdisp = K;
        }
    }

    /// <summary>
    /// Returns the default pipe rugosity (mm) for the formula
    /// </summary>
    public static double getDefaultScabrezza(string Formula)
    {
        // Unrecognised names fall through to 70, the same as Gauckler-Strickler.
        if (Formula.Equals(_ListofFormulaEx[0]))//Darcy-Weisbach-Colebrook
            return 2;
        else if (Formula.Equals(_ListofFormulaEx[1]))//Gauckler Strickler
            return 70;
        else if (Formula.Equals(_ListofFormulaEx[2]))//Hazen-Williams
            return 0.001;
        else if (_ListofFormulaEx.Length > 3 && Formula.Equals(_ListofFormulaEx[3]))
            return 0.001;
        else
            return 70;
    }
    public static selbeZa.sezIdr.TipoFormulaPR getTipoFormula(string formula)
    {
        // Unrecognised names map to GS.
        if (formula.Equals(_ListofFormulaEx[0]))//Darcy-Weisbach-Colebrook
            return sezIdr.TipoFormulaPR.CW;
        else if (formula.Equals(_ListofFormulaEx[1]))//Gauckler Strickler
            return sezIdr.TipoFormulaPR.GS;
        else if (formula.Equals(_ListofFormulaEx[2]))//Hazen-Williams
            return sezIdr.TipoFormulaPR.HW;
        else if (_ListofFormulaEx.Length > 3 && formula.Equals(_ListofFormulaEx[3]))//Monomia
            return sezIdr.TipoFormulaPR.MON;
        else
            return sezIdr.TipoFormulaPR.GS;
    }

    public static string checkScabrezza(string formula, double K)
    {
        string range = null;
        // Only Gauckler-Strickler and Darcy-Weisbach-Colebrook have a range; other formulas, and K
        // inside the range, return the empty string.
        if (formula.Equals(_ListofFormulaEx[1]))//Gauckler Strickler
            range = "[10;200]";
        else if (formula.Equals(_ListofFormulaEx[0]))//Darcy-Weisbach-Colebrook
            range = "[0;5]";
        if (range != null)
            if (!range.Equals(""))
                if (!csiRange.inRange(range, K))
                    return "Range non valido: " + K.ToString() + " non è incluso in: " + range;

        return "";
    }
    /// <summary>
    /// La somma delle portate in un nodo interno
    /// </summary>
    /// <param name="num">il numero del nodo</param>
    public double getSumQeNodo(int num)
    {
        double somma = 0;
        // Counts only links whose end node num2 is num, adding their signed Q in m3/s; links
        // leaving the node aren't subtracted.
        for (int i = 1; i <= Tratti.Count; i++)
            if (Tratti[i - 1].num2 == num)
                somma += Tratti[i - 1].Q;
        return somma;
    }
    /// <summary>
    /// La somma delle portate nei nodi
    /// </summary>
    public double getSumQNodi()
    {
        double somma = 0;
        // Adds demands as stored, in l/s, including negative ones.
        for (int i = 1; i <= NodiQ.Count; i++)
            somma += NodiQ[i - 1].Q;
        return somma;
    }
    /// <summary>
    /// Il numero delle portate nei nodi
    /// </summary>
    public int getNumQNodi()
    {
        int num = 0;
        // Counts only positive demands; zero and negative ones are left out.
        for (int i = 1; i <= NodiQ.Count; i++)
            if (NodiQ[i - 1].Q > 0)
                num++;
        return num;
    }
    /// <summary>
    /// La somma delle portate nei tratti
    /// </summary>
    public double getSumQTratti()
    {
        double somma = 0;
        for (int i = 1; i <= Tratti.Count; i++)
            somma += Tratti[i - 1].Q;
        return somma;
    }
    /// <summary>
    /// Il numero delle portate nei tratti
    /// </summary>
    public int getNumQTratti()
    {
        int num = 0;
        // Counts only links with positive flow, so links running against their num1-to-num2
        // direction are left out.
        for (int i = 1; i <= Tratti.Count; i++)
            if (Tratti[i - 1].Q > 0)
                num++;
        return num;
    }
    /// <summary>
    /// Number of valves
    /// </summary>
    int nValvole = 0;
    /// <summary>
    /// Number of pumps
    /// </summary>
    int nPompe = 0;

    /// <summary>
    /// Tolerance on the change of the largest flow deviation between iterations in CalcolaStart, in
    /// m3/s.
    /// </summary>
    public double precisione = 0.001;

    /// <summary>
    /// Check the network
    /// </summary>
    private void check()
    {
        // Counters restart at zero so repeated calls don't accumulate; Calculate logs them.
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
        // CalcolaStart starts from Qini, so this lets the next solve begin from the current flows.
        for (int i = 1; i <= Tratti.Count; i++)
            Tratti[i - 1].Qini = Tratti[i - 1].Q;
    }
    public void EraseIsolatedNodes()
    {
        List<TNodo> delnodi = new List<TNodo>();
        bool notfound;
        // Only NodiQ are checked; NodiH stay even when unlinked. Removal waits until the scan ends
        // because a List can't change during foreach.
        foreach (TNodo nodoQ in NodiQ)
        {
            notfound = true;
            foreach (TTratto tratto in Tratti)
            {
                if (tratto.num1 == nodoQ.num || tratto.num2 == nodoQ.num)
                {
                    notfound = false;
                    break;
                }
            }
            //isolato
            if (notfound)
                delnodi.Add(nodoQ);
        }
        foreach (TNodo nodo in delnodi)
            NodiQ.Remove(nodo);
    }
    public bool bLogActive = true;


    public bool[] logFlags = new bool[] { true };

    /// <summary>
    /// Set true only after a full solve finishes.
    /// </summary>
    bool IsCalc = false;
    public void Calculate(bool bOnlyModel)
    {
        // Runs first so unlinked NodiQ don't reach the matrices: NR_Nodi throws on an all-zero row
        // of A and checkIncidenza on an isolated node.
        EraseIsolatedNodes();

        addLog("->Calculate()");
        // Cleared up front so a solve that throws leaves it false.
        IsCalc = false;
        check();
        addLog("############################## DATI DI INPUT");
        addLog("Numero di nodiH: " + NodiH.Count.ToString());
        for (int i = 1; i <= NodiH.Count; i++)
        {
            string punto = "";
            punto = NodiH[i - 1].x.ToString("0.##") + ","
                + NodiH[i - 1].y.ToString("0.##") + ","
                + NodiH[i - 1].z.ToString("0.##");
            addLog("NodoH('" + NodiH[i - 1].linkName + "'): n" + NodiH[i - 1].num.ToString() + " " + NodiH[i - 1].H.ToString() + " ->(" + punto + ")");
        }
        addLog("Numero di nodiQ: " + NodiQ.Count.ToString());
        for (int i = 1; i <= NodiQ.Count; i++)
        {
            string dotazione = "";
            string punto = "";
            punto = NodiQ[i - 1].x.ToString("0.##") + ","
                + NodiQ[i - 1].y.ToString("0.##") + ","
                + NodiQ[i - 1].z.ToString("0.##");
            addLog("NodoQ('" + NodiQ[i - 1].linkName + "'): n" + NodiQ[i - 1].num.ToString() + " " + NodiQ[i - 1].Q.ToString("0.##") + " ->(" + punto + ")" + dotazione);
        }
        addLog("Numero di tratti: " + Tratti.Count.ToString());
        for (int i = 1; i <= Tratti.Count; i++)
        {
            // Both end nodes must exist, because getLinkName is called on what GetNodo returns.
            TNodo nodo1 = GetNodo(Tratti[i - 1].num1);
            TNodo nodo2 = GetNodo(Tratti[i - 1].num2);
            addLog("Tratto('" + Tratti[i - 1].linkName + "'): t" +
                Tratti[i - 1].num.ToString() + " n" +
                Tratti[i - 1].num1.ToString() + "(" + nodo1.getLinkName(false) + ") n" +
                Tratti[i - 1].num2.ToString() + "(" + nodo2.getLinkName(false) + ") eps=" +
                Tratti[i - 1].eps.ToString("0.######") + " a=" +
                Tratti[i - 1].coeff_a.ToString("0.##") + " b=" +
                Tratti[i - 1].coeff_b.ToString("0.##") + " D=" +
                (Tratti[i - 1].D*1000).ToString("0.##") +" L="+
                Tratti[i - 1].L.ToString("0.##"));
        }
        addLog("Numero di valvole: " + nValvole.ToString());
        addLog("Numero di pompe: " + nPompe.ToString());
        addLog("Formula: " + _ListofFormulaEx[Formula]);
        double q = getSumQNodi();
        // This local np counts positive demands and hides the field np.
        int np = getNumQNodi();
        double qt = getSumQTratti();
        addLog("Portata concentrate in " + np.ToString() + " nodi: " + q.ToString("0.###"));
        addLog("Portata erogata totale: " + (q+qt).ToString("0.###"));
        addLog("###########################################");
        // With bOnlyModel the input is logged but nothing is solved.
        if (bOnlyModel)
            return;

        // CalcolaPerditeCarico needs the heads and flows that CalcolaStart leaves behind.
        CalcolaStart();
        CalcolaPerditeCarico();

        addLog("#RISULTATI PORTATE NEI TRATTI");
        for (int i = 1; i <= Tratti.Count; i++)
        {
            addLog("Tratto " + i.ToString() + ": Q[l/s]=" + (Tratti[i - 1].Q).ToString("0.########"));
        }
        IsCalc = true;
        addLog("<-Calculate()");
    }

    public void CalcolaStart()
    {
        addLog("->CalcolaStart()");
        int i, j;
        // Reaching the cap without meeting the tolerance ends the loop without error, keeping the
        // last flows.
        int MAXITER = 200;
        double SA, S;
        SA = S = 1e-100;
        TNodo nodo;
        TTratto tratto;

        np = Tratti.Count;
        nn = NodiQ.Count;
        no = NodiH.Count;
        addLog("Numero massimo di iterazioni: " + MAXITER.ToString());
        addLog("Precisione: " + precisione.ToString());
        addLog("Crea matrici");
        // Previous flows start at 0.1 per link, so the first deviation measures how far the first
        // step lands from 0.1.
        Matrix Qp = new Matrix(np, 1, 0.1);
        matA12 = new Matrix(np, nn);//Matrice condotte-nodi
        matA10 = new Matrix(np, no);//Matrice condotte-serbatoi
        matb = new Matrix(nn, 1);//Vettore delle portate entranti
        matx = new Matrix(np, 1);//Vettore matx=A10*H+R*Q*|Q|^(N-1)
        matA = new Matrix(nn, nn);
        matInvA = new Matrix(nn, nn);
        matQd = new Matrix(nn, 1);//Vettore delle portate da consumo


        //Creo le matrici
        if (!MakeIncidenza())
            throw new System.NotImplementedException();
        // Logs the topology and throws when any NodiQ column has no link.
        int[] checkOut=checkIncidenza();

        //Inizializzo le portate (Q)
        addLog("Inizializza le portate iniziali Q=0.0000001");
        for (i = 1; i <= np; i++)
        {
            // Each link starts at Qini, 1e-7 by default, so |Q|^(N-1) in GetInvA11 isn't zero on
            // the first step.
            Tratti[i - 1].Q = Tratti[i - 1].Qini;
            double lQ;
            lQ = (Tratti[i - 1].Q * 3600) * 1000;
            // getRe throws for a link with non-positive inner diameter, which stops the solve
            // here.
            double re = Tratti[i - 1].getRe(Tratti[i - 1].Q);
            addLog("tratto " + i.ToString() + ": Q=" + lQ.ToString() + " l/h Re=" + re.ToString());
        }

        for (i = 1; i <= MAXITER; i++)
        {
            addLog("--------------- Iterazione: " + i.ToString());
            try
            {
                // Errors from a step are only logged; the loop continues with whatever flows the
                // failed step left.
                NR_Nodi();//trova i valori dei Q di ogni condotta e H di ogni nodo
            }
            catch (Exception ex)
            {
                addLog("Errore: " + ex.Message);
            }
            SA = S;

            // S becomes the largest change of any link flow since the previous iteration.
            S = 0;
            for (j = 1; j <= np; j++)
            {
                double q1 = Tratti[j - 1].Q;
                double q0 = Qp.get(j, 1);
                if (Math.Abs(q1 - q0) > S)
                    S = Math.Abs(q1 - q0);
            }
            addLog("Scarto: " + S.ToString("0.########"));

            addLog("Scarto%: " + (Math.Abs(S - SA)).ToString("0.########"));
            // Stops when S stops changing, not when it is small: with S = 0.0105 then 0.0100 the
            // gap is 0.0005 < 0.001, so the loop ends once past iteration 2.
            if (Math.Abs(S - SA) < precisione && i>2)
            {
                addLog("=====> Scarto OK uscita all'iterazione: " + i.ToString());
                break;
            }

            //aggiorna le portate
            addLog("Aggiorna portate");
            for (j = 1; j <= np; j++)
                Qp.set(j, 1, Tratti[j - 1].Q);
        }
        addLog("Calcola le portate nei nodi a Q.P. nota");
        // Each NodiH gets the net flow of its links in l/s: +Q*1000 for links ending there and
        // -Q*1000 for links starting there.
        for (i = 1; i <= no; i++)
        {
            nodo = NodiH[i - 1];
            nodo.Q = 0;
            for (j = 1; j <= np; j++)
            {
                tratto = Tratti[j - 1];
                if (matA10.get(j, i) == 1)
                    nodo.Q += (tratto.Q * 1000);
                else if (matA10.get(j, i) == -1)
                    nodo.Q -= (tratto.Q * 1000);
            }
        }
        addLog("<-CalcolaStart()");
    }
    /// <summary>
    /// True when column k of A12 has exactly one non-zero entry, i.e. a single link touches that
    /// NodiQ.
    /// </summary>
    public bool isNodoTerminale(int k)
    {
        int nIn = 0;
        int nOut = 0;
        for (int i = 1; i <= matA12.getR(); i++)
        {
            if (matA12.get(i, k) == -1) nOut++;
            else if (matA12.get(i, k) == 1) nIn++;
        }
        if (nIn + nOut == 1) return true; else return false;
    }

    /// <summary>
    /// Diagnosi della matrice di connessione
    /// </summary>
    public int[] checkIncidenza()
    {
        // ret[0] to ret[5] count NodiQ touched by 0, 1, 2, 3, 4, and 5 or more links.
        int[] ret = new int[6];
        List<int> srcerr = new List<int>();
        for (int i = 1; i <= matA12.getR(); i++)
        {
            int p = 0;
            int n = 0;
            bool isp_ter=false;
            bool isn_ter = false;
            for (int j = 1; j <= matA12.getC(); j++)
            {
                if (matA12.get(i, j) == -1)
                {
                    isp_ter=isNodoTerminale(j);
                    n++;
                }   
                else if (matA12.get(i, j) == 1)
                {
                    isn_ter = isNodoTerminale(j);
                    p++;
                }
            }
            // A link with an end in NodiH has only one non-zero in its A12 row, so it is logged
            // here as well.
            if (p != 1 || n != 1)
            {
                addLog("Nella riga: " + i.ToString()
                    + " della matrice di incidenza non c'è un solo nodo entrante e uscente");
                srcerr.Add(i);
            }
            else if (isp_ter&isn_ter)//nodo 
            {
                // Both ends are NodiQ that no other link touches, so the link stands apart; the
                // message goes to msg for the user.
                msg.Add("Tratto: "+Tratti[i-1].linkName+" isolato");
                addLog("Nella riga: " + i.ToString()
                    + " della matrice di incidenza il tratto e collegato a due nodi terminali->isolato");
            }
        }
        for (int j = 1; j <= matA12.getC(); j++)
        {
            int p = 0;
            int n = 0;
            for (int i = 1; i <= matA12.getR(); i++)
            {
                if (matA12.get(i, j) == -1) n++;
                else if (matA12.get(i, j) == 1) p++;
            }
            if (p + n == 0) { ret[0]++; addLog("Matrice di incidenza non corretta nel nodo: " + j.ToString() + " ->nodo isolato"); }
            else if (p + n == 1) ret[1]++;
            else if (p + n == 2) ret[2]++;
            else if (p + n == 3) ret[3]++;
            else if (p + n == 4) ret[4]++;
            else if (p + n >=5) ret[5]++;
        }
        addLog("#### ANALISI CONFLUENZE");
        addLog("Nodi isolati: " + ret[0].ToString());
        addLog("Nodi terminali: " + ret[1].ToString());
        addLog("Nodi con due condotte: " + ret[2].ToString());
        addLog("Nodi con tre condotte: " + ret[3].ToString());
        addLog("Nodi con quattro condotte: " + ret[4].ToString());
        addLog("Nodi con cinque o più condotte: " + ret[5].ToString());
        // Through Calculate, EraseIsolatedNodes has already removed such nodes.
        if (ret[0] > 0)
            throw new System.Exception(ret[0].ToString() + " nodi isolati");
        return ret;
    }

    public bool MakeIncidenza()
    {
        // Matrices are created here only if CalcolaStart hasn't made them; otherwise the existing
        // ones, sized by the last CalcolaStart, are cleared and refilled.
        if (matA10 == null)
        {
            np = Tratti.Count;
            nn = NodiQ.Count;
            no = NodiH.Count;

            matA12 = new Matrix(np, nn);//Matrice condotte-nodi
            matA10 = new Matrix(np, no);//Matrice condotte-serbatoi
        }

        matA10.clear();
        matA12.clear();
        //Matrice A12 nodi-condotte
        for (int j = 1; j <= nn; j++)
        {
            TNodo nodo = NodiQ[j - 1];
            for (int i = 1; i <= np; i++)
            {
                TTratto tratto = Tratti[i - 1];
                // -1 marks the link's start node and +1 its end; a link whose two ends are the
                // same node gets only -1.
                if (tratto.num1 == nodo.num)
                    matA12.set(i, j, -1);
                else if (tratto.num2 == nodo.num)
                    matA12.set(i, j, 1);
            }
        }
        addLog("########## MATRICE A12 [" + np.ToString() + "x" + nn.ToString() + "]");
        for (int i = 1; i <= np; i++)
        {
            string s = "";
            for (int j = 1; j <= nn; j++)
                s += matA12.get(i, j).ToString("0") + " ";
            addLog(i.ToString("000") + ": " + s);
        }
        addLog("##########");
        //Matrice A10 serbatoi-condotte
        for (int j = 1; j <= no; j++)
        {
            TNodo nodo = NodiH[j - 1];
            for (int i = 1; i <= np; i++)
            {
                TTratto tratto = Tratti[i - 1];
                if (tratto.num1 == nodo.num)
                    matA10.set(i, j, -1);
                else if (tratto.num2 == nodo.num)
                    matA10.set(i, j, 1);
            }
        }
        addLog("########## MATRICE A10 [" + np.ToString() + "x" + no.ToString() + "]");
        for (int i = 1; i <= np; i++)
        {
            string s = "";
            for (int j = 1; j <= no; j++)
                s += matA10.get(i, j).ToString("0") + " ";
            addLog(i.ToString("000") + ": " + s);
        }
        addLog("##########");

        return true;
    }
    public TNodo GetNodo(int num)
    {
        // NodiQ first, then NodiH; null when the number is missing.
        for (int i = 1; i <= NodiQ.Count; i++)
            if (NodiQ[i - 1].num == num)
                return NodiQ[i - 1];
        for (int i = 1; i <= NodiH.Count; i++)
            if (NodiH[i - 1].num == num)
                return NodiH[i - 1];
        return null;
    }

    /// <summary>
    /// Check caris losses
    /// </summary>
    public void CalcolaPerditeCarico()
    {
        addLog("#CONTROLLO PERDITE DI CARICO Q[l/h]");
        for (int i = 1; i <= Tratti.Count; i++)
        {
            TTratto tratto = Tratti[i - 1];
            TNodo nodo1 = GetNodo(tratto.num1);
            TNodo nodo2 = GetNodo(tratto.num2);
            // dY uses |Q|, and getR also refreshes Rkv and N read just below.
            tratto.dY = tratto.getR(tratto.Q) * Math.Pow(Math.Abs(tratto.Q), tratto.N);
            double lQ = (tratto.Q * 3600) * 1000;
            double lKv = tratto.Kv;
            // Rkv scaled by 10^-6 for the log.
            double lRkv = tratto.Rkv / 1000 / 1000;

            double h2 = nodo2.H - nodo1.H;
            // Percent gap between loss and head difference: dY = 2.02 with H2-H1 = -2.0 gives 1%,
            // which isn't flagged because the test is strictly greater than 1.
            double diff = (Math.Abs(tratto.dY) - Math.Abs(h2)) / Math.Abs(h2) * 100;
            addLog("Tratto(" + tratto.linkName + "): " + nodo1.num.ToString() + "-" + nodo2.num.ToString() + " H1=" + nodo1.H.ToString("0.####") + " H2=" + nodo2.H.ToString("0.####") + " DH=" + tratto.dY.ToString("0.####") +" Q=" +lQ.ToString("0.##") +" L="+ tratto.L.ToString("0.####") + " Re=" + tratto.Re.ToString("0") + " lambda=" + tratto.lambda.ToString("0.0000") + " Kv=" + lKv.ToString("0.##") + " Rkv*10^6=" + lRkv.ToString("0.##"));
            if (Math.Abs(diff) > 1)
            {
                addLog("*** dY=" + (tratto.dY).ToString("0.##") + " DH=" + h2.ToString("0.##") + " Diff=" + diff.ToString("0.##") + "% Re=" + (tratto.Re).ToString("0") + " lambda=" + (tratto.lambda).ToString("0.0000") + " Kv=" + (lKv).ToString("0.##") + " Rkv*10^6=" + (lRkv).ToString("0.##"));
            }
        }
    }

    /// <summary>
    /// Newton Rapson to calculate the nodes
    /// </summary>
    public bool NR_Nodi()
    {
        addLog("->NR_Nodi()");
        double X, A, B, C;
        double DPvalvola = 0;
        double xsp;
        addLog("prepara matrice X");
        // x_i = (A10·H0 + device head)/(R_i|Q_i|^(N_i-1)) + Q_i with the previous flows. The
        // GetInvA11 call here also runs getR and sets N_i, which GetInvN reads below.
        for (int i = 1; i <= np; i++)
        {
            X = 0;
            for (int j = 1; j <= no; j++)
                X = X + GetA10(i, j) * NodiH[j - 1].H;

            X = X * GetInvA11(i);
            DPvalvola = 0;
            if (Tratti[i - 1].tipoDispositivo == 1)
            {
                // Valve links add valvDY and pump links add GetDYPompa, both scaled like the fixed
                // heads.
                DPvalvola = Tratti[i - 1].valvDY * GetInvA11(i);
            }
            if (Tratti[i - 1].tipoDispositivo == 2)
            {
                DPvalvola += Tratti[i - 1].GetDYPompa() * GetInvA11(i);
            }
            X += DPvalvola;
            X = X + Tratti[i - 1].Q;
            matx.set(i, 1, X);
        }

        addLog("prepara matrice b");
        // b_j = -(sum over links of A12(i,j)*x_i/N_i + demand_j - sum of A12(i,j)*Q_i), with the
        // demand converted from l/s to m3/s.
        for (int j = 1; j <= nn; j++)
        {
            X = 0;
            for (int i = 1; i <= np; i++)
                X += matx.get(i, 1) * (GetA12(i, j) * GetInvN(i));
            matb.set(j, 1, X);
        }
        for (int j = 1; j <= nn; j++)
        {
            X = 0;
            for (int i = 1; i <= np; i++)
                X += GetA12(i, j) * Tratti[i - 1].Q;
            A = matb.get(j, 1);
            B = NodiQ[j - 1].Q/1000;
            matb.set(j, 1, A + B - X);
        }
        for (int j = 1; j <= nn; j++)
        {
            X = -matb.get(j, 1);
            matb.set(j, 1, X);
        }


        //prepara Matrice A----------------------------------------------------
        addLog("prepara matrice A");
        // A(j,k) = sum over links of A12(i,j)*A12(i,k)/(N_i*R_i|Q_i|^(N_i-1)); only links touching
        // both nodes contribute, so A is symmetric and mostly zero.
        for (int j = 1; j <= nn; j++)
        {
            bool all_zero = true;
            for (int k = 1; k <= nn; k++)
            {
                X = 0;
                xsp = (double)(((j - 1) * nn) + k) / ((double)(nn * nn)) * 100;

                for (int i = 1; i <= np; i++)
                {

                    try
                    {
                        if (GetA12(i, k) != 0)
                        {
                            C = GetA12(i, k);
                            B = GetInvA11(i) * GetInvN(i);
                            X = X + B * GetA12(i, j) * C;//A(j,k)=A12(i,k)/Rij*A12(i,j)
                        }
                    }
                    catch
                    {
                        throw new System.Exception("Err_Internal: prepare matrix A");
                    }
                }
                if (X != 0) all_zero = false;
                matA.set(j, k, X);

            }
            // A row of zeros means node j has no link, and A could not be inverted.
            if (all_zero)
            {
                throw new System.Exception("Err_Internal: all zero in matrix A");
            }
        }
        addLog("inverti matrice A");
        try
        {
            matInvA.Inv(matA);
        }
        catch
        {
            throw new System.Exception("Err_Internal: inverse matrix A");
        }

        //Calcolo la matrice H
        addLog("calcola matrice H=InvA/b");
        // NodiQ heads become InvA*b; a NaN in the inverse aborts the step.
        for (int j = 1; j <= nn; j++)
        {
            X = 0;
            for (int k = 1; k <= nn; k++)
            {
                double inva = matInvA.get(j, k);
                if (double.IsNaN(inva))
                    throw new System.Exception("Err_Internal: rete incongruente NaN");
                X += (inva * matb.get(k, 1));
            }
            NodiQ[j - 1].H = X;
        }
        addLog("calcola matrice X");
        // Rebuilds x_i = (A10·H0 + device head + A12·H)/(N_i*R_i|Q_i|^(N_i-1)) using the new
        // heads.
        for (int i = 1; i <= np; i++)
        {
            X = 0;
            for (int j = 1; j <= no; j++)
                X += GetA10(i, j) * NodiH[j - 1].H;
            if (Tratti[i - 1].tipoDispositivo == 1)
            {
                X += Tratti[i - 1].valvDY;
            }
            if (Tratti[i - 1].tipoDispositivo == 2)
            {
                X += Tratti[i - 1].GetDYPompa();
            }

            matx.set(i, 1, X);

        }
        for (int i = 1; i <= np; i++)
        {
            X = 0;
            for (int j = 1; j <= nn; j++)
                X = X + GetA12(i, j) * NodiQ[j - 1].H;
            matx.set(i, 1, matx.get(i, 1) + X);
        }
        for (int i = 1; i <= np; i++)
        {
            B = GetInvN(i);
            X = GetInvA11(i);

            matx.set(i, 1, B * X * matx.get(i, 1));

        }
        addLog("calcola matrice Q");
        // Q_new = (1 - 1/N)*Q_old - x: for N = 2, Q_old = 0.02 and x = 0.004 this gives 0.01 -
        // 0.004 = 0.006.
        for (int i = 1; i <= np; i++)
        {
            A = 1 - GetInvN(i);
            B = Tratti[i - 1].Q;

            Tratti[i - 1].Q = A * B;

            B = Tratti[i - 1].Q;
            Tratti[i - 1].Q = B - matx.get(i, 1);

        }
        addLog("<-NR_Nodi()");
        return true;
    }
    public double GetInvA11(int i)
    {
        double Q, inva11;

        // Calls getR, which resets Rl, Rloc, Rkv and N on the link; with Q = 0 and N > 1 the
        // product is 0 and the result is infinite.
        Q = Tratti[i - 1].Q;
        inva11 = (Tratti[i - 1].getR(Q) * Math.Pow(Math.Abs(Q), Tratti[i - 1].N - 1));

        return (1 / inva11);
    }
    public int GetA12(int i, int j)
    {
        return (int)matA12.get(i, j);
    }
    public int GetA10(int i, int j)
    {
        return (int)matA10.get(i, j);
    }
    public double GetInvN(int i)
    {
        // N is 0 until getR has run on the link, which makes this infinite.
        return 1.0 / Tratti[i - 1].N;
    }

    public bool isCondottaLinkToNodo(int tratto, int nodo)
    {
        // Non-zero means the link starts (-1) or ends (+1) at NodiQ column nodo.
        int elem = (int) matA12.get(tratto, nodo);
        return elem != 0;
    }
}
}
