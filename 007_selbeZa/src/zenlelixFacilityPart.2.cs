/*
 * Subclasses zenlelixSpatialStructureElement with no behavior of its own. Constructors forward
 * index 0 or the given index and run init only when bInit is true; init and setDefault only call
 * the base.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using zenlelixInterface;

namespace selbeZa {
	public class zenlelixFacilityPart : zenlelixSpatialStructureElement {
		public zenlelixFacilityPart(zenlelixComponent component) : base(component, 0) { }

		public zenlelixFacilityPart(zenlelixComponent component, int index) : base(component, index) { }

		public zenlelixFacilityPart(zenlelixComponent component, int index, Boolean bInit) : base(component, index) {
			if (bInit) init();
		}

        public override void init() {
			base.init();
        }

        public override void setDefault() {
            base.setDefault();
        }
	}
}
