/*
 * Holds room-level coefficients of object type 3052, each with a Tipo, a Descrizione and a Valore.
 * Utilizzazione rows weight rooms by use, for example 0.25 for a balcony against 1.00 for a
 * bedroom. checkCoeff seeds the Utilizzazione table through checkCoefficienteVano, which adds a
 * row only when its Descrizione and Tipo pair is missing, and getCoeff reads a room label's Valore
 * back. The getter, the setter and the drop-down converter keep Tipo to the categories in
 * _ListofTipoCoefficiente.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace selbeZa
{
	public class csiCoefficienteVanoStiImm : csiObject
	{
        /// <summary>
        /// Allowed categories; the Tipo getter falls back to the first one, "Luminosità", for any
        /// stored value not listed here.
        /// </summary>
        internal static string[] _ListofTipoCoefficiente = new string[]{"Luminosità","Prospetto","Orientamento","Altezza","Utilizzazione"};

	private class objStringConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		
		/// <summary>
		/// Offers the list only for this class's Tipo property, and null for every other
		/// descriptor.
		/// </summary>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			if (((System.ComponentModel.PropertyDescriptor)context.PropertyDescriptor).ComponentType.Name == "csiCoefficienteVanoStiImm" && 
			    ((System.ComponentModel.PropertyDescriptor)context.PropertyDescriptor).Name == "Tipo")
			{
				return (new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipoCoefficiente));
			}
		
			return null;
		}
	} // end of inner class

/////////////////////////////////////////////////////////////////////////////////
		public csiCoefficienteVanoStiImm(csiComponent component) : base (component,0)
		{
		}
		
		public csiCoefficienteVanoStiImm(csiComponent component,int index) : base(component,index)
		{
		}

		/// <summary>
		/// bInit is not used, so this behaves the same as the two-argument constructor.
		/// </summary>
		public csiCoefficienteVanoStiImm(csiComponent component,int index, bool bInit) : base(component,index)
		{
		}

		/// <summary>
		/// Only Utilizzazione rows are seeded. Rows already present keep their stored Valore, so
		/// running this again does not reset values changed after seeding.
		/// </summary>
		static public void checkCoeff(csiComponent component)
		{
			checkCoefficienteVano(component,"Camera","Utilizzazione",1.00);
			checkCoefficienteVano(component,"Cucina","Utilizzazione",1.00);
			checkCoefficienteVano(component,"Soggiorno","Utilizzazione",1.00);
			checkCoefficienteVano(component,"Bagno","Utilizzazione",1.00);
			checkCoefficienteVano(component,"WC","Utilizzazione",1.00);
			checkCoefficienteVano(component,"Pranzo","Utilizzazione",1.00);
			checkCoefficienteVano(component,"Balcone","Utilizzazione",0.25);
			checkCoefficienteVano(component,"Loggia","Utilizzazione",0.25);
			checkCoefficienteVano(component,"Cantina","Utilizzazione",0.50);
			checkCoefficienteVano(component,"Corridoio","Utilizzazione",1.00);
			checkCoefficienteVano(component,"Ripostiglio","Utilizzazione",1.00);
			checkCoefficienteVano(component,"Disimpegno","Utilizzazione",1.00);
			checkCoefficienteVano(component,"VanoScala","Utilizzazione",1.00);
			checkCoefficienteVano(component,"Autorimessa","Utilizzazione",0.60);
			checkCoefficienteVano(component,"Ingresso","Utilizzazione",1.00);
			checkCoefficienteVano(component,"Portico","Utilizzazione",0.30);
			checkCoefficienteVano(component,"Servizi","Utilizzazione",1.00);
			checkCoefficienteVano(component,"Taverne interrate","Utilizzazione",0.50);
			checkCoefficienteVano(component,"Mansarde e sottotetti","Utilizzazione",0.50);
		}  
		
		/// <summary>
		/// Looks up the Utilizzazione row for a room label and returns its Valore, or 0 when none
		/// exists; for example, "Cantina" gives 0.50. The result is cast to this class, so the
		/// type-3052 lookup must return objects of this class.
		/// </summary>
		static public double getCoeff(csiComponent component,string descrizione)
		{
			csiCoefficienteVanoStiImm coeff;
			
			coeff = (csiCoefficienteVanoStiImm)component.getObject(3052,"Tipo","Utilizzazione",
			                                                       "Descrizione",descrizione);

			if (!Equals(coeff,null))
				return coeff.Valore;
				
			return 0;		
		}

		public override string objectName()
		{
				return "CoefficienteVanoStiImm";
		}

		public override int csiType()
		{
			return 3052;
		}

		/// <summary>
		/// On insert, the duplicate check here uses Descrizione alone, so a label already present
		/// under any Tipo is rejected. Empty labels are rejected in every mode.
		/// </summary>
		public override csiCheck getCheck(checkMode mode)
		{
			if (mode == checkMode.insert)
				if (component.getDataCount(csiType(),"Descrizione",Descrizione) > 0)
					return csiCheck.getFalse("Descrizione già utilizzata");

			if (Descrizione.Equals(""))
				return csiCheck.getFalse("Descrizione non assegnata"); 

			return csiCheck.getTrue();
		}

		public override bool canLoadExternalData(int mode)
		{
			return true;
		}
		
		public override int getIcon(int mode)
		{
			return 264; // coefficiente
		}

		public static void checkCoefficienteVano(csiComponent component,string Descrizione, string Tipo,  double value)
		{
			checkCoefficienteVano(component, Descrizione, Tipo, value, "");
		}

		/// <summary>
		/// Adds the row only when no type-3052 object has this Descrizione and Tipo. The setters
		/// drop an unlisted Tipo or a rejected Valore, which leaves the values from setDefault in
		/// the added row.
		/// </summary>
		public static void checkCoefficienteVano(csiComponent component,string Descrizione, string Tipo,  double value, string criterio)
		{
			if (Equals(component.getObject(3052,"Descrizione",Descrizione,"Tipo",Tipo), null))
			{
				csiCoefficienteVanoStiImm coeff;
				
				coeff = new csiCoefficienteVanoStiImm(component);
				coeff.createDataRow();
				coeff.setDefault();
				coeff.Descrizione = Descrizione;
				coeff.Tipo = Tipo;
				coeff.Valore = value;
				coeff.Criterio = criterio;
				
				component.addNewObject(coeff);
			}
		}

/////////////////////////////////////////////////////////////////////////////////

		[Description("Tipo di coefficiente"),Category("A) Generale"), 
		 TypeConverter(typeof(objStringConverter)), RefKey(1,"Luminosità;Prospetto;Orientamento;Altezza;Utilizzazione")]
		public string Tipo
		{
			get
			{
				// Any stored value outside the list, including an empty one, reads as
				// "Luminosità".
				string tipo = getVarS("Tipo");
				
				for (int i = 1; i <= _ListofTipoCoefficiente.Length;i++)
					if (_ListofTipoCoefficiente[i-1] == tipo)
						return tipo;
					
				return _ListofTipoCoefficiente[0];
			}
			set
			{
				// Unlisted values are ignored, keeping the previous Tipo; the entries are
				// distinct, so at most one write happens.
				for (int i = 1; i <= _ListofTipoCoefficiente.Length;i++)
					if (_ListofTipoCoefficiente[i-1] == value)
						setVar("Tipo",_ListofTipoCoefficiente[i-1]);
			}
		}		

		[Description("Descrizione"),Category("A) Generale")]
		public string Descrizione
		{
			get
			{
				return getVarS("Descrizione");
			}
			set
			{
				setVar("Descrizione",value);
			}
		}		

		[Description("Valore"),Category("A) Generale"),Range("]0;2]")]
		public double Valore
		{
			get
			{
				return getVarD("Valore");
			}
			set			
			{
				// A rejected value triggers showRange and is not stored, so the previous Valore
				// stays.
				if (checkRange("Valore", value))
					setVar("Valore",value);
				else
					showRange("Valore");
			}
		}
		
		[Description("Criterio per la selezione automatica"),Category("A) Generale")]
		public string Criterio
		{
			get
			{
				return getCheckString("Criterio","");
			}
			set
			{
				setVar("Criterio",value);
			}
		}
	
/////////////////////////////////////////////////////////////////////////////////

	}

	}
