/*
 * Group object with type code 907 and the names "Gruppo"/"Gruppi". init and setDefault defer to
 * csiSelection, and the three-argument constructor passes bInit to the base and also calls init
 * when it is true.
 */
namespace selbeZa
{
	public class csiGroup:csiSelection
	{
	
		public csiGroup(csiComponent component):base(component){}
		public csiGroup(csiComponent component,int index):base(component,index){}
		public csiGroup(csiComponent component,int index,bool bInit) : base(component, index, bInit)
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
		public override int csiType()
		{
			return 907;
		}
		

		#endregion

	}
}
