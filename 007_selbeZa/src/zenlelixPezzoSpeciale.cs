/*
 * Describes a special pipe fitting, a bend or a tee, as an internal element of type 153. Its Tipo
 * is picked from a fixed drop-down list and defaults to "Curva". Its tooltip shows the type and
 * name, X2, Y2 and Piano are hidden in the property editor, and in plan view it is drawn only
 * while csiCondottaPressione.bVisualizzaPezziSpeciali is set.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
  public class csiPezzoSpeciale : csiElementoInterno
  {
    #region Editor+GetStandardValuesProperties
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
          return new StandardValuesCollection(csiPezzoSpeciale._ListofTipo);
        }
        return null;
      }
    }

    #endregion


    /// <summary>
    /// The first entry, "Curva", is the default when Tipo is unset.
    /// </summary>
    public static string[] _ListofTipo = { "Curva", "PezzoT" };

    #region Proprieta

    [Description("Tipo")]
    [Category("A) Generale")]
    [TypeConverter(typeof(objStringConverter))]
    public string Tipo { get { return getCheckString("Tipo", _ListofTipo[0]); } set { setVar("Tipo", value); } }

    #endregion

    public csiPezzoSpeciale(csiComponent component) : base(component)
    {
    }
    /// <summary>
    /// init is called whatever bInit is.
    /// </summary>
    public csiPezzoSpeciale(csiComponent component, int index, bool bInit) : base(component,index,bInit)
    {
      init();
    }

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
      return "PezzoSpeciale";
    }
    public override string objectListName()
    {
      return "PezziSpeciali";
    }
    public override int csiType()
    {
      return 153;
    }
    public override int getIcon(int mode)
    {
      return 1129;
    }
    public override string getTooltip(csiDrawMode drawmode)
    {
      // For example, Tipo "PezzoT" and Nome "T1" give "PezzoT T1".
      return Tipo + " " + Nome;
    }


    public override string[] getHideProperties()
    {
      System.Collections.Generic.List<string> lst = new System.Collections.Generic.List<string>(base.getHideProperties());
      lst.AddRange(new string[] { "X2", "Y2", "Piano" });
      return lst.ToArray();
    }
    public override csiActionCommand checkActionCommand(csiActionCommand ac)
    {
      if (ac.cmd == 1)
      {
        // List columns used for command 1 in mode 0.
        if (ac.mode == 0) ac.columns = "Nome;Tipo;Posizione;Stile;Tipologia";
      }
      return ac;
    }
    public override bool canDraw(csiDrawMode mode)
    {
      // In plan view, fittings are drawn only while the shared static flag on
      // csiCondottaPressione is set. In every other mode they are always drawn.
      if (mode.drawmode == 0 && !csiCondottaPressione.bVisualizzaPezziSpeciali)
        return false;
      else
        return true;
    }



  }
}
