/*
 * Compares an existing masonry wall with a project wall to assess how an opening changes a wall.
 * Both walls are picked by name from the static list _ListofMuri, which init fills. calculate
 * looks both walls up and builds and solves their setti, using the factors set in the general and
 * per-wall categories. It then reads the percentage properties so that each comparison value is
 * written into the object's variables. The property getters, percentages and report printing go
 * through getMuroEsistente and getMuroProgetto. These return the walls cached by calculate or the
 * getters, and look a wall up by name only while its cache is still null. printRelazioneCalcolo
 * fills a document template and appends one sheet for each assigned wall.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace selbeZa
{
    public class csiProgettoAperturaVani : csiObject
    {
        public const string catGenerale = "A) Generale";
        public const string catMuroEsistente = "E) Muro esistente";
        public const string catMuroProgetto = "P) Muro di progetto";
        public const string catRiepilogo = "R) Riepilogo";

        /// <summary>
        /// Shared by every instance and by objStringConverter. It must be filled by init before
        /// MuroEsistente or MuroProgetto is read, because their getters use element 0 as the
        /// default.
        /// </summary>
        public static string[] _ListofMuri;

        //Ottimizzazione in lettura
        private csiMuro _muroEsistente = null;
        /// <summary>
        /// The cache fields are assigned by calculate and by the property getters. Once a field is
        /// non-null, the getters reuse it instead of looking up the name again.
        /// </summary>
        private csiMuro _muroProgetto = null;

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component"></param>
        public csiProgettoAperturaVani(csiComponent component)
            : base(component, 0)
        {

        }
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiProgettoAperturaVani(csiComponent component, int index)
            : base(component, index)
        {
            // Unlike the one-argument constructor, this one always runs init, so the wall list and
            // the default factors are ready.
            init();
        }
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="component"></param>
        /// <param name="index"></param>
        public csiProgettoAperturaVani(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }
        /// <summary>
        /// Imposta la struttura di default
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// Inizializza l'oggetto
        /// </summary>
        public override void init()
        {
            base.init();
            // Refreshes the people list before _ListofMuri is rebuilt from objects of type 401 by
            // their Nome, so both dropdowns reflect the current model.
            component.updateAnagrafica("Nominativo", false);
            _ListofMuri = component.fillStringList(_ListofMuri, 401/*murature*/, "Nome", true);
            // A value of zero is treated as unset and replaced with a default. Every default lies
            // inside its setter's Range, so none is rejected by checkRange: 1.05 for GammaFe, 1.35
            // for FC, 1 for CM1 and CM2, and 1.5 for mu1 and mu2.
            if (GammaFe == 0) GammaFe = 1.05;
            if (FC == 0) FC = 1.35;
            if (CM1 == 0) CM1 = 1;
            if (mu1 == 0) mu1 = 1.5;
            if (CM2 == 0) CM2 = 1;
            if (mu2 == 0) mu2 = 1.5;
        }
        public override string objectName()
        {
            return "ProgettoAperturaVani";
        }

        public override int csiType()
        {
            return 3219/*progetto apertura vani*/;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente")
                || varname.Equals("Progettista"))
            {
                // Only Committente and Progettista open the people picker. The chosen person's
                // Nominativo becomes the value, and cancelling returns an empty string.
                csiAnagrafica ana = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", 100, "", false, component.getCmpArchivio("anagrafica"), false);
                if (!Object.Equals(ana, null)) return ana.Nominativo;

                return "";
            }
            return value;
        }
        /// <summary>
        /// Definizione delle proprietà da nascondere
        /// </summary>
        /// <returns></returns>
        public override string[] getHideProperties()
        {
            List<string> hlist = new List<string>();
            // When a wall is "(non assegnato)", its inputs and results are hidden. The Riepilogo
            // percentages are hidden only when the project wall is unassigned.
            if (MuroEsistente.Equals("(non assegnato)"))
            {
                hlist.AddRange(new string[] { "CM1", "mu1", "TipologiaEsistente", "LunghezzaEsistente", "nSettiMurariEsistente", "nSettiAperturaEsistente", "Ke", "Vue", "Due" });
            }
            if (MuroProgetto.Equals("(non assegnato)"))
            {
                hlist.AddRange(new string[] { "CM2", "mu2", "TipologiaProgetto", "LunghezzaProgetto", "nSettiMurariProgetto", "nSettiAperturaProgetto", "Kp", "Vup", "Dup" });
                hlist.AddRange(new string[] { "percK", "percVu", "percDu" });
            }
            return hlist.ToArray();
        }
        /// <summary>
        /// Gestione contextMenuStrip
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // The commands are keyed by title in the dictionary, so each title can appear only
            // once in the list returned with the base entries.
            Dictionary<string, csiActionCommand> list = base.getCommands();
            if (Object.Equals(list, null)) list = new Dictionary<string, csiActionCommand>();

            /*apertura tab proprietà struttura*/
            csiActionCommand ac = new csiActionCommand(component, this);
            // Command 6 selects a row. Here it targets this object by its own type and ID, which
            // opens its property tab.
            ac.cmd = 6/*selezione riga*/;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Proprietà";
            ac.icon = (int)cfg.cfgIcon.SETTING;
            ac.bCADView = true;
            ac.bDataListView = true;
            ac.bGISView = true;
            ac.bDataTreeView = true;
            list.Add(ac.title, ac);

            /*apertura tab contenuto struttura progetto*/
            ac = new csiActionCommand(component, this);
            ac.cmd = 6/*selezione riga*/;
            // Also a row selection, but aimed at object 1 of the COMPONENT3131 type, which shows
            // the project data in the edit view.
            ac.ot_type = (int)cfg.cfgCsiType.COMPONENT3131;
            ac.objID = 1;
            ac.icon = (int)cfg.cfgIcon.EDIT_3D_FILE;
            ac.title = "Dati progetto";
            ac.bDataTreeView = false;
            ac.bDataEditView = true;
            list.Add(ac.title, ac);

            /*apertura tab calcolo struttura*/
            ac = new csiActionCommand(component, this);
            // Its number depends on how many commands exist already, so ExecuteAction recognises
            // it by title through getCommandKey rather than by a fixed number.
            ac.cmd = list.Count + 1;
            ac.bSend2obj = true;
            ac.icon = (int)csiIcon.calculate;
            ac.title = "Calcola";
            ac.bDataEditView = true;
            ac.bDataTreeView = false;
            ac.bDataTreeView = false;
            list.Add(ac.title, ac);


            return list;
        }
        /// <summary>
        /// Esecuzione comandi da contextmenustrip e toolbar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command description is looked up before the checks; action 99 is then accepted
            // without doing anything.
            string description = component.getCommandKey(getCommands(), action);

            if (action == 99) return true;
            if (description.Contains("Calcola"))
            {
                csiActionCommand ac = new csiActionCommand(component, sender);
                // calculate runs as a process in MODEFEM mode. Its returned messages come from
                // component.messages.
                ac.CalculateProcess("Calcola", new executeProcess2DelegateI(calculate), (int)cfg.cfgMode.MODEFEM);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }



        /// <summary>
        /// Metodo che ritorna riferimento a muro esistente
        /// </summary>
        /// <returns></returns>
        public csiMuro getMuroEsistente()
        {
            // A cached wall is returned as is. Only calculate replaces a non-null cache with a
            // fresh lookup by the current MuroEsistente name.
            if (_muroEsistente != null) return _muroEsistente;
            return (csiMuro)component.getObject((int)cfg.cfgCsiType.STMURATURA, "Nome", MuroEsistente);
        }
        /// <summary>
        /// Metodo che ritorna riferimento a muro di progetto
        /// </summary>
        /// <returns></returns>
        public csiMuro getMuroProgetto()
        {
            if (_muroProgetto != null) return _muroProgetto;
            return (csiMuro)component.getObject((int)cfg.cfgCsiType.STMURATURA, "Nome", MuroProgetto);
        }
        /// <summary>
        /// Calcolo del modello
        /// </summary>
        /// <param name="mode"></param>
        public virtual List<csiObjectMsgLink> calculate(int mode)
        {

            // The setti counts are zeroed first, so a run that stops on an error does not leave
            // the counts of an earlier run.
            component.clearMessages();
            setVarI("nSettiMurariEsistente", 0);
            setVarI("nSettiAperturaEsistente", 0);
            setVarI("nSettiMurariProgetto", 0);
            setVarI("nSettiAperturaProgetto", 0);

            //controllo muro esistente/di progetto non assegnato
            if (MuroEsistente.Equals("(non assegnato)") && MuroProgetto.Equals("(non assegnato)"))
            {
                component.addError("Muro esistente e di progetto non assegnati");
                return component.messages;
            }
            //controllo muro esistente/di progetto uguale
            if (MuroEsistente.Equals(MuroProgetto))
            {
                component.addError("Muro esistente e di progetto identici!");
                return component.messages;
            }

            component.addCommentMessage("Generazione setti");

            // Both walls are looked up again by name here, replacing the cached references that
            // the getters and the report use.
            _muroEsistente = (csiMuro)component.getObject((int)cfg.cfgCsiType.STMURATURA, "Nome", MuroEsistente);
            _muroProgetto = (csiMuro)component.getObject((int)cfg.cfgCsiType.STMURATURA, "Nome", MuroProgetto);
            //controllo muri nulli
            if (_muroEsistente == null && _muroProgetto == null)
            {
                component.addError("Muro esistente e di progetto non disponibili");
                return component.messages;
            }
            component.addCommentMessage("### CALCOLO RIGIDEZZE E RESISTENZE SETTI");
            //creazione setti muro esistente
            if (_muroEsistente != null)
            {
                component.addCommentMessage("MURO ESISTENTE: " + _muroEsistente.Nome);
                // RF halves the stiffness input by passing 0.5 instead of 1. makeSetti must run
                // before calc, with the same CM and FC values, so that calc works on freshly built
                // setti.
                _muroEsistente.makeSetti(CM1, FC, RF ? 0.5 : 1);
                _muroEsistente.calc(CM1, FC, RF ? 0.5 : 1, mu1);
                setVarI("nSettiMurariEsistente", _muroEsistente.getNumSettiMurari());
                setVarI("nSettiAperturaEsistente", _muroEsistente.getNumSettiApertura());

            }
            //creazione setti muro di progetto
            if (_muroProgetto != null)
            {
                component.addCommentMessage("MURO DI PROGETTO: " + _muroProgetto.Nome);
                _muroProgetto.makeSetti(CM2, FC, RF ? 0.5 : 1);
                _muroProgetto.calc(CM2, FC, RF ? 0.5 : 1, mu2);
                setVarI("nSettiMurariProgetto", _muroProgetto.getNumSettiMurari());
                setVarI("nSettiAperturaProgetto", _muroProgetto.getNumSettiApertura());
            }

            // Reading these getters stores percK, percVu and percDu, together with Ke, Kp, Vue,
            // Vup, Due and Dup that they read, into the object's variables.
            double dummy;
            dummy = percK;
            dummy = percVu;
            dummy = percDu;

            component.addCommentMessage("Confronto rigidezze e resistenze dei muri");

            // Tells the component that results are ready to be built after this process ends.
            component.executeProcess = (int)cfg.cfgProcess.MAKERESULT;
            return component.messages;
        }



        /// <summary>
        /// Stampa il documento
        /// </summary>
        /// <param name="index"></param>
        /// <param name="title"></param>
        /// <param name="mode"></param>
        public override string printDocument(int index, string title, int mode)
        {
            csiActionCommand ac = new csiActionCommand(component, this);
            String path = component.getOutputPath();
            // The template is named after the model extension without its first character and the
            // document index. For example, index 1 gives "object.Template.1.docx" in that folder.
            string printtemplate = path + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            // Only index 1, the calculation report, is printed. The method returns an empty string
            // whichever index is passed.
            if (index == 1)
            {
                ac.PrintProcess(title, new csiPrintDocument.printDocDelegate(printRelazioneCalcolo), printtemplate, mode);

            }
            return "";
        }
        /// <summary>
        /// Stampa 
        /// </summary>
        /// <param name="template"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public string printRelazioneCalcolo(string template, int mode)
        {
            csiPrintDocument printdoc = new csiPrintDocument(component, "ProgettoAperturaVani", 1);

            // The standard view produces the configured view format, pdf by default; any other
            // mode produces the edit format, docx by default.
            if (mode == (int)csiView.VIEW_STANDARD)
            {//stampa in formato pdf
                printdoc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            }
            else
            {//stampa in formato docx
                printdoc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            }
            // Imposto nome file in output = nome pianta + nome file template
            string ofile = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione di calcolo." + printdoc.formatExt;
            // Inizilizzo la stampa
            printdoc.open(template);
            // The steps must follow this order: open, conditional blocks 1 and 2, block expansion,
            // tables, text conversion. Progress moves from 30 to 80 and reaches 100 after trim.
            printdoc.setProcess(30);
            // Test condizioni
            printdoc.testConditionalBlocks(1);
            printdoc.testConditionalBlocks(2);
            printdoc.setProcess(50);
            // Espando blocchi
            printdoc.expandBlocks();
            printdoc.setProcess(60);

            //Espando tabelle
            printdoc.expandTables(true);
            printdoc.setProcess(80);

            // Converto textbox          
            printdoc.convertText();

            //Stampo schede dei muri
            if (!MuroEsistente.Equals("") && !MuroEsistente.Equals("(non assegnato)"))
            {
                csiMuro muroE = (csiMuro)component.getObject((int)cfg.cfgCsiType.STMURATURA, "Nome", MuroEsistente);
                if (muroE != null)
                {
                    string docmv = muroE.printObject((int)csiView.VIEW_PRINT1);
                    string docfonte = component.getOutputPath() + getExt() + "\\object.MuroEsistente.docx";
                    if (!docmv.Equals(""))
                    {
                        System.IO.File.Copy(docmv, docfonte, true);
                        printdoc.appendDocument(docfonte);
                    }
                }
            }
            if (!MuroProgetto.Equals("") && !MuroProgetto.Equals("(non assegnato)"))
            {
                csiMuro muroP = (csiMuro)component.getObject((int)cfg.cfgCsiType.STMURATURA, "Nome", MuroProgetto);
                if (muroP != null)
                {
                    string docmv = muroP.printObject((int)csiView.VIEW_PRINT1);
                    string docfonte = component.getOutputPath() + getExt() + "\\object.MuroProgetto.docx";
                    if (!docmv.Equals(""))
                    {
                        System.IO.File.Copy(docmv, docfonte, true);
                        printdoc.appendDocument(docfonte);
                    }
                }
            }


            printdoc.trim();
            printdoc.setProcess(100);
            printdoc.close();
            // The finished file is moved to the named output. If the copy or delete throws, the
            // temporary output path is returned instead.
            try
            {
                File.Copy(printdoc.getOutput(), ofile, true);
                File.Delete(printdoc.getOutput());
                return ofile;
            }
            catch
            {
                return printdoc.getOutput();
            }
        }

        #region tabProperties

        /// <summary>
        /// Lista dinamica dei muri e delle anagrafiche
        /// </summary>
        private class objStringConverter : StringConverter
        {
            /// <summary>
            /// Both overrides return true, so the grid shows a closed dropdown and accepts no typed
            /// value for these properties.
            /// </summary>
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
                // Both wall properties share the same static list. Progettista and Committente use
                // the people list on csiComponent, and any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("MuroEsistente"))
                {
                    return new StandardValuesCollection(csiProgettoAperturaVani._ListofMuri);
                }
                else if (context.PropertyDescriptor.Name.Equals("MuroProgetto"))
                {
                    return new StandardValuesCollection(csiProgettoAperturaVani._ListofMuri);
                }
                else if (context.PropertyDescriptor.Name.Equals("Progettista"))
                {
                    return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                }
                else if (context.PropertyDescriptor.Name.Equals("Committente"))
                {
                    return new StandardValuesCollection(csiComponent._ListofAnagrafica);
                }

                return null;
            }
        }

        /// <summary>
        /// Coefficiente di parzializzazione dell'acciaio (definizione livello di fessurazione della sezione) [1;1.5]
        /// [1;1.5]
        /// </summary>
        [Range("[1;1.5]"), DisplayName("Coefficiente acciaio"), Description("Coefficiente di parzializzazione dell'acciaio"), CategoryAttribute(catGenerale)]
        public double GammaFe
        {
            get { return getVarD("GammaFe"); }
            set
            {
                // An out-of-range value is not stored; showRange reports the allowed interval
                // instead, so the old value stays.
                if (checkRange("GammaFe", value)) setVar("GammaFe", value); else showRange("GammaFe");
            }
        }
        /// <summary>
        /// Fattore di confidenza in funzione del livello di conoscenza:LC1=1.35, LC2=1.20, LC3=1.00
        /// </summary>
        [Range("[1;1.35]"), DisplayName("Fattore di confidenza"), Description("Fattore di confidenza in funzione del livello di conoscenza:\r\nLC1(limitate indagini in situ)=1.35\r\nLC2(Estese indagini in situ))=1.20\r\nLC3(Esaustive indagini in situ)=1.00"), CategoryAttribute(catGenerale)]
        public double FC
        {
            get { return getVarD("FC"); }
            set
            {
                if (checkRange("FC", value)) setVar("FC", value); else showRange("FC");
            }
        }
        /// <summary>
        /// Considera la riduzione del 50% dei moduli di elasticità dovuto alla fessurazione della muratura
        /// </summary>
        [DisplayName("Riduzione dovuta a fessurazione"), Description("Considera una riduzione del 50% dei moduli di elasticità dovuto alla fessurazione della muratura"), CategoryAttribute(catGenerale), TypeConverter(typeof(edsBooleanConverter))]
        public bool RF
        {
            get { return getVarB("RF"); }
            set { setVar("RF", value); }
        }

        /// <summary>
        /// Muratura esistente
        /// </summary>
        [DisplayName("Muro esistente"), Description("Muro esistente"), CategoryAttribute(catMuroEsistente), TypeConverter(typeof(objStringConverter))]
        public string MuroEsistente
        {
            // If nothing has been stored yet, the first entry of _ListofMuri is used.
            // getHideProperties and calculate compare this value against "(non assegnato)".
            get { return getCheckString("MuroEsistente", csiProgettoAperturaVani._ListofMuri[0]); }
            set { setVar("MuroEsistente", value); }
        }
        /// <summary>
        /// Muratura di progetto
        /// </summary>
        [DisplayName("Muro di progetto"), Description("Muro di progetto"), CategoryAttribute(catMuroProgetto), TypeConverter(typeof(objStringConverter))]
        public string MuroProgetto
        {
            get { return getCheckString("MuroProgetto", csiProgettoAperturaVani._ListofMuri[0]); }
            set { setVar("MuroProgetto", value); }
        }


        /// <summary>
        /// Coefficiente migliorativo in caso di buone condizioni della muratura
        /// </summary>
        [Range("[1;2.5]"), DisplayName("Coefficiente migliorativo"), Description("Coefficiente migliorativo da applicare in caso di buone condizioni della muratura (malta, giunti)"), CategoryAttribute(catMuroEsistente)]
        public double CM1
        {
            get { return getVarD("CM1"); }
            set
            {
                if (checkRange("CM1", value)) setVar("CM1", value); else showRange("CM1");
            }
        }
        /// <summary>
        /// Fattore di duttilit <=2
        /// </summary>
        [Range("[1.5;2]"), DisplayName("Fattore di duttilità"), Description("Fattore di duttilità:\r\nMurature non consolidate=1.5\r\nMurature consolidate=2\r\nMurature nuove=2"), CategoryAttribute(catMuroEsistente)]
        public double mu1
        {
            get { return getVarD("mu1"); }
            set
            {
                if (checkRange("mu1", value)) setVar("mu1", value); else showRange("mu1");
            }
        }
        /// <summary>
        /// Tipologia del muro esistente
        /// </summary>
        [DisplayName("Tipologia"), Description("Tipologia del muro esistente"), CategoryAttribute(catMuroEsistente)]
        public string TipologiaEsistente
        {
            get
            {
                // Reading this property fills the cache and writes the wall's Tipologia into this
                // object. An unresolved wall stores and shows "(non assegnato)".
                _muroEsistente = getMuroEsistente();
                if (_muroEsistente != null) return setVarS("TipologiaEsistente", _muroEsistente.getVarS("Tipologia"));
                return setVarS("TipologiaEsistente", "(non assegnato)");
            }
        }
        /// <summary>
        /// Lunghezza (somma dei setti) del muro esistente
        /// </summary>
        [DisplayName("Lunghezza"), Description("Lunghezza del muro esistente"), CategoryAttribute(catMuroEsistente), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LunghezzaEsistente
        {
            get
            {
                _muroEsistente = getMuroEsistente();
                // The length is taken from getLunghezza(0) on the wall and stored under
                // LunghezzaEsistente; without a wall, 0 is stored.
                if (_muroEsistente != null) return setVarD("LunghezzaEsistente", _muroEsistente.getLunghezza(0));
                return setVarD("LunghezzaEsistente", 0);
            }
        }

        [DisplayName("Setti murari"), Description("Numero di setti murari del muro esistente"), CategoryAttribute(catMuroEsistente)]
        public int nSettiMurariEsistente
        {
            get
            {
                // Stored by calculate only. It stays 0 until a run builds the existing wall's
                // setti.
                return getVarI("nSettiMurariEsistente");
            }
        }
        [DisplayName("Setti apertura"), Description("Numero di setti aperture del muro esistente"), CategoryAttribute(catMuroEsistente)]
        public int nSettiAperturaEsistente
        {
            get
            {
                return getVarI("nSettiAperturaEsistente");
            }
        }
        /// <summary>
        /// rigidezza del muro esistente
        /// </summary>
        [DisplayName("Rigidezza"), Description("Rigidezza del muro esistente"), CategoryAttribute(catMuroEsistente), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Ke
        {
            get
            {
                _muroEsistente = getMuroEsistente();
                // K, Vu and Du on a wall are read as they stand, so they hold the existing wall's
                // values from the last calc. The getters store them even when no calculation has
                // run yet.
                if (_muroEsistente != null) return setVarD("Ke", _muroEsistente.K);
                return setVarD("Ke", 0);
            }
        }
        /// <summary>
        /// resistenza del muro esistente
        /// </summary>
        [DisplayName("Resistenza ultima"), Description("Resistenza ultima del muro esistente"), CategoryAttribute(catMuroEsistente), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vue
        {
            get
            {
                _muroEsistente = getMuroEsistente();
                if (_muroEsistente != null) return setVarD("Vue", _muroEsistente.Vu);
                return setVarD("Vue", 0);
            }
        }
        /// <summary>
        /// spostamento ultimo resistenza del muro esistente
        /// </summary>
        [DisplayName("Spostamento ultimo"), Description("Spostamento ultimo del muro esistente"), CategoryAttribute(catMuroEsistente), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Due
        {
            get
            {
                _muroEsistente = getMuroEsistente();
                if (_muroEsistente != null) return setVarD("Due", _muroEsistente.Du);
                return setVarD("Due", 0);
            }
        }




        /// <summary>
        /// Coefficiente migliorativo in caso di buone condizioni della muratura
        /// </summary>
        [Range("[1;2.5]"), DisplayName("Coefficiente migliorativo"), Description("Coefficiente migliorativo da applicare in caso di buone condizioni della muratura (malta, giunti)"), CategoryAttribute(catMuroProgetto)]
        public double CM2
        {
            get { return getVarD("CM2"); }
            set
            {
                if (checkRange("CM2", value)) setVar("CM2", value); else showRange("CM2");
            }
        }
        /// <summary>
        /// Fattore di duttilit <=2
        /// </summary>
        [Range("[1.5;2]"), DisplayName("Fattore di duttilità"), Description("Fattore di duttilità:\r\nMurature non consolidate=1.5\r\nMurature non consolidate=2\r\nMurature nuove=2"), CategoryAttribute(catMuroProgetto)]
        public double mu2
        {
            get { return getVarD("mu2"); }
            set
            {
                if (checkRange("mu2", value)) setVar("mu2", value); else showRange("mu2");
            }
        }
        /// <summary>
        /// Tipologia del muro di progetto
        /// </summary>
        [DisplayName("Tipologia"), Description("Tipologia del muro di progetto"), CategoryAttribute(catMuroProgetto)]
        public string TipologiaProgetto
        {
            get
            {
                _muroProgetto = getMuroProgetto();
                if (_muroProgetto != null) return setVarS("TipologiaProgetto", _muroProgetto.getVarS("Tipologia"));
                return setVarS("TipologiaProgetto", "(non assegnato)");
            }
        }
        /// <summary>
        /// Lunghezza (somma dei setti) del muro di progetto
        /// </summary>
        [DisplayName("Lunghezza"), Description("Lunghezza del muro di progetto"), CategoryAttribute(catMuroProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double LunghezzaProgetto
        {
            get
            {
                _muroProgetto = getMuroProgetto();
                if (_muroProgetto != null) return setVarD("LunghezzaProgetto", _muroProgetto.getLunghezza(0));
                return setVarD("LunghezzaProgetto", 0);
            }
        }
        [DisplayName("Setti murari"), Description("Numero di setti murari del muro di progetto"), CategoryAttribute(catMuroProgetto)]
        public int nSettiMurariProgetto
        {
            get
            {
                return getVarI("nSettiMurariProgetto");
            }
        }
        [DisplayName("Setti apertura"), Description("Numero di setti aperture del muro di progetto"), CategoryAttribute(catMuroProgetto)]
        public int nSettiAperturaProgetto
        {
            get
            {
                return getVarI("nSettiAperturaProgetto");
            }
        }
        /// <summary>
        /// rigidezza del muro di progetto
        /// </summary>
        [DisplayName("Rigidezza"), Description("Rigidezza del muro di progetto"), CategoryAttribute(catMuroProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Kp
        {
            get
            {
                _muroProgetto = getMuroProgetto();
                if (_muroProgetto != null) return setVarD("Kp", _muroProgetto.K);
                return setVarD("Kp", 0);
            }
        }
        /// <summary>
        /// resistenza ultima del muro di progetto
        /// </summary>
        [DisplayName("Resistenza ultima"), Description("Resistenza ultima del muro di progetto"), CategoryAttribute(catMuroProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vup
        {
            get
            {
                _muroProgetto = getMuroProgetto();
                if (_muroProgetto != null) return setVarD("Vup", _muroProgetto.Vu);
                return setVarD("Vup", 0);
            }
        }
        /// <summary>
        /// spostamento ultimo resistenza del muro di progetto
        /// </summary>
        [DisplayName("Spostamento ultimo"), Description("Spostamento ultimo del muro di progetto"), CategoryAttribute(catMuroProgetto), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Dup
        {
            get
            {
                _muroProgetto = getMuroProgetto();
                if (_muroProgetto != null) return setVarD("Dup", _muroProgetto.Du);
                return setVarD("Dup", 0);
            }
        }

        /// <summary>
        /// percentuale di variazione rigidezza
        /// </summary>
        [DisplayName("%Rigidezza"), Description("Percentuale di variazione rigidezza"), CategoryAttribute(catRiepilogo), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double percK
        {
            get
            {
                // Ke is read once into a local, so the division uses the same value that passed
                // the check. For example, Ke 200 and Kp 250 give (250−200)/200·100 = 25%.
                double Ke_tmp = Ke;
                // A zero or negative existing stiffness stores 0 instead of dividing by zero. The
                // same happens when the existing wall is missing.
                if (Ke_tmp > 0) return setVarD("percK", ((Kp - Ke_tmp) / Ke_tmp) * 100);
                else return setVarD("percK", 0);
            }
        }
        /// <summary>
        /// percentuale di variazione resistenza ultima
        /// </summary>
        [DisplayName("%Resistenza"), Description("Percentuale di variazione della resistenza ultima"), CategoryAttribute(catRiepilogo), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double percVu
        {
            get
            {
                double Vue_tmp = Vue;
                // For example, Vue 40 and Vup 30 give (30−40)/40·100 = −25%; a negative result
                // means the project wall has lower ultimate resistance.
                if (Vue_tmp > 0) return setVarD("percVu", ((Vup - Vue_tmp) / Vue_tmp) * 100);
                else return setVarD("percVu", 0);
            }
        }
        /// <summary>
        /// percentuale di variazione spostamento ultimo
        /// </summary>
        [DisplayName("%Spostamento"), Description("Percentuale di variazione dello spostamento ultimo"), CategoryAttribute(catRiepilogo), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double percDu
        {
            get
            {
                double Due_tmp = Due;
                // Follows the same rule as percK: with the existing ultimate displacement not
                // positive, the percentage is stored as 0.
                if (Due_tmp > 0) return setVarD("percDu", ((Dup - Due_tmp) / Due_tmp) * 100);
                else return setVarD("percDu", 0);
            }
        }
        #endregion tabProperties

    }
}
