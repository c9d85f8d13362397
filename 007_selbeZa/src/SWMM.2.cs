/*
 * Holds a stormwater network model in memory as typed lists of rain gauges, subcatchments, nodes,
 * links, cross-sections, curves, patterns and time series, with add and find helpers that also
 * keep ID-keyed dictionaries of tags and node positions. import fills the model from the text
 * lines of a SWMM input file section by section, and getAsInpFile writes the lists back out as
 * input-file text. changeUDM rescales stored quantities when the flow units switch between the US
 * and SI families, using the static Ucf and Qcf factor tables. calculate runs an external engine
 * on an input file; loadOutput then parses the binary result stream into per-period arrays, and
 * retrieveResults copies those values onto junctions, conduits and subcatchments by matching
 * result IDs against the dictionaries. loadErrors reads ERROR and WARNING lines from a report
 * file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Data;
using System.Globalization;

namespace selbeZa
{
    public class SWMM
    {
        /// <summary>
        /// File name given to every DllImport below; the runtime locates and loads the library on
        /// the first call to any of these entry points, so a library that cannot be found surfaces
        /// as an exception at that call rather than when the class is built.
        /// </summary>
        const string pathDLL = "swmm5.dll";

        /// <summary>
        /// MAX_SYS_RESULTS sizes sysData and each row of sysResultData, and loadOutputOpen rejects
        /// a file whose system-result count differs from it.
        /// </summary>
        const Int32 MAX_SYS_RESULTS = 14;      /* Number of system result values saved */
        const Int32 MAX_SUBCATCH_RESULTS = 9;  /* Number of results saved per subcatch. */
        const Int32 MAX_NODE_RESULTS = 7;      /* Number of results saved per node. */
        const Int32 MAX_LINK_RESULTS = 6;      /* Number of results saved per link. */

        /* Type of unit conversions. */
        enum ConversionType
        {
            /// <summary>
            /// Ordinals index the rows of Ucf: RAINFALL is row 0, LENGTH row 3, LANDAREA row 4.
            /// getConversionUnit casts the member straight to an int, so reordering members changes
            /// which factor every Convert method picks.
            /// </summary>
            RAINFALL,    
            RAINDEPTH,   
            EVAPRATE,    
            LENGTH,      
            LANDAREA,    
            VOLUME,      
            WINDSPEED,   
            TEMPERATURE, 
            MASS,          
            GWFLOW,      
            FLOW         
        }

        /* System result indexes */
        enum SysFlowType
        {
            /// <summary>
            /// Fourteen members, matching MAX_SYS_RESULTS, one for each system value stored per
            /// period in sysResultData.
            /// </summary>
            SYS_TEMPERATURE,
            SYS_RAINFALL,
            SYS_SNOWDEPTH,
            SYS_INFIL,
            SYS_RUNOFF,
            SYS_DWFLOW,
            SYS_GWFLOW,
            SYS_IIFLOW,
            SYS_EXFLOW,
            SYS_INFLOW,
            SYS_FLOODING,
            SYS_OUTFLOW,
            SYS_STORAGE,
            SYS_EVAP
        }

        /* Subcatchment result indexes */
        enum SubcatchResultType
        {
            /// <summary>
            /// retrieveResults reads slots 0, 3 and 4 of each subcatchment row, which line up with
            /// SUBCATCH_RAINFALL, SUBCATCH_INFIL and SUBCATCH_RUNOFF here.
            /// </summary>
            SUBCATCH_RAINFALL,
            SUBCATCH_SNOWDEPTH,
            SUBCATCH_EVAP,
            SUBCATCH_INFIL,
            SUBCATCH_RUNOFF,
            SUBCATCH_GW_FLOW,
            SUBCATCH_GW_ELEV,
            SUBCATCH_SOIL_MOIST,
            SUBCATCH_WASHOFF
        }

        /* Node result indexes */
        enum NodeResultType
        {
            /// <summary>
            /// retrieveResults reads the first six node slots in this order; slot 1, NODE_HEAD, is
            /// divided by 100 before it is stored.
            /// </summary>
            NODE_DEPTH,
            NODE_HEAD,
            NODE_VOLUME,
            NODE_LATFLOW,
            NODE_INFLOW,
            NODE_OVERFLOW,
            NODE_QUAL
        }

        /* Link result indexes */
        enum LinkResultType
        {
            /// <summary>
            /// retrieveResults uses the first three slots: 0 for flow, 1 for depth and 2 for
            /// velocity, each passed through one of the getConvSimul helpers.
            /// </summary>
            LINK_FLOW,
            LINK_DEPTH,
            LINK_VELOCITY,
            LINK_VOLUME,
            LINK_CAPACITY,
            LINK_QUAL
        }

        /* Input data output indexes. */
        enum InputDataType
        {
            /// <summary>
            /// Ordinals are compared with the variable codes in the output header: loadOutputOpen
            /// expects INPUT_AREA (1) for subcatchments, codes 0, 2, 3 for nodes and 0, 4, 4, 3, 5
            /// for links.
            /// </summary>
            INPUT_TYPE_CODE,   /* Subcatch outlet, node or link type */
            INPUT_AREA,        /* Subcatch area and link cross-sectional area */
            INPUT_INVERT,      /* Node invert or link offset */
            INPUT_MAX_DEPTH,   /* Node or Link max. depth */
            INPUT_OFFSET,      /* Offset from invert to ground for weir, orifice, pump         */
            INPUT_LENGTH
        }

        /* Type of unit conversions. */
        public enum FlowUnitsType
        {
            /// <summary>
            /// Ordinal order matches Qcf and _ListofFlowUnits, so (int)FlowUnitsType.LPS is 4 and
            /// selects the fifth Qcf entry; getFlowType maps the text codes onto these members.
            /// </summary>
            CFS,         /* Cubic feet per second */
            GPM,         /* Gallons per minute */
            MGD,         /* Million gallons per day */
            CMS,         /* Cubic meters per second*/
            LPS,         /* Liters per second */
            MLD          /* Million liters per day */
        }

        /* Type of conc. units (mass/volume) */
        enum ConcUnitsType
        {
            /// <summary>
            /// Concentration unit kinds, in the order listed for pollutant units.
            /// </summary>
            MG,           /* milligrams */
            UG,           /* micrograms */
            COUNT         /* particle count */
        }

        /* Type of nodes */
        enum NodeType
        {
            /// <summary>
            /// Node kinds in the order listed; nodesData keeps the node type code read from the
            /// output as a float in its first column.
            /// </summary>
            JUNCTION,    /* Junction node (no storage)  */
            OUTFALL,     /* Outfall node (boundary)     */
            STORAGE,     /* Storage node (with storage) */
            DIVIDER      /* Flow divider node.          */
        }

        /* Type of links */
        enum LinkType
        {
            /// <summary>
            /// Link kinds in the order listed; linksData keeps the link type code read from the
            /// output in its first column.
            /// </summary>
            CONDUIT, 	   /* Conduit link */
            PUMP,          /* Pump link */
            ORIFICE,  	   /* Orifice link */
            WEIR,          /* Weir link */
            OUTLET    	   /* Outlet link */
        }

        enum UnitsType                 /* Unit system                */
        {
            /// <summary>
            /// US and SI unit systems; getConversionUnit works from a mode string rather than this
            /// enum.
            /// </summary>
            US,
            SI
        }

        /// <summary>
        /// Runs a complete simulation inside the native engine on an input, report and output path
        /// and returns its error code; calculate below starts an external executable instead of
        /// using these entry points.
        /// </summary>
        [DllImport(pathDLL)]
        public static extern Int32 swmm_run(string f1, string f2, string f3);

        /// <summary>
        /// Opens a project from the same three paths as swmm_run without simulating; the step-wise
        /// entry points below act on that open project, so it comes before swmm_start.
        /// </summary>
        [DllImport(pathDLL)]
        public static extern Int32 swmm_open(string f1, string f2, string f3);

        /// <summary>
        /// The integer flag is passed straight to the engine as its save-results switch.
        /// </summary>
        [DllImport(pathDLL)]
        public static extern Int32 swmm_start(int saveFlag);

        /// <summary>
        /// Advances one step and writes the elapsed time back through the ref argument, so the
        /// caller keeps the variable alive across calls.
        /// </summary>
        [DllImport(pathDLL)]
        public static extern Int32 swmm_step(ref double elapsedTime);

        /// <summary>
        /// Ends the step-wise run; swmm_report and swmm_close follow it.
        /// </summary>
        [DllImport(pathDLL)]
        public static extern Int32 swmm_end();

        [DllImport(pathDLL)]
        public static extern Int32 swmm_report();

        /// <summary>
        /// Fills the three continuity errors through ref floats, so the caller must supply storage
        /// for all three even when only one is wanted.
        /// </summary>
        [DllImport(pathDLL)]
        public static extern Int32 swmm_getMassBalErr(ref float runoffErr, ref float flowErr, ref float qualErr);

        [DllImport(pathDLL)]
        public static extern Int32 swmm_close();

        /// <summary>
        /// Returns the engine version as an integer code.
        /// </summary>
        [DllImport(pathDLL)]
        public static extern Int32 swmm_getVersion();

        /// <summary>
        /// Picks column 0 of the Ucf row for the exact text "SI-&gt;US" and column 1 for any other
        /// mode, including "US-&gt;SI" and an empty string. Example: LENGTH with "US-&gt;SI" gives
        /// 0.3048, so a 10 ft length becomes 3.048. The comparison is case-sensitive, and a null
        /// mode throws on Equals.
        /// </summary>
        private static double getConversionUnit(ConversionType ct, string umode)
        {
            if (umode.Equals("SI->US")) return Ucf[(int)ct, 0];
            else return Ucf[(int)ct, 1];
        }

        /// <summary>
        /// Multiplies the Qcf entries of both units together. Example: CFS to LPS gives Qcf[0] ×
        /// Qcf[4] = 1 × 28.317 = 28.317, and CFS to CFS gives 1.
        /// </summary>
        private static double getConversionFlow(FlowUnitsType from, FlowUnitsType to)
        {
            double factor = Qcf[(int)from];
            factor *= Qcf[(int)to];
            return factor;
        }

        /// <summary>
        /// Maps an exact, case-sensitive code to its enum member; anything unmatched, lowercase
        /// codes included, falls back to CFS rather than failing, so changeUDM always gets a valid
        /// index into Qcf. A null string throws on Equals.
        /// </summary>
        private static FlowUnitsType getFlowType(string flow)
        {
            if (flow.Equals("CFS")) return FlowUnitsType.CFS;
            else if (flow.Equals("CMS")) return FlowUnitsType.CMS;
            else if (flow.Equals("GPM")) return FlowUnitsType.GPM;
            else if (flow.Equals("LPS")) return FlowUnitsType.LPS;
            else if (flow.Equals("MGD")) return FlowUnitsType.MGD;
            else if (flow.Equals("MLD")) return FlowUnitsType.MLD;
            else return FlowUnitsType.CFS;
        }

        /// <summary>
        /// Map extent and background image settings written to the [MAPS] section; bLimits decides
        /// whether the DIMENSIONS line is emitted at all.
        /// </summary>
        public class BackDrop
        {
           /// <summary>
           /// Width and height of the extent; both are zero until setMap or an imported DIMENSIONS
           /// line fills the limits.
           /// </summary>
           public double getB() { return xmax - xmin; }
           public double getH() { return ymax - ymin; }
           public Boolean bLimits = false;
           public double xmin = 0;
           public double xmax = 0;
           public double ymin = 0;
           public double ymax = 0;
           public string Units = "";
           public string File = "";
           public double Xo = 0;
           public double Yo = 0;

           public BackDrop()
           {

           }

           /// <summary>
           /// Scales the extent and the image offset by the length factor for the mode; File and
           /// Units keep their text.
           /// </summary>
           public void Convert(string umode)
           {
               double u = getConversionUnit(ConversionType.LENGTH, umode);

               xmin *= u;
               xmax *= u;
               ymin *= u;
               ymax *= u;
               Xo *= u;
               Yo *= u;
           }
        }
        /// <summary>
        /// Holds the [OPTIONS] values as text or typed fields; getAsInpFile writes them back in a
        /// fixed order, and import replaces only the keys it recognises, leaving the defaults below
        /// for the rest.
        /// </summary>
        public class Options
        {
            /// <summary>
            /// True only for the three SI flow codes; any other value, lowercase or unknown codes
            /// included, counts as US. getConvSimulCM relies on this test to decide its scaling.
            /// </summary>
            public Boolean isSI() { return FLOW_UNITS.Equals("CMS") || FLOW_UNITS.Equals("LPS") || FLOW_UNITS.Equals("MLD"); }
            public string FLOW_UNITS = "CFS";
            public string INFILTRATION = "HORTON";
            public string FLOW_ROUTING = "KINWAVE";
            public string LINK_OFFSETS = "DEPTH";
            public string FORCE_MAIN_EQUATION = "H-W";

            public Boolean IGNORE_RAINFALL = false;
            public Boolean IGNORE_SNOWMELT = false;
            public Boolean IGNORE_GROUNDWATER = false;
            public Boolean IGNORE_ROUTING = false;
            public Boolean IGNORE_QUALITY = false;
            public Boolean ALLOW_PONDING = false;
            public Boolean SKIP_STEADY_STATE = false;

            /// <summary>
            /// Dates default to the moment the object is built; getAsInpFile writes only the date
            /// part, as MM/dd/yyyy, and the time of day comes from the separate text fields.
            /// </summary>
            public DateTime START_DATE = DateTime.Now;
            public string START_TIME = "00:00:00";
            public DateTime END_DATE = DateTime.Now;
            public string END_TIME = "23:00:00";
            public DateTime REPORT_START_DATE = DateTime.Now;
            public string REPORT_START_TIME = "00:00:00";
            public string SWEEP_START = "1/1";
            public string SWEEP_END = "12/31";
            public int DRY_DAYS = 0;
            public string REPORT_STEP = "1:00";
            public string WET_STEP = "1:00";
            public string DRY_STEP = "1:00";
            public string ROUTING_STEP = "1:00";
            public int LENGTHENING_STEP = 0;
            public double VARIABLE_STEP = 0.75;
            public string INERTIAL_DAMPING = "NONE";
            public string NORMAL_FLOW_LIMITED = "BOTH";
            public double MIN_SURFAREA = 0;
            public double MIN_SLOPE = 0;
            public string TEMPDIR = "";

            public Options()
            { }
        }
        /// <summary>
        /// Rain gauge entry; getAsInpFile writes it with a TIMESERIES source when Tseries is
        /// non-empty, otherwise with a FILE source when Fname is non-empty, and writes nothing for
        /// it otherwise.
        /// </summary>
        public class RainGage
        {
            public string name;
            public string form;
            public string Intvl;
            public double SCF;
            public string Tseries;

            public string Fname = "";
            public string Sta = "";
            public string Units = "";

            /// <summary>
            /// The interval is kept as text, so whatever format the input file uses passes through
            /// to the output unchanged.
            /// </summary>
            public RainGage(string name, string form, string Intv1, double SCF, string Tseries)
            {
                this.name = name;
                this.form = form;
                Intvl = Intv1;
                this.SCF = SCF;
                this.Tseries = Tseries;
            }
        }
        /// <summary>
        /// Holds the constant evaporation rate set through setEvaporationConstant; the SWMM
        /// constructor starts it at 0.
        /// </summary>
        public class Evaporation
        {
            public double evap;
            double[] evap_month;
            string Tseries;
            double[] pan_month;
            string patID;

            public Evaporation(double evap)
            {
                this.evap = evap;
            }
        }
        public class Temperature
        {
            string Tseries;
            string Fname;
            string Start;
            double[] s;
            double Stemp;
            double[] f;
            double ATIwt = 0.5;
            double RNM = 0.6;
            double Elev = 0;
            double Lat = 50;
            double DTLong = 0;
            public Temperature()
            { }
        }
        /// <summary>
        /// Pollutant record built by addPollulant and kept in pollulants; its fields are private
        /// and set once by the constructor.
        /// </summary>
        public class Pollulant
        {
            string Name;
            string Units;
            double Crain;
            double Cgw;
            double Cii;
            double Kdecay;
            Boolean Sflag;
            string CoPoll;
            double CoFract;
            public Pollulant(string Name, string Units, double Crain, double Cgw, double Cii, double Kdecay, Boolean Sflag, string CoPoll, double CoFract)
            {
                this.Name = Name;
                this.Units = Units;
                this.Crain = Crain;
                this.Cgw = Cgw;
                this.Cii = Cii;
                this.Kdecay = Kdecay;
                this.Sflag = Sflag;
                this.CoPoll = CoPoll;
                this.CoFract = CoFract;
            }
        }
        /// <summary>
        /// Land-use record built by addLanduse; like the coverage, buildup and washoff records
        /// below, its fields are set once by the constructor.
        /// </summary>
        public class Landuse
        {
            string Name;
            double SweepInterval;
            double Availability;
            double LastSweep;

            public Landuse(string Name, double SweepInterval, double Availability, double LastSweep)
            {
                this.Name = Name;
                this.SweepInterval = SweepInterval;
                this.Availability = Availability;
                this.LastSweep = LastSweep;
            }
        }
        public class Coverage
        {
            string Subcat;
            string Landuse;
            double Percent;

            public Coverage(string Subcat, string Landuse, double Percent)
            {
                this.Subcat = Subcat;
                this.Landuse = Landuse;
                this.Percent = Percent;
            }
        }
        public class Loading
        {

        }
        public class Buildup
        {          
            string Landuse;
            string Pollutant;
            string FuncType;       
            double C1;          
            double C2;           
            double C3;           
            string PerUnit;
            public Buildup(string Landuse, string Pollutant, string FuncType, double C1, double C2, double C3, string PerUnit)
            {
                this.Landuse = Landuse;
                this.Pollutant = Pollutant;
                this.FuncType = FuncType;
                this.C1 = C1;
                this.C2 = C2;
                this.C3 = C3;
                this.PerUnit = PerUnit;
            }
        }
        public class Washoff
        {    
            string Landuse;
            string Pollutant;      
            string FuncType;  
            double C1;        
            double C2;        
            double SweepEffic;
            double BMPEffic;
            public Washoff(string Landuse, string Pollutant, string FuncType, double C1, double C2, double SweepEffic, double BMPEffic)
            {
                this.Landuse = Landuse;
                this.Pollutant = Pollutant;
                this.FuncType = FuncType;
                this.C1 = C1;
                this.C2 = C2;
                this.SweepEffic = SweepEffic;
                this.BMPEffic = BMPEffic;
            }
        }
        /// <summary>
        /// Subcatchment record; vertices receives its polygon outline during import, and the three
        /// time arrays are allocated and filled by retrieveResults with one slot per reporting
        /// period.
        /// </summary>
        public class Subcatchment
        {
            public  string Name;
            public string Rgage;
            public string OutID;
            public double Area;
            public double Imperv;
            public double Width;
            public double Slope;
            public double Clength;
            public string Spack;
            public List<point3D> vertices;
            public string Tag;

            public double[] Rainfall_time;
            public double[] Infil_time;
            public double[] RunOff_time;

            /// <summary>
            /// Creates an empty vertex list so import can append polygon points right after
            /// construction.
            /// </summary>
            public Subcatchment(string Name, string Rgage, string OutID, double Area, double Imperv, double Width, double Slope, double Clength, string Tag)
            {
                this.Name = Name;
                this.Rgage = Rgage;
                this.OutID = OutID;
                this.Area = Area;
                this.Imperv = Imperv;
                this.Width = Width;
                this.Slope = Slope;
                this.Clength = Clength;
                this.Tag = Tag;
                vertices = new List<point3D>();
            }
            /// <summary>
            /// Area is scaled by the land-area factor and Width by the length factor; Imperv, Slope
            /// and Clength keep their values across a unit switch.
            /// </summary>
            public void Convert(string umode)
            {
                Area *= getConversionUnit(ConversionType.LANDAREA, umode);
                Width *= getConversionUnit(ConversionType.LENGTH, umode);
            }
        }
        /// <summary>
        /// Subarea parameters, matched to a subcatchment by Subcat; Rted defaults to 100, and the
        /// RouteTo default is replaced by the constructor argument.
        /// </summary>
        public class Subarea
        {
            public string Subcat;
            public double Nimp;
            public double Nperv;
            public double Simp;
            public double Sperv;
            public double Zero;
            public string RouteTo = "OUTLET";
            public double Rted = 100;
            public Subarea(string Subcat, double Nimp, double Nperv, double Simp, double Sperv, double Zero, string RouteTo)
            {
                this.Subcat = Subcat;
                this.Nimp = Nimp;
                this.Nperv = Nperv;
                this.Simp = Simp;
                this.Sperv = Sperv;
                this.Zero = Zero;
                this.RouteTo = RouteTo;
            }
            /// <summary>
            /// Only the two storage depths Simp and Sperv are rescaled; the roughness values and
            /// Zero keep their values.
            /// </summary>
            public void Convert(string umode)
            {
                Simp *= getConversionUnit(ConversionType.LENGTH, umode);
                Sperv *= getConversionUnit(ConversionType.LENGTH, umode);
            }
        }
        /// <summary>
        /// One infiltration record per subcatchment; tinfil tells which parameter set is filled,
        /// and the fields of the other models stay at zero.
        /// </summary>
        public class Infiltration
        {
            public enum tInfil { Horton, Green_Ampt, Curve_Number };

            public string Subcat;
            public tInfil tinfil;
            public double MaxRate;
            public double MinRate;
            public double Decay;
            public double DryTime;
            public double MaxInf;
            public double Suction;
            public double Conduct;
            public double InitDef;
            public double CurveNo;

            /// <summary>
            /// Horton overload, chosen by its seven arguments; the model tag is stored as passed
            /// rather than inferred from the overload.
            /// </summary>
            public Infiltration(tInfil tinfil, string Subcat, double MaxRate, double MinRate, double Decay, double DryTime, double MaxInf)
            {              
                    this.tinfil = tinfil;      
                    this.Subcat = Subcat;
                    this.MaxRate = MaxRate;       // Max. Rate                       
                    this.MinRate = MinRate;       // Min. Rate                       
                    this.Decay = Decay;          // Decay                           
                    this.DryTime = DryTime;        // Drying Time                     
                    this.MaxInf = MaxInf;  
            }

            /// <summary>
            /// Green-Ampt overload with five arguments; the Horton and Curve Number fields remain
            /// zero.
            /// </summary>
            public Infiltration(tInfil tinfil, string Subcat, double Suction, double Conduct, double InitDef)
            { 
                this.tinfil = tinfil;      
                this.Subcat = Subcat;
                this.Suction = Suction;        // Suction Head                   
                this.Conduct = Conduct;       // Conductivity                   
                this.InitDef = InitDef;       // Initial Deficit                 
            }

            /// <summary>
            /// Curve Number overload with four arguments; only CurveNo and DryTime are set besides
            /// the tag and subcatchment.
            /// </summary>
            public Infiltration(tInfil tinfil, string Subcat, double CurveNo, double DryTime)
            {  
                this.tinfil = tinfil;       
                this.Subcat = Subcat;
                this.CurveNo = CurveNo;        /* SCS CN adj. for AMC II       */
                this.DryTime = DryTime;        /* Drying Time                  */
            }

            /// <summary>
            /// MaxRate and MinRate use the rainfall factor and Decay the length factor; Green-Ampt
            /// and Curve Number fields keep their values.
            /// </summary>
            public void Convert(string umode)
            {
                MaxRate *= getConversionUnit(ConversionType.RAINFALL, umode);
                MinRate *= getConversionUnit(ConversionType.RAINFALL, umode);
                Decay *= getConversionUnit(ConversionType.LENGTH, umode);
            }
        }
        public class Aquifer
        {
            string Name;
            double Por;
            double WP;
            double FC;
            double K;
            double Ks;
            double porosity;    /* Total porosity-Sr-Sue */
            double Ps;
            double UEF;
            double LED;
            double GWR;
            double BE;
            double WTE;
            double UMC;
            public Aquifer(string Name, double Por, double WP)
            {
                this.Name = Name;
                this.Por = Por;
                this.WP = WP;
            }
        }
        public class Groundwater
        {
            string Subcat;
            string Aquifer;
            string Node;
            double SurfEl;
            double A1;
            double B1;
            double A2;
            double B2;
            double A3;
            double TW;
            double surface; /* surface area of groundwater (ft2) */
            double H;       /* water table depth (ft) */
            public Groundwater(string Subcat, string Aquifer, string Node)
            {
                this.Subcat = Subcat;
                this.Aquifer = Aquifer;
                this.Node = Node;
            }
        }
        public class Snowpack
        {
            string Name;
            string TYPE;
            double Cmin;
            double Cmax;
            double Tbase;
            double FWF;
            double SD0;
            double FW0;
            double SNN0;
            double SD100;
            double SDplow;
            double Fout;
            double Fimp;
            double Fperv;
            double Fimelt;
            double Fsub;
            string Scatch;
            public Snowpack(string Name, string TYPE)
            {
                this.Name = Name;
                this.TYPE = TYPE;
            }
        }
        /// <summary>
        /// Base for every node kind; x and y are set by addCoord when a [COORDINATES] entry names a
        /// junction, outfall or storage node.
        /// </summary>
        public class Node
        {
            public string Name;
            public double Elev;
            public double x;
            public double y;
            public string Tag;

            /// <summary>
            /// Scales elevation and both map coordinates by the length factor; subclasses call this
            /// first and then scale their own depths.
            /// </summary>
            public virtual void Convert(string umode)
            {
                double u = getConversionUnit(ConversionType.LENGTH, umode);
                Elev *= u;
                x *= u;
                y *= u;
            }
        }
        /// <summary>
        /// Junction node; the six time arrays are allocated by retrieveResults and indexed by
        /// reporting period.
        /// </summary>
        public class Junction : Node
        {
           public double Ymax;
           public double Y0;
           public double Ysur;
           public double Apond;

           public double[] Depth_time;
           public double[] Head_time;
           public double[] Volume_time;
           public double[] LatInflow_time;
           public double[] TotalInflow_time;
           public double[] Flooding_time;

           public Junction(string Name, double Elev, double Ymax, double Y0, double Ysur, double Apond)
           {
                this.Name = Name;
                this.Elev = Elev;
                this.Ymax = Ymax;
                this.Y0 = Y0;
                this.Ysur = Ysur;
                this.Apond = Apond;
           }
           /// <summary>
           /// Adds Ymax and Y0 to the base scaling; Ysur and Apond keep their values.
           /// </summary>
           public override void Convert(string umode)
           {
               base.Convert(umode);
               double u = getConversionUnit(ConversionType.LENGTH, umode);
               Ymax *= u;
               Y0 *= u;
           }
        }
        /// <summary>
        /// Outfall node; the add methods set TYPE to FREE, NORMAL or FIXED, and Stage is written to
        /// the input file only for FIXED.
        /// </summary>
        public class Outfall : Node
        {
            public string TYPE;
            public double Stage;
            public string Tcurve;
            public string Tseries;
            public Boolean Gate;
            public Outfall(string Name, double Elev, string TYPE, Boolean Gate)
            {
                this.Name = Name;
                this.Elev = Elev;
                this.TYPE = TYPE;
                this.Gate = Gate;
            }
        }
        /// <summary>
        /// Divider node; the constructor stores name, elevation and TYPE, and the remaining fields
        /// keep their defaults.
        /// </summary>
        public class Divider : Node
        {
            public string DivLink;
            public string TYPE;
            public double Qmin;
            public string Dcurve;
            public double Ht;
            public double Cd;
            public double Ymax;
            public double Y0;
            public double Ysur;
            public Boolean Apond = false;

            public Divider(string Name, double Elev, string DivLink, string TYPE)
            {
                this.Name = Name;
                this.Elev = Elev;
                this.TYPE = TYPE;
            }
        }
        /// <summary>
        /// Storage node with TYPE FUNCTIONAL or TABULAR; a FUNCTIONAL node is written with A1, A2,
        /// A0, and a TABULAR one with the Acurve name.
        /// </summary>
        public class Storage : Node
        {
            public double Ymax;
            public double Y0;
            public string TYPE;
            public string Acurve;
            public double A1;
            public double A2;
            public double A0;
            public double Apond;
            public double Fevap;
            public double SH; /* seepage loss (in/fr for functional, in/hr for tabular)  */
            public double HC; /* hydraulic conductivity (in/hr) - for seepage          */

            public Storage(string Name, double Elev, double Ymax, double Y0, string TYPE)
            {
                this.Name = Name;
                this.Elev = Elev;
                this.Ymax = Ymax;
                this.Y0 = Y0;
                this.TYPE = TYPE;
            }

            /// <summary>
            /// A0 is scaled by the square of the length factor and A2 by the length factor, on top
            /// of the base elevation and coordinates and the Ymax and Y0 depths.
            /// </summary>
            public override void Convert(string umode)
            {
                base.Convert(umode);
                double u = getConversionUnit(ConversionType.LENGTH, umode);
                Ymax *= u;
                Y0 *= u;
                A0 *= u * u;
                A2 *= u;
            }
        }
        /// <summary>
        /// Base for every link kind; Convert does nothing here, so only subclasses that override it
        /// change with the units.
        /// </summary>
        public class Link
        {
            public string Name;
            public string Node1;
            public string Node2;
            public string Tag;
            public  List<point3D> vertices;

            public virtual void Convert(string mode)
            {
               
            }
        }
        /// <summary>
        /// Conduit; Q_time, h_time and V_time are allocated by retrieveResults and filled only when
        /// the conduit's tag has the c.N form described there.
        /// </summary>
        public class Conduit : Link
        {
            public double Length;
            public double N;
            public double Z1;
            public double Z2;
            public double Q0;
            public string Section = "";

            public double[] Q_time;
            public double[] h_time;
            public double[] V_time;

            public Conduit(string Name, string Node1, string Node2, double Length, double N, double Z1, double Z2, double Q0)
            {
                this.Name = Name;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.Length = Length;
                this.N = N;
                this.Z1 = Z1;
                this.Z2 = Z2;
                this.Q0 = Q0;
                vertices = new List<point3D>();
            }
            /// <summary>
            /// Length and both offsets Z1 and Z2 follow the length factor; N and Q0 keep their
            /// values.
            /// </summary>
            public override void Convert(string umode)
            {
                base.Convert(umode);
                double u = getConversionUnit(ConversionType.LENGTH, umode);
                Length *= u;
                Z1 *= u;
                Z2 *= u;
            }
        }
        /// <summary>
        /// Pump; Status is written as ON or OFF in [PUMPS], while Startup and Shutoff are kept on
        /// the object but not written there.
        /// </summary>
        public class Pump : Link
        {
            public string Pcurve;
            public double Startup;
            public double Shutoff;
            public Boolean Status = true;
            public Pump(string Name, string Node1, string Node2, string Pcurve, Boolean Status, double Startup, double Shutoff)
            {
                this.Name = Name;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.Pcurve = Pcurve;
                this.Status = Status;
                this.Startup = Startup;
                this.Shutoff = Shutoff;
                vertices = new List<point3D>();
            }

        }
        /// <summary>
        /// Orifice record holding its endpoints and type; the weir and outlet records below follow
        /// the same pattern.
        /// </summary>
        public class Orifice : Link
        {
            string TYPE;
            double Offset;
            double Cd;
            Boolean Flap;
            double Orate;
            public Orifice(string Name, string Node1, string Node2, string TYPE)
            {
                this.Name = Name;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.TYPE = TYPE;
            }
        }
        public class Weir : Link
        {
            string TYPE;
            double Offset;
            double Cd;
            Boolean Flap;
            int EC;
            double Cd2;
            public Weir(string Name, string Node1, string Node2, string TYPE)
            {
                this.Name = Name;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.TYPE = TYPE;
            }
        }
        public class Outlet : Link
        {
            double Offset;
            string Qcurve;
            double C1;
            double C2;
            Boolean Flap;
            public Outlet(string Name, string Node1, string Node2, double Offset, string TYPE)
            {
                this.Name = Name;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.Offset = Offset;
            }
        }
        /// <summary>
        /// Cross-section for one link, matched by link name; geom1 to geom4 hold shape-specific
        /// dimensions and barrels defaults to 1.
        /// </summary>
        public class XSection
        {
            public string link;
            public string shape;
            public double geom1;
            public double geom2;
            public double geom3;
            public double geom4;
            public double culvert;
            public string curve;
            public string Tsect;
            public double barrels = 1;

            public XSection(string link)
            {
                this.link = link;
            }

            public void setCirc(double height)
            {
                shape = "CIRCULAR";
                geom1 = height;
            }

            public void setEgg(double height)
            {
                shape = "EGG";
                geom1 = height;
            }
         
            /// <summary>
            /// geom1 carries the height and geom2 the bottom width, the same order setRectClosed
            /// uses.
            /// </summary>
            public void setRectOpen(double height, double bottomWidth)
            {
                shape = "RECT_OPEN";
                geom1 = height;
                geom2 = bottomWidth;
            }

            public void setRectClosed(double height, double bottomWidth)
            {
                shape = "RECT_CLOSED";
                geom1 = height;
                geom2 = bottomWidth;
            }

            /// <summary>
            /// Height, bottom width and the two side slopes go to geom1 to geom4 in that order.
            /// </summary>
            public void setTrapezodal(double height, double bottomWidth, double leftSlope, double rightSlope)
            {
                shape = "TRAPEZOIDAL";
                geom1 = height;
                geom2 = bottomWidth;
                geom3 = leftSlope;
                geom4 = rightSlope;
            }

            /// <summary>
            /// Scales every geometry value, geom3 and geom4 included, by the length factor.
            /// </summary>
            public void Convert(string umode)
            {
                double u = getConversionUnit(ConversionType.LENGTH, umode);
                geom1 *= u;
                geom2 *= u;
                geom3 *= u;
                geom4 *= u;
            }
        }
        /// <summary>
        /// Named curve whose points keep the order in which they were added; TYPE decides how
        /// Convert scales them.
        /// </summary>
        public class Curve
        {
            public string Name;
            public string TYPE;
            public List<point2D> points; 

            public Curve(string Name, string TYPE)
            {
                this.Name = Name;
                this.TYPE = TYPE;
                points = new List<point2D>();
            }

            public void addPoint(double x, double y)
            {
                points.Add(new point2D(x, y));
            }

            /// <summary>
            /// Example: in US-&gt;SI mode pL is 0.3048, so an x of 10 on a PUMP1 curve becomes 10 ×
            /// 0.3048³ ≈ 0.2832, while on a PUMP2 curve it becomes 3.048.
            /// </summary>
            public void Convert(string umode, FlowUnitsType fromFlow, FlowUnitsType toFlow)
            {
                double pL = getConversionUnit(ConversionType.LENGTH, umode);
                double pQ = getConversionFlow(fromFlow, toFlow);

                // TYPE1 and PUMP1 are tested first because they also start with TYPE or PUMP;
                // their x values are cubed-length quantities. Curves whose TYPE starts with
                // neither prefix are left untouched.
                if (TYPE.Equals("TYPE1") || TYPE.Equals("PUMP1"))
                {
                    foreach (point2D p in points)
                    {
                        p.x *= Math.Pow(pL, 3);
                        p.y *= pQ;
                    }
                }
                else if (TYPE.StartsWith("TYPE") || TYPE.StartsWith("PUMP"))
                {
                    foreach (point2D p in points)
                    {
                        p.x *= pL;
                        p.y *= pQ;
                    }
                }
            }
        }
        /// <summary>
        /// Named pattern with a flat multiplier list; import appends six values per row, seven for
        /// DAILY rows, and getAsInpFile writes them back in rows of six.
        /// </summary>
        public class Pattern
        {
            public string Name;
            public string TYPE;
            public List<double> Multiplier;
            public Pattern(string Name, string TYPE)
            {
                this.Name = Name;
                this.TYPE = TYPE;
                Multiplier = new List<double>();
            }
        }
        public class DWF
        {
            public string Node;
            public string Constituen = "FLOW";
            public double Baseline = 1;
            public string[] Patters;

            /// <summary>
            /// Patters always holds exactly four entries, each kept as passed, empty or null
            /// included.
            /// </summary>
            public DWF(string Node, string Constituen, double Baseline, string P1, string P2, string P3, string P4) 
            {
                this.Node = Node;
                this.Constituen = Constituen;
                this.Baseline = Baseline;
                Patters = new string[4];
                Patters[0] = P1;
                Patters[1] = P2;
                Patters[2] = P3;
                Patters[3] = P4;
            }

        }
        public class InFlow
        {
            public InFlow()
            {

            }
        }
        /// <summary>
        /// One time-series point; Date is empty for entries made by addTimeSerieTIME, and
        /// getAsInpFile then writes a blank date column.
        /// </summary>
        public class TimeSerie
        {
            public string Name;
            public string Date;
            public string Hour;
            public string Time;
            public double Value;

            public string Fname;

            public TimeSerie(string Name, string Date, string Hour, string Time,double Value)
            {
                this.Name = Name;
                this.Date = Date;
                this.Hour = Hour;
                this.Time = Time;
                this.Value = Value;
            }

            /// <summary>
            /// Returns the current date, so getFullDate combines today's date with the parsed time.
            /// </summary>
            DateTime getDate()
            { 
               return DateTime.Now;
               
            }

            /// <summary>
            /// Parses the hour only when Time splits into exactly two parts, such as "2:30"; a
            /// value like "2:30:00" or an empty Time yields 0, and a non-numeric hour throws from
            /// Convert.ToInt16.
            /// </summary>
            int getHours()
            {
                if (Time != null && !Time.Equals(""))
                {
                    string[] p = Time.Split(':');
                    if (p != null && p.Length == 2)
                        return System.Convert.ToInt16(p[0]);
                }
                return 0;
            }
            /// <summary>
            /// Same rule as getHours for the minute part; "2:30" gives 30.
            /// </summary>
            int getMinutes()
            {
                if (Time != null && !Time.Equals(""))
                {
                    string[] p = Time.Split(':');
                    if (p != null && p.Length == 2)
                        return System.Convert.ToInt16(p[1]);
                }
                return 0;
            }

            /// <summary>
            /// Builds today's date at the parsed hour and minute with zero seconds; an hour above
            /// 23 or a minute above 59 makes the DateTime constructor throw.
            /// </summary>
            public DateTime getFullDate()
            { 
                DateTime datePart = getDate();
                return new DateTime(datePart.Year,datePart.Month,datePart.Day, getHours(),getMinutes(),0);
            }
            /// <summary>
            /// Scales Value by the length factor for the mode.
            /// </summary>
            public void Convert(string umode)
            {
                double u = getConversionUnit(ConversionType.LENGTH, umode);
                Value *= u;
            }

            public static string curName = "";
            public static DateTime? curDate = null;
        }
        /// <summary>
        /// One line of the [CONTROLS] section split into its leading keyword and the rest.
        /// </summary>
        public class Control
        {
            public string key;
            public string text;
            /// <summary>
            /// IF drops its two letters plus one more character, and the other keywords drop only
            /// themselves, with Trim removing any leading space: "IF NODE J1 DEPTH &gt; 2" gives
            /// key IF and text "NODE J1 DEPTH &gt; 2". A line with none of these prefixes leaves
            /// key and text null, and a null text throws on StartsWith.
            /// </summary>
            public Control(string text)
            {
                if (text.StartsWith("RULE"))
                {
                    key = "RULE";
                    this.text = text.Substring(4).Trim();
                }
                else if (text.StartsWith("IF"))
                {
                    key = "IF";
                    this.text = text.Substring(3).Trim();
                }
                else if (text.StartsWith("THEN"))
                {
                    key = "THEN";
                    this.text = text.Substring(4).Trim();
                }
                else if (text.StartsWith("ELSE"))
                {
                    key = "ELSE";
                    this.text = text.Substring(4).Trim();
                }
                else if (text.StartsWith("AND"))
                {
                    key = "AND";
                    this.text = text.Substring(3).Trim();
                }
                else if (text.StartsWith("PRIORITY"))
                {
                    key = "PRIORITY";
                    this.text = text.Substring(8).Trim();
                }  
            }
            /// <summary>
            /// Rejoins keyword and remainder with one space, the form getAsInpFile writes; a line
            /// that matched no keyword comes back as a single space, since null strings concatenate
            /// as empty.
            /// </summary>
            public string getText()
            {
                return key + " " + text;
            }

        }
        /// <summary>
        /// Named point used for node coordinates, link vertices, polygon vertices and symbols; Name
        /// holds the node, link, subcatchment or symbol ID depending on which list it sits in.
        /// </summary>
        public class linkPoint:point3D
        {
            public string Name;
            public linkPoint(string Name, double x, double y):base(x,y)
            {
                this.Name = Name;
            }

            /// <summary>
            /// Scales x and y by the length factor for the mode.
            /// </summary>
            public void Convert(string umode)
            {
                x *= getConversionUnit(ConversionType.LENGTH, umode);
                y *= getConversionUnit(ConversionType.LENGTH, umode);
            }
        }
        /// <summary>
        /// One ERROR or WARNING entry from a report; level is 1 for errors and 0 for warnings, and
        /// link and bodymessage start empty.
        /// </summary>
        public class MsgError
        {
            public int code;
            public string message;
            public int level;
            public string link;
            public string bodymessage;
            public MsgError(int code , string message, int level)
            {
                this.code = code; 
                this.message = message;
                this.level = level;
                this.link = "";
                this.bodymessage = "";
            }
        }

        /// <summary>
        /// Rows are indexed by ConversionType and columns by getConversionUnit's mode: column 0 for
        /// "SI-&gt;US", column 1 otherwise. Qcf below is indexed by FlowUnitsType, in the same
        /// order as _ListofFlowUnits.
        /// </summary>
        public static double[,] Ucf = {   /* Units conversion factors         */
            {  43200.0, 1097280.0 },            /*   RAINFALL in/hr --> m/d          */
            {  12.0,    304.8  },          /*   RAINDEPTH  in  --> mm           */
            {  1036800.0,   26334720.0 },           /*   EVAPRATE  in/day -->  m/d       */
            {  1.0,     0.3048 },          /*   LENGTH         ft -->  m        */
            {  0.99996336, 0.404685468},  /*   LANDAREA       ac -->  ha       */
            {  1.0, 0.02832},             /*   VOLUME         ft3 --> m3       */
            {  1.0, 1.608   },            /*   WINDSPEED    mph  --> km/hr     */
            {  1.0, 1.8     },            /*   TEMPERATURE     F   -->  C       */ 
            {  0.000002203, 0.000001000  }, /* MASS            lb  --> kg       */           
            {  43560.0,     3048 }             /* GWFLOW       ft/sec --> m/d      */
        };                                   /*--------------------------------*/


        // Fattore di conversione interno SWMM --> Unità di misura CFS
        public static double[] Qcf =  {1,448.831,0.64632,0.02832,28.317,2.4466};

        // liste usate nelle maschere di input (la voce di input corrisponde all'indice della lista)
        public static string[] _ListofFlowUnits = { "CFS", "GPM", "MGD", "CMS", "LPS", "MLD" };
        /// <summary>
        /// Each keyword list pairs with an RD list of display labels; the converters below turn a
        /// label back into its keyword, and text without a mapping passes through unchanged.
        /// </summary>
        public static string[] _ListofLinkOffset = { "DEPTH", "ELEVATION" };
        public static string[] _ListofRouting = { "STEADY", "KINWAVE", "DYNWAVE" };
        public static string[] _ListofInfiltration = { "Horton", "Modified Horton", "Green-Ampt", "Modified Green-Ampt", "Curve Number" };
        public static string[] _ListofMainEquation = { "H-W", "D-W" };
        public static string[] _ListofRainFormat = { "INTENSITY", "VOLUME", "CUMULATIVE" };
        public static string[] _ListofFlowUnitsRD = { "LPS", "CMS" };
        public static string[] _ListofLinkOffsetRD = { "Profondità", "Elevazione" };
        public static string[] _ListofRoutingRD = { "Statico", "Onda cinematica", "Onda dinamica" };
        public static string[] _ListofInfiltrationRD = { "Horton", "Horton modificato", "Green-Ampt", "Green-Ampt modificato", "Curve Number" };

        public static string[] _ListofShapes = {"CIRCULAR","FORCE MAIN","FILLED CIRCULAR2","RECT CLOSED","RECT OPEN","TRAPEZOIDAL",
                                                "TRIANGULAR","HORIZ ELLIPSE","VERT ELLIPSE","ARCH standard","ARCH non-standard","PARABOLIC",
                                                "POWER","RECT_TRIANGULAR","RECT ROUND","MODBASKETHANDLE","EGG","HORSESHOE",
                                                "GOTHIC","CATENARY","SEMIELLIPTICAL","BASKETHANDLE","SEMICIRCULAR"};
        public static string[] _ListofShapesRD = { "Circolare", "Circolare in pressione", "Circolare chiusa", "Rettangolare chiusa", "Trapeziodale", "Triangolare",
                                                 "HORIZ ELLIPSE","VERT ELLIPSE","ARCH standard","ARCH non-standard","Parabolica","POWER","Rettangolare a fondo triangolare",
                                                 "RECT ROUND","MODBASKETHANDLE","Ovoidale","HORSESHOE","GOTHIC","CATENARY","SEMIELLIPTICAL","BASKETHANDLE","SEMICIRCULAR", ""};

        /// <summary>
        /// Only the two modified variants differ between label and keyword, so Horton, Green-Ampt
        /// and Curve Number come back as given. Example: "Horton modificato" becomes "Modified
        /// Horton".
        /// </summary>
        public static string InfiltrationModelRD2SWMM(string s)
        {
            if (s == "Horton modificato") s = "Modified Horton";
            else if (s == "Green-Ampt modificato") s = "Modified Green-Ampt";
            return s;
        }
        /// <summary>
        /// Inverse of InfiltrationModelRD2SWMM for the same two variants.
        /// </summary>
        public static string InfiltrationModelSWMM2RD(string s)
        {
            if (s == "Modified Horton") s = "Horton modificato";
            else if (s == "Modified Green-Ampt") s = "Green-Ampt modificato";
            return s;
        }
        /// <summary>
        /// Maps the three routing labels to STEADY, KINWAVE and DYNWAVE; any other text, a keyword
        /// already in SWMM form included, is returned unchanged.
        /// </summary>
        public static string RoutingModelRD2SWMM(string s)
        {
            if (s == "Statico") s = "STEADY";
            else if (s == "Onda cinematica") s = "KINWAVE";
            else if (s == "Onda dinamica") s = "DYNWAVE";
            return s;
        }
        /// <summary>
        /// Maps the two offset labels to DEPTH and ELEVATION and passes other text through.
        /// </summary>
        public static string LinkOffsetRD2SWMM(string s)
        {
            if (s == "Profondità") s = "DEPTH";
            else if (s == "Elevazione") s = "ELEVATION";
            return s;
        }
        /// <summary>
        /// Concatenation of every [TITLE] row read by import, with no separator between rows.
        /// </summary>
        public string title;
        public BackDrop backdrop;
        public Options options;
        
        public List<RainGage> raingages;
        public Evaporation evaporation;
        
        public List<Subcatchment> subcatchments;
        public List<Subarea> subareas;
        public List<Infiltration> infiltrations;
        public List<Aquifer> aquifers;
        public List<Groundwater> groundwaters;
        public List<Snowpack> snowpacks;

        public List<Pollulant> pollulants;
        public List<Landuse> landuses;
        public List<Coverage> coverages;
        public List<Buildup> buildups;
        public List<Washoff> washoffs;
       


        /// <summary>
        /// Node lists by kind; findNode and getPoint search them in the order junctions, outfalls,
        /// storages, dividers and stop at the first name match.
        /// </summary>
        public List<Junction> junctions;
        public List<Outfall> outfalls;
        public List<Divider> dividers;
        public List<Storage> storages;

        /// <summary>
        /// Link lists by kind; retrieveResults stores results only into conduits.
        /// </summary>
        public List<Conduit> conduits;
        public List<Pump> pumps;
        public List<Orifice> orifices;
        public List<Weir> weirs;
        public List<Outlet> outlets;
        public List<XSection> xsections;

        public List<TimeSerie> timeseries;
        public List<Curve> curves;
        public List<Pattern> patterns;
        public List<DWF> dwfs;
        
        public List<Control> controls;

        /// <summary>
        /// Coordinate, vertex, polygon and symbol points in file order, written back by
        /// getAsInpFile to [COORDINATES], [VERTICES], [Polygons] and [SYMBOLS].
        /// </summary>
        public List<linkPoint> coords;
        public List<linkPoint> vertices;
        public List<linkPoint> polygons;
        public List<linkPoint> symbols;

        /// <summary>
        /// Filled by loadErrors, which clears it at the start of each call.
        /// </summary>
        public List<MsgError> errors;

        /// <summary>
        /// ID-to-tag maps filled by the add methods; Dictionary.Add throws on a repeated key, so
        /// two nodes of any kind sharing a name fail at the second add.
        /// </summary>
        public Dictionary<string, string> subcNames;
        public Dictionary<string, string> nodeNames;
        /// <summary>
        /// Junction and outfall IDs mapped to "j.N" or "o.N", where N is the 1-based position in
        /// junctions or outfalls; retrieveResults routes node results through the j form. Storage
        /// nodes get no entry.
        /// </summary>
        public Dictionary<string, string> nodeTypes;
        /// <summary>
        /// Link ID to the tag passed to addConduit or addPump; retrieveResults reads these tags
        /// expecting the c.N form.
        /// </summary>
        public Dictionary<string, string> linkNames;
        public Dictionary<string, string> linkTypes;

        /// <summary>
        /// Scratch buffer for the variable counts and codes read from the output header; the
        /// largest index written is 8.
        /// </summary>
        int[] k = new int[10];
        /// <summary>
        /// Header values from loadOutputOpen: magic and version are stored as read, flows is the
        /// unit code, and subc, nodes, links and poll size the result arrays.
        /// </summary>
        public int magic;
        public int version;
        public int flows;       /* Unit system reported on */
        public int subc;            /* Number of subcatchments */
        public int nodes;           /* Number of drainage system nodes */
        public int links;           /* Number of drainage system links */
        public int poll;            /* Number of pollutants tracked */
        /// <summary>
        /// Number of reporting periods, read from the tail of the output by loadOutput before the
        /// arrays are allocated, and read again by loadOutputEnd.
        /// </summary>
        public int Nperiods;
        public int errorCode;
        double zStep;          /* Reporting time step (sec) */
        /// <summary>
        /// Integer read right after zStep; retrieveResults multiplies it by the period index.
        /// </summary>
        public int reportStep;

        /// <summary>
        /// Values per object per period; loadOutputOpen sets them to 8, 6 and 5 plus the pollutant
        /// count.
        /// </summary>
        public int NsubcatchResults = 0;  /* Number of subcatchment output variables reported on */
        public int NnodeResults = 0;      /* Number of node output variables reported on */
        public int NlinkResults = 0;      /* Number of link output variables reported on */

        /// <summary>
        /// Indexed [period, object, variable], objects in the order they appear in the output file;
        /// sysResultData is indexed [period, variable].
        /// </summary>
        public float[, ,] subcResultData = null;
        public float[, ,] nodesResultData = null;
        public float[, ,] linksResultData = null;
        public float[,] sysResultData = null;

        /// <summary>
        /// IDs read from the output header, in the same order as the object index of the result
        /// arrays; each stays null until a file with at least one object of that kind is loaded.
        /// </summary>
        public string[] subcIDs = null;
        public string[] linksIDs = null;
        public string[] nodesIDs = null;
        public string[] pollIDs = null;

        /// <summary>
        /// Per-object input values copied from the header: subcData holds areas, nodesData type
        /// code, invert and max depth, linksData type code, two offsets, max depth and length.
        /// </summary>
        float[] subcData = null;            /* Subcatchment data buffer */
        float[,] nodesData = null;    /* Node data buffer */
        float[,] linksData = null;    /* Link data buffer */
        /// <summary>
        /// Three integers per pollutant, one column for each of the three trailing header blocks.
        /// </summary>
        float[,] pollData = null;     /* Pollutant data */
        Int32[] sysData = new Int32[MAX_SYS_RESULTS]; /* System data buffer */

        /// <summary>
        /// Allocates every list and dictionary empty so the add, find and import methods can run on
        /// a fresh model; the backdrop starts without limits and evaporation at 0.
        /// </summary>
        public SWMM()
        {
            backdrop = new BackDrop();
            options = new Options();
            raingages = new List<RainGage>();
            evaporation = new Evaporation(0);
            subcatchments = new List<Subcatchment>();
            subareas = new List<Subarea>();
            infiltrations = new List<Infiltration>();
            aquifers = new List<Aquifer>();
            groundwaters = new List<Groundwater>();
            snowpacks = new List<Snowpack>();
            pollulants = new List<Pollulant>();
            landuses = new List<Landuse>();
            coverages = new List<Coverage>();
            buildups = new List<Buildup>();
            washoffs = new List<Washoff>();
            junctions = new List<Junction>();
            outfalls = new List<Outfall>();
            dividers = new List<Divider>();
            storages = new List<Storage>();
            conduits = new List<Conduit>();
            pumps = new List<Pump>();
            orifices = new List<Orifice>();
            weirs = new List<Weir>();
            outlets = new List<Outlet>();
            xsections = new List<XSection>();
            curves = new List<Curve>();
            timeseries = new List<TimeSerie>();
            patterns = new List<Pattern>();
            dwfs = new List<DWF>();
            controls = new List<Control>();
            coords = new List<linkPoint>();
            vertices = new List<linkPoint>();
            polygons = new List<linkPoint>();
            symbols = new List<linkPoint>();
            subcNames = new Dictionary<string, string>();
            nodeNames = new Dictionary<string, string>();
            nodeTypes = new Dictionary<string, string>();
            linkNames = new Dictionary<string, string>();
            linkTypes = new Dictionary<string, string>();
            errors = new List<MsgError>();
        }

        public void addCommand(string jsoncmd)
        {
        }

        public void setTitle(string title)
        {
            this.title = title;
        }

        public void setEvaporationConstant(double evap)
        {
            evaporation.evap = evap;
        }

        /// <summary>
        /// Sets the map extent, marks it valid and sets Units to "None", so getAsInpFile emits both
        /// a DIMENSIONS and a Units line.
        /// </summary>
        public void setMap(double xmin, double ymin, double xmax, double ymax)
        {
            backdrop.xmin = xmin;
            backdrop.ymin = ymin;
            backdrop.xmax = xmax;
            backdrop.ymax = ymax;
            backdrop.bLimits = true;
            backdrop.Units = "None";
        }

        public TimeSerie addTimeSerieTIME(string name, string Time, double Value)
        {
            string time = Time;
            if (!Time.Contains(":"))
            {
                // ore decimali --> hh:mm:ss
                double decimalHours = Convert.ToDouble(Time);
                int hours = (int)Math.Truncate(decimalHours);
                double decimalMinutes = (decimalHours - hours) * 60;
                int minutes = (int)Math.Truncate(decimalMinutes);
                double decimalSeconds = (decimalMinutes - minutes) * 60;
                int seconds = (int)Math.Truncate(decimalSeconds);
                time = hours.ToString("0") + ":" + minutes.ToString("0") + ":" + seconds.ToString("0");
            }
            TimeSerie ts = new TimeSerie(name, "", "", time, Value);
            timeseries.Add(ts);
            return ts;
        }

        /// <summary>
        /// Adds a gauge whose source is a time-series name; Fname, Sta and Units stay empty.
        /// </summary>
        public RainGage addRainGageTimeSeries(string name, string form, string Intv1, double SCF, string Tseries)
        {
            RainGage rg = new RainGage(name, form, Intv1, SCF, Tseries);
            raingages.Add(rg);
            return rg;
        }

        /// <summary>
        /// The subcatchment is appended to the list before its ID goes into subcNames, so a
        /// repeated ID throws from Dictionary.Add after the list has already grown.
        /// </summary>
        public Subcatchment addSubcatchment(string ID, string Rgage, string OutID, double Area, double Imperv, double Width, double Slope, double Clength, string Tag)
        {
            Subcatchment sub = new Subcatchment(ID, Rgage, OutID, Area, Imperv, Width, Slope, Clength, Tag);
            subcatchments.Add(sub);
            subcNames.Add(ID, Tag);
            return sub;
        }

        /// <summary>
        /// Appended without a uniqueness check; findSubArea later returns the first entry for a
        /// name.
        /// </summary>
        public Subarea addSubarea(string subcat, double Nimp, double Nperv, double Simp, double Sperv, double Zero, string RouteTo)
        {
            Subarea sub = new Subarea(subcat, Nimp, Nperv, Simp, Sperv, Zero, RouteTo);
            subareas.Add(sub);
            return sub;
        }

        /// <summary>
        /// The three infiltration adders share one list; findInfiltrationHorton returns the first
        /// entry for a subcatchment whatever its model.
        /// </summary>
        public Infiltration addInfiltrationHorton(string subcat, double MaxRate, double MinRate, double Decay, double DryTime, double MaxInf)
        {
            Infiltration inf = new Infiltration(Infiltration.tInfil.Horton, subcat, MaxRate, MinRate, Decay, DryTime, MaxInf);
            infiltrations.Add(inf);
            return inf;
        }

        public Infiltration addInfiltrationGreenAmpt(string subcat, double Suction, double Conduct, double InitDef)
        {
            Infiltration inf = new Infiltration(Infiltration.tInfil.Green_Ampt, subcat, Suction, Conduct, InitDef);
            infiltrations.Add(inf);
            return inf;
        }

        public Infiltration addInfiltrationCurveNumber(string subcat, double CurveNo, double DryTime)
        {
            Infiltration inf = new Infiltration(Infiltration.tInfil.Curve_Number, subcat, CurveNo, DryTime);
            infiltrations.Add(inf);
            return inf;
        }

        /// <summary>
        /// The pollutant, land-use, coverage, buildup and washoff adders only append; getAsInpFile
        /// writes just the headers of those sections.
        /// </summary>
        public Pollulant addPollulant(string Name, string Units, double Crain, double Cgw, double Cii, double Kdecay, Boolean Sflag, string CoPoll, double CoFract)
        {
            Pollulant p = new Pollulant(Name, Units, Crain, Cgw, Cii, Kdecay, Sflag, CoPoll, CoFract);
            pollulants.Add(p);
            return p;
        }

        public Landuse addLanduse(string Name, double SweepInterval, double Availability, double LastSweep)
        {
            Landuse l = new Landuse(Name, SweepInterval, Availability, LastSweep);
            landuses.Add(l);
            return l;
        }

        public Coverage addCoverage(string Subcat, string Landuse, double Percent)
        {
            Coverage c = new Coverage(Subcat, Landuse, Percent);
            coverages.Add(c);
            return c;
        }

        public Buildup addBuildup(string Landuse, string Pollutant, string FuncType, double C1, double C2, double C3, string PerUnit)
        {
            Buildup b = new Buildup(Landuse, Pollutant, FuncType, C1, C2, C3, PerUnit);
            buildups.Add(b);
            return b;
        }

        public Washoff addWashoff(string Landuse, string Pollutant, string FuncType, double C1, double C2, double SweepEffic, double BMPEffic)
        {
            Washoff w = new Washoff(Landuse, Pollutant, FuncType, C1, C2, SweepEffic, BMPEffic);
            washoffs.Add(w);
            return w;
        }

        /// <summary>
        /// N in "j.N" is taken from the count before the junction is appended, so it equals the
        /// junction's 1-based position: the third junction gets "j.3". A repeated ID throws at
        /// nodeNames.Add before nodeTypes or the list changes. retrieveResults relies on these
        /// positions, so junctions must not be reordered or removed after adding.
        /// </summary>
        public Junction addJunction(string ID, double Elev, double Ymax, double Y0, double Ysur, double Apond, string Tag)
        {
            Junction junc = new Junction(ID, Elev, Ymax, Y0, Ysur, Apond);
            junc.Tag = Tag;
            nodeNames.Add(ID, Tag);
            nodeTypes.Add(ID, "j." + (junctions.Count + 1).ToString());
            junctions.Add(junc);
            return junc;
        }

        /// <summary>
        /// Same registration scheme as addJunction with an "o.N" position code; the three outfall
        /// adders differ only in TYPE and, for FIXED, Stage.
        /// </summary>
        public Outfall addOutfallFree(string ID, double Elev, Boolean Gate, string Tag)
        {
            Outfall outf = new Outfall(ID, Elev, "FREE", Gate);
            outf.Tag = Tag;
            nodeNames.Add(ID, Tag);
            nodeTypes.Add(ID, "o." + (outfalls.Count + 1).ToString());
            outfalls.Add(outf);
            return outf;
        }

        public Outfall addOutfallNormal(string ID, double Elev, Boolean Gate, string Tag)
        {
            Outfall outf = new Outfall(ID, Elev, "NORMAL", Gate);
            outf.Tag = Tag;
            nodeNames.Add(ID, Tag);
            nodeTypes.Add(ID, "o." + (outfalls.Count + 1).ToString());
            outfalls.Add(outf);
            return outf;
        }

        public Outfall addOutfallFixed(string ID, double Elev, double Stage, Boolean Gate, string Tag)
        {
            Outfall outf = new Outfall(ID, Elev, "FIXED", Gate);
            outf.Tag = Tag;
            nodeNames.Add(ID, Tag);
            nodeTypes.Add(ID, "o." + (outfalls.Count + 1).ToString());
            outf.Stage = Stage;
            outfalls.Add(outf);
            return outf;
        }

        /// <summary>
        /// Storage nodes go into nodeNames but not nodeTypes, so retrieveResults skips them; the
        /// TABULAR variant leaves Acurve for the caller to set.
        /// </summary>
        public Storage addStorageTabular(string Name, double Elev, double Ymax, double Y0, string Tag)
        {
            Storage stor = new Storage(Name, Elev, Ymax, Y0, "TABULAR");
            stor.Tag = Tag;
            nodeNames.Add(Name, Tag);
            storages.Add(stor);
            return stor;
        }

        public Storage addStorageFunctional(string Name, double Elev, double Ymax, double Y0, double A1, double A2, double A0, double APond, double Fevap, string Tag)
        {
            Storage stor = new Storage(Name, Elev, Ymax, Y0, "FUNCTIONAL");
            stor.A1 = A1;
            stor.A2 = A2;
            stor.A0 = A0;
            stor.Apond = APond;
            stor.Fevap = Fevap;
            stor.Tag = Tag;
            nodeNames.Add(Name, Tag);
            storages.Add(stor);
            return stor;
        }

        /// <summary>
        /// Compares names exactly and case-sensitively and returns null when nothing matches.
        /// </summary>
        public Node findNode(string Name)
        {
            foreach (Junction j in junctions) if (j.Name.Equals(Name)) return j;
            foreach (Outfall o in outfalls) if (o.Name.Equals(Name)) return o;
            foreach (Storage s in storages) if (s.Name.Equals(Name)) return s;
            foreach (Divider d in dividers) if (d.Name.Equals(Name)) return d;
            return null;
        }

        public Subcatchment findSubcatchment(string Name)
        {
            foreach (Subcatchment s in subcatchments) if (s.Name.Equals(Name)) return s;
            return null;
        }

        public Junction findJunction(string Name)
        {
            foreach (Junction j in junctions) if (j.Name.Equals(Name)) return j;
            return null;
        }

        public RainGage findRainGage(string Name)
        {
            foreach (RainGage r in raingages) if (r.name.Equals(Name)) return r;
            return null;
        }

        public XSection findXSection(string LinkName)
        {
            foreach (XSection x in xsections) if (x.link.Equals(LinkName)) return x;
            return null;
        }

        // restituisce l'altezza della sezione circolare del condotto
        public double findHConduit(Conduit c)
        {
            // Only the first cross-section for the conduit is examined: its geom1 is returned when
            // the shape is CIRCULAR, and 0 when it is another shape or when none exists.
            double h = 0;
            foreach (XSection x in xsections)
            {
                if (x.link.Equals(c.Name))
                {
                    if (x.shape.Equals("CIRCULAR")) h = x.geom1;
                    break;
                }
            }
            return h;
        }

        /// <summary>
        /// Returns the first conduit leaving the node in list order; further conduits from the same
        /// node are not reported, and findConduitByEndNode works the same way for the downstream
        /// end.
        /// </summary>
        public Conduit findConduitByStartNode(string Name)
        {
            foreach (Conduit c in conduits) if (c.Node1.Equals(Name)) return c;
            return null;
        }

        public Conduit findConduitByEndNode(string Name)
        {
            foreach (Conduit c in conduits) if (c.Node2.Equals(Name)) return c;
            return null;
        }

        public Pattern findPattern(string Name)
        {
            foreach (Pattern p in patterns) if (p.Name.Equals(Name)) return p;
            return null;
        }

        public Curve findCurve(string Name)
        {
            foreach (Curve c in curves) if (c.Name.Equals(Name)) return c;
            return null;
        }

        public Conduit findConduit(string Name)
        {
            foreach (Conduit c in conduits) if (c.Name.Equals(Name)) return c;
            return null;
        }

        /// <summary>
        /// Matches on the subcatchment name stored in Subcat.
        /// </summary>
        public Subarea findSubArea(string Name)
        {
            foreach (Subarea s in subareas) if (s.Subcat.Equals(Name)) return s;
            return null;
        }

        /// <summary>
        /// Matches on subcatchment only, so a Green-Ampt or Curve Number record is returned as well
        /// when it comes first.
        /// </summary>
        public Infiltration findInfiltrationHorton(string Name)
        {
            foreach (Infiltration i in infiltrations) if (i.Subcat.Equals(Name)) return i;
            return null;
        }

        public Outfall findOutfall(string Name)
        {
            foreach (Outfall o in outfalls) if (o.Name.Equals(Name)) return o;
            return null;
        }

        public Storage findStorage(string Name)
        {
            foreach (Storage s in storages) if (s.Name.Equals(Name)) return s;
            return null;
        }

        public Divider findDivider(string Name)
        {
            foreach (Divider d in dividers) if (d.Name.Equals(Name)) return d;
            return null;
        }

        /// <summary>
        /// Always appends the point, then copies x and y onto the first junction, outfall or
        /// storage node with that name, checked in that order; dividers and unknown names only get
        /// the list entry. import reads coordinates after the node sections so these lookups can
        /// succeed.
        /// </summary>
        public linkPoint addCoord(string Node, double x, double y)
        {
            linkPoint lp = new linkPoint(Node, x, y);
            coords.Add(lp);

            Junction j = findJunction(Node);
            if (j != null) { j.x = x; j.y = y; }
            else
            {
                Outfall o = findOutfall(Node);
                if (o != null) { o.x = x; o.y = y; }
                else
                {
                    Storage s = findStorage(Node);
                    if (s != null) { s.x = x; s.y = y; }
                }
            }
            return lp;
        }

        /// <summary>
        /// Vertices are kept only in the flat list here; getLinkPolyline and import filter them by
        /// link name.
        /// </summary>
        public linkPoint addVertex(string Conduit, double x, double y)
        {
            linkPoint lp = new linkPoint(Conduit, x, y);
            vertices.Add(lp);
            return lp;
        }

        public linkPoint addPoligonVertex(string SubCat, double x, double y)
        {
            linkPoint lp = new linkPoint(SubCat, x, y);
            polygons.Add(lp);
            return lp;
        }

        public linkPoint addSymbolCoords(string Symbol, double x, double y)
        {
            linkPoint lp = new linkPoint(Symbol, x, y);
            symbols.Add(lp);
            return lp;
        }

        public Conduit addConduit(string ID, string Node1, string Node2, double Length, double N, double Z1, double Z2, double Q0, string Tag)
        {
            Conduit cond = new Conduit(ID, Node1, Node2, Length, N, Z1, Z2, Q0);
            cond.Tag = Tag;
            linkNames.Add(ID, Tag);
            conduits.Add(cond);
            return cond;
        }

        public Pump addPump(string ID, string Node1, string Node2, string Curve, Boolean Status, double Startup, double Shutoff, string Tag)
        {
            Pump p = new Pump(ID, Node1, Node2, Curve, Status, Startup, Shutoff);
            p.Tag = Tag;
            linkNames.Add(ID, Tag);
            pumps.Add(p);
            return p;
        }

        /// <summary>
        /// The cross-section adders append without checking for an existing section of the same
        /// link, and findXSection and findHConduit then see only the first one.
        /// </summary>
        public XSection addXSectionCircular(string link, double D)
        {
            XSection xsect = new XSection(link);
            xsect.setCirc(D);
            xsections.Add(xsect);
            return xsect;
        }

        public XSection addXSectionEgg(string link, double D)
        {
            XSection xsect = new XSection(link);
            xsect.setEgg(D);
            xsections.Add(xsect);
            return xsect;
        }

        /// <summary>
        /// B and H reach setRectOpen as (H, B), so geom1 holds the height and geom2 the width; the
        /// closed and trapezoidal adders swap them the same way.
        /// </summary>
        public XSection addXSectionRectangularOpen(string link, double B, double H)
        {
            XSection xsect = new XSection(link);
            xsect.setRectOpen(H, B);
            xsections.Add(xsect);
            return xsect;
        }

        public XSection addXSectionRectangularClosed(string link, double B, double H)
        {
            XSection xsect = new XSection(link);
            xsect.setRectClosed(H, B);
            xsections.Add(xsect);
            return xsect;
        }

        public XSection addXSectionTrapezoidal(string link, double B, double H, double sxSlope, double dxSlope)
        {
            XSection xsect = new XSection(link);
            xsect.setTrapezodal(H, B, sxSlope, dxSlope);
            xsections.Add(xsect);
            return xsect;
        }

        /// <summary>
        /// Generic form used by import: the shape text is stored as read and barrels keeps its
        /// default of 1.
        /// </summary>
        public XSection addXSection(string link, string shape, double geom1, double geom2, double geom3, double geom4)
        {
            XSection xsect = new XSection(link);
            xsect.shape = shape;
            xsect.geom1 = geom1;
            xsect.geom2 = geom2;
            xsect.geom3 = geom3;
            xsect.geom4 = geom4;
            xsections.Add(xsect);
            return xsect;
        }

        private string toBool(Boolean value)
        {
            if (value) return "YES";
            else return "NO";
        }
    
        /// <summary>
        /// Reads a 4-byte length and then that many characters; the reader built by loadOutput
        /// decodes UTF-8, so the length equals the byte count only for single-byte characters.
        /// </summary>
        private static string getStringFromBin(BinaryReader reader)
        {
            int n = reader.ReadInt32();
            return getStringFromBin(reader, n);
        }
        private static string getStringFromBin(BinaryReader reader, int n)
        {
            char[] chs = reader.ReadChars(n);
            return new string(chs);
        }
        private double UCF(int u)
        {
            return 0;
        }
        
        /// <summary>
        /// Reads a complete binary result stream and returns the engine's error code. Nperiods and
        /// the error code are read first from the tail, starting 12 bytes before the end, because
        /// loadOutputOpen sizes its arrays by Nperiods. A positive code returns at once; otherwise
        /// header, every period and closing block are read in turn, and any part reporting failure
        /// closes the reader and throws. Closing the reader also closes sInput.
        /// </summary>
        public int loadOutput(Stream sInput)
        {   
            BinaryReader reader = new BinaryReader(sInput);
          
            // posizionamento sul fondo del file binario per determinare numero timesteps e codice errore
            sInput.Seek(-12, SeekOrigin.End);
            Nperiods = reader.ReadInt32();
            errorCode = reader.ReadInt32();
            if (errorCode > 0) return errorCode;
         
            // lettura del file binario
            sInput.Seek(0, SeekOrigin.Begin);
            if (!loadOutputOpen(reader))
            {
                reader.Close();
                throw new Exception("impossibile leggere i risultati di SWMM");
            }

            // Periods are numbered from 1 for loadOutputStep, which stores into index N - 1.
            for (int i = 0; i < Nperiods; i++)
            {
                if (!loadOutputStep(reader, i+1))
                {
                    reader.Close();
                    throw new Exception("impossibile leggere i risultati di SWMM");
                }
            }
            if (!loadOutputEnd(reader))
            {
                reader.Close();
                throw new Exception("impossibile leggere i risultati di SWMM");
            }
            reader.Close();
            // loadOutputEnd has just reread errorCode, so this test uses the copy from the closing
            // block; retrieveResults runs only when it is zero, and a negative code is still
            // returned.
            if (errorCode == 0) retrieveResults();
            return errorCode;
        }
        
        /// <summary>
        /// Parses the header in file order and allocates the result arrays, so Nperiods must
        /// already be set. Each input-variable block starts with a count that must equal the
        /// expected one, or the method returns false; when the count matches, that block's values
        /// are read only if the individual codes also match InputDataType. The link count word is
        /// read even when links is 0.
        /// </summary>
        public bool loadOutputOpen(BinaryReader reader)
        {
            // leggo l'id program
            magic = reader.ReadInt32();
  
            // leggo la versione
            version = reader.ReadInt32();
      
            // leggo l'unità di misura (CFS LPS)
            flows = reader.ReadInt32();
           
            // leggo il numero di subacini
            subc = reader.ReadInt32();
       
            // leggo il numero di nodi
            nodes = reader.ReadInt32();
            
            // leggo il numero di link
            links = reader.ReadInt32();
            
            // leggo i numero di inquinanti
            poll = reader.ReadInt32();


            // dalla seconda versione di swwm Return,InFlow e PondedVolume Aggiunti per i Subcatchments
            NsubcatchResults = 8 + poll;

            // dalla seconda versione di swwm Total_Inflow Aggiunto per i Nodes
            NnodeResults = 6 + poll;

            // Per-object value counts are 8, 6 and 5 plus one per pollutant; with two pollutants a
            // subcatchment has 10 values per period.
            NlinkResults = 5 + poll;

            // Every period is allocated at once, so memory grows with Nperiods × objects ×
            // variables; 1000 periods of 500 nodes with 7 values each is 3.5 million floats.
            subcResultData = new float[Nperiods, subc, NsubcatchResults];
            nodesResultData = new float[Nperiods, nodes, NnodeResults];
            linksResultData = new float[Nperiods, links, NlinkResults];
            sysResultData = new float[Nperiods, MAX_SYS_RESULTS];

            // dalla terza release di SWMM anche i nomi dei subcatchment sono salvati nel file di output
            // carico i nomi dei subcatchment
            if (subc > 0)
            {
                // IDs are length-prefixed strings stored in the order the engine indexes its
                // objects; retrieveResults and the result arrays rely on that order.
                subcIDs = new string[subc];
                subcData = new float[subc];
                for (int i = 1; i <= subc; i++)
                    subcIDs[i - 1] = getStringFromBin(reader);
            }

            // carico i nomi dei nodi
            if (nodes > 0)
            {

                nodesIDs = new string[nodes];
                nodesData = new float[nodes, 3];
                for (int i = 1; i <= nodes; i++)
                    nodesIDs[i - 1] = getStringFromBin(reader);
            }
            if (links > 0)
            {
                linksIDs = new string[links];
                linksData = new float[links, 5];
                for (int i = 1; i <= links; i++)
                    linksIDs[i - 1] = getStringFromBin(reader);
            }

            // carico i nomi degli inquinanti
            if (poll > 0)
            {
                pollIDs = new string[poll];
                pollData = new float[poll, 3];
                for (int i = 1; i <= poll; i++)
                    pollIDs[i - 1] = getStringFromBin(reader);
            }

            // carico i codici di tipo delle variabili
            if (subc > 0)
            {
                // Subcatchments carry one input variable, and its code must be INPUT_AREA (1) for
                // the areas to be read.
                k[0] = reader.ReadInt32();
                if (k[0] == 1)
                {
                    k[1] = reader.ReadInt32();
                    if (k[1] == (Int32)InputDataType.INPUT_AREA)
                    {
                        for (int i = 1; i <= subc; i++)
                            subcData[i - 1] = reader.ReadSingle();
                    }
                }
                else
                    return false;
            }
            if (nodes > 0)
            {
                // Nodes carry three variables, type code, invert and max depth (codes 0, 2, 3);
                // the integer type code is kept in a float slot.
                k[0] = reader.ReadInt32();
                if (k[0] == 3)
                {
                    k[1] = reader.ReadInt32();
                    k[2] = reader.ReadInt32();
                    k[3] = reader.ReadInt32();
                    if (k[1] == (Int32)InputDataType.INPUT_TYPE_CODE && k[2] == (Int32)InputDataType.INPUT_INVERT && k[3] == (Int32)InputDataType.INPUT_MAX_DEPTH)
                    {
                        for (int i = 1; i <= nodes; i++)
                        {
                            nodesData[i - 1, 0] = reader.ReadInt32();
                            nodesData[i - 1, 1] = reader.ReadSingle();
                            nodesData[i - 1, 2] = reader.ReadSingle();
                        }
                    }
                }
                else
                    return false;
            }

            // Read input data for each link
            k[0] = reader.ReadInt32();
            // Five link variables are expected: type code, two offsets, max depth and length,
            // codes 0, 4, 4, 3, 5.
            if (k[0] == 5)
            {
                k[1] = reader.ReadInt32();
                k[2] = reader.ReadInt32();
                k[3] = reader.ReadInt32();
                k[4] = reader.ReadInt32();
                k[5] = reader.ReadInt32();
                if (k[1] == (Int32)InputDataType.INPUT_TYPE_CODE && k[2] == (Int32)InputDataType.INPUT_OFFSET && k[3] == (Int32)InputDataType.INPUT_OFFSET && k[4] == (Int32)InputDataType.INPUT_MAX_DEPTH && k[5] == (Int32)InputDataType.INPUT_LENGTH)
                {
                    for (int i = 1; i <= links; i++)
                    {
                        linksData[i - 1, 0] = reader.ReadInt32();
                        linksData[i - 1, 1] = reader.ReadSingle();
                        linksData[i - 1, 2] = reader.ReadSingle();
                        linksData[i - 1, 3] = reader.ReadSingle();
                        linksData[i - 1, 4] = reader.ReadSingle();
                    }
                }
            }
            else
                return false;

            // Skip over saved pollutant concentrations
            k[0] = reader.ReadInt32();
            // Nine leading integers land only in the scratch buffer before one integer per
            // pollutant goes to pollData column 0; the next two blocks follow the same pattern
            // with seven and six leading integers.
            k[1] = reader.ReadInt32();
            k[2] = reader.ReadInt32();
            k[3] = reader.ReadInt32();
            k[4] = reader.ReadInt32();
            k[5] = reader.ReadInt32();
            k[6] = reader.ReadInt32();
            k[7] = reader.ReadInt32();
            k[8] = reader.ReadInt32();
            for (int i = 1; i <= poll; i++)
                pollData[i - 1, 0] = reader.ReadInt32();

            k[0] = reader.ReadInt32();
            k[1] = reader.ReadInt32();
            k[2] = reader.ReadInt32();
            k[3] = reader.ReadInt32();
            k[4] = reader.ReadInt32();
            k[5] = reader.ReadInt32();
            k[6] = reader.ReadInt32();
            for (int i = 1; i <= poll; i++)
                pollData[i - 1, 1] = reader.ReadInt32();

            k[0] = reader.ReadInt32();
            k[1] = reader.ReadInt32();
            k[2] = reader.ReadInt32();
            k[3] = reader.ReadInt32();
            k[4] = reader.ReadInt32();
            k[5] = reader.ReadInt32();
            for (int i = 1; i <= poll; i++)
                pollData[i - 1, 2] = reader.ReadInt32();

            // legge i dati del sistema
            k[0] = reader.ReadInt32();
            // The system block count must equal MAX_SYS_RESULTS; any other value rejects the file.
            if (k[0] == MAX_SYS_RESULTS)
            {
                for (int i = 1; i <= MAX_SYS_RESULTS; i++)
                    sysData[i - 1] = reader.ReadInt32();
            }
            else
                return false;

            // A double and an Int32 close the header, and the first period record begins right
            // after them.
            zStep = reader.ReadDouble();
            reportStep = reader.ReadInt32();

            return true;
        }

        // esegue la lettura di uno step di simulazione. Per ognuno i risultati della simulazione subito dopo per 
        // subacini, nodi, link, sistema
        public bool loadOutputStep(BinaryReader reader, int N)
        {
            // Each period record is a double followed by floats in fixed order: all subcatchment
            // values, then nodes, then links, then the 14 system values. With 2 subcatchments, 3
            // nodes, 2 links and no pollutants that is 8 + 4 × (16 + 18 + 10 + 14) = 240 bytes.
            // The leading double is read but not stored, and a stream that ends early raises
            // EndOfStreamException from the reader.
            double days = reader.ReadDouble();
            for (int j = 1; j <= subc; j++)
            {
                for (int k = 1; k <= NsubcatchResults; k++)
                {
                    subcResultData[N - 1, j - 1, k - 1] = reader.ReadSingle();
                }
            }
            for (int j = 1; j <= nodes; j++)
            {
                for (int k = 1; k <= NnodeResults; k++)
                    nodesResultData[N - 1, j - 1, k - 1] = reader.ReadSingle();
            }
            for (int j = 1; j <= links; j++)
            {
                for (int k = 1; k <= NlinkResults; k++)
                {
                    linksResultData[N - 1, j - 1, k - 1] = reader.ReadSingle();
                }
            }
            for (int j = 1; j <= MAX_SYS_RESULTS; j++)
            {
                sysResultData[N - 1, j - 1] = reader.ReadSingle();
            }

            return true;
        }

        // esegue la lettura dell'other marker
        public bool loadOutputEnd(BinaryReader reader)
        {
            // Read closing ID tag and check it
            int c = reader.ReadInt32();
            // Reads the six closing integers; Nperiods and errorCode are overwritten with the
            // copies stored here, which loadOutput then tests, and the other values only advance
            // the stream.
            int i = reader.ReadInt32();
            int j = reader.ReadInt32();

            Nperiods = reader.ReadInt32();
            errorCode = reader.ReadInt32();
            int m = reader.ReadInt32();

            return true;
        }

        // restituisce il valore con la conversione per le funzioni di simulazione
        public double getConvSimulMC_SEC(double value)
        {
            /* LPS */
            double a = value;
            // In an LPS project the raw value is divided by 1000, so 250 becomes 0.25; any other
            // unit returns it unchanged.
            if (options.FLOW_UNITS.Equals("LPS")) return (a = value / 1000.0);
            else return a; /* CMS */
        }

        // restituisce il valore con la conversione per le funzioni di simulazione
        public double getConvSimulLPS(double value)
        {
            double a = value;
            // Returns the value unchanged in both branches.
            if (options.FLOW_UNITS.Equals("LPS")) return (a = value); /* LPS */
            else return a; /* CMS */
        }

        // restituisce il valore con la conversione per le funzioni di simulazione
        public double getConvSimulCM(double value)
        {
            double a = value;
            // Multiplies by 100 when options.isSI() is true, so a depth of 0.35 becomes 35; US
            // projects pass the value through.
            if (options.isSI()) a *= 100;
            return a;
        }

        // restituisce il valore con la conversione per le funzioni di simulazione
        public double getConvSimulM(double value)
        {
            // This helper and the three after it return their input unchanged; getConvSimulM_SEC
            // is the one retrieveResults uses for link velocity.
            double a = value;
            return a;
        }

        // restituisce il valore con la conversione per le funzioni di simulazione
        public double getConvSimulMQ(double value)
        {
            double a = value;
            return a;
        }

        // restituisce il valore con la conversione per le funzioni di simulazione
        public double getConvSimulMC(double value)
        {
            double a = value;
            return a;
        }

        // restituisce il valore con la conversione per le funzioni di simulazione
        public double getConvSimulM_SEC(double value)
        {
            double a = value;
            return a;
        }


        /// <summary>
        /// Builds the text of an input file as one string per line, section by section, with a
        /// blank line after each. Options, subcatchment, subarea, infiltration and time-series
        /// numbers use the invariant culture so the decimal separator is always a point; most other
        /// sections format through ExtConvert.ToString. Sections whose records are not written
        /// still get their header lines.
        /// </summary>
        public string[] getAsInpFile()
        {
            
            List<string> lines = new List<string>();
            lines.Add("[TITLE]");
            lines.Add(";;Project Title/Notes");
            lines.Add(title);
            lines.Add("");

            lines.Add("[OPTIONS]");
            lines.Add(";;Option\t\t\tValue");
            lines.Add("FLOW_UNITS\t\t\t" + options.FLOW_UNITS);
            lines.Add("INFILTRATION\t\t\t" + options.INFILTRATION);
            lines.Add("FLOW_ROUTING\t\t\t" + options.FLOW_ROUTING);
            // Only the date part of each DateTime is written; the times come from the separate
            // text fields.
            lines.Add("START_DATE\t\t\t" + options.START_DATE.ToString("MM/dd/yyyy"));
            lines.Add("START_TIME\t\t\t" + options.START_TIME);
            lines.Add("END_DATE\t\t\t" + options.END_DATE.ToString("MM/dd/yyyy"));
            lines.Add("END_TIME\t\t\t" + options.END_TIME);
            lines.Add("REPORT_START_DATE\t\t\t" + options.REPORT_START_DATE.ToString("MM/dd/yyyy"));
            lines.Add("REPORT_START_TIME\t\t\t" + options.REPORT_START_TIME);
            lines.Add("SWEEP_START\t\t\t" + options.SWEEP_START);
            lines.Add("SWEEP_END\t\t\t" + options.SWEEP_END);
            lines.Add("DRY_DAYS\t\t\t" + options.DRY_DAYS.ToString());
            lines.Add("REPORT_STEP\t\t\t" + options.REPORT_STEP);
            lines.Add("WET_STEP\t\t\t" + options.WET_STEP);
            lines.Add("DRY_STEP\t\t\t" + options.DRY_STEP);
            lines.Add("ROUTING_STEP\t\t\t" + options.ROUTING_STEP);
            // Booleans are written as YES or NO through toBool.
            lines.Add("ALLOW_PONDING\t\t\t" + toBool(options.ALLOW_PONDING));
            lines.Add("INERTIAL_DAMPING\t\t\t" + options.INERTIAL_DAMPING);
            lines.Add("VARIABLE_STEP\t\t\t" + options.VARIABLE_STEP.ToString(CultureInfo.InvariantCulture));
            lines.Add("LENGTHENING_STEP\t\t\t" + options.LENGTHENING_STEP.ToString());
            lines.Add("MIN_SURFAREA\t\t\t" + options.MIN_SURFAREA.ToString(CultureInfo.InvariantCulture));
            lines.Add("NORMAL_FLOW_LIMITED\t\t\t" + options.NORMAL_FLOW_LIMITED.ToString());
            lines.Add("SKIP_STEADY_STATE\t\t\t" + toBool(options.SKIP_STEADY_STATE));
            lines.Add("FORCE_MAIN_EQUATION\t\t\t" + options.FORCE_MAIN_EQUATION.ToString());
            lines.Add("LINK_OFFSETS\t\t\t" + options.LINK_OFFSETS);
            lines.Add("MIN_SLOPE\t\t\t" + options.MIN_SLOPE.ToString(CultureInfo.InvariantCulture));
            lines.Add("");


            lines.Add("[EVAPORATION]");
            lines.Add(";;Data Source    Parameters");
            lines.Add(";;-------------- ----------------");
            // The evaporation section is written with these fixed values.
            lines.Add("CONSTANT\t\t\t0.0");
            lines.Add("DRY_ONLY\t\t\tNO");

            lines.Add("");


            lines.Add("[RAINGAGES]");
            lines.Add(";;Name Format    Interval SCF      Source");
            lines.Add(";; ---------------------------------------------");
            // Gauges with neither a time series nor a file name produce no line. SCF uses "0.##",
            // so 1.0 is written as 1 and 0.955 as 0.96.
            for (int i = 1; i <= raingages.Count; i++)
            {
                if (!raingages[i - 1].Tseries.Equals(""))
                    lines.Add(raingages[i - 1].name + "\t" + raingages[i - 1].form + "\t" + raingages[i - 1].Intvl + "\t" + raingages[i - 1].SCF.ToString("0.##",CultureInfo.InvariantCulture) + "\t" + "TIMESERIES\t" + raingages[i - 1].Tseries);
                else if (!raingages[i - 1].Fname.Equals(""))
                    lines.Add(raingages[i - 1].name + "\t" + raingages[i - 1].form + "\t" + raingages[i - 1].Intvl + "\t" + raingages[i - 1].SCF.ToString("0.##",CultureInfo.InvariantCulture) + "\t" + "FILE\t" + raingages[i - 1].Fname + "\t" + raingages[i - 1].Sta + "\t" + raingages[i - 1].Units + "\t");
            }

            lines.Add("");


            lines.Add("[SUBCATCHMENTS]");
            lines.Add(";Name\t\tRainGage\t\tOutlet\t\tArea\t\t%Imperv\t\tWidth\t\tSlope\t\tClenght");
            lines.Add(";;-------------- ---------------- ---------------- -------- -------- -------- -------- -------- ----------------");
            foreach (Subcatchment sub in subcatchments)
            {
                // Each value is rounded to at most two decimals by "0.##": an area of 1.234 is
                // written as 1.23 and 2.0 as 2.
                lines.Add(sub.Name + "\t\t\t" + sub.Rgage + "\t\t\t\t" + sub.OutID + "\t\t\t" + sub.Area.ToString("0.##",CultureInfo.InvariantCulture) + "\t\t\t" + sub.Imperv.ToString("0.##",CultureInfo.InvariantCulture) + "\t\t\t" + sub.Width.ToString("0.##",CultureInfo.InvariantCulture) + "\t\t\t" + sub.Slope.ToString("0.##",CultureInfo.InvariantCulture) + "\t\t\t" + sub.Clength.ToString("0.##",CultureInfo.InvariantCulture));
            }

            lines.Add("");

            lines.Add("[SUBAREAS]");
            lines.Add(";Subcatchment\tN-Imperv\tN-Perv\tS-Imperv\tS-Perv\tPctZero\tRouteTo");
            lines.Add(";;-------------- ---------- ---------- ---------- ---------- ---------- ---------- ----------");
            foreach (Subarea sub in subareas)
            {
                // Nimp keeps up to six decimals and the other values four, so small roughness
                // values such as 0.0125 survive the round trip.
                lines.Add(sub.Subcat + "\t" + sub.Nimp.ToString("0.######",CultureInfo.InvariantCulture) + "\t" + sub.Nperv.ToString("0.####",CultureInfo.InvariantCulture) + "\t" + sub.Simp.ToString("0.####",CultureInfo.InvariantCulture) + "\t" + sub.Sperv.ToString("0.####",CultureInfo.InvariantCulture) + "\t" + sub.Zero.ToString("0.####",CultureInfo.InvariantCulture) + "\t" + sub.RouteTo);
            }


            lines.Add("");

            lines.Add("[INFILTRATION]");
            lines.Add(";;Subcatchment\tMaxRate\tMinRate\tDecay\tDryTime\tMaxInfil");
            lines.Add(";;-------------- ---------- ---------- ---------- ---------- ----------");
            foreach (Infiltration inf in infiltrations)
            {
                // Only Horton records are written, matching the Horton column header above.
                if (inf.tinfil == Infiltration.tInfil.Horton)
                {
                    lines.Add(inf.Subcat + "\t" + inf.MaxRate.ToString("0.##",CultureInfo.InvariantCulture) + "\t" + inf.MinRate.ToString("0.##",CultureInfo.InvariantCulture) + "\t" + inf.Decay.ToString("0.##",CultureInfo.InvariantCulture) + "\t" + inf.DryTime.ToString("0.##",CultureInfo.InvariantCulture) + "\t" + inf.MaxInf.ToString("0.##",CultureInfo.InvariantCulture));
                }
            }


            lines.Add("");

            lines.Add("[JUNCTIONS]");
            lines.Add(";;Name           Elevation  MaxDepth   InitDepth  SurDepth   Aponded");
            lines.Add(";;-------------- ---------- ---------- ---------- ---------- ----------");
            // Each junction line holds name, elevation with four decimals, Ymax and Y0; Ysur and
            // Apond are not written.
            foreach (Junction junc in junctions)
            { lines.Add(junc.Name + "\t" + ExtConvert.ToString(junc.Elev, 4) + "\t" + ExtConvert.ToString(junc.Ymax) + "\t" + ExtConvert.ToString(junc.Y0)); }

            lines.Add("");


            lines.Add("[OUTFALLS]");
            lines.Add(";;Name           Elevation  Type       Stage Data       Gated    Route To");
            lines.Add(";;-------------- ---------- ---------- ---------------- -------- ----------------");
            foreach (Outfall outf in outfalls)
            {
                // FREE and NORMAL outfalls are written without a stage value and FIXED ones with
                // Stage before the gate flag; any other TYPE produces no line.
                if (outf.TYPE.Equals("FREE") || outf.TYPE.Equals("NORMAL"))
                    lines.Add(outf.Name + "\t" + ExtConvert.ToString(outf.Elev) + "\t" + outf.TYPE + "\t" + (outf.Gate ? "YES" : "NO"));
                else if (outf.TYPE.Equals("FIXED"))
                    lines.Add(outf.Name + "\t" + ExtConvert.ToString(outf.Elev) + "\t" + outf.TYPE + "\t" + ExtConvert.ToString(outf.Stage) + "\t" + (outf.Gate ? "YES" : "NO"));
            }

            lines.Add("");

            lines.Add("[STORAGE]");
            lines.Add(";;     Invert    Max.     Init.    Shape Shape                      Ponded Evap.");
            lines.Add(";;Name Elev.    Depth    Depth    Curve  Parameters                 Area Frac.");
            lines.Add(";;------------------------------------------------------------------------------------------------");
            foreach (Storage stor in storages)
            {
                // FUNCTIONAL storage is written with its three coefficients and ponded area; any
                // other type is written with the Acurve name in place of the coefficients.
                if (stor.TYPE.Equals("FUNCTIONAL"))
                    lines.Add(stor.Name + "\t" + ExtConvert.ToString(stor.Elev) + "\t" + ExtConvert.ToString(stor.Ymax) + "\t" + ExtConvert.ToString(stor.Y0) + "\t" + stor.TYPE + "\t" + ExtConvert.ToString(stor.A1) + "\t" + ExtConvert.ToString(stor.A2) + "\t" + ExtConvert.ToString(stor.A0) + "\t" + ExtConvert.ToString(stor.Apond));
                else
                    lines.Add(stor.Name + "\t" + ExtConvert.ToString(stor.Elev) + "\t" + ExtConvert.ToString(stor.Ymax) + "\t" + ExtConvert.ToString(stor.Y0) + "\t" + stor.TYPE + "\t" + stor.Acurve + "\t" + ExtConvert.ToString(stor.Apond));
            }

            lines.Add("");

            lines.Add("[CONDUITS]");
            lines.Add(";\tInlet\tOutlet\t\tManning\tInlet\tOutlet\tInit");
            lines.Add(";Name\tNode\tNode\tLength\tN\tHeight\tHeight\tFlow");
            foreach (Conduit cond in conduits)
            {
                // Manning's N keeps four decimals through the second ExtConvert argument; the
                // other columns use its default.
                lines.Add(cond.Name + "\t" + cond.Node1 + "\t" + cond.Node2 + "\t" + ExtConvert.ToString(cond.Length) + "\t" + ExtConvert.ToString(cond.N, 4) + "\t" + ExtConvert.ToString(cond.Z1) + "\t" + ExtConvert.ToString(cond.Z2) + "\t" + ExtConvert.ToString(cond.Q0));
            }


            lines.Add("");

            lines.Add("[PUMPS]");
            lines.Add(";;       Inlet   Outlet  Pump    Initial");
            lines.Add(";;Name   Node    Node    Curve   Status");
            lines.Add(";;---------------------------------------------------------------------------");
            foreach (Pump p in pumps)
            {
                lines.Add(p.Name + "\t" + p.Node1 + "\t" + p.Node2 + "\t" + p.Pcurve + "\t" + (p.Status ? "ON" : "OFF"));
            }

            lines.Add("");

            lines.Add("[XSECTIONS]");
            lines.Add(";;Link           Shape        Geom1            Geom2      Geom3      Geom4      Barrels    Culvert");
            lines.Add(";;-------------- ------------ ---------------- ---------- ---------- ---------- ---------- ----------");
            // Barrels and culvert values are not written, so each line ends after geom4.
            foreach (XSection xsect in xsections)
            {
                lines.Add(xsect.link + "\t" + xsect.shape + "\t" + ExtConvert.ToString(xsect.geom1) + "\t" + ExtConvert.ToString(xsect.geom2) + "\t" + ExtConvert.ToString(xsect.geom3) + "\t" + ExtConvert.ToString(xsect.geom4));
            }

            lines.Add("");

            lines.Add("[CONTROLS]");

            // Control lines are written back as key plus text, reproducing what the Control
            // constructor split apart.
            foreach (Control C in controls)
            {
                lines.Add(C.getText());
            }

            lines.Add("");

            lines.Add("[DWF]");
            lines.Add(";;                                  Average    Time");
            lines.Add(";;Node             Parameter        Value      Patterns");
            lines.Add(";; -------------------------------------------------");
            foreach (DWF d in dwfs)
            {
                // All four pattern slots are written even when empty, which leaves trailing tabs.
                lines.Add(d.Node + "\t" + d.Constituen + "\t" + ExtConvert.ToString(d.Baseline) + "\t" + d.Patters[0] + "\t" + d.Patters[1] + "\t" + d.Patters[2] + "\t" + d.Patters[3]);
            }

            lines.Add("");

            lines.Add("[CURVES]");
            lines.Add(";; Name Type       X - Value    Y - Value");
            lines.Add(";; -------------------------------------------------");
            foreach (Curve cur in curves)
            {
                // The first point of each curve carries the curve TYPE; later points leave that
                // column blank with tabs, so the type appears once per curve.
                for (int i = 1; i <= cur.points.Count; i++)
                {
                    if (i == 1)
                        lines.Add(cur.Name + "\t" + cur.TYPE + "\t" + ExtConvert.ToString(cur.points[i - 1].x) + "\t" + ExtConvert.ToString(cur.points[i - 1].y));
                    else
                        lines.Add(cur.Name + "\t\t\t" + ExtConvert.ToString(cur.points[i - 1].x) + "\t" + ExtConvert.ToString(cur.points[i - 1].y));
                }
            }



            lines.Add("");

            lines.Add("[PATTERNS]");
            lines.Add(";; Name             Type       Multipliers");
            lines.Add(";; -------------------------------------------------");
            foreach (Pattern pat in patterns)
            {
                // Multipliers are written six per row using integer division of the count: 24
                // values give 4 rows, 7 values give 1 row, and values past the last full group of
                // six are not written. Only the first row carries the pattern TYPE.
                for (int i = 1; i <= pat.Multiplier.Count / 6; i++)
                {
                    string tipo = pat.TYPE;
                    if (i > 1) tipo = "\t";
                    int b = (i - 1) * 6;
                    lines.Add(pat.Name + "\t" + tipo + "\t" + ExtConvert.ToString(pat.Multiplier[b]) + "\t" + ExtConvert.ToString(pat.Multiplier[b + 1]) + "\t" + ExtConvert.ToString(pat.Multiplier[b + 2]) + "\t" + ExtConvert.ToString(pat.Multiplier[b + 3]) + "\t" + ExtConvert.ToString(pat.Multiplier[b + 4]) + "\t" + ExtConvert.ToString(pat.Multiplier[b + 5]));
                }
            }

            lines.Add("");

            // The pollutant through washoff sections get only their header lines here.
            lines.Add("[POLLUTANTS]");
            lines.Add(";;Name           Units  Crain      Cgw        Crdii      Kdecay     SnowOnly   Co-Pollutant     Co-Frac    Cdwf       Cinit");
            lines.Add(";;-------------- ------ ---------- ---------- ---------- ---------- ---------- ---------------- ---------- ---------- ----------");


            lines.Add("");

            lines.Add("[LANDUSES]");
            lines.Add(";;               Sweeping   Fraction   Last");
            lines.Add(";;Name           Interval   Available  Swept");
            lines.Add(";;-------------- ---------- ---------- ----------");


            lines.Add("");

            lines.Add("[COVERAGES]");
            lines.Add(";;Subcatchment   Land Use         Percent");
            lines.Add(";;-------------- ---------------- ----------");


            lines.Add("");

            lines.Add("[LOADINGS]");
            lines.Add(";;Subcatchment   Pollutant        Buildup");
            lines.Add(";;-------------- ---------------- ----------");


            lines.Add("");

            lines.Add("[BUILDUP]");
            lines.Add(";;Land Use       Pollutant        Function   Coeff1     Coeff2     Coeff3     Per Unit");
            lines.Add(";;-------------- ---------------- ---------- ---------- ---------- ---------- ----------");


            lines.Add("");

            lines.Add("[WASHOFF]");
            lines.Add(";;Land Use       Pollutant        Function   Coeff1     Coeff2     SweepRmvl  BmpRmvl");
            lines.Add(";;-------------- ---------------- ---------- ---------- ---------- ---------- ----------");

            lines.Add("");


            lines.Add("[TIMESERIES]");
            lines.Add(";Name\tDate\tTime\tValue");
            lines.Add(";;-------------- ---------- ---------- ----------");

            lines.Add(";RAINFALL");
            // Entries with an empty Date are written with an empty date column so the time lands
            // in the third field; values keep at most two decimals.
            foreach (TimeSerie ts in timeseries)
            {
                if (ts.Date.Equals(""))
                    lines.Add(ts.Name + "\t\t\t" + ts.Time + "\t" + ts.Value.ToString("0.##",CultureInfo.InvariantCulture));
                else
                    lines.Add(ts.Name + "\t" + ts.Date + "\t" + ts.Time + "\t" + ts.Value.ToString("0.##",CultureInfo.InvariantCulture));

            }
            lines.Add("");

            lines.Add("[REPORT]");
            lines.Add(";;Reporting Options");
            // Results for all subcatchments, nodes and links are requested.
            lines.Add("SUBCATCHMENT\tALL");
            lines.Add("NODES\tALL");
            lines.Add("LINKS\tALL");


            lines.Add("");

            lines.Add("[TAGS]");
            // Tags are written for junctions, conduits and subcatchments only, and only when
            // non-empty.
            foreach (Junction n in junctions)
                if (!n.Tag.Equals("")) lines.Add("Node\t" + n.Name + "\t" + n.Tag);
            foreach (Conduit c in conduits)
                if (!c.Tag.Equals("")) lines.Add("Link\t" + c.Name + "\t" + c.Tag);
            foreach (Subcatchment s in subcatchments)
                if (!s.Tag.Equals("")) lines.Add("Subcatch\t" + s.Name + "\t" + s.Tag);

            lines.Add("");

            lines.Add("[MAPS]");
            // DIMENSIONS is written only when bLimits is true, and the Units line only when Units
            // is non-empty.
            if (backdrop.bLimits)
            {
                lines.Add("DIMENSIONS\t" + ExtConvert.ToString(backdrop.xmin, 3) + "\t" + ExtConvert.ToString(backdrop.ymin, 3) + "\t" + ExtConvert.ToString(backdrop.xmax, 3) + "\t" + ExtConvert.ToString(backdrop.ymax, 3));
                if (!backdrop.Units.Equals("")) lines.Add("Units\t" + backdrop.Units);
            }
            lines.Add("");

            lines.Add("[COORDINATES]");                                                                                        
            lines.Add(";;Node           X-Coord            Y-Coord");
            lines.Add(";;-------------- ------------------ ------------------");
            // Coordinates, vertices, polygons and symbols all keep three decimals.
            foreach (linkPoint c in coords)
                lines.Add(c.Name + "\t" + ExtConvert.ToString(c.x,3) + "\t" + ExtConvert.ToString(c.y,3));

            lines.Add("");

            lines.Add("[VERTICES]");
            lines.Add(";;Link           X-Coord            Y-Coord");
            lines.Add(";;-------------- ------------------ ------------------");
            foreach (linkPoint v in vertices)
                lines.Add(v.Name + "\t" + ExtConvert.ToString(v.x, 3) + "\t" + ExtConvert.ToString(v.y, 3));

            lines.Add("");

            lines.Add("[Polygons]");
            lines.Add(";;Subcatchment   X-Coord            Y-Coord");
            lines.Add(";;-------------- ------------------ ------------------");
            foreach (linkPoint v in polygons)
                lines.Add(v.Name + "\t" + ExtConvert.ToString(v.x, 3) + "\t" + ExtConvert.ToString(v.y, 3));

            lines.Add("");

            lines.Add("[SYMBOLS]");
            lines.Add(";;Gage           X-Coord            Y-Coord");
            lines.Add(";;-------------- ------------------ ------------------");
            foreach (linkPoint v in symbols)
                lines.Add(v.Name + "\t" + ExtConvert.ToString(v.x, 3) + "\t" + ExtConvert.ToString(v.y, 3));
            lines.Add("");

            return lines.ToArray();
        }
        /// <summary>
        /// Parses input-file lines into the model and returns the messages collected while reading
        /// [OPTIONS]. Sections are read in an order that lets later ones use earlier results:
        /// polygons before subcatchments, vertices before conduits and pumps, all node sections
        /// before coordinates. In every section but OPTIONS, the first row that throws ends that
        /// section and later rows are skipped without a message. Lists are not cleared first, so a
        /// second import meets IDs already in the dictionaries and those rows throw.
        /// </summary>
        public string[] import(string[] lines)
        {
            List<string> LOG = new List<string>();

            char[] separator = new char[] { ' ', '\t' };

            title = "";
            List<string> tmp = new List<string>();
            foreach (string l in lines)
            {
                string line = l;
                // Only lines whose very first character is ';' are dropped here; a line with
                // spaces before ';' is cut below and survives as whitespace.
                if (line.Equals("")) continue;
                if (line.StartsWith(";")) continue;

                // Cutting at the first ';' also truncates any value that itself contains a
                // semicolon.
                int iComm = line.IndexOf(';');
                if (iComm >= 0)
                    line = line.Substring(0, iComm);

                tmp.Add(line);             
            }
            lines = tmp.ToArray();

            // leggo la sezione TITLE
            DataTable dtTITLE = IniFile.loadSection(lines, "TITLE", new string[] { "Notes" }, separator);
            // Every row's Notes value is appended to title with nothing between rows; the first
            // row whose value fails the string cast stops the loop.
            if (dtTITLE != null)
            {
                foreach (DataRow row in dtTITLE.Rows)
                {
                    try
                    {
                        title += (String)row["Notes"];
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }
    
            // leggo la sezione BACKDROP
            DataTable dtBACKDROP = IniFile.loadSection(lines, "BACKDROP", new string[] { "Var", "Value1", "Value2", "Value3", "Value4" }, separator);
            // DIMENSIONS fills the four limits and sets bLimits, while UNITS, FILE and OFFSET fill
            // the other fields; keys are compared in upper case, so their case in the file does
            // not matter.
            if (dtBACKDROP != null)
            {
                foreach (DataRow row in dtBACKDROP.Rows)
                {
                    try
                    {
                        string op = (String)row["Var"];
                        if (op.ToUpper().Equals("DIMENSIONS"))
                        {
                            backdrop.xmin = ExtConvert.ToDouble((String)row["Value1"]);
                            backdrop.ymin = ExtConvert.ToDouble((String)row["Value2"]);
                            backdrop.xmax = ExtConvert.ToDouble((String)row["Value3"]);
                            backdrop.ymax = ExtConvert.ToDouble((String)row["Value4"]);
                            backdrop.bLimits = true;
                        }
                        else if (op.ToUpper().Equals("UNITS"))
                           backdrop.Units = (String)row["Value1"];
                        else if (op.ToUpper().Equals("FILE"))
                            backdrop.File = (String)row["Value1"];
                        else if (op.ToUpper().Equals("OFFSET"))
                        {
                            backdrop.Xo = ExtConvert.ToDouble((String)row["Value1"]);
                            backdrop.Yo = ExtConvert.ToDouble((String)row["Value2"]);
                        }            
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }
            else
            {
                // The MAP section is read only when loadSection returns no BACKDROP table, and
                // only its DIMENSIONS and UNITS keys are used.
                dtBACKDROP = IniFile.loadSection(lines, "MAP", new string[] { "Var", "Value1", "Value2", "Value3", "Value4" }, separator);
                if (dtBACKDROP != null)
                {
                    foreach (DataRow row in dtBACKDROP.Rows)
                    {
                        try
                        {
                            string op = (String)row["Var"];
                            if (op.ToUpper().Equals("DIMENSIONS"))
                            {
                                backdrop.xmin = ExtConvert.ToDouble((String)row["Value1"]);
                                backdrop.ymin = ExtConvert.ToDouble((String)row["Value2"]);
                                backdrop.xmax = ExtConvert.ToDouble((String)row["Value3"]);
                                backdrop.ymax = ExtConvert.ToDouble((String)row["Value4"]);
                                backdrop.bLimits = true;
                            }
                            else if (op.ToUpper().Equals("UNITS"))
                                backdrop.Units = (String)row["Value1"];
                        }
                        catch (Exception)
                        {
                            break;
                        }
                    }
                }
            }
          
            // leggo la sezione OPTIONS
            DataTable dtOPTION = IniFile.loadSection(lines, "OPTIONS", new string[] { "Option", "Value" }, separator);
            // Unlike the other sections, a failing option is logged as "[OPTIONS]>>name:message"
            // and reading continues with the next row.
            if (dtOPTION != null)
            {
                string op = "";
                foreach (DataRow row in dtOPTION.Rows)
                {
                    try
                    {
                        op = (String)row["Option"];

                        CultureInfo provider = CultureInfo.InvariantCulture;

                        // ALLOW_PONDING and SKIP_STEADY_STATE become true only for the exact value
                        // "SI", and any other text, YES included, sets them false. Dates must
                        // match MM/dd/yyyy exactly under the invariant culture; keys not listed
                        // here keep their defaults.
                        if (op.Equals("ALLOW_PONDING")) options.ALLOW_PONDING = ((String)row["Value"]).Equals("SI");
                        else if (op.Equals("FLOW_UNITS")) options.FLOW_UNITS = (String)row["Value"];
                        else if (op.Equals("INFILTRATION")) options.INFILTRATION = (String)row["Value"];
                        else if (op.Equals("FLOW_ROUTING")) options.FLOW_ROUTING = (String)row["Value"];
                        else if (op.Equals("LINK_OFFSETS")) options.LINK_OFFSETS = (String)row["Value"];
                        else if (op.Equals("MIN_SLOPE")) options.MIN_SLOPE = ExtConvert.ToDouble((String)row["Value"]);
                        else if (op.Equals("START_DATE")) options.START_DATE = DateTime.ParseExact((String)row["Value"], "MM/dd/yyyy", provider);
                        else if (op.Equals("START_TIME")) options.START_TIME = (String)row["Value"];
                        else if (op.Equals("END_DATE")) options.END_DATE = DateTime.ParseExact((String)row["Value"], "MM/dd/yyyy", provider);
                        else if (op.Equals("END_TIME")) options.END_TIME = (String)row["Value"];
                        else if (op.Equals("REPORT_START_DATE")) options.REPORT_START_DATE = DateTime.ParseExact((String)row["Value"], "MM/dd/yyyy", provider);
                        else if (op.Equals("REPORT_START_TIME")) options.REPORT_START_TIME = (String)row["Value"];
                        else if (op.Equals("SKIP_STEADY_STATE")) options.SKIP_STEADY_STATE = ((String)row["Value"]).Equals("SI");
                        else if (op.Equals("SWEEP_START")) options.SWEEP_START = (String)row["Value"];
                        else if (op.Equals("SWEEP_END")) options.SWEEP_END = (String)row["Value"];
                        else if (op.Equals("DRY_DAYS")) options.DRY_DAYS = Convert.ToInt16(row["Value"]);
                        else if (op.Equals("REPORT_STEP")) options.REPORT_STEP = (String)row["Value"];
                        else if (op.Equals("WET_STEP")) options.WET_STEP = (String)row["Value"];
                        else if (op.Equals("DRY_STEP")) options.DRY_STEP = (String)row["Value"];
                        else if (op.Equals("ROUTING_STEP")) options.ROUTING_STEP = (String)row["Value"];
                        else if (op.Equals("INERTIAL_DAMPING")) options.INERTIAL_DAMPING = (String)row["Value"];
                        else if (op.Equals("NORMAL_FLOW_LIMITED")) options.NORMAL_FLOW_LIMITED = (String)row["Value"];
                        else if (op.Equals("FORCE_MAIN_EQUATION")) options.FORCE_MAIN_EQUATION = (String)row["Value"];
                        else if (op.Equals("VARIABLE_STEP")) options.VARIABLE_STEP = (Double)row["Value"];
                        else if (op.Equals("LENGTHENING_STEP")) options.LENGTHENING_STEP = (Int32)row["Value"];
                        else if (op.Equals("MIN_SURFAREA")) options.MIN_SURFAREA = (Double)row["Value"];
                    }
                    catch (Exception exp)
                    {
                        LOG.Add("[OPTIONS]>>" + op + ":" + exp.Message);
                    }
                }
            }
           
            // Only Name, Time and Value columns are mapped, so every point goes through
            // addTimeSerieTIME with an empty date; the first failing row stops the section.
            DataTable dtTIMESERIES = IniFile.loadSection(lines, "TIMESERIES", new string[] { "Name", "Time", "Value" }, separator);
            if (dtTIMESERIES != null)
            {
                foreach (DataRow row in dtTIMESERIES.Rows)
                {
                    try
                    {
                        addTimeSerieTIME((String)row["Name"], (String)row["Time"], ExtConvert.ToDouble((String)row["Value"]));
                    }
                    catch
                    {
                        break;
                    }
                }
            }
          
            // leggo la sezione RAINGAGES
            DataTable dtRAINGAGES = IniFile.loadSection(lines, "RAINGAGES", new string[] { "Name", "Format", "Interval", "SCF", "Source", "TS" }, separator);
            // Only gauges whose Source is TIMESERIES are added; FILE gauges are passed over
            // without a message.
            if (dtRAINGAGES != null)
            {
                foreach (DataRow row in dtRAINGAGES.Rows)
                {
                    try
                    {
                        string s = (String)row["Source"];
                        if (s.Equals("TIMESERIES"))
                        {
                            addRainGageTimeSeries((String)row["Name"], (String)row["Format"], (String)row["Interval"], ExtConvert.ToDouble((String)row["SCF"]), (String)row["TS"]);
                        }
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }
           
            // leggo la sezione JUNCTIONS
            DataTable dtJUNCTIONS = IniFile.loadSection(lines, "JUNCTIONS", new string[] { "Name", "Elev", "Ymax", "Y0", "Ysur", "Apond" }, separator);
            // Imported junctions get an empty tag, so no [TAGS] line is written for them and
            // nodeNames maps each ID to an empty string.
            if (dtJUNCTIONS != null)
            {
                foreach (DataRow row in dtJUNCTIONS.Rows)
                {
                    try
                    {
                        addJunction((String)row["Name"], ExtConvert.ToDouble((String)row["Elev"]),
                                    ExtConvert.ToDouble((String)row["Ymax"]), ExtConvert.ToDouble((String)row["Y0"]),
                                    ExtConvert.ToDouble((String)row["Ysur"]), ExtConvert.ToDouble((String)row["Apond"]), "");
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }
           
            // leggo la sezione OUTFALLS
            DataTable dtOUTFALLS = IniFile.loadSection(lines, "OUTFALLS", new string[] { "Name", "Elev", "Type", "StageData", "Gated", "RouteTo" }, separator);
            // Only FREE outfalls are created. For a FREE outfall the field after the type is the
            // gate flag, which is why the StageData column is compared with YES.
            if (dtOUTFALLS != null)
            {
               
                foreach (DataRow row in dtOUTFALLS.Rows)
                {
                    try
                    {
                        string tipo = (String)row["Type"];
                        if (tipo.Equals("FREE"))
                        {
                            string s = (String)row["StageData"];
                            Boolean d = false;
                            if (s.Equals("YES")) d = true;
                            addOutfallFree((String)row["Name"], ExtConvert.ToDouble((String)row["Elev"]),
                                d, "");
                        }
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }
        
            DataTable dtSTORAGE = IniFile.loadSection(lines, "STORAGE", new string[] { "Name", "Elev", "Ymax", "Y0", "Shape", "A1", "A2", "A0", "APond", "Fevap" }, separator);
            // Only FUNCTIONAL storage rows are imported; other shapes are passed over silently.
            if (dtSTORAGE != null)
            {
                foreach (DataRow row in dtSTORAGE.Rows)
                {
                    try
                    {
                        string tipo = (String)row["Shape"];
                        if (tipo.Equals("FUNCTIONAL"))
                        {
                            addStorageFunctional((String)row["Name"], ExtConvert.ToDouble((String)row["Elev"]),
                                                ExtConvert.ToDouble((String)row["Ymax"]), ExtConvert.ToDouble((String)row["Y0"]),
                                                ExtConvert.ToDouble((String)row["A1"]), ExtConvert.ToDouble((String)row["A2"]),
                                                ExtConvert.ToDouble((String)row["A0"]), ExtConvert.ToDouble((String)row["APond"]),
                                                ExtConvert.ToDouble((String)row["Fevap"]), "");
                        }
                        
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            // Polygon points are read before subcatchments so each subcatchment can collect its
            // own outline below; they also stay in the flat polygons list.
            DataTable dtPolygons = IniFile.loadSection(lines, "Polygons", new string[] { "Sub", "X", "Y" }, separator);
            if (dtPolygons != null)
            {
                foreach (DataRow row in dtPolygons.Rows)
                {
                    try
                    {
                        addPoligonVertex((String)row["Sub"], ExtConvert.ToDouble((String)row["X"]),
                                       ExtConvert.ToDouble((String)row["Y"]));
                    }
                    catch (Exception)
                    {

                        break;
                    }
                }
            }

            DataTable dtSUBCATCHMENTS = IniFile.loadSection(lines, "SUBCATCHMENTS", new string[] {"Name", "RainGage", "Outlet", "Area", "Imperv", "Width", "Slope", "Clenght" }, separator);
            if (dtSUBCATCHMENTS != null)
            {
                foreach (DataRow row in dtSUBCATCHMENTS.Rows)
                {
                    try
                    {
                        Subcatchment p = addSubcatchment((String)row["Name"], (String)row["RainGage"], (String)row["Outlet"],
                                                ExtConvert.ToDouble((String)row["Area"]), ExtConvert.ToDouble((String)row["Imperv"]),
                                                ExtConvert.ToDouble((String)row["Width"]), ExtConvert.ToDouble((String)row["Slope"]),
                                                ExtConvert.ToDouble((String)row["Clenght"]),"");

                        if (dtPolygons != null)
                        {
                            // DataTable.Select takes a filter expression, so single quotes in the
                            // name are doubled to keep the string literal intact.
                            DataRow[] rws = dtPolygons.Select("Sub='" + p.Name.Replace("'", "''") + "'");
                            if (rws != null)
                            {
                                foreach (DataRow xrow in rws)
                                    p.vertices.Add(new point3D(ExtConvert.ToDouble((String)xrow["X"]),
                                        ExtConvert.ToDouble((String)xrow["Y"])));
                            }
                        }
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            DataTable dtSUBAREAS = IniFile.loadSection(lines, "SUBAREAS", new string[] { "Sub", "NImperv", "NPerv", "SImperv", "SPerv", "Zero", "Route" }, separator);
            if (dtSUBAREAS != null)
            {
                foreach (DataRow row in dtSUBAREAS.Rows)
                {
                    try
                    {
                        addSubarea((String)row["Sub"], ExtConvert.ToDouble((String)row["NImperv"]),
                                ExtConvert.ToDouble((String)row["NPerv"]), ExtConvert.ToDouble((String)row["SImperv"]),
                                ExtConvert.ToDouble((String)row["SPerv"]), ExtConvert.ToDouble((String)row["Zero"]),
                                (String)row["Route"]);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }
            // Every row is imported as Horton, whatever the project's INFILTRATION option says.
            DataTable dtINFILTRATION = IniFile.loadSection(lines, "INFILTRATION", new string[] { "Sub", "MaxRate", "MinRate", "Decay", "DryTime", "MaxInfil" }, separator);
            if (dtINFILTRATION != null)
            {
                foreach (DataRow row in dtINFILTRATION.Rows)
                {
                    try
                    {
                        addInfiltrationHorton((String)row["Sub"], ExtConvert.ToDouble((String)row["MaxRate"]),
                            ExtConvert.ToDouble((String)row["MinRate"]), ExtConvert.ToDouble((String)row["Decay"]),
                            ExtConvert.ToDouble((String)row["DryTime"]), ExtConvert.ToDouble((String)row["MaxInfil"]));
                    }
                    catch (Exception)
                    {
                        
                        break;
                    }
                }
            }

            // Vertices are loaded before conduits and pumps, which copy the matching rows into
            // their own vertex lists.
            DataTable dtVertices = IniFile.loadSection(lines, "VERTICES", new string[] { "Link", "X", "Y" }, separator);
            if (dtVertices != null)
            {
                foreach (DataRow row in dtVertices.Rows)
                {
                    try
                    {
                    	addVertex((String)row["Link"], ExtConvert.ToDouble((String)row["X"]),
                                       ExtConvert.ToDouble((String)row["Y"]));
                    }
                    catch (Exception)
                    {

                        break;
                    }
                }
            }

            DataTable dtXSECTIONS = IniFile.loadSection(lines, "XSECTIONS", new string[] { "Link", "Shape", "Geom1", "Geom2", "Geom3", "Geom4", "Barrels", "Culvert" }, separator);
            if (dtXSECTIONS != null)
            {
                foreach (DataRow row in dtXSECTIONS.Rows)
                {
                    try
                    {
                        // The shape text is stored as read, and barrels keeps its default of 1.
                        XSection x = addXSection((String)row["Link"], (String)row["Shape"], ExtConvert.ToDouble((String)row["Geom1"]),
                             ExtConvert.ToDouble((String)row["Geom2"]), ExtConvert.ToDouble((String)row["Geom3"]), ExtConvert.ToDouble((String)row["Geom4"]));
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            // Conduits get an empty tag, so linkNames maps their IDs to an empty string and
            // retrieveResults later skips them.
            DataTable dtCONDUITS = IniFile.loadSection(lines, "CONDUITS", new string[] {"Name", "NodeIn", "NodeOut", "L", "N", "Z1", "Z2", "Q0", "MaxQ" }, separator);
            if (dtCONDUITS != null)
            {
                foreach (DataRow row in dtCONDUITS.Rows)
                {
                    try
                    {
                        Conduit l = addConduit((String)row["Name"], (String)row["NodeIn"], (String)row["NodeOut"],
                                ExtConvert.ToDouble((String)row["L"]), ExtConvert.ToDouble((String)row["N"]),
                                ExtConvert.ToDouble((String)row["Z1"]), ExtConvert.ToDouble((String)row["Z2"]),
                                ExtConvert.ToDouble((String)row["Q0"]), "");

                        if (dtVertices != null)
                        {
                            DataRow[] rws = dtVertices.Select("Link='" + l.Name.Replace("'", "''") + "'");
                            if (rws != null)
                            {
                                foreach (DataRow xrow in rws)
                                    l.vertices.Add(new point3D(ExtConvert.ToDouble((String)xrow["X"]),
                                        ExtConvert.ToDouble((String)xrow["Y"])));
                            }
                        }

                    }
                    catch (Exception)
                    {
                        
                        break;
                    }
                }
            }

            DataTable dtPUMPS = IniFile.loadSection(lines, "PUMPS", new string[] { "Name", "NodeIn", "NodeOut", "Curve", "Status", "Startup", "Shutoff" }, separator);
            if (dtPUMPS != null)
            {
                foreach (DataRow row in dtPUMPS.Rows)
                {
                    try
                    {
                        // Status ON gives true; anything else, OFF included, gives false.
                        string s = (String)row["Status"];
                        Boolean Stato = false;
                        if (s.Equals("ON")) Stato = true;
                        Pump p = addPump((String)row["Name"], (String)row["NodeIn"], (String)row["NodeOut"], (String)row["Curve"],
                            Stato, ExtConvert.ToDouble((String)row["Startup"]), ExtConvert.ToDouble((String)row["Shutoff"]),"");
                        
                        if (dtVertices != null)
                        {
                            DataRow[] rws = dtVertices.Select("Link='" + p.Name.Replace("'", "''") + "'");
                            if (rws != null)
                            {
                                foreach (DataRow xrow in rws)
                                    p.vertices.Add(new point3D(ExtConvert.ToDouble((String)xrow["X"]),
                                        ExtConvert.ToDouble((String)xrow["Y"])));
                            }
                        }

                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }


            // Read after all node sections so addCoord can copy the coordinates onto the nodes it
            // finds.
            DataTable dtCoords = IniFile.loadSection(lines, "COORDINATES", new string[] { "Node", "X", "Y" }, separator);
            if (dtCoords != null)
            {
                foreach (DataRow row in dtCoords.Rows)
                {
                    try
                    {
                    	addCoord((String)row["Node"], ExtConvert.ToDouble((String)row["X"]),
                                       ExtConvert.ToDouble((String)row["Y"]));
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            // Rows are grouped by curve name: the first row for a name creates the curve with that
            // row's Type, and later rows only append their point.
            DataTable dtCURVES = IniFile.loadSection(lines, "CURVES", new string[] { "Nome", "Type","X","Y" }, separator);
            if (dtCURVES != null)
            {
                foreach (DataRow row in dtCURVES.Rows)
                {
                    try
                    {
                       Curve c = findCurve((String)row["Nome"]);
                       if (c == null) 
                       {
                           c = new Curve((String)row["Nome"], (String)row["Type"]);
                           c.addPoint(ExtConvert.ToDouble((String)row["X"]), ExtConvert.ToDouble((String)row["Y"]));
                           curves.Add(c);
                       }
                       else
                           c.addPoint(ExtConvert.ToDouble((String)row["X"]), ExtConvert.ToDouble((String)row["Y"]));
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }


            // Patterns are grouped the same way as curves; each row adds six multipliers, or seven
            // when that row's Type is DAILY.
            DataTable dtPATTERNS = IniFile.loadSection(lines, "PATTERNS", new string[] { "Nome", "Type", "M1", "M2", "M3", "M4", "M5", "M6", "M7" }, separator);
            if (dtPATTERNS != null)
            {
                foreach (DataRow row in dtPATTERNS.Rows)
                {
                    try
                    {
                        Pattern c = findPattern((String)row["Nome"]);
                        if (c == null)
                        {
                            c = new Pattern((String)row["Nome"], (String)row["Type"]);
                            c.Multiplier.Add(ExtConvert.ToDouble((String)row["M1"]));
                            c.Multiplier.Add(ExtConvert.ToDouble((String)row["M2"]));
                            c.Multiplier.Add(ExtConvert.ToDouble((String)row["M3"]));
                            c.Multiplier.Add(ExtConvert.ToDouble((String)row["M4"]));
                            c.Multiplier.Add(ExtConvert.ToDouble((String)row["M5"]));
                            c.Multiplier.Add(ExtConvert.ToDouble((String)row["M6"]));
                            if (((String)row["Type"]).Equals("DAILY"))
                                c.Multiplier.Add(ExtConvert.ToDouble((String)row["M7"]));
                            patterns.Add(c);
                        }
                        else
                        {
                            c.Multiplier.Add(ExtConvert.ToDouble((String)row["M1"]));
                            c.Multiplier.Add(ExtConvert.ToDouble((String)row["M2"]));
                            c.Multiplier.Add(ExtConvert.ToDouble((String)row["M3"]));
                            c.Multiplier.Add(ExtConvert.ToDouble((String)row["M4"]));
                            c.Multiplier.Add(ExtConvert.ToDouble((String)row["M5"]));
                            c.Multiplier.Add(ExtConvert.ToDouble((String)row["M6"]));
                            if (((String)row["Type"]).Equals("DAILY"))
                                c.Multiplier.Add(ExtConvert.ToDouble((String)row["M7"]));
                        }
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            // DWF entries are created directly, without an add method, and are not checked against
            // existing nodes.
            DataTable dtDWF = IniFile.loadSection(lines, "DWF", new string[] { "Node", "Costituent", "Baseline", "P1", "P2", "P3", "P4" }, separator);
            if (dtDWF != null)
            {
                foreach (DataRow row in dtDWF.Rows)
                {
                    try
                    {
                        DWF q = new DWF((String)row["Node"], (String)row["Costituent"], ExtConvert.ToDouble((String)row["Baseline"]),
                            (String)row["P1"], (String)row["P2"], (String)row["P3"], (String)row["P4"]);
                        dwfs.Add(q);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }
            }

            // Controls are loaded with no separator, so each whole line reaches the Control
            // constructor as TEXT.
            DataTable dtCONTROLS = IniFile.loadSection(lines, "CONTROLS", new string[] { "TEXT" }, null);
            if (dtCONTROLS != null)
            {
                foreach (DataRow row in dtCONTROLS.Rows)
                {
                    try
                    {
                        controls.Add(new Control((String)row["TEXT"]));
                    }
                    catch (Exception)
                    {
                        break;
                    }
                }

            }


            return LOG.ToArray();
        }
        public void calculate2()
        {
        }
        public void calculate(string filenameSWMM, string filenameInp)
        {
            // Runs the engine executable on the input file, passing input, report and output paths
            // in quotes; model.inp gives model.rpt and model.out in the same folder. The report
            // and output files are deleted first so results from an earlier run cannot remain, and
            // File.Delete does nothing when they are absent.
            string filenameRPT = System.IO.Path.ChangeExtension(filenameInp, "rpt");
            string filenameOUT = System.IO.Path.ChangeExtension(filenameInp, "out");

            System.IO.File.Delete(filenameRPT);
            System.IO.File.Delete(filenameOUT);

            // avvio l'eseguibile runswmm passando come argomenti l'inp il rpt e l'out
            Process prcSWMM = new Process();
            prcSWMM.StartInfo.FileName = filenameSWMM;

            prcSWMM.StartInfo.Arguments = "\"" + filenameInp + "\" " + "\"" + filenameRPT + "\" " + "\"" + filenameOUT + "\"";

            prcSWMM.StartInfo.UseShellExecute = false;
            prcSWMM.StartInfo.RedirectStandardOutput = true;
            // avvio la simulazione 

            prcSWMM.Start();
            // Standard output is read to its end before WaitForExit so a full output pipe cannot
            // block the child; the text is then discarded.
            string output = prcSWMM.StandardOutput.ReadToEnd();
            prcSWMM.WaitForExit();
        }

       
        public double[] getSubcathmentResult(int sub, double t)
        {
            return null;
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
        /// Returns the name of the first coordinate, in list order, whose distance from (x, y) is
        /// strictly less than prec, not necessarily the closest one; an empty string means none is
        /// close enough.
        /// </summary>
        public string findCoord(double x, double y, double prec)
        {
            foreach (linkPoint n in coords)
                if (Math.Sqrt(Math.Pow(n.x - x, 2) + Math.Pow(n.y - y, 2)) < prec) return n.Name;
            return "";
        }

        // restituisce il nodo dei coordinati dati con la tolleranza specificata
        public Junction findJunction(double x, double y, double prec)
        {
            // Resolves through findCoord, so if the first point within range belongs to an outfall
            // or storage node the result is null even when a junction also lies within range.
            string key = findCoord(x, y, prec);
            if (key.Equals("")) return null;

            foreach (Junction n in junctions)
                if (n.Name.Equals(key)) return n;
            return null;
        }


        /// <summary>
        /// Switches FLOW_UNITS and, when the switch crosses between the US codes CFS, GPM, MGD and
        /// the SI codes CMS, LPS, MLD, rescales stored geometry in the matching direction. A switch
        /// within one family, such as CFS to GPM, only changes the option text. Curves also receive
        /// both flow codes so their y values follow the flow factor. Among links only conduits are
        /// rescaled.
        /// </summary>
        public void changeUDM(string newUDM)
        {
            string oldUDM = options.FLOW_UNITS;
            if (!oldUDM.Equals(newUDM))
            {
                Boolean ok = true;
                String mode = "";
                if (ExtStrings.existsString(oldUDM, "CFS;GPM;MGD") && ExtStrings.existsString(newUDM, "CMS;LPS;MLD"))
                    mode = "US->SI";
                else if (ExtStrings.existsString(oldUDM, "CMS;LPS;MLD") && ExtStrings.existsString(newUDM, "CFS;GPM;MGD"))
                    mode = "SI->US";
                else ok = false;

                if (ok)
                {
                    foreach (Subcatchment S in subcatchments) S.Convert(mode);
                    foreach (Subarea S in subareas) S.Convert(mode);
                    foreach (Infiltration S in infiltrations) S.Convert(mode);
                    foreach (Conduit S in conduits) S.Convert(mode);
                    foreach (Junction S in junctions) S.Convert(mode);
                    foreach (Outfall S in outfalls) S.Convert(mode);
                    foreach (Divider S in dividers) S.Convert(mode);
                    foreach (Storage S in storages) S.Convert(mode);
                    foreach (linkPoint S in coords) S.Convert(mode);
                    foreach (linkPoint S in vertices) S.Convert(mode);
                    foreach (linkPoint S in polygons) S.Convert(mode);
                    foreach (XSection S in xsections) S.Convert(mode);
                    foreach (Curve S in curves) S.Convert(mode, getFlowType(oldUDM), getFlowType(newUDM));
                    foreach (TimeSerie S in timeseries) S.Convert(mode);
                    backdrop.Convert(mode);
                }

                options.FLOW_UNITS = newUDM;
            }
        }



        /// <summary>
        /// Copies the raw output arrays onto model objects, allocating one slot per period on each
        /// subcatchment, junction and conduit. Subcatchment results are matched by position, so the
        /// output's i-th subcatchment is taken to be subcatchments[i-1]. Node and link results are
        /// matched by ID: nodeTypes must give "j.N" for a junction and linkNames must give "c.N"
        /// for a conduit, and N then indexes the list; IDs without such an entry are skipped.
        /// </summary>
        public void retrieveResults()
        {
            string s0;

            // allocazione del vettore di risultati per la serie temporale
            foreach (Subcatchment c in subcatchments)
            {
                c.Rainfall_time = new double[Nperiods];
                c.Infil_time = new double[Nperiods];
                c.RunOff_time = new double[Nperiods];
            }

            foreach (SWMM.Junction n in junctions)
            {
                n.Depth_time = new double[Nperiods];
                n.Head_time = new double[Nperiods];
                n.Volume_time = new double[Nperiods];
                n.LatInflow_time = new double[Nperiods];
                n.TotalInflow_time = new double[Nperiods];
                n.Flooding_time = new double[Nperiods];
            }

            foreach (SWMM.Conduit c in conduits)
            {
                c.Q_time = new double[Nperiods];
                c.h_time = new double[Nperiods];
                c.V_time = new double[Nperiods];
            }

            for (int t = 1; t <= Nperiods; t++)
            {
                int d = reportStep * (t - 1);

                // carico i risultati dei subacini

                for (int i = 1; i <= subc; i++)
                {
                    double f01 = subcResultData[t - 1, i - 1, 0];  // rainfall mm/hr
                    double f02 = subcResultData[t - 1, i - 1, 1];  // snowdepth mm
                    double f03 = subcResultData[t - 1, i - 1, 2];  // evaporation mm
                    double f04 = subcResultData[t - 1, i - 1, 3];  // infiltration mm
                    double f05 = subcResultData[t - 1, i - 1, 4];  // run off l/s
                    double f06 = subcResultData[t - 1, i - 1, 5];  // conc...
                    double f07 = subcResultData[t - 1, i - 1, 6];  
                    double f08 = subcResultData[t - 1, i - 1, 7];

                    subcatchments[i - 1].Rainfall_time[t - 1] = f01;
                    subcatchments[i - 1].Infil_time[t - 1] = f04;
                    subcatchments[i - 1].RunOff_time[t - 1] = f05;

                }

                // carico i risultati dei nodi

                for (int i = 1; i <= nodes; i++)
                {
                    // TryGetValue sets s0 to null when the ID is unknown, which the next check
                    // treats as skip; outfall codes "o.N" pass the check but are ignored below.
                    s0 = nodesIDs[i - 1];
                    nodeTypes.TryGetValue(s0, out s0);
                    if (string.IsNullOrEmpty(s0)) continue;

                    double f01 = nodesResultData[t - 1, i - 1, 0];
                    // Head is divided by 100 before storage, so 250 becomes 2.5; the other node
                    // values are stored raw.
                    double f02 = nodesResultData[t - 1, i - 1, 1] / 100f; //(Head)
                    double f03 = nodesResultData[t - 1, i - 1, 2];
                    double f04 = nodesResultData[t - 1, i - 1, 3];
                    double f05 = nodesResultData[t - 1, i - 1, 4];
                    double f06 = nodesResultData[t - 1, i - 1, 5];

                    if (s0.StartsWith("j."))
                    {
                        int index = Convert.ToInt16(s0.Substring(2));
                        junctions[index - 1].Depth_time[t - 1] = f01;
                        junctions[index - 1].Head_time[t - 1] = f02;
                        junctions[index - 1].Volume_time[t - 1] = f03;
                        junctions[index - 1].LatInflow_time[t - 1] = f04;
                        junctions[index - 1].TotalInflow_time[t - 1] = f05;
                        junctions[index - 1].Flooding_time[t - 1] = f06;
                    }
                }

                // carico i risultati dei link
                for (int i = 1; i <= links; i++)
                {
                    s0 = linksIDs[i - 1];
                    // linkNames holds the tag passed when the link was added, so only links tagged
                    // like "c.3" reach conduits[2].
                    linkNames.TryGetValue(s0, out s0);
                    if (string.IsNullOrEmpty(s0)) continue;

                    // Flow goes through getConvSimulMC_SEC, depth through getConvSimulCM and
                    // velocity through getConvSimulM_SEC; in an LPS project a flow of 120 becomes
                    // 0.12 and a depth of 0.4 becomes 40.
                    double f01 = getConvSimulMC_SEC(linksResultData[t - 1, i - 1, 0]);
                    double f02 = getConvSimulCM(linksResultData[t - 1, i - 1, 1]);
                    double f03 = getConvSimulM_SEC(linksResultData[t - 1, i - 1, 2]);

                    if (s0.StartsWith("c."))
                    {
                        int index = Convert.ToInt16(s0.Substring(2));
                        conduits[index - 1].Q_time[t - 1] = f01;
                        conduits[index - 1].h_time[t - 1] = f02;
                        conduits[index - 1].V_time[t - 1] = f03;
                    }
                }
            }
        }


        // restituisce il risultato Max del risultato per le componenti 
        public double getMax(double[] result)
        {
            // Null or empty input gives 0; otherwise the scan starts from the first element, so an
            // array of only negative values returns its largest negative value.
            if (result == null || result.Length == 0) return 0;
            double v = result[0];
            for (int k = 2; k <= result.Length; k++)
                if (result[k - 1] > v) v = result[k - 1];

            return v;
        }

        // restituisce il risultato Min del risultato per le componenti 
        public double getMin(double[] result)
        {
            // Mirror of getMax: null or empty gives 0, otherwise the smallest element.
            if (result == null || result.Length == 0) return 0;

            double v = result[0];
            for (int k = 2; k <= result.Length; k++)
                if (result[k - 1] < v) v = result[k - 1];
            return v;
        }

        public void loadErrors(string filename)
        {
            // Rebuilds errors from a report file. A line counts only when splitting on ':' leaves
            // exactly two non-empty parts; the code is the text after "ERROR " or "WARNING ", so
            // "ERROR 200: message" gives code 200 at level 1. Lines with a further colon are
            // skipped, a non-numeric code makes Convert.ToInt16 throw out of the method, and the
            // using block disposes the reader on every path.
            errors.Clear();
            using (StreamReader sr = new StreamReader(filename))
            {
                string s = "";
                while ((s = sr.ReadLine()) != null)
                {
                    string[] parts = s.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts != null && parts.Length == 2)
                    {
                        if (parts[0].Trim().StartsWith("ERROR"))
                            errors.Add(new MsgError(Convert.ToInt16(parts[0].Trim().Substring(6)), parts[1].Trim(),1));
                        else if (parts[0].Trim().StartsWith("WARNING"))
                            errors.Add(new MsgError(Convert.ToInt16(parts[0].Trim().Substring(8)), parts[1].Trim(), 0));
                    }
                   
                }
                if (errors.Count > 0)
                {
                    // aggiorno l'array dei dettagli dell'errore
                    foreach (MsgError q in errors)
                    {       
                    }
                }
            }
        }

        public void execute()
        {
        }

        public point3D getPoint(string ID)
        {
            // Looks up junctions, outfalls, storages and dividers in that order and copies the
            // first match's x and y; an unknown ID returns (0, 0), which cannot be told apart from
            // a node placed at the origin.
            point3D P = new point3D(0, 0);

            Junction j = findJunction(ID);
            if (j != null) {P.x = j.x; P.y= j.y;}
            else
            {
                Outfall f = findOutfall(ID);
                if (f != null) { P.x = f.x; P.y = f.y; }
                else
                {
                    Storage s = findStorage(ID);
                    if (s != null) { P.x = s.x; P.y = s.y; }
                    else
                    {
                        Divider e = findDivider(ID);
                        if (e != null) { P.x = e.x; P.y = e.y; }
                    }
                    
                }
            }

            return P;
        }

        public point3D[] getLinkPolyline(Conduit c)
        {
            // Builds the drawing path as start node, every vertex named after the conduit in the
            // order of the vertices list, then end node; a conduit with no vertices gives two
            // points.
            List<point3D> points = new List<point3D>();

            points.Add(getPoint(c.Node1));

            foreach (linkPoint p in vertices)
                if (p.Name.Equals(c.Name))
                    points.Add(new point3D(p.x, p.y));

            points.Add(getPoint(c.Node2));
            return points.ToArray();
        }
        public static TimeSpan hhmmss2TimeSpan(string hhmmss)
        {
            // Parses up to three colon-separated integers as hours, minutes and seconds, leaving
            // absent parts at 0. A parse failure stops at the failing part and keeps what was
            // read, so "2:xx:10" gives 2 hours. The TimeSpan constructor accepts values past their
            // usual range, so "1:90" gives 2 h 30 min.
            int hours = 0;
            int minutes = 0;
            int seconds = 0;

            string[] parti = hhmmss.Split(':');
            if (parti != null)
            {
                try
                {
                    if (parti.Length > 0) hours = Convert.ToInt16(parti[0]);
                    if (parti.Length > 1) minutes = Convert.ToInt16(parti[1]);
                    if (parti.Length > 2) seconds = Convert.ToInt16(parti[2]);
                }
                catch
                {
                }
            }
            TimeSpan ts = new TimeSpan(hours, minutes, seconds);
            return ts;
        }
    }
}
