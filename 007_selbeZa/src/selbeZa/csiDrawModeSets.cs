namespace selbeZa
{
    // Insiemi dei modi di disegno (csiDrawMode.drawmode, csiActionCommand.drawmode), dei modi di
    // vista (viewmode) e dei tipi di vista (IEdsView.getTypeView()) con i nomi che usano i file
    // degli oggetti. I modi di disegno seguono quelli di csiObject (getX/setX, getGraphType):
    // 0 pianta, 1 3D, 2 profilo, 4 schema, 10 mappa (GIS); i tipi di vista quelli delle viste:
    // 1 CAD, 2 dati, 4 GIS.

    /// <summary>
    /// modi di disegno della topografia, del plinto e della poligonale
    /// </summary>
    public static class DrawMode
    {
        public const int Normal = 0;
        public const int PLAN = 0;
        public const int AspectLayer = 1;
        public const int ELEVATION = 2;
        public const int DECK = 3;
    }

    /// <summary>
    /// modi di disegno: un solo insieme, che csiDrawMode.csiDrawModeType ripete
    /// </summary>
    public class csiDrawModeType
    {
        protected csiDrawModeType() { }
        public const int cad = 0;
        public const int Calc = 0;
        public const int run2CAD = 0;
        public const int run2UI = 2;
        public const int run2Graph = 5;
        public const int gis = 10;
    }

    public partial class csiDrawMode
    {
        /// <summary>
        /// modi di disegno dell'acquedotto, dei pozzetti e del disegno del pozzetto
        /// </summary>
        public static class DrawMode
        {
            public const int Normal = 0;
            public const int Planimetria = 0;
            public const int mode3D = 1;
            public const int Profilo = 2;
        }

        /// <summary>stesso insieme di selbeZa.csiDrawModeType</summary>
        public class csiDrawModeType : selbeZa.csiDrawModeType { }
    }

    public partial class csiObject
    {
        /// <summary>
        /// modi di disegno degli impianti e dei nodi
        /// </summary>
        public enum drawMode
        {
            view2d = 0,
            view3d = 1,
            DRAW_UPDATE = 1,
            viewschema2d = 4,
            viewschema3d = 5
        }

        /// <summary>
        /// modi delle coordinate (getX/getY/getZ, loadCoords): coordFile quelle del file esportato (KML), latitudine e
        /// longitudine, come le disegna la mappa (csiDrawMode.GISDWG)
        /// </summary>
        public static class coordMode
        {
            public const int coordFile = csiDrawMode.GISDWG;
        }
    }

    /// <summary>
    /// viste della sezione di solaio in c.a.
    /// </summary>
    public static class csiViewModes
    {
        /// <summary>modi di disegno</summary>
        public enum edsDrawModes
        {
            modeDataSelect = 0,
            modeViewRect = 2,
            modeCADView = 3
        }

        /// <summary>modi della vista CAD (viewmode)</summary>
        public enum edsViewCADModes
        {
            viewPerspective = 1
        }

        /// <summary>tipi di vista (getTypeView)</summary>
        public enum edsViewTypes
        {
            viewCAD = 1
        }
    }

    /// <summary>
    /// modi di disegno della rete in pressione e del profilo
    /// </summary>
    public enum enumDrawMode
    {
        DM_CADVIEW = 0,
        DMTracciato = 0,
        DM_VIEW3D = 1,
        DM_PF = 2,
        DMProfilo = 2,
        DMProfiloEdit = 3,
        DM_LISTVIEW = 5
    }

    /// <summary>
    /// modi di disegno del muro di sostegno, degli elementi edilizi e delle sezioni del tracciato
    /// </summary>
    public static class csiDrawModes
    {
        public const int CSI_DM_PIANTA = 0;
        public const int CADPlanarView = 0;
        public const int CSI_DM_ASSONOMETRIA = 1;
        public const int CSI_DM_PROFILO = 2;
        public const int CADView = 2;
        public const int CSI_DM_SEZIONE = 3;
        public const int draw_Sezioni = 3;
        public const int CSI_DM_SCHEMA = 4;
        public const int CSI_DM_MAPPA = 10;
    }

    /// <summary>
    /// modi di disegno del modello di trasporto
    /// </summary>
    public enum uDrawModes
    {
        pian = 0,
        pia = 1,
        profis = 2,
        Schema = 3,
        planimetria = 5,
        mappa = 10
    }

    /// <summary>
    /// modi di disegno della trincea di scavo
    /// </summary>
    public enum csiDrawTopologyMode
    {
        none = 0,
        polyline3D = 1,
        profile = 2,
        transversalsection = 3
    }

    /// <summary>
    /// modo di disegno su mappa della trincea di scavo
    /// </summary>
    public enum csiDrawMapMode
    {
        gis = 10
    }

    /// <summary>
    /// modi di vista della trincea di scavo (viewmode)
    /// </summary>
    public enum csiViewMode
    {
        csiConsole = 0
    }

    /// <summary>
    /// modi di disegno del blocco di ancoraggio
    /// </summary>
    public enum csiMode
    {
        MODE_DRAW_SCHEMA = 0,
        MODE_DRAW_3D = 1,
        MODE_DRAW_SEZIONE = 3
    }

    /// <summary>
    /// modi di disegno della sezione di solaio in acciaio
    /// </summary>
    public enum csiDrawStep
    {
        csiDrawFull = 0,
        csiDrawPrintLight = 1,
        csiDrawObj = 2
    }

    /// <summary>
    /// modi di disegno della sezione di solaio in c.a.
    /// </summary>
    public enum csiDrawModeOption
    {
        View = 0,
        Plan = 1,
        Prospect = 2
    }

    /// <summary>
    /// modi di disegno degli allacciamenti e dei blocchi di ancoraggio
    /// </summary>
    public static class drawModes
    {
        public const int rappresentazione = 0;
    }

    /// <summary>
    /// modi di disegno dell'etichetta
    /// </summary>
    public enum DrawModeType
    {
        LocalView = 0,
        AbstractView = 4
    }

    /// <summary>
    /// modi di disegno del tracciato (evtaTix)
    /// </summary>
    public enum CADDrawMode
    {
        PIANTA = 0,
        PROSPETTICA_LOCALE = 1
    }

    /// <summary>
    /// modi di disegno dell'asta della struttura
    /// </summary>
    public enum drawingMode
    {
        drawShape2D = 0,
        drawShape3D = 1
    }

    /// <summary>
    /// modi di disegno della giunzione HEC-RAS
    /// </summary>
    public enum eCmdMode
    {
        Draw = 0,
        Visible = 0,
        Add = 1
    }

    /// <summary>
    /// modi di disegno dell'irrigatore
    /// </summary>
    public enum csiDrawModeList
    {
        nDisegnaMODE = 0
    }

    /// <summary>
    /// modi di vista della palificata (viewmode)
    /// </summary>
    public enum PalificataViewMode
    {
        Sezione = 0,
        Armature = 1,
        VerificaLocale = 2,
        VerificaStrutturale = 3,
        VerificaGlobale = 4
    }

    /// <summary>
    /// modi di stampa della palificata
    /// </summary>
    public enum OPrintMode
    {
        VIEW = 0
    }

    /// <summary>
    /// modi di stampa e tipo di vista in pianta
    /// </summary>
    public static class csiView
    {
        public const int VIEW_STANDARD = 0;
        public const int VIEW_PRINT1 = 1;
        public const string TYPE_PLAN = "pianta";
    }

    /// <summary>
    /// tipi di oggetto letti dal progetto del muro di sostegno (csiType())
    /// </summary>
    public enum viewType
    {
        terreno = 134,
        murocombma = 501
    }

    /// <summary>
    /// tipi di vista da aggiornare (UpdateViews)
    /// </summary>
    public static class viewMode
    {
        public const int viewData = 2;
    }

    /// <summary>
    /// tipi di vista (getTypeView)
    /// </summary>
    public enum enumTypeView
    {
        viewCAD = 1
    }

    /// <exclude />
    public enum OViewType
    {
        vtCAD = 1
    }

    /// <summary>
    /// vista CAD dell'unita' immobiliare
    /// </summary>
    public static class cadView
    {
        /// <summary>modi della vista (viewmode)</summary>
        public enum viewType
        {
            viewModel = 0
        }
    }

    /// <summary>
    /// opzioni di quotatura della vista CAD (setMisure)
    /// </summary>
    public enum csiViewOption
    {
        Quote = 1
    }

    /// <summary>
    /// modi dell'elenco delle proprieta' (csiActionCommand.mode)
    /// </summary>
    public enum csiPropLayoutMode
    {
        propListView = 0
    }
}
