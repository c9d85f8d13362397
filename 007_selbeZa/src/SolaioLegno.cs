/*
 * Checks a floor made of main beams, optional secondary beams and an optional deck layer. Verifica
 * first sets the material factors by service class and computes the section properties. It then
 * picks the moment divisors from the support type, runs the ultimate checks for each enabled layer
 * and finally the deflection checks. Each check rebuilds the G1 field from the self-weight of the
 * layers it carries, so a G1 set by the caller is overwritten. Results stay in public fields, with
 * the verSLU/verSLE strings holding failure text, "Verifica soddisfatta" for a passed ultimate
 * check, or "-".
 */
using selbeZa;
using System;

namespace selbeZa
{
    public class SolaioLegno
    {
        /// <summary>
        /// Span of the main beams; the ultimate checks use it as given, while verificaSLE
        /// multiplies it by 100 before the deflection formula and the L/300 limit.
        /// </summary>
        public double luce = 4;

        // TRAVI PRINCIPALI
        public double Bp = 12;
        /// <summary>
        /// With Bp, the sides of the main-beam section; calcG1 divides them by 100,
        /// calcCaratteristiche uses them directly.
        /// </summary>
        public double Hp = 16;
        /// <summary>
        /// Main-beam spacing: turns the area load into a line load per beam and is the span of the
        /// secondary beams and, without them, of the deck.
        /// </summary>
        public double Ip = 60;
        public double Rp = 1;
        public double Gp = 3.2;
        public double Ep = 9000;
        public double fmkp = 18;
        public double fvkp = 2;
        /// <summary>
        /// The default is overwritten by calcResistenze for classe 0 to 2; stresses are compared
        /// against fmkp multiplied by this value.
        /// </summary>
        public double gammaMp = 1.5;

        // TRAVI SECONDARIE
        public double Bs = 12;
        public double Hs = 16;
        /// <summary>
        /// Secondary-beam spacing; the deck spans this distance when secondary beams are enabled.
        /// </summary>
        public double Is = 60;
        public double Rs = 1;
        public double Gs = 3.2;
        public double Es = 9000;
        public double fmks = 18;
        public double fvks = 2;
        public double gammaMs = 1.5;

        // TAVOLATO
        public double St = 3;
        public double Rt = 1;
        public double Gt = 3.2;
        public double Et = 9000;
        public double fmkt = 18;
        public double fvkt = 2;
        public double gammaMt = 1.5;

        // VINCOLI
        public double Ke = 12;
        /// <summary>
        /// Divisors of qp·l² for the main beam's midspan (Km) and end (Ke) moments; a zero divisor
        /// leaves that moment at zero.
        /// </summary>
        public double Km = 12;

        // CARICHI
        public double G1 = 0.2;
        public double G2 = 1.7;
        public double Q1k = 2;
        public double gammaG1 = 1.1;
        public double gammaG2 = 1.1;
        public double gammaQ = 1.5;

        // COEFFICIENTI MOLTIPLICATIVI
        public double psi01 = 0.7;
        public double psi11 = 0.5;
        public double psi21 = 0.3;
        public double kmod = 1;

        // VERIFICHE STATICHE

        // TRAVI PRINCIPALI
        public double alfa;
        /// <summary>
        /// When false, calcG1 ignores the matching request flag and Verifica skips that layer's
        /// ultimate check.
        /// </summary>
        public bool bTraviSecondarie;
        public bool bTavolato;
        public int classe;
        public int categoria;


        /// <summary>
        /// Area, second moment and section modulus per layer, zero until calcCaratteristiche runs.
        /// </summary>
        public double Wyp, Areap, Iyp;
        public double Wys, Areas, Iys;
        public double Wyt, Areat, Iyt;
        public int vincolo;

        public double Qp, qp;
        public double Mpm, Mpe;
        public double sigmapm, sigmape;
        public double Tp, taup;
        public string verSLUp = "-";
        public double Qs, qs;
        public double Ms;
        public double sigmas;
        public double Ts;
        public double taus;
        public string verSLUs = "-";
        public double qt;
        public double Mt;
        public double sigmat;
        public double Tt;
        public double taut;
        public string verSLUt = "-";




        public string verSLEp = "-";
        public string verSLEs = "-";
        public string verSLEt = "-";

        /// <summary>
        /// Final deflections from verificaSLE, each compared with its span divided by 300.
        /// </summary>
        public double ufinp = 0;
        public double ufins = 0;
        public double ufint = 0;

        public static string[] _ListofTipoVincolo = new string[] { "Appoggio", "Incastro", "Semincastro", "Personalizzato" };
        public static string[] _ListofClasseServizio = new string[] { "T=20°C U<65%", "U>85% poche settimane", "U>85%" };
        public static string[] _ListofCategorieEdificio = new string[] { "Cat.A Ambienti ad uso residenziale", "Cat.B Uffici", "Cat.C Ambienti suscettibili di affollamento", "Cat.D Ambienti ad uso commerciale", "Cat.E Biblioteche, archivi, magazzini ed ambienti ad uso industriale", "Cat.F Rimesse e parcheggi (per autoveicoli di peso <=30kN", "Cat.G Rimesse e parcheggi (per autoveicoli di peso >30kN", "Cat.H Coperture" };

        /// <summary>
        /// Sums the self-weight per unit floor area of each requested layer: a beam's weight per
        /// length divided by its spacing, the deck's weight times its thickness. With the defaults
        /// a main beam gives 3.2·0.12·0.16/0.6 = 0.1024, a secondary beam the same, the deck
        /// 3.2·0.03 = 0.096. The main-beam term depends only on bTP.
        /// </summary>
        public double calcG1(bool bTP, bool bTS, bool bTav)
        {
            double peso = 0;
            if (bTP)
            {
                peso += this.Gp * (Bp / 100) * (Hp / 100) * 1 / (Ip / 100.0);
            }
            if (bTS && this.bTraviSecondarie)
            {
                peso += this.Gs * (Bs / 100) * (Hs / 100) * 1 / (Is / 100.0);
            }
            if (bTav && this.bTavolato)
            {
                peso += this.Gt * 1 * 1 * (St / 100);
            }
            return peso;
        }

        /// <summary>
        /// Rectangle area B·H, inertia B·H³/12 and modulus B·H²/6; the deck uses a strip 100 wide.
        /// With Bp 12 and Hp 16 this gives 192, 4096 and 512.
        /// </summary>
        public void calcCaratteristiche()
        {
            Areap = Bp * Hp;
            Iyp = Bp * Hp * Hp * Hp / 12;
            Wyp = Bp * Hp * Hp / 6;

            Areas = Bs * Hs;
            Iys = Bs * Hs * Hs * Hs / 12;
            Wys = Bs * Hs * Hs / 6;

            Areat = 100 * St;
            Iyt = 100 * St * St * St / 12;
            Wyt = 100 * St * St / 6;
        }

        /// <summary>
        /// Overwrites all three material factors by service class; a classe outside 0 to 2 keeps
        /// the current values, and an unset classe of 0 gives 0.6.
        /// </summary>
        public void calcResistenze()
        {
            switch (classe)
            {
                case 0:
                    gammaMp = 0.6;
                    gammaMs = 0.6;
                    gammaMt = 0.6;
                    break;
                case 1:
                    gammaMp = 0.8;
                    gammaMs = 0.8;
                    gammaMt = 0.8;
                    break;
                case 2:
                    gammaMp = 2;
                    gammaMs = 0.8;
                    gammaMt = 2;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Case 0 changes only Km, so Ke keeps whatever an earlier call or the caller left; case 3
        /// and any other value keep both divisors as given.
        /// </summary>
        public void calcKVincolo()
        {
            switch (vincolo)
            {
                case 0:
                    this.Km = 8;
                    break;
                case 1:
                    this.Km = 24;
                    this.Ke = 12;
                    break;
                case 2:
                    this.Km = 10;
                    this.Ke = 36;
                    break;
                case 3:
                    break;
                default:
                    break;
            }
        }

        public void verificaSLU_TP()
        {
            verSLUp = "";
            
                // Self-weight of every enabled layer, since the main beam carries them all.
                this.G1 = this.calcG1(true, true, true);
            

            // Factored area load, then line load per beam. With both optional layers on, G1 =
            // 0.3008, Qp = 1.1·0.3008 + 1.1·1.7 + 1.5·2 ≈ 5.20 and qp ≈ 3.12.
            this.Qp = gammaG1 * G1 + gammaG2 * G2 + gammaQ * Q1k;
            this.qp = Qp * (Ip / 100.0);

            // Mmax mezzeria
            double l = luce;
            this.Mpm = 0;
            // With vincolo 0 (Km 8) and luce 4: 3.12·16/8 ≈ 6.24.
            if (Km != 0) { this.Mpm = qp * l * l / Km; }

            // Mmax estremità
            this.Mpe = 0;
            if (Ke != 0) { this.Mpe = qp * l * l / Ke; }

            // The factor 100 scales the moment against the modulus: 624/512 ≈ 1.22 against a limit
            // of 18·0.6 = 10.8 for classe 0.
            this.sigmapm = this.Mpm * 100 / Wyp;
            if (this.sigmapm > this.fmkp * this.gammaMp)
            {
                verSLUp += " sigma mezzeria(" + sigmapm.ToString("0.##") + ")>fmk ";
            }
            this.sigmape = this.Mpe * 100 / Wyp;
            if (this.sigmape > this.fmkp * this.gammaMp)
            {
                verSLUp += " sigma estremità(" + sigmape.ToString("0.##") + ")>fmk ";
            }

            // Taglio
            this.Tp = qp * l / 2;
            // Support shear of a uniform load over the whole section area: 6.24/192 ≈ 0.033 with
            // the numbers above.
            this.taup = this.Tp / Areap;
            if (this.taup > this.fvkp * this.gammaMp)
            {
                verSLUp += "tau>fvk";
            }

            // Each failed check appends its text, so an empty string means every check passed.
            if (verSLUp.Equals(""))
            {
                verSLUp = "Verifica soddisfatta";
            }

        }

        /// <summary>
        /// Secondary beams are treated as simply supported over the main-beam spacing, with a fixed
        /// divisor of 8 instead of Km or Ke.
        /// </summary>
        public void verificaSLU_TS()
        {
            verSLUs = "";
            
                // Only secondary beams and deck weigh on a secondary beam.
                this.G1 = this.calcG1(false, true, true);
            

            this.Qs = gammaG1 * G1 + gammaG2 * G2 + gammaQ * Q1k;
            this.qs = Qs * (Is / 100.0);

            // Mmax mezzeria
            double l = Ip/100.0;

            // With Ip 60 the span l is 0.6.
            this.Ms = qs * l * l / 8;
            this.sigmas = this.Ms * 100 / Wys;
            if (this.sigmas > this.fmks * this.gammaMs)
            {
                verSLUs += "sigma>fmk ";
            }

            // Taglio
            this.Ts = qs * l / 2;
            this.taus = this.Ts / Areas;
            if (this.taus > this.fvks * this.gammaMs)
            {
                verSLUs += "tau>fvk";
            }
            if (verSLUs.Equals(""))
            {
                verSLUs = "Verifica soddisfatta";
            }
        }

        /// <summary>
        /// The deck is checked as a strip 100 wide; its area load is not multiplied by any spacing.
        /// </summary>
        public void verificaSLU_Tav()
        {
            verSLUt = "";
            

                this.G1 = this.calcG1(false, false, true);
            this.qt = gammaG1 * G1 + gammaG2 * G2 + gammaQ * Q1k;
            // Deck span is the secondary spacing when those beams exist, else the main spacing;
            // both branches below give qt·l²/8.
            double l = Is / 100.0;
            
            if (!this.bTraviSecondarie)
            {
                l = Ip / 100.0;
            }
            
            double g = 1;
            if (bTraviSecondarie)
            {
                Mt = g * qt * l * l / 8;
            }
            else
            {
                Mt = g * qt * l * l / 8;
            }
            // Strip properties with St 3: Wyt = 150, Areat = 300.
            this.sigmat = this.Mt * 100 / Wyt;
            if (this.sigmat > this.fmkt * this.gammaMt)
            {
                verSLUt += "sigma>fmk ";
            }

            // Taglio
            this.Tt = qt * l / 2;
            this.taut = this.Tt / Areat;
            if (this.taut > this.fvkt * this.gammaMt)
            {
                verSLUt += "tau>fvk";
            }
            if (verSLUt.Equals(""))
            {
                verSLUt = "Verifica soddisfatta";
            }

            
        }

        public void verificaSLU_SovracVertConc()
        {
            double ppT = 2.0 / (this.St * 4.0 * 5.0);
        }

        // SLE
        public void verificaSLE()
        {
            // Deformabilità travi principali
            double l, ufinstot, ufincar, ufincon, ufinlim;
            // Each layer's deflection is ufincar plus 0.6 times ufincon, both from
            // 5·q·L⁴/(384·E·I), differing only in whether Q1k is scaled by psi11 or psi21.
            double alfa = 0.6;
            verSLEp = "-";
            
            // Span times 100 to match the cm of the message: luce 4 gives 400 and a limit of
            // 400/300 ≈ 1.33.
            l = this.luce * 100.0;
            this.G1 = this.calcG1(true, true, true);
            
            ufincar = 5 * (this.G1 + this.G2 + this.psi11 * this.Q1k) * (this.Ip / 100.0) * 10 * System.Math.Pow(l, 4) / (384.0 * (this.Ep * 100) * this.Iyp);
            ufincon = 5 * (this.G1 + this.G2 + this.psi21 * this.Q1k) * (this.Ip / 100.0) * 10 * System.Math.Pow(l, 4) / (384.0 * (this.Ep * 100) * this.Iyp);
            ufinp = ufincar + alfa * ufincon;

            //<= L/300
            ufinlim = l / 300.0;
            // A passing deflection check leaves the string at "-", unlike the ultimate checks.
            if (ufinp > ufinlim)
            {
                verSLEp = "deformazione > " + ufinlim.ToString("0.##") + " cm (L/300)";
            }


            this.verSLEs = "-";
            if (bTraviSecondarie)
            {
                // Ip itself, not Ip/100, is the span here; with Ip 60 the limit is 0.2.
                l = this.Ip;
                this.G1 = this.calcG1(false, true, true); 
                ufincar = 5 * (this.G1 + this.G2 + this.psi11 * this.Q1k) * (this.Is / 100.0) * 10 * System.Math.Pow(l, 4) / (384.0 * (this.Es * 100) * this.Iys);
                ufincon = 5 * (this.G1 + this.G2 + this.psi21 * this.Q1k) * (this.Is / 100.0) * 10 * System.Math.Pow(l, 4) / (384.0 * (this.Es * 100) * this.Iys);
                ufins = ufincar + alfa * ufincon;
                //<= L/300
                ufinlim = l / 300.0;
                if (ufins > ufinlim)
                {
                    verSLEs = "deformazione > " + ufinlim.ToString("0.##") + " cm (L/300)";
                }
            }

            verSLEt = "-";
            if (bTavolato)
            {
                // Is with secondary beams, else Ip; the deck load has no spacing factor.
                l = this.Ip;
                if (bTraviSecondarie)
                {
                    l = this.Is;
                }
                
                this.G1 = this.calcG1(false, false, true); // G1 con solo tavolato

                ufincar = 5 * (this.G1 + this.G2 + this.psi11 * this.Q1k)  * 10 * System.Math.Pow(l, 4) / (384.0 * (this.Et * 100) * this.Iyt);
                ufincon = 5 * (this.G1 + this.G2 + this.psi21 * this.Q1k) * 10 * System.Math.Pow(l, 4) / (384.0 * (this.Et * 100) * this.Iyt);
                ufint = ufincar + alfa * ufincon;
                //<= L/300
                ufinlim = l / 300.0;
                if (ufint > ufinlim)
                {
                    verSLEt = "deformazione > " + ufinlim.ToString("0.##") + " cm (L/300)";
                }
            }
        }

        /// <summary>
        /// Factors and section properties must be set before the checks, which divide by Wyp, Areap
        /// and the other properties and would get infinite stresses from zeros; calcKVincolo must
        /// precede verificaSLU_TP. verificaSLE runs last, so the G1 left in the field comes from
        /// it.
        /// </summary>
        public void Verifica()
        {
            this.calcResistenze();

            this.calcCaratteristiche();
            this.calcKVincolo();
            this.verificaSLU_TP();
            if (this.bTraviSecondarie)
            {
                this.verificaSLU_TS();
            }
            if (this.bTavolato)
            {
                this.verificaSLU_Tav();
            }
            this.verificaSLU_SovracVertConc();
            this.verificaSLE();
        }
    }
}
