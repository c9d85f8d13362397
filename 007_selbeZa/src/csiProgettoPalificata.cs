/*
 * Project object for a pile-group ("Palificata") design. It registers the editing and calculation
 * commands for the design, routes button presses to table editors, default-object setup or the
 * calculation, and exposes its settings to the property grid through variables stored by name. The
 * calculation reads materials, soil layers, load combinations, piles and loads from the component
 * and loads them into a Palificata solver. It then runs the solver and writes the results back
 * onto the pile and combination objects. Solvers are cached per pile-group name in a static
 * dictionary, so later runs reuse and refill the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Drawing.Text;

namespace selbeZa
{
    /// <summary>
    /// Marked single through isSingle, and identified by csiType 655, the same value the Calcola
    /// command sends so that the press comes back to this object.
    /// </summary>
    public class csiProgettoPalificata : csiObject
    {
        //--------------------------------------
        private const string catArmature = "B) Armature";
        private const string catArmatureCalcolo = "B.1) Armature di calcolo";
        private const string catArmatureFuoriCalcolo = "B.2) Armature fuori calcolo";
        //--------------------------------------
        private const string catCombinazioni = "C) Combinazioni";
        //--------------------------------------
        private const string catInviluppo = "I) Inviluppo";
        //--------------------------------------

        public csiProgettoPalificata(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Unlike the single-argument constructor, which passes index 0 and skips init, this one
        /// always fills the combination list and the table defaults.
        /// </summary>
        public csiProgettoPalificata(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// Lets the caller build the object without running init, for example when the stored data
        /// row is not ready yet.
        /// </summary>
        public csiProgettoPalificata(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Runs base.init first, so the stored variables exist before tab2_5_I and tab2_6_I are
        /// read here.
        /// </summary>
        public override void init()
        {
            base.init();

            // Fills the shared static list that objStringConverter offers for a property named
            // "Combinazione". It is read from the "Nome" field of type 501 objects, the same type
            // that generaCombinazioni clears and refills.
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 501, "Nome", false);
            // "0" and "" both count as not set. Passing an empty string to getTableTab2_5_I and
            // converting the result back with getDataTab2_5_I stores a default table, so later
            // edits always start from a populated string.
            if (this.tab2_5_I.Equals("0") || this.tab2_5_I.Equals(""))
                this.tab2_5_I = NTC08.getDataTab2_5_I(NTC08.getTableTab2_5_I(""));
            if (this.tab2_6_I.Equals("0") || this.tab2_6_I.Equals(""))
                this.tab2_6_I = NTC08.getDataTab2_6_I(NTC08.getTableTab2_6_I(""));
        }

        public override string objectName()
        {
            return "ProgettoPalificata";
        }

        public override int csiType()
        {
            return 655;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Only the "Committente" and "Progettista" fields open a picker; any other field returns
        /// the value it was given, unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Progettista"))
            {
                // A cancelled selection gives null, which becomes an empty string rather than
                // keeping the old value.
                csiAnagrafica a = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista",
                    100, "", true);
                if (!object.Equals(a, null))
                    return a.Nominativo;
                return "";
            }
            return value;
        }

        /// <summary>
        /// Titles are the dictionary keys, and Dictionary.Add throws on a duplicate key, so every
        /// title must be unique. ExecuteAction maps an action back to its title through
        /// getCommandKey, so renaming a title changes which branch handles it.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = new Dictionary<string, csiActionCommand>();

            // Pulsanti per ciascuna opzione
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 140;
            cmd.icon = 361;
            cmd.title = "Combinazioni GEO";
            cmd.bDataEditView = true;
            dict.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3152;
            cmd.icon = 1037;
            cmd.title = "Stati limite";
            cmd.bDataEditView = true;
            dict.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            // Two commands are already present at this point, so cmd becomes 3. For "Calcola", six
            // precede it, so it gets 7. Adding or removing an earlier entry shifts these numbers.
            cmd.cmd = dict.Count + 1;
            cmd.bSend2obj = true;
            cmd.bDataTreeView = false;
            cmd.bDataEditView = true;
            cmd.icon = 1037;
            cmd.title = "Coefficienti di sicurezza combinazioni";
            dict.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3114;
            cmd.objID = 1;
            cmd.icon = 1146;
            cmd.title = "Sisma";
            cmd.bDataEditView = true;
            dict.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = 3147;
            cmd.objID = 1;
            cmd.icon = 390;
            cmd.title = "Materiali";
            cmd.bDataEditView = true;
            dict.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 656;
            cmd.icon = 361;
            cmd.title = "Combinazioni";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bDisabledMode = true;
            // Semicolon-separated list of the columns shown in the combination table.
            cmd.columns = "Nome;Disabilitato;Analisi;Verifica;Combinazione";
            dict.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = dict.Count + 1;
            cmd.ot_type = csiType();
            // With bSend2obj, ot_type and objID pointing back at this object, the press is routed
            // to this object's ExecuteAction, where the "Calcola" branch runs calculate.
            cmd.objID = ID;
            cmd.icon = 1055;
            cmd.title = "Calcola";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            dict.Add(cmd.title, cmd);

            return dict;
        }

        //esegue comandi, le pressioni vengono convogliate sull'oggetto, da quì (se non ci sono override) viene chiamato
        //il comando corrispondente del componente. A questo livello, si eseguono solo azioni specifiche per gli oggetti
        //di questo tipo, per gli altri comandi viene eseguita la stessa sull'oggetto selezionato.
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The key is looked up before the action 99 test, so it is computed even when that
            // path ignores it.
            string cmd = component.getCommandKey(getCommands(), action);
            // Action 99 comes with a changed property name in param3 and is handled before any
            // title match.
            if (action == 99)
            {
                recalc(param3);
                return true;
            }
            else if (cmd.Equals("Carichi"))
            {
                VisualizzaCarichi();
                return true;
            }
            else if (cmd.Equals("Armature"))
            {
                VisualizzaArmature();
                return true;
            }
            else if (cmd.Equals("Calcola"))
            {
                // Errors from calculate arrive two ways: ApplicationExceptions thrown for missing
                // data are caught below and shown, while addError calls followed by a false return
                // are gathered in the message list checked afterwards.
                component.clearMessages();

                try
                {
                    csiActionCommand.ExecuteProcess(component, this, "Verifica", calculate);
                }
                catch (Exception e)
                {
                    csiActionCommand.ShowMessage(this.component, this, "Errore di calcolo: " + e.Message);
                }
                component.checkMessages("Calcolo Muro");
                return true;
            }
            else if (cmd.Equals("Genera armature"))
            {
                // Regenerating clears the existing reinforcement, then updateArmature is called on
                // the result.
                generaArmature();
                updateArmature();
                return true;
            }
            else if (cmd.Equals("Genera combinazioni risultanti"))
            {
                // This exact-title test must stay before the Contains("combinazioni") branch,
                // which would otherwise catch "Genera combinazioni risultanti".
                generaCombinazioni();
                return true;
            }
            else if (cmd.Contains("combinazioni"))
            {
                // Matches "Coefficienti di sicurezza combinazioni" but not "Combinazioni" or
                // "Combinazioni GEO", because Contains is case-sensitive. The edited table is
                // stored back only when the sheet returns true.
                DataTable dt = NTC08.getTableTab2_5_I(this.tab2_5_I);
                if (dt != null)
                {
                    if (csiActionCommand.ShowDataSheet(this.component, this, "tab 2.5.I", dt, null))
                    {
                        this.tab2_5_I = NTC08.getDataTab2_5_I(dt);
                    }
                }
                return true;
            }
            else if (cmd.Contains("azioni"))
            {
                // "azioni" also occurs inside "combinazioni", so this branch is reached only by
                // titles that the previous test has not already matched.
                DataTable dt = NTC08.getTableTab2_6_I(this.tab2_6_I);
                if (dt != null)
                {
                    if (csiActionCommand.ShowDataSheet(this.component, this, "tab 2.6.I", dt, null))
                    {
                        this.tab2_6_I = NTC08.getDataTab2_6_I(dt);
                    }
                }
                return true;
            }
            // Any title not handled above falls through to the base object's handling.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }


        /// <summary>
        /// The pile group is fetched as type 654, index 1, so one group per model is assumed. A
        /// null result passes through the cast, and callers then use it without a check.
        /// </summary>
        public csiPalificata getPalificata()
        {
            return (csiPalificata)component.getObject(654, 1);
        }

        public void VisualizzaCarichi()
        {
            csiPalificata m = getPalificata();
            // When the component returns a template load object, it is reset and linked to the
            // pile group, then made the default, so loads created in the view attach to this
            // group.
            csiCarico obj = (csiCarico)component.getObject(136);
            if (obj != null)
            {
                obj.createDataRow(false);
                obj.init();
                obj.setDefault();
                obj.Link = m.getLink();
                component.setDefaultObject(obj);
            }
            // Restricts the positions offered for loads to the single "X,Y" entry.
            csiCarico.setPosizioni(new string[] { "X,Y" });
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = 136;
            cmd.title = "Carichi";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.icon = 147;
            cmd.bRO = true;    //solo vista
            component.switchCommand(cmd);
        }

        public void VisualizzaArmature()
        {
            csiPalificata m = getPalificata();
            // Same template setup as VisualizzaCarichi, but applied to reinforcement bars (type
            // 119).
            csiFerroCA obj = (csiFerroCA)component.getObject(119);
            if (obj != null)
            {
                obj.createDataRow(false);
                obj.init();
                obj.setDefault();
                obj.Link = m.getLink();
                component.setDefaultObject(obj);
            }
            csiFerroCA.setTipoFerri(new string[] { "diritto verticale", "diritto orizzontale" });
            csiFerroCA.setPosizioni(new string[] { "ParamentoMonte", "ParamentoValle", "FondazioneSuperiore", "FondazioneInferiore" });
            // Built with the pile group as owner rather than this object, and filtered by its
            // link, so the view lists only that group's bars.
            csiActionCommand cmd = new csiActionCommand(this.component, m);
            cmd.cmd = 54;
            cmd.ot_type = 119;
            cmd.bRO = true; //solo vista
            cmd.link = m.getLink();
            cmd.title = "Armature";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.icon = 1077;
            component.switchCommand(cmd);
        }

        //---------------------------------------------------------------
        //IMPLEMENTAZIONE PROPERTIES (appaiono nella finestra proprietà)

        class objStringConverter : StringConverter
        {
            // IF set returns true, a combo box is presented to the user. Otherwise, a text box is used.
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            // Specifies whether the specified value is considered a valid entry of
            // this type.
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            // If called, returns a collection of standard values to choose from in
            // the Properties Window.
            public override System.ComponentModel.TypeConverter.StandardValuesCollection
              GetStandardValues(ITypeDescriptorContext context)
            {
                // Values are supplied only for a property named "Combinazione". For any other
                // property it returns null, so no list is offered there.
                if (context.PropertyDescriptor.Name.Equals("Combinazione"))
                {
                    return new StandardValuesCollection(_ListofCombinazioni);
                }
                return null;
            }
        }

        /// <summary>
        /// Hidden from the grid. calculate clears it at the start and sets it only after a complete
        /// successful run, so it shows whether the stored results are current.
        /// </summary>
        [Browsable(false)]
        public bool IsCalc
        {
            // All the properties below store their values through getVar/setVar by name, so the
            // string key must match the one used wherever else that variable is read.
            get { return this.getVarB("IsCalc"); }
            set { this.setVar("IsCalc", value); }
        }

        [DisplayName("% Spinta passiva")]
        [Description("Percentuale di spinta passiva da considerare nel calcolo[%]")]
        [Category("A) Generale")]
        public double SpintaPassiva
        {
            get { return (double)this.getVarD("SpintaPassiva"); }
            set { this.setVar("SpintaPassiva", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Copriferro")]
        [Description("Copriferro")]
        [Category(catArmature)]
        public int Copr
        {
            get { return (int)this.getVarI("Copr"); }
            set { this.setVar("Copr", value); }
        }

        [DisplayName("Lunghezza di ancoraggio")]
        [Description("Lunghezza di ancoraggio [num.diametri]")]
        [Category(catArmature)]
        public int Lancor
        {
            get { return (int)this.getVarI("Lancor"); }
            set { this.setVar("Lancor", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe paramento")]
        [Description("Diametro staffe del paramento")]
        [Category(catArmatureCalcolo)]
        public int DstaffeParam
        {
            get { return (int)this.getVarI("DstaffeParam"); }
            set { this.setVar("DstaffeParam", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo staffe paramento")]
        [Description("Passo staffe del paramento")]
        [Category(catArmatureCalcolo)]
        public int PassoStaffeParam
        {
            get { return (int)this.getVarI("PassoStaffeParam"); }
            set { this.setVar("PassoStaffeParam", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe fondazione")]
        [Description("Diametro staffe della fondazione")]
        [Category(catArmatureCalcolo)]
        public int DstaffeFondaz
        {
            get { return (int)this.getVarI("DstaffeFondaz"); }
            set { this.setVar("DstaffeFondaz", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo staffe fondazione")]
        [Description("Passo staffe della fondazione")]
        [Category(catArmatureCalcolo)]
        public int PassoStaffeFondaz
        {
            get { return (int)this.getVarI("PassoStaffeFondaz"); }
            set { this.setVar("PassoStaffeFondaz", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro ripartitori")]
        [Description("Diametro ferri ripartitori")]
        [Category(catArmatureFuoriCalcolo)]
        public int Drip
        {
            get { return (int)this.getVarI("Drip"); }
            set { this.setVar("Drip", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo ripartitori")]
        [Description("Passo ferri ripartitori")]
        [Category(catArmatureFuoriCalcolo)]
        public int PassoRip
        {
            get { return (int)this.getVarI("PassoRip"); }
            set { this.setVar("PassoRip", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro legature")]
        [Description("Diametro legature")]
        [Category(catArmatureFuoriCalcolo)]
        public int Dleg
        {
            get { return (int)this.getVarI("Dleg"); }
            set { this.setVar("Dleg", value); }
        }

        [DisplayName("Numero legature")]
        [Description("Numero di legature a metro lineare")]
        [Category(catArmatureFuoriCalcolo)]
        public int Nleg
        {
            get { return (int)this.getVarI("Nleg"); }
            set { this.setVar("Nleg", value); }
        }

        /// <summary>
        /// The four envelope safety factors have getters only, so the property grid shows them
        /// read-only.
        /// </summary>
        [DisplayName("Sicurezza a scorrimento")]
        [Description("Coefficiente di sicurezza a scorrimento")]
        [Category(catInviluppo)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double ktt
        {
            get { return (double)this.getVarD("ktt"); }
        }

        [DisplayName("Sicurezza a ribaltamento")]
        [Description("Coefficiente di sicurezza a ribaltamento Mstab/Mrib")]
        [Category(catInviluppo)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double krr
        {
            get { return (double)this.getVarD("krr"); }
        }

        [DisplayName("Sicurezza portanza")]
        [Description("Coefficiente di portanza qlim/N")]
        [Category(catInviluppo)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double kqq
        {
            get { return (double)this.getVarD("kqq"); }
        }

        [DisplayName("Sicurezza globale")]
        [Description("Coefficiente di stabilità globale")]
        [Category(catInviluppo)]
        [TypeConverterAttribute(typeof(edsLibraryDoubleConverter))]
        public double kStab
        {
            get { return (double)this.getVarD("kStab"); }
        }

        /// <summary>
        /// Hidden string form of the editable tables. It is converted to a DataTable for editing
        /// and back after a confirmed edit.
        /// </summary>
        [Browsable(false)]
        public string tab2_5_I
        {
            get { return (string)this.getVarS("tab2_5_I"); }
            set { this.setVar("tab2_5_I", value); }
        }

        [Browsable(false)]
        public string tab2_6_I
        {
            get { return (string)this.getVarS("tab2_6_I"); }
            set { this.setVar("tab2_6_I", value); }
        }


        /// <summary>
        /// Called through action 99 with the changed property name. Only cover or anchorage length
        /// trigger a reinforcement update, and it returns false in every case.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("Lancor") || name.Equals("Copr"))
                updateArmature();
            return false;
        }

        public void generaCombinazioni()
        {
            // Removes every existing type 501 object first, so calling this again replaces the
            // list instead of appending to it. The names below must stay unique across the three
            // groups.
            this.component.clearData(501);

            // Nine static checks, each paired with the rule set it uses. The two seismic groups
            // repeat the same nine checks with "sismica+" and "sismica-".
            csiCombinazioneMuroSostegno.add(component, "Statica1", "ribaltamento", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica2", "scorrimento", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica3", "portanza", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica4", "SLU strutturale", "statica", "SLU_strutturale");
            csiCombinazioneMuroSostegno.add(component, "Statica5", "stabilità globale", "statica", "SLU_A2_M2_R2");
            csiCombinazioneMuroSostegno.add(component, "Statica6", "fessurazione QPERM", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica7", "fessurazione FREQ", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica8", "tensioni QPERM", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica9", "tensioni RARA", "statica", "Base");

            // Seismic checks use SLV_R3 for overturning, sliding and bearing, and SLV_R2 for
            // global stability, in place of the static SLU_A1_M1_R3 and SLU_A2_M2_R2.
            csiCombinazioneMuroSostegno.add(component, "Sismica1+", "ribaltamento", "sismica+", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica2+", "scorrimento", "sismica+", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica3+", "portanza", "sismica+", "SLV_R3");
            csiCombinazioneMuroSostegno.add(component, "Sismica4+", "SLU strutturale", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica5+", "stabilità globale", "sismica+", "SLV_R2");
            csiCombinazioneMuroSostegno.add(component, "Sismica6+", "fessurazione QPERM", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica7+", "fessurazione FREQ", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica8+", "tensioni QPERM", "sismica+", "Base");
            csiCombinazioneMuroSostegno.add(component, "Sismica9+", "tensioni RARA", "sismica+", "Base");

            // Mirrors the "+" group with the opposite seismic sign; the "+" or "-" suffix keeps
            // the names distinct.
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
            csiPalificata m = this.getPalificata();

            this.component.clearData(119);
        }

        public void updateArmature()
        {
            csiPalificata m = this.getPalificata();
        }

        /// <summary>
        /// Returns true only after a full run. Missing setup data throws an ApplicationException,
        /// while missing material types, soil layers or invalid combinations log an error and
        /// return false. IsCalc stays false on every failure path.
        /// </summary>
        public bool calculate()
        {
            component.clearMessages();
            component.addMessage("******** VERIFICA PALIFICATA ********");
            IsCalc = false;

            csiParameter.ParametersList prms = null;
            csiCombinazionePalificata comb = null;

            //controllo legami
            component.addMessage("#MATERIALI");
            // The checks run in a fixed order: materials, reinforcement count, combination count,
            // seismic and limit-state options, then soil. The first one missing stops the run.
            csiOpzioniMateriali mat = (csiOpzioniMateriali)component.getObject(3147, 1);
            if (mat == null)
                throw new ApplicationException("Materiali non disponibili");
            if (mat.Calcestruzzo == null)
                throw new ApplicationException("Calcestruzzo non assegnato");
            if (mat.Acciaio == null)
                throw new ApplicationException("Acciaio non assegnato");

            //lettura dati modello
            csiPalificata m = getPalificata();
            if (component.getDataCount(119) == 0)
                throw new ApplicationException("Armature non presenti");

            if (component.getDataCount(656) == 0)
                throw new ApplicationException("Combinazioni non presenti");

            csiNTC18Sisma sisma = (csiNTC18Sisma)component.getObject(3114, 1);
            if (sisma == null)
                throw new ApplicationException("Opzioni sismiche non presenti");

            csiNTC18StatiLimite statoLimite = (csiNTC18StatiLimite)component.getObject(3152, 1);
            if (statoLimite == null)
                throw new ApplicationException("Opzioni stati limite non presenti");

            component.addMessage("#TERRENO");
            csiSondaggio sp = (csiSondaggio)component.getObject(175, "Nome", m.Terreno);
            if (sp == null)
                throw new ApplicationException("Terreno non presente");

            Palificata pali = null;
            // The solver is reused from the static cache when one exists for this group's name.
            // init is called either way, and the lists below are cleared before they are refilled.
            if (!palificate.TryGetValue(m.Nome, out pali))
                pali = new Palificata(csiTaskManager.test);
            pali.init(csiTaskManager.test);

            if (sp.Falda)
                component.addMessage("Falda a " + sp.Zw + " m");
            else
                component.addMessage("Falda assente");

            // The materials were checked for null above, but the named type must still exist in
            // the "Calcestruzzi" or "Acciai" lists.
            csiTipo cls = component.getTipo("Calcestruzzi", mat.Calcestruzzo);
            if (cls != null)
                pali.matCls = cls.getParameters();
            else
            {
                component.addError("Materiale calcestruzzo non assegnato");
                return false;
            }

            csiTipo ferro = component.getTipo("Acciai", mat.Acciaio);
            if (ferro != null)
                pali.matFeB = ferro.getParameters();
            else
            {
                component.addError("Materiale acciaio non assegnato");
                return false;
            }

            component.addMessage("#GEOMETRIA");
            pali.TipoFormula = 0;
            // Any pile type other than "Trivellati" maps to 1, and any restraint other than
            // "Cerniera" maps to 1. The tip restraint is always 0.
            pali.TipoPali = m.TipoPali == "Trivellati" ? 0 : 1;
            pali.FVincTesta = m.TipoVincolo == "Cerniera" ? 0 : 1;
            pali.FVincPunta = 0;

            pali.LungFond = (double)m.Lunghezza;
            pali.LargFond = (double)m.Larghezza;
            pali.SpessFond = (double)m.Spessore;
            pali.DiamPali = m.DiamPali;
            pali.LPali = m.LungPali;

            //strati terreno
            csiStratoTerreno st = null;
            // Layers are the type 134 objects whose "Sondaggio" field equals this soil's name.
            // Only the first layer gets updateQuote before all layers are copied.
            csiObject[] sts = component.getObjects(134, "Sondaggio", sp.Nome);
            if (sts == null || sts.Length == 0)
            {
                component.addError("Strati non presenti");
                return false;
            }
            else
            {
                st = (csiStratoTerreno)sts[0];
                st.updateQuote();
            }
            pali.Strati.Clear();
            for (int i = 1; i <= sts.Length; i++)
            {
                st = (csiStratoTerreno)sts[i - 1];
                // Unit weight and cohesion are divided by ten before passing, while friction
                // angle, delta and adhesion pass unchanged. For example, gamma 18 becomes 1.8. The
                // last two arguments are always 0.0.
                pali.Strati.Add(new Palificata.StratoTerreno(st.hf, st.gamma / 10.0, st.fi, st.delta, st.c * 0.1, st.ca, 0.0, 0.0));
            }

            component.addMessage("#COMBINAZIONI DI CARICO");
            csiObject[] combs = component.getObjects(656);
            if (combs != null && combs.Length > 0)
            {
                foreach (csiObject comb1 in combs)
                {
                    comb = (csiCombinazionePalificata)comb1;
                    // Disabled combinations are skipped. An enabled one with no parameter rows
                    // aborts the whole calculation, not just that combination.
                    if (!comb.Disabilitato)
                    {
                        prms = comb.getParameters();
                        if (prms.dati.Count == 0)
                        {
                            component.addError("Combinazione di carico non corretta: " + comb.Nome);
                            return false;
                        }
                        pali.addCombinazione(comb.Nome, comb.Verifica, comb.Analisi, prms, sisma.getParameters());
                    }
                }
            }
            // Also reached when no type 656 objects exist at all, because no combination was
            // added.
            if (pali.getCombinazioneCount() == 0)
                throw new ApplicationException("Tutte le combinazioni sono disabilitate");

            component.addMessage("#PALI");
            // Piles are taken in the order the component returns them. The results are written
            // back by that same index after the solver runs.
            pali.Pali.Clear();
            csiObject[] pls = component.getObjects(657);
            if (pls != null && pls.Length > 0)
            {
                foreach (csiObject pl in pls)
                {
                    csiPalo p = (csiPalo)pl;
                    pali.Pali.Add(new Palificata.Palo(p.X, p.Y));
                }
            }

            component.addMessage("#CARICHI");
            pali.Carichi.Clear();
            csiObject[] cars = component.getObjects(136, "Link", m.getLink());
            if (cars != null && cars.Length > 0)
            {
                foreach (csiObject car in cars)
                {
                    csiCarico c = (csiCarico)car;
                    if (!c.Disabilitato)
                    {
                        // A load is skipped when all five components are zero. Every value passed
                        // on is divided by ten, so N = 100 becomes 10.0.
                        if (c.N != 0.0 || c.Tx != 0.0 || c.Ty != 0.0 || c.Mx != 0.0 || c.My != 0.0)
                        {
                            pali.Carichi.Add(new Palificata.CaricoPali(c.X, c.Y, c.Tx / 10.0, c.Ty / 10.0, c.N / 10.0, c.Mx / 10.0, c.My / 10.0));
                        }
                    }
                }
            }

            component.addMessage("#VERIFICA");
            try
            {
                // On failure the message is shown, the solver log is still saved for inspection,
                // and the error is added to the message list.
                pali.Calculate();
            }
            catch (Exception e)
            {
                csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + e.Message);
                pali.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
                this.component.addError("Errore di calcolo: " + e.Message);
                return false;
            }
            // Results are copied only when the pile count is unchanged, pairing pile i of the
            // component list with pile i of the solver.
            if (pls != null && pls.Length == pali.Pali.Count)
            {
                for (int i = 1; i <= pali.Pali.Count; i++)
                {
                    csiPalo p = (csiPalo)pls[i - 1];
                    p.Tx = pali.Pali[i - 1].Tx;
                    p.Ty = pali.Pali[i - 1].Ty;
                    p.N = pali.Pali[i - 1].N;
                }
            }
            // Every combination is reset, disabled ones included. Values are written only where
            // the solver returns parameters for that name, so skipped combinations stay reset.
            foreach (csiObject comb1 in combs)
            {
                comb = (csiCombinazionePalificata)comb1;
                comb.reset();
                prms = pali.getParametersCombinazione(comb.Nome);
                if (prms != null)
                {
                    comb.setVar("Rv", prms.get("Rv", 0.0));
                    comb.setVar("Rh", prms.get("Rh", 0.0));
                    comb.setVar("AreaPalo", prms.get("AreaPalo", 0.0));
                    comb.setVar("IPalo", prms.get("IPalo", 0.0));
                    comb.setVar("Ixx", prms.get("Ixx", 0.0));
                    comb.setVar("Iyy", prms.get("Iyy", 0.0));
                    comb.setVar("Xg", prms.get("Xg", 0.0));
                    comb.setVar("Yg", prms.get("Yg", 0.0));
                    comb.setVar("PaloN", prms.get("PaloN", ""));
                }
            }
            try
            {
                // The log name is the temporary path plus the active file name plus the model
                // extension, with ".log" appended.
                pali.saveLog(this.component.getTempPath() + this.component.getActiveFileName(2) + this.component.getModelExt() + ".log");

                // The solver is cached only after the log is saved. If saving or the selection
                // throws, the result is not cached and the run returns false with IsCalc still
                // false.
                palificate[m.Nome] = pali;
                selectCombinazione(component, m.Nome, "Inviluppo");
            }
            catch
            {
                return false;
            }
            this.IsCalc = true;
            return true;
        }

        /// <summary>
        /// Looks up the cached solver for the given group name. A name that is absent leaves pal
        /// null.
        /// </summary>
        public static void selectCombinazione(csiComponent component, string Nome, string NomeComb)
        {
            Palificata pal = null;
            palificate.TryGetValue(Nome, out pal);
        }

        //-------------------------------------------------------------------------
        public static string[] _ListofCombinazioni = null;
        /// <summary>
        /// Static, so it is shared by every instance and persists across runs. It is keyed by
        /// pile-group name, so two groups with the same name share one solver.
        /// </summary>
        public static
            Dictionary<string, Palificata> palificate = new Dictionary<string, Palificata>();
    };
}
