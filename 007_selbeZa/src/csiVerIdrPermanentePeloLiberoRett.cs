/*
 * Provides the open-channel check for a rectangular conduit of base B and height H. The base class
 * computes every result from the sezRett returned by getSez; this class supplies defaults, type
 * code, icon and list columns.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
	public class csiVerIdrPermanentePeloLiberoRett : csiVerIdrPermanentePeloLibero
	{
		public csiVerIdrPermanentePeloLiberoRett(csiComponent component)
			: base(component, 0)
		{
		}

		public csiVerIdrPermanentePeloLiberoRett(csiComponent component, int index)
			: base(component, index)
		{
		}

		public csiVerIdrPermanentePeloLiberoRett(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
		}

		public override void setDefault()
		{
			base.setDefault();
			// Copies the component's existing object of this type as a template, then replaces the
			// name and fills zero inputs: B and H get 1, K gets 90, L gets 100 and Q gets 5.
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(), "");
			if (B == 0.0)
			{
				B = 1.0;
			}
			if (H == 0.0)
			{
				H = 1.0;
			}
			// Formula is set before K, since K's setter validates against the current formula.
			Formula = AcqNet._ListofFormulaEx[0];
			if (K == 0.0)
			{
				K = 90.0;
			}
			if (L == 0.0)
			{
				L = 100.0;
			}
			if (Q == 0.0)
			{
				Q = 5.0;
			}
		}

		public override string objectName()
		{
			return "VerIdrPermanentePeloLiberoRett";
		}

		public override int csiType()
		{
			return 3267;
		}

		public override int getIcon(int mode)
		{
			return 1051;
		}

		public override sezIdr getSez()
		{
			// Builds a new section from the current inputs on each call and stores it in the
			// inherited sez field, so results reflect the latest B, H, Formula and K.
			sez = new sezRett("Sez", B, H, 0.0, DefNet.getTipoFormula(Formula), K);
			return sez;
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1 && ac.mode == 0)
			{
				// Sets the columns shown in the object list for command 1 in mode 0.
				ac.columns = "Nome;Base;Altezza;Pendenza;L;Q;Alveo";
			}
			return ac;
		}

		public override bool recalc(string name)
		{
			return base.recalc(name);
		}

		[SdM(uSdM.m, uSdM.yd)]
		[DisplayName("Base")]
		[Description("Base")]
		[Category("B) Sezione")]
		public double B
		{
			get
			{
				return getVarD("B");
			}
			set
			{
				setVar("B", value);
			}
		}

		[SdM(uSdM.m, uSdM.yd)]
		[DisplayName("Altezza")]
		[Description("Altezza")]
		[Category("B) Sezione")]
		public double H
		{
			get
			{
				return getVarD("H");
			}
			set
			{
				setVar("H", value);
			}
		}

		[DisplayName("Scabrezza")]
		[Description("Coefficiente di scabrezza")]
		[Category("C) Condotta")]
		public double K
		{
			get
			{
				return getVarD("K");
			}
			set
			{
				// DefNet.checkScabrezza returns an empty string when the value suits the formula;
				// otherwise the message is shown and K is left unchanged.
				string text = DefNet.checkScabrezza(Formula, value);
				if (!text.Equals(""))
				{
					csiActionCommand.ShowMessage(component, this, text);
				}
				else
				{
					setVar("K", value);
				}
			}
		}

		public override void draw(csiDrawMode mode)
		{
			csiShape2D csiShape2D = new csiShape2D();
			csiShape2D.setLink(csiType(), ID);
			csiShape2D.setTooltip("Sezione");
			getSez();
			if (csiShape2D != null)
			{
				csiShape2D.draw(mode.cadView());
			}
		}
	}
}
