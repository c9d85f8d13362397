/*
 * Builds bent-bar polylines for the pile cap, counts them across a section, and works out
 * shear-bar counts from interpolated console shear, using two intersection helpers. It also sizes
 * the cap for a pile scheme, computes pile axial and shear forces, then the tie and strut of a
 * strut-and-tie model and the punching stresses. The methods share instance fields rather than
 * returning values: Ferri and xrib link successive AddSagomatoS calls, and Pali, palo, Pmax and
 * IndicePaloNMax link the force methods. The pile forces must exist before
 * CalcolaArmaturaConBielle runs, and it calls CalcolaTiranteMax (or zeroes the tie),
 * AssegnaFerriRottura, then VerificaRottura.
 */
using System;

namespace selbeZa
{
    public partial class Plinto
    {
        /// <summary>
        /// Builds one bent bar as a polyline in the plane of one cap direction and appends it to
        /// Ferri. The bar rises at 45 degrees from (xo, bottom cover), runs along the bottom cover,
        /// and rises again at 45 degrees from a point mirrored about xregion. Each leg ends on the
        /// top cover line, or on the side cover line with an extra top corner, which gives 4 to 6
        /// vertices. It reads and updates the shared xrib and returns the left end of the bar, also
        /// stored in xs.
        /// </summary>
        private double AddSagomatoS(int dir, int nferri, double xo)
        {
            int NumVertici;
            double xtemp = 0;
            double ztemp = 0;
            // Six slots is the largest vertex count any branch below produces; only the first
            // NumVertici are copied into the bar.
            double[] x = new double[6];

            //creo array vuoti
            double[] z = new double[6];
            // Cover and bar spacing are divided by 100 to bring them onto the scale of dadoLx,
            // dadoH and xo.
            double TempCoprFerri = Copr / 100f;
            double TempSpinta = intf / 100f;
      
            double xTakenPiedis;
            double Dlim, xregion;
            //dir=0 per forma mensola 1 e 2;dir=1 per forma mensola 3 e 4

            if (dir == 0)
            {
                xTakenPiedis = dadoLx;
                Dlim = pilLx;
                // xregion is the pier centre along this axis (half the cap width plus the pier
                // offset), and both legs of the bar are symmetric about it.
                xregion = (dadoLx / 2) + pilPosX;
            }
            else
            {
                xTakenPiedis = dadoLy;
                Dlim = pilLy;
                xregion = (dadoLy / 2) + pilPosY;
            }

            // With dadoR zero the top cover line is flat at dadoH - cover; otherwise the branch
            // below uses sloped top lines.
            if (dadoR == 0)
            {
                // The ray from (xo, cover) to (xo - 100, cover + 100) is the 45-degree left leg
                // going up and left, tested against the flat top cover line from 0 to the cap
                // width. A hit gives the top-left vertex; a miss means the leg reaches the left
                // side first.
                if (IntersecaSegmenti(xo, TempCoprFerri, xo - 100, TempCoprFerri + 100, 0, dadoH - TempCoprFerri, xTakenPiedis, dadoH - TempCoprFerri, ref xtemp, ref ztemp) && xtemp <= xTakenPiedis)
                {
                    x[0] = xtemp;
                    z[0] = ztemp;
                    // xs keeps the leftmost bar end, which is also the return value.
                    xs = x[0]; // segnamo punto sinistro estremo ferro
                    x[1] = xo;
                    z[1] = TempCoprFerri;
                    double dx22 = xregion - xo;
                    // This mirrors xo about xregion, i.e. 2 * xregion - xo. Example: dadoLx = 2
                    // and pilPosX = 0 give xregion = 1, so xo = 0.6 puts the right bend at 1.4.
                    x[2] = xo + 2 * dx22;
                    z[2] = TempCoprFerri;

                    // When the mirrored bend falls outside the cap it is pulled in. If the
                    // previous bar's bend xrib leaves room, it is placed one spacing after xrib;
                    // otherwise it goes one spacing inside the cap edge. Either way xrib takes the
                    // new bend, so the next call stacks on this one.
                    if (x[2] > xTakenPiedis && xrib < (xTakenPiedis - TempSpinta))
                    {
                        x[2] = xrib + TempSpinta; //posiziona il punto sulla spalla
                        xrib = x[2];
                    }
                    else if (x[2] > xTakenPiedis && xrib >= (xTakenPiedis - TempSpinta))
                    {
                        x[2] = xTakenPiedis - TempSpinta;
                        xrib = x[2];
                    }
                    else
                    {
                        xrib = x[2];
                    }

                    // The right leg is the 45-degree ray up and right from the right bend. A hit
                    // on the top cover line closes the bar with 4 vertices.
                    if (IntersecaSegmenti(x[2], z[2], x[2] + 100, z[2] + 100, xTakenPiedis, dadoH - TempCoprFerri, 0, dadoH - TempCoprFerri, ref xtemp, ref ztemp) && xtemp >= 0)
                    {
                        x[3] = xtemp;
                        z[3] = ztemp;
                        NumVertici = 4;
                    }
                    else
                    {
                        // Otherwise the leg is cut at the right side cover line (x = width -
                        // cover), and a fifth vertex is added at the top-right cover corner. Here
                        // xtemp and ztemp are used whatever the call returns.
                        IntersecaSegmenti(x[2], z[2], x[2] + 100, z[2] + 100, xTakenPiedis - TempCoprFerri, 0, xTakenPiedis - TempCoprFerri, dadoH, ref xtemp, ref ztemp);
                        x[3] = xtemp;
                        z[3] = ztemp;
                        x[4] = xTakenPiedis - TempCoprFerri;
                        z[4] = dadoH - TempCoprFerri;
                        NumVertici = 5;
                    }
                }
                else
                {
                    // The left leg meets the left side cover line at x = cover. So the bar starts
                    // at the top-left cover corner, goes down to that side point and then to (xo,
                    // cover), which adds one vertex to each closing case below.
                    IntersecaSegmenti(xo, TempCoprFerri, xo - 100, TempCoprFerri + 100, 0 + TempCoprFerri, 0, 0 + TempCoprFerri, dadoH, ref xtemp, ref ztemp);
                    x[0] = 0 + TempCoprFerri;
                    z[0] = dadoH - TempCoprFerri;
                    xs = x[0]; // segnamo punto sinitro estremo ferro
                    x[1] = xtemp;
                    z[1] = ztemp;
                    x[2] = xo;
                    z[2] = TempCoprFerri;
                    double dx22 = xregion - xo;
                    x[3] = xo + 2 * dx22;
                    z[3] = TempCoprFerri;
                    // This variant snaps the bend to one spacing inside the edge when xrib already
                    // sits there within 0.001, or lies beyond it. It uses xrib + spacing only when
                    // xrib is short of that position.
                    if (x[3] > xTakenPiedis && System.Math.Abs(xrib - (xTakenPiedis - TempSpinta)) < 0.001)
                    {
                        x[3] = (xTakenPiedis - TempSpinta); //posiziona il punto sulla spalla
                        xrib = x[3];
                    }
                    else if (x[3] > xTakenPiedis && xrib > (xTakenPiedis - TempSpinta))
                    {
                        x[3] = (xTakenPiedis - TempSpinta);
                        xrib = x[3];
                    }
                    else if (x[3] > xTakenPiedis && xrib < (xTakenPiedis - TempSpinta))
                    {
                        x[3] = xrib + TempSpinta;
                        xrib = x[3];
                    }
                    else
                    {
                        xrib = x[3];
                    }

                    // A hit on the top line gives 5 vertices; a miss adds the side point and top
                    // corner for 6.
                    if (IntersecaSegmenti(x[3], z[3], x[3] + 100, z[3] + 100, xTakenPiedis - TempCoprFerri, dadoH - TempCoprFerri, 0, dadoH - TempCoprFerri, ref xtemp, ref ztemp) && xtemp >= 0)
                    {
                        x[4] = xtemp;
                        z[4] = ztemp;
                        NumVertici = 5;
                    }
                    else
                    {
                        IntersecaSegmenti(x[3], z[3], x[3] + 100, z[3] + 100, xTakenPiedis - TempCoprFerri, 0, xTakenPiedis - TempCoprFerri, dadoH, ref xtemp, ref ztemp);
                        x[4] = xtemp;
                        z[4] = ztemp;
                        x[5] = xTakenPiedis - TempCoprFerri;
                        z[5] = dadoH - TempCoprFerri;
                        NumVertici = 6;
                    }
                }
            }
            else
            {
                // With dadoR set, the left leg is tested against a sloped line. That line runs
                // from the pier edge (xregion - Dlim/2), raised by dadoR, down to the cover level
                // at x = 0.
                if (IntersecaSegmenti(xo, TempCoprFerri, xo - 100, TempCoprFerri + 100, xregion - Dlim / 2, dadoH - TempCoprFerri + dadoR, 0, dadoH - TempCoprFerri, ref xtemp, ref ztemp) && xtemp <= xTakenPiedis)
                {
                    x[0] = xtemp;
                    z[0] = ztemp;
                    xs = x[0]; // segnamo punto sinistro estremo ferro

                    x[1] = xo;
                    z[1] = TempCoprFerri;
                    double dx20 = xregion - xo;
                    x[2] = xo + 2 * dx20;
                    z[2] = TempCoprFerri;

                    if (x[2] > xTakenPiedis && xrib < (xTakenPiedis - TempSpinta))
                    {
                        x[2] = xrib + TempSpinta; //posiziona il punto sulla spalla
                        xrib = x[2];
                    }
                    else if (x[2] > xTakenPiedis && xrib >= (xTakenPiedis - TempSpinta))
                    {
                        x[2] = xTakenPiedis - TempSpinta;
                        xrib = x[2];
                    }
                    else
                    {
                        xrib = x[2];
                    }

                    // The right leg is tested against the sloped line from the right pier edge,
                    // raised by dadoR, down to the right side.
                    if (IntersecaSegmenti(x[2], z[2], x[2] + 100, z[2] + 100, xregion + Dlim / 2, dadoH - TempCoprFerri + dadoR, xTakenPiedis - TempCoprFerri, dadoH , ref xtemp, ref ztemp) && xtemp <= xTakenPiedis)
                    {
                        x[3] = xtemp;
                        z[3] = ztemp;
                        NumVertici = 4;
                    }
                    else
                    {
                        IntersecaSegmenti(x[2], z[2], x[2] + 100, z[2] + 100, xTakenPiedis - TempCoprFerri, 0, xTakenPiedis - TempCoprFerri, dadoH, ref xtemp, ref ztemp);
                        x[3] = xtemp;
                        z[3] = ztemp;
                        x[4] = xTakenPiedis - TempCoprFerri;
                        z[4] = dadoH - TempCoprFerri;
                        NumVertici = 5;
                    }
                }
                else
                {
                    // This branch matches the flat-top case where the left leg reaches the left
                    // side first; only the closing tests below use the sloped top line.
                    IntersecaSegmenti(xo, TempCoprFerri, xo - 100, TempCoprFerri + 100, 0 + TempCoprFerri, 0, 0 + TempCoprFerri, dadoH, ref xtemp, ref ztemp);
                    x[0] = 0 + TempCoprFerri;
                    z[0] = dadoH - TempCoprFerri;
                    xs = x[0]; // segnamo punto sinitro estremo ferro
                    x[1] = xtemp;
                    z[1] = ztemp;
                    x[2] = xo;
                    z[2] = TempCoprFerri;
                    double dx22 = xregion - xo;
                    x[3] = xo + 2 * dx22;
                    z[3] = TempCoprFerri;

                    if (x[3] > xTakenPiedis && System.Math.Abs(xrib - (xTakenPiedis - TempSpinta)) < 0.001)
                    {
                        x[3] = (xTakenPiedis - TempSpinta); //posiziona il punto sulla spalla
                        xrib = x[3];
                    }
                    else if (x[3] > xTakenPiedis && xrib > (xTakenPiedis - TempSpinta))
                    {
                        x[3] = (xTakenPiedis - TempSpinta);
                        xrib = x[3];
                    }
                    else if (x[3] > xTakenPiedis && xrib < (xTakenPiedis - TempSpinta))
                    {
                        x[3] = xrib + TempSpinta;
                        xrib = x[3];
                    }
                    else
                    {
                        xrib = x[3];
                    }

                    if (IntersecaSegmenti(x[3], z[3], x[3] + 100, z[3] + 100, xregion + Dlim / 2, dadoH - TempCoprFerri + dadoR, xTakenPiedis - TempCoprFerri, dadoH - TempCoprFerri, ref xtemp, ref ztemp) && xtemp <= xTakenPiedis)
                    {
                        x[4] = xtemp;
                        z[4] = ztemp;
                        NumVertici = 5;
                    }
                    else
                    {
                        IntersecaSegmenti(x[3], z[3], x[3] + 100, z[3] + 100, xTakenPiedis - TempCoprFerri, 0, xTakenPiedis - TempCoprFerri, dadoH, ref xtemp, ref ztemp);
                        x[4] = xtemp;
                        z[4] = ztemp;
                        x[5] = xTakenPiedis - TempCoprFerri;
                        z[5] = dadoH - TempCoprFerri;
                        NumVertici = 6;
                    }
                }
            }

            // GetNumSagomati counts only bars whose tipo is 1, and the second argument here is 1.
            ferro = new FerroBase(nferri, 1, dir, Diam, NumVertici);

            // Only the filled vertices are copied; the unused array slots are left out.
            for (int i = 1; i <= NumVertici; i++)
            {
                ferro.x[i - 1] = x[i - 1];
                ferro.z[i - 1] = z[i - 1];
            }

            Ferri.Add(ferro);


            // Returns the left end so the caller can place the next bar.
            return xs;
        }

        /// <summary>
        /// Counts bent bars cut by a vertical section at x on console numMensola, counting only
        /// where the section crosses an inclined leg. Consoles 1 and 2 look at bars with dir 0, and
        /// consoles 3 and 4 at dir 1. For each such bar it finds the segments whose x-range holds x
        /// and adds the bar's nferri for each non-horizontal one.
        /// </summary>
        private int GetNumSagomati(int numMensola, double x)
        {
            int ns = 0;
            for (int j = 1; j <= Ferri.Count; j++)
            {
                ferro = Ferri[j - 1];
                if (ferro.tipo == 1)
                {
                    if (numMensola < 3)
                    {
                        if (ferro.dir == 0)
                        {
                            if (numMensola == 1)
                            {
                                // For console 1 the abscissa is re-expressed as dadoLx - x before
                                // it is compared with the vertices.
                                x = dadoLx - x;
                            }
                            // Example: vertices x = 0.2, 0.6, 1.4, 1.8 with z top, cover, cover,
                            // top. At x = 0.4 the sloped first segment counts; at x = 1.0 only the
                            // flat bottom segment holds x, so nothing is added. At exactly 0.6
                            // both segments hold x, but only the sloped one counts.
                            for (int i = 1; i < ferro.nv; i++)
                            {
                                if (x >= ferro.x[i - 1])
                                {
                                    if (x <= ferro.x[i])
                                    {
                                        if (ferro.z[i - 1] != ferro.z[i])
                                        {
                                            ns += ferro.nferri;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (ferro.dir == 1)
                    {
                        if (numMensola == 3)
                        {
                            x = dadoLy - x;
                        }
                        for (int i = 1; i < ferro.nv; i++)
                        {
                            if (x >= ferro.x[i - 1])
                            {
                                if (x <= ferro.x[i])
                                {
                                    if (ferro.z[i - 1] != ferro.z[i])
                                    {
                                        ns += ferro.nferri;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return ns;
        }

        /// <summary>
        /// Interpolates the shear T of console numMensola at x from its list of (x, T) result
        /// points, and also leaves the points used in mensRes, mensResXY and mensResXY2. It returns
        /// 0 when x is at or before the first point, beyond the last, or when the list has fewer
        /// than two points.
        /// </summary>
        private double GetTaglio(int numMensola, double x)
        {
            int i;
            double xRisA, xRisB, xfinA, xfinB;
            double dT = 0;

            mensRes = MensoleRes[numMensola - 1];

            for (i = 1; i < mensRes.res.Count; i++)
            {
                mensResXY = mensRes.res[i - 1];
                mensResXY2 = mensRes.res[i];

                // The interval is open on the left and closed on the right, so x equal to the
                // first abscissa matches no interval.
                if (x > mensResXY.x && x <= mensResXY2.x)
                {
                    xRisA = mensResXY.x;
                    xRisB = mensResXY.T;
                    xfinA = mensResXY2.x;
                    xfinB = mensResXY2.T;
                    // Both branches are the same linear interpolation, written for a falling and a
                    // rising value. Example: points (0.2, 100) and (0.6, 60) at x = 0.4 give 100 -
                    // 40 / 0.4 * 0.2 = 80.
                    if (xRisB > xfinB)
                    {
                        dT = xRisB - (xRisB - xfinB) / (xfinA - xRisA) * (x - xRisA);
                        break;
                    }
                    else
                    {
                        dT = xRisB + (xfinB - xRisB) / (xfinA - xRisA) * (x - xRisA);
                        break;
                    }
                }
            }

            return dT;
        }

        /// <summary>
        /// Finds how many bent bars of diameter Diam carry the shear between x1 and x2 beyond the
        /// value To. It works from the mean of the two interpolated shears over an inner lever arm
        /// of 0.85 times the depth at the midpoint. It writes the shared fields DT and Dz.
        /// </summary>
        private int GetNumSagomatiPerTaglio(int numMensola, double x1, double x2)
        {
            int NumF = 0;
            double Asw;
            double h;
            // The angle is 45 degrees in radians, so sin + cos below equals the square root of 2.
            double tau_sd = 45 * Math.PI / 180;

            h = 0.85 * GetH(numMensola, (x1 + x2) / 2);

            double sdT1 = GetTaglio(numMensola, x1);
            double sdT2 = GetTaglio(numMensola, x2);

            // The far-end shear is not allowed below To, so the mean cannot drop below To just
            // because of that end.
            if (sdT2 < To)
            {
                sdT2 = To;
            }

            // Example: sdT1 = 120, sdT2 = 80 and To = 50 give DT = 100 - 50 = 50; any DT of 0 or
            // less returns no bars.
            DT = (sdT1 + sdT2) / 2 - To;

            if (DT <= 0)
            {
                return 0;
            }
            else
            {
                Dz = x1 - x2;
                // The required bar area is the excess shear times the strip length Dz, over the
                // lever arm times (sin + cos) and the allowed steel stress. Length and depth are
                // each scaled by 100.
                Asw = (DT * 1000 * (Dz * 100) / (h * 100 * (Math.Sin(tau_sd) + Math.Cos(tau_sd)) * pliSigmafAmm));
                // GetNumFerri turns the area into a bar count NumF for diameter Diam; the literal
                // 20 is passed through unchanged.
                GetNumFerri(Diam, 20, Asw, ref NumF);
            }
            return NumF;
        }

        /// <summary>
        /// Computes the shear-bar count for the strip between x1 and x2 with fctd and fyd read from
        /// the material objects. Part of the mean shear is given to the concrete through v_rd1, and
        /// the rest, but never less than half, goes to 45-degree bars.
        /// </summary>
        private int GetNumSagomatiPerTaglioSL(int numMensola, double x1, double x2)
        {
            int NumF = 0;
            double Asw = 0;
            double bw = 0;
            double fctd, z, alfa;
            double v_sd2, v_rd1;

            fctd = matCls.get("fctd", 0);
            alfa = 1; //Conservativo
            double h = GetH(numMensola, (x1 + x2) / 2);

            double sdT1 = GetTaglio(numMensola, x1);
            double sdT2 = GetTaglio(numMensola, x2);

            if (sdT2 < To)
            {
                sdT2 = To;
            }

            // Here DT is the full mean shear scaled by 1000, with no To subtracted; a mean of zero
            // or less returns no bars.
            DT = ((sdT1 + sdT2) / 2) * 1000;
            if (DT <= 0)
            {
                return 0;
            }

            Dz = x1 - x2;
            // The lever arm z is the depth at the midpoint scaled by 100, minus the cover Copr.
            z = (GetH(numMensola, (x1 + x2) / 2) * 100) - Copr;
            v_rd1 = 0.6 * fctd * bw * z * alfa;

            // This keeps v_sd2 = max(DT - v_rd1, DT / 2), so at least half the shear is carried by
            // the bars.
            if (DT - v_rd1 > (DT / 2))
            {
                v_sd2 = (DT - v_rd1);
            }
            else
            {
                v_sd2 = (DT / 2);
            }

            double fyd = this.matFeB.get("fyd", 0);
            // The square root of 2 plays the role of sin + cos at 45 degrees, and 0.9 * z is the
            // inner lever arm.
            Asw = (v_sd2 * (Dz * 100) / (Math.Sqrt(2) * fyd * 0.9 * z));
            GetNumFerri(Diam, 20, Asw, ref NumF);

            return NumF;
        }

        /// <summary>
        /// Intersects segment (x1,y1)-(x2,y2) with segment (x3,y3)-(x4,y4) and returns true only
        /// when the point lies on both. Each segment is written as a line a*x + b*y + c = 0, solved
        /// by IntersecaRette, then the point is bounds-checked. The bounds are inclusive, so
        /// endpoints count. When the lines are not parallel, x and y hold the line intersection
        /// even if false is returned. Callers in AddSagomatoS rely on that when they ignore the
        /// result.
        /// </summary>
        private bool IntersecaSegmenti(double x1, double y1, double x2, double y2,
            double x3, double y3, double x4, double y4,
            ref double x, ref double y)
        {
            double a1, b1, c1, a2, b2, c2;

            // A non-vertical segment becomes slope*x - y + intercept = 0.
            if (x1 != x2)
            {
                a1 = (y2 - y1) / (x2 - x1);
                b1 = -1;
                c1 = (y1 - a1 * x1);
            }
            else
            {
                // A vertical segment becomes x - x1 = 0, which avoids dividing by a zero run.
                a1 = 1;
                b1 = 0;
                c1 = -x1;
            }

            if (x3 != x4)
            {
                a2 = (y4 - y3) / (x4 - x3);
                b2 = -1;
                c2 = (y3 - a2 * x3);
            }
            else
            {
                a2 = 1;
                b2 = 0;
                c2 = -x3;
            }


            // Parallel or coincident lines give false and leave x and y unchanged.
            if (IntersecaRette(a1, b1, c1, a2, b2, c2, ref x, ref y))
            {
                if (x < Math.Min(x1, x2) || x > Math.Max(x1, x2))
                {
                    return false;
                }
                if (y < Math.Min(y1, y2) || y > Math.Max(y1, y2))
                {
                    return false;
                }

                if (x < Math.Min(x3, x4) || x > Math.Max(x3, x4))
                {
                    return false;
                }
                if (y < Math.Min(y3, y4) || y > Math.Max(y3, y4))
                {
                    return false;
                }

                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Solves a1*x + b1*y = -c1 and a2*x + b2*y = -c2 by Cramer's rule. Example: y = x (1, -1,
        /// 0) with x = 2 (1, 0, -2) gives d = 1, e = 2 and f = 2, so the point is (2, 2).
        /// </summary>
        private bool IntersecaRette(double a1, double b1, double c1, double a2, double b2, double c2,
            ref double x, ref double y)
        {
            double d, e, f;
            // A zero determinant means the lines are parallel, so there is no single solution and
            // x and y are left untouched.
            d = a1 * b2 - a2 * b1;
            if (d == 0)
            {
                return false;
            }

            e = -c1 * b2 - b1 * -c2;
            f = -c2 * a1 - -c1 * a2;
            x = e / d;
            y = f / d;
            return true;
        }


        /// <summary>
        /// Sets the cap plan size for pile scheme Schema: twice the pile edge distance RicoprPali
        /// plus one pile diameter, plus zero, one or two pile spacings per axis. It also resets the
        /// sloped-top rise dadoR and the pier offsets. Pali is emptied here and not refilled by
        /// this method.
        /// </summary>
        private void AssegnaGeometriaEPali(int Schema)
        {
            Pali.Clear();

            dadoR = 0;

            pilPosX = pilPosY = 0;

            // Example: RicoprPali = 0.3, DiamPali = 0.6 and IntPali = 1.8 give 1.2 by 1.2 for
            // scheme 0 and 3.0 by 1.2 for scheme 1. Any other Schema leaves dadoLx and dadoLy as
            // they were.
            switch (Schema)
            {
                case 0:
                    dadoLx = 2 * RicoprPali + DiamPali;
                    dadoLy = dadoLx;
                    break;
                case 1:
                    dadoLx = 2 * RicoprPali + DiamPali + IntPali;
                    dadoLy = 2 * RicoprPali + DiamPali;
                    break;
                case 2:
                    dadoLx = 2 * RicoprPali + DiamPali + IntPali;
                    dadoLy = dadoLx;
                    break;
                case 3:
                    dadoLx = 2 * RicoprPali + DiamPali + IntPali;
                    dadoLy = dadoLx;
                    break;
                case 4: dadoLx = 2 * RicoprPali + DiamPali + 2 * IntPali;
                    dadoLy = 2 * RicoprPali + DiamPali + IntPali;
                    break;
                case 5: dadoLx = 2 * RicoprPali + DiamPali + 2 * IntPali;
                    dadoLy = dadoLx;
                    break;

                case 6: dadoLx = 2 * RicoprPali + DiamPali + 2 * IntPali;
                    dadoLy = dadoLx;
                    break;
            }
        }

        /// <summary>
        /// Tests whether all piles lie on one straight line within 0.001 and, if so, stores it as
        /// coeffy*y + coeffm*x + coeffnn = 0. It reads Pali[0] and Pali[1], so it needs at least
        /// two piles, and it leaves palo on the last pile read.
        /// </summary>
        private bool IsPaliUnicaDirezione()
        {
            int i;
            double x1, y1, x2, y2;
            double m, q;
            double dd = 0.001;


            double offset;

            palo = Pali[0];

            x1 = palo.x;
            y1 = palo.y;
            palo = Pali[1];
            x2 = palo.x;
            y2 = palo.y;

            offset = x2;
            // If the first two piles share x, the line is vertical. Every other pile must have
            // that x, and the stored form is 0*y - x + offset = 0.
            if (Math.Abs(x2 - x1) < dd)
            {
                if (Pali.Count > 2)
                {
                    offset = palo.x;

                    for (i = 3; i <= Pali.Count; i++)
                    {
                        palo = Pali[i - 1];
                        if (Math.Abs(offset - palo.x) > dd)
                        {
                            return false;
                        }
                    }
                }

                coeffy = 0;
                coeffm = -1;
                coeffnn = offset;

                return true;
            }
            // Otherwise the line is y = m*x + q through the first two piles, and each further pile
            // must lie within 0.001 of it. Example: piles (0,0), (1.8,0) and (3.6,0) give m = 0
            // and q = 0, which is the horizontal case.
            m = (y2 - y1) / (x2 - x1);
            q = y1 - m * x1;

            if (Pali.Count > 2)
            {
                for (i = 3; i <= Pali.Count; i++)
                {
                    palo = Pali[i - 1];
                    if (Math.Abs(m * palo.x + q - palo.y) > dd)
                    {
                        return false;
                    }
                }
            }

            // The stored form is -y + m*x + q = 0; coeffm is 0 exactly when the row is horizontal.
            coeffy = -1;
            coeffm = m;
            coeffnn = q;

            return true;
        }


        /// <summary>
        /// Shares the cap loads among the piles. It moves Mx, My and the horizontal forces acting
        /// at height dadoH to the pile-group centroid, then gives each pile Q/n plus a linear share
        /// from the eccentric moment. The pile-group moments come from pile positions only.
        /// Collinear groups use one-axis formulas, and others use a biaxial formula that includes
        /// the product moment Sxy. Pmax and IndicePaloNMax end on the largest positive N (1-based);
        /// IndicePaloNMax stays -1 if no N is positive or there is no load.
        /// </summary>
        private void CalcolaSforziNPali()
        {
            int i;
            double Dx, Dy;
            double Q;
            double xTx, yTy;
            double xx = 0;
            double yy = 0;
            double pp = 0;
            double Sxx = 0;
            double Syy = 0;
            double Sxy = 0;
            double N1;
            double M1;
            double mmax;

            Pmax = 0;
            IndicePaloNMax = -1;

            Log.add("CalcolaSforziNPali");

            xTx = Tx;
            yTy = Ty;

            Q = Qtot;

            for (i = 1; i <= Pali.Count; i++)
            {
                palo = Pali[i - 1];
                xx += palo.x;
                yy += palo.y;
            }

            // The centroid is the plain mean of pile positions, which treats every pile as equal.
            xg = xx / Pali.Count;
            yg = yy / Pali.Count;

            // N1 and M1 are moments of the loads about the axes through the origin. The pier load
            // sits at (xpil, ypil), and Tx and Ty act at the cap height dadoH.
            N1 = Mx + Qtot * ypil + Ty * dadoH;
            M1 = My + Qtot * xpil + Tx * dadoH;

            // With vertical load, the resultant point (xr, yr) is moment over load, and mmax and
            // pp are the moments about the centroid. With zero load, the raw moments are used as
            // they are.
            if (Q != 0)
            {
                yr = N1 / Q;
                xr = M1 / Q;
                ex = (xr - xg);  //eccentricita in metri
                ey = (yr - yg); //eccentricita in metri

                mmax = ex * Q;
                pp = ey * Q;
            }
            else
            {
                yr = 0;
                xr = 0;
                ex = 0;
                ey = 0;

                mmax = M1;
                pp = N1;
            }

            for (i = 1; i <= Pali.Count; i++)
            {
                palo = Pali[i - 1];
                Dx = palo.x - xg;
                Dy = palo.y - yg;

                Syy += Dy * Dy;
                Sxx += Dx * Dx;
                Sxy += Dx * Dy;
            }

            // FIx, FIy and FIxy are the pile-position moments (sum of Dy², sum of Dx² and sum of
            // Dx·Dy). FIxx and FIyy add each pile's own section inertia, πD⁴/64, to its area times
            // the position moment.
            FIx = Syy;
            FIy = Sxx;
            FIxy = Sxy;

            FIxx = Pali.Count * (Math.PI * Math.Pow(DiamPali, 4) / 64) + Math.PI * Math.Pow(DiamPali, 2) / 4 * Syy;
            FIyy = Pali.Count * (Math.PI * Math.Pow(DiamPali, 4) / 64) + Math.PI * Math.Pow(DiamPali, 2) / 4 * Sxx;

            double xxr, yyr;

            if (Q != 0 || mmax != 0 || pp != 0)
            {
                double Q0 = Q / Pali.Count;
                // For piles in one row only a moment along the row can be balanced, so the
                // resultant must lie on the row.
                if (IsPaliUnicaDirezione())
                {
                    if (coeffy == 0)
                    {
                        double dddd = 0;
                        // For a vertical row the resultant x must sit on the row within 0.001.
                        // Example: piles at y = 0 and 2, Q = 100 and yr = 1.5 give yg = 1 and a
                        // Dy² sum of 2, so N = 50 ∓ 25, i.e. 25 and 75.
                        if ((Q != 0) && Math.Abs(xr - coeffnn) < 0.001)
                        {
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                Dy = palo.y - yg;
                                dddd += Dy * Dy;
                            }

                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                Dy = palo.y - yg;

                                if (dddd != 0)
                                {
                                    palo.N = Q0 + Q * (yr - yg) * Dy / dddd;
                                }
                                else
                                {
                                    SetError("Divisione per zero");
                                }

                                if (palo.N > Pmax)
                                {
                                    IndicePaloNMax = i; ;
                                    Pmax = palo.N;
                                }
                            }

                        }
                        else if (Q == 0 && pp != 0)
                        {
                            // With no vertical load only the moment pp is shared, in proportion to
                            // Dy.
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                Dy = palo.y - yg;
                                dddd += Dy * Dy;
                            }
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                Dy = palo.y - yg;

                                if (dddd != 0)
                                {
                                    palo.N = pp * Dy / dddd;
                                }
                                else
                                {

                                    SetError("Divisione per zero");
                                }


                                if (palo.N > Pmax)
                                {
                                    IndicePaloNMax = i;;
                                    Pmax = palo.N;
                                }
                            }
                        }
                        else
                        {
                            // A resultant off the row cannot be balanced by piles in one row, so
                            // an error is set.
                            SetError("Equilibrio impossibile. Punto di applicaz. dei carichi non giace su allineamento pali.");
                        }
                    }
                    else if (coeffm == 0)
                    {
                        double dddd = 0;
                        // For a horizontal row (coeffm 0) the same scheme runs along x, with xr,
                        // Dx and mmax.
                        if ((Q != 0) && Math.Abs(yr - coeffnn) < 0.001)
                        {
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                Dx = palo.x - xg;
                                dddd += Dx * Dx;

                            }
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                Dx = palo.x - xg;
                                if (dddd != 0)
                                {
                                    palo.N = Q0 + Q * (xr - xg) * Dx / dddd;
                                }
                                else
                                {

                                    SetError("Divisione per zero");
                                }

                                if (palo.N > Pmax)
                                {
                                    IndicePaloNMax = i; ;
                                    Pmax = palo.N;
                                }
                            }
                        }
                        else if (Q == 0 && mmax != 0)
                        {
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                Dx = palo.x - xg;
                                dddd += Dx * Dx;

                            }
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                Dx = palo.x - xg;

                                if (dddd != 0)
                                {
                                    palo.N = mmax * Dx / dddd;
                                }
                                else
                                {

                                    SetError("Divisione per zero");
                                }
                                if (palo.N > Pmax)
                                {
                                    IndicePaloNMax = i; ;
                                    Pmax = palo.N;
                                }
                            }
                        }
                        else
                        {
                            SetError("Equilibrio impossibile. Punto di applicaz. dei carichi non giace su allineamento pali.");
                        }
                    }
                    else
                    {
                        // For a sloped row the resultant must satisfy y = coeffm*x + coeffnn. The
                        // share uses the difference of the distances of the resultant (yyr) and
                        // the centroid (xxr) from the origin, times each pile's distance R from
                        // the centroid, over the sum of R².
                        double ddd = coeffm * xr + coeffnn;
                        double R;
                        double SR = 0;
                        if ((Q != 0) && Math.Abs(ddd - yr) < 0.001)
                        {
                            xxr = Math.Sqrt(Math.Pow(yg, 2) + Math.Pow(xg, 2));

                            yyr = Math.Sqrt(Math.Pow(yr, 2) + Math.Pow(xr, 2));

                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                Dx = palo.x - xg;
                                Dy = palo.y - yg;
                                R = Math.Sqrt(Math.Pow(Dy, 2) + Math.Pow(Dx, 2));
                                SR += R * R;
                            }
                            for (i = 1; i <= Pali.Count; i++)
                            {
                                palo = Pali[i - 1];
                                Dx = palo.x - xg;
                                Dy = palo.y - yg;
                                R = Math.Sqrt(Math.Pow(Dy, 2) + Math.Pow(Dx, 2));
                                if (SR != 0)
                                {
                                    palo.N = Q0 + Q * (yyr - xxr) * R / SR;
                                }
                                else
                                {

                                    SetError("Divisione per zero");
                                }

                                if (palo.N > Pmax)
                                {
                                    IndicePaloNMax = i;
                                    Pmax = palo.N;
                                }
                            }
                        }
                        else
                        {
                            SetError("Equilibrio impossibile. Punto di applicaz. dei carichi non giace su allineamento pali.");
                        }
                    }
                }
                else
                {
                    // General layout. Example: four piles at (±1, ±1) from the centroid give Sxx =
                    // Syy = 4, Sxy = 0 and a determinant of 16. With Q = 400, mmax = 40 and pp =
                    // 0, the piles at Dx = +1 get 100 + 40*4/16 = 110 and those at -1 get 90.
                    double dddd = Syy * Sxx - Sxy * Sxy;
                    if (dddd == 0)
                    {
                        SetError("Divisione per zero");
                    }

                    for (i = 1; i <= Pali.Count; i++)
                    {
                        palo = Pali[i - 1];
                        Dx = palo.x - xg;
                        Dy = palo.y - yg;
                        palo.N = Q0 + pp * (Sxx * Dy - Sxy * Dx) / dddd + mmax * (Syy * Dx - Sxy * Dy) / dddd;
                        if (palo.N > Pmax)
                        {
                            IndicePaloNMax = i; ;
                            Pmax = palo.N;
                        }
                    }
                }
            }

            //calcolo sforzi taglio su pali

            double Tmax = 0;
            // Horizontal forces are split equally among the piles, and each pile's T is the
            // resultant of its two components.
            double T0 = xTx / Pali.Count;
            double T0y = yTy / Pali.Count;

            for (i = 1; i <= Pali.Count; i++)
            {
                palo = Pali[i - 1];
                palo.Tx = T0;
                palo.Ty = T0y;
                palo.T = Math.Sqrt(Math.Pow(palo.Tx, 2) + Math.Pow(palo.Ty, 2));

                if (palo.T > Tmax)
                {
                    Tmax = palo.T;
                }
            }
            Log.add("CalcolaSforziNPali");
        }

        /// <summary>
        /// Gives the single pile the whole vertical and horizontal load. It sets the maximum-N pile
        /// as index 0 and uses the pile position as the centroid for later steps.
        /// </summary>
        private void CalcolaSforziSingoloPalo()
        {
            Log.add("CalcolaSforziSingoloPalo");

            palo = Pali[0]; ;

            palo.N = Qtot;

            IndicePaloNMax = 0;
            Pmax = palo.N;

            palo.Tx = Tx;
            palo.Ty = Ty;

            palo.T = Math.Sqrt(Math.Pow(palo.Tx, 2) + Math.Pow(palo.Ty, 2));

            xg = palo.x;
            yg = palo.y;

            Log.add("CalcolaSforziSingoloPalo");
        }


        /// <summary>
        /// Works out the tie and strut of the strut-and-tie model, then the bars and the stresses.
        /// For scheme 0 everything is zeroed, and IndicePaloTirMax is set to 1 so VerificaRottura
        /// reads Pali[0].
        /// </summary>
        private void CalcolaArmaturaConBielle()
        {
            if (SchemaPali == 0)
            {
                palo = Pali[0];
                palo.Tir = palo.TirX = palo.TirY = 0;
                Tirante = AfTir = sigmaf = 0;
                Puntone = Ac = sigmac = 0;
                CombMaxTir = "-";
                IndicePaloTirMax = 1;
            }
            else
            {
                CalcolaTiranteMax();
            }

            // The order is needed: AssegnaFerriRottura uses Tirante to set NFerriBielle, and
            // VerificaRottura uses both to get stresses.
            AssegnaFerriRottura();

            VerificaRottura();
        }

        /// <summary>
        /// Each pile's tie force is its N times its horizontal distance from the pier centre, over
        /// the lever arm dadoH - Copr/100, and is split into absolute x and y parts. Scheme 1 and
        /// arrangement 0 take the largest radial tie, and arrangement 1 the largest component.
        /// Arrangement 2 sums components on each side of the pier and records the piles in the
        /// governing sum. The local arrays Tx and Ty hide any members of the same name here.
        /// </summary>
        private void CalcolaTiranteMax()
        {
            int i;
            double x0, y0, passo, Tira;
            double Dy, Dx;
            double[] xv = new double[Pali.Count];
            double[] yv = new double[Pali.Count];
            double[] Tx = new double[Pali.Count];
            double[] Ty = new double[Pali.Count];

            string xger = "";
            string xdes = "";
            string ysin = "";
            string ydes = "";

            Ac = sigmac = 0;
            IndicePaloTirMax = -1;

            passo = (dadoH - (Copr / 100));
            double max1 = 0;
            double Tiramax2 = 0;
            double Tiramax3 = 0;

            CombMaxTir = "-";

            for (i = 1; i <= Pali.Count; i++)
            {
                palo = Pali[i - 1];
                Dx = palo.x - xpil;
                Dy = palo.y - ypil;
                // Example: N = 500, Dx = 0.9, Dy = 0, dadoH = 1.0 and Copr = 5 give a lever arm of
                // 0.95, Tir ≈ 473.7, TirX the same and TirY 0. A pile under the pier centre gets
                // no tie.
                Tira = Math.Sqrt(Math.Pow(Dx, 2) + Math.Pow(Dy, 2));

                if (Tira == 0)
                {
                    palo.Tir = palo.TirX = palo.TirY = 0; ;
                }
                else
                {
                    palo.Tir = palo.N * Tira / passo;
                    palo.TirX = palo.Tir * Math.Abs(Dx) / Tira;
                    palo.TirY = palo.Tir * Math.Abs(Dy) / Tira;
                }
                // Any of the three maxima moves IndicePaloTirMax, so it ends on the last pile that
                // raised one of them. It stays -1 if every tie is zero.
                if (palo.Tir > max1)
                {
                    IndicePaloTirMax = i;
                    max1 = palo.Tir;
                }
                if (palo.TirX > Tiramax2)
                {
                    IndicePaloTirMax = i;
                    Tiramax2 = palo.TirX;
                }
                if (palo.TirY > Tiramax3)
                {
                    IndicePaloTirMax = i;
                    Tiramax3 = palo.TirY;
                }


            }
            if (SchemaPali == 1)
            {
                Tirante = max1;
                return;
            }
            else
            {
                if (tipoArm == 0)
                {
                    Tirante = max1;
                }
                else if (tipoArm == 1)
                {
                    Tirante = Math.Max(Tiramax2, Tiramax3);
                }
                else if (tipoArm == 2)
                {


                    double max2 = 0, max3 = 0, f4 = 0, f5 = 0;



                    for (i = 1; i <= Pali.Count; i++)
                    {
                        palo = Pali[i - 1];
                        xv[i - 1] = palo.x;
                        yv[i - 1] = palo.y;
                        Tx[i - 1] = palo.TirX;
                        Ty[i - 1] = palo.TirY;
                    }


                    // Piles exactly on the pier axis join neither side's sum. CombMaxTir lists the
                    // pile numbers with trailing dashes, such as 1-3-.
                    for (i = 1; i <= Pali.Count; i++)
                    {
                        if (xv[i - 1] < xpil)
                        {
                            max2 += Tx[i - 1];

                            xger = xger + i.ToString() + "-";
                        }
                        else if (xv[i - 1] > xpil)
                        {
                            max3 += Tx[i - 1];

                            xdes = xdes + i.ToString() + "-";
                        }

                        if (yv[i - 1] < ypil)
                        {
                            f5 += Ty[i - 1];

                            ysin = ysin + i.ToString() + "-";
                        }
                        else if (yv[i - 1] > ypil)
                        {
                            f4 += Ty[i - 1];

                            ydes = ydes + i.ToString() + "-";
                        }
                    }

                    Tirante = Math.Max(Math.Max(max2, max3), Math.Max(f5, f4));

                    // In this method the required area AfTir is set only for arrangement 2.
                    AfTir = Tirante * 1000 / pliSigmafAmm; //in mm2;

                    // The sums are compared with ==, which holds because Tirante is copied from
                    // one of them. If several match, the first in order x-left, x-right, y-lower,
                    // y-upper wins.
                    if (Tirante == max2)
                    {
                        CombMaxTir = xger;
                    }
                    else
                        if (Tirante == max3)
                    {
                        CombMaxTir = xdes;
                    }
                    else
                            if (Tirante == f5)
                    {
                        CombMaxTir = ysin;
                    }
                    else
                                if (Tirante >= f4)
                    {
                        CombMaxTir = ydes;
                    }
                }
            }
        }

        /// <summary>
        /// Picks the tie bar count NFerriBielle from the required area and a limit MV on how many
        /// bars fit. Arrangements 0 and 1 fit the bars across the pile diameter, and arrangement 2
        /// across the cap width less both covers. The count is never below NFminInf, and MoltFerri
        /// is the bar-set multiplier label.
        /// </summary>
        private void AssegnaFerriRottura()
        {
            int NF = 0;
            int MV = 0;

            // This local AfTir hides the member of the same name, so the member is not changed
            // here.
            double AfTir = Tirante * 1000 / pliSigmafAmm; //in mm2;

            // Diam/10 is added to intf to form one bar pitch on the scale of DiamPali*100.
            // Example: DiamPali = 0.6, Diam = 16 and intf = 10 give 60 / 11.6, which truncates to
            // MV = 5.
            if (tipoArm == 0 || tipoArm == 1)
            {
                // predist 0 o 1
                MV = (int)(DiamPali * 100 / ((Diam / 10) + intf));
            }
            else if ((tipoArm == 2))
            {
                MV = (int)(((dadoLx * 100) - 2 * Copr) / ((Diam / 10) + intf));
            }

            // A result of zero bars is flagged as an internal error before the minimum is applied.
            GetNumFerri(Diam, MV, AfTir, ref NF);

            if (NF == 0)
            {
                SetError("Errore interno");
            }

            if (NF < NFminInf)
            {
                NF = NFminInf;
            }

            NFerriBielle = NF;

            if (tipoArm == 0 || tipoArm == 2)
            {
                MoltFerri = "2*";
            }
            else if (tipoArm == 1)
            {
                MoltFerri = "4*";
            }
        }

        /// <summary>
        /// Checks the tie steel and the strut for the pile at IndicePaloTirMax. The steel area is
        /// NFerriBielle circles of radius Diam/20. The strut is the hypotenuse of the tie and that
        /// pile's N, and its concrete area is a square with a side equal to the pile diameter
        /// scaled by 100.
        /// </summary>
        private void VerificaRottura()
        {
            if (IndicePaloTirMax == -1)
            {
                SetError("Errore interno");
            }
            else
                palo = Pali[IndicePaloTirMax - 1];

            // Example: Diam = 16 and 5 bars give π * 0.8² * 5 ≈ 10.05 for the area.
            AfTir = Math.Pow((Diam / 10) / 2, 2) * Math.PI * NFerriBielle;

            sigmaf = Tirante * 1000 / AfTir;

            Puntone = Math.Sqrt(Math.Pow(Tirante, 2) + Math.Pow(palo.N, 2));

            Ac = DiamPali * 100 * (DiamPali * 100);

            sigmac = Puntone * 1000 / Ac;
        }

        /// <summary>
        /// Computes punching shear stresses on a control surface 0.9*dadoH deep (scaled by 100).
        /// For the pier load N the perimeter is the pier outline 2(Lx + Ly), and for a pile it is
        /// the pile circumference π*D.
        /// </summary>
        private void VerificaPunzonamento()
        {
            NPunzPl = N;
            // Example: N = 1000, dadoH = 1 and pilLx = pilLy = 0.5 give 1000000 / (0.9 * 100 *
            // 400) ≈ 27.8.
            tauPunzPl = NPunzPl * 1000 / (0.9 * dadoH * 100 * (2 * pilLx * 100 + 2 * pilLy * 100));

            if (IndicePaloNMax == -1)
            {
                SetError("Errore interno");
            }
            else
                palo = Pali[IndicePaloTirMax - 1];

            // The pile load used is the N of the pile picked just above through IndicePaloTirMax.
            NPunzP = palo.N;
            tauPunzP = NPunzP * 1000 / (0.9 * dadoH * 100 * (2 * Math.PI * DiamPali * 100 / 2));
        }
    }
}
