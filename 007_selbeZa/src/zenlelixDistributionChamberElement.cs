/*
 * Subclasses zenlelixDistributionFlowElement without adding behavior. Constructors pass index 0 or
 * the given index to the base and run init only when bInit is true; init and setDefault just call
 * the base.
 */
using System;
                using System.Windows.Forms;
                using zenlelixInterface;

namespace selbeZa {
	public class zenlelixDistributionChamberElement : zenlelixDistributionFlowElement {
		public zenlelixDistributionChamberElement(zenlelixComponent component) : base(component, 0) {}
		
		public zenlelixDistributionChamberElement(zenlelixComponent component, int index) : base(component, index) {}
		
		public zenlelixDistributionChamberElement(zenlelixComponent component, int index, Boolean bInit) : base(component, index) {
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
