/*
 * Models a network object that sets which view modes, child objects and commands are shown, passes
 * wizard input to the rain-law object, reads settings from a key=value text file and builds its
 * printed reports. Which view modes and commands exist depends on the application mode (isSS or
 * isEI), on the model extension "def" and on feature flags. All state goes through the shared
 * component: objects are fetched by type code and index, and progress is reported through
 * printProcess and printProcessLabel. To print, printDocument picks a delegate by report index.
 * printRelazioneCalcolo first copies the rain-law, method, resistance-formula and section-type
 * fragments into the model's output folder, then opens the main template against that folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using zenlelixFoundation;
using zenlelixFoundation.Types;
using zenlelixFoundation.CmpMsg;
using zenlelixFEL.ObjSvg;
using zenlelixFoundation.Executor;
using zenlelixFoundation.Charts;
using zenlelixFEL.FeObj;

namespace selbeZa {
    public class zenlelixReteDeflusso : zenlelixReteTrasporto {

        /// <summary>
        /// This constructor does not call init, so the type list is not set here.
        /// </summary>
        public zenlelixReteDeflusso(zenlelixComponent component) : base(component) {
        }

        /// <summary>
        /// This overload calls init, so _ListofTipo is set once construction ends.
        /// </summary>
        public zenlelixReteDeflusso(zenlelixComponent component, int index) : base(component, index) {
            init();
        }

        #region "Override"

        public override void init() {
            base.init();
            // This runs after base.init, so if the base assigns _ListofTipo too, the DefNet list
            // is the one that stays.
            _ListofTipo = DefNet._ListofTipo;
        }

        public override void setDefault() {
            base.setDefault();
        }

        public override string objectName() {
            return ("ReteDeflusso");
        }

        public override int zenlelixType() {
            // Type code 5017 is also the code setWizardData uses to find the network object that
            // it fills.
            return (5017);
        }

        public override int getIcon(int mode) {
            return (177);
        }

        public override List<zenlelixObjectMsgLink> check() {
            // No check messages are produced for this object.
            return (null);
        }

        /// <summary>
        /// Only drawmode 0 gives any names, and every other value returns an empty list. Under
        /// isSS, "Verifica idraulica" appears only for a "def" model. Under isEI, the flags FGN.6,
        /// FGN.2, ACQ.12 and ACQ.9 add their modes, and "Simulazione" also needs the simulation
        /// environment.
        /// </summary>
        public override List<string> getViewMode(int drawmode) {
            List<string> names = new List<string>();

            if (drawmode == 0) {
                names.Add("Modello");

                if (zenlelixTaskManager.isSS()) {
                    if(getExt().Equals("def")) names.Add("Verifica idraulica");
                } else if (zenlelixTaskManager.isEI()) {
                    if (zenlelixTaskManager.app.getFlag("FGN.6")) names.Add("Definizione profili");  // attiva le funzioni di definizione profilo attraverso zenlelixProfilo
                    if (zenlelixTaskManager.app.getFlag("FGN.2")) names.Add("Verifica idraulica");
                    names.Add("Analisi");
                    names.Add("Progetto");
                    if (zenlelixTaskManager.app.getFlag("ACQ.12")) names.Add("GIS");
                    if (zenlelixTaskManager.app.getFlag("ACQ.9") && zenlelixComponent.bAmbienteSimulazione) names.Add("Simulazione");
                }

            }

            return (names);

        }

        /// <summary>
        /// The default name is the component's next free name for type 5017. The single
        /// subcomponent fills its part of the data only when there is exactly one subcomponent and
        /// it is not null.
        /// </summary>
        public override object getWizardData() {
            zenlelixWizardDataDefNet data = new zenlelixWizardDataDefNet(component);
            data.Nome = component.getNextName(zenlelixType(), "");
            if (component.subComponents.Count == 1)
                if (!object.Equals(component.subComponents[0], null)) component.subComponents[0].initWizardData(data);

            return (data);
        }

        /// <summary>
        /// The data must be a zenlelixWizardDataDefNet. Name and type are written to the
        /// component's first type-5017 object, which need not be this instance.
        /// </summary>
        public override void setWizardData(object data) {
            zenlelixWizardDataDefNet dsdata = (zenlelixWizardDataDefNet)data;

            zenlelixReteDeflusso reteDef = (zenlelixReteDeflusso)component.getObject(5017, 1);
            reteDef.Nome = dsdata.Nome;
            reteDef.Tipo = dsdata.Tipo;

            // A channel default is set only when the wizard supplied one.
            if (!object.Equals(dsdata.canale, null)) component.setDefaultObject(dsdata.canale);

            zenlelixLeggePioggia legpio = (zenlelixLeggePioggia)component.getObject(3122, 1);
            if (!object.Equals(legpio, null)) {
                // dsdata.legpio indexes the rain-law type list. Index 0 sets a and n, and index 1
                // sets _a, _n, a1, n1 and to. Any other index changes only the description.
                legpio.Descrizione = LegPio._ListofTipoLeggePioggia[dsdata.legpio];
                if (dsdata.legpio == 0) {
                    legpio.a = dsdata.legpio1_a;
                    legpio.n = dsdata.legpio1_n;
                } else if (dsdata.legpio == 1) {
                    legpio._a = dsdata.legpio2_a;
                    legpio._n = dsdata.legpio2_n;
                    legpio.a1 = dsdata.legpio2_a1;
                    legpio.n1 = dsdata.legpio2_n1;
                    legpio.to = dsdata.legpio2_to;
                }
            }

            // The subcomponent applies its data after the network and rain-law fields are written.
            if (component.subComponents.Count == 1)
                component.subComponents[0].applyWizardData(data);
        }

        /// <summary>
        /// Returns false only when the file does not exist. Blank lines and lines starting with '#'
        /// are skipped. A line is used only when splitting on '=' leaves exactly two parts, so
        /// "Nome=" and "a=b=c" are ignored. Nome and Tipo must match exactly, while Affondamento
        /// and Passo match as prefixes. For example, "Affondamento dei canali=1.5" sets Zini to 1.5
        /// through its range-checked setter.
        /// </summary>
        public override bool loadExternalData(string filename) {
            if (!File.Exists(filename)) return (false);

            FileInfo fi = new FileInfo(filename);
            long size = fi.Length;
            StreamReader sr = new StreamReader(filename);
            string record = sr.ReadLine();
            int linecount = 0;
            while (!object.Equals(record, null)) {
                if (record.Equals("") || record[0] == '#') {
                    record = sr.ReadLine();
                    continue;
                }

                string[] fields = record.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 2) {
                    string key = fields[0];
                    string data = fields[1];

                    if (key.Equals("Nome")) {
                        setVar("Nome", data);
                    } else if (key.Equals("Tipo")) {
                        Tipo = data;
                    } else if (key.StartsWith("Affondamento")) {
                        Zini = Convert.ToDouble(data);
                    } else if (key.StartsWith("Passo")) {
                        deltaZ = Convert.ToDouble(data);

                    }

                    linecount++;
                }

                record = sr.ReadLine();
            }

            sr.Close();

            return (true);
        }

        /// <summary>
        /// Child objects are enabled only in the "Modello", empty or "Default" view modes.
        /// </summary>
        public override bool isEnabledChild(string child, zenlelixDrawMode mode) {
            if (!mode.viewmodeName.Equals("Modello") && !mode.viewmodeName.Equals("") && !mode.viewmodeName.Equals("Default")) return (false);
            return (true);
        }

        /// <summary>
        /// Commands are added to the base dictionary under their titles. Dictionary.Add throws if
        /// the base already holds the same title.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands() {
            Dictionary<string, zenlelixActionCommand> commands = base.getCommands();
            if (object.Equals(commands, null))
                commands = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand cmdItem;

            // "Definisci Profilo" is added only when the "profili" flag check passes. Its action
            // number is the dictionary count plus one at the time it is inserted.
            if (zenlelixActionCommand.CheckFlag(component, this, "profili", false)) {
                cmdItem = new zenlelixActionCommand(component, this);
                cmdItem.cmd = 17;
                cmdItem.cmd_cad = 11;
                cmdItem.ot_type = zenlelixType();
                cmdItem.objID = ID;
                cmdItem.icon = 328;
                cmdItem.action = commands.Count + 1;
                cmdItem.title = "Definisci Profilo";
                cmdItem.bCADView = true;
                commands.Add(cmdItem.title, cmdItem);
            }

            // Because && binds tighter than ||, this means (isSS and a "def" model) or (isEI and
            // FGN.2). This is the same rule that adds the "Verifica idraulica" view mode.
            if ((zenlelixTaskManager.isSS()) && getExt().Equals("def") || 
                (zenlelixTaskManager.isEI() && zenlelixTaskManager.app.getFlag("FGN.2"))) {

                cmdItem = new zenlelixActionCommand(component, this);
                cmdItem.cmd = 6;
                // 3133 is the same type code that printRelazioneCalcolo reads as the network
                // holding Metodo, FormulaQ and Formula.
                cmdItem.ot_type = 3133;
                cmdItem.objID = 1;
                cmdItem.icon = 1055;
                cmdItem.title = "Calcolo";
                cmdItem.bDataEditView = true;
                cmdItem.bCADView = true;
                commands.Add(cmdItem.title, cmdItem);
            }

            // "Progetto" and "Computo" are offered only under isEI, and "Computo" has no CAD view.
            if (zenlelixTaskManager.isEI()) {

                cmdItem = new zenlelixActionCommand(component, this);
                cmdItem.cmd = 6;
                cmdItem.ot_type = 3198;
                cmdItem.objID = 1;
                cmdItem.icon = 1192;
                cmdItem.title = "Progetto";
                cmdItem.bDataEditView = true;
                cmdItem.bCADView = true;
                cmdItem.bDataTreeView = true;
                commands.Add(cmdItem.title, cmdItem);

                cmdItem = new zenlelixActionCommand(component, this);
                cmdItem.cmd = 6;
                cmdItem.ot_type = 248;
                cmdItem.objID = 1;
                cmdItem.icon = 270;
                cmdItem.title = "Computo";
                cmdItem.bDataEditView = true;
                cmdItem.bDataTreeView = true;
                commands.Add(cmdItem.title, cmdItem);

            }

            return (commands);
        }

        /// <summary>
        /// Titles are matched by substring per view mode, so any title containing "Check" or
        /// "Proprietà" passes in every listed mode. A view mode that is not listed enables every
        /// command. For example, in "Analisi", "Proprietà" is true and "Calcolo" is false.
        /// </summary>
        public override bool isEnabledCommand(string title, zenlelixDrawMode mode) {

            if (mode.viewmodeName.Equals("Modello") || mode.viewmodeName.Equals("") || mode.viewmodeName.Equals("Default")) {
                if (title.Contains("Proprietà")) return (true);
                if (title.Contains("Check")) return (true);
                if (title.Contains("schema")) return (true);
                if (title.Equals("Crea Profilo semplificato")) return (zenlelixTaskManager.isEI() && zenlelixTaskManager.app.getFlag("FGN.6")) ;

                return (false);
            }
            else if (mode.viewmodeName.Equals("Definizione profili")) {
                if (title.Contains("Proprietà")) return (true);
                if (title.Contains("Check")) return (true);
                // "Definisci Profilo" needs at least one type-127 object, the same type that
                // checkLunghezzePendenzeCalcolo walks as channels, and under isEI it also needs
                // the FGN.6 flag.
                if (title.Equals("Definisci Profilo") && component.getDataCount(127) > 0) return (zenlelixTaskManager.isEI() && zenlelixTaskManager.app.getFlag("FGN.6"));

                return (false);
            }
            else if (mode.viewmodeName.StartsWith("Verifica idraulica")) {
                if (title.Contains("Proprietà")) return (true);
                if (title.Contains("Check")) return (true);
                if (title.Contains("Vertici")) return (true);
                // This repeats the same condition that getCommands uses to add "Calcolo", so the
                // command is enabled exactly when it exists.
                if (title.Contains("Calcolo")) return (zenlelixTaskManager.isSS() && getExt().Equals("def")) || (zenlelixTaskManager.isEI() && zenlelixTaskManager.app.getFlag("FGN.2"));

                return (false);
            }
            else if (mode.viewmodeName.StartsWith("Verifica statica")) {
                if (title.Contains("Proprietà")) return (true);
                if (title.Contains("Check")) return (true);

                return (false);
            }
            else if (mode.viewmodeName.Equals("Analisi")) {
                if (title.Contains("Proprietà")) return (true);
                if (title.Contains("Check")) return (true);
                if (title.Contains("Analisi")) return (true);
                if (title.Contains("Esplora")) return (true);

                return (false);
            }
            else if (mode.viewmodeName.Equals("Progetto")) {
                if (title.Contains("Proprietà")) return (true);
                if (title.Contains("Check")) return (true);
                if (title.Contains("Progetto")) return (true);
                if (title.Contains("Esplora")) return (true);

                return (false);
            }

            return (true);
        }

        public override bool isEnabledViewMode(string title, zenlelixDrawMode mode) {
            return (true);
        }

        /// <summary>
        /// The action number is turned back into a title using a fresh getCommands list. The
        /// "Check" substring test runs before the exact title match, and titles that match neither
        /// go to the base.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {

            string key = component.getCommandKey(getCommands(), action);
            if (key.Contains("Check")) {
                component.ExecuteAction(this, 2001);
                return (true);
            } else if (key.Equals("Definisci Profilo")) {
                // The success message is shown only when add returns a profile.
                zenlelixProfilo profilo = zenlelixProfilo.add(component, 3, "", param3);
                if (!object.Equals(profilo, null)) zenlelixActionCommand.ShowMessage(component, this, "Profilo <" + profilo.Nome + "> creato con successo");
                return (true);
            }

            return (base.ExecuteAction(sender, action, param1, param2, param3));
        }

        #endregion

        #region "Bridge"

        /// <summary>
        /// This runs only when automatic length or slope is on. It copies each type-127 object's
        /// Lunghezza and/or pendenza into its lunghezza_calc and pendenza_calc variables, and the
        /// loop casts every element to zenlelixCanale.
        /// </summary>
        public void checkLunghezzePendenzeCalcolo() {
            if (LungCalcAutom || PendCalcAutom) {
                zenlelixObject[] canali = component.getObjects(127);
                foreach (zenlelixCanale cnl in canali) {
                    if (LungCalcAutom) cnl.setVar("lunghezza_calc", cnl.Lunghezza);
                    if (PendCalcAutom) cnl.setVar("pendenza_calc", cnl.pendenza);
                }
            }
        }

        #endregion

        #region "Variables - zenlelixLine"
        /// <summary>
        /// Values outside [0;10] m call showRange and leave the stored value unchanged. The same
        /// rule applies to deltaZ with [0;1].
        /// </summary>
        [Range("[0;10]"), SdM(uSdM.m, uSdM.m), System.ComponentModel.DisplayName("Affondamento dei canali"), System.ComponentModel.Description("Affondamento di default del primo vertice del canale (quota scorrimento)"),
        System.ComponentModel.Category("M) Modellazione")]
        public double Zini {
            get { return (getVarD("Zini")); }
            set { if (checkRange("Zini", value)) setVar("Zini", value); else showRange("Zini"); }
        }

        [Range("[0;1]"), SdM(uSdM.m, uSdM.m), System.ComponentModel.DisplayName("Passo di elevazione del canale"), System.ComponentModel.Description("Passo di elevazione con i comandi sposta giù/su"),
        System.ComponentModel.Category("M) Modellazione")]
        public double deltaZ {
            get { return (getVarD("deltaZ")); }
            set { if (checkRange("deltaZ", value)) setVar("deltaZ", value); else showRange("deltaZ"); }
        }

        #endregion

        #region Draw
        /// <summary>
        /// The static territorio and rif fields of zenlelixEMTrasporto are cleared on every draw,
        /// before base.draw runs.
        /// </summary>
        public override void draw(zenlelixDrawMode mode) {
            zenlelixEMTrasporto.territorio = null;
            zenlelixEMTrasporto.rif = null;

            base.draw(mode);
        }
        #endregion

        #region Print

        /// <summary>
        /// For a model extension ".def", the template is output + "def\object.Template.1.docx" when
        /// index is 1. Only indexes 1 and 5 start printing, and this method returns an empty string
        /// on every path.
        /// </summary>
        public override string printDocument(int index, string title, int mode) {
            string output = component.getOutputPath();
            string template = output + component.getModelExt().Substring(1) +  @"\object.Template." + index.ToString() + ".docx";

            zenlelixActionCommand actioncmd = new zenlelixActionCommand(component, this);

            switch (index) {

                case 1:
                    // If the network has not been calculated, the user must confirm before
                    // printing. Answering no returns at once.
                    if (!component.bCalculate)
                        if (!zenlelixActionCommand.ShowQueryYesNo(component, this, "La rete non è calcolata. Continuare?")) return ("");

                    actioncmd.PrintProcess(title, new zenlelixPrintDocument.printDocDelegate(printRelazioneCalcolo), template, mode);
                    break;
       
                case 5:
                    actioncmd.PrintProcess(title, new zenlelixPrintDocument.printDocDelegate(printRelazioneLeggePioggia), template, mode);
                    break;

            }

            return ("");

        }

        /// <summary>
        /// The steps in this method advance progress in the order 0, 5, 10, 15, 20, then 25 to 100.
        /// Every fragment file is written into datapath before the main template is opened there.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode) {

            if (zenlelixTaskManager.isEI()) {
                zenlelixObject rq = component.getObject(3197, 1);
                // Under isEI, the type-3197 object is recalculated with "@print" before anything
                // else runs.
                if(rq != null) rq.recalc("@print");
            }

            component.printProcess = 0;
            component.printProcessLabel = "Check tipologie...";
            // The calculation length and slope are refreshed first, so the printed tables see the
            // current values.
            checkLunghezzePendenzeCalcolo();

            component.printProcess = 5;
            component.printProcessLabel = "Legge di pioggia...";
            string datapath = component.getOutputPath() + component.getModelExt().Substring(1) + @"\";

            zenlelixObject rete = component.getObject(3133, 1);
            // If the network or rain-law object is missing, nothing is printed and an empty string
            // is returned.
            if (object.Equals(rete, null)) return ("");
            zenlelixLeggePioggia legpio = (zenlelixLeggePioggia)component.getObject(3122, 1);
            if (object.Equals(legpio, null)) return ("");
            int index = ExtStrings.indexOf(legpio.Descrizione, LegPio._ListofTipoLeggePioggia);

            component.printProcess = 10;
            string legpiofile = "";
            // Every rain-law type other than position 4 uses LeggePioggia<index>.docx. Type 4
            // picks a per-compartment file instead.
            if (index != 4)
                legpiofile = datapath + "LeggePioggia" + index.ToString() + ".docx";
            else {
                // tlpi is the compartment's list position minus one. Position 0 gives -1 and stops
                // with a message, and position 3 gives LeggePioggia4_2.docx.
                int tlpi = ExtStrings.indexOf(legpio.Compartimento, LegPio._ListofCompartimenti) - 1;
                if (tlpi == -1) {
                    zenlelixActionCommand.ShowMessage(component, this, "Compartimento sconosciuto: " + legpio.Compartimento);
                    return ("");
                }
                legpiofile = component.getOutputPath() + component.getModelExt().Substring(1) + "LeggePioggia4_" + tlpi.ToString() + ".docx";
            }
            if (!File.Exists(legpiofile)) {
                zenlelixActionCommand.ShowMessage(component, this, "Impossibile trovare il template: " + legpiofile);
                return ("");
            }

            component.printProcess = 15;
            // The chosen rain-law template is filled in and then copied over
            // datapath\LeggePioggia.docx, where the main report picks it up.
            zenlelixPrintDocument document = new zenlelixPrintDocument(component, "LeggePioggia", legpio.index);
            document.setFormatExt("docx");
            document.open(legpiofile);
            document.expandTables(true);
            document.convertText();
            document.close();
            File.Copy(document.getOutput(), datapath + "LeggePioggia.docx", true);

            component.printProcessLabel = "Metodo di calcolo...";
            // Metodo.docx is chosen by method position: 1 gives Metodo1, 2 gives Metodo2 and 3
            // gives Metodo4. Position 4 picks Metodo3a to Metodo3d by the FormulaQ position. Any
            // other value leaves the existing Metodo.docx as it is.
            int im = ExtStrings.indexOf(rete.getVarS("Metodo"), DefNet._ListofMetodo);
            int imQ = ExtStrings.indexOf(rete.getVarS("FormulaQ"), DefNet._ListofFormulaQ);
            if (im == 1) {
                File.Copy(datapath + "Metodo1.docx", datapath + "Metodo.docx", true);
            } else if (im == 2) {
                File.Copy(datapath + "Metodo2.docx", datapath + "Metodo.docx", true);
            } else if (im == 3) {
                File.Copy(datapath + "Metodo4.docx", datapath + "Metodo.docx", true);
            } else if (im == 4) {
                if (imQ == 1) File.Copy(datapath + "Metodo3a.docx", datapath + "Metodo.docx", true);
                else if (imQ == 2) File.Copy(datapath + "Metodo3b.docx", datapath + "Metodo.docx", true);
                else if (imQ == 3) File.Copy(datapath + "Metodo3c.docx", datapath + "Metodo.docx", true);
                else if (imQ == 4) File.Copy(datapath + "Metodo3d.docx", datapath + "Metodo.docx", true);
            }

            component.printProcessLabel = "Formula di resistenza...";
            int ix = ExtStrings.indexOf(rete.getVarS("Formula"), DefNet._ListofFormula);
            // For example, Formula position 2 copies formulaResistenza2.docx over
            // formulaResistenza.docx. File.Copy throws if the source file is missing.
            File.Copy(datapath + "formulaResistenza" + ix.ToString() + ".docx", datapath + "formulaResistenza.docx", true);

            // azzero valore utilizzo tipologie
            component.ClearUtilizzoTipologie();
            // The usage counters are reset in both the component and its type component, so only
            // shapes marked below count as used.
            if (!object.Equals(component.cmpTipologie, null)) component.cmpTipologie.ClearUtilizzoTipologie();
            string[] nametipologie = new string[] { "Rettangolare aperta", "Trapezia", "Poligonale aperta" };
            // Only shapes whose list template exists in datapath are marked as used by "Canale".
            // Each of them is then printed with filter 208 set to Utilizzata=true and saved as
            // datapath\<shape>.docx.
            foreach (string item in nametipologie) {
                string temptype = datapath + "list.Tipologia.Forma2D." + item + ".docx";
                if (File.Exists(temptype)) {
                    //Aggiorno valore utilizzo tipologie
                    component.UpdateUtilizzoTipologie(item, "Canale");

                    zenlelixPrintDocument docprint = new zenlelixPrintDocument(component, "Tipologia", 1);
                    docprint.setFormatExt("docx");
                    docprint.addFilter(208, "Utilizzata=true"); // filtro tipologie utilizzate
                    docprint.open(temptype);
                    docprint.expandTables(true);
                    docprint.convertText();
                    docprint.close();
                    File.Copy(docprint.getOutput(), datapath + item + ".docx", true);
                }
            }

            component.printProcess = 20;

            // The index passed here is the rain-law list position computed above.
            zenlelixPrintDocument rdocument = new zenlelixPrintDocument(component, "ReteDeflusso", index);
            // The view format defaults to pdf. Mode 1 switches to the edit format, which defaults
            // to docx.
            rdocument.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1) rdocument.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));

            // The final name is activeFileName(3) + activeFileName(2) + ".Relazione di calcolo." +
            // the format extension.
            string outputDocument = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + rdocument.formatExt;

            // If the template cannot be opened, progress is set to 100 with an error label and an
            // empty string is returned.
            if (rdocument.open(template, datapath)) {

                component.printProcessLabel = "Inclusione file...";

                rdocument.checkInclude();

                component.printProcess = 25;
                component.printProcessLabel = "Conversione blocchi...";

                rdocument.expandBlocks();

                component.printProcess = 30;
                component.printProcessLabel = "Conversione tabelle...";

                rdocument.expandTables(true);

                component.printProcess = 70;
                component.printProcessLabel = "Conversione testo...";

                rdocument.convertText();

                component.printProcess = 90;
                component.printProcessLabel = "Chiusura...";

                rdocument.close();

                component.printProcess = 100;


                // The finished file is copied to its final name and the temporary output is
                // deleted. If any step throws, the temporary path is returned instead.
                try {
                    File.Copy(rdocument.getOutput(), outputDocument, true);
                    File.Delete(rdocument.getOutput());

                    return (outputDocument);

                } catch {
                    return (rdocument.getOutput());
                }
            } else {
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
            }
            return ("");
        }


        public string printRelazioneLeggePioggia(string template, int mode) {
            zenlelixLeggePioggia legpio = (zenlelixLeggePioggia)component.getObject(3122, 1);
            if (object.Equals(legpio, null)) return ("");

            // The matching rain station, found by name, becomes the component's current type-5012
            // object, so the report refers to that station.
            zenlelixStazionePioggia stazione = (zenlelixStazionePioggia)component.getObject(5012, "Nome", legpio.Stazione);
            if (!object.Equals(stazione, null)) component.setCurrentObject(5012, stazione.index);

            zenlelixPrintDocument document = new zenlelixPrintDocument(component, "LeggePioggia", 1);
            // Unlike printRelazioneCalcolo, every mode other than 0 uses the edit format.
            if (mode == 0) document.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
            else document.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));
            string outputDocument = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione legge di pioggia." + document.formatExt;
            document.open(template);
            document.setProcess(30);

            document.testConditionalBlocks();
            document.setProcess(50);
            document.expandBlocks();
            document.setProcess(60);
            document.expandTables(true);
            document.setProcess(80);
            document.convertText();
            document.trim();
            document.setProcess(100);
            document.close();



            try {
                File.Copy(document.getOutput(), outputDocument, true);
                File.Delete(document.getOutput());

                return (outputDocument);
            } catch {
                return (document.getOutput());
            }

        }
        #endregion


    }
}
