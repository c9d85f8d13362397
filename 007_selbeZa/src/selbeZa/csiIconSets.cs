namespace selbeZa
{
    // Insiemi di indici di icona (csiActionCommand.icon, getIcon) con i nomi che usano i file degli
    // oggetti. L'indice N e' l'immagine shared\images\_N.png (csiComponent.getImage): dove un comando
    // o un oggetto dello stesso genere usa gia' un indice (14 Proprieta', 1058 Disegna, 413 Disegna 3D,
    // 1055 Calcola, 1087 Aggiorna, 320 Localizza, 264 tabelle, 250 grafici ...) il valore e' lo stesso;
    // le icone senza un uso gia' noto hanno indici propri a partire da 9601.

    /// <summary>
    /// icone della trincea di scavo
    /// </summary>
    public static class CsiImageManager
    {
        public const int defSpostaSu = 169;
        public const int defSpostaGiu = 170;
        public const int defPerfil = 328;
        public const int defAutoQuote = 447;
        public const int defTipologia = 1057;
        public const int defTrinceaScavo = 9601;
    }

    /// <summary>
    /// icone della rete di deflusso
    /// </summary>
    public static class EPY_Icons
    {
        public const int fgnProgetto = 35;
        public const int net_deflusso = 177;
        public const int compFognatura = 270;
        public const int net_profilo = 328;
        public const int calcola = 1055;
        public const int verifica_tracciato = 1191;
        public const int rete_stradale = 1251;
    }

    /// <summary>
    /// icone delle aree colanti e di consumo
    /// </summary>
    public static class IMGRES
    {
        public const int AREACONSUMO = 1206;
        public const int AREACOLANTE = 1207;
    }

    /// <summary>
    /// icone della contabilita'
    /// </summary>
    public static class IconManager
    {
        public const int datamining_48 = 118;
        public const int bancadati_48 = 259;
        public const int consapevole_48 = 1037;
        public const int refresh_32 = 1087;
        public const int book_yellow = 1228;
        public const int obiettivo_48 = 1319;
        public const int forma_vuota_48 = 1320;
    }

    /// <summary>
    /// icone del grafo
    /// </summary>
    public static class NanoCadIcons
    {
        public const int GeneraListaVoci = 1058;
        public const int ColoraOggetto = 9605;
    }

    /// <summary>
    /// icone delle verifiche idrauliche
    /// </summary>
    public static class PellerixIconsEnum
    {
        public const int Preview = 264;
        public const int inv_Lombardia = 1037;
    }

    /// <summary>
    /// icone standard dei comandi
    /// </summary>
    public static class StandardIcon
    {
        public const int Details = 14;
        public const int Search = 264;
        public const int Retry = 1087;
    }

    /// <summary>
    /// icone dei comandi di generazione della fognatura
    /// </summary>
    public static class TypeSymb
    {
        public const int GENERA = 1056;
        public const int RESET = 1079;
    }

    /// <summary>
    /// icone dei comandi dell'irrigatore
    /// </summary>
    public static class cBitmap
    {
        public const int hourglass = 1057;
    }

    /// <summary>
    /// icone dei comandi del progetto del plinto
    /// </summary>
    public static class cmdIcons
    {
        public const int points = 147;
        public const int codes = 361;
        public const int materials = 390;
        public const int tolerances = 1037;
        public const int bars = 1077;
    }

    /// <summary>
    /// icone dei comandi del tronco HEC-RAS
    /// </summary>
    public static class csiIconGraph
    {
        public const int Locate = 10;
        public const int Settings = 14;
        public const int Modify = 264;
    }

    /// <summary>
    /// icone degli oggetti e dei comandi di strutture, reti in pressione, calcolatori ed edifici
    /// </summary>
    public static class csiIcons
    {
        public const int Property = 14;
        public const int commandPropertyIndex = 14;
        public const int RPNode = 15;
        public const int Chart = 250;
        public const int Condition = 264;
        public const int Table = 264;
        public const int execute = 264;
        public const int Localize = 320;
        public const int ug = 452;
        public const int DTM = 454;
        public const int elevator = 1031;
        public const int I1055 = 1055;
        public const int commandCalcolaIndex = 1055;
        public const int csiVerificaAstaInstabilita = 1055;
        public const int csiVerificaAstaN = 1055;
        public const int csiVerificaAstaNT = 1055;
        public const int elementoStrutturale_Verifica = 1055;
        public const int csiTipologia = 1057;
        public const int structDrawStructureIndex = 1058;
        public const int sezioneSolaio_Disegna = 1071;
        public const int AGGIORNATE = 1087;
        public const int Arrow6 = 1087;
        public const int Update = 1087;
        public const int calcola = 1087;
        public const int view_update = 1087;
        public const int commandVerificaIndex = 1135;
        public const int BLUELINE = 1282;
        public const int Erogatore = 1334;
        public const int NodoStruttura = 9613;
        public const int campoSolaio = 9614;
        public const int conversioni_unita_misura = 9615;
        public const int csiAstaStruttura = 9616;
        public const int csiStrutturaTypeIndex = 9617;
        public const int sezioneSolaio = 9618;
        public const int stairsbuilding = 9619;
        /// <summary>
        /// icone: cmd
        /// </summary>
        public static class cmd
        {
            public const int carichi = 147;
            public const int pianta = 1077;
            public const int SLE = 1174;
            public const int SLU = 1175;
        }
        /// <summary>
        /// icone: csiCommandIcon
        /// </summary>
        public static class csiCommandIcon
        {
            public const int GENERALFORM = 14;
            public const int ANALISI_PREZZO = 264;
        }
        /// <summary>
        /// icone: tipo
        /// </summary>
        public static class tipo
        {
            public const int CALCOLA = 1055;
            public const int IMPIANTOANTINCENDIO = 9620;
        }
        /// <summary>
        /// icone: toolscadview
        /// </summary>
        public static class toolscadview
        {
            public const int predimensiona_armature = 9621;
            public const int predimensiona_fasce = 9622;
            public const int visualizza_fasce = 9623;
        }
    }

    /// <summary>
    /// icone delle schede del personale e del Gantt
    /// </summary>
    public static class csiImageManager
    {
        public const int _iCommand = 9624;
        public const int _iOption = 9625;
        public const int _vbBOOK = 9626;
    }

    /// <summary>
    /// icone degli impianti termici
    /// </summary>
    public static class csiNIcon
    {
        public const int i_ImpMDCaricoTermico = 1133;
        public const int i_AperturaMuro = 1199;
        public const int i_FittingRaccordo = 1217;
        public const int i_PannelloRadiante = 1219;
    }

    /// <summary>
    /// icone delle unita' del depuratore
    /// </summary>
    public static class csiSymbol
    {
        public const int scsdepUp = 9627;
        public const int scvSfioratoreRetSecPrimVasca = 9628;
    }

    /// <summary>
    /// icone del libretto delle misure e dello splateamento
    /// </summary>
    public static class csiSystemIcons
    {
        public const int eval = 14;
        public const int line = 377;
        public const int Principale = 1055;
        public const int DTM = 1058;
        public const int watershed = 1155;
        public const int LibrettoMisure = 1158;
    }

    /// <summary>
    /// icone dei comandi della palificata
    /// </summary>
    public static class ddsBmp
    {
        public const int PALIFICATA = 35;
        public const int CARICHICA = 147;
        public const int VIEWS_PLAN = 293;
        public const int VIEWS_SECTION = 294;
        public const int MURO_EDIT = 1055;
        public const int ARMATURACA = 1077;
    }

    /// <summary>
    /// icone degli impianti e dei documenti
    /// </summary>
    public static class ecsiIcon
    {
        public const int properties = 14;
        public const int floor = 129;
        public const int document = 264;
    }

    /// <summary>
    /// icone del programma lavori e degli addetti
    /// </summary>
    public static class edsIconType
    {
        public const int ICT_POINTTO = 85;
        public const int ICT_WP = 390;
        public const int ICT_ADDETTO = 452;
        public const int ICT_DATETIME_PLUS_1D = 1167;
        public const int ICT_DATETIME_MINUS_1D = 1168;
        public const int ICT_DATETIME_PLUS_1W = 1169;
        public const int ICT_DATETIME_MINUS_1W = 1170;
        public const int ICT_DATETIME_PLUS_1M = 1171;
        public const int ICT_DATETIME_MINUS_1M = 1172;
        public const int ICT_GROUP = 1173;
        public const int ICT_SELECT = 1197;
    }

    /// <summary>
    /// icone delle utilita'
    /// </summary>
    public static class enIcon
    {
        public const int iconConfigurabile = 264;
        public const int iconDataexplorer = 320;
        public const int iconPlacePozzetti = 465;
        public const int iconUpdate = 1087;
        public const int iconBlocchi = 1128;
        public const int iconProfiloConsumi = 1142;
        public const int iconPianta = 1184;
        public const int iconBuildMod = 9634;
    }

    /// <summary>
    /// icone delle livellette, dei pali e delle aree irrigue
    /// </summary>
    public static class enumIcon
    {
        public const int ToolGenerali2 = 14;
        public const int Palo = 71;
        public const int MoveUp = 169;
        public const int MoveDown = 170;
        public const int AreaIrrigua = 377;
        public const int Tariffe = 1079;
        public const int Rename = 1087;
        public const int lock_unlocked = 1208;
        public const int copia = 1215;
        public const int sort_chrom = 1322;
        public const int Profilo = 1336;
    }

    /// <summary>
    /// icone del profilo
    /// </summary>
    public static class enumIcons
    {
        public const int iProfilo = 248;
    }

    /// <summary>
    /// icone delle risorse e dei materiali
    /// </summary>
    public static class enum_OT_ICONS
    {
        public const int Graph = 250;
        public const int Parameters = 390;
        public const int Refresh = 1087;
        public const int Word = 1089;
        public const int Copy = 1113;
        public const int MovimentazioneRisorsa = 1148;
        public const int Person = 1188;
        public const int Materiali = 9635;
    }

    /// <summary>
    /// icone della stazione di pioggia
    /// </summary>
    public static class iconID
    {
        public const int OPZIONI = 1087;
        public const int PIOGGIA = 1180;
    }

    /// <summary>
    /// icone dei comandi del progetto del muro di sostegno
    /// </summary>
    public static class iconProject
    {
        public const int carichi = 147;
        public const int combinazioni = 361;
        public const int NTCmateriali = 390;
        public const int NTCopzioni = 1037;
        public const int calcola = 1055;
        public const int genera = 1056;
        public const int armature = 1077;
        public const int wall = 1077;
        public const int NTCsisma = 1146;
    }

    /// <summary>
    /// icone della sezione di briglia
    /// </summary>
    public static class iconType
    {
        public const int Sezione = 1058;
        public const int StrutturaBetonCarp = 1329;
    }

    /// <summary>
    /// icone dei comandi del bacino
    /// </summary>
    public static class iconWE
    {
        public const int pencil_go = 14;
        public const int chart_curve = 250;
        public const int arrow_right = 320;
        public const int refresh = 1087;
    }

    /// <summary>
    /// icone delle verifiche idrauliche, delle sezioni del tracciato e degli impianti di scarico
    /// </summary>
    public static class icons
    {
        public const int verUniformePeloLiberoCirc = 76;
        public const int verUniformePeloLiberoBanc = 83;
        public const int icoTabelle = 264;
        public const int icoSezioneTracciato = 287;
        public const int icoRain = 1180;
        public const int icoPluv = 9636;
    }

    /// <summary>
    /// icone dei comandi del progetto di palificata
    /// </summary>
    public static class imgIndices
    {
        public const int green_button_1wb = 147;
        public const int st_combinazioni = 361;
        public const int classic_Mat = 390;
        public const int STLimiteNTC18 = 1037;
        public const int check_green = 1055;
        public const int articolazioni = 1077;
        public const int book_next = 1146;
    }

    /// <summary>
    /// icone del gestore in tempo reale e del sommario
    /// </summary>
    public static class mResources
    {
        public const int ExploreData = 320;
        public const int RTManager = 9637;
        public const int Sommario_16 = 9638;
        public const int csi_Img_15 = 9639;
    }

    /// <summary>
    /// icone dei comandi del modello di trasporto
    /// </summary>
    public static class uBitmapIndex
    {
        public const int remove = 13;
        public const int uparrow = 169;
        public const int downarrow = 170;
        public const int listview = 264;
        public const int nuovaSezioneTracciato = 287;
        public const int restart = 446;
        public const int tipologia = 1057;
        public const int chain = 1078;
        public const int editmodifica = 1208;
        public const int addtwoup = 1322;
    }

    /// <summary>
    /// icone del nodo di rete di drenaggio
    /// </summary>
    public static class uICO
    {
        public const int PROP = 14;
        public const int LOAD2 = 250;
        public const int LIST = 264;
        public const int LOC = 320;
        public const int UPDATE = 1087;
        public const int RDNODO = 9640;
    }

    /// <summary>
    /// icone degli stili e delle tipologie
    /// </summary>
    public static class eed
    {
        /// <summary>
        /// icone: Icon
        /// </summary>
        public static class Icon
        {
            public const int Proprieta = 14;
            public const int Parametro = 1057;
            public const int StileEtichetta = 9632;
            public const int Tipologia = 9633;
        }
    }

    /// <summary>
    /// icone dei coefficienti e delle tabelle millesimali
    /// </summary>
    public static class edsImageList
    {
        /// <summary>
        /// icone: Images
        /// </summary>
        public static class Images
        {
            public const int Coefficiente = 9629;
            public const int CoefficienteUnita = 9630;
            public const int TabellaMillesimi = 9631;
        }
    }

    /// <summary>
    /// icone della gestione della rete
    /// </summary>
    public static class Res
    {
        /// <summary>
        /// icone: iconGestioneRete
        /// </summary>
        public static class iconGestioneRete
        {
            public const int GenericoData = 85;
            public const int DatiRDTimePattern = 1142;
            public const int ImmissioneFognatura = 1207;
        }
    }

    /// <summary>
    /// icone degli oggetti e dei comandi (reti, verifiche, solai, calcoli idraulici)
    /// </summary>
    public class csiIcon
    {
        protected csiIcon() { }
        public const int ICON_SAVE = 2;
        public const int ICON_PROPRIETA = 14;
        public const int ICO_PROPERTIES = 14;
        public const int dsFormProp = 14;
        public const int HEC_RAS = 35;
        public const int progetta = 35;
        public const int cAdd = 245;
        public const int dsFormStrutturale = 250;
        public const int LineG = 264;
        public const int dsFormToolEdit = 264;
        public const int computo = 270;
        public const int dsFormToolLocalizza = 320;
        public const int dsRETVisProfiloLibero = 328;
        public const int wizard = 328;
        public const int ICON_CLS = 390;
        public const int ICON_VIS_PROSPETTICA = 413;
        public const int ICO_SPLIT_LINE = 443;
        public const int calcola = 1055;
        public const int calculate = 1055;
        public const int ImportDxf = 1056;
        public const int csi_icons_cnp_c4_edit_custom_question = 1056;
        public const int EditResult = 1057;
        public const int ICON_DRAW = 1058;
        public const int csi_icons_arrow_left_right = 1079;
        public const int ICON_CALCOLA = 1087;
        public const int dsFormToolArticolo = 1087;
        public const int verifica = 1119;
        public const int WATER_CUNETTASTRADALETRIANGOLARE = 1224;
        public const int WATER_CADITOIAGRIGLIA = 1226;
        public const int WATER_CADITOIABOCCADILUPO = 1227;
        public const int esporta = 1292;
        public const int ColonnaTermico = 9606;
        public const int ICON_VERIFICA_BLOCCO_ANCORAGGIO = 9607;
        public const int RD_Tratto = 9608;
        public const int calcestruzzo = 9609;
        public const int fgn = 9610;
        /// <summary>
        /// icone: icon
        /// </summary>
        public static class icon
        {
            public const int infrastruttura = 342;
            public const int infrastruttura_tab = 1037;
            public const int OT_SLUTRV = 9611;
            public const int bim = 9612;
        }
    }

    public partial class csiObject
    {
        /// <summary>stesso insieme di selbeZa.csiIcon</summary>
        public class csiIcon : selbeZa.csiIcon { }
    }
}

namespace selbeZa.Icone
{
    /// <summary>
    /// icone dei comandi delle vasche e degli impianti irrigui
    /// </summary>
    public static class Icone
    {
        public const int CalcolaStrutture = 1055;
        public const int DrawObject = 1058;
    }

    /// <summary>
    /// icone delle vasche, dei centri di costo e degli impianti irrigui
    /// </summary>
    public static class Icone2
    {
        public const int BillManager = 9602;
        public const int Books = 9603;
        public const int VascaLaminazione = 9604;
    }
}
