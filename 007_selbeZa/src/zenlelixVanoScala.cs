/*
 * A stair shaft building element of type 544, attached to a type 408 parent through its Edificio
 * field. init caches the type 408 object at index 1 as edificio. When that object exists, init
 * refills the static building-name list and the floor list for that building, which feed the
 * drop-downs and the floor getters. The shaft listens for name changes on type 408 objects and
 * follows a rename of its own building. Drawing follows the same steps as the elevator shaft: a
 * relative outline in GIS view and a solid extruded by the building height in plan view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Linq;

namespace selbeZa
{
	public class csiVanoScala : csiBuildingElement
	{
		#region COSTRUTTORI
		/// <summary>
		/// This constructor skips init, so edificio stays null and the static lists keep whatever
		/// an earlier init left in them.
		/// </summary>
		public csiVanoScala(csiComponent component) : base(component)		 { }
		public csiVanoScala(csiComponent component, int index) : base(component, index) { init(); }
		public csiVanoScala(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

		private csiEdificio edificio;
		/// <summary>
		/// The list is static, so every instance's Edificio drop-down shows the list from the
		/// latest init that found a building.
		/// </summary>
		private static string[] _ListofEdifici;
		private class objStringConverter : StringConverter {
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
				if (context.PropertyDescriptor.Name == "daPiano" || context.PropertyDescriptor.Name == "aPiano")
					return new StandardValuesCollection(_ListofPiani);
				else if (context.PropertyDescriptor.Name == "Edificio")
					return new StandardValuesCollection(_ListofEdifici);
				return null;
			}
		}

		private static string[] _ListofPiani;

		public override void init() {
			base.init();
			edificio = (csiEdificio)component.getObject(408, 1);
			if (edificio != null) {
				_ListofEdifici = component.fillStringList(_ListofEdifici, 408, "Nome", true);
				// Only floors whose Edificio equals the cached building's Nome are kept, because
				// the building name is inserted between quotes in the filter text.
				_ListofPiani = component.fillStringList(_ListofPiani, 400, "Nome", "Edificio='" + edificio.Nome + "'", true);
			}
		}
		public override void setDefault() {
			base.setDefault();
			// The name is a letter. getNextName's text is converted to a number i and mapped to
			// the character 64+i, so 1 gives "A" and 3 gives "C". Text that is not numeric makes
			// Convert.ToInt16 throw.
			int i = Convert.ToInt16(component.getNextName(csiType(), ""));
			Nome = Convert.ToChar(64 + i).ToString();
			// Defaults are read from csiEdificio's floor list, while the getters and the
			// drop-down use this class's own _ListofPiani.
			if (!object.Equals(csiEdificio._ListofPiani, null) && csiEdificio._ListofPiani.Length > 1) {
				daPiano = csiEdificio._ListofPiani[1];
				aPiano = csiEdificio._ListofPiani[csiEdificio._ListofPiani.Length - 1];
			}
		}
		#endregion

		#region METODI-VIRTUALI
		public override string objectName() { return "VanoScala"; }
		public override string objectListName() { return "VaniScala"; }
		public override int csiType() { return 544; }
		public override int csiParent() { return 408; }
		public override string[] csiParentRelation() { return new string[] { "Edificio", "Nome" }; }

		public override string getTooltip(csiDrawMode mode) {
			return "Vano scala " + Nome;
		}
		public override int getIcon(int mode) { return csiIcons.stairsbuilding; }

		public override string getName() {
			return Nome;
		}
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
		}
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			if (mode == csiObject.checkMode.insert && 0 < component.getDataCount(csiType(), "Nome", Nome))
				return csiCheck.getTrue();
			else if(Nome.Equals(""))
				return csiCheck.getFalse("Nome non assegnato");
			return csiCheck.getTrue();
		}

		public override string[] getHideProperties() {
			// This hides coordinates, geolocation, cost and style fields from the grid, plus
			// Piano.
			List<string> hide = new List<string>(new string[] { "Lat", "Lng", "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "Stile", "X", "Y", "Z", "XLog", "YLog", "ZLog", "X2", "Y2", "rotZ" });
			hide.Add("Piano");
			return hide.ToArray();
		}

		public override string primaryKey()
		{
			return "";
		}
		public override string getPropKeyName()
		{
			return "ID";
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac) {
			// A view command in mode 0 shows only the Nome and Edificio columns.
			if (ac.cmd == csiActionCommand.cmdView && ac.mode == 0) {
				ac.columns = "Nome;Edificio";
			}
		   return ac;
		}

		public override List<csiObjectEvent> getListener() {
			List<csiObjectEvent> list = new List<csiObjectEvent>();
			// The listener subscribes to changeProperty events on the Nome of type 408 objects,
			// which onEvent handles.
			list.Add(new csiObjectEvent(event_type.changeProperty, csiType(), 408, "Nome"));
			return list;
		}

		public override void onEvent(csiObjectEvent objEvent) {
			if (objEvent.type == event_type.changeProperty && objEvent.ot_type_event == 408 && objEvent.name.Equals("Nome")) {
				// se l'oggetto esiste
				if (!object.Equals(component.getObject(objEvent.ot_type_event, objEvent.IDChange), null)) {
					// For example, renaming building "B1" to "B2" moves shafts whose Edificio is
					// "B1" over to "B2" and leaves every other shaft unchanged.
					if (objEvent.oldValue.Equals(Edificio)) {
						Edificio = objEvent.newValue; // aggiorna su oggetto esistente
					}
				}
			}
		}

		public static csiVanoScala add(csiComponent component, string Nome) {
			// getObject(544, 0) supplies the new instance. A non-empty Nome replaces the generated
			// letter, and an empty one keeps it.
			csiVanoScala vano = (csiVanoScala)component.getObject(544, 0);
			vano.createDataRow();
			vano.setDefault();
			if (!Nome.Equals("")) vano.Nome = Nome;
			component.addNewObject(vano);
			return vano;
		}
		#endregion

		#region METODI VIRTUALI DI DISEGNO
		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif) {
			if (object.Equals(getTipologia(), null)) return null;
			csiShape2D result = new csiShape2D();
			result.setTooltip(getTooltip(mode));
			result.setLink(csiType(), ID);
			result.color = csiColor.foreground;
			point3D[] pts = new point3D[coords.Length];
			for (int i = 1; i <= pts.Length; i++) {
				pts[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);
			}
			// The reverse order shifts pts[0] last, so each point moves by the first vertex's
			// original position. For example, (2,4),(6,4),(6,9) becomes (0,0),(4,0),(4,5).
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
			// The height comes from the cached building, so a plan-view draw needs init to have
			// found one.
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
			// Inside a building or floor context, the reference comes from the floor named by
			// daPiano when that floor exists.
			if (obj.csiType() == 408 || obj.csiType() == 400) {
				csiPiano piano = (csiPiano)component.getObject(400, "Nome", daPiano);
				if (!object.Equals(piano, null)) rif = piano.getChildRif();
			}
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
			ac.csiObj = component.getObject(csiType(), 0);
			ac.csiObj.createDataRow();
			ac.csiObj.setDefault();
			ac.ot_type = csiType();
			ac.component = component;
			Dictionary<string, string> acr = component.switchCommand(req.view, ac);
			if (!object.Equals(acr, null))
				return false;
			return true;
		}
		#endregion

		#region PROPRIETA
		private const string catGenerale = "A) Generale";
		[Description("Edificio")]
		[Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string Edificio {
			// The whole building-name list is passed to getCheckString, whereas the floor getters
			// pass only the first entry.
			get { return getCheckString("Edificio", _ListofEdifici); }
			set { setVar("Edificio", value); }
		}

		[DisplayName("Da piano")]
		[Description("Piano")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(objStringConverter))]
		public string daPiano {
			// This getter reads this class's own _ListofPiani. It returns "" when init has not
			// filled the list or the list is empty, and otherwise passes the first floor to
			// getCheckString as the default.
			get { if(!object.Equals(_ListofPiani, null) && _ListofPiani.Length > 0) return getCheckString("daPiano", _ListofPiani[0]); else return ""; }
			set { setVar("daPiano", value); }
		}
		[DisplayName("A piano")]
		[Description("Piano")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(objStringConverter))]
		public string aPiano {
			get { if (!object.Equals(_ListofPiani, null) && _ListofPiani.Length > 0) return getCheckString("aPiano", _ListofPiani[0]); else return ""; }
			set { setVar("aPiano", value); }
		}

		#endregion
	}
}
