using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	/// <summary>
	/// Links the point named in Punto to the alignment named in Allineamento, at Progressiva.
	/// Squadro is stored but not used when drawing.
	/// </summary>
	public class csiLMSquadro : csiObject
	{
		/// <summary>
		/// Static, so every instance shares it. Each init() rebuilds it from the Nome of type 525
		/// objects, and the Allineamento dropdown shows whatever the latest init left.
		/// </summary>
		public static string[] _ListofAllineamenti;

		#region costruttori e overrides
		/// <summary>
		/// Uses index 0 and skips init(), so this overload does not refresh the alignment list.
		/// </summary>
		public csiLMSquadro(csiComponent component) : base(component, 0)
		{
		}

		public csiLMSquadro(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiLMSquadro(csiComponent component, int index, bool bInit) : base(component, index)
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
			_ListofAllineamenti = component.fillStringList(_ListofAllineamenti, 525, "Nome", false);
		}

		#endregion

		#region Variabili Oggetto: Categoria Generale
		[System.ComponentModel.Description("Allineamento")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		public string Allineamento
		{
			get
			{
				// While the list is null or empty the getter returns an empty string, so it never
				// indexes an empty array.
				if (!Equals(_ListofAllineamenti, null) && _ListofAllineamenti.Length > 0)
					return getCheckString("Allineamento", _ListofAllineamenti[0]);

				return "";
			}
			set => setVar("Allineamento", value);
		}

		[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[System.ComponentModel.Description("Punto osservato")]
		[System.ComponentModel.Category("A) Generale")]
		public string Punto
		{
			get => getVarS("Punto");
			set => setVar("Punto", value);
		}

		[System.ComponentModel.Description("Progressiva")]
		[System.ComponentModel.Category("A) Generale")]
		public double Progressiva
		{
			get => getVarD("Progressiva");
			set => setVar("Progressiva", value);
		}

		[System.ComponentModel.Description("Squadro")]
		[System.ComponentModel.Category("A) Generale")]
		public double Squadro
		{
			get => getVarD("Squadro");
			set => setVar("Squadro", value);
		}

		#endregion

		#region Metodi: Generali
		/// <summary>
		/// accede alla funzione di restituzione del nome dell'oggetto
		/// </summary>
		/// <returns>restituisce una stringa che identifica univocamente l'oggetto</returns>
		public override string objectName()
		{
			return "Squadro";
		}

		// accede alla funzione di restituzione del tipo dell'oggetto
		public const int csiClass = 526;
		public override int csiType()
		{
			return 526;
		}

		public override int getIcon(int mode)
		{
			return 1165;
		}

		/// <summary>
		/// accede alla funzione di controllo di un oggetto 
		/// </summary>
		/// <param name="mode">modalit&#224; di controllo</param>
		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}

		public override int csiParent()
		{
			return 525;
		}

		/// <summary>
		/// The parent link matches this object's Allineamento against the Nome of the type 525
		/// parent.
		/// </summary>
		public override string[] csiParentRelation()
		{
			var ss = new string[2];
			ss[0] = "Allineamento";
			ss[1] = "Nome";
			return ss;
		}

		public override string find(object sender, string varname, string value)
		{
			string str = "";
			switch (varname)
			{
				case "Punto":
					// Picks from type 523 objects. When nothing comes back, the field gets an
					// empty string, not its previous value.
					var pt = (csiPuntoTopografico)(csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 523, "", true));
					if (!Equals(pt, null))
						str = pt.Nome;
					return str;
				default:
					return value;
			}
		}

		/// <summary>
		/// Classe per la creazioen delle tendine per i campi di testo
		/// </summary>
		public class objStringConverter : StringConverter
		{
			/// <summary>
			/// restituisce true se nella lista sono compresi i valori standard, false se non ci sono
			/// </summary>
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			// restituisce true se la lista è esclusiva, false altrimenti
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			// restituisce la lista dei valori per i campi di tipo stringa
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Only Allineamento has a value list. Any other property gets null, meaning no
				// standard values.
				string varname = context.PropertyDescriptor.Name;

				if (varname.Equals("Allineamento"))
					return new StandardValuesCollection(_ListofAllineamenti);
				
				return default;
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
			var sOldLayer = mode.view.changeLayer(getLayerName(mode));

			switch (mode.drawmode)
			{
				case DrawMode.Normal:
					drawNormalPunto(mode);
					break;
			}

			mode.view.changeLayer(sOldLayer);
		}

		private void drawNormalPunto(csiDrawMode mode)
		{
			csiLMAllineamento alg;
			csiPuntoTopografico op;

			alg = (csiLMAllineamento)component.getObject(525, "Nome", Allineamento);
			op = (csiPuntoTopografico)component.getObject(523, "Nome", Punto);

			// Draws nothing unless both the alignment and the observed point are found by name.
			if (!Equals(alg, null) && !Equals(op, null))
			{
				mode.cadView().setColor(csiColor.green);
				mode.cadView().setPenStyle(PenStyle.dot);
				double conv = op._xyCm();
				// Topo.intSquadro takes the alignment's Origine and Riferimento positions plus
				// Progressiva. If it returns null, the line is skipped but the observed point is
				// still redrawn.
				point3D pint = Topo.intSquadro(csiPuntoTopografico.find(component, alg.Origine).getPoint(mode.drawmode), csiPuntoTopografico.find(component, alg.Riferimento).getPoint(mode.drawmode), Progressiva);
				if(!Equals(pint, null))
					mode.cadView().addLine(pint.x * conv, pint.y * conv, op.X * conv, op.Y * conv);
				op.redraw(mode);
			}
		}

		#endregion
	}
}
