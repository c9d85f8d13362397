/*
 * Models a hole as a csiObject subtype with type code 161. Its owning-element link, position (X,
 * Y) and rectangular size (B, H) are stored as named variables through the base getVar/setVar
 * accessors. Overrides supply the display names, the icon code and a size/position tooltip.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;

namespace selbeZa
{
  public class csiHoleObject : csiObject
  {
    public csiHoleObject(csiComponent component) : base(component)
    {
    }
    /// <summary>
    /// Only this constructor calls init(). The component-only constructor relies on the base
    /// constructor alone.
    /// </summary>
    public csiHoleObject(csiComponent component, int index) : base(component, index)
    {
      init();
    }

    override public void init()
    {
      base.init();
    }

    public override void setDefault()
    {
      base.setDefault();
    }

    public override string objectName()
    {
      return "Foro";
    }

    public override string objectListName()
    {
      return "Fori";
    }

    public override int csiType()
    {
      return 161;
    }

    public override int getIcon(int mode)
    {
      return 460;
    }

    public string getTooltip()
    {
      // The tooltip is built with default ToString formatting. For example, B=20, H=30 and Y=5
      // give "20x30/5".
      return B.ToString() + "x" + H.ToString() + "/" + Y.ToString();
    }

    [Description("Elemento proprietario"), Category("B) Posizione"),Browsable(false)]
    public string Link
    {
      get { return getVarS("Link"); }
      set { setVar("Link", value); }
    }

    [SdMAttribute(uSdM.cm, uSdM.inch)]
    [Description("Posizione del foro"), Category("B) Posizione")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double X
    {
      get { return getVarD("X"); }
      set
      {
        setVar("X", value);
      }
    }
    [SdMAttribute(uSdM.cm, uSdM.inch)]
    [Description("Posizione del foro"), Category("B) Posizione")]
    [TypeConverter(typeof(edsLibraryDoubleConverter))]
    public double Y
    {
      get { return getVarD("Y"); }
      set
      {
        setVar("Y", value);
        // Of these setters, only Y flags UpdateDraw after storing its value. X, B and H store
        // their values without setting it.
        UpdateDraw = true;
      }
    }

    [SdMAttribute(uSdM.cm, uSdM.inch)]
    [Description("Base del foro rettangolare"), Category("C) Geometria")]
    public double B
    {
      get { return getVarD("B"); }
      set { setVar("B", value); }
    }

    [SdMAttribute(uSdM.cm, uSdM.inch)]
    [Description("Altezza del foro rettangolare"), Category("C) Geometria")]
    public double H
    {
      get { return getVarD("H"); }
      set { setVar("H", value); }
    }
  }
}
