/*
 * Stores named multiplying coefficients for a property unit under object type 3051. Each row has a
 * Tipo category, a Descrizione label, a numeric Valore and an optional Criterio string. checkCoeff
 * seeds a default table through checkCoefficienteUnità, which adds a row only when that
 * Descrizione and Tipo pair is absent, so repeated calls leave existing rows and edited values
 * untouched. getCoeffValue maps a unit's chosen label for a category back to its Valore, and
 * fillUnità uses it to copy a csiUnitaImmobiliare's surfaces, price and coefficients into a
 * StiImm.Immobile. getCoeffLabel goes the other way, from a value to the first matching label.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace selbeZa
{
	public class csiCoefficienteUnitaStiImm : csiObject
	{
        /// <summary>
        /// Allowed Tipo categories. The Tipo getter, the Tipo setter and the drop-down converter
        /// all read this array, and the getter returns its first entry, "Stato", for any unlisted
        /// stored value.
        /// </summary>
        internal static string[] _ListofTipoCoefficiente = new string[]{"Stato","Finiture","Piano","PosizionePiano","Destinazione","Estensione","Luminosità","Prospetto","Orientamento","Altezza","ClasseEnergetica","Servizi","Manutenzione","Impianti"};

	/// <summary>
	/// Turns the Tipo property into a closed drop-down in a property grid: both overrides return
	/// true, so only listed values can be picked, not free text.
	/// </summary>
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
		/// Offers the category array only when the descriptor is this class's Tipo property; for
		/// any other component or property it returns null, so no list is offered.
		/// </summary>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			if (((System.ComponentModel.PropertyDescriptor)context.PropertyDescriptor).ComponentType.Name == "csiCoefficienteUnitaStiImm" && 
			    ((System.ComponentModel.PropertyDescriptor)context.PropertyDescriptor).Name == "Tipo")
			{
				return (new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofTipoCoefficiente));
			}
		
			return null;
		}
	} // end of inner class
	
/////////////////////////////////////////////////////////////////////////////////
		public csiCoefficienteUnitaStiImm(csiComponent component) : base (component,0)
		{
		}
		
		public csiCoefficienteUnitaStiImm(csiComponent component,int index) : base(component,index)
		{
		}

		/// <summary>
		/// bInit is not used by this constructor, so it behaves the same as the two-argument one.
		/// </summary>
		public csiCoefficienteUnitaStiImm(csiComponent component,int index, bool bInit) : base(component,index)
		{
		}

		/// <summary>
		/// Seeds the default coefficient table and can be run again, because each call skips a
		/// Descrizione and Tipo pair that already exists and keeps the stored Valore even if it
		/// differs from the number here. The same label can appear under two categories (for
		/// example "normale" under Stato and Finiture) because rows are told apart by the pair.
		/// </summary>
		static public void checkCoeff(csiComponent component)
		{
			// Only Estensione rows carry a Criterio, an interval string over the area. The other
			// calls go through the four-argument overload, which stores an empty Criterio.
			checkCoefficienteUnità(component,"normale [70-120mq]","Estensione",1.0,"]70;120]");
			checkCoefficienteUnità(component,"piccolo [<70 mq]","Estensione",1.1,"[0;70]");
			checkCoefficienteUnità(component,"grande [>120 mq]","Estensione",0.9,"]120;300]");

			checkCoefficienteUnità(component,"ottimo","Stato",1.10);
			checkCoefficienteUnità(component,"normale","Stato",1.00);
			checkCoefficienteUnità(component,"mediocre","Stato",0.85);
			checkCoefficienteUnità(component,"degradato","Stato",0.75);
			
			checkCoefficienteUnità(component,"ottima","Finiture",1.03);
			checkCoefficienteUnità(component,"normale","Finiture",1.00);
			checkCoefficienteUnità(component,"economica","Finiture",0.97);
			
			checkCoefficienteUnità(component,"piano interrato","PosizionePiano",0.95);
			checkCoefficienteUnità(component,"piano terra","PosizionePiano",0.98);
			checkCoefficienteUnità(component,"piano basso","PosizionePiano",1.0);
			checkCoefficienteUnità(component,"piano intermedio","PosizionePiano",1.0);
			checkCoefficienteUnità(component,"piano alto","PosizionePiano",1.05);
			checkCoefficienteUnità(component,"piano attico","PosizionePiano",1.10);
			
			checkCoefficienteUnità(component,"abitazioni residenziali","Destinazione",1.0);
			checkCoefficienteUnità(component,"autorimesse comuni","Destinazione",0.3);
			checkCoefficienteUnità(component,"magazzini","Destinazione",0.8);
			checkCoefficienteUnità(component,"negozi","Destinazione",1.5);
			checkCoefficienteUnità(component,"laboratori","Destinazione",0.9);
			checkCoefficienteUnità(component,"uffici","Destinazione",1.2);
			checkCoefficienteUnità(component,"autorimessa","Destinazione",0.6);
			checkCoefficienteUnità(component,"giardino","Destinazione",0.6);
			checkCoefficienteUnità(component,"spazio comune","Destinazione",0.6);			

			checkCoefficienteUnità(component,"N","Orientamento",0.95);
			checkCoefficienteUnità(component,"NW","Orientamento",0.96);
			checkCoefficienteUnità(component,"NE","Orientamento",0.96);
			checkCoefficienteUnità(component,"S","Orientamento",1.00);
			checkCoefficienteUnità(component,"SW","Orientamento",0.99);
			checkCoefficienteUnità(component,"SE","Orientamento",0.99);
			checkCoefficienteUnità(component,"E","Orientamento",0.99);
			checkCoefficienteUnità(component,"W","Orientamento",0.99);
			
			checkCoefficienteUnità(component,"Normale","Luminosità",1.0);
			checkCoefficienteUnità(component,"Molto luminoso","Luminosità",1.1);
			checkCoefficienteUnità(component,"Poco luminoso","Luminosità",0.95);
			checkCoefficienteUnità(component,"Luminosità insufficiente","Luminosità",0.85);
			
			checkCoefficienteUnità(component,"molto panoramica","Prospetto",1.20);
			checkCoefficienteUnità(component,"panoramica","Prospetto",1.10);
			checkCoefficienteUnità(component,"su strade normali","Prospetto",1.00);
			checkCoefficienteUnità(component,"su strade strette","Prospetto",0.99);
			checkCoefficienteUnità(component,"senza vedute o luci","Prospetto",0.75);
			
			checkCoefficienteUnità(component,"inferiore a 200 cm","Altezza",0.7);
			checkCoefficienteUnità(component,"da 200 a 270 cm","Altezza",0.8);
			checkCoefficienteUnità(component,"da 270 a 300 cm","Altezza",1.0);
			checkCoefficienteUnità(component,"oltre 300 cm","Altezza",1.05);
			
			checkCoefficienteUnità(component,"A","ClasseEnergetica",1.05);
			checkCoefficienteUnità(component,"B","ClasseEnergetica",1.02);
			checkCoefficienteUnità(component,"C","ClasseEnergetica",1.00);
			checkCoefficienteUnità(component,"D","ClasseEnergetica",0.98);
			checkCoefficienteUnità(component,"E","ClasseEnergetica",0.95);
			checkCoefficienteUnità(component,"F","ClasseEnergetica",0.93);
			checkCoefficienteUnità(component,"G","ClasseEnergetica",0.90);
			
			// Servizi reaches 2.0, the upper end of the ]0;2] range declared on Valore; a number
			// the Valore setter rejects would not be stored in the seeded row.
			checkCoefficienteUnità(component,"sufficiente","Servizi",1.0);
			checkCoefficienteUnità(component,"insufficiente","Servizi",0.5);
			checkCoefficienteUnità(component,"discreta","Servizi",1.5);
			checkCoefficienteUnità(component,"ottima","Servizi",2.0);

			checkCoefficienteUnità(component,"sufficiente","Manutenzione",1.0);
			checkCoefficienteUnità(component,"insufficiente","Manutenzione",0.8);
			checkCoefficienteUnità(component,"efficiente","Manutenzione",1.2);

			checkCoefficienteUnità(component,"recenti","Impianti",1.0);
			checkCoefficienteUnità(component,"obsoleti","Impianti",0.8);
		}  

		public override string objectName()
		{
			return "CoefficienteUnitaStiImm";
		}

		public override int csiType()
		{
			// The same number is passed as a literal to getObject and getObjects in the static
			// methods below, so changing it here means changing those lookups too.
			return 3051;
		}

		/// <summary>
		/// On insert, a second row with the same Tipo and Descrizione is rejected before the
		/// empty-label check runs, and the empty-label check applies in every mode. Example:
		/// inserting Stato/"ottimo" when that row already exists returns "Descrizione già
		/// utilizzata".
		/// </summary>
		public override csiCheck getCheck(checkMode mode)
		{
			if (mode == checkMode.insert)
				if (component.getDataCount(csiType(),"Tipo",Tipo,"Descrizione",Descrizione) > 0)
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
			return 1038; // coefficiente
		}

		/// <summary>
		/// Finds rows of this type whose Valore matches value.ToString() as text and returns the
		/// first one's Descrizione; for example, tipo "Stato" with value 1.0 gives "normale". Where
		/// several labels share a value, as "piano basso" and "piano intermedio" do at 1.0, the
		/// order of the returned array decides. With a null or empty result the placeholder "(non
		/// assegnato)" is returned.
		/// </summary>
		static public string getCoeffLabel(csiComponent component,string tipo,double value)
		{	
			csiObject [] obj;
		
			obj = component.getObjects(3051,"Tipo",tipo,"Valore",value.ToString(),false);
			
			if (obj != null)
        		if (obj.Length != 0)
        			return obj[0].getVarS("Descrizione");
        			
        	return "(non assegnato)";
		}
		public static void checkCoefficienteUnità(csiComponent component,string Descrizione, string Tipo,  double value)
		{
			checkCoefficienteUnità(component, Descrizione, Tipo, value, "");
		}

		/// <summary>
		/// Creates and adds a row only when no type-3051 object has this Descrizione and Tipo. The
		/// new row gets its data row and defaults before the four fields overwrite them. Tipo is
		/// stored only if it is in _ListofTipoCoefficiente, and Valore only if checkRange accepts
		/// it, so unlisted or out-of-range input leaves those fields at their defaults in the added
		/// row.
		/// </summary>
		public static void checkCoefficienteUnità(csiComponent component,string Descrizione, string Tipo,  double value, string criterio)
		{
			if (Equals(component.getObject(3051,"Descrizione",Descrizione,"Tipo",Tipo), null))
			{
				csiCoefficienteUnitaStiImm coeff;
				
				coeff = new csiCoefficienteUnitaStiImm(component);
				coeff.createDataRow();
				coeff.setDefault();
				coeff.Descrizione = Descrizione;
				coeff.Tipo = Tipo;
				coeff.Valore = value;
				coeff.Criterio = criterio;
				
				component.addNewObject(coeff);
			}
		}
		
		/// <summary>
		/// Reads the unit's chosen label for the category named Tipo and returns the Valore of the
		/// row with that Tipo and Descrizione; for example, Orientamento "NE" gives 0.96. Returns
		/// 0.0 when the unit has no label or no row matches. Every seeded Valore is positive, so
		/// 0.0 stands apart from them.
		/// </summary>
		static public double getCoeffValue(csiComponent component,string Tipo,csiUnitaImmobiliare u)
		{
			string sDescrizione;
			
			sDescrizione = u.getPropertyValue(Tipo);
			
			if (!sDescrizione.Equals(""))
			{
				csiObject iCoefficiente;
				
				iCoefficiente = component.getObject(3051,"Tipo",Tipo,"Descrizione",sDescrizione);

				if (!Equals(iCoefficiente,null))
					return iCoefficiente.getVarD("Valore");
			}
			
			return 0.0;
		}
		
		/// <summary>
		/// Fills imm from u: the name, the date, the five surface kinds, the ornament and service
		/// factors and the price. It then adds one _klist entry per coefficient, keyed "UI." plus
		/// the category name, and each of these goes through getCoeffValue, so a missing label or
		/// row puts 0.0 in _klist.
		/// </summary>
		static public void fillUnità(csiComponent component,csiUnitaImmobiliare u, StiImm.Immobile imm)
		{
			imm.nome = u.Nome;
			imm.data = u.DataR;
			imm.supComm = u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.commerciale);
			imm.supPrinc = u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.principale);
			imm.supSec = u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.secondaria);
			imm.supOrn = u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.ornamento);
			imm.supServ = u.getSuperficie(csiUnitaImmobiliare.TipoSuperficie.servizio);
			imm.alfaOrn = u.CoeffOrnamento;
			imm.alfaServ = u.CoeffServizio;
			imm.prezzo = u.Prezzo;
			
			// The category name passed here is both the unit property getCoeffValue reads and the
			// Tipo it matches, so a name with no stored Tipo of that name finds no row and yields
			// 0.0.
			imm._klist.Add("UI.AltezzaInterna",getCoeffValue(component,"AltezzaInterna",u));
			imm._klist.Add("UI.Orientamento",getCoeffValue(component,"Orientamento",u));
			imm._klist.Add("UI.Prospetto",getCoeffValue(component,"Prospetto",u));
			imm._klist.Add("UI.Luminosità",getCoeffValue(component,"Luminosità",u));
			imm._klist.Add("UI.Estensione",getCoeffValue(component,"Estensione",u));
			
			imm._klist.Add("UI.PosizionePiano",getCoeffValue(component,"PosizionePiano",u));
			
			imm._klist.Add("UI.Finiture",getCoeffValue(component,"Finiture",u));
			imm._klist.Add("UI.Stato",getCoeffValue(component,"Stato",u));
			imm._klist.Add("UI.ClasseEnergetica",getCoeffValue(component,"ClasseEnergetica",u));
			
			// Yes/no features are stored as 1.0 or 0.0 directly instead of being looked up in the
			// coefficient table.
			if (u.RiscAuto)
				imm._klist.Add("UI.RiscaldamentoAutonomo",1.0);
			else
				imm._klist.Add("UI.RiscaldamentoAutonomo",0.0);

			if (u.isAscensore())
				imm._klist.Add("UI.Ascensore",1.0);
			else
				imm._klist.Add("UI.Ascensore",0.0);
		}
		
/////////////////////////////////////////////////////////////////////////////////

		[Description("Tipo di coefficiente"),Category("A) Generale"), 
		 TypeConverter(typeof(objStringConverter)),RefKey(1,"Stato;Finiture;Piano;Destinazione;Estensione;Luminosità;Prospetto;Orientamento;Altezza;ClasseEnergetica")]
		public string Tipo
		{
			// Returns the stored value only if it is one of the listed categories. Anything else,
			// including an empty field, reads as the first entry, "Stato".
			get
			{
				string tipo = getVarS("Tipo");
				
				for (int i = 1; i <= _ListofTipoCoefficiente.Length;i++)
					if (_ListofTipoCoefficiente[i-1] == tipo)
						return tipo;
					
				return _ListofTipoCoefficiente[0];
			}
			set
			{
				// An unlisted value is ignored and the previous Tipo stays. The loop has no break,
				// but the entries are distinct, so at most one write happens.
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
			// A value checkRange rejects is not stored: showRange is called instead and the old
			// Valore remains.
			set			
			{
				if (checkRange("Valore", value))
					setVar("Valore",value);
				else
					showRange("Valore");
			}
		}
		
		[Description("Criterio per la selezione automatica"),Category("A) Generale")]
		public string Criterio
		{
			// getCheckString is given "" as its default, so rows seeded without a criterion read
			// as an empty string.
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
