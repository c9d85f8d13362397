/*
 * Holds the settings and check limits of one irrigation network calculation as named variables of
 * a csiObject, and offers two ribbon commands, Calcola and Risultati. ExecuteAction looks up the
 * command key through getCommands. For Calcola it clears views and runs the csiIrrNet component's
 * calculate through CalculateProcess. For Risultati it switches to a read-only results view.
 * recalc clears component.bCalculate when Formula, Precisione or Kp changes, so Verifica reads
 * "NON CALCOLATO" until the next run. The Formula choices and their default come from AcqNet,
 * using the extended list whenever csiTaskManager.isEI() is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcoloReteIrrigua : csiObject
    {
        /// <summary>
        /// Static list shared by every instance, which objStringConverter offers as the choices of
        /// a property named Configurazione.
        /// </summary>
        public static string[] _ListofConfigurazione;
        public const string catVerifiche = "V) Verifiche";
        #region Constructors
        /// <summary>
        /// Passes index 0 to the base and never calls init, so a stored Kp of 0 is left as it is.
        /// </summary>
        public csiCalcoloReteIrrigua(csiComponent component) : base(component, 0)
        {
            // semplice costruttore, senza inizializzazione delle variabili
        }
        public csiCalcoloReteIrrigua(csiComponent component, int index) : base(component, index)
        {
            // costruttore con inizializzazione delle variabili
            init();
        }
        public csiCalcoloReteIrrigua(csiComponent component, int index, bool bInit) : base(component, index)
        {
            // costruttore con inizializzazione o meno delle variabili
            if (bInit)
            {
                init();
            }
        }
        #endregion Constructors
        #region Method
        /// <summary>
        /// Runs the base defaults first, then sets Precisione through its setter, which goes
        /// through setVarRange.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            // specific
            Precisione = 0.001;
        }
        /// <summary>
        /// A stored Kp of 0 is taken as unset and replaced by 1; any other value, negative ones
        /// included, is kept.
        /// </summary>
        public override void init()
        {
            base.init();

            //	inizializzare le variabili
            if (Kp == 0)
            {
                Kp = 1;
            }
        }
        public override string objectName()
        {
            return "CalcoloReteIrrigua";
        }
        public override int csiType()
        {
            return 3135;
        }
        public override bool isSingle()
        {
            return true;
        }
        /// <summary>
        /// Returns an empty array, so this class hides no properties.
        /// </summary>
        public override string[] getHideProperties()
        {
            List<string> l = new List<string>();
            // specific
            return l.ToArray();
        }
        /// <summary>
        /// Returns true only when ExtStrings.existsString finds name in the list
        /// Formula;Precisione;Kp; changes to these three invalidate a finished calculation.
        /// </summary>
        public override bool invalidateCalc(string name)
        {
            // specific
            if (ExtStrings.existsString(name, "Formula;Precisione;Kp"))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Has two separate steps: an invalidating name clears bCalculate, and then any state with
        /// bCalculate false, including one that was already false, sets Verifica to "NON
        /// CALCOLATO". It always returns true.
        /// </summary>
        public override bool recalc(string name)
        {
            // specific
            if (component.bCalculate && invalidateCalc(name))
            {
                component.bCalculate = false;
            }
            if (!component.bCalculate)
            {
                Verifica = "NON CALCOLATO";
            }
            return true;
        }
        /// <summary>
        /// Builds a new dictionary on every call, keyed by title. The cmd numbers come out as 1 and
        /// 2 from cmds.Count + 1, and ExecuteAction matches the titles "Calcola" and "Risultati"
        /// literally. The Calcola entry carries this object's csiType and ID, while Risultati uses
        /// type 155, read-only, mode 2.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand>();

            csiActionCommand cmd = new csiActionCommand(this.component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = 1055;
            cmd.title = "Calcola";
            cmd.bDataEditView = true;
            cmds.Add(cmd.title, cmd);

            cmd = new csiActionCommand(this.component, this);
            cmd.bSend2obj = true;
            cmd.cmd = cmds.Count + 1;
            cmd.ot_type = 155;
            cmd.icon = 264;
            cmd.title = "Risultati";
            cmd.bRO = true;
            cmd.bDataEditView = true;
            cmd.mode = 2;
            cmds.Add(cmd.title, cmd);

            return cmds;
        }
        /// <summary>
        /// chiamata in caso di comandi sul ribbon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="action"></param>
        /// <param name="param1"></param>
        /// <param name="param2"></param>
        /// <param name="param3"></param>
        /// <returns></returns>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // Maps the numeric action back to a title using a freshly built command set, so the
            // order of entries in getCommands decides which action is which.
            string cmd_key = component.getCommandKey(getCommands(), action);
            if (cmd_key.Equals("Calcola"))
            {
                // When isEI is true and the ACQ.2 flag is not set, the command returns true and
                // does nothing, without reaching base.ExecuteAction.
                if (csiTaskManager.isEI() && !getApp().getFlag("ACQ.2"))
                {
                    return true;
                }
                // Clears views of types 295 and 155 for both first arguments 0 and 2 before
                // calculating, so no earlier output stays on screen.
                component.ClearViews(0, 295);
                component.ClearViews(0, 155);
                component.ClearViews(2, 295);
                component.ClearViews(2, 155);
                // The cast requires the component to be a csiIrrNet; any other component type
                // throws InvalidCastException. Calcola returns here without calling the base.
                csiActionCommand.CalculateProcess(component, this, "Calcola", ((csiIrrNet)component).calculate, 0);
                return true;
            }
            else if (cmd_key.Equals("Risultati"))
            {
                if (csiTaskManager.isEI() && !getApp().getFlag("ACQ.2"))
                {
                    return true;
                }
                // Rebuilds the Risultati entry without bSend2obj and with cmd fixed at 1, switches
                // to it, then falls through to base.ExecuteAction.
                csiActionCommand cmd = new csiActionCommand(this.component, this);
                cmd.cmd = 1;
                cmd.ot_type = 155;
                cmd.icon = 264;
                cmd.title = "Risultati";
                cmd.bRO = true;
                cmd.bDataEditView = true;
                cmd.mode = 2;
                component.switchCommand(cmd);
            }
            else if (action == 99 && param3.Equals("Formula"))
            {
                // Action 99 with param3 "Formula" makes the component recalc type 295 for the
                // Formula change, then continues into the base handler.
                component.recalc(295, "Formula");
            }

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        #endregion Method
        #region Properties
        #region vs1
        /// <summary>
        /// Exclusive standard values limit the property grid to a drop-down of the listed strings.
        /// Properties other than Formula and Configurazione get null.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Reads context.PropertyDescriptor, so the grid must supply a context with a
                // descriptor.
                if (context.PropertyDescriptor.Name.Equals("Formula"))
                {
                    if (csiTaskManager.isEI())
                    {
                        return new TypeConverter.StandardValuesCollection(AcqNet._ListofFormulaEx);
                    }
                    return new TypeConverter.StandardValuesCollection(AcqNet._ListofFormula);
                }
                else if (context.PropertyDescriptor.Name.Equals("Configurazione"))
                {
                    return new TypeConverter.StandardValuesCollection(_ListofConfigurazione);
                }
                return null;
            }
        }
        /// <summary>
        /// Descrizione della verifica
        /// </summary>
        [Description("Descrizione della verifica"),
        Category("D) Calcolo")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }
        /// <summary>
        /// Stato della verifica
        /// </summary>
        [Description("Stato della verifica"),
        Category("D) Calcolo")]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
            set { setVar("Verifica", value); }
        }
        /// <summary>
        /// Formula di resistenza
        /// </summary>
        [Description("Formula di resistenza"),
        Category("D) Calcolo"),
        TypeConverter(typeof(objStringConverter)),
        RefKey((int)enKeyList.REFKEY_CUSTOM, "Darcy-Weisbach-Colebrook;Gauckler-Strickler"),
        csiFlags(true, true)]
        public string Formula
        {
            get
            {
                // The default passed to getCheckString is the first entry of the same list
                // objStringConverter offers in the current mode, so getter and drop-down agree.
                if (csiTaskManager.isEI())
                {
                    return getCheckString("Formula", AcqNet._ListofFormulaEx[0]);
                }
                return getCheckString("Formula", AcqNet._ListofFormula[0]);
            }
            set { setVar("Formula", value); }
        }
        /// <summary>
        /// Precisione di calcolo
        /// </summary>
        [Description("Precisione di calcolo"),
        Category("D) Calcolo"),
        Range("[0.0001;0.1]")]
        public double Precisione
        {
            get
            {
                // A stored 0 is treated as unset. The getter writes 0.001 back before returning
                // it, so simply reading the property persists the default.
                double pre = getVarD("Precisione");
                if (pre == 0)
                {
                    setVar("Precisione", 0.001);
                    pre = 0.001;
                }
                return pre;
            }
            // Goes through setVarRange against the declared range [0.0001;0.1], as Kp does, while
            // the check limits below use plain setVar.
            set { setVarRange("Precisione", value); }
        }
        /// <summary>
        /// Coefficiente di punta da applicare a pozzetti di erogazione e condotte con portata erogata
        /// </summary>
        [DisplayName("Coefficiente di punta"),
        Description("Coefficiente di punta da applicare a pozzetti di erogazione e condotte con portata erogata"),
        Category("D) Calcolo")]
        public double Kp
        {
            get { return getVarD("Kp"); }
            set { setVarRange("Kp", value); }
        }
        /// <summary>
        /// Abilita verifiche
        /// </summary>
        [Description("Abilita verifiche"),
        Category("D) Calcolo"),
        TypeConverter(typeof(edsBooleanConverter))]
        public bool Verifiche
        {
            get { return getVarB("Verifiche"); }
            set { setVar("Verifiche", value); }
        }
        /// <summary>
        /// Verifica pressione minima
        /// </summary>
        [Description("Verifica pressione minima"),
        Category("V) Verifiche"),
        SdM(uSdM.mca, uSdM.mca)]
        public double Pmin
        {
            // The pressure limits are declared in uSdM.mca and the velocity limits below in
            // uSdM.m_sec. All four are stored with setVar and get no range check in this class.
            get { return getVarD("Pmin"); }
            set { setVar("Pmin", value); }
        }
        /// <summary>
        /// Verifica pressione max
        /// </summary>
        [Description("Verifica pressione max"),
        Category("V) Verifiche"),
        SdM(uSdM.mca, uSdM.mca)]
        public double Pmax
        {
            get { return getVarD("Pmax"); }
            set { setVar("Pmax", value); }
        }
        /// <summary>
        /// Verifica velocità minima
        /// </summary>
        [Description("Verifica velocità minima"),
        Category("V) Verifiche"),
        SdM(uSdM.m_sec, uSdM.m_sec)]
        public double Vmin
        {
            get { return getVarD("Vmin"); }
            set { setVar("Vmin", value); }
        }
        /// <summary>
        /// Verifica velocità massima
        /// </summary>
        [Description("Verifica velocità massima"),
        Category("V) Verifiche"),
        SdM(uSdM.m_sec, uSdM.m_sec)]
        public double Vmax
        {
            get { return getVarD("Vmax"); }
            set { setVar("Vmax", value); }
        }

        #endregion vs1
        #endregion Properties
    }
}
