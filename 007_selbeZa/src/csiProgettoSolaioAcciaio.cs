/*
 * Acts as the root project object (type 3250) of the steel floor module, registering its object
 * types and building them from numeric type codes. It keeps the three safety-coefficient tables as
 * serialized strings and edits them through data sheets opened from its command list. Printing
 * selects a floor schema (type 595) into the shared static csiSezioneSolaio.NomeSchema and then
 * runs printRelazioneCalcolo. That method recalculates the schema, fills a Word template and
 * exports the report next to the active file. The static _ListofSchema is shared by all instances
 * and is refreshed from the component's type-595 names both in init and before printing.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;

namespace selbeZa
{
    public class csiProgettoSolaioAcciaio : csiObject
    {
        public const string catCalcolo = "D) Calcolo";

        public csiProgettoSolaioAcciaio(csiComponent component) : base(component, 0)
        {
        }

        public csiProgettoSolaioAcciaio(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        public csiProgettoSolaioAcciaio(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void init()
        {
            base.init();
            component.updateAnagrafica("Nominativo", false);
            // Reloads the schema names so the Schema drop-down reflects the current project.
            _ListofSchema = component.fillStringList(_ListofSchema, 595, "Nome", true);

            // A table string that is empty or "0" counts as unset. It is then seeded by building
            // the default table with NTC18 from an empty string and serialising it with NTC08, so
            // existing edited tables are kept.
            if (tab2_5_I.Equals("0") || tab2_5_I.Equals("")) tab2_5_I = NTC08.getDataTab2_5_I(NTC18.getTableTab2_5_I(""));
            if (tab2_6_I.Equals("0") || tab2_6_I.Equals("")) tab2_6_I = NTC08.getDataTab2_6_I(NTC18.getTableTab2_6_I(""));
            if (tab4_4_III.Equals("0") || tab4_4_III.Equals("")) tab4_4_III = NTC08.getDataTab4_4_III(NTC18.getTableTab4_4_III(""));
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Registers one prototype instance of each type the module handles. specialized_parent is
        /// set to 595 so that section segments are bound to floor schemas.
        /// </summary>
        public static void registerObjects(csiComponent component)
        {
            component.registerObject(new csiProgettoSolaioAcciaio(component));
            component.registerObject(new csiResistenzaFuocoSolaioAcciaio(component));

            component.registerObject(new csiCarico(component));
            component.registerObject(new csiCaricoElementare(component));
            component.registerObject(new csiSezioneSolaioAcciaio(component));
            component.registerObject(new csiSezioneCalcoloSolaioAcciaio(component));
            component.registerObject(new csiSezioneVerificaSolaioAcciaio(component));
            component.registerObject(new csiSezioneVerificaSolaioAcciaioSLU(component));
            component.registerObject(new csiSezioneVerificaSolaioAcciaioSLE(component));
            component.registerObject(new csiSezioneVerificaSolaioAcciaioFUOCO(component));
            component.registerObject(new csiTrattoSezioneSolaio(component));
            component.registerObject(new csiCalcAzioniVento(component));
            component.registerObject(new csiCalcAzioniSisma(component));
            component.registerObject(new csiCalcAzioniNeve(component));
            csiTrattoSezioneSolaio.specialized_parent = 595;
        }

        /// <summary>
        /// Maps a stored type code to a new instance and creates its data row. Codes not listed
        /// return null. bInit is passed only to the types whose constructors accept it; the rest
        /// use the two-argument constructor.
        /// </summary>
        public static csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
        {
            csiObject obj;
            switch (ot_type)
            {
                case 3251:
                    obj = new csiResistenzaFuocoSolaioAcciaio(component, index, bInit);
                    break;
                case 595:
                    obj = new csiSezioneSolaioAcciaio(component, index, bInit);
                    break;
                case 627:
                    obj = new csiSezioneCalcoloSolaioAcciaio(component, index, bInit);
                    break;
                case 629:
                    obj = new csiSezioneVerificaSolaioAcciaio(component, index, bInit);
                    break;
                case 630:
                    obj = new csiSezioneVerificaSolaioAcciaioSLU(component, index, bInit);
                    break;
                case 631:
                    obj = new csiSezioneVerificaSolaioAcciaioSLE(component, index, bInit);
                    break;
                case 593:
                    obj = new csiSezioneVerificaSolaioAcciaioFUOCO(component, index, bInit);
                    break;
                case 462:
                    obj = new csiTrattoSezioneSolaio(component, index);
                    break;
                case 3273:
                    obj = new csiCalcAzioniVento(component, index);
                    break;
                case 3275:
                    obj = new csiCalcAzioniSisma(component, index);
                    break;
                case 3274:
                    obj = new csiCalcAzioniNeve(component, index);
                    break;
                case 136:
                    obj = new csiCarico(component, index);
                    break;
                case 199:
                    obj = new csiCaricoElementare(component, index);
                    break;
                default:
                    return null;
            }
            if (!Equals(obj, null)) obj.createDataRow();
            return obj;
        }

        public override string objectName()
        {
            return "ProgettoSolaioAcciaio";
        }

        public override int csiType()
        {
            return 3250;
        }

        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return 35;
        }

        /// <summary>
        /// Appends four commands to the base list. Because titles are dictionary keys, a base
        /// command with the same title would make Add throw.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = base.getCommands();
            if (Equals(cmds, null)) cmds = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = new csiActionCommand(component, this);
            // The first command opens object type 3131 with ID 1 instead of being sent to this
            // object.
            cmd.cmd = 6;
            cmd.ot_type = 3131;
            cmd.objID = 1;
            cmd.icon = 342;
            cmd.title = "Dati progetto";
            cmds.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            // The other three are numbered after the current count and sent back to this object,
            // where ExecuteAction tells them apart by matching words in their titles.
            cmd.cmd = cmds.Count + 1;
            cmd.bSend2obj = true;
            cmd.bDataTreeView = false;
            cmd.bDataEditView = true;
            cmd.icon = 1037;
            cmd.title = "Coefficienti di sicurezza azioni";
            cmds.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = cmds.Count + 1;
            cmd.bSend2obj = true;
            cmd.bDataTreeView = false;
            cmd.bDataEditView = true;
            cmd.icon = 1037;
            cmd.title = "Coefficienti di sicurezza combinazioni";
            cmds.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this);
            cmd.cmd = cmds.Count + 1;
            cmd.bSend2obj = true;
            cmd.bDataTreeView = false;
            cmd.bDataEditView = true;
            cmd.icon = 1037;
            cmd.title = "Coefficienti di sicurezza materiali";
            cmds.Add(cmd.title, cmd);
            return cmds;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string actKey = component.getCommandKey(getCommands(), action);

            // "combinazioni" must be tested before "azioni", since the combinations title also
            // contains "azioni" and would otherwise open the wrong table.
            if (actKey.Contains("combinazioni"))
            {
                // The stored string is expanded into a DataTable for editing and is written back
                // only when the sheet returns true. Once the key matched, the action counts as
                // handled either way.
                DataTable data = NTC08.getTableTab2_5_I(tab2_5_I);
                if (!Equals(data, null))
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", data, null))
                        tab2_5_I= NTC08.getDataTab2_5_I(data);
                return true;
            }

            if (actKey.Contains("azioni"))
            {
                DataTable data = NTC08.getTableTab2_6_I(tab2_6_I);
                if (!Equals(data, null))
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", data, null))
                        tab2_6_I = NTC08.getDataTab2_6_I(data);
                return true;
            }

            if (actKey.Contains("materiali"))
            {
                DataTable data = NTC08.getTableTab4_4_III(tab4_4_III);
                if (!Equals(data, null))
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 4.4.III", data, null))
                        tab4_4_III = NTC08.getDataTab4_4_III(data);
                return true;
            }

            // Titles matching none of the three words, such as "Dati progetto", fall through to
            // the base handler.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Makes the listed properties exclusive drop-downs fed from the static lists. Any other
        /// property name gets null.
        /// </summary>
        private class objStringConverter : StringConverter
        {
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
                if (context.PropertyDescriptor.Name.Equals("Normativa"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoNormativa);
                else if (context.PropertyDescriptor.Name.Equals("TipoSolaio"))
                    return new TypeConverter.StandardValuesCollection(_ListofTipoSolaio);
                else if (context.PropertyDescriptor.Name.Equals("Schema"))
                    return new TypeConverter.StandardValuesCollection(_ListofSchema);
                else if (context.PropertyDescriptor.Name.Equals("Progettista"))
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                else if (context.PropertyDescriptor.Name.Equals("Committente"))
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                else
                    return null;
            }
        }

        /// <summary>
        /// Single-entry lists, so TipoSolaio and Normativa default to their only allowed value.
        /// </summary>
        public static string[] _ListofTipoSolaio = { "Acciaio" };
        public static string[] _ListofTipoNormativa = { "NTC18-Stati limite" };
        public static string[] _ListofSchema = null;

        [DisplayName("Tipo di solaio")]
        [Description("Tipo di solaio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoSolaio
        {
            // Read-only: it always stores and returns the first tipo entry.
            get { return setVarS("TipoSolaio", _ListofTipoSolaio[0]); }
        }

        [Description("Normativa di calcolo")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Normativa
        {
            get { return getCheckString("Normativa", _ListofTipoNormativa[0]); }
            set { setVar("Normativa", value); }
        }

        /// <summary>
        /// Hidden from the grid and edited only through ExecuteAction. Its content is the
        /// serialized form used by the NTC08 get/set table pair.
        /// </summary>
        [Browsable(false)]
        public string tab2_5_I
        {
            get { return getVarS("tab2_5_I"); }
            set { setVar("tab2_5_I", value); }
        }

        [Browsable(false)]
        public string tab2_6_I
        {
            get { return getVarS("tab2_6_I"); }
            set { setVar("tab2_6_I", value); }
        }

        [Browsable(false)]
        public string tab4_4_III
        {
            get { return getVarS("tab4_4_III"); }
            set { setVar("tab4_4_III", value); }
        }

        /// <summary>
        /// Read-only values read straight from the stored variables; nothing in this class writes
        /// them.
        /// </summary>
        [Browsable(false)]
        public double gammaMat
        {
            get { return getVarD("gammaMat"); }
        }

        [Browsable(false)]
        public double gammaG1
        {
            get { return getVarD("gammaG1"); }
        }

        [Browsable(false)]
        public double gammaG2
        {
            get { return getVarD("gammaG2"); }
        }

        [Browsable(false)]
        public double gammaQ
        {
            get { return getVarD("gammaQ"); }
        }

        #region Stampa Modello strutturale

        public override string printDocument(int index, string title, int mode)
        {
            string Template = component.getOutputPath();
            // The model extension loses its first character, so an extension ".xyz" with index 1
            // gives output path + "xyz\object.Template.1.docx".
            string templateFile = Template + component.getModelExt().Substring(1) + "\\object.Template." + index + ".docx";
            csiActionCommand cmd = new csiActionCommand(component, this);
            // Only index 1 produces a report. Every path returns "", because the export happens
            // inside PrintProcess through printRelazioneCalcolo.
            switch (index)
            {
                case 1:
                    _ListofSchema = component.fillStringList(_ListofSchema, 595, "Nome", false);
                    if (_ListofSchema == null || _ListofSchema.Length == 0)
                    {
                        csiActionCommand.ShowMessage(component, this, "Non sono presenti schemi nel progetto");
                        return "";
                    }
                    // A single schema is chosen without asking. With several, the list opens on
                    // the current name, or on the first entry when none is set, and an empty
                    // choice cancels the command.
                    if (_ListofSchema.Length == 1)
                    {
                        csiSezioneSolaio.NomeSchema = _ListofSchema[0];
                    } else
                    {
                        if (csiSezioneSolaio.NomeSchema.Equals("") || csiSezioneSolaio.NomeSchema.Equals("(non assegnato)")) csiSezioneSolaio.NomeSchema = _ListofSchema[0];
                        csiSezioneSolaio.NomeSchema = csiActionCommand.getInputList(component, this, "Selezionare lo schema", _ListofSchema, csiSezioneSolaio.NomeSchema, 300);
                        if (csiSezioneSolaio.NomeSchema.Equals(""))
                        {
                            csiActionCommand.ShowMessage(component, this, "Comando annullato");
                            return "";
                        }
                    }
                    cmd.PrintProcess(title, printRelazioneCalcolo, templateFile, mode);
                    break;
            }
            return "";
        }

        public string printRelazioneCalcolo(string template, int mode)
        {
            // Looks up the schema by the name chosen in printDocument, and shows a message and
            // returns "" when it is gone.
            csiSezioneSolaioAcciaio shell = (csiSezioneSolaioAcciaio)component.getObject(595, "Nome", csiSezioneSolaio.NomeSchema);
            if (Equals(shell, null))
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile trovare lo schema: " + csiSezioneSolaio.NomeSchema);
                return "";
            }
            // Appends "a" to the template name for simple ("Semplice") schemas and "b" for all
            // others.
            if (shell.Tipo.Equals("Semplice"))
                template = ExtPath.AppendTo(template, "a");
            else
                template = ExtPath.AppendTo(template, "b");
            string addWhere = "";
            // Combination 1 is forced and the existing segments (type 462) are cleared before
            // calculate, so the results come from a fresh run.
            shell.Combinazione = 1;
            component.clearData(462);
            try
            {
                shell.calculate();
                // The filter keeps only elementary loads linked to this bay's G2 group. If the bay
                // is missing, the filter stays empty.
                if (!Equals(shell.getCampo(), null)) addWhere = "Link='" + shell.getCampo().getLink() + "|G2'";
                shell.getRisultatiSLE();
                shell.getRisultatiSLU();
            }
            catch
            {
                // Any failure during calculation or result extraction aborts the report with "".
                return "";
            }
            csiPrintDocument pDoc = new csiPrintDocument(component, "SezioneSolaio", shell.index);
            // Mode 0 uses the configured view format (pdf by default); other modes use the edit
            // format (docx by default).
            if (mode == 0)
                pDoc.formatExt = csiConfig.getValue("Document.ViewFormat", "pdf");
            else
                pDoc.formatExt = csiConfig.getValue("Document.EditFormat", "docx");
            string xport = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione." + pDoc.formatExt;
            pDoc.AddBaseFilter(199, addWhere);
            // The template steps run in this order: conditional blocks are resolved before blocks
            // and tables are expanded, then the text is converted and the document closed.
            pDoc.open(template);
            pDoc.testConditionalBlocks(2);
            pDoc.expandBlocks();
            pDoc.expandTables(true);
            pDoc.convertText();
            pDoc.close();
            // The output is copied over any earlier report named after the active file plus
            // ".Relazione.<ext>", and the temporary file is deleted. If either step throws, the
            // temporary path is returned instead.
            try
            {
                System.IO.File.Copy(pDoc.getOutput(), xport, true);
                System.IO.File.Delete(pDoc.getOutput());
                return xport;
            }
            catch
            {
                return pDoc.getOutput();
            }
        }

        #endregion
    }
}
