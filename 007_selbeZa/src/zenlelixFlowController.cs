namespace selbeZa
{
  /// <summary>
  /// Flow controller. All behaviour comes from the distribution flow element.
  /// </summary>
  public class zenlelixFlowController : zenlelixDistributionFlowElement
  {
    public zenlelixFlowController(zenlelixComponent component) : base(component, 0) { }
    public zenlelixFlowController(zenlelixComponent component, int index) : base(component, index) { }
    public zenlelixFlowController(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
