/*
 * Defines a network object on top of a transport-network base, adding display toggles, a command
 * menu, wizard data transfer, a key=value settings loader and report printing. Much of its state
 * is static and shared with other classes. init and the pozzHautom/pozzDH setters write
 * zenlelixPozzetto statics, and the ViewOption round trip changes drawing for every network at
 * once: getViewOptionObject fills an option object from the static display flags, and
 * ExecuteAction(object) writes them back. getCommands builds a title-keyed command dictionary that
 * depends on the task manager mode, the file extension and application flags.
 * ExecuteAction(sender, action, ...) rebuilds that dictionary to map an action number back to a
 * title before it dispatches. Printing runs from printDocument, which picks a template and a
 * delegate, into printRelazioneCalcolo or printVerifica, which fill and convert that template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using HydroNetwork;

namespace selbeZa
{
    /// <summary>
    /// Most members override the base network object; the ones not overridden here, such as the
    /// index and ID members used below, come from zenlelixReteTrasporto.
    /// </summary>
    public class zenlelixReteIrrigua : zenlelixReteTrasporto
    {
        #region Constructors
        /// <summary>
        /// This constructor never calls init, so the zenlelixPozzetto statics keep whatever the
        /// last initialised network left in them.
        /// </summary>
        public zenlelixReteIrrigua(zenlelixComponent component)
            : base(component)
        {
        }

        /// <summary>
        /// Always runs init after the base constructor, so the new network's pozzHautom and pozzDH
        /// become the shared pozzetto settings.
        /// </summary>
        public zenlelixReteIrrigua(zenlelixComponent component, int index)
            : base (component, index)
        {
            init();
        }

        /// <summary>
        /// Same as the two-argument constructor, but init runs only when bInit is true; passing
        /// false gives the one-argument behaviour with an index.
        /// </summary>
        public zenlelixReteIrrigua (zenlelixComponent component, int index, bool bInit) : base(component, index )
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Runs base.init first, then copies this network's settings into static fields of
        /// zenlelixPozzetto. Those statics are shared by every pozzetto, so they reflect whichever
        /// network last ran init or last set pozzHautom or pozzDH.
        /// </summary>
        public override void init()
        {
            base.init();
            // The instance list of types is replaced by the IrrNet list, so later edits to either
            // list are seen through both references.
            _ListofTipo = IrrNet._ListofTipo;
            zenlelixPozzetto.bHautom = this.pozzHautom;
            zenlelixPozzetto.DHAutom = this.pozzDH; 
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        #endregion

        #region GetObject Info
        public override string objectName()
        {
            return "ReteIrrigua";
        }

        /// <summary>
        /// The same code 5033 is used as ot_type for the commands built in getCommands and, in
        /// getWizardData, to count how many objects of this kind the component holds.
        /// </summary>
        public override int zenlelixType()
        {
            return 5033;
        }

        public override int getIcon(int mode)
        {
            return 176;
        }

        /// <summary>
        /// Builds a fresh option object from the current static flags, so the property grid starts
        /// from the live drawing state. BloccoVertice and ScalaBloccoVertice are not filled here
        /// and keep their defaults of empty text and 10.0.
        /// </summary>
        public override object getViewOptionObject(IEdsView view)
        {
            return new ViewOption( )
            {
                VisualizzaVerticiInterni = zenlelixEMTrasporto.bVisualizzaVertici,
                VisualizzaBlocchiAncoraggio = zenlelixCondottaPressione.bVisualizzaBlocchiAncoraggio,
                VisualizzaPezziSpeciali = zenlelixCondottaPressione.bVisualizzaPezziSpeciali,
                VisualizzaSfiati = zenlelixCondottaPressione.bVisualizzaSfiati,
                VisualizzaScarichi = zenlelixCondottaPressione.bVisualizzaScarichi,
                VisualizzaValvole = zenlelixCondottaPressione.bVisualizzaValvole,
                VisualizzaIdranti = zenlelixCondottaPressione.bVisualizzaIdranti,
                VisualizzaVenturimetri = zenlelixCondottaPressione.bVisualizzaVenturimetri                
            };
        }
        public override string[] getHideProperties()
        {
            List<string> hProp = new List<string>(base.getHideProperties());
            // The check compares the runtime type name exactly, so a subclass of
            // zenlelixMultiComponent takes the single-component branch. A multi component hides the
            // depth and step settings; a single one hides the aggregation properties.
            // PendCalcAutom and Ambito are hidden in both cases.
            if (!component.GetType().Name.Equals("zenlelixMultiComponent"))
                hProp.AddRange(new string[] { "Aggregazione", 
                                              "PendCalcAutom",
                                              "Elementi"  });
            else
                hProp.AddRange(new string[] { "Zini",
                                              "deltaZ",
                                              "PendCalcAutom" });
            hProp.AddRange(new string[] { "Ambito" });
            return hProp.ToArray();
        }
        /// <summary>
        /// Appends the component's children in a fixed order, data type 143 under "Pozzetti" and
        /// then 124 under "Condotte". Each call returns the builder that is passed on to the next
        /// call.
        /// </summary>
        public override StringBuilder childrenToJson(StringBuilder strJson)
        {
            strJson = component.childrenToJson(strJson, "Pozzetti", 143);
            strJson = component.childrenToJson(strJson, "Condotte", 124);
            return strJson;
        }
        public override int getBIMManagerType()
        {
            return 296;
        }

        /// <summary>
        /// Only draw mode 0 yields a view mode, "Modello"; any other draw mode returns an empty
        /// list.
        /// </summary>
        public override List<string> getViewMode(int drawmode)
        {
            List<string> ret = new List<string>();
            if (drawmode == 0)
            {
                ret.Add("Modello");
                if (!zenlelixTaskManager.isSS())
                {
                    zenlelixTaskManager.isEI();
                }
            }
            return ret;
        }
        /// <summary>
        /// Element kinds offered for modification when this network's configuration is edited.
        /// </summary>
        public override string[] getConfigurationElementsForModify()
        {
            return new string[] { "Condotta", "PozzettoAcquedotto", "VerticeCondotta" };
        }
        #endregion

        #region Acquedotto
        /// <summary>
        /// Uses an "as" cast, so the component must be a zenlelixAcqNet; with any other component
        /// type the cast gives null and the call throws NullReferenceException.
        /// </summary>
        public override HydroNetwork.Grafo getGrafo()
        {
            return (component as zenlelixAcqNet).getGrafo();
        }
        #endregion

        #region ActivateAction
        /// <summary>
        /// Starts from the base commands and adds entries keyed by title. Dictionary.Add throws
        /// ArgumentException if the base has already used one of these titles. Some commands carry
        /// a number derived from the dictionary size at the moment they are built, so the numbering
        /// depends on how many entries the base supplied.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> dic = base.getCommands();
            if (dic == null)
                dic = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            // The number is taken before the command is added: if the base returned 3 commands,
            // "Traslazione rete" gets cmd 4.
            cmd.cmd = dic.Count + 1;
            cmd.bSend2obj = true;
            cmd.ot_type = zenlelixType();
            cmd.objID = ID;
            cmd.title = "Traslazione rete";
            cmd.bCADView = true;
            cmd.icon = 1323;
            cmd.bDataTreeView = false;
            dic.Add(cmd.title, cmd);
            // In one mode the profile command needs a file with extension "prfacq"; in the other
            // it needs flag ACQ.6. Here cmd is fixed at 17 and the running count goes into action
            // instead.
            if ((zenlelixTaskManager.isSS() && getExt().Equals("prfacq")) || (zenlelixTaskManager.isEI() && (zenlelixTaskManager.app.getFlag("ACQ.6") == true)))
            {
                cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = 17;
                cmd.cmd_cad = 11;
                cmd.ot_type = zenlelixType();
                cmd.objID = ID;
                cmd.icon = 328;
                // With the base's 3 commands plus the translation command, the count is 4, so
                // action becomes 5.
                cmd.action = dic.Count + 1;
                cmd.title = "Definisci Profilo";
                cmd.bCADView = true;
                cmd.bDataTreeView = false;
                dic.Add(cmd.title, cmd);
            }
            // The calculation command points at object 1 of type 3135, the same object whose
            // "Formula" setWizardData writes.
            if ((zenlelixTaskManager.isSS() && getExt().Equals("acq")) || (zenlelixTaskManager.isEI() && (zenlelixTaskManager.app.getFlag("ACQ.2") == true)))
            {
                cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = 6;
                cmd.ot_type = 3135;
                cmd.objID = 1;
                cmd.icon = 1055;
                cmd.title = "Calcolo";
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                dic.Add(cmd.title, cmd);
            }
            // Offered only in SS mode on an "acq" file, and only when the "prfacq" domain is
            // enabled; there is no EI-mode path to this command.
            if ((zenlelixTaskManager.isSS() && getExt().Equals("acq")) && (zenlelixTaskManager.app.getDomainEnabled("prfacq")))
            {
                cmd = new zenlelixActionCommand(component, this);
                cmd.cmd = dic.Count + 1;
                cmd.bSend2obj = true;
                cmd.ot_type = zenlelixType();
                cmd.objID = ID;
                cmd.title = "Esporta per profili";
                cmd.bDataEditView = true;
                cmd.icon = 248;
                dic.Add(cmd.title, cmd);
            }
            // These three commands exist only in EI mode, each behind its own application flag.
            if (zenlelixTaskManager.isEI())
            {
                if ((zenlelixTaskManager.app.getFlag("ACQ.7") == true))
                {
                    cmd = new zenlelixActionCommand(component, this);
                    cmd.cmd = 6;
                    cmd.ot_type = 3333;
                    cmd.objID = 1;
                    cmd.icon = 1192;
                    cmd.title = "Progetto";
                    cmd.bDataEditView = true;
                    cmd.bCADView = true;
                    dic.Add(cmd.title, cmd);
                }
                if ((zenlelixTaskManager.app.getFlag("ACQ.8") == true))
                {
                    cmd = new zenlelixActionCommand(component, this);
                    cmd.cmd = 6;
                    cmd.ot_type = 248;
                    cmd.icon = 270;
                    cmd.title = "Computo";
                    cmd.bDataEditView = true;
                    dic.Add(cmd.title, cmd);
                }
                if ((zenlelixTaskManager.app.getFlag("ACQ.14") == true))
                {
                    cmd = new zenlelixActionCommand(component, this);
                    cmd.cmd = 1;
                    cmd.ot_type = 3124;
                    cmd.icon = 1119;
                    cmd.title = "Verifiche statiche";
                    // The filter limits the static checks to records whose ID is greater than 1.
                    cmd.filter = "ID>1";
                    cmd.bDataEditView = true;
                    cmd.bCADView = true;
                    dic.Add(cmd.title, cmd);
                }
            }
            return dic;
        }


        /// <summary>
        /// Inverse of getViewOptionObject. The argument must be a ViewOption, because the "as" cast
        /// gives null for any other type and the first assignment then throws. The flags are
        /// static, so every network and conduit drawn afterwards uses them.
        /// </summary>
        public override bool ExecuteAction(object zenlelixViewOptionObject)
        {
            var viewOption = zenlelixViewOptionObject as ViewOption;

            zenlelixEMTrasporto.bVisualizzaVertici = viewOption.VisualizzaVerticiInterni;
            zenlelixCondottaPressione.bVisualizzaBlocchiAncoraggio = viewOption.VisualizzaBlocchiAncoraggio;
            zenlelixCondottaPressione.bVisualizzaPezziSpeciali = viewOption.VisualizzaPezziSpeciali;
            zenlelixCondottaPressione.bVisualizzaSfiati = viewOption.VisualizzaSfiati;
            zenlelixCondottaPressione.bVisualizzaScarichi = viewOption.VisualizzaScarichi;
            zenlelixCondottaPressione.bVisualizzaValvole = viewOption.VisualizzaValvole;
            zenlelixCondottaPressione.bVisualizzaIdranti = viewOption.VisualizzaIdranti;
            zenlelixCondottaPressione.bVisualizzaVenturimetri = viewOption.VisualizzaVenturimetri;
            
            return true;
        }
        /// <summary>
        /// Enables commands by the current view mode name. Most titles match by substring, so
        /// "Check rete" and "Check tipologie" both pass a "Check" test. A view mode that none of
        /// the branches recognise enables every command.
        /// </summary>
        public override bool isEnabledCommand(string title, zenlelixDrawMode mode)
        {
            // The model branch also covers an empty view mode name and "Default".
            if (mode.viewmodeName.Equals("Modello") || mode.viewmodeName.Equals("") || mode.viewmodeName.Equals("Default"))
            {
                if (title.Contains("Proprietà"))
                        return true;

                if (title.Contains("Check"))
                    return true;

                if (title.Contains("schema"))
                    return true;

                // Example: in draw mode 10 "Profilo semplificato" is disabled even on a "prfacq"
                // file; in any other draw mode it needs that extension or EI mode with flag ACQ.6.
                if (title.Equals("Profilo semplificato"))
                    if (mode.drawmode!=10)
                        if ((getExt().Equals("prfacq")) || (zenlelixTaskManager.isEI() && (zenlelixTaskManager.app.getFlag("ACQ.6") == true)))
                            return true;
                return false;
            }
            else if (mode.viewmodeName.Equals("Definizione profili"))
            {
                if (title.Contains("Proprietà"))
                    return true;

                if (title.Contains("Check"))
                    return true;

                // Defining a profile also needs at least one data item of type 124 in the
                // component.
                if (title.Equals("Definisci Profilo"))
                    if (component.getDataCount(124) > 0)
                        if ((getExt().Equals("prfacq")) || (zenlelixTaskManager.isEI() && (zenlelixTaskManager.app.getFlag("ACQ.6") == true)))
                            return true;
                return false;
            }
            else if (mode.viewmodeName.StartsWith("Verifica idraulica"))
            {
                if (title.Contains("Proprietà"))
                    return true;

                if (title.Contains("Check"))
                    return true;

                if (title.Contains("Vertici"))
                    return true;

                // "Calcolo" in this view mode uses the same condition that getCommands uses to
                // decide whether to create the calculation command.
                if (title.Contains("Calcolo"))
                    if ((zenlelixTaskManager.isSS() && getExt().Equals("acq")) || (zenlelixTaskManager.isEI() && (zenlelixTaskManager.app.getFlag("ACQ.2") == true)))
                        return true;
                return false;
            }
            else if (mode.viewmodeName.StartsWith("Verifica statica"))
            {
                if (title.Contains("Proprietà"))
                    return true;

                if (title.Contains("Check"))
                    return true;
                return false;
            }
            else if (mode.viewmodeName.Equals("Analisi"))
            {
                if (title.Contains("Proprietà"))
                    return true;

                if (title.Contains("Check"))
                    return true;

                if (title.Contains("Analisi"))
                    return true;

                if (title.Contains("Esplora"))
                    return true;
                return false;
            }
            else if (mode.viewmodeName.Equals("Progetto"))
            {
                if (title.Contains("Proprietà"))
                    return true;

                if (title.Contains("Check"))
                    return true;

                if (title.Contains("Progetto"))
                    return true;

                if (title.Contains("Esplora"))
                    return true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// View modes are never restricted for this object.
        /// </summary>
        public override bool isEnabledViewMode(string title, zenlelixDrawMode mode)
        {
            return true;
        }
        /// <summary>
        /// Rebuilds the command dictionary and asks the component which title goes with the action
        /// number, then dispatches on that title. The rebuilt dictionary follows the current flags
        /// and mode, so the number-to-title mapping is only stable while those stay the same.
        /// Branches are tested in order, and the substring tests mean the first match wins.
        /// </summary>
        public override bool ExecuteAction(object sender, int action,
            int param1, int param2, string param3) 
                {
            string key = component.getCommandKey(getCommands(), action);

            if (Log.bActive)
            {
                Log.add("->zenlelixAcquedotto.ExecuteAction(" + sender.ToString() + "|" + action.ToString() + "|"+ param1.ToString() + "|" + param2.ToString() + "|" + param3 +")");
                Log.add("key=" + key);
            }

            // Check and calculation are forwarded to the component as actions 2001 and 2002, and
            // neither reaches the base handler.
            if (key.Contains("Check"))
            {
                component.ExecuteAction(this, 2001, 0, 0, "Check rete");
                return true;
            }

            if (key.StartsWith("Calcolo"))
            {
                component.ExecuteAction(this, 2002, 0, 0, "Calcolo rete");
                return true;
            }

            // Asks for DX and then DY; an empty answer to either prompt ends the command without
            // translating. DZ stays 0. Both strings are parsed with the current culture, and if
            // either fails to parse nothing moves, yet the command still reports handled. Example:
            // "12.5" and "-3" under a culture with a dot as decimal separator translate everything
            // by (12.5, -3, 0).
            if (key.Contains("Traslazione"))
            {
                string dxM = zenlelixActionCommand.getInputNumber(component, this, "DX[m]", 
                                                "", "0", 0);
                if (!dxM.Equals(""))
                {
                    string dyM = zenlelixActionCommand.getInputNumber(component, this, "DY[m]",
                                                "", "0", 0);
                    if (!dyM.Equals(""))
                    {
                        double dx = 0;
                        double dy = 0;
                        double dz = 0;
                        if (double.TryParse(dxM, out dx) && double.TryParse(dyM, out dy))
                        {
                            component.traslateElements(dx, dy, dz);
                            zenlelixActionCommand.ShowMessage(component, this, "Traslazione eseguita con successo");
                        }
                    }
                }
                return true;
            }
            if (key.Equals("Definisci Profilo"))
            {
                // The profile is created from param3; a success message appears only when add
                // returns an object.
                zenlelixProfilo p = zenlelixProfilo.add(component, 2, "", param3);
                if (p != null)
                {
                    zenlelixActionCommand.ShowMessage(component, this, "Profilo <" + p.Nome + "> creato con successo");
                }
                return true;
            }
            if (key.Equals("Esporta per profili"))
            {
                // An empty file name means the dialog was cancelled, and nothing is copied.
                string fileName = zenlelixActionCommand.SaveFileDialog(component, this, "Seleziona nome",
                                                "file profili *prfacq|*.prfacq");
                if (!fileName.Equals(""))
                {
                    string from = component.getActiveFileName(0);
                    // Copies the active model file to the chosen name. File.Copy without the
                    // overwrite argument throws IOException if that file already exists. The
                    // optional ".default" companion, by contrast, is copied with overwrite.
                    File.Copy(from, fileName);
                    if (File.Exists(from + ".default"))
                        File.Copy(from + ".default",fileName + ".default", true);
                    // The copy is then opened as a component of its own.
                    zenlelixActionCommand.openComponent(component, this, fileName);
                }

                return true;
            }
            if (key.StartsWith("Utenze"))
            {
                   // seleziona le utenze che servono
                if (!param3.Equals(""))
                {
                    zenlelixObject ut = zenlelixObjectLink.getZenlelixObject(component, param3);
                    if (ut != null)
                    {
                        // The type 496 selection is cleared first, so the list editor shows only
                        // the objects associated with this link.
                        component.resetSelectedData(496);
                        component.selectedObjectsAssociate(ut.getAssociationName(), "Associa a", "Utenza.*");
                        zenlelixActionCommand.ShowListEditorSelected(component, this, 496, key);
                    }
                }
                return true;
            }

            // Unlike the earlier branches, this one does not return. After the pozzetto is renamed
            // with the next "P" name and its "Funzione" is set to "presa", control also reaches
            // base.ExecuteAction. The direct cast throws InvalidCastException if the type 143
            // object found is not a zenlelixPozzettoAcquedotto.
            if (key.Equals("Pozzetto di presa"))
            {
                zenlelixPozzettoAcquedotto p = (zenlelixPozzettoAcquedotto)component.getObject(143, "ID", param2.ToString());
                if (p != null)
                {
                    p.Nome = component.getNextName(p.zenlelixType(), "P");
                    p.setVar("Funzione", "presa");
                    p.redraw(sender);
                }
            }
            // Any title not handled above, and "Pozzetto di presa" after its own work, is passed
            // to the base class with the original arguments.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        
        /// <summary>
        /// Children are enabled only in the model view modes (empty, "Modello" or "Default"). In
        /// those modes a network whose Tipo is exactly "rete privata" still refuses
        /// "DistrettoIrriguo" children.
        /// </summary>
        public override bool isEnabledChild(string child, zenlelixDrawMode mode)
        {
            if (mode.viewmodeName.Equals("Modello") || mode.viewmodeName.Equals("")
                                                        || mode.viewmodeName.Equals("Default"))
            {
                if (this.Tipo == "rete privata")
                    if (child == "DistrettoIrriguo")
                        return false;
                return true;
            }
            return false;
        }
        #endregion

        #region WizardData
        public override object getWizardData()
        {
            zenlelixWizardDataAcqNet wd = new zenlelixWizardDataAcqNet(component);
            // A new name is generated only when more than one object of this type already exists;
            // otherwise the wizard keeps the name set by its constructor.
            if (component.getDataCount(zenlelixType()) > 1)
                wd.Nome = component.getNextName(zenlelixType(), "");
            // The single subcomponent fills in its own part of the wizard data only when there is
            // exactly one subcomponent.
            if (component.subComponents.Count == 1)
                if (component.subComponents[0] != null)
                    component.subComponents[0].initWizardData(wd);
            return wd;
        }
        public override void setWizardData(object data)
        {
            // The direct cast throws InvalidCastException if the wizard returns any other type of
            // data.
            zenlelixWizardDataAcqNet wd = (zenlelixWizardDataAcqNet)data;
            Comune = wd.Comune;
            Nome = wd.Nome;
            Tipo = wd.Tipo;
            // The formula is written to object 1 of type 3135 when it exists. Any exception from
            // setVar is swallowed, so a rejected formula leaves the previous one and the wizard
            // keeps going.
            zenlelixObject tm = component.getObject(3135, 1);
            if (tm != null)
            {
                try
                {
                    tm.setVar("Formula", wd.FormulaScabrezza);
                }
                catch { }
            }
            if (wd.condotta != null)
                component.setDefaultObject(wd.condotta);

            // As in getWizardData, the data goes to the subcomponent only when there is exactly
            // one.
            if (component.subComponents.Count == 1)
                component.subComponents[0].applyWizardData(wd);
        }
        #endregion

        #region File
        /// <summary>
        /// Reads a text file of key=value lines; it returns false only when the file does not
        /// exist. Blank lines and lines starting with '#' are skipped. Unknown keys are ignored.
        /// </summary>
        public override bool loadExternalData(string filename)
        {
            if (!File.Exists(filename))
            {
                return false;
            }
            else
            {
                StreamReader reader = new StreamReader(filename);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Equals("") || line[0] == '#')
                        continue;

                    // Empty entries are dropped, so "Nome=" yields one part and is skipped, and
                    // "a=b=c" yields three parts and is skipped too. Only lines with exactly one
                    // key and one non-empty value are used.
                    string[] parts = line.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length != 2)
                        continue;

                    // Keys are not trimmed: "Nome = Rete" has the key "Nome " and matches none of
                    // the tests below.
                    string key = parts[0];
                    string value = parts[1];

                    if (key.Equals("Nome"))
                        setVar("Nome", value);
                    else if (key.Equals("Tipo"))
                        Tipo = value;
                    else if (key.StartsWith("Affondamento"))
                        Zini = Convert.ToDouble(value);
                    else if (key.StartsWith("Passo"))
                        deltaZ = Convert.ToDouble(value);
                }
                reader.Close();
                return true;
            }
        }
        #endregion

        #region Drawable
        /// <summary>
        /// Depth is read from and written to the object's variable store. A value outside [0;2]
        /// leaves the stored value unchanged and calls showRange instead.
        /// </summary>
        [Range("[0;2]")]
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Affondamento delle condotte")]
        [Description("Affondamento di default")]
        [Category("M) Modellazione")]
        public double Zini
        {
            get { return getVarD("Zini"); }
            set { if (checkRange("Zini", value)) setVar("Zini", value); else showRange("Zini"); }
        }
        /// <summary>
        /// Same pattern as Zini, but with the range [0;1].
        /// </summary>
        [Range("[0;1]")]
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Passo di elevazione della condotta")]
        [Description("Passo di elevazione con i comandi sposta giù/su")]
        [Category("M) Modellazione")]
        public double deltaZ
        {
            get { return getVarD("deltaZ"); }
            set { if (checkRange("deltaZ", value)) setVar("deltaZ", value); else showRange("deltaZ"); }
        }
        /// <summary>
        /// Besides storing the flag, the setter pushes it to the shared zenlelixPozzetto statics.
        /// It also refreshes DHAutom from this network's stored pozzDH, so the two statics always
        /// come from the same network.
        /// </summary>
        [DisplayName("Assegnazione automatica altezza pozzetti")]
        [Description("Attiva/Disattiva l'assegnazione automatica dell'altezza pozzetti")]
        [Category("M) Modellazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool pozzHautom
        {
            get { return getVarB("pozzHautom"); }
            set {
                setVar("pozzHautom", value);
                zenlelixPozzetto.bHautom = value;
                zenlelixPozzetto.DHAutom = this.pozzDH; 
            }
        }
        /// <summary>
        /// The shared DHAutom static changes only when the value passes the [0;2] check; a rejected
        /// value leaves both the stored and the static value unchanged.
        /// </summary>
        [Range("[0;2]")]
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Abbassamento pozzetti")]
        [Description("Abbassamento rispetto al collettore più in basso assegnata ai pozzetti in modalità automatica")]
        [Category("M) Modellazione")]
        public double pozzDH
        {
            get { return getVarD("pozzDH"); }
            set { if (checkRange("pozzDH", value))
                {
                    setVar("pozzDH", value);
                    zenlelixPozzetto.DHAutom = value;
                }
                else
                    showRange("pozzDH"); }
        }
        /// <summary>
        /// Stored only; unlike pozzHautom, it touches no shared static.
        /// </summary>
        [DisplayName("Utilizza nodi")]
        [Description("Utilizza i pozzetti come nodi")]
        [Category("M) Modellazione")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool usaNodi
        {
            get { return getVarB("usaNodi"); }
            set
            {
                setVar("usaNodi", value);
            }
        }

        /// <summary>
        /// Clears the static rif and territorio references on zenlelixPozzetto and
        /// zenlelixEMTrasporto before drawing, so no values set earlier carry over into this
        /// network's drawing. Only the internal-vertex flag is taken from the view options here.
        /// The direct cast throws InvalidCastException if viewObjectOptions holds a different type;
        /// a null is simply skipped.
        /// </summary>
        public override void draw(zenlelixDrawMode mode) {
            if (Log.bActive)
            {
                Log.add("->Acquedotto.Draw()");
            }

            zenlelixPozzetto.rif = null;
            zenlelixPozzetto.territorio = null;
            zenlelixEMTrasporto.territorio = null;
            zenlelixEMTrasporto.rif = null;

            ViewOption vop = (ViewOption)mode.viewObjectOptions;
            if (vop != null)
            {
                zenlelixEMTrasporto.bVisualizzaVertici = vop.VisualizzaVerticiInterni;
            }
            base.draw(mode);
            if (Log.bActive)
            {
                Log.add("<-Acquedotto.Draw()");
            }
        }
        #endregion

        #region Stampa
        /// <summary>
        /// The path is the output folder, the model extension without its first character, then
        /// "object.Template.&lt;index&gt;.docx". Example: with extension ".acq" and index 1 this
        /// gives "&lt;output&gt;acq\object.Template.1.docx".
        /// </summary>
        public override string getDocumentTemplate(int index)
        {
            string baseDoc = component.getOutputPath();
            return baseDoc + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
        }

        /// <summary>
        /// Builds the same template path as getDocumentTemplate and hands a print delegate to
        /// PrintProcess. Documents 1 and 2 both use printRelazioneCalcolo and document 3 uses
        /// printVerifica. If the network is not calculated, the user must confirm before printing.
        /// Other index values print nothing.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string baseDoc = component.getOutputPath();
            string templatePath = baseDoc + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";

            component.getObject(3170, 1);

            zenlelixActionCommand a = new zenlelixActionCommand(component, this);

            switch (index)
            {
                case 1: // Relazione di calcolo
                    if (!component.bCalculate)
                        if (!zenlelixActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?"))
                            return "";
                    a.PrintProcess(title, new zenlelixPrintDocument.printDocDelegate(printRelazioneCalcolo), templatePath, mode);
                    break;
                case 2:
                    if (!component.bCalculate)
                        if (!zenlelixActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?"))
                            return "";
                    a.PrintProcess(title, new zenlelixPrintDocument.printDocDelegate(printRelazioneCalcolo), templatePath, mode);
                    break;
                case 3: // verifica
                    if (!component.bCalculate)
                        if (!zenlelixActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?"))
                            return "";
                    a.PrintProcess(title, new zenlelixPrintDocument.printDocDelegate(printVerifica), templatePath, mode);
                    break;
                default:
                    break;
            }
            // The result is always an empty string, whether or not something was printed.
            return "";
        }

        /// <summary>
        /// Produces the calculation report and reports progress through component.printProcess,
        /// rising from 0 to 100 with a label at each stage. The extra .docx files it writes into
        /// the model's output folder are prepared before the main template is opened, presumably
        /// for checkInclude to pull them in.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            // generazione documento 
            string basePath = component.getOutputPath() + component.getModelExt().Substring(1) + "\\";
            component.printProcess = 0;
            string formulaString = zenlelixParser.resolve(component, "CalcoloReteAcquedotto.Formula");

            component.printProcess = 5;
            component.printProcessLabel = "Tipologie utilizzate...";

            component.printProcess = 10;
            component.printProcessLabel = "Aggiornamento vertici...";

            component.printProcess = 20;
            component.printProcessLabel = "Formule di resistenza...";

            // Only a positive index copies a formula file. Example: index 2 copies
            // "formulaResistenza2.docx" over "formulaResistenza.docx"; index 0 or a negative
            // result leaves any earlier file in place.
            int nForm = ExtStrings.indexOf(formulaString, AcqNet._ListofFormulaEx);
            if (nForm > 0)
                File.Copy(basePath + "formulaResistenza" + nForm.ToString() + ".docx",
                            basePath + "formulaResistenza.docx", true);

            string[] arrayForma = new string[] { "Circolare cava" };
            // The only shape listed is "Circolare cava", and its section is built only if its
            // template file exists. Usage is refreshed first, so the "Utilizzata=true" filter
            // lists only the types in use.
            foreach (string forma in arrayForma)
            {
                string template1 = basePath + "list.Tipologia.Forma2D." + forma + ".docx";
                if (File.Exists(template1))
                {
                    component.UpdateUtilizzoTipologie(forma, "Condotta");
                    zenlelixPrintDocument p = new zenlelixPrintDocument(component, "Tipologia", 1);
                    p.setFormatExt("docx");
                    p.addFilter(208, "Utilizzata=true");
                    p.open(template1);
                    p.expandTables(true);
                    p.convertText();
                    p.close();
                    File.Copy(p.getOutput(), basePath + forma + ".docx", true);
                }
            }

            component.printProcess = 25;

            // Makes object 1 of types 3170 and 3132 current before the main document is opened.
            component.setCurrentObject(3170, 1);
            component.setCurrentObject(3132, 1);
            zenlelixPrintDocument pd = new zenlelixPrintDocument(component, "Acquedotto", index);
            // Uses the view format (default "pdf"), or the edit format (default "docx") when mode
            // is 1. The extension chosen here also ends the destination file name.
            pd.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1)
                pd.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));

            // The destination is built from two parts of the active file name plus ".Relazione di
            // calcolo.<ext>".
            String destFileName = component.getActiveFileName(3)
                                    + component.getActiveFileName(2)
                                    + ".Relazione di calcolo." + pd.formatExt;

            if (pd.open(template, component.getOutputPath() + "acq\\") == true)
            {
                component.printProcessLabel = "Inclusione file...";
                pd.checkInclude();
                component.printProcess = 30;
                component.printProcessLabel = "Espansione blocchi...";
                pd.expandBlocks();
                component.printProcess = 35;
                component.printProcessLabel = "Espansione tabelle...";
                pd.expandTables(true);
                component.printProcess = 85;
                component.printProcessLabel = "Conversione testo...";
                pd.convertText();
                component.printProcess = 95;
                component.printProcessLabel = "Chiusura...";
                pd.close();
                component.printProcess = 100;
                // On success the output is moved to the destination name. If the copy or delete
                // throws, the generated output path is returned instead, so the caller always gets
                // a file path once the document was produced.
                try
                {
                    File.Copy(pd.getOutput(), destFileName, true);
                    File.Delete(pd.getOutput());
                    return destFileName;
                }
                catch
                {
                    return pd.getOutput();
                }
            }
            else
            {
                // When the template cannot be opened, progress is set to 100 with an error label
                // and an empty string is returned.
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
            }
            return "";
        }

        /// <summary>
        /// Same document pipeline as the calculation report, but without progress reporting,
        /// included support files or renaming. It returns the generated output path, or empty text
        /// if the template fails to open.
        /// </summary>
        public string printVerifica(string template, int mode)
        {
            zenlelixPrintDocument pd = new zenlelixPrintDocument(component, "Acquedotto", index);
            pd.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1)
                pd.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));
            if (pd.open(template) == true)
            {
                pd.checkInclude();
                pd.expandBlocks();
                pd.expandTables(true);
                pd.convertText();
                pd.close();
                return pd.getOutput();
            }
            return "";
        }
        #endregion

        #region Converter
        /// <summary>
        /// Supplies a fixed, exclusive list of values for the properties that use it. "Tipo" gets
        /// IrrNet._ListofTipo and "Comune" gets the "Nome" column of the "Comune" data. Any other
        /// property gets null, meaning no list.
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

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo"))
                {
                    return new StandardValuesCollection(IrrNet._ListofTipo);
                }
                else if (context.PropertyDescriptor.Name.Equals("Comune"))
                {
                    // The instance must be a zenlelixObject, because the list is read from its
                    // component.
                    return new StandardValuesCollection(((zenlelixObject)context.Instance).component.getDataColumnsValues("Comune", "Nome"));
                }
                return null;
            }
        }
        #endregion
        #region Options
        /// <summary>
        /// Holds the display toggles edited in the property grid. Every element toggle starts true;
        /// internal vertices start hidden, with an empty block name and a scale of 10.0.
        /// </summary>
        public class ViewOption
        {
            public bool _VisualizzaVerticiInterni;
            public string _BloccoVertice = "";
            public double _ScalaBloccoVertice = 10.0;
            public bool _VisualizzaBocchiAncoraggio = true;
            public bool _VisualizzaPezziSpeciali = true;
            public bool _VisualizzaSfiati = true;
            public bool _VisualizzaScarichi = true;
            public bool _VisualizzaValvole = true;
            public bool _VisualizzaIdranti = true;
            public bool _VisualizzaVenturimetri = true;
            

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza vertici interni")]
            [Description("Visualizza i vertici interni con il blocco di riferimento")]
            [Category("B) Planimetria")]
            public bool VisualizzaVerticiInterni
            {
                get { return _VisualizzaVerticiInterni; }
                set { _VisualizzaVerticiInterni = value; }
            }

            /// <summary>
            /// Inside ViewOption the name objStringConverter resolves to the nested converter
            /// declared below, not to the outer one, so BloccoVertice gets its list of blocks.
            /// </summary>
            [DisplayName("Nome del blocco vertice")]
            [Description("Nome del blocco per la visualizzazione del vertice interno")]
            [Category("B) Planimetria")]
            [TypeConverter(typeof(objStringConverter))]
            public string BloccoVertice
            {
                get { return _BloccoVertice; }
                set { _BloccoVertice = value; }
            }

            [DisplayName("Scala del blocco vertice")]
            [Description("Scala del blocco per la visualizzazione del vertice interno")]
            [Category("B) Planimetria")]
            public double ScalaBloccoVertice
            {
                get { return _ScalaBloccoVertice; }
                set { _ScalaBloccoVertice = value; }
            }

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza blocchi")]
            [Description("Visualizza i blocchi di ancoraggio")]
            [Category("C) Elementi interni condotta")]
            public bool VisualizzaBlocchiAncoraggio
            {
                // This property is backed by the field spelled _VisualizzaBocchiAncoraggio.
                get { return _VisualizzaBocchiAncoraggio; }
                set { _VisualizzaBocchiAncoraggio = value; }
            }

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza pezzi speciali")]
            [Description("Visualizza i pezzi speciali")]
            [Category("C) Elementi interni condotta")]

            public bool VisualizzaPezziSpeciali
            {
                get { return _VisualizzaPezziSpeciali; }
                set { _VisualizzaPezziSpeciali = value; }
            }
            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza sfiati")]
            [Description("Visualizza gli sfiati")]
            [Category("C) Elementi interni condotta")]

            public bool VisualizzaSfiati
            {
                get { return _VisualizzaSfiati; }
                set { _VisualizzaSfiati = value; }
            }

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza scarichi")]
            [Description("Visualizza gli scarichi")]
            [Category("C) Elementi interni condotta")]

            public bool VisualizzaScarichi
            {
                get { return _VisualizzaScarichi; }
                set { _VisualizzaScarichi = value; }
            }

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza valvole")]
            [Description("Visualizza le valvole")]
            [Category("C) Elementi interni condotta")]

            public bool VisualizzaValvole
            {
                get { return _VisualizzaValvole; }
                set { _VisualizzaValvole = value; }
            }

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza idranti")]
            [Description("Visualizza gli idranti")]
            [Category("C) Elementi interni condotta")]

            public bool VisualizzaIdranti
            {
                get { return _VisualizzaIdranti; }
                set { _VisualizzaIdranti = value; }
            }

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza venturimetri")]
            [Description("Visualizza i venturimetri")]
            [Category("C) Elementi interni condotta")]

            public bool VisualizzaVenturimetri
            {
                get { return _VisualizzaVenturimetri; }
                set { _VisualizzaVenturimetri = value; }
            }

            /// <summary>
            /// Used only by BloccoVertice. It marks the list as exclusive, so only the names in
            /// zenlelixComponent._ListofBlocks can be chosen.
            /// </summary>
            class objStringConverter: StringConverter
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
            /// Only "BloccoVertice" gets a list, taken from zenlelixComponent._ListofBlocks.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("BloccoVertice"))
                {
                    return new StandardValuesCollection(zenlelixComponent._ListofBlocks );
                }
                return null;
            }
            }
        }
    #endregion
    }
}
