/*
 * Represents a zone of territory drawn as an area in the pianta view, carrying its population
 * figures. On init it fetches the parent territory object and recomputes Abitanti from the stored
 * Densità and the area. Later, ExecuteAction with action 99 passes an edited field name to recalc,
 * which derives the other figure using the area from getSKmq. The territory object supplies the
 * reference positions used by getRif. Drawing builds a polyline from the zone's coordinates, made
 * relative to its first point and moved to the reference position, on a layer named after the
 * object.
 */
using csiFoundation;
using System;
using System.Linq;
/// <summary>
/// Classe per la gestione di una zona di territorio.
/// </summary>
namespace selbeZa
{
	public class csiZonaTerritorio : csiAnnotation
	{
		/// <summary>
		/// Set only by init. Constructors that skip init leave it null, so getRif needs init to
		/// have run first.
		/// </summary>
		private csiTerritorio territorio;

		public csiZonaTerritorio(csiComponent component) : base(component, 0) { }
		/// <summary>
		/// The two-argument constructor always runs init, the three-argument one only when bInit is
		/// true, and the one-argument constructor never does.
		/// </summary>
		public csiZonaTerritorio(csiComponent component, int index) : base(component, index) { init(); }
		public csiZonaTerritorio(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

		public override void setDefault()
		{
			base.setDefault();
			// Values are first copied from the object getObject returns for this type code, then a
			// fresh name with prefix "Z" is generated. Assigning Nome last keeps the new name
			// whatever the copy wrote.
			this.copyFrom(this.component.getObject(this.csiType()));
			this.Nome = this.component.getNextName(this.csiType(), "Z");
		}
		public override void init()
		{
			base.init();
			// The territory is looked up at index 1 with the same code, 113, that csiParent
			// returns.
			territorio = (csiTerritorio)this.component.getObject(113, 1);
			// Recalculating from Densità keeps Abitanti consistent with the current area after
			// loading. Example: a stored density of 400 on a 2.5 kmq zone gives 1000 inhabitants.
			recalc("Densità");
		}
		/// <summary>
		/// Restituisce il nome dell'oggetto csiObject
		/// </summary>
		public override String objectName()
		{
			return "ZonaTerritorio";
		}

		/// <summary>
		/// Restituisce il nome dell'oggetto csiObject nella lista
		/// </summary>
		public override String objectListName()
		{
			return "ZonaTerritorio";
		}

		/// <summary>
		/// Restituisce il tipo dell'oggetto csiObject
		/// </summary>
		public override int csiType()
		{
			return 514;
		}

		/// <summary>
		/// Restituisce il tipo dell'oggetto csiObject
		/// </summary>
		public override int csiParent()
		{
			return 113;
		}

		/// <summary>
		/// Restituisce l'icona corrispondente all'oggetto in base alla modalità
		/// </summary>
		public override int getIcon(int mode)
		{
			return 377;
		}

		/// <summary>
		/// Restituisce la posizione dell'oggetto grafico
		/// </summary>
		public override csiRifInfo getRif()
		{
			// Both getRif overloads delegate to the parent territory, so the zone's reference
			// position comes from the territory and is not stored on the zone.
			return this.territorio.getChildRif();
		}

		/// <summary>
		/// Restituisce la posizione dell'oggetto grafico
		/// </summary>
		public override csiRifInfo getRif(double x, double y)
		{
			return this.territorio.getChildRif(x, y);
		}

		/// <summary>
		/// Restituisce l'implementazione dell'oggetto csiCheck per il controllo dell'oggetto csiObject
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}

		/// <summary>
		/// Restituisce il tipo di geometria accettato per l'oggetto grafico
		/// </summary>
		public override String getGeometryType(String viewtype)
		{
			// Only the "pianta" view accepts the "areale" geometry; every other view type gets an
			// empty string.
			if (viewtype.Equals("pianta")) return "areale";
			return "";
		}

		public override String getTooltip(csiDrawMode drawmode)
		{
			// Reading Skmq also writes the area into the store. Example: Nome Z1, area 2.5, 1000
			// inhabitants and density 400 give "Z1 S=2.5 kmq \r\n1000 ab (400 ab/kmq)". The area
			// keeps at most two decimals.
			return this.Nome + " S=" + this.Skmq.ToString("0.##") + " kmq \r\n" + this.Abitanti.ToString("0") + " ab (" + this.Densità.ToString("0") + " ab/kmq)";
		}

		/// <summary>
		/// Copia i valori dell'oggetto nell'attuale istanza
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			// Base fields are copied first; of the zone's own values only Abitanti is copied here.
			// csiObj must be a csiZonaTerritorio, or the cast throws.
			base.copyFrom(csiObj);
			csiZonaTerritorio a = (csiZonaTerritorio)csiObj;
			this.Abitanti = a.Abitanti;
		}

		public override bool recalc(string name)
		{
			// The name is the field just edited, and the other figure is derived from it: editing
			// Abitanti to 1000 on 2.5 kmq sets Densità to 400. With zero or negative area the
			// derived value is set to 0, so no division by zero occurs. Returns true when the name
			// was handled and false for any other field.
			if (name.Equals("Abitanti"))
			{
				double s = this.getSKmq();
				if (s > 0)
					Densità = Abitanti / s;
				else
					Densità = 0;
				return true;
			}
			// Editing Densità works the other way, multiplying by the area: 400 on 2.5 kmq gives
			// 1000 inhabitants.
			if (name.Equals("Densità"))
			{
				double d = this.getSKmq();
				if (d > 0)
					Abitanti = Densità * d;
				else
					Abitanti = 0;
				return true;
			}
			return false;
		}

		public double getSKmq()
		{
			// Divides the value from getSuperficie by 1,000,000 in two steps, so 2,500,000 becomes
			// 2.5. The Skmq property labels this result as square kilometres.
			return this.getSuperficie() / 10000 / 100;
		}

		#region PER LA CREAZIONE GRAFICA

		public override bool newGraphObject(csiNewObjectRequest req)
		{
			// The command carries a template object of this type at index 0. It is given a data
			// row and its defaults before being passed to switchCommand for the request's view.
			csiActionCommand action = new csiActionCommand();
			action.cmd = 24;
			action.target = req.view;
			action.csiObj = this.component.getObject(this.csiType(), 0);
			action.csiObj.createDataRow();
			action.csiObj.setDefault();
			action.ot_type = this.csiType();
			action.component = this.component;
			// A non-null result from switchCommand makes this return false; only a null result
			// returns true.
			if (this.component.switchCommand(req.view, action) != null) return false;
			return true;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			if (action == 99) //campi aggiornati
			{
				// param3 carries the field name, so recalc derives Densità or Abitanti from
				// whichever one was changed. A name recalc does not handle is ignored, yet true is
				// still returned for action 99.
				recalc(param3);
				return true;
			}
			return false;
		}
		#endregion
		#region INTERNI 

		[System.ComponentModel.DisplayName("Abitanti")]
		[System.ComponentModel.Description("Numero di abitanti nella zona")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		[DecimalAttribute(0)]
		[FilterColor(true)]
		public double Abitanti
		{
			get { return (double)this.getVarD("Abitanti"); }
			set { this.setVar("Abitanti", value); }
		}

		[System.ComponentModel.DisplayName("Densità abitativa")]
		[System.ComponentModel.Description("Densità abitativa [ab/kmq]")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		[DecimalAttribute(0)]
		[FilterColor(true)]
		public double Densità
		{
			get { return (double)this.getVarD("Densità"); }
			set { this.setVar("Densità", value); }
		}

		[System.ComponentModel.DisplayName("Superficie")]
		[System.ComponentModel.Description("Superficie in kmq")]
		[System.ComponentModel.Category("A) Generale")]
		[System.ComponentModel.TypeConverter(typeof(edsLibraryDoubleConverter))]
		[FilterColor(true)]
		public double Skmq
		{
			// With no setter, a property grid shows this value read-only. Each read recomputes the
			// area and writes it to the store with setVarD before returning.
			get { return (double)this.setVarD("Skmq", this.getSKmq()); }
		}

		#endregion

		#region PER LA CREAZIONE GRAFICA

		public override void draw(csiDrawMode mode)
		{
			csiObject obj = this.component.getDrawObject(mode.view);
			// The layer named after the object is added and made current. The previous layer is
			// restored at the end so later drawing does not land on it.
			mode.cadView().addLayer(this.objectName(), csiColor.foreground, 0, true);
			String oldLayer = mode.cadView().changeLayer(this.objectName());
			switch (mode.drawmode)
			{
				// Only drawmode 0 produces output, and the shape is placed with the reference
				// position taken from the view's draw object.
				case 0:
					csiShape2D shp = this.getShape2D(mode, this.getRif(obj));
					if (shp != null) shp.draw(mode.cadView());
					break;
				default:
					break;
			}

			mode.view.changeLayer(oldLayer);
		}

		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			csiShape2D shp = new csiShape2D(this);
			shp.setTooltip(this.getTooltip(mode));
			shp.setLink(this.csiType(), this.ID);
			shp.color = csiColor.black;
			// Coordinates are copied into new point3D objects, so the shifting below leaves
			// this.coords unchanged.
			point3D[] pts = new point3D[this.coords.Length];
			for (int i = 1; i <= pts.Length; i++)
			{
				pts[i - 1] = new point3D(this.coords[i - 1].x, this.coords[i - 1].y, this.coords[i - 1].z);
			}
			// Iterating in reverse makes pts[0] the last point shifted. Each point is shifted by
			// the current pts[0], so shifting pts[0] earlier would zero it first and leave the
			// later points unshifted. Example: (10,5), (12,5), (12,8) become (0,0), (2,0), (2,3),
			// with z unchanged.
			foreach (point3D pt in pts.Reverse()) // traslo le coordinate rispetto al primo punto
			{
				pt.x = pt.x - pts[0].x;
				pt.y = pt.y - pts[0].y;
			}
			shp.setPolyline("//", csiColor.black, pts, true, 0, "");
			// sposto nelle corrette coordinate
			if (rif != null)
				shp.translate(rif.x + this.X, rif.y + this.Y);
			// prelevo baricentro
			point3D bary = csiRappresentazioneArea.getBaricentro(pts);
			// The returned shape has its vertices relative to the first point. It is moved by the
			// reference position plus X and Y only when rif is not null.
			return shp;
		}

		#endregion
	}
}
