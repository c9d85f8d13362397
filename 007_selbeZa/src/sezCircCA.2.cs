/*
 * Models a circular reinforced-concrete section of diameter D. It computes the
 * ultimate-limit-state (SLU) resistance, allowable-stress (TA) stresses, cracked and uncracked
 * section properties and crack width. Most formulas treat the concrete as a strip D wide and D
 * deep, with bars grouped as tensile Aft, compressed Afc and diffuse Afu. SLU first writes the
 * loads into sezStructCA's static SN, Mx and My, then finds neutral-axis depths with BisezioneSLU
 * for up to three check kinds and re-runs fSLU at each root. fSLU chains getSigmaSLU, fNu and fMu,
 * and fills the shared Nu, Mu and dominio arrays that SLU then turns into safety factors.
 */
using System;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Sezione circolare in c.a.
    /// </summary>
    public class sezCircCA : sezStructCA
    {
        /// <summary>
        /// Sezione circolare di c.a.
        /// </summary>
        /// <param name="D">Diametro calcestruzzo</param>
        public sezCircCA(string Nome, double D)
            : base(Nome)
        {
            // Only the diameter is set here; bar areas come later through the setAf* methods.
            this.D = D;
        }
        /// <summary>
        /// Copia la sezione base fornita in input
        /// </summary>
        /// <param name="sez">Sezione da copiare</param>
        public sezCircCA(sezCircCA sez)
            : base(sez)
        {
            // The base copy runs first; this adds the diameter and the three bar areas.
            D = sez.D;
            Afc = sez.Afc;
            Aft = sez.Aft;
            Afu = sez.Afu;
        }
        /// <summary>
        /// Diametro del cerchio
        /// </summary>
        public double D;

        /// <summary>
        /// Area barre diffuse.
        /// </summary>
        public double Afu;

        public double cu;

        public int Nl;

        public int nfu;

        public override void setAfCompressa(double Af)
        {
            Afc = Af;
        }

        public override void setAfTesa(double Af)
        {
            Aft = Af;
        }

        /// <summary>
        /// Afu enters getAfTot and GetAi, but the SLU and TA routines below read only Aft and Afc.
        /// </summary>
        public void setAfDiffusa(double Af)
        {
            Afu = Af;
        }

        /// <summary>
        /// The full depth and width are both D, so the rectangular-section formulas inherited from
        /// the base see a D by D section.
        /// </summary>
        public override double GetHTot() { return D; }

        /// <summary>
        /// Dimensione minima della sezione.
        /// </summary>
        public override double GetBmin() { return D; }

        /// <summary>
        /// Area geometrica della sezione di calcolo.
        /// </summary>
        public override double GetAreaTot() { return Math.PI * D * D / 4; }

        /// <summary>
        /// Area armatura totale.
        /// </summary>
        public override double getAfTot() { return Aft + Afc + Afu; }

        public override double GetB() { return D; }

        /// <summary>
        /// Sezione effettiva
        /// </summary>
        public override double GetAi()
        {
            double R = D / 2;
            // Homogenised area: circle area plus coeff_n times every bar area. For example, D=40,
            // coeff_n=15, Aft=Afc=10 and Afu=0 give 1256.6 + 300 = 1556.6.
            return Math.PI * R * R + coeff_n * Aft + coeff_n * Afc + coeff_n * Afu;
        }

        /// <summary>
        /// Residual for the neutral-axis search: it is zero when the resistance at depth x matches
        /// the load. ver 1 matches axial force SN, ver 2 matches moment My, and ver 3 keeps Mu/Nu
        /// equal to My/SN (constant eccentricity). Any other ver returns 0. Each call also
        /// overwrites slot ver-1 of Nu, Mu and dominio.
        /// </summary>
        public override double fSLU(int ver, double x)
        {
            // The stresses go into the instance fields sigmaa, sigmaa_primo and sigmab_primo, so
            // SLU can report those from the last evaluated depth.
            getSigmaSLU(x, out sigmaa, out sigmaa_primo, out sigmab_primo);
            Nu[ver - 1] = fNu(x, sigmaa, sigmaa_primo, sigmab_primo);
            Mu[ver - 1] = fMu(x, sigmaa, sigmaa_primo, sigmab_primo);
            sezStructCA.dominio[ver - 1] = getDominio(x);

            // ver 3 divides by SN; SLU only reaches it when N is nonzero.
            if (ver == 1)
                return Nu[ver - 1] - SN;
            else if (ver == 2)
                return Mu[ver - 1] - My;
            else if (ver == 3)
                return Mu[ver - 1] - My / SN * Nu[ver - 1];

            return 0;
        }

        /// <summary>
        /// Sets steel stresses sigma_a1 (tensile bars) and sigma_a2 (compressed bars) and the
        /// concrete stress from the ratio x/h. It starts from full design strengths and lets one
        /// band overwrite them; the bands are tested in ascending order, so a boundary value
        /// belongs to the lower band.
        /// </summary>
        public void getSigmaSLU(double x, out double sigma_a1, out double sigma_a2, out double sigmab_primo)
        {
            double ea = 0.01,
                    h = Geth(),             // Altezza della sezione
                    B = D,
                    b = D;

            double rapporto = x / h;
            // Ratio at which the 0.0035 concrete strain and steel yield occur together; it is
            // stored in csi_lim for other readers. For example, Ea=200000 and Ra_star=391 give
            // 700/1091 = 0.642.
            csi_lim = 0.0035 * Ea / (Ra_star + 0.0035 * Ea);

            sigma_a1 = Ra_star;
            sigma_a2 = Ra_star;
            sigmab_primo = Rb_primo;

            // Verifica stato tensionale in funzione della posizione dell'asse neutro.
            if (rapporto < 0)   //Completamente tesa
            {
                // With the axis above the section (x < 0), xlim is the distance within which the
                // compressed-side bars stay below yield under a 0.01 strain.
                double xlim = (Ra_star * h - 0.01 * Ea * copriferro2) / (0.01 * Ea - Ra_star);

                if (Math.Abs(x) <= xlim)
                    sigma_a2 = 0.01 * Ea * (Math.Abs(x) + copriferro2) / (Math.Abs(x) + h);
                else
                    sigma_a2 = Ra_star;
            }
            else if (rapporto >= 0 && rapporto <= 0.1667)
            {
                // Reduced concrete stress for a shallow axis. For h=36 and x=3:
                // 10*Rb_primo*(108-31.5)/1089 = 0.70*Rb_primo; x=0 gives 0.
                sigmab_primo = 10 * Rb_primo / Math.Pow(h - x, 2) * (x * h - 3.5 * x * x);
                // Linear strain from 0.01 at the tensile bars. It becomes negative (tension) when
                // x is less than copriferro2; for example, Ea=200000, x=3, copriferro2=4, h=36
                // give -60.6.
                sigma_a2 = 0.01 * Ea * (x - copriferro2) / (h - x);
            }
            else if (rapporto > 0.1667 && rapporto <= 0.2593)
            {
                sigma_a2 = 0.01 * Ea * (x - copriferro2) / (h - x);
            }
            else if (rapporto > 0.2593 && rapporto <= csi_lim)
            {
                //2) Rottura del conglomerato cementizio compresso e snervamento dell’armatura tesa
            }
            else if (rapporto > csi_lim && rapporto <= 1)
            {
                // Beyond csi_lim the tensile bars no longer yield; their stress scales from the
                // 0.0035 concrete strain. For example, h=36, x=30 and Ea=200000 give 140.
                sigma_a1 = 0.0035 * Ea * (h - x) / x;
            }
            else if (rapporto > 1 && rapporto <= b / h)
            {
                // With the axis below h, the lower bars are compressed and their stress grows with
                // the distance x-h.
                sigma_a1 = 0.0035 * Ea * (x - h) / x;
            }
            else if (rapporto > b / h)
            {
                // For an axis beyond the full width, the strain profile pivots on 0.002 at 3b/7
                // from the top.
                sigma_a1 = 0.002 * Ea * (x - h) / (x - 3 * b / 7.0);
            }

            // Only upper limits are applied, so negative (tensile) values pass through unchanged.
            if (sigma_a1 > Ra_star) sigma_a1 = Ra_star;
            if (sigma_a2 > Ra_star) sigma_a2 = Ra_star;
            if (sigmab_primo > Rb_primo) sigmab_primo = Rb_primo;
        }

        /// <summary>
        /// Axial resistance with compression positive. Concrete is a stress block 0.8x deep over
        /// width D; tensile bars subtract while the axis lies within h and add once it lies below
        /// h.
        /// </summary>
        public override double fNu(double x, double sigma_a1, double sigma_a2, double sigmab_primo)
        {
            double B = D,
                b = D, h = Geth(), H = D;
            double csi = x / h;
            double area_conglom = 0.8 * x * B;
            double Af1 = Aft, Af2 = Afc;

            // With a very shallow axis, no deeper than the compressed bars, a smaller 0.625 block
            // factor is used.
            if (x <= copriferro2)
                area_conglom = 0.625 * x * B;

            double Nu_Ris = 0;

            // Verifica stato tensionale in funzione della posizione dell'asse neutro.
            if (csi < 0)        // Completamente tesa
                Nu_Ris = -Af1 * sigma_a1 - Af2 * sigma_a2;
            else if (csi <= 1) // Pressoflessione retta
                Nu_Ris = area_conglom * sigmab_primo + Af2 * sigma_a2 - Af1 * sigma_a1;
            else if (csi <= b / h)                                                      // Rottura del conglomerato cementizio compresso e snervamento dell’armatura tesa 
                Nu_Ris = area_conglom * sigmab_primo + Af2 * sigma_a2 + Af1 * sigma_a1;
            else if (csi <= 1.25 * b / h) // Rottura del conglomerato cementizio compresso e snervamento dell’armatura tesa 
                Nu_Ris = area_conglom * sigmab_primo + Af2 * sigma_a2 + Af1 * sigma_a1;
            else                                                                        // Sezione compressa
                Nu_Ris = B * H * sigmab_primo + Af2 * sigma_a2 + Af1 * sigma_a1;

            // For example, D=40, x=20 and Rb_primo=14 with no bars give 0.8*20*40*14 = 8960.
            return Nu_Ris;
        }

        /// <summary>
        /// Calcola momento resistente sezione calcestruzzo armato.
        /// </summary>
        public override double fMu(double x, double sigma_a1, double sigma_a2, double sigmab_primo)
        {
            double B = D,
                    b = D, h = Geth(), H = D;
            double Mu_Ris = 0;

            double csi = x / h;
            double area_conglom = 0.8 * x * B;
            double Af1 = Aft, Af2 = Afc;

            // Verifica stato tensionale in funzione della posizione dell'asse neutro.
            if (csi < 0)        // Completamente tesa
                Mu_Ris = Af1 * sigma_a1 * (h - b / 2.0) + Af2 * sigma_a2 * (copriferro2 - b / 2.0);
            else if (csi <= 1) // Pressoflessione retta
                Mu_Ris = area_conglom * sigmab_primo * (b / 2 - 0.4 * x) + Af2 * sigma_a2 * (b / 2 - copriferro2) + Af1 * sigma_a1 * (b / 2 - copriferro);
            else if (csi <= b / h)                                                      // Rottura del conglomerato cementizio compresso e snervamento dell’armatura tesa 
                Mu_Ris = area_conglom * sigmab_primo * (b / 2 - 0.4 * x) + Af2 * sigma_a2 * (b / 2 - copriferro2) - Af1 * sigma_a1 * (b / 2 - copriferro);
            else if (csi <= 1.25 * b / h) // Rottura del conglomerato cementizio compresso e snervamento dell’armatura tesa 
                Mu_Ris = 0.8 * B * sigmab_primo * (b / 2 * x - 0.4 * x * x) + Af2 * sigma_a2 * (b / 2 - copriferro2) - Af1 * sigma_a1 * (b / 2 - copriferro);
            else                                                                        // Sezione compressa
                Mu_Ris = Af2 * sigma_a2 * (b / 2 - copriferro2) - Af1 * sigma_a1 * (b / 2 - copriferro);

            return Mu_Ris;
        }

        /// <summary>
        /// Sforzo normale ultimo della sezione.
        /// </summary>
        public double getNun()
        {
            // Axial capacity with concrete strength reduced by 1.25, over a D by D area. For
            // example, D=40, Rb_primo=14 and Aft+Afc=20 at Ra_star=391 give 17920 + 7820 = 25740.
            // SLU uses it to cap Nu in domains 4 and above.
            double ftdm = Rb_primo / 1.25;
            double areaf1 = Aft, areaf2 = Afc;
            double Nun = D * D * ftdm + (areaf1 + areaf2) * Ra_star;

            return Nun;
        }

        /// <summary>
        /// Gives one point of the N-M interaction curve for depth xco. It uses local stresses only,
        /// so neither the shared arrays nor the stress fields change; pMx is always 0.
        /// </summary>
        public void getDomainPoint(double xco, out double pNu, out double pMx, out double pMy)
        {
            pMx = 0;
            double sigmaaf, sigmab, sigmaac;
            getSigmaSLU(xco, out sigmaaf, out sigmab, out sigmaac);
            pNu = fNu(xco, sigmaaf, sigmab, sigmaac);
            pMy = fMu(xco, sigmaaf, sigmab, sigmaac);
        }

        /// <summary>
        /// Verifica della sezione per SLU.
        /// </summary>
        public override void SLU(double N, double Mx, double My)
        {
            double xco1, xco2, xco3;

            double Nun = getNun();
            double Af1 = Aft, Af2 = Afc;

            // The loads must be stored before any bisection, because fSLU reads SN and My for its
            // residuals.
            SN = N;
            sezStructCA.Mx = Mx;
            sezStructCA.My = My;
            // Resets all three check slots so that a skipped check leaves a zero safety factor.
            ver_coeffmin = 0;
            Ks[0] = Ks[1] = Ks[2] = 0;
            Nu[0] = Nu[1] = Nu[2] = 0;
            Mu[0] = Mu[1] = Mu[2] = 0;
            xcl[0] = xcl[1] = xcl[2] = 0;

            // Pure axial load uses the full D by D section at full strengths. The ±10000 depth
            // marks the neutral axis as far outside the section.
            if (Mx == 0 && My == 0)                      //SLU per sola normale
            {
                Nu[0] = D * D * Rb_primo + (Af2 + Af1) * Ra_star;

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

                // With N zero this double division yields a non-finite value rather than throwing.
                Ks[0] = Math.Abs(Nu[0] / N);
            }
            else
            {
                double x1, x2;

                x1 = 0;
                // The neutral-axis depth is searched between 0 and twice the diameter.
                x2 = D * 2;
                sezStruct.AddLog("{Rett: B=" + D.ToString() + " H=" + D.ToString());
                sezStruct.AddLog("Ra_star=" + Ra_star.ToString() + " Rb_primo=" + Rb_primo.ToString() + " Ea=" + Ea.ToString());
                sezStruct.AddLog("Aft=" + Aft.ToString() + " Afc=" + Afc.ToString());
                sezStruct.AddLog("copr=" + copriferro.ToString() + " copr2=" + copriferro2.ToString());
                if (BisezioneSLU(1, x1, x2, out xco1)) // Verifica a presso flessione retta
                {
                    // fSLU is evaluated again at the root so that Nu, Mu, dominio and the stress
                    // fields describe xco1. The safety factor is then the moment ratio Mu/My at
                    // the axial force N.
                    fSLU(1, xco1);
                    sezStruct.AddLog("x=" + xco1.ToString());
                    Ks[0] = Math.Abs(Mu[0] / My);
                    sezStruct.AddLog("Mu=" + Mu[0].ToString());
                    xcl[0] = xco1;
                }
                sezStruct.AddLog("}");
                // With N zero, checks 2 and 3 are skipped; this also avoids the division by SN in
                // fSLU ver 3.
                if (N != 0)    // se inflettente retta salta le verifiche successive
                {
                    if (BisezioneSLU(2, x1, x2, out xco2))            // Verifica a presso flessione deviata
                    {
                        fSLU(2, xco2);

                        // In domains 4 and above, the axial capacity found is limited to getNun.
                        if (dominio[1] >= 4 && Nu[1] > Nun)
                            Nu[1] = Nun;

                        Ks[1] = Math.Abs(Nu[1] / N);
                        xcl[1] = xco2;
                    }

                    if (BisezioneSLU(3, x1, x2, out xco3))            // Verifica a presso flessione deviata e ricalcolo del coefficiente di sicurezza
                    {
                        fSLU(3, xco3);

                        if (dominio[2] >= 4 && Nu[2] > Nun)
                            Nu[2] = Nun;

                        // Ratio of resistance to load vector lengths at constant eccentricity. For
                        // example, Nu=1200 and Mu=500 give 1300; against N=600 and My=250 (650)
                        // the factor is 2.
                        Ks[2] = Math.Abs(Math.Sqrt(Nu[2] * Nu[2] + Mu[2] * Mu[2]) / Math.Sqrt(N * N + My * My));
                        xcl[2] = xco3;
                    }
                }
            }
            // The reported stresses are those of the last fSLU call, or of the pure axial branch.
            sigmacmax = sigmac = sigmab_primo;
            sigmaftmax = sigmaf = sigmaa;
            sigmafcmax = sigmaa_primo;
            // Runs only after all Ks entries are set.
            CalcKsMin();
        }

        /// <summary>
        /// Calcolo armatura di progetto per SLU.
        /// </summary>
        public void SLUProgetto(double N, double Mx, double My)
        {
            double B = D, H = D, h = Geth(),
                    x, csi;

            // The design moment is the applied moment amplified by sluKs.
            double msd = My * sluKs;
            double msda = 0.0;
            double msdf = 0.0;
            if (N == 0)
            {
                // The neutral-axis depth is fixed at 0.25931 h, and the bar areas are derived from
                // that depth.
                csi = 0.25931;
                x = csi * h;

                sigmaa_primo = Ra_star;
                sigmaa = Ra_star;
                sigmab_primo = Rb_primo;
                double denf1 = sigmaa_primo * (h - 0.8 * x + copriferro2);
                // Moment left after the concrete block (0.8x deep, resultant at 0.32x) is carried
                // by compressed bars. msdf stays zero when the concrete alone suffices.
                double msdf1 = msd - 0.8 * x * B * sigmab_primo * (h - 0.32 * x);
                if (msdf1 > 0) msdf = msdf1 / denf1; else msdf = 0;
                // Tensile bars balance the concrete force plus the compressed-bar force.
                msda = (0.8 * x * B * sigmab_primo + msdf * sigmaa_primo) / sigmaa;
            }
            else                              // Sezione pressoinflessa
            {
                // r is the eccentricity My/N.
                double r = My / N, N1;
                double portata = sluKs;

                csi = 0.25931;
                x = csi * h;

                double mrd5 = 0.8 * x * B * Rb_primo * (h - 0.4 * x);
                // mrd4 is the factored axial force times its lever arm about the tensile bars;
                // compressed steel is needed only where it exceeds the concrete moment mrd5.
                double mrd4 = portata * N * (r + H/2 - copriferro);

                // Tensile steel from axial equilibrium: concrete force minus the factored N,
                // divided by Ra_star.
                msda = (0.8 * x * B * Rb_primo - portata * N) / Ra_star;


                if (mrd5 < mrd4)
                    msdf = (mrd4 - mrd5) / (Ra_star * (h - copriferro2));
                else
                    msdf = 0;

                // Same check with the unfactored N; it gives the alternative compressed area
                // msdf1.
                N1 = N * (r + H/2 - copriferro);
                double msdf1;
                if (mrd5 < N1)
                    msdf1 = (N1 - mrd5) / (Ra_star * (h - copriferro2));
                else
                    msdf1 = 0;



                // Alternative tensile area from moment equilibrium about mid-depth. Whichever pair
                // gives the larger tensile area is kept.
                double msda1 = (portata * My - (0.8 * x * B * Rb_primo + msdf1 * Ra_star) * (H / 2 - 0.4 * x) - msdf1 * Ra_star * (0.4 * x - copriferro2)) / (Ra_star * (h - H/2));

                if (msda1 > msda)
                {
                    msda = msda1;
                    msdf = msdf1;
                }
            }
        }

        /// <summary>
        /// Calcolo delle tensioni alle tensioni ammissibili.
        /// </summary>
        /// <param name="N">Sforzo normale</param>
        /// <param name="Mx">Momento Mx</param>
        /// <param name="My">Momento flettente</param>
        public void TA(double N, double Mx, double My)
        {

            double h = Geth(),           // Altezza della sezione
                    B = D,
                    b = D;

            double Af1 = Aft,      // Area ferri superiori.
                    Af2 = Afc;      // Area ferri inferiori.       

            // The outputs are cleared so that load cases handled by neither branch report zeros.
            double tmpval = 0.0;
            sezStructCA.xc = tmpval;
            sezStructCA.sa2 = tmpval;
            sezStructCA.sa1 = tmpval;

            if (N == 0 && Mx == 0 && My != 0)
            {
                // With no tensile bars, pure bending returns leaving the zeros.
                if (Aft < 1.0E-6) return;

                double ni = coeff_n * (Af1 + Af2) / B;
                double si = (Af1 * h + Af2 * copriferro2) / (Af1 + Af2);

                // Cracked neutral axis: the positive root of B x²/2 = coeff_n ΣAf (d - x). For
                // example, B=40, coeff_n=15, Af1=10, Af2=0 and h=36 give ni=3.75 and x ≈ 13.1.
                double ktd = ni * (-1 + Math.Sqrt(1 + 2 * si / ni));
                double Jid = B * ktd * ktd * ktd / 3.0 + coeff_n * Af1 * (h - ktd) * (h - ktd) + coeff_n * Af2 * (ktd - copriferro2) * (ktd - copriferro2);

                double sigma_c2_ = My * ktd / Jid;
                double sigma_s1_ = coeff_n * My * (h - ktd) / Jid;
                // The compressed-bar stress is scaled from the concrete edge stress in proportion
                // to distance, with the sign flipped.
                double sigma_s2_ = -coeff_n * sigma_c2_ * (ktd - copriferro2) / ktd;

                sezStructCA.sc = sigma_c2_;
                sezStructCA.sa1 = sigma_s1_;
                sezStructCA.sa2 = sigma_s2_;

                sezStructCA.xc = ktd;
                return;
            }
            else if (N != 0 && Mx == 0 && My != 0)
            {
                // Combined axial force and moment are delegated to the base GetPFlsR* routines,
                // with stresses read at fibres ±D/2 from the centre.
                sezStructCA.xc = GetPFlsRXc(My, N);
                sezStructCA.sc = GetPFlsRSigmaC(My, N, sezStructCA.xc, D / 2);
                sezStructCA.sa1 = GetPFlsRSigmaF(My, N, sezStructCA.xc, D / 2);
                sezStructCA.sa2 = GetPFlsRSigmaF(My, N, sezStructCA.xc, -D / 2);

                return;
            }
        }

        public bool IsSmallEccentricita()
        {
            double R = D / 2;
            // R/4 is the core radius of a full circle; both eccentricities must fall inside it.
            if (ex <= R / 4.0 && ey <= R / 4.0)
                return true;
            else
                return false;
        }

        public override double GetSx(double x)
        {
            double h = Geth();
            // Static moment of the cracked homogenised section about depth x, with a concrete
            // strip of width D.
            double Sx_id = D * x * x / 2 + coeff_n * Afc * (x - copriferro2) - coeff_n * Aft * (h - x);

            return Sx_id;
        }

        public override double GetJx(double x)
        {
            double h = Geth();
            double Jx_id = D * x * x * x / 3.0 + coeff_n * Afc * (x - copriferro2) * (x - copriferro2) + coeff_n * Aft * (h - x) * (h - x);
            return Jx_id;
        }

        public override double GetAx(double x)
        {
            return D * x;
        }

        public override double GetSsup()
        {
            double h = Geth();
            // Static moment about the top edge, using a depth of h + copriferro.
            double Sost = D * (h + copriferro) * (h + copriferro) / 2 + coeff_n * Afc * copriferro2 + coeff_n * Aft * h;
            return Sost;
        }

        public override double GetJy(double y)
        {
            double h = Geth();
            double Jy = D * y * y * y / 3.0 + D * (h + copriferro - y) * (h + copriferro - y) * (h + copriferro - y) / 3.0 + coeff_n * Afc * (y - copriferro2) * (y - copriferro2) + coeff_n * Aft * (h - y) * (h - y);
            return Jy;
        }

        public override double GetYgo()
        {
            return D / 2;
        }

        public override double GetJgo()
        {
            // Square-section inertia with side D.
            return D * D * D * D / 12.0;
        }

        public override double GetFlsRXc()
        {
            // Same cracked-axis root as in TA. With Aft + Afc zero, ss becomes 0/0 and the result
            // is NaN.
            double aa = coeff_n * (Aft + Afc) / D;
            double ss = (Aft * Geth() + Afc * copriferro2) / (Aft + Afc);

            double kt = aa * (-1 + Math.Sqrt(1 + 2 * ss / aa));
            return kt;
        }

        public override double GetTauMax(double T)
        {
            // Shear stress over width D with lever arm h - x/3.
            return T / (D * (Geth() - GetFlsRXc() / 3.0));
        }

        public override double getXct()
        {
            double yb = 0;
            double hf = D;
            // Uncracked axis with tension concrete weighted by coeff_n1. With yb=0 and hf=D the yb
            // terms vanish, leaving hft x² + bmf x + cmf = 0, of which the positive root is taken.
            // coeff_n1 equal to 1 makes hft zero.
            double hft = D - coeff_n1 * D;
            double bmf = 2.0 * (coeff_n1 * D * yb - coeff_n1 * hf * yb + coeff_n * Afc + coeff_n * Aft + coeff_n1 * hf * D);
            double cmf = coeff_n1 * hf * yb * yb - coeff_n1 * D * yb * yb - 2 * coeff_n * Afc * copriferro - 2 * coeff_n * Aft * (D - copriferro) - coeff_n1 * hf * D * D;
            double xct = (-bmf + Math.Pow(Math.Pow(bmf, 2) - 4 * hft * cmf, 0.5)) / (2 * hft);

            return xct;
        }

        public override double getIct()
        {
            double yb = 0;
            double hf = D;
            double hft = D - D * coeff_n1;
            double bmf = 2.0 * (coeff_n1 * D * yb - coeff_n1 * hf * yb + coeff_n * Afc + coeff_n * Aft + coeff_n1 * hf * D);
            double cmf = coeff_n1 * hf * yb * yb - coeff_n1 * D * yb * yb - 2 * coeff_n * Afc * copriferro - 2 * coeff_n * Aft * (D - copriferro) - coeff_n1 * hf * D * D;
            // xct is recomputed exactly as in getXct before the inertia is taken about it.
            double xct = (-bmf + Math.Pow(Math.Pow(bmf, 2) - 4 * hft * cmf, 0.5)) / (2 * hft);
            // The yb term vanishes because D - hf is zero.
            double jct = D * Math.Pow(xct, 3) / 3 + coeff_n1 * hf * Math.Pow(D - xct, 3) / 3 + coeff_n1 * (D - hf) * Math.Pow(yb - xct, 3) / 3 + coeff_n * Aft * Math.Pow(D - copriferro - xct, 2) + coeff_n * Afc * Math.Pow(xct - copriferro, 2);

            return jct;
        }

        public override double calcWk(double fi, double sigmaft, double fctm, ref double sm, ref double epsm)
        {
            // Lengths are scaled by 10, areas by 100 and inertias by 10000, while Ea is divided by
            // 10, so every term below shares one unit system.
            sigmaft = Math.Abs(sigmaft);
            fctm /= 1.2;
            double a, i, defo_esc;
            a = copriferro * 10;
            i = interferro * 10;
            double hx = GetHTot() * 10;
            double H = D * 10;
            double af = Aft * 100;
            double ict = getIct() * 10000;
            double xct = getXct() * 10;
            double xipt = GetFlsRXc();
            // jid is the cracking moment: the reduced fctm times the uncracked inertia over the
            // distance to the tensile edge.
            double jid = fctm * ict / (coeff_n1 * (hx - xct));
            double jx = GetJx(xipt) * 10000;
            double sipt = xipt * 10;
            double Es = Ea / 10;

            // Steel stress at first cracking, from the cracking moment on the cracked section at
            // the bar depth.
            defo_esc = coeff_n * jid / jx * (hx - sipt - a);

            double defo_esc1 = 1.0;
            double defo_esc2 = 1.0;

            // When sigmaft is not positive, epsm keeps its incoming ref value.
            if (sigmaft > 1.0E-6) epsm = (sigmaft / Es) * (1 - defo_esc1 * defo_esc2 * (defo_esc / sigmaft) * (defo_esc / sigmaft));

            // Mean strain is never taken below 0.4 of the bare steel strain.
            if (epsm < 0.4 * (sigmaft / Es)) epsm = 0.4 * (sigmaft / Es);

            double term1 = a + 7.5 * fi;
            double term2 = (hx - sipt) / 2;
            double mintt = Math.Min(term1, term2);
            // Effective tension area: width H times the smaller of a+7.5fi and half the tensile
            // depth.
            double Asd = H * mintt;
            double term31 = 0.4;
            double term32 = 0.125;
            double ro_eff = af / Asd;
            // Crack spacing: twice (cover plus a tenth of the spacing i), plus 0.4*0.125*fi over
            // the effective ratio. The width is then 1.7 times the mean strain times the spacing.
            sm = 2 * (a + i / 10) + (term31 * term32 * fi) / ro_eff;
            double wc = 1.7 * epsm * sm;
            return wc;
        }

        public override double calcM1f(double sigmactmax)
        {
            double m1f = 0.0;
            double ict = getIct();
            double xct = getXct();
            // Cracking moment from the allowed tensile stress on the uncracked section, at
            // distance D - xct from the axis.
            m1f = sigmactmax * ict / (coeff_n1 * (D - xct));
            return m1f;
        }

        public override double getVar(string name)
        {
            // The name match is case-sensitive, and a null name throws before any match; unknown
            // names go to the base.
            if (name.Equals("D"))
                return D;
            else if (name.Equals("Afu"))
                return Afu;
            else
                return base.getVar(name);
        }
    } // End Of Class sezCircCA.
} // End Of Namespace selbeZa.
