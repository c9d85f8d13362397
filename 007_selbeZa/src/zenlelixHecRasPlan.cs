/*
 * Holds the general settings of a HEC-RAS plan as a single object of its kind: title, short
 * identifier and flow type, all kept as named variables. It defines no commands of its own, so
 * ExecuteAction only hands actions on to the base class. TypeFlow is limited to the values in
 * HECRAS._ListofTypeFlow by a nested converter.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
    public class zenlelixHecRasPlan : zenlelixObject
    {
        const string catGeneral = "A) General";

        // costruttori
        public zenlelixHecRasPlan(zenlelixComponent component) : base(component) { }
        public zenlelixHecRasPlan(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixHecRasPlan(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
        }

        // elenco comandi oggetti di questo tipo
        public override System.Collections.Generic.Dictionary<string, zenlelixActionCommand> getCommands()
        {
            // The dictionary is always empty, so getCommandKey in ExecuteAction has no
            // type-specific commands to match.
            Dictionary<string, zenlelixActionCommand> lista = new Dictionary<string, zenlelixActionCommand>();
            return lista;
        }

        // info
        public override string objectName() { return "HecRasPlan"; }
        public override int zenlelixType() { return 1208; }
        public override int getIcon(int mode) { return 35; }
        /// <summary>
        /// Returns true, marking the object as single for its component.
        /// </summary>
        public override bool isSingle() { return true; }

        public void fill(HECRAS.Plan plan)
        {
        }

        public void save(HECRAS.Plan plan)
        {
        }

        #region proprietà pubbliche
        [DisplayName("Plan Title"), Description("Plan Title"), Category(catGeneral)]
        public string PlanTitle
        {
            get { return getVarS("PlanTitle"); }
            set { setVar("PlanTitle", value); }
        }
        [DisplayName("Short Identifier"), Description("Short Identifier"), Category(catGeneral)]
        public string ShortIdentifier
        {
            get { return getVarS("ShortIdentifier"); }
            set { setVar("ShortIdentifier", value); }
        }
        [DisplayName("Type Flow"), Description("Type Flow"), Category(catGeneral)]
        [TypeConverter(typeof(objStringConverter))]
        public string TypeFlow
        {
            // The first entry of HECRAS._ListofTypeFlow is passed as the default value for
            // TypeFlow.
            get { return getCheckString("TypeFlow", HECRAS._ListofTypeFlow[0]); }
            set { setVar("TypeFlow", value); }
        }
        #endregion proprietà pubbliche

        // esegue azioni
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            component.getCommandKey(getCommands(), action);

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Offers an exclusive list only for TypeFlow and returns null for every other property.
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
            public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("TypeFlow"))
                    return new TypeConverter.StandardValuesCollection(HECRAS._ListofTypeFlow);

                return null;
            }
        }
    }
}
