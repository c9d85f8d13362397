using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace selbeZa
{
    /// <summary>
    /// Un punto nello spazio, coordinate globali WGS84
    /// </summary>
    public class LatLon
    {
        public double lat { get; set; }
        public double lon { get; set; }

        //costruttore
        public LatLon() { }
        public LatLon(string s)
        {
            // Expects exactly two ';'-separated fields, as ToString writes them; any other count
            // leaves lat and lon at 0, and a field that is not a number makes double.Parse throw.
            string[] fields = s.Split(';');
            if (fields != null && fields.Length == 2)
            {
                this.lat = double.Parse(fields[0]);
                this.lon = double.Parse(fields[1]);
            }
        }

        //esportazione
        public override string ToString()
        {
            // Writes text such as "45.5;9.2", which the string constructor parses back under the
            // same culture.
            return lat.ToString() + ";" + lon.ToString();
        }
    }

    /// <summary>
    /// un punto nel piano
    /// </summary>
    public class point2D
    {
        public double x { get; set; }
        public double y { get; set; }

        //costruttore
        public point2D()
        {
        }
        /// <summary>
        /// Copies the coordinates, so later changes to pt do not affect the new point.
        /// </summary>
        public point2D(point2D pt)
        {
            x = pt.x;
            y = pt.y;
        }
        public point2D(double x, double y)
        {
            this.set(x, y);
        }
        public void set(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
        public void set(point2D pt)
        {
            this.x = pt.x;
            this.y = pt.y;
        }

        //esportazione
        public override string ToString()
        {
            return x.ToString() + ";" + y.ToString();
        }

        //restituisce la distanza
        public double getDist(point2D p)
        {
            // Distance in the plane: from (0,0) to (3,4) it is 5.
            return (Math.Sqrt(Math.Pow(p.x - x, 2) + Math.Pow(p.y - y, 2)));
        }

        //restituisce l'array di punti 2D da un array 3D (scale e swap)
        public static point2D[] getList2D(point3D[] list3D, double scalaX, double scalaY)
        {
            // Null input gives null; otherwise each point keeps x times scalaX and y times scalaY
            // and drops z, so (2,3,7) with scales 10 and 0.5 becomes (20,1.5).
            if (list3D == null) return null;

            point2D[] res = new point2D[list3D.Length];
            for (int i = 1; i <= list3D.Length; i++)
                res[i - 1] = new point2D((list3D[i - 1].x * scalaX), (list3D[i - 1].y * scalaY));
            return res;
        }

        //creo un punto con valori modificati
        public point2D add(double x, double y)
        {
            // Returns a new point and leaves this one unchanged, unlike the set methods.
            return (new point2D(this.x + x, this.y + y));
        }
        //scambia x ed y
        public point2D swap()
        {
            return (new point2D(this.y, this.x));
        }

        //ritorna 1 se pt1>pt2 / -1 se pt1<pt2
        public static int xcompare(point2D pt1, point2D pt2)
        {
            // Orders by x and breaks ties on y, so it fits Comparison<point2D> for sorting;
            // comparing (1,5) with (1,3) returns 1 from the y test.
            if (pt1.x > pt2.x) return 1;
            if (pt1.x < pt2.x) return -1;

            if (pt1.y > pt2.y) return 1;
            if (pt1.y < pt2.y) return -1;

            return 0;
        }
        //restituisce il punto minimo
        public static point2D min(point2D[] list)
        {
            // Null or empty input gives the origin, not null; max does the same.
            if (list == null || list.Length == 0) return new point2D(0, 0);

            point2D pmin = new point2D(list[0].x, list[0].y);
            if (list.Length < 2) return pmin;

            // Each axis is reduced on its own, so the result may not be one of the input points:
            // (1,5) and (3,2) give (1,2).
            for (int i = 2; i <= list.Length; i++)
            {
                if (list[i - 1].x < pmin.x) pmin.x = list[i - 1].x;
                if (list[i - 1].y < pmin.y) pmin.y = list[i - 1].y;
            }
            return pmin;
        }
        //restituisce il punto massimo
        public static point2D max(point2D[] list)
        {
            if (list == null || list.Length == 0) return new point2D(0, 0);

            point2D pmax = new point2D(list[0].x, list[0].y);
            if (list.Length < 2) return pmax;

            // Works axis by axis like min: (1,5) and (3,2) give (3,5).
            for (int i = 2; i <= list.Length; i++)
            {
                if (list[i - 1].x > pmax.x) pmax.x = list[i - 1].x;
                if (list[i - 1].y > pmax.y) pmax.y = list[i - 1].y;
            }
            return pmax;
        }

        //elimina i duplicat
        public static point2D[] removeDuplicate(point2D[] list)
        {
            List<point2D> pts = new List<point2D>();
            for (int i = 1; i <= list.Length; i++)
            {
                // Keeps a copy of the first point in each cluster and drops a later point when
                // both of its coordinates lie within 0.01 of a kept one, so (0,0), (0.005,0.009),
                // (0.02,0) leave (0,0) and (0.02,0).
                if (!exists(list[i - 1], pts.ToArray(), 0.01))
                    pts.Add(new point2D(list[i - 1]));
            }
            return (pts.ToArray());
        }
        public static bool exists(point2D pt, point2D[] list, double prec)
        {
            foreach (point2D p in list)
                if (p.Equal(pt, prec))
                    return true;
            return false;
        }
        public bool Equal(point2D pt, double prec)
        {
            // The tolerance is checked per axis with inclusive bounds, so it forms a square: (0,0)
            // and (0.01,0.01) are equal with prec 0.01, although they are about 0.014 apart.
            if (Math.Abs(pt.x - this.x) > prec) return false;
            if (Math.Abs(pt.y - this.y) > prec) return false;

            return true;
        }
        //restituisce il punto scalato in 2D
        public point2D toScale(double scaleXY)
        {
            double nx = this.x * scaleXY;
            double ny = this.y * scaleXY;
            return (new point2D(nx, ny));
        }

        //esporta su array double di 2 elementi
        public static double[] toDArray(point2D[] list)
        {
            // Interleaves the coordinates into 2n values: {(1,2),(3,4)} becomes {1,2,3,4}.
            double[] q = new double[list.Length * 2];
            for (int i = 1; i <= list.Length; i++)
            {
                q[2 * (i - 1)] = list[i - 1].x;
                q[2 * (i - 1) + 1] = list[i - 1].y;
            }
            return q;
        }
    }

    /// <summary>
    /// un punto nello spazio
    /// </summary>
    public class point3D
    {
        public double x { get; set; }
        public double y { get; set; }
        public double z { get; set; }

        //costruttore
        public point3D()
        {
        }
        /// <summary>
        /// Points built from two coordinates get z = 0.
        /// </summary>
        public point3D(double x, double y)
        {
            this.set(x, y, 0);
        }
        public point3D(double x, double y, double z)
        {
            this.set(x, y, z);
        }
        public point3D(string s)
        {
            this.set(s);
        }
        public point3D(string s, char sep)
        {
            this.set(s, sep);
        }
        public point3D(point3D pt)
        {
            this.set(pt.x, pt.y, pt.z);
        }
        public point3D(point2D pt)
        {
            this.set(pt.x, pt.y, 0);
        }

        //resistutisce il punto come double[3]
        public double[] get()
        {
            double[] res = { this.x, this.y, this.z };
            return res;
        }
        public void set(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public void set(double x, double y)
        {
            // Leaves z unchanged.
            this.x = x;
            this.y = y;
        }
        public void set(string s)
        {
            set(s, ';');
        }

        //ritorna 1 se pt1>pt2 / -1 se pt1<pt2
        public static int xcompare(point3D pt1, point3D pt2)
        {
            // Compares x only, so points with the same x return 0 whatever their y and z.
            if (pt1.x > pt2.x) return 1;
            if (pt1.x < pt2.x) return -1;

            return 0;
        }
        public static bool isEqual(point3D pt1, point3D pt2)
        {
            // Uses exact floating-point equality; Equal compares with a tolerance instead.
            return (pt1.x == pt2.x && pt1.y == pt2.y && pt1.z == pt2.z);
        }
        public void set(string s, char sep)
        {
            string[] ss = s.Split(sep);
            if (object.Equals(ss, null)) return;

            if (ss.Length > 0) x = Convert.ToDouble(ss[0]);
            if (ss.Length > 1) y = Convert.ToDouble(ss[1]);
            if (ss.Length > 2) z = Convert.ToDouble(ss[2]);
        }

        public bool Equal(point3D pt, double prec)
        {
            // A zero tolerance becomes 0.0001, so Equal(pt) is a near comparison, not an exact
            // one; each axis must lie within prec, bounds included.
            if (prec == 0) prec = 0.0001;
            if (Math.Abs(pt.x - this.x) > prec) return false;
            if (Math.Abs(pt.y - this.y) > prec) return false;
            if (Math.Abs(pt.z - this.z) > prec) return false;
            return true;
        }
        public bool Equal(point3D pt) { return Equal(pt, 0); }

        public bool Equal2D(point3D pt, double prec)
        {
            // Ignores z and, unlike Equal, treats a zero prec as an exact match on x and y.
            if (Math.Abs(pt.x - this.x) > prec) return false;
            if (Math.Abs(pt.y - this.y) > prec) return false;
            return true;
        }

        //restituisce il punto 2d proiezione
        public point2D get2D()
        {
            return (new point2D(this.x, this.y));
        }

        //traslazione
        public void add(double dx, double dy)
        {
            // Moves this point in place and leaves z alone; trasla does the same.
            this.x += dx;
            this.y += dy;
        }
        public void add2D(point3D pt)
        {
            this.x += pt.x;
            this.y += pt.y;
        }

        //restituisce il punto scalato
        public point3D toScale(double scaleXY)
        {
            // Scales only x and y and keeps z, so (1,2,3) with scale 10 gives (10,20,3).
            double nx = this.x * scaleXY;
            double ny = this.y * scaleXY;
            return (new point3D(nx, ny, this.z));
        }
        /// <summary>
        /// Builds a new array of scaled copies and leaves the input points unchanged.
        /// </summary>
        public static point3D[] toScale(point3D[] list, double scaleXY)
        {
            List<point3D> q = new List<point3D>();
            foreach (point3D p in list)
            {
                q.Add(p.toScale(scaleXY));
            }
            return q.ToArray();
        }
        public static string toStringArray(point3D[] list)
        {
            string s = "";
            // Writes every coordinate into one flat list with ';' between all values, so two
            // points give "1;2;3;4;5;6", the form that makeArray(string) and getList3D(string)
            // read.
            for (int i = 1; i <= list.Length; i++)
            {
                s += list[i - 1].x.ToString();
                s += ";";
                s += list[i - 1].y.ToString();
                s += ";";
                s += list[i - 1].z.ToString();
                if (i < list.Length) s += ";";
            }
            return s;
        }
        public point3D toScale(double scaleXY, double scaleZ)
        {
            double nx = this.x * scaleXY;
            double ny = this.y * scaleXY;
            double nz = this.z * scaleZ;
            return (new point3D(nx, ny, nz));
        }

        public static double[,] toMatrix2D(point3D[] list)
        {
            if (list == null || list.Length == 0) return null;

            // One row per point with columns x and y; null or empty input returns null.
            double[,] pt = new double[list.Length, 2];
            for (int i = 1; i <= list.Length; i++)
            {
                pt[i - 1, 0] = list[i - 1].x;
                pt[i - 1, 1] = list[i - 1].y;
            }
            return pt;
        }
        public static double[,] toMatrix3D(point3D[] list, double xScale, double yScale, double zScale)
        {
            if (list == null || list.Length == 0) return null;

            // One row per point, with each column multiplied by its own scale.
            double[,] pt = new double[list.Length, 3];
            for (int i = 1; i <= list.Length; i++)
            {
                pt[i - 1, 0] = list[i - 1].x * xScale;
                pt[i - 1, 1] = list[i - 1].y * yScale;
                pt[i - 1, 2] = list[i - 1].z * zScale;
            }
            return pt;
        }

        //restituisce il vettore delle x
        public static double[] getX3D(point3D[] list)
        {
            // getX3D, getY3D and getZ3D return null, not an empty array, for null or empty input.
            if (list == null || list.Length == 0) return null;

            double[] rec = new double[list.Length];
            for (int i = 1; i <= list.Length; i++)
                rec[i - 1] = list[i - 1].x;
            return rec;
        }
        //restituisce il vettore delle y
        public static double[] getY3D(point3D[] list)
        {
            if (list == null || list.Length == 0) return null;

            double[] rec = new double[list.Length];
            for (int i = 1; i <= list.Length; i++)
                rec[i - 1] = list[i - 1].y;
            return rec;
        }
        //restituisce il vettore delle z
        public static double[] getZ3D(point3D[] list)
        {
            if (list == null  || list.Length == 0) return null;

            double[] rec = new double[list.Length];
            for (int i = 1; i <= list.Length; i++)
                rec[i - 1] = list[i - 1].z;
            return rec;
        }

        //restituisce il punto con la coordinata z uguale
        public static point3D getByZ(point3D[] list, double z, double eps)
        {
            foreach (point3D pt in list)
            {
                // Returns the first point within eps, bounds included. This is the same object
                // held in the array, so changing it changes the array's point. Returns null when
                // nothing matches. getByY works the same way on y.
                if (Math.Abs(pt.z - z) <= eps) return pt;
            }
            return null;
        }
        //restituisce il punto con la coordinata y uguale
        public static point3D getByY(point3D[] list, double y, double eps)
        {
            foreach (point3D pt in list)
            {
                if (Math.Abs(pt.y - y) <= eps) return pt;
            }
            return null;
        }

        //restituisce il punto arrotondato ai decimali
        public point3D toRound(int dec)
        {
            // Math.Round with no midpoint mode rounds halves to even, so 0.125 with dec 2 gives
            // 0.12.
            double nx = Math.Round(this.x, dec);
            double ny = Math.Round(this.y, dec);
            double nz = Math.Round(this.z, dec);
            return (new point3D(nx, ny, nz));
        }

        //traslo il punto nel piano
        public void trasla(double dx, double dy)
        {
            this.x += dx;
            this.y += dy;
        }

        //restituisce il punto traslato
        public point3D toTranslate(double dx, double dy, double dz)
        {
            // Unlike trasla and add, returns a new point and also shifts z.
            return (new point3D(this.x + dx, this.y + dy, this.z + dz));
        }

        //restituisce la stringa
        public override string ToString()
        {
            return x.ToString() + ";" + y.ToString() + ";" + z.ToString();
        }

        //restituisce il punto in formato di comodo per J3dp
        public string ToJson(string format)
        {
            // format is passed to double.ToString, so with "0.00" an x of 1 is written as "x":
            // 1.00, and the object spans several lines.
            StringBuilder s = new StringBuilder();
            s.AppendLine("{");
            s.AppendLine("\"x\": " + x.ToString(format) + ",");
            s.AppendLine("\"y\": " + y.ToString(format) + ",");
            s.AppendLine("\"z\": " + z.ToString(format));
            s.Append("}");
            return (s.ToString());
        }
        //restituisce il punto in formato di comodo per J3dp
        public static string ToJsonArray(point3D[] p, string format)
        {
            // Null input returns an empty string, not a JSON array.
            if (object.Equals(p, null)) return "";

            StringBuilder s = new StringBuilder();
            s.AppendLine("[");
            for (int i = 1; i <= p.Length; i++)
            {
                s.Append(p[i - 1].ToJson(format));
                // Puts a comma after every object except the last.
                if (i < p.Length) s.AppendLine(",");
            }
            s.Append("\r\n]");

            return (s.ToString());
        }

        //genera un array a partire da un map<"key", "value"> dove value="x;y;z" e le chiavi sono in sequenza crescente
        public static point3D[] makeArray(Dictionary<string, string> map)
        {
            // Looks up values under the keys "1" to "n", where n is the map's count, and each
            // value holds "x;y;z"; a value with any other number of fields leaves its slot null.
            if (map == null || map.Count == 0) return null;
            point3D[] pt = new point3D[map.Count];
            for (int i = 1; i <= map.Count; i++)
            {
                string v = "";
                map.TryGetValue(i.ToString(), out v);
                if (!v.Equals(""))
                {
                    string[] ss = v.Split(';');
                    if (ss.Length == 3)
                        pt[i - 1] = new point3D(Convert.ToDouble(ss[0]), Convert.ToDouble(ss[1]), Convert.ToDouble(ss[2]));
                }
            }
            return pt;
        }

        //genera un array di punti a partire da una stringa del tipo "x;y;z;...."
        public static point3D[] makeArray(string s)
        {
            if (s != null && !s.Equals(""))
            {
                //individuo il numero di punti della curva
                string[] ss = s.Split(';');
                // Fewer than nine fields (three points) returns null. The loop reads three fields
                // per point and expects a count that is a multiple of three, so
                // "0;0;0;1;1;1;2;2;2" gives three points.
                if (ss.Length < 9) return null;
                point3D[] res = new point3D[ss.Length / 3];
                int i = 1;
                int k = 1;
                while (i <= ss.Length)
                {
                    res[k - 1] = new point3D(Convert.ToDouble(ss[i - 1]), Convert.ToDouble(ss[i]), Convert.ToDouble(ss[i + 1]));
                    i = i + 3;
                    k++;
                }
                return (res);
            }
            return null;
        }
        public static point3D[] makeArray2D(string s)
        {
            if (s != null && !s.Equals(""))
            {
                //individuo il numero di punti della curva
                string[] ss = s.Split(';');
                // Uses the same layout with two fields per point and z = 0; at least six fields
                // are needed, and "0;0;1;1;2;2" gives (0,0,0), (1,1,0), (2,2,0).
                if (ss.Length < 6) return null;
                point3D[] res = new point3D[ss.Length / 2];
                int i = 1;
                int k = 1;
                while (i <= ss.Length)
                {
                    res[k - 1] = new point3D(Convert.ToDouble(ss[i - 1]), Convert.ToDouble(ss[i]));
                    i = i + 2;
                    k++;
                }
                return (res);
            }
            return null;
        }

        //genera un lista 3d da lista 2d
        public static point3D[] getList3D(point2D[] list2D)
        {
            // Null input gives null; each plane point becomes a space point with z = 0.
            if (list2D == null) return null;

            point3D[] pts = new point3D[list2D.Length];
            for (int i = 1; i <= list2D.Length; i++)
                pts[i - 1] = new point3D(list2D[i - 1].x, list2D[i - 1].y, 0);
            return pts;
        }

        //genera una lista di punti a partire dalla stringa parameters="x;y;z;..."
        public static point3D[] getList3D(string parameters)
        {
            //estraggo i parametri
            string[] coords = parameters.Split(';');
            // Unlike makeArray(string), one point is enough, but the field count must be a
            // multiple of three or null comes back: "1;2;3" gives one point and "1;2" gives null.
            if (coords == null || coords.Length < 3 || coords.Length % 3 != 0) return null;
            List<point3D> res = new List<point3D>();
            for (int i = 1; i <= coords.Length; i = i + 3)
            {
                res.Add(new point3D(Convert.ToDouble(coords[i - 1]), Convert.ToDouble(coords[i]), Convert.ToDouble(coords[i + 1])));
            }
            return res.ToArray();
        }

        //restituisce true se il punto è esiste con errore specificato solo in piano
        public static bool exists(point3D pt, point3D[] list, double prec)
        {
            // Compares in the plane only, through Equal2D, so points that differ only in z count
            // as the same.
            foreach (point3D p in list)
                if (p.Equal2D(pt, prec))
                    return true;
            return false;
        }

        //elimina i duplicati
        public static point3D[] removeDuplicate(point3D[] list)
        {
            List<point3D> pts = new List<point3D>();
            for (int i = 1; i <= list.Length; i++)
            {
                // Keeps copies of first occurrences; with the 0.01 plane tolerance, (1,1,0)
                // followed by (1,1,5) leaves only (1,1,0).
                if (!exists(list[i - 1], pts.ToArray(), 0.01))
                    pts.Add(new point3D(list[i - 1]));
            }
            return (pts.ToArray());
        }

        //carica una generica lista di punti da file
        public static point3D[] load(string filename)
        {
            // File.ReadAllLines throws if the file does not exist. Each non-empty line holds x;y
            // or x;y;z separated by ';': two fields give z = 0, extra fields past the third are
            // ignored, and lines with one field are skipped. Returns null when no point was read.
            string[] s = System.IO.File.ReadAllLines(filename);
            if (s != null && s.Length > 0)
            {
                var list = new List<point3D>();
                for (int i = 1; i <= s.Length; i++)
                {
                    if (s[i - 1] == "") continue;
                    string[] ss = (s[i - 1].Split(';'));
                    if (ss != null && ss.Length >= 2)
                    {
                        point3D pt;
                        if (ss.Length == 2)
                            pt = new point3D(ExtConvert.ToDouble(ss[0]), ExtConvert.ToDouble(ss[1]), 0);
                        else
                            pt = new point3D(ExtConvert.ToDouble(ss[0]), ExtConvert.ToDouble(ss[1]), ExtConvert.ToDouble(ss[2]));
                        list.Add(pt);
                    }
                }
                if (list.Count > 0) return (list.ToArray());
            }
            return null;
        }

        //restituisce il punto minimo
        public static point3D min(point3D[] points)
        {
            // Returns null for null or empty input, while max returns the origin; each axis is
            // bounded on its own.
            if (points == null || points.Length == 0) return null;

            //inizializzo
            point3D min = new point3D(points[0].x, points[0].y, points[0].z);
            for (int i = 2; i <= points.Length; i++)
            {
                if (points[i - 1].x < min.x) min.x = points[i - 1].x;
                if (points[i - 1].y < min.y) min.y = points[i - 1].y;
                if (points[i - 1].z < min.z) min.z = points[i - 1].z;
            }
            return min;
        }
        //restituisce il punto massimo
        public static point3D max(point3D[] points)
        {
            // Takes the maximum on each axis separately, so (1,5,0) and (3,2,9) give (3,5,9).
            if (points == null || points.Length == 0) return new point3D(0, 0, 0);

            //inizializzo
            point3D max = new point3D(points[0].x, points[0].y, points[0].z);
            for (int i = 2; i <= points.Length; i++)
            {
                if (points[i - 1].x > max.x) max.x = points[i - 1].x;
                if (points[i - 1].y > max.y) max.y = points[i - 1].y;
                if (points[i - 1].z > max.z) max.z = points[i - 1].z;

            }
            return max;
        }
    }

    /// <summary>
    /// un punto nello spazio identificato dall'etichetta name
    /// </summary>
    public class npoint3D : point3D
    {
        /// <summary>
        /// A name carried alongside the inherited coordinates; every constructor except the
        /// parameterless one sets it and passes the rest to point3D.
        /// </summary>
        public string name;

        public npoint3D() { }
        public npoint3D(string name, double x, double y) : base(x, y) { this.name = name; }
        public npoint3D(string name, double x, double y, double z) : base(x, y, z) { this.name = name; }
        public npoint3D(string name, string s) : base(s) { this.name = name; }
        public npoint3D(string name, string s, char sep) : base(s, sep) { this.name = name; }
        public npoint3D(string name, point3D pt) : base(pt) { this.name = name; }

        public static npoint3D find(List<npoint3D> list, point3D pt)
        {
            return null;
        }
    }

    /// <summary>
    /// Coordinate nel campo complesso
    /// </summary>
    public class rpoint2D
    {
        public double ro { get; set; }
        public double teta { get; set; }

        //costruttore
        public rpoint2D()
        {
        }        
        public rpoint2D(double ro, double teta)
        {
            this.set(ro, teta);
        }
        public void set(double ro, double teta)
        {
            this.ro = ro;
            this.teta = teta;
        }

        //esportazione
        public override string ToString()
        {
            // Uses the same ';' layout as the other point types, with ro first.
            return ro.ToString() + ";" + teta.ToString();
        }
    }
}
