/*
 * Defines three kinds of stored objects for Computo data: categories (type 121), criteria (type
 * 168) and rows (type 103). Each object keeps its values through getVar/setVar on a data row owned
 * by a csiComponent. New objects are always built in the same order: createDataRow, setDefault,
 * assign fields, addNewObject. Categories and criteria offer one "create from model" command,
 * looked up again by its title in ExecuteAction, and they import and export semicolon-separated
 * text. Criteria fill static string lists in init, which the nested converter offers as dropdown
 * choices; these lists are shared by every instance.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Collections.Generic;

namespace selbeZa {
    /// <summary>
    /// Category identified by its Descrizione, which getCheck keeps non-empty and, on insert,
    /// unique among type 121 objects.
    /// </summary>
    public class csiCategoriaComputo : csiObject {
        // costruttore
        public csiCategoriaComputo(csiComponent component):base(component, 0) { }
		public csiCategoriaComputo(csiComponent component, int index):base(component,index) { }
		public csiCategoriaComputo(csiComponent component, int index, bool bInit):base(component,index) { }
		public override string objectName() { return "CategoriaComputo"; }
        public override string objectListName() { return "Categoria Computo"; }
        // descrizione dell'oggetto
        public override int csiType() { return 121; }
		public override string getPropKeyName() { return "Descrizione"; }
		public override int getIcon(int mode) { return 1037; }
		/// <summary>
		/// The cast throws InvalidCastException if the argument is not a csiCategoriaComputo; only
		/// Descrizione is copied.
		/// </summary>
		public override void copyFrom(csiObject csiObj) {
            csiCategoriaComputo cat  = (csiCategoriaComputo)csiObj;
            this.Descrizione = cat.Descrizione;
        } 
        public override csiCheck getCheck(checkMode mode) {
            if (mode == checkMode.insert) {
                // The duplicate count is checked only when inserting, so editing an existing
                // category never matches itself. On insert this test runs before the empty test,
                // so an empty description that is already stored is reported as a duplicate.
                if (component.getDataCount(this.csiType(), "Descrizione", this.Descrizione)>0) return csiCheck.getFalse("Descrizione già esistente");
            }
            if (this.Descrizione.Equals("")) return csiCheck.getFalse("Descrizione non assegnata");
            return csiCheck.getTrue();
        }
        public override string ToString() { return this.Descrizione; }
        /// <summary>
        /// Returns the existing category with the same description, or creates and registers one,
        /// so repeated calls never add duplicates.
        /// </summary>
        public static csiCategoriaComputo add(csiComponent component, string Descrizione) {
            csiCategoriaComputo cat = (csiCategoriaComputo)component.getObject(121, "Descrizione", Descrizione);
            if (Object.Equals(cat,null)) {
                cat = new csiCategoriaComputo(component);
                cat.createDataRow();
                cat.setDefault();
                cat.Descrizione = Descrizione;
                component.addNewObject(cat);
            }
            return cat;
        }
		/// <summary>
		/// Same lookup-or-create as add, for callers that do not need the object back.
		/// </summary>
		public static void check(csiComponent component, string Descrizione) {
			csiCategoriaComputo cat = (csiCategoriaComputo)component.getObject(121, "Descrizione", Descrizione);
			if (Object.Equals(cat,null)) {
				cat = new csiCategoriaComputo(component);
				cat.createDataRow();
				cat.setDefault();
				cat.Descrizione = Descrizione;
				component.addNewObject(cat);
			}
		}
		/// <summary>
		/// Only components whose extension is "acq" get the three default categories; running it
		/// again adds nothing because add finds the existing ones first.
		/// </summary>
		public void makeByModel() {
			if (this.getExt().Equals("acq")) {
				add(component, "Scavi");
				add(component, "Tubazioni");
				add(component, "Pozzetti");
			}
		}
		/// <summary>
		/// For other extensions the dictionary stays empty. With a single command, cmd.cmd is Count
		/// + 1 = 1. The title doubles as the key that ExecuteAction compares against.
		/// </summary>
		public override Dictionary<string,csiActionCommand> getCommands() {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
			if (getExt().Equals("acq")) {
				csiActionCommand cmd = new csiActionCommand(this.component, this);
				cmd.bSend2obj = true;
				cmd.cmd = commands.Count + 1;
				cmd.ot_type = this.csiType();
				cmd.objID = this.ID;
				cmd.title = "Crea elenco da modello";
				cmd.bNoObjAction = true;
				cmd.bListAction = true;
				cmd.bDataListView = true;
				cmd.icon = 0x0420;
				commands.Add(cmd.title, cmd);
			}
            return commands;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            // getCommandKey turns the numeric action back into a command title. This branch
            // returns true whether the user answers yes or no, so base.ExecuteAction is not
            // reached for this command.
            if (component.getCommandKey(this.getCommands(), action).Equals("Crea elenco da modello")) {
                if (csiActionCommand.ShowQueryYesNo(component, this, "Creo un elenco dal modello?")) this.makeByModel();
                return true;
            }
            return base.ExecuteAction(sender,action,param1,param2,param3);
        }
        public override bool canLoadExternalData(int mode) {
            // Import is allowed only in mode 0; export is allowed in every mode.
            if (mode == 0) return true;
            return false;
        }
        public override bool canSaveExternalData(int mode) {
            return true;
        }
        public override string getFilterImportData(int mode) {
            return "File CSV|*.csv;*.txt";
        }
        public override string getFilterExportData(int mode) {
            return "File CSV|*.txt";
        }
        /// <summary>
        /// Blank lines and lines starting with "#" or "//" are skipped. Only lines without a
        /// semicolon create a category: "Scavi" adds one, but "Scavi;x" is ignored. Unlike add, no
        /// check is made for an existing description.
        /// </summary>
        public override bool loadExternalData(string filename) {
            string line;
            System.IO.StreamReader r = new System.IO.StreamReader(filename);
            while (!Object.Equals((line = r.ReadLine()),null)) {
                if (line.Equals("")) continue;
                if (line.StartsWith("#")) continue;
                if (line.StartsWith("//")) continue;
                string[] split = line.Split(';');
                if (Object.Equals(split, null)) continue;
                if (split.Length == 1) {
                    csiCategoriaComputo cat = (csiCategoriaComputo)component.getObject(121, 0);
                    cat.createDataRow();
                    cat.setDefault();
                    cat.Descrizione = split[0];
                    component.addNewObject(cat);
                }
            }
            r.Close();
            return true;
        }
        public override bool saveExternalData(string filename, string filter) {
            System.IO.StreamWriter w = new System.IO.StreamWriter(filename);
            // The header starts with "#", so loadExternalData skips it and an exported file can be
            // read back in.
            w.WriteLine("#EDS-CATEGORIE COMPUTO: Descrizione");
            csiObject[] objs = component.getObjects(121, filter);
            // When there are no matching objects, only the header is written.
            if (Object.Equals(objs, null)) {
            } else {
                // The loop counts from 1 and indexes with i-1, so it writes every element from
                // objs[0] to the last one.
                for (int i = 1; i <= objs.Length; i++) {
                    csiCategoriaComputo cat = (csiCategoriaComputo)objs[i-1];
                    w.WriteLine(cat.Descrizione);
                }
            }
            w.Close();
            return true;
        }
		// proprietà Descrizione
		[Description("Descrizione")]
		public string Descrizione {
			get { return this.getVarS("Descrizione"); }
			set { this.setVar("Descrizione", value); }
		}
    }
	/// <summary>
	/// Criterion that links an element of the system to an article in the price list (type 101),
	/// together with a filter, a quantity expression and a category.
	/// </summary>
	public class csiCriterioComputo : csiObject {
		// costruttore
		public csiCriterioComputo(csiComponent component):base(component, 0) { }
		/// <summary>
		/// This constructor runs init, which refreshes the shared dropdown lists; the one-argument
		/// constructor does not.
		/// </summary>
		public csiCriterioComputo(csiComponent component, int index):base(component,index) { init(); }
		/// <summary>
		/// init runs only when bInit is true.
		/// </summary>
		public csiCriterioComputo(csiComponent component, int index, bool bInit):base(component,index) { if (bInit) init(); }
		// descrizione dell'oggetto
		public override void setDefault() { base.setDefault(); }
		/// <summary>
		/// Category names always come from this component. In EI mode the element list also comes
		/// from this component. Otherwise the model list is rebuilt from each domain's active file
		/// name, and the element list comes from the domain that matches Modello.
		/// </summary>
		public override void init() {
			base.init();
			_ListofCategorie = component.fillStringList(_ListofCategorie,121,"Descrizione",true);
			if (csiTaskManager.isEI()) {
				_ListofElementiComputo = component.checkElementiComputo();
            } else {
				// With no domains, _ListofModelliComputo keeps its previous contents.
				if (csiTaskManager.Domains.Count > 0) {
					_ListofModelliComputo = new string[csiTaskManager.Domains.Count];
					for (int i = 1; i <= csiTaskManager.Domains.Count; i++) {
						_ListofModelliComputo[i-1] = csiTaskManager.Domains[i-1].getActiveFileName(0);
					}
				}
				this.getElementiComputo();
			}
		}
		public override string objectName() { return "CriterioComputo"; }
		public override string objectListName() { return "CriteriComputo"; }
        public override int csiType() { return 168; }
        // traduzione delle proprietà negli oggetti relativi
        static public string[] _ListofCategorie = null;
		static public string[] _ListofElementiComputo = new string[] {"(non assegnato)"};
		static public string[] _ListofModelliComputo = new string[] {"(non assegnato)"};
        /// <summary>
        /// Because the values are marked exclusive, the property grid allows only listed entries
        /// for Elemento, Modello and Categoria. Any other property gets null.
        /// </summary>
        public class objStringConverter:StringConverter {
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
				if (context.PropertyDescriptor.Name.Equals("Elemento")) return new TypeConverter.StandardValuesCollection(_ListofElementiComputo);
				if (context.PropertyDescriptor.Name.Equals("Modello")) return new TypeConverter.StandardValuesCollection(_ListofModelliComputo);
				if (context.PropertyDescriptor.Name.Equals("Categoria")) return new TypeConverter.StandardValuesCollection(_ListofCategorie);
				return null;
			}
		}
		// controllo
		public override csiCheck getCheck(checkMode mode) { return csiCheck.getTrue(); }
		// elenco articolo con criterio
		public override string find(object sender, string varname, string value) {
			if (varname.Equals("Articolo")) {
				csiObject child = csiActionCommand.SelectByListEditor(component,this,"Seleziona dall'elenco prezzi",101,"",true);
				if (!Object.Equals(child,null)) return child.getVarS("Articolo");
				return "";
			} 
			return value;
		}
		// elenco delle proprietà protette
		public override string[] getHideProperties() {
			List<string> list = new List<string>(base.getHideProperties());
			list.AddRange(new string[] { "Modello" });
			if (this.Articolo.Equals("")) {
				list.AddRange(new string[] { "Descrizione", "Udm" });
			}
			return list.ToArray();
		}
		// crea un oggetto
		public static csiCriterioComputo add(csiComponent component, string Elemento, string Articolo, string Filtro, string Qta, string Categoria) {
			csiCriterioComputo o = (csiCriterioComputo)component.getObject(168,"Elemento",Elemento,"Articolo",Articolo);
			if (Object.Equals(o,null)) {
				o = new csiCriterioComputo(component);
				o.createDataRow();
				o.setDefault();
				o.Elemento = Elemento;
				o.Articolo = Articolo;
				o.Filtro = Filtro;
				o.Qtà = Qta;
				o.Categoria = Categoria;
				component.addNewObject(o);
			}
			return o;
		}
		/// <summary>
		/// Uses the active domain named by Modello when one is found, otherwise this object's own
		/// component.
		/// </summary>
		public csiComponent getComponent() {
			csiComponent domain = csiTaskManager.findActiveDomain(this.Modello);
			if (!Object.Equals(domain,null)) return domain;
			return this.component;
		}
		public void getElementiComputo() {
			csiComponent domain = csiTaskManager.findActiveDomain(this.Modello);
			if (!Object.Equals(domain,null)) {
				// Replaces the shared element list only when a matching domain exists; otherwise
				// the old list stays.
				_ListofElementiComputo = domain.checkElementiComputo();
			}
		}
		/// <summary>
		/// The category names match those created by csiCategoriaComputo.makeByModel. Quantity is
		/// the expression "Lunghezza" for pipes and the constant "1" for manholes. Unlike the
		/// category version, there is no "acq" extension check.
		/// </summary>
		public void makeByModel() {
			add(component, "Condotta", "", "", "Lunghezza", "Tubazioni");
			add(component, "PozzettoAcquedotto", "", "", "1", "Pozzetti");
		}
		/// <summary>
		/// Always returns exactly one command, numbered 1.
		/// </summary>
		public override Dictionary<string,csiActionCommand> getCommands() {
			Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
			// comando MODEL
			csiActionCommand cmd = new csiActionCommand(this.component, this);
			cmd.bSend2obj = true;
			cmd.cmd = commands.Count + 1;
			cmd.ot_type = this.csiType();
			cmd.objID = this.ID;
			cmd.title = "Crea criteri da modello";
			cmd.bNoObjAction = true;
			cmd.bListAction = true;
			cmd.bDataListView = true;
			cmd.icon = 0x0420;
			commands.Add(cmd.title,cmd);
			return commands;
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
			if (component.getCommandKey(this.getCommands(), action).Equals("Crea criteri da modello")) {
				if (csiActionCommand.ShowQueryYesNo(component, this, "Creo i criteri dal modello?")) {
					this.makeByModel();
				}
				return true;
			}
			return base.ExecuteAction(sender,action,param1,param2,param3);
		}
		// caricamento dati
		public override bool canLoadExternalData(int mode) {
			if (mode == 0) return true;
			return false;
		}
		// salvataggio dati
		public override bool canSaveExternalData(int mode) {
			return true;
		}
		public override string getFilterImportData(int mode) {
			return "File CSV|*.csv;*.txt";
		}
		public override string getFilterExportData(int mode) {
			return "File CSV|*.txt";
		}
		/// <summary>
		/// Accepts only lines with exactly six fields, in the export order. Field 3 (Tags) is read
		/// but not stored. For example, "Condotta;;;;Lunghezza;Tubazioni" gives Elemento Condotta,
		/// empty Articolo and Filtro, Qtà Lunghezza and Categoria Tubazioni.
		/// </summary>
		public override bool loadExternalData(string filename) {
			string line;
			System.IO.StreamReader r = new System.IO.StreamReader(filename);
			while (!Object.Equals((line = r.ReadLine()),null)) {
				if (line.Equals("")) continue;
				if (line.StartsWith("#")) continue;
				if (line.StartsWith("//")) continue;
				string[] split = line.Split(';');
				if (Object.Equals(split, null)) continue;
				if (split.Length == 6) {
					csiCriterioComputo cr = (csiCriterioComputo)component.getObject(this.csiType(), 0);
					cr.createDataRow();
					cr.setDefault();
					cr.Elemento = split[0];
					cr.Articolo = split[1];
					cr.Filtro = split[2];
					cr.Qtà = split[4];
					cr.Categoria = split[5];
					component.addNewObject(cr);
				}
			}
			r.Close();
			return true;
		}
		public override bool saveExternalData(string filename, string filter) {
			System.IO.StreamWriter w = new System.IO.StreamWriter(filename);
			w.WriteLine("#EDS-CRITERI COMPUTO: Elemento;Articolo;Filtro;Tags;Quantità;Categoria");
			csiObject[] objs = component.getObjects(this.csiType(), filter);
			if (Object.Equals(objs, null)) {
			} else {
				for (int i = 1; i <= objs.Length; i++) {
					csiCriterioComputo cr = (csiCriterioComputo)objs[i-1];
					// The ";;" writes an empty Tags column, so every line has six fields and
					// matches what loadExternalData accepts.
					w.WriteLine(cr.Elemento+";"+cr.Articolo+";"+cr.Filtro+";;"+cr.Qtà+";"+cr.Categoria);
				}
			}
			w.Close();
			return true;
		}
		// proprietà Model
		[Description("Modello")]
		[Category("A) Generale")]
		[TypeConverterAttribute(typeof(objStringConverter))]
		[Position(1,1,1)] 
		public string Modello {
			get {
				// The first model in the list is passed to getCheckString as the reference value;
				// with no list, the constant "(non assegnato)" is returned.
				if (!Object.Equals(_ListofModelliComputo,null) && (_ListofModelliComputo.Length>0)) {
					return this.getCheckString("Modello",_ListofModelliComputo[0]);
				}
				return "(non assegnato)";
			}
			set { this.setVar("Modello", value); }
		}
		// proprietà Elemento
		[Description("Elemento del sistema")]
		[Category("A) Generale")]
		[TypeConverterAttribute(typeof(objStringConverter))]
		[Position(1,1,1)]
		public string Elemento {
			get {
				// Each read refreshes the shared element list through Modello, so reading Elemento
				// can query the domain and change what the dropdown offers.
				this.getElementiComputo();
				if (!Object.Equals(_ListofElementiComputo,null) && (_ListofElementiComputo.Length>0)) {
					return this.getCheckString("Elemento",_ListofElementiComputo[0]);
				}
				return "(non assegnato)";
			}
			set { this.setVar("Elemento", value); }
		}
		// proprietà Articolo

		[Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
		[Description("Articolo\nLasciare vuoto se le tipologie degli elementi fanno riferimento diretto o indiretto ad un articolo")]
		[Category("A) Generale")]
		[Refresh(true,false,false)]
		public string Articolo {
			get { return this.getVarS("Articolo"); }
			set { this.setVar("Articolo", value); }
		}
		// proprietà Descrizione
		[Description("Descrizione")]
		[Category("A) Generale")]
		public string Descrizione {
			get {
				// Read-only: the text is looked up from the price list using Articolo and written
				// back through setVarS, whose result is returned.
				string Descrizione = csiVoceElencoPrezzi.getDescrizioneEP(component, this.Articolo);
				return this.setVarS("Descrizione", Descrizione);
			}
		}
		// proprietà Unità
		[Description("Udm")]
		[Category("A) Generale")]
		public string Udm {
			get {
				// Resolved from Articolo the same way as Descrizione.
				string udm = csiVoceElencoPrezzi.getUdmEP(component,this.Articolo);
				return this.setVarS("Udm", udm);
			}
		}
		// proprietà Disabilitato
		[Description("Criterio disabilitato")]
		[Category("A) Generale")]
		[Extended(true)]
		[TypeConverterAttribute(typeof(edsBooleanConverter))]
		public bool Disabilitato {
			get { return this.getVarB("Disabilitato"); } 
			set { this.setVar("Disabilitato", value); }
		}
		// proprietà Filtro
		[Description("Filtro da applicare\nLasciare vuoto per includere tutti gli elementi dello stesso tipo.\nVisualizzare l'help")]
		[Category("A) Generale")]
		public string Filtro {
			get { return this.getVarS("Filtro"); }
			set { this.setVar("Filtro", value); }
		}
		// proprietà Qta
		[Description("Espressione usata per definire la quantità\nimmettere 1 per la quantità singola\nimmettere ad esempio Lunghezza per una condotta\nVisualizzare l'help")]
		[Category("A) Generale")]
		public string Qtà {
			get { return this.getVarS("Qtà"); }
			set { this.setVar("Qtà", value); }
		}
		// proprietà Categoria
		[Description("Categoria")]
		[Category("A) Generale")]
		[TypeConverterAttribute(typeof(objStringConverter))]
		public string Categoria {
			get {
				// If no category list has been loaded, the raw stored value is returned without
				// passing it through getCheckString.
				if (Object.Equals(_ListofCategorie,null) || (_ListofCategorie.Length == 0)) {
					return this.getVarS("Categoria");
				}
				return this.getCheckString("Categoria",_ListofCategorie[0]);
			}
			set { this.setVar("Categoria", value); }
		}
	}
    /// <summary>
    /// One measured row of a Computo entry, linked to a csiVoceComputo and carrying the four
    /// factors that getQta multiplies.
    /// </summary>
    public class csiRigoComputo : csiObject {
        // costruttore
        public csiRigoComputo(csiComponent component):base(component, 0) { }
		public csiRigoComputo(csiComponent component, int index):base(component,index) { }
		public csiRigoComputo(csiComponent component, int index, bool bInit):base(component,index) { }
		public override string objectName() { return "RigoComputo"; }
        public override string objectListName() { return "Righi Computo"; }
		// descrizione dell'oggetto
		public override int csiType() { return 103; }
		// controllo
		public override csiCheck getCheck(checkMode mode) { return csiCheck.getTrue(); }
		public override int getIcon(int mode) { return 0x0108; }
        /// <summary>
        /// Always creates a new row, with no lookup for an existing one. Link stores voce.getLink()
        /// so the row belongs to that voce.
        /// </summary>
        public static csiRigoComputo add(csiComponent component,csiVoceComputo voce, string Descrizione, double nps, double lung, double larg, double alt) {
			csiRigoComputo rc = new csiRigoComputo(component);
            rc.createDataRow();
            rc.setDefault();
            rc.Link = voce.getLink();
            rc.Descrizione = Descrizione;
            rc.NPS = nps;
            rc.Lung = lung;
            rc.Larg = larg;
            rc.Alt = alt;
            component.addNewObject(rc);
            return rc;
        }
        // ritorna la quantità 
        public double getQta() {
            double Qta = 1.0;
            if (this.NPS != 0.0) Qta = Qta * this.NPS;
            if (this.Lung != 0.0) Qta = Qta * this.Lung;
            if (this.Larg != 0.0) Qta = Qta * this.Larg;
            if (this.Alt != 0.0) Qta = Qta * this.Alt;
            if ((this.NPS == 0.0) && (this.Lung == 0.0) && (this.Larg == 0.0) && (this.Alt == 0.0)) Qta = 0.0;
            return System.Math.Round(Qta,2);
        }

		[Editor(typeof(edsTextEditor),typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Descrizione")]
		[Category("A) Generale")]
		public string Descrizione {
			get { return this.getVarS("Descrizione"); }
			set { this.setVar("Descrizione", value); }
		}

		// proprietà NPS
		[DisplayName("Numero di parti simili")]
		[Description("Numero di parti simili")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(3)]
		public double NPS {
			get { return this.getVarD("NPS"); }
			set { this.setVar("NPS", value); }
		}
		// proprietà Lung
		[DisplayName("Lunghezza")]
		[Description("Lunghezza")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(3)]
		public double Lung {
			get { return this.getVarD("Lung"); }
			set { this.setVar("Lung", value);}
		}
		// proprietà Larg
		[DisplayName("Larghezza")]
		[Description("Larghezza")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(3)]
		public double Larg {
			get { return this.getVarD("Larg"); }
			set { this.setVar("Larg", value);}
		}
		// proprietà Alt
		[DisplayName("Altezza/Peso")]
		[Description("Altezza/Peso")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(3)]
		public double Alt {
			get { return this.getVarD("Alt"); }
			set { this.setVar("Alt", value);}
		}
		// proprietà Qta
		[DisplayName("Quantità")]
		[Description("Quantità")]
		[Category("A) Generale")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(3)]
		public double Qta {
			// Recomputed from the dimensions on every read and saved through setVarD, so the
			// stored Qta follows the latest values.
			get { double Qta = this.getQta();
				  return this.setVarD("Qta", Qta); }
		}
	}
}
