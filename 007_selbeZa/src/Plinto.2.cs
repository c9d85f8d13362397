/*
 * Works out the soil reaction under a rectangular base of size Lx by Ly from an axial load and two
 * moments, then the shear and bending moment along four mensole of the block, and from those the
 * flexural reinforcement. CalcolaPressioniLim fills the edge pressures qsX, qdX, qsY, qdY, the
 * eccentricities and the contact widths asseX and asseY. CalcolaMensole then sets, for each
 * mensola, LunghM, the end pressures and 101 sampled results through CalcolaSollecitazioniMensola,
 * which integrates the loads from GetCarichiMensola, GetArea and the magrone helpers.
 * DimensionaArmaturaFlessione and VerificheResistenza read the MensoleRes list that CalcolaMensole
 * builds. The methods pass nearly everything through shared instance fields (mensRes, mensResXY,
 * LunghM, sigma, Press, PressMagr, AreaM) rather than return values, so call order matters and
 * each helper call overwrites what the previous one left.
 */
using System;
using System.Linq;

namespace selbeZa
{
    public partial class Plinto
    {
        /// <summary>
        /// Rebuilds MensoleRes from scratch with one MensolaRes per mensola, in the order 1 to 4,
        /// so index k-1 holds mensola k as DimensionaArmaturaFlessione and VerificheResistenza
        /// expect. It reads qsX, qdX, asseX and their Y counterparts, which CalcolaPressioniLim
        /// sets, so that method has to run first.
        /// </summary>
        void CalcolaMensole()
        {
            addLog(" CalcolaMensole()");
            // Clearing first keeps repeated runs from appending a second set of four results
            // behind the old ones.
            MensoleRes.Clear();
            for (int numMensola = 1; numMensola <= 4; numMensola++)
            {
                // A new MensolaRes is needed before the calls below, because
                // CalcolaGeometriaMensola and GetPressioniLimMensola write into mensRes and
                // CalcolaSollecitazioniMensola appends to mensRes.res.
                mensRes = new MensolaRes();
                // Geometry comes first because GetPressioniLimMensola and the sampling step both
                // read the LunghM set here.
                CalcolaGeometriaMensola(numMensola);
                GetPressioniLimMensola(numMensola);
                int numIntervalli = 100;
                // Each mensola is sampled at 101 evenly spaced abscissas from 0 to LunghM
                // inclusive; for example LunghM = 1.2 gives a step of 0.012 and x = 0, 0.012, ...,
                // 1.2. With LunghM = 0 all samples sit at x = 0.
                double incrX = LunghM / numIntervalli;
                addLog("   CalcolaSollecitazioniMensola(i,x)");
                for (int ix = 0; ix <= numIntervalli; ix++)
                {
                    double x = ix * incrX;
                    CalcolaSollecitazioniMensola(numMensola, x);
                }
                MensoleRes.Add(mensRes);
            }
        }

        /// <summary>
        /// Sets LunghM for mensola i: with TipoMensola 0 the length runs from the block edge to the
        /// pilPosX/pilPosY offset, with TipoMensola 1 half of pilLx or pilLy is also taken off.
        /// Example dadoLx = 2, pilPosX = 0.1, pilLx = 0.4: mensola 1 gives 0.9 or 0.7, mensola 2
        /// gives 1.1 or 0.9. For any other TipoMensola, or i outside 1 to 4, LunghM keeps the value
        /// from the previous call.
        /// </summary>
        void CalcolaGeometriaMensola(int i)
        {
            addLog($"   CalcolaGeometriaMensola({i})");
            switch (i)
            {
                case 1: //mensola min x
                    if (TipoMensola == 0)
                    {
                        LunghM = dadoLx / 2 - pilPosX;
                    }
                    else if (TipoMensola == 1)
                    {
                        LunghM = dadoLx / 2 - pilPosX - pilLx / 2;
                    }
                    break;
                case 2: //mensola max x
                    if (TipoMensola == 0)
                    {
                        LunghM = dadoLx / 2 + pilPosX;
                    }
                    else if (TipoMensola == 1)
                    {
                        LunghM = dadoLx / 2 + pilPosX - pilLx / 2;
                    }
                    break;
                case 3: //mensola min y
                    if (TipoMensola == 0)
                    {
                        LunghM = dadoLy / 2 - pilPosY;
                    }
                    else if (TipoMensola == 1)
                    {
                        LunghM = dadoLy / 2 - pilPosY - pilLy / 2;
                    }
                    break;
                case 4: //mensola max y
                    if (TipoMensola == 0)
                    {
                        LunghM = dadoLy / 2 + pilPosY;
                    }
                    else if (TipoMensola == 1)
                    {
                        LunghM = dadoLy / 2 + pilPosY - pilLy / 2;
                    }
                    break;
            }
            // Stored in the result so the length used for this mensola travels with its samples.
            mensRes.LunghM = LunghM;
        }

        /// <summary>
        /// Derives the base pressure diagram in each direction separately from the eccentricity of
        /// Qtot, then combines both into qmin, qmedia and qmax. Each direction falls into one of
        /// three cases: resultant inside the middle third (whole base compressed, trapezoidal
        /// diagram) or outside it on either side (triangular diagram with zero pressure on one
        /// edge). The results qsX, qdX, asseX, Cx and the Y equivalents drive
        /// GetPressioniLimMensola, GetCarichiMagrone and GetCarichiMensola.
        /// </summary>
        void CalcolaPressioniLim()
        {
            addLog(" CalcolaPressioniLim()");

            // calcolodelle eccentricità   
            double SollXX;

            // Total moment about the base in X: My, plus Tx times the lever arm dadoH + magH +
            // dadoR, plus Qtot times the offset of its point of application Xqtot from the block
            // centre dadoLx/2.
            SollXX = My + Tx * (dadoH + magH + dadoR) + Qtot * (Xqtot - dadoLx / 2);
            // With Qtot = 0 the eccentricity is forced to 0, which puts Cx at Lx/2 and selects the
            // fully compressed branch below instead of dividing by zero.
            if (Qtot != 0)
            {
                Eccx = SollXX / Qtot;
            }
            else
            {
                Eccx = 0;
            }

            //calcolo delle pressioni limiti
            Cx = Lx / 2 - Eccx; //Distanza del centro di pressione dal bordo esterno della base plinto
            // Middle third: q = Qtot/(Lx·Ly) ± SollXX·(Lx/2)/I with I = Ly·Lx³/12. Example Qtot =
            // 300, Lx = Ly = 2, SollXX = 60: Eccx = 0.2, Cx = 0.8 is within [0.667, 1.333], mean
            // 75, moment term 60/1.333 = 45, so qdX = 120 and qsX = 30.
            if (Cx >= Lx / 3 && Cx <= 2D / 3 * Lx)
            {
                qdX = Qtot / (Lx * Ly) + SollXX * Lx / 2 / (Ly * Math.Pow(Lx, 3) / 12);
                qsX = Qtot / (Lx * Ly) - SollXX * Lx / 2 / (Ly * Math.Pow(Lx, 3) / 12);
                // 10000 marks the fully compressed case; GetPressioniLimMensola, GetCarichiMagrone
                // and GetCarichiMensola test asseX == 10000 exactly, so this value must change
                // everywhere at once.
                asseX = 10000;
            }
            else if (Cx < Lx / 3)
            {
                // Resultant close to one edge: contact width 3·Cx and peak 2·Qtot/(3·Cx·Ly).
                // Example Qtot = 300, Lx = Ly = 2, SollXX = 150: Eccx = 0.5, Cx = 0.5 < 0.667, qdX
                // = 200 over asseX = 1.5, qsX = 0.
                qdX = 2D / 3 * Qtot / (Cx * Ly);
                qsX = 0;
                asseX = 3 * Cx;
            }
            else if (Cx > 2D / 3 * Lx)
            {
                // Mirror case: the distance from the other edge is Lx − Cx, so the peak moves to
                // qsX and qdX becomes 0.
                qsX = 2D / 3 * Qtot / ((Lx - Cx) * Ly);
                qdX = 0;
                asseX = 3 * (Lx - Cx);
            }

            //definisce il momento intorno a y
            double SollYY;
            // Same moment as SollXX for the Y direction, using Mx, Ty, Yqtot and dadoLy.
            SollYY = Mx + Ty * (dadoH + magH + dadoR) + Qtot * (Yqtot - dadoLy / 2);

            if (Qtot != 0)
            {
                Eccy = SollYY / Qtot;
            }
            else
            {
                Eccy = 0;
            }

            Cy = Ly / 2 - Eccy; //Distanza del centro di pressione dal bordo esterno della base plinto
            if (Cy >= Ly / 3 && Cy <= 2D / 3 * Ly)
            {
                qdY = Qtot / (Lx * Ly) + SollYY * Ly / 2 / (Lx * Math.Pow(Ly, 3) / 12);
                qsY = Qtot / (Lx * Ly) - SollYY * Ly / 2 / (Lx * Math.Pow(Ly, 3) / 12);
                asseY = 10000;
            }
            else if (Cy < Ly / 3)
            {
                qdY = 2D / 3 * Qtot / (Cy * dadoLx);
                qsY = 0;
                asseY = 3 * Cy;
            }
            else if (Cy > 2D / 3 * Ly)
            {
                qsY = (2D / 3) * Qtot / ((Ly - Cy) * Lx);
                qdY = 0;
                asseY = 3 * (Ly - Cy);
            }

            // Both eccentricities within the kern (one sixth of each side): the two linear
            // diagrams are superposed. With the X numbers above and SollYY = 0, qmax = 120 and
            // qmin = 30.
            if ((Math.Abs(Eccx) <= Lx / 6) && (Math.Abs(Eccy) <= Ly / 6))
            {
                qmedia = Qtot / (Lx * Ly);
                qmax = qmedia + SollXX * Lx / 2 / (Ly * Math.Pow(Lx, 3) / 12) + SollYY * Ly / 2 / (Lx * Math.Pow(Ly, 3) / 12);
                qmin = qmedia - SollXX * Lx / 2 / (Ly * Math.Pow(Lx, 3) / 12) - SollYY * Ly / 2 / (Lx * Math.Pow(Ly, 3) / 12);
                addLog($"  sezione interamente reagente in entramble le direzioni qmin={qmin:0.##} qmedia={qmedia:0.##} qmax={qmax:0.##}");
            }
            else
            {
                // Otherwise qmin is picked from the edge values of both directions and qmax uses
                // the closed form below.
                qmedia = Qtot / (Lx * Ly);
                double qsp;
                // When both X and Y edge values are nonzero the smaller is taken; when one of them
                // is 0 (a triangular direction) Max returns the other, and 0 if both are 0. The
                // same rule picks qdp below.
                if (qsX != 0 && qsY != 0)
                {
                    qsp = Math.Min(qsX, qsY);
                }
                else
                {
                    qsp = Math.Max(qsX, qsY);
                }
                double qdp;
                if (qdX != 0 && qdY != 0)
                {
                    qdp = Math.Min(qdX, qdY);
                }
                else
                {
                    qdp = Math.Max(qdX, qdY);
                }
                qmin = Math.Min(qsp, qdp);
                // Example qmedia = 75, Eccx = 0.5, Lx = 2, Eccy = 0: qmax = 75·(1 + 1.5) = 187.5.
                qmax = qmedia * (1 + 6 * Math.Abs(Eccx) / Lx + 6 * Math.Abs(Eccy) / Ly);
                addLog($"  sezione parzializzata in entramble le direzioni qmin={qmin:0.##} qmedia={qmedia:0.##} qmax={qmax:0.##}");
            }
        }

        /// <summary>
        /// Area of one strip of the tapered plan of mensola i. Callers pass (puntoX, puntoX +
        /// incrX), so xmax receives the smaller abscissa and xmin − xmax is the positive strip
        /// length. The width shrinks linearly from dadoLy at 0 to pilLy at LunghM (dadoLx to pilLx
        /// for mensole 3 and 4). Example dadoLy = 2, pilLy = 0.4, LunghM = 0.8: slope 2, strip 0 to
        /// 0.001 has widths 2 and 1.998 and area 0.001999. For other i, AreaM keeps its previous
        /// value.
        /// </summary>
        void GetArea(int i, double xmax, double xmin)
        {
            double h, b1, b2;
            if (i == 1 || i == 2)
            {
                h = (dadoLy - pilLy) / LunghM;
                b1 = dadoLy - h * xmin;
                b2 = dadoLy - h * xmax;
                AreaM = (b1 + b2) / 2 * (xmin - xmax);
                // The centroid fields are reset to 0 on every call.
                xg = 0;
                yg = 0;
            }
            if (i == 3 || i == 4)
            {
                h = (dadoLx - pilLx) / LunghM;
                b1 = dadoLx - h * xmin;
                b2 = dadoLx - h * xmax;
                AreaM = (b1 + b2) * (xmin - xmax) / 2;
                xg = 0;
                yg = 0;
            }
        }

        /// <summary>
        /// Same strip area as GetArea for the magrone projection: the width goes from Ly at 0 to
        /// dadoLy at magSporg (Lx to dadoLx for mensole 3 and 4). It divides by magSporg, which is
        /// why CalcolaSollecitazioniMensola skips the magrone when magSporg is 0.
        /// </summary>
        void GetAreaMagrone(int i, double xmax, double xmin)
        {
            double h, b1, b2;
            if (i == 1 || i == 2)
            {
                h = (Ly - dadoLy) / magSporg;
                b1 = Ly - h * xmin;
                b2 = Ly - h * xmax;
                AreaM = (b1 + b2) / 2 * (xmin - xmax);
                xg = 0;
                yg = 0;
            }
            if (i == 3 || i == 4)
            {
                h = (Lx - dadoLx) / magSporg;
                b1 = Lx - h * xmin;
                b2 = Lx - h * xmax;
                AreaM = (b1 + b2) * (xmin - xmax) / 2;
                xg = 0;
                yg = 0;
            }
        }


        /// <summary>
        /// Sets mensRes.sigmaini and mensRes.sigmafin, the soil pressures at the two ends of
        /// mensola i, from the base diagram of CalcolaPressioniLim. In the compressed case it
        /// interpolates linearly over the whole side, from qsX at 0 to qdX at Lx. Otherwise it
        /// tells the two triangles apart by comparing asseX with 3·Cx or 3·(Lx − Cx) within 0.001,
        /// matching how asseX was set.
        /// </summary>
        void GetPressioniLimMensola(int i)
        {
            addLog($"   GetPressioniLimMensola({i})");

            switch (i)
            {
                case 1: //Calcolo mensola 1
                    //Caso asse di momento nullo Interno al nocciolo di inerzia
                    if (asseX == 10000)
                    {
                        // Example Lx = 2.4, magSporg = 0.2, LunghM = 0.7, qsX = 30, qdX = 120:
                        // sigmaini is read at 1.5 (30 + 90·1.5/2.4 = 86.25) and sigmafin at 2.2
                        // (112.5).
                        mensRes.sigmaini = qsX + ((qdX - qsX) * ((Lx - magSporg - LunghM)) / Lx);
                        mensRes.sigmafin = qsX + ((qdX - qsX) * ((Lx - magSporg)) / Lx);
                        addLog($"    mensola[1] centro di pressione interno al nocciolo di inerzia sigmaIncastro={mensRes.sigmaini:0.##} sigmaLibero={mensRes.sigmafin:0.##}");
                    }
                    //Caso asse di momento nullo esterno al nocciolo di inerzia a destra
                    else
                    {
                        // asseX = 3·Cx means the triangle peaks at qdX and falls to zero at
                        // distance asseX; sigmafin takes the peak.
                        if (Math.Abs(asseX - 3 * (Cx)) < 0.001)
                        {
                            mensRes.sigmafin = qdX;
                            if (LunghM < asseX)
                            {
                                // Pressure at distance LunghM from the peak. Example qdX = 200,
                                // asseX = 1.5, LunghM = 0.7: 200/1.5·0.8 = 106.67. Past the
                                // contact width it is 0.
                                mensRes.sigmaini = qdX / asseX * (asseX - LunghM);
                            }
                            else
                            {
                                mensRes.sigmaini = 0;
                            }
                        }
                        //Caso asse di momento nullo esterno al nocciolo di inerzia a sinistra
                        else if (Math.Abs(asseX - 3 * (Lx - Cx)) < 0.001)
                        {
                            mensRes.sigmafin = 0;
                            // The triangle peaking at qsX is nonzero only beyond Lx − asseX, so
                            // sigmaini is positive only when LunghM reaches into that zone.
                            if (LunghM > Lx - asseX)
                            {
                                mensRes.sigmaini = (qsX / asseX) * (asseX - (Lx - LunghM));
                            }
                            else
                            {
                                mensRes.sigmaini = 0;
                            }
                        }
                        addLog($"    mensola[1] centro di pressione esterno al nocciolo di inerzia");
                    }
                    break;
                case 2: //Calcolo mensola 2
                    //Caso asse di momento nullo Interno al nocciolo di inerzia
                    if (asseX == 10000)
                    {
                        // Mensola 2 starts magSporg from the qsX edge: with the numbers above
                        // sigmaini = 30 + 90·0.2/2.4 = 37.5 and sigmafin, at 0.9, = 63.75.
                        mensRes.sigmaini = qsX + (qdX - qsX) * magSporg / Lx;
                        mensRes.sigmafin = qsX + ((qdX - qsX) * (magSporg + LunghM)) / (Lx);
                        addLog($"    mensola[2] centro di pressione interno al nocciolo di inerzia sigmaIncastro={mensRes.sigmaini:0.##} sigmaLibero={mensRes.sigmafin:0.##}");
                    }
                    //Caso asse di momento nullo esterno al nocciolo di inerzia a destra sigmaIncastro
                    else
                    {
                        if (Math.Abs(asseX - 3 * (Cx)) < 0.001)
                        {
                            mensRes.sigmaini = 0;
                            // Here the zero end is sigmaini, and sigmafin is nonzero only if
                            // LunghM extends past Lx − asseX into the loaded zone.
                            if (LunghM > Lx - asseX)
                            {
                                mensRes.sigmafin = qdX / asseX * (LunghM - (Lx - asseX));
                            }
                            else
                            {
                                mensRes.sigmafin = 0;
                            }
                        }
                        //Caso asse di momento nullo esterno al nocciolo di inerzia a sinistra
                        else if (Math.Abs(asseX - 3 * (Lx - Cx)) < 0.001)
                        {
                            // Triangle peaking at qsX: the start takes the peak and the far end
                            // decreases linearly to zero at asseX.
                            mensRes.sigmaini = qsX;
                            if (LunghM < asseX)
                            {
                                mensRes.sigmafin = (qsX / asseX) * (asseX - LunghM);
                            }
                            else
                            {
                                mensRes.sigmafin = 0;
                            }
                        }
                        addLog($"    mensola[2] centro di pressione esterno al nocciolo di inerzia");
                    }
                    break;

                case 3: //Calcolo mensola 3
                    //Caso asse di momento nullo Interno al nocciolo di inerzia
                    if (asseY == 10000)
                    {
                        // Mensole 3 and 4 repeat mensole 1 and 2 along Y with Ly, qsY, qdY, asseY
                        // and Cy.
                        mensRes.sigmaini = (qsY + ((qdY - qsY) * (Ly - magSporg - LunghM) / Ly));
                        mensRes.sigmafin = (qsY + ((qdY - qsY) * (Ly - magSporg) / Ly));
                        addLog($"    mensola[3] centro di pressione interno al nocciolo di inerzia sigmaIncastro={mensRes.sigmaini:0.##} sigmaLibero={mensRes.sigmafin:0.##}");
                    }
                    //Caso asse di momento nullo esterno al nocciolo di inerzia a destra sigmaIncastro
                    else
                    {
                        if (Math.Abs(asseY - 3 * Cy) < 0.001)
                        {
                            mensRes.sigmafin = qdY;
                            if (LunghM < asseY)
                            {
                                mensRes.sigmaini = qdY / asseY * ((asseY - LunghM));
                            }
                            else
                            {
                                mensRes.sigmaini = 0;
                            }
                        }
                        //Caso asse di momento nullo esterno al nocciolo di inerzia a sinistra
                        else if (Math.Abs(asseY - 3 * (Ly - Cy)) < 0.001)
                        {
                            mensRes.sigmaini = 0;
                            if (LunghM > Ly - asseY)
                            {
                                mensRes.sigmaini = qsY / asseY * (asseY - (Ly - LunghM));
                            }
                            else
                            {
                                mensRes.sigmaini = 0;
                            }
                        }
                        addLog($"    mensola[3] centro di pressione esterno al nocciolo di inerzia");
                    }
                    break;
                case 4: //Calcolo mensola 4
                    //Caso asse di momento nullo Interno al nocciolo di inerzia
                    if (asseY == 10000)
                    {
                        // Like mensola 2: the start is magSporg from the qsY edge and the end is
                        // magSporg + LunghM from it.
                        mensRes.sigmaini = (qsY + (qdY - qsY) * magSporg / Ly);
                        mensRes.sigmafin = (qsY + ((qdY - qsY) * (magSporg + LunghM)) / Ly);
                        addLog($"    mensola[4] centro di pressione interno al nocciolo di inerzia sigmaIncastro={mensRes.sigmaini:0.##} sigmaLibero={mensRes.sigmafin:0.##}");
                    }
                    //Caso asse di momento nullo esterno al nocciolo di inerzia a destra 
                    else
                    {
                        if (Math.Abs(asseY - 3 * (Cy)) < 0.001)
                        {
                            mensRes.sigmaini = 0;
                            if (LunghM > Ly - asseY)
                            {
                                mensRes.sigmafin = qdY / asseY * (LunghM - (Ly - asseY));
                            }
                            else
                            {
                                mensRes.sigmafin = 0;
                            }
                        }
                        //Caso asse di momento nullo esterno al nocciolo di inerzia a sinistra
                        else if (asseY == 3 * (Ly - Cy))
                        {
                            mensRes.sigmaini = qsY;
                            if (LunghM < asseY)
                            {
                                mensRes.sigmafin = qsY / asseY * (asseY - LunghM);
                            }
                            else
                            {
                                mensRes.sigmafin = 0;
                            }
                        }
                        addLog($"    mensola4 centro di pressione esterno al nocciolo di inerzia");
                    }
                    break;
            }
        }
        /// <summary>
        /// Computes PressMagr, the net load on the magrone projection at ascissa: magrone weight
        /// Pmagr/Al plus the soil above it, minus the soil reaction sigma. The reaction comes from
        /// the same compressed or triangular cases as GetPressioniLimMensola, measured across the
        /// full base. It reads Strati[0], so at least one layer must exist, and it overwrites the
        /// shared fields sigma and strato.
        /// </summary>
        void GetCarichiMagrone(int i, double ascissa)
        {
            double supraStruttura;
            double magrone;
            // sigma is reset so that, if no case below matches, the reaction is taken as 0.
            sigma = 0;
            strato = Strati[0];

            double gammaterr = strato.gamma;

            magrone = Pmagr / Al;
            // No soil load while Zposa is 0 or does not exceed magH. Example Zposa = 1.5, magH =
            // 0.1, gamma = 18: supraStruttura = 1.4·18 = 25.2.
            if (Zposa == 0 || Zposa != 0 && Zposa <= magH)
            {
                supraStruttura = 0;
            }
            else
            {
                supraStruttura = (Zposa - magH) * gammaterr;
            }

            double sigmaini;
            double sigmafin;

            switch (i)
            {
                case 1:
                    sigmaini = qsX;
                    sigmafin = qdX;
                    if (asseX == 10000)
                    {
                        // Mensola 1 measures ascissa from the qdX edge: ascissa 0 gives qdX and
                        // ascissa Lx gives qsX.
                        sigma = sigmaini + (sigmafin - sigmaini) * (Lx - ascissa) / Lx;
                    }
                    else if (Math.Abs(asseX - 3 * (Cx)) < 0.001)
                    {
                        if (ascissa < asseX)
                        {
                            // Triangle peaking at qdX: it decreases linearly to zero at asseX and
                            // stays 0 beyond.
                            sigma = qdX / asseX * (asseX - ascissa);
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    else if (Math.Abs(asseX - 3 * (Lx - Cx)) < 0.001)
                    {
                        if (ascissa > Lx - asseX)
                        {
                            sigma = (qsX / asseX) * (ascissa - (Lx - asseX));
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    break;
                case 2:
                    sigmaini = qsX;
                    sigmafin = qdX;
                    if (asseX == 10000)
                    {
                        // Mensola 2 measures ascissa from the qsX edge, so ascissa 0 gives qsX.
                        sigma = sigmaini + (sigmafin - sigmaini) * ascissa / Lx;
                    }
                    else if (Math.Abs(asseX - 3 * (Cx)) < 0.001)
                    {
                        if (ascissa > Lx - asseX)
                        {
                            sigma = qdX / asseX * (ascissa - (Lx - asseX));
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    else if (Math.Abs(asseX - 3 * (Lx - Cx)) < 0.001)
                    {
                        if (ascissa < asseX)
                        {
                            sigma = qsX / asseX * (asseX - ascissa);
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    break;
                case 3:
                    sigmaini = qsY;
                    sigmafin = qdY;
                    if (asseY == 10000)
                    {
                        // Mensole 3 and 4 repeat 1 and 2 along Y with Ly and asseY.
                        sigma = sigmaini + (sigmafin - sigmaini) * (Ly - ascissa) / Ly;
                    }
                    else if (Math.Abs(asseY - 3 * Cy) < 0.001)
                    {
                        if (ascissa < asseY)
                        {
                            sigma = qdY / asseY * (asseY - ascissa);
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    else if (Math.Abs(asseY - 3 * (Ly - Cy)) < 0.001)
                    {
                        if (ascissa > Ly - asseY)
                        {
                            sigma = qsY / asseY * (ascissa - (Ly - asseY));
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    break;
                case 4:
                    sigmaini = qsY;
                    sigmafin = qdY;
                    if (asseY == 10000)
                    {
                        sigma = sigmaini + (sigmafin - sigmaini) * ascissa / Ly;
                    }
                    else if (Math.Abs(asseY - 3 * (Cy)) < 0.001)
                    {
                        if (ascissa > Ly - asseY)
                        {
                            sigma = qdY / asseY * (ascissa - (Ly - asseY));
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    else if (Math.Abs(asseY - 3 * (Ly - Cy)) < 0.001)
                    {
                        if (ascissa < asseY)
                        {
                            sigma = qsY / asseY * (asseY - ascissa);
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    break;
            }
            // Positive when weight and overburden exceed the reaction.
            PressMagr = magrone + supraStruttura - sigma;
        }

        /// <summary>
        /// Computes Press, the net load at ascissa along mensola i: concrete weight presSuperiore
        /// plus soil weight presCarico minus soil reaction sigma. When dadoR is 0 both weights are
        /// uniform; otherwise they vary along the mensola. The reaction uses mensRes.sigmaini and
        /// sigmafin in the compressed case, so GetPressioniLimMensola must have run for the same
        /// mensola. It reads Strati[0] and overwrites sigma and strato.
        /// </summary>
        void GetCarichiMensola(int i, double ascissa)
        {
            double presSuperiore = 0;
            double presCarico = 0;
            sigma = 0;
            double sigmaini;
            double sigmafin;
            double xx = ascissa;
            strato = Strati[0];
            double gammaterr = strato.gamma;

            // With no dadoR both loads are spread evenly over An and do not depend on i or
            // ascissa.
            if (dadoR == 0)
            {
                presSuperiore = (Pp - Pmagronelibero) / An;
                presCarico = Pterr / An;
            }
            else
            {
                switch (i)
                {
                    case 1:
                        // Soil top between the top of dadoH and the top of dadoR: soil covers only
                        // the outer part, falling from gammaZ at 0 to zero at dadoLx − XzposaD.
                        // Example gammaZ = 16.2, limit 0.6, ascissa 0.3: presCarico = 8.1.
                        if (Zposa > dadoH + magH && Zposa <= (dadoH + dadoR + magH))
                        {
                            if (ascissa <= (dadoLx - XzposaD))
                            {
                                double gammaZ = (Zposa - dadoH - magH) * gammaterr;
                                if (Math.Abs(dadoLx - XzposaD) < 0.001)
                                {
                                    // The error is reported and presCarico stays 0 for this point.
                                    SetError("Divisione per zero");
                                }
                                else
                                {
                                    presCarico = gammaZ / (dadoLx - XzposaD) * (dadoLx - XzposaD - ascissa);
                                }
                            }
                            else
                            {
                                presCarico = 0;
                            }
                        }
                        else if (Zposa > dadoH + magH && Zposa > dadoH + dadoR + magH)
                        {
                            double gammaZ = (Zposa - dadoH - magH) * gammaterr;
                            double gammaZR = (Zposa - dadoH - dadoR - magH) * gammaterr;
                            // Soil above the whole sloped part: linear from gammaZ at the outer
                            // end to gammaZR at LunghM, the two differing by dadoR·gammaterr.
                            // Example Zposa = 1.5, dadoH = 0.5, magH = 0.1, dadoR = 0.4, gamma =
                            // 18: 16.2 and 9, so 12.6 at half LunghM.
                            presCarico = gammaZ - (gammaZ - gammaZR) / LunghM * ascissa;
                        }
                        else
                        {
                            presCarico = 0;
                        }
                        // The dadoH prism weight is spread over An, and the dadoR part grows
                        // linearly from 0 at ascissa 0 to dadoR·pliGammacls at LunghM. Example
                        // dadoR = 0.4, pliGammacls = 25: 10 at the end, 5 at mid-length.
                        double presCarFondazione = dadoLx * dadoLy * dadoH * pliGammacls / An;
                        double presCarPlinto = dadoR * pliGammacls;
                        presSuperiore = presCarFondazione + presCarPlinto / LunghM * ascissa;
                        break;
                    case 2:
                        if (Zposa > dadoH + magH && Zposa <= dadoH + dadoR + magH)
                        {
                            if (ascissa <= XzposaS)
                            {
                                double gammaZ = (Zposa - dadoH - magH) * gammaterr;
                                if (XzposaS < 0.001)
                                {
                                    SetError("Divisione per zero");
                                }
                                else
                                {
                                    presCarico = gammaZ / XzposaS * (XzposaS - ascissa);
                                }
                            }
                            else
                            {
                                presCarico = 0;
                            }
                        }
                        else if (Zposa > dadoH + magH && Zposa > dadoH + dadoR + magH)
                        {
                            double gammaZ = (Zposa - dadoH - magH) * gammaterr;
                            double gammaZR = (Zposa - dadoH - dadoR - magH) * gammaterr;
                            presCarico = gammaZ - (gammaZ - gammaZR) / LunghM * ascissa;
                        }
                        else
                        {
                            presCarico = 0;
                        }
                        // Cases 2 to 4 assign presCarFondazione and presCarPlinto declared in case
                        // 1; this compiles because all sections of a switch share one scope, so
                        // removing the case 1 declarations breaks the build.
                        presCarFondazione = dadoLx * dadoLy * dadoH * pliGammacls / An;
                        presCarPlinto = dadoR * pliGammacls;
                        presSuperiore = presCarFondazione + presCarPlinto / LunghM * ascissa;
                        break;
                    case 3:
                        if (Zposa > dadoH + magH && Zposa <= dadoH + dadoR + magH)
                        {
                            if (ascissa <= dadoLy - XXzposaD)
                            {
                                double gammaZ = (Zposa - dadoH - magH) * gammaterr;
                                if (Math.Abs(dadoLy - XXzposaD) < 0.001)
                                {
                                    SetError("Divisione per zero");
                                }
                                else
                                {
                                    presCarico = gammaZ / (dadoLy - XXzposaD) * (dadoLy - XXzposaD - ascissa);
                                }
                            }
                            else
                            {
                                presCarico = 0;
                            }
                        }
                        else if (Zposa > dadoH + magH && Zposa > dadoH + dadoR + magH)
                        {
                            double gammaZ = (Zposa - dadoH - magH) * gammaterr;
                            double gammaZR = (Zposa - dadoH - dadoR - magH) * gammaterr;
                            presCarico = gammaZ - (gammaZ - gammaZR) / LunghM * ascissa;
                        }
                        else
                        {
                            presCarico = 0;
                        }
                        presCarFondazione = dadoLx * dadoLy * dadoH * pliGammacls / An;
                        presCarPlinto = dadoR * pliGammacls;
                        presSuperiore = presCarFondazione + presCarPlinto / LunghM * ascissa;
                        break;
                    case 4:
                        if (Zposa > dadoH + magH && Zposa <= dadoH + dadoR + magH)
                        {
                            if (ascissa <= XXzposaS)
                            {
                                double gammaZ = (Zposa - dadoH - magH) * gammaterr;
                                if (XXzposaS < 0.001)
                                {
                                    SetError("Divisione per zero");
                                }
                                else
                                {
                                    presCarico = gammaZ / XXzposaS * (XXzposaS - ascissa);
                                }
                            }
                            else
                            {
                                presCarico = 0;
                            }
                        }
                        else if (Zposa > dadoH + magH && Zposa > dadoH + dadoR + magH)
                        {
                            double gammaZ = (Zposa - dadoH - magH) * gammaterr;
                            double gammaZR = (Zposa - dadoH - dadoR - magH) * gammaterr;
                            presCarico = gammaZ - (gammaZ - gammaZR) / LunghM * ascissa;
                        }
                        else
                        {
                            presCarico = 0;
                        }
                        presCarFondazione = dadoLx * dadoLy * dadoH * pliGammacls / An;
                        presCarPlinto = dadoR * pliGammacls;
                        presSuperiore = presCarFondazione + presCarPlinto / LunghM * ascissa;
                        break;
                }
            }
            // Second pass: the soil reaction at xx for the same mensola.
            switch (i)
            {
                case 1:
                    sigmaini = mensRes.sigmaini;
                    sigmafin = mensRes.sigmafin;
                    if (asseX == 10000)
                    {
                        // In the compressed case mensola 1 runs from sigmafin at xx = 0 to
                        // sigmaini at LunghM. With 86.25, 112.5 and LunghM = 0.7, xx = 0.35 gives
                        // 99.375.
                        sigma = sigmaini + (sigmafin - sigmaini) * (LunghM - xx) / LunghM;
                    }
                    //Caso asse di momento nullo esterno al nocciolo di inerzia a destra
                    else if (Math.Abs(asseX - 3 * (Cx)) < 0.001)
                    {
                        // Outside the middle third it reads the qdX or qsX triangle directly,
                        // measuring xx from the base edge as GetCarichiMagrone does.
                        if (xx < asseX)
                        {
                            sigma = qdX / asseX * (asseX - xx);
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    //Caso asse di momento nullo esterno al nocciolo di inerzia a sinistra
                    else if (Math.Abs(asseX - 3 * (Lx - Cx)) < 0.001)
                    {
                        if (xx > Lx - asseX)
                        {
                            sigma = qsX / asseX * (xx - (Lx - asseX));
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    break;
                case 2:
                    sigmaini = mensRes.sigmaini;
                    sigmafin = mensRes.sigmafin;
                    if (asseX == 10000)
                    {

                        // Mensola 2 goes the other way: sigmaini at xx = 0 and sigmafin at LunghM.
                        sigma = sigmaini + (sigmafin - sigmaini) * xx / LunghM;
                    }
                    //Caso asse di momento nullo esterno al nocciolo di inerzia a destra
                    else if (Math.Abs(asseX - 3 * (Cx)) < 0.001)
                    {
                        if (xx > Lx - asseX)
                        {
                            sigma = qdX / asseX * (xx - (Lx - asseX));
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    //Caso asse di momento nullo esterno al nocciolo di inerzia a sinistra
                    else if (Math.Abs(asseX - 3 * (Lx - Cx)) < 0.001)
                    {
                        if (xx < asseX)
                        {
                            sigma = qsX / asseX * (asseX - xx);
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    break;
                case 3:
                    sigmaini = mensRes.sigmaini;
                    sigmafin = mensRes.sigmafin;
                    if (asseY == 10000)
                    {
                        // Mensole 3 and 4 repeat 1 and 2 with the Y quantities.
                        sigma = sigmaini + (sigmafin - sigmaini) * (LunghM - xx) / LunghM;
                    }
                    //Caso asse di momento nullo esterno al nocciolo di inerzia a destra
                    else if (Math.Abs(asseY - 3 * Cy) < 0.001)
                    {
                        if (xx < asseY)
                        {
                            sigma = qdY / asseY * (asseY - xx);
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    //Caso asse di momento nullo esterno al nocciolo di inerzia a sinistra
                    else if (Math.Abs(asseY - 3 * (Ly - Cy)) < 0.001)
                    {
                        if (xx > Ly - asseY)
                        {
                            sigma = qsY / asseY * (xx - (Ly - asseY));
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    break;
                case 4:
                    sigmaini = mensRes.sigmaini;
                    sigmafin = mensRes.sigmafin;
                    if (asseY == 10000)
                    {
                        sigma = sigmaini + (sigmafin - sigmaini) * xx / LunghM;
                    }
                    //Caso asse di momento nullo esterno al nocciolo di inerzia a destra
                    else if (Math.Abs(asseY - 3 * (Cy)) < 0.001)
                    {
                        if (xx > Ly - asseY)
                        {
                            sigma = qdY / asseY * (xx - (Ly - asseY));
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    //Caso asse di momento nullo esterno al nocciolo di inerzia a sinistra
                    else if (Math.Abs(asseY - 3 * (Ly - Cy)) < 0.001)
                    {
                        if (xx < asseY)
                        {
                            sigma = qsY / asseY * (asseY - xx);
                        }
                        else
                        {
                            sigma = 0;
                        }
                    }
                    break;
            }
            // Positive Press means a net downward load on the strip.
            Press = presSuperiore + presCarico - sigma;
        }

        /// <summary>
        /// Integrates the magrone net load from 0 to magSporg in steps of 0.001. Each step averages
        /// PressMagr at both ends (trapezoid rule) times the strip area from GetAreaMagrone and
        /// adds it to Ttot; Tcalc adds Ttot·step, so the moment is the integral of the running
        /// shear. It returns shear −Ttot and moment −Tcalc, since Mtot stays 0. Each step makes two
        /// GetCarichiMagrone calls.
        /// </summary>
        void CalcolaTeMmagrone(int i, ref double Tmagr, ref double Mmagr)
        {
            double carPMagr1, carPMagr2;
            double Tcalc;
            double Ttot;
            double Mtot;
            double puntoX;
            Tcalc = carPMagr1 = carPMagr2 = Ttot = Mtot = 0;
            double incrX = 0.001;

            puntoX = 0;
            // puntoX is summed in floating point and 0.001 is not exact in binary, so the last
            // pass can start just below magSporg and end up to one step beyond it.
            while (puntoX < magSporg)
            {
                GetCarichiMagrone(i, puntoX);
                carPMagr1 = PressMagr;
                GetCarichiMagrone(i, puntoX + incrX);
                carPMagr2 = PressMagr;
                GetAreaMagrone(i, puntoX, puntoX + incrX);
                // Example end loads 10 and 12 over an area of 0.0019: Ttot grows by 11·0.0019 =
                // 0.0209.
                Ttot += (carPMagr1 + carPMagr2) / 2 * AreaM;
                Tcalc += Ttot * incrX;
                puntoX = puntoX + incrX;
            }
            Tmagr = -Ttot;
            Mmagr = Mtot - Tcalc;
        }

        /// <summary>
        /// Shear T and moment M at x along mensola i: the magrone values act as the starting values
        /// at the outer end, then the mensola load is integrated from 0 to x the same way as in
        /// CalcolaTeMmagrone. The result is appended to mensRes.res as a MensolaResXY. The magrone
        /// integration is redone on every call, so each mensola repeats it 101 times.
        /// </summary>
        void CalcolaSollecitazioniMensola(int i, double x)
        {
            double carPMens1, carPMens2;
            double Tcalc;
            double Ttot;
            double puntoX;

            double Tma = 0;
            double Mma = 0;
            Tcalc = carPMens1 = carPMens2 = Ttot = 0;
            double incrX = 0.001;

            // With no projection the magrone is skipped, which also avoids the division by
            // magSporg in GetAreaMagrone.
            if (magSporg == 0)
            {
                Tma = 0; Mma = 0;
            }
            else
            {
                // Tmagr and Mmagr are instance fields passed by ref, so the fields themselves are
                // updated too.
                CalcolaTeMmagrone(i, ref Tmagr, ref Mmagr);
                Tma = Tmagr;
                Mma = Mmagr;
            }

            double T;
            double M;
            if (x == 0)
            {
                T = Tma;
            }

            puntoX = 0;
            // For x = 0 the loop does not run and T and M are just the magrone values.
            while (puntoX < x)
            {
                GetCarichiMensola(i, puntoX);
                carPMens1 = Press;
                GetCarichiMensola(i, puntoX + incrX);
                carPMens2 = Press;
                GetArea(i, puntoX, puntoX + incrX);
                Ttot += (carPMens1 + carPMens2) / 2 * AreaM;
                Tcalc += Ttot * incrX;
                puntoX = puntoX + incrX;
            }
            T = Tma - Ttot;
            M = Mma - Tcalc;

            // The loop's last call left sigma at puntoX + incrX; recomputing at x makes the stored
            // sigma belong to x itself.
            GetCarichiMensola(i, x);//ripristina la pressione locale del terreno

            mensResXY = new MensolaResXY(x, sigma, T, M);
            mensRes.res.Add(mensResXY);
        }


        //determina il massimo numero possibile di ferri lungo d
        bool GetNumFerri(double d, int nfmax, double Afmin, ref int nfSel)
        {
            double af;
            // Finds the smallest bar count from 1 to nfmax whose total area i·π·(d/10)²/4 reaches
            // Afmin. Example d = 16: 2.01 per bar, so Afmin = 7 gives 4 bars (8.04). If none
            // reaches it, nfSel is set to nfmax and the result is false; with nfmax below 1 no
            // count is tried.
            for (int i = 1; i <= nfmax; i++)
            {
                af = i * Math.Pow(d / 10F, 2) / 4 * Math.PI;
                if (af >= Afmin)
                {
                    nfSel = i;
                    return true;
                }
            }
            nfSel = nfmax;
            return false;
        }

        //esegue il dimensionamento per il momento flettente
        void DimensionaArmaturaFlessione(int dir)
        {
            // Sizes the bottom bars for one direction from the largest moment over that
            // direction's two mensole, writing nfx or nfy and FerriSup. VerificheMetodo 0 grows
            // the steel area in steps of 0.1 until the steel and then the concrete stresses drop
            // below their limits; VerificheMetodo 1 grows it until the SLU check gives Ks[0] above
            // Klim. The area is then turned into a bar count capped by how many bars fit across
            // larg.
            addLog($" DimensionaArmaturaFlessione({dir})");
            // c and d hold the mensola and sample of the largest moment; e receives the chosen bar
            // count.
            int c = 0, d = 0, e = 0, f;
            int g = 0, h = 0;
            double larg = 0;
            double M, H;
            double af = 0.79;
            double fTesa = 0;
            double nferri = 0;

            //determina la dimensione del plinto rispetto alla direzione dell'armatura
            if (dir == 0)
            {
                // dir 0 uses mensole 1 and 2 with width pilLy, dir 1 uses mensole 3 and 4 with
                // width pilLx. Any other dir leaves g = h = 0, so the search is skipped, M stays 0
                // and nfy gets the minimum.
                larg = pilLy;
                g = 1;
                h = 2;
            }
            else if (dir == 1)
            {
                larg = pilLx;
                g = 3;
                h = 4;
            }

            //numerodi ferri in bassoche si avranno dalla verifica(calcolo)
            double aft = NFminSup * Math.PI * Math.Pow(Diam / 10F, 2) / 4;
            // The search compares |M| but keeps the signed value, so the sign later picks the face
            // in tension; on ties the first sample found is kept.
            M = 0;
            for (int i = g; i <= h; i++)
            {
                mensRes = MensoleRes[i - 1];
                for (int j = 1; j <= mensRes.res.Count; j++)
                {
                    mensResXY = mensRes.res[j - 1];
                    if (Math.Abs(mensResXY.M) > M)  // cerca il massimomomento positivo trasmesso dal plinto nella direzione considerata
                    {
                        c = i;
                        d = j;
                        M = mensResXY.M;
                    }
                }
            }
            // Exactly zero moment: only the minimum bar count NFminInf is set.
            if (M == 0)
            {   //non ci sono momenti applicati
                //numero ferri minimo lungo larg
                if (dir == 0)
                {
                    nfx = NFminInf;
                }
                else
                {
                    nfy = NFminInf;
                }

                return;
            }

            // uscita indispensabile per i casi in cui non ci sia momento
            H = GetH(c, mensResXY.x);//calcolo momento positivo

            //imposta sezione rettangolare dimensione larg*H
            sezStructCA sez;
            // The sign of M decides whether aft, the area of NFminSup bars, is placed as the
            // compressed steel.
            if (M > 0)
            {
                // larg and H are multiplied by 100 for the section constructor.
                sez = new sezRettCA("?", larg * 100, H * 100);
                sez.setAfCompressa(aft);    //armatura in basso
                sez.setAfTesa(af);       //armatura in alto
            }
            else
            {
                sez = new sezRettCA("?", larg * 100, H * 100);
                sez.setAfCompressa(af);     //armatura in basso
                sez.setAfTesa(af);          //armatura in alto
            }

            // coeff_n is static on sezStructCA, so this sets it for every section object.
            sezStructCA.coeff_n = coeffN;  //coeff omogeneizzazione cls-acciaio

            if (VerificheMetodo == 0)
            {
                mensRes = MensoleRes[c - 1];
                mensResXY = mensRes.res[d - 1];
                // Only the magnitude is used, scaled by 100000.
                double Mslu = Math.Abs(M) * 100000;

                //metodo omogeneizzato (calcolo armature in corrispondenza del momento massimo)
                //principio di Navier
                //valuta Af a partire dal minimo condizionato da mensole positive o mensole negative
                sez.GetFlsRXc();

                sez.GetFlsRSigmaC(Mslu);
                double Sigmatt = sez.GetFlsRSigmaFt(Mslu);
                double Sigmacf = sez.GetFlsRSigmaFc(Mslu);

                // The search starts from the area of two bars of Diam.
                double afmin = 2 * Math.PI * Math.Pow(Diam / 10F, 2) / 4;  //minima area armature Dia
                // Width left for bars after two covers Copr and one bar diameter Diam/10.
                double H1 = larg * 100 - 2 * Copr - 2 * Diam / 2 / 10;
                // nferri becomes the area of the most bars that fit: with larg = 0.4, Copr = 3,
                // Diam = 16, H1 = 32.4 and j·1.6 + 2 first exceeds it at j = 20, so 19 bars (about
                // 38.2). If no j up to 100 exceeds H1, nferri stays 0.
                for (int j = 1; j <= 100; j++)
                {
                    if (j * Diam / 10 + 2 > H1)
                    {
                        nferri = (j - 1) * Math.Pow(Diam / 10f, 2) / 4 * Math.PI;
                        break;
                    }
                }

                //se fessurato ha tensione di traz <0 e aumenta l'area fino a quando non si ha una tensione
                //<limite altrimenti compressa sigmaf=(N/Ac)+(M/J)*y<-sigmatamm
                for (af = afmin; af <= nferri; af += 0.1)
                {
                    // The stress checks use the values from the previous pass (on the first pass,
                    // those for the initial section): the loop stops when both steel stresses are
                    // compressive or the tension stress is below pliSigmafAmm. If neither happens
                    // af leaves the loop above nferri.
                    sez.Aft = af;
                    //tensioni negative per compressione
                    if (Sigmatt < 0 && Sigmacf < 0)
                    {
                        break;
                    }

                    sez.GetFlsRXc();
                    Sigmatt = sez.GetFlsRSigmaFt(Mslu);
                    if (Math.Abs(Sigmatt) < pliSigmafAmm)
                    {
                        break;
                    }
                }
                // fTesa holds the area that satisfies the steel check.
                fTesa = af;

                //calcolo più preciso a partire dalla condizione di Af iniziale
                for (af = fTesa; af <= nferri; af += 0.1)
                {
                    // Second search from fTesa until the concrete stress is below pliSigmacAmm.
                    sez.Aft = af;
                    sez.GetFlsRXc();
                    if (Math.Abs(sez.GetFlsRSigmaC(Mslu)) < pliSigmacAmm)
                    {
                        break;
                    }
                }
                // The larger of the two areas is kept.
                if (af > fTesa)
                {
                    fTesa = af;
                }
            }
            else if (VerificheMetodo == 1)
            {
                mensRes = MensoleRes[c - 1];
                mensResXY = mensRes.res[d - 1];
                double Mslu = Math.Abs(M) * 100000;

                //principio di Collins-Mitchell
                //valuta Af a partire dal minimo condizionato da mensole positive o mensole negative
                double afmin = 2 * Math.PI * Math.Pow(Diam / 10F, 2) / 4;  //minima area armature Dia
                double H1 = larg * 100 - 2 * Copr - 2 * Diam / 2 / 10;
                for (int j = 1; j <= 100; j++)
                {
                    if (j * Diam / 10 + 2 > H1)
                    {
                        nferri = (j - 1) * Math.Pow(Diam / 10f, 2) / 4 * Math.PI;
                        break;
                    }
                }

                // Same area range as method 0, each step rerunning the SLU check with moment only.
                for (af = afmin; af <= nferri; af += 0.1)
                {
                    sez.Aft = af;
                    sez.SLU(0, 0, Mslu);
                    if (sez.Ks[0] > Klim)
                    {
                        break;
                    }
                }
                fTesa = af;
            }
            // An area larger than what fits across larg flags the section as insufficient; with
            // nferri at 0 any area does.
            if (fTesa > nferri)
            {
                bSezInsuff = true;
            }

            // Maximum bars across larg at spacing intf. Example larg = 0.4, Diam = 16, intf = 10:
            // 40/11.6 gives 3.
            f = (int)(larg * 100 / (Diam / 10.0 + intf));
            //determina il numero di ferri massimo (in base all'interddiam) e Af max
            if (!(GetNumFerri(Diam, f, af, ref e)))
            {
                // Area of f bars, shown next to the required af in the error message.
                double afmax = f * Math.PI * Math.Pow(Diam / 10F, 2) / 4;
                SetError($"Sezione insufficiente: Area di ferro necess.={af:0.##}, num. di ferri massimo (d{Diam:.##}) = {f} (Af={afmax:0.##})");
            }
            // e is 0 here only when f is 0, because GetNumFerri then returns nfSel = f.
            if (e == 0)
            {
                SetError("Errore interno");
            }

            // The count is never below NFminInf.
            if (e < NFminInf)
            {
                e = NFminInf;   //imposta n.ferri min
            }

            if (dir == 0)  //associa a x o y il numero di ferri ricavati
            {
                nfx = e;
            }
            else if (dir == 1)
            {
                nfy = e;
            }

            //eventuale imposta af in alto
            if (M < 0)  //momento negativo, FerriSup che dalla verifica
            {
                // FerriSup is a single field, so the last direction sized decides it.
                FerriSup = e;   //imposta armatura in alto
            }
            else            //momento positivo, imposta Numminsup
            {
                FerriSup = NFminSup;
            }
        }

        /// <summary>
        /// Runs the section check at every stored sample of every mensola, so MensoleRes must
        /// already hold the four results from CalcolaMensole.
        /// </summary>
        void VerificheResistenza()
        {
            addLog(" VerificaResistenza()");

            // The crack limit is computed first, and only for VerificheMetodo 1 with condizioneSL
            // above 0.
            if (VerificheMetodo == 1 && condizioneSL > 0) //metodo Collins-Mitchell, Wd massima
            {
                WlimFessurazione();
            }

            for (int numMensola = 1; numMensola <= 4; numMensola++)
            {
                mensRes = MensoleRes[numMensola - 1];
                addLog($"  verificaSezione({numMensola},x)");
                for (int j = 1; j <= mensRes.res.Count; j++)
                {
                    mensResXY = mensRes.res[j - 1];
                    // VerificaSezione gets only the mensola number and x; the mensRes and
                    // mensResXY fields set here are also visible to it.
                    VerificaSezione(numMensola, mensResXY.x);
                }
            }
        }

        //determina il numero di ferri in posizione (per una mensola)
        int GetNumFerriFlessione(int numMensola, double x)
        {
            // Counts the bars of types 0, 3 and 7 that cross the section at x of a mensola:
            // mensole 1 and 2 count bars with dir 0, mensole 3 and 4 those with dir 1. It
            // overwrites the shared field ferro and returns 0 when none cross.
            int nf = 0;
            double xx;
            for (int j = 1; j <= Ferri.Count; j++)
            {
                ferro = Ferri[j - 1];
                //fondazione, virtuale o mensola
                if (ferro.tipo == 0 || ferro.tipo == 3 || ferro.tipo == 7)
                {
                    // sezione in direzione X
                    if (numMensola < 3 && ferro.dir == 0)
                    {
                        // x lungo X
                        // x mensole 1-->Lx e 2-->0
                        if (numMensola == 1)
                        {
                            // Mensola 1 measures x from the far end, so dadoLx = 2 and x = 0.3
                            // give xx = 1.7; mensola 2 uses x as is.
                            xx = dadoLx - x;
                        }
                        else
                        {
                            xx = x;
                        }

                        // se mensola adiacente a struttura conta i ferri solo sino al bordo plinto
                        for (int i = ferro.nv1; i < ferro.nv2; i++)
                        {
                            // Segments run from x[nv1 − 1] to x[nv2 − 1], both ends inclusive, so
                            // nv1 must be at least 1. The break counts a bar once even when xx
                            // falls on a shared vertex.
                            if (xx >= ferro.x[i - 1] && xx <= ferro.x[i])
                            {
                                nf += ferro.nferri;
                                break;
                            }
                        }
                    }
                    // sezione in direzione Y
                    if (numMensola > 2 && ferro.dir == 1)
                    {
                        // x lungo Y
                        // x mensole 3-->Ly e 4-->0
                        if (numMensola == 3)
                        {
                            // Mensola 3 measures from the dadoLy end, mirroring mensola 1.
                            xx = dadoLy - x;
                        }
                        else
                        {
                            xx = x;
                        }

                        for (int i = ferro.nv1; i < ferro.nv2; i++)
                        {
                            if (xx >= ferro.x[i - 1] && xx <= ferro.x[i])
                            {
                                nf += ferro.nferri;
                                break;
                            }
                        }
                    }
                }
            }
            // Sum of nferri over all crossing bars.
            return nf;
        }

    }
}
