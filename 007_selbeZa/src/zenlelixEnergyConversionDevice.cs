namespace selbeZa
{
  /// <summary>
  /// Energy conversion device. All behaviour comes from the distribution flow element.
  /// </summary>
  public class zenlelixEnergyConversionDevice : zenlelixDistributionFlowElement
  {
    public zenlelixEnergyConversionDevice(zenlelixComponent component) : base(component, 0) { }
    public zenlelixEnergyConversionDevice(zenlelixComponent component, int index) : base(component, index) { }
    public zenlelixEnergyConversionDevice(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
