namespace selbeZa
{
    // Nomi dei codici di comando (cmd, cmd_cad), dei modi (mode) e delle azioni (ExecuteAction) con
    // cui li leggono i file degli oggetti. Un comando che va all'host vale quanto la costante cmd_
    // dello stesso comando (come nelle copie degli oggetti, che usano i numeri), un codice cmd_cad
    // quanto la costante drawcmd_; 99 e' l'avviso di proprieta' modificata (param3 = nome).
    public partial class csiActionCommand
    {
        /// <summary>elenco degli oggetti (calcolo tabelle millesimali, vano scala, condizione)</summary>
        public const int cmdView = cmd_SHOW_LISTEDITOR;
        /// <summary>apertura dell'editor dell'oggetto</summary>
        public const int OPEN = cmd_EDIT_OBJECT;
        /// <summary>azione nulla, che l'oggetto da' per eseguita</summary>
        public const int BACK = cmd_NULL;
        /// <summary>modo dell'elenco a video (mode)</summary>
        public const int SCREEN = 0;
        /// <summary>inserimento del vano (ascensore, scala) come area</summary>
        public const int cmdPoint = cmd_INSERT_NEWOBJECT_AREA;
        /// <summary>filtro dell'inserimento del vano</summary>
        public const string filter_point = "rp";
        /// <summary>elenco degli oggetti aggiunti (combinazioni)</summary>
        public const int addObject = cmd_SHOW_LISTEDITOR;

        /// <summary>modi dell'elenco delle combinazioni</summary>
        public static class addObjectMode
        {
            public const int fromComponent = 0;
        }

        /// <summary>modi dell'elenco del pozzetto dell'acquedotto</summary>
        public enum actionModes
        {
            READ = 0
        }

        /// <summary>comandi delle tipologie</summary>
        public enum ACTIONS
        {
            GENERIC_VARS = 0,
            GENERIC = cmd_SHOW_LISTEDITOR,
            ACTIVATE_VIEW = cmd_SHOW_CADEDITOR,
            EDIT = cmd_EDIT_OBJECT,
            PRINT = cmd_PRINT_OBJECT,
            EDIT_PARAMETERS = cmd_SHOW_PARAMETERSEDITOR,
            POSITIVE_CHECK = cmd_SHOW_IMAGE
        }

        /// <summary>comandi della giunzione HEC-RAS (cmd e cmd_cad)</summary>
        public enum eCmdType
        {
            CmdViewEdit = cmd_EDIT_OBJECT,
            CmdObjAdd = cmd_INSERT_NEWOBJECT_PUNTUAL,
            CmdDesktop = cmd_CAD_COMMAND,
            CmdObjEdit = drawcmd_redraw_singleobj,
            CmdObjLocalize = drawcmd_localizeObject
        }

        /// <summary>comandi del libretto delle misure e dello splateamento</summary>
        public static class commandType
        {
            public const int Open = cmd_SHOW_LISTEDITOR;
            public const int DrawObject = cmd_SHOW_CADEDITOR;
            public const int ObjInfo = cmd_EDIT_OBJECT;
            public const int ObjMsg = cmd_SHOW_LINKLIST;
        }

        /// <summary>azioni dell'impianto di scarico delle acque meteoriche (ExecuteAction)</summary>
        public enum cmdEvents
        {
            EB_EditValue = 99,
            CheckGeometry = 1000,
            CheckVerification = 1001
        }

        /// <summary>comandi degli elementi antincendio</summary>
        public enum commandTipe
        {
            cmdReportGrid = cmd_SHOW_LISTEDITOR
        }

        /// <summary>modi dell'elenco degli elementi antincendio</summary>
        public enum reportGridMode
        {
            onCreate = 0
        }

        /// <summary>comandi e azioni del grafo e del modello di calcolo</summary>
        public enum ActCmd
        {
            DRAW_IN_CAD = cmd_SHOW_CADEDITOR,
            PROPERTY_VIEW = cmd_EDIT_OBJECT,
            EVENT_ON_EXIT = 99
        }

        /// <summary>comandi degli schemi di calcolo</summary>
        public enum eCommands
        {
            cmdDraw = cmd_SHOW_CADEDITOR
        }

        /// <summary>icone degli schemi di calcolo</summary>
        public enum eIcon
        {
            icoDraw = 1058
        }

        /// <summary>comandi degli oggetti idrologici</summary>
        public enum command
        {
            CMD_GRAPH = cmd_SHOW_CHARTEDITOR
        }

        /// <summary>comandi dell'impianto irriguo</summary>
        public enum cmdObject
        {
            cmdGeomObjDraw = cmd_SHOW_CADEDITOR
        }
    }
}
