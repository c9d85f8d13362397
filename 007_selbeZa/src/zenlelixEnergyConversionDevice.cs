/*
 * Energy conversion device that adds nothing to csiDistributionFlowElement: constructors pass the
 * component and index (0 by default), and init runs only when bInit is true.
 */
namespace selbeZa
{
  public class csiEnergyConversionDevice : csiDistributionFlowElement
  {
    public csiEnergyConversionDevice(csiComponent component) : base(component, 0) { }
    public csiEnergyConversionDevice(csiComponent component, int index) : base(component, index) { }
    public csiEnergyConversionDevice(csiComponent component, int index, bool bInit) : base(component, index)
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
