/*
 * Exposes read-only rainfall statistics for one duration at a station of type 5012: the duration
 * label and, under daily maxima, mean height, root-mean-square deviation and coefficient of
 * variation. Values are read from the base class's named fields with getVarS and getVarD, and no
 * setter exists here. Station handling is the same as in the other station-linked records:
 * setDefault copies the current station's Nome, init refills the static station list that limits
 * the Stazione drop-down, and the parent link pairs Stazione with Nome.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

namespace selbeZa
{
	public class csiStatisticaPioggia : csiObject
	{
		private const string catGenerale = "A) Generale";
		private const string catMassimiGiornalieri = "B) Massimi giornalieri";
		private const string catMassimiOrari = "C) Massimi orari";

		/// <summary>
		/// Static and per class: shared by every instance of this class and refilled on each init.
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
				// Only Stazione gets a list; other properties get null.
				if (context.PropertyDescriptor.Name.Equals("Stazione")) return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofStazioni);

				return null;
			}
		}

		/// <summary>
		/// No init call here, unlike the two constructors below.
		/// </summary>
		public csiStatisticaPioggia(csiComponent component) : base(component, 0) { }
		public csiStatisticaPioggia(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiStatisticaPioggia(csiComponent component, int index, bool bInit) : base(component, index)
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
			// With no current station the Stazione value set by base.setDefault stays.
			if (!System.Object.Equals(obj, null))
			{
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
			return "StatisticaPioggia";
		}

		/// <summary>
		/// Type code of this record kind; the parent type code 5012 is returned by csiParent below.
		/// </summary>
		public override int csiType()
		{
			return 5018;
		}

		public override int getIcon(int mode)
		{
			return 1142;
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
			// The first entry of the shared list goes to getCheckString as its second argument, so
			// init must have filled the list beforehand.
			get { return getCheckString("Stazione", _ListofStazioni[0]); }
		}

		/// <summary>
		/// Durata is read as text with getVarS, not as a number.
		/// </summary>
		[System.ComponentModel.Description("Durata di pioggia")]
		[System.ComponentModel.Category(catGenerale)]
		public string Durata
		{
			get { return getVarS("Durata"); }
		}

		[System.ComponentModel.Description("Altezza media di pioggia")]
		[System.ComponentModel.Category(catMassimiGiornalieri)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double hm
		{
			get { return getVarD("hm"); }
		}

		[System.ComponentModel.Description("Scarto quadratico medio")]
		[System.ComponentModel.Category(catMassimiGiornalieri)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double scarto
		{
			get { return getVarD("scarto"); }
		}

		/// <summary>
		/// Cv, scarto and hm are each read from their own field; nothing here derives Cv from the
		/// other two.
		/// </summary>
		[System.ComponentModel.Description("Coefficiente di variazione")]
		[System.ComponentModel.Category(catMassimiGiornalieri)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Cv
		{
			get { return getVarD("Cv"); }
		}
	}
}
