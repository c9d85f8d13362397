/*
 * An irrigation district drawn as an area in plan and map views, placed under a parent of type 113
 * and resolved against the component's territory. Placement, drawing, shapes, area, perimeter and
 * the first-vertex and move-vertex edits all go to csiRappresentazioneArea with the object's own
 * coordinates, and the other polyline members throw NotSupportedException. Defaults come from the
 * component's template object of this type, plus a "D"-prefixed name from getNextName and the
 * "DistrettoIrriguo" style. init caches the territory that both getRif overloads depend on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization.Json;
namespace selbeZa
{
	public class csiDistrettoIrriguo : csiAnnotation, ICsiPolyline
	{
		public csiDistrettoIrriguo(csiComponent component)
			: base(component)
		{
		}
		public csiDistrettoIrriguo(csiComponent component, int index)
			: base(component, index)
		{
			init();
		}
		/// <summary>
		/// With bInit false, territorio stays null until init runs, and getRif then throws a
		/// NullReferenceException.
		/// </summary>
		public csiDistrettoIrriguo(csiComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit)
				init();
		}
		public override void setDefault()
		{
			// copyFrom runs before Nome and Stile are set, so those two always overwrite what the
			// template held.
			base.setDefault();
			copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(), "D");
			Stile = "DistrettoIrriguo";
		}
		public override void init()
		{
			base.init();
			territorio = (csiTerritorio)component.getTerritorio();
		}
		public override string objectName()
		{
			return "DistrettoIrriguo";
		}
		public override string objectListName()
		{
			return "DistrettiIrrigui";
		}
		public override int csiType()
		{
			return 666;
		}
		public override int csiParent()
		{
			return 113;
		}
		public override String[] csiParentRelation()
		{
			return new String[] { "$ID", "1" };
		}
		public override int getIcon(int mode)
		{
			return 1206;
		}
		public override csiRifInfo getRif()
		{
			return territorio.getChildRif();
		}
		public override csiRifInfo getRif(double x, double y)
		{
			return territorio.getChildRif(x, y);
		}
		public override csiCheck getCheck(checkMode mode)
		{
			return csiCheck.getTrue();
		}
		public override String getGeometryType(String viewtype)
		{
			// Only plan and map views get area geometry; profile, schema and any other view get an
			// empty string.
			if (viewtype.Equals("pianta") || viewtype.Equals("mappa"))
                return "areale";
			return "";
		}
		public override Boolean HasEtichette()
		{
			return true;
		}
		/// <summary>
		/// Draw mode 0 offers creation from polylines; every other mode gets null.
		/// </summary>
		public override String[] getNewObjectList(int drawmode)
		{
			switch (drawmode)
			{
				case 0:
					return new String[] { "Crea da polilinee" };
			}
			return null;
		}
		public override String[] getHideProperties()
		{
			List<string> hide = new List<String>(base.getHideProperties());
			// Ten fields are added to the base list of hidden properties.
			hide.AddRange(new String[] { "Tipologia", "Costo","Tags","TipoElemento","Disabilitato", "X", "Y", "Z","Piano","rotZ"});
			return hide.ToArray();
		}
		public override String getTooltip(csiDrawMode drawmode)
		{
			// getSuperficie is divided by 10000 to give hectares, the same conversion the
			// Superficie property uses. Example: 12345 becomes 1.2345 and shows as "S=1.23 ha",
			// because "0.##" keeps at most two decimals.
			double S = getSuperficie() / 10000.0;
			String txt = Nome + " (S=" + S.ToString("0.##") + " ha)";
			return txt;
		}
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The cast throws InvalidCastException when the source is not a csiDistrettoIrriguo.
			csiDistrettoIrriguo csiO = (csiDistrettoIrriguo)csiObj;
		}
		public override double calc(Object sender, string varname, double value)
		{
			return value;
		}
		public static String[] _ListofRecapiti = null;
		public static String[] _ListofProfiloConsumi = null;
		
		/// <summary>
		/// Declares a closed list of standard values but returns null for that list.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
			public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				return null;
			}
		}
		public override Boolean isGis() {
			// GIS mode needs both the application's GIS flag for this object's extension and a
			// component that can be georeferenced.
			return (csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component));
		}
		public override void updateObjByGIS()
		{
			// Pushes the GIS position into the shared coords array; updateObjByCAD below works in
			// the other direction.
			csiGeoreferenziazione.updateObjByGIS(component, this, coords);
		}
		public override void updateObjByCAD()
		{
			csiGeoreferenziazione.updateObjByCAD(component, this, coords);
		}
		public static Boolean bUpdateAut = true;

		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
		{
			return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
		}

		public override bool newGraphObject(csiNewObjectRequest req)
		{
			return csiRappresentazioneArea.newGraphObject(this, req);
		}
		public override Double getSuperficie()
		{
			// Reads coordinate set 0, the same set used by Superficie and Perimetro.
			return (csiRappresentazioneArea.getSuperficie(loadCoords(0), 0.01));
		}
		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			return csiRappresentazioneArea.getShape2D(this, mode, rif);
		}
		public override void draw(csiDrawMode mode)
		{
			csiRappresentazioneArea.draw(this, mode, false);
		}

		[Description("Descrizione")]
		[Category("A) Generale")]
		public String Descrizione
		{
			get { return this.getVarS("Descrizione"); }
			set { this.setVar("Descrizione", value); }
		}		
		[SdMAttribute(uSdM.ha, uSdM.ha)]
		[Description("Superficie")]
		[Category("C) Geometria")]
		[Position(0, 1)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Superficie
		{
			get
			{
				// Each read recomputes the area, stores it in hectares through setVarD and returns
				// that result; the property has no setter, so the stored value only ever comes
				// from the geometry.
				return setVarD("Superficie", csiRappresentazioneArea.getSuperficie(loadCoords(0), 0.01) / 10000.0);
			}
		}
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Perimetro")]
		[Category("C) Geometria")]
		[Position(0, 1)]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Perimetro
		{
			get
			{
				// Like Superficie, each read recomputes the perimeter from coordinate set 0 and
				// stores it.
				return setVarD("Perimetro", csiRappresentazioneArea.getPerimetro(loadCoords(0)));
			}
		}
		private csiTerritorio territorio = null;
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> commands = base.getCommands();
			// A null base result is replaced by an empty dictionary, so callers never receive
			// null.
			if (commands == null) commands = new Dictionary<string, csiActionCommand>();
			return commands;
		}
		public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(getCommands(), action);
			// Every action, whatever key it maps to, is passed to the base implementation.
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// Only list command 1 in mode 0 gets Nome, Descrizione and Superficie as columns;
			// other commands are returned unchanged.
			if (ac.cmd == 1)
			{
				if (ac.mode == 0)
					ac.columns = "Nome;Descrizione;Superficie";
			}
			return ac;
		}
		public void setFirstPointVertex(csiDrawMode mode, int index)
		{
			csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
		}
		public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
		{
			csiRappresentazioneArea.moveVertex(this, mode, index, dx, dy);
		}
		public void removeVertex(int index)
		{
			throw new NotSupportedException();
		}
		public point3D getVertex(int index)
		{
			throw new NotSupportedException();
		}
		public void insertVertex(csiDrawMode mode, int index, double x, double y)
		{
			throw new NotSupportedException();
		}
		public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
		{
			throw new NotSupportedException();
		}
		public void invertVertex()
		{
			throw new NotSupportedException();
		}
		public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
		{
			throw new NotSupportedException();
		}
		public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
		{
			throw new NotSupportedException();
		}
		public double getLunghezza(bool b3D)
		{
			throw new NotSupportedException();
		}
	}
}
