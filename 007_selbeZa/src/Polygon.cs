/*
 * Keeps a polygon as an ordered list of point3D vertices. The editing helpers put new vertices at
 * z = 0, and vertex indices are 1-based throughout. It splits polygons along vertex pairs and
 * repeatedly into triangles, each time choosing the cut whose two parts have the closest areas. It
 * derives a plane from the first three vertices so that heights and contour segments can be read
 * off a triangle. Area, crossing and containment tests are passed on to geometry, and static
 * helpers rotate, shrink or grow point arrays and measure cumulative length along a vertex chain.
 * calcCoeffPiano has to run before getZ, because only it sets a, b and c.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class Polygon {
        /// <summary>
        /// a, b and c hold the plane normal written by calcCoeffPiano and read by getZ; they stay
        /// zero until that call.
        /// </summary>
        public double a;
        public double b;
        public double c;
        public double d;
        /// <summary>
        /// Ordered vertices; the closing edge from the last vertex back to the first is implicit,
        /// as the edge loops in getLineaTaglio and taglia show.
        /// </summary>
        public List<point3D> vertici;
        public Polygon() {
            vertici = new List<point3D>();
            a = b = c = 0;
        }
        public Polygon(List<point3D> extvertici) {
            // A new list is built, so adding or removing vertices later does not change the
            // caller's list.
            vertici = new List<point3D>(extvertici);
        }
        
        public Polygon(point3D[] extvertici) {
            vertici = new List<point3D>();
            for (int i = 1; i <= extvertici.Length; i++) {
                vertici.Add(extvertici[i-1]);
            }
        }
        /// <summary>
        /// The parameter b hides the field b, so the plane coefficient is untouched; for x=0, y=0,
        /// b=2, h=1 the vertices are (0,0), (2,0), (2,1), (0,1).
        /// </summary>
        public void setRectangle(double x, double y, double b, double h) {
            vertici.Clear();
            vertici.Add(new point3D(x, y, 0));
            vertici.Add(new point3D(x+b, y, 0));
            vertici.Add(new point3D(x+b, y+h, 0));
            vertici.Add(new point3D(x, y+h, 0));
        }
        public void add(double x, double y) {
            vertici.Add(new point3D(x, y, 0));
        }
        public void addRel(double dx, double dy) {
            // On an empty polygon there is no previous vertex to offset from, so nothing is added.
            if (vertici.Count > 0) {
                point3D p0 = vertici[vertici.Count - 1];
                vertici.Add(new point3D(p0.x+dx,p0.y+dy,0));
            }
        }
        /// <summary>
        /// i is a 1-based vertex number; the new point is appended at the end, offset from vertex
        /// i, and only when more than i vertices exist.
        /// </summary>
        public void addRel(int i, double dx, double dy) {
            if (vertici.Count > i) {
                point3D p0 = vertici[i-1];
                vertici.Add(new point3D(p0.x + dx, p0.y + dy, 0));
            }
        }
        public void clear() {
            vertici.Clear();
        }
        public bool isTriangle() {
            return vertici.Count == 3;
        }
        public bool check() {
            return vertici.Count > 2;
        }
        /// <summary>
        /// Only x and y are passed to geometry.calcArea, so vertex heights do not affect the area.
        /// </summary>
        public double getArea() {
            double[] vx = new double[vertici.Count];
            double[] vy = new double[vertici.Count];

            for (int i =1; i <= vertici.Count;i++) {
                vx[i-1] = vertici[i-1].x;
                vy[i-1] = vertici[i-1].y;
            }
            return geometry.calcArea(vx, vy, 0.01);
        }
        /// <summary>
        /// vA and vB are 1-based and both parts keep them as the shared cut; with 5 vertices, vA=2
        /// and vB=4 give p1 = 2,3,4 and p2 = 4,5,1,2. If vA exceeds vB, p1 stays empty.
        /// </summary>
        public Polygon[] divide(int vA, int vB) {
            Polygon p1 = new Polygon();
            Polygon p2 = new Polygon();
            for (int i = vA; i <= vertici.Count; i++) {
                if (i > vB) {
                    break;
                }
                p1.vertici.Add(vertici[i - 1]);
            }
            for (int i = vB; i <= vertici.Count; i++) {
                p2.vertici.Add(vertici[i - 1]);
            }
            
            for (int i = 1; i <= vA; i++) {
                if (i > vA) {
                    break;
                }
                p2.vertici.Add(vertici[i - 1]);
            }
            return new Polygon[] { p1, p2 };
        }

        // divide il poligono scegliendo la coppia di vertici che produce aree il più possibile equilibrate
        public Polygon[] divide(int mode) {
            // Triangles and smaller polygons cannot be split further, so null is returned.
            if (vertici.Count <= 3) {
                return null;
            } else {
                // errD is the smallest area difference found so far; starting it very high lets
                // the first valid pair win.
                double errD = 1000000;
                double aCheck;
                double aArea1, aArea2;
                // (1,3) is the pair used when no candidate passes the area test below.
                int xCheck = 1, yCheck=3;
                int yCheck2;
                double polyArea = getArea();
                for (int x = 1; x <= vertici.Count; x++) {
                    for (int y=x+1; y <= vertici.Count; y++) { 
                        if (y <= vertici.Count) {
                            yCheck2 = y;
                        }
                        else {
                            yCheck2 = y - vertici.Count;
                        }
                        // Every pair x < y is tried, including adjacent vertices; the area test
                        // below discards the degenerate results.
                        Polygon[] apoly = divide(x, yCheck2);
                        aArea1 = apoly[0].getArea();
                        aArea2 = apoly[1].getArea();
                        // A cut whose pieces together exceed the whole area, or that leaves a
                        // piece with zero or negative area, is skipped, so only cuts consistent
                        // with the original area compete.
                        if (aArea1 + aArea2 > polyArea || aArea1 <= 0 || aArea2 <= 0) {
                            continue;
                        }
                        // With a whole area of 10, pieces of 4 and 6 score 2 while pieces of 5 and
                        // 5 score 0 and are preferred.
                        aCheck = Math.Abs(aArea2 - aArea1);
                        if (aCheck < errD) {
                            xCheck = x;
                            yCheck = yCheck2;
                            errD = aCheck;
                        }
                    }
                }               
                // The winning split is rebuilt here rather than kept from the loop.
                return divide(xCheck, yCheck);
            }
            
        }
        // calcola il piano per il poligono
        public bool calcCoeffPiano() {
            if (vertici.Count < 3)
                return false;
            double p1x = vertici[0].x;
            double p1y = vertici[0].y;
            double p1z = vertici[0].z;
            double p2x = vertici[1].x;
            double p2y = vertici[1].y;
            double p2z = vertici[1].z;
            double p3x = vertici[2].x;
            double p3y = vertici[2].y;
            double p3z = vertici[2].z;
            a = (p2y - p1y) * (p3z - p1z) - (p2z - p1z) * (p3y - p1y);
            b = -((p2x - p1x) * (p3z - p1z) - (p2z - p1z) * (p3x - p1x));
            c = (p2x - p1x) * (p3y - p1y) - (p2y - p1y) * (p3x - p1x);
            if (a != 0 || b != 0 || c != 0)
                return true;
            return false;
        }
        // funzione che calcola la Z nel piano dati x e y
        // z = z0 - (a*(x-x0)+b*(y-y0)) / c
        public double getZ(double x, double y) {            
            double x0 = vertici[0].x;
            double y0 = vertici[0].y;
            double z0 = vertici[0].z;
            if (c != 0) {        
                return z0 - (a * (x - x0) + b * (y - y0))/c;
            }
            return z0;
        }
        public point3D getVertice(int lato, int estremo) {
            // lato is a 1-based edge number and estremo 2 selects its end vertex, any other value
            // its start; lato 2 with estremo 2 reads vertici[2]. Indices do not wrap back to
            // vertex 0.
            int indice = lato - 1;
            if (estremo == 2)
                indice +=1;
            return vertici[indice];
        }
        /// <summary>
        /// Finds the segment where the horizontal plane z = zi crosses the triangle formed by the
        /// first three vertices, or null when there is no such segment.
        /// </summary>
        public retta getIsolivello(double zi) {
            double p1x = vertici[0].x;
            double p1y = vertici[0].y;
            double p1z = vertici[0].z;
            double p2x = vertici[1].x;
            double p2y = vertici[1].y;
            double p2z = vertici[1].z;
            double p3x = vertici[2].x;
            double p3y = vertici[2].y;
            double p3z = vertici[2].z;
            // det is twice the signed XY area of the triangle; zero means its projection is a
            // line, so no linear height function exists.
            double det = p1x * p2y + p1y * p3x + p3y * p2x - p1y * p2x - p3x * p2y - p1x * p3y;
            if (det == 0) {
                return null;
            }
            // invEps, invKsi and invEta are the solution of z = invEps + invKsi·x + invEta·y
            // through the three vertices, found by Cramer's rule.
            double invEps = ((p3y * p2x - p3x * p2y) * p1z + (p1y * p3x - p1x * p3y) * p2z + (p2y * p1x - p2x * p1y) * p3z) / det;
            double invKsi = ((p2y - p3y) * p1z + (p3y - p1y) * p2z + (p1y - p2y) * p3z) / det;
            double invEta = ((p3x - p2x) * p1z + (p1x - p3x) * p2z + (p2x - p1x) * p3z) / det;

            // Intersects the line through P1 and P2 with the contour invEps + invKsi·x + invEta·y
            // = zi; det1 is that height function's gradient dotted with the edge direction.
            double det1 = invKsi * (p2x - p1x) + invEta * (p2y - p1y);
            double int12x = ((invEps - zi) * (p1x - p2x) + invEta * (p1x * p2y - p2x * p1y)) / det1;
            double int12y = ((invEps - zi) * (p1y - p2y) + invKsi * (p2x * p1y - p1x * p2y)) / det1;
            //ora verifico se il punto immaginario è all'interno del triangolo
            bool b12In = isPointInTriangolo(int12x, int12y) >= 0;
            // The edge straddles zi when its end heights lie on opposite sides of zi or one equals
            // it: p1z=2, p2z=5, zi=3 gives (−1)(2) ≤ 0.
            bool b12 = (p1z - zi) * (p2z - zi) <= 0;
            
            double det2 = invKsi * (p3x - p2x) + invEta * (p3y - p2y);
            double int23x = ((invEps - zi) * (p2x - p3x) + invEta * (p2x * p3y - p3x * p2y)) / det2;
            double int23y = ((invEps - zi) * (p2y - p3y) + invKsi * (p3x * p2y - p2x * p3y)) / det2;
            bool b23In = isPointInTriangolo(int23x, int23y) >= 0;
            bool b23 = (p3z - zi) * (p2z - zi) <= 0;

            double det3 = invKsi * (p1x - p3x) + invEta * (p1y - p3y);
            double int31x = ((invEps - zi) * (p3x - p1x) + invEta * (p3x * p1y - p1x * p3y)) / det3;
            double int31y = ((invEps - zi) * (p3y - p1y) + invKsi * (p1x * p3y - p3x * p1y)) / det3;
            bool b31In = isPointInTriangolo(int31x, int31y) >= 0;
            bool b31 = (p1z - zi) * (p3z - zi) <= 0;
            
            // Edge pairs are tried in the order 12–23, 12–31, 23–31, and the first pair where both
            // edges straddle zi and both points fall in the triangle gives the segment.
            if (b12 && b23 && b12In && b23In)
                return new retta(int12x, int12y, int23x, int23y, true);
            if (b12 && b31 && b12In && b31In)
                return new retta(int12x, int12y, int31x, int31y, true);
            if (b23 && b31 && b23In && b31In)
                return new retta(int23x, int23y, int31x, int31y, true);            
            return null;
        }
        /// <summary>
        /// Returns a list that starts with the given polygon and ends with the pieces left after no
        /// more splits can be made. The input object is not modified.
        /// </summary>
        public static List<Polygon> makeTriangoli(Polygon polygon) {
            List<Polygon> triangoli = new List<Polygon>();
            
            triangoli.Add(polygon);
            bool diviso;
            do {
                diviso = false;
                foreach (Polygon pol in triangoli) {
                    if (!pol.isTriangle()) {
                        // Each piece is split by the balanced divide; a piece for which divide
                        // returns null stays in the list as it is.
                        Polygon[] apoly = pol.divide(0);
                        if (!Equals(apoly, null)) {
                            if (apoly.Length == 2) {
                                triangoli.Remove(pol);
                                triangoli.Add(apoly[0]);
                                triangoli.Add(apoly[1]);
                                diviso = true;
                                // Leaving the foreach right after Remove/Add is needed, because
                                // changing a List while it is being enumerated makes the next step
                                // throw; the do loop then rescans from the start.
                                break;
                            }                            
                        }
                    }
                }                
            } while (diviso);
            return triangoli;
        }
        public static int segno(point3D a, point3D b, point3D p) {
            // f is the cross product (b−a)×(p−a), positive when p lies left of a→b; a=(0,0),
            // b=(1,0), p=(0,1) gives f=1. Values within 0.00001 of zero count as on the line.
            double f = p.x * (a.y - b.y) - p.y * (a.x - b.x) + a.x * b.y - a.y * b.x;
            if (Math.Abs(f) < 0.00001) {
                return 0;
            }
            if (f > 0) {
                return 1;
            }
            return -1;
        }
        public static int isPointInTriangolo(point3D a, point3D b, point3D c, point3D p) {
            // Each product compares the side of p with the side of the opposite vertex for one
            // edge. A negative product means they are on opposite sides, so the result is -1.
            int d1 = segno(a, b, c) * segno(a, b, p);
            int d2 = segno(b, c, a) * segno(b, c, p);
            int d3 = segno(c, a, b) * segno(c, a, p);
            if (d1 < 0 || d2 < 0 || d3 < 0) {
                return -1;
            }
            // A point on an edge still returns 1 when another product is positive, e.g. (0.5,0) in
            // (0,0),(1,0),(0,1); 0 comes only when all three products are zero.
            if (d1 > 0 || d2 > 0 || d3 > 0) {
                return 1;
            }
            return 0;
        }
        public int isPointInTriangolo(point3D p) {
            // Only the first three vertices are used, so the result is meaningful for triangles.
            return isPointInTriangolo(vertici[0], vertici[1], vertici[2], p);
        }
        public int isPointInTriangolo(double x, double y) {
            return isPointInTriangolo(vertici[0], vertici[1], vertici[2], new point3D(x, y));
        }
        /// <summary>
        /// Returns the first triangle containing or touching the point, so a point on a shared edge
        /// goes to the earlier entry; returns null when none match.
        /// </summary>
        public static Polygon getTriangoloFromPoint(List<Polygon> triangoli, double x, double y) {
            point3D p = new point3D(x, y, 0);
            foreach (Polygon polygon in triangoli) {
                if (isPointInTriangolo(polygon.vertici[0], polygon.vertici[1], polygon.vertici[2], p) >= 0) {
                    return polygon;
                }
            }
            return null;
        }
        //ruota l'elenco dei vertici del poligono in modo che la prima coppia di coordinate equivalga a quella minore per somma delle coordinate
        public static point3D[] trasform2Standard(point3D[] points) {
            if (Equals(points, null)) {
                return points;
            }
            if (points.Length < 3) {
                return points;
            }
            int index = 1;
            point3D lasto = points[index-1];
            double v = lasto.x + lasto.y;
            for (int i = 2; i <= points.Length; i++) {
                double vv = points[i-1].x + points[i-1].y;
                if (vv < v) {
                    index = i;
                    v = vv;
                    lasto = points[index-1];
                }
            }
            if (index == 1) {
                return points;
            }
            point3D[] aout = new point3D[points.Length];
            int indexOut2 = 1;
            for (int i = index; i <= points.Length; i++) {
                aout[indexOut2-1] = points[i-1];
                indexOut2 +=1;
            }
            for (int i = 1; i < index; i++) {
                aout[indexOut2-1] = points[i-1];
                indexOut2 +=1;
            }

            return aout;
        }
        /// <summary>
        /// indexToRemove is 1-based. The input array is returned unchanged when it is null, when
        /// the index is out of range, or when it has 3 or fewer points, so a triangle never loses a
        /// vertex.
        /// </summary>
        public static point3D[] removeVertex(point3D[] points, int indexToRemove)
        {
            if (Equals(points, null))
            {
                return points;
            }
            if (points.Length <= 3)
            {
                return points;
            }
            if (indexToRemove < 1 || indexToRemove > points.Length)
            {
                return points;
            }

            point3D[] aout = new point3D[points.Length-1];
            int indexOut2 = 1;
            for (int i = 1; i <= points.Length; i++)
            {
                if (i!= indexToRemove)
                {
                    aout[indexOut2 - 1] = points[i - 1];
                    indexOut2+=1;
                }
            }
            return aout;
        }
        /// <summary>
        /// Places (x, y, 0) after the 1-based vertex indexAfter: [A,B,C] with indexAfter 1 gives
        /// [A,P,B,C], and indexAfter equal to the length appends. Null or out-of-range input is
        /// returned as it is.
        /// </summary>
        public static point3D[] insertVertex(point3D[] points, int indexAfter, double x, double y) {
            if (Equals(points, null))
            {
                return points;
            }
            if (indexAfter < 1 || indexAfter > points.Length)
            {
                return points;
            }

            point3D[] aout = new point3D[points.Length + 1];
            int indexOut2 = 1;
            for (int i = 1; i <= points.Length; i++)
            {
                aout[indexOut2 - 1] = points[i-1];
                indexOut2+=1;
                if (i == indexAfter)
                {
                    aout[indexOut2 - 1] = new point3D(x,y,0);
                    indexOut2+=1;
                }
            }
            return aout;
        }
        // restituisce True se il poligono passato come parametro si trova all'estrno dell'area definita da this
        // il limite (this) può comprendere il poligono di prova (polyOut) ma non intersecarlo
        public bool isInternal(Polygon polyOut) {
            if (geometry.interseca(this, polyOut))
            {
                return false;
            }
            double[] sbox = geometry.calcGeometriaPoligono(vertici.ToArray());
            if (geometry.isPointInArea(polyOut.vertici.ToArray(), sbox[1], sbox[2])) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same point test as isInternal, but without first rejecting polygons whose boundaries
        /// cross.
        /// </summary>
        public bool isGInternal(Polygon polyOut) {
            double[] sbox = geometry.calcGeometriaPoligono(vertici.ToArray());
            if (geometry.isPointInArea(polyOut.vertici.ToArray(), sbox[1], sbox[2])) {
                return true;
            }
            return false;
        }
        // corrisponde ad intersezane tratto tra i due polgoni e ritorna True o False
        public bool interseca(Polygon polyOut) {
            return geometry.interseca(this, polyOut);
        }
        /// <summary>
        /// Returns 0 when the boundaries cross and -1 when this polygon's sbox point lies inside
        /// polyOut. It returns 1 otherwise.
        /// </summary>
        public int compare(Polygon polyOut) {
            if (geometry.interseca(this, polyOut))
            {
                return 0;
            }
            double[] sbox = geometry.calcGeometriaPoligono(vertici.ToArray());
            if (geometry.isPointInArea(polyOut.vertici.ToArray(), sbox[1], sbox[2])) {
                return -1;
            }
            return 1;
        }
        // Verifica se ci sono intersezioni tra il poligono e un rettangolo
        // restituisce l'aree che è contenuta o l'intersezione stessa
        public double intersecaRect(double x, double y, double B, double H) {
            // costruisco il rettangolo
            Polygon p = new Polygon();
            p.setRectangle(x, y, B, H);
            // poi tra i poligoni
            if (geometry.interseca(this, p)) {
                return B * H / 2;
            }
            double[] sbox = geometry.calcGeometriaPoligono(vertici.ToArray());
            if (geometry.isPointInArea(p.vertici.ToArray(), sbox[1], sbox[2]))
            {
                return B * H;
            }
            return 0;
        }
        /// <summary>
        /// Returns [minX, maxX, minY, maxY]; an empty polygon gives four zeros.
        /// </summary>
        public double[] getBox() {
            double[] bbox = new double[4];
            if (vertici.Count == 0) {
                return bbox;
            }
            bbox[0] = vertici[0].x;
            bbox[1] = vertici[0].x;
            bbox[2] = vertici[0].y;
            bbox[3] = vertici[0].y;
            foreach (point3D p in vertici) {
                if (p.x < bbox[0]) {
                    bbox[0] = p.x;
                }
                if (p.x > bbox[1]) {
                    bbox[1] = p.x;
                }
                if (p.y < bbox[2]) {
                    bbox[2] = p.y;
                }
                if (p.y > bbox[3]) {
                    bbox[3] = p.y;
                }
            }
            return bbox;
        }
        /// <summary>
        /// Returns the smallest distance from r's first point to the places where r crosses this
        /// polygon, or -1 when there is no crossing. true is the same b3D flag that getProg passes
        /// to geometry.getDist.
        /// </summary>
        public double getDmin2Retta(retta r) {
            point3D p2 = r.getFirstPoint();
            point3D[] treti = geometry.intersecaPoly(vertici.ToArray(),r);
            if (Equals(treti, null)) {
                return -1;
            }
            if (treti.Length == 0) {
                return -1;
            }
            double d = geometry.getDist(p2, treti[0], true);
            foreach (point3D p0 in treti) {
                double dd = geometry.getDist(p2, p0, true);
                if (dd < d) {
                    d = dd;
                }
            }
            return d;
        }
        /// <summary>
        /// Walks each edge of boundary, including the closing one, and gathers the parts lying in
        /// this polygon, which checkPointInArea ≥ 0 marks as inside or on it. A fully inside edge
        /// adds both ends; one crossing adds the crossing plus the inside ends, crossing first only
        /// while the list is empty; two crossings add both. More than two returns null, and the
        /// result goes through geometry.compactPoly.
        /// </summary>
        public point3D[] getLineaTaglio(Polygon boundary) {
            int check1, check2;
            // p1, p2 and lato are overwritten with set on every edge, so pout receives new point3D
            // instances built from them instead.
            point3D p1 = new point3D();
            point3D p2 = new point3D();

            retta lato = new retta(0,0,0,0,true);

            List <point3D> pout = new List<point3D>();
            for (int i = 1; i <= boundary.vertici.Count;i++) {
                if(i<boundary.vertici.Count) {
                    p1.set(boundary.vertici[i-1].x, boundary.vertici[i-1].y, 0);
                    p2.set(boundary.vertici[i].x, boundary.vertici[i].y, 0);
                }
                else {
                    p1.set(boundary.vertici[i-1].x, boundary.vertici[i-1].y, 0);
                    p2.set(boundary.vertici[0].x, boundary.vertici[0].y, 0);
                }
                check1 = geometry.checkPointInArea(vertici.ToArray(), p1);
                check2 = geometry.checkPointInArea(vertici.ToArray(), p2);
                lato.set(p1, p2, true);
                point3D[] pts = geometry.intersecaPoly(vertici.ToArray(), lato);
                if (pts.Length == 0) {
                    if (check1 >= 0 && check2 >= 0) {
                        pout.Add(new point3D(p1));
                        pout.Add(new point3D(p2));
                    }
                }
                else {
                    if (pts.Length == 1) {
                        if (pout.Count == 0) {
                            pout.Add(pts[0]);
                            if (check1 >= 0) {
                                pout.Add(new point3D(p1));
                            }
                            if (check2 >= 0) {
                                pout.Add(new point3D(p2));
                            }
                        }
                        else {
                            if (check1 >= 0)
                                pout.Add(new point3D(p1));
                            if (check2 >= 0)
                                pout.Add(new point3D(p2));
                            pout.Add(pts[0]);
                        }
                    }
                    else if (pts.Length == 2) {
                        pout.Add(pts[0]);
                        pout.Add(pts[1]);
                    }
                    else {
                        return null;
                    }
                }                                
            }
            return (geometry.compactPoly(pout.ToArray()));
        }
        /// <summary>
        /// Funzione che taglia il poligono attuale, riferimento passato, in base ad una linea passata come parametro.
        /// Restituisce due poligoni, il primo compreso rispetto alla linea di taglio proiettata dal primo vertice, il secondo il contrario
        /// </summary>
        /// <param name="linea_taglio"></param>
        /// <returns></returns>
        public Polygon[] taglia(point3D[] linea_taglio) {
            if (linea_taglio.Length < 2) {
                return null;
            }

            retta r = new retta(0, 0, 0, 0, true);
            int index=0;
            int index2=0;
            double distCheck;
            // Starting at 1 means an edge is chosen only within 1 unit. Once a distance drops to
            // 0.001 or less, later edges can no longer replace it.
            double distValue1 = 1;
            double distValue2 = 1;
            point3D fine_taglio = new point3D(linea_taglio[0]);
            point3D inizio_taglio = new point3D(linea_taglio[linea_taglio.Length-1]);
            for (int i = 1; i <= vertici.Count; i++) {
                if (i < vertici.Count) {
                    r.set(vertici[i-1], vertici[i], true);
                }
                else {
                    r.set(vertici[i-1], vertici[0], true);
                }
                distCheck = Math.Abs(r.getDistPunto(fine_taglio));
                if ((distCheck <  distValue1) && (distValue1 >0.001)) {
                    distValue1 = distCheck;
                    index = i;
                }
                distCheck = Math.Abs(r.getDistPunto(inizio_taglio));
                if ((distCheck < distValue2) && (distValue2 > 0.001)) {
                    distValue2 = distCheck;
                    index2 = i;
                }
            }
            // null is returned when an end lies farther than 1 unit from every edge or when both
            // ends fall on the same edge.
            if ((index == 0) || (index2 == 0)) {
                return null;
            }
            if (index == index2) {
                return null;                
            }

            Polygon[] outpolys = new Polygon[2];
            outpolys[0] = new Polygon();
            outpolys[1] = new Polygon();
            // Reversing the line and swapping the indices makes index < index2 with
            // linea_taglio[0] on edge index, which the assembly below relies on.
            if (index2 < index) {
                List<point3D> linea_taglioruota = new List<point3D>(linea_taglio);
                linea_taglioruota.Reverse();
                linea_taglio = linea_taglioruota.ToArray();
                int itemp = index;
                index = index2;
                index2 = itemp;
            }
            for (int i = 1; i <= index; i++) {
                outpolys[0].vertici.Add(new point3D(vertici[i-1]));
            }
            for (int i = 1; i <= linea_taglio.Length; i++) {
                outpolys[0].vertici.Add(new point3D(linea_taglio[i - 1]));
            }
            for (int i = index2+1; i <= vertici.Count; i++) {
                outpolys[0].vertici.Add(new point3D(vertici[i - 1]));
            }
            for (int i = index+1; i <=index2; i++) {
                outpolys[1].vertici.Add(new point3D(vertici[i - 1]));
            }
            for (int i = 1; i <= linea_taglio.Length; i++) {
                outpolys[1].vertici.Add(new point3D(linea_taglio[linea_taglio.Length - i]));
            }
            return outpolys;
        }
        // voglio verificare se il poligono attuale interseca il segmento passato come parametro
        // restituisce il segmento come percorso all'interno del poligono attuale
        public double[] clip(double x1, double y1, double x2, double y2) {
            //controllo se abbiamo due punti interni o esterni
            double[] outs = null;
            bool firstIn = geometry.isPointInArea(vertici.ToArray(), x1, y1);
            bool secondIn = geometry.isPointInArea(vertici.ToArray(), x2, y2);
            if ((firstIn) && (secondIn)) {
                outs = new double[4];
                outs[0] = x1;
                outs[1] = y1;
                outs[2] = x2;
                outs[3] = y2;
            }
            else if ((firstIn && !secondIn) || (!firstIn && secondIn)) {                
                retta r = new retta(x1, y1, x2, y2, true);
                point3D[] pts = geometry.intersecaPoly(vertici.ToArray(), r);
                if (!Equals(pts, null)) {
                    if (pts.Length == 1) {
                        outs = new double[4];
                        outs[0] = pts[0].x;
                        outs[1] = pts[0].y;
                        if (firstIn) {
                            outs[2] = x1;
                            outs[3] = y1;
                        }
                        else if (secondIn) {
                            outs[2] = x2;
                            outs[3] = y2;
                        }
                    }
                    if (pts.Length == 2) {
                        outs = new double[4];
                        outs[0] = pts[0].x;
                        outs[1] = pts[0].y;
                        outs[2] = pts[1].x;
                        outs[3] = pts[1].y;
                    }
                }
            }                        
            return outs;
        }
        /// <summary>
        /// Writes x ch y for each vertex, with ch also between vertices. The custom format "#.##"
        /// keeps up to two decimals, drops a leading zero and prints nothing for zero, so (1.234,
        /// 0.5) with ';' becomes "1.23;.5".
        /// </summary>
        public string ToString(char ch) {
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            foreach (point3D p in vertici) {
                if (str.Length > 0) {
                    str.Append(ch);
                }
                str.Append(p.x.ToString("#.##") + ch +p.y.ToString("#.##"));
            }
            return str.ToString();
        }

        // data una lista di vertici restituisce la progressiva per raggiungere il vertice v(i)
        // a partire dal v(0) dove:
        // se la lista è composta da 10 vertici v = (0,1,...,9)
        public static double getProg(point3D[] coords, int v, bool b3D) {
            double prog=0;
            for (int i=1;i<=coords.Length;i++) {
                if (i>1) {
                    prog+= geometry.getDist(coords[i-1], coords[i-2], b3D);
                }
                if (i==v) {
                    break;
                }
            }
            return prog;
        }
        /// <summary>
        /// v1 and v2 are 1-based and 0 for either gives 0; otherwise the result is the Atan2 angle
        /// in radians from v1 to v2, e.g. (0,0) to (0,2) gives π/2.
        /// </summary>
        public static double getAlfaR(point3D[] coords, int v1, int v2) {
            if ((v1 == 0) || (v2 == 0)) {
                return 0;
            }
            return Math.Atan2(coords[v2-1].y - coords[v1-1].y, coords[v2-1].x - coords[v1-1].x);
        }
        /// <summary>
        /// Returns the 1-based vertex starting the segment that holds prog, counting the closing
        /// edge, with both values rounded to 2 decimals. For a unit square, prog 2.5 gives 3, and
        /// prog 1 gives 2 because a point on a vertex belongs to the next segment. prog at or
        /// beyond the perimeter gives 0.
        /// </summary>
        public static int getPrecVertexByProg(point3D[] coords, double prog, bool b3D) {
            double progr = 0;
            if (prog == 0)
            {
                return 1;
            }
            for (int i = 1; i <= coords.Length + 1; i++)
            {
                if (i > 1 && i <= coords.Length)
                {
                    progr += geometry.getDist(coords[i - 1], coords[i - 2], b3D);
                }
                else if (i > 1)
                {
                    // è una chiusura
                    progr += geometry.getDist(coords[0], coords[i - 2], b3D);
                }
                if (Math.Round(progr, 2) > Math.Round(prog, 2))
                {
                    return (i - 1);
                }
            }
            return 0;
        }
    }
}
