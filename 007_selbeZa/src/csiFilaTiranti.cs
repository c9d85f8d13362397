/*
 * Holds one row of tiranti: its level, inclination, spacing, diameter, capping beam size and a
 * type chosen from three fixed entries, each stored as a named variable behind a property-grid
 * property. The selected type decides which reinforcement fields show: getHideProperties hides the
 * fields belonging to the two types not chosen, on top of whatever the base class hides. The type
 * list is a static array whose order the hide checks depend on, and the nested converter offers it
 * as a fixed drop-down for Tipo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class csiFilaTiranti: csiObject
	{

		// category names used for property grid
		const string catGenerale = "A) Generale";
		const string catAttivi = "B1) Tiranti attivi";
		const string catPassiviBarre = "B2) Tiranti passivi con barre";
		const string catPassiviTubolari = "B3) ATiranti passivi con tubolari";

		/// <summary>
		/// Order matters: index 0 shows the strand fields, 1 the bar fields and 2 the tube fields,
		/// and index 0 is also the default Tipo. The array is public and static, so a change here
		/// reaches every instance and the converter.
		/// </summary>
		public static string[] _ListofTipoTirante = new string[] { "attivi", "passivi con barre", "passivi con tubolari" };

		// csiObject constructor
		public csiFilaTiranti(csiComponent component) : base(component, 0)
      {
      }

		// csiObject constructor
		public csiFilaTiranti(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiFilaTiranti(csiComponent component, int index, bool bInit) : base(component, index)
		{
			// Passing false skips init, which here only runs the base init.
			if(bInit)
			{
				init();
			}
		}

		public override void setDefault()
		{
			base.setDefault();
		}

		/// initialize object
		public override void init()
		{
			base.init();
		}

		public override string objectName()
		{
			return "FilaTiranti";
		}

			// csiSoil_type identifies the type of this class in a csi4 document
		public override int csiType()
		{
      	return 3331;
		}

		/// icon
		public override int getIcon(int mode)
		{
			// show image in properties view
			return 234;
		}

		public override string[] getHideProperties()
		{
			// Starts from the base class's hidden list so those entries stay hidden. For any
			// listed Tipo exactly two of the three tests below fire; for example "passivi con
			// barre" hides the strand and tube fields and keeps NumTondini and DiamTondini. A
			// value matching none of the entries hides all six fields.
			var props = new List<string>(base.getHideProperties());

			// show/hide
			if(!Tipo.Equals(_ListofTipoTirante[0]))
			{
				props.AddRange(new string[] { "NumTrefoli", "AreaTrefoli" });
			}

			if(!Tipo.Equals(_ListofTipoTirante[1]))
			{
				props.AddRange(new string[] { "NumTondini", "DiamTondini" });
			}

			if(!Tipo.Equals(_ListofTipoTirante[2]))
			{
				props.AddRange(new string[] { "DiamTubolare", "SpessTubolare" });
			}

			return props.ToArray();
		}

		/* ------------------------------------------------------------------------------------- */
		// Property grid manage: setting the properties
		// rememeber that some hiddden properties are to be calculated when recalc is made
		#region Properties

		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Quota")]
		[Description("Quota della fila di tiranti")]
		[Category(catGenerale)]
		public double Quota
		{
			get { return getVarD("Quota"); }
			set { setVar("Quota", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.gradoc, uSdM.gradoc)]
		[DisplayName("Inclinazione")]
		[Description("Inclinazione della fila di tiranti")]
		[Category(catGenerale)]
		public double Inclinazione
		{
			get { return getVarD("Inclinazione"); }
			set { setVar("Inclinazione", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Interasse")]
		[Description("Interasse della fila di tiranti")]
		[Category(catGenerale)]
		public double Interasse
		{
			get { return getVarD("Interasse"); }
			set { setVar("Interasse", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.mm, uSdM.inch)]
		[DisplayName("Diametro")]
		[Description("Diametro del tirante")]
		[Category(catGenerale)]
		public double Diametro
		{
			get { return getVarD("Diametro"); }
			set { setVar("Diametro", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Base cordolo")]
		[Description("Base cordolo")]
		[Category(catGenerale)]
		public double BCordolo
		{
			get { return getVarD("BCordolo"); }
			set { setVar("BCordolo", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[DisplayName("Altezza cordolo")]
		[Description("Altezza cordolo")]
		[Category(catGenerale)]
		public double HCordolo
		{
			get { return getVarD("HCordolo"); }
			set { setVar("HCordolo", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[DisplayName("Tipo")]
		[Description("Tipo tiranti")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string Tipo
		{
			// Falls back to "attivi", the first list entry, so a new row shows the strand fields.
			get { return getCheckString("Tipo", _ListofTipoTirante[0]); }
			set { setVar("Tipo", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[DisplayName("Numero trefoli")]
		[Description("Numero trefoli")]
		[Category(catAttivi)]
		public int NumTrefoli
		{
			get { return getVarI("NumTrefoli"); }
			set { setVar("NumTrefoli", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.mmq, uSdM.mmq)]
		[DisplayName("Area trefoli")]
		[Description("Area trefoli")]
		[Category(catAttivi)]
		public double AreaTrefoli
		{
			get { return getVarD("AreaTrefoli"); }
			set { setVar("AreaTrefoli", value); }
		}
		
		/* ------------------------------------------------------------------------------------- */
		[DisplayName("Numero tondini")]
		[Description("Numero trefoli")]
		[Category(catPassiviBarre)]
		public int NumTondini
		{
			get { return getVarI("NumTondini"); }
			set { setVar("NumTondini", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.mm, uSdM.inch)]
		[DisplayName("Diametro")]
		[Description("Diametro del tondino")]
		[Category(catPassiviBarre)]
		public double DiamTondini
		{
			get { return getVarD("DiamTondini"); }
			set { setVar("DiamTondini", value); }
		}

		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.mm, uSdM.inch)]
		[DisplayName("Diametro")]
		[Description("Diametro tubolare")]
		[Category(catPassiviTubolari)]
		public double DiamTubolare
		{
			get { return getVarD("DiamTubolare"); }
			set { setVar("DiamTubolare", value); }
		}
		
		/* ------------------------------------------------------------------------------------- */
		[SdMAttribute(uSdM.mm, uSdM.inch)]
		[DisplayName("Spessore")]
		[Description("Spessore tubolare")]
		[Category(catPassiviTubolari)]
		public double SpessTubolare
		{
			get { return getVarD("SpessTubolare"); }
			set { setVar("SpessTubolare", value); }
		}

		#endregion

		///////////////////////////////
		// Implementazione methodi aggiunti o sovrascritti
		// costruzione del tipo di dato
		private class objStringConverter: StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			/// <summary>
			/// Exclusive standard values restrict Tipo to the drop-down entries.
			/// </summary>
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				
				// Only Tipo has a list; any other property using this converter gets null.
				if(context.PropertyDescriptor.Name.Equals("Tipo"))
				{
					return new StandardValuesCollection(_ListofTipoTirante);
				}

            return null;
			}
		}
	}
}
