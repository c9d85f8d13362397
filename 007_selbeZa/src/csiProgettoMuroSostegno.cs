/*
 * Holds the design settings for a single wall object and drives its check. The settings are rebar
 * cover, anchorage, stirrups, distribution bars and ties, plus the two NTC08 coefficient tables.
 * getCommands builds the menu, and ExecuteAction routes each command to a handler:
 * generaCombinazioni creates the load combinations, and generaArmature followed by updateArmature
 * creates the bars and sizes them from the wall geometry. calculate gathers materials, soil
 * layers, bars, combinations and loads into a Muro instance, runs it, and writes the safety
 * factors back to the combinations and to this object. The solved Muro is then cached in the
 * static muri dictionary by wall name, so selectCombinazione can later fill the wall-stem and
 * foundation result tables for any combination.
 */
using selbeZa.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace selbeZa
{
    public class csiProgettoMuroSostegno : csiObject
    {

        /// <summary>
        /// Combination names offered in the property-grid drop-down. The field is static, so init
        /// refills it and every instance sees the latest list.
        /// </summary>
        static public string[] _ListofCombinazioni = null;
        /// <summary>
        /// Solved Muro instances keyed by the wall's Nome. calculate stores into it only after a
        /// full run, and selectCombinazione reads from it, so a wall with no entry yields no result
        /// rows.
        /// </summary>
        static public Dictionary<string, Muro> muri = new Dictionary<string, Muro>();
        /// <summary>
        /// Property-grid converter that turns a string property into a closed drop-down list; only
        /// values from the list are accepted, never free text.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(
                ITypeDescriptorContext context)
            {
                return true;    // display drop
            }
            public override bool GetStandardValuesExclusive(
                ITypeDescriptorContext context)
            {
                return true;   // no free-form
            }

            public override StandardValuesCollection GetStandardValues(
                ITypeDescriptorContext context)
            {
                // Only a property named "Combinazione" gets the list from _ListofCombinazioni; any
                // other property gets null and so no standard values.
                if (context.PropertyDescriptor.Name.Equals("Combinazione")) return new StandardValuesCollection(_ListofCombinazioni);
                return null;
            }
        }

        /// <summary>
        /// Category labels group the properties in the grid; the letter prefixes set the order in
        /// which the categories are sorted.
        /// </summary>
        const string catArmature = "B) Armature";
        const string catArmatureCalcolo = "B.1) Armature di calcolo";
        const string catArmatureFuoriCalcolo = "B.2) Armature fuori calcolo";
        const string catCombinazioni = "C) Combinazioni";
        const string catInviluppo = "I) Inviluppo";

        /// <summary>
        /// Builds the object at index 0 without calling init, so the combination list and the
        /// coefficient tables are left as stored.
        /// </summary>
        public csiProgettoMuroSostegno(csiComponent component) : base(component, 0)
        {
        }
        /// <summary>
        /// Builds the object at the given index and always runs init.
        /// </summary>
        public csiProgettoMuroSostegno(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Same as the constructor above, but init runs only when bInit is true, so callers can
        /// skip refreshing the static list and the table defaults.
        /// </summary>
        public csiProgettoMuroSostegno(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Refreshes the shared combination list and makes sure both coefficient tables hold data
        /// before any command reads them.
        /// </summary>
        public override void init()
        {
            base.init();

            // Rebuilds the drop-down list from the Nome column of every object of type
            // otCombinazioneMuroSostegno in the component.
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, (int)enOLType.otCombinazioneMuroSostegno, "Nome", false);

            // A stored table of "0" or empty is treated as unset: the default table is built from
            // an empty string and serialized back into the property. Table 2.6.I on the next line
            // follows the same rule.
            if (tab2_5_I.Equals("0") | tab2_5_I.Equals("")) tab2_5_I = NTC08.getDataTab2_5_I(NTC08.getTableTab2_5_I(""));
            if (tab2_6_I.Equals("0") | tab2_6_I.Equals("")) tab2_6_I = NTC08.getDataTab2_6_I(NTC08.getTableTab2_6_I(""));
        }

        /// <summary>
        /// Hidden from the grid. calculate sets it to false on entry and to true only after every
        /// step has succeeded.
        /// </summary>
        [Browsable(false)]
        public bool IsCalc
        {
            get => getVarB("IsCalc");
            set => setVar("IsCalc", value);
        }

        /// <summary>
        /// Percentage of passive thrust stored for the calculation; it is edited in the grid and is
        /// not passed to the Muro instance by calculate.
        /// </summary>
        [DisplayName("% Spinta passiva")]
        [Description("Percentuale di spinta passiva da considerare nel calcolo[%]")]
        [Category("A) Generale")]
        public double SpintaPassiva
        {
            get => getVarD("SpintaPassiva");
            set => setVar("SpintaPassiva", value);
        }


        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Copriferro")]
        [Description("Copriferro")]
        [Category(catArmature)]
        public int Copr
        {
            get => getVarI("Copr");
            set => setVar("Copr", value);
        }
        /// <summary>
        /// Anchorage length counted in bar diameters. recalc and updateArmature turn it into each
        /// bar's Lanc as Lancor * Diametro / 10.
        /// </summary>
        [DisplayName("Lunghezza di ancoraggio")]
        [Description("Lunghezza di ancoraggio [num.diametri]")]
        [Category(catArmature)]
        public int Lancor
        {
            get => getVarI("Lancor");
            set => setVar("Lancor", value);
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe paramento")]
        [Description("Diametro staffe del paramento")]
        [Category(catArmatureCalcolo)]
        public int DstaffeParam
        {
            get => getVarI("DstaffeParam");
            set => setVar("DstaffeParam", value);
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo staffe paramento")]
        [Description("Passo staffe del paramento")]
        [Category(catArmatureCalcolo)]
        public int PassoStaffeParam
        {
            get => getVarI("PassoStaffeParam");
            set => setVar("PassoStaffeParam", value);
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe fondazione")]
        [Description("Diametro staffe della fondazione")]
        [Category(catArmatureCalcolo)]
        public int DstaffeFondaz
        {
            get => getVarI("DstaffeFondaz");
            set => setVar("DstaffeFondaz", value);
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo staffe fondazione")]
        [Description("Passo staffe della fondazione")]
        [Category(catArmatureCalcolo)]
        public int PassoStaffeFondaz
        {
            get => getVarI("PassoStaffeFondaz");
            set => setVar("PassoStaffeFondaz", value);
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro ripartitori")]
        [Description("Diametro ferri ripartitori")]
        [Category(catArmatureFuoriCalcolo)]
        public int Drip
        {
            get => getVarI("Drip");
            set => setVar("Drip", value);
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo ripartitori")]
        [Description("Passo ferri ripartitori")]
        [Category(catArmatureFuoriCalcolo)]
        public int PassoRip
        {
            get => getVarI("PassoRip");
            set => setVar("PassoRip", value);
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro legature")]
        [Description("Diametro legature")]
        [Category(catArmatureFuoriCalcolo)]
        public int Dleg
        {
            get => getVarI("Dleg");
            set => setVar("Dleg", value);
        }

        [DisplayName("Numero legature")]
        [Description("Numero di legature a metro lineare")]
        [Category(catArmatureFuoriCalcolo)]
        public int Nleg
        {
            get => getVarI("Nleg");
            set => setVar("Nleg", value);
        }

        /// <summary>
        /// Read-only envelope result. calculate stores here the smallest k over the "scorrimento"
        /// combinations, and the next three properties likewise hold the minimum for their own
        /// check type.
        /// </summary>
        [DisplayName("Sicurezza a scorrimento")]
        [Description("Coefficiente di sicurezza a scorrimento")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ktt => getVarD("ktt");
        [DisplayName("Sicurezza a ribaltamento")]
        [Description("Coefficiente di sicurezza a ribaltamento Mstab/Mrib")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double krr => getVarD("krr");
        [DisplayName("Sicurezza portanza")]
        [Description("Coefficiente di portanza qlim/N")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double kqq => getVarD("kqq");
        [DisplayName("Sicurezza globale")]
        [Description("Coefficiente di stabilità globale")]
        [Category(catInviluppo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double kStab => getVarD("kStab");


        /// <summary>
        /// Hidden serialized text of table 2.5.I. It is converted to and from a DataTable by the
        /// NTC08 helpers whenever the sheet is edited.
        /// </summary>
        [Browsable(false)]
        public string tab2_5_I
        {
            get => getVarS("tab2_5_I");
            set => setVar("tab2_5_I", value);
        }

        /// <summary>
        /// Hidden serialized text of table 2.6.I, handled the same way as tab2_5_I.
        /// </summary>
        [Browsable(false)]
        public string tab2_6_I
        {
            get => getVarS("tab2_6_I");
            set => setVar("tab2_6_I", value);
        }

        public override string objectName()
        {
            return "ProgettoMuroSostegno";
        }
        public override int csiType()
        {
            return (int)enOLType.otProgettoMuroSostegno;
        }
        /// <summary>
        /// Returning true marks this object type as having a single instance per component.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// Lookup handler for a field's search button. For Committente and Progettista it opens the
        /// Anagrafica list and returns the chosen Nominativo, or an empty string when nothing is
        /// picked; for any other field the current value is returned unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Progettista"))
            {
                csiAnagrafica anag = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)enTableType.Anagrafica);
                if (!object.Equals(anag, null)) return anag.Nominativo;
                return "";
            }
            return value;
        }

        /// <summary>
        /// Called after a property edit, and by ExecuteAction for action 99. A change to Lancor or
        /// Copr re-derives every bar's lengths and anchorages. It returns false in every case.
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
        /// Builds the command menu, keyed by title, so each title must be unique or Dictionary.Add
        /// throws. Commands with bSend2obj are handed back to this object's ExecuteAction; the
        /// others open editors for other object types.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> Commands = new Dictionary<string, csiActionCommand>();

            csiActionCommand acmd = new csiActionCommand(component, this);

            // cmd 1 with an ot_type opens the data editor for that type; here it is the GEO load
            // combinations.
            acmd.cmd = 1;
            acmd.ot_type = (int)enOLType.otCombinazioneLoad;
            acmd.icon = (int)enIcons.IconCombinazioneLoad;
            acmd.title = "Combinazioni GEO";
            acmd.bDataEditView = true;
            Commands.Add(acmd.title, acmd);

            acmd = new csiActionCommand(component, this);
            acmd.cmd = 6;
            acmd.ot_type = (int)enOLType.otNTC18StatiLimite;
            acmd.icon = (int)enIcons.IconCoefficienti2;
            acmd.title = "Stati limite";
            acmd.bDataEditView = true;
            Commands.Add(acmd.title, acmd);

            acmd = new csiActionCommand(component, this);
            // cmd is Commands.Count + 1 at the time of the call, so it depends on how many
            // commands were added before. Here the value is 3, and later "Genera combinazioni
            // risultanti" gets 6, "Genera armature" 7 and "Calcola" 9. Reordering these blocks
            // changes the numbers.
            acmd.cmd = Commands.Count + 1;
            acmd.bSend2obj = true;
            acmd.bDataTreeView = false;
            acmd.bDataEditView = true;
            acmd.icon = (int)enIcons.IconCoefficienti2;
            acmd.title = "Coefficienti di sicurezza combinazioni";
            Commands.Add(acmd.title, acmd);

            acmd = new csiActionCommand(component, this);
            // cmd 6 with objID 1 opens the first object of the given type. calculate reads the
            // same objects, for example getObject(otNTC18SismaMuri, 1).
            acmd.cmd = 6;
            acmd.ot_type = (int)enOLType.otNTC18SismaMuri;
            acmd.objID = 1;
            acmd.icon = (int)enIcons.IconSismicaMuro;
            acmd.title = "Sisma";
            acmd.bDataEditView = true;
            Commands.Add(acmd.title, acmd);

            acmd = new csiActionCommand(component, this);
            acmd.cmd = 6;
            acmd.ot_type = (int)enOLType.otOpzioniMateriali;
            acmd.objID = 1;
            acmd.icon = (int)enIcons.IconEC2OpzioniMateriali;
            acmd.title = "Materiali";
            acmd.bDataEditView = true;
            Commands.Add(acmd.title, acmd);

            acmd = new csiActionCommand(component, this);
            acmd.bSend2obj = true;
            // This is a send-to-object command with ot_type and objID pointing to this object;
            // ExecuteAction finds it again by its title.
            acmd.cmd = Commands.Count + 1;
            acmd.ot_type = this.csiType();
            acmd.objID = ID;
            acmd.icon = (int)enIcons.IconGeneraComb;
            acmd.title = "Genera combinazioni risultanti";
            acmd.bDataEditView = true;
            acmd.bCADView = true;
            Commands.Add(acmd.title, acmd);

            acmd = new csiActionCommand(component, this);
            acmd.bSend2obj = true;
            acmd.cmd = Commands.Count + 1;
            acmd.ot_type = this.csiType();
            acmd.objID = ID;
            acmd.icon = (int)enIcons.IconGeneraArmature;
            acmd.title = "Genera armature";
            acmd.bDataEditView = true;
            acmd.bCADView = true;
            Commands.Add(acmd.title, acmd);

            // Editor for this wall's combinations, showing the listed columns. Disabled rows stay
            // visible because bDisabledMode is set, and calculate skips them.
            acmd = new csiActionCommand(component, this);
            acmd.cmd = 1;
            acmd.ot_type = (int)enOLType.otCombinazioneMuroSostegno;
            acmd.icon = (int)enIcons.IconCombinazioneLoad;
            acmd.title = "Combinazioni";
            acmd.bDataEditView = true;
            acmd.bCADView = true;
            acmd.bDisabledMode = true;
            acmd.columns = "Nome;Disabilitato;Analisi;Verifica;Combinazione";
            Commands.Add(acmd.title, acmd);


            acmd = new csiActionCommand(component, this);
            acmd.bSend2obj = true;
            acmd.cmd = Commands.Count + 1;
            acmd.ot_type = this.csiType();
            acmd.objID = ID;
            acmd.icon = (int)enIcons.IconPost;
            acmd.title = "Calcola";
            acmd.bDataEditView = true;
            acmd.bCADView = true;
            Commands.Add(acmd.title, acmd);

            return Commands;
        }

        /// <summary>
        /// Dispatches a command. Action 99 is treated as a property change whose name is in param3;
        /// every other action is matched by the key that getCommandKey returns for it from the
        /// command set. Keys handled by none of the branches fall through to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The key is looked up before the action-99 test, so getCommands is built even for a
            // plain property change.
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
            if (key.Equals("Calcola"))
            {
                component.clearMessages();
                try
                {
                    // ExecuteProcess runs calculate under the title "Verifica". An exception that
                    // reaches this catch is shown to the user, and the message log is checked
                    // afterwards either way.
                    csiActionCommand.ExecuteProcess(component, this, "Verifica", calculate);
                }
                catch (Exception e)
                {
                    csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + e.Message);
                }
                component.checkMessages("Calcolo Muro");
                return true;
            }
            // generaArmature lays out four default bars with simple lengths; updateArmature then
            // overwrites those lengths and anchorages with values measured on the Muro geometry,
            // so the order of the two calls matters.
            if (key.Equals("Genera armature"))
            {
                generaArmature();
                updateArmature();
                return true;
            }
            // This exact-title test must stay ahead of the Contains("combinazioni") test below,
            // because this title contains that substring too.
            if (key.Equals("Genera combinazioni risultanti"))
            {
                generaCombinazioni();
                return true;
            }

            // Matching is a case-sensitive substring search, so the key "Coefficienti di sicurezza
            // combinazioni" opens the 2.5.I sheet. The table is written back only when
            // ShowDataSheet returns true.
            if (key.Contains("combinazioni"))
            {
                DataTable tab = NTC08.getTableTab2_5_I(tab2_5_I);
                if (tab != null)
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", tab))
                        tab2_5_I = NTC08.getDataTab2_5_I(tab);
                return true;
            }
            // Same pattern for table 2.6.I. Any key that contains "azioni" and was not caught by
            // an earlier branch lands here.
            if (key.Contains("azioni"))
            {
                DataTable tab = NTC08.getTableTab2_6_I(tab2_6_I);
                if (tab != null)
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", tab))
                        tab2_6_I = NTC08.getDataTab2_6_I(tab);
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        #region extra
        /// <summary>
        /// Returns the wall object with index 1 of type otMuroSostegno, cast to csiMuroSostegno.
        /// </summary>
        public csiMuroSostegno getMuroSostegno()
        {
            return (csiMuroSostegno)component.getObject((int)enOLType.otMuroSostegno, 1);
        }

        /// <summary>
        /// Opens the read-only load editor for the wall. If a csiCarico prototype exists, it is
        /// first reset and linked to the wall as "&lt;csiType&gt;.&lt;ID&gt;", so new loads are
        /// attached to this wall.
        /// </summary>
        public void VisualizzaCarichi()
        {
            csiMuroSostegno e = getMuroSostegno();
            csiCarico a = (csiCarico)component.getObject((int)enOLType.otCarico);
            if (!object.Equals(a, null))
            {
                a.createDataRow(false);
                a.init();
                a.setDefault();
                a.Link = e.csiType().ToString() + "." + e.ID.ToString();
                component.setDefaultObject(a);
            }

            // Limits the position choices to the two positions that calculate turns into Muro
            // loads.
            csiCarico.setPosizioni(new string[] { "PianoCampagna", "Paramento" });

            csiActionCommand dms = new csiActionCommand(component, this);
            dms.cmd = 1;
            dms.ot_type = (int)enOLType.otCarico;
            dms.title = "Carichi";
            dms.bDataEditView = true;
            dms.bCADView = true;
            dms.icon = (int)enIcons.IconCarico;
            dms.bRO = true;
            component.switchCommand(dms);

        }

        /// <summary>
        /// Same pattern as VisualizzaCarichi for rebar objects, but the command is built with the
        /// wall as its owner and opened in cmdPresoliSelect mode, filtered by the wall link.
        /// </summary>
        public void VisualizzaArmature()
        {
            csiMuroSostegno e = getMuroSostegno();
            csiFerroCA a = (csiFerroCA)component.getObject((int)enOLType.otFerroCA);
            if (!object.Equals(a, null))
            {
                a.createDataRow(false);
                a.init();
                a.setDefault();
                a.Link = e.csiType().ToString() + "." + e.ID.ToString();
                component.setDefaultObject(a);
            }
            // The bar types and the four positions set here are the exact strings that
            // updateArmature and calculate compare against.
            csiFerroCA.setTipoFerri(new string[] { "diritto verticale", "diritto orizzontale" });
            csiFerroCA.setPosizioni(new string[] { "ParamentoMonte", "ParamentoValle", "FondazioneSuperiore", "FondazioneInferiore" });
            csiActionCommand dms = new csiActionCommand(component, e);
            dms.cmd = (int)enCommandTypes.cmdPresoliSelect;
            dms.ot_type = (int)enOLType.otFerroCA;
            dms.bRO = true;
            dms.link = e.csiType().ToString() + "." + e.ID.ToString();
            dms.title = "Armature";
            dms.bDataEditView = true;
            dms.bCADView = true;
            dms.icon = (int)enIcons.IconFerroCAGenericBar;
            component.switchCommand(dms);
        }

        /// <summary>
        /// Deletes every existing wall combination and recreates a fixed set of 27. The same nine
        /// checks are added for the analyses "statica", "sismica+" and "sismica-", each with a
        /// parameter-set name as the last argument.
        /// </summary>
        public void generaCombinazioni()
        {
            component.clearData((int)enOLType.otCombinazioneMuroSostegno);
            // The check strings ("ribaltamento", "scorrimento", "portanza", "stabilità globale")
            // are the ones calculate compares to pick krr, ktt, kqq or kStab. Checks containing
            // "strutturale", "tensioni" or "fessurazione" are dropped for gravity walls.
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

        /// <summary>
        /// Replaces all bars with four default 16-diameter bars, one for each position, linked to
        /// the wall. Lengths are in centimetres derived from the wall dimensions, which are
        /// multiplied by 100.
        /// </summary>
        public void generaArmature()
        {
            csiMuroSostegno m = getMuroSostegno();
            csiFerroCA e = null;
            // Clears every otFerroCA object in the component, not only the bars linked to this
            // wall.
            component.clearData((int)enOLType.otFerroCA);

            // h is the stem height plus the deeper inner foundation thickness. Example: HParam 3,
            // HiMonte 0.5 and HiValle 0.4 give h = 3.5.
            double h = m.HParam + Math.Max(m.HiMonte, m.HiValle);
            double l = m.LMonte + m.LValle + m.LsParam;

            int d = 16;
            string link = m.csiType().ToString() + "." + m.ID.ToString();

            // Straight length in cm, less the cover at both ends. With h = 3.5 and Copr = 4 this
            // is 350 - 8 = 342, stored as "342;90", that is length;angle.
            double len0 = h * 100 - 2 * Copr;
            e = csiFerroCA.add(component, link, "Pos2", "ParamentoValle", "diritto verticale", 1, d, len0.ToString() + ";90", "Pos.");
            // Anchorage length from the diameter count. Example: Lancor 40 and diameter 16 give 40
            // * 16 / 10 = 64.
            e.Lanc = Lancor * e.Diametro / 10;
            e.Ancoraggio1 = "100;0";
            // The end hooks are also written as "length;angle" pairs, for example LsParam 0.3
            // gives "30;0".
            e.Ancoraggio2 = (m.LsParam * 100).ToString() + ";0";

            len0 = h * 100 - 2 * Copr;
            e = csiFerroCA.add(component, link, "Pos1", "ParamentoMonte", "diritto verticale", 1, d, len0.ToString() + ";90", "Pos.");
            e.Lanc = Lancor * e.Diametro / 10;
            e.Ancoraggio1 = (m.LsParam * 100).ToString() + ";180";
            e.Ancoraggio2 = (m.LsParam * 100).ToString() + ";180";


            // The foundation bars span l = LMonte + LValle + LsParam, converted to cm and less two
            // covers, and are laid horizontally at angle 0.
            len0 = l * 100 - 2 * Copr;
            e = csiFerroCA.add(component, link, "Pos3", "FondazioneSuperiore", "diritto orizzontale", 1, d, len0.ToString() + ";0", "Pos.");
            e.Lanc = Lancor * e.Diametro / 10;
            e.Ancoraggio1 = (m.HiValle * 100).ToString() + ";-90";
            e.Ancoraggio2 = (m.HiMonte * 100).ToString() + ";-90";

            len0 = l * 100 - 2 * Copr;
            e = csiFerroCA.add(component, link, "Pos4", "FondazioneInferiore", "diritto orizzontale", 1, d, len0.ToString() + ";0", "Pos.");
            e.Lanc = Lancor * e.Diametro / 10;
            e.Ancoraggio1 = (m.HiValle * 100).ToString() + ";90";
            e.Ancoraggio2 = (m.HiMonte * 100).ToString() + ";90";

        }

        /// <summary>
        /// Re-derives the geometry of every bar in the component from the solved Muro shape. Each
        /// bar's Lanc is refreshed first, and then, by Posizione, its Len0 and its two anchorages
        /// are written as "len;dir" chains. Lengths are in cm and angles in degrees, both rounded
        /// to whole numbers by ToString("0").
        /// </summary>
        public void updateArmature()
        {
            double len;
            double dir;
            double len1;
            double dir1;
            double len2;
            double dir2;
            // Uses the Muro held by the wall object; the vertex ids passed below refer to that
            // Muro's outline.
            Muro m = getMuroSostegno().getMuro();
            csiObject[] em = component.getObjects((int)enOLType.otFerroCA);
            if (!object.Equals(em, null))
            {
                // Loop over all bars (1-based index, read as em[i - 1]); a bar whose Posizione
                // matches none of the four strings only gets its Lanc updated.
                for (int i = 1; i <= em.Length; i++)
                {
                    csiFerroCA e = (csiFerroCA)em[i - 1];
                    e.Lanc = Lancor * e.Diametro / 10;

                    //CALCOLO LUNGHEZZE E AGGANCI FERRI
                    if (e.Posizione.Equals("ParamentoValle"))
                    {
                        // Main length is the distance between the two vertices less the cover at
                        // both ends; the direction is the angle of the same vertex pair.
                        len = m.getDistVertici(100, 4, uSdM.cm) - 2 * Copr;
                        dir = m.getInclVertici(100, 4, uSdM.grado_sd);
                        e.Len0 = len.ToString("0") + ";" + dir.ToString("0");

                        len = m.getDistVertici(100, 8, uSdM.cm);
                        dir = m.getInclVertici(1, 8, uSdM.grado_sd);
                        e.Ancoraggio1 = len.ToString("0") + ";" + dir.ToString("0");

                        len = m.getDistVertici(4, 5, uSdM.cm) - 2 * Copr;
                        dir = 0;
                        len1 = m.getDistVertici(5, 101, uSdM.cm);
                        dir1 = m.getInclVertici(5, 101, uSdM.grado_sd);
                        // A two-segment anchorage is encoded as "len;dir;len1;dir1". Example:
                        // segment lengths 41.6 and 30.2 at 0° and 90° give "42;0;30;90".
                        e.Ancoraggio2 = len.ToString("0") + ";" + dir.ToString("0") + ";" + len1.ToString("0") + ";" + dir1.ToString("0");
                    }
                    else if (e.Posizione.Equals("ParamentoMonte"))
                    {
                        len = m.getDistVertici(101, 5, uSdM.cm) - 2 * Copr;
                        dir = m.getInclVertici(101, 5, uSdM.grado_sd);
                        e.Len0 = len.ToString("0") + ";" + dir.ToString("0");

                        len = m.getDistVertici(101, 1, uSdM.cm);
                        dir = m.getInclVertici(8, 1, uSdM.grado_sd);
                        e.Ancoraggio1 = len.ToString("0") + ";" + dir.ToString("0");

                        len = m.getDistVertici(5, 4, uSdM.cm) - 2 * Copr;
                        dir = 180;
                        len1 = m.getDistVertici(4, 100, uSdM.cm);
                        dir1 = m.getInclVertici(4, 100, uSdM.grado_sd);
                        e.Ancoraggio2 = len.ToString("0") + ";" + dir.ToString("0") + ";" + len1.ToString("0") + ";" + dir1.ToString("0");
                    }
                    else if (e.Posizione.Equals("FondazioneInferiore"))
                    {
                        len = m.getDistVertici(1, 8, uSdM.cm) - 2 * Copr;
                        dir = m.getInclVertici(1, 8, uSdM.grado_sd);
                        e.Len0 = len.ToString("0") + ";" + dir.ToString("0");

                        len = m.getDistVertici(1, 2, uSdM.cm);
                        dir = 90;
                        len1 = m.getDistVertici(2, 3, uSdM.cm);
                        dir1 = m.getInclVertici(2, 3, uSdM.grado_sd);
                        e.Ancoraggio1 = len.ToString("0") + ";" + dir.ToString("0") + ";" + len1.ToString("0") + ";" + dir1.ToString("0");

                        len = m.getDistVertici(7, 8, uSdM.cm);
                        dir = 90;
                        dir2 = m.getInclVertici(6, 7, uSdM.grado_sd);
                        len2 = m.getDistVertici(6, 7, uSdM.cm);
                        e.Ancoraggio2 = len.ToString("0") + ";" + dir.ToString("0") + ";" + len2.ToString("0") + ";" + dir2.ToString("0");
                    }
                    else if (e.Posizione.Equals("FondazioneSuperiore"))
                    {
                        // The top foundation bar is shaped only for a flat or a pseudo-symmetric
                        // foundation. For any other shape its Len0 and anchorages keep their
                        // previous values.
                        if (m.isFondazioneDiritta())
                        {
                            // The span is measured along the path through vertices 2, 3, 6 and 7,
                            // less the covers.
                            len = m.getDistVertici(new int[] { 2, 3, 6, 7 }, uSdM.cm) - 2 * Copr;
                            dir = m.getInclVertici(2, 7, uSdM.grado_sd);
                            e.Len0 = len.ToString("0") + ";" + dir.ToString("0");

                            len = m.getDistVertici(1, 2, uSdM.cm);
                            dir = -90; 
                            len1 = m.getDistVertici(1, 8, uSdM.cm) - 2 * Copr;
                            dir1 = m.getInclVertici(1, 8, uSdM.grado_sd);
                            e.Ancoraggio1 = len.ToString("0") + ";" + dir.ToString("0") + ";" + len1.ToString("0") + ";" + dir1.ToString("0");

                            len = m.getDistVertici(7, 8, uSdM.cm);
                            dir = -90;
                            len1 = m.getDistVertici(1, 8, uSdM.cm) - 2 * Copr;
                            dir1 = m.getInclVertici(1, 8, uSdM.grado_sd);
                            e.Ancoraggio2 = len.ToString("0") + ";" + dir.ToString("0") + ";" + len1.ToString("0") + ";" + dir1.ToString("0");
                        }
                        else if (m.isFondazionePseudoSimmetrica())
                        {
                            // A pseudo-symmetric foundation gives a three-segment Len0 chain, each
                            // segment less two covers. The anchorages are not rewritten in this
                            // case.
                            len = m.getDistVertici(2, 3, uSdM.cm) - 2 * Copr;
                            dir = m.getInclVertici(2, 3, uSdM.grado_sd);
                            len1 = m.getDistVertici(3, 6, uSdM.cm) - 2 * Copr;
                            dir1 = m.getInclVertici(3, 6, uSdM.grado_sd);
                            len2 = m.getDistVertici(6, 7, uSdM.cm) - 2 * Copr;
                            dir2 = m.getInclVertici(6, 7, uSdM.grado_sd);
                            e.Len0 = len.ToString("0") + ";" + dir.ToString("0") + ";" + len1.ToString("0") + ";" + dir1.ToString("0") + ";" + len2.ToString("0") + ";" + dir2.ToString("0");

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the wall check and stores its results. Missing materials, bars, combinations,
        /// seismic or limit-state options, or soil data throw an ApplicationException with the
        /// reason. An empty combination or a failing Muro.Calculate returns false after logging the
        /// error. It returns true only when results, pile rows, envelope factors and the cached
        /// Muro have all been stored.
        /// </summary>
        public Boolean calculate()
        {
            component.clearMessages();
            component.addMessage("******** VERIFICA MURO ********");
            IsCalc = false;
            //grandezze base di misura
            double d = 10;  //toDaN
            // Force results from Muro are multiplied by d, and stresses and cohesions by c. Input
            // unit weights and loads are divided by d, so Muro works in the matching smaller
            // units.
            double c = 0.1; //toKpcm2

            csiParameter.ParametersList pc = null;
            csiCombinazioneMuroSostegno cobj = null;

            //dati materiali
            component.addMessage("#MATERIALI");
            // Material options, bars, combinations, seismic options and limit-state options are
            // all checked before any Muro work starts.
            csiOpzioniMateriali mat = (csiOpzioniMateriali)component.getObject((int)enOLType.otOpzioniMateriali, 1);
            if (mat == null) throw new ApplicationException("Materiali non disponibili");
            if (mat.Calcestruzzo == null) throw new ApplicationException("Calcestruzzo non assegnato");
            if (mat.Acciaio == null) throw new ApplicationException("Acciaio non assegnato");

            csiMuroSostegno cmuro = getMuroSostegno();
            if (component.getDataCount((int)enOLType.otFerroCA) == 0) throw new ApplicationException("Armature non presenti");
            if (component.getDataCount((int)enOLType.otCombinazioneMuroSostegno) == 0) throw new ApplicationException("Combinazioni non presenti");

            csiNTC18SismaMuri sisma = (csiNTC18SismaMuri)component.getObject((int)enOLType.otNTC18SismaMuri, 1);
            if (sisma == null) throw new ApplicationException("Opzioni sismiche non presenti");

            csiNTC18StatiLimite sle = (csiNTC18StatiLimite)component.getObject((int)enOLType.otNTC18StatiLimite, 1);
            if (sle == null) throw new ApplicationException("Opzioni stati limite non presenti");


            //dati geotecnici
            component.addMessage("#TERRENO");
            // The upslope soil is the sondaggio whose Nome equals the wall's TerrenoMonte.
            csiSondaggio sondaggio = (csiSondaggio)component.getObject((int)enOLType.otSondaggio, "Nome", cmuro.TerrenoMonte);
            if (sondaggio == null) throw new ApplicationException("Terreno di monte non presente");


            //inizializza il muro
            Muro m = null;
            // An earlier Muro for the same wall name is reused when one is cached, and init(true)
            // resets it before the new data are loaded.
            if (!muri.TryGetValue(cmuro.Nome, out m)) m = new Muro(true);
            m.init(true);

            // Any Tipo string without "gravità" is treated as a cantilever wall; the same test
            // also chooses the foundation geometry, the bar definitions and the combinations to
            // skip.
            if (!cmuro.Tipo.Contains("gravità"))
            {
                m.setTipoMuro(Muro.TipoMuro.mensola);
                component.addMessage("Muro a mensola in c.a.");
            }
            else
            {
                m.setTipoMuro(Muro.TipoMuro.gravita);
                component.addMessage("Muro a gravità");
            }

            // With a water table, hw is set from the Muro's Hpar and Hestm less the sondaggio's Zw
            // depth.
            if (sondaggio.Falda)
            {
                m.hw = m.Hpar + m.Hestm - sondaggio.Zw;
                component.addMessage("Falda a " + sondaggio.Zw + " m");
            }
            else component.addMessage("Falda assente");

            // Concrete and steel parameters come from the named types in the "Calcestruzzi" and
            // "Acciai" catalogues; a name missing from its catalogue aborts the run.
            csiTipo tipo = component.getTipo("Calcestruzzi", mat.Calcestruzzo);
            if (tipo != null) m.Cls = tipo.getParameters();
            else
                throw new ApplicationException("Materiale calcestruzzo non assegnato");

            tipo = component.getTipo("Acciai", mat.Acciaio);
            if (tipo != null) m.Acciaio = tipo.getParameters();
            else
                throw new ApplicationException("Materiale acciaio non assegnato");


            component.addMessage("#GEOMETRIA");
            m.setGeometriaParamento(cmuro.HParam, cmuro.LsParam, cmuro.InclVParam, cmuro.InclMParam);
            // Cantilever walls pass the full foundation (inner and outer heights on both sides
            // plus slope); gravity walls pass only HeValle, LValle and LMonte.
            if (!cmuro.Tipo.Contains("gravità"))
            {
                m.setGeometriaFondazione(cmuro.HeValle, cmuro.HiValle, cmuro.LValle, cmuro.HeMonte, cmuro.HiMonte, cmuro.LMonte, cmuro.InclFond);
            }
            else
            {
                m.setGeometriaFondazione(cmuro.HeValle, cmuro.LValle, cmuro.LMonte);
            }

            if (cmuro.DenteFondazione)
            {
                m.setGeometriaSperone(cmuro.HDente, cmuro.BDente);
                component.addMessage("Dente di fondazione presente");
            }
            else
                component.addMessage("Dente di fondazione non presente");


            if (cmuro.Gradone)
            {
                m.setGeometriaGradone(cmuro.HGradone, cmuro.SGradone);
                component.addMessage("Gradone presente");
            }
            else
                component.addMessage("Gradone non presente");

            // Pile data are copied only when Pali is set. alignPali and deltaXPali are set only
            // for a positive offset, otherwise Muro's own values are kept.
            if (cmuro.Pali)
            {
                component.addMessage("Pali presenti");
                m.bPali = cmuro.Pali;
                m.LPali = cmuro.LungPali;
                m.nFilePali = cmuro.NumFilePali;
                m.DiamPali = cmuro.DiamPali;
                m.iPaliX = cmuro.IntXPali;
                m.iPaliY = cmuro.IntYPali;
                if (cmuro.SfasamentoPali > 0)
                {
                    m.alignPali = 1;
                    m.deltaXPali = cmuro.SfasamentoPali;
                }
            }
            else
                component.addMessage("Pali non presenti");


            //dati terreni
            csiStratoTerreno s = null;
            // All soil layers of the sondaggio. s.updateQuote on the first layer runs before any
            // layer's hf is read.
            csiObject[] srt = component.getObjects((int)enOLType.otStratoTerreno, "Sondaggio", sondaggio.Nome);
            if (srt == null || srt.Length == 0) throw new ApplicationException("Strati di terreno non presenti");
            s = (csiStratoTerreno)srt[0];
            s.updateQuote();

            // hl is the depth of the foundation base below the top of the stem: stem height plus
            // the thickest of the four foundation heights.
            double hl = cmuro.HParam + Math.Max(Math.Max(cmuro.HeMonte, cmuro.HeValle), Math.Max(cmuro.HiMonte, cmuro.HiValle));
            m.Strati.Clear();
            // Layers are taken in list order until one reaches hl. Example: hl = 4 with layers (hf
            // 0, s 2.5) and (hf 2.5, s 3) gives hs 2.5, then hs 4 - 2.5 = 1.5, and the loop stops.
            for (int i = 1; i <= srt.Length; i++)
            {
                s = (csiStratoTerreno)srt[i - 1];

                double hs;
                if (s.hf + s.s < hl) hs = s.s;
                else hs = hl - s.hf;
                // With a key under the foundation, every layer added gets HDente on top of its
                // height.
                if (cmuro.DenteFondazione) hs += cmuro.HDente;

                // Unit weight is divided by d and cohesion multiplied by c to match Muro's units;
                // the friction angle and wall friction are passed as they are.
                m.Strati.Add(new Muro.StratoTerreno(hs, s.gamma / d, s.c * c, s.fi, s.delta));

                if (s.hf + s.s >= hl) break;
            }

            s = sondaggio.getStratoByZ(hl);
            if (s == null) throw new ApplicationException("Strato di terreno non presente in fondazione");
            // The bearing layer is the one found at depth hl, and its full thickness s is used.
            m.StratoFond = new Muro.StratoTerreno(s.s, s.gamma / d, s.c * c, s.fi, s.delta);


            if (!cmuro.Tipo.Contains("gravità"))
            {
                //ARMATURE
                component.addMessage("Definizione armature");
                // Only enabled bars linked to this wall are passed, with positions mapped from the
                // four Posizione strings; a bar with any other position is left out.
                m.Ferri.Clear();
                csiObject[] fe = component.getObjects((int)enOLType.otFerroCA, "Link", cmuro.getLink());
                if (fe != null && fe.Length > 0)
                {
                    foreach (csiFerroCA s1 in fe)
                    {
                        if (s1.Disabilitato == false)
                        {
                            // The spacing is the first Len0 segment's ro divided by 100.
                            double passo = (double)s1.getLen0()[0].ro / 100;

                            if (s1.Posizione.Equals("ParamentoMonte"))
                                m.Ferri.Add(new Muro.Ferro(s1.getLink(), Muro.PosFerro.paramentoMonte, s1.Qta, s1.Diametro, passo));
                            else if (s1.Posizione.Equals("ParamentoValle"))
                                m.Ferri.Add(new Muro.Ferro(s1.getLink(), Muro.PosFerro.paramentoValle, s1.Qta, s1.Diametro, passo));
                            else if (s1.Posizione.Equals("FondazioneSuperiore"))
                                m.Ferri.Add(new Muro.Ferro(s1.getLink(), Muro.PosFerro.FondazioneSup, s1.Qta, s1.Diametro, passo));
                            else if (s1.Posizione.Equals("FondazioneInferiore"))
                                m.Ferri.Add(new Muro.Ferro(s1.getLink(), Muro.PosFerro.FondazioneInf, s1.Qta, s1.Diametro, passo));
                        }
                    }
                }


                //OPZIONI ARMATURE
                m.setOpzioniArmature(Copr, Lancor, Drip, PassoRip, Dleg, Nleg);
                // Shear reinforcement is always enabled for both stem and foundation, using the
                // stirrup diameter and spacing set on this object.
                m.setArmatureTaglioParamento(true, DstaffeParam, PassoStaffeParam);
                m.setArmatureTaglioFondazione(true, DstaffeFondaz, PassoStaffeFondaz);

                m.setOpzioniFessurazione(sle.SLF_ambiente, sle.SLF_armatura);
                m.setOpzioniSLUMateriali(sle.SLU_fcd, sle.SLU_fsd);
            }


            component.addMessage("#COMBINAZIONI DI CARICO");
            // Every enabled combination must have parameters. An empty set logs a linked error and
            // ends the run with false, leaving IsCalc false.
            csiObject[] comb = component.getObjects((int)enOLType.otCombinazioneMuroSostegno);
            if (comb != null && comb.Length > 0)
            {
                foreach (csiObject el in comb)
                {
                    cobj = (csiCombinazioneMuroSostegno)el;
                    if (!cobj.Disabilitato)
                    {
                        csiParameter.ParametersList p = cobj.getParameters();
                        if (p.dati.Count == 0)
                        {
                            component.addError(new csiObjectMsgLink("Combinazione di carico non corretta: " + cobj.Nome, cobj.getLinkName()));
                            return false;
                        }

                        // For gravity walls the structural, stress and cracking checks are skipped
                        // on purpose; all other enabled combinations get the seismic parameters as
                        // well.
                        if (cmuro.Tipo.Contains("gravità") && (cobj.Verifica.Contains("strutturale") || cobj.Verifica.Contains("tensioni") || cobj.Verifica.Contains("fessurazione"))) { }
                        else m.addCombinazione(cobj.Nome, cobj.Verifica, cobj.Analisi, p, sisma.getParameters());
                    }
                }
            }
            // The run needs at least one combination, which fails if all are disabled or all were
            // skipped as above.
            if (m.getCombinazioneCount() == 0) throw new ApplicationException("Tutte le combinazioni sono disabilitate");


            //carichi uniformemente distribuiti
            component.addMessage("#CARICHI UNIFORMI");
            // Loads linked to the wall, skipped when disabled or zero. Only four position/form
            // pairs are used, all as permanent actions with the value divided by d; other pairs
            // are ignored.
            csiObject[] cr = component.getObjects((int)enOLType.otCarico, "Link", cmuro.getLink());
            if (cr != null && cr.Length > 0)
            {
                foreach (csiCarico car in cr)
                {
                    if (!car.Disabilitato && (car.Valore != 0))
                    {
                        if (car.Posizione.Equals("PianoCampagna") && car.Forma.Equals("carico uniforme"))
                        {
                            m.Carichi.Add(new Muro.Carico(Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.uniforme, car.Condizione, car.Valore / d, 0, 0));
                        }
                        if (car.Posizione.Equals("Paramento") && car.Forma.Equals("forza orizzontale"))
                        {
                            m.Carichi.Add(new Muro.Carico(Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.forza_orizzontale, car.Condizione, car.Valore / d, 0, 0));
                        }
                        if (car.Posizione.Equals("Paramento") && car.Forma.Equals("forza verticale"))
                        {
                            m.Carichi.Add(new Muro.Carico(Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.forza_verticale, car.Condizione, car.Valore / d, 0, 0));
                        }
                        if (car.Posizione.Equals("Paramento") && car.Forma.Equals("coppia"))
                        {
                            m.Carichi.Add(new Muro.Carico(Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.coppia, car.Condizione, car.Valore / d, 0, 0));
                        }
                    }
                }
            }


            //VERIFICA
            component.addMessage("#VERIFICA");
            try
            {
                // A failure inside the solver is both shown and logged, and the run returns false
                // before any result is written.
                m.Calculate();
            }
            catch (Exception e)
            {
                csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + e.Message);
                component.addError("Errore di calcolo: " + e.Message);
                return false;
            }

            m.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");


            // Envelope minima start at 1000, so a check type with no combination leaves its factor
            // at 1000.
            double StabkMin = 1000;
            double PortkMin = 1000;
            double RibkMin = 1000;
            double TTkMin = 1000;
            //risultati combinazioni
            foreach (csiObject el in comb)
            {
                // Every combination, disabled ones included, is reset first. Only those the solver
                // knows get results, with forces multiplied by d.
                cobj = (csiCombinazioneMuroSostegno)el;
                cobj.reset();
                pc = m.getParametersCombinazione(cobj.Nome);
                if (pc != null)
                {
                    cobj.setVar("ka", pc.get("ka", 0));
                    cobj.setVar("ksisma", pc.get("ksisma", 0));

                    cobj.setVar("Gm", pc.get("Gm", 0) * d);
                    cobj.setVar("Ppt", pc.get("Ppt", 0) * d);
                    cobj.setVar("Ppq", pc.get("Ppq", 0) * d);
                    cobj.setVar("InerziaGmV", pc.get("InerziaGmV", 0) * d);
                    cobj.setVar("InerziaPptV", pc.get("InerziaPptV", 0) * d);
                    cobj.setVar("InerziaGmH", pc.get("InerziaGmH", 0) * d);
                    cobj.setVar("InerziaPptH", pc.get("InerziaPptH", 0) * d);

                    cobj.setVar("SpintaT_H", pc.get("SpintaT_H", 0) * d);
                    cobj.setVar("SpintaQ_H", pc.get("SpintaQ_H", 0) * d);
                    cobj.setVar("SpintaC_H", pc.get("SpintaC_H", 0) * d);
                    cobj.setVar("SpintaN_H", pc.get("SpintaN_H", 0) * d);
                    cobj.setVar("SpintaA_H", pc.get("SpintaA_H", 0) * d);
                    cobj.setVar("SpintaW_H", pc.get("SpintaW_H", 0) * d);
                    cobj.setVar("SpintaS_H", pc.get("SpintaS_H", 0) * d);
                    cobj.setVar("SpintaG_H", pc.get("SpintaG_H", 0) * d);

                    cobj.setVar("SpintaT_V", pc.get("SpintaT_V", 0) * d);
                    cobj.setVar("SpintaQ_V", pc.get("SpintaQ_V", 0) * d);
                    cobj.setVar("SpintaC_V", pc.get("SpintaC_V", 0) * d);
                    cobj.setVar("SpintaN_V", pc.get("SpintaN_V", 0) * d);
                    cobj.setVar("SpintaA_V", pc.get("SpintaA_V", 0) * d);
                    cobj.setVar("SpintaS_V", pc.get("SpintaS_V", 0) * d);
                    cobj.setVar("SpintaG_V", pc.get("SpintaG_V", 0) * d);

                    cobj.setVar("Snv", pc.get("Snv", 0) * d);
                    cobj.setVar("Taglio", pc.get("Taglio", 0) * d);
                    cobj.setVar("AltezzaC", pc.get("AltezzaC", 0));
                    cobj.setVar("Rd", pc.get("Rd", 0));
                    cobj.setVar("Ed", pc.get("Ed", 0));

                    // k is read from the factor that matches the check, and the running minimum
                    // for that check type is updated. Only "portanza" also stores QQ1 and QQ2.
                    if (cobj.Verifica.Equals("scorrimento"))
                    {
                        cobj.setVar("k", pc.get("ktt", 0));
                        if (cobj.getVarD("k") < TTkMin) TTkMin = cobj.getVarD("k");
                    }
                    else if (cobj.Verifica.Equals("ribaltamento"))
                    {
                        cobj.setVar("k", pc.get("krr", 0));
                        if (cobj.getVarD("k") < RibkMin) RibkMin = cobj.getVarD("k");
                    }
                    else if (cobj.Verifica.Equals("portanza"))
                    {
                        cobj.setVar("k", pc.get("kqq", 0));
                        cobj.setVar("QQ1", pc.get("QQ1", 0) * d);
                        cobj.setVar("QQ2", pc.get("QQ2", 0) * d);
                        if (cobj.getVarD("k") < PortkMin) PortkMin = cobj.getVarD("k");
                    }
                    else if (cobj.Verifica.Equals("stabilità globale"))
                    {
                        cobj.setVar("k", pc.get("kStab", 0));
                        if (cobj.getVarD("k") < StabkMin) StabkMin = cobj.getVarD("k");
                    }
                }
            }


            // For cantilever walls each solved bar saves its computed coordinates back to the
            // csiFerroCA found by its link.
            if (!cmuro.Tipo.Contains("gravità"))
            {
                //setta le aree di calcolo nei ferri 
                foreach (Muro.Ferro f in m.Ferri)
                {
                    csiFerroCA fe = (csiFerroCA)csiObjectLink.getCsiObject(component, f.link);
                    if (fe != null)
                        fe.saveCoords(0, f.getCoords());
                }
            }

            //risultati palo
            component.clearData((int)enOLType.otPaloMuroSostegno);
            // Pile results are rebuilt from scratch, one row for each Muro pile, copying forces
            // and position.
            for (int i = 1; i <= m.Pali.Count; i++)
            {
                csiPaloMuroSostegno palo = new csiPaloMuroSostegno(component);
                palo.createDataRow(true); // la new va chiamata prima per creargli l'id
                palo.setDefault();
                palo.N = m.Pali[i - 1].N;
                palo.T = m.Pali[i - 1].T;
                palo.Tx = m.Pali[i - 1].Tx;
                palo.Ty = m.Pali[i - 1].Ty;
                palo.x = m.Pali[i - 1].x;
                palo.y = m.Pali[i - 1].y;
                palo.filay = m.Pali[i - 1].filay;
                component.addNewObject(palo);
            }

            pc = m.getParametersCombinazione("Inviluppo");
            // The four minima become the read-only envelope properties shown in the Inviluppo
            // category.
            setVar("kStab", StabkMin);
            setVar("ktt", TTkMin);
            setVar("kqq", PortkMin);
            setVar("krr", RibkMin);

            try
            {
                m.SaveLog(component.getTempPath() + component.getActiveFileName(2) + ".log");
                // The Muro is cached before selectCombinazione, which reads it from muri; the
                // result tables show the "Inviluppo" combination.
                muri[cmuro.Nome] = m;
                selectCombinazione(component, cmuro.Nome, "Inviluppo");

                csiActionCommand.ShowMessage(component, this, "Calcolo eseguito con successo");
            }
            catch
            {
                // A failure while saving the log, caching, filling tables or showing the message
                // returns false and leaves IsCalc false, although muri may already hold the new
                // Muro.
                return false;
            }
            IsCalc = true;
            return true;
        }

        /// <summary>
        /// Fills the stem and foundation result tables for one combination of a cached Muro. If the
        /// wall name is not in muri it returns without clearing anything, so calculate must have
        /// succeeded first.
        /// </summary>
        public static void selectCombinazione(csiComponent component, string NomeMuro, string NomeComb)
        {
            Muro m = null;
            double d = 10;  //toDaN
            double c = 0.1; //toKpcm2
            if (!muri.TryGetValue(NomeMuro, out m)) return;

            // All three result tables are cleared before the combination is selected, so old rows
            // never mix with new ones.
            component.clearData((int)enOLType.otSezioneTrasversale);
            component.clearData((int)enOLType.otFondazioneMonteMuroSostegno);
            component.clearData((int)enOLType.otFondazioneValleMuroSostegno);

            m.SelectCombinazione(NomeComb);
            int matCount = m.getResParamentoCount();
            // Result stations are requested with indices 1 to count; each becomes one new row.
            for (int i = 1; i <= matCount; i++)
            {
                Muro.MensolaRes dati = m.getDatiParamento(i);

                csiParamentoMuroSostegno parCalc = new csiParamentoMuroSostegno(component);
                parCalc.createDataRow(true);
                parCalc.setDefault();
                parCalc.setVar("z", Math.Round(dati.z, 2));
                parCalc.setVar("p", Math.Round(dati.p, 2));
                // Forces are multiplied by d and rounded to 2 decimals. Example: Mmax 1.234
                // becomes 12.34.
                parCalc.setVar("M", Math.Round(dati.Mmax * d, 2));
                parCalc.setVar("T", Math.Round(dati.T * d, 2));
                parCalc.setVar("N", Math.Round(dati.Nmax * d, 2));
                parCalc.setVar("B", Math.Round(dati.B, 2));
                parCalc.setVar("H", Math.Round(dati.H, 2));

                parCalc.setVar("Afinf", Math.Round(dati.Afinf, 2));
                parCalc.setVar("Afsup", Math.Round(dati.Afsup, 2));
                parCalc.setVar("Mu", Math.Round(dati.Mu * d, 2));
                parCalc.setVar("Nu", Math.Round(dati.Nu * d, 2));

                parCalc.setVar("Kfls", Math.Round(dati.Kpf, 2));
                parCalc.setVar("Kt", Math.Round(dati.Kt, 2));
                parCalc.setVar("VerificaFls", dati.combSLUpf);
                parCalc.setVar("VerificaT", dati.combSLUt);
                parCalc.setVar("Tu", Math.Round(dati.Tu * d, 2));

                // Stress-check values and the cracking moment are stored unrounded, and sigmac and
                // sigmaf are scaled by c. Wk and Wlim are stored as Muro returns them.
                parCalc.setVar("Mtens", dati.Mtens * d);
                parCalc.setVar("Ntens", dati.Ntens * d);
                parCalc.setVar("SigmaC", dati.sigmac * c);
                parCalc.setVar("SigmaF", dati.sigmaf * c);
                parCalc.setVar("Ktens", Math.Round(dati.Ktens, 2));
                parCalc.setVar("VerificaSigma", dati.combTens);

                parCalc.setVar("M1fess", dati.M1fess * d);
                parCalc.setVar("Wk", dati.Wk);
                parCalc.setVar("Wlim", dati.wlim);
                parCalc.setVar("Kfess", Math.Round(dati.Kfess, 2));
                parCalc.setVar("VerificaFess", dati.combFess);

                component.addNewObject(parCalc);
            }

            // Upslope foundation rows carry the same fields as the stem rows except p, N, Nu and
            // Ntens.
            matCount = m.getResFondazioneMonteCount();
            for (int i = 1; i <= matCount; i++)
            {
                Muro.MensolaRes dati = m.getDatiFondazioneMonte(i);

                csiFondazioneMonteMuroSostegno fonCalc = new csiFondazioneMonteMuroSostegno(component);
                fonCalc.createDataRow(true);
                fonCalc.setDefault();
                fonCalc.setVar("z", Math.Round(dati.z, 2));
                fonCalc.setVar("M", Math.Round(dati.Mmax * d, 2));
                fonCalc.setVar("T", Math.Round(dati.T * d, 2));
                fonCalc.setVar("B", Math.Round(dati.B, 2));
                fonCalc.setVar("H", Math.Round(dati.H, 2));

                fonCalc.setVar("Afinf", Math.Round(dati.Afinf, 2));
                fonCalc.setVar("Afsup", Math.Round(dati.Afsup, 2));
                fonCalc.setVar("Mu", Math.Round(dati.Mu * d, 2));

                fonCalc.setVar("Kfls", Math.Round(dati.Kpf, 2));
                fonCalc.setVar("Kt", Math.Round(dati.Kt, 2));
                fonCalc.setVar("VerificaFls", dati.combSLUpf);
                fonCalc.setVar("VerificaT", dati.combSLUt);
                fonCalc.setVar("Tu", Math.Round(dati.Tu * d, 2));

                fonCalc.setVar("Mtens", dati.Mtens * d);
                fonCalc.setVar("SigmaC", dati.sigmac * c);
                fonCalc.setVar("SigmaF", dati.sigmaf * c);
                fonCalc.setVar("Ktens", Math.Round(dati.Ktens, 2));
                fonCalc.setVar("VerificaSigma", dati.combTens);

                fonCalc.setVar("M1fess", dati.M1fess * d);
                fonCalc.setVar("Wk", dati.Wk);
                fonCalc.setVar("Wlim", dati.wlim);
                fonCalc.setVar("Kfess", Math.Round(dati.Kfess, 2));
                fonCalc.setVar("VerificaFess", dati.combFess);

                component.addNewObject(fonCalc);
            }

            // The downslope foundation rows are filled exactly like the upslope ones.
            matCount = m.getResFondazioneValleCount();
            for (int i = 1; i <= matCount; i++)
            {
                Muro.MensolaRes dati = m.getDatiFondazioneValle(i);

                csiFondazioneValleMuroSostegno fonCalc = new csiFondazioneValleMuroSostegno(component);
                fonCalc.createDataRow(true);
                fonCalc.setDefault();
                fonCalc.setVar("z", Math.Round(dati.z, 2));
                fonCalc.setVar("M", Math.Round(dati.Mmax * d, 2));
                fonCalc.setVar("T", Math.Round(dati.T * d, 2));
                fonCalc.setVar("B", Math.Round(dati.B, 2));
                fonCalc.setVar("H", Math.Round(dati.H, 2));

                fonCalc.setVar("Afinf", Math.Round(dati.Afinf, 2));
                fonCalc.setVar("Afsup", Math.Round(dati.Afsup, 2));
                fonCalc.setVar("Mu", Math.Round(dati.Mu * d, 2));

                fonCalc.setVar("Kfls", Math.Round(dati.Kpf, 2));
                fonCalc.setVar("Kt", Math.Round(dati.Kt, 2));
                fonCalc.setVar("VerificaFls", dati.combSLUpf);
                fonCalc.setVar("VerificaT", dati.combSLUt);
                fonCalc.setVar("Tu", Math.Round(dati.Tu * d, 2));

                fonCalc.setVar("Mtens", dati.Mtens * d);
                fonCalc.setVar("SigmaC", dati.sigmac * c);
                fonCalc.setVar("SigmaF", dati.sigmaf * c);
                fonCalc.setVar("Ktens", Math.Round(dati.Ktens, 2));
                fonCalc.setVar("VerificaSigma", dati.combTens);

                fonCalc.setVar("M1fess", dati.M1fess * d);
                fonCalc.setVar("Wk", dati.Wk);
                fonCalc.setVar("Wlim", dati.wlim);
                fonCalc.setVar("Kfess", Math.Round(dati.Kfess, 2));
                fonCalc.setVar("VerificaFess", dati.combFess);

                component.addNewObject(fonCalc);
            }
        }

        #endregion
    }

}
