/*
 * Represents an instrument station placed on a topographic point, together with its height. It is
 * the type-512 object that observations select through its Punto value. Drawing only repaints the
 * referenced point on this object's layer, and nothing else is drawn for the station itself.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiLMStazioneCelerimetrica : csiObject
	{
		#region costruttori e overrides
		/// <summary>
		/// Skips init; the other constructors call it unless bInit is false.
		/// </summary>
		public csiLMStazioneCelerimetrica(csiComponent component) : base(component, 0)
		{
		}

		public csiLMStazioneCelerimetrica(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiLMStazioneCelerimetrica(csiComponent component, int index, bool bInit) : base(component, index)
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
			// Adds nothing to the base initialisation.
			base.init();
		}

		#endregion

		#region Variabili Oggetto: Categoria Generale
		/// <summary>
		/// Holds the name of a type-523 point chosen through find; observations list stations by
		/// this value.
		/// </summary>
		[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[System.ComponentModel.Description("Punto")]
		[System.ComponentModel.Category("A) Generale")]
		public string Punto
		{
			get => getVarS("Punto");
			set => setVar("Punto", value);
		}

		/// <summary>
		/// Stored as given; no lookup or drawing in this class reads it.
		/// </summary>
		[System.ComponentModel.Description("Altezza della stazione")]
		[System.ComponentModel.Category("A) Generale")]
		public double Altezza
		{
			get => getVarD("Altezza");
			set => setVar("Altezza", value);
		}

		#endregion

		#region Metodi: Generali
		/// <summary>
		/// accede alla funzione di restituzione del nome dell'oggetto
		/// </summary>
		/// <returns>restituisce una stringa che identifica univocamente l'oggetto</returns>
		public override string objectName()
		{
			return "StazioneCelerimetrica";
		}

		// accede alla funzione di restituzione del tipo dell'oggetto
		public const int csiClass = 512;
		public override int csiType()
		{
			return 512;
		}

		public override int csiParent()
		{
			return 113;
		}

		public override string[] csiParentRelation()
		{
			var ss = new string[2];
			ss[0] = "$ID";
			ss[1] = "1";
			return ss;
		}

		public override int getIcon(int mode)
		{
			return 1156;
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
				case "Punto":
					// Picker over type-523 objects. The chosen point's Nome becomes the value, or
					// an empty string if nothing is chosen.
					var pt = (csiPuntoTopografico)(csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 523, "", true));
					if (!Equals(pt, null))
						str = pt.Nome;
					return str;
				default:
					// Other properties keep the incoming value.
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
			// The layer returned here is restored once drawing is done.
			var sOldLayer = mode.view.changeLayer(getLayerName(mode));

			switch (mode.drawmode)
			{
				// Only Normal mode draws anything.
				case DrawMode.Normal:
					drawNormalPunto(mode);
					break;
			}

			mode.view.changeLayer(sOldLayer);
		}

		private void drawNormalPunto(csiDrawMode mode)
		{
			csiPuntoTopografico pt;

			// If no type-523 point carries the name in Punto, nothing is drawn.
			pt = (csiPuntoTopografico)component.getObject(523, "Nome", Punto);
			if (!Equals(pt, null))
				pt.redraw(mode);
		}

		#endregion
	}
}
