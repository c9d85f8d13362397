namespace selbeZa
{
	/// <summary>
	/// Pipe hierarchy, a typology group with its own type code.
	/// </summary>
	public class zenlelixGerarchiaTubazioni:zenlelixTipologieGroup
	{
		public zenlelixGerarchiaTubazioni(zenlelixComponent component):base(component){}
		public zenlelixGerarchiaTubazioni(zenlelixComponent component,int index):base(component,index){}
		public zenlelixGerarchiaTubazioni(zenlelixComponent component,int index,bool bInit) : base(component, index, bInit)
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
			return "GerarchiaTubazioni";
		}
		public override string objectListName()
		{
			return "GerarchieTubazioni";
		}
		
		public override int zenlelixType()
		{
			return 925;
		}
		#endregion
	
		#region (static) metodi statici
		
		/// <summary>
		/// Nome is assigned after setDefault so it overrides the generated name. It still goes
		/// through the primary-key check, so a duplicate name is rejected.
		/// </summary>
		public static zenlelixGerarchiaTubazioni add(zenlelixComponent component,string Nome)
		{
			zenlelixGerarchiaTubazioni newObj;
			newObj=new zenlelixGerarchiaTubazioni(component);
			newObj.createDataRow();
			newObj.setDefault();
			newObj.Nome=Nome;
			component.addNewObject(newObj);
			return newObj;
		}
		#endregion
		
	}
}
