using System;
using System.Globalization;

namespace selbeZa
{
    /// <summary>
    /// Estension della classe di conversione
    /// </summary>
    public static class ExtConvert
    {
        /// <summary>
        /// Converte in double il valore di una stringa, tollerando il carattere di virgola "," o punto "."
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ToDouble(string value)
        {
            double d = 0;
            // A null or empty string returns 0.
            if (value == null || value.Equals(""))
                return d;
            // Parsing uses the invariant culture, so '.' is the decimal separator. Failed parses
            // leave d at 0.
            double.TryParse(value, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out d);

            return d;
        }

        /// <summary>
        /// Parses a length that may carry a unit suffix and converts it to u. The default when no
        /// unit is found is u itself, so no conversion is applied.
        /// </summary>
        public static double ToDoubleUL(string value, uSdM_L u)
        {
            double d = 0;
            uSdM_L uIn = SdM.findUnitL(value, u);
            // The suffix is removed by its enum name, so "inch" is removed but a unit found by
            // substring inside another word leaves extra characters behind.
            value = value.Replace(uIn.ToString(), "");
            if (value == null || value.Equals(""))
                return d;
            double.TryParse(value, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out d);
            if (uIn != u)
                d = SdM.Convert(uIn, u, d);
            return d;
        }

        /// <summary>
        /// Torna una stringa di un valore con il carattere "." come separatore decimale
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToString(double value)
        {
            return ToString(value, 2);
        }

        /// <summary>
        /// Torna il valore di un punto 2D in stringa
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static string ToString(point2D pt)
        {
            // Both coordinates are written with up to two decimals and the invariant '.'.
            return "(" + ToString(pt.x, 2) + ";" + ToString(pt.y, 2) + ")";
        }

        /// <summary>
        /// Torna il valore di un punto 3D in stringa
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static string ToString(point3D pt)
        {
            return "(" + ToString(pt.x, 2) + ";" + ToString(pt.y, 2) + ";" + ToString(pt.z, 2) + ")";
        }

        /// <summary>
        /// Torna una stringa di un valore con il carattere "." come separatore decimale e un numero di decimali massimi
        /// </summary>
        /// <param name="value"></param>
        /// <param name="dec"></param>
        /// <returns></returns>
        public static string ToString(double value, int dec)
        {
            // Builds a format such as "0.##" for dec = 2. Trailing zeros are dropped, so 1.50
            // gives "1.5". With dec ≤ 0 the value is rounded to an integer.
            string format = "0";
            if (dec > 0)
                format += ".";
            for (int i = 1; i <= dec; i++)
                format += "#";

            return value.ToString(format, CultureInfo.InvariantCulture);
        }
    }
}
