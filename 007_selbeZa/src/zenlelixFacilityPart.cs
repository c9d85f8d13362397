/*
 * Facility part built exactly like a facility: constructors pass the component and index (0 by
 * default), and init runs only when bInit is true.
 */
namespace selbeZa
{
  public class csiFacilityPart : csiSpatialStructureElement
  {
    public csiFacilityPart(csiComponent component) : base(component, 0) { }
    public csiFacilityPart(csiComponent component, int index) : base(component, index) { }
    public csiFacilityPart(csiComponent component, int index, bool bInit) : base(component, index)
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
