using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml.Linq;

namespace selbeZa
{
	/// <summary>
	/// Stairwell that belongs to a building. Edificio holds the parent's Nome, and the floors
	/// offered are those of the first building found in init.
	/// </summary>
	public class zenlelixVanoScala : zenlelixBuildingElement
	{
		#region COSTRUTTORI
		public zenlelixVanoScala(zenlelixComponent component) : base(component)		 { }
		public zenlelixVanoScala(zenlelixComponent component, int index) : base(component, index) { init(); }
		public zenlelixVanoScala(zenlelixComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

		private zenlelixEdificio edificio;
		/// <summary>
		/// Static lists are shared by every stairwell. Each init refills them for whichever
		/// building it finds.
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
			edificio = (zenlelixEdificio)component.getObject(408, 1);
			// With no building, the lists keep their previous contents, or null on first use.
			if (edificio != null) {
				_ListofEdifici = component.fillStringList(_ListofEdifici, 408, "Nome", true);
				// The filter keeps only floors whose Edificio equals this building's Nome.
				_ListofPiani = component.fillStringList(_ListofPiani, 400, "Nome", "Edificio='" + edificio.Nome + "'", true);
			}
		}
		public override void setDefault() {
			base.setDefault();
			// getNextName must return a number, or Convert.ToInt16 throws. It becomes a letter: 1
			// gives 'A' (64+1=65), 3 gives 'C'.
			int i = Convert.ToInt16(component.getNextName(zenlelixType(), ""));
			Nome = Convert.ToChar(64 + i).ToString();
			// Defaults are read from zenlelixEdificio's floor list, while the getters and the
			// drop-down use this class's own _ListofPiani.
			if (!object.Equals(zenlelixEdificio._ListofPiani, null) && zenlelixEdificio._ListofPiani.Length > 1) {
				daPiano = zenlelixEdificio._ListofPiani[1];
				aPiano = zenlelixEdificio._ListofPiani[zenlelixEdificio._ListofPiani.Length - 1];
			}
		}
		#endregion

		#region METODI-VIRTUALI
		public override string objectName() { return "VanoScala"; }
		public override string objectListName() { return "VaniScala"; }
		public override int zenlelixType() { return 544; }
		public override int zenlelixParent() { return 408; }
		public override string[] zenlelixParentRelation() { return new string[] { "Edificio", "Nome" }; }

		public override string getTooltip(zenlelixDrawMode mode) {
			return "Vano scala " + Nome;
		}
		public override int getIcon(int mode) { return zenlelixIcons.stairsbuilding; }

		public override string getName() {
			return Nome;
		}
		public override void copyFrom(zenlelixObject zenlelixObj)
		{
			base.copyFrom(zenlelixObj);
		}
		public override zenlelixCheck getCheck(zenlelixObject.checkMode mode)
		{
			// On insert, a name already present passes at once. Otherwise an empty name is
			// rejected.
			if (mode == zenlelixObject.checkMode.insert && 0 < component.getDataCount(zenlelixType(), "Nome", Nome))
				return zenlelixCheck.getTrue();
			else if(Nome.Equals(""))
				return zenlelixCheck.getFalse("Nome non assegnato");
			return zenlelixCheck.getTrue();
		}

		public override string[] getHideProperties() {
			// Location, cost, style and coordinate fields, plus Piano, are kept out of the
			// property grid.
			List<string> hide = new List<string>(new string[] { "Lat", "Lng", "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "Stile", "X", "Y", "Z", "XLog", "YLog", "ZLog", "X2", "Y2", "rotZ" });
			hide.Add("Piano");
			return hide.ToArray();
		}

		/// <summary>
		/// With no primary key, objects are addressed by ID.
		/// </summary>
		public override string primaryKey()
		{
			return "";
		}
		public override string getPropKeyName()
		{
			return "ID";
		}

		public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac) {
			// The default list view shows only the Nome and Edificio columns.
			if (ac.cmd == zenlelixActionCommand.cmdView && ac.mode == 0) {
				ac.columns = "Nome;Edificio";
			}
		   return ac;
		}

		/// <summary>
		/// Subscribes to renames of type-408 objects so that Edificio can follow them.
		/// </summary>
		public override List<zenlelixObjectEvent> getListener() {
			List<zenlelixObjectEvent> list = new List<zenlelixObjectEvent>();
			list.Add(new zenlelixObjectEvent(event_type.changeProperty, zenlelixType(), 408, "Nome"));
			return list;
		}

		public override void onEvent(zenlelixObjectEvent objEvent) {
			if (objEvent.type == event_type.changeProperty && objEvent.ot_type_event == 408 && objEvent.name.Equals("Nome")) {
				// se l'oggetto esiste
				if (!object.Equals(component.getObject(objEvent.ot_type_event, objEvent.IDChange), null)) {
					// Updates only when the renamed building still exists and its old name matches
					// this stairwell's Edificio.
					if (objEvent.oldValue.Equals(Edificio)) {
						Edificio = objEvent.newValue; // aggiorna su oggetto esistente
					}
				}
			}
		}

		/// <summary>
		/// Nome must not be null. An empty Nome keeps the letter assigned by setDefault.
		/// </summary>
		public static zenlelixVanoScala add(zenlelixComponent component, string Nome) {
			zenlelixVanoScala vano = (zenlelixVanoScala)component.getObject(544, 0);
			vano.createDataRow();
			vano.setDefault();
			if (!Nome.Equals("")) vano.Nome = Nome;
			component.addNewObject(vano);
			return vano;
		}
		#endregion

		#region METODI VIRTUALI DI DISEGNO
		public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif) {
			if (object.Equals(getTipologia(), null)) return null;
			zenlelixShape2D result = new zenlelixShape2D();
			result.setTooltip(getTooltip(mode));
			result.setLink(zenlelixType(), ID);
			result.color = zenlelixColor.foreground;
			point3D[] pts = new point3D[coords.Length];
			for (int i = 1; i <= pts.Length; i++) {
				pts[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);
			}
			foreach (point3D pt in pts.Reverse()) {
				pt.x -= pts[0].x; pt.y -= pts[0].y;
			}
			result.setPolyline("//", zenlelixColor.foreground, pts, true, 0, "");
			if (!object.Equals(rif, null))
				result.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode));
			return result;
		}
		public override zenlelixShape3D getShape3D(zenlelixDrawMode mode, zenlelixRifInfo rif) {
			if (object.Equals(getTipologia(), null)) return null;
			zenlelixShape3D result = new zenlelixShape3D();
			point3D[] pts = new point3D[coords.Length];
			for (int i = 1; i <= pts.Length; i++) {
				pts[i - 1] = new point3D(coords[i - 1].x, coords[i - 1].y, coords[i - 1].z);
			}
			foreach (point3D pt in pts.Reverse()) {
				pt.x -= pts[0].x; pt.y -= pts[0].y;
			}
			// Needs edificio from init. Altezza 3 gives an extrusion of 300.
			result.makePolylineXY(pts, edificio.Altezza * 100, true, true, true);
			if (!object.Equals(rif, null))
				result.translate(rif.x + getX(mode.drawmode), rif.y + getY(mode.drawmode), rif.z + getZ(mode.drawmode));
			result.setTooltip(getTooltip(mode));
			result.setLink(zenlelixType(), ID);
			return result;
		}
		public override void draw(zenlelixDrawMode mode) {
			zenlelixObject obj = component.getDrawObject(mode.view);
			mode.view.addLayer(objectName(), zenlelixColor.foreground, 0, true);
			string layerPrev = mode.view.changeLayer(objectName());
			zenlelixRifInfo rif = getRif(obj);
			if (obj.zenlelixType() == 408 || obj.zenlelixType() == 400) {
				zenlelixPiano piano = (zenlelixPiano)component.getObject(400, "Nome", daPiano);
				if (!object.Equals(piano, null)) rif = piano.getChildRif();
			}
			if (mode.drawmode == zenlelixDrawMode.gisview) {
				zenlelixShape2D shape = this.getShape2D(mode, rif);
				if (!object.Equals(shape, null))
					shape.draw(mode.cadView());
			}
			else if (mode.drawmode == zenlelixDrawMode.planview) {
				zenlelixShape3D shape = this.getShape3D(mode, rif);
				if (!object.Equals(shape, null))
					shape.drawSolid(mode.cadView());
			}
			mode.view.changeLayer(layerPrev);
		}
		public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req) {
			zenlelixActionCommand ac = new zenlelixActionCommand();
			ac.cmd = zenlelixActionCommand.cmdPoint;
			ac.filter = zenlelixActionCommand.filter_point;
			ac.target = req.view;
			ac.zenlelixObj = component.getObject(zenlelixType(), 0);
			ac.zenlelixObj.createDataRow();
			ac.zenlelixObj.setDefault();
			ac.ot_type = zenlelixType();
			ac.component = component;
			zenlelixActionCommand acr = component.switchCommand(req.view, ac);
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
			// The getter receives the whole building list, unlike the floor getters, which pass
			// only its first entry.
			get { return getCheckString("Edificio", _ListofEdifici); }
			set { setVar("Edificio", value); }
		}

		[DisplayName("Da piano")]
		[Description("Piano")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(objStringConverter))]
		public string daPiano {
			// Returns an empty string until init has loaded the floor list.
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
