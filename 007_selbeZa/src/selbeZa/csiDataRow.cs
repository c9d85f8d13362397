using System;
using System.Data;
using System.Globalization;

namespace selbeZa
{
    /// <summary>
    /// Riga dei dati di un oggetto del modello letta senza creare l'oggetto: valori per nome di
    /// colonna, restituita da csiComponent.getCsiDataRow(s).
    /// </summary>
    public class csiDataRow
    {
        /// <summary>
        /// riga della tabella del modello
        /// </summary>
        public DataRow row;

        /// <summary>
        /// tipo di oggetto della tabella
        /// </summary>
        public int ot_type;

        /// <summary>
        /// indice (da 1) della riga nella tabella
        /// </summary>
        public int index;

        /// <exclude />
        public csiDataRow(DataRow row, int ot_type, int index)
        {
            this.row = row;
            this.ot_type = ot_type;
            this.index = index;
        }

        /// <summary>
        /// valore come testo ("" se la colonna manca o e' vuota); i numeri nella cultura invariante
        /// </summary>
        public string get(string field)
        {
            if (!row.Table.Columns.Contains(field) || row.IsNull(field))
                return "";
            return Convert.ToString(row[field], CultureInfo.InvariantCulture);
        }

        /// <exclude />
        public string getS(string field)
        {
            return get(field);
        }

        /// <summary>
        /// valore numerico (0 se manca o non e' un numero)
        /// </summary>
        public double getD(string field)
        {
            double d;
            if (double.TryParse(get(field), NumberStyles.Any, CultureInfo.InvariantCulture, out d))
                return d;
            return 0;
        }

        /// <exclude />
        public int getI(string field)
        {
            return (int)Math.Round(getD(field));
        }

        /// <summary>
        /// valore booleano ("True"/"1" sono veri)
        /// </summary>
        public bool getB(string field)
        {
            string s = get(field);
            return s.Equals("1") || s.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// scrive il valore nella colonna, se c'e'
        /// </summary>
        public void set(string field, object value)
        {
            if (row.Table.Columns.Contains(field))
                row[field] = value == null ? (object)DBNull.Value : Convert.ChangeType(value, row.Table.Columns[field].DataType, CultureInfo.InvariantCulture);
        }
    }
}
