/*
 * Subclasses zenlelixSpatialStructureElement without adding behavior. Constructors pass index 0 or
 * the given index to the base and run init only when bInit is true; init and setDefault only call
 * their base versions.
 */
using System;
                using System.Windows.Forms;
                using zenlelixInterface;

namespace selbeZa {
	/// <summary>
	/// Summary description for Impianto.
	/// </summary>
	public class zenlelixFacility : zenlelixSpatialStructureElement {
		public zenlelixFacility(zenlelixComponent component) : base(component, 0) {}
		
		public zenlelixFacility(zenlelixComponent component, int index) : base(component, index) {}
		
		public zenlelixFacility(zenlelixComponent component, int index, Boolean bInit) : base(component, index) {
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
