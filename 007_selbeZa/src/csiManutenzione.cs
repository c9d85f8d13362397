/*
 * Models a record of type 3117 as a csiProcess that also implements IBill, adding time, place,
 * customer and responsible fields that are stored through getVar/setVar. The payment and summary
 * properties are recomputed on every read. They draw on component statistics of type 314 and on
 * the type-310 records linked to this one through getLink(). Calling init replaces the status list
 * that csiProcess keeps in a static field, so every process instance shares the new list. The
 * "Attività" command records the link in csiActivity._linkProcess before switching the component
 * to the activity view.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
namespace selbeZa{
  public class csiManutenzione :csiProcess, IBill {
    #region constructors
    //------------------------------------------------
    //costruttore che specifica il componente padre //
    //------------------------------------------------
    public csiManutenzione (csiComponent component) : base(component,0) {
    }
    //---------------------------------------------
    //costruttore che inserisce o sostituisce 	//
    //--------------------------------------------- 
    public csiManutenzione (csiComponent component,int index) : base(component,index) {
      // Through csiProcess.init this also applies component.setDefault(this) after the status list
      // is swapped.
      init();
    }
    public csiManutenzione (csiComponent component,int index,bool bInit) : base(component,index) {
      if (bInit) init();
    }
    //------------------------------------------------
    //Inizializzazione novità			       //
    //------------------------------------------------ 
    public override void setDefault () {
      base.setDefault ();
      // Copies fields from the object the component returns for type 3117, then asks the component
      // for the next free Codice with prefix "M".
      copyFrom(component.getObject(csiType()));
      Codice=component.getNextName(csiType(),"Codice","M");
    }
    public override void init() {
      base.init();
      // Writes the static list shared by all csiProcess instances and by objStringConverter, so
      // after this the default Stato becomes "prenotato" and getDataEditTemplate indexes into
      // these four entries.
      csiProcess._ListofStato = new string[]{"prenotato","concluso", "sospeso", "annullato"};
    }
    public override string objectName() {return "Manutenzione";}
    public override string objectListName() {return "Manutenzioni";}
    
    public override int csiType() { return 3117;}
    public override int getActivityType() { return 310;}
    public override string []getHideProperties() {
        return new string[] {"Avanzamento"};
        }
    public override void copyFrom(csiObject csiObj) {
	  base.copyFrom (csiObj);
	  // The cast throws if csiObj is not a csiManutenzione; of this class's own fields, only Ora
	  // and Responsabile are copied.
	  csiManutenzione obj = (csiManutenzione)csiObj;
          Ora = obj.Ora;
          Responsabile = obj.Responsabile;
    }  
    /// <summary>
    /// Each lookup opens a list selector and returns the chosen record's display name, or "" when
    /// nothing is chosen; Cliente and Responsabile both pick from the same anagrafica archive.
    /// </summary>
    public override string find(object sender, string varname, string value) {
      if (varname.Equals("Comune")) {
	csiComune obj = (csiComune)csiActionCommand.SelectByListEditor(component,this,"Seleziona da lista",108,"",true);
	return obj==null? "" : obj.Nome;
	}
      if (varname.Equals("Cliente") || varname.Equals("Responsabile")) {
        csiAnagrafica obj = (csiAnagrafica)csiActionCommand.SelectByListEditor(component.getCmpBase("anagrafica"),this,"Seleziona da lista",100,"",true,component.getCmpArchivio("anagrafica"),false);
	return obj==null? "" : obj.Nominativo;
	}
      if (varname.Equals("Tipologia")) {
        // The filter is fixed to categories beginning with 'Lavorazioni', not to objectListName()
        // as in the base lookup.
        csiTipologia obj = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"),this,"Seleziona da lista",208,"Categoria Like 'Lavorazioni%'",true,component.getCmpArchivio("tipologie"),false);
	return obj==null? "" : obj.Nome;
	}
        // The base handles Tipologia itself and returns value unchanged for any other name.
        return base.find(sender,varname,value);
      }
    //----------
    //PROPERTY 
    //----------
    [Description("Ora nel formato hh:mm")]
    [Category("A) Generale")]
    public string Ora {
      get { return getVarS("Ora");}
      set { setVar("Ora",value);}
    }	
    [Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
    [Description("Comune")]
    [Category("A) Generale")]
    public string Comune {
      get { return getVarS("Comune");}
      set { setVar("Comune",value);}
    }
    [Description("Indirizzo")]
    [Category("A) Generale")]
    public string Indirizzo {
      get { return getVarS("Indirizzo");}
      set { setVar("Indirizzo",value);}
    }
    [Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
    [Description("Cliente")]
    [Category("B) Anagrafica")]
    public string Cliente {
      get { return getVarS("Cliente");}
      set { setVar("Cliente",value);}
    }    
    [Editor(typeof(edsFindObjectEditor),typeof(UITypeEditor))]
    [Description("Responsabile")]
    [Category("B) Anagrafica")]
    public string Responsabile {
      get { return getVarS("Responsabile");}
      set { setVar("Responsabile",value);}
    }    
    [Description("Importo")]
    [Position(0,-1)]
    [Category("A) Generale")]
    public double Importo {
      get { return getVarD("Importo");}
      set { setVar("Importo",value);}
    }
    [Description("Pagato [euro]")]
    [Category("P) Pagamenti")]
    public double Pagato {
      // Each read recomputes the paid amount and passes it to setVarD, so reading the property
      // also stores it.
      get { return setVarD("Pagato",calcPagamento());}
    }
    [Description("Saldo [euro]")]
    [Category("P) Pagamenti")]
    public double Saldo {
      // Absolute difference, so the sign is lost: Importo 500 gives Saldo 300 when 200 is paid and
      // 100 when 600 is paid.
      get { return setVarD("Saldo",Math.Abs(calcPagamento()-Importo));}
    }
    [Description("Numero di attività")]
    [Category("R) Riepilogo")]
    public int Attività {
      get { return setVarI("Attività",getNumAttività());}
    }
    [Description("Numero di risorse umane coinvolte")]
    [Category("R) Riepilogo")]
    public int Addetti {
      get { return setVarI("Addetti",getNumAddetti());}
    }
    public override bool ExecuteAction(object sender,int action,int param1,int param2,string param3) {
      // getCommands in the base defines the single "Attività" entry; this override opens it with
      // cmd 54 instead of the base's cmd 1.
      if (component.getCommandKey(getCommands(),action).Equals("Attività")) {
	csiActivity._linkProcess = getLink();
	csiActionCommand ac = new csiActionCommand(component,this);
	ac.cmd=54;
	ac.ot_type = getActivityType();
	ac.title="Attività";
	ac.bDataEditView =true;
	ac.bDataListView =true;
	ac.icon =85;
	component.switchCommand(ac);
	return true;
	}
      return base.ExecuteAction(sender,action,param1,param2,param3);
    }
    #endregion
    public string getBillName() {
      // For example, Codice "M7" gives "Manutenzione.M7".
      return objectName()+"."+Codice;
    }    
    public string getVarDARE() {
      return "";
      }
    public string getVarAVERE() {
      return "";
      }
    public double calcPagamento() {
      // Uses the second element of the statistic array and yields 0 when the component returns
      // null.
      double[] d = component.getStatisticData2(314,"Importo","AVERE",getLinkName());
      return d==null ? 0 : d[1];
    }
    public int getNumAttività() {
      // Counts records of type 310, the same type getActivityType returns, whose Link equals this
      // record's link.
      return component.getDataCount(310,"Link",getLink());      
      }
    public int getNumAddetti() {
      int n=0;
      csiObject[] a;
      a = component.getObjects(310,"Link",getLink());
      if (a!=null)
        foreach (csiLavorazione a1 in a) {
          n+=a1.getNumAddetti();
          }
      return n;    
      }
    
    public override csiActionCommand checkActionCommand(csiActionCommand ac) {
      // Only the list command in mode 0 gets this column set; other commands pass through
      // unchanged.
      if (ac.cmd==1 && ac.mode==0) {
	ac.columns="Data;Codice;Tipologia;Descrizione;Stato;Avanzamento";
	}
      return ac;
      }
  }
}
