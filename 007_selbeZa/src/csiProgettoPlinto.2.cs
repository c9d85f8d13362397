/*
 * Project settings object that gathers model data into a calculation object, runs the check and
 * writes per-combination results back. A user action reaches ExecuteAction, which looks up the
 * command key built by getCommands and branches to one of three things: a view switch, a table
 * editor, or calculate. calculate checks its prerequisites in a fixed order: materials,
 * reinforcement, combinations, seismic options, limit states and soil. It then fills a Plinto
 * instance with geometry, soil layers and enabled combinations, runs it, and copies each
 * combination's result values and safety coefficient into the csiCombinazionePlinto objects. The
 * static plinti dictionary keeps the last calculated Plinto under each csiPlinto name, and the
 * static combination list feeds a dropdown.
 */
using csi.shared;
using nsXmlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace selbeZa
{
    public class csiProgettoPlinto : csiObject
    {
		/// <summary>
		/// Gives the property grid a fixed dropdown for the property named "Combinazione", filled
		/// from the static _ListofCombinazioni array.
		/// </summary>
		class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			/// <summary>
			/// Returning true makes the list exclusive, so the grid accepts only values from the
			/// list and rejects free text.
			/// </summary>
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// The match on the descriptor name is exact and case-sensitive. Every other
				// property gets null, meaning it has no standard values from this converter.
				if (context.PropertyDescriptor.Name.Equals("Combinazione"))
					return new StandardValuesCollection(csiProgettoPlinto._ListofCombinazioni);
				return null;
			}
		}

		/// <summary>
		/// Shared by every instance and overwritten on each init call. The converter reads it at
		/// the moment the dropdown opens, so it shows whatever the last init stored.
		/// </summary>
		public static string[] _ListofCombinazioni = null;
		/// <summary>
		/// Calculation objects keyed by the csiPlinto Nome. calculate writes an entry only after a
		/// run and its log save succeed, and reuses an existing entry on the next run for the same
		/// name.
		/// </summary>
		public static Dictionary<string, Plinto> plinti = new Dictionary<string, Plinto>();
		private const string catArmature = "B) Armature";
		private const string catArmatureCalcolo = "B.1) Armature di calcolo";
		private const string catArmatureFuoriCalcolo = "B.2) Armature fuori calcolo";
		private const string catCombinazioni = "C) Combinazioni";
		private const string catInviluppo = "I) Inviluppo";

		/// <summary>
		/// Unlike the other two constructors this one never calls init, so the combination list and
		/// the two table strings are left as stored.
		/// </summary>
		public csiProgettoPlinto(csiComponent component) : base(component, 0)
		{
		}
        public csiProgettoPlinto(csiComponent component, int index) : base(component, index)
        {
            init();
        }
		/// <summary>
		/// Lets a caller create the object without init, for example to avoid rebuilding the shared
		/// combination list.
		/// </summary>
		public csiProgettoPlinto(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}
		public override void setDefault()
        {
            base.setDefault();
 		}
		/// <summary>
		/// Call order matters: base.init runs first so the stored variables exist before tab2_5_I
		/// and tab2_6_I are read.
		/// </summary>
		public override void init()
		{
			base.init();
			_ListofCombinazioni = component.fillStringList(_ListofCombinazioni, (int)ot_type.progettiPlinto, "Nome", false);
            // A stored value of "0" or an empty string counts as unset. In that case the default
            // table built from an empty string is serialized and stored, so later edits always
            // start from a filled table.
            if(tab2_5_I.Equals("0") || tab2_5_I.Equals(""))
                tab2_5_I = NTC08.getDataTab2_5_I(NTC08.getTableTab2_5_I(""));
            if (tab2_6_I.Equals("0") || tab2_6_I.Equals(""))
                tab2_6_I = NTC08.getDataTab2_6_I(NTC08.getTableTab2_6_I(""));
        }

		public override string objectName()
        {
            return "ProgettoPlinto";
        }
        public override int csiType()
        {
            return (int)ot_type.progettoPlinto;
        }

        public override bool isSingle()
        {
            return true;
        }

		/// <summary>
		/// For "Committente" or "Progettista" this opens a list of anagrafica objects. It returns
		/// the chosen Nominativo, or an empty string if nothing was chosen, which clears the field.
		/// Any other variable gets its current value back unchanged.
		/// </summary>
		public override string find(object sender, string varname, string value)
		{
			if(varname.Equals("Committente") || varname.Equals("Progettista"))
			{
				csiAnagrafica o = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)ot_type.anagrafica, "", true);
				if (!Equals(o, null))
					return o.Nominativo;
				else
                    return "";
			}
            else
                return value;
		}

		/// <summary>
		/// The dictionary is keyed by title, so every title must be unique or Add throws.
		/// ExecuteAction rebuilds this dictionary on each call to turn an action number into a key.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
            csiActionCommand command = new csiActionCommand(component, this);
            command.cmd = 1;
            command.ot_type = (int)ot_type.combinazioniGEO;
            command.icon = 361;
            command.title = "Combinazioni GEO";
            command.bDataEditView = true;
            commands.Add(command.title, command);
            command = new csiActionCommand(component, this);
            command.cmd = 6;
            command.ot_type = (int)ot_type.opzioniStatiLimite;
            command.icon = (int)cmdIcons.tolerances;
            command.title = "Stati limite";
            command.bDataEditView = true;
            commands.Add(command.title, command);
            command = new csiActionCommand(component, this);
            // Count is 2 at this point, so cmd becomes 3. bSend2obj marks the command for routing
            // back to this object instead of opening a data view.
            command.cmd = commands.Count + 1;
            command.bSend2obj = true;
            command.bDataTreeView = false;
            command.bDataEditView = true;
            command.icon = (int)cmdIcons.tolerances;
            command.title = "Coefficienti di sicurezza combinazioni";
            commands.Add(command.title, command);
            command = new csiActionCommand(component, this);
            command.cmd = 6;
            // Unlike the other entries, this one uses a literal object type together with objID 1.
            command.ot_type = 3114;
            command.objID = 1;
            command.icon = 1146;
            command.title = "Sisma";
            command.bDataEditView = true;
            commands.Add(command.title, command);
            command = new csiActionCommand(component, this);
            command.cmd = 6;
            command.ot_type = (int)ot_type.opzioniMateriali;
            command.objID = 1;
            command.icon = (int)cmdIcons.materials;
            command.title = "Materiali";
            command.bDataEditView = true;
            commands.Add(command.title, command);
            command = new csiActionCommand(component, this);
            command.cmd = 1;
            command.ot_type = (int)ot_type.combinazioniPlinto;
            command.icon = (int)cmdIcons.codes;
            command.title = "Combinazioni";
            command.bDataEditView = true;
            // bDisabledMode and the column list show the Disabilitato flag next to each
            // combination. calculate skips the combinations marked disabled.
            command.bCADView = true;
            command.bDisabledMode = true;
            command.columns = "Nome;Disabilitato;Analisi;Verifica;Combinazione";
            commands.Add(command.title, command);
            command = new csiActionCommand(component, this);
            command.bSend2obj = true;
            // Count is 6 here, so "Calcola" gets cmd 7. Inserting a command above this line would
            // shift that number.
            command.cmd = commands.Count + 1;
            command.ot_type = csiType();
            command.objID = ID;
            command.icon = 1055;
            command.title = "Calcola";
            command.bDataEditView = true;
            command.bCADView = true;
            commands.Add(command.title, command);
            return commands;
        }

		/// <summary>
		/// Action 99 is handled before any key test and passes param3 to recalc as the name of the
		/// changed property. The remaining tests run in sequence, and the first match wins.
		/// </summary>
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
			string key = component.getCommandKey(getCommands(), action);
			if (action == 99)
			{
				recalc(param3);
				return true;
			}
			if (key.Equals("Carichi"))
			{
				VisualizzaCarichi();
				return true;
			}
			if (key.Equals("Armature"))
			{
				VisualizzaArmature();
				return true;
			}
			// calculate is run through ExecuteProcess. Any exception it throws, including the
			// ApplicationException raised for missing prerequisites, is caught here and shown as a
			// message. The messages collected during the run are checked afterwards in either
			// case.
			if (key.Equals("Calcola"))
			{
				component.clearMessages();
				try
				{
					csiActionCommand.ExecuteProcess(component, this, "Verifica", calculate);
				}
				catch (Exception e)
				{
					csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + e.Message);
				}
				component.checkMessages("Calcolo Muro");
				return true;
			}
			// The reinforcement lengths are recomputed right after the data is cleared, so the
			// objects that remain get Lanc values that match the current Lancor.
			if (key.Equals("Genera armature"))
			{
				generaArmature();
				updateArmature();
				return true;
			}
			// This exact match must come before the Contains test below, because this key also
			// contains "combinazioni".
			if (key.Equals("Genera combinazioni risultanti"))
			{
				generaCombinazioni();
				return true;
			}
			// Contains is case-sensitive, so keys starting with "Combinazioni" do not match here,
			// while "Coefficienti di sicurezza combinazioni" does. The stored string is parsed
			// into a DataTable and shown for editing. It is written back only when the sheet
			// returns true.
			if (key.Contains("combinazioni"))
			{
				System.Data.DataTable table = NTC08.getTableTab2_5_I(tab2_5_I);
				if (table != null)
					if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", table, null))
					{
						tab2_5_I = NTC08.getDataTab2_5_I(table);
					}
				return true;
			}
			// "combinazioni" itself contains "azioni", so this test must stay after the one above.
			// Otherwise a key like "Coefficienti di sicurezza combinazioni" would open table 2.6.I
			// instead of 2.5.I.
			if (key.Contains("azioni"))
			{
				System.Data.DataTable table = NTC08.getTableTab2_6_I(tab2_6_I);
				if (table != null)
					if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", table, null))
					{
						tab2_6_I = NTC08.getDataTab2_6_I(table);
					}
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

        /// <summary>
        /// Asks the component for the csiPlinto object at 1. The view and calculation methods below
        /// all work on that single object.
        /// </summary>
        public csiPlinto getPlinto()
        {
            return (csiPlinto)component.getObject((int)ot_type.plinto, 1);
        }

        /// <summary>
        /// Before switching to the load view, this sets up a default csiCarico linked to the
        /// csiPlinto, so new rows get that Link. It also limits the allowed positions to
        /// "Pilastro". The view opens read-only.
        /// </summary>
        public void VisualizzaCarichi()
        {
			csiPlinto MyData = getPlinto();
            csiCarico csiDef = (csiCarico)component.getObject((int)ot_type.carico);
            if (csiDef != null)
            {
                csiDef.createDataRow();
                csiDef.init();
                csiDef.setDefault();
                csiDef.Link = MyData.getLink();
                component.setDefaultObject(csiDef);
            }
            csiCarico.setPosizioni(new string[] { "Pilastro" });

            csiActionCommand Cmd = new csiActionCommand(component, this);
            Cmd.cmd = 1;
            Cmd.ot_type = (int)ot_type.carico;
            Cmd.title = "Carichi";
            Cmd.bDataEditView = true;
            Cmd.bCADView = true;
            Cmd.icon = (int)cmdIcons.points;
            Cmd.bRO = true;
            component.switchCommand(Cmd);
        }

        /// <summary>
        /// Works like VisualizzaCarichi but for reinforcement objects. The bar types and positions
        /// are set through static setters, so the limits apply to every csiFerroCA until something
        /// sets them again. This command is owned by the csiPlinto, not by this object, and filters
        /// by its link.
        /// </summary>
        public void VisualizzaArmature()
        {
            csiPlinto MyData=getPlinto();
                csiFerroCA csiDef = (csiFerroCA)component.getObject((int)ot_type.ferroCA);
                if (csiDef != null)
                {
                    csiDef.createDataRow();
                    csiDef.init();
                    csiDef.setDefault();
                    csiDef.Link = MyData.getLink();
                    component.setDefaultObject(csiDef);
                }
                csiFerroCA.setTipoFerri(new string[] { "diritto verticale", "diritto orizzontale" });
                csiFerroCA.setPosizioni(new string[] { "ParamentoMonte", "ParamentoValle", "FondazioneSuperiore", "FondazioneInferiore" });
                csiActionCommand Cmd = new csiActionCommand(component, MyData);
                Cmd.cmd = 54;
                Cmd.ot_type = (int)ot_type.ferroCA;
                Cmd.bRO=true;
                Cmd.link = MyData.getLink();
                Cmd.title = "Armature";
                Cmd.bDataEditView = true;
                Cmd.bCADView = true;
                Cmd.icon = (int)cmdIcons.bars;
                component.switchCommand(Cmd);

        }

        /// <summary>
        /// calculate sets this to false at the start and back to true only at a successful end. Any
        /// run that fails or throws leaves it false. It is hidden from the property grid.
        /// </summary>
        [Browsable(false)]
        public bool IsCalc
        {
            get { return getVarB("IsCalc"); }
            set { setVar("IsCalc", value); }
        }

        /// <summary>
        /// Like every property below, the value is stored in the object's variable set under a
        /// string key equal to the property name. Renaming either the property or the key changes
        /// which stored value is read.
        /// </summary>
        [DisplayName("% Spinta passiva"), Description("Percentuale di spinta passiva da considerare nel calcolo[%]"), Category("A) Generale")]
        public double SpintaPassiva
        {
            get { return getVarD("SpintaPassiva"); }
            set { setVar("SpintaPassiva", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Copriferro"), Description("Copriferro"), Category("B) Armature")]
        public int Copr
        {
            get { return getVarI("Copr"); }
            set { setVar("Copr", value); }
        }

        /// <summary>
        /// Measured in bar diameters. updateArmature multiplies it by each bar's Diametro to get
        /// the bar's Lanc.
        /// </summary>
        [DisplayName("Lunghezza di ancoraggio"), Description("Lunghezza di ancoraggio [num.diametri]"), Category("B) Armature")]
        public int Lancor
        {
            get { return getVarI("Lancor"); }
            set { setVar("Lancor", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe paramento"), Description("Diametro staffe del paramento"), Category("B.1) Armature di calcolo")]
        public int DstaffeParam
        {
            get { return getVarI("DstaffeParam"); }
            set { setVar("DstaffeParam", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo staffe paramento"), Description("Passo staffe del paramento"), Category("B.1) Armature di calcolo")]
        public int PassoStaffeParam
        {
            get { return getVarI("PassoStaffeParam"); }
            set { setVar("PassoStaffeParam", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe fondazione"), Description("Diametro staffe della fondazione"), Category("B.1) Armature di calcolo")]
        public int DstaffeFondaz
        {
            get { return getVarI("DstaffeFondaz"); }
            set { setVar("DstaffeFondaz", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo staffe fondazione"), Description("Passo staffe della fondazione"), Category("B.1) Armature di calcolo")]
        public int PassoStaffeFondaz
        {
            get { return getVarI("PassoStaffeFondaz"); }
            set { setVar("PassoStaffeFondaz", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro ripartitori"), Description("Diametro ferri ripartitori"), Category("B.2) Armature fuori calcolo")]
        public int Drip
        {
            get { return getVarI("Drip"); }
            set { setVar("Drip", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo ripartitori"), Description("Passo ferri ripartitori"), Category("B.2) Armature fuori calcolo")]
        public int PassoRip
        {
            get { return getVarI("PassoRip"); }
            set { setVar("PassoRip", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro legature"), Description("Diametro legature"), Category("B.2) Armature fuori calcolo")]
        public int Dleg
        {
            get { return getVarI("Dleg"); }
            set { setVar("Dleg", value); }
        }

        [DisplayName("Numero legature"), Description("Numero di legature a metro lineare"), Category("B.2) Armature fuori calcolo")]
        public int Nleg
        {
            get { return getVarI("Nleg"); }
            set { setVar("Nleg", value); }
        }

        /// <summary>
        /// This and the next three coefficients are read-only here; the grid shows whatever value
        /// is stored under each key.
        /// </summary>
        [DisplayName("Sicurezza a scorrimento"), Description("Coefficiente di sicurezza a scorrimento"), Category("I) Inviluppo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double ktt
        {
             get {return getVarD("ktt"); }
             }

        [DisplayName("Sicurezza a ribaltamento"), Description("Coefficiente di sicurezza a ribaltamento Mstab/Mrib"), Category("I) Inviluppo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double krr
        {
             get {return getVarD("krr"); }
             }

        [DisplayName("Sicurezza portanza"), Description("Coefficiente di portanza qlim/N"), Category("I) Inviluppo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double kqq
        {
             get {return getVarD("kqq"); }
             }

        [DisplayName("Sicurezza globale"), Description("Coefficiente di stabilità globale"), Category("I) Inviluppo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double kStab
        {
             get {return getVarD("kStab"); }
             }
		
		/// <summary>
		/// Holds table 2.5.I in the string form produced by NTC08.getDataTab2_5_I. It is turned
		/// back into a DataTable for editing and saved again after changes.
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

		/// <summary>
		/// Only changes to "Lancor" or "Copr" trigger an update of the reinforcement lengths. The
		/// method always returns false, whatever the name.
		/// </summary>
		public override bool recalc(string name)
        {
			if (name.Equals("Lancor") || name.Equals("Copr"))
				updateArmature();
           return false;
        }

		/// <summary>
		/// Clears the existing data first, then adds 27 combinations. The same nine checks are
		/// created for each of the three analyses: statica, sismica+ and sismica-. The name suffix
		/// (+ or -) keeps the seismic names unique. The last argument picks the coefficient set.
		/// For example, ribaltamento uses SLU_A1_M1_R3 under statica and SLV_R3 under either
		/// seismic analysis, while the structural, cracking and stress checks use Base in every
		/// seismic case.
		/// </summary>
		public void generaCombinazioni()
		{
			component.clearData(501);
            csiCombinazionePlinto.add(component, "Statica1", "ribaltamento", "statica", "SLU_A1_M1_R3");
			csiCombinazionePlinto.add(component, "Statica2", "scorrimento", "statica", "SLU_A1_M1_R3");
			csiCombinazionePlinto.add(component, "Statica3", "portanza", "statica", "SLU_A1_M1_R3");
			csiCombinazionePlinto.add(component, "Statica4", "SLU strutturale", "statica", "SLU_strutturale");
			csiCombinazionePlinto.add(component, "Statica5", "stabilità globale", "statica", "SLU_A2_M2_R2");
			csiCombinazionePlinto.add(component, "Statica6", "fessurazione QPERM", "statica", "Base");
			csiCombinazionePlinto.add(component, "Statica7", "fessurazione FREQ", "statica", "Base");
			csiCombinazionePlinto.add(component, "Statica8", "tensioni QPERM", "statica", "Base");
			csiCombinazionePlinto.add(component, "Statica9", "tensioni RARA", "statica", "Base");

			csiCombinazionePlinto.add(component, "Sismica1+", "ribaltamento", "sismica+", "SLV_R3");
			csiCombinazionePlinto.add(component, "Sismica2+", "scorrimento", "sismica+", "SLV_R3");
			csiCombinazionePlinto.add(component, "Sismica3+", "portanza", "sismica+", "SLV_R3");
			csiCombinazionePlinto.add(component, "Sismica4+", "SLU strutturale", "sismica+", "Base");
			csiCombinazionePlinto.add(component, "Sismica5+", "stabilità globale", "sismica+", "SLV_R2");
			csiCombinazionePlinto.add(component, "Sismica6+", "fessurazione QPERM", "sismica+", "Base");
			csiCombinazionePlinto.add(component, "Sismica7+", "fessurazione FREQ", "sismica+", "Base");
			csiCombinazionePlinto.add(component, "Sismica8+", "tensioni QPERM", "sismica+", "Base");
			csiCombinazionePlinto.add(component, "Sismica9+", "tensioni RARA", "sismica+", "Base");

			csiCombinazionePlinto.add(component, "Sismica1-", "ribaltamento", "sismica-", "SLV_R3");
			csiCombinazionePlinto.add(component, "Sismica2-", "scorrimento", "sismica-", "SLV_R3");
			csiCombinazionePlinto.add(component, "Sismica3-", "portanza", "sismica-", "SLV_R3");
			csiCombinazionePlinto.add(component, "Sismica4-", "SLU strutturale", "sismica-", "Base");
			csiCombinazionePlinto.add(component, "Sismica5-", "stabilità globale", "sismica-", "SLV_R2");
			csiCombinazionePlinto.add(component, "Sismica6-", "fessurazione QPERM", "sismica-", "Base");
			csiCombinazionePlinto.add(component, "Sismica7-", "fessurazione FREQ", "sismica-", "Base");
			csiCombinazionePlinto.add(component, "Sismica8-", "tensioni QPERM", "sismica-", "Base");
			csiCombinazionePlinto.add(component, "Sismica9-", "tensioni RARA", "sismica-", "Base");
		}

		public void generaArmature()
		{
			csiPlinto piano = getPlinto();

			component.clearData(119);
		}
        /// <summary>
        /// For each reinforcement object, Lanc is set to Lancor times Diametro divided by 10. For
        /// example, Lancor 40 and Diametro 16 give 40 × 16 / 10 = 64. A null result from getObjects
        /// leaves everything unchanged.
        /// </summary>
        public void updateArmature()
        {
			csiPlinto piano = getPlinto();

			csiObject[] Armature = component.getObjects((int)ot_type.ferroCA);
			if (Armature != null)
			{
				for (int i = 1; i <= Armature.Length; i++)
				{
					csiFerroCA dati = (csiFerroCA)Armature[i - 1];
					dati.Lanc = Lancor * dati.Diametro / 10;
				}
			}
        }

        /// <summary>
        /// Missing prerequisites throw ApplicationException, which the caller shows. Missing
        /// material types, missing soil layers, an empty combination or a failed calculation
        /// instead add an error and return false. Either way IsCalc stays false.
        /// </summary>
        public bool calculate()
        {
            component.clearMessages();

            component.addMessage("******** VERIFICA PLINTO ********");
            
            IsCalc = false;
			csiParameter.ParametersList spar = null;
			csiCombinazionePlinto kBase = null;


			component.addMessage("#MATERIALI");
			csiOpzioniMateriali opmat = (csiOpzioniMateriali)component.getObject((int)ot_type.opzioniMateriali, 1);
			if (opmat == null)
			{
				throw new System.ApplicationException("Materiali non disponibili");
			}
			if (opmat.Calcestruzzo == null)
			{
				throw new System.ApplicationException("Calcestruzzo non assegnato");
			}
			if (opmat.Acciaio == null)
			{
				throw new System.ApplicationException("Acciaio non assegnato");
			}

			// The checks that follow stop on the first missing item, so at most one of these
			// prerequisite errors is reported per run.
			csiPlinto csiPiano = getPlinto();

			if (component.getDataCount((int)ot_type.ferroCA) == 0)
                throw new System.ApplicationException("Armature non presenti");
			if (component.getDataCount((int)ot_type.combinazioniPlinto) == 0)
				throw new System.ApplicationException("Combinazioni non presenti");
			csiNTC18Sisma opsis = (csiNTC18Sisma)component.getObject((int)ot_type.opzioniSismiche, 1);
			if (opsis == null)
			{
				throw new System.ApplicationException("Opzioni sismiche non presenti");
			}
			csiNTC18StatiLimite opSL = (csiNTC18StatiLimite)component.getObject((int)ot_type.opzioniStatiLimite, 1);
			if (opSL == null)
			{
				throw new System.ApplicationException("Opzioni stati limite non presenti");
			}

			component.addMessage("#TERRENO");
			// The soil is looked up by matching its "Nome" against the Terreno value stored on the
			// csiPlinto.
			csiSondaggio csiTerreno = (csiSondaggio)component.getObject((int)ot_type.sondaggio, "Nome", csiPiano.Terreno);
			if (csiTerreno == null)
			{
				throw new System.ApplicationException("Terreno non presente");
			}

			// When the dictionary has no entry for this name, TryGetValue sets plinto to null and
			// a new instance is created. Either way init runs before any data is loaded.
			Plinto plinto = new Plinto(csiTaskManager.test);
			if (!plinti.TryGetValue(csiPiano.Nome, out plinto))
				plinto = new Plinto(csiTaskManager.test); 
			plinto.init(csiTaskManager.test);

			// The material names stored in the options are resolved to type records, and their
			// parameter sets are handed to the calculator.
			csiTipo matcls = component.getTipo("Calcestruzzi", opmat.Calcestruzzo);
			if (matcls != null)
				plinto.matCls = matcls.getParameters();
			else
			{
				component.addError("Materiale calcestruzzo non assegnato");
				return false;
			}
			csiTipo matacc = component.getTipo("Acciai", opmat.Acciaio);
			if (matacc != null)
				plinto.matFeB = matacc.getParameters();
			else
			{
				component.addError("Materiale acciaio non assegnato");
				return false;
			}


			component.addMessage("#GEOMETRIA");
			plinto.dadoLx = csiPiano.Lunghezza;
			plinto.dadoLy = csiPiano.Larghezza;
			plinto.dadoH = csiPiano.Spessore;
			plinto.dadoR = csiPiano.Risega;
			plinto.pilLx = csiPiano.LungPil;
			plinto.pilLy = csiPiano.LargPil;
			plinto.pilPosX = csiPiano.DxPil;
			plinto.pilPosY = csiPiano.DyPil;
			plinto.magSporg = csiPiano.Lmagrone;
			plinto.magH = csiPiano.Hmagrone;
		

			csiStratoTerreno strtrr = null;
			csiObject[] strati = component.getObjects((int)ot_type.stratoTerreno, "Sondaggio", csiTerreno.Nome);
			if (strati == null || strati.Length == 0)
			{
				component.addError("Strati non presenti");
				return false;
			}
			// updateQuote is called on the first layer only, before the layers are copied.
			strtrr = (csiStratoTerreno)strati[0];
			strtrr.updateQuote();

			// The calculator may come from the cache, so its layer list is cleared to avoid
			// appending to layers from an earlier run. In each layer gamma is divided by 10 and c
			// is multiplied by 0.1. For example, gamma 18 becomes 1.8 and c 20 becomes 2. The last
			// two arguments are always 0.
			plinto.Strati.Clear();
			for (int i = 1; i <= strati.Length; i++)
			{
				strtrr = (csiStratoTerreno)strati[i - 1];
				plinto.Strati.Add(new Plinto.StratoTerreno(strtrr.hf, strtrr.gamma / 10, strtrr.fi, strtrr.delta, strtrr.c * 0.1, strtrr.ca, 0, 0));
			}


			component.addMessage("#COMBINAZIONI DI CARICO");
			var combs = component.getObjects((int)ot_type.combinazioniPlinto);
			if (combs != null && combs.Length != 0)
			{
				// Disabled combinations are skipped. An enabled one whose parameter set is empty
				// stops the whole run. Each enabled combination is passed along with the current
				// seismic parameters.
				foreach (csiCombinazionePlinto kk in combs)
				{
					kBase = kk;
					if (kBase.Disabilitato)
						continue;

					var parCarichi = kBase.getParameters();
					if (parCarichi.dati.Count == 0)
					{
						component.addError("Combinazione di carico non corretta: " + kBase.Nome);
						return false;
					}
					plinto.addCombinazione(kBase.Nome, kBase.Verifica, kBase.Analisi, parCarichi, opsis.getParameters());
				}
			}
			// The check uses the calculator's own count, so it also covers the case where every
			// stored combination is disabled.
			if (plinto.getCombinazioneCount() == 0)
				throw new System.ApplicationException("Tutte le combinazioni sono disabilitate");

			component.addMessage("#CARICHI UNIFORMI");
			csiObject[] carichi = component.getObjects((int)ot_type.carico, "Link", csiPiano.getLink());
			

			component.addMessage("#VERIFICA");
			// A failure inside the calculation is shown, recorded as an error and still logged.
			// The log file name is the temp path, then the active file name, then the model
			// extension, then ".log".
			try
			{
				plinto.calculate();
			}
			catch (Exception e)
			{
				csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + e.Message);
				component.addError("Errore di calcolo: " + e.Message);
				plinto.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
				return false;
			}

			// Each minimum starts at 1000, so the first real coefficient below that value replaces
			// it. A check type with no results keeps 1000.
			double kscorrimento = 1000;
			double kportanza = 1000;
			double kribaltamento = 1000;
			double kglobale = 1000; 

			// Every combination is reset, including disabled ones. If the calculator has no result
			// for a name, spar is null, so that combination keeps its reset state.
			foreach (csiObject kk in combs)
			{
				kBase = (csiCombinazionePlinto)kk;
				kBase.reset();
                spar = plinto.getParametersCombinazione(kBase.Nome);
                if (spar != null)
                {
                    // Gm through Taglio and the two portanza values QQ1 and QQ2 are multiplied by
                    // 10 before they are stored. For example, a result of 12.5 is stored as 125.
                    // AltezzaC, Rd, Ed and the coefficient k are copied without scaling.
                    double factFEm2daN = 10;
                    kBase.setVar("Gm", spar.get("Gm", 0.0) * factFEm2daN);
                    kBase.setVar("Ppt", spar.get("Ppt", 0.0) * factFEm2daN);
                    kBase.setVar("InerziaGmV", spar.get("InerziaGmV", 0.0) * factFEm2daN);
                    kBase.setVar("InerziaPptV", spar.get("InerziaPptV", 0.0) * factFEm2daN);
                    kBase.setVar("InerziaGmH", spar.get("InerziaGmH", 0.0) * factFEm2daN);
                    kBase.setVar("InerziaPptH", spar.get("InerziaPptH", 0.0) * factFEm2daN);
                    kBase.setVar("Snv", spar.get("Snv", 0.0) * factFEm2daN);
                    kBase.setVar("Taglio", spar.get("Taglio", 0.0) * factFEm2daN);
                    kBase.setVar("AltezzaC", spar.get("AltezzaC", 0.0));
                    kBase.setVar("Rd", spar.get("Rd", 0.0));
                    kBase.setVar("Ed", spar.get("Ed", 0.0));

                    // Verifica holds the check name set in generaCombinazioni. Only these four
                    // checks get a k value. The structural, cracking and stress combinations keep
                    // only the common values set above.
                    if (kBase.Verifica.Equals("scorrimento"))
                    {
                        kBase.setVar("k", spar.get("ktt", 0.0));
                        if (kBase.getVarD("k") < kscorrimento)
                            kscorrimento = kBase.getVarD("k");
                    }
                    if (kBase.Verifica.Equals("ribaltamento"))
                    {
                        kBase.setVar("k", spar.get("krr", 0.0));
                        if (kBase.getVarD("k") < kribaltamento)
                            kribaltamento = kBase.getVarD("k"); 
                    }
                    if (kBase.Verifica.Equals("portanza"))
                    {
                        kBase.setVar("k", spar.get("kqq", 0.0));
                        kBase.setVar("QQ1", spar.get("QQ1", 0.0) * factFEm2daN);
                        kBase.setVar("QQ2", spar.get("QQ2", 0.0) * factFEm2daN);
                        if (kBase.getVarD("k") < kportanza)
                            kportanza = kBase.getVarD("k");
                    }

                    if (kBase.Verifica.Equals("stabilità globale"))
                    {
                        kBase.setVar("k", spar.get("kStab", 0.0));
                        if (kBase.getVarD("k") < kglobale)
                            kglobale = kBase.getVarD("k");
                    }
                }
			}

			// The calculator is cached only after its log is written. If saving or selection
			// throws, the method returns false, IsCalc stays false, and the previous cache entry
			// stays in place.
			try
			{
				plinto.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
				plinti[csiPiano.Nome] = plinto;
				selectCombinazione(component, csiPiano.Nome, "Inviluppo");
			}
			catch
			{
				return false;
			}
			IsCalc = true;
			return true;
		}

		/// <summary>
		/// Looks up the cached calculator for the given name. If there is none, TryGetValue leaves
		/// plinto null.
		/// </summary>
		public static void selectCombinazione(csiComponent component, string NomePlinto, string NomeComb)
		{
			Plinto plinto = null;
			plinti.TryGetValue(NomePlinto, out plinto);
		}
	}
}
