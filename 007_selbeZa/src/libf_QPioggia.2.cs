/*
 * Time-of-concentration formulas for a catchment, rainfall intensity from a depth–duration law,
 * and the rational-method peak flow that combines them.
 */
using System;

namespace selbeZa
{
    public class libf_QPioggia
    {
        public static double calcTc_Giandotti(double Ab, double L, double H)
        {
            return (4 * Math.Pow(Ab, 0.5) + 1.5 * L) / (0.8 * Math.Pow(H, 0.5));
        }
        public static double calcTc_Ventura(double Ab, double i)
        {
            return 0.127 * (Math.Pow(Ab, 0.5) / Math.Pow(i, 0.5));
        }
        public static double calcTc_Pasini(double Alfa, double Ab, double L, double i)
        {
            return Alfa * (Math.Pow(Ab, 0.333) * Math.Pow(L, 0.333) / Math.Pow(i, 0.5));
        }
        public static double calcTc_Kirpich(double Zmax, double Zo, double L, double Lm)
        {
            // Slope is the elevation drop over L * 1000, then the same expression as the
            // three-argument overload.
            double i = (Zmax - Zo) / (L * 1000);
            return 0.0662 * (Math.Pow(Lm, 0.77) / Math.Pow(i, 0.385));
        }
        public static double calcTc_Kirpich(double i, double L, double Lm)
        {
            return 0.0662 * (Math.Pow(Lm, 0.77) / Math.Pow(i, 0.385));
        }
        public static double calcTc_Viparelli(double L, double V)
        {
            return 0.2778333333333334 * (L / V);
        }
        /// <summary>
        /// Depth a * t^n divided by t: a = 30, n = 0.5, t = 4 gives 60 / 4 = 15.
        /// </summary>
        public static double calcIp(double a, double n, double t)
        {
            double h = a * Math.Pow(t, n);
            return h / t;
        }
        /// <summary>
        /// Phi = 0.5, Ip = 36, Ab = 2 gives 36 / 3.6 = 10.
        /// </summary>
        public static double calcQBacino_razionale(double Ab, double Phi, double Ip)
        {
            return Phi * Ip * Ab / 3.6; // Le superfici sono in kmq, Ip in mm/h -> Q in m3/s
        }
    }
}
