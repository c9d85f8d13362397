/*
 * Defines a single-instance model object bound to a csiDefNet component, plus the string converter
 * for its one editable property. Selezione offers a fixed two-entry list: the converter shows only
 * those entries in a property grid, and the getter falls back to the first one. The object offers
 * no commands, and its calc hook returns every value unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel;


namespace selbeZa
{
    public class csiProgettoReteDeflusso : csiObject
    {
        /// <summary>
        /// Category label that groups Selezione in a property grid.
        /// </summary>
        public const string catGenerale = "A) Generale";
        /// <summary>
        /// Typed view of the owning component, used to look up command keys.
        /// </summary>
        private csiDefNet _component;
        /// <summary>
        /// Creates the object at index 0. Both constructors cast the component to csiDefNet, so any
        /// other component type throws InvalidCastException.
        /// </summary>
        public csiProgettoReteDeflusso(csiComponent component) : base(component, 0)
        {
            _component = (csiDefNet)component;
        }
        public csiProgettoReteDeflusso(csiComponent component, int index) : base(component, index)
        {
            _component = (csiDefNet)component;
        }
        public override void setDefault()
        {
            base.setDefault();
        }
        public override string objectName()
        {
            return "ProgettoReteDeflusso";
        }
        public override int csiType()
        {
            return (int)objects.ot_progettoRetedef;
        }

        /// <summary>
        /// Marks the object as allowed only once per model.
        /// </summary>
        public override bool isSingle()
        {
            return true;
        }

        public override int getIcon(int mode)
        {
            return 1192;
        }
        /// <summary>
        /// Returns a new empty dictionary on every call, so the object offers no commands.
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> col = new Dictionary<string, csiActionCommand>();
            return col;
        }
        /// <summary>
        /// The converter makes a property grid show only the entries of _ListofSelezione.
        /// </summary>
        [Description("Seleziona tutta la rete o una parte di essa")]
        [Category(catGenerale)]
        [TypeConverter(typeof(ProgettoReteDeflussoStringConverter))]
        public string Selezione
        {
            get
            {
                // The first list entry is passed as the default to getCheckString.
                return getCheckString("Selezione", _ListofSelezione[0]);
            }
            set
            {
                setVar("Selezione", value);
            }
        }
        /// <summary>
        /// Static and shared with the converter, so a change to this array changes both the
        /// dropdown and the default, which is index 0.
        /// </summary>
        public static string[] _ListofSelezione = { "Tutta la rete", "Esplora dati" };

        /// <summary>
        /// The command key is looked up in the empty command set and then left unused; the base
        /// class handles every action.
        /// </summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string cmdkey = _component.getCommandKey(getCommands(), action);
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }


        /// <summary>
        /// Returns the value unchanged, so no variable of this object is derived from others.
        /// </summary>
        public override double calc(object sender, string varname, double value)
        {
            return value;
        }
    }
    /// <summary>
    /// Exclusive standard values turn the property into a fixed dropdown.
    /// </summary>
    class ProgettoReteDeflussoStringConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Matches on the type name and property name as strings; any other property gets null,
            // meaning no list of standard values.
            if (context.PropertyDescriptor.ComponentType.Name == "csiProgettoReteDeflusso")
            {
                if (context.PropertyDescriptor.Name == "Selezione") return new TypeConverter.StandardValuesCollection(csiProgettoReteDeflusso._ListofSelezione);
            }
            return null;
        }
    }
}
