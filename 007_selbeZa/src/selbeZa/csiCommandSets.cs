namespace selbeZa
{
    // Insiemi di codici dei comandi (csiActionCommand.cmd / cmd_cad) e delle azioni (ExecuteAction)
    // con i nomi che usano i file degli oggetti. Un comando che va all'host (switchCommand) vale
    // quanto la costante cmd_ di csiActionCommand dello stesso comando, un codice cmd_cad quanto
    // la costante drawcmd_; le azioni proprie dell'oggetto (bSend2obj, ExecuteAction) hanno il
    // valore che l'oggetto stesso confronta: 99 e' l'avviso di proprieta' modificata (param3 =
    // nome della proprieta'), 0 l'apertura dell'editor di un oggetto singolo.

    /// <summary>
    /// comandi e azioni degli oggetti (reti in pressione, tipologie, piani, impianti RF)
    /// </summary>
    public static class csiCommand
    {
        public const int TABLE = csiActionCommand.cmd_SHOW_LISTEDITOR;
        public const int New = csiActionCommand.cmd_SHOW_LISTEDITOR;
        public const int PROP = csiActionCommand.cmd_EDIT_OBJECT;
        public const int PROPERTIES = csiActionCommand.cmd_EDIT_OBJECT;
        public const int cmd_table_edit = csiActionCommand.cmd_EDIT_OBJECT;
        public const int PRINT = csiActionCommand.cmd_PRINT_OBJECT;
        public const int UTILITY = csiActionCommand.cmd_SHOW_PARAMETERSEDITOR;
        public const int CHART = csiActionCommand.cmd_SHOW_CHARTEDITOR;
        public const int SWITCH_MODE = csiActionCommand.cmd_CAD_COMMAND;
        public const int PL = csiActionCommand.cmd_SHOW_COORDSEDITOR;
        public const int INS_MODE = csiActionCommand.cmd_INSERT_NEWOBJECT_MULTILINE;
        /// <summary>azioni inviate al tratto (bSend2obj)</summary>
        public const int ADDVERTEX = -2;
        public const int INVERTDIRECTION = -3;
        /// <summary>modi di calcolo della rete di fognatura (calculate)</summary>
        public const int ACT_CHECK_CALC = 1;
        public const int ACT_VERIFY_CALC = 2;
        /// <summary>tipi di oggetto dell'impianto di rilevazione fumi (csiType())</summary>
        public const int StrutturaRF = 560;
        public const int LineaRF = 561;
        public const int ZonaInternaRF = 563;
        public const int ImpiantoInternoRF = 574;

        /// <summary>comandi della struttura RF</summary>
        public static class cmdType
        {
            public const int showDialog = csiActionCommand.cmd_EDIT_OBJECT;
            public const int showData = csiActionCommand.cmd_SHOW_LISTEDITOR;
        }

        /// <summary>modi dell'elenco</summary>
        public static class showMode
        {
            public const int ELENCO = 0;
        }
    }

    /// <summary>
    /// comandi CAD del tratto di rete in pressione (cmd_cad)
    /// </summary>
    public enum csiCommand2
    {
        INS_INTGEO = csiActionCommand.drawcmd_redraw_singleobj,
        LOC = csiActionCommand.drawcmd_localizeObject,
        EDIT_PLANIMETRY = csiActionCommand.drawcmd_selectpolyline,
        PL_DIVIDE = csiActionCommand.drawcmd_getRelativePointAndAction
    }

    /// <summary>
    /// comandi e azioni: un solo insieme, che csiActionCommand.csiAction ripete
    /// </summary>
    public class csiAction
    {
        protected csiAction() { }
        public const int undo = 0;
        public const int CSI_ACT_LIST = csiActionCommand.cmd_SHOW_LISTEDITOR;
        public const int csiACT_EDIT_SIMULATION = csiActionCommand.cmd_SHOW_LISTEDITOR;
        public const int toolbar = csiActionCommand.cmd_SHOW_LISTEDITOR;
        public const int draw = csiActionCommand.cmd_SHOW_CADEDITOR;
        public const int show = csiActionCommand.cmd_EDIT_OBJECT;
        public const int CSI_ACT_EASYEDIT = csiActionCommand.cmd_EDIT_OBJECT;
        public const int ACTION_NEW = csiActionCommand.cmd_INSERT_NEWOBJECT_LINEAR;
        public const int ExecCommand = csiActionCommand.cmd_SHOW_CHARTEDITOR;
        public const int duplicate = csiActionCommand.cmd_COPY_CHILDREEN;
        public const int csiACT_EDIT_VIEW = csiActionCommand.cmd_SIMULPLAYER;
        public const int activate = 99;
        public const int csiACT_BASIC_GET_NUM_LINKS = 99;
        public const int csiACT_SIM_EXECUTE_RULE = 2101;
    }

    /// <summary>
    /// comandi della sezione di solaio e del progetto di palificata
    /// </summary>
    public enum csiActions
    {
        LOAD_INDEX = csiActionCommand.cmd_SHOW_LISTEDITOR,
        cmdShowAll = csiActionCommand.cmd_SHOW_LISTEDITOR,
        cmdChecknDraw = csiActionCommand.cmd_SHOW_CADEDITOR,
        OPEN = csiActionCommand.cmd_EDIT_OBJECT,
        LOAD_LINKED = csiActionCommand.cmd_SHOW_LISTEDITOR_LINK,
        cmdAggiungiElementi = csiActionCommand.cmd_SHOW_LISTEDITOR_LINK,
        MODIFIED = 99,
        cmdBeforeNew = 2102,
        cmdAftereDeleted = 2103
    }

    /// <summary>
    /// comandi del nodo di rete di drenaggio (cmd e cmd_cad)
    /// </summary>
    public enum uCMD
    {
        DATA_LIST = csiActionCommand.cmd_SHOW_LISTEDITOR,
        DATA_OBJECT_PROP = csiActionCommand.cmd_EDIT_OBJECT,
        CAD_NEW_OBJECT = csiActionCommand.cmd_INSERT_NEWOBJECT_PUNTUAL,
        LOAD = csiActionCommand.cmd_SHOW_CHARTEDITOR,
        CROSS_ONOBJECT = csiActionCommand.cmd_CAD_COMMAND,
        SET_DATA = csiActionCommand.drawcmd_redraw_singleobj,
        TO_DRAW = csiActionCommand.drawcmd_localizeObject
    }

    /// <summary>
    /// comandi dei nodi della rete in pressione (cmd e cmd_cad)
    /// </summary>
    public enum csiCmds
    {
        menu = csiActionCommand.cmd_SHOW_LISTEDITOR,
        view = csiActionCommand.cmd_EDIT_OBJECT,
        chart = csiActionCommand.cmd_SHOW_CHARTEDITOR,
        action = csiActionCommand.cmd_CAD_COMMAND,
        update = csiActionCommand.drawcmd_redraw_singleobj,
        localize = csiActionCommand.drawcmd_localizeObject
    }

    /// <summary>
    /// comandi della rappresentazione ad area (cmd e cmd_cad)
    /// </summary>
    public static class CsiActionList
    {
        public const int cmd_OpenList = csiActionCommand.cmd_SHOW_LISTEDITOR;
        public const int cmd_ExecuteCommand = csiActionCommand.cmd_CAD_COMMAND;
        public const int cmd_selectGisAndCreateObj_CAD_mode = csiActionCommand.cmd_INSERT_NEWOBJECT_AREA;
        public const int cmd_vertex_changeAllCoords = csiActionCommand.cmd_SHOW_COORDSEDITOR;
        public const int cmd_selectGisPolilinea_CAD_mode = csiActionCommand.cmd_INSERT_NEWOBJECTS_FROM_MULTILINE;
        public const int cmd_selectGisEntita_CAD_mode = csiActionCommand.cmd_INSERT_NEWPOINTS_FROM_ENTITIES;
        public const int cmd_ExecCmd_EditArea = csiActionCommand.drawcmd_editpolyline;
        public const int cmd_ExecCmd_RicreaArea = csiActionCommand.drawcmd_selectpolyline;
        public const int cmd_ExecCmd_ChangecoordFromObj = csiActionCommand.drawcmd_selectObject;
    }

    /// <summary>
    /// comandi del tronco HEC-RAS e del modello di trasporto (cmd e cmd_cad)
    /// </summary>
    public enum edsCADCommand
    {
        TagliaSezioneAlveo = csiActionCommand.drawcmd_getline,
        Show = csiActionCommand.cmd_SHOW_LISTEDITOR,
        Sezione = csiActionCommand.drawcmd_getPointAndAction,
        Properties = csiActionCommand.cmd_EDIT_OBJECT,
        Add = csiActionCommand.cmd_INSERT_NEWOBJECT_MULTILINE,
        Edit = csiActionCommand.cmd_CAD_COMMAND
    }

    /// <summary>
    /// comandi CAD sull'oggetto del tronco HEC-RAS (cmd_cad)
    /// </summary>
    public enum edsCADObjCommand
    {
        Divide = csiActionCommand.drawcmd_getRelativePointAndAction,
        Properties = csiActionCommand.drawcmd_redraw_singleobj,
        ChangeLayer = csiActionCommand.drawcmd_selectpolyline,
        Map = csiActionCommand.drawcmd_localizeObject
    }

    /// <summary>
    /// comandi e tipi di oggetto della rete in pressione, delle livellette, dei pali e della trincea
    /// </summary>
    public static class csiCommands
    {
        public const int csiListCommand = csiActionCommand.cmd_SHOW_LISTEDITOR;
        public const int UNINO_SEC = csiActionCommand.cmd_SHOW_LISTEDITOR;
        public const int DRAW = csiActionCommand.cmd_SHOW_CADEDITOR;
        public const int csiDraw = csiActionCommand.cmd_SHOW_CADEDITOR;
        public const int cmdDrawStructure = csiActionCommand.cmd_SHOW_CADEDITOR;
        public const int csiEdit = csiActionCommand.cmd_EDIT_OBJECT;
        public const int csiEditCommand = csiActionCommand.cmd_EDIT_OBJECT;
        public const int cmdObjectPropety = csiActionCommand.cmd_EDIT_OBJECT;
        public const int csiSendToObject = csiActionCommand.cmd_CAD_COMMAND;
        public const int ASSEGNA_TIPOLOGIA = csiActionCommand.cmd_SHOW_PARAMETERSEDITOR;
        public const int csiOpenPlayer = csiActionCommand.cmd_SIMULPLAYER;
        public const int csiMapGoogle = csiActionCommand.cmd_SHOW_GISEDITOR;
        public const int csiOpenFile = csiActionCommand.cmd_START_EPANET;
        public const int csiPropertyChanged = 99;
        public const int INVALIDATE = 99;
        /// <summary>tipi di oggetto della rete in pressione (csiType())</summary>
        public const int csiSimulazione = 177;
        public const int csiSimulRec = 178;
        public const int csiEtichetta = 260;
        public const int csiPuntoTopografico = 523;
        public const int csiRPNodo = 1101;
        public const int csiRPOpzioni = 1102;
        public const int csiRPTratto = 1106;
        public const int csiRPQualita = 1110;
        public const int csiRPPattern = 1111;
        public const int csiCurveTab = 1112;
        public const int csiRPControllo = 1113;
        public const int csiDXFFile = 1116;
        public const int csiProfilo = 5026;
        public const int csiRPRete = 5075;
    }

    /// <summary>
    /// comandi: un solo insieme, che csiActionCommand.cmdType ripete
    /// </summary>
    public class cmdType
    {
        protected cmdType() { }
        public const int dataEdit = csiActionCommand.cmd_SHOW_LISTEDITOR;
        public const int cmdChild = csiActionCommand.cmd_SHOW_LISTEDITOR;
        public const int Draw = csiActionCommand.cmd_SHOW_CADEDITOR;
        public const int drawView = csiActionCommand.cmd_SHOW_CADEDITOR;
        public const int cmdObj = csiActionCommand.cmd_SHOW_CADEDITOR;
        public const int dataList = csiActionCommand.cmd_EDIT_OBJECT;
        public const int cmdNewDataRow = csiActionCommand.cmd_EDIT_NEWOBJECT;
        public const int cmdLink = csiActionCommand.cmd_SHOW_WEBPAGE;
        public const int cmdExploreData = csiActionCommand.cmd_SHOW_DATAEXPLORER;
    }

    /// <summary>
    /// comandi del tracciato (evtaTix)
    /// </summary>
    public enum CADActionCommand
    {
        DATA_LIST = csiActionCommand.cmd_SHOW_LISTEDITOR,
        VIEWS = csiActionCommand.cmd_SHOW_LISTEDITOR,
        DRAW = csiActionCommand.cmd_SHOW_CADEDITOR,
        PROPERTY = csiActionCommand.cmd_EDIT_OBJECT,
        CHECK = csiActionCommand.cmd_SHOW_WEBPAGE
    }

    /// <summary>
    /// azioni della generazione della fognatura (bSend2obj)
    /// </summary>
    public enum cmdFogna
    {
        GENFOG = 1,
        RESETGENFOG = 2
    }

    /// <summary>
    /// comandi del calcolo della rete di deflusso, della piscina e della recinzione
    /// </summary>
    public static class ecmd
    {
        public const int EDIT = csiActionCommand.cmd_EDIT_OBJECT;
        public const int DRAWNORMAL = csiActionCommand.cmd_INSERT_NEWOBJECT_MULTILINE;
        public const int DRAWNEWOBJECT = csiActionCommand.cmd_INSERT_NEWOBJECT_AREA;
        /// <summary>azione inviata al calcolo (bSend2obj)</summary>
        public const int ACTION = 1;
    }

    /// <summary>
    /// comandi della fognatura (cmd)
    /// </summary>
    public enum csiCmd
    {
        SELECT = csiActionCommand.cmd_SHOW_LISTEDITOR,
        EDIT = csiActionCommand.cmd_EDIT_OBJECT,
        MANUALCALC = csiActionCommand.cmd_CAD_COMMAND,
        CMD_SHOW_DATASHEET = csiActionCommand.cmd_SHOW_LISTEDITOR,
        CMD_SHOW_CHART = csiActionCommand.cmd_SHOW_CHARTEDITOR
    }

    /// <summary>
    /// comandi CAD della fognatura (cmd_cad) e azione di verifica della rete (ExecuteAction del componente)
    /// </summary>
    public enum csiCmdCad
    {
        HYDRAULIC = csiActionCommand.drawcmd_selectObjectsLink,
        CHECK = 2001
    }

    /// <summary>
    /// comandi della rete di deflusso (cmd e cmd_cad)
    /// </summary>
    public enum ECmd
    {
        DIALOG = csiActionCommand.cmd_EDIT_OBJECT,
        OBJECT = csiActionCommand.cmd_CAD_COMMAND,
        EDSRV = csiActionCommand.drawcmd_selectObjectsLink
    }

    /// <summary>
    /// azione di verifica della rete (ExecuteAction del componente)
    /// </summary>
    public enum EAction
    {
        MODELCHECK = 2001
    }

    /// <summary>
    /// comandi della poligonale topografica
    /// </summary>
    public static class csiCommandType
    {
        public const int newGraphObject = csiActionCommand.cmd_SHOW_CADEDITOR;
        public const int taskProperties = csiActionCommand.cmd_EDIT_OBJECT;
        public const int updateGraphObject = csiActionCommand.cmd_CAD_COMMAND;
    }

    /// <summary>
    /// comandi CAD della poligonale topografica (cmd_cad)
    /// </summary>
    public static class csiCADViewCommand
    {
        public const int setLocation = csiActionCommand.drawcmd_redraw_singleobj;
        public const int goToGraphObject = csiActionCommand.drawcmd_localizeObject;
    }

    /// <summary>
    /// richieste degli elementi della rete gas al controllore
    /// </summary>
    public enum cmdToControler
    {
        request_grid = csiActionCommand.cmd_SHOW_LISTEDITOR
    }

    /// <summary>
    /// comandi dell'irrigatore
    /// </summary>
    public enum csiCommandList
    {
        csiCOMMAND_ATTRIBUTI_OGGETTO = csiActionCommand.cmd_SHOW_LISTEDITOR,
        csiCOMMAND_NEW_OGGETTO = csiActionCommand.cmd_INSERT_NEWOBJECT_PUNTUAL,
        csiCOMMAND_OPEN_OGGETTO = csiActionCommand.cmd_SHOW_PARAMETERSEDITOR,
        csiCOMMAND_NEW_LINEA = csiActionCommand.cmd_INSERT_NEWOBJECTS_FROM_MULTILINE,
        CSI_COMMAND_CREA_DA_ENTITA = csiActionCommand.cmd_INSERT_NEWPOINTS_FROM_ENTITIES
    }

    /// <summary>
    /// azioni dell'analisi prezzo (bSend2obj)
    /// </summary>
    public enum csiAnalisiPrezzoCommand
    {
        PROP_ANALISI = 1,
        SHOW_ANALISI = 2
    }

    /// <summary>
    /// comandi delle aree colanti e di consumo
    /// </summary>
    public enum CMD
    {
        LIST = csiActionCommand.cmd_SHOW_LISTEDITOR,
        CALL = 99
    }

    /// <summary>
    /// azioni della generazione del solaio (bSend2obj)
    /// </summary>
    public enum csiActCmd
    {
        generaSolaio = 1,
        generaSolaio_Reset = 2
    }

    /// <summary>
    /// comandi delle verifiche di moto uniforme e del depuratore: un solo insieme, che
    /// csiActionCommand.csiActionCmd ripete
    /// </summary>
    public class csiActionCmd
    {
        protected csiActionCmd() { }
        public const int CHECK_RECORD = csiActionCommand.cmd_SHOW_LISTEDITOR;
        public const int acDrawModel = csiActionCommand.cmd_SHOW_CADEDITOR;
        public const int acSynchronize = 99;
    }

    /// <summary>
    /// comandi della palificata
    /// </summary>
    public enum PalificataActions
    {
        DRAW = csiActionCommand.cmd_SHOW_CADEDITOR,
        DRAWPROGETTO = csiActionCommand.cmd_EDIT_OBJECT,
        NEW = csiActionCommand.cmd_INSERT_NEWOBJECT_MULTILINE
    }

    /// <summary>
    /// azioni della palificata (ExecuteAction)
    /// </summary>
    public enum OCommandAction
    {
        caTEXTCHANGED = 99
    }

    /// <summary>
    /// azioni della gara (bSend2obj, nell'ordine dei comandi)
    /// </summary>
    public enum ActionExec
    {
        actionNewOffertaTecnica = 1,
        actionNewConfronto = 2,
        actionNewOffertaEconomica = 3,
        actionChangeProperty = 99
    }

    /// <summary>
    /// comandi delle applicazioni (BIM, antincendio)
    /// </summary>
    public enum csiAppCommand
    {
        COMMAND_SELECT = 0,
        COMMAND_PROPERTY = csiActionCommand.cmd_EDIT_OBJECT,
        CREAOGGETTO = csiActionCommand.cmd_EDIT_OBJECT
    }

    /// <summary>
    /// comandi della colonna montante termica
    /// </summary>
    public enum csiCommandID
    {
        Edit = csiActionCommand.cmd_SHOW_LISTEDITOR,
        Parameters = csiActionCommand.cmd_SHOW_PARAMETERSEDITOR
    }

    /// <summary>
    /// modi dei comandi della colonna montante termica
    /// </summary>
    public enum csiActionMode
    {
        viewDataList = 0
    }

    /// <summary>
    /// comandi dell'immissione in fognatura
    /// </summary>
    public enum Icmd
    {
        showDialog = csiActionCommand.cmd_INSERT_NEWOBJECT_MULTILINE,
        ricalcolo = 99
    }

    /// <summary>
    /// comandi della stazione di pioggia
    /// </summary>
    public enum eAction
    {
        NEW = csiActionCommand.cmd_INSERT_NEWOBJECT_PUNTUAL,
        ECHO = csiActionCommand.cmd_CAD_COMMAND
    }

    /// <summary>
    /// comandi CAD della stazione di pioggia (cmd_cad)
    /// </summary>
    public enum eCADClickAction
    {
        CADCLICK_2D = csiActionCommand.drawcmd_redraw_singleobj
    }

    /// <summary>
    /// comandi del gestore dei comandi usati dagli oggetti geotecnici
    /// </summary>
    public static class csiCommandManager
    {
        public static class ACTION
        {
            public const int CMD_NEW = csiActionCommand.cmd_INSERT_NEWOBJECT_PUNTUAL;
            /// <summary>tipo degli oggetti dell'archivio delle tipologie (csiTipo)</summary>
            public const int CMD_FIND = 262;
        }
    }

    /// <summary>
    /// liste delle tipologie (tipo degli oggetti dell'archivio, csiTipo)
    /// </summary>
    public enum csiTipologieModel
    {
        TIPOLOGIE_TRATTENUTE_TERRENO = 262
    }

    /// <summary>
    /// comandi dell'intervento
    /// </summary>
    public enum csiActionCode
    {
        actEditData = csiActionCommand.cmd_EDIT_OBJECT
    }

    /// <summary>
    /// comandi della procedura dettagliata di invarianza
    /// </summary>
    public enum cmdControl
    {
        cmdUser = csiActionCommand.cmd_EDIT_OBJECT
    }

    /// <summary>
    /// comandi della diramazione termica
    /// </summary>
    public enum uActionCmd
    {
        list = csiActionCommand.cmd_SHOW_LISTEDITOR
    }

    /// <summary>
    /// azioni dell'idrante (ExecuteAction)
    /// </summary>
    public enum acommand
    {
        acCalc = 99
    }

    /// <summary>
    /// azioni del muro di sostegno (ExecuteAction)
    /// </summary>
    public enum csiMenuView
    {
        Recalc = 99
    }

    /// <summary>
    /// comandi delle utilita'
    /// </summary>
    public enum enExCmd
    {
        exUpdateView = csiActionCommand.cmd_SHOW_DATAEXPLORER
    }

    /// <exclude />
    public enum enCmd
    {
        cmdEdit = csiActionCommand.cmd_SHOW_LISTEDITOR
    }

    public partial class csiActionCommand
    {
        /// <summary>stesso insieme di selbeZa.csiAction</summary>
        public class csiAction : selbeZa.csiAction { }
        /// <summary>stesso insieme di selbeZa.cmdType</summary>
        public class cmdType : selbeZa.cmdType { }
        /// <summary>stesso insieme di selbeZa.csiActionCmd</summary>
        public class csiActionCmd : selbeZa.csiActionCmd { }

        /// <summary>
        /// comandi del carico
        /// </summary>
        public enum csiCommandType
        {
            EXPLORE_OBJECTS = cmd_SHOW_LISTEDITOR
        }
    }

    public partial class csiObject
    {
        /// <summary>comando di modifica dell'oggetto con il suo editor</summary>
        public const int ACTION_CALL_DIALOG = csiActionCommand.cmd_EDIT_OBJECT;
        /// <summary>azione inviata all'oggetto singolo quando se ne apre l'editor</summary>
        public const int ACTION_CALL_NODIALOG = 0;

        /// <summary>
        /// comandi e azioni degli oggetti (blocchi di ancoraggio, pozzetti)
        /// </summary>
        public static class actionCommand
        {
            public const int EDITROW = csiActionCommand.cmd_SHOW_LISTEDITOR;
            public const int CMD_DRAW = csiActionCommand.cmd_SHOW_CADEDITOR;
            public const int CMD_PROPRIETA = csiActionCommand.cmd_EDIT_OBJECT;
            public const int CMD_CHANGED = 99;
        }
    }
}
