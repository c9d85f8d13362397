/*
 * Holds a HEC-RAS steady-flow title as the only object of its kind, stored as a named variable. It
 * has no commands of its own, and actions pass straight to the base class.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
    public class zenlelixHecRasSteadyFlow : zenlelixObject
    {
        const string catGeneral = "A) General";

        // costruttori
        public zenlelixHecRasSteadyFlow(zenlelixComponent component) : base(component) { }
        public zenlelixHecRasSteadyFlow(zenlelixComponent component, int index) : base(component, index) { init(); }
        public zenlelixHecRasSteadyFlow(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }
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
            // Always empty, so this type adds no commands for getCommandKey to find.
            Dictionary<string, zenlelixActionCommand> lista = new Dictionary<string, zenlelixActionCommand>();
            return lista;
        }

        // info
        public override string objectName() { return "HecRasSteadyFlow"; }
        public override int zenlelixType() { return 1209; }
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
        [DisplayName("Title"), Description("Title"), Category(catGeneral)]
        public string Title
        {
            // The value is read and written under the key "Title", matching the property name.
            get { return getVarS("Title"); }
            set { setVar("Title", value); }
        }
        #endregion proprietà pubbliche

        // esegue azioni
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            component.getCommandKey(getCommands(), action);

            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>
        /// Reports standard values as supported and exclusive, but GetStandardValues returns null
        /// for every property.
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
                return null;
            }
        }
    }
}
