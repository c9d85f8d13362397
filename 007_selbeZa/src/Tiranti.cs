/*
 * Computes three lengths from static inputs. calc_L1 uses the design value sd, the smaller of the
 * two sk/(csi·gamma_R) ratios; calc_L2 uses taucls over Dcorr; calc_L3 uses the diameter
 * d_tref·n_tref. Each stores its result in a static field, and calc_Lmax reads those fields, so
 * the three must run first or calc_Lmax sees 0.
 */
using System;

namespace selbeZa
{
    public class Tiranti
    {
        public static double gamma_R = 1.2;
        public static double At = 140;
        public static int nt = 4;
        public static double fptk = 1860;
        public static double fp1k = 1670;
        public static double taucls = 0.6;
        public static double sk_med = 0.4;
        public static double sk_min = 0.4;
        public static double csi3 = 1.8;
        public static double csi4 = 1.8;
        public static double Nt = 390;
        public static double D = 130;
        public static double alfa = 1.2;
        /// <summary>
        /// Computed once at class initialisation (130 × 1.2 = 156); changing D or alfa afterwards
        /// leaves Ds unchanged.
        /// </summary>
        public static double Ds = D * alfa;
        public static double d_tref = 15.2;
        public static int n_tref = 3;
        public static double gamma_tipotir = 2;
        public static double delta_tipotir = 0.81;
        public static double Dcorr = 60;

        public static double d, sd, L1, L2, L3;
        public static double Lmax = 0;

        public static double calc_L1()
        {
            sd = Math.Min(sk_med / (csi3 * gamma_R), sk_min / (csi4 * gamma_R));
            // With the defaults, sd ≈ 0.185 and L1 = 0.39 / (π·0.156·0.185) ≈ 4.30.
            L1 = Nt / 1000 / (Math.PI * (Ds / 1000) * sd);
            return L1;
        }

        public static double calc_L2()
        {
            L2 = Nt / (Math.PI * (Dcorr / 1000) * (taucls * 1000));
            return L2;
        }

        public static double calc_L3()
        {
            d = d_tref * n_tref;
            L3 = Nt / (Math.PI * (d / 10) * (taucls * 10) * gamma_tipotir * delta_tipotir);
            return L3;
        }

        public static double calc_Lmax()
        {
            double Lmax23 = Math.Max(L1, L2);
            double Lmax13 = Math.Max(L1, L3);
            Lmax = Math.Max(Lmax23, Lmax13);
            return Lmax;
        }
    }
}
