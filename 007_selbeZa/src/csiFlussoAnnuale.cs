/*
 * Represents one year of a discounted cash flow as object type 3055. Flusso is the only settable
 * amount, while Anno, the discount factor Sconto and FlussoScontato are read-only here and come
 * straight from the data row.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
	public class csiFlussoAnnuale : csiObject
	{

/////////////////////////////////////////////////////////////////////////////////
		public csiFlussoAnnuale(csiComponent component) : base (component,0)
		{
		}
		
		public csiFlussoAnnuale(csiComponent component,int index) : base(component,index)
		{
		}

		/// <summary>
		/// Only this constructor, with bInit true, calls init(); the other two leave the object as
		/// the base constructor built it.
		/// </summary>
		public csiFlussoAnnuale(csiComponent component,int index, bool bInit) : base(component,index)
		{
			if (bInit)
				init();
		}

		public override string objectName()
		{
			return "FlussoAnnuale";
		}

		public override int csiType()
		{
			return 3055;
		}

		[Description("Anno"),Category("A) Generale")]
		public int Anno
		{
			get
			{
				return getVarI("Anno");
			}
		}	

		[Description("Flusso [euro]"),Category("A) Generale")]
		public double Flusso
		{
			get
			{
				return getVarD("Flusso");
			}
			set
			{
				setVar("Flusso",value);
			}
		}	
		
		/// <summary>
		/// Shown with four decimals through edsLibraryDoubleConverter, while FlussoScontato below
		/// uses two.
		/// </summary>
		[Description("Coefficiente di sconto"),Category("A) Generale"),TypeConverter(typeof(edsLibraryDoubleConverter)),
		Decimal(4)]
		public double Sconto
		{
			get
			{
				return getVarD("Sconto");
			}
		}
		
		[Description("Flusso scontato [euro]"),Category("A) Generale"),TypeConverter(typeof(edsLibraryDoubleConverter)),
		Decimal(2)]
		public double FlussoScontato
		{
			get
			{
				return getVarD("FlussoScontato");
			}
		}
		
/////////////////////////////////////////////////////////////////////////////////

	}

}
