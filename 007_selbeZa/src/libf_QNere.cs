/*
 * Lookup and formula helpers that turn a pipe diameter, a fixture type string or a system number
 * into maximum flows, per-fixture values, vent diameters and diameter limits. The stack and branch
 * capacity methods clamp the diameter into the range of a fixed table, choose a table and column
 * from their flags, and hand both arrays to an Interpolazione instance. The collector method
 * instead computes a velocity from the hydraulic radius of a partly filled circular section built
 * with sezCirc. Each method reads only its arguments and the static tables, so they can be called
 * in any order.
 */
using System;
using selbeZa;
using static selbeZa.ExtMath;

namespace selbeZa
{
    public class libf_QNere
    {
        public static int error = 0;
        public static string errmsg = "";

        // TABELLA 3.10
        internal static double[] tabella310_DN = new double[] { 60, 70, 80, 90, 100, 125, 150, 200 };
        /// <summary>
        /// BSqua and BAng line up index for index with tabella310_DN; calcQmaxColonnaScarico reads
        /// this table when ventilazione is 0, taking BSqua for braga 0 and BAng for any other
        /// braga.
        /// </summary>
        internal static double[] tabella310_BSqua = new double[] { 0.5, 1.5, 2.0, 2.7, 4.0, 5.8, 9.5, 16.0 };
        internal static double[] tabella310_BAng = new double[] { 0.7, 2.0, 2.6, 3.5, 5.2, 7.6, 12.4, 21.0 };

        // TABELLA 3.11
        internal static double[] tabella311_DN = new double[] { 60, 70, 80, 90, 100, 125, 150, 200 };
        /// <summary>
        /// Same layout as table 3.10, selected whenever ventilazione is non-zero; every entry here
        /// is at least as large as its 3.10 counterpart.
        /// </summary>
        internal static double[] tabella311_BSqua = new double[] { 0.7, 2.0, 2.6, 3.5, 5.6, 7.6, 12.4, 21.0 };
        internal static double[] tabella311_BAng = new double[] { 0.9, 2.6, 3.4, 4.6, 7.3, 10.0, 18.3, 27.3 };

        // TABELLA 3.6
        internal static double[] tabella306_DN = new double[] { 30, 40, 50, 60, 70, 80, 90, 100 };
        /// <summary>
        /// Used by calcQmaxDiramazioneSV without ventilation, with SI, SII and SIV picked by
        /// sistema 1, 2 and 4; SI holds 0 at DN 30, and SII and SIV end in 0.0 at DN 100.
        /// </summary>
        internal static double[] tabella306_SI = new double[] { 0, 0.5, 0.8, 1.0, 1.5, 2.0, 2.25, 2.5 };
        internal static double[] tabella306_SII = new double[] { 0.4, 0.5, 1.0, 1.5, 2.0, 2.25, 2.5, 0.0 };
        internal static double[] tabella306_SIV = new double[] { 0.4, 0.5, 1.0, 1.5, 2.0, 2.25, 2.5, 0.0 };

        // TABELLA 3.9
        internal static double[] tabella309_DN = new double[] { 30, 40, 50, 60, 70, 80, 90, 100 };
        /// <summary>
        /// Counterpart of table 3.6, used when bVentilazione is true; SI holds 0 at both DN 30 and
        /// DN 40.
        /// </summary>
        internal static double[] tabella309_SI = new double[] { 0, 0, 0.75, 1.5, 2.25, 3.0, 3.4, 3.75 };
        internal static double[] tabella309_SII = new double[] { 0.6, 0.75, 1.5, 2.25, 3.0, 3.4, 3.75, 0.0 };
        internal static double[] tabella309_SIV = new double[] { 0.6, 0.75, 1.5, 2.25, 3.0, 3.4, 3.75, 0.0 };

        /// <summary>
        /// Returns the tabulated stack capacity for Dn, obtained from Interpolazione with the DN
        /// row as references and the chosen column as values.
        /// </summary>
        public static double calcQmaxColonnaScarico(double Dn, int braga, int ventilazione)
        {
            // Diameters below the first table row give no capacity, and those above 200 are capped
            // so the lookup stays inside the table; e.g. Dn 250 is read as 200.
            if (Dn < 60) return 0.0;
            if (Dn > 200) Dn = 200;

            Interpolazione iInt = new Interpolazione();

            if (ventilazione == 0)
            {
                iInt.setRifs(tabella310_DN);
                if (braga == 0)
                    iInt.setValues(tabella310_BSqua);
                else
                    iInt.setValues(tabella310_BAng);
            }
            else
            {
                iInt.setRifs(tabella311_DN);
                if (braga == 0)
                    iInt.setValues(tabella311_BSqua);
                else
                    iInt.setValues(tabella311_BAng);
            }
            return iInt.interpolaLIN(Dn);
        }

        /// <summary>
        /// Returns {flow, velocity}: D and eps are in millimetres, Pend is a percentage, and gr
        /// times the diameter gives the filling height. An all-zero array comes back when the
        /// height, or the section's chi or sigma at that height, is zero.
        /// </summary>
        public static double[] calcQmaxCollettore(double gr, double D, double eps, double Pend)
        {
            double[] risultati = new double[2];
            double g = 9.80665;
            // Kine is used as the kinematic viscosity in the 2.51 term of the logarithm, in m²/s
            // alongside g in m/s².
            double Kine = 0.00000131;

            double dep = eps / 1000;
            double Pen = Pend / 100;
            double Dp = D / 1000;
            // Example: D 100, gr 0.5, eps 1 and Pend 1 give Dp 0.1 m, gry 0.05 m, dep 0.001 m and
            // Pen 0.01.
            double gry = Dp * gr;

            // These zero checks come before the division by chi and the square roots, where a zero
            // would otherwise give infinities or NaN.
            if (gry == 0)
            {
                return risultati;
            }

            sezCirc tubo = new sezCirc("CS", Dp, sezIdr.TipoFormulaPL.CW, dep);
            double chi = tubo.getChi(gry);
            if (chi == 0)
            {
                return risultati;
            }

            double sig = tubo.getSigma(gry);
            if (sig == 0)
            {
                return risultati;
            }

            // Rh is sigma over chi; the log term's 14.84 Rh equals 3.71 times 4 Rh, with 4 Rh in
            // place of a pipe diameter in a Colebrook-White style velocity formula.
            double Rh = sig / chi;
            double V = -2 * Math.Sqrt(2 * g * 4 * Rh * Pen) * Math.Log10(dep / (14.84 * Rh) + 2.51 * Kine / (4 * Rh * Math.Sqrt(2 * g * Rh * Pen)));
            double q = V * sig;
            // Multiplying by 1000 turns q from cubic metres per second into litres per second when
            // sigma is in square metres.
            risultati[0] = q * 1000;
            risultati[1] = V;
            return risultati;
        }

        /// <summary>
        /// Branch capacity: D below 30 returns 0 and D above 100 is read as 100; bVentilazione
        /// picks table 3.9 over 3.6, and sistema 1, 2 or 4 picks the column.
        /// </summary>
        public static double calcQmaxDiramazioneSV(double D, int sistema, bool bVentilazione)
        {
            if (D < 30) return 0.0;
            if (D > 100) D = 100;

            Interpolazione iInt = new Interpolazione();
            if (!bVentilazione)
            {
                iInt.setRifs(tabella306_DN);
                if (sistema == 1)
                    iInt.setValues(tabella306_SI);
                else if (sistema == 2)
                    iInt.setValues(tabella306_SII);
                else if (sistema == 4)
                    iInt.setValues(tabella306_SIV);
            }
            else
            {
                iInt.setRifs(tabella309_DN);
                if (sistema == 1)
                    iInt.setValues(tabella309_SI);
                else if (sistema == 2)
                    iInt.setValues(tabella309_SII);
                else if (sistema == 4)
                    iInt.setValues(tabella309_SIV);
            }
            return iInt.interpolaLIN(D);
        }

        /// <summary>
        /// Matches Tipo by exact, case-sensitive string equality within the block for sistema 1 to
        /// 4; an unlisted type or any other sistema falls through to 0.0. A null Tipo throws for
        /// sistema 1 to 4, because Equals is called on it.
        /// </summary>
        public static double getDU(string Tipo, int sistema)
        {
            switch (sistema)
            {
                case 1:
                    if (Tipo.Equals("WC 4lt")) return 2.0;
                    if (Tipo.Equals("WC 6lt")) return 2.0;
                    if (Tipo.Equals("WC 7.5lt")) return 2.0;
                    if (Tipo.Equals("WC 9lt")) return 2.5;
                    if (Tipo.Equals("Bidet")) return 0.5;
                    if (Tipo.Equals("Vasca")) return 0.8;
                    if (Tipo.Equals("Doccia")) return 0.6;
                    if (Tipo.Equals("Lavabo")) return 0.5;
                    if (Tipo.Equals("Lavello")) return 0.8;
                    if (Tipo.Equals("Lavatrice 6kg")) return 0.8;
                    if (Tipo.Equals("Lavatrice 12kg")) return 1.5;
                    if (Tipo.Equals("Lavastoviglie")) return 0.8;
                    break;
                case 2:
                    if (Tipo.Equals("WC 4lt")) return 1.8;
                    if (Tipo.Equals("WC 6lt")) return 1.8;
                    if (Tipo.Equals("WC 7.5lt")) return 1.8;
                    if (Tipo.Equals("WC 9lt")) return 2.0;
                    if (Tipo.Equals("Bidet")) return 0.3;
                    if (Tipo.Equals("Vasca")) return 0.6;
                    if (Tipo.Equals("Doccia")) return 0.4;
                    if (Tipo.Equals("Lavabo")) return 0.3;
                    if (Tipo.Equals("Lavello")) return 0.6;
                    if (Tipo.Equals("Lavatrice 6kg")) return 0.6;
                    if (Tipo.Equals("Lavatrice 12kg")) return 1.2;
                    if (Tipo.Equals("Lavastoviglie")) return 0.6;
                    break;
                case 3:
                    if (Tipo.Equals("WC 4lt")) return 1.7;
                    if (Tipo.Equals("WC 6lt")) return 1.7;
                    if (Tipo.Equals("WC 7.5lt")) return 1.8;
                    if (Tipo.Equals("WC 9lt")) return 2.0;
                    if (Tipo.Equals("Bidet")) return 0.3;
                    if (Tipo.Equals("Vasca")) return 1.3;
                    if (Tipo.Equals("Doccia")) return 0.4;
                    if (Tipo.Equals("Lavabo")) return 0.3;
                    if (Tipo.Equals("Lavello")) return 1.3;
                    if (Tipo.Equals("Lavatrice 6kg")) return 0.6;
                    if (Tipo.Equals("Lavatrice 12kg")) return 1.2;
                    if (Tipo.Equals("Lavastoviglie")) return 0.2;
                    break;
                case 4:
                    if (Tipo.Equals("WC 4lt")) return 2.0;
                    if (Tipo.Equals("WC 6lt")) return 2.0;
                    if (Tipo.Equals("WC 7.5lt")) return 2.0;
                    if (Tipo.Equals("WC 9lt")) return 2.5;
                    if (Tipo.Equals("Bidet")) return 0.3;
                    if (Tipo.Equals("Vasca")) return 0.5;
                    if (Tipo.Equals("Doccia")) return 0.4;
                    if (Tipo.Equals("Lavabo")) return 0.3;
                    if (Tipo.Equals("Lavello")) return 0.5;
                    if (Tipo.Equals("Lavatrice 6kg")) return 0.5;
                    if (Tipo.Equals("Lavatrice 12kg")) return 1.0;
                    if (Tipo.Equals("Lavastoviglie")) return 0.5;
                    break;
            }
            return 0.0;
        }

        /// <summary>
        /// Scales with the square root of DU: K 0.5 with DU 4 gives 0.5 * 2 = 1.0, DU 0 gives 0,
        /// and a negative DU gives NaN.
        /// </summary>
        public static double getQww(double K, double DU)
        {
            return K * Math.Sqrt(DU);
        }

        /// <summary>
        /// Any DN up to 100 maps to 50; above that only exact 125, 150 and 200 match, so e.g. 110
        /// or 250 returns 0.0.
        /// </summary>
        public static double getDNVentilazioneColonna(double DN)
        {
            if (DN <= 100.0) return 50.0;
            if (DN == 125) return 70.0;
            if (DN == 150) return 80.0;
            if (DN == 200) return 100.0;
            return 0.0;
        }

        /// <summary>
        /// Only exact matches count: sistema 1 covers DN 50 to 100 and sistema 2 or 4 covers DN 30
        /// to 90, so sistema 1 with DN 40, sistema 2 with DN 100 or any other sistema returns 0.0.
        /// </summary>
        public static double getDNVentilazioneDiramazione(int sistema, double DN)
        {
            if (sistema == 1)
            {
                if (DN == 50) return 40.0;
                if (DN == 60) return 40.0;
                if (DN == 70) return 50.0;
                if (DN == 80) return 50.0;
                if (DN == 90) return 60.0;
                if (DN == 100)  return 60.0;
                return 0.0;
            }
            else if (sistema == 2 || sistema == 4)
            {
                if (DN == 30) return 30.0;
                if (DN == 40) return 30.0;
                if (DN == 50) return 30.0;
                if (DN == 60) return 30.0;
                if (DN == 70) return 40.0;
                if (DN == 80) return 40.0;
                if (DN == 90) return 50.0;
                return 0.0;
            }
            return 0.0;
        }

        /// <summary>
        /// Minimum branch diameter: sistema 1 rises from 40 to 50 with ventilation, sistema 2 and 4
        /// stay at 30, and any other sistema gets 40.
        /// </summary>
        public static double getDminDiramazione(int sistema, bool bVentilazione)
        {
            if (!bVentilazione)
            {
                if (sistema == 1) return 40.0;
                else if (sistema == 2 || sistema == 4) return 30.0;
            }
            else
            {
                if (sistema == 1) return 50.0;
                else if (sistema == 2 || sistema == 4) return 30.0;
            }
            return 40.0;
        }

        /// <summary>
        /// Maximum branch diameter: sistema 1 is 110 either way, sistema 4 is 110 only without
        /// ventilation, and every other case ends at 90, including sistema 4 when bVentilazione is
        /// true.
        /// </summary>
        public static double getDmaxDiramazione(int sistema, bool bVentilazione)
        {
            if (!bVentilazione)
            {
                if (sistema == 1) return 110.0;
                else if (sistema == 2) return 90.0;
                else if (sistema == 4) return 110.0;
            }
            else
            {
                // Ventilazione
                if (sistema == 1) return 110.0;
                else if (sistema == 2) return 90.0;
                else return 90.0;
            }
            return 90.0;
        }

    }
}
