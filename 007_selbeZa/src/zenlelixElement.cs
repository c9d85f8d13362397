/*
 * Builds, places, draws and lists commands for a product whose geometry type can be "puntuale",
 * "lineare" or "areale". Each geometry method looks up that type for the current draw mode and
 * hands the work to the matching point, line, multi-line or area representation helper. The 3D
 * path turns the loaded coordinates into an extruded solid. The command list built by getCommands
 * is rebuilt inside ExecuteAction to map an action number back to its key. csiProductComparer
 * orders products by one named variable read as string, double or int.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
  public class csiElement : csiProduct
  {
    //INIT:-------------------------------------------------------------------------------------
    public csiElement(csiComponent component) : base(component, 0) { }
    public csiElement(csiComponent component, int index) : base(component, index) { }
    /// <summary>
    /// init runs only when bInit is true, after the base constructor; the other two constructors
    /// never call it.
    /// </summary>
    public csiElement(csiComponent component, int index, bool bInit) : base(component, index)
    {
      if (bInit == true) init();
    }
    public override void init()
    {
      base.init();
    }
    public override void setDefault()
    {
      base.setDefault();
    }
    //-------------------------------------------------------------------------------------    
    //MOUSE ACTION:-------------------------------------------------------------------------------------
    public override void moveLocation(csiDrawMode mode, double dx, double dy)
    {
      // In SCHEMA mode a move always goes through the point representation, whatever the geometry
      // type; every other mode uses the base behaviour.
      if (mode.drawmode == csiRootObject.KLT_DRAWMODE.SCHEMA)
      {
        csiRappresentazionePunto.moveLocation(this, mode, dx, dy);
      }
      else
      {
        base.moveLocation(mode, dx, dy);
      }
    }
    //-------------------------------------------------------------------------------------    
    //GRAPHIC BUILD -------------------------------------------------------------------------
    public override bool newGraphObject(csiObject.csiNewObjectRequest req)
    {
      // The geometry type is looked up for "pianta" unless the view reports draw mode 4, in which
      // case "schema" is used; an unmatched type returns false.
      string gmode = "pianta";
      if ((req.view as IEdsCADView).getDrawMode() == 4)
        gmode = "schema";
      if ((getGeometryType(gmode)).Equals("puntuale"))
        return csiRappresentazionePunto.newGraphObject(this, req);
      if ((getGeometryType(gmode).Equals("lineare")))
      {
        if (this.isMultiline() == true)
          return csiRappresentazioneMultiLinea.newGraphObject(this, req);
        else
          return csiRappresentazioneLinea.newGraphObject(this, req);
      }
      if ((getGeometryType(gmode).Equals("areale")))
        return csiRappresentazioneArea.newGraphObject(this, req);
      return false;
    }

    //new move
    public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
    {
      // Coordinates are rebased in place on the base point of the object linked to this component
      // in the view, e.g. X = [10, 12] with base x 4 becomes [6, 8]. If no linked object is found,
      // nothing changes.
      csiObjectLink rifl = new csiObjectLink(mode.view.getCsiObject());
      csiObject obbase = rifl.getCsiObject(this.component);
      if (obbase != null)
      {
        point3D rif = obbase.getBasePoint();
        for (int i = 1; i <= X.Length; i++)
        {
          X[i - 1] -= rif.x;
          Y[i - 1] -= rif.y;
        }
        // Only area and line geometry are moved here, and lines always use the multi-line helper;
        // the method returns false on every path.
        if (getGeometryType(csiObject.getGraphType(mode.drawmode)).Equals("areale"))
        {
          csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
        }
        else if (getGeometryType(csiObject.getGraphType(mode.drawmode)).Equals("lineare"))
        {
          csiRappresentazioneMultiLinea.setLocation(this, mode, X, Y, Z, false);
        }
      }
      return false;
    }

    //new move
    public override bool setLocation(csiDrawMode mode, double X, double Y, double Z, ref csiObject.csiNewObjectRequest req, int index)
    {
      // Single-point placement writes X and Y for the current draw mode and reports success.
      selbeZa.csiObject drawob = this.component.getDrawObject(mode.view);
      getRif(drawob);
      setX(mode.drawmode, X);
      setY(mode.drawmode, Y);
      return true;
    }

    
    //-------------------------------------------------------------------------------------          
    //check actions
    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
      // Only command 1 in mode 0 is changed, by setting its columns to "Nome"; the same object is
      // returned.
      if ((ac.cmd == 1) && (ac.mode == 0))
        ac.columns = "Nome";
      return ac;
    }

    //get actions
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> commands = base.getCommands();
      // The base may return null, so an empty dictionary is used to let the additions below work.
      if (Object.Equals(commands, null))
      {
        commands = new Dictionary<string, csiActionCommand>();

      }
      if (this.csiType() == 210)
      {
        // Remove on a missing key does nothing, so this is harmless when "Tipologia" is absent.
        commands.Remove("Tipologia");
      }
      if (this.canExploreData())
      {
        csiActionCommand cmd = new csiActionCommand(component, this);
        cmd.cmd = 62;
        cmd.ot_type = this.csiType();
        cmd.title = "Esplora dati";
        cmd.icon = 320;
        cmd.bDataEditView = true;
        // Commands are keyed by title, so Add throws if a command with the same title is already
        // present.
        commands.Add(cmd.title, cmd);
      }
      if (this.useTags() == true)
      {
        csiActionCommand cmd = new csiActionCommand(component, this);
        // The Tags command number is the count at this point plus one, e.g. 5 existing commands
        // give number 6.
        cmd.cmd = commands.Count + 1;
        cmd.bSend2obj = true;
        cmd.title = "Tags";
        cmd.icon = 1333;
        cmd.bDataListView = true;
        cmd.bCADView = true;
        cmd.bDataEditView = true;
        commands.Add(cmd.title, cmd);
      }
      return commands;
    }


    //do actions
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      // The command list is rebuilt on each call, so the action number must match the numbering
      // getCommands produces now.
      string ckey = component.getCommandKey(getCommands(), action);
      // execute
      if (ckey.StartsWith("Tags"))
      {
        // The sender is told apart by its runtime type name; a Tags key returns true even when
        // neither name matches.
        if (sender.GetType().Name == "frmDataGridEditor")
        {
          (((IEdsListView)sender)).onTags();
        }
        else if (sender.GetType().Name == "edsCADView")
        {
          (((IEdsCADView)sender)).onTags();
        }
        return true;
      }
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }
    //-------------------------------------------------------------------------------------
    //shapes
    //get shape 2
    public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
    {
      string gtype = getGeometryType(csiObject.getGraphType(mode.drawmode));
      // Unlike newGraphObject, line geometry here always uses the multi-line helper; an unknown
      // type gives null.
      if (gtype.Equals("puntuale"))
        return csiRappresentazionePunto.getShape2D(this, mode, rif);
      if (gtype.Equals("lineare"))
        return csiRappresentazioneMultiLinea.getShape2D(this, mode, rif);
      if (gtype.Equals("areale"))
        return csiRappresentazioneArea.getShape2D(this, mode, rif);
      return null; 
    }

    //shape 3
    public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
    {
      // Without a tipologia there is no shape; without coordinates an empty shape is returned.
      if (Object.Equals(getTipologia(), null))
        return null;
      csiShape3D sh3 = new csiShape3D();
      //------------- genera coordinate punti e centro


      this.coords = loadCoords(mode.drawmode);
      if (coords == null || coords.Length == 0) return sh3;
      double zq = 0;
      point3D[] pp = new point3D[coords.Length];
      for (int k = 1; k <= pp.Length; k++)
        pp[k - 1] = new point3D(coords[k - 1].x, coords[k - 1].y, (double)(zq + coords[k - 1].z));
      // Each point is shifted so the first one becomes the origin. Going in reverse leaves pp[0]
      // for last, so its values stay intact as the reference: (5,3),(7,4) becomes (0,0),(2,1).
      foreach (point3D p in pp.Reverse<point3D>())
      {
        p.x -= pp[0].x;
        p.y -= pp[0].y;
      }
      //------------- genera disegno

      sh3.makePolylineXY(pp, (double)this.getAltezzaEstrusione(), true, true, true);
      //------------- calcola offset//
      if (!Object.Equals(rif, null))
        sh3.translate((double)(rif.x + this.getX(mode.drawmode)), (double)(rif.y + this.getY(mode.drawmode)), (double)(rif.z + this.getZ(mode.drawmode)));
      //------------- 
      sh3.setTooltip(this.getTooltip(mode));
      // Links the solid back to this element by type and ID.
      sh3.setLink(this.csiType(), this.ID);
      return sh3;
    }



    //-------------------------------------------------------------------------------------    
    //draw
    public override void draw(csiDrawMode mode)
    {

      selbeZa.csiObject drawob = this.component.getDrawObject(mode.view);
      // The element's layer is created and made current; the previous layer is kept so it can be
      // restored at the end.
      mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
      string oldlayer = mode.view.changeLayer(getLayerName(mode));
      csiRifInfo rif = null;
      // In plan mode coordinates are loaded only if missing, and rif stays null, so the 2D shape
      // gets no reference offset.
      if (mode.drawmode == csiRootObject.KLT_DRAWMODE.PIANTA)
      {
        if (this.coords == null)
          this.coords = loadCoords(mode.drawmode);
        if (this.coords == null) return;
        csiShape2D sh = this.getShape2D(mode, rif);
        if (sh != null) sh.draw(mode.cadView());
      }
      else if (mode.drawmode == csiRootObject.KLT_DRAWMODE._3D)
      {
        if (this.coords == null)
          this.coords = loadCoords(mode.drawmode);
        if (this.coords == null) return;
        // 3D takes its reference from the component's draw object for this view.
        rif = this.getRif(drawob);
        csiShape3D sh = this.getShape3D(mode, rif);
        if (sh != null) sh.drawSolid(mode.cadView());
      }
      else if (mode.drawmode == csiRootObject.KLT_DRAWMODE.SCHEMA)
      {
        // Schema mode uses the argument-less reference and does not check coordinates.
        rif = this.getRif();
        csiShape2D sh = this.getShape2D(mode, rif);
        if (sh != null) sh.draw(mode.cadView());
      }
      mode.view.changeLayer(oldlayer);
    }
    //-------------------------------------------------------------------------------------    

  }
  /// <summary>
  /// Compares two products by the variable varname, read as a string ('S'), double ('D') or int
  /// ('I') depending on type.
  /// </summary>
  public class csiProductComparer : IComparer<csiProduct>
  {
    public string varname;
    public char type;
    public csiProductComparer(string varname, char type)
    {
      this.varname = varname;
      this.type = type;
    }
    public int Compare(csiProduct x, csiProduct y)
    {
      if (type == 'S')
        return
        x.getVarS(varname).CompareTo(
        y.getVarS(varname));
      if (type == 'D')
        return x.getVarD(varname).CompareTo(
        y.getVarD(varname));
      if (type == 'I')
        return x.getVarI(varname).CompareTo(
        y.getVarI(varname));
      // An unsupported type character is only detected here, at the first comparison, not in the
      // constructor.
      throw new Exception("ordinamento non valido!");
    }
  }
}
