namespace selbeZa
{
	/// <summary>
	/// Spatial element that adds nothing over csiProduct; all behaviour and storage come from
	/// the base class.
	/// </summary>
	public class csiSpatialElement:csiProduct
	{
		public csiSpatialElement(csiComponent component):base(component,0)
		{
		}

		public csiSpatialElement(csiComponent component,int index) : base(component, index)
		{
		}
		
		/// <summary>
		/// With bInit false the object is left uninitialised, so the caller must call init before
		/// use.
		/// </summary>
		public csiSpatialElement(csiComponent component,int index,bool bInit) : base(component, index)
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
