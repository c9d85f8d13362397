/*
 * Models a cross-section placed at a chainage along a linked element (conduit, manhole, trail,
 * alignment element, profile and similar), builds a row of terrain samples across it and draws it
 * either as a plan polyline or as a scaled section sheet. Static add methods create sections from
 * a vertex index or from a chainage; find, navigation and update helpers locate sections and
 * refresh their elevations and areas. Drawing runs through draw, which calls drawTerreno before
 * drawCartiglio and drawProgetto, because both read the pTerreno array that drawTerreno fills.
 * SezX/SezY turn metres into drawing units through Scala and Fondamentale. The fields elem,
 * territorio, r, s, t and pTerreno are cached between calls, and _data and profilo are static, so
 * every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using selbeZa;
using System.ComponentModel;
using csiTransportLibrary;

namespace selbeZa
{
  public class csiSezioneTracciato : csiAnnotation
  {
    /// <summary>
    /// Category captions for the property grid; the Rif1..Rif3 and Montaggio properties below group
    /// under them.
    /// </summary>
    private const string catRif1 = "R.1) Riferimento1";
    private const string catRif2 = "R.2) Riferimento2";
    private const string catRif3 = "R.3) Riferimento3";
    private const string catMontaggio = "X) Montaggio";

    /// <summary>
    /// Sample count on each side of the axis, so a terrain model holds 2*N+1 points; with N=2 and
    /// Larghezza 20, getProfiloTerreno produces offsets -10, -5, 0, 5, 10.
    /// </summary>
    private int N = 2;  //Il numero di punti a sx e a dx per la tabella

    /// <summary>
    /// Cached linked object. getElemento resolves it only while it is null, but getTooltip,
    /// getChildRif, getCommands, getModelloTerreno and draw overwrite it on every call.
    /// </summary>
    private csiObject elem;
    /// <summary>
    /// Vertex index, taken from LinkPos in draw or set by drawSezioneScavo to the vertex closest to
    /// LocalProg.
    /// </summary>
    private int v;
    /// <summary>
    /// draw sets qto to the plan point on the element with terrain elevation, and pto to the same
    /// point carrying the design or terrain elevation.
    /// </summary>
    public point3D qto;
    public point3D pto;
    /// <summary>
    /// mTerreno keeps the 3D samples from getModelloTerreno; pTerreno keeps (offset, elevation)
    /// pairs that drawTerreno fills and drawSezione and draw read to size the title block.
    /// </summary>
    protected point3D[] mTerreno;
    protected point2D[] pTerreno;
    /// <summary>
    /// Values offered by objStringConverter for PosLivelloSuperiore; index 0, "Terreno", is the
    /// default returned by the property getter.
    /// </summary>
    public static string[] _ListofPosLivelloSuperiore = new string[] { "Terreno", "Riferimento 1", "Riferimento 2", "Riferimento 3" };

    /// <summary>
    /// Title block geometry in drawing units: LIniCrt is the extra margin on each side for row
    /// labels, hCrt the row height, HCrt the total block height (reset in drawCartiglio) and hCar
    /// the text height.
    /// </summary>
    private double LIniCrt = 5.0;
    private double hCrt = 1.5;
    private double HCrt = 6.0;
    private double hCar = 0.25;

    /// <summary>
    /// Working lines reused by getModelloTerreno and getModelPoint; s is the transverse line
    /// through the axis point that the offset parallels are intersected with.
    /// </summary>
    private retta r, s, t; //parametri di descrizione della sezione
    protected csiTerritorio territorio;
    /// <summary>
    /// Static table shared by every instance; ExecuteAction rebuilds it before each table edit, so
    /// it holds only the last edited section.
    /// </summary>
    public static DataTable _data = null;
    /// <summary>
    /// Excavation section cached by drawSezioneScavo; once set it is not recomputed for this
    /// instance, even if LocalProg changes.
    /// </summary>
    private csiSezioneScavo _sezScavo;

    /// <summary>
    /// When set, getNext, getPrevious, getFirst and getLast step through this profile's pics
    /// instead of the base ordering.
    /// </summary>
    public static csiProfilo profilo = null;

    /// <summary>
    /// Does not call init; the static add methods use this form and then call createDataRow and
    /// setDefault themselves.
    /// </summary>
    public csiSezioneTracciato(csiComponent component) : base(component) { }
    public csiSezioneTracciato(csiComponent component, int index) : base(component, index) { init(); }
    public csiSezioneTracciato(csiComponent component, int index, bool bInit) : base(component, index)
    {
      if (bInit)
        init();
    }
    /// <summary>
    /// Defaults: scale 1:200, datum 0, strip width 20 m. At Scala 200, SezX divides metres by 2, so
    /// the 20 m strip spans 10 drawing units.
    /// </summary>
    public override void setDefault()
    {
      base.setDefault();
      Scala = 200.0;
      Fondamentale = 0.0;
      Larghezza = 20.0;
    }
    public override void init() { base.init();   }
    /// <summary>
    /// Lazily loads the Territorio object at index 1; saveCoords and getModelloTerreno load it
    /// through component.getTerritorio instead, and draw reloads it unconditionally.
    /// </summary>
    public void checkTerritorio()
    {
      if (territorio == null)
        territorio = (csiTerritorio)component.getObject((int)csiTipo.csiTypes.csiTerritorio, 1);
    }

    #region Gestione ciclo vita
    public override string objectName() { return "SezioneTracciato"; }
    public override string objectListName() { return "SezioniTracciato"; }
    public override int csiType() { return (int)csiTipo.csiTypes.csiSezioneTracciato; }
    public override int getIcon(int mode) { return (int)selbeZa.icons.icoSezioneTracciato; }
    /// <summary>
    /// Always reported as a linear geometry, whatever the view type.
    /// </summary>
    public override string getGeometryType(string viewtype) { return "lineare"; }

    /// <summary>
    /// Supplies dropdown lists keyed by property name; returning exclusive true restricts the grid
    /// to these values, and null leaves other properties without a list.
    /// </summary>
    private class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      { return true; }
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      { return true; }
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name.Equals("TipologiaDefault"))
          return new StandardValuesCollection(csiProduct._ListofTipologie);
        // Matches Rif1_stile, Rif2_stile and Rif3_stile, which share the product style list.
        if (context.PropertyDescriptor.Name.EndsWith("_stile"))
          return new StandardValuesCollection(csiProduct._ListofStili);
        if (context.PropertyDescriptor.Name.Equals("PosLivelloSuperiore"))
          return new StandardValuesCollection(_ListofPosLivelloSuperiore);
        return null;
      }
    }

    public override csiCheck getCheck(csiObject.checkMode mode) { return csiCheck.getTrue(); }

    /// <summary>
    /// Builds "Sezione Name(chainage)", then adds the Tipo of a linked alignment element and the
    /// description on new lines. As a side effect, it replaces the elem cache with the object
    /// resolved from Link.
    /// </summary>
    public override string getTooltip(csiDrawMode drawmode)
    {
      string tt = "Sezione " + Nome + "(" + ExtConvert.ToString(Progressiva) + ")";
      if (Link != "")
      {
        elem = csiObjectLink.getCsiObject(component, Link);
        if (elem != null && elem.csiType() == (int)csiTipo.csiTypes.csiElementoTracciato)
          tt = tt + "\n" + elem.getVarS("Tipo");
      }
      if (!Descrizione.Equals(""))
        tt = tt + "\n" + Descrizione;
      return tt;
    } 
    /// <summary>
    /// Hides the generic placement and geometry properties for every section; under the "road"
    /// extension it also hides Profilo and all nine reference properties.
    /// </summary>
    public override string[] getHideProperties()
    {
      List<string> array = new List<string>(base.getHideProperties() );
      array.AddRange(new string[] { "Tipologia", "Lunghezza", "Stile", "Disabilitato", "X", "Y", "Z", "XLog", "YLog", "ZLog", "Piano", "rotZ", "CoordinateLog" });
      string ext = getExt();
      if (ext == "road")
      {
        array.Add("Profilo");  //csiProfilo da cui viene influenzata (se impostato)
        array.AddRange(new string[] { "Rif1_scostamento", "Rif1_quota", "Rif1_stile", "Rif2_scostamento", "Rif2_quota", "Rif2_stile", "Rif3_scostamento", "Rif3_quota", "Rif3_stile" });
      }
      return array.ToArray();
    }

    #region Gestione etichette
    public override bool HasEtichette() { return true; }
    /// <summary>
    /// In section mode, converts a cursor position back from drawing units to metres: at Scala 200
    /// and Fondamentale 100, (5, 2) becomes [10, 104].
    /// </summary>
    public override string getLabelCoords(csiDrawMode mode, double x, double y)
    {
      if (mode.drawmode == (int)csiDrawModes.draw_Sezioni)
      {
        double xm = invSezX(x);
        double ym = invSezY(y);
        return " [" + xm.ToString("0.##") + "," + ym.ToString("0.##") + "]";
      }
      else return "";
    }
    #endregion Gestione etichette
    #endregion Gestione ciclo vita

    #region csiObjectLink
    public override bool includiInTavola() { return true; }
    /// <summary>
    /// Returns the frame for drawing the child design section: x at SezX(0), scale factor 100/Scala
    /// (0.5 at 1:200) and y at the design elevation in drawing units. A Scala of 0 is reset to 200
    /// first, so the scale factor never divides by zero. The method reads csiType() on the linked
    /// element, so it needs an element to be resolvable from Link.
    /// </summary>
    public override csiRifInfo getChildRif()
    {
      if (Scala == 0)
        Scala = 200;
      csiRifInfo ri = new csiRifInfo(SezX(0), 0, 0, 1.0 / Scala * 100.0, 0);

      checkTerritorio();
      elem = getElemento();
      // For pipe-like elements, y is first taken from the element's own design elevation at
      // LocalProg.
      if (elem.csiType() == (int)csiTipo.csiTypes.csiCondotta || elem.csiType() == (int)csiTipo.csiTypes.csiPozzetto || elem.csiType() == (int)csiTipo.csiTypes.csiSifone || elem.csiType() == (int)csiTipo.csiTypes.csiSezione)
      {
        double Qprg = ((csiEMTrasporto)elem).getQuotaProgetto(LocalProg);
        ri.y = SezY(Qprg);
      }
      if (elem.csiType() == (int)csiTipo.csiTypes.csiCondotta)
      {
        csiEMTrasporto cond = (csiEMTrasporto)elem;
        cond.coords = elem.loadCoords(0);
        point3D p = new point3D(cond.coords[0].x, cond.coords[0].y, 0);
        point3D pT = new point3D(p.x, p.y, territorio.getZ(p.x, p.y, uSdM.m, false));
        // For a conduit, that value is replaced by the altimetric alignment's design elevation
        // looked up by the conduit's name.
        double Qprg = csiElementoTracciatoAltimetrico.getQuotaProgetto(component, cond.Nome, LocalProg);
        ri.y = SezY(Qprg);
      }
      else if (elem.csiType() == (int)csiTipo.csiTypes.csiElementoTracciato)
        ri.y = SezY(0);
      return ri;
    }
    /// <summary>
    /// After the base class stores the points, a section on a trail passes each stored point to
    /// territorio.updateZ, loading the territory on first use.
    /// </summary>
    public override void saveCoords(int drawmode, point3D[] coords)
    {
      base.saveCoords(drawmode, coords);
      if (getElemento() != null && getElemento().csiType() == (int) csiTipo.csiTypes.csiTratturo)
      {
        if (territorio == null)
          territorio = (csiTerritorio)component.getTerritorio();
        foreach (point3D p in coords)
          territorio.updateZ(p);
      }
    }
    /// <summary>
    /// Editing Progressiva rebuilds the section through onMove, except for the AreaTemp type. Any
    /// other name only runs the base recalculation; the method always returns true.
    /// </summary>
    public override bool recalc(string name)
    {
      base.recalc(name);
      if (name.Equals("Progressiva") && csiType() != (int)csiTipo.csiTypes.csiAreaTemp)
        onMove();
      return true;
    }
    /// <summary>
    /// For any *_quota variable, the value is interpolated linearly by chainage between the nearest
    /// earlier and later sections on the same profile that hold a non-negative value. Example: 10
    /// at 100 and 12 at 200 give 10 + 2/100*50 = 11.00 at 150. The result is 0 when a neighbour is
    /// missing or both share a chainage. Other variables pass through unchanged.
    /// </summary>
    public override double calc(object sender, string varname, double value)
    {
      if(varname.EndsWith("_quota"))
      {
        double q = 0.0;
        csiSezioneTracciato prevSez = getPreviousWithQuotaRif(varname);
        csiSezioneTracciato nextSez = getNextWithQuotaRif(varname);
        if (prevSez != null && nextSez != null)
        {
          double prevProg = prevSez.getVarD("Progressiva");
          double nextProg = nextSez.getVarD("Progressiva");
          double prevQ = prevSez.getVarD(varname);
          double nextQ = nextSez.getVarD(varname);
          // Guards the division when both neighbours sit at the same chainage; q then stays 0.
          if(nextProg - prevProg != 0)
            q = prevQ + (nextQ - prevQ) / (nextProg - prevProg) * (this.Progressiva - prevProg);
        }
        return Math.Round(q, 2);
      }
      return value;
    }
    #endregion csiObjectLink

    #region csiObject
    public override string primaryKey() { return ""; }
    #endregion csiObject

    #region Comandi
    #region metodi statici
    /// <summary>
    /// Creates a section at vertex LinkPos of a transport element. The name gets a "Nome." prefix
    /// plus the next free suffix, the chainage is getProg at that vertex divided by 100 and copied
    /// to LocalProg, and the terrain samples are built from the vertex-based model and saved before
    /// the object is added. LinkPos must parse as a number.
    /// </summary>
    public static csiSezioneTracciato add(csiComponent component, string Nome, string Link, string LinkPos, double Larghezza, int N, string SezioneTipo)
    {
      csiSezioneTracciato sez = new csiSezioneTracciato(component);
      sez.createDataRow();
      sez.setDefault();
      sez.Nome = component.getNextName((int)csiTipo.csiTypes.csiSezioneTracciato, Nome + ".");
      sez.Link = Link;
      sez.LinkPos = LinkPos;
      sez.LinkET = Link; //in questo caso la sezione è nata su un trasporto
      sez.Larghezza = Larghezza;

      sez.SezioneTipo = SezioneTipo;
      csiEMTrasporto elem = (csiEMTrasporto)csiObjectLink.getCsiObject(component, Link);
      if (elem != null)
      {
        sez.Progressiva = csiRappresentazioneMultiLinea.getProg(elem, Convert.ToInt16(LinkPos), true) / 100.0;
        sez.LocalProg = sez.Progressiva;
      }
      // The Elemento and Profilo getters write their resolved names through setVarS, so reading
      // them stores those names in the row.
      string e = sez.Elemento; //necessario per avere il dato
      string o = sez.Profilo; //necessario per avere il dato
      sez.coords = sez.getModelloTerreno(Convert.ToInt32(LinkPos), N, Larghezza / 2);
      sez.saveCoords(0, sez.coords);

      component.addNewObject(sez);
      return sez;
    }
    /// <summary>
    /// Creates a section at a chainage on an alignment element, or returns the existing one with
    /// the same LinkET and LocalProg (matched on localprog.ToString()). The name is taken from the
    /// Nome argument, else numbered among sections with this LinkET, else numbered globally. The
    /// section is added only when the terrain model yields at least two points with the first one
    /// non-null; otherwise the method returns null and nothing is stored.
    /// </summary>
    public static csiSezioneTracciato add(csiComponent component, string Nome, string Link, double localprog, double Larghezza, int N, string SezioneTipo, string LinkET)
    {
      //se LinkET esiste già torna l'oggetto con quella relazione
      csiSezioneTracciato sez = (csiSezioneTracciato)component.getObject((int)csiTipo.csiTypes.csiSezioneTracciato, "LinkET", LinkET, "LocalProg", localprog.ToString() );
      if (sez != null)
        return sez;
      //se LinkET non esiste ne crea uno nuovo
      sez = new csiSezioneTracciato(component);
      sez.createDataRow();
      sez.setDefault();
      if (Nome != "")
        sez.Nome = Nome;
      else if (!LinkET.Equals(""))
        sez.Nome = component.getNextNameF((int)csiTipo.csiTypes.csiSezioneTracciato, "", "LinkET", LinkET);
      else
        sez.Nome = component.getNextName((int)csiTipo.csiTypes.csiSezioneTracciato, "");
      sez.Link = Link;
      sez.LinkPos = "";   //perchè le sezioni si fanno sugli elemento tracciato
      sez.LinkET = LinkET; //in questo caso la sezione è nata su un ET
      sez.Larghezza = Larghezza;

      sez.LocalProg = localprog;
      sez.Progressiva = localprog;

      sez.SezioneTipo = SezioneTipo;
      // Built from the chainage-based model, so the point order is reversed: index 0 is the
      // +Larghezza/2 side.
      sez.coords = sez.getModelloTerreno(localprog, N, Larghezza / 2);

      string e = sez.Elemento; //necessario per avere il dato
      string o = sez.Profilo; //necessario per avere il dato

      if(sez.coords != null && sez.coords.Length >= 2 && sez.coords[0] != null)
      {
        sez.saveCoords(0, sez.coords);
        component.addNewObject(sez);
        return sez;
      }
      return null;
    }
    #endregion metodi statici
    #region Esecuzione comandi
    /// <summary>
    /// Rebuilds the section after a chainage change. It removes this object from the component,
    /// asks the element from LinkET to add a new section at the same LocalProg with width 20 and 2
    /// points per side, and gives the new section the old name. Callers that keep this instance
    /// keep the removed object.
    /// </summary>
    public void onMove()
    {
      csiEMTrasporto elem = (csiEMTrasporto)csiObjectLink.getCsiObject(component, LinkET);
      if (elem != null)
      {
        string N = Nome;
        double P = LocalProg;
        double L = 20.0;
        int nv = 2;
        //ricrea la sezione da capo, perchè il metodo add
        //risincronizza i dati dell'oggetto con il database
        //problematiche ancora più critiche se modifici il Nome
        component.removeObject(csiType(), ID);
        csiSezioneTracciato s = elem.addSezioneTracciato(P, L, nv);
        if (s != null)
          s.Nome = N;
      }
    }

    #region Comandi
    /// <summary>
    /// Column sets for the data-edit grid: mode 0 lists geometry, elevations and areas, mode 1
    /// lists descriptive fields and the three reference elevations.
    /// </summary>
    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
      if (ac.cmd == (int)selbeZa.commandType.CMD_DATAEDIT || ac.cmd == (int)selbeZa.commandType.CMD_DATA2CAD)
      {
        if (ac.mode == 0)
          ac.columns = "Nome;Progressiva;QuotaTer;QuotaPrg;Larghezza;SezioneTipo;AreaScavo;AreaRiporto;Profilo;Elemento";
        else if (ac.mode == 1)
          ac.columns = "Nome;Descrizione;Profilo;Progressiva;QuotaTer;QuotaPrg;Rif1_quota;Rif2_quota;Rif3_quota;PosLivelloSuperiore";
      }
      return ac;
    }

    /// <summary>
    /// Builds the command menu keyed by title. Custom commands get cmd = actions.Count + 1 at the
    /// moment they are added, so their numbers depend on how many entries the base class returned.
    /// ExecuteAction maps a number back to its title with getCommandKey and dispatches on the title
    /// text. Dictionary.Add throws on a repeated key, so titles must differ from the base ones.
    /// </summary>
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> actions = base.getCommands();
      if (object.Equals(actions, null))
        actions = new Dictionary<string, csiActionCommand>();
      csiActionCommand ac = null;

      ac = new csiActionCommand(component, this);
      ac.cmd = (int)selbeZa.commandType.CMD_DEFAULT;
      ac.ot_type = csiType();
      ac.objID = ID;
      ac.title = "Disegna Sezione";
      ac.icon = getIcon(4);
      ac.drawmode = (int)csiDrawModes.draw_Sezioni;
      ac.bMultipleAction = false;
      ac.bCADView = true;
      ac.bDataEditView = true;
      ac.bDataListView = true;
      actions.Add(ac.title, ac);

      ac = new csiActionCommand(component, this);
      ac.cmd = actions.Count + 1;
      ac.bDataEditView = true;
      ac.bSend2obj = true;
      ac.ot_type = csiType();
      ac.objID = ID;
      ac.icon = (int)selbeZa.icons.icoTabelle;
      ac.title = "Tabella dati";
      ac.bCADView = true;
      actions.Add(ac.title, ac);

      ac = new csiActionCommand(component, this);
      ac.cmd = actions.Count + 1;
      ac.bDataListView = true;
      ac.bSend2obj = true;
      ac.ot_type = csiType();
      ac.objID = ID;
      ac.icon = 1078;
      ac.title = "Aggiorna altimetria";
      ac.bDataListView = true;
      ac.bNoObjAction = true;
      actions.Add(ac.title, ac);

      // The excavation-parameters entry appears only for a conduit that has an excavation
      // typology, and it opens that typology object rather than this section.
      elem = getElemento();
      if (elem != null && elem.csiType() == (int)csiTipo.csiTypes.csiCondotta)
      {
        csiEMTrasporto emt = (csiEMTrasporto)elem;
        if (!object.Equals(emt, null) && !object.Equals(emt.getTipologiaScavo(), null))
        {
          ac = new csiActionCommand(component, this);
          ac.cmd = (int)selbeZa.commandType.CMD_OPEN;
          ac.ot_type = (int)csiTipo.csiTypes.csiTipologia_scavo;
          ac.objID = emt.getTipologiaScavo().ID;
          ac.icon = 1110;
          ac.bDataEditView = true;
          ac.bCADView = true;
          ac.title = "Parametri sezione tipo scavo";
          ac.bMultipleAction = false;
          actions.Add(ac.title, ac);
        }
      }

      ac = new csiActionCommand(component, this);
      ac.cmd = (int)selbeZa.commandType.CMD_OPEN_STRINGLIST;
      ac.ot_type = csiType();
      ac.objID = ID;
      ac.icon = (int)selbeZa.icons.icoTabelle;
      ac.title = "Modifica forma da coordinate";
      ac.text = "metri";
      ac.bMultipleAction = false;
      actions.Add(ac.title, ac);

      ac = new csiActionCommand(component, this);
      ac.bSend2obj = true;
      ac.cmd = actions.Count + 1;
      ac.ot_type = csiType();
      ac.objID = ID;
      ac.title = "Infittisci i vertici";
      ac.bRefreshView = false;
      actions.Add(ac.title, ac);

      ac = new csiActionCommand(component, this);
      ac.bSend2obj = true;
      ac.cmd = actions.Count + 1;
      ac.bRefreshView = false;
      ac.ot_type = csiType();
      ac.objID = ID;
      ac.title = "Crea punti topografici da vertici";
      ac.bRefreshView = false;
      actions.Add(ac.title, ac);

      // "Sezione stradale" requires the extension to be exactly "road", while "Riferimenti" below
      // is dropped whenever the extension merely contains "road".
      if (getExt().Equals("road"))
      {
        ac = new csiActionCommand(component, this);
        ac.bSend2obj = true;
        ac.cmd = actions.Count + 1;
        ac.ot_type = csiType();
        ac.objID = ID;
        ac.title = "Sezione stradale";
        ac.icon = 1329;
        ac.bDataEditView = true;
        ac.bCADView = true;
        actions.Add(ac.title, ac);
      }

      if(!getExt().Contains("road"))
      {
        ac = new csiActionCommand(component, this);
        ac.cmd = (int)selbeZa.commandType.CMD_EDIT;
        ac.bRO = true;
        ac.ot_type = csiType();
        ac.objID = ID;
        ac.mode = (int)edsEditModes.edsEditMode.Coords;
        ac.title = "Riferimenti";
        ac.icon = 460;
        ac.icon = getIcon(4);
        ac.bDataListView = true;
        ac.bListAction = true;
        ac.bNoObjAction = true;
        actions.Add(ac.title, ac);
      }

      return actions;
    }
    /// <summary>
    /// Hides "Sezione stradale" in plan view, and in section view disables commands that do not
    /// apply to an already drawn section. Everything else stays enabled.
    /// </summary>
    public override bool isEnabledCommand(string title, csiDrawMode mode)
    {
      if (mode.drawmode == (int)csiDrawModes.draw_Planimetria && title.Equals("Sezione stradale"))
      {
        return false;
      }
      else if (mode.drawmode == (int)csiDrawModes.draw_Sezioni)
      {
        if (title.Equals("Dividi")) return false;
        if (title.Equals("Tipologia")) return false;
        if (title.Equals("Disegna Sezione")) return false;
        if (title.Equals("Etichette")) return false;
        if (title.Equals("Aggiorna")) return false;
      }
      return true;
    }
    /// <summary>
    /// Dispatches on the title resolved from the action number, using prefix or substring tests:
    /// "Tabella dati" starts with "Tabella", and "Aggiorna altimetria" contains "altimetria".
    /// Anything not matched goes to the base class.
    /// </summary>
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      string cmd = component.getCommandKey(getCommands(), action);
      if (cmd.StartsWith("Tabella"))
      {
        // The table is rebuilt from the stored coords, and edits are written back only when the
        // dialog reports confirmation.
        _data = createData();
        loadData(_data);
        if (csiActionCommand.ShowDataSheet(component, this, "Dati sezione", _data, null, csiType(), ID))
          saveData(_data);
        return true;
      }
      else if (cmd.Contains("altimetria"))
      {
        // Elevations are refreshed before the areas; updateAree covers every section in the
        // component, not just this one.
        updateAltimetria();
        updateAree(component);
        return true;
      }
      else if (cmd.StartsWith("Crea punti"))
      {
        makePoints(this);
        return true;
      }
      else if (cmd.Equals("Infittisci i vertici"))
      {
        expandVertex(this);
        redraw();
        return true;
      }
      else if (cmd.Equals("Sezione stradale"))
      {
        csiActionCommand.ShowDataEdit(component, this, (int)csiTipo.csiTypes.csiSezioneStradale, SezioneTipo); //BUILD #143 lancia il DataEdit
        return true;
      }
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }

    /// <summary>
    /// Returns the first section whose LocalProg equals prog to two decimals and whose Link either
    /// equals linkElemento or points to an alignment element whose Elemento matches that element's
    /// link name. Sections with an empty Link are skipped.
    /// </summary>
    public static csiSezioneTracciato find(csiComponent component, string linkElemento, double prog)
    {
      foreach(csiObject sez in component.getObjects((int)csiTipo.csiTypes.csiSezioneTracciato))
      {
        if(Math.Round(sez.getVarD("LocalProg"), 2) == Math.Round(prog, 2) && !sez.Link.Equals(""))
        {
          csiObject elem = csiObjectLink.getCsiObject(component, linkElemento);
          csiObject et = csiObjectLink.getCsiObject(component, sez.Link);
          if (linkElemento.Equals(sez.Link))
            return (csiSezioneTracciato)sez;
          else if(et.csiType() == (int)csiTipo.csiTypes.csiElementoTracciato && ((csiElementoTracciato)et).Elemento.Equals(elem.getLinkName()))
            return (csiSezioneTracciato)sez;
        }
      }
      return null;
    }
    /// <summary>
    /// Range form of find: both ends are inclusive after rounding to two decimals, and all matches
    /// are returned in component order.
    /// </summary>
    public static csiObject[] find(csiComponent component, string linkElemento, double progIni, double progEnd)
    {
      List<csiObject> res = new List<csiObject>();
      foreach (csiObject sez in component.getObjects((int)csiTipo.csiTypes.csiSezioneTracciato))
      {
        double prog = Math.Round(sez.getVarD("LocalProg"), 2);
        if (prog >= Math.Round(progIni, 2) && prog <= Math.Round(progEnd, 2) && !sez.Link.Equals(""))
        {
          csiObject elem = csiObjectLink.getCsiObject(component, linkElemento);
          csiObject et = csiObjectLink.getCsiObject(component, sez.Link);
          if (linkElemento.Equals(sez.Link))
            res.Add(sez);
          else if (et.csiType() == (int)csiTipo.csiTypes.csiElementoTracciato && ((csiElementoTracciato)et).Elemento.Equals(elem.getLinkName()))
            res.Add(sez);
        }
      }
      return res.ToArray();
    }

    /// <summary>
    /// For SezioneTipo, opens a picker over road cross-section types and returns the chosen name,
    /// or an empty string when nothing is picked; other variables keep their value.
    /// </summary>
    public override string find(object sender, string varname, string value)
    {
      if (varname.Equals("SezioneTipo"))
      {
        csiSezioneStradale item = (csiSezioneStradale)csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", (int)csiTipo.csiTypes.csiSezioneStradale , "", true);
        if(item != null)
          return item.Nome;
        return "";
      }
      return value;
    }

    /// <summary>
    /// Returns the first section on the given profile whose Progressiva lies in [prog - tolleranza,
    /// prog + tolleranza] after rounding; prog 100 with tolerance 0.5 accepts 99.5 to 100.5.
    /// </summary>
    public static csiObject findPNear(csiComponent component, string linkProfilo, double prog, double tolleranza)
    {
      foreach (csiObject sez in component.getObjects((int)csiTipo.csiTypes.csiSezioneTracciato, "LinkProfilo", linkProfilo))
      {
        double prgSez = Math.Round(sez.getVarD("Progressiva"), 2);
        if (prgSez >= Math.Round(prog - tolleranza, 2) && prgSez <= Math.Round(prog + tolleranza, 2))
          return sez;
      }
      return null;
    }
    /// <summary>
    /// Loads the sections of this profile sorted by Progressiva, scans from the end to find this
    /// section by link, then walks backwards and returns the first one whose variable is
    /// non-negative. Negative values count as unset. Returns null when none qualifies.
    /// </summary>
    public csiSezioneTracciato getPreviousWithQuotaRif(string varname)
    {
      csiObject[] sez = component.getObjectsFS(this.csiType(), "LinkProfilo='" + this.LinkProfilo + "'", "Progressiva");
      if (sez != null)
      {
        for (int i = sez.Length; i >= 1; i--)
          if (sez[i - 1].getLink() == this.getLink())
          {
            for (int j = i - 1; j >= 1; j--)
              if (sez[j - 1].getVarD(varname) >= 0)
              {
                return (csiSezioneTracciato)sez[j - 1];
              }
          }
      }
      return null;
    }

    /// <summary>
    /// Mirror of getPreviousWithQuotaRif: finds this section scanning forward, then returns the
    /// first later one with a non-negative value.
    /// </summary>
    public csiSezioneTracciato getNextWithQuotaRif(string varname)
    {
      csiObject[] sez = component.getObjectsFS(this.csiType(), "LinkProfilo='" + this.LinkProfilo + "'", "Progressiva");
      if (sez != null)
      {
        for (int i = 1; i <= sez.Length; i++)
          if (sez[i - 1].getLink() == this.getLink())
          {
            for (int j = i + 1; j <= sez.Length; j++)
              if (sez[j - 1].getVarD(varname) >= 0)
              {
                return (csiSezioneTracciato)sez[j - 1];
              }
          }
      }
      return null;
    }
    #endregion metodi statici
    #region Varie
    /// <summary>
    /// Metres to drawing units: at Scala 200, 10 m becomes 5. invSezX reverses it, multiplying by
    /// Scala/100.
    /// </summary>
    public double SezX(double xm)
    {
      return (xm / (Scala / 100));
    }
    public double invSezX(double xcm)
    {
      return (xcm / (100 / Scala));
    }

    /// <summary>
    /// Vertical conversion also subtracts the datum: Fondamentale 100, elevation 104 and Scala 200
    /// give 2; invSezY maps 2 back to 2*2+100 = 104.
    /// </summary>
    public double SezY(double ym)
    {
      return ((ym - Fondamentale) / (Scala / 100));
    }
    public double invSezY(double ycm)
    {
      return (ycm * (Scala / 100) + Fondamentale);
    }
    /// <summary>
    /// Point at offset x across the section: a parallel to r at distance x is intersected with the
    /// transverse line s. It depends on r and s having been set by a prior getModelloTerreno call.
    /// </summary>
    public point3D getModelPoint(double x)
    {
      retta r2 = new retta(false);
      r2.rettaParall(r, x);
      return r2.interseca2(s);
    }

    /// <summary>
    /// Resolves and caches the linked object; returns null when Link resolves to nothing.
    /// </summary>
    public csiObject getElemento()
    {
      if (elem == null)
        elem = csiObjectLink.getCsiObject(component, Link);
      return elem;
    }
    public void setLink(string Link, string LinkPos)
    {
      this.Link = Link;
      this.LinkPos = LinkPos;
    }
    #endregion Varie
    #region Gestione tabella
    /// <summary>
    /// Two columns created without a type default to string, which saveData relies on when it casts
    /// each cell to string.
    /// </summary>
    public static DataTable createData()
    {
      DataTable dt = new DataTable("Sezione");
      dt.Columns.Clear();
      dt.Columns.Add(new DataColumn("Prog"));
      dt.Columns.Add(new DataColumn("Qt"));
      return dt;
    }
    /// <summary>
    /// Fills the table with each stored point's distance from the axis point (rounded to two
    /// decimals) and its elevation. N0 is the 1-based index of the point lying on the axis, and
    /// points before it are written with negative offsets. If no point lies exactly on the axis, N0
    /// stays 0 and every offset is positive. Nothing is added when the axis point cannot be found.
    /// </summary>
    public virtual void loadData(DataTable dt)
    {
      //-------------------------------------------
      //Questo metodo deve essere separato dalla visualizzazione della tabella
      //nel form in quanto dovrà anche essere eseguito dai comandi AC_DataToClipboard e AC_DataFromClipboard
      //-------------------------------------------
      point3D pm = getPuntoAsse();

      if (pm == null)   //se è un SezioneTracciato su area temp non funziona
        return;

      int N0 = 0;
      string[] data = new string[2];
      List<point2D> pd = new List<point2D>();
      coords = loadCoords(0);
      if (coords != null)
      {
        for (int j = 1; j <= coords.Length; j++)
        {
          double dx = Math.Round(geometry.calcDist(coords[j - 1], pm), 2);
          if (dx == 0.0) N0 = j;
          pd.Add(new point2D(dx, coords[j - 1].z));
        }
      }
      for (int j = 1; j <= pd.Count; j++)
      {
        if (j < N0)
          data[0] = ExtConvert.ToString(-pd[j - 1].x);
        else
          data[0] = ExtConvert.ToString(pd[j - 1].x);
        data[1] = ExtConvert.ToString(pd[j - 1].y);
        dt.Rows.Add(data);
      }
    }
    /// <summary>
    /// Reads the table back, but only the elevation column is applied, and only when the row count
    /// equals the number of stored points. Offsets typed by the user are ignored, and the points
    /// are saved again either way.
    /// </summary>
    public virtual void saveData(DataTable dt)
    {
      point3D pm = getPuntoAsse();

      List<point2D> pt = new List<point2D>();
      coords = loadCoords(0);
      for (int j = 1; j <= dt.Rows.Count; j++)
      {
        string prog = (string)dt.Rows[j - 1][0];
        string qt = (string)dt.Rows[j - 1][1];
        point2D pd = new point2D(ExtConvert.ToDouble(prog), ExtConvert.ToDouble(qt));
        pt.Add(pd);
      }
      if (coords.Length == pt.Count)
      {
        for (int j = 1; j <= pt.Count; j++)
          coords[j - 1].z = pt[j - 1].y;
      }
      saveCoords(0, coords);
    }
    #endregion Gestione tabella

    /// <summary>
    /// Inserts the midpoint (averaged in x, y and z) between each pair of consecutive vertices, so
    /// n vertices become 2n-1; three vertices become five.
    /// </summary>
    public static void expandVertex(csiProduct elem)
    {
      List<point3D> new_coords = new List<point3D>();
      elem.coords = elem.loadCoords(0);
      double dist = elem.coords.Length;
      for (int i = 1; i <= elem.coords.Length; i++)
      {
        if (i < elem.coords.Length)
        {
          point3D P0 = elem.coords[i - 1];
          point3D P1 = elem.coords[i];
          point3D Ped = new point3D((P0.x + P1.x) / 2.0, (P0.y + P1.y) / 2.0, (P0.z + P1.z) / 2.0);
          new_coords.Add(P0);
          new_coords.Add(Ped);
        }
        else
        {
          new_coords.Add(elem.coords[i - 1]);
        }
      }
      elem.saveCoords(0, new_coords.ToArray());
    }
    /// <summary>
    /// For every vertex of the element, creates a topographic point at terrain elevation unless
    /// find returns one for that vertex with argument 1.0. Georeferenced new points are also synced
    /// to GIS. Nothing happens without a territory or with fewer than two vertices.
    /// </summary>
    public static void makePoints(csiProduct elem)
    {
      csiTerritorio ter = (csiTerritorio)elem.component.getTerritorio();
      if (ter == null) return;
      point3D[] pt = elem.loadCoords(0);
      if (pt != null && pt.Length >= 2)
        foreach (point3D p in pt)
        {
          csiPuntoTopografico pz = csiPuntoTopografico.find(elem.component, p, 1.0);
          if (pz == null)
          {
            double Ter = 0.0;
            Ter = ter.getZ(p.x, p.y, uSdM.m, false);
            point3D pzT = new point3D(p.x, p.y, Ter);
            pz = csiPuntoTopografico.add(elem.component, "", pzT);
            if (pz != null && pz.isGis())
              csiGeoreferenziazione.updateObjByCAD(elem.component, pz, pzT);
          }
        }
    }

    /// <summary>
    /// An AreaTemp section turns each stored vertex into a topographic point carrying the vertex
    /// elevation; any other type refreshes all sections of its type.
    /// </summary>
    public void updateAltimetria()
    {
      if( this.csiType() == (int)csiTipo.csiTypes.csiAreaTemp)
      {
        foreach (point3D p in this.loadCoords(0))
        {
          csiPuntoTopografico pt = csiPuntoTopografico.add(component, "", p);
          if (pt != null)
            pt.Z = p.z;
        }
      }
      else
        updateAltimetria(component, this.csiType());
    }
    /// <summary>
    /// Only sections linked to an alignment element are updated: their design and terrain
    /// elevations at LocalProg are read from the transport element behind that alignment element.
    /// </summary>
    public static void updateAltimetria(csiComponent component, int ot_type)
    {
      csiObject[] os = component.getObjects(ot_type);
      if (os != null)
        foreach (csiObject o in os)
        { 
          csiSezioneTracciato sez = (csiSezioneTracciato)o;
          csiObject elem = sez.getElemento();
          if (elem != null && elem.csiType() == (int)csiTipo.csiTypes.csiElementoTracciato)
          {
            csiEMTrasporto e = ((csiElementoTracciato)elem).getElemento();
            if (e != null)
            {
              o.setVar("QuotaPrg", e.getQuotaProgetto(sez.LocalProg) );
              o.setVar("QuotaTer", e.getQuotaTerreno(sez.LocalProg));
            }
          }
        }      
    }
    /// <summary>
    /// Resets both areas, then takes the area from the profile stretch that starts at this section
    /// (AreaIni) or, failing that, the one that ends at it (AreaEnd). A positive area is
    /// excavation, and a negative one is stored as positive fill: AreaIni -3.2 gives AreaRiporto
    /// 3.2.
    /// </summary>
    public static void updateAree(csiComponent component)
    {
      csiObject[] os = component.getObjects((int)csiTipo.csiTypes.csiSezioneTracciato);
      if (os != null)
        foreach (csiObject o in os)
        {
          csiSezioneTracciato s = (csiSezioneTracciato) o;
          s.setVar("AreaScavo", 0);
          s.setVar("AreaRiporto", 0);
          csiTrattoProfilo p = (csiTrattoProfilo)component.getObject((int)csiTipo.csiTypes.csiTrattoProfilo, "PicIni", s.Nome);
          if (p != null)
          {
            if (p.AreaIni > 0)
              s.setVar("AreaScavo", p.AreaIni);
            else
              s.setVar("AreaRiporto", -p.AreaIni);
          }
          else
          {
            p = (csiTrattoProfilo)component.getObject((int)csiTipo.csiTypes.csiTrattoProfilo, "PicEnd", s.Nome);
            if (p != null)
            {
              if (p.AreaEnd > 0)
                s.setVar("AreaScavo", p.AreaEnd);
              else
                s.setVar("AreaRiporto", -p.AreaEnd);
            }
          }
        }
    }
    /// <summary>
    /// Transport-type elements are queried through the multiline helper and alignment elements
    /// through their own getPointByProg, both at LocalProg; any other or missing element gives
    /// null.
    /// </summary>
    public point3D getPuntoAsse() //Ritorna il punto sul tracciato della sezione nella stessa quota di Qter di Elemento
    {
      csiObject elem = getElemento();
      if (elem == null) return null;
      if (elem.csiType()  == (int)csiTipo.csiTypes.csiCondotta || 
          elem.csiType() == (int)csiTipo.csiTypes.csiPozzetto || 
          elem.csiType() == (int)csiTipo.csiTypes.csiTratturo || 
          elem.csiType() == (int)csiTipo.csiTypes.csiSezione)
      {
        return csiRappresentazioneMultiLinea.getPointByProg((csiEMTrasporto)elem, LocalProg, true);
      }
      else if (elem.csiType() == (int)csiTipo.csiTypes.csiElementoTracciato)
      {
        point3D p = ((csiElementoTracciato)elem).getPointByProg(LocalProg, true);
        return p;
      }
      return null;
    }
    /// <summary>
    /// Vertex-based terrain model. The axis line r runs along segment v (from p[v-1] to p[v]) and s
    /// crosses it at its start; when v is the last vertex, the previous segment is used and s
    /// crosses at its end. 2N+1 samples are spaced Lm/N apart, and each gets its elevation from the
    /// territory. Samples whose intersection fails stay null.
    /// </summary>
    public point3D[] getModelloTerreno(int v, int N, double Lm)
    {
      if (territorio == null)
        territorio = (csiTerritorio)component.getTerritorio();
      double dx = 0;
      double dy = 0;
      point3D[] pt = new point3D[2 * N + 1];
      double dt = Lm / N;
      //---cerca punto di partenza---
      elem = getElemento();
      point3D[] p = elem.loadCoords(0);
      if (p == null)
        return null;
      foreach (point3D pv in p)
      {
        pv.x = pv.x + dx;
        pv.y = pv.y + dy;
      }
      if (v < p.Length)
      {
        r = new retta(p[v - 1], p[v], true);
        s = new retta(false);
        s.rettaPerp(r.x1, r.y1, r);
      }
      else
      {
        r = new retta(p[v - 2], p[v - 1], true);
        s = new retta(false);
        s.rettaPerp(r.x2, r.y2, r);
      }
      // Index i maps to offset -dt*(N-i+1) for i≤N, 0 for i=N+1 and +dt*(i-N-1) beyond it; with
      // N=2 and dt=5 this gives -10, -5, 0, 5, 10.
      for (int i = 1; i <= (2 * N + 1); i++)
      {
        double pos = 0.0;
        if (i <= N)
          pos = -dt * (N - (i - 1));//parti da sinistra
        else if (i > N + 1)//destra
          pos = +dt * (i - (N + 1));//parti da sinistra
        point3D P0 = getModelPoint(pos);
        if (P0 != null)
          pt[i - 1] = new point3D(P0.x, P0.y, territorio.getZ(P0.x, P0.y, uSdM.m, false));
      }
      return pt;
    }

    /// <summary>
    /// Chainage-based terrain model, chosen by the runtime type name of the element. Transport
    /// types and profile or trench elements use the tangent at prog, while alignment elements build
    /// their axis by geometry type. Each sample is a parallel to the axis at the sample offset,
    /// intersected with the transverse line, with elevation from the territory. The result is
    /// reversed before return. Returns null without an element; unmatched types return an array of
    /// nulls.
    /// </summary>
    public point3D[] getModelloTerreno(double prog, int N, double Lm)
    {
      if (territorio == null)
        territorio = (csiTerritorio)component.getTerritorio();

      point3D[] pt = new point3D[2 * N + 1];
      double dt = Lm / N;
      //---cerca punto di partenza---
      elem = getElemento();
      if (elem == null)
        return null;

      //------------------------------------------
      if (elem.GetType().Name.Equals("csiStrada") ||
          elem.GetType().Name.Equals("csiCanale") ||
          elem.GetType().Name.Equals("csiCollettoreScarico") ||
          elem.GetType().Name.Equals("csiCondotta") ||
          elem.GetType().Name.Equals("pelleTro")
          )
      {
        csiEMTrasporto emt = (csiEMTrasporto)elem;
        emt.coords = emt.loadCoords(0);
        retta tangente = csiRappresentazioneMultiLinea.getTangenteByProg(emt, prog, false);
        if (tangente != null)
        {
          point3D paxis = csiRappresentazioneMultiLinea.getPointByProg(emt, prog, false);

          s = new retta(false);
          s.rettaPerp(paxis.x, paxis.y, tangente);

          for (int i = 1; i <= (2 * N + 1); i++)
          {
            double pos = 0.0;
            if (i <= N)
              pos = -dt * (N - (i - 1));//parti da sinistra
            else if (i > N + 1)//destra
              pos = +dt * (i - (N + 1));//parti da sinistra
            retta l = new retta(false);
            l.rettaParall(tangente, pos);
            point3D P0 = l.interseca2(s);
            if (P0 != null)
              pt[i - 1] = new point3D(P0.x, P0.y, territorio.getZ(P0.x, P0.y, uSdM.m, false));
          }
        }
      }
      // This is a separate if, so the else-if for alignment elements below belongs to it, not to
      // the transport test above.
      if (elem.GetType().Name.Equals("csiProfilo") ||
          elem.GetType().Name.Equals("csiTrinceaScavo")
          )
      {
        csiProduct emt = (csiProduct)elem;
        emt.coords = emt.loadCoords(0);
        retta tangente = csiRappresentazioneMultiLinea.getTangenteByProg(emt, prog, true);
        if (tangente != null)
        {
          point3D paxis = csiRappresentazioneMultiLinea.getPointByProg(emt, prog, false);

          s = new retta(false);
          s.rettaPerp(paxis.x, paxis.y, tangente);

          for (int i = 1; i <= (2 * N + 1); i++)
          {
            double pos = 0.0;
            if (i <= N)
              pos = -dt * (N - (i - 1));//parti da sinistra
            else if (i > N + 1)//destra
              pos = +dt * (i - (N + 1));//parti da sinistra
            retta l = new retta(false);
            l.rettaParall(tangente, pos);
            point3D P0 = l.interseca2(s);
            if (P0 != null)
              pt[i - 1] = new point3D(P0.x, P0.y, territorio.getZ(P0.x, P0.y, uSdM.m, false));
          }
        }
      }
      else if (elem.GetType().Name.Equals("csiElementoTracciato"))
      {
        dt = Lm / N;
        csiElementoTracciato et = (csiElementoTracciato)(elem);
        // Straight: the axis point is the start advanced by (prog - ProgIni) along the direction
        // angle; with ProgIni 100, prog 130 and angle 0, it lies 30 m from the start in x.
        if (et.Tipo.Equals("rettifilo"))
        {
          r = new retta(et.xT1, et.yT1, et.xT2, et.yT2, true);

          double angT = geometry.calcAngle(et.xT1, et.yT1, et.xT2, et.yT2);
          s = new retta(false);
          s.rettaPerp(r.x1 + (prog - et.ProgIni) * Math.Cos(angT), r.y1 + (prog - et.ProgIni) * Math.Sin(angT), r);

          for (int i = 1; i <= (2 * N + 1); i++)
          {
            double pos = 0.0;
            if (i <= N)
              pos = -dt * (N - (i - 1));//parti da sinistra
            else if (i > N + 1)//destra
              pos = +dt * (i - (N + 1));//parti da sinistra
            retta l = new retta(false);
            l.rettaParall(r, pos);
            point3D P0 = l.interseca2(s);
            pt[i - 1] = new point3D(P0.x, P0.y, territorio.getZ(P0.x, P0.y, uSdM.m, false));
          }
        }
        else if (et.Tipo.Equals("curva circolare"))
        {
          // Circular curve: r is the radius from the centre through the axis point and t the
          // tangent there; offsets are parallels to the tangent, intersected with the radius.
          point3D pm = et.getPointByProg(prog, false);
          r = new retta(et.xC, et.yC, pm.x, pm.y, false);          
          t = new retta(false);
          t.rettaPerp(pm.x, pm.y, r);
          for (int i = 1; i <= (2 * N + 1); i++)
          {
            double pos = 0.0;
            if (i <= N)
              pos = -dt * (N - (i - 1));//parti da sinistra
            else if (i > N + 1)//destra
              pos = +dt * (i - (N + 1));//parti da sinistra
            retta l = new retta(false);
            l.rettaParall(t, pos);
            point3D P0 = l.interseca2(r);
            pt[i - 1] = new point3D(P0.x, P0.y, territorio.getZ(P0.x, P0.y, uSdM.m, false));
          }
        }
        else if (et.Tipo.Equals("clotoide"))
        {
          // Clothoid: Lp is the length from the start, or from the end when InvertX is set. tau =
          // Lp²/(2A²), so A 100 and Lp 50 give 0.125. A second point at tau + getTau()/10 gives a
          // chord used as tangent t, and r is perpendicular to it at the first point.
          double Lp = Math.Round(prog, 2) - Math.Round(et.ProgIni, 2);
          if (et.InvertX)
            Lp = Math.Round(et.ProgIni + et.Lunghezza, 2) - Math.Round(prog, 2);

          Clotoide cp = new Clotoide(et.A, et.Raggio);
          SistemaRiferimento2D sr = new SistemaRiferimento2D(et.xT1, et.yT1, et.alfaC, false, false);
          double tau = Lp * Lp / (2 * et.A * et.A);
          cp.calc(tau, 10, et.InvertY);
          point2D p0 = new point2D(cp.P.x, cp.P.y);
          sr.Local2Global(p0);
          cp.calc(tau + cp.getTau() / 10, 10, et.InvertY);
          point2D p1 = new point2D(cp.P.x, cp.P.y);
          sr.Local2Global(p1);
          t = new retta(p0, p1, false);

          r = retta.createPerp(new point3D(p0.x, p0.y, 0), t);

          for (int i = 1; i <= (2 * N + 1); i++)
          {
            double pos = 0.0;
            if (i <= N)
              pos = -dt * (N - (i - 1));//parti da sinistra
            else if (i > N + 1)//destra
              pos = +dt * (i - (N + 1));//parti da sinistra
            retta l = new retta(false);
            l.rettaParall(t, pos);
            point3D P0 = l.interseca2(r);
            pt[i - 1] = new point3D(P0.x, P0.y, territorio.getZ(P0.x, P0.y, uSdM.m, false));
          }
        }
      }
      // Reversed so index 0 is the positive-offset end, the order that the add methods store.
      List<point3D> ret = new List<point3D>(pt);
      ret.Reverse();
      return ret.ToArray();
    }
    /// <summary>
    /// Returns (offset, elevation) pairs, multiplied by 100 for centimetre units. With zero or one
    /// stored point, it samples the terrain model at uniform offsets across Larghezza. Otherwise it
    /// measures each stored point's distance from the middle stored point and reads a fresh terrain
    /// elevation rather than the stored z. Points before the on-axis point get negative offsets. In
    /// centimetre mode the loaded coords are scaled in place.
    /// </summary>
    public virtual point2D[] getProfiloTerreno(uSdM_L ux, uSdM_L uz)
    {
      double mx = 1;
      double mz = 1;
      if (ux == uSdM_L.cm)
        mx = 100;
      if (uz == uSdM_L.cm)
        mz = 100;
      coords = loadCoords(0);
      if (coords == null || coords.Length == 1) //Deriva dal modello terreno
      {
        mTerreno = getModelloTerreno(LocalProg, N, Larghezza / 2);
        if (object.Equals(mTerreno, null))
          return null;
        pTerreno = new point2D[mTerreno.Length];
        // Uniform spacing: Larghezza 20 with N=2 gives 5 m between samples.
        double dx = Larghezza / (2 * N);

        for (int i = 1; i <= pTerreno.Length; i++)
        {
          double pos = 0.0;
          if (i <= N)
            pos = -dx * (N - (i - 1));//parti da sinistra
          else if (i > N + 1)//destra
            pos = +dx * (i - (N + 1));//parti da sinistra
          pTerreno[i - 1] = new point2D(pos * mx, mTerreno[i - 1].z * mz);
        }
      }
      else //Deriva dalle coordinate salvate
      {
        checkTerritorio();
        int N0 = 0;
        if (ux == uSdM_L.cm)
        {
          foreach (point3D p in coords)
          {
            p.x = p.x * 100;
            p.y = p.y * 100;
          }
        }
        // The middle element is treated as the axis: index 2 of five points, index 3 of six.
        point3D par = coords[coords.Length / 2]; //questa è la posizione del tracciato
        pTerreno = new point2D[coords.Length];
        uSdM um = uSdM.m;
        if (ux == uSdM_L.cm) um = uSdM.cm;
        //Trova il punto zero
        for (int i = 1; i <= coords.Length; i++)
        {
          double dx = Math.Round(geometry.calcDist(par, coords[i - 1]), 2);
          if (dx == 0.0) N0 = i;
          double dz = territorio.getZ(coords[i - 1].x, coords[i - 1].y, um, false);
          if (uz == uSdM_L.cm)
            dz *= 100;
          pTerreno[i - 1] = new point2D(dx, dz);
        }
        if (N0 > 0)
        {
          for (int j = 1; j < N0; j++)
            pTerreno[j - 1].x = pTerreno[j - 1].x * (-1);
        }
      }

      return pTerreno;
    }
    /// <summary>
    /// With a static profile set, steps to the section at the next pic's chainage on the same
    /// LinkET; falls back to the base ordering when there is no pic or section.
    /// </summary>
    public override csiObject getNext()
    {
      if(profilo != null)
      {
        csiProfilo.dataPic pic = profilo.getNextPic(LocalProg);
        if(pic != null)
        {
          csiSezioneTracciato sez = find(component, LinkET, pic.Progressiva);
          if (sez != null)
            return sez;
        }
      }
      return base.getNext();
    }
    public override csiObject getPrevious()
    {
      if (profilo != null)
      {
        csiProfilo.dataPic pic = profilo.getPreviousPic(LocalProg);
        if (pic != null)
        {
          csiSezioneTracciato sez = find(component, LinkET, pic.Progressiva);
          if (sez != null)
            return sez;
        }
      }
      return base.getPrevious();
    }
    /// <summary>
    /// Only when at most one section of this type exists: the stored section at index 1 is reused
    /// and its Progressiva is overwritten with the first pic's value, so one object is moved from
    /// pic to pic. getLast does the same with the last pic.
    /// </summary>
    public override csiObject getFirst()
    {
      if (profilo != null && component.getDataCount(csiType()) <= 1)
      {
        csiProfilo.dataPic pic = profilo.getFirstPic(LocalProg);
        if (pic != null)
        {
          csiSezioneTracciato sez = (csiSezioneTracciato)component.getObject(csiType(), 1);
          if (!object.Equals(sez, null) )
          {
            sez.Progressiva = pic.Progressiva;
            return sez;
          }
        }
      }
      return base.getFirst();
    }
    public override csiObject getLast()
    {
      if (profilo != null && component.getDataCount(csiType()) <= 1)
      {
        csiProfilo.dataPic pic = profilo.getLastPic(LocalProg);
        if (pic != null)
        {
          csiSezioneTracciato sez = (csiSezioneTracciato)component.getObject(csiType(), 1);
          if (!object.Equals(sez, null))
          {
            sez.Progressiva = pic.Progressiva;
            return sez;
          }
        }
      }
      return base.getLast();
    }

    //
    // Properties 
    //
    #region cat(A) Generali

    [Category("A) Generale"), Description("Descrizione"), Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(edsMultilineStringConverter))]
    public string Descrizione
    {
      get { return getVarS("Descrizione"); }
      set { setVar("Descrizione", value); }
    }

    [Browsable(false)]
    public string LinkProfilo
    {
      get { return getVarS("LinkProfilo"); }
    }
    [Browsable(false)]
    public string LinkET
    {
      // Link to the element the section was created on; onMove and getNext/getPrevious use it,
      // while drawing uses Link.
      get { return getVarS("LinkET"); }
      set { setVar("LinkET", value); }
    }
    [Category("A) Generale"), Description("Profilo")]
    public string Profilo
    {
      // The getter writes the resolved profile name (or "(non assegnato)") into the row each time
      // it is read.
      get {
        csiObject obj = csiObjectLink.getCsiObject(component, LinkProfilo);
        if (obj != null)
          return setVarS("Profilo", obj.getVarS("Nome"));
        return setVarS("Profilo", "(non assegnato)");
      }
    }
    [Category("A) Generale"), Description("Elemento")]
    public string Elemento
    {
      get
      {
        csiObject obj = csiObjectLink.getCsiObject(component, LinkET);
        if (obj != null)
          return setVarS("Elemento", obj.getVarS("Nome"));
        return setVarS("Elemento", "(non assegnato)");
      }
    }    
    [Category("A) Generale"), Description("Progressiva rispetto al tracciato")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Progressiva
    {
      // draw positions the section by Progressiva, while axis lookup, terrain models and
      // elevations use LocalProg; both add methods set them equal.
      get { return getVarD("Progressiva"); }
      set { setVar("Progressiva", value); }
    }
    [Category("A) Generale"), Description("Progressiva locale"), DisplayName("Progressiva locale")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double LocalProg
    {
      get { return getVarD("LocalProg"); }
      set { setVar("LocalProg", value); }
    }
    [Category("A) Generale"), Description("Quota del terreno in asse"), DisplayName("Quota terreno")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double QuotaTer
    {
      // Read-only here; updateAltimetria writes it through setVar. QuotaPrg below works the same
      // way.
      get { return getVarD("QuotaTer"); }
    }
    [Category("A) Generale"), Description("Quota del progetto in asse"), DisplayName("Quota progetto")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double QuotaPrg
    {
      get { return getVarD("QuotaPrg"); }
    }
    [Category("A) Generale"), Description("Sezione tipo"), DisplayName("Sezione tipo")]
    [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string SezioneTipo
    {
      get { return getVarS("SezioneTipo"); }
      set { setVar("SezioneTipo", value); }
    }
    [Category("A) Generale"), Description("Scala distanze")]
    public double Scala
    {
      // A stored 0 is replaced by 200 on read, so SezX and SezY never divide by zero through this
      // property.
      get {
        if (getVarD("Scala") == 0.0)
          setVar("Scala", 200);
        return getVarD("Scala"); }
      set { setVar("Scala", value); }
    }
    [Category("A) Generale"), Description("Fondamentale")]
    public double Fondamentale
    {
      get { return getVarD("Fondamentale"); }
      set { setVar("Fondamentale", value); }
    }
    [Category("A) Generale"), Description("Larghezza della fascia trasversale")]
    public double Larghezza
    {
      get { return getVarD("Larghezza"); }
      set { setVar("Larghezza", value); }
    }
    [SdM(uSdM.mc, uSdM.mc)]
    [Category("A) Generale"), Description("Area di scavo"), DisplayName("Scavo")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double AreaScavo
    {
      // Written only by updateAree; AreaRiporto holds fill as a positive number.
      get { return getVarD("AreaScavo"); }
    }
    [SdM(uSdM.mc, uSdM.mc)]
    [Category("A) Generale"), Description("Area di riporto"), DisplayName("Riporto")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double AreaRiporto
    {
      get { return getVarD("AreaRiporto"); }
    }
    [Category("A) Generale"), Description("Posizione del livello superiore"), DisplayName("Posizione del livello superiore")]
    [TypeConverter(typeof(objStringConverter))]
    public string PosLivelloSuperiore
    {
      get
      {
        // Returns the stored value checked by getCheckString with "Terreno" as default;
        // drawSezione uses it to choose the upper level of the excavation.
        return getCheckString("PosLivelloSuperiore", _ListofPosLivelloSuperiore[0]);
      }
      set { setVar("PosLivelloSuperiore", value); }
    }
    #endregion

    #region cat(R1) Riferimenti Progetto
    [Description("Scostamento del riferimento1"), Category(catRif1), DisplayName("Scostamento")]
    public double Rif1_scostamento
    {
      get { return getVarD("Rif1_scostamento"); }
      set { setVar("Rif1_scostamento", value); }
    }
    [Description("Quota del riferimento1"), Category(catRif1), DisplayName("Quota")]
    [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public double Rif1_quota
    {
      get { return getVarD("Rif1_quota"); }
      set { setVar("Rif1_quota", value); }
    }
    [Description("Stile"), Category(catRif1), DisplayName("Stile")]
    [TypeConverter(typeof(objStringConverter))]
    public string Rif1_stile
    {
      get
      {
        // Refreshes the shared style list on every read and defaults to its first entry; "(non
        // assegnato)" with no styles tells drawRiferimenti to skip this reference.
        _ListofStili = getStili();
        if (_ListofStili != null)
          return getCheckString("Rif1_stile", _ListofStili[0]);
        return "(non assegnato)";
      }
      set { setVar("Rif1_stile", value); }
    }
    [Description("Scostamento del riferimento2"), Category(catRif2), DisplayName("Scostamento")]
    public double Rif2_scostamento
    {
      get { return getVarD("Rif2_scostamento"); }
      set { setVar("Rif2_scostamento", value); }
    }
    [Description("Quota del riferimento2"), Category(catRif2), DisplayName("Quota")]
    [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public double Rif2_quota
    {
      get { return getVarD("Rif2_quota"); }
      set { setVar("Rif2_quota", value); }
    }
    [Description("Stile"), Category(catRif2), DisplayName("Stile")]
    [TypeConverter(typeof(objStringConverter))]
    public string Rif2_stile
    {
      get
      {
        _ListofStili = getStili();
        if (_ListofStili != null)
          return getCheckString("Rif2_stile", _ListofStili[0]);
        return "(non assegnato)";
      }
      set { setVar("Rif2_stile", value); }
    }
    [Description("Scostamento del riferimento3"), Category(catRif3), DisplayName("Scostamento")]
    public double Rif3_scostamento
    {
      get { return getVarD("Rif3_scostamento"); }
      set { setVar("Rif3_scostamento", value); }
    }
    [Description("Quota del riferimento3"), Category(catRif3), DisplayName("Quota")]
    [Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public double Rif3_quota
    {
      get { return getVarD("Rif3_quota"); }
      set { setVar("Rif3_quota", value); }
    }
    [Description("Stile"), Category(catRif3), DisplayName("Stile")]
    [TypeConverter(typeof(objStringConverter))]
    public string Rif3_stile
    {
      get
      {
        _ListofStili = getStili();
        if (_ListofStili != null)
          return getCheckString("Rif3_stile", _ListofStili[0]);
        return "(non assegnato)";
      }
      set { setVar("Rif3_stile", value); }
    }
    #endregion

    #region cat(X) Montaggio
    [Category(catMontaggio), DisplayName("Nascondi cartiglio"), Description("Nascondi cartiglio")]
    [TypeConverter(typeof(edsBooleanConverter))]
    public bool HideCartiglio
    {
      // Suppresses the title block and the value rows written by drawTerreno and drawProgetto.
      get { return getVarB("HideCartiglio"); }
      set { setVar("HideCartiglio", value); }
    }
    #endregion
    #region cat(X) Montaggio
    [Category(catMontaggio), DisplayName("Nascondi terreno"), Description("Nascondi terreno")]
    [TypeConverter(typeof(edsBooleanConverter))]
    public bool HideTerreno
    {
      // When set, drawSezione skips drawTerreno, so pTerreno keeps its previous value, or null,
      // which leaves the block width at 20.
      get { return getVarB("HideTerreno"); }
      set { setVar("HideTerreno", value); }
    }
    #endregion
    #region csiObject
    #region Disegno
    /// <summary>
    /// Draws on the section's layer and restores the previous layer at the end. Three independent
    /// tests pick the path: pipe-like elements at non-negative Progressiva (trails at any
    /// Progressiva); land or archive elements at non-negative Progressiva; and alignment elements.
    /// Each path fills pto/qto and then draws plan or section according to the draw mode.
    /// </summary>
    public override void draw(csiDrawMode mode)
    {
      component.getDrawObject(mode.view);
      string layer = getLayerName(mode);
      mode.view.addLayer(layer, csiColor.foreground, 0, true);
      string ly = mode.view.changeLayer(layer);
      territorio = (csiTerritorio)component.getObject((int)csiTipo.csiTypes.csiTerritorio, 1);
      elem = csiObjectLink.getCsiObject(component, Link);
      if (elem == null)
        return;
      if (((Progressiva >= 0.0) && (elem.csiType() == (int)csiTipo.csiTypes.csiCondotta || elem.csiType() == (int)csiTipo.csiTypes.csiPozzetto || elem.csiType() == (int)csiTipo.csiTypes.csiSifone || elem.csiType() == (int)csiTipo.csiTypes.csiSezione)) || elem.csiType() == (int)csiTipo.csiTypes.csiTratturo)
      {
        if (!LinkPos.Equals(""))
          v = Convert.ToInt16(LinkPos);
        csiEMTrasporto e = ( csiEMTrasporto) elem;
        e.coords = elem.loadCoords(mode.drawmode);
        // pto starts as the plan point at Progressiva, qto copies it with terrain elevation, and
        // pto then takes the design elevation.
        pto = csiRappresentazioneMultiLinea.getPointByProg(e, Progressiva, false);
        qto = new point3D(pto.x, pto.y, territorio.getZ(pto.x, pto.y, uSdM.m, false));
        pto.z = e.getQuotaProgettoTracciato(Progressiva);
        if (mode.drawmode == (int)csiDrawModes.draw_Planimetria)
        {
          drawPianta(mode);
        }
        else if (mode.drawmode == (int)csiDrawModes.draw_Sezioni)
        {
          drawSezione(mode);
        }
      }
      if (Progressiva >= 0.0)
      {
        if (elem.csiType() == (int)csiTipo.csiTypes.csiSedime ||
          elem.csiType() == (int)csiTipo.csiTypes.csiArchivio)
        {
          if (!LinkPos.Equals(""))
            v = Convert.ToInt16(LinkPos);
          csiProduct e = (csiProduct)elem;
          e.coords = elem.loadCoords(mode.drawmode);
          pto = csiRappresentazioneMultiLinea.getPointByProg(e, Progressiva, false);
          qto = new point3D(pto.x, pto.y, territorio.getZ(pto.x, pto.y, uSdM.m, false));
          pto.z = qto.z;
          if (mode.drawmode == (int)csiDrawModes.draw_Planimetria) //se è una sezione creata da un raccordo va bene sempre planimetria
          {
            drawPianta(mode);
          }
          else if (mode.drawmode == (int)csiDrawModes.draw_Sezioni)
          {
            drawSezione(mode);
          }
        }
      }
      // Alignment sections draw their stored polyline in plan; in section view they draw terrain,
      // title block and design without the Hide flags.
      if (elem.csiType() == (int) csiTipo.csiTypes.csiElementoTracciato)
      {
        csiElementoTracciato et = (csiElementoTracciato)(elem);
        pto = new point3D(getX(0), getY(0));
        qto = new point3D(pto.x, pto.y, territorio.getZ(pto.x, pto.y, uSdM.m, false));
        pto.z = qto.z;
        if (mode.drawmode == (int)csiDrawModes.draw_Planimetria)
        {
          coords = loadCoords(0);
          if (coords != null)
          {
            mode.view.setTooltip(getTooltip(mode));
            mode.view.setLink(getLink());
            mode.cadView().polyline3DStart(csiColor.foreground, "", coords.Length);
            foreach (point3D p in coords)
              mode.cadView().polyline3DAdd(p.x, p.y, p.z);
            mode.cadView().polyline3DEnd(false);
          }
        }
        else if (mode.drawmode == (int)csiDrawModes.draw_Sezioni)
        {
          drawTerreno(mode);

          // Block width is the span of the sampled offsets: -10 to 10 gives 20.
          double SezL = 20.0;
          if (pTerreno != null)
            SezL = pTerreno[pTerreno.Length - 1].x - pTerreno[0].x;

          drawCartiglio(mode, SezL);

          drawProgetto(mode);
        }
      }
      mode.view.changeLayer(ly);
      
    }
    

    /// <summary>
    /// Plan symbol: the stored polyline in the style's plan colour (foreground without a style),
    /// with the name at the first point in 1.0-high text.
    /// </summary>
    private void drawPianta(csiDrawMode mode)
    {
      csiColor col = csiColor.foreground;
      csiStile stl = component.getStile(Stile);
      double h = 1.0;
      if (stl != null)
      {
        col = stl.ColoreLineaPianta;
      }
      coords = loadCoords(mode.drawmode);
      if (coords != null)
      {
        mode.cadView().setColor(col);
        mode.view.setTooltip(getTooltip(mode));
        mode.view.setLink(getLink());
        mode.cadView().polyline3DStart(col, "", coords.Length);
        foreach (point3D p in coords)
        {
          mode.cadView().polyline3DAdd(p.x, p.y, p.z);
        }
        mode.cadView().polyline3DEnd(false);
        mode.view.setLink(getLink());
        mode.cadView().addText(coords[0].x, coords[0].y, Nome, h);
        mode.cadView().setColor(csiColor.foreground);
      }
    }
    /// <summary>
    /// Order matters: drawTerreno fills pTerreno, which sets the title block width and is handed to
    /// drawProgetto. A Larghezza of 0 is replaced by 20 and stored. For elements other than
    /// conduits and trails, mode.rif.z carries the chosen upper level (terrain or a reference
    /// elevation) into drawSezioneScavo.
    /// </summary>
    private void drawSezione(csiDrawMode mode)
    {
      if (Larghezza == 0)
        Larghezza = 20.0;
      //-----------------------
      if (!HideTerreno)
        drawTerreno(mode);
      //-----------------------
      double SezL = 20.0;
      if (pTerreno != null)
        SezL = pTerreno[pTerreno.Length-1].x - pTerreno[0].x;

      if (!HideCartiglio)
        drawCartiglio(mode, SezL);

      //-----------------------
      drawProgetto(mode);

      //solo se non è una condotta
      if (elem.csiType() != (int)csiTipo.csiTypes.csiCondotta && elem.csiType() != (int)csiTipo.csiTypes.csiTratturo)
      {
        csiEMTIInterrato interrato = (csiEMTIInterrato)elem;

        mode.rif = new csiRifInfo(0, 0, 0, 1, 0);

        if (PosLivelloSuperiore.Equals("Terreno"))
          mode.rif.z = interrato.getQuotaTerreno(LocalProg);
        else if (PosLivelloSuperiore.Equals("Riferimento 1"))
          mode.rif.z = Rif1_quota;
        else if (PosLivelloSuperiore.Equals("Riferimento 2"))
          mode.rif.z = Rif2_quota;
        else if (PosLivelloSuperiore.Equals("Riferimento 3"))
          mode.rif.z = Rif3_quota;

        drawSezioneScavo(mode);
      }

      //-----------------------
      drawRiferimenti(mode);
    }
    
    /// <summary>
    /// Draws the terrain line in green in drawing units, then a vertical line from y 0 (the datum)
    /// up to each sample. Unless the block is hidden, it writes rotated offsets in the first row,
    /// rotated elevations in the third row, and unrotated spacings in the second.
    /// </summary>
    public void drawTerreno(csiDrawMode mode)
    {
      pTerreno = getProfiloTerreno(uSdM_L.m, uSdM_L.m);
      if (pTerreno == null)
        return;

      IEdsCADView cad = mode.cadView();
      cad.setColor(csiColor.green);
      cad.setLink(csiType(), 1);
      cad.polyline3DStart(csiColor.green, "VUOTO", pTerreno.Length);
      for(int i = 1; i <= pTerreno.Length; i++)
        cad.polyline3DAdd(SezX(pTerreno[i - 1].x), SezY(pTerreno[i - 1].y), 0);
      cad.polyline3DEnd(false);
      cad.setColor(csiColor.foreground);
      for (int i = 1; i <= pTerreno.Length; i++)
        cad.addLine(SezX(pTerreno[i - 1].x), 0, SezX(pTerreno[i - 1].x), SezY(pTerreno[i - 1].y));

      if (!HideCartiglio)
      {
        cad.setRotation(90);
        for (int i = 1; i <= pTerreno.Length; i++)
        {
          cad.addText(SezX(pTerreno[i - 1].x), -hCrt + hCar, pTerreno[i - 1].x.ToString("0.00"), hCar);
          cad.addText(SezX(pTerreno[i - 1].x), -hCrt * 3 + hCar, pTerreno[i - 1].y.ToString("0.00"), hCar);
          if (i < pTerreno.Length)
          {
            cad.addLine(SezX(pTerreno[i - 1].x), -hCrt * 2, SezX(pTerreno[i - 1].x), -hCrt);
            cad.addLine(SezX(pTerreno[i].x), -hCrt * 2, SezX(pTerreno[i].x), -hCrt);
          }
        }
        cad.setRotation(0);

        for (int i = 1; i <= pTerreno.Length; i++)
        {
          if (i < pTerreno.Length)
            cad.addText(SezX((pTerreno[i - 1].x + pTerreno[i].x) / 2), -hCrt * 1.5 - hCar, (pTerreno[i].x - pTerreno[i-1].x).ToString("0.00"), hCar);
        }
      }
    }
    /// <summary>
    /// Draws the block below the section. x0 and x1 are the half-widths in drawing units, extended
    /// by LIniCrt for labels. At Scala 200 and SezL 20, x0=-5 and x1=5, so the rectangle starts at
    /// -10 and is 20 wide. AreaTemp sections start at 0 instead of being centred.
    /// </summary>
    public void drawCartiglio(csiDrawMode mode, double SezL) //LL.LL = larghezza della sezione in metri
    {
      double x0 = -SezX(SezL / 2);
      double x1 = SezX(SezL / 2);
      double ll = SezX(SezL);
      if(csiType() == (int) csiTipo.csiTypes.csiAreaTemp)
      {
        x0 = -SezX(0);
        x1 = SezX(SezL);
        ll = SezX(SezL);
      }


      // Four rows of 1.5 give 6; the road layout adds a "QUOTE FONDO PROGETTO" row, so its height
      // becomes 7.5.
      HCrt = 6;  //blocco a 6cm come Primus
      if (getExt().Equals("road"))
        HCrt = 7.5;

      IEdsCADView cad = mode.cadView();
      cad.setLink(csiType(), 1);
      cad.addRectangle(csiColor.foreground, "VUOTO", x0 - LIniCrt, -HCrt, 2 * LIniCrt + ll, HCrt, 0);
      cad.addLine(x0 - LIniCrt, -hCrt * 1, x1 + LIniCrt, -hCrt * 1);
      cad.addLine(x0 - LIniCrt, -hCrt * 2, x1 + LIniCrt, -hCrt * 2);
      cad.addLine(x0 - LIniCrt, -hCrt * 3, x1 + LIniCrt, -hCrt * 3);
      if (getExt().Equals("road"))
      {
        cad.addLine(x0 - LIniCrt, -hCrt * 4, x1 + LIniCrt, -hCrt * 4);
        cad.addLine(x0 - LIniCrt, -hCrt * 5, x1 + LIniCrt, -hCrt * 5);
      }

      cad.addText(x0 - LIniCrt, -hCrt + hCar, "PROGRESSIVE", hCar);
      cad.addText(x0 - LIniCrt, -hCrt * 2 + hCar, "DISTANZE", hCar);
      cad.addText(x0 - LIniCrt, -hCrt * 3 + hCar, "QUOTE TERRENO", hCar);
      if (!getExt().Equals("road"))
        cad.addText(x0 - LIniCrt, -hCrt * 4 + hCar, "QUOTE PROGETTO", hCar);
      else
      {
        cad.addText(x0 - LIniCrt, -hCrt * 4 + hCar, "QUOTE PROGETTO", hCar);
        cad.addText(x0 - LIniCrt, -hCrt * 5 + hCar, "QUOTE FONDO PROGETTO", hCar);
      }

      string str = "";
      cad.setTextJustify(csiCADInterface.HTextJustifyStyle.def, csiCADInterface.VTextJustifyStyle.def);
      // Header lines stack above y 0 at odd multiples of hCar on the left, while the areas are
      // right-aligned at the block's right edge.
      str = "FONDAMENTALE " + Fondamentale.ToString("0.00");
      cad.addText(x0 - LIniCrt, hCar * 1, str, hCar);
      str = "SCALA 1/" + Scala.ToString("#.##");
      cad.addText(x0 - LIniCrt, hCar * 3, str, hCar);
      cad.addText(x0 - LIniCrt, hCar * 5, "PROGRESSIVA: " + ExtConvert.ToString(Progressiva), hCar);
      cad.addText(x0 - LIniCrt, hCar * 7, "SEZIONE: " + Nome, hCar);

      cad.setTextJustify(csiCADInterface.HTextJustifyStyle.right, csiCADInterface.VTextJustifyStyle.def);
      cad.addText(x1 + LIniCrt, hCar * 3 + hCar, "AREA SCAVO: " + ExtConvert.ToString(AreaScavo), hCar);
      cad.addText(x1 + LIniCrt, hCar * 1 + hCar, "AREA RIPORTO: " + ExtConvert.ToString(AreaRiporto), hCar);

      cad.setTextJustify(csiCADInterface.HTextJustifyStyle.def, csiCADInterface.VTextJustifyStyle.def);
    }
    /// <summary>
    /// Delegates the design section to the transport element, passing the frame from getChildRif,
    /// LocalProg, the design elevation, the terrain samples and SezioneTipo. Unless the block is
    /// hidden, it writes the returned y values rotated in row 4, or row 5 for road. For road it
    /// also writes qf in row 4 at the fifth returned point, pts[4].
    /// </summary>
    public void drawProgetto(csiDrawMode mode)
    {
      point3D[] pts = null;
      double qf = 0.0;
      if (elem.csiType() == (int)csiTipo.csiTypes.csiCondotta || elem.csiType() == (int)csiTipo.csiTypes.csiPozzetto || elem.csiType() == (int)csiTipo.csiTypes.csiSifone || elem.csiType() == (int)csiTipo.csiTypes.csiSezione || elem.csiType() == (int)csiTipo.csiTypes.csiTratturo)
      {
        csiEMTrasporto s = (csiEMTrasporto)elem;
        csiRifInfo rf = getChildRif();
        // Assigns this section to the element's sezioneTracciato before the element draws.
        s.sezioneTracciato = this;
        pts = s.drawSezione(mode, rf, LocalProg, s.getQuotaProgettoTracciato(LocalProg), pTerreno, SezioneTipo);
      }
      else if (elem.csiType() == (int)csiTipo.csiTypes.csiElementoTracciato)
      {
        // For an alignment element, the transport is found by type and by its Elemento link name,
        // and the design elevation comes from the altimetric alignment at LocalProg.
        int type = csiElementoTracciato.getElementoType(component);
        csiEMTrasporto s = (csiEMTrasporto)component.getElementoByLinkName(new int[] { type }, ((csiElementoTracciato)elem).Elemento);
        if (s != null)
        {
          qf = csiElementoTracciatoAltimetrico.getQuotaProgetto(component, ((csiElementoTracciato)elem).Elemento, LocalProg);
          pts = s.drawSezione(mode, getChildRif(), LocalProg, qf, pTerreno, SezioneTipo);
        }
      }
      if (pts != null && !HideCartiglio)
      {
        IEdsCADView cad = mode.cadView();
        int j = 4;
        if (getExt().Equals("road")) j = 5;
        cad.setRotation(90);
        for (int i = 1; i <= pts.Length; i++)
        {
          cad.addText(SezX(pts[i - 1].x), -hCrt * j + hCar, pts[i - 1].y.ToString("0.00"), hCar);
        }
        if (getExt().Equals("road"))
          cad.addText(SezX(pts[4].x), -hCrt * 4 + hCar, qf.ToString("0.00"), hCar);
        cad.setRotation(0);
      }
    }

    /// <summary>
    /// Picks the element's excavation section once: vertex 1 at chainage 0, otherwise whichever of
    /// the two vertices around LocalProg is closer (at 120 between 100 and 150, the first). It then
    /// draws the trench layers from the pipe bed up, and the trench bottom and side walls.
    /// </summary>
    public void drawSezioneScavo(csiDrawMode mode) //LL.LL = larghezza della sezione in metri
    {
      csiEMTIInterrato tf = (csiEMTIInterrato)elem;
      if (_sezScavo == null && tf != null)
      {
        if (Math.Round(LocalProg, 2) == 0.0)
          _sezScavo = tf.getSezioneScavo(1);
        else
        {
          int i0 = csiRappresentazioneMultiLinea.getPreviousVertexByProg(tf, LocalProg, false);
          if (i0 > 0 && i0 < csiRappresentazioneMultiLinea.getNumVertex(tf))
          {
            int i1 = i0 + 1;
            double p0 = csiRappresentazioneMultiLinea.getProg(tf, i0, false);
            double p1 = csiRappresentazioneMultiLinea.getProg(tf, i1, false);
            if(Math.Abs(LocalProg - p0) < Math.Abs(LocalProg - p1))
              v = i0;
            else
              v = i1;
            _sezScavo = tf.getSezioneScavo(v);
          }
        }
      }

      //----------------------------------
      if (_sezScavo != null)
      {
        if (tf.TipologiaScavo == null)
          return;

        csiTipologia ts = tf.getTipologia();

        // The upper level comes from mode.rif.z when drawSezione set it, otherwise from the
        // terrain elevation at LocalProg.
        double QTer = 0;
        if (mode.rif != null)
          QTer = mode.rif.z;
        else
          QTer = tf.getQuotaTerreno(LocalProg);

        double QPrg = tf.getQuotaProgetto(LocalProg);

        double Hi = ts.Forma2D.getAltezza(uSdM_L.m);
        double Sp = ts.Forma2D.getSpessore(uSdM_L.m);
        double CoL = 0.0;
        // CoL is the pipe's outer height in metres: Hi for circular or ovoid shapes, Hi plus two
        // walls for box, Hi plus one wall for rectangular and trapezoidal shapes.
        if (ts.Forma2D.Tipo.StartsWith("Circolare") || ts.Forma2D.Tipo.StartsWith("Ovoidale"))
          CoL = Hi;
        else if (ts.Forma2D.Tipo.StartsWith("Scatolare"))
          CoL = Hi + 2.0 * Sp;
        else if (ts.Forma2D.Tipo.StartsWith("Rettangolare"))
          CoL = Hi + Sp;
        else if (tf.getTipologia().Forma2D.Tipo.StartsWith("Trapezia"))
          CoL = Hi + Sp;
        double QScorr = 0.0;
        double QBase = 0.0;
        // Under "fgn" and "acq" the invert QScorr sits CoL below the design elevation; other
        // extensions leave QBase and QScorr at 0.
        if (getExt().Equals("fgn"))
        {
          QBase = QPrg;
          QScorr = QBase - CoL;
        }
        else if (getExt().Equals("acq"))
        {
          QBase = QPrg;
          QScorr = QBase - CoL;
        }
        //---------------
        IEdsCADView cad = mode.cadView();
        // Stops when the upper level is more than half a centimetre below QBase.
        if ((QTer - QBase) * 100 < -0.5)
          return;
        csiTipo tasca = component.getTipo("Sezioni scavo", tf.TipologiaScavo);

        if (tasca == null) { return; }
        double B0 = tasca.getParameter("Bo");
        double beta = tasca.getParameter("beta");
        double USU = tasca.getParameter("sp_usura");
        double BND = tasca.getParameter("sp_binder");
        double BSE = tasca.getParameter("sp_base");
        double MST = tasca.getParameter("sp_misto");
        double FZZ = tasca.getParameter("sp_fondazione");
        double RCR = tasca.getParameter("sp_ricoprimento");
        double SPP = tasca.getParameter("sp_posa");
        // Thicknesses are in centimetres. hRpv is the layer package, Rint the backfill left
        // between it and the ground, and PRf the full trench depth. Example: QTer 100 and QBase
        // 98.5 give 150 cm; with hRpv 60, Rint is 90; with SPP 10 and CoL 0.5, PRf = 10+50+90+60 =
        // 210. C0 is the wall spread at the top, 0 when beta is 0.
        double hRpv = RCR + FZZ + MST + BSE + BND + USU;
        double Rint = (QTer - QBase) * 100 - hRpv;
        double PRf = SPP + CoL * 100 + Rint + hRpv; //Profondità delle perpendicolari
        double C0 = PRf * Math.Tan(beta * Math.PI / 180);

        double C = 0.0;    //-- Sporgenza laterale dello strato
        double pS1 = 0.0;  //-- Quota dello strato corrente

        double QFondo = QScorr - SPP / 100;  //-- Quota del fondo scavo
        double RapS = 100.0 / Scala;
        double pS0 = QFondo;
        pS1 = pS0;
        //---------------
        B0 = B0 / 100;
        C0 = C0 / 100;
        // Each layer raises pS1 by its thickness in metres and widens the line by (pS1 -
        // pS0)*tan(beta) on both sides of width B0. The order is bed, pipe crown, cover, backfill,
        // foundation, mix, base, binder, wearing course.
        if (SPP > 0)
        {
          pS1 += SPP / 100;
          C = (pS1 - pS0) * Math.Tan(beta * Math.PI / 180);
          cad.setTooltip("Strato di posa " + SPP.ToString("#") + "cm");
          cad.addLine(SezX(-B0 / 2 - C), SezY(pS1), SezX(-B0 / 2 + B0 + C), SezY(pS1));
        }
        pS1 += CoL;
        C = (pS1 - pS0) * Math.Tan(beta * Math.PI / 180);
        cad.setTooltip("Filo superiore progetto");
        cad.addLine(SezX(-B0 / 2 - C), SezY(pS1), SezX(-B0 / 2 + B0 + C), SezY(pS1));
        //-----------------
        if (RCR > 0.0)
        {
          pS1 += RCR / 100.0;
          C = (pS1 - pS0) * Math.Tan(beta * Math.PI / 180);
          cad.setTooltip("Strato di ricoprimento " + RCR.ToString("#") + "cm");
          cad.addLine(SezX(-B0 / 2 - C), SezY(pS1), SezX(-B0 / 2 + B0 + C), SezY(pS1));
        }
        //-----------------
        if (Rint > 0.0)
        {
          pS1 += Rint / 100.0;
          C = (pS1 - pS0) * Math.Tan(beta * Math.PI / 180);
          cad.setTooltip("Strato di rinterro " + Rint.ToString("#") + "cm");
          cad.addLine(SezX(-B0 / 2 - C), SezY(pS1), SezX(-B0 / 2 + B0 + C), SezY(pS1));
        }
        //-----------------
        if (FZZ > 0.0)
        {
          pS1 += FZZ / 100.0;
          C = (pS1 - pS0) * Math.Tan(beta * Math.PI / 180);
          cad.setTooltip("Strato di fondazione " + FZZ.ToString("#") + "cm");
          cad.addLine(SezX(-B0 / 2 - C), SezY(pS1), SezX(-B0 / 2 + B0 + C), SezY(pS1));
        }
        if (MST > 0.0)
        {
          pS1 += MST / 100.0;
          C = (pS1 - pS0) * Math.Tan(beta * Math.PI / 180);
          cad.setTooltip("Strato di misto " + MST.ToString("#") + "cm");
          cad.addLine(SezX(-B0 / 2 - C), SezY(pS1), SezX(-B0 / 2 + B0 + C), SezY(pS1));
        }
        if (BSE > 0.0)
        {
          pS1 += BSE / 100.0;
          C = (pS1 - pS0) * Math.Tan(beta * Math.PI / 180);
          cad.setTooltip("Strato di base " + BSE.ToString("#") + "cm");
          cad.addLine(SezX(-B0 / 2 - C), SezY(pS1), SezX(-B0 / 2 + B0 + C), SezY(pS1));
        }
        if (BND > 0.0)
        {
          pS1 += BND / 100.0;
          C = (pS1 - pS0) * Math.Tan(beta * Math.PI / 180);
          cad.setTooltip("Strato di binder " + BND.ToString("#") + "cm");
          cad.addLine(SezX(-B0 / 2 - C), SezY(pS1), SezX(-B0 / 2 + B0 + C), SezY(pS1));
        }
        if (USU > 0.0)
        {
          pS1 += USU / 100.0;
          C = (pS1 - pS0) * Math.Tan(beta * Math.PI / 180);
          cad.setTooltip("Strato di usura " + USU.ToString("#") + "cm");
          cad.addLine(SezX(-B0 / 2 - C), SezY(pS1), SezX(-B0 / 2 + B0 + C), SezY(pS1));
        }
        //-----------------
        C = -B0 / 2;
        pS1 = QFondo;
        cad.setLink(tf.csiType(), tf.ID);
        cad.setTooltip("Fondo scavo a quota: " + pS1.ToString("#.00"));
        cad.addLine(SezX(C), SezY(pS1), SezX(C + B0), SezY(pS1));
        cad.setLink(tf.csiType(), tf.ID);
        cad.setTooltip("Tipo scavo: " + tf.TipologiaScavo);
        cad.addLine(SezX(C), SezY(pS1), SezX(C - C0), SezY(pS1 + PRf / 100));
        cad.setLink(tf.csiType(), tf.ID);
        cad.setTooltip("Tipo scavo: " + tf.TipologiaScavo);
        cad.addLine(SezX(C + B0), SezY(pS1), SezX(C + B0 + C0), SezY(pS1 + PRf / 100));
      }
    }
    /// <summary>
    /// For each reference with a real style, inserts that style's section block at (scostamento,
    /// quota) in drawing units. The block path is the blocks folder plus BloccoSezione, and both
    /// scale factors are SezX(1), i.e. 0.5 at 1:200.
    /// </summary>
    public void drawRiferimenti(csiDrawMode mode)
    {
      IEdsCADView cad = mode.cadView();

      if (!Rif1_stile.Equals("") && !Rif1_stile.Equals("(non assegnato)"))
      {
        csiStile bfrHP = component.getStile(Rif1_stile);
        if (bfrHP != null)
        {
          string deformazione = component.getBlocksPath() + bfrHP.BloccoSezione;
          if (!deformazione.Equals(""))
          {
            cad.setTooltip(Rif1_stile);
            cad.addBlock3d(SezX(Rif1_scostamento), SezY(Rif1_quota), 0, deformazione, SezX(1), SezX(1), 0, "", false);
          }
        }
      }
      if (!Rif2_stile.Equals("") && !Rif2_stile.Equals("(non assegnato)"))
      {
        csiStile bfrHP = component.getStile(Rif2_stile);
        if (bfrHP != null)
        {
          string deformazione = component.getBlocksPath() + bfrHP.BloccoSezione;
          if (!deformazione.Equals(""))
          {
            cad.setTooltip(Rif2_stile);
            cad.addBlock3d(SezX(Rif2_scostamento), SezY(Rif2_quota), 0, deformazione, SezX(1), SezX(1), 0, "", false);
          }
        }
      }
      if (!Rif3_stile.Equals("") && !Rif3_stile.Equals("(non assegnato)"))
      {
        csiStile bfrHP = component.getStile(Rif3_stile);
        if (bfrHP != null)
        {
          string deformazione = component.getBlocksPath() + bfrHP.BloccoSezione;
          if (!deformazione.Equals(""))
          {
            cad.setTooltip(Rif3_stile);
            cad.addBlock3d(SezX(Rif3_scostamento), SezY(Rif3_quota), 0, deformazione, SezX(1), SezX(1), 0, "", false);
          }
        }
      }
    }
    #endregion
    #endregion
    #endregion Esecuzione comandi
    #endregion Comandi
  }
}
