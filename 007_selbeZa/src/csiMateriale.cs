/*
 * Defines the material record: code, classification, description, unit, unit cost, and a stock
 * quantity (Giacenza) that only calcolaGiacenze writes. The classification can link a material to
 * a price-list item, whose price calc returns for Costo. It can also link to a type, whose
 * description fills an empty Descrizione. The model extension from getExt decides the lookup list
 * in find, the hidden properties, the list columns and which commands getCommands offers.
 * ExecuteAction resolves an action number against a freshly built getCommands list. The
 * Movimentazioni command sets csiMovimentazioneRisorsa._Risorsa so the movement editor offers
 * material pickers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
    public class csiMateriale : csiObject
    {
        /// DOCS_BEGIN csiMateriale
        public csiMateriale(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Unlike the single-argument constructor, which skips init, this overload always calls it;
        /// the next one calls it only when bInit is true.
        /// </summary>
        public csiMateriale(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiMateriale(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// Starts from the base defaults, then copies the material fields from the object the
        /// component returns for this type. It then replaces the copied Codice with the name
        /// getNextName builds from _radixName. copyFrom casts its argument to csiMateriale, so that
        /// object must be a material.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();

            copyFrom(component.getObject(csiType()));

            Codice = component.getNextName(csiType(), "Codice", _radixName);
        }
        public override void init()
        {
            base.init();
        }
        /// DOCS_END csiMateriale
        /// DOCS_BEGIN csiMateriale Obbligatorie
        public override string objectName()
        {
            return "Materiale";
        }
        public override string objectListName()
        {
            return "Materiali";
        }
        public override int csiType()
        {
            return (int)csiAstraDb.enumDataModel.DM_MATERIALE;
        }
        public override int getIcon(int mode)
        {
            return (int)csiAstraDb.enumIcon.IEDS_ICON_RISORSA;
        }
        public override string getName()
        {
            return Codice;
        }
        public override string getPropKeyName()
        {
            return "Codice";
        }
        /// <summary>
        /// Only insert mode is checked: an empty Codice blocks insertion, while other modes always
        /// pass.
        /// </summary>
        public override csiCheck getCheck(checkMode mode)
        {
            if ((mode == checkMode.insert) && Codice.Equals(""))
                return csiCheck.getFalse("Codice non assegnato");

            return csiCheck.getTrue();
        }
        /// DOCS_END csiMateriale Obbligatorie
        /// DOCS_BEGIN csiMateriale Opzionali
        public override double calc(object sender, string varname, double value)
        {
            if (varname.Equals("Costo") && !Classificazione.Equals(""))
            {
                csiVoceElencoPrezzi vep = (csiVoceElencoPrezzi)component.cmpPrezzi.getObject(
                    (int)csiAstraDb.enumDataModel.DM_ADMIN_VOCI_ELENCO_PREZZI,
                    "Articolo", Classificazione);
                if (vep != null)
                    return vep.Prezzo;
                else
                    return value;
            }
            else
            {
                return value;
            }
        }
        /// <summary>
        /// Only Classificazione is looked up, and the source depends on the extension. 'studio'
        /// opens the price list filtered to consumables and copies the item's description and unit.
        /// 'pos' opens the base types filtered to substances and copies the description. Any other
        /// extension, a cancelled choice, a missing price component or a type with an empty Nome
        /// returns value unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Classificazione"))
            {
                string ext = getExt();
                string category = "";
                if (ext == "studio")
                {
                    category = "Categoria='Materiali di consumo'";

                    if (component.cmpPrezzi != null)
                    {
                        csiVoceElencoPrezzi vep = (csiVoceElencoPrezzi)csiActionCommand.SelectByListEditor(component.cmpPrezzi, this,
                            "Seleziona da lista", (int)csiAstraDb.enumDataModel.DM_ADMIN_VOCI_ELENCO_PREZZI,
                            category, true, component.cmpPrezzi);
                        if (vep != null)
                        {
                            Descrizione = vep.Descrizione;
                            Udm = vep.UnMisura;

                            // The returned Articolo becomes the classification, which calc later
                            // uses to find the matching price.
                            return vep.Articolo;
                        }
                    }
                }
                else if (ext == "pos")
                {
                    category = "Categoria='Sostanze'";
                    csiTipo tipo = (csiTipo)csiActionCommand.SelectByListEditor(component.cmpTipiBase, this,
                        "Seleziona da lista", (int)csiAstraDb.enumDataModel.DM_ADMIN_TIPO, category, true);
                    if (tipo != null && !tipo.Nome.Equals(""))
                    {
                        Descrizione = tipo.Descrizione;
                        return tipo.Nome;
                    }
                }
            }

            return value;
        }
        public override bool canLoadExternalData(int mode)
        {
            return true;
        }
        public override bool canSaveExternalData(int mode)
        {
            return true;
        }
        public override string getTooltip(csiDrawMode drawmode)
        {
            return Descrizione;
        }
        /// <summary>
        /// Extends the base hidden list. Outside 'pos' the classification is hidden; in 'pos' the
        /// code, unit, cost and stock are hidden instead, matching the two 'pos' columns set in
        /// checkActionCommand.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> list = new List<string>(base.getHideProperties());
            if (getExt() != "pos") list.Add("Classificazione");
            else list.AddRange(new string[] { "Codice", "Udm", "Costo", "Giacenza" });
            return list.ToArray();
        }
        /// <summary>
        /// Copies the five editable fields after the base copy; Giacenza is not copied and keeps
        /// this object's value. Reading m.Descrizione can write a looked-up description into the
        /// source object when its own is empty.
        /// </summary>
        public override void copyFrom(csiObject csiObj)
        {
            base.copyFrom(csiObj);
            csiMateriale m = (csiMateriale)csiObj;

            Codice = m.Codice;
            Classificazione = m.Classificazione;
            Descrizione = m.Descrizione;
            Udm = m.Udm;
            Costo = m.Costo;
        }
        /// <summary>
        /// Sums Quantita over the movements whose Risorsa equals this material's association name,
        /// limited to one Ubicazione unless an empty string is passed. For example, movements of 10
        /// and -3 give 7. A null result from getObjects yields 0.
        /// </summary>
        public double getInventario(string Ubicazione)
        {
            csiObject[] movs = null;
            string rif = getAssociationName();
            if (!Ubicazione.Equals(""))
                movs = component.getObjects((int)csiAstraDb.enumDataModel.DM_MOVIMENTAZIONE_RISORSA, "Risorsa", rif, 
                    "Ubicazione", Ubicazione);
            else
                movs = component.getObjects((int)csiAstraDb.enumDataModel.DM_MOVIMENTAZIONE_RISORSA, "Risorsa", rif);
            if (movs == null) return 0.0;

            double q = 0.0;
            foreach (csiObject obj in movs)
            {
                q += obj.getVarD("Quantita");
            }
            return q;
        }
        /// <summary>
        /// Recomputes Giacenza for every material of the component, not only the caller. Models
        /// whose extension lacks 'cantiere' total the movements dated up to now. Site models use
        /// the survey-based calculation over the dates from csiCantiere.getDates.
        /// </summary>
        public static void calcolaGiacenze(csiComponent component)
        {
            if (!component.getModelExt().Contains("cantiere"))
            {
                csiObject[] materiali = component.getObjects((int)csiAstraDb.enumDataModel.DM_MATERIALE);
                if (materiali != null && materiali.Length > 0)
                {
                    foreach (csiObject m in materiali)
                    {
                        string link = m.getLinkName();
                        // Single quotes are doubled so a link name containing an apostrophe does
                        // not end the quoted Risorsa value in the filter string; a null link
                        // becomes an empty string.
                        link = link == null ? "" : link.Replace("'", "''");

                        // The stock is read from the second element of the returned array; a null
                        // array leaves the previous Giacenza in place.
                        double[] q = component.getStatisticData2((int)csiAstraDb.enumDataModel.DM_MOVIMENTAZIONE_RISORSA,
                                "Quantita", "Risorsa='" + link + "' AND Data<='" + DateTime.Now.ToString() + "'");
                        if (q != null)
                        {
                            m.setVar("Giacenza", q[1]);
                        }
                    }
                }
            }
            else
            {
                // Default (Calcolo rivolto a Rilevazioni)
                bool lordo = true;
                // The date pair bounds the survey period, lordo stays true, and materials are
                // matched by Codice here rather than by link name.
                DateTime[] date = csiCantiere.getDates(component);
                csiObject[] materiali = component.getObjects((int)csiAstraDb.enumDataModel.DM_MATERIALE);
                if (materiali != null)
                {
                    // One try covers the whole loop, so an exception stops the update at that
                    // material. The remaining materials keep their previous stock, and no error
                    // reaches the caller.
                    try
                    {
                        foreach (csiObject m in materiali)
                        {
                            double qta = csiRilevazioniCantiere.calcolaGiacenza(component, date[0], date[1], lordo, m.getVarS("Codice"));
                            m.setVar("Giacenza", qta);
                        }
                    }
                    catch
                    {
                        // Gestione errori interna, rilevazioni possono non essere disponibili
                    }
                }
            }
        }
        /// <summary>
        /// Builds the list from scratch, without the base commands. Each cmd number is the current
        /// count plus one, so numbers follow insertion order. In 'cantiere' with bMovimentazioni
        /// set, Movimentazioni is 1, Aggiorna giacenze 2 and Visualizza Rischi 3; in 'pos',
        /// Visualizza Rischi is 1. Titles are the dictionary keys that ExecuteAction matches on.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> list = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;

            string ext = getExt();

            if (bMovimentazioni && (ext.Equals("impresa") || ext.Equals("cantiere")))
            {
                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = list.Count + 1;
                cmd.bDataEditView = true;
                cmd.bDataListView = true;
                cmd.icon = (int)csiAstraDb.enumIcon.IEDS_ICON_RISORSA;    // icona
                cmd.bNoObjAction = true;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Movimentazioni";
                list.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = list.Count + 1;
                cmd.bDataEditView = true;
                cmd.bDataListView = true;
                cmd.icon = (int)csiAstraDb.enumIcon.IEDS_ICON_REFRESH;    // icona
                cmd.bNoObjAction = true;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Aggiorna giacenze";
                list.Add(cmd.title, cmd);
            }

            if (ext.Equals("pos") || ext.Equals("cantiere"))
            {
                cmd = new csiActionCommand(component, this);
                cmd.bSend2obj = true;
                cmd.cmd = list.Count + 1;
                cmd.bCADView = true;
                cmd.bDataEditView = true;
                cmd.bDataListView = true;
                cmd.icon = (int)csiAstraDb.enumIcon.IEDS_ICON_INTERLOCUTORIA_ATTIVITA;    // icona
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Visualizza Rischi";
                cmd.bRefreshView = true;
                list.Add(cmd.title, cmd);
            }

            return list;
        }
        /// <summary>
        /// Maps the action number back to a title through a newly built getCommands list, so the
        /// extension and bMovimentazioni must match those in force when the commands were offered.
        /// Handled commands return true; other titles go to the base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string act = component.getCommandKey(getCommands(), action);
            if (act.StartsWith("Movimentazioni"))
            {
                // The shared static must be set before the editor opens, because
                // csiMovimentazioneRisorsa.find offers its pickers only while it is 'Materiale'.
                csiMovimentazioneRisorsa._Risorsa = "Materiale";
                csiActionCommand.ShowListEditor(component, this, (int)csiAstraDb.enumDataModel.DM_MOVIMENTAZIONE_RISORSA,
                    "Movimentazioni", true);

                return true;
            }
            else if (act.StartsWith("Aggiorna giacenze"))
            {
                try
                {
                    // Failures are swallowed here as well, covering the non-site branch and the
                    // calls made before the site loop.
                    calcolaGiacenze(component);
                }
                catch
                {
                    // Gestione errori interna, rilevazioni possono non essere disponibili
                }

                return true;
            }
            else if (act.Contains("Rischi"))
            {
                // The classification is tried as a material type first and as a substance type
                // second, the same order the Descrizione getter uses.
                csiTipo tipo = component.getTipo("Materiali", Classificazione);
                if (tipo == null)
                    tipo = component.getTipo("Sostanze", Classificazione);
                if (tipo != null)
                {
                    // The risk document is looked up in the safety folder under the type's Nome
                    // plus '.docx' and filled by printTemplate. The editor opens only if the
                    // returned file exists, with no message otherwise.
                    string path = component.getSicurezzaPath("") + tipo.Nome + ".docx";
                    if (!path.Equals("") && System.IO.File.Exists(path))
                    {
                        path = tipo.printTemplate(path, 0);
                        if (System.IO.File.Exists(path))
                        {
                            csiActionCommand cmd = new csiActionCommand(component, this);
                            cmd.ShowDocumentEditor(path, false);
                        }
                    }
                    else
                        csiActionCommand.ShowMessage(component, this, "Impossibile visualizzare il documento rischi");
                }
                else
                    csiActionCommand.ShowMessage(component, this, "Classificazione non corretta. Impossibile visualizzare i rischi");

                return true;
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        /// <summary>
        /// Only the list-view command in mode 0 is changed. Its columns follow the extension:
        /// Giacenza is shown for 'studio', 'cantiere' and 'impresa', and only Descrizione and
        /// Classificazione for 'pos'.
        /// </summary>
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)csiAstraDb.csiEditCommand.CMD_SHOWLISTVIEW)
            {
                if (ac.mode == 0)
                {
                    string ext = getExt();
                    if (ext == "studio" || ext == "cantiere" || ext == "impresa")
                        ac.columns = "Codice;Descrizione;Categoria;Udm;Costo;Giacenza";
                    else if (ext == "pos")
                        ac.columns = "Descrizione;Classificazione";
                    else
                        ac.columns = "Codice;Descrizione;Categoria;Udm;Costo";
                }
            }
            return ac;
        }
        /// <summary>
        /// Creates, defaults and registers a material in one call; the Codice produced by
        /// setDefault is overwritten with Nome before addNewObject.
        /// </summary>
        public static csiMateriale add(csiComponent component, string Nome, string Articolo)
        {
            csiMateriale m = new csiMateriale(component, 0);
            m.createDataRow();
            m.setDefault();

            m.Codice = Nome;
            m.Classificazione = Articolo;
            component.addNewObject(m);
            return m;
        }
        /// <summary>
        /// Overrides the print hook with an empty body and does not call the base.
        /// </summary>
        public override void onBeforePrint()
        {
        }

        /// DOCS_END csiMateriale Opzionali
        /// DOCS_BEGIN csiMateriale Proprietà
        [Description("Codice interno")]
        [Category("A) Generale"), Position(-1, 0, 0)]
        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Classificazione")]
        [Category("A) Generale")]
        public string Classificazione
        {
            get { return getVarS("Classificazione"); }
            set { setVar("Classificazione", value); }
        }
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            // A stored description is returned as is. Otherwise the classification is resolved as
            // a material type, then as a substance type, and the result is written back with
            // setVarS, so reading this property can change the record. With no type found, an
            // empty string is stored.
            get
            {
                string dsc = getVarS("Descrizione");
                if (!dsc.Equals(""))
                    return dsc;
                else
                {
                    csiTipo tipo = component.getTipo("Materiali", Classificazione);                    
                    if (tipo == null) tipo = component.getTipo("Sostanze", Classificazione);
                    if (tipo != null)
                        return setVarS("Descrizione", tipo.Descrizione);
                    else
                        return setVarS("Descrizione", "");
                }
            }
            set { setVar("Descrizione", value); }
        }
        [Description("Unità di misura")]
        [Category("A) Generale")]
        public string Udm
        {
            get { return getVarS("Udm"); }
            set { setVar("Udm", value); }
        }
        [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
        [Description("Costo per unità di misura")]
        [Category("A) Generale")]
        public double Costo
        {
            get { return getVarD("Costo"); }
            set { setVar("Costo", value); }
        }
        [Description("Giacenza")]
        [Category("A) Generale"), Position(99, -1, 0)]
        public double Giacenza
        {
            get { return getVarD("Giacenza"); }
        }

        /// <summary>
        /// Radix that setDefault passes to getNextName when generating a Codice.
        /// </summary>
        public static string _radixName = "M";
        public static string _CategoriaLike = "Materiali%";

        /// <summary>
        /// Static and shared by every material: when false, getCommands omits Movimentazioni and
        /// Aggiorna giacenze in every extension.
        /// </summary>
        public static bool bMovimentazioni = true;

        /// DOCS_END csiMateriale Proprietà
    }
}
