/*
 * Builds 2D outlines (z always 0) of named cross-section shapes as point3D arrays, picking the
 * geometry by an exact, case-sensitive string compare on the shape name.
 * getCoordsFromShapeStandard handles shapes sized by base B, height H and a third value D, and
 * hands off to calcCoordsOvoidale and calcCoordsScatolareFondello for the curved ones.
 * getShapeExtendedParameters and getCoordsFromShapeExtended work as a pair: the first names the
 * parameters in the order the second reads them from its array. Unmatched names give null from the
 * coordinate methods and an empty string from the parameter method, and a null name throws on
 * Equals.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using selbeZa;


namespace selbeZa
{
    public class shapes
    {
        /// <summary>
        /// Shape names for the standard set; only a name spelled exactly as here matches a branch
        /// in getCoordsFromShapeStandard, and "Banchina" is not among them because it uses the
        /// extended path.
        /// </summary>
        public static string[] _ListofForme = { "Rettangolare", "Circolare", "Ovoidale", "Scatolare", "Trapezia", "Polilinea", "Poligono", "U", "L", "C", "T", "I", "V", "H" };

        /// <summary>
        /// Returns the outline for forma from B, H and D, where D means a diameter for Ovoidale and
        /// Scatolare and an angle in degrees for Trapezia; names whose branch builds nothing, or
        /// that match no branch, return the null set here.
        /// </summary>
        static public point3D[] getCoordsFromShapeStandard(string forma, double B, double H, double D)
        {
            point3D[] _Pts = null;

            #region Rettangolare
            // Closed outline: the fifth point repeats the origin, so a rectangle has 5 points, not
            // 4.
            if (forma.Equals("Rettangolare"))
            {
                _Pts = new point3D[5];
                _Pts[0] = new point3D(0, 0, 0); // B=0, H=0
                _Pts[1] = new point3D(B, 0, 0); // B=Base, H=0
                _Pts[2] = new point3D(B, H, 0); // B=Base, H=Height
                _Pts[3] = new point3D(0, H, 0); // B=0, H=Height
                _Pts[4] = new point3D(0, 0, 0); // B=0, H=0
            }
            #endregion

            #region U
            else if (forma.Equals("U") == true)
            {
                // Open outline starting at the top of the left arm, down and across the base, up
                // to the top of the right arm.
                _Pts = new point3D[4];
                _Pts[0] = new point3D(0, H, 0);
                _Pts[1] = new point3D(0, 0, 0);
                _Pts[2] = new point3D(B, 0, 0);
                _Pts[3] = new point3D(B, H, 0);
            }
            #endregion

            #region T
            else if (forma.Equals("T") == true)
            {
                _Pts = new point3D[4];
                _Pts[0] = new point3D(0, 0, 0);
                _Pts[0] = new point3D(0, H, 0);
                _Pts[1] = new point3D(-B / 2, H, 0);
                _Pts[2] = new point3D(B / 2, H, 0);
            }
            #endregion

            #region I
            else if (forma.Equals("I") == true)
            {
            }
            #endregion

            #region L
            else if (forma.Equals("L") == true) // "L" for Angolari
            {
                _Pts = new point3D[3];
                _Pts[0] = new point3D(0, H, 0);
                _Pts[0] = new point3D(0, 0, 0);
                _Pts[1] = new point3D(B, 0, 0);
            }
            #endregion

            #region C
            else if (forma.Equals("C") == true) // "C" for C shape
            {
                // Same open path as U but starting at the top right corner, so the opening faces
                // +x.
                _Pts = new point3D[4];
                _Pts[0] = new point3D( B, H, 0);
                _Pts[1] = new point3D(0, H, 0);
                _Pts[2] = new point3D(0, 0,  0);
                _Pts[3] = new point3D(B, 0,  0);
            }
            #endregion

            #region V
            else if (forma.Equals("V") == true)
            {
                // Apex at the origin with arm tops at x = -B/2 and x = B/2, e.g. B=4, H=3 gives
                // (-2,3), (0,0), (2,3).
                _Pts = new point3D[3];
                _Pts[0] = new point3D(-B / 2, H, 0);
                _Pts[1] = new point3D(0, 0, 0);
                _Pts[2] = new point3D(B / 2, H, 0);
            }
            #endregion

            #region H and PILO-CIRCOLARE
            else if (forma.Equals("H") == true || forma.Equals("Circolare"))
            {
            }
            #endregion

            #region Ovoidale
            else if (forma.Equals("Ovoidale"))
            {
                // For this shape only D is used; B and H are ignored.
                return calcCoordsOvoidale(D);
            }
            #endregion

            #region Cascolare (Circolare + Rettangolare)
            else if (forma.Equals("Scatolare"))
            {
                // With no bottom diameter the shape falls back to a plain closed rectangle through
                // a recursive call.
                if (D == 0)
                {
                    return getCoordsFromShapeStandard("Rettangolare", B, H, 0);
                }
                return calcCoordsScatolareFondello(B, H, D);
            }
            #endregion

            #region Trapezia
            else if (forma.Equals("Trapezia") == true)
            {
                // D is the side slope in degrees from vertical; H=2, D=45 gives overhang 2, so the
                // top edge runs from (-2,2) to (B+2,2) over a base from 0 to B.
                double angle = D * Math.PI / 180;
                double overhang = H * Math.Tan(angle);
                _Pts = new point3D[4];
                _Pts[0] = new point3D(0- overhang, H, 0);
                _Pts[1] = new point3D(0, 0, 0);
                _Pts[2] = new point3D(B, 0, 0);
                _Pts[3] = new point3D(B+overhang, H, 0);
            }
            #endregion

            #region Polilinea
            else if (forma.Equals("Polilinea") == true) // polilinea
            {
            }
            #endregion

            #region Poligono
            else if (forma.Equals("Poligono")) // poligono
            {
            }
            #endregion
            // Still null for I, H, Circolare, Polilinea, Poligono and any unknown name.
            return _Pts;
        }

        /// <summary>
        /// Returns the semicolon-separated parameter names for forma, in the index order
        /// getCoordsFromShapeExtended reads them; any other name gives an empty string.
        /// </summary>
        static public string getShapeExtendedParameters(string forma)
        {
            string ret = "";
            if (forma.Equals("Banchina"))
            {
                ret = "b1;b2;h1;h2;s1;s2";
            }
            return ret;
        }

        /// <summary>
        /// Builds an outline from a parameter array instead of fixed B, H, D; only "Banchina" is
        /// handled and any other name returns null.
        /// </summary>
        static public point3D[] getCoordsFromShapeExtended(string forma, double[] parameters)
        {
            point3D[] _Pts = null;
            if (forma.Equals("Banchina")) // banchina extended
            {
                // Fewer than six values returns null instead of indexing past the end; values
                // after the sixth are ignored.
                if (parameters.Length < 6)
                {
                    return null;
                }
                double b1 = parameters[0]; // base 
                double b2 = parameters[1]; //sponda
                double h1 = parameters[2]; // altezza pendio
                double h2 = parameters[3]; // altezza sponda
                double s1 = parameters[4]; // angle pendio
                double s2 = parameters[5]; // angle sponda
                // Slope angles are in degrees; each overhang is the horizontal run of its slope,
                // e.g. h1=1, s1=45 gives overhangBack=1.
                double overhangBack = h1 * Math.Tan(s1 * Math.PI / 180);
                double overhangEnd = h2 * Math.Tan(s2 * Math.PI / 180);

                // Points run from the left end across the base at the origin to the right end;
                // with b1=4, b2=2, h1=1, s1=45, points 2 to 5 are (-1,1), (0,0), (4,0), (5,1).
                _Pts = new point3D[8];
                _Pts[0] = new point3D(-overhangBack - b2 - overhangEnd, h1 + h2, 0);
                _Pts[1] = new point3D(-overhangBack - b2, h1 , 0);
                _Pts[2] = new point3D(-overhangBack, h1, 0);
                _Pts[3] = new point3D(0, 0, 0);
                _Pts[4] = new point3D(b1, 0, 0);
                _Pts[5] = new point3D(b1+ overhangBack, h1, 0);
                _Pts[6] = new point3D(b1 + overhangBack + b2, h1, 0);
                _Pts[7] = new point3D(b1 + overhangBack + b2, h2, 0);
            }
            return _Pts;
        }

        /// <summary>
        /// Samples four circles at 101 points each, copies index ranges of them chosen by four
        /// searches, and joins those arcs with two single points into one closed outline scaled by
        /// D.
        /// </summary>
        static public point3D[] calcCoordsOvoidale(double D)
        {
            int n;
            double t, x = 0, y = 0;
            int n1In1 = 0, n1Out1 = 0, n2In1 = 0, n2Out1 = 0, n2In2 = 0, n2Out2 = 0, n3In1 = 0, n3Out1 = 0;
            int j, k, l, m;
            int i1 = 0, i2 = 0, o1 = 0, o2 = 0;
            bool goOut = false;
            double[] coords = null;
            double x1in1 = 0, y1in1 = 0, x1out1 = 0, y1out1 = 0;
            // 100 steps of 3.6 degrees; the loop fills n+1 entries, so index 100 lands back on
            // angle 360, the same spot as index 0.
            n = 100;
            double[] X = new double[n + 1];
            double[] Y = new double[n + 1];
            t = 360D / n;
            // First circle: radius D/3 centred at (0, 2D/3).
            double R = D / 3, xc = 0, yc = (2 / 3d) * D;

            for (int i = 1; i <= (n + 1); i++)
            {
                double a = ((i - 1) * t);
                X[i - 1] = xc + R * Math.Cos(a * Math.PI / 180);
                Y[i - 1] = yc + R * Math.Sin(a * Math.PI / 180);
            }

            // Second circle: radius D/6 centred at (0, D/6).
            R = D / 6;
            n = 100;
            t = 360D / n;
            double[] X1in1 = new double[n + 1];
            double[] Y1in1 = new double[n + 1];
            xc = 0; yc = D / 6;
            for (int i = 1; i <= (n + 1); i++)
            {
                double a = ((i - 1) * t);
                X1in1[i - 1] = xc + R * Math.Cos(a * Math.PI / 180);
                Y1in1[i - 1] = yc + R * Math.Sin(a * Math.PI / 180);
            }


            // Third circle: radius D centred at (2D/3, 2D/3).
            R = D;
            n = 100;
            double[] X2in1 = new double[n + 1];
            double[] Y2in1 = new double[n + 1];
            t = 360D / n;
            xc = (2 / 3d) * D; yc = (2 / 3d) * D;

            for (int i = 1; i <= (n + 1); i++)
            {
                double a = ((i - 1) * t);
                X2in1[i - 1] = xc + R * Math.Cos(a * Math.PI / 180);
                Y2in1[i - 1] = yc + R * Math.Sin(a * Math.PI / 180);
            }

            R = D;
            n = 100;
            double[] X3in1 = new double[n + 1];
            double[] Y3in1 = new double[n + 1];
            t = 360D / n;
            // Fourth circle: same radius D, mirrored to centre (-2D/3, 2D/3).
            xc = -(2 / 3d) * D; yc = (2 / 3d) * D;

            for (int i = 1; i <= (n + 1); i++)
            {
                double a = ((i - 1) * t);
                X3in1[i - 1] = xc + R * Math.Cos(a * Math.PI / 180);
                Y3in1[i - 1] = yc + R * Math.Sin(a * Math.PI / 180);
            }
            #region find n1In1-n1Out1

            // Each of the four searches scans index pairs 1..100 and records both indices plus the
            // coordinates held in coords when coords is non-null; the first and fourth stop at the
            // first hit via goOut, while the second and third keep overwriting and so keep the
            // last hit.
            for (int i = 1; i <= 100; i++)
            {
                for (int j1 = 1; j1 <= 100; j1++)
                {
                    if (coords != null)
                    {
                        n1In1 = i; x1in1 = coords[0]; y1in1 = coords[1]; n1Out1 = j1; goOut = true; break;
                    }
                }
                if (goOut) break;
            }

            for (int j1 = 1; j1 <= 100; j1++)
            {
                for (int i = 1; i <= 100; i++)
                {
                    if (coords != null)
                    {
                        n2In1 = j1; x1out1 = coords[0]; y1out1 = coords[1]; n2Out1 = i; break;
                    }
                }
            }

            // Picks the index range copied from the first circle: n1In1=10, n2In1=40 gives 10..39
            // (30 points), n2In1=5, n1In1=40 gives 5..40 (36 points); with both indices 0 the
            // range is 0..-1 and the arc is empty.
            if (n2In1 < n1In1) { j = n2In1; k = n1In1; }
            else { j = n1In1; k = n2In1 - 1; }
            point3D[] ptsn1n2 = new point3D[k - j + 1];
            for (int i = j; i <= k; i++) ptsn1n2[i - j] = new point3D(X[i], Y[i], 0);
            #endregion

            #region find n2In2-n2Out2

            for (int i = 1; i <= 100; i++)
            {
                for (int j1 = 1; j1 <= 100; j1++)
                {
                    if (coords != null)
                    {
                        n2In2 = i; x = coords[0]; y = coords[1]; n2Out2 = j1; break;
                    }
                }
            }
            goOut = false;
            for (int j1 = 1; j1 <= 100; j1++)
            {
                for (int i = 1; i <= 100; i++)
                {
                    if (coords != null)
                    {
                        n3In1 = j1; x1out1 = coords[0]; y1out1 = coords[1]; n3Out1 = i; goOut = true; break;
                    }
                }
                if (goOut) break;
            }

            // Same ordering rule as above, applied to the second circle.
            if (n3In1 < n2In2) { l = n3In1; m = n2In2 - 1; }
            else { l = n2In2; m = n3In1 - 1; }
            point3D[] ptsn2n3 = new point3D[m - l + 1];
            for (int i = l; i <= m; i++) ptsn2n3[i - l] = new point3D(X1in1[i], Y1in1[i], 0);
            #endregion

            // Same ordering rule, applied to the third circle using the second index of each pair.
            if (n2Out1 < n3Out1) { o1 = n2Out1; o2 = n3Out1 - 1; }
            else { o1 = n3Out1; o2 = n2Out1 - 1; }
            point3D[] ptsOut2Out3 = new point3D[o2 - o1 + 1];
            for (int i = o1; i <= o2; i++) ptsOut2Out3[i - o1] = new point3D(X2in1[i], Y2in1[i], 0);

            // Here the lower index is skipped and the upper one kept, e.g. 10 and 40 give 11..40
            // on the fourth circle.
            if (n1Out1 < n2Out2) { i1 = (n1Out1 + 1); i2 = n2Out2; }
            else { i1 = (n2Out2 + 1); i2 = n1Out1; }
            point3D[] ptsn3n1 = new point3D[i2 - i1 + 1];
            for (int i = i1; i <= i2; i++) ptsn3n1[i - i1] = new point3D(X3in1[i], Y3in1[i], 0);

            // The four arcs plus two single points, (x1out1, y1out1) and (x, y); ret gets one
            // extra slot for the closing point.
            int size = ptsn1n2.Length + ptsOut2Out3.Length + 1 + ptsn2n3.Length + 1 + ptsn3n1.Length;
            point3D[] ret = new point3D[size + 1];
            for (int i = 1; i <= ptsn1n2.Length; i++) ret[i - 1] = ptsn1n2[i - 1];
            for (int i = 1; i <= ptsOut2Out3.Length; i++) ret[ptsn1n2.Length + i - 1] = ptsOut2Out3[i - 1];
            ret[ptsn1n2.Length + ptsOut2Out3.Length] = new point3D(x1out1, y1out1, 0);
            for (int i = 1; i <= ptsn2n3.Length; i++) ret[ptsn1n2.Length + ptsOut2Out3.Length + i] = ptsn2n3[i - 1];
            ret[ptsn1n2.Length + ptsOut2Out3.Length + 1 + ptsn2n3.Length] = new point3D(x, y, 0);
            for (int i = 1; i <= ptsn3n1.Length; i++) ret[ptsn1n2.Length + ptsOut2Out3.Length + 1 + ptsn2n3.Length + i] = ptsn3n1[i - 1];
            // Closes the outline with a new point built from the first one.
            ret[size] = new point3D(ret[0]);

            return ret;
        }

        /// <summary>
        /// Returns a closed circle of diameter D around (xc, yc) as 101 points, the last at 360
        /// degrees matching the first.
        /// </summary>
        static public point3D[] calcCoordsCircle(double xc, double yc, double D)
        {
            double r = D / 2;
            double n = 100;
            List<point3D> circle_points = new List<point3D>();
            // n is a double, so 360 / n is 3.6, not an integer division.
            double t = 360 / n;
            for (int i = 1; i <= (n + 1); i++)
            {
                double a = ((i - 1) * t);
                circle_points.Add(new point3D(xc + r * Math.Cos(a * Math.PI / 180), yc + r * Math.Sin(a * Math.PI / 180)));
            }
            return circle_points.ToArray();
        }

        /// <summary>
        /// Closed box outline whose bottom from x=0 to x=D is a half-circle of radius D/2 sagging
        /// below y=0, followed by the rectangle corners (B,0), (B,H), (0,H) and back to the origin.
        /// </summary>
        static public point3D[] calcCoordsScatolareFondello (double B, double H, double D)
        {
            double r = D / 2;
            // Arc points at 30, 60 and 90 degrees from each end; D=2 gives r=1, (0.134,-0.5),
            // (0.5,-0.866), the lowest point (1,-1), then the mirror images up to (2,0).
            double x1 = r- r * Math.Cos(30 * Math.PI / 180);
            double y1 = r * Math.Sin(30 * Math.PI / 180);
            double x2 = r - r * Math.Cos(60 * Math.PI / 180);
            double y2 = r * Math.Sin(60 * Math.PI / 180);
            return new point3D[]
            {
                new point3D(0, 0, 0),
                new point3D(0+x1, 0-y1, 0),
                new point3D(0+x2, 0-y2, 0),
                new point3D(r, 0-r, 0),
                new point3D(D-x2, 0-y2, 0),
                new point3D(D-x1, 0-y1, 0),
                new point3D(D, 0, 0),
                new point3D(B, 0, 0),
                new point3D(B, H, 0),
                new point3D(0, H, 0),
                new point3D(0, 0, 0),
            };
        }

    }
}
