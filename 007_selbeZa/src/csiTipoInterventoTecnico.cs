namespace selbeZa
{
	//@class csiTipoInterventoTecnico
	// Data modifica: 30/04/2019
	public class csiTipoInterventoTecnico : csiObject
	{
		/// <summary>
		/// No constructor calls init(), so bInit changes nothing for this catalogue type.
		/// </summary>
		public csiTipoInterventoTecnico(csiComponent component) : base(component, 0) { }
		public csiTipoInterventoTecnico(csiComponent component, int index) : base(component, index) { }
		public csiTipoInterventoTecnico(csiComponent component, int index, bool bInit) : base(component, index) { }

		//@cmethod Restituisce il nome dell'oggetto 
		///<summary>
        /// Restituisce il nome dell'oggetto.
        /// </summary>
		///<returns>Nome dell'oggetto</returns>
		public override string objectName()
		{
			return "TipoInterventoTecnico"; // @NME Nome dell'oggetto (OBBLIGATORIO)
        }

        //@cmethod Restituisce il tipo dell'oggetto 
        ///<summary>
        /// Restituisce il tipo dell'oggetto.
        /// </summary>
        ///<returns>Tipo dell'oggetto</returns>
        public override int csiType()
		{
			// Type 477 is addressed by the component. It is a child of type 473.
			return 477; // @NME Valore del tipo (OBBLIGATORIO)
        }

		//@cmethod Restituisce il nome della lista dell'oggetto
        ///<summary>
        /// Restituisce il nome della lista dell'oggetto.
        ///</summary>
		///<returns>Nome della lista</returns>
		public override string objectListName()
		{
			// The list name is "TipoIntervento", which differs from objectName.
			return "TipoIntervento";
		}
		//@cmethod Restituisce il padre dell'oggetto
        ///<summary>
        /// Restituisce il padre dell'oggetto.
        ///</summary>
		///<returns>Padre dell'oggetto</returns>
		public override int csiParent()
        {
            // Parent type 473 is also the parent of csiAnomaliaTecnica and
            // csiTipoControlloManutenzione.
            return 473; // @NME Padre del tipo
        }
		//@cmethod Restituisce la relazione con il padre dell'oggetto
        ///<summary>
        /// Restituisce le variabili che legano l'oggetto al padre.
        ///</summary>
		///<returns>Variabili della relazione con il padre</returns>
		public override string[] csiParentRelation()
		{
			// The child is linked to its parent through ElementoTecnico and Titolo. add sets only
			// Titolo, so ElementoTecnico keeps whatever setDefault gave it.
			return new string[] { "ElementoTecnico", "Titolo" };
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
			return 1190; // @NME icona
        }

		//@cmethod Restituisce l'oggetto csiCheck che contiene il risultato del controllo di validità dell'oggetto
        ///<summary>
		/// Restituisce l'oggetto "csiCheck" che contiene il risultato del controllo di validità dell'oggetto.
        /// </summary>
        /// <param name="csiObject.checkMode mode">Modalità (controllo parziale, generale..) del controllo</param>
        ///<returns>Lista contenente eventuali errori</returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Every mode passes. An empty Titolo or ElementoTecnico is not rejected.
            return csiCheck.getTrue();
        }
		//@smethod @add classe
		/// <summary>
		/// @add Aggiunge un tipo di intervento all'elenco noto sul componente, tipo di intervento che poi potrà essere impostato su ciascuna valutazione rilevata su questo
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: aggiunge un tipo di intervento all'elenco noto sul componente, tipo di intervento che puo' poi essere impostato su ciascuna valutazione rilevata su questo (ROOT)
		public static csiTipoInterventoTecnico add(csiComponent component, string titolo, string descrizione)
		{
			// The row is created, then defaulted, then filled with the title and description. Only
			// after that is it registered with the component.
			csiTipoInterventoTecnico csiTipoInterventoTecnico=new csiTipoInterventoTecnico(component);
			csiTipoInterventoTecnico.createDataRow();
			csiTipoInterventoTecnico.setDefault();
			csiTipoInterventoTecnico.Titolo=titolo;
			csiTipoInterventoTecnico.Descrizione=descrizione;
			component.addNewObject(csiTipoInterventoTecnico);
			// The returned object is the same instance now held by the component, so later setters
			// act on the stored entry.
			return csiTipoInterventoTecnico;
		}
		// Data modifica: 30/04/2019
		// Descrizione: Elemento tecnico
		[System.ComponentModel.DisplayName("Elemento tecnico")]
		[System.ComponentModel.Description("ElementoTecnico")]
		[System.ComponentModel.Category("A) Generale")]
		public string ElementoTecnico { get { return getVarS("ElementoTecnico"); } set { setVar("ElementoTecnico", value); } }
		
		//@cprop Titolo
		/// <summary>
		/// Titolo
		/// </summary>
		// Data modifica: 30/04/2019
		[System.ComponentModel.Description("Titolo")]
		[System.ComponentModel.Category("A) Generale")]
		public string Titolo { get { return getVarS("Titolo"); } set { setVar("Titolo", value); } }

		//@cprop Descrizione
		/// <summary>
		/// Descrizione
		/// </summary>
		// Data modifica: 30/04/2019
		[System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
		[System.ComponentModel.Description("Descrizione")]
		[System.ComponentModel.Category("A) Generale")]
		public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
	}
}
