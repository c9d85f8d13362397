using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// List helpers. The index-returning methods are 1-based and return 0 when the item is not
    /// found.
    /// </summary>
    public static class ExtList
    {
        public class DArray : List<double>
        {
            #region Overrides
            public override string ToString()
            {
                return "DArray";
            }
            #endregion

            #region Costruttori
            public DArray(System.Collections.Generic.IEnumerable<double> collection) : base(collection) 
            {
                
            }
            #endregion
        }

        /// <summary>
        /// Devia la riga di stampa dalla lista di numeri
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static string ToString(this List<double> list)
        {
            // Instance ToString takes precedence over extension methods, so list.ToString() never
            // reaches this. It runs only when called as ExtList.ToString(list).
            return "DArray";
        }

        /// <summary>
        /// Torna la posizione dell'elemento nella lista indicata
        /// </summary>
        /// <param name="entry">Elemento da cercare</param>
        /// <param name="list">Lista nella quale andare a cercare</param>
        public static int indexOf(int entry, int[] list)
        {
            for (int i = 1; i <= list.Length; i++)
                if (list[i - 1].Equals(entry))
                    return i;

            return 0;
        }

        /// <summary>
        /// Torna la posizione dell'elemento nella lista indicata
        /// </summary>
        /// <param name="entry">Elemento da cercare</param>
        /// <param name="list">Lista nella quale andare a cercare</param>
        /// <param name="prec">Tollerenza sui numeri</param>
        public static int indexOf(point3D entry, point3D[] list, double prec)
        {
            // Matching uses Equal2D within prec, so z is not compared when that method compares
            // only 2D.
            for (int i = 1; i <= list.Length; i++)
                if (list[i - 1].Equal2D(entry, prec))
                    return i;

            return 0;
        }

        /// <summary>
        /// Torna la concatenazione di due liste string[]
        /// </summary>
        /// <param name="list1"></param>
        /// <param name="list2"></param>
        public static string mergeList(string list1, string list2)
        {
            // Merges a space-separated list with a list of "-word" removals and "+word" additions.
            // For example "a b c" with "-b +d" gives "a c d".
            string row = "";
            string[] array1 = list1.Split(' ');
            string[] array2 = list2.Split(' ');
            if (list1.Length > 0)
            {
                for (int i = 1; i <= array1.Length; i++)
                {
                    // A word from list1 is removed only if list2 has exactly "-word". Duplicates
                    // in list1 are kept.
                    if (!array2.Contains("-" + array1[i - 1]))
                    {
                        if (!row.Equals(""))
                            row += " ";
                        row += array1[i - 1];
                    }
                }
            }
            if (list2.Length > 0)
            {
                for (int i = 1; i <= array2.Length; i++)
                {
                    // An empty token from consecutive spaces has no first character and throws
                    // here. Tokens starting with anything other than '+' are ignored in this pass.
                    if (array2[i - 1][0] == '+')
                    {
                        string sv = array2[i - 1].Substring(1, array2[i - 1].Length - 1);
                        // A "+word" is added only if list1 does not already hold it, even if it
                        // was removed by a "-word".
                        if (!array1.Contains(sv))
                        {
                            if (!row.Equals(""))
                                row += " ";
                            row += sv;
                        }

                    }
                }
            }
            return row;
        }
    }
}
