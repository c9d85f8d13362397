/*
 * Subclasses zenlelixDistributionFlowElement without adding behavior. Constructors forward index 0
 * or the given index and call init only when bInit is true; both overrides defer to the base.
 */
using System;
                using System.Windows.Forms;
                using zenlelixInterface;

namespace selbeZa {
	public class zenlelixFlowMovingDevice : zenlelixDistributionFlowElement {
		public zenlelixFlowMovingDevice(zenlelixComponent component) : base(component, 0) {}
		
		public zenlelixFlowMovingDevice(zenlelixComponent component, int index) : base(component, index) {}
		
		public zenlelixFlowMovingDevice(zenlelixComponent component, int index, Boolean bInit) : base(component, index) {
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
