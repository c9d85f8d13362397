using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
  //############################################################
  //# Nome della classe: zenlelixPalificata
  //#    
  //# variabili (in aggiunta a quelle contenute in zenlelixFondazione)
  //#   double DiamPali: Diametro dei pali
  //#   double LungPali: Lunghezza dei pali
  //############################################################
  public class zenlelixPalificata : zenlelixFondazione
  {
    // Definisce le categorie nella PropertyGrid
    private const string catGenerale           = "A) Generale";
    private const string catTerreno            = "B) Caratteristiche terreno";
    private const string catGeometria          = "C.1) Geometria";
    private const string catGeometriaBicchiere = "C.2) Geometria bicchiere";
    private const string catGeometriaPali      = "C.3) Geometria pali" ;
    private const string catRisultati          = "R) Risultati";
    private const string catVerifiche          = "V) Verifiche";

    // Vettori ausiliari per Combo-Box
    public static string[] _ListofTipoPali     = { "Trivellati", "Infissi" };
    public static string[] _ListofTipoVincolo  = { "Cerniera", "Incastro" };
    public static string[] _ListofTerreni      = null;

    // Dichiarazione oggetti ausiliari
    private Palificata     palificata   = null;
    private zenlelixProgettoPalificata progetto      = null;
    private zenlelixTerritorio  territorio   = null;

    // Flag di calcolo
    public bool bCalculate = false;

    // Converter per TipoPali, TipoVincolo e Terreno
    class objStringConverter : StringConverter
    {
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
        // The choice lists are picked by the property name, so these strings must match the
        // property names exactly; any other property gets null.
        if (context.PropertyDescriptor.Name.Equals("TipoPali")) return new TypeConverter.StandardValuesCollection(zenlelixPalificata._ListofTipoPali);
        if (context.PropertyDescriptor.Name.Equals("TipoVincolo")) return new TypeConverter.StandardValuesCollection(zenlelixPalificata._ListofTipoVincolo);
        if (context.PropertyDescriptor.Name.Equals("Terreno")) return new TypeConverter.StandardValuesCollection(zenlelixPalificata._ListofTerreni);
        return null;
      }
    }

    // Opzioni di visualizzazione
    public class ViewOption
    {
      private zenlelixComponent    component   = null;
      private zenlelixPalificata   palificata  = null;

      // Vettore ausiliario con lista vista
      public static string[] _ListofViste = { "Sezione", "Armature", "Ver.Locale", "Ver.Strutturale", "Ver.Globale" };
      public static string[] _ListofCombinazioni = null;

      // Variabili di visualizzazione
      public bool viewFondazione = true;
      public bool viewTerreno    = true;
      public bool viewCarichi    = true;
      public bool viewMisure     = true;

      // Converter per Vista e Combinazione
      class objStringConverter : StringConverter
      {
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
          // Only "Combinazione" has a list here; "Vista" gets null from this converter.
          if (context.PropertyDescriptor.Name.Equals("Combinazione")) return new TypeConverter.StandardValuesCollection(_ListofCombinazioni);
          return null;
        }
      }
      public ViewOption(zenlelixComponent component, zenlelixPalificata palificata)
      {
        this.component  = component;
        this.palificata = palificata;
        Vista = "Sezione";
        Inviluppo           = true;
        DiagrammaPressioni  = true;
        DiagrammaMomenti    = true;
        DiagrammaTagli      = true;
        // The combination list is static and is refilled from the object type 501 "Nome" values
        // each time a ViewOption is built.
        _ListofCombinazioni = component.fillStringList(_ListofCombinazioni, 501, "Nome", false);
      }

      //  Descrizione delle Properties visibili in PropertyGrid
      // Vista da rappresentare
      [Description("Vista della sezione"),
       Category("W) Visualizzazione"),
       TypeConverterAttribute(typeof(objStringConverter))]
      public string Vista { get; set; }

      // Visualizza diagramma pressioni
      [Description("Visualizza diagramma pressioni"), 
       Category("W) Visualizzazione"),
       TypeConverterAttribute(typeof(edsBooleanConverter))]
      public bool DiagrammaPressioni { get; set; }

      // Visualizza diagramma momenti
      [Description("Visualizza diagramma momenti"), 
       Category("W) Visualizzazione"),
       TypeConverterAttribute(typeof(edsBooleanConverter))]
      public bool DiagrammaMomenti { get; set; }

      // Visualizza diagramma tagli
      [Description("Visualizza diagramma tagli"), 
       Category("W) Visualizzazione"),
       TypeConverterAttribute(typeof(edsBooleanConverter))]
      public bool DiagrammaTagli { get; set; }

      // Visualizza inviluppo
      [Description("Visualizza inviluppo"), 
       Category("W) Visualizzazione"),
       TypeConverterAttribute(typeof(edsBooleanConverter))]
      public bool Inviluppo { get; set; }

      // Combinazione
      [Description("Combinazione"),
       Category("D) Calcolo"),
       TypeConverterAttribute(typeof(objStringConverter))]
      public string Combinazione { get; set; }

      // Visualizza riempimento
      [Description("Visualizza il riempimento del muro"),
       Category("W) Visualizzazione")]
      public bool viewRiempimento { get; set; }
    }
    //  Fine della classe ViewOption

    // Costruttore di default
    public zenlelixPalificata(zenlelixComponent component) : base(component) { }

    // Costruttore con indice di riga nel Top DataTable
    public zenlelixPalificata(zenlelixComponent component, int index) : base (component, index) { init();}

    // Costruttore con indice di riga nel Top DataTable e flag di inizializzazione
    public zenlelixPalificata(zenlelixComponent component, int index, bool bInit) : base(component, index)
    {
      if (bInit)
        init();
    }

    // Operazioni di inizializzazione per portare a termine costruttori
    public override void init() 
    {

      // Legge le coordinate necessarie per definire la palificata
      territorio = (zenlelixTerritorio)component.getObject(113, 1);
      // If the stored points are missing or fewer than two, a default segment from (0,0) to
      // (1000,0) is written back, so the drawing code can always index coords[0] and coords[1].
      coords = loadCoords(0);
      if (coords == null || coords.Length < 2)
      {
        coords = new point3D[2];
        coords[0] = new point3D(0, 0);
        coords[1] = new point3D(1000, 0);
        saveCoords(0, coords);
      }
      // _ListofTerreni is static, so every init refills the soil list shared by all instances and
      // by the converter above.
      _ListofTerreni = component.fillStringList (_ListofTerreni, 208, "Nome","Categoria","Terreni",true);
    }

    // Attribuisce valori default coerentemente col tipo fondazione
    public override void setDefault()
    {
      base.setDefault();
      // Resets the geometry to the same two-point default that init uses when it finds no valid
      // points.
      coords = new point3D[2];
      coords[0] = new point3D(   0, 0, 0);
      coords[1] = new point3D(1000, 0, 0);
      saveCoords(0, coords);
    }

    // Specifica se l'oggetto è del tipo singolo
    public override bool isSingle()
    {
      return true;
    }

    // Elenco delle properties nascoste
    public override string[] getHideProperties()
    {
      List<string> properties = new List<string>(base.getHideProperties()); 

      properties.AddRange(new string[] {"Piano", "X", "Y", "Z", "X2", "Y2", "rotZ", "Tipologia", "Stile"});
      return properties.ToArray();
    }

    // Nome da attribuire all'oggetto nel modello (se nullo viene definito con type oode + ID)
    public override string objectName() { return "Palificata"; }

    // Valore numerico che indentifica la classe
    public override int zenlelixType() { return 654; }

    // View disponibili per la Palificata
    public override List<string> getViewMode(int drawmode)
    {
      // Only the section drawing mode (2) offers views; the plan mode returns null. The names
      // match _ListofViste and the Vista tests in draw.
      if (drawmode != 2) return null;

      List<string> views = new List<string>();

      views.Add("Sezione");
      views.Add("Armature");
      views.Add("Ver.Locale");
      views.Add("Ver.Strutturale");
      views.Add("Ver.Globale");

      return views;
    }

    // Ritorna l'object di ViewOption. Questo verra' usato per visualizzare le properties 
    // "W) Visualizzazione" dell'oggetto Palificata su TreeView
    public override object getViewOptionObject(IEdsView view) 
    {
      // Only views whose type is 1 get a ViewOption, and each call returns a new instance with its
      // defaults.
      if (view.getTypeView() == 1)
      {
        return new ViewOption(component, this);
      }
      return null;
    }

    // Coordinate del punto
    public override point3D getGlobalCoords(zenlelixDrawMode mode, zenlelixObject zenlelixObj, point3D pt)
    {         
      point3D pt3D = new point3D(pt.x,pt.y,pt.z);
      // The point is returned unchanged as a copy, with no offset; the call only refreshes the
      // progetto field as a side effect.
      progetto = getProgetto();

      return pt3D;
    }

    // Gestisce la azioni associate al doppio click del mouse su un oggetto grafico
    public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
    {
      // Call base class first to create a data record, then init() member vars
      base.newGraphObject(req);

      // Ask property editor to edit it
      zenlelixActionCommand action = new zenlelixActionCommand();
      action.cmd = 16;
      action.target = req.view;
      // Edits the object of this type with ID 0, which gets a new data row and defaults here, not
      // the object that received the request.
      action.zenlelixObj = component.getObject(zenlelixType(), 0);
      action.zenlelixObj.createDataRow();
      action.zenlelixObj.setDefault();
      // The new object's name starts as its numeric ID.
      action.zenlelixObj.setVar("Nome", action.zenlelixObj.getVarI("ID"));
      action.ot_type = zenlelixType();
      action.component = component;
      // Returning false tells the caller the request was handled by switching to the edit view;
      // true accepts the new object as it is.
      if (component.switchCommand(req.view, action) != null) // Execution switched to editview
        return false; // Action taken

      return true; // The new object is accepted

    }

    // Quota terreno
    public double getZo (double x, double y)
    {
      // x and y are ignored, so the ground level is the same everywhere under the foundation.
      return getZo();
    }

    // Quota terreno
    public double getZo ()
    {
      // The level is read at the origin of the territory, in centimetres.
      return territorio.getZ (0, 0, uSdM.cm, false);
    }

    // Altezza scavo
    public double getH (double x, double y)
    {
      return 0;
    }

    // Trova il numero di ordine di un certo ferro corrente
    public int getNumFerro(zenlelixFerroCA ferro)
    {
      // Recupera i ferri posti sulla stessa posizione 
      zenlelixObject[] ferri = component.getObjects(119, "Link", getLink(), "Posizione", ferro.Posizione, false);
      if (ferri != null)
      {
        // The position number is 1-based in the order the objects are returned; 0 means the bar
        // was not found among bars with the same Link and Posizione.
        for (int indice = 1; indice <= ferri.Length; indice++)
        {
          zenlelixFerroCA libreria = (zenlelixFerroCA)ferri[indice - 1];
          if (libreria.ID == ferro.ID) return indice;
        }
      }
      return 0;
    }

    // Recupera l'oggetto progetto della palificata
    public zenlelixProgettoPalificata getProgetto ()
    {
      // The project is always the single object of type 655 with ID 1.
      return (zenlelixProgettoPalificata)component.getObject (655, 1);
    }

    // Restituisce il dictionary dei comandi
    public override Dictionary<string, zenlelixActionCommand> getCommands()
    {     
      Dictionary <string, zenlelixActionCommand> commands = base.getCommands();
      
      zenlelixActionCommand act = null;

      // Cambia il modo di visualizzazione (pianta)
      act = new zenlelixActionCommand(component, (zenlelixObject)this);
      // cmd 5 with drawmode 0 switches to the plan; it pairs with the drawmode 0 branch of draw.
      act.cmd = 5;
      act.ot_type = zenlelixType();
      act.objID = ID;
      act.drawmode = 0;
      act.icon = 293;
      act.bDataEditView = true;
      act.title = "Pianta";
      // Dictionary.Add throws if the base commands already hold a key with the same title.
      commands.Add(act.title, act);

      // Cambia il modo di visualizzazione (sezione)
      act = new zenlelixActionCommand(component, (zenlelixObject)this);
      // drawmode 2 pairs with the section branch of draw and with getViewMode.
      act.cmd = 5;
      act.ot_type = zenlelixType();
      act.objID = ID;
      act.drawmode = 2;
      act.icon = 294;
      act.bDataEditView = true;
      act.title = "Sezione";
      commands.Add(act.title, act);

      // Apre l'editview dei carichi nelle view cadview di questo tipo di oggetti 
      act = new zenlelixActionCommand(component, (zenlelixObject)this);
      act.bSend2obj = true;
      // The command number comes from the count at the moment of adding, so moving or inserting
      // commands above changes the numbers of "Carichi", "Armature" and "Calcola".
      act.cmd = commands.Count + 1;
      act.ot_type = zenlelixType();
      act.objID = ID;
      act.icon = 147;
      act.title = "Carichi";
      act.bDataEditView = true;
      act.bCADView = true;
      act.bRO = true;
      act.bDataTreeView = false;
      commands.Add(act.title, act);
      
      // Apre l'editview del Progetto nelle view cadview di questo tipo di oggetti 
      act = new zenlelixActionCommand(component, (zenlelixObject)this);
      // "Progetto" uses the fixed command 6 and targets the project object (type 655, ID 1)
      // instead of this foundation.
      act.cmd = 6;
      act.ot_type = 655;
      act.objID = 1;
      act.icon = 35;
      act.title = "Progetto";
      act.bDataEditView = true;
      act.bCADView = true;
      commands.Add(act.title, act);           
     
      // Apre l'editview delle armature nelle view cadview di questo tipo di oggetti 
      act = new zenlelixActionCommand(component, (zenlelixObject)this);
      act.bSend2obj = true;
      act.cmd = commands.Count + 1;
      act.ot_type = zenlelixType();
      act.objID = ID;
      act.icon = 1077;
      act.title = "Armature";
      act.bDataEditView = true;
      act.bCADView = true;
      act.bRO = true;
      act.bDataTreeView = false;
      commands.Add(act.title, act);

      // Calcola
      act = new zenlelixActionCommand(component, (zenlelixObject)this);
      act.bSend2obj = true;
      act.cmd = commands.Count + 1;
      act.ot_type = zenlelixType();
      act.objID = ID;
      act.icon = 1055;
      act.title = "Calcola";  
      act.bCADView = true; 
      act.bDataTreeView = false;
      commands.Add(act.title, act);

      return commands;;
    }

    // Gestisce l'esecuzione dei comandi dal dictionary comandi
    // azione e' la chiave del dictionary comandi associata al comando
    public override bool ExecuteAction (object sender, int action, int param1, int param2, string param3)
    {
      // The key is found in a freshly built dictionary, so the numbering must come out the same as
      // when the commands were listed.
      string commandKey = component.getCommandKey(getCommands(), action);

      // Action 99 is checked before the key and carries the edited property name in param3.
      if (action == 99)  // Ricalcolo comando dopo edit di una property
      {
        recalc(param3);     // Per ricalcolo se necessario
      }
      else if( commandKey.Equals("Carichi") )  
      {
        getProgetto().VisualizzaCarichi();
      }
      else if (commandKey.Equals ("Armature"))
      {      
        getProgetto().VisualizzaArmature();
      }
      else if (commandKey.Equals ("Calcola"))
      {      
        try
        {
          // Calculation errors are shown as a message instead of reaching the caller.
          getProgetto().calculate();
        }
        catch (Exception exp)
        {
          zenlelixActionCommand.ShowMessage(component,this,exp.Message);
        }
      }

      // Restituisce true se l'azione e' stata gestita completamente
      return false;
    }

    // Tipologia dei pali
    [DisplayName("Tipo"), Description("Tipo"), Category(catGenerale)]
    [TypeConverterAttribute (typeof (objStringConverter))]
    [Refresh (true, false, false)]
    public string TipoPali
    {
      // When the stored text is not in the list, the first entry ("Trivellati") is used.
      get {return getCheckString ("TipoPali", _ListofTipoPali[0]);}
      set {setVar ("TipoPali", value);}
    }
    
    // Tipo di vincolo testa palo/trave
    [DisplayName("Vincolo"), Description("Tipo di vincolo"), Category(catGenerale)]
    [TypeConverterAttribute (typeof (objStringConverter))]
    [Refresh (true, false, false)]
    public string TipoVincolo
    {
      // Falls back to the first entry, "Cerniera", in the same way.
      get {return getCheckString ("TipoVincolo", _ListofTipoVincolo[0]);}
      set {setVar ("TipoVincolo", value);}
    }

    // Diametro dei pali
    [SdMAttribute (uSdM.m, uSdM.ft)]
    [DisplayName("Diametro"), Description("Diametro dei pali"), Category(catGeometria)]
    public double DiamPali
    {
      get {return getVarD("DiamPali");}
      set {setVar("DiamPali",value);}
    }

    // Lunghezza
    [SdMAttribute (uSdM.m, uSdM.ft)]
    [Range("[1;100]")]
    [DisplayName("Lunghezza pali"), Description("Lunghezza dei pali"), Category(catGeometria)]
    public double LungPali
    {
      get {return getVarD("LungPali");}
      // setVarRange applies the [1;100] range declared on the property.
      set {setVarRange("LungPali",value);}
    }

    // Terreno di fondazione
    [Editor (typeof (edsFindObjectEditor), typeof(UITypeEditor))]
    [DisplayName ("Terreno di fondazione"), 
    Description ("Terreno di fondazione"),
    Category (catTerreno)]
    public string Terreno
    {
      get {return getVarS("Terreno");}
      set {setVar ("Terreno",value);}
    }

    // Falda
    [Description("Caratteristiche della falda"), 
    Category (catTerreno)]
    public string Falda
    {
      get 
      {        
        string _Falda;
        _Falda = "Assente";
        // The water table is read from the survey (type 175) whose Nome equals the chosen soil;
        // with no match it stays "Assente".
        zenlelixSondaggio sondaggio = (zenlelixSondaggio)component.getObject (175, "Nome", this.Terreno);
        if (!object.Equals (sondaggio,null))
          if (sondaggio.Falda)
            _Falda = "Falda a profondità " + sondaggio.Zw.ToString() + " metri";
        // The getter also stores the text in the "Falda" variable each time it is read.
        return setVarS("Falda",_Falda);
      }
    } 

    // Ricalcola le variabili dipendenti 
    public override bool recalc (string name)
    {
      return false;
    }

    // Controllo di calcolo
    public bool checkCalcolo (ViewOption options)
    {
      return true;
    }

    //============================================================
    // Opzioni di gestione dell'oggetto Palificata
    //============================================================

    // Find // Select programmaticamente un oggetto dalla lista
    public override string find (object sender, string varname, string value)
    {
      string newvalue;

      // Rimanda al metodo di base qualora i metodi concreti non siano attivi
      newvalue = base.find (sender, varname, value);
      // A value changed by the base search wins; the searches below run only when the base
      // returned the input unchanged.
      if (!newvalue.Equals (value))
        return newvalue;

      // Cerca il Sondaggio selezionato dall'utente
      if (varname.Equals ("Terreno"))
      {
        zenlelixSondaggio sondaggio = (zenlelixSondaggio)zenlelixActionCommand.SelectByListEditor (component, this, "Seleziona da lista", 175, "", true);
        if (!object.Equals (sondaggio, null))
          return sondaggio.Nome;
        else
          return "";
      }

      // Cerca la condizione selezionata dall'utente
      if (varname.Equals ("tipoQ"))
      {
        zenlelixCondizioneCarico condizione = (zenlelixCondizioneCarico)zenlelixActionCommand.SelectByListEditor (component, this, "Seleziona da lista", 117, "", true);
        if (!object.Equals (condizione, null))
          return condizione.Nome;
        else
          return "";
      }
      
      // Names not handled here keep their current value.
      return value;
    }
    
    //============================================================
    // Gestione delle opzioni di stampa
    //============================================================
    // Gestisce i comandi di stampa per le opzioni di stampa
    public override string printDocument(int index, string title, int mode)
    {
      // Recupera il percorso di sistema per l'output
      zenlelixActionCommand action = new zenlelixActionCommand(component, (zenlelixObject)this);
      string systemPath = component.getOutputPath();
      // Substring(1) drops the first character of the model extension; index 2 gives a template
      // named "object.Template.2.docx" in that folder.
      string templatePath = systemPath + component.getModelExt().Substring(1) + @"\object.Template." + index.ToString() + ".docx";

      switch (index)
      {
        case 1:
          action.PrintProcess(title, new zenlelixPrintDocument.printDocDelegate(printRelazioneCalcolo), templatePath, mode);
          break;
        case 2:
          // Material usage is refreshed before the materials report is filled.
          component.UpdateUtilizzoTipologie(); 
          action.PrintProcess(title, new zenlelixPrintDocument.printDocDelegate(printRelazioneMateriali), templatePath, mode);
          break;
      }
      return "";
    }

    // Documento Relazione di calcolo
    public string printRelazioneCalcolo(string template, int mode)
    {
      // Instanzia l'oggetto di output
      zenlelixPrintDocument doc = new zenlelixPrintDocument(component, objectName(),  1);
      // Definisce il formato in cui viene restituito il documento
      if (mode == (int)zenlelixPrintDocument.printDocMode.view)
        doc.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
      else
        doc.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));
      // The final name joins two parts of the active file name with the report title and the
      // chosen extension.
      string finalName = component.getActiveFileName(3) +
                         component.getActiveFileName(2) +
                         ".Relazione di calcolo." +
                         doc.formatExt;

      // Apre il modello di stampa
      if (doc.open(template, component.getOutputPath () + "muro\\"))
      {
        // The steps run in a fixed order: conditional blocks first, then block and table
        // expansion, then text conversion, so later steps see the already expanded content. The
        // numbers only move the progress indicator.
        doc.setProcess (30);
        doc.testConditionalBlocks();
        doc.setProcess(50);
        doc.expandBlocks();  
        doc.setProcess(60);      
        doc.expandTables(true);  
        doc.setProcess(80);
        doc.convertText();
        doc.trim();
        doc.setProcess(100);
        doc.close();

        // Consente il tentativo di rinominare il file in accordo col nome dell'oggetto
        // se questo fallisce viene restituito il path del documento originale
        try
        {
          // Copy with overwrite, then delete, renames across folders; any failure returns the
          // generated file under its original path.
          System.IO.File.Copy(doc.getOutput(), finalName, true);
          System.IO.File.Delete(doc.getOutput());
          return finalName;
        }
        catch
        {
          return doc.getOutput();
        }
      }

      // Ritorna stringa vuota se non si riesce a creare il documento di stampa
      else
      {
        // With no document, progress is set to 100 so the progress display ends, and an empty
        // string is returned.
        component.printProcessLabel = "Impossibile creare il documento";
        component.printProcess = 100;
        return "";
      }
    }

    // Documento Relazione Materiali Utilizzati
    public string printRelazioneMateriali(string template, int mode)
    {
      // Instanzia l'oggetto di output
      zenlelixPrintDocument doc = new zenlelixPrintDocument(component, "ImpiantoScaricoAcqueMeteoriche",  1);
      // Definisce il formato in cui viene restituito il documento
      if (mode == (int)zenlelixPrintDocument.printDocMode.view)
        doc.setFormatExt(zenlelixConfig.getValue("Document.ViewFormat", "pdf"));
      else
        doc.setFormatExt(zenlelixConfig.getValue("Document.EditFormat", "docx"));

      // Apre il modello di stampa
      doc.open(template);
      doc.setProcess (30);
      doc.testConditionalBlocks();
      doc.setProcess(50);
      doc.expandBlocks();  
      doc.setProcess(60);      
      doc.expandTables(true);  
      doc.setProcess(80);
      doc.convertText();
      doc.trim();
      doc.setProcess(100);
      doc.close();
      return doc.getOutput();
    }

    // Disegna la fondazione
    public override void draw(zenlelixDrawMode mode)
    {      
      // Points are loaded for the current drawing mode; with none stored nothing is drawn and the
      // layer is not changed.
      coords = loadCoords(mode.drawmode);
      if (coords == null) return;

      // Recupero l'oggetto di disegno
      zenlelixObject drawObject = component.getDrawObject(mode.view);

      // Aggiunge il layer corrente alla cadview corrente
      mode.view.addLayer(getLayerName(mode), zenlelixColor.foreground, 0, true);      
      // The previous layer is kept so it can be restored after drawing.
      string oldLayerName = mode.view.changeLayer(getLayerName(mode));

      // ViewMode = 0: Disegno della Pianta
      if (mode.drawmode == 0)
      {
        drawPlanimetria(mode);
      }  

      // ViewMode = 2: Disegno della Sezione
      else if ((mode.drawmode == 2)  && mode.bShowChildreen)
      {
        ViewOption _Options = (ViewOption)mode.viewObjectOptions;
         
        // Cambio vista automatico
        if (mode.viewmode == 1)
        {
          _Options.Vista = "Sezione";
          _Options.viewFondazione   = true;
          _Options.viewTerreno      = true;
          _Options.viewCarichi      = true;
          _Options.viewRiempimento  = true;
          _Options.viewMisure       = true;
        }
        else if (mode.viewmode == 2) _Options.Vista = "Armature";
        else if (mode.viewmode == 3) _Options.Vista = "Ver.Locale";
        else if (mode.viewmode == 4) _Options.Vista = "Ver.Strutturale";
        else if (mode.viewmode == 5) _Options.Vista = "Ver.Globale"; 

        // Only one view is drawn because each test compares against a different name; an unknown
        // Vista draws nothing.
        if (_Options.Vista.Equals ("Sezione"))        drawSezione(mode, _Options);
        if (_Options.Vista.Equals ("Armature"))       drawArmature(mode, _Options);
        if (_Options.Vista.Equals ("Ver.Locale"))     drawVLocale(mode, _Options);
        if (_Options.Vista.Equals ("Ver.Strutturale"))drawVStrutturale(mode, _Options);
        if (_Options.Vista.Equals ("Ver.Globale"))    drawVGlobale(mode, _Options);
      }
      // Restores the layer that was active before drawing, on both branches.
      mode.view.changeLayer(oldLayerName); 
    }
    // Disegna la planimetria della palificata
    public void drawPlanimetria(zenlelixDrawMode mode)
    {
      double headSize = 0.1;    // Dim testi in cm        
      IEdsCADView cadView = mode.cadView();
      zenlelixColor foreGround = zenlelixColor.foreground;

      // Imposta il tooltip
      cadView.setTooltip(getTooltip(mode));

      // Imposta il riferimento a cui e' legato il disegno
      cadView.setGlobal(coords[0].x, coords[0].y, 1, 0);

      // Imposta il link dell'oggetto grafico
      ((IEdsDrawView)cadView).setLink(getLink());

      // Aggiunge il titolo della pianta al centro
      cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);
      // The title sits at mid-length, half a width above the rectangle (1.5 times the width); for
      // Larghezza 200 it lands at y 300.
      cadView.addText(Lunghezza/2, Larghezza * 1.50, "PIANTA", headSize);
      cadView.addRectangle(zenlelixColor.grey, "SOLIDO", 0, 0, Lunghezza, Larghezza, 0);

      // Disegno dei pali
      zenlelixObject[] pali = component.getObjects(657);
      // All pile objects (type 657) are drawn, with no Link filter, unlike the loads below.
      if (pali != null)
        foreach (zenlelixObject palo in pali)
          palo.draw(mode);

      // Disegno dei punti di carico
      zenlelixObject[] carico = component.getObjects(136, "Link", getLink());
      if (carico != null)
        foreach (zenlelixObject col in carico)
          col.draw(mode);

      // Ripristina i riferimenti precedenti
      cadView.setGlobal(0, 0, 1, 0);
    }

    // Disegna la sezione della palificata
    public void drawSezione (zenlelixDrawMode mode, ViewOption options)
    {
      IEdsCADView cadView = mode.cadView();
      double headSize = 0.1;    // Dim testi in cm        
      zenlelixColor foreGround = zenlelixColor.foreground;

      // Imposta il tooltip
      cadView.setTooltip(getTooltip(mode));

      // Imposta il riferimento a cui e' legato il disegno
      cadView.setGlobal(coords[0].x, coords[0].y, 1, 0);

      // Imposta il link dell'oggetto grafico
      ((IEdsDrawView)cadView).setLink(getLink());
      cadView.setTextJustify(HTextJustifyStyle.center, VTextJustifyStyle.baseline);

      if (options.viewCarichi) drawSezioneCarichi(mode, options);

      // Ripristina i riferimenti precedenti
      cadView.setGlobal(0, 0, 1, 0);
    }
    // Disegna la sezione della palificata
    public void drawSezionePalificata (zenlelixDrawMode mode, ViewOption options)
    {
    }
    // Disegna i carichi in sezione
    public void drawSezioneCarichi (zenlelixDrawMode mode, ViewOption options)
    {
    }

    // Disegna l'ammorsamento nel terreno 
    public void drawStrato (IEdsCADView cadView, double x1, double y1, double x2, double y2,int step, double spess)
    {
      // step must be above zero and x2 must differ from x1. With x1 0, x2 100 and step 4, each
      // tick covers 25 along x.
      double stepL = (x2 - x1) / step;
      // stepH is the slope of the line, so each tick starts on the outline.
      double stepH = (y2 - y1) / (x2 - x1);

      // Disegno contorno
      cadView.addLine (x1, y1, x2, y2);

      // Riempimento 
      for (int s = 1; s <= step; s ++)
      {
        // Each tick runs from the start of its segment to the end of the segment, dropped by spess
        // below the outline level at its start.
        cadView.addLine (x1 + (s - 1) * stepL, 
                         y1 + (s - 1) * stepL * stepH, 
                         x1 + s * stepL, 
                         y1 + (s - 1) * stepL * stepH - spess); 
      }
    return;
    }
    // Disegna la sezione in Ver.Locale
    public void drawVLocale (zenlelixDrawMode mode, ViewOption options)
    {
    }
    // Disegna la sezione in Ver.Strutturale
    public void drawVStrutturale(zenlelixDrawMode mode, ViewOption options)
    {
    }
    // Disegna la sezione in Ver.Globale
    public void drawVGlobale(zenlelixDrawMode mode, ViewOption options)
    {
    }
    // Disegna la sezione con l'armatura
    public void drawArmature (zenlelixDrawMode mode, ViewOption options)
    {
    }
  }
}
