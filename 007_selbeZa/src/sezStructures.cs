/*
 * Models structural cross-sections and the quantities computed from them. A plain section holds a
 * name and a polygon. A rectangle, a shape delegated to a Profilato object and a
 * reinforced-concrete base class refine it, each overriding the zero-valued virtual area, modulus
 * and inertia getters. The concrete class keeps most of its material constants, loads and results
 * in static fields, so every instance shares one analysis state. Its helpers combine virtual
 * geometry (GetJx, GetSx, GetHTot and so on) that subclasses supply with bisection solvers, stress
 * formulas and shear resistances. ferroCA models one bar as a point plus a diameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    //-x-x-x-x-x-x-x-x-x-x-x-x-x-x-x
    //dati generici sezione
    //-x-x-x-x-x-x-x-x-x-x-x-x-x-x-x
    public class ferroCA : point2D
    {
        /// <summary>
        /// Diameter of the bar; it is replaced by the constructor argument, so 16 only holds until
        /// then.
        /// </summary>
        public double d = 16;
        public ferroCA(double x, double y, double d)
        {
            this.x = x;
            this.y = y;
            this.d = d;
        }
        /// <summary>
        /// Circle area from the diameter: with d = 16 this gives π·256/4 ≈ 201.06.
        /// </summary>
        public double getAf() //Af in [cm2]
        {
            return (Math.PI * d * d) / 4;
        }
        /// <summary>
        /// Inverse of getAf: an area of 201.06 gives back a diameter of about 16.
        /// </summary>
        public static double getDeq(double Af)//restituisce il diametro [mm], dato Af [cm2]
        {
            return Math.Sqrt(4 * Af / Math.PI);
        }
        
        public static double psFe = 7850;
        /// <summary>
        /// Weight of a bar: d is divided by 1000 before the circle area is taken, then the area is
        /// multiplied by L and psFe; d = 16, L = 2 gives 2.0106e-4 · 2 · 7850 ≈ 3.157.
        /// </summary>
        public static double getPeso(int d, double L)
        {
            return Math.PI * Math.Pow((((double)d) / 1000), 2) / 4 * L * psFe;
        }
        /// <summary>
        /// Total area of n bars of the same diameter, n times the single-bar circle area.
        /// </summary>
        public static double getAf(int n, double d)
        {
            return (n * Math.PI * d * d) / 4;
        }
    }
    /// <summary>
    /// Base section whose area, moduli and inertias all return 0 unless a subclass overrides them.
    /// </summary>
    public class sezStruct
    {
        public string Nome;
        public Polygon Vertici;
        /// <summary>
        /// Static and shared by all sections; it stays null until a caller assigns a list.
        /// </summary>
        public static List<string> log;
        public sezStruct(string Nome)
        {
            this.Nome = Nome;
            Vertici = new Polygon();
        }
        public sezStruct(sezStruct sez)
        {
            this.Nome = sez.Nome;
            Vertici = new Polygon(sez.Vertici.vertici);
        }
        public virtual double getA()
        {
            return 0;
        }
        public virtual double getWy()
        {
            return 0;
        }
        public virtual double getWz()
        {
            return 0;
        }
        public virtual double getIy()
        {
            return 0;
        }
        public virtual double getIz()
        {
            return 0;
        }
        public static void AddLog(string msg)
        {
            // Messages are dropped silently while log is null.
            if (!Object.Equals(sezStruct.log, null))
            {
                sezStruct.log.Add(msg);
            }
        }
        public void addVertice(double x, double y)
        {
            Vertici.vertici.Add(new point3D(x, y, 0));
        }
    }
    public class sezStructRett : sezStruct
    {
        public double B;
        public double H;
        public sezStructRett(string Nome, double B, double H) : base(Nome)
        {
            this.B = B;
            this.H = H;
            // The four corners are appended to whatever the base constructor left in Vertici.
            makeVertex();
        }
        public sezStructRett(sezStructRett sez) : base(sez)
        {
            this.B = sez.B;
            this.H = sez.H;
            makeVertex();
        }
        /// <summary>
        /// Corners run counter-clockwise from the origin: (0,0), (B,0), (B,H), (0,H).
        /// </summary>
        public void makeVertex()
        {
            Vertici.vertici.Add(new point3D(0, 0, 0));
            Vertici.vertici.Add(new point3D(B, 0, 0));
            Vertici.vertici.Add(new point3D(B, H, 0));
            Vertici.vertici.Add(new point3D(0, H, 0));
        }
        public override double getA()
        {
            return B * H;
        }
        /// <summary>
        /// Elastic modulus about y is B·H²/6; for B = 30, H = 50 this is 12500.
        /// </summary>
        public override double getWy()
        {
            return B * Math.Pow(H, 2) / 6;
        }
        public override double getWz()
        {
            return H * Math.Pow(B, 2) / 6;
        }
        /// <summary>
        /// Second moment about y is B·H³/12; the z versions swap B and H.
        /// </summary>
        public override double getIy()
        {
            return B * Math.Pow(H, 3) / 12;
        }
        public override double getIz()
        {
            return H * Math.Pow(B, 3) / 12;
        }
        //My in [kNm]
        public double getSigmaMax(double My)
        {
            // My is scaled by 1e6 and Wy by 1000 before dividing. For B = 30, H = 50 and My = 100:
            // 1e8 / 1.25e7 = 8.
            double sigma1 = My * 1000 * 1000;//Nmm;
            double sigma2 = getWy() * 1000;//mm3;
            return sigma1 / sigma2;
        }
        //T in [kN]
        public double getTauMax(double T, double Kcr)
        {
            // Kcr scales the area B·H, which is then multiplied by 100; the peak shear is 1.5
            // times the mean. For B = 30, H = 50, Kcr = 1 and T = 100: 3e5 / 3e5 = 1.
            double sigma2 = B * Kcr * H * 100;//mm2;
            double sigma1 = T * 1000;//N;
            return 3.0 * sigma1 / (2 * sigma2);
        }
    }
    /// <summary>
    /// Rolled-profile section; every geometric getter forwards to the held Profilato.
    /// </summary>
    public class sezStructProfilato : sezStruct
    {
        public Profilato profilato;
        public sezStructProfilato(string Nome, Profilato profilato) : base(Nome)
        {
            this.profilato = profilato;
        }
        public sezStructProfilato(sezStructProfilato sez) : base(sez)
        {
        }
        public override double getA()
        {
            return profilato.getArea();
        }
        public override double getWy()
        {
            return profilato.getWy();
        }
        public override double getWz()
        {
            return profilato.getWz();
        }
        public override double getIy()
        {
            return profilato.getIy();
        }
        public override double getIz()
        {
            return profilato.getIz();
        }
        public double getSigmaMax(double My)
        {
            double sigma1 = My * 1000 * 1000;//Nmm;
            double sigma2 = getWy() * 1000;//mm3;
            return sigma1 / sigma2;
        }
        /// <summary>
        /// Same 1.5 factor as the rectangle, applied to the whole profile area times 100.
        /// </summary>
        public double getTauMax(double T)
        {
            double sigma2 = getA() * 100;//mm2;
            double sigma1 = T * 1000;//N;
            return 3.0 * sigma1 / (2 * sigma2);
        }
    }
    /// <summary>
    /// Reinforced-concrete section. Subclasses supply the geometry through the virtual getters.
    /// Material constants, loads, stress limits, fck..fyd and dominio are static, so they are
    /// shared by every instance. Bars, steel areas and the Mu/Nu/Ks/xcl result arrays belong to
    /// each instance.
    /// </summary>
    public class sezStructCA : sezStruct
    {
        //parametri generali
        public static double Ea = 2100000;
        public static double Ra_star = 3826;
        public static double Rb_primo = 110;
        public static double sluKs = 1.5;
        public double sigmaa_primo;
        public double sigmaa;
        public double sigmab_primo;
        /// <summary>
        /// These stress limits are static; GetMResC and GetMResF read sigmacmax and sigmaftmax.
        /// </summary>
        public static double sigmaf;
        public static double sigmaftmax;
        public static double sigmafcmax;
        public static csiParameter.ParametersList Cls;
        public static csiParameter.ParametersList Acciaio;
        //
        public static double coeff_n = 15;
        public static double coeff_n1 = 0.5;
        public static double copriferro = 3;
        public static double copriferro2 = 3;
        public static double interferro = 5;
        //
        public double csi;
        public double csi_lim;
        public static double sigmac;
        public static double sigmacmin;
        public static double sigmacmax;
        //
        public static double Mx;
        public static double My;
        public static double Tx;
        public static double Ty;
        public static double SN;
        public static double sa1;
        public static double sa2;

        public static double sc;
        public static double xc;

        public static double Mn;
        public static double ex;
        public static double ey;
        public static double scartoEq;
        //
        public static double fck = 0;
        public static double fcd = 0;
        public static double fctm = 0;
        public static double fyk = 0;
        public static double fyd = 0;
        //
        public static int[] dominio = new int[3];
        //ferri
        public List<ferroCA> Ferri;
        public Polygon VerticiR;
        public double Aft;
        public double Afc;
        public double Afs;
        public double epsa_primo;
        public double epsa;
        public double epsb_primo;
        public double Xgo;
        public double Ygo;

        /// <summary>
        /// Three slots each; CalcKsMin and getFlsAfmin read Ks, and SLU overrides are expected to
        /// fill them.
        /// </summary>
        public double[] Mu = new double[3];
        public double[] Nu = new double[3];
        public double[] Ks = new double[3];
        public double[] xcl = new double[3];
        public int ver_coeffmin;

        public sezStructCA(string Nome) : base(Nome)
        {
            Ferri = new List<ferroCA>();
        }
        public sezStructCA(sezStructCA sez) : base(sez.Nome)
        {
            // ToList makes a new list holding the same ferroCA objects, so the copy and the source
            // share their bars.
            Ferri = sez.Ferri.ToList();
        }
        /// <summary>
        /// Stores both material lists and resets Ea, Ra_star, Rb_primo, sluKs, coeff_n and coeff_n1
        /// to their initial values, undoing any earlier change to them.
        /// </summary>
        public static void AssegnaMateriali(csiParameter.ParametersList Cls, csiParameter.ParametersList Acciaio)
        {
            sezStructCA.Cls = Cls;
            sezStructCA.Acciaio = Acciaio;

            Ea = 2100000;
            Ra_star = 3826;
            Rb_primo = 110;
            sluKs = 1.5;
            coeff_n = 15;
            coeff_n1 = 0.5;
        }
        /// <summary>
        /// Picks the index of the smallest non-zero Ks. Zeros are skipped and ties keep the first
        /// index, so Ks = {0, 1.8, 1.2} gives 2. If all three are zero, ver_coeffmin keeps its old
        /// value.
        /// </summary>
        public void CalcKsMin()
        {
            double Ksmin = 1000000000;
            for (int i = 0; i <= 2; i++)
            {
                if (Ks[i] != 0)
                {
                    if (Ks[i] < Ksmin)
                    {
                        ver_coeffmin = i;
                        Ksmin = Ks[i];
                    }
                }
            }
        }
        public void addFerro(double x, double y, int d)
        {
            Ferri.Add(new ferroCA(x, y, d));
        }

        public virtual void setAfCompressa(double Af) { }
        public virtual void setAfTesa(double Af) { }
        public virtual double GetHTot() { return 0; }
        /// <summary>
        /// Total height minus the static copriferro; GetDominio, GetZ and the shear helpers all
        /// build on this depth.
        /// </summary>
        public virtual double Geth()
        {
            return GetHTot() - copriferro;
        }
        public virtual double GetBmin() { return 0; }
        public virtual void SetBmin(double value) { }
        public virtual double GetB() { return 0; }
        /// <summary>
        /// d is 1-based (1..3) into the static dominio array, and any other value throws. Codes
        /// -1..6 map to labels "1" through "6b", and -2 or unknown codes give "ERR".
        /// </summary>
        public string GetStrDominio(int d)
        {
            switch (dominio[d - 1])
            {
                case -2:
                    return "ERR";
                case -1:
                    return "1";
                case 0:
                    return "2a";
                case 1:
                    return "2b";
                case 2:
                    return "3";
                case 3:
                    return "4";
                case 4:
                    return "5";
                case 5:
                    return "6a";
                case 6:
                    return "6b";
                default:
                    return "ERR";
            }
        }
        public double getCsilim()
        {
            // Ratio 0.0035·Ea / (Ra_star + 0.0035·Ea); with the defaults, 7350 / 11176 ≈ 0.6577.
            return (0.0035 * Ea) / (Ra_star + 0.0035 * Ea);
        }
        /// <summary>
        /// Classifies the depth x by csi = x/Geth() against 0.1667, 0.2593, csi_lim, 1 and Htot/h,
        /// returning codes -1..5. It also overwrites the csi_lim field. With Htot = 50 and
        /// copriferro = 3 (h = 47): x = 10 gives 0.213 → 1; x = 40 gives 0.851 → 3; x = 49 gives
        /// 1.043 ≤ 1.064 → 4.
        /// </summary>
        public int getDominio(double x)
        {
            int d = -1;
            double h = this.Geth();
            double Htot = GetHTot();
            double csi = x / h;
            csi_lim = (0.0035 * Ea) / (Ra_star + 0.0035 * Ea);
            if (csi < 0) { d = -1; }
            else if (csi >= 0 & csi <= 0.1667) { d = 0; }
            else if (csi > 0.1667 && csi <= 0.2593) { d = 1; }
            else if (csi > 0.2593 && csi <= csi_lim) { d = 2; }
            else if (csi > csi_lim && csi <= 1) { d = 3; }
            else if (csi > 1 && csi <= Htot / h) { d = 4; }
            else if (csi > Htot / h) { d = 5; }
            return d;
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
        /// Bisection on the virtual fSLU for check index ver. If both ends have the same sign it
        /// returns false with x = 0. Otherwise it always returns true, with x holding the midpoint
        /// reached.
        /// </summary>
        public bool BisezioneSLU(int ver, double xl, double xu, out double x)
        {
            x = 0;
            double fxl = fSLU(ver, xl);
            double fxu = fSLU(ver, xu);
            // A product exactly 0 (a root at an end) passes this test and goes on to bisect.
            if (fxl * fxu > 0)
            {
                return false;
            }
            double Xold = (xl + xu) / 2;
            double Xnew;
            double fXmed;
            double product;
            double relative;
            for (int i = 0; i <= 1000; i++)
            {
                // Stops when |f| < 1e-8, when the percent change of the midpoint drops below 1e-8,
                // or after 1001 passes.
                fXmed = fSLU(ver, Xold);
                if (Math.Abs(fXmed) < 0.00000001)
                {
                    Xnew = Xold;
                    break;
                }
                else
                {
                    // fxl is never recomputed. Its sign stays valid because xl only moves to
                    // points where f has that same sign.
                    product = fxl * fXmed;
                    if (product == 0)
                    {
                        break;
                    }
                    else if (product < 0)
                    {
                        xu = Xold;
                    }
                    else if (product > 0)
                    {
                        xl = Xold;
                    }
                    Xnew = (xl + xu) / 2;
                    if (Xnew != 0)
                    {
                        relative = Math.Abs((Xnew - Xold) / Xnew) * 100;
                    }
                    else
                    {
                        // Adding 0.001 avoids dividing by zero when the new midpoint is exactly 0.
                        relative = Math.Abs((Xnew - Xold) / (Xnew + 0.001)) * 100;
                    }
                    if (relative < 0.00000001)
                    {
                        break;
                    }
                    Xold = Xnew;
                }
            }
            // On the convergence break this is the midpoint before the last halving, not Xnew.
            x = Xold;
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
        /// <summary>
        /// Distance term for the neutral-axis equation: the eccentricity M/N, minus half of
        /// Geth()+copriferro, plus x.
        /// </summary>
        private double GetZ(double M, double N, double x)
        {
            double Htot = this.Geth();
            return M / N - (Htot + copriferro) / 2 + x;
        }

        /// <summary>
        /// Finds the depth x where Jx(x) − Sx(x)·z(x) = 0. It checks for a sign change between 0
        /// and Geth()+copriferro, then bisects between 2% and 98% of that span for up to 201
        /// passes. If there is no sign change it returns 10000, which marks that the check failed.
        /// </summary>
        public double GetPFlsRXc(double M, double N)
        {
            double Htot = this.Geth();
            double x1 = 0;
            double x2 = (Htot + copriferro);
            double y1 = GetJx(x1) - GetSx(x1) * GetZ(M, N, x1);
            double y2 = GetJx(x2) - GetSx(x2) * GetZ(M, N, x2);
            if (y1 * y2 < 0)
            {
                double xA;
                double xB;
                double xC;
                double y;
                double eps = Math.Pow(10, -6);
                xA = 0.02 * (Htot + copriferro);//fmin
                xB = 0.98 * (Htot + copriferro);//fmax
                xC = (xA + xB) / 2;
                for (int i = 0; i <= 200; i++)
                {
                    // The sign is taken against the current lower end, recomputed on every pass.
                    y = (GetJx(xA) - GetSx(xA) * GetZ(M, N, xA)) * (GetJx(xC) - GetSx(xC) * GetZ(M, N, xC));
                    if (y == 0)
                    {
                        break;
                    }
                    else if (y < 0)
                    {
                        xB = xC;
                    }
                    else if (y > 0)
                    {
                        xA = xC;
                    }
                    double xD = (xA + xB) / 2;
                    if (xD == 0 || Math.Abs((xD - xC) / xD) * 100 < eps)
                    {
                        break;
                    }
                    xC = xD;
                }
                return (xA + xB) / 2;
            }
            return 10000;
        }
        /// <summary>
        /// Concrete stress at depth x. When the neutral-axis function changes sign, the stress is
        /// linear and zero at xc: N/Sx(xc)·(xc−x). Otherwise, for N &gt; 0, the whole section is
        /// used about its centroid GetSsup()/GetAi(); N ≤ 0 then gives 0.
        /// </summary>
        public double GetPFlsRSigmaC(double M, double N, double xc, double x)
        {
            double Htot = this.Geth();
            double x1 = 0;
            double x2 = (Htot + copriferro);
            double y1 = GetJx(x1) - GetSx(x1) * GetZ(M, N, x1);
            double y2 = GetJx(x2) - GetSx(x2) * GetZ(M, N, x2);
            if (y1 * y2 < 0)
            {
                return N / GetSx(xc) * (xc - x);
            }
            else
            {
                if (N > 0)
                {
                    double ySgo = GetSsup();
                    double Ai = GetAi();
                    double ygcca = ySgo / Ai;
                    double Jx = GetJy(ygcca);
                    return N / Ai + M / Jx * Math.Abs(ygcca - x);
                }
            }
            return 0;
        }
        /// <summary>
        /// Steel stress at depth x, scaled by coeff_n. In the first branch the bracket simplifies
        /// to x−xc, with Htot = Geth().
        /// </summary>
        public double GetPFlsRSigmaF(double M, double N, double xc, double x)
        {
            double Htot = this.Geth();
            double x1 = 0;
            double x2 = (Htot + copriferro);
            double y1 = GetJx(x1) - GetSx(x1) * GetZ(M, N, x1);
            double y2 = GetJx(x2) - GetSx(x2) * GetZ(M, N, x2);
            double sigmaa;
            double sigmab;
            double Sx;
            if (y1 * y2 < 0)
            {
                return coeff_n * N / GetSx(xc) * (Htot - xc + (x - Htot));
            }
            else
            {
                if (N > 0)
                {
                    // sigmaa and sigmab are reused here to hold the area and the centroid depth.
                    sigmaa = GetAi();
                    sigmab = GetSsup() / sigmaa;
                    Sx = GetJy(sigmab);
                    // Moves the moment to the section centroid before applying N/A +
                    // M/J·(centroid−x); the copriferro2 terms cancel.
                    M += N * (sigmab - (Htot + copriferro) / 2);
                    return -coeff_n * (N / sigmaa + M / Sx * (sigmab - copriferro2 + copriferro2 - x));
                }
                else
                {
                    // With N ≤ 0 only steel is used. sigmaa comes from moment balance over the
                    // lever arm Htot−copriferro2, and sigmab from axial balance −N = Aft·sigmaa +
                    // Afc·sigmab; sigmab is 0 when there is no Afc.
                    sigmaa = (-N) * ((Htot + copriferro) / 2 - copriferro2 - M / N) / (Aft * (Htot - copriferro2));
                    if (Afc > 0)
                    {
                        sigmab = (-N - Aft * sigmaa) / Afc;
                    }
                    else
                    {
                        sigmab = 0;
                    }
                    // Linear between the two bar levels: x = copriferro2 gives sigmab, x = Htot
                    // gives sigmaa.
                    return sigmab + (sigmaa - sigmab) / (Htot - copriferro2) * (x - copriferro2);
                }
            }
        }
        public virtual double getAfTot()
        {
            return Aft + Afc;
        }
        /// <summary>
        /// Uniform axial stress over GetAreaTot().
        /// </summary>
        public double GetNSigmaC(double N)
        {
            double Atot = GetAreaTot();
            return N / Atot;
        }
        /// <summary>
        /// Uniform axial stress over the steel area times coeff_n; Aft = 10, Afc = 5 and n = 15
        /// give 225.
        /// </summary>
        public double GetNSigmaF(double N)
        {
            double Afsc = this.getAfTot() * coeff_n;
            return N / Afsc;
        }

        /// <summary>
        /// Pure bending: the extreme-fibre stress is M/J·Xc, with J at the neutral axis from
        /// GetFlsRXc; it returns 0 when J is zero. The two steel versions below scale by coeff_n,
        /// using h−Xc and Xc−copriferro2.
        /// </summary>
        public double GetFlsRSigmaC(double M)
        {
            double Xc = GetFlsRXc();
            double Jx = GetJx(Xc);
            double sigmac = 0;
            if (Jx != 0)
            {
                sigmac = M / Jx * Xc;
            }
            return sigmac;
        }
        public double GetFlsRSigmaFt(double M)
        {
            double Xc = GetFlsRXc();
            double Jx = GetJx(Xc);
            double sigmaf = 0;
            if (Jx != 0)
            {
                sigmaf = coeff_n * M / Jx * (this.Geth() - Xc);
            }
            return sigmaf;
        }
        public double GetFlsRSigmaFc(double M)
        {
            double Xc = GetFlsRXc();
            double Jx = GetJx(Xc);
            double sigmaf = 0;
            if (Jx != 0)
            {
                sigmaf = coeff_n * M / Jx * (Xc - copriferro2);
            }
            return sigmaf;
        }
        /// <summary>
        /// Inverts the concrete stress formula with sigmacmax. J is taken at the static xc, so the
        /// result depends on what was last stored there, while the divisor recomputes GetFlsRXc().
        /// </summary>
        public double GetMResC()
        {
            return sigmacmax * GetJx(xc) / GetFlsRXc();
        }
        /// <summary>
        /// Same inversion for tensile steel: M = sigmaftmax·J / (coeff_n·(h − Xc)).
        /// </summary>
        public double GetMResF()
        {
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

        //geometria
        public double _gammaa()
        {
            // Ratio of characteristic to design strength; while the static fyd or fcd is still 0
            // the double division gives infinity or NaN.
            return fyk / fyd;
        }
        public double _gammac()
        {
            return fck / fcd;
        }
        /// <summary>
        /// Geth() and GetBmin() are scaled by 10 and GetAreaTot() by 1/100 before the shear
        /// formulas use them.
        /// </summary>
        public double _d()
        {
            return (Geth() * 10);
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
        /// <summary>
        /// Shear resistance without stirrups. The axial stress FN/_ai() is capped at 0.2·fcd, and
        /// ksi = 1 + √(200/d) is capped at 2; d = 470 gives ksi ≈ 1.652. Vrdmin is the lower bound
        /// from the 0.035 formula. The second formula uses rho = Aft·100/(bw·d) capped at 0.02, and
        /// its result is raised to Vrdmin if lower.
        /// </summary>
        public virtual double calcTlim(double FN, out double Vrdmin)
        {
            double sigmacp;
            double Asl;
            double ksi;
            double rho;
            double Vrd1;

            sigmacp = FN / _ai();
            if (sigmacp > 0.2 * fcd)
            {
                sigmacp = 0.2 * fcd;
            }
            ksi = 1 + Math.Pow((200 / _d()), 0.5);
            if (ksi > 2)
            {
                ksi = 2;
            }

            Vrd1 = (0.035 * Math.Pow(ksi, 1.5) * Math.Pow(fck, 0.5) + 0.15 * sigmacp) * _bw() * _d();
            Vrdmin = Vrd1;

            Asl = this.Aft * 100;
            rho = Asl / (_bw() * _d());
            if (rho > 0.02)
            {
                rho = 0.02;
            } 
            Vrd1 = (0.18 * ksi * Math.Pow(100 * rho * fck, 0.3333333333333333) / _gammac() + 0.15 * sigmacp) * _bw() * _d();
            if (Vrd1 < Vrdmin)
            {
                Vrd1 = Vrdmin;
            }

            return Vrd1;
        }
        /// <summary>
        /// Stirrup shear resistance with a = 90° and theta = 45°. The double cotangent of π/2 is
        /// about 6e-17, so K1 ≈ 1 and K2 ≈ 0.5. The result is the smaller of the steel-side Vrsd
        /// and the concrete-side Vrcd; both are also returned.
        /// </summary>
        public virtual double calcTlim(double FN, double AfSt, double passoSt, out double Vrsd, out double Vrcd)
        {
            double a = 90 * Math.PI / 180;//staffe verticali tra 45 e 90 gradi
            double theta = 45 * Math.PI / 180;
            double ctga = 1 / Math.Tan(a);
            double ctgtheta = 1 / Math.Tan(theta);
            double SIN = Math.Sin(a);
            double K1 = (ctga + ctgtheta) * SIN;
            double K2 = (ctga + ctgtheta) / (1 + Math.Pow(ctgtheta, 2));

            Vrsd = 0.9 * this._d() * (AfSt * 100) / (passoSt * 10) * fyd * K1;

            double sigmacp = FN / _ai();
            if (sigmacp > 0.2 * fcd)
            {
                sigmacp = 0.2 * fcd;
            }
            double alpha_c = 1;
            // alpha_c changes only inside the open ranges tested; any other value keeps 1.
            if (sigmacp > 0 && sigmacp < 0.25 * fcd)
            {
                alpha_c = 1 + sigmacp / fcd;
            }
            else if (sigmacp > 0.25 * fcd && sigmacp < 0.5 * fcd)
            {
                alpha_c = 1.25;
            }
            else if (sigmacp > 0.5 * fcd && sigmacp < fcd)
            {
                alpha_c = 2.5 * (1 - sigmacp / fcd);
            }
            double searchfc = 0.5 * fcd;
            // With alpha_c = 1 and K2 = 0.5, Vrcd = 0.9·d·bw·0.25·fcd.
            Vrcd = 0.9 * _d() * _bw() * alpha_c * searchfc * K2;
            return Math.Min(Vrsd, Vrcd);
        }

        public virtual void SLU(double N, double Mx, double My)
        {

        }
        public virtual double getVar(string name)
        {
            return 0;
        }
        /// <summary>
        /// Raises Aft in steps of 0.1, rerunning the virtual SLU(0, 0, M) each time until Ks[0] ≥
        /// 1, and returns the first passing Aft. If none passes it returns Afmax. Either way Aft is
        /// left at its last value, above Afmax in the failing case.
        /// </summary>
        public double getFlsAfmin(double M, double Afmax)
        {
            double Afinc = 0.1;
            Aft = Afinc;
            while (Aft <= Afmax)
            {
                SLU(0, 0, M);
                if (Ks[0] >= 1)
                {
                    return Aft;
                }
                Aft += Afinc;
            }
            return Afmax;
        }
    }
}
