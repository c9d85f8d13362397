/*
 * Tipology group for pipe hierarchies, with type code 925 and the names
 * "GerarchiaTubazioni"/"GerarchieTubazioni". Its static add builds a data row, applies defaults,
 * sets the name and registers the object with the component before returning it.
 */
namespace selbeZa
{
	public class csiGerarchiaTubazioni:csiTipologieGroup
	{
		public csiGerarchiaTubazioni(csiComponent component):base(component){}
		public csiGerarchiaTubazioni(csiComponent component,int index):base(component,index){}
		public csiGerarchiaTubazioni(csiComponent component,int index,bool bInit) : base(component, index, bInit)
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
		
		public override int csiType()
		{
			return 925;
		}
		#endregion
	
		#region (static) metodi statici
		
		/// <summary>
		/// createDataRow comes before setDefault and the name, so values go into a fresh row. The
		/// caller's Nome is assigned after the defaults, so it replaces any default name.
		/// </summary>
		public static csiGerarchiaTubazioni add(csiComponent component,string Nome)
		{
			csiGerarchiaTubazioni newObj;
			newObj=new csiGerarchiaTubazioni(component);
			newObj.createDataRow();
			newObj.setDefault();
			newObj.Nome=Nome;
			component.addNewObject(newObj);
			return newObj;
		}
		#endregion
		
	}
}
