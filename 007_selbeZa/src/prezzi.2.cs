/*
 * Defines unit codes with matching display strings, and a record type that is filled from
 * semicolon-separated text and written out as an XML-like element. A header line given to the
 * constructor fixes the column order in fields. Each data line passed to readCSV is then matched
 * to that header by position and copied into the public field of the same name. writeXML emits
 * only the fields that hold a value.
 */
using System;

namespace selbeZa
{
    public static class Prezzi
    {
        public enum tUnMisura
        {
            oreuomo = 1, ora = 2, cad = 3, m = 4, ml = 5, mq = 6, mc = 7, kg = 8, ql = 9, tonn = 10, ql_km = 11,
        }

        /// <summary>
        /// The first eleven strings follow the enum order, so a member with value v maps to index
        /// v-1; for example, ql_km, with value 11, gives "ql/km". The last three strings have no
        /// enum member.
        /// </summary>
        public static string[] _UnMisura = new string[] {
            "oreuomo" , "ora", "cad", "m", "ml", "mq", "mc", "kg", "ql", "tonn", "ql/km",
            "m2", "m3", "ognuno"
        };
    }

    public class dataArticolo:ICsiConvert
    {
        public string[] fields;
        private string[] values;
        
        public string Nome;
        public string Categoria;
        public string Tariffa;
        public string Udm;
        public string desRidotta;
        public string desBreve;
        public string desEstesa;
        public double Prezzo1;
        public double Prezzo2;
        public double Prezzo3;
        public double Prezzo4;
        public double Prezzo5;

        public dataArticolo()
        {
            clear();
        }
        /// <summary>
        /// csv_fields is the header row. Its names must match the field names readCSV checks for
        /// exactly, because Equals is case-sensitive.
        /// </summary>
        public dataArticolo(string csv_fields)
        {
            fields = csv_fields.Split(';');
            clear();
        }
        /// <summary>
        /// Resets the text fields, with Categoria defaulting to "(non assegnato)". Prezzo1 to
        /// Prezzo5 are not touched, so a price column that is absent from the header keeps its
        /// earlier value across readCSV calls.
        /// </summary>
        public void clear()
        {
            Nome = "";
            Tariffa = "";
            Categoria = "(non assegnato)";
            desRidotta = "";
            desBreve   = "";
            desEstesa  = "";
            Udm = "";
        }
        public void readCSV(string csv_string)
        {
            this.clear();
            values = csv_string.Split(';');
            for (int i=1; i<=fields.Length; i++)
            {
                if (fields[i - 1].Equals("Nome")) Nome = values[i - 1];
                else if (fields[i - 1].Equals("Tariffa")) Tariffa = values[i - 1];
                else if (fields[i - 1].Equals("Categoria")) Categoria = values[i - 1];
                else if (fields[i - 1].Equals("desRidotta")) desRidotta = values[i - 1];
                else if (fields[i - 1].Equals("desBreve")) desBreve = values[i - 1];
                else if (fields[i - 1].Equals("desEstesa")) desEstesa = values[i - 1];
                else if (fields[i - 1].Equals("Udm")) Udm = values[i - 1];
                else if (fields[i - 1].Equals("Prezzo1")) Prezzo1 = Convert.ToDouble(values[i - 1]);
                else if (fields[i - 1].Equals("Prezzo2")) Prezzo2 = Convert.ToDouble(values[i - 1]);
                else if (fields[i - 1].Equals("Prezzo3")) Prezzo3 = Convert.ToDouble(values[i - 1]);
                else if (fields[i - 1].Equals("Prezzo4")) Prezzo4 = Convert.ToDouble(values[i - 1]);
                else if (fields[i - 1].Equals("Prezzo5")) Prezzo5 = Convert.ToDouble(values[i - 1]);
            }
        }
        /// <summary>
        /// Nome and Categoria always appear as attributes. Each other element is added only when
        /// its text is non-empty or its price is non-zero, and values are inserted verbatim. For
        /// example, Nome "A", the default Categoria and Udm "kg" give three lines joined by \r\n:
        /// the opening Articolo tag, &lt;Udm&gt;kg&lt;/Udm&gt;, and &lt;/Articolo&gt;.
        /// </summary>
        public string writeXML()
        {
            string ret = "<Articolo Nome=\"" + Nome + "\" Categoria=\"" + Categoria + "\">\r\n";
            if (!Tariffa.Equals("")) ret += "<Tariffa>" + Tariffa + "</Tariffa>\r\n";
            if (!Udm.Equals("")) ret += "<Udm>" + Udm + "</Udm>\r\n";
            if (!desRidotta.Equals("")) ret += "<DesRidotta>" + desRidotta + "</DesRidotta>\r\n";
            if (!desBreve.Equals("")) ret += "<DesBreve>" + desBreve + "</DesBreve>\r\n";
            if (!desEstesa.Equals("")) ret += "<DesEstesa>" + desEstesa + "</DesEstesa>\r\n";
            // Prices are written with ToString, so the decimal separator follows the current
            // culture.
            if (Prezzo1 != 0) ret += "<Prezzo1>" + Prezzo1.ToString() + "</Prezzo1>\r\n";  
            if (Prezzo2 != 0) ret += "<Prezzo2>" + Prezzo2.ToString() + "</Prezzo2>\r\n";  
            if (Prezzo3 != 0) ret += "<Prezzo3>" + Prezzo3.ToString() + "</Prezzo3>\r\n";  
            if (Prezzo4 != 0) ret += "<Prezzo4>" + Prezzo4.ToString() + "</Prezzo4>\r\n";  
            if (Prezzo5 != 0) ret += "<Prezzo5>" + Prezzo5.ToString() + "</Prezzo5>\r\n";
            ret += "</Articolo>";
            return ret;
        }
    }
}
