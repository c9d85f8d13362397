/*
 * Finds the circle through three points A, B and C: recalc passes their East/North coordinates to
 * Topo.calcCerchio3p and stores the returned centre and radius. The points can be filled from the
 * CAD selection at init. The Aggiorna command reloads them by name from existing objects of type
 * 523, which the code casts to csiPuntoTopografico. The Disegna command writes them back into the
 * drawing, creating points that are missing by name and moving those that exist. All values live
 * in the object's variable store, so the centre and radius properties only show the last
 * successful recalc.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
  public class csiCalcCerchio : csiCalcObject
  {
    #region Gruppo Variabili
    /// <summary>
    /// Property grid categories; the letter prefix gives the group order.
    /// </summary>
    private const string catPuntoA = "B) Punto A";
    private const string catPuntoB = "C) Punto B";
    private const string catPuntoC = "D) Punto C";
    private const string catCerchio = "E) Cerchio";
    private const string catCalcolo = "F) Calcolo";
    #endregion
    #region EX Resources
    private const string errDomain = "Impossibile effettuare il calcolo";
    private const string errData = "Dati non validi";
    private const string errInput = "Input non valido";
    #endregion
    /// <summary>
    /// Does not call init, so the points are not taken from the CAD selection.
    /// </summary>
    public csiCalcCerchio(csiComponent component) : base(component, 0)
    {
    }
    public csiCalcCerchio(csiComponent component, int index) : base(component, index)
    {
      init();
    }
    public csiCalcCerchio(csiComponent component, int index, bool bInit) : base(component, index)
    {
      if (bInit) init();
    }

    public override void setDefault()
    {
      base.setDefault();
    }
    /// <summary>
    /// Runs only when a CAD view is associated with this type and the selection "c$" is not empty;
    /// the first three selected objects fill A, B and C in selection order.
    /// </summary>
    public override void init()
    {
      base.init();
      IEdsCADView view = component.getAssociateCADView(csiType());
      if (view != null)
      {
        int nPunti = component.getCountSelection("c$");
        if (nPunti > 0)
        {
          csiObject[] objs = component.getSelectionObjects("c$", 523);
          if (!Equals(objs, null))
          {
            // Each slot checks both count and type, so fewer than three objects, or an object of
            // another type, leaves that point unchanged, and objects beyond the third are ignored.
            if (objs.Length>0 && objs[0].csiType()== 523)
            {
              setVar("NomeA", objs[0].getVarS("Nome"));
              setVar("EstA", objs[0].getVarD("X"));
              setVar("NordA", objs[0].getVarD("Y"));
            }
            if (objs.Length>1 && objs[1].csiType() == 523)
            {
              setVar("NomeB", objs[1].getVarS("Nome"));
              setVar("EstB", objs[1].getVarD("X"));
              setVar("NordB", objs[1].getVarD("Y"));
            }
            if (objs.Length>2 && objs[2].csiType() == 523)
            {
              setVar("NomeC", objs[2].getVarS("Nome"));
              setVar("EstC", objs[2].getVarD("X"));
              setVar("NordC", objs[2].getVarD("Y"));
            }
          }
        }
      }
    }

    public override string objectName()
    {
      return "CalcCerchio";
    }
    public override int csiType()
    {
      return 3316;
    }

    public override int getIcon(int mode)
    {
      return 0x04df;
    }
    /// <summary>
    /// Adds Disegna only when a CAD view is associated with this type; its cmd number follows the
    /// base commands, so it depends on how many the base class returns.
    /// </summary>
    public override Dictionary<string, csiActionCommand> getCommands()
    {
      Dictionary<string, csiActionCommand> ret = base.getCommands();
      if (Equals(ret, null)) ret = new Dictionary<string, csiActionCommand>();
      if (!Equals(component.getAssociateCADView(this.csiType()), null))
      {
        csiActionCommand ac = new csiActionCommand(component, this);
        ac.bSend2obj = true;
        ac.cmd = ret.Count + 1;
        ac.icon = 1058;
        ac.ot_type = csiType();
        ac.title = "Disegna";
        ac.bDataEditView = true;
        ac.bDataListView = true;
        ret.Add(ac.title, ac);

      }
      return ret;
    }
    public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
    {
      // The component maps the action number back to a command title, and the branches below
      // compare that title.
      string sKey = component.getCommandKey(getCommands(), action);
      // Reloads coordinates from the points named NomeA, NomeB and NomeC; a name with no match
      // leaves that point's coordinates as they were. This branch does not return, so the action
      // then also goes to the base class.
      if (sKey.Equals("Aggiorna"))
      {
        csiPuntoTopografico ptA = (csiPuntoTopografico)component.getObject(523, "Nome", NomeA);
        if(!Equals(ptA, null))
        {
          EstA = ptA.X;
          NordA = ptA.Y;
        }
        csiPuntoTopografico ptB = (csiPuntoTopografico)component.getObject(523, "Nome", NomeB);
        if (!Equals(ptB, null))
        {
          EstB = ptB.X;
          NordB = ptB.Y;
        }
        csiPuntoTopografico ptC = (csiPuntoTopografico)component.getObject(523, "Nome", NomeC);
        if (!Equals(ptC, null))
        {
          EstC = ptC.X;
          NordC = ptC.Y;
        }
      }
      else if (sKey.Equals("Disegna"))
      {
        // Pushes the stored coordinates into the drawing and returns true whether or not a CAD
        // view exists.
        IEdsCADView cad = component.getAssociateCADView(this.csiType());
        if (!Equals(cad, null))
        {
          csiPuntoTopografico ptA = (csiPuntoTopografico)component.getObject(523, "Nome", NomeA);

          if (Equals(ptA, null))
          {
            // A missing point is created at (EstA, NordA, 0) and then given the stored name, so
            // later lookups by NomeA find it; an existing point only has X and Y changed, keeping
            // its Z.
            ptA = csiPuntoTopografico.add(component, "", new selbeZa.point3D(EstA, NordA, 0));
            ptA.Nome = NomeA;
          }
          else
          {
            ptA.X = EstA;
            ptA.Y = NordA;
          }
          csiPuntoTopografico ptB = (csiPuntoTopografico)component.getObject(523, "Nome", NomeB);
          if (Equals(ptB, null))
          {
            ptB = csiPuntoTopografico.add(component, "", new selbeZa.point3D(EstB, NordB, 0));
            ptB.Nome = NomeB;
          }
          else
          {
            ptB.X = EstB;
            ptB.Y = NordB;
          }
          csiPuntoTopografico ptC = (csiPuntoTopografico)component.getObject(523, "Nome", NomeC);
          if (Equals(ptC, null))
          {
            ptC = csiPuntoTopografico.add(component, "", new selbeZa.point3D(EstC, NordC, 0));
            ptC.Nome = NomeC;
          }
          else
          {
            ptC.X = EstC;
            ptC.Y = NordC;
          }

          // Redraws the three points in the view's current draw mode once all three are present.
          if (!Equals(ptA, null) && !Equals(ptB, null) && !Equals(ptC, null))
          {
            ptA.redraw(cad.getCsiDrawMode());
            ptB.redraw(cad.getCsiDrawMode());
            ptC.redraw(cad.getCsiDrawMode());
          }
        }

        return true;
      }
      return base.ExecuteAction(sender, action, param1, param2, param3);
    }
    /// <summary>
    /// Always returns true; when calcCerchio3p returns no centre, the previous centre and radius
    /// stay stored.
    /// </summary>
    public override bool recalc(string name)
    {
      point2D Pa = new point2D(EstA, NordA);
      point2D Pb = new point2D(EstB, NordB);
      point2D Pc = new point2D(EstC, NordC);
      double R=0;
      point2D Pcentro = Topo.calcCerchio3p(Pa, Pb, Pc, out R);
      if (!Equals(Pcentro, null))
      {
        setVar("EstCentro", Pcentro.x);
        setVar("NordCentro", Pcentro.y);
        setVar("RaggioCentro", R);
      }
      return true;
		}
		#region Variabili Esterne
    /// <summary>
    /// This name links point A to a topographic point for Aggiorna and Disegna; all three name
    /// properties share the label Nome and are told apart by their category.
    /// </summary>
    [DisplayName("Nome"), Description("Nome del vertice A"), Category(catPuntoA)]
    public string NomeA
    {
      get { return getVarS("NomeA"); }
      set { setVar("NomeA", value);}
    }
    /// <summary>
    /// Coordinates are in metres and shown with four decimals, like all coordinates and the radius
    /// in this class.
    /// </summary>
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Est/X"), Description("Coordinata Est/X del vertice A"), Category(catPuntoA)]
    [TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
    public double EstA
    {
      get { return getVarD("EstA"); }
      set { setVar("EstA", value);}
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Nord/Y"), Description("Coordinata Nord/Y del vertice A"), Category(catPuntoA)]
    [TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
    public double NordA
    {
      get { return getVarD("NordA"); }
      set { setVar("NordA", value);}
    }
    [DisplayName("Nome"), Description("Nome del vertice B"), Category(catPuntoB)]
    public string NomeB
    {
      get { return getVarS("NomeB"); }
      set { setVar("NomeB", value);}
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Est/X"), Description("Coordinata Est/X del vertice B"), Category(catPuntoB)]
    [TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
    public double EstB
    {
      get { return getVarD("EstB"); }
      set { setVar("EstB", value);}
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Nord/Y"), Description("Coordinata Nord/Y del vertice B"), Category(catPuntoB)]
    [TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
    public double NordB
    {
      get { return getVarD("NordB"); }
      set { setVar("NordB", value); }
    }
    [DisplayName("Nome"), Description("Nome del vertice C"), Category(catPuntoC)]
    public string NomeC
    {
      get { return getVarS("NomeC"); }
      set { setVar("NomeC", value);}
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Est/X"), Description("Coordinata Est/X del vertice C"), Category(catPuntoC)]
    [TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
    public double EstC
    {
      get { return getVarD("EstC"); }
      set { setVar("EstC", value);}
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Nord/Y"), Description("Coordinata Nord/Y del vertice C"), Category(catPuntoC)]
    [TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
    public double NordC
    {
      get { return getVarD("NordC"); }
      set { setVar("NordC", value); }
    }
    /// <summary>
    /// Read-only: EstCentro, NordCentro and RaggioCentro are written only by recalc.
    /// </summary>
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Est/X"), Description("Coordinata Est/X del centro"), Category(catCerchio)]
    [TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
    public double EstCentro
    {
      get { return getVarD("EstCentro"); }
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Nord/Y"), Description("Coordinata Nord/Y del centro"), Category(catCerchio)]
    [TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
    public double NordCentro
    {
      get { return getVarD("NordCentro"); }
    }
    [SdMAttribute(uSdM.m, uSdM.m)]
    [DisplayName("Raggio"), Description("Raggio del cerchio"), Category(catCerchio)]
    [TypeConverter(typeof(edsLibraryDoubleConverter)), Decimal(4)]
    public double RaggioCentro
    {
      get { return getVarD("RaggioCentro"); }
    }
    #endregion
    public static string[] _ListofInput = new string[]{
      "AB,BC,AC",
      "AB,BC,b",
      "AB,BC,a",
      "AB,a,b",
      "AB,a,c" };
    #region Methods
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
        return null;
      }
    }
    #endregion
  }
}
