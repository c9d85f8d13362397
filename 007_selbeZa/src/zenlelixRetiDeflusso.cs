/*
 * Keeps a drainage-network document in step with the SWMM model format, and turns EPANET and SWMM
 * results into result files that the document loads back. An INP import parses the text into an
 * SWMM object, and fill then clears and rebuilds rain gauges, basins, nodes and reaches from it.
 * Export goes the other way: makeModelSWMM copies options and objects into a fresh SWMM object,
 * and exportINP writes that object's lines to disk. The result readers walk every reporting period
 * and write one "time;name;key=value" entry per value. Several steps first read the main network
 * object, which is the object of type 5076 with index 1.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections.Generic;

namespace selbeZa
{
    /// <summary>
    /// Document component for drainage networks. Its objects are identified by numeric type codes
    /// (1003 rain, 1004 basins, 1002 reaches, 5076 the network, 177 the simulation, 178 the result
    /// holder) through the getObject and getObjects methods it inherits.
    /// </summary>
    public class zenlelixRetiDeflusso : zenlelixComponent
    {
        /// <summary>
        /// The base constructor receives the document path and an empty second argument.
        /// </summary>
        public zenlelixRetiDeflusso(string path)
            : base(path, "")
        { }
        /// <summary>
        /// Registers the object types this component provides, then links and registers each
        /// sub-component. The data set is created only after all of them have registered.
        /// </summary>
        public override void registerObjects()
        {
            base.registerObjects();
            registerObject(new zenlelixRDPioggia(this));
            registerObject(new zenlelixRDBacino(this));
            registerObject(new zenlelixRDNodo(this));
            registerObject(new zenlelixRDTratto(this));
            registerObject(new zenlelixRDTimePattern(this));
            registerObject(new zenlelixRDTimeSeries(this));

            // Clears wizardData before the sub-components register.
            wizardData = null;

            // Null entries in subComponents are skipped. Every other sub-component is first
            // pointed at this component and then asked to register its own objects.
            foreach (ISubComponent comp in subComponents)
            {
                if (!object.Equals(comp, null))
                {
                    comp.setComponent(this);
                    comp.registerObjects();
                }
            }
            // Runs after every registration above, so the data set is built with this component's
            // types and the sub-components' types in place.
            createDataSet();

            // Each registration pass starts with an empty warnings list.
            warnings = new List<zenlelixObjectMsgLink>();
        }
        public override int getRootImage() { return 177; }
        /// <summary>
        /// Creates a new object for the given type code and index. The five codes handled here
        /// always build their object with true as the last argument. Other codes go to the base,
        /// which is the only path that passes bInit on.
        /// </summary>
        public override zenlelixObject getObject(int ot_type, int index, bool bInit)
        {
            zenlelixObject obj = null;
            switch (ot_type)
            {
                case 1003: //OT_RDPIOGGIA:
                    obj = new zenlelixRDPioggia(this, index, true);
                    break;
                case 1001: //OT_RDNODO
                    obj = new zenlelixRDNodo(this, index, true);
                    break;
                case 1002: //ot_RDTratto
                    obj = new zenlelixRDTratto(this, index, true);
                    break;
                case 1014:
                    obj = new zenlelixRDTimePattern(this, index, true);
                    break;
                case 1015:
                    obj = new zenlelixRDTimeSeries(this, index, true);
                    break;
                // Any code not listed is resolved by the base class, which may return null.
                default:
                    obj = base.getObject(ot_type, index, bInit);
                    break;                    
            }
            // Each object returned, whether built here or by the base, gets its data row created
            // before it is handed back.
            if (obj != null)
            { obj.createDataRow(); }
            return obj;
        }
        public override string getVersion() { return "1.0.1"; }
        public override string getInfo() { return "Reti di deflusso"; }
        public override int getCodeApp() { return 123; }

        public override string getDriverName()
        {  return "RetiDeflusso";}   
        /// <summary>
        /// After the base load, checkSingleObj(5076) makes sure the single network object is there.
        /// The modified flag is then cleared so that loading alone does not leave the document
        /// marked as changed.
        /// </summary>
        public override void onLoad(bool bNew)
        {
            base.onLoad(bNew);
            checkSingleObj(5076);
            setModified(false);
        }
        /// <summary>
        /// The main object is the network object (type 5076, index 1). makeModelLinksSWMM casts it
        /// to zenlelixRDRete.
        /// </summary>
        public override zenlelixObject getMainObject()
        { return getObject(5076, 1); }
        
        public override string getObjectPrefix() { return "RD"; }
        /// <summary>
        /// Rain, curve (267), time-series and pattern nodes, and any node captioned "Patterns", can
        /// be added only while the network is in simulation mode (see IsSimulation). Every other
        /// node is left to the base rule.
        /// </summary>
        public override bool canAddNode(zenlelixDataNode node)
        {
            bool bOk = IsSimulation();
            if (node.ot_type == 1003) { return bOk; } //pioggie
            if (node.ot_type == 267) { return bOk; } //curve
            if (node.ot_type == 1015) { return bOk; } //serie temporali
            if (node.ot_type == 1014) { return bOk; } //pattern
            if (node.caption == "Patterns") { return bOk; } //pattern
            return base.canAddNode(node);
        }

        /// <summary>
        /// Rebuilds the document from a parsed SWMM model. Rain, basin, act_Export2Excel and reach
        /// data are cleared first, so any exception thrown below leaves the document already
        /// emptied.
        /// </summary>
        public void fill(SWMM  swmm)
        {
            clearData(1003);
            clearData(1004);
            clearData(act_Export2Excel);
            clearData(1002);

            // The document title is taken from the model's title.
            this.Title = swmm.title;
            zenlelixRDRete rd = (zenlelixRDRete)getObject(5076, 1);
            if (rd != null)
            {
                // The only flow units accepted are LPS (stored as "l/sec") and CMS (stored as
                // "mc/sec"). Any other unit throws. This check, and the infiltration model
                // mapping, run only when the network object exists.
                if (swmm.options.FLOW_UNITS == "LPS")
                { rd.UdmQ = "l/sec"; }
                else if (swmm.options.FLOW_UNITS == "CMS")
                { rd.UdmQ = "mc/sec"; }
                else
                { throw new Exception("E' possibile importare esclusivamente file con unità di misura LPS e CMS"); }
                //
                rd.ModelloInfiltrazione = SWMM.InfiltrationModelSWMM2RD(swmm.options.INFILTRATION);
            }

            // Rain gauges are added before basins, because each basin refers to a gauge name and
            // an outlet.
            foreach (SWMM.RainGage swmm_pio in swmm.raingages)
            {
                zenlelixRDPioggia.add(this, swmm_pio.name);
            }
            foreach (SWMM.Subcatchment swmm_bac in swmm.subcatchments)
            {
                zenlelixRDBacino.add(this, swmm_bac.Name, swmm_bac.Rgage, swmm_bac.OutID, swmm_bac.vertices);
            }
            // Each junction is added with its coordinates, tag, elevation, maximum depth, initial
            // depth and surcharge depth. The empty string and the trailing 0 are fixed arguments.
            foreach (SWMM.Junction swmm_nod in swmm.junctions)
            {
                zenlelixRDNodo.add(this, swmm_nod.Name, swmm_nod.x, swmm_nod.y, "", swmm_nod.Tag, swmm_nod.Elev, swmm_nod.Ymax, swmm_nod.Y0, swmm_nod.Ysur, 0);
            }
            // Conduits come last, because their end points are resolved against the model's
            // junctions.
            foreach (SWMM.Conduit swmm_tra in swmm.conduits)
            {
                SWMM.Node swmm_nod = swmm.findNode(swmm_tra.Node1);
                SWMM.Node swmm_nodR = swmm.findNode(swmm_tra.Node2); //recapito
                // A conduit whose start or end node is not found records an error and is skipped.
                // The remaining conduits are still imported.
                if (swmm_nod == null || swmm_nodR == null)
                { addError("tratto errato"); continue; }

                // The reach polyline is built as start node position, then the conduit's own
                // vertices, then end node position. For example, two vertices give four points.
                // makeModelLinksSWMM drops the first and last of these when exporting.
                List<point3D> coords = new List<point3D>();
                coords.Add(new point3D(swmm_nod.x, swmm_nod.y));
                coords.AddRange(swmm_tra.vertices);
                coords.Add(new point3D(swmm_nodR.x, swmm_nodR.y)); //recapito
                zenlelixRDTratto.add(this, swmm_tra.Name, swmm_tra.Node1, swmm_tra.Node2, coords);
            }

            zenlelixTerritorio terr = (zenlelixTerritorio)getObject(113, 1);

        }
        /// <summary>
        /// Reads the whole INP file, parses it into a new SWMM object and fills the document from
        /// it. Exceptions from reading, parsing or fill reach the caller.
        /// </summary>
        public void importINP(string filename)
        {
            string[] lines = File.ReadAllLines(filename);
            if (lines != null)
            {
                SWMM swmm = new SWMM();
                swmm.import(lines);

                fill(swmm);
            }
        }
        /// <summary>
        /// Returns false only when building the model throws, for example on a reach section shape
        /// that makeModelLinksSWMM does not handle. An exception while serializing leaves lines
        /// null, so no file is written and true is still returned.
        /// </summary>
        public bool exportINP(string filename)
        {
            SWMM swmm = null;
            try
            {
                swmm = makeModelSWMM();
            }
            catch (System.Exception e)
            {
                return false;
            }
            string[] lines = null;
            try
            {
                lines = swmm.getAsInpFile();
            }
            catch (System.Exception ex)
            {
            }
            if (lines != null)
            {
                File.WriteAllLines(filename, lines);
            }
            return true;
        }
        /// <summary>
        /// Builds a complete SWMM model from the document. The sections are filled in a fixed
        /// order: options, rain gauges, nodes, links, subcatchments, dividers, storages, pumps,
        /// curves, time series and patterns.
        /// </summary>
        public SWMM makeModelSWMM()
        {
            SWMM swmm = new SWMM();
            // The title combines a fixed prefix, the active file name and the document title.
            swmm.title = "EXPORT FROM EVNOVO IDRAULICA: " + getActiveFileName(0) + " - " + this.Title;

            // The map extent is set only when getBounds returns exactly four points. Points 0 and
            // 2 are used as the opposite corners.
            point3D[] bounds = zenlelixGeoControlPoint.getBounds(this, false);
            if (bounds != null && bounds.Length == 4)
            {
                swmm.setMap(bounds[0].x, bounds[0].y, bounds[2].x, bounds[2].y);
            }

            makeOptionsSWMM(swmm);
            makeModelRainGageSWMM(swmm);
            makeModelNodesSWMM(swmm); //includo anche i pozzetti
            makeModelLinksSWMM(swmm);
            makeModelSubcatchmentSWMM(swmm);
            makeModelDividersSWMM(swmm);
            makeModelStoragesSWMM(swmm);
            makeModelPumpsSWMM(swmm);
            makeCurvesSWMM(swmm);
            makeTimeSeriesSWMM(swmm);
            makePatternsSWMM(swmm);
            return swmm;
        }
        /// <summary>
        /// Adds one rain gauge per rain object (type 1003). The time-series data depends on the
        /// object's format: a rainfall law produces a synthetic hyetograph, and any other format
        /// uses recorded events from a station with the same name.
        /// </summary>
        private void makeModelRainGageSWMM(SWMM swmm)
        {
            zenlelixObject[] pios = getObjects(1003);
            if (pios != null)
            {
                foreach (zenlelixObject objP in pios)
                {
                    zenlelixRDPioggia pio = (zenlelixRDPioggia)objP;
                    // A name-only gauge entry is added first for every rain object. The calls
                    // below add the full definition.
                    swmm.addRainGageTimeSeries(pio.Nome, "", "", 0, "");
                    // For the rainfall-law format, tp and dp are converted to hours and passed to
                    // Ietogramma as its first two arguments.
                    if (pio.Formato.Equals("Legge di pioggia"))
                    {
                        double hoursTp = ExtDateTime.getTotalHours(pio.tp);
                        double hoursDp = ExtDateTime.getTotalHours(pio.dp);
                        // For the first law type, the hyetograph is built from coefficients a and
                        // n. Its shape comes from formap: "chicago", "triangolare", or rectangular
                        // for any other value.
                        if (pio.TipoLegPio.Equals(LegPio._ListofTipoLeggePioggia[0]))
                        {
                            //costruisco l'ietogramma partendo dal coefficiente a e da n
                            LeggePioggia lp = new LeggePioggia(pio.a, pio.n);
                            Ietogramma ieto = null;
                            if (pio.formap.Equals("chicago"))
                            { ieto = new Ietogramma(hoursTp, hoursDp, lp, Ietogramma.IetoType.chicago); } 
                            else if (pio.formap.Equals("triangolare"))
                            { ieto = new Ietogramma(hoursTp, hoursDp, lp, Ietogramma.IetoType.triang); } 
                            else
                            { ieto = new Ietogramma(hoursTp, hoursDp, lp, Ietogramma.IetoType.rett); }
                            // Each (hours, value) pair of the hyetograph is appended to the series
                            // "TS_LP", with the time formatted by getHHMM. Every rainfall-law
                            // gauge writes to this same series name.
                            foreach (KeyValuePair<double, double> kvp in ieto.F)
                            { 
                                swmm.addTimeSerieTIME("TS_LP", ExtDateTime.getHHMM(kvp.Key), kvp.Value);
                            }
                            // The gauge is declared as INTENSITY, with the dp interval and a
                            // factor of 1, and reads series TS_LP.
                            swmm.addRainGageTimeSeries(pio.Nome, "INTENSITY", ExtDateTime.getHHMM(hoursDp), 1, "TS_LP");
                        }
                        else if (pio.TipoLegPio.Equals(LegPio._ListofTipoLeggePioggia[1]))
                        {
                            // For the second law type, the gauge refers to TS_LP but adds no
                            // points of its own to it.
                            swmm.addRainGageTimeSeries(pio.Nome, "INTENSITY", ExtDateTime.getHHMM(hoursDp), 1, "TS_LP");
                        }
                    }
                    else
                    {
                        //cerco la stazione
                        zenlelixStazionePioggia staz = (zenlelixStazionePioggia)getObject(5012, "Nome", pio.Nome);
                        // Without a matching station, no time series and no warning are produced
                        // for this rain object. Only the name-only entry from above remains.
                        if (staz != null)
                        {
                            // The series is named "TS" followed by the rain name, so "P1" becomes
                            // "TSP1".
                            string tsName = "TS" + pio.Nome;
                            // Event records (type 5041) are collected by station name, and each
                            // record's Orario and i are appended in the order returned.
                            zenlelixObject[] objs = getObjects(5041, "Stazione", staz.Nome);
                            if (objs != null)
                            {
                                for (int ii = 1; ii <= objs.Length; ii++)
                                {
                                    zenlelixDatoEventoPioggia dato = (zenlelixDatoEventoPioggia)objs[ii - 1];
                                    swmm.addTimeSerieTIME(tsName, dato.Orario, dato.i);
                                }
                                // A station-based gauge is declared as INTENSITY with a fixed
                                // "1:00" interval.
                                swmm.addRainGageTimeSeries(staz.Nome, "INTENSITY", "1:00", 1, tsName);
                            }
                            else
                            {
                                // A station with no events adds a warning instead of a gauge
                                // series.
                                addWarning("Mancano gli eventi nella stazione: " + staz.Nome);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies the network's settings into the SWMM options. Nothing is set when the network
        /// object is missing.
        /// </summary>
        private void makeOptionsSWMM(SWMM swmm)
        {
            zenlelixRDRete rd = (zenlelixRDRete)getObject(5076, 1);
            if (rd == null) { return; }
            // LPS is the default. CMS is chosen only when UdmQ is exactly "mc/s".
            swmm.options.FLOW_UNITS = "LPS";
            if (rd.UdmQ == "mc/s")
            { swmm.options.FLOW_UNITS = "CMS"; }//"CMS"=mc/sec
            // Infiltration, routing and link offsets are translated by SWMM's RD2SWMM helpers. The
            // remaining switches are fixed values.
            swmm.options.INFILTRATION = SWMM.InfiltrationModelRD2SWMM(rd.ModelloInfiltrazione);
            swmm.options.FLOW_ROUTING = SWMM.RoutingModelRD2SWMM(rd.ModelloRouting);
            swmm.options.LINK_OFFSETS = SWMM.LinkOffsetRD2SWMM(rd.OffsetTratti);
            swmm.options.FORCE_MAIN_EQUATION = "H-W";
            swmm.options.IGNORE_RAINFALL = false;
            swmm.options.IGNORE_SNOWMELT = false;
            swmm.options.IGNORE_GROUNDWATER = false;
            swmm.options.IGNORE_ROUTING = false;
            swmm.options.IGNORE_QUALITY = false;
            swmm.options.ALLOW_PONDING = rd.Allagamenti;
            swmm.options.SKIP_STEADY_STATE = false;

            // Start and end dates both use the current date, so the run length comes only from the
            // start and end times.
            swmm.options.START_DATE = System.DateTime.Now;
            swmm.options.START_TIME = rd.OraInizioSimulazione; //"00:00";
            swmm.options.END_DATE = System.DateTime.Now;
            swmm.options.END_TIME = rd.OraFineSimulazione; //"02:00";
            // Reporting starts at the simulation start.
            swmm.options.REPORT_START_DATE = swmm.options.START_DATE;
            swmm.options.REPORT_START_TIME = swmm.options.START_TIME;
            swmm.options.SWEEP_START = "01/01";
            swmm.options.SWEEP_END = "12/31";
            swmm.options.DRY_DAYS = 0;
            // itsHours holds the value returned by getTotalSeconds for Passo. ROUTING_STEP gets
            // that value as a plain integer string, while the report, wet and dry steps keep
            // Passo's text form.
            int itsHours = ExtDateTime.getTotalSeconds(rd.Passo);
            swmm.options.REPORT_STEP = rd.Passo; //"0:05:00";
            swmm.options.WET_STEP = rd.Passo; //"0:05:00";
            swmm.options.DRY_STEP = rd.Passo;
            swmm.options.ROUTING_STEP = itsHours.ToString();
            swmm.options.LENGTHENING_STEP = 0;
            swmm.options.VARIABLE_STEP = 0.75;
            swmm.options.INERTIAL_DAMPING = "NONE";
            swmm.options.NORMAL_FLOW_LIMITED = "BOTH";
            swmm.options.MIN_SURFAREA = 0;
            swmm.options.MIN_SLOPE = 0;
            swmm.options.TEMPDIR = "";
        }
        /// <summary>
        /// Exports every curve object (type 267). Curves whose point list is null are skipped.
        /// </summary>
        private void makeCurvesSWMM(SWMM swmm)
        {
            zenlelixObject[] curvesO = getObjects(267);
            if (curvesO != null)
            {
                foreach (zenlelixObject objC in curvesO)
                {
                    zenlelixCurveTab curreg = (zenlelixCurveTab)objC;
                    string tipo = curreg.Tipo;
                    // Pump curve types are renamed by replacing the nine-character "Pump type"
                    // prefix with "PUMP", so "Pump type1" becomes "PUMP1".
                    if (tipo.StartsWith("Pump type"))
                    {
                        tipo = "PUMP" + tipo.Substring(9); //"PUMP1","PUMP2" e "PUMP3"
                    }
                    if (curreg.Curva != null)
                    {
                        SWMM.Curve curveSwmm = new SWMM.Curve(curreg.Nome, tipo);
                        // Points are copied in list order, with value1 and value2 taken as the
                        // pair.
                        for (int ii = 1; ii <= curreg.Curva.Count; ii++)
                        {
                            curveSwmm.addPoint(curreg.Curva[ii - 1].value1, curreg.Curva[ii - 1].value2);
                        }
                        swmm.curves.Add(curveSwmm);
                    }
                }
            }
        }
        /// <summary>
        /// Walks the objects of type 266 and reads each point of their series in order, together
        /// with its short date and value.
        /// </summary>
        private void makeTimeSeriesSWMM(SWMM swmm)
        {
            zenlelixObject[] seriesO = getObjects(266);
            if (seriesO != null)
            {
                foreach (zenlelixObject objC in seriesO)
                {
                    zenlelixTimeSerie curreg = (zenlelixTimeSerie)objC;
                    if (curreg.Serie != null)
                    {
                        for (int ii = 1; ii <= curreg.Serie.Count; ii++)
                        {
                            TimeValue tv = curreg.Serie[ii - 1];
                            SWMM.TimeSerie tims = new SWMM.TimeSerie(curreg.Nome, tv.data.ToShortDateString(), "", "0", tv.value);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Exports each pattern object (type 182) under its name and type. Its multipliers are
        /// copied in list order, and objects with a null pattern list are skipped.
        /// </summary>
        private void makePatternsSWMM(SWMM swmm)
        {
            zenlelixObject[] patternsO = getObjects(182);
            if (patternsO != null)
            {
                foreach (zenlelixObject objP in patternsO)
                {
                    zenlelixTimePattern curreg = (zenlelixTimePattern)objP;
                    string tipo = curreg.Tipo;
                    if (curreg.Pattern != null)
                    {
                        SWMM.Pattern patternSwmm = new SWMM.Pattern(curreg.Nome, tipo);
                        for (int ii = 1; ii <= curreg.Pattern.Count; ii++)
                        {
                            patternSwmm.Multiplier.Add(curreg.Pattern[ii - 1].value);
                        }
                        swmm.patterns.Add(patternSwmm);

                    }
                }
            }
        }
        /// <summary>
        /// Adds one subcatchment per basin (type 1004), with its subarea parameters and polygon.
        /// </summary>
        private void makeModelSubcatchmentSWMM(SWMM swmm)
        {
            zenlelixObject[] bacs = getObjects(1004);
            if (bacs != null)
            {
                foreach (zenlelixObject objB in bacs)
                {
                    zenlelixRDBacino bac = (zenlelixRDBacino)objB;
                    // Area is scaled by 1/10000, so 25000 becomes 2.5. The basin's gauge name,
                    // outlet and link name are passed through unchanged.
                    swmm.addSubcatchment(bac.Nome, bac.Pioggia, bac.Recapito, bac.Area / 10000.0, bac.PercAreaImp,
                        bac.Larghezza, bac.Pendenza, 0, bac.getLinkName());
                    // Impervious and pervious roughness, depression storage and the zero-storage
                    // share are written with "OUTLET" routing.
                    swmm.addSubarea(bac.Nome, bac.KImp, bac.KPerm, bac.DImp, bac.DPerm, bac.ZDImp, "OUTLET");
                    if (bac.Infiltrazione.Equals(SWMM._ListofInfiltrationRD))
                    {
                        swmm.addInfiltrationHorton(bac.Nome, bac.InfilIni, bac.InfilEnd, bac.KDecay, bac.DryTime, bac.InfilMaxVol);
                    }
                    // The polygon comes from coordinate set 0. Each vertex becomes one polygon
                    // point keyed by the basin name.
                    bac.coords = bac.loadCoords(0);
                    if (bac.coords != null)
                    {
                        foreach (point3D p3d in bac.coords)
                        {
                            SWMM.linkPoint linkpoint = new SWMM.linkPoint(bac.Nome, p3d.x, p3d.y);
                            swmm.polygons.Add(linkpoint);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Adds a conduit, a cross-section and the inner vertices for every reach (type 1002).
        /// Nothing is exported when the main network object is missing.
        /// </summary>
        private void makeModelLinksSWMM(SWMM swmm)
        {
            zenlelixRDRete rd = (zenlelixRDRete)getMainObject();
            if (rd != null)
            {
                zenlelixObject[] objs = getObjects(1002);
                if (objs != null)
                {
                    foreach (zenlelixObject objT in objs)
                    {
                        zenlelixRDTratto tra = (zenlelixRDTratto)objT;
                        //choice a seconda della formula di resistenza
                        double scabrezza = tra.Scabrezza;
                        // The roughness is converted according to the network's resistance
                        // formula: Gauckler, Kutter or Bazin select the matching getKms
                        // conversion. Any other formula keeps the raw Scabrezza value.
                        if (rd.FormulaResistenza.Contains("Gauckler"))
                        { scabrezza = sezIdr.getKms(sezIdr.TipoFormulaPL.GS, tra.Scabrezza); }
                        else if (rd.FormulaResistenza.Contains("Kutter"))
                        { scabrezza = sezIdr.getKms(sezIdr.TipoFormulaPL.CK, tra.Scabrezza); }
                        else if (rd.FormulaResistenza.Contains("Bazin"))
                        { scabrezza = sezIdr.getKms(sezIdr.TipoFormulaPL.CB, tra.Scabrezza); }
                        // Start node, end node, length, converted roughness, Qini, Qend, a fixed 0
                        // and the link name are passed to the conduit.
                        swmm.addConduit(tra.Nome, tra.Origine, tra.Recapito, tra.Lunghezza, scabrezza, tra.Qini, tra.Qend, 0, objT.getLinkName());
                        // Each known shape maps to one section call. Circular and egg shapes use
                        // only Altezza, and the trapezoid uses PendSponde for both sides.
                        switch (tra.Forma)
                        {
                            case "Circolare":
                                swmm.addXSectionCircular(tra.Nome, tra.Altezza);
                                break;
                            case "Ovoidale":
                                swmm.addXSectionEgg(tra.Nome, tra.Altezza);
                                break;
                            case "Scatolare":
                                swmm.addXSectionRectangularClosed(tra.Nome, tra.Larghezza, tra.Altezza);
                                break;
                            case "Rettangolare":
                                swmm.addXSectionRectangularOpen(tra.Nome, tra.Larghezza, tra.Altezza);
                                break;
                            case "Trapezia":
                                swmm.addXSectionTrapezoidal(tra.Nome, tra.Larghezza, tra.Altezza, tra.PendSponde, tra.PendSponde);
                                break;
                            // Any other shape throws, which aborts makeModelSWMM and makes
                            // exportINP return false.
                            default:
                                throw new Exception("Sezione <" + tra.Forma + "> non applicabile nel tratto: " + tra.Nome);
                        }
                        // The first and last points are the node positions added by fill, so only
                        // the inner ones become vertices. For four points, indices 2 and 3 are
                        // written. Two or fewer points add no vertices.
                        point3D[] points = tra.loadCoords(0);
                        if (points != null && points.Length > 2)
                        {
                            for (int ii = 1; ii <= points.Length; ii++)
                            {
                                if (ii == 1 || ii == points.Length)
                                { //no first node e last
                                    continue;
                                }
                                swmm.addVertex(tra.Nome, points[ii - 1].x, points[ii - 1].y);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes each object of type act_Export2Excel as a junction, using its elevation, maximum
        /// depth, initial level, surcharge height, pondable area and link name, and then adds its
        /// X/Y coordinate.
        /// </summary>
        private void makeModelNodesSWMM(SWMM swmm)
        {
            zenlelixObject[] objs = getObjects(act_Export2Excel);
            if (objs != null)
            {
                foreach (zenlelixObject objL in objs)
                {
                    zenlelixRDNodo nod = (zenlelixRDNodo)objL;
                    swmm.addJunction(nod.Nome, nod.Elevazione, nod.MaxAltezza, nod.LivIniziale, nod.SuppAltezza, nod.AreaAllagabile, objL.getLinkName());
                    swmm.addCoord(nod.Nome, nod.X, nod.Y);
                }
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

        /// <summary>
        /// Writes EPANET results as text lines to the ".simul" file next to the active document,
        /// then loads that file into the result object (type 178). Times are counted from the
        /// simulation object's start date plus its OraInizio hours and minutes.
        /// </summary>
        public void retrieveResultsEPANET(EPANET epanet)
        {
            zenlelixSimulazione sim = (zenlelixSimulazione)getObject(177, 1);
            DateTime dayIni = sim.DataInizio;
            dayIni = dayIni.AddHours(ExtDateTime.getHours(sim.OraInizio));
            dayIni = dayIni.AddMinutes(ExtDateTime.getMinutes(sim.OraInizio));

            DateTime dayP = System.DateTime.Now; //data della simulazione
            // The result file replaces any earlier one with the same name.
            string filename = Path.ChangeExtension(getActiveFileName(0), "simul");
            TextWriter fileRes = File.CreateText(filename);
            if (object.Equals(fileRes, null))
            { return; }

            string nameO;
            string time = "";
            // The header lines give the title and the node, link and period counts.
            fileRes.WriteLine("#Simulazione: " + epanet.title);
            fileRes.WriteLine("#Numero nodes: " + epanet.NnodeResults);
            fileRes.WriteLine("#Numero links: " + epanet.NlinkResults);
            fileRes.WriteLine("#Numero di periodi di simulazione: " + epanet.Nperiods);
            // Each period's time is the start, plus RepStart, plus RepStep times the zero-based
            // period. With RepStart 0 and RepStep 3600, period 3 falls 7200 seconds after the
            // start.
            for (int ip = 1; ip <= epanet.Nperiods; ip++)
            {
                fileRes.WriteLine("#Periodo: " + ip);
                int secs = epanet.RepStart + epanet.RepStep * (ip - 1);
                dayP = dayIni.AddSeconds(secs);
                time = dayP.ToString("dd/MM/yyyy-HH:mm:ss");

                for (int i = 1; i <= epanet.NnodeResults; ++i)
                {
                    // The result ID is replaced by the name found in nodeNames. Entries whose
                    // mapped name is empty are not written.
                    string str = epanet.nodeNamesResults[i - 1];
                    nameO = str;
                    epanet.nodeNames.TryGetValue(str, out nameO);
                    // Each value is written as "time;name;key=value" with invariant "0.##"
                    // formatting, so 3.14159 becomes "3.14" and 2 becomes "2".
                    if (!nameO.Equals(""))
                    {
                        double demand = epanet.nodesResultData[ip - 1, i - 1, 0];
                        double head = epanet.nodesResultData[ip - 1, i - 1, 1];
                        double pressure = epanet.nodesResultData[ip - 1, i - 1, 2];
                        double quality = epanet.nodesResultData[ip - 1, i - 1, 3];
                        // Names containing "Junction" report demand and head as ActualDemand and
                        // TotalHead. Other nodes report the same two values as NetInflow and
                        // ActualElevation.
                        if (nameO.Contains("Junction"))
                        {
                            fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "ActualDemand", demand.ToString("0.##", CultureInfo.InvariantCulture));
                            fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "TotalHead", head.ToString("0.##", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "NetInflow", demand.ToString("0.##", CultureInfo.InvariantCulture));
                            fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "ActualElevation", head.ToString("0.##", CultureInfo.InvariantCulture));
                        }
                        fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "Pressure", pressure.ToString("0.##", CultureInfo.InvariantCulture));
                        fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "Quality", quality.ToString("0.##", CultureInfo.InvariantCulture));
                    }
                }
                // Links are mapped through linkNames in the same way as nodes. Eight values are
                // read for each link and period.
                for (int i = 1; i <= epanet.NlinkResults; ++i)
                {
                    string str = epanet.linkNamesResults[i - 1];
                    nameO = str;
                    epanet.linkNames.TryGetValue(str, out nameO);
                    if (!nameO.Equals(""))
                    {
                        double flow = epanet.linksResultData[ip - 1, i - 1, 0];
                        double velocity = epanet.linksResultData[ip - 1, i - 1, 1];
                        double headloss = epanet.linksResultData[ip - 1, i - 1, 2];
                        double quality = epanet.linksResultData[ip - 1, i - 1, 3];
                        double status = epanet.linksResultData[ip - 1, i - 1, 4];
                        double speed = epanet.linksResultData[ip - 1, i - 1, 5];
                        double reactRate = epanet.linksResultData[ip - 1, i - 1, 6];
                        double frictionFactor = epanet.linksResultData[ip - 1, i - 1, 7];
                        // Pipes add velocity, friction factor and reaction rate, and valves add
                        // velocity only. Every link then gets flow, headloss, quality and status.
                        if (nameO.Contains("Pipe"))
                        {
                            fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "Velocity", velocity.ToString("0.##", CultureInfo.InvariantCulture));
                            fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "FrictionFactor", frictionFactor.ToString("0.##", CultureInfo.InvariantCulture));
                            fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "ReactionRate", reactRate.ToString("0.##", CultureInfo.InvariantCulture));
                        }
                        else if (nameO.Contains("Valve"))
                        {
                            fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "Velocity", velocity.ToString("0.##", CultureInfo.InvariantCulture));
                        }
                        fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "Flow", flow.ToString("0.##", CultureInfo.InvariantCulture));
                        fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "Headloss", headloss.ToString("0.##", CultureInfo.InvariantCulture));
                        fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "Quality", quality.ToString("0.##", CultureInfo.InvariantCulture));
                        fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "Status", status.ToString("0.##", CultureInfo.InvariantCulture));
                    }
                }
            }
            // The writer is closed before the file is read back. The result data is then cleared
            // and reloaded from the file.
            fileRes.Close();
            clearData(178);
            zenlelixObject obj = getObject(178);
            if (obj != null)
            { obj.loadExternalData(filename); }
        }
        /// <summary>
        /// Writes SWMM results to the ".simul" text file and loads them into the result object. It
        /// then starts playback at the simulation start.
        /// </summary>
        public void retrieveResultsSWMM(SWMM swmm)
        {
            // Brings the simulation object in line with the network's start, end and step before
            // its start is read. The boolean result is not checked here.
            checkSimulationObject();
            zenlelixSimulazione sim = (zenlelixSimulazione)getObject(177, 1);
            DateTime dayIni = sim.DataInizio;
            dayIni = dayIni.AddHours(ExtDateTime.getHours(sim.OraInizio));
            dayIni = dayIni.AddMinutes(ExtDateTime.getMinutes(sim.OraInizio));

            DateTime dayP = System.DateTime.Now; //data della simulazione
            string filename = Path.ChangeExtension(getActiveFileName(0), "simul");
            TextWriter fileRes = File.CreateText(filename);
            if (object.Equals(fileRes, null))
            { return; }

            string nameO;
            string time = "";
            fileRes.WriteLine("#Simulazione: " + swmm.title);
            fileRes.WriteLine("#Numero nodes: " + swmm.NnodeResults);
            fileRes.WriteLine("#Numero links: " + swmm.NlinkResults);
            fileRes.WriteLine("#Numero di periodi di simulazione: " + swmm.Nperiods);
            for (int ip = 1; ip <= swmm.Nperiods; ip++)
            {
                fileRes.WriteLine("#Periodo: " + ip);
                // Period times are reportStep times the zero-based period, counted from the
                // simulation start with no extra offset.
                int secs = swmm.reportStep * (ip - 1);
                dayP = dayIni.AddSeconds(secs);
                time = dayP.ToString("dd/MM/yyyy-HH:mm:ss");
                // Only subcatchments whose mapped name starts with "Area" are written. Of their
                // five values read, rainfall, evaporation, infiltration and runoff are written,
                // and index 1 is not read.
                for (int i = 1; i <= swmm.subcIDs.Length; ++i)
                {
                    string str = swmm.subcIDs[i - 1];
                    nameO = str;
                    swmm.subcNames.TryGetValue(str, out nameO);
                    if (!nameO.Equals(""))
                    {
                        double rainfall = swmm.subcResultData[ip - 1, i - 1, 0];
                        double evap = swmm.subcResultData[ip - 1, i - 1, 2];
                        double infil = swmm.subcResultData[ip - 1, i - 1, 3];
                        double runoff = swmm.subcResultData[ip - 1, i - 1, 4];
                        if (nameO.StartsWith("Area"))
                        {
                            fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "rainfall", rainfall.ToString("0.##", CultureInfo.InvariantCulture)); // (mm/hr)
                            fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "evap", evap.ToString("0.##", CultureInfo.InvariantCulture)); // (mm/hr)
                            fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "infil", infil.ToString("0.##", CultureInfo.InvariantCulture)); // (mm/hr)
                            fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "runoff", runoff.ToString("0.##", CultureInfo.InvariantCulture)); // (mm/hr)
                        }
                    }
                }
                for (int i = 1; i <= swmm.nodesIDs.Length; ++i)
                {
                    string str = swmm.nodesIDs[i - 1];
                    nameO = str;
                    swmm.nodeNames.TryGetValue(str, out nameO);
                    if (!nameO.Equals(""))
                    {
                        double pres = swmm.nodesResultData[ip - 1, i - 1, 0];
                        // The second node value is divided by 100 and written as "h", only for
                        // names starting with "Pozzetto".
                        double hloss = swmm.nodesResultData[ip - 1, i - 1, 1] / 100.0f;
                        double water = swmm.nodesResultData[ip - 1, i - 1, 2];
                        double afl = swmm.nodesResultData[ip - 1, i - 1, 3];
                        double afltot = swmm.nodesResultData[ip - 1, i - 1, 4];
                        double over = swmm.nodesResultData[ip - 1, i - 1, 5];
                        if (nameO.StartsWith("Pozzetto"))
                        {
                            fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "h", hloss.ToString("0.##", CultureInfo.InvariantCulture));
                        }
                    }
                }
                // The loop runs up to swmm.links and indexes linksIDs with it.
                for (int i = 1; i <= swmm.links; ++i)
                {
                    string str = swmm.linksIDs[i - 1];
                    nameO = str;
                    swmm.linkNames.TryGetValue(str, out nameO);
                    if (!nameO.Equals(""))
                    {
                        // Flow, depth and velocity go through the SWMM conversion helpers. Flow is
                        // written with up to five decimals, and depth and velocity with two.
                        double flow = swmm.getConvSimulMC_SEC(swmm.linksResultData[ip - 1, i - 1, 0]);
                        double depth = swmm.getConvSimulM(swmm.linksResultData[ip - 1, i - 1, 1]);
                        double velocity = swmm.getConvSimulM_SEC(swmm.linksResultData[ip - 1, i - 1, 2]);
                        fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "Q", flow.ToString("0.#####", CultureInfo.InvariantCulture));
                        fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "h", depth.ToString("0.##", CultureInfo.InvariantCulture));
                        fileRes.WriteLine("{0};{1};{2}={3}", time, nameO, "V", velocity.ToString("0.##", CultureInfo.InvariantCulture));
                    }
                }
            }
            fileRes.Close();
            clearData(178);
            zenlelixObject obj = getObject(178);
            obj.loadExternalData(filename);
            // Playback is started over a one-second window beginning at the simulation start.
            play_simulate(dayIni, dayIni.AddSeconds(1), true);
        }
        /// <summary>
        /// Binary form of the SWMM result export. It writes a header and one record per value to
        /// the ".simul2" file, loads that file into the result object, reports the largest link
        /// flow and starts playback.
        /// </summary>
        public void retrieveResultsSWMM2(SWMM swmm)
        {
            // When the network's end time is not after its start time, the user is shown a message
            // and nothing is written.
            if (!checkSimulationObject())
            {
                zenlelixActionCommand.ShowMessage(this, this, "Durata della simulazione non valida");
                return;
            }

            zenlelixSimulazione sim = (zenlelixSimulazione)getObject(177, 1);
            DateTime dayIni = sim.DataInizio;
            dayIni = dayIni.AddHours(ExtDateTime.getHours(sim.OraInizio));
            dayIni = dayIni.AddMinutes(ExtDateTime.getMinutes(sim.OraInizio));

            DateTime dayP = System.DateTime.Now; //data della simulazione
            string filename = Path.ChangeExtension(getActiveFileName(0), "simul2");

            FileStream fs = File.Open(filename, FileMode.Create);
            if (fs == null)
            { return; }
            BinaryWriter fileRes = new BinaryWriter(fs);
            if (null == fileRes)
            { return; }

            // The header is initialised with 3 before writing. One SimulRec instance is reused for
            // every record.
            HeaderSimulRec hsimrec = new HeaderSimulRec();
            hsimrec.init(3);
            SimulRec rec = new SimulRec();
                    
            string nameO;
            string time = "";
            int magicNum = 240364;
            // The header holds a fixed marker and the period, subcatchment, node and link counts,
            // each cast to short.
            hsimrec.write(fileRes, (short)magicNum, (short)swmm.Nperiods, (short)swmm.NsubcatchResults, (short)swmm.NnodeResults, (short)swmm.NlinkResults);
            double maxPortata = 0;
            string maxName="";
            string maxTime = "";
            // Every period is processed in turn, and its time is computed as in
            // retrieveResultsSWMM.
            for (int ip = 1; ip <= swmm.Nperiods; ip++)
            {
                int secs = swmm.reportStep * (ip - 1);
                dayP = dayIni.AddSeconds(secs);
                time = dayP.ToString("dd/MM/yyyy-HH:mm:ss");
                // Unlike the text export, every mapped subcatchment is written, with no name
                // filter.
                for (int i = 1; i <= swmm.subcIDs.Length; ++i)
                {
                    string str = swmm.subcIDs[i - 1];
                    nameO = str;
                    swmm.subcNames.TryGetValue(str, out nameO);
                    if (!nameO.Equals(""))
                    {
                        double rainfall = swmm.subcResultData[ip - 1, i - 1, 0];
                        double evap = swmm.subcResultData[ip - 1, i - 1, 2];
                        double infil = swmm.subcResultData[ip - 1, i - 1, 3];
                        double runoff = swmm.subcResultData[ip - 1, i - 1, 4];

                        rec.write(fileRes, time, nameO, "ResPioggia", rainfall.ToString("0.##", CultureInfo.InvariantCulture)); // (mm/hr)
                        rec.write(fileRes, time, nameO, "ResEvaporazione", evap.ToString("0.##", CultureInfo.InvariantCulture)); // (mm/hr)
                        rec.write(fileRes, time, nameO, "ResInfiltrazione", infil.ToString("0.##", CultureInfo.InvariantCulture)); // (mm/hr)
                        rec.write(fileRes, time, nameO, "ResDeflusso", runoff.ToString("0.##", CultureInfo.InvariantCulture)); // (mm/hr)
                    }
                }
                // All six node values are written for every mapped node. The second value is
                // divided by 100, as in the text export.
                for (int i = 1; i <= swmm.nodesIDs.Length; ++i)
                {
                    string str = swmm.nodesIDs[i - 1];
                    nameO = str;
                    swmm.nodeNames.TryGetValue(str, out nameO);
                    if (!nameO.Equals(""))
                    {
                        double pres = swmm.nodesResultData[ip - 1, i - 1, 0];
                        double hloss = swmm.nodesResultData[ip - 1, i - 1, 1]/100.0f;
                        double water = swmm.nodesResultData[ip - 1, i - 1, 2];
                        double afl = swmm.nodesResultData[ip - 1, i - 1, 3];
                        double afltot = swmm.nodesResultData[ip - 1, i - 1, 4];
                        double over = swmm.nodesResultData[ip - 1, i - 1, 5];
                        rec.write(fileRes, time, nameO, "ResLivello", pres.ToString("0.##", CultureInfo.InvariantCulture));//, (ft or m)
                        rec.write(fileRes, time, nameO, "ResCarico", hloss.ToString("0.##", CultureInfo.InvariantCulture));//,(ft or m)
                        rec.write(fileRes, time, nameO, "ResVolume", water.ToString("0.##", CultureInfo.InvariantCulture));//,(ft3 or m3)
                        rec.write(fileRes, time, nameO, "ResAfflussoLat", afl.ToString("0.##", CultureInfo.InvariantCulture));//,(flow units)
                        rec.write(fileRes, time, nameO, "ResAfflussoTot", afltot.ToString("0.##", CultureInfo.InvariantCulture));//, (flow units)
                        rec.write(fileRes, time, nameO, "ResOverflow", over.ToString("0.##", CultureInfo.InvariantCulture));//,(flow units)
                    }
                }
                // Link flow is converted by getConvSimulLPS here, instead of the cubic-metre
                // conversion used in the text export. Capacity is read but not written.
                for (int i = 1; i <= swmm.links; ++i)
                {
                    string str = swmm.linksIDs[i - 1];
                    nameO = str;
                    swmm.linkNames.TryGetValue(str, out nameO);
                    if (!nameO.Equals(""))
                    {
                        double flow = swmm.getConvSimulLPS(swmm.linksResultData[ip - 1, i - 1, 0]);
                        double depth = swmm.getConvSimulM(swmm.linksResultData[ip - 1, i - 1, 1]);
                        double velocity = swmm.getConvSimulM_SEC(swmm.linksResultData[ip - 1, i - 1, 2]);
                        double volumeC = swmm.linksResultData[ip - 1, i - 1, 3];
                        double capacity = swmm.linksResultData[ip - 1, i - 1, 4];

                        rec.write(fileRes, time, nameO, "ResQ", flow.ToString("0.##", CultureInfo.InvariantCulture));
                        rec.write(fileRes, time, nameO, "Resh", depth.ToString("0.##", CultureInfo.InvariantCulture));
                        rec.write(fileRes, time, nameO, "ResV", velocity.ToString("0.##", CultureInfo.InvariantCulture));
                        rec.write(fileRes, time, nameO, "ResVol", volumeC.ToString("0.##", CultureInfo.InvariantCulture));

                        // The largest flow over all periods and links is tracked. The strict
                        // comparison keeps the first occurrence on ties, and while every flow is
                        // zero or negative no maximum is recorded.
                        if (flow > maxPortata)
                        {
                            maxPortata = flow;
                            maxName = nameO;
                            maxTime = dayP.ToString("HH:mm:ss");
                        }
                    }
                }
            }
            // The binary writer is closed before the file is read back.
            fileRes.Close();
            // The Qmax message is added only when some link had a positive flow.
            if (maxName != "")
            {
                addMessage(string.Format("Qmax {0} l/s nel tratto {1} al tempo {2}", maxPortata.ToString("0.##"), maxName, maxTime));
            }
            // The result object is cleared and reloaded from the binary file with argument 1.
            // Playback starts only when that object exists.
            clearData(178);
            zenlelixObject obj = getObject(178);
            if (obj != null)
            {
                (obj as zenlelixSimulRec).loadExternalDataBin(filename, 1);
                play_simulate(dayIni, dayIni.AddSeconds(1), true);
            }
        }
        /// <summary>
        /// Derives the simulation length from the network's start and end times, then creates or
        /// updates the simulation object (type 177) so that it starts at "0:00", ends after that
        /// length and uses the network step. A zero or negative length returns false and changes
        /// nothing.
        /// </summary>
        public bool checkSimulationObject()
        {
            zenlelixRDRete rete = (zenlelixRDRete)getObject(5076, 1);
            int iIni = ExtDateTime.getTotalSeconds(rete.OraInizioSimulazione);
            int iFin = ExtDateTime.getTotalSeconds(rete.OraFineSimulazione);
            int iDelta = iFin - iIni;
            if (iDelta <= 0)
            { return false; }
            // The length in seconds becomes "hh:mm:ss". For example, 7325 seconds gives 2 hours, 2
            // minutes and 5 seconds, written as "02:02:05".
            int iHh = iDelta / 3600;
            int iMm = (iDelta % 3600) / 60;
            int iSs = (iDelta % 60);
            string oraFino = iHh.ToString("00") + ":" + iMm.ToString("00") + ":" + iSs.ToString("00");
            string oraPasso = rete.Passo;

            zenlelixSimulazione sim = (zenlelixSimulazione)getObject(177, 1);
            if (null == sim)
            {
                // Without a simulation object, a new one is added with the start, end and step
                // values.
                zenlelixSimulazione.add(this, "0:00", oraFino, oraPasso);
            }
            else
            {                
                // An existing object has both dates reset to today at midnight, so only the times
                // define the run window.
                sim.DataInizio = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 0,0,0);
                sim.DataFine = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 0,0,0);
                sim.OraInizio = "0:00";
                sim.OraFine = oraFino;
                sim.Passo = oraPasso;
            }
            return true;
        }
        /// <summary>
        /// Returns false when the network object is missing. Otherwise it returns the network's own
        /// simulation flag.
        /// </summary>
        public bool IsSimulation()
        {
            zenlelixRDRete rete = (zenlelixRDRete)getObject(5076, 1);
            return rete != null && rete.IsSimulation();
        }

        /// <summary>
        /// Follows reaches from nodoIni, each time taking the reach whose Origine is the current
        /// node, and joins their links with ";". The walk stops when a reach ends at nodoEnd or no
        /// further reach starts at the current node.
        /// </summary>
        public string getProfilo (string nodoIni, string nodoEnd)
        {
            string profilo = "";
            string nodoCurr = nodoIni;
            // When no reach starts at nodoIni, the result is an empty string.
            zenlelixRDTratto tratto = (zenlelixRDTratto)getObject(1002, "Origine", nodoCurr);
            if (null != tratto)
            {
                profilo += tratto.getLink();
                // When the first reach already ends at nodoEnd, the profile holds that single
                // link.
                while (tratto.Recapito != nodoEnd)
                {
                    nodoCurr= tratto.Recapito;
                    tratto = (zenlelixRDTratto)getObject(1002, "Origine", nodoCurr);
                    // A missing next reach ends the walk, and the partial profile is returned.
                    if (null == tratto)
                    { break; }
                    profilo += ";" + tratto.getLink();
                }
            }
            return profilo;
        }


    }
}
