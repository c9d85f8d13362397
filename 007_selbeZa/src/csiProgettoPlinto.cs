/*
 * Holds the settings of a footing design project as named variables, offers its editing and
 * calculation commands, and runs the footing check. getCommands builds the command menu, and
 * ExecuteAction maps a chosen command key to a viewer, a generator, a table editor or calculate.
 * calculate reads materials, seismic and limit-state options, the footing geometry, the soil
 * strata and the enabled load combinations into a Plinto model and runs it. It then writes each
 * combination's results back onto that combination and caches the model in the static plinti
 * dictionary under the footing name. _ListofCombinazioni and plinti are static, so every instance
 * of this class shares them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;
using System.Drawing.Design;

namespace selbeZa
{
    /// <summary>
    /// Project object for a single footing. Every property is stored through getVar/setVar under
    /// its own name, and the type id 3327 identifies it to the host component.
    /// </summary>
    public class csiProgettoPlinto : csiObject
    {
        /// <summary>
        /// Names from the data table with id 501, the same table that generaCombinazioni clears and
        /// refills. init refreshes it, and objStringConverter offers it as the choices for the
        /// property named "Combinazione".
        /// </summary>
        public static string[] _ListofCombinazioni = null;

        // categorie
        const string catArmature = "B) Armature";
        /// <summary>
        /// Property grid category names. The letter-and-number prefixes order the groups in the
        /// grid.
        /// </summary>
        const string catArmatureCalcolo = "B.1) Armature di calcolo";
        const string catArmatureFuoriCalcolo = "B.2) Armature fuori calcolo";
        const string catCombinazioni = "C) Combinazioni";
        const string catInviluppo = "I) Inviluppo";

        /// <summary>
        /// Passes index 0 to the base and skips init, so the combination list and the coefficient
        /// tables are not prepared by this constructor.
        /// </summary>
        public csiProgettoPlinto(csiComponent component) : base(component, 0) { }
        public csiProgettoPlinto(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        /// <summary>
        /// Lets the caller skip init, for example when the object is only needed to read stored
        /// values.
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
        /// After the base init, reloads the shared combination name list and puts the default NTC08
        /// tables into tab2_5_I and tab2_6_I when they are empty or "0". Tables the user has
        /// already edited are left as they are.
        /// </summary>
        public override void init()
        {
            base.init();
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 501, "Nome", false);

            // Both "0" and the empty string count as never set. Passing "" to the table builder
            // and serializing the result gives the default contents.
            if (tab2_5_I.Equals("0") || tab2_5_I.Equals(""))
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
            return 3327;
        }
        /// <summary>
        /// Marks the project as a single object per model.
        /// </summary>
        public override bool isSingle() { return true; }

        /// <summary>
        /// Called for a field's lookup button. For Committente and Progettista it opens a list
        /// picker over csiAnagrafica records and returns the chosen Nominativo, or an empty string
        /// if nothing is picked. Any other field gets its current value back unchanged.
        /// </summary>
        public override string find(object sender, string varname, string value)
        {
            if (varname.Equals("Committente") || varname.Equals("Progettista"))
            {
                csiAnagrafica r = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", csiAnagrafica.objectType, "", true);
                if (!object.Equals(r, null)) return r.Nominativo;
                else return "";
            }
            return value;
        }

        /// <summary>
        /// Builds a fresh menu on every call, keyed by title. Two commands with the same title
        /// would make Dictionary.Add throw. ExecuteAction looks up the key of the chosen action in
        /// this menu, so a title used as a key there must stay the same in both places.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> dict = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = csiGruppoCombinazioni.objectType;
            cmd.icon = IconLibrary.iEDIT;
            cmd.title = "Combinazioni GEO";
            cmd.bDataEditView = true;

            dict.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = csiNTC18StatiLimite.objectType;
            cmd.icon = IconLibrary.iADDSIDE;
            cmd.title = "Stati limite";
            cmd.bDataEditView = true;

            dict.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            // Numbered from the entries added so far. Two commands come before it, so it gets 3,
            // and bSend2obj sends it back to this object's ExecuteAction.
            cmd.cmd = dict.Count + 1;
            cmd.bSend2obj = true;
            cmd.bDataTreeView = false;
            cmd.bDataEditView = true;
            cmd.icon = IconLibrary.iADDSIDE;
            cmd.title = "Coefficienti di sicurezza combinazioni";

            dict.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = csiNTC18Sisma.objectType;
            cmd.objID = 1;
            cmd.icon = IconLibrary.iSPHTNK;
            cmd.title = "Sisma";
            cmd.bDataEditView = true;

            dict.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 6;
            cmd.ot_type = csiOpzioniMateriali.objectType;
            cmd.objID = 1;
            cmd.icon = IconLibrary.iPARAMETERS;
            cmd.title = "Materiali";
            cmd.bDataEditView = true;

            dict.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.cmd = 1;
            cmd.ot_type = csiCombinazionePlinto.objectType;
            cmd.icon = IconLibrary.iEDIT;
            cmd.title = "Combinazioni";
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.bDisabledMode = true;
            // Columns shown in the combination grid, in this order.
            cmd.columns = "Nome;Disabilitato;Analisi;Verifica;Combinazione";

            dict.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            // Six commands come before it, so "Calcola" gets 7. It points at this object's own
            // type and ID.
            cmd.cmd = dict.Count + 1;
            cmd.ot_type = this.csiType();
            cmd.objID = this.ID;
            cmd.icon = IconLibrary.iCALC;
            cmd.title = "Calcola";
            cmd.bDataEditView = true;
            cmd.bCADView = true;

            dict.Add(cmd.title, cmd);

            return dict;
        }
        /// <summary>
        /// Gets the title for the action from getCommands, then handles it. Action 99 is a field
        /// change and goes to recalc before any title check. The rest are matched by exact title,
        /// then by substring. Anything not handled here goes to the base class.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (action == 99)
            {
                // param3 carries the name of the changed field.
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

            // Messages are cleared first so that only this run's output is shown. A calculation
            // exception is shown as a message box instead of propagating.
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

            if (key.Equals("Genera armature"))
            {
                generaArmature();
                // Armature are regenerated first, and then their anchorage lengths are recomputed
                // from Lancor.
                updateArmature();
                return true;
            }
            // Has to come before the substring test below, because this title also contains
            // "combinazioni".
            if (key.Equals("Genera combinazioni risultanti"))
            {
                generaCombinazioni();
                return true;
            }

            // Substring match, so "Coefficienti di sicurezza combinazioni" lands here. The table
            // is decoded from tab2_5_I and shown in a data sheet. It is serialized back only when
            // ShowDataSheet returns true, so cancelling keeps the stored string.
            if (key.Contains("combinazioni"))
            {
                DataTable dtCombinazioni;
                dtCombinazioni = NTC08.getTableTab2_5_I(tab2_5_I);
                if (dtCombinazioni != null)
                {
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", dtCombinazioni))
                        tab2_5_I = NTC08.getDataTab2_5_I(dtCombinazioni);
                }
                return true;
            }
            // "combinazioni" itself contains "azioni", so this test must stay after the
            // combinazioni test or it would take those keys. It edits tab2_6_I in the same way.
            if (key.Contains("azioni"))
            {
                DataTable dtAzioni;
                dtAzioni = NTC08.getTableTab2_6_I(tab2_6_I);
                if (dtAzioni != null)
                {
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", dtAzioni))
                        tab2_6_I = NTC08.getDataTab2_6_I(dtAzioni);
                }
                return true;
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Returns the footing with object ID 1. Callers read its link and dimensions without a
        /// null check, so that footing must exist.
        /// </summary>
        public csiPlinto getPlinto()
        {
            return (csiPlinto)component.getObject(csiPlinto.objectType, 1);
        }

        /// <summary>
        /// Prepares the load view. The default template for new loads is linked to the footing, and
        /// the allowed positions are limited to "Pilastro". The view then switches to the load list
        /// in read-only mode.
        /// </summary>
        public void VisualizzaCarichi()
        {
            csiPlinto plinto = getPlinto();

            csiCarico g = (csiCarico)component.getObject(csiCarico.objectType);
            if (g != null)
            {
                g.createDataRow(false);
                g.init();
                g.setDefault();
                g.Link = plinto.getLink();
                component.setDefaultObject(g);
            }
            // Static setter, so the position list also applies to load objects created elsewhere.
            csiCarico.setPosizioni(new string[] { "Pilastro" });

            csiActionCommand c = new csiActionCommand(component, this);
            c.cmd = 1;
            c.ot_type = csiCarico.objectType;
            c.title = "Carichi";
            c.bDataEditView = true;
            c.bCADView = true;
            c.icon = IconLibrary.iLEAF;
            c.bRO = true;
            component.switchCommand(c);
        }
        /// <summary>
        /// Same pattern as VisualizzaCarichi for reinforcing bars. It restricts the bar types and
        /// positions, and opens command 54 owned by the footing and filtered by its link.
        /// </summary>
        public void VisualizzaArmature()
        {
            csiPlinto plinto = getPlinto();

            csiFerroCA g = (csiFerroCA)component.getObject(csiFerroCA.objectType);
            if (g != null)
            {
                g.createDataRow(false);
                g.init();
                g.setDefault();
                g.Link = plinto.getLink();
                component.setDefaultObject(g);
            }
            csiFerroCA.setTipoFerri(new string[] { "diritto verticale", "diritto orizzontale" });
            csiFerroCA.setPosizioni(new string[] { "ParamentoMonte", "ParamentoValle", "FondazioneSuperiore", "FondazioneInferiore" });

            csiActionCommand c = new csiActionCommand(component, plinto);
            c.cmd = 54;
            c.ot_type = csiFerroCA.objectType;
            c.bRO = true;
            c.link = plinto.getLink();
            c.title = "Armature";
            c.bDataEditView = true;
            c.bCADView = true;
            c.icon = IconLibrary.iBAR;
            component.switchCommand(c);
        }

        /// <summary>
        /// Hidden flag that calculate clears at the start and sets only after a full successful
        /// run. Any early return or exception leaves it false.
        /// </summary>
        [Browsable(false)]
        public bool IsCalc
        {
            get { return getVarB("IsCalc"); }
            set { setVar("IsCalc", value); }
        }

        // Dati generali
        [DisplayName("% Spinta passiva"), Description("Percentuale di spinta passiva da considerare nel calcolo[%]"), Category("A) Generale")]
        public double SpintaPassiva { get { return getVarD("SpintaPassiva"); } set { setVar("SpintaPassiva", value); } }

        // armature
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Copriferro"), Description("Copriferro"), Category(catArmature)]
        public int Copr { get { return getVarI("Copr"); } set { setVar("Copr", value); } }
        /// <summary>
        /// Anchorage length as a number of bar diameters. updateArmature multiplies it by each
        /// bar's diameter.
        /// </summary>
        [DisplayName("Lunghezza di ancoraggio"), Description("Lunghezza di ancoraggio [num.diametri]"), Category(catArmature)]
        public int Lancor { get { return getVarI("Lancor"); } set { setVar("Lancor", value); } }

        // armature di calcolo
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe paramento"), Description("Diametro staffe del paramento"), Category(catArmatureCalcolo)]
        public int DstaffeParam { get { return getVarI("DstaffeParam"); } set { setVar("DstaffeParam", value); } }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo staffe paramento"), Description("Passo staffe del paramento"), Category(catArmatureCalcolo)]
        public int PassoStaffeParam { get { return getVarI("PassoStaffeParam"); } set { setVar("PassoStaffeParam", value); } }
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe fondazione"), Description("Diametro staffe della fondazione"), Category(catArmatureCalcolo)]
        public int DstaffeFondaz { get { return getVarI("DstaffeFondaz"); } set { setVar("DstaffeFondaz", value); } }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo staffe fondazione"), Description("Passo staffe della fondazione"), Category(catArmatureCalcolo)]
        public int PassoStaffeFondaz { get { return getVarI("PassoStaffeFondaz"); } set { setVar("PassoStaffeFondaz", value); } }

        // armature fuori calcolo
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro ripartitori"), Description("Diametro ferri ripartitori"), Category(catArmatureFuoriCalcolo)]
        public int Drip { get { return getVarI("Drip"); } set { setVar("Drip", value); } }
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo ripartitori"), Description("Passo ferri ripartitori"), Category(catArmatureFuoriCalcolo)]
        public int PassoRip { get { return getVarI("PassoRip"); } set { setVar("PassoRip", value); } }
        // legature
        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro legature"), Description("Diametro legature"), Category(catArmatureFuoriCalcolo)]
        public int Dleg { get { return getVarI("Dleg"); } set { setVar("Dleg", value); } }
        [DisplayName("Numero legature"), Description("Numero di legature a metro lineare"), Category(catArmatureFuoriCalcolo)]
        public int Nleg { get { return getVarI("Nleg"); } set { setVar("Nleg", value); } }

        // Inviluppo combinazioni
        [DisplayName("Sicurezza a scorrimento"), Description("Coefficiente di sicurezza a scorrimento"), Category(csiProgettoPlinto.catInviluppo), TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        public double ktt { get { return getVarD("ktt"); } }
        [DisplayName("Sicurezza a ribaltamento"), Description("Coefficiente di sicurezza a ribaltamento Mstab/Mrib"), Category(csiProgettoPlinto.catInviluppo), TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        public double krr { get { return getVarD("krr"); } }
        [DisplayName("Sicurezza portanza"), Description("Coefficiente di portanza qlim/N"), Category(csiProgettoPlinto.catInviluppo), TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        public double kqq { get { return getVarD("kqq"); } }
        [DisplayName("Sicurezza globale"), Description("Coefficiente di stabilità globale"), Category(csiProgettoPlinto.catInviluppo), TypeConverter(typeof(selbeZa.edsLibraryDoubleConverter))]
        public double kStab { get { return getVarD("kStab"); } }

        // coefficienti parziali delle azioni da utilizzare per le combinazioni
        [Browsable(false)]
        public string tab2_5_I { get { return getVarS("tab2_5_I"); } set { setVar("tab2_5_I", value); } }
        /// <summary>
        /// Serialized NTC08 table 2.6.I, handled the same way as tab2_5_I.
        /// </summary>
        [Browsable(false)]
        public string tab2_6_I { get { return getVarS("tab2_6_I"); } set { setVar("tab2_6_I", value); } }

        /// <summary>
        /// Reacts to a changed field. A change to Lancor or Copr recomputes the anchorage length of
        /// every bar. It returns false in every case.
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
        /// Replaces the whole combination table (id 501) with 27 entries. For each of three load
        /// cases (statica, sismica+, sismica-), it adds nine checks: ribaltamento, scorrimento,
        /// portanza, SLU strutturale, stabilità globale, two fessurazione and two tensioni. Names
        /// end in "+" or "-" for the two seismic cases.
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
        /// <summary>
        /// Deletes every reinforcing bar object of the model.
        /// </summary>
        public void generaArmature()
        {
            csiPlinto g = getPlinto();

            component.clearData(csiFerroCA.objectType);

        }
        /// <summary>
        /// Sets each bar's Lanc to Lancor × Diametro / 10. With Lancor 40 and Diametro 16 this
        /// gives 40 × 16 / 10 = 64. Bars are visited in the order getObjects returns them, and a
        /// null result skips the loop.
        /// </summary>
        public void updateArmature()
        {
            csiPlinto g = getPlinto();

            csiObject[] objs = component.getObjects(csiFerroCA.objectType);
            if (objs != null)
            {
                for (int i = 1; i <= objs.Length; i++)
                {
                    csiFerroCA arm = (csiFerroCA)objs[i - 1];
                    arm.Lanc = Lancor * arm.Diametro / 10;
                }
            }
        }
        /// <summary>
        /// Runs the footing check and returns true on success. Missing materials, bars,
        /// combinations, seismic or limit-state options, or soil throw ApplicationException.
        /// Missing material types, missing strata, an empty combination and a model failure add an
        /// error and return false.
        /// </summary>
        public bool calculate()
        {
            component.clearMessages();
            component.addMessage("******** VERIFICA PLINTO ********");

            IsCalc = false;
            csiParameter.ParametersList p = null;
            csiCombinazionePlinto o = null;

            component.addMessage("#MATERIALI");
            csiOpzioniMateriali mat = (csiOpzioniMateriali)component.getObject(csiOpzioniMateriali.objectType, 1);
            if (mat == null)
                throw new ApplicationException("Materiali non disponibili");
            if (mat.Calcestruzzo == null)
                throw new ApplicationException("Calcestruzzo non assegnato");
            if (mat.Acciaio == null)
                throw new ApplicationException("Acciaio non assegnato");

            csiPlinto plinto = getPlinto();
            if (component.getDataCount(csiFerroCA.objectType) == 0)
                throw new ApplicationException("Armature non presenti");
            if (component.getDataCount(csiCombinazionePlinto.objectType) == 0)
                throw new ApplicationException("Combinazioni non presenti");

            // Seismic and limit-state options are looked up as object 1 of their types.
            csiNTC18Sisma sisma = (csiNTC18Sisma)component.getObject(csiNTC18Sisma.objectType, 1);
            if (sisma == null)
                throw new ApplicationException("Opzioni sismiche non presenti");
            csiNTC18StatiLimite slim = (csiNTC18StatiLimite)component.getObject(csiNTC18StatiLimite.objectType, 1);
            if (slim == null)
                throw new ApplicationException("Opzioni stati limite non presenti");
            component.addMessage("#TERRENO");
            // The survey is matched by its Nome against the footing's Terreno field.
            csiSondaggio sond = (csiSondaggio)component.getObject(csiSondaggio.objectType, "Nome", plinto.Terreno);
            if (sond == null)
                throw new ApplicationException("Terreno non presente");

            // Reuses the model cached for this footing name. TryGetValue sets p1 to null when the
            // name is absent, so a new model is created in that case. init resets it before it is
            // refilled.
            Plinto p1 = new Plinto(csiTaskManager.test);
            if (!plinti.TryGetValue(plinto.Nome, out p1))
            {
                p1 = new Plinto(csiTaskManager.test);
            }
            p1.init(csiTaskManager.test);

            // Material parameters come from the named types in the "Calcestruzzi" and "Acciai"
            // libraries.
            csiTipo tipo = component.getTipo("Calcestruzzi", mat.Calcestruzzo);
            if (tipo != null)
            {
                p1.matCls = tipo.getParameters();
            }
            else
            {
                component.addError("Materiale calcestruzzo non assegnato");
                return false;
            }
            tipo = component.getTipo("Acciai", mat.Acciaio);
            if (tipo != null)
            {
                p1.matFeB = tipo.getParameters();
            }
            else
            {
                component.addError("Materiale acciaio non assegnato");
                return false;
            }

            component.addMessage("#GEOMETRIA");
            p1.dadoLx = plinto.Lunghezza;
            p1.dadoLy = plinto.Larghezza;
            p1.dadoH = plinto.Spessore;
            p1.dadoR = plinto.Risega;
            p1.pilLx = plinto.LungPil;
            p1.pilLy = plinto.LargPil;
            p1.pilPosX = plinto.DxPil;
            p1.pilPosY = plinto.DyPil;
            p1.magSporg = plinto.Lmagrone;
            p1.magH = plinto.Hmagrone;

            csiStratoTerreno strato = null;
            csiObject[] objsStrato = component.getObjects(csiStratoTerreno.objectType, "Sondaggio", sond.Nome);
            if (objsStrato == null || objsStrato.Length == 0)
            {
                component.addError("Strati non presenti");
                return false;
            }
            // Only the first stratum's updateQuote is called, before all strata are copied in the
            // order returned.
            strato = (csiStratoTerreno)objsStrato[0];
            strato.updateQuote();
            p1.Strati.Clear();
            for (int i = 1; i <= objsStrato.Length; i++)
            {
                strato = (csiStratoTerreno)objsStrato[i - 1];
                // Unit weight and cohesion are divided by 10 on the way in. A gamma of 18 becomes
                // 1.8 and a c of 5 becomes 0.5. ca, fi, delta and hf pass unchanged, and the last
                // two values are zero.
                p1.Strati.Add(new Plinto.StratoTerreno(strato.hf, strato.gamma / 10.0, strato.fi, strato.delta, strato.c * 0.1, strato.ca, 0.0, 0.0));
            }

            component.addMessage("#COMBINAZIONI DI CARICO");
            csiObject[] objs = component.getObjects(csiCombinazionePlinto.objectType);
            if (objs != null && objs.Length > 0)
            {

                foreach (csiObject oo in objs)
                {
                    o = (csiCombinazionePlinto)oo;
                    // Disabled combinations are not sent to the model. A single enabled
                    // combination with no parameters stops the whole run.
                    if (!o.Disabilitato)
                    {
                        csiParameter.ParametersList pars = o.getParameters();
                        if (pars.dati.Count == 0)
                        {
                            component.addError("Combinazione di carico non corretta: " + o.Nome);
                            return false;
                        }
                        // Each combination gets its own parameters together with the project's
                        // seismic parameters.
                        p1.addCombinazione(o.Nome, o.Verifica, o.Analisi, pars, sisma.getParameters());
                    }
                }
            }
            // Also covers a null or empty combination list, since then nothing was added. This is
            // what makes the foreach over objs below safe.
            if (p1.getCombinazioneCount() == 0)
                throw new ApplicationException("Tutte le combinazioni sono disabilitate");

            component.addMessage("#CARICHI UNIFORMI");
            component.getObjects(csiCarico.objectType, "Link", plinto.getLink());

            component.addMessage("#VERIFICA");
            try
            {
                // On failure the error is shown, recorded, and the model log is written to the
                // temp path, named after the active file with the model extension and ".log".
                p1.calculate();
            }
            catch (Exception ex)
            {
                csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + ex.Message);
                component.addError("Errore di calcolo: " + ex.Message);
                p1.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
                return false;
            }

            // Running minima for each check type. Starting at 1000 lets the first result of each
            // kind replace the start value.
            double ktt = 1000.0, kqq = 1000.0, krr = 1000.0, kStab = 1000.0;
            foreach (csiObject oo in objs)
            {
                o = (csiCombinazionePlinto)oo;

                // Every combination is reset, disabled ones included. Results are written only
                // when the model returns parameters for its name.
                o.reset();
                p = p1.getParametersCombinazione(o.Nome);
                if (p != null)
                {
                    // Forces are multiplied by 10, the reverse of the division applied to the soil
                    // input. AltezzaC, Rd and Ed are copied unscaled.
                    double fK = 10;
                    o.setVar("Gm", p.get("Gm", 0.0) * fK);
                    o.setVar("Ppt", p.get("Ppt", 0.0) * fK);
                    o.setVar("InerziaGmV", p.get("InerziaGmV", 0.0) * fK);
                    o.setVar("InerziaPptV", p.get("InerziaPptV", 0.0) * fK);
                    o.setVar("InerziaGmH", p.get("InerziaGmH", 0.0) * fK);
                    o.setVar("InerziaPptH", p.get("InerziaPptH", 0.0) * fK);

                    o.setVar("Snv", p.get("Snv", 0.0) * fK);
                    o.setVar("Taglio", p.get("Taglio", 0.0) * fK);

                    o.setVar("AltezzaC", p.get("AltezzaC", 0.0));
                    o.setVar("Rd", p.get("Rd", 0.0));
                    o.setVar("Ed", p.get("Ed", 0.0));

                    // k holds the safety factor matching the combination's Verifica. Only portanza
                    // also stores QQ1 and QQ2. Structural, crack and stress checks get no k.
                    if (o.Verifica.Equals("scorrimento"))
                    {
                        o.setVar("k", p.get("ktt", 0.0));
                        if (o.getVarD("k") < ktt) ktt = o.getVarD("k");
                    }
                    else if (o.Verifica.Equals("ribaltamento"))
                    {
                        o.setVar("k", p.get("krr", 0.0));
                        if (o.getVarD("k") < krr) krr = o.getVarD("k");
                    }
                    else if (o.Verifica.Equals("portanza"))
                    {
                        o.setVar("k", p.get("kqq", 0.0));
                        o.setVar("QQ1", p.get("QQ1", 0.0) * fK);
                        o.setVar("QQ2", p.get("QQ2", 0.0) * fK);
                        if (o.getVarD("k") < kqq) kqq = o.getVarD("k");
                    }
                    else if (o.Verifica.Equals("stabilità globale"))
                    {
                        o.setVar("k", p.get("kStab", 0.0));
                        if (o.getVarD("k") < kStab) kStab = o.getVarD("k");
                    }

                }
            }

            // salva log e inviluppo
            try
            {
                // Any failure while saving the log, caching the model or selecting the envelope
                // returns false and leaves IsCalc false.
                p1.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
                // The indexer overwrites any earlier model for this footing name.
                plinti[plinto.Nome] = p1;

                csiProgettoPlinto.selectCombinazione(component, plinto.Nome, "Inviluppo");
            }
            catch
            {
                return false;
            }

            IsCalc = true;
            return true;
        }

        /// <summary>
        /// Looks up the model that calculate cached under the footing name. TryGetValue leaves
        /// plinto null when the name is absent.
        /// </summary>
        public static void selectCombinazione(csiComponent component, string NomePlinto, string NomeComb)
        {
            Plinto plinto = null;
            plinti.TryGetValue(NomePlinto, out plinto);
        }

        /// <summary>
        /// Calculated models keyed by footing name, shared by all instances and kept across
        /// calculations.
        /// </summary>
        public static Dictionary<string, Plinto> plinti = new Dictionary<string, Plinto>();

        /// <summary>
        /// Turns a string property into a closed drop-down. Only the property named "Combinazione"
        /// gets choices, taken from _ListofCombinazioni. Other properties get null.
        /// </summary>
        class objStringConverter : StringConverter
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
                // Uses the shared list as it was at the last init, so combinations added later
                // appear only after init runs again.
                if (context.PropertyDescriptor.Name.Equals("Combinazione"))
                    return new StandardValuesCollection(_ListofCombinazioni);
                return null;
            }
        }
    }
}
