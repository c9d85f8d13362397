/*
 * Models two kinds of records held by a csiComponent: bill-of-quantities entries (type 102) and
 * named configurations (type 156). Entries are created by add, either from explicit values or from
 * an IComputable resolved against a criterion and matched to a price list item (type 101). Their
 * quantities can be recomputed from linked measurement rows (type 103) through calcQta and update.
 * They are imported from semicolon-separated text and exported either as CSV or as an XML document
 * that links price list items, entries and measurement rows by ID. The static category list is
 * rebuilt by every entry's init and read by the nested converter. Configurations offer three
 * commands; the comparison command calculates the base model and then each configuration, storing
 * result sets by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Xml;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Threading.Tasks;

namespace selbeZa
{
    public class csiVoceComputo : csiObject
    {      
        /// <summary>
        /// Shared by all entries and rebuilt on every init: slot 0 holds the "(non assegnato)"
        /// placeholder and the following slots hold category descriptions from table 121;
        /// objStringConverter offers whatever the last init stored here.
        /// </summary>
        public static string[] _ListofCategorie;
        
        /// <summary>
        /// Refilled by init through fillStringList from column "Articolo" of table 101; the current
        /// array is passed back in to be refreshed.
        /// </summary>
        public static String[] _ListofArticoli;
        /// <summary>
        /// Supplies a fixed drop-down for the Categoria property in a property grid; because values
        /// are exclusive, only listed entries can be chosen.
        /// </summary>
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
                // Only the Categoria property gets the shared category list; for any other
                // property the method returns null, so no list is offered.
                if (context.PropertyDescriptor.Name.Equals("Categoria"))
                    return new TypeConverter.StandardValuesCollection(csiVoceComputo._ListofCategorie);
                return null;
            }
        }

        /// <summary>
        /// Passes index 0 and skips init; add uses this form and then creates its own data row and
        /// calls setDefault.
        /// </summary>
        public csiVoceComputo(csiComponent component)
            : base(component, 0)
        {

        }

        public csiVoceComputo(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Lets the caller decide whether init runs now or later.
        /// </summary>
        public csiVoceComputo(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // The next free value of column "Num" for type 102 becomes the order number; it must
            // convert to a 16-bit integer.
            Num = Convert.ToInt16(component.getNextName(csiType(), "Num", ""));
        }

        public override void init()
        {
            base.init();
            // A number is assigned only when none is set yet, so entries that already have one
            // keep it.
            if (Num == 0)
                Num = Convert.ToInt16(component.getNextName(csiType(), "Num", ""));
            DataTable cats = component.getDataTable(121);
            // Sized one larger than the row count to make room for the placeholder: with three
            // category rows the array has four slots and the loop copies row c-1 into slot c, so
            // slots 1 to 3 hold the descriptions.
            _ListofCategorie = new string[cats.Rows.Count + 1];
            _ListofCategorie[0] = "(non assegnato)";
            if (!object.Equals(cats, null))
                for (int c = 1; c <= cats.Rows.Count; c++)
                {
                    _ListofCategorie[c] = (string)cats.Rows[c - 1]["Descrizione"];
                }
            // Refreshes the article list from table 101, column "Articolo".
            _ListofArticoli = component.fillStringList(_ListofArticoli, 101, "Articolo", false);
        }

        public override string objectName()
        {
            return "VoceComputo";
        }

        public override string objectListName()
        {
            return "Computo";
        }

        /// <summary>
        /// This type code is used throughout to query, clear and export entries.
        /// </summary>
        public override int csiType()
        {
            return 102;
        }

        public override int csiParent()
        {
            return 121;
        }

        /// <summary>
        /// Pairs this entry's Categoria column with the parent's Descrizione column, the same
        /// column init copies into the category list.
        /// </summary>
        public override string[] csiParentRelation()
        {
            return new String[] { "Categoria", "Descrizione" };
        }

        public override int getIcon(int mode)
        {
            return 264;
        }

        /// <summary>
        /// Entries are accepted in every check mode; no field is validated.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            return csiCheck.getTrue();
        }

        /// <summary>
        /// For the Articolo field, opens a selection list over table 101; picking an item also
        /// overwrites Descrizione with the item's description and returns the item's code, while a
        /// cancelled selection returns an empty string. For every other field, the value passed in
        /// is returned unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Articolo"))
            {
                csiObject o = csiActionCommand.SelectByListEditor(component, this, "Seleziona dall'elenco prezzi", 101, "", true);
                if (!object.Equals(o, null))
                {
                    Descrizione = o.getVarS("Descrizione");
                    return o.getVarS("Articolo");
                }
                return "";
            }
            return value;
        }

        public override bool canSaveExternalData(int mode)
        {
            return true;
        }

        public override string getFilterExportData(int mode)
        {
            // Offers CSV/text and XPWE filters; saveExternalData chooses the writer from the
            // extension of the name the user picks.
            return "File CSV|*.csv;*.txt|File XPWE|*.xpwe";
        }

        public override string[] getHideProperties()
        {
            List<string> v_props = new List<string>(base.getHideProperties());
            // Hides the Automatica property when the extension is "computo".
            if (getExt().Equals("computo"))
                v_props.Add("Automatica");
            return v_props.ToArray();
        }

        /// <summary>
        /// When bNotAutomatic is true, every entry of type 102 is cleared; otherwise only rows
        /// whose Automatica column is "True" are removed, so entries typed in by hand survive a
        /// regeneration.
        /// </summary>
        public static new void clear(csiComponent component, bool bNotAutomatic)
        {
            if (bNotAutomatic)
                component.clearData(102);
            else
                component.clearData(102, "Automatica", "True");
        }

        /// <summary>
        /// Ensures a non-empty category exists through csiCategoriaComputo.check, then builds a
        /// fresh entry: the data row is created first, setDefault assigns the next Num, the given
        /// fields are written, and the object is registered with the component.
        /// </summary>
        public static new csiVoceComputo add(csiComponent component, string Categoria, string Articolo, string Descrizione, double qta)
        {
            if (!Categoria.Equals(""))
                csiCategoriaComputo.check(component, Categoria);

            csiVoceComputo o = new csiVoceComputo(component);
            o.createDataRow();
            o.setDefault();
            o.Articolo = Articolo;
            o.Categoria = Categoria;
            o.Descrizione = Descrizione;
            o.Quantita = qta;
            component.addNewObject(o);

            return o;
        }         

        /// <summary>
        /// Builds an entry from an object that can resolve a quantity for a criterion. Null input,
        /// a rounded quantity of zero or less, or a missing price list item each return null and
        /// add nothing.
        /// </summary>
        public static csiVoceComputo add(csiComponent component, IComputable cmp, csiCriterioComputo criterio)
        {
            if (object.Equals(cmp, null))
                return null;

            // Rounds to two decimals before the positive test: 3.14159 becomes 3.14, while 0.004
            // becomes 0 and produces no entry.
            double v_qta = Math.Round(cmp.resolveCriterioComputo(criterio),2);
            if (v_qta > 0.0)
            {
                string Categoria = criterio.Categoria;
                string Articolo = criterio.Articolo;
                csiVoceElencoPrezzi ep = null;
                // The special article "bytipologia", compared case-insensitively, asks getVoceEP
                // to pick the price list item from the object itself; that item's category and
                // article then replace the criterion's values.
                if (criterio.Articolo.ToLower().Equals("bytipologia"))
                {
                    ep = csiVoceElencoPrezzi.getVoceEP(component, cmp);
                    if (!object.Equals(ep, null))
                    {
                        Categoria = ep.Categoria;
                        Articolo = ep.Articolo;
                    }
                    else
                        return null;
                }
                else
                {
                    // Otherwise the criterion's own article code must exist in table 101, and the
                    // criterion's category is kept.
                    ep = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", criterio.Articolo);
                    if (object.Equals(ep, null))
                        return null;
                }

                // The description joins the object's type name and its own name with a dot. cmp
                // must also be a csiObject, or the cast throws InvalidCastException.
                csiVoceComputo o = add(component, Categoria, Articolo, ((csiObject)cmp).objectName() + "." + ((csiObject)cmp).getName(), v_qta);
                if (!object.Equals(o, null))
                {
                    // The unit is written with setVar because the UnMisura property has no setter.
                    o.setVar("UnMisura", ep.UnMisura);
                }
                return o;
            }
            return null;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = new Dictionary<string, csiActionCommand>();
            csiActionCommand c = null;

            c = new csiActionCommand(component, this);
            // The first command receives number 1 because the dictionary is still empty; the
            // second uses the fixed number 54 and opens the measurement rows (type 103) linked to
            // this entry through getLink.
            c.cmd = dict.Count + 1;
            c.bSend2obj = true;
            c.bRefreshView = false;
            c.title = "Aggiorna";
            c.bDataEditView = true;
            c.icon = 1087;
            c.bDataListView = true;
            dict.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.cmd = 54;
            c.ot_type = 103;
            c.link = getLink();
            c.title = "Righi di misurazione";
            c.bDataEditView = true;
            c.bDataListView = true;
            c.icon = 264;
            dict.Add(c.title, c);

            return dict;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // getCommandKey maps the action number back to a dictionary title. "Aggiorna"
            // recomputes all entries, not just this one, and every action still reaches the base
            // class afterwards.
            string name = component.getCommandKey(getCommands(), action);
            if (name.Equals("Aggiorna"))
                update(component);

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public override bool loadExternalData(string filename)
        {
            // Only names ending in ".csv" or ".txt" are read; the comparison is case-sensitive, so
            // any other ending returns false.
            if (filename.EndsWith(".csv") || filename.EndsWith(".txt"))
                loadCSV(filename);
            else
                return false;
            return true;
        }

        /// <summary>
        /// Reads one entry per line with exactly five semicolon-separated fields: article,
        /// category, description, quantity, and a fifth field that is ignored. Blank lines and
        /// lines starting with "#" or "//" are skipped, as are lines with any other field count.
        /// </summary>
        public void loadCSV(string filename)
        {            
            string s = "";
            StreamReader sr = new System.IO.StreamReader(filename);
            while (!object.Equals((s = sr.ReadLine()), null))
            {
                if (!s.Equals("") && !s.StartsWith("#") && !s.StartsWith("//"))
                {
                    string[] sArr = s.Split(';');
                    if (!object.Equals(sArr, null) && (sArr.Length == 5))
                    {
                        try
                        {
                            // Note the field order: field 1 is the category and field 0 the
                            // article. The quantity is parsed with the current culture; a line
                            // whose number fails to parse, or whose add throws, is silently
                            // dropped and reading continues.
                            add(component, sArr[1], sArr[0], sArr[2], Convert.ToDouble(sArr[3]));
                        }
                        catch { }                        
                    }
                }
            }
            sr.Close();
        }

        public override bool saveExternalData(string filename, string filter)
        {
            // Chooses the writer by case-sensitive extension; other endings write nothing.
            if (filename.EndsWith(".xpwe"))
            {
                saveXPWE(filename);
            }
            else if (filename.EndsWith(".csv") || filename.EndsWith(".txt"))
                saveCSV(filename);
            
            return false;
        }

        /// <summary>
        /// Writes one line per entry in the form Num;Descrizione;UnMisura;Quantita;Prezzo;Importo,
        /// with numbers in the current culture. Reading UnMisura, Prezzo and Importo also stores
        /// the refreshed values back into the entry. With no entries, a message is shown instead
        /// and no file is created.
        /// </summary>
        public void saveCSV(string filename)
        {
            csiObject[] objs = component.getObjects(102);
            
            if (!object.Equals(objs, null) && (objs.Length > 0))
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(filename);
                foreach (csiObject o in objs)
                {
                    csiVoceComputo voce = (o as csiVoceComputo);
                    sw.WriteLine(voce.Num.ToString() + ";" + voce.Descrizione + ";" + voce.UnMisura + ";" + voce.Quantita.ToString() + ";" + voce.Prezzo.ToString() + ";" + voce.Importo.ToString());
                }
                sw.Close();
            }
            else
                csiActionCommand.ShowMessage(component, this, "Non ci sono voci da esportare");
        }

        /// <summary>
        /// Builds an XML tree with root PweDocumento. It holds a PweDatiGenerali section of empty
        /// child elements and a PweMisurazioni section containing PweElencoPrezzi and
        /// PweVociComputo. Numbers are written with the invariant culture, so the decimal separator
        /// is always a point.
        /// </summary>
        private async Task<bool> saveXPWE(string filename)
        {
            XmlDocument doc = new XmlDocument();
            XmlDeclaration xmldecl;
            xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            // The document is still empty here, so root is null and InsertBefore appends the
            // declaration as the first node.
            XmlElement root = doc.DocumentElement;
            doc.InsertBefore(xmldecl, root);
            XmlElement genericElement1 = doc.CreateElement(string.Empty, "PweDocumento", string.Empty);
            doc.AppendChild(genericElement1);
            XmlElement dgRootElement = doc.CreateElement(string.Empty, "PweDatiGenerali", string.Empty);
            genericElement1.AppendChild(dgRootElement);
            XmlElement projectElement = doc.CreateElement(string.Empty, "PweDGProgetto", string.Empty);
            dgRootElement.AppendChild(projectElement);
            XmlElement categoriesElement = doc.CreateElement(string.Empty, "PweDGCapitoliCategorie", string.Empty);
            dgRootElement.AppendChild(categoriesElement);
            XmlElement wbsElement = doc.CreateElement(string.Empty, "PweDGWBS", string.Empty);
            dgRootElement.AppendChild(wbsElement);
            XmlElement modulesElement = doc.CreateElement(string.Empty, "PweDGModuli", string.Empty);
            dgRootElement.AppendChild(modulesElement);
            XmlElement dgConfElement = doc.CreateElement(string.Empty, "PweDGConfigurazione", string.Empty);
            dgRootElement.AppendChild(dgConfElement);
            XmlElement pweMisurazioni = doc.CreateElement(string.Empty, "PweMisurazioni", string.Empty);
            genericElement1.AppendChild(pweMisurazioni);


            csiObject[] objsComputo = component.getObjects(102);
            // Collects each distinct article code used by the entries, so that only referenced
            // price list items are exported: entries with articles A, B and A give the list [A,
            // B].
            List<string> usedItems = new List<string>();
            if (!object.Equals(objsComputo, null) && (objsComputo.Length > 0))
            {
                for (int i = 1; i <= objsComputo.Length; i++)
                {
                    csiVoceComputo _voce = (objsComputo[i - 1] as csiVoceComputo);
                    if (!usedItems.Exists(delegate (string p) { return p.Equals(_voce.Articolo); }))
                        usedItems.Add(_voce.Articolo);
                }
            }

            XmlElement elencoPrezzi = doc.CreateElement(string.Empty, "PweElencoPrezzi", string.Empty);
            csiObject[] objsElencoPrezzi = component.getObjects(101);
            pweMisurazioni.AppendChild(elencoPrezzi);
            if (!object.Equals(objsElencoPrezzi, null) && (objsElencoPrezzi.Length > 0))
            {
                for (int i = 1; i <= objsElencoPrezzi.Length; i++)
                {
                    // Each exported price list item carries its object ID as attribute ID; its
                    // children are written in the fixed order Articolo, Tariffa, DesRidotta,
                    // UnMisura, Prezzo1, with DesRidotta taken from Descrizione.
                    csiVoceElencoPrezzi _voce = (objsElencoPrezzi[i - 1] as csiVoceElencoPrezzi);
                    if (usedItems.Exists(delegate (string p) { return p.Equals(_voce.Articolo); }))
                    {
                        XmlElement epItem = doc.CreateElement("EPItem");
                        epItem.SetAttribute("ID", _voce.ID.ToString());
                        elencoPrezzi.AppendChild(epItem);

                        XmlElement epArticoloElement = doc.CreateElement("Articolo");
                        epArticoloElement.AppendChild(doc.CreateTextNode(_voce.Articolo));

                        XmlElement epTariffaElement = doc.CreateElement("Tariffa");
                        epTariffaElement.AppendChild(doc.CreateTextNode(_voce.Tariffa));

                        XmlElement epDesRidottaElement = doc.CreateElement("DesRidotta");
                        epDesRidottaElement.AppendChild(doc.CreateTextNode(_voce.Descrizione));

                        XmlElement epUnMisuraElement = doc.CreateElement("UnMisura");
                        epUnMisuraElement.AppendChild(doc.CreateTextNode(_voce.UnMisura));

                        XmlElement epPrezzo1Element = doc.CreateElement("Prezzo1");
                        epPrezzo1Element.AppendChild(doc.CreateTextNode(_voce.Prezzo.ToString(CultureInfo.InvariantCulture)));

                        epItem.AppendChild(epArticoloElement);
                        epItem.AppendChild(epTariffaElement);
                        epItem.AppendChild(epDesRidottaElement);
                        epItem.AppendChild(epUnMisuraElement);
                        epItem.AppendChild(epPrezzo1Element);
                    }
                }
            }


            XmlElement computo = doc.CreateElement(string.Empty, "PweVociComputo", string.Empty);
            pweMisurazioni.AppendChild(computo);

            if (!object.Equals(objsComputo, null) && (objsComputo.Length > 0))
            {
                for (int i = 1; i <= objsComputo.Length; i++)
                {
                    csiVoceComputo _voce = (objsComputo[i - 1] as csiVoceComputo);
                    XmlElement vcItem = doc.CreateElement("VCItem");
                    // Every entry gets a VCItem with its own ID. IDEP refers to the matching
                    // EPItem by that item's ID, and when no price list item matches, the VCItem
                    // keeps only its ID attribute.
                    vcItem.SetAttribute("ID", _voce.ID.ToString());
                    computo.AppendChild(vcItem);
                    csiObject objCorrispondenteEP = component.getObject(101, "Articolo", _voce.Articolo);
                    if (!object.Equals (objCorrispondenteEP, null))
                    {
                        XmlElement vcIDEP = doc.CreateElement("IDEP");
                        vcIDEP.AppendChild(doc.CreateTextNode(objCorrispondenteEP.ID.ToString()));

                        XmlElement vcQta = doc.CreateElement("Quantita");
                        vcQta.AppendChild(doc.CreateTextNode(_voce.Quantita.ToString(CultureInfo.InvariantCulture)));

                        vcItem.AppendChild(vcIDEP);
                        vcItem.AppendChild(vcQta);

                        // misure...
                        XmlElement vcMisureElement = doc.CreateElement(string.Empty, "PweVCMisure", string.Empty);
                        vcItem.AppendChild(vcMisureElement);
                        int nMisure = 0;
                        // All measurement rows are fetched for each entry and filtered by a Link
                        // string of the form "102.<entry ID>".
                        csiObject[] objsMisure = component.getObjects(103);
                        if (!object.Equals(objsMisure, null) && (objsMisure.Length > 0))
                        {
                            for (int m = 1; m <= objsMisure.Length; m++)
                            {
                                csiRigoComputo _misura = (objsMisure[m - 1] as csiRigoComputo);
                                if (_misura.Link.Equals(csiType() + "." + _voce.ID.ToString()))
                                {
                                    // The row fields are parsed with the invariant culture, so a
                                    // point is expected as decimal separator. A value that fails
                                    // to parse stops the export before the try block around Save,
                                    // so no file is written.
                                    double nps = Convert.ToDouble(_misura.NPS, CultureInfo.InvariantCulture);
                                    double lung = Convert.ToDouble(_misura.Lung, CultureInfo.InvariantCulture);
                                    double larg = Convert.ToDouble(_misura.Larg, CultureInfo.InvariantCulture);
                                    double h = Convert.ToDouble(_misura.Alt, CultureInfo.InvariantCulture);

                                    XmlElement rgItem = doc.CreateElement("RGItem");
                                    vcMisureElement.AppendChild(rgItem);

                                    XmlElement rgDes = doc.CreateElement("Descrizione");
                                    rgDes.AppendChild(doc.CreateTextNode(_misura.Descrizione));
                                    XmlElement rgPU = doc.CreateElement("PartiUguali");
                                    // Zero values leave the element empty instead of writing 0;
                                    // the same holds for length, width and height below.
                                    if (nps != 0)
                                        rgPU.AppendChild(doc.CreateTextNode(nps.ToString(CultureInfo.InvariantCulture)));
                                    XmlElement rgLun = doc.CreateElement("Lunghezza");
                                    if (lung != 0)
                                        rgLun.AppendChild(doc.CreateTextNode(lung.ToString(CultureInfo.InvariantCulture)));
                                    XmlElement rgLar = doc.CreateElement("Larghezza");
                                    if (larg != 0)
                                        rgLar.AppendChild(doc.CreateTextNode(larg.ToString(CultureInfo.InvariantCulture)));
                                    XmlElement rgH = doc.CreateElement("HPeso");
                                    if (h != 0)
                                        rgH.AppendChild(doc.CreateTextNode(h.ToString(CultureInfo.InvariantCulture)));
                                    XmlElement rgQta = doc.CreateElement("Quantita");
                                    // Each row's Quantita holds the entry total from calcQta, so
                                    // every row of one entry carries the same number.
                                    rgQta.AppendChild(doc.CreateTextNode(_voce.calcQta().ToString(CultureInfo.InvariantCulture)));

                                    rgItem.AppendChild(rgDes);
                                    rgItem.AppendChild(rgPU);
                                    rgItem.AppendChild(rgLun);
                                    rgItem.AppendChild(rgLar);
                                    rgItem.AppendChild(rgH);
                                    rgItem.AppendChild(rgQta);
                                    nMisure++;
                                }
                            }
                        }
                        // An entry without measurement rows still gets one row: its description,
                        // and its quantity written both as Lunghezza and as Quantita (12.5 gives
                        // 12.5 in each).
                        if (nMisure == 0)
                        {
                            XmlElement rgItem = doc.CreateElement("RGItem");
                            vcMisureElement.AppendChild(rgItem);
                            XmlElement rgDes = doc.CreateElement("Descrizione");
                            rgDes.AppendChild(doc.CreateTextNode(_voce.Descrizione));
                            XmlElement rgPU = doc.CreateElement("PartiUguali");
                            XmlElement rgLun = doc.CreateElement("Lunghezza");
                            rgLun.AppendChild(doc.CreateTextNode(_voce.Quantita.ToString(CultureInfo.InvariantCulture)));
                            XmlElement rgLar = doc.CreateElement("Larghezza");
                            XmlElement rgH = doc.CreateElement("HPeso");
                            XmlElement rgQta = doc.CreateElement("Quantita");
                            rgQta.AppendChild(doc.CreateTextNode(_voce.Quantita.ToString(CultureInfo.InvariantCulture)));
                            rgItem.AppendChild(rgDes);
                            rgItem.AppendChild(rgPU);
                            rgItem.AppendChild(rgLun);
                            rgItem.AppendChild(rgLar);
                            rgItem.AppendChild(rgH);
                            rgItem.AppendChild(rgQta);
                        }
                    }
                }
            }

            // salvo..
            try
            {
                // Only errors from Save itself, such as a bad path or denied access, are turned
                // into a false result.
                doc.Save(filename);
            }
            catch
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Deletes the measurement rows whose LINK column matches this entry's link and returns how
        /// many were removed.
        /// </summary>
        public override int onRemoving()
        {
            int n = 0;
            // cancello i rigi collegati.
            n += component.removeObjects(103, "LINK", getLink());
            return n;
        }

        /// <summary>
        /// Adds up getQta of every linked measurement row: rows of 2.0 and 3.5 give 5.5. When the
        /// total is not positive, or no rows come back, the stored Quantita is returned instead, so
        /// an entry without rows keeps its own value. Every returned object must be a
        /// csiRigoComputo or the foreach cast throws.
        /// </summary>
        public double calcQta()
        {
            csiObject[] objs = component.getObjects(103, "LINK", getLink());
            if (!object.Equals(objs, null))
            {
                double qta = 0.0;
                foreach (csiRigoComputo r in objs)
                {
                    double temp = r.getQta();
                    if (temp != 0.0)
                        qta += temp;
                }
                if (qta > 0.0)
                    return qta;
                else
                    return getVarD("Quantita");
            }
            else
                return getVarD("Quantita");
        }

        /// <summary>
        /// Writes calcQta into Quantita for every entry; since calcQta falls back to the stored
        /// value, entries without measurement rows are left as they were.
        /// </summary>
        public static void update(csiComponent component)
        {
            csiObject[] objs = component.getObjects(102);
            if (!object.Equals(objs, null))
            {
                foreach (csiVoceComputo o in objs)
                {
                    o.setVar("Quantita", o.calcQta());
                }
            }
        }

        public double getPrezzo()
        {
            double p = 0.0;
            // The price comes from the price list item found by this entry's article code; with no
            // match it is 0.
            csiVoceElencoPrezzi ep = csiVoceElencoPrezzi.find(component, this.Articolo);
            if (!object.Equals(ep, null))
                p = ep.Prezzo;
            return p;
        }

        public csiObject[] getMisurazioni()
        {
            // Returns the measurement rows linked to this entry through its link value.
            return component.getObjects(103, "Link", getLink());
        }

        #region Property
        [DisplayName("Num.")]
        [Description("Numero d'ordine")]
        [Category("A) Generale")]        
        public int Num
        {
            get { return getVarI("Num"); }
            set { setVar("Num", value); }
        }

        [Description("Articolo elenco prezzi")]
        [Category("A) Generale")]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Articolo
        {
            get { return getVarS("Articolo"); }
            set { setVar("Articolo", value); }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Unità di misura")]
        [Category("A) Generale")]
        public string UnMisura
        {
            get 
            { 
                // The stored unit is used only when no price list item matches the article; a
                // matching item's unit wins. setVarS stores the result and returns it, so reading
                // the property refreshes the stored column.
                string um = getVarS("UnMisura");
                csiVoceElencoPrezzi ep = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", getVarS("Articolo"));
                if (!object.Equals(ep, null))
                    um = ep.UnMisura;
                return setVarS("UnMisura",um);
            }            
        }

        [DisplayName("Quantità")]
        [Description("Quantità")]        
        [Category("A) Generale")]        
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Quantita
        {
            get { return getVarD("Quantita"); }
            set { setVar("Quantita", value); }
        }

        [Description("Categoria")]        
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Categoria
        {
            // The fallback text is the same placeholder as slot 0 of the category list.
            get { return getCheckString("Categoria", "(non assegnato)"); }
            set { setVar("Categoria", value); }
        }

        [Description("Voce generata in modo automatico")]
        [Category("A) Generale")]
        [Extended(true)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Automatica
        {
            get { return getVarB("Automatica"); }
            set { setVar("Automatica", value); }
        }

        [Description("Prezzo")]        
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Prezzo
        {
            // Recomputed from the price list on every read and stored back through setVarD.
            get { return setVarD("Prezzo", getPrezzo()); }
        }

        [Description("Importo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Importo
        {
            // Uses the stored Quantita, not calcQta: 12.5 units at 8.00 give 100.00, which is also
            // stored.
            get { return setVarD("Importo", Quantita*getPrezzo()); }
        }
        #endregion
    }

    /// <summary>
    /// A named configuration of type 156 whose Nome must be unique among configurations and not
    /// empty.
    /// </summary>
    public class csiConfigurazione : csiObject
    {
        public csiConfigurazione(csiComponent component)
            : base(component, 0)
        {

        }

        public csiConfigurazione(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }

        public csiConfigurazione(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void init()
        {
            base.init();
            // Every initialisation makes this configuration the component's current object.
            component.setCurrentObject(this);
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "Configurazione";
        }

        public override string objectListName()
        {
            return "Configurazioni";
        }

        public override int csiType()
        {
            return 156;
        }

        public override csiCheck getCheck(checkMode mode)
        {
                // The duplicate test runs only on insert and comes first, so a duplicate empty
                // name reports "Nome già utilizzato"; an empty name fails in every mode.
                if ((mode == checkMode.insert) && (component.getDataCount(csiType(), "Nome", Nome) > 0))
                    return csiCheck.getFalse("Nome già utilizzato");
                if (Nome.Equals(""))
                    return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = new Dictionary<string, csiActionCommand>();
            csiActionCommand c = null;

            c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            // Numbers follow insertion order, giving 1, 2 and 3 for the three commands; the last
            // two set bNoObjAction.
            c.cmd = dict.Count + 1;
            c.title = "Voci della configurazione";
            c.bDataEditView = true;
            c.bDataListView = true;
            c.icon = 264;
            dict.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            c.cmd = dict.Count + 1;
            c.bNoObjAction = true;
            c.title = "Parametri da raffrontare";
            c.bDataListView = true;
            c.icon = 1037;
            dict.Add(c.title, c);

            c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            c.cmd = dict.Count + 1;
            c.bNoObjAction = true;
            c.title = "Raffronta";
            c.bDataListView = true;
            c.icon = 1055;
            dict.Add(c.title, c);

            return dict;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string name = component.getCommandKey(getCommands(), action);
            // Commands are recognised by a substring of their title, so the three titles must stay
            // distinct on "Voci", "Parametri" and "Raffronta".
            if (name.Contains("Voci"))
            {

                // From the grid editor, the item list (type 170) opens directly. Otherwise a
                // default item pre-filled with this configuration's name is registered, this
                // configuration is made current, and the view switches to type 170 filtered on
                // Configurazione.
                if (sender.GetType().Name == "frmDataGridEditor")
                    csiActionCommand.ShowListEditor(component, this, 170, "Voci di configurazione",true);
                else
                {
                    csiVoceConfigurazione v = (csiVoceConfigurazione)component.getObject(170);
                    if (!object.Equals(v, null))
                    {
                        v.createDataRow(false);
                        v.init();
                        v.setDefault();
                        v.Configurazione = this.Nome;
                        component.setDefaultObject(v);
                    }
                    component.setCurrentObject(this.csiType(), this.index);
                    csiActionCommand c = new csiActionCommand(component, this);
                    c.cmd = 1;
                    c.ot_type = 170;
                    // Single quotes are doubled so the name stays inside the filter literal: A'B
                    // becomes Configurazione='A''B'.
                    c.filter = "Configurazione='" + Nome.Replace("'", "''") + "'";
                    c.title = "Voci di configurazione";
                    c.bDataEditView = true;
                    c.bDataListView = true;
                    c.icon = 85;
                    component.switchCommand(c);
                }
                // Both the "Voci" and "Parametri" branches return without reaching the base class;
                // "Raffronta" falls through to it after running.
                return true;
            }
            if (name.Contains("Parametri"))
            {
                // Like the "Voci" branch, the object returned for type 253 gets a new row and
                // defaults and becomes the default object before the view switches to type 253.
                csiParametroConfigurazione p = (csiParametroConfigurazione)component.getObject(253);
                if (!object.Equals(p, null))
                {
                    p.createDataRow(false);
                    p.init();
                    p.setDefault();  // forzo la lettura dell'attuale model.
                    component.setDefaultObject(p);
                }
                csiActionCommand c = new csiActionCommand(component, this);
                c.cmd = 1;
                c.ot_type = 253;
                c.title = "Parametri di visualizzazione";
                c.bDataEditView = true;
                c.bDataListView = true;
                c.icon = 85;
                component.switchCommand(c);
                return true;
            }
            if (name.Contains("Raffronta"))
            {
                raffronta();
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        private void raffronta()
        {
            List<csiObjectMsgLink> msgs = new List<csiObjectMsgLink>();
            // carico il modello
            component.makeModelTable();
            string origin = "(non assegnato)";
            if (! origin.Equals("(non assegnato)"))
                component.restoreModel(origin);

            // Runs only when startResult succeeds and at least the configuration list is
            // available.
            if (component.startResult())
            {
                csiObject[] objs = component.getObjects(156);
                if (!object.Equals(objs, null))
                {
                    msgs.Add(new csiObjectMsgLink("Calcolo modello"));
                    // Result slot 0 is filled from the model calculated before any configuration
                    // is applied.
                    component.calculate(0);
                    component.retrieveResult(0); // il primo caso è sempre il modello originale.
                    // Each configuration i, in list order and starting at 1, is set, calculated
                    // and restored, and its results go to slot i: three configurations fill slots
                    // 0 to 3.
                    for (int i = 1; i <= objs.Length; i++)
                    {
                        string cfg = objs[i - 1].getVarS("Nome");
                        component.setConfigurationModel(cfg);
                        msgs.Add(new csiObjectMsgLink("Calcolo configurazione: " + cfg + "(" + objs[i - 1].getVarS("Descrizione") + ")"));
                        component.calculate(0);
                        component.restoreModel(cfg);                        
                        component.retrieveResult(i);
                    }
                    // Progress messages are collected locally and appended in one step before the
                    // comparison list (type 285) is shown.
                    component.messages.AddRange(msgs.ToArray());
                    csiActionCommand.ShowListEditor(component, this, 285, "Raffronto", false); 
                }
            }
        }

        #region Property
        [Description("Nome")]
        [Category("A) Generale")]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set
            {
                // A value rejected by checkPrimaryKey is not stored; showPrimaryKey is called and
                // the previous name remains.
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
            }
        }

        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Elemento disabilitato")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Disabilitato
        {
            get { return getVarB("Disabilitato"); }
            set { setVar("Disabilitato", value); }
        }
        #endregion
    }   
}
