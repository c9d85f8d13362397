namespace selbeZa
{
    // Nomi dei modi di disegno (csiDrawMode.drawmode) e dei modi di vista (viewmode) con cui li
    // leggono i file degli oggetti. I valori sono quelli che le copie degli stessi oggetti usano
    // come numeri: 0 pianta/CAD, 1 3D, 2 profilo, 3 sezione, 4 schema, 10 mappa (GIS).
    public partial class csiDrawMode
    {
        // piani dell'edificio (csiPiano)
        public const int csiD2 = 0;
        public const int csiD3 = 1;
        public const int csiD4 = 2;
        public const int csiD2S = 3;
        public const int csiD4S = 4;

        // elementi degli impianti (Un.cs)
        public const int DRAW_PIANTA = 0;
        public const int DRAW_3D_VIEW = 1;
        public const int DRAW_VERTICAL_SECTION_VIEW = 3;
        public const int DRAW_SCHEMA = 4;
        public const int DRAW_MODE_SCHEMA = 4;

        // stazione di pioggia
        public const int DRAW_CAD = 0;
        public const int DRAW_2D = 2;
        public const int DRAW_LOG = 4;
        public const int DRAW_GIS = 10;

        // pioggia (csiRDPioggia)
        public const int REDRAW = 0;
        public const int BITMAP = 1;
        public const int TEMPORARY = 2;

        // profilo
        public const int solid = 1;
        public const int drawing = 2;
        public const int pickpoint3D = 3;
        public const int preview = 4;

        // struttura
        public const int csiModeEdit = 0;
        public const int csiModeView3d = 1;

        // trincea di scavo
        public const int csiModel = 0;
        public const int csiGIS = 10;

        // rappresentazione degli artefatti
        public const int CAD2D = 0;
        public const int CAD2DSCH = 4;
        public const int GISDWG = 10;

        // immobile, vano ascensore e vano scala
        public const int Draw3d = 1;
        public const int gisview = 0;
        public const int planview = 1;

        // nodo della rete di drenaggio
        public const int cad = 0;
        public const int gis = 10;

        /// <summary>modi di disegno del tracciato altimetrico</summary>
        public static class Drawmode
        {
            public const int CADView = 2;
            public const int DataListView = 3;
        }

        /// <summary>modi dell'impianto di depurazione (disegno dello schema, stampa per la modifica)</summary>
        public enum enDrawMode
        {
            Model = 0,
            CALC = 1
        }

        /// <summary>modi di disegno della sezione di solaio</summary>
        public enum drawModeValue
        {
            uPiano = 0,
            uSolido = 1,
            uTav = 2
        }

        /// <summary>modi di disegno del bacino</summary>
        public enum Mode
        {
            view = 0,
            change = 1,
            setgis = 10
        }

        /// <summary>tipi di vista del serbatoio e dell'utenza gas</summary>
        public enum viewtype
        {
            vt_elevazione = 2
        }

        /// <summary>modi di disegno della sezione di verifica del solaio</summary>
        public enum e_drawmode
        {
            main = 0,
            caption = 1,
            addCoordPlus = 2
        }

        /// <summary>modi di disegno dell'unita' immobiliare</summary>
        public enum modeType
        {
            DrawMode = 0,
            Draw3dMode = 1
        }

        /// <summary>modi di vista dell'acquedotto (viewmode)</summary>
        public enum ViewMode
        {
            Analisi = 4
        }
    }
}
