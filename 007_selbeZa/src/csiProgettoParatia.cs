/*
 * Holds the settings of a paratia project and runs its verification. Settings are grid properties
 * stored through getVar/setVar, and getCommands builds the menu whose titles ExecuteAction uses to
 * route each chosen action. The Calcola command runs calculate, which collects materials, seismic
 * and limit-state options, soil, geometry and the enabled combinations from the component. It
 * feeds them to a Paratia engine cached per wall name in the static paratie dictionary and copies
 * each combination's results back onto its object. The NTC08 tables 2.5.I and 2.6.I are kept as
 * serialized strings, defaulted in init and edited through a data sheet.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Drawing.Design;
using HC=selbeZa.csiHtmlTags;

using selbeZa;
using selbeZa.dlgBox;
 
namespace selbeZa
{
    public class csiProgettoParatia : csiObject
    {
		/// <summary>
		/// Category labels for the property grid; the letter and number prefixes order the groups
		/// alphabetically.
		/// </summary>
		private const string catArmature = "B) Armature";
		private const string catArmatureCalcolo = "B.1) Armature di calcolo";
		private const string catArmatureFuoriCalcolo = "B.2) Armature fuori calcolo";
		private const string catInviluppo = "I) Inviluppo";
		private const string catCombinazioni = "C) Combinazioni";
        
        /// <summary>
        /// Uses index 0 and does not call init, so the combination list and the NTC08 table
        /// defaults are left as they are.
        /// </summary>
        public csiProgettoParatia(csiComponent component): base(component, 0)
        {
        }

        public csiProgettoParatia(csiComponent component, int index): base(component, index)
        {
            init();
        }

        /// <summary>
        /// bInit lets a caller build the object without running init, for example when the tables
        /// and lists will be filled later.
        /// </summary>
        public csiProgettoParatia(csiComponent component, int index, bool bInit): base(component, index)
        {
            if (bInit)
                init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        /// <summary>
        /// The base init runs first, so the stored variables can be read before the empty or "0"
        /// tables are replaced.
        /// </summary>
        public override void init() 
        {
            base.init();

            // Refreshes the static list behind objStringConverter with the "Nome" values of type
            // 501 objects. The list is shared by every instance.
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 501, "Nome", false);

            // A stored value of "0" or "" counts as missing. getTableTab2_5_I("") builds the
            // default table, and getDataTab2_5_I turns it back into the string form that is
            // stored.
            if (tab2_5_I.Equals("0") || tab2_5_I.Equals(""))
                tab2_5_I = NTC08.getDataTab2_5_I(NTC08.getTableTab2_5_I(""));

            if (tab2_6_I.Equals("0") || tab2_6_I.Equals(""))
                tab2_6_I = NTC08.getDataTab2_6_I(NTC08.getTableTab2_6_I(""));
        }        

        public override string objectName() { return "ProgettoParatia"; }
        public override int csiType() { return 3323; }
        public override bool isSingle() { return true; }

        /// <summary>
        /// For Committente and Progettista, opens a list selector and returns the chosen entry's
        /// Nominativo, or "" when nothing is picked. Every other variable gets its incoming value
        /// back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
			if (varname.Equals("Committente") || varname.Equals("Progettista"))  
			{
				csiAnagrafica res = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 100, "", true);
				if (!object.Equals(res, null)) return res.Nominativo; 
				return "";
			}    
            return value;
        }

        /// <summary>
        /// Titles are the dictionary keys, and ExecuteAction resolves an action number back to a
        /// title through getCommandKey. Titles must therefore stay unique, because Add throws on a
        /// duplicate key, and must match the strings tested in ExecuteAction.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> res = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd;

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 140;
            cmd.icon = 361;
            cmd.title = "Combinazioni GEO";
            cmd.bDataEditView = true;
            res.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3152;
            cmd.icon = 1037;
            cmd.title = "Stati limite";
            cmd.bDataEditView = true;
            res.Add(cmd.title, cmd);
                        
            cmd = new csiActionCommand(component, this);
            // res already holds two entries here, so this command gets number 3.
            cmd.cmd = res.Count+1;
            // bSend2obj routes the command back to this object's ExecuteAction. Its title contains
            // "combinazioni", which opens the tab 2.5.I editor.
            cmd.bSend2obj = true;
            cmd.bDataTreeView = false;
            cmd.bDataEditView = true;
            cmd.icon = 1037;
            cmd.title = "Coefficienti di sicurezza combinazioni";
            res.Add(cmd.title, cmd);
                        
            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3114;
            cmd.objID = 1;
            cmd.icon = 1146;
            cmd.title = "Sisma";
            cmd.bDataEditView = true;
            res.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3147;
            cmd.objID = 1;
            cmd.icon = 390;
            cmd.title = "Materiali";
            cmd.bDataEditView = true;
            res.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 503;
            cmd.icon = 361;
            cmd.title = "Combinazioni";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bDisabledMode = true;
            cmd.columns = "Nome;Disabilitato;Analisi;Verifica;Combinazione";
            res.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // Six entries exist at this point, so Calcola gets number 7. Adding a command above
            // this one shifts the number.
            cmd.cmd = res.Count+1;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = 1055;
            cmd.title = "Calcola";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            res.Add(cmd.title, cmd);
           
            return res;
        } 

        /// <summary>
        /// The title is resolved before any test, but action 99 is checked first and handled by
        /// number alone, passing param3 as the changed variable name to recalc.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdName = component.getCommandKey(getCommands(), action);

			if (action == 99)
			{
				recalc(param3);
				return true;
			}
			if (cmdName.Equals("Carichi"))
			{
				VisualizzaCarichi();
				return true;
			}
			if (cmdName.Equals("Armature"))
			{
				VisualizzaArmature();
				return true;
			}
			// Messages are cleared, calculate runs through ExecuteProcess, and checkMessages then
			// reports what calculate logged. The ApplicationExceptions that calculate throws for
			// missing input end up in this catch and are shown as a message.
			if (cmdName.Equals("Calcola"))
			{
				component.clearMessages();
				try
				{
		            csiActionCommand.ExecuteProcess(component, this, "Verifica", calculate);
				}
				catch (Exception ex) { csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + ex.Message); }
				component.checkMessages("Calcolo Muro");
				return true;
			}
			if (cmdName.Equals("Genera armature"))
			{ 
				generaArmature();
				updateArmature();
				return true;
			}
			if (cmdName.Equals("Genera combinazioni risultanti"))
			{ 
				this.generaCombinazioni();
				return true;
			}
            // The test is case-sensitive. It has to stay after the "Genera combinazioni
            // risultanti" test, which also contains "combinazioni", and before the "azioni" test,
            // which every "combinazioni" title would also match.
            if (cmdName.Contains("combinazioni"))
            {
                // The stored string is turned into an editable table. It is written back only when
                // ShowDataSheet returns true, so a cancelled edit keeps the old value.
                DataTable data = NTC08.getTableTab2_5_I(tab2_5_I);
				if (data != null)
				if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", data, null))
					tab2_5_I = NTC08.getDataTab2_5_I(data);
				return true;
            }
            if (cmdName.Contains("azioni"))
            {
                DataTable data = NTC08.getTableTab2_6_I(tab2_6_I);
				if (data != null)
				if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", data, null))
					tab2_6_I = NTC08.getDataTab2_6_I(data);
				return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        
        /// <summary>
        /// Reads the first object of type 651 and casts it to csiParatia. The load, rebar and
        /// calculation code all go through this call.
        /// </summary>
        public csiParatia getParatia()
        {
            return (csiParatia)component.getObject(651, 1);
        }

        /// <summary>
        /// Prepares a default type 136 object linked to the paratia, so new rows created in the
        /// view inherit that link. It then opens a read-only load view in both the data and CAD
        /// panes.
        /// </summary>
        public void VisualizzaCarichi() 
        {
            csiParatia Paratia = getParatia();
            
            csiCarico obj = (csiCarico)component.getObject(136);
            if (obj != null)
            {
                obj.createDataRow(false);
                obj.init();
                obj.setDefault();
                obj.Link = Paratia.getLink();
                component.setDefaultObject(obj);
            }

			// setPosizioni is static, so the allowed positions change for every csiCarico until
			// they are set again.
			csiCarico.setPosizioni(new string[] { "SommitàParatia" });

            csiActionCommand cmd = new csiActionCommand(component, this);
			cmd.cmd = 1;
			cmd.ot_type = 136;
			cmd.title = "Carichi";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.icon = 147;
            cmd.bRO = true;
            component.switchCommand(cmd);
        }
        
        /// <summary>
        /// Works like VisualizzaCarichi for type 119 rebar objects. Here the command belongs to the
        /// paratia and carries its link, so the view lists only the rebar tied to it.
        /// </summary>
        public void VisualizzaArmature()
        {
            csiParatia Paratia = getParatia();

            csiFerroCA Obj = (csiFerroCA)component.getObject(119);
            if (Obj != null)
            {
                Obj.createDataRow(false);
                Obj.init();
                Obj.setDefault();
                Obj.Link=Paratia.getLink();
                component.setDefaultObject(Obj);
            }
            // Both lists are static and restrict the bar types and positions offered for every
            // csiFerroCA.
            csiFerroCA.setTipoFerri(new string[] { "diritto verticale", "diritto orizzontale" });
			csiFerroCA.setPosizioni(new string[] { "ParamentoMonte", "ParamentoValle", "FondazioneSuperiore", "FondazioneInferiore" });

            csiActionCommand cmd = new csiActionCommand(component, Paratia);
            cmd.cmd = 54;
            cmd.ot_type = 119;
            cmd.bRO = true;
            cmd.link = Paratia.getLink();
            cmd.title = "Armature";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.icon = 1077;
            component.switchCommand(cmd);
        }

		/// <summary>
		/// calculate sets this false at its start and true only after every step succeeds, so it
		/// marks a complete, current result.
		/// </summary>
		[Browsable(false)] 
		public bool IsCalc
		{
			get { return getVarB("IsCalc"); }
			set { setVar("IsCalc", value); }
		}

		[Category("A) Generale"), Description("Percentuale di spinta passiva da considerare nel calcolo[%]"), DisplayName("% Spinta passiva")]
		public double SpintaPassiva
		{
			get { return getVarD("SpintaPassiva"); }
			set { setVar("SpintaPassiva", value); }
		}
		
		/// <summary>
		/// The integer getter truncates any fractional value. SdMAttribute pairs cm with inch for
		/// display.
		/// </summary>
		[Category("B) Armature"), Description("Copriferro"), DisplayName("Copriferro"), SdMAttribute(uSdM.cm, uSdM.inch)]
		public int Copr
		{
			get { return getVarI("Copr"); }
			set { setVar("Copr", value); }
		}

		[Category("B) Armature"), Description("Lunghezza di ancoraggio [num.diametri]"), DisplayName("Lunghezza di ancoraggio")]
		public int Lancor
		{
			get { return getVarI("Lancor"); }
			set { setVar("Lancor", value); }
		}

		[Category(catArmatureCalcolo), Description("Diametro staffe del paramento"), DisplayName("Diametro staffe paramento"), SdMAttribute(uSdM.mm, uSdM.inch)]
		public int DstaffeParam
		{
			get { return getVarI("DstaffeParam"); }
			set { setVar("DstaffeParam", value); }
		}

		[Category(catArmatureCalcolo), Description("Passo staffe del paramento"), DisplayName("Passo staffe paramento"), SdMAttribute(uSdM.cm, uSdM.inch)]
		public int PassoStaffeParam
		{
			get { return getVarI("PassoStaffeParam"); }
			set { setVar("PassoStaffeParam", value); }
		}

		[Category(catArmatureCalcolo), Description("Diametro staffe della fondazione"), DisplayName("Diametro staffe fondazione"), SdMAttribute(uSdM.mm, uSdM.inch)]
		public int DstaffeFondaz
		{
			get { return getVarI("DstaffeFondaz"); }
			set { setVar("DstaffeFondaz", value); }
		}

		[Category(catArmatureCalcolo), Description("Passo staffe della fondazione"), DisplayName("Passo staffe fondazione"), SdMAttribute(uSdM.cm, uSdM.inch)]
		public int PassoStaffeFondaz
		{
			get { return getVarI("PassoStaffeFondaz"); }
			set { setVar("PassoStaffeFondaz", value); }
		}

		[Category(catArmatureFuoriCalcolo), Description("Diametro ferri ripartitori"), DisplayName("Diametro ripartitori"), SdMAttribute(uSdM.mm, uSdM.inch)]
		public int Drip
		{
			get { return getVarI("Drip"); }
			set { setVar("Drip", value); }
		}

		[Category(catArmatureFuoriCalcolo), Description("Passo ferri ripartitori"), DisplayName("Passo ripartitori"), SdMAttribute(uSdM.cm, uSdM.inch)]
		public int PassoRip
		{
			get { return getVarI("PassoRip"); }
			set { setVar("PassoRip", value); }
		}

		[Category(catArmatureFuoriCalcolo), Description("Diametro legature"), DisplayName("Diametro legature"), SdMAttribute(uSdM.mm, uSdM.inch)]
		public int Dleg
		{
			get { return getVarI("Dleg"); }
			set { setVar("Dleg", value); }
		}

		[Category(catArmatureFuoriCalcolo), Description("Numero di legature a metro lineare"), DisplayName("Numero legature")]
		public int Nleg
		{
			get { return getVarI("Nleg"); }
			set { setVar("Nleg", value); }
		}

		/// <summary>
		/// ktt, krr, kqq and kStab have no setter here, so the grid shows them read-only. They read
		/// the stored variables of the same name.
		/// </summary>
		[Category(catInviluppo), Description("Coefficiente di sicurezza a scorrimento"), DisplayName("Sicurezza a scorrimento"), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double ktt
		{
			get { return getVarD("ktt"); }
		}

		[Category(catInviluppo), Description("Coefficiente di sicurezza a ribaltamento Mstab/Mrib"), DisplayName("Sicurezza a ribaltamento"), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double krr
		{
			get { return getVarD("krr"); }
		}

		[Category(catInviluppo), Description("Coefficiente di portanza qlim/N"), DisplayName("Sicurezza portanza"), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double kqq
		{
			get { return getVarD("kqq"); }
		}

		[Category(catInviluppo), Description("Coefficiente di stabilità globale"), DisplayName("Sicurezza globale"), TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double kStab
		{
			get { return getVarD("kStab"); }
		}

        /// <summary>
        /// Hidden from the grid. Holds the serialized tab 2.5.I that init defaults and
        /// ExecuteAction edits through a data sheet.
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
        /// Only a change to Lancor or Copr triggers updateArmature. It returns false in every case.
        /// </summary>
        public override bool recalc(string name)
        {
			if (name.Equals("Lancor") || name.Equals("Copr")) 
			{
				updateArmature();
			}
            return false;
        }

		/// <summary>
		/// The existing type 501 data is cleared first, so repeated calls replace the set instead
		/// of adding to it. Nine checks are added for each of three analyses (statica, sismica+,
		/// sismica-), 27 in all. Each call gives a name, the check, the analysis and a limit-state
		/// label.
		/// </summary>
		public void generaCombinazioni()
		{
			component.clearData(501);
			csiCombinazioneMuroSostegno.add(component, "Statica1", "ribaltamento", "statica", "SLU_A1_M1_R3");
			csiCombinazioneMuroSostegno.add(component, "Statica2", "scorrimento", "statica", "SLU_A1_M1_R3");
			csiCombinazioneMuroSostegno.add(component, "Statica3", "portanza", "statica", "SLU_A1_M1_R3");
			csiCombinazioneMuroSostegno.add(component, "Statica4", "SLU strutturale", "statica", "SLU_strutturale");
			csiCombinazioneMuroSostegno.add(component, "Statica5", "stabilità globale", "statica", "SLU_A2_M2_R2");
			csiCombinazioneMuroSostegno.add(component, "Statica6", "fessurazione QPERM", "statica", "Base");
			csiCombinazioneMuroSostegno.add(component, "Statica7", "fessurazione FREQ", "statica", "Base");
			csiCombinazioneMuroSostegno.add(component, "Statica8", "tensioni QPERM", "statica", "Base");
			csiCombinazioneMuroSostegno.add(component, "Statica9", "tensioni RARA", "statica", "Base");
			csiCombinazioneMuroSostegno.add(component, "Sismica1+", "ribaltamento", "sismica+", "SLV_R3");
			csiCombinazioneMuroSostegno.add(component, "Sismica2+", "scorrimento", "sismica+", "SLV_R3");
			csiCombinazioneMuroSostegno.add(component, "Sismica3+", "portanza", "sismica+", "SLV_R3");
			csiCombinazioneMuroSostegno.add(component, "Sismica4+", "SLU strutturale", "sismica+", "Base");
			csiCombinazioneMuroSostegno.add(component, "Sismica5+", "stabilità globale", "sismica+", "SLV_R2");
			csiCombinazioneMuroSostegno.add(component, "Sismica6+", "fessurazione QPERM", "sismica+", "Base");
			csiCombinazioneMuroSostegno.add(component, "Sismica7+", "fessurazione FREQ", "sismica+", "Base");
			csiCombinazioneMuroSostegno.add(component, "Sismica8+", "tensioni QPERM", "sismica+", "Base");
			csiCombinazioneMuroSostegno.add(component, "Sismica9+", "tensioni RARA", "sismica+", "Base");
			csiCombinazioneMuroSostegno.add(component, "Sismica1-", "ribaltamento", "sismica-", "SLV_R3");
			csiCombinazioneMuroSostegno.add(component, "Sismica2-", "scorrimento", "sismica-", "SLV_R3");
			csiCombinazioneMuroSostegno.add(component, "Sismica3-", "portanza", "sismica-", "SLV_R3");
			csiCombinazioneMuroSostegno.add(component, "Sismica4-", "SLU strutturale", "sismica-", "Base");
			csiCombinazioneMuroSostegno.add(component, "Sismica5-", "stabilità globale", "sismica-", "SLV_R2");
			csiCombinazioneMuroSostegno.add(component, "Sismica6-", "fessurazione QPERM", "sismica-", "Base");
			csiCombinazioneMuroSostegno.add(component, "Sismica7-", "fessurazione FREQ", "sismica-", "Base");
			csiCombinazioneMuroSostegno.add(component, "Sismica8-", "tensioni QPERM", "sismica-", "Base");
			csiCombinazioneMuroSostegno.add(component, "Sismica9-", "tensioni RARA", "sismica-", "Base"); 
		}

		public void generaArmature()
		{
			csiParatia Paratia = getParatia();

			// Clears all type 119 data, which removes every existing rebar entry in the component.
			component.clearData(119);

		}
        public void updateArmature()
        {
			csiParatia Paratia = getParatia();

        }

		/// <summary>
		/// Offers a closed drop-down for a property named Combinazione, with values taken from the
		/// static _ListofCombinazioni. Any other property gets null.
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
		    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		    {
				if (context.PropertyDescriptor.Name.Equals("Combinazione"))
			        return new StandardValuesCollection(_ListofCombinazioni);
				return null;
		    }
		}
		
		public static string[] _ListofCombinazioni = null;

		#region Calcolo

		/// <summary>
		/// Static cache of calculation engines keyed by paratia name. An entry is reused and
		/// reinitialized on each run, and a new engine is stored only once a run reaches the final
		/// step.
		/// </summary>
		public static Dictionary<string, Paratia> paratie = new Dictionary<string, Paratia>();

		/// <summary>
		/// Returns true only when every step succeeds. Missing inputs are signalled in two ways:
		/// absent materials, rebar, combinations, seismic or limit-state options and upstream soil
		/// throw ApplicationException, while unassigned material types, absent layers or an empty
		/// combination add an error and return false.
		/// </summary>
		public bool calculate()
		{
			component.clearMessages();
			component.addMessage("******** VERIFICA PARATIA ********");

			IsCalc = false;

			csiParameter.ParametersList par = null;
			csiCombinazioneParatia Combinazione = null;

			// OPZIONI MATERIALI

			component.addMessage("#MATERIALI");
			csiOpzioniMateriali mats = (csiOpzioniMateriali)component.getObject(3147, 1);
			if (object.Equals(mats, null)) throw new ApplicationException("Materiali non disponibili");
			if (mats.Calcestruzzo == null) throw new ApplicationException("Calcestruzzo non assegnato");
			if (mats.Acciaio == null) throw new ApplicationException("Acciaio non assegnato");
			component.addMessage("Calcestruzzo: " + mats.Calcestruzzo);
			component.addMessage("Acciaio: " + mats.Acciaio);

			csiParatia paratia = getParatia();
			// Checks only that rebar (119) and combination (503) data exist at all; it does not
			// look at their content.
			if (component.getDataCount(119) == 0) throw new ApplicationException("Armature non presenti");
			if (component.getDataCount(503) == 0) throw new ApplicationException("Combinazioni non presenti");
			csiNTC18Sisma sisma = (csiNTC18Sisma)component.getObject(3114, 1);
			if (sisma == null) throw new ApplicationException("Opzioni sismiche non presenti");
			csiNTC18StatiLimite slu = (csiNTC18StatiLimite)component.getObject(3152, 1);
			if (slu == null) throw new ApplicationException("Opzioni stati limite non presenti");

			// TERRENO E GEOMETRIA

			component.addMessage("#TERRENO");
			// The upstream soil is found among type 175 objects by matching the paratia's
			// TerrenoMonte against "Nome".
			csiSondaggio sondaggio = (csiSondaggio)component.getObject(175, "Nome", paratia.TerrenoMonte);
			if (object.Equals(sondaggio, null)) throw new ApplicationException("Terreno di monte non presente");

			Paratia res = null;
			// An engine already cached under this name is reused. init(true) reinitializes it
			// before the new inputs are added.
			if (!paratie.TryGetValue(paratia.Nome, out res)) 
				res = new Paratia(csiTaskManager.test);
			res.init(true);

			res.StratiMonte.Add(new Paratia.StratoTerreno(50, 2, 0, (double)30, (double)20));
			// The downstream layer uses the same arguments as the upstream one except the last,
			// which is 0. Its y is then shifted by the wall's Dislivello.
			Paratia.StratoTerreno str = new Paratia.StratoTerreno(50, 2, 0, (double)30, (double)0);
			str.y = str.y + paratia.Dislivello;
			res.StratiValle.Add(str);

			// Material parameters come from the named types in the "Calcestruzzi" and "Acciai"
			// catalogues. An unknown name stops the run with an error rather than an exception.
			csiTipo tMatCls = component.getTipo("Calcestruzzi", mats.Calcestruzzo);
			if (tMatCls != null) res.matCls = tMatCls.getParameters();
			else 
			{
				component.addError("Materiale calcestruzzo non assegnato");
				return false;
			}
			csiTipo tMatFeb = component.getTipo("Acciai", mats.Acciaio);
			if (tMatFeb != null) res.matFeB = tMatFeb.getParameters();
			else 
			{
				component.addError("Materiale acciaio non assegnato");
				return false;
			}

			component.addMessage("#GEOMETRIA");
			// Tipo "Rettangolare" gives FTipo 0; any other text, including a different spelling,
			// gives 1.
			res.FTipo = !paratia.Tipo.Equals("Rettangolare") ? 1 : 0;
			// FH starts at 0. After res.calculate it is read back as the total height.
			res.FH = 0;
			res.Ft = 20;
			res.FDH = paratia.Dislivello;
			res.FPeso = 1;
			res.FCs = 1;
			res.Fa = 1;
			res.Fs = 0;
			res.FSezione = 0;
			res.FLunghezza = paratia.Lunghezza;
			res.Fspessore = paratia.Spessore;
			res.FDiaPali = paratia.DiamPali;
			res.FIntPali = paratia.IntPali;
			res.FCordoloB = paratia.BCordolo;
			res.FCordoloH = paratia.HCordolo;
			component.addMessage("Dislivello: " + paratia.Dislivello + " m");
			component.addMessage("Tipo: " + paratia.Tipo);

			// Layers are type 134 objects whose "Sondaggio" field matches the upstream soil's
			// name. updateQuote is called only on the first layer returned.
			csiObject[] strati = component.getObjects(134, "Sondaggio", sondaggio.Nome);
			if (strati == null || strati.Length == 0)
			{
				component.addError("Strati non presenti");
				return false;
			}
			((csiStratoTerreno)strati[0]).updateQuote();

			// COMBINAZIONI

			component.addMessage("#COMBINAZIONI DI CARICO");
			csiObject[] combs = component.getObjects(503);
			if (combs != null && combs.Length > 0)
			foreach (csiObject o in combs)
			{
				Combinazione = (csiCombinazioneParatia)o;
				if (!Combinazione.Disabilitato)
				{
					par = Combinazione.getParameters();
					if (par.dati.Count == 0)
					{
						component.addError("Combinazione di carico non corretta: " + Combinazione.Nome);
						return false;
					}
					res.addCombinazione(Combinazione.Nome, Combinazione.Verifica, Combinazione.Analisi, par, sisma.getParameters());
				}
			}
			// Reached when no enabled combination was passed, for example when every one is
			// flagged Disabilitato.
			if (res.getCombinazioneCount() == 0) throw new ApplicationException("Tutte le combinazioni sono disabilitate");
			component.addMessage("Numero di combinazioni: " + res.getCombinazioneCount());

			// CARICHI UNIFORMI

			component.addMessage("#CARICHI UNIFORMI");
			// Only loads linked to this paratia are counted. The reported number includes disabled
			// ones.
			csiObject[] carichi = component.getObjects(136, "Link", paratia.getLink());
			if (carichi != null && carichi.Length > 0)
			foreach (csiCarico o in carichi)
				if (!o.Disabilitato)
				{
					var tld = o.Valore;
				}
			if (carichi != null && carichi.Length > 0)
				component.addMessage("Numero di carichi applicati: " + carichi.Length);
			else 
				component.addMessage("Nessun carico applicato");

			// VERIFICA PARATIA

			component.addMessage("#VERIFICA");
			// On an engine failure the log is still saved to the temp path, under the active file
			// name plus the model extension plus ".log", before returning false, so it can be
			// inspected.
			try
			{
				res.calculate();
			}
			catch (Exception e) 
			{
				csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + e.Message);
				component.addError("Errore di calcolo: " + e.Message);
				res.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
				return false;
			}
			res.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");

			// Running minimums per check type start at 1e3, so the first real factor below that
			// replaces each one.
			double minScorrimento = 1e3;
			double minPortanza = 1e3;
			double minRibaltamento = 1e3;
			double minStabilitaGlobale = 1e3;

			foreach (csiObject o in combs)
			{
				Combinazione = (csiCombinazioneParatia)o;
				// reset runs on every combination, so those the engine did not process, such as
				// disabled ones whose parameters come back null, keep no stale results.
				Combinazione.reset();
				par = res.getParametersCombinazione(Combinazione.Nome);
				if (par != null)
				{

					// Most results are multiplied by 10 before they are stored; for example a Gm
					// of 1.5 is stored as 15. ka, ksisma, AltezzaC, Rd and Ed are copied unscaled.
					double sc = 10;

					Combinazione.setVar("ka", par.get("ka",0));
					Combinazione.setVar("ksisma", par.get("ksisma",0));
					Combinazione.setVar("Gm", par.get("Gm",0) * sc);
					Combinazione.setVar("Ppt", par.get("Ppt",0) *  sc );
					Combinazione.setVar("Ppq", par.get("Ppq",0) * sc );
					Combinazione.setVar("InerziaGmV", par.get("InerziaGmV",0)  * sc);
					Combinazione.setVar("InerziaPptV", par.get("InerziaPptV",0) *  sc);
					Combinazione.setVar("InerziaGmH", par.get("InerziaGmH",0) * sc );
					Combinazione.setVar("InerziaPptH", par.get("InerziaPptH",0) * sc );
					Combinazione.setVar("SpintaTm_H", par.get("SpintaTm_H",0) * sc );
					Combinazione.setVar("SpintaTv_H", par.get("SpintaTv_H",0) * sc );
					Combinazione.setVar("SpintaQm_H", par.get("SpintaQm_H",0) * sc );
					Combinazione.setVar("SpintaQv_H", par.get("SpintaQv_H",0) * sc );
					Combinazione.setVar("SpintaC_H", par.get("SpintaC_H",0) * sc);
					Combinazione.setVar("SpintaN_H", par.get("SpintaN_H",0) * sc);
					Combinazione.setVar("SpintaA_H", par.get("SpintaA_H",0) * sc);
					Combinazione.setVar("SpintaP_H", par.get("SpintaP_H",0) * sc);
					Combinazione.setVar("SpintaW_H", par.get("SpintaW_H",0) * sc);
					Combinazione.setVar("SpintaS_H", par.get("SpintaS_H",0) *  sc);
					Combinazione.setVar("SpintaG_H", par.get("SpintaG_H",0) *  sc);
					Combinazione.setVar("SpintaTm_V", par.get("SpintaTm_V",0) *  sc);
					Combinazione.setVar("SpintaTv_V", par.get("SpintaTv_V",0) * sc );
					Combinazione.setVar("SpintaQm_V", par.get("SpintaQm_V",0) *  sc);
					Combinazione.setVar("SpintaQv_V", par.get("SpintaQv_V",0) * sc);
					Combinazione.setVar("SpintaC_V", par.get("SpintaC_V",0) * sc);
					Combinazione.setVar("SpintaN_V", par.get("SpintaN_V",0) *  sc);
					Combinazione.setVar("SpintaA_V", par.get("SpintaA_V",0) * sc);
					Combinazione.setVar("SpintaP_V", par.get("SpintaP_V",0)*  sc);
					Combinazione.setVar("SpintaS_V", par.get("SpintaS_V",0) * sc);
					Combinazione.setVar("SpintaG_V", par.get("SpintaG_V",0) *  sc);
					Combinazione.setVar("Snv", par.get("Snv",0) *  sc);
					Combinazione.setVar("Taglio", par.get("Taglio",0) *  sc);
					Combinazione.setVar("AltezzaC", par.get("AltezzaC",0));
					Combinazione.setVar("Rd", par.get("Rd",0));
					Combinazione.setVar("Ed", par.get("Ed",0));

					// Verifica decides which engine factor becomes "k": scorrimento takes ktt,
					// ribaltamento krr, portanza kqq and stabilità globale kStab. Any other check,
					// such as "SLU strutturale", gets no k.
					if (Combinazione.Verifica.Equals("scorrimento"))
					{
						Combinazione.setVar("k", par.get("ktt",0));
						if (Combinazione.getVarD("k") < minScorrimento) minScorrimento = Combinazione.getVarD("k"); 
					}
					else if (Combinazione.Verifica.Equals("ribaltamento"))
					{
						Combinazione.setVar("k", par.get("krr",0));
						if (Combinazione.getVarD("k") < minRibaltamento) minRibaltamento = Combinazione.getVarD("k"); 
					}
					else if (Combinazione.Verifica.Equals("portanza"))
					{
						Combinazione.setVar("k", par.get("kqq",0));
						// Only portanza combinations also store QQ1 and QQ2, scaled by 10 like the
						// forces.
						Combinazione.setVar("QQ1", par.get("QQ1",0) * sc);
						Combinazione.setVar("QQ2", par.get("QQ2",0) * sc);
						if (Combinazione.getVarD("k") < minPortanza) minPortanza = Combinazione.getVarD("k"); 
					}
					else if (Combinazione.Verifica.Equals("stabilità globale"))
					{
						Combinazione.setVar("k", par.get("kStab",0));
						if (Combinazione.getVarD("k") < minStabilitaGlobale) minStabilitaGlobale = Combinazione.getVarD("k"); 
					}
				}
			}

			// Rounded to two decimals, so an FH of 7.456 is stored as 7.46.
			paratia.HParatia = System.Math.Round(res.FH,2);

			try
			{
				res.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
				// The engine is cached before selectCombinazione runs. An exception after this
				// line still returns false, but the cache already holds the new result.
				paratie[paratia.Nome] = res;

				selectCombinazione(component, paratia.Nome, "Inviluppo");

				// The "0.##" format drops trailing zeros, so 7.50 is printed as "7.5".
				component.addMessage("Altezza totale paratia: " + res.FH.ToString("0.##"));
			}
			catch
			{
				return false;
			}

			IsCalc = true;

			return true;
		}

		/// <summary>
		/// Looks up the cached engine for the named paratia. p stays null when no run for that name
		/// has been cached.
		/// </summary>
		public static void selectCombinazione(csiComponent component, string NomeParatia, string NomeComb)
		{
			Paratia p = null;
			paratie.TryGetValue(NomeParatia, out p);
		}
		#endregion
    }
}
