/*
 * An elevator shaft building element of type 545, whose parent relation maps daPiano to the Nome
 * of type 400 objects. init caches the type 408 object at index 1 as edificio, and getRif and
 * getShape3D read it. Defaults give a generated name, Scala "(non assegnato)", and floors taken
 * from csiEdificio's shared floor list. draw picks a reference point and then emits either a 2D
 * outline in GIS view or an extruded solid in plan view. Both go on a layer named after the
 * object.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;

namespace selbeZa
{
	public class csiVanoAscensore : csiBuildingElement
		{
		private const string catGenerale = "A) Generale";
			
		private csiEdificio edificio;

		/// <summary>
		/// The array is shared by all instances. Scala's getter reads entry [0] as its fallback and
		/// the drop-down lists the whole array, so it needs at least one entry before use.
		/// </summary>
		internal static string [] _ListofScale;

		#region COSTRUTTORI
		/// <summary>
		/// This constructor does not call init, so edificio stays null until init runs. getRif and
		/// getShape3D both read edificio.
		/// </summary>
		public csiVanoAscensore(csiComponent component):base(component) { }
		public csiVanoAscensore(csiComponent component, int index):base(component, index) { init(); }
		public csiVanoAscensore(csiComponent component, int index, bool bInit):base(component, index) { 
			if (bInit) init();
		}

		public override void init() {
			base.init();
			edificio = (csiEdificio)component.getObject(408, 1);
		}
		public override void setDefault() {
			base.setDefault();
			Nome = component.getNextName(csiType(), "");
			Scala = "(non assegnato)";
			// The start floor is the second list entry and the end floor is the last, so the list
			// {A,B,C,D} gives daPiano B and aPiano D. With one floor or none, both floors are left
			// unset.
			if (!object.Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length > 1) {
				daPiano = csiEdificio._ListofPiani[1];
				aPiano = csiEdificio._ListofPiani[csiEdificio._ListofPiani.Length - 1];
			}
		}
		#endregion

		#region METODI-VIRTUALI
		public override string objectName() { return "VanoAscensore"; }
		public override string objectListName() { return "VaniAscensore"; }
		public override int csiType() { return 545; }
		public override int csiParent() { return 400; }
		public override string[] csiParentRelation() { return new string[2] { "daPiano", "Nome" }; }

		public override string getTooltip(csiDrawMode mode) {
			return "Vano ascensore " + Nome;
		}
		public override int getIcon(int mode) { return csiIcons.elevator; }

		public override csiRifInfo getRif() { return edificio.getChildRif(); }

		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
		}
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			csiCheck c = base.getCheck(mode);
			if (!c.bResult)
				return c;
			return csiCheck.getTrue();
		}
		#endregion

		#region METODI VIRTUALI DI DISEGNO
		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) {
			if (object.Equals(getTipologia(), null)) return null;
			csiShape2D result = new csiShape2D();
			result.setTooltip(getTooltip(mode));
			result.setLink(csiType(), ID);
			result.color = csiColor.foreground;
			// The loop builds new point3D objects from coords, so shifting them below does not
			// change the stored coordinates.
			point3D[] pts = new point3D[coords.Length];
			for (int i = 1; i <= pts.Length; i++) {
				pts[i-1] = new point3D(coords[i-1].x, coords[i-1].y, coords[i-1].z);
			}
			// Walking the points in reverse shifts pts[0] last, so every point is moved by the
			// first vertex's original x and y. For example, (5,3),(7,3) becomes (0,0),(2,0) before
			// translate places the shape at the reference point plus this element's X and Y.
			foreach (point3D pt in pts.Reverse()) {
				pt.x -= pts[0].x; pt.y -= pts[0].y;
			}
			result.setPolyline("//", csiColor.foreground, pts, true, 0, "");
			if (!object.Equals(rif, null))
				result.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode));
			return result;
		}
		public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif) {
			if (object.Equals(getTipologia(), null)) return null;
			csiShape3D result = new csiShape3D();
			point3D[] pts = new point3D[coords.Length];
			for (int i = 1; i <= pts.Length; i++) {
				pts[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);
			}
			foreach (point3D pt in pts.Reverse()) {
				pt.x -= pts[0].x; pt.y -= pts[0].y;
			}
			// The extrusion height is the cached building's Altezza multiplied by 100.
			result.makePolylineXY(pts, edificio.Altezza * 100, true, true, true);
			if (!object.Equals(rif, null))
				result.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode), rif.z + getZ(mode.drawmode));
			result.setTooltip(getTooltip(mode));
			result.setLink(csiType(), ID);
			return result;
		}
		public override void draw(csiDrawMode mode) {
			csiObject obj = component.getDrawObject(mode.view);
			mode.view.addLayer(objectName(), csiColor.foreground, 0, true);
			string layerPrev = mode.view.changeLayer(objectName());
			csiRifInfo rif = getRif(obj);
			// When drawing inside a type 408 or 400 object, the reference comes from the floor
			// named by daPiano if one is found. Otherwise getRif(obj) is kept.
			if (obj.csiType() == 408 || obj.csiType() == 400) {
				csiPiano piano = (csiPiano)component.getObject(400, "Nome", daPiano);
				if (!object.Equals(piano, null)) rif = piano.getChildRif();
			}
			// The GIS view draws the flat outline, the plan view draws the solid, and other modes
			// draw nothing but still restore the layer.
			if (mode.drawmode == csiDrawMode.gisview) {
				csiShape2D shape = this.getShape2D(mode, rif);
				if (!object.Equals(shape, null))
					shape.draw(mode.cadView());
			}
			else if (mode.drawmode == csiDrawMode.planview) {
				csiShape3D shape = this.getShape3D(mode, rif);
				if (!object.Equals(shape, null))
					shape.drawSolid(mode.cadView());
			}
			mode.view.changeLayer(layerPrev);
		}
		public override bool newGraphObject(csiObject.csiNewObjectRequest req) {
			csiActionCommand ac = new csiActionCommand();
			ac.cmd = csiActionCommand.cmdPoint;
			ac.filter = csiActionCommand.filter_point;
			ac.target = req.view;
			// A fresh object of this type, with its data row and defaults, is attached to a
			// point-pick command for the view. The method returns false when switchCommand returns
			// a dictionary and true when it returns null.
			ac.csiObj = component.getObject(csiType(), 0);
			ac.csiObj.createDataRow();
			ac.csiObj.setDefault();
			ac.ot_type = csiType();
			ac.component = component;
			System.Collections.Generic.Dictionary<string, string> acr = component.switchCommand(req.view, ac);
			if (!object.Equals(acr, null))
				return false;
			return true;
		}
		#endregion

		#region PROPRIETA
		public class objStringConverter:StringConverter {
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			/// <summary>
			/// The drop-downs are exclusive, so the grid accepts only listed values. Scala offers
			/// _ListofScale, both floor properties offer csiEdificio._ListofPiani, and any other
			/// property gets null.
			/// </summary>
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
				if (context.PropertyDescriptor.Name == "Scala")
					return new StandardValuesCollection(_ListofScale);
				else if (context.PropertyDescriptor.Name == "daPiano" || context.PropertyDescriptor.Name == "aPiano")
					return new StandardValuesCollection(csiEdificio._ListofPiani);
				return null;
			}
		}

		[Description("Scala")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string Scala {
			get { return getCheckString("Scala", _ListofScale[0]); }
			set { setVar("Scala", value); }
		}

		[DisplayName("Da piano")]
		[Description("Piano")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(objStringConverter))]
      public string daPiano {
			// The first floor is passed to getCheckString as the default. When no floor list
			// exists, the getter returns an empty string without reading the stored value.
			get { if (!object.Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length > 0) return getCheckString("daPiano", csiEdificio._ListofPiani[0]); else return ""; }
			set { setVar("daPiano", value); }
		}
		[DisplayName("A piano")]
		[Description("Piano")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(objStringConverter))]
		public string aPiano {
			get { if (!object.Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length > 0) return getCheckString("aPiano", csiEdificio._ListofPiani[0]); else return ""; }
			set { setVar("aPiano", value); }
		}
		#endregion
	}
}
