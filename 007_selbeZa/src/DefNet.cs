/*
 * Defines two network objects built on csiReteTrasporto: a drainage network and a road network.
 * Each one supplies its type code, icon, name and list of types, plus view modes and commands that
 * depend on the running application (isSS or isEI) and on feature flags. Command titles are what
 * isEnabledCommand and ExecuteAction later match against, after component.getCommandKey turns an
 * action number back into a title. The drainage network can also be filled from wizard data or a
 * key=value text file, and it builds its calculation report by first writing fixed-name
 * sub-documents into the template folder and then expanding the main template. The road network
 * checks the alignment elements of each road against limits taken from Strade and reports
 * warnings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using sdLib_Legacy;
using selbeZa_Utility;
using System.Drawing.Drawing2D;

namespace selbeZa
{
    /// <summary>
    /// Drainage network object, whose type list comes from DefNet.
    /// </summary>
    public class csiReteDeflusso : csiReteTrasporto
    {
        /// <summary>
        /// This constructor does not call init(), so _ListofTipo is not replaced here; the indexed
        /// constructor does call it.
        /// </summary>
        public csiReteDeflusso(csiComponent component) : base(component) { }
        public csiReteDeflusso(csiComponent component, int index) : base(component, index) { init(); }
    
        //################################
        //Per istanziare classi dinamicamente ###

        public override void init()
        {
            base.init();
            // Runs after base.init(), so the DefNet list is the one left in place when init
            // returns.
            _ListofTipo = DefNet._ListofTipo;
        }
        
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "ReteDeflusso";
        }
        public override int csiType()
        {
            return (int)EPY_Type.RETE_DEFLUSSO;
        }
        public override int getIcon(int mode)
        {
            return (int)EPY_Icons.net_deflusso;
        }

        public override List<csiObjectMsgLink> check()
        {
            // Returns null rather than a list, so this object adds no model-check messages of its
            // own.
            return null;
        }
        
        /// <summary>
        ///Metodi per la visualizzazione: se drawmode=0 definire i possibili tipi di visualizzazione nel vettore ViewMode[]
        /// </summary>
        /// <param name="drawmode"></param>
        /// <returns></returns>
        public override List<string> getViewMode(int drawmode)
        {
            // Only drawmode 0 produces names; any other drawmode returns an empty list. Example:
            // in EI with only flag FGN.2 set, the result is Modello, Verifica idraulica, Analisi,
            // Progetto.
            List<string> viewmode = new List<string>();
            if (drawmode == 0)
            {
                viewmode.Add("Modello");

                if (csiTaskManager.isSS())
                {
                    // In SS, hydraulic verification is offered only for models whose extension is
                    // "def".
                    if (getExt().Equals("def")) viewmode.Add("Verifica idraulica");
                }
                else if (csiTaskManager.isEI())
                {
                    if (csiTaskManager.app.getFlag("FGN.6"))
                        viewmode.Add("Definizione profili");

                    if (csiTaskManager.app.getFlag("FGN.2"))
                        viewmode.Add("Verifica idraulica");

                    viewmode.Add("Analisi");

                    viewmode.Add("Progetto");

                    if (csiTaskManager.app.getFlag("ACQ.12"))
                        viewmode.Add("GIS");

                    // Simulazione needs both the ACQ.9 flag and the static bAmbienteSimulazione
                    // switch.
                    if (csiTaskManager.app.getFlag("ACQ.9") && csiComponent.bAmbienteSimulazione)
                        viewmode.Add("Simulazione");
                }
            }
            return viewmode;
        }

        public override object getWizardData()
        {
            // The name is the next free name for this type. The remaining fields are filled only
            // when the component has exactly one non-null subcomponent.
            csiWizardDataDefNet data = new csiWizardDataDefNet(component);
            data.Nome = component.getNextName(csiType(), "");
            if (component.subComponents.Count == 1 && !object.Equals(component.subComponents[0], null))
                component.subComponents[0].initWizardData(data);
            return data;
        }
        public override void setWizardData(object data)
        {
            // The cast throws InvalidCastException if the caller passes any other data type.
            csiWizardDataDefNet wdata = (csiWizardDataDefNet)data;

            // Name and type are written to the drainage network with index 1 fetched from the
            // component, not to this instance directly.
            csiReteDeflusso rd = (csiReteDeflusso)component.getObject((int)EPY_Type.RETE_DEFLUSSO, 1);
            rd.Nome = wdata.Nome;
            // If Tipo does not hold a string, the "as" cast gives null.
            rd.Tipo = wdata.Tipo as string;

            if (!object.Equals(wdata.canale, null))
                component.setDefaultObject(wdata.canale);

            csiLeggePioggia lp = (csiLeggePioggia)component.getObject((int)EPY_Type.LEGGE_PIOGGIA, 1);
            if (!object.Equals(lp, null))
            {
                // legpio indexes both the description list and the parameter set. 0 copies a and
                // n, 1 copies the five curve parameters, and any other index only sets the
                // description.
                lp.Descrizione = LegPio._ListofTipoLeggePioggia[wdata.legpio];
                if (wdata.legpio == 0) //Pluviometrica puntuale
                {
                    lp.a = wdata.legpio1_a;
                    lp.n = wdata.legpio1_n;
                }
                else if (wdata.legpio == 1) //Curve a1-to-n
                {
                    lp._a = wdata.legpio2_a;
                    lp._n = wdata.legpio2_n;
                    lp.a1 = wdata.legpio2_a1;
                    lp.n1 = wdata.legpio2_n1;
                    lp.to = wdata.legpio2_to;
                }
            }

            // The single subcomponent receives the same wizard object to apply its own fields.
            if (component.subComponents.Count == 1)
               component.subComponents[0].applyWizardData(data);
        }

        public override bool loadExternalData(string filename)
        {
            // Returns false only when the file is missing; otherwise returns true after reading
            // every line.
            if (!File.Exists(filename)) return false;
            FileInfo fi = new FileInfo(filename);
            long length  =fi.Length;

            StreamReader sr = new StreamReader(filename);
            string line = sr.ReadLine();
            int ncanali = 0;
            while (!object.Equals(line, null))
            {
                // Blank lines and lines starting with '#' are skipped. The empty check comes
                // first, so line[0] is never read on an empty string.
                if (line.Equals("") || line[0] == '#')
                {
                    line = sr.ReadLine(); 
                    continue;
                }

                // RemoveEmptyEntries means "Nome=" yields one part and is ignored. "a=b=c" yields
                // three parts and is ignored too; only exactly two parts are used.
                string[] wl = line.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (wl.Length == 2)
                {

                    string var = wl[0];
                    string val = wl[1];

                    if (var.Equals("Nome")) setVar("Nome", val);
                    else if (var.Equals("Tipo")) Tipo = val;
                    else if (var.StartsWith("Affondamento")) Zini = Convert.ToDouble(val);
                    else if (var.StartsWith("Passo")) deltaZ = Convert.ToDouble(val);
                    ncanali++;
                }
                line = sr.ReadLine();
            }
            sr.Close();

            return true;
        }

        /// <summary>
        /// Child objects are editable only in the Modello view mode or when the mode name is empty
        /// or "Default".
        /// </summary>
        public override bool isEnabledChild(string child, csiDrawMode mode)
        {
            //in modello si possono modificare tutti gli elementi
            if (!mode.viewmodeName.Equals("Modello") && !mode.viewmodeName.Equals("") && !mode.viewmodeName.Equals("Default"))
                return false;
            return true;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Adds to the base commands. A null result from base is replaced by an empty
            // dictionary.
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (object.Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd;
            // The dictionary is keyed by title, so Add throws ArgumentException if the base has
            // already supplied the same title. action records the command's position at insertion
            // time, for example 4 when three commands already exist.
            if (csiActionCommand.CheckFlag(this.component, (object)this, "profili", false))
            {
                cmd = new csiActionCommand(this.component, (object)this);
                cmd.cmd = (int)ECmd.OBJECT;
                cmd.cmd_cad = (int)ECmd.EDSRV;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.icon = (int)EPY_Icons.net_profilo;
                cmd.action = cmds.Count + 1;
                cmd.title = "Definisci Profilo";
                cmd.bCADView = true;
                cmds.Add(cmd.title, cmd);
            }

            // && binds tighter than ||, so this reads (SS and extension "def") or (EI and FGN.2).
            // It is the same condition that adds the "Verifica idraulica" view mode.
            if (csiTaskManager.isSS() && getExt().Equals("def") || csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.2"))
            {
                cmd = new csiActionCommand(component, (object)this);
                cmd.cmd = (int)ECmd.DIALOG;
                cmd.ot_type = (int)EPY_Type.CALCOLO_IDRAULICO_RETE;
                // objID 1 points the dialog at the first hydraulic calculation object, not at this
                // network.
                cmd.objID = 1;
                cmd.icon = (int)EPY_Icons.calcola;
                cmd.title = "Calcolo";
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                cmds.Add(cmd.title, cmd);
            }
            if (csiTaskManager.isEI())
            {
                cmd = new csiActionCommand(component, (object)this);
                cmd.cmd = (int)ECmd.DIALOG;
                cmd.ot_type = (int)EPY_Type.FGN_PROGETTO_RETE;
                cmd.objID = 1;
                cmd.icon = (int)EPY_Icons.fgnProgetto;
                cmd.title = "Progetto";
                cmd.bDataEditView = true;
                cmd.bCADView = true;
                cmd.bDataTreeView = true;
                cmds.Add(cmd.title, cmd);
                
                cmd = new csiActionCommand(component, (object)this);
                cmd.cmd = (int)ECmd.DIALOG;
                cmd.ot_type = (int)EPY_Type.COMPUTO_FOGNARIA;
                cmd.objID = 1;
                cmd.icon = (int)EPY_Icons.compFognatura;
                cmd.title = "Computo";
                cmd.bDataEditView = true;
                cmd.bDataTreeView = true;
                cmds.Add(cmd.title, cmd);
            }
            return cmds;
        }
        /// <summary>
        /// Titles are mostly matched by substring, and the first view-mode block that matches
        /// decides. For example, in Analisi "Calcolo" is disabled, while any mode not listed here
        /// (such as GIS or Simulazione) enables every command.
        /// </summary>
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            //Modello
            if (mode.viewmodeName.Equals("Modello") || mode.viewmodeName.Equals("") || mode.viewmodeName.Equals("Default"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("schema")) return true;
                else if (title.Equals("Crea Profilo semplificato")) return (csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.6"));
                return false;
            }
            //Definizione profili
            if (mode.viewmodeName.Equals("Definizione profili"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Equals("Definisci Profilo")) return component.getDataCount((int)EPY_Type.CANALE) > 0 && (csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.6"));
                return false;
            }
            //verifica idraulica
            if (mode.viewmodeName.StartsWith("Verifica idraulica"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("Vertici")) return true;
                else if (title.Contains("Calcolo")) return (csiTaskManager.isSS() && getExt().Equals("def") || csiTaskManager.isEI() && csiTaskManager.app.getFlag("FGN.2"));
                return false;
            }
            //verifica statica
            if (mode.viewmodeName.StartsWith("Verifica statica"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                return false;
            }
            //Analisi
            if (mode.viewmodeName.Equals("Analisi"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("Analisi")) return true;
                else if (title.Contains("Esplora")) return true;
                return false;
            }
            //progetto
            if (mode.viewmodeName.Equals("Progetto"))
            {
                if (title.Contains("Proprietà")) return true;
                else if (title.Contains("Check")) return true;
                else if (title.Contains("Progetto")) return true;
                else if (title.Contains("Esplora")) return true;
                return false;
            }
            // Fallback for every other view mode: all commands are enabled.
            return true;
        }
        public override bool isEnabledViewMode(string title, csiDrawMode mode)
        {
            return true;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Rebuilds the command list so that the action number maps back to a title. Titles
            // containing "Check" run the model check, "Definisci Profilo" creates a profile, and
            // everything else goes to the base.
            string title = component.getCommandKey(getCommands(),action);
            if(title.Contains("Check"))
            {
                component.ExecuteAction(this,(int)EAction.MODELCHECK, 0, 0, "");
                return true;
            }
            if (title.Equals("Definisci Profilo"))
            {
                // A success message is shown only when add returns a profile; the action counts as
                // handled either way.
                csiProfilo p = csiProfilo.add(component,3,"", param3);
                if (p!=null) csiActionCommand.ShowMessage(component, (object)this, "Profilo <" + p.Nome+"> creato con successo");
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        //Metodo per il calcolo - solo per DEFLUSSO
        public void checkLunghezzePendenzeCalcolo()
        {
            // Does nothing unless at least one of the automatic length or slope flags is set.
            // Otherwise it copies each channel's current length and/or slope into its calculation
            // variables.
            if (!LungCalcAutom && !PendCalcAutom) return;

            foreach (object obj in component.getObjects((int)EPY_Type.CANALE))
            {
                csiCanale canale = (csiCanale)obj;
                if (LungCalcAutom)
                    canale.setVar("lunghezza_calc", canale.Lunghezza);
                if (PendCalcAutom)
                    canale.setVar("pendenza_calc", canale.pendenza);
            }
        }

        /// <summary>
        /// Allowed range is 0 to 10 m. A value outside it, such as 12, is not stored; showRange is
        /// called and the previous value stays.
        /// </summary>
        [RangeAttribute("[0;10]")]
        [SdM(uSdM.m, uSdM.m)]
        [DisplayNameAttribute("Affondamento dei canali")]
        [DescriptionAttribute("Affondamento di default del primo vertice del canale (quota scorrimento)")]
        [CategoryAttribute("M) Modellazione")]
        public double Zini
        {
            get { return getVarD("Zini"); }
            set
            {
                if (checkRange("Zini", value)) setVar("Zini", value);
                else showRange("Zini");
            }
        }

        /// <summary>
        /// Allowed range is 0 to 1 m. Out-of-range values are not stored and showRange is called
        /// instead.
        /// </summary>
        [RangeAttribute("[0;1]")]
        [SdM(uSdM.m, uSdM.m)]
        [DisplayNameAttribute("Passo di elevazione del canale")]
        [DescriptionAttribute("Passo di elevazione con i comandi sposta giù/su")]
        [CategoryAttribute("M) Modellazione")]
        public double deltaZ
        {
            get { return getVarD("deltaZ"); }
            set
            {
                if (checkRange("deltaZ", value)) setVar("deltaZ", value);
                else showRange("deltaZ");
            }
        }

        public override void draw(csiDrawMode mode)
        {
            // territorio and rif are static on csiEMTrasporto, so clearing them before the base
            // draw affects every user of those fields.
            csiEMTrasporto.territorio = null;
            csiEMTrasporto.rif = null;
            base.draw(mode);
        }

        public override string printDocument(int index, string title, int mode)
        {
            string path = component.getOutputPath();
            // Template path is the output path, then the model extension without its first
            // character, then the file name. For example, extension ".def" and index 1 give
            // "<output>def\object.Template.1.docx".
            string template = path + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            csiActionCommand cmd = new csiActionCommand(component, (object)this);
            switch (index)
            {
                // For an uncalculated network, answering No returns "" without printing.
                case 1: //relazione di calcolo
                    if (component.bCalculate == false)
                    {
                        if (!csiActionCommand.ShowQueryYesNo(this.component, (object)this, "La rete non è calcolata. Continuare?")) return "";
                    }
                    cmd.PrintProcess(title, printRelazioneCalcolo, template, mode);
                    break;
                case 5: //relazione di legge di pioggia
                    cmd.PrintProcess(title, printRelazioneLeggePioggia, template, mode);
                    break;
            }
            // Returns "" in every case; the path produced by the print delegate is not passed back
            // through this method.
            return "";
        }
        public string printRelazioneCalcolo(string template, int mode)
        {
            if(csiTaskManager.isEI())
            {
                // The design object is recalculated before the length and slope copy below, so
                // that copy sees its updated values.
                csiObject object_FGN_Progetto = component.getObject((int)EPY_Type.FGN_PROGETTO, 1);
                if(object_FGN_Progetto!=null)
                    object_FGN_Progetto.recalc("@print");
            }

            string path;
            csiObject mod;
            csiLeggePioggia pioggia;

            // printProcess moves through 0, 5, 10, 15, 20, 25, 30, 70, 90 and 100 as the steps
            // complete, each paired with a label.
            component.printProcess = 0; component.printProcessLabel = "Check tipologie...";
            checkLunghezzePendenzeCalcolo(); //dopo aver ricalcolato recalc("@print") se serve calcola lunghezze e pendenze

            component.printProcess = 5; component.printProcessLabel = "Legge di pioggia...";

            // Folder that holds the per-extension templates, with a trailing backslash. Every
            // sub-document below is written into it.
            path = component.getOutputPath()  + component.getModelExt().Substring(1) + "\\";

            mod = component.getObject((int)EPY_Type.CALCOLO_IDRAULICO_RETE, 1);
            // The report is abandoned, returning "", when either the calculation object or the
            // rain law is missing.
            if (object.Equals(mod, null)) return "";
            pioggia = (csiLeggePioggia)component.getObject((int)EPY_Type.LEGGE_PIOGGIA, 1);
            if (object.Equals(pioggia, null)) return "";

            // i is the position of the rain-law description in the type list, and it selects the
            // rain-law template.
            int i = ExtStrings.indexOf(pioggia.Descrizione, LegPio._ListofTipoLeggePioggia);

            component.printProcess = 10;

            string template_LP = "";
            if (i != 4)
            {
                template_LP = path + "LeggePioggia" + i.ToString() + ".docx";
            }
            else
            {
                // For type 4 the template also depends on the compartment. Its list position minus
                // one becomes the suffix, so position 3 gives "LeggePioggia4_2.docx". Position 0
                // gives k = -1 and is reported as unknown.
                int k = ExtStrings.indexOf(pioggia.Compartimento, LegPio._ListofCompartimenti) - 1;
                if (k == -1) { csiActionCommand.ShowMessage(component, (object)this, "Compartimento sconosciuto: " + pioggia.Compartimento); return ""; }
                template_LP = path + "LeggePioggia4_" + k.ToString() + ".docx";              
            }

            // A missing rain-law template shows a message and stops the report.
            if (!File.Exists(template_LP)) { csiActionCommand.ShowMessage(component, (object)this, "Impossibile trovare il template: " + template_LP); return ""; }

            component.printProcess = 15;

            csiPrintDocument printLP = new csiPrintDocument(component, "LeggePioggia", pioggia.index); printLP.setFormatExt("docx");
            printLP.open(template_LP); 
            printLP.expandTables(true);
            printLP.convertText();
            printLP.close();
            // The rendered rain-law document overwrites the fixed name LeggePioggia.docx in the
            // template folder.
            System.IO.File.Copy(printLP.getOutput(), path + "LeggePioggia.docx", true);

            component.printProcessLabel = "Metodo di calcolo...";
            int met = ExtStrings.indexOf(mod.getVarS("Metodo"), DefNet._ListofMetodo);
            int modQ = ExtStrings.indexOf(mod.getVarS("FormulaQ"), DefNet._ListofFormulaQ);

            // Method position maps to file: 1 to Metodo1, 2 to Metodo2, 3 to Metodo4, and 4 to
            // Metodo3a–d according to the FormulaQ position. Any other combination copies nothing,
            // so an existing Metodo.docx is left as it was.
            if (met == 1) System.IO.File.Copy(path + "Metodo1.docx", path + "Metodo.docx", true);
            else if (met == 2) System.IO.File.Copy(path + "Metodo2.docx", path + "Metodo.docx", true);
            else if (met == 3) System.IO.File.Copy(path + "Metodo4.docx", path + "Metodo.docx", true);
            else if (met == 4)
            {
                if (modQ == 1) System.IO.File.Copy(path + "Metodo3a.docx", path + "Metodo.docx", true);
                else if (modQ == 2) System.IO.File.Copy(path + "Metodo3b.docx", path + "Metodo.docx", true);
                else if (modQ == 3) System.IO.File.Copy(path + "Metodo3c.docx", path + "Metodo.docx", true);
                else if (modQ == 4) System.IO.File.Copy(path + "Metodo3d.docx", path + "Metodo.docx", true);
            }

            component.printProcessLabel = "Formula di resistenza...";
            int modFR = ExtStrings.indexOf(mod.getVarS("Formula"), DefNet._ListofFormula);
            // Resistance formula position picks the file; for example, position 2 copies
            // formulaResistenza2.docx. File.Copy throws if that file is missing, and nothing here
            // catches it.
            System.IO.File.Copy(path + "formulaResistenza" + modFR.ToString() + ".docx", path + "formulaResistenza.docx", true);

            //tutto questo va fatto qui perchè nel documento attuale non ci sono le tipologie
            component.ClearUtilizzoTipologie();

            if (component.cmpTipologie != null) component.cmpTipologie.ClearUtilizzoTipologie();
            string[] strTipologie = { "Rettangolare aperta", "Trapezia", "Poligonale aperta" };
            // For each of the three shapes whose list template exists, the types used by channels
            // are marked, printed with the "Utilizzata=true" filter, and saved as "<shape>.docx".
            // Shapes without a template are skipped.
            foreach (string filter in strTipologie)
            {
                string t = path + "list.Tipologia.Forma2D." + filter + ".docx";
                if (File.Exists(t))
                {
                    component.UpdateUtilizzoTipologie(filter, "Canale");

                    csiPrintDocument printTipologia = new csiPrintDocument(component, "Tipologia", 1); printTipologia.setFormatExt("docx");
                    printTipologia.addFilter((int)EPY_Type.TIPOLOGIA, "Utilizzata=true");

                    printTipologia.open(t);
                    printTipologia.expandTables(true);
                    printTipologia.convertText();
                    printTipologia.close();
                    File.Copy(printTipologia.getOutput(), path + filter + ".docx", true);
                }
            }

            component.printProcess = 20;
            csiPrintDocument print = new csiPrintDocument(component, "ReteDeflusso", index);
            // The view format defaults to pdf; only mode 1 switches to the edit format, which
            // defaults to docx.
            print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));

            if (mode == 1)
                print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            // Final name is the two active-file-name parts followed by ".Relazione di calcolo."
            // and the chosen extension.
            string fileout = component.getActiveFileName(3) + component.getActiveFileName(2) + @".Relazione di calcolo." + print.formatExt;

            if (print.open(template, path)) //il template viene lasciato in locale per la generazione dei singoli canali
            {
                component.printProcessLabel = "Inclusione file...";
                print.checkInclude(); //prima!

                // The main template is processed in this order: includes, blocks, tables, text,
                // close.
                component.printProcess = 25; component.printProcessLabel = "Conversione blocchi...";
                print.expandBlocks();

                component.printProcess = 30; component.printProcessLabel = "Conversione tabelle...";
                print.expandTables(true);

                component.printProcess = 70;
                component.printProcessLabel = "Conversione testo...";
                print.convertText();

                component.printProcess = 90;
                component.printProcessLabel = "Chiusura...";
                print.close();

                component.printProcess = 100;
                // On success the temporary output is removed and the final path returned. If the
                // copy or the delete throws, the temporary output path is returned, even when the
                // copy had already succeeded.
                try
                {
                    File.Copy(print.getOutput(), fileout, true);
                    File.Delete(print.getOutput());
                    return fileout;
                }
                catch
                {
                    return print.getOutput();
                }
            }
            else
            {
                // A template that cannot be opened ends the progress at 100 and returns "".
                component.printProcessLabel = "Impossibile creare il documento";
                component.printProcess = 100;
                return "";
            }
        }
        public string printRelazioneLeggePioggia(string template, int mode)
        {
            // Needs rain law 1. When a station with the rain law's station name exists, it is made
            // the current station object before printing.
            csiLeggePioggia pioggia = (csiLeggePioggia)component.getObject((int)EPY_Type.LEGGE_PIOGGIA, 1);
            if (object.Equals(pioggia, null)) return "";

            csiStazionePioggia staz = (csiStazionePioggia)component.getObject((int)EPY_Type.STAZIONE_PIOGGIA, "Nome", pioggia.Stazione);
            if (!object.Equals(staz, null))
                component.setCurrentObject((int)EPY_Type.STAZIONE_PIOGGIA, staz.index);

            csiPrintDocument print = new csiPrintDocument(component, "LeggePioggia", 1);

            // Unlike the calculation report, every mode other than 0 selects the edit format here.
            if (mode == 0) //lancio viewer
                print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            else //lancio editor
                print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));

            string fileout = component.getActiveFileName(3) + component.getActiveFileName(2) + @".Relazione legge di pioggia." + print.formatExt;
            
            // The result of open is not checked here, unlike in printRelazioneCalcolo.
            print.open(template);

            print.setProcess(30);
            // Steps run in order: conditional blocks, blocks, tables, text, then trim. setProcess
            // advances the progress value at each step.
            print.testConditionalBlocks();

            print.setProcess(50);
            print.expandBlocks();

            print.setProcess(60);
            print.expandTables(true);

            print.setProcess(80);
            print.convertText();
            print.trim();

            print.setProcess(100);
            print.close();

            try
            {
                // Same fallback as the calculation report: the final path is returned on success,
                // and the temporary output path if the copy or delete throws.
                File.Copy(print.getOutput(), fileout, true);
                File.Delete(print.getOutput());
                return fileout;
            }
            catch
            {
                return print.getOutput();
            }
        }
    }
    /// <summary>
    /// Road network object, whose type list comes from Strade.
    /// </summary>
    public class csiReteStradale : csiReteTrasporto
    {
        public csiReteStradale(csiComponent component) : base(component) { }
        public csiReteStradale(csiComponent component, int index) : base(component, index) { init(); }
        /// <summary>
        /// With bInit false, init() is skipped and _ListofTipo is not replaced.
        /// </summary>
        public csiReteStradale(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        //################################
        //Per istanziare classi dinamicamente ###

        public override void init()
        {
            base.init();
            // Runs after base.init(), so the road type list is the one left in place.
            _ListofTipo = Strade._ListofTipoRete;
        }
        public override void setDefault()
        {
            base.setDefault();
        }

        public override string objectName()
        {
            return "ReteStradale";
        }
        public override int csiType()
        {
            return (int)EPY_Type.RETE_STRADALE;
        }
        public override int getIcon(int mode)
        {
            return (int)EPY_Icons.rete_stradale;
        }

        public override List<string> getViewMode(int drawmode)
        {
            //Viewmode
            List<string> viewmode = new List<string>();
            // Only drawmode 0 produces names: Modello and Planimetria. Other drawmodes return an
            // empty list.
            if (drawmode == 0)
            {
                viewmode.Add("Modello");
                viewmode.Add("Planimetria");
            }
            return viewmode;
        }

        public override List<csiObjectMsgLink> check()
        {
            // Clears earlier messages, then for each road logs its speeds and limits and checks
            // its alignment elements. The result is component.messages.
            component.clearMessages();
            component.addMessage("CHECK NORMATIVA");

            component.addMessage("-check elementi di tracciato");
            
            csiObject[] strs = component.getObjects((int)EPY_Type.STRADA);
            if (!object.Equals(strs, null))
            {
                foreach (csiObject tmp in strs)
                {
                    csiStrada strada = tmp as csiStrada;
                    component.addMessage("STRADA: " + strada.Nome);
                    component.addMessage("Vp max: "+strada.Vmax.ToString());
                    component.addMessage("Vp min: " + strada.Vmin.ToString());
                    
                    // Straight-length limits depend only on Vmax; the radius limits depend on road
                    // type and setting. Rstar and R25 are only logged, not checked.
                    double Lmax = Strade.getLRmax(strada.Vmax);
                    double Lmin = Strade.getLRmin(strada.Vmax);
                    double Rmin = Strade.getRmin(strada.Tipo, strada.Ambito);
                    double Rstar = Strade.getRstar(strada.Tipo, strada.Ambito);
                    double R25 = Strade.getR25(strada.Tipo, strada.Ambito);
                    component.addMessage("Lrettifilo min: " + ExtConvert.ToString(Lmin));
                    component.addMessage("Lrettifilo max: " + ExtConvert.ToString(Lmax));
                    component.addMessage("Rmin: " + ExtConvert.ToString(Rmin));
                    component.addMessage("RStar: " + ExtConvert.ToString(Rstar));
                    component.addMessage("R25: " + ExtConvert.ToString(R25));

                    // Elements belong to a road when their "Elemento" field equals the road's
                    // name.
                    csiObject[] p_s = component.getObjects((int)EPY_Type.ELEMENTO_TRACCIATO, "Elemento", strada.Nome);
                    if (!object.Equals(p_s, null))
                    {
                        foreach (csiObject p_tmp in p_s)
                        {
                            csiElementoTracciato el = p_tmp as csiElementoTracciato;
                            // Types are compared exactly. A straight outside [Lmin, Lmax] raises a
                            // warning; for example, with Lmin 30, a 25 m straight warns that it is
                            // too short. Curves are checked only against Rmin, and any other Tipo
                            // is not checked.
                            if (el.Tipo.Equals("rettifilo"))
                            {
                                if (el.Lunghezza < Lmin)
                                   component.addWarning(new csiObjectMsgLink("il rettifilo ha una lunghezza inferiore a quella minima: " + ExtConvert.ToString(el.Lunghezza), el.csiType(), el.ID));
                                if (el.Lunghezza > Lmax)
                                    component.addWarning(new csiObjectMsgLink("il rettifilo ha una lunghezza superiore a quella massima: " + ExtConvert.ToString(el.Lunghezza), el.csiType(), el.ID));
                            }
                            else if (el.Tipo.Equals("curva circolare"))
                            {
                                if (el.Raggio < Rmin)
                                    component.addWarning(new csiObjectMsgLink("la curva circolare ha un raggio inferiore a quello minimo: " + ExtConvert.ToString(el.Raggio), el.csiType(), el.ID));
                            }
                        }
                    }
                }
            }
            
            return component.messages;
        }
        public override bool recalc(string name)
        {
            // Handled if the base handles the name or the name is exactly "Rete"; anything else
            // returns false.
            if (base.recalc(name)) return true;
            if (name.Equals("Rete")) return true;
            return false;
        }

        public override string[] getHideProperties()
        {
            List<string> Hide = new List<string>();
            Hide.AddRange(base.getHideProperties());
            // Hides the automatic length and slope flags, which only the drainage network's
            // calculation reads.
            Hide.AddRange(new string[] { "LungCalcAutom", "PendCalcAutom" });
            // Shows LargSezione and NPuntiSezione again if the base hid them; List.Remove removes
            // only the first match and does nothing if absent.
            Hide.Remove("LargSezione");
            Hide.Remove("NPuntiSezione");
            return Hide.ToArray();
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (object.Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;
            
            cmd = new csiActionCommand(component, (object)this);
            // Here the position number goes into cmd, not action, and bSend2obj is set.
            cmd.cmd = cmds.Count + 1; cmd.bSend2obj = true;
            cmd.ot_type = csiType(); cmd.objID = ID;
            cmd.icon = (int)EPY_Icons.verifica_tracciato;
            cmd.title = "Analizza"; cmd.tooltip = "Analizza tracciati";
            cmd.bCADView = true; cmd.bDataEditView = true; cmd.bDataListView = true;
            cmds.Add(cmd.title, cmd);

            return cmds;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Any title starting with "Analizza" runs the route analysis through CalculateProcess;
            // all others go to the base.
            string title = component.getCommandKey(getCommands(),action);
            if(title.StartsWith("Analizza"))
            {
                  csiActionCommand cmd = new csiActionCommand(this.component, sender);
                  // The component must be a csiRoadNet; the cast throws InvalidCastException
                  // otherwise.
                  cmd.CalculateProcess("Calcola", ((csiRoadNet)((csiObject)this).component).AnalisiTracciati, 0);
                return true;
            }
            return base.ExecuteAction(sender,action,param1,param2,param3);
        }

        /// <summary>
        /// Allowed range is 0 to 2 m relative to ground level. Out-of-range values are not stored
        /// and showRange is called.
        /// </summary>
        [RangeAttribute("[0;2]")]
        [SdM(uSdM.m, uSdM.m)]
        [DisplayNameAttribute("Quota di default")]
        [DescriptionAttribute("Quota di default per i nuovi elementi rispetto alla quota del terreno")]
        [CategoryAttribute("M) Modellazione")]
        public double Zini
        {
            get { return getVarD("Zini"); }
            set
            {
                if (checkRange("Zini", value)) setVar("Zini", value);
                else showRange("Zini");
            }
        }

        /// <summary>
        /// Allowed range is 0 to 1 m. Out-of-range values are not stored and showRange is called.
        /// </summary>
        [RangeAttribute("[0;1]")]
        [SdM(uSdM.m, uSdM.m)]
        [DisplayNameAttribute("Passo di elevazione altimetrico")]
        [DescriptionAttribute("Passo di elevazione altimetrico utilizzato con i comandi sposta giù/su")]
        [CategoryAttribute("M) Modellazione")]
        public double deltaZ
        {
            get { return getVarD("deltaZ"); }
            set
            {
                if (checkRange("deltaZ", value)) setVar("deltaZ", value);
                else showRange("deltaZ");
            }
        }

        public override void draw(csiDrawMode mode)
        {
            // In "Definizione profili" only layer changes happen and base.draw is skipped. Section
            // routes are read by index from 1 to the count, and changeLayer runs only for those
            // with more than one element. For example, with three routes where one has a single
            // element, changeLayer runs twice.
            if (getViewModeLabel(mode).Equals("Definizione profili"))
            {
                for (int i = 1; i <= component.getDataCount((int)EPY_Type.TRACCIATO_SEZIONE); i++)
                {
                    csiProfilo traccia = (csiProfilo)component.getObject((int)EPY_Type.TRACCIATO_SEZIONE, i);
                    if (!object.Equals(traccia.Elementi, null) && traccia.Elementi.Length > 1)
                        mode.view.changeLayer(traccia.objectListName());
                }
                return;
            }
            base.draw(mode);
        }
    }
}
