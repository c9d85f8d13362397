/*
 * Defines event categories (type 308) and events (type 126) that are attached to another object
 * through objLink. Event initialisation loads every category description into a static list that
 * all events share. The Tipo property editor offers only those values, and the getter falls back
 * to the first one. loadExternalData imports events from a semicolon-separated file: it resolves
 * each line's contact code to a type-100 row, passes the type to the component's category check
 * and adds one event per valid line, while problems become warnings instead of stopping the
 * import.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;


namespace selbeZa
{
	public class csiCategoriaEvento : csiObject
	{
		public csiCategoriaEvento(csiComponent component) : base(component)
		{

		}
		public csiCategoriaEvento(csiComponent component, int index) : base(component, index)
		{
		}

		public csiCategoriaEvento(csiComponent component, int index, bool bInit) : base(component, index)
		{
		}

		public override string objectName()
		{
			return "CategoriaEvento";
		}

		public override string objectListName()
		{
			return "CategorieEventi";
		}

		public override int csiType()
		{
			return 308;
		}

		public override string getPropKeyName()
		{
			return "Descrizione";
		}

		public override int getIcon(int mode)
		{
			return 1037;
		}

		public override void copyFrom(csiObject csiObj)
		{
			csiCategoriaEvento po = (csiCategoriaEvento)csiObj;
			this.Descrizione = po.Descrizione;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			// Duplicates are refused only on insert, while an empty description fails in every
			// mode.
			if (mode == csiObject.checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0)
				return csiCheck.getFalse("Descrizione già esistente");
			if (Descrizione.Equals(""))
				return csiCheck.getFalse("Descrizione non assegnata");

			return csiCheck.getTrue();
		}

		public override string ToString()
		{
			return Descrizione;
		}

		[Description("Descrizione")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}
	}

	public class csiEvento : csiObject
	{
		public csiEvento(csiComponent component): base(component)
		{

		}
		public csiEvento(csiComponent component, int index) : base(component, index)
		{
		}

		public csiEvento(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) this.init();
		}

		public override void setDefault()
		{
			base.setDefault();
			// Copies objLink, Data and Descrizione from the object the component returns for type
			// 126; Tipo is not copied.
			copyFrom(component.getObject(csiType()));
		}

		/// <summary>
		/// Because this list is static, each init overwrites it for every csiEvento, and the
		/// converter reads whichever list was loaded last.
		/// </summary>
		public static string[] _ListofTipoEvent;

		public class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Only the Tipo property gets the category list; any other property gets no
				// standard values.
				if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipoEvent);
				return null;
			}
		}
		public override void init()
		{
			base.init();
			DataTable dt = component.getDataTable(308);
			// The array is sized from the table before filling, with one slot per category row, in
			// row order.
			_ListofTipoEvent = new string[dt.Rows.Count];
			if (!object.Equals(dt, null))
			{
				for (int i = 1; i <= dt.Rows.Count; i++)
				{
					_ListofTipoEvent[(i - 1)] = (string)dt.Rows[(i - 1)]["Descrizione"];
				}
			}
		}

		public override void copyFrom(csiObject csiObj)
		{
			csiEvento e = (csiEvento)csiObj;
			this.objLink = e.objLink;
			this.Data = e.Data;
			this.Descrizione = e.Descrizione;
		}

		public override string objectName()
		{
			return "Evento";
		}

		public override string objectListName()
		{
			return "Eventi";
		}

		public override int csiType()
		{
			return 126;
		}

		public override int getIcon(int mode)
		{
			return 85;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

		public override bool canLoadExternalData(int mode)
		{
			return true;
		}

		public virtual string getCategoryFilter()
		{
			return "";
		}
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Adds one command that opens the category list (type 308) as a list view without a
			// selected object, keyed by its title. Dictionary.Add throws if the base map already
			// holds that title.
			Dictionary<string, csiActionCommand> res = base.getCommands();
			if (object.Equals(res, null)) res = new Dictionary<string, csiActionCommand>();
			csiActionCommand ac = new csiActionCommand(component, this);
			ac.cmd = 1;
			ac.ot_type = 308;
			ac.title = "Categorie di eventi";
			ac.bDataListView = true;
			ac.icon = 85;
			ac.bDataTreeView = false;
			ac.bNoObjAction = true;
			ac.bListAction = true;
			res.Add(ac.title, ac);
			return res;
		}

		[Description("Oggetto proprietario del riferimento")]
		[Position(0, 0, 0)]
		[Browsable(false)]
		public string objLink
		{
			get { return getVarS("objLink"); }
			set { setVar("objLink", value); }
		}

		[Description("Data")]
		[Category("A) Generale")]
		[Position(1, -1)]
		public DateTime Data
		{
			get { return getVarDateTime("Data"); }
			set { setVar("Data", value); }
		}

		[Description("Tipologia dell'evento")]
		[Category("A) Generale")]
		[Position(2, -1)]
		[TypeConverter(typeof(objStringConverter))]
		public string Tipo
		{
			get
			{
				// With no categories loaded, the getter returns a placeholder. Otherwise
				// getCheckString uses the first category as the fallback value.
				if (_ListofTipoEvent != null && _ListofTipoEvent.Length > 0)
					return getCheckString("Tipo", _ListofTipoEvent[0]);
				else
					return "(non assegnato)";
			}
			set { setVar("Tipo", value); }
		}

		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Descrizione")]
		[Category("A) Generale")]
		[Position(3, -1)]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}
		public override bool loadExternalData(string filename)
		{
			// Only files ending in .csv are read, and returning false means the file was not
			// handled.
			if (!filename.EndsWith(".csv"))
				return false;
			int nline = 0;
			component.executeProcess = 0;
			component.executeProcessLabel = "Caricamento dati";
			System.IO.StreamReader sr = new System.IO.StreamReader(filename);

			string row;
			while ((row = sr.ReadLine()) != null)
			{
				nline++;
				component.executeProcessLabel = "Caricamento dati " + nline.ToString();
				// nline counts every line, including blank lines and # comment lines, so warnings
				// quote the position in the file.
				if (row.Equals("") || row.StartsWith("#")) continue;
				string[]res = row.Split(new char[] { ';' });
				// The expected fields are contact code, date, event type and then description. A
				// line with fewer than four fields gives a warning and is skipped.
				if (res.Length >= 4)
				{
					string anagrafica = res[0];
					csiDataRow anagraficaRow = component.getCsiDataRow(100, "Anagrafica", "Codice", anagrafica);
					if (!object.Equals(anagraficaRow, null))
					{
						// The date is written year first, then month, then day, split on '/' or
						// '-'. A part that is not a number makes Convert.ToInt16 throw.
						string[]data = res[1].Split(new char[] { '/', '-' });
						if (data.Length == 3)
						{
							Int16 yy = Convert.ToInt16(data[0]);
							Int16 mm = Convert.ToInt16(data[1]);
							Int16 dd = Convert.ToInt16(data[2]);
							// An out-of-range part gives a warning and skips the line; the
							// accepted ranges are year 1900 to 3000, month 1 to 12 and day 1 to
							// 31.
							if ((yy < 1900 || yy > 3000) || (mm < 1 || mm > 12) || (dd < 1 || dd > 31))
							{
								component.addWarning("("+ nline.ToString() + ") Data non valida: " + row);
								continue;
							}
							else
							{

								string tipo = res[2];
								component.checkCategoriaEvento(tipo);
								string descrizione = "";
								// Fields from the fourth onward are joined with no separator, so
								// "C01;<date>;visita;primo;secondo" gives the description
								// "primosecondo".
								for (int i = 4; i <= res.Length; i++)
								{
									descrizione += res[i - 1];
								}
								csiEvento ev = new csiEvento(component);
								ev.createDataRow();
								ev.setDefault();
								// objLink takes the form "100;<ID>": the type of the contact table
								// followed by the row ID found for the code.
								ev.objLink = 100.ToString() + ";" + anagraficaRow.getI("ID").ToString();
								ev.Tipo = tipo;
								ev.Data = new DateTime(yy, mm, dd);
								ev.Descrizione = descrizione;
								component.addNewObject(ev);
							}
						}
						else
							component.addWarning("("+ nline.ToString() + ") Data non valida: " + row);

					}
					else
						component.addWarning("("+ nline.ToString()+ ") Contatto sconosciuto: " + row);
				}
				else
					component.addWarning("("+ nline.ToString()+ ") Numero di dati non valido: " + row);
				
			}
			sr.Close();
			return true;
		}


	}
}
