/*
 * Holds one unit as named variables: name, total coefficient, unit price, commercial area and
 * price. importFrom fills all five from a data row, optionally adding a building name in front of
 * the unit name.
 */
using System;
using System.Windows.Forms;

namespace selbeZa
{
	public class csiUnitaStiImm : csiObject
	{
		/// <summary>
		/// Unlike the other two constructors, this one calls the base constructor without an index.
		/// </summary>
		public csiUnitaStiImm(csiComponent component)
			: base(component)
		{
		}

		public csiUnitaStiImm(csiComponent component, int index)
			: base(component, index)
		{
		}

		public csiUnitaStiImm(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit) init();
		}

		public override string objectName()
		{
			return "UnitaStiImm";
		}

		/// <summary>
		/// The list name "Unita" differs from the object name "UnitaStiImm".
		/// </summary>
		public override string objectListName()
		{
			return "Unita";
		}

		public override int csiType()
		{
			return 3 * 1000 + 48;
		}

		/// <summary>
		/// Copies each field from r_unita. When NomeEdificio is not empty the name becomes
		/// building, dot, unit: "B" and "2" give "B.2", while an empty building name keeps "2".
		/// NomeEdificio must not be null, because Equals is called on it.
		/// </summary>
		public void importFrom(string NomeEdificio,csiDataRow r_unita)
		{
			Nome=r_unita.get("Nome");
			if(!NomeEdificio.Equals("")) Nome=NomeEdificio+"."+Nome;
			CoeffTot=r_unita.getD("CoeffTot");
			Pu=r_unita.getD("Pu");
			SupComm=r_unita.getD("SupComm");
			// Prezzo is copied from the row; it is not derived from Pu and SupComm in this class.
			Prezzo=r_unita.getD("Prezzo");
		}


		// CATEGORY A
		[System.ComponentModel.Description("Nome")]
		[System.ComponentModel.Category("A) Generale")] 
		public string Nome
		{
			get { return getVarS("Nome"); }
			set { setVar("Nome", value);	}
		}

		[DecimalAttribute(3)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		[System.ComponentModel.DisplayName("Coefficiente")]
		[System.ComponentModel.Description("Coeff. totale")]
		[System.ComponentModel.Category("A) Generale")] 
		public double CoeffTot
		{
			get { return getVarD("CoeffTot"); }
			set { setVar("CoeffTot", value); }
		}

		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		[System.ComponentModel.DisplayName("Prezzo unitario")]
		[System.ComponentModel.Description("Prezzo unitario [euro/mq]")]
		[System.ComponentModel.Category("A) Generale")] 
		public double Pu
		{
			get { return getVarD("Pu"); }
			set { setVar("Pu", value); }
		}


		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		[System.ComponentModel.DisplayName("Superficie commerciale")]
		[System.ComponentModel.Description("Superficie commerciale [mq]")]
		[System.ComponentModel.Category("A) Generale")] 
		public double SupComm
		{
			get { return getVarD("SupComm"); }
			set { setVar("SupComm", value); }
		}

		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		[System.ComponentModel.DisplayName("Prezzo")]
		[System.ComponentModel.Description("Prezzo [euro]")]
		[System.ComponentModel.Category("A) Generale")] 
		public double Prezzo
		{
			get { return getVarD("Prezzo"); }
			set { setVar("Prezzo", value); }
		}

	} // class csiUnitaStiImm {
}
