/*
 * An irrigation sector drawn as an area like a district, but of type 3322 and named with an "S"
 * prefix. It adds a water-demand calculation. recalc turns the daily requirement over the sector's
 * surface into a minimum flow Qmin in litres per second, after forcing Turno and Efficienza to
 * defaults when they are out of range. getCommands appends a "Calcola" command that hands the
 * sector to the component's calculateSettoreIrriguo. When the sector is the view's current draw
 * object, it also draws related objects of types 295 and 658, then resets the layer to "0".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization.Json;
namespace selbeZa
{
	public class zenlelixSettoreIrriguo : zenlelixAnnotation, IZenlelixPolyline
	{
		/// <summary>
		/// Holds the same text used literally in the Category attributes of the demand properties.
		/// </summary>
		public const String catFabbisogno = "F) Fabbisogno";
		public zenlelixSettoreIrriguo(zenlelixComponent component)
			: base(component)
		{
		}
		public zenlelixSettoreIrriguo(zenlelixComponent component, int index)
			: base(component, index)
		{
			init();
		}
		public zenlelixSettoreIrriguo(zenlelixComponent component, int index, bool bInit)
			: base(component, index)
		{
			// When bInit is false, territorio stays null until init runs, and getRif then throws.
			if (bInit)
				init();
		}
		public override void setDefault()
		{
			// copyFrom runs first, so the generated "S" name and the "SettoreIrriguo" style always
			// replace the template's values.
			base.setDefault();
			copyFrom(component.getObject(zenlelixType()));
			Nome = component.getNextName(zenlelixType(), "S");
			Stile = "SettoreIrriguo";
		}
		public override void init()
		{
			base.init();
			territorio = (zenlelixTerritorio)component.getTerritorio();
		}
		public override string objectName()
		{
			return "SettoreIrriguo";
		}
		public override string objectListName()
		{
			return "SettoriIrrigui";
		}
		public override int zenlelixType()
		{
			return 3322;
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
			// getSuperficie is divided by 10000 to give hectares. Example: 25000 shows as "S=2.5
			// ha".
			double S = getSuperficie() / 10000.0;
			String txt = Nome + " (S=" + S.ToString("0.##") + " ha)";
			return txt;
		}
		public override void copyFrom(zenlelixObject zenlelixObj)
		{
			base.copyFrom(zenlelixObj);
			// The cast throws InvalidCastException for any source that is not a
			// zenlelixSettoreIrriguo.
			zenlelixSettoreIrriguo zenlelixO = (zenlelixSettoreIrriguo)zenlelixObj;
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
			// Both the application's GIS flag for this extension and the component's ability to
			// georeference must hold.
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
		/// <summary>
		/// name is ignored, and the method always returns true. Reading Superficie also refreshes
		/// its stored value. Example: Fabbisogno 5 mm/day on 2 ha gives F = 5*20000/1000 = 100.
		/// With Turno 0 reset to 6 and Efficienza 0 reset to 0.8, this gives 100/6 = 16.67, then
		/// 16.67*1000/3600 = 4.63, then Qmin = 4.63/0.8 = 5.79 l/s.
		/// </summary>
		public override Boolean recalc(String name) {
			double F = Fabbisogno * (Superficie * 10000) / 1000.0;
			// These defaults are written back into the stored variables, so a sector with no turn
			// or efficiency keeps 6 and 0.8 after the first calculation.
			if (Turno <= 0) Turno = 6;
			if (Efficienza <= 0||Efficienza>1) Efficienza = 0.8;
			double Qmin = F / Turno;
			double Qls = Qmin * 1000 / 3600;
			this.Qmin = Qls / Efficienza;
			return true;
		}
		public override bool setLocation(zenlelixDrawMode mode, double[] X, double[] Y, double[] Z, ref zenlelixNewObjectRequest req, int index)
		{
			return zenlelixRappresentazioneArea.setLocation(this, mode, X, Y, Z,false);
		}

		public override bool newGraphObject(zenlelixNewObjectRequest req)
		{
			return zenlelixRappresentazioneArea.newGraphObject(this, req);
		}
		public override Double getSuperficie()
		{
			return (zenlelixRappresentazioneArea.getSuperficie(loadCoords(0), 0.01));
		}
		public override zenlelixShape2D getShape2D(zenlelixDrawMode mode, zenlelixRifInfo rif)
		{
			return zenlelixRappresentazioneArea.getShape2D(this, mode, rif);
		}
		public override void draw(zenlelixDrawMode mode)
		{
			// The selected draw object is read before drawing and compared by reference, so the
			// related objects are drawn only for the very instance selected.
			zenlelixObject objSel = (zenlelixObject)mode.view.getObjectDraw();
			zenlelixRappresentazioneArea.draw(this, mode, false);
			if (objSel == this)
			{
				// The related objects of types 295 and 658 are looked up by "Settore" against this
				// sector's Descrizione, so changing Descrizione changes which objects appear.
				zenlelixObject[] olst = component.getObjects(295,"Settore", Descrizione);
				if (Object.Equals(olst, null) == false)
				{
					foreach (zenlelixObject o in olst)
						o.draw(mode);
				}
                zenlelixObject[] clst = component.getObjects(658, "Settore", Descrizione);
                if (Object.Equals(clst, null) == false)
                {
                    foreach (zenlelixObject o in clst)
                        o.draw(mode);
                }
                // The layer is switched to "0" only after the related objects are drawn, and only
                // in the selected case.
                mode.view.changeLayer("0");
			}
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
				// Each read recomputes the area from coordinate set 0, stores it in hectares and
				// returns it; recalc depends on this value.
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
				return setVarD("Perimetro", zenlelixRappresentazioneArea.getPerimetro(loadCoords(0)));
			}
		}

		[SdMAttribute(uSdM.mm_gg, uSdM.mm_gg)]
		[Description("Fabbisogno adacquamento medio in funzione delle colture presenti nel settore")]
		[Category("F) Fabbisogno")]
		public double Fabbisogno
		{
			get { return this.getVarD("Fabbisogno"); }
			set { this.setVar("Fabbisogno", value); }
		}
		[SdMAttribute(uSdM.ore, uSdM.ore)]
		[Description("Turno di irrigazione per il settore")]
		[Category("F) Fabbisogno")]
		public double Turno
		{
			// The stored variable names "turno" and "efficienza" are lowercase, unlike the
			// property names; they must match the names already stored in data rows.
			get { return this.getVarD("turno"); }
			set { this.setVar("turno", value); }
		}
		/// <summary>
		/// ]0,1] means 0 is excluded and 1 is allowed; recalc replaces any value outside that range
		/// with 0.8.
		/// </summary>
		[Description("Efficienza valore nell'intervallo ]0,1]")]
		[Category("F) Fabbisogno")]
		public double Efficienza
		{
			get { return this.getVarD("efficienza"); }
			set { this.setVar("efficienza", value); }
		}
		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[Description("Portata minima necessaria al fabbisogno irriguo")]
		[Category("F) Fabbisogno")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qmin
		{
			// Set by recalc in litres per second, after the efficiency correction.
			get { return this.getVarD("Qmin"); }
			set { this.setVar("Qmin", value); }
		}
		private zenlelixTerritorio territorio = null;
		public override Dictionary<string, zenlelixActionCommand> getCommands()
		{
			Dictionary<string, zenlelixActionCommand> commands = base.getCommands();
			if (commands == null) commands = new Dictionary<string, zenlelixActionCommand>();
			zenlelixActionCommand ac;
			// An existing "Disegna" command is also enabled in the data list view.
			if (commands.TryGetValue("Disegna", out ac))
				ac.bDataListView = true;

			ac = new zenlelixActionCommand(component, this);
			ac.bSend2obj = true;
			// The new command number follows the existing ones: with three base commands,
			// "Calcola" gets 4. A new command object is built on every call, and Add throws
			// ArgumentException if the base already holds a "Calcola" key.
			ac.cmd = commands.Count + 1; ;
			ac.ot_type = zenlelixType();
			ac.objID = ID;
			ac.icon = 1055;
			ac.title = "Calcola";
			ac.bDataEditView = true;
			ac.bDataListView = true;
			commands.Add(ac.title, ac);
			return commands;
		}
		public override Boolean ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string key = component.getCommandKey(getCommands(), action);
			if (key.Equals("Calcola"))
			{
				// The component must be a zenlelixIrrNet, or the cast throws. The sector is passed
				// both as the target and as the calculation argument, and the action counts as
				// handled.
				zenlelixActionCommand.CalculateProcess(component, this, "Calcola", ((zenlelixIrrNet)component).calculateSettoreIrriguo, this);
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}
		public override zenlelixActionCommand checkActionCommand(zenlelixActionCommand ac)
		{
			// List command 1 in mode 0 shows Nome, Descrizione and Superficie; other commands are
			// returned unchanged.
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
		/// Like the district, this sector supports only setting the first vertex and moving
		/// vertices; every other polyline member below throws NotSupportedException.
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
