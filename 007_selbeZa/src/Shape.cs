/*
 * Builds outline points around a base point pto at the bottom centre, with an offset s between an
 * inner and an outer outline.
 */
namespace selbeZa
{
    using System;
    using System.Collections.Generic;

    public class Shape
    {
        public static List<point2D[]> getScatolarePoints(point2D pto, double B, double H, double s)
        {
            // Returns two open five-point outlines, each starting at the bottom centre and running
            // right, up, across and down: the outer one B + 2s wide and H + 2s high from pto.y,
            // the inner one B by H raised by s. With B = 2, H = 1, s = 0.5 the outer spans x ± 1.5
            // and y to y + 2.
            double B1 = B + (2.0 * s);
            double H1 = H + (2.0 * s);
            List<point2D> points = new List<point2D>();
            points.Add(new point2D(pto.x, pto.y));
            points.Add(new point2D(pto.x + (B1 / 2.0), pto.y));
            points.Add(new point2D(pto.x + (B1 / 2.0), pto.y + H1));
            points.Add(new point2D(pto.x - (B1 / 2.0), pto.y + H1));
            points.Add(new point2D(pto.x - (B1 / 2.0), pto.y));
            List<point2D> points2 = new List<point2D>();
            points2.Add(new point2D(pto.x, pto.y + s));
            points2.Add(new point2D(pto.x + (B / 2.0), pto.y + s));
            points2.Add(new point2D(pto.x + (B / 2.0), (pto.y + s) + H));
            points2.Add(new point2D(pto.x - (B / 2.0), (pto.y + s) + H));
            points2.Add(new point2D(pto.x - (B / 2.0), pto.y + s));
            return new List<point2D[]> { points.ToArray(), points2.ToArray() };
        }

        public static point2D[] getTrapeziaPoints(point2D pto, double B, double H, double beta, double s)
        {
            // beta is in degrees; horizontal offsets are s / tan(beta) and H / tan(beta), so beta
            // = 45 with H = 1 moves the top corners 1 outward. The nine points run from bottom
            // centre along the right side out and back in, then the left side.
            double tg = Math.Tan((beta * 3.1415926535897931) / 180.0);
            double db1 = s / tg;
            double db2 = s / tg;
            double db3 = H / tg;
            List<point2D> points = new List<point2D> {
                new point2D(pto.x, pto.y),
                new point2D(pto.x + (B / 2.0) + db1, pto.y),
                new point2D((pto.x + (B / 2.0)) + db3 + db2, (pto.y + s) + H),
                new point2D((pto.x + (B / 2.0)) + db3, (pto.y + s) + H),
                new point2D(pto.x + (B / 2.0), pto.y + s),
                new point2D(pto.x - (B / 2.0), pto.y + s),
                new point2D((pto.x - (B / 2.0)) - db3, (pto.y + s) + H),
                new point2D((pto.x - (B / 2.0)) - db3 - db2, (pto.y + s) + H),
                new point2D((pto.x - (B / 2.0)) - db1, pto.y)
            };
            return points.ToArray();
        }
    }
}
