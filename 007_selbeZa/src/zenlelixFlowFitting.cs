/*
 * Flow fitting whose constructors pass the component and index (0 by default) and run init only
 * for bInit true; it also exposes a one-entry static tipo list.
 */
namespace selbeZa
{
  public class csiFlowFitting : csiDistributionFlowElement
  {
    public csiFlowFitting(csiComponent component) : base(component, 0) { }
    public csiFlowFitting(csiComponent component, int index) : base(component, index) { }
    public csiFlowFitting(csiComponent component, int index, bool bInit) : base(component, index)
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
    public static string[] _ListofTipo = new string[]
    {
      "(non assegnato)"
    };
  }
}
