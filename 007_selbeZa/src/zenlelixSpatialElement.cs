/*
 * Spatial element type in the zenlelixProduct hierarchy; the one-argument constructor uses index
 * 0.
 */
using zenlelix.draw;

namespace selbeZa
{
    /// <summary>
    /// Adds no state; every override only delegates to zenlelixProduct.
    /// </summary>
    public class zenlelixSpatialElement : zenlelixProduct
    {
        public zenlelixSpatialElement(zenlelixComponent component)
			: base(component, 0)
		{
		}

		public zenlelixSpatialElement(zenlelixComponent component, int index)
			: base(component, index)
		{
		}

		public zenlelixSpatialElement(zenlelixComponent component, int index, bool bInit)
			: base(component, index)
		{
			// The base gets no bInit, so with bInit true init runs once, from here.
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
