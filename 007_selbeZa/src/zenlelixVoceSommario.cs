/*
 * Represents one summary line built from a price-list article: objects of type 101 read as
 * csiVoceElencoPrezzi, with description, unit, quantity, price and an Importo equal to quantity
 * times price. makeSommario rebuilds every such line. For each price-list article it sums the
 * Quantita of the type-102 objects, read as csiVoceComputo, that name that article. The article
 * getters look the article up once and keep it in voceEP. A line can link to another object
 * through objLink, which AssociatoA shows and a command opens.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data;
using System.Linq;

namespace selbeZa
{
  public class csiVoceSommario : csiObject
  {
    /// <summary>
    /// Holds the price-list entry whose Articolo matches; the getArticolo helpers fill it on first
    /// use.
    /// </summary>
    private csiVoceElencoPrezzi voceEP;

    public csiVoceSommario(csiComponent component)
      : base(component, 0)
    {
    }

    public csiVoceSommario(csiComponent component, int index)
      : base(component, index) { init(); }
    /// <summary>
    /// bInit lets callers skip init, which would otherwise reload the article list from the price
    /// table.
    /// </summary>
    public csiVoceSommario(csiComponent component, int index,bool bInit)
      : base(component, index)
    {
      if (bInit)
        init();
    }

    #region inherited

    public override void setDefault()
    {
      base.setDefault();

      // Copies the copyFrom fields from the object that getObject returns for this type, then
      // assigns the next order number. Num is not one of the copied fields.
      this.copyFrom(this.component.getObject(this.csiType()));
      Num =Convert.ToInt16(this.component.getNextName(this.csiType(), "Num", ""));
    }
    public override void init()
    {
      base.init();
      // Num 0 means the line has no number yet. getNextName returns the next value as a string,
      // which is converted to a 16-bit integer.
      if (this.Num== 0)
        Num = Convert.ToInt16(this.component.getNextName(this.csiType(), "Num", ""));


      // Rebuilds the static article list from the Articolo column of the price table, one entry
      // per row.
      System.Data.DataTable dt = this.component.getDataTable(101);
      _ListofArticoli = new string[dt.Rows.Count];
      _ListofTariffe = new string[dt.Rows.Count];

      if (!object.Equals(dt, null))
      {
        for (int i = 1; i <= dt.Rows.Count;i++ )
          _ListofArticoli[i-1] =(string) dt.Rows[i-1]["Articolo"];
      }

    }
    public override void copyFrom(csiObject csiObj)
    {
      // The cast needs csiObj to be a csiVoceSommario; an object of another type throws
      // InvalidCastException.
      csiVoceSommario obj = (csiVoceSommario)csiObj;
      this.objLink = obj.objLink;
      this.Articolo = obj.Articolo;
      this.Tariffa = obj.Tariffa;
      this.Descrizione = obj.Descrizione;
      this.UnMisura = obj.UnMisura;
      this.Quantita = obj.Quantita;
      this.Prezzo = obj.Prezzo;

    }
    public override string objectName() { return "VoceSommario"; }
    public override string objectListName() { return "Sommario"; }
    public override int csiType() { return 122; }
    public override int getIcon(int mode) { return (int)mResources.Sommario_16; }

    /// <summary>
    /// On insert, both Articolo and Tariffa must be non-empty. Articolo is checked first, so a line
    /// missing both reports only the article.
    /// </summary>
    public override csiCheck getCheck(checkMode mode)
    {
      if (mode == checkMode.insert && this.Articolo.Equals(""))
        return csiCheck.getFalse("Articolo non assegnato");
      if (mode == checkMode.insert && this.Tariffa.Equals(""))
        return csiCheck.getFalse("Tariffa non assegnata");
      return csiCheck.getTrue();
    }
    public override string[] getHideProperties()
    {
      List<string> lst = new List<string>(base.getHideProperties());
      lst.AddRange(new string[] { "AssociatoA", "Tariffa","nPezzi"});
      return lst.ToArray();
    }
    #endregion

    #region properties
    [Description("Oggetto proprietario del riferimento"),Position(0,0,0),Browsable(false)]
    public string objLink { get { return this.getVarS("objLink"); } set { this.setVar("objLink", value); } }

    /// <summary>
    /// Each read resolves objLink to its object and stores that object's text in AssociatoA. An
    /// empty link stores and returns the placeholder.
    /// </summary>
    [Description("Associato a"), Extended(true)]
    public string AssociatoA { get { string link = this.getVarS("objLink");
      if (!link.Equals(""))
        return this.setVarS("AssociatoA", csiObjectLink.getCsiObject(component,link).ToString());  
        return this.setVarS("AssociatoA","(non assegnato)"); 
    } }
    [DisplayName("Num."), Description("Numero d'ordine"), Category("A) Generale")]
    public int Num
    { get { return this.getVarI("Num"); } set { this.setVar("Num", value); } }

    [Description("Articolo elenco prezzi"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
    public string Articolo { get { return this.getVarS("Articolo"); } set { this.setVar("Articolo", value); } }

    [Description("Voce tariffa"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
    public string Tariffa { get { return this.getVarS("Tariffa"); } set { this.setVar("Tariffa", value); } }


    [Description("Descrizione"), Category("A) Generale")]
    public string Descrizione { get { return this.getVarS("Descrizione"); } set { this.setVar("Descrizione", value); } }

    [Description("Unità di misura"), Category("A) Generale")]
    public string UnMisura { get { return this.getVarS("UnMisura"); } set { this.setVar("UnMisura", value); } }

    [DisplayName("Quantità"), Description("Quantità"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleCultureConverter))]
    public double Quantita { get { return this.getVarD("Quantita"); } set { this.setVar("Quantita", value); } }

    [Description("Prezzo"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleCultureConverter))]
    public double Prezzo { get { return this.getVarD("Prezzo"); } set { this.setVar("Prezzo", value); } }

    /// <summary>
    /// Recomputed and stored on each read, so Quantita 2.5 and Prezzo 40 give 100.
    /// </summary>
    [Description("Importo"), Category("A) Generale"), TypeConverter(typeof(edsLibraryDoubleCultureConverter))]
    public double Importo { get { return this.setVarD("Importo", Quantita * Prezzo); } }

    [DisplayName("Numero di pezzi"), Description("Numero di pezzi"), Category("P) Produzione"), TypeConverter(typeof(edsLibraryDoubleCultureConverter)), Extended(true),Position(-1, -1),Decimal( 0)]
    public double nPezzi { get { return this.getVarD("nPezzi"); } set { this.setVar("nPezzi", value); } }
    #endregion

    #region TypeConverter
    public class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported
        (ITypeDescriptorContext context)
      { return true; }

      public override bool GetStandardValuesExclusive
        (ITypeDescriptorContext context)
      { return true; }

      /// <summary>
      /// Articolo and Tariffa share this converter and each gets its own static list; other
      /// properties get null.
      /// </summary>
      public override StandardValuesCollection GetStandardValues
         (ITypeDescriptorContext context)
      {
        if(context.PropertyDescriptor.Name.Equals("Articolo"))
          return new StandardValuesCollection(_ListofArticoli);
        if (context.PropertyDescriptor.Name.Equals("Tariffa"))
          return new StandardValuesCollection(_ListofTariffe);

        return null;
      }

    }
    public static string[] _ListofArticoli ;
    public static string[] _ListofTariffe;
    public static string[] _ListofUdM;
    #endregion


    /// <summary>
    /// The first call looks up the price-list entry by Articolo and keeps it, and later calls reuse
    /// it. When nothing matches, it returns an empty string and the next call tries the lookup
    /// again.
    /// </summary>
    public string getDescrizioneArticolo()
    {
      if(object.Equals(voceEP,null))
        voceEP = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", Articolo);
      if (!object.Equals(voceEP, null))
        return voceEP.Descrizione;
      return "";
    }
    /// <summary>
    /// Same lookup as getDescrizioneArticolo; returns 0 when no entry matches.
    /// </summary>
    public double getPrezzoArticolo()
    {
      if (object.Equals(voceEP, null))
        voceEP = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", Articolo);
      if (!object.Equals(voceEP, null))
        return voceEP.Prezzo;
      return 0;
    }
    public string getCategoriaArticolo()
    {
      if (object.Equals(voceEP, null))
        voceEP = (csiVoceElencoPrezzi)component.getObject(101, "Articolo", Articolo);
      if (!object.Equals(voceEP, null))
        return voceEP.Categoria;
      return "";
    }

    #region ActionCommand
    /// <summary>
    /// Command 1 in mode 1 is Senza prezzi, and its column list leaves out Prezzo and Importo.
    /// </summary>
    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
      if (ac.cmd == 1 && ac.mode == 1)
        ac.columns = "Num;Articolo;Descrizione;UnMisura;Quantita";

      return ac;
    }
    /// <summary>
    /// Starts from an empty dictionary, not from the base commands. Senza prezzi is a read-only
    /// list action with cmd 1. Visualizza associazione gets cmd 2, the count plus one, and is sent
    /// to the object itself.
    /// </summary>
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> cmds = new Dictionary<string, csiActionCommand> ();
      csiActionCommand ac = null;
      ac = new csiActionCommand(this.component, this);
      ac.cmd = 1;
      ac.bRO = true;
      ac.ot_type = csiType();
      ac.objID = this.ID;
      ac.mode = 1;
      ac.title = "Senza prezzi";
      ac.icon = getIcon(3);
      ac.bDataListView = true;
      ac.bListAction = true;
      ac.bNoObjAction = true;
      cmds.Add(ac.title, ac);

      ac = new csiActionCommand(this.component, this);
      ac.bSend2obj = true;
      ac.cmd = cmds.Count+1;
      ac.title = "Visualizza associazione";
      ac.bDataEditView = true;
      ac.bDataListView = true;
      ac.icon = (int)mResources.csi_Img_15;
      cmds.Add(ac.title, ac);
      return cmds;

    }
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      string cmd = this.component.getCommandKey(getCommands(), action);
      if (cmd.Equals("Visualizza associazione"))
      {
        // When objLink resolves to nothing, the command does nothing but still counts as handled.
        csiObject objLinked = csiObjectLink.getCsiObject(component, objLink);
        if (!object.Equals(objLinked,null))
          csiActionCommand.ShowDataEdit(component, this, objLinked.csiType(), objLinked.ID);
        return true;
      }

      // Any other title, Senza prezzi included, goes to the base implementation.
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    #endregion
    /// <summary>
    /// Each price-list article with a nonzero total produces one line. An article with no type-102
    /// objects, or whose quantities sum to 0, produces none.
    /// </summary>
    public static void makeSommario(csiComponent component, int mode)
    {
      component.addCommentMessage("Creazione sommario");

      // Lines of this type are cleared first, so each run replaces the summary instead of adding
      // to it.
      component.clearData(122);
      int n = (int)component.getDataCount(101);
      for (int i = 1; i <= n; i++)
      {
        double qt = 0;
        double npz = 0; 

        csiVoceElencoPrezzi voceEP = (csiVoceElencoPrezzi)component.getObject(101, i);
        // Sums Quantita over the type-102 objects with the same Articolo, so quantities 3 and 4.5
        // give qt 7.5.
        csiObject[] objs = component.getObjects(102, "Articolo", voceEP.Articolo);
        if (!object.Equals(objs, null))
        {
          for (int k = 1; k <= objs.Length; k++)
          {
            csiVoceComputo voceCM = (csiVoceComputo)objs[k - 1];
            qt += voceCM.Quantita;
          }

        }
        if (qt != 0)
        {

          // Built with the constructor that skips init. setDefault copies the defaults and assigns
          // the next Num before the fields are filled.
          csiVoceSommario voce = new csiVoceSommario(component);
          voce.createDataRow();
          voce.setDefault();
          voce.Articolo = voceEP.Articolo;
          voce.Descrizione = voceEP.Descrizione;
          voce.UnMisura = voceEP.UnMisura;
          voce.Quantita = qt;
          voce.Prezzo = voceEP.Prezzo;
          // npz stays 0 in this loop, so nPezzi is always 0 here.
          voce.nPezzi = npz;
          voce.setVar("Importo", voce.Quantita * voce.Prezzo);
          component.addNewObject(voce);
        }

      }
      // When cmpTipologie is present, repeats the pass over its price list, still summing this
      // component's type-102 objects. An article found in both lists yields two lines.
      if (!object.Equals(component.cmpTipologie, null))
      {
        n = (int)component.cmpTipologie.getDataCount(101);
        for (int i = 1; i <= n; i++)
        {
          double qt = 0;
          double npz = 0;
          csiVoceElencoPrezzi voceEP = (csiVoceElencoPrezzi)component.cmpTipologie.getObject(101, i);
          csiObject[] objs = component.getObjects(102, "Articolo", voceEP.Articolo);
          if (!object.Equals(objs, null))
          {
            for (int k = 1; k <= objs.Length; k++)
            {
              csiVoceComputo voceCM = (csiVoceComputo)objs[k - 1];
              qt += voceCM.Quantita;
            }

          }
          if (qt != 0)
          {

            csiVoceSommario voce = new csiVoceSommario(component);
            voce.createDataRow();
            voce.setDefault();
            voce.Articolo = voceEP.Articolo;
            voce.Descrizione = voceEP.Descrizione;
            voce.UnMisura = voceEP.UnMisura;
            voce.Quantita = qt;
            voce.Prezzo = voceEP.Prezzo;
            voce.nPezzi = npz;
            component.addNewObject(voce);
          }

        }

      }
      // Reports how many lines of this type the component now holds.
      component.addCommentMessage("generate " + component.getDataCount(122) + " voci");
    }
  }
  }
