/*
 * Sizes and checks concrete thrust blocks for pipes. Static helpers compute the pipe thrust at a
 * branch or end, at a diameter change or at a horizontal bend, along with earth thrusts, reactions
 * and soil stresses; an instance describes one trapezoidal block. The constructor sets only L and
 * derives L1, h1 and h from it, and getVolume and getPeso use those three. getVolumeBlocco,
 * getHBlocco, calcSpintaPassiva and calcMStab instead read Lmax, Lint, Lmin, hi, hs, Si, Ss and
 * diametro, which the caller must assign first. The unit weights are static, so changing them
 * affects every block.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace selbeZa
{
    public class BloccoAncoraggio
    {
        #region Attributi
        /// <summary>
        /// Static concrete unit weight shared by all blocks; getPeso and calcMStab multiply volumes
        /// by it.
        /// </summary>
        public static double gamma_cls = 22;
        /// <summary>
        /// Static soil unit weight read by calcSpintaPassiva.
        /// </summary>
        public static double gamma_t = 18;
        public double L;
        public double L1;
        public double h1;
        public double h;
        public double Lmin;
        public double Lmax;
        public double Lint;
        public double hi;
        public double hs;
        public double Si;
        public double Ss;
        public double diametro;        
        #endregion

        #region Costruttori
        /// <summary>
        /// L1, h1 and h follow fixed ratios of L (0.4, 0.8, 0.6), so L = 2 gives L1 = 0.8, h1 =
        /// 1.6, h = 1.2; the Lmax..diametro fields stay 0 until set.
        /// </summary>
        public BloccoAncoraggio(double L)
        {
            this.L = L;
            this.L1 = getDefaultL1(L);
            this.h1 = getDefaulth1(L);
            this.h = getDefaulth(L);
        }
        #endregion

        #region Methods
        public double getVolume()
        {
            // Trapezoid with parallel sides L and L1 and height h1, extruded by h; with the L = 2
            // defaults, (2 + 0.8) * 1.6 / 2 * 1.2 = 2.688.
            double V = (L + L1) * h1 / 2 * h;
            return V;
        }
        public double getPeso()
        {
            return getVolume() * BloccoAncoraggio.gamma_cls;
        }
        /// <summary>
        /// k = 1 gives the upper prism (trapezoid Lmax–Lint over hs, depth Ss plus diametro/1000),
        /// k = 2 the lower prism (trapezoid Lmax–Lmin over hi, depth Si), any other k their sum.
        /// </summary>
        public double getVolumeBlocco(int k)
        {
            double V1 = (Lmax + Lmin) * hi / 2;
            double V2 = (Lmax + Lint) * hs / 2;

                double V3 = V1 * Si;
                double V4 = V2 * (Ss + diametro / 1000);
                if (k == 1) return V4;
                else if (k == 2) return V3;
                else return V4 + V3;
        }
        /// <summary>
        /// Total depth: the upper and lower depths with diametro/1000 between them.
        /// </summary>
        public double getHBlocco()
        {
            return Ss + diametro / 1000 + Si;
        }
        /// <summary>
        /// Thrust on width Lmax over the band from depth r to H, a Kp soil term plus a cohesion
        /// term with sqrt(Kp); r = 0 covers the full height.
        /// </summary>
        public double calcSpintaPassiva(double H, double Kp, double r, double coesione)
        {
            double spinta = 0;
            spinta = 0.5 * gamma_t * (Math.Pow(H, 2) - Math.Pow(r, 2)) * Lmax * Kp + 2 * coesione * (H - r) * Lmax * Math.Sqrt(Kp);
            return spinta;
        }
        /// <summary>
        /// Moment of Sp at H/3 plus each prism weight times its trapezoid centroid distance along
        /// hs or hi.
        /// </summary>
        public double calcMStab(double H, double Sp)
        {
            double M = 0;
            double G1 = getVolumeBlocco(1) * BloccoAncoraggio.gamma_cls;
            double G2 = getVolumeBlocco(2) * BloccoAncoraggio.gamma_cls;
            // Trapezoid centroid h/3 * (a + 2b) / (a + b); with Lmax = Lint it is hs/2.
            double b1 = hs / 3 * (Lmax + 2 * Lint) / (Lmax + Lint);
            double b2 = hi / 3 * (Lmax + 2 * Lmin) / (Lmax + Lmin);

            M = Sp * H / 3 + G1 * b1 + G2 * b2;
            return M;
        }
        /// <summary>
        /// One default block per L from Lini up to Lend inclusive; Lstep must be positive for the
        /// loop to end, and accumulated steps can make the last value land just past Lend.
        /// </summary>
        public static BloccoAncoraggio[] getBlocks(double Lini, double Lend, double Lstep)
        {
            List<BloccoAncoraggio> list = new List<BloccoAncoraggio>();
            for (double L = Lini; L <= Lend; L = L + Lstep)
                list.Add(new BloccoAncoraggio(L));
            return list.ToArray();
        }
        /// <summary>
        /// Full-section thrust with De/1000 as diameter and p scaled by 100: De = 200, p = 10 gives
        /// 10 * 100 * π * 0.04 / 4 ≈ 31.4.
        /// </summary>
        public static double calcSpintaDiramazione(double De, double p)
        {
            double D = De / 1000;
            double S = p * 100 * Math.PI * Math.Pow(D, 2) / 4;
            return S;
        }
        /// <summary>
        /// Thrust on the ring between the two diameters; negative when De2 exceeds De.
        /// </summary>
        public static double calcSpintaCambioDiametro(double De, double De2, double p)
        {
            double D = De / 1000;
            double D2 = De2 / 1000;
            double S = p * 100 * Math.PI * (Math.Pow(D, 2) - Math.Pow(D2, 2)) / 4;
            return S;
        }
        /// <summary>
        /// 2 * p * 100 * A * sin(angle/2) with angle in degrees; at 90° the sine is about 0.707.
        /// </summary>
        public static double calcSpintaCurvaPlanimetrica(double De, double p, double angle)
        {
            double D = De / 1000;
            double S = Math.PI * Math.Pow(D, 2) / 4;
            double sinalfamezzi = Math.Sin(angle * Math.PI / 180 / 2);
            return 2 * p * 100 * S * sinalfamezzi;
        }
        /// <summary>
        /// D is Hposa less the fixed 0.5 gap; Hposa of 0.5 or less returns 0. Hposa = 1.5, W = 8
        /// gives sqrt(10) ≈ 3.16.
        /// </summary>
        public static double getLunghezzaBloccoRettangolare(double W,double Hposa)
        {
            double s = 0.5; // Spazio tra posa condotta e piano campagna
            double D = Hposa - s;
            if (D <= 0) return 0;

            return Math.Sqrt(1.25 * W / D);
        }
        public static double getDefaultL1(double L)
        {
            return 0.4 * L;
        }
        public static double getDefaulth(double L)
        {
            return 0.6 * L;
        }
        public static double getDefaulth1(double L)
        {
            return 0.8 * L;
        }
        /// <summary>
        /// Thrust over the band from H1 to H on width L; the coefficient is tan²(45° + phi/2), so
        /// phi = 30 gives 3.
        /// </summary>
        public static double calcSpintaRankine(double H, double H1, double L,double phi,double ps, double c)
        {
            double S = 0;
            double hw = H - H1;
            double HS = H*H - H1*H1;
            double alfa = (45 + phi / 2) * Math.PI / 180;
            double ka = Math.Pow(Math.Tan(alfa), 2);
            S = 0.5 * ps * HS * L * ka + 2*c*hw*L*Math.Sqrt(ka);
            return S;
        }
        public static double calcReazioneBloccoGravità(double W, double f, double ns)
        {
            return W * f / ns;
        }
        /// <summary>
        /// R over the bearing area L1 * De; both must be in matching units.
        /// </summary>
        public static double calcSigmaClsBloccoGravità(double R, double L1, double De)
        {
            return R / (L1 * De);
        }
        /// <summary>
        /// Uses its own unit weight 25 on W, takes eccentricity d = R / Wcls and returns {q1, q2} =
        /// Wcls/A * (1 ∓ 6d/h1); q1 goes negative once d exceeds h1/6.
        /// </summary>
        public static double[] calcSigmaTerrenoBloccoGravità(double R, double L, double h1, double W)
        {
            // Soluzione NAVFAC 1971
            double gammacls = 25;
            double Wcls = W * gammacls; // Peso proprio blocco
            double A = h1 * L;
            double d = R / Wcls;
            double q1 = Wcls / A * (1 - 6 * d / h1);
            double q2 = Wcls / A * (1 + 6 * d / h1);
            return new double[2] { q1, q2 };
        }
        #endregion
    }
}
