/*
 * Defines the safety-plan document object and a small risk record. The document object offers
 * commands that edit the related project, company and site records and that list work phases,
 * equipment, substances, roles and workers. It also has one command of its own, which opens a
 * per-section template for editing. printObject opens a main template and generates each section
 * whose print flag is set from its own numbered template. It appends those sections and any risk
 * sheets in a fixed order, then expands the fields and copies the result to a name derived from
 * the active file. The boolean print options decide which sections and risk sheets go in.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Windows.Forms;
using selbeZa;

namespace selbeZa
{
    public class csiDocPOS : csiObject
        {
        /// <summary>
        /// Public so that csiRischio can place its Nome in the same grid category.
        /// </summary>
        public const String catGenerale = "A) Generale";
        public const String catStampa = "S) Opzioni di Stampa";

        /// <summary>
        /// Section names offered by the Modifica template command; modificaTemplate uses the
        /// zero-based position of the chosen name as the template suffix.
        /// </summary>
        public static String[] _ListofTemplate = new String[] { "Copertina","Opera","Impresa",
            "Lavorazioni", "Attrezzature", "Sostanze", "Rumore", "Informazione", "Firme"};
        /// <summary>
        /// Uses index 0 and skips init, unlike the other two constructors.
        /// </summary>
        public csiDocPOS(csiComponent component) : base (component, 0) { }
        public csiDocPOS(csiComponent component, int index) : base(component, index) { init(); }
        public csiDocPOS(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
        }

        public override String objectName()
            {
            return "DocPOS";
            }

        public override int csiType()
            {
            return (int)csiUfficioTecnicoType.OT_DOCUMENTO_POS;
            }

        public override int getIcon(int mode)
            {
            return 264;
            }

        public override bool isSingle()
            {
            return true;
            }

        /// <summary>
        /// Builds a new dictionary on every call, keyed by title, so two commands with the same
        /// title would make Add throw. The edit commands for the project, company and site target
        /// objID 1. The list commands show objects of their type, and work phases are ordered by
        /// Pos.
        /// </summary>
        public override Dictionary<String, csiActionCommand> getCommands()
        {
            Dictionary<String, csiActionCommand> commands = new Dictionary<String, csiActionCommand>();
            csiActionCommand ac = null;

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiAction.CSI_ACT_EASYEDIT;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Proprietà";
            ac.icon = 14;
            ac.bCADView = true;
            ac.bDataListView = true;
            ac.bGISView = true;
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiAction.CSI_ACT_EASYEDIT;
            ac.ot_type = (int)csiAnagraficaType.OT_PROGETTO;
            ac.objID = 1;
            ac.title = "Lavori";
            ac.bDataEditView = true;
            ac.icon = 1195;
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiAction.CSI_ACT_EASYEDIT;
            ac.ot_type = (int)csiMarketingType.OT_IMPRESA;
            ac.objID = 1;
            ac.title = "Impresa";
            ac.bDataEditView = true;
            ac.icon = 1196;
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiAction.CSI_ACT_EASYEDIT;
            ac.ot_type = (int)csiUfficioTecnicoType.OT_PROGETTO_IMPRESA;
            ac.objID = 1;
            ac.title = "Cantiere";
            ac.bDataEditView = true;
            ac.icon = 387;
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiAction.CSI_ACT_LIST;
            ac.ot_type = (int)csiUfficioTecnicoType.OT_LAVORAZIONE;
            ac.order = "Pos";
            ac.title = "Lavorazioni";
            ac.bDataEditView = true;
            ac.icon = 1197;
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiAction.CSI_ACT_LIST;
            ac.ot_type = (int)csiUfficioTecnicoType.OT_ATTREZZATURA;
            ac.title = "Attrezzature";
            ac.bDataEditView = true;
            ac.icon = 1148;
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiAction.CSI_ACT_LIST;
            ac.ot_type = (int)csiUfficioTecnicoType.OT_SOSTANZA;
            ac.title = "Sostanze pericolose";
            ac.bDataEditView = true;
            ac.icon = 1181;
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiAction.CSI_ACT_LIST;
            ac.ot_type = (int)csiUfficioTecnicoType.OT_RUOLO;
            ac.title = "Ruoli";
            ac.bDataEditView = true;
            ac.icon = 1113;
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            ac.cmd = (int)csiAction.CSI_ACT_LIST;
            ac.ot_type = (int)csiUfficioTecnicoType.OT_LAVORATORE;
            ac.title = "Addetti";
            ac.bDataEditView = true;
            ac.icon = 452;
            commands.Add(ac.title, ac);

            ac = new csiActionCommand(component, this);
            // The action number comes from the count of commands already added: nine entries come
            // first, so cmd is 10. ExecuteAction finds the command by number through
            // getCommandKey, so inserting a command above this one changes the number.
            ac.cmd = commands.Count + 1;
            ac.ot_type = csiType();
            ac.bSend2obj = true;
            ac.title = "Modifica template";
            ac.bDataEditView = true;
            ac.icon = 371;
            commands.Add(ac.title, ac);

            return commands;
            }

        public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
            {
            // Rebuilds the command table to map the action number back to a title; of all the
            // commands, only the template command gets extra handling here.
            string sCommand = component.getCommandKey(getCommands(), action);
            if (sCommand.StartsWith("Modifica template"))
                {
                // Lets the user choose a section name; an empty result means nothing was chosen,
                // and no editor opens.
                string template = csiActionCommand.getInputList(component, this, "Modifica template", _ListofTemplate, "", 0);
                if (!template.Equals(""))
                    modificaTemplate(template);
                }

            // The base handler runs for every action, including after the template editor closes,
            // so the standard commands are still dispatched.
            return base.ExecuteAction(sender, action, param1, param2, param3);
            }

        /****************************************************************************
		 * 
		 *              STAMPA SCHEDE 
		 * 
		 ****************************************************************************/
        public void insertSchedeRischio(csiPrintDocument print, int ot_type)
            {
            // Appends one risk sheet for each object of the given type. The object's
            // Classificazione is looked up among the types of the matching category, and the sheet
            // file is the safety path plus that type's Nome plus .docx. Nothing is added for a
            // null list, an unresolved type, a type code other than the three handled, or a file
            // that does not exist.
            csiObject[] list = component.getObjects(ot_type);

            if (!Equals(list, null))
                {
                foreach (csiObject o in list)
                    {
                    csiTipo tipo = null;

                    if (ot_type == (int)csiUfficioTecnicoType.OT_LAVORAZIONE)
                        tipo = component.getTipo("Lavorazioni", o.getVarS("Classificazione"));
                    if (ot_type == (int)csiUfficioTecnicoType.OT_ATTREZZATURA)
                        tipo = component.getTipo("Attrezzature", o.getVarS("Classificazione"));
                    if (ot_type == (int)csiUfficioTecnicoType.OT_SOSTANZA)
                        {
                        // Substances are looked up in Materiali first and in Sostanze only if that
                        // fails, so a name found in both resolves to the Materiali entry.
                        tipo = component.getTipo("Materiali", o.getVarS("Classificazione"));
                        if (Equals(tipo, null))
                            tipo = component.getTipo("Sostanze", o.getVarS("Classificazione"));
                        }

                    if (!Equals(tipo, null))
                        {
                        // For a type named Scavo, the file is the safety path followed directly by
                        // Scavo.docx, so the returned path must end with a separator.
                        string template = component.getSicurezzaPath("") + tipo.Nome + ".docx";
                        if (!template.Equals("") && File.Exists(template))
                            print.appendDocument(template);
                        }
                    }
                }
            }

        public string generaSezionePOS(int s, String template)
            {
            // Each section has its own template, derived from the main one by appending the
            // section number; for example, section 4 uses the name that ExtPath.AppendTo builds
            // with .4.
            template = ExtPath.AppendTo(template, "." + s.ToString());
            csiPrintDocument print = new csiPrintDocument(component, objectName(), index);
            // Sections are always produced as docx, whatever final format printObject chooses.
            print.setFormatExt("docx");

            print.open(template);

            if (!getDataEditOutput().Equals(""))
                print.setOutput(getDataEditOutput());

            // Sections 4, 5 and 6 are the work-phase, equipment and substance lists; their risk
            // sheets go inside the section only when the matching Rischi flag is set.
            if (s == 4 && RischiLavorazioni)
                insertSchedeRischio(print, (int)csiUfficioTecnicoType.OT_LAVORAZIONE);

            if (s == 5 && RischiAttrezzature)
                insertSchedeRischio(print, (int)csiUfficioTecnicoType.OT_ATTREZZATURA);

            if (s == 6 && RischiSostanze)
                insertSchedeRischio(print, (int)csiUfficioTecnicoType.OT_SOSTANZA);

            // Expands tables, then blocks, then images, and converts the text last, the same
            // sequence printObject applies to the whole document.
            print.expandTables(true);
            print.expandBlocks();
            print.expandImages();
            print.convertText();

            print.close();

            // Returns the path of the generated file, which printObject appends only when it is
            // not empty.
            return print.getOutput();
            }
        public override string printObject(int mode)
            {
            string tmp = "";

            // The main template is slot 0; if it is missing, nothing is printed and the empty
            // string tells the caller that no file was made.
            String template = getDataEditTemplate(0);
            if (!File.Exists(template))
                return "";

            component.setCurrentObject((int)csiProgettoType.OT_PROGETTO, 1); // valorizzo comunque la var_system 
            component.setCurrentObject((int)csiMarketingType.OT_IMPRESA, 1); // valorizzo comunque la var_system 
            component.setCurrentObject((int)csiUfficioTecnicoType.OT_PROGETTO_IMPRESA, 1); // valorizzo comunque la var_system 

            csiPrintDocument print = new csiPrintDocument(component, objectName(), index);
            // The format comes from configuration: the view format, pdf by default, for normal
            // printing, or the edit format, docx by default, when mode is 1.
            print.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == 1)
                print.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
            print.open(template);

            if (!getDataEditOutput().Equals(""))
                print.setOutput(getDataEditOutput());

            // The final name joins two parts of the active file name, then .POS. and the
            // extension; for example, parts A and B with pdf give AB.POS.pdf.
            String outQuery = component.getActiveFileName(3) + component.getActiveFileName(2) +
                ".POS." + print.formatExt;

            setPrintObjectOption(mode, print);

            // SEZIONI 
            if (Copertina)
                {
                // Sections are generated one by one and appended in the fixed order 1 to 9, after
                // whatever content the main template holds.
                tmp = generaSezionePOS(1, template);
                if (!tmp.Equals("")) print.appendDocument(tmp);
                }

            if (Opera)
                {
                tmp = generaSezionePOS(2, template);
                if (!tmp.Equals("")) print.appendDocument(tmp);
                }

            if (Impresa)
                {
                tmp = generaSezionePOS(3, template);
                if (!tmp.Equals("")) print.appendDocument(tmp);
                }

            // With the list section off, its risk sheets are still appended straight to the main
            // document when their flag is on. With it on, generaSezionePOS puts them inside the
            // section, so they are added only once.
            if (ElencoLavorazioni)
                {
                tmp = generaSezionePOS(4, template);
                if (!tmp.Equals("")) print.appendDocument(tmp);
                }
            else
                if (RischiLavorazioni)
                insertSchedeRischio(print, (int)csiUfficioTecnicoType.OT_LAVORAZIONE);

            if (ElencoAttrezzature)
                {
                tmp = generaSezionePOS(5, template);
                if (!tmp.Equals("")) print.appendDocument(tmp);
                }
            else
                if (RischiAttrezzature)
                insertSchedeRischio(print, (int)csiUfficioTecnicoType.OT_ATTREZZATURA);

            if (ElencoSostanze)
                {
                tmp = generaSezionePOS(6, template);
                if (!tmp.Equals("")) print.appendDocument(tmp);
                }
            else
                if (RischiSostanze) 
                insertSchedeRischio(print, (int)csiUfficioTecnicoType.OT_SOSTANZA);

            if (Rumore)
                {
                tmp = generaSezionePOS(7, template);
                if (!tmp.Equals("")) print.appendDocument(tmp);
                }

            if (Informazione)
                {
                tmp = generaSezionePOS(8, template);
                if (!tmp.Equals("")) print.appendDocument(tmp);
                }

            if (Firme)
                {
                tmp = generaSezionePOS(9, template);
                if (!tmp.Equals("")) print.appendDocument(tmp);
                }

            print.expandTables(true);
            print.expandBlocks();
            print.expandImages();
            print.convertText();

            print.close();

            // Overwrites any file already at outQuery and returns that path instead of the print
            // object's own output path.
            File.Copy(print.getOutput(), outQuery, true);

            return outQuery;
            }

        public void modificaTemplate(string template)
        {
            // Starts from the main template and appends the zero-based position of the chosen
            // name; for example, Impresa at position 2 opens the template with suffix .2. A name
            // not in the list, or a file that does not exist, does nothing.
            string pos_template = getDataEditTemplate(0);

            int index = ExtStrings.indexOf(template, _ListofTemplate);
            if (index == -1) return;

            pos_template = ExtPath.AppendTo(pos_template, "." + index.ToString());

            if (File.Exists(pos_template))
                {
                csiActionCommand cm = new csiActionCommand(component, this);
                cm.ShowDocumentEditor(pos_template, false);
                }
            }


        /*************************************
		 *  
		 *           PROPRIETA'
		 * 
		 *************************************/

        // FORM GENERALE

        [Description("Numero di revisione")]
        [Category(catGenerale)]
        public String Rev
            {
            get { return getVarS("Rev"); }
            set { setVar("Rev", value); }
            }

        [Editor(typeof(csiDateTimeEditor), typeof(UITypeEditor))]
        [Description("Data")]
        [Category(catGenerale)]
        public DateTime Data
            {
            get { return getVarDateTime("Data"); }
            // Passes the DateTime to setVar as it is, unlike the project's Data, which stores
            // short date text.
            set { setVar("Data", value); }
            }

        [Description("Descrizione revisione")]
        [Category(catGenerale)]
        public String Descrizione
            {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
            }

        [Description("Redattore del documento")]
        [Category(catGenerale)]
        public String Redazione
            {
            get { return getVarS("Redazione"); }
            set { setVar("Redazione", value); }
            }


        // FORM OPZIONI DI STAMPA

        [Description("Stampa la copertina")]
        [Category(catStampa)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Copertina
            {
            // This flag and the ones after it are read by printObject to include or skip one
            // section or one set of risk sheets.
            get { return getVarB("Copertina"); }
            set { setVar("Copertina", value); }
            }

        [Description("Stampa le informazioni sull'opera")]
        [Category(catStampa)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Opera
            {
            get { return getVarB("Opera"); }
            set { setVar("Opera", value); }
            }

        [Description("Stampa le informazioni sull'impresa")]
        [Category(catStampa)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Impresa
            {
            get { return getVarB("Impresa"); }
            set { setVar("Impresa", value); }
            }

        [DisplayName("Elenco lavorazioni")]
        [Description("Stampa l'elenco delle lavorazioni")]
        [Category(catStampa)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool ElencoLavorazioni
            {
            get { return getVarB("ElencoLavorazioni"); }
            set { setVar("ElencoLavorazioni", value); }
            }

        [DisplayName("Rischi lavorazioni")]
        [Description("Stampa le schede di rischio delle lavorazioni")]
        [Category(catStampa)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool RischiLavorazioni
            {
            get { return getVarB("RischiLavorazioni"); }
            set { setVar("RischiLavorazioni", value); }
            }

        [DisplayName("Elenco attrezzature")]
        [Description("Stampa l'elenco delle attrezzature")]
        [Category(catStampa)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool ElencoAttrezzature
            {
            get { return getVarB("ElencoAttrezzature"); }
            set { setVar("ElencoAttrezzature", value); }
            }

        [DisplayName("Rischi attrezzature")]
        [Description("Stampa le schede di rischio delle attrezzature")]
        [Category(catStampa)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool RischiAttrezzature
            {
            get { return getVarB("RischiAttrezzature"); }
            set { setVar("RischiAttrezzature", value); }
            }

        [DisplayName("Elenco sostanze")]
        [Description("Stampa l'elenco delle sostanze pericolose")]
        [Category(catStampa)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool ElencoSostanze
            {
            get { return getVarB("ElencoSostanze"); }
            set { setVar("ElencoSostanze", value); }
            }

        [DisplayName("Rischi sostanze")]
        [Description("Stampa le schede di rischio delle sostanze pericolose")]
        [Category(catStampa)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool RischiSostanze
            {
            get { return getVarB("RischiSostanze"); }
            set { setVar("RischiSostanze", value); }
            }

        [Description("Stampa la sezione relativa alla valutazione del rumore")]
        [Category(catStampa)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Rumore
            {
            get { return getVarB("Rumore"); }
            set { setVar("Rumore", value); }
            }

        [Description("Stampa la sezione relativa alla informazione/formazione dei lavoratori")]
        [Category(catStampa)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Informazione
            {
            get { return getVarB("Informazione"); }
            set { setVar("Informazione", value); }
            }

        [Description("Stampa la pagina finale con le firme")]
        [Category(catStampa)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Firme
            {
            get { return getVarB("Firme"); }
            set { setVar("Firme", value); }
            }
        }

    /// <summary>
    /// A risk record whose only property is Nome, which is checked as a primary key.
    /// </summary>
    public class csiRischio : csiObject
        {
        /// <summary>
        /// Neither constructor calls init.
        /// </summary>
        public csiRischio(csiComponent component) : base(component, 0) { }
        public csiRischio(csiComponent component, int index) : base(component, index) { }
        public override String objectName()
            {
            return "Rischio";
            }

        public override String objectListName()
            {
            return "Rischi";
            }

        public override int csiType()
            {
            return (int)csiMarketingType.OT_RISCHIO;
            }

        [Description("Nome")]
        [Category(csiDocPOS.catGenerale)]
        [Position(1, 1, 1)]
        public String Nome
            {
            get { return getVarS("Nome"); }
            set
                {
                // The name is stored only when checkPrimaryKey accepts it; otherwise
                // showPrimaryKey is called and the old value stays.
                if (checkPrimaryKey("Nome", value))
                    setVar("Nome", value);
                else
                    showPrimaryKey("Nome");
                }
            }
        }
    }
