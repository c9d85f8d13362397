/*
 * Turns a DataTable's cells into one semicolon-separated string and rebuilds rows from such a
 * string. The text carries no row breaks or column names, so the reader splits it back into rows
 * by the target table's column count.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;

namespace selbeZa
{
    public static class ExtDataSet
    {
        /// <summary>
        /// Ritorna il testo serializzato di una datatable
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static string serializeTable2String(DataTable t)
        {
            string separatore = ";";
            
            StringBuilder sb = new StringBuilder();
            for (int ir = 1; ir <= t.Rows.Count; ir++)
            {
                DataRow r = t.Rows[ir - 1];
                for (int ic = 1; ic <= t.Columns.Count; ic++)
                {
                    // Every cell must hold a string, because the cast throws for any other type,
                    // DBNull included.
                    sb.Append((string)r[ic - 1]);
                    // A separator follows every cell except the last cell of the last row, so a
                    // 2x2 table gives a;b;c;d.
                    if (ir < t.Rows.Count || ic<t.Columns.Count)
                        sb.Append(separatore);
                }               
            }
            return sb.ToString();
        }
        /// <summary>
        /// Importa da datatable da testo serializzato
        /// </summary>
        /// <param name="t"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool deserializeTableFromString(DataTable t, string s)
        {
            char separatore = ';';
            if (s == null || s.Equals(""))
                return false;
            string[] data = s.Split(separatore);
            int colonne = t.Columns.Count;
            // Integer division drops trailing fields that do not fill a whole row: 5 fields over 2
            // columns make 2 rows.
            int righe = data.Length / colonne;

            t.Clear();
            for (int ir = 1; ir <= righe; ir++)
            {
                DataRow r = t.NewRow();
                for (int ic = 1; ic <= colonne; ic++)
                    r[ic - 1] = data[(ir - 1) * colonne + ic - 1];

                t.Rows.Add(r);
            }

            return true;
        }
    }
}
