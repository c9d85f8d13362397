/*
 * Computes a limit bearing pressure qlim for a foundation on a layered ColonnaStratigrafica,
 * building each of the c, q and gamma terms as a product of N, s, d, i, b and g factors. Two paths
 * exist: Qlim_BrinchHansen reads the loose static fields (base1, lung1, N, Mb, Ml, Tb, Tl and
 * others) and calls CalcolaMediaStrati, which writes averaged soil values back into statics.
 * calculate instead reads the nested input class, gets an equivalent layer from
 * calcTerrenoEquivalente and one three-value array per factor group from the get helpers, and
 * writes the nested output class. Everything is static, so every call shares and overwrites the
 * same state.
 */
using System;
using System.Drawing.Drawing2D;

namespace selbeZa
{
    public class Qlim
    {
        public static string[] _ListFormule = { "Terzaghi", "Brinch Hansen", "Meyerhof", "Vesic" };

        public enum tFormula
        {
            Terzaghi,
            Meyerhof,
            BrinchHansen,
            Vesic
        }

        /// <summary>
        /// Settings read by calculate; all must be assigned first. coeffs[0] is passed as Coeff_c
        /// and coeffs[1] as Coeff_TanPhi; actions is read as [0] N, [1] and [2] the two horizontal
        /// components, [3] Mb and [4] Ml, so it needs at least five entries.
        /// </summary>
        public class input
        {
            public static tFormula formula;
            public static ColonnaStratigrafica terreno;
            public static double B;
            public static double L;
            public static double Z;
            public static double[] coeffs;
            public static double betaFond;
            public static double betaTerr;
            public static double[] actions;
        }

        /// <summary>
        /// Written only by calculate; the loose static fields with the same names belong to
        /// Qlim_BrinchHansen and calculate does not touch them.
        /// </summary>
        public class output
        {
            public static double AreaF;
            public static double Fatt_q;
            public static double Fatt_c;
            public static double Fatt_g;
            public static double qlim;
        }

        public static double beta2 = 0;//inclinazione piano fondazione

        public static double gamma1 = 16, gamma_sat = 16;//peso terra
        public static double c = 0;//coesione
        public static double f = 30;//angolo di attrito
        public static double delta = 20;//angolo di attrito fondazione-terreno

        public static ColonnaStratigrafica terreno = null;
        public static StratoTerreno strato = null;
        public static double Coeff_TanPhi = 1, Coeff_c = 1;
        public static double beta1 = 0;//inclinazione piano campagna
        /// <summary>
        /// base1 and lung1 are divided by 100 into Bstar and Lstar at the start of
        /// Qlim_BrinchHansen.
        /// </summary>
        public static double base1 = 100;//base fondazione
        public static double lung1 = 100;//lunghezza fondazione
        public static double suola = 50;//altezza fondazione
        public static double prof = 100;//profondità piano di posa
        /// <summary>
        /// Evaluated once at class initialisation from the initial prof; assigning prof later
        /// leaves Zposa unchanged, so Zposa must be set directly.
        /// </summary>
        public static double Zposa = prof / 100;//profondità piano di posa in m

        //valori dal FOGLIO ESCAVAZIONI
        public static double N = 0, Mb = 0, Ml = 0, Tb = 0, Tl = 0, Ht = 0;


        /// <summary>
        /// Hrott through caeq are written by CalcolaMediaStrati. gammaeqw is written only for a
        /// single layer with Falda set and Zw &gt;= Zposa; otherwise it keeps whatever value it
        /// already had.
        /// </summary>
        public static double Hrott;
        public static double gammaeq;//peso 
        public static double gammaeqw;//peso valido nel caso che ci sia la falda, parzializzato riguardo la posizione
        public static double fieq;//angolo attrito terreno, in gradi
        public static double ceq;//coesione terreno
        public static double caeq;//adesione terreno
        public static double gamma2;//peso sopra piano di posa
        public static double fi;//angolo attrito terreno, in gradi
        public static double coes;//coesione terreno
        public static double ca; //adesione terreno

        /// <summary>
        /// Bstar and Lstar must be set before CalcolaMediaStrati runs, since Hrott is derived from
        /// Bstar.
        /// </summary>
        public static double Bstar, Lstar, AreaF;
        public static double Nq, Nc, Ng;//CAPACITA' PORTANTI
        public static double sc, sq, sg;
        public static double ic, iq, ig;
        public static double bc, bq, bg;
        public static double gc, gq, gg;
        public static double dc, dq, dg;
        public static double Fatt_q, Fatt_c, Fatt_g;
        public static double qlim;


        /// <summary>
        /// Reduces the layer column to one set of equivalent values over the depth Hrott, taken
        /// from the first layer's fi: Hrott = Bstar/2·tan(45 + fi/2), so Bstar 1 and fi 30 give
        /// 0.866. A single layer is used directly, with tan(fi) divided by Coeff_TanPhi and c by
        /// Coeff_c; several layers are thickness-weighted over Hrott.
        /// </summary>
        public static void CalcolaMediaStrati()
        {
            int istrati = 0;

            strato = terreno.strati[0];
            Hrott = Bstar / 2 * Math.Tan((45 + strato.fi / 2) * Math.PI / 180);

            if (terreno.strati.Count == 1)
            {
                strato = terreno.strati[0];
                fieq = Math.Atan(Math.Tan(strato.fi * Math.PI / 180) / Coeff_TanPhi) * 180 / Math.PI;
                ceq = strato.c / Coeff_c;
                caeq = strato.ca;
                gammaeq = strato.gamma;

                if (terreno.Falda && terreno.Zw >= Zposa)
                {
                    if (terreno.Zw < Hrott)
                    {
                        double z = terreno.Zw - Zposa;
                        // The weights (2H − z)z/H² and (H − z)²/H² add up to 1, so this mixes
                        // gammaeq and gammaeq − 1; H 1, z 0.5 and gammaeq 18 give 0.75·18 +
                        // 0.25·17 = 17.75.
                        gammaeqw = (2 * Hrott - z) * z / Math.Pow(Hrott, 2) * gammaeq + (gammaeq - 1) / Math.Pow(Hrott, 2) * Math.Pow(Hrott - z, 2);
                    }
                    else
                    {
                        gammaeqw = gammaeq;
                    }
                }
            }
            else
            {
                double smax = 0, Hrottx, gammax, fiq, cq = 0, taheq = 0, k;

                // Finds istrati, the first layer at which the cumulative thickness reaches Hrott;
                // the last layer counts as 100 thick, so the search normally ends there. If Hrott
                // still exceeds the total, istrati stays 0 and every average below comes out 0.
                for (int i = 1; i <= terreno.strati.Count; i++)
                {
                    strato = terreno.strati[i - 1];
                    if (i == terreno.strati.Count)
                    {
                        k = 100;
                    }
                    else
                    {
                        k = strato.s;
                    }
                    smax += k;
                    if (smax >= Hrott)
                    {
                        istrati = i;
                        break;
                    }
                }

                Hrottx = 0;
                gammax = 0;
                fiq = 0;
                cq = 0;
                taheq = 0;
                // Weights each layer by its thickness, except layer istrati, which gets only the
                // remainder Hrott − Hrottx, so the weights sum to Hrott. Layers 0.5 and 2 thick
                // with Hrott 0.866 are weighted 0.5 and 0.366.
                for (int i = 1; i <= istrati; i++)
                {
                    strato = terreno.strati[i - 1];

                    if (i == istrati)
                    {
                        k = Hrott - Hrottx;
                    }
                    else
                    {
                        k = strato.s;
                    }
                    gammax = gammax + strato.gamma * k;
                    double temp = Math.Atan(Math.Tan(strato.fi * Math.PI / 180) / Coeff_TanPhi) * 180 / Math.PI;
                    fiq = fiq + temp * k;
                    cq = cq + strato.c * k;
                    taheq = taheq + strato.ca * k;
                    Hrottx += strato.s;
                }

                gammaeq = gammax / Hrott;
                fieq = fiq / Hrott;
                ceq = cq / Hrott;
                caeq = taheq / Hrott;
            }
        }

        /// <summary>
        /// Self-contained and reads no static state. phi_primo is taken in radians, B, L and z are
        /// multiplied by 1000, gammat is multiplied by 1e-6, and coesione is used unscaled. A
        /// phi_primo of 0 makes Nc equal 0/0, so the result is NaN.
        /// </summary>
        public static double Qlim_BrinchHansen_Vesic_Beer(double gammat, double z, double phi_primo, double coesione, double B, double L)
        {
            double B_cm = B * 1000f, L_cm = L * 1000f;
            double z_cm = z * 1000f;
            double gammat_kN_cm3 = gammat * 1000f / 1000000000f;

            double Nq = Math.Exp(Math.PI * Math.Tan(phi_primo)) * Math.Pow(Math.Tan(Math.PI / 4 + phi_primo / 2), 2);
            double Ng = 2 * (Nq - 1) * Math.Tan(phi_primo);
            double Nc = (Nq - 1) / Math.Tan(phi_primo);

            double Fsg = 1.00 - 0.4 * B_cm / L_cm;
            double Fsq = 1 + B_cm / L_cm * Math.Tan(phi_primo);
            double Fsc = 1 + Nq / Nc * B_cm / L_cm;

            return (1.00 / 2) * gammat_kN_cm3 * B_cm * Ng * Fsg + coesione * Nc * Fsc + gammat_kN_cm3 * z_cm * Nq * Fsq;
        }

        /// <summary>
        /// Driven by the loose statics: it converts the dimensions, averages the soil, builds each
        /// factor for fi = 0 or fi &gt; 0, multiplies the factors into Fatt_c, Fatt_q and Fatt_g,
        /// then picks the qlim expression by water-table position. Results are left only in the
        /// statics.
        /// </summary>
        public static void Qlim_BrinchHansen()
        {
            Bstar = base1 / 100;
            Lstar = lung1 / 100;

            CalcolaMediaStrati();

            // Eccentricities from the moments; an N of 0 makes them infinite or NaN, and AreaF
            // with them. For example, Bstar 2, Mb 20 and N 100 give m 0.2 and an effective width
            // of 1.6.
            double m = Mb / N;
            double n = Ml / N;
            gamma2 = gamma1 = gammaeq;
            fi = fieq;
            coes = ceq;
            double phi = fi * Math.PI / 180;

            Ht = Math.Sqrt(Math.Pow(Tb, 2) + Math.Pow(Tl, 2));
            AreaF = (Bstar - 2 * m) * (Lstar - 2 * n);

            double nn = Math.Pow(Math.Tan(Math.PI / 4 + phi / 2), 2);
            // kp is Zposa/Bstar while the ratio is at most 1, and atan of the ratio (in radians)
            // beyond that: 0.5 for 1 on 2, about 1.249 for 3 on 1. A Zposa of zero gives 0.
            double kp;
            if (Zposa == 0)
            {
                kp = 0;
            }
            else
            {
                if (Zposa / Bstar <= 1)
                {
                    kp = Zposa / Bstar;
                }
                else
                {
                    kp = Math.Atan(Zposa / Bstar);
                }
            }

            // A negative fi matches neither branch, so every factor keeps the value left by an
            // earlier run.
            if (fi == 0)
            {
                Nc = 5.14;
                Nq = 1;
                Ng = 0;

                sc = 0.2 * Bstar / Lstar;
                sq = 1 + Bstar / Lstar * Math.Tan(phi);
                sg = 1 - 0.4 * Bstar / Lstar;

                dc = 0.4 * kp;
                dq = 1 + 2 * Math.Tan(phi) * Math.Pow(-Math.Sin(phi), 2) * kp;
                dg = 1;

                iq = 1;
                ig = 0;

                // An Ht larger than AreaF·caeq makes the root argument negative and ic NaN.
                if (AreaF * caeq == 0)
                {
                    throw new Exception("Attrito e adesione entrambi nulli.");
                }
                ic = 0.5 - 0.5 * (1 - Math.Sqrt(1 - Ht / (AreaF * caeq)));

                bq = Math.Exp(-2 * beta1 * Math.Tan(phi));
                bc = beta1 / 147;
                bg = Math.Exp(-2.7 * beta1 * Math.Tan(phi));

                gq = Math.Pow(1 - 0.5 * Math.Tan(beta2 * Math.PI / 180), 5);
                gc = beta2 / 147;
                gg = gq;
            }
            else if (fi > 0)
            {
                Nq = Math.Exp(Math.PI * Math.Tan(phi)) * nn;
                Nc = (Nq - 1) * 1 / Math.Tan(phi);
                Ng = 1.5 * (Nq - 1) * Math.Tan(phi);

                sc = 1 + Nq / Nc * Bstar / Lstar;
                sq = 1 + Bstar / Lstar * Math.Tan(phi);
                sg = 1 - 0.4 * Bstar / Lstar;

                dc = 1 + 0.4 * kp;
                dq = 1 + 2 * Math.Tan(phi) * Math.Pow(1 - Math.Sin(phi), 2) * kp;
                dg = 1;

                if (N + AreaF * caeq * 1 / Math.Tan(fi) == 0)
                {
                    throw new Exception("Azione verticale e adesione entrambe nulle");
                }
                iq = Math.Pow(1 - 0.5 * Ht / (N + AreaF * caeq * 1 / Math.Tan(phi)), 5);
                if ((Nq - 1) == 0)
                {
                    throw new Exception("Errore interno");
                }
                ic = iq - (1 - iq) / (Nq - 1);
                if (beta1 == 0)
                {
                    if (N + AreaF * caeq * 1 / Math.Tan(fi) == 0)
                    {
                        throw new Exception("Azione verticale e adesione entrambe nulle");
                    }
                    ig = Math.Pow(1 - 0.7 * Ht / (N + AreaF * caeq * 1 / Math.Tan(phi)), 5);
                }
                else
                {
                    if (N + AreaF * caeq * 1 / Math.Tan(phi) == 0)
                    {
                        throw new Exception("Azione verticale e adesione entrambe nulle");
                    }
                    ig = Math.Pow(1 - (0.7 - beta1 / 450) * Ht / (N + AreaF * caeq * 1 / Math.Tan(phi)), 5);
                }

                bq = Math.Pow(1 - beta1 * Math.PI / 180 * Math.Tan(phi), 2);
                bc = bq - (1 - bq) / (Nc * Math.Tan(phi));
                bg = bc;

                gq = Math.Pow(1 - Math.Tan(beta2 * Math.PI / 180), 2);
                gc = gq - (1 - gq) / (Nc * Math.Tan(phi));
                gg = gq;
            }

            Fatt_c = Nc * sc * dc * ic * bc * gc;
            Fatt_q = Nq * sq * dq * iq * bq * gq;
            Fatt_g = Ng * sg * dg * ig * bg * gg;


            // When Zw < Zposa the overburden term uses gammaeq over depth Zw and gammaeq − 1 over
            // Zposa − Zw. Otherwise only the gamma term changes, and it uses gammaeqw.
            if (terreno.Falda)//caso con falda
            {
                if (terreno.Zw < Zposa)//falda di sotto del piano di posa
                {
                    qlim = 0.5 * Bstar * gammaeq * Fatt_g + ceq * Fatt_c + (terreno.Zw * (gammaeq) + (Zposa - terreno.Zw) * (gammaeq - 1)) * Fatt_q;
                }
                else//falda di sopra del piano di posa
                {
                    qlim = 0.5 * Bstar * gammaeqw * Fatt_g + ceq * Fatt_c + Zposa * (gammaeq) * Fatt_q;
                }
            }
            else //caso senza falda
            {
                qlim = 0.5 * Bstar * gammaeq * Fatt_g + ceq * Fatt_c + Zposa * (gammaeq) * Fatt_q;
            }
        }


        /// <summary>
        /// Returns {Nc, Nq, Ng} for fi in degrees. An fi of exactly 0 uses fixed values (Nc 5.14 or
        /// 5.71, Nq 1, Ng 0), which avoids dividing by tan 0. The three non-Terzaghi formulas share
        /// Nq and Nc and differ only in Ng. For fi 30 with BrinchHansen: Kp 3, Nq ≈ 18.40, Nc ≈
        /// 30.14, Ng ≈ 15.07.
        /// </summary>
        public static double[] getFattoriPortanza(tFormula f, double fi)
        {
            double Nc = 1, Nq = 1, Ng = 1;

            double Kp = getKp(fi);

            double phi = fi * Math.PI / 180;
            if (f == tFormula.Meyerhof || f == tFormula.BrinchHansen || f == tFormula.Vesic)
            {
                if (fi == 0)
                {
                    Nc = 5.14;
                    Nq = 1;
                    Ng = 0;
                }
                else
                {
                    Nq = Math.Exp(Math.PI * Math.Tan(phi)) * Kp;
                    Nc = (Nq - 1) / Math.Tan(phi);

                    if (f == tFormula.Meyerhof)
                    {
                        Ng = (Nq - 1) * Math.Tan(1.4 * phi);
                    }
                    else if (f == tFormula.BrinchHansen)
                    {
                        Ng = 1.5 * (Nq - 1) * Math.Tan(phi);
                    }
                    else if (f == tFormula.Vesic)
                    {
                        Ng = 2 * (Nq + 1) * Math.Tan(phi);
                    }
                }
            }
            else if (f == tFormula.Terzaghi)
            {
                if (fi == 0)
                {
                    Nc = 5.71;
                    Nq = 1;
                    Ng = 0;
                }
                else
                {
                    // Terzaghi's Nq uses its own exponential form rather than Kp; its Ng uses the
                    // same tan(1.4·phi) form as Meyerhof.
                    Nq = Math.Pow(Math.Exp((3 * Math.PI / 4 - phi / 2) * Math.Tan(phi)), 2) / (2 * Math.Pow(Math.Cos(Math.PI / 4 + phi / 2), 2));
                    Nc = (Nq - 1) / Math.Tan(phi);
                    Ng = (Nq - 1) * Math.Tan(1.4 * phi);
                }
            }

            double[] vet = new double[3] { Nc, Nq, Ng };
            return vet;
        }

        /// <summary>
        /// Returns {sc, sq, sg}; only BrinchHansen and Vesic change them from 1, and both need a
        /// non-zero L. B 2, L 4 and fi 30 give sc ≈ 1.305, sq ≈ 1.289, sg 0.8. The fi 0 branch
        /// skips the Nq/Nc ratio, giving sc = 1 + 0.2·B/L and sq = 1.
        /// </summary>
        public static double[] getFattoriForma(tFormula f, double fi, double B, double L)
        {
            double sc = 1, sq = 1, sg = 1;
            double phi = fi * Math.PI / 180;

            if (f == tFormula.BrinchHansen || f == tFormula.Vesic)
            {
                if (fi == 0)
                {
                    sc = 1 + 0.2 * B / L;
                    sq = 1 + B / L * Math.Tan(phi);
                    sg = 1 - 0.4 * B / L;
                }
                else
                {
                    double Nc = getFattoriPortanza(f, fi)[0];
                    double Nq = getFattoriPortanza(f, fi)[1];

                    sc = 1 + Nq / Nc * B / L;
                    sq = 1 + B / L * Math.Tan(phi);
                    sg = 1 - 0.4 * B / L;
                }
            }
            double[] vet = new double[3] { sc, sq, sg };
            return vet;
        }

        /// <summary>
        /// Returns {dc, dq, dg} for BrinchHansen and Vesic, with Kposa from getKposa. dc does not
        /// depend on fi and dg stays 1; at fi 0 the tan factor makes dq 1. Other formulas get all
        /// ones.
        /// </summary>
        public static double[] getFattoriProfondità(tFormula f, double fi, double Kposa)
        {
            double dc = 1, dq = 1, dg = 1;
            double phi = fi * Math.PI / 180;
            if (f == tFormula.BrinchHansen || f == tFormula.Vesic)
            {
                dc = 1 + 0.4 * Kposa;
                if (fi == 0)
                {
                    dq = 1 + 2 * Math.Tan(phi) * Math.Pow(-Math.Sin(phi), 2) * Kposa;
                }
                else
                {
                    dq = 1 + 2 * Math.Tan(phi) * Math.Pow(1 - Math.Sin(phi), 2) * Kposa;
                }
                dg = 1;
            }
            double[] vet = new double[3] { dc, dq, dg };
            return vet;
        }

        /// <summary>
        /// Returns {ic, iq, ig}, which only BrinchHansen changes. For fi 0, ic needs area·ca to be
        /// non-zero and H to be at most area·ca; otherwise ic is NaN. For fi &gt; 0, H is divided
        /// by N + area·ca·cot(phi) and the result is raised to the fifth power, so an H of 0 gives
        /// all ones. A non-zero beta lowers the 0.7 coefficient by beta/450.
        /// </summary>
        public static double[] getFattoriInclinazioneCarico(tFormula mode, double fi, double H, double area, double ca, double N, double beta)
        {
            double ic = 1, iq = 1, ig = 1;
            double phi = fi * Math.PI / 180;
            if (mode == tFormula.BrinchHansen)
            {
                if (fi == 0)
                {
                    ic = 1 - 0.5 * (1 - Math.Sqrt(1 - H / (area * ca)));
                    iq = 1;
                    ig = 0;
                }
                else
                {
                    double ff = getFattoriPortanza(mode, fi)[1];
                    iq = Math.Pow(1 - 0.5 * H / (N + area * ca * 1 / Math.Tan(phi)), 5);
                    ic = iq - (1 - iq) / (ff - 1);

                    if (beta == 0)
                    {
                        ig = Math.Pow(1 - 0.7 * H / (N + area * ca * 1 / Math.Tan(phi)), 5);
                    }
                    else
                    {
                        ig = Math.Pow(1 - (0.7 - beta / 450) * H / (N + area * ca * 1 / Math.Tan(phi)), 5);
                    }
                }
            }
            double[] vet = new double[3] { ic, iq, ig };
            return vet;
        }

        /// <summary>
        /// Returns {bc, bq, bg}, which only BrinchHansen changes; beta is in degrees. At fi 0, bq
        /// and bg evaluate to 1 because tan 0 is 0, leaving only bc = 1 − beta/147. For fi &gt; 0,
        /// a beta of 0 gives all ones.
        /// </summary>
        public static double[] getFattoriInclinazionePianoAppoggio(tFormula mode, double fi, double beta)
        {
            double bc = 1, bq = 1, bg = 1;
            double phi = fi * Math.PI / 180;

            if (mode == tFormula.BrinchHansen)
            {
                if (fi == 0)
                {
                    bc = 1 - beta / 147;
                    bq = Math.Exp(-2 * beta * Math.Tan(phi));
                    bg = Math.Exp(-2.7 * beta * Math.Tan(phi));
                }
                else
                {
                    double ff = getFattoriPortanza(mode, fi)[0];
                    bq = Math.Pow(1 - beta * Math.PI / 180 * Math.Tan(phi), 2);
                    bc = bq - (1 - bq) / (ff * Math.Tan(phi));
                    bg = bc;
                }
            }

            double[] vet = new double[3] { bc, bq, bg };
            return vet;
        }

        /// <summary>
        /// Returns {gc, gq, gg} for BrinchHansen and Vesic, with beta in degrees; a beta of 0 gives
        /// all ones in both branches. For fi &gt; 0 and beta 10, gq = (1 − 0.176)² ≈ 0.679.
        /// </summary>
        public static double[] getFattoriInclinazionePianoCampagna(tFormula f, double fi, double beta)
        {
            double gc = 1, gq = 1, gg = 1;
            double phi = fi * Math.PI / 180;
            if (f == tFormula.BrinchHansen || f == tFormula.Vesic)
            {
                if (fi == 0)
                {
                    gq = Math.Pow(1 - 0.5 * Math.Tan(beta * Math.PI / 180), 5);
                    gc = 1 - beta / 147;
                    gg = gq;
                }
                else
                {
                    double ff = getFattoriPortanza(f, fi)[0];
                    gq = Math.Pow(1.00 - Math.Tan(beta * Math.PI / 180), 2);
                    gc = gq - (1 - gq) / (ff * Math.Tan(phi));
                    gg = gq;
                }
            }
            double[] vet = new double[3] { gc, gq, gg };
            return vet;
        }

        /// <summary>
        /// Kp = tan²(45° + fi/2) with fi in degrees; fi 30 gives 3.
        /// </summary>
        public static double getKp(double fi)
        {
            double phi = fi * Math.PI / 180;
            return Math.Pow(Math.Tan(Math.PI / 4 + phi / 2), 2);
        }

        /// <summary>
        /// A Z of zero or less gives 0. A B of 0 with Z &gt; 0 makes the ratio infinite, which
        /// fails the ≤ 1 test, so the result is atan(∞) = π/2.
        /// </summary>
        public static double getKposa(double Z, double B)
        {
            double Kposa = 0;
            if (Z > 0)
            {
                if (Z / B <= 1)
                {
                    Kposa = Z / B;
                }
                else
                {
                    Kposa = Math.Atan(Z / B);
                }
            }
            return Kposa;
        }

        /// <summary>
        /// Effective area (B − 2·Mb/N)(L − 2·Ml/N): B 2, L 3, Mb 20, Ml 0 and N 100 give 1.6 × 3 =
        /// 4.8. An N of 0 yields an infinite or NaN area.
        /// </summary>
        public static double getAreaEfficace(double B, double L, double Mb, double Ml, double N)
        {
            double m = Mb / N;
            double n = Ml / N;
            return (B - 2 * m) * (L - 2 * n);
        }

        /// <summary>
        /// Resultant of the two horizontal components; 3 and 4 give 5.
        /// </summary>
        public static double getHt(double Tb, double Tl)
        {
            return Math.Sqrt(Math.Pow(Tb, 2) + Math.Pow(Tl, 2));
        }

        /// <summary>
        /// B 2 and fi 30 give 1 × tan 60° ≈ 1.732.
        /// </summary>
        public static double getHrott(double B, double fi)
        {
            return B / 2 * Math.Tan((45 + fi / 2) * Math.PI / 180);
        }

        /// <summary>
        /// Reduces fi through its tangent: fi 30 with Coeff_TanPhi 1.25 gives atan(0.577/1.25) ≈
        /// 24.8°, and a coefficient of 1 leaves fi unchanged.
        /// </summary>
        public static double getFi_corretta(double fi, double Coeff_TanPhi)
        {
            return Math.Atan(Math.Tan(fi * Math.PI / 180) / Coeff_TanPhi) * 180 / Math.PI;
        }

        /// <summary>
        /// Same averaging as CalcolaMediaStrati, but it keeps its results local and takes Hrott
        /// from the B argument; it still overwrites the static strato field. gamma_eff on the
        /// returned layer is set to gammaeq − gammaeqw, and calculate's water case uses gamma −
        /// gamma_eff. Without Falda, or with Zw &lt; Z, gammaeqw stays 0 and gamma_eff equals
        /// gammaeq.
        /// </summary>
        public static StratoTerreno calcTerrenoEquivalente(ColonnaStratigrafica terreno, double B, double Z, double Coeff_c, double Coeff_TanPhi)
        {
            int istrati = 0;
            double gammaeq = 0, fieq = 0, ceq = 0, caeq = 0;
            double gammaeqw = 0;
            strato = terreno.strati[0];
            double Hrott = getHrott(B, strato.fi);
            double ngamma_fell = 1;

            if (terreno.strati.Count == 1)
            {
                fieq = Math.Atan(Math.Tan(strato.fi * Math.PI / 180) / Coeff_TanPhi) * 180 / Math.PI;
                ceq = strato.c / Coeff_c;
                caeq = strato.ca;
                gammaeq = strato.gamma;

                if (terreno.Falda && terreno.Zw >= Z)
                {
                    if (terreno.Zw < Hrott)
                    {
                        double z = terreno.Zw - Z;
                        // ngamma_fell (1) is what is subtracted from gammaeq for the (H − z)²
                        // share; the weights add to 1 as in CalcolaMediaStrati.
                        gammaeqw = (2 * Hrott - z) * z / Math.Pow(Hrott, 2) * gammaeq + (gammaeq - ngamma_fell) / Math.Pow(Hrott, 2) * Math.Pow(Hrott - z, 2);
                    }
                    else
                    {
                        gammaeqw = gammaeq;
                    }
                }
            }
            else
            {
                double smax = 0, Hrottx, gammax, fiq, cq = 0, taheq = 0, k;

                for (int i = 1; i <= terreno.strati.Count; i++)
                {
                    strato = terreno.strati[i - 1];
                    if (i == terreno.strati.Count)
                    {
                        k = 100;
                    }
                    else
                    {
                        k = strato.s;
                    }
                    smax += k;
                    if (smax >= Hrott)
                    {
                        istrati = i;
                        break;
                    }
                }

                Hrottx = 0;
                gammax = 0;
                fiq = 0;
                cq = 0;
                taheq = 0;
                for (int i = 1; i <= istrati; i++)
                {
                    strato = terreno.strati[i - 1];

                    if (i == istrati)
                    {
                        k = Hrott - Hrottx;
                    }
                    else
                    {
                        k = strato.s;
                    }

                    gammax = gammax + strato.gamma * k;
                    double temp = getFi_corretta(strato.fi, Coeff_TanPhi);
                    fiq = fiq + temp * k;
                    cq = cq + strato.c * k;
                    taheq = taheq + strato.ca * k;
                    Hrottx += strato.s;
                }

                gammaeq = gammax / Hrott;
                fieq = fiq / Hrott;
                ceq = cq / Hrott;
                caeq = taheq / Hrott;
            }
            return new StratoTerreno("eq", 50, 0, gammaeq, fieq, 0, ceq, caeq, 1)
            {
                gamma_eff = gammaeq - gammaeqw
            };
        }

        /// <summary>
        /// Requires every input field to be set, a non-empty input.terreno, at least five actions
        /// and two coeffs. AreaF is computed first because the load-inclination factors use it.
        /// With Terzaghi or Meyerhof only the N factors differ from 1; Vesic also keeps the load-
        /// and base-inclination groups at 1, since only BrinchHansen changes them.
        /// </summary>
        public static void calculate()
        {
            output.AreaF = getAreaEfficace(input.B, input.L, input.actions[3], input.actions[4], input.actions[0]); //m2

            StratoTerreno strato_eq = calcTerrenoEquivalente(input.terreno, input.B, input.Z, input.coeffs[0], input.coeffs[1]);

            double[] vet;
            double Nc = 1, Nq = 1, Ng = 1;
            double sc = 1, sq = 1, sg = 1;
            double dc = 1, dq = 1, dg = 1;
            double ic = 1, iq = 1, ig = 1;
            double bc = 1, bq = 1, bg = 1;
            double gc = 1, gq = 1, gg = 1;

            vet = getFattoriPortanza(input.formula, strato_eq.fi);
            Nc = vet[0];
            Nq = vet[1];
            Ng = vet[2];

            vet = getFattoriForma(input.formula, strato_eq.fi, input.B, input.L);
            sc = vet[0];
            sq = vet[1];
            sg = vet[2];

            vet = getFattoriProfondità(input.formula, strato_eq.fi, getKposa(input.Z, input.B));
            dc = vet[0];
            dq = vet[1];
            dg = vet[2];

            // betaFond is passed as beta here, and the same value feeds
            // getFattoriInclinazionePianoAppoggio below.
            vet = getFattoriInclinazioneCarico(input.formula, strato_eq.fi, getHt(input.actions[1], input.actions[2]), output.AreaF, strato_eq.ca, input.actions[0], input.betaFond);
            ic = vet[0];
            iq = vet[1];
            ig = vet[2];

            vet = getFattoriInclinazionePianoAppoggio(input.formula, strato_eq.fi, input.betaFond);
            bc = vet[0];
            bq = vet[1];
            bg = vet[2];

            vet = getFattoriInclinazionePianoCampagna(input.formula, strato_eq.fi, input.betaTerr);
            gc = vet[0];
            gq = vet[1];
            gg = vet[2];

            output.Fatt_c = Nc * sc * dc * ic * bc * gc;
            output.Fatt_q = Nq * sq * dq * iq * bq * gq;
            output.Fatt_g = Ng * sg * dg * ig * bg * gg;

            // The three qlim cases follow Qlim_BrinchHansen; when Zw ≥ Z the gamma term uses gamma
            // − gamma_eff, the gammaeqw value built in calcTerrenoEquivalente.
            if (input.terreno.Falda)//caso con falda
            {
                if (input.terreno.Zw < input.Z)//falda di sotto del piano di posa
                {
                    output.qlim = 0.5 * input.B * strato_eq.gamma * output.Fatt_g + strato_eq.c * output.Fatt_c + (input.terreno.Zw * strato_eq.gamma + (input.Z - input.terreno.Zw) * (strato_eq.gamma - 1)) * output.Fatt_q;
                }
                else//falda di sopra del piano di posa
                {
                    output.qlim = 0.5 * input.B * (strato_eq.gamma - strato_eq.gamma_eff) * output.Fatt_g + strato_eq.c * output.Fatt_c + input.Z * strato_eq.gamma * output.Fatt_q;
                }
            }
            else //caso senza falda
            {
                output.qlim = 0.5 * input.B * strato_eq.gamma * output.Fatt_g + strato_eq.c * output.Fatt_c + input.Z * strato_eq.gamma * output.Fatt_q;
            }
        }
    }
}
