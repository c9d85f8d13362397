/*
 * Gathers static surveying routines on plane coordinates: azimuths, the circle through three
 * points, forward and side intersections, resection, the Hansen problem, open traverses and points
 * along an alignment. Most intersection and traverse routines measure azimuths clockwise from the
 * y (north) axis using Math.Atan2(dx, dy). Many of them go through tAngle, working in gon (.cent,
 * 200 per half turn) or radians (.rad). Methods share no state except the static tAngle.b0200
 * flag, which calcPoligonaleApertaVincolata sets and which stays set for later tAngle use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    public class Topo
    {

        /// <summary>
        /// Azimuth from A to B, measured from the y axis toward x by calling Math.Atan2 with dx
        /// first.
        /// </summary>
        public static double calcDir(double xA, double yA, double xB, double yB, mAngle mode)
        {
            double dy = yB - yA;
            double dx = xB - xA;
            double dir = Math.Atan2(dx, dy);
            if (dy > 0 && dx < 0)
                dir += 2 * Math.PI;
            else if (dy < 0 && dx > 0)
                dir += Math.PI;

            // π radians is 200 gon or 180 degrees; any mode other than cent or sessadec returns
            // radians.
            if (mode == mAngle.cent)
                return dir * 200 / Math.PI;
            else if (mode == mAngle.sessadec)
                return dir * 180 / Math.PI;
            else
                return dir;

        }

        public static double calcDir(tPoint A, tPoint B, mAngle mode)
        {
            double dir = calcDir(A.x, A.y, B.x, B.y, mode);
            return dir;

        }
        /// <summary>
        /// Angle at vertex B as the plain difference between the azimuths B→A and B→C in the chosen
        /// unit; it is not normalized, so it can be negative.
        /// </summary>
        public static double calcDir(tPoint A, tPoint B, tPoint C, mAngle mode)
        {
            double a = calcDir(B.x, B.y, A.x, A.y, mode);
            double b = calcDir(B.x, B.y, C.x, C.y, mode);
            return a - b;
        }


        public static List<point3D> LoadDataFormTxt(string filename)
        {
            List<point3D> p = new List<point3D>();
            return p;
        }


        /// <summary>
        /// Fits the circle x² + y² + D·x + E·y + F = 0 through three points by solving [x y 1]·[D E
        /// F] = -(x² + y²). The centre is (-D/2, -E/2) and the radius is sqrt(D²/4 + E²/4 - F).
        /// </summary>
        public static point2D calcCerchio3p(point2D A, point2D B, point2D C, out double Raggio)
        {
            Raggio = 0;
            point2D P = new point2D();

            // Matrix indices are 1-based here. The third column of a is never set, so it holds
            // whatever the constructor's third argument puts there.
            Matrix a = new Matrix(3, 3, 1);
            Matrix b = new Matrix(3, 1);

            // Costruisco la Matrice A
            a.set(1, 1, A.x); a.set(1, 2, A.y);
            a.set(2, 1, B.x); a.set(2, 2, B.y);
            a.set(3, 1, C.x); a.set(3, 2, C.y);

            // Costruisco la Matrice B
            b.set(1, 1, -A.x * A.x - A.y * A.y);
            b.set(2, 1, -B.x * B.x - B.y * B.y);
            b.set(3, 1, -C.x * C.x - C.y * C.y);

            // Calcolo Matrice dei coefficienti
            Matrix xi = new Matrix(3, 3);
            Matrix x1 = new Matrix(3, 1);

            // x1 = a⁻¹·b holds the circle coefficients.
            xi.Inv(a);
            x1.mult(xi, b);

            // Punti caratteristici del cerchio
            double a1 = x1.get(1, 1);
            double b1 = x1.get(1, 2);
            double c1 = x1.get(1, 3);

            P.x = -a1 / 2;
            P.y = -b1 / 2;

            Raggio = Math.Sqrt(Math.Pow(-a1 / 2, 2) + Math.Pow(-b1 / 2, 2) - c1);
            return P;
        }


        /// <summary>
        ///  Calcolo intersezione in avanti in un triangolo formato dalle posizioni di due
        ///  stazioni [A,B]
        ///  conoscendo per ogni stazione l'allineamento verso due punti noti (a, b)
        /// </summary>
        public static tPoint calcIntersezioneInAvanti(tPoint A, tPoint B, tAngle a, tAngle b)
        {
            tPoint out_ = new tPoint(0, 0);
            double dE = B.E() - A.E();
            double dN = B.N() - A.N();
            // p is the azimuth of AB. AB = dE/sin(p) is its length, which needs dE ≠ 0.
            tAngle p = new tAngle(Math.Atan2(dE, dN), mAngle.rad);

            double AB = (dE / p.sin());
            // The third angle of the triangle is 200 gon - a - b, and the law of sines gives AP.
            // Example: A(0,0), B(100,0) and a = b = 50 gon give p = 100 gon, AB = 100, c = 100
            // gon, AP ≈ 70.71 and azimuth 150 gon, so P = (50, -50).
            tAngle c = new tAngle(200 - (a.cent + b.cent));
            double AP = AB * b.sin() / c.sin();
            tAngle alfa = new tAngle(p.cent + a.cent);
            double dE1 = AP * alfa.sin();
            double dN1 = AP * alfa.cos();
            out_.E(A.E() + dE1);
            out_.N(A.N() + dN1);
            return out_;

        }

        /// <summary>
        /// Calcolo intersezione in avanti laterale in un triangolo formato dalle posizioni di due
        ///  stazioni [A,B]
        ///  conoscendo per ogni stazione l'allineamento verso un punto noto e 
        ///  l'allineamento verso il punto incognito
        /// </summary>
        public static tPoint calcIntersezioneLaterale(tPoint A, tPoint B, tAngle a, tAngle p)
        {
            tPoint dd = new tPoint(0, 0);
            double dE = B.E() - A.E();
            double dN = B.N() - A.N();
            // Same scheme as calcIntersezioneInAvanti, except the known angles are a at A and p at
            // the unknown point. The angle at B is then 200 gon - a - p, and AP =
            // AB·sin(c)/sin(p); AC holds the length of AB.
            tAngle b = new tAngle(Math.Atan2(dE, dN), mAngle.rad);

            double AC = (dE / b.sin());
            tAngle c = new tAngle(200 - (a.cent + p.cent));
            double AP = AC * c.sin() / p.sin();
            tAngle alfa = new tAngle(b.cent + a.cent);
            double dE1 = AP * alfa.sin();
            double dN1 = AP * alfa.cos();
            dd.E(A.E() + dE1);
            dd.N(A.N() + dN1);
            return dd;

        }

        /// <summary>
        /// Calcola intersezione in avanti conoscendo la posizione di tre punti noti
        /// Non funziona correttamente perche' posso avere indeterminazione nella tangente...
        /// </summary>
        public static tPoint calcPothenot2(tPoint A, tPoint B, tPoint C, tAngle a, tAngle b)
        {

            double mAx = Math.Abs((B.x - A.x) / (B.y - A.y));
            double mCx = (C.x - B.x) / (C.y - B.y);

            tAngle AX = new tAngle(Math.Atan(mAx), mAngle.rad);
            tAngle CX = new tAngle(Math.Atan(mCx), mAngle.rad);

            tAngle AD = new tAngle(Math.PI - AX.rad, mAngle.rad);
            tAngle DC = new tAngle(Math.PI + CX.rad, mAngle.rad);

            // Vado a Calcolare l'angolo convesso : P
            tAngle P = new tAngle(AD.rad + Math.PI - DC.rad, mAngle.rad);

            tAngle CAD = a;

            double AS = (B.x - A.x) / Math.Sin(AD.rad);
            double DS = (C.x - B.x) / Math.Sin(DC.rad);

            // calcolo angolo d ovvero l'arcotangente di (AS*sin(B)/(DS*sin(A)))
            tAngle d = new tAngle(Math.Atan(AS * Math.Sin(b.rad) / (DS * Math.Sin(CAD.rad))), mAngle.rad);

            tAngle v2 = new tAngle((a.rad + b.rad + P.rad) / 2, mAngle.rad);


            tAngle aD = new tAngle(Math.PI - v2.rad, mAngle.rad);
            tAngle x = new tAngle(Math.Atan(Math.Tan(aD.rad) / Math.Tan(Math.PI / 4 + d.rad)), mAngle.rad);

            tAngle r = new tAngle(aD.cent);
            tAngle s1 = new tAngle(r.rad + x.rad, mAngle.rad);
            tAngle s2 = new tAngle(r.rad - x.rad, mAngle.rad);

            tAngle s3 = new tAngle(AD.rad + s1.rad, mAngle.rad);
            tAngle s4 = new tAngle(s3.rad + a.rad, mAngle.rad);
            tAngle s5 = new tAngle(s4.rad + b.rad, mAngle.rad);


            double as1 = AS * Math.Sin(s1.rad + a.rad) / Math.Sin(a.rad);
            double cs1 = DS * Math.Sin(b.rad + s2.rad) / Math.Sin(b.rad);
            double db = AS * Math.Sin(s1.rad) / Math.Sin(a.rad);

            return new tPoint(A.E() + as1 * Math.Sin(s3.rad), A.N() + as1 * Math.Cos(s3.rad));
        }



        /// <summary>
        /// Calcolo intersezione in avanti conoscendo la posizione dei tre punti noti
        /// e gli angoli alfa e beta tra i punti APB e (APC+CPB)  
        /// </summary>      
        public static tPoint calcPothenot(tPoint A, tPoint B, tPoint C, tAngle alfa, tAngle beta)
        {

            double a = A.x, b = A.y;
            double c = B.x, d = B.y;
            double e = C.x, f = C.y;

            // When tan(alfa) is near zero, the method returns (0,0) as a sentinel; it does the
            // same when q = 0.
            double T = Math.Tan(alfa.rad);
            if (Math.Abs(T) < 0.0000001)
                return new tPoint(0, 0);


            double teta = 0;
            // r/q equals tan(teta), where teta is the bearing from A toward the unknown point,
            // measured from the y axis.
            double r = (c - a) * (1 / T) + (a - e) * (1 / Math.Tan(alfa.rad + beta.rad)) + f - d;
            double q = (d - b) * (1 / Math.Tan(alfa.rad)) + (b - f) * (1 / Math.Tan(alfa.rad + beta.rad)) + c - e;

            if (q == 0)
                return new tPoint(0, 0);
            if (r == 0 && q >= 0)
                teta = 0;
            else if (r == 0 && q < 0)
                teta = Math.PI;
            else if (q == 0 && r > 0)
                teta = Math.PI / 2;
            else if (q == 0 && r < 0)
                teta = 3 * Math.PI / 2;
            else
            {
                // Atan gives (-π/2, π/2). Adding π when q < 0 and 2π to negative values puts teta
                // in [0, 2π), in the quadrant set by r and q.
                teta = Math.Atan(r / q);
                if (q < 0)
                    teta = Math.PI + teta;
                if (teta < 0)
                    teta = 2 * Math.PI + teta;
            }


            double ta = Math.Tan(teta);
            double ta_ = Math.Tan(teta + alfa.rad);
            // Setting x = a + (y - b)·tan(teta) equal to x = c + (y - d)·tan(teta + alfa) gives
            // this y, with r/q standing in for tan(teta). The line from A then gives x.
            double yC = (c - a + (b * r) / q - d * ta_) / (ta - ta_);
            double xB = a + (yC - b) * Math.Tan(teta);

            return new tPoint(xB, yC);
        }

        /// <summary>
        /// Finds two unknown points from two known points A and B and the four angles measured at
        /// the unknown points. The figure is first solved on a model whose base between the unknown
        /// points is V = 10. It is then scaled by d/c, the ratio of the true length of AB to its
        /// model length.
        /// </summary>
        public static tPoint[] calcHansen(tPoint A, tPoint B, tAngle alfa1, tAngle alfa2, tAngle beta1, tAngle beta2)
        {

            double V = 10.0;

            double xa = A.x;
            double ya = A.y;
            double xb = B.x;
            double yb = B.y;
            // Differenze con segno tra le ordinate e le ascisse
            double dx = xb - xa;
            double dy = yb - ya;
            double m1 = (dx / dy);
            double d = Math.Sqrt(Math.Pow(dx, 2) + Math.Pow(dy, 2));
            // Azimuth of AB by quadrant, from the y axis; it is set only when dx and dy are both
            // non-zero, otherwise a1 stays null.
            tAngle a1 = null;
            if (dx > 0 && dy > 0)
                a1 = new tAngle(Math.Atan(m1), mAngle.rad);
            else if (dx > 0 && dy < 0)
                a1 = new tAngle(Math.Atan(m1) + Math.PI, mAngle.rad);
            else if (dx < 0 && dy < 0)
                a1 = new tAngle(Math.Atan(m1) + Math.PI, mAngle.rad);
            else if (dx < 0 && dy > 0)
                a1 = new tAngle(Math.Atan(m1) + 2 * Math.PI, mAngle.rad);

            tAngle gamma = new tAngle(alfa1.cent - alfa2.cent);
            tAngle a2 = new tAngle(alfa1.cent + beta1.cent);
            tAngle e1 = new tAngle(alfa2.cent + beta2.cent);
            // Model sides from base V by the law of sines; then c, the model length of AB, by the
            // law of cosines with angle gamma.
            double a = V / Math.Sin(a2.rad) * Math.Sin(beta1.rad);
            double e = V / Math.Sin(e1.rad) * Math.Sin(beta2.rad);
            double c = Math.Sqrt(a * a + e * e - 2 * a * e * Math.Cos(gamma.rad));
            tAngle alfaa = new tAngle(Math.Acos((a * a + c * c - e * e) / (2 * a * c)), mAngle.rad);
            tAngle e2 = new tAngle(Math.Acos((c * c + e * e - a * a) / (2 * c * e)), mAngle.rad);
            // b and b1 are model sides scaled by d/c to real lengths, measured from A and from B.
            double b = d / c * a;
            tAngle a3 = new tAngle(a1.cent + alfaa.cent);
            double xa1 = xa + b * Math.Sin(a3.rad);
            double ya1 = ya + b * Math.Cos(a3.rad);
            double b1 = d / c * e;
            tAngle alfab;
            // Reverse azimuth B→A, obtained as a1 ± 200 gon.
            if (a1.cent > 200)
                alfab = new tAngle(a1.cent - 200);
            else
                alfab = new tAngle(a1.cent + 200);

            tAngle e3 = new tAngle(alfab.cent - e2.cent);
            double xb1 = xb + b1 * Math.Sin(e3.rad);
            double yb1 = yb + b1 * Math.Cos(e3.rad);
            double c1 = b / Math.Sin(beta1.rad) * Math.Sin(alfa1.rad);
            tAngle a4 = new tAngle(a3.cent - 200 + alfa1.cent + beta1.cent);
            double xa2 = xa + c1 * Math.Sin(a4.rad);
            double ya2 = ya + c1 * Math.Cos(a4.rad);
            double d1 = b1 / Math.Sin(beta2.rad) * Math.Sin(alfa2.rad);
            tAngle e4 = new tAngle(e3.cent - 200 + alfa2.cent + beta2.cent);
            double xb2 = xb + d1 * Math.Sin(e4.rad);
            double yb2 = yb + d1 * Math.Cos(e4.rad);


            // Each unknown point is the mean of the position reached from A and the position
            // reached from B.
            return new tPoint[] {
                new tPoint((xa1 + xb1) / 2, (ya1 + yb1) / 2),
                 new tPoint((xa2 + xb2) / 2, (ya2 + yb2) / 2)
            };
        }

        /// <summary>
        /// Calcola una poligonale aperta
        /// da due punti di partenza A,B
        /// angoli in sessangesimi di angolo : questi angoli sono orari
        /// lati in metri
        /// </summary>
        public static List<tPoint> calcPoligonaleAperta(tPoint A, tPoint B, List<tAngle> angoli, List<double> lati)
        {
            List<tPoint> list = new List<tPoint>();
            // The result starts with A and B; when the angle and side lists differ in size, only
            // these two are returned.
            list.Add(A);
            list.Add(B);


            if (angoli.Count != lati.Count)
                return list;


            double dx1 = B.x - A.x;
            double dy1 = B.y - A.y;
            // dir starts as the azimuth A→B and is updated in place, so each leg's azimuth builds
            // on the one before.
            tAngle dir = new tAngle(Math.Atan2(dx1, dy1), mAngle.rad);

            double x0 = B.x;
            double y0 = B.y;

            for (int i = 1; i <= angoli.Count; i++)
            {
                tPoint pt = new tPoint(0, 0);

                // Clockwise angle at the current vertex: new azimuth = previous + angle - 200 gon.
                // With A(0,0), B(0,100), an angle of 200 gon and a side of 50, the next point is
                // (0,150), straight ahead.
                dir.cent = dir.cent + angoli[i - 1].cent - 200;
                pt.x = lati[i - 1] * dir.sin();
                pt.y = lati[i - 1] * dir.cos();

                pt.x += x0;
                pt.y += y0;

                x0 = pt.x;
                y0 = pt.y;

                list.Add(pt);

            }
            return list;
        }
        /// <summary>
        /// Calcola una poligonale aperta vincolata
        /// da un punto di partenza A, orientata da un punto B
        /// ad un punto di arrivo F,  orientata da un altro punto G
        /// angoli in sessagesimali : questi angoli sono orari
        /// lati in metri
        /// le letture angolari sono organizzate come segue:
        /// Lettura al punto B, letture ai punti intermedi , lettura al punto F  (V1=0, V2, V4 , Vn-1)
        /// 
        /// compensazione degli angoli :
        /// verifica l'angolo di chiusura, e controlla che if(ANG_B-ANG_F)+100gon=angolo di chiusura
        /// </summary>
        public static tPoint[] calcPoligonaleApertaVincolata(tPoint A, tPoint B, List<tAngle> angoli, List<double> lati,
            tPoint F, tPoint G,
           ref double[] err)
        {
            // err is replaced with a new three-element array before any check, so on the null
            // return the caller gets zeros.
            err = new double[3];

            List<tAngle> angoliFinali = new List<tAngle>();
            List<tPoint> ptj = new List<tPoint>();




            // n sides need n + 1 angles; otherwise the method returns null.
            if (angoli.Count != lati.Count + 1)
                return null; // lista degli angoli deve essere maggiore di 1 rispetto alla lista dei lati!!

            // Sets the static tAngle.b0200 flag, which stays set for all later tAngle use.
            tAngle.b0200 = true;

            // V0 is the azimuth from B toward A, and V4 is the azimuth from G toward F.
            tAngle V0 = new tAngle(Math.Atan2(A.x -B.x , A.y -B.y), mAngle.rad);
            tAngle V4 = new tAngle(Math.Atan2(F.x - G.x, F.y - G.y), mAngle.rad);

            


            double x0 = B.x;
            double y0 = B.y;

            tAngle sum = V0;
            for (int i = 1; i <= angoli.Count; i++)
            {  
                // Each azimuth adds the next measured angle to the previous one, starting from V0;
                // the last one is the value compared with V4.
                tAngle ang = new tAngle(sum.cent + angoli[i - 1].cent);
                angoliFinali.Add(ang);
                sum = ang;
            }
            

            // er is the angular misclosure in gon. Every azimuth is shifted by the same amount,
            // er/(n + 2), where n is the number of angles.
            double er = sum.cent - V4.cent;
            double pers = er / (angoli.Count+2);
            
            for (int i = 1; i <= angoliFinali.Count; i++)
            {
                angoliFinali[i - 1].cent += pers;
            }


            // The first pass runs the corrected azimuths from B to an end point. Its difference
            // from F is the linear misclosure, which is then split equally over the sides.
            for (int i = 1; i <= lati.Count; i++)
            {
                tPoint pt1 = new tPoint(0, 0);

                pt1.x = lati[i - 1] * angoliFinali[i-1].sin();
                pt1.y = lati[i - 1] * angoliFinali[i - 1].cos();

                pt1.x += x0;
                pt1.y += y0;

                x0 = pt1.x;
                y0 = pt1.y;
            }


            double ertot_E = x0 - F.x;
            double ertot_N = y0 - F.y;

            double xera = ertot_E / lati.Count;
            double xren = ertot_N / lati.Count;

            x0 = B.x;
            y0 = B.y;

            ptj.Add(A);
            ptj.Add(B);

            // The second pass rebuilds the points with each side's share of the misclosure added.
            // It stops one side short and appends F and G instead, so two sides give A, B, one
            // computed point, F, G.
            for (int i = 1; i < lati.Count; i++)
            {
                tPoint pt2 = new tPoint(0, 0);

                pt2.x = lati[i - 1] * angoliFinali[i - 1].sin() + xera;
                pt2.y = lati[i - 1] * angoliFinali[i - 1].cos() + xren;

                pt2.x += x0;
                pt2.y += y0;

                x0 = pt2.x;
                y0 = pt2.y;

                ptj.Add(pt2);


            }

            ptj.Add(F);
            ptj.Add(G);

            // err holds the angular misclosure in gon, then the E and N misclosures in the units
            // of lati.
            err[0] = er;
            err[1] = ertot_E;
            err[2] = ertot_N;

            return ptj.ToArray();
        }

        /// <summary>
        /// Calcola la posizione in avanti di un punto in coordinate altimetriche
        /// </summary>
        public static point2D calcTrilaterazione3(point2D A, point2D B, double b, double a)
        {
            point2D p4 = new point2D();

            // b is the distance from A and a the distance from B to the new point. c is the known
            // length AB, and the law of cosines gives the angle at A.
            double c = geometry.calcDist(A.x, A.y, B.x, B.y);
            double cosT = (b * b + c * c - a * a) / (2 * b * c);
            // Clamping keeps Acos defined when the three lengths cannot form a triangle.
            if (cosT < -1) cosT = -1;
            if (cosT > 1) cosT = 1;
            double T = Math.Acos(cosT);
            p4.x = A.x + b * (cosT);
            p4.y = A.y - (b * Math.Sin(T));

            return p4;
        }

        /// <summary>
        /// Calcolo picchetto da installare su una poligonale per pk (m)
        /// p1 -> linea fatta da 89 gon in orario e +100 gon.
        /// </summary>
        public static point3D intSquadro(point3D p1, point3D p2, double progressiva)
        {
            // If either point is null, the method returns null. Otherwise the result lies
            // progressiva along p1→p2 (direction from the x axis) at z = 0: p1(0,0), p2(3,4) and
            // progressiva 10 give (6, 8).
            if (object.Equals(p1, null) || object.Equals(p2, null))
                return null;

            // Calcolo l'angolo del vettore p2-p1
            double dir = Math.Atan2(p2.y - p1.y, p2.x - p1.x);

            double dx = progressiva * Math.Cos(dir);
            double dy = progressiva * Math.Sin(dir);

            return new point3D(p1.x + dx, p1.y + dy, 0);
        }
        public static point3D Squadro(point3D p1, point3D p2, double progressiva,
                                    double squadro)
        {
            double dir = Math.Atan2(p2.y - p1.y, p2.x - p1.x);
            double dx = progressiva / Math.Cos(dir);
            double dy = progressiva / Math.Sin(dir);
            return new point3D(p1.x + dx, p1.y + dy, 0);
        }
    }
}
