/*
 * Computes plane quantities for a triangulated terrain model: the plane through three points, the
 * plan area of a triangle, and the cut and fill volumes of a triangle measured against a reference
 * height zo. volumiTri sorts the triangle by the signs of its vertex heights above zo. It computes
 * the single-vertex-above and single-vertex-below cases directly. For the other orders it calls
 * itself with the vertices reordered, so that the odd vertex comes first. Plan areas come from
 * geometry.calcArea.
 */
using System;


namespace selbeZa
{
    public class DTM
    {
        /// <summary>
        /// Restituisce l'Equazione del Piano
        /// </summary>
        public static double[] getEqPiano(point3D p1, point3D p2, point3D p3)
        {
            // d is the determinant of the system with rows [1 x y] for the three points, which is
            // twice the signed plan area; points collinear in plan give d = 0, and the divisions
            // below then yield infinities or NaN.
            double d = p1.x * p2.y + p1.y * p3.x + p3.y * p2.x - p1.y * p2.x - p3.x * p2.y - p1.x * p3.y;
            // Cramer's rule gives the plane z = a + b*x + c*y. For (0,0,1), (1,0,3) and (0,1,4), d
            // = 1 and the result is a = 1, b = 2, c = 3.
            double a = ((p3.y * p2.x - p3.x * p2.y) * p1.z + (p1.y * p3.x - p1.x * p3.y) * p2.z + (p2.y * p1.x - p2.x * p1.y) * p3.z) / d;
            double b = ((p2.y - p3.y) * p1.z + (p3.y - p1.y) * p2.z + (p1.y - p2.y) * p3.z) / d;
            double c = ((p3.x - p2.x) * p1.z + (p1.x - p3.x) * p2.z + (p2.x - p1.x) * p3.z) / d;
            // The order is constant, x coefficient, y coefficient, which is how getIsolinea
            // unpacks it.
            return new double[] { a, b, c };
        }

        public static point3D[] getIsolinea(point3D p1, point3D p2, point3D p3, double z)
        {
            double[] coeff = getEqPiano(p1, p2, p3);
            double a1 = coeff[0];
            double b1 = coeff[1];
            double c1 = coeff[2];

            point3D pt = new point3D();

            double d = b1 * (p2.x - p1.x) + c1 * (p2.y - p1.y);

            pt.x = ((a1 - z) * (p1.x - p2.x) + c1 * (p1.x * p2.y - p2.x * p1.y)) / d;
            pt.y = ((a1 - z) * (p1.y - p2.y) + b1 * (p2.x * p1.y - p1.x * p2.y)) / d;

            return null;
        }

        public static double areaTri(point3D pA, point3D pB, point3D pC)
        {
            // Plan area of the triangle from geometry.calcArea, with the same 0.01 argument that
            // volumiTri uses.
            return geometry.calcArea(new point3D[] { pA, pB, pC }, 0.01);
        }
        /// <summary>
        /// Returns {cut, fill} for the triangle relative to zo: vertices above zo add to VolSc and
        /// vertices below add to VolRip.
        /// </summary>
        public static double[] volumiTri(point3D pA, point3D pB, point3D pC, double zo)
        {
            double VolSc = 0, VolRip = 0;
            double areaTerreno = geometry.calcArea(new point3D[] { pA, pB, pC }, 0.01);
            double areaScavo = 0;

            double hA = pA.z - zo;
            double hB = pB.z - zo;
            double hC = pC.z - zo;

            // a, b and c are the plan lengths of AB, BC and AC; by the law of cosines, alfa is
            // then the angle at A and beta the angle at B.
            double a = Math.Sqrt(Math.Pow(pB.x - pA.x, 2) + Math.Pow(pB.y - pA.y, 2));
            double b = Math.Sqrt(Math.Pow(pB.x - pC.x, 2) + Math.Pow(pB.y - pC.y, 2));
            double c = Math.Sqrt(Math.Pow(pA.x - pC.x, 2) + Math.Pow(pA.y - pC.y, 2));


            // Calcolo angoli
            double alfa = Math.Acos((c * c + a * a - b * b) / (2 * c * a));
            double beta = Math.Acos((b * b + a * a - c * c) / (2 * b * a));

            /// Caso 1
            if (hA >= 0 && hB >= 0 && hC >= 0)
            {
                // Area times mean height. Triangles whose heights are all of one sign or zero end
                // in case 1 or case 2, so the later cases always have one strictly positive and
                // one strictly negative height.
                VolSc = areaTerreno * (hA + hB + hC) / 3;
            }
            /// Caso 2
            else if (hA <= 0 && hB <= 0 && hC <= 0)
            {
                VolRip = areaTerreno * Math.Abs(hA + hB + hC) / 3;
            }
            /// Caso 3
            else if (hA > 0 && hB <= 0 && hC <= 0)
            {
                // Linear interpolation of the zero crossing along AB and along AC, measured from
                // A: with hA = 2 and hB = -2, aPA = a/4*2 = a/2, the midpoint of AB.
                double aPA = (a / (Math.Abs(hA) + Math.Abs(hB))) * Math.Abs(hA);
                double cPA = (c / (Math.Abs(hA) + Math.Abs(hC))) * Math.Abs(hA);
                // Cut is the corner triangle at A (two sides and the included angle alfa), taken
                // as a pyramid of height |hA|.
                areaScavo = 0.5 * aPA * cPA * Math.Sin(alfa);
                VolSc = (0 + Math.Abs(hA)) / 3 * areaScavo;
                // Fill is split into the triangle formed by the AB crossing, B and C (using angle
                // beta) and the remaining area; each volume is area times the mean of its vertex
                // heights, which are zero at the crossings.
                double areaRip = 0.5 * (a - aPA) * b * Math.Sin(beta);
                double VolRip1 = (0 + Math.Abs(hB) + Math.Abs(hC)) / 3 * areaRip;
                double areaRestante = areaTerreno - areaScavo - areaRip;
                double VolRip2 = (0 + Math.Abs(hC)) / 3 * areaRestante;
                VolRip = VolRip1 + VolRip2;
            }
            /// Caso 4
            else if (hB > 0 && hA <= 0 && hC <= 0)
            {
                // Reordering puts the only vertex above zo first, so case 3 handles it.
                return volumiTri(pB, pA, pC, zo);
            }
            /// Caso 5
            else if (hC > 0 && hA <= 0 && hB <= 0)
            {
                return volumiTri(pC, pB, pA, zo);
            }
            /// Caso 6
            else if (hA < 0 && hB >= 0 && hC >= 0)
            {
                double aPB = a / (Math.Abs(hA) + Math.Abs(hB)) * Math.Abs(hA);
                double cPA = c / (Math.Abs(hA) + Math.Abs(hC)) * Math.Abs(hA);
                double areaRip = 0.5 * aPB * cPA * Math.Sin(alfa);

                // Mirror of case 3 with A as the only vertex below zo, so the roles of cut and
                // fill swap.
                VolRip = (0 + Math.Abs(hA)) / 3 * areaRip;
                double A1 = 0.5 * (a - aPB) * b * Math.Sin(beta);
                double V1 = (0 + Math.Abs(hB) + Math.Abs(hC)) / 3 * A1;
                double Ar2 = areaTerreno - areaRip - A1;
                double V2 = (0 + Math.Abs(hC)) / 3 * Ar2;

                VolSc = V1 + V2;
            }

            /// Caso 7
            else if (hB < 0 && hA >= 0 && hC >= 0)
            {
                // Reordering puts the only vertex below zo first, so case 6 handles it.
                return volumiTri(pB, pA, pC, zo);
                
            }
            /// Caso 8
            else if (hC < 0 && hA >= 0 && hB >= 0)
            {
                return volumiTri(pC, pB, pA, zo);
            }


            return new double[] { VolSc, VolRip };
        }
    }
}
