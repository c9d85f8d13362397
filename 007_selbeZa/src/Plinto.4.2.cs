/*
 * Computes the design quantities for a cap resting on a group of piles. The cap size comes from a
 * numbered layout scheme. The vertical load and moments are shared among the piles using the group
 * centroid and second moments of the pile positions. Each pile's tie force is then derived from
 * its axial load and its distance to the column, and bars are counted for the largest tie,
 * followed by the steel, strut and punching stresses. State passes through instance fields: palo
 * and ferro are reused as cursors, Pali entries receive N, T and Tir values, and Tirante,
 * NFerriBielle and IndicePaloTirMax flow from CalcolaTiranteMax to AssegnaFerriRottura to
 * VerificaRottura, which CalcolaArmaturaConBielle calls in that order after CalcolaSforziNPali has
 * filled palo.N.
 */
using System;

namespace selbeZa
{
    public partial class Plinto
    {
        #region "VerificaUltimiSpostamentiLaterali"

        /// <summary>
        /// Counts the bent bars needed between sections x1 and x2. The mean shear over the stretch,
        /// less the value To, is spread over the length Dz and resisted by 45° bars at stress
        /// pliSigmafAmm over a lever arm r. It returns 0 when the mean shear does not exceed To.
        /// The fields DT and Dz are overwritten as a side effect, and Dz is positive only when x1
        /// &gt; x2.
        /// </summary>
        private int GetNumSagomatiPerTaglio(int numMensola, double x1, double x2)
        {
            int nf = 0;
            double r, A;

            double alfa = 45 * Math.PI / 180;
            // Lever arm taken as 0.85 of the height at the midpoint of the stretch.
            r = 0.85 * GetH(numMensola, (x1 + x2) / 2d);
            double V1 = GetTaglio(numMensola, x1);
            double V2 = GetTaglio(numMensola, x2);
            // Raises the shear at x2 to at least To, so the average never uses a value below the
            // threshold at that end.
            if (V2 < To) V2 = To;
            DT = ((V1 + V2) / 2d) - To;
            // No excess shear means no bars, so GetNumFerri is never reached with a zero or
            // negative area.
            if (DT <= 0) return 0;
            Dz = x1 - x2;
            // sin 45° + cos 45° is √2 ≈ 1.414. The factors 1000 and 100 convert units before
            // dividing. For example, DT=10, Dz=0.5, r=0.85 and pliSigmafAmm=20000 give A =
            // 10·1000·50 / (85·1.414·20000) ≈ 0.208.
            A = (DT * 1000 * (Dz * 100) / (r * 100 * (Math.Sin(alfa) + Math.Cos(alfa)) * pliSigmafAmm));
            // The bar diameter and a cap of 20 bars are passed, and nf is filled by reference.
            GetNumFerri(this.Diam, 20, A, ref nf);
            return nf;
        }

        /// <summary>
        /// Limit-state version of the bar count: the mean shear is not reduced by To, and at least
        /// half of it is always assigned to the bars. The bar area is turned into a count of Diam
        /// bars, capped at 20, and DT and Dz are again written as fields.
        /// </summary>
        private int GetNumSagomatiPerTaglioSL(int numMensola, double x1, double x2)
        {
            int nf = 0;
            double Af;
            double alfa = 0d;
            double V1, V2, VRcd, VEd, bw, z, k;
            double ftcd = matCls.get("fctd");
            // Lever arm here is 0.9 of the height at the midpoint.
            z = 0.9 * GetH(numMensola, (x1 + x2) / 2d);
            V1 = GetTaglio(numMensola, x1);
            V2 = GetTaglio(numMensola, x2);
            if (V2 < To) V2 = To;

            // The mean shear is scaled by 1000 before being compared with the concrete resistance.
            DT = ((V1 + V2) / 2d) * 1000;
            if (DT <= 0) return 0;
            Dz = x1 - x2;

            k = 1;
            // bw is the height converted by ×100, less the cover Copr.
            bw = GetH(numMensola, (x1 + x2) / 2d) * 100 - Copr;
            VRcd = 0.6 * ftcd * alfa * bw * k;
            // VEd is the larger of DT − VRcd and DT/2. For example, DT=40000 and VRcd=10000 give
            // 30000, which beats 20000, so VEd=30000.
            if (DT - VRcd > DT / 2d) VEd = DT - VRcd; else VEd = DT / 2d;
            double fywd = matFeB.get("fyd");
            // The √2 factor matches 45° bars, and the design steel strength fywd comes from the
            // steel material.
            Af = VEd * (Dz * 100) / (Math.Sqrt(2) * fywd * 0.9 * bw);
            GetNumFerri(this.Diam, 20, Af, ref nf);
            return nf;

        }

        /// <summary>
        /// Intersects two segments. Each one is turned into a line a·x + b·y + c = 0: a sloped line
        /// uses slope a, b=−1 and its intercept as c, and a vertical line uses x − x1 = 0. It
        /// returns true only when the line intersection falls inside the coordinate ranges of both
        /// segments, with endpoints included. Parallel or collinear segments return false.
        /// </summary>
        private bool IntersecaSegmenti(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, ref double x, ref double y)
        {
            double a, b, c;
            if (x1 != x2)
            {
                a = (y2 - y1) / (x2 - x1);
                b = -1;
                c = y1 - a * x1;
            }
            else
            {
                // A vertical segment cannot have a slope, so the line is written as 1·x + 0·y − x1
                // = 0.
                a = 1;
                b = 0;
                c = -x1;
            }

            double a2, b2, c2;
            if (x3 != x4)
            {
                a2 = (y4 - y3) / (x4 - x3);
                b2 = -1;
                c2 = y3 - a2 * x3;
            }
            else
            {
                a2 = 1;
                b2 = 0;
                c2 = -x3;
            }

            // Example: (0,0)-(2,2) gives a=1, b=−1, c=0, and (0,2)-(2,0) gives a2=−1, b2=−1, c2=2.
            // IntersecaRette then returns (1,1), which lies inside both ranges, so the result is
            // true.
            if (IntersecaRette(a, b, c, a2, b2, c2, ref x, ref y))
            {
                // The x and y outputs are already written when a range check rejects the point.
                if (x < Math.Min(x1, x2) || x > Math.Max(x1, x2)) return false;
                if (y < Math.Min(y1, y2) || y > Math.Max(y1, y2)) return false;
                if (x < Math.Min(x3, x4) || x > Math.Max(x3, x4)) return false;
                if (y < Math.Min(y3, y4) || y > Math.Max(y3, y4)) return false;
                return true;
            }
            else
                return false;

        }

        /// <summary>
        /// Solves the two line equations by Cramer's rule. When the determinant is zero the lines
        /// are parallel or coincident, and x and y are left untouched.
        /// </summary>
        private bool IntersecaRette(double a1, double b1, double c1, double a2, double b2, double c2, ref double x, ref double y)
        {
            double D = a1 * b2 - a2 * b1;
            if (D == 0) return false;
            // Continuing the segment example, D = 1·(−1) − (−1)·(−1) = −2, x = (0 − 2)/−2 = 1, and
            // likewise y = 1.
            x = (-c1 * b2 - b1 * (-c2)) / D;
            y = (-c2 * a1 - (-c1) * a2) / D;
            return true;
        }

        /// <summary>
        /// Sets the cap plan size dadoLx × dadoLy from the scheme number, using the pile diameter,
        /// the edge cover RicoprPali and the pile spacing IntPali. A scheme number outside 0–6
        /// leaves the previous dimensions in place.
        /// </summary>
        private void AssegnaGeometriaEPali(int Schema)
        {
            // Empties the pile list and zeroes dadoR and the column position before the scheme is
            // applied.
            this.Pali.Clear();
            dadoR = 0;
            pilPosX = pilPosY = 0;
            // Lx e Ly sono le dimensioni del dado, x e y la posizione 
            // del primo palo sx o bn nella distribuzione. I pali saranno ditribuiti 
            // poi rispetto all'assieme dado-pali impostati qui, che nel foglio 
            // PiantaPali sono rappresentati al centro della pagina.
            string strCoordinate;
            double x, y;
            switch (Schema)
            {
                // Single pile: a square cap with the pile plus cover on both sides.
                case 0:
                    dadoLx = 2 * RicoprPali + DiamPali;
                    dadoLy = dadoLx;
                    x = DiamPali / 2 + RicoprPali;
                    y = DiamPali / 2 + RicoprPali;
                    break;
                case 1:
                    // Two piles along x, so only Lx adds one spacing. With RicoprPali=0.3,
                    // DiamPali=0.6 and IntPali=1.8, this gives Lx=3.0 and Ly=1.2.
                    dadoLx = 2 * RicoprPali + DiamPali + IntPali;
                    dadoLy = 2 * RicoprPali + DiamPali;
                    x = DiamPali / 2 + RicoprPali;
                    y = DiamPali / 2 + RicoprPali;
                    x = dadoLx - (DiamPali / 2d + RicoprPali);
                    y = DiamPali / 2 + RicoprPali;
                    strCoordinate = Convert.ToString(x * 100d) + ";" + Convert.ToString(y * 100);
                    break;
                case 2:
                    // Square with one spacing each way. The coordinate pairs step through the four
                    // corners, each inset DiamPali/2 + RicoprPali from the edges.
                    dadoLx = 2 * RicoprPali + DiamPali + IntPali;
                    dadoLy = dadoLx;
                    x = DiamPali / 2 + RicoprPali;
                    y = DiamPali / 2 + RicoprPali;
                    x = dadoLx - (DiamPali / 2d + RicoprPali);
                    y = DiamPali / 2 + RicoprPali;
                    x = dadoLx - (DiamPali / 2d + RicoprPali);
                    y = dadoLy - (DiamPali / 2 + RicoprPali);
                    x = DiamPali / 2 + RicoprPali;
                    y = dadoLy - (DiamPali / 2 + RicoprPali);
                    break;
                case 3:
                    // Same square as scheme 2, with the coordinate pairs ending at the cap centre.
                    dadoLx = 2 * RicoprPali + DiamPali + IntPali;
                    dadoLy = dadoLx;
                    x = DiamPali / 2 + RicoprPali;
                    y = DiamPali / 2 + RicoprPali;
                    x = dadoLx - (DiamPali / 2d + RicoprPali);
                    y = DiamPali / 2 + RicoprPali;
                    x = dadoLx - (DiamPali / 2d + RicoprPali);
                    y = dadoLy - (DiamPali / 2 + RicoprPali);
                    x = DiamPali / 2 + RicoprPali;
                    y = dadoLy - (DiamPali / 2 + RicoprPali);
                    x = dadoLx / 2;
                    y = dadoLy / 2;
                    break;
                case 4:
                    // Two spacings along x and one along y. The pairs cover three positions on the
                    // bottom row and three on the top row, with the middle ones at Lx/2.
                    dadoLx = 2 * RicoprPali + DiamPali + 2 * IntPali;
                    dadoLy = 2 * RicoprPali + DiamPali + IntPali;
                    x = DiamPali / 2 + RicoprPali;
                    y = DiamPali / 2 + RicoprPali;
                    x = dadoLx / 2;
                    y = DiamPali / 2 + RicoprPali;
                    x = dadoLx - (DiamPali / 2d + RicoprPali);
                    y = DiamPali / 2 + RicoprPali;
                    x = DiamPali / 2 + RicoprPali;
                    y = dadoLy - (DiamPali / 2 + RicoprPali);
                    x = dadoLx / 2;
                    y = dadoLy - (DiamPali / 2 + RicoprPali);
                    x = dadoLx - (DiamPali / 2d + RicoprPali);
                    y = dadoLy - (DiamPali / 2 + RicoprPali);
                    break;
                case 5:
                    // Square with two spacings each way. The pairs run over a 3×3 grid without its
                    // centre.
                    dadoLx = 2 * RicoprPali + DiamPali + 2 * IntPali;
                    dadoLy = dadoLx;
                    x = DiamPali / 2 + RicoprPali;
                    y = DiamPali / 2 + RicoprPali;
                    x = dadoLx / 2;
                    y = DiamPali / 2 + RicoprPali;
                    x = dadoLx - (DiamPali / 2d + RicoprPali);
                    y = DiamPali / 2 + RicoprPali;
                    x = DiamPali / 2 + RicoprPali;
                    y = dadoLy / 2;
                    x = dadoLx - (DiamPali / 2d + RicoprPali);
                    y = dadoLy / 2;
                    x = DiamPali / 2 + RicoprPali;
                    y = dadoLy - (DiamPali / 2 + RicoprPali);
                    x = dadoLx / 2;
                    y = dadoLy - (DiamPali / 2 + RicoprPali);
                    x = dadoLx - (DiamPali / 2d + RicoprPali);
                    y = dadoLy - (DiamPali / 2 + RicoprPali);
                    break;
                case 6:
                    // Same square as scheme 5, with the coordinate pairs also reaching the centre.
                    dadoLx = 2 * RicoprPali + DiamPali + 2 * IntPali;
                    dadoLy = dadoLx;
                    x = DiamPali / 2 + RicoprPali;
                    y = DiamPali / 2 + RicoprPali;
                    x = dadoLx / 2;
                    y = DiamPali / 2 + RicoprPali;
                    x = dadoLx - (DiamPali / 2d + RicoprPali);
                    y = DiamPali / 2 + RicoprPali;
                    x = DiamPali / 2 + RicoprPali;
                    y = dadoLy / 2;
                    x = dadoLx - (DiamPali / 2d + RicoprPali);
                    y = dadoLy / 2;
                    x = DiamPali / 2 + RicoprPali;
                    y = dadoLy - (DiamPali / 2 + RicoprPali);
                    x = dadoLx / 2;
                    y = dadoLy - (DiamPali / 2 + RicoprPali);
                    x = dadoLx - (DiamPali / 2d + RicoprPali);
                    y = dadoLy - (DiamPali / 2 + RicoprPali);
                    x = dadoLx / 2;
                    y = dadoLy / 2;
                    break;
            }
        }

        /// <summary>
        /// Tests whether every pile lies on the line through the first two, within 0.001, and
        /// stores that line as coeffm·x + coeffy·y + coeffnn = 0. It needs at least two piles,
        /// because Pali[1] is read directly. A horizontal line leaves coeffm at 0, and
        /// CalcolaSforziNPali uses this to pick its branch.
        /// </summary>
        private bool IsPaliUnicaDirezione()
        {
            int i;
            double x1, y1, x2, y2, m, p, y;
            double esp = 0.001;

            palo = this.Pali[0];
            x1 = palo.x;
            y1 = palo.y;

            palo = this.Pali[1];
            x2 = palo.x;
            y2 = palo.y;

            double xVert = x2;
            // The first two piles share x, so the line is vertical and the remaining piles are
            // compared by x alone.
            if (Math.Abs(x2 - x1) < esp)
            {
                if (this.Pali.Count > 2)
                {
                    xVert = palo.x; // variabile uzata come appoggio
                    for (i = 3; i <= this.Pali.Count; i++)
                    {
                        palo = this.Pali[i - 1];
                        if (Math.Abs(xVert - palo.x) > esp)
                        {
                            return false;
                        }
                    }
                }
                // With coeffy=0 and coeffm=−1, the stored line reads −x + xVert = 0, that is x =
                // xVert.
                this.coeffy = 0;
                this.coeffm = -1;
                this.coeffnn = xVert;
                return true;
            }
            // The tolerance is checked on the vertical residual of y, not on the perpendicular
            // distance. For example, piles (0,0), (1,1) and (2,2.0005) give m=1 and p=0, a
            // residual of 0.0005, and a result of true.
            m = (y2 - y1) / (x2 - x1);
            p = y1 - m * x1;
            if (this.Pali.Count > 2)
            {
                for (i = 3; i <= this.Pali.Count; i++)
                {
                    palo = this.Pali[i - 1];
                    y = m * palo.x + p;
                    if (Math.Abs(y - palo.y) > esp)
                    {
                        return false;
                    }
                }
            }
            // Stores m·x − y + p = 0.
            this.coeffy = -1;
            this.coeffm = m;
            this.coeffnn = p;
            return true;
        }

        /// <summary>
        /// Gives each pile an axial force N from the total load Qtot and the moments taken about
        /// the pile centroid, then gives each pile an equal share of the horizontal forces.
        /// Collinear piles use a one-dimensional distribution along their line. Other layouts use a
        /// biaxial formula with the product term ccxy. Pmax and IndicePaloNMax (1-based) record the
        /// largest N. IndicePaloNMax stays −1 when no N exceeds 0.
        /// </summary>
        private void CalcolaSforziNPali()
        {
            int i;
            double Dx, Dy, cc;
            double sm = 0, sx = 0, sy = 0;
            double ccx = 0d, ccy = 0d, ccxy = 0d, xn = 0d, yn = 0d;

            // Pmax starts at 0, so only positive forces can become the maximum.
            Pmax = 0;
            IndicePaloNMax = -1;
            Log.add("CalcolaSforziNPali");

            sm = Qtot;

            // Calcolo baricentro dei pali 
            for (i = 1; i <= this.Pali.Count; i++)
            {
                palo = this.Pali[i - 1];
                xn = xn + palo.x;
                yn = yn + palo.y;
            }
            // Centroid as the plain mean of the pile coordinates. An empty list divides by zero
            // here.
            xg = xn / this.Pali.Count;
            yg = yn / this.Pali.Count;

            // hy e hy sono i bracci di Tx e Ty rispetto al baricentro delle teste dei pali
            double hy = Mx + Qtot * ypil + Ty * dadoH;
            // hx and hy are the moments about the origin: the applied moment, plus Qtot times the
            // column offset, plus the horizontal force times the cap depth.
            double hx = My + Qtot * xpil + Tx * dadoH;

            // Calcolo baricentro delle forze
            if (sm != 0)
            {
                // The resultant acts at (xr, yr). Its offset from the centroid times Qtot gives sx
                // and sy, the moments about the centroid.
                yr = hy / sm;
                xr = hx / sm;
                ex = xr - xg;
                ey = yr - yg;
                sx = ex * sm;
                sy = ey * sm;
            }
            else
            {
                yr = 0;
                xr = 0;
                ex = 0;
                ey = 0;
                // Without vertical load, the raw moments are distributed directly.
                sx = hx;
                sy = hy;
            }

            // ccx = ΣDy², ccy = ΣDx² and ccxy = ΣDx·Dy are the second moments of the pile
            // positions about the centroid.
            for (i = 1; i <= this.Pali.Count; i++)
            {
                palo = this.Pali[i - 1];
                Dx = palo.x - xg;
                Dy = palo.y - yg;
                ccx = ccx + Dy * Dy;
                ccy = ccy + Dx * Dx;
                ccxy = ccxy + Dx * Dy;
            }
            this.FIx = ccx;
            this.FIy = ccy;
            this.FIxy = ccxy;
            // Each pile's own circular inertia πD⁴/64, plus its area πD²/4 times the summed
            // squared offsets, gives the group inertia.
            this.FIxx = this.Pali.Count * ((Math.PI * Math.Pow(DiamPali, 4) / 64)) + Math.PI * Math.Pow(DiamPali, 2) / 4 * ccx;
            this.FIyy = this.Pali.Count * ((Math.PI * Math.Pow(DiamPali, 4) / 64)) + Math.PI * Math.Pow(DiamPali, 2) / 4 * ccy;
            // calcolo azioni per ciascun palo
            if ((sm != 0) || (sx != 0) || (sy != 0))
            {
                // When sm, sx and sy are all zero, this block is skipped and the piles keep their
                // earlier N.
                double n0 = sm / this.Pali.Count;
                if (IsPaliUnicaDirezione()) // serie di pali lungo allineamento
                {
                    // Vertical alignment. The load is accepted only if its resultant lies on the
                    // line, within 0.001 in x.
                    if (coeffy == 0)
                    {
                        double sc = 0;
                        if (sm != 0 && Math.Abs(xr - coeffnn) < 0.001)
                        {
                            for (i = 1; i <= this.Pali.Count; i++)
                            {
                                palo = this.Pali[i - 1];
                                cc = palo.y - yg;
                                sc = sc + cc * cc;
                            }
                            for (i = 1; i <= this.Pali.Count; i++)
                            {
                                palo = this.Pali[i - 1];
                                cc = palo.y - yg;
                                if (sc != 0)
                                    palo.N = n0 + sm * (yr - yg) * cc / sc;
                                else
                                    SetError("Divisione per zero");
                                if (palo.N > Pmax)
                                {
                                    IndicePaloNMax = i;
                                    Pmax = palo.N;
                                }
                            }
                        }
                        else if (sm == 0 && sy != 0)
                        {
                            // Tx senza N
                            for (i = 1; i <= this.Pali.Count; i++)
                            {
                                palo = this.Pali[i - 1];
                                cc = palo.y - yg;
                                sc = sc + cc * cc;
                            }
                            for (i = 1; i <= this.Pali.Count; i++)
                            {
                                palo = this.Pali[i - 1];
                                cc = palo.y - yg;
                                if (sc != 0)
                                    palo.N = sy * cc / sc;
                                else
                                    SetError("Divisione per zero");
                                if (palo.N > Pmax)
                                {
                                    IndicePaloNMax = i;
                                    Pmax = palo.N;
                                }
                            }
                        }
                        else
                        {
                            // A resultant off the pile line cannot be balanced by collinear piles,
                            // so this is reported as an error.
                            SetError("Equilibrio impossibile. Punto di applicaz. dei carichi non giace su allineamento pali.");
                        }
                    }
                    else if (coeffm == 0)
                    {
                        double su = 0;
                        // Horizontal alignment, the same as the vertical case with the roles of x
                        // and y swapped.
                        if (sm != 0 && Math.Abs(yr - coeffnn) < 0.001)
                        {
                            for (i = 1; i <= this.Pali.Count; i++)
                            {
                                palo = this.Pali[i - 1];
                                Dx = palo.x - xg;
                                su = su + Dx * Dx;
                            }
                            for (i = 1; i <= this.Pali.Count; i++)
                            {
                                palo = this.Pali[i - 1];
                                Dx = palo.x - xg;
                                if (su != 0)
                                    palo.N = n0 + sm * (xr - xg) * Dx / su;
                                else
                                    SetError("Divisione per zero");
                                if (palo.N > Pmax)
                                {
                                    IndicePaloNMax = i;
                                    Pmax = palo.N;
                                }
                            }
                        }
                        else if (sm == 0 && sx != 0)
                        {
                            // Ty senza N
                            for (i = 1; i <= this.Pali.Count; i++)
                            {
                                palo = this.Pali[i - 1];
                                Dx = palo.x - xg;
                                su = su + Dx * Dx;
                            }
                            for (i = 1; i <= this.Pali.Count; i++)
                            {
                                palo = this.Pali[i - 1];
                                Dx = palo.x - xg;
                                if (su != 0)
                                    palo.N = sx * Dx / su;
                                else
                                    SetError("Divisione per zero");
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
                    else
                    {
                        // Inclined alignment. yc is the line's y at the resultant's x, and it must
                        // match yr within 0.001.
                        double yc = coeffm * xr + coeffnn;
                        double rt;
                        double smr = 0;
                        if (sm != 0 && Math.Abs(yc - yr) < 0.001)
                        {
                            double raX = Math.Sqrt(Math.Pow(yg, 2) + Math.Pow(xg, 2));
                            // The offset along the line is taken as raM − raX, the difference
                            // between the resultant's and the centroid's distances from the
                            // origin. Each pile's lever is its distance rt from the centroid.
                            double raM = Math.Sqrt(Math.Pow(yr, 2) + Math.Pow(xr, 2));
                            for (i = 1; i <= this.Pali.Count; i++)
                            {
                                palo = this.Pali[i - 1];
                                Dx = palo.x - xg;
                                cc = palo.y - yg;
                                rt = Math.Sqrt(Math.Pow(cc, 2) + Math.Pow(Dx, 2));
                                smr = smr + rt * rt;
                            }
                            for (i = 1; i <= this.Pali.Count; i++)
                            {
                                palo = this.Pali[i - 1];
                                Dx = palo.x - xg;
                                cc = palo.y - yg;
                                rt = Math.Sqrt(Math.Pow(cc, 2) + Math.Pow(Dx, 2));
                                if (smr != 0)
                                    palo.N = n0 + sm * (raM - raX) * rt / smr;
                                else
                                    SetError("Divisione per zero");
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
                    // sss is the determinant of the second-moment matrix. It is zero when the
                    // positions have no spread in some direction.
                    double sss = (ccx * ccy - ccxy * ccxy);
                    if (sss == 0) SetError("Divisione per zero");
                    for (i = 1; i <= this.Pali.Count; i++)
                    {
                        palo = this.Pali[i - 1];
                        Dx = palo.x - xg;
                        Dy = palo.y - yg;
                        // Biaxial distribution. For example, four piles at (±1,±1) give ccx=ccy=4,
                        // ccxy=0 and sss=16, so N = n0 + sy·Dy/4 + sx·Dx/4. With sm=1000 and
                        // sx=200, this gives 300 on the Dx=1 side and 200 on the other.
                        palo.N = n0 + sy * (ccy * Dy - ccxy * Dx) / sss + sx * (ccx * Dx - ccxy * Dy) / sss;
                        if (palo.N > Pmax)
                        {
                            IndicePaloNMax = i;
                            Pmax = palo.N;
                        }
                    }
                }
            }

            // Sforzi tangenziali: ipotesi pali incastrati, distribuzione uniforme di sollecitazioni tra tutti i pali.

            double Tmax = 0;
            // Horizontal forces are split equally, as the existing comment assumes for fixed-head
            // piles.
            double T0 = Tx / this.Pali.Count;
            double Tz0 = Ty / this.Pali.Count;
            for (i = 1; i <= this.Pali.Count; i++)
            {
                palo = this.Pali[i - 1];
                palo.Tx = T0;
                palo.Ty = Tz0;
                // Resultant shear per pile. For example, Tx=30 and Ty=40 on two piles give 15 and
                // 20 each, so T=25.
                palo.T = Math.Sqrt(Math.Pow(palo.Tx, 2) + Math.Pow(palo.Ty, 2));
                if (palo.T > Tmax) Tmax = palo.T;
            }

            Log.add("CalcolaSforziNPali");
        }

        /// <summary>
        /// Single-pile case: the pile carries all of Qtot, Tx and Ty. The centroid is set to its
        /// position, so later code reading xg and yg finds it there.
        /// </summary>
        private void CalcolaSforziSingoloPalo()
        {
            Log.add("CalcolaSforziSingoloPalo");
            palo = this.Pali[0];
            palo.N = Qtot;
            this.IndicePaloNMax = 0;
            this.Pmax = palo.N;
            palo.Tx = Tx;
            palo.Ty = Ty;
            palo.T = Math.Sqrt(Math.Pow(palo.Tx, 2) + Math.Pow(palo.Ty, 2));
            xg = palo.x;
            yg = palo.y;
            Log.add("CalcolaSforziSingoloPalo");
        }

        /// <summary>
        /// Sizes the tie reinforcement and then checks it. The largest tie comes either from the
        /// fixed zero values of the one-pile scheme or from CalcolaTiranteMax. Bars are assigned
        /// before VerificaRottura, because that method uses NFerriBielle.
        /// </summary>
        private void CalcolaArmaturaConBielle()
        {

            if (SchemaPali == 0)
            {
                // Caso semplice di plinto su 1 palo. Non ci sono tirantie puntonii
                palo = this.Pali[0];
                palo.TirX = palo.TirY = palo.Tir = 0;
                Tirante = AfTir = sigmaf = 0;
                Puntone = Ac = sigmac = 0;
                this.CombMaxTir = "-";
                // Index 1 makes VerificaRottura read Pali[0], the only pile.
                this.IndicePaloTirMax = 1;
            }
            else
            {
                CalcolaTiranteMax();
            }
            AssegnaFerriRottura();
            VerificaRottura();
        }

        /// <summary>
        /// Tie force per pile, from the strut-and-tie proportion Tir = N·R/d, where R is the pile's
        /// horizontal distance from the column (xpil, ypil). Tirante is then chosen by scheme and
        /// by tipoArm. IndicePaloTirMax moves to a pile whenever any of the three maxima
        /// (resultant, x and y) increases, so it ends at the last pile that raised one of them.
        /// </summary>
        private void CalcolaTiranteMax()
        {
            // Calcola il tiro dei tiranti e individua il massimo

            int i;
            double Dx, Dy, R;
            double[] x = null;
            double[] y = null;
            double[] N = null;
            double[] Tm = null;
            string comb = "";
            string comb2 = "";
            string comb3 = "";
            string comb4 = "";

            sigmac = Ac = 0;
            this.IndicePaloTirMax = -1;
            // Effective depth: the cap depth less the cover, where the cover is divided by 100.
            double d = this.dadoH - Copr / 100;
            double AfTm = 0;
            double AfMy = AfTm;
            double AfMx = AfTm;

            this.CombMaxTir = "-";
            for (i = 1; i <= this.Pali.Count; i++)
            {
                palo = this.Pali[i - 1];
                Dx = palo.x - this.xpil;
                Dy = palo.y - this.ypil;
                R = Math.Sqrt(Math.Pow(Dx, 2) + Math.Pow(Dy, 2));
                // A pile directly under the column has no lever, so it gets no tie.
                if (R == 0)
                {
                    palo.Tir = palo.TirX = palo.TirY = 0;
                }
                else
                {
                    // Example: N=500, R=1.2 and d=1.0 give Tir=600. With Dx=0.72 and Dy=0.96,
                    // TirX=360 and TirY=480.
                    palo.Tir = palo.N * R / d;
                    palo.TirX = palo.Tir * Math.Abs(Dx) / R;
                    palo.TirY = palo.Tir * Math.Abs(Dy) / R;
                }
                if (palo.Tir > AfTm)
                {
                    this.IndicePaloTirMax = i;
                    AfTm = palo.Tir;
                }
                if (palo.TirX > AfMx)
                {
                    this.IndicePaloTirMax = i;
                    AfMx = palo.TirX;
                }
                if (palo.TirY > AfMy)
                {
                    this.IndicePaloTirMax = i;
                    AfMy = palo.TirY;
                }
            }

            // A two-pile scheme returns here, before tipoArm is looked at, with the largest
            // resultant tie as Tirante.
            if (SchemaPali == 1)
            {
                // caso palificata a due pali allienati: armatura secondo asse di allineamento da confrontare con AsMin.
                Tirante = AfTm;
                return;
            }

            // tipoArm 0 uses the largest resultant tie, and 1 uses the largest single-axis
            // component. Any other value except 2 leaves Tirante unchanged.
            if (tipoArm == 0)
            {
                Tirante = AfTm;
            }
            else if (tipoArm == 1)
            {
                Tirante = Math.Max(AfMx, AfMy);
            }
            else
            {
                if (tipoArm == 2)
                {
                    // armatura uniforme
                    double SeMy = 0;
                    double SeMx = 0;
                    double SsMy = 0;
                    double SsMx = 0;

                    // The arrays named N and Tm hold the x and y tie components, not axial forces.
                    x = new double[this.Pali.Count];
                    y = new double[this.Pali.Count];
                    N = new double[this.Pali.Count];
                    Tm = new double[this.Pali.Count];
                    for (i = 1; i <= this.Pali.Count; i++)
                    {
                        palo = this.Pali[i - 1];
                        x[i - 1] = palo.x;
                        y[i - 1] = palo.y;
                        N[i - 1] = palo.TirX;
                        Tm[i - 1] = palo.TirY;
                    }
                    for (i = 1; i <= this.Pali.Count; i++)
                    {
                        // Piles are split into the sides left/right of the column in x and
                        // below/above it in y. A pile exactly on a column line joins neither sum
                        // of that axis.
                        if (x[i - 1] < this.xpil)
                        {
                            SeMx = SeMx + N[i - 1];
                            // The comb strings collect 1-based pile numbers with a trailing dash,
                            // such as "1-3-".
                            comb = comb + i.ToString() + "-";
                        }
                        else if (x[i - 1] > this.xpil)
                        {
                            SsMx = SsMx + N[i - 1];
                            comb2 = comb2 + i.ToString() + "-";
                        }
                        if (y[i - 1] < this.ypil)
                        {
                            SeMy = SeMy + Tm[i - 1];
                            comb3 = comb3 + i.ToString() + "-";
                        }
                        else if (y[i - 1] > this.ypil)
                        {
                            SsMy = SsMy + Tm[i - 1];
                            comb4 = comb4 + i.ToString() + "-";
                        }
                    }

                    // Tirante is the largest of the four side sums, and AfTir is set here only in
                    // this branch.
                    Tirante = Math.Max(Math.Max(SeMx, SsMx), Math.Max(SeMy, SsMy));
                    AfTir = Tirante * 1000 / pliSigmafAmm;

                    // The first sum equal to Tirante decides which pile list goes into CombMaxTir.
                    if (Tirante == SeMx)
                        CombMaxTir = comb;
                    else if (Tirante == SsMx)
                        CombMaxTir = comb2;
                    else if (Tirante == SeMy)
                        CombMaxTir = comb3;
                    else if (Tirante >= SsMy)
                        CombMaxTir = comb4;
                }
            }
        }

        /// <summary>
        /// Turns Tirante into a bar count. The required area is compared with what Diam bars can
        /// give, limited by how many bars fit at a pitch of Diam/10 + intf. The count is then
        /// raised to NFminInf and stored in NFerriBielle.
        /// </summary>
        private void AssegnaFerriRottura()
        {
            //Applica al plinto l'armatura necessaria a resistere al tiro del/dei tiranti.

            int nf = 0;
            int NFmax = 0;

            // Required steel area at the allowable stress pliSigmafAmm, with Tirante scaled by
            // 1000.
            double Af = Tirante * 1000 / pliSigmafAmm;
            // For tipoArm 0 and 1 the bars must fit within the pile diameter, and for 2 across the
            // cap width less both covers. For example, DiamPali=0.6, Diam=16 and intf=4 give
            // 60/5.6 → 10 bars. Other tipoArm values leave NFmax at 0.
            if (tipoArm == 0 || tipoArm == 1)
                NFmax = (int)(DiamPali * 100 / (this.Diam / 10 + intf));
            else if (tipoArm == 2)
                NFmax = (int)((dadoLx * 100 - 2 * Copr) / (this.Diam / 10 + intf));

            GetNumFerri(Diam, NFmax, Af, ref nf);
            if (nf == 0) SetError("Errore interno");
            if (nf < this.NFminInf) nf = NFminInf;
            this.NFerriBielle = nf;
            // MoltFerri is a text label for the bar multiplier: "2*" for tipoArm 0 and 2, and "4*"
            // for tipoArm 1.
            if (tipoArm == 0 || tipoArm == 2) this.MoltFerri = "2*";
            else if (tipoArm == 1) MoltFerri = "4*";
        }

        /// <summary>
        /// Computes the steel stress from the bars actually chosen, and the strut force and stress
        /// at the pile with the governing tie. When IndicePaloTirMax is −1, SetError is called and
        /// palo keeps its earlier value.
        /// </summary>
        private void VerificaRottura()
        {
            // Dopo aver assegnato i ferri necessari a resistere al tiro del/dei tiranti, si affronta la verifica a rottura
            if (IndicePaloTirMax == -1)
                SetError("Errore interno");
            else
                palo = this.Pali[IndicePaloTirMax - 1];

            // Area of NFerriBielle bars of diameter Diam/10. For example, Diam=16 and 6 bars give
            // 0.8²·π·6 ≈ 12.06.
            AfTir = Math.Pow(this.Diam / 10 / 2, 2) * Math.PI * NFerriBielle;
            sigmaf = Tirante * 1000 / AfTir;
            // The strut is the resultant of the tie and that pile's axial load.
            Puntone = Math.Sqrt(Math.Pow(Tirante, 2) + Math.Pow(palo.N, 2));
            // The strut area is the square of the pile diameter, converted by ×100.
            Ac = DiamPali * 100 * (DiamPali * 100);
            sigmac = Puntone * 1000 / Ac;
        }
        /// <summary>
        /// Punching shear stresses on two perimeters. One is the column perimeter 2(pilLx + pilLy),
        /// and the other is the pile circumference π·DiamPali, each multiplied by 0.9 of the cap
        /// depth, with dimensions converted by ×100.
        /// </summary>
        private void VerificaPunzonamento()
        {
            NPunzPl = this.N;
            // Example: N=1000, dadoH=1.0 and pilLx=pilLy=0.5 give a perimeter of 200 and a section
            // of 0.9·100·200 = 18000, so tau ≈ 55.6.
            tauPunzPl = NPunzPl * 1000 / (0.9 * dadoH * 100 * (2 * pilLx * 100 + 2 * pilLy * 100)); // [N/cm²]
            if (this.IndicePaloNMax == -1)
                SetError("Errore interno");
            else
                palo = this.Pali[this.IndicePaloTirMax - 1];
            // The pile force comes from the palo chosen just above by index.
            NPunzP = palo.N;
            tauPunzP = NPunzP * 1000 / (0.9 * dadoH * 100 * (2 * Math.PI * (DiamPali * 100) / 2)); // [N/cm²]
        }

        /// <summary>
        /// Adds bars to Ferri. First, for existing type-1 bars in each direction, a new bar is
        /// built from the vertices that lie at cover level Co. Then the base mesh is added: tipoArm
        /// 2 adds nferrix bars along x and nferriy along y, and tipoArm 1 adds twice as many of
        /// each. The mesh bars are straight two-point bars at height Co.
        /// </summary>
        private void AssegnaFerriPiantaPali(int nferrix, int nferriy, int nsx, int nsy)
        {
            int i, j, cc, tipo, dir, nv, nf;
            double Co;
            double[] x = null;
            double[] z = null;

            // Copr is divided by 100 so that Co can be compared with the bar coordinates.
            Co = Copr / 100;

            tipo = 1;
            nf = 2;

            //Ferri di confinamento pali
            if (nsx > 0)
            {
                for (i = 1; i <= this.Ferri.Count; i++)
                {
                    ferro = this.Ferri[i - 1];
                    // Only type-1 bars in direction 0 feed the x confinement bars.
                    if (ferro.tipo == 1 && ferro.dir == 0)
                    {
                        cc = 0;
                        for (j = 1; j <= ferro.nv; j++)
                        {
                            // The exact equality picks the vertices lying at cover level.
                            if (ferro.z[j - 1] == Co)
                            {
                                cc++;
                                x[cc - 1] = ferro.x[j - 1];
                                z[cc - 1] = ferro.z[j - 1];
                            }
                        }
                        dir = 0;
                        nv = 6;
                        // Each confinement bar is built with 6 vertices but copies only the first
                        // nf=2 collected points.
                        this.ferro = new FerroBase(tipo, nv, dir, this.Diam, nf);
                        for (cc = 1; cc <= nf; cc++)
                        {
                            this.ferro.x[cc - 1] = x[cc - 1];
                            this.ferro.z[cc - 1] = z[cc - 1];
                        }
                        Ferri.Add(this.ferro);
                    }
                }
            }
            if (nsy > 0)
            {
                for (i = 1; i <= Ferri.Count; i++)
                {
                    this.ferro = this.Ferri[i - 1];
                    if (this.ferro.tipo == 1 && this.ferro.dir == 1)
                    {
                        cc = 0;
                        for (j = 1; j <= this.ferro.nv; j++)
                        {
                            if (this.ferro.z[j - 1] == Co)
                            {
                                cc++;
                                x[cc - 1] = this.ferro.x[j - 1];
                                z[cc - 1] = this.ferro.z[j - 1];
                            }
                        }
                        dir = 1;
                        nv = 6;
                        ferro = new FerroBase(tipo, nv, dir, Diam, nf);
                        for (cc = 1; cc <= nf; cc++)
                        {
                            ferro.x[cc - 1] = x[cc - 1];
                            ferro.z[cc - 1] = z[cc - 1];
                        }
                        Ferri.Add(ferro);
                    }
                }
            }

            //Armatura di base del plinto
            if (tipoArm == 2)
            {
                tipo = 1;
                nv = 5;
                dir = 0;
                nf = 2;
                x[0] = Co;
                z[0] = Co;
                // Bars run from Co to dadoLx − Co. For example, dadoLx=3.0 and Copr=5 give 0.05 to
                // 2.95.
                x[1] = dadoLx - Co;
                z[1] = Co;
                for (i = 1; i <= nferrix; i++)
                {
                    this.ferro = new FerroBase(tipo, nv, dir, this.Diam, nf);
                    ferro.x[0] = x[0];
                    ferro.z[0] = z[0];
                    ferro.x[1] = x[1];
                    ferro.z[1] = z[1];
                    this.Ferri.Add(this.ferro);
                }
                tipo = 1;
                nv = 5;
                dir = 1;
                nf = 2;
                x[0] = Co;
                z[0] = Co;
                x[1] = dadoLy - Co;
                z[1] = Co;
                for (i = 1; i <= nferriy; i++)
                {
                    this.ferro = new FerroBase(tipo, nv, dir, this.Diam, nf);
                    this.ferro.x[0] = x[0];
                    this.ferro.z[0] = z[0];
                    this.ferro.x[1] = x[1];
                    this.ferro.z[1] = z[1];
                    this.Ferri.Add(ferro);
                }
            }
            else if (tipoArm == 1)
            {
                tipo = 1;
                nv = 5;
                dir = 0;
                nf = 2;
                x[0] = Co;
                z[0] = Co;
                x[1] = dadoLx - Co;
                z[1] = Co;
                // tipoArm 1 doubles the bar count in each direction.
                for (i = 1; i <= 2 * nferrix; i++)
                {
                    this.ferro = new FerroBase(tipo, nv, dir, this.Diam, nf);
                    ferro.x[0] = x[0];
                    ferro.z[0] = z[0];
                    ferro.x[1] = x[1];
                    ferro.z[1] = z[1];
                    this.Ferri.Add(ferro);
                }

                tipo = 1;
                nv = 5;
                dir = 1;
                nf = 2;
                x[0] = Co;
                z[0] = Co;
                x[1] = dadoLy - Co;
                z[1] = Co;
                for (i = 1; i <= 2 * nferriy; i++)
                {
                    ferro = new FerroBase(tipo, nv, dir, Diam, nf);
                    ferro.x[0] = x[0];
                    ferro.z[0] = z[0];
                    ferro.x[1] = x[1];
                    ferro.z[1] = z[1];
                    Ferri.Add(ferro);
                }
            }
        }

        /// <summary>
        /// Spreads the bars of type 5 in direction dir evenly across the section by rewriting their
        /// transverse coordinate. For dir 1, the longitudinal and transverse values are swapped
        /// when written back into x and z. NFerriBielle must be at least 2 for the spacing to be
        /// finite.
        /// </summary>
        private void CorreggiCoordinateFerriPiantaPali(int dir)
        {
            int i, j, k, cc, n, nn;
            double st, xm;
            double[] x = null;
            double[] z = null;

            // Questa procedura ricalcola la coordinata trasversale dell'armatura
            // ogni certa quantità per mantenerle alla nuova quota.

            double Co;
            Co = Copr / 100;
            if (tipoArm == 2)
            {
                // The spacing spans the width between the covers. For example, dadoLy=3.0, Co=0.05
                // and NFerriBielle=6 give st=0.58 and positions 0.05, 0.63, … up to 2.95.
                if (dir == 0)
                    st = (dadoLy - 2 * Co) / (NFerriBielle - 1);
                else
                    st = (dadoLx - 2 * Co) / (NFerriBielle - 1);

                nn = 1;
                for (i = 1; i <= Ferri.Count; i++)
                {
                    ferro = Ferri[i - 1];
                    if (ferro.dir == dir && ferro.tipo == 5)
                    {
                        cc = ferro.nv;
                        for (j = 1; j <= cc; j++)
                        {
                            x[j - 1] = ferro.x[j - 1];
                            // nn counts the matching bars already placed, so the k-th match sits
                            // at Co + (k−1)·st.
                            z[j - 1] = Co + (nn - 1) * st;
                        }
                        nn++;
                        for (j = 1; j <= cc; j++)
                        {
                            if (dir == 0)
                            {
                                ferro.x[j - 1] = x[j - 1];
                                ferro.z[j - 1] = z[j - 1];
                            }
                            else
                            {
                                ferro.x[j - 1] = z[j - 1];
                                ferro.z[j - 1] = x[j - 1];
                            }
                        }
                    }
                }
            }
            else if (tipoArm == 1 && (SchemaPali == 2 || SchemaPali == 3))
            {
                // For schemes 2 and 3 with tipoArm 1, the bars are grouped in two bands, each
                // spread over one pile diameter.
                st = DiamPali / (NFerriBielle - 1);
                for (i = 1; i <= 2; i++)
                {
                    nn = 1;
                    // The first band starts at RicoprPali and the second at RicoprPali + IntPali,
                    // since the two half-diameters cancel. For example, RicoprPali=0.3,
                    // DiamPali=0.6, IntPali=1.8 and 4 bars give 0.3, 0.5, 0.7, 0.9 and then a
                    // start at 2.1.
                    if (i == 1) xm = RicoprPali;
                    else xm = RicoprPali + DiamPali / 2 + IntPali - DiamPali / 2;

                    n = 0;
                    for (j = 1; j <= Ferri.Count; j++)
                    {
                        ferro = Ferri[j - 1];
                        if (ferro.dir == dir && ferro.tipo == 5)
                        {
                            // Only bars whose first two vertices lie at cover level are moved.
                            if (ferro.z[0] == Co && ferro.z[1] == Co)
                            {
                                cc = ferro.nv;
                                for (k = 1; k <= cc; k++)
                                {
                                    x[k - 1] = ferro.x[k - 1];
                                    z[k - 1] = xm + (nn - 1) * st;
                                }
                                nn++;
                                for (k = 1; k <= cc; k++)
                                {
                                    if (dir == 0)
                                    {
                                        ferro.x[k - 1] = x[k - 1];
                                        ferro.z[k - 1] = z[k - 1];
                                    }
                                    else
                                    {
                                        ferro.x[k - 1] = z[k - 1];
                                        ferro.z[k - 1] = x[k - 1];
                                    }
                                }
                                n++;
                            }
                        }
                        // A band stops once NFerriBielle bars have been placed in it.
                        if (n == NFerriBielle)
                        {
                            break;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
