/*
 * Defines the project object for a steel floor slab and a companion object for its fire
 * resistance. registerObjects hands the component one uninitialised prototype of each related
 * type, and getObject is the factory that turns a numeric type code into a new instance with its
 * data row. The project object seeds three safety-coefficient tables in init and lets the user
 * edit them through the commands built in getCommands and handled in ExecuteAction. printDocument
 * chooses a scheme and stores its name in the static zenlelixSezioneSolaio.NomeSchema;
 * printRelazioneCalcolo, passed as a callback, reads that name back to calculate and print the
 * report. The fire object derives charring depths from the chosen REI class and its parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class zenlelixProgettoSolaioAcciaio : zenlelixObject
    {
        /// <summary>
        /// Gives the property grid a fixed drop-down. Because the values are exclusive, only listed
        /// entries can be picked, and the list is chosen by the name of the property being edited.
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
            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Normativa")) return new StandardValuesCollection(zenlelixProgettoSolaioAcciaio._ListofTipoNormativa);
                if (context.PropertyDescriptor.Name.Equals("TipoSolaio")) return new StandardValuesCollection(zenlelixProgettoSolaioAcciaio._ListofTipoSolaio);
                if (context.PropertyDescriptor.Name.Equals("Schema")) return new StandardValuesCollection(zenlelixProgettoSolaioAcciaio._ListofSchema);
                if (context.PropertyDescriptor.Name.Equals("Progettista")) return new StandardValuesCollection(zenlelixComponent._ListofAnagrafica);
                if (context.PropertyDescriptor.Name.Equals("Committente")) return new StandardValuesCollection(zenlelixComponent._ListofAnagrafica);
                // Any other property gets no list.
                return null;
            }
        }
        /// <summary>
        /// These static lists are shared by every instance and read by the converter.
        /// </summary>
        public static string[] _ListofTipoSolaio = new string[] {"Acciaio"};
        public static string[] _ListofTipoNormativa = new string[] {"NTC18-Stati limite"};
        /// <summary>
        /// Starts null and is filled from the component in init and again in printDocument.
        /// </summary>
        public static string[] _ListofSchema = null;

        public const string catCalcolo = "D) Calcolo";

        /// <summary>
        /// This constructor never calls init, so the prototype that registerObjects passes in has
        /// no seeded tables. The two-argument constructor always runs init, and the three-argument
        /// one runs it only when bInit is true.
        /// </summary>
        public zenlelixProgettoSolaioAcciaio(zenlelixComponent component) : base(component, 0)
        {
        }
        public zenlelixProgettoSolaioAcciaio(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }
        public zenlelixProgettoSolaioAcciaio(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void init()
        {
            base.init();
            component.updateAnagrafica("Nominativo", false);
            // Rebuilds the scheme list from the Nome field of objects of type 595, the code that
            // getObject maps to zenlelixSezioneSolaioAcciaio.
            _ListofSchema = component.fillStringList(_ListofSchema, 595, "Nome", true);
            // Each table is seeded only when it is empty or "0", so edits the user has saved
            // survive a later init. The default is the NTC18 table built from an empty string,
            // converted into the string form that is stored.
            if (tab2_5_I.Equals("0") || tab2_5_I.Equals("")) tab2_5_I = NTC08.getDataTab2_5_I(NTC18.getTableTab2_5_I(""));
            if (tab2_6_I.Equals("0") || tab2_6_I.Equals("")) tab2_6_I = NTC08.getDataTab2_6_I(NTC18.getTableTab2_6_I(""));
            if (tab4_4_III.Equals("0") || tab4_4_III.Equals("")) tab4_4_III = NTC08.getDataTab4_4_III(NTC18.getTableTab4_4_III(""));
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        
        /// <summary>
        /// Registers one prototype for each type this module handles, all built with the
        /// one-argument constructors. Last it sets the static specialized_parent of
        /// zenlelixTrattoSezioneSolaio to 595, the same code getObject maps to
        /// zenlelixSezioneSolaioAcciaio.
        /// </summary>
        public static void registerObjects(zenlelixComponent component)
        {
            component.registerObject(new zenlelixProgettoSolaioAcciaio(component));
            component.registerObject(new zenlelixResistenzaFuocoSolaioAcciaio(component));
            component.registerObject(new zenlelixCarico(component));
            component.registerObject(new zenlelixCaricoElementare(component));
            component.registerObject(new zenlelixSezioneSolaioAcciaio(component));
            component.registerObject(new zenlelixSezioneCalcoloSolaioAcciaio(component));
            component.registerObject(new zenlelixSezioneVerificaSolaioAcciaio(component));
            component.registerObject(new zenlelixSezioneVerificaSolaioAcciaioSLU(component));
            component.registerObject(new zenlelixSezioneVerificaSolaioAcciaioSLE(component));
            component.registerObject(new zenlelixSezioneVerificaSolaioAcciaioFUOCO(component));
            component.registerObject(new zenlelixTrattoSezioneSolaio(component));
            component.registerObject(new zenlelixCalcAzioniVento(component));
            component.registerObject(new zenlelixCalcAzioniSisma(component));
            component.registerObject(new zenlelixCalcAzioniNeve(component));
            zenlelixTrattoSezioneSolaio.specialized_parent = 595;
        }
        /// <summary>
        /// Returns null for a code not in the switch. Only the fire and section types receive
        /// bInit; the segment, action and load types use the two-argument constructor whatever
        /// bInit says. Example: ot_type 630 yields a zenlelixSezioneVerificaSolaioAcciaioSLU whose
        /// data row is created before it is returned.
        /// </summary>
        public static zenlelixObject getObject(zenlelixComponent component, int ot_type, int index, bool bInit)
        {
            zenlelixObject o = null;
            switch (ot_type)
            {
                case 3251:
                    o = new zenlelixResistenzaFuocoSolaioAcciaio(component, index, bInit);
                    break;
                case 595:
                    o = new zenlelixSezioneSolaioAcciaio(component, index, bInit);
                    break;
                case 627:
                    o = new zenlelixSezioneCalcoloSolaioAcciaio(component, index, bInit);
                    break;
                case 629:
                    o = new zenlelixSezioneVerificaSolaioAcciaio(component, index, bInit);
                    break;
                case 630:
                    o = new zenlelixSezioneVerificaSolaioAcciaioSLU(component, index, bInit);
                    break;
                case 631:
                    o = new zenlelixSezioneVerificaSolaioAcciaioSLE(component, index, bInit);
                    break;
                case 593:
                    o = new zenlelixSezioneVerificaSolaioAcciaioFUOCO(component, index, bInit);
                    break;
                case 462:
                    o = new zenlelixTrattoSezioneSolaio(component, index);
                    break;
                case 3273:
                    o = new zenlelixCalcAzioniVento(component, index);
                    break;
                case 3275:
                    o = new zenlelixCalcAzioniSisma(component, index);
                    break;
                case 3274:
                    o = new zenlelixCalcAzioniNeve(component, index);
                    break;
                case 136:
                    o = new zenlelixCarico(component, index);
                    break;
                case 199:
                    o = new zenlelixCaricoElementare(component, index);
                    break;
                default:
                    return null;
            }
            // Every case assigns a new instance and the default case returns early, so each object
            // that reaches this line gets its row.
            if (!Object.Equals(o, null)) o.createDataRow();
            return o;
        }
        public override string objectName() { return "ProgettoSolaioAcciaio"; }
        public override int zenlelixType() { return 3250; }
        public override bool isSingle() { return true; }
        public override int getIcon(int mode) { return 35; }
        /// <summary>
        /// Adds four commands to the ones from the base class, keyed by title, so a title already
        /// present in the base dictionary would make Add throw. The first command opens object type
        /// 3131 with cmd 6. The others are numbered Count + 1 at the moment they are added and are
        /// sent to this object. Example: with an empty base dictionary they get 2, 3 and 4.
        /// </summary>
        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> cmds = base.getCommands();
            if (Object.Equals(cmds, null)) cmds = new Dictionary<string, zenlelixActionCommand>();
            zenlelixActionCommand cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3131;
            cmd.objID = 1;
            cmd.icon = 342;
            cmd.title = "Dati progetto";
            cmds.Add(cmd.title, cmd);
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = cmds.Count + 1;
            cmd.bSend2obj = true;
            cmd.bDataTreeView = false;
            cmd.bDataEditView = true;
            cmd.icon = 1037;
            cmd.title = "Coefficienti di sicurezza azioni";
            cmds.Add(cmd.title, cmd);
            cmd = new zenlelixActionCommand(component, this);
            cmd.cmd = cmds.Count + 1;
            cmd.bSend2obj = true;
            cmd.bDataTreeView = false;
            cmd.bDataEditView = true;
            cmd.icon = 1037;
            cmd.title = "Coefficienti di sicurezza combinazioni";
            cmds.Add(cmd.title, cmd);
            cmd = new zenlelixActionCommand(component, this);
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
            // The action number is turned back into a command title, and the title is then matched
            // by substring.
            string key = component.getCommandKey(getCommands(), action);
            // "combinazioni" must be tested first because that title also contains "azioni". With
            // the tests reversed, the combinations command would open table 2.6.I.
            if (key.Contains("combinazioni"))
            {
                // The stored string is expanded into a DataTable and shown for editing. It is
                // written back only when ShowDataSheet returns true, and the action counts as
                // handled either way.
                System.Data.DataTable dt = NTC08.getTableTab2_5_I(tab2_5_I);
                if (dt != null && zenlelixActionCommand.ShowDataSheet(component, this, "tab 2.5.I", dt, null))
                    tab2_5_I = NTC08.getDataTab2_5_I(dt);
                return true;
            }
            if (key.Contains("azioni"))
            {
                // Same flow for the actions title, which edits table 2.6.I.
                System.Data.DataTable dt = NTC08.getTableTab2_6_I(tab2_6_I);
                if (dt != null && zenlelixActionCommand.ShowDataSheet(component, this, "tab 2.6.I", dt, null))
                    tab2_6_I = NTC08.getDataTab2_6_I(dt);
                return true;
            }
            if (key.Contains("materiali"))
            {
                // Same flow for the materials title, which edits table 4.4.III.
                System.Data.DataTable dt = NTC08.getTableTab4_4_III(tab4_4_III);
                if (dt != null && zenlelixActionCommand.ShowDataSheet(component, this, "tab 4.4.III", dt, null))
                    tab4_4_III = NTC08.getDataTab4_4_III(dt);
                return true;
            }
            // Titles that match none of the three, such as "Dati progetto", go to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #region Proprietà progetto solaio in acciaio
        [DisplayName("Tipo di solaio")]
        [Description("Tipo di solaio")]
        [Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string TipoSolaio
        {
            // There is no setter, so the grid shows the value but cannot change it. The getter
            // passes the single list entry to setVarS.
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
        /// Hidden from the grid. It holds the string form of table 2.5.I, which init seeds and the
        /// combinations command edits.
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
        /// Read-only accessors over stored fields. Nothing in this class writes gammaMat, gammaG1,
        /// gammaG2 or gammaQ.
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
        #endregion

        #region Stampa 
        /// <summary>
        /// The template path is the output path, then the model extension minus its first
        /// character, then "\object.Template.&lt;index&gt;.docx". Only index 1, the calculation
        /// report, prints anything; every index returns the empty string.
        /// </summary>
        public override string printDocument(int index, string title, int mode)
        {
            string editPath = component.getOutputPath();
            string template = editPath + component.getModelExt().Substring(1) + "\\object.Template." + index.ToString() + ".docx";
            zenlelixActionCommand model = new zenlelixActionCommand(component, this);
            if (index == 1) // relazione di calcolo
            {
                // Reads the scheme names again so that schemes added since init are offered.
                _ListofSchema = component.fillStringList(_ListofSchema, 595, "Nome", false);
                // With no schemes it warns and stops, and with exactly one it uses that scheme
                // without asking. With several it preselects the current NomeSchema, or the first
                // scheme when none is set, and lets the user choose.
                if (_ListofSchema == null || _ListofSchema.Length == 0)
                {
                    zenlelixActionCommand.ShowMessage(component, this, "Non sono presenti schemi nel progetto");
                    return "";
                }
                else if (_ListofSchema.Length == 1)
                {
                    zenlelixSezioneSolaio.NomeSchema = _ListofSchema[0];
                }
                else
                {
                    if (zenlelixSezioneSolaio.NomeSchema.Equals("") || zenlelixSezioneSolaio.NomeSchema.Equals("(non assegnato)")) 
                        zenlelixSezioneSolaio.NomeSchema = _ListofSchema[0];
                    // The choice overwrites the shared static NomeSchema. An empty answer is
                    // treated as a cancel.
                    zenlelixSezioneSolaio.NomeSchema = zenlelixActionCommand.getInputList(component, this, "Selezionare lo schema", _ListofSchema, zenlelixSezioneSolaio.NomeSchema, 300);
                    if (zenlelixSezioneSolaio.NomeSchema.Equals(""))
                    {
                        zenlelixActionCommand.ShowMessage(component, this, "Comando annullato");
                        return "";
                    }
                }
                // printRelazioneCalcolo is passed as the callback and receives the template path
                // and the mode.
                model.PrintProcess(title, printRelazioneCalcolo, template, mode);
            }
            return "";
        }
        /// <summary>
        /// Returns the path of the generated report, or the empty string when the scheme named by
        /// NomeSchema is not found or the calculation throws.
        /// </summary>
        public string printRelazioneCalcolo(string template, int mode)
        {
            zenlelixSezioneSolaioAcciaio sezione = (zenlelixSezioneSolaioAcciaio)component.getObject(595, "Nome", zenlelixSezioneSolaio.NomeSchema);
            if (Object.Equals(sezione, null))
            {
                zenlelixActionCommand.ShowMessage(component, this, "Impossibile trovare lo schema: " + zenlelixSezioneSolaio.NomeSchema);
                return "";
            }
            // A "Semplice" section uses template variant "a" and any other type uses variant "b",
            // each added to the path through ExtPath.AppendTo.
            if (sezione.Tipo.Equals("Semplice"))
            {
                template = ExtPath.AppendTo(template, "a");
            }
            else
            {   
                template = ExtPath.AppendTo(template, "b");
            }

            string filter_results = "";
            // calcola schema
            sezione.Combinazione = 1;
            // Combination 1 is set and every object of type 462 (zenlelixTrattoSezioneSolaio in
            // getObject) is cleared before calculate runs.
            component.clearData(462);
            try
            {
                sezione.calculate();
                // When the section has a field, the filter selects its link with the suffix |G2.
                // Example: a link "X" gives "Link='X|G2'". The filter is later applied to type
                // 199, zenlelixCaricoElementare.
                if (sezione.getCampo() != null) filter_results = "Link='" + sezione.getCampo().getLink() + "|G2'";
                sezione.getRisultatiSLE();
                sezione.getRisultatiSLU();
            }
            catch
            {
                // Any exception from the calculation or the result steps ends the print with no
                // document.
                return "";
            }
            // crea il documento
            zenlelixPrintDocument zenlelixDoc = new zenlelixPrintDocument(component, "SezioneSolaio", sezione.index);
            // Mode 0 takes the view format from the configuration, with pdf as the default; any
            // other mode takes the edit format, with docx as the default.
            if (mode == 0)
                zenlelixDoc.formatExt = zenlelixConfig.getValue("Document.ViewFormat", "pdf");
            else
                zenlelixDoc.formatExt = zenlelixConfig.getValue("Document.EditFormat", "docx");
            // The output name joins two parts of the active file name with ".Relazione" and the
            // chosen extension.
            string output = component.getActiveFileName(3) + component.getActiveFileName(2) + ".Relazione." + zenlelixDoc.formatExt;
            zenlelixDoc.AddBaseFilter(199, filter_results);
            // apre il documento
            zenlelixDoc.open(template);
            // sviluppa i tag circondati
            zenlelixDoc.testConditionalBlocks(2);
            zenlelixDoc.expandBlocks();
            // sviluppa le tabelle
            zenlelixDoc.expandTables(true);
            // sviluppa i tag semplici
            zenlelixDoc.convertText();
            // chiude il documento
            zenlelixDoc.close();
            try
            {
                // Moves the generated file to the output name by copying and then deleting,
                // overwriting any earlier report. If either step fails, the path of the generated
                // file is returned instead.
                System.IO.File.Copy(zenlelixDoc.getOutput(), output, true);
                System.IO.File.Delete(zenlelixDoc.getOutput());
                return output;
            }
            catch
            {
                return zenlelixDoc.getOutput();
            }
        }
        #endregion
    }
    /// <summary>
    /// Only the three-argument constructor with bInit true runs init. The registered prototype and
    /// the two-argument form are left unseeded.
    /// </summary>
    public class zenlelixResistenzaFuocoSolaioAcciaio : zenlelixObject
    {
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
            public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("REI")) return new StandardValuesCollection(_ListofTipoREI);
                if (context.PropertyDescriptor.Name.Equals("Esposizione")) return new StandardValuesCollection(_ListofTipoEsposizione);
                return null;
            }
        }
        public static string[] _ListofTipoREI = new string[] { "10 min", "30 min", "60 min", "120 min" };
        public static string[] _ListofTipoEsposizione = new string[] { "3 lati", "4 lati" };

        public const string catParametri = "A) Parametri";
        public const string catCalcolo = "D) Calcolo resistenza";

        public zenlelixResistenzaFuocoSolaioAcciaio(zenlelixComponent component) : base(component, 0)
        {
        }
        public zenlelixResistenzaFuocoSolaioAcciaio(zenlelixComponent component, int index) : base(component, index)
        {
        }
        public zenlelixResistenzaFuocoSolaioAcciaio(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }
        public override void init()
        {
            base.init();
            // A default is applied only where the value is zero, so user values are kept. A value
            // deliberately set to 0 is replaced on the next init.
            if (d0 == 0.0) d0 = 7.0; // mm di zona alterata
            if (kfi == 0.0) kfi = 1.25; // coefficiente frattile resistenza
            if (beta0 == 0.0) beta0 = 0.8; // velocità carbonizzazione
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName() { return "ResistenzaFuocoSolaioAcciaio"; }
        public override int zenlelixType() { return 3251; }
        public override bool isSingle() { return true; }
        public override int getIcon(int mode) { return 189; }

        /// <summary>
        /// Ramp factor that grows linearly up to 20 and then stays at 1. For example, t = 10 gives
        /// 0.5 and t = 30 gives 1.0.
        /// </summary>
        public double getKo(double t)
        {
            if (t >= 20) return 1.0;
            else return t / 20.0;
        }
        /// <summary>
        /// A label not in the list gives 0 minutes. That makes dchar 0 and getKo 0, so def also
        /// becomes 0.
        /// </summary>
        public double getTmin(string REI)
        {
            if (REI.Equals("10 min")) return 10.0;
            if (REI.Equals("30 min")) return 30.0;
            if (REI.Equals("60 min")) return 60.0;
            if (REI.Equals("120 min")) return 120.0;
            return 0.0; // minuti
        }
        [Description("Classe di resistenza REI")]
        [Category("A) Parametri")]
        [TypeConverter(typeof(objStringConverter))]
        public string REI
        {
            get { return getCheckString("REI", _ListofTipoREI[0]); }
            set { setVar("REI", value); }
        }
        [DisplayName("Zona alterata")]
        [Description("Zona alterata")]
        [Category("A) Parametri")]
        public double d0
        {
            get { return getVarD("d0"); }
            set { setVar("d0", value); }
        }
        [DisplayName("Coefficiente frattile resistenza")]
        [Description("Coefficiente frattile di resistenza")]
        [Category("A) Parametri")]
        public double kfi
        {
            get { return getVarD("kfi"); }
            set { setVar("kfi", value); }
        }
        [DisplayName("Velocità carbonizzazione")]
        [Description("Velocità di carbonizzazione")]
        [Category("A) Parametri")]
        public double beta0
        {
            get { return getVarD("beta0"); }
            set { setVar("beta0", value); }
        }
        [Description("Tipo di esposizione")]
        [Category("A) Parametri")]
        [TypeConverter(typeof(objStringConverter))]
        public string Esposizione
        {
            get { return getCheckString("Esposizione", _ListofTipoEsposizione[0]); }
            set { setVar("Esposizione", value); }
        }
        [DisplayName("Spessore di carbonizzazione")]
        [Description("Spessore di carbonizzazione")]
        [Category("D) Calcolo resistenza")]
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        public double dchar
        {
            // Recomputed on every read as beta0 times the REI minutes, then stored through
            // setVarD. With the defaults and "60 min" it is 0.8 × 60 = 48.
            get
            {
                double tmin = getTmin(REI);
                double dchar = beta0 * tmin;
                return setVarD("dchar", dchar);
            }
        }
        [DisplayName("Profondità di carbonizzazione")]
        [Description("Profondità di carbonizzazione")]
        [Category("D) Calcolo resistenza")]
        [SdMAttribute(uSdM.mm, uSdM.mm)]
        public double def
        {
            // Adds d0 scaled by getKo of the same minutes. With the defaults, "60 min" gives 48 +
            // 1.0 × 7 = 55, and "10 min" gives 8 + 0.5 × 7 = 11.5.
            get
            {
                double tmin = getTmin(REI);
                double def = dchar + getKo(tmin) * d0;
                return setVarD("def", def);
            }
        }
    }
}
