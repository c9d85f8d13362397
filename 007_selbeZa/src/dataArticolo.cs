/*
 * Turns one semicolon-separated line into named article fields, using a header line given to the
 * constructor, and writes them back as an Articolo XML element. Use the header constructor before
 * readCSV, since the parameterless one leaves fields null and the loop would fail.
 */
using System;
using selbeZa;

namespace selbeZa
{
    public class dataArticolo : IZenlelixConvert
	{
		public string[] fields;
		private string[] values;
		public string Nome, Categoria, Tariffa, Udm, desRidotta, desBreve, desEstesa;
		public double Prezzo1, Prezzo2, Prezzo3, Prezzo4, Prezzo5;

		#region inizializzazione e gestione interna
		public dataArticolo() { clear(); }
		public dataArticolo(string csv_fields) { fields = csv_fields.Split(';'); clear(); }
		/// <summary>
		/// Prices are not reset here, so a line without a price column keeps the previous line's
		/// price.
		/// </summary>
		public void clear()
		{
			Nome = "";
			Tariffa = "";
			Categoria = "(non assegnato)";
			desRidotta = "";
			desBreve = "";
			desEstesa = "";
			Udm = "";
		}
		#endregion

		#region lettura da file
		public void readCSV(string csv_string)
		{
			clear();
			// Values map to headers by position: header Nome;Udm;Prezzo1 with line Vite;kg;2.5
			// gives Nome Vite, Udm kg and Prezzo1 2.5, under a culture that uses '.' as its
			// decimal separator. Unknown headers are skipped and extra values are ignored, but
			// fewer values than headers throws IndexOutOfRangeException.
			values = csv_string.Split(';');
			for (int i = 1; i <= fields.Length; i++)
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
		#endregion

		#region scrittura su file
		public string writeXML()
		{
			// Nome and Categoria are always written as attributes; the other fields become child
			// elements only when non-empty, and a price of 0 is omitted.
			string rtn = "<Articolo Nome=\"" + Nome + "\" Categoria=\"" + Categoria + "\">\r\n";
			if (!Tariffa.Equals("")) rtn += "<Tariffa>" + Tariffa + "</Tariffa>\r\n";
			if (!Udm.Equals("")) rtn += "<Udm>" + Udm + "</Udm>\r\n";
			if (!desRidotta.Equals("")) rtn += "<DesRidotta>" + desRidotta + "</DesRidotta>\r\n";
			if (!desBreve.Equals("")) rtn += "<DesBreve>" + desBreve + "</DesBreve>\r\n";
			if (!desEstesa.Equals("")) rtn += "<DesEstesa>" + desEstesa + "</DesEstesa>\r\n";
			if (Prezzo1 != 0) rtn += "<Prezzo1>" + Prezzo1.ToString() + "</Prezzo1>\r\n";
			if (Prezzo2 != 0) rtn += "<Prezzo2>" + Prezzo2.ToString() + "</Prezzo2>\r\n";
			if (Prezzo3 != 0) rtn += "<Prezzo3>" + Prezzo3.ToString() + "</Prezzo3>\r\n";
			if (Prezzo4 != 0) rtn += "<Prezzo4>" + Prezzo4.ToString() + "</Prezzo4>\r\n";
			if (Prezzo5 != 0) rtn += "<Prezzo5>" + Prezzo5.ToString() + "</Prezzo5>\r\n";
			rtn += "</Articolo>";
			return rtn;
		}
		#endregion
	}
}
