/*
 * Models a piece of equipment whose fields live in the base object's named-variable store, read
 * through getVarS/getVarD/getVarI and written with setVar. The mode string from getExt ("studio",
 * "pos", "cantiere", "impresa") decides the list columns, the Classificazione lookup filter, which
 * command is offered and which properties are hidden. getCommands builds the command set by title,
 * and ExecuteAction maps the action number back to that title through component.getCommandKey, so
 * the titles and the prefix tests must stay in step. Stock figures are summed from the Quantita of
 * type 537 records whose Risorsa equals this object's association name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;

namespace selbeZa
{
    public class zenlelixAttrezzatura : zenlelixObject
    {
        /// <summary>
        /// Unlike the index constructors, this one always uses index 0 and never calls init().
        /// </summary>
        public zenlelixAttrezzatura(zenlelixComponent component) : base(component, 0) { }
        public zenlelixAttrezzatura(zenlelixComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets a caller build the object without running init(), for example to fill it
        /// before initialising.
        /// </summary>
        public zenlelixAttrezzatura(zenlelixComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }
        /// <summary>
        /// Order matters: base defaults first, then fields copied from the object the component
        /// returns for this type, then a fresh Codice from getNextName with an empty prefix, so any
        /// Codice that was copied is overwritten.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(zenlelixType()));
            Codice = component.getNextName(zenlelixType(), "Codice", "");
        }
        public override string objectName()
        {
            return "Attrezzatura";
        }
        public override string objectListName()
        {
            return "Attrezzature";
        }
        public override int zenlelixType()
        {
            return 318;
        }
        public override int getIcon(int mode)
        {
            return 1148;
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
        /// Only insert mode rejects an empty Codice; every other mode passes, so an existing record
        /// whose Codice is later cleared is not blocked here.
        /// </summary>
        public override zenlelixCheck getCheck(checkMode mode)
        {
            if (mode == checkMode.insert && Codice.Equals(""))
                return zenlelixCheck.getFalse("Codice non assegnato");
            else
                return zenlelixCheck.getTrue();
        }
        /// <summary>
        /// Codice is both the display name (getName) and the property key (getPropKeyName), so it
        /// identifies the record in lists.
        /// </summary>
        [Description("Codice")]
        [Category("A) Generale")]
        [Position(-1,0,0)]
        public string Codice
        {
            get
            {
                return getVarS("Codice");
            }
            set
            {
                setVar("Codice", value);
            }
        }
        [Description("Tipo di attrezzatura")]
        [Category("A) Generale")]
        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        public string Classificazione
        {
            get
            {
                return getVarS("Classificazione");
            }
            set
            {
                setVar("Classificazione", value);
            }
        }
        [Description("Descrizione")]
        [Category("A) Generale")]
        public string Descrizione
        {
            // The getter fills itself lazily and writes as it reads: a stored non-empty value is
            // returned as is; otherwise the description of the "Attrezzature" tipo named by
            // Classificazione is stored and returned, or an empty string is stored when no tipo
            // matches. Once filled, later changes to Classificazione do not refresh it, since the
            // stored value wins.
            get
            {
                string sDescr = getVarS("Descrizione");
                if (!sDescr.Equals(""))
                    return sDescr;

                zenlelixTipo objTipo = component.getTipo("Attrezzature", Classificazione);
                if (objTipo != null)
                    return setVarS("Descrizione", objTipo.Descrizione);

                return setVarS("Descrizione", "");
            }
            set
            {
                setVar("Descrizione", value);
            }
        }
        [Description("Numero di matricola o targa")]
        [Category("A) Generale")]
        public string Matricola
        {
            get
            {
                return getVarS("Matricola");
            }
            set
            {
                setVar("Matricola", value);
            }
        }
        [Description("Unità di misura")]
        [Category("A) Generale")]
        public string Udm
        {
            get
            {
                return getVarS("Udm");
            }
            set
            {
                setVar("Udm", value);
            }
        }
        [DisplayName("Quantità")]
        [Description("Quantità della risorsa in udm")]
        [Category("A) Generale")]
        public double Qta
        {
            get
            {
                return getVarD("Qta");
            }
            set
            {
                setVar("Qta", value);
            }
        }
        [Description("Costo")]
        [Category("A) Generale")]
        public double Costo
        {
            get
            {
                return getVarD("Costo");
            }
            set
            {
                setVar("Costo", value);
            }
        }
        [Description("Anno di riferimento")]
        [Category("A) Generale")]
        public int Anno
        {
            // An empty or "0" stored year is replaced by 2000 and saved before reading, so a read
            // never yields 0 from those two cases and has the side effect of writing.
            get
            {
                string sAnno = getVarS("Anno");
                if (sAnno.Equals("") || sAnno.Equals("0"))
                    setVar("Anno", 2000);
                return getVarI("Anno");
            }
            set
            {
                setVar("Anno", value);
            }
        }
        [Description("Inventario generale")]
        [Category("A) Generale")]
        [Browsable(false)]
        public double Inventario
        {
            // Recomputed on every read across all locations (empty Ubicazione) and cached through
            // setVarD, which also returns the value.
            get
            {
                return setVarD("Inventario", getInventario(""));
            }
        }
        /// <summary>
        /// No field is derived here; the incoming value goes back unchanged.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            return value;
        }
        /// <summary>
        /// Only command 1 in mode 0 gets a column list, as semicolon-separated property names; any
        /// other command is returned untouched. Modes other than "studio" and "pos" share the full
        /// column set.
        /// </summary>
        public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
        {
            if (ac.cmd == 1)
            {
                if (ac.mode == 0)
                {
                    string sModelExt = getExt();
                    if (sModelExt == "studio")
                        ac.columns = "Codice;Descrizione;Costo;Anno";
                    else
                    if (sModelExt == "pos")
                        ac.columns = "Descrizione;Classificazione";
                    else
                        ac.columns = "Codice;Descrizione;Matricola;Udm;Qta;Costo;Anno";
                }
            }
            return ac;
        }
        /// <summary>
        /// For Classificazione or Tipo, the tipo list is filtered by mode: "cantiere", "impresa"
        /// and "pos" show the Attrezzature category, "studio" shows Hardware or Software, and any
        /// other mode uses "_ALL". Choosing a tipo with a non-empty Nome also overwrites
        /// Descrizione and returns the Nome as the new field value; a cancelled or nameless pick
        /// returns the original value.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Classificazione") || varname.Equals("Tipo"))
            {
                string sMode = getExt();
                string sWhere = "_ALL";
                if (sMode.Equals("cantiere") || sMode.Equals("impresa") || (sMode == "pos"))
                    sWhere = "Categoria='Attrezzature'";
                else
                if (sMode == "studio")
                    sWhere = "Categoria='Hardware' OR Categoria='Software'";
                zenlelixTipo objTipo = (zenlelixTipo)zenlelixActionCommand.SelectByListEditor(component.cmpTipiBase, this, "Seleziona da lista", 262, sWhere, true, null, false);
                if (objTipo != null && !objTipo.Nome.Equals(""))
                {
                    Descrizione = objTipo.Descrizione;
                    return objTipo.Nome;
                }
                return value;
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
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // Keyed by title; cmd is Count + 1, so whichever single command a mode adds is
            // numbered 1, and a mode matching neither branch (for example "studio") yields an
            // empty set.
            Dictionary<string, zenlelixActionCommand> dictCmd = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand ac;
            string sMode = getExt();
            if (sMode.Equals("impresa"))
            {
                ac = new zenlelixActionCommand(component, this);
                ac.bSend2obj = true;
                ac.cmd = dictCmd.Count + 1;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.icon = 1148;
                ac.bNoObjAction = true;
                ac.ot_type = zenlelixType();
                ac.objID = ID;
                ac.title = "Manutenzioni";
                dictCmd.Add(ac.title, ac);
            }
            else
            if (sMode.Equals("pos") || sMode.Equals("cantiere"))
            {
                ac = new zenlelixActionCommand(component, this);
                ac.bSend2obj = true;
                ac.cmd = dictCmd.Count + 1;
                ac.bCADView = true;
                ac.bDataEditView = true;
                ac.bDataListView = true;
                ac.icon = 1089;
                ac.ot_type = zenlelixType();
                ac.objID = ID;
                ac.title = "Visualizza Rischi";
                ac.bRefreshView = true;
                dictCmd.Add(ac.title, ac);
            }
            return dictCmd;
        }
        /// <summary>
        /// The action number is turned back into a command title and matched by prefix or
        /// substring; titles matching none of the branches fall through to the base class.
        /// </summary>
        public override bool ExecuteAction(
            object sender,
            int action,
            int param1,
            int param2,
            string param3)
        {
            string sCmd = component.getCommandKey(getCommands(), action);
            if (sCmd.StartsWith("Inventario"))
            {
                // The location recorded is the objectName of the component's main object.
                zenlelixObject miObj = component.getMainObject();
                string sUbicazione = miObj.objectName();
                string sRisorsa = getAssociationName();
                // Looks for an existing type 537 record whose Risorsa equals this object's
                // association name, so repeated runs reuse one record instead of creating
                // duplicates.
                zenlelixMovimentazioneRisorsa zenlelixObj = (zenlelixMovimentazioneRisorsa)component.getObject(537, "Risorsa", getAssociationName());

                if (zenlelixObj == null)
                {
                    // These static fields are set before add() is called on
                    // zenlelixMovimentazioneRisorsa.
                    zenlelixMovimentazioneRisorsa._Risorsa = sRisorsa;
                    zenlelixMovimentazioneRisorsa._Ubicazione = sUbicazione;
                    zenlelixObj = zenlelixMovimentazioneRisorsa.add(component, DateTime.Today, getAssociationName(), 0, sUbicazione);
                }
                else                    
                {
                    // An existing record is refreshed with the current resource and location
                    // rather than recreated.
                    zenlelixObj.setVar("Risorsa",sRisorsa);
                    zenlelixObj.setVar("Ubicazione",sUbicazione);
                }

                // Also guards the case where add returns null, in which case no editor opens but
                // the action still reports handled.
                if (zenlelixObj!=null)
                    zenlelixActionCommand.ShowDataEdit(component, this, zenlelixObj.zenlelixType(), zenlelixObj.ID);
                return true;
            }    
            else
            if (sCmd.StartsWith("Manutenzioni"))
            {
                // Opens the type 645 list editor titled "Manutenzioni".
                zenlelixActionCommand.ShowListEditor(component, this, 645, "Manutenzioni", true);
                return true;
            }
            else
            if (sCmd.Contains("Rischi"))
            {
                // The risks document is the tipo Nome plus ".docx" under the safety path; for a
                // path "C:\S\" and Nome "T1" the source is "C:\S\T1.docx". Only an existing source
                // is passed to printTemplate, and its output opens only if that file exists. A
                // missing tipo and a missing source show different messages, and every branch
                // returns true so the base class never sees this command.
                zenlelixTipo objTipo = component.getTipo("Attrezzature", Classificazione);
                if (objTipo != null)
                {
                    string sRischiFile = component.getSicurezzaPath("") + objTipo.Nome + ".docx";
                    if (!sRischiFile.Equals("") && File.Exists(sRischiFile))
                    {
                        sRischiFile = objTipo.printTemplate(sRischiFile, 0);
                        if (File.Exists(sRischiFile))
                        {
                            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
                            ac.ShowDocumentEditor(sRischiFile, false);
                        }
                    }
                    else
                        zenlelixActionCommand.ShowMessage(component, this, "Impossibile visualizzare il documento rischi");
                }
                else
                    zenlelixActionCommand.ShowMessage(component, this, "Classificazione non corretta. Impossibile visualizzare i rischi");
                return true;
            }
            else
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        public override string getTooltip(zenlelixDrawMode drawmode)
        {
            return Descrizione;
        }
        /// <summary>
        /// In "pos" mode seven fields are added to the base class's hidden list; other modes hide
        /// only what the base class hides.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> hideProperty = new List<string>(base.getHideProperties());
            string sMode = getExt();
            if (sMode.Equals("pos"))
                hideProperty.AddRange(new string[] { "Codice", "Udm", "Costo", "Anno", "Qta", "Matricola", "Inventario" });
            return hideProperty.ToArray();
        }
        /// <summary>
        /// setDefault runs before the fields are assigned, so the generated Codice is replaced by
        /// Nome; the object is registered with the component only after it is filled.
        /// </summary>
        public static zenlelixAttrezzatura add(zenlelixComponent component, string Nome, string Tipo)
        {
            zenlelixAttrezzatura zenlelixObj = new zenlelixAttrezzatura(component, 0);
            zenlelixObj.createDataRow();
            zenlelixObj.setDefault();
            zenlelixObj.Codice = Nome;
            zenlelixObj.Classificazione = Tipo;
            component.addNewObject(zenlelixObj);
            return zenlelixObj;
        }
        /// <summary>
        /// An empty Ubicazione counts records for this resource in every location; otherwise both
        /// Risorsa and Ubicazione must match. A null result gives 0, and two records with Quantita
        /// 3 and 2.5 give 5.5.
        /// </summary>
        public double getInventario(string Ubicazione)
        {
            zenlelixObject[] AR = null;
            string Risorsa = getAssociationName();
            if (!Ubicazione.Equals(""))
                AR = component.getObjects(537, "Risorsa", Risorsa, "Ubicazione", Ubicazione, false);
            else
                AR = component.getObjects(537, "Risorsa", Risorsa);
            if (AR == null)
                return 0;
            double dInventario = 0;
            foreach (zenlelixObject o in AR)
            {
                dInventario += o.getVarD("Quantita");
            }
            return dInventario;
        }
    }
}
