/*
 * Declares, inside csiComponent, the integer codes for object types, building types, price types,
 * structural calculations, support tables, icons, commands, file-name modes and a statistic index.
 * All are constants except the two fields of csiActiveFileNameFormat. Many names share one value,
 * so code that compares these ints cannot tell such aliases apart. The Tipologie code uses
 * csiType.TIPOLOGIA to read tipologie, and to leave their own table out when collecting the names
 * that model objects use.
 */
using System;

namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>
        /// codici dei tipi di oggetto (uguali a quanto restituito da csiObject.csiType())
        /// </summary>
        public class csiType
        {
            public const int VEP = 101;
            /// <summary>
            /// TERRITORIO and Territorio are two spellings of 113; if one is changed without the
            /// other, the same type will compare unequal under its two names.
            /// </summary>
            public const int TERRITORIO = 113;
            public const int Territorio = 113;
            public const int COLLETTORESCARICO = 115;
            public const int POZZETTOFOGNA = 116;
            public const int POZZETTO = 123;
            public const int CSICANALE = 127;
            public const int VASCALAMINAZIONE = 129;
            public const int PrezzoElementare = 131;
            public const int MODELLO = 149;
            /// <summary>
            /// SOLLEVAMENTO, CSISOLLEVAMENTO and POMPA all equal 173, and SCARICATORE and
            /// CSISCOLMATORE both equal 174. A switch cannot list two of these names as separate
            /// cases, because C# rejects duplicate constant case labels.
            /// </summary>
            public const int SOLLEVAMENTO = 173;
            public const int CSISOLLEVAMENTO = 173;
            public const int POMPA = 173;
            public const int SCARICATORE = 174;
            public const int CSISCOLMATORE = 174;
            public const int SIMULAZIONE = 178; // registrazioni (csiSimulRec): getResultsSWMM vi carica il file .simul
            /// <summary>
            /// getTipologieUsate skips any table whose ot_type extended property parses to 208, so
            /// the Tipologia column of the tipologie table itself never counts as a use.
            /// </summary>
            public const int TIPOLOGIA = 208;
            public const int PRODUCT = 210;
            /// <summary>
            /// The Tipologie code finds Parametro and CategoriaTipologia through getCsiTypeByName
            /// rather than through these constants, and returns early or gives "" when that lookup
            /// yields 0.
            /// </summary>
            public const int Parametro = 225;
            public const int CATEGORIATIPOLOGIA = 226;
            public const int Sostanza = 237;
            public const int DTM = 256;
            public const int STILE = 258;
            public const int EXPORTLANDXML = 297;
            public const int IMPORTLANDXML = 298;
            public const int TRATTOPROFILO = 483;
            public const int PUNTOTOPOGRAFICO = 523;
            public const int AREACOLANTE = 530;
            public const int CSIAREACOLANTE = 530;
            public const int AREACONSUMO = 538;
            public const int VASCAACCUMULO = 575;
            public const int CSIVIEW2D = 909;
            public const int GERARCHIATUBAZIONI = 925;
            public const int RDPIOGGIA = 1003;
            public const int CSISTATIONJUNCTION = 1201;
            public const int CSISTATIONHECRAS = 1206;
            public const int CSIHECRASPLAN = 1208;
            public const int CSIHECRASSTEADYFLOW = 1209;
            public const int LEGGEPIOGGIA = 3122;
            public const int CSILEGGEPIOGGIA = 3122;
            public const int VERIFICASTATICATUBO = 3124;
            public const int CSICALCOLORETEDEFLUSSO = 3133;
            public const int CALCOLORETEFOGNATURA = 3134;
            public const int PROGFOGNATURA = 3169;
            public const int GENERAPOZZETTI = 3175;
            public const int CSIPROGETTORETEDEFLUSSO = 3198;
            public const int FOGNATURA = 5000;
            public const int MASSIMIANNUALIPIOGGIA = 5011;
            public const int CSIMASSIMIANNUALIPIOGGIA = 5011;
            public const int STAZIONEPIOGGIA = 5012;
            public const int CSIRETEDEFLUSSO = 5017;
            public const int STATISTICAPIOGGIA = 5018;
            public const int CSISTATISTICAPIOGGIA = 5018;
            /// <summary>
            /// PROFILO, PROFILOTERRENO and Ext_Profilo are three names for 5026.
            /// </summary>
            public const int PROFILO = 5026;
            public const int PROFILOTERRENO = 5026;
            public const int Ext_Profilo = 5026;
            public const int Ext_ProfiloLibero = 10; // Tipo del profilo lungo i tratti di deflusso (csiProfilo.getElementType: 1002)
            /// <summary>
            /// Ext_Stile repeats STILE (258).
            /// </summary>
            public const int Ext_Stile = 258;
            public const int RD_Vertex = 154;
            public const int RD_Nodo = 1001;
            /// <summary>
            /// RD_Tratto is 1002, the element type that the comment on Ext_ProfiloLibero gives for
            /// csiProfilo.getElementType.
            /// </summary>
            public const int RD_Tratto = 1002;
            public const int RD_Bacino = 1004;
            public const int RD_Rete = 5076;
            // usati dal profilo (csiProfilo.3.cs); i codici sono quelli della sua copia zenlelixProfilo.4.2.cs
            public const int EmissarioTratto = 115;
            public const int Salto = 116;
            public const int FognaturaTratto = 124;
            public const int CanaleTratto = 127;
            public const int PozzettoFognatura = 143;
            public const int Tracciato = 198;
            public const int PicchettoProfilo = 467;
            public const int SezioneTracciato = 484;
            /// <summary>
            /// PROBABILITAPIOGGIA and DATOEVENTOPIOGGIA each have a second spelling with the same
            /// value.
            /// </summary>
            public const int PROBABILITAPIOGGIA = 5034;
            public const int CSIPROBABILITAPIOGGIA = 5034;
            public const int DATOEVENTOPIOGGIA = 5041;
            public const int csiDATOEVENTOPIOGGIA = 5041;
            // tipi senza una classe che ne dichiari il codice
            public const int ALVEOLO = 9101;
            public const int ARGINE = 9102;
            public const int FOSSO = 9103;
            public const int PARTITORE = 9104;
            public const int STILETESTO = 9105;
            public const int TIMESERIE = 266; // come getObjects(266) di csiRetiDeflusso
            public const int TIMEPATTERN = 182; // come getObjects(182) di csiRetiDeflusso
            public const int CURVATABELLA = 9108;
            public const int SezioneEMTrasporto = 9109;
            public const int SEZIONEPROFILO = 9110;
            public const int PUNTOPROFILOTERRENO = 9111;
            public const int GruppoElementi = 9112;
            public const int IMMISSIONEFOGNATURA = 9113;
            public const int PATHFORMAQUOTATA = 9114;
            public const int Collettore = 9115;
            public const int ProfiloFS = 9116;
            public const int Tipi = 9117;
            public const int GENERAFOGNATURA = 9118;
            public const int TrinceaScavo = 9119;
            public const int ntCanale = 9120;
            public const int ntCondotta = 9121;
            public const int ntStrade = 9122;
            public const int EmissarioPunto = 9123;
            public const int Margine = 9124;
            public const int Sistemazione = 9125;
        }

        /// <summary>
        /// codici dei tipi di oggetto dell'edilizia
        /// </summary>
        public static class csiOTType
        {
            /// <summary>
            /// Condotta_idrosan shares 124 with csiType.FognaturaTratto, and Tipologia repeats
            /// csiType.TIPOLOGIA (208). The 92xx codes continue the numbering after the 91xx block
            /// of csiType.
            /// </summary>
            public const int Condotta_idrosan = 124;
            public const int Tipologia = 208;
            public const int Piano = 400;
            public const int Muro = 401;
            public const int Vano = 407;
            public const int Edificio = 408;
            public const int Setto = 566;
            public const int Solaio = 9201;
            public const int ElementoGeometricoVano = 9202;
            public const int ContornoAssiVano_edil = 9203;
            public const int CondottaElettrica_reflux = 9204;
            public const int CondottaCalore_thermo = 9205;
        }

        /// <summary>
        /// codici dei tipi di oggetto dei prezzi
        /// </summary>
        public static class csiObjectType
        {
            public const int generic = 0;
            /// <summary>
            /// OT_PREZZO_ELEMENTARE is the same 131 as csiType.PrezzoElementare; the analysis codes
            /// follow it as 132 and 133.
            /// </summary>
            public const int OT_PREZZO_ELEMENTARE = 131;
            public const int OT_ANALISI_PREZZO = 132;
            public const int OT_VOCE_ANALISI_PREZZO = 133;
        }

        /// <summary>
        /// codici dei tipi di oggetto dei calcoli strutturali
        /// </summary>
        public static class eType
        {
            public const int Root = 3250;
            public const int CalcAzioniVento = 3273;
            public const int CalcAzioniNeve = 3274;
            public const int CalcAzioniSisma = 3275;
        }

        /// <summary>
        /// tabelle di appoggio
        /// </summary>
        public static class csiDataTable
        {
            public const int Assi = 9301;
        }

        /// <summary>
        /// icone
        /// </summary>
        public static class Icone
        {
            /// <summary>
            /// Icone.Parametro (9403) and Icone.PrezzoElementare (9405) differ from
            /// csiType.Parametro (225) and csiType.PrezzoElementare (131), so qualify the class
            /// name where both are in scope.
            /// </summary>
            public const int Elementi = 9401;
            public const int Disegna3D = 9402;
            public const int Parametro = 9403;
            public const int PianoManutenzione = 9404;
            public const int PrezzoElementare = 9405;
            public const int Sostanza = 9406;
        }

        /// <summary>
        /// comandi e stati di avanzamento
        /// </summary>
        public static class ActionCommand
        {
            public const int doProcessInit = 0;
            /// <summary>
            /// A const can only be initialised from another constant, so the csiActionCommand
            /// members used here and in csiCommandCode must themselves stay const for this code to
            /// compile.
            /// </summary>
            public const int Disegna = csiActionCommand.cmd_SHOW_CADEDITOR;
            public const int CercaGerarchia = csiActionCommand.cmd_VIEW_ELEMENTSGROUP;
        }

        /// <summary>
        /// codici dei comandi
        /// </summary>
        public static class csiCommandCode
        {
            public const int DATALIST_EDIT_REL_VIEW = csiActionCommand.cmd_SHOW_LISTEDITOR;
            public const int EDIT_OBJECT = csiActionCommand.cmd_EDIT_OBJECT;
        }

        /// <summary>
        /// modi di getActiveFileName
        /// </summary>
        public static class nameParamType
        {
            /// <summary>
            /// nameParamType, csiNameMode, PathType and csiActiveFileNameFormat all give 2 for the
            /// name mode and 3 for the path mode, so these four classes must change together.
            /// </summary>
            public const int name = 2;
            public const int path = 3;
        }

        /// <summary>
        /// modi di getActiveFileName
        /// </summary>
        public static class csiNameMode
        {
            public const int FILENAME = 2;
            public const int FILENAME_DIR_SEPARATOR = 3;
        }

        /// <summary>
        /// modi di getActiveFileName
        /// </summary>
        public static class PathType
        {
            public const int Prj = 2;
            public const int Root = 3;
        }

        /// <summary>
        /// modi di getActiveFileName come campi d'istanza
        /// </summary>
        public class csiActiveFileNameFormat
        {
            /// <summary>
            /// Unlike the constants above, these are mutable instance fields. A reader needs an
            /// instance to use them, and an instance whose fields are reassigned no longer agrees
            /// with the three classes of constants.
            /// </summary>
            public int name = 2;
            public int filepath = 3;
        }

        /// <summary>
        /// indici del risultato di getStatisticData
        /// </summary>
        public static class csiStatisticIndex
        {
            public const int SUM = 1;
        }

        /// <summary>
        /// aperture (porte e finestre)
        /// </summary>
        public static class csiApertura
        {
        }
    }
}
