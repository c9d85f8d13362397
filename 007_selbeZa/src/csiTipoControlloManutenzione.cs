namespace selbeZa
{
	//@class csiTipoControlloManutenzione
	/// <summary>
	///  Tipo di controllo da effettuare su un elemento.
	/// </summary>
	// Data modifica: 30/04/2019
	// Descrizione: Classe
	public class csiTipoControlloManutenzione : csiObject
	{
		/// <summary>
		/// No constructor calls init(), so bInit changes nothing for this catalogue type.
		/// </summary>
		public csiTipoControlloManutenzione(csiComponent component) : base(component, 0) { }
		public csiTipoControlloManutenzione(csiComponent component, int index) : base(component, index) { }
		public csiTipoControlloManutenzione(csiComponent component, int index, bool bInit) : base(component, index) { }

		//@cmethod Restituisce il nome dell'oggetto 
		///<summary>
        /// Restituisce il nome dell'oggetto.
        /// </summary>
		///<returns>Nome dell'oggetto</returns>
		public override string objectName()
		{
			return "TipoControlloManutenzione"; // @NME Nome dell'oggetto (OBBLIGATORIO)
        }

        //@cmethod Restituisce il tipo dell'oggetto 
        ///<summary>
        /// Restituisce il tipo dell'oggetto.
        /// </summary>
        ///<returns>Tipo dell'oggetto</returns>
        public override int csiType()
		{
			// Type 487 is a child of type 473, the same parent as the anomaly and intervention
			// types.
			return 487; // @NME Valore del tipo (OBBLIGATORIO)
        }

		//@cmethod Restituisce il nome della lista dell'oggetto
        ///<summary>
        /// Restituisce il nome della lista dell'oggetto.
        ///</summary>
		///<returns>Nome della lista</returns>
		public override string objectListName()
		{
			// The list name "TipoControlli" differs from objectName.
			return "TipoControlli";
		}
		//@cmethod Restituisce il padre dell'oggetto
        ///<summary>
        /// Restituisce il padre dell'oggetto.
        ///</summary>
		///<returns>Padre dell'oggetto</returns>
		public override int csiParent()
        {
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
			// Icon 1190 is shared with csiAnomaliaTecnica and csiTipoInterventoTecnico.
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
            // Every mode passes. An empty Titolo, Tipologia or ElementoTecnico is not rejected.
            return csiCheck.getTrue();
        }
		//@smethod @add classe
		// Data modifica: 29/04/2019
		public static csiTipoControlloManutenzione add(csiComponent component, string titolo, string descrizione)
		{
			// The row is created, then defaulted, then filled with the title and description, and
			// finally registered. Tipologia is not set here and keeps its default.
			csiTipoControlloManutenzione csiTipoControlloManutenzione=new csiTipoControlloManutenzione(component);
			csiTipoControlloManutenzione.createDataRow();
			csiTipoControlloManutenzione.setDefault();
			csiTipoControlloManutenzione.Titolo=titolo;
			csiTipoControlloManutenzione.Descrizione=descrizione;
			component.addNewObject(csiTipoControlloManutenzione);
			// The returned object is the same instance now held by the component, so later setters
			// act on the stored entry.
			return csiTipoControlloManutenzione;
		}
		// Data modifica: 29/04/2019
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
		// Data modifica: 29/04/2019
		[System.ComponentModel.Description("Tipologia del requisito")]
		[System.ComponentModel.Category("A) Generale")]
		public string Tipologia { get { return getVarS("Tipologia"); } set { setVar("Tipologia", value); } }
		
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
