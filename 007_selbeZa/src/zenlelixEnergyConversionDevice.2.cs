/*
 * Subclasses zenlelixDistributionFlowElement without adding behavior. Constructors pass index 0 or
 * the given index to the base and run init only when bInit is true; init and setDefault only call
 * the base.
 */
using System;
                using System.Windows.Forms;
                using zenlelixInterface;

namespace selbeZa {
	public class zenlelixEnergyConversionDevice : zenlelixDistributionFlowElement {
		public zenlelixEnergyConversionDevice(zenlelixComponent component) : base(component, 0) {}
		
		public zenlelixEnergyConversionDevice(zenlelixComponent component, int index) : base(component, index) {}
		
		public zenlelixEnergyConversionDevice(zenlelixComponent component, int index, Boolean bInit) : base(component, index) {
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
