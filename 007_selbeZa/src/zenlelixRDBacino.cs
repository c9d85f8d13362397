/*
 * Defines a polygon object whose vertices live in the "Coordinate" variable as one
 * semicolon-separated x;y;z string: loadCoords parses it, saveCoords rebuilds it, and the public
 * coords field caches the last array either one touched. Vertex editing, length, progressive and
 * split methods go through that pair, so each edit reloads, changes the array and writes it back.
 * Area is derived from the coordinates in calc and whenever a location is set, which also fills
 * Pioggia and Recapito from other objects of the component. Three static string lists, shared by
 * every instance and rebuilt in init, feed the Stile, Pioggia and Recapito getters and the
 * drop-downs of objStringConverter. Which parameters, table columns and commands appear depends on
 * whether the component reports a simulation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class csiRDBacino  : csiObject, ICsiPolyline
	{
		#region Categorie
		/// <summary>
		/// Category labels passed to the Category attribute, which groups the mapped properties in
		/// a property grid; the letter prefix is part of the shown text.
		/// </summary>
		private const string catGenerale = "A) Generale";
		private const string catHorton = "H.1) Infiltrazione Horton";
		private const string catGreenAmpt = "H2) Infiltrazione Green-Ampt";
		private const string catCurveNumber = "H.3) Infiltrazione Curve Number";
		private const string catParametri = "D) Dati";
        private const string catRisultati = "R) Risultati";
		#endregion

		#region Attributi non gestiti in controllo
		/// <summary>
		/// Cache of the last vertex array. Some methods reload it first, while getters such as
		/// getVertex and getNumVertex load it only when it is null, so an old array stays until a
		/// save or reload replaces it.
		/// </summary>
		public point3D[] coords;
		#endregion

		#region Liste IdTable
		/// <summary>
		/// Static, so one copy is shared by all instances: init refills all three from the
		/// component tables, and setDefault resets Pioggia and Recapito to the single entry "(non
		/// assegnato)". The getters use element 0 as their fallback and objStringConverter offers
		/// the whole arrays.
		/// </summary>
		public static string[] _ListofPioggia;
		public static string[] _ListofRecapito;
		public static string[] _ListofStili;
		#endregion
		
		#region Constructor Methods
		public csiRDBacino(csiComponent component) : base(component)
		{
		}
		public csiRDBacino(csiComponent component, int index) : base(component, index)
		{
		}
		public csiRDBacino(csiComponent component, int index, bool bInit) : base(component, index)
		{
			//Solo in questa forma seguente init viene chiamata! Lo richiamo solo da qui e non
			//anche da csiObject, altrimenti si innesca il costruttore giusto ma poi la chiama 2 volte!!!
			if (bInit) init();
		}
		#endregion
 
		#region Override metodi base
		public override void setDefault()
		{
			// Base defaults come first, then the name, then the style; copyFrom runs last and
			// copies the template object of the same type, so its Stile and parameter values
			// replace the ones set just before while Nome is kept.
			base.setDefault();
			//Inizializzazioni
			this.Nome = component.getNextName(this.csiType(), "Nome", "");
			this.setVar("Stile", "Bacino");
			this.copyFrom(component.getObject(this.csiType())); 

			//Carico gli attributi correlati agli IDTable (!= null necessario se parte da Project!!!)
			_ListofRecapito = new string[]{"(non assegnato)"};
			_ListofPioggia = new string[]{"(non assegnato)"};
		}
		/// <summary>
		/// Rebuilds the three static lists from the tables with type codes 258, 1003 and 1001; 1003
		/// is the type read as csiRDPioggia in setLocation and 1001 the type searched by
		/// csiRDNodo.find. Every instance sees the result of the most recent call.
		/// </summary>
		public override void init()
		{
			//Posso essere chiamato molto spesso, quindi rigenero le stringhe liste qui!
			base.init();

			//Carico gli attributi correlati agli IDTable
			_ListofStili = component.fillStringList(_ListofStili, 258, "Nome", "Elemento", this.objectName(), true);
			// An empty or unassigned style falls back to "Bacino", the same value setDefault and
			// add write.
			if (this.Stile.Equals("") || this.Stile.Equals("(non assegnato)")) this.setVar("Stile", "Bacino");

			_ListofPioggia = component.fillStringList(_ListofPioggia, 1003, "Nome", true);
			_ListofRecapito = component.fillStringList(_ListofRecapito, 1001, "Nome", true);
		}
		public override string objectName() { return "RDBacino"; }
		public override string objectListName() { return "Bacini"; }
		/// <summary>
		/// Type code used for every lookup by type here: getNextName and the template in
		/// setDefault, the duplicate test in getCheck, and the ot_type of each command.
		/// </summary>
		public override int csiType() { return 1004; }
		public override int csiParent() { return 5076; }
		public override string[] csiParentRelation() { return new string[]{"$ID","1"}; }
		public override int getIcon(int mode) { return 1207; }
		
		public override string getName()
		{
			return this.Nome;
		}
		public override string getPropKeyName()
		{
			return "Nome";
		}
		
		/// <summary>
		/// Parses the "Coordinate" string three values per point, rounding each to six decimals.
		/// For "1;2;3;4.1234567;5;6" the loop reads i=1 (parts 0..2) and i=4 (parts 3..5), giving
		/// (1,2,3) and (4.123457,5,6), and stops at i=7. A null or empty string, or fewer than
		/// three parts, returns an empty array rather than null.
		/// </summary>
		public override point3D[] loadCoords(int drawmode)
		{
			List<point3D> vertices = new List<point3D>();
			string ss = this.getVarS("Coordinate");
			string[] parts;
			double xx, yy, zz;

			if (!object.Equals(ss, null) && !ss.Equals(""))
			{
				parts = ss.Split(';');
				if (parts.Length >= 3)
				{
					int i = 1, j=1;
					while (i <= parts.Length)
					{
						xx = ExtConvert.ToDouble(parts[i-1]);
						yy = ExtConvert.ToDouble(parts[i]);
						zz = ExtConvert.ToDouble(parts[i+1]);
						vertices.Add(new point3D(Math.Round(xx,6), Math.Round(yy,6), Math.Round(zz,6)));
						i = i + 3;
						j++;
					}
				}
			}
			return vertices.ToArray();
		}
		/// <summary>
		/// Writes coords as x;y;z triples joined by semicolons, e.g. (1,2,0),(3,4,5) gives
		/// "1;2;0;3;4;5", and makes the same array the cached coords. With no data row yet it
		/// returns at once, so neither the variable nor the cache changes; callers such as add
		/// create the row first.
		/// </summary>
		public override void saveCoords(int drawmode,point3D[] coords)
		{
			if (this.row == null) return;
			string s = "";
			for (int i = 1; i <= coords.Length; i++)
			{
				if (i > 1) s = s + ";";
				s = s + coords[i-1].x.ToString()+";"+coords[i-1].y.ToString()+";"+coords[i-1].z.ToString();
			}
			this.setVar("Coordinate", s);
			this.coords = coords;
		}

		/// <summary>
		/// Builds a multi-line tooltip: qualified name, the description when non-empty, area and
		/// Phi with at most two decimals (1234.567 shows as 1234.57), and the Recapito value after
		/// an arrow.
		/// </summary>
		public override string getTooltip(csiDrawMode mode)
		{
			string s = this.objectGoodName()+"."+this.Nome;
			if (!this.Descrizione.Equals("")) s = s + "\n"+this.Descrizione;
			s = s + "\nS=" + this.Area.ToString("0.##") + " mq Phi=" + this.Phi.ToString("0.##");
			s = s + "\n->" + this.Recapito;
			return s;
		}

		/// <summary>
		/// Rejects an insert whose name already exists among objects of this type, then any empty
		/// name; other modes skip the duplicate test.
		/// </summary>
		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			if (mode == csiObject.checkMode.insert && component.getDataCount(this.csiType(), "Name", this.Nome) > 0) return csiCheck.getFalse("Name already present");  
			if (Nome.Equals("")) return csiCheck.getFalse("Name missing");
			return csiCheck.getTrue();
		}

		public override string[] getHideProperties()
		{
			List<string> props = new List<string>(base.getHideProperties());
			bool bSimul = ((csiRetiDeflusso)component).IsSimulation();

			// Outside a simulation the flow, infiltration and result fields are hidden, and of Wp
			// and Tr only one stays: a calculation method containing "Invaso" hides Tr, any other
			// hides Wp, matching the methods their descriptions name.
			if (!bSimul)
			{  
				//Abilito o meno parametri di fatto da flusso
				props.AddRange(new string[] { "Larghezza", "Pendenza", "PercAreaImp", "KImp", "KPerm", "DImp", "DPerm", "ZDImp", "Pioggia", "Infiltrazione" });
                //Abilito o meno parametri infiltrazione
                props.AddRange(new string[] { "InfilIni", "InfilEnd", "KDecay", "DryTime", "InfilMaxVol" });
                //Risultati
                props.AddRange(new string[] { "ResPioggia", "ResDeflusso", "ResInfiltrazione", "ResEvaporazione" });
                //Nascondo Tc
                if (csiParser.resolve(component, "RDRete.MetodoCalcolo").Contains("Invaso")) props.AddRange(new string[] { "Tr"});
                else props.AddRange(new string[] { "Wp"});
			}
			else
			{   //Tutto attivo, ma fisso alcune colonne
				// In a simulation Phi, Wp and Tr are hidden, and the infiltration parameters stay
				// visible only while Infiltrazione equals the first entry of
				// SWMM._ListofInfiltrationRD, the same entry its getter uses as default.
				props.AddRange(new string[] { "Phi", "Wp", "Tr" });
				if (!this.Infiltrazione.Equals(SWMM._ListofInfiltrationRD[0])) props.AddRange(new string[] { "InfilIni", "InfilEnd", "KDecay", "DryTime", "InfilMaxVol" });
			}
			return props.ToArray();
		}

		public override string getGeometryType(string viewtype)
		{
			return "areale";
		}
		 
		/// <summary>
		/// The argument must be a csiRDBacino, or the cast throws. Nome, Area, coordinates and
		/// results are not copied.
		/// </summary>
		public override void copyFrom(csiObject csiObj)
		{
			//Con il copy from imposto le cose comuni, ma non il nome che deve essere diverso
			csiRDBacino el;
			el = (csiRDBacino)csiObj;
			// Stile is set through its property, so this step also calls redraw.
			this.Stile = el.Stile;
			this.Descrizione = el.Descrizione;
			this.Tag = el.Tag; 
			this.Pioggia = el.Pioggia;
			this.Recapito = el.Recapito;
			this.Infiltrazione = el.Infiltrazione;
			this.Phi = el.Phi;
			this.Wp = el.Wp;
			this.Tr = el.Tr;
			this.Larghezza = el.Larghezza;
			this.Pendenza = el.Pendenza;
			this.PercAreaImp = el.PercAreaImp;
			this.KImp = el.KImp;
			this.KPerm = el.KPerm;
			this.DImp = el.DImp;
			this.DPerm = el.DPerm;
			this.ZDImp = el.ZDImp;
			this.InfilIni = el.InfilIni;
			this.InfilEnd = el.InfilEnd;
			this.KDecay = el.KDecay;
			this.DryTime = el.DryTime;
			this.InfilMaxVol = el.InfilMaxVol; 
		}

		/// <summary>
		/// Only "Area" is computed: the area of the parsed outline via getSuperficie with 0.01 as
		/// second argument. Every other variable name returns the incoming value unchanged.
		/// </summary>
		public override double calc(object sender, string varname, double value)
		{
			if (varname.Equals("Area"))
			{
                return csiRappresentazioneArea.getSuperficie(this.loadCoords(0),0.01);
			}
			return value;
		}
		#endregion
		
		#region Metodi statici
		 
		/// <summary>
		/// Creates and registers a new object. createDataRow must precede setDefault and
		/// saveCoords, because saveCoords returns without storing anything when the row is missing;
		/// Stile is set after setDefault so the template copied there does not replace it.
		/// </summary>
		public static csiRDBacino add(csiComponent component,string Nome,string Pioggia, string Recapito, System.Collections.Generic.List<point3D> vertices)
		{ 
			csiRDBacino el = new csiRDBacino(component);
			
			el.createDataRow();
			el.setDefault();
			el.Nome = Nome;
			el.Stile = "Bacino";
			el.Pioggia = Pioggia;
			el.Recapito = Recapito;
            el.saveCoords(0,vertices.ToArray());
			component.addNewObject(el);
			return el;
		}
		#endregion

		#region Metodi di gestione 

		/// <summary>
		/// Builds the command table keyed by title: Proprietà, Aggiorna and Localizza on every
		/// call, plus Grafico in a simulation. A null base table is replaced by an empty one, and
		/// Dictionary.Add throws if the base already holds one of these titles.
		/// </summary>
		public override Dictionary<string, csiActionCommand> getCommands()
		{
			Dictionary<string, csiActionCommand> _actions = base.getCommands();
			if (Object.Equals(_actions, null)) _actions = new Dictionary<string, csiActionCommand>();
			csiActionCommand ac;
            
			//Editor Proprietà/////////////////////////////////////////////////////
			ac = new csiActionCommand(component, this);
			ac.cmd = 6; ac.ot_type = this.csiType(); ac.objID = this.ID; ac.title = "Proprietà";
			ac.icon = (int)iconWE.pencil_go; ac.bCADView = true; ac.bDataListView = true;
			_actions.Add(ac.title, ac);

			//Editor Aggiorna///////////////////////////////////////////////////////
			ac = new csiActionCommand(component, this);
			ac.cmd = 17; ac.cmd_cad = 6; ac.ot_type = this.csiType(); ac.objID = this.ID; ac.title = "Aggiorna";
			ac.icon = (int)iconWE.refresh; ac.bCADView = true; ac.bDataEditView = true;
            ac.drawmode = (int)csiDrawMode.Mode.change;
			_actions.Add(ac.title, ac);

            //Localizza///////////////////////////////////////////////////////
            ac = new csiActionCommand(component, this);
            ac.cmd = 17; ac.cmd_cad = 15; ac.ot_type = this.csiType(); ac.objID = this.ID; ac.title = "Localizza";
            ac.icon = (int)iconWE.arrow_right; ac.bDataEditView = true; ac.bDataListView = true;
            _actions.Add(ac.title, ac);

            //GRAFICO ////////////////////////////////////////////////////
            if (((csiRetiDeflusso)component).IsSimulation())
            {
                ac = new csiActionCommand(component, this);
                ac.cmd = 12; ac.ot_type = this.csiType(); ac.objID = this.ID; ac.title = "Grafico";
                ac.icon = (int)iconWE.chart_curve; ac.bDataEditView = true; ac.bCADView = true; ac.bDataListView = true; ac.bGISView = true;
                _actions.Add(ac.title, ac);
            }
            return _actions;
        }

		public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
		{
			string _commands = this.component.getCommandKey(this.getCommands(), action);
			return base.ExecuteAction(sender, action, param1, param2, param3);
		}

		/// <summary>
		/// For the list command (cmd 1) this picks the table columns: outside a simulation Wp goes
		/// with "Invaso" methods and Tr with the rest, as in getHideProperties; in a simulation the
		/// flow parameters are listed instead.
		/// </summary>
		public override csiActionCommand checkActionCommand(csiActionCommand ac)
		{
			if (ac.cmd == 1)
			{
                if (!((csiRetiDeflusso)component).IsSimulation()) {
                    if (csiParser.resolve(component, "RDRete.MetodoCalcolo").Contains("Invaso")) ac.columns = "Nome;Recapito;Area;Phi;Wp";
                    else ac.columns = "Nome;Recapito;Area;Phi;Tr";
                }
                else ac.columns = "Nome;Recapito;Area;Larghezza;Pendenza;PercAreaImp";
			}
			return ac;
		}

		#endregion

		#region Metodi ICsiPolyline 
		/// <summary>
		/// Replaces the vertices with copies of the two given points and saves them, leaving a
		/// two-vertex outline.
		/// </summary>
		public void setLine(point3D pt1, point3D pt2)
		{
			this.coords = new point3D[2];
			this.coords[0] = new point3D(pt1);
			this.coords[1] = new point3D(pt2); 
            this.saveCoords(0, this.coords);
		}
		/// <summary>
		/// index is 1-based, so index 1 moves coords[0]; only x and y shift and z is kept.
		/// </summary>
		public virtual void moveVertex(csiDrawMode mode, int index, double dx, double dy)
		{
			this.coords = this.loadCoords(mode.drawmode);
			if (Object.Equals(this.coords, null)) return;
			this.coords[index-1].x += dx;
			this.coords[index-1].y += dy;
			this.saveCoords(mode.drawmode,this.coords); 
		}
		/// <summary>
		/// Removes the 1-based vertex through Polygon.removeVertex, then passes the result through
		/// trasform2Standard before saving, in draw mode 0 regardless of caller.
		/// </summary>
		public virtual void removeVertex(int index)
		{
			this.coords = this.loadCoords(0);
			if (Object.Equals(this.coords, null)) return;
			this.coords = Polygon.removeVertex(this.coords, index);
			this.coords = Polygon.trasform2Standard(this.coords);
			this.saveCoords(0, this.coords);
		}
		/// <summary>
		/// x and y arrive in drawing coordinates and are shifted by the reference point from getRif
		/// into the frame of the stored coordinates, the inverse of the rif plus coordinate sum in
		/// makeVertex; the array then goes through trasform2Standard like removeVertex.
		/// </summary>
		public virtual void insertVertex(csiDrawMode mode, int index, double x, double y)
		{
			this.coords = this.loadCoords(mode.drawmode);
			if (Object.Equals(this.coords, null)) return;
            csiRifInfo rif = this.getRif();
            this.coords = Polygon.insertVertex(this.coords, index, x - rif.x, y - rif.y);
            this.coords = Polygon.trasform2Standard(this.coords);
            this.saveCoords(mode.drawmode, this.coords);
		}
		/// <summary>
		/// Inserts a point offset by (dx, dy) from the 1-based vertex index; indexes outside
		/// 1..Length are ignored. Unlike insertVertex there is no reference shift and no
		/// trasform2Standard step.
		/// </summary>
		public virtual void insertVertexRelative(csiDrawMode mode, int index, double dx, double dy)
		{
			this.coords = this.loadCoords(mode.drawmode);
			if (Object.Equals(this.coords, null)) return;
			if (index < 1 || index > this.coords.Length) return;
			double x = this.coords[index - 1].x + dx;
			double y = this.coords[index - 1].y + dy;
			this.coords = Polygon.insertVertex(this.coords, index, x, y);
			this.saveCoords(mode.drawmode, this.coords);
		}
		/// <summary>
		/// Reverses the vertex order in mode 0, e.g. A,B,C becomes C,B,A, which also swaps what
		/// isStartVertex and isEndVertex match.
		/// </summary>
		public virtual void invertVertex()
		{
			this.coords = this.loadCoords(0);
			Array.Reverse(this.coords);
			this.saveCoords(0, this.coords);
		}

		/// <summary>
		/// Rotates the outline so the 1-based vertex index comes first: with A,B,C,D and index 3
		/// the first loop adds C,D and the second A,B, giving C,D,A,B. The points are copied into
		/// the new array.
		/// </summary>
		public virtual void setFirstPointVertex(csiDrawMode mode, int index)
		{
            this.coords = this.loadCoords(mode.drawmode);
			if (Object.Equals(this.coords, null)) return;
            List<point3D> newvertices = new List<point3D>();
            for (int i = index; i <= coords.Length; i++) newvertices.Add(new point3D(this.coords[i - 1]));
            for (int i = 1; i < index; i++) newvertices.Add(new point3D(this.coords[i - 1]));
            this.saveCoords(mode.drawmode, newvertices.ToArray());
		}

		public virtual string checkOperation(csiDrawMode mode, csiPolylineOperation op)
		{
			//Non effettuo nessun controllo di base ma posso farlo sulla specifica
			return "";
		}

		/// <summary>
		/// The reference here is the zero origin, so the subtraction leaves X and Y as given; Z is
		/// ignored and points are built from x and y only. After saving, draw mode 0 calls
		/// updateObjByCAD when isGis holds, and setgis mode calls updateObjByGIS.
		/// </summary>
		public bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z)
		{
            csiRifInfo rif = new csiRifInfo(0, 0, 0, 1, 0);
            this.coords = new point3D[X.Length];
            for (int i = 1; i <= X.Length; i++)
                this.coords[i - 1] = new point3D(X[i - 1] - rif.x, Y[i - 1] - rif.y);
            this.saveCoords(mode.drawmode, this.coords);
            if (mode.drawmode == 0)
            {
                if (this.isGis()) csiGeoreferenziazione.updateObjByCAD(this.component, this, this.coords);
            }
            else if (mode.drawmode == (int)csiDrawMode.Mode.setgis) csiGeoreferenziazione.updateObjByGIS(this.component, this, this.coords);

			return true;
		}

		/// <summary>
		/// Acts only for draw mode 0 and setgis; other modes change nothing and still return true.
		/// New vertices get z = 0, then Area is recomputed, Pioggia is set to the name of the first
		/// type-1003 object whenever one exists, replacing any earlier choice, and Recapito is
		/// looked up from the centroid.
		/// </summary>
		public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref csiObject.csiNewObjectRequest req, int index)
		{
            //Solo per mode.drawmode 0 o 10 ON CAD AUTORE o ON GIS AUTORE
            csiRifInfo rif = this.getRif();
            if (mode.drawmode == 0 || mode.drawmode == (int)csiDrawMode.Mode.setgis) 
            {
                this.loadCoords(mode.drawmode); this.coords = new point3D[X.Length];
                for (int i = 1; i <= X.Length; i++) this.coords[i - 1] = new point3D(X[i - 1], Y[i - 1], 0);
                this.saveCoords(mode.drawmode, this.coords);
                if (mode.drawmode == 0)
                {
                    if (this.isGis()) csiGeoreferenziazione.updateObjByCAD(this.component, this, this.coords);
                }
                else if (mode.drawmode == (int)csiDrawMode.Mode.setgis) csiGeoreferenziazione.updateObjByGIS(this.component, this, this.coords);
                // Area is stored from the mode-0 coordinates with the same call calc uses.
                setVar("Area", csiRappresentazioneArea.getSuperficie(this.loadCoords(0), 0.01));
                if (this.component.getDataCount(1003) > 0) { 
                    csiRDPioggia pio = (csiRDPioggia)this.component.getObject(1003, 1);
                    if (!Object.Equals(pio, null)) this.Pioggia = pio.Nome;
                }
                // Recapito becomes the type-1001 node that csiRDNodo.find returns for the
                // centroid with the value 10. When no node is found, Recapito is kept.
                point3D pt = csiRappresentazioneArea.getBaricentro(this.loadCoords(0));
                if (!Object.Equals(pt, null))
                {
                    csiRDNodo nodo = csiRDNodo.find(component, 1001, pt, 10);
                    if (!Object.Equals(nodo, null)) this.Recapito = nodo.Nome;
                }
            }
            return true;
		}

		/// <summary>
		/// Opens command 24 on the requesting view with a fresh template object of this type (row
		/// created, defaults set). Returns false when switchCommand gives a non-null result and
		/// true otherwise; onAfterGraphCreate, empty here, runs in both cases.
		/// </summary>
		public override bool newGraphObject(csiObject.csiNewObjectRequest req)
		{
			csiActionCommand ac = new csiActionCommand();
			ac.cmd = 24; ac.target = req.view;
			ac.csiObj = this.component.getObject(this.csiType(), 0);
			ac.csiObj.createDataRow(); ac.csiObj.setDefault();
			ac.ot_type = this.csiType(); ac.component = this.component;
			if (this.component.switchCommand(req.view, ac) != null)
			{ this.onAfterGraphCreate(req); return false; }
			else { this.onAfterGraphCreate(req); return true; }
		}

		public override void onAfterGraphCreate(csiObject.csiNewObjectRequest req)
		{ return; }

		public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
		{  
			return csiRappresentazioneArea.getShape2D(this,mode,rif);
		}

		/// <summary>
		/// Creates the object's layer and switches to it, keeping the previous layer name so it is
		/// restored at the end; references are drawn in every mode, the shape only in view mode and
		/// only when getShape2D returns one.
		/// </summary>
		public override void draw(csiDrawMode mode)
		{
			csiObject csiRif = this.component.getDrawObject(mode.view);
			mode.view.addLayer(this.getLayerName(mode), csiColor.foreground, 0, true); string currentlayer = mode.view.changeLayer(this.getLayerName(mode));
			this.component.drawReferences(mode, this.getLink());

			if (mode.drawmode == (int)csiDrawMode.Mode.view)
			{ 
				csiRifInfo rif = this.getRif(csiRif);
                csiShape2D shape = this.getShape2D(mode, rif);
                if (shape!=null) shape.draw(mode.cadView());
			}
			mode.view.changeLayer(currentlayer);
		}
		 
        //Grafici
        public override string[] getChartList()
        {
            // Order matters: entry n matches mode n in getChartData, so Pioggia is mode 1 and
            // Evaporazione mode 4.
            return new string[] { "Pioggia", "Deflusso", "Infiltrazione", "Evaporazione" };
        }
        public override csiChartData getChartData(csiChartMode mode)
        {
            csiChartData data = null;
            // Each mode reads the result field of the matching name; any mode outside 1..4 returns
            // null.
            if (mode.mode == 1) data = this.component.getSimulChartData(mode, this, "ResPioggia");
            else if (mode.mode == 2) data = this.component.getSimulChartData(mode, this, "ResDeflusso");
            else if (mode.mode == 3) data = this.component.getSimulChartData(mode, this, "ResInfiltrazione");
            else if (mode.mode == 4) data = this.component.getSimulChartData(mode, this, "ResEvaporazione");
            return data;
        }

		#endregion
		 
		#region Metodi Specifici
		/// <summary>
		/// True only when the application's GIS flag for this object's extension is set and the
		/// component can be georeferenced; both setLocation methods use it to decide whether to
		/// call updateObjByCAD.
		/// </summary>
		public virtual bool isGis()
        {
            return csiTaskManager.app.getFlagGIS(this.getExt()) && csiGeoreferenziazione.canGeoreference(this.component);
        }

        public virtual double getLunghezza()
		{
            return this.getLunghezza(true);
        }
        /// <summary>
        /// Sums segment lengths in 3D or in plan. For (0,0,0),(3,4,0),(3,4,12) the 2D sum is 5 + 0
        /// = 5 and the 3D sum 5 + 12 = 17. Uses the cached coords when present, loading them only
        /// if null; a single vertex gives 0.
        /// </summary>
        public virtual double getLunghezza(bool b3D)
		{
			double s = 0;
			if (Object.Equals(this.coords, null)) this.coords = this.loadCoords(0);
			if (Object.Equals(this.coords, null)) return s;

			for (int i = 1; i < this.coords.Length; i++)
			{
                if (b3D) s = s + Math.Sqrt(Math.Pow(this.coords[i].y - this.coords[i - 1].y, 2) + Math.Pow(this.coords[i].x - this.coords[i - 1].x, 2) + Math.Pow(this.coords[i].z - this.coords[i - 1].z, 2)); 
                else s = s + Math.Sqrt(Math.Pow(this.coords[i].y - this.coords[i - 1].y, 2) + Math.Pow(this.coords[i].x - this.coords[i - 1].x, 2));
			}
			return s;
		}
		//Ottengo le metriche del vertice(progressiva della trasversale) del vertice selezionato
		public double[] calcGeometry(point3D[] points)
		{
			if (Object.Equals(points, null)) return null;
            double[] newx = new double[points.Length];
            double[] newy = new double[points.Length];
            for (int i = 1; i <= points.Length; i++)
            {
                newx[i - 1] = points[i - 1].x; newy[i - 1] = points[i - 1].y;
            }
            return geometry.calcGeometriaPolilinea(newx, newy);
		}
		/// <summary>
		/// Returns the 1-based index of the first vertex within eps on both axes, a square window
		/// rather than a circle, or 0 when none matches or the array is empty.
		/// </summary>
		public int getIndexVertex(point3D[] coords, double x, double y, double eps) //Local
		{
			if (Object.Equals(coords, null) || coords.Length == 0) return 0;
			for (int i = 1; i <= coords.Length; i++)
			{
				double deltax = Math.Abs(coords[i - 1].x - x);
				double deltay = Math.Abs(coords[i - 1].y - y);
				if (deltax <= eps && deltay <= eps) return i;
			}
			return 0;
		}
		/// <summary>
		/// Returns the 1-based index of the vertex closest to (x, y); the strict comparison keeps
		/// the earliest on ties, and 0 means no vertices.
		/// </summary>
		public int getNearestVertex(point3D[] coords, double x, double y) //Local
		{
			if (Object.Equals(coords, null) || coords.Length == 0) return 0;
			point3D pt = new point3D(x, y, 0);
			int index = 1; double min = geometry.getDist(pt, coords[0], true);
			for (int i = 2; i <= coords.Length; i++)
			{
				double d = geometry.getDist(pt, coords[i - 1], true);
				if (d < min) { min = d; index = i; }
			}
			return index;
		}
		/// <summary>
		/// With bLocal false the point is in drawing coordinates and is shifted by the reference of
		/// the view's draw object before the search.
		/// </summary>
		public int getNearestVertex(csiDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
		{
			if (bLocal) return getNearestVertex(coords, x, y);
			csiObject csiRif = this.component.getDrawObject(mode.view);
			csiRifInfo rif = this.getRif(csiRif);
			return getNearestVertex(coords, x - rif.x, y - rif.y);
		}
		/// <summary>
		/// Starts from the progressive of the nearest vertex and adds d·cos(ang), d being the
		/// point's distance to that vertex and ang the calcAngle of a segment at it: toward the
		/// next vertex for the first, the previous for the last, and whichever neighbour is nearer
		/// the point otherwise. Returns 0 with no vertices; positions are read from the coords
		/// field.
		/// </summary>
		public double getProgByPoint(csiDrawMode mode, double x, double y, bool bLocal)
		{
			double sk = 0;
			int n = getNearestVertex(mode, this.loadCoords(mode.drawmode), x, y, bLocal);
			if (n == 0) return sk;
			double d = geometry.getDist(x, y, this.coords[n - 1].x, this.coords[n - 1].y);
			double ang = 0;
			if (n == 1)
			{
				ang = geometry.calcAngle(this.coords[n - 1].x, this.coords[n - 1].y, this.coords[n - 0].x, this.coords[n - 0].y);
				sk = getProg(n, false) + d * Math.Cos(ang);
			}
			else if (n == this.getNumVertex())
			{
				ang = geometry.calcAngle(this.coords[n - 1].x, this.coords[n - 1].y, this.coords[n - 2].x, this.coords[n - 2].y);
				sk = getProg(n, false) + d * Math.Cos(ang);
			}
			else
			{
				double d2 = geometry.getDist(x, y, this.coords[n - 2].x, this.coords[n - 2].y);
				double d3 = geometry.getDist(x, y, this.coords[n - 0].x, this.coords[n - 0].y);
				if (d3 < d2) ang = geometry.calcAngle(this.coords[n - 1].x, this.coords[n - 1].y, this.coords[n - 0].x, this.coords[n - 0].y);
				else ang = geometry.calcAngle(this.coords[n - 1].x, this.coords[n - 1].y, this.coords[n - 2].x, this.coords[n - 2].y);
				sk = getProg(n, false) + d * Math.Cos(ang);
			}
			return sk;
		}

		/// <summary>
		/// Cuts the outline at 1-based vertex i into two objects sharing that vertex: with five
		/// vertices and i = 3 the clone gets 3,4,5 and this object keeps 1,2,3. The clone gets a
		/// new name from setDefault and this object's parameters from copyFrom before registration;
		/// a null clone leaves everything unchanged.
		/// </summary>
		public void splitByVertex(csiDrawMode mode, int i)
		{
			csiElement newelem = (csiElement)this.clone();
			if (!Object.Equals(newelem, null))
			{
				newelem.setDefault();
				newelem.copyFrom(this);
				newelem.coords = this.loadCoords(mode.drawmode);
				List<point3D> vertices = new List<point3D>();
                for (int a = i; a <= newelem.coords.Length; a++) vertices.Add(new point3D(newelem.coords[a - 1]));
                newelem.saveCoords(mode.drawmode, vertices.ToArray());
				this.component.addNewObject(newelem);
				vertices.Clear();
                for (int a = 1; a <= i; a++) vertices.Add(new point3D(this.coords[a - 1]));
                this.saveCoords(mode.drawmode, vertices.ToArray());
			}
		}

		/// <summary>
		/// Compares the first vertex with (x, y) within 0.01 on each axis after reloading coords,
		/// and an empty outline gives false; isEndVertex does the same with the last vertex.
		/// </summary>
		public bool isStartVertex(double x, double y)
		{
			double eps = 0.01;
			this.coords = this.loadCoords(0);
			if (Object.Equals(this.coords, null) || this.coords.Length == 0) return false;
			if (Math.Abs(this.coords[0].x - x) > eps || Math.Abs(this.coords[0].y - y) > eps) return false;
			return true;
		}
		public bool isEndVertex(double x, double y)
		{
			double eps = 0.01;
			this.coords = this.loadCoords(0);
			if (Object.Equals(this.coords, null) || this.coords.Length == 0) return false;
			if (Math.Abs(this.coords[this.coords.Length - 1].x - x) > eps ||
				Math.Abs(this.coords[this.coords.Length - 1].y - y) > eps) return false;
			return true;
		}
		/// <summary>
		/// Returns directions in degrees for 1-based vertex i: rot1 is the incoming segment,
		/// computed only when i has both neighbours, and rot2 the outgoing one when i is not last.
		/// For (0,0),(1,0),(1,1) and i = 2, rot1 = 0 and rot2 = 90, so pos 0 returns 90 because
		/// rot1 is zero, pos 3 returns 90, and an unknown pos returns 0.
		/// </summary>
		public double getRotZVertex(int i, int pos)
		{
			double rot1 = 0, rot2 = 0;
			if (Object.Equals(this.coords, null)) this.coords = this.loadCoords(0);
			if (i > 1 && this.coords.Length >= i + 1) rot1 = Math.Atan2(this.coords[i - 1].y - this.coords[i - 2].y, this.coords[i - 1].x - this.coords[i - 2].x) * 180 / Math.PI;
			if (i < this.coords.Length) rot2 = Math.Atan2(this.coords[i].y - this.coords[i - 1].y, this.coords[i].x - this.coords[i - 1].x) * 180 / Math.PI;
			//Sempre nella direzione del camminamento iniziale verso quello finale
			if (pos == 0) { if (rot1 != 0) return rot1; else if (rot2 != 0) return rot2; else return 0; }
			if (pos == 1) return rot1;
			if (pos == 2) return rot2;
			if (pos == 3) return rot2 - rot1;
			return 0;
		}
        /// <summary>
        /// These accessors load coords only when the cache is null, so after a direct change to the
        /// Coordinate variable they return the previous array until something reloads it; getVertex
        /// takes a 1-based index.
        /// </summary>
        public point3D getFirstVertex()
        {
            if (Object.Equals(this.coords, null)) this.coords = this.loadCoords(0);
            if (Object.Equals(this.coords, null)) return null;
            return this.coords[0];
        }
        public point3D getLastVertex()
        {
            if (Object.Equals(this.coords, null)) this.coords = this.loadCoords(0);
            if (Object.Equals(this.coords, null)) return null;
            return this.coords[this.coords.Length-1];
        }
        public point3D getVertex(int i)
        {
            if (Object.Equals(this.coords, null)) this.coords = this.loadCoords(0);
            if (Object.Equals(this.coords, null)) return null;
            return this.coords[i - 1];
        }
		public int getNumVertex()
		{
			if (Object.Equals(this.coords, null)) this.coords = this.loadCoords(0);
			if (Object.Equals(this.coords, null)) return 0;
			return this.coords.Length;
		}
		public virtual void onExpandVertex(int NumVertexBefore)
		{ }
		/// <summary>
		/// Inserts the midpoint between each pair of consecutive vertices, so n vertices become
		/// 2n−1: (0,0,0),(2,4,6) becomes (0,0,0),(1,2,3),(2,4,6). The last vertex is not joined
		/// back to the first, and onExpandVertex then receives the old count so an override can
		/// react.
		/// </summary>
		public void expandVertex()
		{
			List<point3D> newpts = new List<point3D>();
			this.coords = this.loadCoords(0);
			int NumVertexBefore = this.coords.Length;
			for (int i = 1; i <= this.coords.Length; i++)
			{
				if (i < this.coords.Length)
				{
					point3D pt1 = this.coords[i - 1]; point3D pt2 = this.coords[i];
					point3D pt3 = new point3D((pt1.x + pt2.x) / 2, (pt1.y + pt2.y) / 2, (pt1.z + pt2.z) / 2);
					newpts.Add(pt1); newpts.Add(pt3);
				}
				else newpts.Add(this.coords[i - 1]);
			}
			this.saveCoords(0, newpts.ToArray());
			onExpandVertex(NumVertexBefore);
		}
		/// <summary>
		/// Distance along the outline up to 1-based vertex v. For (0,0),(3,4),(3,10): v = 1 gives
		/// 0, v = 2 gives 5, v = 3 gives 11, and any v past the end gives the full length 11.
		/// </summary>
		public double getProg(int v, bool b3D)
		{
			double s = 0; if (Object.Equals(this.coords, null)) this.coords = this.loadCoords(0);
			for (int i = 1; i <= this.coords.Length; i++)
			{
				if (i > 1) s = s + geometry.getDist(this.coords[i - 1], this.coords[i - 2], b3D);
				if (i == v) break;
			}
			return s;
		}
		/// <summary>
		/// Returns the 1-based vertex whose progressive is within geometry.PREC of prog, or 0. It
		/// reads the coords field as is, so the cache must already be loaded.
		/// </summary>
		public int getVertexByProg(double prog, bool b3D)
		{
			double s = 0;
			for (int i = 1; i <= this.coords.Length; i++)
			{
				if (i > 1) s = s + geometry.getDist(this.coords[i - 1], this.coords[i - 2], b3D);
				if (Math.Abs(prog - s) < geometry.PREC) return i;
			}
			return 0;
		}
		/// <summary>
		/// Walks until the cumulative length first exceeds prog, then moves prog minus the segment
		/// start's progressive along that segment's angle. For (0,0),(3,4),(3,10) and prog 7: at i
		/// = 3 s = 11, pro = 7 − 5 = 2 and the angle is 90°, giving (3,6). Only x and y are set; a
		/// prog at or beyond the full length returns the first vertex.
		/// </summary>
		public point3D getPointByProg(double prog, bool b3D)
		{
			double s = 0;
			for (int i = 1; i <= this.coords.Length; i++)
			{
				if (i > 1) s = s + geometry.getDist(this.coords[i - 1], this.coords[i - 2], b3D);
				if ((s - prog) > 0)
				{
					double pro = prog - getProg(i - 1, b3D);
					point3D pn = new point3D(0, 0);
					double ang = Math.Atan2(this.coords[i - 1].y - this.coords[i - 2].y, this.coords[i - 1].x - this.coords[i - 2].x);
					pn.x = this.coords[i - 2].x + (pro * Math.Cos(ang)); pn.y = this.coords[i - 2].y + (pro * Math.Sin(ang));
					return pn;
				}
			}
			return new point3D(this.coords[0].x, this.coords[0].y, 0);
		}
		/// <summary>
		/// Names start with "I." when the start vertex matches pt and "E." when the end vertex
		/// matches. The start is tested first. Every element must be a csiElement, and each
		/// one's coords cache is reloaded.
		/// </summary>
		public static string[] getConvergentElements(csiObject[] elements, point3D pt, double prec, string excludeName)
		{
			List<string> res = new List<string>();
			if (!Object.Equals(elements, null))
			{
				for (int i = 1; i <= elements.Length; i++)
				{
					csiElement el = (csiElement)elements[i - 1];
					if (!el.Nome.Equals(excludeName))
					{
						el.coords = el.loadCoords(0);
						if (el.coords[0].Equal2D(pt, prec)) res.Add("I." + el.getName());
						else if (el.coords[el.coords.Length - 1].Equal2D(pt, prec)) res.Add("E." + el.getName());
					}
				}
			}
			return res.ToArray();
		}
		/// <summary>
		/// Type code of the vertex objects that showVertex and drawVertex list and draw.
		/// </summary>
		public virtual int getTypeVertex()
		{
			return 154;
		}
		/// <summary>
		/// Creates one vertex object per coordinate, named Nome plus the 1-based position and
		/// linked back through Link and LinkPos. X and Y are the reference point plus the stored
		/// coordinate, divided by 100: rif.x 1000 and x 250 give X = 12.5.
		/// </summary>
		public virtual void makeVertex()
		{
			csiRifInfo rif = this.getRif();
			this.coords = this.loadCoords(0);
			for (int i = 1; i <= this.coords.Length; i++)
			{
				csiVertice vertex = new csiVertice(this.component);
				vertex.createDataRow();
				vertex.setDefault();
				vertex.Tipologia = this.component.getDefaultTipologia(vertex.csiType()).Nome;
				vertex.Link = this.getLink();
				vertex.LinkPos = i.ToString();
				vertex.Nome = this.Nome + "." + i.ToString();
				vertex.X = ((rif.x + this.coords[i - 1].x) / 100.0);
				vertex.Y = ((rif.y + this.coords[i - 1].y) / 100.0);
				this.component.addNewObject(vertex);
			}
		}
		/// <summary>
		/// Opens the list command for the vertex type with a title naming this object.
		/// </summary>
		public virtual void showVertex()
		{
			csiActionCommand ac = new csiActionCommand(this.component, this);
			ac.cmd = 1; ac.ot_type = this.getTypeVertex();
			ac.title = "Vertici di " + this.objectGoodName() + "." + this.Nome;
			this.component.switchCommand(ac);
		}
		/// <summary>
		/// Draws vertex-type objects by index 1..n, where n counts all of them in the component;
		/// with one or none nothing is drawn. bOnlyInternal skips the first and last, so five
		/// objects draw indexes 2 to 4.
		/// </summary>
		public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
		{
			int num = this.component.getDataCount(this.getTypeVertex());
			if (num <= 1) return;
			int inizio = 1, fine = num;
			if (bOnlyInternal)
			{ inizio = 2; fine = num - 1; }
			for (int i = inizio; i <= fine; i++)
			{
				csiVertice ver = (csiVertice)this.component.getObject(this.getTypeVertex(), i);
				ver.draw(mode);
			}
		}
        /// <summary>
        /// Only marks the object for redraw; the overload taking points does the same.
        /// </summary>
        public virtual void OnChangeBasePoint()
        {
            this.UpdateDraw = true;
        }
        /// <summary>
        /// Returns {minX, minY, maxX, maxY} from freshly loaded coords. The ±1e10 seeds mean an
        /// empty outline returns them unchanged, with each minimum above its maximum.
        /// </summary>
        public double[] getBounds()
        {
            double[] bounds = new double[] { 1e10, 1e10, -1e10, -1e10 };
            this.coords = this.loadCoords(0);
            foreach (point3D pt in coords)
            {
                if (pt.x < bounds[0]) bounds[0] = pt.x;
                if (pt.x > bounds[2]) bounds[2] = pt.x;
                if (pt.y < bounds[1]) bounds[1] = pt.y;
                if (pt.y > bounds[3]) bounds[3] = pt.y;
            }
            return bounds;
        }
		public virtual void OnChangeBasePoint(csiDrawMode mode, point3D fromPt, point3D toPt)
		{
			this.UpdateDraw = true;
		}
		#endregion
	
		#region VARIABILI PUBBLICHE MAPPATE
		#region Categoria Generale
        [Description("Nome"), Category(catGenerale)]
        [Position(1, 1, 1), Json(true)]
		public string Nome 
		{
			// The value is stored only when checkPrimaryKey accepts it; otherwise showPrimaryKey
			// is called and the previous name stays.
			set
			{
				if (this.checkPrimaryKey("Nome", value)) this.setVar("Nome", value); else this.showPrimaryKey("Nome");
			}
			get { return this.getVarS("Nome"); } 
		}
		[Description("Stile"), Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string Stile 
		{ 
			get 
			{ 
				// With the style list loaded, the stored value goes through getCheckString with
				// the list's first entry as fallback; before init fills the list the getter
				// returns "(non assegnato)".
				if (_ListofStili != null) return this.getCheckString("Stile", _ListofStili[0]);
				else return "(non assegnato)"; 
			} 
			// Changing style also calls redraw, unlike the other setters here.
			set { this.setVar("Stile", value); redraw(); }
		}
		[Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[TypeConverter(typeof(edsMultilineStringConverter))]
		[Description("Descrizione"), Category(catGenerale)]
		public string Descrizione { get { return this.getVarS("Descrizione"); } set { this.setVar("Descrizione", value); } }
		[Description("Tag"), Category(catGenerale)]
		public string Tag { get { return this.getVarS("Tag"); } set { this.setVar("Tag", value); } }
		[DisplayName("Pioggia")]
		[Description("Pioggia"), Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string Pioggia 
		{ 
			get 
			{
				// Same pattern as Stile against the static rain list, which setDefault resets to
				// the single entry "(non assegnato)" until init reloads it.
				if (_ListofPioggia != null) return this.getCheckString("Pioggia", _ListofPioggia[0]);
				else return "(non assegnato)"; 
			} 
			set { this.setVar("Pioggia", value); }
		}
		[DisplayName("Recapito")]
		[Description("Recapito"), Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		public string Recapito 
		{ 
			get 
			{
				// Same pattern against the static list of type-1001 names, the type setLocation
				// searches for the node nearest the centroid.
				if (_ListofRecapito != null) return this.getCheckString("Recapito", _ListofRecapito[0]);
				else return "(non assegnato)"; 
			} 
			set { this.setVar("Recapito", value); }
		}
		[DisplayName("Infiltrazione")]
		[Description("Modello di infiltrazione"), Category(catGenerale)]
		[TypeConverter(typeof(objStringConverter))]
		[Refresh(true, false, false)]
		public string Infiltrazione 
		{ 
			// The first infiltration model is the default, and getHideProperties compares with
			// that same entry to decide whether the infiltration fields show.
			get { return this.getCheckString("Infiltrazione", SWMM._ListofInfiltrationRD[0]); } 
			set { this.setVar("Infiltrazione", value); } 
		}  
		#endregion

		#region Categoria Dati
		[SdMAttribute(uSdM.mq, uSdM.ftsq)]
		[Editor(typeof(edsCalcObjectEditor), typeof(System.Drawing.Design.UITypeEditor)),Description("Area"), Category(catParametri),TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Area { get { return this.getVarD("Area"); } set { this.setVar("Area", value); } }
		[DisplayName("Coefficiente di afflusso")]
		[Description("Coefficiente di afflusso"), Category(catParametri),TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Phi { get { return this.getVarD("Phi"); } set { this.setVar("Phi", value); } }
		[Range("[0;100]")]
		[DisplayName("Volume piccoli invasi")]
		[Description("Volume piccoli invasi [mc/ha]\r\nParametro utilizzato con i metodi di invaso/Iannelli")]
		[Category(catParametri),TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Position(-1, -1, 0)]
		public double Wp { get { return this.getVarD("Wp"); } set { this.setVarRange("Wp", value); } }
		[Range("[0;60]")]
		[DisplayName("Tempo di ruscellamento")]
		[Description("Tempo di ruscellamento [min]\r\nParametro utilizzato con i metodi cinematici/corrivazione")]
		[Category(catParametri)]
		[Position(-1, -1, 0)]
		public int Tr { get { return this.getVarI("Tr"); } set { this.setVarRange("Tr", value); } }
		[SdMAttribute(uSdM.m, uSdM.ft)]
		[Description("Larghezza"), Category(catParametri),TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Larghezza { get { return this.getVarD("Larghezza"); } set { this.setVar("Larghezza", value); } }
		[DisplayName("Pendenza %")]
		[Description("Pendenza media del bacino in %"), Category(catParametri)]
		public double Pendenza { get { return this.getVarD("Pendenza"); } set { this.setVar("Pendenza", value); } }
		[DisplayName("% Area impermeabile")]
		[Description("Percentuale di area impermeabile %"), Category(catParametri),TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double PercAreaImp { get { return this.getVarD("PercAreaImp"); } set { this.setVar("PercAreaImp", value); } }
		[DisplayName("Scabrezza area impermeabile")]
		[Description("Coeff. di scabrezza (Manning) per le aree impermeabili"), Category(catParametri)]
		public double KImp { get { return this.getVarD("KImp"); } set { this.setVar("KImp", value); } }
		[DisplayName("Scabrezza area permeabile")]
		[Description("Coeff. di scabrezza (Manning) per le aree permeabili"), Category(catParametri)]
		public double KPerm { get { return this.getVarD("KPerm"); } set { this.setVar("KPerm", value); } }
		[SdMAttribute(uSdM.mm, uSdM.inch)]
		[DisplayName("Profondità depressione impermeabile")]
		[Description("Profondità della depressione nelle aree impermeabili"), Category(catParametri)]
		public double DImp { get { return this.getVarD("DImp"); } set { this.setVar("DImp", value); } }
		[SdMAttribute(uSdM.mm, uSdM.inch)]
		[DisplayName("Profondità depressione permeabile")]
		[Description("Profondità della depressione nelle aree permeabili"), Category(catParametri)]
		public double DPerm { get { return this.getVarD("DPerm"); } set { this.setVar("DPerm", value); } }
		[DisplayName("% area impermeabile senza depressioni")]
		[Description("% dell'area impermeabile senza depressioni"), Category(catParametri)]
		public double ZDImp { get { return this.getVarD("ZDImp"); } set { this.setVar("ZDImp", value); } }
		#endregion
		
		#region Categoria Parametri dell'infiltrazione Horton
		[DisplayName("Infiltrazione iniziale")]
		[Description("Infiltrazione iniziale"), Category(catHorton)]
		public double InfilIni { get { return this.getVarD("InfilIni"); } set { this.setVar("InfilIni", value); } }
		[DisplayName("Infiltrazione finale")]
		[Description("Infiltrazione finale alla saturazione"), Category(catHorton)]
		public double InfilEnd { get { return this.getVarD("InfilEnd"); } set { this.setVar("InfilEnd", value); } }
		[DisplayName("Decadimento")]
		[Description("Costante di decadimento"), Category(catHorton)]
		public double KDecay { get { return this.getVarD("KDecay"); } set { this.setVar("KDecay", value); } }
		[DisplayName("Giorni di tempo asciutto")]
		[Description("Giorni di tempo asciutto"), Category(catHorton)]
		public double DryTime { get { return this.getVarD("DryTime"); } set { this.setVar("DryTime", value); } }
		[DisplayName("Volume massimo")]
		[Description("Volume massimo di infiltrazione"), Category(catHorton)]
		public double InfilMaxVol { get { return this.getVarD("InfilMaxVol"); } set { this.setVar("InfilMaxVol", value); } }
		#endregion

        #region Categoria geometria
		[SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Coordinate"), Category("C) Geometria")]
        [Position(0, 1, 0), Extended(true), Json(true)]
		public point3D[] Coordinate 
        { 
            // Read-only view that parses the variable on each read and leaves the coords cache
            // untouched.
            get { return this.loadCoords(0); }
        }
        #endregion

		#region Categoria Risultati
		[SdMAttribute(uSdM.mm, uSdM.inch)]
		[DisplayName("Pioggia")]
		[Description("Pioggia caduta"), Category(catRisultati)]
		public double ResPioggia { get { return this.getVarD("ResPioggia"); } set { this.setVar("ResPioggia", value); } }
		[SdMAttribute(uSdM.mm, uSdM.inch)]
		[DisplayName("Deflusso")]
		[Description("Deflusso"), Category(catRisultati)]
		public double ResDeflusso { get { return this.getVarD("ResDeflusso"); } set { this.setVar("ResDeflusso", value); } }
		[SdMAttribute(uSdM.mm, uSdM.inch)]
		[DisplayName("Infiltrazione")]
		[Description("Infiltrazione"), Category(catRisultati)]
		public double ResInfiltrazione { get { return this.getVarD("ResInfiltrazione"); } set { this.setVar("ResInfiltrazione", value); } }
		[SdMAttribute(uSdM.mm, uSdM.inch)]
		[DisplayName("Evaporazione")]
		[Description("Evaporazione"), Category(catRisultati)]
		public double ResEvaporazione { get { return this.getVarD("ResEvaporazione"); } set { this.setVar("ResEvaporazione", value); } }
		#endregion
		#endregion

		/// <summary>
		/// Supplies drop-down values by property name from the static lists, so the choices reflect
		/// the latest init; exclusive values block free typing, and any other property name gets
		/// null.
		/// </summary>
		private class objStringConverter : StringConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true; //Nel caso che la proprietà abbia nome Pioggia li metto a disposizione la lista in tabella tipologie
			}
			// Siccome il valore è stringa indico se tra i valori standard è consentito un valore diverso
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true; //True il valore non può essere modificato a mano altrimenti dovrebbe anche verificare se corrisponde ad un id tabella corretto
			}
			public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				if (context.PropertyDescriptor.Name.Equals("Pioggia")) return new TypeConverter.StandardValuesCollection(_ListofPioggia);
				else if (context.PropertyDescriptor.Name.Equals("Recapito")) return new TypeConverter.StandardValuesCollection(_ListofRecapito);
				else if (context.PropertyDescriptor.Name.Equals("Stile")) return new TypeConverter.StandardValuesCollection(_ListofStili);
				else if (context.PropertyDescriptor.Name.Equals("Infiltrazione")) return new TypeConverter.StandardValuesCollection(SWMM._ListofInfiltrationRD);
				else return null;
			}
		}
	}
}
