using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace selbeZa
{
    /// <summary>
    /// Funzioni geografiche: UTM (WGS84), Web Mercator (EPSG:3857), tile delle mappe e conversione
    /// da punti di controllo a coordinate locali
    /// </summary>
    public class GIS
    {
        const double a = 6378137.0;                 // semiasse maggiore WGS84
        const double f = 1 / 298.257223563;         // schiacciamento WGS84
        const double k0 = 0.9996;                   // fattore di scala UTM
        const int tileSize = 256;

        /// <summary>
        /// Indirizzo del server delle tile, con {z} {x} {y}; vuoto: nessun download
        /// </summary>
        public static string TileServerUrl = "";
        public static int downloadedTiles = 0;

        /// <summary>
        /// Latitudine/longitudine (gradi) in UTM: N, E in metri e zona (es. "33T")
        /// </summary>
        public static void LLtoUTM(double Lat, double Long, out double UTMNorthing, out double UTMEasting, out string UTMZone)
        {
            double e2 = f * (2 - f);
            double ep2 = e2 / (1 - e2);
            double LongTemp = (Long + 180) - Math.Floor((Long + 180) / 360) * 360 - 180;
            int ZoneNumber = (int)((LongTemp + 180) / 6) + 1;
            if (Lat >= 56.0 && Lat < 64.0 && LongTemp >= 3.0 && LongTemp < 12.0) ZoneNumber = 32;
            if (Lat >= 72.0 && Lat < 84.0)
            {
                if (LongTemp >= 0.0 && LongTemp < 9.0) ZoneNumber = 31;
                else if (LongTemp >= 9.0 && LongTemp < 21.0) ZoneNumber = 33;
                else if (LongTemp >= 21.0 && LongTemp < 33.0) ZoneNumber = 35;
                else if (LongTemp >= 33.0 && LongTemp < 42.0) ZoneNumber = 37;
            }
            double LongOrigin = (ZoneNumber - 1) * 6 - 180 + 3;
            double LatRad = Lat * Math.PI / 180;
            double LongRad = LongTemp * Math.PI / 180;
            double LongOriginRad = LongOrigin * Math.PI / 180;

            double N = a / Math.Sqrt(1 - e2 * Math.Sin(LatRad) * Math.Sin(LatRad));
            double T = Math.Tan(LatRad) * Math.Tan(LatRad);
            double C = ep2 * Math.Cos(LatRad) * Math.Cos(LatRad);
            double A = Math.Cos(LatRad) * (LongRad - LongOriginRad);
            double M = a * ((1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256) * LatRad
                - (3 * e2 / 8 + 3 * e2 * e2 / 32 + 45 * e2 * e2 * e2 / 1024) * Math.Sin(2 * LatRad)
                + (15 * e2 * e2 / 256 + 45 * e2 * e2 * e2 / 1024) * Math.Sin(4 * LatRad)
                - (35 * e2 * e2 * e2 / 3072) * Math.Sin(6 * LatRad));

            UTMEasting = k0 * N * (A + (1 - T + C) * A * A * A / 6
                + (5 - 18 * T + T * T + 72 * C - 58 * ep2) * A * A * A * A * A / 120) + 500000.0;
            UTMNorthing = k0 * (M + N * Math.Tan(LatRad) * (A * A / 2 + (5 - T + 9 * C + 4 * C * C) * A * A * A * A / 24
                + (61 - 58 * T + T * T + 600 * C - 330 * ep2) * A * A * A * A * A * A / 720));
            if (Lat < 0) UTMNorthing += 10000000.0;
            UTMZone = ZoneNumber.ToString() + UTMLetterDesignator(Lat);
        }

        /// <summary>
        /// il punto con le coordinate UTM (N, E) calcolate dalla sua latitudine e longitudine
        /// </summary>
        public static geoPoint3D LLtoUTM(geoPoint3D p)
        {
            double N, E;
            string zone;
            LLtoUTM(p.Lat, p.Lon, out N, out E, out zone);
            return new geoPoint3D(p.Lat, p.Lon, N, E);
        }

        /// <summary>
        /// UTM (N, E in metri, zona es. "33T") in latitudine/longitudine (gradi)
        /// </summary>
        public static void UTMtoLL(double UTMNorthing, double UTMEasting, string UTMZone, out double Lat, out double Long)
        {
            double e2 = f * (2 - f);
            double ep2 = e2 / (1 - e2);
            double e1 = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));
            string digits = "";
            foreach (char c in UTMZone) if (char.IsDigit(c)) digits += c;
            int ZoneNumber = Convert.ToInt32(digits);
            char ZoneLetter = UTMZone.Trim()[UTMZone.Trim().Length - 1];

            double x = UTMEasting - 500000.0;
            double y = UTMNorthing;
            if (char.ToUpper(ZoneLetter) < 'N') y -= 10000000.0;
            double LongOrigin = (ZoneNumber - 1) * 6 - 180 + 3;

            double M = y / k0;
            double mu = M / (a * (1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256));
            double phi1 = mu + (3 * e1 / 2 - 27 * e1 * e1 * e1 / 32) * Math.Sin(2 * mu)
                + (21 * e1 * e1 / 16 - 55 * e1 * e1 * e1 * e1 / 32) * Math.Sin(4 * mu)
                + (151 * e1 * e1 * e1 / 96) * Math.Sin(6 * mu);
            double N1 = a / Math.Sqrt(1 - e2 * Math.Sin(phi1) * Math.Sin(phi1));
            double T1 = Math.Tan(phi1) * Math.Tan(phi1);
            double C1 = ep2 * Math.Cos(phi1) * Math.Cos(phi1);
            double R1 = a * (1 - e2) / Math.Pow(1 - e2 * Math.Sin(phi1) * Math.Sin(phi1), 1.5);
            double D = x / (N1 * k0);

            Lat = phi1 - (N1 * Math.Tan(phi1) / R1) * (D * D / 2 - (5 + 3 * T1 + 10 * C1 - 4 * C1 * C1 - 9 * ep2) * D * D * D * D / 24
                + (61 + 90 * T1 + 298 * C1 + 45 * T1 * T1 - 252 * ep2 - 3 * C1 * C1) * D * D * D * D * D * D / 720);
            Lat = Lat * 180 / Math.PI;
            Long = (D - (1 + 2 * T1 + C1) * D * D * D / 6 + (5 - 2 * C1 + 28 * T1 - 3 * C1 * C1 + 8 * ep2 + 24 * T1 * T1) * D * D * D * D * D / 120) / Math.Cos(phi1);
            Long = LongOrigin + Long * 180 / Math.PI;
        }

        private static char UTMLetterDesignator(double Lat)
        {
            const string letters = "CDEFGHJKLMNPQRSTUVWX";
            if (Lat > 84 || Lat < -80) return 'Z';
            int i = (int)Math.Floor((Lat + 80) / 8);
            if (i > 19) i = 19;
            return letters[i];
        }

        /// <summary>
        /// Latitudine/longitudine (gradi) in Web Mercator (x, y in metri)
        /// </summary>
        public static point2D LatLonToMercator(double lat, double lon)
        {
            double x = lon * Math.PI / 180 * a;
            double y = Math.Log(Math.Tan(Math.PI / 4 + lat * Math.PI / 360)) * a;
            return new point2D(x, y);
        }

        /// <summary>
        /// Web Mercator (x, y in metri) in (longitudine, latitudine) in gradi: x = longitudine, y = latitudine
        /// </summary>
        public static point2D MercatorToLatLon(point2D p)
        {
            double lon = p.x / a * 180 / Math.PI;
            double lat = (2 * Math.Atan(Math.Exp(p.y / a)) - Math.PI / 2) * 180 / Math.PI;
            return new point2D(lon, lat);
        }

        /// <summary>
        /// Punto (x = longitudine, y = latitudine) in Web Mercator
        /// </summary>
        public static point2D ProjectPointToWebMercator(point2D pLonLat)
        {
            return LatLonToMercator(pLonLat.y, pLonLat.x);
        }

        /// <summary>
        /// Angolo nord-ovest della tile (x, y) al livello di zoom: x = longitudine, y = latitudine
        /// </summary>
        public static point2D TileToWorldPos(double tile_x, double tile_y, int zoom)
        {
            double n = Math.PI - 2.0 * Math.PI * tile_y / Math.Pow(2.0, zoom);
            double lon = tile_x / Math.Pow(2.0, zoom) * 360.0 - 180.0;
            double lat = 180.0 / Math.PI * Math.Atan(Math.Sinh(n));
            return new point2D(lon, lat);
        }

        /// <summary>
        /// Tile che contiene il punto (x = longitudine, y = latitudine) al livello di zoom
        /// </summary>
        public static point2D WorldToTilePos(point2D pLonLat, int zoom)
        {
            double n = Math.Pow(2.0, zoom);
            double x = Math.Floor((pLonLat.x + 180.0) / 360.0 * n);
            double latRad = pLonLat.y * Math.PI / 180;
            double y = Math.Floor((1.0 - Math.Log(Math.Tan(latRad) + 1.0 / Math.Cos(latRad)) / Math.PI) / 2.0 * n);
            return new point2D(x, y);
        }

        /// <summary>
        /// Larghezza di una tile in metri Web Mercator alla latitudine e al livello di zoom
        /// </summary>
        public static double getWidthTile(double lat, int zoom)
        {
            return 2 * Math.PI * a / Math.Pow(2.0, zoom);
        }

        /// <summary>
        /// Livello di zoom più alto a cui l'area (due angoli: x = longitudine, y = latitudine) entra nella finestra (size in pixel)
        /// </summary>
        public static int getBoundsZoomLevel(point2D[] bounds, point2D size)
        {
            const int maxZoom = 21;
            double lonMin = Math.Min(bounds[0].x, bounds[1].x), lonMax = Math.Max(bounds[0].x, bounds[1].x);
            double latMin = Math.Min(bounds[0].y, bounds[1].y), latMax = Math.Max(bounds[0].y, bounds[1].y);
            double latFraction = (latRad(latMax) - latRad(latMin)) / Math.PI;
            double lngFraction = (lonMax - lonMin) / 360.0;
            int latZoom = latFraction > 0 ? (int)Math.Floor(Math.Log(size.y / tileSize / latFraction) / Math.Log(2)) : maxZoom;
            int lngZoom = lngFraction > 0 ? (int)Math.Floor(Math.Log(size.x / tileSize / lngFraction) / Math.Log(2)) : maxZoom;
            return Math.Min(Math.Min(latZoom, lngZoom), maxZoom);
        }

        private static double latRad(double lat)
        {
            double sin = Math.Sin(lat * Math.PI / 180);
            double radX2 = Math.Log((1 + sin) / (1 - sin)) / 2;
            return Math.Max(Math.Min(radX2, Math.PI), -Math.PI) / 2;
        }

        /// <summary>
        /// Numero di tile che coprono l'area (due angoli: x = longitudine, y = latitudine) dai livelli zoomMin a zoomMax
        /// </summary>
        public static int calcDownloadTiles(point2D p1, point2D p2, int zoomMin, int zoomMax)
        {
            int n = 0;
            for (int z = zoomMin; z <= zoomMax; z++)
            {
                point2D t1 = WorldToTilePos(p1, z);
                point2D t2 = WorldToTilePos(p2, z);
                n += (int)((Math.Abs(t2.x - t1.x) + 1) * (Math.Abs(t2.y - t1.y) + 1));
            }
            return n;
        }

        /// <summary>
        /// Scarica in background le tile dell'area in path\z\x\y.png da TileServerUrl; downloadedTiles conta quelle fatte
        /// </summary>
        public static void downloadTilesAsync(point2D p1, point2D p2, string path, int zoomMin, int zoomMax)
        {
            downloadedTiles = 0;
            Task.Run(() =>
            {
                if (string.IsNullOrEmpty(TileServerUrl)) return;
                using (WebClient wc = new WebClient())
                {
                    for (int z = zoomMin; z <= zoomMax; z++)
                    {
                        point2D t1 = WorldToTilePos(p1, z);
                        point2D t2 = WorldToTilePos(p2, z);
                        for (int x = (int)Math.Min(t1.x, t2.x); x <= (int)Math.Max(t1.x, t2.x); x++)
                            for (int y = (int)Math.Min(t1.y, t2.y); y <= (int)Math.Max(t1.y, t2.y); y++)
                            {
                                string dir = Path.Combine(path, z.ToString(), x.ToString());
                                Directory.CreateDirectory(dir);
                                string url = TileServerUrl.Replace("{z}", z.ToString()).Replace("{x}", x.ToString()).Replace("{y}", y.ToString());
                                try
                                {
                                    wc.DownloadFile(url, Path.Combine(dir, y.ToString() + ".png"));
                                    downloadedTiles++;
                                }
                                catch (WebException)
                                {
                                    return;
                                }
                            }
                    }
                }
            });
        }

        /// <summary>
        /// Punto di controllo: latitudine/longitudine WGS84 e coordinate locali N, E
        /// </summary>
        public class geoPoint3D
        {
            public double Lat;
            public double Lon;
            public double N;
            public double E;

            public geoPoint3D(double Lat, double Lon)
                : this(Lat, Lon, 0, 0)
            {
            }

            public geoPoint3D(double Lat, double Lon, double N, double E)
            {
                this.Lat = Lat;
                this.Lon = Lon;
                this.N = N;
                this.E = E;
            }
        }

        /// <summary>
        /// Conversione da WGS84 a coordinate locali: trasformazione affine (minimi quadrati) dalle
        /// coordinate UTM dei punti di controllo alle loro coordinate locali; servono almeno 3 punti
        /// </summary>
        public class ConversioneWGS84
        {
            private List<geoPoint3D> points = new List<geoPoint3D>();
            // E = c[0] + c[1]*x + c[2]*y ; N = c[3] + c[4]*x + c[5]*y, con x, y = E, N UTM
            private double[] c = new double[6];
            private double x0, y0;

            public void addPoint(geoPoint3D pt)
            {
                points.Add(pt);
            }

            public bool calc()
            {
                if (points.Count < 3) return false;
                int n = points.Count;
                double[] ux = new double[n], uy = new double[n];
                for (int i = 1; i <= n; i++)
                {
                    double N, E; string zone;
                    LLtoUTM(points[i - 1].Lat, points[i - 1].Lon, out N, out E, out zone);
                    ux[i - 1] = E; uy[i - 1] = N;
                }
                // riferiti al primo punto per la stabilità numerica
                x0 = ux[0]; y0 = uy[0];
                double sxx = 0, sxy = 0, syy = 0, sx = 0, sy = 0;
                double sE = 0, sEx = 0, sEy = 0, sN = 0, sNx = 0, sNy = 0;
                for (int i = 1; i <= n; i++)
                {
                    double x = ux[i - 1] - x0, y = uy[i - 1] - y0;
                    double E = points[i - 1].E, N = points[i - 1].N;
                    sx += x; sy += y; sxx += x * x; sxy += x * y; syy += y * y;
                    sE += E; sEx += E * x; sEy += E * y;
                    sN += N; sNx += N * x; sNy += N * y;
                }
                double[,] m = { { n, sx, sy }, { sx, sxx, sxy }, { sy, sxy, syy } };
                double[] ce = solve3(m, new double[] { sE, sEx, sEy });
                double[] cn = solve3(m, new double[] { sN, sNx, sNy });
                if (ce == null || cn == null) return false;
                c[0] = ce[0]; c[1] = ce[1]; c[2] = ce[2];
                c[3] = cn[0]; c[4] = cn[1]; c[5] = cn[2];
                return true;
            }

            private static double[] solve3(double[,] m, double[] b)
            {
                double det = m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1])
                    - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0])
                    + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);
                if (Math.Abs(det) < 1e-12) return null;
                double[] r = new double[3];
                for (int k = 0; k < 3; k++)
                {
                    double[,] mk = (double[,])m.Clone();
                    for (int i = 0; i < 3; i++) mk[i, k] = b[i];
                    r[k] = (mk[0, 0] * (mk[1, 1] * mk[2, 2] - mk[1, 2] * mk[2, 1])
                        - mk[0, 1] * (mk[1, 0] * mk[2, 2] - mk[1, 2] * mk[2, 0])
                        + mk[0, 2] * (mk[1, 0] * mk[2, 1] - mk[1, 1] * mk[2, 0])) / det;
                }
                return r;
            }
        }

        /// <summary>
        /// Georeferenziazione di un raster (file world: dimensione del pixel, rotazioni, angolo in alto a sinistra)
        /// </summary>
        public class worldData
        {
        }
    }
}
