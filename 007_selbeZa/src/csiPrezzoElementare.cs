/*
 * Defines elementary price items (article, category, description, unit, price) together with
 * import and export of price archives. loadExternalData routes a file by extension to loadXPWE,
 * loadXML or loadCSV. The CSV path goes through the static add, which updates an item with the
 * same Articolo or creates a new one, while loadXML always creates new items. saveExternalData
 * writes the CSV layout that loadCSV reads. updatePrezzi scales by a percentage the prices of the
 * items matching a filter.
 */
namespace selbeZa
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Xml;
    using ComponentModel = System.ComponentModel;

    public class csiPrezzoElementare : csiObject
    {

        /// <summary>
        /// Categories offered in the Categoria drop-down and returned by getClassObjects. The first
        /// one is the fallback argument when reading Categoria.
        /// </summary>
        public static string[] _ListofCategorie = new string[] {"Manodopera" ,"Noli","Materiali","Trasporti"};

        /// <summary>
        /// This overload never calls init; add uses it, and loadXML uses the two-argument form.
        /// </summary>
        public csiPrezzoElementare(csiComponent component) : base(component, 0)
        {
        }

        public csiPrezzoElementare(csiComponent component, int index) : base(component, index)
        {
            this.init();
        }

        /// <summary>
        /// init runs only when bIndex is true.
        /// </summary>
        public csiPrezzoElementare(csiComponent component, int index, bool bIndex) : base(component, index)
        {
            if (bIndex) this.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override string objectName()
        {
            return "PrezzoElementare";
        }

        public override string objectListName()
        {
            return "PrezziElementari";
        }

        /// <summary>
        /// Items are named, and shown by ToString, by their Descrizione rather than their Articolo.
        /// </summary>
        public override string getName()
        {
            return this.Descrizione;
        }

        public override int csiType()
        {
            return 131;
        }

        public override int getIcon(int mode)
        {
            return (int)csiComponent.Icone.PrezzoElementare;
        }

        #region mapping importlayout

        /// <summary>
        /// Import and export are offered only for mode 0.
        /// </summary>
        public override bool canLoadExternalData(int mode)
        {
            if (mode == 0)
                return true;

            return false;
        }

        public override string getFilterImportData(int mode)
        {
            // These extensions match the dispatch in loadExternalData.
            return "File CSV|*.csv;*.txt|File xml|*.xml|File XPWE|*.xpwe";
        }

        public override bool canSaveExternalData(int mode)
        {
            if (mode == 0)
                return true;

            return false;
        }

        public override string getFilterExportData(int mode)
        {
            // Export writes only the CSV layout produced by saveExternalData.
            return "File CSV|*.csv;*.txt";
        }
        #endregion


        [Description("Categoria"), ComponentModel.Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Manodopera;Noli;Materiali;Trasporti" )]
        public string Categoria
        {
            get
            {
                return this.getCheckString("Categoria", _ListofCategorie[0]);
            }
            set
            {
                this.setVar("Categoria",value);
            }
        }

        [Description("Articolo"), ComponentModel.Category("A) Generale")]
        public string Articolo
        {
            get
            {
                return this.getVarS("Articolo");
            }
            set
            {
                this.setVar("Articolo", value);
            }
        }

        [Description("Descrizione"), ComponentModel.Category("A) Generale")]
        public string Descrizione
        {
            get
            {
                return this.getVarS("Descrizione");
            }
            set
            {
                this.setVar("Descrizione", value);
            }
        }

        [DisplayName("Unità di misura"), Description("Unità di misura"), ComponentModel.Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string UnMisura
        {
            get
            {
                // Options come from Prezzi._UnMisura, whose first entry is the fallback argument.
                return this.getCheckString("UnMisura", Prezzi._UnMisura[0]);
            }
            set
            {
                this.setVar("UnMisura",value);
            }
        }

        [Description("Prezzo"), ComponentModel.Category("A) Generale")]
        public double Prezzo
        {
            get
            {
                return this.getVarD("Prezzo");
            }
            set
            {
                this.setVar("Prezzo",value);
            }
        }

        /// <summary>
        /// On insert, the check fails if any stored PrezzoElementare already has this Articolo. In
        /// any mode an empty Articolo fails. When both apply on insert, the duplicate message wins.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            if (mode == csiObject.checkMode.insert && component.getDataCount((int)csiComponent.csiType.PrezzoElementare, "Articolo", this.Articolo) > 0)
                return csiCheck.getFalse("Nome articolo già utilizzato");
            if (Articolo.Equals("")) return csiCheck.getFalse("Articolo non assegnato");

            return csiCheck.getTrue();
        }

        /// <summary>
        /// Returns the category list whatever the arguments.
        /// </summary>
        public override object[] getClassObjects(object selObjParent ,bool bArchivio)
        {
            Object[] Cats = _ListofCategorie;
            return Cats;
        }
        public override string ToString()
        {
            return this.Descrizione ;
        }

        // funzioni di utilità statiche
        // aggiorna i prezzi elementari che corrispondono ad un filtro del db
        public static bool updatePrezzi(csiComponent component, string filter, double perc)
        {
            // Each matching price is multiplied by 1 + |perc|/100 when perc is positive and by 1 −
            // |perc|/100 otherwise. For example, 10 turns 200 into 220, -10 turns 200 into 180,
            // and 0 leaves it unchanged. The result is true even when nothing matches.
            csiObject[] objs = component.getObjects((int)csiComponent.csiType.PrezzoElementare, filter);
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    double dOld = obj.getVarD("Prezzo");

                    if (perc > 0)
                        dOld *= 1.0 + Math.Abs(perc) / 100.0;
                    else
                        dOld *= 1.0 - Math.Abs(perc) / 100.0;
                    obj.setVar("Prezzo", dOld);
                }
            }
            return true;
        }


        public static void backupPrezzi(csiComponent component)
        {
        }

        public static void restorePrezzi(csiComponent component)
        {
        }


        // crea un csiPrezzoElementare aggiungendolo al db , se l'articolo già esiste si aggiorna
        public static csiPrezzoElementare add(csiComponent component, string Nome, string Categoria, string Descrizione,
                                               string udm, double prezzo)
        {
            // Nome becomes the Articolo and is the lookup key. A new item gets its row and
            // defaults before the values and is the only case passed to addNewObject; an existing
            // one is changed in place.
            csiPrezzoElementare obj = (csiPrezzoElementare)component.getObject((int)csiComponent.csiType.PrezzoElementare, "Articolo", Nome);
            // aggiorna o aggiunge
            if (Object.Equals(obj, null))
            {
                obj = new csiPrezzoElementare (component );
                obj.createDataRow();
                obj.setDefault();
                obj.Articolo = Nome;
                obj.Categoria = Categoria;
                obj.Descrizione = Descrizione;
                obj.UnMisura = udm;
                obj.Prezzo = prezzo;
                component.addNewObject(obj);
            }
            else
            {
                obj.Categoria = Categoria;
                obj.Descrizione = Descrizione;
                obj.UnMisura = udm;
                obj.Prezzo = prezzo ;
            }



            return obj;
        }

        public override bool loadExternalData(string filename)
        {
            // Extensions are matched case-sensitively, so "PREZZI.XML" returns false. The result
            // is true once a loader has run, because the loaders return nothing and their
            // exceptions propagate to the caller.
            if (filename.EndsWith(".xpwe"))
                loadXPWE(filename);
            else if (filename.EndsWith(".xml"))
                loadXML(filename);
            else if (filename.EndsWith(".csv") || filename.EndsWith(".txt"))
                loadCSV(filename);
            else
                return false;

            return true;
        }

        // carica prezzi elementari da file xpwe
        public void loadXPWE(string filename)
        {
            int index;
            csiObject obj;

            // Reads two sections of an XPWE document: DGSuperCategorieItem nodes become
            // csiCategoriaElemento objects and EPItem nodes become csiVoceElencoPrezzi objects. No
            // csiPrezzoElementare is created here.
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);

            XmlNodeList SuperCategorieNodes = doc.SelectNodes("PweDocumento/PweDatiGenerali/PweDGCapitoliCategorie/PweDGSuperCategorie/DGSuperCategorieItem");
            foreach (XmlNode childNode in SuperCategorieNodes)
            {
                obj = new csiCategoriaElemento(component);
                obj.createDataRow();

                // Attributes, then child elements, are copied as strings into any property that
                // getPropertyIndex finds by name. A child with the same name as an attribute
                // overwrites it, and unmatched names are dropped. setDefault is not called on
                // these objects.
                foreach (XmlAttribute attrib in childNode.Attributes)
                {
                    index = obj.getPropertyIndex(attrib.Name);
                    if (index >= 0)
                        obj.setVar(attrib.Name, attrib.Value);
                }
                foreach (XmlNode child in childNode.ChildNodes)
                {
                    index = obj.getPropertyIndex(child.Name);
                    if (index >= 0)
                        obj.setVar(child.Name, child.InnerText);
                }
                component.addNewObject(obj);
            }


            SuperCategorieNodes = doc.SelectNodes("PweDocumento/PweMisurazioni/PweElencoPrezzi/EPItem");
            foreach (XmlNode childNode in SuperCategorieNodes)
            {
                obj = new csiVoceElencoPrezzi(component);
                obj.createDataRow();

                foreach (XmlAttribute attrib in childNode.Attributes)
                {
                    index = obj.getPropertyIndex(attrib.Name);
                    if (index >= 0)
                        obj.setVar(attrib.Name, attrib.Value);
                }
                foreach (XmlNode child in childNode.ChildNodes)
                {
                    index = obj.getPropertyIndex(child.Name);
                    if (index >= 0)
                        obj.setVar(child.Name, child.InnerText);
                }
                component.addNewObject(obj);
            }

        }

        public void loadXML(string filename)
        {
            string defCat = "Varie";
            XmlDocument xmlDoc = new XmlDocument();
            // Only PrezzoElementare elements under an ArchivioPrezziElementari root are read, with
            // every value taken from attributes. A document with another root loads nothing.
            xmlDoc.Load(filename);

            XmlNodeList nodeList;
            nodeList = xmlDoc.SelectNodes("ArchivioPrezziElementari");
            if (nodeList.Count == 0) return;

            // The culture forcing brackets the whole loop, so every Prezzo attribute is converted
            // while forceCulture(true) is in effect.
            component.forceCulture(true);

            nodeList = xmlDoc.SelectNodes("ArchivioPrezziElementari/PrezzoElementare");
            foreach (XmlNode node in nodeList)
            {
                // Missing attributes fall back to category "Varie", unit "cad", price 0, and an
                // empty article and description.
                string Articolo = "";
                string Categoria = defCat;
                string Descrizione = "";
                string Udm = "cad";
                double Prezzo = 0;

                foreach (XmlAttribute attrib in node.Attributes)
                {
                    if (Object.Equals(attrib.Name, "Articolo")) Articolo = attrib.Value;
                    else if (Object.Equals(attrib.Name, "Categoria")) Categoria = attrib.Value;
                    else if (Object.Equals(attrib.Name, "Descrizione")) Descrizione = attrib.Value;
                    else if (Object.Equals(attrib.Name, "Udm")) Udm = attrib.Value;
                    else if (Object.Equals(attrib.Name, "Prezzo")) Prezzo = System.Convert.ToDouble(attrib.Value);
                    
                }
                try
                {
                    // Each element becomes a new object even if its Articolo already exists,
                    // unlike add. A failure on one element is swallowed and the loop goes on.
                    csiPrezzoElementare obj = new csiPrezzoElementare(component, 0);
                    if (!Object.Equals(obj, null))
                    {
                        obj.createDataRow();
                        obj.setDefault();
                        obj.Categoria = Categoria;
                        obj.Articolo = Articolo;
                        obj.Descrizione = Descrizione;
                        obj.UnMisura = Udm;


                        obj.Prezzo = Prezzo;

                        component.addNewObject(obj);
                    }
                }
                catch { };
            }
            component.forceCulture(false);
        }



        // carica prezzi elementari da file csv
        public void loadCSV(string filename)
        {
            string Line;
            int objadd = 0;

            // Expects Categoria;Descrizione;UDM;Prezzo lines. Blank lines, lines starting with #
            // or //, and lines that do not split into exactly four fields are skipped.
            StreamReader reader = new StreamReader(filename);
            while (!Object.Equals(Line = reader.ReadLine(), null))
            {
                if (Line.Equals("") || Line.StartsWith("#")) continue;

                if (Line.StartsWith("//")) continue;


                string[] saLine = Line.Split(new char[] { ';' } );
                if (Object.Equals(saLine, null)) continue;

                if (saLine.Length == 4) {
                    try {
                        // The Articolo passed to add is a running counter, "1", "2", … in file
                        // order. Because add matches on Articolo, importing into an archive that
                        // already holds these articles updates them. The counter is incremented
                        // before the price is converted, so a row whose conversion throws still
                        // uses up a number and is skipped alone.
                        add(component, (++objadd).ToString(), saLine[0], saLine[1], saLine[2], component.convertToDouble(saLine[3]));
                    } catch {
                        continue; }
                    };
                }
            reader.Close();
        }

        public override bool saveExternalData(string filename, string filter)
        {

            // Writes a # header line, then one Categoria;Descrizione;UDM;Prezzo line per item
            // matching filter, the four fields loadCSV reads. Articolo is not written, so a
            // re-import numbers the items from 1 again.
            StreamWriter writer = new StreamWriter(filename);
            writer.WriteLine("#EDS-PREZZI ELEMENTARI: Categoria;Descrizione;UDM;Prezzo");

            csiObject[] objs = component.getObjects((int)csiComponent.csiType.PrezzoElementare, filter);
            if (!Object.Equals(objs, null))
            {
                for (int iObj = 1; iObj <= objs.Length; iObj++)
                {
                    csiPrezzoElementare po = (csiPrezzoElementare)objs[iObj - 1];

                    // The "0.##" format rounds to at most two decimals and drops trailing zeros,
                    // so a price of 7.0 is written as 7.
                    writer.WriteLine(po.Categoria + ";" + po.Descrizione + ";" + po.UnMisura + ";" + po.Prezzo.ToString("0.##"));
                }
            }
            writer.Close();

            return true;
        }


        /// <summary>
        /// Supplies exclusive drop-down lists: Categoria gets _ListofCategorie and UnMisura gets
        /// Prezzi._UnMisura. Any other property gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;

            }
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return true;
            }
            public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {

                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiPrezzoElementare._ListofCategorie);

                if (context.PropertyDescriptor.Name.Equals("UnMisura"))
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(Prezzi._UnMisura);

                return null;
            }



        }

    }
}
