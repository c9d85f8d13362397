namespace selbeZa
{
  /// <summary>
  /// Facility. All behaviour comes from the spatial structure element.
  /// </summary>
  public class zenlelixFacility : zenlelixSpatialStructureElement
  {
    public zenlelixFacility(zenlelixComponent component) : base(component, 0) { }
    public zenlelixFacility(zenlelixComponent component, int index) : base(component, index) { }
    public zenlelixFacility(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
