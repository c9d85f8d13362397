/*
 * Tipology group derived from csiGroup, with type code 924 and the names
 * "GruppoTipologia"/"GruppiTipologia". Its getFilter narrows accepted member types to 208.
 */
using System.Collections.Generic;

namespace selbeZa
{
	public class csiTipologieGroup:csiGroup
	{
		public csiTipologieGroup(csiComponent component):base(component){}
		public csiTipologieGroup(csiComponent component,int index):base(component,index){}
		public csiTipologieGroup(csiComponent component,int index,bool bInit) : base(component, index, bInit)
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
		public override int csiType()
		{
			return 924;
		}
	
		/// <summary>
		/// Builds a new one-item list holding 208 on each call, so a caller may change it without
		/// affecting later calls.
		/// </summary>
		public override List<int> getFilter()
		{
			List<int> l=new List<int>();
			l.Add(208);
			return l;
		}
		#endregion
	}
}
