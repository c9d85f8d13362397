/*
 * Reuses the circular pipe object as it is and changes only the type, the icon, the default h and
 * the section, which becomes a sezRibas built from D and K.
 */
namespace selbeZa
{
	using System.Drawing.Design;


    public class csiVerIdrUniformePeloLiberoRibas : csiVerIdrUniformePeloLiberoCirc
	{
		#region constructors
		/// <summary>
		/// Every constructor here calls the two-argument base constructor, which always runs init,
		/// so bInit has no effect.
		/// </summary>
		public csiVerIdrUniformePeloLiberoRibas(csiComponent component) : base(component, 0)
		{
		}
		public csiVerIdrUniformePeloLiberoRibas(csiComponent component, int index) : base(component, index)
		{
		}
		public csiVerIdrUniformePeloLiberoRibas(csiComponent component, int index, bool bInit) : base(component, index)
		{
		}
        #endregion
        #region external methods
        /// <summary>
        /// The base setDefault reads the template for this class's own csiType. h is then set to
        /// 0.5, replacing the 0.8 times D set by the base.
        /// </summary>
        public override void setDefault()
        {
			base.setDefault();
            h = 0.5;
		}
		public override string objectName()
		{
			return "VerIdrUniformePeloLiberoRibas";
		}
		public override int csiType()
		{
			return 3330;
		}
		public override int getIcon(int mode)
		{
			return 79;
		}
		public override void createSez()
		{
			sez = new sezRibas(Nome, D, DefNet.getTipoFormula(Formula), K);
		}
		#endregion
		#region properties
		#endregion
		#region drawing methods
        public override void draw(csiDrawMode mode)
		{
			base.draw(mode);
        }
		#endregion
    }
}
