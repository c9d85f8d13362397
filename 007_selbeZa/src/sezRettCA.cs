/*
 * Models a rectangular reinforced section with Larg along x and Alt along y, a tensile steel area
 * Aft and a compressed steel area Afc, and supplies the geometry and stress formulas its base
 * class sezStructCA calls through overrides. SLU writes the loads into static fields of
 * sezStructCA, uses BisezioneSLU to find a depth x for each of up to three checks, and then calls
 * fSLU again at that x. fSLU chains getSigmaSLU, fNu and fMu and stores Nu, Mu and dominio.
 * Capacity-to-load ratios go into Ks, and the stresses from the last evaluated x are copied to the
 * static stress fields. TA, the GetSx/GetJx family, getXct, getIct and calcWk give elastic and
 * cracked properties and a crack width.
 */
using System;

namespace selbeZa
{
    public class sezRettCA : sezStructCA
    {
        public double Larg;
        public double Alt;
        /// <summary>
        /// Builds the outline counterclockwise from the origin, so the base must have created
        /// Vertici.vertici before this body runs.
        /// </summary>
        public sezRettCA(string Nome, double Larg, double Alt) :
            base(Nome)
        {
            this.Larg = Larg;
            this.Alt = Alt;

            Vertici.vertici.Add(new point3D(0, 0, 0));
            Vertici.vertici.Add(new point3D(Larg, 0, 0));
            Vertici.vertici.Add(new point3D(Larg, Alt, 0));
            Vertici.vertici.Add(new point3D(0, Alt, 0));
        }

        /// <summary>
        /// Copies the dimensions and both steel areas; the bars already in Ferri are left to the
        /// base copy constructor.
        /// </summary>
        public sezRettCA(sezRettCA sez) :
            base(sez)
        {
            Larg = sez.Larg;
            Alt = sez.Alt;
            Afc = sez.Afc;
            Aft = sez.Aft;
        }

        /// <summary>
        /// Stores the compressed area and appends one bar at mid-width, copriferro2 below the top
        /// edge, with its diameter from getDeq. Each call appends a further bar.
        /// </summary>
        public override void setAfCompressa(double Af)
        {
            Afc = Af;
            Ferri.Add(new ferroCA(Larg / 2, Alt - sezStructCA.copriferro2, ferroCA.getDeq(Af)));
        }

        /// <summary>
        /// Same as setAfCompressa for the tensile area, placing the bar copriferro above the bottom
        /// edge.
        /// </summary>
        public override void setAfTesa(double Af)
        {
            Aft = Af;
            Ferri.Add(new ferroCA(Larg / 2, sezStructCA.copriferro, ferroCA.getDeq(Af)));
        }

        public override double GetHTot()
        {
            return Alt;
        }

        public override double GetBmin()
        {
            return Larg;
        }

        public override double GetAreaTot()
        {
            return Alt * Larg;
        }

        public override double GetB()
        {
            return Larg;
        }

        /// <summary>
        /// Ideal area: concrete of width Larg over depth Geth()+copriferro, plus both steel areas
        /// weighted by coeff_n.
        /// </summary>
        public override double GetAi()
        {
            double H = Geth();
            double B = Larg;
            double H1 = Alt;
            double n = sezStructCA.coeff_n;
            double Ai = B * (H + sezStructCA.copriferro) + n * (Aft + Afc);
            return Ai;
        }

        /// <summary>
        /// Evaluates check ver (1, 2 or 3) at depth x and returns its residual for the root search.
        /// Nu, Mu and dominio at index ver-1, and the sigma fields, are overwritten on every call.
        /// Check 1 zeroes Nu-SN, check 2 zeroes Mu-My, and check 3 keeps Mu/Nu equal to My/SN. For
        /// example, with SN=100 and My=50 the target is Mu=0.5·Nu. Any other ver returns 0.
        /// </summary>
        public override double fSLU(int ver, double x)
        {
            getSigmaSLU(x, out sigmaa, out sigmaa_primo, out sigmab_primo);

            Nu[ver - 1] = fNu(x, sigmaa, sigmaa_primo, sigmab_primo);
            Mu[ver - 1] = fMu(x, sigmaa, sigmaa_primo, sigmab_primo);

            dominio[ver - 1] = getDominio(x);

            if (ver == 1)
                return Nu[ver - 1] - SN;
            else if (ver == 2)
                return Mu[ver - 1] - My;
            else if (ver == 3)
                return Mu[ver - 1] - My / SN * Nu[ver - 1];
            return 0;
        }

        public void getSigmaSLU(double x, out double sigma_a1, out double sigma_a2, out double sigmab_primo)
        {
            double H = Geth();
            double B = Larg;
            double H1 = Alt;
            double csi = x / H;

            // csi_lim is stored in a shared field. For example, Ea=200000 and Ra_star=400 give
            // 700/(400+700)≈0.636.
            csi_lim = 0.0035 * Ea / (Ra_star + 0.0035 * Ea);

            // Every stress starts at its design value; the branches below only lower the ones that
            // do not reach it.
            sigma_a1 = Ra_star;
            sigma_a2 = Ra_star;
            sigmab_primo = Rb_primo;

            // A negative x means the whole section is in tension. The compressed-side steel stress
            // grows with |x| until |x| exceeds xst, after which it stays at Ra_star.
            if (csi < 0) //Trazione
            {
                double xst = (Ra_star * H - 0.010 * Ea * copriferro2) / (0.010 * Ea - Ra_star);

                if (Math.Abs(x) <= xst)
                {
                    sigma_a2 = 0.010 * Ea * (Math.Abs(x) + copriferro2) / (Math.Abs(x) + H);
                }
                else
                {
                    sigma_a2 = Ra_star;
                }
            }
            else if (csi >= 0 && csi <= 0.1667)
            {
                // At x=0 this gives zero concrete stress, and it rises as x grows within this
                // range.
                sigmab_primo = 10 * Rb_primo / Math.Pow(H - x, 2) * (x * H - 3.5 * x * x);
                sigma_a2 = 0.010 * Ea * (x - copriferro2) / (H - x);
            }
            else if (csi > 0.1667 && csi <= 0.2593) //Leva 1%
            {
                sigma_a2 = 0.010 * Ea * (x - copriferro2) / (H - x);
            }
            else if (csi >= 0.2593 && csi <= csi_lim)
            {

            }
            else if (csi > csi_lim && csi <= 1)
            {
                sigma_a1 = 0.0035 * Ea * (H - x) / x;
            }
            else if (csi > 1 && csi <= H1 / H)
            {
                sigma_a1 = 0.0035 * Ea * (x - H) / x;
            }
            else if (csi > H1 / H)
            {
                sigma_a1 = 0.002 * Ea * (x - H) / (x - 3 * H1 / 7);
            }

            // Only upper bounds are applied. Values from the formulas that come out below zero are
            // kept as computed.
            if (sigma_a1 > Ra_star)
                sigma_a1 = Ra_star;
            if (sigma_a2 > Ra_star)
                sigma_a2 = Ra_star;
            if (sigmab_primo > Rb_primo)
                sigmab_primo = Rb_primo;
        }

        /// <summary>
        /// Axial resistance at depth x, with compression positive. The concrete resultant is
        /// 0.8·x·B, so B=30 and x=10 give 240. It drops to 0.625·x·B once x is no deeper than
        /// copriferro2. With a negative csi only the two steel areas count, both pulling. Beyond
        /// 1.25·H1/H the whole area B·H1 is taken at sigmab_primo.
        /// </summary>
        public override double fNu(double x, double sigma_a1, double sigma_a2, double sigmab_primo)
        {
            double B = Larg;
            double H = Geth();
            double H1 = Alt;
            double csi = x / H;
            double Nu;

            double Fc = 0.8 * x * B;
            double Ac1t, Ac1c;
            if (x <= sezStructCA.copriferro2)
                Fc = 0.625 * x * B;

            Ac1t = Aft;
            Ac1c = Afc;

            if (csi < 0)
            {
                Nu = -Ac1t * sigma_a1 - Ac1c * sigma_a2;
            }
            else if (csi <= 1)
            {
                Nu = Fc * sigmab_primo + Ac1c * sigma_a2 - Ac1t * sigma_a1;
            }
            else if (csi <= H1 / H)
            {
                Nu = Fc * sigmab_primo + Ac1c * sigma_a2 + Ac1t * sigma_a1;
            }
            else if (csi <= 1.25 * H1 / H)
            {
                Nu = Fc * sigmab_primo + Ac1c * sigma_a2 + Ac1t * sigma_a1;
            }
            else
            {
                Nu = B * H1 * sigmab_primo + Ac1c * sigma_a2 + Ac1t * sigma_a1;
            }
            return Nu;
        }

        /// <summary>
        /// Moment about mid-height H1/2, with the concrete resultant acting 0.4·x below the top. It
        /// uses the same csi bands as fNu, so both stay consistent for one x.
        /// </summary>
        public override double fMu(double x, double sigma_a1, double sigma_a2, double sigmab_primo)
        {
            double B = Larg;
            double H = Geth();
            double H1 = Alt;
            double Mu;
            double csi = x / H;
            double Fc = 0.8 * x * B;
            double Ac1t, Ac1c;
            Ac1t = Aft;
            Ac1c = Afc;

            if (csi < 0)
            {
                Mu = Ac1t * sigma_a1 * (H - H1 / 2) + Ac1c * sigma_a2 * (sezStructCA.copriferro2 - H1 / 2);
            }
            else if (csi <= 1)
            {
                Mu = Fc * sigmab_primo * (H1 / 2 - 0.4 * x) + Ac1c * sigma_a2 * (H1 / 2 - sezStructCA.copriferro2) + Ac1t * sigma_a1 * (H1 / 2 - sezStructCA.copriferro);
            }
            else if (csi <= H1 / H)
            {
                Mu = Fc * sigmab_primo * (H1 / 2 - 0.4 * x) + Ac1c * sigma_a2 * (H1 / 2 - sezStructCA.copriferro2) - Ac1t * sigma_a1 * (H1 / 2 - sezStructCA.copriferro);
            }
            else if (csi <= 1.25 * H1 / H)
            {
                Mu = 0.8 * B * sigmab_primo * (0.5 * x * H1 - 0.4 * x * x) + Ac1c * sigma_a2 * (H1 / 2 - sezStructCA.copriferro2) - Ac1t * sigma_a1 * (H1 / 2 - sezStructCA.copriferro);
            }
            else
            {
                // The concrete term is dropped here because a block stressed uniformly over the
                // full height has no moment about mid-height.
                Mu = Ac1c * sigma_a2 * (H1 / 2 - sezStructCA.copriferro2) - Ac1t * sigma_a1 * (H1 / 2 - sezStructCA.copriferro);
            }
            return Mu;
        }

        /// <summary>
        /// Cap on axial capacity: gross area at Rb_primo/1.25 plus both steel areas at Ra_star. SLU
        /// uses it to clip Nu when dominio is 4 or above.
        /// </summary>
        public double getNun()
        {
            double Nmax;
            double rd_cls = Rb_primo / 1.25;
            double Area_ferri_tesa = Aft;
            double Area_ferri_compressa = Afc;

            Nmax = Larg * Alt * rd_cls + (Area_ferri_tesa + Area_ferri_compressa) * Ra_star;

            return Nmax;
        }

        /// <summary>
        /// Returns one point of the Nu–My interaction curve for depth xco, always with zero Mx. Its
        /// stresses stay in locals, so the sigma fields are left as they were.
        /// </summary>
        public void getDomainPoint(double xco, out double pNu, out double pMx, out double pMy)
        {
            pMx = 0;
            double sa, sa1, sc;
            getSigmaSLU(xco, out sa, out sa1, out sc);
            pNu = fNu(xco, sa, sa1, sc);
            pMy = fMu(xco, sa, sa1, sc);
        }

        /// <summary>
        /// Runs the ultimate checks for loads N, Mx and My, where only My enters the moment checks.
        /// It first resets Ks, Nu, Mu and xcl so that a failed search leaves zeros.
        /// </summary>
        public override void SLU(double N, double Mx, double My)
        {
            double xmin, xmax, x;
            double Nmax = getNun();
            double A1t = Aft;
            double A1c = Afc;

            sezStructCA.SN = N;
            sezStructCA.Mx = Mx;
            sezStructCA.My = My;
            ver_coeffmin = 0;
            Ks[0] = Ks[1] = Ks[2] = 0;
            Nu[0] = Nu[1] = Nu[2] = 0;
            Mu[0] = Mu[1] = Mu[2] = 0;
            xcl[0] = 0;
            xcl[1] = 0;
            xcl[2] = 0;

            // With no moment the section is under pure axial load. xcl gets ±10000 by the sign of
            // N to mark an axis that is out of the section.
            if (Mx == 0 && My == 0)
            {
                Nu[0] = Larg * Alt * sezStructCA.Rb_primo + (A1c + A1t) * Ra_star;
                if (N > 0)
                {
                    xcl[0] = 10000;
                    sigmab_primo = Rb_primo;
                    sigmaa = Ra_star;
                    sigmaa_primo = Ra_star;
                }
                else
                {
                    xcl[0] = -10000;
                    sigmab_primo = 0;
                    sigmaa = Ra_star;
                    sigmaa_primo = Ra_star;
                }
                Ks[0] = Math.Abs(Nu[0] / N);
            }
            else
            {
                /*posizione asse neutro*/
                xmin = 0;
                // The search range runs from the top edge down to twice the height.
                xmax = Alt * 2;

                AddLog("{Rett: B=" + Larg.ToString() + " H=" + Alt.ToString());
                AddLog("Ra_star=" + Ra_star.ToString() + " Rb_primo=" + sezStructCA.Rb_primo.ToString() + " Ea=" + Ea.ToString());
                AddLog("Aft=" + Aft.ToString() + " Afc=" + Afc.ToString());
                AddLog("copr=" + copriferro.ToString() + " copr2=" + copriferro2.ToString());

                if (BisezioneSLU(1, xmin, xmax, out x))
                {
                    // Re-evaluates at the root so that Nu, Mu, dominio and the sigma fields hold
                    // the values for this x and not for the last trial of the search.
                    fSLU(1, x);
                    AddLog("x=" + x.ToString());
                    Ks[0] = Math.Abs(Mu[0] / My);
                    AddLog("Mu=" + Mu[0].ToString());
                    xcl[0] = x;
                }
                AddLog("}");
                // Checks 2 and 3 divide by N, so they run only under a nonzero axial load.
                if (N != 0)
                {
                    if (BisezioneSLU(2, xmin, xmax, out x))
                    {
                        fSLU(2, x);
                        if (dominio[1] >= 4 && Nu[1] > Nmax)
                            Nu[1] = Nmax;
                        Ks[1] = Math.Abs(Nu[1] / N);
                        xcl[1] = x;
                    }
                    if (BisezioneSLU(3, xmin, xmax, out x))
                    {
                        fSLU(3, x);
                        if (dominio[2] >= 4 && Nu[2] > Nmax)
                            Nu[2] = Nmax;
                        // Ks[2] compares vector lengths. Nu=300, Mu=150, N=100 and My=50 give
                        // √112500/√12500=3.
                        Ks[2] = Math.Abs(Math.Sqrt(Nu[2] * Nu[2] + Mu[2] * Mu[2]) / Math.Sqrt(N * N + My * My));
                        xcl[2] = x;
                    }
                }
            }

            // These copies come from whichever fSLU call ran last, so the order of the checks
            // above decides the reported stresses.
            sezStructCA.sigmacmax = sezStructCA.sigmac = sigmab_primo;
            sezStructCA.sigmaftmax = sezStructCA.sigmaf = sigmaa;
            sezStructCA.sigmafcmax = sigmaa_primo;
            CalcKsMin();
        }

        public void SLUProgetto(double N, double Mx, double My)
        {
            double Gx = Larg;
            double Gy = Alt;
            double hh = Geth();
            double xquad;
            double a = My * sezStructCA.sluKs;
            double a1 = 0;
            double a2 = 0, s1, s2;

            // With no axial load, exc=My/N would divide by zero, so bending is handled on its own.
            // The depth is fixed at 0.25931·hh and all stresses are at their design values.
            if (N == 0)
            {
                xquad = 0.25931 * hh;
                sigmaa_primo = Ra_star;
                sigmaa = Ra_star;
                sigmab_primo = Rb_primo;
                s1 = sigmaa_primo * (hh - 0.8 * xquad + sezStructCA.copriferro2);
                s2 = a - 0.8 * xquad * Gx * sigmab_primo * (hh - 0.32 * xquad);
                if (s2 > 0)
                {
                    a2 = s2 / s1;
                }
                else
                {
                    a2 = 0;
                }
                a1 = (0.8 * xquad * Gx * sigmab_primo + a2 * sigmaa_primo) / sigmaa;
                return;
            }

            double Nd = N;
            double kn = sezStructCA.sluKs;
            double s3, s4, s5, s6, Fc1;
            double exc = My / N;

            // The same fixed depth is used under axial load. s3 is the concrete moment about the
            // compressed steel, while s4 and s5 are the load moments with and without the factor
            // kn.
            xquad = 0.25931 * hh;
            Fc1 = 0.8 * xquad * Gx * Rb_primo;
            s3 = Fc1 * (hh - 0.4 * xquad);
            s4 = kn * Nd * (exc + Gy / 2 - copriferro);
            a1 = (0.8 * xquad * Gx * Rb_primo - kn * Nd) / Ra_star;
            if (s3 < s4)
                a2 = (s4 - s3) / (Ra_star * (hh - copriferro2));
            else
                a2 = 0;

            s5 = Nd * (exc + Gy / 2 - copriferro);
            if (s3 < s5)
                s6 = (s5 - s3) / (Ra_star * (hh - copriferro2));
            else
                s6 = 0;
            a = (kn * My - (Fc1 + s6 * Ra_star) * (Gy / 2 - 0.4 * xquad) - s6 * Ra_star * (0.4 * xquad - copriferro2)) / (Ra_star * (hh - Gy / 2));
            if (a > a1)
            {
                a1 = a;
                a2 = s6;
            }
        }

        /// <summary>
        /// Elastic stresses, stored in static fields. xc, sa1 and sa2 are zeroed first, so a load
        /// case not handled below leaves them at zero.
        /// </summary>
        public void TA(double N, double Mx, double My)
        {
            double xcc = 0;

            sezStructCA.xc = xcc;
            sezStructCA.sa2 = xcc;
            sezStructCA.sa1 = xcc;
            if (N == 0 && Mx == 0 && My != 0)
            {
                double b, d, Xc, J;
                double B = Larg;
                double H = Geth();
                // Returns early when there is no tensile steel, which also keeps Aft+Afc from
                // being zero in the divisions below.
                if (Aft < 0.000001)
                    return;

                b = sezStructCA.coeff_n * (Aft + Afc) / B;
                d = (Aft * H + Afc * sezStructCA.copriferro2) / (Aft + Afc);
                // Positive root of x²+2bx−2bd=0, where d is the area-weighted depth of the steel.
                // B=30, n=15 and Aft+Afc=10 give b=5; with d=40, Xc=5·(√17−1)≈15.6.
                Xc = b * (-1 + Math.Sqrt(1 + 2 * d / b));
                J = B * Xc * Xc * Xc / 3 + sezStructCA.coeff_n * Aft * (H - Xc) * (H - Xc) + sezStructCA.coeff_n * Afc * (Xc - sezStructCA.copriferro2) * (Xc - sezStructCA.copriferro2);
                sezStructCA.sc = My * Xc / J;
                sezStructCA.sa1 = sezStructCA.coeff_n * My * (H - Xc) / J;
                sezStructCA.sa2 = -sezStructCA.coeff_n * sezStructCA.sc * (Xc - copriferro2) / Xc;
                sezStructCA.xc = Xc;
            }
            else if (N != 0 && Mx == 0 && My != 0)
            {
                // With axial load, the depth and stresses come from the base GetPFlsR helpers. The
                // steel stresses are taken at +Alt/2 and −Alt/2 from mid-height.
                sezStructCA.xc = GetPFlsRXc(My, N);
                sezStructCA.sc = GetPFlsRSigmaC(My, N, sezStructCA.xc, Alt / 2);
                sezStructCA.sa1 = GetPFlsRSigmaF(My, N, sezStructCA.xc, Alt / 2);
                sezStructCA.sa2 = GetPFlsRSigmaF(My, N, sezStructCA.xc, -Alt / 2);
            }
        }

        /// <summary>
        /// Static moment about a line at depth x: concrete above x plus compressed steel, minus
        /// tensile steel, with steel weighted by coeff_n. A zero of this gives the neutral axis.
        /// </summary>
        public override double GetSx(double x)
        {
            double H2 = Geth();
            double Sx = Larg * sqr(x) / 2 + coeff_n * Afc * (x - copriferro2) -
                    coeff_n * Aft * (H2 - x);
            return Sx;
        }

        /// <summary>
        /// Moment of inertia about the same line of the concrete above x and of both steel areas.
        /// </summary>
        public override double GetJx(double x)
        {
            double H2 = Geth();
            double Jx = Larg * cube(x) / 3 + coeff_n * Afc * sqr(x - copriferro2) +
                        coeff_n * Aft * sqr(H2 - x);

            return Jx;
        }

        public override double GetAx(double x)
        {
            double Ax = Larg * x;
            return Ax;
        }

        /// <summary>
        /// Static moment of the whole homogenized section about the top edge, taking the concrete
        /// depth as Geth()+copriferro.
        /// </summary>
        public override double GetSsup()
        {
            double H2 = Geth();
            double Ssup = Larg * sqr(H2 + copriferro) / 2 + coeff_n * Afc * copriferro2 + coeff_n * Aft * H2;
            return Ssup;
        }

        /// <summary>
        /// Inertia about the line at depth y, counting concrete on both sides of it plus both steel
        /// areas.
        /// </summary>
        public override double GetJy(double y)
        {
            double H2 = Geth();
            double Jy = Larg * cube(y) / 3 + Larg * cube(H2 + copriferro - y) / 3 +
                coeff_n * Afc * sqr(y - copriferro2) + coeff_n * Aft * sqr(H2 - y);
            return Jy;
        }

        public override double GetYgo()
        {
            return Alt / 2;
        }

        /// <summary>
        /// Gross inertia of the concrete rectangle about its own centroid, without steel.
        /// </summary>
        public override double GetJgo()
        {
            return Larg * Alt * Alt * Alt / 12;
        }

        /// <summary>
        /// Same depth as TA's Xc for pure bending. It is reused by GetTauMax and calcWk.
        /// </summary>
        public override double GetFlsRXc()
        {
            double b, d;
            double H = Geth();
            double B = Larg;

            b = coeff_n * (Aft + Afc) / B;
            d = (Aft * H + Afc * copriferro2) / (Aft + Afc);

            return b * (-1 + Math.Sqrt(1 + 2 * d / b));
        }

        public override double GetTauMax(double T)
        {
            double tm, b, H;

            b = Larg;
            H = Geth();

            // Shear stress over width b with lever arm H−Xc/3.
            tm = T / (b * (H - GetFlsRXc() / 3));
            return tm;
        }

        //Asse neutro fessurato
        public override double getXct()
        {
            double B = Larg;
            double Bw = Larg;
            double C = 0;
            double H = Alt;
            double A = B - coeff_n1 * Bw;
            double bb = 2 * (coeff_n1 * Bw * C - coeff_n1 * B * C + coeff_n * Afc + coeff_n * Aft + coeff_n1 * B * H);
            double c = coeff_n1 * B * C * C - coeff_n1 * Bw * C * C - 2 * coeff_n * Afc * copriferro - 2 * coeff_n * Aft * (H - copriferro) - coeff_n1 * B * H * H;
            return (-bb + Math.Pow(Math.Pow(bb, 2) - 4 * A * c, 0.5)) / (2 * A);
        }

        //Momento di inerzia sezione fessurata
        public override double getIct()
        {
            double B = Larg;
            double Bw = Larg;
            double C = 0;
            double H = Alt;
            double A1 = B - coeff_n1 * Bw;
            double bb = 2 * (coeff_n1 * Bw * C - coeff_n1 * B * C + coeff_n * Afc + coeff_n * Aft + coeff_n1 * B * H);
            double c = coeff_n1 * B * C * C - coeff_n1 * Bw * C * C - 2 * coeff_n * Afc * copriferro - 2 * coeff_n * Aft * (H - copriferro) - coeff_n1 * B * H * H;
            double xc = (-bb + Math.Pow(Math.Pow(bb, 2) - 4 * A1 * c, 0.5)) / (2 * A1);

            return B * Math.Pow(xc, 3) / 3 + coeff_n1 * Bw * Math.Pow(H - xc, 3) / 3 + coeff_n1 * (B - Bw) * Math.Pow(C - xc, 3) / 3 + coeff_n * Aft * Math.Pow(H - copriferro - xc, 2) + coeff_n * Afc * Math.Pow(xc - copriferro, 2);
        }

        /// <summary>
        /// Crack width 1.7·epsm·sm. Lengths are scaled by 10, areas by 100 and inertias by 10000,
        /// and Ea is divided by 10, so all terms share one unit. When sigmaft is at most 1e-6, epsm
        /// keeps its incoming ref value before the lower bound 0.4·sigmaft/Es is applied.
        /// </summary>
        public override double calcWk(double fi, double sigmaft, double fctm, ref double sm, ref double epsm)
        {
            sigmaft = Math.Abs(sigmaft);
            fctm /= 1.2;
            double c = copriferro * 10;
            double if1 = interferro * 10;

            double h = GetHTot() * 10;
            double b = Larg * 10;
            double Af = Aft * 100;
            double Ic = getIct() * 10000;
            double xc = getXct() * 10;

            double Xc = GetFlsRXc();

            double sigmatf = fctm * Ic / (coeff_n1 * (h - xc));
            double J = GetJx(Xc) * 10000;
            double y = Xc * 10;
            double Es = Ea / 10;

            double Ym = coeff_n * sigmatf / J * (h - y - c);

            double Ep = 1;
            double k2 = 1;
            if (sigmaft > 0.000001)
                epsm = sigmaft / Es * (1 - Ep * k2 * Math.Pow(Ym / sigmaft, 2));

            if (epsm < 0.4 * sigmaft / Es)
                epsm = 0.4 * sigmaft / Es;
            // The effective tension depth is the smaller of c+7.5·fi and half the depth below the
            // neutral axis. For example, c=30, fi=16 and h−y=300 give min(150,150)=150.
            double d1 = c + 7.5 * fi;
            double d2 = (h - y) / 2;
            double d = Math.Min(d1, d2);
            double Ac = b * d;
            double k1 = 0.4;
            double k3 = 0.125;
            double ro_eff = Af / Ac;
            sm = 2 * (c + if1 / 10) + k1 * k3 * fi / ro_eff;
            return 1.7 * epsm * sm;
        }

        /// <summary>
        /// Moment that brings the extreme tensile fibre to sigmactmax in the section from getXct
        /// and getIct.
        /// </summary>
        public override double calcM1f(double sigmactmax)
        {
            double Jcf = getIct();
            double xcf = getXct();

            double res = sigmactmax * Jcf / (coeff_n1 * (Alt - xcf));
            return res;
        }

        /// <summary>
        /// Exposes the two dimensions as "B" and "H"; every other name goes to the base.
        /// </summary>
        public override double getVar(string name)
        {
            if (name.Equals("B"))
                return Larg;
            if (name.Equals("H"))
                return Alt;
            return base.getVar(name);
        }

        static double sqr(double x)
        {
            return x * x;
        }

        static double cube(double x)
        {
            return x * x * x;
        }
    }
}
