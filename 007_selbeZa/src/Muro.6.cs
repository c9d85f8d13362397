/*
 * Computes a safety factor against sliding along one trial circle, for the profile held in
 * Vertici, and stores it in eta[index]. The radius is set so that the circle reaches the farther
 * of two anchor points. Those points come from Vertici, or from the pile rows when bPali is set.
 * The circle is approximated by 100 chords. Their crossings with the ground line beyond Vertici[4]
 * and with the horizontal through Vertici[1] fix the end points hm and hv. The mass between these
 * points is cut into 25 slices of equal width, and each slice is appended to Strisce with its
 * area, weight, base angle and strength values. Loads from Carichi and seismic coefficients are
 * then applied, and the resisting and driving sums are combined in one pass (MetodoStab 0) or by
 * repeated passes (MetodoStab 1). The method writes many instance fields (R, hmx, hvx, xcurva,
 * Strisce, SumNum, SumDen) that other members may read.
 */
using System;

namespace selbeZa
{
    public partial class Muro
    {
        /// <summary>
        /// The index picks both the centre (xc[index], yc[index]) and the output slot eta[index].
        /// Preconditions: xcerchio must hold at least 101 entries and xcurva at least 26, and
        /// Strati[0] and StratoFond must exist. Strisce must start empty, because slices are only
        /// appended here and the later loops read them back from position 0 and up to
        /// Strisce.Count.
        /// </summary>
        private void CalcolaCerchio(int index)
        {
            // Number of chords used to approximate the circle; it also fixes the angle step
            // phi_const.
            int n;
            double xp1 = 0.0;
            double yp1 = 0.0;
            double xp2 = 0.0;
            double yp2 = 0.0;
            double dx, dy, dx_lin1;
            double xc_const, yc_const, phi_const, theta;
            double xs1 = 0.0;
            double ys1 = 0.0;
            double xs2 = 0.0;
            double ys2 = 0.0;
            double xi1 = 0.0;
            double yi1 = 0.0;
            double xi2 = 0.0;
            double yi2 = 0.0;
            double A = 0.0;
            double A1 = 0.0;
            double A2 = 0.0;
            double A3 = 0.0;
            double A4 = 0.0;
            double A5 = 0.0;
            double A6 = 0.0;
            double A7 = 0.0;
            double A8 = 0.0;
            // These line objects are reused as scratch lines all through the method; each set call
            // replaces the previous geometry, so a line's meaning depends on the last set before
            // its use.
            retta primansera = new retta(true);
            retta retta1 = new retta(true);
            retta linpend = new retta(true);
            retta linteren = new retta(true);
            retta linVert = new retta(true);
            // Holds the result of each interseca2 call. A null result means no crossing, and the
            // code then keeps the coordinates from an earlier crossing.
            point3D p_start;
            double D1, D2; 
            double x_start, y_start; 
            double x_fin, y_fin;

            // The expression is true when bPali is false. Without piles, the anchors come from the
            // profile points. With piles, both anchors lie LPali below Vertici[0], at the outer
            // edges of the pile rows.
            if (!bPali== true) 
            { 
                // FPosSper equal to 0 anchors the circle at Vertici[7] and Vertici[0]. Any other
                // value uses a point Lfond to the right of Vertici[0] and FHsper below it.
                if (this.FPosSper == 0)
                { 
                    x_start = Vertici[7, 0];
                    y_start = Vertici[7, 1];
                    x_fin = Vertici[0, 0];
                    y_fin = Vertici[0, 1];
                }
                else 
                { 
                   x_start = Vertici[0, 0] + Lfond; 
                    y_start = Vertici[0, 1] - FHsper; 
                    x_fin = Vertici[0, 0];
                    y_fin = Vertici[0, 1];
                } 
            } 
            else 
            { 
                // deltaXmPali is the part of Lfond left over beyond the last pile row. Example:
                // Lfond 3, deltaXPali 0.5, nFilePali 2, iPaliX 1.2, DiamPali 0.4 give 3 - (0.5 +
                // 1.2 + 0.4) = 0.9. The start then lies 2.1 right of Vertici[0] and the end lies
                // 0.5 right of it.
                deltaXmPali = Lfond - (deltaXPali + (nFilePali - 1) * iPaliX + DiamPali);
                x_start = Vertici[0, 0] + Lfond - deltaXmPali;
                y_start = Vertici[0, 1] - LPali;
                x_fin = Vertici[0, 0] + deltaXPali;
                y_fin = Vertici[0, 1] - LPali;
            } 

            // The centre for this trial is read once and reused for the radius, the circle points
            // and every chord.
            xc_const = xc[index];
            yc_const = yc[index];
            // D1 and D2 are the plain Euclidean distances from the centre to the two anchors.
            // Example: centre (0,10) and start (3,6) give D1 = 5; end (0,6) gives D2 = 4.
            D1 = System.Math.Sqrt(Math.Pow((System.Math.Abs(xc_const - x_start)), 2) + 
            Math.Pow((System.Math.Abs(yc_const - y_start)), 2));
             
            D2 = System.Math.Sqrt(Math.Pow((System.Math.Abs(xc_const - x_fin)), 2) + 
            Math.Pow((System.Math.Abs(yc_const - y_fin)), 2));
             
            // The larger distance becomes R, so the circle passes through the farther anchor and
            // encloses the nearer one. On a tie the start point wins. x2estr and y2estr keep the
            // point that was chosen.
            if (D1 >= D2)
            {
                R = D1;
                x2estr = x_start;
                y2estr = y_start;
            }
            else 
            {
                R = D2;
                x2estr = x_fin;
                y2estr = y_fin;
            } 

            //////////
            n = 100;
            // Numero di intervalli in cui divido il cerchio 
            phi_const = 360.0 / n;
            //////////////// Calcolo il cerchio
            int i;
            // The loop fills 101 points with a step of 3.6 degrees. i = 1 gives 0 degrees, i = 51
            // gives 180 degrees and i = 101 gives 360 degrees. The last point therefore repeats
            // the first, which closes the polygon for the 100 chords below.
            for (i = 1; i <= n + 1; ++i)
            {
                theta = (double)(i - 1) * phi_const;
                dx = xc_const + R * Math.Cos(theta * Math.PI / 180.0);
                dy = yc_const + R * Math.Sin(theta * Math.PI / 180.0);
                xcerchio[(i - 1)] = dx;
                ycerchio[(i - 1)] = dy;
            }

            // The ground line starts at Vertici[4] and rises eps_terreno degrees per unit of x.
            // The 100-unit second point only sets its direction; with 10 degrees the second point
            // is about 17.6 higher.
            linteren.set(Vertici[4, 0], Vertici[4, 1], Vertici[4, 0] + 100, Vertici[4, 1] + 100 * (Math.Tan(eps_terreno * Math.PI / 180.0)), true);
            // A horizontal line through Vertici[1], extending to the left; its crossing with the
            // circle gives the lower end point hv.
            linVert.set(Vertici[1, 0], Vertici[1, 1], Vertici[1, 0] - 100, Vertici[1, 1], true);
            i = 0;
            // Every chord is tested against both lines, and a later chord that crosses overwrites
            // an earlier one. If no chord crosses a line, hmx/hmy or hvx/hvy keep the values they
            // held before this call.
            for (i = 1; i <= 100; ++i)
            {
                primansera.set(xcerchio[i - 1], ycerchio[i - 1], xcerchio[i], ycerchio[i], true);
                p_start = primansera.interseca2(linteren);
                if (!Object.Equals(p_start, null))
                {
                    hmx = p_start.x;
                    hmy = p_start.y;
                }

                p_start = primansera.interseca2(linVert);
                if (!Object.Equals(p_start, null))
                {
                    hvx = p_start.x;
                    hvy = p_start.y;
                }
            }



            ////////////////// Calcolo il numero di strisce 
             dx_lin1 = (hmx - hvx) / 25;
            // dx_lin1 is one twenty-fifth of hmx - hvx, so it is the slice width; hmx 12 and hvx 2
            // give 0.4. These two ends act as fallbacks if no chord meets the verticals below.
            xcurva[0] = hmx;
            ycurva[0] = hmy;
            xcurva[25] = hvx;
            ycurva[25] = hvy;
            int j;
            // Vertical j lies at hmx - j*dx_lin1, and its crossing with the circle goes into
            // xcurva[j-1]. With the numbers above, j = 1 is at 11.6 and fills xcurva[0], j = 25 is
            // at 2.0 (hvx) and fills xcurva[24], and j = 26 is at 1.6 and fills xcurva[25].
            for (j = 1; j <= 26; ++j)
            {
                retta1.set(hmx - (float)j * dx_lin1, hmy, hmx - (float)j * dx_lin1, hmy - 100, true);
                // The chords are scanned in order of angle, and the last one that meets the
                // vertical decides which of the circle's crossings is stored.
                for (i = 1; i <= 100; ++i)
                {
                    primansera.set(xcerchio[i - 1], ycerchio[i - 1], xcerchio[i], ycerchio[i], true);
                    p_start = primansera.interseca2(retta1);
                    if (!Object.Equals(p_start, null))
                    {
                        xcurva[j - 1] = p_start.x;
                        ycurva[j - 1] = p_start.y;
                    }
                }
            }
            /////////////////
            int x;
            // Each slice has four corners. s1 is the top right and i1 the bottom right on the
            // circle; i2 is the top left and s2 the bottom left on the circle. Example with hmx 12
            // and dx_lin1 0.4: slice 3 runs from 11.2 down to 10.8, and takes i1 from xcurva[1]
            // and s2 from xcurva[2].
            for (x = 1; x <= 25; ++x)
            {
                // The first slice is a triangle: s1 and i1 both sit on the exit point hm, so its
                // right side has zero height.
                if (x == 1) //////////////////////Striscia 1
                {

                    xs1 = hmx;
                    ys1 = hmy;
                    xi1 = hmx;
                    yi1 = hmy;

                    xi2 = hmx - dx_lin1;
                    // The top-left corner follows the ground line down from hm. Example: dx_lin1
                    // 0.4 and eps_terreno 10 degrees put yi2 about 0.0705 below hmy.
                    yi2 = hmy - dx_lin1 * (Math.Tan(eps_terreno * Math.PI / 180.0));
                    xs2 = xcurva[x - 1];
                    ys2 = ycurva[x - 1];
                }
                else if (x == 25) //////////////////////Striscia 25
                {
                    // The last slice is also a triangle: i2 and s2 both sit on hv, and the
                    // top-right corner is one width to the right at height hvy.
                    xs1 = hvx + dx_lin1; 
                    ys1 = hvy;
                    xi1 = xcurva[x - 2];
                    yi1 = ycurva[x - 2];
                    xi2 = hvx;
                    yi2 = hvy;
                    xs2 = hvx;
                    ys2 = hvy;
                }
                else
                {
                    // The height of the top-right corner follows the profile piece by piece. It is
                    // flat at Vertici[4,1] between Vertici[3] and Vertici[4], rises beyond
                    // Vertici[4], follows the face Vertici[2]-Vertici[3] or Vertici[1]-Vertici[2],
                    // and is hvy at or left of Vertici[1].
                    xs1 = hmx - (float)(x - 1) * dx_lin1;

                    if (xs1 >= Vertici[3, 0] & xs1 <= Vertici[4, 0])
                    {
                        ys1 = Vertici[4, 1]; 
                    }
                    else if (xs1 > Vertici[4, 0])
                    {
                        // Past Vertici[4] the height climbs by tan(eps_terreno) per unit of x,
                        // matching the ground line used to find hm.
                        ys1 = Vertici[4, 1] + (xs1 - Vertici[4, 0]) * Math.Tan(eps_terreno * Math.PI / 180.0);
                    }
                    else if (xs1 < Vertici[3, 0] & xs1 >= Vertici[2, 0]) // Se la x dello spigolo superiore del pendio
                                                                              // si trova sulla verticale del secondo punto del pendio
                    {
                        // A vertical through xs1 crosses the face from Vertici[2] to Vertici[3],
                        // and that crossing height becomes ys1. If no crossing is returned, ys1
                        // takes the yp1 left by an earlier crossing.
                        linpend.set(Vertici[2, 0], Vertici[2, 1], Vertici[3, 0], Vertici[3, 1], true);
                        linteren.set(xs1, 0, xs1, 100, true);
                        p_start = linpend.interseca2(linteren);
                        if (!Object.Equals(p_start, null))
                        {
                            xp1 = p_start.x;
                            yp1 = p_start.y;
                        }
                        ys1 = yp1;
                    }
                    else if (xs1 < Vertici[2, 0] & xs1 > Vertici[1, 0])
                    {
                        // The same vertical cut is made on the lower face from Vertici[2] to
                        // Vertici[1].
                        linpend.set(Vertici[2, 0], Vertici[2, 1], Vertici[1, 0], Vertici[1, 1], true);
                        linteren.set(xs1, 0, xs1, 100, true);
                        p_start = linpend.interseca2(linteren);
                        if (!Object.Equals(p_start, null))
                        {
                            xp1 = p_start.x;
                            yp1 = p_start.y;
                        }
                        ys1 = yp1;
                    }
                    else if (xs1 <= Vertici[1, 0]) ys1 = hvy; 

                    // The bottom right reuses the circle point of the previous vertical, so
                    // neighbouring slices share their base end points exactly.
                    xi1 = xcurva[x - 2];
                    yi1 = ycurva[x - 2];
                    // The top-left corner lies one full width further left, and its height is
                    // found with the same profile rules as xs1.
                    xi2 = hmx - x * dx_lin1;
                    if (xi2 > Vertici[3, 0] & xi2 <= Vertici[4, 0])
                    {
                        yi2 = Vertici[4, 1];
                    }
                    else if (xi2 > Vertici[4, 0])
                    {
                        yi2 = Vertici[4, 1] + (xi2 - Vertici[4, 0]) * Math.Tan(eps_terreno * Math.PI / 180.0);
                    }
                    else if (xi2 < Vertici[3, 0] & xi2 >= Vertici[2, 0]) // se il punto di intersezione della cerchio con la 
                                                                                        // striscia si trova sulla verticale del secondo punto del pendio
                    {
                        linpend.set(Vertici[3, 0], Vertici[3, 1], Vertici[2, 0], Vertici[2, 1], true);
                        linteren.set(xi2, 0, xi2, 100, true);
                        p_start = linpend.interseca2(linteren);
                        if (!Object.Equals(p_start, null))
                        {
                            xp1 = p_start.x;
                            yp1 = p_start.y;
                        }
                        yi2 = yp1;
                    }
                    else if (xi2 < Vertici[2, 0] & xi2 > Vertici[1, 0])
                    {
                        linpend.set(Vertici[2, 0], Vertici[2, 1], Vertici[1, 0], Vertici[1, 1], true);
                        linteren.set(xi2, 0, xi2, 100, true);
                        p_start = linpend.interseca2(linteren);
                        if (!Object.Equals(p_start, null))
                        {
                            xp1 = p_start.x;
                            yp1 = p_start.y;
                        }
                        yi2 = yp1;
                    }
                    else if (xi2 <= Vertici[1, 0]) yi2 = hvy;
                    // The bottom left is this slice's own vertical crossing with the circle.
                    xs2 = xcurva[x - 1];
                    ys2 = ycurva[x - 1];
                }

                // The corners are passed in the order s1, i1, i2, s2. Strisce then keeps the
                // slices in order from hm toward hv.
                Striscia striscia = new Striscia(xs1, ys1, xi1, yi1, xi2, yi2, xs2, ys2);
                Strisce.Add(striscia);

                // Quote minima e massima della base della striscia
                double y2 = 0.0;
                double x2 = 0.0;
                double yend = 0.0;
                // y2 and x2 take the lower end of the base and yend the higher end. When yi1
                // equals ys2 neither branch runs, and all three stay 0.0.
                if (yi1 > ys2)
                {
                    yend = yi1;
                    y2 = ys2;
                    x2 = xs2;
                }
                else if (ys2 > yi1)
                {
                    yend = ys2;
                    y2 = yi1;
                    x2 = xi1;
                }

                //-------------------------- CALCOLO DEL PESO DELLA STRISCIA
                if (x == 1)
                {
                    // A triangle: half of width times left height. With FlagFalda set, soil under
                    // Qfalda is weighed with gammaR() - 1.0, which takes the water's unit weight
                    // as 1.0; soil above it uses the full gammaR().
                    A = Math.Abs(xs1 - xi2) * Math.Abs(yi2 - ys2) / 2.0;
                    striscia.A = A;
                    strato = Strati[0];
                    if (FlagFalda && ys2 < Qfalda && ys1 <= Qfalda)
                    {
                        striscia.Wo = striscia.A * (strato._gammaR() - 1.0);
                    }
                    else if (FlagFalda && ys2 < Qfalda && ys1 > Qfalda)
                    {
                        // The water level cuts the slice. xp1 is where the edge from s1 to s2
                        // meets Qfalda. A2 is the small triangle below the water, weighed with the
                        // buoyant value, and A1 is the part above it, weighed dry.
                        linpend.set(xs1, ys1, xs2, ys2, true);
                        linteren.set(0.0, Qfalda, 100.0, Qfalda, true);
                        p_start = linpend.interseca2(linteren);
                        if (!Object.Equals(p_start, null))
                        {
                            xp1 = p_start.x;
                            yp1 = p_start.y;
                        }
                        A1 = (Math.Abs(xs1 - xs2) + Math.Abs(xs2 - xp1)) / 2.0 * Math.Abs(yi2 - Qfalda);
                        A2 = Math.Abs(xs2 - xp1) * Math.Abs(Qfalda - ys2) / 2.0;
                        striscia.Wo = A1 * strato._gammaR() + A2 * (strato._gammaR() - 1.0);
                    }
                    else
                    {
                        striscia.Wo = striscia.A * strato._gammaR();
                    }
                }
                else if (x == 25)
                {
                    // The last slice is a triangle too, with height ys1 - yi1 at its right side;
                    // it lies entirely in StratoFond.
                    A = Math.Abs(xs1 - xi2) * Math.Abs(ys1 - yi1) / 2.0;
                    striscia.A = A;
                    if (FlagFalda && yi1 < Qfalda && ys1 <= Qfalda)
                    {
                        striscia.Wo = striscia.A * (StratoFond._gammaR() - 1.0);
                    }
                    else if (FlagFalda && yi1 < Qfalda && ys1 > Qfalda)
                    {
                        // Here the edge from i1 to i2 gives the water crossing xp1 that splits the
                        // triangle into a dry part A1 and a submerged part A2.
                        linpend.set(xi1, yi1, xi2, yi2, true);
                        linteren.set(0.0, Qfalda, 100.0, Qfalda, true);
                        p_start = linpend.interseca2(linteren);
                        if (!Object.Equals(p_start, null))
                        {
                            xp1 = p_start.x;
                            yp1 = p_start.y;
                        }
                        A1 = (Math.Abs(xs1 - xi2) + Math.Abs(xs1 - xp1)) / 2.0 * Math.Abs(yi2 - Qfalda);
                        A2 = Math.Abs(xi1 - xp1) * Math.Abs(Qfalda - yi1) / 2.0;
                        striscia.Wo = A1 * StratoFond._gammaR() + A2 * (StratoFond._gammaR() - 1.0);
                    }
                    else
                    {
                        striscia.Wo = striscia.A * StratoFond._gammaR();
                    }
                }
                else if (xs2 >= Vertici[3, 0] && y2 >= Vertici[7, 1])
                {
                    // Striscia tutta nel primo strato
                    A = (Math.Abs(ys1 - yi1) + Math.Abs(yi2 - ys2)) * Math.Abs(xi2 - xs1) / 2.0;
                    // A trapezoid: the right and left heights are averaged and multiplied by the
                    // width. Example: heights 2 and 3 with width 0.4 give 1.0. This branch applies
                    // when the whole base is at or above the level Vertici[7,1] and the bottom
                    // left is right of Vertici[3,0].
                    striscia.A = A;
                    strato = Strati[0];
                    if (FlagFalda && y2 < Qfalda && ys1 <= Qfalda)
                    {
                        striscia.Wo = striscia.A * (strato._gammaR() - 1.0);
                    }
                    else if (FlagFalda && y2 < Qfalda && yend < Qfalda && ys1 >= Qfalda)
                    {
                        // The water lies above the base but below the ground. A1 is the band
                        // between the top and Qfalda, weighed dry, and A2 is the band between
                        // Qfalda and the base, weighed buoyant.
                        A1 = (Math.Abs(ys1 - Qfalda) + Math.Abs(yi2 - Qfalda)) / 2.0 * Math.Abs(xs1 - xi2);
                        A2 = (Math.Abs(Qfalda - yi1) + Math.Abs(Qfalda - ys2)) / 2.0 * Math.Abs(xs1 - xi2);
                        striscia.Wo = A1 * strato._gammaR() + A2 * (strato._gammaR() - 1.0);
                    }
                    else if (FlagFalda && y2 < Qfalda && yend >= Qfalda && ys1 >= Qfalda)
                    {
                        A = (Math.Abs(ys1 - yi1) + Math.Abs(yi2 - ys2)) * Math.Abs(xi2 - xs1) / 2.0;
                        // The water level cuts the sloping base. xp1 is where the base meets
                        // Qfalda, and A1 is the triangle under the water next to the lower base
                        // end (x2, y2). The rest, A - A1, stays dry.
                        linpend.set(xi1, yi1, xs2, ys2, true);
                        linteren.set(0.0, Qfalda, 100.0, Qfalda, true);
                        p_start = linpend.interseca2(linteren);
                        if (!Object.Equals(p_start, null))
                        {
                            xp1 = p_start.x;
                            yp1 = p_start.y;
                        }
                        A1 = Math.Abs(y2 - Qfalda) * Math.Abs(x2 - xp1) / 2.0;
                        striscia.Wo = (A - A1) * strato._gammaR() + A1 * (strato._gammaR() - 1.0);
                    }
                    else
                    {
                        striscia.Wo = striscia.A * strato._gammaR();
                    }
                }
                else if (xs2 >= Vertici[3, 0] && y2 < Vertici[7, 1] && yend >= Vertici[7, 1])
                {
                    // La base della striscia attraversa il livello fondale
                    A = (Math.Abs(ys1 - yi1) + Math.Abs(yi2 - ys2)) * Math.Abs(xi2 - xs1) / 2.0;
                    // The base crosses the level Vertici[7,1]. xp2 is where the base meets it, and
                    // A1 is the triangle below that level next to the lower base end. A1 is
                    // weighed with StratoFond and A - A1 with Strati[0].
                    linpend.set(xi1, yi1, xs2, ys2, true);
                    linteren.set(Vertici[7, 0], Vertici[7, 1], Vertici[7, 0] + 100, Vertici[7, 1], true);
                    p_start = linpend.interseca2(linteren);
                    if (!Object.Equals(p_start, null))
                    {
                        xp2 = p_start.x;
                        yp2 = p_start.y;
                    }
                    A1 = Math.Abs(y2 - Vertici[7, 1]) * Math.Abs(x2 - xp2) / 2.0;
                    striscia.A = A;
                    strato = Strati[0];
                    if (FlagFalda && y2 < Qfalda && ys1 <= Qfalda)
                    {
                        striscia.Wo = (strato._gammaR() - 1.0) * (A - A1) + (StratoFond._gammaR() - 1.0) * A1;
                    }
                    else if (FlagFalda && y2 < Qfalda && ys1 >= Qfalda)
                    {
                        // Three positions of Qfalda pick how A is split: above the whole base,
                        // between yp2 and yend, or below yp2. yp2 is the height where the base
                        // crosses the level.
                        if (Qfalda > yend)
                        {
                            A2 = (Math.Abs(ys1 - Qfalda) + Math.Abs(yi2 - Qfalda)) / 2.0 * (xs1 - xi2);
                            striscia.Wo = strato._gammaR() * A2 + (strato._gammaR() - 1.0) * (A - A1 - A2) + (StratoFond._gammaR() - 1.0) * A1;
                        }
                        else if (Qfalda < yend && Qfalda > yp2)
                        {
                            linteren.set(0.0, Qfalda, 100.0, Qfalda, true);
                            p_start = linpend.interseca2(linteren);
                            if (!Object.Equals(p_start, null))
                            {
                                xp1 = p_start.x;
                                yp1 = p_start.y;
                            }
                            A2 = (Math.Abs(x2 - xp1) + Math.Abs(x2 - xp2)) / 2.0 * (Qfalda - yp2);
                            striscia.Wo = strato._gammaR() * A2 + (strato._gammaR() - 1.0) * (A - A1 - A2) + (StratoFond._gammaR() - 1.0) * A1;
                        }
                        else if (Qfalda < yp2)
                        {
                            linteren.set(0.0, Qfalda, 100.0, Qfalda, true);
                            p_start = linpend.interseca2(linteren);
                            if (!Object.Equals(p_start, null))
                            {
                                xp1 = p_start.x;
                                yp1 = p_start.y;
                            }
                            A2 = (Math.Abs(x2 - xp1) + Math.Abs(x2 - xp2)) / 2.0 * (yp2 - Qfalda);
                            striscia.Wo = strato._gammaR() * A2 + strato._gammaR() * (A - A1) + StratoFond._gammaR() * A2 + (StratoFond._gammaR() - 1.0) * (A1 - A2);
                        }
                    }
                    else
                    {
                        // No water applies: the triangle A1 under the level uses StratoFond, and
                        // the remainder uses Strati[0].
                        striscia.Wo = strato._gammaR() * (A - A1) + StratoFond._gammaR() * A1;
                    }
                }
                else if (xs2 >= Vertici[3, 0] && yend < Vertici[7, 1])
                {
                    // La base della striscia giace tutta sotto il livello fondale
                    A1 = (Math.Abs(ys1 - Vertici[7, 1]) + Math.Abs(yi2 - Vertici[7, 1])) / 2.0 * Math.Abs(xs1 - xi2);
                    // The whole base lies under the level. A1 is the trapezoid from the ground
                    // down to Vertici[7,1] and belongs to Strati[0]. A2 is the trapezoid from that
                    // level down to the base and belongs to StratoFond.
                    A2 = (Math.Abs(yi1 - Vertici[7, 1]) + Math.Abs(ys2 - Vertici[7, 1])) / 2.0 * Math.Abs(xi1 - xs2);
                    striscia.A = A1 + A2;
                    strato = Strati[0];
                    if (FlagFalda && y2 < Qfalda && ys1 <= Qfalda)
                    {
                        striscia.Wo = (strato._gammaR() - 1.0) * A1 + (StratoFond._gammaR() - 1.0) * A2;
                    }
                    else if (FlagFalda && y2 < Qfalda && ys1 > Qfalda)
                    {
                        // A3 is the dry part. It is either a band of Strati[0] above Qfalda, a
                        // rectangle of StratoFond between the level and Qfalda, or the part cut
                        // off where the base meets Qfalda.
                        if (Qfalda > yend && Qfalda >= Vertici[7, 1])
                        {
                            A3 = (Math.Abs(ys1 - Qfalda) + Math.Abs(yi2 - Qfalda)) / 2.0 * (xs1 - xi2);
                            striscia.Wo = strato._gammaR() * A3 + (strato._gammaR() - 1.0) * (A1 - A3) + (StratoFond._gammaR() - 1.0) * A2;
                        }
                        else if (Qfalda > yend && Qfalda < Vertici[7, 1])
                        {
                            A3 = Math.Abs(Vertici[7, 1] - Qfalda) * (xs1 - xi2);
                            striscia.Wo = strato._gammaR() * A1 + StratoFond._gammaR() * A3 + (StratoFond._gammaR() - 1.0) * (A2 - A3);
                        }
                        else if (Qfalda < yend)
                        {
                            linpend.set(xi1, yi1, xs2, ys2, true);
                            linteren.set(0.0, Qfalda, 100.0, Qfalda, true);
                            p_start = linpend.interseca2(linteren);
                            if (!Object.Equals(p_start, null))
                            {
                                xp1 = p_start.x;
                                yp1 = p_start.y;
                            }
                            A3 = Math.Abs(x2 - xp1) * (y2 - Qfalda);
                            striscia.Wo = strato._gammaR() * A1 + StratoFond._gammaR() * (A2 - A3) + (StratoFond._gammaR() - 1.0) * A3;
                        }
                    }
                    else
                    {
                        striscia.Wo = strato._gammaR() * A1 + StratoFond._gammaR() * A2;
                    }
                }
                else if (Inclv > 0 && xs2 >= Vertici[2, 0] && xs2 <= Vertici[3, 0] && xi1 > Vertici[3, 0])
                {
                    // The slice's top crosses the corner Vertici[3]. A1 is the trapezoid from the
                    // top down to height yi2, with horizontal widths xs1 - Vertici[3,0] and xs1 -
                    // xi2. A2 is the rectangle from yi2 down to the level, and both belong to
                    // Strati[0]. A3 lies under the level in StratoFond.
                    A1 = Math.Abs(ys1 - yi2) * (Math.Abs(xs1 - Vertici[3, 0]) + Math.Abs(xs1 - xi2)) / 2.0;
                    A2 = Math.Abs(yi2 - Vertici[7, 1]) * Math.Abs(xs1 - xi2);
                    A3 = (Math.Abs(Vertici[7, 1] - yi1) + Math.Abs(Vertici[7, 1] - ys2)) / 2.0 * Math.Abs(xi1 - xs2);
                    striscia.A = A1 + A2 + A3;
                    strato = Strati[0];
                    if (FlagFalda && y2 < Qfalda && ys1 <= Qfalda)
                    {
                        striscia.Wo = (strato._gammaR() - 1.0) * (A1 + A2) + (StratoFond._gammaR() - 1.0) * A3;
                    }
                    else if (FlagFalda && y2 < Qfalda && ys1 > Qfalda)
                    {
                        if (Qfalda > yend && Qfalda >= Vertici[7, 1])
                        {
                            if (Qfalda > yi2)
                            {
                                // This horizontal at Qfalda meets the face from Vertici[2] to
                                // Vertici[3] at xp1. That bounds A4, the dry part of A1 above the
                                // water.
                                linpend.set(xs1, Qfalda, xs1 - 100, Qfalda, true);
                                linteren.set(Vertici[2, 0], Vertici[2, 1], Vertici[3, 0], Vertici[3, 1], true);
                                p_start = linteren.interseca2(linpend);
                                if (!Object.Equals(p_start, null))
                                {
                                    xp1 = p_start.x;
                                    yp1 = p_start.y;
                                }
                                A4 = Math.Abs(ys1 - Qfalda) * (Math.Abs(xs1 - Vertici[3, 0]) + Math.Abs(xs1 - xp1)) / 2.0;
                                striscia.Wo = strato._gammaR() * A4 + (strato._gammaR() - 1.0) * (A1 + A2 - A4) + (StratoFond._gammaR() - 1.0) * A3;
                            }
                            else
                            {
                                A4 = Math.Abs(yi2 - Qfalda) * Math.Abs(xs1 - xi2);
                                striscia.Wo = strato._gammaR() * (A1 + A4) + (strato._gammaR() - 1.0) * (A2 - A4) + (StratoFond._gammaR() - 1.0) * A3;
                            }
                        }
                        if (Qfalda > yend && Qfalda < Vertici[7, 1])
                        {
                            A4 = Math.Abs(Vertici[7, 1] - Qfalda) * Math.Abs(xs1 - xi2);
                            striscia.Wo = strato._gammaR() * (A1 + A2) + StratoFond._gammaR() * A4 + (StratoFond._gammaR() - 1.0) * (A3 - A4);
                        }
                        else if (Qfalda < yend)
                        {
                            linpend.set(xi1, yi1, xs2, ys2, true);
                            linteren.set(0.0, Qfalda, 100.0, Qfalda, true);
                            p_start = linpend.interseca2(linteren);
                            if (!Object.Equals(p_start, null))
                            {
                                xp1 = p_start.x;
                                yp1 = p_start.y;
                            }
                            A4 = Math.Abs(x2 - xp1) * (y2 - Qfalda) / 2.0;
                            striscia.Wo = strato._gammaR() * (A1 + A2) + StratoFond._gammaR() * (A3 - A4) + (StratoFond._gammaR() - 1.0) * A4;
                        }
                    }
                    else
                    {
                        striscia.Wo = strato._gammaR() * (A1 + A2) + StratoFond._gammaR() * A3;
                    }
                }
                else if (Inclv > 0 && xs2 >= Vertici[2, 0] && xs2 <= Vertici[2, 0] && xi1 >= Vertici[2, 0] && xi1 <= Vertici[2, 0])
                {
                    // Same split as the branch with the whole base under the level: A1 above
                    // Vertici[7,1] in Strati[0] and A2 below it in StratoFond.
                    A1 = (Math.Abs(ys1 - Vertici[7, 1]) + Math.Abs(yi2 - Vertici[7, 1])) / 2.0 * Math.Abs(xs1 - xi2);
                    A2 = (Math.Abs(yi1 - Vertici[7, 1]) + Math.Abs(ys2 - Vertici[7, 1])) / 2.0 * Math.Abs(xi1 - xs2);
                    striscia.A = A1 + A2;
                    strato = Strati[0];
                    if (FlagFalda && y2 < Qfalda && ys1 <= Qfalda)
                    {
                        striscia.Wo = (strato._gammaR() - 1.0) * A1 + (StratoFond._gammaR() - 1.0) * A2;
                    }
                    else if (FlagFalda && y2 < Qfalda && ys1 > Qfalda)
                    {
                        if (Qfalda > Vertici[7, 1])
                        {
                            A3 = (Math.Abs(ys1 - Qfalda) + Math.Abs(yi2 - Qfalda)) / 2.0 * (xs1 - xi2);
                            striscia.Wo = strato._gammaR() * A3 + (strato._gammaR() - 1.0) * (A1 - A3) + (StratoFond._gammaR() - 1.0) * A2;
                        }
                        else if (Qfalda <= Vertici[7, 1])
                        {
                            if (Qfalda > yend)
                            {
                                A3 = Math.Abs(Vertici[7, 1] - Qfalda) * (xs1 - xi2);
                                striscia.Wo = strato._gammaR() * A1 + StratoFond._gammaR() * A3 + (StratoFond._gammaR() - 1.0) * (A2 - A3);
                            }
                            else if (Qfalda < yend)
                            {
                                linpend.set(xi1, yi1, xs2, ys2, true);
                                linteren.set(0.0, Qfalda, 100.0, Qfalda, true);
                                p_start = linpend.interseca2(linteren);
                                if (!Object.Equals(p_start, null))
                                {
                                    xp1 = p_start.x;
                                    yp1 = p_start.y;
                                }
                                A3 = Math.Abs(x2 - xp1) * (y2 - Qfalda);
                                striscia.Wo = strato._gammaR() * A1 + StratoFond._gammaR() * (A2 - A3) + (StratoFond._gammaR() - 1.0) * A3;
                            }
                        }
                    }
                    else
                    {
                        striscia.Wo = strato._gammaR() * A1 + StratoFond._gammaR() * A2;
                    }
                }
                else if (Inclv > 0 && xs2 < Vertici[2, 0] && xi1 > Vertici[2, 0] && xi1 <= Vertici[3, 0])
                {
                    // The top spans the corner Vertici[2]. A1 is the part between xs1 and
                    // Vertici[2,0] above the level, in Strati[0]. A2 is the part between
                    // Vertici[2,0] and xi2, and A3 lies below the level. A2 and A3 are both
                    // weighed with StratoFond.
                    A1 = (Math.Abs(ys1 - Vertici[7, 1]) + Math.Abs(Vertici[2, 1] - Vertici[7, 1])) / 2.0 * Math.Abs(Vertici[2, 0] - xs1);
                    A2 = (Math.Abs(yi2 - Vertici[7, 1]) + Math.Abs(Vertici[2, 1] - Vertici[7, 1])) / 2.0 * Math.Abs(xi2 - Vertici[2, 0]);
                    A3 = (Math.Abs(ys2 - Vertici[7, 1]) + Math.Abs(yi1 - Vertici[7, 1])) / 2.0 * Math.Abs(xi1 - xs2);
                    striscia.A = A1 + A2 + A3;
                    strato = Strati[0];
                    if (FlagFalda && y2 < Qfalda && ys1 <= Qfalda)
                    {
                        striscia.Wo = (strato._gammaR() - 1.0) * A1 + (StratoFond._gammaR() - 1.0) * (A2 + A3);
                    }
                    else if (FlagFalda && y2 < Qfalda && ys1 > Qfalda)
                    {
                        if (Qfalda > Vertici[7, 1])
                        {
                            A4 = (Math.Abs(ys1 - Qfalda) + Math.Abs(yi2 - Qfalda)) / 2.0 * (xs1 - xi2);
                            striscia.Wo = (strato._gammaR() - 1.0) * (A1 - A4) + strato._gammaR() * A4 + (StratoFond._gammaR() - 1.0) * (A2 + A3);
                        }
                        else if (Qfalda <= Vertici[7, 1])
                        {
                            if (Qfalda > yend)
                            {
                                A4 = Math.Abs(Vertici[7, 1] - Qfalda) * (xs1 - xi2);
                                striscia.Wo = strato._gammaR() * A1 + (StratoFond._gammaR() - 1.0) * (A2 + A3 - A4) + StratoFond._gammaR() * A4;
                            }
                            else if (Qfalda < yend)
                            {
                                linpend.set(xi1, yi1, xs2, ys2, true);
                                linteren.set(0.0, Qfalda, 100.0, Qfalda, true);
                                p_start = linpend.interseca2(linteren);
                                if (!Object.Equals(p_start, null))
                                {
                                    xp1 = p_start.x;
                                    yp1 = p_start.y;
                                }
                                A4 = Math.Abs(x2 - xp1) * (y2 - Qfalda);
                                striscia.Wo = strato._gammaR() * A1 + StratoFond._gammaR() * (A2 + A3 - A4) + (StratoFond._gammaR() - 1.0) * A4;
                            }
                        }
                    }
                    else
                    {
                        striscia.Wo = strato._gammaR() * A1 + StratoFond._gammaR() * (A2 + A3);
                    }
                }
                else if (xs2 < Vertici[2, 0] && xi1 > Vertici[3, 0])
                {
                    // The top spans both corners Vertici[2] and Vertici[3]. A1 (the part out to
                    // Vertici[3,0]) and A2 (the triangle under the face) belong to Strati[0]. A3
                    // (the rectangle from Vertici[2,0] to xi2) and A7 (the part below the level)
                    // belong to StratoFond.
                    A1 = (Math.Abs(ys1 - Vertici[7, 1]) + Math.Abs(Vertici[3, 1] - Vertici[7, 1])) / 2.0 * Math.Abs(Vertici[3, 0] - xs1);
                    A2 = Math.Abs(Vertici[3, 1] - Vertici[7, 1]) * Math.Abs(Vertici[3, 0] - Vertici[2, 0]) / 2.0;
                    A3 = Math.Abs(yi2 - Vertici[7, 1]) * Math.Abs(xi2 - Vertici[2, 0]);
                    A7 = (Math.Abs(Vertici[7, 1] - ys2) + Math.Abs(Vertici[7, 1] - yi1)) / 2.0 * Math.Abs(xs2 - xi1);
                    striscia.A = A1 + A2 + A3 + A7;
                    strato = Strati[0];
                    if (FlagFalda && y2 < Qfalda && ys1 <= Qfalda)
                    {
                        striscia.Wo = (strato._gammaR() - 1.0) * (A1 + A2) + (StratoFond._gammaR() - 1.0) * (A3 + A7);
                    }
                    else if (FlagFalda && y2 < Qfalda && ys1 > Qfalda)
                    {
                        if (Qfalda > Vertici[7, 1])
                        {
                            A4 = (Math.Abs(ys1 - Qfalda) + Math.Abs(Vertici[3, 1] - Qfalda)) / 2.0 * (xs1 - Vertici[3, 0]);
                            linpend.set(Vertici[2, 0], Vertici[2, 1], Vertici[3, 0], Vertici[3, 1], true);
                            linteren.set(Vertici[3, 0], Vertici[2, 1], Vertici[3, 0], Qfalda, true);
                            // A5 and A6 are refreshed only when this crossing exists. Otherwise
                            // the values from an earlier slice go into Wo.
                            p_start = linpend.interseca2(linteren);
                            if (!Object.Equals(p_start, null))
                            {
                                xp1 = p_start.x;
                                yp1 = p_start.y;
                                A5 = Math.Abs(Vertici[3, 1] - Qfalda) * (Vertici[3, 0] - xp1) / 2.0;
                                A6 = (Math.Abs(Vertici[2, 1] - Qfalda) + Math.Abs(yi2 - Qfalda)) / 2.0 * (Vertici[2, 0] - xi2);
                            }
                            striscia.Wo = (strato._gammaR() - 1.0) * (A1 + A2 - A4 - A5) + strato._gammaR() * (A4 + A5) + StratoFond._gammaR() * A6 + (StratoFond._gammaR() - 1.0) * (A3 + A7 - A6);
                        }
                        else if (Qfalda <= Vertici[7, 1])
                        {
                            if (Qfalda > yend)
                            {
                                A4 = (Math.Abs(yi2 - Qfalda) + Math.Abs(Vertici[2, 1] - Qfalda)) / 2.0 * (xi2 - Vertici[2, 0]);
                                A8 = Math.Abs(Vertici[2, 1] - Qfalda) * (xi2 - xs2);
                                striscia.Wo = strato._gammaR() * (A1 + A2) + (StratoFond._gammaR() - 1.0) * (A3 + A7 - (A4 + A8)) + StratoFond._gammaR() * (A4 + A8);
                            }
                            else if (Qfalda < yend)
                            {
                                linpend.set(xi1, yi1, xs2, ys2, true);
                                linteren.set(0.0, Qfalda, 100.0, Qfalda, true);
                                p_start = linpend.interseca2(linteren);
                                if (!Object.Equals(p_start, null))
                                {
                                    xp1 = p_start.x;
                                    yp1 = p_start.y;
                                }
                                A4 = Math.Abs(x2 - xp1) * (y2 - Qfalda) / 2.0;
                                striscia.Wo = strato._gammaR() * (A1 + A2) + StratoFond._gammaR() * (A3 - A4) + (StratoFond._gammaR() - 1.0) * A4;
                            }
                        }
                    }
                    else
                    {
                        striscia.Wo = strato._gammaR() * (A1 + A2) + StratoFond._gammaR() * (A3 + A7);
                    }
                }
                else if (xi1 <= Vertici[2, 0])
                {
                    // Striscia tutta nello strato fondale
                    A = (Math.Abs(ys1 - yi1) + Math.Abs(yi2 - ys2)) * Math.Abs(xi2 - xs1) / 2.0;
                    // The base lies left of Vertici[2,0], so the whole trapezoid is weighed with
                    // StratoFond, split at Qfalda when water applies.
                    striscia.A = A;
                    if (FlagFalda && y2 < Qfalda && ys1 <= Qfalda)
                    {
                        striscia.Wo = striscia.A * (StratoFond._gammaR() - 1.0);
                    }
                    else if (FlagFalda && yi1 < Qfalda && ys1 > Qfalda)
                    {
                        A1 = (Math.Abs(ys1 - Qfalda) + Math.Abs(yi2 - Qfalda)) / 2.0 * Math.Abs(xs1 - xi2);
                        A2 = (Math.Abs(Qfalda - yi1) + Math.Abs(Qfalda - ys2)) / 2.0 * Math.Abs(xs1 - xi2);
                        striscia.Wo = A1 * StratoFond._gammaR() + A2 * (StratoFond._gammaR() - 1.0);
                    }
                    else
                    {
                        striscia.Wo = striscia.A * StratoFond._gammaR();
                    }
                }

                // alpha is the base angle in degrees from atan2 of the base's rise over its run. A
                // run of 0.0001 or less gives alpha 0 and avoids a vertical base. For the first
                // slice s1 equals i1, so the edge from s1 to s2 is the base.
                if (x == 1)
                {
                    if (Math.Abs(xs1 - xs2) > 0.0001)
                    {
                        striscia.alpha = Math.Atan2(ys1 - ys2, xs1 - xs2) * 180.0 / Math.PI;
                    }
                    else
                    {
                        striscia.alpha = 0;
                    }
                }
                else if (x == 25)
                {
                    if (Math.Abs(xi1 - xs2) > 0.0001)
                    {
                        striscia.alpha = Math.Atan2(yi1 - ys2, xi1 - xs2) * 180.0 / Math.PI;
                    }
                    else
                    {
                        striscia.alpha = 0;
                    }
                }
                else if (Math.Abs(xi1 - xs2) > 0.0001)
                {
                    // Example: a rise of 0.4 over a run of 0.4 gives 45 degrees. A base that rises
                    // toward hm gives a positive alpha, which the sums below use as a driving
                    // component.
                    striscia.alpha = Math.Atan2(yi1 - ys2, xi1 - xs2) * 180.0 / Math.PI;
                }
                else
                {
                    striscia.alpha = 0;
                }
                /////
                //PROCESSA I DATI DEI PARAMETRI GEOTECNICI DEI VARI STRATI
                //PER LE VARIE STRISCE 

                // CASO 1 SCIVOLAMENTO TUTTO NEL PRIMO STRATO
                if (xs2 > Vertici[7, 0] & yend >= Vertici[7, 1] & 
                                        y2 >= Vertici[7, 1])
                {
                    // This applies when the whole base is at or above the level and right of
                    // Vertici[7,0]. The slice then takes c and phi from Strati[0]; the other cases
                    // use StratoFond or a blend.
                    strato = Strati[0];
                    striscia.c = strato._cR();
                    striscia.phi = strato._fiR();// CASO 2 SCIVOLAMENTO TUTTO NELLO STRATO FONDALE
                }
                else if (xi1 <= Vertici[7, 0] | (xs2 > Vertici[7, 0] & yend < Vertici[7, 1] & 
                        y2 < Vertici[7, 1]))
                {
                    striscia.c = StratoFond._cR();
                    striscia.phi = StratoFond._fiR();// CASO 3 SCIVOLAMENTO AVVIENE IN ENTRAMBI GLI STRATI
                }
                /////////////////////////////////
                else
                {
                    // The base crosses the level. xp1 is that crossing, and c and phi are averaged
                    // with weights equal to the base length on each side.
                    linpend.set(xi1, yi1, xs2, ys2, true);
                    linteren.set(Vertici[7, 0], Vertici[7, 1], Vertici[7, 0] + 100, Vertici[7, 1], true);
                    p_start = linpend.interseca2(linteren);
                    if (!Equals(p_start, null))
                    {
                        xp1 = p_start.x;
                        yp1 = p_start.y;
                    }
                    // Larco1 and Larco2 are horizontal projections, so both sides use the same
                    // 1/cos alpha and the ratio matches the true lengths along the straight base.
                    double Larco1 = Math.Abs(xi1 - xp1);  //LARCO IN UN TRATTO DI GSOTTO IL PIANO CAMPAGNA
                    double Larco2 = Math.Abs(xp1 - xs2);  //LARCO IN UN TRATTO CHE GIACE SOTTO IL LIVELLO FONDALE
                    strato = Strati[0];
                    // Example: xi1 5.0, xp1 4.7 and xs2 4.6 give weights 0.3 and 0.1. c is then
                    // (0.3 times the Strati[0] value plus 0.1 times the StratoFond value) divided
                    // by 0.4.
                    striscia.c = (strato._cR() * Larco1 + StratoFond._cR() * Larco2) / (Larco1 + Larco2);
                    striscia.phi = (strato._fiR() * Larco1 + StratoFond._fiR() * Larco2) /
                                    (Larco1 + Larco2);
                }////////////

            } ////////// Fine del ciclo che itera su tutte le strisce


            // pendio stays 0 when no slice base spans Vertici[4,0]. The loading loops below then
            // skip every slice.
            int pendio = 0;

            for (x = 1; x <= 25; ++x)// Calcola in quale striscia si trova il piano campagna
            {
                Striscia listriscia = Strisce[x - 1]; 

                // A slice whose points 2 and 4 lie on either side of Vertici[4,0] holds the crest.
                // If several slices qualify, the last one wins.
                if (listriscia.x2 > Vertici[4, 0] & listriscia.x4 < Vertici[4, 0])
                {
                    pendio = x;
                }
            } // Calcola in quale striscia si trova il piano campagna

            // CALCOLA I CARICHI SULLE VARIE STRISCE 
            double lcarico;
            // Wp is assigned rather than added. When several loads reach the same slice, the last
            // load in Carichi sets its Wp.
            foreach (Carico carico in Carichi) 
            {
                // Carichi sul terreno
                if (carico.forma== 0) 
                { 
                x = 1;
                    while (x <= pendio)
                    {
                        Striscia listriscia = Strisce[x - 1];
                        if (x < pendio)
                        {
                            // Slices before pendio carry the pressure q over their full width; q
                            // 10 with width 0.4 gives 4.
                            listriscia.Wp = carico.q * dx_lin1;
                        }
                        else
                        {
                            // The crest slice is loaded only over the part right of Vertici[4,0].
                            // Example: x2 6.3 and Vertici[4,0] 6.0 give a loaded length of 0.3.
                            lcarico = (listriscia.x2 - Vertici[4, 0]);
                            listriscia.Wp = carico.q * lcarico;
                        }
                        ++x;
                    }
                }
                else   // Se è un carico con estensione lunga
                {
                    x = 1;
                    while (x <= pendio)
                    {
                        Striscia listriscia = Strisce[x - 1];
                        // For loads of any other form, q is applied to each slice as a whole force
                        // and is not scaled by the width.
                        listriscia.Wp = carico.q;
                        ++x;
                    } 
                }
 
            } 
            //-----------------------
            int num;
            double a1;
            double W1 = 0.0;
            double S = 0.0;
            double coefKv = 0.0;
            double coefKh = 0.0;
            SumNum = 0.0;
            SumDen = 0.0;
            // Seismic coefficients stay 0 unless one of the branches applies. Branch 0 derives kh
            // from Fs with no vertical part; Fs 9 gives (9 - 2)/100 = 0.07. Branch 1 takes Kh and
            // Kv as given.
            if (NormaSisma == 0 && Fs > 0)
            {
                double kh = (Fs - 2.0) / 100.0;
                coefKv = 0.0;
                coefKh = kh;
            }
            else if (NormaSisma == 1 && Kh> 0)
            {
                coefKh = Kh;
                coefKv = Kv;
            }

            // One pass over all slices. For each slice, Num is the resisting term and Den the
            // driving term, and their totals give the factor.
            if (MetodoStab == 0)
            {
                for (num = 1; num <= Strisce.Count; ++num)
                {
                    Striscia listriscia = Strisce[num - 1];
                    listriscia.W = listriscia.Wp + listriscia.Wo;
                    linpend.set(listriscia.x1, listriscia.y1, listriscia.x3, listriscia.y3, true);
                    // A vertical half a slice width left of point 1. Its crossings with the line
                    // through points 1 and 3 and with the line through points 2 and 4 give W1 and
                    // S.
                    linteren.set(listriscia.x1 - dx_lin1 / 2.0, 0.0, listriscia.x1 - dx_lin1 / 2.0, 100.0, true);
                    W1 = 0.0;
                    S = 0.0;
                    p_start = linpend.interseca2(linteren);
                    if (!Object.Equals(p_start, null))
                    {
                        _ = p_start.x;
                        W1 = p_start.y;
                    }
                    linpend.set(listriscia.x2, listriscia.y2, listriscia.x4, listriscia.y4, true);
                    p_start = linpend.interseca2(linteren);
                    if (!Object.Equals(p_start, null))
                    {
                        _ = p_start.x;
                        S = p_start.y;
                    }
                    // a1 is the vertical gap between those two lines, and it is used as the slice
                    // height in the seismic lever term a1/(2R).
                    a1 = W1 - S;
                    // Num is cohesion over the base length dx_lin1/cos(alpha), plus the normal
                    // weight times tan(phi). Example: c 10, width 0.4, alpha 30, W 20, phi 30 give
                    // 4.62 + 10.0 = 14.62.
                    listriscia.Num = listriscia.c * dx_lin1 / Math.Cos(listriscia.alpha * Math.PI / 180.0) 
                        + listriscia.W * (1.0 + coefKv) * Math.Cos(listriscia.alpha * Math.PI / 180.0) * 
                        Math.Tan(listriscia.phi * Math.PI / 180.0);
                    SumNum = SumNum + listriscia.Num;
                    // Den is the tangential weight plus the horizontal seismic force, scaled by
                    // cos(alpha) - a1/(2R). With kh 0 and the example above it is 20 times sin(30)
                    // = 10.
                    listriscia.Den = listriscia.W * (1.0 + coefKv) * Math.Sin(listriscia.alpha * Math.PI / 180.0) + 
                        listriscia.W * coefKh * 
                        (Math.Cos(listriscia.alpha * Math.PI / 180.0) - 
                        a1 / (2.0 * R));
                    SumDen = SumDen + listriscia.Den;
                }
                // The resisting total is divided by the factor stored under StabPendioMuro before
                // the ratio is taken. With a factor of 1.0 the ratio is unchanged.
                double coefIncert = combMuro.condizioni.get("StabPendioMuro", 1.0);
                SumNum = SumNum / coefIncert; 
                // With the example slice alone this gives 14.62 / 10 = 1.46. A SumDen of zero
                // makes the double division give infinity or NaN rather than throw.
                eta[index] = SumNum / SumDen;
            }
            else if (MetodoStab == 1)
            {
                // setto holds the previous estimate and dipor the new one. The starting pair 1000
                // and 1 makes the first test pass, since |(1000 - 1)/1| is 999.
                double setto = 1000.0; 
                double dipor = 1.0;
                double tanbase;
                // The loop repeats until two estimates differ by 0.0001 or less relative to the
                // newer one. Each pass rebuilds SumNum and SumDen from zero.
                while (Math.Abs((setto - dipor) / dipor) > 0.0001)
                {
                    setto = dipor;
                    SumNum = 0.0;
                    SumDen = 0.0;
                    for (num = 1; num <= Strisce.Count; ++num)
                    {
                        Striscia listriscia = Strisce[num - 1];
                        listriscia.W = listriscia.Wp + listriscia.Wo;
                        linpend.set(listriscia.x1, listriscia.y1, listriscia.x3, listriscia.y3, true);
                        linteren.set(listriscia.x1 - dx_lin1 / 2.0, 0.0, listriscia.x1 - dx_lin1 / 2.0, 100.0, true);
                        p_start = linpend.interseca2(linteren);
                        if (!Object.Equals(p_start, null))
                        {
                            _ = p_start.x;
                            W1 = p_start.y;
                        }
                        linpend.set(listriscia.x2, listriscia.y2, listriscia.x4, listriscia.y4, true);
                        p_start = linpend.interseca2(linteren);
                        if (!Object.Equals(p_start, null))
                        {
                            _ = p_start.x;
                            S = p_start.y;
                        }
                        a1 = W1 - S;
                        // tanbase is cos(alpha) times (1 + tan(phi) tan(alpha) / setto), so it
                        // depends on the previous estimate. Example: phi 30, alpha 30, setto 1.5
                        // give 1.2222 times 0.866 = 1.0585.
                        tanbase = (1.0 + Math.Tan(listriscia.phi * Math.PI / 180.0) * Math.Tan(listriscia.alpha * Math.PI / 180.0) / setto) 
                            * Math.Cos(listriscia.alpha * Math.PI / 180.0);
                        // With c 10, width 0.4, W 20 and kv 0, Num is (4 + 11.547) / 1.0585, about
                        // 14.69. It changes every pass as setto moves.
                        listriscia.Num = (listriscia.c * dx_lin1 + listriscia.W * (1.0 + coefKv) * 
                            Math.Tan(listriscia.phi * Math.PI / 180.0)) / tanbase;
                        SumNum = SumNum + listriscia.Num;
                        listriscia.Den = listriscia.W * (1.0 + coefKv) * Math.Sin(listriscia.alpha * Math.PI / 180.0) + 
                            listriscia.W * coefKh * 
                            (Math.Cos(listriscia.alpha * Math.PI / 180.0) - a1 / (2.0 * R));
                        SumDen = SumDen + listriscia.Den;
                    }
                    // The new estimate is the ratio of the totals, and it becomes setto for the
                    // next pass.
                    dipor = SumNum / SumDen;
                }
                // Only the converged value is stored. For any MetodoStab other than 0 or 1,
                // eta[index] is left unchanged.
                eta[index] = dipor;
            }
        }
    }
}
