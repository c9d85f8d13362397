/*
 * Defines data objects derived from csiObject: four description-keyed category lookups, a
 * municipality record and a colour-theme rule, all registered with and queried through a shared
 * csiComponent. Each class supplies its identity (names, type code, icon) and its copyFrom and
 * getCheck rules. Its static factories create a new object in the same order: createDataRow, then
 * setDefault, then field assignment, then component.addNewObject. Property values are read and
 * written through the base getVar/setVar helpers, keyed by the property name. csiComune adds a
 * semicolon-separated text import and export, while csiElementoTema feeds property-grid dropdowns
 * from static lists shared by all instances and forwards its Attiva/Disattiva commands to a static
 * CAD view.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace selbeZa
{
	#region File: csiCategoria.cs

	/// <summary>
	/// Category record identified by its Descrizione text; its Anagrafiche property counts
	/// ANAGRAFICA objects whose Categoria holds that same text.
	/// </summary>
	public class csiCategoriaAnagrafica : csiObject
	{
		public csiCategoriaAnagrafica(csiComponent component) : base(component, 0) { }
		public csiCategoriaAnagrafica(csiComponent component, int index) : base(component, index) { }

		#region Method
		public override string objectName() { return "CategoriaAnagrafica"; }
		public override string objectListName() { return "Categorie Anagrafica"; }
		public override int csiType() { return (int)ot.CATEGORIA_ANAGRAFICA; }
		public override string getPropKeyName() { return "Descrizione"; }
		public override int getIcon(int mode)
		{
			return (int)ts.reOTYP_ICON_CATEGORIEANAGRAFICA;
		}

		/// <summary>
		/// The hard cast throws InvalidCastException when the source is another csiObject subclass;
		/// only Descrizione is copied.
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			csiCategoriaAnagrafica csiSrc = (csiCategoriaAnagrafica)csiObj;
			this.Descrizione = csiSrc.Descrizione;
		}

		/// <summary>
		/// The duplicate lookup runs only in insert mode, so editing an existing record keeps its
		/// own name without tripping it. For example, inserting "Fornitori" when one already exists
		/// fails with "Descrizione già esistente" before the empty-text test is reached.
		/// </summary>
		public override csiCheck getCheck(checkMode mode)
		{
			if(mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0) return csiCheck.getFalse("Descrizione già esistente");
			if(Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
			return csiCheck.getTrue();
		}
		public override string ToString()
		{
			return Descrizione;
		}
		#endregion

		#region Static method
		/// <summary>
		/// Always builds a new object; unlike check below, it makes no lookup by Descrizione first.
		/// </summary>
		public static csiCategoriaAnagrafica add(csiComponent component, string Descrizione)
		{
			csiCategoriaAnagrafica cat = new csiCategoriaAnagrafica(component);
			cat.createDataRow();
			cat.setDefault();
			cat.Descrizione = Descrizione;
			component.addNewObject(cat);

			return cat;
		}

		/// <summary>
		/// Get-or-create without a return value: a new category is registered only when
		/// component.getObject finds none with this Descrizione.
		/// </summary>
		public static void check(csiComponent component, string Descrizione)
		{
			csiCategoriaAnagrafica cat = (csiCategoriaAnagrafica)component.getObject((int)ot.CATEGORIA_ANAGRAFICA, "Descrizione", Descrizione);
			if(object.Equals(cat, null))
			{
				cat = new csiCategoriaAnagrafica(component);
				cat.createDataRow();
				cat.setDefault();
				cat.Descrizione = Descrizione;
				component.addNewObject(cat);
			}
		}
		#endregion

		#region Properties
		[Description("Descrizione")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}

		/// <summary>
		/// Computed on each read: the count from component.getDataCount is passed to setVarI, and
		/// whatever setVarI returns is the value of the property.
		/// </summary>
		public int Anagrafiche
		{
			get { return setVarI("Anagrafiche", component.getDataCount((int)ot.ANAGRAFICA, "Categoria", Descrizione)); }
		}
		#endregion
	}
	#endregion

	#region File: csiCategoriaElencoPrezzi.cs

	/// <summary>
	/// Price-list category with the same Descrizione-keyed validation and copy rules as the
	/// registry category.
	/// </summary>
	public class csiCategoriaElencoPrezzi : csiObject
	{
		public csiCategoriaElencoPrezzi(csiComponent component) : base(component, 0) {}
		public csiCategoriaElencoPrezzi(csiComponent component, int index) : base(component, index) {}
		public csiCategoriaElencoPrezzi(csiComponent component, int index, bool bInit) : base(component, index) { }

		#region Method
		public override string objectName() { return "CategoriaElencoPrezzi"; }
		public override string objectListName() { return "Categoria Elenco Prezzi"; }
		public override int csiType() { return (int)ot.CATEGORIA_ELENCOPREZZI; }
		public override string getPropKeyName() { return "Descrizione"; }
		public override int getIcon(int mode)
		{
			return (int)ts.reOTYP_ICON_CATEGORIEANAGRAFICA;
		}

		public override void copyFrom(csiObject csiObj)
		{
			csiCategoriaElencoPrezzi csiSrc = (csiCategoriaElencoPrezzi)csiObj;
			this.Descrizione = csiSrc.Descrizione;
		}

		public override csiCheck getCheck(checkMode mode)
		{
			if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0) return csiCheck.getFalse("Descrizione già esistente");
			if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
			return csiCheck.getTrue();
		}

		public override string ToString()
		{
			return Descrizione;
		}
		#endregion

		#region Static method
		/// <summary>
		/// Unlike the other add methods, this one returns the existing category when one with the
		/// same Descrizione is found, and creates one only otherwise.
		/// </summary>
		public static csiCategoriaElencoPrezzi add(csiComponent component, string Descrizione)
		{
			csiCategoriaElencoPrezzi cat = (csiCategoriaElencoPrezzi)component.getObject((int)ot.CATEGORIA_ELENCOPREZZI, "Descrizione", Descrizione);
			if (Object.Equals(cat, null))
			{
				cat = new csiCategoriaElencoPrezzi(component);
				cat.createDataRow();
				cat.setDefault();
				cat.Descrizione = Descrizione;
				component.addNewObject(cat);
			}

			return cat;
		}

		/// <summary>
		/// Same lookup-then-create as add, but the resulting object is discarded.
		/// </summary>
		public static void check(csiComponent component, string Descrizione)
		{
			csiCategoriaElencoPrezzi cat = (csiCategoriaElencoPrezzi)component.getObject((int)ot.CATEGORIA_ELENCOPREZZI, "Descrizione", Descrizione);
			if (Object.Equals(cat, null))
			{
				cat = new csiCategoriaElencoPrezzi(component);
				cat.createDataRow();
				cat.setDefault();
				cat.Descrizione = Descrizione;
				component.addNewObject(cat);
			}
		}
		#endregion

		#region Properties
		[Description("Descrizione")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}
		#endregion
	}
	#endregion

	#region File: csiCategoriaTipologia.cs

	/// <summary>
	/// Type category; its add always creates a new object and makes no lookup by Descrizione first.
	/// </summary>
	public class csiCategoriaTipo : csiObject
	{
		public csiCategoriaTipo(csiComponent component) : base(component, 0) { }
		public csiCategoriaTipo(csiComponent component, int index) : base(component, index) { }

		#region Method
		public override string objectName() { return "CategoriaTipo"; }
		public override string objectListName() { return "Categorie Tipo"; }
		public override int csiType() { return (int)ot.CAT_TIPO; }
		public override string getPropKeyName() { return "Descrizione"; }
		public override int getIcon(int mode)
		{
			return (int)ts.reOTYP_ICON_CATEGORIEANAGRAFICA;
		}

		public override void copyFrom(csiObject csiObj)
		{
			csiCategoriaTipo csiSrc = (csiCategoriaTipo)csiObj;
			this.Descrizione = csiSrc.Descrizione;
		}

		public override csiCheck getCheck(checkMode mode)
		{
			if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0) return csiCheck.getFalse("Descrizione già esistente");
			if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
			return csiCheck.getTrue();
		}
		public override string ToString()
		{
			return Descrizione;
		}
		
		#endregion

		#region Static method
		public static csiCategoriaTipo add(csiComponent component, string Descrizione)
		{
			csiCategoriaTipo cat = new csiCategoriaTipo(component);
			cat.createDataRow();
			cat.setDefault();
			cat.Descrizione = Descrizione;
			component.addNewObject(cat);

			return cat;
		}
		#endregion

		#region Properties
		[Description("Descrizione")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}
		#endregion
	}
	#endregion

	#region File: csiCategoriaTipologia.cs

	/// <summary>
	/// Typology category whose Elemento must be one of the keys of csiTipologia.elementi, offered
	/// through the nested converter.
	/// </summary>
	public class csiCategoriaTipologia : csiObject
	{
		public csiCategoriaTipologia(csiComponent component) : base(component, 0) { }
		public csiCategoriaTipologia(csiComponent component, int index) : base(component, index) { }

		/// <summary>
		/// Marks the list as both supported and exclusive, so the property grid offers a closed
		/// dropdown for Elemento instead of free text.
		/// </summary>
		class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// The standard values are read from csiTipologia.elementi each time the dropdown
				// opens; any property other than Elemento gets null.
				if (context.PropertyDescriptor.Name.Equals("Elemento"))	return new TypeConverter.StandardValuesCollection(csiTipologia.elementi.Keys);
				return null;
			}
		}
		/// <summary>
		/// Order matters: the values are first copied from the object the component returns for
		/// this type, then Elemento is overwritten with the first key. With keys "Muro","Solaio"
		/// the new object gets "Muro" whatever Elemento the copied object held.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			copyFrom(component.getObject(csiType()));
			// When the key collection is null or empty, Elemento keeps the copied value.
			if (csiTipologia.elementi != null && csiTipologia.elementi.Keys.Count > 0)
			{
				// The loop exists only to take the first key in enumeration order and then stop.
				foreach (string k in csiTipologia.elementi.Keys)
				{
					Elemento = k;
					break;
				}
			}
		}

		#region Method
		public override string objectName() { return "CategoriaTipologia"; }
		public override string objectListName() { return "Categorie Tipologia"; }
		public override int csiType() { return (int)ot.CATEGORIA; }
		public override string getPropKeyName() { return "Descrizione"; }
		public override int getIcon(int mode)
		{
			return (int)ts.reOTYP_ICON_CATEGORIEANAGRAFICA;
		}

		/// <summary>
		/// Rischi is not part of the copy; only Descrizione and Elemento are carried over.
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			csiCategoriaTipologia csiSrc = (csiCategoriaTipologia)csiObj;
			this.Descrizione = csiSrc.Descrizione;
			this.Elemento = csiSrc.Elemento;
		}

		public override csiCheck getCheck(checkMode mode)
		{
			if (mode == checkMode.insert && component.getDataCount(csiType(), "Descrizione", Descrizione) > 0) return csiCheck.getFalse("Descrizione già esistente");
			if (Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
			return csiCheck.getTrue();
		}
		public override string ToString()
		{
			return Descrizione;
		}
		#endregion

		#region Static method
		public static csiCategoriaTipologia add(csiComponent component, string Descrizione, string Elemento)
		{
			csiCategoriaTipologia cat = new csiCategoriaTipologia(component);
			cat.createDataRow();
			cat.setDefault();
			cat.Descrizione = Descrizione;
			// Assigned after setDefault, so the caller's value replaces the first-key default.
			cat.Elemento = Elemento;
			component.addNewObject(cat);

			return cat;
		}
		#endregion

		#region Properties
		[Description("Descrizione")]
		[Category("A) Generale")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}

		[DisplayName("Applicabile a")]
		[Description("Definisce il tipo di elemento a cui è applicabile la tipologia")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Elemento
		{
			// Read through getCheckString with "(non assegnato)" passed as the fallback text.
			get { return getCheckString("Elemento", "(non assegnato)"); }
			set { setVar("Elemento", value); }
		}

		[Description("Rischi")]
		public string Rischi
		{
			get { return getVarS("Rischi"); }
			set { setVar("Rischi", value); }
		}
		#endregion
	}
	#endregion

	#region File: csiComune.cs
	/// <summary>
	/// Municipality record: accepts every value in getCheck, imports from semicolon text files and
	/// exports the eight text fields.
	/// </summary>
	public class csiComune : csiObject
	{
		public csiComune(csiComponent component) : base(component, 0){}
		public csiComune(csiComponent component, int index) : base(component, index) {}


		#region Method
		public override string objectName(){ return "Comune"; }
		public override string objectListName() { return "Comuni"; }
		public override int csiType() { return (int)ot.COMUNE; }
		public override csiCheck getCheck(checkMode mode) { return csiCheck.getTrue(); }
		public override int getIcon(int mode)
		{
			return (int)ts.reOTYP_ICON_COMUNE;
		}

		public override bool canLoadExternalData(int mode) { return true; }
		public override string getFilterImportData(int mode)
		{
			return "File comuni|*.csv;*.dat;*.txt";
		}
		/// <summary>
		/// Returns false only when the file does not exist. Otherwise each accepted line becomes a
		/// new COMUNE object, and component.executeProcess and executeProcessLabel are updated per
		/// record to report progress.
		/// </summary>
		public override bool loadExternalData(string filename)
		{
			if (!File.Exists(filename))
				return false;

			FileInfo csiFileInfo = new FileInfo(filename);
			// The file size in bytes is the denominator for the progress percentage; countTotal
			// estimates the bytes consumed so far.
			long count=csiFileInfo.Length;
			long countTotal = 0;

			StreamReader sr = new StreamReader(filename);
			string line = sr.ReadLine();
			if (!Object.Equals(line, null)) countTotal += line.Length + 2;

			int it = 0;
			while (!Object.Equals(line, null))
			{
				// Each line adds its length plus 2 for the line break, so a 98-character line
				// advances countTotal by 100.
				countTotal += line.Length + 2;
				line = line.Trim();
				// Only trimmed lines that are empty or exactly "#" or "//" are skipped here; other
				// lines are filtered by their field count below.
				if (line.Equals("") || line.Equals("#") || line.Equals("//")) { line = sr.ReadLine(); continue; }
				
				string[] strSplit = line.Split(';');
				// Only records with exactly 18 fields are imported, and only field index 14 (the
				// fifteenth) is kept, as Nome. An eight-field line such as the export header below
				// is therefore ignored.
				if (strSplit.Length ==18)
				{
					csiComune c = (csiComune)component.getObject((int)ot.COMUNE, 0);
					c.createDataRow();
					c.setDefault();
					c.Nome = strSplit[14];

					component.addNewObject(c);
					// Truncating integer percentage: 5000 bytes read of 20000 gives 25. An empty
					// file never enters the loop, so the zero size is never used as a divisor.
					component.executeProcess = (int)(((double)countTotal) / (double)count * 100.0);
					// The label shows the 1-based number of records imported so far.
					component.executeProcessLabel = (it + 1).ToString();
					it++;
				}
				line = sr.ReadLine();
			}
			sr.Close();

			return true;
		}

		public override bool canSaveExternalData(int mode) { return true; }
		public override string getFilterExportData(int mode)
		{
			return "File comuni|*.dat";
		}
		/// <summary>
		/// Writes a header line, then one line per municipality with the eight text fields in
		/// header order; Altitudine is not written. The 1-based loop with i-1 indexing visits every
		/// element.
		/// </summary>
		public override bool saveExternalData(string filename,string filter)
		{
			StreamWriter sw = new StreamWriter(filename);
			sw.WriteLine("#Nome;Prov;Reg;CAP;Prefisso;CodCat;CodNaz;Ute");
			
			csiObject[] obj = component.getObjects((int)ot.COMUNE);
			if (!Object.Equals(obj, null))
			{
				for (int i = 1; i <= obj.Length; i++)
				{
					csiComune c = (csiComune)obj[i-1];
					sw.WriteLine(c.Nome + ";" + c.Provincia + ";" + c.Regione + ";" + c.CAP + ";" + c.Prefisso + ";" + c.CodCat + ";" + c.CodNaz + ";" + c.Ute);
				}
			}
			sw.Close();

			return true;
		}

		/// <summary>
		/// Exposes one command, "Esporta dati"; its cmd is 1 because the dictionary is empty when
		/// it is computed, and its title is the key that ExecuteAction matches.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
			csiActionCommand csiCmd = new csiActionCommand(component, this);
			csiCmd.cmd = cmds.Count + 1;
			csiCmd.bSend2obj = true;
			csiCmd.ot_type = csiType();
			csiCmd.objID = ID;
			csiCmd.title = "Esporta dati";
			csiCmd.bDataListView = true;
			cmds.Add(csiCmd.title, csiCmd);

			return cmds;
		}
		#endregion

		#region Static method
		/// <summary>
		/// Maps a one-letter code to an Italian region name by a chain of exact comparisons, for
		/// example "Q" gives "Campania"; any other code, including null, gives the empty string.
		/// </summary>
		public static string getRegione(string code)
		{
			if (code == "A") return "Piemonte";
			if (code == "B") return "Valle d'Aosta";
			if (code == "C") return "Lombardia";
			if (code == "D") return "Veneto";
			if (code == "E") return "Trentino alto Adige";
			if (code == "F") return "Friuli Venezia Giulia";
			if (code == "G") return "Liguria";
			if (code == "H") return "Emilia Romagna";
			if (code == "K") return "Marche";
			if (code == "I") return "Toscana";
			if (code == "L") return "Umbria";
			if (code == "M") return "Lazio";
			if (code == "N") return "Abruzzo";
			if (code == "P") return "Molise";
			if (code == "Q") return "Campania";
			if (code == "S") return "Basilicata";
			if (code == "T") return "Calabria";
			if (code == "R") return "Puglia";
			if (code == "V") return "Sardegna";
			if (code == "U") return "Sicilia";
			return "";
		}
		#endregion

		#region Properties
		[Description("Nome")]
		public string Nome
		{
			get { return getVarS("Nome"); }
			set { setVar("Nome", value); }
		}
	
		[Description("Provincia")]
		public string Provincia
		{
			get { return getVarS("Provincia"); }
			set { setVar("Provincia", value); }
		}

		[Description("Regione")]
		public string Regione
		{
			get { return getVarS("Regione"); }
			set { setVar("Regione", value); }
		}

		[Description("CAP")]
		public string CAP
		{
			get { return getVarS("CAP"); }
			set { setVar("CAP", value); }
		}

		[Description("Prefisso")]
		public string Prefisso
		{
			get { return getVarS("Prefisso"); }
			set { setVar("Prefisso", value); }
		}

		[Description("CodCat")]
		public string CodCat
		{
			get { return getVarS("CodCat"); }
			set { setVar("CodCat", value); }
		}

		[Description("CodNaz")]
		public string CodNaz
		{
			get { return getVarS("CodNaz"); }
			set { setVar("CodNaz", value); }
		}

		[Description("Ute")]
		public string Ute
		{
			get { return getVarS("Ute"); }
			set { setVar("Ute", value); }
		}

		#endregion

		[Description("Altitudine media s.l.m")]
		public double Altitudine
		{
			get { return getVarD("Altitudine"); }
			set { setVar("Altitudine", value); }
		}

		#region Method
		/// <summary>
		/// The action number is turned back into a command title via component.getCommandKey. The
		/// export goes through component.saveComuni to etc\comuni_saved.xml under edsPath, not
		/// through saveExternalData, and other actions return false without calling the base.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			if (component.getCommandKey(getCommands(), action).Equals("Esporta dati"))
			{
				component.saveComuni(component.edsPath + "\\etc\\comuni_saved.xml");
				return true;
			}
			return false;
		}
		#endregion
	}
	#endregion

	#region File: csiElementoTema.cs

	/// <summary>
	/// Theme rule: selects elements by name and filter and hides them, recolours them, or
	/// colour-maps one of their properties between two colours.
	/// </summary>
	public class csiElementoTema : csiObject
	{
		/// <summary>
		/// These static lists are shared by every instance; init and onChangeElemento replace them,
		/// so the most recent call decides the dropdown options for all theme rules.
		/// </summary>
		public static string[] _ListofTipoOperazione = new string[] { "Cambia colore", "Nascondi", "Mappa colore" };
		public static string[] _ListofProprieta = new string[] { "(non assegnato)", "ID" };
		public static string[] _ListofElementiTema = new string[] { "(non assegnato)" };
		/// <summary>
		/// While this stays null, Attiva and Disattiva still return true but do nothing.
		/// </summary>
		public static IEdsCADView cadview = null;
		public csiElementoTema(csiComponent component) : base(component, 0) {}
		/// <summary>
		/// Only this constructor calls init; objects built with the single-argument constructor, as
		/// add does, do not refresh the static lists.
		/// </summary>
		public csiElementoTema(csiComponent component, int index) : base(component, index) { init(); }


		/// <summary>
		/// After the base defaults, all seven theme fields are copied from the object the component
		/// returns for this type.
		/// </summary>
		public override void setDefault()
		{
			base.setDefault();
			copyFrom(component.getObject(csiType()));
		}
		/// <summary>
		/// Refreshes the shared element list from component.checkElementiTema, then the property
		/// list via onChangeElemento, which only acts in "Mappa colore" mode.
		/// </summary>
		public override void init()
		{
			base.init();

			_ListofElementiTema = component.checkElementiTema();
			onChangeElemento();
		}

		public override string ToString()
		{
			return objectName();
		}
		#region Method
		public override string objectName() { return "ElementoTema"; }
		public override string objectListName() { return "Tema"; }
		public override int csiType() { return (int)ot.ELEMENTO_TEMA; }
		public override int getIcon(int mode)
		{
			return (int)ts.reOTYP_ICON_ELEMENTOTEMA;
		}
		public override bool isLogicPos() { return true; }

		class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			/// <summary>
			/// Each dropdown is chosen by property name and reads the static field when it opens,
			/// so it reflects the latest replacement of that list.
			/// </summary>
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Elemento")) return new TypeConverter.StandardValuesCollection(_ListofElementiTema);
				if (context.PropertyDescriptor.Name.Equals("Operazione")) return new TypeConverter.StandardValuesCollection(_ListofTipoOperazione);
				if (context.PropertyDescriptor.Name.Equals("Proprieta")) return new TypeConverter.StandardValuesCollection(_ListofProprieta);
				return null;
			}
		}
		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}
		/// <summary>
		/// ColoreIniziale and ColoreFinale are hidden for all three known operations; for example
		/// "Mappa colore" shows Proprieta but hides Colore. An unrecognised Operazione gives an
		/// empty array, so nothing is hidden.
		/// </summary>
		public override string[] getHideProperties()
		{
			List<string> res = new List<string>();
			if (Operazione.Equals("Nascondi")) res.AddRange(new string[] { "Colore", "Proprieta", "ColoreIniziale", "ColoreFinale" });
			else if (Operazione.Equals("Cambia colore")) res.AddRange(new string[] { "Proprieta", "ColoreIniziale", "ColoreFinale" });
			else if (Operazione.Equals("Mappa colore")) res.AddRange(new string[] { "Colore", "ColoreIniziale", "ColoreFinale" });
			return res.ToArray();
		}

		public override void copyFrom(csiObject csiObj)
		{
			csiElementoTema csiSrc = (csiElementoTema)csiObj;
			this.Elemento = csiSrc.Elemento;
			this.Filtro = csiSrc.Filtro;
			this.Operazione = csiSrc.Operazione;
			this.Colore = csiSrc.Colore;
			this.Proprieta = csiSrc.Proprieta;
			this.ColoreIniziale = csiSrc.ColoreIniziale;
			this.ColoreFinale = csiSrc.ColoreFinale;
		}
		#endregion
		#region Static method
		public static csiElementoTema add(csiComponent component, string Elemento)
		{
			csiElementoTema csiC = new csiElementoTema(component);
			csiC.createDataRow();
			csiC.setDefault();
			csiC.Elemento = Elemento;
			component.addNewObject(csiC);
			return csiC;
		}
		#endregion
		#region Methods

		/// <summary>
		/// Returns 0 for a null or empty Elemento, an unknown name, or any exception, including a
		/// failed cast to csiProduct. "Profilo" is answered directly with PROFILO_P, without any
		/// lookup.
		/// </summary>
		public int getTypeElemento()
		{
			int type = 0;
			if (Elemento != null && !Elemento.Equals(""))
			{
				if (Elemento.Equals("Profilo")) return (int)ot.PROFILO_P;
				try
				{
					csiProduct g = (csiProduct)component.getCsiObjectByName(Elemento);
					if (g == null) return type;

					type = g.csiType();
				}
				catch { }
			}
			return type;
		}
		/// <summary>
		/// Only in "Mappa colore" mode, the shared property list is replaced with the named
		/// object's theme properties; if no object has that name, the previous list stays.
		/// </summary>
		public void onChangeElemento()
		{
			if (Operazione.Equals("Mappa colore"))
			{
				csiObject prodSel = (csiObject)component.getCsiObjectByName(Elemento);
				if (prodSel != null)
				{
					_ListofProprieta = prodSel.getTemaProperties();
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Two list-level commands; because cmd is computed from the count before each Add,
		/// "Attiva" gets 1 and "Disattiva" gets 2.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();
			csiActionCommand csiCmd;
			
			csiCmd = new csiActionCommand(component, this);
			csiCmd.bSend2obj = true;
			csiCmd.cmd = cmds.Count + 1;
			csiCmd.bDataListView = true;
			csiCmd.icon = (int)ts.reOPENGL_THEME_COLORACTIVATE;
			csiCmd.title = "Attiva";
			csiCmd.bListAction = true;
			csiCmd.bNoObjAction = true;
			cmds.Add(csiCmd.title, csiCmd);
			
			csiCmd = new csiActionCommand(component, this);
			csiCmd.bSend2obj = true;
			csiCmd.cmd = cmds.Count + 1;
			csiCmd.bDataListView = true;
			csiCmd.icon = (int)ts.reOPENGL_THEME_COLORDEACTIVATE;
			csiCmd.title = "Disattiva";
			csiCmd.bListAction = true;
			csiCmd.bNoObjAction = true;
			cmds.Add(csiCmd.title, csiCmd);

			return cmds;
		}
		/// <summary>
		/// Action 99 is tested before any title match and always returns true; param3 carries the
		/// name of the changed property, and only "Elemento" triggers a refresh of the property
		/// list.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string cmdTitle = component.getCommandKey(getCommands(), action);
			if (action == 99) // aggiornamento proprietà su ui
			{
				if (param3.Equals("Elemento"))
				{
					onChangeElemento();
				};
				return true;
			}
			else if (cmdTitle.Equals("Attiva"))
			{
				if(cadview != null) cadview.activateTheme(true);

				return true;
			}
			else if (cmdTitle.Equals("Disattiva"))
			{
				if (cadview != null) cadview.activateTheme(false);

				return true;
			}

			// Any other action is passed on to the base implementation.
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public override bool canSaveExternalData(int mode) { return true; }
		public override string getFilterExportData(int mode)
		{
			return "File tema|*.tema";
		}
		/// <summary>
		/// Because DataTable.WriteXml uses the owning DataSet's name as the XML root element, the
		/// DataSet is renamed to "TemaDataSet" for the write and then restored. The method returns
		/// true even when there is no table.
		/// </summary>
		public override bool saveExternalData(string filename,string filter)
		{
			DataSet ds = component.getDataSet(csiType());
			DataTable dt = component.getDataTable(csiType());
			if (!Object.Equals(dt, null))
			{
				string dsName = ds.DataSetName;
				ds.DataSetName = "TemaDataSet";
				dt.WriteXml(filename);
				ds.DataSetName = dsName;
			}
			return true;
		}
		public override bool canLoadExternalData(int mode) { return true; }
		public override string getFilterImportData(int mode)
		{
			return "File tema|*.tema";
		}
		/// <summary>
		/// The table is emptied and then refilled from the XML file, so any existing theme rows are
		/// replaced, not merged.
		/// </summary>
		public override bool loadExternalData(string filename)
		{
			DataSet ds = component.getDataSet(csiType());
			DataTable dt = component.getDataTable(csiType());
			if (!Object.Equals(dt, null))
			{
				dt.Clear();
				dt.ReadXml(filename);
			}

			return true;
		}
		#endregion
		#region Properties
		[DisplayName("Applicato a")]
		[Description("Definisce il tipo di elemento a cui è applicabile lo stile")]
		[Category("A) Generale")]
		[TypeConverter(typeof(objStringConverter))]
		public string Elemento
		{
			// When the stored value is unset, the first entry of the current shared element list
			// is used, initially "(non assegnato)".
			get { return getCheckString("Elemento", _ListofElementiTema[0]); }
			set { setVar("Elemento", value); }
		}
		[Description("Criterio di filtro degli elementi")]
		[Category("A) Generale")]
		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		public string Filtro
		{
			get { return getVarS("Filtro"); }
			set { setVar("Filtro", value); }
		}

		[Description("Definisce il tipo di operazione di stile")]
		[Category("A) Generale")]
		[Refresh(true, false, false)]
		[TypeConverter(typeof(objStringConverter))]
		public string Operazione
		{
			// Unset values fall back to the first operation, "Cambia colore".
			get { return getCheckString("Operazione", _ListofTipoOperazione[0]); }
			set { setVar("Operazione", value); }
		}

		[DisplayName("Colore")]
		[Category("A) Generale")]
		[Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
		[DefaultValue(typeof(csiColor), "0 0 0")]
		[Description("Colore")]
		public csiColor Colore
		{
			// The colour is stored as text: each read builds a new csiColor from the stored
			// string, and each write stores value.ToString().
			get { return new csiColor(getVarS("Colore")); }
			set { setVar("Colore", value.ToString()); }
		}

		[DisplayName("Proprietà")]
		[Category("A) Generale")]
		[Description("Proprietà da evidenziare nella mappa colore")]
		[TypeConverter(typeof(objStringConverter))]
		public string Proprieta
		{
			// Falls back to the first entry of the shared property list, initially "(non
			// assegnato)".
			get { return getCheckString("Proprieta", _ListofProprieta[0]); }
			set { setVar("Proprieta", value); }
		}

		[DisplayName("Da colore")]
		[Category("A) Generale")]
		[Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
		[DefaultValue(typeof(csiColor), "0 0 0")]
		[Description("Colore iniziale dell'intervallo")]
		public csiColor ColoreIniziale
		{
			get { return new csiColor(getVarS("ColoreIniziale")); }
			set { setVar("ColoreIniziale", value.ToString()); }
		}

		[DisplayName("A colore")]
		[Category("A) Generale")]
		[Editor(typeof(edsColorEditor), typeof(UITypeEditor))]
		[DefaultValue(typeof(csiColor), "0 0 0")]
		[Description("Colore finale dell'intervallo")]
		public csiColor ColoreFinale
		{
			get { return new csiColor(getVarS("ColoreFinale")); }
			set { setVar("ColoreFinale", value.ToString()); }
		}

		#endregion
	}
	#endregion
}
