using System;
using System.Collections.Generic;
using System.Data;

namespace selbeZa
{
    /// <summary>
    /// One command sent from the model to its host. It is a mutable bag of public fields. Each
    /// command code uses only some of them, and the host dispatches on cmd through
    /// component.switchCommand, answering with a Dictionary&lt;string,string&gt; that may be null
    /// or empty. Instance methods write cmd and their fields onto this object before sending and
    /// never reset the others. A reused instance therefore carries values from earlier calls into
    /// later ones.
    /// </summary>
    public partial class csiActionCommand
    {
        #region Private
        #endregion

        #region Public
        /// <summary>
        /// Commands are identified only by comparing cmd with these values, so every cmd_ constant
        /// must keep a distinct value. cmd_NULL (0) is the code each constructor starts from unless
        /// one is passed in.
        /// </summary>
        public const int cmd_NULL						= 0;
		public const int	cmd_SHOW_LISTEDITOR			=1;
		public const int	cmd_VIEW_OBJECTPROPERTY			=2;
		public const int		cmd_SHOW_DOCUMENTEDITOR	=3;
		public const int	cmd_UPDATE_LISTEDITOR			=4;
		public const int	cmd_SHOW_CADEDITOR						=5;
		public const int		cmd_EDIT_OBJECT				=6;
		public const int		cmd_EDIT_NEWOBJECT				=7;
		public const int cmd_INSERT_NEWOBJECT_PUNTUAL			=8;
		public const int		cmd_INSERT_NEWOBJECT_LINEAR				=9;
		public const int		cmd_INSERT_NEWOBJECT_AREAL				=10;
		public const int		cmd_SHOW_HELP				=11;
		public const int		cmd_SHOW_CHARTEDITOR				=12;
		public const int		cmd_SHOW_FORM				=13;

		public const int cmd_INSERT_NEWOBJECT_BLOCK	= 14;
		public const int cmd_VIEW_OBJECTSPROPERTY	= 15;
		public const int cmd_INSERT_NEWOBJECT_MULTILINE	=16;
		public const int cmd_CAD_COMMAND			= 17;
		public const int		cmd_SHOW_WARNINGS = 18;
		public const int cmd_CLEAR_CLIPBOARD		= 19;
		public const int cmd_COPY_CLIPBOARD		= 20;
		public const int cmd_PASTE_CLIPBOARD      = 21;
		public const int cmd_INSERT_NEWOBJECT_BY2LINES	= 22;
		public const int cmd_INSERT_NEWOBJECT_RECTANGLE	= 23;
		public const int cmd_INSERT_NEWOBJECT_AREA
													= 24;
		public const int cmd_SHOW_ERROR	= 25;
		public const int	cmd_SHOW_COORDSEDITOR	= 26;
		public const int	cmd_PRINT_OBJECT= 27;
		public const int	cmd_PRINT_OBJECTLIST	= 28;

		public const int		cmd_SHOW_MESSAGE			= 29;
		public const int	cmd_SHOW_PARAMETERSEDITOR		=30;
		public const int cmd_EDIT_TIPOLOGIA		=31;
		public const int   cmd_EXECUTE_PROCESS	= 32;
		public const int  cmd_DOEVENTS			= 33;
		public const int cmd_PRINT_PROCESS		= 34;
		public const int cmd_MODIFY_OBJECTSPROPERTY	=35;
		public const int cmd_EDIT_DEFAULTOBJECT = 36;
		/// <summary>
		/// Set by each helper before dispatch. Its value decides which other fields the host reads.
		/// </summary>
		public int cmd;  
        public string link = "";
        public string filter = "";
        public string order = "";
        public string columns = "";
        public string processType = "";
        /// <summary>
        /// String argument for the epSI delegate, paired with paramI.
        /// </summary>
        public string paramS = "";
        /// <summary>
        /// Multi-purpose text: help key, flag key, initial input text, colour string, current list
        /// item, and object-editor key.
        /// </summary>
        public string text = "";
        public int ot_type, objID, index;
        public int ot_type2;
        /// <summary>
        /// Besides window titles, this also carries message and error text, the property key for
        /// ViewObjectsProperty and ModifyObjectsProperty, and the IFC service name.
        /// </summary>
        public string title;
		public string tooltip;
        public string[] list;
        public csiObjectMsgLink[] msglist;
		public csiComponent component;
		public object target;
        public object sender;
        public csiObject csiObj;
		public csiObject csiObjParent;
		public int actionDraw;
        public bool bRO;
		/// <summary>
		/// Carries the surface name, the fattura number, or a message caption, depending on cmd.
		/// </summary>
		public string name;
		public int parentType;
        public int parentID;
        public int drawmode;
		public bool bSend2obj;
        public int cmd_cad;
        public object drawobject;
        public IEdsCADView cadView;

		public csiPrintDocument.printDocDelegate pd;
		public int printmode;

		public int paramI;
		public executeProcessDelegate ep;
		public executeProcessDelegateI epI;
		public executeProcess2DelegateI ep2I;
		public executeProcess2DelegateOI ep2OI;
		public executeProcess2DelegateS ep2S;
		public executeProcessDelegateS epS;
		public executeProcessDelegateSS epSS;
		public executeProcessDelegateIS epIS;
		public executeProcessDelegateSI epSI;
		public executeProcess2DelegateRefresh epRefresh;

		public loadProcessDelegate lp;
		public object doc;


		public bool bRefreshView;
		public bool bZoomExtend;

		public IEdsView view;
        /// <summary>
        /// Carries a file path, an http address, a help or tutor resource, or a print template,
        /// depending on cmd.
        /// </summary>
        public string filename;
        /// <summary>
        /// Media address, or the starting folder of the open dialog.
        /// </summary>
        public string url;
		public const int	cmd_SELECT_DRAWOBJECT = 37;
		public const int	cmd_INSERT_NEWSECTION = 38;
        public const int cmd_VIEW_ELEMENTSGROUP = 39;

        public const int cmd_INSERT_NEWOBJECT_LINEAR_ALIGN = 40;
        public const int cmd_SHOW_IMAGE = 41;
		public const int cmd_COPY_CHILDREEN = 42;

        public const int cmd_SHOW_SHAPEEDITOR = 43;

	public	const int cmd_EXECUTE_PROCESS_I = 44;
	public const int cmd_EXECUTE_PROCESS_S = 45;
	public const int cmd_SELECTBY_LISTEDITOR = 46;
		public const int cmd_INSERT_NEWOBJECT = 47;
        public const int cmd_SHOW_WEBPAGE = 48;
		public const int cmd_EXECUTE_PROCESS_IS = 49;
		public const int cmd_SHOW_SENDMAIL = 50;
        public const int cmd_SHOW_OBJECTOPTIONS = 51;
        public const int cmd_SHOW_SVGEDITOR = 52;

		public const int cmd_SHOW_QUERY_YESNO = 53;

        public const int cmd_SHOW_LISTEDITOR_LINK = 54;
        public const int cmd_SHOW_DATASHEET = 55;
        public const int cmd_SELECT_TYPE = 56;
		public const int cmd_SHOW_MODELEDITOR = 57;

        public int icon = 0;
        public const int cmd_EDIT_OBJECT_LINK	= 58;
        public const int cmd_EDIT_OBJECT_CUSTOMLINK	= 59;
		public const int cmd_CHECKFLAG = 60;
		public const int cmd_SHOW_SUBTIPOLOGIE = 61;

		public const int cmd_SHOW_DATAEXPLORER = 62;
		public const int cmd_SHOW_OPENDIALOG = 63;
		public const int cmd_SHOW_SAVEDIALOG = 64;
		public const int cmd_SHOW_MEDIA = 65;

		public const int cmd_SET_DEFAULTOBJECTPROPERTY = 66;
		public const int cmd_SHOW_LINKLIST = 67;
        public const int cmd_CALCULATE_PROCESS = 68;
        public const int cmd_SIMULPLAYER = 69;
        public const int cmd_SIMULGRAPH = 70;
		public const int cmd_INSERT_NEWALIAS = 71;
		public const int cmd_EXECUTE_PROCESS_SS = 72;
		public const int cmd_UPDATE_SECTION = 73;
		public const int cmd_GETINPUT_DATE = 74;
        public const int cmd_GETINPUT_DATE_RANGE = 75;
        public const int cmd_GETINPUT_NUMBER = 76;
        public const int cmd_GETINPUT_STRING = 77;

        public const int cmd_SHOW_TREEVIEWOBJECT = 78;
		public const int cmd_CREATE_COMPONENT = 79;
	
		public const int cmd_INSERT_NEW_EDIMOD	= 80;
		public const int cmd_INSERT_NEW_BUILDMOD= 81;
		public const int cmd_INSERT_NEW_ACQNET= 82;
		public const int cmd_INSERT_NEW_FGNNET = 83;
		public const int cmd_CREATE_COMPONENT_ARCHIVIO = 84;

		public const int cmd_GETAPP_VERSION = 85;
		public const int cmd_SHOW_MESSAGE_LIMIT = 86;

		public bool bListAction;
		public bool bNoObjAction;
		public string propertyName = "";
		public string propertyValue = "";

		public string action_app = "";
		public int action;
		/// <summary>
		/// param1 carries mode for the process commands.
		/// </summary>
		public int param1, param2;
		/// <summary>
		/// String argument: the shell command line, process parameters, pattern coefficients, or
		/// "file;filter" for the SS process.
		/// </summary>
		public string param3;
		
		public bool bCADView;
		public bool bGISView;
		public bool bDataEditView;
		public bool bDataListView;
		public bool bDataTreeView = true;
		
		/// <summary>
		/// Defaults to true. The open dialog reuses it as the multi-select flag.
		/// </summary>
		public bool bMultipleAction = true;
		public bool bHideParentCombo;
        public int mode;
		public string range = "";
		public const int cmd_GETINPUT_LIST	= 87;
		public const int cmd_SHOW_LISTEDITOR_SELECTED = 88;
		public const int cmd_SHELL_COMMAND	= 89;
		public uSdM_L udml;
		public uSdM_L udml2;
		public bool bCoords2D;
		public bool bDisabledMode;
		public const int cmd_PASTEFORMAT_CLIPBOARD	= 90;
		public bool bSelectedObject;
		public string menu_group = "";
		public const int	cmd_GROUPS_MANAGER	= 91;
		public const int cmd_INSERT_NEWOBJECT_MULTILINE_WIDTH = 92;
		public double scala = 1.0;
		public double scala2 = 1.0;
		public const int cmd_SET_EDIT_COORDS = 93;
		public const int	cmd_QUERY_COMPONENT	= 94;
		public const int	cmd_SHOW_INTERNAL_TEXTEDITOR	= 95;
		public const int cmd_EDIT_COORDS_EDITOR  = 96;

		public const int cmd_TEXT_EDITOR	= 97;
		public const int cmd_COLOR_DIALOG	= 98;
		public const int cmd_EDIT_LOCAL_COORDS_EDITOR = 99;
		public csiComponent cmpArchivio;
		public const int cmd_CSI_COMPONENT	= 100;
		public const int cmd_INCLUDE_OBJECT_EDITOR = 101;
		public const int cmd_SELECT_OBJECT_EDITOR	= 102;
		public const int	cmd_EDIT_NEWOBJECT_LINK	= 103;
		public const int	cmd_SHOW_TREEVIEW	= 104;
		public const int	cmd_SHOW_ABOUT	= 105;
		public const int	cmd_SHOW_LICENSE	= 106;
		public const int cmd_EXECUTE_EXTERNAL_CAD	= 107;
		public const int	cmd_OPEN_COMPONENT_DEFAULT	= 108;
		public const int	cmd_OPEN_COMPONENT	= 109;
		public const int	cmd_SHOW_LISTEDITOR_LINKNAME	= 110;
		public const int	cmd_SHOW_HELP_COMMAND	= 111;
		public const int	cmd_SHOW_WIZARD	= 112;
		public const int	cmd_SET_ACTIVE_DOMAIN	= 113;
		public const int	cmd_SHOW_HTMLEDITOR	= 114;
		public const int	cmd_GET_LAYERS	= 115;
		public const int cmd_GETAPP_URL = 116;
		public const int cmd_CALC = 117;
		public System.Data.DataTable dataTable;
		public bool bIsElementoInterno;
		public const int	cmd_SHOW_CADFILE_PROPERTIES	= 118;
		public const int cmd_SHOW_CAD_PROPERTIES = 119;
        public const int cmd_INSERT_NEWOBJECTS_FROM_MULTILINE = 120;
		public const int cmd_GETINPUT_RIFINFO = 121;
		public const int cmd_GET_EXTENDS = 122;
		public const int cmd_INSERT_NEWPOINTS_FROM_ENTITIES	= 123;
		public const int cmd_SHOW_TUTOR	= 124;
		public const int cmd_HIDE_TUTOR = 125;
        public const int cmd_EXPRESSION_EDITOR	= 126;
		public const int cmd_CREATE_SURFACE	= 127;
		public const int cmd_GET_SURFACE_Z	= 128;
		public const int cmd_REMOVE_SURFACE	= 129;
        public const int cmd_EXISTS_SURFACE	= 130;
		public const int cmd_EXPORT_EXCEL	= 131;
        public const int cmd_GETAPP_INFO	= 132;
		public const int cmd_CALC_VOLUME_SURFACE = 133;
		public const int cmd_INSERT_NEWPOLYLINES_FROM_ENTITIES = 134;
		public const int cmd_INSERT_NEWPOINTS_FROM_LAYER = 135;
		public const int cmd_SIMUL_ENVIRONMENT = 136;
		public const int cmd_SIMUL_ENVIRONMENT_REFRESH = 137;
		public const int cmd_LAUNCH_IFC_SERVICE = 138;
		public const int cmd_CREATE_NEW_MODEL = 139;
		public const int cmd_CREATE_NEW_MODEL_INTEGRATED = 140;
		public const int cmd_SAVE_COMPONENT_AS_DEFAULT = 141;
		public const int cmd_SHOW_SELECT_TEMPLATE = 142;
		public const int cmd_INSERT_NEWOBJECT_CIRCULAR	 = 143;
		public const int cmd_TIMEPATTERN_EDITOR = 144;
		public const int cmd_CALCULATE_PROCESS_REFRESH = 145;
		public const int cmd_GETINPUT_LATLON = 146;
		public const int cmd_TIMESERIES_EDITOR = 147;
		public const int cmd_IMPORT_EXCEL = 148;
		public const int cmd_LOAD_PROCESS = 149;
		public const int cmd_SHOW_GISEDITOR = 150;
		public const int cmd_IMPORT_KML = 151;
		public const int cmd_EXPORT_KML = 152;
		public const int cmd_SHOW_BIMEDITOR = 153;
		public const int cmd_GETMAP_POINT = 154;
		public const int cmd_GETMAP_BBOX = 155;
		public const int cmd_GIS_COMMAND = 156;
		public const int cmd_EXPORT_FATTURA = 157;
		public const int cmd_MENU_COMMAND = 158;
		public const int cmd_UPDATE_REGISTER = 159;
		public const int cmd_EXPORT_IFC = 160;
		public const int cmd_CHECK_AUTHENTICATE = 161;
		public const int cmd_DLG_MAKE_SECTIONS = 162;
		public const int cmd_SHOW_QUERY_YESNOCANCEL = 163;
		public const int cmd_START_EPANET = 164;
		public const int cmd_START_SWMM = 165;
		public const int cmd_SHOW_SEZIDREDITOR = 166;
		public const int cmd_SEZIDR_EDITOR = 167;
		public const int cmd_EXPORT_SWMM = 168;
		public const int cmd_SHOW_MESSAGE_LIST = 169;
		/// <summary>
		/// getInputString and getInputList store their int width here, widened to double.
		/// </summary>
		public double width;
		public double height;
		public bool bModal;
		public csiVersionInfo vinfo;
		public point3D[] points;
		public csiObject.csiNewObjectRequest req;
		public bool bWait;
		/// <summary>
		/// Used as (lat, lon) for the lat/lon input and as the map centre for the map queries.
		/// </summary>
		public point2D pt;
		public point3D pt3D;
		public bool bForceNew = false;
		public csiMenu menu;
		/// <summary>
		/// drawcmd_ values go in cmd_cad, not cmd, so they may share numbers with cmd_ codes:
		/// drawcmd_getPoint and cmd_PASTE_CLIPBOARD are both 21. Within drawcmd_, values must stay
		/// distinct. The numbering jumps from 23 to 34, and drawcmd_getRectangle (38) is declared
		/// further down.
		/// </summary>
		public const int drawcmd_getline = 0;
		public const int drawcmd_getpolyline = 1;
		public const int drawcmd_editpolyline = 2;
		public const int drawcmd_trim = 3;
		public const int drawcmd_getPointAndAction = 4;
		public const int drawcmd_getRelativePointAndAction = 5;
		public const int drawcmd_redraw_singleobj = 6;
		public const int drawcmd_selectpolyline = 7;
		public const int drawcmd_selectPolylineAndDelete = 8;
		public const int drawcmd_getVectorAndAction = 9;
		public const int drawcmd_addText = 10;
		public const int drawcmd_selectObjectsLink = 11;
		public const int drawcmd_insertpolyline = 12;
		public const int drawcmd_addBlock = 13;
		public const int drawcmd_selectObject = 14;
		public const int drawcmd_localizeObject = 15;
		public const int drawcmd_convert = 16;
		public const int drawcmd_selectObjectLink = 17;
		public const int drawcmd_scaleImage = 18;
		public const int drawcmd_savelayout = 19;
		public const int drawcmd_insertpolyline_alias = 20;
		public const int drawcmd_getPoint = 21;
		public const int drawcmd_getRectangleAndAction = 22;
		public const int drawcmd_addLine = 23;
		public const int drawcmd_selectLine = 34;
		public const int drawcmd_quotaObjects = 35;
		public const int drawcmd_calcArea = 36;
		public const int drawcmd_highlightsObject = 37;
		/// <summary>
		/// Null unless DlgMakeSections fills it.
		/// </summary>
		public Dictionary<string, string> parameters;
		public const int drawcmd_getRectangle = 38;
		public bool bShowChildreen = true;
		#endregion

		#region Contructors
		
		/// <summary>
		/// Creates a new instance of csiActionCommand
		/// </summary>
		public csiActionCommand()
		{
			// component stays null with this constructor. Instance methods that dispatch without a
			// null check need component assigned first.
			cmd=cmd_NULL; 		    ot_type=0; index=0; title=""; filename = "";
			component=null; 
			target=null;  
			list=null; sender=null;  csiObj=null; actionDraw = 0;
			bRO = false;
			name="";
			bSend2obj = false;
            cmd_cad = 0; text = ""; menu_group = "";
        }

		/// <summary>
		/// Creates a new instance of csiActionCommand
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		public csiActionCommand(csiComponent component, object sender)
		{
			// Every other field keeps its initializer or default, so bMultipleAction and
			// bDataTreeView start true and both scale factors start at 1.0.
			cmd=cmd_NULL; 		    ot_type=0; index=0; title=""; filename = ""; list=null; this.sender =sender; this.component = component; filter = ""; csiObj=null;
			actionDraw = 0;
            bRO = false;
            name="";
			bSend2obj = false;
            cmd_cad = 0; text = ""; menu_group = "";
        }

		/// <summary>
		/// Creates a new instance of csiActionCommand
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="cmd">integer</param>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		public csiActionCommand(csiComponent component, object sender, int cmd, int ot_type, int objID)
		{
			// Same defaults as the other constructors, plus the command code, type and object ID
			// given.
			this.cmd=cmd; this.ot_type=ot_type; this.objID=objID;
			this.index=0; title=""; filename = ""; list=null; this.sender =sender; this.component = component; filter = ""; csiObj=null;
			actionDraw = 0;
            bRO = false;
            name="";
			bSend2obj = false;
            cmd_cad = 0; text = ""; menu_group = "";
        }

		#endregion

		#region Methods

		/// <summary>
		/// The isActionCAD method ...
		/// </summary>
		/// <returns>boolean</returns>
		public bool isActionCAD()
		{
 			// The CAD, GIS and BIM tests overlap: cmd_INSERT_NEWOBJECT_PUNTUAL is true for both
 			// CAD and GIS. Code that checks them in turn must not treat them as exclusive.
 			return (cmd == cmd_SHOW_CADEDITOR || cmd == cmd_CAD_COMMAND || cmd == cmd_EXECUTE_EXTERNAL_CAD ||
                cmd == cmd_INSERT_NEWSECTION || cmd == cmd_UPDATE_SECTION || cmd == cmd_GET_LAYERS || cmd == cmd_GET_EXTENDS || cmd == cmd_CREATE_SURFACE || cmd == cmd_EXISTS_SURFACE || cmd == cmd_GET_SURFACE_Z || 
				cmd == cmd_REMOVE_SURFACE || cmd == cmd_CALC_VOLUME_SURFACE || cmd ==  cmd_INSERT_NEWOBJECT_PUNTUAL || 
				cmd == cmd_SELECT_DRAWOBJECT || 
                cmd == cmd_INSERT_NEWOBJECT_BLOCK || 
                cmd == cmd_INSERT_NEWOBJECT_LINEAR || cmd == cmd_INSERT_NEWOBJECT_MULTILINE_WIDTH || cmd == cmd_INSERT_NEWOBJECT_MULTILINE || 
				cmd == cmd_INSERT_NEWOBJECTS_FROM_MULTILINE || cmd == cmd_INSERT_NEWPOINTS_FROM_ENTITIES || cmd == cmd_INSERT_NEWPOINTS_FROM_LAYER || cmd == cmd_INSERT_NEWPOLYLINES_FROM_ENTITIES ||
				cmd == cmd_INSERT_NEWOBJECT_RECTANGLE || cmd == cmd_INSERT_NEWOBJECT_CIRCULAR ||
                cmd == cmd_INSERT_NEWOBJECT_BY2LINES || cmd == cmd_INSERT_NEWOBJECT_AREA ); 
		}

		/// <summary>
		/// Check if command is CAD-GIS command
		/// </summary>
		/// <returns>boolean</returns>
		public bool isActionGIS()
		{
			// Includes cmd_INSERT_NEWOBJECT_PUNTUAL and cmd_INSERT_NEWOBJECT_MULTILINE, which isActionCAD also accepts.
			return (cmd == cmd_SHOW_GISEDITOR || cmd == cmd_INSERT_NEWOBJECT_PUNTUAL || cmd == cmd_INSERT_NEWOBJECT_MULTILINE || cmd == cmd_GETMAP_POINT || cmd == cmd_GETMAP_BBOX || cmd == cmd_GIS_COMMAND); 
		}

		/// <summary>
		/// Check if command is CAD-BIM command
		/// </summary>
		/// <returns>boolean</returns>
		public bool isActionBIM()
		{
			return (cmd == cmd_SHOW_BIMEDITOR); 
		}

		/// <summary>
		/// The isActionBridge method ...
		/// </summary>
		/// <returns>boolean</returns>
		public bool isActionBridge()
        {
			// Import and export commands (Excel, KML, IFC, SWMM and the fattura export) form one
			// group, tested separately from the view groups.
			return (cmd == cmd_IMPORT_EXCEL || cmd == cmd_EXPORT_EXCEL || cmd == cmd_IMPORT_KML || cmd == cmd_EXPORT_KML || 
				cmd == cmd_EXPORT_FATTURA || cmd == cmd_EXPORT_IFC || cmd == cmd_EXPORT_SWMM); 
		}
		/// <summary>
		/// The cmd2text method ...
		/// </summary>
		/// <returns>string</returns>
		public string cmd2Str()
		{
			string s;
			// The number is the starting value, so any code without a name below logs as its
			// digits; for example, cmd 169 gives "169". Codes are unique, so at most one branch
			// matches, and the order of the tests does not matter.
			s= cmd.ToString();
			if (cmd==cmd_SHOW_LISTEDITOR) s= "SHOW_LISTEDITOR";
			if (cmd==cmd_VIEW_OBJECTPROPERTY) s= "VIEW_OBJECTPROPERTY";
			if (cmd==cmd_SHOW_DOCUMENTEDITOR) s= "SHOW_DOCUMENTEDITOR";
			if (cmd== cmd_UPDATE_LISTEDITOR) s= "UPDATE_LISTEDITOR";
			if (cmd== cmd_SHOW_CADEDITOR) s= "SHOW_CADEDITOR";
			if (cmd==cmd_EDIT_OBJECT) s= "EDIT_OBJECT";
			if (cmd==cmd_EDIT_NEWOBJECT) s= "EDIT_NEWOBJECT";
			if (cmd==cmd_INSERT_NEWOBJECT_PUNTUAL) s= "NSERT_NEWOBJECT_PUNTUAL";
			if (cmd==cmd_INSERT_NEWOBJECT_LINEAR) s= "INSERT_NEWOBJECT_LINEAR";
			if (cmd==cmd_INSERT_NEWOBJECT_AREAL) s= "INSERT_NEWOBJECT_AREAL";
			if (cmd==cmd_SHOW_HELP) s= "SHOW_HELP";
			if (cmd==cmd_SHOW_CHARTEDITOR) s= "SHOW_CHARTEDITOR";
			if (cmd==cmd_SHOW_FORM) s= "SHOW_FORM";
			if (cmd== cmd_INSERT_NEWOBJECT_BLOCK) s= "INSERT_NEWOBJECT_BLOCK";
			if (cmd== cmd_VIEW_OBJECTSPROPERTY) s= "VIEW_OBJECTSPROPERTY";
			if (cmd== cmd_INSERT_NEWOBJECT_MULTILINE) s= "INSERT_NEWOBJECT_MULTILINE";
			if (cmd== cmd_CAD_COMMAND) s= "CAD_COMMAND";
			if (cmd== cmd_SHOW_WARNINGS) s= "SHOW_WARNINGS";
			if (cmd== cmd_CLEAR_CLIPBOARD) s= "CLEAR_CLIPBOARD";
			if (cmd== cmd_COPY_CLIPBOARD) s= "COPY_CLIPBOARD";
			if (cmd== cmd_PASTE_CLIPBOARD) s = "PASTE_CLIPBOARD";
			if (cmd == cmd_INSERT_NEWOBJECT_BY2LINES) s = "INSERT_NEWOBJECT_BY2LINES";
			if (cmd==cmd_INSERT_NEWOBJECT_RECTANGLE ) s="INSERT_NEWOBJECT_RECTANGLE";
			if (cmd==cmd_INSERT_NEWOBJECT_AREA  ) s="INSERT_NEWOBJECT_AREA";
			if (cmd == cmd_SHOW_ERROR) s = "SHOW_ERROR";
			if (cmd == cmd_SHOW_COORDSEDITOR) s = "SHOW_COORDSEDITOR";
			if (cmd == cmd_PRINT_OBJECT) s = "PRINT_OBJECT";
			if (cmd== cmd_PRINT_OBJECTLIST) s = "PRINT_OBJECTLIST";
			if (cmd== cmd_SHOW_MESSAGE) s = "SHOW_MESSAGE";
			if (cmd== cmd_SHOW_PARAMETERSEDITOR) s = "SHOW_PARAMETERSEDITOR";
			if (cmd== cmd_EDIT_TIPOLOGIA) s = "EDIT_TIPOLOGIA";
			if (cmd == cmd_EXECUTE_PROCESS) s = "EXECUTE_PROCESS";
			if (cmd == cmd_DOEVENTS) s = "DOEVENTS";
			if (cmd == cmd_PRINT_PROCESS) s = "PRINT_PROCESS";
			if (cmd == cmd_MODIFY_OBJECTSPROPERTY) s = "MODIFY_OBJECTSPROPERTY";
			if (cmd == cmd_EDIT_DEFAULTOBJECT) s = "EDIT_DEFAULTOBJECT";
			if (cmd == cmd_SELECT_DRAWOBJECT) s = "SELECT_DRAWOBJECT";
			if (cmd == cmd_INSERT_NEWSECTION) s = "INSERT_NEWSECTION";
            if (cmd == cmd_VIEW_ELEMENTSGROUP) s = "VIEW_ELEMENTSGROUP";
            if (cmd == cmd_INSERT_NEWOBJECT_LINEAR_ALIGN) s = "INSERT_NEWOBJECT_LINEAR_ALIGN";
			if (cmd == cmd_SHOW_IMAGE) s = "SHOW_IMAGE";
			if (cmd == cmd_COPY_CHILDREEN) s = "COPY_CHILDREEN";
            if (cmd == cmd_SHOW_SHAPEEDITOR) s = "SHOW_SHAPEEDITOR";
			if (cmd == cmd_EXECUTE_PROCESS_I) s = "EXECUTE_PROCESS_I";
			if (cmd == cmd_EXECUTE_PROCESS_S) s = "EXECUTE_PROCESS_S";
			if (cmd == cmd_SELECTBY_LISTEDITOR) s = "SELECTBY_LISTEDITOR";
			if (cmd == cmd_INSERT_NEWOBJECT) s = "INSERT_NEWOBJECT";
			if (cmd == cmd_SHOW_WEBPAGE) s = "SHOW_WEBPAGE";
			if (cmd == cmd_EXECUTE_PROCESS_IS) s = "EXECUTE_PROCESS_IS";
			if (cmd == cmd_SHOW_SENDMAIL) s = "SHOW_SENDMAIL";
			if (cmd == cmd_SHOW_OBJECTOPTIONS) s = "SHOW_OBJECTOPTIONS";
			if (cmd == cmd_SHOW_SVGEDITOR) s = "SHOW_SVGEDITOR";
			if (cmd == cmd_SHOW_QUERY_YESNO) s = "SHOW_QUERY_YESNO";
			if (cmd == cmd_SHOW_LISTEDITOR_LINK) s = "SHOW_LISTEDITOR_LINK";
			if (cmd == cmd_SHOW_DATASHEET) s = "SHOW_DATASHEET";
			if (cmd == cmd_SELECT_TYPE) s = "SELECT_TYPE";
			if (cmd == cmd_SHOW_MODELEDITOR) s = "SHOW_MODELEDITOR";
			if (cmd == cmd_EDIT_OBJECT_LINK) s = "EDIT_OBJECT_LINK";
			if (cmd == cmd_EDIT_OBJECT_CUSTOMLINK) s = "EDIT_OBJECT_CUSTOMLINK";
			if (cmd == cmd_CHECKFLAG) s = "CHECKFLAG";
			if (cmd == cmd_SHOW_SUBTIPOLOGIE) s = "SHOW_SUBTIPOLOGIE";
			if (cmd == cmd_SHOW_DATAEXPLORER) s = "SHOW_DATAEXPLORER";
			if (cmd == cmd_SHOW_OPENDIALOG) s = "SHOW_OPENDIALOG";
			if (cmd == cmd_SHOW_SAVEDIALOG) s = "SHOW_SAVEDIALOG";
			if (cmd == cmd_SHOW_MEDIA) s = "SHOW_MEDIA";
			if (cmd == cmd_SET_DEFAULTOBJECTPROPERTY) s = "SET_DEFAULTOBJECTPROPERTY";
			if (cmd == cmd_SHOW_LINKLIST) s = "SHOW_LINKLIST";
            if (cmd == cmd_CALCULATE_PROCESS) s = "CALCULATE_PROCESS";
            if (cmd == cmd_SIMULPLAYER) s = "SIMULPLAYER";
            if (cmd == cmd_SIMULGRAPH) s = "SIMULGRAPH";
			if (cmd == cmd_INSERT_NEWALIAS) s = "INSERT_NEWALIAS";
			if (cmd == cmd_EXECUTE_PROCESS_SS) s = "EXECUTE_PROCESS_SS";
			if (cmd == cmd_UPDATE_SECTION) s = "UPDATE_SECTION";
			if (cmd == cmd_GETINPUT_DATE) s = "GETINPUT_DATE";
			if (cmd == cmd_GETINPUT_DATE_RANGE) s = "GETINPUT_DATE_RANGE";
			if (cmd == cmd_GETINPUT_NUMBER) s = "GETINPUT_NUMBER";
			if (cmd == cmd_GETINPUT_STRING) s = "GETINPUT_STRING";

			if (cmd == cmd_SHOW_TREEVIEWOBJECT) s = "SHOW_TREEVIEWOBJECT";
			if (cmd == cmd_CREATE_COMPONENT) s = "CREATE_COMPONENT";
			if (cmd == cmd_INSERT_NEW_EDIMOD) s = "INSERT_NEW_EDIMOD";
			if (cmd == cmd_INSERT_NEW_BUILDMOD) s = "INSERT_NEW_BUILDMOD";
			if (cmd == cmd_INSERT_NEW_ACQNET) s = "INSERT_NEW_ACQNET";
			if (cmd == cmd_INSERT_NEW_FGNNET) s = "INSERT_NEW_FGNNET";
			if (cmd == cmd_CREATE_COMPONENT_ARCHIVIO) s = "CREATE_COMPONENT_ARCHIVIO";
			if (cmd == cmd_GETAPP_VERSION) s = "GETAPP_VERSION";
			if (cmd == cmd_SHOW_MESSAGE_LIMIT) s = "SHOW_MESSAGE_LIMIT";
			if (cmd == cmd_GETINPUT_LIST) s = "GETINPUT_LIST";
			if (cmd == cmd_SHOW_LISTEDITOR_SELECTED) s = "SHOW_LISTEDITOR_SELECTED";
			if (cmd == cmd_SHELL_COMMAND) s = "SHELL_COMMAND";
			if (cmd == cmd_PASTEFORMAT_CLIPBOARD) s = "PASTEFORMAT_CLIPBOARD";
			if (cmd == cmd_GROUPS_MANAGER) s = "GROUPS_MANAGER";
			if (cmd == cmd_INSERT_NEWOBJECT_MULTILINE_WIDTH) s = "INSERT_NEWOBJECT_MULTILINE_WIDTH";
			if (cmd == cmd_SET_EDIT_COORDS) s = "SET_EDIT_COORDS";
			if (cmd == cmd_QUERY_COMPONENT) s = "QUERY_COMPONENT";
			if (cmd == cmd_SHOW_INTERNAL_TEXTEDITOR) s = "SHOW_INTERNAL_TEXTEDITOR";
			if (cmd == cmd_EDIT_COORDS_EDITOR) s = "EDIT_COORDS_EDITOR";
			if (cmd == cmd_TEXT_EDITOR) s = "TEXT_EDITOR";
			if (cmd == cmd_COLOR_DIALOG) s = "COLOR_DIALOG";
			if (cmd == cmd_EDIT_LOCAL_COORDS_EDITOR) s = "EDIT_LOCAL_COORDS_EDITOR";
			if (cmd == cmd_CSI_COMPONENT) s = "CSI_COMPONENT";
			if (cmd == cmd_INCLUDE_OBJECT_EDITOR) s = "INCLUDE_OBJECT_EDITOR";
			if (cmd == cmd_SELECT_OBJECT_EDITOR) s = "SELECT_OBJECT_EDITOR";
			if (cmd == cmd_EDIT_NEWOBJECT_LINK) s = "EDIT_NEWOBJECT_LINK";
			if (cmd == cmd_SHOW_TREEVIEW) s = "SHOW_TREEVIEW";
			if (cmd == cmd_SHOW_ABOUT) s = "SHOW_ABOUT";
			if (cmd == cmd_SHOW_LICENSE) s = "SHOW_LICENSE";
			if (cmd == cmd_EXECUTE_EXTERNAL_CAD) s = "EXECUTE_EXTERNAL_CAD";
			if (cmd == cmd_OPEN_COMPONENT_DEFAULT) s = "OPEN_COMPONENT_DEFAULT";
			if (cmd == cmd_OPEN_COMPONENT) s = "OPEN_COMPONENT";
			if (cmd == cmd_SHOW_LISTEDITOR_LINKNAME) s = "SHOW_LISTEDITOR_LINKNAME";
			if (cmd == cmd_SHOW_HELP_COMMAND) s = "SHOW_HELP_COMMAND";
			if (cmd == cmd_SHOW_WIZARD) s = "SHOW_WIZARD";
			if (cmd == cmd_SET_ACTIVE_DOMAIN) s = "SET_ACTIVE_DOMAIN";
			if (cmd == cmd_SHOW_HTMLEDITOR) s = "SHOW_HTMLEDITOR";
			if (cmd == cmd_GET_LAYERS) s = "GET_LAYERS";
			if (cmd == cmd_GETAPP_URL) s = "GETAPP_URL";
			if (cmd == cmd_CALC) s = "CALC";
			if (cmd == cmd_SHOW_CADFILE_PROPERTIES) s = "SHOW_CADFILE_PROPERTIES";
			if (cmd == cmd_SHOW_CAD_PROPERTIES) s = "SHOW_CAD_PROPERTIES";
			if (cmd == cmd_INSERT_NEWOBJECTS_FROM_MULTILINE) s = "INSERT_NEWOBJECTS_FROM_MULTILINE";
			if (cmd == cmd_GETINPUT_RIFINFO) s = "GETINPUT_RIFINFO";
			if (cmd == cmd_GET_EXTENDS) s = "GET_EXTENDS";
			if (cmd == cmd_INSERT_NEWPOINTS_FROM_ENTITIES) s = "INSERT_NEWPOINTS_FROM_ENTITIES";
			if (cmd == cmd_SHOW_TUTOR) s = "SHOW_TUTOR";
			if (cmd == cmd_HIDE_TUTOR) s = "HIDE_TUTOR";
			if (cmd == cmd_EXPRESSION_EDITOR) s = "EXPRESSION_EDITOR";
			if (cmd == cmd_CREATE_SURFACE) s = "CREATE_SURFACE";
			if (cmd == cmd_GET_SURFACE_Z) s = "GET_SURFACE_Z";
			if (cmd == cmd_REMOVE_SURFACE) s = "REMOVE_SURFACE";
			if (cmd == cmd_EXISTS_SURFACE) s = "EXISTS_SURFACE";
			if (cmd == cmd_EXPORT_EXCEL) s = "EXPORT_EXCEL";
			if (cmd == cmd_GETAPP_INFO) s = "GETAPP_INFO";
			if (cmd == cmd_CALC_VOLUME_SURFACE) s = "CALC_VOLUME_SURFACE";
			if (cmd == cmd_INSERT_NEWPOLYLINES_FROM_ENTITIES) s = "INSERT_NEWPOLYLINES_FROM_ENTITIES";
			if (cmd == cmd_INSERT_NEWPOINTS_FROM_LAYER) s = "INSERT_NEWPOINTS_FROM_LAYER";
			if (cmd == cmd_SIMUL_ENVIRONMENT) s = "SIMUL_ENVIRONMENT";
			if (cmd == cmd_SIMUL_ENVIRONMENT_REFRESH) s = "SIMUL_ENVIRONMENT_REFRESH";
			if (cmd == cmd_LAUNCH_IFC_SERVICE) s = "LAUNCH_IFC_SERVICE";
			return s;
		}

		/// <summary>
		/// Converts csiActionCommand to a string for logs
		/// </summary>
		/// <returns>string</returns>
		public string ToLog()
		{
			// Example: a help command with a null sender logs as "SHOW_HELP sender=".
			return cmd2Str() + " sender=" + (sender != null ? sender.ToString() : "");
		}

		/// <summary>
		/// The setSimulation method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="bActive">boolean</param>
		/// <param name="bPlayer">boolean</param>
		/// <param name="bStatus">boolean</param>
		public static void setSimulation(csiComponent component, object sender, bool bActive, bool bPlayer, bool bStatus)
		{
			csiActionCommand command = new csiActionCommand(component, sender);

			command.cmd = cmd_SIMUL_ENVIRONMENT;

			// The three flags collapse into one action code. 0 means not active, and bPlayer and
			// bStatus are then ignored. 1 means active only, 2 active with player, 3 active with
			// status, and 4 active with both. Example: bActive true, bPlayer false, bStatus true
			// gives 3.
			if (!bActive)
			{
				command.action = 0;
			}
			else
			{
				command.action = 1;
				if (bPlayer && !bStatus)
				{ command.action = 2; }
				else if (!bPlayer && bStatus)
				{ command.action = 3; }
				else if (bPlayer && bStatus)
				{ command.action = 4; }
			}

			component.switchCommand(command);

		}

		/// <summary>
		/// The setSimulationRefresh method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		public static void setSimulationRefresh(csiComponent component, object sender)
		{
			csiActionCommand command = new csiActionCommand(component, sender);

			command.cmd = cmd_SIMUL_ENVIRONMENT_REFRESH;

			component.switchCommand(command);

		}


		/// <summary>
		/// The ShowMessageList method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		public static void ShowMessageList(csiComponent component, object sender)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SHOW_MESSAGE_LIST;


			component.switchCommand(command);
		}

	
		/// <summary>
		/// Finestra di dialogo per la determinazione dei punti di dividione trasversale della strada
		/// </summary>
		/// <param name="component"></param> csiComponent
		/// <param name="sender"></param> object
		/// <param name="toProg"></param>  string
		/// <param name="step"></param> string
		/// <param name="width"></param> string
        /// <param name="points"></param> string
		/// <returns></returns>
		public static Dictionary<string, string> DlgMakeSections(csiComponent component, object sender, string fromProg, string toProg, string step, string width, string points)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			// The host reads these fixed key names. The reply dictionary is returned as is and may
			// be null.
			command.parameters = new Dictionary<string, string>();
			command.parameters.Add("fromProg", fromProg);
			command.parameters.Add("toProg", toProg);
			command.parameters.Add("step", step);
			command.parameters.Add("width", width);
			command.parameters.Add("points", points);
			command.cmd = cmd_DLG_MAKE_SECTIONS;

			return component.switchCommand(command);
		}

		/// <summary>
		/// The exportFattura method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="numero">string</param>
		public static void exportFattura(csiComponent component, object sender, string numero)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_EXPORT_FATTURA;
			// The document number travels in name.
			command.name = numero;

			component.switchCommand(command);
		}

		/// <summary>
		/// The exportExcel method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		public static void exportExcel(csiComponent component, object sender, int ot_type)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_EXPORT_EXCEL;
			command.ot_type = ot_type;

			component.switchCommand(command);
		}

		/// <summary>
		/// The exportIfc method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		public static void exportIfc(csiComponent component, object sender, int ot_type)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_EXPORT_IFC;
			command.ot_type = ot_type;

			component.switchCommand(command);
		}


		/// <summary>
		/// The importExcel method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		public static void importExcel(csiComponent component, object sender, int ot_type)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_IMPORT_EXCEL;
			command.ot_type = ot_type;

			component.switchCommand(command);
		}
		/// <summary>
		/// The importKml method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		public static void importKml(csiComponent component, object sender, int ot_type)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_IMPORT_KML;
			command.ot_type = ot_type;

			component.switchCommand(command);
		}
		/// <summary>
		/// The exportKml method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		/// <param name="mode">integer</param>
		public static void exportKml(csiComponent component, object sender, int ot_type, int mode)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_EXPORT_KML;
			command.ot_type = ot_type;
			command.mode = mode;

			component.switchCommand(command);
		}

		/// <summary>
		/// The exportSwmm method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		public static void exportSwmm(csiComponent component, object sender)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_EXPORT_SWMM;

			component.switchCommand(command);
		}


		/// <summary>
		/// The menuCommand method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="menu">csiMenu</param>
		public static void menuCommand(csiComponent component, object sender, csiMenu menu)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_MENU_COMMAND;
			command.menu = menu;
			component.switchCommand(command);
		}

		/// <summary>
		/// The createSurface method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="name">string</param>
		/// <param name="points">point3D array</param>
		/// <returns>boolean</returns>
		public static bool createSurface(csiComponent component, object sender, string name, point3D[] points)
        {
			string result = "NO";

			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CREATE_SURFACE;
			command.name = name;
			command.points = points;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("OK", out result);
			}

			// Only the exact answer "SI" under key "OK" counts as success. "si", "YES" or no reply
			// give false.
			if (result.Equals("SI"))
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// The calcVolumeSurface method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="name">string</param>
		/// <param name="points">point3D array</param>
		/// <returns>dictionary</returns>
		public static Dictionary<string, string> calcVolumeSurface(csiComponent component, object sender, string name, point3D[] points)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CALC_VOLUME_SURFACE;
			command.name = name;
			command.points = points;
			// sender must not be null here, because GetType is called on it. IsSubclassOf is false
			// for csiObject itself, so only instances of derived types send their link;
			// otherwise link stays "".
			if (sender.GetType().IsSubclassOf(typeof(csiObject)))
			{ command.link = ((csiObject)sender).getLink(); }
			return component.switchCommand(command);
		}


		/// <summary>
		/// The getSurfaceZ method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="name">string</param>
		/// <param name="x">double</param>
		/// <param name="y">double</param>
		/// <returns>double</returns>
		public static double getSurfaceZ(csiComponent component, object sender, string name, double x, double y)
        {
			string result = "";
			// Only x and y are supplied for the lookup, through point3D's two-argument
			// constructor.
			point3D pt = new point3D(x, y);

			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_GET_SURFACE_Z;
			command.name = name;
			command.pt3D = pt;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("z", out result);
				// The host reports an undefined height with the literal "IsNaN", which maps to
				// double.NaN before any parsing. Any other value is parsed with the current
				// culture.
				if (result.Equals("IsNaN"))
				{ return double.NaN; }
			}

			return System.Convert.ToDouble(result);
		}

		/// <summary>
		/// The existsSurface method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="name">string</param>
		/// <returns>boolean</returns>
		public static bool existsSurface(csiComponent component, object sender, string name)
        {
			string result = "NO";

			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_EXISTS_SURFACE;
			command.name = name;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("Exists", out result);
			}

			// Same rule as createSurface: only the exact "SI" under "Exists" returns true.
			if (result.Equals("SI"))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// The removeSurfaceZ method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="name">string</param>
		public static void removeSurfaceZ(csiComponent component, object sender, string name)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_REMOVE_SURFACE;
			command.name = name;
			component.switchCommand(command);
		}

		/// <summary>
		/// The Localize method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		/// <param name="ID">integer</param>
		/// <param name="bZoom">boolean</param>
		public static void Localize(csiComponent component, object sender, int ot_type, int ID, bool bZoom)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CAD_COMMAND;
			command.cmd_cad = drawcmd_localizeObject;
			command.ot_type = ot_type;
			command.objID = ID;
			// bZoom is sent as mode: true becomes 1 and false becomes 0.
			if (!bZoom)
			{ command.mode = 0; } else
			{ command.mode = 1; }

			// Both calls share one command object, and only cmd changes between them. Whatever the
			// CAD handler writes back onto the object (cmd_cad, mode, objID, target and so on) is
			// what the GIS handler receives.
			component.switchCommand(command);
			command.cmd = cmd_GIS_COMMAND;
			component.switchCommand(command);
		}

		/// <summary>
		/// The getRifInfo method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="mode">string</param>
		/// <returns>csiRifInfo</returns>
		public static csiRifInfo getRifInfo(csiComponent component, object sender, string mode)
        {
            csiRifInfo rif = csiRifInfo.rif0;

			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_GETINPUT_RIFINFO;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				string result = "0";
				string result2 = "0";
				// Each axis is overwritten only when its key is present. A reply with just "X"
				// keeps y as it was in rif0.
				if (pp.TryGetValue("X", out result))
					rif.x = ExtConvert.ToDouble(result);
				if (pp.TryGetValue("Y", out result2))
					rif.y = ExtConvert.ToDouble(result2);
			}

			return rif;
		}

		/// <summary>
		/// The getAppVersion method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="mode">integer</param>
		/// <returns>string</returns>
		public static string getAppVersion(csiComponent component, object sender, int mode)
        {
			string version = "";

			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_GETAPP_VERSION;
			command.mode = mode;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("version", out version);
			}

			return version;
		}


		/// <summary>
		/// The getAppInfo method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <returns>Dictionary</returns>
		public static Dictionary<string, string> getAppInfo(csiComponent component, object sender)
		{
			
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_GETAPP_INFO;
			
			return  component.switchCommand(command);

		}

		/// <summary>
		/// The getAppUrl method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <returns>string</returns>
		public static string getAppUrl(csiComponent component, object sender)
		{
			string url = "";

			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_GETAPP_URL;		
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("url", out url);
			}

			return url;
		}

		/// <summary>
		/// Estra quote da DXF
		/// </summary>
		/// <param name="component">CSIcomponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		/// <param name="filename">String</param>
		/// <returns>array dim 2 di punti 3D con le coordinate degli estremi superiori sinistro e inferiore destro degli estremi</returns>
		public static point3D[] getExtensFromFile(csiComponent component, object sender, string filename)
		{
			point3D[] points = null;

			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_GET_EXTENDS;
			command.filename = filename;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				string X1 = "";
				string Y1 = "";
				string X2 = "";
				string Y2 = "";
				
				pp.TryGetValue("X1", out X1);
				pp.TryGetValue("Y1", out Y1);
				pp.TryGetValue("X2", out X2);
				pp.TryGetValue("Y2", out Y2);

				// Both corners are built only when all four values are non-empty; otherwise the
				// result is null. points[0] takes X1/Y1 and points[1] takes X2/Y2, parsed with the
				// current culture.
				if (!(X1.Equals("") || Y1.Equals("") || X2.Equals("") || Y2.Equals("") ) )
				{
					points = new point3D[2];
					points[0] = new point3D(System.Convert.ToDouble(X1), System.Convert.ToDouble(Y1));
					points[1] = new point3D(System.Convert.ToDouble(X2), System.Convert.ToDouble(Y2));
				}
			}

			return points;
		}

		/// <summary>
		/// Estra layer da DXF
		/// </summary>
		/// <param name="component">CSIcomponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		/// <param name="filename">String</param>
		/// <returns>string</returns>
		public static string[] getLayers(csiComponent component, object sender, string filename)
		{
			string NumLayers = "";
			string[] layers = null;
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_GET_LAYERS;
			command.filename = filename;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				if (pp.TryGetValue("Numlayers", out NumLayers))
				{
					// The array length comes from "Numlayers"; for example, "3" gives a string[3].
					// Convert.ToInt16 throws above 32767, and a negative count makes the
					// allocation throw.
					layers = new string[(System.Convert.ToInt16(NumLayers))];
				}
			}

			return layers;
		}
		/// <summary>
		/// Attivazione del Valore di Dominio attivo
		/// </summary>
		/// <param name="component">CSIcomponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		public static void SetActiveDomain(csiComponent component, object sender)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SET_ACTIVE_DOMAIN;
			component.switchCommand(command);
		}
		/// <summary>
		/// Mostra Aiuto del Comando
		/// </summary>
		/// <param name="component">CSIcomponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		/// <param name="obj">CsiObject</param>
		/// <param name="key">string - chiave del comando/key0 chiave x info aggiuntive</param>
		public static void ShowHelpCommand(csiComponent component, object sender, csiObject obj, string key)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SHOW_HELP_COMMAND;
			command.csiObj = obj;
			// The command key travels in text.
			command.text = key;
			component.switchCommand(command);

		}
		/// <summary>
		/// Attiva wizard per selezione tipologia
		/// </summary>
		/// <param name="component">CSIcomponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		/// <param name="ot_type">tipologia oggetto</param>
		/// <param name="objID">id tipologia selezionata</param>
		public static void ShowWizard(csiComponent component, object sender, int ot_type, int objID)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SHOW_WIZARD;
			command.ot_type = ot_type;
			command.objID = objID;
			component.switchCommand(command);

		}

		/// <summary>
		/// Attiva wizard per selezione tipologia
		/// </summary>
		/// <param name="component">CSIcomponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		/// <param name="obj">CsiObject</param>
		public static void ShowWizard(csiComponent component, object sender, csiObject obj)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SHOW_WIZARD;
			command.csiObj = obj;
			// ot_type and objID are copied from obj, so obj must not be null.
			command.ot_type = obj.csiType();
			command.objID = obj.ID;
			component.switchCommand(command);

		}

		/// <summary>
		/// Attiva selezione template da altro progetto per l'inizializzazione di un nuovo progetto
		/// </summary>
		/// <param name="component">CSIcomponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		public static void ShowSelectTemplate(csiComponent component, object sender)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SHOW_SELECT_TEMPLATE;
			component.switchCommand(command);

		}

		/// <summary>
		/// Apre editor di tipo tabellare per modelli
		/// </summary>
		/// <param name="component">CSIcomponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		/// <param name="filename">nome del file di Model</param>
		public static void ShowModel(csiComponent component, object sender, string filename)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SHOW_MODELEDITOR;
			command.filename = filename;
			component.switchCommand(command);
		}


		/// <summary>
		/// Imposta la visibilità delle coordinate nell'editor di dato
		/// </summary>
		/// <param name="component">CSIcomponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		/// <param name="u">uSdM_L</param>
		public static void SetCoordsEdit(csiComponent component, object sender, uSdM_L u)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SET_EDIT_COORDS;
			command.udml = u;
			component.switchCommand(command);
		}


		/// <summary>
		/// Crea, carica un fase o sottofase in un nuovo modello
		/// </summary>
		/// <param name="component">CSIcomponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		/// <param name="filename">nome del file del Component</param>
		/// <returns>csiComponent</returns>
		public static csiComponent createComponent(csiComponent component, object sender, string filename)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CREATE_COMPONENT;
			command.filename = filename;
			component.switchCommand(command);
			// The new component is not part of the reply. It is read from component.newComponent
			// after the synchronous switchCommand call has returned.
			return component.newComponent;
		}

		/// <summary>
		/// Crea un nuovo Modello
		/// </summary>
		/// <param name="component">CSIcomponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		/// <param name="bSistemaIntegrato">Consente l'import del componente corrente</param>
		/// <returns>csiComponent</returns>
		public static csiComponent createNewModel(csiComponent component, object sender, bool bSistemaIntegrato)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			// The flag selects between two command codes, not a field value.
			if (bSistemaIntegrato)
			{
				command.cmd = cmd_CREATE_NEW_MODEL_INTEGRATED;
			}
			else
			{
				command.cmd = cmd_CREATE_NEW_MODEL;
			}
			component.switchCommand(command);
			// Read after dispatch, as in createComponent.
			return component.newComponent;
		}


		/// <summary>
		/// Crea, carica un Archivio in un nuovo modello
		/// </summary>
		/// <param name="component">CSIcomponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		/// <param name="title">nome del file del Component</param>
		/// <returns>csiComponent</returns>
		public static csiComponent createComponentArchivio(csiComponent component, object sender, string title)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CREATE_COMPONENT_ARCHIVIO;
			command.title = title;
			component.switchCommand(command);
			return component.newComponent;
		}

		/// <summary>
		/// Apre il file Default dell'applicazione in un nuovo modello
		/// </summary>
		/// <param name="component">CSIcomponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		/// <returns>csiComponent</returns>
		public static csiComponent openComponentDefault(csiComponent component, object sender)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_OPEN_COMPONENT_DEFAULT;
			component.switchCommand(command);
			return component.newComponent;
		}

		/// <summary>
		/// Salva il file Default dell'applicazione
		/// </summary>
		/// <param name="component">CSIcomponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		public static void saveComponentAsDefault(csiComponent component, object sender)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SAVE_COMPONENT_AS_DEFAULT;
			component.switchCommand(command);
		}


		/// <summary>
		/// Apre il file filename nel modello corrente
		/// </summary>
		/// <param name="component">CSIcomponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		/// <param name="filename">nome del file del Model</param>
		/// <returns>csiComponent</returns>
		public static csiComponent openComponent(csiComponent component, object sender, string filename)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_OPEN_COMPONENT;
			command.filename = filename;
			component.switchCommand(command);
			return component.newComponent;
		}
		
		
		/// <summary>
		/// The getInputString method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="text">string</param>
		/// <returns>string</returns>
		public static string getInputString(csiComponent component, object sender, string title, string text)
		{
			// A width of 0 is what the host receives when the caller gives none.
			return getInputString(component, sender, title, text, 0);
		}
		
		/// <summary>
		/// The getInputString method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="text">string</param>
		/// <param name="width">integer</param>
		/// <returns>string</returns>
		public static string getInputString(csiComponent component, object sender, string title, string text, int width)
		{
			string result = "";

			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_GETINPUT_STRING;
			command.title = title;
			command.text = text;
			command.width = width;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("stringa", out result);
			}

			return result;
		}

		/// <summary>
		/// The getInputLatLon method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="lat">double</param>
		/// <param name="lon">double</param>
		/// <returns>point2D</returns>
		public static point2D getInputLatLon(csiComponent component, object sender, double lat, double lon)
        {
			string slat = "";
			string slon = "";

			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_GETINPUT_LATLON;
			// lat goes first in point2D, and the answer is returned in the same (Lat, Lon) order.
			command.pt = new point2D(lat, lon);

			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("Lat", out slat);
				pp.TryGetValue("Lon", out slon);
				// Both values must be non-empty; otherwise the result is null.
				if (!(slat.Equals("") || slon.Equals("")))
					return new point2D(System.Convert.ToDouble(slat), System.Convert.ToDouble(slon));
			}

			return null;
		}
		/// <summary>
		/// The TextEditor method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="text">string</param>
		/// <returns>string</returns>
		public static string TextEditor(csiComponent component, object sender, string title, string text)
		{
			// Starts as the incoming text, so a null or empty reply returns the text unchanged.
			string result = text;
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_TEXT_EDITOR;
			command.title = title;
			command.text = text;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("stringa", out result);
			}

			return result;
		}


		/// <summary>
		/// Editor tabulare
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="obj">csiObject</param>
		/// <returns>string</returns>
		public static string SezIdrEditor(csiComponent component, object sender, string title, csiObject obj)
        {
			string result = "";

			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SEZIDR_EDITOR;
			command.title = title;
			command.csiObj = obj;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("Forma", out result);
			}

			return result;
		}
		/// <summary>
		/// The ColorDialog method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="color">csiColor</param>
		/// <returns>csiColor</returns>
		public static csiColor ColorDialog(csiComponent component, object sender, string title, csiColor color)
		{
			csiColor result = color;
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_COLOR_DIALOG;
			command.title = title;
			// The colour travels as text. The reply is rebuilt through csiColor's string
			// constructor, so the host must answer in a form that constructor accepts.
			command.text = color.ToString();
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				string s = "";
				// If there is no "stringa", the caller gets back the colour it passed in.
				if (pp.TryGetValue("stringa", out s))
					result = new csiColor(s);
			}

			return result;
		}

		/// <summary>
		/// Apre editor per le espressioni
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <returns>string</returns>
		public static string ExpressionEditor(csiComponent component, object sender, string title)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_EXPRESSION_EDITOR;
			command.title = title;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				string s = "";
				if (pp.TryGetValue("stringa", out s))
					return s;
			}

			// "" when the host gives no expression.
			return "";
		}


		/// <summary>
		/// The getInputList method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="list">string array</param>
		/// <param name="current">string</param>
		/// <param name="width">integer</param>
		/// <returns>string</returns>
		public static string getInputList(csiComponent component, object sender, string title, string[] list, string current, int width)
		{
			string result = "";

			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_GETINPUT_LIST;
			command.title = title;
			command.list = list;
			command.text = current;
			command.width = width;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("stringa", out result);
			}

			return result;
		}


		/// <summary>
		/// The getInputNumber method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="range">string</param>
		/// <param name="text">string</param>
		/// <param name="width">integer</param>
		/// <returns>string</returns>
		public static string getInputNumber(csiComponent component, object sender, string title, string range, string text, int width)
		{
			string result = "";

			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_GETINPUT_NUMBER;
			command.title = title;
			command.text = text;
			// The range travels as text, and the answer comes back unparsed as the raw "numero"
			// string.
			command.range = range;
			command.width = width;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("numero", out result);
			}

			return result;
		}


		/// <summary>
		/// Seleziona punto sul disegno
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <returns>point3D</returns>
		public static point3D getPoint(csiComponent component, object sender, string title)
        {
			point3D pt = null;
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CAD_COMMAND;
			command.cmd_cad = csiActionCommand.drawcmd_getPoint;
			command.title = title;
			command.target = sender;

			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				string x = "";
				string y = "";
				if (!pp.TryGetValue("x", out x)) 
					return pt;
				if (!pp.TryGetValue("y", out y))
					return pt;
				// x and y are parsed with the current culture, so the host must write them that
				// way; under a comma-decimal culture "2,5" reads as 2.5. Z is fixed at 0. Only a
				// non-empty reply that holds both "x" and "y" produces a point; otherwise the
				// result is null.
				pt = new point3D(System.Convert.ToDouble(x), System.Convert.ToDouble(y), 0);

			}

			return pt;
		}


		/// <summary>
		/// seleziona rettangolo sul disegno
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <returns>point3D array</returns>
		public static point3D[] getRectangle(csiComponent component, object sender, string title)
        {
			point3D[] points = null;
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CAD_COMMAND;
			command.cmd_cad = csiActionCommand.drawcmd_getRectangle;
			command.title = title;
			command.target = sender;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				string xmin = "";
				string ymin = "";
				string xmax = "";
				string ymax = "";
				// All four keys must be present; if any is absent the result is null, never a
				// partial rectangle. points[0] is the minimum corner and points[1] the maximum.
				// Example: xmin 0, ymin 0, xmax 10, ymax 5 give (0,0) and (10,5).
				if (!pp.TryGetValue("xmin", out xmin))
					return points;
				if (!pp.TryGetValue("ymin", out ymin))
					return points;
				if (!pp.TryGetValue("xmax", out xmax))
					return points;
				if (!pp.TryGetValue("ymax", out ymax))
					return points;
				points = new point3D[2];
				points[0] = new point3D(System.Convert.ToDouble(xmin), System.Convert.ToDouble(ymin));
				points[1] = new point3D(System.Convert.ToDouble(xmax), System.Convert.ToDouble(ymax));
			}

			return points;
		}


		/// <summary>
		/// Seleziona polilinea sul disegno
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <returns>point3D array</returns>
		public static point3D[] getPolyline(csiComponent component, object sender, string title)
		{
			point3D[] points = null;
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CAD_COMMAND;
			command.cmd_cad = csiActionCommand.drawcmd_getpolyline;
			command.title = title;
			command.target = sender;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// Turning the reply into points is left to point3D.makeArray. A null or empty
				// reply returns null.
				points = point3D.makeArray(pp);
			}

			return points;
		}

		/// <summary>
		/// Disegna una linea sul disegno corrente
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="x1">double</param>
		/// <param name="y1">double</param>
		/// <param name="x2">double</param>
		/// <param name="y2">double</param>
		public static void addLine(csiComponent component, object sender, double x1, double y1, double x2, double y2)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CAD_COMMAND;
			command.cmd_cad = csiActionCommand.drawcmd_addLine;
			command.target = sender;
			// The line travels as a two-element points array, start (x1, y1) then end (x2, y2).
			command.points = new point3D[2];
			command.points[0] = new point3D(x1, y1);
			command.points[1] = new point3D(x2, y2);
			component.switchCommand(command);

		}


		/// <summary>
		/// Finestra per la selezione delle data
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <returns>DateTime</returns>
		public static DateTime getInputDate(csiComponent component, object sender, string title)
		{
			string result_string = "";

			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_GETINPUT_DATE;
			command.title = title;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("data", out result_string);
			}

			// Parsed with the current culture's date format, so the host must answer in that
			// format.
			DateTime tt = System.Convert.ToDateTime(result_string);

			return tt;
		}


		/// <summary>
		/// Finestra per la selezione delle data intervallo
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <returns>DateTime array</returns>
		public static DateTime[] getInputDateRange(csiComponent component, object sender, string title)
		{
			string result_string = "";
			string result_string1 = "";
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_GETINPUT_DATE_RANGE;
			command.title = title;
			Dictionary<string, string> pp = component.switchCommand(command);

			// At least two entries are needed here, unlike the single-value dialogs. The result is
			// returned as { from ("da"), to ("a") }, in that order.
			if ((pp != null) && (pp.Count > 1))
			{
				// recero os parametros da tela
				pp.TryGetValue("da", out result_string);
				pp.TryGetValue("a", out result_string1);
			}

			// Both dates are parsed with the current culture, in the order from, then to.
			DateTime result = System.Convert.ToDateTime(result_string);
			DateTime result1 = System.Convert.ToDateTime(result_string1);

			return new DateTime[] { result, result1 };
		}
		/// <summary>
		/// Imposta definizione campo di un'oggetto di defaut
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		/// <param name="propertyName">string name</param>
		/// <param name="propertyValue">string</param>
		public static void SetDefaultObjectProperty(csiComponent component, object sender, int ot_type, string propertyName, string propertyValue)
		{
			// This never reaches the host. It writes straight onto the default object of ot_type,
			// and does nothing if no default object exists.
			csiObject obj = component.getDefaultObject(ot_type);
			if (!object.Equals(obj, null))
			{
				obj.setVar(propertyName, propertyValue);
			}

		}

		/// <summary>
		/// Mostra un multimedia
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="url">string</param>
		public static void ShowMedia(csiComponent component, object sender, string title, string url)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SHOW_MEDIA;
			command.title = title;
			command.url = url;
			component.switchCommand(command);
		}



		/// <summary>
		/// The OpenFileDialog method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="filter">string</param>
		/// <param name="path">path</param>
        /// <param name="bMultiselect">boolean</param>
        /// <returns>String</returns>
        public static string OpenFileDialog(csiComponent component, object sender, string title, string filter, string path, bool bMultiselect)
		{
			string result = "";


			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SHOW_OPENDIALOG;
			command.title = title;
			command.filter = filter;
			command.url = path;
			// bMultipleAction doubles as the multi-select flag for this dialog, and the starting
			// folder travels in url.
			command.bMultipleAction = bMultiselect;

			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				if (!bMultiselect)
					pp.TryGetValue("filename", out result);
				else
				{
					// In multi-select mode every value in the reply is joined, keys ignored, and
					// each value is followed by ';'. Two files give "a.dwg;b.dwg;" with a trailing
					// separator. The order is whatever the Dictionary enumerates, which is not
					// specified.
					foreach (var klp in pp)
					{
						result += klp.Value + ";";
					}
				}
			}

			return result;
		}

        /// <summary>
        /// The OpenFileDialog method ...
        /// </summary>
        /// <param name="component">csiComponent</param>
        /// <param name="sender">object</param>
        /// <param name="title">string</param>
        /// <param name="filter">string</param>
		/// <param name="path">path</param>
		/// <returns>String</returns>
		public static string OpenFileDialog(csiComponent component, object sender, string title, string filter, string path)
        {
            return OpenFileDialog(component, sender, title, filter, path, false);
        }



        /// <summary>
        /// The SaveFileDialog method ...
        /// </summary>
        /// <param name="component">csiComponent</param>
        /// <param name="sender">object</param>
        /// <param name="title">string</param>
        /// <param name="filter">string</param>
        /// <returns>string</returns>
        public static string SaveFileDialog(csiComponent component, object sender, string title, string filter)
		{
			string result = "";


			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SHOW_SAVEDIALOG;
			command.title = title;
			command.filter = filter;

			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("filename", out result);
			}

			return result;
		}



		/// <summary>
		/// The SelectByListEditor method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="ot_type">integer</param>
		/// <param name="filter">string</param>
		/// <param name="bRO">boolean</param>
		/// <returns>csiObject</returns>
		public static csiObject SelectByListEditor(csiComponent component, object sender, string title, int ot_type, string filter, bool bRO)
		{
			return SelectByListEditor(component, sender, title, ot_type, filter, bRO, null, false);
		}
		/// <summary>
		/// Lista oggetti
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="ot_type">integer</param>
		/// <param name="filter">string</param>
		/// <param name="bRO">boolean</param>
		/// <param name="cmpArchivio">csiComponent</param>
		/// <param name="bForceNew">boolean</param>
		/// <returns>csiObject</returns>
		public static csiObject SelectByListEditor(csiComponent component, object sender, string title, int ot_type, string filter, bool bRO, csiComponent cmpArchivio, bool bForceNew)
        {
            int ret_code;
			csiActionCommand command = new csiActionCommand(component, sender);

			ret_code = command.SelectByListEditor(title, ot_type, filter, true, cmpArchivio, bForceNew);
            // The host's answer decides where the picked object is read. -1 means nothing was
            // chosen and returns null. 0 reads the current object of component. Any other value
            // reads the current object of cmpArchivio, which must then be non-null.
            if (ret_code == -1) return null;
            if (ret_code == 0)
            {
                int ObjID = component.getCurrentObject(ot_type);
                return component.getObject(ot_type, ObjID);
            }
            else
            { 
                int ObjID = cmpArchivio.getCurrentObject(ot_type);
                return cmpArchivio.getObject(ot_type, ObjID); 
            }
		}


		/// <summary>
		/// Processo esterno sviluppa con procedura in c#
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="ep">executeProcessDelegate</param>
        public static void ExecuteProcess(csiComponent component, object sender, string title, executeProcessDelegate ep)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_EXECUTE_PROCESS;
			command.title = title;
			command.ep = ep;
			component.switchCommand(command);
		}
		/// <summary>
		/// Processo esterno sviluppa con procedura in c#
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="ep">executeProcessDelegateSI</param>
		/// <param name="paramS"></param>
		/// <param name="paramI"></param>
        public static void ExecuteProcess(csiComponent component, object sender, string title, executeProcessDelegateSI ep, string paramS, int paramI)
        {
            csiActionCommand command = new csiActionCommand(component, sender);
            command.cmd = cmd_EXECUTE_PROCESS;
            command.title = title;
			// This overload shares cmd_EXECUTE_PROCESS with the plain one. Only processType "SI"
			// and the epSI field tell them apart, while ep stays null.
			command.processType = "SI";
			command.epSI = ep;
			// paramS and paramI are the two arguments for the epSI delegate.
			command.paramS = paramS;
			command.paramI = paramI;
            component.switchCommand(command);
        }

        /// <summary>
        /// Apre un documento specifico del componente corrente
        /// </summary>
        /// <param name="component">csiComponent</param>
        /// <param name="sender">object</param>
        /// <param name="title">string</param>
        /// <param name="lp">loadProcessDelegate</param>
        /// <param name="doc">object</param>
        public static void LoadProcess(csiComponent component, object sender, string title, loadProcessDelegate lp, object doc)
        {
            csiActionCommand command = new csiActionCommand(component, sender);
            command.cmd = cmd_LOAD_PROCESS;
            command.title = title;
            command.lp = lp;
            command.component.switchCommand(command);
        }


		/// <summary>
		/// Scheda di editazione del calco dell'opera
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		public static void ShowCalc(csiComponent component, object sender, int ot_type)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			// Opens the editor for objID 1 of ot_type, non-modal.
			command.EditObject(ot_type, 1, "", false);
		}


		/// <summary>
		/// The ShowTreeView method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		public static void ShowTreeView(csiComponent component, object sender, string title)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.ShowTreeView(title);
		}


		/// <summary>
		/// Finestra di dialogo x la visualizzazione etabulare delle tipologie oggetto
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		/// <param name="title">string</param>
		/// <param name="bRO">boolean</param>
		public static void ShowListEditor(csiComponent component, object sender, int ot_type, string title, bool bRO)
        {
            csiActionCommand command = new csiActionCommand(component, sender);
			command.ShowListEditor(title, ot_type, bRO);

		}
		
		/// <summary>
		/// The ShowListEditorMode method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		/// <param name="title">string</param>
		/// <param name="mode">integer</param>
		public static void ShowListEditorMode(csiComponent component, object sender, int ot_type, string title, int mode)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.mode = mode;
			// The list is always opened read-only here. Only mode differs from ShowListEditor.
			command.ShowListEditor(title, ot_type, true);

		}
		/// <summary>
		/// The ShowListEditor method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		/// <param name="title">string</param>
		/// <param name="bRO">boolean</param>
		/// <param name="filter">string</param>
		public static void ShowListEditor(csiComponent component, object sender, int ot_type, string title, bool bRO, string filter)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.ShowListEditor(title, ot_type, bRO, filter);
        }


        /// <summary>
        /// The ShowListEditorSelected method ...
        /// </summary>
        /// <param name="component">csiComponent</param>
        /// <param name="sender">object</param>
        /// <param name="ot_type">integer</param>
        /// <param name="title">string</param>
        public static void ShowListEditorSelected(csiComponent component, object sender, int ot_type, string title)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.ShowListEditorSelected(title, ot_type);
		}
		/// <summary>
		/// The ShowDataSheet method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="dataTable">DataTable</param>
		/// <param name="options">string array</param>
		/// <returns>boolean</returns>
		public static bool ShowDataSheet(csiComponent component, object sender, string title, System.Data.DataTable dataTable, string[] options)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			return command.ShowDataSheet(title, dataTable, options);

		}

		/// <summary>
		/// The ShowDataSheet method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="dataTable">DataTable</param>
		/// <param name="options">string array</param>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		/// <returns>boolean</returns>
		public static bool ShowDataSheet(csiComponent component, object sender, string title, System.Data.DataTable dataTable, string[] options, int ot_type, int objID)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.ot_type = ot_type;
			command.objID = objID;
			return command.ShowDataSheet(title, dataTable, options);

		}

		/// <summary>
		/// The ShowDataEdit method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		public static void ShowDataEdit(csiComponent component, object sender, int ot_type)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			// Same call as ShowCalc: objID 1, no filter, non-modal.
			command.EditObject(ot_type, 1, "", false);
		}
		/// <summary>
		/// The ShowDataEditSelection method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		/// <param name="title">string</param>
		public static void ShowDataEditSelection(csiComponent component, object sender, int ot_type, string title)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_VIEW_OBJECTSPROPERTY;
			command.ot_type = ot_type;
			command.title = title;
			component.switchCommand(command);
		}
		/// <summary>
		/// The ShowDataEdit method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		/// <param name="bModal">boolean</param>
		public static void ShowDataEdit(csiComponent component, object sender, int ot_type, int objID, bool bModal)
        {   
			csiActionCommand command = new csiActionCommand(component, sender);
			command.EditObject(ot_type, objID, "", bModal);
		}
		/// <summary>
		/// The ShowDataEdit method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		public static void ShowDataEdit(csiComponent component, object sender, int ot_type, int objID)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.EditObject(ot_type, objID, "", false);
		}

		/// <summary>
		/// The ShowDataEdit method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		/// <param name="Nome">string</param>
		public static void ShowDataEdit(csiComponent component, object sender, int ot_type, string Nome)
        {
			// The object is found by its "Nome" field. If none matches, no editor opens.
			csiObject obj = component.getObject(ot_type, "Nome", Nome);
			if (!object.Equals(obj, null))
			{
				csiActionCommand command = new csiActionCommand(component, sender);
				command.EditObject(ot_type, obj.ID, "", false);
			}
		}

		/// <summary>
		/// Finestra CAD per gestione tipologie oggetto puntuali
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		/// <param name="drawmode">integer</param>
		public static void ShowCAD(csiComponent component, object sender, int ot_type, int objID, int drawmode)
        {
			csiActionCommand command = new csiActionCommand(component, sender);

            command.cmd = cmd_SHOW_CADEDITOR;
            command.ot_type = ot_type;
            command.objID = objID;
            command.drawmode = drawmode;
            component.switchCommand(command);
		}
		/// <summary>
		/// Finestra , mostra disegno per gestione tipologie oggetto puntuali
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="helpString">string</param>
		public static void ShowDraw(csiComponent component, object sender, string helpString)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SHOW_CADEDITOR; 
			command.ot_type = cmd_UPDATE_REGISTER;
			command.objID = -1;
			component.switchCommand(command);
		}
		/// <summary>
		/// Finestra GIS per gestione tipologie oggetto puntuali
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		/// <param name="drawmode">integer</param>
		public static void ShowGIS(csiComponent component, object sender, int ot_type, int objID, int drawmode)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			
			command.cmd = cmd_SHOW_GISEDITOR;
			command.ot_type = ot_type;
			command.objID = objID;
            command.drawmode = drawmode;
			component.switchCommand(command);
		}

		/// <summary>
		/// Finestra BIM per gestione tipologie oggetto puntuali
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		/// <param name="drawmode">integer</param>
		public static void ShowBIM(csiComponent component, object sender, int ot_type, int objID, int drawmode)
		{
			csiActionCommand command = new csiActionCommand(component, sender);

			command.cmd = cmd_SHOW_BIMEDITOR;
			command.ot_type = ot_type;
			command.objID = objID;
			command.drawmode = drawmode;
			component.switchCommand(command);
		}

		/// <summary>
		/// The ShowHelp method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="helpString">string</param>
		public static void ShowHelp(csiComponent component, object sender, string helpString)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.ShowHelp(helpString);
		}

		/// <summary>
		/// The ShowTutor method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="tutorString">string</param>
		/// <param name="bModal">boolean</param>
		public static void ShowTutor(csiComponent component, object sender, string tutorString, bool bModal)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.bModal = bModal;
			command.ShowTutor(tutorString);
		}

		/// <summary>
		/// The HideTutor method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		public static void HideTutor(csiComponent component, object sender)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.HideTutor();
		}

		/// <summary>
		/// The ShowHtml method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="htmlString">string</param>
		public static void ShowHtml(csiComponent component, object sender, string htmlString)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			// command.title is the "" set by the constructor, so the editor gets no title.
			command.ShowHTMLEditor(command.title, htmlString);
		}

		/// <summary>
		/// The ShowLicense method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="vinfo">csiVersionInfo</param>
		public static void ShowLicense(csiComponent component, object sender, csiVersionInfo vinfo)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.vinfo = vinfo;
			command.ShowLicense();
		}

		/// <summary>
		/// The ShowAbout method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		public static void ShowAbout(csiComponent component, object sender)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.ShowAbout();
		}

		/// <summary>
		/// The ShowMessage method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="msgString">string</param>
		public static void ShowMessage(csiComponent component, object sender, string msgString)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.ShowMessage(msgString);
		}
		/// <summary>
		/// The ShowMessageLimit method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="msgString">string</param>
		public static void ShowMessageLimit(csiComponent component, object sender, string msgString)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.ShowMessageLimit(msgString);
		}
		/// <summary>
		/// The ShowQueryYesNo method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="msgString">string</param>
		/// <returns>boolean</returns>
		public static bool ShowQueryYesNo(csiComponent component, object sender, string msgString)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			return command.ShowQueryYesNo(msgString);
		}

		/// <summary>
		/// The ShowQueryYesNoCancel method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="msgString">string</param>
		/// <returns>string</returns>
		public static string ShowQueryYesNoCancel(csiComponent component, object sender, string msgString)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			return command.ShowQueryYesNoCancel(msgString);
		}

		/// <summary>
		/// The SelectType method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="types">string array</param>
		/// <returns>string</returns>
		public static string SelectType(csiComponent component, object sender, string title, string[] types)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			return command.SelectType(title, types);
		}

		/// <summary>
		/// The ShowDocumentEditor method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="filename">string</param>
		public static void ShowDocumentEditor(csiComponent component, object sender, string filename)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SHOW_DOCUMENTEDITOR;
			command.filename = filename;
			component.switchCommand(command);
		}


		/// <summary>
		/// The ShowInternalTextEditor method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="filename">string</param>
		public static void ShowInternalTextEditor(csiComponent component, object sender, string filename)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SHOW_INTERNAL_TEXTEDITOR;
			command.filename = filename;
			component.switchCommand(command);
		}

		/// <summary>
		/// The ShellCommand method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="filename">string</param>
		/// <param name="cmdline">string</param>
		/// <param name="bWait">boolean</param>
		/// <returns>integer</returns>
		public static int ShellCommand(csiComponent component, object sender, string filename, string cmdline, bool bWait)
        {
			// 100 is what comes back when the host gives no reply. A reply without "ResultCode"
			// leaves result null, and Convert.ToInt32 turns that into 0.
			string result = "100";
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_SHELL_COMMAND;
			command.filename = filename;
			// The command line travels in param3, the program in filename, and the wait flag in
			// bWait.
			command.param3 = cmdline;
			command.bWait = bWait;

			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("ResultCode", out result);
			}

			return System.Convert.ToInt32(result);

		}

		/// <summary>
		/// The LaunchIfcService method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="service">string</param>
		public static void LaunchIfcService(csiComponent component, object sender, string service)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_LAUNCH_IFC_SERVICE;
			// The service name travels in title.
			command.title = service;
			component.switchCommand(command);
		}

		/// <summary>
		/// Richiede ridisegno di un'oggetto
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		/// <param name="ID">integer</param>
		/// <param name="bSelected">boolean</param>
		public static void Redraw(csiComponent component, object sender, int ot_type, int ID, bool bSelected)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CAD_COMMAND;
			command.cmd_cad = csiActionCommand.drawcmd_redraw_singleobj;
			command.ot_type = ot_type;
			command.objID = ID;
			command.target = sender;
			// Only the single object is redrawn. bSelectedObject says whether it is drawn as
			// selected.
			command.bRefreshView = false;
			command.bSelectedObject = bSelected;
			component.switchCommand(command);
		}

		/// <summary>
		/// The CheckFlag method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="index">integer</param>
		/// <param name="bMessage">boolean</param>
		/// <returns>boolean</returns>
		public static bool CheckFlag(csiComponent component, object sender, int index, bool bMessage)
        {
			bool result = false;
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CHECKFLAG;
			command.index = index;
			command.target = sender;
			string outvalue = "0";

			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("Flag", out outvalue);
			}
			// Only the exact string "1" turns the flag on. "0", "true" and any other text count as
			// off.
			if (outvalue.Equals("1"))
			{
				result = true;
			} else
			{
				result = false;
			}

			// The fixed message appears only when the flag is off and the caller asked for a
			// message.
			if (!result && bMessage)
			{
				ShowMessage(component, sender, "Funzionalità non supportata");
			}
			
			return result;
		}

		/// <summary>
		/// The CheckFlag method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="key">string - chiave del comando</param>
		/// <param name="bMessage">boolean</param>
		/// <returns>boolean</returns>
		public static bool CheckFlag(csiComponent component, object sender, string key, bool bMessage)
		{
			bool result = false;
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CHECKFLAG;
			// The key overload always sends index 0 with the key in text. The index overload
			// leaves text at "".
			command.index = 0;
			command.text = key;
			command.target = sender;
			string outvalue = "0";

			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("Flag", out outvalue);
			}
			// Same rule as the index overload: only "1" means on.
			if (outvalue.Equals("1"))
			{
				result = true;
			}
			else
			{
				result = false;
			}

			if (!result && bMessage)
			{
				ShowMessage(component, sender, "Funzionalità non supportata");
			}

			return result;
		}



		/// <summary>
		/// The ShowChartEditor method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		/// <param name="title">string</param>
		public static void ShowChartEditor(csiComponent component, object sender, int ot_type, int objID, string title)
        {
			csiActionCommand command = new csiActionCommand(component, sender);

			command.cmd = cmd_SHOW_CHARTEDITOR;
			command.ot_type = ot_type; command.objID = objID;
			command.title = title;
			component.switchCommand(command);
		}


		/// <summary>
		/// The CalculateProcess method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="ep">executeProcess2DelegateI</param>
		/// <param name="mode">integer</param>
		public static void CalculateProcess(csiComponent component, object sender, string title, executeProcess2DelegateI ep, int mode)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CALCULATE_PROCESS;
			command.title = title;
			command.ep2I = ep;
			// mode travels in param1. The three static overloads share cmd_CALCULATE_PROCESS and
			// differ only in which delegate field (ep2I, ep2OI or ep2S) is set.
			command.param1 = mode;
			component.switchCommand(command);
		}

		/// <summary>
		/// The CalculateProcess method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="ep">executeProcess2DelegateOI</param>
		/// <param name="csiObj">csiObject</param>
		/// <param name="mode">integer</param>
		public static void CalculateProcess(csiComponent component, object sender, string title, executeProcess2DelegateOI ep, csiObject csiObj, int mode)
        {
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CALCULATE_PROCESS;
			command.title = title;
			command.ep2OI = ep;
			command.param1 = mode;
			command.csiObj = csiObj;
			component.switchCommand(command);
		}

		/// <summary>
		/// The CalculateProcess method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="ep">executeProcess2DelegateS</param>
		/// <param name="parameters">string</param>
		public static void CalculateProcess(csiComponent component, object sender, string title, executeProcess2DelegateS ep, string parameters)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CALCULATE_PROCESS;
			command.title = title;
			command.ep2S = ep;
			command.param3 = parameters;
			component.switchCommand(command);
		}
		/// <summary>
		/// The ExecuteProcess method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">object</param>
		/// <param name="title">string</param>
		/// <param name="ep">executeProcessDelegateS</param>
		/// <param name="parameter">string</param>
		public static void ExecuteProcess(csiComponent component, object sender, string title, executeProcessDelegateS ep, string parameter)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_EXECUTE_PROCESS_S;
			command.title = title;
			command.epS = ep;
			command.param3 = parameter;
			component.switchCommand(command);
		}


		/// <summary>
		/// Apre bottoni oggetto di vista
		/// </summary>
		/// <param name="ot_type">integer</param>
		/// <param name="index">integer</param>
		public void ViewObjectProperty(int ot_type, int index)
		{
			cmd = cmd_VIEW_OBJECTPROPERTY;
			this.ot_type = ot_type;
			this.index = index;
			component.switchCommand(this);

		}

		/// <summary>
		/// The EditObject method ...
		/// </summary>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		/// <param name="filter">string</param>
		/// <param name="bModal">boolean</param>
		public void EditObject(int ot_type, int objID, string filter, bool bModal)
        {
            cmd = cmd_EDIT_OBJECT;
			this.ot_type = ot_type;
			this.objID = objID;
			this.filter = filter;
			this.bModal = bModal;
			component.switchCommand(this);

        }

		/// <summary>
		/// Apre finestra editazione campi di una tipologia
		/// </summary>
		/// <param name="ot_type">integer</param>
		/// <param name="index">integer</param>
		public void EditNewObject(int ot_type, int index)
		{
			cmd = cmd_EDIT_NEWOBJECT;
			this.ot_type = ot_type;
			this.index = index;
			component.switchCommand(this);
		}

		/// <summary>
		/// Apre finestra editazione campi di una tipologia da un oggetto parent
		/// </summary>
		/// <param name="ot_type">integer</param>
		/// <param name="index">integer</param>
		/// <param name="parentType">integer</param>
		/// <param name="parentID">integer</param>
		public void EditNewObject(int ot_type, int index, int parentType, int parentID)
		{
			cmd = cmd_EDIT_NEWOBJECT;
			this.ot_type = ot_type;
			this.index = index;
			this.parentType = parentType;
			this.parentID = parentID;
			component.switchCommand(this);
		}

		/// <summary>
		/// The EditNewObjectLink method ...
		/// </summary>
		/// <param name="ot_type">integer</param>
		/// <param name="index">integer</param>
		/// <param name="Link">string</param>
		public void EditNewObjectLink(int ot_type, int index, string Link)
        {
			cmd = cmd_EDIT_NEWOBJECT_LINK;
			this.ot_type = ot_type;
			this.index = index;
			this.link = Link;
			component.switchCommand(this);
		}

		/// <summary>
		/// The EditDefaultObject method ...
		/// </summary>
		/// <param name="ot_type">integer</param>
		public void EditDefaultObject(int ot_type)
		{
			cmd = cmd_EDIT_DEFAULTOBJECT;
			this.ot_type = ot_type;
			component.switchCommand(this);
		}


		/// <summary>
		/// The ShowHTMLEditor method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="url">string</param>
		public void ShowHTMLEditor(string title, string url)
        {
			cmd = cmd_SHOW_HTMLEDITOR;
			// Same routing as ShowHelp without the "index" case. A non-http string becomes a file
			// path, and a path that does not exist ends the call silently before anything is sent.
			if (!url.StartsWith("http"))
			{
				if (System.IO.Path.IsPathRooted(url))
				{ filename = url; }
				else
				{ filename = component.getHelpResource(url); }
				if (!System.IO.File.Exists(filename))
				{ return; }
			}else
			{
				filename = url;
			}
			component.switchCommand(this);

        }

		/// <summary>
		/// The ShowListEditor method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="ot_type">integer</param>
		/// <param name="bRO">boolean</param>
        public void ShowListEditor(string title, int ot_type, bool bRO)
		{
			cmd = cmd_SHOW_LISTEDITOR;
			this.title = title;
			this.ot_type = ot_type;
			this.bRO = bRO;
			component.switchCommand(this);
		}

		/// <summary>
		/// The ShowListEditor method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="ot_type">integer</param>
		/// <param name="bRO">boolean</param>
		/// <param name="filter">string</param>
		public void ShowListEditor(string title, int ot_type, bool bRO, string filter)
		{
			cmd = cmd_SHOW_LISTEDITOR;
			this.title = title;
			this.ot_type = ot_type;
			this.bRO = bRO;
			this.filter = filter;
			component.switchCommand(this);
		}

		/// <summary>
		/// The ShowListEditorSelected method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="ot_type">integer</param>
		public void ShowListEditorSelected(string title, int ot_type)
        {
			cmd = cmd_SHOW_LISTEDITOR_SELECTED;
			this.title = title;
			this.ot_type = ot_type;
			component.switchCommand(this);
		}

		/// <summary>
		/// Apre componente da una traccia
		/// </summary>
		/// <param name="title">string</param>
		public void ShowTreeView(string title)
        {
			cmd = cmd_SHOW_TREEVIEW;
			this.title = title;
			component.switchCommand(this);
        }

		/// <summary>
		/// The ShowDataSheet method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="dataTable">DataTable</param>
		/// <param name="options">string array</param>
		/// <returns>boolean</returns>
		public bool ShowDataSheet(string title, System.Data.DataTable dataTable, string[] options)
		{
			cmd = cmd_SHOW_DATASHEET;
			this.title = title;
			this.dataTable = dataTable;
			this.list = options;
			// Options travel in list and the table in dataTable.
			Dictionary<string, string> pp = component.switchCommand(this);
			string result = "0"; 
			pp.TryGetValue("DataSheet", out result);
			// Only "1" under "DataSheet" returns true.
			return (result.Equals("1"));
		}


		/// <summary>
		/// The ShowTreeViewObject method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="ot_type">integer</param>
		public void ShowTreeViewObject(string title, int ot_type)
		{
			cmd = cmd_SHOW_TREEVIEWOBJECT;
			this.title = title;
			this.ot_type = ot_type;
			component.switchCommand(this);
		}


		/// <summary>
		/// The ShowListEditor method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="ot_type">integer</param>
		/// <param name="filter">string</param>
		/// <param name="columns">string</param>
		/// <param name="bRO">boolean</param>
        public void ShowListEditor(string title, int ot_type, string filter, string columns, bool bRO)
		{
			cmd = cmd_SHOW_LISTEDITOR;
			this.title = title;
			this.ot_type = ot_type;
			this.filter = filter;
			this.columns = columns;
			this.bRO = bRO;
			component.switchCommand(this);
		}


		/// <summary>
		/// The ShowListEditor method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="ot_type">integer</param>
		/// <param name="actionDraw">integer</param>
		/// <param name="bRO">boolean</param>
		public void ShowListEditor(string title, int ot_type, int actionDraw, bool bRO)
		{
			cmd = cmd_SHOW_LISTEDITOR;
			this.title = title;
			this.ot_type = ot_type;
			this.actionDraw = actionDraw;
			this.bRO = bRO;
			component.switchCommand(this);
		}

		/// <summary>
		/// The ShowListEditor method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="ot_type">integer</param>
		/// <param name="filter">string</param>
		/// <param name="actionDraw">integer</param>
		/// <param name="bRO">boolean</param>
		public void ShowListEditor(string title, int ot_type, string filter, int actionDraw, bool bRO)
		{
			cmd = cmd_SHOW_LISTEDITOR;
			this.title = title;
			this.ot_type = ot_type;
			this.filter = filter;
			this.actionDraw = actionDraw;
			this.bRO = bRO;
			component.switchCommand(this);
		}

		/// <summary>
		/// The SelectByListEditor method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="ot_type">integer</param>
		/// <param name="filter">string</param>
		/// <param name="bRO">boolean</param>
		public void SelectByListEditor(string title, int ot_type, string filter, bool bRO)
		{
			// This overload drops the host's answer, so the caller cannot tell whether an archive
			// entry was chosen.
			this.SelectByListEditor(title, ot_type, filter, bRO, null, false);
		}
		/// <summary>
		/// The SelectByListEditor method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="ot_type">integer</param>
		/// <param name="filter">string</param>
		/// <param name="bRO">boolean</param>
		/// <returns>integer</returns>
		public int SelectByListEditor(string title, int ot_type, string filter, bool bRO, csiComponent cmpArchivio, bool bForceNew)
        {
            cmd = cmd_SELECTBY_LISTEDITOR;
            this.title = title;
            this.ot_type = ot_type;
            this.filter = filter;
            this.bRO = bRO;
			this.cmpArchivio = cmpArchivio;
			this.bForceNew = bForceNew;

			Dictionary<string, string> pp = component.switchCommand(this);
			if (pp != null)
            {
				string Eindex = "0";
				pp.TryGetValue("Archivio", out Eindex);
				// No reply gives 0. A reply without "Archivio" leaves Eindex null, which
				// Convert.ToInt16 also maps to 0. Values outside the Int16 range throw
				// OverflowException.
				return System.Convert.ToInt16(Eindex);
			}
			return 0;
        }


		/// <summary>
		/// Apre il documento filename dell'applicazione
		/// </summary>
		/// <param name="filename"></param>
		public void ShowDocumentEditor(string filename, bool bWait)
		{
            cmd = cmd_SHOW_DOCUMENTEDITOR;
			this.filename = filename;
			this.bWait = bWait;
			component.switchCommand(this);
        }
        /// <summary>
        /// The drawEditor method ...
        /// </summary>
        /// <param name="default_drawing">integer</param>
        /// <param name="draws">string array</param>
        public void ShowCADEditor(int default_drawing, string[] draws)
        {
            cmd = cmd_SHOW_CADEDITOR;
            // default_drawing travels in index and the drawing names in list. ot_type and objID
            // keep whatever they held before.
            index = default_drawing;
            list = draws;
            component.switchCommand(this);
        }

		/// <summary>
		/// The drawEditor method ...
		/// </summary>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		public void ShowCADEditor(int ot_type, int objID)
		{
			cmd = cmd_SHOW_CADEDITOR;
			this.ot_type = ot_type;
			this.objID = objID;
			component.switchCommand(this);
		}

	

		/// <summary>
		/// The ShowSVGEditor method ...
		/// </summary>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		public void ShowSVGEditor(int ot_type, int objID)
        {
            cmd = cmd_SHOW_SVGEDITOR;
            this.ot_type = ot_type;
            this.objID = objID;
            component.switchCommand(this);
        }

		/// <summary>
		/// The ExecuteExternalCAD method ...
		/// </summary>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		public void ExecuteExternalCAD(int ot_type, int objID)
		{
			cmd = cmd_EXECUTE_EXTERNAL_CAD;
			this.ot_type = ot_type;
			this.objID = objID;
			component.switchCommand(this);
		}

		/// <summary>
		/// Apra il sistema CAD3D per la selezione della polilinea
		/// </summary>
		/// <param name="ot_type"></param>
		/// <param name="objID"></param>
		public void ShowCAD3DEditor(int ot_type, int objID)
        {
            cmd = cmd_SHOW_CADEDITOR;
            this.ot_type = ot_type;
            this.objID = objID;
			// drawmode 1 selects the 3D editor, and ShowCAD2Editor sends 2 on the same command
			// code.
			drawmode = 1;
			component.switchCommand(this);
        }


		/// <summary>
		/// Apra il sistema CAD2D per la selezione della polilinea
		/// </summary>
		/// <param name="ot_type"></param>
		/// <param name="objID"></param>
		public void ShowCAD2Editor(int ot_type, int objID)
        {
            cmd = cmd_SHOW_CADEDITOR;
            this.ot_type = ot_type;
            this.objID = objID;
			drawmode = 2;
			component.switchCommand(this);
        }

		/// <summary>
		/// The ShowHelp method ...
		/// </summary>
		/// <param name="helpString">string</param>
		public void ShowHelp(string helpString)
		{
			cmd = cmd_SHOW_HELP;

            // The exact, case-sensitive key "index" skips the file lookup. The application URL is
            // fetched with a separate GETAPP_URL command, with this command as its sender, and is
            // sent as filename without any existence check. This test must stay ahead of the
            // "http" test; otherwise "index" would be looked up as a help resource file.
            if (helpString.Equals("index"))
            {
                filename = getAppUrl(this.component, this);
                component.switchCommand(this);
                return;
            }

            // Anything not starting with "http" (which also covers "https") is treated as a file.
            // A rooted path is used as given, and a relative one is resolved through
            // getHelpResource. If the file does not exist, the command is never sent and the
            // caller gets no signal.
            if (!helpString.StartsWith("http"))
			{
				if (System.IO.Path.IsPathRooted(helpString))
				{ filename = helpString; }
				else
				{ filename = component.getHelpResource(helpString); }
				if (!System.IO.File.Exists(filename))
				{  return; }
			}
			else
			{
				filename = helpString;
			}
			component.switchCommand(this);
		}


		/// <summary>
		/// The ShowTutor method ...
		/// </summary>
		/// <param name="tutorString">string</param>
		public void ShowTutor(string tutorString)
        {
			cmd = cmd_SHOW_TUTOR;
			filename = tutorString;
			component.switchCommand(this);

		}

		/// <summary>
		/// The HideTutor method ...
		/// </summary>
		public void HideTutor()
		{
			cmd = cmd_HIDE_TUTOR;
			component.switchCommand(this);
		}

		/// <summary>
		/// The ShowLicense method ...
		/// </summary>
		public void ShowLicense()
		{
			cmd = cmd_SHOW_LICENSE;
			component.switchCommand(this);
		}

		/// <summary>
		/// The ShowAbout method ...
		/// </summary>
		public void ShowAbout()
		{
			cmd = cmd_SHOW_ABOUT;
			component.switchCommand(this);
		}

		/// <summary>
		/// The ShowWebPage method ...
		/// </summary>
		/// <param name="webPageString">string</param>
		public void ShowWebPage(string webPageString)
		{
			cmd = cmd_SHOW_WEBPAGE;
			filename = webPageString;
			component.switchCommand(this);
		}

		/// <summary>
		/// The InsertNewObjectPuntual method ...
		/// </summary>
		/// <param name="target">object</param>
		/// <param name="csiObj">csiObject</param>
		public void InsertNewObjectPuntual(object target, csiObject csiObj)
        {
			cmd = cmd_INSERT_NEWOBJECT_PUNTUAL;
			this.target = target;
			this.csiObj = csiObj;
			// ot_type is taken from the object itself, so csiObj must not be null.
			ot_type = csiObj.csiType();
			component.switchCommand(this);
		}

		/// <summary>
		/// The ShowChartEditor method ...
		/// </summary>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		/// <param name="title">string</param>
		public void ShowChartEditor(int ot_type, int objID, string title)
        {

            cmd = cmd_SHOW_CHARTEDITOR;
			this.ot_type = ot_type;
			this.objID = objID;
			this.title = title;
			component.switchCommand(this);

		}

		/// <summary>
		/// The ShowForm method ...
		/// </summary>
		/// <param name="filename">string</param>
		/// <param name="title">string</param>
		public void ShowForm(string filename, string title)
		{
			cmd = cmd_SHOW_FORM;
			this.filename = filename;
			this.title = title;
			component.switchCommand(this);
		}
		
		/// <summary>
		/// The ViewObjectsProperty method ...
		/// </summary>
		/// <param name="key">string</param>
		public void ViewObjectsProperty(string key)
		{
			cmd = cmd_VIEW_OBJECTSPROPERTY;
			this.title = key;
			component.switchCommand(this);
		}

		/// <summary>
		/// The ShowWarnings method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="warnings">string array</param>
		public void ShowWarnings(string title, string[] warnings)
		{
			cmd = cmd_SHOW_WARNINGS;
			this.list = warnings;
			component.switchCommand(this);
		}

		/// <summary>
		/// The ClearClipboard method ...
		/// </summary>
		public void ClearClipboard()
		{
			cmd = cmd_CLEAR_CLIPBOARD;
			component.switchCommand(this);
		}

		/// <summary>
		/// The CopyClipboard method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="ot_type">integer</param>
		/// <param name="ID">integer</param>
		public void CopyClipboard(csiComponent component, int ot_type, int ID)
        {
			cmd = cmd_COPY_CLIPBOARD;
			// The passed component replaces the one set at construction. It is also the one that
			// dispatches, so later calls on this object go to it.
			this.component = component;
			this.ot_type = ot_type;
			this.objID = ID;
			component.switchCommand(this);
		}

		/// <summary>
		/// The PasteClipboard method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="ot_type">integer</param>
		public void PasteClipboard(csiComponent component, int ot_type)
        {
			cmd = cmd_PASTE_CLIPBOARD;
			// Same replacement as CopyClipboard.
			this.component = component;
			this.ot_type = ot_type;
			component.switchCommand(this);
		}

		/// <summary>
		/// The PasteFormatClipboard method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		public void PasteFormatClipboard(csiComponent component, int ot_type, int objID)
        {
			cmd = cmd_PASTEFORMAT_CLIPBOARD;
			// Same replacement as CopyClipboard.
			this.component = component;
			this.ot_type = ot_type;
			this.objID = objID;
			component.switchCommand(this);
		}


		/// <summary>
		/// The ShowError method ...
		/// </summary>
		/// <param name="errorString">string</param>
		public void ShowError(string errorString)
        {
			cmd = cmd_SHOW_ERROR;
			// The error text travels in title.
			title = errorString;

			// Without a component, nothing is shown and no exception is raised. ShowCoordsEditor
			// and ShowMessage(string) follow the same rule.
			if (component != null)
			{
				component.switchCommand(this);
			}
		}


		/// <summary>
		/// The ShowCoordsEditor method ...
		/// </summary>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		public void ShowCoordsEditor(int ot_type, int objID)
        {
			cmd = cmd_SHOW_COORDSEDITOR;
			this.ot_type = ot_type;
			this.objID = objID;

			if (component != null)
			{
				component.switchCommand(this);
			}
		}


		/// <summary>
		/// The ShowMessage method ...
		/// </summary>
		/// <param name="msgString">string</param>
		public void ShowMessage(string msgString)
        {
			cmd = cmd_SHOW_MESSAGE;
			title = msgString;

			if (component != null)
			{
				component.switchCommand(this);
			}
		}

		/// <summary>
		/// The ShowMessageLimit method ...
		/// </summary>
		/// <param name="msgString">string</param>
		public void ShowMessageLimit(string msgString)
        {
			cmd = cmd_SHOW_MESSAGE_LIMIT;
			title = msgString;

			component.switchCommand(this);
		}

		/// <summary>
		/// The ShowQueryYesNo method ...
		/// </summary>
		/// <param name="msgString">string</param>
		/// <returns>boolean</returns>
		public bool ShowQueryYesNo(string msgString)
		{
			cmd = cmd_SHOW_QUERY_YESNO;
			title = msgString;
			string result = "0";

			Dictionary<string, string> pp = component.switchCommand(this);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("Query", out result);
			}

			// Only the exact "1" under "Query" means yes; every other answer means no.
			if (result.Equals("1"))
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// The ShowQueryYesNoCancel method ...
		/// </summary>
		/// <param name="msgString">string</param>
		/// <returns>string</returns>
		public string ShowQueryYesNoCancel(string msgString)
		{
			cmd = cmd_SHOW_QUERY_YESNOCANCEL;
			title = msgString;
			// With no reply the answer defaults to "yes". Otherwise the raw "Query" string is
			// returned, and the host defines its values.
			string result = "yes";

			Dictionary<string, string> pp = component.switchCommand(this);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("Query", out result);
			}

			return result;
		}

		/// <summary>
		/// The ShowMessage method ...
		/// </summary>
		/// <param name="msgString">string</param>
		/// <param name="title">string</param>
		public void ShowMessage(string msgString, string title)
		{
			cmd = cmd_SHOW_MESSAGE;
			// Here the message text goes in title and the caption in name.
			this.title = msgString;
			this.name = title;
			component.switchCommand(this);
		}

		/// <summary>
		/// The ShowParametersEditor method ...
		/// </summary>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		public void ShowParametersEditor(int ot_type, int objID)
        {
			cmd = cmd_SHOW_PARAMETERSEDITOR;
			this.ot_type = ot_type;
			this.objID = objID;
			component.switchCommand(this);
		}

		/// <summary>
		/// The ShowSubTipologieEditor method ...
		/// </summary>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		public void ShowSubTipologieEditor(int ot_type, int objID)
        {
			cmd = cmd_SHOW_SUBTIPOLOGIE;
			this.ot_type = ot_type;
			this.objID = objID;
			component.switchCommand(this);
		}

		/// <summary>
		/// The DoEvents method ...
		/// </summary>
		public void DoEvents()
		{
			cmd = cmd_DOEVENTS;
			component.switchCommand(this);
		}


		/// <summary>
		/// The PrintProcess method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="pd">printDocDelegate</param>
		/// <param name="template">string</param>
		/// <param name="mode">integer</param>
        public void PrintProcess(string title, csiPrintDocument.printDocDelegate pd, string template, int mode)
		{
			cmd = cmd_PRINT_PROCESS;
			this.title = title;
			this.pd = pd;
			// The template travels in filename and the mode in printmode.
			this.filename = template;
			this.printmode = mode;
			component.switchCommand(this);
		}

		/// <summary>
		/// The ExecuteProcess method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="ep">executeProcessDelegate</param>
		public void ExecuteProcess(string title, executeProcessDelegate ep)
        {
			cmd = cmd_EXECUTE_PROCESS;
			this.title = title;
			this.ep = ep;
			component.switchCommand(this);
		}

		/// <summary>
		/// The ExecuteProcess method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="ep">executeProcessDelegateI</param>
		/// <param name="mode">integer</param>
		public void ExecuteProcess(string title, executeProcessDelegateI ep, int mode)
		{
			cmd = cmd_EXECUTE_PROCESS_I;
			this.title = title;
			this.epI = ep;
			// mode travels in param1, the same slot CalculateProcess uses.
			this.param1 = mode;
			component.switchCommand(this);
		}

		/// <summary>
		/// The ExecuteProcess method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="ep">executeProcessDelegateS</param>
		/// <param name="filename">string</param>
		public void ExecuteProcess(string title, executeProcessDelegateS ep, string filename)
		{
			cmd = cmd_EXECUTE_PROCESS_S;
			this.title = title;
			this.epS = ep;
			this.param3 = filename;
			component.switchCommand(this);
		}
		public void ExecuteProcess(string title, executeProcessDelegateSS ep, string filename, string filter)
		{
			cmd = cmd_EXECUTE_PROCESS_SS;
			this.title = title;
			this.epSS = ep;
			// Two strings travel joined in param3: "in.csv" and "*.csv" become "in.csv;*.csv". A
			// ';' inside filename cannot be told apart from the separator.
			this.param3 = filename+";"+filter;
			component.switchCommand(this);
		}
		public void ExecuteProcess(string title, executeProcessDelegateIS ep, int mode, string parameters)
		{
			cmd = cmd_EXECUTE_PROCESS_IS;
			this.title = title;
			this.epIS = ep;
			this.param1 = mode;
			this.param3 = parameters;
			component.switchCommand(this);
		}

		/// <summary>
		/// The CalculateProcess method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="ep">executeProcess2DelegateI</param>
		/// <param name="mode">integer</param>
		public void CalculateProcess(string title, executeProcess2DelegateI ep, int mode)
		{
			cmd = cmd_CALCULATE_PROCESS;
			this.title = title;
			this.ep2I = ep;
			this.param1 = mode;
			component.switchCommand(this);
		}
		public void CalculateProcess(string title, executeProcess2DelegateS ep, string parameters)
		{
			cmd = cmd_CALCULATE_PROCESS;
			this.title = title;
			this.ep2S = ep;
			this.param3 = parameters;
			component.switchCommand(this);
		}
		public void CalculateProcess(string title, executeProcess2DelegateRefresh fCalc, string objLink, IEdsCADView cadView)
		{
			// The refresh variant has its own code and also carries the object link and the CAD
			// view.
			cmd = cmd_CALCULATE_PROCESS_REFRESH;
			this.title = title;
			this.epRefresh = fCalc;
			this.link = objLink;
			this.cadView =cadView;
			component.switchCommand(this);
		}

		/// <summary>
		/// Simulatore
		/// </summary>
		/// <param name="title">string</param>
		public void SimulPlayer(string title)
		{
			cmd = cmd_SIMULPLAYER;
			this.title = title;
			component.switchCommand(this);
		}

		public void SimulGraph(string title)
		{
			cmd = cmd_SIMULGRAPH;
			this.title = title;
			component.switchCommand(this);
		}


		/// <summary>
		/// Apre finestra di modifica proprietà campo di oggetti dello stesso tipo e parent
		/// </summary>
		/// <param name="key">key del campo da modificare</param>
		public void ModifyObjectsProperty(string key)
		{
			cmd = cmd_MODIFY_OBJECTSPROPERTY;
			this.title = key;
			component.switchCommand(this);
		}

		/// <summary>
		/// The ShowSendMail method ...
		/// </summary>
		/// <param name="ot_type">integer</param>
		/// <param name="index">integer</param>
		public void ShowSendMail(int ot_type, int index)
		{
			cmd = cmd_SHOW_SENDMAIL;
			this.ot_type = ot_type;
			this.index = index;
			component.switchCommand(this);

		}

		/// <summary>
		/// The ShowObjectOptions method ...
		/// </summary>
		/// <param name="ot_type">integer</param>
		/// <param name="index">integer</param>
		public void ShowObjectOptions(int ot_type, int index)
        {
			cmd = cmd_SHOW_OBJECTOPTIONS;
			this.ot_type = ot_type;
			this.index = index;
			component.switchCommand(this);
		}

		/// <summary>
		/// The SelectType method ...
		/// </summary>
		/// <param name="title">string</param>
		/// <param name="types">string array</param>
		/// <returns>string</returns>
		public string SelectType(string title, string[] types)
        {
			string result = "0";
			cmd = cmd_SELECT_TYPE;
			this.title = title;
			this.list = types;
			Dictionary<string, string> pp = component.switchCommand(this);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				pp.TryGetValue("Tipo", out result);
			}
			return result;
		}

		/// <summary>
		/// The ClearData method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="ot_type">integer</param>
		public static void ClearData(csiComponent component, int ot_type)
        {
			component.clearData(ot_type);
		}


		/// <summary>
		/// The LoadExternalData method ...
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="ot_type">integer</param>
		/// <param name="filename">string</param>
		public static void LoadExternalData(csiComponent component, int ot_type, string filename)
        {
			component.LoadExternalData(ot_type, filename);
		}

		/// <summary>
		/// Apre editazione coordinate
		/// </summary>
		/// <param name="component">Componente che ha originato la richiesta</param>
		/// <param name="ot_type">integer</param>
		/// <param name="objID">integer</param>
		/// <param name="points">point3D array</param>
		/// <param name="udm_input">uSdM_L</param>
		/// <param name="udm_output">uSdM_L</param>
		/// <param name="bCoords2D">boolean</param>
		/// <returns></returns>
		public static point3D[] EditLocalCoordsEditor(csiComponent component, int ot_type, int objID, point3D[] points, uSdM_L udm_input, uSdM_L udm_output, bool bCoords2D)
		{
			csiActionCommand command = new csiActionCommand(component, component);
			command.cmd = cmd_EDIT_LOCAL_COORDS_EDITOR;
			command.ot_type = ot_type;
			command.objID = objID;
			command.points = points;
			command.udml = udm_input;
			command.udml2 = udm_output;
			command.bCoords2D = bCoords2D;
			component.switchCommand(command);
			// The host answers by editing or replacing command.points. The array read back may be
			// the same one that was passed in. The component also acts as the sender.
			return command.points;
		}


		/// <summary>
		/// Editor tabulare Pattern
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="coeffs">string</param>
		/// <returns>string</returns>
		public static string EditPatternEditor(csiComponent component, string coeffs)
        {
			csiActionCommand command = new csiActionCommand(component, component);
			command.cmd = cmd_TIMEPATTERN_EDITOR;
			command.param3 = coeffs;
			Dictionary<string, string> pp = component.switchCommand(command);
			// Returned as is when the host sends no dictionary.
			string result = "[]";
			if (!object.Equals(pp, null))
			{ pp.TryGetValue("coeff", out result); }
			return result;
		}


		/// <summary>
		/// Editor tabulare Pattern
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="coeffs">string</param>
		/// <returns>string</returns>
		public static string EditTimeSeriesEditor(csiComponent component, string coeffs)
        {
			csiActionCommand command = new csiActionCommand(component, component);
			command.cmd = cmd_TIMESERIES_EDITOR;
			command.param3 = coeffs;
			Dictionary<string, string> pp = component.switchCommand(command);
			string result = "[]"; 
			pp.TryGetValue("coeff", out result);
			return result;
		}


		/// <summary>
		/// Editor tabulare Include Object
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="obj">csiObject</param>
		/// <param name="list">string array</param>
		/// <returns>string array</returns>
		public static string[] IncludeObjectsEditor(csiComponent component, csiObject obj, string[] list)
        {
			List<string> result = new List<string>();

			csiActionCommand command = new csiActionCommand(component, component);
			command.cmd = cmd_INCLUDE_OBJECT_EDITOR;
			command.list = list;
			command.csiObj = obj;
			Dictionary<string, string> pp = component.switchCommand(command);

			if ((pp != null) && (pp.Count > 0))
			{
				// recero os parametros da tela
				foreach (string s in pp.Keys)
				{
					result.Add(s);
				}
			}
			return result.ToArray();
		}


		/// <summary>
		/// Editor tabulare oggetti inclusi
		/// </summary>
		/// <param name="obj">csiObject</param>
		/// <param name="obj_parent">csiObject</param>
		/// <param name="key">string</param>
		/// <returns></returns>
		public static object SelectObjectEditor(csiObject obj, csiObject obj_parent, string key)
        {
			object result = null;
			csiComponent component = obj.component;

			csiActionCommand command = new csiActionCommand(component, obj);
			command.cmd = cmd_SELECT_OBJECT_EDITOR;
			command.csiObj = obj;
			command.csiObjParent = obj_parent;
			command.text = key;

			Dictionary<string, string> pp = component.switchCommand(command);

			// Only a reply with exactly two entries is read. A reply with one key more or less is
			// ignored, and the method returns null.
			if ((pp != null) && (pp.Count == 2))
			{
				// recero os parametros da tela
                string scsicomp    = "";
                string scsiobj     = "";
				pp.TryGetValue("csiComponent", out scsicomp);
                // Convert.ToInt16 limits the number to -32768..32767 and throws on anything
                // outside that range or not numeric. If "csiComponent" is absent, scsicomp is
                // null, which Convert turns into 0, and the range check below then gives null.
                int     componenteID = System.Convert.ToInt16(scsicomp);
                
                pp.TryGetValue("csiObject", out scsiobj);

                // The host's component number is 1-based: "1" selects components[0], and a value
                // equal to Count selects the last one. The list comes from the parent's component,
                // not from obj.component. An empty object string also gives null.
                if ((scsiobj != "") && (componenteID > 0) && (componenteID <= obj_parent.component.components.Count))
                {
                    result = csiObjectLink.getCsiObject(obj_parent.component.components[componenteID-1], scsiobj);
                } 
            } 			
			return result;
		}

		/// <summary>
		/// Apre mappa punto centrale
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		/// <param name="center">punto</param>
		/// <returns>double array</returns>
		public static double[] getMapPoint(csiComponent component, object sender, point2D center)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_GETMAP_POINT;
			command.pt = center;
			Dictionary<string, string> pp = component.switchCommand(command);

			// Exactly two entries are required, and the longitude key is "Long" here, not "Lon" as
			// in getInputLatLon. The result is { lat, lon }.
			if ((pp != null) && (pp.Count == 2))
			{
				// recero os parametros da tela
				string slat = "";
				string slon = "";
				pp.TryGetValue("Lat", out slat);
				pp.TryGetValue("Long", out slon);
				if (!slat.Equals("") && !slon.Equals(""))
                    return new double[] { System.Convert.ToDouble(slat), System.Convert.ToDouble(slon) };
            }
			return null;
		}

		/// <summary>
		/// Ottiene BBox della mappa corrente
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		/// <param name="center">punto</param>
		/// <returns>double array</returns>
		public static double[] getMapBBox(csiComponent component, object sender, point2D center)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_GETMAP_BBOX;
			command.pt = center;
			Dictionary<string, string> pp = component.switchCommand(command);

			// Exactly four entries are required. The result is { lat1, lon1, lat2, lon2 }.
			if ((pp != null) && (pp.Count == 4))
			{
				// recero os parametros da tela
				string slat1 = "";
				string slon1 = "";
				string slat2 = "";
				string slon2 = "";
				pp.TryGetValue("Lat1", out slat1);
				pp.TryGetValue("Long1", out slon1);
				pp.TryGetValue("Lat2", out slat2);
				pp.TryGetValue("Long2", out slon2);
				if (!slat1.Equals("") && !slon1.Equals("") && !slat2.Equals("") && !slon2.Equals(""))
                    return new double[] { System.Convert.ToDouble(slat1), System.Convert.ToDouble(slon1), System.Convert.ToDouble(slat2), System.Convert.ToDouble(slon2) };
            }
			return null;
		}

		/// <summary>
		/// Apre editor appropriato per tipologia oggeto fa refresh del model e seleziona l'ouggetto indicato 
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		public static void updateRegister(csiComponent component, object sender)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_UPDATE_REGISTER;
			// The command can be built with a null component; only the dispatch is skipped.
			if (!object.Equals(component, null))
			{
				component.switchCommand(command);
			}
		}

		/// <summary>
		/// Attiva l'azione per il flag FlINAUTHENTICATE
		/// </summary>
		/// <param name="component">csiComponent</param>
		/// <param name="sender">Oggetto che ha originato la richiesta</param>
		public static void checkAuthenticate(csiComponent component, object sender)
		{
			csiActionCommand command = new csiActionCommand(component, sender);
			command.cmd = cmd_CHECK_AUTHENTICATE;
			if (!object.Equals(component, null))
			{
				component.switchCommand(command);
			}
		}



		/// <summary>
		/// The switchCommand method ...
		/// </summary>
		public void switchCommand()
        {
			// A command built without a component is simply not sent.
			if (component != null)
			{
				component.switchCommand(this);
			}
		}
		#endregion
	}
}
