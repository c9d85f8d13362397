/*
 * Static logger: init creates the entry list and sets path, start takes path + ".log" as filename,
 * records the start time and turns logging on, and add then writes lines prefixed with hh:mm:ss
 * since start, either into entries for save to write in one go or appended to the file at once.
 */
namespace selbeZa
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class Log
    {
        public static bool bActive = false;
        public static bool bInMemory = true;
        public static bool[] flags = new bool[] { true };
        public static List<string> entries = null;
        public static string path = "";
        public static string filename = "";
        public static StreamWriter sw = null;
        public static DateTime startSession;

        public static void add(string msg)
        {
            if (bActive)
            {
                // Only the hours part of the elapsed time is used, so days are dropped and 25
                // hours shows as 01.
                TimeSpan t = DateTime.Now - startSession;
                string str = t.Hours.ToString("00") + ":" + t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00") + "\t" + msg;
                if (bInMemory)
                {
                    entries.Add(str);
                }
                else
                {
                    File.AppendAllText(filename, str + "\n");
                }
            }
        }

        public static void add(string msg, int flag)
        {
            // flag is 1-based into flags, which holds only flag 1 unless replaced.
            if (bActive && flags[flag - 1])
            {
                add(msg);
            }
        }

        public static void clear()
        {
            entries.Clear();
        }

        public static void init(string spath, bool InMemory)
        {
            entries = new List<string>();
            path = spath;
            bInMemory = InMemory;
        }

        public static void save()
        {
            if (bInMemory && (!filename.Equals("") && (entries != null)))
            {
                File.WriteAllLines(filename, entries.ToArray());
            }
        }

        public static void start()
        {
            filename = path + ".log";
            startSession = DateTime.Now;
            bActive = true;
            if (!bInMemory)
            {
                // In file mode the log file is created or overwritten with a header line.
                sw = new StreamWriter(filename);
                sw.WriteLine("SYSTEM_LOG");
                sw.Close();
            }
        }

        public static void stop()
        {
            bActive = false;
        }
    }
}
