/*
 * Models an irrigation sector, object type 3322. Like a district, it is an areal annotation whose
 * geometry, vertices and georeferencing are delegated to shared helpers, with the territory cached
 * by init for getRif. On top of that it stores a water demand, an irrigation shift and an
 * efficiency, and recalc turns them into the minimum flow Qmin. A "Calcola" command is added to
 * its action list, and running it starts the component's sector calculation. When the sector is
 * the active object, draw also draws the type 295 and 658 objects whose Settore value matches this
 * sector's Descrizione.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;

namespace selbeZa
{
    public class csiSettoreIrriguo : csiAnnotation, ICsiPolyline
    {
        /// <summary>
        /// Category shared by the four demand-related properties, so they appear grouped together
        /// in the property grid.
        /// </summary>
        public const string catFabbisogno = "F) Fabbisogno";

        /// <summary>
        /// Null until init runs. Both getRif overloads dereference it, so they throw on instances
        /// built without init.
        /// </summary>
        private csiTerritorio territorio;

		public static string[] _ListofRecapiti = null;
		public static string[] _ListofProfiloConsumi = null;

		public static bool bUpdateAut = true;

		/// <summary>
		/// Skips init, leaving the territory field unset.
		/// </summary>
		public csiSettoreIrriguo(csiComponent component) : base(component, 0)
        {
		}
		public csiSettoreIrriguo(csiComponent component, int index) : base(component, index)
		{
			init();
		}
		public csiSettoreIrriguo(csiComponent component, int index, bool bInit):base(component, index)
		{
			if (bInit)
			{
				init();
			}
		}
		/// <summary>
		/// Template values are copied after the base defaults. The "S"-prefixed name and the fixed
		/// style are applied last, so the template cannot override them.
		/// </summary>
		public override void setDefault()
        {
            base.setDefault();
            copyFrom(component.getObject(csiType()));
			Nome = component.getNextName(csiType(), "S");

			this.Stile = "SettoreIrriguo";
		}
		
		public override void init()
        {
            base.init();

			territorio = (csiTerritorio)component.getTerritorio();
		}

		public override string objectName()
        {
            return "SettoreIrriguo";
		}

		public override string objectListName()
        {
            return "SettoriIrrigui";
		}

		public override int csiType()
        {
            return 3322;
		}

        public override int csiParent()
        {
			return 113;
        }

        public override string[] csiParentRelation()
        {
			return new[] { "$ID", "1" };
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

        /// <summary>
        /// Areal only in "pianta" and "mappa"; any other view gets an empty string.
        /// </summary>
        public override string getGeometryType(string viewtype)
        {
            if (viewtype.Equals("pianta") || viewtype.Equals("mappa"))
                return "areale";
            else
                return "";
		}

		public override bool HasEtichette()
		{
			return true;
		}

		/// <summary>
		/// Only draw mode 0 offers creation from polylines; other modes return null.
		/// </summary>
		public override string[] getNewObjectList(int drawmode)
		{
			if (drawmode == 0)
				return new[] { "Crea da polilinee" };
			else
				return null;
		}
        /// <summary>
        /// Hides the base set plus the same ten fields a district hides.
        /// </summary>
        public override string[] getHideProperties()
        {
			var lstHide = new List<string> (base.getHideProperties());
				lstHide.AddRange(new[] { "Tipologia", "Costo", "Tags", "TipoElemento", "Disabilitato", "X", "Y", "Z", "Piano", "rotZ" });
			return lstHide.ToArray();
		}
		// scive il tooltip su etichetta
		public override string getTooltip(csiDrawMode drawmode)
		{
			// Converts square metres to hectares. For example, 8000 m² gives 0.8, shown as "Nome
			// (S=0.8 ha)".
			double SUP = this.getSuperficie() / 10000.0; // in ha
			string Label = Nome + " (S=" + SUP.ToString("0.##")+ " ha)"; 
			return Label; 
		}

        public override void copyFrom(csiObject csiObj)
        {
			base.copyFrom(csiObj);
			var o = (csiSettoreIrriguo)csiObj;
		}
        #region EVENTI
        public override double calc(object sender, string varname, double value)
		{
			return value;
		}
		public override bool isGis()
		{
			// True only when the application's GIS flag for this extension is set and the
			// component can be georeferenced.
			return csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component);
		}

		public override void updateObjByGIS()
		{
			csiGeoreferenziazione.updateObjByGIS(component, this, coords);
		}
		public override void updateObjByCAD()
		{
			csiGeoreferenziazione.updateObjByCAD(component, this, coords);
		}

		public override bool recalc(string name)
		{
			// calcolo della portata minima necessaria in funzione a fabbisogno, turno e efficienza
			var Fab = this.Fabbisogno; // [mm/giorno]
			var Sup = this.Superficie; // [ha]
			// Worked example: 5 mm/day on 10 ha is 5 × 100000 / 1000 = 500 m³/day.
			var Fab_TOT = Fab * (Sup*10000) / 1000; // [mc/giorno]
			// A missing or non-positive shift is replaced by 6 hours and written back to the
			// object. This also prevents the division below from dividing by zero.
			if (this.Turno <= 0) this.Turno = 6;// [ore];
			// Efficiency outside (0, 1] is written back as 0.8, so Qmin is never divided by zero
			// or inflated by a value above 1.
			if (this.Efficienza <= 0 || this.Efficienza > 1) this.Efficienza = 0.8;
			// Spreads the daily volume over the shift and converts m³/h to l/s by multiplying by
			// 1000/3600. Example: 500 / 6 × 0.27778 ≈ 23.15 l/s.
			var Q_ID = Fab_TOT / this.Turno * (1000.0 / 3600.0); // [l/sec]
			// Dividing by the efficiency raises the ideal flow. Example: 23.15 / 0.8 ≈ 28.94 l/s
			// is stored as Qmin.
			this.Qmin = Q_ID / this.Efficienza;
			
			return true;
		}
		#endregion
		
		
		
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				return null;
			}


		}
		#region DISEGNO
		/// <summary>
		/// Always builds an area; req and index are not used.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiNewObjectRequest req, int index)
		{
			return csiRappresentazioneArea.setLocation(this, mode, X, Y, Z, false);
		}

		public override bool newGraphObject(csiNewObjectRequest req)
		{
			return csiRappresentazioneArea.newGraphObject(this, req);
		}

		/// <summary>
		/// restituisce il valore della superficie in
		/// m2 (visualizzato anche in unità di misura dell'utente)
		/// </summary>
		public override double getSuperficie()
		{
			// Area in square metres from the index-0 coordinate set, with 0.01 passed through to
			// the helper.
			return csiRappresentazioneArea.getSuperficie(this.loadCoords(0), 0.01);
		}

		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{
			return csiRappresentazioneArea.getShape2D(this, mode, rif);
		}
		public override void draw(csiDrawMode mode)
		{
			// The active object is read before drawing, so the comparison below uses the view's
			// state at the start of the call.
			var obj = mode.view.getObjectDraw();
			csiRappresentazioneArea.draw(this, mode, false);

			//if the area is active, draw Settori lineari (tubazioni)

			if (obj == this)
			{
				// The filter matches on the sector's Descrizione, not on its Nome. Objects whose
				// Settore value differs from the description are not drawn.
				var oCondotte = component.getObjects(295, "Settore", this.Descrizione);
				if (oCondotte != null)
					foreach (var o in oCondotte)
						o.draw(mode);

				var oAssetto = component.getObjects(658, "Settore", this.Descrizione);
				if (oAssetto != null)
					foreach (var o in oAssetto)
						o.draw(mode);

				// Resets the view to layer "0" after the extra objects are drawn, so later drawing
				// does not land on a layer they left active.
				mode.view.changeLayer("0");//reset layer
			}
		}

		#endregion

		#region Opzioni

		[Category("A) Generale")]
		[Description("Descrizione")]
		public string Descrizione
		{
			get { return getVarS("Descrizione"); }
			set { setVar("Descrizione", value); }
		}

		[SdMAttribute(uSdM.ha, uSdM.ha)]
		[Category("C) Geometria")]
		[Position(0, 1)]
		[Description("Superficie")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Superficie
		{
			// Recomputes the area in hectares on every read and passes it through setVarD under
			// "Superficie".
			get { return this.setVarD("Superficie", csiRappresentazioneArea.getSuperficie(this.loadCoords(0), 0.01) / 10000.0); }
		}
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Category("C) Geometria")]
		[Position(0, 1)]
		[Description("Perimetro")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Perimetro
		{
			get { return this.setVarD("Perimetro", csiRappresentazioneArea.getPerimetro(this.loadCoords(0))); }
		}

		[SdMAttribute(uSdM.mm_gg, uSdM.mm_gg)]
        [Category(catFabbisogno)]
		[Description("Fabbisogno adacquamento medio in funzione delle colture presenti nel settore")]
		public double Fabbisogno
        {
			get { return getVarD("Fabbisogno"); }
			set { setVar("Fabbisogno", value); }
        }

		[SdMAttribute(uSdM.ore, uSdM.ore)]
		[Category(catFabbisogno)]
		[Description("Turno di irrigazione per il settore")]
		public double Turno
		{
			// Stored under the lowercase key "turno", which differs from the property name.
			get { return getVarD("turno"); }
			set { setVar("turno", value); }
		}

		[Category(catFabbisogno)]
		[Description("Efficienza valore nell'intervallo ]0,1]")]
		public double Efficienza
		{
			// Stored under the lowercase key "efficienza". recalc replaces any value outside (0,
			// 1] with 0.8.
			get { return getVarD("efficienza"); }
			set { setVar("efficienza", value); }
		}

		[SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
		[Category(catFabbisogno)]
		[Description("Portata minima necessaria al fabbisogno irriguo")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Qmin
		{
			// Written by recalc; reading it returns the last stored value without recomputing.
			get { return getVarD("Qmin"); }
			set { setVar("Qmin", value); }
		}

		#endregion

		#region Agenti Intelligenti

		public override Dictionary<string, csiActionCommand> getCommands()
		{
			var res = base.getCommands();
			if (res == null)
				res = new Dictionary<string, csiActionCommand>();

			// If the base already offers "Disegna", that command is also flagged for the list
			// view.
			if(res.TryGetValue("Disegna", out var act))
            {
				act.bDataListView = true;
            }

			var ac = new csiActionCommand(component, this);
			ac.bSend2obj = true;
			// The new command takes the next number after the existing entries. For example, with
			// three base commands, "Calcola" becomes command 4.
			ac.cmd = res.Count + 1;
			ac.ot_type = csiType();
			ac.objID = ID;
			ac.icon = 1055;
			ac.title = "Calcola";
			ac.bDataEditView = true;
			ac.bDataListView = true;
			// Keyed by its title, which is the string ExecuteAction later compares against.
			res.Add(ac.title, ac);

            

            return res;
		}

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			// getCommands is rebuilt here so the action number maps to the same keys the user saw.
			if (component.getCommandKey(getCommands(), action).Equals("Calcola"))
			{
				// Casts the component to csiIrrNet to reach its sector calculation, so on any
				// other component type this throws InvalidCastException. Returns true without
				// calling the base.
				csiActionCommand.CalculateProcess(component, this, "Calcola", new executeProcess2DelegateOI(((csiIrrNet)component).calculateSettoreIrriguo), this, 0);
				return true;
			}
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			// List view for command 1, mode 0 shows the name, description and area columns.
			if (ac.cmd == 1 && ac.mode == 0)
				ac.columns = "Nome;Descrizione;Superficie";
			return ac;
		}

		#endregion

		#region Grafica

		public void setFirstPointVertex(csiDrawMode mode, int index)
        {
			// The supported vertex operations are delegated to the area helper.
			csiRappresentazioneArea.setFirstPointVertex(this, mode, index);
        }
		public void moveVertex(csiDrawMode mode, int index, double dx, double dy)
		{
			csiRappresentazioneArea.moveVertex(this, mode, index, dx, dy);
		}

		public void removeVertex(int index)
		{
			throw new NotImplementedException();
		}

		public point3D getVertex(int index)
		{
			throw new NotImplementedException();
		}

		public void insertVertex(csiDrawMode mode, int index, double x, double y)
		{
			throw new NotImplementedException();
		}

		public void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
		{
			throw new NotImplementedException();
		}

		public void invertVertex()
		{
			throw new NotImplementedException();
		}

		public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
		{
			throw new NotImplementedException();
		}

		public string checkOperation(csiDrawMode mode, csiPolylineOperation op)
		{
			throw new NotImplementedException();
		}

		public double getLunghezza(bool b3D)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region PROPRIETA'
		#endregion
	}
}
