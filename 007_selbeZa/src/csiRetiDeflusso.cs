/*
 * Converts a drainage-network document to and from SWMM models and loads simulation results back
 * into it. The component registers its object types, creates objects on demand through getObject,
 * and allows rain, curve, series and pattern nodes only in simulation mode. fill, reached through
 * importINP, rebuilds rain gauges, subcatchments, junctions and conduits from a parsed SWMM model.
 * makeModelSWMM walks the stored objects in a fixed order to build a SWMM model, which exportINP
 * writes out as an .INP file. The retrieveResults methods write time-stamped results beside the
 * active file, clear the previous result object and load the new file into it; the SWMM variants
 * first call checkSimulationObject to align the simulation object with the network's start and end
 * times.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace selbeZa
{
	/// <summary>
	/// Network component whose main object is the single RETESM network record (index 1). Most
	/// export and result methods read units, models, times and step from that record.
	/// </summary>
	public class csiRetiDeflusso : csiComponent
	{
		#region public

		/// <summary>
		/// The empty second argument passes no DWG handling to the base component.
		/// </summary>
		public csiRetiDeflusso(string path)
			: base(path, "")	// non gestisce file DWG
		{ }

		/// <summary>
		/// Order matters here: base types come first, then one prototype of each network object
		/// type, then the sub-components. The data set is created only after every type is known.
		/// </summary>
		public override void registerObjects()
		{
			// Runs before the local registrations so the base types are in place when the network
			// types are added.
			base.registerObjects();

			// bisogna registrare le prime istanze per la corretta inizializzazione
            registerObject(new csiRDPioggia(this));
            // Subcatchments are registered here even though getObject has no case for them; their
            // instances come from the base getObject.
            registerObject(new csiRDBacino(this));
			registerObject(new csiRDNodo(this));
            registerObject(new csiRDTratto(this));
            registerObject(new csiRDTimePattern(this));
            registerObject(new csiRDTimeSeries(this));

            // a questo punto tutti gli oggetti sono inizalizzati e si può procedere
            // all'inizializzazione del tavolo di lavoro
            if (!object.Equals(wizardData, null)) wizardData = null;

			// Each sub-component is bound to this component before it registers, so its own
			// registration can reach the component. Null entries are skipped.
			foreach (ISubComponent c in subComponents)
				if (!object.Equals(c, null))
				{
					// Binding comes before registration; reversing the two calls would let a
					// sub-component register without a component to attach to.
					c.setComponent(this);
					c.registerObjects();
				}

			// The data set is built only here, once all object types, local and sub-component,
			// have been registered.
			createDataSet();
			// Warnings start empty after each registration; addWarning calls made during export
			// are collected in this list.
			warnings = new List<csiObjectMsgLink>();
		}

		/// <summary>
		/// The tree root uses the hydraulics image.
		/// </summary>
		public override int getRootImage() { return (int)csiEventi.image.idraulica; }

        /// <summary>
        /// Builds a typed wrapper for a row of ot_type. The five network types handled here are
        /// created directly; every other type, RETESM and RD_BACINO included, is left to the base.
        /// bInit is passed on only to the base.
        /// </summary>
        public override csiObject getObject(int ot_type, int index, bool bInit)
		{
			// Stays null if the base returns nothing, in which case no data row is created.
			csiObject o = null;
			// As in csiComponent.getObject: an index past the rows gives no object.
			if (index > 0 && index < (int)csiy.INDEXED_OBJECT_TEMP && index > getDataCount(ot_type)) return null;

			// The constructors get true as their third argument, whatever bInit holds.
			switch (ot_type)
			{
				case csiEventi.tipoOggetto.RD_PIOGGIA: o = new csiRDPioggia(this, index, true); break;
				case csiEventi.tipoOggetto.RD_NODE: o = new csiRDNodo(this, index, true); break;
				case csiEventi.tipoOggetto.RD_LINK: o = new csiRDTratto(this, index, true); break;
                case csiEventi.tipoOggetto.TIME_PATTERN: o = new csiRDTimePattern(this, index, true); break;
                case csiEventi.tipoOggetto.TIME_SERIES: o = new csiRDTimeSeries(this, index, true); break;
				default: o = base.getObject(ot_type, index, bInit); break;
			}

			// Every object returned, including those built by the base, gets its data row created
			// before the caller receives it.
			if (o != null) o.createDataRow();

			return o;
		}

		/// <summary>
		/// Version and description strings reported by this driver.
		/// </summary>
		public override string getVersion() { return "1.0.1"; }
		public override string getInfo() { return "Reti di deflusso"; }

		/// <summary>
		/// Fixed application code and driver name that identify this component.
		/// </summary>
		public override int getCodeApp() { return 123; }
		public override string getDriverName() { return "RetiDeflusso"; }

		/// <summary>
		/// After the base load, checks the single network object and then clears the modified flag,
		/// so a freshly loaded or new document does not start out marked as changed.
		/// </summary>
		public override void onLoad(bool bNew)
		{
			base.onLoad(bNew);

			// Runs after base.onLoad, so it works on the loaded data.
			checkSingleObj(csiEventi.tipoOggetto.RETESM);

			// Must come last: anything done during loading, including by checkSingleObj, would
			// otherwise leave the document flagged as modified.
			setModified(false);
		}

		/// <summary>
		/// The network record at index 1. makeModelLinksSWMM reads it through this method, while
		/// other methods fetch RETESM index 1 directly.
		/// </summary>
		public override csiObject getMainObject()
		{
			return getObject(csiEventi.tipoOggetto.RETESM, 1);
		}

		/// <summary>
		/// Prefix for names of objects created by this component.
		/// </summary>
		public override string getObjectPrefix()
		{
			return "RD";
		}

		/// <summary>
		/// In simulation mode, and only then, rain gauges, curves, time series, time patterns and
		/// any node captioned "Patterns" can be added. Every other node is decided by the base.
		/// </summary>
		public override bool canAddNode(csiDataNode node)
		{
			// Read once up front; each simulation-only branch returns this value.
			bool bSim = IsSimulation();

			if (node.ot_type == (int)csiEventi.tipoOggetto.RD_PIOGGIA) return bSim;
			else if (node.ot_type == (int)csiEventi.tipoOggetto.CURVE) return bSim;
			else if (node.ot_type == (int)csiEventi.tipoOggetto.TIME_SERIES) return bSim;
			else if (node.ot_type == (int)csiEventi.tipoOggetto.TIME_PATTERN) return bSim;
			else if (node.caption == "Patterns") return bSim;
			else
				return base.canAddNode(node);
		}

		/// <summary>
		/// Replaces the network with the contents of a parsed SWMM model. Gauges, subcatchments and
		/// junctions are copied one for one. A conduit is added only when both of its end nodes are
		/// found, and its path runs from the start node through its vertices to the end node.
		/// </summary>
		public void fill(SWMM swmm)
		{
			// All four target types are emptied before anything is read, so an exception further
			// on (for example an unsupported flow unit) leaves them empty.
			clearData(csiEventi.tipoOggetto.RD_PIOGGIA);
			clearData(csiEventi.tipoOggetto.RD_BACINO);
			clearData(csiEventi.tipoOggetto.RD_NODE);
			clearData(csiEventi.tipoOggetto.RD_LINK);

			// The SWMM title becomes the document title.
			Title = swmm.title;

            // Units and infiltration model are stored on the network record. When it does not
            // exist they are skipped, but gauges, subcatchments, nodes and conduits are still
            // imported.
            var oMain = (csiRDRete)getObject(csiEventi.tipoOggetto.RETESM, 1);
			if(oMain != null)
			{
				// Only two SWMM flow units are mapped: LPS becomes "l/sec" and CMS becomes
				// "mc/sec". Any other unit raises the exception below.
				if (swmm.options.FLOW_UNITS == "LPS") oMain.UdmQ = "l/sec";
				else if (swmm.options.FLOW_UNITS == "CMS") oMain.UdmQ = "mc/sec";
				else throw new Exception("E' possibile importare esclusivamente file con unità di misura LPS e CMS");

				// Converts the SWMM infiltration option name into the network's own model name.
				oMain.ModelloInfiltrazione = SWMM.InfiltrationModelSWMM2RD(swmm.options.INFILTRATION);
			}

			// Rain gauges are added by name only; their format and series are not copied.
			foreach (SWMM.RainGage mRainGage in swmm.raingages)
                csiRDPioggia.add(this, mRainGage.name);

			// Each subcatchment keeps its gauge, outlet and polygon vertices.
			foreach (SWMM.Subcatchment mSub in swmm.subcatchments)
                csiRDBacino.add(this, mSub.Name, mSub.Rgage, mSub.OutID, mSub.vertices);

			// Junctions take their coordinates, tag and the four SWMM levels. The empty string and
			// the final 0 are passed as constants for every node.
			foreach (SWMM.Junction mJun in swmm.junctions)
                csiRDNodo.add(this, mJun.Name, mJun.x, mJun.y, "", mJun.Tag, mJun.Elev, mJun.Ymax, mJun.Y0, mJun.Ysur, 0.0f);

			// Conduits come last because their path is built from the coordinates of their end
			// nodes.
			foreach (SWMM.Conduit mCon in swmm.conduits)
			{
				// The end nodes are looked up by name among the SWMM nodes.
				SWMM.Node mNodeStart = swmm.findNode(mCon.Node1);
				SWMM.Node mNodeEnd = swmm.findNode(mCon.Node2);
				// If either end is not found, an error is logged and the conduit is skipped
				// instead of aborting the import.
				if(mNodeStart == null || mNodeEnd == null)
				{
					addError("tratto errato");
					continue;
				}

				// The path has at least two points. Example: a conduit with 2 intermediate
				// vertices gets 4 points, start node, vertices, end node. makeModelLinksSWMM
				// removes the first and last again on export.
				List<point3D> coords = new List<point3D>();
				coords.Add(new point3D(mNodeStart.x, mNodeStart.y));
				coords.AddRange(mCon.vertices);
				coords.Add(new point3D(mNodeEnd.x, mNodeEnd.y));

                csiRDTratto.add(this, mCon.Name, mCon.Node1, mCon.Node2, coords);
			}

            var tr = (csiTerritorio)getObject(csiEventi.CSIterritorio, 1);
        }

        // importazione file .INP di SWMM
		public void importINP(string filename)
		{
			// The whole file is read into memory and handed line by line to the SWMM parser.
			string[] lines = System.IO.File.ReadAllLines(filename);
			if(lines != null)
			{
				SWMM swmm = new SWMM();
				// Parsing fills the SWMM object; fill then replaces the network data with it.
				swmm.import(lines);
				fill(swmm);
			}
		}

        // esportazione file .INP orientato all'eseguibile di SWMM
		public bool exportINP(string filename)
		{
			// Builds the model first and then writes it; the file is not touched when building
			// throws.
			SWMM swmm = null;

            try 
            {
                // Building throws, for instance, when a link has a cross-section shape the export
                // does not support; that case returns false.
                swmm = makeModelSWMM();
            }
            catch
            {
                return false;
            }

            string[] lines = null;
			// If conversion to text throws, lines stays null and no file is written.
			try { lines = swmm.getAsInpFile(); }
			catch (Exception) { }

			if (lines != null) 
                System.IO.File.WriteAllLines(filename, lines);

            return true;
		}

        /// <summary>
        /// Builds a SWMM model from the stored objects. Sections are filled in a fixed order:
        /// options, series, gauges, nodes, links, subcatchments, then curves and patterns.
        /// </summary>
        public SWMM makeModelSWMM()
        {
            SWMM swmm = new SWMM();

            // The title combines the active file name and the document title.
            swmm.title = "EXPORT FROM EVNOVO IDRAULICA: "
                + getActiveFileName(0) + " - " + Title;

            // The map extent is set only when exactly four bound points come back; corners 0 and 2
            // are used as the two opposite corners.
            point3D[] bounds = csiGeoControlPoint.getBounds(this, false);
            if (bounds != null && bounds.Length == 4) swmm.setMap(bounds[0].x, bounds[0].y, bounds[2].x, bounds[2].y);

            makeOptionsSWMM(swmm);
            makeTimeSeriesSWMM(swmm);   // before the gauges, which take their interval from their series
            makeModelRainGageSWMM(swmm);
            // Nodes are added before links, so every junction a conduit refers to is already
            // present.
            makeModelNodesSWMM(swmm);
            makeModelLinksSWMM(swmm);
            makeModelSubcatchmentSWMM(swmm);
            makeModelDividersSWMM(swmm);
            makeModelStoragesSWMM(swmm);
            makeModelPumpsSWMM(swmm);
            makeCurvesSWMM(swmm);
            makePatternsSWMM(swmm);

            return swmm;
        }

        /// <summary>
        /// Adds one rain gauge per RD_PIOGGIA object. Its series comes from a rainfall law, from a
        /// named time series, or from the events of the rain station with the same name, in that
        /// order of precedence.
        /// </summary>
        private void makeModelRainGageSWMM(SWMM swmm)
        {
            var cRD = getObjects(csiEventi.tipoOggetto.RD_PIOGGIA);
            if (cRD == null) return;

            foreach (csiObject oRD in cRD)
            {
                var _oRD = oRD as csiRDPioggia;

                // Each gauge is first registered by name with blank format, interval and series;
                // the branches below call the same method again with the actual values.
                swmm.addRainGageTimeSeries(_oRD.Nome, "", "", 0, "");

                if (_oRD.Formato.Equals("Legge di pioggia"))
                {
                    //Legge di pioggia
                    double durTotH = ExtDateTime.getTotalHours(_oRD.tp);
                    double deltaH = ExtDateTime.getTotalHours(_oRD.dp);
                    // The first law type builds the hyetograph from the parameters a and n.
                    if (_oRD.TipoLegPio.Equals(LegPio._ListofTipoLeggePioggia[0]))
                    {
                        //LP Triparto Rettang
                        LeggePioggia lp = new LeggePioggia(_oRD.a, _oRD.n);
                        Ietogramma ietogramma = null;
                        // The hyetograph shape follows formap: "chicago" and "triangolare" are
                        // matched exactly, and any other text gives the rectangular shape.
                        if (_oRD.formap.Equals("chicago"))
                            ietogramma = new Ietogramma(durTotH, deltaH, lp, Ietogramma.IetoType.chicago);
                        else if (_oRD.formap.Equals("triangolare"))
                            ietogramma = new Ietogramma(durTotH, deltaH, lp, Ietogramma.IetoType.triang);
                        else
                            ietogramma = new Ietogramma(durTotH, deltaH, lp, Ietogramma.IetoType.rett);

                        // Each hyetograph point (time in hours, intensity) is appended to the
                        // series "TS_LP". Every gauge using a rainfall law writes to this same
                        // series name.
                        foreach (KeyValuePair<double, double> pair in ietogramma.F)
                            swmm.addTimeSerieTIME("TS_LP", ExtDateTime.getHHMM(pair.Key), pair.Value);

                        // The gauge reads intensities from TS_LP at an interval equal to the storm
                        // step.
                        swmm.addRainGageTimeSeries(_oRD.Nome, "INTENSITY", ExtDateTime.getHHMM(deltaH), 1, "TS_LP");
                    }
                    else if (_oRD.TipoLegPio.Equals(LegPio._ListofTipoLeggePioggia[1]))
                    {
                        //LP curva IT definita dall’utente
                        //Default di EPA_SWMM
                        swmm.addRainGageTimeSeries(_oRD.Nome, "INTENSITY", ExtDateTime.getHHMM(deltaH), 1, "TS_LP");
                    }
                }
                else if (!_oRD.SerieTemporale.Equals(""))
                {
                    // the series named in "Serie temporale", each value held for the step between its first two times
                    var pts = swmm.timeseries.FindAll(t => t.Name == _oRD.SerieTemporale);
                    // The interval is the time between the first two points of the series.
                    // Example: points at 0:00 and 0:15 give 0.25 h, which getHHMM turns into the
                    // interval text. With fewer than two points "1:00" is used.
                    string intv = pts.Count > 1 ? ExtDateTime.getHHMM(ExtDateTime.getTotalHours(pts[1].Time) - ExtDateTime.getTotalHours(pts[0].Time)) : "1:00";
                    // The rain format is picked by position: Intensità, Volume and Cumulato map to
                    // the entries of _ListofRainFormat at the same index.
                    swmm.addRainGageTimeSeries(_oRD.Nome, SWMM._ListofRainFormat[Array.IndexOf(new string[] { "Intensità", "Volume", "Cumulato" }, _oRD.Formato)], intv, 1, _oRD.SerieTemporale);
                }
                else
                {
                    //stazione
                    var cStaz = (csiStazionePioggia)getObject(csiEventi.tipoOggetto.STAZIONE_PIOGGIA, "Nome", _oRD.Nome);
                    if (cStaz == null)
                        continue;

                    // Station series are named "TS" followed by the gauge name, so each station
                    // gets its own series.
                    string tsName = "TS" + _oRD.Nome;
                    var cEvStaz = getObjects(csiEventi.tipoOggetto.DE_PIOGGIA, "Stazione", cStaz.Nome);
                    if (cEvStaz != null)
                    {
                        // Each rain event of the station adds one point, its time and its
                        // intensity i, in the order returned.
                        for (int i = 1; i <= cEvStaz.Length; i++)
                        {
                            var oEv = (csiDatoEventoPioggia)cEvStaz[i - 1];
                            swmm.addTimeSerieTIME(tsName, oEv.Orario, oEv.i);
                        }

                        // Station data are always read as hourly intensities.
                        swmm.addRainGageTimeSeries(cStaz.Nome, "INTENSITY", "1:00", 1, tsName);
                    }
                    else
                    {
                        // A station without events produces a warning, and the gauge gets no
                        // series.
                        addWarning("Mancano gli eventi nella stazione: " + cStaz.Nome);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the network record's settings into the SWMM options and fixes the rest to
        /// constants. Nothing is set when the record is missing.
        /// </summary>
        private void makeOptionsSWMM(SWMM swmm)
        {
            var rete = getObject(csiEventi.tipoOggetto.RETESM, 1) as csiRDRete;
            if (rete == null) return;

            // LPS is the default; only the exact text "mc/s" switches to CMS.
            swmm.options.FLOW_UNITS = "LPS";
            if (rete.UdmQ == "mc/s") swmm.options.FLOW_UNITS = "CMS";

            // Infiltration, routing and link offset are translated from the network's names into
            // SWMM keywords.
            swmm.options.INFILTRATION = SWMM.InfiltrationModelRD2SWMM(rete.ModelloInfiltrazione);
            swmm.options.FLOW_ROUTING = SWMM.RoutingModelRD2SWMM(rete.ModelloRouting);
            swmm.options.LINK_OFFSETS = SWMM.LinkOffsetRD2SWMM(rete.OffsetTratti);

            swmm.options.FORCE_MAIN_EQUATION = "H-W";

            swmm.options.IGNORE_RAINFALL = false;
            swmm.options.IGNORE_SNOWMELT = false;
            swmm.options.IGNORE_GROUNDWATER = false;
            swmm.options.IGNORE_ROUTING = false;
            swmm.options.IGNORE_QUALITY = false;

            // Ponding follows the network's flooding flag.
            swmm.options.ALLOW_PONDING = rete.Allagamenti;
            swmm.options.SKIP_STEADY_STATE = false;

            // Start and end dates are both today, so the run lasts from OraInizioSimulazione to
            // OraFineSimulazione within a single day.
            swmm.options.START_DATE = DateTime.Now;
            swmm.options.START_TIME = rete.OraInizioSimulazione;
            swmm.options.END_DATE = DateTime.Now;
            swmm.options.END_TIME = rete.OraFineSimulazione;

            // Reporting starts at the same moment as the simulation.
            swmm.options.REPORT_START_DATE = swmm.options.START_DATE;
            swmm.options.REPORT_START_TIME = swmm.options.START_TIME;

            swmm.options.SWEEP_START = "01/01";
            swmm.options.SWEEP_END = "12/31";

            swmm.options.DRY_DAYS = 0;

            // The step text Passo is used as is for the report, wet and dry steps, while the
            // routing step is written as a number of seconds. Example: a five-minute step gives
            // ROUTING_STEP "300".
            int totalSec = ExtDateTime.getTotalSeconds(rete.Passo);
            swmm.options.REPORT_STEP = rete.Passo;
            swmm.options.WET_STEP = rete.Passo;
            swmm.options.DRY_STEP = rete.Passo;
            swmm.options.ROUTING_STEP = totalSec.ToString();
            swmm.options.LENGTHENING_STEP = 0;

            swmm.options.VARIABLE_STEP = 0.75;
            swmm.options.INERTIAL_DAMPING = "NONE";

            swmm.options.NORMAL_FLOW_LIMITED = "BOTH";

            swmm.options.MIN_SURFAREA = 0.0f;
            swmm.options.MIN_SLOPE = 0.0f;

            swmm.options.TEMPDIR = "";
        }

        /// <summary>
        /// Copies each stored curve with its points. Curves with no point list are skipped.
        /// </summary>
        private void makeCurvesSWMM(SWMM swmm)
        {
            var cRD = getObjects(csiEventi.tipoOggetto.CURVE);
            if (cRD == null) return;

            foreach (csiObject oRD in cRD)
            {
                var _oRD = oRD as csiCurveTab;
                string tipo = _oRD.Tipo;
                // "Pump type" has 9 characters, so "Pump type1" becomes "PUMP1"; other types pass
                // through unchanged.
                if (tipo.StartsWith("Pump type")) tipo = "PUMP" + tipo.Substring(9);
                if (_oRD.Curva != null)
                {
                    var c = new SWMM.Curve(_oRD.Nome, tipo);
                    // Points are added in stored order as (value1, value2) pairs.
                    for (int i = 1; i <= _oRD.Curva.Count; i++)
                        c.addPoint(_oRD.Curva[i - 1].value1, _oRD.Curva[i - 1].value2);

                    swmm.curves.Add(c);
                }
            }
        }

        /// <summary>
        /// Adds the points of every stored time series under the series name. This runs before the
        /// gauges, which look up these points.
        /// </summary>
        private void makeTimeSeriesSWMM(SWMM swmm)
        {
            var cRD = getObjects((int)GestioneRete.csiIDModello.RDTimeSeries);
            if (cRD == null) return;

            foreach (csiObject oRD in cRD)
            {
                var ts = oRD as csiRDTimeSeries;
                // the series editor keeps "[time;value;time;value...]"
                string[] v = ts.getParametersRow().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 1; i + 1 <= v.Length; i += 2)
                    swmm.addTimeSerieTIME(ts.Nome, v[i - 1], Convert.ToDouble(v[i]));
            }
        }

        /// <summary>
        /// Turns each stored time pattern into an hourly SWMM pattern.
        /// </summary>
        private void makePatternsSWMM(SWMM swmm)
        {
            var cRD = getObjects((int)GestioneRete.csiIDSiat.RDTimePattern);
            if (cRD == null) return;

            foreach (csiObject oRD in cRD)
            {
                var _oRD = oRD as csiRDTimePattern;
                // the pattern editor keeps the 24 hourly coefficients as "[c1;c2;...]"
                var c = new SWMM.Pattern(_oRD.Nome, "HOURLY");
                // Every non-empty token becomes one multiplier, in order; no count is enforced
                // here.
                foreach (string m in _oRD.getParametersRow().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    c.Multiplier.Add(Convert.ToDouble(m));

                swmm.patterns.Add(c);
            }
        }

        /// <summary>
        /// Writes every subcatchment's data, its subarea, its Horton infiltration where chosen, and
        /// its polygon.
        /// </summary>
        private void makeModelSubcatchmentSWMM(SWMM swmm)
        {
            var cRD = getObjects(csiEventi.tipoOggetto.RD_BACINO);
            if (cRD == null) return;

            foreach (csiObject oRD in cRD)
            {
                var bac = oRD as csiRDBacino;

                // Area is divided by 10000 on export, so 25000 becomes 2.5. The 0 is a constant
                // passed for every subcatchment.
                swmm.addSubcatchment(bac.Nome, bac.Pioggia, bac.Recapito, bac.Area / 10000, bac.PercAreaImp, bac.Larghezza, bac.Pendenza, 0, bac.getLinkName());
                // Runoff from the subareas is always routed to the outlet.
                swmm.addSubarea(bac.Nome, bac.KImp, bac.KPerm, bac.DImp, bac.DPerm, bac.ZDImp, "OUTLET");

                // Soil
                if (bac.Infiltrazione.Equals(SWMM._ListofInfiltrationRD[0])) //HORTON
                    swmm.addInfiltrationHorton(bac.Nome, bac.InfilIni, bac.InfilEnd, bac.KDecay, bac.DryTime, bac.InfilMaxVol);

                // The loaded coordinates are also stored on the object. Each point becomes one
                // polygon vertex tagged with the subcatchment name.
                bac.coords = bac.loadCoords(0);
                if (bac.coords != null)
                {
                    foreach (var pt in bac.coords)
                    {
                        var linkPt = new SWMM.linkPoint(bac.Nome, pt.x, pt.y);
                        swmm.polygons.Add(linkPt);
                    }
                }
            }
        }

        /// <summary>
        /// Writes each link as a conduit with its cross-section and intermediate vertices. Without
        /// the network record nothing is written, since the roughness conversion depends on its
        /// resistance formula.
        /// </summary>
        private void makeModelLinksSWMM(SWMM swmm)
        {
            var rete = getMainObject() as csiRDRete;
            if (rete == null) return;

            var cRD = getObjects(csiEventi.tipoOggetto.RD_LINK);
            if (cRD == null) return;

            foreach (csiObject oRD in cRD)
            {
                var lin = oRD as csiRDTratto;

                // Roughness is converted when the formula name contains Gauckler, Kutter or Bazin,
                // checked in that order; otherwise the stored value is exported unchanged.
                var scab = lin.Scabrezza;
                if (rete.FormulaResistenza.Contains("Gauckler"))
                    scab = sezIdr.getKms(sezIdr.TipoFormulaPL.GS, lin.Scabrezza);
                else if (rete.FormulaResistenza.Contains("Kutter"))
                    scab = sezIdr.getKms(sezIdr.TipoFormulaPL.CK, lin.Scabrezza);
                else if (rete.FormulaResistenza.Contains("Bazin"))
                    scab = sezIdr.getKms(sezIdr.TipoFormulaPL.CB, lin.Scabrezza);

                // The 0 is a constant passed for every conduit.
                swmm.addConduit(lin.Nome, lin.Origine, lin.Recapito, lin.Lunghezza, scab, lin.Qini, lin.Qend, 0, lin.getLinkName());
                // Each supported shape maps to one SWMM section: Scatolare is a closed rectangle,
                // Rettangolare an open one, and Trapezia uses PendSponde for both side slopes.
                switch (lin.Forma)
                {
                    case "Circolare":
                        swmm.addXSectionCircular(lin.Nome, lin.Altezza);
                        break;
                    case "Ovoidale":
                        swmm.addXSectionEgg(lin.Nome, lin.Altezza);
                        break;
                    case "Scatolare":
                        swmm.addXSectionRectangularClosed(lin.Nome, lin.Larghezza, lin.Altezza);
                        break;
                    case "Rettangolare":
                        swmm.addXSectionRectangularOpen(lin.Nome, lin.Larghezza, lin.Altezza);
                        break;
                    case "Trapezia":
                        swmm.addXSectionTrapezoidal(lin.Nome, lin.Larghezza, lin.Altezza, lin.PendSponde, lin.PendSponde);
                        break;
                    default:
                        // Any other shape throws. The exception leaves makeModelSWMM, and
                        // exportINP then returns false.
                        throw new Exception("Sezione <" + lin.Forma + "> non applicabile nel tratto: " + lin.Nome);
                }

                var coords = lin.loadCoords(0);
                // Only interior points are exported as vertices; the ends match the node
                // coordinates, as fill builds them. Example: 4 points give vertices 2 and 3, while
                // 2 points give none.
                if (coords != null && coords.Length > 2)
                {
                    for (int i = 1; i <= coords.Length; i++)
                        if (i != 1 && i != coords.Length)
                            swmm.addVertex(lin.Nome, coords[i - 1].x, coords[i - 1].y);                            
                }
            }

        }

        /// <summary>
        /// Writes each node as a junction with its coordinates, plus a dry-weather inflow when one
        /// is set.
        /// </summary>
        private void makeModelNodesSWMM(SWMM swmm)
        {
            var cRD = getObjects(csiEventi.tipoOggetto.RD_NODE);
            if (cRD == null) return;

            foreach (csiObject oRD in cRD)
            {
                var nod = oRD as csiRDNodo;
                
                // The name from oRD.getLinkName() is passed with each junction.
                swmm.addJunction(nod.Nome, nod.Elevazione, nod.MaxAltezza, nod.LivIniziale, nod.SuppAltezza, nod.AreaAllagabile, oRD.getLinkName());
                swmm.addCoord(nod.Nome, nod.X, nod.Y);
                // the dry-weather flow, in l/s as the LPS flow units
                if (nod.Qe > 0) swmm.dwfs.Add(new SWMM.DWF(nod.Nome, "FLOW", nod.Qe, "", "", "", ""));
            }
        }

        private void makeModelDividersSWMM(SWMM swmm)
        {

        }

        private void makeModelStoragesSWMM(SWMM swmm)
        {

        }

        private void makeModelPumpsSWMM(SWMM swmm)
        {

        }

        #endregion

        #region private

        // importazione risultati file .OUT di EPANET
        public  void retrieveResultsEPANET(EPANET epanet)
        {
            // This method does not call checkSimulationObject; it uses the simulation object as it
            // stands.
            var cSim = (csiSimulazione)getObject(csiEventi.tipoOggetto.RD_SIMULAZIONE, 1);

            // The start time is the simulation date plus the hours and minutes of its start time;
            // seconds are not added.
            DateTime dtStart = cSim.DataInizio;
            dtStart = dtStart.AddHours(ExtDateTime.getHours(cSim.OraInizio));
            dtStart = dtStart.AddMinutes(ExtDateTime.getMinutes(cSim.OraInizio));

            DateTime dtVal = DateTime.Now;

            // The .simul file sits beside the active file and is overwritten on each run.
            string fileOut = System.IO.Path.ChangeExtension(getActiveFileName(0), "simul");
           
            System.IO.TextWriter tw = File.CreateText(fileOut);
            if (object.Equals(tw, null)) return;

            string id;
            string values = "";

            // scrive intestazione
            tw.WriteLine("#Simulazione: " + epanet.title);
            // The header lines carry node count, link count and number of periods.
            tw.WriteLine("#Numero nodes: " + epanet.NnodeResults.ToString());
            tw.WriteLine("#Numero links: " + epanet.NlinkResults.ToString());
            tw.WriteLine("#Numero di periodi di simulazione: " + epanet.Nperiods.ToString());
            
                        
            // Scrive Results 
            // periodo di simulazione == ogni quanto ottengo il risultato
            for (int t = 1; t <= epanet.Nperiods; t++)
            {
                tw.WriteLine("#Periodo: " + t.ToString());
                // calcola la data del periodo corrente
                int divTime = (epanet.RepStart + (epanet.RepStep) * (t-1));
                dtVal = dtStart.AddSeconds(divTime);
                // Every line of this period shares this time stamp.
                values = dtVal.ToString("dd/MM/yyyy-HH:mm:ss");
                               
                
                //Intestazioni per nodi
                for (int n = 1; n <= epanet.NnodeResults; n++)
                {
                    // Nome Nodo letto nell'array di output
                    string nodeCode = epanet.nodeNamesResults[n - 1];
                    // The code read from the output is mapped to the document id through
                    // nodeNames; ids mapped to an empty string are skipped.
                    id = nodeCode;
                    epanet.nodeNames.TryGetValue(nodeCode, out id);
                    
                    // se id non è valido 
                    if (id.Equals(""))
                        continue;
                    
                    // Valori
                    double demand_inflow = epanet.nodesResultData[t-1, n-1, 0];
                    double head_elevation = epanet.nodesResultData[t-1, n-1, 1];
                    double pressure = epanet.nodesResultData[t-1, n-1, 2];
                    double quality = epanet.nodesResultData[t-1, n-1, 3];
                    
                    // Scrive risultati su file in relazione a nodo
                    if (id.Contains("Junction"))
                    {
                        // Values use the invariant culture with at most two decimals, so 1.005 may
                        // print as 1 or 1.01 and a decimal point is always used.
                        tw.WriteLine(values + ";" + id + ";ActualDemand=" + demand_inflow.ToString("0.##",System.Globalization.CultureInfo.InvariantCulture));
                        tw.WriteLine(values + ";" + id + ";TotalHead=" + head_elevation.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // Serbatoi
                    else
                    {
                        tw.WriteLine(values + ";" + id + ";NetInflow=" + demand_inflow.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        tw.WriteLine(values + ";" + id + ";ActualElevation=" + head_elevation.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // Generale
                    tw.WriteLine(values + ";" + id + ";Pressure=" + pressure.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    tw.WriteLine(values + ";" + id + ";Quality=" + quality.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));

                }

                //Intestazioni per tratti
                for (int e = 1; e <= epanet.NlinkResults; e++)
                {
                    // Nome tratto letto nell'array di output
                    string linkCode = epanet.linkNamesResults[e - 1];
                    // Links are mapped through linkNames the same way as nodes.
                    id = linkCode;
                    epanet.linkNames.TryGetValue(linkCode, out id);

                    // se id non è valido 
                    if (id.Equals(""))
                        continue;

                    // Valori
                    double flow = epanet.linksResultData[t-1, e-1, 0];
                    double velocity = epanet.linksResultData[t-1, e-1, 1];
                    double headloss = epanet.linksResultData[t-1, e-1, 2];
                    double quality = epanet.linksResultData[t-1, e-1, 3];
                    double status = epanet.linksResultData[t-1, e-1, 4];
                    double setting = epanet.linksResultData[t-1, e-1, 5];
                    double reaction_rate = epanet.linksResultData[t-1, e-1, 6];
                    double friction_factor = epanet.linksResultData[t-1, e-1, 7];

                    // Scrive risultati su file in relazione a tratto
                    // Pipe - Velocita, reaction rate, friction factor
                    if (id.Contains("Pipe"))
                    {
                        tw.WriteLine(values + ";" + id + ";Velocity=" + velocity.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        tw.WriteLine(values + ";" + id + ";FrictionFactor=" + friction_factor.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                        tw.WriteLine(values + ";" + id + ";ReactionRate=" + reaction_rate.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // Tratto di tipo valvola
                    else if (id.Contains("Valve"))
                    {
                        tw.WriteLine(values + ";" + id + ";Velocity=" + velocity.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    // Valori indifferenti
                    tw.WriteLine(values + ";" + id + ";Flow=" + flow.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));

                    tw.WriteLine(values + ";" + id + ";Headloss=" + headloss.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    tw.WriteLine(values + ";" + id + ";Quality=" + quality.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    tw.WriteLine(values + ";" + id + ";Status=" + status.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                }

            }

            // The writer is closed before loading so the file is complete when it is read back.
            tw.Close();
            
            // elimina il simulRec precedente ed importa automaticamente risultati simulati
            clearData(csiEventi.tipoOggetto.RD_SIMUL_RES);

            // The result object loads the new file only when one is returned.
            var srec = getObject(csiEventi.tipoOggetto.RD_SIMUL_RES);
            if (srec != null) srec.loadExternalData(fileOut);
        }

        // importazione risultati file RPT di SWMM
        public  void retrieveResultsSWMM(SWMM swmm)
        {
            // This realigns the simulation object before it is read. If the object already exists
            // it now starts today at 0:00, so dtStart below is today's midnight.
            checkSimulationObject();

            var cSim = (csiSimulazione)getObject(csiEventi.tipoOggetto.RD_SIMULAZIONE, 1);

            DateTime dtStart = cSim.DataInizio;
            dtStart = dtStart.AddHours(ExtDateTime.getHours(cSim.OraInizio));
            dtStart = dtStart.AddMinutes(ExtDateTime.getMinutes(cSim.OraInizio));

            DateTime dtVal = DateTime.Now;

            string fileOut = System.IO.Path.ChangeExtension(getActiveFileName(0), "simul");

            System.IO.TextWriter tw = File.CreateText(fileOut);
            if (object.Equals(tw, null)) return;

            string id;
            string values = "";

            // scrive intestazione
            tw.WriteLine("#Simulazione: " + swmm.title);
            tw.WriteLine("#Numero nodes: " + swmm.NnodeResults.ToString());
            tw.WriteLine("#Numero links: " + swmm.NlinkResults.ToString());
            tw.WriteLine("#Numero di periodi di simulazione: " + swmm.Nperiods.ToString());

            // Scrive Results 
            // periodo di simulazione
            for (int t = 1; t <= swmm.Nperiods; t++)
            {
                tw.WriteLine("#Periodo: " + t.ToString());

                // calcola la data del periodo corrente
                int divTime = swmm.reportStep * (t - 1);
                dtVal = dtStart.AddSeconds(divTime);
                values = dtVal.ToString("dd/MM/yyyy-HH:mm:ss");

                // subcatch
                for (int n = 1; n <= swmm.subcIDs.Length; n++)
                {
                    id = swmm.subcIDs[n - 1];
                    swmm.subcNames.TryGetValue(id, out id);
                    if (id.Equals("")) continue;

                    var res = new List<double>();

                    // All eight subcatchment values are copied, but only slots 0, 2, 3 and 4 are
                    // written.
                    for(int i = 0; i < 8; i++) 
                        res.Add(swmm.subcResultData[t - 1, n - 1, i]);

                    // Only subcatchments whose id starts with "Area" produce lines.
                    if (id.StartsWith("Area"))
                    {
                        tw.WriteLine(values + ";" + id + ";rainfall=" + res[0].ToString("0.##", CultureInfo.InvariantCulture));
                        tw.WriteLine(values + ";" + id + ";evap=" + res[2].ToString("0.##", CultureInfo.InvariantCulture));
                        tw.WriteLine(values + ";" + id + ";infil=" + res[3].ToString("0.##", CultureInfo.InvariantCulture));
                        tw.WriteLine(values + ";" + id + ";runoff=" + res[4].ToString("0.##", CultureInfo.InvariantCulture));
                    }
                }

                //nodes
                for (int n = 1; n <= swmm.nodesIDs.Length; n++)
                {
                    id = swmm.nodesIDs[n - 1];
                    swmm.nodeNames.TryGetValue(id, out id);
                    if (id.Equals("")) continue;

                    var res = new List<double>();

                    for (int i = 0; i < 6; i++)
                        res.Add(swmm.nodesResultData[t - 1, n - 1, i]);

                    // Only ids starting with "Pozzetto" are written, and only slot 1 divided by
                    // 100. Example: 250 is written as h=2.5.
                    if (id.StartsWith("Pozzetto"))
                    {
                        tw.WriteLine(values + ";" + id + ";h=" + 
                            (res[1] / 100).ToString("0.##", CultureInfo.InvariantCulture));
                    }
                }

                // links
                for (int e = 1; e <= swmm.links; e++)
                {
                    id = swmm.linksIDs[e - 1];
                    swmm.linkNames.TryGetValue(id, out id);
                    if (id.Equals("")) continue;
                   
                    // Flow, depth and velocity are first converted by the SWMM object's unit
                    // helpers. Flow keeps up to five decimals, while the others keep two.
                    double flow = swmm.getConvSimulMC_SEC(swmm.linksResultData[t - 1, e - 1, 0]);
                    double depth = swmm.getConvSimulM(swmm.linksResultData[t - 1, e - 1, 1]);
                    double velocity = swmm.getConvSimulM_SEC(swmm.linksResultData[t - 1, e - 1, 2]);
                    
                    tw.WriteLine(values + ";" + id + ";Q=" + flow.ToString("0.#####", CultureInfo.InvariantCulture));
                    tw.WriteLine(values + ";" + id + ";h=" + depth.ToString("0.##", CultureInfo.InvariantCulture));
                    tw.WriteLine(values + ";" + id + ";V=" + velocity.ToString("0.##", CultureInfo.InvariantCulture));
                }
            }

            tw.Close();

            // elimina il simulRec precedente ed importa automaticamente risultati simulati
            clearData(csiEventi.tipoOggetto.RD_SIMUL_RES);
            // The previous result object is cleared before this new file is loaded.
            getObject(csiEventi.tipoOggetto.RD_SIMUL_RES).loadExternalData(fileOut);

            // aggiorna visibilita' oggetti
            play_simulate(dtStart, dtStart.AddSeconds(1), true);
        }

        // importazione risultati file RPT di SWMM, in formato binario
        public  void retrieveResultsSWMM2(SWMM swmm)
        {
            // A duration that is zero or negative stops the import with a message before any file
            // is created.
            if(!checkSimulationObject())
            {
                csiActionCommand.ShowMessage(this, this, "Durata della simulazione non valida");
                return;
            }

            var cSim = (csiSimulazione)getObject(csiEventi.tipoOggetto.RD_SIMULAZIONE, 1);

            DateTime dtStart = cSim.DataInizio;
            dtStart = dtStart.AddHours(ExtDateTime.getHours(cSim.OraInizio));
            dtStart = dtStart.AddMinutes(ExtDateTime.getMinutes(cSim.OraInizio));

            DateTime dtVal = DateTime.Now;

            // The binary file goes beside the active file with the .simul2 extension and is
            // overwritten on each run.
            string fileOut = Path.ChangeExtension(getActiveFileName(0), "simul2");

            FileStream os = System.IO.File.Open(fileOut, FileMode.Create);
            if (os == null) return;

            BinaryWriter bw = new BinaryWriter(os);
            if (bw == null) return;

            // The header is initialised with 3 before it is written.
            var header = new HeaderSimulRec();
            header.init(3);

            var srec = new SimulRec();
            string id;
            string values = "";
            
            int optionsFlags = 0x3AAEC;
            // The flag value and the four counts are cast to short, so each count must fit in 16
            // bits.
            header.write(bw,
                (short)optionsFlags,
                (short)swmm.Nperiods,
                (short)swmm.NsubcatchResults,
                (short)swmm.NnodeResults,
                (short)swmm.NlinkResults);

            // ricerco il tratto con Qmax (ai soli fini del messaggio informativo)
            double qMax_Link = 0;
            // The maximum starts at 0, so when no flow is positive link_Max stays empty and no
            // message is added.
            string link_Max = "", sDT_Max = "";

            // scrive Results per periodo di simulazione
            for (int t = 1; t <= swmm.Nperiods; t++)
            {
                // calcola la data del periodo corrente
                int divTime = swmm.reportStep * (t - 1);
                dtVal = dtStart.AddSeconds(divTime);
                values = dtVal.ToString("dd/MM/yyyy-HH:mm:ss");

                // subcatch
                for (int n = 1; n <= swmm.subcIDs.Length; n++)
                {
                    id = swmm.subcIDs[n - 1];
                    swmm.subcNames.TryGetValue(id, out id);
                    if (id.Equals("")) continue;

                    var res = new List<double>();
                    
                    for (int i = 0; i < 8; i++)
                            res.Add(swmm.subcResultData[t - 1, n - 1, i]);

                    srec.write(bw, values, id, "ResPioggia", res[0].ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    srec.write(bw, values, id, "ResEvaporazione", res[2].ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    srec.write(bw, values, id, "ResInfiltrazione", res[3].ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                    srec.write(bw, values, id, "ResDeflusso", res[4].ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                }

                //nodes
                for (int n = 1; n <= swmm.nodesIDs.Length; n++)
                {
                    id = swmm.nodesIDs[n - 1];
                    swmm.nodeNames.TryGetValue(id, out id);
                    if (id.Equals("")) continue;

                    var res = new List<double>();

                    for (int i = 0; i < 6; i++)
                        res.Add(swmm.nodesResultData[t - 1, n - 1, i]);

                    // ResCarico is slot 1 divided by 100, as in the text export; the other five
                    // slots are written unchanged.
                    var fCarico = (res[1] / 100);
                    srec.write(bw, values, id, "ResLivello", res[0].ToString("0.##", CultureInfo.InvariantCulture));
                    srec.write(bw, values, id, "ResCarico", fCarico.ToString("0.##", CultureInfo.InvariantCulture));
                    srec.write(bw, values, id, "ResVolume", res[2].ToString("0.##", CultureInfo.InvariantCulture));
                    srec.write(bw, values, id, "ResAfflussoLat", res[3].ToString("0.##", CultureInfo.InvariantCulture));
                    srec.write(bw, values, id, "ResAfflussoTot", res[4].ToString("0.##", CultureInfo.InvariantCulture));
                    srec.write(bw, values, id, "ResOverflow", res[5].ToString("0.##", CultureInfo.InvariantCulture));
                }

                // links
                for (int e = 1; e <= swmm.links; e++)
                {
                    // imposta l'id informativo del tratto
                    // altrimenti solo il progressivo
                    id = swmm.linksIDs[e - 1];
                    swmm.linkNames.TryGetValue(id, out id);
                    if (id.Equals("")) continue;

                    // Flow is converted to l/s here, unlike the text export. Volume is written as
                    // read and capacity is not written.
                    double flow = swmm.getConvSimulLPS(swmm.linksResultData[t - 1, e - 1, 0]);    // LPS
                    double depth = swmm.getConvSimulM(swmm.linksResultData[t - 1, e - 1, 1]);   // m 
                    double velocity = swmm.getConvSimulM_SEC(swmm.linksResultData[t - 1, e - 1, 2]);  // m/s
                    double volume = swmm.linksResultData[t - 1, e - 1, 3];
                    double capacity = swmm.linksResultData[t - 1, e - 1, 4];

                    srec.write(bw, values, id, "ResQ", flow.ToString("0.##", CultureInfo.InvariantCulture));
                    srec.write(bw, values, id, "Resh", depth.ToString("0.##", CultureInfo.InvariantCulture));
                    srec.write(bw, values, id, "ResV", velocity.ToString("0.##", CultureInfo.InvariantCulture));
                    srec.write(bw, values, id, "ResVol", volume.ToString("0.##", CultureInfo.InvariantCulture));

                    // mantiene il risultato massimo per informazione
                    if(flow > qMax_Link)
                    {
                        qMax_Link = flow;
                        link_Max = id;
                        sDT_Max = dtVal.ToString("HH:mm:ss");
                    }
                }
            }

            // Closing the writer finishes the file before it is read back below.
            bw.Close();
                        
            // The message gives the peak flow, its link and its time of day.
            if(link_Max != "")
                addMessage(String.Format("Qmax {0} l/s nel tratto {1} al tempo {2}", qMax_Link.ToString("0.##"), link_Max, sDT_Max));
            
            // elimina il simulRec precedente ed importa automaticamente risultati simulati
            clearData(csiEventi.tipoOggetto.RD_SIMUL_RES);

            var csRec = getObject(csiEventi.tipoOggetto.RD_SIMUL_RES);
            if (csRec != null)
            {
                (csRec as csiSimulRec).loadExternalDataBin(fileOut, 1); // 1 => dataSimul

                // aggiorna visibilita' oggetti
                play_simulate(dtStart, dtStart.AddSeconds(1), true);
            }            
        }

		#endregion
        #region controlliVARI
        /// <summary>
        /// Requires an end time later than the start time on the network record. It then sets the
        /// simulation object to run from 0:00 for that same duration with the network's step,
        /// creating the object when it is missing.
        /// </summary>
        public bool checkSimulationObject()
        {
            var oMain = (csiRDRete)getObject(csiEventi.tipoOggetto.RETESM, 1);
            int iTimeStart = ExtDateTime.getTotalSeconds(oMain.OraInizioSimulazione);
            int iTimeEnd = ExtDateTime.getTotalSeconds(oMain.OraFineSimulazione);
            // Example: start 1:30:00 (5400 s) and end 3:45:20 (13520 s) give 8120 s, so 2 h, 15
            // min and 20 s, written as "02:15:20".
            int iElapsed = iTimeEnd - iTimeStart;
            if (iElapsed <= 0)
                return false;

            // calcola end date correttamente formattata
            int iHour = iElapsed / 3600;
            // Minutes come from the remainder after whole hours; seconds come straight from
            // iElapsed modulo 60.
            int resto = iElapsed % 3600;
            int iMinutes = resto / 60;
            int iSeconds = iElapsed % 60;

            // formattata per swmm.options.END_TIME
            string sEnd = iHour.ToString("00") + ":" + iMinutes.ToString("00") + ":" + iSeconds.ToString("00");

            string sStep = oMain.Passo;

            var cSim = (csiSimulazione)getObject(csiEventi.tipoOggetto.RD_SIMULAZIONE, 1);
            // With no simulation object one is added with start "0:00", the computed end and the
            // step.
            if (cSim == null)
                csiSimulazione.add(this, "0:00", sEnd, sStep);
            else
            {
                // An existing object is set to today at midnight for both dates, so the window is
                // kept by duration and not by the original clock times.
                cSim.DataInizio = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                cSim.DataFine = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                cSim.OraInizio = "0:00";
                cSim.OraFine = sEnd;
                cSim.Passo = sStep;
            }

            return true;
        }

        /// <summary>
        /// Simulation mode belongs to the network record; with no record the component is never in
        /// simulation mode.
        /// </summary>
        public bool IsSimulation()
        {
            var oMain = (csiRDRete)getObject(csiEventi.tipoOggetto.RETESM, 1);
            if (oMain != null)
                return oMain.IsSimulation();

            return false;
        }

        /// <summary>
        /// Follows links downstream from nodoIni and joins each link's getLink() text with ';'
        /// until a link whose Recapito is nodoEnd. Returns an empty string when no link starts at
        /// nodoIni.
        /// </summary>
        public string getProfilo(string nodoIni, string nodoEnd)
        {
            string val = "";
            string id = nodoIni;
            // At each node only the link that getObject returns for that Origine is followed, so a
            // branching node yields a single path.
            var oNodFrom = (csiRDTratto)getObject(csiEventi.tipoOggetto.RD_LINK, "Origine", id);
            if (oNodFrom != null)
            {
                val += oNodFrom.getLink();
                // The first link is added before the check, so a link going straight from nodoIni
                // to nodoEnd gives a one-entry result.
                while (oNodFrom.Recapito != nodoEnd)
                {
                    id = oNodFrom.Recapito;
                    oNodFrom = (csiRDTratto)getObject(csiEventi.tipoOggetto.RD_LINK, "Origine", id);
                    val += ";" + oNodFrom.getLink();
                }
            }

            return val;
        }
        #endregion
    }
}
