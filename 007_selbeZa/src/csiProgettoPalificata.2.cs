/*
 * Holds the pile cap design settings and runs the pile cap check. ExecuteAction rebuilds the
 * command list to turn an action number into a title key, then sends it to a handler. "Calcola"
 * runs calculate, which gathers materials, soil layers, enabled load combinations, piles and loads
 * from the component into a Palificata calculation object. It then runs that object, writes forces
 * back to each pile and results to each combination, and caches the object in the static
 * palificate dictionary under the pile cap name. Property values live in the base object's named
 * variables, read and written through getVar/setVar.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace selbeZa
{
    /// <summary>
    /// Singleton object: isSingle returns true, and its ID is used as the target of the "Calcola"
    /// command.
    /// </summary>
    public class csiProgettoPalificata : csiObject

    {
        const string catArmature = "B) Armature";
        const string catArmatureCalcolo = "B.1) Armature di calcolo";
        const string catArmatureFuoriCalcolo = "B.2) Armature fuori calcolo";
        const string catCombinazioni = "C) Combinazioni";
        const string catInviluppo = "I) Inviluppo";

        /// <summary>
        /// Unlike the other two constructors, this one uses index 0 and never calls init, so the
        /// combination list and the default tables stay unset.
        /// </summary>
        public csiProgettoPalificata(csiComponent component) : base(component, 0) { }
        public csiProgettoPalificata(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets a caller build the object without running init, skipping the list and table
        /// setup.
        /// </summary>
        public csiProgettoPalificata(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        #region override


        public override void setDefault()
        {
            base.setDefault();

        }

        /// <summary>
        /// Static, so every instance shares the one list, and each init call refills it.
        /// objStringConverter reads it to offer the "Combinazione" choices.
        /// </summary>
        public static string[] _ListofCombinazioni = null;
        /// <summary>
        /// The current array is passed back into fillStringList. The two tables are rebuilt only
        /// when their stored text is "0" or empty, so values the user edited survive later init
        /// calls.
        /// </summary>
        public override void init()
        {
            base.init();

            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, (int)csiTypes.CombinazioneVerificaPoloni, "Nome", false);


            if (tab2_5_I.Equals("0") || tab2_5_I.Equals("")) tab2_5_I = NTC08.getDataTab2_5_I(NTC08.getTableTab2_5_I(""));
            if (tab2_6_I.Equals("0") || tab2_6_I.Equals("")) tab2_6_I = NTC08.getDataTab2_6_I(NTC08.getTableTab2_6_I(""));
        }



        public override string objectName() { return "ProgettoPalificata"; }
        public override int csiType() { return 655; }
        public override bool isSingle() { return true; }




        /// <summary>
        /// For "Committente" and "Progettista" it opens a list editor and returns the chosen
        /// record's Nominativo, or "" when nothing is picked. Any other variable returns value
        /// unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Progettista"))
            {
                csiAnagrafica anag = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 100, "", true);
                if (!object.Equals(anag, null)) return anag.Nominativo;
                return "";
            }

            return value;
        }

        /// <summary>
        /// Rebuilt on every call. ExecuteAction relies on this to map an action number back to a
        /// title. The dictionary is keyed by title, so two commands with the same title would make
        /// Add throw.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> actions = new Dictionary<string, csiActionCommand>();

            csiActionCommand a = new csiActionCommand(component, this);
            a.cmd = (int)csiActions.LOAD_INDEX;
            a.ot_type = (int)csiTypes.Combinazioni;
            a.icon = imgIndices.st_combinazioni;
            a.title = "Combinazioni GEO";
            a.bDataEditView = true;
            actions.Add(a.title, a);

            a = new csiActionCommand(component, this);
            a.cmd = (int)csiActions.OPEN;
            a.ot_type = (int)csiTypes.StatiLimiteNTC18;
            a.icon = imgIndices.STLimiteNTC18;
            a.title = "Stati limite";
            a.bDataEditView = true;
            actions.Add(a.title, a);

            a = new csiActionCommand(component, this);
            // actions.Count is 2 at this point, so this command gets cmd 3. bSend2obj makes it
            // come back to this object's ExecuteAction.
            a.cmd = actions.Count + 1;
            a.bSend2obj = true;
            a.bDataTreeView = false;
            a.bDataEditView = true;
            a.icon = imgIndices.STLimiteNTC18;
            a.title = "Coefficienti di sicurezza combinazioni";
            actions.Add(a.title, a);

            a = new csiActionCommand(component, this);
            a.cmd = (int)csiActions.OPEN;
            a.ot_type = (int)csiTypes.SismaNTC18;
            // objID 1 selects the single seismic options object, matching the getObject(..., 1)
            // lookup in calculate.
            a.objID = 1;
            a.icon = imgIndices.book_next;
            a.title = "Sisma";
            a.bDataEditView = true;
            actions.Add(a.title, a);

            a = new csiActionCommand(component, this);
            a.cmd = (int)csiActions.OPEN;
            a.ot_type = (int)csiTypes.OpzioniMateriali;
            a.objID = 1;
            a.icon = imgIndices.classic_Mat;
            a.title = "Materiali";
            a.bDataEditView = true;
            actions.Add(a.title, a);

            a = new csiActionCommand(component, this);
            a.cmd = (int)csiActions.LOAD_INDEX;
            a.ot_type = (int)csiTypes.CombinazioneVerificaPosaPoloni;
            a.icon = imgIndices.st_combinazioni;
            a.title = "Combinazioni";
            a.bDataEditView = true;
            a.bCADView = true;
            a.bDisabledMode = true;
            // Semicolon-separated list of the combination fields shown in the list view.
            a.columns = "Nome;Disabilitato;Analisi;Verifica;Combinazione";
            actions.Add(a.title, a);

            a = new csiActionCommand(component, this);
            a.bSend2obj = true;
            // Six commands are already in the dictionary here, so "Calcola" gets cmd 7.
            a.cmd = actions.Count + 1;
            a.ot_type = this.csiType();
            a.objID = this.ID;
            a.icon = imgIndices.check_green;
            a.title = "Calcola";
            a.bDataEditView = true;
            a.bCADView = true;
            actions.Add(a.title, a);
            return actions;
        }

        /// <summary>
        /// Turns the action number into a command title with getCommandKey over a fresh getCommands
        /// result, then tests the title in a fixed order. Anything not handled here falls through
        /// to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            // MODIFIED is tested before any key, so a property change is always routed to recalc,
            // with param3 as the property name.
            if (action == (int)csiActions.MODIFIED)
            {
                recalc(param3);
                return true;
            }
            else if (key.Equals("Carichi"))
            {
                VisualizzaCarichi();
                return true;
            }
            else if (key.Equals("Armature"))
            {
                VisualizzaArmature();
                return true;
            }

            else if (key.Equals("Calcola"))
            {
                component.clearMessages();
                // calculate throws ApplicationException when input is missing. The catch turns
                // that into a message box, and checkMessages still runs afterwards.
                try
                {
                    csiActionCommand.ExecuteProcess(component, this, "Verifica", new executeProcessDelegate(calculate));
                }
                catch (Exception e) { csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + e.Message); }
                component.checkMessages("Calcolo Muro");

                return true;
            }

            else if (key.Equals("Genera armature"))
            {
                generaArmature();
                updateArmature();
                return true;
            }
            else if (key.Equals("Genera combinazioni risultanti"))
            {
                generaCombinazioni();
                return true;
            }
            else if (key.Contains("combinazioni"))
            {
                DataTable t = NTC08.getTableTab2_5_I(tab2_5_I);
                // The stored text is written back only when the data sheet editor returns true. A
                // null table skips the editor entirely.
                if (t != null) if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", t, null))
                    {
                        tab2_5_I = NTC08.getDataTab2_5_I(t);
                    }
                return true;
            }
            else if (key.Contains("azioni"))
            {
                DataTable t = NTC08.getTableTab2_6_I(tab2_6_I);
                if (t != null) if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", t, null))
                    {
                        tab2_6_I = NTC08.getDataTab2_6_I(t);
                    }
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #endregion // override

        #region input

        /// <summary>
        /// Always returns the pile cap object with ID 1.
        /// </summary>
        public csiPalificata getPalificata()
        {
            return (csiPalificata)component.getObject((int)csiTypes.Palificata, 1);
        }


        /// <summary>
        /// Turns the component's load template into a fresh default linked to the pile cap, so that
        /// new loads carry the pile cap link that calculate later filters on. It then switches to a
        /// read-only list of loads with CAD view.
        /// </summary>
        public void VisualizzaCarichi()
        {
            csiPalificata P = getPalificata();
            csiCarico C = (csiCarico)component.getObject((int)csiTypes.Carico);
            if (C != null)
            {
                C.createDataRow(false);
                C.init();
                C.setDefault();
                C.Link = P.getLink();
                component.setDefaultObject(C);
            }
            // Load positions are limited to the single choice "X,Y".
            csiCarico.setPosizioni(new string[] { "X,Y" });
            csiActionCommand a = new csiActionCommand(component, this);

            a.cmd = (int)csiActions.LOAD_INDEX;
            a.ot_type = (int)csiTypes.Carico;
            a.title = "Carichi";
            a.bDataEditView = true;
            a.bCADView = true;
            a.icon = imgIndices.green_button_1wb;
            a.bRO = true;
            component.switchCommand(a);
        }


        /// <summary>
        /// Same template set-up as VisualizzaCarichi, but for rebars. The command is owned by the
        /// pile cap and uses LOAD_LINKED with its link, so only rebars linked to that pile cap are
        /// listed.
        /// </summary>
        public void VisualizzaArmature()
        {
            csiPalificata P = getPalificata();
            csiFerroCA f = (csiFerroCA)component.getObject((int)csiTypes.ArmaturaCA);
            if (f != null)
            {
                f.createDataRow(false);
                f.init();
                f.setDefault();
                f.Link = P.getLink();
                component.setDefaultObject(f);
            }
            csiFerroCA.setTipoFerri(new string[] { "diritto verticale", "diritto orizzontale" });

            csiFerroCA.setPosizioni(new string[] { "ParamentoMonte", "ParamentoValle", "FondazioneSuperiore", "FondazioneInferiore" });
            csiActionCommand a = new csiActionCommand(component, P);
            a.cmd = (int)csiActions.LOAD_LINKED;
            a.ot_type = (int)csiTypes.ArmaturaCA;
            a.bRO = true;
            a.link = P.getLink();
            a.title = "Armature";
            a.bDataEditView = true;
            a.bCADView = true;
            a.icon = imgIndices.articolazioni;
            component.switchCommand(a);
        }

        #endregion

        #region output

        /// <summary>
        /// Cleared at the start of calculate and set to true only after results and the log are
        /// saved.
        /// </summary>
        [Browsable(false)]
        public bool IsCalc
        {
            get { return getVarB("IsCalc"); }
            set { setVar("IsCalc", value); }
        }

        [DisplayName("% Spinta passiva")]
        [Description("Percentuale di spinta passiva da considerare nel calcolo[%]")]
        [Category("A) Generale")]
        public double SpintaPassiva
        {
            get { return getVarD("SpintaPassiva"); }
            set { setVar("SpintaPassiva", value); }
        }

        /// <summary>
        /// Each property below stores its value under a variable name equal to the property name.
        /// recalc relies on this match when it tests for "Lancor" and "Copr".
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Copriferro")]
        [Description("Copriferro")]
        [Category(catArmature)]
        public int Copr
        {
            get { return getVarI("Copr"); }
            set { setVar("Copr", value); }
        }

        [DisplayName("Lunghezza di ancoraggio")]
        [Description("Lunghezza di ancoraggio [num.diametri]")]
        [Category(catArmature)]
        public int Lancor
        {
            get { return getVarI("Lancor"); }
            set { setVar("Lancor", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe paramento")]
        [Description("Diametro staffe del paramento")]
        [Category(catArmatureCalcolo)]
        public int DstaffeParam
        {
            get { return getVarI("DstaffeParam"); }
            set { setVar("DstaffeParam", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo staffe paramento")]
        [Description("Passo staffe del paramento")]
        [Category(catArmatureCalcolo)]
        public int PassoStaffeParam
        {
            get { return getVarI("PassoStaffeParam"); }
            set { setVar("PassoStaffeParam", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe fondazione")]
        [Description("Diametro staffe della fondazione")]
        [Category(catArmatureCalcolo)]
        public int DstaffeFondaz
        {
            get { return getVarI("DstaffeFondaz"); }
            set { setVar("DstaffeFondaz", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo staffe fondazione")]
        [Description("Passo staffe della fondazione")]
        [Category(catArmatureCalcolo)]
        public int PassoStaffeFondaz
        {
            get { return getVarI("PassoStaffeFondaz"); }
            set { setVar("PassoStaffeFondaz", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro ripartitori")]
        [Description("Diametro ferri ripartitori")]
        [Category(catArmatureFuoriCalcolo)]
        public int Drip
        {
            get { return getVarI("Drip"); }
            set { setVar("Drip", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo ripartitori")]
        [Description("Passo ferri ripartitori")]
        [Category(catArmatureFuoriCalcolo)]
        public int PassoRip
        {
            get { return getVarI("PassoRip"); }
            set { setVar("PassoRip", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro legature")]
        [Description("Diametro legature")]
        [Category(catArmatureFuoriCalcolo)]
        public int Dleg
        {
            get { return getVarI("Dleg"); }
            set { setVar("Dleg", value); }
        }

        [DisplayName("Numero legature")]
        [Description("Numero di legature a metro lineare")]
        [Category(catArmatureFuoriCalcolo)]
        public int Nleg
        {
            get { return getVarI("Nleg"); }
            set { setVar("Nleg", value); }
        }

        /// <summary>
        /// The envelope safety factors have no setter here. They only read the stored variables of
        /// the same name.
        /// </summary>
        [DisplayName("Sicurezza a scorrimento")]
        [Description("Coefficiente di sicurezza a scorrimento")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ktt { get { return getVarD("ktt"); } }

        [DisplayName("Sicurezza a ribaltamento")]
        [Description("Coefficiente di sicurezza a ribaltamento Mstab/Mrib")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double krr { get { return getVarD("krr"); } }

        [DisplayName("Sicurezza portanza")]
        [Description("Coefficiente di portanza qlim/N")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double kqq { get { return getVarD("kqq"); } }

        [DisplayName("Sicurezza globale")]
        [Description("Coefficiente di stabilità globale")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double kStab { get { return getVarD("kStab"); } }

        /// <summary>
        /// Standard values are both supported and exclusive, so the grid offers a fixed drop-down.
        /// Only a property named "Combinazione" gets values, from _ListofCombinazioni; any other
        /// property gets null.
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
                if (context.PropertyDescriptor.Name.Equals("Combinazione")) return new StandardValuesCollection(_ListofCombinazioni);
                return null;
            }
        }

        /// <summary>
        /// Text form of table 2.5.I. It goes through NTC08.getTableTab2_5_I to be edited and
        /// through getDataTab2_5_I to be saved again.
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

        #endregion

        #region output



        /// <summary>
        /// Called with the changed property name on MODIFIED. Only a change to anchorage length or
        /// cover triggers updateArmature. It returns false in every case.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("Lancor") || name.Equals("Copr")) updateArmature();
            return false;
        }


        /// <summary>
        /// Clears the existing combinations of this type first, so running it again replaces them.
        /// It then adds 27: nine static, nine with "sismica+" and nine with "sismica-". Each set
        /// covers the same nine checks in the same order. The arguments are name, check, analysis
        /// type and limit state set.
        /// </summary>
        public void generaCombinazioni()
        {
            component.clearData((int)csiTypes.CombinazioneVerificaPoloni); // cancello combinazioni esistenti
            csiCombinazioneMuroSostegno.add(component, "Statica1", "ribaltamento", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica2", "scorrimento", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica3", "portanza", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica4", "SLU strutturale", "statica", "SLU_strutturale");
            csiCombinazioneMuroSostegno.add(component, "Statica5", "stabilità globale", "statica", "SLU_A2_M2_R2");
            csiCombinazioneMuroSostegno.add(component, "Statica6", "fessurazione QPERM", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica7", "fessurazione FREQ", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica8", "tensioni QPERM", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica9", "tensioni RARA", "statica", "Base");

            // combinazioni sismiche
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
            csiPalificata P = getPalificata();
            csiFerroCA N = null;
            component.clearData((int)csiTypes.ArmaturaCA);
        }


        public void updateArmature()
        {
            double As = 0;
            double Sgf = 0;
            double Het = 0;
            double Snet = 0;
            double Snel = 0;
            double Wst = 0;
            csiPalificata P = getPalificata();

        }
        
        /// <summary>
        /// Static cache of calculation objects keyed by pile cap Nome. It is shared by all
        /// instances and read by selectCombinazione.
        /// </summary>
        public static Dictionary<string, Palificata> palificate = new Dictionary<string, Palificata>();

        /// <summary>
        /// Input problems are reported in two ways: missing objects throw ApplicationException,
        /// which the caller shows, while missing material types, missing layers or an empty
        /// combination add an error and return false. Results are written back and the object is
        /// cached only when Pa.Calculate succeeds.
        /// </summary>
        public bool calculate()
        {
            component.clearMessages();


            component.addMessage("******** VERIFICA PALIFICATA ********");

            IsCalc = false;

            csiParameter.ParametersList PL = null;
            csiCombinazionePalificata P = null;

            // Materiali
            component.addMessage("#MATERIALI");
            csiOpzioniMateriali mat = (csiOpzioniMateriali)component.getObject((int)csiTypes.OpzioniMateriali, 1);
            if (mat == null) throw new ApplicationException("Materiali non disponibili");
            if (mat.Calcestruzzo == null) throw new ApplicationException("Calcestruzzo non assegnato");
            if (mat.Acciaio == null) throw new ApplicationException("Acciaio non assegnato");



            // DATI INPUT

            csiPalificata cPalificata = getPalificata();

            // Both counts must be non-zero. If either is empty, the check stops before any
            // calculation object is touched.
            if (component.getDataCount((int)(csiTypes.ArmaturaCA)) == 0) throw new ApplicationException("Armature non presenti");
            if (component.getDataCount((int)(csiTypes.CombinazioneVerificaPosaPoloni)) == 0) throw new ApplicationException("Combinazioni non presenti");

            csiNTC18Sisma Sa = (csiNTC18Sisma)component.getObject((int)csiTypes.SismaNTC18, 1);
            if (Sa == null) throw new ApplicationException("Opzioni sismiche non presenti");

            csiNTC18StatiLimite stLimiteObj = (csiNTC18StatiLimite)component.getObject((int)csiTypes.StatiLimiteNTC18, 1);
            if (stLimiteObj == null) throw new ApplicationException("Opzioni stati limite non presenti");


            // SONDAGGIO
            csiSondaggio S = null;
            component.addMessage("#TERRENO");
            // The soil profile is found by matching its "Nome" to the pile cap's Terreno field.
            S = (csiSondaggio)component.getObject((int)csiTypes.Sondaggio, "Nome", cPalificata.Terreno);
            if (S == null) throw new ApplicationException("Terreno non presente");

            // oggetto di calcolo
            Palificata Pa = null;
            // Reuses the cached object for this pile cap if there is one. Either way init runs on
            // it next, and layers, piles and loads are cleared before being refilled.
            if (!palificate.TryGetValue(cPalificata.Nome, out Pa)) Pa = new Palificata(csiTaskManager.test);

            Pa.init(csiTaskManager.test);
            if (S.Falda)
            {
                component.addMessage("Falda a " + S.Zw.ToString() + " m");
            }
            else
                component.addMessage("Falda assente");


            // CALCESTRUZZO
            csiTipo matCls = component.getTipo("Calcestruzzi", mat.Calcestruzzo);
            if (matCls != null) Pa.matCls = matCls.getParameters();
            else
            {
                component.addError("Materiale calcestruzzo non assegnato");
                return false;
            }

            // ACCIAIO
            csiTipo matFeB = component.getTipo("Acciai", mat.Acciaio);
            if (matFeB != null) Pa.matFeB = matFeB.getParameters();
            else
            {
                component.addError("Materiale acciaio non assegnato");
                return false;
            }

            component.addMessage("#GEOMETRIA");
            Pa.TipoFormula = 0;
            // Any type other than "Trivellati" maps to 1. Likewise any restraint other than
            // "Cerniera" gives a head restraint of 1. The tip restraint is always 0.
            Pa.TipoPali = (cPalificata.TipoPali == "Trivellati" ? 0 : 1);
            Pa.FVincTesta = (cPalificata.TipoVincolo == "Cerniera" ? 0 : 1);
            Pa.FVincPunta = 0;
            Pa.LungFond = cPalificata.Lunghezza;
            Pa.LargFond = cPalificata.Larghezza;
            Pa.SpessFond = cPalificata.Spessore;
            Pa.DiamPali = cPalificata.DiamPali;
            Pa.LPali = cPalificata.LungPali;


            //STRATI
            csiStratoTerreno Sto = null;
            csiObject[] CC = null;
            csiObject[] PA = null;
            csiObject[] ST = component.getObjects((int)(csiTypes.StratoTerreno), "Sondaggio", S.Nome);
            if (ST == null || ST.Length == 0)
            {
                component.addError("Strati non presenti");
                return false;
            }
            else
            {
                // updateQuote is called once, on the first layer, before any layer values are
                // read.
                Sto = (csiStratoTerreno)ST[0];
                Sto.updateQuote();
                Pa.Strati.Clear();
                for (int j = 1; j <= ST.Length; j++)
                {

                    Sto = (csiStratoTerreno)ST[j - 1];
                    // Unit weight and cohesion are scaled by 0.1 on the way in. For example, gamma
                    // 18 becomes 1.8 and c 20 becomes 2.0.
                    Pa.Strati.Add(new Palificata.StratoTerreno(Sto.hf, Sto.gamma / 10, Sto.fi, Sto.delta, Sto.c * 0.1, Sto.ca, 0.0, 0.0));

                }


                //COMBINAZIONI


                // caricamento combinazioni geotecniche
                component.addMessage("#COMBINAZIONI DI CARICO");
                CC = component.getObjects((int)csiTypes.CombinazioneVerificaPosaPoloni);
                if (CC != null && CC.Length != 0)
                {
                    foreach (csiObject o in CC)
                    {
                        P = (csiCombinazionePalificata)o;
                        // Disabled combinations are skipped. An enabled one with no parameters
                        // aborts the whole check and names the combination.
                        if (false == P.Disabilitato)
                        {

                            PL = P.getParameters();
                            if (PL.dati.Count == 0)
                            {
                                component.addError("Combinazione di carico non corretta: " + P.Nome);
                                return false;
                            }
                            Pa.addCombinazione(P.Nome, P.Verifica, P.Analisi, PL, Sa.getParameters());
                        }
                    }
                }
                // Reached when no enabled combination was added. This happens when every
                // combination is disabled, and also when CC is null or empty.
                if (Pa.getCombinazioneCount() == 0) throw new ApplicationException("Tutte le combinazioni sono disabilitate");

                component.addMessage("#PALI");
                Pa.Pali.Clear();
                PA = component.getObjects((int)(csiTypes.PaloPalificata));
                if (PA != null && PA.Length != 0)
                {
                    foreach (csiObject o in PA)
                    {
                        csiPalo Palo = (csiPalo)o;

                        // Pile order here must match PA, because forces are copied back by index
                        // after the calculation.
                        Pa.Pali.Add(new Palificata.Palo(Palo.X, Palo.Y));

                    }
                }

                component.addMessage("#CARICHI");
                Pa.Carichi.Clear();
                csiObject[] SC = component.getObjects((int)csiTypes.Carico, "Link", cPalificata.getLink());
                if (SC != null && SC.Length != 0)
                {
                    foreach (csiObject o in SC)
                    {
                        csiCarico caric = (csiCarico)o;
                        // Disabled loads are skipped, and so are loads whose five components are
                        // all zero.
                        if (caric.Disabilitato || (caric.N == 0 && caric.Tx == 0 && caric.Ty == 0 && caric.Mx == 0 && caric.My == 0))
                        {
                            continue;
                        }
                        // Every force and moment component is divided by 10. For example, N = 500
                        // becomes 50. The position is passed unchanged.
                        Pa.Carichi.Add(new Palificata.CaricoPali(caric.X, caric.Y, caric.Tx / 10, caric.Ty / 10, caric.N / 10, caric.Mx / 10, caric.My / 10));

                    }

                }
            }




            // VERIFICA
            component.addMessage("#VERIFICA");

            try
            {
                Pa.Calculate();
            }
            catch (Exception e)
            {
                csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + e.Message);
                // The log is saved even on failure, under the temp path with the active file name,
                // the model extension and ".log".
                Pa.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
                component.addError("Errore di calcolo: " + e.Message);
                return false;
            }


            // Results are copied only when the pile count still matches, so PA[j-1] and
            // Pa.Pali[j-1] refer to the same pile.
            if (PA != null && PA.Length == Pa.Pali.Count)
            {
                for (int j = 1; j <= Pa.Pali.Count; j++)
                {
                    (PA[j - 1] as csiPalo).Tx = Pa.Pali[j - 1].Tx;
                    (PA[j - 1] as csiPalo).Ty = Pa.Pali[j - 1].Ty;
                    (PA[j - 1] as csiPalo).N = Pa.Pali[j - 1].N;
                }
            }

            





            double qlim1 = 1000, qlim2 = 1000, qlim3 = 1000, qlim4 = 1000;
            // salvataggio risultati
            
            foreach (csiObject o in CC)
            {                
                P = (csiCombinazionePalificata)o;
                // Every combination is reset first. A combination with no result in Pa, such as a
                // disabled one, stays reset.
                P.reset();
                PL = Pa.getParametersCombinazione(P.Nome);
                if (PL != null)
                {
                    double fs = 1;

                    // Missing values fall back to 0.0, or to "" for PaloN.
                    P.setVar("Rv", PL.get("Rv", 0.0));
                    P.setVar("Rh", PL.get("Rh", 0.0));
                    P.setVar("AreaPalo", PL.get("AreaPalo", 0.0));
                    P.setVar("IPalo", PL.get("IPalo", 0.0));
                    P.setVar("Ixx", PL.get("Ixx", 0.0));
                    P.setVar("Iyy", PL.get("Iyy", 0.0));

                    P.setVar("Xg", PL.get("Xg", 0.0));
                    P.setVar("Yg", PL.get("Yg", 0.0));
                    P.setVar("PaloN", PL.get("PaloN", ""));
                }                    
            }
            

            try
            {
                Pa.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");

                // Stored in the cache only after the log is saved. If that save or
                // selectCombinazione throws, the method returns false and IsCalc stays false.
                palificate[cPalificata.Nome] = Pa;
                
                selectCombinazione(component, cPalificata.Nome, "Inviluppo");
            }
            catch
            {
                return false;
            }

            IsCalc = true;
            return true;
        }

        /// <summary>
        /// Looks up the cached calculation by pile cap name. It returns at once when calculate has
        /// not stored one for that name.
        /// </summary>
        public static void selectCombinazione(csiComponent component, string Nome, string NomeComb)
        {
            Palificata Pa = null;

            double toTon = 10;
            double toCap = 0.1;
            if (!palificate.TryGetValue(Nome, out Pa))
            {
                return;
            }

        }

        #endregion


    }


}
