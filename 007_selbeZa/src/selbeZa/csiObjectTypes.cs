namespace selbeZa
{
    // Codici dei tipi di oggetto (ot_type) con i nomi che usano i moduli. Dove una classe dichiara il suo
    // codice con csiType() il valore è lo stesso, così getObjects(tipo) trova gli oggetti di quella classe;
    // i tipi che nessuna classe dichiara hanno codici propri a partire da 8101, fuori dagli intervalli usati.

    /// <summary>
    /// tipi di oggetto della rete acquedotto e delle anagrafiche (csiAcqNet, selbeZa.cs)
    /// </summary>
    public static class ot
    {
        public const int ANAGRAFICA = 100;
        public const int VoceElencoPrezzi = 101;
        public const int COMUNE = 108;
        public const int Territorio = 113;
        public const int CATEGORIA_ANAGRAFICA = 120;
        public const int Condotta = 124;
        public const int Annotazione = 142;
        public const int PozzettoAcquedotto = 143;
        public const int Pompa = 148;
        public const int Apparecchiatura = 151;
        public const int BloccoAncoraggio = 152;
        public const int PezzoSpeciale = 153;
        public const int VerticeCondotta = 155;
        public const int Configurazione = 156;
        public const int Sollevamento = 173;
        public const int Simulazione = 178; // registrazioni (csiSimulRec), caricate dal file .simul
        public const int SimulazioneIdrica = 177;
        public const int TipologiaProdotto = 208;
        public const int CATEGORIA = 226;
        public const int ModelloDigitaleTerreno = 256;
        public const int ImportLandXML = 298;
        public const int Allacciamento = 515;
        public const int PuntoTopografico = 523;
        public const int AreaConsumo = 538;
        public const int IdranteAntincendioEsterno = 571;
        public const int DatiProfilo = 618;
        public const int SerbatoioAcquedotto = 662;
        public const int RPNodo = 1101;
        public const int RPPattern = 1111;
        public const int RPCurva = 1112;
        public const int RPControllo = 1113;
        public const int GeneraAcquedotto = 3123;
        public const int CalcoloReteAcquedotto = 3132;
        public const int ProgettoReteAcquedotto = 3171;
        public const int Progetto = 4004;
        public const int Acquedotto = 5020;
        public const int Profilo = 5026;
        public const int PROFILO_P = 5026;
        public const int ProfiloConsumoIdrico = 5074;
        public const int CAT_TIPO = (int)csiType_enum.tableCategoriaTipo;
        // tipi senza una classe che ne dichiari il codice
        public const int CATEGORIA_ELENCOPREZZI = 8101;
        public const int ELEMENTO_TEMA = 8102;
        public const int ArchivioDatiProfilo = 8103;
        public const int RilevamentoStrumentale = 8104;
        public const int LineaDati = 8105;
        public const int CalcoloMovimentiTerra = 8106;
        public const int TavolaProfilo = 8107;
        public const int TavolaMovimentiTerra = 8108;
        public const int PosaInterrata = 8109;
        public const int RilevamentoElemTopografico = 8110;
        public const int EstraiDatiPercorsi = 8111;
        public const int GraficaCsi = 8112;
        public const int GraficaMisura = 8113;
        public const int TipologiaApparecchiatura = 8114;
        public const int ElementoRete = 8115;
    }

    /// <summary>
    /// tipi di oggetto degli impianti (scarichi, idrico, fumi) e del cantiere
    /// </summary>
    public static class csiObjectType
    {
        public const int generic = 0;
        public const int otAnagrafica = 100;
        public const int COLLETTORE_SCARICO = 115;
        public const int csiCollettorePluvialeId = 115;
        public const int csiPozzettoId = 123;
        public const int TIPO_TUBAZIONE = 208;
        public const int Tipologie = 208;
        public const int CONNETTORE = 149;
        public const int csiConditionRecType = 244;
        public const int csiConditionSFType = 245;
        public const int COMPUTO_METRICO = 248;
        public const int DataListInfo = 256 + 46;
        public const int otLavorazione = 310;
        public const int otAttrezzatura = 318;
        public const int otCronoprogramma = 359;
        public const int otRegistrazioneAddettoCantiere = 365;
        public const int otRegistrazioneAttrezzaturaCantiere = 367;
        public const int otFornitore = 398;
        public const int csiPianoType = 400;
        public const int otEdificio = 606;
        public const int csiIdrosanitarioId = csiKey.TYPE_FLOW_IDROSANITARIO;
        public const int csiPluvialeId = 429;
        public const int csiMassettoPendenzaId = 431;
        public const int csiFaldaTettoId = 432;
        public const int csiColonnaMontanteId = 463;
        public const int csiDiramazioneIdrId = csiKey.TYPE_FLOW_DIRAMAZIONE_IDRICA;
        public const int csiCollettoreIdrId = 480;
        public const int csiGeneratoreType = 542;
        public const int csiCondottoImpiantoFumiType = 585;
        public const int csiCanaleImpiantoFumiType = 586;
        public const int csiCaminettoType = 587;
        public const int csiImpiantoIdrId = 806;
        public const int csiImpiantoScaricoFumiType = 822;
        public const int LEGGE_PIOGGIA = 3122;
        public const int FGN_VERIFICA = 3124;
        public const int FGN_CALCOLO = 3134;
        public const int FGN_PROGETTO = 3169;
        public const int otCalcUominiGiorno = (int)csiTypes.csiCalcUominiGiorno;
        public const int otCantiere = 390;
        public const int FGN = 300;
        public const int STAZIONE_PIOGGIA = 5012;
        public const int otAddetto = (int)csiEngine.OT.OT_ADDETTO;
        // tipi senza una classe che ne dichiari il codice
        public const int csiRaccordoIdrId = 8121;
        public const int csiValvolaIdrId = 8122;
        public const int csiCanalePluvialeId = 8123;
        public const int csiPompaScaricoId = 8124;
        public const int csiContatoreIdrId = 8125;
    }

    /// <summary>
    /// tipi di oggetto degli elementi di trasporto (csiEMTrasporto)
    /// </summary>
    public enum uTipoElemento
    {
        Territorio = 113,
        Condotta = 124,
        Canale = 127,
        Annotazione = 142,
        Vertice = 154,
        VerticePolilinea = 154,
        Vertici = 155,
        Strada = 192,
        ElementoTracciato = 198,
        Tipologia = 208,
        EC = 247,
        Piano = 400,
        PicchettoProfilo = 467,
        TrattoProfilo = 483,
        Sezione = 484,
        SezioneAlveo = 576,
        Profilo = 5026,
        Collettore = csiComponent.csiType.Collettore,
        Tavola = ObjectType.CSI_TAVOLA,
        // tipi senza una classe che ne dichiari il codice
        Alveo = 8131,
        EMTrasporto = 8132,
        L = 8133
    }

    /// <summary>
    /// indici riservati degli oggetti (getObject(tipo, indice))
    /// </summary>
    public enum uSystemObject
    {
        default_obj = 0,
        first_obj = 1
    }

    /// <summary>
    /// esiti riservati
    /// </summary>
    public enum uSystemReserved
    {
        OK = 0
    }

    /// <summary>
    /// tipi di oggetto dell'impianto di scarico delle acque meteoriche
    /// </summary>
    public enum oT
    {
        areaesterna = 114,
        collettorescarico = 115,
        pozzettofogna = 116,
        pluviale = 429,
        massettopendenza = 431,
        faldatetto = 432,
        scaricopluviale = 547,
        vascaaccumulo = 575,
        picchetto = 618,
        leggepioggia = 3122,
        canalepluviale = csiObjectType.csiCanalePluvialeId,
        // tipi senza una classe che ne dichiari il codice
        impiantoscaricoacquemeteoriche = 8141
    }

    /// <summary>
    /// tipi di oggetto del calcolo delle tabelle millesimali, delle viste e delle verifiche idrauliche
    /// </summary>
    public static class ObjectType
    {
        public const int OBJECT_AREAESTERNA = 114;
        public const int OBJECT_BUILD_PIANO = 400;
        public const int OBJECT_UNITA_IMMOBILIARI = 406;
        public const int OBJECT_VANO = 407;
        public const int OBJECT_BUILDING = 408;
        public const int UJC_VISTA = 909;
        public const int OBJECT_TABMIL_CALCOLO = 3006;
        public const int OBJECT_COEFFICIENTIUNITATM = (int)csiCost.csiType.CoefficienteUnitaTabMil;
        public const int OBJECT_COEFFICIENTIVANOTM = (int)csiCost.csiType.CoefficienteVanoTabMil;
        public const int OBJECT_TABMIL_TABELLA = (int)csiCost.csiType.TabellaTabMil;
        public const int OBJECT_TABMIL_MILLESIMI_VANO = 3010;
        public const int OBJECT_TABMIL_MILLESIMI_UNITA = 3011;
        public const int OBJECT_COEFFICIENTIAREAESTERNATM = (int)csiCost.csiType.CoefficienteAreaEsternaTabMil;
        public const int oAcqCalcolo = 3132;
        public const int tPrfCorData = 3167;
        public const int tVerIdrPPLibCirc = 3266;
        // tipi senza una classe che ne dichiari il codice
        public const int OBJECT_ALLOCATOIO = 8151;
        public const int CSI_TAVOLA = 8152;
        public const int CSI_GIS_MANAGER = 8153;
        public const int CSI_GIS_VECTOR = 8154;
    }

    /// <summary>
    /// tipi di oggetto collegati ai vani
    /// </summary>
    public enum ObjectTypes
    {
        Modello = 112,
        Modello3D = 112,
        Tipo = (int)csiType_enum.tableTipo,
        Piano = 400,
        Posizione = 405,
        UnitaImmobiliare = 406,
        Vano = 407,
        Edificio = 408,
        Fornitura = 411,
        Scarico = 420,
        ImpiantoML = 456,
        Camino = 479,
        Condutture = 480,
        Sanitario = 481,
        Cassetta = 502,
        Canalizzazione = 504,
        Elemento = 505,
        Radiatore = 535,
        Basetta = 542,
        Quadro = 549,
        Dispositivo = 551,
        PannelloRadiante = 552,
        Area = 599,
        AperturaVano = 638,
        CalcoloTabMil = ObjectType.OBJECT_TABMIL_CALCOLO
    }

    /// <summary>
    /// tipi di oggetto dell'impianto gas
    /// </summary>
    public static class AllObject
    {
        public const int toponimoCamino = 1;
        public const int csiPozzettoGas = 284;
        public const int csiPiano = 400;
        public const int csiGeneratoreCalore = 542;
        public const int colonnaMontanteGas = 553;
        public const int csiTipoIdrico = (int)csiType_enum.tableTipo;
        public const int csiCondottaGas = (int)csiCad.eOt.otCondottaGas;
        public const int csiConsegnaGas = (int)csiType_v4.ConsegnaGas;
        public const int csiDiramazioneGas = (int)csiType_v4.Gas_Diramazione;
        public const int csiRecapitoGas = (int)csiType_v4.Gas_Raccordo;
        public const int serbatoioGas = (int)csiType_v4.Gas_Serbatoio;
        public const int utenzaGas = (int)csiType_v4.Gas_UtenzaGas;
        public const int csiImpiantoESGas = (int)csiType_v4.Impianto_Gas;
    }

    /// <summary>
    /// tipi di oggetto dell'impianto gas (versione 4)
    /// </summary>
    public enum csiType_v4
    {
        Territorio = 113,
        Gas_Pozzetto = 284,
        Gas_Montante = 553,
        // tipi senza una classe che ne dichiari il codice
        Impianto_Gas = 8161,
        ConsegnaGas = 8162,
        Gas_Diramazione = 8163,
        Gas_Raccordo = 8164,
        Gas_Serbatoio = 8165,
        Gas_UtenzaGas = 8166,
        Gas_Contatore = 8167
    }

    /// <summary>
    /// tipi di oggetto della rete in pressione (csiRPRete)
    /// </summary>
    public enum enumCSIType
    {
        Simulazione = 177,
        SimulRec = 178,
        RPNodo = 1101,
        RPSorgente = 1104,
        RPSerbatoio = 1105,
        RPTratto = 1106,
        RPQualita = 1110,
        RPPattern = 1111,
        RPControllo = 1113,
        RPReazione = 1114,
        Profilo = 5026,
        RPRete = 5075,
        CurveTab = csiComponent.csiType.CURVATABELLA,
        Etichetta = (int)CsiObjects.Etichetta,
        // tipi senza una classe che ne dichiari il codice
        Background = 8171,
        Label = 8172
    }

    /// <summary>
    /// tipi di oggetto della rete in pressione (csiRetiPressione) e dei solai
    /// </summary>
    public static class csiOT
    {
        public const int RPStyle = 258;
        public const int piano = 400;
        public const int RPNode = 1101;
        public const int RPLink = 1104;
        public const int RPPipe = 1105;
        public const int RPSection = 1106;
        public const int RPQuality = 1110;
        public const int RPPattern = 1111;
        public const int RPCurve = 1112;
        public const int RPNetwork = 5075;
        public const int solaio = csiComponent.csiOTType.Solaio;
        // tipi senza una classe che ne dichiari il codice
        public const int generaSolaio = 8181;
    }

    /// <summary>
    /// tipi di oggetto dell'impianto termico (diramazioni)
    /// </summary>
    public enum uObjectType
    {
        trvv = 196,
        dtf = csiKey.TYPE_FLOW_DIRAMAZIONE_IDRICA,
        trct = 481,
        calr = 535,
        gend = 542,
        trtt = (int)csiNType.n_FittingRaccordo,
        dt = 801,
        impt = 801,
        // tipi senza una classe che ne dichiari il codice
        tilldt = 8191,
        genr = 8192
    }

    /// <summary>
    /// tipi di oggetto della rete idrica (csiProgettoReteAcquedotto)
    /// </summary>
    public enum enObject
    {
        otVoceElencoPrezzi = 101,
        otTratto = 124,
        otPompa = 148,
        otModel = 149,
        otApparecchiaturaIdraulica = 151,
        otBloccoAncoraggio = 152,
        otPezzoSpecialeIdraulico = 153,
        otTipologia = 208,
        otParametroConfigurazione = 253,
        otPianta = 3178,
        otProfiloReteIdrica = 5026,
        otProfiloConsumoIdrico = 5074
    }

    /// <summary>
    /// tipi di oggetto dei profili
    /// </summary>
    public enum enumObjectType
    {
        OTTerritorio = 113,
        OTCondotta_Nuovo = 115,
        OTWell = 116,
        OTCondottaInProgetto = 124,
        OTCondottaSimulazione = 127,
        OTCampiELE = 208,
        OTPunto = 523,
        OTProfilo = 5026,
        OTCollettore = csiComponent.csiType.Collettore,
        OTEM = (int)uTipoElemento.EMTrasporto,
        // tipi senza una classe che ne dichiari il codice
        OTFineLinea = 8201,
        OTAppoggio = 8202,
        OTCambioSezione_Nuovo = 8203,
        OTCurva = 8204,
        OTCurvaConRaccordi = 8205,
        OTCurvaPressione = 8206,
        OTScarPress = 8207
    }

    /// <summary>
    /// tipi di oggetto dei prezzi
    /// </summary>
    public static class csiTypeCode
    {
        public const int csiVoceElencoPrezzi = 101;
        public const int csiVoceComputo = 102;
        public const int csiTipologia = 208;
        public const int csiCategoriaElencoPrezzi = ot.CATEGORIA_ELENCOPREZZI;
    }

    /// <summary>
    /// tipi di oggetto dei blocchi di ancoraggio
    /// </summary>
    public enum csiTypeName
    {
        TIPO_ANAGRAFICA = 208,
        OT_OPZIONI_MATERIALI = 3147,
        PROGETTO_BLOCCHI_ANCORAGGIO = 5061,
        // tipi senza una classe che ne dichiari il codice
        OT_VERIFICA_BLOCCO_ANCORAGGIO = 8211
    }

    /// <summary>
    /// tipi di oggetto del profilo longitudinale (elementi e sagome)
    /// </summary>
    public enum csiEntity
    {
        ET_Pian = 198,
        ET_Alt = 247,
        ET_LiC = 467,
        ET_Pend = 483,
        OBJ_SEZ_TRACC = 484,
        ET_Liv = 660,
        Elemento_Cartiglio = 466,
        OBJ_PROFILO = 5026,
        SAGOMA_SCAVO = csiComponent.csiType.TrinceaScavo,
        // tipi senza una classe che ne dichiari il codice
        Tratto_Libero = 8221,
        Disposizione = 8222,
        Sagoma_Deposito = 8223
    }

    /// <summary>
    /// tipi di oggetto dei solai
    /// </summary>
    public static class csiTypeManager
    {
        public enum ot_type
        {
            BIM = 299,
            TRATTO_SOLAIO = (int)csiTypes.ot_TrattoSezioneSolaio,
            PROGETTO = 4004,
            CAMPO_LEGNO = (int)csiTypes.ot_CampoSolaioLegno,
            SCLC = (int)csiTypes.ot_SezSolaioLC,
            SCLC_Tratto = (int)csiTypes.ot_TrattoSezioneSolaioLC,
            SLUTRV = (int)csiTypes.ot_VerificaSLUSolaioLC,
            SLU_LEGNO = (int)csiTypes.ot_SezioneSolaioLegno,
            SLU_LEGNO_PRO = (int)csiTypes.ot_ProgettoSolaioLegno,
            CARICO_ELEMENTARE = (int)AllType.RefCaricoElementare
        }
    }

    /// <summary>
    /// tipi di oggetto delle risorse
    /// </summary>
    public enum enum_OT_TYPE
    {
        OTVocePrezzi = 101,
        OTFornitore = 398,
        OTTipo = (int)csiType_enum.tableTipo,
        OTMateriale = (int)csiTypes.Materiale,
        // tipi senza una classe che ne dichiari il codice
        OTMovimentazioneRisorsa = 8231
    }

    /// <summary>
    /// tipi di oggetto delle strutture e dei carichi
    /// </summary>
    public enum AllType
    {
        RefCondizioneCarico = 117,
        RefCombinazioneCaricoGeo = 140,
        VoceRapportoRumore = 238,
        RefLavorazione = 310,
        AstaStruttura = (int)csiTypes.cosiAstaStruttura,
        CaricoAstaStruttura = (int)csiTypes.cosiCaricoAstaStruttura,
        AstaStrutturaCarichi = (int)csiTypes.cosiCaricoAstaStruttura,
        CaricoNodoStruttura = (int)csiTypes.cosiCaricoNodoStruttura,
        // tipi senza una classe che ne dichiari il codice
        RefCaricoElementare = 8241,
        RefCombinazioneCarico = 8242
    }

    /// <summary>
    /// tabelle dei tipi e delle etichette
    /// </summary>
    public enum csiType_enum
    {
        tableParametro = csiComponent.csiType.Parametro,
        tableTipo = 262,
        tableEtichetta = (int)CsiObjects.Etichetta,
        tableStileEtichetta = (int)CsiObjects.csiStileEtichetta,
        // tipi senza una classe che ne dichiari il codice
        tableCategoriaTipo = 8251
    }

    /// <summary>
    /// tipi di oggetto delle etichette
    /// </summary>
    public enum CsiObjects
    {
        // tipi senza una classe che ne dichiari il codice
        Etichetta = 8261,
        csiStileEtichetta = 8262
    }

    /// <summary>
    /// tipi di oggetto delle aree (csiAreaColante, csiAreaConsumo)
    /// </summary>
    public static class CMP
    {
        public const int ZONE = 113;
        public const int AREACOLANTE = 530;
        public const int AREACONSUMO = 538;
        // tipi senza una classe che ne dichiari il codice
        public const int COLLEGAMENTO = 8271;
    }

    /// <summary>
    /// tipi di oggetto della rete di drenaggio (csiRDNodo)
    /// </summary>
    public enum uOBJ
    {
        SPT = 258,
        RDNODO = 1001,
        RDCONDOTTO = 1002,
        RDBACINO = 1004
    }

    /// <summary>
    /// fasi dell'impianto di depurazione
    /// </summary>
    public enum csiObjects
    {
        sollev = 272,
        sedSecond = 275,
        ossidazione = 276,
        stabilCh = 280,
        disol = 286
    }

    /// <summary>
    /// tipi di oggetto della rete di drenaggio e delle fasi di depurazione; eredita i codici di csiComponent.csiType
    /// </summary>
    public class csiObjType : csiComponent.csiType
    {
        public const int obtDepTrickingFilter = (int)objects.ot_imp_biofiltri;
        public const int obtDepStrippAmmonia = (int)objects.ot_imp_strippaggio_azoto;
        public const int obtDepOverflow = (int)objects.ot_imp_sfioratore;
        // tipi senza una classe che ne dichiari il codice
        public const int obtDepDehydration = 8281;
    }

    /// <summary>
    /// tipi di oggetto dei profili (cartiglio, genera profilo)
    /// </summary>
    public enum csiOType
    {
        ElementiCartiglio = 466,
        Picchetto = 618,
        GeneraProfilo = 3184,
        differenze = 5026
    }

    /// <summary>
    /// tipi di oggetto della rete irrigua (csiIrrigatore)
    /// </summary>
    public enum csiObjectTypeList
    {
        csiTERRITORIO = 113,
        csiCONDOTTA = 295,
        csiPOINT = 658,
        // tipi senza una classe che ne dichiari il codice
        csiIRRIGATORE = 8291
    }

    /// <summary>
    /// tipi di oggetto dei solai in acciaio
    /// </summary>
    public enum OType
    {
        otSezioneVerificaSolaioAcciaio = (int)csiTypes.ot_SezioneSolaioAcciaio,
        otSezioneVerificaSolaioAcciaioSLU = 630
    }

    /// <summary>
    /// tipi di componente della laminazione
    /// </summary>
    public enum komponent_type
    {
        LAMINAZIONE_INVASO = 620
    }

    /// <summary>
    /// tipi di componente della laminazione
    /// </summary>
    public enum componentType
    {
        LaminazionePozzoPerdente = 623
    }

    /// <summary>
    /// tipi di oggetto del modello
    /// </summary>
    public enum ot_list
    {
        Model = 149
    }

    /// <summary>
    /// tipi di oggetto del plinto (csiProgettoPlinto)
    /// </summary>
    public enum ot_type
    {
        anagrafica = 100,
        ferroCA = 119,
        stratoTerreno = 134,
        carico = 136,
        combinazioniGEO = 140,
        sondaggio = 175,
        plinto = (int)C.CD_M_PLINTO,
        combinazioniPlinto = 653,
        progettiPlinto = 653,
        opzioniSismiche = 3114,
        opzioniMateriali = 3147,
        opzioniStatiLimite = 3152,
        progettoPlinto = 3327
    }

    /// <summary>
    /// modi di disegno degli elementi (csiDrawMode.drawmode)
    /// </summary>
    public static class csiRootObject
    {
        public static class KLT_DRAWMODE
        {
            public const int PIANTA = 0;
            public const int _3D = 1;
            public const int SCHEMA = 3;
        }
    }

    /// <summary>
    /// codici dei tipi di oggetto usati per nome dalle classi di fondazioni, antincendio e sensori
    /// </summary>
    public static class csiCodiciOggetto
    {
        public const int occsiTerritorio = 113;
        public const int occsiCondizioneCarico = 117;
        public const int occsiFerroCA = 119;
        public const int occsiSondaggio = 175;
        public const int occsiCombinazioneCarico = 501;
        public const int occsiPalificata = 654;
        public const int occsiProgettoPalificata = 655;
        public const int occsiPalo = (int)enumElementType.Palo;
        public const int csiType_Signal = 375;
        public const int TYPE_COMPARTIMENTOANTINCENDIO = 3320;
        public const int TYPE_MATERIALEANTINCENDIO = 3324;
        public const int TYPE_STRUTTURAANTINCENDIO = 3325;
        // tipi senza una classe che ne dichiari il codice
        public const int occsiPila = 8301;
    }
}

namespace csiCad
{
    /// <summary>
    /// tipi di oggetto delle reti antincendio e gas
    /// </summary>
    public enum eOt
    {
        otCondotta = 124,
        otNodoAcquedotto = 143,
        otPezzo = 153,
        otPezzoAcquedotto = 153,
        otBocca = 568,
        otNodoIdrantiAntincendio = 570,
        otGiunto_R = (int)selbeZa.csiType_v4.Gas_Raccordo,
        otNodo_R = (int)selbeZa.csiType_v4.Gas_Pozzetto,
        // tipi senza una classe che ne dichiari il codice
        otCondottaAntincendio = 8311,
        otCondottaGas = 8312
    }
}
