/*
 * Models a polyline element whose vertex z values act as depths below the Z that territorio
 * returns. Elevations (Qini, Qend, pendenza, Dislivello) are derived from that difference and
 * pushed back into the vertices through onQini, onQend, onPendenza and the initQuote methods.
 * Creation runs in order: newGraphObject queues a command and marks the request as a query, then
 * setLocation stores the coordinates for the draw mode and, for that query, prompts for
 * elevations. getCommands builds the context menu keyed by title, and ExecuteAction resolves the
 * clicked action back to a title to run profile, section, alignment and road-layout operations.
 * Static fields (territorio, rif, strLen, strNpunti, the vertex display settings) are shared by
 * every instance, and the coords field is a lazily loaded cache that many methods overwrite, so
 * geometry changes must be written back with saveCoords.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Security;

namespace selbeZa
{
	#region Class csiEMTransporto
	/// <summary>
	/// Base for linear elements. The virtual hooks (getTipiOrigine, getTipiRecapito,
	/// getTipoElementiInterni, getTipoElementiEsterni, getNumSalti, getSalto, getPozzetti) return
	/// empty lists or zero here, so internal elements, endpoint snapping and drops only take effect
	/// when a derived type overrides them.
	/// </summary>
	public class csiEMTrasporto : csiDistributionElement,ICsiPolyline,ICsiObject
	{
        /// <summary>
        /// Read by getCommands: only when this is true, and the configuration key View3D.Disable is
        /// not set, is the "Disegna 3D" command offered.
        /// </summary>
        public static bool bDisegna3D;
        public csiSezioneTracciato sezioneTracciato;
        public const string catDatiSimul = "S.1) Dati Simulazione";
        public const string catRisultatiSimul = "S.2) Risultati Simulazione";
        public const string catBilancioSimul = "S.3) Bilancio Simulazione";
        public int curPoint;
        public double[] _affondamenti;
        /// <summary>
        /// Filled by onRemoving with the external elements of one type at a time; after that loop
        /// it holds only the last type's result.
        /// </summary>
        public csiObject[] elemEsterni;
        /// <summary>
        /// Cache of linked internal objects. draw and removeFromDraw fill it only when it is null;
        /// checkElementiInterni keeps any earlier value when it finds nothing; onRemoving and
        /// onExpandVertex overwrite it per type, so it can end up holding a single type's list.
        /// </summary>
        public csiObject[] elemInterni;
        /// <summary>
        /// When set, drawProfilo takes the pen colour and style for each profile line (fondo,
        /// cielo, asse, hu, hc) from it instead of keeping the view's current pen.
        /// </summary>
        public csiProfilo.ViewOption profiloViewOptions;
        /// <summary>
        /// Written by drawProfilo: the profile vertices already converted to view coordinates,
        /// including the extra points added at drops and pozzetti.
        /// </summary>
        public point3D[] rifcoords;
        /// <summary>
        /// Switches on the Origine/Recapito logic: list-validated getters, the checks in getCheck,
        /// endpoint snapping in setLocation and swapping in invertVertex. Nothing in this class
        /// sets it.
        /// </summary>
        protected bool bImpianti;

        public csiEMTrasporto(csiComponent component)
            : base(component)
		{
        }

        public csiEMTrasporto(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>
        /// Only the bInit overload runs init, and so binds the shared territorio; objects built
        /// with the other constructors rely on an earlier init or initStatic cycle.
        /// </summary>
        public csiEMTrasporto(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit)
            {
                init();
            }
        }
        //#####################################################################

        public override void init()
        {
            // Runs the base initialisation first, then rebinds the shared territorio reference.
            base.init();

            // The cached territorio is reused until the active file name changes; a new project
            // file makes every instance fetch the territorio of that project on its next init.
            if (territorio == null || !_fileNamePrjTerritorio.Equals(component.getActiveFileName(0)))
            {
                // Takes the Territorio object at index 1 of the component; the static field then
                // serves all instances.
                territorio = (csiTerritorio)component.getObject((int)uTipoElemento.Territorio, 1);
                _fileNamePrjTerritorio = component.getActiveFileName(0);
            }
        }
        //############################################################################
        public override void initStatic()
        {
            // Clears both shared caches so the next init and draw reload territorio and rif
            // instead of using objects from a previous project.
            territorio = null;
            rif = null;
        }
        //############################################################################
        public override object getDefaultClass(string tipo)
        {
            // Maps the two property names to the class paths of their lookup tables; any other
            // name falls through to the base mapping.
            if (tipo.Equals("TipologiaScavo"))
            {
                return "Territorio.sezioniscavo";
            }
            if (tipo.Equals("Terreno"))
            {
                return "Territorio.terreni";
            }
            return base.getDefaultClass(tipo);
        }
        //############################################################################
        public override void setDefault()
        {
            // The new object first takes the base defaults, then copies the template object of the
            // same csiType, and only then gets the next free name, so the copied name is replaced.
            base.setDefault();
            copyFrom(component.getObject(csiType()));
            Nome = component.getNextName(csiType(), "");
       }
        //#####################################################################
        public static csiRifInfo rif = null;
        public static csiTerritorio territorio = null;
        /// <summary>
        /// Name of the file for which territorio was loaded; init compares it with the active file
        /// name.
        /// </summary>
        public static string _fileNamePrjTerritorio = "";
        /// <summary>
        /// Shared vertex display switch; draw copies it from the view options of a matching view,
        /// and getViewOptionObject seeds new option objects with it.
        /// </summary>
        public static bool bVisualizzaVertici = false;
        /// <summary>
        /// Style name given to the vertex markers built by makeVertex; updated from the view
        /// options in draw.
        /// </summary>
        public static string StileVertice = "StileVertice";

        /// <summary>
        /// Section width and points per side kept as strings so that the last values typed in
        /// makeSezioni or addSezione become the defaults of the next prompt, for every instance.
        /// </summary>
        public static string strLen = "20";
        public static string strNpunti = "2";
        public static bool bLengthAutom = true;
        public static bool bPendAutom = true;
        /// <summary>
        /// Plan tolerance used to match notes in getNota, to snap a click to a vertex in "Disegna
        /// sezione", and passed to the split helper in splitByProg.
        /// </summary>
        public static double tolleranzaXYselezione = 1;
        public static double tolleranzaXYcalcolo = 0.1;
        /// <summary>
        /// Set by drawProfilo whenever the CAD view is showing a Profilo object.
        /// </summary>
        public static csiProfilo currentProfilo = null;
        //############################################################################
        public override string objectName()
		{
			return "EMTrasporto";
		}
		//############################################################################
		public override int csiType()
		{
			return (int)uTipoElemento.EMTrasporto;
		}
        //############################################################################
        public override int csiParent()
        {
            return (int)uTipoElemento.Territorio;
        }
        //############################################################################
        public override string[] csiParentRelation()
        {
            return new string[] { "$ID", "1" };
        }
        //############################################################################
        public virtual string getSezioneTipo()
        {
            // Section type passed to every section created by makeSezioni, addSezione and
            // addSezioneTracciato; the base value is an empty string.
            return "";
        }
        //############################################################################
        public override string getGeometryType(string viewtype)
        {
            // These five view names give "lineare"; any other name gives an empty string. draw
            // asks for "pianta" to decide whether to try createConnessioni.
            if (viewtype.Equals("pianta") ||
                viewtype.Equals("profilo") ||
                viewtype.Equals("schema") ||
                viewtype.Equals("mappa") ||
                viewtype.Equals("3D"))
            {
                return "lineare";
            }
            return "";
        }
        //############################################################################
        public override string[] getNewObjectList(int drawmode)
        {
            // Plan mode (drawmode 0) also offers the two polyline imports. These titles are
            // matched elsewhere: newGraphObject and setLocation test the "Crea da polilinee"
            // prefix and the exact titles, and setLocation looks for "3D", so the strings must
            // stay in step.
            if (drawmode == 0)
            {
                return new string[] { "Crea con quota iniziale e pendenza", "Crea con quota iniziale e finale", "Crea parallela al terreno", "Crea da polilinee", "Crea da polilinee 3D" };
            }
            return new string[] { "Crea con quota iniziale e pendenza", "Crea con quota iniziale e finale", "Crea parallela al terreno" };
        }
        //############################################################################
        public override object getViewOptionObject(IEdsView view)
        {
            // The option object starts from the shared vertex flag; draw later copies the edited
            // values back into the static fields.
            return new csiViewOption() { VisualizzaVerticiInterni = bVisualizzaVertici };
        }
        //############################################################################
        public static string[] _ListofOrigini = null;
        public static string[] _ListofRecapiti = null;

        /// <summary>
        /// Type converter that gives the Origine and Recapito properties an exclusive dropdown, so
        /// the grid offers only listed values.
        /// </summary>
        private class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            //##########################################################################
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            //##########################################################################
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The choice depends on the property name; any other property gets null instead of
                // a collection.
                if (context.PropertyDescriptor.Name == "Origine")
                {
                    return new StandardValuesCollection(csiEMTrasporto._ListofOrigini);
                }
                if (context.PropertyDescriptor.Name == "Recapito")
                {
                    return new StandardValuesCollection(csiEMTrasporto._ListofRecapiti);
                }
                return null;
            }
        }

        //############################################################################
        public bool bRecalcQuote = true;

        #region Topologia

        [SdM(uSdM.m, uSdM.ft)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        [Category("C) Geometria")]
        public double Lunghezza
        {
            // Computed from the polyline on each read and passed through setVarD, so the displayed
            // length follows every geometry edit.
            get { return setVarD("Lunghezza", getLunghezza(false)); }
        }
        //############################################################################
        [Description("Origine")]
        [Category("B) Posizione")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Origine
        {
            set { setVar("Origine", value); }
            get
            {
                // With bImpianti on and a list loaded, a stored value that is not in the list is
                // overwritten with the first list entry, so reading this property can change the
                // data. Example: stored "N9", list {"N1","N2"} gives "N1", which is saved.
                string val = getVarS("Origine");
                if (bImpianti)
                {
                    if (_ListofOrigini == null)
                    {
                        return val;
                    }
                    if (!ExtStrings.existsString(val, _ListofOrigini))
                    {
                        setVar("Origine", _ListofOrigini[0]);
                        return _ListofOrigini[0];
                    }
                }
                return val;
            }
        }
        //############################################################################
        [Description("Recapito")]
        [Category("B) Posizione")]
        [Position(-1, -1, 0)]
        [TypeConverter(typeof(objStringConverter))]
        public string Recapito
        {
            set { setVar("Recapito", value); }
            get
            {
                // Same rule as Origine, against the Recapito list: an unlisted stored value is
                // replaced by the first entry and written back.
                string val = getVarS("Recapito");

                if (bImpianti)
                {
                    if (_ListofRecapiti == null)
                    {
                        return val;
                    }
                    if (!ExtStrings.existsString(val, _ListofRecapiti))
                    {
                        setVar("Recapito", _ListofRecapiti[0]);
                        return _ListofRecapiti[0];
                    }
                }
                return val;
            }
        }
        //############################################################################
        [DisplayName("Quota iniziale")]
        [Description("Quota iniziale [m.s.l.m]")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qini
        {
            set 
            { 
                // The value is stored first, then onQini shifts the vertex depths so that
                // territorio Z minus depth at the first vertex equals the new value, and only then
                // are the views refreshed and redrawn.
                setVar("Qini", value);
                onQini(value);
                refresh();
                redraw();
            }
            get 
            { 
                // The displayed value is recomputed from territorio and the first vertex depth on
                // every read, so a stored value that no longer matches the geometry is replaced.
                return setVarD("Qini", getQini()); 
            }
        }
        //############################################################################
        [DisplayName("Quota finale")]
        [Description("Quota finale [m.s.l.m]")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qend
        {
            set 
            { 
                // onQend turns the new end value back into a start value using the current
                // pendenza and length, so the slope is kept and the whole line shifts.
                setVar("Qend", value);
                onQend(value);
                refresh();
                redraw();
            }
            get 
            { 
                // Like Qini, recomputed from geometry on each read; getQend also subtracts the
                // drops up to the last vertex.
                return setVarD("Qend", getQend());
            }
        }
        //############################################################################
        [DisplayName("Pendenza media")]
        [Description("Pendenza media dell'elemento tra i due estremi [%]")]
        [Category("C) Geometria")]
        [Decimal(4)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double pendenza
        {
            set 
            { 
                // Stored first, because onPendenza reads the new value while it recomputes the
                // depths from the first vertex.
                setVar("pendenza", value);
                onPendenza();
            }
            get { return getVarD("pendenza"); }
        }
        //############################################################################
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Dislivello")]
        [Description("Dislivello")]
        [Category("C) Geometria")]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Dislivello
        {
            // End minus start elevation. Example: Qini 100.0 and Qend 98.5 give -1.5.
            get { return setVarD("Dislivello", getQend() - getQini()); }
        }
        //############################################################################
        [Browsable(false)]
        [FilterColor(true)]
        public int Verifica
        {
            get { return getVarI("Verifica"); }
        }
        #endregion Topologia
        //############################################################################
        #region Metodi
        public override csiCheck getCheck(checkMode mode)
        {
            // The base check runs first, and any failure there is returned unchanged.
            csiCheck base_chk = base.getCheck(mode);
            if (!base_chk.bResult)
            {
                return base_chk;
            }
            if (bImpianti)
            {
                // The Origine/Recapito rules run only in verify mode and only for bImpianti
                // elements; other modes pass. The checks run in this order, so a missing Origine
                // is reported before a missing Recapito.
                if (mode == checkMode.verify)
                {
                    if (Origine.Equals("") || Origine.Equals("(non assegnato)"))
                    {
                        return csiCheck.getFalse("Origine mancante");
                    }
                }
                if (mode == checkMode.verify)
                {
                    if (Recapito.Equals("") || Recapito.Equals("(non assegnato)"))
                    {
                        return csiCheck.getFalse("Recapito mancante");
                    }
                }
                if (mode == checkMode.verify)
                {
                    // Example: Origine "N1" and Recapito "N1" fail with "Origine e recapito
                    // coincidono", even though both are assigned.
                    if (Origine.Equals(Recapito))
                    {
                        return csiCheck.getFalse("Origine e recapito coincidono");
                    }
                }
            }
            return csiCheck.getTrue();
        }
		//############################################################################
		public override void copyFrom(csiObject csiObj)
		{
			base.copyFrom(csiObj);
			// The argument must be a csiEMTrasporto: the as-cast gives null for any other type,
			// and the next line would then throw.
			csiEMTrasporto emt = csiObj as csiEMTrasporto;
            Tipologia = emt.Tipologia;
		}
        //############################################################################
        public override csiRifInfo getRif()
        {
            // Returns a fixed reference built from constant arguments, whatever the position;
            // setLocation subtracts its x and y from every input point, and makeVertex adds them
            // back.
            return new csiRifInfo(0, 0, 0, 1, 0);
        }
        //############################################################################
        public override csiRifInfo getRif(double x, double y)
        {
            return new csiRifInfo(0, 0, 0, 1, 0);
        }
        //############################################################################
        public override string[] getHideProperties()
        {
            // Position fields are hidden for every extension; Piano stays visible only for the
            // "reflux" and "meteor" extensions.
            List<string> props = new List<string>(base.getHideProperties());
            props.AddRange(new string[] { "X", "Y", "Z", "rotZ" });
            if (!getExt().Equals("reflux") && !getExt().Equals("meteor"))
            {
                props.Add("Piano");
            }
            return props.ToArray();
        }
        //############################################################################
        public override bool isGis()
        {
            // Georeferenced only when the application enables GIS for this extension and the
            // component itself can be georeferenced.
            return csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component);
        }
		//#########################################################################
		public virtual void checkElementiInterni()
		{
            // Collects the objects of every internal type whose Link equals this element's link.
            // When nothing is found, elemInterni keeps whatever it held before.
            List<int> lst = getTipoElementiInterni();
            if (lst.Count > 0)
            {
                List<csiObject> objs = new List<csiObject>();
                for (int i = 1; i <= lst.Count; i++)
                {
                    csiObject[] objList = component.getObjects(lst[i - 1], "Link", getLink());
                    if (objList != null) objs.AddRange(objList);
                }
                if (objs.Count > 0) elemInterni = objs.ToArray();
            }
		}
		//#########################################################################
		public void makeElementiInterni()
		{
			// Empties the L table first, then adds each linked object of every internal type to it
			// through csiProduct.add; every object found must be a csiProduct, or the cast throws.
			component.clearData((int)uTipoElemento.L);
			List<int> lst = getTipoElementiInterni();
			if (lst.Count > 0)
			{
				for (int i = 1; i <= lst.Count; i++)
				{
					csiObject[] objList = component.getObjects(lst[i - 1], "Link", getLink());
                    if (objList != null)
                    {
                        foreach (csiObject obj in objList)
                        {
                            csiProduct.add(component, (csiProduct)obj);
                        }
                    }
				}
			}
		}
		//#########################################################################
		public csiObject[] getElementiInterni(csiDrawMode mode)
		{
			// Objects of a type are included unless the view's access record for that child type
			// has bDrawShow turned off; a missing access record counts as shown.
			csiObject view = component.getDrawObject(mode.view);
			if (view != null)
			{
				List<int> tipi = getTipoElementiInterni();
				if (tipi.Count > 0)
				{
					List<csiObject> objLista = new List<csiObject>();
                    csiObject[] objs = null;
					for (int i = 1; i <= tipi.Count; i++)
					{
						bool bShow = true;
						csiObjectAccess ca = component.getAccessChildObject(view.csiType(), tipi[i - 1]);
						if (!Equals(ca, null)) bShow = ca.bDrawShow;
						if (bShow)
						{
                            objs = component.getObjects(tipi[i - 1], "Link", getLink());
							if (!Equals(objs, null)) objLista.AddRange(objs);
						}
					}
					if (objLista.Count > 0) return objLista.ToArray();
				}
			}
			// null covers all the empty cases: no draw object, no internal types, or no linked
			// objects.
			return null;
		}
		//#########################################################################
		public point3D getPointByProg(double prog,bool b3D)
		{
			// Position along the straight line from the first to the last plan vertex, not along
			// the polyline path. The height starts at getQini and rises by prog*pendenza/100, so
			// prog 10 with pendenza 2 and Qini 100 gives z 100.2. With fewer than two vertices it
			// returns null.
			point3D[] points = loadCoords(0);
			if (points == null || points.Length < 2)
			{
				return null;
			}

			int npts = points.Length;
			double angle = geometry.calcAngle(points[0].x, points[0].y, points[npts - 1].x, points[npts - 1].y);
			double Z0=getQini();
			return new point3D(points[0].x + prog * Math.Cos(angle), points[0].y + prog * Math.Sin(angle), Z0 + prog * pendenza / 100.0);
		}
        //############################################################################
		//geometria
        public virtual double getZini()
        {
            // Default depth used by setLocation for polyline imports without usable Z and by the
            // fallback initQuote call.
            return 1.0;
        }
        //############################################################################
        public virtual double getDeltaZ()
        {
            // Step in z used by "Sposta su" and "Sposta giù"; each click changes every vertex
            // depth by this amount.
            return 0.1;
        }
        //############################################################################
#endregion Metodi

        public override void updateObjByGIS()
        {
            csiGeoreferenziazione.updateObjByGIS(component,  this, coords);
        }
        //############################################################################
        public override void updateObjByCAD()
        {
            csiGeoreferenziazione.updateObjByCAD(component,  this, coords);
        }
        //############################################################################
        public override bool useTags()
        {
            return true;
        }
        //############################################################################
        /// <summary>  Creazione di un oggetto </summary>
        public override bool newGraphObject(csiNewObjectRequest req)
        {

            // Two paths. A "Crea da polilinee" request is handed over as a newObject command. Any
            // other request prepares a template object with defaults, marks the request as a query
            // and queues a newGraphObject command, which later leads to setLocation.
            csiActionCommand cCmd;

            // The prefix covers both polyline titles, the 2D and the 3D one.
            if (req != null && req.query.StartsWith("Crea da polilinee"))
            {
                cCmd = new csiActionCommand();
                cCmd.cmd = (int)uFunzioniPerOggetto.newObject;
                cCmd.target = req.view;
                cCmd.ot_type = csiType();
                cCmd.component = component;
                cCmd.ot_type = csiType();
                cCmd.req = req;
                // A non-null result from switchCommand is reported as false; a null result as
                // true.
                if (component.switchCommand(req.view, cCmd) != null)
                {
                    return false;
                }
                return true;
            }

            cCmd = new csiActionCommand();
            cCmd.cmd = (int)uFunzioniPerOggetto.newGraphObject;
            cCmd.target = req.view;
            //copio la forma standard
            cCmd.csiObj = component.getObject(csiType(), (int)uSystemObject.default_obj);
            // Only this path reads req.view and sets req.bQuery without a null check, so req must
            // be non-null here.
            cCmd.csiObj.createDataRow();
            cCmd.csiObj.setDefault();
            // A template without a real Tipologia ("(non assegnato)" or "0") gets the component's
            // default Tipologia for this type; if there is none the value is left as it is.
            if (cCmd.csiObj.getVarS("Tipologia").Equals("(non assegnato)") || cCmd.csiObj.getVarS("Tipologia").Equals("0"))
            {
                csiTipologia t=component.getDefaultTipologia(csiType());
                string s = "";
                if (t != null)
                {
                    s = t.Nome;
                    cCmd.csiObj.setVar("Tipologia", s);
                }
            }
            // Fills the style of this instance, not of the template object, with the object name
            // when it is empty or unassigned.
            if (this.Stile.Equals("") || Stile.Equals("(non assegnato)"))
            {
                this.Stile = objectName();
            }
            // A zero slope on the template is replaced by 1, so a new element never starts flat.
            if (cCmd.csiObj.getVarD("pendenza") == 0.0)
            {
                cCmd.csiObj.setVar("pendenza", 1);
            }
            cCmd.ot_type = csiType();
            cCmd.component = component;
            // Setting bQuery is what makes setLocation read req.query and prompt for elevations.
            req.bQuery = true;
            cCmd.req = req;
            req.ac = cCmd;

            // Stores the request in a static field of csiProduct, where it is shared with the rest
            // of the creation flow.
            csiProduct.req = req; //####################################################
            if (cCmd != null && cCmd.csiObj != null)
            {
                cCmd.csiObj.onBeforeGraphCreate(req);
            }

            // onBeforeGraphCreate runs before the command is switched and onAfterGraphCreate after
            // it, on both outcomes; only the return value differs.
            if (component.switchCommand(req.view, cCmd) != null)
            {
                if (cCmd != null && cCmd.csiObj != null)
                {
                    cCmd.csiObj.onAfterGraphCreate(req);
                }
                return false;
            }
            if (cCmd != null && cCmd.csiObj != null)
            {
                cCmd.csiObj.onAfterGraphCreate(req);
            }
            return true;
        }
        //############################################################################
        public override bool setLocation(csiDrawMode mode, double[] X, double[] Y, double[] Z, ref  csiNewObjectRequest req, int index)
        {
			// Converts the picked points into stored vertices for the draw mode. Every x and y is
			// made relative by subtracting the reference from getRif. Plan and GIS modes (0 and
			// 10) also set elevations, mode 4 stores flat points, and profile mode 2 turns the
			// profile picks into depths.
			point3D[] points = null;
			csiObject viewCurrent = component.getDrawObject(mode.view);
			csiRifInfo rifObj = getRif();
			// Picking in a Piano view also assigns this element to that Piano by name.
			if (mode.drawmode == 0||mode.drawmode==10)
			{
				if (viewCurrent.csiType() == (int)uTipoElemento.Piano) Piano= viewCurrent.getName();
				double Zi = getZini();
				points = new point3D[X.Length];
                double accumZ=0;
                // The Z values are summed only to see whether any were supplied; an all-zero Z
                // array is handled as if no Z had been given.
                if(Z!=null) foreach (double zi in Z) accumZ += zi;

                if (req!=null && req.bQuery && req.query.StartsWith("Crea da polilinee"))
				{
                    // 3D import: each vertex depth is its Z minus the territorio Z at that point.
                    // Example: Z 98.0 over territorio 100.0 gives -2.0. rifObj.z is reused as
                    // scratch for that territorio value on every pass.
                    if(Z!=null && accumZ != 0 && req.query.Contains("3D") && territorio != null)
                    {
				        for (int i = 1; i <= X.Length; i++)
				        {
                            rifObj.z = territorio.getZ(X[i - 1] - rifObj.x, Y[i - 1] - rifObj.y, uSdM.m, false);
                            points[i - 1] = new point3D(X[i - 1] - rifObj.x, Y[i - 1] - rifObj.y, Z[i - 1] - rifObj.z);
    					}
				        saveCoords(mode.drawmode, points);
                    }
                    else
                    {
                        // Without usable Z, or with the 2D import, every vertex gets the default
                        // depth from getZini.
                        for (int i = 1; i <= X.Length; i++)
                        {
                            points[i - 1] = new point3D(X[i - 1] - rifObj.x, Y[i - 1] - rifObj.y, Zi);
                        }
                        saveCoords(mode.drawmode, points);
					}
				}
				else{
					// Interactive creation: the points are stored flat at z 0 and then given
					// elevations by the prompt matching req.query.
					for (int i=1;i<=X.Length;i++)
					{
						points[i-1]=new point3D(X[i-1]- rifObj.x,Y[i-1]- rifObj.y,0);
					}
					saveCoords(mode.drawmode,points);
					// Georeferencing is kept in step: in mode 0 updateObjByCAD runs only when
					// isGis is true; in mode 10 updateObjByGIS always runs.
					if (mode.drawmode == 0)
					{
						if (isGis()) csiGeoreferenziazione.updateObjByCAD(component, this, points);
					}
					else if (mode.drawmode == 10)
					{
						csiGeoreferenziazione.updateObjByGIS(component, this, points);
					}

					if (req!=null && req.bQuery && req.query.Equals("Crea con quota iniziale e pendenza"))
					{
						// An empty answer to either prompt skips initQuoteIP, so the vertices keep
						// z 0.
						string sQini = csiActionCommand.getInputNumber(component,this,"Quota iniziale","","0",300);
                        string sPend = csiActionCommand.getInputNumber(component, this, "Pendenza[%]", "", "0", 300);
						if (!sQini.Equals("") && !sPend.Equals(""))
						{
							double Qini=ExtConvert.ToDouble(sQini);
							double Pend = ExtConvert.ToDouble(sPend);
							this.initQuoteIP(Qini,Pend);
						}
					}
					else if (req!=null && req.bQuery && req.query.Equals("Crea con quota iniziale e finale"))
					{
						string sQini = csiActionCommand.getInputNumber(component,this,"Quota iniziale","","0",200);
						string sQend = csiActionCommand.getInputNumber(component,this,"Quota finale","","0",200);
						if (!sQini.Equals("") && !sQend.Equals(""))
						{
							double Qini=ExtConvert.ToDouble(sQini);
							double Qend=ExtConvert.ToDouble(sQend);
							// Example: Qini 100 and Qend 99 on a 50 m element give a slope of 2
							// and depths that follow a line falling by 1.
							this.initQuoteIF(Qini,Qend);
						}
					}
					else if (req!=null && req.bQuery && req.query.Equals("Crea parallela al terreno"))
					{
						// Default 1. initQuotePA gives every vertex this same depth, so the
						// element runs parallel to territorio.
						string sAff = csiActionCommand.getInputNumber(component,this,"Affondamento","","1",200);
						if (!sAff.Equals(""))
						{
							double Aff=ExtConvert.ToDouble(sAff);
							this.initQuotePA(Aff);
						}
					}
					else initQuote(Zi);
				}
			}
			else if (mode.drawmode == 4)
			{
				// Mode 4 stores only plan positions with z 0 and sets no elevations.
				points = new point3D[X.Length];
				for (int i = 1; i <= X.Length; i++)
				{
					points[i - 1] = new point3D(X[i - 1] - rifObj.x, Y[i - 1] - rifObj.y, 0);
				}
				saveCoords(mode.drawmode,points);
			}
			else if (mode.drawmode == 2)
			{
				// Profile editing: each picked Y is converted back through invPrfY, and the depth
				// is territorio Z minus that value, shifted by getOffsetQuota for the tooltip
				// label. Example: territorio 120.0, profile value 117.5 gives 2.5; with a "fondo"
				// label and Larghezza 0.6 it becomes 1.9. territorio must be set here.
				csiProfilo prf = (csiProfilo)component.getDrawObject(mode.view);
				if (prf != null)
				{
					points = loadCoords(mode.drawmode);
					double L = this.getLunghezza(mode.drawmode);
					double Qi = 0;
					double Qf = 0;

					for (int i = 1; i <= X.Length; i++)
					{
						double Zterreno = territorio.getZ(points[i - 1].x, points[i - 1].y, uSdM.m, false);
						double Yprofilo = prf.invPrfY(Y[i - 1]);
                        double Zfondo = Zterreno-Yprofilo;

                        Zfondo += getOffsetQuota(mode.tooltip, uSdM_L.m);
						
                        coords[i - 1].z = Zfondo;
						// The first and last profile values become Qini and Qend, and the slope is
						// recomputed with calc_pendenza_media over the plan length.
						if (i == 1) 
						{
							Qi = Yprofilo;
						}
						else if (i == X.Length)
						{
							Qf = Yprofilo;
						}

					}
					this.saveCoords(mode.drawmode, points);
					this.setVar("pendenza", calc_pendenza_media(points, L));
					this.setVar("Qini", Qi);
					this.setVar("Qend", Qf);
				}
			}
            // Endpoint snapping: the first vertex gets the nearest element of the Origine types
            // and the last vertex the nearest of the Recapito types. With the empty base lists
            // getNearestElem returns null and nothing is assigned.
            if (bImpianti || csiParser.resolveB(component, "Acquedotto.usaNodi") || csiParser.resolveB(component, "Fognatura.usaNodi"))
            {
                points = loadCoords(mode.drawmode);
                if (points != null && points.Length >= 2)
                {
                    csiProduct prod = getNearestElem(mode.drawmode,getTipiOrigine().ToArray(), points[0].x, points[0].y);
                    if (prod != null) Origine = prod.getLinkName();

                    prod = getNearestElem(mode.drawmode, getTipiRecapito().ToArray(), points[coords.Length - 1].x, points[coords.Length - 1].y);
                    if (prod != null) Recapito = prod.getLinkName();
                }
            }
            // Every path reports success.
            return true;
		}
        //############################################################################
		public void inserisciElemento(csiElementoInterno elem, int iVertice)
		{
			// Attaches the element to this one by link and records the vertex number as plain text
			// in LinkPos.
			elem.Link = getLink();
            elem.LinkPos = iVertice.ToString();
		}
        //############################################################################
        public virtual csiProduct splitByProg(csiDrawMode mode, double prog, double PREC)
        {
            // The split itself is done by csiRappresentazioneMultiLinea with the shared selection
            // tolerance; the rest moves the internal elements that now lie on the new piece. L, nv
            // and nvNew are read after the split, so they describe the shortened element and the
            // new one.
            csiProduct newElem = csiRappresentazioneMultiLinea.splitByProg(this, mode, prog, tolleranzaXYselezione);
            if (newElem != null)
            {
                double L = getLunghezza(mode.drawmode);
                int nv = csiRappresentazioneMultiLinea.getNumVertex(this);
                int nvNew = csiRappresentazioneMultiLinea.getNumVertex(newElem);
                csiObject[] interni = getElementiInterni(mode);
                if (interni != null && interni.Length != 0)
                {
                    foreach (csiObject obj in interni)
                    {
                        string pos = obj.getVarS("LinkPos");
                        if (!pos.Equals("") && pos.Length > 0 && pos[0] == 'v')
                        {
                            // "v<k>" positions past this element's last kept vertex move to the
                            // new element and are renumbered as k-(nv-1)+1. Example: nv 4 and k 5
                            // give v3. An index outside 1..nvNew falls back to v1. The number must
                            // fit Convert.ToInt16, or the conversion throws.
                            int iv = Convert.ToInt16(pos.Substring(1));
                            if (iv > nv - 1)
                            {
                                obj.Link = newElem.getLink();
                                double ivNew = iv - (nv - 1) + 1;
                                if (ivNew > 0 && ivNew <= nvNew)
                                {
                                    obj.setVar("LinkPos", "v" + ivNew.ToString());
                                }
                                else
                                {
                                    obj.setVar("LinkPos", "v1");
                                }
                            }
                        }
                        else if (!pos.Equals("") && pos.Length > 0 && pos[0] == 'p')
                        {
                            // "p<n>" positions are read as hundredths: "p2500" means 25. If that
                            // lies beyond the remaining length L, the element moves with its
                            // position reduced by L and written back as whole hundredths, so with
                            // L 20 it becomes "p500".
                            double p = Convert.ToDouble(pos.Substring(1)) / 100.0;
                            if (p > L)
                            {
                                obj.Link = newElem.getLink();
                                double pNew = (p - L) * 100.0;
                                obj.setVar("LinkPos", "p" + pNew.ToString("#"));
                            }
                        }
                    }
                }
            }
            return newElem;
        }
        //############################################################################
        public ICsiElementoImpianto getOrigine()
        {
            // Looks Origine up by link name among the Origine types; any exception, including a
            // failed cast to ICsiElementoImpianto, yields null.
            try
            {
                return (ICsiElementoImpianto)component.getElementoByLinkName(getTipiOrigine().ToArray(), Origine);
            }
            catch
            {
                return null;
            }
        }
        //############################################################################
        public ICsiElementoImpianto getRecapito()
        {
            try
            {
                // Same lookup for Recapito among the Recapito types, with null on any exception.
                return (ICsiElementoImpianto)component.getElementoByLinkName(getTipiRecapito().ToArray(), Recapito);
            }
            catch
            {
                return null;
            }
        }
        //############################################################################
        public virtual void createConnessioni(csiDrawMode mode, bool bForce)
        {
            // Builds a three-point polyline from origin to destination, in plan (0) and mode 4
            // only, and only when both ends are assigned.
            if (mode.drawmode != 0 && mode.drawmode != 4)
            {
                return;
            }
            if (!Origine.Equals("(non assegnato)") && !Recapito.Equals("(non assegnato)"))
            {
                if (coords == null)
                {
                    coords = loadCoords(mode.drawmode);
                }
                // Existing geometry is kept unless bForce is set or fewer than two vertices are
                // stored.
                if (bForce || coords == null || coords.Length < 2)
                {
                    ICsiElementoImpianto origine = getOrigine();
                    ICsiElementoImpianto recapito = getRecapito();
                    if (origine != null && recapito != null)
                    {
                        csiPiano piano = (csiPiano)getObjPiano();
                        // Both ends are used as csiBuildingElement; an element of another type
                        // would be null here and the geometry calls below would throw.
                        csiBuildingElement elOrigine = origine as csiBuildingElement;
                        csiBuildingElement elRecapito = recapito as csiBuildingElement;
                        List<point3D> pts = new List<point3D>();
                        string viewType = "schema";
                        if (mode.drawmode == 0)
                        {
                            viewType = "pianta";
                        }
                        // A point element gives its own position; a linear one gives its first
                        // stored vertex. Any other geometry type adds nothing, and the polyline is
                        // then not built.
                        if (elOrigine.getGeometryType(viewType).Equals("puntuale"))
                        {
                            pts.Add(new point3D(elOrigine.getX(mode.drawmode), elOrigine.getY(mode.drawmode), elOrigine.getZ(mode.drawmode)));
                        }
                        else if (elOrigine.getGeometryType(viewType).Equals("lineare"))
                        {
                            point3D[] ptsOrigine = elOrigine.loadCoords(mode.drawmode);
                            if (ptsOrigine != null && ptsOrigine.Length >= 2)
                            {
                                pts.Add(ptsOrigine[0]);
                            }
                        }
                        if (elRecapito.getGeometryType(viewType).Equals("puntuale"))
                        {
                            pts.Add(new point3D(elRecapito.getX(mode.drawmode), elRecapito.getY(mode.drawmode), elRecapito.getZ(mode.drawmode)));
                        }
                        else if (elRecapito.getGeometryType(viewType).Equals("lineare"))
                        {
                            point3D[] ptsRecapito = elRecapito.loadCoords(mode.drawmode);
                            if (ptsRecapito != null && ptsRecapito.Length >= 2)
                            {
                                pts.Add(ptsRecapito[0]);
                            }
                        }
                        // The midpoint takes the origin's z, so the middle vertex sits at the
                        // origin height. Example: ends (0,0) and (10,4) give a middle vertex at
                        // (5,2).
                        if (pts.Count == 2)
                        {
                            double z = elOrigine.getZ(mode.drawmode);
                            point3D mid = new point3D((pts[0].x + pts[1].x) / 2.0, (pts[0].y + pts[1].y) / 2.0, z);
                            pts.Insert(1, mid);
                            saveCoords(mode.drawmode, pts.ToArray());
                        }
                    }
                }
            }
        }
        //############################################################################
        public point3D getVertex(int index)
        {
            return csiRappresentazioneMultiLinea.getVertex(this, index);
        }
        public void removeVertex(int index) { csiRappresentazioneMultiLinea.removeVertex(this, index); }
        /// <summary>
        /// Returns an empty string for every operation.
        /// </summary>
        public string checkOperation(csiDrawMode mode, csiPolylineOperation op) { return ""; }
        //############################################################################
        public virtual void invertVertex()
        {
            // Reverses the vertex order. For bImpianti elements the stored Origine and Recapito
            // are swapped as raw values, without the list check that the property getters apply.
            csiRappresentazioneMultiLinea.invertVertex(this);
            if (bImpianti)
            {
                string origine = getVarS("Origine");
                string recapito = getVarS("Recapito");
                setVar("Origine", recapito);
                setVar("Recapito", origine);
            }
        }
        //############################################################################
        public virtual double getParamByProg(double prog, string param)
        {
            return 0;
        }
        //############################################################################
        public virtual csiObject[] getElementiInterni(double prog1, double prog2)
        {
            // Works only on the cached elemInterni, returning null when the cache is empty. Only
            // "p" positions strictly between the bounds are kept, and the number after "p" is
            // compared as it stands: "p1500" falls between 1000 and 2000, but not between 1500 and
            // 2000.
            List<csiObject> ret = new List<csiObject>();
            if (Equals(elemInterni, null))
            {
                return null;
            }
            foreach (csiObject obj in elemInterni)
            {
                if (obj.getVarS("LinkPos").StartsWith("p"))
                {
                    string sProg = obj.getVarS("LinkPos").Substring(1);
                    if (!sProg.Equals(""))
                    {
                        double prog = Convert.ToDouble(sProg);
                        if (prog > prog1 && prog < prog2)
                        {
                            ret.Add(obj);
                        }
                    }
                }
            }
            return ret.ToArray();
        }
        //############################################################################
        public double calc_pendenza_media(point3D[] coords, double L)
        {
            // Average slope in percent from the two end depths and the drops. Example: territorio
            // 100 and depth 2 at the start (98), territorio 99 and depth 2.5 at the end (96.5), no
            // drops, L 50: (96.5-98)/50*100 = -3, negated to 3. So a positive slope means the line
            // falls. Fewer than two vertices give 0.
            double pend = 0.0;
            double x0 = 0.0;
            double y0 = 0.0;
            if (coords != null && coords.Length >= 2)
            {
                // With the base getNumSalti this is 0; overrides subtract their drops so that a
                // stepped line does not count as slope.
                double saltoTotale =getNumSalti(coords.Length, false);
                double Z0 = territorio.getZ(x0 + coords[0].x, y0 + coords[0].y, uSdM.m, false);
                double Z1 = territorio.getZ(x0 + coords[coords.Length - 1].x, y0 + coords[coords.Length - 1].y, uSdM.m, false);

                double delta = Z0 - coords[0].z;
                pend = -Math.Round(((Z1 - coords[coords.Length - 1].z) - delta - saltoTotale) / L * 100.0, 2);
            }
            return pend;
        }
        //############################################################################
        public virtual csiSezioneTracciato getSezione()
        {
            // Returns the first Sezione object of the component, not one linked to this element.
            return (csiSezioneTracciato)component.getObject((int)uTipoElemento.Sezione, (int)uSystemObject.first_obj);
        }
        //############################################################################
        public string getNota(double x, double y)
        {
            // Notes are found by Tipo 'Nota' and by this element's link name, escaped with
            // filterValue. The first whose X and Y are both within the selection tolerance wins.
            // Example: tolerance 1, note at (10.5, 20.2), query (10, 20) returns its Descrizione.
            // No match gives an empty string.
            csiObject[] notes = component.getObjectsFS(109, "Tipo='Nota' AND Elemento='" + filterValue(getLinkName()) + "'", "");
            if (notes != null)
            {
                foreach (csiObject obj in notes)
                {
                    double xn = obj.getVarD("X");
                    double yn = obj.getVarD("Y");
                    if (Math.Abs(x - xn) <= tolleranzaXYselezione && Math.Abs(y - yn) <= tolleranzaXYselezione)
                    {
                        return obj.getVarS("Descrizione");
                    }
                }
            }
            return "";
        }
        //#################################################################################
        private static string filterValue(string value)
        {
            // Escapes a value for the single-quoted literals of the filter strings by doubling
            // each quote, so "a'b" becomes "a''b"; null becomes an empty string.
            if (value == null)
            {
                return "";
            }
            return value.Replace("'", "''");
        }
        //#################################################################################
        public point3D[] getSection(int seg, double pos, double L, int numPoints)
        {
            // Returns numPoints points across segment seg (1-based, from vertex seg to seg+1), at
            // fraction pos of its length. Local points hold the along-segment distance first and
            // the cross offset -L/2 + i*delta second; geometry.trasformCoords then places them at
            // the segment start with the segment angle turned into radians. Example: L 20 and
            // numPoints 5 give delta 5 and offsets -5, 0, 5, 10, 15. A seg past the last vertex
            // gives null.
            double delta = L / (numPoints - 1);
            // Overwrites the shared coords cache with the plan vertices.
            coords = loadCoords(0); //#####################################################
			if (seg>=coords.Length) return null;
			int i1 = seg;
			int i2 = seg + 1;
            double angle = geometry.calcAngle(coords[i1 - 1].x, coords[i1 - 1].y, coords[i2 - 1].x, coords[i2 - 1].y);

			angle *= geometry.grd2rad;
            double lunghezza = geometry.calcDist(coords[i1 - 1], coords[i2 - 1]);
			point3D[] ret = new point3D[numPoints];
			for (int i = 1; i <= numPoints; i++)
			{
				double Y = pos * lunghezza;
				double X = -L / 2.0 + i * delta;
				ret[i - 1] = new point3D(Y, X);
			}
			for (int i = 1; i <= numPoints; i++)
			{
                ret[i - 1] = geometry.trasformCoords(coords[i1 - 1], angle, ret[i - 1]);
			}
			return ret;
        }
        //############################################################################
        public double getOffsetQuota(string label, uSdM_L u)
        {
            // A label containing "fondo" gives minus the full Larghezza, one containing "asse"
            // gives minus half of it, and "fondo" is tested first. Example: Larghezza 0.8 gives
            // -0.8 and -0.4. With no Tipologia or Forma2D the offset is 0.
            double offset = 0;
            if (Tipologia != null)
            {
                if (label.Contains("fondo") || label.Contains("asse"))
                {
                    csiForma2D forma2d = getTipologia().Forma2D;
                    if (forma2d != null)
                    {
                        if (label.Contains("fondo"))
                        {
                            offset = -forma2d.Larghezza;
                        }
                        else if (label.Contains("asse"))
                        {
                            offset = -forma2d.Larghezza / 2;
                        }
                    }
                }
            }
            return offset;
        }
		//geometria
		public csiObject[] getElementiInterni(int[] ot_types)
		{
            // Unlike the draw-mode overload, this one returns null only for a null or empty type
            // list; otherwise it returns an array, which may be empty.
            if (Equals(ot_types, null) || ot_types.Length == 0)
            {
                return null;
            }
            List<csiObject> objs = new List<csiObject>();
			for (int i = 1; i <= ot_types.Length; i++)
			{
				csiObject[] childs = component.getObjects(ot_types[i - 1], "Link", getLink());
				if (childs != null)
				{
					objs.AddRange(childs);
				}
			}
            return objs.ToArray();
		}
        //############################################################################
        public virtual csiObject[] getElementiConfluenti(int conf,int pos,double prec)
        {
            // Returns other elements of the same csiType whose start (conf 0) or end (conf 1) lies
            // within prec, in 2D, of this element's start (pos other than 1) or end (pos 1). The
            // element itself is skipped by ID. The coords cache of every candidate is reloaded on
            // the way, and null means no match.
            csiObject[] objs = component.getObjects(csiType());
            if (!Equals(objs, null))
            {
                coords = loadCoords(0);

                if (Equals(coords, null))
                {
                    return null;
                }
                point3D vertex = coords[0];
                if (pos == 1)
                {
                    vertex = coords[coords.Length - 1];
                }

                List<csiObject> ret = new List<csiObject>();
                foreach (csiObject obj in objs)
                {
                    if (!Equals(obj.ID, ID))
                    {
                        // Every object of this csiType is cast to csiEMTrasporto; an object of
                        // another class would throw here.
                        csiEMTrasporto emt = (csiEMTrasporto)obj;
                        emt.coords = emt.loadCoords(0);
                        if (!Equals(emt.coords, null))
                        {
                            if (conf == 0 && emt.coords[0].Equal2D(vertex, prec))
                            {
                                ret.Add(emt);
                            }
                            else if (conf == 1 && emt.coords[emt.coords.Length - 1].Equal2D(vertex, prec))
                            {
                                ret.Add(emt);
                            }
                        }
                    }
                }
                if (ret.Count > 0)
                {
                    return ret.ToArray();
                }
            }
            return null;
        }
        //############################################################################
        public virtual csiObject[] getPozzetti(double prog1, double prog2)
        {
            return null;
        }
        //############################################################################
		public virtual int getTipoRecapito()
		{
			// Base Recapito type is 0, and getNearestElem(int, ...) returns null for type 0.
			return 0;
		}
        //############################################################################
        public virtual List<int> getTipiOrigine()
        {
            // The base lists are empty, so getOrigine, getRecapito and the snapping in setLocation
            // find nothing unless a derived type overrides them.
            List<int> ret = new List<int>();
            return ret;
        }
        //############################################################################
        public virtual List<int> getTipiRecapito()
        {
            List<int> ret = new List<int>();
            return ret;
        }
        //############################################################################
        public virtual List<int> getTipoElementiInterni()
        {
            List<int> ret = new List<int>();
            return ret;
        }
        //############################################################################
        public virtual List<int> getTipoElementiEsterni()
        {
            List<int> ret = new List<int>();
            return ret;
        }
        //############################################################################
        #region overload amministrativi
        public virtual double getLargXY()
        {
            // Requires a Tipologia with a Forma2D; no null check is made here.
            return getTipologia().Forma2D.getLarghezza(uSdM_L.m);
        }
        //############################################################################
        public override double getLunghezza(int drawmode)
        {
            // Both overloads ignore their argument and return the length measured by
            // csiRappresentazioneMultiLinea.
            return csiRappresentazioneMultiLinea.getLunghezza(this);
        }
        //############################################################################
        public virtual double getLunghezza(bool b3D)
        {
            return csiRappresentazioneMultiLinea.getLunghezza(this);
        }
        //############################################################################
        public csiProduct getNearestElem(int ot_type, double x, double y)
        {
            // Linear scan of items 1..count by plain distance to the stored X and Y; the first
            // element at the smallest distance wins. Type 0 returns null at once, and an element
            // farther than 1e9 is never chosen.
            double d = 0;
            double dmin = 1e9;
            csiProduct obj = null;
            if (ot_type == 0) return obj;
            for (int i = 1; i <= component.getDataCount(ot_type); i++)
            {
                csiProduct el = (csiProduct)component.getObject(ot_type, i);
                d = geometry.calcDist(x, y, el.getVarD("X"), el.getVarD("Y"));
                if (d < dmin)
                {
                    dmin = d;
                    obj = el;
                }
            }
            return obj;
        }
        //############################################################################
        public csiProduct getNearestElem(int[] ot_types, double x, double y)
        {
            // Same scan over several types, by stored X and Y; the nearest element over all of
            // them wins.
            double d = 0;
            double dmin = 1e9;
            csiProduct obj = null;
            if (Equals(ot_types, null) || ot_types.Length == 0) return obj;

            for (int j = 1; j <= ot_types.Length; j++)
            {
                int ot_type = ot_types[j - 1];
                for (int i = 1; i <= component.getDataCount(ot_type); i++)
                {
                    csiProduct el = (csiProduct)component.getObject(ot_type, i);
                    d = geometry.calcDist(x, y, el.getVarD("X"), el.getVarD("Y"));
                    if (d < dmin)
                    {
                        dmin = d;
                        obj = el;
                    }
                }
            }
            return obj;
        }
        //############################################################################
        public csiProduct getNearestElem(int drawmode, int[] ot_types, double x, double y)
        {
            // Same as the list overload, but it measures to getX and getY for the given draw mode
            // instead of the stored X and Y; setLocation uses this one.
            double d = 0;
            double dmin = 1e9;
            csiProduct obj = null;
            if (Equals(ot_types, null) || ot_types.Length == 0) return obj;

            for (int j = 1; j <= ot_types.Length; j++)
            {
                int ot_type = ot_types[j - 1];
                for (int i = 1; i <= component.getDataCount(ot_type); i++)
                {
                    csiProduct el = (csiProduct)component.getObject(ot_type, i);
                    d = geometry.calcDist(x, y, el.getX(drawmode), el.getY(drawmode));
                    if (d < dmin)
                    {
                        dmin = d;
                        obj = el;
                    }
                }
            }
            return obj;
        }
        #endregion overload amministrativi
        //############################################################################
        public virtual csiTipo getTipologiaScavo()
        {
            return null;
        }
        //############################################################################
        /// <summary>
        /// ha = quota territorio - quota nuda falda
        /// </summary>
        /// <returns></returns>
        public double getHwMax()
        {
            // Largest value of Zf - Zu over all vertices, where Zt is the territorio Z taken with
            // uSdM.cm and rounded to two decimals, Zu = Zt - z/100, and Zf comes from
            // interpolaFalda. Example: Zt 50.00 and z 200 give Zu 48; with Zf 49 the value is 1.
            // It starts from 0, so the result is never negative.
            double max = 0.0;
            coords = loadCoords(0); //########################################################
            // Vertex x and y are offsets, so the territorio origin is added before each lookup.
            double X0 = territorio.getX(0);
            double Y0 = territorio.getY(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                double X = X0 + coords[i - 1].x;
                double Y = Y0 + coords[i - 1].y;
                double Zt =Math.Round( territorio.getZ(X, Y, uSdM.cm, false),2);
                double Zf = territorio.interpolaFalda(X, Y);
                double Zu = Zt - coords[i - 1].z / 100.0; //quota del fondo
                double ha = Zf - Zu;
                if (ha > max) max = ha;
            }
            return max;
        }
        //############################################################################
        public virtual void onInsertedVertex(int numVertexAfter)
        {
        }
        //############################################################################
        /// <summary>
        /// invocato quando un oggetto aggiunge un vertice
        /// </summary>
        /// <param name="objEvent"></param>
        public override void onEvent(csiObjectEvent objEvent)
        {
            // Add and remove events are passed to the base unless they concern VerticePolilinea
            // objects; events of any other type are not forwarded at all.
            if (objEvent.type == event_type.addObject)
            {
                if (objEvent.ot_type_event != (int)uTipoElemento.VerticePolilinea)
                {
                    base.onEvent(objEvent);
                }
            }
            else if (objEvent.type == event_type.removeObject)
            {
                if (objEvent.ot_type_event != (int)uTipoElemento.VerticePolilinea)
                {
                    base.onEvent(objEvent);
                }
            }
        }
        //############################################################################
        public virtual void OnChangeBasePoint()
        {
            // Refreshes every view showing this element after the base point moves.
            component.UpdateViews(this, new csiRefreshMode(true, true, true), false);
        }
        //############################################################################
        /// <summary>
        /// Azioni prim della rimozione dell'oggetto
        /// </summary>
        /// <returns></returns>
        public override int onRemoving()
        {
            // Cleans up before deletion. Linked internal objects with a non-empty LinkPos are
            // deleted, external objects are detached by editing their Link, and the layout
            // elements are removed through removeTracciati. It returns OK on every path.
            int ret = (int)uSystemReserved.OK;
            //elementi interni
            List<int> lst = getTipoElementiInterni();
            // Internal objects must have a non-empty LinkPos and a Link starting with this
            // element's link to be deleted.
            for (int i = 1; i <= lst.Count; i++)
            {
                elemInterni = component.getObjects(lst[i - 1], "Link", getLink());

                if (!Equals(elemInterni, null))
                {
                    foreach (csiObject obj in elemInterni)
                    {
                        if (!Equals(obj.getVarS("LinkPos"), "") && obj.getVarS("Link").StartsWith(getLink()))
                        {
                            component.removeObject(obj.csiType(), obj.ID);
                        }
                    }
                }
            }
            //elementi esterni
            lst = getTipoElementiEsterni();
            for (int i = 1; i <= lst.Count; i++)
            {
                csiObject prd = component.getObject(lst[i - 1]);
                if (prd != null)
                {
                    // Externals are matched with LIKE on the link followed by a dot. When their
                    // type has a LinkPos column, only rows with an empty LinkPos count, so
                    // position-bound objects are left alone.
                    if (prd.getPropertyIndex("LinkPos") >= 0)
                        elemEsterni = component.getObjects(lst[i - 1], "Link LIKE '%" + filterValue(getLink()) + ".%' AND LinkPos=''");
                    else
                        elemEsterni = component.getObjects(lst[i - 1], "Link LIKE '%" + filterValue(getLink()) + ".%'");

                    if (!Equals(elemEsterni, null))
                    {
                        foreach (csiObject obj in elemEsterni)
                        {
                            string lnk = obj.getVarS("Link");
                            // A multi-link value loses only this link: "C0;C1;C2" without C1
                            // becomes "C0;C2", and "C0;C1" becomes "C0". A value without ';' is
                            // cleared entirely.
                            if (lnk.Contains(";"))
                            {
                                string lnk2 = lnk.Replace(getLink() + ";", "");
                                if (!lnk2.Equals(lnk))
                                {
                                    obj.setVarS("Link", lnk2);
                                    continue;
                                }

                                lnk2 = lnk.Replace(";" + getLink(), "");
                                if (!lnk2.Equals(lnk))
                                {
                                    obj.setVarS("Link", lnk2);
                                    continue;
                                }
                            }
                            else
                            {
                                obj.setVarS("Link", "");
                            }
                        }
                    }
                }
            }

            removeTracciati(null);

            return ret;
        }
        //############################################################################
        public virtual void onExpandVertex(int numVertexBefore)
        {
            // Nothing changes when the vertex count equals numVertexBefore. Otherwise each numeric
            // LinkPos k up to numVertexBefore becomes 2k-1, which matches one new vertex inserted
            // after every old one: 1 stays 1, 3 becomes 5.
            coords = loadCoords(0);
            if (numVertexBefore == coords.Length)
            {
                return;
            }
            List<int> lst = getTipoElementiInterni();
            for (int i = 1; i <= lst.Count; i++)
            {
                elemInterni = component.getObjects(lst[i - 1], "Link", getLink());

                if (!Equals(elemInterni, null))
                {
                    foreach (csiObject obj in elemInterni)
                    {
                        if (!Equals(obj.getVarS("LinkPos"), "") && obj.getVarS("Link").StartsWith(getLink()))
                        {
                            int iv = obj.getVarI("LinkPos");
                            if (iv <= numVertexBefore)
                            {
                                int nv = iv + (iv - 1);
                                obj.setVar("LinkPos", nv);
                            }
                        }
                    }
                }
            }
        }
        //############################################################################
        public virtual void onQini(double Qini)
        {
            // Passes recalcQuote the depth at which the first vertex reaches the requested
            // elevation. Example: territorio 105 at the first vertex and Qini 102 give 3. Nothing
            // happens while coords is not loaded.
            if (coords != null)
            {
                double zr = territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false);
                recalcQuote(zr-Qini);
            }
        }
        //############################################################################
        public virtual void onQend(double Qend)
        {
            if (coords != null)
            {
                // Start elevation back-computed from the end and the slope. Example: Qend 100,
                // pendenza 2, length 50 give 101, which is then applied like onQini.
                double Qini = Qend + (pendenza / 100.0) * getLunghezza(false);
                double zr = territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false);
                recalcQuote(zr-Qini);
            }
        }
        //############################################################################
        public virtual void onPendenza()
        {
            // Loads coords if needed and passes the current first vertex depth, so the start stays
            // where it is and the slope changes the rest.
            if (coords == null)
            {
                coords = loadCoords(0);
            }
            if (coords != null)
            {
                recalcQuote(coords[0].z);
                refresh();
                redraw();
            }
        }
        //############################################################################
        public override List<csiObjectEvent> getListener()
        {
            return base.getListener();
        }
        //############################################################################
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Builds the menu as a dictionary keyed by title; ExecuteAction resolves the clicked
            // action back to these titles, so every title must be unique (Dictionary.Add throws on
            // a duplicate) and must match the strings tested there. Most commands are numbered
            // Count+1 at the time they are added.
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            if (Equals(commands, null))
            {
                commands = new Dictionary<string, csiActionCommand>();
            }
            csiActionCommand cmd;

            csiTipologia tipologia = getTipologia();
            if (!Equals(tipologia, null))
            {
                // Edits the Tipologia record through the Tipologia's own component.
                cmd = new csiActionCommand(tipologia.component, this);
                cmd.cmd = (int)uFunzioniPerOggetto.editData;
                cmd.ot_type = (int)uTipoElemento.Tipologia;
                cmd.objID = tipologia.ID;
                cmd.icon = (int)uBitmapIndex.tipologia;
                cmd.bDataEditView = true;
                cmd.title = "Parametri tipologia";
                cmd.bMultipleAction = false;
                commands.Add(cmd.title, cmd);
            }
            if (bDisegna3D && !csiConfig.getValue("View3D.Disable", false))
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = (int)uFunzioniPerOggetto.visualizzaVista;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.drawmode = 1;
                cmd.title = "Disegna 3D";
                commands.Add(cmd.title, cmd);
            }
            // The multiline helper adds its own commands here, so the numbers of the commands that
            // follow depend on how many it added.
            csiRappresentazioneMultiLinea.getCommands(this, commands);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.bRefreshView = false;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Crea punti topografici da vertici";
            cmd.bRefreshView = false;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.bRefreshView = false;
            cmd.icon = 328;
            cmd.bDataListView = true;
            cmd.bDataEditView = true;
            cmd.bCADView = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Disegna profilo";
            cmd.bMultipleAction = false;
            cmd.bGISView = true;
            commands.Add(cmd.title, cmd);

            // "Disegna sezione" runs as a CAD switch command; when the pick comes back,
            // ExecuteAction receives the click as text in param3.
            cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)uFunzioniPerOggetto.switchCommand;
            cmd.cmd_cad = (int)edsCADCommand.Sezione;
            cmd.action = commands.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = (int)uBitmapIndex.nuovaSezioneTracciato;

            cmd.drawmode = (int)uDrawModes.Schema;
            cmd.bGISView = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Disegna sezione";
            cmd.bMultipleAction = false;
            cmd.menu_group = "Sezioni";
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = (int)uBitmapIndex.uparrow;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Sposta su";
            cmd.bGISView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.icon = (int)uBitmapIndex.downarrow;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.title = "Sposta giù";
            cmd.bGISView = true;
            commands.Add(cmd.title, cmd);


            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.bGISView = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = (int)uBitmapIndex.editmodifica;
            cmd.title = "Allinea al precedente";
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.bRefreshView = false;
            cmd.bCADView = true;
            cmd.bGISView = true;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = (int)uBitmapIndex.addtwoup;
            cmd.title = "Allinea al successivo";
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.bRefreshView = false;
            cmd.ot_type = csiType();
            cmd.title = "Assegna quota iniziale e finale";
            cmd.icon = (int)uBitmapIndex.chain;
            cmd.bCADView = true;
            cmd.bGISView = true;
            commands.Add(cmd.title, cmd);

            cmd = new csiActionCommand(component, this);
            cmd.bSend2obj = true;
            cmd.cmd = commands.Count + 1;
            cmd.bRefreshView = false;
            cmd.ot_type = csiType();
            cmd.objID = ID;
            cmd.icon = (int)uBitmapIndex.editmodifica;
            cmd.title = "Reset quote";
            commands.Add(cmd.title, cmd);

            // Layout commands for Strada elements only.
            if (csiType() == (int)uTipoElemento.Strada)
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = commands.Count + 1;
                cmd.bSend2obj = true;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.icon = (int)uBitmapIndex.restart;
                cmd.title = "Genera tracciato planimetrico";
                cmd.menu_group = "Tracciato";
                cmd.bCADView = true;
                cmd.bGISView = true;
                commands.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.cmd = commands.Count + 1;
                cmd.bSend2obj = true;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.icon = (int)uBitmapIndex.restart;
                cmd.title = "Genera tracciato altimetrico";
                cmd.menu_group = "Tracciato";
                cmd.bCADView = true;
                cmd.bGISView = true;
                commands.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.cmd = commands.Count + 1;
                cmd.bSend2obj = true;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.icon = (int)uBitmapIndex.remove;
                cmd.title = "Elimina tracciati";
                cmd.menu_group = "Tracciato";
                cmd.bCADView = true;
                commands.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.cmd = commands.Count + 1;
                cmd.bSend2obj = true;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.icon = (int)uBitmapIndex.remove;
                cmd.title = "Elimina tracciato altimetrico";
                cmd.menu_group = "Tracciato";
                cmd.bCADView = true;
                commands.Add(cmd.title, cmd);
            }
            int ot_type = csiType();
            string ext = getExt();

            // Section commands appear in two cases: when isEI is true and the "Profili
            // longitudinali" flag is set, or when isSS is true for one of the four listed types
            // with one of the five listed extensions.
            bool bCan = ot_type == (int)uTipoElemento.Strada ||
                        ot_type == (int)uTipoElemento.Alveo ||
                        ot_type == (int)uTipoElemento.Collettore ||
                        ot_type == (int)uTipoElemento.Condotta;

            bool isExtCanale = ext.Equals("prfacq") ||
                ext.Equals("prffgn") ||
                ext.Equals("prfcor") ||
                ext.Equals("briglie") ||
                ext.Equals("road");
            if ((csiTaskManager.isEI() && csiTaskManager.app.getFlag("Profili longitudinali")) ||
                (csiTaskManager.isSS() && bCan && isExtCanale))
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = commands.Count + 1;
                cmd.bSend2obj = true;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.icon = (int)uBitmapIndex.restart;
                cmd.title = "Genera sezioni";
                cmd.menu_group = "Sezioni";
                cmd.bCADView = true;
                cmd.bGISView = true;
                commands.Add(cmd.title, cmd);

                // For Alveo, "Aggiungi sezione" goes through the TagliaSezioneAlveo CAD command,
                // so ExecuteAction gets two picked points in param3; other types get a plain
                // command and a prompt.
                if (ot_type == (int)uTipoElemento.Alveo)
                {
                    cmd = new csiActionCommand(component, this);
                    cmd.cmd = (int)uFunzioniPerOggetto.switchCommand;
                    cmd.cmd_cad = (int)edsCADCommand.TagliaSezioneAlveo;
                    cmd.action = commands.Count + 1;
                    cmd.bRefreshView = false;
                    cmd.bCADView = true;
                    cmd.icon = (int)uBitmapIndex.nuovaSezioneTracciato;
                    cmd.bGISView = true;
                    cmd.ot_type = csiType();
                    cmd.objID = ID;
                    cmd.title = "Aggiungi sezione";
                    cmd.bMultipleAction = false;
                    cmd.menu_group = "Sezioni";
                    commands.Add(cmd.title, cmd);
                }
                else
                {
                    cmd = new csiActionCommand(component, this);
                    cmd.cmd = commands.Count + 1;
                    cmd.bSend2obj = true;
                    cmd.bRefreshView = false;
                    cmd.bCADView = true;
                    cmd.icon = (int)uBitmapIndex.nuovaSezioneTracciato;
                    cmd.bGISView = true;
                    cmd.ot_type = csiType();
                    cmd.objID = ID;
                    cmd.title = "Aggiungi sezione";
                    cmd.bMultipleAction = false;
                    cmd.menu_group = "Sezioni";
                    commands.Add(cmd.title, cmd);
                }

                cmd = new csiActionCommand(component, this);
                cmd.cmd = commands.Count + 1;
                cmd.bSend2obj = true;
                cmd.bRefreshView = false;
                cmd.bCADView = true;
                cmd.icon = (int)uBitmapIndex.nuovaSezioneTracciato;
                cmd.bGISView = true;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.title = "Rinomina sezioni";
                cmd.bMultipleAction = false;
                cmd.menu_group = "Sezioni";
                commands.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.cmd = commands.Count + 1;
                cmd.bSend2obj = true;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.icon = (int)uBitmapIndex.listview;
                cmd.title = "Lista sezioni";
                cmd.menu_group = "Sezioni";
                cmd.bCADView = true;
                cmd.bGISView = true;
                commands.Add(cmd.title, cmd);

                cmd = new csiActionCommand(component, this);
                cmd.cmd = commands.Count + 1;
                cmd.bSend2obj = true;
                cmd.ot_type = csiType();
                cmd.objID = ID;
                cmd.icon = (int)uBitmapIndex.remove;
                cmd.title = "Elimina sezioni";
                cmd.menu_group = "Sezioni";
                cmd.bCADView = true;
                cmd.bGISView = true;
                commands.Add(cmd.title, cmd);
            }

            // The "Elementi interni" list command is offered only after insertElementiInterni
            // reports that internal types exist.
            if (insertElementiInterni(commands))
            {
                if (getTipoElementiInterni().Count > 0)
                {
                    cmd = new csiActionCommand(component, this);
                    cmd.bSend2obj = true;
                    cmd.cmd = commands.Count + 1;
                    cmd.bRefreshView = false;
                    cmd.bCADView = true;
                    cmd.icon = (int)uBitmapIndex.listview;
                    cmd.ot_type = csiType();
                    cmd.title = "Elementi interni";
                    cmd.bMultipleAction = false;
                    cmd.bGISView = true;
                    commands.Add(cmd.title, cmd);
                }
            }

            return commands;
        }
        //############################################################################
        public virtual bool insertElementiInterni(Dictionary<string, csiActionCommand> commands)
        {
            // Adds one "Inserisci <objectName>" command for each internal type that has a template
            // object. It returns true whenever types are listed, even if none had a template.
            // ExecuteAction rebuilds the same title to find the type.
            if (getTipoElementiInterni().Count > 0)
            {
                foreach (int ot_type in getTipoElementiInterni())
                {
                    csiObject el = component.getObject(ot_type);
                    if (el != null)
                    {
                        csiActionCommand cmd = new csiActionCommand(component, this);
                        cmd.bSend2obj = true;
                        cmd.cmd = commands.Count + 1;
                        cmd.bRefreshView = false;
                        cmd.bCADView = true;
                        cmd.icon = el.getIcon(0);
                        cmd.menu_group = "Inserisci";

                        cmd.ot_type = el.csiType();
                        cmd.title = "Inserisci " + el.objectName();
                        cmd.bMultipleAction = false;
                        commands.Add(cmd.title, cmd);
                    }
                }
                return true;
            }
            return false;
        }
        //############################################################################
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command dictionary is rebuilt on every call to turn the action number into a
            // title. The multiline helper gets the first chance; then titles are matched one after
            // another, and anything left unmatched goes to the base class.
            string skey = component.getCommandKey(getCommands(), action);
            if (csiRappresentazioneMultiLinea.ExecuteAction(this,skey, sender, param1, param2, param3))
            {
                return true;
            }
            // Suggests each elevation as territorio Z minus depth minus the Forma2D height.
            // Example: 100 - 2 - 0.5 = 97.5. Cancelling either prompt (null) stops; two non-empty
            // answers set the slope and pass recalcQuote the end depth Z1 - Qend.
            if (skey.StartsWith("Assegna"))
            {
                if (coords == null) coords = loadCoords(0);
                // Falls back to the parent object when the shared territorio is not loaded.
                if (territorio == null) territorio = (csiTerritorio)getParent();

                double Y0 = 0.0;
                double X0 = 0.0;
                double Z0 = territorio.getZ(X0 + coords[0].x, Y0 + coords[0].y, uSdM.m, false);
                double Z1 = territorio.getZ(X0 + coords[coords.Length - 1].x, Y0 + coords[coords.Length - 1].y, uSdM.m, false);
                csiForma2D forma2d = this.getTipologia().Forma2D;
                if (forma2d == null)
                {
                    return true;
                }
                double hf = forma2d.getAltezza(uSdM_L.m);
                double Qini = Z0 - coords[0].z - hf;
                double Qend = Z1 - coords[coords.Length - 1].z - hf;
                string sQini =  Qini.ToString("0.##");
                string sQend = Qend.ToString("0.##");
                sQini =csiActionCommand.getInputNumber(component,this,"Q iniziale","",sQini,0);
                if(Equals(sQini,null))
                {
                    return true;
                }
                sQend = csiActionCommand.getInputNumber(component, this, "Q finale", "", sQend, 0);
                if(Equals(sQend,null))
                {
                    return true;
                }
                if (!sQini.Equals("") && !sQend.Equals(""))
                {
                    Qini = Convert.ToDouble(sQini);
                    Qend = Convert.ToDouble(sQend);
                    Z0 = territorio.getZ(X0 + coords[0].x, Y0 + coords[0].y, uSdM.m, false);
                    // Assigning the property runs its setter, so onPendenza recomputes depths from
                    // the first vertex before recalcQuote is called. Example: 97.5 and 96.5 over
                    // 50 m give 2.
                    pendenza = (Qini - Qend) / Lunghezza * 100;
                    this.recalcQuote(Z1 - Qend);
                    // Only a sender whose type name is exactly "edsCADView" is redrawn.
                    if (sender.GetType().Name.Equals("edsCADView"))
                    {
                        redraw(((IEdsCADView)sender).getCsiDrawMode());
                    }
                }
                return true;
            }
            if (skey.StartsWith("Crea punti"))
            {
                makePoints(this);
                return true;
            }
            if (skey.Equals("Genera sezioni"))
			{
			    IEdsCADView v = null;
			    if(sender.GetType().Name.Equals("edsCADView"))
			    {
			        v=(IEdsCADView)sender;
			    }

			    csiActionCommand cProcess = new csiActionCommand(component, sender);
			    // Section generation runs through CalculateProcess with makeSezioni as the
			    // callback; a sender that is not a CAD view passes a null view.
			    cProcess.CalculateProcess("Generazione sezioni su " + getLinkName(), new executeProcess2DelegateRefresh(makeSezioni), getLink(), v);

                return true;
            }
            if (skey.Equals("Elimina sezioni"))
            {
                IEdsCADView v = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    v = (IEdsCADView)sender;
                }
                // Alveo removes its SezioneAlveo rows. Other types remove the Sezione rows linked
                // to the element and to each of its layout elements, and erase those layout
                // elements from the CAD view.
                if (csiType() == (int)uTipoElemento.Alveo)
                {
                    component.removeObjects((int)uTipoElemento.SezioneAlveo, "Link", getLink());
                }
                else
                {
                    component.removeObjects((int)uTipoElemento.Sezione, "Link", getLink());
                    csiObject[] objSezioniAlVeo = component.getObjects((int)uTipoElemento.ElementoTracciato, "Elemento", getLinkName());
                    if (objSezioniAlVeo != null)
                    {
                        foreach (csiObject objSezioneAlveo in objSezioniAlVeo)
                        {
                            component.removeObjects((int)uTipoElemento.Sezione, "Link", objSezioneAlveo.getLink());
                            if (v != null)
                            {
                                objSezioneAlveo.removeFromDraw((IEdsDrawView)v);
                            }
                        }
                    }
                }

                ((IEdsDrawView)sender).regen(); 
                return true;
            }
            if (skey.Equals("Lista sezioni"))
            {
                csiActionCommand cCmd = new csiActionCommand(component, this);
                cCmd.cmd = (int)uFunzioniPerOggetto.dataListEditor;
                cCmd.ot_type = (int)uTipoElemento.Sezione;
                // The list editor shows SezioneAlveo for Alveo and Sezione otherwise, filtered by
                // this link.
                if (csiType() == (int)uTipoElemento.Alveo)
                {
                    cCmd.ot_type = (int)uTipoElemento.SezioneAlveo;
                }
                cCmd.link = getLink();
                component.handleCommand(cCmd);
                return true;
            }
            if (skey.Equals("Genera tracciato planimetrico"))
            {
                IEdsCADView v = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    v = (IEdsCADView)sender;
                }

                csiActionCommand cProcess = new csiActionCommand(component, sender);
                cProcess.CalculateProcess("Generazione tracciato", new executeProcess2DelegateRefresh(makeTracciatoPlanimetrico), getLink(), v);

                return true;
            }
            if (skey.Equals("Genera tracciato altimetrico"))
            {
                IEdsCADView v = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    v = (IEdsCADView)sender;
                }

                csiActionCommand cProcess = new csiActionCommand(component, sender);
                cProcess.CalculateProcess("Generazione tracciato", new executeProcess2DelegateRefresh(makeTracciatoAltimetrico), getLink(), v);

                return true;
            }
            // Non-Alveo types prompt for the position; Alveo needs param3 to decode to exactly two
            // points, and otherwise nothing is added.
            if (skey.Equals("Aggiungi sezione"))//0=pian.sezione;
            {
                if (csiType() != (int)uTipoElemento.Alveo)
                {
                    addSezione((IEdsDrawView)sender, new point2D(0, 0));
                }
                else
                {
                    if (!param3.Equals(""))
                    {
                        point3D[] points3D=point3D.getList3D(param3);
                        if(points3D!=null && points3D.Length==2)
                        {
                            addSezione((IEdsCADView)sender, new point2D(points3D[0].x,points3D[0].y),new point2D(points3D[1].x,points3D[1].y));
                        }
                    }
                }
                return true;
            }
            if (skey.Equals("Rinomina sezioni"))
            {
                renameSezioniTracciato(sender as IEdsCADView);
                return true;
            }

            // Finds the internal type whose "Inserisci <objectName>" title matches, creates an
            // object of that type attached to this element and redraws it; no match goes to the
            // base class.
            if (skey.StartsWith("Inserisci"))
            {
                foreach (int el in getTipoElementiInterni())
                {
                    csiObject obj = component.getObject(el);
                    if (obj != null)
                    {
                        if (("Inserisci " + obj.objectName()).Equals(skey))
                        {
                            component.ExecuteAction(sender, (int)uFunzioniStandard.newAssociatedObject, el, csiType(), ID.ToString());
                            csiActionCommand.Redraw(component, sender, csiType(), ID, true);
                            return true;
                        }

                    }
                }
                return base.ExecuteAction(sender, action, param1, param2, param3);
            }
            if (skey.Equals("Sposta su"))
            {
                // Depths drop by getDeltaZ, which raises the line: with the default 0.1, a depth
                // of 2.0 becomes 1.9. Only the plan (mode 0) vertices are saved.
                coords = loadCoords(0);
                foreach (point3D p in coords)
                {
                    p.z -= getDeltaZ();
                }
                saveCoords(0, coords);
                redraw(((IEdsDrawView)sender).getCsiDrawMode());
                return true;
            }
            if (skey.Equals("Sposta giù"))
            {
                // The opposite step: depths grow by getDeltaZ, so the line goes down.
                coords = loadCoords(0);
                foreach (point3D p in coords)
                {
                    p.z += getDeltaZ();
                }
                saveCoords(0, coords);
                redraw(((IEdsDrawView)sender).getCsiDrawMode());
                return true;
            }
            // param3 must split on ';' into exactly two numbers, such as "12.5;30"; any other form
            // ends with true and nothing drawn.
            if (skey.Equals("Disegna sezione") && !param3.Equals("")) //se click su cad esterna, param3 contiene coordinate punto click es. "X;Y;"
            {
                double Lu = -1;
                csiProfilo prf = null;
                string[] ss = param3.Split(';');
                if (ss.Length == 2)
                {
                    point3D ptClick = new point3D(Convert.ToDouble(ss[0]), Convert.ToDouble(ss[1]));
                    IEdsCADView v = null;
                    csiDrawMode drwMode = null;
                    try
                    {
                        v = (sender as IEdsCADView);
                        drwMode = v.getCsiDrawMode();

                    }
                    catch
                    {
                        return true;
                    }

                    // Outside plan view only profile views with a drawn object are accepted: the
                    // click X becomes a progressive through invPrfX and is then mapped to its plan
                    // point.
                    if (drwMode.drawmode != (int)uDrawModes.pian)
                    {
                        if (drwMode.drawmode == (int)uDrawModes.profis && v.getObjectDraw() != null)
                        {
                            prf = (v.getObjectDraw() as csiProfilo);
                            Lu = prf.invPrfX(ptClick.x);
                            ptClick = csiRappresentazioneMultiLinea.getPointByProg(this, Lu, false);
                        }
                        else
                        {
                            return true;
                        }
                    }

                    //attaccamento ai nodi del vertice
                    coords = loadCoords(0);
                    // A click within the selection tolerance of a vertex snaps to that vertex's
                    // progressive; otherwise the progressive comes from where the click meets the
                    // axis, and -1 means none was found.
                    int nv = csiRappresentazioneMultiLinea.getNearestVertex(this, ptClick.x, ptClick.y);
                    if (nv >= 1 && geometry.getDist(coords[nv - 1], ptClick, true) <= tolleranzaXYselezione)
                    {
                        Lu = csiRappresentazioneMultiLinea.getProg(this, nv, false);
                    }
                    //ricerca della intersezione con l'asse
                    if (Lu == -1) Lu = csiRappresentazioneMultiLinea.getProgByPoint(this, drwMode, ptClick.x, ptClick.y, true);

                    // A section is shown only for a progressive between 0 and the element length.
                    if (Lu != -1 && Lu >= 0 && Lu <= getLunghezza(0))
                    {
                        // The first Sezione object is reused as the section to show: it is
                        // relinked to this element and gets the progressive rounded to two
                        // decimals.
                        csiSezioneTracciato obj = (csiSezioneTracciato)component.getObject((int)uTipoElemento.Sezione, (int)uSystemObject.first_obj);
                        if(!Equals(obj,null))
                        {
                            csiSezioneTracciato.profilo = prf;
                            obj.setLink(getLink(), nv.ToString());
                            obj.Progressiva = Math.Round(Lu, 2);

                            if (prf != null)
                            {
                                // When a profile stake exists at this progressive, the area of the
                                // profile stretch starting there is copied: a positive AreaIni
                                // goes to AreaScavo, otherwise its absolute value goes to
                                // AreaRiporto. Example: -3.2 gives AreaRiporto 3.2.
                                csiPicchettoProfilo pic1 = (csiPicchettoProfilo)component.getObjectF((int)uTipoElemento.PicchettoProfilo, "Profilo='" + filterValue(prf.Nome) + "' AND Tratto='" + filterValue(Nome) + "'AND Progressiva=" + Lu.ToString());
                                if (pic1 != null)
                                {
                                    csiTrattoProfilo trt = (csiTrattoProfilo)component.getObjectF((int)uTipoElemento.TrattoProfilo, "Profilo='" + filterValue(prf.Nome) + "' AND PicIni='" + filterValue(pic1.Nome) + "'");
                                    if (trt != null)
                                    {
                                        if (trt.AreaIni > 0) obj.setVar("AreaScavo", trt.AreaIni);
                                        else obj.setVar("AreaRiporto", Math.Abs(trt.AreaIni));

                                    }
                                }
                            }

                            // Opens the cross section in Schema mode.
                            csiActionCommand cCmd = new csiActionCommand(component, this);
                            cCmd.cmd = (int)uFunzioniPerOggetto.visualizzaVista;
                            cCmd.ot_type = obj.csiType();
                            cCmd.objID = obj.getID();
                            cCmd.title = "Sezione trasversale";
                            cCmd.drawmode = (int)uDrawModes.Schema;
                            cCmd.bRefreshView =true;
                            component.switchCommand(cCmd);
                        }
                    }
                    return true;
                }
                return true;
            }
            if (skey.Equals("Elimina tracciati"))
            {
                IEdsCADView v = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    v = (IEdsCADView)sender;
                }
                // The redraw that follows needs the sender to be an edsCADView; only the removal
                // accepts a null view.
                removeTracciati(v);
                v.redraw();
                return true;
            }
            if (skey.Equals("Elimina tracciato altimetrico"))
            {
                IEdsCADView v = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    v = (IEdsCADView)sender;
                }
                removeTracciatoAltimetrico(v);
                v.redraw();
                return true;
            }
            // This branch has no return of its own, so after drawing, control goes on through the
            // later checks and ends in base.ExecuteAction.
            if (skey.Equals("Visualizza sezioni trasversali"))
            {
                csiObject obj = component.getObject((int)uTipoElemento.Sezione, (int)uSystemObject.first_obj);
                if (obj != null)
                {
                    obj.draw(((IEdsCADView)sender).getCsiDrawMode());
                }
            }
            // Offers one position label per vertex ("Vertice 1", "Vertice 2", ...) and sets this
            // link as the default for new annotations before opening their list editor.
            if (skey.Equals("Annotazioni"))
            {
                if (coords == null)
                {
                    coords = loadCoords(0);
                }
                string[] posizioni = new string[coords.Length];
                for (int i = 1; i <= coords.Length; i++)
                {
                    posizioni[i - 1] = "Vertice " + i.ToString();
                }
                csiAnnotazione.setPosizioni(posizioni);
                csiAnnotazione._DefaultLink = getLink();
                csiActionCommand cCmd = new csiActionCommand(component, this);
                cCmd.cmd = (int)uFunzioniPerOggetto.dataListEditor;
                cCmd.ot_type = (int)uTipoElemento.Annotazione;
                cCmd.title = "Annotazioni";
                component.switchCommand(cCmd);
                return true;
            }
            //@@@@@@@
            if (skey.Equals("Reset quote"))
            {
                IEdsCADView v = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    v = (IEdsCADView)sender;
                    if ((csiProfilo)component.getDrawObject(v) != null)
                    {
                        this.recalcQuote();
                        this.redraw(v.getCsiDrawMode());
                    }
                }
            }
            // Starts this element where the previous element of the profile ends. Yini is
            // territorio Z at this first vertex minus the previous last depth and the Forma2D
            // height, less the previous element's drops; the previous slope is reused. Example:
            // 100 - 2.5 - 0.4 = 97.1.
            if (skey.Equals("Allinea al precedente"))
            {
                IEdsCADView v = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    v = (IEdsCADView)sender;
                    csiProfilo prf = (csiProfilo)component.getDrawObject(v);
                    if (prf != null)
                    {
                        csiEMTrasporto emt = (csiEMTrasporto)prf.getPrecElemento(this);
                        if (emt != null)
                        {
                            csiDrawMode drawmode = v.getCsiDrawMode();
                            // Refreshes the previous element's internal cache with the current
                            // draw mode before its drops are read.
                            emt.elemInterni = emt.getElementiInterni(drawmode);

                            this.coords = this.loadCoords(0);
                            emt.coords = emt.loadCoords(0);
                            if (!Equals(this.coords, null) &&
                                !Equals(emt.coords, null) && this.Tipologia!=null && this.getTipologia().Forma2D != null)
                            {
                                double forma2d = this.getTipologia().Forma2D.getAltezza(uSdM_L.m);
                                double Qini = emt.coords[emt.coords.Length - 1].z;
                                double Yini = territorio.getZ(this.coords[0].x, this.coords[0].y, uSdM.m, false) - Qini - forma2d;

                                double h = emt.getNumSalti(emt.coords.Length,true);
                                
                                Yini -= h;

                                this.initQuoteIP(Yini, emt.pendenza);

                                this.saveCoords(0, this.coords);
                                this.redraw(drawmode);
                            }
                        }
                    }
                }
                return true;
            }
            // Makes this element end where the next one starts, keeping this element's slope.
            // Example: Yini 96, pendenza 2, length 50 give Yend 97, so initQuoteIF runs from 97
            // down to 96.
            if (skey.Equals("Allinea al successivo"))
            {
                IEdsCADView v = null;
                if (sender.GetType().Name.Equals("edsCADView"))
                {
                    v = (IEdsCADView)sender;
                    csiProfilo prf = (csiProfilo)component.getDrawObject(v);
                    if (prf != null)
                    {
                        csiEMTrasporto emtSucc = (csiEMTrasporto)prf.getSuccElemento(this);
                        if (emtSucc != null)
                        {
                            csiDrawMode drawmode = v.getCsiDrawMode(); 
                            emtSucc.elemInterni = emtSucc.getElementiInterni(drawmode);

                            this.coords = this.loadCoords(0);
                            emtSucc.coords = emtSucc.loadCoords(0);
                            if (!Equals(this.coords, null) &&
                                !Equals(emtSucc.coords, null) && this.Tipologia != null && this.getTipologia().Forma2D != null)
                            {
                                double forma2d = this.getTipologia().Forma2D.getAltezza(uSdM_L.m);

                                double Qini = emtSucc.coords[0].z;
                                double Yini = territorio.getZ(this.coords[this.coords.Length - 1].x, this.coords[this.coords.Length - 1].y, uSdM.m, false) - Qini - forma2d;
                                double Yend = Yini + this.pendenza * this.Lunghezza / 100.0;

                                this.initQuoteIF(Yend, Yini);

                                this.saveCoords(0, this.coords);
                                this.redraw(drawmode);
                            }
                        }
                    }
                }
                return true;
            }
            //#################################################################################
            if (skey.Equals("Elementi interni"))
			{
                // Loads the linked objects of every internal type into the L table, matching LINK
                // to this link, and opens that table in a list editor.
                int[] lst = getTipoElementiInterni().ToArray();
				if (lst != null && lst.Length != 0)
				{
					csiActionCommand cCmd = new csiActionCommand(component, this);
					component.makeElements(component, lst, "LINK='" + filterValue(getLink()) + "'", true);
                    cCmd.ShowListEditor("Elementi interni a " + getLinkName(),(int)uTipoElemento.L,true);
				}
                return true;
            }
            //##########################################################################
            if (skey.Equals("Disegna profilo"))
            {
                // The profile name is "_" plus a type prefix plus the element name; the
                // "_elemento" prefix covers any type not listed.
                string pfName = "_elemento" + Nome;
                if (csiType() == (int)uTipoElemento.Collettore)
                {
                    pfName = "_collettore" + Nome;
                }
                else if (csiType() == (int)uTipoElemento.Condotta)
                {
                    pfName = "_condotta" + Nome;
                }
                else if (csiType() == (int)uTipoElemento.Canale)
                {
                    pfName = "_canale" + Nome;
                }
                else if (csiType() == (int)uTipoElemento.Strada)
                {
                    pfName = "_strada" + Nome;
                }
                else if (csiType() == (int)uTipoElemento.Alveo)
                {
                    pfName = "_alveo" + Nome;
                }
                csiProfilo profilo = (csiProfilo)component.getObject((int)uTipoElemento.Profilo, "Nome", pfName);
                if (profilo != null)
                {
                    // An existing profile is kept only if its default element points to this ID;
                    // otherwise it is deleted and rebuilt.
                    if (profilo.Elementi == null || profilo.Elementi[(int)uSystemObject.default_obj] == null ||
                        profilo.Elementi[(int)uSystemObject.default_obj].objID != ID)
                    {
                        component.removeObject((int)uTipoElemento.Profilo, profilo.ID);
                        profilo = null;
                    }
                }

                if (profilo == null)
                {
                    profilo = new csiProfilo(component);
                    profilo.createDataRow();
                    profilo.setDefault();
                    // The "prfcor" extension is tested first, so a Collettore, Canale or Alveo
                    // there becomes a Cor profile; otherwise the profile type follows csiType.
                    // Only the None case adds no elements.
                    if (getExt().Equals("prfcor") &&
                        (csiType() == (int)uTipoElemento.Collettore || csiType() == (int)uTipoElemento.Canale || csiType() == (int)uTipoElemento.Alveo))
                    {
                        profilo.Nome = pfName;
                        profilo.Tipo = (int)enumProfilo.Cor;
                        profilo.setElements(getLink());
                    }
                    else if (csiType() == (int)uTipoElemento.Collettore)
                    {
                        profilo.Nome = pfName;
                        profilo.Tipo = (int)enumProfilo.Acquedotto;
                        profilo.setElements(getLink());
                    }
                    else if (csiType() == (int)uTipoElemento.Condotta)
                    {
                        profilo.Nome = pfName;
                        profilo.Tipo = (int)enumProfilo.Fognatura;
                        profilo.setElements(getLink());
                    }
                    else if (csiType() == (int)uTipoElemento.Canale)
                    {
                        profilo.Nome = pfName;
                        profilo.Tipo = (int)enumProfilo.Canale;
                        profilo.setElements(getLink());
                    }
                    else if (csiType() == (int)uTipoElemento.Strada)
                    {
                        profilo.Nome = pfName;
                        profilo.Tipo = (int)enumProfilo.Strada;
                        profilo.setElements(getLink());
                    }
                    else if (csiType() == (int)uTipoElemento.Alveo)
                    {
                        profilo.Nome = pfName;
                        profilo.Tipo = (int)enumProfilo.Alveo;
                        profilo.setElements(getLink());
                    }
                    else
                    {
                        profilo.Nome = pfName;
                        profilo.Tipo = (int)enumProfilo.None;
                    }
                    profilo.Descrizione = "Profilo " + profilo.Nome;
                    component.addNewObject(profilo);
                }
                csiActionCommand cCmd = new csiActionCommand(component, this);
                cCmd.cmd = (int)uFunzioniPerOggetto.visualizzaVista;
                cCmd.ot_type = profilo.csiType();
                cCmd.objID = profilo.ID;
                // Opens the profile in profis mode.
                cCmd.drawmode = (int)uDrawModes.profis;
                component.switchCommand(cCmd);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        //############################################################################
        public override bool isEnabledCommand(string title, csiDrawMode mode)
        {
            // Turns off the elevation commands in plan view, the generation and deletion commands
            // in profile view, and "Dividi" in Schema view; every other title, and a null title,
            // stays enabled.
            if (title != null)
            {
                if (mode.drawmode == (int)uDrawModes.pian)
                {
                    if (title.Equals("Sposta su"))
                    {
                        return false;
                    }
                    if (title.Equals("Sposta giù"))
                    {
                        return false;
                    }
                    if (title.Equals("Aumenta pendenza"))
                    {
                        return false;
                    }
                    if (title.Equals("Diminuisci pendenza"))
                    {
                        return false;
                    }
                    if (title.Equals("Reset quote"))
                    {
                        return false;
                    }
                    if (title.Equals("Allinea al precedente"))
                    {
                        return false;
                    }
                    if (title.Equals("Allinea al successivo"))
                    {
                        return false;
                    }
                    if (title.Equals("Collega al precedente"))
                    {
                        return false;
                    }
                    if (title.Equals("Assegna quota iniziale e finale"))
                    {
                        return false;
                    }
                }
                else if (mode.drawmode == (int)uDrawModes.profis)
                {
                    if (title.Equals("Disegna profilo"))
                    {
                        return false;
                    }
                    if (title.Equals("Genera tracciato planimetrico"))
                    {
                        return false;
                    }
                    if (title.Equals("Genera sezioni"))
                    {
                        return false;
                    }
                    if (title.Equals("Elimina sezioni"))
                    {
                        return false;
                    }
                    if (title.Equals("Elimina tracciati"))
                    {
                        return false;
                    }
                    if (title.Equals("Elimina tracciato altimetrico"))
                    {
                        return false;
                    }
                }
                else if (mode.drawmode == (int)uDrawModes.Schema)
                {
                    if (title.Equals("Dividi"))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        //############################################################################
        public void removeTracciati(IEdsCADView cadView)
        {
            // Each layout element runs its own onRemoving and is erased from the view when one is
            // given; then the ElementoTracciato and EC rows for this link name are cleared, with
            // any exception from that clearing ignored.
            csiObject[] objs = component.getObjects((int)uTipoElemento.ElementoTracciato, "Elemento", getLinkName());
            if (objs != null)
            {
                foreach (csiObject obj in objs)
                {
                    obj.onRemoving();
                    if (cadView != null)
                    {
                        obj.removeFromDraw(cadView);
                    }
                }
            }
            try
            {
                component.clearData((int)uTipoElemento.ElementoTracciato, "Elemento", getLinkName());
                component.clearData((int)uTipoElemento.EC, "Elemento", getLinkName());
            }
            catch
            {
                ;
            }
        }
        public void removeTracciatoAltimetrico(IEdsCADView cadView)
        {
            try
            {
                // Clears only the EC rows, leaving the plan layout elements in place; any
                // exception is ignored.
                component.clearData((int)uTipoElemento.EC, "Elemento", getLinkName());
            }
            catch
            {
                ;
            }
        }
        public override void removeFromDraw(IEdsDrawView cadview)
        {
            // Internal elements are erased together with this element, and the cache is filled
            // from the view's draw mode first if it is empty.
            base.removeFromDraw(cadview);
            if (Equals(elemInterni, null))
            {
                elemInterni = getElementiInterni(cadview.getCsiDrawMode());
            }

            if (!Equals(elemInterni, null))
            {
                foreach (csiObject e in elemInterni)
                {
                    e.removeFromDraw(cadview);
                }
            }
        }
        //############################################################################
        public virtual void fillDataPic(ref csiProfilo.dataPic pic, double prog)
        {
            return;
        }
        //############################################################################
        public virtual void initQuoteIP(double Qini, double Pend)
        {
            // Sets depths so that the line starts at Qini plus the Forma2D height and falls by
            // Pend percent along the progressive. Example: Qini 100, height 0.5, Pend 2, a vertex
            // at progressive 25 with territorio 101: 100.5 - 0.5 = 100, so the depth is 1. A
            // missing Tipologia or Forma2D makes the height 0.
            if (coords == null) coords = loadCoords(0);
            double zt = territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false);
            double zt2=territorio.getZ(coords[coords.Length - 1].x, coords[coords.Length - 1].y, uSdM.m, false);
            double hf = 0;
            try
            {
                hf = getTipologia().Forma2D.getAltezza(uSdM_L.m);
            }
            catch
            { }
            double zv = Qini + hf;
            // Stored with setVar, not through the property, so onPendenza does not run; the loop
            // then reads the new value through the getter.
            setVar("pendenza", Pend);

            for (int i = 1; i <= coords.Length; i++)
            {
                double zt2i = territorio.getZ(coords[i - 1].x, coords[i - 1].y, uSdM.m, false);
                double dz = csiRappresentazioneMultiLinea.getProg(this,i,false) * pendenza / 100.0;
                double zer = zv - dz;
                coords[i - 1].z = zt2i - zer;
            }
            saveCoords(0, coords);
        }
        //############################################################################
        public virtual void initQuoteIF(double Qini, double Qend)
        {
            if (coords == null) coords = loadCoords(0);
            double zt = territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false);
            double zt2 = territorio.getZ(coords[coords.Length - 1].x, coords[coords.Length - 1].y, uSdM.m, false);
            double hf = 0;
            try
            {
                hf = getTipologia().Forma2D.getAltezza(uSdM_L.m);
            }
            catch
            { }
            double zv = Qini + hf;
            // Slope in percent from the two elevations over the current length. Example: 100 and
            // 99 over 50 m give 2. A zero length makes it infinite.
            setVar("pendenza", (Qini - Qend) / Lunghezza * 100);

            for (int i = 1; i <= coords.Length; i++)
            {
                double zt2i = territorio.getZ(coords[i - 1].x, coords[i - 1].y, uSdM.m, false);
                double dz = csiRappresentazioneMultiLinea.getProg(this, i, false) * pendenza / 100.0;
                double zer = zv - dz;
                coords[i - 1].z = zt2i - zer;
            }
            saveCoords(0, coords);
        }
        //############################################################################
        public virtual void initQuotePA(double zi)
        {
            coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                coords[i - 1].z = zi;
            }
            saveCoords(0, coords);
        }
        //############################################################################
        public virtual bool collegaAlPrecedente(csiEMTrasporto precElem, bool bInverted)
        {
            // Moves only this element's first vertex to the last depth of precElem, plus that
            // element's drops up to its last segment. It returns false when precElem or either
            // vertex set is missing.
            if (precElem == null)
            {
                return false;
            }
            precElem.coords = precElem.loadCoords(0);
            if (precElem.coords == null)
            {
                return false;
            }
            coords = loadCoords(0);
            if (this.coords == null)
            {
                return false;
            }
            coords[0].z = precElem.coords[precElem.coords.Length - 1].z;
            double numSalti=precElem.getNumSalti(precElem.coords.Length-1,true);
            if (numSalti != 0)
            {
                coords[0].z += numSalti;
            }

            saveCoords(0, coords);
            return true;
        }
        //############################################################################
        public virtual double getQini()
        {
            // Elevation at the first vertex: territorio Z minus depth. Without territorio it uses
            // quota_pc of the Piano object, but only when Piano is an empty string. Missing coords
            // or no source give 0.
            if (coords == null) { coords = loadCoords(0); }
            if (coords == null) { return 0; }
            if (territorio != null)
            {
                return territorio.getZ(coords[0].x, coords[0].y, uSdM.m, false) - coords[0].z;
            }
            else if(Piano.Equals(""))
            {
                csiObject piano=getObjPiano();
                if (piano != null)
                {
                    return piano.getVarD("quota_pc") - coords[0].z;
                }
            }
            return 0;
        }
        public virtual double getQend()
        {
            if (coords == null) { coords = loadCoords(0); }
            if (coords == null) { return 0; }
            if (territorio != null)
            {
                // Example: territorio 99, last depth 2, drops 0.3 give 96.7.
                return territorio.getZ(coords[coords.Length - 1].x, coords[coords.Length - 1].y, uSdM.m, false) - coords[coords.Length - 1].z - getNumSalti(coords.Length, true);
            }
            else if (Piano.Equals(""))
            {
                csiObject piano = getObjPiano();
                if (piano != null)
                {
                    return piano.getVarD("quota_pc") - coords[coords.Length - 1].z;
                }
            }
            return 0;
        }
        /// <summary>
        /// variazione di quota tra il vertice 1 ed il vertice che dista prog
        /// </summary>
        /// <param name="prog"></param>
        /// <param name="bIncludeSaltoFinale"></param>
        /// <returns></returns>
        public virtual double getDZ(double prog, bool bIncludeSaltoFinale)
        {
            // Height change from the first vertex to prog: the slope drop plus the drops passed.
            // Example: prog 30 with pendenza 2 and no drops gives -0.6.
            double Zfondo = -prog * pendenza / 100.0 - getNumSalti(prog,bIncludeSaltoFinale);
            return Zfondo;
        }
        //############################################################################
        public void setQiniQend(double Qini,double Qend)
        {
            // Order matters. pendenza is set first because onQend reads it; Qini then shifts the
            // line; Qend recomputes the start from the new slope. Example: 100 and 99 over 50 m
            // give 2, and onQend gets back 99 + 0.02*50 = 100.
            pendenza = ((Qini - Qend) / (Lunghezza)) * 100;
            this.Qini = Qini;
            this.Qend = Qend;
        }
        //############################################################################
        public virtual void setLivelletta(double progIni, point3D[] points)
        {
            // points are (progressive, elevation) pairs of a grade line. The values at this
            // element's start and end progressives are interpolated and applied with setQiniQend.
            // Example: (0,100) and (100,98), progIni 20, length 50 give 99.6 and 98.6. Nothing is
            // applied unless both ends are found.
            double progEnd = progIni + getLunghezza(false);
            
            bool b1 = false; 
            bool b2 = false;
            double Q1=0, Q2=0;
            for (int i = 1; i <= points.Length - 1; i++)
            {
                // The early exit is tested at the top of the next pass, once both ends are found.
                if (b1 & b2) break;
                if (!b1 && progIni >= points[i - 1].x && progIni <= points[i].x)
                {
                    double deltaprog = points[i].x - points[i - 1].x;
                    double deltaquota = points[i].y - points[i - 1].y;
                    // Two points with the same progressive give a vertical step; the lower point's
                    // elevation is used instead of dividing by zero.
                    if (points[i].x != points[i - 1].x)
                    {
                        Q1 = points[i - 1].y +deltaquota/deltaprog*(progIni-points[i-1].x);
                    }
                    else Q1 = points[i - 1].y;
                    b1 = true;
                }

                if (!b2 && progEnd >= points[i - 1].x && progEnd <= points[i].x)
                {
                    double deltaprog = points[i].x - points[i - 1].x;
                    double deltaquota = points[i].y - points[i - 1].y;
                    if (points[i].x != points[i - 1].x)
                    {
                        Q1 = points[i - 1].y +deltaquota/deltaprog*(progIni-points[i-1].x);
                        Q2 = points[i - 1].y +deltaquota/deltaprog*(progEnd-points[i-1].x);
                    }
                    else Q2 = points[i - 1].y;
                    b2 = true;
                }
            }
            if (b1 & b2)
            {
                setQiniQend(Q1, Q2);
            }
        }

        /// <summary>
        /// tornano il numero di salti del fondo del profilo del tratto
        /// </summary>
        /// <returns></returns>
        public virtual int getNumSalti()
        {
            return 0;
        }
        public virtual double getSalto(int i)
        {
            return 0;
        }
        /// <summary>
        /// calcola il numero di salti fino al vertice i-simo escluso.Da richiamare solo in getSalto a e getNumSalti(double)
        /// </summary>
        /// <param name="v"></param>
        /// <param name="bIncludiSaltoVertice"></param>
        /// <returns></returns>
        public virtual double getNumSalti(int v, bool bIncludiSaltoVertice = false)
        {
            return 0;
        }
        /// <summary>
        /// salti nella progressiva
        /// </summary>
        /// <param name="prog"></param>
        /// <param name="bIncludiSaltoProg"></param>
        /// <returns></returns>
        public virtual double getNumSalti(double prog, bool bIncludiSaltoProg = false)
        {
            return 0;
        }
        //############################################################################
        public virtual double getQuotaTerreno(double prog)
        {
            // Territorio Z at the plan point found at this progressive.
            point3D p = csiRappresentazioneMultiLinea.getPointByProg(this, prog, false);
            return territorio.getZ(p.x, p.y, uSdM.m, false);
        }
        //############################################################################
        /// <summary>
        /// rifletture su falso tracciato
        /// </summary>
        /// <param name="prog"></param>
        /// <returns></returns>
        public virtual double getQuotaProgetto(double prog)
        {
            // Territorio Z minus the depth interpolated at prog. Example: 105 - 2.5 = 102.5.
            double z0 = csiRappresentazioneMultiLinea.getZByProg(this, prog, false);
            point3D p = csiRappresentazioneMultiLinea.getPointByProg(this, prog, false);
            double Qt = territorio.getZ(p.x, p.y, uSdM.m, false);
            return Qt-z0;
        }
        //############################################################################
        public virtual double getPend(int v1, int v2)
        {
            // Slope in percent between vertices v1 and v2, counted from 1. Example: 100-2 = 98 at
            // v1 and 99-2 = 97 at v2, 50 m apart: (97-98)/50 = -0.02, negated and scaled to 2.
            // Equal progressives give 0.
            point3D[] pts = loadCoords(0);
            double pend = 0;
            double prog1 = csiRappresentazioneMultiLinea.getProg(this, v1, false);
            double prog2 = csiRappresentazioneMultiLinea.getProg(this, v2, false);
            if (prog2 - prog1 == 0) return pend;
            double zt1 = territorio.getZ(pts[v1 - 1].x, pts[v1 - 1].y, uSdM.m, false);
            double zt2 = territorio.getZ(pts[v2 - 1].x, pts[v2 - 1].y, uSdM.m, false);
            double z1 = pts[v1 - 1].z;
            double z2 = pts[v2 - 1].z;

            double dzv = zt1 - z1; //quota di scavo
            pend = ((zt2 - z2) - dzv) / (prog2 - prog1);

            pend = -pend * 100.0;
            return pend;
        }
        //############################################################################
        public virtual string[] getLivInfo(int v1, int v2)
        {
            // Label texts for the stretch between two vertices. Example: L 50 and slope 2 give
            // "L=50", "I=2%" and "DY=1".
            point3D[] pts = loadCoords(0);
            double prog1 = csiRappresentazioneMultiLinea.getProg(this, v1, false);
            double prog2 = csiRappresentazioneMultiLinea.getProg(this, v2, false);
            double L = prog2 - prog1;
            double pend = getPend(v1, v2);
            double dy = pend / 100.0 * L;

            string lString = "L=" + L.ToString("0.##");
            string pString = "I=" + pend.ToString("0.##") + "%";
            string dString = "DY=" + dy.ToString("0.##");

            return new string[] { lString, pString, dString };
        }
        //############################################################################
        public virtual string[] getIdroInfo()
        {
            // Formats the stored Qo, V and Gr values with up to two decimals.
            double Qo = getVarD("Qo");
            double G = getVarD("V");
            double Gr = getVarD("Gr");

            string qString = "Qo=" + Qo.ToString("0.##") + "mc/s";
            string gString = "V=" + G.ToString("0.##") + "m/s";
            string gr = "Gr=" + Gr.ToString("0.##") + "%";


            return new string[] { qString, gString, gr };
        }
        //############################################################################
		//restituiscono i dati per edidata
        public virtual string getProgInfo(double prog, string name)
        {
            return "";
        }
        //############################################################################
        #region Livelletta

        //############################################################################
        // geometria
        public virtual double getLarghezza()
        {
            return 0;
        }
        //############################################################################
        public virtual double getRmin()
        {
            // Base minimum radius 0; makeTracciatoPlanimetrico offers it as the default radius
            // when no earlier curves exist.
            return 0;
        }
        //############################################################################
        public double getProgTracciatoByPoint(csiDrawMode mode, double x, double y, bool bLocal)
        {
            double Lu = 0.0;
            csiObject[] objs = component.getObjects((int)uTipoElemento.ElementoTracciato, "Elemento", getLinkName());
            if (objs != null)
            {
                point3D pt = new point3D(x, y, 0);
                foreach (csiObject obj in objs)
                {
                }
            }
            return Lu;
        }
        //############################################################################
        public void inserisciRaccordoAltimetrico(double prog, double Rv)
        {
            csiElementoTracciatoAltimetrico obj1 = getElementoTracciatoAltimetricoByProg(prog);
            // The progressive must fall inside a "Rettifilo" element, and the element that follows
            // it must also be a "Rettifilo"; otherwise a message is shown and nothing happens.
            if (Equals(obj1, null) || obj1.Tipo != "Rettifilo")
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile inserire il raccordo alla progressiva(#1): " + ExtConvert.ToString(prog));
                return;
            }

            csiElementoTracciatoAltimetrico obj2 = getNextElementoTracciatoAltimetrico(obj1);
            if (Equals(obj2, null) || obj2.Tipo != "Rettifilo")
            {
                csiActionCommand.ShowMessage(component, this, "Impossibile inserire il raccordo alla progressiva(#2): " + ExtConvert.ToString(prog));
                return;
            }
            double inclinazione = geometry.calcAngle(obj1.ProgIni, obj1.ProgIni, obj1.ProgIni + obj1.Lunghezza, obj1.ProgIni + obj1.Dislivello);
            double delta = geometry.calcAngle(obj2.ProgIni, obj2.ProgIni, obj2.ProgIni + obj2.Lunghezza, obj2.ProgIni + obj2.Dislivello) - inclinazione;
            double Kv = 1.0 / (2.0 * Rv);
            double pend = inclinazione / 100.0;
            double e = Rv / 8.0;
            double costante = Math.Pow(delta / 100.0, 2);
        }
        //############################################################################
        public void inserisciClotoideRC(csiElementoTracciato rettifilo, csiElementoTracciato curva, double A)
        {
            //elementi di transizione
            Clotoide clt = new Clotoide(A, curva.Raggio);
            // Builds a transition clothoid between a straight and a curve. The centre comes from
            // intersecting a line parallel to the straight with one parallel to the perpendicular
            // at the straight's end point, both offset by values taken from the clothoid object. A
            // "clotoide" element is added right after the straight.
            clt.calc(10);
            double L = clt.getL();
            double y = clt.M.x;
            double R = clt.DR;
            retta r0 = new retta(rettifilo.xT1, rettifilo.yT1, rettifilo.xT2, rettifilo.yT2, false);
            retta rd = new retta(false);
            rd.rettaPerp(rettifilo.xT2, rettifilo.yT2, r0);

            retta R2 = new retta(false);
            R2.rettaParall(rd, -y);
            retta R1 = new retta(false);
            R1.rettaParall(r0, R);
            point3D O = R1.interseca2(R2);

            csiElementoTracciato ecTransizione = csiElementoTracciato.add(component, getLinkName(), "clotoide", rettifilo.ProgIni + rettifilo.Lunghezza, L, curva.Raggio, curva);
            ecTransizione.A = A;
            ecTransizione.setVar("xC", O.x);
            ecTransizione.setVar("yC", O.y);
            ecTransizione.setVar("alfaC", r0.incl);
        }
        //############################################################################
        public List<csiObjectMsgLink> makeTracciatoPlanimetrico(string objLink, IEdsCADView cadView)
        {
            // Rebuilds the plan layout: each interior vertex becomes a straight, a circular arc
            // (with optional entry and exit clothoids for Strada) and a following straight;
            // progressives are then rewritten in stored order. At least two vertices are needed
            // for the radius array.
            coords = loadCoords(0);
            double[] R = new double[coords.Length - 2];
            for (int i = 1; i <= R.Length; i++)
            {
                R[i - 1] = getRmin();
            }

            string elLink = getLinkName();
            //cerca in data se ci sono raggi definiti
            component.clearMessages();
            // When the stored circular curves match the interior vertices one for one, their radii
            // become the prompt defaults ("RIELABORAZIONE TRACCIATO"); otherwise the defaults come
            // from getRmin.
            csiObject[] lstEC = component.getObjects((int)uTipoElemento.ElementoTracciato, "Elemento", elLink,"Tipo","curva circolare", false);
            if (!Equals(lstEC, null) && lstEC.Length == R.Length)
            {
                for (int i = 1; i <= R.Length; i++)
                {
                    R[i - 1] = lstEC[i-1].getVarD("Raggio");
                }
                component.addMessage("RIELABORAZIONE TRACCIATO");
            }
            else
            {
                component.addMessage("NUOVO TRACCIATO");
            }
            component.clearData((int)uTipoElemento.ElementoTracciato, "Elemento", elLink);

            for (int i = 2; i <= coords.Length - 1; i++)
            {
                point3D A = coords[i - 2];
                point3D P = coords[i - 1];
                point3D B = coords[i];
                
                double r = R[i - 2];
                double A1;
                double A2;
                // An empty radius answer cancels the whole run and removes every layout element
                // built so far.
                string sA = csiActionCommand.getInputNumber(component, this, " Raggio "+i.ToString()+" vertice","", ExtConvert.ToString(r),300);
                if (sA.Equals(""))
                {
                    removeTracciati(cadView);
                    component.addMessage("Procedura interrotta");
                    return component.messages;
                }
                r = ExtConvert.ToDouble(sA);
                
                if (csiType() == (int)uTipoElemento.Strada)
                {
                    double Vmax=getVarD("Vmax");
                    double Larghezza=getLarghezza()/2.0;
                    double Imax=getVarD("Imax");
                    double SEmax = getVarD("sopraelev_max");
                    double cd=getVarD("sopraelev_max");
                    // Minimum clothoid parameter from the Strada data. If it exceeds the radius,
                    // the radius is asked again until it is large enough, or until an empty answer
                    // leaves the last radius.
                    double Aasse = Strade.getAminClotodide1(r, Vmax,Larghezza, Imax, SEmax, cd);
                    string sA1 = Aasse.ToString("#.##");
                    string sRangeA = "[" + Aasse.ToString("#.##") + ";" + r.ToString("#.##") + "]";

                    string sSI = csiActionCommand.getInputList(component, this, " Si vuole inserire la clotoide?", new string[]{"SI","NO"}, "NO", 300);
                    if (sSI.Equals("SI"))
                    {
                        while (Aasse > r)
                        {
                            csiActionCommand.ShowMessage(component, this, "Il valore minimo della clotoide " + Aasse.ToString("#.##") + " è maggiore del raggio. E' necessario aumentare il raggio almeno pari al valore " + Aasse.ToString("#.##"));
                            sRangeA = "[" + Aasse.ToString("#.##") + ";]"; 
                            //ripete Raggio
                            sA = csiActionCommand.getInputNumber(component, this, " Raggio " + i.ToString() + " vertice", "", ExtConvert.ToString(r), 300);
                            if (sA.Equals(""))
                            {
                                break;
                            }
                            r = ExtConvert.ToDouble(sA);
                        }
                        sRangeA = "[" + Aasse.ToString("#.##") + ";" + r.ToString("#.##") + "]";

                        //il raggio va bene
                        sA1 = csiActionCommand.getInputNumber(component, this, "Parametro A della clotoide di entrata " + sRangeA, sRangeA, sA1, 500);
                        // An empty answer means no entry clothoid (A1 = 0); the exit prompt
                        // follows the same rule.
                        if (!string.IsNullOrEmpty(sA1))
                        {
                            A1 = ExtConvert.ToDouble(sA1);
                        }
                        else
                        {
                            A1 = 0;
                        }

                        sA1 = csiActionCommand.getInputNumber(component, this, "Parametro A della clotoide di uscita " + sRangeA, sRangeA, sA1, 500);
                        if (!string.IsNullOrEmpty(sA1))
                        {
                            A2 = ExtConvert.ToDouble(sA1);
                        }
                        else
                        {
                            A2 = 0;
                        }
                    }
                    else
                    {
                        A1 = A2 = 0;
                    }
                }
                else
                {
                    A1 = A2 = 0;
                }

                double alfa = 0.0;//angolo Asse tracciato rispetto ad orizzontale
                double alfaCinv = Strade.getAngoloVertice(A, P, B);
                retta r1 = new retta(A, P, true);
                retta r2 = new retta(P, B, true);

                Strade.CurvaResult res;
                if(A1==0 && A2==0)
                {
                    // The arc is solved from A to B, or from B to A for a negative vertex angle,
                    // and the tangent points are swapped back so that tangente1 always lies on the
                    // A side.
                    if (alfaCinv >= 0)
                    {
                        res=Strade.calcCurvaCircolare(A,P,B,r);
                    }
                    else
                    {
                        res=Strade.calcCurvaCircolare(B,P,A,r);
                    }

                    if (res.bOK)
                    {
                        component.addMessage("A" +ExtConvert.ToString(A) + " P" + ExtConvert.ToString(P) + " B" + ExtConvert.ToString(B) + "R="+ExtConvert.ToString(r)  + " alfaC=" + ExtConvert.ToString(alfa) + " alfaV=" + ExtConvert.ToString(alfaCinv));
                        component.addMessage("=>> C" + ExtConvert.ToString(res.O));

                        point3D C = res.O;
                        alfa = res.alfaC;

                        point3D tangente1; // punto di tangenza rettilineo-curva
                        point3D tangente2;
                        if (alfaCinv >= 0)
                        {
                            tangente1 = res.T1;
                            tangente2 = res.T2;
                        }
                        else
                        {
                            tangente1 = res.T2;
                            tangente2 = res.T1;
                        }

                        double Qr1_start = 0.0;
                        double L1 = geometry.calcDist(tangente1, A);
                        double Qr1_end = Qr1_start + L1;

                        // Arc length from the angle in degrees. Example: 30 degrees with r 100
                        // give 52.36.
                        double Lc = (alfa) * Math.PI / 180.0 * r;

                        // The second straight is added with a provisional ProgIni; the loop at the
                        // end of the method rewrites every ProgIni.
                        double Lr2 = geometry.calcDist(tangente2, P);
                        double Qr2 = geometry.calcDist(tangente2, B);
                        csiElementoTracciato ecRettilineo1 = null;
                        csiElementoTracciato ecRettilineo2 = null;
                        csiElementoTracciato ecCurva = null;
                        // The first interior vertex creates the opening straight from A. Later
                        // vertices reuse the last row of the whole ElementoTracciato table and
                        // move its end to the new tangent point, if that row is a "rettifilo".
                        if (i == 2)
                        {
                            //crea il primo rettilineo
                            ecRettilineo1= csiElementoTracciato.add(component,elLink, "rettifilo",Qr1_start,L1,0,null);
                            ecRettilineo1.setVar("xT1", A.x);
                            ecRettilineo1.setVar("yT1", A.y);
                            ecRettilineo1.setVar("xT2", tangente1.x);
                            ecRettilineo1.setVar("yT2", tangente1.y);
                            component.addMessage("Primo rettifilo Prog=" + ExtConvert.ToString(Qr1_start) + " L=" + ExtConvert.ToString(L1));
                        }
                        else
                        {
                            //modifica l'ultimo rettilineo
                            int ndx = component.getDataCount((int)uTipoElemento.ElementoTracciato);
                            ecRettilineo1 = (csiElementoTracciato)component.getObject((int)uTipoElemento.ElementoTracciato, ndx);
                            if (ecRettilineo1 != null && ecRettilineo1.Tipo.Equals("rettifilo"))
                            {
                                ecRettilineo1.setVar("xT2", tangente1.x);
                                ecRettilineo1.setVar("yT2", tangente1.y);
                                component.addMessage("Modifico rettifilo L=" + ExtConvert.ToString(L1));
                            }
                        }
                        //crea la curva
                        ecCurva= csiElementoTracciato.add(component, elLink, "curva circolare", Qr1_end, Lc, r, null);
                        ecCurva.setVar("xC", C.x);
                        ecCurva.setVar("yC", C.y);
                        ecCurva.setVar("alfaC", alfa);
                        ecCurva.setVar("xT1", tangente1.x);
                        ecCurva.setVar("yT1", tangente1.y);
                        ecCurva.setVar("xT2", tangente2.x);
                        ecCurva.setVar("yT2", tangente2.y);
                        ecCurva.setVar("Raggio", r);
                        ecCurva.updateLunghezza();
                        component.addMessage("Curva Prog=" + ExtConvert.ToString(Qr1_end) + " L=" + ExtConvert.ToString(Lc) + " R="+r.ToString());

                        //crea il rettilineo
                        ecRettilineo2 = csiElementoTracciato.add(component, elLink, "rettifilo", Lr2, Qr2, 0, null);
                        ecRettilineo2.setVar("xT1", tangente2.x);
                        ecRettilineo2.setVar("yT1", tangente2.y);
                        ecRettilineo2.setVar("xT2", B.x);
                        ecRettilineo2.setVar("yT2", B.y);
                        component.addMessage("Rettifilo Prog="+ExtConvert.ToString(Lr2) +" L="+ExtConvert.ToString(Qr2));
                    }
                    else
                    {
                        component.addError("Impossibile calcolare la curva circolare nel vertice: " + (i - 1).ToString());
                    }
                }
                else
                {
                    // Circular arc with entry clothoid A1 and exit clothoid A2 solved together; a
                    // failure is logged with the message and case number from the solver.
                    res=Strade.calcCurvaCircolareConClotoidi(A, P, B, r, A1, A2);
                    if (res.bOK)
                    {
                        component.addMessage("A" + ExtConvert.ToString(A) + " P" + ExtConvert.ToString(P) + " B" + ExtConvert.ToString(B) + "R=" + ExtConvert.ToString(r) + " alfaC=" + ExtConvert.ToString(alfa) + " alfaV=" + ExtConvert.ToString(alfaCinv));
                        component.addMessage("=>> A 1° Clotoide=" + ExtConvert.ToString(A1) + " A 2° Clotoide=" + ExtConvert.ToString(A2));
                        component.addMessage("=>> C=" + ExtConvert.ToString(res.O) + " T1=" + ExtConvert.ToString(res.T1clot) + " T2=" + ExtConvert.ToString(res.T1clot));
                        point3D C = res.O;
                        alfa = res.alfaC;

                        point3D tangente1 = res.T1clot;// punto di tangenza rettilineo-clotoide
                        point3D tangente2 = res.T2clot;


                        double Qr1_start = 0.0;
                        double L1 = geometry.calcDist(tangente1, A);
                        double Qr1_end = Qr1_start + L1;

                        double Lc = (alfa) * Math.PI / 180.0 * r;

                        double Lr2 = geometry.calcDist(tangente2, P);
                        double Qr2 = geometry.calcDist(tangente2, B);

                        double La1;
                        double La2;
                        // Clothoid length A squared over r. Example: A 60 and r 120 give 30.
                        La1 = (A1 * A1) / r;
                        La2 = (A2 * A2) / r;

                        csiElementoTracciato ecRettilineo1 = null;
                        csiElementoTracciato ecClot1 = null;
                        csiElementoTracciato ecCurva = null;
                        csiElementoTracciato ecClot2 = null;
                        csiElementoTracciato ecRettilineo2 = null;


                        if (i == 2)
                        {
                            ecRettilineo1 = csiElementoTracciato.add(component, elLink, "rettifilo", Qr1_start, L1, 0, null);
                            ecRettilineo1.setVar("xT1", A.x);
                            ecRettilineo1.setVar("yT1", A.y);
                            ecRettilineo1.setVar("xT2", tangente1.x);
                            ecRettilineo1.setVar("yT2", tangente1.y);
                            component.addMessage("Primo rettifilo Prog=" + ExtConvert.ToString(Qr1_start) + " L=" + ExtConvert.ToString(L1));
                        }
                        else
                        {
                            //modifica l'ultimo rettilineo
                            int ndx = component.getDataCount((int)uTipoElemento.ElementoTracciato);
                            ecRettilineo1 = (csiElementoTracciato)component.getObject((int)uTipoElemento.ElementoTracciato, ndx);
                            if (ecRettilineo1 != null && ecRettilineo1.Tipo.Equals("rettifilo"))
                            {
                                ecRettilineo1.setVar("xT2", tangente1.x);
                                ecRettilineo1.setVar("yT2", tangente1.y);
                                component.addMessage("Modifico rettifilo L=" + ExtConvert.ToString(L1));
                            }
                        }

                        // The entry clothoid runs from the straight's tangent point to res.C1,
                        // where the arc begins.
                        if(A1>0)
                        {
                            ecClot1 = csiElementoTracciato.add(component, getLinkName(), "clotoide", ecRettilineo1.ProgIni + ecRettilineo1.Lunghezza, La1, r, null);
                            ecClot1.A = A1;
                            ecClot1.setVar("xC", res.O.x);
                            ecClot1.setVar("yC", res.O.y);
                            ecClot1.setVar("alfaC", r1.incl);
                            ecClot1.setVar("xT1", res.T1clot.x);
                            ecClot1.setVar("yT1", res.T1clot.y);
                            //determina il punto finale della clotoide

                            Clotoide clt1 = new Clotoide(A1, r);
                            int punti = 10;
                            clt1.calc(punti);
                            SistemaRiferimento2D s1 = new SistemaRiferimento2D(ecClot1.xT1, ecClot1.yT1, ecClot1.alfaC, false, false);
                            double L = clt1.getL();
                            double tau = clt1.getTau() / punti;
                            point2D pti1 = new point2D(0, 0);
                            point2D pte1 = new point2D(0, 0);

                            s1.Local2Global(pti1);

                            double da = punti * tau;
                            clt1.calc(da, punti, false);
                            pte1.set(clt1.P);
                            s1.Local2Global(pte1);

                            pti1.set(pte1);
                            ecClot1.setVar("xT2", res.C1.x);
                            ecClot1.setVar("yT2", res.C1.y);
                            ecClot1.InvertX = false;
                            ecClot1.InvertY =Strade.getInvertY(res.caso,0);
                        }
                        //curva
                        ecCurva = csiElementoTracciato.add(component, elLink, "curva circolare", Qr1_end, Lc, r, null);
                        ecCurva.setVar("xC", C.x);
                        ecCurva.setVar("yC", C.y);
                        ecCurva.setVar("alfaC", alfa);
                        ecCurva.setVar("xT1", res.C1.x);
                        ecCurva.setVar("yT1", res.C1.y);
                        ecCurva.setVar("xT2", res.C2.x);
                        ecCurva.setVar("yT2", res.C2.y);
                        ecCurva.updateLunghezza();
                        component.addMessage("Curva Prog=" + ExtConvert.ToString(Qr1_end) + " L=" + ExtConvert.ToString(Lc) + " R=" + r.ToString());

                        //2° clotoide
                        if (A2 > 0)
                        {
                            // The exit clothoid is laid out backwards from res.T2clot (inclination
                            // plus 180 degrees, with InvertX set), and its other end is the
                            // clothoid point evaluated at getTau.
                            ecClot2 = csiElementoTracciato.add(component, getLinkName(), "clotoide", ecRettilineo1.ProgIni + ecRettilineo1.Lunghezza + Lc, La2, r, null);
                            ecClot2.A = A2;
                            ecClot2.setVar("xC", res.O.x);
                            ecClot2.setVar("yC", res.O.y);
                            ecClot2.setVar("alfaC", r2.incl+180.0);
                            ecClot2.setVar("xT1", res.T2clot.x);
                            ecClot2.setVar("yT1", res.T2clot.y);
                            Clotoide clt2 = new Clotoide(A2, r);
                            int punti = 10;
                            clt2.calc(punti);
                            SistemaRiferimento2D s2 = new SistemaRiferimento2D(ecClot2.xT1, ecClot2.yT1, ecClot2.alfaC, false, true);
                            double L = clt2.getL();
                            double tau = clt2.getTau() / punti;
                            point2D pti2 = new point2D(0, 0);

                            double da = punti * tau;
                            clt2.calc(da, punti, true);
                            pti2.set(clt2.P);
                            pti2.x = clt2.getX(clt2.getTau());
                            pti2.y = clt2.getY(clt2.getTau());
                            s2.Local2Global(pti2);
                            ecClot2.setVar("xT2", pti2.x);
                            ecClot2.setVar("yT2", pti2.y);
                            ecClot2.InvertX = true;
                            ecClot2.InvertY = Strade.getInvertY(res.caso, 1);
                        }

                        //rettilineo 2°
                        ecRettilineo2 = csiElementoTracciato.add(component, elLink, "rettifilo", ecRettilineo1.ProgIni + ecRettilineo1.Lunghezza + Lc + 2*La2, Qr2, 0, null);
                        ecRettilineo2.setVar("xT1", res.T2clot.x);
                        ecRettilineo2.setVar("yT1", res.T2clot.y);
                        ecRettilineo2.setVar("xT2", B.x);
                        ecRettilineo2.setVar("yT2", B.y);
                        component.addMessage("Rettifilo Prog=" + ExtConvert.ToString(ecRettilineo2.ProgIni) + " L=" + ExtConvert.ToString(ecRettilineo2.Lunghezza));
                    }
                    else
                    {
                        component.addError("Impossibile calcolare la curva circolare e le clotoidi nel vertice: " + (i - 1).ToString() + "=> "+res.msg + " caso: "+res.caso.ToString());
                    }
                }
            }

            //setta le progressive
            double prog = 0.0;
            // Progressives are cumulative over the elements in stored order. Example: lengths 40,
            // 52.36 and 30 give ProgIni 0, 40 and 92.36.
            csiObject[] ecs = component.getObjects((int)uTipoElemento.ElementoTracciato, "Elemento", elLink);
            if (ecs != null && ecs.Length != 0)
            {
                csiElementoTracciato TR = ecs[0] as csiElementoTracciato;
                double zr = Math.Round(territorio.getZ(TR.xT1, TR.yT1, uSdM.m, false), 2);
                for (int i = 1; i <= ecs.Length; i++)
                {
                    TR = ecs[i - 1] as csiElementoTracciato;
                    TR.setVar("ProgIni", prog);
                    TR.updateLunghezza();
                    prog += TR.Lunghezza;
                }
            }

            // A non-null cadView is expected at the end.
            cadView.setObjectSel(this);
            return component.messages;
        }
        //############################################################################
        public List<csiObjectMsgLink> makeTracciatoAltimetrico(string objLink, IEdsCADView cadView)
        {
            // Creates one "Livelletta" for each plan element, in order. The slope comes from the
            // territorio Z at its two ends (read in reverse when InvertX is set), and the start
            // elevation is Zini of the main object plus the start Z. Example: 100 and 101 over 50
            // m give 2%. Existing altimetric rows are not cleared here.
            component.clearMessages();
            string elLink = getLinkName();

            double QiniTraccia = 0.0;
            double ziTerreno = component.getMainObject().getVarD("Zini");

            csiObject[] ecs = component.getObjects((int)uTipoElemento.ElementoTracciato, "Elemento", elLink);
            if (!Equals(ecs, null) && ecs.Length != 0)
            {
                csiElementoTracciato TR = ecs[0] as csiElementoTracciato;
                for (int i = 1; i <= ecs.Length; i++)
                {
                    TR = ecs[i - 1] as csiElementoTracciato;
                    TR.setVar("ProgIni", QiniTraccia);
                    TR.updateLunghezza();
                    double z1 = 0.0;
                    double z2 = 0.0;
                    double inc = 0.0;
                    if (!TR.InvertX)
                    {
                        z1 = territorio.getZ(TR.xT1,TR.yT1,uSdM.m,false);
                        z2 = territorio.getZ(TR.xT2, TR.yT2, uSdM.m, false);
                    }
                    else
                    {
                        z1 = territorio.getZ(TR.xT2, TR.yT2, uSdM.m, false);
                        z2 = territorio.getZ(TR.xT1, TR.yT1, uSdM.m, false);
                    }
                    inc = (z2 - z1) / (TR.Lunghezza) * 100.0;

                    csiElementoTracciatoAltimetrico ECA = csiElementoTracciatoAltimetrico.add(component, elLink, "Livelletta", QiniTraccia, QiniTraccia + TR.Lunghezza, ziTerreno + z1, inc,0);
                    if (!Equals(ECA,null))
                    {
                        ECA.setVar("Lunghezza", TR.Lunghezza);
                        ECA.recalc("Lunghezza");
                        component.addMessage("Livelletta a prog=" + ExtConvert.ToString(QiniTraccia) + " quota=" + ExtConvert.ToString(ziTerreno + z1 + QiniTraccia * inc / 100.0));
                    }
                    QiniTraccia += TR.Lunghezza;
                }
            }
            return component.messages;
        }
        //############################################################################
        public csiElementoTracciato getElementoTracciatoByProg(double prog)
        {
            // Walks the elements in returned order, adding up Lunghezza rather than reading
            // ProgIni. Bounds are inclusive, so a progressive exactly on a joint goes to the
            // earlier element: with lengths 40 and 52.36, prog 40 returns the first.
            double Prog1 = 0.0;
            double Prog2;
            csiObject[] ecs = component.getObjects((int)uTipoElemento.ElementoTracciato, "Elemento", getLinkName());
            if (ecs != null)
            {
                foreach (csiElementoTracciato ec in ecs)
                {
                    Prog2 = Prog1 + ec.Lunghezza;
                    if (prog >= Prog1 && prog <= Prog2)
                    {
                        return ec;
                    }
                    Prog1 = Prog2;
                }
            }
            return null;
        }
        /// <summary>
        /// Same walk as getElementoTracciatoByProg, over the altimetric rows of this element.
        /// </summary>
        public csiElementoTracciatoAltimetrico getElementoTracciatoAltimetricoByProg(double prog)
        {
            double Prog1 = 0.0;
            double Prog2;
            csiObject[] ecs = component.getObjects(247, "Elemento", getLinkName());
            if (ecs != null)
            {
                foreach (csiElementoTracciatoAltimetrico ec in ecs)
                {
                    Prog2 = Prog1 + ec.Lunghezza;
                    if (prog >= Prog1 && prog <= Prog2)
                    {
                        return ec;
                    }
                    Prog1 = Prog2;
                }
            }
            return null;
        }
        //############################################################################
        public csiElementoTracciato getNextElementoTracciato(csiElementoTracciato emt)
        {
            // The next element in the order returned for the same Elemento; the last element, or
            // one not found, gives null.
            csiObject[] emts = component.getObjects((int)uTipoElemento.ElementoTracciato, "Elemento", emt.Elemento);
            if (emts != null)
            {
                for (int i = 1; i <= emts.Length; i++)
                {
                    if ((emts[i - 1] as csiElementoTracciato).ID == emt.ID)
                    {
                        if (i < emts.Length)
                        {
                            return emts[i] as csiElementoTracciato;
                        }
                    }
                }
            }

            return null;
        }
        public csiElementoTracciatoAltimetrico getNextElementoTracciatoAltimetrico(csiElementoTracciatoAltimetrico emta)
        {
            // Neighbours are taken from the rows sorted by ProgIni; the last row has no next
            // element and the first has no previous one.
            csiObject[] emts = component.getObjectsFS(247, "Elemento='" + filterValue(emta.Elemento) + "'", "ProgIni");
            if (emts != null)
            {
                for (int i = 1; i <= emts.Length; i++)
                {
                    if ((emts[i - 1] as csiElementoTracciatoAltimetrico).ID == emta.ID)
                    {
                        if (i < emts.Length)
                        {
                            return emts[i] as csiElementoTracciatoAltimetrico;
                        }
                    }
                }
            }

            return null;
        }
        public csiElementoTracciatoAltimetrico getPreviousElementoTracciatoAltimetrico(csiElementoTracciatoAltimetrico emta)
        {
            csiObject[] emts = component.getObjectsFS(247, "Elemento='" + filterValue(emta.Elemento) + "'", "ProgIni");
            if (emts != null)
            {
                for (int i = 1; i <= emts.Length; i++)
                {
                    if ((emts[i - 1] as csiElementoTracciatoAltimetrico).ID == emta.ID)
                    {
                        if (i > 1)
                        {
                            return emts[i - 2] as csiElementoTracciatoAltimetrico;
                        }
                    }
                }
            }

            return null;
        }
        //############################################################################
        public double getQuotaProgettoTracciato(double prog)
        {
            // Linear elevation inside the EC row that covers prog. Example: QuotaIni 100, ProgIni
            // 40, Pendenza 2, prog 65 give 100.5. With rows present but none covering prog the
            // result is 0; only a null result falls back to getQuotaProgetto.
            string elLink = getLinkName();
            double ret = 0.0;
            csiObject[] ecs = component.getObjects((int)uTipoElemento.EC, "Elemento", elLink);
            if (ecs != null)
            {
                foreach (csiElementoTracciatoAltimetrico ec in ecs)
                {
                    if (prog >= ec.ProgIni && prog <= ec.ProgEnd)
                    {
                        return ec.QuotaIni + (prog - ec.ProgIni) * ec.Pendenza / 100.0;
                    }
                }
            }
            else
            {
                ret = getQuotaProgetto(prog);
            }
            return ret;
        }
        //############################################################################
        public double getLunghezzaByTracciato()
        {
            // Returns element 1 of the statistics for the layout lengths, or 0 when none;
            // makeSezioni treats 0 as no layout.
            double[] mm = component.getStatisticData2((int)uTipoElemento.ElementoTracciato, "Lunghezza","Elemento",getLinkName());
            if (mm != null)
            {
                return mm[1];
            }
            return 0.0;
        }
        //@@@
        public List<csiObjectMsgLink> makeSezioni(string objLink, IEdsCADView cadView)
        {
            // Asks for range, step, width and point count (an empty answer at any prompt stops),
            // clears this element's sections, then creates them along the layout or, without one,
            // along the polyline. Non-Alveo sections are then renumbered by progressive and their
            // altimetry is updated.
            csiObject[] ecs = component.getObjects((int)uTipoElemento.ElementoTracciato, "Elemento", getLinkName());
            
            component.clearMessages();
            double prog = 0;
            string sProgIni = "0";
            string sProgEnd = "0";
            string sPasso = "30";
            double L = getLunghezzaByTracciato();
            if (L == 0)
            {
                L = getLunghezza(0);
            }
            sProgEnd = ExtConvert.ToString(L);
            sProgIni = csiActionCommand.getInputNumber(component, this, "Da prog[m]", "", sProgIni,250);
            if (sProgIni == "")
            {
                return component.messages;
            }
            sProgEnd = csiActionCommand.getInputNumber(component, this, "a prog[m]", "", sProgEnd, 250);
            if (sProgEnd == "")
            {
                return component.messages;
            }
            sPasso = csiActionCommand.getInputNumber(component, this, "passo[m]", "", sPasso, 250);
            if (sPasso == "")
            {
                return component.messages;
            }
            strLen = csiActionCommand.getInputNumber(component, this, "larghezza sezione[m]", "", strLen, 300);
            if (strLen == "")
            {
                return component.messages;
            }
            strNpunti = csiActionCommand.getInputNumber(component, this, "Numero di punti per lato", "", strNpunti, 300);
            if (strNpunti == "")
            {
                return component.messages;
            }

            double progIni = ExtConvert.ToDouble(sProgIni);
            double progEnd = ExtConvert.ToDouble(sProgEnd);
            double passo = ExtConvert.ToDouble(sPasso);
            double sezLen = ExtConvert.ToDouble(strLen);
            // Convert.ToInt16 throws on values outside the short range and on non-numeric text.
            int numPunti = Convert.ToInt16(strNpunti);

            component.addMessage("Generazione sezioni da prog[m]: " + progIni.ToString());
            component.addMessage("Generazione sezioni a prog[m]: " + progEnd.ToString());
            component.addMessage("Passo[m]: " + passo.ToString());
            component.addMessage("Lunghezza della sezione[m]: " + sezLen.ToString());
            component.addMessage("Numero di punti: " + numPunti.ToString());

            //sezioni a passo costante
            if (csiType() != (int)uTipoElemento.Alveo)
            {
                // Only sections whose LinkET is this element are removed before new ones are made.
                component.clearData((int)uTipoElemento.Sezione, "LinkET", getLink());
            }
            else
            {
                component.clearData((int)uTipoElemento.SezioneAlveo, "LinkET", getLink());
            }
            if (ecs != null && ecs.Length != 0)
            {
                csiElementoTracciato ecor = null;
                csiElementoTracciato ecf = null;
                //elementi curvilinei
                if (ecs != null)
                {
                    // Every layout element gets a section at its start and at its end, rounded to
                    // two decimals.
                    foreach (csiObject obj in ecs)
                    {
                        ecor = obj as csiElementoTracciato;
                        csiSezioneTracciato.add(component, component.getNextName((int)uTipoElemento.Sezione, Nome + "."), ecor.getLink(), Math.Round(ecor.ProgIni,2), sezLen,numPunti, getSezioneTipo(), getLink());
                        csiSezioneTracciato.add(component, component.getNextName((int)uTipoElemento.Sezione, Nome + "."), ecor.getLink(), Math.Round(ecor.ProgIni + ecor.Lunghezza,2), sezLen, numPunti, getSezioneTipo(), getLink());
                    }
                }
                if (passo > 0)
                {
                    // Convert.ToInt16 rounds half to even. Example: 0 to 100 with step 30 gives 3
                    // + 1 = 4 sections at 0, 30, 60 and 90; with step 40, 2.5 rounds to 2, giving
                    // 0, 40 and 80.
                    int n = Convert.ToInt16((progEnd - progIni) / passo) + 1;
                    for (int i = 1; i <= n; i++)
                    {
                        prog = progIni + (i - 1) * passo;
                        if (prog > progEnd)
                        {
                            break;
                        }

                        ecor = getElementoTracciatoByProg(prog);
                        // When the sample moves into a new layout element, a section is also
                        // placed at the end of the previous one.
                        if (ecor != null && ecf != null && ecor.ID != ecf.ID)
                        {
                            csiSezioneTracciato.add(component, component.getNextName((int)uTipoElemento.Sezione, Nome + "."), ecf.getLink(), Math.Round(ecf.ProgIni + ecf.Lunghezza, 2), sezLen, numPunti, getSezioneTipo(), getLink());
                        }
                        if (ecor != null)
                        {
                            csiSezioneTracciato.add(component, component.getNextName((int)uTipoElemento.Sezione, Nome + "."), ecor.getLink(), prog, sezLen, numPunti, getSezioneTipo(), getLink());
                        }
                        else
                        {
                            component.addMessage("Elemento del tracciato non trovato alla prog: " + ExtConvert.ToString(prog));
                        }
                        ecf = ecor;
                    }
                    //fine tracciato
                    if (ecor != null)
                    {
                        // A last section is added at the end of the last element unless one
                        // already exists at that rounded progressive.
                        if (csiSezioneTracciato.find(component, ecor.getLink(), Math.Round(ecor.ProgIni + ecor.Lunghezza, 2)) == null)
                        {
                            csiSezioneTracciato.add(component, component.getNextName((int)uTipoElemento.Sezione, Nome + "."), ecor.getLink(), Math.Round(ecor.ProgIni + ecor.Lunghezza, 2), sezLen, numPunti, getSezioneTipo(), getLink());
                        }
                    }
                }
            }
            else
            {
                if (passo > 0)
                {
                    csiSezioneTracciato sez = null;
                    // Without a layout the count has no +1: 0 to 100 with step 30 gives 0, 30 and
                    // 60, named Nome.1 to Nome.3, with width 20 and the default point count rather
                    // than the answers. A final section Nome.4 at the element length uses the
                    // answers.
                    int n = Convert.ToInt16((progEnd - progIni) / passo);
                    for (int i = 1; i <= n; i++)
                    {
                        prog = progIni + (i-1) * passo;
                        if (csiType() == (int)uTipoElemento.Alveo)
                        {
                            sez = csiSezioneAlveo.add(component, Nome + "." + i.ToString(), getLink(), prog, 20, (int)uPunti.Sezione, getSezioneTipo(), getLink());
                        }
                        else
                        {
                            sez = csiSezioneTracciato.add(component, Nome + "." + i.ToString(), getLink(), prog, 20, (int)uPunti.Sezione, getSezioneTipo(), getLink());
                        }
                        if (sez != null)
                        {
                            sez.redraw();
                        }
                    }
                    if (csiType() != (int)uTipoElemento.Alveo)
                    {
                        if (csiSezioneTracciato.find(component, getLink(), Math.Round(Lunghezza,2)) == null)
                        {
                            sez = csiSezioneTracciato.add(component, Nome + "." + (n+1).ToString(), getLink(), Math.Round(Lunghezza, 2), sezLen, numPunti, getSezioneTipo(), getLink());
                            if (sez != null)
                            {
                                sez.redraw();
                            }
                        }
                    }
                    else
                    {
                        if (csiSezioneAlveo.find(component, getLink(), Math.Round(Lunghezza, 2)) == null)
                        {
                            sez = csiSezioneAlveo.add(component, Nome + "." + (n+1).ToString(), getLink(), Math.Round(Lunghezza, 2), sezLen, numPunti, getSezioneTipo(), getLink());
                            if (sez != null)
                            {
                                sez.redraw();
                            }
                        }
                    }
                }
            }
            
            // Only non-Alveo sections are renumbered and get their altimetry updated; for Alveo
            // the result is just counted.
            int cnt = 0;
            if (csiType() != (int)uTipoElemento.Alveo)
            {
                renameSezioniTracciato(cadView);
                csiSezioneTracciato.updateAltimetria(component, (int)uTipoElemento.Sezione);
                cnt = component.getDataCount((int)uTipoElemento.Sezione, "LinkET", getLink());
            }
            else
            {
                cnt = component.getDataCount((int)uTipoElemento.SezioneAlveo, "LinkET", getLink());
            }
            component.addMessage("Generate " + cnt.ToString() + " sezioni");
            if (cadView != null)
            {
                if (ecs != null)
                {
                    foreach (csiObject obj in ecs)
                    {
                        obj.draw(cadView.getCsiDrawMode());
                    }
                }
                cadView.setObjectSel(this);
            }
            return component.messages;
        }
        //@@@
        public virtual void addSezione(IEdsDrawView view, point2D pt)
        {
            // Asks for progressive, width and points per side; an empty answer stops. Strada
            // elements with a layout attach the section to the layout element at that progressive,
            // and nothing is added if none covers it; other cases attach to this link.
            string sProgr = "0";
            csiDrawMode mode=view.getCsiDrawMode();
            double prog = 0.0;
            csiSezioneTracciato obj1 = null;
            sProgr = csiActionCommand.getInputNumber(component, this, "Progressiva[m]", "]0;" + ExtConvert.ToString(Lunghezza) + "]", sProgr, 250);
            if (sProgr == "")
            {
                return;
            }
            strLen = csiActionCommand.getInputNumber(component, this, "larghezza sezione[m]", "", strLen, 250);
            if (strLen == "")
            {
                return;
            }
            strNpunti = csiActionCommand.getInputNumber(component, this, "Numero di punti per lato", "", strNpunti, 250);
            if (strNpunti == "")
            {
                return;
            }
            double sezLen = ExtConvert.ToDouble(strLen);
            int numPunti = Convert.ToInt16(strNpunti);
            if (csiType() != (int)uTipoElemento.Strada)
            {
                //aggiunge la sezione alla prog indicata
                prog = ExtConvert.ToDouble(sProgr);
                if (!Equals(sProgr, ""))
                {
                    if (csiType() != (int)uTipoElemento.Alveo)
                    {
                        obj1 = csiSezioneTracciato.add(component, Nome, getLink(), prog, sezLen,numPunti, getSezioneTipo(), getLink());
                    }
                    else
                    {
                        obj1 = csiSezioneAlveo.add(component, Nome, getLink(), prog, sezLen, numPunti ,getSezioneTipo(), getLink());
                    }
                }
            }
            else
            {
                if (component.getDataCount((int)uTipoElemento.ElementoTracciato, "Elemento", getLinkName()) > 0)
                {
                    prog = ExtConvert.ToDouble(sProgr);
                    csiElementoTracciato emt=getElementoTracciatoByProg(prog);
                    if(emt!=null)
                    {
                        obj1 = csiSezioneTracciato.add(component, Nome, emt.getLink(), prog, sezLen,numPunti, getSezioneTipo(), getLink());
                    }
                }
                else
                {
                    prog = ExtConvert.ToDouble(sProgr);
                    if (!Equals(sProgr, ""))
                    {
                        obj1 = csiSezioneTracciato.add(component, Nome, getLink(), prog, sezLen, numPunti, getSezioneTipo(), getLink());
                    }
                }
            }
            if (obj1 != null)
            {
                obj1.draw(mode);
            }
        }
        //@@@ 
        public virtual void addSezione(IEdsCADView view, point2D pt1, point2D pt2)
        {
            
        }
        //##########################################################################
        public csiSezioneTracciato addSezioneTracciato(double progressiva, double len, int punti)
        {
            // Without a layout the section is added to this link with an empty progressive string;
            // otherwise to the layout element covering progressiva, and null is returned if none
            // does.
            csiSezioneTracciato s = null;
            if (component.getDataCount((int)uTipoElemento.ElementoTracciato, "Elemento", getLinkName()) == 0)
            {
                s = csiSezioneTracciato.add(component, this.Nome, getLink(), "", len,punti, getSezioneTipo());
            }
            else
            {
                csiElementoTracciato emt=getElementoTracciatoByProg(progressiva);
                if(emt!=null)
                {
                    s = csiSezioneTracciato.add(component, this.Nome, emt.getLink(), progressiva, len,punti, getSezioneTipo(), getLink());
                }
            }
            return s;
        }
        //##########################################################################
        public void renameSezioniTracciato(IEdsCADView view)
        {
            // Sections are renamed in Progressiva order. The first pass gives temporary "_" names
            // so that no section is renamed into a name another section still holds; the second
            // sets Nome.1, Nome.2 and so on.
            csiObject[] os = component.getObjectsFS((int)uTipoElemento.Sezione, "LinkET='" + filterValue(this.getLink())+"'", "Progressiva");
            string n;
            if (os != null && os.Length != 0)
            {
                for (int i = 1; i <= os.Length; i++)
                {
                    n = "_" + Nome + "." + i.ToString();
                    os[i - 1].setVar("Nome", n);
                }
                for (int i = 1; i <= os.Length; i++)
                {
                    n = Nome + "." + i.ToString();
                    os[i - 1].setVar("Nome", n);
                }
            }
        }
        //@@@@@@@@@
        public virtual void makeVertex()
        {
            // Creates one csiVertice for each vertex, positioned by adding the getRif offsets
            // back, with LinkPos set to the vertex number.
            csiRifInfo r = getRif();
            coords = loadCoords(0);
            for (int i = 1; i <= coords.Length; i++)
            {
                csiVertice v = new csiVertice(component);
                v.createDataRow();
                v.setDefault();
                v.Stile = StileVertice;
                v.Link = getLink();
                v.LinkPos = i.ToString();
                v.Nome = getName() + "." + i.ToString();
                v.setVar("X", r.x + coords[i - 1].x);
                v.setVar("Y", r.y + coords[i - 1].y);
                component.addNewObject(v);
            }
        }
        //@@@@@@@@@
        public virtual void showVertex()
        {
            csiActionCommand cCmd = new csiActionCommand(component, this);
            cCmd.cmd = (int)uFunzioniPerOggetto.dataList;
            cCmd.ot_type = (int)uTipoElemento.Vertice;
            cCmd.title = "Vertici di " + objectName() + "." + getName();
            component.switchCommand(cCmd);
        }
        private void insertSezioniTracciatoInVista(string tavName)
        {
            // Places every Sezione object in the named Tavola as a row of views 25 units apart,
            // starting at the origin.
            csiTavola tav = (csiTavola)component.getObject((int)uTipoElemento.Tavola, "Nome", tavName);
            if (tav != null)
            {
                double X = 0;
                double Y = 0;
                double DX = 25;
                double DY = 0;
                csiObject[] objs = component.getObjects((int)uTipoElemento.Sezione);
                if (objs != null)
                {
                    foreach (csiObject obj in objs)
                    {
                        csiVista.add(component, tav.getLink(), obj.objectName(), obj.ID, obj.getName(), "3", "", X, Y, 1, 1, 0);
                        X += DX;
                        Y += DY;
                    }
                }
            }
        }
        #endregion Livelletta
        #region Draw
        public override csiShape2D getShape2D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneMultiLinea.getShape2D(this, mode, null);
        }
        public override csiShape3D getShape3D(csiDrawMode mode, csiRifInfo rif)
        {
            return csiRappresentazioneMultiLinea.getShape3D(this, mode, rif);
        }
        public virtual void drawVertex(csiDrawMode mode, bool bOnlyInternal)
        {
            // Draws the rows of the whole Vertice table, skipping the first and last when only
            // inner vertices are wanted; with one row or fewer nothing is drawn.
            int last = component.getDataCount((int)uTipoElemento.Vertice);
            if (last <= 1) return;
            int first = 1;
            if (bOnlyInternal)
            {
                first = 2;
                last = last - 1;
            }

            for (int i = first; i <= last; i++)
            {
                csiVertice v = (csiVertice)component.getObject((int)uTipoElemento.Vertice, i);
                v.draw(mode);
            }
        }
		//############################################################################
		/// <summary>
		/// disegna l'expandschema
		/// </summary>
		/// <param name="mode"></param>
        public override void draw(csiDrawMode mode)
        {
            // Loads the vertices for this draw mode. A linear element with fewer than two tries to
            // build them from Origine and Recapito, and if there are still fewer than two nothing
            // is drawn. A disabled element is skipped under the "dep" extension.
            coords = loadCoords(mode.drawmode);
            if (getGeometryType("pianta").Equals("lineare"))
            {
                if (Equals(coords, null) || coords.Length < 2)
                {
                    createConnessioni(mode, false);
                }
            }
            if (Equals(coords, null) || coords.Length < 2)
            {
                return;
            }
            if (Disabilitato && getExt().Equals("dep")) return;
            csiObject viewCurrent = component.getDrawObject(mode.view);
            // When the view is drawing an element of this same type, its vertex display options
            // are copied into the shared static fields.
            if (viewCurrent.csiType() == csiType())
            {
                csiViewOption vo = (csiViewOption)mode.viewObjectOptions;
                    if (!Equals(vo, null))
                    {
                        bVisualizzaVertici = vo.VisualizzaVerticiInterni;
                        StileVertice = vo.StileVertice;
                    }
            }
           
            if (elemInterni == null)
            {
                elemInterni = getElementiInterni(mode);
            }

            string layNameParent = getLayerName(mode);
            mode.view.addLayer(layNameParent, csiColor.foreground, 0, true);
            // Drawing happens on this element's layer; the previous layer is restored at the end.
            string layCurrName = mode.view.changeLayer(layNameParent); //il layer corrente corrisponde al layer dell'oggetto
            
            component.drawReferences(mode, getLink());
            //################### disegna il corpo
            if (mode.drawmode == (int)uDrawModes.pian)
            {
                // In plan mode the shape is not drawn when the view mode is "Planimetria".
                if (!mode.viewmodeName.Equals("Planimetria"))
                {
                    if (rif == null) rif = getRif(viewCurrent);
                    csiShape2D sh = getShape2D(mode, rif);
                    if (sh != null)
                    {
                        sh.draw(mode.cadView());
                    }
                }
                // Vertex markers are shown only for Condotta; the vertex table is cleared and
                // rebuilt on every draw.
                if (bVisualizzaVertici && csiType() == (int)uTipoElemento.Condotta)
                {
                    component.clearData((int)uTipoElemento.Vertici);
                    makeVertex();
                    drawVertex(mode, true);
                }
                //tracciato
                if (getExt().Equals("road"))
                {
                    drawTracciato(mode);
                    drawSezioni(mode);
                }
            }
            else if (mode.drawmode == (int)uDrawModes.pia)
            {
                csiRifInfo r = getRif(viewCurrent);
                csiShape3D sh = getShape3D(mode, r);
                if (sh != null)
                {
                    sh.drawSolid(mode.cadView());
                }
            }
            else if (mode.drawmode == (int)uDrawModes.profis)
            {
                // A Strada with layout elements draws its altimetric rows; every other case draws
                // the profile built from the vertices.
                if (csiType() == (int)uTipoElemento.Strada)
                {
                    if (component.getDataCount((int)uTipoElemento.ElementoTracciato, "Elemento", getLinkName()) > 0)
                    {
                        drawProfiloTracciato(mode, viewCurrent.getChildRif(this));
                    }
                    else
                    {
                        drawProfilo(mode, viewCurrent.getChildRif(this));
                    }
                }
                else
                {
                    drawProfilo(mode, viewCurrent.getChildRif(this));
                }
            }
            else if (mode.drawmode == (int)uDrawModes.Schema)
            {
                drawSezione(mode, viewCurrent.getChildRif(), 0, 0, null, "");
            }
            else if (mode.drawmode == (int)uDrawModes.planimetria)
            {
                if (rif == null) rif = getRif(viewCurrent);
                csiShape2D sh = getShape2D(mode, rif);
                if (sh != null)
                {
                    sh.draw(mode.cadView());
                }
            }
            else if (mode.drawmode == (int)uDrawModes.mappa)
            {
                // In map mode the colour and width come from the element's style, with acqua and 1
                // as defaults.
                csiColor col = csiColor.acqua; double width = 1;
                csiStile st = component.getStile(Stile);
                if (st != null)
                {
                    col = st.ColoreMappa;
                    width = st.DimMappa;
                }
                mode.view.setTooltip(getTooltip(mode));
                mode.view.setLink(getLink());
                mode.gisView().addPolyline(col, (int)width, point2D.getList2D(loadCoords(mode.drawmode), 1, 1));
            }
            //#################### disegna gli elementi interni
            mode.parent = this;
            // Internal elements are drawn after the body, with this element as their parent, and
            // only those that say they can draw in this mode.
            if (elemInterni != null)
            {
                foreach (csiProduct prd in elemInterni)
                {
                    if (prd.canDraw(mode))
                    {
                        prd.draw(mode);
                    }
                }
            }
            mode.view.changeLayer(layCurrName); //a fine disegno se ritorna al layer iniziale
        }
		//############################################################################
		public virtual void drawTracciato(csiDrawMode mode)
		{
			// Layout elements are drawn in Pos order.
			csiObject[] objs=component.getObjectsFS((int)uTipoElemento.ElementoTracciato, "Elemento='" + filterValue(getLinkName())+"'","Pos");
			if (objs != null)
			{
				foreach (csiObject obj in objs)
				{
					obj.draw(mode);
				}
			}
		}
		//############################################################################
		public virtual void drawSezioni(csiDrawMode mode)
		{
			// Draws the sections whose Link is this element.
			csiObject[] objs = component.getObjects((int)uTipoElemento.Sezione, "Link", getLink());
			if (objs != null)
			{
				foreach (csiObject obj in objs)
				{
					obj.draw(mode);
				}
			}
		}
		//############################################################################
		public virtual  bool drawProfiloTracciato(csiDrawMode mode, csiRifInfo rif)
		{
			// Returns false when there are no EC rows, so the caller can tell that nothing was
			// drawn.
			csiObject[] objs = component.getObjects((int)uTipoElemento.EC, "Elemento", getLinkName());
			if (objs != null && objs.Length != 0)
			{
				foreach (csiObject obj in objs)
				{
					obj.draw(mode);
				}
			}
			else
			{
				return false;
			}
			return true;
		}

        //############################################################################
        /// <summary>
        /// disegna il profilo corrente
        /// </summary>
        /// <param name="mode">modalità di disegno</param>
        /// <param name="rif">:sistema di riferimento relativo in profisDim</param>
        public virtual void drawProfilo(csiDrawMode mode, csiRifInfo rif)
        {
            // Builds the profile points and then draws up to five lines, depending on the view
            // options. A Tipologia and a style are required; any enabled option also needs a
            // Forma2D.
            IEdsCADView v = mode.cadView();
            csiObject currObj =(csiObject) v.getObjectDraw();

            csiProfilo.ViewOption opt = (csiProfilo.ViewOption)mode.viewObjectOptions;
            csiTipologia tipologia = getTipologia();
            csiForma2D forma2D = tipologia != null ? tipologia.Forma2D : null;
            csiStile st = component.getStile(Stile);

            if (tipologia == null || st == null) return;

            if (currObj != null && currObj.csiType() == (int)uTipoElemento.Profilo)
            {
                currentProfilo = (csiProfilo)currObj;
            }
            List<point3D> pts = new List<point3D>();
            double Lp;
            double Y;
            double L = Lunghezza;
            int n = getNumSalti();
            if (rif.alfa != 180)
            {
                // Each point is x = rif.x + prog*sc and y = rif.y + (Y - drops)*sc2, where Y is
                // territorio Z minus depth. Example: prog 25, Y 98, no drops, sc 1, sc2 10, rif at
                // 0 give (25, 980).
                for (int i = 1; i <= coords.Length; i++)
                {
                    double sl = getNumSalti(i, false);
                    Lp = csiRappresentazioneMultiLinea.getProg(this, i, false);
                    Y = territorio.getZ(coords[i - 1].x, coords[i - 1].y, uSdM.m, false) - coords[i - 1].z;
                    // At a vertex with drops, every pozzetto with a non-zero salto between the
                    // previous and the current progressive adds a vertical pair of points, so the
                    // line steps down at the pozzetto.
                    if (i > 1 && sl > 0)
                    {
                        double LpPrecedente = csiRappresentazioneMultiLinea.getProg(this, i - 1, false);
                        //disegna i pozzetti
                        csiObject[] pozzetti = getPozzetti(LpPrecedente, Lp);
                        if (Equals(pozzetti, null) || pozzetti.Length == 0)
                        {
                            pts.Add(new point3D(rif.x + Lp * rif.sc, rif.y + (Y - sl) * rif.sc2));
                        }
                        else
                        {
                            //trova il dislivello iniziale del trattocorrente
                            double Y0 = getRif(coords[i - 2].x, coords[i - 2].y).z - coords[i - 2].z - getNumSalti(i - 1, false);
                            double sld = 0;
                            for (int j = 1; j <= pozzetti.Length; j++)
                            {
                                if (pozzetti[j - 1].getVarD("salto") != 0)
                                {
                                    double LpPozzetto = ((csiPozzetto)pozzetti[j - 1]).getProg();
                                    double yp1 = Y0 - (LpPozzetto - LpPrecedente) * pendenza - sld;
                                    double yp0 = yp1 - pozzetti[j - 1].getVarD("salto");
                                    pts.Add(new point3D(rif.x + LpPozzetto * rif.sc, rif.y + yp1 * rif.sc2));
                                    pts.Add(new point3D(rif.x + LpPozzetto * rif.sc, rif.y + yp0 * rif.sc2));
                                    sld += pozzetti[j - 1].getVarD("salto");
                                }
                            }
                            pts.Add(new point3D(rif.x + Lp * rif.sc, rif.y + (Y - sl) * rif.sc2));
                        }
                    }
                    else
                    {
                        pts.Add(new point3D(rif.x + Lp * rif.sc, rif.y + (Y - sl) * rif.sc2));
                    }
                    //salto
                    if (n > 0 && i >= 1 && i <= coords.Length)
                    {
                        // A drop at this vertex adds a second point straight below it.
                        double salto = getSalto(i);
                        if (salto != 0)
                        {
                            pts.Add(new point3D(rif.x + Lp * rif.sc, rif.y + (Y - sl - salto) * rif.sc2));
                        }
                    }
                }
            }
            else
            {
                //orientamento profilo
                //alfa=180
                for (int i = coords.Length; i >= 1; i--)
                {
                    // With rif.alfa 180 the profile is mirrored: vertices are walked from the last
                    // one, and x uses length minus progressive.
                    double sl = getNumSalti(i, false);

                    //xp calcola la progressiva del punto i-simo
                    Lp = L - csiRappresentazioneMultiLinea.getProg(this, i, false);
                    Y = getRif(coords[i - 1].x, coords[i - 1].y).z - coords[i - 1].z;
                    pts.Add(new point3D(rif.x + Lp * rif.sc, rif.y + (Y - sl) * rif.sc2));
                    if (n > 0 && i >= 1 && i <= coords.Length)
                    {

                        double salto = getSalto(i);
                        if (salto != 0)
                        {
                            pts.Add(new point3D(rif.x + Lp * rif.sc, rif.y + (Y - sl - salto) * rif.sc2));
                        }
                    }

                }
            }
            rifcoords = pts.ToArray();

            // Each line saves the pen, tags the tooltip and link, draws, then restores the pen.
            // The "fondo" line lies the Forma2D height below the points, except for Canale, where
            // the points are used as they are.
            if (opt.bFondoProgetto)
            {
                csiColor col = v.getColor();
                mode.tags = "fondo";
                v.setTooltip(getTooltip(mode));
                v.setLink(csiType(), ID);
				
				//attibuta colore e tipo penna al plot dalla tipologia
                if (!Equals(profiloViewOptions,null))
                {
                    v.setColor(profiloViewOptions.colFP);
                    v.setPenStyle(profiloViewOptions.psFP);
                }
                v.polyline3DStart(csiColor.black, "VUOTO", rifcoords.Length);
                foreach (point3D p in rifcoords)
                {
                    double offsetQ = 0;
                        offsetQ = forma2D.getAltezza(uSdM_L.m) * rif.sc2;
                    if (csiType() == (int)uTipoElemento.Canale)
                    {
                        offsetQ = 0;
                    }
                    v.polyline3DAdd(p.x, p.y - offsetQ, p.z);
                }
                v.polyline3DEnd(false);
                v.setColor(col);
                v.setPenStyle(PenStyle.solid);
            }

            if (opt.bCieloProgetto)
            {
                csiColor col = v.getColor();
                mode.tags = "cielo";
                v.setTooltip(getTooltip(mode));
                v.setLink(csiType(), ID);

                //attibuta colore e tipo penna al plot dalla tipologia
                if (!Equals(profiloViewOptions,null))
                {
                    v.setColor(profiloViewOptions.colCP);
                    v.setPenStyle(profiloViewOptions.psCP);
                }
                v.polyline3DStart(csiColor.black, "VUOTO", rifcoords.Length);
                // The "cielo" line uses the points as they are, except for Canale, which is raised
                // by the Forma2D height.
                foreach (point3D p in rifcoords)
                {
                    double offsetQ = 0;
                    if (csiType() == (int)uTipoElemento.Canale)
                    {
                        offsetQ = forma2D.getAltezza(uSdM_L.m) * rif.sc2;
                    }
                    v.polyline3DAdd(p.x, p.y + offsetQ, p.z);
                }
                v.polyline3DEnd(false);
                v.setColor(col);
                v.setPenStyle(PenStyle.solid);
            }

            if (opt.bAsseProgetto)
            {
                csiColor col = v.getColor();
                mode.tags = "asse";
                v.setTooltip(getTooltip(mode));
                v.setLink(csiType(), ID);
                //attibuta colore e tipo penna al plot dalla tipologia
                if (!Equals(profiloViewOptions, null))
                {
                    v.setColor(profiloViewOptions.colAP);
                    v.setPenStyle(profiloViewOptions.psAP);
                }
                v.polyline3DStart(csiColor.black, "VUOTO", rifcoords.Length);
                foreach (point3D p in rifcoords)
                {
                    double offsetQ = 0;
                        // The "asse" line is half the Larghezza below the points, or half above
                        // for Canale.
                        offsetQ = forma2D.Larghezza / 2.0 * rif.sc2;
                    if (csiType() == (int)uTipoElemento.Canale)
                    {
                        offsetQ = -forma2D.Larghezza / 2.0 * rif.sc2;
                    }
                    v.polyline3DAdd(p.x, p.y - offsetQ, p.z);
                }
                v.polyline3DEnd(false);
                v.setColor(col);
                v.setPenStyle(PenStyle.solid);
            }

            if (opt.bhu)
            {
                csiColor col = v.getColor();
                mode.tags = "hu";
                v.setTooltip(getTooltip(mode));
                v.setLink(csiType(), ID);
                //attibuta colore e tipo penna al plot dalla tipologia
                if (!Equals(profiloViewOptions, null))
                {
                    v.setColor(profiloViewOptions.colhu);
                    v.setPenStyle(profiloViewOptions.pshu);
                }
                v.polyline3DStart(csiColor.black, "VUOTO", rifcoords.Length);
                foreach (point3D p in rifcoords)
                {
                    double offsetQ = 0;
                        offsetQ = forma2D.getAltezza(uSdM_L.m) * rif.sc2;
                    if (csiType() == (int)uTipoElemento.Canale)
                    {
                        offsetQ = 0;
                    }

					//h
                    {
                        // "hu" starts from the same offset as "fondo" and rises by the stored h
                        // divided by 100.
                        offsetQ -= getVarD("h") / 100.0 * rif.sc2;
                    }
                    v.polyline3DAdd(p.x, p.y - offsetQ, p.z);
                }
                v.polyline3DEnd(false);
                v.setColor(col);
                v.setPenStyle(PenStyle.solid);
            }

            if (opt.bhc)
            {
                csiColor col = v.getColor();
                mode.tags = "hc";
                v.setTooltip(getTooltip(mode));
                v.setLink(csiType(), ID);
                //attibuta colore e tipo penna al plot dalla tipologia
                if (!Equals(profiloViewOptions,null))
                {
                    v.setColor(profiloViewOptions.colhc);
                    v.setPenStyle(profiloViewOptions.pshc);
                }
                v.polyline3DStart(csiColor.black, "VUOTO", rifcoords.Length);
                foreach (point3D p in rifcoords)
                {
                    double offsetQ = 0;
                        offsetQ = forma2D.getAltezza(uSdM_L.m) * rif.sc2;
                    if (csiType() == (int)uTipoElemento.Canale)
                    {
                        offsetQ = 0;
                    }

                    // "hc" rises from the "fondo" offset by the stored hc, without the division by
                    // 100 used for h.
                    offsetQ -= getVarD("hc") * rif.sc2;
                    v.polyline3DAdd(p.x, p.y - offsetQ, p.z);
                }
                v.polyline3DEnd(false);
                v.setColor(col);
                v.setPenStyle(PenStyle.solid);
            }
        }
		//###########################################################################
		public virtual point3D[] drawSezione(csiDrawMode mode, csiRifInfo rif, double Prog, double Qp_asse, point2D[] terreno, string selSezoneTipo)
		{
			// The drawing depends on the prefix of Forma2D.Tipo, tested in this order. Round and
			// egg shapes draw two circles centred D/2 below rif (D 1.0 with sc 50 gives a centre
			// 25 below and an outer radius 25). Box, rectangle and trapezoid shapes draw outlines;
			// "Poligonale" draws the stored points. The first four return a single point (0,
			// Qp_asse); the others return null.
			csiForma2D forma2d = getTipologia().Forma2D;
			IEdsCADView v = mode.cadView();
            if (forma2d.Tipo.StartsWith("Circolare") || forma2d.Tipo.StartsWith("Ovoidale"))
			{
				v.setColor(csiColor.acqua);
                mode.view.setLink(csiType(), ID);
                mode.view.setTooltip(getTooltip(mode));
				double D = forma2d.getDiametro(uSdM_L.m);
				double D1 = forma2d.getDiametroInterno(uSdM_L.m);
				double s = forma2d.getSpessore(uSdM_L.m);
				v.addCircle(rif.x,  rif.y - D/2.0* rif.sc,  D / 2.0 * rif.sc);
				v.addCircle(rif.x,  rif.y - D / 2.0 * rif.sc,  D1 / 2.0 * rif.sc);
				double Qp = getQuotaProgetto(Prog);
				Dictionary<string, string> lst = new Dictionary<string, string>();
				lst.Add("Tipologia.Nome", getTipologia().Nome);
				lst.Add("Qprogetto", Qp.ToString("0.##"));
				v.addBlock3d(rif.x,rif.y,0.0,component.getBlocksPath()+"sezione_progetto.dwg",1,1,0,getLink(),false,lst);
				v.setColor(csiColor.foreground);
				
				point3D pnt = new point3D(0, Qp_asse, 0);
				return new point3D[] { pnt };
			}
            else if (forma2d.Tipo.StartsWith("Scatolare"))
			{
				mode.cadView().setColor(csiColor.acqua);
                mode.view.setLink(csiType(), ID);
                mode.view.setTooltip(getTooltip(mode));
				double Larghezza = forma2d.getLunghezza(uSdM_L.m);
				double Altezza = forma2d.getAltezza(uSdM_L.m);
				double AltezzaLorda = forma2d.getAltezzaLorda(uSdM_L.m);
                double Spessore = forma2d.getSpessore(uSdM_L.m);
                List<point2D[]> wll = Shape.getScatolarePoints(new point2D(rif.x, rif.y - (AltezzaLorda - Spessore) * rif.sc), Larghezza * rif.sc, Altezza * rif.sc,Spessore*rif.sc);
				if (wll != null)
				{
					mode.cadView().polylineStart(csiColor.foreground,"VUOTO",wll[0].Length);
					foreach (point2D pt in wll[0])
					{
						mode.cadView().polylineAdd(pt.x, pt.y);

					}
					mode.cadView().polylineEnd(true);

					mode.cadView().polylineStart(csiColor.foreground, "VUOTO", wll[1].Length);
					foreach (point2D pt in wll[1])
					{
						mode.cadView().polylineAdd(pt.x, pt.y);

					}
					mode.cadView().polylineEnd(true);
				}
                double Qp = getQuotaProgetto(Prog);
                Dictionary<string, string> lst = new Dictionary<string, string>();
                lst.Add("Tipologia.Nome", getTipologia().Nome);
                lst.Add("Qprogetto", Qp.ToString("0.##"));
                v.addBlock3d(rif.x, rif.y, 0.0, component.getBlocksPath() + "sezione_progetto2.dwg", 1, 1, 0, getLink(), false, lst);
				mode.cadView().setColor(csiColor.foreground);
				point3D pnt = new point3D(0, Qp_asse, 0);
				return new point3D[] { pnt };
			}
            else if (forma2d.Tipo.StartsWith("Rettangolare") || forma2d.Tipo.StartsWith("U"))
			{
				mode.cadView().setColor(csiColor.acqua);
                mode.view.setLink(csiType(), ID);
                mode.view.setTooltip(getTooltip(mode));
				double B = forma2d.getLunghezza(uSdM_L.m);
				double b = B / 2.0;
				double H = forma2d.getAltezza(uSdM_L.m);
				double s = forma2d.getSpessore(uSdM_L.m);
				point2D[] wl = Shape.getTrapeziaPoints(new point2D(rif.x, rif.y - (H + s) * rif.sc), B * rif.sc, H * rif.sc, 0, s* rif.sc);
				if (wl != null)
				{
					mode.cadView().polylineStart(csiColor.foreground, "//", wl.Length);
					foreach (point2D p in wl)
					{
						mode.cadView().polylineAdd(p.x, p.y);
					}
					mode.cadView().polylineEnd(true);
				}
				mode.cadView().setColor(csiColor.foreground);
				point3D pnt = new point3D(0, Qp_asse, 0);
				return new point3D[] { pnt };
			}
            else if (forma2d.Tipo.StartsWith("Trapezia"))
			{
				mode.cadView().setColor(csiColor.acqua);
                mode.view.setLink(csiType(), ID);
                mode.view.setTooltip(getTooltip(mode));
				double B = forma2d.getLunghezza(uSdM_L.m);
				double b = B / 2.0;
				double H = forma2d.getAltezza(uSdM_L.m);
				double inc = forma2d.getInclinazione();
				double s = forma2d.getSpessore(uSdM_L.m);
				point2D[] wl = Shape.getTrapeziaPoints(new point2D(rif.x, rif.y - (H + s) * rif.sc), B * rif.sc, H * rif.sc, inc,s* rif.sc);
			
				if (wl != null)
				{
					mode.cadView().polylineStart(csiColor.foreground, "//", wl.Length);
					foreach (point2D p in wl)
					{
						mode.cadView().polylineAdd(p.x, p.y);
					}
					mode.cadView().polylineEnd(true);
				}
				mode.cadView().setColor(csiColor.foreground);
				point3D pnt = new point3D(0, Qp_asse, 0);
				return new point3D[] { pnt };
			}
			point3D[] bb = null;
            if (forma2d.Tipo.StartsWith("Poligonale"))
			{
				bb=forma2d.Punti;
			}
			if (!Equals(bb, null) && bb.Length != 0)
			{
				mode.cadView().setColor(csiColor.acqua);
                mode.view.setLink(csiType(), ID);
                mode.view.setTooltip(getTooltip(mode));
				mode.cadView().polyline3DStart(csiColor.grey, "VUOTO", bb.Length);
				for (int i = 1; i <= bb.Length; i++)
				{
                // Polygon points are scaled from rif; for Canale they are shifted down by the
                // Forma2D Lunghezza.
                double offsetQ = bb[i - 1].y * rif.sc;
                    if (csiType() == (int)uTipoElemento.Canale)
                    {
                        offsetQ = (bb[i - 1].y - forma2d.Lunghezza) * rif.sc;
                    }

                    mode.cadView().polylineAdd(rif.x + bb[i - 1].x * rif.sc, rif.y + offsetQ);
				}
				mode.cadView().polylineEnd(false);
				
				mode.cadView().setColor(csiColor.foreground);
			}
			return null;
		}
		#endregion Draw
        #region automazioni
        /// <summary>
        /// task generazione di punti su vertici
        /// </summary>
        /// <param name="elem"></param>
        public static void makePoints(csiProduct elem)
        {
            // For each vertex without a topographic point within 1 unit, a point is created at its
            // plan position with the territorio Z, and it is georeferenced when that applies.
            // Elements with fewer than two vertices, or no territorio, are left alone.
            csiTerritorio land = (csiTerritorio)elem.component.getTerritorio();
            if (land == null) return;
            point3D[] coords = elem.loadCoords(0);
            if (coords != null && coords.Length >= 2)
            {
                foreach (point3D p in coords)
                {
                    csiPuntoTopografico P = csiPuntoTopografico.find(elem.component, p, 1);
                    if (P == null)
                    {
                        double Z = 0;
                        Z = land.getZ(p.x, p.y, uSdM.m, false);
                        point3D t = new point3D(p.x,p.y,Z);
                        P = csiPuntoTopografico.add(elem.component, "", t);
                        if (P != null && P.isGis())
                        {
                            csiGeoreferenziazione.updateObjByCAD(elem.component, P, t);
                        }
                    }

                }
            }
        }
        #endregion automazioni
        //###########################################################################
		/// <summary>
		/// calcolo oggetto corpo del produttore puro base
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="varname"></param>
		/// <param name="value"></param>
		/// <returns>valore di ritorno</returns>
		public override double calc(object sender, string varname, double value)
		{
			// Returns the value unchanged for every variable.
			return value;
		}
        //############################################################################
        public class csiViewOption
        {
            /// <summary>
            /// Option object for the view's property grid; it starts from the shared vertex style,
            /// and draw copies both values back into the static fields.
            /// </summary>
            public bool _VisualizzaVerticiInterni;
            public string _StileVertice = "";

            public csiViewOption()
            {
                _StileVertice = csiEMTrasporto.StileVertice;
            }

            [TypeConverter(typeof(edsBooleanConverter))]
            [DisplayName("Visualizza vertici interni")]
            [Description("Visualizza i vertici interni")]
            [Category("B) Planimetria")]
            public bool VisualizzaVerticiInterni
            {
                set { _VisualizzaVerticiInterni = value; }
                get
                {
                    return _VisualizzaVerticiInterni;
                }
            }

            [Description("Stile applicato al vertice")]
            [Category("A) Generale")]
            public string StileVertice
            {
                set { _StileVertice = value; }
                get
                {
                    return _StileVertice;
                }
            }
        }
    }
	#endregion
}
