using System.Collections.Generic;

namespace selbeZa
{
	/// <summary>
	/// Typology group; setElements accepts only type 208 entries, the same type Elementi looks up
	/// in the typology archive.
	/// </summary>
	public class zenlelixTipologieGroup:zenlelixGroup
	{
		public zenlelixTipologieGroup(zenlelixComponent component):base(component){}
		public zenlelixTipologieGroup(zenlelixComponent component,int index):base(component,index){}
		public zenlelixTipologieGroup(zenlelixComponent component,int index,bool bInit) : base(component, index, bInit)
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
			return "GruppoTipologia";
		}
		public override string objectListName()
		{
			return "GruppiTipologia";
		}
		public override int zenlelixType()
		{
			return 924;
		}
	
		public override List<int> getFilter()
		{
			List<int> l=new List<int>();
			l.Add(208);
			return l;
		}
		#endregion
	}
}
