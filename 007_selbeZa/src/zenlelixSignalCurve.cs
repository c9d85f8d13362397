/*
 * Defines a curve element tied to one signal name, chosen from a static list that init rebuilds
 * from the Nome values of objects of type 616. The Signal getter reads that list for its fallback,
 * and the converter offers it as the only choices, so init must fill it before Signal is read. The
 * component-only constructor does not call init.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace selbeZa
{
  public class csiSignalCurve : csiElement
  {
    public static string[] _ListofSignal;
    public csiSignalCurve(csiComponent component) : base(component, 0) { }
    public csiSignalCurve(csiComponent component, int index) : base(component, index) { init(); }

    #region inherited

    public override void setDefault()
    {
      base.setDefault();
     }
    public override void init()
    {
      base.init();
      _ListofSignal = this.component.fillStringList(_ListofSignal, 616, "Nome", true);
    }

    public override string objectName() { return "SignalCurve"; }
    public override string objectListName() { return "SignalCurve"; }
    public override int csiType() { return 617; }
    public override int getIcon(int mode) { return 463; }

    #endregion

    #region properties
    /// <summary>
    /// getCheckString gets the first name in _ListofSignal as its fallback value.
    /// </summary>
    [Description("Signal"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
    public string Signal { get { return getCheckString("Signal", _ListofSignal[0]); } set { setVar("Signal", value); } }
 

    #region TypeConverter
    private class objStringConverter : StringConverter
    {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
      public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
        if (context.PropertyDescriptor.Name.Equals("Signal"))
          return new StandardValuesCollection(_ListofSignal);

        return null;
      }
    }
    
    #endregion

    #endregion


  }
}
