/*
 * Defines the annual-maxima rainfall record: one object per year for a station, holding rain
 * heights for durations from 15 minutes to 24 hours in the base class's named fields through
 * getVar/setVar. New records start from setDefault, which copies the Nome of the component's
 * current type 5012 station, and are handed to component.addNewObject. Records come either from
 * the static add factory or from loadExternalData, which turns each delimited text line into one
 * record for the current station. saveExternalData writes every type 5011 object back in the same
 * column order. A static station-name list, refilled by init, feeds the Stazione drop-down.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace selbeZa
{
	public class csiMassimiAnnualiPioggia : csiObject
	{
		/// <summary>
		/// Category names carry letter prefixes because the property grid sorts categories
		/// alphabetically, so the prefix fixes their order.
		/// </summary>
		private const string catGenerale = "A) Generale";
		private const string catDatiPioggia = "D) Dati pioggia";
		private const string catDatiPioggiaBreve = "E) Dati pioggia breve";
		private const string catDatiPioggiaLunga = "F) Dati pioggia lunga";

		/// <summary>
		/// Shared by every instance of this class and rebuilt on each init; the Stazione converter
		/// and getter both read it, so it stays null until some instance has run init.
		/// </summary>
		public static string[] _ListofStazioni = null;

		/// <summary>
		/// Supplies the drop-down for Stazione: values are supported and exclusive, so only names
		/// in _ListofStazioni can be chosen and free text is refused.
		/// </summary>
		private class objStringConverter : System.ComponentModel.StringConverter
		{
			// Overrides the GetStandardValuesSupported method of TypeConverter.
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}

			// Overrides the GetStandardValuesExclusive of method of TypeConverter.
			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}

			// Overrides the GetStandardValues method of TypeConverter.
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				// Only the Stazione property gets a list; any other property using this converter
				// receives null, meaning no standard values.
				if (context.PropertyDescriptor.Name.Equals("Stazione")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofStazioni);

				return null;
			}
		}

		/// <summary>
		/// Unlike the other two constructors this one never calls init, so the shared station list
		/// is left as it is.
		/// </summary>
		public csiMassimiAnnualiPioggia(csiComponent component) : base(component, 0) { }
		public csiMassimiAnnualiPioggia(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		/// <summary>
		/// bInit lets callers build an object without refilling the shared station list.
		/// </summary>
		public csiMassimiAnnualiPioggia(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}

		public override void setDefault()
		{
			//-------------------------------------------------------------------
			// Imposta i valori di default
			//-------------------------------------------------------------------
			base.setDefault();

			//-------------------------------------------------------------------
			// Per la stazione prende quella corrente
			//-------------------------------------------------------------------
			csiObject obj = component.getCurrentObject2(5012);
			// With no current station, Stazione keeps whatever base.setDefault left in it.
			if (!System.Object.Equals(obj, null))
			{
				setVar("Stazione", obj.getVarS("Nome"));
			}
		}

		/// <summary>
		/// Runs base.init first, then passes the current list to fillStringList to rebuild it from
		/// the Nome field of type 5012 objects; the result replaces the static list for all
		/// instances.
		/// </summary>
		public override void init()
		{
			//-------------------------------------------------------------------
			// Init della classe
			//-------------------------------------------------------------------
			base.init();

			//-------------------------------------------------------------------
			// Riempie la lista delle stazioni
			//-------------------------------------------------------------------
			_ListofStazioni = component.fillStringList(_ListofStazioni, 5012, "Nome", false);
		}

		public override string objectName()
		{
			return "MassimiAnnualiPioggia";
		}

		public override int csiType()
		{
			return 5011;
		}

		public override int getIcon(int mode)
		{
			return 85;
		}

		public override int csiParent()
		{
			return 5012;
		}
		/// <summary>
		/// Paired with csiParent: the child's Stazione field matches the parent's Nome field. A
		/// fresh two-element array is built on every call.
		/// </summary>
		public override string[] csiParentRelation()
		{
			string[] relation = new string[2];
			relation[0] = "Stazione";
			relation[1] = "Nome";
			return relation;
		}

		/// <summary>
		/// Validation passes for every mode.
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

		public override bool canLoadExternalData(int mode)
		{
			return true;
		}
		public override string getFilterImportData(int mode)
		{
			// Dialog filter in description|patterns form; the description lists the expected
			// column order.
			return "Massimi annuali ([Anno;h1;h3;h6;h12;h24;h15m;h30m;h45m;h60m)|*.csv;*.dat;*.txt";
		}
		/// <summary>
		/// setDefault runs before the explicit assignments, so the given station and values replace
		/// the defaults, including the current-station name setDefault copied in. The object is
		/// registered with addNewObject only after every field is set.
		/// </summary>
		public static csiMassimiAnnualiPioggia add(csiComponent component, string Stazione, int anno, double h1, double h3, double h6, double h12, double h24, double h15m, double h30m, double h45m, double h60m)
		{
			//---------------------------------------------------------------
			// Alloca nuovo oggetto
			//---------------------------------------------------------------
			csiMassimiAnnualiPioggia obj = (csiMassimiAnnualiPioggia)component.getObject(5011, 0);
			obj.createDataRow();
			obj.setDefault();
			obj.setVar("Stazione", Stazione);
			obj.Anno = anno;
			obj.h1 = h1;
			obj.h3 = h3;
			obj.h6 = h6;
			obj.h12 = h12;
			obj.h24 = h24;
			obj.h15m = h15m;
			obj.h30m = h30m;
			obj.h45m = h45m;
			obj.h60m = h60m;
			component.addNewObject(obj);

			return obj;
		}
		/// <summary>
		/// Returns false without reading if the file is missing or no station is current; otherwise
		/// every accepted line becomes a record of that station and the method returns true.
		/// </summary>
		public override bool loadExternalData(string filename)
		{
			//---------------------------------------------------------------
			// Se il file non esiste ritorna
			//---------------------------------------------------------------
			if (!File.Exists(filename)) return false;

			//---------------------------------------------------------------
			// Cerca la stazione corrente
			//---------------------------------------------------------------
			csiStazionePioggia staz = (csiStazionePioggia)component.getCurrentObject2(5012);
			if (staz == null) return false;

			//---------------------------------------------------------------
			// Legge il file
			//---------------------------------------------------------------
			long lentot = new FileInfo(filename).Length;
			long lenparziale = 0;
			StreamReader sr = new StreamReader(filename);
			// Switched on before any Convert call so parsing runs under the component's forced
			// culture, and switched off after the reader is closed.
			component.forceCulture(true);
			// The first line is read and dropped as a header; the second read yields the first
			// data line, or null for a file of at most one line, in which case the loop never
			// runs.
			string strLine = sr.ReadLine();
			strLine = sr.ReadLine();
			if (strLine != null) lenparziale += strLine.Length + 2;
			int numlinee = 0;
			while (strLine != null)
			{
				// Line length plus 2 approximates its bytes with a two-character line end; it only
				// drives the progress estimate.
				lenparziale += strLine.Length + 2;

				// Comma and semicolon both separate fields, so a value written with a decimal
				// comma, such as 12,5, is split into two fields.
				string[] items = strLine.Split(new char[] { ',', ';' });
				// Lines with fewer than six fields, the year plus the five hour durations, are
				// skipped without error and do not advance numlinee.
				if (items.Length >= 6)
				{
					//Alloca nuovo oggetto e lo riempie leggendo dal file
					csiMassimiAnnualiPioggia obj = (csiMassimiAnnualiPioggia)component.getObject(5011, 0);
					obj.createDataRow();
					obj.setDefault();
					obj.setVar("Stazione", staz.Nome);
					// Convert.ToInt16 throws on non-numeric text and on years outside -32768 to
					// 32767.
					obj.Anno = Convert.ToInt16(items[0]);
					obj.h1 = Convert.ToDouble(items[1]);
					obj.h3 = Convert.ToDouble(items[2]);
					obj.h6 = Convert.ToDouble(items[3]);
					obj.h12 = Convert.ToDouble(items[4]);
					obj.h24 = Convert.ToDouble(items[5]);
					// The four sub-hourly columns are optional and filled left to right: a line
					// with 8 fields sets h15m and h30m and leaves h45m and h60m at their defaults.
					if (items.Length > 6)
					{
						obj.h15m = Convert.ToDouble(items[6]);
					}
					if (items.Length > 7)
					{
						obj.h30m = Convert.ToDouble(items[7]);
					}
					if (items.Length > 8)
					{
						obj.h45m = Convert.ToDouble(items[8]);
					}
					if (items.Length > 9)
					{
						obj.h60m = Convert.ToDouble(items[9]);
					}
					component.addNewObject(obj);

					//Calcola la percentuale del caricamento del file
					int percento = (int)(((double)lenparziale / (double)lentot) * 100);
					if (percento > 100) percento = 100;
					component.executeProcess = percento;
					// The label shows the 1-based count of records loaded so far.
					component.executeProcessLabel = (numlinee + 1).ToString();

					numlinee += 1;
				}

				strLine = sr.ReadLine();
			}
			sr.Close();
			component.forceCulture(false);
			return true;
		}
		public override bool canSaveExternalData(int mode)
		{
			return true;
		}
		public override string getFilterExportData(int mode)
		{
			return "Massimi annuali ([Anno;h1;h3;h6;h12;h24;15m;30m;45m;60m)|*.csv;*.dat;*.txt";
		}
		/// <summary>
		/// Returns true in every case; the filter argument is not read.
		/// </summary>
		public override bool saveExternalData(string filename, string filter)
		{
			StreamWriter sw = new StreamWriter(filename);
			// This header is the line loadExternalData drops, so a saved file reads back starting
			// from its first record.
			sw.WriteLine("Massimi annuali: Anno;h1;h3;h6;h12;h24;h15m;h30m;h45m;h60m");

			//Ottiene la lista degli oggetti
			csiObject[] oList = component.getObjects(5011);
			if (!System.Object.Equals(oList, null))
			{
				//Scorre la lista
				for (int i = 1; i <= oList.Length; i++)
				{
					csiMassimiAnnualiPioggia obj = (csiMassimiAnnualiPioggia)oList[i - 1];

					// Heights use the "0.##" pattern, so 12.345 becomes 12.35 and 3.0 becomes 3.
					// Each row ends with ";", which on reload yields an eleventh empty field that
					// loadExternalData never reads.
					sw.WriteLine(obj.Anno.ToString() + ";" +
							obj.h1.ToString("0.##") + ";" +
							obj.h3.ToString("0.##") + ";" +
							obj.h6.ToString("0.##") + ";" +
							obj.h12.ToString("0.##") + ";" +
							obj.h24.ToString("0.##") + ";" +
							obj.h15m.ToString("0.##") + ";" +
							obj.h30m.ToString("0.##") + ";" +
							obj.h45m.ToString("0.##") + ";" +
							obj.h60m.ToString("0.##") + ";");
				}
			}

			sw.Close();

			return true;
		}

		//---------------------------------------------------------------------------------
		// Property di comodo
		//---------------------------------------------------------------------------------
		[System.ComponentModel.Description("Stazione")]
		[System.ComponentModel.Category(catGenerale)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		[RefKey(2, "Stazione.Nome")]
		public string Stazione
		{
			get
			{
				// With no list yet the getter returns an empty string; otherwise the first station
				// name is passed to getCheckString together with the field name.
				if (_ListofStazioni != null)
					return getCheckString("Stazione", _ListofStazioni[0]);
				else
					return "";
			}
		}

		/// <summary>
		/// Stored as int, while loadExternalData parses the year with Convert.ToInt16.
		/// </summary>
		[System.ComponentModel.Description("Anno di osservazione")]
		[System.ComponentModel.Category(catGenerale)]
		public int Anno
		{
			get { return getVarI("Anno"); }
			set { setVar("Anno", value); }
		}

		/// <summary>
		/// The five hour-duration heights are the mandatory import columns 1 to 5, in the same
		/// order as export.
		/// </summary>
		[System.ComponentModel.Description("Altezza di pioggia ad un'ora")]
		[System.ComponentModel.Category(catDatiPioggia)]
		public double h1
		{
			get { return getVarD("h1"); }
			set { setVar("h1", value); }
		}

		[System.ComponentModel.Description("Altezza di pioggia a tre ore")]
		[System.ComponentModel.Category(catDatiPioggia)]
		public double h3
		{
			get { return getVarD("h3"); }
			set { setVar("h3", value); }
		}

		[System.ComponentModel.Description("Altezza di pioggia a sei ore")]
		[System.ComponentModel.Category(catDatiPioggia)]
		public double h6
		{
			get { return getVarD("h6"); }
			set { setVar("h6", value); }
		}

		[System.ComponentModel.Description("Altezza di pioggia a 12 ore")]
		[System.ComponentModel.Category(catDatiPioggia)]
		public double h12
		{
			get { return getVarD("h12"); }
			set { setVar("h12", value); }
		}

		[System.ComponentModel.Description("Altezza di pioggia a 24 ore")]
		[System.ComponentModel.Category(catDatiPioggia)]
		public double h24
		{
			get { return getVarD("h24"); }
			set { setVar("h24", value); }
		}

		/// <summary>
		/// The sub-hourly heights are import columns 6 to 9, each optional.
		/// </summary>
		[System.ComponentModel.Description("Altezza di pioggia a 15 minuti")]
		[System.ComponentModel.Category(catDatiPioggiaBreve)]
		public double h15m
		{
			get { return getVarD("h15m"); }
			set { setVar("h15m", value); }
		}

		[System.ComponentModel.Description("Altezza di pioggia a 30 minuti")]
		[System.ComponentModel.Category(catDatiPioggiaBreve)]
		public double h30m
		{
			get { return getVarD("h30m"); }
			set { setVar("h30m", value); }
		}

		[System.ComponentModel.Description("Altezza di pioggia a 45 minuti")]
		[System.ComponentModel.Category(catDatiPioggiaBreve)]
		public double h45m
		{
			get { return getVarD("h45m"); }
			set { setVar("h45m", value); }
		}

		[System.ComponentModel.Description("Altezza di pioggia a 60 minuti")]
		[System.ComponentModel.Category(catDatiPioggiaBreve)]
		public double h60m
		{
			get { return getVarD("h60m"); }
			set { setVar("h60m", value); }
		}
	}
}
