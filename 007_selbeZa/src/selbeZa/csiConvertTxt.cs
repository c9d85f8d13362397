using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace selbeZa
{
    /// <summary>
    /// importazione ed esportazione in testo delimitato: la prima riga ha i nomi delle colonne della
    /// tabella del tipo, le altre un oggetto ciascuna; il separatore è il tabulatore o il punto e virgola
    /// (quello della prima riga). I numeri sono scritti con il punto decimale.
    /// </summary>
    public class csiConvertTxt : csiConvert
    {
        public csiConvertTxt(csiComponent component) : base(component)
        {
        }

        public override bool Import(int ot_type, string filename)
        {
            string[] lines = File.ReadAllLines(filename, Encoding.UTF8);
            if (lines.Length < 1)
                return false;
            char sep = lines[0].Contains("\t") ? '\t' : ';';
            string[] columns = lines[0].Split(sep);
            int cnt = 0;
            for (int i = 2; i <= lines.Length; i++)
            {
                if (lines[i - 1].Trim().Equals(""))
                    continue;
                if (addObject(ot_type, columns, lines[i - 1].Split(sep)))
                    cnt++;
            }
            return cnt > 0;
        }

        public override bool Export(int ot_type, string filename)
        {
            DataTable dt = component.getDataTable(ot_type);
            if (dt == null)
                return false;
            List<string> lines = new List<string>();
            List<string> cols = new List<string>();
            foreach (DataColumn c in dt.Columns)
                cols.Add(c.ColumnName);
            lines.Add(string.Join("\t", cols.ToArray()));
            foreach (DataRow r in dt.Rows)
            {
                List<string> vals = new List<string>();
                foreach (DataColumn c in dt.Columns)
                    vals.Add(System.Convert.ToString(r[c], CultureInfo.InvariantCulture).Replace("\t", " ").Replace("\r", " ").Replace("\n", " "));
                lines.Add(string.Join("\t", vals.ToArray()));
            }
            File.WriteAllLines(filename, lines.ToArray(), Encoding.UTF8);
            return true;
        }
    }
}
