namespace selbeZa
{
	/// <summary>
	/// Group is a selection with its own type code and names; the storage format is the same.
	/// </summary>
	public class zenlelixGroup:zenlelixSelection
	{
	
		public zenlelixGroup(zenlelixComponent component):base(component){}
		public zenlelixGroup(zenlelixComponent component,int index):base(component,index){}
		/// <summary>
		/// Both this constructor and the base one call init when bInit is true, so init runs twice.
		/// </summary>
		public zenlelixGroup(zenlelixComponent component,int index,bool bInit) : base(component, index, bInit)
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
		
		#region metodi IcsiObject
		public override string objectName()
		{
			return "Gruppo";
		}
		public override string objectListName()
		{
			return "Gruppi";
		}
		public override int zenlelixType()
		{
			return 907;
		}
		

		#endregion

	}
}
