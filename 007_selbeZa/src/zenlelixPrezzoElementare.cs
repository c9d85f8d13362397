/*
 * Keeps an elementary price-list entry (category, article code, description, unit and price) as
 * variables of a component data row, and moves such entries in and out of files. loadExternalData
 * picks a loader by extension. XPWE files become category and price-list objects of other types,
 * while XML and CSV files become entries of this type; saveExternalData writes CSV in the
 * four-field layout that loadCSV reads. The static add updates the entry with the given Articolo
 * or creates a new one, and updatePrezzi scales by a percentage the Prezzo of every entry that
 * matches a filter.
 */
using System;
using System.IO;
using System.Xml;

namespace selbeZa
{
    public class csiPrezzoElementare : csiObject
    {
        public csiPrezzoElementare(csiComponent component) : base(component, 0) { }
        /// <summary>
        /// The index constructor always runs init; the three-argument one runs it only when bIndex
        /// is true.
        /// </summary>
        public csiPrezzoElementare(csiComponent component, int index) : base(component, index) { init(); }
        public csiPrezzoElementare(csiComponent component, int index, bool bIndex) : base(component, index)
        {
            if (bIndex) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }
        public override string objectName() { return "PrezzoElementare"; }
        public override string objectListName() { return "PrezziElementari"; }

        public override string getName()
        {
            return Descrizione;
        }
        public override int csiType() { return 131; }
        public override int getIcon(int mode) { return 259; }

        public override bool canLoadExternalData(int mode)
        {
            if (mode == 0) return true;
            return false;
        }
        public override string getFilterImportData(int mode)
        {
            // Import accepts CSV/TXT, XML and XPWE, while export offers only CSV/TXT.
            return "File CSV|*.csv;*.txt|File xml|*.xml|File XPWE|*.xpwe";
        }

        public override bool canSaveExternalData(int mode)
        {
            if (mode == 0) return true;
            return false;
        }

        public override string getFilterExportData(int mode)
        {
            return "File CSV|*.csv;*.txt";
        }

        /// <summary>
        /// On insert, an Articolo already present among type-131 objects fails first. In any mode
        /// an empty Articolo fails; otherwise the check passes.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && component.getDataCount(csiType(), "Articolo", Articolo) > 0)
                return csiCheck.getFalse("Nome articolo già utilizzato");
            if (Articolo.Equals(""))
                return csiCheck.getFalse("Articolo non assegnato");

            return csiCheck.getTrue();
        }

        /// <summary>
        /// Returns the fixed category list, whatever the arguments.
        /// </summary>
        public override object[] getClassObjects(object selObjParent, bool bArchivio)
        {
            return _ListofCategorie;
        }


        public override string ToString()
        {
            return Descrizione;
        }

        /// <summary>
        /// Scales the Prezzo of every type-131 object that matches filter. A positive perc raises
        /// the price and anything else lowers it by |perc| percent: a price of 200 becomes 220 with
        /// perc 10, 180 with perc -10, and stays 200 with perc 0. Returns true even when no object
        /// matches.
        /// </summary>
        public static bool updatePrezzi(csiComponent component, string filter, double perc)
        {
            csiObject[] l_PrezziElementari = component.getObjects(131, filter);

            if (l_PrezziElementari != null)
            {
                foreach (csiObject prezzoElementare in l_PrezziElementari)
                {
                    double pp = prezzoElementare.getVarD("Prezzo");
                    if (perc > 0d)
                    {
                        pp = pp * (1 + (Math.Abs(perc) / 100d));
                    }
                    else
                    {
                        pp = pp * (1 - (Math.Abs(perc) / 100d));
                    }
                    prezzoElementare.setVar("Prezzo", pp);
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

        /// <summary>
        /// Looks up an entry whose Articolo equals Nome. If none exists, a new one gets a row,
        /// defaults and all fields, and is registered. Otherwise only category, description, unit
        /// and price are overwritten on the existing object. The object is returned in both cases.
        /// </summary>
        public static csiPrezzoElementare add(csiComponent component, string Nome, string Categoria, string Descrizione, string udm, double prezzo)
        {
            csiPrezzoElementare cambioVarioTabella = (csiPrezzoElementare)component.getObject(131, "Articolo", Nome);
            if (cambioVarioTabella == null)
            {
                cambioVarioTabella = new csiPrezzoElementare(component);
                cambioVarioTabella.createDataRow();
                cambioVarioTabella.setDefault();
                cambioVarioTabella.Articolo = Nome;
                cambioVarioTabella.Categoria = Categoria;
                cambioVarioTabella.Descrizione = Descrizione;
                cambioVarioTabella.UnMisura = udm;
                cambioVarioTabella.Prezzo = prezzo;
                component.addNewObject(cambioVarioTabella);
            }
            else
            {
                cambioVarioTabella.Categoria = Categoria;
                cambioVarioTabella.Descrizione = Descrizione;
                cambioVarioTabella.UnMisura = udm;
                cambioVarioTabella.Prezzo = prezzo;
            }

            return cambioVarioTabella;
        }

        /// <summary>
        /// Dispatches on a case-sensitive extension; true means a loader ran, not that anything was
        /// added. Exceptions thrown by the loaders, such as from XmlDocument.Load or the file
        /// reader, are not caught here.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
              if (filename.EndsWith(".xpwe"))
            {
                loadXPWE(filename);

            }
            else if (filename.EndsWith(".xml"))
            {
                loadXML(filename);
            }
            else if (filename.EndsWith(".csv") || filename.EndsWith(".txt"))
            {
                loadCSV(filename);
            }
            else
                return false;

            return true;

        }

        /// <summary>
        /// Two passes. The super-categories become csiCategoriaElemento objects, then the
        /// price-list items become csiVoceElencoPrezzi objects, and no csiPrezzoElementare
        /// is created. setDefault is not called and existing entries are not checked.
        /// </summary>
        public void loadXPWE(string filename)
        {
            csiObject ot;
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            XmlNodeList nodes = doc.SelectNodes("PweDocumento/PweDatiGenerali/PweDGCapitoliCategorie/PweDGSuperCategorie/DGSuperCategorieItem");
            foreach (XmlNode node in nodes)
            {
                ot = new csiCategoriaElemento(component);
                ot.createDataRow();
                // Only attributes whose name matches one of the object's properties are copied.
                // Child elements are copied next, so a child with the same name overwrites the
                // attribute value.
                foreach (XmlAttribute attr in node.Attributes)
                {
                    if (ot.getPropertyIndex(attr.Name) >= 0)
                        ot.setVar(attr.Name, attr.Value);
                }
                foreach (XmlNode subnode in node.ChildNodes)
                {
                    if (ot.getPropertyIndex(subnode.Name) >= 0)
                        ot.setVar(subnode.Name, subnode.InnerText);
                }
                component.addNewObject(ot);
            }
            nodes = doc.SelectNodes("PweDocumento/PweMisurazioni/PweElencoPrezzi/EPItem");
            foreach (XmlNode node in nodes)
            {
                ot = new csiVoceElencoPrezzi(component);
                ot.createDataRow();
                // Same copy rule as for the categories above.
                foreach (XmlAttribute attr in node.Attributes)
                {
                    if (ot.getPropertyIndex(attr.Name) >= 0)
                        ot.setVar(attr.Name, attr.Value);
                }
                foreach (XmlNode subnode in node.ChildNodes)
                {
                    if (ot.getPropertyIndex(subnode.Name) >= 0)
                        ot.setVar(subnode.Name, subnode.InnerText);
                }
                component.addNewObject(ot);
            }
        }

        public void loadXML(string filename)
        {
            // Category used when an entry has no Categoria attribute.
            string gruppo = "Varie";


            XmlDocument doc = new XmlDocument();
            doc.Load(filename);

            XmlNodeList nodes = doc.SelectNodes("ArchivioPrezziElementari");
            // A file without an ArchivioPrezziElementari root is ignored.
            if (nodes.Count == 0) return;

            component.forceCulture(true);
            XmlNodeList allnodes = doc.SelectNodes("ArchivioPrezziElementari/PrezzoElementare");
            foreach (XmlNode node in allnodes)
            {
                string Articolo = "";
                string Categoria = gruppo;
                string Descrizione = "";
                string udm = "cad";
                double prezzo = 0;
                // Fields come from attributes. Missing ones keep Categoria "Varie", an empty
                // Articolo and Descrizione, udm "cad" and a price of 0.
                foreach (XmlAttribute attr in node.Attributes)
                {
                    if (attr.Name.Equals("Articolo"))
                        Articolo = attr.Value;
                    else if (attr.Name.Equals("Categoria"))
                        Categoria = attr.Value;
                    else if (attr.Name.Equals("Descrizione"))
                        Descrizione = attr.Value;
                    else if (attr.Name.Equals("Udm"))
                        udm = attr.Value;
                    else if (attr.Name.Equals("Prezzo"))
                        prezzo = Convert.ToDouble(attr.Value);
                }
                try
                {
                    // Unlike add, this creates a new object for every entry without looking up an
                    // existing Articolo; errors while building it are swallowed.
                    csiPrezzoElementare pr = new csiPrezzoElementare(component, 0);
                    if (!(pr == null))
                    {
                        pr.createDataRow();
                        pr.setDefault();
                        pr.Categoria = Categoria;
                        pr.Articolo = Articolo;
                        pr.Descrizione = Descrizione;
                        pr.UnMisura = udm;
                        pr.Prezzo = prezzo;
                        component.addNewObject(pr);
                    }
                }
                catch { }
            }
            component.forceCulture(false);
        }

        /// <summary>
        /// Reads line by line, skipping empty lines and those starting with # or //, so the header
        /// written by saveExternalData is skipped. Only lines with exactly four ";" fields
        /// (Categoria;Descrizione;UDM;Prezzo) are used. The Articolo is a running counter, so the
        /// third accepted line reaches add as "3" and updates any existing entry with that
        /// Articolo. A failing line is skipped.
        /// </summary>
        public void loadCSV(string filename)
        {
            string line;
            int cnt = 0;
            StreamReader readFile = new StreamReader(filename);
            while ((line = readFile.ReadLine()) != null)
            {
                if (line.Equals("")) continue;
                if (line.StartsWith("#")) continue;
                if (line.StartsWith("//")) continue;
                string[] qt = line.Split(';');
                if (qt != null && qt.Length == 4)
                {
                    try
                    {
                        add(component, (++cnt).ToString(), qt[0], qt[1], qt[2], component.convertToDouble(qt[3]));

                    }
                    catch { }
                }
            }
            readFile.Close();
        }

        public override bool saveExternalData(string filename, string filter)
        {

            TextWriter tw = new StreamWriter(filename);
            tw.WriteLine("#EDS-PREZZI ELEMENTARI: Categoria;Descrizione;UDM;Prezzo");
            // Exports the type-131 objects that match filter. Each line is
            // Categoria;Descrizione;UnMisura;Prezzo with the price formatted as "0.##", so 12.5 is
            // written as 12.5 and 3 as 3; Articolo is not written.
            csiObject[] objs = component.getObjects(131, filter);
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiPrezzoElementare pr = (csiPrezzoElementare)objs[i - 1];
                    tw.WriteLine(pr.Categoria + ";" + pr.Descrizione + ";" + pr.UnMisura + ";" + pr.Prezzo.ToString("0.##"));
                }
            }
            tw.Close();

            return true;

        }


        /// <summary>
        /// Exclusive drop-downs: Categoria takes its values from _ListofCategorie and UnMisura from
        /// Prezzi._UnMisura; any other property gets null.
        /// </summary>
        private class objStringConverter : System.ComponentModel.StringConverter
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
                {
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(csiPrezzoElementare._ListofCategorie);
                }
                else if (context.PropertyDescriptor.Name.Equals("UnMisura"))
                {
                    return new System.ComponentModel.TypeConverter.StandardValuesCollection(Prezzi._UnMisura);
                }
                return null;
            }

        }
        /// <summary>
        /// The first entry is the fallback used by the Categoria getter.
        /// </summary>
        public static string[] _ListofCategorie = { "Manodopera", "Noli", "Materiali", "Trasporti" };
        [System.ComponentModel.Description("Categoria")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        [RefKey(1, "Manodopera;Noli;Materiali;Trasporti")]
        public string Categoria
        {
            get { return getCheckString("Categoria", _ListofCategorie[0]); }
            set { setVar("Categoria", value); }
        }

        [System.ComponentModel.Description("Articolo")]
        [System.ComponentModel.Category("A) Generale")]
        public string Articolo
        {
            get { return getVarS("Articolo"); }
            set { setVar("Articolo", value); }
        }

        [System.ComponentModel.Description("Descrizione")]
        [System.ComponentModel.Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [System.ComponentModel.DisplayName("Unità di misura")]
        [System.ComponentModel.Description("Unità di misura")]
        [System.ComponentModel.Category("A) Generale")]
        [System.ComponentModel.TypeConverter(typeof(objStringConverter))]
        public string UnMisura
        {
            // Falls back to the first entry of Prezzi._UnMisura.
            get { return getCheckString("UnMisura", Prezzi._UnMisura[0]); }
            set { setVar("UnMisura", value); }
        }

        [System.ComponentModel.Description("Prezzo")]
        [System.ComponentModel.Category("A) Generale")]
        public double Prezzo
        {
            get { return getVarD("Prezzo"); }
            set { setVar("Prezzo", value); }
        }
    }

}
