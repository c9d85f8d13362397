using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace selbeZa
{
    /// <summary>
    /// Operazioni su stringhe ed elenchi di stringhe. Le posizioni restituite partono da 1 e 0
    /// vuol dire "non trovato", come in ExtList. Un elenco in una sola stringa ha le voci separate
    /// da ';' ("Tipologia;Qd"). I numeri si scrivono con il punto decimale.
    /// </summary>
    public static class ExtStrings
    {
        #region ricerca negli elenchi
        /// <summary>
        /// Posizione (da 1) di value nell'elenco, confronto esatto; 0 se non c'è.
        /// </summary>
        public static int indexOf(this string value, string[] list)
        {
            return indexOf(value, list, true);
        }

        /// <summary>
        /// Posizione (da 1) di value nell'elenco; con bCaseSensitive false maiuscole e minuscole
        /// sono uguali. 0 se non c'è.
        /// </summary>
        public static int indexOf(string value, string[] list, bool bCaseSensitive)
        {
            if (list == null || value == null)
                return 0;
            StringComparison cmp = bCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            for (int i = 1; i <= list.Length; i++)
                if (list[i - 1] != null && String.Equals(list[i - 1], value, cmp))
                    return i;
            return 0;
        }

        /// <summary>
        /// Riga (da 1) della tabella in cui la colonna col (da 1) vale value; 0 se non c'è.
        /// </summary>
        public static int indexOf(string value, string[,] table, int col)
        {
            if (table == null || value == null || col < 1 || col > table.GetLength(1))
                return 0;
            for (int i = 1; i <= table.GetLength(0); i++)
                if (value.Equals(table[i - 1, col - 1]))
                    return i;
            return 0;
        }

        /// <summary>
        /// Posizione (da 1) della prima voce dell'elenco che contiene value; 0 se non c'è.
        /// </summary>
        public static int indexOfContain(string value, string[] list)
        {
            if (list == null || value == null)
                return 0;
            for (int i = 1; i <= list.Length; i++)
                if (list[i - 1] != null && list[i - 1].Contains(value))
                    return i;
            return 0;
        }

        public static bool existsString(string value, string[] list)
        {
            return indexOf(value, list) > 0;
        }

        /// <summary>
        /// Vero se value è una delle voci dell'elenco separato da ';'.
        /// </summary>
        public static bool existsString(this string value, string list)
        {
            if (list == null)
                return false;
            return indexOf(value, list.Split(';')) > 0;
        }

        /// <summary>
        /// Il valore che sta in values alla stessa posizione di key in keys; 0 se key non c'è.
        /// </summary>
        public static double lookup(string key, string[] keys, double[] values)
        {
            int i = indexOf(key, keys);
            if (i == 0 || values == null || i > values.Length)
                return 0;
            return values[i - 1];
        }

        /// <summary>
        /// Le voci di list dalla posizione from alla posizione to (da 1, comprese).
        /// </summary>
        public static string[] sublist(string[] list, int from, int to)
        {
            List<string> ret = new List<string>();
            if (list == null)
                return ret.ToArray();
            for (int i = Math.Max(from, 1); i <= to && i <= list.Length; i++)
                ret.Add(list[i - 1]);
            return ret.ToArray();
        }

        /// <summary>
        /// Le voci di all che non sono in excluded, nell'ordine di all.
        /// </summary>
        public static string[] addAllNotIncluded(string[] all, string[] excluded)
        {
            List<string> ret = new List<string>();
            if (all == null)
                return ret.ToArray();
            foreach (string s in all)
                if (indexOf(s, excluded) == 0)
                    ret.Add(s);
            return ret.ToArray();
        }
        #endregion

        #region numeri
        /// <summary>
        /// Numero con al più dec decimali (zeri finali tolti), come ExtConvert.ToString.
        /// </summary>
        public static string ToString(double value, int dec)
        {
            return ExtConvert.ToString(value, dec);
        }

        /// <summary>
        /// Elenco di numeri separati da ',' o ';' ("10,20,210,40"); una stringa vuota dà un
        /// elenco vuoto, una voce non numerica vale 0.
        /// </summary>
        public static double[] splitToDoubles(this string s)
        {
            if (s == null)
                return new double[0];
            string[] items = s.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            List<double> ret = new List<double>();
            foreach (string item in items)
            {
                if (item.Trim().Length == 0)
                    continue;
                ret.Add(ExtConvert.ToDouble(item.Trim()));
            }
            return ret.ToArray();
        }

        /// <summary>
        /// I numeri separati da ',', con il punto decimale: l'inverso di splitToDoubles.
        /// </summary>
        public static string mergeFromDoubles(double[] values)
        {
            if (values == null)
                return "";
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i <= values.Length; i++)
            {
                if (i > 1)
                    sb.Append(',');
                sb.Append(values[i - 1].ToString("R", CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }
        #endregion

        #region testi e variabili
        /// <summary>
        /// Toglie gli apici (doppi o singoli) che racchiudono il testo: "\"abc\"" dà "abc".
        /// </summary>
        public static string withoutApex(string s)
        {
            if (s == null || s.Length < 2)
                return s;
            char c = s[0];
            if ((c == '"' || c == '\'') && s[s.Length - 1] == c)
                return s.Substring(1, s.Length - 2);
            return s;
        }

        /// <summary>
        /// Riduce a uno solo i caratteri c ripetuti di seguito: ("a   b  c", ' ') dà "a b c".
        /// </summary>
        public static string eraseMultipleChar(this string s, char c)
        {
            if (s == null)
                return s;
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
                if (s[i] != c || sb.Length == 0 || sb[sb.Length - 1] != c)
                    sb.Append(s[i]);
            return sb.ToString();
        }

        /// <summary>
        /// I pezzi di text che stanno al posto delle '@' del modello: con il modello
        /// "{Filter.@=@}" il testo "{Filter.Stato=aperto}" dà { "Stato", "aperto" }. Null se il
        /// testo non segue il modello.
        /// </summary>
        public static string[] getParamsFromTemplate(string template, string text)
        {
            if (template == null || text == null)
                return null;
            string[] parts = template.Split('@');
            StringBuilder pattern = new StringBuilder("^");
            for (int i = 1; i <= parts.Length; i++)
            {
                if (i > 1)
                    pattern.Append("(.*?)");
                pattern.Append(Regex.Escape(parts[i - 1]));
            }
            pattern.Append("$");
            Match m = Regex.Match(text, pattern.ToString(), RegexOptions.Singleline);
            if (!m.Success)
                return null;
            string[] ret = new string[m.Groups.Count - 1];
            for (int i = 1; i < m.Groups.Count; i++)
                ret[i - 1] = m.Groups[i].Value;
            return ret;
        }

        /// <summary>
        /// Separa il nome di una variabile vettore dal suo indice: "Portate[3]" dà "Portate" e
        /// index 3. Senza parentesi restituisce il nome com'è e index 0.
        /// </summary>
        public static string getIndexVarArray(string varname, out int index)
        {
            index = 0;
            if (varname == null)
                return varname;
            int a = varname.IndexOf('[');
            int b = varname.LastIndexOf(']');
            if (a < 0 || b < a)
                return varname;
            int.TryParse(varname.Substring(a + 1, b - a - 1).Trim(), out index);
            return varname.Substring(0, a);
        }

        /// <summary>
        /// Vero se il pezzo di un'espressione è il nome di una variabile (Classe.Proprieta, x ...)
        /// e non un numero, un operatore o un pezzo vuoto.
        /// </summary>
        public static bool isTokenVar(this string token)
        {
            if (token == null)
                return false;
            string t = token.Trim();
            if (t.Length == 0)
                return false;
            return Char.IsLetter(t[0]) || t[0] == '_' || t[0] == '@';
        }
        #endregion
    }
}
