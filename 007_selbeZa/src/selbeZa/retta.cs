using System;

namespace selbeZa
{
    /// <summary>
    /// Retta nel piano per due punti (x1,y1)-(x2,y2). Con bSegmento le intersezioni valgono solo
    /// entro il tratto tra i due punti, altrimenti la retta è illimitata.
    /// </summary>
    public class retta
    {
        public double x1, y1, x2, y2;
        public bool bSegmento;

        const double eps = 1e-9;

        //costruttore
        public retta()
        {
        }
        public retta(bool bSegmento)
        {
            this.bSegmento = bSegmento;
        }
        public retta(double x1, double y1, double x2, double y2, bool bSegmento)
        {
            set(x1, y1, x2, y2, bSegmento);
        }
        public retta(point3D p1, point3D p2, bool bSegmento)
        {
            set(p1.x, p1.y, p2.x, p2.y, bSegmento);
        }
        public retta(point2D p1, point2D p2, bool bSegmento)
        {
            set(p1.x, p1.y, p2.x, p2.y, bSegmento);
        }

        public void set(double x1, double y1, double x2, double y2, bool bSegmento)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
            this.bSegmento = bSegmento;
        }

        public void set(point3D p1, point3D p2, bool bSegmento)
        {
            set(p1.x, p1.y, p2.x, p2.y, bSegmento);
        }

        /// <summary>
        /// inclinazione in gradi, da (x1,y1) verso (x2,y2)
        /// </summary>
        public double incl
        {
            get { return Math.Atan2(y2 - y1, x2 - x1) * 180.0 / Math.PI; }
        }

        public point3D getFirstPoint()
        {
            return new point3D(x1, y1, 0);
        }

        /// <summary>
        /// retta per (x,y) con inclinazione incl in gradi
        /// </summary>
        public void rettaIncl(double x, double y, double incl)
        {
            double a = incl * Math.PI / 180.0;
            x1 = x;
            y1 = y;
            x2 = x + Math.Cos(a);
            y2 = y + Math.Sin(a);
        }

        /// <summary>
        /// retta per (x,y) perpendicolare a r
        /// </summary>
        public void rettaPerp(double x, double y, retta r)
        {
            x1 = x;
            y1 = y;
            x2 = x - (r.y2 - r.y1);
            y2 = y + (r.x2 - r.x1);
        }

        /// <summary>
        /// retta parallela a r a distanza d (positiva a sinistra del verso di r)
        /// </summary>
        public void rettaParall(retta r, double d)
        {
            double l = Math.Sqrt((r.x2 - r.x1) * (r.x2 - r.x1) + (r.y2 - r.y1) * (r.y2 - r.y1));
            double nx = -(r.y2 - r.y1) / l;
            double ny = (r.x2 - r.x1) / l;
            x1 = r.x1 + d * nx;
            y1 = r.y1 + d * ny;
            x2 = r.x2 + d * nx;
            y2 = r.y2 + d * ny;
        }

        /// <summary>
        /// retta per (x,y) parallela a r
        /// </summary>
        public void rettaParall(double x, double y, retta r)
        {
            x1 = x;
            y1 = y;
            x2 = x + (r.x2 - r.x1);
            y2 = y + (r.y2 - r.y1);
        }

        /// <summary>
        /// retta per p perpendicolare a r
        /// </summary>
        public static retta createPerp(point3D p, retta r)
        {
            retta res = new retta(false);
            res.rettaPerp(p.x, p.y, r);
            return res;
        }

        /// <summary>
        /// distanza con segno del punto dalla retta (positiva a sinistra del verso (x1,y1)-(x2,y2))
        /// </summary>
        public double getDistPunto(double x, double y)
        {
            double l = Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
            return ((x2 - x1) * (y - y1) - (y2 - y1) * (x - x1)) / l;
        }
        public double getDistPunto(point3D p)
        {
            return getDistPunto(p.x, p.y);
        }

        /// <summary>
        /// intersezione {x, y}; null se le rette sono parallele o il punto cade fuori da un segmento
        /// </summary>
        public double[] interseca(retta r)
        {
            double dx1 = x2 - x1, dy1 = y2 - y1;
            double dx2 = r.x2 - r.x1, dy2 = r.y2 - r.y1;
            double den = dx1 * dy2 - dy1 * dx2;
            if (Math.Abs(den) < eps)
                return null;
            double t = ((r.x1 - x1) * dy2 - (r.y1 - y1) * dx2) / den;
            double u = ((r.x1 - x1) * dy1 - (r.y1 - y1) * dx1) / den;
            if (bSegmento && (t < -eps || t > 1 + eps))
                return null;
            if (r.bSegmento && (u < -eps || u > 1 + eps))
                return null;
            return new double[] { x1 + t * dx1, y1 + t * dy1 };
        }
        public bool interseca(retta r, ref double x, ref double y)
        {
            double[] p = interseca(r);
            if (p == null)
                return false;
            x = p[0];
            y = p[1];
            return true;
        }
        public point3D interseca2(retta r)
        {
            double[] p = interseca(r);
            if (p == null)
                return null;
            return new point3D(p[0], p[1], 0);
        }
    }

    /// <summary>
    /// Cerchio nel piano di centro (xc,yc) e raggio r
    /// </summary>
    public class cerchio
    {
        public double xc, yc, r;

        public cerchio(double xc, double yc, double r)
        {
            this.xc = xc;
            this.yc = yc;
            this.r = r;
        }

        /// <summary>
        /// angolo (radianti, tra 0 e 2π) del punto p visto dal centro
        /// </summary>
        public double getAngle(point2D p)
        {
            double a = Math.Atan2(p.y - yc, p.x - xc);
            if (a < 0) a += 2 * Math.PI;
            return a;
        }

        /// <summary>
        /// cerchi di raggio R per i punti p1 e p2, come coefficienti D, E, F di x² + y² + Dx + Ey + F = 0:
        /// 3 valori se il cerchio è uno solo (p1 e p2 agli estremi di un diametro), 6 se sono due,
        /// null se i punti coincidono o distano più di 2R
        /// </summary>
        public static double[] getEqBy2PAndR(point2D p1, point2D p2, double R)
        {
            double dx = p2.x - p1.x, dy = p2.y - p1.y;
            double d = Math.Sqrt(dx * dx + dy * dy);
            if (d == 0 || d > 2 * R) return null;
            double mx = (p1.x + p2.x) / 2, my = (p1.y + p2.y) / 2;
            double h = Math.Sqrt(Math.Max(0, R * R - d * d / 4));
            if (h < 1e-9)
                return eq(mx, my, R);
            double ux = -dy / d, uy = dx / d;
            double[] c1 = eq(mx + h * ux, my + h * uy, R);
            double[] c2 = eq(mx - h * ux, my - h * uy, R);
            return new double[] { c1[0], c1[1], c1[2], c2[0], c2[1], c2[2] };
        }

        static double[] eq(double a, double b, double R)
        {
            return new double[] { -2 * a, -2 * b, a * a + b * b - R * R };
        }
    }
}
