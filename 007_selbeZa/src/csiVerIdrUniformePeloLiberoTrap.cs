/*
 * Extends the rectangular section to a trapezoidal one by adding the side slope Scarpa, and builds
 * a sezTrap from B, H, Scarpa and K. It inherits the rectangular recalc, the roughness reset and
 * the handling of B and H.
 */
namespace selbeZa
{
	using System.Drawing.Design;

	using System.ComponentModel;

    public class csiVerIdrUniformePeloLiberoTrap : csiVerIdrUniformePeloLiberoRett
	{
		#region constructors
		public csiVerIdrUniformePeloLiberoTrap(csiComponent component) : base(component, 0)
		{
		}
		public csiVerIdrUniformePeloLiberoTrap(csiComponent component, int index) : base(component, index)
		{
		}
		public csiVerIdrUniformePeloLiberoTrap(csiComponent component, int index, bool bInit) : base(component, index)
		{
		}
        #endregion
        #region external methods
        public override void setDefault()
        {
			base.setDefault();
		}
		public override string objectName()
		{
			return "VerIdrUniformePeloLiberoTrap";
		}
		public override int csiType()
		{
			return 3262;
		}
		public override int getIcon(int mode)
		{
			return 82;
		}
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
            if (ac.cmd == csiActionCmd.CHECK_RECORD)
            {
				if (ac.mode == 0 || ac.mode == 1)
				{
					ac.columns = "Nome;Base;Altezza;Scarpa;K;Pendenza;Qmax";
				}
				else if (ac.mode == 2)
				{
					ac.columns = "Nome;Base;Altezza;Scarpa;K;Pendenza;Qmax;Q,h";
				}
			}
			return ac;
		}
		public override void createSez()
		{
			sez = new sezTrap("Sez", B, H, Scarpa, DefNet.getTipoFormula(Formula), K);
		}
		/// <summary>
		/// The base first copies B, H and K from the tipologia. Scarpa is then taken from the
		/// shape's getPendenza when both the tipologia and its shape exist.
		/// </summary>
		public override void onChangeTipologia()
		{
			base.onChangeTipologia();
			csiTipologia tip = component.getTipologia(Tipologia, true);
			if (tip != null && tip.Forma2D != null) setVar("Scarpa", tip.Forma2D.getPendenza());
		}
		#endregion
		#region properties
		/// <summary>
		/// Unlike B and H, setting Scarpa only stores the value and does not call
		/// onChangeGeometria.
		/// </summary>
		[
		DisplayName("Scarpa"), Description("Tangente dell'angolo della sponda con la verticale [m/m]"), Category("B) Sezione")]
		public double Scarpa
		{
			get { return getVarD("Scarpa"); }
			set { setVar("Scarpa", value); }
		}
		#endregion
		#region drawing methods
        public override void draw(csiDrawMode mode)
		{
			base.draw(mode);
        }
		#endregion
    }
}
