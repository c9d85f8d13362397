/*
 * Helpers for time values: they split an h:m:s string into numeric parts and derive total seconds,
 * decimal hours or an hh:mm label, turn decimal hours back into hh:mm, count whole 30-day months
 * between two dates and fetch the current Rome time from a public web API. Each string helper
 * splits the text again on its own. getTotalSeconds, getTotalHours and the string getHHMM build on
 * getHours, getMinutes and getSeconds.
 */
using System;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace selbeZa
{
    /// <summary>
    /// Estende la classe DateTime di nuovi standard
    /// </summary>
    public static class ExtDateTime
    {
        public static double calcMesi(DateTime d1, DateTime d2)
        {
            // The day count is divided by 30 in integer arithmetic, so 65 days give 2 and a d1
            // earlier than d2 gives a negative count.
            return (d1 - d2).Days / 30;
        }

        /// <summary>
        /// Riceve dal formato nativo ora:minuti:secondi
        /// </summary>
        /// <param name="hhmmss"></param>
        /// <returns></returns>
        public static int getHours(string hhmmss)
        {
            // An empty string gives 0 hours; otherwise the first field goes through
            // Convert.ToInt16, which throws on non-numeric text.
            if (hhmmss.Equals(""))
                return 0;
            string[] string1 = hhmmss.Split(':');
            if (string1 != null && string1.Length != 0)
                return Convert.ToInt16(string1[0]);
            else
                return Convert.ToInt16(string1[0]);
        }

        public static int getMinutes(string hhmmss)
        {
            string[] string1 = hhmmss.Split(':');
            // A missing minute or second field counts as 0, so "7" reads as 7:00:00.
            if (string1 != null && string1.Length > 1)
                return Convert.ToInt16(string1[1]);
            else
                return 0;
        }
        
        public static int getSeconds(string hhmmss)
        {
            string[] string1 = hhmmss.Split(':');
            if (string1 != null && string1.Length > 2)
                return Convert.ToInt16(string1[2]);
            else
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
            return h + m / 60d + s / 3600d;
        }

        public static string getHHMM(string hhmmss)
        {
            int h = getHours(hhmmss);
            int m = getMinutes(hhmmss);
            return h.ToString("00")+":"+m.ToString("00");
        }

        public static string getHHMM(this double h)
        {
            // Hours are rounded to hundredths before the minutes are rounded: 1.5 gives 01:30, and
            // 1.99 gives 59.4 minutes, shown as 01:59.
            h = Math.Round(h, 2);
            int hhh = (int)Math.Truncate(h);
            double mmm = (h - hhh) * (double)60;
            int mm = (int)Math.Round(mmm);
            int ss = (int)Math.Truncate((mmm - mm) * (double)60);

            return hhh.ToString("00") + ":" + mm.ToString("00");
        }

        public static bool getWebTime(out DateTime dt)
        {
            // dt must be assigned on every path, so it starts as the local clock and keeps that
            // value when the call fails.
            dt = DateTime.Now;
            using (var webClient = new WebClient())
            {
                try
                {
                    webClient.Headers.Add(HttpRequestHeader.ContentType, "application/json");
                    var result = webClient.DownloadString("http://worldtimeapi.org/api/timezone/Europe/Rome");
                    var myObj = JsonConvert.DeserializeObject<JObject>(result);
                    if (myObj != null)
                    {
                        dt = DateTime.Parse(myObj["datetime"].ToString());
                        return true;
                    }
                }
                catch (Exception)
                {
                    // Any network, parsing or missing-field error ends here with false.
                    return false;
                }
            }
            return false;
        }
    }
}
