/*
 * Flow moving device with no behaviour of its own: constructors pass the component and index (0 by
 * default), and init runs only when bInit is true.
 */
namespace selbeZa
{
  public class csiFlowMovingDevice : csiDistributionFlowElement
  {
    public csiFlowMovingDevice(csiComponent component) : base(component, 0) { }
    public csiFlowMovingDevice(csiComponent component, int index) : base(component, index) { }
    public csiFlowMovingDevice(csiComponent component, int index, bool bInit) : base(component, index)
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
  }
}
