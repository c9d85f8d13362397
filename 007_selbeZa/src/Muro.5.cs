/*
 * Computes internal forces and section checks at stations along the three cantilever parts of a
 * wall: the stem, the rear (monte) footing and the front (valle) footing. The outline comes from
 * the 1-based vertex table Vertici, read through getVertice. CalcolaStrutturaAMensola walks each
 * part in equal steps. For the stem it calls CalcolaMuro; for a footing it calls GetVerificheFond,
 * which integrates the loads from GetCarichiFondMonte or GetCarichiFondValle, picks the tension
 * and compression steel, and runs the check chosen by combMuro.verifica. Results pass through
 * shared F-prefixed fields (FM, FT, FN, FPressFond, Fsigmax and others), and
 * CalcolaStrutturaAMensola copies them into MensolaRes rows, so every station must compute before
 * its row is copied.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Google.Maps;
using Google.Maps.Geocoding;
using DocumentFormat.OpenXml.Bibliography;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

namespace selbeZa
{
    public partial class Muro
    {
        /// <summary>
        /// Sets Wlim from a lookup on three keys: AmbFess (1–3), whether the combination is
        /// frequent or quasi-permanent, and ArmFess (1–2). For example, AmbFess 2 with fess_FREQ
        /// and ArmFess 2 gives 0.3. Any other key, including a non-crack verification type, leaves
        /// Wlim at 0.0.
        /// </summary>
        private void calcWlimFessurazione()
        {
            // Reset first, so every path that matches no row of the table ends with 0.0 rather
            // than a value left from an earlier call.
            Wlim = 0.0;
            double w1 = 0.2;
            double w2 = 0.3;
            double w3 = 0.4;
            // The limits get smaller as AmbFess rises: 0.3/0.4 for frequent combinations under 1,
            // 0.2/0.3 under 2, and 0.0/0.2 under 3.
            if (AmbFess == 1)
            {
                if (combMuro.verifica == TipoVerifica.fess_FREQ)
                {
                    if (ArmFess == 1)
                    {
                        Wlim = w2;
                        return;
                    }
                    if (ArmFess == 2)
                    {
                        Wlim = w3;
                        return;
                    }
                }
                else if (combMuro.verifica == TipoVerifica.fess_QPERM)
                {
                    if (ArmFess == 1)
                    {
                        Wlim = w1;
                        return;
                    }
                    if (ArmFess == 2)
                    {
                        Wlim = w2;
                        return;
                    }
                }
            }
            else if (AmbFess == 2)
            {
                if (combMuro.verifica == TipoVerifica.fess_FREQ)
                {
                    if (ArmFess == 1)
                    {
                        Wlim = w1;
                        return;
                    }
                    if (ArmFess == 2)
                    {
                        Wlim = w2;
                        return;
                    }
                }
                else if (combMuro.verifica == TipoVerifica.fess_QPERM)
                {
                    // In the quasi-permanent case, ArmFess 1 gets a limit of zero, not one of the
                    // w values.
                    if (ArmFess == 1)
                    {
                        Wlim = 0.0;
                        return;
                    }
                    if (ArmFess == 2)
                    {
                        Wlim = w1;
                        return;
                    }
                }
            }
            else if (AmbFess == 3)
            {
                if (combMuro.verifica == TipoVerifica.fess_FREQ)
                {
                    if (ArmFess == 1)
                    {
                        Wlim = 0.0;
                        return;
                    }
                    if (ArmFess == 2)
                    {
                        Wlim = w1;
                        return;
                    }
                }
                else if (combMuro.verifica == TipoVerifica.fess_QPERM)
                {
                    if (ArmFess == 1)
                    {
                        Wlim = 0.0;
                        return;
                    }
                    if (ArmFess == 2)
                    {
                        Wlim = w1;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a 1-based vertex number to row i-1 of Vertici, taking column 0 as x and column 1 as
        /// y. An index of 0 or one past the row count throws.
        /// </summary>
        private point3D getVertice(int i)
        {
            return new point3D(Vertici[i - 1, 0], Vertici[i - 1, 1]);
        }

        /// <summary>
        /// Returns the stem thickness at depth z below vertex 4, scaled by 100. A horizontal line
        /// at that depth is cut against the downhill face (vertices 3–4) and the uphill face
        /// (vertices 5–6), and the width is the distance between the two cuts.
        /// </summary>
        private double getBaseParamento(double z)
        {
            // Fallback used when either cut fails: the top width between vertices 4 and 5.
            double larghezza = geometry.calcDist(getVertice(4), getVertice(5));
            double quota = getVertice(4).y - z;
            // The horizontal line spans from vertex 1's x to vertex 8's x, the full footing
            // length, so it reaches both faces.
            retta orizzontale = new retta(getVertice(1).x, quota, getVertice(8).x, quota, true);
            retta latoValle = new retta(getVertice(3), getVertice(4), true);
            retta latoMonte = new retta(getVertice(5), getVertice(6), true);
            point3D puntoValle = orizzontale.interseca2(latoValle);
            point3D puntoMonte = orizzontale.interseca2(latoMonte);
            if (!Equals(puntoValle, null) && !Equals(puntoMonte, null))
            {
                larghezza = geometry.calcDist(puntoValle, puntoMonte);
            }
            // Example: cuts 0.45 apart give 45.0. This is the same factor by which
            // GetVerificheFond divides the cover.
            return larghezza * 100.0;
        }

        /// <summary>
        /// Returns the rear-footing depth at distance x in from vertex 8, scaled by 100. A vertical
        /// line is cut against the top edge (vertices 6–7) and the bottom edge (vertices 1–8). If
        /// either cut fails, the depth falls back to the edge between vertices 7 and 8.
        /// </summary>
        private double getHFondMonte(double x)
        {
            double altezza = geometry.calcDist(getVertice(7), getVertice(8));
            double ascissa = getVertice(8).x - x;
            // The vertical line is stretched one unit beyond both ends so that it crosses both
            // edges, even where they slope.
            double yInf = getVertice(8).y - 1.0;
            double ySup = getVertice(7).y + 1.0;
            retta verticale = new retta(ascissa, yInf, ascissa, ySup, true);
            retta latoSuperiore = new retta(getVertice(6), getVertice(7), true);
            retta latoInferiore = new retta(getVertice(1), getVertice(8), true);
            point3D puntoSup = verticale.interseca2(latoSuperiore);
            point3D puntoInf = verticale.interseca2(latoInferiore);
            if (!Equals(puntoSup, null) && !Equals(puntoInf, null))
            {
                altezza = geometry.calcDist(puntoSup, puntoInf);
            }
            return altezza * 100.0;
        }

        /// <summary>
        /// Mirror of getHFondMonte for the front footing. Here x runs from vertex 1 toward the
        /// stem, and the line is cut against the top edge (vertices 2–3) and the shared bottom edge
        /// (vertices 1–8). The fallback is the edge between vertices 1 and 2.
        /// </summary>
        private double getHFondValle(double x)
        {
            double altezza = geometry.calcDist(getVertice(1), getVertice(2));
            double ascissa = getVertice(1).x + x;
            double yInf = getVertice(1).y - 1.0;
            double ySup = getVertice(2).y + 1.0;
            retta verticale = new retta(ascissa, yInf, ascissa, ySup, true);
            retta latoSuperiore = new retta(getVertice(2), getVertice(3), true);
            retta latoInferiore = new retta(getVertice(1), getVertice(8), true);
            point3D puntoSup = verticale.interseca2(latoSuperiore);
            point3D puntoInf = verticale.interseca2(latoInferiore);
            if (!Equals(puntoSup, null) && !Equals(puntoInf, null))
            {
                altezza = geometry.calcDist(puntoSup, puntoInf);
            }
            return altezza * 100.0;
        }

        /// <summary>
        /// Builds numTratti+1 result rows along a cantilever of length Luce. For example, Luce 2.0
        /// with numTratti 4 gives a step of 0.5 and stations 0, 0.5, 1.0, 1.5 and 2.0, both ends
        /// included. struttura selects the part: 1 is the stem, 2 the rear footing, 3 the front
        /// footing. Any other value computes nothing and adds no row.
        /// </summary>
        private void CalcolaStrutturaAMensola(int numTratti, double Luce, int struttura)
        {
            double passo = Luce / numTratti;
            for (int i = 0; i <= numTratti; i++)
            {
                if (struttura == 1)
                {
                    CalcolaMuro(i * passo);
                }
                else if (struttura == 2)
                {
                    GetCarichiFondMonte(i * passo);
                    GetVerificheFond(0, i * passo);
                }
                else if (struttura == 3)
                {
                    GetCarichiFondValle(i * passo);
                    GetVerificheFond(1, i * passo);
                }
                // A new row at each station. It is filled only from the shared fields that the
                // calls above have just set.
                MensolaRes mensolaRes = new MensolaRes();
                mensolaRes.z = i * passo;
                mensolaRes.p = FPress;
                // Moment and shear are stored with their signs flipped. Axial force and p are
                // copied as they are.
                mensolaRes.M = -FM;
                mensolaRes.T = -FT;
                mensolaRes.N = FN;
                // B is fixed at 100.0. This matches the 100.0-wide sezRettCA that GetVerificheFond
                // builds.
                mensolaRes.B = 100.0;
                if (struttura == 1)
                {
                    mensolaRes.H = getBaseParamento(mensolaRes.z);
                }
                else if (struttura == 2)
                {
                    mensolaRes.H = getHFondMonte(mensolaRes.z);
                }
                else if (struttura == 3)
                {
                    mensolaRes.H = getHFondValle(mensolaRes.z);
                }
                mensolaRes.Afinf = FAfinf;
                mensolaRes.Afsup = FAfsup;
                mensolaRes.AfStPar = FAfStPar;
                // Only the result fields of the current verification type are filled. The others
                // keep their MensolaRes defaults.
                if (combMuro.verifica == TipoVerifica.SLU_str)
                {
                    // When M, T and N are all below 1E-05, the section was not checked
                    // (GetVerificheFond returns early). Zeros are stored in place of the leftover
                    // F values.
                    if (Math.Abs(FM) < 1E-05 && Math.Abs(FT) < 1E-05 && Math.Abs(FN) < 1E-05)
                    {
                        mensolaRes.xcu = 0.0;
                        mensolaRes.Mu = 0.0;
                        mensolaRes.Nu = 0.0;
                        mensolaRes.Tu = 0.0;
                        mensolaRes.Kpf = 0.0;
                        mensolaRes.Kt = 0.0;
                    }
                    else
                    {
                        mensolaRes.Mslu = mensolaRes.M;
                        mensolaRes.Nslu = mensolaRes.N;
                        mensolaRes.xcu = Fxc;
                        // The capacities are divided by the same factors (100000 for moments, 1000
                        // for forces) that GetVerificheFond uses to scale the actions up, which
                        // returns them to the units of M, N and T.
                        mensolaRes.Mu = FMu / 100000.0;
                        mensolaRes.Nu = FNu / 1000.0;
                        mensolaRes.Tu = FTu / 1000.0;
                        mensolaRes.Kpf = FKpf;
                        mensolaRes.Kt = FKt;
                    }
                }
                else if (combMuro.IsVerificaTensionale())
                {
                    if (Math.Abs(FM) < 1E-05 && Math.Abs(FT) < 1E-05 && Math.Abs(FN) < 1E-05)
                    {
                        mensolaRes.xc = 0.0;
                        mensolaRes.Mtens = 0.0;
                        mensolaRes.Ntens = 0.0;
                        mensolaRes.sigmac = 0.0;
                        mensolaRes.sigmaf = 0.0;
                        mensolaRes.Ktens = 0.0;
                    }
                    else
                    {
                        mensolaRes.xc = Fxc;
                        mensolaRes.Mtens = mensolaRes.M;
                        mensolaRes.Ntens = mensolaRes.N;
                        mensolaRes.sigmac = Fsigmac;
                        mensolaRes.sigmaf = Fsigmaf;
                        mensolaRes.Ktens = FKtens;
                    }
                }
                else if (combMuro.IsVerificaFessurazione())
                {
                    if (Math.Abs(FM) < 1E-05 && Math.Abs(FT) < 1E-05 && Math.Abs(FN) < 1E-05)
                    {
                        mensolaRes.M1fess = 0.0;
                        mensolaRes.Wk = 0.0;
                        mensolaRes.Kfess = 0.0;
                        // The limit is stored even at unloaded stations, so every crack row
                        // carries the Wlim last set by calcWlimFessurazione.
                        mensolaRes.wlim = Wlim;
                    }
                    else
                    {
                        mensolaRes.M1fess = FM1fess / 100000.0;
                        mensolaRes.Wk = FWk;
                        mensolaRes.Kfess = FKfess;
                        mensolaRes.wlim = Wlim;
                    }
                }
                // Each part has its own list, filled in station order.
                if (struttura == 1)
                {
                    ParamentoResZ.Add(mensolaRes);
                }
                else if (struttura == 2)
                {
                    FondazioneMonteResX.Add(mensolaRes);
                }
                else if (struttura == 3)
                {
                    FondazioneValleResX.Add(mensolaRes);
                }
            }
        }

        /// <summary>
        /// Returns the net distributed load on the rear footing at abscissa x. It also stores that
        /// load in FPressFond and the soil reaction in Fsigmax. The load is the footing's own
        /// weight plus the soil above it, minus the ground reaction when there are no piles. With
        /// piles, no reaction is subtracted.
        /// </summary>
        private double GetCarichiFondMonte(double x)
        {
            // Both fields are cleared on entry, so an early return leaves them, and the result, at
            // 0.0.
            Fsigmax = (FPressFond = 0.0);
            // FAlfa is in degrees. Dividing x and the lengths by its cosine turns horizontal
            // distances into lengths along the inclined footing.
            double cosAlfa = Math.Cos(FAlfa * 3.141592653589793 / 180.0);
            double result;
            if (bPali)
            {
                x /= cosAlfa;
                // With Tipo 1, a rear footing with negligible heights or negligible length Lm is
                // treated as absent and carries no load.
                if ((Tipo == 1 && Hestm < 0.005 && Hintm < 0.005) || (Tipo == 1 && Lm < 0.005))
                {
                    result = FPressFond;
                }
                else
                {
                    // The area FAmensM times the unit weight Ga is spread evenly over the inclined
                    // length Lm/cosAlfa.
                    double pressMensola = FAmensM * Ga * cosAlfa / (Lm / cosAlfa);
                    double pressTerreno;
                    if (Inclm != 0.0)
                    {
                        // With an inclined backfill, a triangular wedge
                        // HParamInt·tan(Inclm)·HParamInt/2 times Psm is subtracted from FPpt
                        // before the soil weight is spread over the footing.
                        pressTerreno = (FPpt - HParamInt * Math.Tan(Inclm * 3.141592653589793 / 180.0) * HParamInt / 2.0 * Psm) * cosAlfa / (Lm / cosAlfa * 1.0);
                    }
                    else
                    {
                        pressTerreno = FPpt * cosAlfa / (Lm / cosAlfa * 1.0);
                    }
                    FPressFond = pressMensola + pressTerreno;
                    result = FPressFond;
                }
            }
            else
            {
                x /= cosAlfa;
                double baseInclinata = Base / cosAlfa;
                if ((Tipo == 1 && Hestm < 0.005 && Hintm < 0.005) || (Tipo == 1 && Lm < 0.005))
                {
                    result = FPressFond;
                }
                else
                {
                    // FAsseN equal to 10000.0 selects a trapezoidal reaction: FQQ2 at x = 0,
                    // rising linearly to FQQ1 at x = baseInclinata.
                    if (FAsseN == 10000.0)
                    {
                        Fsigmax = FQQ2 + x / baseInclinata * (FQQ1 - FQQ2);
                    }
                    // Any other FAsseN selects a triangle of length FAsseN at the far end. For
                    // example, baseInclinata 3, FAsseN 2 and FQQ1 100 give 0 at x = 0.5 and 50 at
                    // x = 2.
                    if (FAsseN != 10000.0)
                    {
                        if (x <= baseInclinata - FAsseN)
                        {
                            Fsigmax = 0.0;
                        }
                        else
                        {
                            Fsigmax = FQQ1 / FAsseN * (x - (baseInclinata - FAsseN));
                        }
                    }
                    double pressMensola = FAmensM * Ga * cosAlfa / (Lm / cosAlfa);
                    double pressTerreno;
                    if (Inclm != 0.0)
                    {
                        pressTerreno = (FPpt - HParamInt * Math.Tan(Inclm * 3.141592653589793 / 180.0) * HParamInt / 2.0 * Psm) * cosAlfa / (Lm / cosAlfa * 1.0);
                    }
                    else
                    {
                        pressTerreno = FPpt * cosAlfa / (Lm / cosAlfa * 1.0);
                    }
                    // Downward loads are positive and the upward soil reaction is subtracted, so
                    // the result can be negative where the reaction is larger.
                    FPressFond = pressMensola + pressTerreno - Fsigmax;
                    result = FPressFond;
                }
            }
            return result;
        }

        /// <summary>
        /// Front-footing counterpart of GetCarichiFondMonte, with x measured from the front end. It
        /// has the same outputs in FPressFond and Fsigmax and the same early zero return. The soil
        /// term and the reaction shape are mirrored.
        /// </summary>
        private double GetCarichiFondValle(double x)
        {
            Fsigmax = (FPressFond = 0.0);
            double cosAlfa = Math.Cos(FAlfa * 3.141592653589793 / 180.0);
            double result;
            if (bPali)
            {
                x /= cosAlfa;
                if ((Tipo == 1 && Hestv < 0.005 && Hintv < 0.005) || (Tipo == 1 && Lv < 0.005))
                {
                    result = FPressFond;
                }
                else
                {
                    // The two cosine factors cancel, so this equals FAmensV·Ga/Lv.
                    double pressMensola = FAmensV * Ga * cosAlfa / Lv / cosAlfa;
                    double pressTerreno;
                    if (Hestv < Hintv)
                    {
                        // Soil load falling linearly to zero at x = Lv. For example, gamma 18,
                        // Hintv 1.0, Hestv 0.4, Lv 1.5 and x 0.5 give 18·0.6/1.5·1.0 = 7.2. When
                        // Hestv ≥ Hintv there is no soil term.
                        pressTerreno = StratoFond._gammaR() * (Hintv - Hestv) / Lv * (Lv - x);
                    }
                    else
                    {
                        pressTerreno = 0.0;
                    }
                    FPressFond = pressMensola + pressTerreno;
                    result = FPressFond;
                }
            }
            else
            {
                x /= cosAlfa;
                double baseInclinata = Base / cosAlfa;
                if ((Tipo == 1 && Hestv < 0.005 && Hintv < 0.005) || (Tipo == 1 && Lv < 0.005))
                {
                    result = FPressFond;
                }
                else
                {
                    // Trapezoid reversed from the rear case: FQQ1 at x = 0 and FQQ2 at x =
                    // baseInclinata.
                    if (FAsseN == 10000.0)
                    {
                        Fsigmax = FQQ2 + (FQQ1 - FQQ2) * (baseInclinata - x) / baseInclinata;
                    }
                    if (FAsseN != 10000.0)
                    {
                        // A triangle from FQQ1 at x = 0 down to zero at x = FAsseN. The FAsseN !=
                        // 0.0 test keeps the division from running on a zero length.
                        if (x <= FAsseN && FAsseN != 0.0)
                        {
                            Fsigmax = FQQ1 / FAsseN * (FAsseN - x);
                        }
                        else
                        {
                            Fsigmax = 0.0;
                        }
                    }
                    double pressMensola = FAmensV * Ga * cosAlfa / Lv / cosAlfa;
                    double pressTerreno;
                    if (Hestv < Hintv)
                    {
                        pressTerreno = StratoFond._gammaR() * (Hintv - Hestv) / Lv * (Lv - x);
                    }
                    else
                    {
                        pressTerreno = 0.0;
                    }
                    FPressFond = pressMensola + pressTerreno - Fsigmax;
                    result = FPressFond;
                }
            }
            return result;
        }

        /// <summary>
        /// Computes shear and moment at distance z from the rear end by numerically integrating
        /// GetCarichiFondMonte, then adds the pile reactions. The results go to FT and FM, and FN
        /// is set to zero.
        /// </summary>
        private void GetSollecitazioniFondMonte(double z)
        {
            double taglio = 0.0;
            double passo = 0.001;
            double taglioIniziale = 0.0;
            double momento = 0.0;
            double momentoIniziale = 0.0;
            FN = 0.0;
            if (z == 0.0)
            {
                FT = taglioIniziale;
            }
            double ascissa = 0.0;
            // 0.001-wide steps up to the inclined length. Each step makes two load calls, so z =
            // 1.5 with a level footing takes about 1500 iterations. Each load call overwrites
            // FPressFond and Fsigmax, which afterwards hold the values at the last point
            // evaluated.
            while (ascissa < z / Math.Cos(FAlfa * 3.141592653589793 / 180.0))
            {
                double caricoInizio = GetCarichiFondMonte(ascissa);
                double caricoFine = GetCarichiFondMonte(ascissa + passo);
                // Shear is added by the trapezoid rule over the step.
                taglio += (caricoInizio + caricoFine) / 2.0 * passo;
                // Moment is the running integral of shear, built from the shear at the end of each
                // step.
                momento += taglio * passo;
                ascissa += passo;
            }
            AddLog("z=" + ascissa.ToString("0.##") + " T=" + taglio.ToString("0.##") + " M=" + momento.ToString("0.##"));
            // Both start values are zero, so FT and FM are just the negated integrals.
            FT = taglioIniziale - taglio;
            FM = momentoIniziale - momento;
            if (taglioIniziale != 0.0 || momentoIniziale != 0.0)
            {
                AddLog("To-Mo ->> T=" + taglio.ToString("0.##") + " M=" + momento.ToString("0.##"));
            }
            if (bPali)
            {
                for (int i = 1; i <= nFilePali; i++)
                {
                    // The pile row y[i-1] sits at Lfond - y[i-1] from the rear end. For example,
                    // Lfond 4, y 1, z 3.5 and N 200 add 200 to FT and 200·0.5 = 100 to FM.
                    if (z >= Lfond - y[i - 1])
                    {
                        FT += N[i - 1];
                        FM += N[i - 1] * (z - (Lfond - y[i - 1]));
                    }
                }
            }
        }

        /// <summary>
        /// Same integration as GetSollecitazioniFondMonte, using the front-footing load and
        /// measured from the front end.
        /// </summary>
        private void GetSollecitazioniFondValle(double z)
        {
            double taglio = 0.0;
            double passo = 0.001;
            double taglioIniziale = 0.0;
            double momento = 0.0;
            double momentoIniziale = 0.0;
            FN = 0.0;
            if (z == 0.0)
            {
                FT = taglioIniziale;
            }
            double ascissa = 0.0;
            while (ascissa < z / Math.Cos(FAlfa * 3.141592653589793 / 180.0))
            {
                double caricoInizio = GetCarichiFondValle(ascissa);
                double caricoFine = GetCarichiFondValle(ascissa + passo);
                taglio += (caricoInizio + caricoFine) / 2.0 * passo;
                momento += taglio * passo;
                ascissa += passo;
            }
            AddLog("z=" + ascissa.ToString("0.##") + " T=" + taglio.ToString("0.##") + " M=" + momento.ToString("0.##"));
            FT = taglioIniziale - taglio;
            FM = momentoIniziale - momento;
            if (taglioIniziale != 0.0 || momentoIniziale != 0.0)
            {
                AddLog("To-Mo ->> T=" + taglio.ToString("0.##") + " M=" + momento.ToString("0.##"));
            }
            if (bPali)
            {
                for (int i = 1; i <= nFilePali; i++)
                {
                    // For the front footing, the pile offset y[i-1] is already the distance from
                    // the front end.
                    if (z >= y[i - 1])
                    {
                        FT += N[i - 1];
                        FM += N[i - 1] * (z - y[i - 1]);
                    }
                }
            }
        }

        /// <summary>
        /// Checks the footing section at z: tipo 0 is the rear footing and tipo 1 the front. It
        /// computes FT and FM, picks the steel areas by the sign of the moment, builds a 100.0-wide
        /// rectangular section with the local depth, and runs the check chosen by
        /// combMuro.verifica.
        /// </summary>
        private void GetVerificheFond(int tipo, double z)
        {
            double copriferro = sezStructCA.copriferro;
            // The factors and flags are set to 1 before any check. An unloaded section that
            // returns early keeps these values.
            FKpf = (FKt = 1.0);
            Verifica = (VerificaTaglio = 1);
            if (tipo == 0)
            {
                GetSollecitazioniFondMonte(z);
            }
            else if (tipo == 1)
            {
                GetSollecitazioniFondValle(z);
            }
            double afTesa = 0.0;
            double afCompressa = 0.0;
            if (tipo == 0)
            {
                if (FM <= 0.0)
                {
                    // The cover is divided by 100 to match z's scale. A station closer to the end
                    // than one cover reads the steel at the cover distance. For the rear footing,
                    // Base - z converts the position to the coordinate that the rear steel getters
                    // use.
                    if (z < copriferro / 100.0)
                    {
                        afTesa = GetAfSupFondMonte(Base - copriferro / 100.0);
                    }
                    else
                    {
                        afTesa = GetAfSupFondMonte(Base - z);
                    }
                    if (z < copriferro / 100.0)
                    {
                        afCompressa = GetAfInfFondMonte(Base - copriferro / 100.0);
                    }
                    else
                    {
                        afCompressa = GetAfInfFondMonte(Base - z);
                    }
                }
                else if (FM > 0.0)
                {
                    if (z < copriferro / 100.0)
                    {
                        afTesa = GetAfInfFondMonte(Base - copriferro / 100.0);
                    }
                    else
                    {
                        afTesa = GetAfInfFondMonte(Base - z);
                    }
                    if (z < copriferro / 100.0)
                    {
                        afCompressa = GetAfSupFondMonte(Base - copriferro / 100.0);
                    }
                    else
                    {
                        afCompressa = GetAfSupFondMonte(Base - z);
                    }
                }
            }
            if (tipo == 1)
            {
                // The zero moment goes to different sides: the rear footing treats FM = 0 as top
                // steel in tension, while the front footing treats it as bottom steel in tension.
                if (FM < 0.0)
                {
                    if (z < copriferro / 100.0)
                    {
                        afTesa = GetAfSupFondValle(copriferro / 100.0);
                    }
                    else
                    {
                        afTesa = GetAfSupFondValle(z);
                    }
                    if (z < copriferro / 100.0)
                    {
                        afCompressa = GetAfInfFondValle(copriferro / 100.0);
                    }
                    else
                    {
                        afCompressa = GetAfInfFondValle(z);
                    }
                }
                else if (FM >= 0.0)
                {
                    if (z < copriferro / 100.0)
                    {
                        afTesa = GetAfInfFondValle(copriferro / 100.0);
                    }
                    else
                    {
                        afTesa = GetAfInfFondValle(z);
                    }
                    if (z < copriferro / 100.0)
                    {
                        afCompressa = GetAfSupFondValle(copriferro / 100.0);
                    }
                    else
                    {
                        afCompressa = GetAfSupFondValle(z);
                    }
                }
            }
            // The section height comes from the same geometry getters that
            // CalcolaStrutturaAMensola uses for H.
            if (tipo == 0)
            {
                FHsez = getHFondMonte(z);
            }
            else if (tipo == 1)
            {
                FHsez = getHFondValle(z);
            }
            sezRettCA sezione = new sezRettCA("?", 100.0, FHsez);
            sezione.setAfTesa(afTesa);
            sezione.setAfCompressa(afCompressa);
            // FAfinf receives the tension area and FAfsup the compression area, whichever face
            // each lies on.
            FAfinf = afTesa;
            FAfsup = afCompressa;
            // With moment and shear both below 0.0001, no check runs and the earlier result fields
            // stay as they are.
            if (Math.Abs(FM) < 0.0001 && Math.Abs(FT) < 0.0001)
            {
                return;
            }
            if (combMuro.verifica == TipoVerifica.SLU_str)
            {
                // Actions are scaled up by 100000 for the moment and 1000 for the forces.
                // CalcolaStrutturaAMensola divides the capacities by the same factors.
                CalcolaVerificheCA_SLU(sezione, FM * 100000.0, FN * 1000.0, FT * 1000.0, passoStaffeFond, StaffeFond);
                return;
            }
            // Only tens_QPERM and tens_RARA reach the stress check here.
            if (combMuro.verifica == TipoVerifica.tens_QPERM || combMuro.verifica == TipoVerifica.tens_RARA)
            {
                CalcolaVerificheCA_Tensioni(sezione, FM * 100000.0, FN * 1000.0, FT * 1000.0);
                return;
            }
            if (combMuro.IsVerificaFessurazione())
            {
                CalcolaVerificheCA_Fessurazione(sezione, FM * 100000.0, FN * 1000.0, FT * 1000.0);
            }
        }

        /// <summary>
        /// Clears Strisce and zeroes the first 101 entries of xcerchio/ycerchio and the first 26 of
        /// xcurva/ycurva. Each array must be at least that long, or the loops throw.
        /// </summary>
        private void ResetCerchio()
        {
            int numPunti = 100;
            Strisce.Clear();
            // numPunti + 1 entries, so a 100-segment outline also gets its closing point.
            for (int i = 1; i <= numPunti + 1; i++)
            {
                xcerchio[i - 1] = 0.0;
                ycerchio[i - 1] = 0.0;
            }
            for (int j = 1; j <= 26; j++)
            {
                xcurva[j - 1] = 0.0;
                ycurva[j - 1] = 0.0;
            }
        }
    }
}
