/*
 * Models a storage tank as a point object on the surface, rectangular or circular. Its Forma
 * decides which dimensions are shown and how the area is computed. recalc stores both Superficie
 * and Volume, which the read-only properties then read back. Placement references come from the
 * territory object that init fetches. Drawing goes through the shared point representation in plan
 * and a 3D solid in 3D; profile mode draws nothing.
 */
using System;
using System.Collections.Generic;

using Object = System.Object;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
  public class csiVasca : csiBuildingElement
  {


    public static String[] _ListofForma = { "Rettangolare", "Circolare" };

    public const string catGeometria = "G) Geometria";

    /// <summary>
    /// Per-instance territory reference, filled in init; getRif relies on it being set.
    /// </summary>
    public csiTerritorio territorio = null;


    #region "costruttori"
    //***********************
    public csiVasca(csiComponent component) : base(component)
    {

    }
    //***********************
    public csiVasca(csiComponent component, int index) : base(component, index)
    {
    }
    //***********************
    public csiVasca(csiComponent component, int index, bool bInit) : base(component, index)
    {
      // viene chiamata quando nel csiFile.init si crea l'elenco degli oggetti dal DB
      init();

    }
    //***********************
    public override void setDefault()
    //***********************
    {
      base.setDefault();
      copyFrom(component.getObject(this.csiType()));
      // The name comes from the component's sequence with prefix "V", after the template values
      // are copied.
      this.Nome = component.getNextName(this.csiType(), "V");
    }
    //****************
    public override void init()
    //****************
    {
      base.init();

      if (territorio == null) this.territorio = (csiTerritorio)component.getTerritorio();

    }
    //****************
    #endregion

    #region "overrides"
    //*****************
    public override string objectName()
    //*****************
    {
      return "Vasca";
    }
    //*****************
    public override string objectListName()
    //*****************
    {
      return "Vasche";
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
      return new string[] { "$ID", "1" };// collegato al sopr con ID = 1		
    }
    //*************
    public override int getIcon(int mode)
    //*************
    {
      return (int)csiImageType.StorageTank2;
    }
    //****************
    public override string getTooltip(csiDrawMode mode)
    //****************
    {

      // The type name and Nome are joined with no separator, and the volume follows with two
      // decimals at most.
      string tooltip = objectName() + Nome;
      tooltip = tooltip + "\r\nV= " + this.Volume.ToString("0.##") + " mc";
      return tooltip;
    }


    //*****************
    public override csiRifInfo getRif()
    //*****************
    {
      // Both getRif overloads pass the request on to the territory, so a tank's reference
      // placement is the territory's child placement.
      return territorio.getChildRif();
    }

    //***************************************
    public override csiRifInfo getRif(double x, double y)
    //***************************************
    {
      return territorio.getChildRif(x, y);
    }


    //**************************
    public override string[] getHideProperties()
    //**************************
    {

      List<string> lst = new List<string>(base.getHideProperties());
      // Piano stays visible only in "firestop" files; Tipologia is always hidden.
      if (getExt() != "firestop") 
        lst.AddRange(new string[] { "Tipologia", "Piano" });
      else
        lst.AddRange(new string[] { "Tipologia" });

      // A rectangular tank hides Diametro, and any other shape hides Lunghezza and Larghezza, in
      // line with getSuperficie.
      if (this.Forma.Equals("Rettangolare"))
        lst.AddRange(new string[] { "Diametro" });
      else
        lst.AddRange(new string[] { "Lunghezza", "Larghezza" });


      return lst.ToArray();



    }

    #endregion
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

      return true;
    }

    //***********
    public override bool recalc(string name)
    //***********
    {
      // calcola superficie e volume

      setVar("Superficie", getSuperficie());
      // Volume comes from the base getVolume; Superficie and Volume are refreshed on every recalc
      // regardless of name.
      setVar("Volume", getVolume());

      return true;
    }



    /// <summary>
    /// Every object of ot_type is cast to csiVasca, and the first within planar distance prec is
    /// returned.
    /// </summary>
    public static csiVasca find(csiComponent component, int ot_type, point3D pt, double prec)
    {

      // restituisce la prima vasca entro la distanza prec dalla posizione pt

      csiObject[] lst;
      lst = component.getObjects(ot_type);

      if (lst != null)
      {
        for (int i = 1; i <= lst.Length; i++)
        {
          csiVasca P = (csiVasca)lst[i - 1];
          double d = Math.Sqrt(Math.Pow(P.X - pt.x, 2) + Math.Pow(P.Y - pt.y, 2));
          if (d < prec) return P;

        }
      }

      return null;

    }

    public override double getSuperficie()
    {
      // Anything other than the first entry is treated as circular. For example, Diametro 2 gives
      // π·4/4 ≈ 3.14, while 3 × 2 gives 6.
      if (Forma == _ListofForma[0]) return Lunghezza * Larghezza;
      else return Math.PI *Diametro * Diametro/4;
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

      // determina il layer dell'oggetto
      csiObject parent = component.getDrawObject(mode.view);
      string oldLayer;
      string layerName;
      layerName = getLayerName(mode);

      //queste tre istruzioni devono comparire sempre per standardizzare il layeer di output          
      mode.view.addLayer(layerName, csiColor.foreground, 0, true);
      oldLayer = mode.view.changeLayer(layerName);

      component.drawReferences(mode, this.getLink());

      if (mode.drawmode == 0)
      {
        csiShape2D sh = getShape2D(mode, null);
        if (sh != null) sh.draw(mode.cadView());
      }
      else if (mode.drawmode == 1)
      {
        // 3D mode builds a solid from the reference placement taken from the parent drawing
        // object.
        csiRifInfo rif = getRif(parent);
        csiShape3D sh3 = getShape3D(mode, rif);
        if (sh3 != null) sh3.drawSolid(mode.cadView());
      }
      else if (mode.drawmode == 2)
      {

      }

      mode.view.changeLayer(oldLayer);

    }

    #region "properties"

    //**************************************************************
    private class objStringConverter : StringConverter
    //**************************************************************
    {

      // classe di Utilita' per gestire le proprieta' di tipo StandardValuesCollection


      public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
      {
        return true;
      }
      public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
        return true;
      }
      public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {


        // Only Forma gets a fixed, exclusive list; other properties get null.
        if (context.PropertyDescriptor.Name.Equals("Forma"))
          return new TypeConverter.StandardValuesCollection(_ListofForma);
        else

          return null;
      }
    }


    [DisplayName("Forma")]
    [Description("Forma della luce")]
    [Category(catGeometria)]
    [TypeConverter(typeof(objStringConverter))]
    [Refresh(true,false,false)]
    public string Forma
    {
      // Returns the first shape, "Rettangolare", when the stored value is checked by
      // getCheckString against the default.
      get { return getCheckString("Forma", _ListofForma[0]); }
      set { this.setVar("Forma", value); }
    }

    [SdM(uSdM.m, uSdM.ft)]
    [Description("Lunghezza")]
    [Category("G) Geometria")]
    public double Lunghezza
    {
      get { return getVarD("Lunghezza"); }
      set { this.setVar("Lunghezza", value); }
    }

    [SdM(uSdM.m, uSdM.ft)]
    [Description("Larghezza")]
    [Category("G) Geometria")]
    public double Larghezza
    {
      get { return getVarD("Larghezza"); }
      set { this.setVar("Larghezza", value); }
    }
    [SdM(uSdM.m, uSdM.ft)]
    [Description("Diametro della luce circolare")]
    [Category("G) Geometria")]
    public double Diametro
    {
      get { return getVarD("Diametro"); }
      set { this.setVar("Diametro", value); }
    }

    [SdM(uSdM.mq, uSdM.ftsq)]
    [Description("Superficie della vasca")]
    [Category("G) Geometria")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Superficie
    {
      get { return getVarD("Superficie"); }
    }


    [SdM(uSdM.mc, uSdM.mc)]
    [Description("Volume della vasca")]
    [Category("G) Geometria")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Volume
    {
      get { return getVarD("Volume"); }
    }
    #endregion
  }



}
