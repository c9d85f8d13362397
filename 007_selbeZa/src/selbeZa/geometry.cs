using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Geometria piana: distanze, angoli, aree, baricentri, intersezioni e punti interni.
    /// Gli angoli sono in radianti (calcGeometriaPolilinea a parte, che dà gradi). Un poligono è
    /// l'elenco dei suoi vertici: il lato che chiude sull'ultimo vertice è sottinteso e un ultimo
    /// vertice uguale al primo non cambia nulla. Le quote z contano solo dove il nome lo dice
    /// (calcDist3D, getDist con b2D false).
    /// </summary>
    public class geometry
    {
        /// <summary>
        /// tolleranza sulle coordinate e sulle progressive
        /// </summary>
        public const double PREC = 0.001;

        /// <summary>
        /// da gradi a radianti
        /// </summary>
        public const double grd2rad = Math.PI / 180.0;

        const double eps = 1e-9;

        #region distanze e angoli
        /// <summary>
        /// distanza tra due punti; con b2D solo in pianta, altrimenti anche con la z
        /// </summary>
        public static double getDist(point3D p1, point3D p2, bool b2D)
        {
            if (b2D)
                return calcDist(p1.x, p1.y, p2.x, p2.y);
            return calcDist3D(p1, p2);
        }

        public static double getDist(point3D p1, point3D p2)
        {
            return getDist(p1, p2, false);
        }

        public static double getDist(double x1, double y1, double x2, double y2)
        {
            return calcDist(x1, y1, x2, y2);
        }

        public static double calcDist(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }

        /// <summary>
        /// distanza in pianta
        /// </summary>
        public static double calcDist(point3D p1, point3D p2)
        {
            return calcDist(p1.x, p1.y, p2.x, p2.y);
        }

        public static double calcDist3D(point3D p1, point3D p2)
        {
            return Math.Sqrt((p2.x - p1.x) * (p2.x - p1.x) + (p2.y - p1.y) * (p2.y - p1.y) + (p2.z - p1.z) * (p2.z - p1.z));
        }

        /// <summary>
        /// direzione da (x1,y1) verso (x2,y2), in radianti dall'asse x in senso antiorario
        /// (tra -PI e PI)
        /// </summary>
        public static double calcAngle(double x1, double y1, double x2, double y2)
        {
            return Math.Atan2(y2 - y1, x2 - x1);
        }

        /// <summary>
        /// angolo al vertice b, in radianti tra 0 e 2PI, misurato in senso orario dalla direzione
        /// b-a alla direzione b-c (angolo al vertice di una poligonale, x = Est, y = Nord)
        /// </summary>
        public static double getVertexAngleRAD(point3D a, point3D b, point3D c)
        {
            double azA = Math.Atan2(a.x - b.x, a.y - b.y);
            double azC = Math.Atan2(c.x - b.x, c.y - b.y);
            double ang = azC - azA;
            while (ang < 0) ang += 2 * Math.PI;
            while (ang >= 2 * Math.PI) ang -= 2 * Math.PI;
            return ang;
        }

        /// <summary>
        /// coordinate globali del punto p dato nel riferimento con origine o ruotato di ang
        /// (radianti) attorno a z; la z di p si somma a quella di o
        /// </summary>
        public static point3D trasformCoords(point3D o, double ang, point3D p)
        {
            double c = Math.Cos(ang), s = Math.Sin(ang);
            return new point3D(o.x + p.x * c - p.y * s, o.y + p.x * s + p.y * c, o.z + p.z);
        }

        /// <summary>
        /// pendenze lungo gli assi globali X e Y { dz/dX, dz/dY } di un piano che ha pendenza ix
        /// lungo l'asse locale x e iy lungo l'asse locale y, con il riferimento locale ruotato di
        /// ang (radianti)
        /// </summary>
        public static double[] calcInclinazioniPianoInclinato(double ang, double ix, double iy)
        {
            double c = Math.Cos(ang), s = Math.Sin(ang);
            return new double[] { ix * c - iy * s, ix * s + iy * c };
        }
        #endregion

        #region polilinee
        /// <summary>
        /// lunghezza in pianta della polilinea aperta
        /// </summary>
        public static double calcLenPolilinea(point3D[] points)
        {
            return getLung(points, true);
        }

        /// <summary>
        /// lunghezza della polilinea aperta; con b2D solo in pianta
        /// </summary>
        public static double getLung(point3D[] points, bool b2D)
        {
            double l = 0;
            if (points == null)
                return l;
            for (int i = 2; i <= points.Length; i++)
                l += getDist(points[i - 2], points[i - 1], b2D);
            return l;
        }

        /// <summary>
        /// { lunghezza, x, y, angolo in gradi } della polilinea: x,y è il punto a metà della
        /// lunghezza e l'angolo è la direzione del tratto che lo contiene (per etichette e frecce).
        /// Null senza punti.
        /// </summary>
        public static double[] calcGeometriaPolilinea(double[] x, double[] y)
        {
            if (x == null || y == null || x.Length == 0 || y.Length < x.Length)
                return null;
            int n = x.Length;
            double l = 0;
            for (int i = 2; i <= n; i++)
                l += calcDist(x[i - 2], y[i - 2], x[i - 1], y[i - 1]);
            if (n == 1)
                return new double[] { 0, x[0], y[0], 0 };

            double half = l / 2, prog = 0;
            for (int i = 2; i <= n; i++)
            {
                double d = calcDist(x[i - 2], y[i - 2], x[i - 1], y[i - 1]);
                if (prog + d >= half || i == n)
                {
                    double t = d > 0 ? (half - prog) / d : 0;
                    double ang = calcAngle(x[i - 2], y[i - 2], x[i - 1], y[i - 1]) / grd2rad;
                    return new double[] { l, x[i - 2] + t * (x[i - 1] - x[i - 2]), y[i - 2] + t * (y[i - 1] - y[i - 2]), ang };
                }
                prog += d;
            }
            return new double[] { l, x[0], y[0], 0 };
        }

        /// <summary>
        /// toglie i vertici che ripetono il precedente (entro PREC)
        /// </summary>
        public static point3D[] compactPoly(point3D[] points)
        {
            if (points == null)
                return null;
            List<point3D> ret = new List<point3D>();
            foreach (point3D p in points)
            {
                if (p == null)
                    continue;
                if (ret.Count > 0 && calcDist(ret[ret.Count - 1], p) < PREC)
                    continue;
                ret.Add(p);
            }
            return ret.ToArray();
        }

        /// <summary>
        /// punti d'intersezione (senza ripetizioni) tra due polilinee aperte
        /// </summary>
        public static point2D[] intersecaPolilinee(point2D[] p1, point2D[] p2)
        {
            List<point2D> ret = new List<point2D>();
            if (p1 == null || p2 == null)
                return ret.ToArray();
            for (int i = 2; i <= p1.Length; i++)
            {
                retta a = new retta(p1[i - 2], p1[i - 1], true);
                for (int j = 2; j <= p2.Length; j++)
                {
                    double[] q = a.interseca(new retta(p2[j - 2], p2[j - 1], true));
                    if (q != null && !ret.Any(r => calcDist(r.x, r.y, q[0], q[1]) < PREC))
                        ret.Add(new point2D(q[0], q[1]));
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// progressive in pianta, in ordine crescente, dei punti in cui la polilinea line
        /// attraversa il contorno del poligono
        /// </summary>
        public static double[] intersezioniPolilineaConPoligono(point3D[] line, point3D[] poligono)
        {
            List<double> ret = new List<double>();
            if (line == null || poligono == null)
                return ret.ToArray();
            double prog = 0;
            for (int i = 2; i <= line.Length; i++)
            {
                foreach (point3D q in intersecaPoly(poligono, new retta(line[i - 2], line[i - 1], true)))
                {
                    double p = prog + calcDist(line[i - 2], q);
                    if (!ret.Any(r => Math.Abs(r - p) < PREC))
                        ret.Add(p);
                }
                prog += calcDist(line[i - 2], line[i - 1]);
            }
            ret.Sort();
            return ret.ToArray();
        }

        /// <summary>
        /// area sotto il profilo y(x) (vertici in x crescente) tra le ascisse x1 e x2; fuori dal
        /// profilo non si conta nulla
        /// </summary>
        public static double getAreaProfilo(point2D[] profilo, double x1, double x2)
        {
            if (profilo == null || profilo.Length < 2)
                return 0;
            double a = Math.Min(x1, x2), b = Math.Max(x1, x2);
            double area = 0;
            for (int i = 2; i <= profilo.Length; i++)
            {
                point2D p = profilo[i - 2], q = profilo[i - 1];
                double lo = Math.Max(Math.Min(p.x, q.x), a);
                double hi = Math.Min(Math.Max(p.x, q.x), b);
                if (hi <= lo || q.x == p.x)
                    continue;
                double yl = p.y + (q.y - p.y) * (lo - p.x) / (q.x - p.x);
                double yh = p.y + (q.y - p.y) * (hi - p.x) / (q.x - p.x);
                area += (yl + yh) / 2 * (hi - lo);
            }
            return area;
        }
        #endregion

        #region poligoni
        /// <summary>
        /// area del poligono (sempre positiva); i vertici più vicini di tol al precedente non
        /// contano
        /// </summary>
        public static double calcArea(point3D[] points, double tol)
        {
            if (points == null)
                return 0;
            return calcArea(points.Select(p => p.x).ToArray(), points.Select(p => p.y).ToArray(), tol);
        }

        public static double calcArea(double[] x, double[] y, double tol)
        {
            return Math.Abs(signedArea(x, y, tol));
        }

        /// <summary>
        /// perimetro del poligono, lato di chiusura compreso
        /// </summary>
        public static double calcPerimetro(double[] x, double[] y)
        {
            if (x == null || y == null || x.Length == 0)
                return 0;
            int n = x.Length;
            double p = 0;
            for (int i = 1; i <= n; i++)
            {
                int j = i < n ? i + 1 : 1;
                p += calcDist(x[i - 1], y[i - 1], x[j - 1], y[j - 1]);
            }
            return p;
        }

        /// <summary>
        /// { area, xg, yg, perimetro } del poligono; senza area il baricentro è la media dei
        /// vertici. Null senza punti.
        /// </summary>
        public static double[] calcGeometriaPoligono(double[] x, double[] y)
        {
            if (x == null || y == null || x.Length == 0 || y.Length < x.Length)
                return null;
            int n = x.Length;
            double a = 0, sx = 0, sy = 0;
            for (int i = 1; i <= n; i++)
            {
                int j = i < n ? i + 1 : 1;
                double c = x[i - 1] * y[j - 1] - x[j - 1] * y[i - 1];
                a += c;
                sx += (x[i - 1] + x[j - 1]) * c;
                sy += (y[i - 1] + y[j - 1]) * c;
            }
            a /= 2;
            double xg, yg;
            if (Math.Abs(a) > eps)
            {
                xg = sx / (6 * a);
                yg = sy / (6 * a);
            }
            else
            {
                xg = x.Take(n).Average();
                yg = y.Take(n).Average();
            }
            return new double[] { Math.Abs(a), xg, yg, calcPerimetro(x, y) };
        }

        public static double[] calcGeometriaPoligono(point3D[] points)
        {
            if (points == null)
                return null;
            return calcGeometriaPoligono(points.Select(p => p.x).ToArray(), points.Select(p => p.y).ToArray());
        }

        /// <summary>
        /// baricentro dell'area del poligono (z = 0)
        /// </summary>
        public static point3D calcBaricentro(point3D[] points)
        {
            double[] g = calcGeometriaPoligono(points);
            if (g == null)
                return null;
            return new point3D(g[1], g[2], 0);
        }

        /// <summary>
        /// vero se i vertici girano in senso antiorario
        /// </summary>
        public static bool isAntiorario(point3D[] points)
        {
            if (points == null)
                return false;
            return signedArea(points.Select(p => p.x).ToArray(), points.Select(p => p.y).ToArray(), 0) > 0;
        }

        /// <summary>
        /// { lunghezza, larghezza }: ingombri del poligono lungo la direzione del primo lato e
        /// lungo la sua perpendicolare (per un rettangolo, il primo e il secondo lato). Null con
        /// meno di due punti o con il primo lato nullo.
        /// </summary>
        public static double[] calcDim(point3D[] points)
        {
            if (points == null || points.Length < 2)
                return null;
            double l = calcDist(points[0], points[1]);
            if (l < eps)
                return null;
            double ux = (points[1].x - points[0].x) / l, uy = (points[1].y - points[0].y) / l;
            double umin = 0, umax = 0, vmin = 0, vmax = 0;
            foreach (point3D p in points)
            {
                double dx = p.x - points[0].x, dy = p.y - points[0].y;
                double u = dx * ux + dy * uy, v = -dx * uy + dy * ux;
                umin = Math.Min(umin, u); umax = Math.Max(umax, u);
                vmin = Math.Min(vmin, v); vmax = Math.Max(vmax, v);
            }
            return new double[] { umax - umin, vmax - vmin };
        }

        /// <summary>
        /// ingombro { xmin, ymin, xmax, ymax }; null senza punti
        /// </summary>
        public static double[] getBounds(point2D[] points)
        {
            if (points == null || points.Length == 0)
                return null;
            return new double[] { points.Min(p => p.x), points.Min(p => p.y), points.Max(p => p.x), points.Max(p => p.y) };
        }

        public static double[] getBounds(point3D[] points)
        {
            if (points == null || points.Length == 0)
                return null;
            return new double[] { points.Min(p => p.x), points.Min(p => p.y), points.Max(p => p.x), points.Max(p => p.y) };
        }

        /// <summary>
        /// 1 se il punto è dentro il poligono, 0 se sta sul contorno (entro PREC), -1 se è fuori
        /// </summary>
        public static int checkPointInArea(point3D[] points, point3D p)
        {
            if (points == null || points.Length == 0 || p == null)
                return -1;
            int n = points.Length;
            for (int i = 1; i <= n; i++)
            {
                point3D a = points[i - 1], b = points[i < n ? i : 0];
                if (distPuntoSegmento(p.x, p.y, a.x, a.y, b.x, b.y) < PREC)
                    return 0;
            }
            return isPointInArea(points, p.x, p.y) ? 1 : -1;
        }

        /// <summary>
        /// vero se (x,y) è dentro il poligono (regola pari/dispari)
        /// </summary>
        public static bool isPointInArea(point3D[] points, double x, double y)
        {
            if (points == null)
                return false;
            return isPointInArea(points.Select(p => p.x).ToArray(), points.Select(p => p.y).ToArray(), x, y);
        }

        public static bool isPointInArea(point2D[] points, double x, double y)
        {
            if (points == null)
                return false;
            return isPointInArea(points.Select(p => p.x).ToArray(), points.Select(p => p.y).ToArray(), x, y);
        }

        /// <summary>
        /// punti d'intersezione (senza ripetizioni) della retta r con i lati del poligono, lato di
        /// chiusura compreso
        /// </summary>
        public static point3D[] intersecaPoly(point3D[] points, retta r)
        {
            List<point3D> ret = new List<point3D>();
            if (points == null || r == null)
                return ret.ToArray();
            int n = points.Length;
            for (int i = 1; i <= n; i++)
            {
                if (i == n && (n < 3 || calcDist(points[n - 1], points[0]) < PREC))
                    break;
                double[] q = new retta(points[i - 1], points[i < n ? i : 0], true).interseca(r);
                if (q != null && !ret.Any(p => calcDist(p.x, p.y, q[0], q[1]) < PREC))
                    ret.Add(new point3D(q[0], q[1], 0));
            }
            return ret.ToArray();
        }

        /// <summary>
        /// punti d'intersezione (senza ripetizioni) della retta r con la polilinea aperta (un
        /// profilo del terreno)
        /// </summary>
        public static point2D[] intersecaPoly(point2D[] points, retta r)
        {
            List<point2D> ret = new List<point2D>();
            if (points == null || r == null)
                return ret.ToArray();
            for (int i = 2; i <= points.Length; i++)
            {
                double[] q = new retta(points[i - 2], points[i - 1], true).interseca(r);
                if (q != null && !ret.Any(p => calcDist(p.x, p.y, q[0], q[1]) < PREC))
                    ret.Add(new point2D(q[0], q[1]));
            }
            return ret.ToArray();
        }

        /// <summary>
        /// il lato del poligono (come segmento) che passa a meno di tol dal punto p, il più vicino;
        /// null se nessuno
        /// </summary>
        public static retta getLatoPoly(point3D[] points, point3D p, double tol)
        {
            if (points == null || p == null || points.Length < 2)
                return null;
            int n = points.Length;
            retta best = null;
            double dmin = tol;
            for (int i = 1; i <= n; i++)
            {
                point3D a = points[i - 1], b = points[i < n ? i : 0];
                if (calcDist(a, b) < eps)
                    continue;
                double d = distPuntoSegmento(p.x, p.y, a.x, a.y, b.x, b.y);
                if (d <= dmin)
                {
                    dmin = d;
                    best = new retta(a, b, true);
                }
            }
            return best;
        }

        /// <summary>
        /// progressiva lungo il contorno del poligono (dal primo vertice, nel verso dei vertici)
        /// della proiezione di p sul lato più vicino
        /// </summary>
        public static double calcProgressivaPoly(point3D[] points, point3D p)
        {
            if (points == null || p == null || points.Length == 0)
                return 0;
            int n = points.Length;
            double prog = 0, best = 0, dmin = double.MaxValue;
            for (int i = 1; i <= n; i++)
            {
                point3D a = points[i - 1], b = points[i < n ? i : 0];
                double l = calcDist(a, b);
                double t = 0;
                if (l > eps)
                    t = Math.Max(0, Math.Min(1, ((p.x - a.x) * (b.x - a.x) + (p.y - a.y) * (b.y - a.y)) / (l * l)));
                double d = calcDist(p.x, p.y, a.x + t * (b.x - a.x), a.y + t * (b.y - a.y));
                if (d < dmin)
                {
                    dmin = d;
                    best = prog + t * l;
                }
                prog += l;
            }
            return best;
        }

        /// <summary>
        /// vero se i contorni dei due poligoni si incrociano o si toccano
        /// </summary>
        public static bool interseca(Polygon p1, Polygon p2)
        {
            if (p1 == null || p2 == null)
                return false;
            return contorniIntersecati(p1.vertici.ToArray(), p2.vertici.ToArray());
        }

        /// <summary>
        /// vero se le aree dei due poligoni hanno parti in comune: i contorni si incrociano o un
        /// poligono sta dentro l'altro
        /// </summary>
        public static bool interseca(point3D[] p1, point3D[] p2)
        {
            if (p1 == null || p2 == null || p1.Length == 0 || p2.Length == 0)
                return false;
            if (contorniIntersecati(p1, p2))
                return true;
            return isPointInArea(p2, p1[0].x, p1[0].y) || isPointInArea(p1, p2[0].x, p2[0].y);
        }

        /// <summary>
        /// area della parte comune ai due poligoni
        /// </summary>
        public static double calc_intersezione(point3D[] p1, point3D[] p2)
        {
            if (p1 == null || p2 == null || p1.Length < 3 || p2.Length < 3)
                return 0;
            point3D[] a = antiorario(compactPoly(p1));
            point3D[] b = antiorario(compactPoly(p2));
            // Teorema di Green: il contorno della parte comune è fatto dai pezzi del contorno di a
            // che stanno in b e da quelli del contorno di b che stanno dentro a. I pezzi comuni ai
            // due contorni si contano una volta sola, da a, se l'interno di a sta dalla parte di b.
            double area = sommaContorno(a, b, true) + sommaContorno(b, a, false);
            return Math.Max(0, area);
        }

        /// <summary>
        /// punti ordinati per la coordinata key (0 = x, 1 = y, 2 = z), a parità per l'altra
        /// coordinata in pianta; order 0 crescente, altrimenti decrescente
        /// </summary>
        public static point3D[] sortPoly(point3D[] points, int key, int order)
        {
            if (points == null)
                return null;
            Func<point3D, double> k1 = key == 1 ? (Func<point3D, double>)(p => p.y) : key == 2 ? (p => p.z) : (p => p.x);
            Func<point3D, double> k2 = key == 1 ? (Func<point3D, double>)(p => p.x) : (p => p.y);
            IOrderedEnumerable<point3D> s = order == 0 ? points.OrderBy(k1).ThenBy(k2) : points.OrderByDescending(k1).ThenByDescending(k2);
            return s.ToArray();
        }

        /// <summary>
        /// inviluppo convesso (catena monotona) dei punti ordinati per x e poi per y: i vertici in
        /// senso antiorario, senza ripetere il primo; null senza punti
        /// </summary>
        public static point3D[] chainHull(point3D[] points)
        {
            if (points == null || points.Length == 0)
                return null;
            point3D[] p = sortPoly(points, 0, 0);
            if (p.Length < 3)
                return p;
            List<point3D> h = new List<point3D>();
            for (int i = 1; i <= p.Length; i++)
            {
                while (h.Count >= 2 && cross(h[h.Count - 2], h[h.Count - 1], p[i - 1]) <= 0)
                    h.RemoveAt(h.Count - 1);
                h.Add(p[i - 1]);
            }
            int lower = h.Count + 1;
            for (int i = p.Length - 1; i >= 1; i--)
            {
                while (h.Count >= lower && cross(h[h.Count - 2], h[h.Count - 1], p[i - 1]) <= 0)
                    h.RemoveAt(h.Count - 1);
                h.Add(p[i - 1]);
            }
            h.RemoveAt(h.Count - 1);
            return h.ToArray();
        }
        #endregion

        #region interni
        static double signedArea(double[] x, double[] y, double tol)
        {
            if (x == null || y == null || x.Length < 3 || y.Length < x.Length)
                return 0;
            List<double> px = new List<double>(), py = new List<double>();
            for (int i = 1; i <= x.Length; i++)
            {
                if (px.Count > 0 && calcDist(px[px.Count - 1], py[py.Count - 1], x[i - 1], y[i - 1]) < tol)
                    continue;
                px.Add(x[i - 1]);
                py.Add(y[i - 1]);
            }
            double a = 0;
            int n = px.Count;
            for (int i = 1; i <= n; i++)
            {
                int j = i < n ? i + 1 : 1;
                a += px[i - 1] * py[j - 1] - px[j - 1] * py[i - 1];
            }
            return a / 2;
        }

        static bool isPointInArea(double[] x, double[] y, double px, double py)
        {
            int n = x.Length;
            if (n < 3)
                return false;
            bool inside = false;
            for (int i = 1, j = n; i <= n; j = i++)
            {
                if ((y[i - 1] > py) != (y[j - 1] > py) &&
                    px < (x[j - 1] - x[i - 1]) * (py - y[i - 1]) / (y[j - 1] - y[i - 1]) + x[i - 1])
                    inside = !inside;
            }
            return inside;
        }

        static double distPuntoSegmento(double px, double py, double ax, double ay, double bx, double by)
        {
            double l2 = (bx - ax) * (bx - ax) + (by - ay) * (by - ay);
            if (l2 < eps * eps)
                return calcDist(px, py, ax, ay);
            double t = Math.Max(0, Math.Min(1, ((px - ax) * (bx - ax) + (py - ay) * (by - ay)) / l2));
            return calcDist(px, py, ax + t * (bx - ax), ay + t * (by - ay));
        }

        static double cross(point3D o, point3D a, point3D b)
        {
            return (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x);
        }

        static bool contorniIntersecati(point3D[] p1, point3D[] p2)
        {
            int n1 = p1.Length, n2 = p2.Length;
            for (int i = 1; i <= n1; i++)
            {
                retta a = new retta(p1[i - 1], p1[i < n1 ? i : 0], true);
                for (int j = 1; j <= n2; j++)
                    if (a.interseca(new retta(p2[j - 1], p2[j < n2 ? j : 0], true)) != null)
                        return true;
            }
            return false;
        }

        static point3D[] antiorario(point3D[] p)
        {
            if (p.Length > 1 && calcDist(p[0], p[p.Length - 1]) < PREC)
                p = p.Take(p.Length - 1).ToArray();
            if (!isAntiorario(p))
                p = p.Reverse().ToArray();
            return p;
        }

        /// <summary>
        /// metà della somma di x dy - y dx sui pezzi del contorno di a che stanno dentro b (con
        /// bBordo anche quelli sul contorno di b che hanno l'interno di a dalla parte di b)
        /// </summary>
        static double sommaContorno(point3D[] a, point3D[] b, bool bBordo)
        {
            double s = 0;
            int na = a.Length, nb = b.Length;
            double[] bx = b.Select(p => p.x).ToArray(), by = b.Select(p => p.y).ToArray();
            for (int i = 1; i <= na; i++)
            {
                point3D p = a[i - 1], q = a[i < na ? i : 0];
                double dx = q.x - p.x, dy = q.y - p.y;
                double l = Math.Sqrt(dx * dx + dy * dy);
                if (l < eps)
                    continue;
                // parametri dei punti in cui il lato p-q incontra il contorno di b
                List<double> ts = new List<double> { 0, 1 };
                retta lato = new retta(p, q, true);
                for (int j = 1; j <= nb; j++)
                {
                    double[] c = lato.interseca(new retta(b[j - 1], b[j < nb ? j : 0], true));
                    if (c != null)
                        ts.Add(Math.Max(0, Math.Min(1, ((c[0] - p.x) * dx + (c[1] - p.y) * dy) / (l * l))));
                }
                ts.Sort();
                for (int k = 2; k <= ts.Count; k++)
                {
                    double t0 = ts[k - 2], t1 = ts[k - 1];
                    if (t1 - t0 < eps)
                        continue;
                    double mx = p.x + (t0 + t1) / 2 * dx, my = p.y + (t0 + t1) / 2 * dy;
                    bool dentro;
                    bool suBordo = false;
                    for (int j = 1; j <= nb && !suBordo; j++)
                    {
                        point3D u = b[j - 1], v = b[j < nb ? j : 0];
                        suBordo = distPuntoSegmento(mx, my, u.x, u.y, v.x, v.y) < PREC * 1e-3;
                    }
                    if (suBordo)
                    {
                        if (!bBordo)
                            continue;
                        // interno di a (antiorario): a sinistra del lato
                        double off = Math.Max(l * 1e-6, PREC * 1e-2);
                        dentro = isPointInArea(bx, by, mx - dy / l * off, my + dx / l * off);
                    }
                    else
                        dentro = isPointInArea(bx, by, mx, my);
                    if (!dentro)
                        continue;
                    double x0 = p.x + t0 * dx, y0 = p.y + t0 * dy, x1 = p.x + t1 * dx, y1 = p.y + t1 * dy;
                    s += (x0 * y1 - x1 * y0) / 2;
                }
            }
            return s;
        }
        #endregion
    }
}
