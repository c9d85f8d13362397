/*
 * Declares a flow terminal that adds only constructors to csiDistributionFlowElement; init runs
 * only when bInit is true.
 */
namespace selbeZa
{
	public class csiFlowTerminal : csiDistributionFlowElement
	{
		public csiFlowTerminal(csiComponent component) : base(component, 0)
		{
		}
		public csiFlowTerminal(csiComponent component, int index) : base(component, index)
		{
		}

		public csiFlowTerminal(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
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
