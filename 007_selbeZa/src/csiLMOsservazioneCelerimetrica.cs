/*
 * Holds one tachymetric observation: the station it is taken from, the observed point, two
 * directions, two distances and a target height, all kept as named variables of the base object.
 * Stazione is limited to a drop-down that init fills through fillStringList from the Punto field
 * of type-512 objects, the type csiLMStazioneCelerimetrica reports as its own. The same
 * Stazione/Punto pair is declared both as the parent relation and as the relationship. Drawing
 * resolves the station and the observed point by name through the type-523 lookup and draws a red
 * dashed sight line between them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace selbeZa
{
	public class csiLMOsservazioneCelerimetrica : csiObject
	{
		/// <summary>
		/// Static, so one list is shared by every instance. Each init call refills it, and both the
		/// Stazione getter and the drop-down converter read it.
		/// </summary>
		public static string[] _ListofStazioni;

		#region costruttori e overrides
		/// <summary>
		/// Does not call init, so this constructor leaves the shared station list as it is.
		/// </summary>
		public csiLMOsservazioneCelerimetrica(csiComponent component) : base(component, 0)
		{
		}

		public csiLMOsservazioneCelerimetrica(csiComponent component, int index) : base(component, index)
		{
			init();
		}

		public csiLMOsservazioneCelerimetrica(csiComponent component, int index, bool bInit) : base(component, index)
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
			// The current array is passed in, and the returned array replaces it.
			_ListofStazioni = component.fillStringList(_ListofStazioni, 512, "Punto", false);
		}

		#endregion

		#region Variabili Oggetto: Categoria Generale
		[System.ComponentModel.Description("Stazione")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.TypeConverter(typeof(objStringConverter))]
		[RefKey(2, "Stazione.Nome")]
		public string Stazione
		{
			get
			{
				// With no stations listed, the getter returns an empty string whatever is stored.
				// Otherwise getCheckString reads Stazione, with the first listed station as its
				// fallback.
				if (!Equals(_ListofStazioni, null) && _ListofStazioni.Length > 0)
					return getCheckString("Stazione", _ListofStazioni[0]);

				return "";
			}
			set => setVar("Stazione", value);
		}

		/// <summary>
		/// Set through the find picker below; holds the observed point's name.
		/// </summary>
		[System.ComponentModel.Editor(typeof(edsFindObjectEditor), typeof(UITypeEditor))]
		[System.ComponentModel.Description("Punto osservato")]
		[System.ComponentModel.Category("A) Generale")]
		public string Punto
		{
			get => getVarS("Punto");
			set => setVar("Punto", value);
		}

		/// <summary>
		/// The angle and distance values are stored as given. This class converts none of them and
		/// derives neither distance from the other.
		/// </summary>
		[System.ComponentModel.Description("Direzione azimutale")]
		[System.ComponentModel.Category("A) Generale")]
		public double Azimut
		{
			get => getVarD("Azimut");
			set => setVar("Azimut", value);
		}

		[System.ComponentModel.Description("Direzione zenitale")]
		[System.ComponentModel.Category("A) Generale")]
		public double Zenit
		{
			get => getVarD("Zenit");
			set => setVar("Zenit", value);
		}

		[System.ComponentModel.Description("Distanza orizzontale")]
		[System.ComponentModel.Category("A) Generale")]
		public double DistanzaH
		{
			get => getVarD("DistanzaH");
			set => setVar("DistanzaH", value);
		}

		[System.ComponentModel.Description("Distanza inclinata")]
		[System.ComponentModel.Category("A) Generale")]
		public double Distanza
		{
			get => getVarD("Distanza");
			set => setVar("Distanza", value);
		}

		[System.ComponentModel.Description("Altezza di mira")]
		[System.ComponentModel.Category("A) Generale")]
		public double Hmira
		{
			get => getVarD("Hmira");
			set => setVar("Hmira", value);
		}

		#endregion

		#region Metodi: Generali
		/// <summary>
		/// accede alla funzione di restituzione del nome dell'oggetto
		/// </summary>
		/// <returns>restituisce una stringa che identifica univocamente l'oggetto</returns>
		public override string objectName()
		{
			return "OsservazioneCelerimetrica";
		}

		// accede alla funzione di restituzione del tipo dell'oggetto
		public const int csiClass = 517;
		public override int csiType()
		{
			return 517;
		}

		public override int getIcon(int mode)
		{
			return 1157;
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
			// Type 512 is the csiType of csiLMStazioneCelerimetrica.
			return 512;
		}

		public override string[] csiParentRelation()
		{
			var ss = new string[2];
			// Pairs Stazione with Punto, the same field name init uses to fill the station list.
			ss[0] = "Stazione";
			ss[1] = "Punto";
			return ss;
		}

		public override List<csiObjectRelationShip> getRelationShips()
		{
			// Returns a single relationship to type 512 over the same field pair as
			// csiParentRelation.
			return new List<csiObjectRelationShip>()
			{
				new csiObjectRelationShip(csiType(), 512, "Stazione", "Punto")
			};
		}

		public override string find(object sender, string varname, string value)
		{
			string str = "";
			switch (varname)
			{
				// Only Punto has a picker; Stazione is edited through its drop-down instead.
				case "Punto":
					var pt = (csiPuntoTopografico)(csiActionCommand.SelectByListEditor(component, this, "Seleziona da lista", 523, "", true));
					if (!Equals(pt, null))
						str = pt.Nome;
					// An empty string comes back when nothing is picked.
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
				// Because the values are exclusive, the grid offers only the listed stations and
				// no free text.
				return true;
			}

			// restituisce la lista dei valori per i campi di tipo stringa
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// The converter branches on the property it is asked about.
				string varname = context.PropertyDescriptor.Name;

				if (varname.Equals("Stazione"))
					return new StandardValuesCollection(_ListofStazioni);
				
				// Any other property gets default, which is null for this collection type.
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
			// The layer returned here is restored after drawing.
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
			csiPuntoTopografico psta,pmis;

			// The station name is looked up among type-523 points, just like the observed point.
			psta = (csiPuntoTopografico)component.getObject(523, "Nome", Stazione);
			pmis = (csiPuntoTopografico)component.getObject(523, "Nome", Punto);

			if (!Equals(psta, null) && !Equals(pmis, null))
			{
				mode.cadView().setColor(csiColor.red);
				mode.cadView().setPenStyle(PenStyle.dash);
				// Both endpoints are scaled by the station point's _xyCm factor.
				double conv = psta._xyCm();
				mode.cadView().addLine(psta.X * conv, psta.Y * conv, pmis.X * conv, pmis.Y * conv);
				// Only the observed point is painted again after the line; the station point is
				// not.
				pmis.redraw(mode);
			}
		}

		#endregion
	}
}
