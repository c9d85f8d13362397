/*
 * Structural spatial element adding nothing over csiSpatialElement. The one-argument constructor
 * uses index 0, and the three-argument one calls init only when bInit is true.
 */
namespace selbeZa
{
	public class csiSpatialStructureElement:csiSpatialElement
	{
		public csiSpatialStructureElement(csiComponent component):base(component,0)
		{
		}

		public csiSpatialStructureElement(csiComponent component,int index) : base(component, index)
		{
		}
		
		public csiSpatialStructureElement(csiComponent component,int index,bool bInit) : base(component, index)
		{
			if(bInit) init();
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
