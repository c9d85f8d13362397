using System;

namespace selbeZa
{
	//@class csiPunteggioACoppieOffertaTecnica
	/// <summary>
	/// Oggetto per assegnare un punteggio facendo dei confronti a coppie
	/// </summary>
	// Data modifica: 30/04/2019
	// Descrizione: Classe oggetto
	public class csiPunteggioACoppieOffertaTecnica : csiObject
	{
		/// <summary>
		/// Only the index constructors run init(). This one uses index 0 and skips init(), as does
		/// bInit false.
		/// </summary>
		public csiPunteggioACoppieOffertaTecnica(csiComponent component) : base(component, 0) { }
		public csiPunteggioACoppieOffertaTecnica(csiComponent component, int index) : base(component, index) { init(); }
		public csiPunteggioACoppieOffertaTecnica(csiComponent component, int index, bool bInit) : base(component, index) { if(bInit) init(); }
		//@cmethod Imposta i valori di default 
		///<summary>
        /// Imposta i valori di default.
        /// </summary>
		public override void setDefault()
		{
			// The base defaults come first. They are then overwritten by the object the component
			// returns for type 337.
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
			return "PunteggioACoppieOffertaTecnica"; // @NME Nome dell'oggetto (OBBLIGATORIO)
        }

        //@cmethod Restituisce il tipo dell'oggetto 
        ///<summary>
        /// Restituisce il tipo dell'oggetto.
        /// </summary>
        ///<returns>Tipo dell'oggetto</returns>
        public override int csiType()
		{
			// setDefault uses this number to find the object to copy defaults from.
			return 337; // @NME Valore del tipo (OBBLIGATORIO)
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
			return 1116; // @NME icona
        }

        //@cmethod Copia le variabili da un altro oggetto di tipo "csiPunteggioACoppieOffertaTecnica"
        ///<summary>
        /// Copia le variabili da un oggetto di tipo "csiPunteggioACoppieOffertaTecnica".
        /// </summary>
        ///<param name="csiObject csiObj">Oggetto da cui copiare</param>
        ///<returns>void</returns>
        public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast throws InvalidCastException when csiObj belongs to another class.
			csiPunteggioACoppieOffertaTecnica tobj = (csiPunteggioACoppieOffertaTecnica)csiObj;
		}

		//@cmethod Restituisce l'oggetto csiCheck che contiene il risultato del controllo di validità dell'oggetto
        ///<summary>
		/// Restituisce l'oggetto "csiCheck" che contiene il risultato del controllo di validità dell'oggetto.
        /// </summary>
        /// <param name="csiObject.checkMode mode">Modalità (controllo parziale, generale..) del controllo</param>
        ///<returns>Lista contenente eventuali errori</returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            // Every mode passes, so the [-6;6] range on Punteggio is not re-checked here.
            return csiCheck.getTrue();
        }

		//@cmethod Restituisce il padre dell'oggetto
        ///<summary>
        /// Restituisce il padre dell'oggetto.
        ///</summary>
		///<returns>Padre dell'oggetto</returns>
		private csiGara getGara()
		{
			// Il padre dell'oggetto esiste sempre
			return (csiGara)component.getObject(331,1);
		}
		
		//@cmethod Restituisce l'elenco dei comandi (menu contestuale)
        ///<summary>
        /// Restituisce l'elenco dei comandi (menu contestuale).
        ///</summary>
		///<returns>Lista dei comandi disponibili</returns>
		public override System.Collections.Generic.Dictionary<string,csiActionCommand> getCommands()
		{
			// Commands are keyed by title. Adding two commands with the same title throws
			// ArgumentException.
			System.Collections.Generic.Dictionary<string,csiActionCommand> v=new System.Collections.Generic.Dictionary<string,csiActionCommand>();
			csiActionCommand r=null;
			// Comandi applicabili all'elemento selezionato
			r=new csiActionCommand(component, this); r.bSend2obj=true; r.cmd=1; r.title="Crea coppie di confronto"; r.bDataListView=true; r.icon=0x420; r.bNoObjAction=true; r.bListAction=true; v.Add(r.title, r);
			return v;
		}
		//@cmethod Execute del metodo
		// Data modifica: 30/04/2019
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// Action 1 is the cmd value given to "Crea coppie di confronto" in getCommands.
			if (action==1)
			{
				csiGara csiGara=this.getGara();
				// The pairs are built only when Criterio contains "Offerta", matched
				// case-sensitively. Otherwise nothing is created, yet the action still returns
				// true as handled.
				if (csiGara!=null && csiGara.Criterio.Contains("Offerta"))
					csiGara.creaCoppieDiConfronto();
				return true;
			}
			// Every other action code is reported as not handled.
			return false;
		}
		
		//@cprop Commissario
		/// <summary>
		/// Commissario
		/// </summary>
		// Data modifica: 30/04/2019
		[System.ComponentModel.Description("Commissario")]
		[System.ComponentModel.Category("A) Generale")]
		public string Commissario { get { return getVarS("Commissario"); } set { setVar("Commissario", value); } }

		//@cprop ElementoTecnico
		/// <summary>
		/// ElementoTecnico
		/// </summary>
		// Data modifica: 30/04/2019
		[System.ComponentModel.Description("Elemento tecnico dell'offerta")]
		[System.ComponentModel.Category("A) Generale")]
		public string ElementoTecnico { get { return getVarS("ElementoTecnico"); } set { setVar("ElementoTecnico", value); } }

		//@cprop PartecipanteA
		/// <summary>
		/// PartecipanteA
		/// </summary>
		// Data modifica: 30/04/2019
		[System.ComponentModel.Description("PartecipanteA")]
		[System.ComponentModel.Category("A) Generale")]
		public string PartecipanteA { get { return getVarS("PartecipanteA"); } set { setVar("PartecipanteA", value); } }
		
		//@cprop PartecipanteB
		/// <summary>
		/// PartecipanteB
		/// </summary>
		// Data modifica: 30/04/2019
		[System.ComponentModel.Description("PartecipanteB")]
		[System.ComponentModel.Category("A) Generale")]
		public string PartecipanteB { get { return getVarS("PartecipanteB"); } set { setVar("PartecipanteB", value); } }
		
		//@cprop Punteggio
		/// <summary>
		/// Punteggio
		/// </summary>
		// Data modifica: 30/04/2019
		[System.ComponentModel.Description("Preferenza del confronto con valori da 1 a 6 positivi se vince A, negativi vince B")]
		[System.ComponentModel.Category("A) Generale")]
		// rangeflag bordo chiuso bordo aperto
		[Range("[-6;6]")]
		public double Punteggio { get { return getVarD("Punteggio"); } set { setVarRange("Punteggio", value); } }

		//@cprop Nota
		/// <summary>
		/// Nota
		/// </summary>
		// Data modifica: 30/04/2019
		[System.ComponentModel.Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter(typeof(edsMultilineStringConverter))]
		[System.ComponentModel.Description("Nota")]
		[System.ComponentModel.Category("A) Generale")]
		public string Nota { get { return getVarS("Nota"); } set { setVar("Nota", value); } }
	}
}
