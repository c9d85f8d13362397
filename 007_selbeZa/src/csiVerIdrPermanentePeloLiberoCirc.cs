/*
 * Provides the open-channel check for a circular conduit. It supplies the base class with a
 * sezCirc built from diameter D, the chosen formula and roughness K, and sets defaults and list
 * columns for this type.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
	public class csiVerIdrPermanentePeloLiberoCirc : csiVerIdrPermanentePeloLibero
	{
		public csiVerIdrPermanentePeloLiberoCirc(csiComponent component)
			: base(component, 0)
		{
		}

		public csiVerIdrPermanentePeloLiberoCirc(csiComponent component, int index)
			: base(component, index)
		{
		}

		public csiVerIdrPermanentePeloLiberoCirc(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
		}

		public override void setDefault()
		{
			base.setDefault();
			// Starts from the component's existing object of this type, then assigns a fresh name
			// and fills any zero input with a default. Formula is always reset.
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(), "");
			if (D == 0.0)
			{
				D = 0.3;
			}
			// Formula is set before K so that the roughness check in K's setter validates against
			// the new formula.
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
			return "VerIdrPermanentePeloLiberoCirc";
		}

		public override int csiType()
		{
			return 3266;
		}

		public override int getIcon(int mode)
		{
			return 76;
		}

		public override sezIdr getSez()
		{
			// Builds the section from the current inputs on every call and also keeps it in the
			// inherited sez field.
			sez = new sezCirc("Sez", D, DefNet.getTipoFormula(Formula), K);
			return sez;
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// For command 1 in mode 0, sets the columns shown in the object list.
			if (ac.cmd == 1 && ac.mode == 0)
			{
				ac.columns = "Nome;Diametro;Pendenza;L;Q;Alveo";
			}
			return ac;
		}

		public override bool recalc(string name)
		{
			return base.recalc(name);
		}

		[SdM(uSdM.m, uSdM.yd)]
		[DisplayName("Diametro")]
		[Description("Diametro")]
		[Category("B) Sezione")]
		public double D
		{
			get
			{
				return getVarD("D");
			}
			set
			{
				setVar("D", value);
			}
		}

		[DisplayName("Scabrezza")]
		[Description("Coefficiente di scabrezza")]
		[Category("C) Tratto")]
		public double K
		{
			get
			{
				return getVarD("K");
			}
			set
			{
				// A non-empty message means K does not suit the current Formula; the message is
				// shown and K keeps its old value.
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
			// Refreshes the inherited sez field before drawing the linked shape.
			getSez();
			if (csiShape2D != null)
			{
				csiShape2D.draw(mode.cadView());
			}
		}
	}
}
