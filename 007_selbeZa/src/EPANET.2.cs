/*
 * Keeps an EPANET water-network model in memory as per-kind lists plus ID dictionaries, and moves
 * it between INP text, an external solver run and the solver's binary output. import strips
 * comments, hands each section to IniFile.loadSection and feeds every row to an add method;
 * getAsInpFile writes the lists back as section lines. calculate runs an executable on an input
 * file and loadErrors reads its report. loadOutput reads the binary results through loadOutputOpen
 * and loadOutputStep, then retrieveResults copies them onto elements using the 'j.N'-style
 * positions recorded by the add methods. Helper methods convert lengths, diameters and flows to
 * SI.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Data;
using System.Globalization;

namespace selbeZa
{
    /// <summary>
    /// Model and driver in one object. The public lists hold the elements by kind, the four
    /// dictionaries index them by ID, and the result fields are filled only by loadOutput. An
    /// instance must be filled by import or the add methods before getAsInpFile, calculate or
    /// retrieveResults give useful output.
    /// </summary>
    public class EPANET
    {
        const string pathDLL = "epanet.dll";
        const int MAX_SYS_RESULTS = 14;
        const int MAX_SUBCATCH_RESULTS = 9;
        const int MAX_NODE_RESULTS = 7;
        const int MAX_LINK_RESULTS = 6;

        public string title;
        public Options options;
        public List<Junction> junctions;
        public List<Reservoir> reservoirs;
        public List<Tank> tanks;
        public List<Pipe> pipes;
        public List<Pump> pumps;
        public List<Valve> valves;
        public List<Label> labels;
        public List<Pattern> patterns;
        public List<Curve> curves;
        public List<Control> controls;
        public List<Rule> rules;
        public List<Demand> demands;
        public List<Quality> quality;
        public List<Source> sources;
        public List<Emitter> emitters;
        public List<Mixing> mixings;
        public List<Reaction> reactions;
        public List<BackdropEntry> backdrop;
        public List<MsgError> errors;
        public List<linkPoint> coords;
        public List<linkPoint> vertices;
        public List<linkPoint> polygons;
        /// <summary>
        /// Maps every node ID (junction, reservoir or tank) to its Tag. The three kinds share this
        /// dictionary, so an ID may belong to only one of them. A repeated ID makes Dictionary.Add
        /// throw before the element is stored.
        /// </summary>
        public Dictionary<string, string> nodeNames;
        /// <summary>
        /// Maps a node ID to its kind letter and 1-based list position. For example, the third
        /// junction added gets 'j.3'. retrieveResults parses the number back to reach junctions[2],
        /// so the value stays correct only while the lists are appended to solely through the add
        /// methods and never reordered or shrunk.
        /// </summary>
        public Dictionary<string, string> nodeTypes;
        /// <summary>
        /// Link ID to Tag for pipes, pumps and valves together, so a link ID must be unique across
        /// all three kinds.
        /// </summary>
        public Dictionary<string, string> linkNames;
        /// <summary>
        /// Link ID to 'p.N', 'm.N' or 'v.N', built by the same count-plus-one rule as nodeTypes.
        /// Only 'p.' entries receive results in retrieveResults.
        /// </summary>
        public Dictionary<string, string> linkTypes;

        /// <summary>
        /// Defaults that stay in force until import or a caller overwrites them. Most of these
        /// fields are written by getAsInpFile into [OPTIONS], [TIMES], [REPORT] or [ENERGY]. The
        /// string ones are written verbatim, so their text must already be valid INP syntax.
        /// </summary>
        public class Options
        {
            public string UNITS = "CFS";
            public string HEAD_LOSS = "H-W";
            public double SPECIFIC_GRAVITY = 1;
            public double VISCOSITY = 1;
            public int TRIALS = 40;
            public double ACCURACY = 0.001;
            public string UNBALANCED = "continue";
            public string PATTERN = "1";
            public double DEMAND_MULTIPLIER = 1;
            public double EMITTENT_EXPONENT = 0.5;
            public int CHECK_FREQ = 2;
            public int MAX_CHECK = 10;
            public int DAMP_LIMIT = 0;
            public string QUALITY = "Chlorine mg/L";
            public double DIFFUSITY = 1;
            public double TOLERANCE = 0.01;
            public string STATUS = "FULL";
            public int ORDER_BULK = 1;
            public int ORDER_TANK = 1;
            public int ORDER_WALL = 1;
            public double GLOBAL_BULK = -0.5;
            public double GLOBAL_WALL = -1.0;
            public double LIMITING_POTENTIAL = 0.0;
            public double ROUGHNESS_CORRELATION = 0.0;
            public double GLOBAL_EFFICIENCY = 0.75;
            public double GLOBAL_PRICE = 0.0;
            public double DEMAND_CHARGE = 0.0;
            /// <summary>
            /// Time values are kept as 'h:mm' text. hhmmss2TimeSpan can turn them into a TimeSpan,
            /// for example '24:00' becomes one day. START_CLOCKTIME's '12 am' form is not purely
            /// numeric, so passing it there would throw.
            /// </summary>
            public string DURATION = "24:00";
            public string HYDRAULIC_TIMESTEP = "1:00";
            public string QUALITY_TIMESTEP = "0:05";
            public string PATTERN_TIMESTEP = "2:00";
            public string PATTERN_START = "0:00";
            public string REPORT_TIMESTEP = "1:00";
            public string REPORT_START = "0:00";
            public string START_CLOCKTIME = "12 am";
            public string STATISTIC = "None";

            /// <summary>
            /// Only the exact, case-sensitive texts CMS, LPS and MLD count as SI. Every other UNITS
            /// text is treated as US, which decides whether ToSI_L, ToSI_Diameter, FromSI_L and
            /// getConvSimulCM convert or pass values through.
            /// </summary>
            public Boolean isSI()
            {
                return (UNITS.Equals("CMS") || UNITS.Equals("LPS") || UNITS.Equals("MLD"));
            }
        }

        /// <summary>
        /// One error parsed from the solver report by loadErrors. code and message come from the
        /// report line. link and bodymessage start empty and are filled only for the codes
        /// loadErrors recognises.
        /// </summary>
        public class MsgError
        {
            public int code;
            public string message;
            public string link;
            public string bodymessage;

            public MsgError(int code, string message)
            {
                this.code = code;
                this.message = message;
                this.link = "";
                this.bodymessage = ""; 
            }
        }

        /// <summary>
        /// Checked by loadOutput before it calls retrieveResults; a nonzero value stops the copy
        /// onto elements.
        /// </summary>
        public int errorCode = 0;
        /// <summary>
        /// magic and version are filled from the first two integers of the binary output by
        /// loadOutputOpen.
        /// </summary>
        int magic, version;
        int[] k = new int[10];
        /// <summary>
        /// Number of reporting periods, read from the binary file's tail by loadOutput. It sizes
        /// the result arrays and every element's per-period array in retrieveResults, and it must
        /// be set before retrieveResults runs.
        /// </summary>
        public int Nperiods = 0;

        // Results Extractions
        public int NnodeResults = 0;
        /// <summary>
        /// Node and link counts as stored in the output file, set by loadOutputOpen. They need not
        /// equal the list counts, because results are matched to elements by name rather than by
        /// position.
        /// </summary>
        public int NlinkResults = 0;
        /// <summary>
        /// RepStart, RepStep and Durata are copied straight from three consecutive header integers
        /// by loadOutputOpen, with no conversion.
        /// </summary>
        public int RepStart;
        public int RepStep;
        public int Durata;

        /// <summary>
        /// Allocated by loadOutput as [Nperiods, NnodeResults, 4] and filled by loadOutputStep at
        /// [period-1, node index in file order, variable]. retrieveResults reads variables 0 to 3
        /// as demand, head, pressure and quality.
        /// </summary>
        public float[,,] nodesResultData = null; //[perioodo, quantita, risultato]
        /// <summary>
        /// Allocated as [Nperiods, NlinkResults, 8]. retrieveResults reads variables 0 to 7 as
        /// flow, velocity, headloss, quality, status, setting, reaction and friction factor.
        /// </summary>
        public float[,,] linksResultData = null; //[perioodo, quantita, risultato]
        /// <summary>
        /// IDs in output-file order, read by loadOutputOpen. Index i here lines up with the second
        /// index of nodesResultData, and the same holds for linkNamesResults and linksResultData.
        /// </summary>
        public string[] nodeNamesResults = null;
        public string[] nodeTypesResults = null;
        public string[] linkNamesResults = null;
        public string[] linkTypesResults = null;

        private enum ConcUnitsType : int
        {
            MG = 0, /* Default concentration units   */
            UG = 1, /* Alternate concentration units */
            COUNT = 2,   /* Number of concen. unit types  */
        };
        /// <summary>
        /// Row index into Ucf. The conversion helpers below use the LENGTH row.
        /// </summary>
        private enum ConversionType : int
        {
            RAINFALL = 0, /* Rate of rainfall          */
            RAINDEPTH = 1,   /* Accumulation of rainfall  */
            EVAPRATE = 2,   /* Rate of evaporation       */
            LENGTH = 3,   /* Length or rainfall depth  */
            LANDAREA = 4,   /* Drainage area             */
            VOLUME = 5,   /* Volume of runoff          */
            WINDSPEED = 6,   /* Velocity at 30 ft elevation */
            TEMPERATURE = 7,   /* Temperature               */
            MASS = 8,   /* Mass of pollutant         */
            GWFLOW = 9,   /* Groundwater flow (cfs/acre) */
            FLOW = 10,  /* General flow units        */
        };
        /// <summary>
        /// Index into Qcf, where ToLps reads the LPS and GPM entries.
        /// </summary>
        private enum FlowUnitsType : int
        {
            CFS = 0, /* Cubic feet/sec      */
            GPM = 1, /* Gallons/min         */
            MGD = 2, /* Million gal/day     */
            CMS = 3, /* Cubic meters/sec    */
            LPS = 4, /* Liters/sec          */
            MLD = 5, /* Million liters/day  */
        };
        private enum InputDataType : int
        {
            INPUT_TYPE_CODE = 0,
            INPUT_AREA = 1,
            INPUT_INVERT = 2,
            INPUT_MAX_DEPTH = 3,
            INPUT_OFFSET = 4,
            INPUT_LENGTH = 5,
        };
        private enum LinkResultType : int
        {
            LINK_FLOW = 0,
            LINK_DEPTH = 1,
            LINK_VELOCITY = 2,
            LINK_VOLUME = 3,
            LINK_CAPACITY = 4,
            LINK_QUAL = 5,
        };
        private enum LinkType : int
        {
            CONDUIT = 0,
            PUMP = 1,
            ORIFICE = 2,
            WEIR = 3,
            OUTLET = 4
        };
        private enum NodeResultType : int
        {
            NODE_DEPTH = 0,
            NODE_HEAD = 1,
            NODE_VOLUME = 2,
            NODE_LATFLOW = 3,
            NODE_INFLOW = 4,
            NODE_OVERFLOW = 5,
            NODE_QUAL = 6,
        };
        private enum NodeType : int
        {
            JUNCTION = 0,
            OUTFALL = 1,
            STORAGE = 2,
            DIVIDER = 3
        };
        private enum SubcatchResultType : int
        {
            SUBCATCH_RAINFALL = 0,
            SUBCATCH_SNOWDEPTH = 1,
            SUBCATCH_EVAP = 2,
            SUBCATCH_INFIL = 3,
            SUBCATCH_RUNOFF = 4,
            SUBCATCH_GW_FLOW = 5,
            SUBCATCH_GW_ELEV = 6,
            SUBCATCH_SOIL_MOIST = 7,
            SUBCATCH_WASHOFF = 8,
        };
        private enum SysFlowType : int
        {
            SYS_TEMPERATURE = 0,
            SYS_RAINFALL = 1,
            SYS_SNOWDEPTH = 2,
            SYS_INFIL = 3,
            SYS_RUNOFF = 4,
            SYS_DWFLOW = 5,
            SYS_GWFLOW = 6,
            SYS_IIFLOW = 7,
            SYS_EXFLOW = 8,
            SYS_INFLOW = 9,
            SYS_FLOODING = 10,
            SYS_OUTFLOW = 11,
            SYS_STORAGE = 12,
            SYS_EVAP = 13,
        };
        /// <summary>
        /// Column index into Ucf: 0 selects the US factor and 1 the SI factor.
        /// </summary>
        private enum UnitsType : int
        {
            US = 0,             /* CFS flow units */
            SI = 1              /* CMS flow units */
        };

        /// <summary>
        /// Each row pairs a US and an SI factor for one quantity and is addressed as Ucf[row,
        /// UnitsType]. A conversion divides one column by the other. For example, the LENGTH row
        /// gives 0.3048 / 1.0, which ToSI_L uses to turn feet into meters.
        /// </summary>
        public static double[,] Ucf = new double[,] { { 43200.0, 1.09728E6 }, /* RAINFALL (in/hr or mm/hr) */
            { 12.0, 304.800 },             /* RAINDEPTH (in or mm)       */
            { 1.036800E6, 2.633472E7 },    /* EVAPRATE (in/day, mm/day)  */
            { 1.0, 0.3048 },               /* LENGTH (ft or m)           */
            { 2.2956E-5, 9.2903E-6 },      /* LANDAREA (ac or ha)        */
            { 1.0, 0.02832 },              /* VOLUME (ft3 or m3)         */
            { 1.0, 1.608 },                /* WINDSPEED (mph or km/hr)   */
            { 1.0, 1.8 },                  /* TEMPERATURE (deg F or deg C) */
            { 2.203E-6, 1.0E-6 },          /* MASS (lb or kg)           */
            { 43560.0, 3048.0 }            /* GWFLOW (cfs/ac or cms/ha)  */
        };

        /// <summary>
        /// Ratios to cfs. A flow in unit A converts to unit B as value * Qcf[B] / Qcf[A]. For
        /// example, 100 gpm * 28.317 / 448.831 is about 6.309 L/s, which is exactly how ToLps
        /// computes it.
        /// </summary>
        public static double[] Qcf = new double[] {                     /* flow units conversion:    */
        1.0,        /* 1 cfs  = 1.0 cfs          */
        448.831,    /* 1 cfs  = 448.831 gpm      */
        0.64632,    /* 1 cfs  = 0.64632 mgd      */
        0.02832,    /* 1 cfs  = 0.02832 cms      */
        28.317,     /* 1 cfs  = 28.317 lps       */
        2.4466 };    /* 1 cfs  = 2.4466 mld       */

        /// <summary>
        /// Fixed string choices exposed statically. They are separate from the literal texts import
        /// compares against, so editing one of these lists does not change how files are parsed.
        /// </summary>
        public static String[] _ListofUnits = { "CFS", "GPM", "MGD", "IMGD", "ADF", "LPS", "LPM", "MLD", 
                                                "CMH", "CMD"};
        public static String[] _ListofUnitsRP = { "LPS", "LPM", "MLD"};
        public static String[] _ListofHeadLoss = { "H-W", "D-W", "C-M" };
        public static String[] _ListofIfUnbalanced = { "Stop", "Continue" };
        public static String[] _ListofStatusReport = { "NO", "YES", "FULL" };
        public static String[] _ListofParameter = { "None", "Chemical", "Trace", "Age" };
        public static String[] _ListofMassUnit = { "mg/L", "ug/L" };
        public static String[] _ListofWallReactionOrder = { "Zero", "First" };
        public static String[] _ListofStatistic = { "None", "Average", "Minimum", "Maximum", "Range" };
        public static String[] _ListofControlTypes = { "Simple", "Rule-Based" };
        public static String[] _ListofMixingModels = { "Complete Mixing", "Two-Compartment Mixing", "FIFO Plug Flow", "LIFO Plug Flow" };
        public static String[] _ListofSourceTypeQuality = { "Concentration", "Mass Booster", "Setpoint Booster", "Flow Paced Booster" };
        public static String[] _ListofReactionType = { "Bulk", "Wall", "Tank" };

        /// <summary>
        /// Creates every list and dictionary empty, so the add methods, import and getAsInpFile can
        /// run on a fresh instance without null checks. title stays null until setTitle or import
        /// assigns it.
        /// </summary>
        public EPANET()
        {
            options = new Options();
            junctions = new List<Junction>();
            reservoirs = new List<Reservoir>();
            tanks = new List<Tank>();
            pipes = new List<Pipe>();
            pumps = new List<Pump>();
            valves = new List<Valve>();
            labels = new List<Label>();
            patterns = new List<Pattern>();
            curves = new List<Curve>();
            controls = new List<Control>();
            rules = new List<Rule>();
            demands = new List<Demand>();
            emitters = new List<Emitter>();
            quality = new List<Quality>();
            sources = new List<Source>();
            mixings = new List<Mixing>();
            reactions = new List<Reaction>();
            backdrop = new List<BackdropEntry>();
            coords = new List<linkPoint>();
            vertices = new List<linkPoint>();
            polygons = new List<linkPoint>();
            nodeNames = new Dictionary<string, string>();
            nodeTypes = new Dictionary<string, string>();
            linkNames = new Dictionary<string, string>();
            linkTypes = new Dictionary<string, string>();
            errors = new List<MsgError>();

        }

        public void addCommand(String jsoncmd)
        {

        }

        public void setTitle(string title)
        {
            this.title = title;
        }

        /// <summary>
        /// Registers the junction in nodeNames, then nodeTypes, then junctions. When nodeNames
        /// already holds the ID, its Add throws first, so the catch returns null with none of the
        /// three changed. The 'j.N' value is computed before the list grows: with two junctions
        /// stored, the new one gets 'j.3' and lands at index 2.
        /// </summary>
        public Junction addJunction(string ID, double Elevation, double BaseDemand, string DemandPattern, string Tag)
        {
            Junction junc = new Junction(ID, Elevation, BaseDemand, DemandPattern);
            junc.Tag = Tag;
            try
            {
                nodeNames.Add(ID, Tag);
                nodeTypes.Add(ID, "j." + (junctions.Count + 1).ToString());
                junctions.Add(junc);
            }
            catch (Exception)
            {
                return null;
            }
            return junc;
        }

        /// <summary>
        /// Linear search over junctions, then reservoirs, then tanks, returning the ID of the first
        /// element whose Tag matches exactly. An empty result means no match. import stores "" as
        /// Tag, so searching for an empty Tag returns the first such node, junctions first.
        /// </summary>
        public String findIDNodeByTag(string Tag)
        {
            foreach (Junction junc in junctions)
            {
                if (junc.Tag.Equals(Tag))
                    return junc.ID;
            }
            foreach (Reservoir res in reservoirs)
            {
                if (res.Tag.Equals(Tag))
                    return res.ID;
            }
            foreach (Tank tk in tanks)
            {
                if (tk.Tag.Equals(Tag))
                    return tk.ID;
            }
            return "";
        }


        /// <summary>
        /// Linear scan by exact, case-sensitive ID, returning null when the ID is absent. findPipe,
        /// findReservoir and findTank below work the same way, so each lookup costs time
        /// proportional to the list length.
        /// </summary>
        public Junction findJunction(string ID)
        {
            foreach (Junction junc in junctions)
            {
                if (junc.ID.Equals(ID))
                    return junc;
            }
            return null;
        }

        public Pipe findPipe(string ID)
        {
            foreach (Pipe pip in pipes)
            {
                if (pip.ID.Equals(ID))
                    return pip;
            }
            return null;
        }

        public Reservoir findReservoir(string ID)
        {
            foreach (Reservoir w in reservoirs)
            {
                if (w.ID.Equals(ID))
                    return w;
            }
            return null;
        }

        public Tank findTank(string ID)
        {
            foreach (Tank t in tanks)
            {
                if (t.ID.Equals(ID))
                    return t;
            }
            return null;
        }


        /// <summary>
        /// Unlike addJunction, there is no catch here: a repeated or null ID makes nodeNames.Add
        /// throw to the caller before anything is stored. The index suffix follows the same
        /// count-plus-one rule, so the first reservoir becomes 'r.1'.
        /// </summary>
        public Reservoir addReservoir(string ID, double Head, string Pattern, string Tag)
        {

            Reservoir reser = new Reservoir(ID, Head, Pattern);
            reser.Tag = Tag;
         
            nodeNames.Add(ID, Tag);
            nodeTypes.Add(ID, "r." + (reservoirs.Count + 1).ToString());
            reservoirs.Add(reser);
            return reser;
        }

        /// <summary>
        /// Same registration order and throwing behaviour as addReservoir. The suffix is 't.' plus
        /// the new 1-based position, and retrieveResults uses it to write Head_time.
        /// </summary>
        public Tank addTank(string ID, double Elevation, double InitLevel, double MinLevel, double MaxLevel, double Diameter, double MinVol, string VolCurve, string Tag)
        {
            Tank tank = new Tank(ID, Elevation, InitLevel, MinLevel, MaxLevel, Diameter, MinVol, VolCurve);
            tank.Tag = Tag;
            nodeNames.Add(ID, Tag);
            nodeTypes.Add(ID, "t." + (tanks.Count + 1).ToString());
            tanks.Add(tank);
            return tank;
        }

        /// <summary>
        /// Always appends the point to coords, even when no node has that name. It then copies x
        /// and y onto the first matching junction, reservoir or tank, checked in that order, and
        /// sets hasCoord. A second call for the same node adds another coords entry while
        /// overwriting the node's stored position.
        /// </summary>
        public linkPoint addCoord(string Node, double x, double y)
        {
            linkPoint co = new linkPoint(Node, x, y);
            coords.Add(co);
            Junction junc = findJunction(Node);
            if (junc != null)
            {
                junc.x = x;
                junc.y = y;
                junc.hasCoord = true;
            }
            else
            {
                Reservoir res = findReservoir(Node);
                if (res != null)
                {
                    res.x = x;
                    res.y = y;
                    res.hasCoord = true;
                }
                else
                {
                    Tank tk = findTank(Node);
                    if (tk != null)
                    {
                        tk.x = x;
                        tk.y = y;
                        tk.hasCoord = true;
                    }
                }
            }
            return co;
        }

        /// <summary>
        /// The list keeps insertion order, which getAsInpFile writes back unchanged. getBoundingBox
        /// also includes these points. The link name is not checked against pipes, pumps or valves.
        /// </summary>
        public linkPoint addVertex(string Conduit, double x, double y)
        {
            linkPoint v = new linkPoint(Conduit, x, y);
            vertices.Add(v);
            return v;
        }

        /// <summary>
        /// Stored in polygons, which neither getAsInpFile nor getBoundingBox reads.
        /// </summary>
        public linkPoint addPoligonVertex(string SubCat, double x, double y)
        {
            linkPoint v = new linkPoint(SubCat, x, y);
            polygons.Add(v);
            return v;
        }

        /// <summary>
        /// Each call stores one (x, y) point. A curve with several points is several Curve objects
        /// sharing an ID. import's remark pairing relies on those objects being adjacent in
        /// insertion order.
        /// </summary>
        public Curve addCurve(string ID, double x, double y)
        {
            Curve curve = new Curve(ID, x, y);
            curves.Add(curve);
            return curve;
        }

        /// <summary>
        /// Controls and rules keep each line as raw text. ToSI(Control) and ToSI(Rule) later
        /// rewrite that text in place.
        /// </summary>
        public Control addControl(string Description)
        {
            Control control = new Control(Description);
            controls.Add(control);
            return control;
        }

        public Rule addRule(string Description)
        {
            Rule rule = new Rule(Description);
            rules.Add(rule);
            return rule;
        }

        public Label addLabel(double X, double Y, string text)
        {
            Label lab = new Label(X, Y, text);
            labels.Add(lab);
            return lab;
        }

        /// <summary>
        /// Each Pattern holds exactly six multipliers, C1 to C6, which getAsInpFile writes on one
        /// line.
        /// </summary>
        public Pattern addPattern(string ID, double C1, double C2, double C3, double C4, double C5, double C6)
        {
            Pattern pat = new Pattern(ID, C1, C2, C3, C4, C5, C6);
            patterns.Add(pat);
            return pat;
        }

        /// <summary>
        /// addDemand, addQuality, addSource, addReaction, addBackdropEntry, addEmitter and
        /// addMixing only construct and append. None of them checks that an ID names an existing
        /// node, and none touches the ID dictionaries, so duplicates are kept and written out as
        /// they are.
        /// </summary>
        public Demand addDemand(string ID, double BaseDemand, string DemandPattern, string Category)
        {
            Demand demand = new Demand(ID, BaseDemand, DemandPattern, Category);
            demands.Add(demand);
            return demand;
        }

        public Quality addQuality(string ID, double InitialQuality)
        {
            Quality q = new Quality(ID, InitialQuality);
            quality.Add(q);
            return q;
        }

        public Source addSource(string ID, string Type, double Quality, string Pattern)
        {
            Source s = new Source(ID, Type, Quality, Pattern);
            sources.Add(s);
            return s;
        }

        public Reaction addReaction(string command, string parameter, double value)
        {
            Reaction rea = new Reaction(command, parameter, value);
            reactions.Add(rea);
            return rea;
        }

        /// <summary>
        /// The parameters array is stored by reference. Later changes the caller makes to that
        /// array therefore show up in getAsInpFile output.
        /// </summary>
        public BackdropEntry addBackdropEntry(string command, string[] parameters)
        {
            BackdropEntry entry = new BackdropEntry(command, parameters);
            backdrop.Add(entry);
            return entry;
        }

        public Emitter addEmitter(string ID, double FlowCoefficient)
        {
            Emitter e = new Emitter(ID, FlowCoefficient);
            emitters.Add(e);
            return e;
        }

        public Mixing addMixing(string tank, string model)
        {
            Mixing mix = new Mixing(tank, model);
            mixings.Add(mix);
            return mix;
        }


        /// <summary>
        /// Pipe IDs share linkNames and linkTypes with pumps and valves, so a link ID repeated
        /// across kinds throws from linkNames.Add before anything is stored. The 'p.N' suffix is
        /// what retrieveResults uses to reach pipes[N-1].
        /// </summary>
        public Pipe addPipe(string ID, string Node1, string Node2, double Length, double Diameter, double Roughness, double MinorLoss, string Status, string Tag)
        {
            Pipe p = new Pipe(ID, Node1, Node2, Length, Diameter, Roughness, MinorLoss, Status);
            p.Tag = Tag;
            linkNames.Add(ID, Tag);
            linkTypes.Add(ID, "p." + (pipes.Count + 1).ToString());
            pipes.Add(p);
            return p;
        }

        /// <summary>
        /// Both overloads register the pump as 'm.N'. This overload leaves Head at its default
        /// empty string. The other leaves Power and Speed at 0 and Pattern empty. getAsInpFile
        /// writes only the keywords whose values differ from those defaults.
        /// </summary>
        public Pump addPump(string ID, string Node1, string Node2, double Power, double Speed, string Pattern, string Tag)
        {
            Pump pm = new Pump(ID, Node1, Node2, Power, Speed, Pattern);
            pm.Tag = Tag;
            linkNames.Add(ID, Tag);
            linkTypes.Add(ID, "m." + (pumps.Count + 1).ToString());
            pumps.Add(pm);
            return pm;
        }

        public Pump addPump(string ID, string Node1, string Node2, string Head, string Tag)
        {
            Pump pm = new Pump(ID, Node1, Node2, Head);
            pm.Tag = Tag;
            linkNames.Add(ID, Tag);
            linkTypes.Add(ID, "m." + (pumps.Count + 1).ToString());
            pumps.Add(pm);
            return pm;
        }

        /// <summary>
        /// Valves register as 'v.N'. addGPValve below differs in storing a curve ID instead of a
        /// setting and minor loss, with TYPE fixed to "GPV"; getAsInpFile checks that TYPE to
        /// choose the line layout.
        /// </summary>
        public Valve addValve(string ID, string Node1, string Node2, double Diameter, string TYPE, double setting, double minorloss, string Tag)
        {
            Valve p = new Valve(ID, Node1, Node2, Diameter, TYPE, setting, minorloss);
            p.Tag = Tag;
            linkNames.Add(ID, Tag);
            linkTypes.Add(ID, "v." + (valves.Count + 1).ToString());
            valves.Add(p);
            return p;
        }

        public Valve addGPValve(string ID, string Node1, string Node2, double Diameter, string Curve, string Tag)
        {
            Valve p = new Valve(ID, Node1, Node2, Diameter, "GPV", Curve);
            p.Tag = Tag;
            linkNames.Add(ID, Tag);
            linkTypes.Add(ID, "v." + (valves.Count + 1).ToString());
            valves.Add(p);
            return p;
        }
        /// <summary>
        /// Maps true to "YES" and false to "NO".
        /// </summary>
        string toBool(Boolean value)
        {
            if (value)
                return "YES";
            else
                return "NO";
        }

        /// <summary>
        /// Splits on ':' and reads up to three fields as hours, minutes and seconds, leaving
        /// missing ones at 0. So "2" is two hours and "1:30" is ninety minutes; fields beyond the
        /// third are ignored. TimeSpan accepts hours above 23, so "24:00" yields one day. Each
        /// field goes through Convert.ToInt16, so text such as "12 am", an empty field or a value
        /// above 32767 throws.
        /// </summary>
        public static TimeSpan hhmmss2TimeSpan(string hhmmss)
        {
            int h = 0, m = 0, s = 0;
            String[] fields = hhmmss.Split(':');

            if (fields != null)
            {
                if (fields.Length > 0) h = Convert.ToInt16(fields[0]);
                if (fields.Length > 1) m = Convert.ToInt16(fields[1]);
                if (fields.Length > 2) s = Convert.ToInt16(fields[2]);
            }
            TimeSpan time = new TimeSpan(h, m, s);
            return time;
        }


        /// <summary>
        /// Builds the INP text as an array of lines, one section after another, each followed by a
        /// blank line. Within each section, elements appear in list order. Numbers go either
        /// through ExtConvert.ToString or through the invariant culture. The invariant-culture ones
        /// always use '.' as the decimal point, whatever the machine's culture.
        /// </summary>
        public string[] getAsInpFile()
        {
            List<String> lines = new List<string>();

            lines.Add("[TITLE]");
            lines.Add(title);
            lines.Add("");

            // [JUNCTIONS]
            lines.Add("[JUNCTIONS]");
            lines.Add(";ID\tElevation\tBaseDemand\tDemandPattern");
            foreach (Junction junc in junctions)
            {
                lines.Add(junc.ID + "\t" + 
                    ExtConvert.ToString(junc.Elevation) + "\t" +
                    ExtConvert.ToString(junc.BaseDemand) + "\t" +
                    junc.DemandPattern);
            }
            lines.Add("");

            // [RESERVOIRS]
            lines.Add("[RESERVOIRS]");
            lines.Add(";ID\tHead\tPattern");
            foreach (Reservoir res in reservoirs)
            {
                lines.Add(res.ID + "\t" +
                    ExtConvert.ToString(res.Head) + "\t" + res.Pattern);
            }
            lines.Add("");

            // [TANKS]
            lines.Add("[TANKS]");
            lines.Add(";ID Elevation       InitLevel MinLevel        MaxLevel Diameter        MinVol VolCurve");
            foreach (Tank tk in tanks)
            {
                lines.Add(tk.ID + "\t" +
                    ExtConvert.ToString(tk.Elevation) + "\t" + 
                    ExtConvert.ToString(tk.InitLevel) + "\t" + 
                    ExtConvert.ToString(tk.MinLevel) + "\t" + 
                    ExtConvert.ToString(tk.MaxLevel) + "\t" + 
                    ExtConvert.ToString(tk.Diameter) + "\t" +
                    ExtConvert.ToString(tk.MinVol) + "\t" + tk.VolCurve);
            }
            lines.Add("");

            // [PIPES]
            lines.Add("[PIPES]");
            lines.Add(";ID\tNode1\tNode2\tLength\tDiameter\tRoughness\tMinorLoss\tStatus");
            foreach (Pipe pip in pipes)
            {
                lines.Add(pip.ID + "\t" + pip.Node1 + "\t" + pip.Node2 + "\t" +
                    ExtConvert.ToString(pip.Length) + "\t" + 
                    ExtConvert.ToString(pip.Diameter) + "\t" + 
                    ExtConvert.ToString(pip.Roughness, 6) + "\t" +
                    ExtConvert.ToString(pip.MinorLoss) + "\t" + 
                    pip.Status);
            }
            lines.Add("");

            // [PUMPS]
            lines.Add("[PUMPS]");
            lines.Add(";ID\tNode1\tNode2\tParameters");
            foreach (Pump pm in pumps)
            {
                // Starts from ID and end nodes separated by tabs, then appends each keyword and
                // its value with single spaces, only when set. A pump with Head "C1" and Speed 1.2
                // becomes "P1\tN1\tN2 HEAD C1 SPEED 1.2". import splits [PUMPS] on both tab and
                // space, which matches this mixed layout.
                String line;
                line = pm.ID + "\t" + pm.Node1 + "\t" + pm.Node2;
                if (pm.Power > 0.0)
                    line = line + " POWER " + pm.Power.ToString(CultureInfo.InvariantCulture);
                if (!(pm.Head.Equals("")))
                    line = line + " HEAD " + pm.Head;
                if (pm.Speed > 0.0)
                    line = line + " SPEED " + pm.Speed.ToString(CultureInfo.InvariantCulture);
                if (!(pm.Pattern.Equals("")))
                    line = line + " PATTERN " + pm.Pattern;
                lines.Add(line);
            }
            lines.Add("");

            // [VALVES]
            lines.Add("[VALVES]");
            lines.Add(";ID\tNode1\tNode2\tDiameter\tTYPE\tSetting\tMinorLoss");
            foreach (Valve val in valves)
            {
                // Every valve first gets the setting and minor-loss layout. For TYPE "GPV", the
                // line is rebuilt with the curve ID in the setting column and no minor loss. The
                // TYPE test is case-sensitive, so "gpv" keeps the numeric layout.
                String line;
                line = val.ID + "\t" + val.Node1 + "\t" + val.Node2 + "\t" +
                    val.Diameter.ToString(CultureInfo.InvariantCulture) + "\t" + 
                    val.TYPE + "\t" + 
                    val.setting.ToString(CultureInfo.InvariantCulture) + "\t" +
                    val.minorloss.ToString(CultureInfo.InvariantCulture);
                if (val.TYPE.Equals("GPV"))
                    line = val.ID + "\t" + val.Node1 + "\t" + val.Node2 + "\t" +
                        val.Diameter.ToString(CultureInfo.InvariantCulture) + "\t" + val.TYPE + "\t" + val.Curve;
                lines.Add(line);
            }
            lines.Add("");

            // [TAGS]
            lines.Add("[TAGS]");
            // Only non-empty tags are written. Elements loaded by import, which get "" as Tag, add
            // nothing to this section.
            foreach (Junction junc in junctions)
                if (!junc.Tag.Equals(""))
                    lines.Add("Node\t" + junc.ID + "\t" + junc.Tag);

            foreach (Reservoir res in reservoirs)
                if (!res.Tag.Equals(""))
                    lines.Add("Node\t" + res.ID + "\t" + res.Tag);

            foreach (Tank tk in tanks)
                if (!tk.Tag.Equals(""))
                    lines.Add("Node\t" + tk.ID + "\t" + tk.Tag);

            foreach (Pipe pip in pipes)
                if (!pip.Tag.Equals(""))
                    lines.Add("Link\t" + pip.ID + "\t" + pip.Tag);

            foreach (Valve val in valves)
                if (!val.Tag.Equals(""))
                    lines.Add("Link\t" + val.ID + "\t" + val.Tag);
            lines.Add("");

            // [DEMANDS]
            lines.Add("[DEMANDS]");
            lines.Add(";ID\tBase Demand\tPattern\tCategory");
            foreach (Demand dem in demands)
            {
                lines.Add(dem.ID + "\t" + 
                    dem.BaseDemand.ToString(CultureInfo.InvariantCulture) + "\t" + 
                    dem.DemandPattern + "\t" + 
                    dem.Category);
            }
            lines.Add("");

            // [PATTERN]
            lines.Add("[PATTERN]");
            // One line of exactly six factors per Pattern object, in C1 to C6 order.
            foreach (Pattern pat in patterns)
            {
                lines.Add(pat.ID + "\t" + 
                    ExtConvert.ToString(pat.C1) + "\t"  +
                    ExtConvert.ToString(pat.C2) + "\t" + 
                    ExtConvert.ToString(pat.C3) + "\t" + 
                    ExtConvert.ToString(pat.C4) + "\t" + 
                    ExtConvert.ToString(pat.C5) + "\t" +
                    ExtConvert.ToString(pat.C6));
            }
            lines.Add("");

            // [CURVE]
            lines.Add("[CURVE]");
            // One line per stored point. Only ID, X and Y are written; curveType and description
            // stay in memory.
            foreach (Curve curve in curves)
            {
                lines.Add(curve.ID + "\t" + curve.X.ToString(CultureInfo.InvariantCulture) + "\t" + curve.Y.ToString(CultureInfo.InvariantCulture));
            }
            lines.Add("");


            // [CONTROLS]
            lines.Add("[CONTROLS]");
            // Controls and rules are emitted exactly as stored, one Description per line. Any unit
            // rewrite by ToSI must therefore happen before this call for it to appear in the text.
            foreach (Control control in controls)
            {
                lines.Add(control.Description);
            }
            lines.Add("");

            // [RULES]
            lines.Add("[RULES]");
            foreach (Rule rule in rules)
            {
                lines.Add(rule.Description);
            }
            lines.Add("");

            // [ENERGY]
            lines.Add("[ENERGY]");
            // The three energy values come only from options, the same fields import fills from
            // [ENERGY].
            lines.Add("Global Efficiency\t" + ExtConvert.ToString(options.GLOBAL_EFFICIENCY));
            lines.Add("Global Price\t" + ExtConvert.ToString(options.GLOBAL_PRICE));
            lines.Add("Demand Charge\t" + ExtConvert.ToString(options.DEMAND_CHARGE));
            lines.Add("");

            // [EMITTERS]
            lines.Add("[EMITTERS]");
            lines.Add(";ID\tCoeff");
            foreach (Emitter ems in emitters)
            {
                lines.Add(ems.ID + "\t" + ems.FlowCoefficient.ToString(CultureInfo.InvariantCulture));
            }
            lines.Add("");

            // [QUALITY]
            lines.Add("[QUALITY]");
            lines.Add(";ID\tQuality");
            foreach (Quality qual in quality)
            {
                lines.Add(qual.ID + "\t" + qual.InitialQuality.ToString(CultureInfo.InvariantCulture));
            }
            lines.Add("");

            // [SOURCE]
            lines.Add("[SOURCE]");
            lines.Add(";ID\tType\tQuality\tPattern");
            foreach (Source sorg in sources)
            {
                lines.Add(sorg.ID + "\t" + sorg.Type + "\t" + 
                    sorg.Quality.ToString(CultureInfo.InvariantCulture) + "\t" +
                    sorg.Pattern);
            }
            lines.Add("");

            // [REACTIONS]
            lines.Add("[REACTIONS]");
            foreach (Reaction react in reactions)
            {
                lines.Add(react.command + "\t" + react.parameter + "\t" + 
                    react.value.ToString(CultureInfo.InvariantCulture));
            }
            lines.Add("");

            // [MIXING]
            lines.Add("[MIXING]");
            lines.Add(";IDtank\tModel");
            foreach (Mixing mx in mixings)
            {
                lines.Add(mx.tank + "\t" + mx.model);
            }
            lines.Add("");

            // [TIMES]
            lines.Add("[TIMES]");
            // Time strings are written verbatim from options, so they must already use the
            // solver's accepted time syntax.
            lines.Add("Duration\t" + options.DURATION);
            lines.Add("Hydraulic Timestep\t" + options.HYDRAULIC_TIMESTEP);
            lines.Add("Quality Timestep\t" + options.QUALITY_TIMESTEP);
            lines.Add("Pattern Timestep\t" + options.PATTERN_TIMESTEP);
            lines.Add("Pattern Start\t" + options.PATTERN_START);
            lines.Add("Report Timestep\t" + options.REPORT_TIMESTEP);
            lines.Add("Report Start\t" + options.REPORT_START);
            lines.Add("Start ClockTime\t" + options.START_CLOCKTIME);
            lines.Add("Statistic\t" + options.STATISTIC);
            lines.Add("");

            // [REPORT]
            lines.Add("[REPORT]");
            lines.Add("Status\t" + options.STATUS);
            lines.Add("");

            // [OPTIONS]
            lines.Add("[OPTIONS]");
            // The keys written here match the texts import compares against in [OPTIONS]. Values
            // written by this method therefore read back into the same fields.
            lines.Add("Units\t" + options.UNITS);
            lines.Add("Headloss\t" + options.HEAD_LOSS);
            lines.Add("Specific Gravity\t" + options.SPECIFIC_GRAVITY.ToString(CultureInfo.InvariantCulture));
            lines.Add("Viscosity\t" + options.VISCOSITY.ToString(CultureInfo.InvariantCulture));
            lines.Add("Trials\t" + options.TRIALS.ToString());
            lines.Add("Accuracy\t" + ExtConvert.ToString(options.ACCURACY, 6));
            lines.Add("CHECKFREQ\t" + options.CHECK_FREQ.ToString());
            lines.Add("MAXCHECK\t" + options.MAX_CHECK.ToString());
            lines.Add("DAMPLIMIT\t" + options.DAMP_LIMIT.ToString());
            lines.Add("Unbalanced\t" + options.UNBALANCED);
            lines.Add("Pattern\t" + options.PATTERN);
            lines.Add("Demand Multiplier\t" + ExtConvert.ToString(options.DEMAND_MULTIPLIER));
            lines.Add("Emitter Exponent\t" + ExtConvert.ToString(options.EMITTENT_EXPONENT));
            lines.Add("Quality\t" + options.QUALITY);
            lines.Add("Diffusivity\t" + options.DIFFUSITY.ToString(CultureInfo.InvariantCulture));
            lines.Add("Tolerance\t" + options.TOLERANCE.ToString(CultureInfo.InvariantCulture));

            lines.Add("");

            // [COORDINATES]
            lines.Add("[COORDINATES]");
            // Every coords entry is written, including points whose name matched no node in
            // addCoord.
            foreach (linkPoint co in coords)
                lines.Add(co.Name + "\t" + ExtConvert.ToString(co.x) + "\t" + ExtConvert.ToString(co.y));
            lines.Add("");

            // [VERTICES]
            lines.Add("[VERTICES]");
            foreach (linkPoint v in vertices)
                lines.Add(v.Name + "\t" + ExtConvert.ToString(v.x) + "\t" + ExtConvert.ToString(v.y) + "\t");
            lines.Add("");

            // [LABELS]
            lines.Add("[LABELS]");
            lines.Add("");

            // [BACKDROP]
            lines.Add("[BACKDROP]");
            // For parameters a and b, writes the command, a tab, each parameter followed by a tab,
            // and an extra tab between parameters, giving "CMD\ta\t\tb\t". An entry whose
            // parameters are null or empty is written as the bare command.
            foreach (BackdropEntry entry in backdrop)
            {
                String line = entry.command;
                if (entry.parameters != null && entry.parameters.Length > 0)
                {
                    line = line + "\t";
                    for (int i = 1; i <= entry.parameters.Length; i++)
                    {
                        line = line + entry.parameters[i - 1] + "\t";
                        if (i < entry.parameters.Length)
                            line = line + "\t";
                    }
                }
                lines.Add(line);
            }
            lines.Add("");

            return lines.ToArray();
        }

        /// <summary>
        /// Parses INP text into this instance section by section. The comment-stripped lines go to
        /// IniFile.loadSection with the expected columns and separators, and each row is fed to the
        /// matching add method. Lists are appended to, not cleared; only title is reset. In every
        /// section, the first row that throws ends that section alone: earlier rows stay loaded and
        /// later sections are still processed. A repeated junction ID is the exception, because
        /// addJunction returns null instead of throwing.
        /// </summary>
        public void import(String[] lines)
        {
            // Keeps the raw lines, comments included, because curve remarks live in comment lines
            // that the filter below removes. Only the CURVES remark lookup reads this copy.
            List<string> list = new List<string>(lines);
            char[] TAB = { '\t' };
            title = "";

            // Remove comments
            List<string> filteredLines = new List<string>();
            // Drops empty lines and lines starting with ';', and cuts any other line at its first
            // ';'. So "J1\t10\t5 ;main" becomes "J1\t10\t5 ". Lines made only of spaces or tabs
            // are kept.
            foreach (String line in lines)
            {
                String str = line;

                if (str.Equals(""))
                {
                    continue;
                }
                if (str.StartsWith(";"))
                {
                    continue;
                }
                int index = str.IndexOf(';');
                if (index >= 0) str = str.Substring(0, index);

                filteredLines.Add(str);
            }
            lines = filteredLines.ToArray();

            // [TITLE]
            DataTable titleTable = IniFile.loadSection(lines, "TITLE", new[] { "Notes" }, TAB);
            // Title rows are concatenated with nothing between them, so two title lines "A" and
            // "B" become "AB".
            if (titleTable != null)
            {
                foreach (DataRow row in titleTable.Rows)
                {
                    try
                    {
                        title = title + (String)row["Notes"];
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [OPTIONS]
            DataTable optionsTable = IniFile.loadSection(lines, "OPTIONS", new[] { "Option", "Value" }, TAB);
            // Each row's key is compared case-sensitively against fixed texts, and unknown keys
            // change nothing. A value Convert cannot parse throws, and the break then drops every
            // later row of this section.
            if (optionsTable != null)
            {
                foreach (DataRow row in optionsTable.Rows)
                {
                    try
                    {
                        String Option = (String)row["Option"];

                        if (Option.Equals("Units")) options.UNITS = (String)row["Value"];
                        if (Option.Equals("Headloss")) options.HEAD_LOSS = (String)row["Value"];
                        if (Option.Equals("Specific Gravity")) options.SPECIFIC_GRAVITY = Convert.ToDouble((String)row["Value"]);
                        if (Option.Equals("Viscosity")) options.VISCOSITY = Convert.ToDouble((String)row["Value"]);
                        if (Option.Equals("Trials")) options.TRIALS = Convert.ToInt16((String)row["Value"]);
                        if (Option.Equals("Accuracy")) options.ACCURACY = Convert.ToDouble((String)row["Value"]);
                        if (Option.Equals("CHECKFREQ")) options.CHECK_FREQ = Convert.ToInt16((String)row["Value"]);
                        if (Option.Equals("MAXCHECK")) options.MAX_CHECK = Convert.ToInt16((String)row["Value"]);
                        if (Option.Equals("DAMPLIMIT")) options.DAMP_LIMIT = Convert.ToInt16((String)row["Value"]);
                        if (Option.Equals("Unbalanced")) options.UNBALANCED = (String)row["Value"];
                        if (Option.Equals("Pattern")) options.PATTERN = (String)row["Value"];
                        if (Option.Equals("Demand Multiplier")) options.DEMAND_MULTIPLIER = Convert.ToDouble((String)row["Value"]);
                        if (Option.Equals("Emitter Exponent")) options.EMITTENT_EXPONENT = Convert.ToDouble((String)row["Value"]);
                        if (Option.Equals("Quality")) options.QUALITY = (String)row["Value"];
                        if (Option.Equals("Diffusivity")) options.DIFFUSITY = Convert.ToDouble((String)row["Value"]);
                        if (Option.Equals("Tolerance")) options.TOLERANCE = Convert.ToDouble((String)row["Value"]);

                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [ENERGY]
            DataTable energyTable = IniFile.loadSection(lines, "ENERGY", new string[] { "Key", "Value" }, TAB);
            // Same key matching as [OPTIONS]; only the three energy keys are recognised.
            if (energyTable != null)
            {
                foreach (DataRow row in energyTable.Rows)
                {
                    try
                    {
                        String key = (String)row["Key"];
                        if (key.Equals("Global Efficiency")) options.GLOBAL_EFFICIENCY = Convert.ToDouble((String)row["Value"]);
                        if (key.Equals("Global Price")) options.GLOBAL_PRICE = Convert.ToDouble((String)row["Value"]);
                        if (key.Equals("Demand Charge")) options.DEMAND_CHARGE = Convert.ToDouble((String)row["Value"]);
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }


            // [JUNCTIONS]
            DataTable juncTable = IniFile.loadSection(lines, "JUNCTIONS", new[] { "ID", "Elevation", "BaseDemand", "DemandPattern" }, TAB);
            // Rows become junctions with an empty Tag. A repeated ID does not stop the loop,
            // because addJunction catches that case and returns null, so only that row is skipped.
            if (juncTable != null)
            {
                foreach (DataRow row in juncTable.Rows)
                {
                    try
                    {
                        addJunction((string)row["ID"], ExtConvert.ToDouble((string)row["Elevation"]),
                            ExtConvert.ToDouble((string)row["baseDemand"]), (string)row["DemandPattern"], "");
                    }
                    catch (Exception e1) { break; }
                }
            }

            // [RESERVOIRS]
            DataTable reservTable = IniFile.loadSection(lines, "RESERVOIRS", new[] { "ID", "Head", "Pattern" }, TAB);
            // A repeated node ID, including one already used by a junction, throws from
            // addReservoir, and the break abandons the rest of this section.
            if (reservTable != null)
            {
                foreach (DataRow row in reservTable.Rows)
                {
                    try
                    {
                        addReservoir((string)row["ID"], ExtConvert.ToDouble((string)row["Head"]), (string)row["Pattern"], "");
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [TANKS]
            DataTable tankTable = IniFile.loadSection(lines, "TANKS", new[] {   "ID", "Elevation", "InitLevel", "MinLevel",
                    "MaxLevel", "Diameter","MinVol", "VolCurve"}, TAB);
            // Tank IDs share nodeNames with junctions and reservoirs, so an ID already used by
            // either throws here and ends the section.
            if (tankTable != null)
            {
                foreach (DataRow row in tankTable.Rows)
                {
                    try
                    {
                        addTank((string)row["ID"], ExtConvert.ToDouble((string)row["Elevation"]),
                            ExtConvert.ToDouble((string)row["InitLevel"]),
                            ExtConvert.ToDouble((string)row["MinLevel"]), ExtConvert.ToDouble((string)row["MaxLevel"]),
                            ExtConvert.ToDouble((string)row["Diameter"]), ExtConvert.ToDouble((string)row["MinVol"]),
                            (string)row["VolCurve"], "");
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [PIPES]
            DataTable pipeTable = IniFile.loadSection(lines, "PIPES",
                new[] { "ID", "Node1", "Node2", "Length", "Diameter", "Roughness", "MinorLoss", "Status" }, TAB);
            // Pipes are loaded before pumps and valves. A link ID seen a second time anywhere
            // among links throws in the section where it reappears.
            if (pipeTable != null)
            {
                foreach (DataRow row in pipeTable.Rows)
                {
                    try
                    {
                        Pipe p = addPipe((string)row["ID"], (string)row["Node1"], (string)row["Node2"],
                            ExtConvert.ToDouble((string)row["Length"]), ExtConvert.ToDouble((string)row["Diameter"]),
                            ExtConvert.ToDouble((string)row["Roughness"]), ExtConvert.ToDouble((string)row["MinorLoss"]),
                            (string)row["Status"], "");
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [PUMPS]
            DataTable pumpTable = IniFile.loadSection(lines, "PUMPS", new[] {   "ID", "Node1", "Node2",
                    "Cmd1", "Value1","Cmd2", "Value2","Cmd3", "Value3","Cmd4", "Value4"}, new char[] { '\t', ' ' });
            // Splitting on tab and space puts the keyword pairs after the end nodes into the Cmd
            // and Value columns. Each pair is matched case-sensitively against POWER, HEAD, SPEED
            // and PATTERN, so "P1 N1 N2 HEAD C1" sets Head to "C1" and leaves Power and Speed at
            // 0. The pump is registered before its pairs are read, so a later failure keeps the
            // pump with the fields already set and stops the section.
            if (pumpTable != null)
            {
                foreach (DataRow row in pumpTable.Rows)
                {
                    try
                    {
                        // Registered with Power 0, Speed 0 and an empty Pattern. Head keeps the
                        // class default "" because this overload does not set it.
                        Pump pm = addPump((string)row["ID"], (string)row["Node1"], (string)row["Node2"], 0, 0, "", "");

                        for (int i = 1; i <= 4; i++)
                            if (((String)row["Cmd" + i]).Equals("POWER"))
                                pm.Power = ExtConvert.ToDouble((string)row["Value" + i]);
                            else if (((String)row["Cmd" + i]).Equals("HEAD"))
                                pm.Head = (string)row["Value" + i];
                            else if (((String)row["Cmd" + i]).Equals("SPEED"))
                                pm.Speed = ExtConvert.ToDouble((string)row["Value" + i]);
                            else if (((String)row["Cmd" + i]).Equals("PATTERN"))
                                pm.Pattern = (string)row["Value" + i];
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [VALVES]
            DataTable valveTable = IniFile.loadSection(lines, "VALVES", new[] {   "ID", "Node1", "Node2",
                    "Diameter", "Type", "Settings", "MinorLoss"}, TAB);
            // Every valve, GPV included, goes through addValve with a numeric setting. The Curve
            // field is therefore left empty for imported valves.
            if (valveTable != null)
            {
                foreach (DataRow row in valveTable.Rows)
                {
                    try
                    {
                        addValve((string)row["ID"], (string)row["Node1"], (string)row["Node2"],
                            ExtConvert.ToDouble((string)row["Diameter"]),
                            (string)row["Type"], ExtConvert.ToDouble((string)row["Settings"]),
                            ExtConvert.ToDouble((string)row["MinorLoss"]), "");
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [COORDINATES]
            DataTable coordTable = IniFile.loadSection(lines, "COORDINATES", new[] { "Node", "X", "Y" }, TAB);
            // Coordinates are read after all node sections, and that order matters. addCoord
            // copies x and y only onto nodes that already exist; a name still unknown is kept in
            // coords alone.
            if (coordTable != null)
            {
                foreach (DataRow row in coordTable.Rows)
                {
                    try
                    {
                        addCoord((string)row["Node"], ExtConvert.ToDouble((string)row["X"]), ExtConvert.ToDouble((string)row["Y"]));
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [VERTICES]
            DataTable vertiTable = IniFile.loadSection(lines, "VERTICES", new[] { "Link", "X", "Y" }, TAB);
            // Vertex rows are stored with their link name as given, with no check that the link
            // exists.
            if (vertiTable != null)
            {
                foreach (DataRow row in vertiTable.Rows)
                {
                    try
                    {
                        addVertex((string)row["Link"], ExtConvert.ToDouble((string)row["X"]), ExtConvert.ToDouble((string)row["Y"]));
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [Polygons]
            DataTable areaTable = IniFile.loadSection(lines, "Polygons", new[] { "Sub", "X", "Y" }, TAB);
            if (areaTable != null)
            {
                foreach (DataRow row in areaTable.Rows)
                {
                    try
                    {
                        addPoligonVertex((string)row["Sub"], ExtConvert.ToDouble((string)row["X"]), ExtConvert.ToDouble((string)row["Y"]));
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }


            // [CURVES]
            DataTable curvesTable = IniFile.loadSection(lines, "CURVES", new[] { "ID", "X", "Y" }, TAB);
            // Remarks come from the unfiltered list, since the filtered lines no longer contain
            // comment lines. The k-th remark returned is paired with the k-th distinct curve ID
            // met.
            string[] remarks = IniFile.loadRemarksSection(list.ToArray(), "CURVES");
            if ((curvesTable != null) && (curvesTable.Rows.Count > 0))
            {
                // remarkCount counts runs of equal IDs, starting at 1 for the first row's ID. Rows
                // for curves C1, C1, C2 give counts 1, 1, 2. A curve whose points appear in two
                // separate runs is counted twice, which shifts the pairing of every later curve.
                int remarkCount = 1;
                string curveID = (string)curvesTable.Rows[0]["ID"];
                for (int i = 1; i <= curvesTable.Rows.Count; i++)
                {
                    try
                    {
                        DataRow row = curvesTable.Rows[i - 1];
                        Curve curve = addCurve((string)row["ID"], ExtConvert.ToDouble((string)row["X"]), ExtConvert.ToDouble((string)row["Y"]));
                        if ((string)row["ID"] != curveID)
                        {
                            remarkCount++;
                            curveID = (string)row["ID"];
                        }
                        if (curve != null)
                        {
                            if ((remarks != null) && (remarks.Length >= remarkCount))
                            {
                                // Substring(1) drops the leading ';'. Splitting ";PUMP: Main
                                // curve" on ':' yields "PUMP" as curveType and " Main curve",
                                // leading space kept, as description; ToSI(Curve) later compares
                                // curveType with "PUMP". A remark without ':' leaves both fields
                                // null. An empty remark string makes Substring throw and ends the
                                // section.
                                string remark = remarks[remarkCount - 1].Substring(1);
                                string[] fields = remark.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                                if ((fields != null) && (fields.Length >= 2))
                                {
                                    curve.curveType = fields[0];
                                    curve.description = fields[1];
                                }
                            }
                        }
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [CONTROLS]
            DataTable controlsTable = IniFile.loadSection(lines, "CONTROLS", new[] { "Description" }, TAB);
            // Each filtered line becomes one Control; inline ';' comments were already cut off
            // above.
            if (controlsTable != null)
            {
                foreach (DataRow row in controlsTable.Rows)
                {
                    try
                    {
                        addControl((string)row["Description"]);
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [RULES]
            DataTable rulesTable = IniFile.loadSection(lines, "RULES", new[] { "Description" }, TAB);
            if (rulesTable != null)
            {
                foreach (DataRow row in rulesTable.Rows)
                {
                    try
                    {
                        addRule((string)row["Description"]);
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [Labels]
            DataTable labelsTable = IniFile.loadSection(lines, "LABELS", new[] { "X", "Y", "text" }, new char[] { '\t', ' ' });
            // X and Y must convert as numbers, or the section stops at that row.
            if (labelsTable != null)
            {
                foreach (DataRow row in labelsTable.Rows)
                {
                    try
                    {
                        addLabel(ExtConvert.ToDouble((string)row["X"]),
                            ExtConvert.ToDouble((string)row["Y"]), (string)row["text"]);
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [PATTERNS]
            DataTable patternsTable = IniFile.loadSection(lines, "PATTERNS",
                new[] { "ID", "C1", "C2", "C3", "C4", "C5", "C6" }, TAB);
            // Each row must supply all six multipliers, C1 to C6. A row that fails to convert
            // stops the section.
            if (patternsTable != null)
            {
                foreach (DataRow row in patternsTable.Rows)
                {
                    try
                    {
                        addPattern((string)row["ID"], ExtConvert.ToDouble((string)row["C1"]), ExtConvert.ToDouble((string)row["C2"]),
                            ExtConvert.ToDouble((string)row["C3"]), ExtConvert.ToDouble((string)row["C4"]),
                            ExtConvert.ToDouble((string)row["C5"]), ExtConvert.ToDouble((string)row["C6"]));
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [DEMANDS]
            DataTable demandsTable = IniFile.loadSection(lines, "DEMANDS", new[] { "ID", "BaseDemand", "DemandPattern" , "Category" }, TAB);
            // Demands are appended without checking that the junction exists, and several rows for
            // one node are all kept.
            if (demandsTable != null)
            {
                foreach (DataRow row in demandsTable.Rows)
                {
                    try
                    {
                        addDemand((string)row["ID"], ExtConvert.ToDouble((string)row["BaseDemand"]),
                            (string)row["DemandPattern"], (String)row["Category"]);
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [QUALITY]
            DataTable qualityTable = IniFile.loadSection(lines, "QUALITY", new[] { "ID", "InitialQuality" }, TAB);
            // Initial quality rows are kept by node ID only, separate from the node objects.
            if (qualityTable != null)
            {
                foreach (DataRow row in qualityTable.Rows)
                {
                    try
                    {
                        addQuality((string)row["ID"], ExtConvert.ToDouble((string)row["InitialQuality"]));
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [SOURCES]
            DataTable sourceTable = IniFile.loadSection(lines, "SOURCES", new[] { "ID", "Type", "Quality", "Pattern" }, TAB);
            // Source rows are stored as read; Type stays free text.
            if (sourceTable != null)
            {
                foreach (DataRow row in sourceTable.Rows)
                {
                    try
                    {
                        addSource((string)row["ID"], (string)row["Type"], ExtConvert.ToDouble((string)row["Quality"]),
                             (string)row["Pattern"]);
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [REACTIONS]
            DataTable reactionTable = IniFile.loadSection(lines, "REACTIONS", new[] { "Command", "Parameter", "Value" }, new char[] { ' ', '\t' });
            // Reactions are split on space and tab. A line such as "Global Bulk -0.5" yields
            // Command "Global", Parameter "Bulk" and the value from "-0.5", which getAsInpFile
            // writes back tab-separated.
            if (reactionTable != null)
            {
                foreach (DataRow row in reactionTable.Rows)
                {
                    try
                    {
                        addReaction((string)row["Command"], (string)row["Parameter"], ExtConvert.ToDouble((string)row["Value"]));
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            // [MIXING]
            DataTable mixingTable = IniFile.loadSection(lines, "MIXING", new[] { "Tank", "Model" }, TAB);
            if (mixingTable != null)
            {
                foreach (DataRow row in mixingTable.Rows)
                {
                    try
                    {
                        addMixing((string)row["Tank"], (string)row["Model"]);
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }

            //[BACKDROP]
            DataTable backTable = IniFile.loadSection(lines, "BACKDROP",
                new[] { "Command", "P1", "P2", "P3", "P4" }, TAB);
            // Every backdrop row becomes an entry with exactly four parameters, P1 to P4.
            // getAsInpFile therefore always writes four parameter slots for imported entries.
            if (backTable != null)
            {
                foreach (DataRow row in backTable.Rows)
                {
                    try
                    {
                        addBackdropEntry((string)row["Command"], new String[] { (string)row["P1"], (string)row["P2"], (string)row["P3"], (string)row["P4"] });
                    }
                    catch (Exception e1)
                    {
                        break;
                    }
                }
            }


        }

        public void calculate2()
        {
        }

        /// <summary>
        /// Runs the solver executable at filenameEPANET on filenameInp, waits for it to finish,
        /// then refreshes errors from the report file. Any exception, whether from a locked file, a
        /// failed start or an unreadable report, is swallowed. A caller learns of a failed run only
        /// from errors and from whether the output file exists. The binary output is not read here;
        /// loadOutput must be called separately.
        /// </summary>
        public void calculate(String filenameEPANET, String filenameInp)
        {
            try
            {
                // Report and output names are derived from the input path, so "net.inp" gives
                // "net.rpt" and "net.out". Old copies are deleted first so the later reads never
                // see stale results. File.Delete does nothing when the file is absent.
                String filenameRpt = Path.ChangeExtension(filenameInp, "rpt");
                String filenameOut = Path.ChangeExtension(filenameInp, "out");
                File.Delete(filenameRpt);
                File.Delete(filenameOut);

                Process epanetCalc = new Process();
                epanetCalc.StartInfo.FileName = filenameEPANET;
                // Each path is wrapped in double quotes so that paths with spaces stay single
                // arguments. The executable receives the input, report and output paths in that
                // order.
                epanetCalc.StartInfo.Arguments = "\"" + filenameInp + "\" \"" + filenameRpt + "\" \"" + filenameOut + "\"";
                epanetCalc.StartInfo.UseShellExecute = false;
                epanetCalc.StartInfo.RedirectStandardOutput = true;
                epanetCalc.Start();
                // Standard output is drained to the end before WaitForExit. Waiting first could
                // block once the redirected output buffer fills.
                String risultato = epanetCalc.StandardOutput.ReadToEnd();
                epanetCalc.WaitForExit();

                // The report is read only after the process has exited, so it is complete. Because
                // loadErrors clears errors before opening the file, a missing report leaves errors
                // empty.
                loadErrors(filenameRpt);
                

            }
            catch (Exception)
            {
            }
        }

        public double[] getLinkResult(int link, double t)
        {
            return null;
        }

        public double[] getNodeResult(int node, double t)
        {
            return null;
        }

        /// <summary>
        /// Returns the name of the first coords entry, in insertion order, lying strictly closer
        /// than prec to (x, y), whatever node kind it names. A point at (3, 4) is found from (0, 0)
        /// with prec 6, since the distance is 5, but not with prec 5. An empty string means nothing
        /// was close enough.
        /// </summary>
        public string findJunction(double x, double y, double prec)
        {
            foreach (linkPoint co in coords)
                if (Math.Sqrt(Math.Pow(co.x - x, 2) + Math.Pow(co.y - y, 2)) < prec) return co.Name;
            return "";
        }

        /// <summary>
        /// Reads a 32-bit length prefix, then that many characters, trimmed at the first NUL by the
        /// overload below.
        /// </summary>
        string getStringFromBin(BinaryReader reader)
        {
            int l = reader.ReadInt32();

            return getStringFromBin(reader, l);
        }

        /// <summary>
        /// Consumes exactly n characters, so the stream advances past the whole fixed-width field
        /// even when the text is shorter. It keeps only the characters before the first NUL: a
        /// 32-character field holding "N1" followed by zeros returns "N1". The reader's encoding
        /// decides how many bytes n characters take; for ASCII text it is one byte each.
        /// </summary>
        string getStringFromBin(BinaryReader reader, int n)
        {
            char[] ch = reader.ReadChars(n);
            String s = "";

            if (ch != null)
            {
                foreach (char c in ch)
                    if (Convert.ToInt16(c) != 0)  //  Chr(0)
                        s = s + c;
                    else
                        break;
            }
            return s;
        }

        double UCF(int u)
        {
            return 0;
        }

        /// <summary>
        /// Reads a solver binary output stream. The period count comes from the file's last 12
        /// bytes; then the header is parsed from the start, then one block per period, and finally,
        /// if requested, results are copied onto the elements. The stream must be seekable. The
        /// reader is closed before each of the three throws and on success. The return value is the
        /// second integer of the 12-byte tail.
        /// </summary>
        public int loadOutput(Stream sInput, Boolean bRetriveResult)
        {
            BinaryReader reader = new BinaryReader(sInput);

            // Read the file's 12-byte Epilog section
            sInput.Seek(-12, SeekOrigin.End);
            // Nperiods must be known before the header is parsed, because the result arrays are
            // sized from it right after loadOutputOpen. The seek back to 0 then restarts reading
            // at the header.
            Nperiods = reader.ReadInt32();
            int errCode = reader.ReadInt32();
            sInput.Seek(0, SeekOrigin.Begin); // restart

            // Open the output file
            if (!loadOutputOpen(reader)) //principale
            {
                reader.Close();
                throw new Exception("impossibile leggere i risultati di EPANET");
            }
            // Allocated only after loadOutputOpen has set NnodeResults and NlinkResults. The 4 and
            // 8 match the per-node and per-link variable counts that loadOutputStep reads each
            // period.
            nodesResultData = new float[Nperiods, NnodeResults, 4];
            linksResultData = new float[Nperiods, NlinkResults, 8];
            // Read results at each time period

            for (int i = 0; i < Nperiods; i++)
                if (!loadOutputStep(reader, i + 1))
                {
                    reader.Close();
                    throw new Exception("impossibile leggere i risultati di EPANET");
                }

            if (!loadOutputEnd(reader)) //principale
            {
                reader.Close();
                throw new Exception("impossibile leggere i risultati di EPANET");
            }

            reader.Close();
            // retrieveResults runs only when the caller asked for it and errorCode is 0.
            if ((errorCode == 0) & bRetriveResult)
                retrieveResults();
            return errCode; // not error results = 0
        }

        /// <summary>
        /// Walks the header in file order, and every read advances the stream. Each count read here
        /// decides how many values the later loops consume, so a wrong count misplaces every
        /// following read, including the per-period blocks. Only the counts, RepStart, RepStep,
        /// Durata, magic, version and the ID arrays are kept in fields; the remaining values go
        /// into locals. It only ever returns true; a truncated stream surfaces as an exception from
        /// the reader.
        /// </summary>
        public Boolean loadOutputOpen(BinaryReader reader)
        {
            magic = reader.ReadInt32();
            version = reader.ReadInt32();

            NnodeResults = reader.ReadInt32();
            int nTanks = reader.ReadInt32();
            NlinkResults = reader.ReadInt32();
            int nPumps = reader.ReadInt32();
            int nValves = reader.ReadInt32();
            int WarnFlag = reader.ReadInt32();
            int Nperiods = reader.ReadInt32();
            int FlowUnits = reader.ReadInt32();
            int pressUnits = reader.ReadInt32();
            int qualFlag = reader.ReadInt32();
            RepStart = reader.ReadInt32();
            RepStep = reader.ReadInt32();
            Durata = reader.ReadInt32();

            // Titles and file names are fixed-width fields: three of 80 characters, two of 260 and
            // two of 32. Each is read in full whatever the length of its content.
            String title0 = getStringFromBin(reader, 80);
            String title1 = getStringFromBin(reader, 80);
            String title2 = getStringFromBin(reader, 80);
            String inpFile = getStringFromBin(reader, 260);
            String report = getStringFromBin(reader, 260);
            String Chemname = getStringFromBin(reader, 32);
            String ChemUnits = getStringFromBin(reader, 32);

            // Node IDs follow as 32-character fields, in the order that every later per-node array
            // uses.
            nodeNamesResults = new String[NnodeResults];
            // Read the ID labels of all network nodes and links
            for (int i = 1; i <= NnodeResults; i++)
                nodeNamesResults[i - 1] = getStringFromBin(reader, 32);

            // Links come as whole arrays in turn: all IDs, then all start values, then all end
            // values, then all types, rather than one record per link.
            linkNamesResults = new String[NlinkResults];
            int[] linkFrom = new int[NlinkResults];
            int[] linkTo = new int[NlinkResults];
            int[] linkType = new int[NlinkResults];
            for (int i = 1; i <= NlinkResults; i++)
                linkNamesResults[i - 1] = getStringFromBin(reader, 32);
            for (int i = 1; i <= NlinkResults; i++)
                linkFrom[i - 1] = reader.ReadInt32();
            for (int i = 1; i <= NlinkResults; i++)
                linkTo[i - 1] = reader.ReadInt32();
            for (int i = 1; i <= NlinkResults; i++)
                linkType[i - 1] = reader.ReadInt32();

            // Read the tank data (not used)
            int[] TankArea = new int[nTanks];
            float[] TankResults = new float[nTanks];
            for (int i = 1; i <= nTanks; i++) TankArea[i - 1] = reader.ReadInt32();
            for (int i = 1; i <= nTanks; i++) TankResults[i - 1] = reader.ReadSingle();

            // Read the node data (not used)
            float[] PumpEnergy = new float[NnodeResults];
            for (int i = 1; i <= NnodeResults; i++) PumpEnergy[i - 1] = reader.ReadSingle();

            // Read the link data (not used)
            float[] reportTimeIndex = new float[NlinkResults];
            float[] reportTimeVelocity = new float[NlinkResults];
            for (int i = 1; i <= NlinkResults; i++) reportTimeIndex[i - 1] = reader.ReadSingle();
            for (int i = 1; i <= NlinkResults; i++) reportTimeVelocity[i - 1] = reader.ReadSingle();

            // Read the Energy usage data (not used)
            int[] indexEnergy = new int[nPumps];
            float[,] pumpEnergyUsage = new float[nPumps, 6];
            // Per pump: one integer, then six floats.
            for (int j = 1; j <= nPumps; j++)
            {
                indexEnergy[j - 1] = reader.ReadInt32();
                for (int jj = 1; jj <= (6); jj++)
                    pumpEnergyUsage[j - 1, jj - 1] = reader.ReadSingle();
            }

            // Read one more value (not used)
            float avgBulk = reader.ReadSingle();


            return true;
        }

        /// <summary>
        /// Reads one period block: for each of the 4 node variables one float per node, then for
        /// each of the 8 link variables one float per link. The file is variable-major, while the
        /// arrays are stored as [period, element, variable]. With 3 nodes, the first 3 floats fill
        /// [N-1, 0..2, 0], the next 3 fill [N-1, 0..2, 1], and so on. N is 1-based.
        /// </summary>
        public Boolean loadOutputStep(BinaryReader reader, int N)
        {
            for (int i = 1; i <= 4; i++)
            {
                for (int j = 1; j <= NnodeResults; j++)
                    nodesResultData[N - 1, j - 1, i - 1] = reader.ReadSingle();
            }
            for (int i = 1; i <= 8; i++)
            {
                for (int j = 1; j <= NlinkResults; j++)
                    linksResultData[N - 1, j - 1, i - 1] = reader.ReadSingle();
            }

            return true;
        }

        public Boolean loadOutputEnd(BinaryReader reader)
        {
            return true;
        }

        /// <summary>
        /// Divides by 1000 only when UNITS is exactly "LPS", so 5 becomes 0.005. Every other unit
        /// passes through unchanged.
        /// </summary>
        private double getConvSimulMC_SEC(double value)
        {
            double res = value;
            if (options.UNITS.Equals("LPS"))
                return res = value / 1000;
            else
                return res;
        }

        /// <summary>
        /// Multiplies by 100 when isSI is true, so 0.25 becomes 25; US units pass through.
        /// </summary>
        private double getConvSimulCM(double value)
        {
            double res = value;
            if (options.isSI()) res *= 100;
            return res;
        }
        /// <summary>
        /// getConvSimulM, getConvSimulMQ, getConvSimulMC and getConvSimulM_SEC return their value
        /// unchanged.
        /// </summary>
        private double getConvSimulM(double value)
        {
            double res = value;
            return res;
        }
        private double getConvSimulMQ(double value)
        {
            double res = value;
            return res;
        }
        private double getConvSimulMC(double value)
        {
            double res = value;
            return res;
        }
        private double getConvSimulM_SEC(double value)
        {
            double res = value;
            return res;
        }

        /// <summary>
        /// Looks the ID up as a junction, then a reservoir, then a tank, and copies that node's x
        /// and y. An unknown ID, or a node whose coordinates were never set, yields (0, 0).
        /// </summary>
        public point3D getPoint(string ID)
        {
            point3D point = new point3D(0, 0);
            Junction junc = findJunction(ID);
            if (junc != null)
            {
                point.x = junc.x;
                point.y = junc.y;
            }
            else
            {
                Reservoir res = findReservoir(ID);
                if (res != null)
                {
                    point.x = res.x;
                    point.y = res.y;
                }
                else
                {
                    Tank tk = findTank(ID);
                    if (tk != null)
                    {
                        point.x = tk.x;
                        point.y = tk.y;
                    }
                }
            }
            return point;
        }

        /// <summary>
        /// Returns just the two end-node points, with unknown nodes at (0, 0); entries in vertices
        /// are not consulted.
        /// </summary>
        public point3D[] getLinkPolyline(String Node1, String Node2)
        {
            List<point3D> pol = new List<point3D>();
            pol.Add(getPoint(Node1));
            pol.Add(getPoint(Node2));
            return pol.ToArray();
        }
        public void execute()
        {

        }

        /// <summary>
        /// In a US model, multiplies by 0.3048 / 1.0 from Ucf's LENGTH row, so 10 ft becomes 3.048
        /// m. In an SI model the value is returned unchanged.
        /// </summary>
        public double ToSI_L(double value)
        {
            if (options.isSI())
                return value;
            else
                return value * Ucf[(int)ConversionType.LENGTH, (int)UnitsType.SI] / Ucf[(int)ConversionType.LENGTH, (int)UnitsType.US];
        }

        /// <summary>
        /// US diameters are scaled by 25.4, so 12 becomes 304.8; SI values pass through.
        /// </summary>
        public double ToSI_Diameter(double value)
        {
            if (options.isSI())
                return value;
            else
                return value * 25.4;
        }

        /// <summary>
        /// Converts only curves whose curveType is exactly "PUMP", a value import takes from the
        /// curve remarks. X is converted as a flow through ToLps and Y as a length through ToSI_L,
        /// each rounded to 4 decimals. The curve is edited in place, nothing marks it as converted
        /// and options.UNITS is not changed, so a second call converts the same point again.
        /// </summary>
        public void ToSI(Curve curve)
        {
            if (options.isSI()) return;
            if (curve.curveType == "PUMP")
            {
                curve.X = Math.Round(ToLps(curve.X), 4);
                curve.Y = Math.Round(ToSI_L(curve.Y), 4);
            }
        }

        /// <summary>
        /// Rewrites the level in a simple control such as "LINK P1 OPEN IF NODE T1 ABOVE 20", whose
        /// eighth token 20 becomes 6.096 in a US model. "IF NODE" is found case-insensitively. An
        /// empty description returns at once. Repeated calls convert again.
        /// </summary>
        public void ToSI(Control control)
        {
            if (control.Description.Equals("")) return;
            /*IF NODE / LEVEL / ABOVE/BELOW / <value> [HOURS]
              IF NODE / <value> / ABOVE / <value> */
            String[] fields = control.Description.Split(' ');
            if (fields != null && control.Description.ToUpper().Contains("IF NODE"))
            {
                // Only descriptions with single spaces reach the conversion. Split(' ') turns each
                // extra space into an empty token, so the count would no longer be 8.
                if (fields.Length == 8)
                {
                    double value = Convert.ToDouble(fields[7]);
                    value = ToSI_L(value);
                    control.Description = String.Format("{0} {1} {2} {3} {4} {5} {6} {7}",
                        fields[0], fields[1], fields[2], fields[3], fields[4], fields[5], fields[6], value.ToString());
                }
            }



        }

        public void ToSI(Rule rule)
        {
            /*   IF NODE <ID> [TANK] LEVEL BELOW <value>
                 IF NODE <ID> [TANK] LEVEL ABOVE <value> */
            int i = rule.Description.IndexOf("BELOW ");
            if (i != -1)
            {
                string s = rule.Description.Substring(i + 6);
                Double value = Convert.ToDouble(s);
                value = Math.Round(ToSI_L(value), 4);
                rule.Description = rule.Description.Substring(0, i) + "BELOW " + value.ToString();
            }
            else
            {
                i = rule.Description.IndexOf("ABOVE ");
                if (i != -1)
                {
                    string s = rule.Description.Substring(i + 6);
                    Double value = Convert.ToDouble(s);
                    value = Math.Round(ToSI_L(value), 4);
                    rule.Description = rule.Description.Substring(0, i) + "ABOVE " + value.ToString();
                }
            }

        }

        /// <summary>
        /// Inverse of ToSI_L: in a US model it multiplies by 1.0 / 0.3048, so 3.048 becomes 10. In
        /// an SI model the value is returned unchanged.
        /// </summary>
        public double FromSI_L(double value)
        {
            if (options.isSI())
                return value;
            else
                return value * Ucf[(int)ConversionType.LENGTH, (int)UnitsType.US] / Ucf[(int)ConversionType.LENGTH, (int)UnitsType.SI];
        }

        /// <summary>
        /// Converts only from "GPM", through the cfs ratios: 100 * 28.317 / 448.831 is about 6.309.
        /// Every other UNITS text is returned unchanged.
        /// </summary>
        public double ToLps(double value)
        {
            if (options.UNITS == "GPM")
                return value * Qcf[(int)FlowUnitsType.LPS] / Qcf[(int)FlowUnitsType.GPM];
            else
                return value;
        }

        public void changeUDM(string newUDM)
        {

        }

        /// <summary>
        /// Returns [min corner, max corner] over coords and vertices. It starts from 1e9 and -1e9
        /// so that the first point replaces both corners. With no points at all, the result is the
        /// untouched pair (1e9, 1e9) and (-1e9, -1e9), a box whose min exceeds its max, which
        /// callers must check for. Polygons are not included.
        /// </summary>
        public point2D[] getBoundingBox()
        {
            point2D [] res = new point2D[2];
            res[0] = new point2D(1e9, 1e9);
            res[1] = new point2D(-1e9, -1e9);

            foreach (linkPoint co in coords)
            {
                if (co.x < res[0].x) res[0].x = co.x;
                if (co.y < res[0].y) res[0].y = co.y;
                if (co.x > res[1].x) res[1].x = co.x;
                if (co.y > res[1].y) res[1].y = co.y;
            }

            foreach ( linkPoint v in vertices )
            {
                if (v.x < res[0].x) res[0].x = v.x;
                if (v.y < res[0].y) res[0].y = v.y;
                if (v.x > res[1].x) res[1].x = v.x;
                if (v.y > res[1].y) res[1].y = v.y;
            }
            return res;
        }

        /// <summary>
        /// Copies the arrays filled by loadOutput onto model elements. First each element's result
        /// arrays are replaced with fresh zeroed arrays of Nperiods. Then each output node or link
        /// name is looked up in nodeTypes or linkTypes; names not registered through the add
        /// methods, or with an empty type, are skipped. The number after the kind prefix is a
        /// 1-based list position, so 'j.3' writes to junctions[2].
        /// </summary>
        public void retrieveResults()
        {
            // reset dei dati
            foreach (Reservoir res in reservoirs)
                res.Demand_time = new double[Nperiods];
            foreach (Junction junc in junctions)
            {
                junc.Demand_time = new double[Nperiods];
                junc.Head_time = new double[Nperiods];
            }
            foreach (Pipe pip in pipes)
            {
                pip.Flow_time = new double[Nperiods];
                pip.Velocity_time = new double[Nperiods];
                pip.Headloss_time = new double[Nperiods];
            }
            foreach (Tank tk in tanks)
            {
                tk.Head_time = new double[Nperiods];
            }

            // lettura dei risultati
            for (int period = 1; period <= Nperiods; period++)
            {
                int time = RepStart + RepStep * (period-1);

                // aggiungo i valori
                for (int i = 1; i <= NnodeResults; i++)
                {
                    String name = nodeNamesResults[i - 1];
                    String type = name;
                    // TryGetValue sets type to null on a miss. The || short-circuit tests the miss
                    // first, so type.Equals never runs on null.
                    if (!nodeTypes.TryGetValue(name, out type) || type.Equals(""))
                        continue;
                    double demand = nodesResultData[period-1, i -1, 0];
                    double head = nodesResultData[period - 1, i - 1, 1];
                    double pressure = nodesResultData[period - 1, i - 1, 2];
                    double qual = nodesResultData[period - 1, i - 1, 3];
                    // Junctions receive demand and head, reservoirs only demand, and tanks only
                    // head.
                    if (type.StartsWith("j."))
                    {
                        int n = Convert.ToInt16(type.Substring(2));
                        junctions[n-1].Demand_time[period - 1] = demand;
                        junctions[n-1].Head_time[period - 1] = head;
                    }
                    else if (type.StartsWith("r."))
                    {
                        int n = Convert.ToInt16(type.Substring(2));
                        reservoirs[n-1].Demand_time[period - 1] = demand;
                    }
                    else if (type.StartsWith("t."))
                    {
                        int n = Convert.ToInt16(type.Substring(2));
                        tanks[n-1].Head_time[period - 1] = head;
                    }
                }
                // Link values are taken for every registered link, but only 'p.' entries store
                // flow, velocity and headloss. Pumps and valves registered as 'm.' and 'v.'
                // receive nothing.
                for (int i = 1; i <= NlinkResults; i++)
                {
                    String name = linkNamesResults[i - 1];
                    String type = name;
                    if (!linkTypes.TryGetValue(name, out type) || type.Equals(""))
                        continue;
                    double flow = linksResultData[period - 1, i - 1, 0];
                    double velocity = linksResultData[period - 1, i - 1, 1];
                    double headloss = linksResultData[period - 1, i - 1, 2];
                    double qual = linksResultData[period - 1, i - 1, 3];
                    double status = linksResultData[period - 1, i - 1, 4];
                    double setting = linksResultData[period - 1, i - 1, 5];
                    double reaction = linksResultData[period - 1, i - 1, 6];
                    double frictionFactor = linksResultData[period - 1, i - 1, 7];

                    // Converte l'unità perkm 
                    Pipe pipe = findPipe(name);
                    double headloss_m = pipe != null ? headloss * pipe.Length / 1000 : 0;

                    if (type.StartsWith("p."))
                    {
                        int n = Convert.ToInt16(type.Substring(2));
                        pipes[n-1].Flow_time[period - 1] = flow;
                        pipes[n-1].Velocity_time[period - 1] = velocity;
                        pipes[n-1].Headloss_time[period - 1] = headloss;
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 for null or empty input, otherwise the largest element. The 1-based loop
        /// starts at the second element because the first seeds max, so {3, 7, 5} gives 7. A 0
        /// result can mean either empty input or a real zero.
        /// </summary>
        public double getMax(double[] result)
        {
            if (result == null || result.Length == 0) return 0;
            double max = result[0];
            for (int i = 2; i <= result.Length; i++)
                if (result[i - 1] > max) max = result[i - 1];
            return max;
        }

        /// <summary>
        /// Mirror of getMax: 0 for null or empty input, otherwise the smallest element, so {3, 7,
        /// 5} gives 3.
        /// </summary>
        public double getMin(double[] result)
        {
            if (result == null || result.Length == 0) return 0;
            double min = result[0];
            for (int i = 2; i <= result.Length; i++)
                if (result[i - 1] < min) min = result[i - 1];
            return min;
        }

        /// <summary>
        /// Clears errors and rebuilds it from the report file line by line, then adds detail for
        /// recognised codes. Opening a missing file throws from StreamReader after the Clear, so
        /// errors is left empty in that case.
        /// </summary>
        public void loadErrors(string filename)
        {
            errors.Clear();
            using (StreamReader reader = new StreamReader(filename))
            {
                while (true)
                {
                    String line = reader.ReadLine();
                    if (line == null) break;
                    // Verifica se errore
                    String[] fields = line.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (fields!= null && fields.Length == 2)
                    {
                        // For both prefixes, the code is read from 12 characters in. "System Error
                        // 101" leaves " 101" and "Input Error 202" leaves "202", parsed as 101 and
                        // 202 by Convert.ToInt16, which accepts surrounding spaces. A prefix
                        // followed by non-numeric text throws out of loadErrors.
                        if (fields[0].Trim().StartsWith("System Error"))
                            errors.Add(new MsgError(Convert.ToInt16(fields[0].Trim().Substring(12)), fields[1].Trim()));
                        else if (fields[0].Trim().StartsWith("Input Error"))
                            errors.Add(new MsgError(Convert.ToInt16(fields[0].Trim().Substring(12)), fields[1].Trim()));
                    }
                }

                if (errors.Count > 0)
                {
                    foreach (MsgError msg in errors)
                    {

                        // For code 202 messages starting with "Pipe", the second word is taken as
                        // the pipe ID and resolved to that pipe's Tag. link and bodymessage stay
                        // empty when no pipe has that ID.
                        if (msg.code == 202)  // Errore per tubo
                        {
                            if (msg.message.StartsWith("Pipe"))
                            {
                                String[] fields = msg.message.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                if (fields != null && fields.Length >= 2)
                                {
                                    Pipe p = findPipe(fields[1]);
                                    if (p != null)
                                    {
                                        msg.link = p.Tag;
                                        msg.bodymessage = "Valore di input non valido nel pipe: " + msg.link;
                                    }

                                }
                            }
                        }
                        // Code 223 gets a fixed explanatory text and no link.
                        if (msg.code == 223)  
                        {
                            msg.link = "";
                            msg.bodymessage = "Non ci sono abbastanza nodi nella rete. Per calcolare è necessario almeno un nodo sorgente/serbatoio ed un nodo giunzione";
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Data holder. x, y and hasCoord are set by addCoord. Demand_time and Head_time stay null
        /// until retrieveResults allocates them with one slot per reporting period.
        /// </summary>
        public class Junction
        {
            public string ID;
            public double Elevation;
            public double BaseDemand;
            public string DemandPattern;
            public string Description;
            public string Tag;
            public double x;
            public double y;
            public bool hasCoord = false;

            public double[] Demand_time;
            public double[] Head_time;


            public Junction(string ID, double Elevation, double BaseDemand, string DemandPattern)
            {
                this.ID = ID;
                this.Elevation = Elevation;
                this.BaseDemand = BaseDemand;
                this.DemandPattern = DemandPattern;
            }
        }

        /// <summary>
        /// Demand_time is its only result array, allocated and filled by retrieveResults.
        /// </summary>
        public class Reservoir
        {
            public string ID;
            public double Head;
            public string Pattern;
            public double InitialQuality;
            public string SourceQuality;
            public string Description;
            public double x;
            public double y;
            public bool hasCoord = false;
            public string Tag;
            public double[] Demand_time;

            public Reservoir(string ID, double Head, string Pattern)
            {
                this.ID = ID;
                this.Head = Head;
                this.Pattern = Pattern;
            }
        }

        /// <summary>
        /// Head_time is its only result array, filled from the node head variable by
        /// retrieveResults.
        /// </summary>
        public class Tank
        {
            public string ID;
            public double Elevation;
            public double InitLevel;
            public double MinLevel;
            public double MaxLevel;
            public double Diameter;
            public double MinVol;
            public string VolCurve;
            public double x;
            public double y;
            public bool hasCoord = false;
            public string Tag;
            public double[] Head_time;

            public Tank(string ID, double Elevation, double InitLevel, double MinLevel, double MaxLevel, double Diameter, double MinVol, string VolCurve)
            {
                this.ID = ID;
                this.Elevation = Elevation;
                this.InitLevel = InitLevel;
                this.MinLevel = MinLevel;
                this.MaxLevel = MaxLevel;
                this.Diameter = Diameter;
                this.MinVol = MinVol;
                this.VolCurve = VolCurve;
            }
        }

        /// <summary>
        /// Flow_time, Velocity_time and Headloss_time are per-period arrays written by
        /// retrieveResults for pipes registered as 'p.N'.
        /// </summary>
        public class Pipe
        {
            public string ID;
            public string Node1;
            public string Node2;
            public double Length;
            public double Diameter;
            public double Roughness;
            public double MinorLoss;
            public string Status;
            public double BulkCoeff;
            public double WallCoeff;
            public string Description;
            public string Tag;
            public double[] Flow_time;
            public double[] Velocity_time;
            public double[] Headloss_time;

            public Pipe(string ID, string Node1, string Node2, double Length, double Diameter, double Roughness, double MinorLoss, string Status)
            {
                this.ID = ID;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.Length = Length;
                this.Diameter = Diameter;
                this.Roughness = Roughness;
                this.MinorLoss = MinorLoss;
                this.Status = Status;
            }
        }

        /// <summary>
        /// Head holds a curve ID as text, not a number. getAsInpFile treats an empty Head or
        /// Pattern, and zero Power or Speed, as not set and omits those keywords.
        /// </summary>
        public class Pump
        {
            public string ID;
            public string Node1;
            public string Node2;
            public double Power = 0;
            public double Speed = 0;
            public string Head = "";
            public string Pattern = "";
            public string Tag;

            public Pump(string ID, string Node1, string Node2, string Head)
            {
                this.ID = ID;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.Head = Head;
            }

            public Pump(string ID, string Node1, string Node2, double Power, double Speed, string Pattern)
            {
                this.ID = ID;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.Power = Power;
                this.Speed = Speed;
                this.Pattern = Pattern;
            }
        }

        /// <summary>
        /// Curve is used only when TYPE is "GPV", in place of setting and minorloss.
        /// </summary>
        public class Valve
        {
            public string ID;
            public string Node1;
            public string Node2;
            public double Diameter;
            public string TYPE;
            public double setting;
            public double minorloss;
            public string Tag;
            public string Curve = "";

            public Valve(string ID, string Node1, string Node2, double Diameter, string TYPE, double setting, double minorloss)
            {
                this.ID = ID;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.Diameter = Diameter;
                this.TYPE = TYPE;
                this.setting = setting;
                this.minorloss = minorloss;
            }
            public Valve(string ID, string Node1, string Node2, double Diameter, string TYPE, string Curve)
            {
                this.ID = ID;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.Diameter = Diameter;
                this.TYPE = TYPE;
                this.Curve = Curve;
            }
        }

        /// <summary>
        /// Stored by addLabel; getAsInpFile writes the [LABELS] header without label lines.
        /// </summary>
        public class Label
        {
            public double X;
            public double Y;
            public string text;

            public Label(double X, double Y, string text)
            {
                this.X = X;
                this.Y = Y;
                this.text = text;
            }
        }

        public class Pattern
        {
            public string ID = "";
            public double C1;
            public double C2;
            public double C3;
            public double C4;
            public double C5;
            public double C6;

            public Pattern(string ID, double C1, double C2, double C3, double C4, double C5, double C6)
            {
                this.ID = ID;
                this.C1 = C1;
                this.C2 = C2;
                this.C3 = C3;
                this.C4 = C4;
                this.C5 = C5;
                this.C6 = C6;
            }

            /// <summary>
            /// Joins the six factors in C1 to C6 order, separated by ';'. That is the same
            /// character import treats as the start of a comment, so this form cannot go into an
            /// INP line as it is.
            /// </summary>
            public string getParameters()
            {
                return ExtConvert.ToString(C1) + ";" + ExtConvert.ToString(C2) + ";" + ExtConvert.ToString(C3)
                    + ";" + ExtConvert.ToString(C4) + ";" + ExtConvert.ToString(C5) + ";" + ExtConvert.ToString(C6);
            }
        }

        /// <summary>
        /// One point of a curve. curveType and description come from import's remark parsing and
        /// stay null otherwise.
        /// </summary>
        public class Curve
        {
            public string ID;
            public double X;
            public double Y;
            public string curveType;
            public string description;

            public Curve(string ID, double X, double Y)
            {
                this.ID = ID;
                this.X = X;
                this.Y = Y;
            }
        }

        /// <summary>
        /// One control line kept as raw text, written back unchanged by getAsInpFile.
        /// </summary>
        public class Control
        {
            public string Description;

            public Control(string Description)
            {
                this.Description = Description;
            }
        }

        public class Rule
        {
            public string Description;

            public Rule(string Description)
            {
                this.Description = Description;
            }
        }

        /// <summary>
        /// Demand entry keyed by node ID and written to [DEMANDS]. It is not attached to the
        /// Junction object, whose BaseDemand is kept separately.
        /// </summary>
        public class Demand
        {
            public string ID;
            public double BaseDemand;
            public string DemandPattern;
            public string Category;

            public Demand(string ID, double BaseDemand, string DemandPattern, String Category)
            {
                this.ID = ID;
                this.BaseDemand = BaseDemand;
                this.DemandPattern = DemandPattern;
                this.Category = Category;
            }
        }

        public class Emitter
        {
            public string ID;
            public double FlowCoefficient;

            public Emitter(string ID, double FlowCoefficient)
            {
                this.ID = ID;
                this.FlowCoefficient = FlowCoefficient;
            }
        }

        /// <summary>
        /// Tank ID and mixing model text, written as one [MIXING] line.
        /// </summary>
        public class Mixing
        {
            public string tank;
            public string model;
            public Mixing(string tank, string model)
            {
                this.tank = tank;
                this.model = model;
            }
        }

        public class Quality
        {
            public string ID;
            public double InitialQuality;

            public Quality(string ID, double InitialQuality)
            {
                this.ID = ID;
                this.InitialQuality = InitialQuality;
            }
        }

        public class Source
        {
            public string ID;
            public string Type;
            public double Quality;
            public string Pattern;

            public Source(string ID, string Type, double Quality, string Pattern)
            {
                this.ID = ID;
                this.Type = Type;
                this.Quality = Quality;
                this.Pattern = Pattern;
            }
        }

        /// <summary>
        /// One reaction line split into command, parameter and numeric value, written back
        /// tab-separated.
        /// </summary>
        public class Reaction
        {
            public string command;
            public string parameter;
            public double value;

            public Reaction(string command, string parameter, double value)
            {
                this.command = command;
                this.parameter = parameter;
                this.value = value;
            }
        }

        /// <summary>
        /// Command plus a parameter array whose length decides how many tabbed slots getAsInpFile
        /// writes.
        /// </summary>
        public class BackdropEntry
        {
            public string command;
            public string[] parameters;

            public BackdropEntry(string command, string[] parameters)
            {
                this.command = command;
                this.parameters = parameters;
            }
        }

        /// <summary>
        /// A named point used in three lists: node coordinates (Name is a node ID), link vertices
        /// (Name is a link ID) and polygon points. x and y are passed to point3D's two-argument
        /// constructor.
        /// </summary>
        public class linkPoint : point3D
        {
            public string Name;
            public linkPoint(string Name, double x, double y) : base(x, y)
            {
                this.Name = Name;
            }
        }
    }
}
