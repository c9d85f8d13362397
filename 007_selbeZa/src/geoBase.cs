/*
 * Defines small mutable point types: planar points with x and y, spatial points that add z, a
 * spatial point with a name, and a polar pair of ro and teta. point2D and point3D each provide
 * copying, scaling, tolerance comparison, componentwise min and max corners, duplicate removal and
 * conversion between the two array types. Text is the main exchange format. Points print as
 * coordinates joined by semicolons, and point3D reads the same semicolon layout back from strings,
 * from dictionaries keyed "1" to "n", and from files with one point per line. Most array loops run
 * a 1-based counter i and index with i-1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace selbeZa
{
    /// <summary>
    /// definizione di un punto 2D
    /// </summary>
    public class point2D
    {
        public double x { get; set; }
        public double y { get; set; }
        public point2D() { }
        /// <summary>
        /// Copies the two coordinates, so later changes to either object do not reach the other.
        /// </summary>
        public point2D(point2D pt)
        {
            x = pt.x;
            y = pt.y;
        }
        public point2D(double x, double y)
        {
            set(x, y);
        }

        public void set(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
        public void set(point2D pt)
        {
            x = pt.x;
            y = pt.y;
        }
        public override string ToString()
        {
            // double.ToString() with no format uses the current culture, so the decimal separator
            // in this text can vary between machines.
            return x.ToString() + ";" + y.ToString();
        }
        /// <summary>
        /// distanza tra punti
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public double getDist(point2D p)
        {
            // Euclidean distance, symmetric in the two points: from (0,0) to (3,4) it gives
            // sqrt(9+16) = 5.
            return Math.Sqrt(Math.Pow(p.x - x, 2) + Math.Pow(p.y - y, 2));
        }

        /// <summary>
        /// Drops z and scales each axis on its own: (2,3,7) with scalaX 10 and scalaY 0.5 becomes
        /// (20,1.5). A null input returns null, and an empty array returns an empty array.
        /// </summary>
        public static point2D[] getList2D(point3D[] list3D, double scalaX, double scalaY)
        {
            if (list3D == null) return null;
            point2D[] l = new point2D[list3D.Length];
            for (int i = 1; i <= list3D.Length; i++)
                l[i - 1] = new point2D(list3D[i - 1].x * scalaX, list3D[i - 1].y * scalaY);
            return l;
        }
        /// <summary>
        /// Returns a shifted copy and leaves this point unchanged, as swap and toScale also do.
        /// </summary>
        public point2D add(double x, double y)
        {
            return new point2D(this.x + x, this.y + y);
        }
        public point2D swap()
        {
            return new point2D(this.y, this.x);
        }
        /// <summary>
        /// Orders by x and breaks ties by y, which makes it usable as a Comparison for sorting:
        /// (1,5) against (1,2) returns 1, and identical points return 0.
        /// </summary>
        public static int xcompare(point2D pt1, point2D pt2)
        {
            if (pt1.x > pt2.x)
                return 1;
            else if (pt1.x < pt2.x)
                return -1;
            else
            {
                if (pt1.y > pt2.y)
                    return 1;
                else if (pt1.y < pt2.y)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Builds the lower-left corner of the bounding box one axis at a time, so the result need
        /// not be one of the inputs: {(1,5),(3,2)} gives (1,2). A null or empty list returns the
        /// origin, which cannot be told apart from a real (0,0) minimum.
        /// </summary>
        public static point2D min(point2D[] list)
        {
            if (list == null || list.Length == 0) return new point2D(0, 0);
            // Seeds the running minimum with a copy of the first element so that the updates below
            // never change list[0]. The loop therefore starts from the second element.
            point2D p = new point2D(list[0].x, list[0].y);
            if (list.Length < 2) return p;
            for (int i = 2; i <= list.Length; i++)
            {
                if (list[i - 1].x < p.x) p.x = list[i - 1].x;
                if (list[i - 1].y < p.y) p.y = list[i - 1].y;
            }
            return p;
        }
        /// <summary>
        /// Mirror of min that builds the upper-right corner, for example {(1,5),(3,2)} gives (3,5).
        /// It has the same origin result for null or empty input.
        /// </summary>
        public static point2D max(point2D[] list)
        {
            if (list == null || list.Length == 0) return new point2D(0, 0);
            point2D p = new point2D(list[0].x, list[0].y);
            if (list.Length < 2) return p;
            for (int i = 2; i <= list.Length; i++)
            {
                if (list[i - 1].x > p.x) p.x = list[i - 1].x;
                if (list[i - 1].y > p.y) p.y = list[i - 1].y;
            }
            return p;
        }

        /// <summary>
        /// Keeps the first occurrence of each point, stores copies and preserves input order. Each
        /// candidate is compared only with points already kept, using 0.01 on both axes. This
        /// matters because the test is not transitive: with (0,0), (0.008,0) and (0.016,0), the
        /// second is dropped, but the third is kept, since it is 0.016 away from (0,0). The cost
        /// grows with the square of the count, because every step searches a fresh snapshot array.
        /// </summary>
        public static point2D[] removeDuplicate(point2D[] list)
        {
            List<point2D> lista = new List<point2D>(); ;
            for (int i = 1; i <= list.Length; i++)
                if (!exists(list[i - 1], lista.ToArray(), 0.01))
                    lista.Add(new point2D(list[i - 1]));
            return lista.ToArray();
        }

        public static bool exists(point2D pt, point2D[] list, double prec)
        {
            foreach (var p in list)
                if (p.Equal(pt, prec))
                    return true;
            return false;
        }
        /// <summary>
        /// Both axes must lie within prec, and a difference exactly equal to prec still counts as
        /// equal. A prec of 0 asks for exact equality here, whereas point3D.Equal replaces 0 with
        /// 0.0001.
        /// </summary>
        public bool Equal(point2D pt, double prec)
        {
            if (Math.Abs(pt.x - this.x) > prec) return false;
            if (Math.Abs(pt.y - this.y) > prec) return false;
            return true;
        }
        public point2D toScale(double scaleXY)
        {
            return new point2D(x * scaleXY, y * scaleXY);
        }
        //conversione a array
        public static double[] toDArray(point2D[] list)
        {
            // Interleaves the coordinates into one flat array twice as long as the list:
            // {(1,2),(3,4)} gives {1,2,3,4}.
            double[] res = new double[list.Length * 2];
            for (int i = 1; i <= list.Length; i++)
            {
                res[2 * (i - 1)] = list[i - 1].x;
                res[2 * (i - 1) + 1] = list[i - 1].y;
            }
            return res;
        }

    }

    /// <summary>
    /// definizione di un punto 3D
    /// </summary>
    public class point3D
    {
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }

        public point3D() { }
        /// <summary>
        /// Without a z argument the point lies on z = 0, as with the point2D constructor below.
        /// </summary>
        public point3D(double x, double y) { set(x, y, 0); }
        public point3D(double x, double y, double z) { set(x, y, z); }
        public point3D(string s) { set(s); }
        public point3D(string s, char sep) { set(s, sep); }
        public point3D(point3D pt) { set(pt.x, pt.y, pt.z); }
        public point3D(point2D pt) { set(pt.x, pt.y, 0); }
        //ritorno degli elementi in un array
        public double[] get()
        {
            double[] arr = new double[3];
            arr[0] = x; arr[1] = y; arr[2] = z;
            return arr;
        }
        /// <summary>
        /// Sets all three coordinates, while the two-argument overload below leaves z as it was.
        /// </summary>
        public void set(double x, double y, double z)
        {
            this.x = x; this.y = y; this.z = z;
        }
        public void set(double x, double y)
        {
            this.x = x; this.y = y;
        }
        public void set(string s)
        {
            set(s, ';');
        }
        /// <summary>
        /// Compares x only, so points that share x return 0 whatever their y and z. Sorting with it
        /// leaves such points in no coordinate-defined order.
        /// </summary>
        public static int xcompare(point3D pt1, point3D pt2)
        {
            if (pt1.x > pt2.x)
                return 1;
            else if (pt1.x < pt2.x)
                return -1;
            else
                return 0;
        }
        /// <summary>
        /// Exact floating-point equality with no tolerance. Use Equal when values come from
        /// arithmetic or parsing.
        /// </summary>
        public static bool isEqual(point3D pt1, point3D pt2)
        {
            return (pt1.x == pt2.x && pt1.y == pt2.y && pt1.z == pt2.z);
        }

        public void set(string s, char sep)
        {
            string[] sv = s.Split(sep);
            if (Equals(sv, null)) return;
            if (sv.Length > 0) x = Convert.ToDouble(sv[0]);
            if (sv.Length > 1) y = Convert.ToDouble(sv[1]);
            if (sv.Length > 2) z = Convert.ToDouble(sv[2]);
        }
        /// <summary>
        /// A tolerance of 0 is replaced by 0.0001, so Equal(pt) is a near comparison within 0.0001
        /// on each axis, not an exact one.
        /// </summary>
        public bool Equal(point3D pt, double prec)
        {
            if (prec == 0)
                prec = 0.0001;
            if (Math.Abs(pt.x - this.x) > prec) return false;
            if (Math.Abs(pt.y - this.y) > prec) return false;
            if (Math.Abs(pt.z - this.z) > prec) return false;
            return true;
        }
        public bool Equal(point3D pt)
        {
            return Equal(pt, 0);
        }
        /// <summary>
        /// Ignores z and, unlike Equal, does not replace a zero tolerance, so prec 0 means exact x
        /// and y.
        /// </summary>
        public bool Equal2D(point3D pt, double prec)
        {
            if (Math.Abs(pt.x - this.x) > prec) return false;
            if (Math.Abs(pt.y - this.y) > prec) return false;
            return true;
        }
        public point2D get2D()
        {
            return new point2D(x, y);
        }
        /// <summary>
        /// Shifts in place and leaves z untouched, as add2D and trasla do. toTranslate instead
        /// returns a new point.
        /// </summary>
        public void add(double dx, double dy)
        {
            x += dx;
            y += dy;
        }
        public void add2D(point3D pt)
        {
            x += pt.x;
            y += pt.y;
        }
        /// <summary>
        /// Scales only the horizontal coordinates and keeps z as it is. The two-argument overload
        /// below scales z by its own factor.
        /// </summary>
        public point3D toScale(double scaleXY)
        {
            return new point3D(x * scaleXY, y * scaleXY, z);
        }
        //conversione di una lista
        public static point3D[] toScale(point3D[] list, double scaleXY)
        {
            List<point3D> res = new List<point3D>();
            foreach (var p in list)
                res.Add(p.toScale(scaleXY));
            return res.ToArray();
        }
        /// <summary>
        /// Writes every coordinate of every point into one semicolon string: {(1,2,3),(4,5,6)}
        /// gives "1;2;3;4;5;6". That is the layout makeArray(string) and getList3D(string) read
        /// back.
        /// </summary>
        public static string toStringArray(point3D[] list)
        {
            string s = "";
            for (int i = 1; i <= list.Length; i++)
            {
                s += list[i - 1].x.ToString(); s += ";";
                s += list[i - 1].y.ToString(); s += ";";
                s += list[i - 1].z.ToString();
                if (i < list.Length) s += ";";
            }
            return s;
        }
        public point3D toScale(double scaleXY, double scaleZ)
        {
            return new point3D(x * scaleXY, y * scaleXY, z * scaleZ);
        }
        /// <summary>
        /// One row per point with x in column 0 and y in column 1, and z dropped. A null or empty
        /// list returns null rather than an empty matrix.
        /// </summary>
        public static double[,] toMatrix2D(point3D[] list)
        {
            if (list == null || list.Length == 0) return null;
            double[,] res = new double[list.Length, 2];
            for (int i = 1; i <= list.Length; i++)
            {
                res[i - 1, 0] = list[i - 1].x;
                res[i - 1, 1] = list[i - 1].y;
            }
            return res;
        }
        /// <summary>
        /// Each axis is multiplied by its own factor, so (1,2,3) with scales 10, 10, 0.5 gives the
        /// row 10, 20, 1.5.
        /// </summary>
        public static double[,] toMatrix3D(point3D[] list, double xScale, double yScale, double zScale)
        {
            if (list == null || list.Length == 0) return null;
            double[,] res = new double[list.Length, 3];
            for (int i = 1; i <= list.Length; i++)
            {
                res[i - 1, 0] = list[i - 1].x * xScale;
                res[i - 1, 1] = list[i - 1].y * yScale;
                res[i - 1, 2] = list[i - 1].z * zScale;
            }
            return res;
        }
        /// <summary>
        /// Extracts one coordinate per point in list order; like getY3D and getZ3D, it returns null
        /// for a null or empty list.
        /// </summary>
        public static double[] getX3D(point3D[] list)
        {
            if (list == null || list.Length == 0) return null;
            double[] res = new double[list.Length];
            for (int i = 1; i <= list.Length; i++)
            {
                res[i - 1] = list[i - 1].x;
            }
            return res;
        }
        public static double[] getY3D(point3D[] list)
        {
            if (list == null || list.Length == 0) return null;
            double[] res = new double[list.Length];
            for (int i = 1; i <= list.Length; i++)
            {
                res[i - 1] = list[i - 1].y;
            }
            return res;
        }
        public static double[] getZ3D(point3D[] list)
        {
            if (list == null || list.Length == 0) return null;
            double[] res = new double[list.Length];
            for (int i = 1; i <= list.Length; i++)
            {
                res[i - 1] = list[i - 1].z;
            }
            return res;
        }
        /// <summary>
        /// Returns the first point whose z lies within eps, with the bound inclusive, or null if
        /// none does. The match is the stored instance, not a copy, so changing it changes the
        /// list; getByY works the same way on y.
        /// </summary>
        public static point3D getByZ(point3D[] list, double z, double eps)
        {
            foreach (var p in list)
                if (Math.Abs(p.z - z) <= eps)
                    return p;
            return null;
        }
        public static point3D getByY(point3D[] list, double y, double eps)
        {
            foreach (var p in list)
                if (Math.Abs(p.y - y) <= eps)
                    return p;
            return null;
        }
        public point3D toRound(int dec)
        {
            // Math.Round without a MidpointRounding argument rounds halves to even, so 2.5 with
            // dec 0 becomes 2 and 3.5 becomes 4.
            return new point3D(Math.Round(x, dec), Math.Round(y, dec), Math.Round(z, dec));
        }
        public void trasla(double dx, double dy)
        {
            x += dx; y += dy;
        }
        public point3D toTranslate(double dx, double dy, double dz)
        {
            return new point3D(x + dx, y + dy, z + dz);
        }
        public override string ToString()
        {
            return x.ToString() + ";" + y.ToString() + ";" + z.ToString();
        }
        /// <summary>
        /// Produces a multi-line object with keys "x", "y" and "z", and format is applied to each
        /// number. AppendLine uses the environment's line break.
        /// </summary>
        public string ToJson(string format)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("{");
            sb.AppendLine("\"x\": " + x.ToString(format) + ",");
            sb.AppendLine("\"y\": " + y.ToString(format) + ",");
            sb.AppendLine("\"z\": " + z.ToString(format));
            sb.Append("}");
            return sb.ToString();
        }
        /// <summary>
        /// A null array yields an empty string, and an empty array yields only the opening and
        /// closing brackets. Objects are separated by a comma and a line break.
        /// </summary>
        public static string ToJsonArray(point3D[] p, string format)
        {
            if (Equals(p, null)) return "";
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("[");
            for (int i = 1; i <= p.Length; i++)
            {
                sb.Append(p[i - 1].ToJson(format));
                if (i < p.Length) sb.AppendLine(",");
            }
            sb.Append("\r\n]");
            return sb.ToString();
        }

        //funzioni statiche
        //creazione di un list3D da una classe che implenta hasmap
        public static point3D[] makeArray(Dictionary<string, string> map)
        {
            // Reads keys "1" to map.Count, each holding "x;y;z". A missing key, an empty value or
            // a field count other than three leaves a null slot, and keys outside that range are
            // never read. For example, keys "1" and "3" give a two-slot array with slot 2 null.
            if (map == null || map.Count == 0) return null;
            point3D[] res = new point3D[map.Count];
            for (int i = 1; i <= map.Count; i++)
            {
                string pt = "";
                map.TryGetValue(i.ToString(), out pt);
                if (!string.IsNullOrEmpty(pt))
                {
                    string[] s = pt.Split(';');
                    if (s.Length == 3)
                    {
                        res[i - 1] = new point3D(Convert.ToDouble(s[0]), Convert.ToDouble(s[1]), Convert.ToDouble(s[2]));
                    }
                }
            }
            return res;
        }
        //array per le griglie dx
        public static point3D[] makeArray(string s)
        {
            // Splits the text into consecutive x;y;z triples and needs at least 9 fields, which is
            // three points: "1;2;3;4;5;6;7;8;9" gives (1,2,3), (4,5,6) and (7,8,9). Shorter, null
            // or empty text returns null.
            if (s != null && !s.Equals(""))
            {
                string[] sv = s.Split(';');
                if (sv.Length < 9) return null;
                point3D[] list = new point3D[sv.Length / 3];
                for (int i = 1, j = 1; i <= sv.Length; i = i + 3, j++)
                {
                    list[j - 1] = new point3D(Convert.ToDouble(sv[i - 1]), Convert.ToDouble(sv[i]), Convert.ToDouble(sv[i + 1]));
                }
                return list;
            }
            return null;
        }
        //estrazione di una lista per le griglie da Ls
        public static point3D[] makeArray2D(string s)
        {
            // Same as makeArray(string) but with x;y pairs that give points on z = 0. It needs at
            // least 6 fields, again three points.
            if (s != null && !s.Equals(""))
            {
                string[] sv = s.Split(';');
                if (sv.Length < 6) return null;
                point3D[] list = new point3D[sv.Length / 2];
                for (int i = 1, j = 1; i <= sv.Length; i = i + 2, j++)
                {
                    list[j - 1] = new point3D(Convert.ToDouble(sv[i - 1]), Convert.ToDouble(sv[i]));
                }
                return list;
            }
            return null;
        }
        public static point3D[] getList3D(point2D[] list2D)
        {
            if (list2D == null) return null;
            point3D[] l = new point3D[list2D.Length];
            for (int i = 1; i <= list2D.Length; i++)
                l[i - 1] = new point3D(list2D[i - 1].x, list2D[i - 1].y, 0);
            return l;
        }
        /// <summary>
        /// Accepts the text only when its field count is a positive multiple of three. Otherwise it
        /// returns null, so "1;2;3;4" gives null while "1;2;3" gives one point.
        /// </summary>
        public static point3D[] getList3D(string parameters)
        {
            string[] sv = parameters.Split(';');
            if (sv != null && sv.Length >= 3 && sv.Length % 3 == 0)
            {
                List<point3D> pp = new List<point3D>();
                for (int i = 1; i <= sv.Length; i += 3)
                {
                    pp.Add(new point3D(Convert.ToDouble(sv[i - 1]),
                                       Convert.ToDouble(sv[i]),
                                       Convert.ToDouble(sv[i + 1])));
                }
                return pp.ToArray();
            }
            return null;
        }
        /// <summary>
        /// Matches on x and y only through Equal2D, so removeDuplicate below treats (1,1,0) and
        /// (1,1,5) as the same point and keeps the first.
        /// </summary>
        public static bool exists(point3D pt, point3D[] list, double prec)
        {
            foreach (var p in list)
                if (p.Equal2D(pt, prec))
                    return true;
            return false;
        }
        public static point3D[] removeDuplicate(point3D[] list)
        {
            List<point3D> lista = new List<point3D>(); ;
            for (int i = 1; i <= list.Length; i++)
                if (!exists(list[i - 1], lista.ToArray(), 0.01))
                    lista.Add(new point3D(list[i - 1]));
            return lista.ToArray();
        }

        //caricamento di punti 3D
        public static point3D[] load(string filename)
        {
            // File.ReadAllLines throws if the file cannot be read. Blank lines and lines with
            // fewer than two fields are skipped. Two fields give z = 0, and fields after the third
            // are ignored. A file with no usable line returns null.
            string[] l = File.ReadAllLines(filename);
            if (l != null && l.Length > 0)
            {
                List<point3D> res = new List<point3D>();
                for (int i = 1; i <= l.Length; i++)
                {
                    if (l[i - 1].Equals("")) continue;
                    string[] sv = l[i - 1].Split(';');
                    if (sv == null || sv.Length < 2) continue;
                    if (sv.Length == 2)
                        res.Add(new point3D(ExtConvert.ToDouble(sv[0]), ExtConvert.ToDouble(sv[1]), 0));
                    else
                        res.Add(new point3D(ExtConvert.ToDouble(sv[0]), ExtConvert.ToDouble(sv[1]), ExtConvert.ToDouble(sv[2])));
                }
                if (res.Count > 0)
                    return res.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Componentwise minimum on all three axes, seeded from a copy of the first point. Unlike
        /// max, a null or empty array returns null here.
        /// </summary>
        public static point3D min(point3D[] points)
        {
            if (points == null || points.Length == 0) return null;
            point3D min = new point3D(points[0].x, points[0].y, points[0].z);
            for (int i = 2; i <= points.Length; i++)
            {
                if (points[i - 1].x < min.x) min.x = points[i - 1].x;
                if (points[i - 1].y < min.y) min.y = points[i - 1].y;
                if (points[i - 1].z < min.z) min.z = points[i - 1].z;
            }
            return min;
        }
        public static point3D max(point3D[] points)
        {
            if (points == null || points.Length == 0) return new point3D(0, 0, 0);
            // The local named min holds the running maximum. A null or empty input returns
            // (0,0,0).
            point3D min = new point3D(points[0].x, points[0].y, points[0].z);
            for (int i = 2; i <= points.Length; i++)
            {
                if (points[i - 1].x > min.x) min.x = points[i - 1].x;
                if (points[i - 1].y > min.y) min.y = points[i - 1].y;
                if (points[i - 1].z > min.z) min.z = points[i - 1].z;
            }
            return min;
        }

    }
    /// <summary>
    /// definizione di un punto 3D con nome
    /// </summary>
    public class npoint3D : point3D
    {
        /// <summary>
        /// Label carried alongside the inherited coordinates; each constructor passes the
        /// coordinate arguments to the matching point3D constructor.
        /// </summary>
        public string name;
        public npoint3D() { }
        public npoint3D(string name, double x, double y) : base(x, y)
        {
            this.name = name;
        }
        public npoint3D(string name, double x, double y, double z) : base(x, y, z)
        {
            this.name = name;
        }
        public npoint3D(string name, string s) : base(s)
        {
            this.name = name;
        }
        public npoint3D(string name, string s, char sep) : base(s, sep)
        {
            this.name = name;
        }
        public npoint3D(string name, point3D pt) : base(pt)
        {
            this.name = name;
        }
        public static npoint3D find(List<npoint3D> list, point3D pt)
        {
            return null;
        }

    }
    /// <summary>
    /// punto 2D in coordinate polari
    /// </summary>
    public class rpoint2D
    {
        public double ro { get; set; }
        public double teta { get; set; }
        public rpoint2D() { }
        public rpoint2D(double ro, double teta)
        {
            set(ro, teta);
        }
        /// <summary>
        /// Stores the pair as given, with no conversion to or from Cartesian coordinates.
        /// </summary>
        public void set(double ro, double teta)
        {
            this.ro = ro;
            this.teta = teta;
        }
        public override string ToString()
        {
            return ro.ToString() + ";" + teta.ToString();
        }

    }
}
