/*
 * Models an external fire hydrant as a point on the territory object (type 113). Its position is
 * either stored relative to the territory reference frame or pinned to a vertex of a linked parent
 * element. When it is not pinned, the link is rebuilt from the pipes of types 573 and 124 whose
 * first or last vertex touches it. It draws as a plan block, with a filled 20-radius circle
 * whenever the computed flow Q is positive, and getVerifica compares Q and ground pressure Pt
 * against Qmin and Pmin. init must run before getRif or drawing, because it sets the territory
 * reference.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace selbeZa
{
  public class csiIdranteAntincendioEsterno : csiBuildingElement
  {
    /// <summary>
    /// Skips init, so territorio stays null and getRif dereferences it until init is called.
    /// </summary>
    public csiIdranteAntincendioEsterno(csiComponent component) : base(component)
    {
    }
    public csiIdranteAntincendioEsterno(csiComponent component, int index) : base(component,index)
    {
      init();
    }
    /// <summary>
    /// With bInit false, init is skipped, and territorio and the link are left unset until init
    /// runs.
    /// </summary>
    public csiIdranteAntincendioEsterno(csiComponent component, int index, bool bInit) : base(component,index)
    {
      if(bInit){init();}
    }

    csiTerritorio territorio;
    /// <summary>
    /// onChangeTipo maps these entries by index, and Tipo falls back to index 0 ("soprasuolo") when
    /// unset.
    /// </summary>
    public static string[] _ListofTipo = { "soprasuolo", "sottosuolo", "attacco mandata VV.F", "idrante a muro" };

    public override void setDefault()
    {
      base.setDefault();
      // The name is taken from the next free name for type 571.
      Nome = component.getNextName(csiType(), "");
    }
    public override void init()
    {
      base.init();
      // This is the object of type 113, the same type that csiParent returns. getRif takes the
      // reference frame from it.
      territorio = (csiTerritorio)component.getObject(113, 1);

      updateLink();
    }
    public override string objectName()
    {
      return "IdranteAntincendioEsterno";
    }
    public override string objectListName()
    {
      return "IdranteAntincendioEsterno";
    }
    public override int csiType()
    {
      return 571;
    }
    public override int csiParent()
    {
      return 113;
    }
    public override string[] csiParentRelation()
    {
      return new string[] { "$ID", "1" };
    }

    public override int getIcon(int mode)
    {
      return 1230;
    }
    public override string getTooltip(csiDrawMode mode)
    {
      string str = "Idrante " + Nome;

      if (Disabilitato) { str += "(disabilitato)"; }

      // Second tooltip line; for example, Pt=3.456 and Q=120 give "P=3.46 mH2O Q=120 l/min".
      str += "\r\n" + "P=" + Pt.ToString("0.##") + " mH2O " + "Q=" + Q.ToString("0.##") + " l/min";

      return str;
    }
    public override string[] getHideProperties()
    {
      // Starts from the base list and always hides Coordinate; Piano is hidden when the extension
      // string contains "acq".
      List<string> lst = new List<string>(base.getHideProperties());
      lst.AddRange(new string[] { "Coordinate" });

      if (getExt().existsString("acq")) { lst.Add("Piano"); }
      if (getExt().Equals("firestop")) { lst.Add("Posizione"); }

      return lst.ToArray();
    }
    public override bool hasDisableMode()
    {
      return true;
    }

    #region Funzioni di trasformazione
    /// <summary>
    /// Hydrants are never rotated, so the rotate step in getShape2D is skipped.
    /// </summary>
    public override double getRotZ()
    {
      return 0;
    }

    public override csiRifInfo getRif()
    {
      // Both overloads need territorio, which only init sets.
      return territorio.getChildRif();
    }
    public override csiRifInfo getRif(double x, double y)
    {
      return territorio.getChildRif(x, y);
    }
    public override bool isInPiano(csiObject piano)
    {
      // A hydrant belongs to a floor only when that floor's Nome equals its Piano string.
      return piano.getVarS("Nome").Equals(Piano);
    }
    #endregion

    public override string getNewObjectName()
    {
      return "Crea idrante soprasuolo";
    }
    public override string[] getNewObjectList(int drawmode)
    {
      // The three extra creation entries, offered only in plan mode, are told apart in
      // onBeforeGraphCreate by the words "sottosuolo", "muro" and "VV.F" in the query.
      if (drawmode == 0) return new string[] { "Crea idrante sottosuolo", "Crea idrante a muro", "Crea attacco mandata VV.F" };
      return null;
    }
    public override void onBeforeGraphCreate(csiObject.csiNewObjectRequest req)
    {
      if (req.ac.csiObj != null)
      {
        // An empty query, which is the default "Crea idrante soprasuolo" entry, also lands here;
        // "Crea attacco mandata VV.F" matches none of the earlier words and reaches the last
        // branch.
        if (req.query.Equals("") || req.query.Contains("soprasuolo"))
        {
          req.ac.csiObj.setVar("Stile", "IdranteSoprasuolo");
          req.ac.csiObj.setVar("Tipologia", "Idrante soprasuolo-DN50-2x45");
        }
        else if (req.query.Equals("") || req.query.Contains("sottosuolo"))
        {
          req.ac.csiObj.setVar("Stile", "IdranteSottosuolo");
          req.ac.csiObj.setVar("Tipologia", "Idrante sottosuolo-DN50-2x45");
        }
        else if (req.query.Equals("") || req.query.Contains("muro"))
        {
          req.ac.csiObj.setVar("Stile", "IdranteMuro");
          req.ac.csiObj.setVar("Tipologia", "UNI45-25i");
        }
        else if (req.query.Equals("") || req.query.Contains("VV.F"))
        {
          req.ac.csiObj.setVar("Stile", "IdranteAttaccoVVF");
          req.ac.csiObj.setVar("Tipologia", "AttaccoVVF-2p-1idr");
        }

        // Defaults are applied only when the value is still 0, so values already set are kept.
        if (Qmin == 0) Qmin = 120;
        if (Pmin == 0) Pmin = 20;

        // New hydrants start disabled, so getVerifica reports them as satisfied until they are
        // enabled.
        Disabilitato = true;
      }
    }

    public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
    {
      csiElement parent = null;
      csiObject targetObject = component.getDrawObject(mode.view);
      csiRifInfo rif = null;
      // Stored X/Y are relative to the reference frame: a click at X=105 with rif.x=100 stores 5.
      // Drawmode 2 leaves the coordinates unchanged.
      if (mode.drawmode != 2)
      {
        rif = getRif(targetObject);
        setX(mode.drawmode, X - rif.x); setY(mode.drawmode, Y - rif.y);
      }

      if (mode.drawmode == 4)
      {

        if (targetObject.isSubClassOf("selbeZa.csiImpianto"))
        {
          // In mode 4 over a csiImpianto, the floor is chosen from the type 400 collection by
          // matching its Z against the view's Y.
          csiObject piani = component.getObject(400);
          if (piani != null)
          {
            csiObject piano = piani.selectObject("Z", Y);
            if (piano != null) Piano = piano.getVarS("Nome");
          }
        }

      }
      else if (mode.drawmode == 0)
      {
        // In plan mode, the floor name is copied only when the target view itself is a floor (type
        // 400).
        if (targetObject.csiType()== 400)
          Piano = targetObject.getVarS("Nome");
      }


      //punto su parent
      if (!Link.Equals("") && !Link.Equals("0") && LinkPos.Equals(""))
      {
        // Runs only when a link exists but has no vertex yet: it looks for a vertex of the parent
        // within tolerance 10 of the relative point, and a result of "0" means none was found, so
        // the nearest vertex is used instead.
        parent = (csiElement)csiObjectLink.getCsiObject(component, Link);
        if (!object.Equals(parent, null))
        {
          LinkPos = csiRappresentazioneMultiLinea.getIndexVertex(parent, getX(mode.drawmode), getY(mode.drawmode), 10).ToString();
          if (LinkPos.Equals("0")) LinkPos = csiRappresentazioneMultiLinea.getNearestVertex((csiProduct)parent, X, Y).ToString();
        }

      }
      // punto isolato su piano o su parent
      else
      {
        // With no link, or a link that already has a vertex, Link is cleared and rebuilt from pipe
        // endpoints.
        findElements();
      }


      return true;
    }
    public override void moveLocation(csiDrawMode mode, double dx, double dy)
    {
      csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
    }
    public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
    {
      // Without a tipologia nothing is drawn.
      if (object.Equals(getTipologia(), null)) return null;
      double scala = 1;
      // The default block "nodo.dwg" at scale 1 is replaced only when the style's plan view is set
      // to "Blocco".
      string bloccoPianta = "nodo.dwg";
      csiStile stile = component.getStile(Stile);
      if (stile != null && stile.VistaPianta.Equals("Blocco"))
      {
        bloccoPianta = stile.BloccoPianta;
        scala = stile.ScalaBloccoPianta;
      }

      csiShape2D s = new csiShape2D(this);

      string tooltip = getTooltip(mode);

      //Punto su parent
      if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0"))
      {
        // When pinned to a vertex, the hydrant's X/Y are overwritten from the parent, which draw
        // passes in as mode.parent. LinkPos is 1-based, so "3" reads pts[2]; an index beyond the
        // vertex count draws nothing.
        csiElement linkObject = (csiElement)mode.parent;
        point3D[] pts = linkObject.loadCoords(mode.drawmode);

        int index = Convert.ToInt16(LinkPos);

        if (index <= csiRappresentazioneMultiLinea.getNumVertex(linkObject))
        {
          X = pts[index - 1].x; Y = pts[index - 1].y;
          tooltip += "\r\n" + " su vertice " + linkObject.Nome + "." + LinkPos;
        }
        else
          return null;

      }

      s.setLink(csiType(), ID);                     //tipologia di elemento e ID
      s.setTooltip(tooltip);
      s.setBlock(getFolderBlock(mode, bloccoPianta), scala, scala, 0, "");  //blocco
      if (getRotZ() != 0)
        s.rotate(component.getAlfaTXT(getRotZ()));                //ruotato di ißgrad
      // getX/getY are the relative coordinates; the rif passed in is not used for the 2D shape.
      s.translate(getX(mode.drawmode), getY(mode.drawmode));                       //traslato di (x,y)

      // Only hydrants with positive flow get the semi-transparent aqua circle of radius 20,
      // labelled with the link name plus "(20m)".
      if (Q > 0)
      {
        s.fillmode = "SOLIDO";
        s.fillcolor = csiColor.acqua;
        s.fillTrasparency = 50;
        s.addCircle(0, 0, 20, PenStyle.solid, getLinkName() + "(20m)", csiColor.acqua);

      }

      return s;
    }
    public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
    {
      return csiRappresentazionePunto.getShape3D(this, mode, rif);
    }
    public override void draw(csiDrawMode mode)
    {
      // A hydrant pinned to a vertex is drawn only through its parent (mode.parent set); when
      // drawn on its own it is skipped.
      if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0") && object.Equals(mode.parent, null)) return;

      csiObject targetObject = component.getDrawObject(mode.view);
      mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
      // The previous layer is saved here and restored at the end, so later objects keep their
      // layer.
      string oldlyname = mode.view.changeLayer(getLayerName(mode));

      component.drawReferences(mode, getLink());
      // Mode 0 draws the 2D block and mode 1 the 3D solid; any other mode draws only the
      // references.
      if (mode.drawmode == 0)
      {
        csiRifInfo rif = getRif(targetObject);
        csiShape2D s = getShape2D(mode, rif);
        if (!object.Equals(s, null))
          s.draw(mode.cadView());
      }
      else if (mode.drawmode == 1)
      {
        csiRifInfo rif = getRif(targetObject);
        csiShape3D s = getShape3D(mode, rif);
        if (!object.Equals(s, null))
          s.drawSolid(mode.cadView());
      }

      mode.view.changeLayer(oldlyname);
    }

    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
      if (ac.cmd == 1)
      {
        if (ac.mode == 0) ac.columns = "Nome;Tipologia;Lunghezza;Disabilitato;Stile";
      }
      return ac;
    }

    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> list = base.getCommands();
      // The base may return null, so an empty dictionary is created before adding.
      if (object.Equals(list, null)) list = new Dictionary<string, csiActionCommand>();

      csiActionCommand ac;

      csiTipologia tipologia = getTipologia();
      if (!object.Equals(tipologia, null))
      {
        // Command 30 opens the tipologia's parameters. Dictionary.Add throws if the base list
        // already holds this title.
        ac = new csiActionCommand(component, this); ac.cmd = 30; ac.ot_type = tipologia.csiType(); ac.objID = tipologia.ID;
        ac.title = "Parametri apparecchiatura"; ac.icon = 1057;
        ac.bDataEditView = ac.bDataListView = ac.bCADView = true;
        list.Add(ac.title, ac);
      }

      return list;
    }

    public override bool isEnabledInView(csiObject view)
    {
      // Hidden only in floor views (type 400) whose floor is not external; every other view shows
      // it.
      if (view.csiType() == 400)
      {
        csiPiano piano = (csiPiano)view;
        if (!piano.bEsterno) return false;
      }
      return true;
    }
    public bool checkParentEMTrasporto(csiObject objParent)
    {
      // True only for a type derived from csiEMTrasporto whose internal element types include 571;
      // null gives false.
      if (Equals(objParent, null)) return false;

      // IsSubclassOf is false for csiEMTrasporto itself, so only derived types qualify.
      if (objParent.GetType().IsSubclassOf(Type.GetType("selbeZa.csiEMTrasporto")))
      {
        csiEMTrasporto parentEMT = (csiEMTrasporto)objParent;
        if (parentEMT.getTipoElementiInterni().Contains(csiType())) return true;
      }
      return false;
    }

    /// <summary>
    /// Compares this point with the first and last plan vertices (to 1 decimal) of every type 573
    /// and 124 element and builds a ';'-separated list with ".I" for a start and ".E" for an end,
    /// e.g. "A.I;B.E". It also overwrites each scanned element's coords with its mode-0
    /// coordinates.
    /// </summary>
    public void findElements()
    {
      Link = "";
      int decimals = 1;
      point3D ps = getPoint(0);

      int[] ot_types = { 573, 124 };
      for (int t = 1; t <= ot_types.Length; t++)
      {
        csiObject[] objs = component.getObjects(ot_types[t - 1]);
        if (!Equals(objs, null))
        {
          for (int i = 1; i <= objs.Length; i++)
          {
            csiElement e = (csiElement)objs[i - 1];
            e.coords = e.loadCoords(0);
            if (e.coords[0].Equal2D(ps, decimals))
            {
              if (Link.Equals("")) Link += e.getLink() + ".I";
              else Link += ";" + e.getLink() + ".I";
            }
            else if (e.coords[e.coords.Length - 1].Equal2D(ps, decimals))
            {
              if (Link.Equals("")) Link += e.getLink() + ".E";
              else Link += ";" + e.getLink() + ".E";
            }
          }
        }
      }

    }

    #region Editor+GetStandardValuesProperties
    /// <summary>
    /// Gives Tipo an exclusive drop-down of _ListofTipo; any other property gets null, meaning no
    /// standard values.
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
        if (context.PropertyDescriptor.Name.Equals("Tipo"))
        {
          return new StandardValuesCollection(csiIdranteAntincendioEsterno._ListofTipo);
        }
        return null;
      }
    }

    #endregion

    #region Proprieta

    [Description("Posizione nell'elemento proprietario")]
    [Category("B) Posizione")]
    [Browsable(false)]
    public string LinkPos { get { return getVarS("LinkPos"); } set { setVar("LinkPos", value); } }
    [Description("Posizione")]
    [Category("B) Posizione")]
    public string Posizione { get { return setVarS("Posizione", getLabelPosizione(this)); } }
    [Description("Tipo di idrante")]
    [Category("A) Generale")]
    [TypeConverter(typeof(objStringConverter))]
    public string Tipo { get { return getCheckString("Tipo", _ListofTipo[0]); } set { setVar("Tipo", value); onChangeTipo(); } }
    /// <summary>
    /// A Link containing ';' gives "confluenza di: " followed by each resolvable element; a single
    /// link with LinkPos names the vertex; a single link without it is prefixed "Estremo
    /// iniziale/finale di" according to its I/E position; otherwise the result is "isolato".
    /// </summary>
    public static string getLabelPosizione(csiIdranteAntincendioEsterno e)
    {
      string str = "isolato";
      if (e.Link.Contains(";"))
      {
        string[] links = e.Link.Split(';');
        str = "confluenza di: ";
        for (int l = 1; l <= links.Length; l++)
        {
          csiObject obj = csiObjectLink.getCsiObject(e.component, links[l - 1]);
          if (!Equals(obj, null))
          {
            str += obj.objectName() + " " + obj.getVarS("Nome");
            if (l < links.Length) str += ",";
          }
        }
      }
      else if (!e.Link.Equals("") && !e.LinkPos.Equals(""))
      {
        csiObject obj = csiObjectLink.getCsiObject(e.component, e.Link);
        if (!Equals(obj, null))
        {
          str = obj.objectName() + " " + obj.getVarS("Nome") + " su vertice " + e.LinkPos;
        }
      }
      else if (!e.Link.Equals(""))
      {
        csiObject obj = csiObjectLink.getCsiObject(e.component, e.Link);
        if (!Equals(obj, null))
        {
          str = obj.objectName() + " " + obj.getVarS("Nome");
          string obj_pos = csiObjectLink.getPos(e.component, e.Link);
          if (obj_pos.Equals("I")) str = "Estremo iniziale di " + str;
          else if (obj_pos.Equals("E")) str = "Estremo finale di " + str;
        }
      }

      return str;
    }

    [SdM(uSdM.m, uSdM.ft)]
    [Description("Coordinata relativa X del punto base")]
    [Category("B) Posizione")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double X { get { return getVarD("X"); } set { setVar("X", value); redraw(); } }
    [SdM(uSdM.m, uSdM.ft)]
    [Description("Coordinata relativa Y del punto base")]
    [Category("B) Posizione")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Y { get { return getVarD("Y"); } set { setVar("Y", value); redraw(); } }
    [SdM(uSdM.m, uSdM.ft)]
    [FilterColor(true)]
    [Description("Coordinata relativa Z del punto base")]
    [Category("B) Posizione")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Z { get { return getVarD("Z"); } set { setVar("Z", value); redraw(); } }

    [SdM(uSdM.m, uSdM.m)]
    [Description("Quota del terreno")]
    [Category("B) Posizione")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double qt { get { return getVarD("qt"); } }
    [SdM(uSdM.mca, uSdM.mca)]
    [FilterColor(true)]
    [Description("Pressione sul terreno")]
    [Category("D) Calcolo")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Pt { get { return setVarD("Pt", H - qt); } }
    [SdM(uSdM.m, uSdM.ft)]
    [FilterColor(true)]
    [Description("Altezza piezometrica di carico")]
    [Category("D) Calcolo")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double H { get { return getVarD("H"); } }
    [SdM(uSdM.litri_min, uSdM.litri_min)]
    [FilterColor(true)]
    [Description("Portata di erogazione")]
    [Category("D) Calcolo")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Q { get { return getVarD("Q"); } }

    [SdM(uSdM.litri_min, uSdM.litri_min)]
    [Description("Portata di erogazione minima richiesta")]
    [Category("D) Calcolo")]
    public double Qmin { get { return getVarD("Qmin"); } set { setVar("Qmin", value); } }
    [SdM(uSdM.mca, uSdM.mca)]
    [Description("Pressione minima richiesta")]
    [Category("D) Calcolo")]
    public double Pmin { get { return getVarD("Pmin"); } set { setVar("Pmin", value); } }


    [Description("Valore di K")]
    [Category("D) Calcolo")]
    public double K { get { return setVarD("K", getTipologia().getParameter("Kidr")); } }
    #endregion

    /// <summary>
    /// A disabled hydrant always passes. Otherwise Q and Pt are compared with their minimums after
    /// rounding to 2 decimals: Q=100 against Qmin=120 gives "Q&lt;Qmin", and if both fail the
    /// status is "Q&lt;Qmin P&lt;Pmin".
    /// </summary>
    public override csiVerifica getVerifica(int mode)
    {
      string log = "";
      csiVerifica verifica = new csiVerifica("Verifica soddisfatta", true);

      if (!Disabilitato)
      {
        if (Math.Round(Q, 2) < Math.Round(Qmin, 2)) log += "Q<Qmin";
        if (Math.Round(Pt, 2) < Math.Round(Pmin, 2)) log += " P<Pmin";

        if (!log.Equals(""))
        {
          verifica.status = log;
          verifica.bResult = false;
        }
      }
      return verifica;
    }

    /// <summary>
    /// Each list entry sets its own Qmin and Stile, e.g. "idrante a muro" gives 60 and
    /// "IdranteMuro". A value not in the list leaves both unchanged.
    /// </summary>
    public void onChangeTipo()
    {
      if (Tipo.Equals(_ListofTipo[0]))
      {
        Qmin = 120;
        Stile = "IdranteSoprasuolo";
      }
      else if (Tipo.Equals(_ListofTipo[1]))
      {
        Qmin = 120;
        Stile = "IdranteSottosuolo";
      }
      else if (Tipo.Equals(_ListofTipo[2]))
      {
        Qmin = 0;
        Stile = "IdranteAttacco1VVF";
      }
      else if (Tipo.Equals(_ListofTipo[3]))
      {
        Qmin = 60;
        Stile = "IdranteMuro";
      }
    }


  }
}
