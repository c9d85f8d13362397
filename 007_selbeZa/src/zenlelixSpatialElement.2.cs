namespace selbeZa
{
	/// <summary>
	/// Spatial element that adds nothing over zenlelixProduct; all behaviour and storage come from
	/// the base class.
	/// </summary>
	public class zenlelixSpatialElement:zenlelixProduct
	{
		public zenlelixSpatialElement(zenlelixComponent component):base(component,0)
		{
		}

		public zenlelixSpatialElement(zenlelixComponent component,int index) : base(component, index)
		{
		}
		
		/// <summary>
		/// With bInit false the object is left uninitialised, so the caller must call init before
		/// use.
		/// </summary>
		public zenlelixSpatialElement(zenlelixComponent component,int index,bool bInit) : base(component, index)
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
