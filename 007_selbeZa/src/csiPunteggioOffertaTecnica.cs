using System;


namespace selbeZa
{
	//@class csiPunteggioOffertaTecnica
	/// <summary>
	/// La classe rappresenta la singola valutazione (punteggio) da parte una commissario su un elemento su un partecipante
	/// </summary>
	// Data modifica: 30/04/2019
	// Descrizione: Classe oggetto
	public class csiPunteggioOffertaTecnica : csiObject
	{
		/// <summary>
		/// Only the index constructors run init(). This one uses index 0 and skips init(), as does
		/// bInit false.
		/// </summary>
		public csiPunteggioOffertaTecnica(csiComponent component) : base(component, 0) { }
		public csiPunteggioOffertaTecnica(csiComponent component, int index) : base(component, index) { init(); }
		public csiPunteggioOffertaTecnica(csiComponent component, int index, bool bInit) : base(component, index) { if(bInit) init(); }
		//@cmethod Imposta i valori di default 
		///<summary>
        /// Imposta i valori di default.
        /// </summary>
		public override void setDefault()
		{
			// The base defaults come first. They are then overwritten by the object the component
			// returns for type 335.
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
			return "PunteggioOffertaTecnica"; // @NME Nome dell'oggetto (OBBLIGATORIO)
        }

        //@cmethod Restituisce il tipo dell'oggetto 
        ///<summary>
        /// Restituisce il tipo dell'oggetto.
        /// </summary>
        ///<returns>Tipo dell'oggetto</returns>
        public override int csiType()
		{
			// setDefault, clearData and getObjects all use this number to address the scores of
			// this kind.
			return 335; // @NME Valore del tipo (OBBLIGATORIO)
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
			return 1117; // @NME icona
        }

        //@cmethod Copia le variabili da un altro oggetto di tipo "csiPunteggioOffertaTecnica"
        ///<summary>
        /// Copia le variabili da un oggetto di tipo "csiPunteggioOffertaTecnica".
        /// </summary>
        ///<param name="csiObject csiObj">Oggetto da cui copiare</param>
        ///<returns>void</returns>
        public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			csiPunteggioOffertaTecnica tobj = (csiPunteggioOffertaTecnica)csiObj;
		}

		//@cmethod Restituisce l'oggetto csiCheck che contiene il risultato del controllo di validità dell'oggetto
        ///<summary>
		/// Restituisce l'oggetto "csiCheck" che contiene il risultato del controllo di validità dell'oggetto.
        /// </summary>
        /// <param name="csiObject.checkMode mode">Modalità (controllo parziale, generale..) del controllo</param>
        ///<returns>Lista contenente eventuali errori</returns>
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
		
		//@cmethod Restituisce l'elenco dei comandi (menu contestuale)
        ///<summary>
        /// Restituisce l'elenco dei comandi (menu contestuale).
        ///</summary>
		///<returns>Lista dei comandi disponibili</returns>
		public override System.Collections.Generic.Dictionary<string,csiActionCommand> getCommands()
		{
			System.Collections.Generic.Dictionary<string,csiActionCommand> v=new System.Collections.Generic.Dictionary<string,csiActionCommand>();
			// Commands are keyed by title. A second command with the same title would throw
			// ArgumentException.
			csiActionCommand r=null;
			// Comandi applicabili all'elemento selezionato
			r=new csiActionCommand(component, this); r.bSend2obj=true; r.cmd=1; r.ot_type=csiType(); r.title="Crea punteggi"; r.bDataEditView=true; r.bDataListView=true; r.icon=0x420; v.Add(r.title, r);
			return v;
		}
		//@cmethod Execute del metodo
		// Data modifica: 30/04/2019
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// Action 1 is the cmd value given to "Crea punteggi" in getCommands.
			if (action==1)
			{
				csiGara csiGara=this.getGara();
				// The matrix is built only when Criterio contains "Offerta", matched
				// case-sensitively. The action returns true either way.
				if (!object.Equals(csiGara, null) && csiGara.Criterio.Contains("Offerta"))
					csiGara.creaMatricePunteggi();
				return true;
			}
			return false;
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
		
		//@cmethod canLoadExternalData
		// Data modifica: 04/07/2019
		// Descrizione: Restituisce true se il componente è in grado di gestire il caricamento di dati esterni per mode valido
		public override bool canLoadExternalData(int mode)
		{
			// Import is offered for every mode.
			return true;
		}
		//@cmethod getFilterImportData
		// Data modifica: 04/07/2019
		public override string getFilterImportData(int mode)
		{
			// The text before "|" is the dialog caption and the patterns follow it. The column
			// order named here must match the split in loadExternalData and the write in
			// saveExternalData.
			return "Punteggi (Commissario;ElementoTecnico;Partecipante;Punteggio)|*.csv;*.dat;*.txt";
		}
		//@cmethod loadExternalData
		// Data modifica: 04/07/2019
		public override bool loadExternalData(string filename)
		{
			// A missing file returns false before any existing score is cleared.
			if (!System.IO.File.Exists(filename))
				return false;
			System.IO.StreamReader sr=new System.IO.StreamReader(filename);
			// nell'header è indicato il formato delle colonne
			string line=sr.ReadLine();
			// The first line is the header and is discarded. The second line is the first data
			// row.
			line=sr.ReadLine();
			int nline=1;
			// All existing scores of this type are removed before any row is read. A file holding
			// only the header therefore leaves the list empty.
			component.clearData(this.csiType());
			while(!object.Equals(line,null))
			{
				string[] tokens = line.Split(';');
				// A row without exactly four fields is skipped silently. A ";" inside a field
				// shifts the count and drops that row.
				if (!object.Equals(tokens, null) && tokens.Length==4)
				{
					csiPunteggioOffertaTecnica csiPunteggioOffertaTecnica=new csiPunteggioOffertaTecnica(component, 0);
					// The data row is created and defaulted before the file values are assigned,
					// so the file values win over the defaults.
					csiPunteggioOffertaTecnica.createDataRow();
					csiPunteggioOffertaTecnica.setDefault();
					csiPunteggioOffertaTecnica.Commissario=tokens[0];
					csiPunteggioOffertaTecnica.ElementoTecnico=tokens[1];
					csiPunteggioOffertaTecnica.Partecipante=tokens[2];
					System.Globalization.CultureInfo prevCulture=System.Threading.Thread.CurrentThread.CurrentCulture;
					// The score is parsed under component.csiCulture, so the decimal separator
					// follows that culture. The thread culture is restored right after the parse.
					System.Threading.Thread.CurrentThread.CurrentCulture=component.csiCulture;
					csiPunteggioOffertaTecnica.Punteggio=Convert.ToDouble(tokens[3]);
					System.Threading.Thread.CurrentThread.CurrentCulture=prevCulture;
					// Each row is registered with the component as soon as it is built. Rows
					// before a failing line stay added.
					component.addNewObject(csiPunteggioOffertaTecnica);
				}
				line=sr.ReadLine();
				nline++;
			}
			sr.Close();
			return true;
		}
		//@cmethod canSaveExternalData
		// Data modifica: 04/07/2019
		// Descrizione: Restituisce true se il componente è in grado di gestire il salvataggio di dati esterni per mode valido
		public override bool canSaveExternalData(int mode)
		{
			// Export is offered for every mode.
			return true;
		}
		//@cmethod getFilterExportData
		// Data modifica: 04/07/2019
		public override string getFilterExportData(int mode)
		{
			return "Punteggi (Commissario;ElementoTecnico;Partecipante;Punteggio)|*.csv;*.dat;*.txt";
		}
		//@cmethod saveExternalData
		// Data modifica: 04/07/2019
		public override bool saveExternalData(string filename, string filter)
		{
			// An existing file is overwritten, and the default encoding is UTF-8.
			System.IO.StreamWriter sw=new System.IO.StreamWriter(filename);
			// nell'header è indicato il formato delle colonne
			sw.WriteLine("File Punteggi formato: Commissario;ElementoTecnico;Partecipante;Punteggio");
			// With no objects of this type, the file holds only the header line.
			csiObject[] objs=component.getObjects(this.csiType());
			if (!object.Equals(objs, null))
			{
				// The counter is 1-based, so the array is read at i-1.
				for(int i=1; i <= objs.Length; i++)
				{
					csiPunteggioOffertaTecnica csiPunteggioOffertaTecnica=(csiPunteggioOffertaTecnica)objs[i-1];
					// Punteggi is not written, and Nota is not written either. Punteggio is
					// formatted with the current thread culture, while loadExternalData parses
					// with component.csiCulture. Both must use the same decimal separator for a
					// file to load back.
					sw.WriteLine(csiPunteggioOffertaTecnica.Commissario + ";" + csiPunteggioOffertaTecnica.ElementoTecnico + ";" + csiPunteggioOffertaTecnica.Partecipante + ";" + csiPunteggioOffertaTecnica.Punteggio.ToString());
				}
			}
			sw.Close();
			return true;
		}
		
		//@cprop Commissario
		/// <summary>
		/// Commissario
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: Commissario
		[System.ComponentModel.Description("Commissario")]
		[System.ComponentModel.Category("A) Generale")]
		public string Commissario { get { return getVarS("Commissario"); } set { setVar("Commissario", value); } }

		//@cprop ElementoTecnico
		/// <summary>
		/// ElementoTecnico
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: Elemento tecnico
		[System.ComponentModel.Description("Elemento tecnico dell'offerta")]
		[System.ComponentModel.Category("A) Generale")]
		public string ElementoTecnico { get { return getVarS("ElementoTecnico"); } set { setVar("ElementoTecnico", value); } }

		//@cprop Partecipante
		/// <summary>
		/// Partecipante
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: Partecipante
		[System.ComponentModel.Description("Partecipante")]
		[System.ComponentModel.Category("A) Generale")]
		public string Partecipante { get { return getVarS("Partecipante"); } set { setVar("Partecipante", value); } }

		//@cprop Punteggi
		/// <summary>
		/// Punteggi
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: Punteggi ottenuti a coppie
		[Decimal(3)]
		[System.ComponentModel.Description("Somma dei punteggi ottenuti con il metodo del confronto a coppie")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Punteggi { get { return getVarD("Punteggi"); } set { setVar("Punteggi", value); } }
		
		//@cprop Punteggio
		/// <summary>
		/// Punteggio
		/// </summary>
		// Data modifica: 30/04/2019
		// Descrizione: Punteggio finale attribuito manualmente o mediante interpolazione lineare (deve essere fra 0 e 1)
		[Range("[0;1]")]
		[Decimal(3)]
		[System.ComponentModel.Description("Punteggio compreso fra 0 e 1; inserito manualmente o interpolato")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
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
