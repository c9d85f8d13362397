/*
 * Holds the input data of one fila of tiranti: level, inclination, spacing, diameter, cordolo size
 * and the reinforcement of the chosen type. Tipo selects among three reinforcement groups, and
 * getHideProperties leaves only the matching pair of properties visible in the grid. All values
 * are stored as named variables through getVarD, getVarI and setVar.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
	public class zenlelixFilaTiranti : zenlelixObject
	{
		private const string catGenerale = "A) Generale";
		private const string catAttivi = "B1) Tiranti attivi";
		private const string catPassiviBarre = "B2) Tiranti passivi con barre";
		private const string catPassiviTubolari = "B3) ATiranti passivi con tubolari";

		/// <summary>
		/// Only the constructors taking an index can run init: the second always does, the third
		/// only when bInit is true. init itself adds nothing beyond base.init.
		/// </summary>
		public zenlelixFilaTiranti(zenlelixComponent component) : base(component, 0) { }
		public zenlelixFilaTiranti(zenlelixComponent component, int index) : base(component, index) { init(); }
		public zenlelixFilaTiranti(zenlelixComponent component, int index, Boolean bInit) : base(component, index) { if (bInit) init(); }

		public override void setDefault() { base.setDefault(); }
		public override void init()
		{
			base.init();
		}
		public override string objectName() { return "FilaTiranti"; }
		public override int zenlelixType() { return 3331; }
		public override int getIcon(int mode) { return 234; }
		/// <summary>
		/// Starts from the base class's hidden list and adds each reinforcement pair whose label
		/// differs from Tipo, so a valid Tipo leaves exactly one pair visible. E.g. "passivi con
		/// barre" hides NumTrefoli, AreaTrefoli, DiamTubolare and SpessTubolare. A Tipo outside the
		/// three labels hides all six.
		/// </summary>
		public override string[] getHideProperties()
		{
			System.Collections.Generic.List<string> listHidden = new System.Collections.Generic.List<string>(base.getHideProperties());

			//Armatura attiva
			if (Tipo != "attivi") listHidden.AddRange(new string[] { "NumTrefoli", "AreaTrefoli" });

			//Armatura passiva con barre
			if (Tipo != "passivi con barre") listHidden.AddRange(new string[] { "NumTondini", "DiamTondini" });

			//Armatura passiva con tubolari
			if (Tipo != "passivi con tubolari") listHidden.AddRange(new string[] { "DiamTubolare", "SpessTubolare" });

			return listHidden.ToArray();
		}

		#region Property

		[SdM(uSdM.m, uSdM.ft), DisplayName("Quota"), Description("Quota della fila di tiranti"), Category(catGenerale)]
		public double Quota
		{
			get { return getVarD("Quota"); }
			set { setVar("Quota", value); }
		}

		[SdM(uSdM.gradoc, uSdM.gradoc), DisplayName("Inclinazione"), Description("Inclinazione della fila di tiranti"), Category(catGenerale)]
		public double Inclinazione
		{
			get { return getVarD("Inclinazione"); }
			set { setVar("Inclinazione", value); }
		}

		[SdM(uSdM.m, uSdM.ft), DisplayName("Interasse"), Description("Interasse della fila di tiranti"), Category(catGenerale)]
		public double Interasse
		{
			get { return getVarD("Interasse"); }
			set { setVar("Interasse", value); }
		}

		[SdM(uSdM.mm, uSdM.inch), DisplayName("Diametro"), Description("Diametro del tirante"), Category(catGenerale)]
		public double Diametro
		{
			get { return getVarD("Diametro"); }
			set { setVar("Diametro", value); }
		}

		[SdM(uSdM.m, uSdM.ft), DisplayName("Base cordolo"), Description("Base cordolo"), Category(catGenerale)]
		public double BCordolo
		{
			get { return getVarD("BCordolo"); }
			set { setVar("BCordolo", value); }
		}

		[SdM(uSdM.m, uSdM.ft), DisplayName("Altezza cordolo"), Description("Altezza cordolo"), Category(catGenerale)]
		public double HCordolo
		{
			get { return getVarD("HCordolo"); }
			set { setVar("HCordolo", value); }
		}

		[DisplayName("Tipo"), Description("Tipo tiranti"), Category(catGenerale)]
		[TypeConverter(typeof(zenlelixFilaTiranti.objStringConverter)), Refresh(true)]
		public string Tipo
		{
			// Passes "attivi", the first entry of _ListofTipoTirante, to getCheckString. The
			// stored labels must match the literal strings tested in getHideProperties exactly, or
			// the wrong groups are hidden.
			get { return getCheckString("Tipo", _ListofTipoTirante[0]); }
			set { setVar("Tipo", value); }
		}


		//===============================ARMATURA ATTIVA

		[DisplayName("Numero trefoli"), Description("Numero trefoli"), Category(catAttivi)]
		public int NumTrefoli
		{
			// NumTrefoli and NumTondini are integers read with getVarI, unlike the double values
			// around them.
			get { return getVarI("NumTrefoli"); }
			set { setVar("NumTrefoli", value); }
		}

		[SdM(uSdM.mmq, uSdM.mmq), DisplayName("Area trefoli"), Description("Area trefoli"), Category(catAttivi)]
		public double AreaTrefoli
		{
			get { return getVarD("AreaTrefoli"); }
			set { setVar("AreaTrefoli", value); }
		}

		//===============================ARMATURA PASSIVA BARRE
		[DisplayName("Numero tondini"), Description("Numero trefoli"), Category(catPassiviBarre)]
		public int NumTondini
		{
			get { return getVarI("NumTondini"); }
			set { setVar("NumTondini", value); }
		}

		[SdM(uSdM.mm, uSdM.inch), DisplayName("Diametro"), Description("Diametro del tondino"), Category(catPassiviBarre)]
		public double DiamTondini
		{
			get { return getVarD("DiamTondini"); }
			set { setVar("DiamTondini", value); }
		}
		//===============================ARMATURA PASSIVA TUBOLARI
		[SdM(uSdM.mm, uSdM.inch), DisplayName("Diametro"), Description("Diametro tubolare"), Category(catPassiviTubolari)]
		public double DiamTubolare
		{
			get { return getVarD("DiamTubolare"); }
			set { setVar("DiamTubolare", value); }
		}

		[SdM(uSdM.mm, uSdM.inch), DisplayName("Spessore"), Description("Spessore tubolare"), Category(catPassiviTubolari)]
		public double SpessTubolare
		{
			get { return getVarD("SpessTubolare"); }
			set { setVar("SpessTubolare", value); }
		}
		#endregion

		#region List

		/// <summary>
		/// Public and static, so the list is shared by every instance. Changing an entry changes
		/// both the drop-down choices and the default Tipo, while getHideProperties still tests the
		/// literal labels.
		/// </summary>
		public static string[] _ListofTipoTirante = new string[] { "attivi", "passivi con barre", "passivi con tubolari" };

		/// <summary>
		/// Offers _ListofTipoTirante as an exclusive drop-down for Tipo only; for any other
		/// property it returns null.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Tipo"))
					return new StandardValuesCollection(_ListofTipoTirante);
				else
					return null;
			}
		}
		#endregion
	}
}
