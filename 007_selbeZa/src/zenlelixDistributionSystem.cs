/*
 * Subclasses zenlelixSystem without adding behavior. Constructors pass index 0 or the given index
 * to the base and call init only when bInit is true; both overrides defer to the base.
 */
using System;
                using System.Windows.Forms;
                using zenlelixInterface;

namespace selbeZa {
	public class zenlelixDistributionSystem : zenlelixSystem {
		public zenlelixDistributionSystem(zenlelixComponent component) : base(component, 0) {}
		
		public zenlelixDistributionSystem(zenlelixComponent component, int index) : base(component, index) {}
		
		public zenlelixDistributionSystem(zenlelixComponent component, int index, Boolean bInit) : base(component, index) {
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
