namespace selbeZa
{
	//@class csiPunteggioElementoOffertaTecnica
	/// <summary>
	/// La classe rappresenta l'assegnazione diretta di un punteggio all'elemento dell'offerta tecnica
	/// </summary>
	// Data modifica: 30/04/2019
	// Descrizione: Classe oggetto
	public class csiPunteggioElementoOffertaTecnica : csiObject
	{
		/// <summary>
		/// Only the index constructors run init(). This one uses index 0 and skips init(), as does
		/// bInit false.
		/// </summary>
		public csiPunteggioElementoOffertaTecnica(csiComponent component) : base(component, 0) { }
		public csiPunteggioElementoOffertaTecnica(csiComponent component, int index) : base(component, index) { init(); }
		public csiPunteggioElementoOffertaTecnica(csiComponent component, int index, bool bInit) : base(component, index) { if(bInit) init(); }
		//@cmethod Imposta i valori di default 
		///<summary>
        /// Imposta i valori di default.
        /// </summary>
		public override void setDefault()
		{
			// The base defaults come first. They are then overwritten by the object the component
			// returns for type 379.
			base.setDefault();
			this.copyFrom(component.getObject(csiType()));
		}

		//@cmethod Inizializza la classe 
		///<summary>
        /// Inizializza la classe.
        /// </summary>
		public override void init() { } 
		
		//@cmethod Restituisce il nome dell'oggetto 
		///<summary>
        /// Restituisce il nome dell'oggetto.
        /// </summary>
		///<returns>Nome dell'oggetto</returns>
		public override string objectName()
		{
			return "PunteggioElementoOffertaTecnica"; // @NME Nome dell'oggetto (OBBLIGATORIO)
        }

        //@cmethod Restituisce il tipo dell'oggetto 
        ///<summary>
        /// Restituisce il tipo dell'oggetto.
        /// </summary>
        ///<returns>Tipo dell'oggetto</returns>
        public override int csiType()
		{
			// setDefault uses this number to find the object to copy defaults from.
			return 379; // @NME Valore del tipo (OBBLIGATORIO)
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
			// This icon number is the same one csiPunteggioOffertaTecnica returns.
			return 1117; // @NME icona
        }

        //@cmethod Copia le variabili da un altro oggetto di tipo "csiPunteggioElementoOffertaTecnica"
        ///<summary>
        /// Copia le variabili da un oggetto di tipo "csiPunteggioElementoOffertaTecnica".
        /// </summary>
        ///<param name="csiObject csiObj">Oggetto da cui copiare</param>
        ///<returns>void</returns>
        public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast throws InvalidCastException when csiObj belongs to another class.
			csiPunteggioElementoOffertaTecnica tobj = (csiPunteggioElementoOffertaTecnica)csiObj;
		}

		//@cmethod Restituisce l'oggetto csiCheck che contiene il risultato del controllo di validità dell'oggetto
        ///<summary>
		/// Restituisce l'oggetto "csiCheck" che contiene il risultato del controllo di validità dell'oggetto.
        /// </summary>
        /// <param name="csiObject.checkMode mode">Modalità (controllo parziale, generale..) del controllo</param>
        ///<returns>Lista contenente eventuali errori</returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Every mode passes. Punteggio has no declared range and is never checked here.
            return csiCheck.getTrue();
        }

		//@cprop ElementoTecnico
		/// <summary>
		/// ElementoTecnico
		/// </summary>
		// Data modifica: 30/04/2019
		[System.ComponentModel.Description("Elemento Tecnico")]
		[System.ComponentModel.Category("A) Generale")]
		public string ElementoTecnico { get { return getVarS("ElementoTecnico"); } set { setVar("ElementoTecnico", value); } }

		//@cprop Partecipante
		/// <summary>
		/// Partecipante
		/// </summary>
		// Data modifica: 30/04/2019
		[System.ComponentModel.Description("Partecipante")]
		[System.ComponentModel.Category("A) Generale")]
		public string Partecipante { get { return getVarS("Partecipante"); } set { setVar("Partecipante", value); } }

		//@cprop Punteggio
		/// <summary>
		/// Punteggio
		/// </summary>
		// Data modifica: 30/04/2019
		[System.ComponentModel.Description("Punteggio assegnato alla ditta")]
		[System.ComponentModel.Category("A) Generale")]
		public double Punteggio { get { return getVarD("Punteggio"); } set { setVar("Punteggio", value); } }
	}
}
