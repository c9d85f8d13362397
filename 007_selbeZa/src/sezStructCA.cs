/*
 * Base for sections carrying bars in Ferri. Material constants, load values and stress limits are
 * static fields, so every instance reads and writes the same ones. Per-section results such as Ks,
 * Mu, Nu, Aft and Afc are instance fields. Geometry comes from virtual getters (heights, widths,
 * areas, first and second moments) that return 0 here. The domain, stress, neutral-axis and shear
 * formulas are built on those getters, so their results depend on a derived class overriding them.
 * AssegnaMateriali stores the two parameter lists and resets the constants. Nonlinear cases are
 * solved by bisection: BisezioneSLU over the virtual fSLU, and GetPFlsRXc over the service
 * equilibrium function built from GetJx, GetSx and GetZ.
 */
using tordeNex;
using System;
using System.Linq;
using System.Collections.Generic;

namespace selbeZa
{
    public class sezStructCA : sezStruct
    {
        public List<ferroCA> Ferri;
        public Polygon VerticiR;
        public static ParametersList Cls;
        public static ParametersList Acciaio;
        public static double Ea = 2100000;
        public static double Ra_star = 3826, Rb_primo = 110;
        public static double sigmaf;
        public static double sigmaftmax;
        public static double sigmafcmax;
        public static double sigmac;
        public static double sigmacmin;
        public static double sigmacmax;
        public double epsa_primo;
        public double epsa;
        public double epsb_primo;
        public double sigmaa_primo, sigmaa, sigmab_primo;
        public static double Mx = 0; //[KNm]
        public static double My = 0; //[KNm]
        public static double Tx = 0; //[KN]
        public static double Ty = 0; //[KN]
        public static double SN = 0; //[KN]
        public static double sa1 = 0; //[Mpa]
        public static double sa2 = 0; //[Mpa]
        public static double sc = 0; //[Mpa]
        public static double xc = 0; //[cm]
        /// <summary>
        /// Mu, Nu and Ks hold one entry per check, indexed by ver from 0 to 2; CalcKsMin and
        /// BisezioneSLU use the same index.
        /// </summary>
        public double[] Mu = new double[3];
        public double[] Nu = new double[3];
        public double[] Ks = new double[3];
        public static double Mn = 0;
        public static double ex = 0; //[m]
        public static double ey = 0; //[m]
        public double[] xcl = new double[3];
        public int ver_coeffmin;
        public double Xgo, Ygo;
        public static double scartoEq = 0;
        public static double sluKs = 1.5;
        /// <summary>
        /// Coefficiente di omogeneizzazione tra acciao e calcestruzzo
        /// </summary>
        public static double coeff_n = 15;
        public static double coeff_n1 = 0.5;
        /// <summary>
        /// Copriferro calcestruzzo tesa - unico
        /// </summary>
        public static double copriferro = 3;
        /// <summary>
        /// Copriferro calcestruzzo compressa - solo se doppia armatura
        /// </summary>
        public static double copriferro2 = 3;
        /// <summary>
        /// Interferro standard
        /// </summary>
        public static double interferro = 5;
        public static double fck = 0;   //[MPa]
        public static double fcd = 0;   //[MPa]
        public static double fctm = 0;   //[MPa]
        public static double fyk = 0;   //[MPa]
        public static double fyd = 0;   //[MPa]
        public double Aft = 0;
        public double Afc = 0;
        public double Afs = 0;
        /// <summary>
        /// Static, so the domain codes written by one section are seen by all; GetStrDominio reads
        /// them with a 1-based index.
        /// </summary>
        public static int[] dominio = new int[3];
        public double csi, csi_lim;
        public sezStructCA(string Nome) : base(Nome)
        {
            Ferri = new List<ferroCA>();
        }
        public sezStructCA(sezStructCA sez) : base(sez.Nome)
        {
            // ToList gives a new list, but it holds the same ferroCA objects as the source, and
            // the vertices are not copied.
            Ferri = sez.Ferri.ToList();
        }
        public static void AssegnaMateriali(ParametersList Cls, ParametersList Acciaio)
        {
            sezStructCA.Cls = Cls;
            sezStructCA.Acciaio = Acciaio;
            // Resets the constants to the same values as their field initializers, undoing any
            // change made since.
            Ea = 2100000;
            Ra_star = 3826;
            Rb_primo = 110;
            sluKs = 1.5;
            coeff_n = 15;
            coeff_n1 = 0.5;
        }
        public void CalcKsMin()
        {
            // Zero entries are skipped as unset. Ks = {2.1, 0, 1.4} sets ver_coeffmin to 2. If all
            // three are zero, ver_coeffmin keeps its previous value.
            double Ksmin = 1000000000;
            int ver;
            for (ver = 0; ver <= 2; ver++) if (Ks[ver] != 0 && Ks[ver] < Ksmin)
                {
                    ver_coeffmin = ver;
                    Ksmin = Ks[ver];
                }
        }
        public void addFerro(double x, double y, int d)
        {
            Ferri.Add(new ferroCA(x, y, d));
        }
        public virtual void setAfCompressa(double Af)
        {
        }
        public virtual void setAfTesa(double Af)
        {
        }
        public virtual double GetHTot()
        {
            return 0;
        }
        public virtual double Geth()
        {
            // With the default copriferro of 3, a total height of 50 gives h = 47.
            return GetHTot() - copriferro;
        }
        public virtual double GetBmin()
        {
            return 0;
        }
        public virtual void SetBmin(double value)
        {
        }
        public virtual double GetB()
        {
            return 0;
        }
        public string GetStrDominio(int d)
        {
            // d is 1-based, so d = 1 reads dominio[0]; d = 0 or d > 3 throws
            // IndexOutOfRangeException.
            if (dominio[d - 1] == -2) return "ERR";
            if (dominio[d - 1] == -1) return "1";
            if (dominio[d - 1] == 0) return "2a";
            if (dominio[d - 1] == 1) return "2b";
            if (dominio[d - 1] == 2) return "3";
            if (dominio[d - 1] == 3) return "4";
            if (dominio[d - 1] == 4) return "5";
            if (dominio[d - 1] == 5) return "6a";
            if (dominio[d - 1] == 6) return "6b";
            return "ERR";
        }
        public double getCsilim()
        {
            // 0.0035 * 2100000 = 7350, and 7350 / (3826 + 7350) ≈ 0.6577 with the default
            // constants.
            return 0.0035 * Ea / (Ra_star + 0.0035 * Ea);
        }
        public int getDominio(double x)
        {
            // This local hides the static dominio array, so the result is only returned and never
            // stored. Likewise the local csi hides the field csi, while csi_lim is written to the
            // field.
            int dominio = -1;
            double h = Geth();
            double Htot = GetHTot();
            double csi = x / h;
            csi_lim = 0.0035 * Ea / (Ra_star + 0.0035 * Ea);
            // With h = 47 and x = 20, csi ≈ 0.4255, which lies between 0.2593 and csi_lim ≈
            // 0.6577, so the code is 2. These branches yield only -1 to 5, never -2 or 6.
            if (csi < 0) dominio = -1;
            else if (csi >= 0 && csi <= 0.1667) dominio = 0;
            else if (csi > 0.1667 && csi <= 0.2593) dominio = 1;
            else if (csi > 0.2593 && csi <= csi_lim) dominio = 2;
            else if (csi > csi_lim && csi <= 1) dominio = 3;
            else if (csi > 1 && csi <= Htot / h) dominio = 4;
            else if (csi > (Htot / h)) dominio = 5;
            return dominio;
        }

        public virtual double fNu(double x, double sigma_a1, double sigma_a2, double sigmab_primo)
        {
            return 0;
        }
        public virtual double fMu(double x, double sigma_a1, double sigma_a2, double sigmab_primo)
        {
            return 0;
        }
        public virtual double fSLU(int ver, double x)
        {
            return 0;
        }

        /// <summary>
        /// Returns false with x = 0 when fSLU has the same sign at both ends. Otherwise it bisects
        /// for up to 1001 steps. It stops when |f| &lt; 1e-8, when the sign product is exactly
        /// zero, or when the midpoint moves by less than 1e-8 percent.
        /// </summary>
        public bool BisezioneSLU(int ver, double xl, double xu, out double x)
        {
            x = 0;
            double fl = fSLU(ver, xl);
            double fu = fSLU(ver, xu);
            if (fl * fu > 0) return false;
            double f;
            double Xr = (xl + xu) / 2;
            double fxr;
            double Xm;
            double Er;
            int k;
            for (k = 0; k <= 1000; k++)
            {
                fxr = fSLU(ver, Xr);
                if (Math.Abs(fxr) < 0.00000001)
                {
                    break;
                }
                // fl is never re-evaluated. This is sound because xl only moves to a point whose
                // value has the same sign as fl.
                f = fl * fxr;
                if (f == 0.0)
                {
                    break;
                }
                else if (f < 0.0) xu = Xr;
                else if (f > 0.0) xl = Xr;
                Xm = (xl + xu) / 2;
                // When the new midpoint is exactly 0, 0.001 is added to the divisor to avoid
                // dividing by zero.
                if (Xm != 0)
                    Er = Math.Abs((Xm - Xr) / Xm) * 100;
                else
                    Er = Math.Abs((Xm - Xr) / (Xm + 0.001)) * 100;
                if (Er < 0.00000001)
                {
                    break;
                }
                Xr = Xm;
            }
            x = Xr;
            return true;
        }
        public virtual double GetSx(double x)
        {
            return 0;
        }
        public virtual double GetJx(double x)
        {
            return 0;
        }
        public virtual double GetAx(double x)
        {
            return 0;
        }
        public virtual double GetAi()
        {
            return 0;
        }
        public virtual double GetSsup()
        {
            return 0;
        }
        public virtual double GetJy(double y)
        {
            return 0;
        }
        public virtual double GetAreaTot()
        {
            return 0;
        }

        public virtual double GetYgo()
        {
            return 0;
        }
        public virtual double GetJgo()
        {
            return 0;
        }
        private double GetZ(double M, double N, double x)
        {
            double Z;
            double h = Geth();
            // With the base Geth, h + copriferro equals GetHTot, so this is M/N shifted by half
            // the total height plus x. N = 0 gives an infinite or NaN result.
            Z = M / N - (h + copriferro) / 2 + x;
            return Z;
        }
        /// <summary>
        /// Bisects GetJx(x) - GetSx(x)*GetZ(M,N,x) only when it changes sign over [0, h +
        /// copriferro]. The search runs within 2% to 98% of that depth and returns the midpoint of
        /// the last bracket. With no sign change, it returns 10000.
        /// </summary>
        public double GetPFlsRXc(double M, double N)
        {
            int i;
            double h = Geth();
            double Erel;
            double fxr;
            double fle = GetJx(0) - GetSx(0) * GetZ(M, N, 0);
            double fri = GetJx(h + copriferro) - GetSx(h + copriferro) * GetZ(M, N, h + copriferro);
            if (fle * fri < 0)
            {
                double xe = 0.02 * (h + copriferro);
                double xu = 0.98 * (h + copriferro);
                double xi = (xe + xu) / 2;
                for (i = 0; i <= 200; i++)
                {
                    // Unlike BisezioneSLU, the lower-end value is recomputed at every step, since
                    // xe moves.
                    fxr = (GetJx(xe) - GetSx(xe) * GetZ(M, N, xe)) * (GetJx(xi) - GetSx(xi) * GetZ(M, N, xi));
                    if (fxr == 0)
                    {
                        break;
                    }
                    else if (fxr < 0) xu = xi;
                    else if (fxr > 0) xe = xi;
                    double xu1 = (xe + xu) / 2;
                    if (xu1 == 0)
                    {
                        break;
                    }
                    Erel = Math.Abs((xu1 - xi) / xu1) * 100;
                    if (Erel < 0.000001)
                    {
                        break;
                    }
                    xi = xu1;
                }
                return (xe + xu) / 2;
            }
            else return 10000;
        }
        public double GetPFlsRSigmaC(double M, double N, double xc, double x)
        {
            double A, As, fiss;
            double h = Geth();
            double xe = 0;
            double xu = h + copriferro;
            double fle = GetJx(xe) - GetSx(xe) * GetZ(M, N, xe);
            double fri = GetJx(xu) - GetSx(xu) * GetZ(M, N, xu);
            // The same sign test as in GetPFlsRXc picks the branch: a sign change means the
            // cracked formula with depth xc, otherwise the whole-section formula.
            if (fle * fri < 0)
            {
                return N / GetSx(xc) * (xc - x);
            }
            else
            {
                if (N > 0)
                {
                    As = GetSsup();
                    A = GetAi();
                    // _y = GetSsup()/GetAi() is used as the centroid depth, and GetJy(_y) as the
                    // inertia about it. With N <= 0 this branch returns 0.
                    double _y = As / A;
                    double Ji = GetJy(_y);
                    fiss = N / A + M / Ji * Math.Abs(_y - x);
                    return fiss;
                }
                else return 0;
            }
        }
        public double GetPFlsRSigmaF(double M, double N, double xc, double x)
        {
            double A, As, fiss;
            double h = Geth();
            double xe = 0;
            double xu = h + copriferro;
            double fle = GetJx(xe) - GetSx(xe) * GetZ(M, N, xe);
            double fri = GetJx(xu) - GetSx(xu) * GetZ(M, N, xu);
            if (fle * fri < 0)
            {
                // h - xc + (x - h) reduces to x - xc, so this equals coeff_n * N / GetSx(xc) * (x
                // - xc).
                return coeff_n * N / GetSx(xc) * (h - xc + (x - h));
            }
            else
            {
                if (N > 0)
                {
                    A = GetAi();
                    As = GetSsup();
                    double _y = As / A;
                    double Ji = GetJy(_y);
                    // Moves M to the centroid at _y. The factor _y - copriferro2 + copriferro2 - x
                    // in the next line reduces to _y - x.
                    double MtxG = M + N * (_y - (h + copriferro) / 2);
                    fiss = -coeff_n * (N / A + MtxG / Ji * (_y - copriferro2 + copriferro2 - x));
                    return fiss;
                }
                else
                {
                    // For N <= 0, the tension-layer stress comes from the moment about the layer
                    // at copriferro2, divided by Aft times the lever arm h - copriferro2. Aft = 0
                    // makes it infinite.
                    double MtotG = -N * ((h + copriferro) / 2 - copriferro2 - M / N);
                    double sigmafTesa = MtotG / (Aft * (h - copriferro2));
                    double sigmafComp;
                    // The compression stress follows from axial equilibrium, and is 0 when there
                    // is no compression area.
                    if (Afc > 0) sigmafComp = (-N - Aft * sigmafTesa) / Afc; else sigmafComp = 0;
                    // Interpolates linearly: x = copriferro2 gives sigmafComp, and x = h gives
                    // sigmafTesa.
                    return sigmafComp + (sigmafTesa - sigmafComp) / (h - copriferro2) * (x - copriferro2);
                }

            }
        }
        public virtual double getAfTot()
        {
            return Aft + Afc;
        }
        public double GetNSigmaC(double N)
        {
            double A = GetAreaTot();
            return N / A;
        }
        public double GetNSigmaF(double N)
        {
            // With Aft + Afc = 10 and coeff_n = 15, the divisor is 150, so N = 300 gives 2.
            double A = getAfTot() * coeff_n;
            return N / A;
        }
        public double GetFlsRSigmaC(double M)
        {
            // Each of these three methods calls GetFlsRXc again. A zero GetJx gives 0 rather than
            // a division by zero.
            double xc = GetFlsRXc();
            double Jx = GetJx(xc);
            double sigmac_;
            if (Jx != 0) sigmac_ = M / Jx * xc;
            else sigmac_ = 0;
            return sigmac_;
        }
        public double GetFlsRSigmaFt(double M)
        {
            double xc = GetFlsRXc();
            double Jx = GetJx(xc);
            double sigmaf_t;
            // M = 100, Jx = 5000, xc = 10, h = 47 gives 15 * 100 / 5000 * 37 = 11.1.
            if (Jx != 0) sigmaf_t = coeff_n * M / Jx * (Geth() - xc);
            else sigmaf_t = 0;
            return sigmaf_t;
        }
        public double GetFlsRSigmaFc(double M)
        {
            double xc = GetFlsRXc();
            double Jx = GetJx(xc);
            double sigmaf_c;
            if (Jx != 0) sigmaf_c = coeff_n * M / Jx * (xc - copriferro2);
            else sigmaf_c = 0;
            return sigmaf_c;
        }
        public double GetMResC()
        {
            // Inverts the concrete stress formula for the moment at which the stress reaches
            // sigmacmax. The inertia is taken at the static xc field, and the distance comes from
            // GetFlsRXc.
            return sigmacmax * GetJx(xc) / GetFlsRXc();
        }
        public double GetMResF()
        {
            // Same inversion for the steel stress reaching sigmaftmax, divided by coeff_n times
            // the distance h - GetFlsRXc().
            return sigmaftmax * GetJx(xc) / (coeff_n * (Geth() - GetFlsRXc()));
        }
        public virtual double GetFlsRXc()
        {
            return 0;
        }
        public virtual double getXct()
        {
            return 0;
        }
        public virtual double getIct()
        {
            return 0;
        }
        public virtual double calcWk(double fi, double sf, double sct, ref double sm, ref double epsm)
        {
            return 0;
        }

        public virtual double calcM1f(double sigmactmax)
        {
            return 0;
        }
        public double _gammaa()
        {
            // With the static fyk and fyd at their default 0, this is 0/0, which gives NaN.
            return fyk / fyd;
        }
        public double _gammac()
        {
            return fck / fcd;
        }
        public double _d()
        {
            // _d and _bw scale their getters by 10, and _ai divides the total area by 100; the
            // shear formulas use only these scaled values.
            return Geth() * 10;
        }

        public double _bw()
        {
            return GetBmin() * 10;
        }
        public double _ai()
        {
            return GetAreaTot() / 100;
        }
        public virtual double GetTauMax(double T)
        {
            return 0;
        }
        public virtual double calcTlim(double FN, out double Vrdmin)
        {
            double sigmac_ = FN / _ai();
            // The axial stress is capped at 0.2 * fcd.
            if (sigmac_ > 0.2 * fcd) sigmac_ = 0.2 * fcd;
            // For _d() = 470, sqrt(200/470) ≈ 0.652, so k ≈ 1.652; k never exceeds 2.
            double k = 1 + Math.Pow(200 / _d(), 0.5);
            if (k > 2) k = 2;
            double vmin = 0.035 * Math.Pow(k, 1.5) * Math.Pow(fck, 0.5);
            Vrdmin = (vmin + 0.15 * sigmac_) * _bw() * _d();
            // rotsezz is capped at 0.02.
            double rotsezz = Aft * 100 / (_bw() * _d());
            if (rotsezz > 0.02) rotsezz = 0.02;
            double Vrd1 = (0.18 * k * Math.Pow(100 * rotsezz * fck, 1.0 / 3) / _gammac() + 0.15 * sigmac_) * _bw() * _d();
            double vrd = Vrd1;
            // The result is the larger of Vrd1 and Vrdmin, and Vrdmin is also returned through the
            // out parameter.
            if (vrd < Vrdmin) vrd = Vrdmin;
            return vrd;
        }
        public virtual double calcTlim(double FN, double AfSt, double passoSt, out double Vrsd, out double Vrcd)
        {
            double alfa = 90;
            double alfaRad = alfa / 180.0 * Math.PI;
            double teta1 = 45;
            double teta1Rad = teta1 / 180.0 * Math.PI;
            double cotteta = 1 / Math.Tan(teta1Rad);
            double cottetaAl = 1 / Math.Tan(alfaRad);
            double sinalfa = Math.Sin(alfaRad);
            // With alfa = 90 and teta1 = 45, cotteta = 1, cottetaAl ≈ 0 and sinalfa = 1, so costAl
            // ≈ 1 and ctt2 ≈ 0.5.
            double costAl = (cotteta + cottetaAl) * sinalfa;
            double ctt2 = (cotteta + cottetaAl) / (1 + Math.Pow(cotteta, 2));
            Vrsd = 0.9 * _d() * (AfSt * 100) / (passoSt * 10) * fyd * costAl;
            double sigmac_ = FN / _ai();
            if (sigmac_ > 0.2 * fcd) sigmac_ = 0.2 * fcd;
            double ksigmac = 1;
            // For positive axial stress, ksigmac = 1 + sigmac_/fcd, so 0.1 * fcd gives 1.1.
            // Otherwise it stays at 1.
            if (sigmac_ > 0 && sigmac_ < 0.25 * fcd)
                ksigmac = 1 + sigmac_ / fcd;
            else if (sigmac_ > 0.25 * fcd && sigmac_ < 0.5 * fcd)
                ksigmac = 1.25;
            else if (sigmac_ > 0.5 * fcd && sigmac_ < fcd)
                ksigmac = 2.5 * (1 - sigmac_ / fcd);
            double v = 0.5 * fcd;
            Vrcd = 0.9 * _d() * _bw() * ksigmac * v * ctt2;

            // The capacity is the smaller of the two out values.
            double Vt = Math.Min(Vrsd, Vrcd);
            return Vt;
        }

        public virtual void SLU(double N, double Mx, double My)
        {
        }

        public virtual double getVar(string name)
        {
            return 0;
        }
        public double getFlsAfmin(double M, double Afmax)
        {
            // Steps Aft up from 0.1 in increments of 0.1, calling SLU(0, 0, M) each time. It
            // returns the first Aft for which Ks[0] reaches 1. The repeated additions of 0.1 do
            // not land exactly on multiples of 0.1. Aft keeps its last value afterwards. When no
            // step passes, Aft stays above Afmax while Afmax is returned.
            Aft = 0.1;
            for (; Aft <= Afmax; Aft += 0.1)
            {
                SLU(0, 0, M);
                if (Ks[0] >= 1) return Aft;
            }
            return Afmax;
        }
    }
}
