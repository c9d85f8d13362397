/*
 * Describes one combustible material in a fire compartment: its type, unit, quantity, calorific
 * value, fire load and an interceptable flag, all kept in the object's variable store by property
 * name. getMassa and getPCI expose Qta and PCI for a fire-load sum of quantity times calorific
 * value. isLegno reports whether the wood reduction applies, and here it always returns false.
 * Validation always passes, and the command list is the base class's list unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class zenlelixMaterialeAntincendio : zenlelixObject
	{
		private const String catGenerale = "A) Generale";

		public zenlelixMaterialeAntincendio(zenlelixComponent component):base(component,0){ }

		public zenlelixMaterialeAntincendio(zenlelixComponent component, int index):base(component, index){ init(); }
		public zenlelixMaterialeAntincendio(zenlelixComponent component, int index, bool bInit):base(component, index){ init(); }

		public override void setDefault()
		{
			base.setDefault();
		}

		public override void init()
		{
		}

		public override String objectName()
		{
			return "MaterialeAntincendio";
		}

		public override int zenlelixType()
		{
			return TYPE_MATERIALEANTINCENDIO;
		}

		public override string primaryKey()
		{
			return "Nome";
		}

		public override string getPropKeyName()
		{
			return "Nome";
		}

		/// <summary>
		/// Every mode passes, so duplicate or empty names are not rejected here.
		/// </summary>
		public override zenlelixCheck getCheck(checkMode mode)
		{
			return zenlelixCheck.getTrue();
		}

		/// <summary>
		/// Returns the given value unchanged.
		/// </summary>
		public override String find(object sender, String varname, String value)
		{
			return value;
		}

		public override int getIcon(int mode)
		{
			return 270;
		}

		public override Dictionary<String, zenlelixActionCommand> getCommands()
		{
			// No commands are added; the base list is returned as it is.
			Dictionary<String, zenlelixActionCommand> objList = base.getCommands();

			return objList;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, String param3)
		{
			// The base class handles the action first. After that, only ACTION_CALL_NODIALOG
			// counts as handled, and the command key lookup's result is not used.
			if (base.ExecuteAction(sender, action, param1, param2, param3))
				return true;

			component.getCommandKey(getCommands(), action);

			if (action == ACTION_CALL_NODIALOG)
				return true;

			return false;
		}

		/// <summary>
		/// The mass is Qta taken as it is, with no conversion by Udm, so Qta must already be in the
		/// unit the fire-load sum expects.
		/// </summary>
		public double getMassa()
		{
			return Qta;
		}

		public double getPCI()
		{
			return PCI;
		}

		/// <summary>
		/// Returns false whatever Tipo holds.
		/// </summary>
		public bool isLegno()
		{
			return false;
		}

		/// <summary>
		/// Compartimento del quale fa parte
		/// </summary>
		[Description("Compartimento")]
		[Category(catGenerale)]
		public String Compartimento
		{
			// A lookup of this type's objects by the Compartimento field, like the one in the
			// compartment's calculation, matches this value against the compartment's Nome.
			get { return (getVarS("Compartimento")); }
			set { setVar("Compartimento", value); }
		}

		/// <summary>
		/// Descrizione
		/// </summary>
		[Description("Descrizione")]
		[Category(catGenerale)]
		public String Descrizione
		{
			get { return (getVarS("Descrizione")); }
			set { setVar("Descrizione", value); }
		}

		/// <summary>
		/// Tipi di materiale
		/// </summary>
		public static String[] _ListofTipo = { "Solido", "Liquido", "Gas", "Legno" };

		/// <summary>
		/// Tipo di materiale (Solido, Liquido, Gas, Legno)
		/// </summary>
		[DisplayName("Tipo")]
		[Description("Tipo materiale")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public String Tipo
		{
			get { return (getCheckString("Tipo", _ListofTipo[0])); }
			set { setVar("Tipo", value); }
		}

		/// <summary>
		/// Unità di misura
		/// </summary>
		[DisplayName("Unità di misura")]
		[Description("Unità di misura")]
		[Category(catGenerale)]
		public String Udm
		{
			get { return (getVarS("Udm")); }
			set { setVar("Udm", value); }
		}

		/// <summary>
		/// P.C.I.
		/// </summary>
		[SdMAttribute(uSdM.MJ_mq, uSdM.MJ_mq)]
		[DisplayName("P.C.I.")]
		[Description("P.C.I.")]
		[Category(catGenerale)]
		public double PCI
		{
			// MJ/mq per the SdM attribute; getPCI returns it unchanged.
			get { return (getVarD("PCI")); }
			set { setVar("PCI", value); }
		}

		/// <summary>
		/// Quantità
		/// </summary>
		[DisplayName("Quantità")]
		[Description("Quantità presente nel compartimento")]
		[Category(catGenerale)]
		public double Qta
		{
			get { return (getVarD("Qta")); }
			set { setVar("Qta", value); }
		}

		/// <summary>
		/// Carico di incendio
		/// </summary>
		[SdMAttribute(uSdM.MJ, uSdM.MJ)]
		[DisplayName("Carico di incendio")]
		[Description("Carico di incendio")]
		[Category(catGenerale)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qf
		{
			get { return (getVarD("Qf")); }
			set { setVar("Qf", value); }
		}

		/// <summary>
		/// Materiale intercettabile
		/// </summary>
		[TypeConverter(typeof(edsBooleanConverter))]
		[DisplayName("Intercettabile")]
		[Description("Determina se il materiale è intercettabile")]
		[Category(catGenerale)]
		public Boolean Intercettabile
		{
			get { return (getVarB("Intercettabile")); }
			set { setVar("Intercettabile", value); }
		}

		//-----------------------------------------------------------------------------------------------------------------------------------
		class objStringConverter : StringConverter
		{
			/// <summary>
			/// Exclusive standard values limit Tipo to Solido, Liquido, Gas and Legno in the
			/// property grid.
			/// </summary>
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return (true);
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return (true);
			}
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Only the Tipo property gets standard values; any other property using this
				// converter gets null.
				if (context.PropertyDescriptor.Name.Equals("Tipo"))
					return (new StandardValuesCollection(_ListofTipo));
				return null;
			}
		}
	}
}
