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
    /// Cerchio nel piano (argomento di strade.calcClotoide2Rettifili)
    /// </summary>
    public class cerchio
    {
    }
}
