/*
 * Models a valve in the water system. It gives the valve its type id, icon and list columns, and
 * assigns a fresh name when defaults are applied. The diramazione branch lists valves among its
 * internal elements.
 */
namespace selbeZa
{
	public class csiValvolaIdrico : csiFlowController
	{
		public csiValvolaIdrico( csiComponent component ) : base ( component ) { }
		/// <summary>
		/// Passes false to the base constructor and then calls init here.
		/// </summary>
		public csiValvolaIdrico( csiComponent component,  int index ) : base ( component, index, false ) { init(); }	
		public csiValvolaIdrico( csiComponent component, int index, bool bInit ) : base( component, index, bInit )
		{
			if (bInit) {
				init();
			}
		}
		public override void init() { base.init(); }
		public override void setDefault()
		{
			base.setDefault();
			// Replaces the name with the next free one for this type after the base defaults are
			// applied.
			Nome = getComponent().getNextName(csiType(), "");
		}
		public override string objectName() { return "ValvolaIdrico"; }
		public override string objectListName() { return "ValvolaIdrici"; }
		public override int csiType() { return (int)csiObjectType.csiValvolaIdrId; }
		public override int getIcon(int mode) { return 1328; }		
		public override csiActionCommand checkActionCommand( csiActionCommand ac )
		{
			if (ac.cmd == 1 && ac.mode == 0) {
				ac.columns = "Nome;Tipologia;Stile"; 
			}
			return ac;
		}
	}
}
