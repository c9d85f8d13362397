/*
 * Exposes read-only results tied to a station of type 5012: a return period T and two sets of the
 * parameters Kt, a and n, one for daily maxima and one for hourly maxima. Values live in the base
 * class's named fields and are read through getVarI and getVarD; this class has no setters, so
 * nothing here computes or changes them. Station handling matches the annual-maxima record:
 * setDefault copies the current station's Nome, init refills a static name list that feeds the
 * exclusive Stazione drop-down, and csiParentRelation links Stazione to the parent's Nome.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

namespace selbeZa
{
	public class csiProbabilitaPioggia : csiObject
	{
		private const string catGenerale = "A) Generale";
		private const string catMassimiGiornalieri = "B) Massimi giornalieri";
		private const string catMassimiOrari = "C) Massimi orari";

		/// <summary>
		/// Distinct from the same-named lists in the other record classes, so this one is filled
		/// only by this class's init.
		/// </summary>
		public static string[] _ListofStazioni = null;

		private class objStringConverter : System.ComponentModel.StringConverter
		{
			// Overrides the GetStandardValuesSupported method of TypeConverter.
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}

			// Overrides the GetStandardValuesExclusive of method of TypeConverter.
			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
			{
				return true;
			}

			// Overrides the GetStandardValues method of TypeConverter.
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				// Any property other than Stazione gets null, meaning no list.
				if (context.PropertyDescriptor.Name.Equals("Stazione")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofStazioni);

				return null;
			}
		}

		/// <summary>
		/// Skips init, so this constructor leaves _ListofStazioni untouched.
		/// </summary>
		public csiProbabilitaPioggia(csiComponent component) : base(component, 0) { }
		public csiProbabilitaPioggia(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiProbabilitaPioggia(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}

		public override void setDefault()
		{
			//-------------------------------------------------------------------
			// Imposta i valori di default
			//-------------------------------------------------------------------
			base.setDefault();

			//-------------------------------------------------------------------
			// Per la stazione prende quella corrente
			//-------------------------------------------------------------------
			csiObject obj = component.getCurrentObject2(5012);
			// With no current station the Stazione value left by base.setDefault stays.
			if (!System.Object.Equals(obj, null)) {
				setVar("Stazione", obj.getVarS("Nome"));
			}
		}

		public override void init()
		{
			//-------------------------------------------------------------------
			// Init della classe
			//-------------------------------------------------------------------
			base.init();

			//-------------------------------------------------------------------
			// Riempie la lista delle stazioni
			//-------------------------------------------------------------------
			_ListofStazioni = component.fillStringList(_ListofStazioni, 5012, "Nome", false);
		}

		public override string objectName()
		{
			return "ProbabilitaPioggia";
		}

		/// <summary>
		/// Type code of this record kind; csiParent's 5012 is the station type whose current object
		/// setDefault reads.
		/// </summary>
		public override int csiType()
		{
			return 5034;
		}

		public override int getIcon(int mode)
		{
			return 1143;
		}

		public override int csiParent()
		{
			return 5012;
		}
		/// <summary>
		/// Child field Stazione is matched to parent field Nome; the array is rebuilt on every
		/// call.
		/// </summary>
		public override string[] csiParentRelation()
		{
			string[] relation = new string[2];
			relation[0] = "Stazione";
			relation[1] = "Nome";
			return relation;
		}
		/// <summary>
		/// Validation passes for every mode.
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

		//---------------------------------------------------------------------------------
		// Property di comodo
		//---------------------------------------------------------------------------------
		[System.ComponentModel.Description("Stazione")]
		[System.ComponentModel.Category(catGenerale)]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		[RefKey(2, "Stazione.Nome")]
		public string Stazione
		{
			// Passes the first name in the shared list to getCheckString, so init must have filled
			// the list before this getter is read.
			get { return getCheckString("Stazione", _ListofStazioni[0]); }
		}

		[System.ComponentModel.DisplayName("Periodo di ritorno (T)")]
		[System.ComponentModel.Description("Tempo di ritorno")]
		[System.ComponentModel.Category(catGenerale)]
		public int T
		{
			get { return getVarI("T"); }
		}

		/// <summary>
		/// Daily and hourly groups share display names; only their category and the _min suffix on
		/// the stored field names tell them apart.
		/// </summary>
		[System.ComponentModel.DisplayName("Coefficiente di crescita (Kt)")]
		[System.ComponentModel.Description("Coefficiente di crescita")]
		[System.ComponentModel.Category(catMassimiGiornalieri)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Kt
		{
			get { return getVarD("Kt"); }
		}

		[System.ComponentModel.DisplayName("Coefficiente a")]
		[System.ComponentModel.Description("Parametro a")]
		[System.ComponentModel.Category(catMassimiGiornalieri)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double a
		{
			get { return getVarD("a"); }
		}

		[System.ComponentModel.DisplayName("Coefficiente n")]
		[System.ComponentModel.Description("Parametro n")]
		[System.ComponentModel.Category(catMassimiGiornalieri)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double n
		{
			get { return getVarD("n"); }
		}

		/// <summary>
		/// Hourly-maxima counterpart of Kt, stored under the field name Kt_min.
		/// </summary>
		[System.ComponentModel.DisplayName("Coefficiente di crescita (Kt)")]
		[System.ComponentModel.Description("Coefficiente di crescita")]
		[System.ComponentModel.Category(catMassimiOrari)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Kt_min
		{
			get { return getVarD("Kt_min"); }
		}

		[System.ComponentModel.DisplayName("Coefficiente a")]
		[System.ComponentModel.Description("Parametro a")]
		[System.ComponentModel.Category(catMassimiOrari)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double a_min
		{
			get { return getVarD("a_min"); }
		}

		[System.ComponentModel.DisplayName("Coefficiente n")]
		[System.ComponentModel.Description("Parametro n")]
		[System.ComponentModel.Category(catMassimiOrari)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double n_min
		{
			get { return getVarD("n_min"); }
		}
	}
}
