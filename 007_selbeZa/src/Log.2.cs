using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Gestione dei log in un file specificato.
    /// </summary>
    public class Log
    {
        /// <summary>
        /// Start della sessione di log. Per calcolare il tempo relativo di avanzamento del lavoro
        /// </summary>
        public static DateTime startSession;
        public static bool bActive = false;
        public static bool bInMemory = true;
        /// <summary>
        /// Flags are addressed from 1 in add(msg, flag), so flag 1 is flags[0].
        /// </summary>
        public static bool[] flags = { true};

        /// <summary>
        /// Lista delle voci di log tenute in memoria
        /// </summary>
        public static List<string> entries = null;

        /// <summary>
        /// Percorso del file da utilizzare per scriere il file di log
        /// </summary>
        public static string path = "";
        /// <summary>
        /// Nome del file.
        /// </summary>
        public static string filename = "";
        public static StreamWriter sw = null;

        /// <summary>
        /// init must run before add in memory mode, because entries stays null until then.
        /// </summary>
        public static void init(string spath, bool InMemory)
        {
            entries = new List<string>();
            path = spath;
            bInMemory = InMemory;
        }

        public static void clear()
        {
            entries.Clear();
        }

        /// <summary>
        /// Avvia la sessione di log e, se non in memoria, crea il file di log
        /// </summary>
        public static void start()
        {
            // The log file is path with ".log" appended. In file mode it is recreated, and any
            // earlier content is lost.
            filename = path + ".log";
            startSession = DateTime.Now;
            bActive = true;

            if (!bInMemory)
            {
                sw = new StreamWriter(filename);
                sw.WriteLine("SYSTEM_LOG");
                sw.Close();
            }
        }

        /// <summary>
        /// Disattiva il log
        /// </summary>
        public static void stop()
        {
            bActive = false;
        }

        /// <summary>
        /// Aggiunge al file di log un testo indipendentemente dal flag.
        /// se la variabile static bActive = false non viene scitto nessun log
        /// </summary>
        /// <param name="msg"></param>
        public static void add(string msg)
        {
            if (bActive)
            {
                TimeSpan t = DateTime.Now - startSession;
                // Only the hours component of the elapsed time is shown, so whole days are not
                // counted. Example: 25 h 3 min appears as 01:03:00.
                String msg2 = t.Hours.ToString("00") + ":" + t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00") + "\t" + msg;
                // In file mode every message opens and appends to the file; nothing stays open
                // between calls.
                if (bInMemory) entries.Add(msg2);
                else File.AppendAllText(filename, msg2+"\n");
            }
        }

        /// <summary>
        /// Aggiunge al log un testo solo se il flag indicato è abilitato
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="flag">indice dell'insieme dei flag, se il flag e' abilitato viene scritto il msg</param>
        public static void add(string msg, int flag)
        {
            if (bActive && flags[flag - 1]) Log.add(msg);
        }

        public static void save()
        {
            // Saving applies only to memory mode, because file mode has already written each
            // entry.
            if (!bInMemory) return;
            if (!Log.filename.Equals("") && Log.entries != null) File.WriteAllLines(Log.filename, Log.entries.ToArray());
        }

    }
}
