using System;
using System.IO;
using System.Text;

namespace selbeZa
{
    /// <summary>
    /// Operazioni sui nomi dei file. I percorsi restituiti usano "\" come separatore.
    /// </summary>
    public static class ExtPath
    {
        /// <summary>
        /// Aggiunge un testo al nome del file prima dell'estensione: ("c:\t\x.docx", "_1") dà
        /// "c:\t\x_1.docx". Senza estensione il testo va in coda.
        /// </summary>
        public static string AppendTo(this string path, string addon)
        {
            if (path == null)
                return addon;
            int sep = Math.Max(path.LastIndexOf('\\'), path.LastIndexOf('/'));
            int dot = path.LastIndexOf('.');
            if (dot <= sep + 1)
                return path + addon;
            return path.Substring(0, dot) + addon + path.Substring(dot);
        }

        /// <summary>
        /// Percorso di path relativo alla cartella folder ("sub\x.dat", "..\altro\x.dat").
        /// Su dischi diversi restituisce path intero.
        /// </summary>
        public static string RelativePath(string folder, string path)
        {
            char[] seps = new char[] { '\\', '/' };
            string[] a = (folder ?? "").Split(seps, StringSplitOptions.RemoveEmptyEntries);
            string[] b = (path ?? "").Split(seps, StringSplitOptions.RemoveEmptyEntries);

            int n = 0;
            while (n < a.Length && n < b.Length && String.Equals(a[n], b[n], StringComparison.OrdinalIgnoreCase))
                n++;
            if (n == 0 && a.Length > 0 && Path.IsPathRooted(path))
                return path;

            StringBuilder sb = new StringBuilder();
            for (int i = n; i < a.Length; i++)
                sb.Append("..\\");
            for (int i = n; i < b.Length; i++)
            {
                sb.Append(b[i]);
                if (i < b.Length - 1)
                    sb.Append('\\');
            }
            return sb.ToString();
        }
    }
}
