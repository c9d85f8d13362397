/*
 * Models a lifting (pump) station placed as a point on the surface. It links itself to the ends of
 * nearby conduits, draws itself in plan, 3D or profile, and turns the pump tipologia's
 * "CurvaPompa" parameter into a head-versus-flow curve for charts. findElements rebuilds Link as
 * "id.I"/"id.E" entries joined by ';'. updateLink, getLabelPosizione and drawProfilo read that
 * string back through csiObjectLink. Whether the link command, the "(isolato)" tooltip note and
 * the Posizionamento property apply depends on the "usaNodi" setting that matches the file
 * extension ("acq" or "fgn").
 */
using System;
using System.Collections.Generic;

using Object = System.Object;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
  public class csiSollevamento : csiFacilityPart
  {


    const string catImpianto = "I) Impianto";

    /// <summary>
    /// Static, so one territory reference is shared by every instance; the first init that finds it
    /// null fills it.
    /// </summary>
    public static csiTerritorio territorio;


    #region "costruttori"
    //***********************
    public csiSollevamento(csiComponent component) : base(component)
    {

    }
    //***********************
    public csiSollevamento(csiComponent component, int index) : base(component)
    {
      // The index argument is not passed to base here, unlike the three-argument constructor; init
      // runs unconditionally, which also prunes stale links.
      this.init();
    }
    //***********************
    public csiSollevamento(csiComponent component, int index, bool bInit) : base(component, index)
    {
      // viene chiamata quando nel csiFile.init si crea l'elenco degli oggetti dal DB
      if (bInit) init();

    }
    //***********************
    public override void setDefault()
    //***********************
    {
      base.setDefault();
      // Starts from the component's template object for this type, then gives a fresh name with
      // prefix "S" and a fixed "Stile" value.
      copyFrom(component.getObject(this.csiType()));
      this.Nome = component.getNextName(this.csiType(), "S");
      this.setVar("Stile", "Sollevamento");
    }
    //****************
    public override void init()
    //****************
    {

      base.init();

      // Only the first instance fetches the territory; later ones reuse the static value.
      if (territorio == null) territorio = (csiTerritorio)component.getTerritorio();

      // Runs after base.init so that Link is already loaded before stale entries are dropped.
      this.updateLink();
    }
    //****************
    #endregion

    #region "overrides"
    //*****************
    public override string objectName()
    //*****************
    {
      return "Sollevamento";
    }
    //*****************
    public override string objectListName()
    //*****************
    {
      return "Sollevamento";
    }
    //*****************
    public override int csiType()
    //*****************
    {
      return (int)csiObjectType.OTSollevamento;
    }

    //*****************
    public override int csiParent()
    //*****************
    {
      return (int)csiObjectType.OTSurface;
    }
    //****************
    public override string[] csiParentRelation()
    //****************
    {
      // Ties this object to the parent surface whose ID is 1.
      return new string[] { "$ID", "1" };// collegato al sopr con ID = 1		
    }
    //*************
    public override int getIcon(int mode)
    //*************
    {
      return 300;
    }
    //**************************
    public override Object getDefaultClass(string tipo)
    //**************************
    {

      // Maps the two selectable properties to their tipologia classes; other names fall back to
      // the base mapping.
      if (tipo.Equals("Pompa")) return "Pompe";
      if (tipo.Equals("Mandata")) return "Tubazioni";

      return base.getDefaultClass(tipo);

    }

    //****************
    public static string getLabelPosizione(csiProduct e)
    //****************
    {

      // The label stays "isolato" when Link is empty or when its single target no longer resolves.
      string strPoint = "isolato";

      if (e.Link.Contains(";"))
      {

        string[] ee = e.Link.Split(new Char[] { ';' });
        strPoint = "confluenza di: ";

        // Names of unresolved links are skipped, but the comma test still uses the full count, so
        // a trailing comma can remain when the last entry is missing.
        for (int i = 1; i <= ee.Length; i++)
        {

          csiObject obj = csiObjectLink.getCsiObject(e.component, ee[i - 1]);
          if (!Object.Equals(obj, null))
          {
            strPoint = strPoint + obj.objectName() + " " + obj.getVarS("Nome");
            if (i < ee.Length) strPoint += ",";
          }
        }
      }
      else
      {
        if (!e.Link.Equals(""))
        {

          csiObject obj = csiObjectLink.getCsiObject(e.component, e.Link);
          if (!Object.Equals(obj, null))
          {
            strPoint = obj.objectName() + " " + obj.getVarS("Nome");

            // The suffix after the object id says which end is joined: "I" gives the start-end
            // label, "E" the far-end label with "(?)" appended, and any other value leaves the
            // bare object name.
            string str_pos = csiObjectLink.getPos(e.component, e.Link);

            if (str_pos.Equals("I")) strPoint = "Estremo iniziale di " + strPoint;
            else if (str_pos.Equals("E")) strPoint = "Estremo finale di " + strPoint + "(?)";

          }
        }
      }

      return strPoint;

    }

    //***********************
    public override string[] getHideProperties()
    //***********************
    {


      List<string> lst = new List<string>(base.getHideProperties());
      // These geometry and type properties are always hidden for a lifting station.
      lst.AddRange(
        new String[] {
          "Tipologia",
          "Zw",
          "rotX",
          "rotY",
          "ribalta"

        }
      );


      bool bUsaNodi = false;
      // The setting is read per call, so switching usaNodi takes effect on the next grid refresh;
      // extensions other than "acq" and "fgn" never hide Posizionamento.
      if (getExt() == "acq") bUsaNodi = csiParser.resolveB(component, "Acquedotto.usaNodi");
      else if (getExt() == "fgn") bUsaNodi = csiParser.resolveB(component, "Fognatura.usaNodi");

      if (bUsaNodi) lst.Add("Posizionamento");

      return lst.ToArray();

    }

    //****************************
    public override string getTooltip(csiDrawMode mode)
    //****************************
    {

      bool bUsaNodi = false;
      if (getExt() == "acq") bUsaNodi = csiParser.resolveB(component, "Acquedotto.usaNodi");
      else if (getExt() == "fgn") bUsaNodi = csiParser.resolveB(component, "Fognatura.usaNodi");

      string tooltip = objectName() + " " + this.Nome;

      if (!this.Disabilitato) tooltip = tooltip + "\r\nPompa: " + this.Pompa;
      else tooltip += "\r\nDISABILITATO";

      // "(isolato)" is shown only when nodes are not in use and no link exists.
      if (!bUsaNodi && Link.Equals("")) tooltip += "\r\n(isolato)";

      // Flow appears only when positive, with up to two decimals, for example 12.5 l/s.
      if (this.Qsoll > 0) tooltip = tooltip + "\r\nQsoll: " + this.Qsoll.ToString("0.##") + " l/s";

      return tooltip;
    }

    //**********************************
    public override string find(Object sender, string varname, string value)
    //**********************************
    {

      // Only Pompa and Mandata open a picker; every other property keeps the typed value.
      if (varname.Equals("Pompa") || varname.Equals("Mandata"))
      {

        Object objcls = getDefaultClass(varname);

        string cls = "";
        if (objcls != null) cls = getDefaultClass(varname).ToString();

        // The list is filtered by Elemento: pumps for Pompa, conduits for Mandata.
        string filter = "Elemento='Pompa'";
        if (varname == "Mandata") filter = "Elemento='Condotta'";

        csiTipologia e = null;

        // Chooses the tipologia source from the file setting: "misto" uses the base component's
        // list together with the archive, "condiviso" uses the shared component when it exists,
        // and any other case uses this component.
        if (component.getFileInfo().tipotipologie.Equals("misto")) e = (csiTipologia)(csiActionCommand.SelectByListEditor(component.getCmpBase("tipologie"), this, "Seleziona", (int)csiObjectType.OTTipologie, filter, true, component.getCmpArchivio("tipologie"), false));
        else if (component.getFileInfo().tipotipologie.Equals("condiviso") && component.cmpTipologie != null) e = (csiTipologia)(csiActionCommand.SelectByListEditor(component.cmpTipologie, this, "Seleziona", (int)csiObjectType.OTTipologie, filter, true));
        else e = (csiTipologia)(csiActionCommand.SelectByListEditor(component, this, "Seleziona", (int)csiObjectType.OTTipologie, filter, true));

        // A cancelled or unnamed selection returns the original value unchanged.
        if ((e != null) && (!e.Nome.Equals(""))) return e.getVarS("Nome");
        else return value;
      }
      else
        return value;

    }

    //****************
    public static csiSollevamento add(csiComponent component, string Nome, double x, double y, double z)
    //****************
    {
      // Index 0 selects the constructor that calls init; the data row is created before setDefault
      // writes the template values, and a non-empty Nome then replaces the generated name.
      csiSollevamento s = new csiSollevamento(component, 0);
      s.createDataRow();
      s.setDefault();
      if (!Nome.Equals("")) s.Nome = Nome;
      s.X = x;
      s.Y = y;
      s.Z = z;
      component.addNewObject(s);
      return s;
    }

    //****************
    public override Boolean newGraphObject(csiNewObjectRequest req)
    //***************
    {
      return csiRappresentazionePunto.newGraphObject(this, req);
    }

    //**************
    public override Boolean setLocation(
        csiDrawMode mode, double X, double Y, double Z,
        ref csiNewObjectRequest req, int index)
    //**************
    {
      csiRappresentazionePunto.setLocation(this, mode, X, Y, Z);

      setX(mode.drawmode, X);
      setY(mode.drawmode, Y);

      // After each move the conduit links are rebuilt from the new X and Y.
      this.findElements();

      return true;
    }

    //******************
    public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
    //******************
    {
      return csiRappresentazionePunto.getShape2D(this, mode, null);
    }

    //****************
    public override void draw(csiDrawMode mode)
    //****************
    {

      // Skips drawing when the station is joined to a specific end (Link and LinkPos both set) and
      // no parent is supplied.
      if (!Link.Equals("") && !Link.Equals("0") && !LinkPos.Equals("") && !LinkPos.Equals("0") && Object.Equals(mode.parent, null)) return;

      // determina il layer dell'oggetto
      csiObject parent = component.getDrawObject(mode.view);
      string oldLayer;
      string layerName;
      layerName = getLayerName(mode);

      mode.view.addLayer(layerName, csiColor.foreground, 0, true);
      // The previous layer is kept and restored at the end, so that later objects draw on their
      // own layers.
      oldLayer = mode.view.changeLayer(layerName);

      component.drawReferences(mode, this.getLink());

      if (mode.drawmode == 0)
      {
        csiShape2D sh = getShape2D(mode, null);
        if (!Object.Equals(sh, null)) sh.draw(mode.cadView());
      }
      else if (mode.drawmode == 1)
      {
        csiRappresentazionePunto.draw3D(this, mode);
      }
      else if (mode.drawmode == 2)
      {
        // Profile mode needs the parent's reference placement for this child to place the box
        // horizontally.
        drawProfilo(mode, parent.getChildRif(this));
      }

      mode.view.changeLayer(oldLayer);

    }

    //****************
    public void drawProfilo(csiDrawMode mode, csiRifInfo rif)
    //****************
    {
      // disegna il sollevamento nel profilo
      point3D pt = null;
      string tooltip = getTooltip(mode);

      // With no LinkPos the base depth is the highest z among the linked conduit ends; for
      // example, ends at 98.2 and 97.5 give 98.2.
      if (LinkPos.Equals(""))
      {
        if (Link.Equals("")) return;

        string[] links = Link.Split(new Char[] { ';' });
        double zMax = -1e9;

        foreach (string link in links)
        {
          csiProduct obj = (csiProduct)csiObjectLink.getCsiObject(component, link);
          if (Object.Equals(obj, null)) continue;

          obj.coords = obj.loadCoords(mode.drawmode);

          string pos = csiObjectLink.getPos(component, link);
          if (pos.Equals("I"))
          {
            if (obj.coords[0].z > zMax) zMax = obj.coords[0].z;
          }
          else if (pos.Equals("E"))
          {
            if (obj.coords[obj.coords.Length - 1].z > zMax) zMax = obj.coords[obj.coords.Length - 1].z;
          }
        }

        // The -1e9 sentinel means no linked end was resolved, so the depth falls back to 0.
        if (zMax == -1e9) zMax = 0D;
        pt = new point3D(X, Y, zMax);
      }

      point3D[] pts = new point3D[4];
      for (int i = 0; i < pts.Length; i++) pts[i] = new point3D(0D, 0D, 0D);

      // Box width is the tipologia's 2D length in metres times the horizontal scale. The vertical
      // span runs from ground minus depth to ground, scaled by sc2.
      double larghezza = getTipologia().Forma2D.getLunghezza(uSdM_L.m) * rif.sc;
      double zTerreno = getRif(pt.x, pt.y).z;

      double xc = rif.x;
      double yFondo = rif.y + (zTerreno - pt.z) * rif.sc2;
      double yTerreno = rif.y + zTerreno * rif.sc2;

      pts[0].x = xc - larghezza / 2D;
      pts[0].y = yFondo;
      pts[1].x = xc + larghezza / 2D;
      pts[1].y = yFondo;
      pts[2].x = xc + larghezza / 2D;
      pts[2].y = yTerreno;
      pts[3].x = xc - larghezza / 2D;
      pts[3].y = yTerreno;

      mode.view.setTooltip(tooltip);
      mode.view.setLink(csiType(), ID);
      // The four corners are drawn as a closed grey polyline in the order bottom-left,
      // bottom-right, top-right, top-left.
      mode.cadView().polyline3DStart(csiColor.grey, "/", pts.Length);
      foreach (point3D p in pts) mode.cadView().polyline3DAdd(p.x, p.y, p.z);
      mode.cadView().polyline3DEnd(true);
    }

    /// <summary>
    /// Every object of ot_type is cast to csiSollevamento. The test uses planar distance only and
    /// is strict (d &lt; prec), and the first match in list order wins.
    /// </summary>
    public static csiSollevamento find(csiComponent component, int ot_type, point3D pt, double prec)
    {

      // restituisce il primo sollevamento entro la distanza prec dalla posizione pt

      csiObject[] lst;
      lst = component.getObjects(ot_type);

      if (lst != null)
      {
        for (int i = 1; i <= lst.Length; i++)
        {
          csiSollevamento S = (csiSollevamento)lst[i - 1];
          double d = Math.Sqrt(Math.Pow(S.X - pt.x, 2) + Math.Pow(S.Y - pt.y, 2));
          if (d < prec) return S;

        }
      }

      return null;

    }

    //****************
    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    //****************
    {

      if (ac.cmd == 1)
      {
        // For list command 1 in modes 0 and 1, this sets the visible columns.
        if (ac.mode <= 1) ac.columns = "Nome;Tipologia;Posizione;Pompa" ;
      }


      return ac;
    }
    //****************
    public override Dictionary<string, csiActionCommand> getCommands()
    //****************
    {

      Dictionary<string, csiActionCommand> lst;
      lst = base.getCommands();
      // The base may return null; a fresh dictionary keeps the later Add calls valid.
      if (Object.Equals(lst, null)) lst = new Dictionary<string, csiActionCommand>();

      csiActionCommand ac;

      bool bUsaNodi = false;
      if (getExt() == "acq") bUsaNodi = csiParser.resolveB(component, "Acquedotto.usaNodi");
      else if (getExt() == "fgn") bUsaNodi = csiParser.resolveB(component, "Fognatura.usaNodi");

      // The refresh-links command is offered only when nodes are not used. Its cmd is the count of
      // commands already present plus one.
      if (!bUsaNodi)
      {
        ac = new csiActionCommand(component, this);
        ac.bSend2obj = true;
        ac.cmd = lst.Count + 1;
        ac.bCADView = true;
        ac.bDataEditView = true;
        ac.icon = (int)csiImageType.refresh;
        ac.ot_type = this.csiType();
        ac.objID = this.ID;
        ac.title = "Aggiorna elementi collegati";
        ac.bRefreshView = false;
        // Commands are keyed by title, so each title must be unique within the dictionary.
        lst.Add(ac.title, ac);
      }



      // "Parametri pompa" appears only when the Pompa name resolves to a tipologia, and it targets
      // that tipologia's type and ID.
      csiTipologia pompa = component.getTipologia(this.Pompa, false);
      if (pompa != null)
      {
        ac = new csiActionCommand(component, this);
        ac.cmd = 30;
        ac.ot_type = pompa.csiType();
        ac.objID = pompa.ID;
        ac.title = "Parametri pompa";
        ac.icon = (int)csiImageType.pump;
        ac.bDataEditView = true;
        ac.bDataListView = true;
        ac.bCADView = true;
        lst.Add(ac.title, ac);

      }


      ac = new csiActionCommand(component, this);
      ac.cmd = 12;
      ac.ot_type = this.csiType();
      ac.objID = this.ID;
      ac.title = "Curva pompa";
      ac.icon = (int)csiImageType.chart_yel; //250
      ac.bDataEditView = true;
      ac.bCADView = true;
      ac.bDataListView = true;
      lst.Add(ac.title, ac);

      return lst;

    }
    //*****************
    public override Boolean ExecuteAction(Object sender, int action, int param1, int param2, string param3)
    //*****************
    {

      if (base.ExecuteAction(sender, action, param1, param2, param3)) return true;

      // The action number is mapped back to a command title through the same command list. Any
      // title starting with "Aggiorna" triggers a link rebuild.
      string cmd = component.getCommandKey(this.getCommands(), action);

      if (cmd.StartsWith("Aggiorna"))
      {
        this.findElements();
        return true;
      }
      else
      {

        return false;
      }
    }


    #endregion
    /// <summary>
    /// "CurvaPompa" holds alternating x and y values split on both '#' and ','. For example,
    /// "0,50#10,40" gives the points (0,50) and (10,40). An empty, "0" or single-value string gives
    /// no points.
    /// </summary>
    public point2D[] getCurva()
    {
      // ritorna la lista del punti della curva della pompa
      double x, y;
      List<point2D> points = new List<point2D>();     
      
      csiTipologia pompa = component.getTipologia(this.Pompa,false);

      if (pompa != null)
      {
        string pts = pompa.getParameterS("CurvaPompa");
        if (pts.Equals("") || pts.Equals("0")) return points.ToArray();

        string[] pp = pts.Split(new Char[] { '#', ',' });
        if (pp.Length < 2) return points.ToArray();

        for (int i = 1; i <= pp.Length; i+=2)
        {
          x = Convert.ToDouble(pp[i - 1]);
          y = Convert.ToDouble(pp[i]);
          points.Add(new point2D(x, y));

        }
      }

      return points.ToArray();


    }

    /// <summary>
    /// The head comes from one of three models chosen by the point count. One point extends the
    /// working point to a parabola. Three points fit H = A - K·Q^n. Any other count interpolates
    /// linearly between consecutive points. Flows beyond the limit, or outside the interpolated
    /// range, give 0.
    /// </summary>
    public double getHPompa(double Q)
    {

      double Hpompa =0D, Ydel=0D,K =0D,n= 0D, Qlim =0D;

      point2D[] pnt = this.getCurva();
      if (pnt.Length == 0) return 0D;

      if (pnt.Length == 1)
      {

        // curva 0: solo punto di lavoro
        Ydel = pnt[0].y * 1.3333333333333335;
        // With the point (10,30): Ydel ≈ 40, n = (40-30)/10² = 0.1, Qlim = √(40/0.1) = 20, and
        // H(5) = 40 - 0.1·25 = 37.5.
        n = (Ydel - pnt[0].y) / (Math.Pow(pnt[0].x, 2));
        Qlim = Math.Sqrt(Ydel / n);


        if (Q > Qlim)
          Hpompa = 0;
        else
          Hpompa = -(Ydel - n * Math.Pow(Q, 2));


      }

      else if (pnt.Length == 3)
      {
        // curva I: tre punti forniti
        // Formula: y=-(A - B*Q^n)
        // Q   > 0 
        // A   Valore ricavato rimuovendo da funzione approssimata il fattore esponenziale (=m(0))
        // B   Taratura del fattore di crescita esponenziale

        if (Math.Abs(pnt[0].y - pnt[2].y) != 0D)
          n = (Math.Log((pnt[0].y - pnt[1].y) / (pnt[0].y - pnt[2].y))) / (Math.Log((pnt[1].x) / (pnt[2].x))) ;
        else
          throw new Exception();


        // For (0,50), (10,45), (20,30): n = ln(5/20)/ln(10/20) = 2, K = 5/10² = 0.05, and Qlim =
        // (50/0.05)^(1/2) ≈ 31.6, so H = 50 - 0.05·Q². A first head equal to the third, or a zero
        // power or exponent, throws.
        if (Math.Pow(pnt[1].x, n) != 0D)
          K = (pnt[0].y - pnt[1].y) / Math.Pow(pnt[1].x, n);
        else
          throw new Exception();

        if (n != 0D)
          Qlim = Math.Exp((Math.Log(pnt[0].y) - Math.Log(K)) / n);
        else
          throw new Exception();

        if (Q > Qlim)
          Hpompa = 0;
        else
          Hpompa = -(pnt[0].y - K * Math.Pow(Q, n));


      }
      else
      {

        // curva Runge:  (Q - Q0) / (Q1 - Q0) = (H1 - H) / (H1 - H0) 
        
        for (int i = 1; i < pnt.Length; i++)
        {

          // When Q falls exactly on a shared vertex, both segments match and give the same value.
          if (Q >= pnt[i - 1].x && Q <= pnt[i].x)
            Hpompa = -(pnt[i - 1].y + (Q - pnt[i - 1].x) * (pnt[i].y - pnt[i - 1].y) / (pnt[i].x - pnt[i - 1].x));


        }
      }

      // The internal value is kept negative and flipped on return, so heads come out positive.
      return -Hpompa;
    }

    /// <summary>
    /// The flow limit is 0 for zero or two points, the parabola root for one point, and the last
    /// point's x otherwise (three points included).
    /// </summary>
    public double getQlim()
    {

      point2D[] pnt = this.getCurva();

      if (pnt.Length == 0 || pnt.Length == 2) return 0D;

      if (pnt.Length == 1)
      {

        // curva 0: solo punto di lavoro
        double Ydel = pnt[0].y * 1.3333333333333335;
        double n = (Ydel - pnt[0].y) / (Math.Pow(pnt[0].x, 2));
        return Math.Sqrt(Ydel / n);

      }

      // punto di lavoro
      return pnt[pnt.Length - 1].x;

    }

    public string getCurvaS()
    {

      // ritorna la lista del punti della curva della pompa
      double x, y;
      List<point2D> points = new List<point2D>();

      csiTipologia pompa = component.getTipologia(this.Pompa, false);

      if (pompa != null)
      {

        // Unlike getCurva, this does not check for empty or "0" strings before parsing.
        string pts = pompa.getParameterS("CurvaPompa");
        string[] pp = pts.Split(new Char[] { '#', ',' });

        for (int i = 1; i <= pp.Length; i+=2)
        {
          x = Convert.ToDouble(pp[i - 1]);
          y = Convert.ToDouble(pp[i]);
          points.Add(new point2D(x, y));

        }


        string s = "";

        for (int i = 1; i <= points.Count; i++)
        {

          if (i > 1) s = s + ";";

          // Outputs the points as a flat ';'-separated x;y list; a missing pump tipologia yields
          // null.
          s = s + points[i - 1].x.ToString() + ";" + points[i - 1].y.ToString();
        }

        return s;
      }

      return null;

    }

    // pulizia dei link obsoleti
    public override void updateLink()
    {

      // Entries whose object no longer resolves are dropped and the survivors rejoined with ';'.
      // LinkPos is left as is in this branch.
      if (Link.Contains(";"))
      {
        string link = "";
        string[] l = Link.Split(new Char[] { ';' });
        for (int i = 1; i <= l.Length; i++)
        {
          csiObject obj = csiObjectLink.getCsiObject(this.component, l[i - 1]);
          if (obj != null)
          {
            if (!link.Equals("")) link = link + ";";
            link = link + l[i - 1];

          }
        }
        Link = link;
      }
      else
      {
        if (!Link.Equals(""))
        {
          csiObject obj = csiObjectLink.getCsiObject(this.component, Link);
          if (obj == null)
          {
            // A single stale link clears both Link and LinkPos.
            Link = LinkPos = "";
          }


        }
      }

    }

    public void findElements()
    {

     // Links are always rebuilt from scratch from the current position.
     Link = "";


      // il sollevamento viene collegato alle condotte
      // con almeno un estremo entro la precisione

      int precisione = 1;

      point3D pt = new point3D(X, Y, Z);

      int ot = (int)csiObjectType.OTCondotta;
      // Files with extension "acq" match OTConduttaAric conduits; every other extension uses
      // OTCondotta.
      if (getExt() == "acq") ot = (int)csiObjectType.OTConduttaAric;

      csiObject[] lst;
      lst = component.getObjects(ot);

      if (lst != null)
      {

        for (int i = 1; i <= lst.Length; i++)
        {
          csiProduct obj = (csiProduct)lst[i - 1];

          // Plan coordinates (mode 0) are loaded so the ends can be compared in 2D.
          obj.coords = obj.loadCoords(0);

          // The start end is tested first, so a conduit whose two ends both fall within precision
          // 1 of the station is recorded only once, as ".I".
          if (obj.coords[0].Equal2D(pt, precisione))
          {

            if (Link.Equals(""))
              Link = Link + obj.getLink() + ".I";
            else
              Link = Link + ";" + obj.getLink() + ".I";

          }
          else if (obj.coords[obj.coords.Length - 1].Equal2D(pt, precisione))
          {
            if (Link.Equals(""))
              Link = Link + obj.getLink() + ".E";
            else
              Link = Link + ";" + obj.getLink() + ".E";

          };


        }

      }

    }


    public override string[] getChartList()
    {
      return new string[] {
        "Q",
        "H",
      };
    }

    public override csiChartData getChartData(csiChartMode mode)
    {

      // The chart samples ten flows, Q = (i-1)·Qlim/10. With Qlim = 20 that gives 0, 2, … 18, so
      // the last sample sits at 0.9·Qlim.
      const int tratto = 10;

      csiChartData chartData = new csiChartData();
      csiSeriesDataChart serie = null;

      chartData.Title = "Curva della pompa Q-H";
      serie = new csiSeriesDataChart("Q-H", "Q[l/s]", "H[m]", csiChartType.Line);

      // A zero flow limit (no curve or two points) produces no chart.
      double Qlim = getQlim(); if (Qlim == 0D) return null;
      double Qtratto = Qlim / tratto;
      for (int i = 1; i <= tratto; i++)
      {
        double Q = (i - 1) * Qtratto;
        serie.addPoint(Q, getHPompa(Q));
      }

      chartData.addSeries(serie);

      return chartData;


    }

    #region "properties"



    [Description("Posizione"), Category("B) Posizione")]
    public string Posizione
    {
      // Each read recomputes the label and writes it to the "Posizione" variable, returning
      // setVarS's result.
      get { return this.setVarS("Posizione", getLabelPosizione(this)); }
    }


    [DisplayName("Gruppo di pompaggio")]
    [Description("Tipologia del gruppo di pompaggio")]
    [Category(catImpianto)]
    [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
    public string Pompa
    {
      get { return getVarS("Pompa"); }
      set { this.setVar("Pompa", value); }
    }



    [DisplayName("Condotta di mandata")]
    [Description("Tipologia della condotta di mandata")]
    [Category(catImpianto)]
    [Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
    public string Mandata
    {
      get { return getVarS("Mandata"); }
      set { this.setVar("Mandata", value); }
    }

    [DisplayName("Lunghezza mandata")]
    [Description("Lunghezza della condotta di mandata")]
    [Category(catImpianto)]
    [SdM(uSdM.m, uSdM.ft)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double LMandata
    {
      get { return getVarD("LMandata"); }
      set { this.setVar("LMandata", value); }
    }

    [DisplayName("DY mandata")]
    [Description("Perdita di carico della condotta di mandata")]
    [Category(catImpianto)]
    [SdM(uSdM.m, uSdM.ft)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double DYMandata
    {
      get { return getVarD("DYMandata"); }
      set { this.setVar("DYMandata", value); }
    }

    [DisplayName("Portata sollevata")]
    [Description("Portata sollevata")]
    [Category(catImpianto)]
    [SdM(uSdM.litri_sec, uSdM.litri_sec)]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Qsoll
    {
      get { return getVarD("Qsoll"); }

      set { this.setVar("Qsoll", value); }
    }




    #endregion
  }



}
