namespace selbeZa
{
  /// <summary>
  /// Facility part. All behaviour comes from the spatial structure element.
  /// </summary>
  public class zenlelixFacilityPart : zenlelixSpatialStructureElement
  {
    public zenlelixFacilityPart(zenlelixComponent component) : base(component, 0) { }
    public zenlelixFacilityPart(zenlelixComponent component, int index) : base(component, index) { }
    public zenlelixFacilityPart(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
