/*
 * Converts a value between units of one measurement category and exposes the inputs and the result
 * as property-grid fields. Tipo picks the category, and objStringConverter fills the unit
 * dropdowns from the static _ListofValues. That list is replaced only when recalc receives the
 * name "Tipo". Any other recalc call reads Origine, Destinazione and Valore and writes the result
 * into Conversione through SdM. ExecuteAction routes action 99 to recalc, using param3 as the name
 * of the changed property.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace selbeZa
{
	// ********************************
	// CLASSE zenlelixCalcConversioniUDM ***
	// ********************************
	public class zenlelixCalcConversioniUDM : zenlelixObject
	{
		/// <summary>
		/// Category names; each entry must match a branch in recalc, onChangeTipo and
		/// getDefaultValue exactly, and entry 0 is the default for Tipo.
		/// </summary>
		private static string[] _ListofTypeUDM = new string[] { "Lunghezze", "Aree" , "Volumi", "Massa", "Energia" };
		/// <summary>
		/// Static, so it is shared by every instance: a change of Tipo on one object changes the
		/// unit dropdown for all of them. It starts with the length units until onChangeTipo
		/// replaces it.
		/// </summary>
		public static string[] _ListofValues = SdM._unitàL;
		/// <summary>
		/// Makes the Tipo, Origine and Destinazione fields dropdowns whose lists are chosen by
		/// property name; because the lists are exclusive, the grid accepts only listed entries.
		/// </summary>
		public class objStringConverter : StringConverter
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
				// Origine and Destinazione read the same list, so both offer units from the
				// category that onChangeTipo applied most recently.
				if (context.PropertyDescriptor.Name == "Origine" || context.PropertyDescriptor.Name == "Destinazione")
					return new TypeConverter.StandardValuesCollection(_ListofValues);
				if (context.PropertyDescriptor.Name == "Tipo")
					return new TypeConverter.StandardValuesCollection(_ListofTypeUDM);
				// Any other property gets no standard values.
				return null;
			}
		}

		// ---------------
		// Categorie *****
		// ---------------
		private const string catGenerale = "A) Generale";
		private const string catOrigine = "B) Origine";
		private const string catDestinazione = "C) Destinazione";

		// --------------------
		// Costruttori ********
		// --------------------
		public zenlelixCalcConversioniUDM(zenlelixComponent component) : base(component, 0) { }
		public zenlelixCalcConversioniUDM(zenlelixComponent component, int index) : base(component, index) { }
		public zenlelixCalcConversioniUDM(zenlelixComponent component, int index, bool bInit) : base(component, index) { }

		public override void setDefault()
		{
			base.setDefault();
		}

		public override string objectName()
		{
			return "CalcConversioniUDM";
		}

		public override int zenlelixType()
		{
			return 3293;
		}

		public override int getIcon(int mode)
		{
			return 347;
		}

		public override bool isSingle()
		{
			return true;
		}

		// -----------------------------------------
		// Inizializzazione e ricalcoli ************
		// -----------------------------------------
		public override bool recalc(string name)
		{
			// A change of category only swaps the unit list and returns; Conversione is not
			// recomputed on that call.
			if (name.Equals("Tipo"))
			{
				onChangeTipo();
				return true;
			}

			// Each branch turns both unit names into SdM unit descriptors with the lookup for that
			// category before converting Valore. If Tipo matches no category, Conversione keeps
			// its previous value.
			if (Tipo.Equals("Lunghezze"))
				Conversione = SdM.Convert(SdM.getSdM_L(Origine), SdM.getSdM_L(Destinazione), Valore);
			else if (Tipo.Equals("Aree"))
				Conversione = SdM.Convert(SdM.getSdM_S(Origine), SdM.getSdM_S(Destinazione), Valore);
			else if (Tipo.Equals("Volumi"))
				Conversione = SdM.Convert(SdM.getSdM_V(Origine), SdM.getSdM_V(Destinazione), Valore);
			else if (Tipo.Equals("Massa"))
				Conversione = SdM.Convert(SdM.getSdM_M(Origine), SdM.getSdM_M(Destinazione), Valore);
			else if (Tipo.Equals("Energia"))
				Conversione = SdM.Convert(SdM.getSdM_E(Origine), SdM.getSdM_E(Destinazione), Valore);

			return true;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(getCommands(), action);
			// The command key is resolved first, but only action 99 is handled here; every other
			// action goes to the base class.
			if (action == 99)
			{
				recalc(param3);
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		private void onChangeTipo()
		{
			// An unmatched Tipo leaves the previous list in place.
			if (Tipo.Equals("Lunghezze"))
				_ListofValues = SdM._unitàL;
			else if (Tipo.Equals("Aree"))
				_ListofValues = SdM._unitàS;
			else if (Tipo.Equals("Volumi"))
				_ListofValues = SdM._unitàV;
			else if (Tipo.Equals("Massa"))
				_ListofValues = SdM._unitàM;
			else if (Tipo.Equals("Energia"))
				_ListofValues = SdM._unitàE;
		}
		/// <summary>
		/// Supplies the first unit of the current category as the default for Origine and
		/// Destinazione, so a new conversion starts from that unit on both sides; returns "" when
		/// Tipo matches no category.
		/// </summary>
		private string getDefaultValue()
		{
			if (Tipo.Equals("Lunghezze"))
				return SdM._unitàL[0];
			if (Tipo.Equals("Aree"))
				return SdM._unitàS[0];
			if (Tipo.Equals("Volumi"))
				return SdM._unitàV[0];
			if (Tipo.Equals("Massa"))
				return SdM._unitàM[0];
			if (Tipo.Equals("Energia"))
				return SdM._unitàE[0];
			return "";
		}

		// -------------
		// Proprietà ***
		// -------------
		[DisplayName("Tipo"), Description("Tipo di conversione")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true,false,false)]
		public string Tipo
		{
			// Defaults to "Lunghezze", the first entry of the category list.
			get { return getCheckString("Tipo", _ListofTypeUDM[0]); }
			set { setVar("Tipo", value); }
		}

		[DisplayName("Unità di misura"), Description("Unità di misura dell'origine")]
		[Category(catOrigine)]
		[TypeConverter(typeof(objStringConverter))]
		public string Origine
		{
			// The default follows Tipo, so it changes when the category changes.
			get { return getCheckString("Origine", getDefaultValue()); }
			set { setVar("Origine", value); }
		}

		[ Description("Valore")]
		[Category(catOrigine)]
		public double Valore
		{
			get { return getVarD("Valore"); }
			set { setVar("Valore", value); }
		}

		[DisplayName("Unità di misura"), Description("Unità di misura della destinazione")]
		[Category(catDestinazione)]
		[TypeConverter(typeof(objStringConverter))]
		public string Destinazione
		{
			get { return getCheckString("Destinazione", getDefaultValue()); }
			set { setVar("Destinazione", value); }
		}

		[DisplayName("Valore convertito"), Description("Valore convertito")]
		[Category(catDestinazione)]
		public double Conversione
		{
			get { return getVarD("Conversione"); }
			set { setVar("Conversione", value); }
		}
	}
}
