  /*
   * Defines a road cross-section object that holds a list of section elements and can copy, save,
   * load, measure and draw them. Elements are the objects fetched with type 600 whose Link equals
   * this section's link; they are cast to csiElementoSezioneStradale and read for type, position,
   * size and slope. drawSezione draws each element into a CAD view and returns their edge points,
   * and it can call calcSagoma to add the outer outline, where embankment lines are cut against a
   * ground profile. saveExternalData and loadExternalData move the section table and the element
   * table together through one XML file. getCommands and ExecuteAction open the filtered element
   * list or start drawing.
   */
  using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
namespace selbeZa
{
  /// <summary>
  /// This class implements the "sezioneStradale" object.
  /// This object contains values specific for all the sections in the line
  /// </summary>
  public partial class csiSezioneStradale : csiObject, ISezioneEMTrasporto
  {
    #region attributi
    /// <summary>
    /// Category names that group the properties in the property grid; only catSedeStradale is
    /// applied to a property here.
    /// </summary>
    private const string catSedeStradale = "A) Sede stradale";
    private const string catCarreggiata = "B) Carreggiata";
    private const string catBanchinaSx = "C.1) Banchina Sx";
    private const string catBanchinaDx = "C.2) Banchina Dx";
    private const string catCassonetto = "D) Cassonetto";
    #endregion
    #region costruttori
    /// <summary>
    /// Does not call init; add uses this constructor and creates the data row itself.
    /// </summary>
    public csiSezioneStradale(csiComponent component)
      : base(component)
    {
    }
    public csiSezioneStradale(csiComponent component, int index) : base(component, index)
    {
      init();
    }

    /// <summary>
    /// bInit lets the caller skip init, for example when the data will be filled in later.
    /// </summary>
    public csiSezioneStradale(csiComponent component, int index, bool bInit)
      : base(component, index)
    {
      if(bInit)init();
    }

    #endregion
    #region methods

    #region csiObject methods
    public override void setDefault()
    {
      base.setDefault();
    }
        
    public override void init()
    {
      base.init();
    }
    public override string objectName()
    {
      return "SezioneStradale";
    }
    public override string objectListName()
    {
      return "SezioniStradali";
    }
    public override int csiType()
    {
      return 588;
    }
    public override int getIcon(int mode)
    {
      return 1329;
    }
    /// <summary>
    /// No validation is done: every check mode returns csiCheck.getTrue().
    /// </summary>
    public override csiCheck getCheck(checkMode mode)
    {
      return csiCheck.getTrue();
    }
    #region links
    /// <summary>
    /// This method is used to define new links with format
    /// </summary>
    /// <param name="Link"></param>
    /// <param name="LinkPos"></param>
    public void setLink(string Link, string LinkPos)
    {
      // Both values go through the property setters, so they are stored as object variables and
      // not in fields.
      this.Link = Link;
      this.LinkPos = LinkPos;
    }
    #endregion
    #region alternative modes
    /// <summary>
    /// copy from the same class object
    /// </summary>
    /// <param name="csiObj">the object we have to copy from</param>
    public override void copyFrom(csiObject csiObj)
    {
      
      // The base copy runs first, so the cast below throws InvalidCastException when csiObj is not
      // a csiSezioneStradale.
      base.copyFrom(csiObj);
      csiSezioneStradale sezioneStradale = (csiSezioneStradale)csiObj;
      //copy all the variables
      if((object)component == (object)csiObj.component)
        Nome = component.getNextName(csiType(), sezioneStradale.Nome + "_");
      else
        Nome = sezioneStradale.Nome;
      // The source's elements are found through the source's link; each one is re-created in this
      // component under this object's link, so the copy owns its own elements.
      csiObject[] listaDati = csiObj.component.getObjects(600, "Link", csiObj.getLink());
      if(listaDati != null && listaDati.Length > 0)
      {
        for(int i = 1; i <= listaDati.Length; i++)
        {
          csiElementoSezioneStradale elem = listaDati[i-1] as csiElementoSezioneStradale;
          csiElementoSezioneStradale elem1 = csiElementoSezioneStradale.add(component, getLink(), elem.Tipo, elem.X, elem.Y, elem.Lunghezza, elem.Altezza, elem.Pendenza, elem.Geometria);
          // Direzione is not a parameter of add, so it is copied separately on the new element.
          elem1.setVar("Direzione", elem.Direzione);
        }
      }
    }
    /// <summary>
    /// This method returns true if the object is able to save the contents in another format
    /// </summary>
    /// <param name="mode">for future use</param>
    /// <returns></returns>
    public override bool canSaveExternalData(int mode)
    {
      return true;
    }
    /// <summary>
    /// This method returns true if the object is able to load the contents from external file
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    public override bool canLoadExternalData(int mode)
    {
      return true;
    }

    public override string getFilterExportData(int mode)
    {
      return "File sagome|*.sagome";
    }
    public override string getFilterImportData(int mode)
    {
      return "File sagome|*.sagome";
    }
    /// <summary>
    /// Return true in case of alternative new mode
    /// </summary>
    /// <returns></returns>
    public override bool isAlternativeNew()
    {
      return true;
    }
    /// <summary>
    /// default behavior for all the new objects.
    /// </summary>
    public override void onAlternativeNewObject()
    {
      // Creating a new section opens a wizard for this type instead of adding a default object
      // directly, because isAlternativeNew returns true.
      csiActionCommand.ShowWizard(component, this, csiType(), 0);
    }
    #endregion
    #endregion
    /// <summary>
    /// This function makes an object of this class in the collection
    /// </summary>
    /// <param name="component">collection</param>
    /// <returns>the added object with the default data</returns>
    public static csiSezioneStradale add(csiComponent component)
    {
      // The row is created first; after that the defaults and a name from getNextName with an
      // empty prefix are set. Only then is the object registered with addNewObject.
      csiSezioneStradale sezioneStradale = new csiSezioneStradale(component);
      sezioneStradale.createDataRow();

      sezioneStradale.setDefault();
      sezioneStradale.Nome = component.getNextName(sezioneStradale.csiType(), "");
      component.addNewObject(sezioneStradale);
      return sezioneStradale;
    }
    /// <summary>
    /// this method is used to save the contents of this object in external file-
    /// </summary>
    /// <param name="filename"></param>
    /// <param name="filter">you can use to choose different formats. It is not used yet.</param>
    /// <returns></returns>
    public override bool saveExternalData(System.String filename, System.String filter)
    {
      // Both the section table and the element table go into one file, so the section and its
      // elements can be restored together.
      DataSet ds = component.getDataSet(588);
      DataTable dtS = component.getDataTable(588);
      DataTable dtE = component.getDataTable(600);
      if (dtS != null && dtE != null)
      {
        String oldName = ds.DataSetName;
        // The wrapping root tag is written by hand because two separate table XML blocks cannot
        // share one document root otherwise.
        StreamWriter sw = new StreamWriter(filename);
        sw.WriteLine("<SagomeDataSet>");
        // DataTable.WriteXml uses the owning DataSet's name as the root element, so the name is
        // changed before each table to label its block, and the old name is restored afterward.
        ds.DataSetName = "SezioneStradaleDataSet";
        dtS.WriteXml(sw);
        sw.WriteLine("");
        ds.DataSetName = "ElementoSezioneStradaleDataSet";
        dtE.WriteXml(sw);
        sw.WriteLine("");
        sw.WriteLine("</SagomeDataSet>");
        sw.Close();
        ds.DataSetName = oldName;
      }
      // Returns true even when either table is missing and nothing is written.
      return true;
    }
    /// <summary>
    /// This method is used to load the contents in this object from external file.
    /// </summary>
    /// <param name="filename"></param>
    /// <returns></returns>
    public override bool loadExternalData(System.String filename)
    {
      DataSet ds = component.getDataSet(588);
      DataTable dtS = component.getDataTable(588);
      DataTable dtE = component.getDataTable(600);
      if (dtS != null && dtE != null)
      {
        // Both tables are emptied before ReadXml, so the loaded file replaces all sections and
        // elements in the dataset instead of merging with them.
        dtS.Clear();
        dtE.Clear();
        ds.ReadXml(filename);
      }
      return true;
    }
    #endregion
    #region overrides
    /// <summary>
    /// The method is override to create the list of commands we can execute from this object
    /// </summary>
    /// <returns></returns>
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> commands = new Dictionary<string, csiActionCommand>();
      csiActionCommand command = null;
      command = new csiActionCommand(component, this);
      command.bSend2obj = true;
      // The dictionary is empty at this point, so the first command gets cmd 1; the second is
      // fixed to 5.
      command.cmd = commands.Count + 1;
      command.title = "Elementi";
      command.bDataEditView = true;
      command.bDataListView = true;
      command.bCADView = true;
      command.icon = 390;
      // Commands are keyed by title, and ExecuteAction matches on these titles through
      // getCommandKey.
      commands.Add(command.title, command);
      command = new csiActionCommand(component, this);
      command.cmd = 5;
      command.ot_type = csiType();
      command.objID = ID;
      command.title = "Disegna";
      command.icon = 1058;
      command.bDataListView = true;
      commands.Add(command.title, command);

      return commands;
    }
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      // The action number is turned back into the title key from a fresh getCommands list.
      string cmdKey = component.getCommandKey(getCommands(), action);
      if (cmdKey.Equals("Elementi"))
      {
        // Stores this section's link in a static field of the element class; this shared state
        // stays set after the call.
        csiElementoSezioneStradale.link_sezione = getLink();
        csiActionCommand c = new csiActionCommand(component, this);
        c.cmd = 54;
        c.ot_type = 600;
        // The list shows only the elements whose Link is this section's link, sorted by Pos.
        c.filter = "Link='" + getLink() + "'";
        c.title = "Elementi";
        c.bDataEditView = true;
        c.bDataListView = true;
        c.icon = 390;
        c.order = "Pos";
        component.switchCommand(c);
      }
      // The base action runs for every command, also after the element list has been opened.
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }
    #endregion
    #region sagoma
    /// <summary>
    /// This method is used to create the cross section of the top
    /// </summary>
    /// <param name="Qp"></param>
    /// <param name="terreno">array that represent the ground profile</param>
    /// <returns>the outline of all the elements</returns>
    public point2D[] calcSagoma(double Qp, point2D[] terreno)
    {
      // Builds the outline left to right in section coordinates, with heights offset by Qp.
      // Elements at X >= 0 are appended, and elements at X < 0 are inserted at the front. For
      // example, with Qp 0, corsia X=0 L=3.5 and then corsia X=-3.5 L=3.5 give
      // (-3.5,0),(0,0),(0,0),(3.5,0) before duplicates are removed.
      List<point2D> points = new List<point2D>();
      // Returns null when the section's Link does not resolve to a road object.
      csiStrada tp = (csiStrada)csiObjectLink.getCsiObject(component, Link);
      if (tp == null)
        return null;
      // Elements are read in pos order, which sets the order in which front inserts and appends
      // build the outline.
      csiObject[] listaDati = component.getObjectsFS(600, "Link='" + getLink() + "'", "pos");
      if(listaDati != null && listaDati.Length > 0)
      {
        foreach(csiObject Obj in listaDati)
        {
          csiElementoSezioneStradale elem = Obj as csiElementoSezioneStradale;
          point2D p1 = new point2D(elem.X, Qp + elem.Y);
          // Lanes, shoulders and sidewalks each add their top edge, from X to X+Lunghezza at
          // height Qp+Y.
          if (elem.Tipo.Equals("corsia") || elem.Tipo.Equals("banchina") || elem.Tipo.Equals("marciapiede"))
          {
            if (elem.X >= 0)
            {
              points.Add(p1);
              points.Add(new point2D(p1.x + elem.Lunghezza, p1.y));
            }
            else
            {
              // The end point goes in first and the start point then goes in before it, so the
              // pair stays in left-to-right order at the front.
              points.Insert(0, new point2D(p1.x + elem.Lunghezza, p1.y));
              points.Insert(0, p1);
            }
          }
          // Embankments are traced only when a ground profile is given; their foot is where a
          // sloped line from the element start meets the ground polyline.
          if (elem.Tipo.Equals("scarpata") && terreno != null)
          {
            point2D a, b;
            a = p1;
            b = null;
            retta r = new retta(false);
            double ang = -elem.Pendenza;
            // The reference ground height is the first profile point, or the last one when
            // Direzione is "destra".
            double y = terreno[0].y;
            if (elem.Direzione.Equals("destra"))
              y = terreno[terreno.Length - 1].y;
            // The start point above the ground height gives angle -Pendenza, or 180+Pendenza for X
            // < 0. Otherwise the angle is Pendenza, or 180-Pendenza for X < 0.
            if (a.y > y)
            {
              if (elem.X < 0)
                ang = 180 + elem.Pendenza;
              r.rettaIncl(a.x, a.y, ang);
              point2D[] pp = geometry.intersecaPoly(terreno, r);
              // Only the first intersection is used; with no intersection, b stays null and the
              // embankment adds no points.
              if (pp.Length > 0)
                b = new point2D(pp[0]);
            }
            else
            {
              ang = elem.Pendenza;
              if (elem.X < 0)
                ang = 180 - elem.Pendenza;
              r.rettaIncl(a.x, a.y, ang);
              point2D[] pp = geometry.intersecaPoly(terreno, r);
              if (pp.Length > 0)
                b = new point2D(pp[0]);
            }
            if (b != null)
            {
              // aggiorna i valori dela geometria dell'elemento
              elem.setGeomLine(a.x, a.y, b.x, b.y);
              if (elem.X < 0)
              {
                // On the left side the foot b comes before the top a, so the outline keeps running
                // left to right.
                points.Insert(0, b);
                points.Insert(1, a);
              }
              else
              {
                points.Add(a);
                points.Add(b);
              }
            }
          }
        }
      }
      // Duplicate points, such as shared edges of adjacent elements, are removed before returning.
      points = new List<point2D>(point2D.removeDuplicate(points.ToArray()));
      return points.ToArray();
    }
    /// <summary>
    /// Return the total width of the section
    /// </summary>
    /// <returns></returns>
    public double getLarghezza()
    {
      // Takes the smallest and largest edge among the elements. For "destra" elements the edge is
      // X+Lunghezza; for the others it is X. For example, a left element at X=-3.5 and a "destra"
      // element at X=0 with L=3.5 give 3.5 - (-3.5) = 7.
      double xMin = 1000, xMax = -1000;
      csiObject[] listaDati = component.getObjects(600, "Link", getLink());
      if(listaDati != null)
      {
        for(int i = 1; i <= listaDati.Length; i++)
        {
          csiElementoSezioneStradale elem = listaDati[i-1] as csiElementoSezioneStradale;
          if (elem.Direzione == "destra")
          {
            if (elem.X + elem.Lunghezza < xMin)
              xMin = elem.X + elem.Lunghezza;
            if (elem.X + elem.Lunghezza > xMax)
              xMax = elem.X + elem.Lunghezza;
          }
          else
          {
            if (elem.X < xMin)
              xMin = elem.X;
            if (elem.X > xMax)
              xMax = elem.X;
          }
        }
      }
      return xMax - xMin;
    }

    /// <summary>
    /// Draws every element into the CAD view and returns the element edges in section coordinates,
    /// sorted by x and without duplicates. rif gives the origin (x, y) and the horizontal (sc) and
    /// vertical (sc2) scales of the drawing.
    /// </summary>
    public point2D[] drawSezione(csiDrawMode mode, double Prog, csiRifInfo rif, double Qp, point2D[] terreno, bool bSagoma)
    {
      List<point2D> rPoints = new List<point2D>();
      IEdsCADView view = mode.cadView(); //cast in V into IEdsCADView.
      csiStrada tp = (csiStrada)csiObjectLink.getCsiObject(component, Link);
      if(terreno != null)
      {
        for(int i = 1; i <= terreno.Length; i++)
          terreno[i-1].x = terreno[i-1].x;
      }
      // The elements are updated before they are read below.
      updateElements();
      if (tp != null)
      {
        // The tooltip and link come from the altimetric element at chainage Prog, or from the road
        // itself when none is found. After them, a small circle marks the profile height Qp.
        csiElementoTracciatoAltimetrico elt = csiElementoTracciatoAltimetrico.getElemento(component, tp.getLinkName(), Prog);
        if (elt != null)
        {
          view.setTooltip(elt.getTooltip(mode));
          view.setLink(elt.getLink());
          view.addCircle(rif.x, rif.y + Qp * rif.sc2, 0.01);
        }
        else
        {
          view.setTooltip(tp.getTooltip(mode));
          view.setLink(tp.getLink());
          view.addCircle(rif.x, rif.y + Qp * rif.sc2, 0.01);
        }
      }
      csiObject[] listaDati = component.getObjects(600, "Link", getLink());
      if (listaDati != null && listaDati.Length > 0)
      {
        foreach (csiObject Obj in listaDati)
        {
          csiElementoSezioneStradale elem = Obj as csiElementoSezioneStradale;
          point2D p1 = new point2D(elem.X, Qp + elem.Y);
          // p1 is in section coordinates and p2 in drawing coordinates. For example, rif x=10,
          // y=20, sc=1, sc2=2, X=1, Y=0.5 and Qp=3 give p1=(1,3.5) and p2=(11,27).
          point2D p2 = new point2D(rif.x + elem.X * rif.sc, rif.y + (Qp + elem.Y) * rif.sc2);
          // The slope is turned into an angle with Atan, and that angle rotates the rectangle.
          double ang = Math.Atan(elem.Pendenza);
          view.setTooltip(elem.getTooltip(mode));
          view.setLink(elem.getLink());
          if (elem.Tipo.Equals("corsia"))
          {
            view.setColor(csiColor.red);
            view.addRectangle(view.getColor(), "//", p2.x, p2.y, elem.Lunghezza * rif.sc, elem.Altezza * rif.sc, ang);
            rPoints.Add(p1);
            rPoints.Add(new point2D(p1.x + elem.Lunghezza, p1.y));
          }
          else if (elem.Tipo.Equals("marciapiede") || elem.Tipo.Equals("banchina") || elem.Tipo.Equals("spartitraffico"))
          {
            // banchina, marciapiedi e spartitraffico
            if (elem.Tipo.Equals("banchina"))
              view.setColor(csiColor.green);
            else if (elem.Tipo.Equals("marciapiede"))
              view.setColor(csiColor.fucsia);
            else if (elem.Tipo.Equals("spartitraffico"))
              view.setColor(csiColor.foreground);
            view.addRectangle(view.getColor(), "", p2.x, p2.y, elem.Lunghezza * rif.sc, elem.Altezza * rif.sc, ang);
            rPoints.Add(p1);
            rPoints.Add(new point2D(p1.x + elem.Lunghezza, p1.y));
          }
          else if (elem.Tipo.Equals("cunetta"))
          {
            // The drainage channel's total width is Li+Lc+Le, for example 0.5+0.3+0.2 = 1.0. The
            // same width is used for the returned edge points.
            double largT = elem.Li + elem.Lc + elem.Le;
            view.setColor(csiColor.yellow);
            view.polylineStart(view.getColor(), "//", 6);
            view.polylineAdd(p2.x, p2.y);
            view.polylineAdd(p2.x + largT, p2.y);
            view.polylineAdd(p2.x + largT, p2.y + elem.He);
            // Ribaltata changes which inner vertices are used, which flips the profile of the
            // shape.
            if (!elem.Ribaltata)
            {
              view.polylineAdd(p2.x + largT - elem.Le, p2.y + elem.He);
              view.polylineAdd(p2.x + largT - elem.Le - elem.Lc, p2.y + elem.He - elem.Hi);
            }
            else
            {
              view.polylineAdd(p2.x + largT - elem.Le, p2.y + elem.He - elem.Hi);
              view.polylineAdd(p2.x + largT - elem.Le - elem.Lc, p2.y + elem.Profondità + elem.Hi);
            }
            view.polylineAdd(p2.x, p2.y + elem.Profondità + elem.Hi);
            view.polylineEnd(true);
            rPoints.Add(p1);
            rPoints.Add(new point2D(p1.x + largT, p1.y));
          }
          else if (elem.Tipo.Equals("cordolo"))
          {
            // The curb's width is Li+Le and its height is Profondità+He+Hi; Ribaltata chooses on
            // which side the top is lowered by Hi.
            double largT = elem.Li + elem.Le;
            double altT = elem.Profondità + elem.He + elem.Hi;
            view.setColor(csiColor.yellow);
            view.polylineStart(view.getColor(), "\\", 5);
            view.polylineAdd(p2.x, p2.y);
            view.polylineAdd(p2.x + largT, p2.y);
            if (!elem.Ribaltata)
            {
              view.polylineAdd(p2.x + largT, p2.y + altT);
              view.polylineAdd(p2.x + largT - elem.Le, p2.y + altT);
              view.polylineAdd(p2.x, p2.y + altT - elem.Hi);
            }
            else
            {
              view.polylineAdd(p2.x + largT, p2.y + altT - elem.Hi);
              view.polylineAdd(p2.x + largT - elem.Le, p2.y + altT);
              view.polylineAdd(p2.x, p2.y + altT);
            }
            view.polylineEnd(true);
            rPoints.Add(p1);
            rPoints.Add(new point2D(p1.x + largT, p1.y));
          }
          else if (elem.Tipo.Equals("canaletta"))
          {
            double largT = elem.Li + elem.Lc + elem.Le;
            double altT = elem.Profondità;
            view.setColor(csiColor.yellow);
            // The small channel is built as a polygon from one absolute start point followed
            // mostly by relative steps, and it is then drawn as a single polyline.
            Polygon pos = new Polygon();
            pos.add(p2.x, p2.y);
            pos.addRel(elem.Lc, 0);
            pos.addRel(elem.Le, elem.He);
            pos.addRel(-elem.Profondità, 0);
            pos.addRel(2, -elem.Profondità, elem.Profondità);
            pos.addRel(-(elem.Lc - 2 * elem.Profondità), 0);
            pos.add(p2.x - elem.Lc + elem.Profondità, p2.y + elem.Hi);
            pos.addRel(-elem.Profondità, 0);
            view.polyline(view.getColor(), "\\", pos);
            rPoints.Add(p1);
            rPoints.Add(new point2D(p1.x + largT, p1.y));
          }
          else if (elem.Tipo.Equals("scarpata") && terreno != null)
          {
            point2D a, b;
            a = new point2D(elem.X, Qp + elem.Y);
            b = null;
            retta r = new retta(false);
            double ang = -elem.Pendenza;
            // Here the ground reference end is chosen from the sign of X, the last profile point
            // for X >= 0, and not from Direzione. The angle logic is the same as in calcSagoma.
            double y = terreno[0].y;
            if (elem.X >= 0)
              y = terreno[terreno.Length - 1].y;
            if (a.y > y)
            {
              if (elem.X < 0)
                ang = 180 + elem.Pendenza;
              r.rettaIncl(a.x, a.y, ang);
              point2D[] pp = geometry.intersecaPoly(terreno, r);
              if (pp.Length > 0)
                b = new point2D(pp[0]);
            }
            else
            {
              ang = elem.Pendenza;
              if (elem.X < 0)
                ang = 180 - elem.Pendenza;
              r.rettaIncl(a.x, a.y, ang);
              point2D[] pp = geometry.intersecaPoly(terreno, r);
              if (pp.Length > 0)
                b = new point2D(pp[0]);
            }
            if (b != null)
            {
              // The embankment line is scaled into drawing coordinates like the other shapes; the
              // returned points stay in section coordinates.
              view.addLine(rif.x + a.x * rif.sc, rif.y + a.y * rif.sc2, rif.x + b.x * rif.sc, rif.y + b.y * rif.sc2);
              if (elem.X < 0)
              {
                rPoints.Add(b);
                rPoints.Add(a);
              }
              else
              {
                rPoints.Add(a);
                rPoints.Add(b);
              }
            }
          }
          // Resets the color after each element, so a color chosen for one element does not carry
          // over to the next.
          view.setColor(csiColor.foreground);
        }
      }
      // Points are sorted by x because elements are added in fetch order and not from left to
      // right.
      rPoints.Sort(point2D.xcompare);
      if (bSagoma)
      {
        // The outline is drawn in blue as consecutive segments, using the same scaling as the
        // elements.
        point2D[] sPoints = calcSagoma(Qp, terreno);
        if (sPoints != null && sPoints.Length > 0)
        {
          view.setColor(csiColor.blue);
          for (int i = 2; i <= sPoints.Length; i++)
            view.addLine(rif.x + sPoints[i - 2].x * rif.sc, rif.y + sPoints[i - 2].y * rif.sc2, rif.x + sPoints[i - 1].x * rif.sc, rif.y + sPoints[i - 1].y * rif.sc2);
          view.setColor(csiColor.foreground);
        }
      }
      return point2D.removeDuplicate(rPoints.ToArray());
    }

    #endregion
    #region Drawing
    public override void draw(csiDrawMode mode)
    {
      IEdsCADView view = mode.cadView(); //cast in V into IEdsCADView.
      csiObject drawObject = component.getDrawObject(mode.view); //take the appropriate object (if the movement is active an temporary one).
      // Drawing happens on this object's own layer, and the previous layer is restored at the end,
      // so later drawing stays where it was.
      mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
      string oldLayer = mode.view.changeLayer(getLayerName(mode));
      if (mode.drawmode == 0)
      {
        point2D[] baseRetta = new point2D[2];
        baseRetta[0] = new point2D(-3000, 0);
        baseRetta[1] = new point2D(3000, 0);
        // Only draw mode 0 draws the section, at chainage 0 and with Qp 0, without ground and
        // without the outline.
        point2D[] P2DsezP1 = drawSezione(mode, 0, new csiRifInfo(0,0,0,1,0), 0, null, false);
      }
      mode.view.changeLayer(oldLayer);
    }
    #endregion
    #region properties
    /// <summary>
    /// Hidden from the property grid.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public string LinkPos
    {
      get
      {
        return getVarS("LinkPos");
      }
      set
      {
        setVar("LinkPos",value);
      }
    }

    [System.ComponentModel.Description("Nome della sezione")]
    [System.ComponentModel.Category(catSedeStradale)]
    public string Nome 
    {
      get
      {
        return getVarS("Nome");
      }
      set
      {
        setVar("Nome",value);
      }
    }
    [SdM(uSdM.m,uSdM.m)]
    [System.ComponentModel.DisplayName("Larghezza")]
    [System.ComponentModel.Description("Larghezza")]
    [System.ComponentModel.Category(catSedeStradale)]
    public double Larghezza
    {
      get
      {
        // The width is recalculated from the elements on every read; the result is stored through
        // setVarD, and its return value is given back.
        return setVarD("Larghezza",getLarghezza());
      }
    }

    #endregion
  }
}
