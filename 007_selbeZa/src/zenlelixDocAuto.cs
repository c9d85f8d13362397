/*
 * Defines three object types: a single document object of type 5044 that assembles a document from
 * numbered section templates, a named object of type 138, and a row of type 238 holding sound
 * pressure and exposure levels for a Lavorazione and Mansione. The document object exposes a
 * command menu and boolean print switches. printObject opens the main template and, for each
 * enabled section, has generaSezionePOS render a numbered sub-template into its own file, which is
 * then appended. insertSchedeRischio adds per-item risk sheets, either inside a section or
 * directly. modificaTemplate, reached from ExecuteAction, opens one sub-template in the document
 * editor.
 */
using System;
using System.Net.Http;
using System.IO;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using Newtonsoft.Json;
using selbeZa;

namespace selbeZa
{
    public class zenlelixDocPOS : zenlelixObject
    {
        /// <summary>
        /// modificaTemplate turns the position that ExtStrings.indexOf finds for the chosen entry
        /// into the sub-template suffix, so reordering this array changes which file each entry
        /// opens.
        /// </summary>
        public static string[] _ListofTemplate = new string[] { "Copertina", "Opera", "Impresa", "Lavorazioni", "Attrezzature", "Sostanze", "Rumore", "Informazione", "Firme" };

        public const string catGenerale = "A) Generale";
        public const string catStampa = "S) Opzioni di Stampa";

        /// <summary>
        /// Only the overloads that take an index run init, and the third one only when bInit is
        /// true.
        /// </summary>
        public zenlelixDocPOS(zenlelixComponent component) : base(component, 0) { }
        public zenlelixDocPOS(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixDocPOS(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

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
        public override int zenlelixType()
        {
            return 5044;
        }
        public override int getIcon(int mode)
        {
            return 264;
        }
        public override bool isSingle()
        {
            return true;
        }

        public override Dictionary<String, zenlelixActionCommand> getCommands()
        {
            // Commands are keyed by title, so Dictionary.Add throws ArgumentException if two
            // entries share a title; every title below is distinct.
            Dictionary<String, zenlelixActionCommand> cmds = new Dictionary<String, zenlelixActionCommand>();

            zenlelixActionCommand ac = null;
            // Opens this object's own properties from the CAD, list and GIS views.
            ac = new zenlelixActionCommand(component, this);
            ac.cmd = (int)zenlelixActionCommand.zenlelixCommandType.EDIT_PROPERTIES;
            ac.ot_type = this.zenlelixType();
            ac.objID = this.ID;
            ac.title = "Proprietà";
            ac.icon = 14;
            ac.bCADView = true;
            ac.bDataListView = true;
            ac.bGISView = true;
            cmds.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            // This and the next two commands edit object 1 of types 646, 382 and 3108, the same
            // objects printObject makes current before printing.
            ac.cmd = (int)zenlelixActionCommand.zenlelixCommandType.EDIT_PROPERTIES;
            ac.ot_type = 646;
            ac.objID = 1;
            ac.title = "Lavori";
            ac.bDataEditView = true;
            ac.icon = 1195;
            cmds.Add(ac.title, ac);
            
            ac = new zenlelixActionCommand(component, this);
            ac.cmd = (int)zenlelixActionCommand.zenlelixCommandType.EDIT_PROPERTIES;
            ac.ot_type = 382;
            ac.objID = 1;
            ac.title = "Impresa";
            ac.bDataEditView = true;
            ac.icon = 1196;
            cmds.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.cmd = (int)zenlelixActionCommand.zenlelixCommandType.EDIT_PROPERTIES;
            ac.ot_type = 3108;
            ac.objID = 1;
            ac.title = "Cantiere";
            ac.bDataEditView = true;
            ac.icon = 387;
            cmds.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            // From here the commands open lists of objects of types 310, 318, 227, 364 and 363;
            // only the first sets an order, by Pos.
            ac.cmd = (int)zenlelixActionCommand.zenlelixCommandType.EXPLORE_OBJECTS;
            ac.ot_type = 310;
            ac.order = "Pos";
            ac.title = "Lavorazioni";
            ac.bDataEditView = true;
            ac.icon = 1197;
            cmds.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.cmd = (int)zenlelixActionCommand.zenlelixCommandType.EXPLORE_OBJECTS;
            ac.ot_type = 318;
            ac.title = "Attrezzature";
            ac.bDataEditView = true;
            ac.icon = 1148;
            cmds.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.cmd = (int)zenlelixActionCommand.zenlelixCommandType.EXPLORE_OBJECTS;
            ac.ot_type = 227;
            ac.title = "Sostanze pericolose";
            ac.bDataEditView = true;
            ac.icon = 1181;
            cmds.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.cmd = (int)zenlelixActionCommand.zenlelixCommandType.EXPLORE_OBJECTS;
            ac.ot_type = 364;
            ac.title = "Ruoli";
            ac.bDataEditView = true;
            ac.icon = 1113;
            cmds.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            ac.cmd = (int)zenlelixActionCommand.zenlelixCommandType.EXPLORE_OBJECTS;
            ac.ot_type = 363;
            ac.title = "Addetti";
            ac.bDataEditView = true;
            ac.icon = 452;
            cmds.Add(ac.title, ac);

            ac = new zenlelixActionCommand(component, this);
            // Nine commands are added before this one, so its cmd is 10; ExecuteAction finds it by
            // title rather than by this number.
            ac.cmd = cmds.Count + 1;
            ac.ot_type = this.zenlelixType();
            ac.bSend2obj = true;
            ac.title = "Modifica template";
            ac.bDataEditView = true;
            ac.icon = 371;
            cmds.Add(ac.title, ac);

            return cmds;
        }

        public override bool ExecuteAction(Object sender, int action, int param1, int param2, string param3)
        {
            // getCommands is rebuilt on every call so the action number can be mapped back to a
            // title. For Modifica template the user picks an entry of _ListofTemplate, and an
            // empty answer does nothing. The base handler runs afterwards for every action, this
            // one included.
            string key = component.getCommandKey(getCommands(), action);
            if (key.StartsWith("Modifica template"))
            {
                string template = zenlelixActionCommand.getInputList(component, this, "Modifica template", _ListofTemplate);
                if (!template.Equals("")) modificaTemplate(template);
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        public void insertSchedeRischio(zenlelixPrintDocument print, int ot_type)
        {
            // For each object of the given type, Classificazione is looked up among the types of a
            // category chosen by ot_type: 310 uses Lavorazioni, 318 Attrezzature, and 227 tries
            // Materiali, then Sostanze. Any other ot_type, a null array or an unmatched
            // classification adds nothing.
            zenlelixObject[] array = component.getObjects(ot_type);
            if (!Object.Equals(array, null))
            {
                foreach (zenlelixObject obj in array)
                {
                    zenlelixTipo tipo = null;
                    if (ot_type == 310) tipo = component.getTipo("Lavorazioni", obj.getVarS("Classificazione"));
                    else if (ot_type == 318) tipo = component.getTipo("Attrezzature", obj.getVarS("Classificazione"));
                    else if (ot_type == 227)
                    {
                        tipo = component.getTipo("Materiali", obj.getVarS("Classificazione"));
                        if (tipo == null) tipo = component.getTipo("Sostanze", obj.getVarS("Classificazione"));
                    }
                    if (tipo != null)
                    {
                        // The sheet is a .docx named after the matched type's Nome in the folder
                        // from getSicurezzaPath; a file that does not exist is skipped without
                        // notice.
                        string path = component.getSicurezzaPath("") + tipo.Nome + ".docx";
                        if (!path.Equals("") && File.Exists(path))
                        {
                            print.appendDocument(path);
                        }
                    }
                }
            }
        }

        public string generaSezionePOS(int s, string template)
        {
            // Section s uses its own sub-template, named by ExtPath.AppendTo from the main
            // template and "." plus s, and is always rendered as docx. The returned string is the
            // rendered file's path, which callers append only when it is not empty.
            template = ExtPath.AppendTo(template, "." + s.ToString());
            zenlelixPrintDocument print = new zenlelixPrintDocument(component, objectName(), index);
            print.setFormatExt("docx");
            print.open(template);
            if (!getDataEditOutput().Equals("")) print.setOutput(getDataEditOutput());
            // Sections 4, 5 and 6 also take the risk sheets of types 310, 318 and 227 when the
            // matching Rischi switch is on; the sheets are appended before the expansion steps
            // run.
            if (s==4 && RischiLavorazioni) insertSchedeRischio(print, 310);
            else if (s==5 && RischiAttrezzature) insertSchedeRischio(print, 318);
            else if (s==6 && RischiSostanze) insertSchedeRischio(print, 227);
            // These steps run after all content is in place and before close; getOutput is read
            // only after close.
            print.expandTables(true);
            print.expandBlocks();
            print.expandImages();
            print.convertText();
            print.close();
            return print.getOutput();
        }

        // printObject: stampa l'oggetto
        public override String printObject(int mode)
        {
            string documentOutput = "";
            // Returns an empty string when the main template file does not exist, before anything
            // is rendered.
            string template = getDataEditTemplate(0);
            if (!File.Exists(template)) return "";

            // Object 1 of types 646, 382 and 3108 is made current before any section is generated,
            // so every section rendered below sees the same current objects.
            component.setCurrentObject(646, 1);
            component.setCurrentObject(382, 1);
            component.setCurrentObject(3108, 1);

            zenlelixPrintDocument print = new zenlelixPrintDocument(component, objectName(), index);
            // The view format comes from Document.ViewFormat (default pdf); edit mode replaces it
            // with Document.EditFormat (default docx). Sections are still rendered as docx by
            // generaSezionePOS.
            print.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
            if (mode == (int)zenlelixObject.printObjectMode.edit) print.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));
            print.open(template);
            if (!getDataEditOutput().Equals("")) print.setOutput(getDataEditOutput());

            // The final copy is named from active file names 3 and 2 plus ".POS." and the chosen
            // extension; with pdf it ends in ".POS.pdf".
            string srcFullName = component.getActiveFileName(3) + component.getActiveFileName(2) + ".POS." + print.formatExt;
            setPrintObjectOption(mode, print);

            // Sections are appended in the fixed order 1 to 9, and a switch that is off simply
            // leaves its section out.
            if (Copertina)
            {
                documentOutput = generaSezionePOS(1, template);
                if (!documentOutput.Equals("")) print.appendDocument(documentOutput);
            }
            if (Opera)
            {
                documentOutput = generaSezionePOS(2, template);
                if (!documentOutput.Equals("")) print.appendDocument(documentOutput);
            }
            if (Impresa)
            {
                documentOutput = generaSezionePOS(3, template);
                if (!documentOutput.Equals("")) print.appendDocument(documentOutput);
            }
            // For types 310, 318 and 227 the risk sheets go inside the list section when that list
            // is printed. With the list off but the Rischi switch on, they are appended straight
            // to the main document instead, so they appear once either way.
            if (ElencoLavorazioni)
            {
                documentOutput = generaSezionePOS(4, template);
                if (!documentOutput.Equals("")) print.appendDocument(documentOutput);
            }
            else if (RischiLavorazioni) insertSchedeRischio(print, 310);
            if (ElencoAttrezzature)
            {
                documentOutput = generaSezionePOS(5, template);
                if (!documentOutput.Equals("")) print.appendDocument(documentOutput);
            }
            else if (RischiAttrezzature) insertSchedeRischio(print, 318);
            if (ElencoSostanze)
            {
                documentOutput = generaSezionePOS(6, template);
                if (!documentOutput.Equals("")) print.appendDocument(documentOutput);
            }
            else if (RischiSostanze) insertSchedeRischio(print, 227);
            if (Rumore)
            {
                documentOutput = generaSezionePOS(7, template);
                if (!documentOutput.Equals("")) print.appendDocument(documentOutput);
            }
            if (Informazione)
            {
                documentOutput = generaSezionePOS(8, template);
                if (!documentOutput.Equals("")) print.appendDocument(documentOutput);
            }
            if (Firme)
            {
                documentOutput = generaSezionePOS(9, template);
                if (!documentOutput.Equals("")) print.appendDocument(documentOutput);
            }
            // The same expansion steps run again on the assembled document once every section is
            // appended.
            print.expandTables(true);
            print.expandBlocks();
            print.expandImages();
            print.convertText();
            print.close();

            // File.Copy overwrites any existing file of that name, and the method returns the
            // copy's path rather than the print output's.
            File.Copy(print.getOutput(), srcFullName, true);
            return srcFullName;
        }

        public void modificaTemplate(string template)
        {
            // Returns without action when the chosen entry is not found (index -1). Otherwise the
            // found position becomes the sub-template suffix, and the editor opens only if that
            // file exists. The local index hides the object's own index field inside this method.
            string name = getDataEditTemplate(0);
            int index = selbeZa.ExtStrings.indexOf(template, _ListofTemplate);
            if (index == -1) return;
            name = ExtPath.AppendTo(name, "." + index.ToString());
            if (File.Exists(name))
            {
                zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
                ac.ShowDocumentEditor(name, false);
            }
        }

        /**************
         * PROPRIETA' *
         **************/
        [Description("Numero di revisione")]
        [Category(catGenerale)]
        public string Rev
        {
            get { return getVarS("Rev"); }
            set { setVar("Rev", value); }
        }

        [Editor(typeof(zenlelixDateTimeEditor), typeof(UITypeEditor))]
        [Description("Data")]
        [Category(catGenerale)]
        public DateTime Data
        {
            get { return getVarDateTime("Data"); }
            set { setVar("Data", value); }
        }

        [Description("Descrizione revisione")]
        [Category(catGenerale)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Redattore del documento")]
        [Category(catGenerale)]
        public string Redazione
        {
            get { return getVarS("Redazione"); }
            set { setVar("Redazione", value); }
        }

        [Description("Stampa la copertina")]
        [Category(catStampa)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Copertina
        {
            // This and the following print switches are read only by printObject, so changing them
            // has no effect until the document is printed again.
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
    /// A minimal named object of type 138 whose only own property is the primary-key Nome; neither
    /// constructor calls init.
    /// </summary>
    public class zenlelixRischio : zenlelixObject
    {
        public zenlelixRischio(zenlelixComponent component) : base(component, 0) { }
        public zenlelixRischio(zenlelixComponent component, int index) : base(component, index) { }

        public override String objectName()
        {
            return "Rischio";
        }
        public override String objectListName()
        {
            return "Rischi";
        }
        public override int zenlelixType()
        {
            return 138;
        }

        /**************
         * PROPRIETA' *
         **************/
        [Description("Nome")]
        [Category(catGenerale)]
        [Position(1, 1, 1)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            // A value refused by checkPrimaryKey leaves the stored name unchanged and calls
            // showPrimaryKey.
            set { if (checkPrimaryKey("Nome", value)) setVar("Nome", value); else showPrimaryKey("Nome"); }
        }

    }

    /// <summary>
    /// getCheck accepts every row of this type unconditionally, and find fills Lavorazione from a
    /// list picker.
    /// </summary>
    public class zenlelixVoceRapportoRumore : zenlelixObject
    {
        public zenlelixVoceRapportoRumore(zenlelixComponent component) : base(component, 0) { }
        public zenlelixVoceRapportoRumore(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixVoceRapportoRumore(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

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
            return "VoceRapportoRumore";
        }
        public override int zenlelixType()
        {
            return 238;
        }
        public override int getIcon(int mode)
        {
            return 1146;
        }
        public override zenlelixCheck getCheck(checkMode mode)
        {
            return zenlelixCheck.getTrue();
        }

        public override string find(object sender, string varname, string value)
        {
            // Only Lavorazione is handled: the user picks an object of type 310 and its Titolo
            // becomes the value, or an empty string when nothing is picked. For other fields the
            // incoming value is returned unchanged. The cast throws if the picker returns an
            // object of another class.
            if (varname.Equals("Lavorazione"))
            {
                zenlelixLavorazione lvr = (zenlelixLavorazione)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 310);
                if (!Object.Equals(lvr, null)) return lvr.Titolo;
                return "";
            }
            return value;
        }

        /**************
         * PROPRIETA' *
         **************/

        [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
        [Description("Lavorazione")]
        [Category(catGenerale)]
        public string Lavorazione
        {
            get { return getVarS("Lavorazione"); }
            set { setVar("Lavorazione", value); }
        }

        [Description("Mansione")]
        [Category(catGenerale)]
        public string Mansione
        {
            get { return getVarS("Mansione"); }
            set { setVar("Mansione", value); }
        }

        [DisplayName("Livello di pressione")]
        [Description("Livello di pressione sonora delle sorgenti di rumore")]
        [Category(catGenerale)]
        public double LivPressione
        {
            get { return getVarD("LivPressione"); }
            set { setVar("LivPressione", value); }
        }

        [DisplayName("Livello di esposizione")]
        [Description("Livello di pressione sonora delle sorgenti di rumore")]
        [Category(catGenerale)]
        public double LivEsposizione
        {
            get { return getVarD("LivEsposizione"); }
            set { setVar("LivEsposizione", value); }
        }

        [Editor(typeof(edsTextEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(edsMultilineStringConverter))]
        [Description("Note")]
        [Category(catGenerale)]
        public string Note
        {
            get { return getVarS("Note"); }
            set { setVar("Note", value); }
        }

    }
}
