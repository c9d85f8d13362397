/*
 * Base class for records keyed by a Codice, holding the type, date, description, status and
 * progress fields. Static fields hold the display names, the icon and the status list, and these
 * are shared by every instance and subclass. Validation on insert requires a Codice that is
 * non-empty and not already stored. Setting Tipologia fills an empty Codice and Descrizione from
 * the matching tipologia. The single "Attività" command is built in getCommands and mapped back by
 * key in ExecuteAction, which switches the component to the child activities of getActivityType().
 * The edit template file gets a suffix with the index of the current Stato in the status list.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa {
  public class csiProcess : csiObject {
    #region class member
    public static string _objectName = "Process";
    public static string _objectListName = "Process";
    public static int _getIcon=264;
    /// <summary>
    /// Changes the names and icon returned by every instance that does not override objectName,
    /// objectListName or getIcon.
    /// </summary>
    public static void set(string oname,string olistname,int icon) {
      _objectName = oname;
      _objectListName = olistname;
      _getIcon = icon;
      }
    /// <summary>
    /// Order matters: the first entry is the default Stato, and positions become template suffixes;
    /// subclasses may replace the whole array.
    /// </summary>
    public static string[] _ListofStato = new string[]{"iniziato","concluso","sospeso"};
    #endregion
    #region constructors
    //------------------------------------------------
    //costruttore che specifica il componente padre	//
    //------------------------------------------------    
    public csiProcess(csiComponent component) : base(component,0) {}
    //---------------------------------------------
    //costruttore che inserisce o sostituisce 	//
    //--------------------------------------------- 
    public csiProcess (csiComponent component,int index) : base(component,index) {
      init();
      }
    public csiProcess (csiComponent component,int index,bool bInit) : base(component,index) {
      if (bInit) init();
      }
    #endregion
    #region class methods
    //------------------------------------------------
    //Inizializzazione novità			       //
    //------------------------------------------------ 
    public override void setDefault () {
      base.setDefault ();
      }
    public override void init() {
      base.init();
      // Component-level defaults are applied after the base initialisation, so they can overwrite
      // what base.init set.
      component.setDefault(this);
      }

    //Nomi dell'oggetto
    public override string objectName() { return _objectName;}
    public override string objectListName() { return _objectListName;}
    
    //Icona dell'oggetto
    public override int getIcon(int mode) { return _getIcon;}
    
    //Costruttore dell'oggetto
    public override int csiType() { return 385; }

    //nome generico dell'oggetto
    public override string getName() { return Codice;}
    public override string getPropKeyName() { return "Codice";}

    //Metodi da riscrivere
    public override csiCheck getCheck(csiObject.checkMode mode) {
      // The uniqueness count runs only on insert; the empty check comes second, so an empty Codice
      // on insert can report "già utilizzato" if an empty-coded record already exists.
      if (mode==checkMode.insert && 
          component.getDataCount(csiType(),"Codice",Codice)>0) return csiCheck.getFalse("Codice già utilizzato");
      if (Codice.Equals("")) return csiCheck.getFalse("Codice non assegnato");      
      return csiCheck.getTrue();
      }
    public override void copyFrom(csiObject csiObj) {
	    base.copyFrom (csiObj);
	    // The cast throws for objects that are not csiProcess.
	    csiProcess obj = (csiProcess)csiObj;
      Tipologia = obj.Tipologia;
      Descrizione = obj.Descrizione;
      Stato = obj.Stato;
      Avanzamento = obj.Avanzamento;
    }
    public override string find(object sender, string varname, string value) {
      if (varname.Equals("Tipologia")) {
        // The category filter is derived from the list name: with the default "Process" it becomes
        // Categoria Like 'Process%'.
        csiTipologia obj = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"),this,"Seleziona da lista",208,"Categoria Like '"+objectListName()+"%'",true,component.getCmpArchivio("tipologie"),false);
	return obj==null? "" : obj.Nome;
	}
      // Names other than Tipologia return the incoming value unchanged.
      return value;
      }
    public override string getDataEditTemplate(int mode) {
      string t=component.getDataEditTemplateFilename(this,mode);
      // An empty template name is returned as is, with no status suffix.
      if (!t.Equals("")) {
        // With the default list, Stato "concluso" has index 1, so the template name gets "_1"
        // appended.
        int i = ExtStrings.indexOf(Stato,_ListofStato);  
        t = ExtPath.AppendTo(t,"_"+i.ToString());
        }
      return t;
      }
    //------------------------------------------------------
    // DEFINIZIONE PROPRIETA'
    //------------------------------------------------------
    //OVERRIDING DEI METODI
    //oggetti figli
    public virtual int getActivityType() { return 380;}
    //---------------
    //Comandi associati
    //---------------
    public override System.Collections.Generic.Dictionary<string,csiActionCommand> getCommands() {
      // A new dictionary is built on each call; its key is the title, and cmd is Count+1, so
      // "Attività" gets 1.
      System.Collections.Generic.Dictionary<string,csiActionCommand> c = new System.Collections.Generic.Dictionary<string,csiActionCommand>();
      csiActionCommand ac = null;
      ac = new csiActionCommand(component,this);
      ac.bSend2obj = true;
      ac.cmd=c.Count+1;
      ac.title="Attività";
      ac.bDataEditView =true;
      ac.bDataListView =true;
      ac.icon = 264;
      c.Add(ac.title,ac);
      return c;
      }
   // ----  esecutori dei comandi  
    public override bool ExecuteAction(object sender,int action,int param1,int param2,string param3) {
      // component.getCommandKey maps the numeric action back to a dictionary key, which this
      // comparison then matches.
      if (component.getCommandKey(getCommands(),action).Equals("Attività")) {
        csiActionCommand ac = new csiActionCommand(component,this);
	ac.cmd=1;
	ac.ot_type = getActivityType();
	ac.title="Attività";
	component.switchCommand(ac);
	return true;
	}
      return base.ExecuteAction(sender,action,param1,param2,param3);
      }
    public virtual void OnChangeTipologia() {
      // Only empty fields are filled, so values already entered are kept. In copyFrom, the
      // Descrizione filled here is then overwritten by the copied one.
      if (!Tipologia.Equals("")) {
        csiTipologia t = component.getTipologia(Tipologia,true);
        if (t!=null) {
          if (Codice.Equals("")) Codice = t.Nome;
          if (Descrizione.Equals("")) Descrizione = t.Descrizione;
          }
        }
      }
    //------------------------------------------------------
    // UITypeEditor
    // definizione di elenchi di selezione
    //------------------------------------------------------
    public class objStringConverter : StringConverter {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
        if (context.PropertyDescriptor.Name.Equals("Stato")) {
          return new StandardValuesCollection(_ListofStato);
          }
        return null;
        }
      }
    #endregion class methods
    //-------
    //property
    //-------
    [Description("Codice")]
    [Position(1,1)]
    [Category("A) Generale")]
    public string Codice {
      get { return getVarS("Codice");}
      set { setVar("Codice",value);}
    }
    [Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
    [Description("Tipologia dell'attività")]
    [Position(2,2)]
    [Category("A) Generale")]
    public string Tipologia {
      get { return getVarS("Tipologia");}
      // OnChangeTipologia runs after the value is stored, so it sees the new Tipologia.
      set { setVar("Tipologia",value);OnChangeTipologia();}
    }
    [Description("Data")]
    [Position(3,3)]
    [Editor(typeof(csiDateTimeEditor),typeof(UITypeEditor))]
    [Category("A) Generale")]
    public DateTime Data {
      get { return getVarDateTime("Data");}
      set { setVar("Data",value); }
    }
    [Description("Descrizione")]
    [Position(4,4)]
    [Editor(typeof(edsTextEditor),typeof(UITypeEditor))]
    [TypeConverter(typeof(edsMultilineStringConverter))]
    [Category("A) Generale")]
    public string Descrizione {
      get { return getVarS("Descrizione");}
      set { setVar("Descrizione",value);}
    }
    [Description("Stato")]
    [Position(5,5)]
    [TypeConverter(typeof(objStringConverter))]
    [RefKey(1,"iniziato;concluso;sospeso")]
    [Category("A) Generale")]
    public string Stato {
      // An empty or unset value reads as the first entry of the current status list.
      get { return getCheckString("Stato",_ListofStato[0]);}
      set { setVar("Stato",value);}
    }
    [Description("Avanzamento [%]")]
    [Position(6,6)]
    [Category("A) Generale")]
    public double Avanzamento {
      get { return getVarD("Avanzamento");}
      set { setVar("Avanzamento",value);}
    }
  }
}
