/*
 * Computes the ultimate bearing capacity of a single pile from a layered soil column held in the
 * static field terreno, using the static D and L for the pile. QlimBase takes the deepest layer as
 * the base and may shorten it in place so that it ends at L. It then chooses Nc and Nq either from
 * closed-form expressions (TipoFormula 0) or from the tables below (TipoFormula 1), and multiplies
 * the layered overburden and cohesion terms by the tip area Ab. QlimLat walks the layers from the
 * top, summing friction from lateral stress and adhesion ca until the pile length is covered, then
 * multiplies by the perimeter. Both methods read and write shared static fields, so terreno, D, L
 * and TipoFormula must be set before either is called.
 */
using System;

namespace selbeZa
{
    /// <summary>
    /// Calcolo portata laterale terreni coesivi (Tomlinson)
    /// </summary>
    /// 
    public class Pali
    {
        /// <summary>
        /// Calcola  alpha con legge di Tomlinson
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        /// 
        public static double getAlpha(double c)
        {
            // Piecewise in c: 0.7 up to 25, then a straight line falling 0.008 per unit between 25
            // and 70, then 0.35. For example, c = 50 gives 0.7 - 0.008·25 = 0.5.
            if (c <= 25) return 0.7;
            if (c > 25 && c < 70) return 0.7 - 0.008 * (c - 25);
            return 0.35;
        }

        /// <summary>
        /// Friction angles in degrees that index every Nq table below; each table has the same 20
        /// entries, so position i in a table belongs to tab_phi[i].
        /// </summary>
        internal static double[] tab_phi = { 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42 };
        /// <summary>
        /// Nq column for a length-to-diameter ratio of 5; QlimBase selects this, LD10, LD20 or LD50
        /// by L/D and blends neighbouring tables between those ratios.
        /// </summary>
        internal static double[] tab_Nq_LD5 = { 10, 12.02264435, 14.45439771, 17.37800829, 20.89296131, 25.11886432, 30.1995172, 36.30780548, 43.65158322, 52.48074602, 63.09573445, 75.8577575, 91.20108394, 109.6478196, 131.8256739, 158.4893192, 190.5460718, 229.0867653, 275.4228703, 331.1311215 };
        internal static double[] tab_Nq_LD10 = { 7.58577575, 9.120108394, 10.96478196, 13.18256739, 15.84893192, 19.05460718, 22.90867653, 27.54228703, 33.11311215, 39.81071706, 47.86300923, 57.54399373, 69.18309709, 83.17637711, 100, 120.2264435, 144.5439771, 173.7800829, 208.9296131, 251.1886432 };
        internal static double[] tab_Nq_LD20 = { 6.309573445, 7.58577575, 9.120108394, 10.96478196, 13.18256739, 15.84893192, 19.05460718, 22.90867653, 27.54228703, 33.11311215, 39.81071706, 47.86300923, 57.54399373, 69.18309709, 83.17637711, 100, 120.2264435, 144.5439771, 173.7800829, 208.9296131 };
        internal static double[] tab_Nq_LD50 = { 3.65409866, 4.492275346, 5.522712894, 6.789512075, 8.346889491, 10.26149794, 12.61527903, 15.50897013, 19.06641573, 23.43986775, 28.81650163, 35.42642711, 43.55253645, 53.54261172, 65.82420919, 80.92295793, 99.48505572, 122.3049252, 150.3592133, 184.8485906 };
        /// <summary>
        /// Scratch column that QlimBase overwrites with the blended values whenever L/D falls
        /// strictly between two tabulated ratios; being static, it is shared by all callers.
        /// </summary>
        internal static double[] tab_Nq_LD = new double[20];


        /// <summary>
        /// Soil column read by both capacity methods; they throw if it is null or has no layers,
        /// and QlimBase may change hf and s of its last layer.
        /// </summary>
        public static ColonnaStratigrafica terreno = null;


        public static double D = 0.5;   //Diametro                    
        public static double L = 15;    //Lunghezza
        public static double Qblim = 0; //Capacità portante punta
        public static double Qllim = 0; //Capacità portante laterale
        public static double Ab = 0;    //Area punta
        public static double sigma_v = 0; //Tensione verticale efficace alla base del palo

        /// <summary>
        /// Selects how QlimBase derives Nc and Nq: 0 uses closed-form expressions, 1 uses the
        /// tables; any other value leaves Nq and Nc as they were.
        /// </summary>
        public static int TipoFormula = 0;

        public static double Nq = 0;   //Nq
        public static double Nc = 0;   //Nc
        /// <summary>
        /// Intermediate results of the TipoFormula 0 branch, left in static fields after each call.
        /// </summary>
        internal static double fi2;
        internal static double dc;
        internal static double dq;
        internal static double Kp;
        internal static double Nqs;
        internal static double Ncs;

        /// <summary>
        /// Capacità portate del palo secondo berezantev
        /// </summary>
        /// <returns></returns>
        /// 
        public static double QlimBase()
        {
            // Tip area from the diameter; it is computed before the checks, so Ab is updated even
            // when the method then throws.
            Ab = Math.PI * Math.Pow(D, 2) / 4.0;

            if (terreno == null) throw new Exception("Terreno non assegnato");

            if (terreno.strati.Count == 0) throw new Exception("Terreno senza strati assegnati");

            // The deepest layer is treated as the layer the tip rests in: its c and fi set Nc and
            // Nq, and its c gives the cohesion term.
            StratoTerreno stratoBase = terreno.strati[terreno.strati.Count - 1];

            if (L > stratoBase.hf + stratoBase.s) throw new Exception("Numero di strati insufficiente");

            //ridefinisce hf dell'utimo strato pari alla lunghezza del palo
            if (stratoBase.hf > L)
            {
                // Shortens the base layer in place so it ends at L; its thickness becomes L minus
                // the hf of the layer above, or L itself for a single layer. For example, with the
                // layer above ending at 10 and L = 15, hf becomes 15 and s becomes 5. Later calls,
                // including QlimLat, see the shortened layer.
                stratoBase.hf = L;
                if (terreno.strati.Count > 1)
                {
                    StratoTerreno stratoTer = terreno.strati[terreno.strati.Count - 2];
                    stratoBase.s = L - stratoTer.hf;
                }
                else
                {
                    stratoBase.s = L;
                }

            }

            //Terreno coesivo
            if (stratoBase.c > 0 && stratoBase.fi == 0)
            {
                // Purely cohesive base (c > 0, fi == 0): both formula types use Nc = 9 and Nq = 1.
                if (TipoFormula == 0)
                {
                    Nc = 9.0;
                    Nq = 1.0;
                }
                if (TipoFormula == 1)
                {
                    Nc = 9.0;
                    Nq = 1.0;
                }
            }
            else
            {
                // Reaching this branch means the base is not purely cohesive; with both c and fi
                // zero there is nothing to compute from, so the method throws.
                if (stratoBase.c == 0 && stratoBase.fi == 0) throw new Exception("Attrito interno e coesione nulli");


                if (TipoFormula == 0)
                {
                    // The friction angle is reduced by 3 degrees and converted to radians. For fi
                    // = 33 this gives 30°, so Kp = tan²(60°) = 3 and Nqs = e^(π·tan30°)·3 ≈ 6.13·3
                    // ≈ 18.4.
                    fi2 = (stratoBase.fi - 3) * Math.PI / 180.0;
                    Kp = Math.Pow(Math.Tan(Math.PI / 4 + fi2 / 2), 2);
                    Nqs = Math.Exp(Math.PI * Math.Tan(fi2)) * Kp;
                    // Depth factor that grows with L/D through atan(L/D); with L = 15 and D = 0.5,
                    // atan(30) ≈ 1.54 rad.
                    dq = 1 + 2 * Math.Tan(fi2) * Math.Pow(1 - Math.Sin(fi2), 2) * Math.Atan(L / D);
                    Nq = Nqs * dq;
                    // Ncs follows from Nqs as (Nqs - 1)/tan(fi2); in the 30° example this is about
                    // 17.4/0.577 ≈ 30.1.
                    Ncs = (Nqs - 1) * 1 / Math.Tan(fi2);


                    if (stratoBase.fi == 0)
                    {
                        dc = 0.4 * Math.Atan(L / D);
                    }
                    else
                    {
                        dc = 1 + 0.4 * Math.Atan(L / D);
                    }

                    Nc = Ncs * dc;
                }

                if (TipoFormula == 1)
                {
                    // Tabulated path: inter receives tab_phi through setRifs and one Nq column
                    // through setValues, and is queried afterwards at fi - 3.
                    ExtMath.Interpolazione inter = new ExtMath.Interpolazione();
                    inter.setRifs(tab_phi);

                    // Exact ratios 5, 10 and 20 use their own tables. Ratios strictly between two
                    // of them fill tab_Nq_LD by linear blending of the two neighbours, and ratios
                    // of 50 or more use the LD50 table.
                    if (L / D == 5)
                    {
                        inter.setValues(tab_Nq_LD5);
                    }
                    else if (L / D > 5 && L / D < 10)
                    {
                        // Each entry moves from the LD5 value toward the LD10 value by (L/D - 5)/5
                        // of their difference; at L/D = 7.5 it lies halfway.
                        for (int i = 1; i <= tab_Nq_LD.Length; i++)
                        {
                            double RL = tab_Nq_LD5[i - 1];
                            double RLN = (tab_Nq_LD10[i - 1] - RL) / 5;
                            double H = ((double)L / (double)D);
                            double R1 = 5;
                            double R2 = H - R1;
                            double RanNy = RL + RLN * R2;
                            tab_Nq_LD[i - 1] = RanNy;
                        }
                        inter.setValues(tab_Nq_LD);
                    }
                    else if (L / D == 10)
                    {
                        inter.setValues(tab_Nq_LD10);
                    }
                    else if (L / D > 10 && L / D < 20)
                    {
                        // Same blending between LD10 and LD20 over a span of 10 ratios.
                        for (int i = 1; i <= tab_Nq_LD.Length; i++)
                        {
                            double RL = tab_Nq_LD10[i - 1];
                            double RLN = (tab_Nq_LD20[i - 1] - RL) / 10;
                            double H = ((double)L / (double)D);
                            double R1 = 10;
                            double R2 = H - R1;
                            double RanNy = RL + RLN * R2;
                            tab_Nq_LD[i - 1] = RanNy;
                        }
                        inter.setValues(tab_Nq_LD);
                    }
                    else if (L / D == 20)
                    {
                        inter.setValues(tab_Nq_LD20);
                    }
                    else if (L / D > 20 && L / D < 50)
                    {
                        // Blend over a span of 30 ratios. With L = 15 and D = 0.5, L/D = 30, so R2
                        // = 10 and the first entry is 6.3096 + (3.6541 - 6.3096)·10/30 ≈ 5.424.
                        for (int i = 1; i <= tab_Nq_LD.Length; i++)
                        {
                            double RL = tab_Nq_LD20[i - 1];
                            double RLN = (tab_Nq_LD50[i - 1] - RL) / 30;
                            double H = ((double)L / (double)D);
                            double R1 = 20;
                            double R2 = H - R1;
                            double RanNy = RL + RLN * R2;
                            tab_Nq_LD[i - 1] = RanNy;
                        }
                        inter.setValues(tab_Nq_LD);
                    }
                    else if (L / D >= 50)
                    {
                        inter.setValues(tab_Nq_LD50);
                    }

                    // Interpolazione tra angoli di attrito
                    if (stratoBase.fi - 3 < 22) throw new Exception("phi corretto <22° impossibile calcolare Nq con Berezantev");

                    // Nq is read at the friction angle reduced by 3 degrees, the same reduction
                    // used by TipoFormula 0; the check above stops corrected angles under 22
                    // degrees.
                    Nq = inter.interpolaLIN(stratoBase.fi - 3);

                    // Nc is derived from Nq as (Nq - 1)/tan(fi - 3) only when the static Nc is
                    // still zero.
                    if (Nc == 0) Nc = (Nq - 1) * 1 / Math.Tan((stratoBase.fi - 3) * Math.PI / 180.0);


                }
            }

            // The overburden term is built layer by layer from the top and is already multiplied
            // by Nq, so sigma_v ends as Nq times the vertical stress summed down to the tip.
            double H1 = 0;
            double sigma_v = 0;
            double sigma_v1 = 0;
            double sigma_v2 = 0;
            double Dsigma;

            StratoTerreno st = null;
            for (int i = 1; i <= terreno.strati.Count; i++)
            {
                st = terreno.strati[i - 1];

                // When Falda is set and Zw lies inside this layer, between its top hf - s and its
                // bottom hf, the layer is split. Hw above Zw uses gamma, and the remaining s - Hw
                // uses gamma - 10. For example, top 4, s = 4 and Zw = 6 give Hw = 2 and H2 = 2.
                if (terreno.Falda && terreno.Zw > st.hf - st.s && terreno.Zw < st.hf)
                {
                    double Hw = terreno.Zw - (st.hf - st.s);    //quota terreno sopra falda 

                    sigma_v1 = (st.gamma) * Hw * Nq;
                    double H2 = (st.s) - Hw;               //quota terreno sotto la falda 
                    sigma_v2 = (st.gamma - 10) * H2 * Nq;
                    sigma_v += sigma_v1 + sigma_v2;

                }
                else if (terreno.Falda && st.hf - st.s >= terreno.Zw)
                {

                    // The layer's top is at or below Zw, so its whole thickness uses gamma - 10.
                    double H = st.s;
                    sigma_v += (st.gamma - 10) * H * Nq;

                }
                else
                {
                    // Either there is no Falda or the layer lies entirely above Zw, so full gamma
                    // applies over the whole thickness.
                    double H = st.s;
                    sigma_v += (st.gamma) * H * Nq;
                }
                H1 += st.s;
                // Stops once the summed thicknesses reach L, so layers below the tip add nothing.
                if (H1 >= L) break; //Uscita dal ciclo

            }

            // Cohesion term Nc·c of the base layer; the tip capacity is Ab times the sum of both
            // terms, and it is also stored in Qblim.
            Dsigma = Nc * stratoBase.c;
            Qblim = Ab * (sigma_v + Dsigma);
            return Qblim;
        }

        /// <summary>
        /// Capacità portate laterale palo secondo tomlinson
        /// </summary>
        /// <returns></returns>
        /// 
        public static double QlimLat()
        {
            // Uses the same guards as QlimBase but does not shorten the last layer. Each layer
            // counts with its full s, so the last layer is cut at L only if QlimBase has already
            // run.
            Ab = Math.PI * Math.Pow(D, 2) / 4.0;

            if (terreno == null) throw new Exception("Terreno non assegnato");

            if (terreno.strati.Count == 0) throw new Exception("Terreno senza strati assegnati");

            // Running state across layers: L1 is the covered length, and TauDs and Dsl are the
            // friction and adhesion sums. hist and s1 hold the equivalent overburden height and
            // the thickness of the previous layer, and gamma_prec holds its gamma.
            double L1 = 0;
            double Sigma_v = 0;
            double TauDs = 0;
            double Dsl = 0;
            double s1 = 0;
            double hist = 0;
            double gamma_prec = 0;

            for (int i = 1; i <= terreno.strati.Count; i++)
            {
                StratoTerreno st = null;


                StratoTerreno layer = terreno.strati[i - 1];

                double delta = layer.delta * Math.PI / 180.0;

                // st is the layer above; the first layer starts with Sigma_v = 0, and every later
                // one converts the overburden at its top into an equivalent height of its own
                // soil.
                if (i > 1) st = terreno.strati[i - 2];
                //Coefficiente di spinta
                if (i == 1)
                    Sigma_v = 0;
                else
                {
                    // With Falda, the conversion uses gamma - 10 for whichever side lies below Zw.
                    // If Zw is inside the layer above, that layer's submerged part st.hf - Zw is
                    // added to hist. If Zw is at this layer's top (within 0.001), the previous
                    // gamma is kept but divided by the submerged one. If Zw is above this layer's
                    // top, gamma - 10 is used on both sides.
                    if (terreno.Falda)
                    {

                        if (terreno.Zw > st.hf - st.s && terreno.Zw <= st.hf)
                        {
                            Sigma_v = (gamma_prec - 10) / (layer.gamma - 10) * (hist + (st.hf - terreno.Zw));
                        }
                        else if (Math.Abs(terreno.Zw - (layer.hf - layer.s)) < 0.001)//Se falda fa parte dello strato allora gamma falda equivale al layer precedente
                            Sigma_v = gamma_prec / (layer.gamma - 10) * (hist + s1);
                        else if (terreno.Zw < layer.hf - layer.s)
                            Sigma_v = (gamma_prec - 10) / (layer.gamma - 10) * (hist + s1);
                        else
                            Sigma_v = (gamma_prec) / (layer.gamma) * (hist + s1);
                    }
                    else
                    {
                        // Without Falda, the stress gamma_prec·(hist + s1) at the top becomes a
                        // height of this layer's gamma; for gamma_prec = 18, hist + s1 = 4 and
                        // gamma = 20, the height is 3.6.
                        Sigma_v = (gamma_prec) / (layer.gamma) * (hist + s1);
                    }
                }

                // Layer cut by Zw: friction is integrated separately above and below Zw, and
                // Sigma_v is converted at Zw from gamma heights to gamma - 10 heights before the
                // lower part is integrated.
                if (terreno.Falda && terreno.Zw > layer.hf - layer.s && terreno.Zw < layer.hf)
                {
                    //Sopra la falda
                    double H1 = terreno.Zw - (layer.hf - layer.s);    //quota terreno sopra falda 

                    double TaHa;   //Attenzione.... TaHa è diverso da TauDs
                    // 0.5·gamma·H1²·k·(1 + 2·Sigma_v/H1) equals gamma·k·(H1²/2 + Sigma_v·H1), the
                    // integral of k times the vertical stress over H1. For gamma = 18, H1 = 2, k =
                    // 1 and Sigma_v = 3 it gives 144.
                    if (H1 > 0)
                        TaHa = 0.5 * layer.gamma * Math.Pow(H1, 2) * layer.k * (1 + 2 * Sigma_v / H1);
                    else
                        TaHa = 0;


                    //Sotto la falda
                    hist = Sigma_v;
                    // Equivalent height at Zw for the submerged part: gamma·(H1 + hist) divided by
                    // gamma - 10.
                    Sigma_v = (layer.gamma) / (layer.gamma - 10) * (H1 + hist);
                    double H2 = (layer.s) - H1;               //quota terreno sotto falda 
                    double TaVa;
                    if (H2 == 0)
                        TaVa = 0;
                    else
                        TaVa = 0.5 * (layer.gamma - 10) * Math.Pow(H2, 2) * layer.k * (1 + 2 * Sigma_v / H2);
                    hist = Sigma_v;

                    // Both parts become friction through tan(delta), with delta converted from
                    // degrees at the top of the loop.
                    TauDs += (TaHa + TaVa) * Math.Tan(delta);
                }
                else if (terreno.Falda && (layer.hf - layer.s >= terreno.Zw)) //Sotto la falda
                {
                    // Whole layer below Zw: the same integral, using gamma - 10.
                    if (layer.s > 0)
                        TauDs += 0.5 * (layer.gamma - 10) * Math.Pow(layer.s, 2) * layer.k * (1 + 2 * Sigma_v / layer.s) * Math.Tan(delta);
                    else
                        TauDs = 0;
                    hist = Sigma_v;        //Memorizza la tensione verticale
                }
                else //Sopra la falda
                {
                    if (layer.s > 0)
                        TauDs += 0.5 * layer.gamma * Math.Pow(layer.s, 2) * layer.k * (1 + 2 * Sigma_v / layer.s) * Math.Tan(delta);
                    else
                        TauDs = 0;
                    hist = Sigma_v;        //Memorizza la tensione verticale
                }


                // Adhesion ca acts over the full thickness of every layer reached, whether or not
                // Falda is set.
                Dsl += layer.ca * layer.s;
                L1 += layer.s;    //Heigh

                gamma_prec = (double)layer.gamma;
                s1 = (double)layer.s;

                // Stops once the summed thickness reaches L; the layer that crosses L is still
                // counted in full.
                if (L1 >= L) break;     //Se raggiunta lunghezza totale palo esce dal ciclo
            }
            // Both sums are per unit of perimeter, so they are multiplied by π·D; the result is
            // also stored in Qllim.
            Qllim = Math.PI * D * (TauDs + Dsl);
            return Qllim;
        }

    }
}
