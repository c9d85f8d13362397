/*
 * Holds the single set of settings for the water-network calculation: friction formula, precision,
 * configuration, peak coefficient, consumption model and pressure and velocity limits. It exposes
 * the commands "Calcola", which clears result views and runs the component's calculate routine as
 * a process, and "Risultati", which opens the type 155 results read-only. recalc marks earlier
 * results as stale when a property listed in invalidateCalc changes. The configuration choices sit
 * in a static list shared by all instances and refilled on every init.
 */
using selbeZa;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa {
    public class csiCalcoloReteAcquedotto : csiObject {
        /// <summary>
        /// Static and refilled by init, so every instance and the Configurazione dropdown see the
        /// most recent list.
        /// </summary>
        public static string[] _ListofConfigurazione = null;

        public csiCalcoloReteAcquedotto(csiComponent component) : base(component) { }
        public csiCalcoloReteAcquedotto(csiComponent component, int index) : base(component, index) {
            init();
        }
        public csiCalcoloReteAcquedotto(csiComponent component, int index, bool bInit) : base(component, index) {
            if (bInit) init();
        }
        public override void setDefault() {
            base.setDefault();
            Precisione = 0.001;
        }
        public override void init() {
            base.init();

            _ListofConfigurazione = component.fillStringList(_ListofConfigurazione, 156, "Nome", true);
            // The first entry is overwritten with "modello", which becomes the default
            // configuration.
            if (_ListofConfigurazione != null && _ListofConfigurazione.Length > 0) _ListofConfigurazione[0] = "modello";
            // A stored peak coefficient of 0 is replaced with 1 on init.
            if (Kp == 0) Kp = 1;
        }
        public override string objectName() { return "CalcoloReteAcquedotto"; }
        public override int csiType() { return 3132; }

        public override bool isSingle() {
            return true;
        }

        public const string catVerifiche = "V) Verifiche";

        public override string[] getHideProperties() {
            List<string> hideProperties = new List<string>();
            if (!ModelloConsumi) hideProperties.AddRange(new[] { "DataVerifica" });
            return hideProperties.ToArray();
        }

        public override bool invalidateCalc(string name) {
            // Only Formula, Precisione and Kp, checked with existsString, mark the results as
            // outdated.
            if (name.existsString("Formula;Precisione;Kp"))
                return true;

            return false;
        }
        public override bool recalc(string name) {
            if (component.bCalculate) {
                // The flag is cleared only when the results were current and an invalidating
                // property changed, and it stays cleared until a new calculation.
                if (invalidateCalc(name)) component.bCalculate = false;
            }
            // Any state without valid results shows "NON CALCOLATO" as the check status.
            if (!component.bCalculate) Verifica = "NON CALCOLATO";

            return true;
        }
        
        private class objStringConverter : StringConverter {

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }

            /// <summary>
            /// Exclusive values restrict the property grid to the dropdown entries, with no free
            /// text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                if (context.PropertyDescriptor.Name.Equals("Formula")) {
                    // The formula list depends on the operating mode reported by
                    // csiTaskManager.isEI().
                    if (csiTaskManager.isEI()) return new StandardValuesCollection(AcqNet._ListofFormulaEx);
                    return new StandardValuesCollection(AcqNet._ListofFormula);

                }
                if (context.PropertyDescriptor.Name.Equals("Configurazione")) {
                    return new StandardValuesCollection(_ListofConfigurazione);
                }
                // Properties other than the two handled here get no list.
                return null;
            }
        }



        public override Dictionary<string, csiActionCommand> getCommands() {
            // Builds a new dictionary instead of extending base.getCommands, so only these two
            // commands are offered.
            Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();

            // Command Calcola
            csiActionCommand action = new csiActionCommand(component,this);
            action.bSend2obj = true;
            action.cmd = 1;
            action.ot_type = csiType();
            action.objID =base.ID;
            action.icon = 1055;
            action.title = "Calcola";
            action.bDataEditView = true;
            commands.Add(action.title, action);

            action = new csiActionCommand(component, this);
            action.bSend2obj = true;
            action.cmd = 2;
            action.ot_type = 155;
            action.icon = 264;
            action.title = "Risultati";
            action.bRO = true;
            action.bDataEditView = true;
            action.mode = 2; 
            commands.Add(action.title, action);

            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3) {
            string sCommand = component.getCommandKey(getCommands(), action);

            if (sCommand.Equals("Calcola")) {
                // In EI mode, without the ACQ.2 flag, the command does nothing and still reports
                // itself as handled.
                if(csiTaskManager.isEI() && !(getApp().getFlag("ACQ.2")))return true; // Controllo Licenza
                // Clears the type 124 and 155 views in modes 0 and 2 before recomputing, so
                // earlier results are not shown next to new ones.
                component.ClearViews(0, 124);
                component.ClearViews(0, 155);
                component.ClearViews(2, 124);
                component.ClearViews(2, 155);
                // Casts the component to csiAcqNet, so this object only works inside that
                // component type.
                csiActionCommand.CalculateProcess(component, this, "Calcola", new executeProcess2DelegateI(((csiAcqNet)component).calculate), 0);
                return true;
            }
            if (sCommand.Equals("Risultati")) {
                if (csiTaskManager.isEI() && !(getApp().getFlag("ACQ.2"))) return true; // Controllo Licenza
                csiActionCommand cmd = new csiActionCommand(component,this);
                cmd.cmd = 1;
                cmd.ot_type = 155;
                cmd.icon = 264;
                cmd.title = "Risultati";
                cmd.bRO = true;
                cmd.bDataEditView = true;
                cmd.mode = 2;
                // This command uses cmd 1, while the registered "Risultati" entry is numbered 2.
                // After switching, control continues into base.ExecuteAction.
                component.switchCommand(cmd);
            } else if (action == 99 && param3.Equals("Formula")) component.recalc(124, "Formula");
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        [Description("Indica con quale configurazione verrà eseguito il calcolo")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(objStringConverter))]
        public string Configurazione {
            get {
                // Falls back to the first list entry, normally "modello" after init, or to
                // "modello" directly when the list is empty.
                if (_ListofConfigurazione != null && _ListofConfigurazione.Length > 0)
                    return getCheckString("Configurazione", _ListofConfigurazione[0]);
                else
                    return "modello";
            }
            set {
                string sConfigurazione = getVarS("Configurazione");
                setVar("Configurazione", value);
            }
        }

        [Description("Descrizione della verifica")]
        [Category("D) Calcolo")]
        public string Descrizione {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Stato della verifica")]
        [Category("D) Calcolo")]
        public string Verifica {
            get { return getVarS("Verifica"); }
            set { setVar("Verifica", value); }
        }

        [Description("Formula di resistenza")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1,"Darcy-Weisbach-Colebrook;Gauckler-Strickler")]
        [csiFlags(true,true)]
        public string Formula {
            get {
                // The default formula is the first entry of the list for the current mode.
                if (csiTaskManager.isEI()) return getCheckString("Formula", AcqNet._ListofFormulaEx[0]);
                return getCheckString("Formula", AcqNet._ListofFormula[0]);
            }
            set {  setVar("Formula", value); }
        }

        [Description("Precisione di calcolo")]
        [Category("D) Calcolo")]
        [Range("[0.0001;0.1]")]
        public double Precisione {
            // When the stored value is 0, this stores 0.001 but returns the 0 it read on this
            // call.
            get { double ddef = getVarD("Precisione"); if (ddef == 0) setVar("Precisione", 0.001); return ddef; }
            // setVarRange applies the [0.0001;0.1] range declared on the property.
            set { setVarRange("Precisione", value); }
        }
        [DisplayName("Modello consumo")]
        [Description("Abilita modello consumi")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool ModelloConsumi {
            get { return getVarB("ModelloConsumi"); }
            set { setVar("ModelloConsumi", value); }
        }

        [Editor(typeof(csiDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(edsDateTimeConverter))]
        [DisplayName("Data/ora della verifica")]
        [Description("Data e ora dei consumi")]
        [Category("D) Calcolo")]
        public DateTime DataVerifica {
            get { return getVarDateTime("DataVerifica"); }
            // Stored as text in the "g" format, the culture's short date and short time.
            set { setVar("DataVerifica", value.ToString("g")); }
        }
        [DisplayName("Coefficiente di punta")]
        [Description("Coefficiente di punta da applicare a pozzetti di erogazione e condotte con portata erogata")]
        [Category("D) Calcolo")]
        public double Kp {
            get { return getVarD("Kp"); }
            // Written through setVarRange; init replaces 0 with 1.
            set { setVarRange("Kp", value); }
        }
        [Description("Abilita verifiche")]
        [Category("D) Calcolo")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Verifiche {
            get { return getVarB("Verifiche"); }
            set { setVar("Verifiche", value); }
        }
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [Description("Verifica pressione minima")]
        [Category(catVerifiche)]
        public double Pmin {
            get { return getVarD("Pmin"); }
            set { setVar("Pmin", value); }
        }
        [SdMAttribute(uSdM.mca, uSdM.mca)]
        [Description("Verifica pressione max")]
        [Category(catVerifiche)]
        public double Pmax {
            get { return getVarD("Pmax"); }
            set { setVar("Pmax", value); }
        }
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [Description("Verifica velocità minima")]
        [Category(catVerifiche)]
        public double Vmin {
            get { return getVarD("Vmin"); }
            set { setVar("Vmin", value); }
        }
        [SdMAttribute(uSdM.m_sec, uSdM.m_sec)]
        [Description("Verifica velocità massima")]
        [Category(catVerifiche)]
        public double Vmax {
            get { return getVarD("Vmax"); }
            set { setVar("Vmax", value); }
        }
    }
}
