/*
 * Flattens a DataTable's cells into one semicolon-separated string and rebuilds rows from such a
 * string into a table that already has the same columns. Cells go out and come back row by row,
 * left to right, so the round trip holds only when no cell contains ';'.
 */
using System;
using System.Data;


namespace selbeZa
{
    public static class ExtDataSet
    {
        public static string serializeTable2String(DataTable t)
        {
            string ch = ";";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 1; i <= t.Rows.Count; i++)
            {
                DataRow r = t.Rows[i - 1];
                for (int j = 1; j <= t.Columns.Count; j++)
                {
                    sb.Append((string)r[j - 1]);
                    if ((i < t.Rows.Count) || (j < t.Columns.Count))
                        sb.Append(ch);
                }
            }
            return sb.ToString();
        }
        public static bool deserializeTableFromString(DataTable t, string s)
        {
            char ch = ';';
            if (Object.Equals(s, null) || s.Equals("")) return false;
            string[] strs = s.Split(ch);
            int cols = t.Columns.Count;
            // Integer division drops a trailing partial row: 5 pieces into 2 columns gives 2 rows,
            // and the fifth piece is ignored.
            int rows = strs.Length / cols;
            t.Clear();
            for (int i = 1; i <= rows; i++)
            {
                DataRow r = t.NewRow();
                for (int j = 1; j <= cols; j++)
                    r[j - 1] = strs[(i - 1) * cols + j - 1];
                t.Rows.Add(r);
            }
            return true;
        }
    }
}
