// Stand-in for the VectorDraw geometry library (VectorDraw.Geometry), written from what
// 004_lorveTro calls: points, point lists, boxes, 4x4 matrices, and a ground-surface
// triangulation (Delaunay, planar interpolation of z, slicing by region outlines, volume to a
// base level). The math is real and small; nothing else of the library is rebuilt.
using System;
using System.Collections.Generic;
using VectorDraw.Generics;

namespace VectorDraw.Geometry
{
    public class gPoint
    {
        public double x;
        public double y;
        public double z;

        public gPoint()
        {
        }

        public gPoint(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public gPoint(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public double this[int i]
        {
            get { return i == 0 ? x : i == 1 ? y : z; }
            set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
        }


        public override string ToString()
        {
            return x + "," + y + "," + z;
        }
    }

    public class gPoints : List<gPoint>
    {
        public gPoints()
        {
        }

        public gPoints(IEnumerable<gPoint> points) : base(points)
        {
        }

        public void RemoveAll()
        {
            Clear();
        }

        public static gPoints operator +(gPoints a, gPoints b)
        {
            gPoints r = new gPoints(a);
            if (b != null)
                r.AddRange(b);
            return r;
        }

        /// <summary>
        /// Whether (x, y) lies inside the closed outline the points make (even-odd rule).
        /// </summary>
        internal bool IsInside(double x, double y)
        {
            bool inside = false;
            for (int i = 0, j = Count - 1; i < Count; j = i++)
            {
                gPoint a = this[i], b = this[j];
                if ((a.y > y) != (b.y > y) && x < (b.x - a.x) * (y - a.y) / (b.y - a.y) + a.x)
                    inside = !inside;
            }
            return inside;
        }
    }

    public class Vector : gPoint
    {
        public Vector()
        {
        }

        public Vector(double x, double y, double z) : base(x, y, z)
        {
        }
    }

    /// <summary>
    /// An axis-aligned box; a new one is empty until a point or box is added.
    /// </summary>
    public class Box
    {
        double left = double.MaxValue, bottom = double.MaxValue, low = double.MaxValue;
        double right = double.MinValue, top = double.MinValue, high = double.MinValue;

        public Box()
        {
        }

        public Box(gPoint p1, gPoint p2)
        {
            AddPoint(p1);
            AddPoint(p2);
        }

        public bool IsEmpty
        {
            get { return left > right; }
        }

        public double Left { get { return left; } }
        public double Right { get { return right; } }
        public double Top { get { return top; } }
        public double Bottom { get { return bottom; } }
        public double ZMin { get { return low; } }
        public double ZMax { get { return high; } }
        public gPoint LowerRight { get { return new gPoint(right, bottom, low); } }
        public gPoint UpperLeft { get { return new gPoint(left, top, high); } }

        internal void AddPoint(gPoint p)
        {
            left = Math.Min(left, p.x); right = Math.Max(right, p.x);
            bottom = Math.Min(bottom, p.y); top = Math.Max(top, p.y);
            low = Math.Min(low, p.z); high = Math.Max(high, p.z);
        }

        public void AddBox(Box b)
        {
            if (b == null || b.IsEmpty)
                return;
            AddPoint(new gPoint(b.left, b.bottom, b.low));
            AddPoint(new gPoint(b.right, b.top, b.high));
        }
    }

    /// <summary>
    /// A 4x4 transformation; each Rotate/Translate/Scale call is applied after the ones it
    /// already holds.
    /// </summary>
    public class Matrix
    {
        internal double[,] a = { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } };

        void Then(double[,] t)
        {
            double[,] r = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i, j] += t[i, k] * a[k, j];
            a = r;
        }

        public void RotateXMatrix(double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            Then(new double[,] { { 1, 0, 0, 0 }, { 0, c, -s, 0 }, { 0, s, c, 0 }, { 0, 0, 0, 1 } });
        }

        public void RotateYMatrix(double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            Then(new double[,] { { c, 0, s, 0 }, { 0, 1, 0, 0 }, { -s, 0, c, 0 }, { 0, 0, 0, 1 } });
        }

        public void RotateZMatrix(double angle)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            Then(new double[,] { { c, -s, 0, 0 }, { s, c, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } });
        }

        public void TranslateMatrix(double x, double y, double z)
        {
            Then(new double[,] { { 1, 0, 0, x }, { 0, 1, 0, y }, { 0, 0, 1, z }, { 0, 0, 0, 1 } });
        }

        public void ScaleMatrix(double x, double y, double z)
        {
            Then(new double[,] { { x, 0, 0, 0 }, { 0, y, 0, 0 }, { 0, 0, z, 0 }, { 0, 0, 0, 1 } });
        }

        internal gPoint Transform(gPoint p)
        {
            return new gPoint(
                a[0, 0] * p.x + a[0, 1] * p.y + a[0, 2] * p.z + a[0, 3],
                a[1, 0] * p.x + a[1, 1] * p.y + a[1, 2] * p.z + a[1, 3],
                a[2, 0] * p.x + a[2, 1] * p.y + a[2, 2] * p.z + a[2, 3]);
        }
    }

    public class LUnits
    {
        public enum LUnitType
        {
            Scientific = 1,
            Decimal = 2,
            Engineering = 3,
            Architectural = 4,
            Fractional = 5
        }
    }

    public class gTriangle
    {
        public gPoint P1;
        public gPoint P2;
        public gPoint P3;

        public gTriangle(gPoint p1, gPoint p2, gPoint p3)
        {
            P1 = p1;
            P2 = p2;
            P3 = p3;
        }

        public gPoint CenterPoint()
        {
            return new gPoint((P1.x + P2.x + P3.x) / 3, (P1.y + P2.y + P3.y) / 3, (P1.z + P2.z + P3.z) / 3);
        }

        // Signed double area in plan.
        internal double Area2()
        {
            return (P2.x - P1.x) * (P3.y - P1.y) - (P3.x - P1.x) * (P2.y - P1.y);
        }

        /// <summary>
        /// When (p.x, p.y) lies inside the triangle in plan, p.z takes the height of the
        /// triangle's plane there and the result is true.
        /// </summary>
        public bool GetInterpolationPoint(gPoint p)
        {
            double d = Area2();
            if (d == 0)
                return false;
            double l1 = ((P2.x - p.x) * (P3.y - p.y) - (P3.x - p.x) * (P2.y - p.y)) / d;
            double l2 = ((P3.x - p.x) * (P1.y - p.y) - (P1.x - p.x) * (P3.y - p.y)) / d;
            double l3 = 1 - l1 - l2;
            const double eps = -1e-9;
            if (l1 < eps || l2 < eps || l3 < eps)
                return false;
            p.z = l1 * P1.z + l2 * P2.z + l3 * P3.z;
            return true;
        }
    }

    public class gTriangles : List<gTriangle>
    {
        public bool IsInsideInterpolation(gPoint p)
        {
            foreach (gTriangle t in this)
                if (t.GetInterpolationPoint(p))
                    return true;
            return false;
        }

        /// <summary>
        /// The points of the surface that fall inside the region outlines, and the points where
        /// the triangle edges cross those outlines, each with the surface height.
        /// </summary>
        public gPoints GetSliceRegionPoints(vdArray<gPoints> regions)
        {
            gPoints r = new gPoints();
            HashSet<gPoint> seen = new HashSet<gPoint>();
            foreach (gPoints region in regions)
            {
                foreach (gTriangle t in this)
                {
                    foreach (gPoint v in new[] { t.P1, t.P2, t.P3 })
                        if (!seen.Contains(v) && region.IsInside(v.x, v.y))
                        {
                            seen.Add(v);
                            r.Add(v);
                        }
                    gPoint[] tv = { t.P1, t.P2, t.P3 };
                    for (int e = 0; e < 3; e++)
                        for (int k = 0; k < region.Count; k++)
                        {
                            gPoint x = Cross(tv[e], tv[(e + 1) % 3], region[k], region[(k + 1) % region.Count]);
                            if (x != null)
                                r.Add(x);
                        }
                }
            }
            return r;
        }

        public gPoints GetSliceRegionPoints(vdArray<gPoints> regions, ushort mode)
        {
            return GetSliceRegionPoints(regions);
        }

        // Crossing of segment a-b (surface edge, z taken along it) with segment c-d in plan.
        static gPoint Cross(gPoint a, gPoint b, gPoint c, gPoint d)
        {
            double den = (b.x - a.x) * (d.y - c.y) - (b.y - a.y) * (d.x - c.x);
            if (den == 0)
                return null;
            double t = ((c.x - a.x) * (d.y - c.y) - (c.y - a.y) * (d.x - c.x)) / den;
            double u = ((c.x - a.x) * (b.y - a.y) - (c.y - a.y) * (b.x - a.x)) / den;
            if (t <= 0 || t >= 1 || u < 0 || u > 1)
                return null;
            return new gPoint(a.x + t * (b.x - a.x), a.y + t * (b.y - a.y), a.z + t * (b.z - a.z));
        }

        /// <summary>
        /// Removes the triangles whose centre lies inside the outline.
        /// </summary>
        public void RemoveInsideTriangles(gPoints outline)
        {
            RemoveAll(t =>
            {
                gPoint c = t.CenterPoint();
                return outline.IsInside(c.x, c.y);
            });
        }

        /// <summary>
        /// Volume between the triangles and the horizontal plane through basePoint: plan area
        /// times mean height above the plane, summed (negative where the surface is below). The
        /// direction is vertical; another direction is not handled.
        /// </summary>
        public double Volume(gPoint basePoint, Vector dir)
        {
            double v = 0;
            foreach (gTriangle t in this)
                v += Math.Abs(t.Area2()) / 2 * ((t.P1.z + t.P2.z + t.P3.z) / 3 - basePoint.z);
            return v;
        }
    }

    /// <summary>
    /// Delaunay triangulation in plan (Bowyer-Watson); points keep their z.
    /// </summary>
    public static class Delaunay
    {
        public static gTriangles Triangulate(gPoints points)
        {
            gTriangles result = new gTriangles();
            List<gPoint> pts = new List<gPoint>();
            foreach (gPoint p in points)
                if (!pts.Exists(q => q.x == p.x && q.y == p.y))
                    pts.Add(p);
            if (pts.Count < 3)
                return result;

            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            foreach (gPoint p in pts)
            {
                minX = Math.Min(minX, p.x); maxX = Math.Max(maxX, p.x);
                minY = Math.Min(minY, p.y); maxY = Math.Max(maxY, p.y);
            }
            double dm = Math.Max(maxX - minX, maxY - minY) * 20 + 1;
            double mx = (minX + maxX) / 2, my = (minY + maxY) / 2;
            gPoint s1 = new gPoint(mx - dm, my - dm), s2 = new gPoint(mx + dm, my - dm), s3 = new gPoint(mx, my + dm);
            List<gTriangle> tris = new List<gTriangle> { Ccw(s1, s2, s3) };

            foreach (gPoint p in pts)
            {
                List<gTriangle> bad = tris.FindAll(t => InCircle(t, p));
                List<gPoint[]> edges = new List<gPoint[]>();
                foreach (gTriangle t in bad)
                    foreach (gPoint[] e in new[] { new[] { t.P1, t.P2 }, new[] { t.P2, t.P3 }, new[] { t.P3, t.P1 } })
                    {
                        int i = edges.FindIndex(f => (f[0] == e[0] && f[1] == e[1]) || (f[0] == e[1] && f[1] == e[0]));
                        if (i >= 0)
                            edges.RemoveAt(i);
                        else
                            edges.Add(e);
                    }
                tris.RemoveAll(t => bad.Contains(t));
                foreach (gPoint[] e in edges)
                {
                    gTriangle t = Ccw(e[0], e[1], p);
                    if (t.Area2() != 0)
                        tris.Add(t);
                }
            }
            foreach (gTriangle t in tris)
                if (t.P1 != s1 && t.P1 != s2 && t.P1 != s3 && t.P2 != s1 && t.P2 != s2 && t.P2 != s3 && t.P3 != s1 && t.P3 != s2 && t.P3 != s3)
                    result.Add(t);
            return result;
        }

        public static gTriangles Triangulate(gPoints points, ushort mode)
        {
            return Triangulate(points);
        }

        static gTriangle Ccw(gPoint a, gPoint b, gPoint c)
        {
            gTriangle t = new gTriangle(a, b, c);
            return t.Area2() < 0 ? new gTriangle(a, c, b) : t;
        }

        static bool InCircle(gTriangle t, gPoint p)
        {
            double ax = t.P1.x - p.x, ay = t.P1.y - p.y;
            double bx = t.P2.x - p.x, by = t.P2.y - p.y;
            double cx = t.P3.x - p.x, cy = t.P3.y - p.y;
            double det = (ax * ax + ay * ay) * (bx * cy - cx * by)
                       - (bx * bx + by * by) * (ax * cy - cx * ay)
                       + (cx * cx + cy * cy) * (ax * by - bx * ay);
            return det > 0;
        }
    }
}

namespace VectorDraw.Generics
{
    public class vdArray<T> : List<T>
    {
        public vdArray(params T[] items) : base(items)
        {
        }

        public void AddItem(T item)
        {
            Add(item);
        }
    }
}
