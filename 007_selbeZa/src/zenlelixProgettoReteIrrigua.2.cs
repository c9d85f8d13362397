/*
 * Holds the design settings and summary statistics of an irrigation network and shows them as
 * property-grid entries, each read and written by name through the inherited getVar/setVar store.
 * init casts the owning component to csiIrrNet, fills the selection list from named profile
 * objects and calls update. update copies the array returned by calcStatisticheRete into the
 * stored statistic values. getCommands builds the titled command set, and ExecuteAction maps an
 * action back to a title before calling the matching csiIrrNet routine. The selection lists are
 * static, so every instance and the nested converter share them.
 */
using csi.Map;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;

namespace selbeZa
{
  /// <summary>
  /// Values edited in the grid flow into the stored variables, while the statistics region is
  /// read-only and is refreshed by update or computed on read.
  /// </summary>
  public class csiProgettoReteIrrigua : csiObject
  {
    #region categorie

    /// <summary>
    /// The letter prefixes make the grid's alphabetical category sort show Generale, Blocchi,
    /// Elementi, Pozzetti and Statistiche in that order.
    /// </summary>
    public const string catGenerale = "A) Generale";
    public const string catBlocchi = "B) Blocchi";
    public const string catPozzetti = "P) Pozzetti";

    #endregion categorie

    /// <summary>
    /// Typed copy of the inherited component, set by the one-argument constructor or by init;
    /// update treats null as nothing to compute yet.
    /// </summary>
    private csiIrrNet _component;

    #region Lista di selezione

    /// <summary>
    /// Default choices for Selezione. init may replace the whole array, but entries 0 and 1 keep
    /// these two texts, which update and ExecuteAction rely on when they compare against index 1.
    /// </summary>
    public static String[] _ListofSelezione = new String[] { "Tutta la rete", "Esplora dati" };

    /// <summary>
    /// Entry 0 is the default criterion and the only one for which getHideProperties leaves
    /// PassoPozzetti visible.
    /// </summary>
    public static String[] _ListofCriterioPozzetti = new String[] { "Progressiva", "Tutti i vertici", "Vertici di estremità", "Vertici interni" };

    /// <summary>
    /// Supplies fixed drop-down lists to the grid, choosing the list by the name of the property
    /// being edited.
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

      /// <summary>
      /// Both overrides above return true, so the grid offers only these values and rejects free
      /// text; a property other than Selezione or PosizionePozzetti gets null here.
      /// </summary>
      public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name.Equals("Selezione"))
          return new TypeConverter.StandardValuesCollection(csiProgettoReteIrrigua._ListofSelezione);
        else if (context.PropertyDescriptor.Name.Equals("PosizionePozzetti"))
          return new TypeConverter.StandardValuesCollection(csiProgettoReteIrrigua._ListofCriterioPozzetti);
        else
          return null;
      }
    }

    #endregion Lista di selezione

    /// <summary>
    /// Sets the typed component but skips init, so the PassoPozzetti default, the selection list
    /// and the statistics are left as stored.
    /// </summary>
    public csiProgettoReteIrrigua(csiComponent component)
     : base(component, 0)
    {
      _component = (csiIrrNet)component;
    }

    public csiProgettoReteIrrigua(csiComponent component, int index)
      : base(component, index)
    {
      init();
    }

    /// <summary>
    /// With bInit false, _component stays null, so update returns without touching the statistics
    /// until init is called.
    /// </summary>
    public csiProgettoReteIrrigua(csiComponent component, int index, bool bInit)
      : base(component, index)
    {
      if (bInit)
        init();
    }

    public override void init()
    {
      base.init();
      _component = (csiIrrNet)component;

      // A zero step means nothing has been stored yet; writing 25 gives the Progressiva criterion
      // a non-zero spacing from the start.
      if (PassoPozzetti == 0)
        PassoPozzetti = 25;

      List<String> sz = new List<string>();
      // Each object of this type whose Nome does not start with an underscore becomes an entry
      // "profilo <Nome>"; for names "A" and "_tmp" only "profilo A" is added. A null result adds
      // nothing.
      csiObject[] obj = component.getObjects(5026);
      if (obj != null)
      {
        foreach (csiObject o in obj)
          if (o.getVarS("Nome")[0] != '_')
            sz.Add("profilo " + o.getVarS("Nome"));
      }
      // The two fixed entries are inserted in reverse so the list reads "Tutta la rete", "Esplora
      // dati", then the profiles. When no profile qualifies, the static array keeps whatever it
      // held before, including a list built by an earlier instance.
      if (sz.Count > 0)
      {
        sz.Insert(0, "Esplora dati");
        sz.Insert(0, "Tutta la rete");
        _ListofSelezione = sz.ToArray();
      }

      // Assumes object 5033 at index 0 exists and is a csiReteIrrigua; otherwise the cast
      // fails or a null reference is dereferenced. The result is stored in a static field shared
      // across instances.
      csiParametroConfigurazione._ListofTipoElemento = ((csiReteIrrigua)component.getObject(5033, 0)).getConfigurationElementsForModify();

      // Runs after _component and the lists are set, so the first statistics reflect the current
      // selection.
      update();
    }

    /// <summary>
    /// Defaults for the anchoring-block parameters: friction coefficient 0.30, test-pressure
    /// multiplier 1.5 and sliding safety factor 3.
    /// </summary>
    public override void setDefault()
    {
      base.setDefault();
      f = 0.30;
      kPc = 1.5;
      etaSc = 3;
    }

    public override String objectName()
    {
      return "ProgettoReteIrrigua";
    }

    public override int csiType()
    {
      return 3333;
    }

    public override bool isSingle()
    {
      return true;
    }

    public override int getIcon(int mode)
    {
      return 1192;
    }

    /// <summary>
    /// Answers any variable name containing "Abitanti" with the inhabitant count the territory
    /// computes for the coordinates loaded with argument 0; every other name gets the incoming
    /// value back.
    /// </summary>
    public override double calc(object sender, string varname, double value)
    {
      if (varname.Contains("Abitanti"))
      {
        return ((csiTerritorio)component.getTerritorio()).getNumAbitanti(component.getTerritorio().loadCoords(0));
      }
      return value;
    }

    /// <summary>
    /// PassoPozzetti only matters for the step-based criterion, so it is hidden for every other
    /// choice of PosizionePozzetti.
    /// </summary>
    public override String[] getHideProperties()
    {
      List<String> lsz = new List<string>(base.getHideProperties());

      if (!PosizionePozzetti.Equals("Progressiva"))
        lsz.Add("PassoPozzetti");

      return lsz.ToArray();
    }

    /// <summary>
    /// Handles only TipologiaPozzetto by opening a list editor; any other variable name returns
    /// value unchanged.
    /// </summary>
    public override string find(object sender, string varname, string value)
    {
      if (varname.Equals("TipologiaPozzetto"))
      {
        object tipo1 = getDefaultClass("Tipologia");
        String tipo = "";
        if (tipo1 != null)
          tipo = getDefaultClass("Tipologia").ToString();

        // Filter restricting the list to typologies whose Elemento is PozzettoAcquedotto.
        String exp = "Elemento='PozzettoAcquedotto'";
        csiTipologia item = null;
        // The source depends on the file's typology mode: "misto" uses the base typology component
        // together with the archive, "condiviso" uses the shared component when it exists, and
        // anything else falls back to this component.
        if (component.getFileInfo().tipotipologie.Equals("misto"))
          item = (csiTipologia)csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona", 208, exp, true, component.getCmpArchivio("tipologie"), false);
        else if (component.getFileInfo().tipotipologie.Equals("condiviso") && component.cmpTipologie != null)
          item = (csiTipologia)csiActionCommand.SelectByListEditor(component.cmpTipologie, this, "Seleziona", 208, exp, true);
        else
          item = (csiTipologia)csiActionCommand.SelectByListEditor(component, this, "Seleziona", 208, exp, true);

        // A cancelled pick (null) or an item with an empty Nome keeps the previous value.
        if (item != null && !item.Nome.Equals(""))
          return item.getVarS("Nome");
        return value;
      }

      return value;
    }

    /// <summary>
    /// Titles are the dictionary keys and are what ExecuteAction matches on, so renaming a title
    /// here needs the same change there.
    /// </summary>
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> dic = new Dictionary<string, csiActionCommand>();
      csiActionCommand cmd = new csiActionCommand(component, this);
      // Numbers taken from dic.Count shift with the configuration entry. Without it the two
      // positioning commands get 3 and 4; with it they get 4 and 5. "Aggiorna" is always 1, and
      // "Esplora dati" keeps the fixed 62.
      cmd.cmd = dic.Count + 1;
      cmd.bSend2obj = true;
      cmd.ot_type = csiType();
      cmd.title = "Aggiorna";
      cmd.icon = 1087;
      cmd.bDataEditView = true;
      dic.Add(cmd.title, cmd);

      cmd = new csiActionCommand(component, this);
      cmd.cmd = 62;
      cmd.ot_type = csiType();
      cmd.title = "Esplora dati";
      cmd.icon = 320;
      cmd.bDataEditView = true;
      dic.Add(cmd.title, cmd);

      // Added only when csiTaskManager.isEI() is true, and it targets type 156 instead of this
      // object's type.
      if (csiTaskManager.isEI())
      {
        cmd = new csiActionCommand(component, this);
        cmd.cmd = 1;
        cmd.ot_type = 156;
        cmd.icon = 264;
        cmd.title = "Configurazioni";
        cmd.bDataEditView = true;
        dic.Add(cmd.title, cmd);
      }

      cmd = new csiActionCommand(component, this);
      cmd.cmd = dic.Count + 1;
      cmd.bSend2obj = true;
      cmd.bCADView = true;
      cmd.bDataEditView = true;
      cmd.icon = 465;
      cmd.title = "Posizionamento pozzetti";
      dic.Add(cmd.title, cmd);

      cmd = new csiActionCommand(component, this);
      cmd.cmd = dic.Count + 1;
      cmd.bSend2obj = true;
      cmd.bCADView = true;
      cmd.bDataEditView = true;
      cmd.icon = 1128;
      cmd.title = "Posizionamento blocchi";
      dic.Add(cmd.title, cmd);

      if (csiTaskManager.isEI() && csiTaskManager.app.getFlag("ACQ.7"))
      {
      }

      return dic;
    }

    /// <summary>
    /// getCommands is rebuilt on each call, so the action number is resolved against the same
    /// conditional set the menu was built from, as long as isEI has not changed in between.
    /// </summary>
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      string kcmd = component.getCommandKey(getCommands(), action);

      // The flag passed to the network routines is true only when Selezione is the second list
      // entry, "Esplora dati"; "Tutta la rete" or any profile gives false.
      if (kcmd.Equals("Posizionamento blocchi"))
      {
        ((csiIrrNet)component).posizionamentoBlocchiAncoraggio(Selezione.Equals(_ListofSelezione[1]));
        return true;
      }
      else if (kcmd.Equals("Calcola erogazioni automatiche"))
      {
        ((csiIrrNet)component).calcolaErogazionePozzetti(Selezione.Equals(_ListofSelezione[1]));
        return true;
      }
      else if (kcmd.Equals("Posizionamento pozzetti"))
      {
        // The prompt quotes the current Selezione; answering no skips the process, but the action
        // still counts as handled.
        if (csiActionCommand.ShowQueryYesNo(component, this, "Inserire automaticamente i pozzetti in: " + Selezione + "?"))
        {
          // The network's posizionamento_pozzetti runs through CalculateProcess with parameter 0
          // rather than being called directly.
          csiActionCommand.CalculateProcess(component, this, "Posizionamento pozzetti", new executeProcess2DelegateI(((csiIrrNet)component).posizionamento_pozzetti), 0);
        }
        return true;
      }
      else if (kcmd.Equals("Aggiorna"))
      {
        // Statistics are recomputed and stored first, so the following refresh shows the new
        // values.
        update();
        refresh();
        return true;
      }
      else
        return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    /// <summary>
    /// Copies the network statistics into stored variables; the index order of the returned array
    /// must match the assignments below, fourteen entries from 0 to 13.
    /// </summary>
    public void update()
    {
      if (_component == null)
        return;

      // Same selection test as ExecuteAction: true only for "Esplora dati".
      double[] rs = _component.calcStatisticheRete(Selezione.Equals(_ListofSelezione[1]));

      // Only the length is rounded, to two decimals (1234.5678 becomes 1234.57); flow and slopes
      // are stored as returned.
      setVar("Lunghezza", Math.Round(rs[0], 2));
      setVar("Qe", rs[1]);
      setVar("Pmin", rs[2]);
      setVar("Pmax", rs[3]);
      // Counts arrive as doubles and the cast truncates, so 3.9 would store 3.
      setVarI("NumPozzetti", (int)rs[4]);
      setVarI("NumPozzettiPresa", (int)rs[5]);
      setVarI("NumPozzettiAlimentazione", (int)rs[6]);
      setVarI("NumPozzettiErogazione", (int)rs[7]);
      setVarI("NumCondotte", (int)rs[8]);
      setVarI("NumApparecchiature", (int)rs[9]);
      setVarI("NumPompe", (int)rs[10]);
      setVarI("NumBlocchiAncoraggio", (int)rs[11]);
      setVarI("NumPezziSpeciali", (int)rs[12]);
      setVarI("NumCondotteEroganti", (int)rs[13]);
    }

    #region Generale

    /// <summary>
    /// numero di abitanti
    /// </summary>
    [Description("Numero di abitanti equivalenti in fase di progetto")]
    [Category(catGenerale)]
    [Editor(typeof(edsCalcObjectEditor), typeof(UITypeEditor))]
    public int Abitanti
    {
      get { return getVarI("Abitanti"); }
      set { setVarRange("Abitanti", value); }
    }

    /// <summary>
    /// Dotazione in l/(ab x g)
    /// </summary>
    [Description("Dotazione di progetto l/(ab x g)")]
    [Category(catGenerale)]
    public double Dotazione
    {
      get
      {
        return getVarD("Dotazione");
      }
      set
      {
        setVarRange("Dotazione", value);
      }
    }

    /// <summary>
    /// Portata di progetto (l/s)
    /// </summary>
    [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
    [Category(catGenerale), DisplayName("Portata media"), Description("Portata media di progetto"), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Qmedia
    {
      // Daily per-capita supply times inhabitants, divided by 86400 seconds, gives litres per
      // second: 250 l/(ab x g) for 1000 inhabitants is 250000 / 86400 ≈ 2.89 l/s. The getter also
      // stores the result under Qmedia through setVarD.
      get { return setVarD("Qmedia", Dotazione * Abitanti / 86400); }
    }

    [Category(catGenerale), DisplayName("Coefficiente di punta"), Description("Coefficiente di punta")]
    public double Kp
    {
      get { return getVarD("Kp"); }
      set { setVarRange("Kp", value); }
    }

    [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
    [Category(catGenerale), DisplayName("Portata di punta"), Description("Portata di punta"), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Qpunta
    {
      // Peak flow is the mean flow scaled by Kp, e.g. 2.89 × 1.5 ≈ 4.34 l/s; like Qmedia it is
      // recomputed and stored on every read and has no setter.
      get { return setVarD("Qpunta", Qmedia * Kp); }
    }

    [Category(catGenerale), Description("Seleziona tutta la rete o una parte di essa"), TypeConverter(typeof(objStringConverter))]
    public String Selezione
    {
      // The fallback passed is the first entry of the current list, "Tutta la rete".
      get { return getCheckString("Selezione", _ListofSelezione[0]); }
      set { setVar("Selezione", value); }
    }

    #endregion Generale

    #region Blocchi

    [DisplayName("Hmax"), TypeConverter(typeof(edsLibraryDoubleConverter))]
    [Category(catBlocchi), Description("Altezza piezometrica massima (idrostatica)")]
    public double Hmax { get { return getVarD("Hmax"); } set { setVarRange("Hmax", value); } }

    [DisplayName("Spinta minima")]
    [Category(catBlocchi), Description("Spinta minima al di sotto della quale non si considerano i blocchi")]
    public double Rmin { get { return getVarD("Rmin"); } set { setVarRange("Rmin", value); } }

    [DisplayName("Deviazione angolare")]
    [Category(catBlocchi), Description("Deviazione angolare minima [°]")]
    public double DevAngolareMin { get { return getVarD("DevAngolareMin"); } set { setVarRange("DevAngolareMin", value); } }

    [DisplayName("Coefficiente di collaudo")]
    [Category(catBlocchi), Description("Coefficiente moltiplicativo per il calcolo della pressione di collaudo")]
    public double kPc { get { return getVarD("kPc"); } set { setVarRange("kPc", value); } }

    [DisplayName("Coefficiente di sicurezza")]
    [Category(catBlocchi), Description("Coefficiente di sicurezza a scorrimento")]
    public double etaSc { get { return getVarD("etaSc"); } set { setVarRange("etaSc", value); } }

    [DisplayName("Coefficiente di attrito")]
    [Category(catBlocchi), Description("coefficiente di attrito cls/terreno")]
    public double f { get { return getVarD("f"); } set { setVarRange("f", value); } }

    #endregion Blocchi

    #region Pozzetti

    /// <summary>
    /// Its list comes from objStringConverter, and its value decides whether getHideProperties
    /// hides PassoPozzetti.
    /// </summary>
    [DisplayName("Posizione"), Description("Definisce il criterio di posizionamento dei pozzetti"), TypeConverter(typeof(objStringConverter))]
    [Category(catPozzetti)]
    [Refresh(true, false, false)]
    public String PosizionePozzetti
    {
      get { return getCheckString("PosizionePozzetti", _ListofCriterioPozzetti[0]); }
      set { setVar("PosizionePozzetti", value); }
    }

    [SdMAttribute(uSdM.m, uSdM.ft)]
    [DisplayName("Passo"), Description("Passo dei pozzetti")]
    [Category(catPozzetti)]
    public double PassoPozzetti
    {
      get { return getVarD("PassoPozzetti"); }
      set { setVar("PassoPozzetti", value); }
    }

    /// <summary>
    /// find fills this with the Nome of the typology chosen in the list editor.
    /// </summary>
    [DisplayName("Tipologia"), Description("Tipologia di pozzetto")]
    [Category(catPozzetti)]
    [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
    public String TipologiaPozzetto
    {
      get
      {
        return getVarS("TipologiaPozzetto");
      }
      set
      {
        setVar("TipologiaPozzetto", value);
      }
    }

    #endregion Pozzetti

    #region Statistiche

    /// <summary>
    /// These counts are filled by update and marked Json(true); the grid cannot set them.
    /// </summary>
    [DisplayName("Condotte"), Description("Numero di condotte")]
    [Category("E) Elementi")]
    [Json(true)]
    public int NumCondotte { get { return getVarI("NumCondotte"); } }

    [DisplayName("Condotte con erogazione"), Description("Numero di condotte con erogazione lungo il percorso")]
    [Category("E) Elementi")]
    [Json(true)]
    public int NumCondotteEroganti { get { return getVarI("NumCondotteEroganti"); } }

    [DisplayName("Pozzetti totali"), Description("Numero di pozzetti")]
    [Category("E) Elementi")]
    [Json(true)]
    public int NumPozzetti { get { return getVarI("NumPozzetti"); } }

    [DisplayName("Pozzetti di presa"), Description("Numero di pozzetti di presa")]
    [Category("E) Elementi")]
    [Json(true)]
    public int NumPozzettiPresa { get { return getVarI("NumPozzettiPresa"); } }

    [DisplayName("Pozzetti di erogazione"), Description("Numero di pozzetti di erogazione")]
    [Category("E) Elementi")]
    [Json(true)]
    public int NumPozzettiErogazione { get { return getVarI("NumPozzettiErogazione"); } }

    [DisplayName("Pozzetti di alimentazione"), Description("Numero di pozzetti di alimentazione")]
    [Category("E) Elementi")]
    [Json(true)]
    public int NumPozzettiAlimentazione { get { return getVarI("NumPozzettiAlimentazione"); } }

    /// <summary>
    /// Unlike the counts above, this getter and the next three ignore what update stored: each read
    /// recomputes the value from component.getDataCount and stores it again.
    /// </summary>
    [DisplayName("Apparecchiature"), Description("Numero di apparecchiature")]
    [Category("E) Elementi")]
    [Json(true)]
    public int NumApparecchiature { get { return setVarI("NumApparecchiature", component.getDataCount(151)); } }

    [DisplayName("Pozzetti di pompe"), Description("Numero di pompe")]
    [Category("E) Elementi")]
    [Json(true)]
    public int NumPompe { get { return setVarI("NumPompe", component.getDataCount(148)); } }

    [DisplayName("Blocchi di ancoraggio"), Description("Numero di blocchi di ancoraggio")]
    [Category("E) Elementi")]
    [Json(true)]
    public int NumBlocchiAncoraggio { get { return setVarI("NumBlocchiAncoraggio", component.getDataCount(152)); } }

    [DisplayName("Pezzi speciali"), Description("Numero di pezzi speciali")]
    [Category("E) Elementi")]
    [Json(true)]
    public int NumPezziSpeciali { get { return setVarI("NumPezziSpeciali", component.getDataCount(153)); } }

    /// <summary>
    /// Length, flow and slopes come from update. VolCond and the head-loss and velocity values
    /// below are not written by update and return whatever is stored under their names.
    /// </summary>
    [SdMAttribute(uSdM.m, uSdM.ft)]
    [Description("Lunghezza della rete")]
    [Category("S) Statistiche")]
    [Json(true)]
    public double Lunghezza { get { return getVarD("Lunghezza"); } }

    [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
    [Category("S) Statistiche")]
    [DisplayName("Q erogata"), Description("Portata erogata"), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Qe { get { return getVarD("Qe"); } }

    [Category("S) Statistiche")]
    [DisplayName("Pendenza minima"), Description("Pendenza minima delle condotte [%]")]
    public double Pmin { get { return getVarD("Pmin"); } }

    [Category("S) Statistiche")]
    [DisplayName("Pendenza massima"), Description("Pendenza massima delle condotte [%]")]
    public double Pmax { get { return getVarD("Pmax"); } }

    [SdMAttribute(uSdM.mc, uSdM.mc)]
    [Category("S) Statistiche")]
    [DisplayName("Volume condotte"), Description("Volume delle condotte"), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double VolCond { get { return getVarD("VolCond"); } }

    [SdMAttribute(uSdM.mca, uSdM.mca)]
    [Category("S) Statistiche")]
    [DisplayName("Perdita minima"), Description("Perdita minima nelle condotte"), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double DHmin { get { return getVarD("DHmin"); } }

    [SdMAttribute(uSdM.mca, uSdM.mca)]
    [Category("S) Statistiche")]
    [DisplayName("Perdita massima"), Description("Perdita massima nelle condotte [%]"), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double DHmax { get { return getVarD("DHmax"); } }

    [SdMAttribute(uSdM.mca, uSdM.mca)]
    [Category("S) Statistiche")]
    [DisplayName("Velocità minima"), Description("Velocità minima nelle condotte"), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Vmin { get { return getVarD("Vmin"); } }

    [SdMAttribute(uSdM.mca, uSdM.mca)]
    [Category("S) Statistiche")]
    [DisplayName("Velocità massima"), Description("Velocità massima nelle condotte [%]"), TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Vmax { get { return getVarD("Vmax"); } }

    #endregion Statistiche
  }
}
