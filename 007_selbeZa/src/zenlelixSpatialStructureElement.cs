/*
 * Subtype of zenlelixSpatialElement; the one-argument constructor uses index 0.
 */
using zenlelix.draw;

namespace selbeZa
{
    /// <summary>
    /// Adds no state; every override only delegates to zenlelixSpatialElement.
    /// </summary>
    public class zenlelixSpatialStructureElement : zenlelixSpatialElement
    {
        public zenlelixSpatialStructureElement(zenlelixComponent component)
			: base(component, 0)
		{
		}

		public zenlelixSpatialStructureElement(zenlelixComponent component, int index)
			: base(component, index)
		{
		}

		public zenlelixSpatialStructureElement(zenlelixComponent component, int index, bool bInit)
			: base(component, index)
		{
			// Calls the two-argument base constructor, which never calls init, so with bInit true
			// init runs exactly once.
			if (bInit) init();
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
