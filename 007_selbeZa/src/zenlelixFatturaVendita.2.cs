/*
 * Models a sales invoice for a property-grid editor: it holds the invoice fields, recomputes
 * totals from its detail rows and posts accounting entries. recalc sums the type 597 rows linked
 * by Numero into Imponibile, ImpCassa, ImpIVA, Totale, ImpRitenuta and Netto. registra posts those
 * totals, and incassa posts a payment of up to Netto. Each posted entry carries getLinkName
 * ("FatturaVendita." + Numero) as its reference, which is how calcPagamento later finds payments
 * for Pagato and Saldo. Commands built by getCommands are matched by title in ExecuteAction, and
 * the template list is static, filled by init and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using selbeZa;
using System.Globalization;
using System.IO;
using System.Text;
using ECSystemLib;
using System.ComponentModel;

namespace selbeZa
{
 /// <summary>
 /// zenlelixFattura.
 /// Classe per utilizzare gli oggetti della tabella Fattura
 /// </summary>
 public class zenlelixFatturaVendita: zenlelixObject
 {    
  #region internal vars 
  /// <summary>
  /// Category labels for the property grid; the letter prefixes make the categories sort in this
  /// order.
  /// </summary>
  const string catGenerale = "A) Generale";
  const string catCliente = "B) Cliente";
  const string catFattura = "C) Fattura";
  const string catAliquote = "D) Aliquote";
  const string catImporti = "E) Riepilogo importi";
  const string catPagamenti = "F) Pagamenti";  
  /// <summary>
  /// Shared by all instances and rebuilt by every init call; it stays null until init runs, and
  /// setDefault checks for that.
  /// </summary>
  static string[] _ListofModelli = null;  
  /// <summary>
  /// Element 0 is the fallback for Notifica and the value that add assigns.
  /// </summary>
  static string[] _ListofTipoNotifica = { "(non assegnato)", "email", "pec", "posta", "a mano" };
  /// <summary>
  /// Element 0, "proforma", is the fallback for Stato and the value add assigns; recalc tests for
  /// that same text to set the Proforma flag.
  /// </summary>
  static string[] _ListofStato = { "proforma", "emessa", "in prima nota", "registrata"};
  #endregion

  //***Constructors***
  /// <summary>
  /// Costruttore della classe
  /// </summary>
  /// <param name="component">Oggetto zenlelixComponent</param>
  public zenlelixFatturaVendita(zenlelixComponent component) : base(component, 0)
  {}
  /// <summary>
  /// Costruttore completo della classe
  /// </summary>
  /// <param name="component">Oggetto zenlelixComponent</param>
  public zenlelixFatturaVendita(zenlelixComponent component, int index)
   : base(component, index)
  {
   init();
  }
  /// <summary>
  /// Costruttore completo della classe
  /// </summary>
  /// <param name="component">Oggetto zenlelixComponent</param>
  public zenlelixFatturaVendita(zenlelixComponent component, int index, bool bInit)
   : base(component, index)
  {
   // Lets a caller skip init, which reloads the shared template list from disk and calls
   // updateAnagrafica on the component.
   if (bInit) init();
  }
  #region zenlelixObject
  /// <summary>
  /// Imposta i dati di default
  /// </summary>
  /// <returns></returns>
  public override void setDefault()
  {
   base.setDefault();
   // Copies from the component's object of this type first, so the number assigned below replaces
   // the copied Numero rather than the reverse.
   copyFrom(component.getObject(zenlelixType()));
   // An empty or unassigned template is replaced by the first entry of the shared list, which
   // after init is either the first .docx name found or "(non assegnato)" itself.
   if ((Modello.Equals("") || Modello.Equals("(non assegnato)")) && !object.Equals(_ListofModelli, null)) Modello = _ListofModelli[0];
   Numero = component.getNextName(zenlelixType(), "Numero", "");
  }
  /// <summary>
  /// Carica la lista _ListofModelli
  /// </summary>
  /// <returns></returns>
  public override void init()
  {
   component.updateAnagrafica("Nominativo", false);
   
   // inizializzo _ListofModelli
   try
   {
    // Same folder that getDataEditTemplate builds, so a name chosen here maps back to its file
    // there.
    string path = component.getModulePath() + @"output\" + getExt() + @"\modelli_fattura\";
    _ListofModelli = Directory.GetFiles(path, "*.docx");
   }
   catch { }
   
   if (object.Equals(_ListofModelli, null) || _ListofModelli.Length == 0)
   {
    _ListofModelli = new string[1];
    _ListofModelli[0] = "(non assegnato)";
   }
   else for (int i = 1; i <= _ListofModelli.Length; i++) 
     _ListofModelli[i - 1] = Path.GetFileNameWithoutExtension(_ListofModelli[i - 1]);
  }
  /// <summary>
  /// Restituisce il nome dell'oggetto
  /// </summary>
  /// <returns></returns>
  public override string objectName()
  {
   return "FatturaVendita";
  }
  /// <summary>
  /// Restituisce il tipo della tabella
  /// </summary>
  /// <returns></returns>
  public override int zenlelixType()
  {
   return 306;
  }
  /// <summary>
  /// Restituisce l'icona dell'oggetto
  /// </summary>
  /// <returns></returns>
  public override int getIcon(int mode)
  {
   return 264;
  }
  public override bool isCalcObj()
  {
   return true;
  }
  /// <summary>
  /// Restituisce il template report di data edit
  /// </summary>
  /// <returns></returns>
  public override string getDataEditTemplate(int mode)
  {
   // With a chosen template, e.g. Modello "base", the result is the module path + "output\" +
   // getExt() + "\modelli_fattura\base.docx"; otherwise the base class decides.
   if (!Modello.Equals("(non assegnato)") && !Modello.Equals("")) 
   {
    string path = component.getModulePath() + @"output\" + getExt() + @"\modelli_fattura\";
    return path + Modello + ".docx";
   }
   else  
    return base.getDataEditTemplate(mode);
  }

  /// <summary>
  /// Builds the PDF path for this invoice, e.g. Numero "12" gives the active-file folder +
  /// "FATOUT\12.pdf". It creates the folder if needed, and the "Apri" command tests whether the
  /// file exists.
  /// </summary>
  public override string getDataEditOutput()
  {
   string row = "";
   string fileName = Numero;
   // The "bozza" suffix is added only when Stato holds exactly that text.
   if (Stato.Equals("bozza")) fileName += "bozza";
   string dir = component.getActiveFileName(3) + @"FATOUT\";
   if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
   row = dir + fileName + ".pdf";
   return row;

  }
  /// <summary>
  /// Restituisce i parametri per la preparazione dell'editor di stampa
  /// </summary>
  /// <returns></returns>
  public override void setPrintObjectOption(int mode, zenlelixPrintDocument print)
  {
   // Limits the print data to detail rows whose Fattura equals this Numero; quotes are doubled so
   // a number such as A'B stays inside the filter literal.
   print.addFilter(597, "Fattura='" + escapeFilterValue(Numero) + "'");
  }
  /// <summary>
  /// Copia dati da altro oggetto
  /// </summary>
  /// <param name="zenlelixObj"></param>
  /// <returns></returns> 
  public override void copyFrom(zenlelixObject zenlelixObj)
  {
   base.copyFrom(zenlelixObj);
   // The cast throws InvalidCastException if the source is another object type. Only these six
   // fields are copied here; anything else is left to base.copyFrom.
   zenlelixFatturaVendita obj = (zenlelixFatturaVendita)zenlelixObj;
   this.Data = obj.Data;
   this.Numero = obj.Numero;   
   this.Cliente = obj.Cliente;
   this.Oggetto = obj.Oggetto;   
   this.Modello = obj.Modello;
   this.Commessa = obj.Commessa;
  }
  /// <summary>
  /// Restituisce un oggetto controllo sull'oggetto
  /// </summary>
  /// <param name="mode">Modalità di controllo</param>
  /// <returns></returns>
  public override zenlelixCheck getCheck(checkMode mode)
  {
   // Every check mode passes.
   zenlelixCheck check = zenlelixCheck.getTrue();
   return check;
  }
  /// <summary>
  /// Restituisce il nome del link dell'oggetto
  /// </summary>
  /// <returns></returns>
  public override string getLinkName()
  {
   // This text is the Riferimento stored on every entry that registra and incassa post, and
   // calcPagamento filters on it.
   return objectName() + "." + Numero;
  }
  /// <summary>
  /// Rimuove le voci collegate alla fattura
  /// </summary>
  /// <returns>Numero di oggetti rimossi</returns>
  public override int onRemoving()
  {
   int count = 0;
   // Removes the detail rows linked by Numero and returns how many went, so they are not left
   // pointing at a deleted invoice.
   count += component.removeObjects(597, "Fattura", Numero);
   return count;
  }
  #endregion
 
  #region Command functions

  /// <summary>
  /// Get the list of editors (standard type)
  /// </summary>
  /// <returns></returns>
  public override Dictionary<string, zenlelixActionCommand> getCommands()
  {
   Dictionary<string, zenlelixActionCommand> list = new Dictionary<string, zenlelixActionCommand>();
   zenlelixActionCommand command = new zenlelixActionCommand(component, this);
   
   command = new zenlelixActionCommand(component, this);
   // cmd is the 1-based position in the list, so "Apri" gets 1, the value checkActionCommand tests
   // for, and "Esporta" gets 6.
   command.cmd = list.Count + 1;
   command.bSend2obj = true;
   command.icon = 321;
   command.ot_type = zenlelixType();
   command.objID = ID;
   command.title = "Apri";
   command.bDataListView = true;
   command.bDataEditView = true;
   // Titles are the dictionary keys and must stay distinct, because Add throws on a duplicate key;
   // ExecuteAction also matches on these exact strings.
   list.Add(command.title, command);
   //
   command = new zenlelixActionCommand(component, this);
   command.cmd = list.Count + 1;
   command.bSend2obj = true;
   command.icon = 478; //registra
   command.ot_type = zenlelixType();
   command.objID = ID;
   command.title = "1N->registra";
   command.bDataTreeView = false;
   command.bDataListView = true;
   list.Add(command.title, command);
   //
   command = new zenlelixActionCommand(component, this);
   command.cmd = list.Count + 1;
   command.bSend2obj = true;
   command.icon = 259; //incassa
   command.ot_type = zenlelixType();
   command.objID = ID;
   command.title = "1N->incassa";
   command.bDataTreeView = false;
   command.bDataListView = true;
   list.Add(command.title, command);
   //
   command = new zenlelixActionCommand(component, this);
   command.cmd = list.Count + 1;
   command.bSend2obj = true;
   command.icon = 1122; //registra & incassa
   command.ot_type = zenlelixType();
   command.objID = ID;
   command.title = "1N->registra & incassa";
   command.bDataTreeView = false;
   command.bDataListView = true;
   list.Add(command.title, command);
   //
   command = new zenlelixActionCommand(component, this);
   command.cmd = list.Count + 1;
   command.bSend2obj = true;
   command.icon = 264;
   // Unlike the commands above, this one targets the detail-row type and sets no objID.
   command.ot_type = 597;
   command.title = "Dettagli";
   command.bDataTreeView = false;
   command.bDataEditView = true;
   command.bDataListView = true;
   list.Add(command.title, command);
   //
   command = new zenlelixActionCommand(component, this);
   command.cmd = list.Count + 1;
   command.bSend2obj = true;
   command.ot_type = 597;
   command.title = "Esporta";
   list.Add(command.title, command);
   return list;
  }
  /// <summary>
  /// Execute the action.
  /// </summary>
  /// <param name="sender">The command sender.</param>
  /// <param name="action">The command ID.</param>
  /// <param name="param1">Reserved.</param>
  /// <param name="param2">Reserved.</param>
  /// <param name="param3">Reserved.</param>
  /// <returns>True.</returns>
  public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
  {
   // Rebuilds the command list to turn the numeric action back into a title, so the titles here
   // must match getCommands exactly.
   string key = component.getCommandKey(getCommands(), action);
   if (key.Equals("Apri"))
   {
    // Opens only a PDF that already exists at the getDataEditOutput path; this command does not
    // generate it.
    string file = getDataEditOutput();
    if (File.Exists(file))
    {
     zenlelixActionCommand ac = new zenlelixActionCommand(component, this);
     ac.cmd = 3;
     ac.ot_type = zenlelixType();
     ac.objID = ID;
     ac.filename = file;
     component.switchCommand(ac);
    }
    else
    {
     zenlelixActionCommand.ShowMessage(component, this, "Impossibile trovare il documento fattura: " + file + ". Probabilmente la fattura non è stata ancora generata. Utilizzare l'icona della stampante nella scheda fattura per generarla.");
    }
    return true;
   }
   else if (key.Equals("1N->registra"))
   {
    this.registra();
    return true;
   }
   else if (key.Equals("1N->incassa"))
   {
    this.incassa(false, false);
    return true;
   }
   else if (key.Equals("1N->registra & incassa"))
   {
    // Posts the invoice first, then a payment with today's date and the full Netto; the user still
    // picks the cash account.
    this.registra();
    this.incassa(true, true);
    return true;
   }
   else if (key.Equals("Dettagli"))
   {
    component.setCurrentObject(this);
    // This branch has no return of its own, so after the editor opens, the call continues into
    // base.ExecuteAction.
    zenlelixActionCommand.ShowListEditor(component, this, 597, "Voci", true);
   }
   else if (key.Equals("Esporta"))
   {
    zenlelixActionCommand.exportFattura(component, this, Numero);
    return true;
   }
   // Titles not handled above go to the base class.
   return base.ExecuteAction(sender, action, param1, param2, param3);
  }
  /// <summary>
  /// Check the action.
  /// </summary>
  /// <param name="ac">The action command.</param>
  /// <returns>The action command.</returns>
  public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
  {
   if (ac.cmd == 1) //Open
   {
    // Sets the list-view columns for the first command ("Apri"), but only when mode is 0.
    if (ac.mode == 0) ac.columns = "Data;Numero;Stato;Cliente;Conto;Totale;Netto;Pagato";
   }
   return ac;
  }
  #endregion

  #region Properties
  /// <summary>
  /// Restituisce o imposta la data della fattura
  /// </summary>
  [Editor(typeof(zenlelixDateTimeEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("Data"), Category(catGenerale)]
  public DateTime Data
  {
   get { return getVarDateTime("Data"); }
   // Stored as the current culture's short date text, so any time part is dropped.
   set { setVar("Data", value.ToShortDateString()); }
  }
  /// <summary>
  /// Numero fattura
  /// </summary>
  [Description("Numero"), Category(catGenerale)]
  public string Numero
  {
   get { return getVarS("Numero"); }
   set { setVar("Numero", value); }
  }
  /// <summary>
  /// Modello fattura
  /// </summary>
  [Description("Modello di fattura"), Category(catGenerale), TypeConverter(typeof(objStringConverter)), Position(0, -1)]
  public string Modello
  {
   // When the stored value fails getCheckString, "(non assegnato)" is the fallback, which
   // getDataEditTemplate and setDefault treat as no template.
   get { return getCheckString("Modello", "(non assegnato)"); }
   set { setVar("Modello", value); }
  }
  /// <summary>
  /// Stato della fattura
  /// </summary>
  [Description("Stato"), Category(catGenerale), TypeConverter(typeof(objStringConverter))]
  public string Stato
  {
   // Falls back to "proforma", the first state.
   get { return getCheckString("Stato", _ListofStato[0]); }
   set { setVar("Stato", value); }
  }
  /// <summary>
  /// Notifica
  /// </summary>
  [Description("Notifica"), Category(catGenerale), TypeConverter(typeof(objStringConverter))]
  public string Notifica
  {
   get { return getCheckString("Notifica", _ListofTipoNotifica[0]); }
   set { setVar("Notifica", value); }
  }
  /// <summary>
  /// Commessa di riferimento
  /// </summary>
  [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), DisplayName("Commessa"), Description("Commessa"), Category(catGenerale)]
  public string Commessa
  {
   get { return getVarS("Commessa"); }
   set { setVar("Commessa", value); }
  }
   /// <summary>
  /// Cliente intestatario della fattura
  /// </summary>
  [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("Cliente"), Category(catCliente)]
  public string Cliente
  {
   get { return getVarS("Cliente"); }
   set { setVar("Cliente", value); }
  }

  /// <summary>
  /// The client fields below are read-only; only updateAnagrafica writes them, when a client or
  /// commessa is picked through find.
  /// </summary>
  [DisplayName("Indirizzo"), Description("Indirizzo"), Category(catCliente), Position(0, -1)]
  public string IndirizzoCliente
  {
   get { return getVarS("IndirizzoCliente"); }
  }

  [DisplayName("Comune"), Description("Comune"), Category(catCliente), Position(0, -1)]
  public string ComuneCliente
  {
   get { return getVarS("ComuneCliente"); }
  }

  [DisplayName("Provincia"), Description("Provincia"), Category(catCliente), Position(0, -1)]
  public string ProvCliente
  {
   get { return getVarS("ProvCliente"); }
  }

  [DisplayName("CAP"), Description("CAP"), Category(catCliente), Position(0, -1)]
  public string CAPCliente
  {
   get { return getVarS("CAPCliente"); }
  }

  [DisplayName("P.IVA"), Description("P.IVA"), Category(catCliente), Position(0, -1)]
  public string PIVACliente
  {
   get { return getVarS("PIVACliente"); }
  }

  [DisplayName("Codice fiscale"), Description("Codice fiscale"), Category(catCliente), Position(0, -1)]
  public string CFCliente
  {
   get { return getVarS("CFCliente"); }
  }


  /// <summary>
  /// Restituisce o imposta l'oggetto della fattura
  /// </summary>
  [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
  [TypeConverter(typeof(edsMultilineStringConverter))]
  [Description("Oggetto"), Category(catGenerale)]
  public string Oggetto
  {
   get { return getVarS("Oggetto"); }
   set { setVar("Oggetto", value); }
  }
  /// <summary>
  /// Restituisce se la fattura è proforma
  /// </summary>
  [Description("Indica se la fattura è proforma"), Category(catGenerale), Browsable(false)]
  public string Proforma
  {
   // Set by recalc to "Proforma" or empty text from Stato, and hidden from the grid.
   get { return getVarS("Proforma"); }
  }
  [Description("Cassa di previdenza [%]"), Category(catAliquote), DisplayName("% Cassa"), Position(0, -1)]
  public double PercCassa
  {
   get { return getVarD("PercCassa"); }
   set { setVar("PercCassa", value); }
  }
  [Description("Ritenuta d'acconto [%]"), Category(catAliquote), DisplayName("% Ritenuta"), Position(0, -1)]
  public double PercRitenuta
  {
   get { return getVarD("PercRitenuta"); }
   set { setVar("PercRitenuta", value); }
  }
  /// <summary>
  /// Restituisce l'imponibile [euro]
  /// </summary>
  [Description("Imponibile [euro]"), Category(catImporti), Decimal(2), TypeConverter(typeof(edsLibraryDoubleConverter))]
  public double Imponibile
  {
   // Totals in this region are written only by recalc, so they keep their last values until it
   // runs with detail rows present.
   get { return getVarD("Imponibile"); }
  }
  [Description("Importo cassa di previdenza [euro]"), Category(catImporti), DisplayName("Cassa"), Decimal(2), TypeConverter(typeof(edsLibraryDoubleConverter)), Position(0, -1)]
  public double ImpCassa
  {
   get { return getVarD("ImpCassa"); }
  }
  [Description("Importo IVA [euro]"), Category(catImporti), DisplayName("I.V.A."), Decimal(2), TypeConverter(typeof(edsLibraryDoubleConverter)), Position(0, -1)]
  public double ImpIVA
  {
   get { return getVarD("ImpIVA"); }
  }
  [Description("Totale fattura [euro]"), Category(catImporti), Decimal(2), TypeConverter(typeof(edsLibraryDoubleConverter))]
  public double Totale
  {
   get { return getVarD("Totale"); }
  }
  [Description("Importo ritenuta d'acconto [euro]"), Category(catImporti), DisplayName("Ritenuta"), Decimal(2), TypeConverter(typeof(edsLibraryDoubleConverter)), Position(0, -1)]
  public double ImpRitenuta
  {
   get { return getVarD("ImpRitenuta"); }
  }
  [Description("Netto da pagare [euro]"), Category(catImporti), Decimal(2), TypeConverter(typeof(edsLibraryDoubleConverter))]
  public double Netto
  {
   get { return getVarD("Netto"); }
  }
  
  /// <summary>
  /// Restituisce l'importo pagato
  /// </summary>
  [Description("Pagato [euro]"), Category(catPagamenti), Decimal(2), TypeConverter(typeof(edsLibraryDoubleConverter))]
  public double Pagato
  {
   // Each read recomputes the paid amount and stores it with setVarD, so reading it queries the
   // ledger.
   get { return setVarD("Pagato",calcPagamento()); }
  }
  /// <summary>
  /// Restituisce il saldo
  /// </summary>
  [Description("Saldo [euro]"), Category(catPagamenti), Decimal(2), TypeConverter(typeof(edsLibraryDoubleConverter))]
  public double Saldo
  {
   // Absolute difference between paid and Netto, e.g. paid 500 against Netto 1020 gives 520;
   // overpayment gives a positive result as well.
   get { return setVarD("Saldo",Math.Abs(calcPagamento() - Netto)); }
  }
  [Browsable(false), Category(catGenerale)]
  public string descrizioniIVA
  { get { return getVarS("descrizioniIVA"); } }
  #endregion



  #region Private functions
        
  /// <summary>
  /// objStringConverter
  /// Classe per gestire gli oggetti stringa con lista a discesa interna
  /// </summary>  
  class objStringConverter : StringConverter
  {
   /// <summary>
   /// Supported and exclusive together make the grid show a closed drop-down for the properties
   /// named below.
   /// </summary>
   public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
   {
    return true;
   }
   public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
   {
    return true;
   }
   public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
   {    
    // Chooses the list by property name; any other property gets null.
    if (context.PropertyDescriptor.Name.Equals("Intestatario"))
     return new StandardValuesCollection(zenlelixComponent._ListofAnagrafica);      
    else if (context.PropertyDescriptor.Name.Equals("Cliente"))
     return new StandardValuesCollection(zenlelixComponent._ListofAnagrafica);  
    else if (context.PropertyDescriptor.Name.Equals("Modello"))
     return new StandardValuesCollection(_ListofModelli);
    else if (context.PropertyDescriptor.Name.Equals("Stato"))
     return new StandardValuesCollection(_ListofStato);
    else if (context.PropertyDescriptor.Name.Equals("Notifica"))
     return new StandardValuesCollection(_ListofTipoNotifica);
    else return null;
   }
  }
  /// <summary>
  /// Raddoppia gli apici di un valore inserito in un filtro
  /// </summary>
  /// <returns></returns>
  static string escapeFilterValue(string value)
  {
   // Null becomes empty text; "A'B" becomes "A''B".
   return value == null ? "" : value.Replace("'", "''");
  }
  /// <summary>
  /// Carica i dati del cliente corrente nelle variabili non persistenti della fattura
  /// </summary>
  /// <returns></returns>
  void updateAnagrafica(zenlelixAnagrafica ana)
  {
   // A null record leaves the current client fields as they are.
   if (ana != null)
   {
    setVar("IndirizzoCliente", ana.Indirizzo);
    setVar("ComuneCliente", ana.Comune);
    setVar("ProvCliente", ana.Provincia);
    setVar("CAPCliente", ana.CAP);
    setVar("PIVACliente", ana.PIVA);
    setVar("CFCliente", ana.CF);
   }
  }
  /// <summary>
  /// Carica un oggetto commessa collegata alla fattura
  /// </summary>
  /// <returns></returns>
  zenlelixCommessa getCommessa()
  {    
   // A missing or empty Commessa depends on what component.getObject returns; registra handles a
   // null result by skipping the sales line.
   return (zenlelixCommessa)component.getObject(646, "Codice", Commessa);
  }
  /// <summary>
  /// Carica un oggetto cliente collegata alla fattura
  /// </summary>
  /// <returns></returns>
  zenlelixCliente getCliente()
  {
   return (zenlelixCliente)component.getObject(641, "Codice", Cliente);
  }
  /// <summary>
  /// Carica l'oggetto anagrafica collegato al cliente
  /// </summary>
  /// <returns>Restituisce l'anagrafica associata al cliente</returns>
  zenlelixAnagrafica getAnagraficaCliente()
  {
   zenlelixCliente cli = getCliente();
   // Follows the invoice's client code to the client, then its Nominativo to the matching type 100
   // record.
   if (cli != null) return (zenlelixAnagrafica)component.getObject(100, "Nominativo", cli.Nominativo);
   return null;
  }
  /// <summary>
  /// Carica il conto del cliente utilizzato in prima nota
  /// </summary>
  /// <returns></returns>
  zenlelixConto getContoCliente()
  {
   zenlelixCliente cli = getCliente();
   if (cli != null)
   {
    // The account is looked up by the name "CLIENTI." + client code; incassa posts to that same
    // name, so its payments are the ones calcPagamento sees.
    zenlelixConto conto = zenlelixConto.find(component, "CLIENTI." + cli.Codice);    
    return conto;
   }
   else return null;
  }
  /// <summary>
  /// Restituisce una descrizione delle aliquote e dei codici IVA usati in fattura
  /// </summary>
  /// <returns></returns>
  string getDescrizioniIVA()
  {
   List<string> list = new List<string>();
   StringBuilder sb = new StringBuilder();

   // Walks the detail rows in the order returned and keeps each tax code's Descrizione only the
   // first time its Nome appears.
   zenlelixObject[] fatVoceArr = component.getObjects(597, "Fattura", Numero);
   if (fatVoceArr != null)
   {
    foreach (zenlelixObject zenlelixObj in fatVoceArr)
    {
     // Rows whose codIVA matches no type 246 record are skipped.
     zenlelixCodiceImposta codIVA = (zenlelixCodiceImposta)component.getObject(246, "Nome", zenlelixObj.getVarS("codIVA"));     
     if (codIVA != null && !ExtStrings.existsString(codIVA.Nome, list.ToArray()))
     {
      sb.AppendLine(codIVA.Descrizione);
      list.Add(codIVA.Nome);
     }
    }
   }
   string ret = sb.ToString();
   // Drops the final line break, e.g. rows with codes A, B, A give "descA\r\ndescB".
   if (ret.EndsWith("\r\n")) ret = ret.Substring(0, ret.Length - 2);
   return ret;
  }
  /// <summary>
  /// Calcola l'ammontare del pagamento per la fattura
  /// </summary>
  /// <returns></returns>
  public double calcPagamento()
  {
   // Without a client account the paid amount is 0.
   zenlelixConto cliConto = getContoCliente();
   if (cliConto != null)
   {
    // Sums ImportoAVERE over entries whose AVERE account is the client's and whose Riferimento is
    // this invoice's link name; the code returns the second element of the result, or 0 if there
    // is none.
    double[] values = component.getStatisticData(314, "ImportoAVERE", "AVERE='" + escapeFilterValue(cliConto.Nome) + "' AND Riferimento='" + "FatturaVendita." + escapeFilterValue(Numero) + "'");
    if (values != null) return values[1];
    else return 0;
   }
   return 0;
  }
  #endregion

  #region Public functions
  /// <summary>
  /// Registra le voci della fattura in prima nota
  /// </summary>
  public void registra()
  {
   // Fixed account name used for the VAT line.
   string civaName = "IVA VENDITE";
   zenlelixCliente cli = getCliente();
   if (cli == null)
   {
    zenlelixActionCommand.ShowMessage(component, this, "il cliente non è presente");
   }
   else
   {
    // Looks up the client account by the client's link name; if there is none, one is created with
    // a "CLIENTI." name and the DARE side.
    zenlelixConto cliConto = zenlelixConto.find(component, cli.getLinkName());     //cliente
    if (cliConto == null) cliConto = zenlelixConto.add(component, "CLIENTI." + zenlelixConto.getContoName(cli), Cliente, "DARE", cli.getLinkName());      
    if (cliConto == null)
    {
     zenlelixActionCommand.ShowMessage(component, this, "Impossibile creare il conto cliente");
    }
    else
    {
     zenlelixCommessa com = getCommessa();     
     // The sales line is posted only when a commessa is found, but the client line below still
     // carries Imponibile + ImpIVA.
     if (com != null)
     {
      string subconto = "VENDITE." + com.Codice;
      zenlelixVocePrimaNota.add(component, this.Data, "Emissione fattura n°" + this.Numero, "", subconto, 0, this.Imponibile, getLinkName());
     }
     if (ImpIVA > 0)
      zenlelixVocePrimaNota.add(component, this.Data, "IVA su fattura vendita n°" + this.Numero, "", civaName, 0, this.ImpIVA, getLinkName());
     // E.g. Imponibile 1000 and ImpIVA 220 post 1220 in the client account's slot, against 1000 on
     // "VENDITE." + commessa code and 220 on IVA VENDITE.
     zenlelixVocePrimaNota.add(component, this.Data, "Emissione fattura n°" + this.Numero, cliConto.Nome, "", this.Imponibile + this.ImpIVA, 0, getLinkName());
     // Set only after the entries are posted; calling this again posts them a second time.
     Stato = "in prima nota";
    }
   }
  }
  /// <summary>
  /// Registra in prima nota un incasso del cliente
  /// </summary>
  public void incassa(bool bImmediate, bool bTotal)
  {
   zenlelixCliente cli = getCliente();
   if (cli == null)
   {
    zenlelixActionCommand.ShowMessage(component, this, "Cliente non presente nella lista");
    return;
   }
   // Uses today's date unless bImmediate is false, in which case the user is asked for one.
   DateTime date = DateTime.Today;
   if (!bImmediate)
    date = zenlelixActionCommand.getInputDate(component, this, "Data operazione");
   // Defaults to the full Netto as invariant text, e.g. 1020.5 gives "1020.5"; with bTotal false
   // the user can edit the amount.
   string ret = Netto.ToString("0.##", CultureInfo.InvariantCulture);
   if (!bTotal)
    ret = zenlelixActionCommand.getInputNumber(component, this, "Importo incassato", "", Netto.ToString("0.##"), 0);
   // Empty text or "0" means nothing is posted and no message is shown.
   if (!ret.Equals("") && !ret.Equals("0"))
   {
    // Parsed with the invariant culture, so the decimal separator must be a dot.
    double value = Convert.ToDouble(ret, CultureInfo.InvariantCulture);
    zenlelixContoCorrente cc = (zenlelixContoCorrente)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona un conto di pagamento", 294, "", true);
    if (cc != null)
    {
     // Both lines use the same amount and link name: one on the chosen "CC." account, one on
     // "CLIENTI." + client code, the account calcPagamento reads.
     zenlelixVocePrimaNota.add(component, date, "Incasso fattura n°" + this.Numero, "CC." + cc.Nome, "", value, 0, getLinkName());
     zenlelixVocePrimaNota.add(component, date, "Incasso fattura n°" + this.Numero, "", "CLIENTI." + cli.Codice, 0, value, getLinkName());
    }
    zenlelixActionCommand.ShowMessage(component, this, "Incasso registrato");
   }
  }
  public override string find(object sender, string varname, string value)
  {
   if (varname.Equals("Cliente"))
   {
    // Picking a client also refreshes the read-only address fields; a cancelled pick returns empty
    // text.
    zenlelixCliente cli = (zenlelixCliente)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona da lista clienti", 641, "", true);
    if (cli != null)
    {
     updateAnagrafica(cli.getAnagrafica());
     return cli.Codice;
    }      
    else  
     return "";
   }
   else if (varname.Equals("Commessa"))
   {
    zenlelixCommessa com = (zenlelixCommessa)zenlelixActionCommand.SelectByListEditor(component, this, "Seleziona una commessa", 646, "", true);
    if (com != null) 
    {
     // The commessa's Committente is used as a client code, so picking a commessa also fills
     // Cliente, the address fields and Oggetto.
     zenlelixCliente cli = (zenlelixCliente)component.getObject(641, "Codice", com.Committente);
     if (cli != null)
     {
      this.Cliente = cli.Codice;
      updateAnagrafica(cli.getAnagrafica());
     }
     this.Oggetto = com.Descrizione;
    }
    return com != null ? com.Codice : "";
   }
   // Other properties keep the value passed in.
   return value;
  }

  public override bool recalc(string name)
  {
   // Runs before the empty-rows check, so the flag follows Stato even when there are no detail
   // rows.
   if (Stato.Equals("proforma"))setVar("Proforma", "Proforma");
   else setVar("Proforma", "");

   zenlelixObject[] fatVoceArr = component.getObjects(597, "Fattura", Numero, false);
   // With no rows, every total keeps its previous value.
   if (fatVoceArr != null && fatVoceArr.Length > 0)
   {
    double imponibile = 0;
    double totale = 0;
    double iva = 0;
    double pensioni = 0;
    foreach (zenlelixObject zenlelixObj in fatVoceArr)
    {
     zenlelixVoceFatturaVendita vf = (zenlelixVoceFatturaVendita)zenlelixObj;
     // Row amounts are summed without rounding.
     imponibile += vf.Imponibile;
     totale += vf.Importo;
     iva += vf.IVA;
     pensioni += vf.Cassa;
    }
    setVar("Imponibile", imponibile);
    setVar("ImpCassa", pensioni);
    setVar("ImpIVA", iva);
    setVar("Totale", totale);
    // Reads Imponibile back after it was stored just above, so this order matters; e.g. 1000 at
    // 20% gives 200.
    setVar("ImpRitenuta", Imponibile * PercRitenuta / 100);
    // Netto is Totale less withholding, e.g. 1220 - 200 = 1020.
    setVar("Netto", Totale - ImpRitenuta);
    setVar("descrizioniIVA", getDescrizioniIVA());
   }
   // Controlla che la fattura non sia nulla
   if (fatVoceArr == null && name.Equals("@calc")) zenlelixActionCommand.ShowMessage(component, this, "La fattura con ha nessuna voce. Inserire almeno una voce con il comando 'Dettagli'");
   return true;
  }
  public override string[] getHideProperties()
  {    
   List<string> list = new List<string>(base.getHideProperties());
   // For "impresa" these fields are always hidden; otherwise an amount is hidden only when its
   // percentage is 0, and a zero withholding also hides Netto.
   if (getExt().Equals("impresa"))
    list.AddRange(new string[] { "Competenze", "Spese", "PercIVA", "PercCassa", "PercRitenuta" });
   else
   {
    if (PercCassa == 0) list.Add("ImpCassa");
    if (PercRitenuta == 0) list.AddRange(new string[] { "ImpRitenuta", "Netto" });
   }
   return list.ToArray();
  }  
  #endregion


  public static zenlelixFatturaVendita add(zenlelixComponent component, DateTime data, string cliente, string oggetto, double competenze, double percIva)
  {
   zenlelixFatturaVendita fat = new zenlelixFatturaVendita(component);
   // The data row is created before setDefault, which copies defaults and assigns the next Numero.
   fat.createDataRow();
   fat.setDefault();
   fat.Data = data;
   fat.Stato = _ListofStato[0];
   fat.Notifica = _ListofTipoNotifica[0];
   fat.Cliente = cliente;
   fat.Oggetto = oggetto;
   // Registered only after every field is set, so the new object holds the given date, client and
   // subject, with Stato "proforma" and Notifica "(non assegnato)".
   component.addNewObject(fat);
   return fat;
  }
 }
}
