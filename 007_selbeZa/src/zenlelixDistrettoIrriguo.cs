using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization.Json;
namespace selbeZa
{
	/// <summary>
	/// Irrigation district drawn as an area, with area and perimeter only and no demand
	/// calculation.
	/// </summary>
	public class zenlelixDistrettoIrriguo : zenlelixAnnotation, IZenlelixPolyline
	{
		public zenlelixDistrettoIrriguo(zenlelixComponent component)
			: base(component)
		{
		}
		public zenlelixDistrettoIrriguo(zenlelixComponent component, int index)
			: base(component, index)
		{
			init();
		}
		public zenlelixDistrettoIrriguo(zenlelixComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit)
				init();
		}
		public override void setDefault()
		{
			base.setDefault();
			copyFrom(component.getObject(zenlelixType()));
			// Default names are generated with the prefix "D".
			Nome = component.getNextName(zenlelixType(), "D");
			Stile = "DistrettoIrriguo";
		}
		public override void init()
		{
			base.init();
			territorio = (zenlelixTerritorio)component.getTerritorio();
		}
		public override string objectName()
		{
			return "DistrettoIrriguo";
		}
		public override string objectListName()
		{
			return "DistrettiIrrigui";
		}
		public override int zenlelixType()
		{
			return 666;
		}
		public override int zenlelixParent()
		{
			return 113;
		}
		public override String[] zenlelixParentRelation()
		{
			return new String[] { "$ID", "1" };
		}
		public override int getIcon(int mode)
		{
			return 1206;
		}
		public override zenlelixRifInfo getRif()
		{
			return territorio.getChildRif();
		}
		public override zenlelixRifInfo getRif(double x, double y)
		{
			return territorio.getChildRif(x, y);
		}
		public override zenlelixCheck getCheck(checkMode mode)
		{
			return zenlelixCheck.getTrue();
		}
		public override String getGeometryType(String viewtype)
		{
			// Only plan and map views give this object area geometry; other views get none.
			if (viewtype.Equals("pianta") || viewtype.Equals("mappa"))
                return "areale";
			return "";
		}
		public override Boolean HasEtichette()
		{
			return true;
		}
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
			hide.AddRange(new String[] { "Tipologia", "Costo","Tags","TipoElemento","Disabilitato", "X", "Y", "Z","Piano","rotZ"});
			return hide.ToArray();
		}
		public override String getTooltip(zenlelixDrawMode drawmode)
		{
			// Converts square metres to hectares for display, e.g. 15000 m² shows as "1.5 ha".
			double S = getSuperficie() / 10000.0;
			String txt = Nome + " (S=" + S.ToString("0.##") + " ha)";
			return txt;
		}
		public override void copyFrom(zenlelixObject zenlelixObj)
		{
			base.copyFrom(zenlelixObj);
			zenlelixDistrettoIrriguo zenlelixO = (zenlelixDistrettoIrriguo)zenlelixObj;
		}
		public override double calc(Object sender, string varname, double value)
		{
			return value;
		}
		public static String[] _ListofRecapiti = null;
		public static String[] _ListofProfiloConsumi = null;
		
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
			return (zenlelixTaskManager.app.getFlagGIS(getExt()) && zenlelixGeoreferenziazione.canGeoreference(component));
		}
		public override void updateObjByGIS()
		{
			zenlelixGeoreferenziazione.updateObjByGIS(component, this, coords);
		}
		public override void updateObjByCAD()
		{
			zenlelixGeoreferenziazione.updateObjByCAD(component, this, coords);
		}
		public static Boolean bUpdateAut = true;

		public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixNewObjectRequest req, int index)
		{
			return zenlelixRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
		}

		public override bool newGraphObject(zenlelixNewObjectRequest req)
		{
			return zenlelixRappresentazioneArea.newGraphObject(this, req);
		}
		public override Double getSuperficie()
		{
			// Area in square metres from the first coordinate set; the 0.01 is passed through
			// unchanged.
			return (zenlelixRappresentazioneArea.getSuperficie(loadCoords(0), 0.01));
		}
		public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
		{
			return zenlelixRappresentazioneArea.getShape2D(this, mode, rif);
		}
		public override void draw(zenlelixDrawMode mode)
		{
			zenlelixRappresentazioneArea.draw(this, mode, false);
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
				// The getter recomputes the area and stores it in hectares, so it stays in step
				// with the geometry.
				return setVarD("Superficie", zenlelixRappresentazioneArea.getSuperficie(loadCoords(0), 0.01) / 10000.0);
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
				// The perimeter, in metres, is recomputed and stored on every read.
				return setVarD("Perimetro", zenlelixRappresentazioneArea.getPerimetro(loadCoords(0)));
			}
		}
		private zenlelixTerritorio territorio = null;
		public override Dictionary<string, zenlelixActionCommand> getCommands()
		{
			Dictionary<string, zenlelixActionCommand> commands = base.getCommands();
			if (commands == null) commands = new Dictionary<string, zenlelixActionCommand>();
			return commands;
		}
		public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// No command of its own; every action goes to the base class.
			string key = component.getCommandKey(getCommands(), action);
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
		{
			if (ac.cmd == 1)
			{
				if (ac.mode == 0)
					ac.columns = "Nome;Descrizione;Superficie";
			}
			return ac;
		}
		public void setFirstPointVertex(zenlelixDrawMode mode, int index)
		{
			zenlelixRappresentazioneArea.setFirstPointVertex(this, mode, index);
		}
		public void moveVertex(zenlelixDrawMode mode, int index, double dx, double dy)
		{
			zenlelixRappresentazioneArea.moveVertex(this, mode, index, dx, dy);
		}
		/// <summary>
		/// Only setFirstPointVertex and moveVertex are supported; other vertex edits throw.
		/// </summary>
		public void removeVertex(int index)
		{
			throw new NotSupportedException();
		}
		public point3D getVertex(int index)
		{
			throw new NotSupportedException();
		}
		public void insertVertex(zenlelixDrawMode mode, int index, double x, double y)
		{
			throw new NotSupportedException();
		}
		public void insertVertexRelative(zenlelixDrawMode mode, int index, double dx, double dy)
		{
			throw new NotSupportedException();
		}
		public void invertVertex()
		{
			throw new NotSupportedException();
		}
		public int getNearestVertex(zenlelixDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
		{
			throw new NotSupportedException();
		}
		public string checkOperation(zenlelixDrawMode mode, zenlelixPolylineOperation op)
		{
			throw new NotSupportedException();
		}
		public double getLunghezza(bool b3D)
		{
			throw new NotSupportedException();
		}
	}
}
