/*
 * Manages typed records whose Categoria selects a list of parameter names from the static
 * categorie table, and whose Parametri field holds "name=value" entries separated by ';'. Reads of
 * Parametri rebuild that text from the category's names, so the accessors that read Parametri see
 * only that category's entries, in table order. Those accessors split on ';' and '=' to find a
 * key. loadExternalData imports types from an ArchivioTipi XML document and creates any missing
 * categories, and saveExternalData writes either CSV or the same XML shape. TipoElemento is a
 * separate holder of 2D and 3D shape maps.
 */
using System;
using System.IO;
using System.Xml;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;


namespace selbeZa
{
    public class csiTipo : csiObject
    {
        private Image _image;
        /// <summary>
        /// Skips init, so categorie and _ListofCategorie stay as other instances left them. Until
        /// some init has run, getCategoryParameters returns null and Parametri reads as empty.
        /// </summary>
        public csiTipo(csiComponent component) : base(component,0) { }
        public csiTipo(csiComponent component,int index):base(component, index)
        {
            init();
        }

        public override void setDefault()
        {
			// The object returned for this type must be a csiTipo. If the copied name is
			// empty, the next free name with prefix "T" is assigned.
			copyFrom((csiObject)this.component.getObject(this.csiType()));
			if (Nome.Equals(""))
                Nome = component.getNextName(csiType(), "T");
        }
        /// <summary>
        /// Maps each category name to its parameter names joined by ';'. A category with an empty
        /// list splits into a single empty name. init calls this only while categorie is null, and
        /// calling it again replaces the table.
        /// </summary>
        public static void initTypes()
        {
            categorie = new Dictionary<string, string>();
            categorie.Add("Terreni", "ps;Et;phi");
            categorie.Add("Zone.urbanistiche","");
            categorie.Add("Zone.territorio","");
            categorie.Add("Zone.aree_esterne","");
            categorie.Add("Calcestruzzi","Rck;fck;fctk;Ecm;ps;ec2;ecu;fbk;fctm;fcfm;sc_rara;sc_qp");
            categorie.Add("Acciai","fyk;ta;Es;agt");
            categorie.Add("Acciai.ca","fyk;ta;Es;agt");
            categorie.Add("Acciai.carpenteria","fyk;ta;Es;agt");
            categorie.Add("Sezioni scavo","Bo;beta;sp_usura;sp_binder;sp_base;sp_ricoprimento;sp_posa");
            categorie.Add("Riferimenti","filter");
            categorie.Add("Legnami","Fmk;Ft0k;Ft90k;Fc0k;Fc90k;Fvk;E0mean;E05;E90mean;Gmean;rok;rom");
            categorie.Add("Gas", "ro;Hs;Hi;nic");
        }
        public override void init()
        {
            base.init();
			// The Categoria choices come from the Descrizione values of category records. They are
			// reloaded on each init and shared by all instances.
			_ListofCategorie = component.fillStringList(_ListofCategorie, (int)csiType_enum.tableCategoriaTipo, "Descrizione", false);
			if (categorie==null)
                initTypes();
        }
        public override string ToString()
        {
            return Nome + ": " + Descrizione;
        }
        public override bool canLoadExternalData(int mode){return true;}
        public override bool canSaveExternalData(int mode){return true;}
        public override string objectName() { return "Tipo"; }
		public override string objectListName() { return "Tipi"; }
		public override int csiType() { return (int)csiType_enum.tableTipo; }
		/// <summary>
		/// Links the record to a category record: Categoria is matched against that record's
		/// Descrizione, the same field loadExternalData searches before it creates a category.
		/// </summary>
		public override int csiParent() { return (int)csiType_enum.tableCategoriaTipo; }
		public override string[] csiParentRelation() { return new string[] { "Categoria", "Descrizione" }; }

		public override int getIcon(int mode) { return (int)eed.Icon.Tipologia; }
		public override string getPropKeyName() {return "Nome";}
        public override void copyFrom(csiObject csiObj)
        {
            csiTipo source = (csiTipo)csiObj;
            Nome = source.Nome;
            Categoria = source.Categoria;
            Descrizione = source.Descrizione;
        }
        public override string getName()
        {
            if (!Nome.Equals(""))
                return Nome;
            return ID.ToString();
        }
		/// <summary>
		/// Counts the ';'-separated entries of the rebuilt Parametri. String.Split never returns
		/// null, so the result is at least 1: "fyk=1;ta=" gives 2, and an empty string gives 1.
		/// </summary>
		public int getNumParameters()
        {
            string[] par=Parametri.Split(new char[]{';'});
            if(!Equals(par,null))
                return par.Length;
            return 0;
        }
        /// <summary>
        /// Returns 0 when the key is missing or the value does not parse. An empty value takes the
        /// Default of the csiParametro with the same Nome. Parsing uses the current thread
        /// culture.
        /// </summary>
        public double getParameter(string key)
        {
            string[] par = Parametri.Split(new char[] { ';' });
            // The first entry whose name matches wins, and entries without exactly one '=' are
            // skipped. Parametri lists every category name, so a known name that was never set
            // reads as "name=" and takes the default path.
            for (int k = 1; k <= par.Length; k++)
            {
                string[] pp = par[k - 1].Split(new char[] { '=' });
                if ((pp.Length == 2) && key.Equals(pp[0]))
                {
                    double val = 0;
                    if(!pp[1].Equals(""))
                        Double.TryParse(pp[1], out val);
                    else //cerco il valore di default del parametro
                    {
                        // If no parameter definition has this name, val stays 0.
                        csiParametro parm = (csiParametro)component.getObject((int)csiType_enum.tableParametro, "Nome", pp[0]);
                        if (!Equals(parm, null))
                            Double.TryParse(parm.Default, out val);
                    }
                    return val;
                }
            }
            return 0;
        }
		/// <summary>
		/// Only replaces an entry that already exists; a key outside the category's names is
		/// ignored, because nothing is appended. The value is formatted with the current culture
		/// and swapped in with String.Replace. Example: Parametri "fyk=;ta=", key "fyk" and value
		/// 450 store "fyk=450;ta=". Writing back the rebuilt text also drops any stored entries
		/// outside the current category.
		/// </summary>
		public void setParameter(string key,double value)
		{
            string a = this.Parametri;
            string[] par = a.Split(new char[] { ';' });
            for (int k = 1; k <= par.Length; k++)
            {
                string s = par[k - 1];
                string[] pp = s.Split(new char[] { '=' });
                if ((pp.Length == 2) && key.Equals(pp[0]))
                {
                    string ps=key+"="+value.ToString();
                    string news = a.Replace(s, ps);
                    this.Parametri = news;
                    break;
                }
            }
		}
		/// <summary>
		/// Same as the double overload, but the value text is stored as given, so it must contain
		/// no ';', ',' or '=' to read back intact.
		/// </summary>
		public void setParameter(string key, string value)
		{
            string a = this.Parametri;
            string[] par = a.Split(new char[] { ';' });
            for (int k = 1; k <= par.Length; k++)
            {
                string s = par[k - 1];
                string[] pp = s.Split(new char[] { '=' });
                if ((pp.Length == 2) && key.Equals(pp[0]))
                {
                    string ps = key + "=" + value;
                    string news = a.Replace(s, ps);
                    this.Parametri = news;
                    break;
                }
            }
		}
        /// <summary>
        /// Unlike getParameter, an empty value does not take the default: it fails Int32.TryParse
        /// and gives 0, as does a decimal text such as "2.5".
        /// </summary>
        public int getParameterI(string key)
        {
            string[] par = Parametri.Split(new char[] { ';' });
            for (int k = 1; k <= par.Length; k++)
            {
                string[] pp = par[k - 1].Split(new char[] { '=' });
                if ((pp.Length == 2) && key.Equals(pp[0]))
                {
                    int val = 0;
                    Int32.TryParse(pp[1], out val);
                    return val;
                }
            }
            return 0;
        }
        /// <summary>
        /// k is 0 for a plain value, or else a 1-based position inside a value made of
        /// '#'-separated parts, where empty parts are dropped before counting. Example: "p=1#2#3"
        /// with k=2 parses "2", and k=4 is past the three parts, so the result is 0.
        /// </summary>
        public double getParameterD(string key,int k)
        {
            string[] par = Parametri.Split(new char[] { ';' });
            for (int i = 1; i <= par.Length; i++)
            {
                string[] pp = par[i - 1].Split(new char[] { '=' });
                if ((pp.Length == 2) && key.Equals(pp[0]))
                {
                    double val = 0;
                    if(k==0)//parametro semplice
					    Double.TryParse(pp[1], out val);
                    else // parametro con caratteristica #
                    {
					    string[] tchx = pp[1].Split(new char[] {'#'},
							    StringSplitOptions.RemoveEmptyEntries);
                        if (tchx != null && tchx.Length >= k)
                            Double.TryParse(tchx[k-1],out val); //carico la X
                    }
                    return val;
                }
            }
            return 0;
        }
        /// <summary>
        /// Returns the raw text, so an unset category parameter gives "" just as a missing key
        /// does.
        /// </summary>
        public string getParameterS(string key)
        {
            string[] par = Parametri.Split(new char[] { ';' });
            for (int k = 1; k <= par.Length; k++)
            {
                string[] pp = par[k - 1].Split(new char[] { '=' });
                if ((pp.Length == 2) && key.Equals(pp[0]))
                    return pp[1];
            }
            return "";
        }
        /// <summary>
        /// Works on the given string, not on Parametri. A comma ends an entry just as ';' does, so
        /// for "a=1,5" the value returned for a is "1". The Parametri getter uses this method to
        /// pull each category name out of the stored text.
        /// </summary>
        public string extractParameter(string key,string s)
        {
            string[] par = s.Split(new char[] { ';', ',' });
            for (int k = 1; k <= par.Length; k++)
            {
                string[] pp = par[k - 1].Split(new char[] { '=' });
                if ((pp.Length == 2) && key.Equals(pp[0]))
                    return pp[1];
            }
            return "";
        }
        /// <summary>
        /// Returns null when categorie has not been built or Categoria is not one of its keys.
        /// Otherwise it returns the names in table order; for example, "Gas" gives ro, Hs, Hi and
        /// nic.
        /// </summary>
        public string[] getCategoryParameters()
        {
            string[] Parms = null;
            string list="";
            if (categorie!=null && categorie.TryGetValue(Categoria,out list)) 
                Parms=list.Split(new char[] { ';' });
            return Parms;
        }
        public string getCategory()
        {
            return Categoria;
        }
        public override csiParameter.ParametersList getParameters()
        {
            // Each entry with exactly one '=' becomes a named value, empty values included, and
            // the list is named after Nome.
            csiParameter.ParametersList parList = new csiParameter.ParametersList(Nome);
            string[] paripartiTipi = Parametri.Split(new char[] { ';' });
            for (int j = 1; j <= paripartiTipi.Length; j++)
            {
                string[] parTeP = paripartiTipi[j - 1].Split(new char[] { '=' });
                if (parTeP.Length == 2)
                    parList.set(parTeP[0], parTeP[1]);
            }
            return parList;
        }
		public override csiCheck getCheck(checkMode mode)
		{
            if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome) > 0))
                return (csiCheck.getFalse("Nome già utilizzato"));
            else if (Nome.Equals(""))
                return (csiCheck.getFalse("Nome non assegnato"));
            return (csiCheck.getTrue());
		}

		/// <summary>
		/// setDefault copies the default record and, if its name is empty, takes the next "T" name.
		/// Name replaces that name only when no record already uses Name; otherwise the record is
		/// still added under the default name. Parametri is stored as given, so entries outside the
		/// category are kept but hidden by the getter.
		/// </summary>
		public static csiTipo @add(csiComponent component,string Name,string Descrizione,string Categoria,string Parametri)
		{
            csiTipo newCategoriaTipo = new csiTipo(component);
			newCategoriaTipo.createDataRow();
			newCategoriaTipo.setDefault();
			if(Equals(component.getObject(newCategoriaTipo.csiType(),"Nome",Name),null))
			{
				newCategoriaTipo.Nome=Name;
			}
			newCategoriaTipo.Descrizione=Descrizione;
			newCategoriaTipo.Categoria=Categoria;
			newCategoriaTipo.Parametri=Parametri;
			component.addNewObject(newCategoriaTipo);
			return newCategoriaTipo;
		}
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// The titles are the keys, so each title must be unique or Dictionary.Add throws. The
			// b*View flags choose the views that show a command, and Stampa leaves them at their
			// defaults.
			Dictionary<string, csiActionCommand> dd = new Dictionary<string, csiActionCommand>();
			csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCommand.PROPERTIES;
			cmd.ot_type = csiType();
			cmd.objID = ID;
			cmd.title = "Proprietà";
            cmd.icon = (int)eed.Icon.Proprieta;
			cmd.bCADView = true;
			cmd.bDataListView = true;
			dd.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCommand.PRINT;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Stampa";
            dd.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCommand.UTILITY;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Definisci parametri";
            cmd.icon = (int)eed.Icon.Parametro;
            cmd.bDataEditView = true;
            cmd.bDataListView = true;
            cmd.bCADView = true;
            dd.Add(cmd.title, cmd);


            return dd;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string kk = component.getCommandKey(getCommands(), action);


			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
        /// <summary>
        /// Accepts only names ending in ".xml". A document without an ArchivioTipi root imports
        /// nothing and returns true, and a load failure shows the message and returns false.
        /// Expected shape: &lt;ArchivioTipi&gt;&lt;Set Var="Categoria" Value="C"/&gt;&lt;Tipo
        /// Nome="T1"&gt;&lt;Parametro Nome="a" Valore="1"/&gt;&lt;/Tipo&gt;&lt;/ArchivioTipi&gt;,
        /// which adds T1 in category C with Parametri "a=1".
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!filename.EndsWith(".xml")) return false;
            string defaultCategoria = "";
            Thread.CurrentThread.CurrentCulture = component.csiCulture;
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(filename);
            }
            catch (Exception ex)
            {
                csiActionCommand.ShowMessage(component, this, "Errore di importazione: " + ex.Message);
                doc = null; return false;
            }
			if (doc.SelectNodes("ArchivioTipi").Count == 0) return true;

			// All Set nodes are read before any Tipo node. They only supply a default category for
			// Tipo nodes that lack their own Categoria attribute, and the last non-empty one wins.
			foreach (XmlNode node in doc.SelectNodes("ArchivioTipi/Set"))
			{
				string Name = "";
				string Value = "";
				foreach (XmlAttribute att in node.Attributes)
				{
					if (att.Name.Equals("Var")) Name = att.Value;
					else if (att.Name.Equals("Value")) Value = att.Value;
				}
				if (Name.Equals("Categoria") && !Value.Equals("")) defaultCategoria=Value;
			}
            foreach (XmlNode node in doc.SelectNodes("ArchivioTipi/Tipo"))
            {
                string Name = "";
                string Description = "";
                string Categoria = defaultCategoria;
                string Parametri = "";
                foreach (XmlAttribute att in node.Attributes)
                {
                    // Both the English and the Italian attribute names are accepted, so files
                    // written by saveExternalData, which uses Name and Description, load back.
                    if (att.Name.Equals("Name") || att.Name.Equals("Nome")) Name = att.Value;
                    else if (att.Name.Equals("Description") || att.Name.Equals("Descrizione")) Description = att.Value;
                    else if (att.Name.Equals("Categoria")) Categoria = att.Value;
                }
                foreach (XmlNode pp in node.ChildNodes)
                {
                    string ParName = "";
                    string ParValue = "";
                    if (pp.Name.Equals("Parametro"))
                        foreach (XmlAttribute att in pp.Attributes)
                        {
                            if (att.Name.Equals("Nome")) ParName = att.Value;
                            else if (att.Name.Equals("Valore")) ParValue = att.Value;
                        }
                    // A parameter needs both a name and a non-empty value, so parameters that were
                    // saved with empty values are not restored.
                    if (!ParName.Equals("") && !ParValue.Equals(""))
                    {
                        if (Parametri.Equals(""))
                            Parametri = ParName + "=" + ParValue;
                        else
                            Parametri = Parametri + ";" + ParName + "=" + ParValue;
                    }
                }
				// Types with no category, either their own or one from a Set node, are skipped. A
				// missing category record is created first, matched by Descrizione.
				if (!Categoria.Equals(""))
				{
					if (component.getObject((int)csiType_enum.tableCategoriaTipo,
											"Descrizione",Categoria)==null)
						csiCategoriaTipo.add(component,Categoria);
                    // add does not overwrite an existing type: a duplicate name yields another
                    // record under the default name.
                    csiTipo.add(component,Name, Description, Categoria, Parametri);
                }
            }
            Thread.CurrentThread.CurrentCulture = CultureInfo.CurrentCulture;
            return true;
        }
        /// <summary>
        /// Branches on whether the name contains ".csv" or ".xml", checked in that order. A name
        /// with neither writes nothing and returns true. filter is passed to component.getObjects
        /// to select the records.
        /// </summary>
        public override bool saveExternalData(string filename,string filter)
        {
            if (filename.Contains(".csv"))//
            {
                csiObject[] dati = component.getObjects((int)csiType_enum.tableTipo, filter);
                if (Equals(dati, null)) return false;
                StreamWriter Save = new StreamWriter(filename);
                // The CSV form has a header line and then one "Nome;Categoria" line per record;
                // parameters are not written.
                Save.WriteLine("EDS-Tipi: " + "Nome" + ";" + "Categoria");
                int i = 1;
                for (i = 1; i <= dati.Length; i++)
                {
                    csiTipologia d = (csiTipologia)dati[i - 1];
                    Save.WriteLine(d.Nome + ";" + d.Categoria);
                }
                Save.Close();
            }
            else if (filename.Contains(".xml"))
            {
                csiObject[] dati = component.getObjects((int)csiType_enum.tableTipo, filter);
                // The XML output uses the element and attribute names that loadExternalData reads,
                // so an export can be imported again. No file is created when no record matches.
                if (Equals(dati, null) || dati.Length==0) return false;
                StreamWriter Save = new StreamWriter(filename);
                Save.WriteLine("<?xml version=\"1.0\" standalone=\"yes\"?>");
                Save.WriteLine("<ArchivioTipi>");
                Save.WriteLine("");

                for (int i = 1; i <= dati.Length; i++)
                {
                    csiTipo d = (csiTipo)dati[i - 1];
                    Save.WriteLine("<Tipo Name=\"" + d.Nome + "\"" +
                                       " Description=\"" + d.Descrizione + "\""+
                                       " Categoria=\"" + d.Categoria + "\">");
                    // Only the category's parameter names are written, each with its raw text from
                    // getParameterS, so a type with an unknown category gets an empty Tipo
                    // element.
                    string[] pars = d.getCategoryParameters();
                    if(!Equals(pars,null))
                    {
                        for (int j=1;j<=pars.Length;j++)
                            Save.WriteLine(" <Parametro Nome=\"" + pars[j-1] + "\"" +
                                       " Valore=\"" + d.getParameterS(pars[j-1]) + "\" />");
                    }
                    Save.WriteLine("</Tipo>");
                    Save.WriteLine("");
                }
                Save.WriteLine("</ArchivioTipi>");
                Save.Close();
            }
            return true;
        }
        public override string getFilterImportData(int mode)
        {
            // With objectListName "Tipi" this yields "TipiFile xml|*.xml": the display text comes
            // before the bar and the file pattern after it.
            string retval = objectListName() + "File xml" + "|*.xml";
            return retval;
        }
		public override string getFilterExportData(int mode)
		{
			string retval = objectListName() + "File xml" + "|*.xml";
			return retval;
		}
        /// <summary>
        /// Shared by all instances; it stays null until initTypes runs.
        /// </summary>
        public static Dictionary<string, string> categorie;
		public static string _defaultFilter = "";
		public static string[] _ListofCategorie = null;
		/// <summary>
		/// Offers the Categoria drop-down from _ListofCategorie and accepts only those values; any
		/// other property gets null.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			// Set the property to display the list.
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
			// Prevent custom conversions to the property (limit the 
			// collection to the string array we provide).
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			// Set the values from the arrays as the list members.
			public override
				System.ComponentModel.TypeConverter.StandardValuesCollection
				GetStandardValues(ITypeDescriptorContext context)
			{
				if ((context.PropertyDescriptor.Name.Equals("Categoria")))
					return new System.ComponentModel.TypeConverter.StandardValuesCollection
						(_ListofCategorie);
				return null;
			}
		}
        #region proprietà
        /// Nome
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 0)]
        public String Nome
        {
            get { return (String)getVarS("Nome"); }
            set { setVar("Nome", value); }
        }
        /// Categoria
        [Description("Categoria")]
        [Category("A) Generale")]
        [Position(2, 2, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public String Categoria
        {
            get { return (String)getVarS("Categoria"); }
            set { setVar("Categoria", value); }
        }
        /// Descrizione
        [Description("Descrizione")]
        [Category("A) Generale")]
        public String Descrizione
        {
            get { return (String)getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        [Description("Parametri")]
        [Category("P) Parametri")]
        [Position(0, 1, 0)]
        [Extended(true)]

        public String Parametri
        {
           // The getter does not return the stored text. It rebuilds it from the category's names,
           // each followed by the value extractParameter finds in storage, or by nothing. Example:
           // Categoria "Acciai" with stored "fyk=450;Es=210000" reads as
           // "fyk=450;ta=;Es=210000;agt=". An unknown category reads as "", and an exception
           // returns the text built so far.
           get {
                String Parms = "";
                String parList=getVarS("Parametri");
                String valList = "";
                try
                {
                    string[] par = getCategoryParameters();
                    if (Equals(par, null)) return "";
                    for (int k = 1; k <= par.Length; k++)
                    {
                        Parms=this.extractParameter(par[k - 1], parList);
                        valList = valList + par[k - 1] + "=" + Parms;
                        if (k < par.Length)
                            valList = valList + ";";
                    }
                }
                catch
                {
                }
                return valList;
            }
            // The setter stores the text unchanged, so keys outside the category stay in storage
            // until a setParameter call writes the rebuilt string back.
            set { setVar("Parametri", value);  }
        }
        #endregion

    }
    /// <summary>
    /// Holds a solidi string and two maps from a shape name to its parameter text, one for 2D and
    /// one for 3D shapes; both maps start empty.
    /// </summary>
    public class TipoElemento
    {
        public string solidi;
        public Dictionary<string, string> forme2D=null;
        public Dictionary<string, string> forme3D = null;
        public TipoElemento(string solidi)
        {
            this.solidi = solidi;
            forme2D = new Dictionary<string, string>();
            forme3D = new Dictionary<string, string>();
        }
        public void addForma2D(string forma2D,string parametri)
        {
            // Dictionary.Add throws ArgumentException when the shape name is already present, and
            // the same holds in addForma3D.
            this.forme2D.Add(forma2D, parametri);
        }
        public void addForma3D(string forma3D, string parametri)
        {
            this.forme3D.Add(forma3D, parametri);
        }
    }
}
