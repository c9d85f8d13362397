/*
 * Holds one ultimate-limit-state check point of a section: its position along a tratto, the
 * section geometry and reinforcement, and the design and resisting moment and shear. fill copies
 * these values, rounded to two decimals, from the SolaioLC verification at tratto t and abscissa x
 * into the data row through the property setters. The object sits under parent type 439, linked
 * through its Sezione name, and draw marks its position as a circle.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Permissions;

namespace selbeZa
{
	public class csiSezioneVerificaSolaioLCSLU : csiObject
	{
		const string catPosizione = "B) Posizione";
		const string catSezione = "C) Sezione";
		const string catSollecitazioni = "S) Sollecitazioni";
		const string catResistenza = "T) Resistenza";
		const string catVerifica = "V) Verifica";

		/// <summary>
		/// This parent type code is used both by csiParent and by the lookup in getSezione.
		/// </summary>
		const int otSezioneSolaioLC = 439;

		#region START_EDITABLE

		public csiSezioneVerificaSolaioLCSLU(csiComponent component)	: base(component)
		{}

		public csiSezioneVerificaSolaioLCSLU(csiComponent component, int index) : base(component, index)
		{
			this.init();
		}

		public csiSezioneVerificaSolaioLCSLU(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit) this.init();
		}

		public override void setDefault()
		{
			base.setDefault();
		}

		public override void init()
		{
			base.init();
		}

		public override string objectName()
		{
			return "SezioneVerificaSolaioLCSLU";
		}

		public override string objectListName()
		{
			return "SezioniVerificaSolaiLCSLU";
		}

		/// <summary>
		/// Public constant for callers that need the type code without an instance; csiType returns
		/// the same value.
		/// </summary>
		public const int ot_type = (int)csiTypeManager.ot_type.SLUTRV;
		public override int csiType()
		{
			return (int)csiTypeManager.ot_type.SLUTRV;
		}

		public override int getIcon(int mode)
		{
			return (int)csiIcon.icon.OT_SLUTRV;
		}

		public override int csiParent()
		{
			return otSezioneSolaioLC;
		}

		public override string[] csiParentRelation()
		{
			// Parent link: this object's Sezione field is matched against the parent's Nome.
			return new [] {"Sezione","Nome"};
		}

		#endregion END_EDITABLE


		/// <summary>
		/// Looks up the parent by the stored Sezione name. If none matches, it falls back to the
		/// component's current object of that type, so the result can be a section other than the
		/// named one, or null.
		/// </summary>
		public csiSezioneSolaioLC getSezione()
		{
			csiSezioneSolaioLC sezione = (csiSezioneSolaioLC)component.getObject(otSezioneSolaioLC, "Nome", Sezione);
			if (!Object.Equals(sezione, null)) return (sezione);
			return ((csiSezioneSolaioLC)component.getCurrentObject2(otSezioneSolaioLC));
		}

		public void fill(SolaioLC solaio, int t, double x)
		{
			// A null verification leaves every stored value as it was.
			verStructCA ver=solaio.getVerificaSLU(t, x);
			if (!Object.Equals(ver, null))
			{
				this.Tratto = t;
				this.x = Math.Round(x, 2);

				// ver.sez is treated as a sezStructCA to read width, total height, minimum width
				// and the reinforcement areas.
				sezStructCA sez = (sezStructCA)ver.sez;
				Base = (double)sez.GetB();
				H = (double)sez.GetHTot();
				b = (double)sez.GetBmin();
				// Flange thickness is set only when the runtime type is not named sezRettCA, and
				// it is then read through sezTCA; for a rectangular section s keeps its previous
				// value.
				if (!ver.sez.GetType().Name.Equals("sezRettCA"))  s = ((sezTCA)ver.sez).s_ala;

				// calcolo le armature dal solidials
				Aft = Math.Round(sez.Aft, 2);
				// After the areas, Me is taken from the upper envelope when isSezSup holds at (t,
				// x), otherwise from the lower one, both for the ultimate combination.
				Afc = Math.Round(sez.Afc, 2);
				
				// calcolo il momento e il taglio del carico elementare
				if (solaio.isSezSup(t, x)) Me = Math.Round(solaio.getInvSupM(t, x, tCombinazione.ultima), 2);
				else Me = Math.Round(solaio.getInvInfM(t, x, tCombinazione.ultima), 2);
				
				// Values are requested in kNm and rounded to two decimals, e.g. 12.3456 becomes
				// 12.35.
				Med = Math.Round(ver.getMy(uSdM.kNm), 2);
				Ved = Math.Round(ver.getT(uSdM.kNm), 2);

				// calcolo il momento resistente
				// calcolo il taglio resistente
				Mrd = Math.Round(ver.getMlim(uSdM.kNm), 2);
				Vrd = Math.Round(ver.getVrd(uSdM.kNm), 2);
			}
		}

		#region START_PROPERTIES

		[Browsable(false)]
		[Description("Sezione")]
		[Position(1, -1)]
		[RefKey(2, "Sezione.Nome")]
		public string Sezione { get { return getVarS("Sezione"); } set { setVar("Sezione", value); } }

		[SdM(uSdM.m, uSdM.inch)]
		[Description("Tratto")]
		[Category(catPosizione)]
		public int Tratto { get { return getVarI("Tratto"); } set { setVar("Tratto", value); } }

		[SdM(uSdM.m, uSdM.inch)]
		[Description("Ascissa parziale del tratto")]
		[Category(catPosizione)]
		public double x { get { return getVarD("x"); } set { setVar("x", value); } }

		[SdM(uSdM.cm, uSdM.inch)]
		[Description("Base della sezione di verifica")]
		[Category(catSezione)]
		public double Base { get { return getVarD("Base"); } set { setVar("Base", value); } }

		[SdM(uSdM.cm, uSdM.inch)]
		[Description("Altezza totale della sezione di verifica")]
		[Category(catSezione)]
		public double H { get { return getVarD("H"); } set { setVar("H", value); } }

		[SdM(uSdM.cm, uSdM.inch)]
		[Description("Larghezza del travetto")]
		[Category(catSezione)]
		public double b { get { return getVarD("b"); } set { setVar("b", value); } }

		[SdM(uSdM.cm, uSdM.inch)]
		[Description("Spessore della soletta")]
		[Category(catSezione)]
		public double s { get { return getVarD("s"); } set { setVar("s", value); } }

		[SdM(uSdM.cmq, uSdM.cmq)]
		[Description("Area di ferro tesa")]
		[Category(catSezione)]
		public double Aft { get { return getVarD("Aft"); } set { setVar("Aft", value); } }

		[SdM(uSdM.cmq, uSdM.cmq)]
		[Description("Area di ferro compressa")]
		[Category(catSezione)]
		public double Afc { get { return getVarD("Afc"); } set { setVar("Afc", value); } }

		[SdM(uSdM.kNm, uSdM.kNm)]
		[Description("Momento flettente del calcolo elastico")]
		[Category(catSollecitazioni)]
		public double Me { get { return getVarD("Me"); } set { setVar("Me", value); } }

		[SdM(uSdM.kNm, uSdM.kNm)]
		[Description("Momento flettente di calcolo")]
		[Category(catSollecitazioni)]
		public double Med { get { return getVarD("Med"); } set { setVar("Med", value); } }

		[SdM(uSdM.kNm, uSdM.kNm)]
		[Description("Momento ultimo")]
		[Category(catResistenza)]
		public double Mrd { get { return getVarD("Mrd"); } set { setVar("Mrd", value); } }

		[SdM(uSdM.kN, uSdM.kN)]
		[Description("Taglio di calcolo")]
		[Category(catSollecitazioni)]
		public double Ved { get { return getVarD("Ved"); } set { setVar("Ved", value); } }

		[SdM(uSdM.kN, uSdM.kN)]
		[Description("Resistenza a taglio della sezione senza armatura a taglio")]
		[Category(catResistenza)]
		public double Vrd { get { return getVarD("Vrd"); } set { setVar("Vrd", value); } }
		#endregion END_PROPERTIES

		#region START_DRAW

		public override void draw(csiDrawMode mode)
		{
			// A layer named after the object is added and made current, and the previous layer
			// name is restored at the end so later drawing is unaffected.
			component.getDrawObject(mode.view);

			// Adding a layer
			mode.view.addLayer(this.objectName(), csiColor.foreground, 0, true);
			string store = mode.view.changeLayer(this.objectName());

			// Main mode places a circle at x. Caption mode draws nothing. addCoordPlus draws only
			// when children are shown, at x*100 (x = 1.25 draws at 125), with x, Med and Ved in
			// the tooltip.
			if (mode.drawmode==(int)csiDrawMode.e_drawmode.main)
			{
				mode.view.setLink(csiType(), ID);
				mode.view.setTooltip("X=" + x.ToString("0.##"));
				mode.cadView().addCircle(x, 0, 1);
			}
			else if (mode.drawmode==(int)csiDrawMode.e_drawmode.caption)
			{
			}
			else if (mode.drawmode==(int)csiDrawMode.e_drawmode.addCoordPlus && mode.bShowChildreen)
			{
				mode.view.setLink(csiType(), ID);
				mode.view.setTooltip("X=" + ExtStrings.ToString(x, 2) + " Med=" + ExtStrings.ToString(Med, 2) + " Ved=" + ExtStrings.ToString(Ved, 2));
				mode.cadView().addCircle(x*100, 0, 1);
			}

			// Rimuovo il layer
			mode.view.changeLayer(store);
		}

		#endregion
	}
}
