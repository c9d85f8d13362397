/*
 * Computes the earth, water and seismic actions on the wall (Muro) for a section at height z, and
 * checks the reinforced concrete stem section at that height. CalcolaMuro drives each pass.
 * InitCalcolaMuro clears the thrust fields and lays out the soil layers, then the coefficient and
 * thrust routines fill per-layer and wall-level fields. CalcolaSpinteTotali combines them into
 * Spinta resultants and CalcolaPressioni derives the pressure on the wall. For structural
 * combinations, CalcolaVerificheCA builds a section 100 wide, reads its bar areas through the
 * GetAf helpers and runs the check chosen by combMuro. The methods pass results through shared
 * instance fields such as FH, hw, beta, ksisma, strato and the Spinta objects, so the order of
 * calls in CalcolaMuro matters.
 */
using System;
using System.Linq;

namespace selbeZa
{
    public partial class Muro
    {
        /// <summary>
        /// Seismic earth thrust layer by layer, using the inclination psi = atan(Kh/(1+Kv)), then
        /// the seismic surcharge and cohesion parts, summed into SpintaS. It also computes the
        /// inertia of the wall, of the soil on the footing and of the water, combined into
        /// SpintaDeltas with lever arm FLans. It reads beta, hw, the layer tops y and the static
        /// layer thrusts, so it must run after those are set.
        /// </summary>
        void CalcolaSpintaSismaNTC08()  
        {
            double A = 0, B = 0, C = 0, E = 0, G = 0;
            double spinta = 0, bracciofinale = 0;
            double K, W, W1, WW, J, J1, Q, Sw, SWT;
            double Kws = 0;

            // PressInerzia is only set in the partial-height branch below, so a full-height pass
            // leaves it at 0 for CalcolaPressioni. The F totals are accumulated with += in the
            // second layer loop, so they must start at zero on every call.
            PressInerzia = 0;

            //Azzerate spinte
            FSspit = 0;
            FDelta = 0;
            FDeltas = 0;
            FLans = 0;
            FSspitOR = 0;
            FSspitVER = 0;

            W = W1 = 0;
            Q = 0;
            SWT = 0;

            double alfa = eps_terreno * Math.PI / 180;
            // eps_terreno is in degrees. epsilon adds the seismic angle to the ground slope.
            // Example: Kh = 0.1 and Kv = 0 give psi = atan(0.1) ≈ 0.0997 rad, about 5.7°.
            double psi = Math.Atan(Kh / (1 + Kv));
            double epsilon = alfa + psi;
            for (int i = 1; i <= Strati.Count; i++)
            {
                // strato is an instance field, so the layer last assigned here is still seen by
                // later methods, e.g. the δ used in CalcolaSpinteTotali.
                strato = (StratoTerreno)Strati[i - 1];
                K = beta - psi;
                // When φ is below epsilon, sin(φ − epsilon) inside C is negative and Math.Sqrt
                // returns NaN. The error is recorded and the loop goes on. With combinations
                // present, strato is switched to the first layer and hw is taken from Fhw_True.
                if ((strato._fiR() - epsilon) < 0)
                {                  
                    if (CombinazioniMuro.Count > 0)
                    {
                        //Acque dietro l'opera
                        strato = (StratoTerreno)Strati[0];
                        hw = Fhw_True;
                    }
                    SetError(Err.Eps_Sisma.ToString());
                }
                // A, B and C build the active coefficient E = sin²(beta − psi + φ) / (cos psi ·
                // sin²beta · sin(beta − psi − δ) · (1 + C)²) · (1 + Kv). K is beta − psi.
                A = Math.Pow(Math.Sin(K + strato._fiR()), 2);
                B = Math.Cos(psi) * Math.Pow(Math.Sin(beta), 2) * Math.Sin(K - strato._deltaR());
                C = Math.Sqrt(Math.Sin(strato._fiR() + strato._deltaR()) * Math.Sin(strato._fiR() - epsilon) /
                          Math.Sin(K - strato._deltaR()) / Math.Sin(beta + alfa));
                E = (A / B) / Math.Pow(1 + C, 2) * (1 + Kv);
                // ksisma ends up holding the coefficient of the last layer processed, while each
                // layer keeps its own copy in ks.
                ksisma = E;

                strato.ks = E;
                //condizione di acqua sull'opera
                if (hw != 0)
                {
                    // With water present, a second coefficient uses the angle J = atan(γ/(γ − 1) ·
                    // Kh/(1 + Kv)), where the −1 takes a water unit weight of 1. The same formula
                    // is then applied with J in place of psi. Example: γ = 2, Kh = 0.1 and Kv = 0
                    // give J = atan(0.2) ≈ 0.197 rad. Kws keeps its last value across layers and
                    // stays 0 when hw is 0.
                    J = Math.Atan((strato._gammaR() / (strato._gammaR() - 1)) * (Kh / (1 + Kv)));
                    J1 = beta - J;
                    W = alfa + J;
                    WW = Math.Pow(Math.Sin(J1 + strato._fiR()), 2);
                    B = Math.Cos(J) * Math.Pow(Math.Sin(beta), 2) * Math.Sin(J1 - strato._deltaR());
                    C = Math.Sqrt(Math.Sin(strato._fiR() + strato._deltaR()) * Math.Sin(strato._fiR() - W) /
                                   Math.Sin(J1 - strato._deltaR()) / Math.Sin(beta + alfa));
                    J = (WW / B) / Math.Pow(1 + C, 2) * (1 + Kv);
                    Kws = J;
                    strato.ksw = J;
                }

                //calcolo sovraccarichi stradali sulla base dei coefficienti nei vari strati

                if (i > 1)
                {
                    // G is the soil above this layer expressed as a height of this layer's soil:
                    // the previous layer's thickness plus its carried height Q, scaled by γprev/γ.
                    // Example: γprev = 18, s = 2, Q = 0 and γ = 20 give G = 1.8. The first layer
                    // starts from G = 0.
                    StratoTerreno precedente = (StratoTerreno)Strati[i - 2];
                    G = precedente._gammaR() / strato._gammaR() * (precedente._s() + Q);
                }
                else
                {
                    G = 0;
                }

                // y is the layer top set in InitCalcolaMuro and y − s is its bottom. This branch
                // covers water reaching above the layer bottom. The part above hw uses full weight
                // and ksisma, and the part below uses buoyant weight γ − 1 and Kws.
                if (hw != 0 && hw > (strato.y - strato._s()))
                {
                    //Terreno secco
                    if (strato.y - hw == 0)
                    {
                        spinta = 0;
                    }
                    else
                    {
                        // A layer of height h with carried height G gives 0.5·γ·K·h²·(1 + 2G/h) =
                        // 0.5·γ·K·(h² + 2Gh). Example: γ = 20, K = 0.3, h = 3 and G = 1.8 give
                        // 0.5·20·0.3·(9 + 10.8) = 59.4. The zero-height test avoids dividing by
                        // zero.
                        spinta = 0.5 * strato._gammaR() * Math.Pow(strato.y - hw, 2) * ksisma * (1 + 2 * G / (strato.y - hw));
                    }
                    // SWT is set to 0 only before the loop, so each layer's SpitSisma holds the
                    // running total from the first layer down to that one.
                    SWT += spinta;
                    Q = G;

                    // TERRENO SOMMERSO
                    G = strato._gammaR() / (strato._gammaR() - 1) * (strato.y - hw + Q);
                    strato._gammaR();
                    // The submerged height is hw − (y − s). The self-weight term uses Kws and the
                    // surcharge term uses ksisma.
                    Sw = 0.5 * (strato._gammaR() - 1) * Math.Pow(hw - (strato.y - strato._s()), 2) * (Kws + ksisma * 2 * G / (hw - (strato.y - strato._s())));
                    SWT += Sw;
                    Q = G;

                }
                else if (hw != 0 && strato.y <= hw)
                {
                    // Fully submerged layer: buoyant weight with Kws only. A zero or negative
                    // thickness gives no thrust and avoids dividing by s.
                    if (strato._s() > 0)
                    {
                        Sw = 0.5 * (strato._gammaR() - 1) * Math.Pow(strato._s(), 2) * Kws * (1 + 2 * G / (strato._s()));
                    }
                    else
                    {
                        Sw = 0;
                    }
                    SWT += Sw;
                    Q = G;

                }
                else
                {
                    // Dry layer: the same trapezoidal form with full unit weight and ksisma.
                    if (strato._s() > 0)
                    {
                        Sw = 0.5 * strato._gammaR() * Math.Pow(strato._s(), 2) * ksisma * (1 + 2 * G / strato._s());
                    }
                    else
                    {
                        Sw = 0;
                    }
                    SWT += Sw;
                    Q = G;
                }
                strato.SpitSisma = SWT;
            }
            //CALCOLO SOVRACCARICHI
            for (int i = 1; i <= Carichi.Count; i++)
            {
                Carico carico = Carichi[i - 1];
                // Only uniform surcharges get a seismic routine here. SpiqLin and SpiqConc enter
                // the sum below with their static values.
                if (carico.forma == TipoFormaCarico.uniforme)
                {
                    CalcolaCaricoUniformeSisma(carico);
                }

            }
            CalcolaCoesioneSisma();
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = (StratoTerreno)Strati[i - 1];
                // Each layer's seismic thrust R is split by the wall angle and δ: FSspitOR gets
                // R·sin(beta − δ) and FSspitVER gets R·cos(beta − δ). With beta = 90° and δ = 0,
                // all of R goes to FSspitOR.
                spinta = strato.SpitSisma + strato.SpicSisma + strato.SpiqUnifSisma + strato.SpiqLin + strato.SpiqConc;
               W1 = spinta * Math.Sin(beta - strato._deltaR());
                A = spinta * Math.Cos(beta - strato._deltaR());

                FSspit += spinta;
                FSspitOR += W1;
                FSspitVER += A;
                FDelta = FSspit - (strato.Spit + strato.Spic + strato.SpiqUnif + strato.SpiqLin + strato.SpiqConc);

            }

            //Calcolo Forza inerzia muro
            if (FH == Hmuro)
            {
                // At full height the stored wall weight Gm is used. Its arm is FYYb when FPosSper
                // > 0 or bMarc is set, otherwise Yb.
                FSIner = Gm * (Kh);
                if (FPosSper > 0 || bMarc)
                {
                    FLaner = FYYb;
                }
                else
                {
                    FLaner = Yb;
                }

                // Inertia of the soil and surcharge weights FPpt + FPpq, acting at FTyb.
                FSInerT = (FPpt + FPpq) * Kh;
                FLanerT = FTyb;
                // Water force 7/12·Kh·hw² with a water unit weight of 1 and arm 0.401·hw. Example:
                // hw = 3 and Kh = 0.1 give 7·9·0.1/12 = 0.525.
                FSFW = 7 * hw * hw * Kh / 12;
                bracciofinale = 0.401 * hw;
                InerVPm = Gm * Kv;
                InerVPt = (FPpt + FPpq) * Kv;
            }
            else
            {
                // Below full height, the stem above the section is rebuilt as a rectangle of width
                // Lsommita plus two triangles from the face batters Inclv and Inclm, each
                // multiplied by Ga. The rectangle's arm is FH/2 and each triangle's arm is FH/3.
                double Gsom = Lsommita * FH * Ga;
                double Gmont, Gval, Az;
                double brac1 = FH / 2;
                Gmont = FH * Math.Tan(ConvDegRad(Inclv)) * FH / 2 * Ga;
                double brac2 = (FH / 3);
                Gval = FH * Math.Tan(ConvDegRad(Inclm)) * FH / 2 * Ga;
                double brac3 = FH / 3;

                Az = Gsom + Gmont + Gval;

                FSIner = Az * Kh;
                if (Az == 0)
                {
                    FLaner = 0;
                }
                else
                {
                    // Weighted arm. Example: Lsommita = 0.3, FH = 2, Ga = 25, Inclv = 0 and
                    // tan(Inclm) = 0.1 give Gsom = 15, Gmont = 0, Gval = 5, Az = 20 and FLaner =
                    // (15·1 + 5·0.667)/20 ≈ 0.917. Az = 0 gives arm 0.
                    FLaner = (Gsom * brac1 + Gmont * brac2 + Gval * brac3) / Az;
                }
                if (FH == 0)
                {
                    PressInerzia = 0;
                }
                else
                {
                    // Inertia spread as a pressure over FH, with the triangle weights doubled.
                    // With the example above and Kh = 0.1: 0.1/2·(15 + 10) = 1.25.
                    PressInerzia = (Kh / FH) * ((Gsom) + (Gmont * 2) + (Gval * 2));
                }
                // Soil inertia on the footing and its vertical part are zeroed for a partial
                // height.
                FSInerT = 0;
                FLanerT = 0;
                InerVPm = (Az) * Kv;
                InerVPt = 0;
            }

            // Total inertia force, with its arm as the force-weighted mean of the separate arms. A
            // zero total gives arm 0.
            FDeltas = FSIner + FSInerT + FSFW;
            if (FDeltas != 0)
            {
                FLans = ((FSIner * FLaner) + (FSInerT * FLanerT) + FSFW * bracciofinale) / FDeltas;
            }
            else
            {
                FLans = 0;
            }
            // set takes the resultant, horizontal part, vertical part and arm. The arm of SpintaS
            // is filled later in CalcolaSpinteTotali.
            SpintaS.set(FSspit, FSspitOR, FSspitVER, 0);
            SpintaDelta.set(FDelta, FDelta, 0, 0);
            SpintaDeltas.set(FDeltas, FDeltas, 0, FLans);
        }
        /// <summary>
        /// Passive resistance in front of the footing, using the Coulomb passive coefficient for a
        /// vertical back (Y = 90°) and level ground (N = 0). Example: φ = 30° and δ = 0 give H =
        /// sin²60° = 0.75, B = 1, C = (1 − √(0.5·0.5))² = 0.25 and D = 3. φ and δ for D come from
        /// StratoFond, while the unit weight and the δ used to split the result come from the last
        /// layer in Strati.
        /// </summary>
        void CalcolaSpintaPassiva()
        {
            double A;
            double N = 0;
            double Y = Math.PI / 2;
            double H = Math.Pow(Math.Sin(Y - StratoFond._fiR()), 2);
            double B = Math.Pow(Math.Sin(Y), 2) * Math.Sin(Y + StratoFond._deltaR());
            double C = Math.Pow(1 - Math.Sqrt(Math.Sin(StratoFond._fiR() + StratoFond._deltaR()) * Math.Sin(StratoFond._fiR() + N) /
               (Math.Sin(Y + StratoFond._deltaR()) * Math.Sin(Y + N))), 2);
            double D = H / (B * C);

            // Thrust is 0.5·γ·HPiede²·D, plus 2·c·HPiede·√D when FCrp exceeds 0.001, then scaled
            // by the fraction PercSpip. It acts at HPiede/3.
            FSpip = Strati[Strati.Count - 1]._gammaR() * HPiede * HPiede * D / 2;
            if (FCrp > 0.001)
            {
                FSpip = FSpip + 2 * FCrp * HPiede * Math.Sqrt(D);
            }
            FSpip = FSpip * PercSpip;

            A = HPiede / 3;
            FLap = A;
            FPiph = FSpip * Math.Cos(Strati[Strati.Count - 1]._deltaR());
            FPipv = FSpip * Math.Sin(Strati[Strati.Count - 1]._deltaR());
            SpintaP.set(FSpip, FPiph, FPipv, A);
        }

        /// <summary>
        /// Bar area crossing level y on the paramentoMonte side. A horizontal probe from the
        /// midpoint of the x of vertices 3 and 4, two units toward +x, is tested against every
        /// segment of every matching bar. Each hit adds num·π·(d/10)²/4, e.g. 5 bars with d = 12
        /// add ≈ 5.65. A bar crossed by several of its segments counts once per crossing.
        /// </summary>
        double GetAfParMonte(double y)
        {
            double Af = 0;
            double xint = (Vertici[3, 0] + Vertici[4, 0]) / 2;
            for (int numFerro = 1; numFerro <= Ferri.Count; numFerro++)
            {
                Ferro ferro = (Ferro)Ferri[numFerro - 1];
                if (ferro.pos == PosFerro.paramentoMonte)
                {
                    // Segments run from point aaa − 1 to point aaa, for aaa from nv1 to nv2 − 1.
                    for (int aaa = ferro.nv1; aaa < ferro.nv2; aaa++)
                    {
                        retta r = new retta(xint, y, xint + 2, y, true);
                        retta s = new retta(ferro.x[aaa - 1], ferro.y[aaa - 1], ferro.x[aaa], ferro.y[aaa], true);
                        if (!object.Equals(r.interseca2(s), null))
                        {
                            Af = Af + ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                        }
                    }
                }
            }
            return Af;
        }

        /// <summary>
        /// Mirror of GetAfParMonte for paramentoValle bars, with the probe running two units toward
        /// −x from the same midpoint.
        /// </summary>
        double GetAfParValle(double y)
        {
            double Af = 0;
            double xint = (Vertici[3, 0] + Vertici[4, 0]) / 2;
            for (int numFerro = 1; numFerro <= Ferri.Count; numFerro++)
            {
                Ferro ferro = (Ferro)Ferri[numFerro - 1];
                if (ferro.pos == PosFerro.paramentoValle)
                {
                    for (int aaa = ferro.nv1; aaa < ferro.nv2; aaa++)
                    {
                        retta r = new retta(xint - 2, y, xint, y, true);
                        retta s = new retta(ferro.x[aaa - 1], ferro.y[aaa - 1], ferro.x[aaa], ferro.y[aaa], true);
                        if (!object.Equals(r.interseca2(s), null))
                        {
                            Af = Af + ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                        }
                    }
                }
            }
            return Af;
        }

        /// <summary>
        /// Bottom footing bars at abscissa x. A segment counts only if its x span contains x and it
        /// lies on the base from Vertici[0] raised by the cover copriferro/100, within 1e-5. The
        /// span test needs the segment points stored in increasing x.
        /// </summary>
        double GetAfInfFondMonte(double x)
        {
            double Af = 0;
            double codd = 0;
            double co = codd + sezStructCA.copriferro / 100;
            for (int numFerro = 1; numFerro <= Ferri.Count; numFerro++)
            {
                Ferro ferro = (Ferro)Ferri[numFerro - 1];
                if (ferro.pos == PosFerro.FondazioneInf)
                {
                    for (int aaa = ferro.nv1; aaa < ferro.nv2; aaa++)
                    {
                        if (ferro.x[aaa - 1] <= x && ferro.x[aaa] >= x)
                        {
                            // Flat base: the segment must be horizontal at base level plus cover.
                            if (FAlfa == 0)
                            {
                                double yy = Vertici[0, 1] + co;
                                if (Math.Abs(ferro.y[aaa - 1] - yy) < 0.00001 && Math.Abs(ferro.y[aaa - 1] - ferro.y[aaa]) < 0.00001)
                                {
                                    Af = Af + ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                                }
                            }
                            else
                            {
                                // Base sloped by FAlfa degrees: both segment ends must lie on the
                                // cover line, which drops by tan(FAlfa) per unit of x from
                                // Vertici[0].
                                double yy1 = Vertici[0, 1] + co - (ferro.x[aaa - 1] - Vertici[0, 0]) * Math.Tan(FAlfa * Math.PI / 180);
                                double yy2 = Vertici[0, 1] + co - (ferro.x[aaa] - Vertici[0, 0]) * Math.Tan(FAlfa * Math.PI / 180);
                                if (Math.Abs(ferro.y[aaa - 1] - yy1) < 0.00001 && Math.Abs(ferro.y[aaa] - yy2) < 0.00001)
                                {
                                    Af = Af + ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                                }
                            }
                        }
                    }
                }
            }
            return Af;
        }
        /// <summary>
        /// Top footing bars at x. yy is the top surface at x from Vertici[5] minus the cover. A bar
        /// counts when one of its segments with GetDirectionI within ±60 spans x and has a y range,
        /// widened by the cover, that contains yy.
        /// </summary>
        double GetAfSupFondMonte(double x)
        {
            double Af = 0;
            double codd = 0;
            double co = codd + sezStructCA.copriferro / 100;
            double ydx = Math.Tan((Hestm - Hintm) / Lm * Math.PI / 180);
            double yy = Vertici[5, 1] - co - (x - Vertici[5, 0]) * Math.Tan(ydx * Math.PI / 180);
            for (int numFerro = 1; numFerro <= Ferri.Count; numFerro++)
            {
                Ferro ferro = (Ferro)Ferri[numFerro - 1];
                if (ferro.pos == PosFerro.FondazioneSup)
                {
                    for (int aaa = ferro.nv1; aaa < ferro.nv2; aaa++)
                    {
                        if (Math.Abs(ferro.GetDirectionI(aaa)) <= 60)
                        {
                            double xmin = Math.Min(ferro.x[aaa - 1], ferro.x[aaa]);
                            double xmax = Math.Max(ferro.x[aaa - 1], ferro.x[aaa]);
                            double ymin = Math.Min(ferro.y[aaa - 1], ferro.y[aaa]);
                            double ymax = Math.Max(ferro.y[aaa - 1], ferro.y[aaa]);
                            if (x >= xmin && x <= xmax && yy >= ymin - co && yy <= ymax + co)
                            {
                                Af = Af + ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                                // The break stops at the first matching segment, so each bar adds
                                // its area only once.
                                break;
                            }
                        }
                    }
                }
            }
            return Af;
        }

        /// <summary>
        /// Same test as GetAfInfFondMonte; both collect FondazioneInf bars at x.
        /// </summary>
        double GetAfInfFondValle(double x)
        {
            double Af = 0;
            double codd = 0;
            double co = codd + sezStructCA.copriferro / 100;
            for (int numFerro = 1; numFerro <= Ferri.Count; numFerro++)
            {
                Ferro ferro = (Ferro)Ferri[numFerro - 1];
                if (ferro.pos == PosFerro.FondazioneInf)
                {
                    for (int aaa = ferro.nv1; aaa < ferro.nv2; aaa++)
                    {
                        if (ferro.x[aaa - 1] <= x && ferro.x[aaa] >= x)
                        {
                            if (FAlfa == 0)
                            {
                                double yy = Vertici[0, 1] + co;
                                if (Math.Abs(ferro.y[aaa - 1] - yy) < 0.00001 && Math.Abs(ferro.y[aaa - 1] - ferro.y[aaa]) < 0.00001)
                                {
                                    Af = Af + ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                                }
                            }
                            else
                            {
                                double yy1 = Vertici[0, 1] + co - (ferro.x[aaa - 1] - Vertici[0, 0]) * Math.Tan(FAlfa * Math.PI / 180);
                                double yy2 = Vertici[0, 1] + co - (ferro.x[aaa] - Vertici[0, 0]) * Math.Tan(FAlfa * Math.PI / 180);
                                if (Math.Abs(ferro.y[aaa - 1] - yy1) < 0.00001 && Math.Abs(ferro.y[aaa] - yy2) < 0.00001)
                                {
                                    Af = Af + ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                                }
                            }
                        }
                    }
                }
            }
            return Af;
        }
        /// <summary>
        /// Same test as GetAfSupFondMonte, taking the top surface from Vertici[2] and the slope
        /// from Hestv, Hintv and Lv.
        /// </summary>
        double GetAfSupFondValle(double x)
        {
            double Af = 0;
            double codd = 0;
            double co = codd + sezStructCA.copriferro / 100;
            double ydx = Math.Tan((Hestv - Hintv) / Lv * Math.PI / 180);
            double yy = Vertici[2, 1] - co - (x - Vertici[2, 0]) * Math.Tan(ydx * Math.PI / 180);
            for (int numFerro = 1; numFerro <= Ferri.Count; numFerro++)
            {
                Ferro ferro = (Ferro)Ferri[numFerro - 1];
                if (ferro.pos == PosFerro.FondazioneSup)
                {
                    for (int aaa = ferro.nv1; aaa < ferro.nv2; aaa++)
                    {
                        if (Math.Abs(ferro.GetDirectionI(aaa)) <= 60)
                        {
                            double xmin = Math.Min(ferro.x[aaa - 1], ferro.x[aaa]);
                            double xmax = Math.Max(ferro.x[aaa - 1], ferro.x[aaa]);
                            double ymin = Math.Min(ferro.y[aaa - 1], ferro.y[aaa]);
                            double ymax = Math.Max(ferro.y[aaa - 1], ferro.y[aaa]);
                            if (x >= xmin && x <= xmax && yy >= ymin - co && yy <= ymax + co)
                            {
                                Af = Af + ferro.num * Math.PI * Math.Pow(ferro.d / 10, 2) / 4;
                                break;
                            }
                        }
                    }
                }
            }
            return Af;
        }

        /// <summary>
        /// Checks the stem section at depth z. It resets the stresses and sets the safety factors
        /// to 1000, so a check that does not run leaves a large value. It then builds a rectangle
        /// 100 wide and L·100 deep, with L widening from Lsommita by z·tan of both batters.
        /// Upstream bars are set as tension and downstream bars as compression, and the check is
        /// chosen by the combination type.
        /// </summary>
        void CalcolaVerificheCA(double z)
        {
            double co = sezStructCA.copriferro;
            Fsigmac = 0;
            Fsigmaf = 0;
            Ftau = 0;
            FKpf = 1000;//(fattore di sicurezza piede)
            FKt = 1000;
            FKtens = 1000;
            FKfess = 1000;
            AfStPar = 0;
            SigmaStPar = 0;
            Verifica = VerificaTaglio = 1;

            //sezione 1 metro
            double AfMonte, AfValle, hmin, L;
            double raf1 = Inclv * Math.PI / 180;
            double raf2 = Inclm * Math.PI / 180;
            L = Lsommita + z * Math.Tan(raf1) + z * Math.Tan(raf2);
            FHsez = L;
            // Bars are probed at the top level minus z. When z is smaller than the cover
            // (copriferro/100), the probe is held at cover depth instead. Example: a cover of 4
            // gives 0.04, so z = 0.02 probes at 0.04 below the top.
            if (z < co / 100)
            {
                hmin = HParamInt + Hintm - co / 100;
            }
            else
            {
                hmin = HParamInt + Hintm - z;
            }
            AfMonte = GetAfParMonte(hmin);
            if (z < co / 100)
            {
                hmin = Hpar + Hintv - co / 100;
            }
            else
            {
                hmin = Hpar + Hintv - z;
            }
            AfValle = GetAfParValle(hmin);
            L = Lsommita + z * Math.Tan(raf1) + z * Math.Tan(raf2);
            sezRettCA sez = new sezRettCA("?", 100, L * 100);
            sez.setAfTesa(AfMonte);
            sez.setAfCompressa(AfValle);
            FAfinf = AfMonte;
            FAfsup = AfValle;
            FHsez = L;

            // FM, FN and FT are scaled by 100000, 1000 and 1000 before being passed to the section
            // routines.
            if (combMuro.verifica == TipoVerifica.SLU_str)
            {
                CalcolaVerificheCA_SLU(sez, FM * 100000, FN * 1000, FT * 1000, passoStaffePar, StaffePar);
            }
            else if (combMuro.verifica == TipoVerifica.tens_QPERM || combMuro.verifica == TipoVerifica.tens_RARA)
            {
                CalcolaVerificheCA_Tensioni(sez, FM * 100000, FN * 1000, FT * 1000);
            }
            else if (combMuro.IsVerificaFessurazione())
            {
                CalcolaVerificheCA_Fessurazione(sez, FM * 100000, FN * 1000, FT * 1000);
            }
        }

        /// <summary>
        /// Ultimate check. The pure axial, pure bending and combined cases call sez.SLU with (N, 0,
        /// M) and read capacities and Ks, with the combined case reading index ver_coeffmin. Values
        /// below 0.0001 count as zero. Without tension bars (FAfinf = 0), capacities are set to 0
        /// and FKpf keeps its reset value.
        /// </summary>
        void CalcolaVerificheCA_SLU(sezRettCA sez, double MSez, double NSez, double TSez, double passoStaffe, double diamStaffe)
        {
            if (Math.Abs(MSez) >= 0.0001 || Math.Abs(NSez) >= 0.0001)
            {
                if (Math.Abs(MSez) < 0.0001 && Math.Abs(NSez) > 0.0001)
                {
                    if (FAfinf > 0)
                    {
                        sez.SLU(NSez, 0, 0);
                        // tensioni
                        Fxc = 10000;
                        FNu = sez.Nu[0];
                        FMu = 0;
                        FKpf = Math.Abs(sez.Ks[0]);
                    }
                    else
                    {
                        FMu = 0;
                        FNu = 0;
                    }
                }
                else if (Math.Abs(MSez) > 0.0001 && Math.Abs(NSez) < 0.0001)
                {
                    if (FAfinf > 0)
                    {
                        sez.SLU(0, 0, MSez);
                        // tensioni
                        Fxc = sez.xcl[0];
                        FMu = sez.Mu[0];
                        FNu = 0;
                        FKpf = Math.Abs(sez.Ks[0]);
                    }
                    else
                    {
                        FMu = 0;
                        FNu = 0;
                    }
                }
                else
                {
                    if (FAfinf > 0)
                    {
                        sez.SLU(NSez, 0, MSez);
                        // tensioni
                        Fxc = sez.xcl[sez.ver_coeffmin];
                        FMu = sez.Mu[sez.ver_coeffmin];
                        FNu = sez.Nu[sez.ver_coeffmin];
                        FKpf = Math.Abs(sez.Ks[sez.ver_coeffmin]);
                    }
                    else
                    {
                        FMu = 0;
                        FNu = 0;
                    }
                }
            }
            // Shear without stirrups (bArmTaglioPar false) uses calcTlim with N·10 and divides the
            // result by 10; zero capacity adds a warning. FKt = |FTu/T|, and zero shear sets FKt
            // to 0.
            if (TSez != 0)
            {
                double sr;
                if (!bArmTaglioPar)
                {
                    FTu = sez.calcTlim(NSez * 10, out sr) / 10;
                    if (FTu == 0)
                    {
                        AddWarning("Taglio fuori limite =>> necessaria armatura a taglio");
                    }
                    FKt = Math.Abs(FTu / TSez);
                }
                else
                {
                    double ac = 0;
                    double ct = 0;
                    // numStaffe is the whole number of stirrups in 100 of length, e.g. spacing 20
                    // gives 5. The truncating cast drops any remainder.
                    int numStaffe = (int)(100 / passoStaffe);
                    double sv2 = 3 * numStaffe * Math.Pow(diamStaffe / 10, 2) / 4 * Math.PI;
                    FTu = sez.calcTlim(NSez * 10, sv2, passoStaffe, out ac, out ct) / 10;
                    FKt = Math.Abs(FTu / TSez);
                }
            }
            else
            {
                FKt = 0;
            }
        }

        /// <summary>
        /// Service stress check. Concrete and steel stresses come from the axial-only, bending-only
        /// or combined methods of sezRettCA. FKtens is the smaller ratio of allowed to actual
        /// stress. A zero stress leaves its ratio at 0, which then becomes the minimum.
        /// </summary>
        void CalcolaVerificheCA_Tensioni(sezRettCA sez, double MSez, double NSez, double TSez)
        {
            if (Math.Abs(MSez) < 0.0001 && Math.Abs(NSez) < 0.0001)
            {
                return;
            }
            else if (Math.Abs(MSez) < 0.0001 && Math.Abs(NSez) > 0.0001)
            {
                Fxc = 10000;
                Fsigmac = sez.GetNSigmaC(NSez);
                Fsigmaf = sez.GetNSigmaF(NSez);
            }
            else if (Math.Abs(MSez) > 0.0001 && Math.Abs(NSez) < 0.0001)
            {
                Fxc = sez.GetFlsRXc();
                Fsigmac = sez.GetFlsRSigmaC(Math.Abs(MSez));
                Fsigmaf = sez.GetFlsRSigmaFt(Math.Abs(MSez));
            }
            else
            {
                Fxc = sez.GetPFlsRXc(Math.Abs(MSez), NSez);
                Fsigmac = sez.GetPFlsRSigmaC(Math.Abs(MSez), NSez, Fxc, 0);
                Fsigmaf = sez.GetPFlsRSigmaF(Math.Abs(MSez), NSez, Fxc, sez.Geth());
            }

            double sigmac_camm = 0;
            double sigmaf_camm = 0;
            if (Fsigmac != 0)
            {
                sigmac_camm = Math.Abs(sigmacamm / Fsigmac);
            }
            if (Fsigmaf != 0)
            {
                sigmaf_camm = Math.Abs(sigmafamm / Fsigmaf);
            }
            FKtens = Math.Min(sigmac_camm, sigmaf_camm);
        }

        /// <summary>
        /// Crack check. The cracking moment uses the tensile strength read under key fctk (1.6 if
        /// absent). Crack width FWk comes from the steel stress under bending, and the axial-only
        /// case sets FWk to 0. FKfess = |Wlim/FWk| is set only when the moment is nonzero.
        /// </summary>
        void CalcolaVerificheCA_Fessurazione(sezRettCA sez, double MSez, double NSez, double TSez)
        {
            double fctm = Cls.get("fctk", 1.6);

            if (Math.Abs(MSez) < 0.0001 && Math.Abs(NSez) < 0.0001)
            {
                return;
            }
            else if (Math.Abs(MSez) < 0.0001 && Math.Abs(NSez) > 0.0001)
            {
                FM1fess = sez.calcM1f(fctm);
                FWk = 0;
            }
            else if (Math.Abs(MSez) > 0.0001 && Math.Abs(NSez) < 0.0001)
            {
                FM1fess = sez.calcM1f(fctm);
                Fsigmaf = sez.GetFlsRSigmaFt(MSez);
                double yy = 0, kk = 0;
                FWk = sez.calcWk(1, Fsigmaf, fctm, ref yy, ref kk);
            }
            else
            {
                FM1fess = sez.calcM1f(fctm);
                Fxc = sez.GetPFlsRXc(MSez, NSez);
                Fsigmaf = sez.GetPFlsRSigmaF(MSez, NSez, Fxc, sez.Geth());
                double yy = 0, kk = 0;
                FWk = sez.calcWk(1, Fsigmaf, fctm, ref yy, ref kk);
            }
            if (MSez != 0)
            {
                FKfess = Math.Abs(Wlim / FWk);
            }
        }

        /// <summary>
        /// SpintaA is the static sum of the soil, surcharge and cohesion thrusts. With Kh ≠ 0, the
        /// seismic increment acts at FH/2 when bPali is set, otherwise at the static arm.
        /// </summary>
        void CalcolaSpinteTotali(double z)
        {
            SpintaA = Spinta.Sum(SpintaT, SpintaQ, SpintaC);
            if (Kh != 0)
            {
                SpintaDelta.y = bPali ? FH / 2 : SpintaA.y;

                if (SpintaS.R != 0)
                {
                    // SpintaS.y is the R-weighted mean of the static and increment arms. Example:
                    // static R = 50 at 1.0 and increment R = 10 at 1.5, with SpintaS.R = 60, give
                    // (50 + 15)/60 ≈ 1.083.
                    SpintaS.y = (SpintaA.R * SpintaA.y + SpintaDelta.R * SpintaDelta.y) / SpintaS.R;
                }
                else
                {
                    SpintaS.y = 0;
                }
            }
            //********* CALCOLO SPINTA TERRENO COESO
            if (FlagCoes)
            {
                // With cohesion and z beyond AltezzaC, SpintaN's arm is shifted by FH − AltezzaC
                // and SpintaN is subtracted. The seismic values are then rebuilt by scaling the
                // reduced static resultant by ksisma/ka, using the δ of whichever layer strato
                // last held. When z is within AltezzaC, the active thrust is zeroed.
                if (SpintaN.R != 0 && z > AltezzaC)
                {
                    SpintaN.y = FH - AltezzaC + SpintaN.y;
                    SpintaA = Spinta.Sub(SpintaA, SpintaN);
                    if (Kh != 0)
                    {
                        FSspit = SpintaA.R / ka * ksisma;
                        FSspitOR = FSspit * Math.Sin(beta - strato._deltaR());
                        FSspitVER = FSspit * Math.Cos(beta - strato._deltaR());
                        FDelta = FSspit - SpintaA.R;
                        if (FSspit != 0)
                        {
                            FLsism = (Spa * Lstat + FDelta * FLan1) / FSspit;
                        }
                        else
                        {
                            FLsism = 0;
                        }
                        SpintaS.set(FSspit, FSspitOR, FSspitVER, FLsism);
                        FDeltas = FDelta + FSIner + FSInerT + FSFW;
                        // Same water arm 0.401·hw as in CalcolaSpintaSismaNTC08. FDelta now joins
                        // the inertia forces in FDeltas and its arm FLans.
                        double sbracFin = 0.401 * hw;
                        if (FDeltas != 0)
                        {
                            FLans = ((FDelta * FLan1) + (FSIner * FLaner) + (FSInerT * FLanerT) + FSFW * sbracFin) / FDeltas;
                        }
                        else
                        {
                            FLans = 0;
                        }
                        SpintaDelta.set(FDelta, FDelta, 0, 0);
                        SpintaDeltas.set(FDeltas, FDeltas, 0, FLans);
                    }
                }
                else if (SpintaN.R != 0 && z <= AltezzaC)
                {
                    SpintaA.set(0, 0, 0, 0);
                }
            }
            // Under seismic action the total is seismic thrust plus water plus the increment
            // resultant; otherwise it is static active thrust plus water.
            if (Kh != 0)
            {
                SpintaG = Spinta.Sum(SpintaS, SpintaW, SpintaDeltas);
            }
            else
            {
                SpintaG = Spinta.Sum(SpintaA, SpintaW);
            }
        }

        /// <summary>
        /// Pressure taken from the first layer only: its soil, surcharge and cohesion values,
        /// scaled by ksisma/ka when ksisma ≠ 0 (e.g. ka = 0.3 and ksisma = 0.4 multiply each by
        /// 1.333), then projected by cos δ. With SpNeg ≠ 0 and cohesion outweighing the other
        /// terms, the pressure is 0. With water, pw is added, and cohesion is dropped for z &gt;
        /// AltezzaC when SpNeg ≠ 0. PressInerzia is added last.
        /// </summary>
        void CalcolaPressioni(double z)
        {
            strato = (StratoTerreno)Strati[0];
            double spit = strato.pt;
            double spiq = strato.pqunif;
            double spl = strato.pqlin;
            double spc = strato.pqconc;
            double spicoe = strato.pc;

            if (ksisma != 0)
            {
                spit = (spit / ka) * (ksisma);
                spiq = (spiq / ka) * ksisma;
                spicoe = (spicoe / ka) * ksisma;
            }
            double spiqt = spiq + spl + spc;
            if (hw == 0)
            {
                if (SpNeg != 0 && Math.Abs(spicoe) - (spit + spiqt) > 0)
                {
                    FPress = 0;
                }
                else
                {
                    FPress = (spit + spiqt + spicoe) * Math.Cos(strato._deltaR());
                }
            }
            else
            {
                if (SpNeg != 0 && (Math.Abs(spicoe) - (spit + spiqt)) > 0 && z <= AltezzaC)
                {
                    FPress = 0;
                }
                else if (SpNeg != 0 && z > AltezzaC)
                {
                    FPress = strato.pw + (spit + spiqt) * Math.Cos(strato._deltaR());
                }
                else
                {
                    FPress = strato.pw + (spit + spiqt + spicoe) * Math.Cos(strato._deltaR());
                }
            }
            //CALCOLO INCREMENTO

            
            FPress = FPress + PressInerzia;
            

        }

        /// <summary>
        /// Sets beta in radians. With Tipo 1 and Hestm and Hintm below 0.005, beta is atan(1/tan
        /// Inclm) = 90° − Inclm, e.g. Inclm = 10° gives 80°. Inclm = 0 is handled separately to
        /// avoid dividing by zero. With Hintm set, beta uses atan(HParamInt·tan Inclm / Hmax), and
        /// this method only ever raises Hmax, to FH. Otherwise beta is 90°.
        /// </summary>
        void CalcolaBetaMuro()
        {
            //////angolo fra l'orizzontale e la congiungente del paramento di monte con il piede del muro
            //////varia se il muro è caratterizzato da scarpata a monte rispetto alla verticale
            if (Tipo == 1 && Hestm < 0.005 && Hintm < 0.005)
            {
                if (Inclm == 0)
                {
                    beta = Math.PI / 2;
                }
                else
                {
                    beta = Math.Atan(HParamInt / (HParamInt * Math.Tan(ConvDegRad(Inclm))));
                }
            }
            else if (Tipo == 1 && Hestm < 0.005 && Hintm >= 0.005)
            {
                if (Inclm == 0 || FH == 0)
                {
                    beta = Math.PI / 2;
                }
                else
                {
                    if (FH > Hmax)
                    {
                        Hmax = FH;
                    }
                    double Angolodems = Math.Atan(HParamInt * Math.Tan(ConvDegRad(Inclm)) / Hmax) * 180 / Math.PI;
                    beta = Math.PI / 2 - Angolodems * Math.PI / 180;
                }
            }
            else
            {
                beta = Math.PI / 2;
            }
        }

        /// <summary>
        /// Clears every thrust, arm and component field and each layer's results. It then sets each
        /// layer's top y, and stores z in the layer whose cumulative thickness first reaches z.
        /// </summary>
        void InitCalcolaMuro(double z)
        {
            Muro.StratoTerreno strato = (Muro.StratoTerreno)Strati[0];
            double alfa = eps_terreno * Math.PI / 180;
            Spit = Spiq = Spiw = Spic = Swc = Deltas = Delta = SIner = SInerT = Spip = 0;
            FSpor = Spaoriz = FOrt = FOrq = FOrw = FOrc = FPiph = 0;
            FSpavert = FSpve = FVet = FVeq = FVec = FPipv = 0;
            FLant = FLanq = FLanw = FLanc = FLwc = FLans = FLan1 = FLaner = FLanerT = FLap = 0;
            //Variabili terromoto
            FSspit = FLsism = FSspitOR = 0;
            SpiqUnif = SpiqLin = SpiqConc = 0;
            OrqUnif = OrqLin = OrqConc = 0;
            VeqUnif = VeqLin = VeqConc = 0;
            LaqqUnif = LaqqLin = LaqqConc = 0;
            InerVPm = InerVPt = 0;
            FSIner = FSInerT = 0;
            SFW = 0;
            SpintaT.set(0, 0, 0, 0);
            SpintaQ.set(0, 0, 0, 0);
            SpintaC.set(0, 0, 0, 0);
            SpintaA.set(0, 0, 0, 0);
            SpintaW.set(0, 0, 0, 0);
            SpintaS.set(0, 0, 0, 0);
            SpintaG.set(0, 0, 0, 0);

            

            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = (StratoTerreno)Strati[i - 1];
                strato.Spit = 0;
                strato.Spic = 0;
                strato.Spiq = 0;
                strato.SpiqUnif = 0;
                strato.SpiqLin = 0;
                strato.SpiqConc = 0;
                strato.pq = strato.pqunif = strato.pqlin = strato.pqconc = 0;
                //Terreno sisma
                strato.SpitSisma = strato.SpiqUnifSisma = strato.SpicSisma = 0;
                // DEFINIZIONE DEGLI STRATI E COORDINATE LINEE ORIZZONTALI DI SEPARAZIONE
                strato.z = 0;
            }
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = (StratoTerreno)Strati[i - 1];
                // The first top is at FH, or at FH + Lm·tan(alfa) when the ground slopes and
                // FlagFeps is set. Each later top is the previous top minus its thickness, e.g. FH
                // = 5 with thicknesses 2 and 3 gives tops 5 and 3.
                if ((i == 1 && eps_terreno == 0) || (i == 1 && eps_terreno != 0 && !FlagFeps))
                {
                    strato.y = FH;
                }
                else if (i == 1 && eps_terreno != 0 && FlagFeps)
                {
                    //double prendo valore terreno a monte 
                    strato.y = FH + Lm * Math.Tan(alfa);
                }
                else
                {
                    Muro.StratoTerreno episodio2 = (Muro.StratoTerreno)Strati[i- 2];
                    strato.y = episodio2.y - episodio2._s();
                }
            }
            double tza = 0;
            // Example: thicknesses 2 and 3 with z = 4. First 0 + 2 < 4, so tza becomes 2; then 2 +
            // 3 ≥ 4, so the second layer gets z = 4 and the method returns. If z exceeds the total
            // thickness, no layer is marked.
            for (int i = 1; i <= Strati.Count; i++)
            {
                strato = (Muro.StratoTerreno)Strati[i - 1];
                if (tza + strato.s >= z)
                {
                    strato.z = z;
                    return;
                }
                tza += strato.s;
            }
        }
        void AzzeraSpinte()
        {

        }

        /// <summary>
        /// Runs one full calculation at height z. FH is set to z, and a nonzero hw is raised by
        /// Hsper (when PosSper is 1) and by Lfond·tan(Alfa). The block after the checks lowers hw
        /// using FPosSper, FHsper and FAlfa and resets FH to Hmuro, so every routine in between
        /// sees the section height and the raised water level. A zero hw stays zero.
        /// </summary>
        void CalcolaMuro(double z)
        {            
            AddLog("CalcolaMuro(H=" + z.ToString() + ")");
            InitCalcolaMuro(z);
            FH = z;
            //spinta falda
            if (PosSper == 1)
            {
                if (hw != 0)
                {
                    hw = hw + Hsper;
                }
                
            }
            if (Alfa != 0)
            {
                if (hw != 0)
                {
                    hw = hw + (Lfond * Math.Tan(ConvDegRad(Alfa)));
                }               
            }
            // beta must exist before the coefficients are computed. La ≠ 0 selects
            // CalcolaCoeffTerrenoSpezzato, otherwise the Coulomb coefficients are used.
            CalcolaBetaMuro();
            if (La != 0)
            {
                CalcolaCoeffTerrenoSpezzato();
            }
            else
            {
                CalcolaCoeffCoulomb();
            }
            CalcolaSpintaTerreno();

            if (Carichi.Count > 0)
            {
                CalcolaCarichi();
            }
            if (hw != 0)
            {
                CalcolaSpintaIdrostatica(z);
            }
            if (FlagCoes)
            {
                CalcolaCoesione(0);
            }
            CalcolaPrismaTerra();
            //Calcolo Spinta Sisma TA da NTC08 cap.7.11.6.3
            if (Kh != 0)
            {
                CalcolaSpintaSismaNTC08();                
            }

            //Calcolo spinta passiva muro
            if (PercSpip > 0)
            {
                CalcolaSpintaPassiva();
            }

            //spinta totale
            CalcolaSpinteTotali(z);
            //Calcolo pressioni
            CalcolaPressioni(z);

            if (combMuro.IsVerificaStrutturale())
            {
                //Calcolo sollecitazioni
                CalcolaSollecitazioni(z);

                //Calcolo verifiche sezione C.A.
                CalcolaVerificheCA(z);
            }
            
            FH = Hmuro;
            if (FPosSper == 1)
            {
                if (hw != 0)
                {
                    hw = hw - FHsper;
                }
                
            }
            if (FAlfa != 0)
            {
                if (hw != 0)
                {
                    hw = hw - (Lfond * Math.Tan(ConvDegRad(FAlfa)));
                }
                
            }

            IsCalc = true;           

        }

        /// <summary>
        /// Degrees to radians, e.g. 180 gives π.
        /// </summary>
        static double ConvDegRad(double gradi)
        {
            return gradi * Math.PI / 180.0;
        }
    }
}
