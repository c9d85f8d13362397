/*
 * Builds and reports a construction bill of quantities from the component's model, using a panel
 * object plus per-category total rows. zenlelixPannelloComputo offers a command set in which
 * "Genera voci" runs generateComputo to create computo entries from enabled criteria, and
 * "Aggiorna" recomputes the category totals and summary and then caches Importo. The panel also
 * drives printing: generaRighiStampa fills print rows that printElaborato expands into a Word
 * template. It also exports its tables to one XML file, imports XPWE XML directly, or launches
 * external converter executables. zenlelixVoceCategoriaComputo.makeComputo rebuilds the
 * per-category totals from entries, price-list prices and categories, so it must run after entries
 * change.
 */
using System;
using System.Collections.Generic;


using System.Data;
using System.Drawing.Design;
using System.IO;
using System.Xml;
using System.ComponentModel;


namespace selbeZa
{
    //PANNELLO COMPUTO
    public class zenlelixPannelloComputo : zenlelixObject
    {
        /// <summary>
        /// Category names for the property grid; the letter prefixes keep the groups in A, G, S
        /// order, because the grid sorts categories alphabetically.
        /// </summary>
        public const string catRiepilogo = "A) Riepilogo";
        public const string catGenerazione = "G) Generazione automatica";
        public const string catStatistiche = "S) Statistiche";

        /// <summary>
        /// All three constructors only forward to the base; unlike zenlelixVoceCategoriaComputo,
        /// none of them calls init, and the third constructor's body does not read bInit.
        /// </summary>
        public zenlelixPannelloComputo(zenlelixComponent component) : base(component, 0) { }
        public zenlelixPannelloComputo(zenlelixComponent component, int index) : base(component, index) { }
        public zenlelixPannelloComputo(zenlelixComponent component, int index, bool bInit) : base(component, index) { }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override bool isSingle() { return true; }
        public override int getIcon(int mode) { return 0x10E; }
        public override string objectName() { return "PannelloComputo"; }
        public override string objectListName() { return "PannelliComputo"; }
        /// <summary>
        /// printElaborato uses the same type code 0xF8 to fetch the panel instance with index 1.
        /// </summary>
        public override int zenlelixType() { return 0xF8; }

        /// <summary>
        /// First the per-category totals are rebuilt, then the summary. Importo is then read from
        /// the statistics of type 102, the code whose objects azzeraVoci treats as
        /// zenlelixVoceComputo. If no statistics come back, Importo keeps its previous value.
        /// </summary>
        public virtual void update()
        {
            zenlelixVoceCategoriaComputo.makeComputo(component, 0);
            zenlelixVoceSommario.makeSommario(component, 0);

            double[] values = component.getStatisticData(102, "Importo");
            // Element 1 of the statistics array is stored as Importo, so the array must hold at
            // least two values.
            if (values != null) setVar("Importo", values[1]);
        }

        public override string[] getHideProperties()
        {
            // The base hidden list is copied and Selezione is added, so this view never shows that
            // property, even though it has its own converter below.
            List<string> hidelist = new List<string>(base.getHideProperties());
            hidelist.AddRange(new string[]{ "Selezione" });
            return hidelist.ToArray();
        }

        /// <summary>
        /// Builds a fresh dictionary keyed by title on every call, and ExecuteAction resolves an
        /// action through it. Entries with bSend2obj are handled in ExecuteAction. The navigation
        /// entries use cmd 1, or cmd 6 for "Dati progetto", together with an ot_type, and are left
        /// to the base. Titles must stay unique because Dictionary.Add throws on a duplicate key.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> commands = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand com = new zenlelixActionCommand(component, this);
            // The dictionary is still empty here, so "Aggiorna" gets cmd 1.
            com.cmd = commands.Count + 1;
            com.bSend2obj = true;
            com.bRefreshView = false;
            com.title = "Aggiorna";
            com.bDataEditView = true;
            com.icon = 0x43f;
            commands.Add(com.title, com);

            // The extension decides the set: a non-"computo" extension gets the price list,
            // criteria and generation commands, while a "computo" extension gets only "Dati
            // progetto" in their place.
            if (!getExt().Equals("computo"))
            {
                com = new zenlelixActionCommand(component, this);
                com.cmd = 1;
                com.ot_type = 101;
                com.title = "Elenco prezzi";
                com.bDataEditView = true;
                com.icon = 0x103;
                com.bRO = true;
                commands.Add(com.title, com);
            }
            else
            {
                com = new zenlelixActionCommand(component, this);
                com.cmd = 6;
                com.ot_type = 3131;
                com.objID = 1;
                com.title = "Dati progetto";
                com.bDataEditView = true;
                com.icon = 0x1DE;
                commands.Add(com.title, com);
            }


            com = new zenlelixActionCommand(component, this);
            com.cmd = 1;
            com.ot_type = 121;
            com.title = "Categorie Computo";
            com.bDataEditView = true;
            com.icon = 0x40D;
            commands.Add(com.title, com);

            if (!getExt().Equals("computo"))
            {
                com = new zenlelixActionCommand(component, this);
                com.cmd = 1;
                com.ot_type = 168;
                com.title = "Criteri computo";
                com.bDataEditView = true;
                com.icon = 0x186;
                commands.Add(com.title, com);

                com = new zenlelixActionCommand(component, this);
                com.bSend2obj = true;
                // Four entries already exist in this branch (Aggiorna, Elenco prezzi, Categorie
                // Computo, Criteri computo), so "Genera voci" gets cmd 5.
                com.cmd = commands.Count + 1;
                com.title = "Genera voci";
                com.bDataEditView = true;
                com.icon = 0x41f;
                commands.Add(com.title, com);
            }

            com = new zenlelixActionCommand(component, this);
            com.cmd = 1;
            com.ot_type = 102;
            com.title = "Voci computo";
            com.bDataEditView = true;
            com.icon = 0x10E;
            com.bRO = true;
            commands.Add(com.title, com);

            com = new zenlelixActionCommand(component, this);
            com.cmd = 1;
            com.ot_type = 122;
            com.title = "Sommario";
            com.bDataEditView = true;
            com.icon = 0x506;
            commands.Add(com.title, com);

            com = new zenlelixActionCommand(component, this);
            com.cmd = 1;
            com.ot_type = 189;
            com.title = "Capitoli";
            com.bDataEditView = true;
            com.icon = 0x72;
            commands.Add(com.title, com);

            com = new zenlelixActionCommand(component, this);
            // Its number depends on the branch taken: with the non-"computo" extension, eight
            // entries precede it, giving cmd 9; with "computo", six precede it, giving cmd 7.
            com.cmd = commands.Count + 1;
            com.bSend2obj = true;
            com.ot_type = zenlelixType();
            com.objID = ID;
            com.title = "Azzera voci";
            com.bDataTreeView = false;
            commands.Add(com.title, com);


            return commands;
        }

        /// <summary>
        /// The action number is turned back into a command title through the same dictionary.
        /// "Aggiorna" and "Genera voci" run their work and then still fall through to
        /// base.ExecuteAction. The EXCEL and "Azzera voci" branches return true and never reach the
        /// base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            String svalue = component.getCommandKey(getCommands(), action);

            // Matching is exact and case-sensitive on the title strings set in getCommands.
            if (svalue.Equals("Aggiorna"))
            {
                update();
            }

            else if (svalue.Equals("Genera voci"))
            {
                makeVoci();
            }
            else if (svalue.Contains("EXCEL"))
            {
                // The component is saved before the dialog. The export runs only when a non-empty
                // file name comes back, which excludes a cancelled or empty dialog.
                component.Save();
                String _filename = zenlelixActionCommand.SaveFileDialog(component, sender, "Salva file", "File Excel|*.xls");
                if (!Object.Equals(_filename, null) && !_filename.Equals(""))
                {
                    zenlelixActionCommand.exportExcel(component, this, 0);
                }

                return true;
            }

            else if (svalue.Contains("Azzera voci"))
            {
                // Entries are reset only after the user confirms; a "no" still returns true.
                if (zenlelixActionCommand.ShowQueryYesNo(component, this, "Sei sicuro di voler azzerare le voci?"))
                    azzeraVoci();

                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Clears the existing entries, then walks every criterion of type 168, the type behind the
        /// "Criteri computo" command. Each criterion gives a list of model objects, and those
        /// objects become computo entries with attached rows. If bEsploraDati is true, the objects
        /// come from type 210 matched on Tipo instead of the criterion's own element type. At the
        /// end, entry quantities, the summary and the category totals are recomputed.
        /// </summary>
        public static void generateComputo(zenlelixComponent component, bool bEsploraDati)
        {
            component.addCommentMessage("Generazione computo");
            // Existing entries are cleared before the criteria list is checked, so an empty
            // criteria list leaves the model with no entries.
            zenlelixVoceComputo.clear(component, false);
            zenlelixObject[] criteriolist = component.getObjects(168);

            if (criteriolist != null && criteriolist.Length > 0)
            {
                foreach (zenlelixObject obj in criteriolist)
                {
                    zenlelixCriterioComputo criterio = (zenlelixCriterioComputo)obj;
                    if (criterio.Disabilitato)
                    {
                        component.addCommentMessage("Criterio <" + criterio.Descrizione + "> disabilitato");
                        continue;
                    }
                    // A criterion is skipped silently when it has no target component, or when its
                    // element name does not resolve to a positive type code.
                    zenlelixComponent targetcomponent = criterio.getComponent();
                    if (targetcomponent == null) continue;
                    int targetype = targetcomponent.getZenlelixTypeByName(criterio.Elemento);
                    if (targetype <= 0) continue;
                    string _filter = criterio.Filtro;
                    zenlelixObject[] _familylist = null;
                    zenlelixVoceComputo _voce = null;
                    zenlelixRigoComputo _rigo = null;

                    component.addCommentMessage("GENERAZIONI VOCI CRITERIO <" + criterio.Descrizione + "> Filtro <" + criterio.Filtro + ">");

                    if (!bEsploraDati)
                    {
                        // A non-empty Filtro limits the objects to that filter; an empty one takes
                        // every object of the target type.
                        if (!criterio.Filtro.Equals("")) _familylist = targetcomponent.getObjects(targetype, criterio.Filtro);
                        else _familylist = targetcomponent.getObjects(targetype);
                        if (_familylist == null)
                        {
                            component.addCommentMessage("Non esistono elementi da computare!");
                            continue;
                        }
                    }
                    else
                    {
                        // In data-exploration mode the objects are those of type 210 whose Tipo
                        // equals the criterion's Elemento, and Filtro is not used.
                        _familylist = targetcomponent.getObjects(210, "Tipo", criterio.Elemento);
                        if (_familylist == null)
                            continue;
                    }
                    // With no article on the criterion, entries are derived from each object's
                    // tipologia. Otherwise a single price article is used for all objects, or one
                    // entry per object in exploration mode.
                    if (criterio.Articolo.ToLower().Equals(""))
                    {
                        List<zenlelixTipologia> templist = new List<zenlelixTipologia>();
                        foreach (zenlelixObject _obj in _familylist)
                            if (!_obj.isDisabilitato())
                            {
                                zenlelixTipologia tip = _obj.getTipologia();
                                if (tip != null)
                                {
                                    // Every object reaching here is cast to IComputable, so a list
                                    // holding other object types throws InvalidCastException.
                                    string _art = ((IComputable)_obj).getArticolo();
                                    if (!_art.Equals(""))
                                    {
                                        // A tipologia is kept only if no tipologia already
                                        // collected has an Articolo equal to this object's
                                        // article. Example: two walls whose article is the same
                                        // value that their shared tipologia carries add that
                                        // tipologia once, so the second pass later creates a
                                        // single entry with two rows.
                                        if (templist.Find(delegate(zenlelixTipologia p) { return p.Articolo.Equals(_art); }) == null)
                                            templist.Add(tip);
                                    }
                                    else
                                    {
                                        // An object without its own article gets an entry right
                                        // away: the price entry is found by tipologia name, and
                                        // the entry gets a rigo for this object alone.
                                        zenlelixVoceElencoPrezzi prezzo = zenlelixVoceElencoPrezzi.getVoceEP(component, tip.Nome);
                                        if (prezzo != null)
                                        {
                                            _voce = zenlelixVoceComputo.add(component, criterio.Categoria, prezzo.Articolo, prezzo.Descrizione, 0.00);
                                            if (_voce != null)
                                            {
                                                _voce.Automatica = true;
                                                _rigo = ((IComputable)_obj).addRigoComputo(component, _voce, criterio);
                                            }
                                        }
                                    }
                                }
                            }

                        // Second pass: one entry is created per collected tipologia, priced
                        // through the price list. A rigo is then attached for each enabled object
                        // whose tipologia has the same Nome.
                        foreach (zenlelixTipologia tip in templist)
                        {
                            zenlelixVoceElencoPrezzi prezzo = zenlelixVoceElencoPrezzi.getVoceEP(component, tip);
                            if (prezzo != null)
                            {
                                _voce = zenlelixVoceComputo.add(component, criterio.Categoria, prezzo.Articolo, prezzo.Descrizione, 0.00);
                                if (_voce != null)
                                {
                                    _voce.Automatica = true;
                                    foreach (zenlelixObject _obj in _familylist)
                                        if (!_obj.isDisabilitato())
                                        {
                                            zenlelixTipologia tip2 = _obj.getTipologia();
                                            if (tip2 != null)
                                            {
                                                if (tip2.Nome.Equals(tip.Nome))
                                                    _rigo = ((IComputable)_obj).addRigoComputo(component, _voce, criterio);
                                            }
                                        }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With a fixed article, one entry is created from that price list item and
                        // every enabled object gets a rigo on it. Disabled objects are only
                        // reported in the comment log.
                        if (!bEsploraDati)
                        {
                            zenlelixVoceElencoPrezzi prezzo = zenlelixVoceElencoPrezzi.getVoceEP(component, criterio.Articolo);
                            if (prezzo != null)
                            {
                                _voce = zenlelixVoceComputo.add(component, criterio.Categoria, prezzo.Articolo, prezzo.Descrizione, 0.00);
                                if (_voce != null)
                                {
                                    _voce.Automatica = true;
                                    foreach (zenlelixObject _obj in _familylist)
                                        if (!_obj.isDisabilitato())
                                        {
                                            _rigo = ((IComputable)_obj).addRigoComputo(component, _voce, criterio);
                                        }
                                        else
                                            component.addCommentMessage("Elemento <" + _obj.getName() + "> disabilitato");
                                }
                            }
                        }
                        else // genera dati voci
                        {
                            // In exploration mode with a fixed article, each enabled object
                            // creates its own entry through the IComputable overload, and the
                            // criterion's article is not looked up.
                            foreach (zenlelixObject _obj in _familylist)
                            if (!_obj.isDisabilitato())
                            {
                                _voce = zenlelixVoceComputo.add(component, (IComputable)_obj, criterio);
                                if (_voce != null) _voce.Automatica = true;
                            }

                        }
                    }
                }
            }
            else
            {
                // This early return skips the final recompute, so the summary and category totals
                // keep whatever they held before.
                zenlelixActionCommand.ShowMessage(component, component, "Non esistono criteri per la generazione delle voci!");
                return;
            }
            // Reports the count of type 102 objects after all criteria have run.
            component.addCommentMessage("generate " + component.getDataCount(102).ToString() + " voci");

            // Entry quantities are updated first, so that the summary and the category totals are
            // built from current quantities.
            zenlelixVoceComputo.update(component);
            zenlelixVoceSommario.makeSommario(component, 0);
            zenlelixVoceCategoriaComputo.makeComputo(component, 0);
        }

        /// <summary>
        /// Zeroes the measures of every rigo of type 103 and the Quantita of every entry of type
        /// 102, then calls update to rebuild the totals and Importo. The full rigo list is fetched
        /// and reset again on each pass of the outer loop, so every rigo is reset whichever entry
        /// it belongs to.
        /// </summary>
        public void azzeraVoci()
        {
            zenlelixObject[] vocilist = component.getObjects(102);
            if (vocilist != null)
            {
                foreach (zenlelixObject vobj in vocilist)
                {
                    zenlelixVoceComputo voce = vobj as zenlelixVoceComputo;
                    zenlelixObject[] righilist = component.getObjects(103);
                    if (righilist != null)
                    {
                        foreach (zenlelixObject robj in righilist)
                        {
                            zenlelixRigoComputo rigo = robj as zenlelixRigoComputo;
                            rigo.NPS = 0;
                            rigo.Lung = 0;
                            rigo.Larg = 0;
                            rigo.Alt = 0;

                            // NPS, Lung, Larg and Alt are zeroed first, so the Qta stored here is
                            // the value getQta derives from those zeroed measures.
                            rigo.setVar("Qta", rigo.getQta());
                        }
                    }
                    voce.Quantita = 0;
                }
            }
            update();
        }
        /// <summary>
        /// Exploration mode is on only when Selezione exactly equals the second choice, "Esplora
        /// dati"; any other value, including the default, generates from the whole model.
        /// </summary>
        public void makeVoci()
        {
            bool bEsploraDati = false;
            bEsploraDati = Selezione.Equals(_ListofSelezione[1]);
            generateComputo(component, bEsploraDati);

            // Importo is refreshed here from the statistics of type 122, the sommario type, rather
            // than type 102 as in update; nothing changes if the result is null.
            double[] values = component.getStatisticData(122, "Importo");
            if (values != null) setVar("Importo", values[1]);
        }

        /// <summary>
        /// Clears type 292 and then asks zenlelixPrintRigoComputo.add for the print rows of each
        /// entry, numbering the entries from 1. Each call gets the number of rows already produced
        /// and the running sum of earlier entries' Importo.
        /// </summary>
        public void generaRighiStampa(string tipo)
        {
            component.clearData(292);
            zenlelixObject[] voci = component.getObjects(102);
            if (voci != null)
            {
                int exitrows = 0;
                double precimporto = 0;
                // Example: if entry 1 yields 3 rows and has Importo 100, entry 2 is called with
                // exitrows 3 and precimporto 100. An entry that yields null adds neither rows nor
                // its amount.
                for (int i = 1; i <= voci.Length; i++)
                {
                    zenlelixVoceComputo voce = voci[i - 1] as zenlelixVoceComputo;
                    zenlelixObject[] righi = zenlelixPrintRigoComputo.add(component, voce, i, exitrows, precimporto);
                    if (righi != null)
                    {
                        exitrows += righi.Length;
                        precimporto += voce.Importo;
                    }
                }
            }
        }

        /// <summary>
        /// Writes six tables one after another into the file, then reads the text back and rewrites
        /// the file as a single XML document. The filter argument is not used, and the method
        /// returns true unless an I/O call throws.
        /// </summary>
        public bool exportComputo(String filename, String filter)
        {
            DataSet dset = component.getDataSet(zenlelixType());
            DataTable importi = component.getDataTable(107);
            DataTable capitoli = component.getDataTable(121);
            DataTable elencop = component.getDataTable(101);
            DataTable criteri = component.getDataTable(168);
            DataTable voci = component.getDataTable(102);
            DataTable sommario = component.getDataTable(122);

            StreamWriter swriter = new StreamWriter(filename);
            // Each WriteXml call writes a separate fragment wrapped in its own root element, which
            // is why the text is post-processed below.
            importi.WriteXml(swriter);
            capitoli.WriteXml(swriter);
            elencop.WriteXml(swriter);
            criteri.WriteXml(swriter);
            voci.WriteXml(swriter);
            sommario.WriteXml(swriter);

            swriter.Close();

            StreamReader reader = new StreamReader(filename);
            string content = reader.ReadToEnd();
            reader.Close();

            // Every opening, closing and self-closing tag named after this panel type's DataSet is
            // stripped, leaving the table rows from all six writes side by side.
            content = content.Replace("<" + dset.DataSetName + ">", "");
            content = content.Replace("</" + dset.DataSetName + ">", "");
            content = content.Replace("<" + dset.DataSetName + " />", "");
            // A declaration and one EdiModDataSet root are added around the merged rows so the
            // file parses as one document.
            content = content.Insert(0, "<?xml version=\"1.0\" standalone=\"yes\"?>\n\r<EdiModDataSet>");
            content += "</EdiModDataSet>";


            swriter = new StreamWriter(filename);
            swriter.Write(content);
            swriter.Close();
            return true;
        }
        public bool importComputo(String filename)
        {
            return true;
        }

        /// <summary>
        /// Clears the whole dataset, then loads three XPWE node lists in order: super-categories as
        /// zenlelixCategoriaElemento, price list items as zenlelixVoceElencoPrezzi, and computo
        /// items as zenlelixVoceComputo. A path that is absent yields an empty list and adds no
        /// objects.
        /// </summary>
        public static void LoadXPWE(zenlelixComponent component, string filename)
        {
            // Existing data is cleared before loading, so a failed Load leaves the component
            // empty.
            component.zenlelixDataSet.Clear();
            int indexOf;
            zenlelixObject newobj;

            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops the document from fetching external DTDs or entities while
            // loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filename);

            XmlNodeList xnlist = xmlDoc.SelectNodes("PweDocumento/PweDatiGenerali/PweDGCapitoliCategorie/PweDGSuperCategorie/DGSuperCategorieItem");
            foreach (XmlNode node in xnlist)
            {
                newobj = new zenlelixCategoriaElemento(component);
                newobj.createDataRow();
                // Attributes are copied first and child elements second, so a child element
                // overrides an attribute of the same name. Names with no matching property
                // (getPropertyIndex below 0) are skipped.
                foreach (XmlAttribute attr in node.Attributes)
                {
                    indexOf = newobj.getPropertyIndex(attr.Name);
                    if (indexOf < 0) continue;
                    newobj.setVar(attr.Name, attr.Value);
                }

                foreach (XmlNode child in node.ChildNodes)
                {
                    indexOf = newobj.getPropertyIndex(child.Name);
                    if (indexOf < 0) continue;
                    newobj.setVar(child.Name, child.InnerText);
                }
                component.addNewObject(newobj);
            }
            xnlist = xmlDoc.SelectNodes("PweDocumento/PweMisurazioni/PweElencoPrezzi/EPItem");
            foreach (XmlNode node in xnlist)
            {
                newobj = new zenlelixVoceElencoPrezzi(component);
                newobj.createDataRow();
                foreach (XmlAttribute attr in node.Attributes)
                {
                    indexOf = newobj.getPropertyIndex(attr.Name);
                    if (indexOf < 0) continue;
                    newobj.setVar(attr.Name, attr.Value);
                }

                foreach (XmlNode child in node.ChildNodes)
                {
                    indexOf = newobj.getPropertyIndex(child.Name);
                    if (indexOf < 0) continue;
                    newobj.setVar(child.Name, child.InnerText);
                }
                component.addNewObject(newobj);
            }
            xnlist = xmlDoc.SelectNodes("PweDocumento/PweMisurazioni/PweVociComputo/VCItem");
            foreach (XmlNode node in xnlist)
            {
                newobj = new zenlelixVoceComputo(component);
                newobj.createDataRow();
                foreach (XmlAttribute attr in node.Attributes)
                {

                    indexOf = newobj.getPropertyIndex(attr.Name);
                    if (indexOf < 0) continue;
                    newobj.setVar(attr.Name, attr.Value);
                }

                foreach (XmlNode child in node.ChildNodes)
                {
                    indexOf = newobj.getPropertyIndex(child.Name);
                    if (indexOf < 0) continue;
                    newobj.setVar(child.Name, child.InnerText);
                }
                component.addNewObject(newobj);
            }

            // The loaded file becomes the component's file name, so a later save writes to that
            // path.
            component.FileName = filename;
        }

        /// <summary>
        /// Each of these three wrappers runs a helper executable from the component's bin folder.
        /// The arguments are a fixed first token, then the quoted active file name and the quoted
        /// target path. The ShellCommand result is returned unchanged, and mode is not used.
        /// </summary>
        public static int exportComputo2Excel(zenlelixComponent component, string filename, int mode)
        {
            int ret = zenlelixActionCommand.ShellCommand(component, component, component.getBinPath() + "Cmp2Xls.exe", "_SHELL_KEY_PLACEHOLDER " + "\"" + component.getActiveFileName(0) + "\"" + " " + "\"" + filename + "\"", false);
            return ret;
        }

        public static int exportComputo2Xpwe(zenlelixComponent component, string filename, int mode)
        {
            int ret = zenlelixActionCommand.ShellCommand(component, component, component.getBinPath() + "Cmp2Xpwe.exe", "_SHELL_KEY_PLACEHOLDER " + "\"" + component.getActiveFileName(0) + "\"" + " " + "\"" + filename + "\"", false);
            return ret;
        }
        public static int importComputoFromXpwe(zenlelixComponent component, string filename, int mode)
        {
            // This is the only wrapper that passes true as the last ShellCommand argument.
            int ret = zenlelixActionCommand.ShellCommand(component, component, component.getBinPath() + "Xpwe2Cmp.exe", "_SHELL_KEY_PLACEHOLDER " + "\"" + component.getActiveFileName(0) + "\"" + " " + "\"" + filename + "\"", true);
            return ret;

        }

        /// <summary>
        /// Picks a print method by index (1 stima, 2 computo metrico, 3 estimativo, 4 offerta, 5
        /// sommario) and hands it to PrintProcess with the template. Any other index prints
        /// nothing, and the method always returns an empty string.
        /// </summary>
        public override String printDocument(int index, String title, int mode)
        {
            string plist = component.getOutputPath();
            // The model extension loses its first character. Example: output path "out\" and
            // extension ".cmp" with index 3 give "out\cmp\object.Template.3.docx".
            string template = plist + (component.getModelExt().Substring(1)) + "\\object.Template." + index.ToString() + ".docx";

            zenlelixActionCommand com = new zenlelixActionCommand(component, this);
            switch (index)
            {
                case 1: //Stima
                    com.PrintProcess(title, printStima, template, mode);
                    break;
                case 2: //Computo metrico
                    com.PrintProcess(title, printComputoMetrico, template, mode);
                    break;
                case 3: //COmputo metrico estimativo
                    com.PrintProcess(title, printComputoMetricoEstimativo, template, mode);
                    break;
                case 4: //Offerta economica
                    com.PrintProcess(title, printComputoMetricoOfferta, template, mode);
                    break;
                case 5://Sommario
                    com.PrintProcess(title, printSommario, template, mode);
                    break;
            }

            return "";
        }

        public string printStima(String template, int mode)
        {
            return printElaborato(template, mode, "Stima");
        }

        public string printComputoMetrico(String template, int mode)
        {
            generaRighiStampa("computo metrico");
            return printElaborato(template, mode, "Computo metrico");
        }

        public string printComputoMetricoEstimativo(String template, int mode)
        {
            generaRighiStampa("computo metrico estimativo");
            return printElaborato(template, mode, "Computo metrico estimativo");
        }

        public string printComputoMetricoOfferta(String template, int mode)
        {
            // This uses the same rows and title as the estimativo print, so its output file name
            // ends the same way.
            generaRighiStampa("computo metrico estimativo");
            return printElaborato(template, mode, "Computo metrico estimativo");
        }

        public string printSommario(String template, int mode)
        {
            return printElaborato(template, mode, "Sommario");
        }

        /// <summary>
        /// Expands the template for the panel instance with index 1 and returns the path of the
        /// produced file. It returns an empty string if the template cannot be opened.
        /// </summary>
        public string printElaborato(String template, int mode, String title)
        {
            zenlelixPannelloComputo csipann = (zenlelixPannelloComputo)component.getObject(0xf8, 1);
            zenlelixPrintDocument csidoc = new zenlelixPrintDocument(component, csipann.objectName(), 1);
            if (!csidoc.open(template)) return "";
            // Mode 0 uses the configured view format (default "pdf"); any other mode uses the edit
            // format (default "docx").
            if (mode == 0) csidoc.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
            else csidoc.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));


            // Example: title "Sommario" with format pdf gives the two active-file-name parts
            // joined, then ".Sommario.pdf".
            String outputfile = component.getActiveFileName(3) + component.getActiveFileName(2) + "." + title + "." + csidoc.formatExt;

            csidoc.open(template);
            // Conditional blocks are tested before blocks and tables are expanded, and text
            // conversion runs last. The setProcess values 30, 60, 80 and 100 report progress
            // between steps.
            csidoc.testConditionalBlocks();
            csidoc.setProcess(30);
            csidoc.expandBlocks();
            csidoc.setProcess(60);
            csidoc.expandTables(true);
            csidoc.setProcess(80);
            csidoc.convertText();
            csidoc.setProcess(100);
            csidoc.close();

            // If copying to the named output or deleting the generated file throws, the exception
            // is swallowed and the generated file's own path is returned.
            try
            {
                File.Copy(csidoc.getOutput(), outputfile, true);
                File.Delete(csidoc.getOutput());

                return outputfile;
            }
            catch { }

            return csidoc.getOutput();
        }

        /// <summary>
        /// Index 0 is the default for Selezione; index 1 turns on exploration mode in makeVoci.
        /// </summary>
        public static String[] _ListofSelezione = new String[]
        {
            "Tutto il modello", "Esplora dati",
        };

        /// <summary>
        /// Makes the grid show Selezione as a closed drop-down limited to _ListofSelezione; for any
        /// other property no values are offered.
        /// </summary>
        public class objStringConverter : StringConverter
        {
            public objStringConverter() { }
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
                if (context.PropertyDescriptor.Name.Equals("Selezione"))
                    return new TypeConverter.StandardValuesCollection(zenlelixPannelloComputo._ListofSelezione);
                return null;
            }
        }

        [DisplayName("Articoli di progetto")]
        [Description("Numero articoli relativi all'elenco prezzi di progetto")]
        [Category(catRiepilogo)]
        public int Articoli
        {
            // Each read recounts type 0x65 (101, the price list type) and passes the count through
            // setVarI, whose result is returned. VociComputo and VociSommario do the same for 0x66
            // (102) and 0x7A (122).
            get { return setVarI("Articoli", component.getDataCount(0x65)); }
        }

        [DisplayName("Voci nel computo")]
        [Description("Numero voci di computo")]
        [Category(catRiepilogo)]
        public int VociComputo
        {
            get { return setVarI("VociComputo", component.getDataCount(0x66)); }
        }

        [DisplayName("Voci in sommario")]
        [Description("Numero voci di sommario")]
        [Category(catRiepilogo)]
        public int VociSommario
        {
            get { return setVarI("VociSommario", component.getDataCount(0x7A)); }
        }

        [Description("Importo")]
        [Category(catRiepilogo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Importo
        {
            // Read-only here; its value comes only from update and makeVoci.
            get { return getVarD("Importo"); }
        }

        [Description("Seleziona tutto il modello o una parte di esso")]
        [Category(catGenerazione)]
        [TypeConverter(typeof(objStringConverter))]
        public string Selezione
        {
            // A missing value falls back to "Tutto il modello".
            get { return getCheckString("Selezione", _ListofSelezione[0]); }
            set { setVar("Selezione", value); }
        }


        /// <summary>
        /// Runs only for a standard computo. When the price list (type 101) is empty, it offers to
        /// configure the price list, categories and criteria automatically. Any exception from that
        /// setup is shown as a message instead of propagating.
        /// </summary>
        public override void onDataEditShow()
        {
            
            if (component.IsComputoStandard())
            {                
                bool ret = false;                
                ret = (component.getDataCount(101) == 0);
                if (ret && zenlelixActionCommand.ShowQueryYesNo(component, this, "Il computo non è configurato! Vuoi configurare il computo automaticamente? Verranno creati: un elenco prezzi che si basa sulle tipologie utilizzate, le categorie di computo ed i criteri di computo"))
                {
                    try
                    {
                        component.makeStandardComputo();
                        zenlelixActionCommand.ShowMessage(component, this, "Computo configurato con successo. Addesso è possibile generare le voci con il comando 'Genera voci'");
                    }
                    catch (Exception ex) { zenlelixActionCommand.ShowMessage(component, this, "Impossibile configurato il computo: " + ex.Message); }
                }
            }
        }
    }

    /// <summary>
    /// Holds one total per computo category. makeComputo rebuilds all of them, and its rows are
    /// what update and generateComputo refresh.
    /// </summary>
    public class zenlelixVoceCategoriaComputo : zenlelixObject
    {
        /// <summary>
        /// Only the constructors that take an index run init; the single-argument one, used by
        /// makeComputo, does not.
        /// </summary>
        public zenlelixVoceCategoriaComputo(zenlelixComponent component) : base(component, 0) { }
        public zenlelixVoceCategoriaComputo(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixVoceCategoriaComputo(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
            // Defaults are copied from the existing object of this type returned by getObject.
            copyFrom(component.getObject(zenlelixType()));
        }

        public override void init()
        {
            base.init();
        }

        public override String objectName() { return "VoceCategoriaComputo"; }
        public override String objectListName() { return "Computo"; }
        public override int zenlelixType() { return 0xBD; }
        public override int getIcon(int mode) { return 0x108; }

        [Description("Oggetto proprietario del riferimento")]
        [Position(0, 0, 0)]
        [Browsable(false)]
        public string objLink
        {
            get { return getVarS("objLink"); }
            set { setVar("objLink", value); }
        }

        [Description("Categoria")]
        [Category("A) Generale")]
        public string Categoria
        {
            get { return getVarS("Categoria"); }
            set { setVar("Categoria", value); }
        }

        [Description("Importo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Importo
        {
            get { return getVarD("Importo"); }
        }

        /// <summary>
        /// Rebuilds all rows of type 0xBD. For each category of type 0x79 (121, the "Categorie
        /// Computo" type), it sums Quantita times Prezzo over the entries whose Categoria equals
        /// the category's Descrizione. An entry whose article has no price list match counts at
        /// price 0.
        /// </summary>
        public static void makeComputo(zenlelixComponent component, int mode)
        {
            component.addCommentMessage("Creazione computo per categorie");
            component.clearData(0xBD);
            int n = component.getDataCount(0x79);
            // Categories are addressed by 1-based index, from 1 to the count.
            for (int i = 1; i <= n; i++)
            {
                double importo = 0;
                zenlelixCategoriaComputo catcomputo = (zenlelixCategoriaComputo)(component.getObject(0x79, i));
                zenlelixObject[] vocelist = component.getObjects(0x66, "Categoria", catcomputo.Descrizione);
                if (!object.Equals(vocelist, null))
                {
                    for (int j = 1; j <= vocelist.Length; j++)
                    {
                        zenlelixVoceComputo voce = (zenlelixVoceComputo)vocelist[j - 1];
                        double price = 0;
                        zenlelixVoceElencoPrezzi prezzo = (zenlelixVoceElencoPrezzi)(component.getObject(0x65, "Articolo", voce.Articolo));
                        if (!object.Equals(prezzo, null))
                            price = prezzo.Prezzo;
                        // Example: entries with quantities 2 and 3 priced 10 and 5 give an importo
                        // of 35.
                        importo += voce.Quantita * price;
                    }
                }

                // A category whose total is exactly 0, including one with no entries, gets no row.
                if (importo == 0) continue;

                zenlelixVoceCategoriaComputo voce2 = new zenlelixVoceCategoriaComputo(component);
                voce2.createDataRow();
                // setDefault runs before Categoria and Importo are set, so the copied defaults
                // cannot overwrite them.
                voce2.setDefault();
                voce2.Categoria = catcomputo.Descrizione;
                voce2.setVar("Importo", importo);

                component.addNewObject(voce2);
            }

            component.addCommentMessage("generate " + component.getDataCount(0xBD).ToString() + " voci");
        }
    }
}
