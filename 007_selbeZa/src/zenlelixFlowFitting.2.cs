/*
 * Subclasses zenlelixDistributionFlowElement and declares its own static _ListofTipo with a single
 * "(non assegnato)" entry. The `new` keyword hides the inherited field for code that names this
 * class. Constructors and both overrides only defer to the base.
 */
using System;
                using System.Windows.Forms;
                using zenlelixInterface;

namespace selbeZa {
	public class zenlelixFlowFitting : zenlelixDistributionFlowElement {
		public zenlelixFlowFitting(zenlelixComponent component) : base(component, 0) {}
		
		public zenlelixFlowFitting(zenlelixComponent component, int index) : base(component, index) {}
		
		public zenlelixFlowFitting(zenlelixComponent component, int index, Boolean bInit) : base(component, index) {
			if (bInit) init();
		}

		public static new String[] _ListofTipo = new String[] {"(non assegnato)"};

		public override void init() {		
			base.init();
		}
		public override void setDefault() {
			base.setDefault();
        }
    }
}
