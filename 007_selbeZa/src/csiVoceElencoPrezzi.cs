/*
 * Models a price-list item (category, tariff code, article, description, unit and price) whose
 * values live as named variables of a csiObject data row. Static helpers look items up by Articolo
 * and create or update them; here "" and "0" both mean no article. Categories are separate
 * csiCategoriaElencoPrezzi objects matched by description, and add and copyFrom create any that
 * are missing. A static category-name array, refilled by init, feeds the property-grid drop-down.
 * The list can be imported from and exported to semicolon-separated text or XPWE XML, and read
 * from a separate article-archive XML. Action commands open the category list and, under
 * csiTaskManager.isEI(), build items from the used tipologie.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using csiExt4;
using System.Threading.Tasks;

namespace selbeZa
{				
	public class csiVoceElencoPrezzi : csiObject
	{
		/// <summary>
		/// Turns Categoria and UnMisura into drop-down lists in the property grid. Both Supported
		/// and Exclusive return true, so only the listed values can be picked.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// The list is chosen by property name. Any other property gets null, so it has no
				// standard values.
				if (context.PropertyDescriptor.Name.Equals("Categoria"))
				{
                    return new StandardValuesCollection(csiVoceElencoPrezzi._ListofCategorie);
				}
				else if (context.PropertyDescriptor.Name.Equals("UnMisura"))
				{
					return new StandardValuesCollection(Prezzi._UnMisura);
				}

				return null;								
			}
		}

        /// <summary>
        /// Shared by all instances and replaced on every init call. It therefore holds the
        /// categories of the component that ran init last.
        /// </summary>
        public static string[] _ListofCategorie = null;										
		
		/// <summary>
		/// This constructor does not call init, so the shared category list is left as it is.
		/// </summary>
		public csiVoceElencoPrezzi(csiComponent component) : base(component, 0) { }

		public csiVoceElencoPrezzi(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiVoceElencoPrezzi(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
			{
				init();
			}			
		}

		public override void setDefault()
		{
			// Base defaults come first. Then copyFrom overwrites every field, including the
			// placeholder category, with the values of the object the component returns for this
			// type code, which serves as the template for new items.
			base.setDefault();

            Categoria = "(non assegnato)";

			copyFrom(component.getObject(csiType()));
		}

		public override void init()
		{
			base.init();

            // The current array is passed back in and the result replaces it, giving a list of the
            // Descrizione values for code 107.
            _ListofCategorie = component.fillStringList(_ListofCategorie, 107, "Descrizione", true);
		}

		// overriding
		public override string objectName()
		{
            return "VoceElencoPrezzi";
		}

		public override string objectListName()
		{
			return "Elenco Prezzi";
		}

		public override int csiType()
		{
			return (int)csiTypeCode.csiVoceElencoPrezzi;
		}

		public override int csiParent()
		{
			return (int)csiTypeCode.csiCategoriaElencoPrezzi;
		}

        public override string[] csiParentRelation()
		{
			// Links the item's Categoria to the parent category's Descrizione, the same pairing
			// named in the RefKey on Categoria.
			return new string[] {"Categoria", "Descrizione"};
		}

		public override int getIcon(int mode)
		{
			return 259;	
		}			

		public override bool canLoadExternalData(int mode)
		{
			// Import is offered only for mode 0, while export is allowed in every mode.
			if (mode == 0)
				return true;
			else return false;
		}

		public override bool canSaveExternalData(int mode)
		{
			return true;
		}

		public override string getFilterImportData(int mode)
		{
            return "File CSV|*.csv;*.txt|File XPWE|*.xpwe";
        }

        public override string getFilterExportData(int mode)
		{
            return "File CSV|*.csv;*.txt|File XPWE|*.xpwe";
        }

		public override void copyFrom(csiObject csiObj)
		{			
			// The cast throws InvalidCastException if csiObj is not a price-list item.
			csiVoceElencoPrezzi o = (csiVoceElencoPrezzi)csiObj;

			Tariffa = o.Tariffa;
			Articolo = o.Articolo;
			Categoria = o.Categoria;

			// A category is created here only when this component lacks it and the source object
			// belongs to a different component that has it. For example, copying an item in
			// category "Pozzetti" from another project adds "Pozzetti" to this one.
			if (component.getObject(csiTypeCode.csiCategoriaElencoPrezzi, "Descrizione", Categoria) == null)
			{
				if (csiObj.component != component && csiObj.component.getObject(csiTypeCode.csiCategoriaElencoPrezzi, "Descrizione", Categoria) != null) 
					csiCategoriaElencoPrezzi.add(component, Categoria);
			}

			//category
			Descrizione = o.Descrizione;
			UnMisura = o.UnMisura;
			Prezzo = o.Prezzo;
            pQta = o.pQta;
		}

        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // On insert, a duplicate Articolo is reported before an empty one. So inserting an
            // empty name while an item with an empty name already exists yields "Nome articolo già
            // utilizzato".
            if (mode == checkMode.insert && 
                component.getDataCount(csiType(),
                                        "Articolo", Articolo) > 0)
            {
                return csiCheck.getFalse("Nome articolo già utilizzato");
            }

            // In every mode other than insert, only the empty-name rule applies.
            if (Articolo.Equals(""))
            {
                return csiCheck.getFalse("Articolo non assegnato");
            }                        

            return csiCheck.getTrue();
        }

        public override string[] getHideProperties()
		{
			List<string> hp = new List<string>(base.getHideProperties());			
			// pQta is hidden on top of whatever the base class hides.
			hp.Add("pQta");			
			string[] sa = hp.ToArray();
			return sa;
		}

        public void makeStandard()
		{
			// updating element list
			component.UpdateUtilizzoTipologie();

			if (csiTaskManager.isEI())
			{
				// Makes sure both target categories exist before any item is assigned to them.
				csiCategoriaElencoPrezzi.add(component, "Tubazioni");
                csiCategoriaElencoPrezzi.add(component, "Pozzetti");
            }

			csiObject[] ot = component.getObjects((int)csiTypeCode.csiTipologia);

			if (ot != null)
			{
				foreach (csiObject o in ot)
				{
					csiTipologia t = o as csiTipologia;

					if (t.Utilizzata)
					{
                        // An item is created only when no price item matches the tipologia's Nome.
                        // Existing items are never changed here.
                        if ((csiVoceElencoPrezzi)component.getObject(csiTypeCode.csiVoceElencoPrezzi, "Nome", t.Nome) == null)
						{
							// Items are produced only for the acq extension. Condotta maps to
							// Tubazioni and PozzettoAcquedotto to Pozzetti, and other element
							// kinds leave categoria empty and are skipped.
							if (getExt().Equals(csiExt.acq.ToString()))
							{								
								string categoria = "";

								if (t.Elemento.Equals("Condotta"))
								{
									categoria = "Tubazioni";
								}
								else if (t.Elemento.Equals("PozzettoAcquedotto"))
								{
									categoria = "Pozzetti";
								}

								if (!categoria.Equals(""))
								{
									// The tipologia's name, description, unit and cost become the
									// new item's Articolo, Descrizione, UnMisura and Prezzo.
									add(component, t.Nome, categoria, t.Descrizione, t.Udm, t.Costo);
								}
							}
						}
					}
				}
			}

			else
			{
				// Shown only when getObjects returns null. An empty array creates nothing and
				// shows no message.
				csiActionCommand.ShowMessage(component, this, "Non ci sono ancora tipologie utilizzate. Non è possibile creare il computo automatico");
			}
		}

		public static string getUdmEP(csiComponent component, string voceEP)
		{
			// "" and "0" both stand for no article, and an article that is not found also yields
			// "".
			if (voceEP.Equals("") ||
				voceEP.Equals("0")) return "";

			csiVoceElencoPrezzi o = (csiVoceElencoPrezzi)component.getObject(csiTypeCode.csiVoceElencoPrezzi, "Articolo", voceEP);
			if (!Equals(o, null))
			{
				return o.UnMisura;
			}
			return "";
		}

        public static csiVoceElencoPrezzi getVoceEP(csiComponent component, IComputable cmp)
        {
            // The lookup uses the tipologia's own component, not the component argument.
            csiTipologia ot = ((csiObject)cmp).getTipologia();

            if (Equals(ot, null)) return null;

            // The tipologia's Articolo variable links it to a price item. "0" or "" means it has
            // none.
            string art = ot.getVarS("Articolo");
            if (art.Equals("0") ||
                art.Equals("")) return null;

            return (csiVoceElencoPrezzi)ot.component.getObject(csiTypeCode.csiVoceElencoPrezzi, "Articolo", art);
        }

        public static csiVoceElencoPrezzi getVoceEP(csiComponent component, csiTipologia t)
        {
            if (Equals(t, null)) return null;

            string art = t.getVarS("Articolo");
            if (art.Equals("0") ||
                art.Equals("")) return null;

            return (csiVoceElencoPrezzi)t.component.getObject(csiTypeCode.csiVoceElencoPrezzi, "Articolo", art);
        }

        /// <summary>
        /// The only overload that searches the component passed in.
        /// </summary>
        public static csiVoceElencoPrezzi getVoceEP(csiComponent component, string art)
        {
            if (art.Equals("0") ||
                art.Equals("")) return null;

            return (csiVoceElencoPrezzi)component.getObject(csiTypeCode.csiVoceElencoPrezzi, "Articolo", art);
        }

		public static string getDescrizioneEP(csiComponent component, string voceEP)
		{
			if (voceEP.Equals("") ||
				voceEP.Equals("0")) return "";

			csiVoceElencoPrezzi o = (csiVoceElencoPrezzi)component.getObject(csiTypeCode.csiVoceElencoPrezzi, "Articolo", voceEP);
			if (!Equals(o, null))
			{
				return o.Descrizione;
			}
			return "";
		}

		/// <summary>
		/// Searches this component by Articolo, then follows the cmpPrezzi chain recursively until
		/// a match is found or cmpPrezzi is null. For example, a miss in the project and a hit in
		/// its price component returns the item from the price component.
		/// </summary>
		public static csiVoceElencoPrezzi find(csiComponent component, string Name)
		{
			csiVoceElencoPrezzi o = null;
			
			o = (csiVoceElencoPrezzi)component.getObject(csiTypeCode.csiVoceElencoPrezzi, "Articolo", Name);
			if (!Equals(o, null))
			{
				return o;				
			}
			if (!Equals(component.cmpPrezzi, null))
			{
				return find(component.cmpPrezzi, Name);				
			}

			return null;
		}

        public static void clear(csiComponent component)
		{
			component.clearData((int)csiTypeCode.csiVoceElencoPrezzi);			
		}

		/// <summary>
		/// Create-only: an existing item is left untouched, and a new one keeps the category set by
		/// setDefault.
		/// </summary>
		public static void checkExists(csiComponent component, string Nome, string Descrizione, string udm, double prezzo)
		{
			csiVoceElencoPrezzi o = (csiVoceElencoPrezzi)component.getObject(csiTypeCode.csiVoceElencoPrezzi, "Articolo", Nome);
			if (Equals(o, null))
			{
				o = new csiVoceElencoPrezzi(component);
				// The data row must exist before setDefault and the setters write into it, and
				// addNewObject registers the item only after it is filled.
				o.createDataRow();
				o.setDefault(); 

				o.Articolo = Nome;
				o.Descrizione = Descrizione;
				o.UnMisura = udm;
				o.Prezzo = prezzo;

				component.addNewObject(o);
			}
		}

		// metodi appositi
		public static csiVoceElencoPrezzi add(csiComponent component, string Nome, string Categoria, string Descrizione, string udm, double prezzo)
		{
			// Acts as an upsert keyed on Articolo. A new item is created, while an existing one
			// has its category, description, unit and price overwritten and keeps its Tariffa.
			csiVoceElencoPrezzi o = (csiVoceElencoPrezzi)component.getObject(csiTypeCode.csiVoceElencoPrezzi, "Articolo", Nome);
			if (Equals(o, null))
			{
				o = new csiVoceElencoPrezzi(component);
				o.createDataRow();
				o.setDefault(); 

				o.Articolo = Nome;

				//CategoriaElencoPrezzi
				csiCategoriaElencoPrezzi.add(component, Categoria);
				o.Categoria = Categoria;

				o.Descrizione = Descrizione;
				o.UnMisura = udm;
				o.Prezzo = prezzo;

				component.addNewObject(o);
			}
			else
			{
				// verifica esistenza categoria e quindi collegamento
				csiCategoriaElencoPrezzi.add(component, Categoria);
				o.Categoria = Categoria;

				o.Descrizione = Descrizione;
				o.UnMisura = udm;
				o.Prezzo = prezzo;
			}

			return o;
		}

		//ACTION COMMAND
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Commands are keyed by title. ExecuteAction turns an action number back into a title
			// through getCommandKey, so titles must stay unique and match the strings tested
			// there.
			Dictionary<string, csiActionCommand> csiAC = new Dictionary<string, csiActionCommand>();

			csiActionCommand csiC;
			
			// PRIMO
			if (getExt().Equals(csiExt.anaprz.ToString()))
			{
				csiC = new csiActionCommand(component, this);
				csiC.bSend2obj = true;
				csiC.cmd = 1;
				csiC.ot_type = csiType();
                csiC.objID = ID;
				csiC.bDataEditView = true;
				csiC.icon = 1055;
				csiC.title = "Visualizza analisi";
				csiAC.Add(csiC.title , csiC);
			}

			csiC = new csiActionCommand(component, this);
			csiC.cmd = 1;			
			csiC.ot_type = (int)csiTypeCode.csiCategoriaElencoPrezzi;
			csiC.title = "Categorie Prezzi";
			csiC.bDataListView = true;
			csiC.bNoObjAction = true;
			csiC.bListAction = true;
			csiC.icon = 1037;
			csiAC.Add(csiC.title, csiC);

			if (csiTaskManager.isEI())
			{
				csiC = new csiActionCommand(component, this);
				csiC.bSend2obj = true;
				// The number follows the entries already added. Without the anaprz command there
				// is one entry, so cmd is 2; with it there are two, so cmd is 3.
				csiC.cmd = csiAC.Count + 1;
				csiC.ot_type = csiType();
                csiC.objID = ID;
				csiC.title = "Crea elenco da tipologie";
				csiC.bNoObjAction = true;
				csiC.bListAction = true;
				csiC.bDataListView = true;
				csiC.icon = 1056;
				csiAC.Add(csiC.title, csiC);
			}
			
			return csiAC;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The command list is rebuilt on every call to resolve the title. "Crea elenco da
			// tipologie" asks for confirmation first and counts as handled whatever the answer.
			if (component.getCommandKey(getCommands(), action).Equals("Crea elenco da tipologie"))
			{
				if (csiActionCommand.ShowQueryYesNo(component, this, "Creo un elenco dalle tipologie utilizzate?"))
				{
					makeStandard();				
				}
				return true;
			}
			else if (action == 1)
			{				
				return true;
			}

			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

        public override bool saveExternalData(string filename, string filter)
		{
            // Dispatch uses a case-sensitive suffix check, so any other extension writes nothing.
            // False is returned on every path.
            if (filename.EndsWith(".xpwe"))
            {
                saveXPWE(filename);
            }
            else if (filename.EndsWith(".csv") || filename.EndsWith(".txt"))
            {
                saveCSV(filename);
            }
            return false;
		}

		public override bool loadExternalData(string filename)
		{
			if (filename.EndsWith(".xpwe"))
			{
				loadXPWE(filename);
			}
            else if (filename.EndsWith(".csv") || filename.EndsWith(".txt"))
            {
                loadCSV(filename);
            }
            return false;
		}

        #region CSV
        /// <summary>
        /// Reads one record per line. Blank lines and lines starting with # or // are skipped,
        /// which includes the header written by saveCSV. Fields are split on ';' with no quoting,
        /// so a semicolon inside a description changes the field count. Lines with neither 5 nor 6
        /// fields are ignored.
        /// </summary>
        public void loadCSV(string filename)
        {
            string ss;
            StreamReader sr = new StreamReader(filename);

            while ((ss = sr.ReadLine()) != null)
            {
                bool isComment = false;

                if (ss.Equals("")) isComment = true;
                else if (ss.StartsWith("#")) isComment = true;
                else if (ss.StartsWith("//")) isComment = true;

                if (!isComment)
                {
                    string[] ssa = ss.Split(';');
                    if (!Equals(ssa, null))
                    {
                        if (ssa.Length == 5)
                        {
                            try
                            {
                                // The 5-field order follows add's parameters:
                                // Articolo;Categoria;Descrizione;UnMisura;Prezzo. For example,
                                // "A1;Tubazioni;Tubo;m;12" creates or updates A1. Errors on such a
                                // line are swallowed.
                                add(component, ssa[0], ssa[1], ssa[2], ssa[3], component.convertToDouble(ssa[4]));
                            }
                            catch { }
                        }
                        else if (ssa.Length == 6)
                        {
                            // The 6-field order matches the header saveCSV writes:
                            // Categoria;Tariffa;Articolo;Descrizione;UnMisura;Prezzo.
                            csiVoceElencoPrezzi o =
                                (csiVoceElencoPrezzi)component.getObject(csiTypeCode.csiVoceElencoPrezzi, 0);

                            o.createDataRow();
                            o.setDefault();

                            o.Categoria = ssa[0];
                            o.Tariffa = ssa[1];
                            o.Articolo = ssa[2];
                            o.Descrizione = ssa[3];
                            o.UnMisura = ssa[4];
                            o.Prezzo = component.convertToDouble(ssa[5]);

                            component.addNewObject(o);
                        }
                    }
                }
            }
            
            sr.Close();																				
		}

        /// <summary>
        /// Writes nothing, and creates no file, when the component has no price items.
        /// </summary>
        public void saveCSV(string filename)
        {
            csiObject[] ot = component.getObjects((int)csiTypeCode.csiVoceElencoPrezzi);

            if (!Equals(ot, null))
		    {
                if (ot.Length == 0) return;

                StreamWriter sw = new StreamWriter(filename);
                sw.WriteLine("#Categoria;Tariffa;Articolo;Descrizione;UnMisura;Prezzo");

                foreach (csiObject obj in ot)
                {
                    csiVoceElencoPrezzi vep = obj as csiVoceElencoPrezzi;
                    sw.WriteLine(vep.Categoria + ";" +
                                 vep.Tariffa + ";" + 
                                 vep.Articolo + ";" +
                                 vep.Descrizione + ";" +
                                 vep.UnMisura + ";" +
                                 ExtConvert.ToString(vep.Prezzo));
                }
                sw.Close();
		    }
        }
        #endregion

        #region XPWE
        /// <summary>
        /// Works in two passes over the XPWE document. The first builds category objects and a
        /// chapter-ID-to-description map; the second builds one item per EPItem and resolves its
        /// IDCap through that map. Returns false only when the file cannot be loaded as XML.
        /// </summary>
        public async Task<bool> loadXPWE(string filename)
		{
			int progress = 0;
			csiObject o;

			XmlDocument xmlDoc = new XmlDocument();
			try
			{				
				xmlDoc.Load(filename);
			}
			catch (System.Exception)
			{
				return false;
			}

			// A repeated chapter ID makes Dictionary.Add throw. A chapter without an ID still
			// creates its category but cannot be referenced by items.
			Dictionary<int, string> db_categ = new Dictionary<int, string>();

			//**** CATEGORIE
			component.executeProcessLabel = "Caricamento categorie";
			XmlNodeList PweCapitoli = xmlDoc.SelectNodes("PweDocumento/PweDatiGenerali/PweDGCapitoliCategorie/PweDGCapitoli/DGCapitoliItem");
			foreach (XmlNode nd in PweCapitoli)
			{				
				string DGIID = "";
                o = new csiCategoriaElencoPrezzi(component);
				o.createDataRow();
				foreach (XmlAttribute at in nd.Attributes)
				{
					if (at.Name.Equals("ID"))
					{
						DGIID = at.Value;						
					}					
				}
				foreach (XmlNode cn in nd)
				{
					if (cn.Name.Equals("DesSintetica"))
					{
						o.setVar("Descrizione", cn.InnerText);
						if (!DGIID.Equals(""))
						{
							db_categ.Add(Convert.ToInt32(DGIID), cn.InnerText);
						}
					}
				}
				component.addNewObject(o);
			}

			//*** ARTICOLI			
			component.executeProcessLabel = "Caricamento articoli";
			PweCapitoli = xmlDoc.SelectNodes("PweDocumento/PweMisurazioni/PweElencoPrezzi/EPItem");
			foreach (XmlNode nd in PweCapitoli)
			{
				string IDCap = "";
				o = new csiVoceElencoPrezzi(component);
				o.createDataRow();
				o.setDefault();

				foreach (XmlAttribute at in nd.Attributes)
				{
					// EPItem attributes are copied only when their name matches a property of the
					// item.
					if (o.getPropertyIndex(at.Name) >= 0)
					{                       
                        o.setVar(at.Name, at.Value);
					}
				}

				// The progress value is taken before progress++, so the first item reports 0. For
				// example, with 20 items the sixth reports 25 (5/20 × 100).
				component.executeProcess = Convert.ToInt32((progress * 1.0 / PweCapitoli.Count) * 100.0);
				component.executeProcessLabel = "Caricamento articoli " + progress.ToString() + "/" + PweCapitoli.Count.ToString();
				foreach (XmlNode chi in nd)
				{
					string nome = chi.Name;

					// Prezzo1 becomes Prezzo, and non-empty DesBreve, DesEstesa and DesRidotta all
					// become Descrizione, so the last non-empty one in document order wins. Other
					// child names are kept as they are.
					if (nome.Equals("Prezzo1"))
					{
                        nome = "Prezzo";
					}
                    else if (nome.Equals("Tariffa") && !chi.InnerText.Equals(""))
                    {
                        nome = "Tariffa";
                    }
                    else if (nome.Equals("DesBreve") && !chi.InnerText.Equals(""))
                    {
                        nome = "Descrizione";
                    }
                    else if (nome.Equals("DesEstesa") && !chi.InnerText.Equals(""))
                    {
                        nome = "Descrizione";
                    }
                    else if (nome.Equals("DesRidotta") && !chi.InnerText.Equals(""))
                    {
                        nome = "Descrizione";
                    }
                    else if (nome.Equals("IDSpCap") && !chi.InnerText.Equals(""))
                    {
                        string IDSpCap = chi.InnerText;
                    }
                    else if (nome.Equals("IDCap") && !chi.InnerText.Equals(""))
                    {
                        IDCap = chi.InnerText;
                    }
                    else if (nome.Equals("IDSbCap") && !chi.InnerText.Equals(""))
                    {
                        string IDSbCap = chi.InnerText;
                    }

                    // Children are written only when their (possibly renamed) name matches a
                    // property, so unknown elements are ignored.
                    if (o.getPropertyIndex(nome) >= 0)
                    {
                        o.setVar(nome, chi.InnerText);
                    }
                }

				// An item without an article name takes its tariff code as the name, keeping
				// Articolo lookups usable.
				if (o.getVar("Articolo").Equals(""))
				{
                    o.setVar("Articolo", o.getVar("Tariffa"));
                }

				// categoria
				if (!IDCap.Equals(""))
				{
					string categ;
					// IDCap must be numeric or Convert.ToInt32 throws. An ID missing from the map
					// leaves the category set by setDefault.
					if (db_categ.TryGetValue(Convert.ToInt32(IDCap), out categ))
					{
                        o.setVar("Categoria", categ);
                    }
				}
				component.addNewObject(o);
				progress++;
			}

			return true;
		}

        /// <summary>
        /// Reads an article archive. Set elements with Var="Categoria" give the default category
        /// (the last non-empty one wins), and each Articolo element becomes one item. Child
        /// elements are read after attributes and override them.
        /// </summary>
        public void loadXML(string filename)
        {
            string defCategoria = "Varie";

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(filename);

            // Returns before forceCulture is switched on when the root element is not
            // ArchivioArticoli.
            if (xmlDoc.SelectNodes("ArchivioArticoli").Count == 0) return;

            // Switched on for the parsing below and switched back off at the end of the method.
            component.forceCulture(true);

            foreach (XmlNode nd in xmlDoc.SelectNodes("ArchivioArticoli/Set"))
            {
                string attr = "";
                string val = "";

                foreach (XmlAttribute at in nd.Attributes)
                {
                    if (at.Name.Equals("Var"))
                    {
                        attr = at.Value;
                    }
                    else if (at.Name.Equals("Value"))
                    {
                        val = at.Value;
                    }
                }

                if (attr.Equals("Categoria"))
                {
                    if (!val.Equals("")) defCategoria = val;
                }
            }

            foreach (XmlNode nd in xmlDoc.SelectNodes("ArchivioArticoli/Articolo"))
            {
                string articolo = "";
                string categ = defCategoria;
                string tariffa = "";
                string descr = "";
                string descrb = "";
                string descre = "";
                string desSintetica = "";
                string udm = "cad";
                double prezzo_tot = 0.0;
                double prezzo1 = 0.0;

                foreach (XmlAttribute at in nd.Attributes)
                {
                    if (at.Name.Equals("Nome"))
                    {
                        articolo = at.Value;
                    }
                    else if (at.Name.Equals("Categoria"))
                    {
                        categ = at.Value;
                    }
                    else if (at.Name.Equals("Descrizione"))
                    {
                        descr = at.InnerText;
                    }
                    else if (at.Name.Equals("Udm"))
                    {
                        udm = at.InnerText;
                    }
                    else if (at.Name.Equals("Prezzo"))
                    {
                        prezzo_tot = Convert.ToDouble(at.InnerText);
                    }
                }

                foreach (XmlNode cn in nd)
                {
                    if (cn.Name.Equals("Tariffa"))
                    {
                        tariffa = cn.InnerText;
                    }
                    else if (cn.Name.Equals("Descrizione"))
                    {
                        descr = cn.InnerText;
                    }
                    else if (cn.Name.Equals("DesRidotta"))
                    {
                        descr = cn.InnerText;
                    }
                    else if (cn.Name.Equals("DesEstesa"))
                    {
                        descre = cn.InnerText;
                    }
                    else if (cn.Name.Equals("DesBreve"))
                    {
                        descrb = cn.InnerText;
                    }
                    else if (cn.Name.Equals("Udm"))
                    {
                        udm = cn.InnerText;
                    }
                    else if (cn.Name.Equals("Prezzo"))
                    {
                        prezzo_tot = Convert.ToDouble(cn.InnerText);
                    }
                    else if (cn.Name.Equals("Prezzo1"))
                    {
                        prezzo1 = Convert.ToDouble(cn.InnerText);
                    }
                    else if (cn.Name.Equals("Prezzo2"))
                    {
                        double prezzo2 = Convert.ToDouble(cn.InnerText);
                    }
                    else if (cn.Name.Equals("Prezzo3"))
                    {
                        double prezzo3 = Convert.ToDouble(cn.InnerText);
                    }
                    else if (cn.Name.Equals("Prezzo4"))
                    {
                        double prezzo4 = Convert.ToDouble(cn.InnerText);
                    }
                    else if (cn.Name.Equals("Prezzo5"))
                    {
                        double prezzo5 = Convert.ToDouble(cn.InnerText);
                    }
                }

                try
                {
                    csiCategoriaElencoPrezzi.check(component, categ);

                    // The description is chosen in order of preference: DesBreve, then Descrizione
                    // or DesRidotta, then DesEstesa. For example, DesBreve "Tubo" with Descrizione
                    // "Tubo PVC" gives "Tubo".
                    if (desSintetica.Equals("") && !descrb.Equals("")) desSintetica = descrb;
                    if (desSintetica.Equals("") && !descr.Equals("")) desSintetica = descr;
                    if (desSintetica.Equals("") && !descre.Equals("")) desSintetica = descre;

                    // Prezzo1 is used only when Prezzo is missing or zero. For example, Prezzo 0
                    // and Prezzo1 12 give 12.
                    if (prezzo_tot == 0.0 && prezzo1 != 0.0) prezzo_tot = prezzo1;

                    // This constructor runs init, which refreshes the shared category list for
                    // each article.
                    csiVoceElencoPrezzi o = new csiVoceElencoPrezzi(component, 0);

                    if (!Equals(o, null))
                    {
                        o.createDataRow();
                        o.setDefault();

                        o.Categoria = categ;
                        o.Articolo = articolo;
                        o.Tariffa = tariffa;
                        o.Descrizione = desSintetica;
                        o.UnMisura = udm;
                        o.Prezzo = prezzo_tot;

                        component.addNewObject(o);
                    }
                }
                catch { }
            }

            component.forceCulture(false);
        }

		/// <summary>
		/// Writes a PweDocumento with empty general-data sections and a PweElencoPrezzi that holds
		/// only the items whose Articolo is used by at least one csiVoceComputo. Returns false if
		/// saving fails.
		/// </summary>
		async Task<bool> saveXPWE(string filename)
		{
			XmlDocument xmlDoc = new XmlDocument();

			// INTESTAZIONE
			XmlDeclaration xmldecl;
			xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
			XmlElement root = xmlDoc.DocumentElement;
			// A new document has no DocumentElement yet, so this null reference makes InsertBefore
			// append the declaration as the first node.
			xmlDoc.InsertBefore(xmldecl, root);

			// ROOT NODE
			XmlElement xmlRootNode = xmlDoc.CreateElement(string.Empty, "PweDocumento", string.Empty);
			xmlDoc.AppendChild(xmlRootNode);

			// DATI GENERALI
			XmlElement xmlDGNode = xmlDoc.CreateElement(string.Empty, "PweDatiGenerali", string.Empty);
			xmlRootNode.AppendChild(xmlDGNode);

			XmlElement xmlCatAnag = xmlDoc.CreateElement(string.Empty, "PweDGProgetto", string.Empty);
			xmlDGNode.AppendChild(xmlCatAnag);
			XmlElement xmlCat = xmlDoc.CreateElement(string.Empty, "PweDGCapitoliCategorie", string.Empty);
			xmlDGNode.AppendChild(xmlCat);
			XmlElement xmlWBSCat = xmlDoc.CreateElement(string.Empty, "PweDGWBS", string.Empty);
			xmlDGNode.AppendChild(xmlWBSCat);
			XmlElement xmlModuliCat = xmlDoc.CreateElement(string.Empty, "PweDGModuli", string.Empty);
			xmlDGNode.AppendChild(xmlModuliCat);
			XmlElement xmlConfigCat = xmlDoc.CreateElement(string.Empty, "PweDGConfigurazione", string.Empty);
			xmlDGNode.AppendChild(xmlConfigCat);

			//MISURAZIONI
			XmlElement xmlMis = xmlDoc.CreateElement(string.Empty, "PweMisurazioni", string.Empty);
			xmlRootNode.AppendChild(xmlMis);

			// ESTRAZIONE VOCI USATE
			csiObject[] objVEC = component.getObjects((int)csiTypeCode.csiVoceComputo);
			// Distinct articles used by computo items. Each Exists call scans the list, so the
			// cost grows with used articles times items.
			List<string> voci_usate = new List<string>();
			if (objVEC != null)
			{
				for (int i = 1; i <= objVEC.Length; i++)
				{
					csiVoceComputo csiT = objVEC[i - 1] as csiVoceComputo;
					if (!voci_usate.Exists(p => p.Equals(csiT.Articolo)))
					{
						voci_usate.Add(csiT.Articolo);
					}
				}
			}

			XmlElement xmlEP = xmlDoc.CreateElement(string.Empty, "PweElencoPrezzi", string.Empty);
			csiObject[] objVEP = component.getObjects((int)csiTypeCode.csiVoceElencoPrezzi);
			xmlMis.AppendChild(xmlEP);
			if (objVEP != null)
			{
				for (int i = 1; i <= objVEP.Length; i++)
				{
					csiVoceElencoPrezzi csiT = objVEP[i - 1] as csiVoceElencoPrezzi;
					// Items not used in the computo are left out, so a project without computo
					// items exports an empty price list.
					if (voci_usate.Exists(p => p.Equals(csiT.Articolo)))
					{
						XmlElement xmlEPNode = xmlDoc.CreateElement("EPItem");						
						xmlEPNode.SetAttribute("ID", csiT.ID.ToString());
						xmlEP.AppendChild(xmlEPNode);

						// 1. ARTICOLO
						XmlElement xmlArticolo = xmlDoc.CreateElement("Articolo");
						xmlArticolo.AppendChild(xmlDoc.CreateTextNode(csiT.Articolo));

						// 2. TARIFFA
						XmlElement xmlTariffa = xmlDoc.CreateElement("Tariffa");
						xmlTariffa.AppendChild(xmlDoc.CreateTextNode(csiT.Tariffa));

						// 3. DESCRIZIONE BREVE
						XmlElement xmlDesBreve = xmlDoc.CreateElement("DesRidotta");
						xmlDesBreve.AppendChild(xmlDoc.CreateTextNode(csiT.Descrizione));

						// 4. UDM
						XmlElement xmlUDdMis = xmlDoc.CreateElement("UnMisura");
						xmlUDdMis.AppendChild(xmlDoc.CreateTextNode(csiT.UnMisura));

						// 5. PREZZO1
						XmlElement xmlPrezzo1 = xmlDoc.CreateElement("Prezzo1");
						// Invariant culture, so the decimal separator is always a dot.
						xmlPrezzo1.AppendChild(xmlDoc.CreateTextNode(csiT.Prezzo.ToString(CultureInfo.InvariantCulture)));

						xmlEPNode.AppendChild(xmlArticolo);
						xmlEPNode.AppendChild(xmlTariffa);
						xmlEPNode.AppendChild(xmlDesBreve);
						xmlEPNode.AppendChild(xmlUDdMis);
						xmlEPNode.AppendChild(xmlPrezzo1);
					}
				}
			}

			// SAVING
			try
			{
				xmlDoc.Save(filename);
			}
			catch
			{
				return false;
			}

			return true;
		}

		#endregion

		[System.ComponentModel.Description("Categoria")]
        [System.ComponentModel.Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(2, "CategoriaElencoPrezzi.Descrizione")]
        public string Categoria
		{
			get
			{
				// When the shared list is null or empty, the placeholder is returned without
				// reading the stored value. Otherwise the first category is passed to
				// getCheckString as the fallback.
				if (_ListofCategorie != null &&
                    _ListofCategorie.Length > 0)
                {
                    return getCheckString("Categoria", _ListofCategorie[0]);
                }
                return "(non assegnato)"; 
			}
			set
			{
				setVar("Categoria", value);						
			}
		}

		[System.ComponentModel.Description("Tariffa elenco prezzi")]
		[System.ComponentModel.Category("A) Generale")]							
		public string Tariffa
		{
			get
			{
				return getVarS("Tariffa");
			}
			set
			{				
				setVar("Tariffa", value);						
			}
		}																

		[System.ComponentModel.Description("Articolo elenco prezzi")]
		[System.ComponentModel.Category("A) Generale")]							
		public string Articolo
		{
			get
			{
				return getVarS("Articolo");
			}
			set
			{				
				setVar("Articolo", value);						
			}
		}																

		[Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [System.ComponentModel.Description("Descrizione")]
		[System.ComponentModel.Category("A) Generale")]							
		public string Descrizione
		{
			get
			{
				return getVarS("Descrizione");
			}
			set
			{				
				setVar("Descrizione", value);						
			}
		}											

		[System.ComponentModel.Description("Unità di misura")]
		[System.ComponentModel.Category("A) Generale")]	
        [TypeConverter(typeof(objStringConverter))]
        public string UnMisura
		{
			get
			{
				// The first unit in Prezzi._UnMisura is the fallback, so that array must hold at
				// least one entry.
				return getCheckString("UnMisura", Prezzi._UnMisura[0]);
			}
			set
			{
				setVar("UnMisura", value);						
			}
		}							

		[System.ComponentModel.Description("Prezzo")]
		[System.ComponentModel.Category("A) Generale")]			
        [TypeConverter(typeof(edsLibraryDoubleCultureConverter))]
        public double Prezzo
		{
			get
			{
				return getVarD("Prezzo");
			}
			set
			{
				setVar("Prezzo", value);
			}
		}

		/// <summary>
		/// Hidden through getHideProperties, marked as extended, and given position -1 for both
		/// list and property.
		/// </summary>
		[DisplayName("Numero di pezzi per quantità")]
		[System.ComponentModel.Description("Numero di pezzi per una quantità pari ad 1")]
    	[System.ComponentModel.Category("P) Produzione")]				
        [TypeConverter(typeof(edsLibraryDoubleCultureConverter))]
        [Extended(true)]
        [Position(-1, -1)]
        public double pQta
		{
			get
			{
				return getVarD("pQta");
			}
			set
			{
				setVar("pQta", value);
			}
		}		
	}
}
