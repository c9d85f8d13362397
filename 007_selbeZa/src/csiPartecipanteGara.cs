using System;

namespace selbeZa
{
	//@class csiPartecipanteGara
	/// <summary>
	/// La classe rappresenta il partecipante ad una gara a livelle di offerta misto (economica e/o tecnica).
	/// </summary>
	// Data modifica: 30/04/2019
	// Descrizione: Classe oggetto
	public class csiPartecipanteGara : csiObject
	{
		private const string catPartecipante = "A) Partecipante";
		private const string catOffertaEconomica = "B) Offerta economica";
		private const string catOffertaTecnica = "C) Offerta tecnica";
		private const string catPunteggi = "P) Punteggi";
		/// <summary>
		/// gara is assigned only in init(). Objects built with the single-argument constructor, or
		/// with bInit false, keep it null. For those, getHideProperties hides nothing and recalc
		/// never touches the gara.
		/// </summary>
		private csiGara gara=null;

		//@cmethod Costruttore da Component
		/// <summary>
		/// Costruttore da Component.
		/// </summary>
		public csiPartecipanteGara(csiComponent component) : base(component, 0) { }
		//@cmethod Costruttore da Component e Index
		/// <summary>
		/// Costruttore da Component e Index.
		/// </summary>
		public csiPartecipanteGara(csiComponent component, int index) : base(component, index) { init(); }
		//@cmethod Costruttore da Component e Index (init con flag)
		/// <summary>
		/// Costruttore da Component e Index (init con flag).
		/// </summary>
		public csiPartecipanteGara(csiComponent component, int index, bool bInit) : base(component, index) { if(bInit) init(); }

		//@cmethod Imposta i valori di default 
		///<summary>
        /// Imposta i valori di default.
        /// </summary>
		public override void setDefault()
		{
			// The base defaults are set first. They are then overwritten by the object the
			// component returns for type 332.
			base.setDefault();
			this.copyFrom(component.getObject(csiType()));
		}
		
		//@cmethod Inizializza la classe 
		///<summary>
        /// Inizializza la classe.
        /// </summary>
		public override void init()
		{
			// Nominativo is the same key that getArchivioMode maps to mode 1 and that find handles
			// with the selection list.
			component.updateAnagrafica("Nominativo", false);
			// Il padre dell'oggetto esiste sempre
			gara=(csiGara)component.getObject(331,1);
		}
		
		//@cmethod Restituisce il nome dell'oggetto 
		///<summary>
        /// Restituisce il nome dell'oggetto.
        /// </summary>
		///<returns>Nome dell'oggetto</returns>
		public override string objectName()
		{
			return "PartecipanteGara"; // @NME Nome dell'oggetto (OBBLIGATORIO)
        }

        //@cmethod Restituisce il tipo dell'oggetto 
        ///<summary>
        /// Restituisce il tipo dell'oggetto.
        /// </summary>
        ///<returns>Tipo dell'oggetto</returns>
        public override int csiType()
		{
			// setDefault uses this number as the key for the object to copy defaults from.
			return 332; // @NME Valore del tipo (OBBLIGATORIO)
        }

        //@cmethod Restituisce l'icona dell'oggetto
        ///<summary>
        /// Restituisce l'icona dell'oggetto.
        /// </summary>
        ///<param name="int mode">Permette di restituire le diverse icone del tipo degli oggetti, in questo esempio di seguito i diversi casi:
		/// 0 don't care integer (default caso che viene usato se non sono presenti dei casi corretti..)
		/// 1 modifica
		/// 2 lista/ricerca
		/// 3 creazione nuovo 
		/// (i casi sono indicati nella documentazione)</param>
        ///<returns>Icona</returns>
        public override int getIcon(int mode)
		{
			return 1113; // @NME icona
        }

        //@cmethod Copia le variabili da un altro oggetto di tipo "csiPartecipanteGara"
        ///<summary>
        /// Copia le variabili da un oggetto di tipo "csiPartecipanteGara".
        /// </summary>
        ///<param name="csiObject csiObj">Oggetto da cui copiare</param>
        ///<returns>void</returns>
        public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast throws InvalidCastException when csiObj belongs to another class.
			csiPartecipanteGara tobj = (csiPartecipanteGara) csiObj;
		}

		//@cmethod Restituisce l'oggetto csiCheck che contiene il risultato del controllo di validità dell'oggetto
        ///<summary>
		/// Restituisce l'oggetto "csiCheck" che contiene il risultato del controllo di validità dell'oggetto.
        /// </summary>
        /// <param name="csiObject.checkMode mode">Modalità (controllo parziale, generale..) del controllo</param>
        ///<returns>Lista contenente eventuali errori</returns>
        public override csiCheck getCheck(csiObject.checkMode mode) 
		{
            // Every mode passes. No offer or score value is range-checked here.
            return csiCheck.getTrue();
        }
		
		//@cmethod Metodo per gestire il tipo di archivio (selezione ad albero)
        ///<summary>
		/// Restituisce la modalità di archivio associata alla variabile indicata.
        /// </summary>
        /// <param name="string key">Il nome della variabile su cui si vogliono cambiare le impostazioni</param>
        ///<returns>Modalità di archivio (1 per "Nominativo", altrimenti 0)</returns>
        public override int getArchivioMode(string key)
		{
			// The match is ordinal and case-sensitive. Only the exact key "Nominativo" gets mode
			// 1, and every other key, including case variants, gets 0. A null key throws
			// NullReferenceException.
			if (key.Equals("Nominativo")) {
				return 1;
            }		
			return 0;
		}
		
		//@cmethod Override getHideProperties
		// Data modifica: 30/04/2019
		// Descrizione: Permette di modificare la finestra delle proprieta dell'oggetto
		public override string[] getHideProperties()
		{
			System.Collections.Generic.List<string> v=new System.Collections.Generic.List<string>();

			// The five duration and score properties are hidden unless Criterio contains
			// "vantaggiosa". This match is case-sensitive too. When gara is null, every property
			// stays visible.
			if (gara!=null && !gara.Criterio.Contains("vantaggiosa"))
			{
				v.Add("Durata");
				v.Add("PunteggioOffertaTecnica");
				v.Add("PunteggioOffertaTempo");
				v.Add("PunteggioOffertaEconomica");
				v.Add("PunteggioTotale");
			}
			// When nothing is hidden the result is an empty array, never null.
			return v.ToArray();
		}
		
		//@cmethod Evento sulla modifica di una proprietà dell'oggetto
		// Data modifica: 29/04/2019
		// Descrizione: Evento chiamato al termine dell'assegnazione di una proprietà dell'oggetto per esempio si occupa dell'eventuale aggiornamento dell'aggiudicatario
		public override bool recalc(string name)
		{
			// Only a change to OffertaEconomica resets the gara's Aggiudicatario to "(non
			// assegnato)". Other properties leave the award as it is.
			if (name.Equals("OffertaEconomica") && gara!=null)
				gara.setVar("Aggiudicatario", "(non assegnato)");
			// This always reports success, whatever property changed.
			return true;
		}
		
		//@cmethod Seleziona un elemento
        ///<summary>
        ///Seleziona un elemento.
        /// </summary>
        /// <param name="object sender">Oggetto che ha aperto il pannello</param>
        /// <param name="string varname">Il nome della variabile di origine</param>
        /// <param name="string value">Il nuovo valore assegnato</param>
        ///<returns>Restitusice una stringa da assegnare alla variabile di testo</returns>
        public override string find(object sender, string varname, string value)
		{
			// Only Nominativo opens the selection list. Every other variable gets its incoming
			// value back unchanged.
			if (varname.Equals("Nominativo")) {
				// The cast throws InvalidCastException if the list returns an object of another
				// class.
				csiAnagrafica o=(csiAnagrafica)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista anagrafica", 100, "", true);
				// On a selection, Provincia is stored in the read-only NominativoProvincia before
				// the name is returned. That keeps the two in step. When nothing comes back,
				// Nominativo becomes "" and NominativoProvincia keeps its previous value.
				if (!object.Equals(o,null)) {
					setVar("NominativoProvincia",o.Provincia);
					return o.Nominativo;
				} else
					return "";
			} else 
				return value;
		}
		
		/// <summary>
		/// The Stato getter falls back to element 0, so "Valido" is the default state. Reordering
		/// this array changes that default.
		/// </summary>
		public static string[] _ListofStati=new string[] { "Valido", "Escluso", "Anomalo", "Aggiudicatario" };
		public class objStringConverter : System.ComponentModel.StringConverter
		{
			public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }
			/// <summary>
			/// Exclusive standard values make the property grid offer only a drop-down of these
			/// states, with no free text.
			/// </summary>
			public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) { return true; }
			public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
			{
				// Only the property named "Stato" gets the list. Any other property using this
				// converter gets null.
				if (context.PropertyDescriptor.Name=="Stato") {
					return new System.ComponentModel.TypeConverter.StandardValuesCollection(_ListofStati);
				}
				return null;
			}
		}

		//@cprop Nominativo
		/// <summary>
		/// Nominativo
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: Nominativo dell'offerente (codice di anagrafica)
		[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.Description("Nominativo")]
		[System.ComponentModel.Category("A) Partecipante")]
		public string Nominativo { get { return getVarS("Nominativo"); } set { setVar("Nominativo", value); } }

		//@cprop NominativoProvincia
		/// <summary>
		/// NominativoProvincia
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: Provincia del recapito dell'offerente
		[System.ComponentModel.Description("Provincia")]
		[System.ComponentModel.Category("B) Posizione")]
		[System.ComponentModel.Browsable(false)]
		public string NominativoProvincia { get { return getVarS("NominativoProvincia"); } }
		
		//@cprop Note
		/// <summary>
		/// Note
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: Note libere 
		[System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
		[System.ComponentModel.Description("Note")]
		[System.ComponentModel.Category("A) Partecipante")]
		public string Note { get { return getVarS("Note"); } set { setVar("Note", value); } }

		//@cprop Stato
		/// <summary>
		/// Stato
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: Se valido o escluso
		[System.ComponentModel.Description("Stato")]
		[System.ComponentModel.Category("A) Partecipante")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Stato { get { return getCheckString("Stato", _ListofStati[0]); } set { setVar("Stato", value); } }

		//@cprop OffertaEconomica
		/// <summary>
		/// OffertaEconomica
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: Importo dell'offerta economica
		[System.ComponentModel.DisplayName("Offerta")]
		[System.ComponentModel.Description("Offerta economica [euro]")]
		[System.ComponentModel.Category("B) Offerta economica")]
		public double OffertaEconomica { get { return getVarD("OffertaEconomica"); } set { setVar("OffertaEconomica", value); } }

		//@cprop getRibasso
		//@cfunction Restituisce il ribasso dell'offerta economica quotata
		/// <summary>
		/// Restituisce il ribasso dell'offerta economica quotata
		/// </summary>
		// Data modifica: 21/03/2019
		// Descrizione: Restituisce il ribasso dell'offerta economica
		private double getRibasso()
		{
			// The rebate is a percentage of the tender amount: (ImportoGara - OffertaEconomica) /
			// ImportoGara * 100. For example, 200000 and 170000 give 15. An offer above the amount
			// gives a negative rebate. With no gara, or an amount of 0, the result stays 0 to
			// avoid a division by zero.
			double ribasso=0;
			csiGara csiGara=(csiGara)component.getObject(331, 1);
			if (!object.Equals(csiGara, null) && csiGara.ImportoGara!=0)
				ribasso=(csiGara.ImportoGara-this.OffertaEconomica)/csiGara.ImportoGara*100;

			return ribasso;
		}
		
		//@cprop Ribasso
		/// <summary>
		/// Ribasso
		/// </summary>
		// Data modifica: 21/03/2019
		// Descrizione: Ribasso %
		[System.ComponentModel.Description("Ribasso [%]")]
		[System.ComponentModel.Category("B) Offerta economica")]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Decimal(4)]
		public double Ribasso { get { return setVarD("Ribasso", this.getRibasso()); } }

		//@cprop Durata
		/// <summary>
		/// Durata
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: durata [gg] per le gare che si basano appunto su questo criterio
		[System.ComponentModel.DisplayName("Durata proposta")]
		[System.ComponentModel.Description("Durata proposta [gg]")]
		[System.ComponentModel.Category("C) Offerta tecnica")]
		public int Durata { get { return getVarI("Durata"); } set { setVar("Durata", value); } }

		//@cprop PunteggioOffertaTecnica
		/// <summary>
		/// PunteggioOffertaTecnica
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: Punteggio dell'offerta tecnica calcolato dalla relazione presente in gara
		[System.ComponentModel.DisplayName("Offerta tecnica")]
		[System.ComponentModel.Description("Punteggio dell'offerta tecnica")]
		[System.ComponentModel.Category("P) Punteggi")]
		[Decimal(3)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double PunteggioOffertaTecnica { get { return getVarD("PunteggioOffertaTecnica"); } set { setVar("PunteggioOffertaTecnica", value); } }

		//@cprop PunteggioOffertaTempo
		/// <summary>
		/// PunteggioOffertaTempo
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: Punteggio dell'offerta tempo
		[System.ComponentModel.DisplayName("Offerta tempo")]
		[System.ComponentModel.Description("Punteggio dell'offerta tempo")]
		[System.ComponentModel.Category("P) Punteggi")]
		[Decimal(3)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double PunteggioOffertaTempo { get { return getVarD("PunteggioOffertaTempo"); } set { setVar("PunteggioOffertaTempo", value); } }

		//@cprop PunteggioOffertaEconomica
		/// <summary>
		/// PunteggioOffertaEconomica
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: Punteggio dell'offerta economica
		[System.ComponentModel.DisplayName("Offerta economica")]
		[System.ComponentModel.Description("Punteggio dell'offerta economica")]
		[System.ComponentModel.Category("P) Punteggi")]
		[Decimal(3)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double PunteggioOffertaEconomica { get { return getVarD("PunteggioOffertaEconomica"); } set { setVar("PunteggioOffertaEconomica", value); } }
		
		//@cprop PunteggioTotale
		/// <summary>
		/// PunteggioTotale
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: Punteggio totale
		[System.ComponentModel.DisplayName("Totale")]
		[System.ComponentModel.Description("Punteggio totale")]
		[System.ComponentModel.Category("P) Punteggi")]
		[Decimal(3)]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double PunteggioTotale { get { return getVarD("PunteggioTotale"); } set { setVar("PunteggioTotale", value); } }
	}
}
