/*
 * Keeps an SWMM drainage model in memory as lists of typed records, turns it into the engine's
 * sectioned .inp text and back, runs the engine as a separate process, and loads the binary
 * results onto the model's elements. import drops comment lines, reads each section through
 * IniFile.loadSection and passes the rows to the add methods, which append to the lists and record
 * IDs in the name dictionaries; getAsInpFile walks the same lists to produce text lines. Once
 * calculate has written the .rpt and .out files beside the input, loadErrors parses the report and
 * loadOutput reads the output header, every period and the trailer. retrieveResults then copies
 * values into per-element time arrays by position, through the "j.N" codes in nodeTypes and
 * through "c.N" link tags. changeUDM rescales stored geometry with the Ucf and Qcf tables whenever
 * the flow unit moves between the US and SI groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Data;

namespace selbeZa
{
    /// <summary>
    /// Holds one drainage model. The nested classes are its record types, the lists further down
    /// hold the instances, and the dictionaries keyed by element ID tie names to tags and to list
    /// positions that are used again when results are read back. The constructor builds every
    /// collection empty; import or the add methods fill them.
    /// </summary>
    public class SWMM
    {

        /// <summary>
        /// The library name passed to every DllImport below is resolved by the platform's native
        /// library search when the first of these functions is called, so the engine library must
        /// be reachable from the running process.
        /// </summary>
        private const string pathDLL = "swmm5.dll";
        /// <summary>
        /// These counts size and check the binary output layout. MAX_SYS_RESULTS is both the second
        /// dimension of sysResultData and the variable count loadOutputOpen requires for the system
        /// block. Each of the other three, minus one plus the pollutant count, gives the values per
        /// element and period. With 2 pollutants that is 9-1+2=10 for a subcatchment, 7-1+2=8 for a
        /// node and 6-1+2=7 for a link.
        /// </summary>
        private const int MAX_SYS_RESULTS = 14;
        private const int MAX_SUBCATCH_RESULTS = 9;
        private const int MAX_NODE_RESULTS = 7;
        private const int MAX_LINK_RESULTS = 6;
        //----------------------------------
        // chiamate alla DLL compilata in C
        //----------------------------------
        [DllImport(pathDLL)]
        public static extern int swmm_run(	/*Input*/ string f1,		/* Name of input file */
                                            /*Input*/ string f2,		/* Name of report file */
                                            /*Input*/ string f3);		/* Name of binary output file */
        /// <summary>
        /// This is the engine's stepwise interface: open with the input, report and output paths,
        /// then start, call step until the run is over, then end, report and close; swmm_run does
        /// the whole sequence in one call. Each function returns the engine's error code, zero
        /// meaning no error. Strings are marshalled with the DllImport default character set.
        /// </summary>
        [DllImport(pathDLL)]
        public static extern int swmm_open(	/*Input*/ string f1,     /* Input file name */
                                            /*Input*/ string f2,     /* Report file name */
                                            /*Input*/ string f3);    /* Binary output file name */

        /// <summary>
        /// A saveFlag of 1 asks the engine to write results to the binary file named in swmm_open.
        /// It has to follow a successful swmm_open.
        /// </summary>
        [DllImport(pathDLL)]
        public static extern int swmm_start(/*Input*/	int saveFlag);	/* 1 to save simulation results to disk */

        /// <summary>
        /// The elapsed time comes back through the ref argument. In the engine's interface it drops
        /// back to zero once the simulation is finished, which is the usual test for leaving the
        /// step loop.
        /// </summary>
        [DllImport(pathDLL)]
        public static extern int swmm_step(/*Output*/ ref double elapsedTime);	/* Current elapsed simulation time */

        /// <summary>
        /// Closes out the simulation after the step loop. It must come before swmm_report and
        /// swmm_close.
        /// </summary>
        [DllImport(pathDLL)]
        public static extern int swmm_end();

        [DllImport(pathDLL)]
        public static extern int swmm_report();

        /// <summary>
        /// The three errors are returned through ref float arguments, so callers must pass float
        /// variables, not double. The values are meaningful once the run has ended.
        /// </summary>
        [DllImport(pathDLL)]
        public static extern int swmm_getMassBalErr(/*Output*/	ref float runoffErr,	/* Mass balance error for runoff */
                                                /*Output*/ ref float flowErr,		/* Mass balance error for flow routing */
                                                /*Output*/	ref float qualErr);		/* Mass balance error for quality routing */

        /// <summary>
        /// Releases the project opened by swmm_open. Another swmm_open is needed before the
        /// stepwise calls can be used again.
        /// </summary>
        [DllImport(pathDLL)]
        public static extern int swmm_close();

        [DllImport(pathDLL)]
        public static extern int swmm_getVersion();

        //----------------------------------
        // FINE chiamate alla DLL compilata in C
        //----------------------------------

        private enum LinkResultType
        {
            /// <summary>
            /// These values are offsets into the third dimension of linksResultData;
            /// retrieveResults reads LINK_FLOW, LINK_DEPTH and LINK_VELOCITY. loadOutputOpen also
            /// compares a header value with (int)LINK_DEPTH, which is 1.
            /// </summary>
            LINK_FLOW = 0,
            LINK_DEPTH = 1,
            LINK_VELOCITY = 2,
            LINK_VOLUME = 3,
            LINK_CAPACITY = 4,
            LINK_QUAL = 5
        }
        private enum LinkType
        {
            CONDUIT = 0,
            PUMP = 1,
            ORIFICE = 2,
            WEIR = 3,
            OUTLET = 4
        }
        private enum InputDataType
        {
            INPUT_TYPE_CODE = 0,
            INPUT_AREA = 1,
            INPUT_INVERT = 2,
            INPUT_MAX_DEPTH = 3,
            INPUT_OFFSET = 4,
            INPUT_LENGTH = 5
        }
        private enum NodeResultType
        {
            /// <summary>
            /// These are offsets into the third dimension of nodesResultData. A node record holds 6
            /// + poll values, so the NODE_QUAL slot exists only when at least one pollutant is
            /// simulated. retrieveResults reads the first six.
            /// </summary>
            NODE_DEPTH = 0,
            NODE_HEAD = 1,
            NODE_VOLUME = 2,
            NODE_LATFLOW = 3,
            NODE_INFLOW = 4,
            NODE_OVERFLOW = 5,
            NODE_QUAL = 6
        }
        private enum NodeType
        {
            JUNCTION = 0,
            OUTFALL = 1,
            STORAGE = 2,
            DIVIDER = 3
        }
        private enum SubcatchResultType
        {
            /// <summary>
            /// These are offsets into the third dimension of subcResultData. A subcatchment record
            /// holds 8 + poll values, so SUBCATCH_WASHOFF (8) exists only with at least one
            /// pollutant. retrieveResults reads RAINFALL, INFIL and RUNOFF.
            /// </summary>
            SUBCATCH_RAINFALL = 0,
            SUBCATCH_SNOWDEPTH = 1,
            SUBCATCH_EVAP = 2,
            SUBCATCH_INFIL = 3,
            SUBCATCH_RUNOFF = 4,
            SUBCATCH_GW_FLOW = 5,
            SUBCATCH_GW_ELEV = 6,
            SUBCATCH_SOIL_MOIST = 7,
            SUBCATCH_WASHOFF = 8,
        }
        private enum SysFlowType
        {
            /// <summary>
            /// The fourteen positions match MAX_SYS_RESULTS and serve as the second index of
            /// sysResultData.
            /// </summary>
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
            SYS_EVAP = 13
        }
        /// <summary>
        /// Qcf is indexed by these numeric values, so reordering the enum changes which factor each
        /// unit gets. getFlowType maps the FLOW_UNITS text to them.
        /// </summary>
        public enum FlowUnitsType
        {
            CFS = 0,
            GPM = 1,
            MGD = 2,
            CMS = 3,
            LPS = 4,
            MLD = 5
        }
        private enum ConcUnitsType
        {
            MG = 0,
            UG = 1,
            COUNT = 2
        }
        private enum UnitsType
        {
            US = 0,
            SI = 1
        }
        private enum ConversionType
        {
            /// <summary>
            /// Each value is a row index into Ucf, from RAINFALL at row 0 to GWFLOW at row 9.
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
            FLOW,
        }


        /// <summary>
        /// Rows follow ConversionType order. getConversionUnit returns column 0 for the mode
        /// "SI-&gt;US" and column 1 for any other mode text. Example: LENGTH with "US-&gt;SI" gives
        /// 0.3048, so a 10 ft depth becomes 3.048 m. The array is public and mutable, so changing
        /// an entry changes every Convert method that reads it.
        /// </summary>
        public static double[,] Ucf =
            {{43200.0, 1.09728E6},       /* RAINFALL (in/hr) -> (cm/hr) */
           {12.0, 304.8},               /* RAINDEPTH (in) -> (mm) */
           {1.03680E6, 2.633472E7},     /* EVAPRATE (in/day) -> (mm/day) */
           {1.0, 0.3048},               /* LENGTH (ft) -> (m) */
           {0.99996336, 0.404685468},   /* LAND AREA (ac) -> (ha) */
           {1.0, 0.02832},              /* VOLUME (ft3) -> (m3) */
           {1.0, 1.608},                /* WINDSPEED (mph) -> (km/hr) */
           {1.0, 1.8},                  /* TEMPERATURE (deg F) -> (deg C) */
           {2.203E-6, 1E-6},            /* MASS (Singoli mg)-> (Kg) */     
           {43560.0, 3048.0}            /* GWFLOW (cfs/acre) -> (lps/ha) */
        };
        /// <summary>
        /// Only the exact, case-sensitive text "SI-&gt;US" selects column 0; changeUDM passes
        /// either "US-&gt;SI" or "SI-&gt;US". A null umode throws NullReferenceException from
        /// Equals.
        /// </summary>
        private static double getConversionUnit(ConversionType ct, string umode)
        {
            if ( umode.Equals("SI->US") )
                return Ucf[(int)ct, 0];
            else
                return Ucf[(int)ct, 1];
        }

        /// <summary>
        /// Flow factors indexed by FlowUnitsType; getConversionFlow divides the target entry by the
        /// source entry. Example from CFS to LPS: 28.317 / 1.0 = 28.317, so a curve flow of 2
        /// becomes 56.634.
        /// </summary>
        public static double[] Qcf =
          {1.0, 448.831, 0.64632, 0.02832, 28.317, 2.4466};

        /// <summary>
        /// These are the FLOW_UNITS option values; Options.isSI treats the last three as metric.
        /// </summary>
        public static string[] _ListofFlowUnits = {"CFS", "GPM", "MGD", "CMS", "LPS", "MLD" };
        public static string[] _ListofLinkOffset = { "DEPTH", "ELEVATION" };
        public static string[] _ListofRouting = {"STEADY", "KINWAVE", "DYNWAVE" };
        public static string[] _ListofInfiltration = {"Horton", "Modified Horton", "Green-Ampt", "Modified Green-Ampt", "Curve Number" };
        public static string[] _ListofMainEquation = { "H-W", "D-W" };
        public static string[] _ListofRainFormat = { "INTENSITY", "VOLUME", "CUMULATIVE" };
        /// <summary>
        /// Lists ending in RD hold Italian display labels. The RD2SWMM and SWMM2RD functions near
        /// the end translate the infiltration, routing and offset labels to and from SWMM keywords.
        /// </summary>
        public static string[] _ListofFlowUnitsRD = { "LPS", "CMS" };
        public static string[] _ListofLinkOffsetRD = { "Profondità", "Elevazione" };
        public static string[] _ListofRoutingRD = { "Statico", "Onda cinematica", "Onda dinamica" };
        public static string[] _ListofInfiltrationRD = { "Horton", "Horton modificato", "Green-Ampt", "Green-Ampt modificato", "Curve Number" };
        /// <summary>
        /// Shape keywords offered for selection. XSection.shape is written to [XSECTIONS] exactly
        /// as stored, so the text chosen here is the text the engine receives.
        /// </summary>
        public static string[] _ListofShapes = { "CIRCULAR", "FORCE MAIN", "FILLED CIRCULAR2", "RECT CLOSED", "RECT OPEN",
                                                  "TRAPEZOIDAL", "TRIANGULAR", "HORIZ ELLIPSE", "VERT ELLIPSE", "ARCH standard", "ARCH non-standard", 
                                                  "PARABOLIC", "POWER", "RECT_TRIANGULAR", "RECT ROUND", "MODBASKETHANDLE", "EGG",  "HORSESHOE", "GOTHIC", "CATENARY",
                                                  "SEMIELLIPTICAL", "BASKETHANDLE", "SEMICIRCULAR"
                                                };
        public static string[] _ListofShapesRD = { "Circolare", "Circolare in pressione", "Circolare chiusa",
                                                    "Rettangolare chiusa", "Trapeziodale", "Triangolare", 
                                                   "HORIZ ELLIPSE", "VERT ELLIPSE", "ARCH standard", "ARCH non-standard",
                                                    "Parabolica", "POWER", "Rettangolare a fondo triangolare", "RECT ROUND", "MODBASKETHANDLE", "Ovoidale", "HORSESHOE", "GOTHIC", "CATENARY",
                                                  "SEMIELLIPTICAL", "BASKETHANDLE", "SEMICIRCULAR", ""
                                    };

        /// <summary>
        /// Map extent and background settings, filled from [BACKDROP] or [MAP] by import or set by
        /// setMap. getAsInpFile writes DIMENSIONS only when bLimits is true, and changeUDM rescales
        /// the extent and the offset with the length factor.
        /// </summary>
        public class BackDrop
        {
            //[DIMENSIONS]
            public bool bLimits;
            /// <summary>
            /// The four limits are independent fields. getB and getH subtract them, so a width or
            /// height comes out negative when the input gives a minimum above its maximum.
            /// </summary>
            public double xmin;
            public double xmax;
            public double ymin;
            public double ymax;
            //[OFFSET]
            //0	0
            public double Xo;
            /// <summary>
            /// The offset pair comes from an OFFSET line under [BACKDROP] only and is rescaled
            /// together with the extent.
            /// </summary>
            public double Yo;

            /// <summary>
            /// The width of the map extent, xmax minus xmin, in the same units as the limits.
            /// </summary>
            public double getB()
            {
                return xmax - xmin;
            }
            public double getH()
            {
                return ymax - ymin;
            }
            
            //[UNITS]
            //Meters
            public string Units = "";
            //[FILE]
            public string File = "";

            public BackDrop() { }


            /// <summary>
            /// Extent and offset are multiplied by the same length factor, so the picture keeps its
            /// proportions. Units and File text are left as they are. Example with "US-&gt;SI": an
            /// xmax of 1000 becomes 304.8.
            /// </summary>
            public void Convert(string umode)
            {
                double kl = getConversionUnit(ConversionType.LENGTH, umode);
                this.xmin = this.xmin * kl;
                this.xmax = this.xmax * kl;
                this.ymin = this.ymin * kl;
                this.ymax = this.ymax * kl;

                this.Xo = this.Xo * kl;
                this.Yo = this.Yo * kl;
            }
        }

        /// <summary>
        /// These defaults are what getAsInpFile writes for any option that import did not find. The
        /// three dates default to the moment the object was created.
        /// </summary>
        public class Options
        {
            /// <summary>
            /// FLOW_UNITS also decides the unit system. isSI, changeUDM, getConvSimulMC_SEC and
            /// getConvSimulCM all compare this text exactly, so it must hold one of the six
            /// keywords in upper case.
            /// </summary>
            public string FLOW_UNITS = "CFS";
            public string INFILTRATION = "HORTON";
            public string FLOW_ROUTING = "KINWAVE";
            public string LINK_OFFSETS = "DEPTH";

            public bool IGNORE_RAINFALL;
            public bool IGNORE_SNOWMELT;
            public bool IGNORE_GROUNDWATER;
            public bool IGNORE_ROUTING;
            public bool IGNORE_QUALITY;

            public bool ALLOW_PONDING;
            public bool SKIP_STEADY_STATE;
            public string FORCE_MAIN_EQUATION = "H-W";
            /// <summary>
            /// Only the date part is written, as MM/dd/yyyy; the matching *_TIME string carries the
            /// clock time.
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
            /// <summary>
            /// getAsInpFile writes this and the other double options with the invariant culture, so
            /// the decimal point stays a dot on any machine locale.
            /// </summary>
            public double VARIABLE_STEP = 0.75;
            public string INERTIAL_DAMPING = "NONE";
            public string NORMAL_FLOW_LIMITED = "BOTH";

            public int LENGTHENING_STEP;
            public double MIN_SURFAREA;
            public double MIN_SLOPE;

            public string TEMPDIR = "";

            /// <summary>
            /// The comparison is exact and case-sensitive, so "lps" or an unknown unit counts as
            /// US.
            /// </summary>
            public bool isSI()
            {
                return FLOW_UNITS.Equals("CMS") || FLOW_UNITS.Equals("LPS") || FLOW_UNITS.Equals("MLD");
            }
        }


        /// <summary>
        /// A gage is written to [RAINGAGES] as a TIMESERIES source when Tseries has text, otherwise
        /// as a FILE source when Fname has text; with neither it gets no line.
        /// </summary>
        public class RainGage
        {
            public string name;
            public string form;
            public string Intvl;
            public double SCF;
            public string Tseries;

            /// <summary>
            /// File-source fields. import never fills them because it keeps only TIMESERIES gages.
            /// </summary>
            public string Fname = "";
            public string Sta = "";
            public string Units = "";

            /// <summary>
            /// Intv1 is stored in Intvl and written unchanged, so it must already be in the
            /// interval text form the engine reads, such as 0:15.
            /// </summary>
            public RainGage(string name, string form, string Intv1, double SCF, string Tseries)
            {
                this.name = name;
                this.form = form;
                this.Intvl = Intv1;
                this.SCF = SCF;
                this.Tseries = Tseries;
            }
        }
        /// <summary>
        /// Only evap is reachable from outside this class; setEvaporationConstant sets it and the
        /// constructor gives it its first value.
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
            double ATIwt = 0.5;
            double RNM = 0.6;
            double Elev;
            double Lat = 50;
            double DTLong;
            double[] f;
        }
        /// <summary>
        /// A plain record filled by the constructor. Its fields are private, so after creation the
        /// values cannot be read from outside the class.
        /// </summary>
        public class Pollulant
        {
            string Name;
            string Units;
            double Crain;
            double Cgw;
            double Cii;
            double Kdecay;
            bool Sflag;
            string CoPoll;
            double CoFract;

            public Pollulant(string Name, string Units, double Crain, double Cgw, double Cii, double Kdecay, bool Sflag, string CoPoll, double CoFract)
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
        /// Like Pollulant, a constructor-filled record with private fields. addLanduse creates it
        /// and the landuses list keeps it.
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
        /// Name is the key shared with subcNames, Subarea.Subcat, Infiltration.Subcat and the
        /// [Polygons] rows. Renaming it in one place without the others breaks the links between
        /// them.
        /// </summary>
        public class Subcatchment
        {
            public string Name;
            public string Rgage;
            public string OutID;
            public double Area;
            public double Imperv;
            public double Width;
            public double Slope;
            public double Clength;

            public string Spack;
            /// <summary>
            /// The outline that import copies from [Polygons] rows with the same subcatchment name,
            /// in table order.
            /// </summary>
            public List<point3D> vertices;

            public string Tag;

            /// <summary>
            /// Per-period results, allocated by retrieveResults with Nperiods entries. They are
            /// filled by position: the i-th subcatchment in the output file goes to
            /// subcatchments[i-1].
            /// </summary>
            public double[] Rainfall_time;
            public double[] Infil_time;
            public double[] RunOff_time;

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
                this.vertices = new List<point3D>();
            }

            /// <summary>
            /// Area uses the LANDAREA factor and Width the LENGTH factor; Imperv, Slope and Clength
            /// keep their values. Example with "US-&gt;SI": 10 ac becomes 4.04685468 ha.
            /// </summary>
            public void Convert(string umode)
            {
                double kl = SWMM.getConversionUnit(SWMM.ConversionType.LANDAREA, umode);
                this.Area = this.Area * kl;
                kl = SWMM.getConversionUnit(SWMM.ConversionType.LENGTH, umode);
                this.Width = this.Width * kl;
            }
        }
        public class Subarea
        {
            public string Subcat;
            public double Nimp;
            public double Nperv;
            public double Simp;
            public double Sperv;
            public double Zero;
            /// <summary>
            /// The constructor always overwrites this default with its RouteTo argument.
            /// </summary>
            public string RouteTo = "OUTLET";
            /// <summary>
            /// Defaults to 100; getAsInpFile writes subarea columns only up to RouteTo, so this
            /// value never reaches the file.
            /// </summary>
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
            /// Simp and Sperv are scaled with LENGTH. The roughness values and the zero-storage
            /// percentage are left as they are.
            /// </summary>
            public void Convert(string umode)
            {
                double kl = SWMM.getConversionUnit(SWMM.ConversionType.LENGTH, umode);
                this.Simp = this.Simp * kl;
                this.Sperv = this.Sperv * kl;
            }
        }
        /// <summary>
        /// One class holds all three infiltration models. tinfil records which constructor was
        /// used, and the fields of the other models stay zero.
        /// </summary>
        public class Infiltration
        {
            public enum tInfil
            {
                Horton = 0,
                Green_Ampt = 1,
                Curve_Number = 2
            }
            public string Subcat;
            /// <summary>
            /// getAsInpFile writes only Horton entries; Green-Ampt and Curve Number entries stay in
            /// the list but produce no line.
            /// </summary>
            public tInfil tinfil;

            // Horton
            public double MaxRate;
            public double MinRate;
            public double Decay;
            public double DryTime;
            public double MaxInf;

            // Green-Ampt
            public double Suction;
            public double Conduct;
            public double InitDef;

            // CurveNumber
            public double CurveNo;


            /// <summary>
            /// The Horton form fills the five Horton fields. DryTime is shared with the Curve
            /// Number form.
            /// </summary>
            public Infiltration(tInfil tinfil, string Subcat, double MaxRate, double MinRate, double Decay, double DryTime, double MaxInf)
            {
                this.tinfil = tinfil;
                this.Subcat = Subcat;

                // Horton
                this.MaxRate = MaxRate;
                this.MinRate = MinRate;
                this.Decay = Decay;
                this.DryTime = DryTime;
                this.MaxInf = MaxInf;
            }
            /// <summary>
            /// The Green-Ampt form takes three doubles after the name and the Curve Number form
            /// takes two, so the argument count picks the overload.
            /// </summary>
            public Infiltration(tInfil tinfil, string Subcat, double Suction, double Conduct, double InitDef)
            {
                this.tinfil = tinfil;
                this.Subcat = Subcat;

                // Green-Ampt
                this.Suction = Suction;
                this.Conduct = Conduct;
                this.InitDef = InitDef;
            }
            public Infiltration(tInfil tinfil, string Subcat, double CurveNo, double DryTime)
            {
                this.tinfil = tinfil;
                this.Subcat = Subcat;
                this.CurveNo = CurveNo;
                this.DryTime = DryTime;
            }

            /// <summary>
            /// MaxRate and MinRate are scaled with the RAINFALL factor and Decay with the LENGTH
            /// factor. The Green-Ampt and Curve Number fields and DryTime keep their values.
            /// </summary>
            public void Convert(string umode)
            {
                double kl = SWMM.getConversionUnit(SWMM.ConversionType.RAINFALL, umode);
                MaxRate *= kl;
                MinRate *= kl;

                kl = SWMM.getConversionUnit(SWMM.ConversionType.LENGTH, umode);
                Decay *= kl;
            }
        }
        /// <summary>
        /// An aquifer record whose constructor sets only Name, Por and WP; the remaining fields
        /// keep their default zeros.
        /// </summary>
        public class Aquifer
        {
            string Name;
            double Por;
            double WP;
            double FC;
            double K;
            double Ks;	/*'permeabilit·di riferimento'*/
            double porosity;	/*'volume aria adimensionale'*/
            double Ps;  /*'volume acqua a saturazione'*/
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
            double surface;
            double H;

            public Groundwater(string Subcat, string Aquifer, string Node)
            {
                this.Subcat = Subcat;
                this.Aquifer = Aquifer;
                this.Node = Node;
            }
        }
        /// <summary>
        /// A snowpack record whose constructor sets only Name and TYPE; every numeric field stays
        /// zero.
        /// </summary>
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
        /// The part shared by every node kind. addCoord copies x and y from the coordinate list,
        /// and the kind-specific subclasses add their own depth and shape fields.
        /// </summary>
        public class Node
        {
            public string Name;
            public double Elev;
            public double x;
            public double y;

            public string Tag;

            //useResults
            //Depth output.time a time step 	bottom	Depth in feet (meters) above invert in ft(m)
            //Head output.time a time step	bottom	Water surface elevation in feet (meters) in ft(m)
            //Volume output.time a time step	bottom	Stored + ponded volume in ft(m3)(compensazione ft ovvero compens ft3/conversion factor)
            //Lateral inflow output.time a time step	top	Total lateral inflow (runoff plus infiltration) summed over all subcatchments in cfs(m3/s)(stessa compensazione precedente)
            //Total Inflow output.time a time step	bottom	Flow in cfs()(m3/s) but not in m simplification, see v 5.1.008)		
            //Flooding output.time a time step	bottom 	Overflow rate in cfs(m3/s)(stessa compensazione precedente)

            public virtual void Convert(string umode)
            {
                // Outfall and Divider have no override, so elevation and both coordinates are all
                // that change for them. Junction and Storage call this first and then scale their
                // own depths.
                double kl = SWMM.getConversionUnit(SWMM.ConversionType.LENGTH, umode);
                this.Elev = this.Elev * kl;
                this.x = this.x * kl;
                this.y = this.y * kl;
            }
        }
        /// <summary>
        /// When a junction is added, its 1-based position in junctions is stored as "j.N" in
        /// nodeTypes, and retrieveResults uses that N to route node results here. Junctions must
        /// therefore only be appended, never reordered or removed.
        /// </summary>
        public class Junction : Node
        {
            public double Ymax;
            public double Y0;
            public double Ysur;
            public double Apond;
            /// <summary>
            /// Per-period arrays allocated by retrieveResults. They stay null until loadOutput has
            /// succeeded at least once.
            /// </summary>
            public double[] Depth_time;
            public double[] Head_time;
            public double[] Volume_time;
            public double[] LatInflow_time;
            public double[] TotalInflow_time;
            public double[] Flooding_time;

            /// <summary>
            /// Tag and coordinates are set afterwards, by addJunction and addCoord.
            /// </summary>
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
            /// Ymax and Y0 are scaled with LENGTH after the base conversion; Ysur and Apond keep
            /// their values.
            /// </summary>
            public override void Convert(string umode)
            {
                base.Convert(umode);
                double kl = SWMM.getConversionUnit(SWMM.ConversionType.LENGTH, umode);
                this.Ymax = this.Ymax * kl;
                this.Y0 = this.Y0 * kl;
            }
        }

        /// <summary>
        /// TYPE decides the [OUTFALLS] line. FREE and NORMAL write the gate flag right after the
        /// type, FIXED writes Stage first, and any other type gets no line.
        /// </summary>
        public class Outfall : Node
        {

            public string TYPE;
            public double Stage;
            public string Tcurve;
            public string Tseries;
            public bool Gate;

            public Outfall(string Name, double Elev, string TYPE, bool Gate)
            {
                this.Name = Name;
                this.Elev = Elev;
                this.TYPE = TYPE;
                this.Gate = Gate;
            }
        }
        /// <summary>
        /// findNode and getPoint search dividers last, after junctions, outfalls and storages.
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
            public bool Apond;

            public Divider(string Name, double Elev, string DivLink, string TYPE)
            {
                this.Name = Name;
                this.Elev = Elev;
                this.TYPE = TYPE;
            }

        }

        /// <summary>
        /// The add methods set TYPE to FUNCTIONAL or TABULAR. getAsInpFile writes A1, A2 and A0 for
        /// FUNCTIONAL and the Acurve name for anything else. Storages enter nodeNames but not
        /// nodeTypes, so retrieveResults never fills them.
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

            //useResults
            public double SH; // Depth in ft(m) 
            public double HC; // tempo in s

            public Storage(string Name, double Elev, double Ymax, double Y0, string TYPE)
            {
                this.Name = Name;
                this.Elev = Elev;
                this.Ymax = Ymax;
                this.Y0 = Y0;
                this.TYPE = TYPE;
            }

            /// <summary>
            /// After the base conversion, the depths use the length factor, A0 its square and A2
            /// the factor once; A1, Apond and Fevap keep their values.
            /// </summary>
            public override void Convert(string umode)
            {
                base.Convert(umode);

                double kl = SWMM.getConversionUnit(SWMM.ConversionType.LENGTH, umode);
                this.Ymax = this.Ymax * kl;
                this.Y0 = this.Y0 * kl;
                // With kl = 0.3048, A0 is multiplied by about 0.0929.
                this.A0 = this.A0 * kl * kl;
                this.A2 = this.A2 * kl;
            }
        }

        /// <summary>
        /// The base for the five link kinds. Its Convert does nothing, so pumps, orifices, weirs
        /// and outlets keep their values when the units change.
        /// </summary>
        public class Link
        {
            public string Name;
            public string Node1;
            public string Node2;
            public string Tag;

            /// <summary>
            /// Only the Conduit and Pump constructors create this list; Orifice, Weir and Outlet
            /// leave it null.
            /// </summary>
            public List<point3D> vertices;

            //useResult
            //Flow output.time a time step	middle	Signed instantaneous flow rate downstream through link in cfs (m 3/s)	
            //Depth output.time a time step	mid-point	Depth of flow at midpoint of link in feet (meters) above the link’s downstream invert in ft(m)				
            //Velocity  output.time a time step	mid-point	Velocity of flow at midpoint of link in feet/sec (meters/sec)	[Simplification: not ft/sec] in ft(m)/s
            //Volume output.time a time step			Volume of flow at at midpoint of link in cubic feet (cubic meters)	[Simplify: not in ft3] ft(m)3
            //Capacity output.time a time step	midpoint	Ratio of flow depth at the midpoint to full depth of the link’s cross-section	

            public virtual void Convert(string mode)
            {
            }
        }
        /// <summary>
        /// addConduit records the conduit in linkNames with its Tag as the value. retrieveResults
        /// reads a "c.N" code from that tag to find the conduit, where N is its 1-based position in
        /// conduits.
        /// </summary>
        public class Conduit : Link
        {
            public double Length;
            public double N;
            public double Z1;
            public double Z2;
            public double Q0;

            public string Section = "";

            /// <summary>
            /// retrieveResults allocates these arrays and stores each period. Flow is divided by
            /// 1000 when FLOW_UNITS is LPS, and depth is multiplied by 100 for metric units, before
            /// storage.
            /// </summary>
            public double[] Q_time;//Flow output.time a time step	middle	Signed instantaneous flow rate downstream through link in cfs (m 3/s)	
            public double[] h_time;//Depth output.time a time step	mid-point	Depth of flow at midpoint of link in feet (meters) above the link’s downstream invert in ft(m)				
            public double[] V_time; //Velocity  output.time a time step	mid-point	Velocity of flow at midpoint of link in feet/sec (meters/sec)	[Simplification: not ft/sec] in ft(m)/s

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

                this.vertices = new List<point3D>();
            }

            /// <summary>
            /// Length and the offsets Z1 and Z2 are scaled with LENGTH; Manning N and the initial
            /// flow Q0 are left as read.
            /// </summary>
            public override void Convert(string umode)
            {
                base.Convert(umode);

                double kl = SWMM.getConversionUnit(SWMM.ConversionType.LENGTH, umode);
                this.Length = this.Length * kl;
                this.Z1 = this.Z1 * kl;
                this.Z2 = this.Z2 * kl;

            }
        }
        /// <summary>
        /// getAsInpFile writes Status true as ON and false as OFF. import sets it true only for the
        /// exact text ON.
        /// </summary>
        public class Pump : Link
        {
            public string Pcurve;
            public double Startup;
            public double Shutoff;

            public bool Status = true;

            public Pump(string Name, string Node1, string Node2, string Pcurve, bool Status, double Startup, double Shutoff)
            {
                this.Name = Name;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.Pcurve = Pcurve;
                this.Status = Status;
                this.Startup = Startup;
                this.Shutoff = Shutoff;

                this.vertices = new List<point3D>();
            }
        }
        /// <summary>
        /// Its fields are private and only the constructor sets them. Like Weir and Outlet, it has
        /// no Convert override, so the base no-op applies.
        /// </summary>
        public class Orifice : Link
        {
            string TYPE;
            double Offset;
            double Cd;
            bool Flap;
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
            bool Flap;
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
            bool Flap;

            public Outlet(string Name, string Node1, string Node2, double Offset, string TYPE)
            {
                this.Name = Name;
                this.Node1 = Node1;
                this.Node2 = Node2;
                this.Offset = Offset;
            }
        }

        /// <summary>
        /// findXSection and findHConduit look a section up by its link name and take the first
        /// match. barrels starts at 1 and is not written to the file.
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
            public double barrels;

            public XSection(string link)
            {
                this.link = link;
                barrels = 1;
            }
            /// <summary>
            /// Only geom1 is set here; the other geometry fields keep their earlier values, which
            /// are zero for a new section.
            /// </summary>
            public void setCirc(double height)
            {
                this.shape = "CIRCULAR";
                this.geom1 = height;
            }
            public void setEgg(double height)
            {
                this.shape = "EGG";
                this.geom1 = height;
            }
            /// <summary>
            /// Height goes to geom1 and bottom width to geom2. The addXSectionRectangular wrappers
            /// take (B, H) and swap them into this order.
            /// </summary>
            public void setRectOpen(double height, double bottomWidth)
            {
                this.shape = "RECT_OPEN";
                this.geom1 = height;
                this.geom2 = bottomWidth;
            }
            public void setRectClosed(double height, double bottomWidth)
            {
                this.shape = "RECT_CLOSED";
                this.geom1 = height;
                this.geom2 = bottomWidth;
            }
            /// <summary>
            /// The four geometry slots receive height, bottom width and the two side slopes in that
            /// order.
            /// </summary>
            public void setTrapezodal(double height, double bottomWidth, double leftSlope, double rightSlope)
            {
                this.shape = "TRAPEZOIDAL";
                this.geom1 = height;
                this.geom2 = bottomWidth;
                this.geom3 = leftSlope;
                this.geom4 = rightSlope;
            }

            /// <summary>
            /// All four geometry fields get the same LENGTH factor, whatever the shape.
            /// </summary>
            public void Convert(string umode)
            {
                double kl = SWMM.getConversionUnit(SWMM.ConversionType.LENGTH, umode);
                this.geom1 = this.geom1 * kl;
                this.geom2 = this.geom2 * kl;
                this.geom3 = this.geom3 * kl;
                this.geom4 = this.geom4 * kl;
            }
        }

        /// <summary>
        /// Points keep their insertion order. import adds them in the order the rows appear, and
        /// getAsInpFile writes them in that order.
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
                this.points = new List<point2D>();
            }
            public void addPoint(double x, double y)
            {
                this.points.Add(new point2D(x, y));
            }
            /// <summary>
            /// The length factor comes from the mode and the flow factor from the exact old and new
            /// units. TYPE1 and PUMP1 curves scale x by the cube of the length factor, other curves
            /// whose type starts with TYPE or PUMP scale x once, and all other curves are left
            /// alone. Example from CFS to LPS: kl = 0.3048 and kq = 28.317, so a PUMP2 point (2, 1)
            /// becomes (0.6096, 28.317).
            /// </summary>
            public void Convert(string umode, SWMM.FlowUnitsType fromFlow, SWMM.FlowUnitsType toFlow)
            {
                double kl = SWMM.getConversionUnit(SWMM.ConversionType.LENGTH, umode);
                double kq = SWMM.getConversionFlow(fromFlow, toFlow);

                // This exact-match test must come before the StartsWith branch, because "TYPE1"
                // also starts with "TYPE". For feet to metres the cubed factor is about 0.0283.
                if (this.TYPE.Equals("TYPE1") || this.TYPE.Equals("PUMP1"))
                {
                    foreach (point2D p in this.points)
                    {
                        p.x = p.x * (Math.Pow(kl, 3));
                        p.y = p.y * kq;
                    }
                }
                else if (this.TYPE.StartsWith("TYPE") || this.TYPE.StartsWith("PUMP"))
                {
                    foreach (point2D p in this.points)
                    {
                        p.x = p.x * kl;
                        p.y = p.y * kq;
                    }
                }
            }
        }
        /// <summary>
        /// Multipliers from all rows of one pattern go into a single list; getAsInpFile splits it
        /// into rows of six.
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
                this.Multiplier = new List<double>();
            }
        }
        /// <summary>
        /// Exactly four pattern slots are kept, in the order given, and getAsInpFile writes all
        /// four after the baseline.
        /// </summary>
        public class DWF
        {
            public string Node;
            public string[] Patters;	
            public string Constituen = "FLOW";
            public double Baseline = 1;	

            /// <summary>
            /// The four pattern names go into a fresh array each time, so two DWF entries never
            /// share one.
            /// </summary>
            public DWF(string Node, string Constituen, double Baseline, string P1, string P2, string P3, string P4)
            {
                this.Node = Node;
                this.Constituen = Constituen;
                this.Baseline = Baseline;

                this.Patters = new string[4];
                this.Patters[0] = P1;
                this.Patters[1] = P2;
                this.Patters[2] = P3;
                this.Patters[3] = P4;
            }

        }
        public class InFlow
        {
        }
        /// <summary>
        /// Date and Hour are kept as text. addTimeSerieTIME leaves both empty, and getAsInpFile
        /// then writes the row with a blank date column.
        /// </summary>
        public class TimeSerie
        {
            public string Name;
            public string Date;
            public string Hour;
            public string Time;
            public double Value;
            public string Fname;

            /// <summary>
            /// Static fields are shared by every TimeSerie in the process, across all models.
            /// </summary>
            public static string curName = "";
            public static DateTime? curDate = null;

            public TimeSerie(string Name, string Date,string Hour, string Time, double Value)
            {
                this.Name = Name;
                this.Date = Date;
                this.Hour = Hour;
                this.Time = Time;
                this.Value = Value;
            }

            
            /// <summary>
            /// Returns the current clock time; getFullDate keeps only its year, month and day.
            /// </summary>
            private DateTime getDate()
            {
                return DateTime.Now;
            }
            /// <summary>
            /// Reads the hours from a two-part "h:mm" Time. A three-part value such as "1:45:0"
            /// from addTimeSerieTIME gives 0 here, as does a null or blank Time. Text that is not a
            /// number throws FormatException from Convert.ToInt16.
            /// </summary>
            private int getHours()
            {
                if (Time != null && !Time.Equals(""))
                {
                    string[] strs = Time.Split(':');
                    if (strs != null && strs.Length == 2)
                    {
                        int a1 = System.Convert.ToInt16(strs[0]);
                        return a1;
                    }
                }
                return 0;
            }
            /// <summary>
            /// Same rule as getHours, taking the second part: "1:30" gives 30.
            /// </summary>
            private int getMinutes()
            {
                if (Time != null && !Time.Equals(""))
                {
                    string[] strs = Time.Split(':');
                    if (strs != null && strs.Length == 2)
                    {
                        int a2 = System.Convert.ToInt16(strs[1]);
                        return a2;
                    }
                }
                return 0;
            }
            /// <summary>
            /// Joins today's date with the parsed hour and minute, with seconds zero. An hour above
            /// 23 or minutes above 59 make the DateTime constructor throw
            /// ArgumentOutOfRangeException.
            /// </summary>
            public DateTime getFullDate()
            {
                DateTime d = getDate();
                return new DateTime(d.Year, d.Month, d.Day, getHours(), getMinutes(), 0);
            }
            /// <summary>
            /// Value is scaled with LENGTH, whatever the series measures.
            /// </summary>
            public void Convert(string umode)
            {
                double kl = SWMM.getConversionUnit(SWMM.ConversionType.LENGTH, umode);
                this.Value = this.Value * kl;
            }
        }
        /// <summary>
        /// Each instance is one line of a control rule. key holds the leading keyword, text holds
        /// the rest, and getText joins them with one space.
        /// </summary>
        public class Control
        {
            public string key;
            public string text;
            /// <summary>
            /// The tests are case-sensitive and run in this order. A line that starts with none of
            /// the keywords leaves key and text null, and getText then returns a single space.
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
                    // For IF three characters are cut, so the keyword and the separator after it
                    // go: "IF NODE J1 DEPTH > 5" keeps "NODE J1 DEPTH > 5".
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
            /// In C#, null operands of string concatenation act as empty text, so this never
            /// throws.
            /// </summary>
            public string getText()
            {
                return key + " " + text;
            }
        }

        /// <summary>
        /// A named x,y pair used for node coordinates, link vertices, polygon vertices and symbols.
        /// Name is the node, link, subcatchment or gage the point belongs to.
        /// </summary>
        public class linkPoint : point3D
        {
            public string Name;
            public linkPoint(string Name, double x, double y) : base(x,y)
            {
                this.Name = Name;
            }
            /// <summary>
            /// changeUDM calls this for coords, vertices and polygons; symbols are not passed
            /// through it.
            /// </summary>
            public void Convert(string umode)
            {
                double kl = SWMM.getConversionUnit(SWMM.ConversionType.LENGTH, umode);
                this.x = this.x * kl;
                this.y = this.y * kl;
            }
        }

        /// <summary>
        /// loadErrors builds these from report lines. link and bodymessage keep their initial
        /// values there.
        /// </summary>
        public class MsgError
        {
            public int code;
            public string message;
            public int level; // 0-warn  1-error
            public string link;
            public string bodymessage = "";

            public MsgError(int code, string message, int level)
            {
                this.code = code;
                this.message = message;
                this.level = level;
                this.link = "";
            }
        }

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
        public List<Junction> junctions;
        public List<Outfall> outfalls;
        public List<Divider> dividers;
        public List<Storage> storages;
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
        /// coords drive the [COORDINATES] output and node positions. vertices and polygons keep
        /// every imported row here, and copies also go onto Conduit, Pump and
        /// Subcatchment.vertices.
        /// </summary>
        public List<linkPoint> coords;
        public List<linkPoint> vertices;
        public List<linkPoint> polygons;
        public List<linkPoint> symbols;

        //Risultati
        public int magic;
        /// <summary>
        /// loadOutputOpen fills the fields from magic to poll from the first seven ints of the
        /// binary output, in declaration order.
        /// </summary>
        public int version;
        public int flows; // Code for flow units used (see LPU.H)
        public int subc; // Number of subcatchments
        public int nodes; // Number of drainage system nodes
        public int links; // Number of drainage system links
        public int poll; // Number of pollutants simulated
        /// <summary>
        /// Set twice: first from the end of the file by loadOutput, which uses it to size the
        /// result arrays, and again by loadOutputEnd.
        /// </summary>
        public int Nperiods; // Number of computational periods
        /// <summary>
        /// A positive value read from the end of the file stops loadOutput before any results are
        /// read.
        /// </summary>
        public int errorCode;

        public string[] subcIDs; // ID names of each subcatchment
        public string[] linksIDs; // ID names of each link
        public string[] nodesIDs; // ID names of each node
        public string[] pollIDs; // Pollutant names

        /// <summary>
        /// Per-element input values from the header: one value per subcatchment, three per node,
        /// five per link and three codes per pollutant.
        /// </summary>
        private float[] subcData;
        private float[,] nodesData;
        private float[,] linksData;
        private float[,] pollData;

        /// <summary>
        /// Scratch space for header ints. The longest run read at once is nine, so ten slots are
        /// enough.
        /// </summary>
        int[] k = new int[10];
        /// <summary>
        /// Holds the system variable codes, one per MAX_SYS_RESULTS slot, when the header declares
        /// that count.
        /// </summary>
        int[] sysData = new int[MAX_SYS_RESULTS];

        /// <summary>
        /// The double read just before reportStep, at the end of the header.
        /// </summary>
        double zStep;
        public int reportStep; // Reporting time step (sec)
        /// <summary>
        /// These counts come from the MAX_ constants and the pollutant count; they size the third
        /// dimension of the result arrays.
        /// </summary>
        public int NsubcatchResults; // Number of reporting variables per subcatchment
        public int NnodeResults; // Number of reporting variables per node
        public int NlinkResults; // Number of reporting variables per link

        /// <summary>
        /// The actual index order is [period, element, variable], with periods from 0 to Nperiods-1
        /// and elements in file order.
        /// </summary>
        public float[,,] subcResultData; // Results for subcatchments, reporting periods, variables
        public float[,,] nodesResultData; // Results for nodes, reporting periods, variables
        public float[,,] linksResultData; // Results for links, reporting periods, variables
        /// <summary>
        /// Indexed [period, variable], with MAX_SYS_RESULTS variables.
        /// </summary>
        public float[,] sysResultData; // Time series results for system, reporting periods, variables

        public List<MsgError> errors;

        /// <summary>
        /// subcNames, nodeNames and linkNames map an element ID to its Tag. Dictionary.Add throws
        /// ArgumentException for a repeated key, so each ID can be added once per dictionary. All
        /// node kinds share nodeNames, and conduits and pumps share linkNames.
        /// </summary>
        public Dictionary<string, string> subcNames;
        public Dictionary<string, string> nodeNames;
        /// <summary>
        /// Maps a node ID to "j.N" or "o.N", where N is the 1-based position in junctions or
        /// outfalls when the node was added; retrieveResults relies on it to find junctions.
        /// </summary>
        public Dictionary<string, string> nodeTypes;
        public Dictionary<string, string> linkNames;
        public Dictionary<string, string> linkTypes;

        /// <summary>
        /// Every list and dictionary starts empty, so the add methods and loaders can append
        /// without null checks; evaporation starts at 0.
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

        //
        // M E T H O D
        //
        public void addCommand(string jsoncmd)
        {
        }
        //
        // T I T L E
        //
        public void setTitle(string title)
        {
            this.title = title;
        }
        //
        // E V A P O R A T I O N
        //
        public void setEvaporationConstant(double evap)
        {
            this.evaporation.evap = evap;
        }
        //
        // T I M E   S E R I E S
        //
        public void setMap(double xmin, double ymin, double xmax, double ymax)
        {
            // Besides the limits, this marks them as set and sets Units to "None", so getAsInpFile
            // writes both a DIMENSIONS line and a Units line under [MAPS].
            this.backdrop.xmin = xmin;
            this.backdrop.ymin = ymin;
            this.backdrop.xmax = xmax;
            this.backdrop.ymax = ymax;
            this.backdrop.bLimits = true;
            this.backdrop.Units = "None";
        }
        /// <summary>
        /// Stores Time as "h:m:s" text. A value containing a colon is kept as given; anything else
        /// is read as decimal hours and split into truncated hours, minutes and seconds. Example
        /// with a culture that uses '.' as decimal separator: "1.75" gives 1 hour, 0.75 × 60 = 45
        /// minutes and 0 seconds, so "1:45:0". The series is appended with an empty Date and Hour.
        /// </summary>
        public TimeSerie addTimeSerieTIME(string name, string Time, double Value)
        {
            string form1 = Time;
            if (!Time.Contains(':'))
            {
                double di = Convert.ToDouble(Time);
                int ih = (int)Math.Truncate(di);
                double imin1 = (di - ih) * 60;
                int imin = (int)Math.Truncate(imin1);
                int isec = (int)Math.Truncate(((imin1 - imin) * 60));
                // The "0" format adds no zero padding, so 5 minutes are written "5": 1.0833… hours
                // become "1:5:0" or close to it after truncation.
                form1 = ih.ToString("0") + ":" + imin.ToString("0") + ":" + isec.ToString("0");
            }
            TimeSerie ts = new TimeSerie(name, "", "", form1, Value); // add time serie
            timeseries.Add(ts);
            return ts;
        }

        //
        // R A I N G A G E S
        //
        public RainGage addRainGageTimeSeries(string name, string form, string Intv1, double SCF, string Tseries)
        {
            // add et point
            RainGage rg = new RainGage(name, form, Intv1, SCF, Tseries);
            raingages.Add(rg);
            return rg;
        }
        //
        // S U B C A T C H M E N T S
        //
        public Subcatchment addSubcatchment(string ID, string Rgage, string OutID, double Area, double Imperv, double Width, double Slope, double Clength, string Tag)
        {
            Subcatchment subc = new Subcatchment(ID, Rgage, OutID, Area, Imperv, Width, Slope, Clength, Tag);
            // The subcatchment joins the list before subcNames.Add runs. A repeated ID therefore
            // leaves the new subcatchment in the list while the dictionary call throws
            // ArgumentException back to the caller.
            this.subcatchments.Add(subc);
            this.subcNames.Add(ID, Tag);
            return subc;
        }
        
        //
        // S U B A R E A S
        //
        public Subarea addSubarea(string subcat, double Nimp, double Nperv, double Simp, double Sperv, double Zero, string RouteTo)
        {
            // add subarea
            Subarea subarea = new Subarea(subcat, Nimp, Nperv, Simp, Sperv, Zero, RouteTo);
            // Nothing checks that subcat names an existing subcatchment; for a repeated name,
            // findSubArea later returns the first entry.
            subareas.Add(subarea);
            return subarea;
        }

        //
        // I N F I L T R A T I O N S
        //

        public Infiltration addInfiltrationHorton(string subcat, double MaxRate, double MinRate, double Decay, double DryTime, double MaxInf)
        {
            // Each infiltration helper fixes the model tag before calling the matching
            // constructor; getAsInpFile writes only the Horton ones.
            Infiltration infiltration = new Infiltration(Infiltration.tInfil.Horton, subcat, MaxRate, MinRate, Decay, DryTime, MaxInf);
            infiltrations.Add(infiltration);
            return infiltration;
        }
        public Infiltration addInfiltrationGreenAmpt(string subcat, double Suction, double Conduct, double InitDef)
        {
            Infiltration infiltration = new Infiltration(Infiltration.tInfil.Green_Ampt, subcat, Suction, Conduct, InitDef);
            infiltrations.Add(infiltration);
            return infiltration;
        }
        public Infiltration addInfiltrationCurveNumber(string subcat, double CurveNo,double DryTime)
        {
            Infiltration infiltration = new Infiltration(Infiltration.tInfil.Curve_Number, subcat, CurveNo, DryTime);
            infiltrations.Add(infiltration);
            return infiltration;
        }

        //
        // P O L L U L A N T S
        //
        public Pollulant addPollulant(string Name, string Units, double Crain, double Cgw, double Cii, double Kdecay, bool Sflag, string CoPoll, double CoFract) {
            // Pollutants, land uses, coverages, buildup and washoff are only kept in their lists;
            // getAsInpFile writes headers for their sections but no data rows.
            Pollulant pollulant = new Pollulant(Name, Units, Crain, Cgw, Cii, Kdecay, Sflag, CoPoll,CoFract);
            this.pollulants.Add(pollulant);
            return pollulant;
        }
        //
        // L A N D U S E S
        //
        public Landuse addLanduse(string Name, double SweepInterval, double Availability, double LastSweep) {
            Landuse landuse = new Landuse(Name, SweepInterval, Availability, LastSweep);
            this.landuses.Add(landuse);
            return landuse;
        }
        //
        // C O V E R A G E S
        //
        public Coverage addCoverage(string Subcat, string Landuse, double Percent) {
            Coverage coverage = new Coverage(Subcat, Landuse, Percent);
            this.coverages.Add(coverage);
            return coverage;
        }
        //
        // B U I L D U P
        //
        public Buildup addBuildup(string Landuse, string Pollutant, string FuncType, double C1, double C2, double C3, string PerUnit) {
            Buildup buildup = new Buildup(Landuse, Pollutant,  FuncType, C1, C2, C3, PerUnit);
            this.buildups.Add(buildup);
            return buildup;
        }
        //
        // W A S H O F F
        //
        public Washoff addWashoff(string Landuse, string Pollutant, string FuncType, double C1, double C2, double SweepEffic, double BMPEffic) {
            Washoff washoff = new Washoff(Landuse, Pollutant, FuncType, C1, C2, SweepEffic, BMPEffic);
            this.washoffs.Add(washoff);
            return washoff;
        }

        //
        // J U N C T I O N
        //
        public Junction addJunction(string ID, double Elev, double Ymax, double Y0, double Ysur, double Apond, string Tag)
        {
            Junction junction = new Junction(ID, Elev, Ymax, Y0, Ysur, Apond);
            junction.Tag = Tag;
            // nodeNames.Add runs first, so a repeated ID throws before nodeTypes or junctions
            // change. The same ID used earlier for an outfall or storage also throws here.
            this.nodeNames.Add(ID, Tag);
            // Count + 1 is read before the append, so it is the 1-based position this junction
            // takes. The third junction gets "j.3", which retrieveResults turns back into
            // junctions[2].
            this.nodeTypes.Add(ID, "j." + (this.junctions.Count + 1));
            this.junctions.Add(junction);
            return junction;
        }
        //
        // O U T F A L L
        //
        public Outfall addOutfallFree(string ID, double Elev, bool Gate, string Tag)
        {
            // out1	0	FREE	NO
            Outfall outfall = new Outfall(ID, Elev, "FREE", Gate);
            outfall.Tag = Tag;
            this.nodeNames.Add(ID, Tag);
            // Outfalls get "o.N" codes the same way junctions get "j.N"; retrieveResults uses only
            // the "j." ones.
            this.nodeTypes.Add(ID, "o." + (this.outfalls.Count + 1));

            this.outfalls.Add(outfall);
            return outfall;
        }
        /// <summary>
        /// Registers and appends an outfall the same way as addOutfallFree but with TYPE "NORMAL";
        /// its line carries the gate flag right after the type.
        /// </summary>
        public Outfall addOutfallNormal(string ID, double Elev, bool Gate, string Tag)
        {
            // out04	0	NORMAL	NO
            Outfall outfall = new Outfall(ID, Elev, "NORMAL", Gate);
            outfall.Tag = Tag;
            this.nodeNames.Add(ID, Tag);
            this.nodeTypes.Add(ID, "o." + (this.outfalls.Count + 1));
            this.outfalls.Add(outfall);
            return outfall;
        }
        /// <summary>
        /// Like the FREE form, but Stage is stored and written between the type and the gate flag.
        /// </summary>
        public Outfall addOutfallFixed(string ID, double Elev, double Stage, bool Gate, string Tag)
        {
            // out1	0	FIXED	0	NO
            Outfall outfall = new Outfall(ID, Elev, "FIXED", Gate);
            outfall.Tag = Tag;
            this.nodeNames.Add(ID, Tag);
            this.nodeTypes.Add(ID, "o." + (this.outfalls.Count + 1));

            outfall.Stage = Stage;
            this.outfalls.Add(outfall);
            return outfall;
        }

        //
        // S T O R A G E
        //

        //St5	1.5	1.5	0	TABULAR	curva2	0	0
        public Storage addStorageTabular(string Name, double Elev, double Ymax, double Y0, string Tag)
        {
            Storage storage = new Storage(Name, Elev, Ymax, Y0, "TABULAR");
            storage.Tag = Tag;
            // Storages enter nodeNames but not nodeTypes, so no node results are routed to them.
            // Acurve stays unset unless the caller assigns it afterwards.
            this.nodeNames.Add(Name, Tag);
            this.storages.Add(storage);
            return storage;
        }
        //St2	2.0	1.5	3	FUNCTIONAL	0	1000	0	0	0
        public Storage addStorageFunctional(string Name, double Elev, double Ymax, double Y0, double A1, double A2, double A0, double APond, double Fevap, string Tag)
        {
            // add et point
            Storage storage = new Storage(Name, Elev, Ymax, Y0, "FUNCTIONAL");
            // The constructor takes only the values common to every storage, so the FUNCTIONAL
            // coefficients are set afterwards.
            storage.A1 = A1;
            storage.A2 = A2;
            storage.A0 = A0;
            storage.Apond = APond;
            storage.Fevap = Fevap;
            storage.Tag = Tag;
            this.nodeNames.Add(Name, Tag);
            this.storages.Add(storage);
            return storage;
        }

        //
        // C O O R D I N A T E S
        //
        public Node findNode(string Name)
        {
            // Searches junctions, outfalls, storages and dividers in that order and returns the
            // first name match, so an ID used by two kinds resolves to the earlier kind. It
            // returns null when nothing matches.
            foreach (Junction j in this.junctions)
            {
                if (j.Name.Equals(Name))
                {
                    return j;
                }
            }
            foreach (Outfall j in this.outfalls)
            {
                if (j.Name.Equals(Name))
                {
                    return j;
                }
            }
            foreach (Storage j in this.storages)
            {
                if (j.Name.Equals(Name))
                {
                    return j;
                }
            }
            foreach (Divider j in this.dividers)
            {
                if (j.Name.Equals(Name))
                {
                    return j;
                }
            }
            return null;
        }

        /// <summary>
        /// A linear search by exact, case-sensitive name. It returns the first match or null, as do
        /// the other find methods below.
        /// </summary>
        public Subcatchment findSubcatchment(string Name)
        {
            foreach (Subcatchment j in this.subcatchments)
            {
                if (j.Name.Equals(Name))
                {
                    return j;
                }
            }
            return null;
        }

        public Junction findJunction(string Name)
        {
            foreach (Junction j in this.junctions)
            {
                if (j.Name.Equals(Name))
                {
                    return j;
                }
            }
            return null;
        }
        public RainGage findRainGage(string Name)
        {
            foreach (RainGage j in this.raingages)
            {
                if (j.name.Equals(Name))
                {
                    return j;
                }
            }
            return null;
        }
        public XSection findXSection(string LinkName)
        {
            foreach (XSection j in this.xsections)
            {
                if (j.link.Equals(LinkName))
                {
                    return j;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns geom1 of the first cross-section listed for this conduit when its shape is
        /// CIRCULAR. It returns 0 for any other shape or when the conduit has no section.
        /// </summary>
        public double findHConduit(Conduit c)
        {
            double h = 0;
            foreach (XSection j in this.xsections)
            {
                if (j.link.Equals(c.Name))
                {
                    if (!j.shape.Equals("CIRCULAR"))
                    {
                        break;
                    }
                    h = j.geom1;
                    break;
                }
            }
            return h;
        }

        /// <summary>
        /// Returns the first conduit in list order that leaves the node; other conduits from the
        /// same node are not considered, and pumps are not searched.
        /// </summary>
        public Conduit findConduitByStartNode(string Name) 
        {
            foreach (Conduit j in this.conduits)
            {
                if (j.Node1.Equals(Name))
                {
                    return j;
                }
            }
            return null;
        }
        /// <summary>
        /// The counterpart for the downstream end: the first conduit in list order that enters the
        /// node.
        /// </summary>
        public Conduit findConduitByEndNode(string Name)
        {
            foreach (Conduit j in this.conduits)
            {
                if (j.Node2.Equals(Name))
                {
                    return j;
                }
            }
            return null;
        }
        public Pattern findPattern(string Name)
        {
            foreach (Pattern j in this.patterns)
            {
                if (j.Name.Equals(Name))
                {
                    return j;
                }
            }
            return null;
        }
        public Curve findCurve(string Name)
        {
            foreach (Curve j in this.curves)
            {
                if (j.Name.Equals(Name))
                {
                    return j;
                }
            }
            return null;
        }
        public Conduit findConduit(string Name)
        {
            foreach (Conduit j in this.conduits)
            {
                if (j.Name.Equals(Name))
                {
                    return j;
                }
            }
            return null;
        }
        /// <summary>
        /// Matches on Subcat and returns the first subarea recorded for that subcatchment.
        /// </summary>
        public Subarea findSubArea(string Name)
        {
            foreach (Subarea j in this.subareas)
            {
                if (j.Subcat.Equals(Name))
                {
                    return j;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the first infiltration entry for the subcatchment whatever its model. tinfil
        /// tells which fields hold values.
        /// </summary>
        public Infiltration findInfiltrationHorton(string Name)
        {
            foreach (Infiltration j in this.infiltrations)
            {
                if (j.Subcat.Equals(Name))
                {
                    return j;
                }
            }
            return null;
        }
        public Outfall findOutfall(string Name)
        {
            foreach (Outfall j in this.outfalls)
            {
                if (j.Name.Equals(Name))
                {
                    return j;
                }
            }
            return null;
        }
        public Storage findStorage(string Name)
        {
            foreach (Storage j in this.storages)
            {
                if (j.Name.Equals(Name))
                {
                    return j;
                }
            }
            return null;
        }
        public Divider findDivider(string Name)
        {
            foreach (Divider j in this.dividers)
            {
                if (j.Name.Equals(Name))
                {
                    return j;
                }
            }
            return null;
        }

        /// <summary>
        /// The point is always recorded in coords, then copied onto the first junction, outfall or
        /// storage with that name; dividers and unknown names keep only the coords entry. The
        /// lookup happens at this moment, so nodes must exist before their coordinates are added,
        /// which is why import reads [COORDINATES] after the node sections.
        /// </summary>
        public linkPoint addCoord(string Node, double x, double y)
        {
            linkPoint coord = new linkPoint(Node, x, y);
            this.coords.Add(coord);

            Junction j = findJunction(Node);
            if (j != null)
            {
                j.x = x;
                j.y = y;
            }
            else
            {
                Outfall o = findOutfall(Node);
                if (o != null)
                {
                    o.x = x;
                    o.y = y;
                }
                else
                {
                    Storage s = findStorage(Node);
                    if (s != null)
                    {
                        s.x = x;
                        s.y = y;
                    }
                }
            }
            return coord;
        }

        /// <summary>
        /// The vertex is stored only in the shared list here; getLinkPolyline later gathers a
        /// link's vertices by name in insertion order.
        /// </summary>
        public linkPoint addVertex(string Conduit, double x, double y)
        {
            linkPoint vertex = new linkPoint(Conduit, x, y);
            this.vertices.Add(vertex);
            return vertex;
        }

        public linkPoint addPoligonVertex(string SubCat, double x, double y)
        {
            linkPoint polygon = new linkPoint(SubCat, x, y);
            this.polygons.Add(polygon);
            return polygon;
        }
        public linkPoint addSymbolCoords(string Symbol, double x, double y)
        {
            linkPoint symbol = new linkPoint(Symbol, x, y);
            this.symbols.Add(symbol);
            return symbol;
        }

        /// <summary>
        /// linkNames.Add throws for a repeated ID before the conduit is appended. Pumps use the
        /// same dictionary, so a pump and a conduit cannot share an ID.
        /// </summary>
        public Conduit addConduit(string ID, string Node1, string Node2, double Length, double N, double Z1, double Z2, double Q0, string Tag)
        {
            Conduit conduit = new Conduit(ID, Node1, Node2, Length, N, Z1, Z2, Q0);
            conduit.Tag = Tag;

            this.linkNames.Add(ID, Tag);
            this.conduits.Add(conduit);

            return conduit;
        }
        /// <summary>
        /// Startup and Shutoff are stored, but getAsInpFile writes only name, nodes, curve and
        /// status.
        /// </summary>
        public Pump addPump(string ID, string Node1, string Node2, string Curve, bool Status, double Startup, double Shutoff, string Tag)
        {
            Pump pump = new Pump(ID, Node1, Node2, Curve, Status, Startup, Shutoff);
            pump.Tag = Tag;

            this.linkNames.Add(ID, Tag);
            this.pumps.Add(pump);

            return pump;
        }
        /// <summary>
        /// The shape helpers create a fresh section with one barrel, set its shape and size, and
        /// append it. Nothing checks that the link exists or already has a section; the find
        /// methods return the first section for a link.
        /// </summary>
        public XSection addXSectionCircular(string link, double D)
        {
            XSection xsection = new XSection(link);
            xsection.setCirc(D);
            this.xsections.Add(xsection);
            return xsection;

        }
        public XSection addXSectionEgg(string link, double D)
        {
            XSection xsection = new XSection(link);
            xsection.setEgg(D);
            this.xsections.Add(xsection);
            return xsection;

        }
        public XSection addXSectionRectangularOpen(string link, double B, double H)
        {
            XSection xsection = new XSection(link);
            // The arguments are reordered: this wrapper takes (B, H) but setRectOpen expects
            // height first.
            xsection.setRectOpen(H, B);
            this.xsections.Add(xsection);
            return xsection;
        }
        public XSection addXSectionRectangularClosed(string link, double B, double H)
        {
            XSection xsection = new XSection(link);
            xsection.setRectClosed(H, B);
            this.xsections.Add(xsection);
            return xsection;
        }
        public XSection addXSectionTrapezoidal(string link, double B, double H, double sxSlope, double dxSlope)
        {
            XSection xsection = new XSection(link);
            xsection.setTrapezodal(H, B, sxSlope, dxSlope);
            this.xsections.Add(xsection);
            return xsection;
        }

        /// <summary>
        /// import uses this generic form. The shape text is stored without any check, so whatever
        /// keyword the file held passes straight through to getAsInpFile.
        /// </summary>
        public XSection addXSection(string link, string shape, double geom1, double geom2, double geom3, double geom4)
        {
            XSection xsection = new XSection(link);
            xsection.shape = shape;
            xsection.geom1 = geom1;
            xsection.geom2 = geom2;
            xsection.geom3 = geom3;
            xsection.geom4 = geom4;
            this.xsections.Add(xsection);
            return xsection;
        }

        /// <summary>
        /// Produces the YES/NO text written for ALLOW_PONDING and SKIP_STEADY_STATE.
        /// </summary>
        private string toBool(bool value)
        {
            if (value)
            {
                return "YES";
            }
            return "NO";
        }

        /// <summary>
        /// Parses up to three colon-separated parts as hours, minutes and seconds; absent parts
        /// stay 0 and parts beyond three are ignored. A part that fails Convert.ToInt16 stops
        /// parsing and keeps the values already read, so "2:xx:10" gives 2:00:00. TimeSpan carries
        /// overflowing fields, so "0:90" becomes 1:30:00.
        /// </summary>
        public static TimeSpan hhmmss2TimeSpan(string hhmmss)
        {
            int hours = 0;
            int minutes = 0;
            int seconds = 0;
            string[] strs = hhmmss.Split(':');
            if (strs != null)
            {
                try
                {
                    if (strs.Length > 0)
                    {
                        hours = Convert.ToInt16(strs[0]);
                    }
                    if (strs.Length > 1)
                    {
                        minutes = Convert.ToInt16(strs[1]);
                    }
                    if (strs.Length > 2)
                    {
                        seconds = Convert.ToInt16(strs[2]);
                    }
                }
                catch
                {
                }
            }
            return new TimeSpan(hours, minutes, seconds);
        }

        //
        // G E N E R A  F I L E   S W M M
        //
        public string[] getAsInpFile()
        {
            // Lines are gathered in a list and returned as an array without line terminators; the
            // caller writes them out.
            List<string> ret = new List<string>();
            ret.Add("[TITLE]");
            ret.Add(";;Project Title/Notes");
            ret.Add(this.title);
            ret.Add("");

            ret.Add("[OPTIONS]");
            ret.Add(";;Option\t\t\tValue");
            ret.Add("FLOW_UNITS\t\t\t" + options.FLOW_UNITS);
            ret.Add("INFILTRATION\t\t\t" + options.INFILTRATION);
            ret.Add("FLOW_ROUTING\t\t\t" + options.FLOW_ROUTING);

            // Dates use MM/dd/yyyy, the same pattern import parses. No culture is passed, so the
            // current culture's date separator replaces each '/'.
            ret.Add("START_DATE\t\t\t" + options.START_DATE.ToString("MM/dd/yyyy"));
            ret.Add("START_TIME\t\t\t" + options.START_TIME);
            ret.Add("END_DATE\t\t\t" + options.END_DATE.ToString("MM/dd/yyyy"));
            ret.Add("END_TIME\t\t\t" + options.END_TIME);
            ret.Add("REPORT_START_DATE\t\t\t" + options.REPORT_START_DATE.ToString("MM/dd/yyyy"));
            ret.Add("REPORT_START_TIME\t\t\t" + options.REPORT_START_TIME);
            ret.Add("SWEEP_START\t\t\t" + options.SWEEP_START);
            ret.Add("SWEEP_END\t\t\t" + options.SWEEP_END);
            ret.Add("DRY_DAYS\t\t\t" + options.DRY_DAYS);
            ret.Add("REPORT_STEP\t\t\t" + options.REPORT_STEP);
            ret.Add("WET_STEP\t\t\t" + options.WET_STEP);
            ret.Add("DRY_STEP\t\t\t" + options.DRY_STEP);
            ret.Add("ROUTING_STEP\t\t\t" + options.ROUTING_STEP);
            ret.Add("ALLOW_PONDING\t\t\t" + toBool(this.options.ALLOW_PONDING));
            ret.Add("INERTIAL_DAMPING\t\t\t" + options.INERTIAL_DAMPING);
            ret.Add("VARIABLE_STEP\t\t\t" + options.VARIABLE_STEP.ToString(System.Globalization.CultureInfo.InvariantCulture));
            ret.Add("LENGTHENING_STEP\t\t\t" + options.LENGTHENING_STEP);
            ret.Add("MIN_SURFAREA\t\t\t" + options.MIN_SURFAREA.ToString(System.Globalization.CultureInfo.InvariantCulture));
            ret.Add("NORMAL_FLOW_LIMITED\t\t\t" + options.NORMAL_FLOW_LIMITED);
            ret.Add("SKIP_STEADY_STATE\t\t\t" + toBool(options.SKIP_STEADY_STATE));
            ret.Add("FORCE_MAIN_EQUATION\t\t\t" + options.FORCE_MAIN_EQUATION);
            ret.Add("LINK_OFFSETS\t\t\t" + options.LINK_OFFSETS);
            ret.Add("MIN_SLOPE\t\t\t" + options.MIN_SLOPE.ToString(System.Globalization.CultureInfo.InvariantCulture));
            ret.Add("");

            ret.Add("[EVAPORATION]");
            ret.Add(";;Data Source    Parameters");
            ret.Add(";;-------------- ----------------");
            // This section is written with fixed text on every call.
            ret.Add("CONSTANT\t\t\t0.0");
            ret.Add("DRY_ONLY\t\t\tNO");
            ret.Add("");

            ret.Add("[RAINGAGES]");
            ret.Add(";;Name Format    Interval SCF      Source");
            ret.Add(";; ---------------------------------------------");
            //R1	INTENSITY	0:15     1.0      FILE  	"rainGage\aaa.txt" 	 FT_AREAL
            //R2	INTENSITY   0:15     1.0      TIMESERIES TS1
            for (int i = 1; i <= raingages.Count; i++)
            {
                // A gage with Tseries text is written as a TIMESERIES source. Otherwise a gage
                // with Fname text is written as a FILE source with station and units. A gage with
                // neither gets no line.
                if (!raingages[i - 1].Tseries.Equals(""))
                {
                    ret.Add(raingages[i - 1].name + "\t" + raingages[i - 1].form + "\t" + raingages[i - 1].Intvl + "\t" + raingages[i - 1].SCF.ToString("0.##",System.Globalization.CultureInfo.InvariantCulture) + "\tTIMESERIES\t" + raingages[i - 1].Tseries);
                }
                else if (!raingages[i - 1].Fname.Equals(""))
                {
                    ret.Add(raingages[i - 1].name + "\t" + raingages[i - 1].form + "\t" + raingages[i - 1].Intvl + "\t" + raingages[i - 1].SCF.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "\tFILE\t" + raingages[i - 1].Fname + "\t" + raingages[i - 1].Sta + "\t" + raingages[i - 1].Units + "\t");
                }
            }
            ret.Add("");

            ret.Add("[SUBCATCHMENTS]");
            ret.Add(";Name\t\tRainGage\t\tOutlet\t\tArea\t\t%Imperv\t\tWidth\t\tSlope\t\tClenght");
            ret.Add(";;-------------- ---------------- ---------------- -------- -------- -------- -------- -------- ----------------");
            //S1	R1	    	JJ1	             5.0	 50              300    .50
            foreach (Subcatchment subc in this.subcatchments)
            {
                // Each number is rounded to at most two decimals by "0.##", so an area of 1.2345
                // is written 1.23 and 5.0 is written 5.
                ret.Add(subc.Name + "\t\t\t" + subc.Rgage + "\t\t\t\t" + subc.OutID + "\t\t\t" + subc.Area.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "\t\t\t" + subc.Imperv.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "\t\t\t" + subc.Width.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "\t\t\t" + subc.Slope.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)+ "\t\t\t" + subc.Clength.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
            }

            /*
             * [SUBCATCHMENTS]
             * ;;                                             Total    Pcnt.                Pcnt.    Pcnt.      Curb Snow
             * ;;Name          Raingage         Outlet          Area     Imperv   Width    Slope    Length   Pack
             * ;;-------------- ---------------- ---------------- -------- -------- -------- -------- -------- ----------------
             * BI              BC               POOL1            8.6841   34.704    80.545   0.8026   0.00     _6P21
             * P1              BC               TRI3             13.213   31.026    61.761   0.9064   0.00
             */
            ret.Add("");

            ret.Add("[SUBAREAS]");
            ret.Add(";Subcatchment\tN-Imperv\tN-Perv\tS-Imperv\tS-Perv\tPctZero\tRouteTo");
            ret.Add(";;-------------- ---------- ---------- ---------- ---------- ---------- ---------- ----------");
            //S1	0.01502	    0.150       0             0.0762      25	       OUTLET
           
            foreach (Subarea subarea in this.subareas)
            {
                // Nimp keeps up to six decimals and the other values four, so rounding can alter
                // very small roughness values between save and reload.
                ret.Add(subarea.Subcat + "\t" + subarea.Nimp.ToString("0.######",System.Globalization.CultureInfo.InvariantCulture) + "\t" + subarea.Nperv.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture) + "\t" + subarea.Simp.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture) + "\t" + subarea.Sperv.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture) + "\t" + subarea.Zero.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture) + "\t" + subarea.RouteTo);
            }
            /*
             * [SUBAREAS]
             * ;;Subcatchment   N-Imperv   N-Perv     S-Imperv   S-Perv     PctZero    RouteTo    PctRouted
             * ;;-------------- ---------- ---------- ---------- ---------- ---------- ---------- ----------
             * BI               .011       .15        0.05       0.05       25         OUTLET
             * P1               .011       .15        0.05       0.05       25         OUTLET
             */
            ret.Add("");

            ret.Add("[INFILTRATION]");
            ret.Add(";;Subcatchment\tMaxRate\tMinRate\tDecay\tDryTime\tMaxInfil");
            ret.Add(";;-------------- ---------- ---------- ---------- ---------- ----------");
            foreach (Infiltration infiltration in this.infiltrations)
            {
                // Only Horton entries produce a line; entries of the other models are left out of
                // the file.
                if (infiltration.tinfil == Infiltration.tInfil.Horton)
                    ret.Add(infiltration.Subcat + "\t" + infiltration.MaxRate.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "\t" + infiltration.MinRate.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "\t" + infiltration.Decay.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "\t" + infiltration.DryTime.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + "\t" + infiltration.MaxInf.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
            }
            /*
            * [INFILTRATION]
            * ;;Subcatchment    MaxRate    MinRate    Decay       DryTime    MaxInfil
            * ;;--------------  ---------  ---------  ----------  ---------  ----------
            * S5                .05        0.05        0             3.5        0
            */
            ret.Add("");

            ret.Add("[JUNCTIONS]");
            ret.Add(";;Name           Elevation  MaxDepth   InitDepth  SurDepth   Aponded");
            ret.Add(";;-------------- ---------- ---------- ---------- ---------- ----------");
            // Each junction line carries name, elevation, maximum depth and initial depth;
            // surcharge depth and ponded area are not written.
            foreach (Junction node in this.junctions)
            {
                //J1           0.0000       0             0 ;JUNCTION
                ret.Add(node.Name + "\t" + ExtConvert.ToString(node.Elev, 4) + "\t" + ExtConvert.ToString(node.Ymax) + "\t" + ExtConvert.ToString(node.Y0));
            }
            ret.Add("");

            ret.Add("[OUTFALLS]");
            ret.Add(";;Name           Elevation  Type       Stage Data       Gated    Route To");
            ret.Add(";;-------------- ---------- ---------- ---------------- -------- ----------------");
            //OUT1                 0 NORMAL           NO
            //OUT2                 0 FIXED            0.00  NO
            foreach (Outfall node in this.outfalls)
            {
                // FREE and NORMAL share one layout and FIXED adds the stage; any other TYPE text
                // produces no line.
                if (node.TYPE.Equals("FREE") || node.TYPE.Equals("NORMAL"))
                {
                    ret.Add(node.Name + "\t" + ExtConvert.ToString(node.Elev) + "\t" + node.TYPE + "\t" + (node.Gate ? "YES":"NO"));
                }
                else if (node.TYPE.Equals("FIXED"))
                {
                    ret.Add(node.Name + "\t" + ExtConvert.ToString(node.Elev) + "\t" + node.TYPE + "\t" + ExtConvert.ToString(node.Stage) + "\t" + (node.Gate ? "YES" : "NO"));
                }
            }
            
            ret.Add("");

            ret.Add("[STORAGE]");
            ret.Add(";;     Invert    Max.     Init.    Shape Shape                      Ponded Evap.");
            ret.Add(";;Name Elev.    Depth    Depth    Curve  Parameters                 Area Frac.");
            ret.Add(";;------------------------------------------------------------------------------------------------");
            //DIV2	1.50	8.5	0.0	FUNCTIONAL 0.0 0.0 0.0 0.0
            //WES	1.50	8.5	0.0	TABULAR		WIER	0.00	0.00
            foreach (Storage node in this.storages)
            {
                // FUNCTIONAL writes the three coefficients and then Apond; anything else is
                // written with the Acurve name and Apond. Fevap is not written.
                if (node.TYPE.Equals("FUNCTIONAL"))
                {
                    ret.Add(node.Name + "\t" + ExtConvert.ToString(node.Elev) + "\t" + ExtConvert.ToString(node.Ymax) + "\t" + ExtConvert.ToString(node.Y0) + "\t" + node.TYPE + "\t" + ExtConvert.ToString(node.A1) + "\t" + ExtConvert.ToString(node.A2) + "\t" + ExtConvert.ToString(node.A0) + "\t" + ExtConvert.ToString(node.Apond));
                }
                else
                {
                    ret.Add(node.Name + "\t" + ExtConvert.ToString(node.Elev) + "\t" + ExtConvert.ToString(node.Ymax) + "\t" + ExtConvert.ToString(node.Y0) + "\t" + node.TYPE + "\t" + node.Acurve + "\t" + ExtConvert.ToString(node.Apond));
                }
            }
            ret.Add("");

            ret.Add("[CONDUITS]");
            ret.Add(";\tInlet\tOutlet\t\tManning\tInlet\tOutlet\tInit");
            ret.Add(";Name\tNode\tNode\tLength\tN\tHeight\tHeight\tFlow");

            //C1	JJ1	  JJ2	         10.0	0.01324  0.0      0.0 0
            foreach (Conduit node in this.conduits)
            {
                ret.Add(node.Name + "\t" + node.Node1 + "\t" + node.Node2 + "\t" + ExtConvert.ToString(node.Length) + "\t" + ExtConvert.ToString(node.N, 4) + "\t" + ExtConvert.ToString(node.Z1) + "\t" + ExtConvert.ToString(node.Z2) + "\t" + ExtConvert.ToString(node.Q0));
            }
            ret.Add("");

            ret.Add("[PUMPS]");
            ret.Add(";;       Inlet   Outlet  Pump    Initial");
            ret.Add(";;Name   Node    Node    Curve   Status");
            ret.Add(";;---------------------------------------------------------------------------");
            foreach (Pump pump in this.pumps)
            {
                // Status is the only pump setting written after the curve.
                ret.Add(pump.Name + "\t" + pump.Node1 + "\t" + pump.Node2 + "\t" + pump.Pcurve + "\t" + (pump.Status ? "ON" : "OFF"));
            }
            ret.Add("");

            ret.Add("[XSECTIONS]");
            ret.Add(";;Link           Shape        Geom1            Geom2      Geom3      Geom4      Barrels    Culvert");
            ret.Add(";;-------------- ------------ ---------------- ---------- ---------- ---------- ---------- ----------");
            // Only the shape and the four geometry values are written; barrels and culvert are
            // not.
            foreach (XSection xsection in this.xsections)
            {
                //C1	CIRCULAR 2.5
                ret.Add(xsection.link + "\t" + xsection.shape + "\t" + ExtConvert.ToString(xsection.geom1) + "\t" + ExtConvert.ToString(xsection.geom2) + "\t" + ExtConvert.ToString(xsection.geom3) + "\t" + ExtConvert.ToString(xsection.geom4));
            }
            ret.Add("");

            ret.Add("[CONTROLS]");
            // Rule lines are written back one per Control, in stored order, rebuilt by getText.
            foreach (Control control in this.controls)
            {
                ret.Add(control.getText());
            }
            /*
             * [CONTROLS]
             * Rule R1
             * IF NODE J1 DEPTH > 5
             * THEN PUMP 12 STATUS = ON
             * AND PUMP 13 STATUS = ON
             * PRIORITY 1

             * Rule R2
             * IF NODE J1 DEPTH < 2
             * THEN PUMP 12 STATUS = OFF
             * AND PUMP 13 STATUS = OFF
             * PRIORITY 2
             */


            ret.Add("");

            // All four pattern slots are written tab-separated after the constituent and baseline.
            ret.Add("[DWF]");
            ret.Add(";;                                  Average    Time");
            ret.Add(";;Node             Parameter        Value      Patterns");
            ret.Add(";; -------------------------------------------------");
            /*
             * [DWF]
             * ;;Node Constituent Base Value Patterns
             * St5 flow .05 my_pattern my_pattern NOPAT
             */
            foreach (DWF dwf in this.dwfs)
            {
                ret.Add(dwf.Node + "\t" + dwf.Constituen + "\t" + ExtConvert.ToString(dwf.Baseline) + "\t" + dwf.Patters[0] + "\t" + dwf.Patters[1] + "\t" + dwf.Patters[2] + "\t" + dwf.Patters[3]);
            }
            ret.Add("");

            ret.Add("[CURVES]");
            ret.Add(";; Name Type       X - Value    Y - Value");
            ret.Add(";; -------------------------------------------------");
            foreach (Curve curve in this.curves)
            {
                // The first point line carries the curve TYPE and later lines leave that column
                // blank, the continuation layout the engine accepts.
                for (int i = 1; i <= curve.points.Count; i++)
                {
                    if (i == 1)
                    {
                        ret.Add(curve.Name + "\t" + curve.TYPE + "\t" + ExtConvert.ToString(curve.points[i - 1].x) + "\t" + ExtConvert.ToString(curve.points[i - 1].y));
                    }
                    else
                    {
                        ret.Add(curve.Name + "\t\t\t" + ExtConvert.ToString(curve.points[i - 1].x) + "\t" + ExtConvert.ToString(curve.points[i - 1].y));
                    }
                }
            }

            /*
             * [CURVES]
             * ;;Name           Type       X-Value    Y-Value
             * ;;-------------- ---------- ---------- ----------
             * fab1             Storage    0          0
             * fab1                        4          7700
             * fab3             Storage    0          0
             * fab3                        10.1       31500
             * 1                Rating     .2         3.8
             * 1                           2.7        4.5
             * 1                           3.3        500
             */
            ret.Add("");

            ret.Add("[PATTERNS]");
            ret.Add(";; Name             Type       Multipliers");
            ret.Add(";; -------------------------------------------------");

            foreach (Pattern pattern in this.patterns)
            {
                // Writes Count / 6 rows of six multipliers, with the TYPE only on the first row;
                // 24 hourly multipliers give four rows.
                for (int i = 1; i <= pattern.Multiplier.Count / 6; i++)
                {
                    string ps = pattern.TYPE;
                    if (i > 1)
                    {
                        ps = "\t";
                    }
                    // i0 is the zero-based start of the row's group, so row 3 begins at multiplier
                    // 12.
                    int i0 = (i - 1) * 6;
                    ret.Add(pattern.Name + "\t" + ps + "\t" + ExtConvert.ToString(pattern.Multiplier[i0]) + "\t" + ExtConvert.ToString(pattern.Multiplier[i0 + 1]) + "\t" + ExtConvert.ToString(pattern.Multiplier[i0 + 2]) + "\t" + ExtConvert.ToString(pattern.Multiplier[i0 + 3]) + "\t" + ExtConvert.ToString(pattern.Multiplier[i0 + 4]) + "\t" + ExtConvert.ToString(pattern.Multiplier[i0 + 5])); 
                }
            }
            /*
             * [PATTERNS]
             * ;;Name           Type         Multipliers
             * ;;-------------- ------------ -----------
             * BC               WEEKEND      .2	.2	.15	.15	.12	.10
             * BC                            .05	.05	.05	.05	.10	.2
             */

            ret.Add("");

            // From here through [WASHOFF] only headers and blank lines are written; the stored
            // lists for these sections do not appear in the output.
            ret.Add("[POLLUTANTS]");
            ret.Add(";;Name           Units  Crain      Cgw        Crdii      Kdecay     SnowOnly   Co-Pollutant     Co-Frac    Cdwf       Cinit");
            ret.Add(";;-------------- ------ ---------- ---------- ---------- ---------- ---------- ---------------- ---------- ---------- ----------");
            /*
             * [POLLUTANTS]
             * ;;               Units  Rain  GW    I&I   Decay   Snow   Co-Pollutant     Co-Frac 
             * ;;-------------- ------ ----- ----- ----- ------- ------ ---------------- ------- 
             * SS               MG/L   0.0   0.0   0.0   0.0     NO     OIL              0.1	;sediment
             * OIL              UG/L   0.0   0.0   0.0   0.0     NO			;oil
             * FC               #/L    0.0   0.0   0.0   0.0     NO			; Fecal Coliform
             */
            ret.Add("");

            ret.Add("[LANDUSES]");
            ret.Add(";;               Sweeping   Fraction   Last");
            ret.Add(";;Name           Interval   Available  Swept");
            ret.Add(";;-------------- ---------- ---------- ----------");
            /*
             * [LANDUSES]
             * ;;                     Cleaning   Fraction   Last      Fraction
             * ;;Name          Land    Interval   Available  Cleaned   Impervious
             * ;;-------------- ---------- ---------- ---------- ----------
             * Residential                          1            0 	      0.4
             * Commercial     30	   .5             5		      0.8
             */
            ret.Add("");

            ret.Add("[COVERAGES]");
            ret.Add(";;Subcatchment   Land Use         Percent");
            ret.Add(";;-------------- ---------------- ----------");
            /*
             * [COVERAGES]
             * ;;               Land use      Percent
             * ;;Subcatchment   ------------- of Area
             * ;;-------------- ----------
             * S1		NewSub		100
             * S2		Agriculture	20
             * S2		Commercial	50
             * S3		Residential	100
             */
            ret.Add("");

            ret.Add("[LOADINGS]");
            ret.Add(";;Subcatchment   Pollutant        Buildup");
            ret.Add(";;-------------- ---------------- ----------");
            /*
             * [LOADINGS]
             * ;;Subcatchment   Pollut          Washoff     Combined
             * ;;-------------- ----------------  ---------- ---------- ---------- ----------
             * 1                SS               0
             * 1                OIL              0
             * 1                FC               0
             */
            ret.Add("");

            ret.Add("[BUILDUP]");
            ret.Add(";;Land Use       Pollutant        Function   Coeff1     Coeff2     Coeff3     Per Unit");
            ret.Add(";;-------------- ---------------- ---------- ---------- ---------- ---------- ----------");
            /*
             * [BUILDUP]
             * ;;                                  Max./
             * ;;Land Use       Pollutant    Function Coeff1     Coeff2     Normaliz.
             * ;;-------------- ------------ ------- ---------- ---------- ----------
             * Residential      SS           NONE     0.0        0.0        AREA
             * Residential      OIL		SAT	20	1	CURVAREA
             * Commercial       SS           NONE     0.0        0.0        AREA
             * Commercial       OIL		POW	20	1	CURVAREA
             */
            ret.Add("");

            ret.Add("[WASHOFF]");
            ret.Add(";;Land Use       Pollutant        Function   Coeff1     Coeff2     SweepRmvl  BmpRmvl");
            ret.Add(";;-------------- ---------------- ---------- ---------- ---------- ---------- ----------");
            /*
             * [WASHOFF]
             * ;;                                             Cleaning   BMP
             * ;;Land Use       Pollutant    Function Coeff1     Coeff2     Effic.     Effic.
             * ;;-------------- ------------ ------- ---------- ---------- ---------- ----------
             * Residential      SS		EXP	15	1.8	0	10
             * Residential	    OIL		EMC	20	0	0	0
             * Commercial	    SS		EXP	50	1.6	0	0
             * Commercial	    OIL		EXP	40	0	0	0 
             */
            ret.Add("");

            /*
             * [TIMESERIES]	
             * ;;               Date       Time       Value
             * ;;-------------- ---------- ---------- ----------
             * 1                9/1/2004   0:00:00    1
             * 1                9/1/2004   1:00:00    2
             * 2                9/1/2004   1:00        0
             * 2                9/1/2004   2:00        9
             */
            ret.Add("[TIMESERIES]");
            // The column header and a ;RAINFALL comment line precede the rows.
            ret.Add(";Name\tDate\tTime\tValue");
            ret.Add(";;-------------- ---------- ---------- ----------");
            ret.Add(";RAINFALL");
            foreach (TimeSerie timeSerie in this.timeseries)
            {
                // Rows without a date get extra tabs so the time sits after an empty date column;
                // values are rounded to two decimals.
                if (timeSerie.Date.Equals(""))
                {
                    ret.Add(timeSerie.Name + "\t" + "\t" + "\t" + timeSerie.Time + "\t" + timeSerie.Value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                }
                else
                {
                    ret.Add(timeSerie.Name + "\t" + timeSerie.Date + "\t" + timeSerie.Time + "\t" + timeSerie.Value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
                }
            }
            ret.Add("");

            ret.Add("[REPORT]");
            ret.Add(";;Reporting Options");
            ret.Add("SUBCATCHMENT\tALL");
            ret.Add("NODES\tALL");
            ret.Add("LINKS\tALL");
            ret.Add("");

            // Tags are written only for junctions, conduits and subcatchments with non-empty text.
            // This is the text nodeNames and linkNames hold, including any "c.N" value
            // retrieveResults reads for conduits.
            ret.Add("[TAGS]");
            foreach (Junction node in this.junctions)
            {
                if (!node.Tag.Equals(""))
                {
                    ret.Add("Node" + "\t" + node.Name + "\t" + node.Tag);
                }
            }
            foreach (Conduit node in this.conduits)
            {
                if (!node.Tag.Equals(""))
                {
                    ret.Add("Link" + "\t" + node.Name + "\t" + node.Tag);
                }
            }
            foreach (Subcatchment node in this.subcatchments)
            {
                if (!node.Tag.Equals(""))
                {
                    ret.Add("Subcatch" + "\t" + node.Name + "\t" + node.Tag);
                }
            }
            ret.Add("");

            ret.Add("[MAPS]");
            // DIMENSIONS is written only after setMap or import has set the limits, and a Units
            // line follows only when Units has text.
            if (this.backdrop.bLimits) {
                ret.Add("DIMENSIONS" + "\t" + ExtConvert.ToString(this.backdrop.xmin, 3) + "\t" + ExtConvert.ToString(this.backdrop.ymin, 3) + "\t" + ExtConvert.ToString(this.backdrop.xmax, 3) + "\t" + ExtConvert.ToString(this.backdrop.ymax, 3));
                if (!this.backdrop.Units.Equals(""))
                {
                    ret.Add("Units" + "\t" + this.backdrop.Units);
                }
            }

            ret.Add("");

            ret.Add("[COORDINATES]");
            ret.Add(";;Node           X-Coord            Y-Coord");
            ret.Add(";;-------------- ------------------ ------------------");
            // Node coordinates are written from coords, not from the node objects, so a node never
            // passed to addCoord gets no coordinate line.
            foreach (linkPoint coord in this.coords)
            {
                ret.Add(coord.Name + "\t" + ExtConvert.ToString(coord.x, 3) + "\t" + ExtConvert.ToString(coord.y, 3));
            }
            /*
             * [COORDINATES]
             * ;;Node           X-Coord            Y-Coord
             * ;;-------------- ------------------ ------------------
             * J1               1000               1000
             * J2               2000               1500
             * J3               750                2500
             */
            ret.Add("");

            ret.Add("[VERTICES]");
            ret.Add(";;Link           X-Coord            Y-Coord");
            ret.Add(";;-------------- ------------------ ------------------");
            foreach (linkPoint vertex in this.vertices)
            {
                ret.Add(vertex.Name + "\t" + ExtConvert.ToString(vertex.x, 3) + "\t" + ExtConvert.ToString(vertex.y, 3));
            }
            /*
             * [VERTICES]
             * ;;Link           X-Coord            Y-Coord
             * ;;-------------- ------------------ ------------------
             * 1                6750		      8100
             */
            ret.Add("");

            // The section name is written as "[Polygons]", the same spelling import looks up.
            ret.Add("[Polygons]");
            ret.Add(";;Subcatchment   X-Coord            Y-Coord");
            ret.Add(";;-------------- ------------------ ------------------");
            foreach (linkPoint vertex in this.polygons)
            {
                ret.Add(vertex.Name + "\t" + ExtConvert.ToString(vertex.x, 3) + "\t" + ExtConvert.ToString(vertex.y, 3));
            }
            /*
             * [Polygons]
             * ;;Subcatchment   X-Coord            Y-Coord
             * ;;-------------- ------------------ ------------------
             * 1			987.179		636.844
             */
            ret.Add("");
            ret.Add("[SYMBOLS]");
            ret.Add(";;Gage           X-Coord            Y-Coord");
            ret.Add(";;-------------- ------------------ ------------------");
            foreach (linkPoint symbol in this.symbols)
            {
                ret.Add(symbol.Name + "\t" + ExtConvert.ToString(symbol.x, 3) + "\t" + ExtConvert.ToString(symbol.y, 3));
            }
            ret.Add("");
            return ret.ToArray();
        }

        /// <summary>
        /// Costruzione del file INP da un array di linee di testo
        /// </summary>
        /// <param name="lines">array di linee</param>
        /// <returns>messaggi di errore se presenti</returns>
        public string[] import(string[] lines)
        {
            // This list collects only [OPTIONS] conversion errors; every other section stops
            // silently at its first bad row.
            List<string> ret = new List<string>();
            char[] Separators = new char[] { ' ', '\t' };
            // Only the title is reset. The element lists are not cleared, so importing into a
            // non-empty model appends to it, and repeated IDs throw inside the section loops and
            // end that section.
            this.title = "";

            // preprocessa lines per rimuovere commenti e righe vuote
            List<string> lines1 = new List<string>();

            foreach (string line0 in lines)
            {
                string line = line0;
                // Lines that are empty or begin with ';' are dropped, and text from the first ';'
                // onward is cut off. A line of spaces, or one indented before its ';', stays in,
                // shortened to its leading part.
                if (!line.Equals("") && !line.StartsWith(";"))
                {
                    int i = line.IndexOf(';');
                    if (i >= 0)
                    {
                        line = line.Substring(0, i);
                    }


                    lines1.Add(line);
                }
            }
            // Every section below is read from these cleaned lines.
            lines = lines1.ToArray();

            // loadSection returns null when a section is absent, and its rows carry the column
            // names listed here. TITLE rows are joined with no separator between them.
            DataTable rt1 = IniFile.loadSection(lines, "TITLE", new string[] { "Notes" }, Separators);
            if (rt1 != null)
            {
                foreach (DataRow row in rt1.Rows)
                {
                    try
                    {
                        this.title = this.title + (string)row["Notes"];
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }

            // [BACKDROP] takes precedence. [MAP] is read only when BACKDROP is absent, and only
            // its DIMENSIONS and UNITS lines are used.
            rt1 = IniFile.loadSection(lines, "BACKDROP", new string[] { "Var", "Value1", "Value2", "Value3", "Value4" }, Separators);
            if (rt1 != null)
            {
                foreach (DataRow row in rt1.Rows)
                {
                    try
                    {
                        string tag1 = (string)row["Var"];
                        if (tag1.ToUpper().Equals("DIMENSIONS"))
                        {
                            this.backdrop.xmin = ExtConvert.ToDouble((string)row["Value1"]);
                            this.backdrop.ymin = ExtConvert.ToDouble((string)row["Value2"]);
                            this.backdrop.xmax = ExtConvert.ToDouble((string)row["Value3"]);
                            this.backdrop.ymax = ExtConvert.ToDouble((string)row["Value4"]);
                            this.backdrop.bLimits = true;
                        }
                        else if (tag1.ToUpper().Equals("UNITS"))
                        {
                            this.backdrop.Units = (string)row["Value1"];
                        }
                        else if (tag1.ToUpper().Equals("FILE"))
                        {
                            this.backdrop.File = (string)row["Value1"];
                        }
                        else if (tag1.ToUpper().Equals("OFFSET"))
                        {
                            this.backdrop.Xo = ExtConvert.ToDouble((string)row["Value1"]);
                            this.backdrop.Yo = ExtConvert.ToDouble((string)row["Value2"]);
                        }
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }
            else
            {
                rt1 = IniFile.loadSection(lines, "MAP", new string[] { "Var", "Value1", "Value2", "Value3", "Value4" }, Separators);
                if (rt1 != null)
                {
                    foreach (DataRow row in rt1.Rows)
                    {
                        try
                        {
                            string tag1 = (string)row["Var"];
                            if (tag1.ToUpper().Equals("DIMENSIONS"))
                            {
                                this.backdrop.xmin = ExtConvert.ToDouble((string)row["Value1"]);
                                this.backdrop.ymin = ExtConvert.ToDouble((string)row["Value2"]);
                                this.backdrop.xmax = ExtConvert.ToDouble((string)row["Value3"]);
                                this.backdrop.ymax = ExtConvert.ToDouble((string)row["Value4"]);
                                this.backdrop.bLimits = true;
                            }
                            else if (tag1.ToUpper().Equals("UNITS"))
                            {
                                this.backdrop.Units = (string)row["Value1"];
                            }
                        }
                        catch (Exception e)
                        {
                            break;
                        }
                    }
                }
            }
            // Each option row is handled on its own: a conversion failure adds
            // "[OPTIONS]>>name:message" to the returned list and the loop continues. Unknown
            // option names are ignored.
            rt1 = IniFile.loadSection(lines, "OPTIONS", new string[] { "Option", "Value" }, Separators);
            if (rt1 != null)
            {
                string par = "";
                foreach (DataRow row in rt1.Rows)
                {
                    try
                    {
                        par = (string)row["Option"];
                        System.Globalization.CultureInfo customCulture = System.Globalization.CultureInfo.InvariantCulture;

                        switch (par)
                        {
                            case "ALLOW_PONDING":
                                // This is true only for the value text SI; SKIP_STEADY_STATE
                                // follows the same rule.
                                this.options.ALLOW_PONDING = ((string)row["Value"]).Equals("SI");
                                break;

                            case "FLOW_UNITS":
                                this.options.FLOW_UNITS = (string)row["Value"];
                                break;
                            case "INFILTRATION":
                                this.options.INFILTRATION = (string)row["Value"];
                                break;
                            case "FLOW_ROUTING":
                                this.options.FLOW_ROUTING = (string)row["Value"];
                                break;
                            case "LINK_OFFSETS":
                                this.options.LINK_OFFSETS = (string)row["Value"];
                                break;
                            case "MIN_SLOPE":
                                this.options.MIN_SLOPE = ExtConvert.ToDouble((string)row["Value"]);
                                break;
                            case "START_DATE":
                                // ParseExact with MM/dd/yyyy under the invariant culture accepts
                                // only text in that exact pattern; anything else throws and is
                                // reported.
                                this.options.START_DATE = DateTime.ParseExact((string)row["Value"], "MM/dd/yyyy", customCulture);
                                break;
                            case "START_TIME":
                                this.options.START_TIME = (string)row["Value"];
                                break;
                            case "END_DATE":
                                this.options.END_DATE = DateTime.ParseExact((string)row["Value"], "MM/dd/yyyy", customCulture);
                                break;
                            case "END_TIME":
                                this.options.END_TIME = (string)row["Value"];
                                break;
                            case "REPORT_START_DATE":
                                this.options.REPORT_START_DATE = DateTime.ParseExact((string)row["Value"], "MM/dd/yyyy", customCulture);
                                break;
                            case "REPORT_START_TIME":
                                this.options.REPORT_START_TIME = (string)row["Value"];
                                break;
                            case "SKIP_STEADY_STATE":
                                this.options.SKIP_STEADY_STATE = ((string)row["Value"]).Equals("SI");
                                break;
                            case "SWEEP_START":
                                this.options.SWEEP_START = (string)row["Value"];
                                break;
                            case "SWEEP_END":
                                this.options.SWEEP_END = (string)row["Value"];
                                break;
                            case "DRY_DAYS":
                                // Convert.ToInt16 accepts values up to 32767; a larger value
                                // throws OverflowException and is reported.
                                this.options.DRY_DAYS = Convert.ToInt16(row["Value"]);
                                break;
                            case "REPORT_STEP":
                                this.options.REPORT_STEP = (string)row["Value"];
                                break;
                            case "WET_STEP":
                                this.options.WET_STEP = (string)row["Value"];
                                break;
                            case "DRY_STEP":
                                this.options.DRY_STEP = (string)row["Value"];
                                break;
                            case "ROUTING_STEP":
                                this.options.ROUTING_STEP = (string)row["Value"];
                                break;
                            case "INERTIAL_DAMPING":
                                this.options.INERTIAL_DAMPING = (string)row["Value"];
                                break;
                            case "NORMAL_FLOW_LIMITED":
                                this.options.NORMAL_FLOW_LIMITED = (string)row["Value"];
                                break;
                            case "FORCE_MAIN_EQUATION":
                                this.options.FORCE_MAIN_EQUATION = (string)row["Value"];
                                break;
                            case "VARIABLE_STEP":
                                // These three cast the cell object directly, which works only when
                                // the cell already holds that exact type; otherwise
                                // InvalidCastException is reported and the default stays.
                                this.options.VARIABLE_STEP = (double)row["Value"];
                                break;
                            case "LENGTHENING_STEP":
                                this.options.LENGTHENING_STEP = (int)row["Value"];
                                break;
                            case "MIN_SURFAREA":
                                this.options.MIN_SURFAREA = (double)row["Value"];
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        ret.Add("[OPTIONS]>>" + par + ":" + e.Message);
                    }
                }
            }
            DataTable rt;
            // The first bad row ends the section, and the rows already added stay.
            rt = IniFile.loadSection(lines, "TIMESERIES", new string[] { "Name", "Time", "Value" }, Separators);
            if (rt != null)
            {
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        this.addTimeSerieTIME((string)row["Name"], (string)row["Time"], ExtConvert.ToDouble((string)row["Value"]));
                    }
                    catch
                    {
                        break;
                    }
                }
            }

            rt = IniFile.loadSection(lines, "RAINGAGES", new string[] { "Name", "Format", "Interval", "SCF", "Source", "TS" }, Separators);
            if (rt != null)
            {
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        // Only TIMESERIES gages are imported; FILE gages are skipped without a
                        // message.
                        if (((string)row["Source"]).Equals("TIMESERIES"))
                        {
                            this.addRainGageTimeSeries((string)row["Name"], (string)row["Format"], (string)row["Interval"], ExtConvert.ToDouble((string)row["SCF"]), (string)row["TS"]);
                        }
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }

            // Every junction gets an empty tag, so nodeNames values are empty text after import.
            rt = IniFile.loadSection(lines, "JUNCTIONS", new string[] { "Name", "Elev", "Ymax", "Y0", "Ysur", "Apond" }, Separators);
            if (rt != null)
            {
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        this.addJunction((string)row["Name"], ExtConvert.ToDouble((string)row["Elev"]), ExtConvert.ToDouble((string)row["Ymax"]), ExtConvert.ToDouble((string)row["Y0"]), ExtConvert.ToDouble((string)row["Ysur"]), ExtConvert.ToDouble((string)row["Apond"]), "");
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }


            rt = IniFile.loadSection(lines, "OUTFALLS", new string[] { "Name", "Elev", "Type", "StageData", "Gated", "RouteTo" }, Separators);

            if (rt != null)
            {
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        // Only FREE outfalls are imported. A FREE line has no stage value, so its
                        // gate flag falls in the StageData column, and only the exact text YES
                        // makes the outfall gated.
                        if (((string)row["Type"]).Equals("FREE"))
                        {
                            string gate1 = (string)row["StageData"];
                            bool Gate = false;
                            if (gate1.Equals("YES"))
                            {
                                Gate = true;
                            }
                            this.addOutfallFree((string)row["Name"], ExtConvert.ToDouble((string)row["Elev"]), Gate, "");
                        }
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }
            

            rt = IniFile.loadSection(lines, "STORAGE", new string[] { "Name", "Elev", "Ymax", "Y0", "Shape", "A1", "A2", "A0", "APond", "Fevap" }, Separators);
            if (rt != null)
            {
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        // Only FUNCTIONAL storages are imported; TABULAR rows are skipped.
                        if (((string)row["Shape"]).Equals("FUNCTIONAL"))
                        {
                            this.addStorageFunctional((string)row["Name"], ExtConvert.ToDouble((string)row["Elev"]), ExtConvert.ToDouble((string)row["Ymax"]), ExtConvert.ToDouble((string)row["Y0"]), ExtConvert.ToDouble((string)row["A1"]), ExtConvert.ToDouble((string)row["A2"]), ExtConvert.ToDouble((string)row["A0"]), ExtConvert.ToDouble((string)row["APond"]), ExtConvert.ToDouble((string)row["Fevap"]), "");
                        }
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }

            // Polygons are read before subcatchments so that each subcatchment can copy its
            // outline as it is created.
            DataTable rtPolygons = IniFile.loadSection(lines, "Polygons", new string[] { "Sub", "X", "Y" }, Separators);
            if (rtPolygons != null)
            {
                //Polygons
                foreach (DataRow row in rtPolygons.Rows)
                {
                    try
                    {
                        this.addPoligonVertex((string)row["Sub"], ExtConvert.ToDouble((string)row["X"]), ExtConvert.ToDouble((string)row["Y"]));
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }

            // Subcatchments get an empty tag. Each one copies the polygon rows with the same Sub
            // name, in table order.
            rt = IniFile.loadSection(lines, "SUBCATCHMENTS", new string[] { "Name", "RainGage", "Outlet", "Area", "Imperv", "Width", "Slope", "Clenght" }, Separators);
            if (rt != null)
            {
                //[SUBCATCHMENTS]
                //;Name           Raingage         Outlet           Area     %Imperv  N-Imperv N-Perv   S-Imperv S-Perv  PctZero  RouteTo    SnowPack
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        Subcatchment sub = this.addSubcatchment((string)row["Name"], (string)row["RainGage"], (string)row["Outlet"], ExtConvert.ToDouble((string)row["Area"]), ExtConvert.ToDouble((string)row["Imperv"]), ExtConvert.ToDouble((string)row["Width"]), ExtConvert.ToDouble((string)row["Slope"]), ExtConvert.ToDouble((string)row["Clenght"]), "");

                        if (rtPolygons != null)
                        {
                            // Select uses DataTable filter syntax. Doubling a single quote keeps a
                            // name that contains one from breaking the expression.
                            DataRow[] rowvert = rtPolygons.Select("Sub='" + sub.Name.Replace("'", "''") + "'");
                            if (rowvert != null && rowvert.Length > 0)
                            {
                                foreach (DataRow rowv in rowvert)
                                {
                                    sub.vertices.Add(new point3D(ExtConvert.ToDouble((string)rowv["X"]), ExtConvert.ToDouble((string)rowv["Y"])));
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        break;
                    }

                }
            }

            // Each subarea row is passed to addSubarea; the subcatchment it names is not checked.
            rt = IniFile.loadSection(lines, "SUBAREAS", new string[] { "Sub", "NImperv", "NPerv", "SImperv", "SPerv", "Zero", "Route" }, Separators);
            if (rt != null)
            {
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        this.addSubarea((string)row["Sub"], ExtConvert.ToDouble((string)row["NImperv"]), ExtConvert.ToDouble((string)row["NPerv"]), ExtConvert.ToDouble((string)row["SImperv"]), ExtConvert.ToDouble((string)row["SPerv"]), ExtConvert.ToDouble((string)row["Zero"]), (string)row["Route"]);
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }

            // Every row is treated as Horton, whatever the INFILTRATION option says.
            rt = IniFile.loadSection(lines, "INFILTRATION", new string[] { "Sub", "MaxRate", "MinRate", "Decay", "DryTime", "MaxInfil" }, Separators);
            if (rt != null)
            {
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        this.addInfiltrationHorton((string)row["Sub"], ExtConvert.ToDouble((string)row["MaxRate"]), ExtConvert.ToDouble((string)row["MinRate"]), ExtConvert.ToDouble((string)row["Decay"]), ExtConvert.ToDouble((string)row["DryTime"]), ExtConvert.ToDouble((string)row["MaxInfil"]));
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }

            // Vertices are read before conduits and pumps, which copy theirs as they are created;
            // the rows also stay in the shared vertices list.
            DataTable rtVertices = IniFile.loadSection(lines, "VERTICES", new string[] { "Link", "X", "Y" }, Separators);
            if (rtVertices != null)
            {
                foreach (DataRow row in rtVertices.Rows)
                {
                    try
                    {
                        this.addVertex((string)row["Link"], ExtConvert.ToDouble((string)row["X"]), ExtConvert.ToDouble((string)row["Y"]));
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }

            // Geometry values are read as four doubles, while the barrels and culvert columns are
            // read but not passed on.
            rt = IniFile.loadSection(lines, "XSECTIONS", new string[] { "Link", "Shape", "Geom1", "Geom2", "Geom3", "Geom4", "Barrels", "Culvert" }, Separators);
            if (rt != null)
            {
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        this.addXSection((string)row["Link"], (string)row["Shape"], ExtConvert.ToDouble((string)row["Geom1"]), ExtConvert.ToDouble((string)row["Geom2"]), ExtConvert.ToDouble((string)row["Geom3"]), ExtConvert.ToDouble((string)row["Geom4"]));
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }

            // Conduit rows get an empty tag, and the MaxQ column is read but not passed on.
            rt = IniFile.loadSection(lines, "CONDUITS", new string[] { "Name", "NodeIn", "NodeOut", "L", "N", "Z1", "Z2", "Q0", "MaxQ" }, Separators);
            if (rt != null)
            {
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        Conduit conduit = this.addConduit((string)row["Name"], (string)row["NodeIn"], (string)row["NodeOut"], ExtConvert.ToDouble((string)row["L"]), ExtConvert.ToDouble((string)row["N"]), ExtConvert.ToDouble((string)row["Z1"]), ExtConvert.ToDouble((string)row["Z2"]), ExtConvert.ToDouble((string)row["Q0"]), "");

                        if (rtVertices != null)
                        {
                            DataRow[] rowvert = rtVertices.Select("Link='" + conduit.Name.Replace("'", "''") + "'");
                            if (rowvert != null && rowvert.Length > 0)
                            {
                                foreach (DataRow rowv in rowvert)
                                {
                                    conduit.vertices.Add(new point3D(ExtConvert.ToDouble((string)rowv["X"]), ExtConvert.ToDouble((string)rowv["Y"])));
                                }
                            }

                        }
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }

            rt = IniFile.loadSection(lines, "PUMPS", new string[] { "Name", "NodeIn", "NodeOut", "Curve", "Status", "Startup", "Shutoff" }, Separators);
            if (rt != null)
            {
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        string Status = (string)row["Status"];
                        bool bStatus = false;
                        // Status is ON only for the exact text ON; any other value, lower case
                        // included, gives OFF.
                        if (Status.Equals("ON"))
                        {
                            bStatus = true;

                        }
                        Pump conduit = this.addPump((string)row["Name"], (string)row["NodeIn"], (string)row["NodeOut"], (string)row["Curve"], bStatus, ExtConvert.ToDouble((string)row["Startup"]), ExtConvert.ToDouble((string)row["Shutoff"]), "");
                        // Pumps take their vertices from the VERTICES rows the same way conduits
                        // do.
                        if (rtVertices != null)
                        {
                            DataRow[] rowvert = rtVertices.Select("Link='" + conduit.Name.Replace("'", "''") + "'");
                            if (rowvert != null && rowvert.Length > 0)
                            {
                                foreach (DataRow rowv in rowvert)
                                {
                                    conduit.vertices.Add(new point3D(ExtConvert.ToDouble((string)rowv["X"]), ExtConvert.ToDouble((string)rowv["Y"])));
                                }
                            }

                        }
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }

            // Read after all node sections, so addCoord can find the nodes and copy the position
            // onto them.
            rt = IniFile.loadSection(lines, "COORDINATES", new string[] { "Node", "X", "Y" }, Separators);
            if (rt != null)
            {
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        this.addCoord((string)row["Node"], ExtConvert.ToDouble((string)row["X"]), ExtConvert.ToDouble((string)row["Y"]));
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }


            // The first row for a name creates the curve with that row's Type; later rows with the
            // same name only add a point.
            rt = IniFile.loadSection(lines, "CURVES", new string[] { "Nome", "Type", "X", "Y" }, Separators);
            if (rt != null)
            {
                //[CURVES]
                //Q1	    Rating .5 4  1 8
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        Curve curve = this.findCurve((string)row["Nome"]);
                        if (curve == null)
                        {
                            curve = new Curve((string)row["Nome"], (string)row["Type"]);
                            curve.addPoint(ExtConvert.ToDouble((string)row["X"]), ExtConvert.ToDouble((string)row["Y"]));
                            this.curves.Add(curve);
                        }
                        else
                        {
                            curve.addPoint(ExtConvert.ToDouble((string)row["X"]), ExtConvert.ToDouble((string)row["Y"]));
                        }
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }

            // Rows for one pattern name are merged into a single multiplier list: six values per
            // row, plus a seventh when that row's Type column is DAILY.
            rt = IniFile.loadSection(lines, "PATTERNS", new string[] { "Nome", "Type", "M1", "M2", "M3", "M4", "M5", "M6", "M7" }, Separators);
            if (rt != null)
            {
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        Pattern curve = this.findPattern((string)row["Nome"]);
                        if (curve == null)
                        {
                            curve = new Pattern((string)row["Nome"], (string)row["Type"]);
                            curve.Multiplier.Add(ExtConvert.ToDouble((string)row["M1"]));
                            curve.Multiplier.Add(ExtConvert.ToDouble((string)row["M2"]));
                            curve.Multiplier.Add(ExtConvert.ToDouble((string)row["M3"]));
                            curve.Multiplier.Add(ExtConvert.ToDouble((string)row["M4"]));
                            curve.Multiplier.Add(ExtConvert.ToDouble((string)row["M5"]));
                            curve.Multiplier.Add(ExtConvert.ToDouble((string)row["M6"]));
                            if (((string)row["Type"]).Equals("DAILY"))
                            {
                                curve.Multiplier.Add(ExtConvert.ToDouble((string)row["M7"]));
                            }

                            this.patterns.Add(curve);
                        }
                        else
                        {
                            curve.Multiplier.Add(ExtConvert.ToDouble((string)row["M1"]));
                            curve.Multiplier.Add(ExtConvert.ToDouble((string)row["M2"]));
                            curve.Multiplier.Add(ExtConvert.ToDouble((string)row["M3"]));
                            curve.Multiplier.Add(ExtConvert.ToDouble((string)row["M4"]));
                            curve.Multiplier.Add(ExtConvert.ToDouble((string)row["M5"]));
                            curve.Multiplier.Add(ExtConvert.ToDouble((string)row["M6"]));
                            if (((string)row["Type"]).Equals("DAILY"))
                            {
                                curve.Multiplier.Add(ExtConvert.ToDouble((string)row["M7"]));
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }

            }

            // DWF rows are appended to the list directly, without an add method.
            rt = IniFile.loadSection(lines, "DWF", new string[] { "Node", "Costituent", "Baseline", "P1", "P2", "P3", "P4" }, Separators);
            if (rt != null)
            {
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        DWF dwf = new DWF((string)row["Node"], (string)row["Costituent"], ExtConvert.ToDouble((string)row["Baseline"]), (string)row["P1"], (string)row["P2"], (string)row["P3"], (string)row["P4"]);
                        this.dwfs.Add(dwf);
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }

            // Controls are read with no separators into one TEXT column, one row per rule line.
            rt = IniFile.loadSection(lines, "CONTROLS", new string[] { "TEXT" }, null);
            if (rt != null)
            {
                foreach (DataRow row in rt.Rows)
                {
                    try
                    {
                        Control control = new Control((string)row["TEXT"]);
                        this.controls.Add(control);
                    }
                    catch (Exception e)
                    {
                        break;
                    }
                }
            }

            return ret.ToArray();
        }

        //
        // S O L V E
        //
        public void calculate2()
        {
        }

        /// <summary>
        /// Runs the engine executable filenameSWMM on the input file, with report and output paths
        /// formed by changing the extension, so model.inp gives model.rpt and model.out. The call
        /// blocks until the process exits and does not look at its exit code; loadErrors and
        /// loadOutput read the two files afterwards.
        /// </summary>
        public void calculate(string filenameSWMM, string filenameInp)
        {
            string filenameRpt = Path.ChangeExtension(filenameInp, "rpt");
            string filenameOut = Path.ChangeExtension(filenameInp, "out");

            // Old results are deleted first, so the files left after the run come only from this
            // run. File.Delete does nothing when the file does not exist but throws when its
            // folder does not.
            File.Delete(filenameRpt);
            File.Delete(filenameOut);

            Process processCmd = new Process();
            processCmd.StartInfo.FileName = filenameSWMM;
            // Each path is wrapped in quotes so that folders with spaces reach the engine as
            // single arguments.
            processCmd.StartInfo.Arguments = "\"" + filenameInp + "\" \"" + filenameRpt + "\" \"" + filenameOut + "\"";
            processCmd.StartInfo.UseShellExecute = false;
            processCmd.StartInfo.RedirectStandardOutput = true;
            processCmd.Start();
            // Standard output is drained before WaitForExit; waiting first could block if the
            // child fills the pipe buffer.
            processCmd.StandardOutput.ReadToEnd();
            processCmd.WaitForExit();
        }


        /// <summary>
        /// leggi i risultati
        /// </summary>
        /// <returns></returns>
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
        /// Returns the name of the first coordinate in insertion order whose Euclidean distance
        /// from (x, y) is strictly below prec, not necessarily the nearest one, and empty text when
        /// none qualifies. Example: a point at (10, 10) is found from (12, 11) with prec 3, since
        /// the distance is about 2.24.
        /// </summary>
        public string findCoord(double x,double y,double prec)
        {
            foreach (linkPoint p in this.coords)
	        {
                if (Math.Sqrt(Math.Pow(p.x - x, 2) + Math.Pow(p.y - y, 2)) < prec)
                {
                    return p.Name;
                }
	        }
            return "";
        }
        /// <summary>
        /// Takes the first coordinate near the point and then the junction with that name. If that
        /// first match is an outfall or storage, the result is null even when a junction lies
        /// within prec further down the list.
        /// </summary>
        public Junction findJunction(double x, double y, double prec)
        {
            string price = findCoord(x, y, prec);
            if (price.Equals(""))
            {
                return null;
            }
            foreach (Junction p in this.junctions)
            {
                if (p.Name.Equals(price))
                {
                    return p;
                }
            }
            return null;

        }

        /// <summary>
        /// Each ID in the output header is an int length followed by that many characters.
        /// </summary>
        private string getStringFromBin(BinaryReader reader)
        {
            int n = reader.ReadInt32();
            return getStringFromBin(reader, n);
        }
        /// <summary>
        /// ReadChars decodes with the reader's encoding, UTF-8 for a BinaryReader built without
        /// one, so n counts characters; for plain ASCII IDs characters and bytes agree.
        /// </summary>
        private string getStringFromBin(BinaryReader reader, int n)
        {
            return new String(reader.ReadChars(n)); ;
        }

        //Function to convert internal units to user units
        private double UCF(int u)
        {
            return 0;
        }


        /// <summary>
        /// legge i dati di swmm 
        /// </summary>
        /// <param name="sInput"></param>
        /// <returns></returns>
        public int loadOutput(Stream sInput)
        {
            // BinaryReader.Close also closes sInput, so after this method the caller's stream is
            // closed, except after the early error return, which leaves it open.
            BinaryReader reader = new BinaryReader(sInput);
            // The last 12 bytes are three ints. The first two are read as the period count and the
            // run's error code, which must be known before the header so loadOutputOpen can size
            // its arrays.
            sInput.Seek(-12, System.IO.SeekOrigin.End);

            Nperiods = reader.ReadInt32();
            errorCode = reader.ReadInt32();
            // A positive code ends the call here, before anything is read or allocated, so earlier
            // results stay in place.
            if (errorCode > 0)
            {
                //impossibile leggere n periodi
                return errorCode;
            }
            sInput.Seek(0, System.IO.SeekOrigin.Begin);
            if (!loadOutputOpen(reader))
            {
                reader.Close();
                throw new Exception("impossibile leggere i risultati di SWMM");
            }
            else
            {
                // Periods are read strictly in file order. N = i + 1 is 1-based, and
                // loadOutputStep stores period N at index N - 1.
                for (int i = 0; i < Nperiods; i++)
                {
                    if (!loadOutputStep(reader, i + 1))
                    {
                        reader.Close();
                        throw new Exception("impossibile leggere i risultati di SWMM");
                    }
                }
                // The trailer read re-reads the period count and error code, and the check below
                // uses those values.
                if (!loadOutputEnd(reader))
                {
                    reader.Close();
                    throw new Exception("impossibile leggere i risultati di SWMM");
                }
            }
            reader.Close();
            // Results are copied onto the model objects only when the re-read error code is zero;
            // a negative code is returned without that step.
            if (errorCode == 0)
            {
                retrieveResults();
            }
            return errorCode;
        }
        /// <summary>
        /// Reads the header in file order: seven counts; the ID strings of subcatchments, nodes,
        /// links and pollutants; the element input values; the result-variable code blocks; the
        /// system variable codes; a double; and the report step. Any count or code that does not
        /// match returns false and leaves the stream part way through. The result arrays are
        /// allocated here from Nperiods, so that field must be set before the call.
        /// </summary>
        public bool loadOutputOpen(BinaryReader reader)
        {
            magic = reader.ReadInt32();
            version = reader.ReadInt32();
            flows = reader.ReadInt32();
            subc = reader.ReadInt32();
            nodes = reader.ReadInt32();
            links = reader.ReadInt32();
            poll = reader.ReadInt32();

            // With 2 pollutants this gives 10 subcatchment, 8 node and 7 link values per element
            // and period.
            NsubcatchResults = MAX_SUBCATCH_RESULTS -1 + poll;
            NnodeResults = MAX_NODE_RESULTS -1 + poll;
            NlinkResults = MAX_LINK_RESULTS -1 + poll;

            // A count of zero gives an empty dimension, not an error.
            sysResultData = new float[Nperiods, MAX_SYS_RESULTS];
            subcResultData = new float[Nperiods, subc, NsubcatchResults];
            nodesResultData = new float[Nperiods, nodes, NnodeResults];
            linksResultData = new float[Nperiods, links, NlinkResults];

            // ID arrays stay null when their count is zero. Their order defines the element index
            // used by every result array and by retrieveResults.
            if (subc > 0)
            {
                subcIDs = new String[subc];
                subcData = new float[subc];
                for (int i = 1; i <= subc; i++)
                {
                    subcIDs[i - 1] = getStringFromBin(reader);
                }
            }
            if (nodes > 0)
            {
                nodesIDs = new String[nodes];
                nodesData = new float[nodes, 3];
                for (int i = 1; i <= nodes; i++)
                {
                    nodesIDs[i - 1] = getStringFromBin(reader);
                }
            }
            if (links > 0)
            {
                linksIDs = new String[links];
                linksData = new float[links, 5];
                for (int i = 1; i <= links; i++)
                {
                    linksIDs[i - 1] = getStringFromBin(reader);
                }
            }
            if (poll > 0)
            {
                pollIDs = new String[poll];
                pollData = new float[poll, 3];
                for (int i = 1; i <= poll; i++)
                {
                    pollIDs[i - 1] = getStringFromBin(reader);
                }
            }
            //Variabili tipo
            if (subc > 0)
            {
                k[0] = reader.ReadInt32();
                // The subcatchment block must start with the value 1. One code follows, and when
                // that code is 1, one float per subcatchment is read.
                if (k[0] == (int)LinkResultType.LINK_DEPTH)
                {
                    k[1] = reader.ReadInt32();
                    if (k[1] == 1)//qualita
                    {
                        for (int i = 1; i <= subc; i++)
                        {
                            subcData[i - 1] = reader.ReadSingle();
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            if (nodes > 0)
            {
                k[0] = reader.ReadInt32();
                // The node block needs a first value of 3, otherwise the header is rejected. With
                // codes 0, 2 and 3 after it, three values per node are read; with other codes the
                // per-node loop is skipped.
                if (k[0] == 3)
                {
                    k[1] = reader.ReadInt32();
                    k[2] = reader.ReadInt32();
                    k[3] = reader.ReadInt32();
                    if (k[1] == 0 && k[2] == 2 && k[3] == 3)
                    {
                        for (int i = 1; i <= nodes; i++)
                        {
                            // The first value is read as an int and kept in the float array; the
                            // other two are read as floats.
                            nodesData[i - 1, 0] = reader.ReadInt32();
                            nodesData[i - 1, 1] = reader.ReadSingle();
                            nodesData[i - 1, 2] = reader.ReadSingle();
                        }
                    }
                }
                else
                {
                    return false;
                }
            }

            // The link block is read even when links is zero. It needs a first value of 5, and
            // per-link values are read only after the codes 0, 4, 4, 3, 5.
            k[0] = reader.ReadInt32();
            if (k[0] == 5)
            {
                k[1] = reader.ReadInt32();
                k[2] = reader.ReadInt32();
                k[3] = reader.ReadInt32();
                k[4] = reader.ReadInt32();
                k[5] = reader.ReadInt32();
                if (k[1] == 0 && k[2] == 4 && k[3] == 4 && k[4] == 3 && k[5] == 5)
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
            {
                return false;
            }

            // Three code blocks follow, each a fixed run of ints (9, 7 and 6, the same as the MAX_
            // constants for subcatchments, nodes and links) and then one int per pollutant, stored
            // in pollData columns 0, 1 and 2.
            k[0] = reader.ReadInt32();
            k[1] = reader.ReadInt32();
            k[2] = reader.ReadInt32();
            k[3] = reader.ReadInt32();
            k[4] = reader.ReadInt32();
            k[5] = reader.ReadInt32();
            k[6] = reader.ReadInt32();
            k[7] = reader.ReadInt32();
            k[8] = reader.ReadInt32();
            for (int i = 1; i <= poll; i++)
            {
                pollData[i - 1, 0] = reader.ReadInt32();
            }

            k[0] = reader.ReadInt32();
            k[1] = reader.ReadInt32();
            k[2] = reader.ReadInt32();
            k[3] = reader.ReadInt32();
            k[4] = reader.ReadInt32();
            k[5] = reader.ReadInt32();
            k[6] = reader.ReadInt32();
            for (int i = 1; i <= poll; i++)
            {
                pollData[i - 1, 1] = reader.ReadInt32();
            }

            k[0] = reader.ReadInt32();
            k[1] = reader.ReadInt32();
            k[2] = reader.ReadInt32();
            k[3] = reader.ReadInt32();
            k[4] = reader.ReadInt32();
            k[5] = reader.ReadInt32();
            for (int i = 1; i <= poll; i++)
            {
                pollData[i - 1, 2] = reader.ReadInt32();
            }

            // The system block must declare MAX_SYS_RESULTS variables, and their codes fill
            // sysData.
            k[0] = reader.ReadInt32();
            if (k[0] == MAX_SYS_RESULTS)
            {
                for (int i = 1; i <= MAX_SYS_RESULTS; i++)
                {
                    sysData[i - 1] = reader.ReadInt32();
                }
            }
            else
            {
                return false;
            }
            // zStep and reportStep end the header; the next value read is the first period record.
            zStep = reader.ReadDouble();
            reportStep = reader.ReadInt32();
    
            return true;
        }
        /// <summary>
        /// Reads one period record: a double stamp kept only in a local, then subcatchment, node,
        /// link and system values in that order, with each element's variables side by side. A
        /// period takes 8 + 4 × (subc × NsubcatchResults + nodes × NnodeResults + links ×
        /// NlinkResults + 14) bytes; for 2 subcatchments, 3 nodes and 1 link with no pollutants
        /// that is 8 + 4 × (16 + 18 + 5 + 14) = 220 bytes. A short stream throws
        /// EndOfStreamException rather than returning false.
        /// </summary>
        public bool loadOutputStep(BinaryReader reader,int N)
        {
            double p1 = reader.ReadDouble();
            for (int i = 1; i <= subc; i++)
            {
                for (int j = 1; j <= NsubcatchResults; j++)
                {
                    subcResultData[N - 1, i - 1, j - 1] = reader.ReadSingle();
                }
            }
            for (int i = 1; i <= nodes; i++)
            {
                for (int j = 1; j <= NnodeResults; j++)
                {
                    nodesResultData[N - 1, i - 1, j - 1] = reader.ReadSingle();
                }
            }
            for (int i = 1; i <= links; i++)
            {
                for (int j = 1; j <= NlinkResults; j++)
                {
                    linksResultData[N - 1, i - 1, j - 1] = reader.ReadSingle();
                }
            }
            for (int i = 1; i <= MAX_SYS_RESULTS; i++)
            {
                sysResultData[N - 1, i - 1] = reader.ReadSingle();
            }
            return true;
        }
        /// <summary>
        /// Reads the six-int trailer. Three ints are skipped, Nperiods and errorCode overwrite the
        /// values read at the start, and the last int is skipped. It always returns true.
        /// </summary>
        public bool loadOutputEnd(BinaryReader reader)
        {
            reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadInt32();
            Nperiods = reader.ReadInt32();
            errorCode = reader.ReadInt32();
            reader.ReadInt32();

            return true;
        }

        /// <summary>
        /// Divides by 1000 only when FLOW_UNITS is LPS, so 250 becomes 0.25; other units pass
        /// through.
        /// </summary>
        public double getConvSimulMC_SEC(double value)
        {
            double ret = value;
            if (options.FLOW_UNITS.Equals("LPS"))
            {
                return ret = ((double)value / 1000);
            }
            return ret;
        }
        /// <summary>
        /// Returns its input whatever the units.
        /// </summary>
        public double getConvSimulLPS(double value)
        {
            double ret = value;
            if (this.options.FLOW_UNITS.Equals("LPS"))
            {
                return ret = value;
            }
            return ret;
        }

        /// <summary>
        /// Multiplies by 100 for CMS, LPS and MLD, so a depth of 0.42 becomes 42; US units pass
        /// through.
        /// </summary>
        public double getConvSimulCM(double value)
        {
            double ret = value;
            if (options.isSI())
            {
                ret = ret * 100;
            }
            return ret;            
        }

        /// <summary>
        /// These helpers return their input unchanged; retrieveResults uses getConvSimulM_SEC for
        /// velocity.
        /// </summary>
        public double getConvSimulM(double value)
        {
            return value;
        }
        public double getConvSimulMQ(double value)
        {
            return value;
        }
        public double getConvSimulMC(double value)
        {
            return value;
        }
        public double getConvSimulM_SEC(double value)
        {
            return value;
        }

        /// <summary>
        /// Searches junctions, outfalls, storages and then dividers, and returns a new point with
        /// the node's x and y. An unknown ID yields (0, 0) rather than null, so such a node is
        /// drawn at the origin.
        /// </summary>
        public point3D getPoint(string ID)
        {
            point3D p = new point3D(0, 0);
            Junction junction = this.findJunction(ID);
            if (junction != null)
            {
                p.x = junction.x;
                p.y = junction.y;
            }
            else
            {
                Outfall outfall = this.findOutfall(ID);
                if (outfall != null)
                {
                    p.x = outfall.x;
                    p.y = outfall.y;
                }
                else
                {
                    Storage storage = this.findStorage(ID);
                    if (storage != null)
                    {
                        p.x = storage.x;
                        p.y = storage.y;
                    }
                    else
                    {
                        Divider divider = this.findDivider(ID);
                        if (divider != null)
                        {
                            p.x = divider.x;
                            p.y = divider.y;
                        }
                    }
                }
            }
            return p;
        }

        /// <summary>
        /// Builds the start node, the link's vertices from the shared list in insertion order, and
        /// the end node. Example: vertices V1 and V2 stored for C1 give [Node1, V1, V2, Node2], and
        /// a link with none gives a two-point line.
        /// </summary>
        public point3D[] getLinkPolyline(Conduit c)
        {
            List<point3D> ps = new List<point3D>();

            ps.Add(getPoint(c.Node1));

            foreach (SWMM.linkPoint p in this.vertices)
            {
                if (p.Name.Equals(c.Name))
                {
                    ps.Add(new point3D(p.x, p.y));
                }
            }
            ps.Add(getPoint(c.Node2));
            return ps.ToArray();
        }
        //Run Simulation
        public void execute()
        {

        }

        /// <summary>
        /// Rescales the stored model only when the new flow unit belongs to the other group
        /// (CFS/GPM/MGD versus CMS/LPS/MLD); within one group, for example CMS to LPS, only
        /// FLOW_UNITS changes. Subcatchments, subareas, infiltrations, conduits, all node kinds,
        /// coordinates, vertices, polygons, cross-sections, curves, time series and the backdrop
        /// are converted; pumps, symbols and the other lists are not. A second call with the same
        /// target changes nothing.
        /// </summary>
        public void changeUDM(string newUDM)
        {
            string oldUDM = options.FLOW_UNITS;
            // Equal old and new text skips all conversion, and the final assignment leaves the
            // option as it was.
            if (!oldUDM.Equals(newUDM))
            {
                bool riconvertiamo = true;
                // common factor
                string umconvert = "";
                if (ExtStrings.existsString(oldUDM, "CFS;GPM;MGD") && ExtStrings.existsString(newUDM, "CMS;LPS;MLD"))
                {
                    umconvert = "US->SI";
                }
                else if (ExtStrings.existsString(oldUDM, "CMS;LPS;MLD") && ExtStrings.existsString(newUDM, "CFS;GPM;MGD"))
                {
                    umconvert = "SI->US";
                }
                else
                {
                    // A pair not covered by the two group tests, such as an unknown unit text,
                    // converts nothing.
                    riconvertiamo = false;
                }
                if (riconvertiamo)
                {
                    foreach (SWMM.Subcatchment subc in this.subcatchments)
                    {
                        subc.Convert(umconvert);
                    }
                    foreach (SWMM.Subarea subc in this.subareas)
                    {
                        subc.Convert(umconvert);
                    }
                    foreach (SWMM.Infiltration subc in this.infiltrations)
                    {
                        subc.Convert(umconvert);
                    }
                    foreach (SWMM.Conduit subc in this.conduits)
                    {
                        subc.Convert(umconvert);
                    }
                    foreach (SWMM.Junction subc in this.junctions)
                    {
                        subc.Convert(umconvert);
                    }
                    foreach (SWMM.Outfall subc in this.outfalls)
                    {
                        subc.Convert(umconvert);
                    }
                    foreach (SWMM.Divider subc in this.dividers)
                    {
                        subc.Convert(umconvert);
                    }
                    foreach (SWMM.Storage subc in this.storages)
                    {
                        subc.Convert(umconvert);
                    }
                    foreach (SWMM.linkPoint subc in this.coords)
                    {
                        subc.Convert(umconvert);
                    }
                    foreach (SWMM.linkPoint subc in this.vertices)
                    {
                        subc.Convert(umconvert);
                    }
                    foreach (SWMM.linkPoint subc in this.polygons)
                    {
                        subc.Convert(umconvert);
                    }
                    foreach (SWMM.XSection subc in this.xsections)
                    {
                        subc.Convert(umconvert);
                    }
                    // Curves use the flow ratio between the exact old and new units, not just the
                    // group: CFS to LPS uses 28.317.
                    foreach (SWMM.Curve subc in this.curves)
                    {
                        subc.Convert(umconvert, getFlowType(oldUDM), getFlowType(newUDM));
                    }
                    foreach (SWMM.TimeSerie subc in this.timeseries)
                    {
                        subc.Convert(umconvert);
                    }
                    this.backdrop.Convert(umconvert);

                }
            }
            // Set even when nothing was rescaled, so any unit text, known or not, becomes the new
            // option.
            options.FLOW_UNITS = newUDM;
        }
        /// <summary>
        /// Unknown text, lower-case keywords included, falls back to CFS.
        /// </summary>
        private static FlowUnitsType getFlowType(string flow )
        {
            if (flow.Equals("CFS"))
            {
                return FlowUnitsType.CFS;
            }
            else if (flow.Equals("CMS"))
            {
                return FlowUnitsType.CMS;
            }
            else if (flow.Equals("GPM"))
            {
                return FlowUnitsType.GPM;
            }
            else if (flow.Equals("LPS"))
            {
                return FlowUnitsType.LPS;
            }
            else if (flow.Equals("MGD"))
            {
                return FlowUnitsType.MGD;
            }
            else if (flow.Equals("MLD"))
            {
                return FlowUnitsType.MLD;
            }
            return FlowUnitsType.CFS;
        }
        /// <summary>
        /// The factor that turns a flow in from units into to units; equal units give 1.
        /// </summary>
        private static double getConversionFlow(FlowUnitsType from, FlowUnitsType to)
        {
            return Qcf[(int)to] / Qcf[(int)from];
        }
        /// <summary>
        /// Only the two modified-model labels differ between the lists; every other value passes
        /// through unchanged.
        /// </summary>
        public static string InfiltrationModelRD2SWMM(string s)
        {
            if (s == "Horton modificato")
            {
                s = "Modified Horton";
            }
            else if (s == "Green-Ampt modificato")
            {
                s = "Modified Green-Ampt";
            }
            return s;
        }
        public static string InfiltrationModelSWMM2RD(string s)
        {
            if (s == "Modified Horton")
            {
                s = "Horton modificato";
            }
            else if (s == "Modified Green-Ampt")
            {
                s = "Green-Ampt modificato";
            }
            return s;
        }
        /// <summary>
        /// Unknown labels pass through unchanged, so text already in SWMM form stays as it is.
        /// </summary>
        public static string RoutingModelRD2SWMM(string s)
        {
            if (s == "Statico")
            {
                s = "STEADY";
            }
            else if (s == "Onda cinematica")
            {
                s = "KINWAVE";
            }
            else if (s == "Onda dinamica")
            {
                s = "DYNWAVE";
            }
            return s;
        }
        public static string LinkOffsetRD2SWMM(string s)
        {
            if (s == "Profondità") { s = "DEPTH"; }
            else if (s == "Elevazione") { s = "ELEVATION"; }
            return s;
        }

        /// <summary>
        /// Allocates per-period arrays on every subcatchment, junction and conduit, then copies
        /// each period's values out of the result arrays. Subcatchments are matched by position, so
        /// the model's list must follow the file's order and be at least as long. Junctions are
        /// found through their "j.N" codes in nodeTypes and conduits through linkNames values
        /// starting "c.". Nodes or links without such an entry are skipped, and their arrays keep
        /// zeros.
        /// </summary>
        public void retrieveResults()
        {
            foreach (Subcatchment subc in this.subcatchments)
            {
                subc.Rainfall_time = new double[this.Nperiods];
                subc.Infil_time = new double[this.Nperiods];
                subc.RunOff_time = new double[this.Nperiods];
            }
            foreach (Junction node in this.junctions)
            {
                node.Depth_time = new double[this.Nperiods];
                node.Head_time = new double[this.Nperiods];
                node.Volume_time = new double[this.Nperiods];
                node.LatInflow_time = new double[this.Nperiods];
                node.TotalInflow_time = new double[this.Nperiods];
                node.Flooding_time = new double[this.Nperiods];
            }
            foreach (Conduit link in this.conduits)
            {
                link.Q_time = new double[this.Nperiods];
                link.h_time = new double[this.Nperiods];
                link.V_time = new double[this.Nperiods];
            }

            // Loop indices are 1-based and shifted down by one at each array access.
            for (int it = 1; it <= this.Nperiods; it++)
            {
                for (int i = 1; i <= this.subc; i++)
                {
                    double p = this.subcResultData[it - 1, i - 1, (int)SubcatchResultType.SUBCATCH_RAINFALL];  //Rain
                    double w = this.subcResultData[it - 1, i - 1, (int)SubcatchResultType.SUBCATCH_INFIL];  //Infiltration
                    double e = this.subcResultData[it - 1, i - 1, (int)SubcatchResultType.SUBCATCH_RUNOFF];  //Runoff

                    this.subcatchments[i - 1].Rainfall_time[it - 1] = p;
                    this.subcatchments[i - 1].Infil_time[it - 1] = w;
                    this.subcatchments[i - 1].RunOff_time[it - 1] = e;
                }
                for (int i = 1; i <= this.nodes; i++)
                {
                    string nodetype = this.nodesIDs[i - 1];
                    // TryGetValue sets nodetype to null when the ID is unknown, and the next test
                    // skips it; the same variable changes from the node ID to its "j.N" or "o.N"
                    // code.
                    this.nodeTypes.TryGetValue(nodetype, out nodetype);
                    if (!string.IsNullOrEmpty(nodetype))
                    {
                        double d1 = this.nodesResultData[it - 1, i - 1, (int)NodeResultType.NODE_DEPTH]; //depth
                        // Head is divided by 100 before it is stored; depth, volume and the flows
                        // are copied as read.
                        double c1 = this.nodesResultData[it - 1, i - 1, (int)NodeResultType.NODE_HEAD] / 100.0f;  //head
                        double v1 = this.nodesResultData[it - 1, i - 1, (int)NodeResultType.NODE_VOLUME];  //
                        double li = this.nodesResultData[it - 1, i - 1, (int)NodeResultType.NODE_LATFLOW];//latflow
                        double to = this.nodesResultData[it - 1, i - 1, (int)NodeResultType.NODE_INFLOW];//(tot)inflow
                        double f0 = this.nodesResultData[it - 1, i - 1, (int)NodeResultType.NODE_OVERFLOW];//overflow
                        // Only junction codes are used; outfall codes ("o.N") pass the null check
                        // but nothing is stored for them.
                        if (nodetype.StartsWith("j."))
                        {
                            // The text after "j." is the 1-based junction position, and
                            // Convert.ToInt16 limits it to 32767.
                            int j1 = Convert.ToInt16(nodetype.Substring(2));

                            this.junctions[j1 - 1].Depth_time[it - 1] = d1;
                            this.junctions[j1 - 1].Head_time[it - 1] = c1;
                            this.junctions[j1 - 1].Volume_time[it - 1] = v1;
                            this.junctions[j1 - 1].LatInflow_time[it - 1] = li;
                            this.junctions[j1 - 1].TotalInflow_time[it - 1] = to;
                            this.junctions[j1 - 1].Flooding_time[it - 1] = f0;


                        }
                    }
                }

                for (int i = 1; i <= this.links; i++)
                {
                    string linktype = this.linksIDs[i - 1];
                    // The value looked up is the Tag stored by addConduit or addPump. A conduit is
                    // therefore found only when its tag reads "c." followed by its 1-based
                    // position in conduits, e.g. "c.4" for conduits[3].
                    this.linkNames.TryGetValue(linktype, out linktype);
                    if (!string.IsNullOrEmpty(linktype))
                    {

                        // Flow, depth and velocity pass through the unit helpers: LPS flow is
                        // divided by 1000, metric depth multiplied by 100, and velocity left as
                        // read.
                        double Q1 = this.getConvSimulMC_SEC(this.linksResultData[it - 1, i - 1, (int)LinkResultType.LINK_FLOW]);   //
                        double h1 = this.getConvSimulCM(this.linksResultData[it - 1, i - 1, (int)LinkResultType.LINK_DEPTH]);       //
                        double v1 = this.getConvSimulM_SEC(this.linksResultData[it - 1, i - 1, (int)LinkResultType.LINK_VELOCITY]); //
                        if (linktype.StartsWith("c."))
                        {
                            int c1 = Convert.ToInt16(linktype.Substring(2));
                            this.conduits[c1 - 1].Q_time[it - 1] = Q1;
                            this.conduits[c1 - 1].h_time[it - 1] = h1;
                            this.conduits[c1 - 1].V_time[it - 1] = v1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 for null or empty input, otherwise the largest value found scanning from the
        /// first. A NaN entry never replaces the current maximum, because comparisons with NaN are
        /// false.
        /// </summary>
        public double getMax(double[] result)
        {
            if (result == null || result.Length == 0) { return 0; }
            double max = result[0];
            for (int i = 2; i <= result.Length; i++)
            {
                if (result[i - 1] > max) { max = result[i - 1]; }
            }
            return max;
        }
        /// <summary>
        /// Works like getMax but keeps the smallest value, and returns the same 0 for null or empty
        /// input.
        /// </summary>
        public double getMin(double[] result)
        {
            if (result == null || result.Length == 0) { return 0; }
            double min = result[0];
            for (int i = 2; i <= result.Length; i++)
            {
                if (result[i - 1] < min) { min = result[i - 1]; }
            }
            return min;
        }

        /// <summary>
        /// Reads a report file line by line and turns "ERROR n: text" and "WARNING n: text" lines
        /// into MsgError entries with level 1 and 0. The list is cleared first, so errors from an
        /// earlier run do not remain. A file that does not exist makes the StreamReader throw
        /// FileNotFoundException.
        /// </summary>
        public void loadErrors(string filename)
        {
            errors.Clear();

            using (System.IO.StreamReader sr = new System.IO.StreamReader(filename))
            {
                string line; ;

                while ((line = sr.ReadLine()) != null)
                {
                    // Only lines that split into exactly two non-empty parts around ':' are
                    // considered; a message that itself contains a colon, such as a clock time, is
                    // skipped.
                    string[] strs = line.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (strs != null && strs.Length == 2)
                    {
                        // The code is the text after the keyword and one space: "ERROR 217" gives
                        // Substring(6) = "217", and "WARNING 04" gives "04", which converts to 4.
                        // Text in that position that is not a number throws FormatException out of
                        // the method.
                        if (strs[0].Trim().StartsWith("ERROR")) { errors.Add(new MsgError(Convert.ToInt16(strs[0].Trim().Substring(6)), strs[1].Trim(), 1)); }
                        else if (strs[0].Trim().StartsWith("WARNING")) { errors.Add(new MsgError(Convert.ToInt16(strs[0].Trim().Substring(8)), strs[1].Trim(), 0)); }
                    }
                }
                // The method returns early once errors were found; the using block still disposes
                // the reader.
                if (errors.Count>0)
	            {
                    foreach (MsgError error in errors)
                    {
                    }
                    return;
	            }
            }
        }
    }

}
