/*
 * Drives the design check of a paratia stored in a csiComponent model. It exposes the design
 * options as property-grid values, offers a set of menu commands, and runs the calculation.
 * ExecuteAction turns a command number back into a title through getCommands and then dispatches
 * on that title, so the titles and the string tests must agree. calculate gathers materials,
 * seismic options, soil, geometry and the enabled load combinations from the component, passes
 * them to a Paratia solver, and writes each combination's results back onto its combination
 * object. Solved Paratia instances are cached by wall name in the static paratie dictionary, which
 * selectCombinazione reads; the combination-name converter also reads static state shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms.Design;

namespace selbeZa
{
    public class csiProgettoParatia : csiObject
    {
        /// <summary>
        /// Category texts for the property grid. The attributes below repeat the same texts as
        /// literals, so renaming a category means changing both places.
        /// </summary>
        private const string catArmature = "B) Armature";
        private const string catArmatureCalcolo = "B.1) Armature di calcolo";
        private const string catArmatureFuoriCalcolo = "B.2) Armature fuori calcolo";
        private const string catCombinazioni = "C) Combinazioni";
        private const string catInviluppo = "I) Inviluppo";

        /// <summary>
        /// Passes index 0 to the base and skips init, so the combination list and the default
        /// tables stay unset until init is called separately.
        /// </summary>
        public csiProgettoParatia(csiComponent component) : base(component, 0)
        {
        }

        /// <summary>
        /// Always runs init, which reads table 501 and fills tab2_5_I and tab2_6_I when they are
        /// empty.
        /// </summary>
        public csiProgettoParatia(csiComponent component, int index) : base(component, index)
        {
            init();
        }

        /// <summary>
        /// init runs only when bInit is true. With false, the object behaves like the
        /// single-argument constructor except that it keeps the given index.
        /// </summary>
        public csiProgettoParatia(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        /// <summary>
        /// Shared by every instance. init overwrites it with the Nome column of table 501, and
        /// objStringConverter offers it as the choices for the Combinazione property.
        /// </summary>
        public static string[] _ListofCombinazioni = null;
        /// <summary>
        /// Cache of solved Paratia instances keyed by the paratia Nome. calculate reuses an entry
        /// when one is present and replaces it after a successful run, and selectCombinazione reads
        /// it. Because it is static, it outlives any single object and is shared across all of
        /// them.
        /// </summary>
        public static Dictionary<string, Paratia> paratie = new Dictionary<string, Paratia>();

        public override void setDefault()
        {
            base.setDefault();
        }

        public override void init()
        {
            base.init();
            // Refreshed on every init, so names added to table 501 later, for instance by
            // generaCombinazioni, appear here only after the next init.
            _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 501, "Nome", false);
            // A stored value of "0" or "" counts as unset. An empty source string is expanded into
            // the default table and then serialized back, so the property holds the serialized
            // default after init.
            if (tab2_5_I.Equals("0") || tab2_5_I.Equals(""))
                tab2_5_I = NTC08.getDataTab2_5_I(NTC08.getTableTab2_5_I(""));
            // Uses the same defaulting as tab2_5_I, with the 2.6.I table pair.
            if (tab2_6_I.Equals("0") || tab2_6_I.Equals(""))
                tab2_6_I = NTC08.getDataTab2_6_I(NTC08.getTableTab2_6_I(""));
        }

        // OBJECT INFO---------------------------------------------------------------------------------------------------------------------------------------
        public override string objectName()
        {
            return "ProgettoParatia";
        }

        public override int csiType()
        {
            // Also used as the ot_type of the Calcola command, so that command points back at this
            // object type.
            return 3323;
        }

        //-------------------------------------------------------------------------------------------------------------------------------------------------
        public override bool isSingle()
        {
            return true;
        }

        // COMMAND DICTIONARY 
        public override string find(object sender, string varname, string value)
        {
            // Only the Committente and Progettista fields open the picker on list 100; any other
            // field keeps the value it was given.
            if (varname.Equals("Committente") || varname.Equals("Progettista"))
            {
                csiAnagrafica an = (csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 100, "", true);
                // When the picker returns nothing, the method returns an empty string instead of
                // the previous value.
                if (!object.Equals(an, null))
                    return an.Nominativo;
                return "";
            }
            return value;
        }
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Titles are the dictionary keys. Each title must therefore be unique, because
            // Dictionary.Add throws on a duplicate, and must match the strings ExecuteAction
            // tests.
            Dictionary<string, csiActionCommand> dict = new Dictionary<string, csiActionCommand>();
            csiActionCommand act = new csiActionCommand(component, this);
            act.cmd = 1;
            act.ot_type = 140;
            act.icon = 361;
            act.title = "Combinazioni GEO";
            act.bDataEditView = true;
            dict.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.cmd = 6;
            act.ot_type = 3152;
            act.icon = 1037;
            act.title = "Stati limite";
            act.bDataEditView = true;
            dict.Add(act.title, act);

            act = new csiActionCommand(component, this);
            // dict.Count + 1 numbers the command by its position. Two entries exist at this point,
            // so cmd becomes 3.
            act.cmd = dict.Count + 1;
            act.bSend2obj = true;
            act.bDataTreeView = false;
            act.bDataEditView = true;
            act.icon = 1037;
            act.title = "Coefficienti di sicurezza combinazioni";
            dict.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.cmd = 6;
            act.ot_type = 3114;
            act.objID = 1;
            act.icon = 1146;
            act.title = "Sisma";
            act.bDataEditView = true;
            dict.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.cmd = 6;
            act.ot_type = 3147;
            act.objID = 1;
            act.icon = 390;
            act.title = "Materiali";
            act.bDataEditView = true;
            dict.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.cmd = 1;
            act.ot_type = 503;
            act.icon = 361;
            act.title = "Combinazioni";
            act.bDataEditView = true;
            act.bCADView = true;
            act.bDisabledMode = true;
            // Semicolon-separated list of the columns shown for the combination records.
            act.columns = "Nome;Disabilitato;Analisi;Verifica;Combinazione";
            dict.Add(act.title, act);

            act = new csiActionCommand(component, this);
            act.bSend2obj = true;
            // Six commands precede this one, so cmd becomes 7. Setting objID = ID and ot_type =
            // csiType() ties the command to this very object.
            act.cmd = dict.Count + 1;
            act.ot_type = csiType();
            act.objID = ID;
            act.icon = 1055;
            act.title = "Calcola";
            act.bDataEditView = true;
            act.bCADView = true;
            dict.Add(act.title, act);
            return dict;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command table is rebuilt on every call, and the action number is translated back
            // to its title, which the branches below compare against.
            string cmd = component.getCommandKey(getCommands(), action);
            // Action 99 is checked before any title; it sends the changed property name in param3
            // to recalc.
            if (action == 99)
            {
                recalc(param3);
            }
            else if (cmd.Equals("Carichi"))
            {
                VisualizzaCarichi();
            }
            else if (cmd.Equals("Armature"))
            {
                VisualizzaArmature();
            }
            else if (cmd.Equals("Calcola"))
            {
                // calculate clears the messages again itself. checkMessages afterwards reports
                // whatever calculate or the catch below added.
                component.clearMessages();
                try
                {
                    // An ApplicationException thrown by calculate's checks lands in this catch and
                    // is shown as a message instead of propagating.
                    csiActionCommand.ExecuteProcess(component, this, "Verifica", calculate);
                }
                catch (Exception e)
                {
                    csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + e.Message);
                }
                component.checkMessages("Calcolo Muro");
            }
            else if (cmd.Equals("Genera armature"))
            {
                generaArmature();
                updateArmature();
            }
            else if (cmd.Equals("Genera combinazioni risultanti"))
            {
                generaCombinazioni();
            }
            else if (cmd.Contains("combinazioni"))
            {
                // The stored string is expanded into an editable table. It is written back only
                // when ShowDataSheet returns true, so a cancelled sheet leaves tab2_5_I unchanged.
                DataTable table = NTC08.getTableTab2_5_I(tab2_5_I);
                if (table != null)
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.5.I", table, null))
                    {
                        tab2_5_I = NTC08.getDataTab2_5_I(table);
                    }
            }
            else if (cmd.Contains("azioni"))
            {
                // The case-sensitive Contains("azioni") also matches titles such as "Combinazioni"
                // and "Combinazioni GEO" when they reach this point. The table round-trip works as
                // it does for 2.5.I.
                DataTable table = NTC08.getTableTab2_6_I(tab2_6_I);
                if (table != null)
                    if (csiActionCommand.ShowDataSheet(component, this, "tab 2.6.I", table, null))
                    {
                        tab2_6_I = NTC08.getDataTab2_6_I(table);
                    }
            }
            else
                return base.ExecuteAction(sender, action, param1, param2, param3);
            // Every branch handled here reports true; titles that match nothing fall through to
            // the base class.
            return true;
        }

        public csiParatia getParatia()
        {
            // Fetches record 1 of type 651. A null result passes through the cast, while a record
            // of another type makes the cast throw InvalidCastException.
            return (csiParatia)component.getObject(651, 1);
        }

        /// <summary>
        /// Prepares a default csiCarico linked to this paratia and limits load positions to
        /// SommitàParatia. It then switches to the read-only load view.
        /// </summary>
        public void VisualizzaCarichi()
        {
            csiParatia muro = getParatia();
            csiCarico carico = (csiCarico)component.getObject(136);
            if (carico != null)
            {
                // Order matters here: the data row exists before init and setDefault fill it, and
                // Link is set after setDefault so the defaults do not replace it.
                carico.createDataRow(false);
                carico.init();
                carico.setDefault();
                carico.Link = muro.getLink();
                component.setDefaultObject(carico);
            }
            // This is a static setter, so the position list applies to every csiCarico, not just
            // this template.
            csiCarico.setPosizioni(new[] { "SommitàParatia" });
            csiActionCommand act = new csiActionCommand(component, this);
            act.cmd = 1;
            act.ot_type = 136;
            act.title = "Carichi";
            act.bDataEditView = true;
            act.bCADView = true;
            act.icon = 147;
            act.bRO = true;
            component.switchCommand(act);
        }
        /// <summary>
        /// Follows the same pattern as VisualizzaCarichi, for csiFerroCA bars. Here the command
        /// belongs to the paratia itself and carries its link.
        /// </summary>
        public void VisualizzaArmature()
        {
            csiParatia muro = getParatia();
            csiFerroCA ferro = (csiFerroCA)component.getObject(119);
            if (ferro != null)
            {
                ferro.createDataRow(false);
                ferro.init();
                ferro.setDefault();
                ferro.Link = muro.getLink();
                component.setDefaultObject(ferro);
            }
            // Both static lists replace any earlier choices for every csiFerroCA.
            csiFerroCA.setTipoFerri(new[] { "diritto verticale", "diritto orizzontale" });
            csiFerroCA.setPosizioni(new[] { "ParamentoMonte", "ParamentoValle", "FondazioneSuperiore", "FondazioneInferiore" });
            csiActionCommand act = new csiActionCommand(component, muro);
            act.cmd = 54;
            act.ot_type = 119;
            act.bRO = true;
            act.link = muro.getLink();
            act.title = "Armature";
            act.bDataEditView = true;
            act.bCADView = true;
            act.icon = 1077;
            component.switchCommand(act);
        }

        /// <summary>
        /// Set to false at the start of calculate and to true only after every step succeeds, so a
        /// failed or interrupted run leaves it false.
        /// </summary>
        [Browsable(false)]
        public bool IsCalc
        {
            get { return getVarB("IsCalc"); }
            set { setVar("IsCalc", value); }
        }

        /// <summary>
        /// Like the properties below, the value is kept in the base variable store under its own
        /// name. The choice of getVarD, getVarI or getVarS fixes the type that is read back.
        /// </summary>
        [DisplayName("% Spinta passiva")]
        [Description("Percentuale di spinta passiva da considerare nel calcolo[%]")]
        [Category("A) Generale")]
        public double SpintaPassiva
        {
            get { return getVarD("SpintaPassiva"); }
            set { setVar("SpintaPassiva", value); }
        }

        /// <summary>
        /// Integer value; the SdM attribute pairs cm with inch for this field. A change to it
        /// triggers updateArmature through recalc.
        /// </summary>
        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Copriferro")]
        [Description("Copriferro")]
        [Category("B) Armature")]
        public int Copr
        {
            get { return getVarI("Copr"); }
            set { setVar("Copr", value); }
        }

        /// <summary>
        /// Counted in bar diameters: for example, 40 with 16 mm bars gives 640 mm. Changes reach
        /// updateArmature through recalc.
        /// </summary>
        [DisplayName("Lunghezza di ancoraggio")]
        [Description("Lunghezza di ancoraggio [num.diametri]")]
        [Category("B) Armature")]
        public int Lancor
        {
            get { return getVarI("Lancor"); }
            set { setVar("Lancor", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe paramento")]
        [Description("Diametro staffe del paramento")]
        [Category("B.1) Armature di calcolo")]
        public int DstaffeParam
        {
            get { return getVarI("DstaffeParam"); }
            set { setVar("DstaffeParam", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo staffe paramento")]
        [Description("Passo staffe del paramento")]
        [Category("B.1) Armature di calcolo")]
        public int PassoStaffeParam
        {
            get { return getVarI("PassoStaffeParam"); }
            set { setVar("PassoStaffeParam", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro staffe fondazione")]
        [Description("Diametro staffe della fondazione")]
        [Category("B.1) Armature di calcolo")]
        public int DstaffeFondaz
        {
            get { return getVarI("DstaffeFondaz"); }
            set { setVar("DstaffeFondaz", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo staffe fondazione")]
        [Description("Passo staffe della fondazione")]
        [Category("B.1) Armature di calcolo")]
        public int PassoStaffeFondaz
        {
            get { return getVarI("PassoStaffeFondaz"); }
            set { setVar("PassoStaffeFondaz", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro ripartitori")]
        [Description("Diametro ferri ripartitori")]
        [Category("B.2) Armature fuori calcolo")]
        public int Drip
        {
            get { return getVarI("Drip"); }
            set { setVar("Drip", value); }
        }

        [SdMAttribute(uSdM.cm, uSdM.inch)]
        [DisplayName("Passo ripartitori")]
        [Description("Passo ferri ripartitori")]
        [Category("B.2) Armature fuori calcolo")]
        public int PassoRip
        {
            get { return getVarI("PassoRip"); }
            set { setVar("PassoRip", value); }
        }

        [SdMAttribute(uSdM.mm, uSdM.inch)]
        [DisplayName("Diametro legature")]
        [Description("Diametro legature")]
        [Category("B.2) Armature fuori calcolo")]
        public int Dleg
        {
            get { return getVarI("Dleg"); }
            set { setVar("Dleg", value); }
        }

        [DisplayName("Numero legature")]
        [Description("Numero di legature a metro lineare")]
        [Category("B.2) Armature fuori calcolo")]
        public int Nleg
        {
            get { return getVarI("Nleg"); }
            set { setVar("Nleg", value); }
        }

        /// <summary>
        /// Read-only here, because there is no setter. The value only changes through setVar("ktt")
        /// from code that has access to the variable store.
        /// </summary>
        [DisplayName("Sicurezza a scorrimento")]
        [Description("Coefficiente di sicurezza a scorrimento")]
        [Category("I) Inviluppo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double ktt
        {
            get { return getVarD("ktt"); }
        }

        [DisplayName("Sicurezza a ribaltamento")]
        [Description("Coefficiente di sicurezza a ribaltamento Mstab/Mrib")]
        [Category("I) Inviluppo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double krr
        {
            get { return getVarD("krr"); }
        }

        [DisplayName("Sicurezza portanza")]
        [Description("Coefficiente di portanza qlim/N")]
        [Category("I) Inviluppo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double kqq
        {
            get { return getVarD("kqq"); }
        }

        [DisplayName("Sicurezza globale")]
        [Description("Coefficiente di stabilità globale")]
        [Category("I) Inviluppo")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double kStab
        {
            get { return getVarD("kStab"); }
        }

        /// <summary>
        /// Hidden from the grid. Holds table 2.5.I in the serialized form produced by
        /// NTC08.getDataTab2_5_I and read by getTableTab2_5_I.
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
        /// Only changes to Lancor and Copr trigger updateArmature. The result is false for every
        /// name.
        /// </summary>
        public override bool recalc(string name)
        {
            if (name.Equals("Lancor") || name.Equals("Copr"))
                updateArmature();
            return false;
        }

        /// <summary>
        /// Replaces everything in table 501 with 27 combinations: the same nine verification kinds
        /// for statica, sismica+ and sismica-. Static ribaltamento, scorrimento and portanza use
        /// SLU_A1_M1_R3, while the seismic ones use SLV_R3. Stabilità globale uses SLU_A2_M2_R2 or
        /// SLV_R2. Static SLU strutturale uses SLU_strutturale, and every remaining case uses Base.
        /// </summary>
        public void generaCombinazioni()
        {
            // Clearing first means a second run does not stack another set of names on top of the
            // first.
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

        /// <summary>
        /// Clears every record of type 119, the table whose csiFerroCA entries VisualizzaArmature
        /// shows and whose count calculate requires to be non-zero. ExecuteAction calls
        /// updateArmature right after this.
        /// </summary>
        public void generaArmature()
        {
            csiParatia muro = getParatia();
            csiFerroCA fcur = null;
            component.clearData(119);
        }

        /// <summary>
        /// Called after generaArmature and from recalc when Lancor or Copr change. It looks up the
        /// paratia afresh on each call.
        /// </summary>
        public void updateArmature()
        {
            double pm = 0;
            double pv = 0;
            double fm = 0;
            double fv = 0;
            double ps = 0;
            double fs = 0;
            csiParatia parat = getParatia();
        }

        /// <summary>
        /// Returns false when a step reports an error through addError. It throws
        /// ApplicationException for missing options, bars or combinations, or when every
        /// combination is disabled. Callers must handle both outcomes.
        /// </summary>
        public bool calculate()
        {
            component.clearMessages();
            component.addMessage("******** VERIFICA PARATIA ********");
            IsCalc = false;
            csiParameter.ParametersList param = null;
            csiCombinazioneParatia comb = null;

            component.addMessage("#MATERIALI");
            // Materials, seismic options and limit-state options are each fetched as record 1 of
            // their type. Any one that is missing aborts the run with an exception before solving
            // starts.
            csiOpzioniMateriali mat = (csiOpzioniMateriali)component.getObject(3147, 1);
            if (mat == null)
            {
                throw new ApplicationException("Materiali non disponibili");
            }
            if (object.Equals(mat.Calcestruzzo, null))
            {
                throw new ApplicationException("Calcestruzzo non assegnato");
            }
            if (object.Equals(mat.Acciaio, null))
            {
                throw new ApplicationException("Acciaio non assegnato");
            }
            component.addMessage("Calcestruzzo: " + mat.Calcestruzzo);
            component.addMessage("Acciaio: " + mat.Acciaio);
            csiParatia paratia = getParatia();
            // The calculation requires at least one bar record and at least one combination record
            // to exist.
            if (component.getDataCount(119) == 0)
                throw new ApplicationException("Armature non presenti");
            if (component.getDataCount(503) == 0)
                throw new ApplicationException("Combinazioni non presenti");
            csiNTC18Sisma ss = (csiNTC18Sisma)component.getObject(3114, 1);
            if (ss == null)
                throw new ApplicationException("Opzioni sismiche non presenti");
            csiNTC18StatiLimite fi = (csiNTC18StatiLimite)component.getObject(3152, 1);
            if (fi == null)
                throw new ApplicationException("Opzioni stati limite non presenti");

            component.addMessage("#TERRENO");
            // The soil is found by matching Nome against the paratia's TerrenoMonte.
            csiSondaggio sondaggio = (csiSondaggio)component.getObject(175, "Nome", paratia.TerrenoMonte);
            if (sondaggio == null)
                throw new ApplicationException("Terreno di monte non presente");
            Paratia parat = new Paratia();
            // TryGetValue sets parat to the cached instance, or to null when there is none. In
            // that case a new solver is built with csiTaskManager.test, so a wall calculated
            // before reuses its solver.
            if (!paratie.TryGetValue(paratia.Nome, out parat))
                parat = new Paratia(csiTaskManager.test);
            // init(true) runs on both a reused and a new instance, before the soil layers are
            // appended.
            parat.init(true);
            parat.StratiMonte.Add(new Paratia.StratoTerreno(50, 2, 0, 30, 20));
            // The downhill layer differs from the uphill one only in its last argument and is then
            // shifted by Dislivello; a Dislivello of 3 adds 3 to its y.
            Paratia.StratoTerreno stratoValle = new Paratia.StratoTerreno(50, 2, 0, 30, 0);
            stratoValle.y += paratia.Dislivello;
            parat.StratiValle.Add(stratoValle);
            // Material lookup failures are reported with addError and a false result, not by
            // exception, unlike the option checks above.
            csiTipo tipoCls = component.getTipo("Calcestruzzi", mat.Calcestruzzo);
            if (tipoCls != null)
                parat.matCls = tipoCls.getParameters();
            else
            {
                component.addError("Materiale calcestruzzo non assegnato");
                return false;
            }
            csiTipo tipoAcc = component.getTipo("Acciai", mat.Acciaio);
            if (tipoAcc != null)
                parat.matFeB = tipoAcc.getParameters();
            else
            {
                component.addError("Materiale acciaio non assegnato");
                return false;
            }

            component.addMessage("#GEOMETRIA");
            // Any Tipo other than exactly "Rettangolare", including one that differs only in case,
            // gives 1.
            parat.FTipo = paratia.Tipo.Equals("Rettangolare") ? 0 : 1;
            // FH starts at 0. After the solver runs, its value is read back as the wall height.
            parat.FH = 0;
            parat.Ft = 20;
            parat.FDH = paratia.Dislivello;
            parat.FPeso = 1;
            parat.FCs = 1;
            parat.Fa = 1;
            parat.Fs = 0;
            parat.FSezione = 0;
            parat.FLunghezza = paratia.Lunghezza;
            parat.Fspessore = paratia.Spessore;
            parat.FDiaPali = paratia.DiamPali;
            parat.FIntPali = paratia.IntPali;
            parat.FCordoloB = paratia.BCordolo;
            parat.FCordoloH = paratia.HCordolo;
            component.addMessage("Dislivello: " + paratia.Dislivello.ToString() + " m");
            component.addMessage("Tipo: " + paratia.Tipo);

            csiStratoTerreno str = null;
            // Layers of type 134 whose Sondaggio matches the chosen soil. Only the first one gets
            // updateQuote, and if there are none the run stops.
            csiObject[] elms = component.getObjects(134, "Sondaggio", sondaggio.Nome);
            if (elms == null || elms.Length == 0)
            {
                component.addError("Strati non presenti");
                return false;
            }
            str = (csiStratoTerreno)elms[0];
            str.updateQuote();

            component.addMessage("#COMBINAZIONI DI CARICO");
            // Disabled combinations are skipped, and an enabled one with an empty parameter list
            // stops the whole run. Each enabled combination is passed with its Verifica, Analisi,
            // its load parameters and the seismic parameters.
            csiObject[] carichi = component.getObjects(503);
            if (carichi != null && carichi.Length > 0)
            {
                foreach (csiObject obj in carichi)
                {
                    comb = (csiCombinazioneParatia)obj;
                    if (!comb.Disabilitato)
                    {
                        param = comb.getParameters();
                        if (param.dati.Count == 0)
                        {
                            component.addError("Combinazione di carico non corretta: " + comb.Nome);
                            return false;
                        }
                        parat.addCombinazione(comb.Nome, comb.Verifica, comb.Analisi, param, ss.getParameters());
                    }
                }
            }
            // Table 503 was already non-empty, so reaching zero here means every combination is
            // disabled.
            if (parat.getCombinazioneCount() == 0)
                throw new ApplicationException("Tutte le combinazioni sono disabilitate");
            component.addMessage("Numero di combinazioni: " + parat.getCombinazioneCount().ToString());

            component.addMessage("#CARICHI UNIFORMI");
            // Loads are those whose Link equals the paratia link. The count in the message covers
            // all of them, including disabled or zero-valued ones.
            csiObject[] carichiParatia = component.getObjects(136, "Link", paratia.getLink());
            if (carichiParatia != null && carichiParatia.Length > 0)
            {
                foreach (csiCarico carico in carichiParatia)
                {
                    if (carico.Disabilitato || carico.Valore == 0)
                        continue;
                }
            }
            if (carichiParatia != null && carichiParatia.Length > 0)
                component.addMessage("Numero di carichi applicati: " + carichiParatia.Length.ToString());
            else
                component.addMessage("Nessun carico applicato");

            component.addMessage("#VERIFICA");
            // On a solver exception, the log is still written before returning false. On success,
            // it is written here and again at the end, to the same path.
            try
            {
                parat.calculate();
            }
            catch (Exception e)
            {
                csiActionCommand.ShowMessage(component, this, "Errore di calcolo: " + e.Message);
                component.addError("Errore di calcolo: " + e.Message);
                parat.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
                return false;
            }
            parat.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");

            // Minima start at 1000, so a kind with no combinations, or with only values above
            // 1000, ends at 1000.
            double kttMin = 1000;
            double kqqMin = 1000;
            double krrMin = 1000;
            double kstabMin = 1000;
            // Loops over all combinations again, including disabled ones. Each is reset first, and
            // results are written only when the solver returns a parameter list for its name.
            foreach (csiObject obj in carichi)
            {
                comb = (csiCombinazioneParatia)obj;
                comb.reset();
                param = parat.getParametersCombinazione(comb.Nome);
                if (param != null)
                {
                    // Force-like results are multiplied by kN = 10 before being stored; for
                    // example, a solver Gm of 12.5 is stored as 125. ka, ksisma, AltezzaC, Rd and
                    // Ed are copied unscaled.
                    double kN = 10;
                    comb.setVar("ka", param.@get("ka", 0.0));
                    comb.setVar("ksisma", param.@get("ksisma", 0.0));
                    string[] scaledKeys = new[] {
                        "Gm", "Ppt", "Ppq", "InerziaGmV", "InerziaPptV", "InerziaGmH", "InerziaPptH",
                        "SpintaTm_H", "SpintaTv_H", "SpintaQm_H", "SpintaQv_H", "SpintaC_H", "SpintaN_H", "SpintaA_H",
                        "SpintaP_H", "SpintaW_H", "SpintaS_H", "SpintaG_H",
                        "SpintaTm_V", "SpintaTv_V", "SpintaQm_V", "SpintaQv_V", "SpintaC_V", "SpintaN_V", "SpintaA_V",
                        "SpintaP_V", "SpintaS_V", "SpintaG_V",
                        "Snv", "Taglio" };
                    foreach (string key in scaledKeys)
                        comb.setVar(key, param.@get(key, 0.0) * kN);
                    comb.setVar("AltezzaC", param.@get("AltezzaC", 0.0));
                    comb.setVar("Rd", param.@get("Rd", 0.0));
                    comb.setVar("Ed", param.@get("Ed", 0.0));
                    // Only the four verification kinds below get a k value. Others, such as SLU
                    // strutturale or the fessurazione and tensioni cases, keep only the shared
                    // values.
                    if (comb.Verifica.Equals("scorrimento"))
                    {
                        comb.setVar("k", param.@get("ktt", 0.0));
                        if (comb.getVarD("k") < kttMin)
                            kttMin = comb.getVarD("k");
                    }
                    else if (comb.Verifica.Equals("ribaltamento"))
                    {
                        comb.setVar("k", param.@get("krr", 0.0));
                        if (comb.getVarD("k") < krrMin)
                            krrMin = comb.getVarD("k");
                    }
                    else if (comb.Verifica.Equals("portanza"))
                    {
                        comb.setVar("k", param.@get("kqq", 0.0));
                        // Portanza also stores QQ1 and QQ2, scaled by kN like the forces.
                        comb.setVar("QQ1", param.@get("QQ1", 0.0) * kN);
                        comb.setVar("QQ2", param.@get("QQ2", 0.0) * kN);
                        if (comb.getVarD("k") < kqqMin)
                            kqqMin = comb.getVarD("k");
                    }
                    else if (comb.Verifica.Equals("stabilità globale"))
                    {
                        comb.setVar("k", param.@get("kStab", 0.0));
                        if (comb.getVarD("k") < kstabMin)
                            kstabMin = comb.getVarD("k");
                    }
                }
            }

            // Rounded to two decimals; for example, 7.456 becomes 7.46.
            paratia.HParatia = Math.Round(parat.FH, 2);
            // If saving the log throws, the new solver is not cached. Any exception in this block
            // returns false with IsCalc still false.
            try
            {
                parat.saveLog(component.getTempPath() + component.getActiveFileName(2) + component.getModelExt() + ".log");
                paratie[paratia.Nome] = parat;
                selectCombinazione(component, paratia.Nome, "Inviluppo");
                // The format "0.##" drops trailing zeros, so 7.50 prints as 7.5.
                component.addMessage("Altezza totale paratia: " + parat.FH.ToString("0.##"));
            }
            catch { return false; }

            IsCalc = true;
            return true;
        }

        /// <summary>
        /// Static, so it runs without an instance and works only from the paratie cache. When
        /// nothing is cached under NomeParatia, as before the first successful calculate of that
        /// wall, it returns at once.
        /// </summary>
        public static void selectCombinazione(csiComponent component, string NomeParatia, string NomeComb)
        {
            Paratia parat = null;
            double kN = 10;
            double kOp = 0.1;
            if (!paratie.TryGetValue(NomeParatia, out parat))
            {
                return;
            }
        }

        /// <summary>
        /// Property-grid converter that offers a fixed drop-down list of combination names.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override System.Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            /// <summary>
            /// Exclusive values mean the grid offers only the listed names and accepts no free
            /// text.
            /// </summary>
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only a property named Combinazione gets choices, taken from the static list
                // filled in init; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Combinazione"))
                    return new StandardValuesCollection(csiProgettoParatia._ListofCombinazioni);
                else
                    return null;
            }
        }
    }
}
