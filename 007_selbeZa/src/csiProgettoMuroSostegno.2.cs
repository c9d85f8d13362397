/*
 * Drives the design and check of one retaining wall. It offers the wall's commands and editable
 * options, generates default load combinations and reinforcement bars, and runs the check. The
 * check builds a `Muro` model from the wall geometry, soil strata, materials, bars, combinations
 * and loads, then writes the results back as objects. Two static members carry shared state:
 * `_ListofCombinazioni` feeds the combination drop-down, and `muri` caches each computed `Muro`
 * under the wall name. `selectCombinazione` reads that cache to rebuild the stem and foundation
 * result rows. `calculate` stops with an exception until materials, bars, combinations, seismic
 * options and limit-state options exist. `selectCombinazione` does nothing for a wall until
 * `calculate` has stored that wall's model in `muri`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace selbeZa
{
    /// <summary>
    /// `isSingle` returns true, so one project object of this type exists per component. It always
    /// works on wall number 1 through `getMuroSostegno`.
    /// </summary>
    public class csiProgettoMuroSostegno : csiObject
    {
        /// <summary>
        /// Static, so every instance and the nested converter share it. It stays null until some
        /// instance runs `init`. `init` refills it from the "Nome" column of the `murocombma` view,
        /// and `objStringConverter` serves it as the choices for a property named "Combinazione".
        /// </summary>
        public static string[] _ListofCombinazioni = null;

        private const string catArmature = "B) Armature";
        private const string catArmatureCalcolo = "B.1) Armature di calcolo";
        private const string catArmatureFuoriCalcolo = "B.2) Armature fuori calcolo";
        private const string catCombinazioni = "C) Combinazioni";
        private const string catInviluppo = "I) Inviluppo";

        /// <summary>
        /// Cache of computed wall models keyed by the wall's `Nome`. It is static, so two
        /// components whose walls share a name also share one entry. `calculate` reuses an entry
        /// for the same name and overwrites it only after a run gets past `Muro.Calculate`.
        /// `selectCombinazione` reads it to rebuild result rows.
        /// </summary>
        public static Dictionary<string, Muro> muri = new Dictionary<string, Muro>();
        

        #region CONVERTER

        //tipo conversione per visualizzare il combobox
        private class objStringConverter : StringConverter
        {

            /// <summary>
            /// Returning true makes the property grid offer a drop-down for properties that use
            /// this converter.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Exclusive values mean the grid accepts only an entry from the list, not free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Only a property whose descriptor is named "Combinazione" gets the shared list. For
            /// any other property this returns null, so no choices are offered.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Combinazione"))
                    return new StandardValuesCollection(_ListofCombinazioni);
                else
                    return null;
            }
        }

        #endregion

        /// <summary>
        /// This constructor passes index 0 and skips `init`, so neither the shared combination list
        /// nor the two NTC tables are touched.
        /// </summary>
        public csiProgettoMuroSostegno(csiComponent component) : base(component, 0) { }

        /// <summary>
        /// Unlike the single-argument constructor, this one runs `init` immediately, which
        /// refreshes the shared static list for every instance.
        /// </summary>
        public csiProgettoMuroSostegno(csiComponent component, int index) : base(component, index)
        {
            this.init();
        }

        /// <summary>
        /// `bInit` lets callers create the object without the `init` side effects, for example when
        /// only reading stored values.
        /// </summary>
        public csiProgettoMuroSostegno(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
                this.init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }

        /// <summary>
        /// Runs the base initialisation first so the stored variables exist before they are read.
        /// It then refreshes the shared combination list and seeds the two NTC tables when they
        /// have no stored content.
        /// </summary>
        public override void init()
        {
            base.init();

            // The current array goes in and the returned array replaces it, so the static field
            // always holds whatever `fillStringList` produced last.
            _ListofCombinazioni =
                component.fillStringList(_ListofCombinazioni, (int)viewType.murocombma, "Nome", false);

            // A stored value of "0" or an empty string counts as no table yet. The table built
            // from an empty input is then serialized back into the hidden property, so later edits
            // always start from a parsed table.
            if (tab2_5_I.Equals("0") || tab2_5_I.Equals(""))
                tab2_5_I = NTC08.getDataTab2_5_I(NTC08.getTableTab2_5_I(""));

            if (tab2_6_I.Equals("0") || tab2_6_I.Equals(""))
                tab2_6_I = NTC08.getDataTab2_6_I(NTC08.getTableTab2_6_I(""));
        }

        public override string objectName()
        {
            return "ProgettoMuroSostegno";
        }

        public override int csiType()
        {
            return (int)typeObjectKeyword.PROGETTOMUROSOSTEGNO;
        }

        public override bool isSingle()
        {
            return true;
        }

        /// <summary>
        /// For the "Committente" and "Progettista" fields it opens a list selector and returns the
        /// chosen entry's `Nominativo`. If the selection comes back null the field is set to an
        /// empty string. Any other field gets its incoming value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Progettista"))
            {
                csiAnagrafica anag = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 100, "", true);
                if (!object.Equals(anag, null))
                    return anag.Nominativo;
                else
                    return "";

            }
            else
                return value;
        }

        #region COMANDI

        /// <summary>
        /// Builds the command set each time it is called; `ExecuteAction` calls it again to map an
        /// action number back to a title. Titles are the dictionary keys, so they must be unique,
        /// because `Dictionary.Add` throws on a duplicate key.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> items = new Dictionary<string, csiActionCommand>();

            csiActionCommand command = new csiActionCommand(component, this);
            command.cmd = (int)behaviorsProcess.comboPreCalc;
            command.ot_type = (int)typeObjectKeyword.COMBINAZIONIGEO;
            command.icon = (int)iconProject.combinazioni;
            command.title = "Combinazioni GEO";
            command.bDataEditView = true;
            items.Add(command.title, command);

            command = new csiActionCommand(component, this);
            command.cmd = (int)behaviorsProcess.changeCommand;
            command.ot_type = (int)typeObjectKeyword.MURO_NTC18STATILIMITE;
            command.icon = (int)iconProject.NTCopzioni;
            command.title = "Stati limite";
            command.bDataEditView = true;
            items.Add(command.title, command);

            command = new csiActionCommand(component, this);
            // A command handled by this object takes the 1-based slot it will occupy, here 2 + 1 =
            // 3. Reordering the `Add` calls changes the numbers these commands send.
            command.cmd = items.Count + 1;
            command.bSend2obj = true;
            command.bDataTreeView = false;
            command.bDataEditView = true;
            command.icon = (int)iconProject.NTCopzioni;
            command.title = "Coefficienti di sicurezza combinazioni";
            items.Add(command.title, command);

            command = new csiActionCommand(component, this);
            command.cmd = (int)behaviorsProcess.changeCommand;
            command.ot_type = (int)typeObjectKeyword.MURO_NTC18_SISMAMURI;
            command.objID = 1;
            command.icon = (int)iconProject.NTCsisma;
            command.title = "Sisma";
            command.bDataEditView = true;
            items.Add(command.title, command);

            command = new csiActionCommand(component, this);
            command.cmd = (int)behaviorsProcess.changeCommand;
            command.ot_type = (int)typeObjectKeyword.OPZIONIMATERIALI;
            command.objID = 1;
            command.icon = (int)iconProject.NTCmateriali;
            command.title = "Materiali";
            command.bDataEditView = true;
            items.Add(command.title, command);

            command = new csiActionCommand(component, this);
            command.bSend2obj = true;
            // With five commands already added this gets cmd 6. "Genera armature" below gets 7 and
            // "Calcola" gets 9.
            command.cmd = items.Count + 1;
            command.ot_type = this.csiType();
            command.objID = this.ID;
            command.icon = (int)iconProject.genera;
            command.title = "Genera combinazioni risultanti";
            command.bDataEditView = true;
            command.bCADView = true;
            items.Add(command.title, command);

            command = new csiActionCommand(component, this);
            command.bSend2obj = true;
            command.cmd = items.Count + 1;
            command.ot_type = this.csiType();
            command.objID = this.ID;
            command.icon = (int)iconProject.wall;
            command.title = "Genera armature";
            command.bDataEditView = true;
            command.bCADView = true;
            items.Add(command.title, command);

            command = new csiActionCommand(component, this);
            command.cmd = (int)behaviorsProcess.comboPreCalc;
            command.ot_type = (int)typeObjectKeyword.MURO_COMBMA;
            command.icon = (int)iconProject.combinazioni;
            command.title = "Combinazioni";
            command.bDataEditView = true;
            command.bCADView = true;
            command.bDisabledMode = true;
            // Grid columns for the combination list, separated by semicolons. "Analisi" and
            // "Verifica" are the fields `calculate` reads from each combination.
            command.columns = "Nome;Disabilitato;Analisi;Verifica;Combinazione";
            items.Add(command.title, command);

            command = new csiActionCommand(component, this);
            command.bSend2obj = true;
            command.cmd = items.Count + 1;
            command.ot_type = this.csiType();
            command.objID = this.ID;
            command.icon = (int)iconProject.calcola;
            command.title = "Calcola";
            command.bDataEditView = true;
            command.bCADView = true;
            items.Add(command.title, command);

            return items;
        }

        /// <summary>
        /// Resolves the action number to a command title first, then dispatches on that title. The
        /// recalc action is tested before any title, so it works even when no command matches.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmd = component.getCommandKey(getCommands(), action);

            if (action == (int)behaviorsProcess.recalc)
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
                // `calculate` reports missing inputs by throwing `ApplicationException`. Catching
                // here turns those into a message box, and `checkMessages` still runs to show what
                // was logged before the failure.
                component.clearMessages();
                try
                {
                    csiActionCommand.ExecuteProcess(component, this, "Verifica", this.calculate);
                }
                catch (Exception ex)
                {
                    csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + ex.Message);
                }
                component.checkMessages("Calcolo Muro");
                return true;
            }
            else if (cmd.Equals("Genera armature"))
            {
                // The order matters: `generaArmature` first replaces every bar with four default
                // bars, and `updateArmature` then recomputes their lengths and anchorages from the
                // wall's `Muro` geometry.
                generaArmature();
                updateArmature();
                return true;
            }
            else if (cmd.Equals("Genera combinazioni risultanti"))
            {
                // Wipes the existing combinations and writes the default set of 27.
                generaCombinazioni();
                return true;
            }
            else if (cmd.Contains("combinazioni"))
            {
                // The hidden string is parsed into a table for editing. It is serialized back only
                // when the data sheet reports a confirmed edit. The branch returns true either
                // way, so the base class never sees this command.
                DataTable data = NTC08.getTableTab2_5_I(tab2_5_I);
                if (data != null)
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", data, null))
                    {
                        tab2_5_I = NTC08.getDataTab2_5_I(data);
                    }
                return true;
            }
            else if (cmd.Contains("azioni"))
            {
                DataTable data = NTC08.getTableTab2_6_I(tab2_6_I);
                if (data != null)
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", data, null))
                    {
                        tab2_6_I = NTC08.getDataTab2_6_I(data);
                    }
                return true;
            }
            // Any command not matched above goes to the base class.
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }


        #endregion

        #region Accessori

        /// <summary>
        /// Always fetches wall number 1 of type `MURO` and casts it, so every method here works on
        /// that single wall.
        /// </summary>
        public csiMuroSostegno getMuroSostegno()
        {
            return (csiMuroSostegno)component.getObject((int)typeObjectKeyword.MURO, 1);
        }

        /// <summary>
        /// Before switching to the load view, it prepares the template used for new loads. The
        /// template is linked to the wall with a "type.ID" key, so for wall ID 1 the link is
        /// "&lt;type&gt;.1". `calculate` later filters loads by that same link.
        /// </summary>
        public void VisualizzaCarichi()
        {
            csiMuroSostegno mr = getMuroSostegno();
            csiCarico carico = (csiCarico)component.getObject((int)typeObjectKeyword.CARICOLINEAREORIZZ);
            if (!object.Equals(carico, null))
            {
                carico.createDataRow(false);
                carico.init();
                carico.setDefault();
                carico.Link = mr.csiType().ToString() + "." + mr.ID.ToString();
                component.setDefaultObject(carico);
            }

            // `setPosizioni` is static on `csiCarico`, so these two positions apply to every load
            // view until something resets them. `calculate` recognises exactly these two strings.
            csiCarico.setPosizioni(new string[] { "PianoCampagna", "Paramento" });

            csiActionCommand command = new csiActionCommand(component, this);
            command.cmd = (int)behaviorsProcess.comboPreCalc;
            command.ot_type = (int)typeObjectKeyword.CARICOLINEAREORIZZ;
            command.title = "Carichi";
            command.bDataEditView = true;
            command.bCADView = true;
            command.icon = (int)iconProject.carichi;
            command.bRO = true;
            component.switchCommand(command);
        }

        /// <summary>
        /// Prepares the bar template and the allowed bar types and positions, then opens the bar
        /// view filtered by the wall's link. The command is owned by the wall object, not by this
        /// project object.
        /// </summary>
        public void VisualizzaArmature()
        {
            csiMuroSostegno mr = getMuroSostegno();
            csiFerroCA ferro = (csiFerroCA)component.getObject((int)typeObjectKeyword.FERROCA);
            if (!object.Equals(ferro, null))
            {
                ferro.createDataRow(false);
                ferro.init();
                ferro.setDefault();
                ferro.Link = mr.csiType().ToString() + "." + mr.ID.ToString();
                component.setDefaultObject(ferro);
            }

            csiFerroCA.setTipoFerri(new string[] { "diritto verticale", "diritto orizzontale" });
            // These four position strings are the only ones that `updateArmature` and `calculate`
            // act on.
            csiFerroCA.setPosizioni(new string[] { "ParamentoMonte", "ParamentoValle", "FondazioneSuperiore", "FondazioneInferiore" });

            csiActionCommand command = new csiActionCommand(component, mr);
            command.cmd = (int)behaviorsProcess.linkedCommand;
            command.ot_type = (int)typeObjectKeyword.FERROCA;
            command.bRO = true;
            command.link = mr.csiType().ToString() + "." + mr.ID.ToString();
            command.title = "Armature";
            command.bDataEditView = true;
            command.bCADView = true;
            command.icon = (int)iconProject.armature;
            component.switchCommand(command);
        }

        #endregion

        #region Proprietà

        /// <summary>
        /// Hidden flag. `calculate` sets it false on entry and back to true only on its last step,
        /// so any early return or exception leaves it false.
        /// </summary>
        [Browsable(false)]
        public bool IsCalc
        {
            get { return getVarB("IsCalc"); }
            set { setVar("IsCalc", value); }
        }


        [DisplayName("% Spinta passiva"), Description("Percentuale di spinta passiva da considerare nel calcolo[%]"), Category("A) Generale")]
        public double SpintaPassiva
        {
            get { return getVarD("SpintaPassiva"); }
            set { setVar("SpintaPassiva", value); }
        }


        /***** B) ARMATURE ********/
        [DisplayName("Copriferro"), Description("Copriferro"), Category(catArmature), SdM(uSdM.cm, uSdM.inch)]
        public int Copr
        {
            // Concrete cover in cm. It is subtracted twice, once for each end, from every bar
            // length in cm. With a cover of 4, a 350 cm length becomes 342.
            get { return getVarI("Copr"); }
            set { setVar("Copr", value); }
        }

        /// <summary>
        /// Anchorage length as a count of bar diameters. It is converted to a length as `Lancor *
        /// Diametro / 10`: 40 diameters of a 16 mm bar give 40 * 16 / 10 = 64 cm.
        /// </summary>
        [DisplayName("Lunghezza di ancoraggio"), Description("Lunghezza di ancoraggio [num.diametri]"), Category(catArmature)]
        public int Lancor
        {
            get { return getVarI("Lancor"); }
            set { setVar("Lancor", value); }
        }

        /***** B.1) ARMATURE DI CALCOLO ********/
        [DisplayName("Diametro staffe paramento"), Description("Diametro staffe del paramento"), Category(catArmatureCalcolo), SdM(uSdM.mm, uSdM.inch)]
        public int DstaffeParam
        {
            // The stirrup diameters and spacings in this group reach `Muro` only for walls whose
            // `Tipo` does not contain "gravità". They go through `setArmatureTaglioParamento` and
            // `setArmatureTaglioFondazione`.
            get { return getVarI("DstaffeParam"); }
            set { setVar("DstaffeParam", value); }
        }

        [DisplayName("Passo staffe paramento"), Description("Passo staffe del paramento"), Category(catArmatureCalcolo), SdM(uSdM.cm, uSdM.inch)]
        public int PassoStaffeParam
        {
            get { return getVarI("PassoStaffeParam"); }
            set { setVar("PassoStaffeParam", value); }
        }

        [DisplayName("Diametro staffe fondazione"), Description("Diametro staffe della fondazione"), Category(catArmatureCalcolo), SdM(uSdM.mm, uSdM.inch)]
        public int DstaffeFondaz
        {
            get { return getVarI("DstaffeFondaz"); }
            set { setVar("DstaffeFondaz", value); }
        }

        [DisplayName("Passo staffe fondazione"), Description("Passo staffe della fondazione"), Category(catArmatureCalcolo), SdM(uSdM.cm, uSdM.inch)]
        public int PassoStaffeFondaz
        {
            get { return getVarI("PassoStaffeFondaz"); }
            set { setVar("PassoStaffeFondaz", value); }
        }

        /***** B.2) ARMATURE FUORI CALCOLO ********/
        [DisplayName("Diametro ripartitori"), Description("Diametro ferri ripartitori"), Category(catArmatureFuoriCalcolo), SdM(uSdM.mm, uSdM.inch)]
        public int Drip
        {
            // `Drip`, `PassoRip`, `Dleg` and `Nleg` are passed with `Copr` and `Lancor` to
            // `setOpzioniArmature` in that order, again only for walls that are not gravity walls.
            get { return getVarI("Drip"); }
            set { setVar("Drip", value); }
        }

        [DisplayName("Passo ripartitori"), Description("Passo ferri ripartitori"), Category(catArmatureFuoriCalcolo), SdM(uSdM.cm, uSdM.inch)]
        public int PassoRip
        {
            get { return getVarI("PassoRip"); }
            set { setVar("PassoRip", value); }
        }

        [DisplayName("Diametro legature"), Description("Diametro legature"), Category(catArmatureFuoriCalcolo), SdM(uSdM.mm, uSdM.inch)]
        public int Dleg
        {
            get { return getVarI("Dleg"); }
            set { setVar("Dleg", value); }
        }

        [DisplayName("Numero legature"), Description("Numero di legature a metro lineare"), Category(catArmatureFuoriCalcolo)]
        public int Nleg
        {
            get { return getVarI("Nleg"); }
            set { setVar("Nleg", value); }
        }

        [DisplayName("Sicurezza a scorrimento"), Description("Coefficiente di sicurezza a scorrimento"), Category(catInviluppo), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ktt
        {
            // Read-only in the grid. `calculate` writes the smallest sliding factor found over all
            // "scorrimento" combinations. A value of 1000 means no such combination returned a
            // result.
            get { return getVarD("ktt"); }
        }

        [DisplayName("Sicurezza a ribaltamento"), Description("Coefficiente di sicurezza a ribaltamento Mstab/Mrib"), Category(catInviluppo), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double krr
        {
            // Minimum overturning factor over all "ribaltamento" combinations, written by
            // `calculate`. It starts at 1000, which is also the value left when there are no
            // results.
            get { return getVarD("krr"); }
        }

        [DisplayName("Sicurezza portanza"), Description("Coefficiente di portanza qlim/N"), Category(catInviluppo), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double kqq
        {
            // Minimum bearing factor over all "portanza" combinations. It defaults to 1000 in the
            // same way.
            get { return getVarD("kqq"); }
        }

        [DisplayName("Sicurezza globale"), Description("Coefficiente di stabilità globale"), Category(catInviluppo), TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double kStab
        {
            // Minimum global-stability factor over all "stabilità globale" combinations. It
            // defaults to 1000 in the same way.
            get { return getVarD("kStab"); }
        }

        [Browsable(false)]
        public string tab2_5_I
        {
            // Serialized form of the table edited by the tab 2.5.I command. `init` seeds it when
            // it is empty or "0".
            get { return getVarS("tab2_5_I"); }
            set { setVar("tab2_5_I", value); }
        }

        [Browsable(false)]
        public string tab2_6_I
        {
            // Serialized form of the table edited by the tab 2.6.I command, seeded by `init` in
            // the same way.
            get { return getVarS("tab2_6_I"); }
            set { setVar("tab2_6_I", value); }
        }

        #endregion


        /// <summary>
        /// Property-change hook. Only cover and anchorage changes trigger a bar update, because
        /// they are the only properties here that feed bar lengths and anchorages. It returns false
        /// in every case.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("Lancor") || name.Equals("Copr"))
                updateArmature();

            return false;
        }

        /// <summary>
        /// Inizializza tutte le combinazioni di carico per la verifica del muro
        /// </summary>
        public void generaCombinazioni()
        {
            // Clearing first makes repeated runs replace the set rather than add to it. The nine
            // checks are written once for the static case and once each for the "sismica+" and
            // "sismica-" cases, 27 rows in all. `calculate` matches the check strings exactly:
            // "scorrimento", "ribaltamento", "portanza" and "stabilità globale". It also searches
            // them for "strutturale", "tensioni" and "fessurazione".
            component.clearData((int)typeObjectKeyword.MURO_COMBMA);

            csiCombinazioneMuroSostegno.add(component, "Statica1", "ribaltamento", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica2", "scorrimento", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica3", "portanza", "statica", "SLU_A1_M1_R3");
            csiCombinazioneMuroSostegno.add(component, "Statica4", "SLU strutturale", "statica", "SLU_strutturale");
            csiCombinazioneMuroSostegno.add(component, "Statica5", "stabilità globale", "statica", "SLU_A2_M2_R2");
            csiCombinazioneMuroSostegno.add(component, "Statica6", "fessurazione QPERM", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica7", "fessurazione FREQ", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica8", "tensioni QPERM", "statica", "Base");
            csiCombinazioneMuroSostegno.add(component, "Statica9", "tensioni RARA", "statica", "Base");
            // In the seismic sets the last argument is "SLV_R3" for the three foundation checks,
            // "SLV_R2" for global stability and "Base" for the rest. In the static set each check
            // has its own value.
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
        /// Removes every bar in the component, not only those linked to this wall. It then adds
        /// four 16 mm bars, one per position, each with quantity 1. Sizes here come straight from
        /// the wall dimensions in metres converted to cm.
        /// </summary>
        public void generaArmature()
        {
            csiMuroSostegno mr = getMuroSostegno();
            csiFerroCA ferro = null;

            component.clearData((int)typeObjectKeyword.FERROCA);

            // `b` is the stem height plus the thicker inner foundation depth, and `l` is the full
            // base length. With `HParam` 3, `HiMonte` 0.5 and `HiValle` 0.4, `b` = 3.5.
            double b = mr.HParam + Math.Max(mr.HiMonte, mr.HiValle);
            double l = mr.LMonte + mr.LValle + mr.LsParam;
            int bex = 16;
            string link = mr.csiType().ToString() + "." + mr.ID.ToString();

            // Length in cm less the cover at both ends, written as "length;angle", where 90 means
            // vertical. With `b` = 3.5 and a cover of 4 this gives "342;90".
            double layy = b * 100 - 2 * this.Copr;
            ferro = csiFerroCA.add(component, link, "Pos2", "ParamentoValle", "diritto verticale", 1, bex, layy.ToString() + ";90", "Pos.");
            ferro.Lanc = Lancor * ferro.Diametro / 10;
            ferro.Ancoraggio1 = "100;0";
            // Anchorages use the same "length;angle" format in cm and degrees.
            ferro.Ancoraggio2 = (mr.LsParam * 100).ToString() + ";0";

            layy = b * 100 - 2 * this.Copr;
            ferro = csiFerroCA.add(component, link, "Pos1", "ParamentoMonte", "diritto verticale", 1, bex, layy.ToString() + ";90", "Pos.");
            ferro.Lanc = Lancor * ferro.Diametro / 10;
            ferro.Ancoraggio1 = (mr.LsParam * 100).ToString() + ";180";
            ferro.Ancoraggio2 = (mr.LsParam * 100).ToString() + ";180";

            // The foundation bars run horizontally at angle 0 across the whole base length `l`.
            // Their ends are hooked down (-90) on the upper bar and up (90) on the lower bar, by
            // the inner foundation depths.
            layy = l * 100 - 2 * this.Copr;
            ferro = csiFerroCA.add(component, link, "Pos3", "FondazioneSuperiore", "diritto orizzontale", 1, bex, layy.ToString() + ";0", "Pos.");
            ferro.Lanc = Lancor * ferro.Diametro / 10;
            ferro.Ancoraggio1 = (mr.HiValle * 100).ToString() + ";-90";
            ferro.Ancoraggio2 = (mr.HiMonte * 100).ToString() + ";-90";

            layy = l * 100 - 2 * this.Copr;
            ferro = csiFerroCA.add(component, link, "Pos4", "FondazioneInferiore", "diritto orizzontale", 1, bex, layy.ToString() + ";0", "Pos.");
            ferro.Lanc = Lancor * ferro.Diametro / 10;
            ferro.Ancoraggio1 = (mr.HiValle * 100).ToString() + ";90";
            ferro.Ancoraggio2 = (mr.HiMonte * 100).ToString() + ";90";
        }

        /// <summary>
        /// Recomputes each bar's anchorage length, main segment (`Len0`) and end anchorages from
        /// the vertices of the wall's `Muro` model. Distances are in cm and angles in degrees.
        /// Segments are joined as "dist;ang" pairs, and a two-segment anchorage reads
        /// "d1;a1;d2;a2".
        /// </summary>
        public void updateArmature()
        {
            double dist = 0;
            double ang1 = 0;
            double dist2 = 0;
            double ang2 = 0;
            double dist3 = 0;
            double ang3 = 0;
            csiMuroSostegno mr = getMuroSostegno();
            Muro m = mr.getMuro();
            csiObject[] ff = component.getObjects((int)typeObjectKeyword.FERROCA);

            // When the component has no bars, `getObjects` can return null and nothing is updated.
            if (!object.Equals(ff, null))
            {
                for (int i = 1; i <= ff.Length; i++)
                {
                    csiFerroCA ferro = (csiFerroCA)ff[i - 1];

                    // Updated for every bar, whatever its position, so a cover or anchorage change
                    // reaches bars in any position.
                    ferro.Lanc = Lancor * ferro.Diametro / 10;

                    if (ferro.Posizione.Equals("ParamentoValle"))
                    {
                        dist = m.getDistVertici(100, 4, uSdM.cm) - 2 * Copr;
                        ang1 = m.getInclVertici(100, 4, uSdM.grado_sd);

                        // The "0" format rounds to a whole number with no decimal separator, so
                        // 341.6 cm is written as "342".
                        ferro.Len0 = dist.ToString("0") + ";" + ang1.ToString("0");

                        dist = m.getDistVertici(100, 8, uSdM.cm);
                        ang1 = m.getInclVertici(1, 8, uSdM.grado_sd);
                        ferro.Ancoraggio1 = dist.ToString("0") + ";" + ang1.ToString("0");

                        // The second anchorage has two segments. The first runs at 0 degrees along
                        // the vertex 4–5 edge, less the cover; the second follows the 5–101 edge
                        // at that edge's own slope.
                        dist = m.getDistVertici(4, 5, uSdM.cm) - 2 * Copr;
                        ang1 = 0;
                        dist2 = m.getDistVertici(5, 101, uSdM.cm);
                        ang2 = m.getInclVertici(5, 101, uSdM.grado_sd);

                        ferro.Ancoraggio2 = dist.ToString("0") + ";" + ang1.ToString("0") + ";" + dist2.ToString("0") + ";" + ang2.ToString("0");
                    }
                    else if (ferro.Posizione.Equals("ParamentoMonte"))
                    {
                        dist = m.getDistVertici(101, 5, uSdM.cm) - 2 * Copr;
                        ang1 = m.getInclVertici(101, 5, uSdM.grado_sd);

                        ferro.Len0 = dist.ToString("0") + ";" + ang1.ToString("0");

                        dist = m.getDistVertici(101, 1, uSdM.cm);
                        ang1 = m.getInclVertici(8, 1, uSdM.grado_sd);
                        ferro.Ancoraggio1 = dist.ToString("0") + ";" + ang1.ToString("0");

                        // This mirrors the downhill stem bar, walking the same edges in reverse.
                        // The first segment is fixed at 180 degrees.
                        dist = m.getDistVertici(5, 4, uSdM.cm) - 2 * Copr;
                        ang1 = 180;
                        dist2 = m.getDistVertici(4, 100, uSdM.cm);
                        ang2 = m.getInclVertici(4, 100, uSdM.grado_sd);

                        ferro.Ancoraggio2 = dist.ToString("0") + ";" + ang1.ToString("0") + ";" + dist2.ToString("0") + ";" + ang2.ToString("0");
                    }
                    else if (ferro.Posizione.Equals("FondazioneInferiore"))
                    {
                        // The lower foundation bar spans vertices 1 to 8 less the cover. Each end
                        // anchorage is a vertical 90-degree rise followed by a segment that
                        // follows the slope of the adjacent foundation edge.
                        dist = m.getDistVertici(1, 8, uSdM.cm) - 2 * Copr;
                        ang1 = m.getInclVertici(1, 8, uSdM.grado_sd);

                        ferro.Len0 = dist.ToString("0") + ";" + ang1.ToString("0");

                        dist = m.getDistVertici(1, 2, uSdM.cm);
                        ang1 = 90;
                        dist2 = m.getDistVertici(2, 3, uSdM.cm);
                        ang2 = m.getInclVertici(2, 3, uSdM.grado_sd);

                        ferro.Ancoraggio1 = dist.ToString("0") + ";" + ang1.ToString("0") + ";" + dist2.ToString("0") + ";" + ang2.ToString("0");


                        dist = m.getDistVertici(7, 8, uSdM.cm);
                        ang1 = 90;
                        ang2 = m.getInclVertici(6, 7, uSdM.grado_sd);
                        dist2 = m.getDistVertici(6, 7, uSdM.cm);

                        ferro.Ancoraggio2 = dist.ToString("0") + ";" + ang1.ToString("0") + ";" + dist2.ToString("0") + ";" + ang2.ToString("0");


                    }
                    else if (ferro.Posizione.Equals("FondazioneSuperiore"))
                    {

                        // The upper foundation bar depends on the foundation shape. A straight
                        // foundation gets one main length through vertices 2, 3, 6 and 7, with
                        // downward hooks at both ends. A pseudo-symmetric foundation gets a
                        // three-segment main length, and its anchorages are left as they were. Any
                        // other shape leaves this bar with only `Lanc` updated.
                        if (m.isFondazioneDiritta())
                        {

                            // This overload takes a list of vertices; the cover is removed once at
                            // each end of the whole path.
                            dist = m.getDistVertici(new int[] { 2, 3, 6, 7 }, uSdM.cm) - 2 * Copr;
                            ang1 = m.getInclVertici(2, 7, uSdM.grado_sd);

                            ferro.Len0 = dist.ToString("0") + ";" + ang1.ToString("0");

                            dist = m.getDistVertici(1, 2, uSdM.cm);
                            ang1 = -90;
                            dist2 = m.getDistVertici(1, 8, uSdM.cm) - 2 * Copr;
                            ang2 = m.getInclVertici(1, 8, uSdM.grado_sd);

                            ferro.Ancoraggio1 = dist.ToString("0") + ";" + ang1.ToString("0") + ";" + dist2.ToString("0") + ";" + ang2.ToString("0");

                            dist = m.getDistVertici(7, 8, uSdM.cm);
                            ang1 = -90;
                            dist2 = m.getDistVertici(1, 8, uSdM.cm) - 2 * Copr;
                            ang2 = m.getInclVertici(1, 8, uSdM.grado_sd);

                            ferro.Ancoraggio2 = dist.ToString("0") + ";" + ang1.ToString("0") + ";" + dist2.ToString("0") + ";" + ang2.ToString("0");
                        }
                        else if (m.isFondazionePseudoSimmetrica())
                        {
                            dist = m.getDistVertici(2, 3, uSdM.cm) - 2 * Copr;
                            ang1 = m.getInclVertici(2, 3, uSdM.grado_sd);

                            dist2 = m.getDistVertici(3, 6, uSdM.cm) - 2 * Copr;
                            ang2 = m.getInclVertici(3, 6, uSdM.grado_sd);

                            dist3 = m.getDistVertici(6, 7, uSdM.cm) - 2 * Copr;
                            ang3 = m.getInclVertici(6, 7, uSdM.grado_sd);

                            // Three "dist;ang" pairs, each shortened by twice the cover, trace the
                            // top face of the foundation.
                            ferro.Len0 = dist.ToString("0") + ";" + ang1.ToString("0") + ";" + dist2.ToString("0") + ";" + ang2.ToString("0") + ";" + dist3.ToString("0") + ";" + ang3.ToString("0");
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Checks that every input exists, builds and runs a `Muro` model, then copies the results
        /// back. Missing inputs throw `ApplicationException`. A malformed combination or a failure
        /// inside `Muro.Calculate` returns false instead. On success the model is cached in `muri`,
        /// the envelope is selected for display, and `IsCalc` becomes true.
        /// </summary>
        public bool calculate()
        {
            component.clearMessages();

            component.addMessage("******** VERIFICA MURO ********");
            this.IsCalc = false;
            csiParameter.ParametersList res = null;
            csiCombinazioneMuroSostegno comb = null;

            component.addMessage("#MATERIALI");
            csiOpzioniMateriali mtr = (csiOpzioniMateriali)component.getObject((int)typeObjectKeyword.OPZIONIMATERIALI, 1);
            if (mtr == null)
                throw new ApplicationException("Materiali non disponibili");
            if (mtr.Calcestruzzo == null)
                throw new ApplicationException("Calcestruzzo non assegnato");
            if (mtr.Acciaio == null)
                throw new ApplicationException("Acciaio non assegnato");


            csiMuroSostegno mr = getMuroSostegno();

            // These counts cover every bar and combination in the component. A gravity wall
            // therefore still needs at least one bar to pass, even though bars are read below only
            // for walls that are not gravity walls.
            if (component.getDataCount((int)typeObjectKeyword.FERROCA) == 0)
                throw new ApplicationException("Armature non presenti");

            if (component.getDataCount((int)typeObjectKeyword.MURO_COMBMA) == 0)
                throw new ApplicationException("Combinazioni non presenti");

            csiNTC18SismaMuri sis = (csiNTC18SismaMuri)component.getObject((int)typeObjectKeyword.MURO_NTC18_SISMAMURI, 1);
            if (sis == null)
                throw new ApplicationException("Opzioni sismiche non presenti");

            csiNTC18StatiLimite sl = (csiNTC18StatiLimite)component.getObject((int)typeObjectKeyword.MURO_NTC18STATILIMITE, 1);
            if (sl == null)
                throw new ApplicationException("Opzioni stati limite non presenti");

            component.addMessage("#TERRENO");

            // The uphill soil is the survey whose `Nome` equals the wall's `TerrenoMonte`.
            csiSondaggio ter = (csiSondaggio)component.getObject((int)typeObjectKeyword.SONDAGGIO, "Nome", mr.TerrenoMonte);
            if (ter == null)
                throw new ApplicationException("Terreno di monte non presente");

            Muro mur = null;
            // A model cached for the same wall name is reused. `init(true)` runs in both cases
            // before any setter below.
            if (!muri.TryGetValue(mr.Nome, out mur))
                mur = new Muro(true);
            mur.init(true);



            // The test is a case-sensitive search for "gravità". A `Tipo` containing it selects
            // type 1 (gravity); anything else selects type 0 (reinforced-concrete cantilever). The
            // same test gates the foundation geometry, the bars and the combination filter below.
            if (!mr.Tipo.Contains("gravità"))
            {
                mur.setTipoMuro(0);
                component.addMessage("Muro a mensola in c.a.");
            }
            else
            {
                mur.setTipoMuro(1);
                component.addMessage("Muro a gravità");
            }

            if (ter.Falda)
            {
                // The water height comes from the model's stem and embedment heights minus the
                // water-table depth. For example, 3 + 0.5 − 2 = 1.5.
                mur.hw = mur.Hpar + mur.Hestm - ter.Zw;
                component.addMessage("Falda a " + ter.Zw.ToString() + " m");
            }
            else
                component.addMessage("Falda assente");

            // The material names chosen in the options are looked up in the "Calcestruzzi" and
            // "Acciai" catalogues. A name with no catalogue entry stops the run.
            csiTipo tipocls = component.getTipo("Calcestruzzi", mtr.Calcestruzzo);
            if (tipocls != null)
                mur.Cls = tipocls.getParameters();
            else
                throw new ApplicationException("Materiale calcestruzzo non assegnato");

            csiTipo tipoacc = component.getTipo("Acciai", mtr.Acciaio);
            if (tipoacc != null)
                mur.Acciaio = tipoacc.getParameters();
            else
                throw new ApplicationException("Materiale acciaio non assegnato");

            component.addMessage("#GEOMETRIA");

            mur.setGeometriaParamento(mr.HParam, mr.LsParam, mr.InclVParam, mr.InclMParam);

            // A cantilever wall passes both heel and toe depths and the foundation slope. A
            // gravity wall passes only the toe depth and the two lengths.
            if (!mr.Tipo.Contains("gravità"))
                mur.setGeometriaFondazione(mr.HeValle, mr.HiValle, mr.LValle, mr.HeMonte, mr.HiMonte, mr.LMonte, mr.InclFond);
            else
                mur.setGeometriaFondazione(mr.HeValle, mr.LValle, mr.LMonte);

            if (mr.DenteFondazione)
            {
                mur.setGeometriaSperone(mr.HDente, mr.BDente);
                component.addMessage("Dente di fondazione presente");
            }
            else
                component.addMessage("Dente di fondazione non presente");

            if (mr.Gradone)
            {
                mur.setGeometriaGradone(mr.HGradone, mr.SGradone);
                component.addMessage("Gradone presente");
            }
            else
                component.addMessage("Gradone non presente");

            if (mr.Pali)
            {
                component.addMessage("Pali presenti");
                mur.bPali = mr.Pali;
                mur.LPali = mr.LungPali;
                mur.nFilePali = mr.NumFilePali;
                mur.DiamPali = mr.DiamPali;
                mur.iPaliX = mr.IntXPali;
                mur.iPaliY = mr.IntYPali;
                // The pile offset and alignment are set only for a positive stagger; otherwise
                // `alignPali` keeps whatever the model already holds.
                if (mr.SfasamentoPali > 0)
                {
                    mur.alignPali = 1;
                    mur.deltaXPali = mr.SfasamentoPali;
                }
            }
            else
                component.addMessage("Pali non presenti");

            csiStratoTerreno str = null;
            csiObject[] st = component.getObjects((int)viewType.terreno, "Sondaggio", ter.Nome);
            // The survey must have at least one stratum. `updateQuote` is called on the first
            // stratum before any `hf` value is read.
            if (st == null || st.Length == 0)
                throw new ApplicationException("Strati di terreno non presenti");

            str = (csiStratoTerreno)st[0];
            str.updateQuote();

            // Depth down to the foundation base: the stem height plus the largest of the four
            // foundation depths. For example, 3 + max(0.5, 0.4, 0.6, 0.5) = 3.6.
            double hmax = mr.HParam + Math.Max(Math.Max(mr.HeMonte, mr.HeValle),Math.Max(mr.HiMonte, mr.HiValle));

            mur.Strati.Clear();
            for (int i = 1; i <= st.Length; i++)
            {
                str = (csiStratoTerreno)st[i - 1];

                double sm;
                // Each stratum is cut at `hmax`, and the loop stops after the first stratum that
                // reaches it. With `hmax` 3.6 and strata (`hf` 0, `s` 2) and (`hf` 2, `s` 3), the
                // thicknesses are 2 and 1.6, and any deeper strata are ignored.
                if (str.hf + str.s < hmax)
                    sm = str.s;
                else
                    sm = hmax-str.hf;

                // With a foundation key the key height is added to every stratum passed on, not
                // only the last one.
                if (mr.DenteFondazione)
                    sm += mr.HDente;

                // Unit weight is divided by 10 and cohesion multiplied by 0.1 before going to
                // `Muro`. Friction angles pass through unchanged.
                mur.Strati.Add(new Muro.StratoTerreno(sm, (str.gamma / 10), (str.c * 0.1), str.fi, str.delta));

                if (str.hf + str.s >= hmax)
                {
                    break;
                }
            }


           // The stratum at depth `hmax` becomes the foundation soil. If none is found there, the
           // run stops.
           str = ter.getStratoByZ(hmax);
            if (str == null)
                throw new ApplicationException("Strato di terreno non presente in fondazione");

            mur.StratoFond = new Muro.StratoTerreno(str.s, (str.gamma / 10), (str.c * 0.1), str.fi, str.delta);

            if (!mr.Tipo.Contains("gravità"))
            {

                component.addMessage("Definizione armature");
                mur.Ferri.Clear();

                // Only enabled bars linked to this wall are passed. A position outside the four
                // known strings is skipped silently.
                csiObject[] fc = component.getObjects((int)typeObjectKeyword.FERROCA, "Link", mr.getLink());
                if (fc != null && fc.Length > 0)
                {
                    foreach (csiObject o in fc)
                    {
                        csiFerroCA f = (csiFerroCA)o;
                        if (f.Disabilitato)
                            continue;

                        // `y` is the first `Len0` segment converted from cm to m. A bar stored as
                        // "342;90" gives 3.42.
                        double y = (f.getLen0()[0].ro / 100);

                        if (f.Posizione.Equals("ParamentoMonte"))
                            mur.Ferri.Add(new Muro.Ferro(f.getLink(), Muro.PosFerro.paramentoMonte, f.Qta, f.Diametro, y));
                        else if (f.Posizione.Equals("ParamentoValle"))
                            mur.Ferri.Add(new Muro.Ferro(f.getLink(), Muro.PosFerro.paramentoValle, f.Qta, f.Diametro, y));
                        else if (f.Posizione.Equals("FondazioneSuperiore"))
                            mur.Ferri.Add(new Muro.Ferro(f.getLink(), Muro.PosFerro.FondazioneSup, f.Qta, f.Diametro, y));
                        else if (f.Posizione.Equals("FondazioneInferiore"))
                            mur.Ferri.Add(new Muro.Ferro(f.getLink(), Muro.PosFerro.FondazioneInf, f.Qta, f.Diametro, y));
                    }
                }

                mur.setOpzioniArmature(Copr, Lancor, Drip, PassoRip, Dleg, Nleg);
                mur.setArmatureTaglioParamento(true, DstaffeParam, PassoStaffeParam);
                mur.setArmatureTaglioFondazione(true, DstaffeFondaz, PassoStaffeFondaz);
                mur.setOpzioniFessurazione(sl.SLF_ambiente, sl.SLF_armatura);
                mur.setOpzioniSLUMateriali(sl.SLU_fcd, sl.SLU_fsd);
            }

                // Combinations come from the same `murocombma` view that feeds the drop-down list.
                // A disabled combination is skipped. An enabled combination with no parameters
                // logs an error linked to it and ends the run with false rather than an exception.
                component.addMessage("#COMBINAZIONI DI CARICO");
            csiObject[] co = null;
            co = component.getObjects((int)viewType.murocombma);
            if (co != null && co.Length > 0)
            {
                foreach (csiObject o in co)
                {
                    comb = (csiCombinazioneMuroSostegno)o;

                    if (!comb.Disabilitato)
                    {
                        csiParameter.ParametersList cmb = comb.getParameters();
                        if (cmb.dati.Count == 0)
                        {
                            component.addError(new csiObjectMsgLink("Combinazione di carico non corretta: " + comb.Nome, comb.getLinkName()));
                            return false;
                        }

                        // `&&` binds tighter than `||`. A cantilever wall therefore takes every
                        // enabled combination, while a gravity wall drops the structural, stress
                        // and cracking checks.
                        if (!mr.Tipo.Contains("gravità") || !comb.Verifica.Contains("strutturale") && !comb.Verifica.Contains("tensioni") && !comb.Verifica.Contains("fessurazione"))
                            mur.addCombinazione(comb.Nome, comb.Verifica, comb.Analisi, cmb, sis.getParameters());

                    }
                }
            }

            // This covers both cases: every combination disabled, and a gravity wall whose enabled
            // combinations were all filtered out above.
            if (mur.getCombinazioneCount() == 0)
                throw new ApplicationException("Tutte le combinazioni sono disabilitate");

            component.addMessage("#CARICHI UNIFORMI");
            // Only enabled, non-zero loads linked to this wall are passed, each as a permanent
            // action with its value divided by 10. The four position-and-shape pairs are mutually
            // exclusive; any other pair is ignored.
            csiObject[] crc = component.getObjects((int)typeObjectKeyword.CARICOLINEAREORIZZ, "Link", mr.getLink());
            if (crc != null && crc.Length > 0)
            {
                foreach (csiObject o in crc)
                {
                    csiCarico c = (csiCarico)o;
                    if (c.Disabilitato || c.Valore == 0)
                        continue;

                    if (c.Posizione.Equals("PianoCampagna") && c.Forma.Equals("carico uniforme"))
                        mur.Carichi.Add(new Muro.Carico(Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.uniforme, c.Condizione, c.Valore / 10, 0, 0));
                    if (c.Posizione.Equals("Paramento") && c.Forma.Equals("forza orizzontale"))
                        mur.Carichi.Add(new Muro.Carico(Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.forza_orizzontale, c.Condizione, c.Valore / 10, 0, 0));
                    if (c.Posizione.Equals("Paramento") && c.Forma.Equals("forza verticale"))
                        mur.Carichi.Add(new Muro.Carico(Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.forza_verticale, c.Condizione, c.Valore / 10, 0, 0));
                    if (c.Posizione.Equals("Paramento") && c.Forma.Equals("coppia"))
                        mur.Carichi.Add(new Muro.Carico(Muro.TipoAzione.permanente_str, Muro.TipoFormaCarico.coppia, c.Condizione, c.Valore / 10, 0, 0));
                }
            }


            component.addMessage("#VERIFICA");
            // A failure inside the model is shown and logged here, and the run returns false
            // instead of throwing, so `IsCalc` stays false.
            try
            {
                mur.Calculate();
            }
            catch (Exception ex)
            {
                csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + ex.Message);
                component.addError("Errore di calcolo: " + ex.Message);

                return false;
            }


            // The log goes to the temp folder, named after the active file with ".log" appended.
            // It is written again once the results have been copied.
            mur.SaveLog(component.getTempPath() + component.getActiveFileName((int)fileKind.Xfile) + ".log");

            // These start at 1000 and only ever decrease, so each holds the minimum `k` over its
            // check. If no combination of that check returns a result, 1000 remains.
            double dks = 1000;
            double dkqq = 1000;
            double dkrr = 1000;
            double dkStab = 1000;


            if (co != null && co.Length > 0)
            {
                foreach (csiObject o in co)
                {
                    comb = (csiCombinazioneMuroSostegno)o;
                    // Every combination is reset first, so one without results (`res` null) keeps
                    // no values from an earlier run.
                    comb.reset();
                    res = mur.getParametersCombinazione(comb.Nome);

                    // Forces and loads are multiplied by 10, the reverse of the divisions applied
                    // on input. Coefficients, `AltezzaC`, `Rd` and `Ed` are copied unscaled.
                    const double fm = 10.0;

                    if (res != null)
                    {
                        comb.setVar("ka", res.get("ka", 0));
                        comb.setVar("ksisma", res.get("ksisma", 0));
                        comb.setVar("Gm", res.get("Gm", 0) * fm);
                        comb.setVar("Ppt", res.get("Ppt", 0) * fm);
                        comb.setVar("Ppq", res.get("Ppq", 0) *fm);
                        comb.setVar("InerziaGmV", res.get("InerziaGmV", 0) *fm);
                        comb.setVar("InerziaPptV", res.get("InerziaPptV", 0) *fm);
                        comb.setVar("InerziaGmH", res.get("InerziaGmH", 0) *fm);
                        comb.setVar("InerziaPptH", res.get("InerziaPptH", 0) *fm);
                        comb.setVar("SpintaT_H", res.get("SpintaT_H", 0) *fm);
                        comb.setVar("SpintaQ_H", res.get("SpintaQ_H", 0) *fm);
                        comb.setVar("SpintaC_H", res.get("SpintaC_H", 0) *fm);
                        comb.setVar("SpintaN_H", res.get("SpintaN_H", 0) *fm);
                        comb.setVar("SpintaA_H", res.get("SpintaA_H", 0) *fm);
                        comb.setVar("SpintaW_H", res.get("SpintaW_H", 0) *fm);
                        comb.setVar("SpintaS_H", res.get("SpintaS_H", 0) *fm);
                        comb.setVar("SpintaG_H", res.get("SpintaG_H", 0) *fm);
                        comb.setVar("SpintaT_V", res.get("SpintaT_V", 0) *fm);
                        comb.setVar("SpintaQ_V", res.get("SpintaQ_V", 0) *fm);
                        comb.setVar("SpintaC_V", res.get("SpintaC_V", 0) *fm);
                        comb.setVar("SpintaN_V", res.get("SpintaN_V", 0) *fm);
                        comb.setVar("SpintaA_V", res.get("SpintaA_V", 0) *fm);
                        comb.setVar("SpintaS_V", res.get("SpintaS_V", 0) *fm);
                        comb.setVar("SpintaG_V", res.get("SpintaG_V", 0) *fm);
                        comb.setVar("Snv", res.get("Snv", 0) *fm);
                        comb.setVar("Taglio", res.get("Taglio", 0) *fm);
                        comb.setVar("AltezzaC", res.get("AltezzaC", 0));
                        comb.setVar("Rd", res.get("Rd", 0));
                        comb.setVar("Ed", res.get("Ed", 0));


                        // Each combination's `k` is the safety factor that matches its check, and
                        // the running minimum for that check is updated. Sliding values of 1.8,
                        // 1.3 and 1.5 leave `dks` at 1.3. Checks not named here get no `k`.
                        if (comb.Verifica.Equals("scorrimento"))
                        {
                            comb.setVar("k", res.get("ktt", 0));
                            if (comb.getVarD("k") < dks)
                                dks = comb.getVarD("k");
                        }
                        else if (comb.Verifica.Equals("ribaltamento"))
                        {
                            comb.setVar("k", res.get("krr", 0));
                            if (comb.getVarD("k") < dkrr)
                                dkrr = comb.getVarD("k");
                        }
                        else if (comb.Verifica.Equals("portanza"))
                        {
                            comb.setVar("k", res.get("kqq", 0));
                            comb.setVar("QQ1", res.get("QQ1", 0) * fm);
                            comb.setVar("QQ2", res.get("QQ2", 0) * fm);
                            if (comb.getVarD("k") < dkqq)
                                dkqq = comb.getVarD("k");
                        }
                        else if (comb.Verifica.Equals("stabilità globale"))
                        {
                            comb.setVar("k", res.get("kStab", 0));
                            if (comb.getVarD("k") < dkStab)
                                dkStab = comb.getVarD("k");
                        }
                    }
                }
            }

            // For walls that are not gravity walls, the bar coordinates computed by the model are
            // saved back onto each bar object found through its link. A link that no longer
            // resolves is skipped.
            if (!mr.Tipo.Contains("gravità"))
            {
                foreach (Muro.Ferro f in mur.Ferri)
                {
                    csiFerroCA fc = (csiFerroCA)csiObjectLink.getCsiObject(component, f.link);
                    if (fc != null)
                        fc.saveCoords(0, f.getCoords());
                }
            }

            // Pile result rows are rebuilt from scratch each run, one per pile in the model, with
            // its forces and position.
            component.clearData((int)typeObjectKeyword.PALIMURIFONDAZIONE);

            for (int i = 1; i <= mur.Pali.Count; i++)
            {
                csiPaloMuroSostegno par = new csiPaloMuroSostegno(component);
                par.createDataRow(true);
                par.setDefault();
                par.N = mur.Pali[i - 1].N;
                par.T = mur.Pali[i - 1].T;
                par.Tx = mur.Pali[i - 1].Tx;
                par.Ty = mur.Pali[i - 1].Ty;
                par.x = mur.Pali[i - 1].x;
                par.y = mur.Pali[i - 1].y;
                par.filay = mur.Pali[i - 1].filay;

                component.addNewObject(par);

            }


            res = mur.getParametersCombinazione("Inviluppo");
            // The four minima go into the read-only grid properties. A check with no combinations
            // shows 1000.
            setVar("kStab", dkStab);
            setVar("ktt", dks);
            setVar("kqq", dkqq);
            setVar("krr", dkrr);

            try
            {
                mur.SaveLog(component.getTempPath() + component.getActiveFileName((int)fileKind.Xfile) + ".log");
                // The model is cached only after the second log write succeeds, and only then is
                // the envelope selected for display. Any exception in this block returns false and
                // leaves `IsCalc` false.
                muri[mr.Nome] = mur;
                selectCombinazione(this.component, mr.Nome, "Inviluppo");
                csiActionCommand.ShowMessage(component, this, "Calcolo eseguito con successo");
            }
            catch
            {
                return false;
            }

            this.IsCalc = true;

            return true;
        }

        /// <summary>
        /// Static, so a caller can show a stored combination without a project instance. If the
        /// wall name is not in `muri` it returns before clearing anything. Otherwise it replaces
        /// the stem, uphill foundation and downhill foundation result rows with the chosen
        /// combination's values.
        /// </summary>
        public static void selectCombinazione(csiComponent component, string NomeMuro, string NomeComb)
        {
            Muro mur = null;
            // `fm` scales forces and moments by 10 and `fs` scales stresses by 0.1. A moment of
            // 12.345 is stored as 123.45.
            const double fm = 10.0;
            const double fs = 0.1;

            if (!muri.TryGetValue(NomeMuro, out mur))
                return;

            component.clearData((int)typeObjectKeyword.PARAMENTOMSOSTEGNO);
            component.clearData((int)typeObjectKeyword.FONDAZIONEMONTEMSOSTEGNO);
            component.clearData((int)typeObjectKeyword.FONDAZIONEVALLEMSOSTEGNO);

            mur.SelectCombinazione(NomeComb);

            int cnt = mur.getResParamentoCount();
            // Row indexes run from 1 to the count the model reports, matching the 1-based getters.
            for (int i = 1; i <= cnt; i++)
            {
                Muro.MensolaRes rp = mur.getDatiParamento(i);
                csiParamentoMuroSostegno pr = new csiParamentoMuroSostegno(component);
                pr.createDataRow(true);
                pr.setDefault();

                // Most values are rounded to two decimals. `Mtens`, `Ntens`, the stresses,
                // `M1fess`, `Wk` and `Wlim` are stored without rounding.
                pr.setVar("z", Math.Round(rp.z, 2));
                pr.setVar("p", Math.Round(rp.p, 2));
                pr.setVar("M", Math.Round(rp.Mmax * fm, 2));
                pr.setVar("T", Math.Round(rp.T * fm, 2));
                pr.setVar("N", Math.Round(rp.Nmax * fm, 2));
                pr.setVar("B", Math.Round(rp.B, 2));
                pr.setVar("H", Math.Round(rp.H, 2));
                pr.setVar("Afinf", Math.Round(rp.Afinf, 2));
                pr.setVar("Afsup", Math.Round(rp.Afsup, 2));
                pr.setVar("Mu", Math.Round(rp.Mu * fm, 2));
                pr.setVar("Nu", Math.Round(rp.Nu * fm, 2));
                pr.setVar("Kfls", Math.Round(rp.Kpf, 2));
                pr.setVar("Kt", Math.Round(rp.Kt, 2));
                pr.setVar("VerificaFls", rp.combSLUpf);
                pr.setVar("VerificaT", rp.combSLUt);
                pr.setVar("Tu", Math.Round(rp.Tu * fm, 2));
                pr.setVar("Mtens", rp.Mtens * fm);
                pr.setVar("Ntens", rp.Ntens * fm);
                pr.setVar("SigmaC", rp.sigmac * fs);
                pr.setVar("SigmaF", rp.sigmaf * fs);
                pr.setVar("Ktens", Math.Round(rp.Ktens, 2));
                pr.setVar("VerificaSigma", rp.combTens);
                pr.setVar("M1fess", rp.M1fess * fm);
                pr.setVar("Wk", rp.Wk);
                pr.setVar("Wlim", rp.wlim);
                pr.setVar("Kfess", Math.Round(rp.Kfess, 2));
                pr.setVar("VerificaFess", rp.combFess);

                component.addNewObject(pr);
            }

            // The foundation rows have the same columns as the stem rows, minus `p`, `N`, `Nu` and
            // `Ntens`.
            cnt = mur.getResFondazioneMonteCount();
            for (int i = 1; i <= cnt; i++)
            {
                Muro.MensolaRes rp = mur.getDatiFondazioneMonte(i);
                csiFondazioneMonteMuroSostegno pr = new csiFondazioneMonteMuroSostegno(component);
                pr.createDataRow(true);
                pr.setDefault();

                pr.setVar("z", Math.Round(rp.z, 2));
                pr.setVar("M", Math.Round(rp.Mmax * fm, 2));
                pr.setVar("T", Math.Round(rp.T * fm, 2));
                pr.setVar("B", Math.Round(rp.B, 2));
                pr.setVar("H", Math.Round(rp.H, 2));
                pr.setVar("Afinf", Math.Round(rp.Afinf, 2));
                pr.setVar("Afsup", Math.Round(rp.Afsup, 2));
                pr.setVar("Mu", Math.Round(rp.Mu * fm, 2));
                pr.setVar("Kfls", Math.Round(rp.Kpf,2));
                pr.setVar("Kt", Math.Round(rp.Kt,2));
                pr.setVar("VerificaFls", rp.combSLUpf);
                pr.setVar("VerificaT", rp.combSLUt);
                pr.setVar("Tu", Math.Round(rp.Tu * fm,2));
                pr.setVar("Mtens", rp.Mtens * fm);
                pr.setVar("SigmaC", rp.sigmac * fs);
                pr.setVar("SigmaF", rp.sigmaf * fs);
                pr.setVar("Ktens", Math.Round(rp.Ktens, 2));
                pr.setVar("VerificaSigma", rp.combTens);
                pr.setVar("M1fess", rp.M1fess * fm);
                pr.setVar("Wk", rp.Wk);
                pr.setVar("Wlim", rp.wlim);
                pr.setVar("Kfess", Math.Round(rp.Kfess, 2));
                pr.setVar("VerificaFess", rp.combFess);
                component.addNewObject(pr);
            }


            // The downhill foundation rows are filled exactly like the uphill ones, from the
            // model's downhill results.
            cnt = mur.getResFondazioneValleCount();
            for (int i = 1; i <= cnt; i++)
            {
                Muro.MensolaRes rp = mur.getDatiFondazioneValle(i);
                csiFondazioneValleMuroSostegno pr = new csiFondazioneValleMuroSostegno(component);
                pr.createDataRow(true);
                pr.setDefault();

                pr.setVar("z", Math.Round(rp.z, 2));
                pr.setVar("M", Math.Round(rp.Mmax * fm, 2));
                pr.setVar("T", Math.Round(rp.T * fm, 2));
                pr.setVar("B", Math.Round(rp.B, 2));
                pr.setVar("H", Math.Round(rp.H, 2));
                pr.setVar("Afinf", Math.Round(rp.Afinf, 2));
                pr.setVar("Afsup", Math.Round(rp.Afsup, 2));
                pr.setVar("Mu", Math.Round(rp.Mu * fm, 2));
                pr.setVar("Kfls", Math.Round(rp.Kpf, 2));
                pr.setVar("Kt", Math.Round(rp.Kt, 2));
                pr.setVar("VerificaFls", rp.combSLUpf);
                pr.setVar("VerificaT", rp.combSLUt);
                pr.setVar("Tu", Math.Round(rp.Tu * fm, 2));
                pr.setVar("Mtens", rp.Mtens * fm);
                pr.setVar("SigmaC", rp.sigmac * fs);
                pr.setVar("SigmaF", rp.sigmaf * fs);
                pr.setVar("Ktens", Math.Round(rp.Ktens, 2));
                pr.setVar("VerificaSigma", rp.combTens);
                pr.setVar("M1fess", rp.M1fess * fm);
                pr.setVar("Wk", rp.Wk);
                pr.setVar("Wlim", rp.wlim);
                pr.setVar("Kfess", Math.Round(rp.Kfess, 2));
                pr.setVar("VerificaFess", rp.combFess);
                component.addNewObject(pr);
            }

        }


    }


}
