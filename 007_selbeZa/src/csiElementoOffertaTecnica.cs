namespace selbeZa
{
	//@class csiElementoOffertaTecnica
	/// <summary>
	/// La classe rappresenta un elemento dell'offerta tecnica nell'ambito di una gara.
	/// </summary>
	// Data modifica: 21/03/2019
	// Descrizione: Classe oggetto
	public class csiElementoOffertaTecnica : csiObject
	{
		/// <summary>
		/// Only the index constructors run init(). This one passes index 0 and skips init(). With
		/// bInit false, init() is skipped as well.
		/// </summary>
		public csiElementoOffertaTecnica(csiComponent component) : base(component, 0) { }
		public csiElementoOffertaTecnica(csiComponent component, int index) : base(component, index) { init(); }
		public csiElementoOffertaTecnica(csiComponent component, int index, bool bInit) : base(component, index) { if(bInit) init(); }
		//@cmethod Imposta i valori di default 
		///<summary>
        /// Imposta i valori di default.
        /// </summary>
		public override void setDefault()
		{
			// base.setDefault() runs first. The copy from the object that component.getObject
			// returns for this type then overwrites the base defaults.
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
			return "ElementoOffertaTecnica"; // @NME Nome dell'oggetto (OBBLIGATORIO)
        }

        //@cmethod Restituisce il tipo dell'oggetto 
        ///<summary>
        /// Restituisce il tipo dell'oggetto.
        /// </summary>
        ///<returns>Tipo dell'oggetto</returns>
        public override int csiType()
		{
			// setDefault passes this number to component.getObject, so changing it changes where
			// the defaults are copied from.
			return 334; // @NME Valore del tipo (OBBLIGATORIO)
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
			return 114; // @NME icona
        }

        //@cmethod Copia le variabili da un altro oggetto di tipo "csiElementoOffertaTecnica"
        ///<summary>
        /// Copia le variabili da un oggetto di tipo "csiElementoOffertaTecnica".
        /// </summary>
        ///<param name="csiObject csiObj">Oggetto da cui copiare</param>
        ///<returns>void</returns>
        public override void copyFrom(csiObject csiObj)
		{
			// The cast throws InvalidCastException when csiObj belongs to another class. Nothing
			// beyond base.copyFrom is copied.
			base.copyFrom(csiObj);
			csiElementoOffertaTecnica tobj = (csiElementoOffertaTecnica)csiObj;
		}

		//@cmethod Restituisce l'oggetto csiCheck che contiene il risultato del controllo di validità dell'oggetto
        ///<summary>
		/// Restituisce l'oggetto "csiCheck" che contiene il risultato del controllo di validità dell'oggetto.
        /// </summary>
        /// <param name="csiObject.checkMode mode">Modalità (controllo parziale, generale..) del controllo</param>
        ///<returns>Lista contenente eventuali errori</returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Every mode passes, so Descrizione, Punti and PunteggioMax are never validated here.
            return csiCheck.getTrue();
        }

		//@cprop Descrizione
		/// <summary>
		/// Descrizione
		/// </summary>
		// Data modifica: 21/03/2019
		// Descrizione: informazioni descrittive dell'elemento di valutazione
		[System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
		[System.ComponentModel.Description("Descrizione")]
		[System.ComponentModel.Category("A) Generale")]
		public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }

		//@cprop Punteggio
		/// <summary>
		/// Punteggio
		/// </summary>
		// Data modifica: 21/03/2019
		// Descrizione: punteggio da eventualmente assegnare direttamente all'elemento di valutazione
		[System.ComponentModel.Description("Punti attribuibili all'elemento")]
		[System.ComponentModel.Category("A) Generale")]
		public double Punti { get { return getVarD("Punti"); } set { setVar("Punti", value); } }
		
		//@cprop Punteggio
		/// <summary>
		/// Punteggio
		/// </summary>
		// Data modifica: 21/03/2019
		// Descrizione: punteggio massimo da eventualmente assegnare direttamente all'elemento di valutazione
		[System.ComponentModel.Description("Punteggio max dell'elemento")]
		[System.ComponentModel.Category("A) Generale")]
		public double PunteggioMax { get { return getVarD("PunteggioMax"); } set { setVar("PunteggioMax", value); } }
	}
}
