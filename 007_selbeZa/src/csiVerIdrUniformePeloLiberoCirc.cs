/*
 * Models the same uniform free-surface check for a circular pipe, defined by diameter D and
 * roughness K and built as a sezCirc section. New objects get their values in one of two ways.
 * setDefault copies from the component's object of this type, takes the next free name and then
 * fills zero fields, while init only fills zero fields. A change of tipologia is first tested by
 * checkChangeTipologia and then applied by onChangeTipologia, which reads D and K from the
 * tipologia's shape and parameters.
 */
namespace selbeZa
{
	using System;
	using System.Drawing.Design;

	using System.ComponentModel;

    public class csiVerIdrUniformePeloLiberoCirc : csiVerIdrUniformePeloLibero
	{
		#region constructors
		public csiVerIdrUniformePeloLiberoCirc(csiComponent component) : base(component, 0)
		{
		}
		/// <summary>
		/// Unlike the one-argument constructor, this one always runs init; the three-argument form
		/// runs it only when bInit is true.
		/// </summary>
		public csiVerIdrUniformePeloLiberoCirc(csiComponent component, int index) : base(component, index)
		{
				init();
		}
		public csiVerIdrUniformePeloLiberoCirc(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) init();
		}
        #endregion
        #region external methods
        public override void setDefault()
        {
			base.setDefault();
			// copyFrom receives the component's object of the same csiType, so values already set
			// there are reused before the zero checks below. With D at its default of 0.6, h
			// becomes 0.48.
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(), "");
			if (Pendenza == 0) Pendenza = 1;
			if (D == 0) setVar("D", 0.6);
			// K is written with setVar directly, so this default does not pass through the
			// checkScabrezza check in the K setter.
			if (K == 0) setVar("K", 70);
			if (h == 0) setVar("h", 0.8*D);
		}
		public override void init()
		{
			base.init();
			if (D == 0) setVar("D", 0.6);
			if (K == 0) setVar("K", 70);
			// If D is still not positive, h falls back to 0.1 instead of 0.8 times D.
			if (h == 0) {
				if (D>0) setVar("h", 0.8 * D);
                else setVar("h", 0.1);
            }
		}
		public override string objectName()
		{
			return "VerIdrUniformePeloLiberoCirc";
		}
		public override int csiType()
		{
			return 3259;
		}
		public override int getIcon(int mode)
		{
			return 76;
		}
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast requires the source to be this class or a subclass. A zero K or D in the
			// source leaves the current value unchanged.
			csiVerIdrUniformePeloLiberoCirc tobj = (csiVerIdrUniformePeloLiberoCirc)csiObj;
			if (tobj.K!= 0) K = tobj.K;
			if (tobj.D!= 0) D = tobj.D;
		}
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
            if (ac.cmd == csiActionCmd.CHECK_RECORD)
            {
				if (ac.mode == 0 || ac.mode == 1)
				{
					ac.columns = "Nome;Diametro;K;Pendenza;Qmax";
				}
				else if (ac.mode == 2)
				{
					ac.columns = "Nome;Diametro;K;Pendenza;Qmax;Q,h";
				}
			}
			return ac;
		}
		public override void createSez()
		{
			sez = new sezCirc(Nome, D, DefNet.getTipoFormula(Formula), K);
		}
		/// <summary>
		/// A tipologia is accepted only if it exists, has a Forma2D with a positive internal
		/// diameter in metres and has a positive Kgs parameter. Otherwise a message is shown and
		/// false refuses the change.
		/// </summary>
		public override bool checkChangeTipologia(string NewTipologia)
		{
			csiTipologia tip = component.getTipologia(NewTipologia, true);
			if (!Equals(tip, null)
				&& tip.Forma2D != null
				&& tip.Forma2D.getDiametroInterno(uSdM_L.m) > 0
				&& tip.Forma2D.getDiametroInterno(uSdM_L.m) > 0
				&& tip.getParameter("Kgs") > 0)
			{
				return true;
			}
			csiActionCommand.ShowMessage(component, this, "Tipologia non corretta");
			return false;
		}
		/// <summary>
		/// tip is used without a null check, so this relies on checkChangeTipologia having accepted
		/// the same tipologia. D is rounded to four decimals, and h and Q are reset to 0.
		/// </summary>
		public override void onChangeTipologia()
		{
			csiTipologia tip = component.getTipologia(Tipologia, true);
			setVar("D", Math.Round(tip.Forma2D.getDiametroInterno(uSdM_L.m), 4));
			setVar("K", tip.getParameter("Kgs"));
			h = 0;
			Q = 0;
		}
		public override void onChangeScabrezza()
		{
			setVar("K", DefNet.getDefaultScabrezza(Formula));
		}
		/// <summary>
		/// A change of D rebuilds the section, sets h to the section's total height and then
		/// recalculates as if h had changed. Any other name goes straight to the base.
		/// </summary>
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
		DisplayName("Diametro"), Description("Diametro"), Category("B) Sezione")]
		public double D
		{
			get { return getVarD("D"); }
			set { setVar("D", value); }
		}

		[
		DisplayName("Scabrezza"), Description("Coefficiente di scabrezza"), Category("C) Tratto")]
		public double K
		{
			get { return getVarD("K"); }
			set {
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
