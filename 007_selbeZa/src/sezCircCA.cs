/*
 * Checks a reinforced section described by one dimension D and three steel areas. It covers the
 * ultimate state, allowable stresses, elastic and cracked section properties, and crack width. SLU
 * stores the loads in SN and the static Mx/My fields, then calls BisezioneSLU for up to three
 * cases. fSLU returns each case's equilibrium residual for a trial neutral-axis depth x. It runs
 * getSigmaSLU, then fNu and fMu, and records Nu, Mu and dominio in slot case-1. SLU turns those
 * slots into the Ks factors and copies the last stresses into static fields before CalcKsMin.
 * calcWk builds the crack width from getIct, getXct, GetFlsRXc and GetJx.
 */
using System;
using System.Linq;

namespace selbeZa
{
    public class sezCircCA : sezStructCA
    {
        /// <summary>
        /// The single dimension of the section: used as both width and height in the section
        /// formulas, and as the diameter in GetAreaTot.
        /// </summary>
        public double D;

        /// <summary>
        /// Third steel area: counted by getAfTot and GetAi, while the ultimate-state equilibrium in
        /// fNu and fMu uses only Aft and Afc.
        /// </summary>
        public double Afu;

        public double cu;

        public int Nl;

        public int nfu;

        public sezCircCA(string Nome, double D)
            : base(Nome)
        {
            this.D = D;
        }

        /// <summary>
        /// Copies D and the three steel areas; everything else comes from base(sez).
        /// </summary>
        public sezCircCA(sezCircCA sez)
            : base(sez)
        {
            this.D = sez.D;
            this.Afc = sez.Afc;
            this.Aft = sez.Aft;
            this.Afu = sez.Afu;
        }

        public override void setAfCompressa(double Af)
        {
            this.Afc = Af;
        }

        public override void setAfTesa(double Af)
        {
            this.Aft = Af;
        }

        public void setAfDiffusa(double Af)
        {
            this.Afu = Af;
        }

        public override double GetHTot()
        {
            return this.D;
        }

        public override double GetBmin()
        {
            return this.D;
        }

        /// <summary>
        /// Returns pi*D*D/4 (the local r holds D, not a radius): for D=40 this gives 1256.6.
        /// </summary>
        public override double GetAreaTot()
        {
            double pi_greco = Math.PI;
            double r = this.D;
            return (pi_greco * r * r / 4);
        }

        public override double getAfTot()
        {
            return this.Aft + this.Afc + this.Afu;
        }

        public override double GetB()
        {
            return this.D;
        }

        /// <summary>
        /// Gross concrete area of radius D/2 plus all three steel areas weighted by coeff_n, e.g.
        /// D=40, coeff_n=15 and 10 of total steel give 1256.6+150=1406.6.
        /// </summary>
        public override double GetAi()
        {
            double R = this.D / 2;
            return Math.PI * R * R + coeff_n * Aft + coeff_n * Afc + coeff_n * Afu;
        }


        /// <summary>
        /// Evaluates the section at trial depth x for case ver (1 to 3) and stores Nu, Mu and
        /// dominio at index ver-1, so ver outside 1..3 fails on the array index. getSigmaSLU writes
        /// straight into the inherited sigmaa, sigmaa_primo and sigmab_primo fields.
        /// </summary>
        public override double fSLU(int ver, double x)
        {
            double D = this.D;

            getSigmaSLU(x, out sigmaa, out sigmaa_primo, out sigmab_primo);

            Nu[ver - 1] = fNu(x, sigmaa, sigmaa_primo, sigmab_primo);
            Mu[ver - 1] = fMu(x, sigmaa, sigmaa_primo, sigmab_primo);
            dominio[ver - 1] = this.getDominio(x);

            // Case 1 is zero when resisting axial force equals SN, case 2 when resisting moment
            // equals My, case 3 when Mu/Nu keeps the load ratio My/SN; case 3 divides by SN.
            if (ver == 1)
                return Nu[ver - 1] - SN;
            else if (ver == 2)
                return Mu[ver - 1] - My;
            else if (ver == 3)
                return Mu[ver - 1] - My / SN * Nu[ver - 1];

            return 0;
        }

        /// <summary>
        /// Chooses steel and concrete stresses from the relative depth csi=x/h, starting from the
        /// design values and replacing one of them per csi band. The bands run &lt;0, up to 0.1667,
        /// up to 0.2593, up to csi_lim, up to 1, up to B/h and above.
        /// </summary>
        public void getSigmaSLU(double x, out double sigma_a1, out double sigma_a2, out double sigmab_primo)
        {
            double h = Geth();
            double b = D;
            double B = D;

            double csi = x / h;

            // Also refreshed as a shared field on every call; e.g. Ea=210000 and Ra_star=391 give
            // 735/(391+735)=0.653.
            csi_lim = 0.0035 * Ea / (Ra_star + 0.0035 * Ea);

            sigma_a1 = Ra_star;
            sigma_a2 = Ra_star;
            sigmab_primo = Rb_primo;

            // For negative x the comparison uses |x| against xlim; beyond xlim the second steel
            // stays at Ra_star.
            if (csi < 0) // PlaneTrazioneSemplice
            {
                double xlim = (Ra_star * h - 0.01 * Ea * copriferro2) / (0.01 * Ea - Ra_star);

                if (Math.Abs(x) <= xlim) // a sigma_a1 viene assegnato sempre Ra_star perchè in trazione e per x<=0
                    sigma_a2 = 0.01 * Ea * (Math.Abs(x) + copriferro2) / (Math.Abs(x) + h);
                else // a sigma_a2 viene assegnato sempre Ra_star perchè in trazione e per x<=0
                    sigma_a2 = Ra_star;
            }
            else if (csi >= 0 && csi <= 0.1667) // PlaneParabolaRettangolo
            {
                // Concrete stress grows with x inside this band; the caps at the end keep it at or
                // below Rb_primo.
                sigmab_primo = 10 * Rb_primo / Math.Pow(h - x, 2) * (x * h - 3.5 * x * x);
                sigma_a2 = 0.01 * Ea * (x - copriferro2) / (h - x);
            }
            else if (csi > 0.1667 && csi <= 0.2593) // PlaneTrapezio
            {
                sigma_a2 = 0.01 * Ea * (x - copriferro2) / (h - x);
            }
            else if (csi > 0.2593 && csi <= csi_lim)
            {
                // sigma_a1 e sigma_a2 restano pari a Ra_star
            }
            else if (csi > csi_lim && csi <= 1) // PlaneRett
            {
                sigma_a1 = 0.0035 * Ea * (h - x) / x;
            }
            else if (csi > 1 && csi <= B / h) // PlaneDeform1
            {
                sigma_a1 = 0.0035 * Ea * (x - h) / x;
            }
            else if (csi > B / h) // PlaneTuttaComp
            {
                sigma_a1 = 0.002 * Ea * (x - h) / (x - 3 * B / 7);
            }

            // Only upper bounds are applied, so a negative computed stress (e.g. sigma_a2 when x
            // is below copriferro2) passes through unchanged.
            if (sigma_a1 > Ra_star)
                sigma_a1 = Ra_star;

            if (sigma_a2 > Ra_star)
                sigma_a2 = Ra_star;

            if (sigmab_primo > Rb_primo)
                sigmab_primo = Rb_primo;
        }

        /// <summary>
        /// Axial resistance for depth x: concrete block 0.8*x*b times sigmab_primo, plus compressed
        /// steel, plus tensile steel, whose sign depends on csi.
        /// </summary>
        public override double fNu(double x, double sigma_a1, double sigma_a2, double sigmab_primo)
        {
            double D = this.D;
            double b = D;
            double H = Geth();
            double B = D;
            double csi = x / H;

            double area_compress = 0.8 * x * b;

            double areaTesa = Aft;
            double areaCompressa = Afc;

            // Very shallow axes use a 0.625 block factor instead of 0.8; for csi<0 the block is
            // not used at all.
            if (x <= copriferro2) // PlaneTrazioneSemplice
            {
                area_compress = 0.625 * x * b;
            }

            double retValue = 0;

            // These bands differ from getSigmaSLU: the tensile steel is subtracted up to csi=1 and
            // added beyond, and above 1.25*B/H the whole b*B area is taken as compressed.
            if (csi < 0) // PlaneTrazioneSemplice
                retValue = (-areaTesa * sigma_a1 - areaCompressa * sigma_a2);
            else if (csi <= 1) // PlaneParabolaRettangolo
                retValue = (area_compress * sigmab_primo + areaCompressa * sigma_a2 - areaTesa * sigma_a1);
            else if (csi <= B / H) // PlaneRett
                retValue = (area_compress * sigmab_primo + areaCompressa * sigma_a2 + areaTesa * sigma_a1);
            else if (csi <= 1.25 * B / H) // PlaneDeform1
                retValue = (area_compress * sigmab_primo + areaCompressa * sigma_a2 + areaTesa * sigma_a1);
            else // PlaneTuttaComp
                retValue = (b * B * sigmab_primo + areaCompressa * sigma_a2 + areaTesa * sigma_a1);

            return retValue;
        }

        /// <summary>
        /// Moment about mid-depth B/2: the block acts at 0.4*x from the top, compressed steel at
        /// copriferro2 and tensile steel at copriferro from the bottom. The tensile steel term
        /// flips sign at csi=1 as in fNu.
        /// </summary>
        public override double fMu(double x, double sigma_a1, double sigma_a2, double sigmab_primo)
        {
            double D = this.D;
            double b = D;
            double H = Geth();
            double B = D;
            double csi = x / H;

            double area_compress = 0.8 * x * b;

            double areaTesa = Aft;
            double areaCompressa = Afc;

            double retValue = 0;

            if (csi < 0) // PlaneTrazioneSemplice
            {
                retValue = (areaTesa * sigma_a1 * (H - B / 2) + areaCompressa * sigma_a2 * (copriferro2 - B / 2));
            }
            else if (csi <= 1) //PlaneParabolaRettangolo
                retValue = (area_compress * sigmab_primo * (B / 2 - 0.4 * x) + areaCompressa * sigma_a2 * (B / 2 - copriferro2) + areaTesa * sigma_a1 * (B / 2 - copriferro));
            else if (csi <= B / H) // PlaneRett
                retValue = (area_compress * sigmab_primo * (B / 2 - 0.4 * x) + areaCompressa * sigma_a2 * (B / 2 - copriferro2) - areaTesa * sigma_a1 * (B / 2 - copriferro));
            else if (csi <= 1.25 * B / H) // PlaneDeform1
                retValue = (0.8 * b * sigmab_primo * (0.5 * x * B - 0.4 * x * x) + areaCompressa * sigma_a2 * (B / 2 - copriferro2) - areaTesa * sigma_a1 * (B / 2 - copriferro));
            else // PlaneTuttaComp
                retValue = (areaCompressa * sigma_a2 * (B / 2 - copriferro2) - areaTesa * sigma_a1 * (B / 2 - copriferro));

            return retValue;
        }

        /// <summary>
        /// Axial cap used by SLU: D*D*Rb_primo/1.25 plus both steels at Ra_star, e.g. D=40,
        /// Rb_primo=11, 20 of steel, Ra_star=391 gives 14080+7820=21900.
        /// </summary>
        public double getNun()
        {
            double Dk = Rb_primo / 1.25;
            double As = Aft;
            double As1 = Afc;

            return D * D * Dk + (As + As1) * Ra_star;
        }

        /// <summary>
        /// One point of the interaction curve for neutral axis xco, computed without touching the
        /// Nu/Mu slots; pMx is always zero.
        /// </summary>
        public void getDomainPoint(double xco, out double pNu, out double pMx, out double pMy)
        {
            pMx = 0;

            double sigma_a1, sigma_a2, sigma_b;
            getSigmaSLU(xco, out sigma_a1, out sigma_a2, out sigma_b);

            pNu = fNu(xco, sigma_a1, sigma_a2, sigma_b);
            pMy = fMu(xco, sigma_a1, sigma_a2, sigma_b);
        }



        /// <summary>
        /// Resets the Ks, Nu, Mu and xcl slots, then fills them either from the pure-compression
        /// formula or from the bisection cases.
        /// </summary>
        public override void SLU(double N, double Mx, double My)
        {
            double x;
            double Nun = this.getNun();
            double As = Aft;
            double As1 = Afc;

            SN = N;
            // These are static, so every section instance sees the loads of the last SLU call.
            sezStructCA.Mx = Mx;
            sezStructCA.My = My;

            ver_coeffmin = 0;
            Ks[0] = Ks[1] = Ks[2] = 0;
            Nu[0] = Nu[1] = Nu[2] = 0;
            Mu[0] = Mu[1] = Mu[2] = 0;
            xcl[0] = xcl[1] = xcl[2] = 0;

            // With no moment, Nu[0] is fixed and xcl[0] is set to ±10000 as a depth beyond the
            // section; N equal to zero makes Ks[0] infinite, or NaN if Nu[0] is also zero.
            if (Mx == 0 && My == 0) // PlaneCompress
            {
                Nu[0] = D * D * Rb_primo + (As1 + As) * Ra_star;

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
            else // CalcoFTSSlu
            {
                #region BE
                double a = 0;
                // The search interval for x runs from 0 to twice D.
                double h = D * 2.0;
                sezStruct.AddLog("{Rett: B=" + D.ToString() + " H=" + D.ToString());
                sezStruct.AddLog("Ra_star=" + Ra_star.ToString() + " Rb_primo=" + Rb_primo.ToString() + " Ea=" + Ea.ToString());
                sezStruct.AddLog("Aft=" + Aft.ToString() + " Afc=" + Afc.ToString());
                sezStruct.AddLog("copr=" + copriferro.ToString() + " copr2=" + copriferro2.ToString());

                if (BisezioneSLU(1, a, h, out x))
                {
                    // Re-running fSLU at the returned x makes the slots and the shared stress
                    // fields match that root.
                    fSLU(1, x);
                    sezStruct.AddLog("x=" + x.ToString());
                    // My equal to zero gives an infinite Ks[0].
                    Ks[0] = Math.Abs(Mu[0] / My);
                    sezStruct.AddLog("Mu=" + Mu[0].ToString());
                    xcl[0] = x;
                }
                sezStruct.AddLog("}");

                // Cases 2 and 3 are skipped for N=0, since case 3's residual divides by SN.
                if (N != 0)
                {
                    if (BisezioneSLU(2, a, h, out x))
                    {
                        fSLU(2, x);
                        // In domains 4 and above the axial resistance is limited to getNun.
                        if (dominio[1] >= 4 && Nu[1] > Nun)
                            Nu[1] = Nun;
                        Ks[1] = Math.Abs(Nu[1] / N);
                        xcl[1] = x;
                    }
                    if (BisezioneSLU(3, a, h, out x))
                    {
                        fSLU(3, x);
                        if (dominio[2] >= 4 && Nu[2] > Nun)
                            Nu[2] = Nun;
                        // Ratio of vector lengths in the N–M plane, e.g. Nu=800, Mu=600 over
                        // N=400, My=300 gives 1000/500=2.
                        Ks[2] = Math.Abs(Math.Sqrt(Nu[2] * Nu[2] + Mu[2] * Mu[2]) / Math.Sqrt(N * N + My * My));
                        xcl[2] = x;
                    }
                }
                #endregion BE
            }

            // The stresses published here are whatever the last fSLU call (or the compression
            // branch) left in the fields.
            sezStructCA.sigmacmax = sezStructCA.sigmac = sigmab_primo;
            sezStructCA.sigmaftmax = sezStructCA.sigmaf = sigmaa;
            sezStructCA.sigmafcmax = sigmaa_primo;

            CalcKsMin();
        }

        /// <summary>
        /// Sizes steel for a fixed neutral axis at 0.25931*H rather than solving for it, with the
        /// moment amplified by sluKs.
        /// </summary>
        public void SLUProgetto(double N, double Mx, double My)
        {
            double D = this.D;
            double B = this.D;
            double H = this.Geth();
            double x;
            double My_tilde = My * sluKs;
            double As = 0;
            double A1 = 0;
            double F0, F2;

            if (N == 0) // moment only
            {
                // Axis depth is fixed, and steel and concrete are taken at their design values.
                x = 0.25931 * H; // punto nullo
                sigmaa_primo = Ra_star;
                sigmaa = Ra_star;
                sigmab_primo = Rb_primo;

                F0 = sigmaa_primo * (H - 0.8 * x + copriferro2);
                F2 = My_tilde - 0.8 * x * D * sigmab_primo * (H - 0.32 * x);
                if (F2 > 0)
                    A1 = F2 / F0;
                else
                    A1 = 0;
                As = (0.8 * x * D * sigmab_primo + A1 * sigmaa_primo) / sigmaa;
                return;
            }

            // SLUcomPressoPura
            double f0, f1, f2, Z, As1;
            // N is non-zero here, so the eccentricity My/N is finite.
            double ecc = My / N;

            x = 0.25931 * H;

            f0 = 0.8 * x * D * Rb_primo * (H - 0.4 * x);
            f1 = sluKs * N * (ecc + B / 2 - copriferro);
            As = (0.8 * x * D * Rb_primo - sluKs * N) / Ra_star;

            if (f0 < f1)
                A1 = (f1 - f0) / (Ra_star * (H - copriferro2));
            else
                A1 = 0;

            f2 = N * (ecc + B / 2 - copriferro);

            if (f0 < f2)
                As1 = (f2 - f0) / (Ra_star * (H - copriferro2));
            else
                As1 = 0;

            // The tensile area is raised to Z only when Z exceeds the equilibrium value; A1 then
            // takes As1.
            Z = (sluKs * My - (0.8 * x * D * Rb_primo + As1 * Ra_star) * (B / 2 - 0.4 * x) - As1 * Ra_star * (0.4 * x - copriferro2)) / (Ra_star * (H - B / 2));

            if (Z > As)
            {
                As = Z;
                A1 = As1;
            }
        }

        /// <summary>
        /// Fills xc, sc, sa1 and sa2 for pure bending about y or for combined N and My. Any other
        /// load combination leaves xc, sa1 and sa2 at zero.
        /// </summary>
        public void TA(double N, double Mx, double My)
        {
            double Sh;
            double n = coeff_n;
            double F, Jc;

            xc = sa2 = sa1 = 0;

            if (N == 0 && Mx == 0 && My != 0) // FlettoT
            {
                double R = D;
                double H1 = Geth();
                // With no tensile steel the method returns with zero stresses.
                if (Aft < 1e-6) return;

                F = coeff_n * (Aft + Afc) / R;
                Sh = (Aft * H1 + Afc * copriferro2) / (Aft + Afc);
                // Positive root of xc²+2F·xc−2F·Sh=0, i.e. the compressed concrete's first moment
                // R·xc²/2 equals n·(Aft+Afc)·(Sh−xc).
                xc = F * (-1 + Math.Sqrt(1 + 2 * Sh / F));
                Jc = R * xc * xc * xc / 3 + n * Aft * (H1 - xc) * (H1 - xc) + n * Afc * (xc - copriferro2) * (xc - copriferro2);
                sc = My * xc / Jc;
                sa1 = n * My * (H1 - xc) / Jc;
                // The compressed steel stress is derived from sc by proportion of distances and
                // carries the opposite sign.
                sa2 = -n * sc * (xc - copriferro2) / xc;
            }
            else if (N != 0 && Mx == 0 && My != 0) // PressoFlettoT
            {
                xc = GetPFlsRXc(My, N);
                sc = GetPFlsRSigmaC(My, N, xc, D / 2);
                sa1 = GetPFlsRSigmaF(My, N, xc, D / 2);
                sa2 = GetPFlsRSigmaF(My, N, xc, -D / 2);
            }
        }

        /// <summary>
        /// True when both eccentricities are within a quarter of D/2 (5 for D=40); the comparison
        /// is signed, so a negative ex or ey satisfies its own test.
        /// </summary>
        public bool IsSmallEccentricita()
        {
            double R = D / 2;

            if (ex <= R / 4 && ey <= R / 4)
                return true;
            else
                return false;
        }

        /// <summary>
        /// First moment about the axis at height x: compressed width D plus compressed steel minus
        /// tensile steel, both weighted by coeff_n.
        /// </summary>
        public override double GetSx(double x) // x dal basso (asse neutro)
        {
            double H = this.Geth();
            double B = this.D;
            double R = B / 2;

            double SI = B * x * x / 2 + coeff_n * Afc * (x - copriferro2) - coeff_n * Aft * (H - x);

            return SI;
        }

        /// <summary>
        /// Moment of inertia of the same homogenized section about the axis at x; both steel terms
        /// are positive.
        /// </summary>
        public override double GetJx(double x)
        {
            double H = this.Geth();
            double B = this.D;
            double R = B / 2;

            double JI = B * x * x * x / 3 + coeff_n * Afc * (x - copriferro2) * (x - copriferro2) + coeff_n * Aft * (H - x) * (H - x);

            return JI;
        }

        public override double GetAx(double x)
        {
            return (D * x);
        }

        /// <summary>
        /// Uses H+copriferro as the full depth of the concrete rectangle.
        /// </summary>
        public override double GetSsup()
        {
            double H = this.Geth();
            double B = this.D;
            double R = B / 2;

            double SS = B * (H + copriferro) * (H + copriferro) / 2 + coeff_n * Afc * (copriferro2) + coeff_n * Aft * (H);

            return SS;
        }

        /// <summary>
        /// Sums the inertia of the concrete on both sides of y over the full depth H+copriferro,
        /// plus both steels.
        /// </summary>
        public override double GetJy(double y)
        {
            double H = this.Geth();
            double B = this.D;
            double R = B / 2;

            double JS = B * y * y * y / 3 + B * (H + copriferro - y) * (H + copriferro - y) * (H + copriferro - y) / 3 + coeff_n * Afc * (y - copriferro2) * (y - copriferro2) + coeff_n * Aft * ((H - y) * (H - y));

            return JS;
        }

        public override double GetYgo()
        {
            double B = this.D;
            double R = B / 2;

            return R;
        }

        /// <summary>
        /// Computed as for a square of side D: D⁴/12.
        /// </summary>
        public override double GetJgo()
        {
            double B = this.D;
            double Jgo = B * B * B * B / 12;

            return Jgo;
        }

        /// <summary>
        /// Same root as the pure-bending branch of TA but with width D; if Aft+Afc is zero, Sh is
        /// 0/0 and the result is NaN.
        /// </summary>
        public override double GetFlsRXc()
        {
            double H = this.Geth();
            double B = this.D;
            double n = coeff_n;

            double F = n * (Aft + Afc) / B;
            double Sh = (Aft * H + Afc * copriferro2) / (Aft + Afc);

            return (F * (-1 + Math.Sqrt(1 + 2 * Sh / F)));
        }

        /// <summary>
        /// Shear stress over width D with lever arm H−xc/3, e.g. T=100, D=40, H=36, xc=12 gives
        /// 100/(40·32)=0.078.
        /// </summary>
        public override double GetTauMax(double T)
        {
            double B = this.D;
            double H = this.Geth();
            double xc = GetFlsRXc();

            return (T / (B * (H - xc / 3)));
        }


        /// <summary>
        /// Neutral axis with tensile concrete counted at coeff_n1: positive root of B1·X²+c·X+d=0,
        /// which expands D·X²/2 − n1·D·(H−X)²/2 + n·Afc·(X−copriferro) − n·Aft·(H−copriferro−X) = 0
        /// with a=0 and H=b=D.
        /// </summary>
        public override double getXct()
        {
            double B = this.D;
            double H = this.D;
            double a = 0;
            double b = this.D;
            double B1 = this.D - coeff_n1 * this.D;
            double B2 = this.D - b;
            double Hc = H;
            double An = coeff_n;
            double An1 = coeff_n1;

            double c = 2.0 * (An1 * a * H - An1 * b * a + An * Afc + An * Aft + An1 * b * Hc);
            double d = An1 * b * a * a - An1 * H * a * a - 2.0 * An * Afc * copriferro - 2.0 * An * Aft * (Hc - copriferro) - An1 * b * Hc * Hc;
            // If coeff_n1 equals 1, B1 is zero and the quotient is not finite.
            double Xc = (-c + Math.Pow((Math.Pow(c, 2) - 4 * B1 * d), 0.5)) / (2.0 * B1);

            return Xc;
        }

        /// <summary>
        /// Repeats getXct's root, then sums the inertias about it; the term with (H−b) vanishes
        /// because H and b are both D.
        /// </summary>
        public override double getIct()
        {
            double B = this.D;
            double H = this.D;
            double a = 0;
            double b = this.D;
            double B1 = this.D - coeff_n1 * this.D;
            double B2 = this.D - b;
            double Hc = H;
            double An = coeff_n;
            double An1 = coeff_n1;

            double c = 2 * (An1 * a * H - An1 * b * a + An * Afc + An * Aft + An1 * b * Hc);
            double d = An1 * b * a * a - An1 * H * a * a - 2 * An * Afc * copriferro - 2 * An * Aft * (Hc - copriferro) - An1 * b * Hc * Hc;

            double Xc = (-c + Math.Pow((Math.Pow(c, 2) - 4 * B1 * d), 0.5)) / (2 * B1);

            double Jf = B * Math.Pow(Xc, 3) / 3 + An1 * b * Math.Pow((H - Xc), 3) / 3 + An1 * (H - b) * Math.Pow((a - Xc), 3) / 3 + An * Aft * Math.Pow((Hc - copriferro - Xc), 2) + An * Afc * Math.Pow((Xc - copriferro), 2);

            return Jf;
        }

        /// <summary>
        /// Crack width as 1.7·epsm·sm. Geometry is rescaled by 10 for lengths, 100 for areas and
        /// 10000 for inertias, with Ea divided by 10. sm and epsm are also returned by reference.
        /// </summary>
        public override double calcWk
        (double fi,
         double sigmaft,
         double fctm,
         ref double sm,
         ref double epsm)
        {
            sigmaft = Math.Abs(sigmaft);

            fctm /= 1.2;

            double c = copriferro * 10;
            double cs = interferro * 10;

            double Hc = this.GetHTot() * 10;
            double Bc = D * 10;
            double Asc = Aft * 100;

            double Jfc = getIct() * 10000;
            double xc = getXct() * 10;

            //---------------------------------------
            // CALCOLO PAR. A

            double xc_fless = GetFlsRXc();

            // Moment that brings the tensile fibre of the section from getIct/getXct to fctm, in
            // the rescaled units.
            double sigmaftr_fess = fctm * Jfc / (coeff_n1 * (Hc - xc));
            double Jc_fless = GetJx(xc_fless) * 10000;
            double xc_fless_mm = xc_fless * 10;

            double Es = Ea / 10;
            // Steel stress that this moment gives in the cracked section at the tensile bar level
            // Hc−xc−c.
            double A = coeff_n * sigmaftr_fess / Jc_fless * (Hc - xc_fless_mm - c);

            //---------------------------------------
            // CALCOLO PAR. B
            double b1 = 1;
            double b2 = 1;
            //---------------------------------------
            // CALCOLO sm
            if (sigmaft > 1E-06)
                epsm = sigmaft / Es * (1 - b1 * b2 * Math.Pow(A / sigmaft, 2));

            // The tension-stiffening term is applied only when sigmaft exceeds 1e-6 (otherwise the
            // incoming epsm is kept), and the result is floored. E.g. sigmaft=200, A=100, Es=21000
            // gives 0.00714 against a floor of 0.00381.
            if (epsm < (0.4 * sigmaft / Es))
                epsm = 0.4 * sigmaft / Es;

            // The effective tensile height is the smaller of c+7.5·fi and half the cracked tension
            // zone.
            double s = c + 7.5 * fi;
            double hr = (Hc - xc_fless_mm) / 2;
            double hc_eff = Math.Min(s, hr);

            double A_eff = Bc * hc_eff;

            double k1 = 0.4;
            double k2 = 0.125;
            double ros_eff = Asc / A_eff;

            // Mean crack spacing from the cover, the interferro spacing and bar diameter over the
            // effective steel ratio.
            sm = 2 * (c + cs / 10) + k1 * k2 * fi / ros_eff;

            //---------------------------------------
            // CALCOLO Wk
            return 1.7 * epsm * sm;
        }

        /// <summary>
        /// Same moment formula as in calcWk but in the section's own units:
        /// sigmactmax·I/(coeff_n1·(H−xc)).
        /// </summary>
        public override double calcM1f(double sigmactmax)
        {
            double H = GetHTot();
            double B = getIct();
            double xc = getXct();

            return sigmactmax * B / (coeff_n1 * (H - xc));
        }

        /// <summary>
        /// Handles only the exact, case-sensitive names "D" and "Afu" and passes every other name
        /// to the base class; a null name throws at Equals.
        /// </summary>
        public override double getVar(string name)
        {
            if (name.Equals("D"))
            {
                return D;
            }
            if (name.Equals("Afu"))
            {
                return Afu;
            }
            else
            {
                return base.getVar(name);
            }
        }
    }
}
