/*
 * Tests a number against an interval written as text and reads the interval's numeric bounds.
 * inRange and getBounds split the text the same way: between the first character, the first ';'
 * and the last character. Text that is null, shorter than three characters or without ';' puts no
 * limit on inRange and gives empty bounds in getBounds.
 */
using System;

namespace selbeZa
{
    /// <summary>
    /// Intervalli scritti come testo "[min;max]". La parentesi rivolta verso l'esterno esclude
    /// l'estremo: "]0;2]" esclude 0, "[0.0001;1[" esclude 1. Un estremo vuoto non ha limite.
    /// </summary>
    public class csiRange
    {
        public static bool inRange(string range, double value)
        {
            if (range == null)
                return true;
            string r = range.Trim();
            if (r.Length < 3)
                return true;
            int sep = r.IndexOf(';');
            if (sep < 0)
                return true;

            // Any first character other than '[' makes the lower bound exclusive, and any last
            // character other than ']' does the same for the upper bound. With "]0;2]", 0 fails
            // and 2 passes.
            bool minIncluso = r[0] == '[';
            bool maxIncluso = r[r.Length - 1] == ']';
            // Commas are turned into dots before parsing, so "0,5" and "0.5" are read alike.
            string sMin = r.Substring(1, sep - 1).Trim().Replace(',', '.');
            string sMax = r.Substring(sep + 1, r.Length - sep - 2).Trim().Replace(',', '.');

            // An empty bound is skipped, so "[;10]" checks only the upper limit.
            if (sMin.Length > 0)
            {
                double min = ExtConvert.ToDouble(sMin);
                if (value < min || (!minIncluso && value == min))
                    return false;
            }
            if (sMax.Length > 0)
            {
                double max = ExtConvert.ToDouble(sMax);
                if (value > max || (!maxIncluso && value == max))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// estremo inferiore dell'intervallo "[min;max]" (0 se non e' scritto)
        /// </summary>
        public static double getMin(string range)
        {
            string[] s = getBounds(range);
            // A missing bound gives 0, so "[;10]" and "[0;10]" both report a minimum of 0.
            return s[0].Length > 0 ? ExtConvert.ToDouble(s[0]) : 0;
        }

        /// <summary>
        /// estremo superiore dell'intervallo "[min;max]" (0 se non e' scritto)
        /// </summary>
        public static double getMax(string range)
        {
            string[] s = getBounds(range);
            return s[1].Length > 0 ? ExtConvert.ToDouble(s[1]) : 0;
        }

        private static string[] getBounds(string range)
        {
            string r = range == null ? "" : range.Trim();
            int sep = r.IndexOf(';');
            if (r.Length < 3 || sep < 0)
                return new string[] { "", "" };
            return new string[] { r.Substring(1, sep - 1).Trim().Replace(',', '.'), r.Substring(sep + 1, r.Length - sep - 2).Trim().Replace(',', '.') };
        }
    }
}
