/*
 * Models a bidder in a tender, type 332, with a name, notes, a status, an economic offer, a
 * proposed duration and four scores. init refreshes the Nominativo registry entry and caches the
 * tender object (type 331, index 1) in gara. getHideProperties and recalc read that cache, so they
 * act only on instances built through a constructor that ran init. find picks the name from a
 * registry list and also stores the province, and Ribasso recomputes the discount from the tender
 * amount each time it is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.Win32;
using selbeZa;
using csiIFC;

namespace selbeZa
{
    public class csiPartecipanteGara : csiObject
        {

		private const string catPartecipante = "A) Partecipante";
		private const string catOffertaEconomica = "B) Offerta economica";
		private const string catOffertaTecnica = "C) Offerta tecnica";
		private const string catPunteggi = "P) Punteggi";

		/// <summary>
		/// Cached tender, filled only by init. It stays null when the one-argument constructor is
		/// used, and every reader checks it for null first.
		/// </summary>
		private csiGara gara = null;
		
		public csiPartecipanteGara(csiComponent component) : base(component, 0) { }
            public csiPartecipanteGara(csiComponent component, int index) : base(component, index) { init(); }
            public csiPartecipanteGara(csiComponent component, int index, bool bInit) : base(component, index)
			{
			if(bInit) init();
			}

            public override void setDefault()
            {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
			}

            /// <summary>
            /// Runs from the index constructors, so gara reflects the tender at construction time
            /// and is not looked up again later.
            /// </summary>
            public override void init()
            {
			component.updateAnagrafica("Nominativo",false);
			gara = (csiGara) component.getObject(331,1);
			}

            public override string objectName() { return "PartecipanteGara"; }

            public override int csiType()
            {
            return 332;
            }

            public override int getIcon(int mode)
            {
                return 1113;
            }

            public override void copyFrom(csiObject csiObj)
            {
            base.copyFrom(csiObj);
            csiPartecipanteGara csiO = (csiPartecipanteGara) csiObj;
            }

			public override csiCheck getCheck(checkMode mode)
				{
				return csiCheck.getTrue();
				}

            /// <summary>
            /// Nominativo is the one key given mode 1, which matches the registry lookup that find
            /// opens for it. All other keys get 0.
            /// </summary>
            public override int getArchivioMode(string key)
            {
				if(key.Equals("Nominativo"))
                    return 1;
                return 0;
            }

			/// <summary>
			/// With no cached tender nothing is hidden. Otherwise the duration and the four score
			/// fields are hidden whenever the tender's Criterio text does not contain
			/// "vantaggiosa". The test is case-sensitive, so a criterion spelled with a capital V
			/// also hides them.
			/// </summary>
			public override string[] getHideProperties()
			{
				List<string> l = new List<string>();
				if(gara != null && !gara.Criterio.Contains("vantaggiosa"))
				{
					l.Add("Durata");
					l.Add("PunteggioOffertaTecnica");
					l.Add("PunteggioOffertaTempo");
					l.Add("PunteggioOffertaEconomica");
					l.Add("PunteggioTotale");
				}
					
				return l.ToArray();
			}
			
            /// <summary>
            /// Only a change of OffertaEconomica resets the tender's Aggiudicatario to "(non
            /// assegnato)", which clears an award made before the offer changed. The method returns
            /// true for every name.
            /// </summary>
            public override bool recalc(string name)
            {
			if(name.Equals("OffertaEconomica"))
				if(gara != null)
				{
				gara.setVar("Aggiudicatario","(non assegnato)");
				}
			return true;
            }

            /// <summary>
            /// For Nominativo, opens the registry list selector. On a selection it writes the
            /// chosen entry's province into NominativoProvincia and returns its name; on no
            /// selection it returns an empty string. Any other variable gets its incoming value
            /// back unchanged.
            /// </summary>
            public override string find(object sender, string varname, string value)
            {
				if(varname.Equals("Nominativo"))
				{
				csiAnagrafica A = (csiAnagrafica) csiActionCommand.SelectByListEditor(
					component,
					this, 
					"Seleziona da lista anagrafica",
					100,
					"",
					true);
				if(!Object.Equals(A, null))
					{
					setVar("NominativoProvincia",A.Provincia);
					return A.Nominativo;
					}
				else
					return "";
				}
				else
					return value;
			}
			
			/// <summary>
			/// Status choices offered by objStringConverter. The Stato getter also passes the first
			/// entry to getCheckString, so the order of the array matters.
			/// </summary>
			public static string[] _ListofStati = new string[]{"Valido", "Escluso", "Anomalo", "Aggiudicatario"};

		/// <summary>
		/// Limits Stato in the property grid to the fixed _ListofStati values, marked exclusive so
		/// free text cannot be typed. For any other property it returns null instead of a value
		/// list.
		/// </summary>
		public class objStringConverter : StringConverter 
			{ 
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; } 
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; } 
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) 
				{ 
				if(context.PropertyDescriptor.Name == "Stato") return new TypeConverter.StandardValuesCollection(_ListofStati);
				else return null;
				} 
			} 

			/// <summary>
			/// Computes the discount as a percentage of the tender amount. With ImportoGara 200000
			/// and OffertaEconomica 170000, (200000 - 170000) / 200000 * 100 = 15. An offer above
			/// the amount gives a negative value, and a zero amount or no tender object gives 0
			/// instead of a division by zero. It looks the tender up afresh rather than using gara,
			/// so it works even when init did not run.
			/// </summary>
			private double getRibasso()
			{
			double ribasso = 0.0;
			csiGara A = (csiGara) component.getObject(331,1);
			if(!Object.Equals(A, null))
				{
				if(A.ImportoGara != 0.0)
					ribasso = ((A.ImportoGara - OffertaEconomica)/A.ImportoGara)*100;
				}
			return ribasso;
			}

			// properties

			[Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
			[Description("Nominativo")]
			[Category(catPartecipante)]
			public string Nominativo 
				{
				set{ setVar("Nominativo",value); }
				get{ return getVarS("Nominativo"); }
				}
		

			/// <summary>
			/// Read-only here and hidden from the grid. Its only writer in this class is find.
			/// </summary>
			[Description("Provincia")]
			[Category("B) Posizione")]
			[Browsable(false)]
			public string NominativoProvincia 
				{
				get{ return getVarS("NominativoProvincia"); }
				}
			
			[Editor(typeof(edsTextEditor),typeof(UITypeEditor))]
			[TypeConverter(typeof(edsMultilineStringConverter))]
			[Description("Note")]
			[Category(catPartecipante)]
			public string Note 
				{
				set{ setVar("Note",value); }
				get{ return getVarS("Note"); }
				}
		
			
			[TypeConverter(typeof(objStringConverter))]
			[Description("Stato")]
			[Category(catPartecipante)]
			public string Stato 
				{
					set
						{ 
						setVar("Stato",value); 
						}
					get
						{ 
						return getCheckString("Stato",_ListofStati[0]);
						}
				}
		

			[DisplayName("Offerta")]
			[Description("Offerta economica [euro]")]
			[Category(catOffertaEconomica)]
			public double OffertaEconomica 
				{
				set{ setVar("OffertaEconomica",value); }
				get{ return getVarD("OffertaEconomica"); }
				}


			[Description("Ribasso [%]")]
			[Category(catOffertaEconomica)]
			[TypeConverter(typeof(edsLibraryDoubleConverter))]
			[Decimal(4)]
			public double Ribasso 
				{
				// Each read recomputes the discount, stores it with setVarD and returns what
				// setVarD gives back, so the stored Ribasso follows the current offer and tender
				// amount.
				get{ return setVarD("Ribasso",getRibasso()); }
				}


			[DisplayName("Durata proposta")]
			[Description("Durata proposta [gg]")]
			[Category(catOffertaTecnica)]
			public int Durata 
				{
				set{ setVar("Durata",value); }
				get{ return getVarI("Durata"); }
				}
			
			[DisplayName("Offerta tecnica")]
			[Description("Punteggio dell'offerta tecnica")]
			[Category(catPunteggi)]
			[Decimal(3)]
			[TypeConverter(typeof(edsLibraryDoubleConverter))]
			public double PunteggioOffertaTecnica 
				{
				set{ setVar("PunteggioOffertaTecnica",value); }
				get{ return getVarD("PunteggioOffertaTecnica"); }
				}


			[DisplayName("Offerta tempo")]
			[Description("Punteggio dell'offerta tempo")]
			[Category(catPunteggi)]
			[Decimal(3)]
			[TypeConverter(typeof(edsLibraryDoubleConverter))]
			public double PunteggioOffertaTempo 
				{
				set{ setVar("PunteggioOffertaTempo",value); }
				get{ return getVarD("PunteggioOffertaTempo"); }
				}


			[DisplayName("Offerta economica")]
			[Description("Punteggio dell'offerta economica")]
			[Category(catPunteggi)]
			[Decimal(3)]
			[TypeConverter(typeof(edsLibraryDoubleConverter))]
			public double PunteggioOffertaEconomica 
				{
				set{ setVar("PunteggioOffertaEconomica",value); }
				get{ return getVarD("PunteggioOffertaEconomica"); }
				}
			

			[DisplayName("Totale")]
			[Description("Punteggio totale")]
			[Category(catPunteggi)]
			[Decimal(3)]
			[TypeConverter(typeof(edsLibraryDoubleConverter))]
			public double PunteggioTotale 
				{
				set{ setVar("PunteggioTotale",value); }
				get{ return getVarD("PunteggioTotale"); }
				}


        }
}
