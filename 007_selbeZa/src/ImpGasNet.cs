/*
 * Models a gas pipe network as numbered nodes and pipe segments, and computes segment flows,
 * pressure losses and node pressures. The add methods fill the node and segment lists. They reuse
 * an existing node found within a coordinate tolerance, or an existing segment with the same link
 * name. Calculate zeroes every segment flow, then pushes each user node's flow upstream to a
 * supply node. It then computes each segment's loss from the shared static gas properties and
 * carries pressure downstream from the supply nodes. Static tables give local fitting losses by
 * diameter.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class ImpGasNet
    {
        /// <summary>
        /// Network node; tipo selects its role: 1 for supply, 2 for internal, 3 for user, as the
        /// is... methods and the getNodi... filters test.
        /// </summary>
        public class Nodo
        {
            public int num;
            public int tipo;
            public double x;
            public double y;
            public double z;
            /// <summary>
            /// Qn is set only on user nodes and is turned into a volumetric flow by getQv; H is the
            /// pressure, given on supply nodes and computed for the others by Calculate.
            /// </summary>
            public double Qn;
            public double H;
            public string linkName;
            /// <summary>
            /// Marks a node whose H has already been set during the downstream pressure sweep in
            /// Calculate.
            /// </summary>
            public bool bCalc;

            /// <summary>
            /// num is assigned by the add methods as the list count plus one, so nodes are numbered
            /// 1, 2, 3… in insertion order.
            /// </summary>
            public Nodo(int num, int tipo, double x, double y, double z)
            {
                this.num = num;
                this.tipo = tipo;
                this.x = x;
                this.y = y;
                this.z = z;
            }
            /// <summary>
            /// Returns the part of linkName before the first underscore, or the whole name when
            /// there is none: "A12_3" gives "A12". The length arithmetic reduces to Substring(0,
            /// pos). linkName must be set before calling.
            /// </summary>
            public string getLinkName()
            {
                int pos = linkName.IndexOf('_');
                return pos < 0 ? linkName : linkName.Substring(0, linkName.Length - (linkName.Length - pos));
            }
            public bool isAlimentazione()
            {
                return tipo == 1; 
            }
            public bool isInterno()
            {
                return tipo == 2; 
            }
            public bool isUtenza()
            {
                return tipo == 3; 
            }
            /// <summary>
            /// Converts Qn using the shared Hs_gas value: Qn = 10 gives 10 × 3600 / 38162 ≈ 0.943,
            /// which Calculate then treats as a flow in m3/h.
            /// </summary>
            public double getQv()
            {
                return (Qn * 3600.0 / Hs_gas);
            }
        }
        /// <summary>
        /// Pipe segment from node num1 (origin) to node num2 (destination); flow is taken to run
        /// from num1 to num2, both when flows are gathered upstream and when pressures are carried
        /// downstream.
        /// </summary>
        public class Tratto
        {
            public static int formula;
            public int num;
            public int num1;
            public int num2;
            public csiColor color;
            /// <summary>
            /// di is the inner diameter in millimetres and Qv the flow in m3/h, as calcPerdite
            /// converts them.
            /// </summary>
            public double di;
            public double Qv;
            public double L;
            public double V;
            public double Re;
            public double lambda;
            public double dp;
            public string linkName;
            public bool bCalc;
            public Tratto(int num, int num1, int num2, double L, double D)
            {
                this.num = num;
                this.num1 = num1;
                this.num2 = num2;
                this.L = L;
                this.di = D;
            }
            /// <summary>
            /// Same rule as Nodo.getLinkName: the text before the first underscore.
            /// </summary>
            public string getLinkName()
            {
                int pos = linkName.IndexOf('_');
                return pos < 0 ? linkName : linkName.Substring(0, linkName.Length - (linkName.Length - pos));
            }
            /// <summary>
            /// Recomputes Re, lambda, V and dp from Qv, di and L and the static gas properties.
            /// With Qv = 0, Re becomes 0, so 0.612 / 0^0.35 is infinite, V is 0, and dp becomes
            /// NaN.
            /// </summary>
            public void calcPerdite()
            {
                double _Qv = Qv / 3600.0;                   // m3/s
                double _di = di / 1000.0;                   // m
                double _ro = ro_gas;                        // kg/m3
                // Re uses Qv in m3/h directly, not the converted _Qv. For Qv = 3.6 and di = 20 mm:
                // 0.000354 × 3.6 / (0.02 × 0.0000165) ≈ 3862.
                Re = (0.000354 * Qv / (_di * nic_gas));
                // For Re ≈ 3862 and _di = 0.02: 0.0072 + 0.612/18.0 + 0.00029 × 2.46 / 0.02 ≈
                // 0.0072 + 0.034 + 0.0357 ≈ 0.077.
                lambda = (0.0072 + 0.612 / Math.Pow(Re,0.35) + 0.00029 * Math.Pow(Re, 0.109) / _di); 
                // Mean velocity from flow over the circular section: 0.001 m3/s in a 20 mm pipe
                // gives about 3.18 m/s.
                V = _Qv/(Math.PI* _di * _di/4);
                // Continuing the example with L = 10: 0.077 × 3.18² × 0.6 × 10 / (200 × 0.02) ≈
                // 1.17.
                dp = lambda*Math.Pow(V,2)*_ro*L/(200*_di);      // mbar
            }
        }
        /// <summary>
        /// These gas properties are static, so every network and every segment's calcPerdite share
        /// them; changing one affects all later calculations.
        /// </summary>
        public static double ro_gas = 0.60;                          //kg/m3
        public static double Hs_gas = 38162;                         //J/m3
        public static double Hi_gas = 34445;                         //J/m3
        public static double nic_gas = 0.0000165;	             // viscosita' cinematica	

        public List<Nodo> Nodi;
        public List<Tratto> Tratti;
        public ImpGasNet()
        {
            init();
        }
        /// <summary>
        /// Replaces both lists, discarding all nodes and segments; the numbering of later additions
        /// restarts at 1.
        /// </summary>
        public void init()
        {
            Nodi = new List<Nodo>();
            Tratti = new List<Tratto>();
        }
        private void setError(string msg)
        {
            throw new NotImplementedException(msg);
        }
        public Nodo findNodo(int num)
        {
            return Nodi.Find(nodo => nodo.num == num);
        }
        public Nodo findNodoByLinkName(string linkName)
        {
            return Nodi.Find(nodo => nodo.linkName.Equals(linkName));
        }
        /// <summary>
        /// Sums dp walking upstream: it takes the first segment ending at nodo, then the first
        /// segment ending at that segment's origin, and so on until none is found. A NaN dp (a
        /// zero-flow segment) stops the sum there. A null node gives 0.
        /// </summary>
        public double calcDHtot(Nodo nodo)
        {
            double dHtot = 0;
            if (nodo == null) return dHtot;
            Tratto tratto = Tratti.Find(t => t.num2 == nodo.num);
            while (tratto != null)
            {
                // double.Equals, unlike ==, returns true when both values are NaN, so this check
                // does detect a NaN loss.
                if (tratto.dp.Equals(double.NaN)) break;
                dHtot += tratto.dp;
                tratto = Tratti.Find(t => t.num2 == tratto.num1);
            }
            return dHtot;
        }
        public Tratto findTratto(int num)
        {
            return Tratti.Find(tratto => tratto.num == num);
        }
        public Tratto findTrattoByOrigine(int num)
        {
            return Tratti.Find(tratto => tratto.num1 == num);
        }
        public Tratto findTrattoByRecapito(int num)
        {
            return Tratti.Find(tratto => tratto.num2 == num);
        }
        public Tratto findTrattoByLinkName(string linkName)
        {
            return Tratti.Find(tratto => tratto.linkName.Equals(linkName));
        }
        public List<Nodo> getNodiAlimentazione()
        {
            return Nodi.FindAll(nodo => nodo.tipo == 1);
        }
        public List<Nodo> getNodiInterni()
        {
            return Nodi.FindAll(nodo => nodo.tipo == 2);
        }
        public List<Nodo> getNodiUtenza()
        {
            return Nodi.FindAll(nodo => nodo.tipo == 3);
        }
        /// <summary>
        /// x and y must each lie within eps, z within eps/10: eps = 0.5 accepts a z difference of
        /// only 0.05. With eps ≤ 0 nothing matches, so the add methods always create a new node.
        /// </summary>
        public Nodo findNodo(double x, double y, double z, double eps)
        {
            if (eps > 0)
                return Nodi.Find(nodo => ( Math.Abs(nodo.x - x) <= eps &&
                                           Math.Abs(nodo.y - y) <= eps &&
                                           Math.Abs(nodo.z - z) <= eps/10.0 ));
            return null;
        }
        /// <summary>
        /// If a node of any type already lies within tolerance, it is returned unchanged, and H and
        /// linkName are ignored; only a new node gets them.
        /// </summary>
        public Nodo addNodoAlimentazione(point3D pt, double H, double eps, string linkName)
        {
            Nodo nodo = findNodo(pt.x,pt.y,pt.z,eps);
            if (nodo == null)
            {
                nodo = new Nodo( Nodi.Count + 1, 1, pt.x, pt.y, pt.z );
                nodo.H = H;
                nodo.linkName = linkName;
                Nodi.Add(nodo);
            }
            return nodo;
        }
        /// <summary>
        /// Same reuse rule as for supply nodes: an existing nearby node keeps its own type and Qn.
        /// </summary>
        public Nodo addNodoUtenza(point3D pt, double Qn, double eps, string linkName)
        {
            Nodo nodo = findNodo(pt.x,pt.y,pt.z,eps);
            if (nodo == null)
            {
                nodo = new Nodo( Nodi.Count + 1, 3, pt.x, pt.y, pt.z );
                nodo.Qn = Qn;
                nodo.linkName = linkName;
                Nodi.Add(nodo);
            }
            return nodo;
        }
        public Nodo addNodoInterno(point3D pt, double eps, string linkName)
        {
            Nodo nodo = findNodo(pt.x,pt.y,pt.z,eps);
            if (nodo == null)
            {
                nodo = new Nodo( Nodi.Count + 1, 2, pt.x, pt.y, pt.z );
                nodo.linkName = linkName;
                Nodi.Add(nodo);
            }
            return nodo;
        }
        /// <summary>
        /// Each getter returns 0 when the number is not found, so a missing node or segment cannot
        /// be told apart from a real zero value.
        /// </summary>
        public double getNodoH(int num)
        {
            Nodo nodo = findNodo(num);
            if (!object.Equals(nodo, null)) return nodo.H;
            return 0;
        }
        public double getNodoQn(int num)
        {
            Nodo nodo = findNodo(num);
            if (!object.Equals(nodo, null)) return nodo.Qn;
            return 0;
        }
        public double getTrattoQv(int num)
        {
            Tratto tratto = findTratto(num);
            if (!object.Equals(tratto, null)) return tratto.Qv;
            return 0;
        }
        public double getTrattoDp(int num)
        {
            Tratto tratto = findTratto(num);
            if (!object.Equals(tratto, null)) return tratto.dp;
            return 0;
        }
        public double getTrattoV(int num)
        {
            Tratto tratto = findTratto(num);
            if (!object.Equals(tratto, null)) return tratto.V;
            return 0;
        }
        /// <summary>
        /// Pressure at the segment's origin node; getTrattoHEnd gives the one at its destination.
        /// </summary>
        public double getTrattoHIni(int num)
        {
            Tratto tratto = findTratto(num);
            if (!object.Equals(tratto, null)) return getNodoH(tratto.num1);
            return 0;
        }
        public double getTrattoHEnd(int num)
        {
            Tratto tratto = findTratto(num);
            if (!object.Equals(tratto, null)) return getNodoH(tratto.num2);
            return 0;
        }
        /// <summary>
        /// Segments are deduplicated by link name only: a second call with the same name returns
        /// the first segment and ignores the new endpoints, length and diameter.
        /// </summary>
        public Tratto addTratto(int num1, int num2, double L, double D, string linkName)
        {
            Tratto tratto = findTrattoByLinkName(linkName);
            if (tratto != null) return tratto;
            tratto = new Tratto(Tratti.Count + 1, num1, num2, L, D);
            tratto.linkName = linkName;
            Tratti.Add(tratto);
            return tratto;
        }
        /// <summary>
        /// Adds Qv to the segment ending at nodo, then repeats from that segment's origin until a
        /// supply node is reached. Every segment on the path carries this user's flow. Two users of
        /// 2 and 3 m3/h behind one shared segment leave 5 on it.
        /// </summary>
        private void AssociaQ(Nodo nodo, double Qv)
        {
            if (nodo.isAlimentazione()) return;
            Tratto tratto2 = findTrattoByRecapito(nodo.num);
            // A node other than supply with no incoming segment, or a segment whose origin number
            // matches no node, ends the walk with an exception that Calculate catches.
            if (tratto2 == null)
                throw new Exception("Non esiste un tratto che ha come recapito: "+nodo.linkName);
            Nodo nodo2 = findNodo(tratto2.num1);
            if (nodo2 == null)
                throw new Exception("Nodo " + tratto2.num1.ToString() + " non trovato");
            tratto2.Qv += Qv;
            AssociaQ(nodo2, Qv);
        }
        private void check()
        {
        }
        /// <summary>
        /// The steps must run in this order: flows first, then losses from those flows, then
        /// pressures from those losses.
        /// </summary>
        public void Calculate()
        {
            Log.add("->Calculate()");
            check();
            Log.add( "############################## DATI DI INPUT" );
            List<Nodo> _nodiAlimentazione = getNodiAlimentazione();
            Log.add("Numero di nodi di alimentazione: " + _nodiAlimentazione.Count.ToString());
            for (int i = 1; i <= _nodiAlimentazione.Count; i++)
            {
                string pos = _nodiAlimentazione[i-1].x.ToString("0.##") + "," + _nodiAlimentazione[i-1].y.ToString("0.##") + "," + _nodiAlimentazione[i-1].z.ToString("0.##");
                Log.add("Nodo('"+ _nodiAlimentazione[i-1].linkName +"'): n" + _nodiAlimentazione[i - 1].num.ToString() + " H=" + _nodiAlimentazione[i - 1].H.ToString("0.##") + " ->(" + pos + ")");
            }
            _nodiAlimentazione = getNodiUtenza();
            Log.add("Numero di nodi utenza: " + _nodiAlimentazione.Count.ToString());
            for (int i = 1; i <= _nodiAlimentazione.Count; i++)
            {
                string comm = "";
                string pos = _nodiAlimentazione[i - 1].x.ToString("0.##") + "," + _nodiAlimentazione[i - 1].y.ToString("0.##") + "," + _nodiAlimentazione[i - 1].z.ToString("0.##");
                Log.add("Nodo('" + _nodiAlimentazione[i - 1].linkName + "'): n" + _nodiAlimentazione[i - 1].num.ToString() + " Qn=" + _nodiAlimentazione[i - 1].Qn.ToString("0.##") + " Qv=" + _nodiAlimentazione[i - 1].getQv().ToString("0.##") + " ->(" + pos + ")"+comm);
            }
            _nodiAlimentazione = getNodiInterni();
            Log.add("Numero di nodi interni: " + _nodiAlimentazione.Count.ToString());
            for (int i = 1; i <= _nodiAlimentazione.Count; i++)
            {
                string comm = "";
                string pos = _nodiAlimentazione[i - 1].x.ToString("0.##") + "," + _nodiAlimentazione[i - 1].y.ToString("0.##") + "," + _nodiAlimentazione[i - 1].z.ToString("0.##");
                Log.add("Nodo('" + _nodiAlimentazione[i - 1].linkName + "'): n" + _nodiAlimentazione[i - 1].num.ToString() + " ->(" + pos + ")"+comm);
            }
            Log.add("Numero di tratti: " + Tratti.Count.ToString());
            for (int i = 1; i <= Tratti.Count; i++)
            {
                Nodo nodo1 = findNodo(Tratti[i-1].num1);
                Nodo nodo2 = findNodo(Tratti[i-1].num2);
                if (nodo1 == null || nodo2 == null)
                    Log.add("Errore nel tratto: ('" + Tratti[i - 1].linkName + "')");
                else
                    Log.add( "Tratto('"+ Tratti[i-1].linkName +"'): t" + Tratti[i - 1].num.ToString() + " n" + Tratti[i - 1].num1.ToString() +" ("+ nodo1.linkName +")  n" + Tratti[i - 1].num2.ToString() + " ("+nodo2.linkName+")  D=" + Tratti[i - 1].di.ToString("0") + " L=" + Tratti[i - 1].L.ToString("0.##"));
            }
            // (1) azzero tutte le portate nei tratti //
            foreach (Tratto tratto in Tratti)
                tratto.Qv = 0;
            // (2) associo la portata di utenza //
            foreach (Nodo n in getNodiUtenza())
            {
                try
                {
                    // An exception stops Calculate here. Flows added by earlier users stay on the
                    // segments, and no losses or pressures are computed.
                    AssociaQ(n, n.getQv());
                }
                catch (Exception)
                {
                    Log.add("Errore in AssociaQ: ('" + n.linkName + "')");
                    return;
                }
            }
            Log.add("#CONTROLLO PORTATE NEI TRATTI");
            foreach (Tratto tratto in Tratti)
            {
                // Segments no user reaches keep Qv = 0, which makes their dp NaN in calcPerdite;
                // this check lists them first.
                if (tratto.Qv == 0) Log.add("Qv=0 nel tratto: "+tratto.linkName);
            }
            // (3) calcolo i dp //
            foreach (Tratto tratto in Tratti)
                tratto.calcPerdite();
            // (4) calcolo le pressioni //
            foreach (Tratto tratto in Tratti)
                tratto.bCalc = false;
            // The flags are cleared so that every node other than supply is recomputed; supply
            // nodes keep the H they were given.
            foreach (Nodo nodo in Nodi)
                nodo.bCalc = false;
            bool update;
            // Each pass solves every unsolved segment whose origin is solved or is a supply node.
            // Passes repeat until one changes nothing, so a chain of k segments below a supply
            // node needs at most k passes when segments are listed from the end.
            do
            {
                update = false;
                foreach (Tratto tratto in Tratti)
                {
                    if (!tratto.bCalc)
                    {
                        Nodo nodo1 = findNodo(tratto.num1);
                        if (nodo1.bCalc || nodo1.isAlimentazione())
                        {
                            Nodo nodo2 = findNodo(tratto.num2);
                            // The destination pressure is the origin pressure minus the segment
                            // loss. A NaN dp makes this node and everything below it NaN. A node
                            // reached by several segments keeps the value from the last one
                            // solved.
                            nodo2.H = nodo1.H - tratto.dp;
                            nodo2.bCalc = true;
                            tratto.bCalc = true;
                            update = true;
                        }
                    }
                }
            } while (update);
            // Recomputes the losses from the same flows and diameters, so the values logged below
            // equal those used for the pressures.
            foreach (Tratto tratto in Tratti)
                tratto.calcPerdite();
            // (R) stampo i risultati //
            Log.add("#RISULTATI PORTATE NEI TRATTI");
            for (int i =  1; i <= Tratti.Count; i++ )
            {
                Log.add("Tratto('" + Tratti[i - 1].linkName + "'): Qv[mc/h]=" + Tratti[i - 1].Qv.ToString("0.##") + " Re=" + Tratti[i - 1].Re.ToString("0.######") + " lambda=" + Tratti[i - 1].lambda.ToString("0.######")+ " V[m/s]=" + Tratti[i - 1].V.ToString("0.##") +  " dp[mbar]=" + Tratti[i - 1].dp.ToString("0.####"));
            }
            Log.add("#RISULTATI PRESSIONI NEI NODI");
            for (int i =  1; i <= Nodi.Count; i++ )
            {
                Log.add("Nodo('" + Nodi[i - 1].linkName + "'): H[mbar]=" + Nodi[i - 1].H.ToString("0.####"));
            }
            Log.add("<-Calculate()");
        }
        /// <summary>
        /// Returns the table value for fitting column col in the first row whose diameter limit
        /// (column 0) is at least D. col = 0 is treated as no match. A D above 300 returns 0. For
        /// example, D = 50 with col = 2 picks the 53.9 row and returns 2.0.
        /// </summary>
        public static double getDHLoc_CH4( int D, string raccordo )
        {
            double DH = 0;
            int col = ExtStrings.indexOfContain(raccordo, tRaccordi);
            if (col == 0) return DH;
            for (int i = 1; i <= 4; i++)
            {
                if (D <= DHLoc_CH4[i - 1, 0])
                    return DHLoc_CH4[i - 1, col];
            }
            return DH;
        }
        /// <summary>
        /// Same lookup as getDHLoc_CH4 on the DHLoc_GPL table: D = 50 with col = 2 returns 2.5.
        /// </summary>
        public static double getDHLoc_GPL(int D, string raccordo)
        {
            double DH = 0;
            int col = ExtStrings.indexOfContain(raccordo, tRaccordi);
            if (col == 0) return DH;
            for (int i = 1; i <= 4; i++)
            {
                if (D <= DHLoc_GPL[i - 1, 0])
                    return DHLoc_GPL[i-1, col];
            }
            return DH;
        }
        /// <summary>
        /// Both tables that follow have one row per diameter limit, in increasing order, with the
        /// limit in column 0. Columns 1 to 5 follow the order of these fitting names, so the
        /// lookups use col directly as the column index.
        /// </summary>
        public static string[] tRaccordi = { "curva a 90°", "raccordo a T", "raccordo a croce", "raccordo a gomito", "rubinetto" };
        //DN   curva a 90°     raccordo a T     raccordo a croce     raccordo a gomito    rubinetto
        public static double[,] DHLoc_CH4 = { { 22.3,0.2,0.8,1.5 , 1.0, 0.3 },
                                          { 53.9,0.5,2.0,4.0 , 1.5, 0.8 },
                                          { 81.7,0.8,4.0,8.0 , 3.0, 1.5 },
                                          { 300.0,1.5,6.5,13.0 ,4.5, 2.0 } };
        //DN   curva a 90°     raccordo a T     raccordo a croce     raccordo a gomito    rubinetto
        public static double[,] DHLoc_GPL = { { 22.3,0.2,1.0,2.0   , 1.0, 0.3 },
                                          { 53.9,0.5,2.5,5.0   , 2.0, 0.8 },
                                          { 81.7,1.0,4.5,9.0   , 3.0, 1.5 },
                                          { 300.0,1.5,7.5,15.0 ,5.0, 2.0 } };
    }
}
