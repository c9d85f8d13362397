using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml;
using System.Drawing.Design;

/// <summary>
/// Definizione di un componente applicativo
/// </summary>

namespace selbeZa
{
	/// <summary>
	/// Invoice line (type 597) whose parent is the sales invoice (type 306), joined by its Fattura
	/// field and the invoice's Numero field.
	/// </summary>
	public class csiVoceFatturaVendita : csiObject
	{
	    // Lista elenco dati
	    public static string[] _ListofCodiciIVA;

	    /// <summary>
	    /// This constructor skips init, so the static VAT-code list keeps whatever an earlier
	    /// instance loaded, or stays null if none has.
	    /// </summary>
	    public csiVoceFatturaVendita(csiComponent component)
	        : base(component, 0)
	    {
	    }

	    public csiVoceFatturaVendita(csiComponent component, int index)
	        : base(component, index)
	    {
	        // Refreshes the static VAT-code list, which every invoice line shares, each time an
	        // instance is built with init.
	        init();
	    }

	    public csiVoceFatturaVendita(csiComponent component, int index, bool bInit)
	        : base(component, index)
	    {
	        if (bInit)
	            init();
	    }

	    // Inizializza i valori di default prima di aggiungere un nuovo oggetto
	    public override void setDefault()
	    {
	        // Starts from the base defaults and then copies from the record that
	        // component.getObject(597) returns, if that copy succeeds.
	        base.setDefault();
	        copyFrom(component.getObject(csiType()));
	        // Links the new line to the invoice the component reports as current for type 306 by
	        // copying that invoice's Numero.
	        Fattura = component.getCurrentObject2(306).getVarS("Numero");
	        // With the "studio" extension, new lines apply the cassa contribution by default.
	        if (getExt().Equals("studio"))
	            IsCassa = true;
	    }

	    // Metodo chiamato nel costruttore
	    public override void init()
	    {
	        // Reloads the list from the Nome field of the type 246 records, which getPercIVA later
	        // looks up again by that same name.
	        _ListofCodiciIVA = component.fillStringList(_ListofCodiciIVA, 246, "Nome", false);
	    }
		
		
		// Restituisce il nome del tipo di oggetto
		public override string objectName() { return "VoceFatturaVendita";}
		// Restituisce il type dell'oggetto
		public override int csiType() { return 597;}
		// Restituisce l'icona di default per l'oggetto
		public override int getIcon(int mode) { return 264;}
		// Restituisce true se esiste un campo che si calcola
		public override bool isCalcObj() {return true;}
		// Restituisce il tipo di oggetto parent (master)
		public override int csiParent(){return 306;}
		// Restituisce i nomi delle variabili da confrontare con il parente
		public override string[] csiParentRelation(){return new string []{"Fattura","Numero"};}

		// Effettua la copia completa del contenuto di un oggetto
		public override void copyFrom(csiObject csiObj)
		{
		    base.copyFrom(csiObj);
		    csiVoceFatturaVendita obj = (csiVoceFatturaVendita)csiObj;
		}

		// Restituisce l'esito dei controlli per cancellare/modificare/inserire/visibile ed eseguire comandi
		public override csiCheck getCheck(csiObject.checkMode mode) {return csiCheck.getTrue();}

		// Trova un elemento collegato tramite il parametro passato 
		public override string find(object sender, string varname, string value)
		{
		    // Only a Codice lookup with a price list available opens a selector, which shows only
		    // entries whose Categoria is 'Studio'.
		    if (varname.Equals("Codice") && component.cmpPrezzi != null)
		    {
		        csiVoceElencoPrezzi vp = (csiVoceElencoPrezzi) csiActionCommand.SelectByListEditor(component.cmpPrezzi,
		            this, "Seleziona da lista", 101, "Categoria='Studio'", true, component.cmpPrezzi, false);
		        if (!Equals(vp, null))
		        {
		            // A chosen price entry fills in the description, unit and unit price, and its
		            // Articolo becomes the new Codice value.
		            Descrizione = vp.Descrizione;
		            UdM = vp.UnMisura;
		            PrezzoU = vp.Prezzo;
		            return vp.Articolo;
		        }
		    }
		    // When nothing is picked, or the field is not Codice, the value passed in is returned
		    // unchanged.
		    return value;
		}

		// Restituisce l'elenco dei campi da nascondere
		public override string[] getHideProperties()
		{
		    List<string> pp = new List<string>(base.getHideProperties());
		    // Codice is hidden in every case; the "impresa" extension also hides both cassa
		    // fields.
		    pp.Add("Codice");
		    if (getExt().Equals("impresa"))
		        pp.AddRange(new string[] {"Cassa", "IsCassa"});
		    return pp.ToArray();
		}

		// Aggiunge una voce fattura
		public static csiVoceFatturaVendita add(csiComponent component, string fattura,
		    string descrizione, double prezzoU, double qta, string codIVA)
		{
		    // The one-argument constructor does not run init, so the VAT-code list is not reloaded
		    // here.
		    csiVoceFatturaVendita vvv = new csiVoceFatturaVendita(component);
		    vvv.createDataRow();
		    // Defaults run before the explicit values, so the Fattura set by setDefault is
		    // replaced by the fattura argument.
		    vvv.setDefault();
		    vvv.Fattura = fattura;
		    vvv.Descrizione = descrizione;
		    vvv.PrezzoU = prezzoU;
		    vvv.Qta = qta;
		    // Only reads the three computed properties; each getter stores its result in the row
		    // before the line is added.
		    vvv.codIVA = codIVA;
		    // Aggiorna i campi calcolati
		    double ii = vvv.Imponibile; ii = vvv.IVA; ii = vvv.Importo;
		    // Aggiunge la voce fattura
		    component.addNewObject(vvv);
		    // Restituisce la voce
		    return vvv;
		}

		// Restituisce la fattura
		private csiFatturaVendita getFattura()
		{
		    // Looks up the parent invoice by matching its Numero against this line's Fattura, the
		    // same pair csiParentRelation returns.
		    return (csiFatturaVendita) component.getObject(306, "Numero", this.Fattura);
		}

		// Restituisce la percentuale in formato Decimale
		private double getPercIVA()
		{
		    // Finds the VAT code record by name and turns its percentage into a fraction, so 22
		    // becomes 0.22.
		    csiCodiceImposta codiceimposta = (csiCodiceImposta) component.getObject(246, "Nome", this.codIVA);
		    if (codiceimposta != null)
		        return codiceimposta.Percentuale/100;
		    // An unknown or unassigned code gives 0, so such a line has no VAT.
		    return 0;
		}

		// Restituisce la percentuale Cassa in formato Decimale
		private double getPercCassa()
		{
		    // Lines without IsCassa, or whose invoice cannot be found, use 0. Otherwise the
		    // invoice's PercCassa is returned as it is stored, and the callers divide it by 100.
		    if (IsCassa)
		    {
		        csiFatturaVendita fatt = getFattura();
		        if (fatt != null)
		            return fatt.PercCassa;
		    }
		    return 0;
		}
	    
	    
		#region proprietà
		[Description("Fattura"),
		Category("A) Generale")]
		public string Fattura
		{
			get{return getVarS("Fattura");}
			set{ setVar("Fattura",value);}
		}
		
		
		[Description("Codice dell'articolo"),
		Category("A) Generale")]
		[Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
		public string Codice
		{
			get{return getVarS("Codice");}
			set{ setVar("Codice",value);}
		}
		
		
		[Description("Descrizione"),
		Category("A) Generale")]
		[Editor(typeof(edsTextEditor),typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		public string Descrizione
		{
			get{return getVarS("Descrizione");}
			set{ setVar("Descrizione",value);}
		}
	
		
	    [DisplayName("Unità di misura"),
		Description("Unità di misura"),
		Category("A) Generale")]
		public string UdM
		{
			get{return getVarS("Udm");}
			set{ setVar("Udm",value);}
		}
		
		
		[DisplayName("Quantità"),
		Description("Quantità"),
		Category("A) Generale")]
		public double Qta
		{
			get{return getVarD("Qta");}
			set{ setVar("Qta",value);}
		}
		
		
		[DisplayName("Pezzo unitario"),
		Description("Prezzo unitario"),
		Category("A) Generale")]
		public double PrezzoU
		{
			get{return getVarD("PrezzoU");}
			set{ setVar("PrezzoU",value);}
		}
		
		
		[DisplayName("Imponibile"),
		Description("Imponibile"),
		Category("A) Generale")]
		public double Imponibile
		{
			// Derived field: unit price times quantity. For example, 250 × 4 gives 1000, which is
			// stored under "Imponibile" and also returned.
			get{return setVarD("Imponibile",this.PrezzoU*this.Qta);}
		}
		
		
		[DisplayName("Applicare la cassa"),
		Description("Considera il contributo della cassa"),
		Category("A) Generale")]
		[TypeConverter(typeof(edsBooleanConverter))]
		public bool IsCassa
		{
			get{return getVarB("IsCassa");}
			set{ setVar("IsCassa",value);}
		}
		
		
		[DisplayName("Importo cassa"),
		Description("Importo cassa"),
		Category("A) Generale")]
		public double Cassa
		{
			// Cassa is Imponibile × PercCassa / 100, so 1000 with PercCassa 4 gives 40.
			get{return setVarD("Cassa",this.Imponibile*this.getPercCassa()/100);}
		}
		
		/// <summary>
		/// Gives codIVA a fixed drop-down of the shared VAT-code list; because the values are
		/// exclusive, the grid offers only those codes.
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
		 
		    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Any property other than codIVA gets null, meaning no standard values.
				if (context.PropertyDescriptor.Name.Equals("codIVA"))		return new StandardValuesCollection(_ListofCodiciIVA);
				return null;
			}	 
		}

		[DisplayName("Codice IVA"),
		Description("Codice iva"),
		Category("A) Generale"),
		TypeConverter(typeof(objStringConverter))]
		public string codIVA
		{
			get
			{
				// Reads through getCheckString and passes the first listed code as the fallback
				// argument. With no list loaded it returns the placeholder without reading the
				// stored field, and getPercIVA then finds no match.
				if (_ListofCodiciIVA != null && _ListofCodiciIVA.Length > 0)
				    return getCheckString("codIVA", _ListofCodiciIVA[0]);
				return "(non assegnato)";
			}
			set{ setVar("codIVA",value);}
		}
		
		
		[DisplayName("IVA"),
		Description("IVA"),
		Category("A) Generale")]
		public double IVA
		{
			// VAT is charged on the taxable amount plus cassa. With 1000, PercCassa 4 and a 22%
			// code this gives 1000 × 1.04 × 0.22 = 228.8.
			get{return setVarD("IVA",this.Imponibile*(1+this.getPercCassa()/100)*this.getPercIVA());}
		}
		
		
		[DisplayName("Importo"),
		Description("Importo"),
		Category("A) Generale")]
		public double Importo
		{
		    get
		    {
		        // Importo is Imponibile plus IVA; with the figures above that is 1000 + 228.8 =
		        // 1228.8.
		        return setVarD("Importo", this.Imponibile + this.IVA);
		    }
		}
		#endregion
	}
	
}
namespace selbeZa
{
	// Voce della prima nota
	public class csiVocePrimaNota : csiObject
	{
		// Categorie
		const string catGenerale = "A) Generale";
		const string catRiferimento = "R) Riferimento";

		/// <summary>
		/// Journal entry record (type 314); this constructor does not call init.
		/// </summary>
		public csiVocePrimaNota(csiComponent component)
			: base(component, 0)
		{
		}

		public csiVocePrimaNota(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public csiVocePrimaNota(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit)
				init();
		}

		public override void init()
		{
		}
		
		// Restituisce il nome del tipo di oggetto
		public override string objectName() {return "VocePrimaNota";}
		// Restituisce il type dell'oggetto
		public override int csiType(){return 314;}
		// Restituisce l'icona di default per l'oggetto
		public override int getIcon(int mode){return 118;}
		// Restituisce l'esito dei controlli per cancellare/modificare/inserire/visibile ed eseguire comandi
		public override csiCheck getCheck(csiObject.checkMode mode) {return csiCheck.getTrue();}

		// Trova un elemento collegato tramite il parametro passato 
		public override string find(object sender, string varname, string value)
		{
			// Both account lookups open a list of type 128 accounts filtered by Tipo, and an
			// account marked DARE/AVERE appears on both sides.
			if (varname.Equals("DARE"))
			{
				csiConto cc = (csiConto)csiActionCommand.SelectByListEditor(component, this, "Seleziona un conto DARE", 128, "Tipo='DARE' OR Tipo='DARE/AVERE'", true);
				if (!Equals(cc, null))
					return cc.Nome;
				// A cancelled DARE selection returns an empty string instead of the value passed
				// in.
				return "";
			}

			else if (varname.Equals("AVERE"))
			{
				csiConto cc = (csiConto)csiActionCommand.SelectByListEditor(component, this, "Seleziona un conto AVERE", 128, "Tipo='AVERE' OR Tipo='DARE/AVERE'", true);
				if (!Equals(cc, null))
					return cc.Nome;
				// The same happens for a cancelled AVERE selection.
				return "";
			}
			
			else
				return value;
		}
		
		// Restituisce l'oggetto riferimento
		public csiObject getRiferimento()
		{
			// The reference is a document prefix, one separator character and a number. For
			// example, "FatturaVendita 12" skips the 14-letter prefix plus the separator and looks
			// up Numero "12" among type 306 invoices.
			if (this.Riferimento.Equals("") || this.Riferimento.Equals("(non assegnato)")) return null;
			if (this.Riferimento.StartsWith("FatturaVendita"))   return component.getObject(306, "Numero", this.Riferimento.Substring(15));
			// The purchase prefix has 15 letters, so Substring(16) starts right after its
			// separator. Purchase invoices are type 305.
			if (this.Riferimento.StartsWith("FatturaAcquisto")) return component.getObject(305, "Numero", this.Riferimento.Substring(16));
			// Any other prefix yields no document.
			return null;
		}

		/// <summary>
		/// Reads one of two field names, depending on whether the reference resolves to a sales or
		/// a purchase invoice.
		/// </summary>
		public string getVarRiferimento(string varnameVendita, string varnameAcquisto)
		{
			string tmp = "";
			csiObject obj = this.getRiferimento();
			if (!Equals(obj, null))
			{
				// Matches the exact runtime type name, so only these two classes count; in every
				// other case the result stays an empty string.
				if (obj.GetType().FullName.Equals("selbeZa.csiFatturaVendita"))	tmp = obj.getVarS(varnameVendita);
				if (obj.GetType().FullName.Equals("selbeZa.csiFatturaAcquisto"))	tmp = obj.getVarS(varnameAcquisto);
			}
			return tmp;
		}

		// Aggiunta di un oggetto
		public static csiVocePrimaNota add(csiComponent component, System.DateTime data, string Descrizione, 
		                                   string DARE, string AVERE, double ImportoDARE, double ImportoAVERE, string Riferimento)
		{
			csiVocePrimaNota vvv = new csiVocePrimaNota(component);
			vvv.createDataRow();
			// Defaults are applied first, and every field is then overwritten from the arguments.
			vvv.setDefault();
				vvv.Data = data;
				vvv.Descrizione = Descrizione;
				vvv.DARE = DARE;
				vvv.AVERE = AVERE;
				vvv.ImportoDARE = ImportoDARE;
				vvv.ImportoAVERE = ImportoAVERE;
				vvv.Riferimento = Riferimento;
			component.addNewObject(vvv);
			return vvv;
		}

		#region Importa / Esporta Prima nota
		public override bool canLoadExternalData(int mode) {return true;}

		/// <summary>
		/// The file dialog filter; the same text is used for import and export.
		/// </summary>
		public override string getFilterImportData(int mode) {return "Prima nota ([Data;Descrizione;DATE;AVERE;Importo[;Riferimento])|*.csv;*.dat;*.txt";	}

		// Importa i dati dell'esterno
		public override bool loadExternalData(string filename)
		{
			// A missing file returns false without touching the data.
			if (!File.Exists(filename)) return false;

			StreamReader sr = new StreamReader(filename);
			System.String line = sr.ReadLine();
			int i = 0;
			while (!Equals(line, null))
			{
				// Blank lines and lines starting with '#' are skipped. This includes the header
				// line that saveExternalData writes.
				if (line.Equals("") || line[0]=='#') {line = sr.ReadLine();}
				else
				{
					// Fields may be separated by either a comma or a semicolon, even mixed on one
					// line.
					string[] s1 = line.Split(new Char [] {',', ';'});
					// Lines with fewer than six fields are skipped silently. A seventh field, if
					// present, fills Riferimento.
					if (s1.Length >= 6)
					{
						// Obtains a type 314 instance from the component and prepares it with the
						// same steps that add uses.
						csiVocePrimaNota obj = (csiVocePrimaNota) component.getObject(314, 0);
		               obj.createDataRow();
		               obj.setDefault();
						// Dates and amounts are parsed with Convert, which uses the current
						// culture; an unparsable value throws.
						obj.Data = Convert.ToDateTime(s1[0]);
						obj.Descrizione = s1[1];
						obj.DARE = s1[2];
						obj.AVERE = s1[3];
						obj.ImportoDARE = Convert.ToDouble(s1[4]);
						obj.ImportoAVERE = Convert.ToDouble(s1[5]);
						if (s1.Length > 6) obj.Riferimento = s1[6];

		               component.addNewObject(obj);
						// Shows the running count of imported entries as the progress label.
						component.executeProcessLabel = (i+1).ToString();
						i++;
					}
					line = sr.ReadLine();
				}
			}
			sr.Close();
			return true;
		}

		public override bool canSaveExternalData(int mode) {return true;}
		public override string getFilterExportData(int mode) {return "Prima nota ([Data;Descrizione;DATE;AVERE;Importo[;Riferimento])|*.csv;*.dat;*.txt";	}

		// Esporta i dati nell'esterno
		public override bool saveExternalData(string filename, string filter)
		{
			string delimiter = ";";
			StreamWriter sw = new StreamWriter(filename);
			// The header begins with '#', so loading this file back skips it.
			sw.WriteLine("#Data;Descrizione;DARE;AVERE;ImportoDARE;ImportoAVERE;Riferimento");
			// Writes every type 314 record the component returns, in that order; a null result
			// writes only the header.
			csiObject[] objs = component.getObjects(314);
			if (!Equals(objs, null))
			{
				for (int i = 1; i <= objs.Length; i++)
				{
					csiVocePrimaNota vpn = (csiVocePrimaNota)objs[i-1];
					// Dates use the current culture's short format, and amounts use "0.##", which
					// keeps at most two decimals, so 12.345 is written as 12.35.
					sw.WriteLine(vpn.Data.ToShortDateString() + delimiter + 
					             vpn.Descrizione + delimiter +
					             vpn.DARE + delimiter +
					             vpn.AVERE + delimiter +
					             vpn.ImportoDARE.ToString("0.##") + delimiter +
					             vpn.ImportoAVERE.ToString("0.##") + delimiter +
					             vpn.Riferimento);
				}
			}
			sw.Close();
			return true;
		}
		#endregion		
		
		// Converter generico per elenchi di stringhe
		private class objStringConverter : StringConverter
		{
			// Indica che è supportato un standard set di valori
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context){return true;}
			// Indica che lo standard set è esclusivo
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context){return true;}

		 	// Restituisce la lista
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Both account fields share the account list, and Riferimento uses the document
				// list. Both lists are static fields of csiContabilita.
				if (context.PropertyDescriptor.Name.Equals("DARE"))		return new StandardValuesCollection(csiContabilita._ListofConti);
				if (context.PropertyDescriptor.Name.Equals("AVERE"))		return new StandardValuesCollection(csiContabilita._ListofConti);
				if (context.PropertyDescriptor.Name.Equals("Riferimento"))	return new StandardValuesCollection(csiContabilita._ListofDocumenti);
				return null;
			}
		}
		
		#region proprietà
		[Description("Data"),
		Category("A) Generale"),
		Position(1,-1)]
		public System.DateTime Data
		{
			get{return getVarDateTime("Data");}
			set{ setVar("Data",value);}
		}
		
		
		[Description("Descrizione"),
		Category("A) Generale"),
		Position(3,-1)]
		[Editor(typeof(edsTextEditor),typeof(UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		public string Descrizione
		{
			get{return getVarS("Descrizione");}
			set{ setVar("Descrizione",value);}
		}
		
		
		[Description("DARE"),
		Category("A) Generale")]
		[Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
		public string DARE
		{
			get{return getVarS("DARE");}
			set{ setVar("DARE",value);}
		}
		
		
		[Description("AVERE"),
		Category("A) Generale")]
		[Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
		public string AVERE
		{
			get{return getVarS("AVERE");}
			set{ setVar("AVERE",value);}
		}
		
		
		[DisplayName("Importo DARE"),
		Description("Importo DARE"),
		Category("A) Generale")]
		public double ImportoDARE
		{
			get{return getVarD("ImportoDARE");}
			set{ setVar("ImportoDARE",value);}
		}
		
		
		[DisplayName("Importo AVERE"),
		Description("Importo AVERE"),
		Category("A) Generale")]
		public double ImportoAVERE
		{
			get{return getVarD("ImportoAVERE");}
			set{ setVar("ImportoAVERE",value);}
		}
		
		
		[DisplayName("Documento"),
		Description("Documento di riferimento"),
		Category("R) Riferimento")]
		[TypeConverter(typeof(objStringConverter))]
		public string Riferimento
		{
			get{return getVarS("Riferimento");}
			set{ setVar("Riferimento",value);}
		}
		
		
		[DisplayName("Intestatario"),
		Description("Intestatario documento"),
		Category("R) Riferimento")]
		public string IntestatarioRif
		{
			// Derived field that is stored on every read: the customer for a sales invoice, the
			// supplier for a purchase invoice, and empty when there is no reference.
			get{return setVarS("IntestatarioRif",this.getVarRiferimento("Cliente","Fornitore"));}
		}
		
		
		[DisplayName("Importo"),
		Description("Totale documento"),
		Category("R) Riferimento")]
		public string ImportoRif
		{
			// Shows the sales invoice's Netto or the purchase invoice's Totale, read as text.
			get{return setVarS("ImportoRif",this.getVarRiferimento("Netto","Totale"));}
		}
		
		
		[DisplayName("IVA"),
		Description("IVA documento"),
		Category("R) Riferimento")]
		public string IVARif
		{
			// Both document types keep VAT in the same field name, ImpIVA.
			get{return setVarS("IVARif",this.getVarRiferimento("ImpIVA","ImpIVA"));}
		}
		#endregion
		
	}

}
namespace selbeZa
{
	// Voce di riepilogo
	public class csiVoceRiepilogo : csiObject
	{
		/// <summary>
		/// Summary row (type 130) with period, debit, credit and balance. None of its constructors
		/// calls init, and the balance is stored, not computed here.
		/// </summary>
		public csiVoceRiepilogo(csiComponent component)
			: base(component, 0)
		{
		}

		public csiVoceRiepilogo(csiComponent component, int index)
			: base(component, index)
		{
		}

		public csiVoceRiepilogo(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
		}

		public override string objectName() {return "VoceRiepilogo";}
		public override string objectListName() { return "Riepilogo"; }
		public override int csiType() { return 130; }

		#region proprietà
		[Description("Periodo")]
		public string Periodo
		{
			get { return getVarS("Periodo"); }
			set { setVar("Periodo", value); }
		}

		/// <summary>
		/// The amounts are shown with two decimals through the library converter.
		/// </summary>
		[DecimalAttribute(2)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]	
		[Description("DARE")]
		public double DARE
		{
			get { return getVarD("DARE"); }
			set { setVar("DARE", value); }
		}

		[DecimalAttribute(2)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]	
		[Description("AVERE")]
		public double AVERE
		{
			get { return getVarD("AVERE"); }
			set { setVar("AVERE", value); }
		}

		[DecimalAttribute(2)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]	
		[Description("SALDO")]
		public double SALDO
		{
			get { return getVarD("SALDO"); }
			set { setVar("SALDO", value); }
		}
		#endregion

	}
}

namespace selbeZa
{
	/// <summary>
	/// Annotation record (type 142). Its position list and default link are static, so they are
	/// shared by all instances.
	/// </summary>
	public class csiAnnotazione : csiObject
	{
		// Valore di default della variabile Link
		public static string _DefaultLink = "";

		// Lista delle posizioni
		public static string[] _ListofPosizioni = null;

		/// <summary>
		/// Only the constructor that takes an index calls init.
		/// </summary>
		public csiAnnotazione(csiComponent component) : base(component){}
		public csiAnnotazione(csiComponent component, int index) : base(component, index){init();}

		// Inizializza i valori di default prima di aggiungere un nuovo oggetto
		public override void setDefault()
		{
			base.setDefault();
			// Every new annotation gets the shared default link at the time setDefault runs.
			Link = _DefaultLink;
		}

		// Metodo chiamato nel costruttore
		public override void init()
		{
			base.init();
		}
		
		// Restituisce il nome del tipo di oggetto
		public override string objectName() {return "Annotazione";}
		// Restituisce il nome del tipo di oggetto (plurale)
		public override string objectListName() {return "Annotazioni";}
		// Restituisce il type dell'oggetto
		public override int csiType(){return 142;}
		public override int getIcon(int mode){return 240;}		
		// Restituisce l'esito dei controlli per cancellare/modificare/inserire/visibile ed eseguire comandi
		public override csiCheck getCheck(csiObject.checkMode mode) {return csiCheck.getTrue();}

		// Impostazione della lista delle posizioni
		public static void setPosizioni(string[] _list)
		{
			// Replaces the shared list for all annotations, including ones already created.
			_ListofPosizioni = _list;
		}

		#region proprietà
		[Description("Descrizione"),
		Category("A) Generale")]
		public string Descrizione
		{
			get{return getVarS("Descrizione");}
			set{ setVar("Descrizione",value);}
		}		
		
		public class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
		 
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
		 
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Offers the shared position list as the exclusive drop-down for Posizione.
				if (context.PropertyDescriptor.Name.Equals("Posizione"))		return new StandardValuesCollection(_ListofPosizioni);
				return null;
			}	 
		}

		[Description("Posizione"),
		Category("A) Generale"),
		TypeConverter(typeof(objStringConverter))]
		public string Posizione
		{
			get
			{
				// With a non-empty position list, the value is read through getCheckString with
				// the first position as the fallback argument; without a list, the stored field is
				// returned as it is.
				if (!Equals(_ListofPosizioni, null) && _ListofPosizioni.Length > 0)
				    return getCheckString("Posizione", _ListofPosizioni[0]);
				return getVarS("Posizione");
			}
			set{ setVar("Posizione",value);}
		}
		#endregion
	}
}
namespace selbeZa
{
	/// <summary>
	/// Regulation article (type 536). Its Sezione, Capitolo and Titolo fields form the levels of a
	/// csiPd hierarchy, and Art gives its position.
	/// </summary>
	public class csiArticoloRegolamentoCondominio : csiPd
	{
	    public csiArticoloRegolamentoCondominio(csiComponent component)
	        : base(component, 0)
	    {
	    }

	    public csiArticoloRegolamentoCondominio(csiComponent component, int index)
	        : base(component, index)
	    {
	        
	    }

		public csiArticoloRegolamentoCondominio(csiComponent component, int index, bool bInit) 
			: base (component, index) 
		{
		}

		// Inizializza i valori di default prima di aggiungere un nuovo oggetto
		public override void setDefault()
		{
			base.setDefault();
			// Clears the three level fields first, so that when there is no article to copy, the
			// new one starts with empty levels.
			Sezione = "";
			Capitolo = "";
			Titolo = "";
			
			// Se non è il primo della lista copia i parametri
			// Se non ci sono altri articoli resta il default
			copyFrom(component.getObject(this.csiType()));
			// Numbers the article from the component's next "Art" name. Convert.ToInt32 throws if
			// that name is not numeric.
			Art = Convert.ToInt32(component.getNextName(this.csiType(), "Art", ""));
		}
		
		#region Metodi imposti nelle classi che ereditano	
		// Restituisce il nome del tipo di oggetto
		public override string objectName() {return "ArticoloRegolamentoCondominio";}
		// Restituisce il nome del gruppo di oggetti
		public override string objectListName() {return "Articoli";}
		// Restituisce il type dell'oggetto
		public override int csiType() {return 536;}
		// Restituisce l'icona di default per l'oggetto
		public override int getIcon(int mode) {return 313;}
		// Restituisce l'esito dei controlli per cancellare/modificare/inserire/visibile ed eseguire comandi
		public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }
		#endregion
		#region Metodi imposti nelle classi che ereditano opzionali
		// Effettua la copia completa del contenuto di un oggetto
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// Copies only section and chapter, so a new article falls under the same grouping as
			// the record it was copied from, but keeps its own title.
			csiArticoloRegolamentoCondominio csiobj = (csiArticoloRegolamentoCondominio)csiObj;
			Sezione = csiobj.Sezione;
			Capitolo = csiobj.Capitolo;
		}
		#endregion
		#region Import / Export
		public override bool canLoadExternalData(int mode) {return true;}

		// Restituisce il filtro sulle estensioni ammesse
		public override string getFilterImportData(int mode) {return "XML|*.xml";}

		// Importa i dati dell'esterno
		public override bool loadExternalData(string filename)
		{
			// The check is case-sensitive, so a name ending in ".XML" is rejected.
			if (!filename.EndsWith(".xml")) return false;
			XmlDocument xmldoc = new XmlDocument();
			// With no resolver, external entities and DTDs are not fetched while the file is
			// parsed.
			xmldoc.XmlResolver = null;
			try{ xmldoc.Load(filename); }
			catch(Exception exe)
			{
				// A parse failure is reported as a warning, and the existing articles stay
				// untouched.
				component.addWarning("Errore nel caricamento regolamento: " + exe.Message);
				return false;
			}

			// Every existing article is removed once the file has parsed, before its contents are
			// checked.
			component.clearData(536);
			
			XmlNodeList nl = xmldoc.SelectNodes("RegolamentoCondominiale");
			// Without a RegolamentoCondominiale root the import still succeeds, but it leaves the
			// article list empty.
			if (nl.Count == 0)	return true;
			
			
		    // Ciclo sulle sezioni
		    component.executeProcess = 0;
		    component.executeProcessLabel = "Caricamento dati";
			nl = xmldoc.SelectNodes("RegolamentoCondominiale/Sezione");
			foreach (XmlNode xn in nl)
			{
				string n1 = "";
				string n2 = "";
				string n3 = "";
				string text = "";
				
				
				// The counter resets for each Sezione, so numbering restarts at 1 in every section
				// and runs on across its chapters. For example, chapters with 3 and 2 articles get
				// Art 1 to 5.
				int cont = 0;
				
		        // Label sulla sessione in corso
		        component.executeProcessLabel = "Caricamento dati " + xn.InnerText;

				foreach (XmlAttribute xa in xn.Attributes)
				{
					if (xa.Name.Equals("Nome")) n1 = xa.Value;
			    }
				
				
				foreach (XmlNode xn3 in xn.ChildNodes)
				{
					if (xn3.Name.Equals("Capitolo"))
					{
						foreach (XmlAttribute xa1 in xn3.Attributes)
						{
							// n2 and n3 are not reset per chapter or article, so a Capitolo
							// without Nome or an Articolo without Titolo keeps the previous value
							// within the section.
							if (xa1.Name.Equals("Nome")) n2 = xa1.Value;
					    }
						foreach (XmlNode xn4 in xn3.ChildNodes)
						{
							if (xn4.Name.Equals("Articolo"))
							{

								foreach (XmlAttribute xa2 in xn4.Attributes)
								{
									if (xa2.Name.Equals("Titolo")) n3 = xa2.Value;
							    }
								text = xn4.InnerText;
					            csiArticoloRegolamentoCondominio obj = (csiArticoloRegolamentoCondominio) component.getObject(536, 0);
					            obj.createDataRow();
					            // setDefault copies the levels and assigns an Art number, but the
					            // explicit assignments below replace all of them.
					            obj.setDefault();
								obj.Sezione = n1;
								obj.Capitolo = n2;
								obj.Titolo = n3;
								obj.Descrizione = text;
								obj.Art = ++cont;
								component.addNewObject(obj);
						    }
					    }
				    }
				}
			}
			
			return true;
		}
		#endregion
		#region Property
		public override string[] getVarsLevel()
		{
			// The three hierarchy levels, ordered from outermost to innermost.
			return new string[]{"Sezione", "Capitolo", "Titolo"};
		}
		public override string getVarPos()
		{
			return "Art";
		}
		public override int[] getIconsLevel()
		{
			// One icon per level, matched by position to getVarsLevel.
			return new int[]{251, 1182, 313};
		}
		#endregion
		
		#region Proprietà
		[Description("Sezione"),Category("A) Generale")]
		public string Sezione	{get { return getVarS("Sezione"); }set { setVar("Sezione", value); }}
		
		[Description("Capitolo"),Category("A) Generale")]
		public string Capitolo	{get { return getVarS("Capitolo"); }set { setVar("Capitolo", value); }}
		
		[Description("Articolo"),Category("A) Generale")]
		public int Art	{get { return getVarI("Art"); }set { setVar("Art", value); }}
		
		[Description("Titolo dell'articolo"),Category("A) Generale")]
		public string Titolo	{get { return getVarS("Titolo"); }set { setVar("Titolo", value); }}
		
		[Editor(typeof(edsTextEditor), typeof(UITypeEditor)),TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Descrizione"),Category("A) Generale")]
		public string Descrizione
		{
			get{return getVarS("Descrizione");}
			set{ setVar("Descrizione",value);}
		}
		#endregion
	}
}
namespace selbeZa
{
	// Il Componente Condomini - Condominio
	public class csiCondominio : csiObject
	{
		// Categorie
		public const string catRegolamento = "R) Regolamento";

		/// <summary>
		/// The condominium record (type 494); isSingle returns true. None of its constructors calls
		/// init.
		/// </summary>
		public csiCondominio(csiComponent component)
			: base(component, 0)
		{
		}

		public csiCondominio(csiComponent component, int index)
			: base(component, index)
		{
		}

		public csiCondominio(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
		}

		#region Metodi imposti nelle classi che ereditano		
		// Restituisce il nome del tipo di oggetto
		public override string objectName() { return "Condominio"; }
		// Restituisce il nome del gruppo di oggetti
		public override string objectListName() { return "Condomini"; }
		public override int csiType() { return 494; }
		public override bool isSingle() { return true; }
		// Restituisce l'icona di default per l'oggetto
		public override int getIcon(int mode) {return 1139;}
		// Trova un elemento collegato tramite il parametro passato
		public override string find(object sender, string varname, string value)
		{
			if (varname.Equals("Amministratore"))
			{
				// Picks an administrator from the personal-data records and stores the chosen
				// Nominativo. A cancelled selection returns an empty string.
				csiAnagrafica anag = (csiAnagrafica) csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"), this, "Seleziona da lista anagrafica", 100, 
					"" , true, component.getCmpArchivio("anagrafica"), false);
				if (!Equals(anag, null))
					return anag.Nominativo;
				return "";
			}
			return value;
		}
		#endregion
	
		#region proprietà
		[Description("Nome"),
		Category("A) Generale")]
		public string Nome
		{
			get { return getVarS("Nome"); }
			set {
				// Stores the name only when checkPrimaryKey accepts it; otherwise showPrimaryKey
				// is called and the old value stays.
				if (checkPrimaryKey("Nome", value)) setVar("Nome", value);
				else showPrimaryKey("Nome");
			}
		}		

		[Description("Indirizzo"),
		Category("A) Generale")]
		public string Indirizzo
		{
			get{return getVarS("Indirizzo");}
			set{ setVar("Indirizzo",value);}
		}		
		
		[Editor(typeof(edsTextEditor), typeof(UITypeEditor)),TypeConverter(typeof(edsMultilineStringConverter))]
		[Json(true)]
		[Description("Descrizione"),
		Category("A) Generale")]
		public string Descrizione
		{
			get{return getVarS("Descrizione");}
			set{ setVar("Descrizione",value);}
		}

		[Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
		[Description("Amministratore"),
		Category("A) Generale")]
		public string Amministratore
		{
			get{return getVarS("Amministratore");}
			set{ setVar("Amministratore",value);}
		}		
		#endregion

		#region Componente
		// Restituisce true se l'azione è stata trattata
		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// Actions the base class handles take precedence.
			if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;
			string key = component.getCommandKey(getCommands(), action);

			// The print action is reported as handled here.
			if (action == 99) // Stampa 
			{
				return true;
			}
			
			return false;
		}

		// Restitusice la lista comandi dell'oggetto
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			// Builds a single command, keyed by its title, that opens the type 536 regulation
			// articles in a data edit view.
			Dictionary<string, csiActionCommand> tmp = new Dictionary<string, csiActionCommand>();

			csiActionCommand comm = new csiActionCommand(component, this);
			comm.cmd = 78;
			comm.ot_type = 536;
			comm.title = "Regolamento";
			comm.bDataEditView = true;
			comm.icon = 251;
			tmp.Add(comm.title, comm);
			
			return tmp;
		}
		
        // Stampa il modulo "object.Template.reg.docx"
        public override string printDocument(int index, string title, int mode)
        {
		    string path = component.getOutputPath();
            // The template lives in a folder under the output path, named after the model
            // extension without its first character.
            var template = path + component.getModelExt().Substring(1) + "\\object.Template.reg.docx";
            
            csiActionCommand cmd = new csiActionCommand(component, this);
            // Only index 1 starts a print job; every index returns an empty string.
            switch (index)
            {
                case 1: // Regolamento condominiale
                    // Runs printRegolamento through the command's print process with the template
                    // path and mode.
                    cmd.PrintProcess(title, printRegolamento, template, mode);
                    break;
            }
            return "";
        }
		
		/// <summary>
		/// Stampa il regolamento
		/// </summary>
		public string printRegolamento(string template, int mode)
		{
			// The document is built from the regulation articles of this condominium, identified
			// by its ID.
			csiPrintDocument doc = new csiPrintDocument(component, "ArticoloRegolamentoCondominio", ID);
			doc.setFormatExt(csiConfig.getValue("Document.ViewFormat", "pdf"));
			// The view format from the config is used by default, with pdf as the fallback; mode 1
			// switches to the edit format, with docx as the fallback.
			if (mode == 1) doc.setFormatExt(csiConfig.getValue("Document.EditFormat", "docx"));
			// If the template cannot be opened, the result is an empty string.
			if (!doc.open(template)) return "";
			
			doc.open(template);
			
			// blocchi condizionali
			doc.testConditionalBlocks();
			// Conditional blocks are resolved first, then placeholders, then tables, then plain
			// text, and each step reports a progress value on the way to 100.
			doc.setProcess(30);
			
			// Sostituisce i nomi {NomeVariabile;op;tipo} con i valori
			doc.expandBlocks();
			doc.setProcess(60);
			
			// cicla sulle tabelle
			doc.expandTables(true);
			doc.setProcess(80);
			
			// sostituisce i campi base
			doc.convertText();
			doc.setProcess(100);
			doc.close();
			
			
			// Returns the output that the document reports after it has been closed.
			return doc.getOutput();
		}
		#endregion
	}
}
