/*
 * Models the uniform free-surface check for a rectangular section with base B, height H and
 * roughness K, built as a sezRett in createSez. Scat and Trap derive from this class and reuse its
 * tipologia handling, which copies B, H and K from the tipologia's shape and its Kgs parameter.
 * Setting B or H stores the value and then calls onChangeGeometria.
 */
namespace selbeZa
{
	using System;
	using System.Drawing.Design;

	using System.ComponentModel;

    public class csiVerIdrUniformePeloLiberoRett : csiVerIdrUniformePeloLibero
	{
		#region constructors
		public csiVerIdrUniformePeloLiberoRett(csiComponent component) : base(component, 0)
		{
		}
		public csiVerIdrUniformePeloLiberoRett(csiComponent component, int index) : base(component, index)
		{
		}
		public csiVerIdrUniformePeloLiberoRett(csiComponent component, int index, bool bInit) : base(component, index)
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
			return "VerIdrUniformePeloLiberoRett";
		}
		public override int csiType()
		{
			return 3261;
		}
		public override int getIcon(int mode)
		{
			return 1051;
		}
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
            if (ac.cmd == csiActionCmd.CHECK_RECORD)
            {
				if (ac.mode == 0 || ac.mode == 1)
				{
					ac.columns = "Nome;Base;Altezza;K;Pendenza;Qmax";
				}
				else if (ac.mode == 2)
				{
					ac.columns = "Nome;Base;Altezza;K;Pendenza;Qmax;Q,h";
				}
			}
			return ac;
		}
		public override void createSez()
		{
			sez = new sezRett(Nome, B, H, 0, DefNet.getTipoFormula(Formula), K);
		}
		/// <summary>
		/// The tipologia shape's Lunghezza becomes B and its Larghezza becomes H. K is taken from
		/// Kgs through setVar, so the K setter's check does not run. Nothing changes if the
		/// tipologia or its shape is missing.
		/// </summary>
		public override void onChangeTipologia()
		{
			csiTipologia tip = component.getTipologia(Tipologia, true);
            if (!Equals(tip, null)&& tip.Forma2D!=null)
            {
				setVar("B", tip.Forma2D.Lunghezza);
				setVar("H", tip.Forma2D.Larghezza);
				setVar("K", tip.getParameter("Kgs"));
            }
		}
		/// <summary>
		/// Resets K to the default for the current Formula.
		/// </summary>
		public override void onChangeScabrezza()
		{
			setVar("K", DefNet.getDefaultScabrezza(Formula));
		}
		public override bool recalc(string name)
		{
            if (name.Equals("D"))
            {
				createSez();
				h = sez.getHTot();
				return base.recalc("h");
			}
			else return base.recalc(name);
		}
		#endregion
		#region properties
		[SdMAttribute(uSdM.m, uSdM.yd), 
		DisplayName("Base"), Description("Base"), Category("B) Sezione")]
		public double B
		{
			get { return getVarD("B"); }
			// The value is stored before onChangeGeometria runs, so that call sees the new B; the
			// H setter follows the same order.
			set {
                setVar("B", value);
                onChangeGeometria();
            }
		}
		[SdMAttribute(uSdM.m, uSdM.yd), 
		DisplayName("Altezza"), Description("Altezza"), Category("B) Sezione")]
		public double H
		{
			get { return getVarD("H"); }
			set {
                setVar("H", value);
                onChangeGeometria();
            }
		}

		[
		DisplayName("Scabrezza"), Description("Coefficiente di scabrezza"), Category("C) Tratto")]
		public double K
		{
			get { return getVarD("K"); }
			set
			{
                // An invalid roughness is reported and the old K is kept.
                string sErr = DefNet.checkScabrezza(Formula, value);
                if (!sErr.Equals(""))
                {
                    csiActionCommand.ShowMessage(component, this, sErr);
                    return;
                }
                setVar("K", value);
			}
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
