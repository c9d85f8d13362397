// Stand-in for the GMap.NET core (GMap.NET, GMap.NET.MapProviders), written from what
// 001_braleLix calls: geographic points, routes, and a Web Mercator projection (lat/lon to
// pixels and tiles, geodetic to geocentric on WGS84) that does the real math. The providers
// only name a map kind: no tile is ever fetched or drawn, nothing goes over the network.
using System;
using System.Collections.Generic;

namespace GMap.NET
{
    public struct PointLatLng
    {
        public double Lat;
        public double Lng;

        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        public override string ToString()
        {
            return string.Format("{{Lat={0}, Lng={1}}}", Lat, Lng);
        }
    }

    public struct GPoint
    {
        public long X;
        public long Y;

        public GPoint(long x, long y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return string.Format("{{X={0}, Y={1}}}", X, Y);
        }
    }

    public enum MouseWheelZoomType
    {
        MousePositionAndCenter,
        MousePositionWithoutCenter,
        ViewCenter
    }

    /// <summary>
    /// A named list of points with a tag and its text instructions; routes and polygons of the
    /// control derive from it.
    /// </summary>
    public class MapRoute
    {
        public readonly List<PointLatLng> Points = new List<PointLatLng>();
        public string Name;
        public object Tag;
        public List<string> Instructions;

        public MapRoute(string name)
        {
            Name = name;
        }

        public MapRoute(IEnumerable<PointLatLng> points, string name)
        {
            Points.AddRange(points);
            Name = name;
        }
    }
}

namespace GMap.NET.MapProviders
{
    /// <summary>
    /// Spherical (Web) Mercator with 256-pixel tiles, as the map providers use it.
    /// </summary>
    public class PureProjection
    {
        const double MinLatitude = -85.05112878;
        const double MaxLatitude = 85.05112878;
        const double TileSize = 256;
        // WGS84 ellipsoid
        const double Axis = 6378137.0;
        const double Flattening = 1.0 / 298.257223563;

        internal static double MapSize(double zoom)
        {
            return TileSize * Math.Pow(2, zoom);
        }

        internal static void ToPixel(double lat, double lng, double zoom, out double x, out double y)
        {
            lat = Math.Min(Math.Max(lat, MinLatitude), MaxLatitude);
            double size = MapSize(zoom);
            double sinLat = Math.Sin(lat * Math.PI / 180);
            x = (lng + 180) / 360 * size;
            y = (0.5 - Math.Log((1 + sinLat) / (1 - sinLat)) / (4 * Math.PI)) * size;
        }

        internal static PointLatLng FromPixel(double x, double y, double zoom)
        {
            double size = MapSize(zoom);
            double lng = x / size * 360 - 180;
            double lat = 90 - 360 * Math.Atan(Math.Exp(-(0.5 - y / size) * 2 * Math.PI)) / Math.PI;
            return new PointLatLng(lat, lng);
        }

        public GPoint FromLatLngToPixel(double lat, double lng, int zoom)
        {
            double x, y;
            ToPixel(lat, lng, zoom, out x, out y);
            return new GPoint((long)x, (long)y);
        }

        public GPoint FromPixelToTileXY(GPoint p)
        {
            return new GPoint((long)(p.X / TileSize), (long)(p.Y / TileSize));
        }

        /// <summary>
        /// Geodetic latitude, longitude (degrees) and height (m) to geocentric X, Y, Z (m).
        /// </summary>
        public void FromGeodeticToCartesian(double Lat, double Lng, double Height, ref double X, ref double Y, ref double Z)
        {
            double lat = Lat * Math.PI / 180;
            double lng = Lng * Math.PI / 180;
            double e2 = Flattening * (2 - Flattening);
            double n = Axis / Math.Sqrt(1 - e2 * Math.Sin(lat) * Math.Sin(lat));
            X = (n + Height) * Math.Cos(lat) * Math.Cos(lng);
            Y = (n + Height) * Math.Cos(lat) * Math.Sin(lng);
            Z = (n * (1 - e2) + Height) * Math.Sin(lat);
        }
    }

    /// <summary>
    /// A kind of map. Here it only names the kind: it yields no tiles.
    /// </summary>
    public abstract class GMapProvider
    {
        static readonly PureProjection mercator = new PureProjection();

        public PureProjection Projection
        {
            get { return mercator; }
        }
    }

    public class OpenStreetMapProvider : GMapProvider
    {
        public static readonly OpenStreetMapProvider Instance = new OpenStreetMapProvider();
    }

    public class GoogleMapProvider : GMapProvider
    {
        public static readonly GoogleMapProvider Instance = new GoogleMapProvider();
        public string ApiKey = "";
    }

    public class GoogleSatelliteMapProvider : GoogleMapProvider
    {
        public static new readonly GoogleSatelliteMapProvider Instance = new GoogleSatelliteMapProvider();
    }

    public class GoogleTerrainMapProvider : GoogleMapProvider
    {
        public static new readonly GoogleTerrainMapProvider Instance = new GoogleTerrainMapProvider();
    }

    public static class GMapProviders
    {
        public static readonly OpenStreetMapProvider OpenStreetMap = OpenStreetMapProvider.Instance;
        public static readonly GoogleSatelliteMapProvider GoogleSatelliteMap = GoogleSatelliteMapProvider.Instance;
        public static readonly GoogleTerrainMapProvider GoogleTerrainMap = GoogleTerrainMapProvider.Instance;
    }
}
