/*
 * Represents a link between two topographic points, an origin and a reference, each stored by
 * name, and draws it as a blue dotted line between them. Nome is not edited on its own: it is
 * rebuilt from both names in init and again on every read. The find override lets the property
 * grid pick either point from a list of type-523 objects. draw resolves the names back to
 * csiPuntoTopografico instances each time it paints, so if either name no longer matches a point,
 * no line is drawn.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiLMAllineamento : csiObject
	{
		#region costruttori e overrides
		/// <summary>
		/// Unlike the other constructors, this one never calls init, so Nome is not written until
		/// init runs or Nome is read.
		/// </summary>
		public csiLMAllineamento(csiComponent component) : base(component, 0)
		{
		}

		public csiLMAllineamento(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiLMAllineamento(csiComponent component, int index, bool bInit) : base(component, index)
		{
			if (bInit)
				init();
		}

		public override void setDefault()
		{
			base.setDefault();
		}

		public override void init()
		{
			base.init();
			// Example: Origine "P1" and Riferimento "P2" store Nome "P1_P2".
			setVar("Nome", Origine + "_" + Riferimento);
		}

		#endregion

		#region Variabili Oggetto: Categoria Generale
		/// <summary>
		/// Hidden from the property grid. Each read rebuilds the joined name, hands it to setVarS
		/// and returns what setVarS gives back, so the name follows Origine and Riferimento.
		/// </summary>
		[System.ComponentModel.Description("Nome")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.Browsable(false)]
		public string Nome => setVarS("Nome", Origine + "_" + Riferimento);

		[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[System.ComponentModel.Description("Punto di origine")]
		[System.ComponentModel.Category("A) Generale")]
		public string Origine
		{
			get => getVarS("Origine");
			set => setVar("Origine", value);
		}

		[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[System.ComponentModel.Description("Punto di riferimento")]
		[System.ComponentModel.Category("A) Generale")]
		public string Riferimento
		{
			get => getVarS("Riferimento");
			set => setVar("Riferimento", value);
		}
		#endregion

		#region Metodi: Generali
		/// <summary>
		/// accede alla funzione di restituzione del nome dell'oggetto
		/// </summary>
		/// <returns>restituisce una stringa che identifica univocamente l'oggetto</returns>
		public override string objectName()
		{
			return "AllineamentoTopografico";
		}

		// accede alla funzione di restituzione del tipo dell'oggetto
		public const int csiClass = 525;
		public override int csiType()
		{
			return 525;
		}

		public override int getIcon(int mode)
		{
			return 1164;
		}

		/// <summary>
		/// accede alla funzione di controllo di un oggetto 
		/// </summary>
		/// <param name="mode">modalit&#224; di controllo</param>
		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}

		public override string find(object sender, string varname, string value)
		{
			string str = "";
			switch (varname)
			{
				case "Origine":
				case "Riferimento":
					// Both properties open the same picker over type-523 objects. The result is
					// cast to csiPuntoTopografico and only its Nome is kept.
					var pt = (csiPuntoTopografico)(csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 523, "", true));
					if (!Equals(pt, null))
						str = pt.Nome;
					// An empty string comes back when the picker yields nothing.
					return str;
				default:
					// Any other property keeps its incoming value.
					return value;
			}
		}
		#endregion

		#region Metodi: Disegno

		/// <summary>
		/// Disegna l'oggetto nella posizione o nella forma definita
		/// </summary>
		public override void draw(csiDrawMode mode)
		{
			component.getDrawObject(mode.view);
			mode.view.addLayer(getLayerName(mode), csiColor.foreground, 0, true);
			// changeLayer returns the previous layer name, which is restored at the end of draw.
			var sOldLayer = mode.view.changeLayer(getLayerName(mode));

			switch (mode.drawmode)
			{
				case DrawMode.Normal:
					// Only DrawMode.Normal draws anything; other modes just switch layers and
					// back.
					drawNormalPunto(mode);
					break;
			}

			mode.view.changeLayer(sOldLayer);
		}

		private void drawNormalPunto(csiDrawMode mode)
		{
			csiPuntoTopografico pOrg, pRif;

			// Both names are looked up again on every draw; if either has no matching point,
			// nothing is drawn.
			pOrg = (csiPuntoTopografico)component.getObject(523, "Nome", Origine);
			pRif = (csiPuntoTopografico)component.getObject(523, "Nome", Riferimento);

			if (!Equals(pOrg, null) && !Equals(pRif, null))
			{
				mode.cadView().setColor(csiColor.blue);
				mode.cadView().setPenStyle(PenStyle.dot);
				// Both endpoints are scaled by the origin point's _xyCm factor.
				double conv = pOrg._xyCm();
				mode.cadView().addLine(pOrg.X * conv, pOrg.Y * conv, pRif.X * conv, pRif.Y * conv);
				pOrg.redraw(mode);
				pRif.redraw(mode);
			}
		}

		#endregion
	}
}
