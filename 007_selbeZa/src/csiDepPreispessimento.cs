/*
 * Defines a plant element with no properties of its own, identified by objectName and type code
 * 277; setDefault copies defaults from the component object registered under that code.
 */
namespace selbeZa
{
	public class csiDepPreispessimento : csiElementoDep
	{
		/// <summary>
		/// Unlike the index overloads, this one does not call init.
		/// </summary>
		public csiDepPreispessimento(csiComponent component)
			: base(component)
		{
		}
		public csiDepPreispessimento(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}

		public csiDepPreispessimento(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit)
			{
				init();
			}
		}

		public override void setDefault()
		{
			base.setDefault();
			copyFrom(component.getObject(csiType()));
		}
		public override void init()
		{
			base.init();
		}
		public override string objectName()
		{
			return "DepPreispessimento";
		}

		public override int csiType()
		{
			return 277;
		}

		public override int getIcon(int mode)
		{
			return 292;
		}
	}
}
