// Stand-in for SharpKml (SharpKml.Base), written from what 005_brineLix calls: a geographic
// position (Vector) and a KML colour (Color32, written as aabbggrr hex). No other base types.
using System;
using System.Globalization;

namespace SharpKml.Base
{
    public sealed class Vector
    {
        public Vector(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public Vector(double latitude, double longitude, double altitude)
            : this(latitude, longitude)
        {
            Altitude = altitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }

        // KML writes a position as lon,lat[,alt].
        internal string ToKml()
        {
            string s = Longitude.ToString("R", CultureInfo.InvariantCulture) + "," + Latitude.ToString("R", CultureInfo.InvariantCulture);
            if (Altitude.HasValue)
                s += "," + Altitude.Value.ToString("R", CultureInfo.InvariantCulture);
            return s;
        }

        internal static Vector Parse(string tuple)
        {
            string[] p = tuple.Split(',');
            double lon = double.Parse(p[0], CultureInfo.InvariantCulture);
            double lat = double.Parse(p[1], CultureInfo.InvariantCulture);
            if (p.Length > 2 && p[2].Trim().Length > 0)
                return new Vector(lat, lon, double.Parse(p[2], CultureInfo.InvariantCulture));
            return new Vector(lat, lon);
        }
    }

    public struct Color32
    {
        public Color32(byte alpha, byte blue, byte green, byte red)
        {
            Alpha = alpha;
            Blue = blue;
            Green = green;
            Red = red;
        }

        /// <summary>
        /// The channels are internal in this stub, whereas SharpKml's Color32 exposes Alpha, Blue,
        /// Green and Red as public properties.
        /// </summary>
        internal byte Alpha { get; }
        internal byte Blue { get; }
        internal byte Green { get; }
        internal byte Red { get; }

        internal string ToKml()
        {
            return Alpha.ToString("x2") + Blue.ToString("x2") + Green.ToString("x2") + Red.ToString("x2");
        }

        internal static Color32 Parse(string hex)
        {
            hex = hex.Trim().TrimStart('#');
            uint v = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
        }
    }
}
