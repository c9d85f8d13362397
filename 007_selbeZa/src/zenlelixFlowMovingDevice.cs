namespace selbeZa
{
  /// <summary>
  /// Flow moving device. All behaviour comes from the distribution flow element.
  /// </summary>
  public class zenlelixFlowMovingDevice : zenlelixDistributionFlowElement
  {
    public zenlelixFlowMovingDevice(zenlelixComponent component) : base(component, 0) { }
    public zenlelixFlowMovingDevice(zenlelixComponent component, int index) : base(component, index) { }
    public zenlelixFlowMovingDevice(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
