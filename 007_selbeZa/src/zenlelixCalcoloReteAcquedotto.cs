/*
 * Holds the single set of settings for a water-network calculation (type 3132). These cover the
 * resistance formula, precision, peak coefficient, configuration, consumption-model date, and the
 * min/max pressure and velocity limits used by the checks. Changing Formula, Precisione or Kp
 * clears the component's calculated flag and marks Verifica as not calculated. ExecuteAction
 * handles "Calcola" by clearing result views and starting the calculation on the component, which
 * must be a zenlelixAcqNet, and "Risultati" by opening the read-only results grid. Both are
 * skipped when isEI is true and the app flag "ACQ.2" is not set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;


namespace selbeZa
{
    public class zenlelixCalcoloReteAcquedotto : zenlelixObject
    {
        /// <summary>
        /// Shared by every instance and rebuilt on each init, so the last init decides the list
        /// seen by all property editors.
        /// </summary>
        public static string[] _ListofConfigurazione = null;

        public zenlelixCalcoloReteAcquedotto(zenlelixComponent component) : base(component, 0)
        {
        }

        public zenlelixCalcoloReteAcquedotto(zenlelixComponent component, int index) : base(component, index)
        {
            init();
        }

        public zenlelixCalcoloReteAcquedotto(zenlelixComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit)
                init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // The default precision of 0.001 lies inside the 0.0001 to 0.1 Range declared on
            // Precisione.
            Precisione = 1.0E-03;
        }

        public override void init()
        {
            base.init();
            
            // Collects the names of type 156 objects. The first entry is then overwritten with
            // "modello", which becomes the fallback the Configurazione getter uses.
            _ListofConfigurazione = component.fillStringList(_ListofConfigurazione, 156, "Nome", true);
            if (_ListofConfigurazione != null && _ListofConfigurazione.Length != 0)
                _ListofConfigurazione[0] = "modello";
            
            // A stored zero peak coefficient is replaced by 1, so an unset value starts at 1.
            if (Kp == 0)
                Kp = 1;
        }

        public override string objectName()
        {
            return "CalcoloReteAcquedotto";
        }

        public override int zenlelixType()
        {
            return 3132;
        }

        /// <summary>
        /// Marks this as a type with a single object per component.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        public override string[] getHideProperties()
        {
            List<string> hProp = new List<string>();
            
            // DataVerifica is shown only while the consumption model is on.
            if (ModelloConsumi)
            {
            }
            else
                hProp.Add("DataVerifica");

            return hProp.ToArray();
        }

        public override bool invalidateCalc(string name)
        {
            // The invalidating names are listed in one semicolon-separated string. Any other name
            // leaves results valid.
            if (ExtStrings.existsString(name, "Formula;Precisione;Kp"))
                return true;

            return false;
        }

        public override bool recalc(string name)
        {
            // The calculated flag is cleared when an invalidating property changes. Any property
            // change then refreshes Verifica while the flag is off, so changing Kp after a run
            // sets Verifica to "NON CALCOLATO". The method returns true in every case.
            if (component.bCalculate && invalidateCalc(name))
                component.bCalculate = false;

            if (!component.bCalculate)
                Verifica = "NON CALCOLATO";
            
            return true;
        }

        public override Dictionary<string, zenlelixActionCommand> getCommands()
        {
            Dictionary<string, zenlelixActionCommand> Commands = new Dictionary<string, zenlelixActionCommand>();

            zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = 1;
            ac.ot_type = zenlelixType();
            // Only Calcola carries this object's ID. Risultati targets the type 155 results
            // instead.
            ac.objID = ID;
            ac.icon = 1055;
            ac.title = "Calcola";
            ac.bDataEditView = true;
            Commands.Add(ac.title, ac);
            ac = new zenlelixActionCommand(component, this);
            ac.bSend2obj = true;
            ac.cmd = 2;
            ac.ot_type = 155;
            ac.icon = 264;
            ac.title = "Risultati";
            ac.bRO = true;
            ac.bDataEditView = true;
            ac.mode = zenlelixActionCommand.zenlelixViewMode.zenlelixDataEditGrid;
            Commands.Add(ac.title, ac);

            return Commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            zenlelixActionCommand ac;
            string key = component.getCommandKey(getCommands(), action);
            if (key.Equals("Calcola"))
            {
                // The nested ifs end the action here only when isEI is true and the flag is
                // missing.
                if (zenlelixTaskManager.isEI())
                    if (!getApp().getFlag("ACQ.2"))
                        return true;

                //cancella tutte le viste con risultati di calcolo aperti
                component.ClearViews(0, 124);
                // Views of types 124 and 155 in modes 0 and 2 are closed before a new run.
                component.ClearViews(0, 155);
                component.ClearViews(2, 124);
                component.ClearViews(2, 155);

                // The cast throws InvalidCastException unless the component is a zenlelixAcqNet.
                // Returning true keeps the base action from running.
                zenlelixActionCommand.CalculateProcess(component, this, key, new selbeZa.executeProcess2DelegateI(((zenlelixAcqNet)component).calculate), 0);
                return true;
            }
            else
            {
                if (key.Equals("Risultati"))
                {
                    if (zenlelixTaskManager.isEI())
                        if (!getApp().getFlag("ACQ.2"))
                            return true;

                    // Opens the results grid read-only. Unlike Calcola, this branch still falls
                    // through to the base action afterwards.
                    ac = new zenlelixActionCommand(component, this);
                    ac.cmd = 1;
                    ac.ot_type = 155;
                    ac.icon = 264;
                    ac.title = "Risultati";
                    ac.bRO = true;
                    ac.bDataEditView = true;
                    ac.mode = zenlelixActionCommand.zenlelixViewMode.zenlelixDataEditGrid;
                    component.switchCommand(ac);
                }
                else if (action == 99)
                {
                    if (param3.Equals("Formula"))
                        component.recalc(124, "Formula");
                }
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Makes the dropdowns exclusive, so only the listed values can be chosen.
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
                // Formula draws from the extended list when isEI is true and from the standard
                // list otherwise. Configurazione draws from the static list filled in init, and
                // any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("Formula"))
                {
                    if (zenlelixTaskManager.isEI())
                        return new StandardValuesCollection(AcqNet._ListofFormulaEx);
                    else
                        return new StandardValuesCollection(AcqNet._ListofFormula);
                }
                else if (context.PropertyDescriptor.Name.Equals("Configurazione"))
                    return new StandardValuesCollection(zenlelixCalcoloReteAcquedotto._ListofConfigurazione);
                return null;
            }
        }

        [TypeConverter(typeof(objStringConverter))]
        [Description("Indica con quale configurazione verrà eseguito il calcolo")]
        [Category("D) Calcolo")]
        public string Configurazione
        {
            get 
            {
                // Without a configuration list the getter yields "modello" whatever value is
                // stored.
                if (_ListofConfigurazione == null || _ListofConfigurazione.Length == 0)
                    return "modello";

                // getCheckString falls back to the first list entry, which is "modello" after
                // init.
                return getCheckString("Configurazione", _ListofConfigurazione[0]); ;
            }
            set 
            {
                setVar("Configurazione", value);
            }
        }

        [Description("Descrizione della verifica")]
        [Category("D) Calcolo")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Stato della verifica")]
        [Category("D) Calcolo")]
        public string Verifica
        {
            get { return getVarS("Verifica"); }
            set { setVar("Verifica", value); }
        }

        [TypeConverter(typeof(objStringConverter))]
        [RefKey(1,"Darcy-Weisbach-Colebrook;Gauckler-Strickler")]
        [zenlelixFlags(true, true)]
        [Description("Formula di resistenza")]
        [Category("D) Calcolo")]
        public string Formula
        {
            get
            {
                // Uses the same isEI switch as the converter, so the default formula is the first
                // entry of the list the dropdown shows.
                if (zenlelixTaskManager.isEI())
                    return getCheckString("Formula", AcqNet._ListofFormulaEx[0]);
                else
                    return getCheckString("Formula", AcqNet._ListofFormula[0]);
            }
            set { setVar("Formula", value); }
        }

        [Range("[0.0001;0.1]")]
        [Description("Precisione di calcolo")]
        [Category("D) Calcolo")]
        public double Precisione
        {
            get
            {
                // A stored zero is replaced by 0.001 in the data row, but this call still returns
                // the value read before that write.
                var prec = getVarD("Precisione");
                if (prec == 0)
                    setVar("Precisione", 0.001);

                return prec;
            }
            set { setVarRange("Precisione", value); }
        }

        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Modello consumo")]
        [Description("Abilita modello consumi")]
        [Category("D) Calcolo")]
        public bool ModelloConsumi
        {
            get { return getVarB("ModelloConsumi"); }
            set { setVar("ModelloConsumi", value); }
        }

        [Editor(typeof(zenlelixDateTimeEditor), typeof(UITypeEditor))]
        [TypeConverterAttribute(typeof(edsDateTimeConverter))]
        [DisplayName("Data/ora della verifica")]
        [Description("Data e ora dei consumi")]
        [Category("D) Calcolo")]
        public DateTime DataVerifica
        {
            get { return this.getVarDateTime("DataVerifica"); }
            // Stored as text in the "g" format, which is the current culture's short date plus
            // short time, so seconds are dropped on save.
            set { this.setVar("DataVerifica", value.ToString("g")); }
        }

        [DisplayName("Coefficiente di punta")]
        [Description("Coefficiente di punta da applicare a pozzetti di erogazione e condotte con portata erogata")]
        [Category("D) Calcolo")]
        public double Kp
        {
            // setDefault assigns no value here. init turns a stored zero into 1.
            get { return getVarD("Kp"); }
            set { setVarRange("Kp", value); }
        }

        [TypeConverter(typeof(edsBooleanConverter))]
        [Description("Abilita verifiche")]
        [Category("D) Calcolo")]
        public bool Verifiche
        {
            get { return this.getVarB("Verifiche"); }
            set {  this.setVar("Verifiche", value); }
        }

        /// <summary>
        /// Shared category name for the four limits below.
        /// </summary>
        public const string catVerifiche = "V) Verifiche";
        
        /// <summary>
        /// Both SdM arguments use the same unit for the pressure limits, as they do for the
        /// velocity limits.
        /// </summary>
        [SdM(uSdM.mca,uSdM.mca)]
        [Description("Verifica pressione minima")]
        [Category(catVerifiche)]
        public double Pmin
        {
            get { return this.getVarD("Pmin"); }
            set { this.setVar("Pmin", value); }
        }

        [SdM(uSdM.mca, uSdM.mca)]
        [Description("Verifica pressione max")]
        [Category(catVerifiche)]
        public double Pmax
        {
            get { return this.getVarD("Pmax"); }
            set { this.setVar("Pmax", value); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [Description("Verifica velocità minima")]
        [Category(catVerifiche)]
        public double Vmin
        {
            get { return this.getVarD("Vmin"); }
            set { this.setVar("Vmin", value); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [Description("Verifica velocità massima")]
        [Category(catVerifiche)]
        public double Vmax
        {
            get { return this.getVarD("Vmax"); }
            set { this.setVar("Vmax", value); }
        }

    }
}
