/*
 * Models a reinforced concrete T section, flange on top, built on the rectangular section: s_ala
 * is the flange thickness and s_nerv the web width. Geometry methods measure depths from the top
 * edge and add the bars as coeff_n times Aft at depth h from Geth() and Afc at copriferro2.
 * getSigmaSLU, fNu and fMu turn a neutral-axis depth into bar and concrete stresses, axial force
 * and moment, handing over to the base while the axis stays in the flange. SLU searches that depth
 * and fills Nu, Mu, Ks and xcl; TA covers allowable-stress pure bending.
 */
using System;

namespace selbeZa
{

    /// <summary>
    /// Classe per la gestione della Sezione a T in c.a.
    /// </summary>
    public class sezTCA : sezRettCA
    {
        public double s_ala, s_nerv;

        public sezTCA(string Nome, double Larg, double Alt, double s_ala, double s_nerv) : base(Nome, Larg, Alt)
        {
            this.s_ala = s_ala;
            this.s_nerv = s_nerv;
            // Outline runs counter-clockwise from the web's bottom-left corner; e.g. Larg 100, Alt
            // 50, s_ala 10, s_nerv 20 give a web spanning x 40 to 60 and a flange spanning y 40 to
            // 50.
            Vertici.vertici.Add(new point3D(Larg / 2 - s_nerv / 2, 0));
            Vertici.vertici.Add(new point3D(Larg / 2 + s_nerv / 2, 0));
            Vertici.vertici.Add(new point3D(Larg / 2 + s_nerv / 2, Alt - s_ala));
            Vertici.vertici.Add(new point3D(Larg, Alt - s_ala));
            Vertici.vertici.Add(new point3D(Larg, Alt));
            Vertici.vertici.Add(new point3D(0, Alt));
            Vertici.vertici.Add(new point3D(0, Alt - s_ala));
            Vertici.vertici.Add(new point3D(Larg / 2 - s_nerv / 2, Alt - s_ala));
        }

        public sezTCA(sezTCA sez) : base(sez)
        {
            s_ala = sez.s_ala;
            s_nerv = sez.s_nerv;
        }

        
        /// <summary>
        /// Larghezza minima utilizzata per il calcolo del ParShear, e del ParBend
        /// </summary>
        /// <returns></returns>
        public override double GetBmin()
        {
            return s_nerv;
        }

        /// <summary>
        /// Larghezza minima utilizzata per il calcolo del ParShear, e del ParBend
        /// </summary>
        /// <returns></returns>
        public override void SetBmin(double value)
        {
            // The minimum width is the web width itself, so every area or inertia computed later
            // uses the new value.
            s_nerv = value;
        }




        private bool IsSmallEccentricita()
        {
            if (Xgo + ex < 5 && Ygo + ey < 5)
                return true;
            else
                return false;
        }

        public override double GetAreaTot()
        {
            // Web below the flange plus the flange; the example sizes give 20*40 + 10*100 = 1800.
            return (s_nerv * (Alt - s_ala) + s_ala * Larg);
        }

        public override double GetAi()
        {
            return GetAreaTot() + coeff_n * (Afc + Afc);
        }

        public override double GetSx(double x)
        {
            // First moment about an axis at depth x: concrete and Afc above it count positive and
            // Aft below it negative, so it is zero where the two sides balance.
            double h = Geth();
            return (
                Larg * s_ala * (x - s_ala / 2) +
                s_nerv / 2 * (x - s_ala) * (x - s_ala) +
                coeff_n * Afc * (x - copriferro2) -
                coeff_n * Aft * (h - x));
        }

        public override double GetJx(double x)
        {
            // A full-width block of depth x minus the two overhang strips below the flange, then
            // the homogenized bars.
            double h = Geth();
            return (
                Larg * Math.Pow(x, 3) / 3 -
               (Larg - s_nerv) * Math.Pow(x - s_ala, 3) / 3 +
                coeff_n * Afc * (x - copriferro2) * (x - copriferro2) +
                coeff_n * Aft * (h - x) * (h - x));
        }

        public override double GetAx(double x)
        {
            return (Larg * x);
        }

        public override double GetSsup()
        {
            // First moment about the top edge: the web over the full height Alt plus two overhangs
            // of width (Larg - s_nerv)/2.
            double h = Geth();
            return (s_nerv * Alt * Alt / 2 +
                2 * ((Larg - s_nerv) / 2 * s_ala * s_ala / 2) +

                coeff_n * Aft * h +
                coeff_n * Afc * copriferro2);
        }

        public override double GetJy(double y)
        {
            double h = Geth();
            // Parallel-axis terms: J1 for the full-height web centred at Alt/2, J2 for one
            // overhang, counted twice.
            double J1 = (s_nerv * (Alt * Alt * Alt / 12.0) + (s_nerv * Alt) * Math.Pow(Alt / 2 - y, 2));
            double J2 = ((Larg - s_nerv) / 2 * s_ala * s_ala * s_ala / 12.0) + (((Larg - s_nerv) / 2 * s_ala) * Math.Pow(y - s_ala / 2, 2));
            return J1 + 2 * J2 +
                  coeff_n * Afc * (y - copriferro2) * (y - copriferro2) +
                coeff_n * Aft * (h - y) * (h - y);
        }

        public override double GetYgo()
        {
            // Concrete-only centroid depth; the example sizes give S1 = 80*100/2 + 20*2500/2 =
            // 29000 and A1 = 1800, so ygo is about 16.1.
            double S1 = (Larg - s_nerv) * s_ala * s_ala / 2 + s_nerv * Alt * Alt / 2;
            double A1 = (Larg - s_nerv) * s_ala + s_nerv * Alt;
            return S1 / A1;
        }
        public override double GetJgo()
        {
            double B = Larg - s_nerv;
            double b = s_nerv;
            double H = Alt;
            double h = s_ala;
            double ygo = GetYgo();
            // Each part's inertia about ygo as its piece above plus its piece below that depth;
            // the bars are left out.
            return B * (Math.Pow(ygo, 3) / 3 - Math.Pow(ygo - h, 3) / 3) +
                   b * (Math.Pow(ygo, 3) / 3 + Math.Pow(H - ygo, 3) / 3);
        }

        
        /// <summary>
        /// Fills the Aft stress sigma_a1, the Afc stress sigma_a2 and the concrete stress for axis
        /// depth x, choosing the case by csi = x / h, then clips each at its design strength.
        /// </summary>
        public void getSigmaSLU(double x, out double sigma_a1, out double sigma_a2, out double sigmab_primo)
        {
            double h = Geth();
            double B = Larg;
            double H = Alt;
            double csi = x / h;

           
            //Se x necessario prima verificare che rimanga all'interno della soletta
            if (x <= s_ala)
            {
                // With the axis inside the flange the compressed zone is a rectangle of width
                // Larg, so the base rules apply.
                base.getSigmaSLU(x, out sigma_a1, out sigma_a2, out sigmab_primo);
                return;
            }


            // csi_lim is the depth ratio where a top strain of 0.0035 meets a tension-bar strain
            // of Ra_star/Ea; unless a branch below overrides them, all three stresses stay at
            // design strength.
            csi_lim = 0.0035 * Ea / (Ra_star + 0.0035 * Ea);
            sigma_a1 =Ra_star;
            sigma_a2 = Ra_star;
            sigmab_primo =Rb_primo;

            if (csi < 0) //Trazione 
            {
                double x_lim = (Ra_star * h - 0.010 * Ea * copriferro2) /
                               (0.010 * Ea - Ra_star);
                if (Math.Abs(x) <= x_lim)
                    sigma_a2 = 0.010 * Ea * (Math.Abs(x) + copriferro2) / (Math.Abs(x) + h);
                else
                    sigma_a2 = Ra_star;
                
            }
            else if (csi >= 0 && csi <= 0.1667)
            {

                // The compressed-bar strain follows the line through 0.010 at the tension bars;
                // e.g. h 50, x 5, copriferro2 3 gives 0.010*2/45, about 0.00044.
                sigmab_primo = 10 * Rb_primo / Math.Pow(h - x, 2) * (x * h - 3.5 * x * x);
                sigma_a2 = 0.010 * Ea * (x - copriferro2) / (h - x);
            }
            else if (csi > 0.1667 && csi <= 0.2593)
            {
                // Bars no deeper than x_lim have reached Ra_star/Ea in compression, so they take
                // Ra_star.
                double x_lim = x - (Ra_star / (0.010 * Ea) * (h - x));
                if (copriferro2 <= x_lim)
                    sigma_a2 = Ra_star;
                else
                    sigma_a2 = 0.010 * Ea * (x - copriferro2) / (h - x);
            }
            else if (csi > 0.2593 && csi <= csi_lim)
            {
                
            } 
            else if (csi > csi_lim && csi <= 1)
            {
                // Top strain is held at 0.0035, so the tension-bar stress stays below Ra_star.
                sigma_a1 = 0.0035 * Ea * (h - x) / x;
            }
            else if (csi > 1 && csi <= H / h)
            {
                sigma_a1 = 0.0035 * Ea * (    x - h) / x;
            }
            else if (csi > H / h) //Pressione molto piccola
            {
                // Whole section compressed: the strain line passes through 0.0020 at depth
                // 3*Alt/7.
                sigma_a1 = 0.0020 * Ea * (x - h) / (x- 3 * H/7);
            }

            if (sigma_a1 > Ra_star) sigma_a1 = Ra_star;
            if (sigma_a2 > Ra_star) sigma_a2 = Ra_star;
            if (sigmab_primo > Rb_primo) sigmab_primo = Rb_primo;
            return;
        }

        /// <summary>
        /// Axial resistance: the web block is 0.8*x deep, the overhangs count whole, and Aft
        /// changes from tension to compression once x passes h.
        /// </summary>
        private double fNu(double x, double sigma_a1, double sigma_a2, double sigmab_primo)
        {
            double B = Larg;
            double h = Geth();
            double H = Alt;
            double h2 = s_ala;
            double b2 = s_nerv;
            double B2 = B - b2;
            double csi = x / h;
            double Ac = 0.8 * b2 * x + B2 * h2;

            if (x <= s_ala)
                return base.fNu(x, sigma_a1, sigma_a2, sigmab_primo);

            double nu;
            if (csi < 0) //Trazione                    
                nu = -Aft * sigma_a1 - Afc * sigma_a2;
            else if(csi <= 1)
                nu  = Ac * sigmab_primo + Afc * sigma_a2 - Aft * sigma_a1;
            else if(csi <= H/h)
                nu = Ac * sigmab_primo + Afc * sigma_a2 + Aft * sigma_a1;
            else if (csi <= 1.25*H/h)
                nu =  Ac * sigmab_primo + Afc * sigma_a2 + Aft * sigma_a1;
            else //Compressione
                nu = (b2 * H + B2 * h2) * sigmab_primo + Afc * sigma_a2 + Aft * sigma_a1;

            return nu;
        }

        /// <summary>
        /// Moment about the tension bars, each force times its lever arm, with the web block
        /// centroid at 0.4*x; in the csi &lt; 0 case it is taken about mid-height directly.
        /// </summary>
        private double fMu(double x, double sigma_a1, double sigma_a2, double sigmab_primo)
        {
            double B = Larg;
            double h = Geth();
            double H = Alt;
            double h2 = s_ala;
            double b2 = s_nerv;
            double B2 = B - b2;

            double Mu = 0;

            double csi = x / h;
            
            if (x <= s_ala)
                return base.fMu(x, sigma_a1, sigma_a2, sigmab_primo);

            if (csi < 0)
            {
                Mu = Aft * sigma_a1 * (h - H / 2) +
                     Afc * sigma_a2 * (copriferro2 - H/2);
               
            }
            else if (csi <= 1)
            {
                 Mu = (0.8 * b2 * x * (h - 0.4 *x) + B2* h2 / 2 * (h - h2 /2)) * sigmab_primo +
                      Afc * sigma_a2 * (h - copriferro2);
            }
            else if (csi <= H/h)
            {
                Mu = (0.8 * b2 * x * (h - 0.4 * x) + B2 * h2 * (h - h2 / 2)) * sigmab_primo +
                       Afc * sigma_a2 * (h - copriferro2);
            }
            else if (csi <= 1.25*H/h)
            {
                Mu = (B2 * h2 * (h - h2 / 2)+ 0.8 * b2 * x*(h - 0.4*x)) * sigmab_primo +
                      Afc * sigma_a2 * (h - copriferro2);
            }
            else
            {
                Mu = (B2 * h2 * (h - h2 / 2) + b2 * H * (h - H / 2)) * sigmab_primo +
                      Afc * sigma_a2 * (h - copriferro2);
            }

            

            if (csi >= 0)
            {
                double Nu = fNu(x, sigma_a1, sigma_a2, sigmab_primo);
                // Shifts the moment reference by H/2 - copriferro, subtracting Nu times that
                // distance; skipped for csi < 0.
                Mu -= Nu * (H / 2 - copriferro);
            }

            return Mu;
        }

        /// <summary>
        /// One point of the uniaxial interaction domain for axis depth xco; pMx is always 0.
        /// </summary>
        public void getDomainPoint(double xco, out double pNu, out double pMx, out double pMy)
        {
            getSigmaSLU(xco, out double sigma_a1, out double sigma_a2, out double sigmab_primo);
            pNu = fNu(xco, sigma_a1, sigma_a2, sigmab_primo);
            pMy = fMu(xco, sigma_a1, sigma_a2, sigmab_primo);
            pMx = 0;
        }
        private double getNun()
        {
            // Axial cap: all concrete at Rb_primo/1.25 plus all bars at Ra_star, applied by SLU
            // when dominio is 4 or more.
            double Ac     = s_nerv * Alt + (Larg - s_nerv) * s_ala;
            double Asta   = Aft + Afc;
            double Rc     = (Rb_primo / 1.25);
            return Ac * Rc + Asta * Ra_star;
        }

        /// <summary>
        /// Per le combinazioni allo SLU, mantiene x all'interno della soletta
        /// </summary>
        /// <param name="N">In Nmm</param>
        /// <param name="Mx"></param>
        /// <param name="My"></param>
        public override void SLU(double N, double Mx, double My)
        {
            double Nun = getNun();
            // Every result slot is zeroed first, so a search that finds no axis leaves 0 in its
            // Ks, Nu, Mu and xcl.
            SN = N; sezStructCA.Mx = Mx; sezStructCA.My = My;
            ver_coeffmin = 0;
            Ks[0] = Ks[1] = Ks[2] = 0;
            Nu[0] = Nu[1] = Nu[2] = 0;
            Mu[0] = Mu[1] = Mu[2] = 0;
            xcl[0] = 0;
            xcl[1] = 0;
            xcl[2] = 0;

            if (Mx == 0 && My == 0)
            {
                // Pure axial case: xcl of +10000 or -10000 marks full compression or full tension,
                // and the capacity uses the full Larg by Alt rectangle.
                Nu[0] = Larg * Alt * Rb_primo + (Afc + Aft) * Ra_star;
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
                double x, x_a, x_b;

                x_a = 0;
                // The axis depth is searched from the top edge down to twice the height.
                x_b = 2 * Alt;

                sezStruct.AddLog("{SezT: B=" + Larg + " H=" + Alt + " ala=" + s_ala + " nerv=" + s_nerv);
                sezStruct.AddLog("My=" + My);
                sezStruct.AddLog("Ra_star=" + Ra_star + " Rb_primo=" + Rb_primo + " Ea=" + Ea);
                sezStruct.AddLog("Aft=" + Aft + " Afc=" + Afc);
                sezStruct.AddLog("copr=" + copriferro + " copr2=" + copriferro2 );

                // Case 1 compares moments: Ks[0] = |Mu[0]/My|.
                if (BisezioneSLU(1, x_a, x_b, out x))
                {
                    sezStruct.AddLog("x=" + x);
                    fSLU(1, x);
                    sezStruct.AddLog("Mu=" + Mu[0]);
                    Ks[0] = Math.Abs(Mu[0] / My);
                    xcl[0] = x;

                }
                sezStruct.AddLog("}");
                // Cases 2 and 3 run only with axial force; case 2 compares axial forces, case 3
                // vector lengths, e.g. Nu 300, Mu 400 against N 60, My 80 give Ks[2] = 500/100 =
                // 5.
                if (N != 0)
                {
                    if (BisezioneSLU(2, x_a, x_b, out x))
                    {
                        fSLU(2, x);
                        if (dominio[1] >= 4 && Nu[1] > Nun)
                            Nu[1] = Nun;

                        Ks[1] = Math.Abs(Nu[1] / N);
                        xcl[1] = x;
                    }
                    if (BisezioneSLU(3, x_a, x_b, out x))
                    {
                        fSLU(3, x);
                        if (dominio[2] >= 4 && Nu[2] > Nun)
                            Nu[2] = Nun;
                        Ks[2] = Math.Abs(Math.Sqrt(Nu[2] * Nu[2] + Mu[2] * Mu[2]) / Math.Sqrt(N * N + My * My));
                        xcl[2] = x;
                    }
                }
                
            }
            sigmac = sigmacmax = sigmab_primo;
            sigmaf = sigmaftmax = sigmaa;
            sigmafcmax = sigmaa_primo;


            CalcKsMin();
        }

        /// <summary>
        /// Allowable-stress result for My alone; any other combination changes nothing.
        /// </summary>
        public  void TA(double N, double Mx, double My)
        {
            if (N == 0 && Mx == 0 && My != 0)
            {
                double B = Larg;
                double h = Geth();
                double H = Alt;
                double h2 = s_ala;
                double b2 = s_nerv;
                double B2 = B - b2;
                
                double a = b2 / 2;
                double b = B2 * h2 + coeff_n * (Aft + Afc);
                double c = B2 /2 * h2 * h2 + coeff_n * (Aft *h+ Afc * copriferro2);
                // Positive root of (s_nerv/2)*xc^2 + b*xc - c = 0, the zero first moment of
                // flange, web and homogenized bars.
                double xc = (-b + Math.Sqrt(b*b+4*a*c))/(2*a);
                double J = B * xc * xc * xc/3 -(B-b2) *Math.Pow(xc - h2,3)/3 +coeff_n * (
                    Aft *(h-xc)*(h-xc)+Afc*(xc-copriferro2)*(xc-copriferro2));
                sc = My * xc / J;
                sa1 = coeff_n* My / J *(h - xc);
                sa2 = coeff_n * My / J * (copriferro2 - xc);
                sezStructCA.xc = xc;
                return;
            }
        }

        public override double GetFlsRXc()
        {
            // Centroid depth of the flange alone plus the homogenized bars.
            return ((Larg * s_ala * s_ala / 2 + coeff_n * (Aft * Geth() + Afc * copriferro2)) /
                     (Larg * s_ala + coeff_n * (Aft + Afc)));
        }

        public override double GetTauMax(double T)
        {
            // Shear over the web width with lever arm s_ala - copriferro - xc/3, where xc comes
            // from GetFlsRXc.
            return (T / (s_nerv * (s_ala - copriferro - GetFlsRXc()/3)));
        }

        public override double getVar(string name)
        {
            // "b" gives the web width and "s" the flange thickness; other names go to the base.
            if (name.Equals("b"))
                return s_nerv;
            else if (name.Equals("s"))
                return s_ala;

            return base.getVar(name);
        }
    }
}
