/*
 * Models a drainage network project as a single property-grid object whose one editable setting,
 * Selezione, is limited to a fixed two-entry list. Both the property getter and the nested string
 * converter read that shared static list, so the list's order sets the dropdown order and the
 * value passed to getCheckString. The object exposes no commands, and calc hands every value back
 * unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Windows.Forms;

namespace selbeZa
{
	public class csiProgettoReteDeflusso : csiObject
	{
		public const string catGenerale = "A) Generale";
		/// <summary>
		/// The same component handed to the base constructor, cast to csiDefNet; the cast throws
		/// InvalidCastException if the component is of any other type.
		/// </summary>
		private csiDefNet _component;
		/// <summary>
		/// Shorthand for the indexed constructor with index 0.
		/// </summary>
		public csiProgettoReteDeflusso(csiComponent component)
		: base(component, 0)
		{
			_component = (csiDefNet)component;
		}
		public csiProgettoReteDeflusso(csiComponent component, int index)
		: base(component, index)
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
			return objectType.otwater_ReteDeflusso;
		}
		public override bool isSingle()
		{
			return true;
		}
		public override int getIcon(int mode)
		{
			return (int)iconsys.iwater_network;
		}
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			return new Dictionary<string, csiActionCommand>();
		}
		[Description("Seleziona tutta la rete o una parte di essa")]
		[Category("A) Generale"), TypeConverter(typeof(ProgettoReteDeflussoStringConverter))]
		public string Selezione
		{
			get
			{
				// getCheckString receives the first entry of _ListofSelezione as its second
				// argument, so reordering the list changes that argument.
				return getCheckString("Selezione", _ListofSelezione[0]);
			}
			set
			{
				setVar("Selezione", value);
			}
		}
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			component.getCommandKey(getCommands(), action);
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		public override double calc(object sender, string varname, double value)
		{
			// Returns the incoming value untouched, so no variable of this object is ever
			// recomputed here.
			return value;
		}
		/// <summary>
		/// Shared by the Selezione getter and the converter below.
		/// </summary>
		public static string[] _ListofSelezione = new string[] { "Tutta la rete", "Esplora dati" };
	}
	class ProgettoReteDeflussoStringConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Exclusive values make the property grid offer a closed dropdown rather than free
			// text.
			return true;
		}
		public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// Matches on the type name and property name as strings, so renaming either class or
			// property makes this return null instead of the list.
			if (context.PropertyDescriptor.ComponentType.Name == "csiProgettoReteDeflusso" && context.PropertyDescriptor.Name == "Selezione")
			{
				return new StandardValuesCollection(csiProgettoReteDeflusso._ListofSelezione);
			}
			return null;
		}
	}
}
