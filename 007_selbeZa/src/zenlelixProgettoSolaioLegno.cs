/*
 * Provides the project-level object of the timber floor module: it registers and instantiates the
 * module's object types, keeps the NTC18 safety-coefficient tables as serialised strings, and
 * exposes commands that edit them and print the calculation report. init fills any missing table
 * with defaults and refreshes the shared static schema list. printDocument chooses a schema into
 * the static csiSezioneSolaio.NomeSchema and hands printRelazioneCalcolo to PrintProcess, which
 * looks that schema up, runs the calculations and fills the Word template. The nested converter
 * supplies drop-down values for string properties from the static lists.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace selbeZa
{
	public class csiProgettoSolaioLegno : csiObject
	{
		public const string catCalcolo = "D) Calcolo";

        /// <summary>
        /// These static lists are shared by all instances and read by objStringConverter;
        /// _ListofSchema starts null and is filled by init and printDocument.
        /// </summary>
        public static string[] _ListofTipoSolaio = new string[] { "Legno" };
        public static string[] _ListofTipoNormativa = new string[] { "NTC18-Stati limite" };
        public static string[] _ListofSchema = null;

		#region START_EDITABLE

		public csiProgettoSolaioLegno(csiComponent component)	: base(component, 0)
		{}
		public csiProgettoSolaioLegno(csiComponent component, int index)	: base(component, index)
		{
			init();
		}

		public override void init()
		{
			base.init();
			// Se non esiste la tabella con l'anagrafica la creo
			component.updateAnagrafica("Nominativo", false);

            // Schema names are gathered from the Nome field of the SLU_LEGNO objects.
            _ListofSchema = component.fillStringList(_ListofSchema, (int)csiTypeManager.ot_type.SLU_LEGNO, "Nome", true);

            // A stored table counts as missing when it is "0" or empty; the default comes from
            // parsing an empty string into a table and serialising it back, so an edited table is
            // never overwritten here.
            if (this.tab2_5_I.Equals("0") || this.tab2_5_I.Equals(""))
            {
                this.tab2_5_I = NTC18.getDataTab2_5_I(NTC18.getTableTab2_5_I(""));
            }
            if (this.tab2_6_I.Equals("0") || this.tab2_6_I.Equals(""))
            {
                this.tab2_6_I = NTC18.getDataTab2_6_I(NTC18.getTableTab2_6_I(""));
            }
            if (this.tab4_4_III.Equals("0") || this.tab4_4_III.Equals(""))
            {
                this.tab4_4_III = NTC18.getDataTab4_4_III(NTC18.getTableTab4_4_III(""));
            }
        }

        public override void setDefault()
		{
			base.setDefault();
		}

		/// <summary>
		/// Registers one prototype of each type the module uses; for this class the one-argument
		/// constructor skips init.
		/// </summary>
		static public void registerObjects(csiComponent component)
		{
			// Oggetti primari
			component.registerObject(new csiProgettoSolaioLegno(component));

			// aggiungi qui gli oggetti del solaio

			component.registerObject(new csiResistenzaFuocoSolaioLegno(component));

			component.registerObject(new csiCarico(component));
			component.registerObject(new csiCaricoElementare(component));
			component.registerObject(new csiSezioneSolaioLegno(component));
			component.registerObject(new csiSezioneCalcoloSolaioLC(component));
			component.registerObject(new csiSezioneVerificaSolaioLC(component));
            component.registerObject(new csiSezioneVerificaSolaioLCSLU(component));
            component.registerObject(new csiSezioneVerificaSolaioLCSLE(component));
            component.registerObject(new csiSezioneVerificaSolaioLegnoFUOCO(component));
            component.registerObject(new csiTrattoSezioneSolaio(component));

			component.registerObject(new csiCalcAzioniVento(component));
			component.registerObject(new csiCalcAzioniSisma(component));
			component.registerObject(new csiCalcAzioniNeve(component));
		}

		/// <summary>
		/// Maps a numeric type code to a new instance and returns null for unknown codes. Only the
		/// first seven cases forward bInit, while the rest use two-argument constructors. Every
		/// instance built gets its data row before it is returned.
		/// </summary>
		static public csiObject getObject(csiComponent component, int ot_type, int index, bool bInit)
		{
			csiObject newObject;
			switch (ot_type)
			{
				case 3246: newObject = new csiResistenzaFuocoSolaioLegno(component, index, bInit); break;
				case 579: newObject = new csiSezioneSolaioLegno(component, index, bInit); break;
				case 626: newObject = new csiSezioneCalcoloSolaioLegno(component, index, bInit); break;
				case 633: newObject = new csiSezioneVerificaSolaioLegno(component, index, bInit); break;
                case 636: newObject = new csiSezioneVerificaSolaioLegnoSLU(component, index, bInit); break;
                case 635: newObject = new csiSezioneVerificaSolaioLegnoSLE(component, index, bInit); break;
                case 593: newObject = new csiSezioneVerificaSolaioLegnoFUOCO(component, index, bInit); break;
                case 462: newObject = new csiTrattoSezioneSolaio(component, index); break;
                case 3273: newObject = new csiCalcAzioniVento(component, index); break;
                case 3275: newObject = new csiCalcAzioniSisma(component, index); break;
                case 3274: newObject = new csiCalcAzioniNeve(component, index); break;
                case 136: newObject = new csiCarico(component, index); break;
                case 199: newObject = new csiCaricoElementare(component, index); break;
                default: return null;
            }

            if(!Object.Equals(newObject, null)) newObject.createDataRow();

			return newObject;
		}

		public override string objectName()
		{
			return "ProgettoSolaioLegno";
		}

		public override int csiType()
		{
			return (int)csiTypeManager.ot_type.SLU_LEGNO_PRO;
		}

		public override bool isSingle()
		{
			return true;
		}

		public override int getIcon(int mode)
		{
			return (int)csiIcon.icon.infrastruttura;
		}

		#endregion END_EDITABLE

		public override Dictionary<string,csiActionCommand> getCommands()
		{
			// A null base dictionary is replaced with an empty one. Titles are the keys, so Add
			// throws if a title repeats one already present.
			Dictionary<string,csiActionCommand> cmds = base.getCommands();
			if (Object.Equals(cmds, null)) cmds = new Dictionary<string,csiActionCommand>();

			// Aggiungo i comandi
			csiActionCommand ac;
			ac = new csiActionCommand(component, this);
			// This entry opens the PROGETTO object with ID 1 in the edit view, using the fixed cmd
			// 6 instead of a running number.
			ac.cmd = 6; 
			ac.ot_type = (int)csiTypeManager.ot_type.PROGETTO;
			ac.objID = 1;
			ac.icon = (int)csiIcon.icon.infrastruttura;
			ac.title = "Dati progetto";
			ac.bDataTreeView = false;
			ac.bDataEditView = true;
			cmds.Add(ac.title, ac);

			ac = new csiActionCommand(component, this);
			// Numbers follow the count so far; e.g. with no base commands, Dati progetto makes the
			// count 1, so this gets 2, combinations 3 and materials 4.
			ac.cmd = cmds.Count + 1;
			ac.bSend2obj = true;
			ac.bDataTreeView = false;
			ac.bDataEditView = true;
			ac.icon = (int)csiIcon.icon.infrastruttura_tab;
			ac.title = "Coefficienti di sicurezza azioni";
			cmds.Add(ac.title, ac);

			ac = new csiActionCommand(component, this);
			ac.cmd = cmds.Count + 1;
			ac.bSend2obj = true;
			ac.bDataTreeView = false;
			ac.bDataEditView = true;
			ac.icon = (int)csiIcon.icon.infrastruttura_tab;
			ac.title = "Coefficienti di sicurezza combinazioni";
			cmds.Add(ac.title, ac);

			ac = new csiActionCommand(component, this);
			ac.cmd = cmds.Count + 1;
			ac.bSend2obj = true;
			ac.bDataTreeView = false;
			ac.bDataEditView = true;
			ac.icon = (int)csiIcon.icon.infrastruttura_tab;
			ac.title = "Coefficienti di sicurezza materiali";
			cmds.Add(ac.title, ac);

			// The BIM entry appears only when the BIM flag is set, and it reuses cmd 6 with the
			// BIM type.
			if (csiActionCommand.CheckFlag(component, this, "BIM", false))
			{
				ac = new csiActionCommand(component, this);
				ac.cmd = 6; 
				ac.ot_type = (int)csiTypeManager.ot_type.BIM;
				ac.objID = 1;
				ac.icon = (int)csiIcon.icon.bim;
				ac.title = "BIM";
				ac.bDataTreeView = false;
				ac.bDataEditView = true;
				cmds.Add(ac.title, ac);
			}

			return cmds;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// The action number is mapped back to its command title, and the branches below match
			// substrings of that title.
			var key = component.getCommandKey(getCommands(), action);

            // combinazioni must be tested before azioni because "azioni" is also a substring of
            // "combinazioni"; swapping the blocks would send the combinations command to table
            // 2.6.I.
            if (key.Contains("combinazioni"))
            {
                // The stored string is parsed into a DataTable, and the edited table is serialised
                // back only when the sheet dialog returns true, so cancelling keeps the old value.
                // The branch returns true even when no table is produced.
                System.Data.DataTable cc = NTC18.getTableTab2_5_I(this.tab2_5_I);
                
                if (cc != null)
                {
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", cc, null))
                    {
                        this.tab2_5_I = NTC18.getDataTab2_5_I(cc);
                    }
                }
                return true;
            }

            if (key.Contains("azioni"))
            {
                System.Data.DataTable cc = NTC18.getTableTab2_6_I(this.tab2_6_I);
                
                if (cc != null)
                {
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", cc, null))
                    {
                        this.tab2_6_I = NTC18.getDataTab2_6_I(cc);
                    }
                }
                return true;
            }

            if (key.Contains("materiali"))
            {
                System.Data.DataTable cc = NTC18.getTableTab4_4_III(this.tab4_4_III);
                
                if (cc != null)
                {
                    // Column width hint passed to the materials sheet only.
                    string[] prop = new string[] { "WIDTH_COL=1;100" };
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 4.4.III", cc, prop))
                    {
                        this.tab4_4_III = NTC18.getDataTab4_4_III(cc);
                    }
                }
                return true;
            }

            // Titles matching none of the three tables fall through to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
		}

        #region START_PROPERTIES
        [DisplayName("Tipo di solaio"), Description("Tipo di solaio"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string TipoSolaio { get { return setVarS("TipoSolaio", _ListofTipoSolaio[0]); } }

        [Description("Normativa di calcolo"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Normativa { get { return getCheckString("Normativa", _ListofTipoNormativa[0]); } set { setVar("Normativa", value); } }

        [Browsable(false)]
        public string tab2_5_I { get { return getVarS("tab2_5_I"); } set { setVar("tab2_5_I", value); } }
        [Browsable(false)]
        public string tab2_6_I { get { return getVarS("tab2_6_I"); } set { setVar("tab2_6_I", value); } }
        [Browsable(false)]
        public string tab4_4_III { get { return getVarS("tab4_4_III"); } set { setVar("tab4_4_III", value); } }
        [Browsable(false)]
        public double gammaMat { get { return getVarD("gammaMat"); } }
        [Browsable(false)]
        public double gammaG1 { get { return getVarD("gammaG1"); } }
        [Browsable(false)]
        public double gammaG2 { get { return getVarD("gammaG2"); } }
        [Browsable(false)]
        public double gammaQ { get { return getVarD("gammaQ"); } }

        #endregion

        #region START_DOCUMENT
        public override string printDocument(int index, string title, int mode)
        {
            string outputPath = component.getOutputPath();
            // The path is the output folder, then the model extension without its first character,
            // then object.Template.<index>.docx; e.g. extension ".abc" and index 1 give
            // <output>abc\object.Template.1.docx.
            string template = outputPath + component.getModelExt().Substring(1) + "\\object.Template." + index + ".docx";
            csiActionCommand ac = new csiActionCommand(component, this);
            // Only index 1 does any work. Every path returns an empty string, because the report
            // itself is produced inside PrintProcess.
            if (index == 1)
            {
                // Schema names are re-read here so that schemas added since init are offered.
                _ListofSchema = component.fillStringList(_ListofSchema, (int)csiTypeManager.ot_type.SLU_LEGNO, "Nome", false);
                // With no schema, a message is shown and printing stops. With one schema, it is
                // chosen silently. With several, the user picks one, preselecting the current
                // NomeSchema unless it is empty or "(non assegnato)", in which case the first
                // schema is preselected; an empty answer cancels.
                if (Object.Equals(_ListofSchema, null) || _ListofSchema.Length == 0)
                {
                    csiActionCommand.ShowMessage(component, this, "Non sono presenti schemi nel progetto");
                    return "";
                }
                else if (_ListofSchema.Length == 1)
                {
                    csiSezioneSolaio.NomeSchema = _ListofSchema[0];
                }
                else
                {
                    if (csiSezioneSolaio.NomeSchema.Equals("") || csiSezioneSolaio.NomeSchema.Equals("(non assegnato)"))
                    {
                        csiSezioneSolaio.NomeSchema = _ListofSchema[0];
                    }
                    csiSezioneSolaio.NomeSchema = csiActionCommand.getInputList(component, this, "Selezionare lo schema", _ListofSchema, csiSezioneSolaio.NomeSchema, 300);
                    if (csiSezioneSolaio.NomeSchema.Equals(""))
                    {
                        csiActionCommand.ShowMessage(component, this, "Comando annullato");
                        return "";
                    }
                }

                // printRelazioneCalcolo reads the static NomeSchema set above, so the selection
                // has to be made before this call.
                ac.PrintProcess(title, printRelazioneCalcolo, template, mode);
            }

            return "";
        }

        public string printRelazioneCalcolo(string template, int mode)
        {
            // Finds the schema chosen in printDocument by name; if there is no match the report is
            // abandoned with an empty string.
            csiSezioneSolaioLegno solaio = (csiSezioneSolaioLegno)component.getObject((int)csiTypeManager.ot_type.SLU_LEGNO, "Nome", csiSezioneSolaio.NomeSchema);
            if (Object.Equals(solaio, null)) return "";
            // "a" is appended to the template name when orditura is "semplice", and "b" for any
            // other value.
            if (solaio.Orditura.Equals("semplice"))
                template = ExtPath.AppendTo(template, "a");
            else
                template = ExtPath.AppendTo(template, "b");

            string defFilter = "";
            // The report is always calculated with Combinazione 1, and stored TRATTO_SOLAIO
            // objects are cleared so the calculation starts with none.
            solaio.Combinazione = 1;

            component.clearData((int)csiTypeManager.ot_type.TRATTO_SOLAIO);
            // Any exception in calculate or in the result steps aborts the report with an empty
            // string.
            try
            {
                solaio.calculate();

                if (!Object.Equals(solaio.getCampo(), null))
                {
                    // The filter keeps only elementary loads linked to the bay's G2 group, e.g.
                    // link "C1" gives Link='C1|G2'; with no bay the filter stays empty.
                    defFilter = "Link='" + solaio.getCampo().getLink() + "|G2'";
                }

                // Calcolo E con Qp - Ultima - n2
                solaio.getRisultatiSLE();

                // Calcolo S e V con Ultima - n1
                solaio.getRisultatiSLU();
            }
            catch { return ""; }

            csiPrintDocument pd = new csiPrintDocument(component, "SezioneSolaio", solaio.index);
            // mode 0 selects the view format, pdf unless configured otherwise, and any other mode
            // selects the edit format, docx unless configured otherwise.
            if (mode == 0)
            {
                pd.formatExt = csiConfig.getValue("Document.ViewFormat", "pdf");
            }
            else
            {
                pd.formatExt = csiConfig.getValue("Document.EditFormat", "docx");
            }
            // The destination is the project root plus the project name plus ".Relazione." plus
            // the chosen extension.
            string fn_out = component.getActiveFileName(csiComponent.PathType.Root) + component.getActiveFileName(csiComponent.PathType.Prj) + ".Relazione." + pd.formatExt;

            // Imposto dei filtri sulla tabella caricoElementare che avranno effetto solo sulla stampa
            pd.AddBaseFilter((int)csiTypeManager.ot_type.CARICO_ELEMENTARE, defFilter);

            // The template is processed as conditional blocks, then block expansion, then tables,
            // then text conversion, before it is closed.
            pd.open(template);

            pd.testConditionalBlocks(2);
            pd.expandBlocks();
            pd.expandTables(true);
            pd.convertText();
            pd.close();

            // Tento di spostare il file dalla posizione di default alla root del progetto
            try
            {
                // Copy then delete acts as a move that overwrites the destination. If either step
                // throws, the default output path is returned, so after a successful copy and a
                // failed delete the file exists in both places.
                System.IO.File.Copy(pd.getOutput(), fn_out, true);
                System.IO.File.Delete(pd.getOutput());
                return fn_out;
            }
            catch
            {
                // Se non riesco a spostarlo ritorno l'output, che verrà aperto
                return pd.getOutput();
            }
        }
        #endregion

        #region CONVERTERS
        /// <summary>
        /// Exclusive standard values make the property grid show a closed drop-down. The list is
        /// picked by property name, and any other name gets null, which means no list.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Normativa"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofTipoNormativa);
                }
                else if (context.PropertyDescriptor.Name.Equals("TipoSolaio"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofTipoSolaio);
                }
                else if (context.PropertyDescriptor.Name.Equals("Schema"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofSchema);
                }
                else if (context.PropertyDescriptor.Name.Equals("Progettista"))
                {
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                }
                else if (context.PropertyDescriptor.Name.Equals("Committente"))
                {
                    return new TypeConverter.StandardValuesCollection(csiComponent._ListofAnagrafica);
                }

                return null;
            }
        }
        #endregion
    }
}
