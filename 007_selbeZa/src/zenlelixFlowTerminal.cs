namespace selbeZa
{
	/// <summary>
	/// Flow end element with no behaviour of its own; init runs only when bInit is set.
	/// </summary>
	public class zenlelixFlowTerminal : zenlelixDistributionFlowElement
	{
		public zenlelixFlowTerminal(zenlelixComponent component) : base(component, 0)
		{
		}
		public zenlelixFlowTerminal(zenlelixComponent component, int index) : base(component, index)
		{
		}

		public zenlelixFlowTerminal(zenlelixComponent component, int index, bool bInit) : base(component, index)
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
