namespace selbeZa
{
	/// <summary>
	/// Group variant with no overrides of its own; it keeps zenlelixGroup's type code and names.
	/// </summary>
	public class zenlelixSystem:zenlelixGroup
	{
		public zenlelixSystem(zenlelixComponent component):base(component){}
		public zenlelixSystem(zenlelixComponent component,int index):base(component,index){}
		public zenlelixSystem(zenlelixComponent component,int index,bool bInit) : base(component, index)
		{
			if(bInit) init();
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
