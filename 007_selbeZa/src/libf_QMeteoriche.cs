/*
 * Computes maximum flow capacities for rainwater gutters, outlets, semicircular channels and
 * circular collectors from tabulated factors and closed formulas. Each factor getter clamps its
 * ratio to the ends of its table or passes a reference column and a value column to an
 * ExtMath.Interpolazione object and returns its interpolaLIN result. calcQmaxGrondaTrap combines
 * getFd, getFs and getFl. calcQmaxGrondaCirc uses only getFl, and calcQmaxBoccaEfflusso uses
 * getFh. getFl and calcQmaxPluviale write into the static arrays prosp4_Pi and prosp7_xx, which
 * all calls share. calcQmaxCollettore relies on sezCirc's getChi and getSigma and a velocity
 * formula in Colebrook-White form.
 */
using System;
namespace selbeZa
{
    public class libf_QMeteoriche
    {
        /// <summary>
        /// tabella prospetto 2
        /// </summary>
        internal static double[] prosp2_WT = new double[] { 0.00, 0.05, 0.10, 0.125, 0.25, 0.50, 1.00, 1.50, 2.00, 2.50, 3.00 };
        /// <summary>
        /// Paired index by index with prosp2_WT. Both hold 11 entries, and the reference column
        /// rises from 0 to 3, matching the clamps in getFd.
        /// </summary>
        internal static double[] prosp2_FD = new double[] { 0.00, 0.40, 0.60, 0.65, 0.70, 0.82, 1.00, 1.12, 1.18, 1.27, 1.32 };

        /// <summary>
        /// tabelle prospetto 3
        /// </summary>
        internal static double[] prosp3_ST = new double[] { 0.00, 0.10, 0.20, 0.30, 0.40, 0.50, 0.60, 0.70, 0.80, 0.90, 1.00 };
        /// <summary>
        /// Eleven values paired with prosp3_ST over S/T from 0 to 1, rising from 0.89 to 1.00.
        /// </summary>
        internal static double[] prosp3_FS = new double[] { 0.89, 0.915, 0.935, 0.945, 0.960, 0.975, 0.980, 0.985, 0.995, 0.998, 1.00 };

        /// <summary>
        /// tabelle prospetto 4
        /// </summary>
        internal static double[] prosp4_LW = new double[] { 50.00, 75.00, 100.00, 125.00, 150.00, 175.00, 200.00, 225.00, 250.00, 275.00, 300.00, 325.00, 350.00, 375.00, 400.00, 425.00, 450.00, 475.00, 500.00 };
        /// <summary>
        /// Used for slopes below 0.4. It falls from 1.00 at L/W 50 to 0.60 at L/W 500, across the
        /// 19 steps of 25 in prosp4_LW.
        /// </summary>
        internal static double[] prosp4_PINF = new double[] { 1.00, 0.97, 0.93, 0.90, 0.86, 0.83, 0.80, 0.78, 0.77, 0.75, 0.73, 0.72, 0.70, 0.68, 0.67, 0.65, 0.63, 0.62, 0.60 };
        /// <summary>
        /// Columns for slopes 0.4, 0.6, 0.8 and 1.0. Each rises over the first seven L/W entries
        /// (50 to 200) and stays flat after that.
        /// </summary>
        internal static double[] prosp4_P04 = new double[] { 1.00, 1.02, 1.03, 1.05, 1.07, 1.08, 1.10, 1.10, 1.10, 1.10, 1.10, 1.10, 1.10, 1.10, 1.10, 1.10, 1.10, 1.10, 1.10 };
        internal static double[] prosp4_P06 = new double[] { 1.00, 1.04, 1.08, 1.12, 1.17, 1.21, 1.25, 1.25, 1.25, 1.25, 1.25, 1.25, 1.25, 1.25, 1.25, 1.25, 1.25, 1.25, 1.25 };
        internal static double[] prosp4_P08 = new double[] { 1.00, 1.07, 1.13, 1.20, 1.27, 1.33, 1.40, 1.40, 1.40, 1.40, 1.40, 1.40, 1.40, 1.40, 1.40, 1.40, 1.40, 1.40, 1.40 };
        internal static double[] prosp4_P10 = new double[] { 1.00, 1.09, 1.18, 1.27, 1.37, 1.46, 1.55, 1.55, 1.55, 1.55, 1.55, 1.55, 1.55, 1.55, 1.55, 1.55, 1.55, 1.55, 1.55 };
        /// <summary>
        /// A 19-slot scratch column that getFl rewrites for slopes from 0.4 up to, but not
        /// including, 1.0 before handing it to the interpolator.
        /// </summary>
        internal static double[] prosp4_Pi = new double[19];

        /// <summary>
        /// tabelle prospetto 5
        /// </summary>
        internal static double[] prosp5_ST = new double[] { 0.00, 0.10, 0.20, 0.30, 0.40, 0.50, 0.60, 0.70, 0.80, 0.90, 1.00 };
        /// <summary>
        /// Eleven values paired with prosp5_ST, falling from 0.65 at S/T 0 to 0.470 at S/T 1.
        /// </summary>
        internal static double[] prosp5_Fh = new double[] { 0.65, 0.62, 0.575, 0.545, 0.530, 0.515, 0.500, 0.485, 0.480, 0.472, 0.470 };

        /// <summary>
        /// tabelle prospetto 7
        /// </summary>
        internal static double[] prosp7_D = new double[] { 50.00, 55.00, 60.00, 65.00, 70.00, 75.00, 80.00, 85.00, 90.00, 95.00, 100.00, 110.00, 120.00, 130.00, 140.00, 150.00, 160.00, 170.00, 180.00, 190.00, 200.00, 220.00, 240.00, 260.00, 280.00, 300.00 };
        /// <summary>
        /// Capacities for fill ratio 0.20 (this row) and 0.33 (the next row), each with 26 entries
        /// matching the diameters 50 to 300 in prosp7_D.
        /// </summary>
        internal static double[] prosp7_20 = new double[] { 0.70, 0.90, 1.20, 1.50, 1.80, 2.20, 2.60, 3.00, 3.50, 4.00, 4.60, 6.00, 7.60, 9.40, 11.40, 13.70, 16.30, 19.10, 22.30, 25.70, 29.50, 38.10, 48.00, 59.40, 72.40, 87.10 };
        internal static double[] prosp7_33 = new double[] { 1.70, 2.20, 2.70, 3.40, 4.10, 5.00, 5.90, 6.90, 8.10, 9.30, 10.70, 13.80, 17.40, 21.60, 26.30, 31.60, 37.50, 44.10, 51.40, 59.30, 68.00, 87.70, 110.60, 137.00, 166.90, 200.60 };
        /// <summary>
        /// Starts as a copy of the 0.20 column. calcQmaxPluviale overwrites it whenever the fill
        /// ratio lies strictly between 0.20 and 0.33.
        /// </summary>
        internal static double[] prosp7_xx = new double[] { 0.70, 0.90, 1.20, 1.50, 1.80, 2.20, 2.60, 3.00, 3.50, 4.00, 4.60, 6.00, 7.60, 9.40, 11.40, 13.70, 16.30, 19.10, 22.30, 25.70, 29.50, 38.10, 48.00, 59.40, 72.40, 87.10 };

        public static int error = 0;
        public static string errmsg = "";

        /// <summary>
        /// Funzione per calcolare il fattore Fd
        /// </summary>
        /// <param name="WT">Rapporto W/T</param>
        /// <returns></returns>
        public static double getFd(double WT)
        {
            // Ratios at or below 0 give 0.00, and ratios at or above 3 give 1.32. For example, WT
            // = 0.75 lies halfway between 0.50 and 1.00, so linear interpolation would give 0.82 +
            // (1.00 − 0.82) · 0.5 = 0.91.
            if (WT <= 0) return prosp2_FD[0];
            if (WT >= 3) return prosp2_FD[prosp2_FD.Length - 1];
            selbeZa.ExtMath.Interpolazione interp = new selbeZa.ExtMath.Interpolazione();
            // setRifs receives the reference column and setValues the value column. The two arrays
            // must pair index by index.
            interp.setRifs(prosp2_WT);
            interp.setValues(prosp2_FD);
            return interp.interpolaLIN(WT);
        }

        /// <summary>
        /// Funzione per calcolare il fattore Fs
        /// </summary>
        /// <param name="ST">Rapporto S/T</param>
        /// <returns></returns>
        public static double getFs(double ST)
        {
            // S/T is clamped to 0.89 at or below 0 and to 1.00 at or above 1.
            if (ST <= 0) return prosp3_FS[0];
            if (ST >= 1) return prosp3_FS[prosp3_FS.Length - 1];
            selbeZa.ExtMath.Interpolazione interp = new selbeZa.ExtMath.Interpolazione();
            interp.setRifs(prosp3_ST);
            interp.setValues(prosp3_FS);
            return interp.interpolaLIN(ST);
        }

        /// <summary>
        /// Funzione per calcolo fattore Fl
        /// </summary>
        /// <param name="LW">Rapporto L/W</param>
        /// <param name="pend">Pendenza</param>
        /// <returns></returns>
        public static double getFl(double LW, double pend)
        {
            // getFl does not clamp L/W. Values outside 50 to 500 are handed to interpolaLIN as
            // they are.
            selbeZa.ExtMath.Interpolazione interp = new selbeZa.ExtMath.Interpolazione();
            interp.setRifs(prosp4_LW);
            // Three slope bands choose the value column: below 0.4 the PINF column, 1.0 or more
            // the P10 column, and otherwise a column blended from the two neighbouring slope
            // columns.
            if (pend < 0.4)
            {
                interp.setValues(prosp4_PINF);
            }
            else if (pend >= 1.00)
            {
                interp.setValues(prosp4_P10);
            }
            else
            {
                // The loop runs i from 1 to 19 and writes index i − 1, so every slot of prosp4_Pi
                // is covered. pend lies in [0.4, 1.0) here, so one of the three bands below
                // applies.
                for (int i = 1; i <= prosp4_Pi.Length; i++)
                {
                    // For example, pend = 0.5 at the second entry (L/W 75) gives 1.02 + (1.04 −
                    // 1.02) / 0.2 · 0.1 = 1.03.
                    if (pend >= 0.4 && pend < 0.6) prosp4_Pi[i - 1] = prosp4_P04[i - 1] + (prosp4_P06[i - 1] - prosp4_P04[i - 1]) / (0.6 - 0.4) * (pend - 0.4);
                    else if (pend >= 0.6 && pend < 0.8) prosp4_Pi[i - 1] = prosp4_P06[i - 1] + (prosp4_P08[i - 1] - prosp4_P06[i - 1]) / (0.8 - 0.6) * (pend - 0.6);
                    else if (pend >= 0.8 && pend < 1.0) prosp4_Pi[i - 1] = prosp4_P08[i - 1] + (prosp4_P10[i - 1] - prosp4_P08[i - 1]) / (1.0 - 0.8) * (pend - 0.8);
                }
                // Because prosp4_Pi is static, each such call replaces the column left by the
                // previous one.
                interp.setValues(prosp4_Pi);
            }
            return interp.interpolaLIN(LW);
        }

        /// <summary>
        /// Funzione per calcolo fattore Fh
        /// </summary>
        /// <param name="ST">Rapporto S/T</param>
        /// <returns></returns>
        public static double getFh(double ST)
        {
            // Clamped to 0.65 at S/T ≤ 0 and to 0.470 at S/T ≥ 1.
            if (ST <= 0) return prosp5_Fh[0];
            if (ST >= 1) return prosp5_Fh[prosp5_Fh.Length - 1];
            ExtMath.Interpolazione interp = new ExtMath.Interpolazione();
            interp.setRifs(prosp5_ST);
            interp.setValues(prosp5_Fh);
            return interp.interpolaLIN(ST);
        }

        /// <summary>
        /// Funzione per calcolo Qmax canale pluviale semicircolare
        /// </summary>
        /// <param name="Di">Diametro interno</param>
        /// <param name="f">Rapporto di riempimento</param>
        /// <param name="ko">Rugosità</param>
        /// <returns></returns>
        public static double calcQmaxPluviale(double Di, double f, double ko)
        {
            double Qmax = 0;
            // Fill ratios outside 0.20 to 0.33 give 0. Diameters above 300 use the closed power
            // law instead of prosp7. Diameters below 50 give 0.
            if (f < 0.20 || f > 0.33) return 0;
            if (Di > 300)
            {
                Qmax = 0.00025 * ko * Math.Pow(ko, -0.167) * Math.Pow(Di, 2.667) * Math.Pow(f, -1.667);
            }
            else
            {
                if (Di < 50) return 0;
                ExtMath.Interpolazione interp = new ExtMath.Interpolazione();
                interp.setRifs(prosp7_D);
                // An exact 0.33 or 0.20 uses that column directly. Any other ratio first builds
                // prosp7_xx.
                if (f == 0.33) interp.setValues(prosp7_33);
                else if (f == 0.20) interp.setValues(prosp7_20);
                else
                {
                    for (int i = 1; i <= prosp7_xx.Length; i++)
                    {
                        // For example, f = 0.265 sits halfway, since 0.065 / 0.13 = 0.5. At D = 50
                        // the entry becomes 0.70 + (1.70 − 0.70) · 0.5 = 1.20.
                        prosp7_xx[i - 1] = prosp7_20[i - 1] + (prosp7_33[i - 1] - prosp7_20[i - 1]) / 0.13 * (f - 0.20);
                    }
                    interp.setValues(prosp7_xx);
                }
                // Here Di lies between 50 and 300, inside prosp7_D, so no clamping is needed.
                Qmax = interp.interpolaLIN(Di);
            }
            return Qmax;
        }

        /// <summary>
        /// Funzione per calcolo Qmax grondaia trapezia
        /// </summary>
        /// <param name="W">Larghezza lato superiore</param>
        /// <param name="T">Altezza</param>
        /// <param name="S">Larghezza lato inferiore</param>
        /// <param name="L">Lunghezza</param>
        /// <param name="Pend">Pendenza</param>
        /// <returns></returns>
        public static double calcQmaxGrondaTrap(double W, double T, double S, double L, double Pend)
        {
            // T divides both ratios. With T = 0, a positive W gives +∞, which getFd clamps to
            // 1.32.
            double Fd = getFd(W / T);
            double Fs = getFs(S / T);
            double Ac = (S + T) * W / 2;
            double Q = 0.0000348 * Math.Pow(Ac, 1.25) * Fd * Fs;
            // The 0.9 factor is applied first. getFl scales the result only when L is positive, so
            // L = 0 skips the length correction. At L/W 50 every slope column reads 1.00, which
            // leaves Qb unchanged.
            double Qb = 0.9 * Q;
            if (L > 0) Qb *= getFl(L / W, Pend);
            return Qb;
        }

        /// <summary>
        /// Funzione per calcolo Qmax grondaia circolare
        /// </summary>
        /// <param name="W">Larghezza lato superiore</param>
        /// <param name="T">Altezza</param>
        /// <param name="S">Larghezza lato inferiore</param>
        /// <param name="L">Lunghezza</param>
        /// <param name="Pend">Pendenza</param>
        /// <returns></returns>
        public static double calcQmaxGrondaCirc(double W, double T, double S, double L, double Pend)
        {
            // Uses the same area expression, 0.9 factor and length step as the trapezoidal case,
            // but a smaller coefficient and no Fd or Fs factors.
            double Ac = (S + T) * W / 2;
            double Q = 0.0000278 * Math.Pow(Ac, 1.25);
            double Qb = 0.9 * Q;
            if (L > 0) Qb *= getFl(L / W, Pend);
            return Qb;
        }

        /// <summary>
        /// Funzione per calcolo Qmax bocca stramazzo
        /// </summary>
        /// <param name="ko">Coefficiente</param>
        /// <param name="De">Diametro</param>
        /// <param name="W">Larghezza lato superiore</param>
        /// <param name="T">Altezza</param>
        /// <param name="S">Larghezza lato inferiore</param>
        /// <returns></returns>
        public static double calcQmaxBoccaEfflusso(double ko, double De, double W, double T, double S)
        {
            // Hef is W scaled by the Fh read at S/T. For example, S/T = 0 gives Fh = 0.65, so W =
            // 100 gives Hef = 65. The result grows with De squared and with the square root of
            // Hef.
            double Fh = getFh(S / T);
            double Hef = W * Fh;
            return (ko * Math.Pow(De, 2) * Math.Pow(Hef, 0.5)) / 15000;
        }

        /// <summary>
        /// Funzione per calcolare la Q di un collettore privato combinato
        /// </summary>
        /// <param name="gr">portata specifica</param>
        /// <param name="D">diametro interno</param>
        /// <param name="eps">rugosità assoluta</param>
        /// <param name="Pend">pendenza</param>
        /// <returns>double[0] = Q in l/s; double[1] = 100*Rv </returns>
        public static double[] calcQmaxCollettore(double gr, double D, double eps, double Pend)
        {
            // ret starts as {0, 0} and is returned unchanged when q, chi or sigma is zero.
            double[] ret = new double[2];

            double g = 9.80665;    // m/s2
            double ni = 1.31e-6;   // m2/s

            // eps and D arrive in millimetres and Pend in percent. For example, D = 200 becomes
            // 0.2 m and Pend = 1 becomes 0.01.
            double ep = eps / 1000d;    // m
            double pendenza = Pend / 100d;
            double Di = D / 1000d;  // m
            // q is gr scaled by the diameter in metres, and getChi and getSigma are evaluated at
            // this value.
            double q = Di * gr;
            if (q == 0) return ret;

            selbeZa.sezCirc oCirc = new sezCirc("CS", Di, selbeZa.sezIdr.TipoFormulaPL.CW, ep);
            double chi = oCirc.getChi(q);
            if (chi == 0) return ret;
            double sigma = oCirc.getSigma(q);
            if (sigma == 0) return ret;

            // 4R plays the role of the hydraulic diameter in the velocity formula. The 14.84 R
            // term equals 3.71 · 4R.
            double R = sigma / chi;

            // https://it.wikipedia.org/wiki/Formula_di_Colebrook-White --> Moore
            double V = -2 * Math.Sqrt(2 * g * (4 * R) * pendenza) * (Math.Log10((ep / (14.84 * R)) + ((2.51 * ni) / ((4 * R) * Math.Sqrt(2 * g * R * pendenza)))));
            // V is in m/s because every input was converted to SI units above, so V · sigma gives
            // m³/s.
            double Q = V * sigma; // m3/s
            

            // The factor 1000 converts m³/s to l/s. ret[1] carries V unchanged.
            ret[0] = Q * 1000; // l/s
            ret[1] = V;
            return ret;
        }
    }
}
