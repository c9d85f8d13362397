namespace selbeZa
{
  /// <summary>
  /// Flow fitting. Apart from its type list, all behaviour comes from the base.
  /// </summary>
  public class zenlelixFlowFitting : zenlelixDistributionFlowElement
  {
    public zenlelixFlowFitting(zenlelixComponent component) : base(component, 0) { }
    public zenlelixFlowFitting(zenlelixComponent component, int index) : base(component, index) { }
    public zenlelixFlowFitting(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
    /// <summary>
    /// Holds only the unassigned entry.
    /// </summary>
    public static string[] _ListofTipo = new string[]
    {
      "(non assegnato)"
    };
  }
}
