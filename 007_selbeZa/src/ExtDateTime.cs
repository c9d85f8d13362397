/*
 * Static helpers for dates and for "hh:mm:ss" strings. The text is split on ':' and each part is
 * parsed as a 16-bit integer; a missing minutes or seconds part counts as 0. getTotalSeconds,
 * getTotalHours and getHHMM(string) all build on getHours, getMinutes and getSeconds.
 * getHHMM(double) goes the other way, from decimal hours to "HH:MM". getWebTime asks the World
 * Time API for the current time in the Europe/Rome zone.
 */
using Google.Maps;
using Google.Maps.Direction;
using Google.Maps.DistanceMatrix;
using Newtonsoft.Json.Linq;
using System;
using System.Net;

namespace selbeZa
{
    public static class ExtDateTime
    {
        public static double calcMesi(DateTime d1, DateTime d2)
        {
            // Integer division counts whole 30-day blocks, so 75 days gives 2; a negative span
            // occurs when d1 is earlier than d2.
            return (d1 - d2).Days / 30;
        }

        public static int getHours(string hhmmss)
        {
            if (hhmmss.Equals("")) return 0;
            string[] strh = hhmmss.Split(':');
            if (Object.Equals(strh, null) || strh.Length == 0) return Convert.ToInt16(strh[0]);
            return Convert.ToInt16(strh[0]);
        }
        public static int getMinutes(string hhmmss)
        {
            string[] strh = hhmmss.Split(':');
            if (!Object.Equals(strh, null) && strh.Length > 1) return Convert.ToInt16(strh[1]);
            return 0;
        }

        public static int getSeconds(string hhmmss)
        {
            string[] strh = hhmmss.Split(':');
            if (!Object.Equals(strh, null) && strh.Length > 2) return Convert.ToInt16(strh[2]);
            return 0;
        }

        public static int getTotalSeconds(string hhmmss)
        {
            int h = getHours(hhmmss);
            int m = getMinutes(hhmmss);
            int s = getSeconds(hhmmss);
            return h * 3600 + m * 60 + s;
        }

        public static double getTotalHours(string hhmmss)
        {
            int h = getHours(hhmmss);
            int m = getMinutes(hhmmss);
            int s = getSeconds(hhmmss);
            // For example, "01:30:36" gives 1 + 0.5 + 0.01 = 1.51.
            return h + m / 60.0 + s / 3600.0;
        }

        public static string getHHMM(string hhmmss)
        {
            int h = getHours(hhmmss);
            int m = getMinutes(hhmmss);
            return h.ToString("00") + ":" + m.ToString("00");
        }

        public static string getHHMM(double h)
        {
            // Rounding to two decimals first keeps the minutes to whole values: 2.5 gives 2 hours
            // and 30 minutes, so "02:30"; 1.755 becomes 1.76, then 0.76 × 60 = 45.6 rounds to 46,
            // giving "01:46".
            h = Math.Round(h, 2);

            int hhh = (int)Math.Truncate(h);
            double d1 = (h - hhh) * 60;
            int mmm = (int)Math.Round(d1);
            return hhh.ToString("00") + ":" + mmm.ToString("00");
        }

        public static bool getWebTime(out DateTime dt)
        {
            // dt starts as the local clock, so a caller that receives false still has a usable
            // time.
            dt = DateTime.Now;
            using (var wc = new WebClient())
            {
                try
                {

                    wc.Headers.Add(System.Net.HttpRequestHeader.ContentType, "application/json");
                    var result = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(wc.DownloadString("http://worldtimeapi.org/api/timezone/Europe/Rome"));
                    if (result != null)
                    {
                        // Only the "datetime" field of the JSON reply is read, and DateTime.Parse
                        // turns it into a DateTime; any download, JSON or parse error is caught
                        // below and returns false.
                        dt = DateTime.Parse(result["datetime"].ToString());
                        return true;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return false;
        }
    }
}
