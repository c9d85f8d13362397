/*
 * Holds numeric type codes as enums and constants. csiTypes maps object names to the codes
 * returned by csiType(); for example, ot_SezioneSolaioLegnoSLE 635 and ot_SezioneSolaioLegno 579
 * match ot_type and csiParent() of the wood floor SLE check. csiVarDef and csiUfficioTecnicoType
 * take some of their values from here, so a change here carries over to them. csiy and
 * csiConstants group unrelated constants only by name prefix, and values repeat across those
 * groups.
 */
namespace selbeZa
{
    /// <summary>
    /// Codici dei tipi di oggetto (ot_type) usati dai moduli strutture, geotecnica, cantiere e calcolatori.
    /// Dove una classe dichiara già il suo codice (csiType()) il valore è lo stesso; gli altri tipi
    /// hanno codici propri a partire da 7001, fuori dagli intervalli usati dalle classi.
    /// </summary>
    public enum csiTypes
    {
        ActivityCost = 396,
        Addetto = 363,
        Anagrafica = 100,
        ArmaturaCA = 7002,
        Association = 7003,
        Attrezzatura = 318,
        /// <summary>
        /// Carico and ot_Carico share 136, as do other pairs below (208, 3147); with duplicate
        /// values Enum.ToString and Enum.GetName may return either name, so compare by value, not
        /// by name.
        /// </summary>
        Carico = 136,
        CombinazioneMuroSostegno = 501,
        CombinazioneVerificaPoloni = 7004,
        CombinazioneVerificaPosaPoloni = 7005,
        Combinazioni = 7006,
        CondizioneCarico = 117,
        GeomFerroCA = 7007,
        Lavorazione = 310,
        Materiale = 7008,
        MuroSostegno = 458,
        OpzioniMateriali = 3147,
        Palificata = 654,
        Palo = 7011,
        PaloPalificata = 657,
        ProgettoMuroSostegno = 7013,
        SismaNTC18 = 3114,
        Sondaggio = 175,
        StatiLimiteNTC18 = 3152,
        StratoTerreno = 7016,
        Terreno = 7017,
        Territorio = 113,
        VerificaFondazioneMonte = 7018,
        VerificaFondazioneValle = 7019,
        VerificaParamento = 7020,
        cosiAstaStruttura = 3235,
        cosiCaricoAstaStruttura = 7021,
        cosiCaricoNodoStruttura = 7022,
        cosiNodoStruttura = 7023,
        cosiStruttura = 7024,
        cosiTipologia = 208,
        cosiVerificaAsta = 7025,
        csiCalcConversioniUDM = 7026,
        csiCalcFatturaProfessionista = 7027,
        csiCalcUominiGiorno = 3185,
        ot_CampoSolaioAcciaio = 559,
        ot_CampoSolaioLC = 556,
        ot_CampoSolaioLegno = 7028,
        ot_Carico = 136,
        ot_CaricoVarSolaio = 7029,
        ot_CoefficientiSTR = 7030,
        ot_CombinazioneCaricoSTR = 139,
        ot_FasciaSezioneSolaioLC = 533,
        ot_Ferro_CA = 7031,
        /// <summary>
        /// An alias: ot_Materiale follows Materiale, so the two cannot drift apart, unlike literal
        /// duplicates such as ot_Carico.
        /// </summary>
        ot_Materiale = Materiale,
        ot_Muro = 401,
        ot_OpzioniMateriali = 3147,
        ot_OpzioniStampaSolaio = 7032,
        ot_OutputVerifiche = 7033,
        ot_Piano = 400,
        ot_ProgettoSolaio = 7034,
        ot_ProgettoSolaioAcciaio = 3250,
        ot_ProgettoSolaioLC = 7035,
        ot_ProgettoSolaioLegno = 7036,
        ot_ResistenzaFuocoSolaioLegno = 3246,
        ot_SezSolaioLC = 7037,
        ot_SezioneCalcoloSolaio = 7038,
        ot_SezioneCalcoloSolaioLC = 7039,
        ot_SezioneSolaio = 7040,
        ot_SezioneSolaioAcciaio = 7041,
        ot_SezioneSolaioFUOCO = 593,
        ot_SezioneSolaioLegno = 579,
        ot_SezioneSolaioLegnoSLE = 635,
        ot_SezioneSolaioLegnoSLU = 636,
        ot_Tipologia = 208,
        ot_TrattoSezioneSolaio = 462,
        ot_TrattoSezioneSolaioLC = 7046,
        ot_Trave = 7047,
        ot_TraveCA = 7048,
        ot_VerificaSLESolaioLC = 7049,
        ot_VerificaSLUSolaioLC = 7050,
        ot_VerificaSolaioLC = 7051
    }

    /// <summary>
    /// Costanti dell'archivio tipologie: tipi di oggetto, posizioni delle proprietà, icone, viste e file attivi
    /// </summary>
    public enum csiy
    {
        /// <summary>
        /// Values overlap inside this enum (ATTR_NOME, PROP_GENERALE_POS and ICON_EDIT are all 1),
        /// so a csiy value alone does not tell which group it belongs to.
        /// </summary>
        ATTR_NOME = 1,
        ATTR_CATEGORIA = 2,
        ATTR_MARCA = 3,
        ATTR_MODELLO = 4,
        PROP_GENERALE_POS = 1,
        PROP_INFORMAZIONI_POS = 2,
        /// <summary>
        /// Same 208 as csiTypes.cosiTipologia and ot_Tipologia.
        /// </summary>
        TIPOLOGIA = 208,
        CATEGORIA_TIPOLOGIA = 226,
        VOCE_ELENCO_PREZZI_PREZZIARIO = 101,
        PARAMETRO = 225,
        MANUALE = 7104,
        FORMA2D2D = 264,
        FORMA3D3D = 265,
        /// <summary>
        /// The INDEXED_ values serve as object indexes: edsForma2DEditor passes
        /// INDEXED_OBJECT_ALTERNATIVE to getObject to get the working copy of a shape.
        /// </summary>
        INDEXED_PROJECT_COMPONENT = 100000,
        INDEXED_OBJECT_TEMP = 200000,
        INDEXED_OBJECT_ALTERNATIVE = 300000,
        ACTIVE_FILE_TIPOLOGIE = 0,
        ACTIVE_FILE_PREZZIARIO = 1,
        VIEW_2D = 2,
        VIEW_3D = 3,
        VIEW_TYPE_DATA_PREVIEW_EDIT = 20,
        PRINT_GENERIC = 0,
        ICON_EDIT = 1,
        ICON_DATI = 2,
        ICON_SEZIONE = 3,
        ICON_3DARC = 4,
        ICON_COMPONENTE = 5,
        ICON_AVVIO_PROGETTO = 6,
        ICON_ALERT = 7
    }

    /// <summary>
    /// Costanti comuni: a capo, tipi di geometria e di vista (come li restituisce getGeometryType) e tipi di oggetto
    /// </summary>
    public static class csiConstants
    {
        /// <summary>
        /// Fixed CR LF, whatever Environment.NewLine is on the running platform.
        /// </summary>
        public const string NEWLINE = "\r\n";
        public const string graph_PUNTUALE = "puntuale";
        public const string graph_LINEARE = "lineare";
        public const string graph_AREALE = "areale";
        public const string graph_PIANTA = "pianta";
        public const string graph_SCHEMA = "schema";
        public const string graph_MAPPA = "mappa";
        /// <summary>
        /// Equal to csiTypes.ot_Piano.
        /// </summary>
        public const int object_OT_PIANO = 400;
        public const int object_OT_CATEGORIA_ELEMENTO = 105;
    }
}
